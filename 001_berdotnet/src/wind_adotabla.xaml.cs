/*
 * Shows and edits the Adotabla rows of one year and one table type in a grid. The constructor
 * fixes the year and the data provider. LoadDataToGrid then fills m_Adotablas from
 * GetAdotablaForEvTipus and exposes that collection's default view as AdotablaRecords. The new,
 * modify and delete buttons all work on the view's current item. New and modified rows go through
 * a modal AdotablaPopup whose Closed handler updates the list, while a delete is sent to the data
 * provider first and only then removed locally. Changing the type combo or pressing refresh
 * reloads the whole list from the provider.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace berdotnet
{
    public partial class wind_adotabla : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        // deklaraciók
        private ObservableCollection<EditableAdotablaRecord> m_Adotablas;
        /// <summary>
        /// Default collection view over m_Adotablas. It is replaced on every reload, and its
        /// current item is the row the modify and delete buttons act on.
        /// </summary>
        private System.ComponentModel.ICollectionView m_AdotablasView = null;
        private berdataprovider dbclient = null;
        private int m_Ev;
        /// <summary>
        /// Table type used for loading and for new rows. It starts at 1, the first code in
        /// m_AdotablaTipusok.
        /// </summary>
        private Int16 m_Tipus = 1;
        /// <summary>
        /// Static list shared by every instance, offered as the fixed choices for Tipus.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_AdotablaTipusok = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 1, Nev = "I. Adótábla" },
            new KodTablaClass() { Kod = 2, Nev = "II. Adótábla" },
            new KodTablaClass() { Kod = 3, Nev = "III. Adótábla" },
        };
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // konstruktor
        public wind_adotabla(berdataprovider DBClient, int Ev)
        {
            this.InitializeComponent();
            // The control binds to its own properties, so DataContext must be set before anything
            // is loaded.
            this.DataContext = this;

            this.m_Ev = Ev;
            this.dbclient = DBClient;
            this.m_Adotablas = new ObservableCollection<EditableAdotablaRecord>();

            // The initial load passes null, so the first row becomes current.
            LoadDataToGrid(null);
        }
            
        // propertik
        public System.ComponentModel.ICollectionView AdotablaRecords
        {
            get { return this.m_AdotablasView; }
            set
            {
                this.m_AdotablasView = value;
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AdotablaRecords"));
                    // VanAdotabla is computed from the collection and has no setter, so its change
                    // is announced together with every replacement of the view.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanAdotabla"));
                }
            }
        }
        public Boolean VanAdotabla
        {
            get
            {
                // Returns false both before the collection exists and when it is empty.
                if (m_Adotablas == null) return false;
                else
                    return m_Adotablas.Count > 0;
            }
        }
        public ObservableCollection<KodTablaClass> AdotablaTipusok
        {
            get { return m_AdotablaTipusok; }
        }
        public Boolean Minovels
        {
            get { return prgvar.IsMinovels; }
        }
        public Int16 Tipus
        {
            get { return m_Tipus; }
            set
            {
                m_Tipus = value;
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tipus"));
                }
            }
        }

        // gombok
        private void UjAdotablaButton_Click(object sender, RoutedEventArgs e)
        {
            // A new row takes its year from prgvar.Aktidoszak_id and its type from the current
            // Tipus.
            EditableAdotablaRecord asr = new EditableAdotablaRecord(this.dbclient) { Ev = prgvar.Aktidoszak_id, AdotablaTipus = m_Tipus };
            AdotablaPopup ujas = new AdotablaPopup(this.dbclient, asr);
            ujas.Owner = Window.GetWindow(this);
            ujas.WindowTitle = "Új adótábla sor";
            ujas.AdotablaRecord.UjAdotablaSor = true;
            ujas.Closed += new System.EventHandler(this.AdotablaPopup_Closed);
            ujas.ShowDialog();
        }
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_AdotablasView.CurrentItem != null)
            {
                // The popup gets the very object that sits in the collection, so edits made in it
                // already appear in m_Adotablas without being copied back.
                AdotablaPopup modas = new AdotablaPopup(this.dbclient, (EditableAdotablaRecord)m_AdotablasView.CurrentItem);
                modas.Owner = Window.GetWindow(this);
                modas.WindowTitle = "Adótábla sor módosítás";
                modas.AdotablaRecord.UjAdotablaSor = false;
                modas.Closed += new System.EventHandler(this.AdotablaPopup_Closed);
                modas.ShowDialog();
            }
        }
        private void AdotablaPopup_Closed(object sender, System.EventArgs e)
        {
            AdotablaPopup popup = sender as AdotablaPopup;
            if (popup != null)
            {
                // The handler is detached here because a new popup and a new subscription are
                // created on each open.
                popup.Closed -= new System.EventHandler(this.AdotablaPopup_Closed);
                if (popup.DialogResult.HasValue && popup.DialogResult.Value == true)
                {
                    if (popup.AdotablaRecord.UjAdotablaSor)
                    {
                        // A new row's Record is wrapped in a fresh EditableAdotablaRecord, then
                        // added and made current so the grid selects it.
                        EditableAdotablaRecord LR = new EditableAdotablaRecord(this.dbclient, popup.AdotablaRecord.Record);
                        m_Adotablas.Add(LR);
                        AdotablaRecords.MoveCurrentTo(LR);
                        if (this.PropertyChanged != null)
                        {
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AdotablaRecords"));
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanAdotabla"));
                        }
                    }
                    else
                    {
                        // For a modified row only a refresh is needed, because the collection
                        // already holds the edited instance.
                        AdotablaRecords.Refresh();
                    }
                }
            }
        }
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_AdotablasView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableAdotablaRecord T = (EditableAdotablaRecord)m_AdotablasView.CurrentItem;
                    string hiba = string.Empty;
                    // The row is removed locally only when AdotablaMuv returns true. On false,
                    // hiba holds the message that was filled in by reference.
                    if (this.dbclient.AdotablaMuv(T.Record, 2, ref hiba) == false)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        m_Adotablas.Remove(T);
                        if (this.PropertyChanged != null)
                        {
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AdotablaRecords"));
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanAdotabla"));
                        }
                    }
                }
            }
        }

        private void LoadDataToGrid(EditableAdotablaRecord aktrec)
        {
            // Clearing the existing collection, instead of replacing it, keeps the same
            // ObservableCollection instance, so GetDefaultView below hands back the view that
            // belongs to it.
            this.m_Adotablas.Clear();
            List<Adotabla> ad = this.dbclient.GetAdotablaForEvTipus(m_Ev, m_Tipus);
            foreach (Adotabla Adotablarow in ad)
            {
                EditableAdotablaRecord cr = new EditableAdotablaRecord(dbclient, Adotablarow);
                this.m_Adotablas.Add(cr);
            }
            AdotablaRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(this.m_Adotablas);
            this.AdotablaRecords.Refresh();
            // If no earlier row is given, the first row becomes current. On an empty list nothing
            // can be selected.
            if (aktrec == null) this.AdotablaRecords.MoveCurrentToFirst();
            else
            {
                Boolean le = false;
                foreach (EditableAdotablaRecord ada in this.AdotablaRecords)
                {
                    // Rows are matched by AdotablaAlsoHatar alone. For example, if the previous
                    // current row had 100000 there and a reloaded row has 100000, that row becomes
                    // current; with no match, the first row is used.
                    if (ada.AdotablaAlsoHatar == aktrec.AdotablaAlsoHatar)
                    {
                        this.AdotablaRecords.MoveCurrentTo(ada);
                        le = true;
                        break;
                    }
                }
                if (!le) this.AdotablaRecords.MoveCurrentToFirst();

            }
        }

        //eventhandlerek
        private void tipusCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads with the current m_Tipus and does not try to keep the selection, since rows
            // of another type cannot match.
            LoadDataToGrid(null);
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current row is captured before the reload so that LoadDataToGrid can reselect
            // its counterpart by lower bound.
            EditableAdotablaRecord akt = (EditableAdotablaRecord)this.m_AdotablasView.CurrentItem;
            LoadDataToGrid(akt);
        }
    }
}
