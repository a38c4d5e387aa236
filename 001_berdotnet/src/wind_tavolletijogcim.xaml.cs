/*
 * Lists one year's TavolletiJogcim records in a sortable grid, with prefix search and bulk edit
 * and save. LoadDataToGrid fills an ObservableCollection from the provider and exposes it through
 * its default ICollectionView. Every other method sorts that view, walks it, or moves its current
 * item. Sorrend picks both the sort key that SetOrder applies and the field that
 * KeresTextBox_TextChanged searches. Edital drives a Modosit, then Tarol or Megsem cycle that
 * calls BeginEdit, EndEdit or CancelEdit on each record in view order, and Tarol inserts or
 * updates each record depending on whether it already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Win32;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_tavolletijogcim.xaml
    /// </summary>
    public partial class wind_TavolletiJogcim : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so one list of sort choices is shared by all instances; its Kod values 0 to 2
        /// match the cases handled by SetOrder and KeresSzoveg.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>(new KodTablaClass[]
        { 
            new KodTablaClass(){Kod=0,Nev="Rögzítési sorrend"},
            new KodTablaClass(){Kod=1,Nev="Jogcímkód"},
            new KodTablaClass(){Kod=2,Nev="Megnevezés"}
            
        });

        /// <summary>
        /// Default view over m_Jogcims; the sort order and the current item live here, not on the
        /// collection.
        /// </summary>
        private ICollectionView m_JogcimsView = null;
        private ObservableCollection<EditableTavolletiJogcimRecord> m_Jogcims;
        private berdataprovider dbclient = null;
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        private short m_Ev;
        /// <summary>
        /// Edit-mode flag; LoadDataToGrid copies it into each new record's InEditMode.
        /// </summary>
        private bool m_Edital = false;
        
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        public wind_TavolletiJogcim(berdataprovider DBClient,short Ev)
        {
            this.InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;
            m_Ev = Ev;

            m_Jogcims = new ObservableCollection<EditableTavolletiJogcimRecord>();
            // LoadDataToGrid must run before SetOrder, since SetOrder dereferences JogcimRecords,
            // which stays null until the view is assigned.
            LoadDataToGrid(null);
            SetOrder();
        }

        public bool Edital
        {
            get { return m_Edital; }

            set
            {
                m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
                }
            }
        }

        public ICollectionView JogcimRecords
        {
            get { return m_JogcimsView; }

            set
            {
                m_JogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimRecords"));
                }
            }
        }

        /// <summary>
        /// The search label depends on the order, so KeresSzoveg is announced together with
        /// Sorrend.
        /// </summary>
        public short Sorrend
        {
            get { return m_Sorrend; }

            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        public string Keresett
        {
            get
            {
                return m_Keresett;
            }

            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        /// <summary>
        /// Label for the search box by order: 0 and 1 both search the code, 2 searches the name;
        /// any other value gives an empty label.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0: return "Jogcím kódra";
                    case 1: return "Keresés a jogcím kódra";
                    case 2: return "Keresés a megnevezésre";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// Setting the year raises no notification and does not reload; LoadDataToGrid reads m_Ev
        /// only when it is called.
        /// </summary>
        public short Ev
        {
            get { return m_Ev; }
            set { m_Ev = value; }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Replaces the view's sort with one ascending key: 0 JogSorrend, 1 JogcimKod, 2 JogMegnev.
        /// Any other value leaves the existing sort in place.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    JogcimRecords.SortDescriptions.Clear();
                    JogcimRecords.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
                    break;
                case 1:
                    JogcimRecords.SortDescriptions.Clear();
                    JogcimRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
                    break;
                case 2:
                    JogcimRecords.SortDescriptions.Clear();
                    JogcimRecords.SortDescriptions.Add(new SortDescription("JogMegnev", ListSortDirection.Ascending));
                    break;
            }
        }

        /// <summary>
        /// Moves the current item to the first record, in the current sort order, whose code
        /// (orders 0 and 1) or name (order 2) starts with the typed text, ignoring case. E.g.
        /// typing "ab" matches "ABC1", because its first 2 characters upper-case to "AB"; a code
        /// shorter than the text is compared whole and cannot match. Empty text or no match leaves
        /// the selection alone.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string st = (sender as TextBox).Text;
            if (st != String.Empty)
            {
                switch (m_Sorrend)
                {
                    case 0:
                    case 1:
                        {
                            foreach (EditableTavolletiJogcimRecord rec in JogcimRecords)
                            {
                                if (rec.JogcimKod.Substring(0, Math.Min(st.Length, rec.JogcimKod.Length)).ToUpper() == st.ToUpper())
                                {
                                    JogcimRecords.MoveCurrentTo(rec);
                                    // Scrolls the grid to its selected item after the move.
                                    JogcimMegjelListDataGrid.ScrollIntoView(JogcimMegjelListDataGrid.SelectedItem);

                                    break;
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            foreach (EditableTavolletiJogcimRecord rec in JogcimRecords)
                            {
                                if (rec.JogMegnev.Substring(0, Math.Min(st.Length, rec.JogMegnev.Length)).ToUpper() == st.ToUpper())
                                {
                                    JogcimRecords.MoveCurrentTo(rec);
                                    JogcimMegjelListDataGrid.ScrollIntoView(JogcimMegjelListDataGrid.SelectedItem);

                                    break;
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Reloads all records of m_Ev into the existing collection and reapplies the sort. It then
        /// restores the current item to the record whose JogcimKod equals aktrec's, or to the first
        /// record when aktrec is null or its code is no longer present.
        /// </summary>
        private void LoadDataToGrid(EditableTavolletiJogcimRecord aktrec)
        {
            // Clearing instead of replacing keeps the same collection instance, and GetDefaultView
            // returns the same view for the same collection.
            m_Jogcims.Clear();

            // Tábla rekordok
            List<TavolletiJogcimKijel> reclist = dbclient.GetAllTavolletiJogcim(m_Ev);

            foreach (TavolletiJogcimKijel record in reclist)
            {
                EditableTavolletiJogcimRecord rec = new EditableTavolletiJogcimRecord(dbclient,record);
                // New records take the current edit mode so the grid stays consistent after a
                // reload.
                rec.InEditMode = m_Edital;
                m_Jogcims.Add(rec);
            }

            // Az ObservableCollection-ból ICollectionView segítségével jelenítem meg a grid-en,
            // A ColectionView-ban lehet rendezni, azonban ennek a változtatásának a 
            // ICollectionView.Refresh()-el lehet alkalmazni
            JogcimRecords = CollectionViewSource.GetDefaultView(m_Jogcims);
            // The sort is applied before Refresh and before selecting, so "first" means first in
            // the chosen order.
            SetOrder();
            JogcimRecords.Refresh();

            if (aktrec == null)
                JogcimRecords.MoveCurrentToFirst();
            else
            {
                bool isvan = false;
                foreach (EditableTavolletiJogcimRecord lrec in JogcimRecords)
                {
                    if (lrec.JogcimKod == aktrec.JogcimKod)
                    {
                        JogcimRecords.MoveCurrentTo(lrec);
                        isvan = true;
                        break;
                    }
                }
                if (!isvan) JogcimRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Leaves edit mode, then writes each record in view order, inserting it when
        /// TavolletiJogcimExists reports it absent and updating it otherwise. The first failed
        /// write stops the loop. Records before it are already written and committed, while the
        /// failing one and those after it stay uncommitted. With no records the loop never runs and
        /// success is reported.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = false;

            string err = String.Empty;
            bool uresrekord = true;

            foreach (EditableTavolletiJogcimRecord rec in JogcimRecords)
            {
                // Only ev, jogcimkod and figyelem are sent; no other field of the record takes
                // part in the write.
                TavolletiJogcim rekord = new TavolletiJogcim(){ev=rec.Ev,jogcimkod=rec.JogcimKod,figyelem=rec.Figyelem};

                if  (!dbclient.TavolletiJogcimExists(rekord))
                {
                    uresrekord = dbclient.TavolletiJogcimMuv(rekord, (short)iMuvelet.iInsert, ref err);
                }
                else
                {
                    uresrekord = dbclient.TavolletiJogcimMuv(rekord, (short)iMuvelet.iUpdate, ref err);
                }
                if  (!uresrekord)
                { 
                    break;
                }
                // EndEdit runs only after a successful write, so a failed record keeps its pending
                // changes.
                rec.EndEdit();
            }

            if (!uresrekord)
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Leaves edit mode and reverts each record to the state captured by BeginEdit.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = false;

            foreach (EditableTavolletiJogcimRecord rec in JogcimRecords)
            {
                rec.CancelEdit();
            }
        }

        /// <summary>
        /// Enters edit mode and opens an edit session on every record, which Tarol or Megsem later
        /// closes record by record.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            Edital = true;

            foreach (EditableTavolletiJogcimRecord rec in JogcimRecords)
            {
                rec.BeginEdit();
            }
        }


    }
}
