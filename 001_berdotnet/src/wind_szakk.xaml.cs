/*
 * Lists qualifications in a sortable grid and lets the user search by name, add, edit and delete
 * them. The control is its own data context. LoadDataToGrid fills m_Szakks from the data provider,
 * takes the collection's default view as SzakkRecords, sorts it by SzakkMegnev and restores the
 * current row. New and edited rows go through a modal SzakkPopup whose Closed handler updates the
 * list. Deleting calls the provider directly and then removes the row locally.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace berdotnet
{
    public partial class wind_szakk : UserControl, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Created once in the constructor and afterwards only cleared and refilled, so the default
        /// view stays the same object across reloads.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EditableSzakkepzettsegRecord> m_Szakks;


        /// <summary>
        /// Null until the first LoadDataToGrid. Torolheto reads it only after its count check shows
        /// the collection has been loaded.
        /// </summary>
        private System.ComponentModel.ICollectionView m_SzakksView = null;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        private berdataprovider dbclient = null;
        public wind_szakk(berdataprovider DBClient)
        {

            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Szakks = new System.Collections.ObjectModel.ObservableCollection<EditableSzakkepzettsegRecord>();
            LoadDataToGrid(null);
        }


        /// <summary>
        /// The setter also raises VanSzakk and Torolheto, because both depend on the collection and
        /// its current item.
        /// </summary>
        public System.ComponentModel.ICollectionView SzakkRecords
        {
            get
            {
                return m_SzakksView;
            }
            set
            {
                m_SzakksView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzakkRecords"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSzakk"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
                }
            }
        }


        public bool VanSzakk
        {
            get
            {
                if (m_Szakks == null) return false;

                return m_Szakks.Count > 0;
            }
        }

        public Visibility Pelnevexas
        {
            get
            {
                if (prgvar.IsPelnevexas) return Visibility.Visible;
                else
                    return Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Deleting is allowed only when a current item exists and its SzakkHasznalt is not 1. An
        /// empty list or a missing current item gives false.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Szakks == null) return false;

                if (m_Szakks.Count > 0)
                {
                    if (m_SzakksView.CurrentItem != null)
                    {
                        if (((EditableSzakkepzettsegRecord)m_SzakksView.CurrentItem).SzakkHasznalt == 1) return false;
                        else
                            return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

            }
        }

        string m_Keresett = string.Empty;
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
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        /// <summary>
        /// Fixed text, because the search always matches on the name.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                return "Keresés a szakképzettségre";
            }
        }

        /// <summary>
        /// An empty record with UjSzakk set to true makes the Closed handler insert a row instead
        /// of refreshing.
        /// </summary>
        private void UjSzakkButton_Click(object sender, RoutedEventArgs e)
        {
            SzakkPopup dlg = new SzakkPopup(dbclient, new EditableSzakkepzettsegRecord(dbclient));
            dlg.Owner = Window.GetWindow(this);

            dlg.WindowTitle = "Új szakképzettség";
            dlg.SzakkRecord.UjSzakk = true;

            // attach to the Closed event  
            dlg.Closed += new EventHandler(SzakkPopup_Closed);

            // launch the modal popup  
            dlg.ShowDialog();
        }

        /// <summary>
        /// Passes the current record object itself. A confirmed close only refreshes the view, so
        /// the grid shows that object's state after the dialog.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            SzakkPopup dlg = new SzakkPopup(dbclient, ((EditableSzakkepzettsegRecord)m_SzakksView.CurrentItem));
            dlg.Owner = Window.GetWindow(this);

            dlg.WindowTitle = "Szakképzettség módosítás";
            dlg.SzakkRecord.UjSzakk = false;

            // attach to the Closed event  
            dlg.Closed += new EventHandler(SzakkPopup_Closed);

            // launch the modal popup  
            dlg.ShowDialog();
        }

        /// <summary>
        /// Detaches itself and acts only when DialogResult is true. A new record is wrapped, added
        /// and made current; an edit only re-sorts the view.
        /// </summary>
        void SzakkPopup_Closed(object sender, EventArgs e)
        {
            SzakkPopup dlg = sender as SzakkPopup;
            if (dlg != null)
            {
                // unhook from the popup  
                dlg.Closed -= new EventHandler(SzakkPopup_Closed);

                if (dlg.DialogResult.HasValue && dlg.DialogResult.Value)
                {
                    if (dlg.SzakkRecord.UjSzakk)
                    {
                        EditableSzakkepzettsegRecord Rec = new EditableSzakkepzettsegRecord(dbclient, dlg.SzakkRecord.Record);
                        m_Szakks.Add(Rec);
                        SzakkRecords.MoveCurrentTo(Rec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzakkRecords"));
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSzakk"));
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        SzakkRecords.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// After OK, the current row goes to SzakkMuv with operation code 2. The message returned
        /// in uzenet is shown on failure, and the row is removed locally only on success.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableSzakkepzettsegRecord rec = ((EditableSzakkepzettsegRecord)m_SzakksView.CurrentItem);

                string uzenet = string.Empty;

                if (!dbclient.SzakkMuv(rec.Record, 2, ref uzenet))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    m_Szakks.Remove(rec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzakkRecords"));
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSzakk"));
                    }
                }
            }
        }

        /// <summary>
        /// Torolheto depends on the current item, so it is re-raised on every selection change.
        /// </summary>
        private void SzakkListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
        }

        /// <summary>
        /// Selects the first row in sorted order whose name starts with the text, ignoring case;
        /// empty text does nothing. Math.Min keeps Substring in range: name "Ab" searched with
        /// "abc" compares "AB" to "ABC" and does not match.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string szov = (sender as TextBox).Text;

            if (szov != "")
            {
                foreach (var rek in SzakkRecords)
                {
                    if ((((EditableSzakkepzettsegRecord)rek).SzakkMegnev.Substring(0, Math.Min(szov.Length, ((EditableSzakkepzettsegRecord)rek).SzakkMegnev.Length))).ToUpper() == szov.ToUpper())
                    {
                        SzakkRecords.MoveCurrentTo(rek);
                        SzakkListDataGrid.ScrollIntoView(SzakkListDataGrid.SelectedItem);
                        break;
                    };
                }
            }
        }


        /// <summary>
        /// Rebuilds the list from the provider. If aktrec is null the first row is selected;
        /// otherwise the row is matched by Record.szakk_azon, since aktrec is no longer in the
        /// collection after the Clear. The first row is used when no match is found.
        /// </summary>
        private void LoadDataToGrid(EditableSzakkepzettsegRecord aktrec)
        {
            m_Szakks.Clear();
            var dolglist = dbclient.GetAllSzakk();

            foreach (var szakk in dolglist)
            {
                EditableSzakkepzettsegRecord rec = new EditableSzakkepzettsegRecord(dbclient, szakk);
                m_Szakks.Add(rec);
            }

            // Must be assigned before SetOrder, which reads SzakkRecords.
            SzakkRecords = CollectionViewSource.GetDefaultView(m_Szakks);

            SetOrder();
            SzakkRecords.Refresh();
            if (aktrec == null) SzakkRecords.MoveCurrentToFirst(); else
            {
                bool ismegvan = false;
                foreach (var rek in SzakkRecords)
                {
                    if (((EditableSzakkepzettsegRecord)rek).Record.szakk_azon == aktrec.Record.szakk_azon)
                    {
                        SzakkRecords.MoveCurrentTo(rek);
                        ismegvan = true;
                        break;
                    }
                }

                if (!ismegvan) SzakkRecords.MoveCurrentToFirst();

            }


        }
        /// <summary>
        /// Replaces any sort with ascending SzakkMegnev. This is the same field the search uses, so
        /// a search lands on the alphabetically first match.
        /// </summary>
        private void SetOrder()
        {

            SzakkRecords.SortDescriptions.Clear();
            SzakkRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("SzakkMegnev", System.ComponentModel.ListSortDirection.Ascending));

        }

        /// <summary>
        /// Reloads from the provider while keeping the current row selected by its key.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {

            EditableSzakkepzettsegRecord rec = ((EditableSzakkepzettsegRecord)m_SzakksView.CurrentItem);

            LoadDataToGrid(rec);

        }


    }
}
