/*
 * A WPF user control that lists the JogcimMegjel records of one year (m_Ev) from berdataprovider,
 * lets the user sort, jump to records and toggle Lathato, then writes the changes back.
 * LoadDataToGrid wraps the records in EditableJogcimMegjelRecord objects, puts them in m_Jogcims
 * and exposes them through the JogcimRecords view. The sort order comes from m_Sorrend, and
 * SetOrder applies it to that view. The ButtonModosit, Tarol and Megsem handlers set Edital and
 * call BeginEdit, EndEdit or CancelEdit on every record in the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class wind_JogcimMegjel : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for the grid, cleared and refilled on each load; the UI reads it through
        /// m_JogcimsView, never directly.
        /// </summary>
        private ObservableCollection<EditableJogcimMegjelRecord> m_Jogcims;
        /// <summary>
        /// Stays null until LoadDataToGrid runs, so SetOrder and the search handler rely on a load
        /// having happened first.
        /// </summary>
        private System.ComponentModel.ICollectionView m_JogcimsView = null;
        berdataprovider dbclient = null;
        /// <summary>
        /// Sort key 0, 1 or 2, matching the Kod values in m_Sorrendek and the cases in SetOrder and
        /// KeresSzoveg; any other value leaves the current sort as it is.
        /// </summary>
        private short m_Sorrend = (short) 0;
        private string m_Keresett = string.Empty;
        private bool m_Edital = false;
        private short m_Ev;

        public wind_JogcimMegjel(berdataprovider DBClient, short Ev)
        {
            // The XAML bindings resolve against this instance because DataContext is set to the
            // control itself.
            InitializeComponent();

            this.DataContext = this;
          
            dbclient = DBClient;
            m_Ev = Ev;
            m_Jogcims = new ObservableCollection<EditableJogcimMegjelRecord>();
            // This must come before SetOrder, since JogcimRecords is only created inside
            // LoadDataToGrid and SetOrder would otherwise dereference null.
            LoadDataToGrid(null);

            SetOrder();
        }

        #region INotifyPropertyChanged etc.

        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public bool Edital
        {
            get { return m_Edital; }
            set
            {
                m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Edital"));
                }
            }
        }


        public System.ComponentModel.ICollectionView JogcimRecords
        {
            get { return m_JogcimsView; }
            set
            {
                m_JogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("JogcimRecords"));
                }
            }
        }

        public short Sorrend
        {
            get { return m_Sorrend; }
            // Also raises a change for KeresSzoveg, because that label is computed from m_Sorrend
            // and has no setter of its own.
            set { m_Sorrend = value; if (PropertyChanged != null) { PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Sorrend")); PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KeresSzoveg")); } }
        }

        /// <summary>
        /// Static, so every instance of the control shares the same three sort options.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = (short) 0 , Nev = "Rögzítési sorrend" }, new KodTablaClass() { Kod = (short) 1 , Nev = "Jogcímkód" }, new KodTablaClass() { Kod = (short) 2 , Nev = "Megnevezés" }
        };
       
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        public string Keresett
        {
            get { return m_Keresett; }
            set { m_Keresett = value; if (PropertyChanged != null) { PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Keresett")); } }
        }

        /// <summary>
        /// Read-only label text chosen by m_Sorrend; a value outside 0–2 yields an empty string.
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
                }

                return string.Empty;
            }
        }

        public short Ev { get { return m_Ev; } set { m_Ev = value; } }

        #endregion

        /// <summary>
        /// Calls SetOrder again so a new choice in the combo takes effect; the Sorrend setter
        /// itself does not re-sort.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Each case clears the old SortDescriptions before adding one ascending key, so only one
        /// sort criterion is ever active.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0: JogcimRecords.SortDescriptions.Clear(); JogcimRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("JogSorrend", System.ComponentModel.ListSortDirection.Ascending)); break;
                case 1: JogcimRecords.SortDescriptions.Clear(); JogcimRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("JogcimKod", System.ComponentModel.ListSortDirection.Ascending)); break;
                case 2: JogcimRecords.SortDescriptions.Clear(); JogcimRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("JogMegnev", System.ComponentModel.ListSortDirection.Ascending)); break;
            }
        }

        /// <summary>
        /// Moves the current item to the first record, in the view's sorted order, whose JogcimKod
        /// (sorrend 0 or 1) or JogMegnev (sorrend 2) starts with the typed text, ignoring case.
        /// Empty text does nothing. The length is clamped with Math.Min so short values don't
        /// throw; for example, typing "AB" against the code "A" compares "A" with "AB" and does not
        /// match.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            string szuveg = (sender as System.Windows.Controls.TextBox).Text;
            if (szuveg != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                    case 1:
                        {
                            foreach (EditableJogcimMegjelRecord jog in JogcimRecords)
                            {
                                if (jog.JogcimKod.Substring(0, Math.Min(szuveg.Length, jog.JogcimKod.Length)).ToUpper() == szuveg.ToUpper())
                                {
                                    JogcimRecords.MoveCurrentTo(jog);
                                    // Scrolls to the grid's SelectedItem so the record made
                                    // current just above becomes visible.
                                    JogcimMegjelListDataGrid.ScrollIntoView(JogcimMegjelListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                        }
                        break;
                    case 2:
                        {
                            foreach (EditableJogcimMegjelRecord jog in JogcimRecords)
                            {
                                if (jog.JogMegnev.Substring(0, Math.Min(szuveg.Length, jog.JogMegnev.Length)).ToUpper() == szuveg.ToUpper())
                                {
                                    JogcimRecords.MoveCurrentTo(jog);
                                    JogcimMegjelListDataGrid.ScrollIntoView(JogcimMegjelListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reloads from dbclient and then restores the current item: with null it selects the first
        /// record, otherwise the record with the same JogcimKod as aktrec, falling back to the
        /// first if that code is gone.
        /// </summary>
        private void LoadDataToGrid(EditableJogcimMegjelRecord aktrec)
        {
            m_Jogcims.Clear();

            List<JogcimLathato> jogcimok = dbclient.GetAllJogcimMegjel(m_Ev);
            foreach (JogcimLathato jogcim in jogcimok)
            {
                // New records take the control's current Edital value, so a reload during editing
                // keeps them in edit mode.
                EditableJogcimMegjelRecord rekord = new EditableJogcimMegjelRecord(dbclient, jogcim); rekord.InEditMode = m_Edital;

                m_Jogcims.Add(rekord);
            }

            // Sets the view through the property setter so a JogcimRecords change notification
            // reaches the bindings.
            JogcimRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Jogcims);
          
            SetOrder();

            JogcimRecords.Refresh();


            if (aktrec == null)
                JogcimRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                foreach (EditableJogcimMegjelRecord sjogcim in JogcimRecords)
                {
                    if (sjogcim.JogcimKod == aktrec.JogcimKod)
                    {
                        JogcimRecords.MoveCurrentTo(sjogcim);
                        volt = true;
                        break;
                    }
                }

                if (!volt)
                    JogcimRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Saves by comparing each record's Lathato with dbclient.JogcimMegjelExists. A visible
        /// record that exists is sent with operation code 2, and a hidden record that does not
        /// exist is sent with code 0; other records need no call. The first failed call stops the
        /// loop, so records after it keep their pending edits, and hibauz holds the error shown in
        /// the message.
        /// </summary>
        private void TarolButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Edital = false;
            string hibauz = string.Empty;
            bool siker = true;

            foreach (EditableJogcimMegjelRecord jogcim in JogcimRecords)
            {
                // nemlatszik is the inverse of Lathato: 0 when visible, 1 when hidden.
                JogcimMegjel jog = new JogcimMegjel() { ev = jogcim.Ev, jogcimkod = jogcim.JogcimKod, nemlatszik = (short)(jogcim.Lathato ? 0 : 1) };
                if (jogcim.Lathato)
                {
                    if (dbclient.JogcimMegjelExists(jog))
                    {
                        siker = dbclient.JogcimMegjelMuv(jog, 2, ref hibauz);
                    }
                }
                else
                {
                    if (!dbclient.JogcimMegjelExists(jog))
                    {
                        siker = dbclient.JogcimMegjelMuv(jog, 0, ref hibauz);
                    }
                }

                if (!siker)
                {
                    break;
                }
                jogcim.EndEdit();
            }

            if (!siker)
            {
                System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!"  + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            else
            {
                System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Leaves edit mode and rolls back every record in the view through CancelEdit.
        /// </summary>
        private void MegsemButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Edital = false;
            foreach (EditableJogcimMegjelRecord jogcim in JogcimRecords)
            {
                jogcim.CancelEdit();
            }
        }

        /// <summary>
        /// Turns on edit mode and starts an edit on each record, which Tarol later commits with
        /// EndEdit and Megsem rolls back with CancelEdit.
        /// </summary>
        private void ButtonModosit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Edital = true;
            foreach (EditableJogcimMegjelRecord jogcim in JogcimRecords)
            {
                jogcim.BeginEdit();
            }
        }
    }
}
