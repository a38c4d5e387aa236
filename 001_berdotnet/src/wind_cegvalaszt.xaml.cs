/*
 * Loads company records from an XML file and shows them sorted by name in a view that the window
 * binds to through its own DataContext. Typing in the search box moves the current item to the
 * first name that starts with the text. The button stores the current record in AktCegAdat and
 * closes the window, so callers read the choice after the window closes. Setting
 * NemHasznaltLatszik reloads the list, either including or leaving out records whose del value is
 * non-zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_cegvalaszt.xaml
    /// </summary>
    public partial class wind_cegvalaszt : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Replaced on each successful load. It stays null if the first load fails before the view
        /// is assigned.
        /// </summary>
        private ICollectionView m_CegAdatsView = null;
        private ObservableCollection<cegadat> m_Cegadats;
        private string m_Keresett = string.Empty;
        /// <summary>
        /// When true, records with a non-zero del value are listed too. The constructor's first
        /// load uses this initial value.
        /// </summary>
        private bool m_NemHasznaltLatszik = true;
        /// <summary>
        /// Set only by button1_Click, so it stays null if the window closes any other way.
        /// </summary>
        private cegadat m_AktCegAdat = null;
        /// <summary>
        /// Highest id read across every ceg element, including filtered ones. It is not reset
        /// between loads.
        /// </summary>
        int maxcegid = 0;
        public event PropertyChangedEventHandler PropertyChanged;

        public wind_cegvalaszt()
        {
            InitializeComponent();
            this.DataContext = this;
            m_Cegadats = new ObservableCollection<cegadat>();

            LoadXmlToList(m_NemHasznaltLatszik);

        }

        private void LoadXmlToList(bool mind)
        {
            try
            {
                // Clearing first makes a reload replace the list instead of appending to it.
                m_Cegadats.Clear();
                // A missing file, a missing child element or a malformed number jumps to the catch
                // below. The list then holds only the records added before the failure.
                XElement wWorkBook = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);

                IEnumerable<XElement> wItems = from cs in wWorkBook.Elements("ceg") select cs;
                foreach (XElement el in wItems)
                {

                    cegadat cg = new cegadat();
                    cg.Nev = el.Element("nev").Value;
                    cg.Id = Convert.ToInt32(el.Attribute("id").Value);
                    cg.Reg = el.Element("reg").Value;
                    cg.Del = Convert.ToInt32(el.Element("del").Value);
                    cg.Catalog = el.Element("data").Value;
                    cg.CegGuid = el.Element("cegguid").Value;
                    cg.Sqlserver = el.Element("server").Value;
                    cg.Userid = el.Element("uid").Value;
                    // If decoding throws, the password keeps its default value.
                    try
                    {
                        cg.Paswword = strproc.Base64Decode(el.Element("pwd").Value);
                    }
                    catch
                    {
                        
                    }
                    // An ins value of 0 means integrated security; any other number, such as 1,
                    // gives false.
                    cg.IntegratedSecurity = Convert.ToInt32(el.Element("ins").Value) == 0;
                    cg.Licenszkod = Convert.ToInt32(el.Element("lck").Value);
                    cg.KozosCatalog = el.Element("kozos").Value;
                    cg.KozosSqlserver = el.Element("server").Value;
                    cg.KozosIntegratedSecurity = Convert.ToInt32(el.Element("ins").Value) == 0;
                    cg.KozosUserid = el.Element("uid").Value;
                    try
                    {
                        cg.KozosPaswword = strproc.Base64Decode(el.Element("pwd").Value);
                    }
                    catch
                    {
                        
                    }

                    // An empty save element leaves Save at its default instead of failing
                    // conversion.
                    if (!string.IsNullOrEmpty(el.Element("save").Value)) cg.Save = Convert.ToDateTime(el.Element("save").Value);

                    // With mind false, a record with del 1 is skipped but still counts toward
                    // maxcegid.
                    if (mind || cg.Del == 0) m_Cegadats.Add(cg);
                    if (cg.Id > maxcegid) maxcegid = cg.Id;

                }

                // The setter raises CegRecords and VanCeg notifications, so bindings see the
                // reloaded list.
                CegRecords = CollectionViewSource.GetDefaultView(m_Cegadats);
                CegRecords.Refresh();

                // Sorting before MoveCurrentToFirst makes the first item the alphabetically first
                // name.
                SetOrder();
                CegRecords.MoveCurrentToFirst();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hibás cég fájl! " + Environment.NewLine + ex.Message);
            }
        }

        private void SetOrder()
        {
            CegRecords.SortDescriptions.Clear();
            CegRecords.SortDescriptions.Add(new SortDescription("Nev", ListSortDirection.Ascending));
        }

        public ICollectionView CegRecords
        {
            get
            {
                return m_CegAdatsView;
            }
            set
            {
                m_CegAdatsView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CegRecords"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanCeg"));
            }
        }

        /// <summary>
        /// Counts the whole collection, not the view. It is only re-notified when CegRecords is
        /// set.
        /// </summary>
        public bool VanCeg
        {
            get
            {
                if (m_Cegadats == null) return false;
                else return m_Cegadats.Count > 0;
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string m_KeresettSzoveg = (sender as TextBox).Text;

            // Empty text leaves the current item where it is.
            if (m_KeresettSzoveg != "" && CegRecords != null)
            {
                foreach (cegadat xnev in CegRecords)
                {
                    // Case-insensitive prefix match in sorted order. A name shorter than the text
                    // is compared whole: "Ab" becomes "AB" against "ABCD", so there is no match.
                    if (xnev.Nev.Substring(0, Math.Min(m_KeresettSzoveg.Length, xnev.Nev.Length)).ToUpper() == m_KeresettSzoveg.ToUpper())
                    {
                        CegRecords.MoveCurrentTo(xnev);
                        // Relies on the grid's selection following the view's current item.
                        dataGrid1.ScrollIntoView(dataGrid1.SelectedItem);
                        break;
                    }
                }
            }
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
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Keresett"));
            }
        }

        public bool NemHasznaltLatszik
        {
            get
            {
                return m_NemHasznaltLatszik;
            }
            set
            {
                // Avoids a needless file reload when the value is unchanged.
                if (m_NemHasznaltLatszik == value) return;
                m_NemHasznaltLatszik = value;
                LoadXmlToList(m_NemHasznaltLatszik);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NemHasznaltLatszik"));
            }
        }

        public cegadat AktCegAdat
        {
            get
            {
                return m_AktCegAdat;
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Only overwrites the stored record when an item is current.
            if (CegRecords?.CurrentItem != null) m_AktCegAdat = CegRecords.CurrentItem as cegadat;
            Close();
        }

    }
}
