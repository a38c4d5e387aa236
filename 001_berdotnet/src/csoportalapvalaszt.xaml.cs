/*
 * Modal window for choosing a source pair of Alkmod (KivAlk) and group (KivCsoportKod) in a given
 * year. It shows the novelo and csokkento Jogcim lists for the pair currently selected. The
 * constructor loads every valid Alkmod and every group for the year once. It defaults each
 * selection to the passed code, or to the first loaded item when the passed code is empty, and
 * then fills both lists. Any combo change reloads both lists. Áttölt closes with DialogResult true
 * unless the selection equals the receiving pair given at construction, so callers read KivAlk and
 * KivCsoportKod after a true result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace berdotnet
{
    public partial class CsoportAlapValaszt : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Filled once in the constructor and exposed through Alkmodok for combo binding.
        /// </summary>
        private System.Collections.Generic.List<EditableAlkmodRecord> m_alkmodok = new System.Collections.Generic.List<EditableAlkmodRecord>();

        private System.Collections.Generic.List<EditableCsoportRecord> m_Csoportok = new System.Collections.Generic.List<EditableCsoportRecord>();
        /// <summary>
        /// The two observable collections are created once and then cleared and refilled on each
        /// reload, so their default views stay the same objects.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord> m_NoveloJogcims;
        private System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord> m_CsokkentoJogcims;

        private string m_WindowTitle = "";
        private System.ComponentModel.ICollectionView m_NoveloJogcimsView = null;
        private System.ComponentModel.ICollectionView m_CsokkentoJogcimsView = null;
        /// <summary>
        /// Current source selection. An empty value passed to the constructor is replaced by the
        /// first loaded AlkKar.
        /// </summary>
        private string m_KivAlk = string.Empty;
        private string m_CsoportKod;
        private short m_Ev;

        /// <summary>
        /// The receiving pair is fixed at construction and used only by AttoltButton_Click to
        /// refuse copying onto itself. It keeps the passed value even when that was empty.
        /// </summary>
        private string m_fogadoalkmod = string.Empty;
        private string m_fogadocsoport = string.Empty;

        private berdataprovider dbclient = null;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public CsoportAlapValaszt(berdataprovider DBClient,short ev,string csopkod, string alkmod)
        {
            this.InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            m_CsoportKod = csopkod;
            m_KivAlk = alkmod;
            m_fogadoalkmod = alkmod;
            m_fogadocsoport = csopkod;
            m_Ev = ev;

            List<Alkmod> alkmodlist = dbclient.GetAllErvenyesAlkmod(m_Ev);
            foreach (Alkmod par in alkmodlist)
            {
                m_alkmodok.Add(new EditableAlkmodRecord(dbclient, par));
            }

            if (m_KivAlk == String.Empty)
            {
                m_KivAlk = m_alkmodok.First().AlkKar;
            }


            List<Csoport> csoportlist = dbclient.GetAllCsoport(ev);
            foreach (Csoport csoport in csoportlist)
            {
                m_Csoportok.Add(new EditableCsoportRecord(dbclient, csoport));

            }
            if (m_CsoportKod == string.Empty)
            {
                m_CsoportKod = m_Csoportok.First().CsoportKod;
            }

            // Both collections must exist before LoadDataToGrid, which clears and fills them.
            m_NoveloJogcims = new System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord>();
            m_CsokkentoJogcims = new System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord>();

            LoadDataToGrid();
            
        }

        public List<EditableAlkmodRecord> Alkmodok
        {
            get
            {
                return m_alkmodok;
            }
        }

        public List<EditableCsoportRecord> Csoportok
        {
            get
            {
                return m_Csoportok;
            }
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public System.ComponentModel.ICollectionView NoveloJogcimRecords
        {
            get
            {
                return m_NoveloJogcimsView;
            }
            set
            {
                m_NoveloJogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("NoveloJogcimRecords"));
                }
            }
        }

        public System.ComponentModel.ICollectionView CsokkentoJogcimRecords
        {
            get
            {
                return m_CsokkentoJogcimsView;
            }
            set
            {
                m_CsokkentoJogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CsokkentoJogcimRecords"));
                }
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord> NoveloJogcimek
        {
            get { return m_NoveloJogcims; }
        }

        public System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord> CsokkentoJogcimek
        {
            get { return m_CsokkentoJogcims; }
        }

        public string KivAlk
        {
          get
          {
            return m_KivAlk;
          }

          set
          {
            // The setter only stores the value and notifies. The lists are reloaded by
            // ComboBox_SelectionChanged, not here.
            m_KivAlk = value;
            if (PropertyChanged != null)
              PropertyChanged(this, new PropertyChangedEventArgs("KivAlk"));
          }
        }

        public string KivCsoportKod
        {
            get
            {
                return m_CsoportKod;
            }

            set
            {
                // As with KivAlk, no reload happens here. LoadDataToGrid reads m_CsoportKod
                // directly.
                m_CsoportKod = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("KivCsoportKod"));
            }
        }

        /// <summary>
        /// Refills both lists from the provider for m_Ev, m_KivAlk and m_CsoportKod. Because
        /// GetDefaultView returns the same view for the same collection, reassigning the view
        /// property mainly re-raises its change notification.
        /// </summary>
        private void LoadDataToGrid()
        {

            m_NoveloJogcims.Clear();
            List<Jogcim> noveloJogcimek = dbclient.CsoportNoveloJogcimAdatok(m_Ev,m_KivAlk,m_CsoportKod);
            foreach (Jogcim jogcim in noveloJogcimek)
            {
                EditableJogcimRecord record = new EditableJogcimRecord(dbclient, jogcim);
                m_NoveloJogcims.Add(record);
            }
            this.NoveloJogcimRecords = CollectionViewSource.GetDefaultView(m_NoveloJogcims);
            NoveloJogcimRecords.Refresh();
            // Puts the first row as current. With an empty list, the view is left before the first
            // item and CurrentItem is null.
            NoveloJogcimRecords.MoveCurrentToFirst();

            m_CsokkentoJogcims.Clear();
            List<Jogcim> csokkentoJogcimek = dbclient.CsoportCsokkentoJogcimAdatok(m_Ev, m_KivAlk, m_CsoportKod);
            foreach (Jogcim jogcim in csokkentoJogcimek)
            {
                EditableJogcimRecord record = new EditableJogcimRecord(dbclient, jogcim);
                m_CsokkentoJogcims.Add(record);
            }
            // The csokkento list is handled exactly like the novelo list above.
            this.CsokkentoJogcimRecords = CollectionViewSource.GetDefaultView(m_CsokkentoJogcims);
            CsokkentoJogcimRecords.Refresh();
            CsokkentoJogcimRecords.MoveCurrentToFirst();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any combo selection change reloads both lists for the newly selected pair.
            LoadDataToGrid();
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void AttoltButton_Click(object sender, RoutedEventArgs e)
        {
            // For example, opened with ("A1", "CS1") and left on that pair, the window shows the
            // error and stays open. If it was opened with an empty alkmod, the stored receiving
            // value is empty and compares unequal to any non-empty AlkKar.
            if ((m_KivAlk == m_fogadoalkmod) && (m_CsoportKod == m_fogadocsoport))
            {
                MessageBox.Show("Az áttöltés nem lehetséges: A kiválasztott alkalmazás mód és csoport is megegyezik azzal amibe át szeretné tölteni.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                DialogResult = true;
            }
        }

    }
}
