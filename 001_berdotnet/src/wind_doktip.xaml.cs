using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// A lista típusok (Doktip) törzse: új típus felvétele és módosítása a DoktipPopup-pal,
    /// a használatban lévő (doktip_haszn = 1) típus nem törölhető.
    /// </summary>
    public partial class wind_doktip : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<EditableDoktipRecord> m_Doktipok;
        private ICollectionView m_DoktipokView = null;
        private berdataprovider dbclient = null;
        private string m_Keresett = String.Empty;

        public wind_doktip(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Doktipok = new ObservableCollection<EditableDoktipRecord>();
            LoadDataToGrid(null);
        }

        public ICollectionView DoktipRecords
        {
            get { return m_DoktipokView; }
            set
            {
                m_DoktipokView = value;
                ValtozasJelez();
            }
        }

        public bool VanDoktip
        {
            get { return m_Doktipok != null && m_Doktipok.Count > 0; }
        }

        public bool Torolheto
        {
            get
            {
                if (m_DoktipokView == null || m_DoktipokView.CurrentItem == null) return false;
                return ((EditableDoktipRecord)m_DoktipokView.CurrentItem).DoktipHasznalt != (short)1;
            }
        }

        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
            }
        }

        private void ValtozasJelez()
        {
            if (PropertyChanged == null) return;
            PropertyChanged(this, new PropertyChangedEventArgs("DoktipRecords"));
            PropertyChanged(this, new PropertyChangedEventArgs("VanDoktip"));
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        private void LoadDataToGrid(EditableDoktipRecord aktrec)
        {
            m_Doktipok.Clear();
            List<Doktip> doktipok = dbclient.GetAllDoktip();
            foreach (Doktip dt in doktipok)
            {
                m_Doktipok.Add(new EditableDoktipRecord(dbclient, dt));
            }
            DoktipRecords = CollectionViewSource.GetDefaultView(m_Doktipok);
            DoktipRecords.SortDescriptions.Clear();
            DoktipRecords.SortDescriptions.Add(new SortDescription("DoktipMegnev", ListSortDirection.Ascending));
            DoktipRecords.Refresh();
            DoktipRecords.MoveCurrentToFirst();
            if (aktrec != null)
            {
                foreach (EditableDoktipRecord dt in DoktipRecords)
                {
                    if (dt.DoktipAzon == aktrec.DoktipAzon)
                    {
                        DoktipRecords.MoveCurrentTo(dt);
                        break;
                    }
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keres = (sender as TextBox).Text;
            if (keres == "") return;
            foreach (EditableDoktipRecord dt in DoktipRecords)
            {
                if (dt.DoktipMegnev != null && dt.DoktipMegnev.StartsWith(keres, StringComparison.CurrentCultureIgnoreCase))
                {
                    DoktipRecords.MoveCurrentTo(dt);
                    DoktipListDataGrid.ScrollIntoView(DoktipListDataGrid.SelectedItem);
                    break;
                }
            }
        }

        private void UjDoktipButton_Click(object sender, RoutedEventArgs e)
        {
            DoktipPopup popup = new DoktipPopup(dbclient, new EditableDoktipRecord(dbclient));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új lista típus";
            popup.DoktipRecord.UjDoktip = true;
            popup.Closed += DoktipPopup_Closed;
            popup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (DoktipRecords.CurrentItem == null) return;
            DoktipPopup popup = new DoktipPopup(dbclient, (EditableDoktipRecord)DoktipRecords.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Lista típus módosítás";
            popup.DoktipRecord.UjDoktip = false;
            popup.Closed += DoktipPopup_Closed;
            popup.ShowDialog();
        }

        private void DoktipPopup_Closed(object sender, EventArgs e)
        {
            DoktipPopup dlg = sender as DoktipPopup;
            if (dlg == null) return;
            dlg.Closed -= DoktipPopup_Closed;
            if (dlg.DialogResult.HasValue && dlg.DialogResult.Value)
            {
                if (dlg.DoktipRecord.UjDoktip)
                {
                    EditableDoktipRecord ujrec = new EditableDoktipRecord(dbclient, dlg.DoktipRecord.Record);
                    m_Doktipok.Add(ujrec);
                    DoktipRecords.MoveCurrentTo(ujrec);
                    ValtozasJelez();
                }
                else
                {
                    DoktipRecords.Refresh();
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DoktipRecords.CurrentItem == null) return;
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) != MessageBoxResult.OK) return;
            EditableDoktipRecord aktrec = (EditableDoktipRecord)DoktipRecords.CurrentItem;
            string hiba = string.Empty;
            if (!dbclient.DoktipMuv(aktrec.Record, 2, ref hiba))
            {
                MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }
            m_Doktipok.Remove(aktrec);
            ValtozasJelez();
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            LoadDataToGrid((EditableDoktipRecord)DoktipRecords.CurrentItem);
        }

        private void DoktipListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }
    }
}
