// CegImportPopup.xaml.cs
/////////////////////////////////////////////////////////////

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.IO;
using System.Xml.Linq;
using System.Linq;

namespace berdotnet
{
    public partial class CegImportPopup : Window, INotifyPropertyChanged
    {
        #region :: VÁLTOZÓK ::
        /// <summary>
        /// Lets the user pick one company from an export list to import. Nothing appears until
        /// LoadDataToGrid runs. It reads the XML and builds one EditableBerImportRecord per ceg
        /// element. It marks records whose guid already appears in the supplied company list and
        /// publishes them through BerImportRecords. It also fills KozosFilenev, AllReg and AllLck.
        /// The import button takes the grid's current row into KivalImportCeg. Depending on whether
        /// the target company already holds data and which guid it carries, the button then asks
        /// for confirmation or refuses. Only an accepted choice ends with DialogResult true.
        /// </summary>
        private ObservableCollection<EditableBerImportRecord> m_BerImports = new ObservableCollection<EditableBerImportRecord>();
        private ICollectionView m_BerImportsView = null;
        /// <summary>
        /// Companies already present, matched by guid against the export entries.
        /// </summary>
        private List<cegadat> _cegadat = new List<cegadat> ();
        private string m_windowtitle = string.Empty;
        private string m_kozosfilenev = string.Empty;
        /// <summary>
        /// Guid of the target company. An empty or whitespace value and a set value lead to
        /// different checks in ImportButton_Click.
        /// </summary>
        private string m_aktcegguid = string.Empty;
        private EditableBerImportRecord m_KivalImportCeg = null;
        /// <summary>
        /// True when the target company already holds data; only then are overwrite confirmations
        /// asked.
        /// </summary>
        private bool m_vanadat = false;
        private string m_allreg = string.Empty;
        private int m_alllck = 0;
        #endregion

        #region :: FÜGGVÉNYEK , ELJÁRÁSOK ::
        public CegImportPopup(string exportxml, List<cegadat> CegList, string CegGuid, bool VanAdatCegben)
        {
            this.InitializeComponent();
            this.DataContext = this;
            
            // The list is kept by reference, so LoadDataToGrid matches against its contents at
            // load time.
            _cegadat = CegList;
            m_aktcegguid = CegGuid;
            m_vanadat = VanAdatCegben;
        }

        public ICollectionView BerImportRecords
        {
            get
            {
                return this.m_BerImportsView;
            }
            set
            {
                m_BerImportsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BerImportRecords"));
                }
            }
        }

        public string KozosFilenev
        {
            get
            {
                return m_kozosfilenev;
            }
            set
            {
                m_kozosfilenev = value;
            }
        }

        /// <summary>
        /// Returns false on any exception. Examples are a missing file, a ceg entry lacking a
        /// required child (its Value then throws), or a datum or kezdev that Convert cannot parse.
        /// By then the collection has already been cleared and may hold the entries read before the
        /// failure. BerImportRecords is assigned only after everything has parsed.
        /// </summary>
        public bool LoadDataToGrid(string exportxmlnev)
        {
            string MinovelMappa = string.Empty;
            try
            {
                #region :: LISTA BETÖLTÉSE ::
                // The exported files sit in a subfolder next to the XML. For example,
                // "C:\exp\list.xml" gives "C:\exp\<MinovelBerExportKonyvtar>\".
                MinovelMappa = System.IO.Path.GetDirectoryName(exportxmlnev) + "\\" + prgvar.MinovelBerExportKonyvtar + "\\";

                m_BerImports.Clear();
                XElement xml = XElement.Load(exportxmlnev);
                var elements = from cs in xml.Elements("ceg")
                               select cs;
                foreach (XElement cseg in elements)
                {
                    // Az export fájlok más mappában lesznek az almappák miatt
                    EditableBerImportRecord BerImportRecord = new EditableBerImportRecord();
                    BerImportRecord.CegNev = cseg.Element("cegnev").Value;
                    BerImportRecord.CegDbNev = cseg.Element("cegdbnev").Value;
                    BerImportRecord.CegGuid = cseg.Element("cegguid").Value;
                    BerImportRecord.Datum = Convert.ToDateTime(cseg.Element("datum").Value);
                    BerImportRecord.KezdEv = Convert.ToInt32(cseg.Element("kezdev").Value);

                    // Only the file name from the XML is kept and joined to the export subfolder.
                    // A stored "D:\old\a.bak", for example, becomes MinovelMappa + "a.bak".
                    BerImportRecord.Filenev = MinovelMappa + Path.GetFileName(cseg.Element("filenev").Value); // Úgy van mentve, hogy igazából tetszőleges elérési út lehet, de most akkor is csak itt menti 
                    XElement RegElement = cseg.Element("reg");
                    // reg and lck are optional per company. When they are absent, the values from
                    // a matching existing company are used below.
                    if (RegElement != null)
                        BerImportRecord.CegReg = RegElement.Value; 

                    XElement LckElement = cseg.Element("lck");
                    if (LckElement != null)
                        BerImportRecord.CegLck = Convert.ToInt32(LckElement.Value);

                    // The loop does not stop at the first hit. With several entries of the same
                    // guid, the last one sets CegId and NevUjBerben. CegReg and CegLck come from
                    // the first entry whose Reg is non-empty, because the fallback only fills an
                    // empty CegReg.
                    foreach (cegadat aktcseg in _cegadat)
                    {
                        if (aktcseg.CegGuid == BerImportRecord.CegGuid)
                        {
                            BerImportRecord.CegId = aktcseg.Id;
                            BerImportRecord.KorabbanBetoltott = true;
                            // A Del value of 1 marks the existing company as deleted.
                            BerImportRecord.EredetiTorolt = (aktcseg.Del == 1);
                            BerImportRecord.NevUjBerben = aktcseg.Nev;

                            if (string.IsNullOrEmpty(BerImportRecord.CegReg))
                            {
                                BerImportRecord.CegReg = aktcseg.Reg;
                                BerImportRecord.CegLck = aktcseg.Licenszkod;
                            }
                        }

                    }
                    m_BerImports.Add(BerImportRecord);
                }
                #endregion

                #region :: KÖZÖS ADATOK BETÖLTÉSE ::
                // Only the first kozos element is used; without one, KozosFilenev keeps its
                // previous value.
                var kozoselements = (from cs in xml.Elements("kozos")
                               select cs).FirstOrDefault();
                if (kozoselements != null)
                {
                    m_kozosfilenev = MinovelMappa + Path.GetFileName(kozoselements.Element("filenev").Value);
                }
                #endregion

                #region :: ALL a céghez ::
                // Registration data for all companies. Each part is optional, and a missing one
                // leaves the earlier value.
                var Allelements = (from cs in xml.Elements("allceg")
                                   select cs).FirstOrDefault();
                if (Allelements != null)
                {
                    XElement RegElement = Allelements.Element("reg");
                    if (RegElement != null)
                        m_allreg = RegElement.Value;

                    XElement LckElement = Allelements.Element("lck");
                    if (LckElement != null)
                        m_alllck = Convert.ToInt32(LckElement.Value);
                }
                #endregion

                // The default view tracks a current item, which ImportButton_Click reads as the
                // selected row.
                BerImportRecords = CollectionViewSource.GetDefaultView(m_BerImports);
                return true;
            }
            catch
            {
                return false;
            }
        }

        void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Unlike the save shortcut in the other dialogs, Alt+T here always fires
                        // the import, which does its own checks.
                        ImportButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ImportButton));
                        break;
                }
            }
        }
        public string WindowTitle
        {
            get
            {
                return m_windowtitle;
            }
            set
            {
                // Setting the same title again raises no notification.
                if (m_windowtitle == value)
                {
                    return;
                }

                m_windowtitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));

            }
        }

        /// <summary>
        /// Set by ImportButton_Click before its checks, so it holds the last clicked row even when
        /// the import was refused.
        /// </summary>
        public EditableBerImportRecord KivalImportCeg
        {
            get
            {
                return m_KivalImportCeg;
            }
            set
            {
                m_KivalImportCeg = value;
            }
        }

        public string AllReg
        {
            get
            {
                return m_allreg;
            }
        }

        public int AllLck
        {
            get
            {
                return m_alllck;
            }
        }

        #endregion

        #region :: EVENT HANDLER ::
        public event PropertyChangedEventHandler PropertyChanged;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => DragMove();
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            bool lehetOK = true;
            string VanElottuGondVege = string.Empty;
            

            // The grid is synchronised with the current item, so the view's CurrentItem is the
            // selected row. It is null if the list is empty, and then nothing is imported.
            if (BerImportRecords == null || BerImportRecords.CurrentItem == null)
                return;
            m_KivalImportCeg = (EditableBerImportRecord)BerImportRecords.CurrentItem;

            // There are three cases. If the target has data and no guid, the user confirms the
            // overwrite, then confirms again if the company was loaded elsewhere. If the target
            // has data and a guid, the import is refused unless the guids match, and a match asks
            // for re-import confirmation. If the target is empty, only the loaded-elsewhere
            // confirmation is asked.
            if (m_vanadat)
            {
                if (string.IsNullOrWhiteSpace(m_aktcegguid))
                {
                    lehetOK = (MessageBox.Show("A cégben már vannak adatok, amiket a Bér.NET programmal rögzített. Ha most importálja az adatokat a Bér.NET programban végrehajtott módosítások elvesznek. "+
                        "Biztos, hogy szeretné betölteni az adatokat? ", "Kérdés", MessageBoxButton.OKCancel) ==  MessageBoxResult.OK);

                    if (lehetOK) // Üres cáget választott
                    {
                        if (m_KivalImportCeg.KorabbanBetoltott)
                        {
                            if (MessageBox.Show("A " + m_KivalImportCeg.CegNev + " céget már korábban betöltötte a Bér .Net programba a " + m_KivalImportCeg.NevUjBerben + " cégbe. Betölti a kiválasztott cégbe is?",
                            "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            {
                                lehetOK = false;
                            }
                        }
                    }
                }
                else
                {
                    // A target already bound to another company's guid can never take this import,
                    // so no question is asked.
                    if (m_KivalImportCeg.CegGuid != m_aktcegguid)
                    {
                        MessageBox.Show("Ebbe a cégbe korábban egy másik cég adatait töltötte be, az adatok betöltése nem lehetséges!" + Environment.NewLine + VanElottuGondVege,
                                "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        lehetOK = false;
                    }
                    else
                    {
                        lehetOK = (MessageBox.Show("A cég adatait egyszer már betöltötte. Ha most újból importálja az adatokat a Bér.NET programban végrehajtott módosítások elvesznek. "+
                            "Biztos, hogy szeretné újból betölteni az adatokat? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
                    }
                }
            }
            else
            {
                if (m_KivalImportCeg.KorabbanBetoltott)
                {
                    if (MessageBox.Show("A " + m_KivalImportCeg.CegNev + " céget már korábban betöltötte a Bér .Net programba a " + m_KivalImportCeg.NevUjBerben + " cégbe. Betölti a kiválasztott cégbe is?",
                            "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        lehetOK = false;
                    }
                }
            }

            // Any Cancel or refusal leaves DialogResult unset, so the window stays open for
            // another choice.
            if (lehetOK)
                DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting false closes the dialog without a choice. KivalImportCeg may still hold a
            // row from an earlier refused attempt.
            DialogResult = false;
        }
        #endregion
    }
}
