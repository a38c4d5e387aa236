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
    /// A csoportok listája egy évre. Rögzítő módban (törzsadatok) új csoport vehető fel, a csoport
    /// módosítható és a jogcímei beállíthatók; választó módban (képletszerkesztő) csak a lista és a
    /// keresés él, a kiválasztást a hívó a CsoportListDataGrid dupla kattintására végzi.
    /// </summary>
    public partial class wind_csoportValaszt : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<EditableCsoportRecord> m_Csoportok;
        private ICollectionView m_CsoportokView = null;
        private berdataprovider dbclient = null;
        private int m_Ev;
        private bool m_Rogzit = false;
        private string m_Keresett = String.Empty;

        public wind_csoportValaszt(berdataprovider DBClient, int Ev, bool Rogzit)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = Ev;
            m_Rogzit = Rogzit;
            m_Csoportok = new ObservableCollection<EditableCsoportRecord>();
            LoadDataToGrid(null);
        }

        public ICollectionView CsoportRecords
        {
            get { return m_CsoportokView; }
            set
            {
                m_CsoportokView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CsoportRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanCsoport"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
                }
            }
        }

        public bool VanCsoport
        {
            get { return m_Csoportok != null && m_Csoportok.Count > 0; }
        }

        /// <summary>Módosítani és jogcímeket állítani csak rögzítő módban, meglévő csoporton lehet.</summary>
        public bool Modosithat
        {
            get { return m_Rogzit && VanCsoport; }
        }

        public bool Rogzit
        {
            get { return m_Rogzit; }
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

        private void LoadDataToGrid(EditableCsoportRecord aktrec)
        {
            m_Csoportok.Clear();
            List<Csoport> csoportok = dbclient.GetAllCsoport((short)m_Ev);
            foreach (Csoport csop in csoportok)
            {
                m_Csoportok.Add(new EditableCsoportRecord(dbclient, csop));
            }
            CsoportRecords = CollectionViewSource.GetDefaultView(m_Csoportok);
            CsoportRecords.SortDescriptions.Clear();
            CsoportRecords.SortDescriptions.Add(new SortDescription("CsoportKod", ListSortDirection.Ascending));
            CsoportRecords.Refresh();
            CsoportRecords.MoveCurrentToFirst();
            if (aktrec != null)
            {
                foreach (EditableCsoportRecord csop in CsoportRecords)
                {
                    if (csop.CsoportKod == aktrec.CsoportKod)
                    {
                        CsoportRecords.MoveCurrentTo(csop);
                        break;
                    }
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keres = (sender as TextBox).Text;
            if (keres == "") return;
            foreach (EditableCsoportRecord csop in CsoportRecords)
            {
                if (csop.CsoportKod != null && csop.CsoportKod.StartsWith(keres, StringComparison.CurrentCultureIgnoreCase))
                {
                    CsoportRecords.MoveCurrentTo(csop);
                    CsoportListDataGrid.ScrollIntoView(CsoportListDataGrid.SelectedItem);
                    break;
                }
            }
        }

        private void UjCsoportButton_Click(object sender, RoutedEventArgs e)
        {
            EditableCsoportRecord ujrec = new EditableCsoportRecord(dbclient);
            ujrec.Ev = (short)m_Ev;
            CsoportPopup popup = new CsoportPopup(dbclient, ujrec);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új csoport";
            popup.CsoportRecord.UjCsoport = true;
            popup.Closed += CsoportPopup_Closed;
            popup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (CsoportRecords.CurrentItem == null) return;
            CsoportPopup popup = new CsoportPopup(dbclient, (EditableCsoportRecord)CsoportRecords.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Csoport módosítás";
            popup.CsoportRecord.UjCsoport = false;
            popup.Closed += CsoportPopup_Closed;
            popup.ShowDialog();
        }

        private void CsoportPopup_Closed(object sender, EventArgs e)
        {
            CsoportPopup dlg = sender as CsoportPopup;
            if (dlg == null) return;
            dlg.Closed -= CsoportPopup_Closed;
            if (dlg.DialogResult.HasValue && dlg.DialogResult.Value)
            {
                if (dlg.CsoportRecord.UjCsoport)
                {
                    EditableCsoportRecord ujrec = new EditableCsoportRecord(dbclient, dlg.CsoportRecord.Record);
                    m_Csoportok.Add(ujrec);
                    CsoportRecords.MoveCurrentTo(ujrec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("VanCsoport"));
                        PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
                    }
                }
                else
                {
                    CsoportRecords.Refresh();
                }
            }
        }

        /// <summary>A kiválasztott csoport növelő és csökkentő jogcímei alkalmazás módonként.</summary>
        private void JogcimekButton_Click(object sender, RoutedEventArgs e)
        {
            if (CsoportRecords.CurrentItem == null) return;
            EditableCsoportRecord aktrec = (EditableCsoportRecord)CsoportRecords.CurrentItem;
            CsoportJogcimListaPopup dlg = new CsoportJogcimListaPopup(dbclient, (short)m_Ev, aktrec.CsoportKod, string.Empty);
            dlg.Owner = Window.GetWindow(this);
            dlg.WindowTitle = aktrec.CsoportKod + " - " + aktrec.CsoportMegnev;
            dlg.ShowDialog();
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            LoadDataToGrid((EditableCsoportRecord)CsoportRecords.CurrentItem);
        }
    }
}
