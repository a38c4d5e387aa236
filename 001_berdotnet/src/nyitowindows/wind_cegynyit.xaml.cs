/*
 * Lists the companies kept in an XML file, lets the user pick one and opens it. Opening builds the
 * connection strings for the company database and a shared database, checks registration, rental
 * status and updates, upgrades both schemas and leaves the outcome in prgvar before the window
 * closes with DialogResult true. Adding, editing, hiding, registering and importing companies all
 * edit the same XML file and then reload the list through LoadXmlToList. That reload also rereads
 * a second XML file of per-company tasks, which the lower grid shows for the selected year and
 * month. State is shared through prgvar (the chosen company, connection strings, registration
 * flags) and through fields such as allreg, allic and maxcegid, which LoadXmlToList sets and the
 * button handlers read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Xml.Linq;
using Ionic.Zip;
using berdotnet;
using berdotnet.tools;
using System.IO;
using MimeKit;

using System.Net.Http;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Identity.Client;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet.nyitowindows {
    /// <summary>
    /// Interaction logic for wind_cegynyit.xaml
    /// </summary>
    public partial class wind_cegynyit : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Companies bound to dataGrid1. LoadXmlToList clears this list and then replaces it with a
        /// newly sorted list instance. Every caller therefore assigns dataGrid1.ItemsSource from
        /// this field again after a reload; otherwise the grid would keep showing the previous
        /// instance.
        /// </summary>
        private List<cegadat> _cegadat = new List<cegadat>();
        /// <summary>
        /// Every task entry from the task file, for all companies, years and months. AktFeladatTolt
        /// filters it for dataGrid2. It is refilled only when the task file exists.
        /// </summary>
        private List<feladatadat> _feladatok = new List<feladatadat>();
        /// <summary>
        /// The filtered task rows currently bound to dataGrid2. AktFeladatTolt replaces this
        /// instance and rebinds the grid each time a company or period is chosen.
        /// </summary>
        private List<feladatadat> _cegfeladat = new List<feladatadat>();
        /// <summary>
        /// Years offered for task selection, exposed through Evek. EvekTolt fills it once, in the
        /// constructor.
        /// </summary>
        List<int> evek = new List<int>();
        /// <summary>
        /// Highest company id seen in the companies file, hidden companies included, because the
        /// comparison in LoadXmlToList runs regardless of the del filter. It is only ever raised,
        /// never lowered. A new company gets maxcegid + 1: with ids 1, 2 and 5 in the file, the
        /// next company is 6.
        /// </summary>
        int maxcegid = 0;
        /// <summary>
        /// Registration string from the allceg element. A company whose own reg is empty borrows
        /// this value, together with allic, when it is opened or imported.
        /// </summary>
        string allreg = string.Empty;
        /// <summary>
        /// Licence code read from allceg/lck, always used together with allreg.
        /// </summary>
        int allic = 0;
        /// <summary>
        /// Selected task year. It holds the current year until the utoljaranezett element of the
        /// task file is read.
        /// </summary>
        private int m_KivalEv = DateTime.Now.Year;
        /// <summary>
        /// Selected task month, 1 to 12 as DateTime.Month gives it. It is overwritten from the task
        /// file the same way as m_KivalEv.
        /// </summary>
        private short m_KivalHo = Convert.ToInt16(DateTime.Now.Month);
        /// <summary>
        /// Raised by the KivalEv and KivalHo setters, so bound year and month selectors follow the
        /// values loaded from the task file.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Makes the window its own binding source, fills the year list, focuses the company grid
        /// and runs the framework check. The company and task files are read later, in
        /// Window_Loaded.
        /// </summary>
        public wind_cegynyit()
        {
            InitializeComponent();
            // Bindings without an explicit source resolve against this window's public properties,
            // such as Evek, Honapok, KivalEv and KivalHo.
            this.DataContext = this;
            EvekTolt();
            dataGrid1.Focus();
            // The check only shows a warning; construction continues whatever it finds.
            Get45PlusFromRegistry();
        }

        /// <summary>
        /// Reads the Release value under the framework setup key in the 32-bit registry view. A
        /// missing key, a missing value and a value below the threshold all set rosszverzio and
        /// show the same error box. Nothing is returned, and the caller carries on in every case.
        /// </summary>
        private static void Get45PlusFromRegistry()
        {
            // OpenSubKey yields null when the key does not exist. The using statement accepts
            // null, and the test below turns that case into a warning.
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                bool rosszverzio = false;
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    int releaseKey = (int)ndpKey.GetValue("Release");
                    // A value equal to the threshold already counts as new enough; only lower
                    // values trigger the warning.
                    if (releaseKey >= 461808)
                    {
                        rosszverzio = false;
                    }
                    else
                    {
                        rosszverzio = true;
                    }
                }
                else
                {
                    rosszverzio = true;
                }
                if (rosszverzio)
                {
                    MessageBox.Show("Rövidesen kivezetésre kerülnek a TLS 1.0 és 1.1 verziói és helyettük az 1.2 (legújabb verzió az 1.3) kerül bevezetésre. Az Ön gépe jelenleg nem alkalmas ennek az algoritmusnak a használatára. Kérjük frissítse operációs rendszerét, illetve a frissítési opcióknál engedélyezze a Microsoft-termékek frissítéseit is. A program által elvárt Framework verziónak legalább 4.7.2 verziószámúnak kell lennie. A gépén jelenleg telepített verzió ettől korábbi.",
                    "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Rebuilds _cegadat from the companies XML. With mind true every company is kept,
        /// otherwise only those whose del is 0. It also reads the allceg defaults, sorts by name,
        /// reloads the task file and updates the button states. Any exception, such as a missing
        /// child element or a non-numeric id, aborts the rest: the message box appears, _cegadat
        /// keeps the companies added so far in file order, and the task list and button states are
        /// not refreshed.
        /// </summary>
        private void LoadXmlToList(bool mind)
        {
            try
            {
                // Cleared before parsing. On a failed load this cleared or partly filled list is
                // what the caller binds.
                _cegadat.Clear();

                // The folder and the file name are joined by plain concatenation; no separator is
                // inserted here.
                XElement root = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);

                IEnumerable<XElement> childrenceg = from cs in root.Elements("ceg") select cs;
                // Every ceg element needs all of the child elements read below. For a missing one,
                // Element returns null and the .Value access throws. The outer catch then abandons
                // the whole load, not just this company.
                foreach (XElement el in childrenceg)
                {
                    cegadat cg = new cegadat();

                    cg.Nev = el.Element("nev").Value;
                    // The other handlers use this id attribute to find the element again when they
                    // edit the file.
                    cg.Id = Convert.ToInt32(el.Attribute("id").Value);
                    cg.Reg = el.Element("reg").Value;
                    cg.Del = Convert.ToInt32(el.Element("del").Value);
                    cg.Catalog = el.Element("data").Value;
                    cg.CegGuid = el.Element("cegguid").Value;
                    cg.Sqlserver = el.Element("server").Value; ;
                    cg.Userid = el.Element("uid").Value;
                    // A pwd value that cannot be decoded is ignored, and Paswword stays as cegadat
                    // initialises it.
                    try
                    {
                        cg.Paswword = strproc.Base64Decode(el.Element("pwd").Value);
                    }
                    catch
                    {
                    }
                    // ins 0 means Windows integrated security and any other number means a SQL
                    // login: ins 0 gives true, ins 1 gives false. buttonmodi_Click and
                    // buttonujceg_Click write the same encoding.
                    cg.IntegratedSecurity = Convert.ToInt32(el.Element("ins").Value) == 0 ? true : false;

                    cg.Licenszkod = Convert.ToInt32(el.Element("lck").Value);
                    // Only the shared catalog name has its own element. The shared server, login
                    // mode, user and password start as copies of the company's own server, ins,
                    // uid and pwd. Opening, importing and editing replace them from
                    // LoadInfKozosXml when the registration check sets the IsMinovels condition.
                    cg.KozosCatalog = el.Element("kozos").Value;
                    cg.KozosSqlserver = el.Element("server").Value;
                    cg.KozosIntegratedSecurity = Convert.ToInt32(el.Element("ins").Value) == 0 ? true : false;
                    cg.KozosUserid = el.Element("uid").Value;
                    try
                    {
                        cg.KozosPaswword = strproc.Base64Decode(el.Element("pwd").Value);
                    }
                    catch
                    {
                    }

                    // An empty save element leaves Save at its initial value. button1_Click treats
                    // DateTime.MinValue as never saved. New companies are written with a
                    // yyyy-MM-dd date.
                    if (!string.IsNullOrEmpty(el.Element("save").Value))
                    cg.Save = Convert.ToDateTime(el.Element("save").Value);

                    // Hidden companies are filtered only after they are parsed. A malformed hidden
                    // company therefore still aborts the load, and hidden ids still count towards
                    // maxcegid below.
                    if (mind || cg.Del == 0) _cegadat.Add(cg);

                    if (cg.Id > maxcegid)
                        maxcegid = cg.Id;
                }

                // The allceg element holds the defaults shared by all companies. If the file had
                // several of them, the last one would win, because each pass overwrites the same
                // fields.
                IEnumerable<XElement> childrenallceg = from cs in root.Elements("allceg") select cs;
                foreach (XElement el in childrenallceg)
                {
                    // save 0 means backup reminders are on: Kellsave is true and the checkbox is
                    // unchecked. save 1 gives Kellsave false and a checked box.
                    // checkBoxNemfigy_Click writes the same encoding back.
                    prgvar.Kellsave = el.Element("save").Value == "0";
                    checkBoxNemfigy.IsChecked = !prgvar.Kellsave;
                    allreg = el.Element("reg").Value;
                    allic = Convert.ToInt32(el.Element("lck").Value);
                }

                // OrderBy creates a new list. This is why callers assign dataGrid1.ItemsSource
                // again after each reload.
                _cegadat = _cegadat.OrderBy(x => x.Nev).ToList();
                // The task file is reread on every company reload. Each reload therefore also
                // resets KivalEv and KivalHo to the values stored in the file's utoljaranezett
                // element.
                LoadFeladatXmlToList();

                // Runs after the list is final, so the buttons reflect whether any company is
                // listed.
                controlsenabled();
            }
            catch (Exception ex)
            {

                MessageBox.Show("Hibás cég fájl! " + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Reads the task XML, if it exists, into _feladatok. Each ceg(id) element holds sajat/s
        /// entries for the company's own tasks and ev(evszam)/honap(ho)/f(id) entries, where a text
        /// of 1 marks the task as done. When the file is missing, _feladatok is not cleared and
        /// keeps its previous content. A parse error shows a message and leaves whatever entries
        /// were read before it.
        /// </summary>
        private void LoadFeladatXmlToList()
        {
            if (File.Exists(prgvar.AbsPath() + prgvar.feladatcegekxmlfile))
            {
                try
                {
                    // Cleared only once the file is known to exist.
                    _feladatok.Clear();
                    // ev, ho and id carry the enclosing element's values down to each f entry as
                    // the loops descend from company to year to month.
                    int ev = 0;
                    short ho = 0;
                    int id = 0;
                    XElement root = XElement.Load(prgvar.AbsPath() + prgvar.feladatcegekxmlfile);

                    // The last stored year and month are assigned through the property setters, so
                    // bound selectors update.
                    IEnumerable<XElement> elso = from cs in root.Elements("utoljaranezett") select cs;
                    foreach (XElement el in elso)
                    {
                        KivalEv = Convert.ToInt32(el.Element("kivalev").Value);
                        KivalHo = Convert.ToInt16(el.Element("kivalho").Value);
                    }

                    IEnumerable<XElement> _cegek = from cs in root.Elements("ceg") select cs;
                    foreach (XElement el in _cegek)
                    {
                        id = Convert.ToInt32(el.Attribute("id").Value);

                        // Elements applied to the sequence collects the s entries from every sajat
                        // element of this company, not just the first one.
                        IEnumerable<XElement> chsaj = from cs in el.Elements("sajat") select cs;
                        IEnumerable<XElement> chs = from s in chsaj.Elements("s") select s;
                        ObservableCollection<KodTablaClassSorrenddel> saj = new ObservableCollection<KodTablaClassSorrenddel>();
                        foreach (XElement el2 in chs)
                        {
                            // Both Kod and Sorrend come from the id attribute, so a company's own
                            // tasks sort by their code.
                            saj.Add(new KodTablaClassSorrenddel() { Kod = Convert.ToInt16(el2.Attribute("id").Value), Nev = el2.Value, Sorrend = Convert.ToInt16(el2.Attribute("id").Value) });
                        }

                        IEnumerable<XElement> childrenevek = from cs in el.Elements("ev") select cs;
                        foreach (XElement elev in childrenevek)
                        {
                            ev = Convert.ToInt32(elev.Attribute("evszam").Value);

                            IEnumerable<XElement> childrenhonap = from hcs in elev.Elements("honap") select hcs;
                            foreach (XElement hel in childrenhonap)
                            {
                                ho = Convert.ToInt16(hel.Attribute("ho").Value);
                                IEnumerable<XElement> childrenferedata = from cs in hel.Elements("f") select cs;
                                foreach (XElement fel in childrenferedata)
                                {
                                    feladatadat fa = new feladatadat();
                                    fa.Id = id;
                                    fa.Ev = ev;
                                    fa.Honap = ho;
                                    fa.Feladat = Convert.ToInt32(fel.Attribute("id").Value);
                                    // A text of 1 means done and any other integer means not done.
                                    // Non-numeric text throws and stops the load.
                                    fa.Teljesitve = Convert.ToInt32(fel.Value) == 1 ? true : false;

                                    // Codes below 100 are looked up in the program-wide
                                    // prgvar.Feladatok table, and codes of 100 and above in this
                                    // company's own sajat list. For example, code 7 is searched in
                                    // prgvar.Feladatok and code 105 in saj.
                                    if (fa.Feladat < 100)
                                    {
                                        // A code found in neither list gets a null name and,
                                        // through ?? 0, order 0, so it sorts before every listed
                                        // task.
                                        fa.Feladatnev = prgvar.Feladatok.Where(n => n.Kod == fa.Feladat).Select(n => n.Nev).FirstOrDefault<string>();
                                        fa.Sorrend = prgvar.Feladatok.Where(n => n.Kod == fa.Feladat).Select(n => n.Sorrend).FirstOrDefault() ?? 0;
                                    }
                                    else
                                    {
                                        fa.Feladatnev = saj.Where(n => n.Kod == fa.Feladat).Select(n => n.Nev).FirstOrDefault<string>();
                                        fa.Sorrend = saj.Where(n => n.Kod == fa.Feladat).Select(n => n.Sorrend).FirstOrDefault() ?? 0;
                                    }



                                    _feladatok.Add(fa);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                    MessageBox.Show("Hibás feladat fájl! " + Environment.NewLine + ex.Message);
                }
            }
        }

        /// <summary>
        /// Finds the kozos element of the shared-database description file whose nev attribute
        /// equals kozoskatalog, ignoring case, and copies its server, login mode, user and password
        /// into the ref arguments. It returns true only when a match was found. With no match, or
        /// on an exception, the ref arguments are filled from prgvar.Cegnyitasbolcegadat's own
        /// connection data instead. That property must therefore be set even when the caller is
        /// checking a different company.
        /// </summary>
        private bool LoadInfKozosXml(string kozoskatalog, ref string sqlserver, ref bool integratedsec, ref string userid, ref string password)
        {
            bool ret = false;
            try
            {
                XElement root = XElement.Load(prgvar.AbsPath() + prgvar.naploinfkozosxmlfile);

                IEnumerable<XElement> children = from cs in root.Elements("kozos") select cs;
                foreach (XElement el in children)
                {

                    // Both sides are lowered, so a catalog stored as ABC matches a requested abc.
                    if (el.Attribute("nev").Value.ToString().ToLower() == kozoskatalog.ToLower())
                    {
                        sqlserver = el.Element("server").Value;
                        // Same ins encoding as the companies file: 0 means integrated security.
                        integratedsec = Convert.ToInt32(el.Element("ins").Value) == 0 ? true : false;
                        userid = el.Element("uid").Value;
                        try
                        {
                            // An undecodable password is ignored, and the ref argument keeps the
                            // value the caller passed in.
                            password = strproc.Base64Decode(el.Element("pwd").Value);
                        }
                        catch
                        {
                        }
                        // The loop does not stop at a match, so a later matching element
                        // overwrites an earlier one.
                        ret = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hibás minovel kozos fájl! " + Environment.NewLine + ex.Message);
            }

            // The fallback values come from the company held in prgvar, whatever catalog was asked
            // for.
            if (!ret)
            {
                sqlserver = prgvar.Cegnyitasbolcegadat.Sqlserver;
                integratedsec = prgvar.Cegnyitasbolcegadat.IntegratedSecurity;
                userid = prgvar.Cegnyitasbolcegadat.Userid;
                password = prgvar.Cegnyitasbolcegadat.Paswword;
            }

            return ret;
        }
        /// <summary>
        /// Open, register, modify and hide all act on a company, so they are enabled only when at
        /// least one is listed. The new-company and import buttons are left as they are.
        /// </summary>
        private void controlsenabled()
        {

            button1.IsEnabled = _cegadat.Count > 0;
            buttonreg.IsEnabled = _cegadat.Count > 0;
            buttonmodi.IsEnabled = _cegadat.Count > 0;
            buttonnemhasznal.IsEnabled = _cegadat.Count > 0;
        }
        /// <summary>
        /// Creates an empty companies file on first run, loads the list and binds both grids. When
        /// there is no company to show, the new-company dialog opens at once.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!File.Exists(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile))
            {
                // The skeleton holds only the allceg defaults: an empty reg, licence code 0, and
                // save 0, which LoadXmlToList reads as reminders on.
                XDocument doc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("cegek",
                new XElement("allceg",
                new XElement("reg"),
                new XElement("lck", "0"),
                new XElement("save", "0"))));
                doc.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
            }

            // IsChecked is a nullable bool. Comparing it with true maps null to false, so hidden
            // companies stay out unless the box is checked.
            LoadXmlToList(checkBoxNemhasznal.IsChecked == true);
            dataGrid1.ItemsSource = _cegadat;
            // Bound to the empty list first. AktFeladatTolt rebinds it with filtered rows once a
            // company is selected.
            dataGrid2.ItemsSource = _cegfeladat;
            if (_cegadat.Count > 0)
            {
                // Setting the index raises SelectionChanged, which loads the task rows and the
                // hide-button state for the first company.
                dataGrid1.SelectedIndex = 0;
                dataGrid1.Focus();
            }
            else
            {
                // The handler does not read its event arguments, so null is passed.
                buttonujceg_Click(buttonujceg, null);
            }
        }
        /// <summary>
        /// Tries every registration key in prgvar.REGKOD against the company's registration string.
        /// A key only counts when the decoded program code equals the REGPRGKOD entry at the same
        /// index, so the two arrays must stay index-aligned. Nothing is reset on failure:
        /// Regisztralt and IsMinovels keep whatever value they had before.
        /// </summary>
        private void RegVizsgalat()
        {
            if (!string.IsNullOrEmpty(prgvar.Cegnyitasbolcegadat.Reg))
            {
                // i follows the position in REGKOD, so the entry at the same position in REGPRGKOD
                // can be compared.
                int i = 0;
                foreach (string ss in prgvar.REGKOD)
                {
                    prgvar.Regisztracio.Reg_ceg = string.Empty;
                    if (prgvar.Regisztracio.regread_string(prgvar.Cegnyitasbolcegadat.Reg, ss))
                    {
                        if (prgvar.Regisztracio.Reg_pkod == prgvar.REGPRGKOD[i])
                        {
                            prgvar.Regisztralt = true;
                            prgvar.Regkod = prgvar.Regisztracio.Reg_pkod;
                            prgvar.Regisztracio.Egyceges = prgvar.Regkod == 49;
                            prgvar.IsMinovels = prgvar.Regisztracio.Reg_ev == 2079;
                            // The first key that both decodes and matches ends the search; later
                            // keys are not tried.
                            break;
                        }
                    }
                    i++;
                }
            }
        }
        /// <summary>
        /// Opens the selected company. It fills in the shared registration when the company has
        /// none, warns about old backups, checks registration and, for registered copies, the
        /// licence and rental status. It then builds the four connection strings in prgvar and
        /// test-opens both databases. Registered copies also check for a newer version and upgrade
        /// both schemas. An early return leaves the window open; reaching the end sets DialogResult
        /// true, and the outcome stays in prgvar.IsOpenCeg and prgvar.IsDemo.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Cleared at the start of every attempt. IsOpenCeg and Regisztralt are set again below
            // only as the checks pass.
            MyGoogleCreditential.Reset();
            MyMicrosoftCreditential.Reset();
            prgvar.IsOpenCeg = false;
            prgvar.Regisztralt = false;
            // Result of the rental check: 0 means passed, and any other value makes a rented
            // licence open in demo mode.
            int bernyit = 0;

            // With no selection, prgvar.Cegnyitasbolcegadat keeps whatever company an earlier
            // action left there.
            if (dataGrid1.SelectedItem != null)
            {
                prgvar.Cegnyitasbolcegadat = dataGrid1.SelectedItem as cegadat;

                // The borrowed registration is written into the grid's own cegadat object, not
                // into the file, so it lasts only until the next reload.
                if (string.IsNullOrEmpty(prgvar.Cegnyitasbolcegadat.Reg))
                {
                    prgvar.Cegnyitasbolcegadat.Reg = allreg;
                    prgvar.Cegnyitasbolcegadat.Licenszkod = allic;
                }
            }

            // Kellsave comes from allceg/save and the checkbox. With reminders off, no backup
            // warning is shown.
            if (prgvar.Kellsave)
            {
                if (prgvar.Cegnyitasbolcegadat.Save == DateTime.MinValue)
                {
                    MessageBox.Show(this, "Az adatokat még soha nem mentette!" + Environment.NewLine + "Az adatok biztonságos kezeléséhez a rendszeres mentés elengedhetetlen!", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    // Days counts whole days only. A save 4 days and 2 hours ago gives 4 and
                    // warns; one 3 days and 23 hours ago gives 3 and does not.
                    TimeSpan ts = DateTime.Now.Subtract(prgvar.Cegnyitasbolcegadat.Save);
                    if (ts.Days > 3)
                    {
                        MessageBox.Show(this, "Az utolsó mentés óta eltelt napok száma: " + ts.Days + Environment.NewLine + "Az adatok biztonságos kezeléséhez a rendszeres mentés elengedhetetlen!", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }

            // Decides registration from the possibly borrowed Reg and sets prgvar.Regisztralt,
            // Regkod and IsMinovels, which the rest of this method reads.
            RegVizsgalat();

            // In this case the shared database's connection data comes from the description file
            // and overrides the copies of the company's own server and credentials. A missing
            // entry cancels the opening.
            if (prgvar.IsMinovels)
            {
                // The locals start empty with integrated security on. LoadInfKozosXml overwrites
                // them both when it finds the entry and when it falls back.
                string sqlserver = string.Empty, userid = string.Empty, password = string.Empty;
                bool integratedsec = true;
                if (!LoadInfKozosXml(prgvar.Cegnyitasbolcegadat.KozosCatalog, ref sqlserver, ref integratedsec, ref userid, ref password))
                {
                    MessageBox.Show(this, "A program nem találja a paraméterezéshez kijelölt kozos könyvtár leíró fájlját. Kérem konzultáljon a fejlesztőkkel!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // Stored on the shared prgvar object so the connection strings below, and any
                // later reader of that object, use the shared server's data.
                prgvar.Cegnyitasbolcegadat.KozosSqlserver = sqlserver;
                prgvar.Cegnyitasbolcegadat.KozosIntegratedSecurity = integratedsec;
                prgvar.Cegnyitasbolcegadat.KozosUserid = userid;
                prgvar.Cegnyitasbolcegadat.KozosPaswword = password;

                // The live/test label depends only on whether the catalog name equals
                // "minovelkozos", ignoring case.
                string minovel = prgvar.Cegnyitasbolcegadat.KozosCatalog.ToLower() == "minovelkozos" ? "Ez az É L E S  paraméterezés állomány" : "Ez a T E S Z T paraméterezés állomány";
                MessageBox.Show(this, "Ez egy paraméterező könyvtár ami a " + Environment.NewLine + prgvar.Cegnyitasbolcegadat.KozosCatalog + Environment.NewLine + "adatázist használja" + Environment.NewLine + minovel, "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }



            // Entity Framework connection string templates. {0} receives the provider connection
            // string, which must end with a semicolon because MultipleActiveResultSets is appended
            // directly. With server S, catalog C and integrated security, the result ends in Data
            // Source=S;Initial Catalog=C;Integrated Security=True;MultipleActiveResultSets=True'.
            string cBerdatamodelstr = "metadata=res://*/BerCegdataModel.csdl|res://*/BerCegdataModel.ssdl|res://*/BerCegdataModel.msl;provider=System.Data.SqlClient;provider connection string='{0}MultipleActiveResultSets=True'";
            string cBerKozosModelstr = "metadata=res://*/BerKozosDataModel.csdl|res://*/BerKozosDataModel.ssdl|res://*/BerKozosDataModel.msl;provider=System.Data.SqlClient;provider connection string='{0}MultipleActiveResultSets=True'";
            if (prgvar.Cegnyitasbolcegadat.IntegratedSecurity)
            {
                prgvar.EFConnectionString = string.Format(cBerdatamodelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";Integrated Security=True;");
                // Formatting with a lone {0} returns the string unchanged. The plain ADO.NET
                // string carries MultipleActiveResultSets=True itself.
                prgvar.ConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";Integrated Security=True;MultipleActiveResultSets=True");
            }
            else
            {
                prgvar.EFConnectionString = string.Format(cBerdatamodelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.Userid + ";Password=" + prgvar.Cegnyitasbolcegadat.Paswword + ";");
                prgvar.ConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.Userid + ";Password=" + prgvar.Cegnyitasbolcegadat.Paswword + ";MultipleActiveResultSets=True");
            }

            // The shared strings use the Kozos* fields, which after the step above may point to a
            // different server and login than the company's.
            if (prgvar.Cegnyitasbolcegadat.KozosIntegratedSecurity)
            {
                prgvar.KozosEFConnectionString = string.Format(cBerKozosModelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";Integrated Security=True;");
                prgvar.KozosConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";Integrated Security=True;MultipleActiveResultSets=True");
            }
            else
            {
                prgvar.KozosEFConnectionString = string.Format(cBerKozosModelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.KozosUserid + ";Password=" + prgvar.Cegnyitasbolcegadat.KozosPaswword + ";");
                prgvar.KozosConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.KozosUserid + ";Password=" + prgvar.Cegnyitasbolcegadat.KozosPaswword + ";MultipleActiveResultSets=True");
            }
            // Each database is opened once only as a test. The finally block closes the connection
            // and clears the wait cursor on every path, including after the return in the catch,
            // so the window is not left with a busy cursor.
            Mouse.OverrideCursor = Cursors.Wait;
            SqlConnection con = new SqlConnection(prgvar.ConnectionString);
            // Only SqlException is caught here; other exception types from Open propagate out of
            // the handler.
            try { con.Open(); }
            catch (SqlException ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(this, "Adatbázis kapcsolódási hiba! A szerver a következő üzenetet küldte:" + Environment.NewLine + ex.Message, "Kapcsolódási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            finally { con.Close(); Mouse.OverrideCursor = null; }

            // The shared database is tested only after the company database opened, so a broken
            // company connection reports only its own error.
            Mouse.OverrideCursor = Cursors.Wait;
            SqlConnection conkozos = new SqlConnection(prgvar.KozosConnectionString);
            try { conkozos.Open(); }
            catch (SqlException ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(this, "Adatbázis kapcsolódási hiba! A szerver a következő üzenetet küldte:" + Environment.NewLine + ex.Message, "Kapcsolódási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            finally { conkozos.Close(); Mouse.OverrideCursor = null; }

            // Registered copies verify their licence with signxmlverify. teszt returns 0 when the
            // check passes and fills err with the text shown for any non-zero status.
            if (prgvar.Regisztralt)
            {
                signxmlverify tszl = new signxmlverify();
                tszl.xmlletoltes();
                string err = string.Empty;
                int berid = 0;
                int status = tszl.teszt(ref err, ref berid);
                if (status != 0)
                {
                    MessageBox.Show(this, err, "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Information);
                    // With status 1 a rented licence continues to the rental check; an unrented
                    // one returns here and the window stays open.
                    if (status == 1)
                    {
                        if (prgvar.Regisztracio.Berelt)
                        {
                            bernyit = Berlesvizsgalat();
                        }
                        else
                        {
                            return;
                        }
                    }
                    if (status == 2)
                    {
                        prgvar.IsDemo = true;
                        prgvar.IsOpenCeg = true;
                    }
                }
                else
                {
                    // A passing check opens the company, and a rented licence still has its rental
                    // dates checked.
                    prgvar.IsOpenCeg = true;
                    if (prgvar.Regisztracio.Berelt)
                    {
                        bernyit = Berlesvizsgalat();
                    }
                }
                // Final decision for registered copies: a rented licence with a non-zero rental
                // result opens in demo mode, and every other case opens fully.
                if (prgvar.Regisztralt)
                {
                    if (prgvar.Regisztracio.Berelt)
                    {
                        if (bernyit != 0)
                        {
                            prgvar.IsOpenCeg = true;
                            prgvar.IsDemo = true;
                        }
                        else
                        {
                            prgvar.IsOpenCeg = true;
                            prgvar.IsDemo = false;
                        }
                    }
                    else
                    {
                        prgvar.IsOpenCeg = true;
                        prgvar.IsDemo = false;
                    }
                }
            }
            else
            {
                // Unregistered copies always open, in demo mode.
                prgvar.IsDemo = true;
                prgvar.IsOpenCeg = true;
            }
            berdataprovider brd = new berdataprovider();

            // The version check, update, news and schema upgrades run only for registered copies;
            // demo openings skip all of them.
            if (prgvar.Regisztralt)
            {
                bool exitstatus = false;
                string info = string.Empty;
                DateTime dw = DateTime.MinValue;
                using (new StackedCursorOverride(Cursors.Wait))
                {
                    // dw is compared with prgvar.verdate below. Only a later date offers the
                    // update, whose description comes back in info.
                    dw = brd.FrissitInfoService(1, 0, ref info, 0);
                }
                
                if (dw > prgvar.verdate)
                {
                    rtfPopup rt = new rtfPopup(info, "Az alkalmazásnak van frissebb verziója, ami az alábbi változásokat tartalmazza");
                    rt.ShowDialog();
                    if (rt.DialogResult.HasValue && rt.DialogResult.Value)
                    {
                        string filename = string.Empty;
                        // Status 0 means the download succeeded. Other codes are looked up in
                        // prgvar.DownloadHibak to build the message.
                        int status = brd.FileDownLoadService(1, 0, ref filename, null);
                        if (status == 0)
                        {
                            string Applpath = prgvar.AbsPath();
                            exitstatus = true;
                            MessageBox.Show("Sikeres letöltés, a program újraindul!");
                            // Shutdown returns to this method, so the installer is started
                            // afterwards and the rest of the method still runs.
                            Application.Current.Shutdown();
                            // Spaces in the downloaded file path and in this executable's path are
                            // replaced by ###, so each path travels as one argument and the two
                            // are separated by a single space. For example, C:\My App\x.zip
                            // becomes C:\My###App\x.zip.
                            System.Diagnostics.Process.Start(Applpath + "infinstall.exe", filename.Replace(" ", "###") + " " + System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName.Replace(" ", "###"));
                        }
                        else
                        {
                            // An unknown status finds no entry, and the message ends after its
                            // first line.
                            string Hibauzenet = prgvar.DownloadHibak.Where(sz => sz.Kod == status).Select(sz => sz.Nev).FirstOrDefault<string>();
                            MessageBox.Show("Sikertelen letöltés!" + Environment.NewLine + Hibauzenet);
                        }
                    }
                }

                // The news window is skipped when the program is about to restart for an update.
                if (!exitstatus)
                {
                    infonews.ShowInfonews(prgvar.Cegnyitasbolcegadat.Reg, prgvar.Regkod);
                }


                // Both schema upgrades run on every registered opening. A failure is reported but
                // does not stop the opening. err is shared: KozosdatabaseConvert overwrites it
                // only when it fails, so each message shows its own call's text.
                string err = string.Empty;
                if (!CegdatabaseConvert(ref err, prgvar.Cegnyitasbolcegadat))
                {
                    Mouse.OverrideCursor = null;
                    MessageBox.Show(this, "Az adatbázis konvertálásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis konvertálási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                if (!KozosdatabaseConvert(ref err, prgvar.Cegnyitasbolcegadat))
                {
                    Mouse.OverrideCursor = null;
                    MessageBox.Show(this, "Az adatbázis konvertálásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis konvertálási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            // Called after all of prgvar's connection strings have been set.
            prgvar.ParamsRead();
            



            // Setting DialogResult closes the dialog. Window_Closing then stores the selected task
            // year and month.
            this.DialogResult = true;
        }

        /// <summary>
        /// Rental check for a rented licence. It returns -1 when no expiry date is stored, 0 when
        /// opening may continue (possibly after a warning), and 1 when the rental has expired or
        /// could not be verified. The server is contacted only from 14 days before the stored
        /// expiry onwards; earlier, the method returns 0 without any message. A payment request can
        /// be downloaded and shown when the server's answer allows it.
        /// </summary>
        private int Berlesvizsgalat()
        {
            int ret = 0;

            if (prgvar.Lejaratdate == DateTime.MinValue) return -1;
            // Example: with a stored expiry on the 30th, the 30th minus 15 days is the 15th, so
            // checking starts on the 16th; on the 15th itself nothing is checked.
            if (DateTime.Today > prgvar.Lejaratdate.AddDays(-15))
            {
                bool warsh = false;
                string lejarmesz = string.Empty;
                bool nyilvazol = false;
                // The service client is built from the company's licence code and registration
                // string.
                softrentreg srg = new softrentreg(prgvar.Cegnyitasbolcegadat.Licenszkod, prgvar.Cegnyitasbolcegadat.Reg);
                // A false result means the server could not be asked. The user is told so, and ret
                // becomes 1.
                if (srg.Legutolso_felhasznalasi_datum_Service())
                {
                    // A non-zero server error code blocks the opening. Code 2 also offers the
                    // payment request download.
                    if (srg.FErrorCode != 0)
                    {
                        lejarmesz = "A szolgáltató a következő üzenetet küldte:" + Environment.NewLine + srg.FErrorMessage;
                        nyilvazol = (srg.FErrorCode == 2);
                        warsh = true;
                        ret = 1;
                    }
                    else
                    {
                        // The stored expiry is replaced with the server's date before that date is
                        // examined, even when the server's date is MinValue.
                        prgvar.Lejaratdate = srg.FLicenszDate;
                        if (srg.FLicenszDate != DateTime.MinValue)
                        {
                            // An expiry already in the past blocks the opening.
                            if (srg.FLicenszDate < DateTime.Now)
                            {
                                ret = 1;
                                lejarmesz = "A licensz bérlése lejárt!";
                                warsh = true;
                            }
                            else
                            {
                                // Within 15 days of expiry the user is warned and offered the
                                // payment request, but ret stays 0. Example: with expiry in 10
                                // days, expiry minus 15 days lies 5 days in the past, so the
                                // warning is shown.
                                if (srg.FLicenszDate.AddDays(-15) <= DateTime.Now)
                                {
                                    lejarmesz = "A szolgáltató a következő üzenetet küldte:" + Environment.NewLine + srg.XMLErrorMessages[2] + "A licensz lejárati dátuma: " + srg.FLicenszDate.ToShortDateString();
                                    nyilvazol = true;
                                    warsh = true;
                                }
                                else
                                {
                                    warsh = false;
                                }
                            }
                        }
                        else
                        {
                            // A server answer without any date is treated as blocking.
                            ret = 1;
                            lejarmesz = "A szolgáltató a következő üzenetet küldte:" + Environment.NewLine + srg.XMLErrorMessages[2] + "<br/>A licensz lejárati dátuma: " + srg.FLicenszDate.ToShortDateString();
                            warsh = true;
                            nyilvazol = (srg.FErrorCode == 2);
                        }
                    }
                }
                else
                {
                    ret = 1;
                    lejarmesz = "Nem lehetséges a bérlés befejező dátumának ellenőrzése, ezért nem léphet be!";
                }

                // The non-short-circuit | on two bools gives the same result as ||. A message
                // appears when the opening is blocked or a warning was set. When the server could
                // not be reached, warsh is false but ret is 1, so that text is shown too.
                if ((ret != 0) | warsh)
                {
                    // Only the cases that set nyilvazol ask whether to download the payment
                    // request; all others show a plain message.
                    if (nyilvazol)
                    {
                        lejarmesz += Environment.NewLine + "Letöltsem a szerverről a díjbekérő nyomtatványt?";
                        if (MessageBox.Show(this, lejarmesz, "Figyelmeztetés", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                        {
                            if (srg.Dijbekero_lekerese_Service())
                            {
                                prgvar.PdfView(srg.PdfFileName, false);
                            }
                            else
                            {
                                MessageBox.Show(this, "Sikertelen művelet!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                        }
                    }
                    else
                    {
                        MessageBox.Show(this, lejarmesz, "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }

            }

            return ret;
        }

        /// <summary>
        /// Incremental search: selects the first company in name order whose name starts with the
        /// typed text, ignoring case. Only as many characters as were typed are compared, so typing
        /// al matches Alfa but not Beta. An empty box compares zero characters, which counts as
        /// equal, so the first company is selected. A name shorter than the typed text never
        /// matches.
        /// </summary>
        private void textBoxkeres_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keres = (sender as TextBox).Text.ToUpper();
            cegadat dd = (dataGrid1.ItemsSource as List<cegadat>).
                        Find(
                        delegate(cegadat dsp)
                        {
                            return string.Compare(dsp.Nev.ToUpper(), 0, keres, 0, keres.Length, true) == 0;
                        }
            );
            if (dd != null)
            {
                dataGrid1.SelectedItem = dd;
                // The layout pass runs before ScrollIntoView, so the grid has processed the new
                // selection when it scrolls.
                dataGrid1.UpdateLayout();
                dataGrid1.ScrollIntoView(dataGrid1.SelectedItem, this.dataGrid1.Columns[0]);
            }
        }
        /// <summary>
        /// Selects and scrolls to the company with this id in the current grid list. If the company
        /// is not listed, for example because it is hidden and hidden companies are not shown, the
        /// selection stays as it was.
        /// </summary>
        private void Cegkeresid(int id)
        {
            cegadat dd = (dataGrid1.ItemsSource as List<cegadat>).
                        Find(
                        delegate(cegadat dsp)
                        {
                            return dsp.Id == id;
                        }
            );
            if (dd != null)
            {
                dataGrid1.SelectedItem = dd;
                dataGrid1.UpdateLayout();
                dataGrid1.ScrollIntoView(dataGrid1.SelectedItem, this.dataGrid1.Columns[0]);
            }
        }
        /// <summary>
        /// Lets the search box move the grid selection with PageUp, PageDown, Down and Up, five
        /// rows per page, clamped to the list. Example: with 12 companies at index 9, PageDown
        /// gives 14, clamped to 11; PageUp from index 3 gives -2, clamped to 0. e.Handled is not
        /// set here.
        /// </summary>
        private void textBoxkeres_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            int PageSize = 5;
            int rekordszam = (dataGrid1.ItemsSource as List<cegadat>).Count;
            if (rekordszam > 0)
            {
                // When nothing is selected, SelectedIndex is -1. A key that does not move it off
                // -1 (Up or a letter) leaves the grid without a selection.
                int SelectedIndex = dataGrid1.SelectedIndex;
                switch (e.Key)
                {
                    case System.Windows.Input.Key.PageUp:
                        SelectedIndex -= PageSize; if (SelectedIndex < 0) SelectedIndex = 0;
                        break;
                    case System.Windows.Input.Key.PageDown:
                        SelectedIndex += PageSize; if (SelectedIndex >= rekordszam) SelectedIndex = rekordszam - 1;
                        break;
                    case System.Windows.Input.Key.Down:
                        if (SelectedIndex < rekordszam - 1) SelectedIndex++;
                        break;
                    case System.Windows.Input.Key.Up:
                        if (SelectedIndex > 0) SelectedIndex--;
                        break;
                }
                if (SelectedIndex < 0) return;

                // Keys other than the four above leave the index unchanged, so the same row is
                // selected again.
                dataGrid1.SelectedIndex = SelectedIndex;
                dataGrid1.SelectedItem = (dataGrid1.ItemsSource as List<cegadat>)[SelectedIndex];
                dataGrid1.UpdateLayout();
                dataGrid1.ScrollIntoView(dataGrid1.SelectedItem, this.dataGrid1.Columns[0]);
            }
        }

        /// <summary>
        /// Reloads the list with or without hidden companies and tries to keep the current company
        /// selected. When that object cannot be selected in the new list, it falls back to the
        /// first company.
        /// </summary>
        private void checkBoxNemhasznal_Click(object sender, RoutedEventArgs e)
        {
            cegadat akt = dataGrid1.SelectedItem as cegadat;
            // The grid is detached before LoadXmlToList clears the list it is showing.
            dataGrid1.ItemsSource = null;

            LoadXmlToList(checkBoxNemhasznal.IsChecked == true);
            dataGrid1.ItemsSource = _cegadat;
            dataGrid1.SelectedItem = akt;
            if (dataGrid1.SelectedItem == null)
            {
                if ((dataGrid1.ItemsSource as List<cegadat>).Count > 0)
                    akt = (dataGrid1.ItemsSource as List<cegadat>).First();
            }
            dataGrid1.SelectedItem = akt;
            dataGrid1.UpdateLayout();
            dataGrid1.ScrollIntoView(dataGrid1.SelectedItem, this.dataGrid1.Columns[0]);
        }

        /// <summary>
        /// Loads the selected company's tasks and sets up the hide button so that its Tag holds the
        /// del value the next click writes. A hidden company (Del 1) gets Tag 0, which shows it
        /// again; any other company gets Tag 1.
        /// </summary>
        private void dataGrid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cegadat dd = dataGrid1.SelectedItem as cegadat;
            if (dd != null)
            {
                AktFeladatTolt(dd.Id);
                if (dd.Del == 1)
                {
                    buttonnemhasznal.Content = "Használ";
                    buttonnemhasznal.Tag = "0";
                }
                else
                {
                    buttonnemhasznal.Content = "Nem használ";
                    buttonnemhasznal.Tag = "1";
                }
            }
        }

        /// <summary>
        /// Keeps this company's entries for the selected year and month, sorted by Sorrend.
        /// Example: company 3 with KivalHo 5 shows only entries whose Id is 3, whose Honap is 5 and
        /// whose Ev equals KivalEv.
        /// </summary>
        private void AktFeladatTolt(int cegid)
        {
            _cegfeladat = _feladatok.Where(f => f.Id == cegid && f.Ev == KivalEv && f.Honap == KivalHo).OrderBy(f => f.Sorrend).ToList<feladatadat>();
            dataGrid2.ItemsSource = _cegfeladat;
        }

        /// <summary>
        /// Writes the button's Tag into the del element of the selected company in the file, then
        /// reloads. When hidden companies are not shown, the company just hidden drops out of the
        /// list and the first company is selected instead.
        /// </summary>
        private void buttonnemhasznal_Click(object sender, RoutedEventArgs e)
        {
            cegadat akt = dataGrid1.SelectedItem as cegadat;
            if (akt != null)
            {
                XElement root = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                // The match is on the id attribute's text, so every ceg element carrying that id
                // is updated.
                IEnumerable<XElement> children = from cs in root.Elements("ceg") where cs.Attribute("id").Value == akt.Id.ToString() select cs;
                foreach (XElement el in children)
                {
                    el.Element("del").Value = (sender as Button).Tag.ToString();
                }
                root.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                dataGrid1.ItemsSource = null;

                LoadXmlToList(checkBoxNemhasznal.IsChecked == true);
                dataGrid1.ItemsSource = _cegadat;
                dataGrid1.SelectedItem = akt;
                if (dataGrid1.SelectedItem == null)
                {
                    if ((dataGrid1.ItemsSource as List<cegadat>).Count > 0)
                        akt = (dataGrid1.ItemsSource as List<cegadat>).First();
                }
                dataGrid1.SelectedItem = akt;
                dataGrid1.UpdateLayout();
                dataGrid1.ScrollIntoView(dataGrid1.SelectedItem, this.dataGrid1.Columns[0]);


            }
        }

        /// <summary>
        /// Adds a company. After the dialog confirms, a ceg element with the next free id is
        /// appended and saved. The company database is then created or updated, depending on the
        /// dialog's create checkbox, and the shared database is created if absent or updated
        /// otherwise. Finally the list is reloaded and the new company selected.
        /// </summary>
        private void buttonujceg_Click(object sender, RoutedEventArgs e)
        {
            ujcegormodi wind = new ujcegormodi();
            wind.Owner = this;
            wind.Name = "ujceg";
            wind.Title = "Új cég adatok létrehozása";
            wind.UjCeg = true;
            wind.checkBoxCreate.IsChecked = true;
            Mouse.OverrideCursor = Cursors.Wait;
            wind.ShowDialog();
            Mouse.OverrideCursor = null;

            if (wind.DialogResult.HasValue && wind.DialogResult.Value)
            {

                Mouse.OverrideCursor = Cursors.Wait;
                XElement root = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                // radioButton2 stores a SQL login: the user name and the base64 password, with ins
                // 1. Otherwise no credentials are stored, and ins 0 selects integrated security.
                if (wind.radioButton2.IsChecked == true)
                {
                    // The new element starts with an empty reg, so the company uses the allceg
                    // registration until it gets its own. kozos takes prgvar.KozosDbNev, and save
                    // is set to today's date.
                    XElement uj = new XElement("ceg",
                new XAttribute("id", maxcegid + 1),
                new XElement("nev", wind.textBoxcnev.Text),
                new XElement("reg", ""),
                new XElement("lck", "0"),
                new XElement("data", wind.CmbServerDatabases.Text),
                new XElement("kozos", prgvar.KozosDbNev),
                new XElement("server", wind.CmbServerName.Text),
                new XElement("uid", wind.textBoxnev.Text),
                new XElement("pwd", strproc.Base64Encode(wind.textBoxpass.Password)),
                new XElement("ins", "1"),
                new XElement("del", "0"),
                new XElement("save", DateTime.Now.ToString("yyyy-MM-dd")),
                new XElement("cegguid", ""));
                    root.Add(uj);
                }
                else
                {
                    XElement uj = new XElement("ceg",
                new XAttribute("id", maxcegid + 1),
                new XElement("nev", wind.textBoxcnev.Text),
                new XElement("reg", ""),
                new XElement("lck", "0"),
                new XElement("data", wind.CmbServerDatabases.Text),
                new XElement("kozos", prgvar.KozosDbNev),
                new XElement("server", wind.CmbServerName.Text),
                new XElement("uid", ""),
                new XElement("pwd", ""),
                new XElement("ins", "0"),
                new XElement("del", "0"),
                new XElement("save", DateTime.Now.ToString("yyyy-MM-dd")),
                new XElement("cegguid", ""));
                    root.Add(uj);
                }


                root.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                // The cegadat passed to the database methods is filled from the dialog's controls.
                // The company database and the shared database both use the same server and login
                // here.
                if (wind.aktnegadat == null) wind.aktnegadat = new cegadat();
                wind.aktnegadat.Catalog = wind.CmbServerDatabases.Text;
                wind.aktnegadat.KozosCatalog = prgvar.KozosDbNev;
                wind.aktnegadat.Sqlserver = wind.CmbServerName.Text;
                wind.aktnegadat.Userid = wind.textBoxnev.Text;
                wind.aktnegadat.Paswword = wind.textBoxpass.Password;
                // radioButton1 selects integrated security, consistent with the ins value written
                // above.
                if (wind.radioButton1.IsChecked == true) wind.aktnegadat.IntegratedSecurity = true; else wind.aktnegadat.IntegratedSecurity = false;
                wind.aktnegadat.KozosSqlserver = wind.CmbServerName.Text;
                wind.aktnegadat.KozosUserid = wind.textBoxnev.Text;
                wind.aktnegadat.KozosPaswword = wind.textBoxpass.Password;
                if (wind.radioButton1.IsChecked == true) wind.aktnegadat.KozosIntegratedSecurity = true; else wind.aktnegadat.KozosIntegratedSecurity = false;

                // Database failures are reported, but the company element already saved to the
                // file stays in place.
                if (wind.checkBoxCreate.IsChecked == true)
                {
                    string err = string.Empty;
                    if (!Cegdatabasenew(ref err, wind.aktnegadat))
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    string err = string.Empty;
                    if (!Cegdatabaseupdate(ref err, wind.aktnegadat))
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

                // KozosDatabaseExists also returns false when the server cannot be reached; in
                // that case creation is attempted.
                if (!KozosDatabaseExists(wind.aktnegadat))
                {
                    string err = string.Empty;
                    if (!Kozosdatabasenew(ref err, wind.aktnegadat))
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    string err = string.Empty;
                    if (!Kozosdatabaseupdate(ref err, wind.aktnegadat))
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

                dataGrid1.ItemsSource = null;

                LoadXmlToList(checkBoxNemhasznal.IsChecked == true);
                dataGrid1.ItemsSource = _cegadat;

                // After the reload, maxcegid equals the id just assigned. Example: ids 1 to 4 gave
                // the new company 5, the reload raised maxcegid to 5, and that company gets
                // selected.
                Cegkeresid(maxcegid);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Stores a registration entered in windregisztral. The individual option writes reg and
        /// lck to the selected company and reloads the list. Otherwise the values go to allceg and
        /// into allreg and allic, which companies without their own registration borrow.
        /// </summary>
        private void buttonreg_Click(object sender, RoutedEventArgs e)
        {
            cegadat aktnegadat = null;
            if (dataGrid1.SelectedItem != null)
            {
                aktnegadat = dataGrid1.SelectedItem as cegadat;
            }

            windregisztral wind = new windregisztral();
            wind.Owner = this;
            wind.Name = "regceg";
            wind.ShowDialog();
            Mouse.OverrideCursor = null;

            if (wind.DialogResult.HasValue && wind.DialogResult.Value)
            {
                XElement root = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                if (wind.radioButtonEgyedi.IsChecked == true)
                {
                    // The individual option does nothing when no company is selected.
                    if (aktnegadat != null)
                    {
                        IEnumerable<XElement> children = from cs in root.Elements("ceg") where cs.Attribute("id").Value == aktnegadat.Id.ToString() select cs;
                        foreach (XElement el in children)
                        {
                            el.Element("reg").Value = wind.textBoxreg.Text;
                            el.Element("lck").Value = wind.ntlic.Value.ToString();
                        }
                        root.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);

                        dataGrid1.ItemsSource = null;

                        LoadXmlToList(checkBoxNemhasznal.IsChecked == true);
                        dataGrid1.ItemsSource = _cegadat;
                        Cegkeresid(aktnegadat.Id);
                    }
                }
                else
                {
                    // No reload follows here: the companies' own reg values are unchanged, and
                    // allreg and allic are updated in memory directly.
                    IEnumerable<XElement> childrenallceg = from cs in root.Elements("allceg") select cs;
                    foreach (XElement el in childrenallceg)
                    {
                        el.Element("reg").Value = wind.textBoxreg.Text;
                        el.Element("lck").Value = wind.ntlic.Value.ToString();
                        allreg = wind.textBoxreg.Text;
                        allic = Convert.ToInt32(wind.ntlic.Value.ToString());
                    }
                    root.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                }
            }
        }

        /// <summary>
        /// Edits the selected company. Its element in the file receives the dialog's name, catalog,
        /// server, user, base64 password and login mode, while kozos keeps the company's current
        /// shared catalog. The company database is then created or updated. The shared database is
        /// created or updated too, except when the registration check below sets minovels; that
        /// case is left alone here. Finally the list is reloaded and the company reselected.
        /// </summary>
        private void buttonmodi_Click(object sender, RoutedEventArgs e)
        {
            ujcegormodi wind = new ujcegormodi();
            wind.Owner = this;
            wind.Name = "ujceg";
            wind.UjCeg = false;
            wind.checkBoxCreate.IsChecked = false;
            if (dataGrid1.SelectedItem != null)
            {
                wind.aktnegadat = dataGrid1.SelectedItem as cegadat;
            }
            wind.ShowDialog();
            if (wind.DialogResult.HasValue && wind.DialogResult.Value && wind.aktnegadat != null)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                XElement root = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                IEnumerable<XElement> children = from cs in root.Elements("ceg") where cs.Attribute("id").Value == wind.aktnegadat.Id.ToString() select cs;
                foreach (XElement el in children)
                {
                    el.Element("nev").Value = wind.textBoxcnev.Text;
                    el.Element("data").Value = wind.CmbServerDatabases.Text;
                    el.Element("kozos").Value = wind.aktnegadat.KozosCatalog;
                    el.Element("server").Value = wind.CmbServerName.Text;
                    el.Element("uid").Value = wind.textBoxnev.Text;
                    el.Element("pwd").Value = strproc.Base64Encode(wind.textBoxpass.Password);
                    // Same ins encoding as the reader: integrated security is written as 0, a SQL
                    // login as 1.
                    if (wind.radioButton1.IsChecked == true) el.Element("ins").Value = "0"; else el.Element("ins").Value = "1";
                }
                root.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                if (wind.aktnegadat == null) wind.aktnegadat = new cegadat();
                wind.aktnegadat.Catalog = wind.CmbServerDatabases.Text;
                wind.aktnegadat.Sqlserver = wind.CmbServerName.Text;
                wind.aktnegadat.Userid = wind.textBoxnev.Text;
                wind.aktnegadat.Paswword = wind.textBoxpass.Password;
                if (wind.radioButton1.IsChecked == true) wind.aktnegadat.IntegratedSecurity = true; else wind.aktnegadat.IntegratedSecurity = false;

                // The registration check is repeated locally with its own regread instance, so
                // prgvar.Regisztracio and the global flags stay as they are. An empty company
                // registration falls back to allreg.
                string reg = wind.aktnegadat.Reg;
                if (string.IsNullOrEmpty(reg))
                {
                    reg = allreg;
                }
                bool minovels = false;
                if (!string.IsNullOrEmpty(reg))
                {
                    int i = 0;
                    cbar.regread rreg = new cbar.regread();
                    foreach (string rg in prgvar.REGKOD)
                    {
                        if (rreg.regread_string(reg, rg))
                        {
                            if (rreg.Reg_pkod == prgvar.REGPRGKOD[i])
                            {
                                // As in RegVizsgalat, only the first key whose program code
                                // matches is used, and the search stops there.
                                minovels = rreg.Reg_ev == 2079;
                                break;
                            }
                        }
                        i++;
                    }
                }

                // By default the shared database uses the company's server and login. When
                // minovels is true, the description file overrides them below.
                wind.aktnegadat.KozosSqlserver = wind.CmbServerName.Text;
                wind.aktnegadat.KozosUserid = wind.textBoxnev.Text;
                wind.aktnegadat.KozosPaswword = wind.textBoxpass.Password;
                if (wind.radioButton1.IsChecked == true) wind.aktnegadat.KozosIntegratedSecurity = true; else wind.aktnegadat.KozosIntegratedSecurity = false;

                if (minovels)
                {
                    string sqlserver = string.Empty, userid = string.Empty, password = string.Empty;
                    bool integratedsec = true;
                    // If the description file has no entry, the defaults above stay.
                    // LoadInfKozosXml's own fallback reads prgvar.Cegnyitasbolcegadat, but its
                    // output is applied here only on success.
                    if (LoadInfKozosXml(wind.aktnegadat.KozosCatalog, ref sqlserver, ref integratedsec, ref userid, ref password))
                    {
                        wind.aktnegadat.KozosSqlserver = sqlserver;
                        wind.aktnegadat.KozosIntegratedSecurity = integratedsec;
                        wind.aktnegadat.KozosUserid = userid;
                        wind.aktnegadat.KozosPaswword = password;
                    }
                }

                if (wind.checkBoxCreate.IsChecked == true)
                {
                    string err = string.Empty;
                    if (!Cegdatabasenew(ref err, wind.aktnegadat))
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    string err = string.Empty;
                    if (!Cegdatabaseupdate(ref err, wind.aktnegadat))
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

                // When minovels is true, this handler neither creates nor updates the shared
                // database.
                if (!minovels)
                {
                    //minovel tk könyvtárban nem létrehozni, csak frissíteni!
                    if (!KozosDatabaseExists(wind.aktnegadat))
                    {
                        string err = string.Empty;
                        if (!Kozosdatabasenew(ref err, wind.aktnegadat))
                        {
                            Mouse.OverrideCursor = null;
                            MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        string err = string.Empty;
                        if (!Kozosdatabaseupdate(ref err, wind.aktnegadat))
                        {
                            Mouse.OverrideCursor = null;
                            MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }

                Mouse.OverrideCursor = null;
                dataGrid1.ItemsSource = null;

                LoadXmlToList(checkBoxNemhasznal.IsChecked == true);
                dataGrid1.ItemsSource = _cegadat;
                Cegkeresid(wind.aktnegadat.Id);
            }
        }

        /// <summary>
        /// Checked means no backup reminders: Convert.ToInt16(true) writes 1 and unchecked writes
        /// 0. Kellsave becomes true only for 0.
        /// </summary>
        private void checkBoxNemfigy_Click(object sender, RoutedEventArgs e)
        {
            XElement root = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
            IEnumerable<XElement> childrenallceg = from cs in root.Elements("allceg") select cs;
            foreach (XElement el in childrenallceg)
            {
                el.Element("save").Value = Convert.ToInt16(checkBoxNemfigy.IsChecked == true).ToString();
                prgvar.Kellsave = el.Element("save").Value == "0";
            }
            root.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);

        }

        /// <summary>
        /// Creates the company database if it does not exist yet, then runs the schema script file
        /// inside it. On any exception it returns false with a message in err. err holds
        /// ex.Message, followed by the inner exception's full text when there is one, with every
        /// single quote replaced by a space.
        /// </summary>
        public bool Cegdatabasenew(ref string err, cegadat cg)
        {
            try
            {

                string connectionstring = string.Empty;

                // The first connection goes to master, because the target database may not exist
                // yet.
                if (cg.IntegratedSecurity)
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=master;Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=master;User Id=" + cg.Userid + ";Password=" + cg.Paswword + ";MultipleActiveResultSets=true";

                string textscript = string.Empty;
                using (SqlConnection connectionmaster = new SqlConnection(connectionstring))
                {
                    connectionmaster.Open();
                    // The name goes through a parameter for the db_id test, but CREATE DATABASE
                    // cannot take a parameter, so the name is bracket-quoted with every ] doubled:
                    // a]b becomes [a]]b]. The new database gets the Hungarian_CI_AS collation.
                    textscript = "if db_id(@nev) is null create database [" + cg.Catalog.Replace("]", "]]") + "] COLLATE Hungarian_CI_AS";
                    SqlCommand myCommand = new SqlCommand(textscript, connectionmaster);
                    myCommand.Parameters.AddWithValue("@nev", cg.Catalog);

                    int result = myCommand.ExecuteNonQuery();
                    connectionmaster.Close();
                }

                string databsegenfilenev = prgvar.AbsPath() + "berdotnetdbc.bql";
                // The script file is read only when it exists, through strproc.File2Base64String
                // with the flag true.
                if (File.Exists(databsegenfilenev))
                {
                    textscript = strproc.File2Base64String(databsegenfilenev, true);
                }
                // The second connection targets the database itself, so the script runs inside it.
                if (cg.IntegratedSecurity)
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=" + cg.Catalog + ";Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=" + cg.Catalog + ";User Id=" + cg.Userid + ";Password=" + cg.Paswword + ";MultipleActiveResultSets=true";

                // The script runs through SMO rather than SqlCommand. SMO's
                // ServerConnection.ExecuteNonQuery accepts scripts divided into batches by GO
                // lines.
                Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(connectionstring);
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(connection));
                server.ConnectionContext.ExecuteNonQuery(textscript);

                server.ConnectionContext.Disconnect();
                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                if (ex.InnerException != null) err += Environment.NewLine + ex.InnerException;
                err = err.Replace('\'', ' ');
                return false;
            }
        }

        /// <summary>
        /// Runs the schema script file against the existing company database without creating it
        /// first. Error handling matches Cegdatabasenew.
        /// </summary>
        public bool Cegdatabaseupdate(ref string err, cegadat cg)
        {
            try
            {

                string connectionstring = string.Empty;

                if (cg.IntegratedSecurity)
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=master;Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=master;User Id=" + cg.Userid + ";Password=" + cg.Paswword + ";MultipleActiveResultSets=true";


                string textscript = string.Empty;
                string databsegenfilenev = prgvar.AbsPath() + "berdotnetdbc.bql";
                if (File.Exists(databsegenfilenev))
                {
                    textscript = strproc.File2Base64String(databsegenfilenev, true);
                }

                if (cg.IntegratedSecurity)
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=" + cg.Catalog + ";Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=" + cg.Catalog + ";User Id=" + cg.Userid + ";Password=" + cg.Paswword + ";MultipleActiveResultSets=true";


                Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(connectionstring);
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(connection));

                server.ConnectionContext.ExecuteNonQuery(textscript);
                server.ConnectionContext.Disconnect();
                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                if (ex.InnerException != null) err += Environment.NewLine + ex.InnerException;
                err = err.Replace('\'', ' ');
                return false;
            }
        }
        /// <summary>
        /// Drops the company database. Setting it to SINGLE_USER WITH ROLLBACK IMMEDIATE first ends
        /// other sessions and rolls back their open transactions, so the DROP is not blocked by
        /// connections still in use. If that step fails, the DROP is not attempted.
        /// </summary>
        public bool Cegdatabasedelete(ref string err, cegadat cg)
        {
            try
            {

                string connectionstring = string.Empty;

                if (cg.IntegratedSecurity)
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=master;Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=master;User Id=" + cg.Userid + ";Password=" + cg.Paswword + ";MultipleActiveResultSets=true";

                string textscript = string.Empty;
                using (SqlConnection connectionmaster = new SqlConnection(connectionstring))
                {
                    connectionmaster.Open();
                    connectionmaster.ChangeDatabase("master");

                    var killConnectionsSql = @"ALTER DATABASE [" + cg.Catalog.Replace("]", "]]") + "] SET  SINGLE_USER WITH ROLLBACK IMMEDIATE";
                    SqlCommand cmd = new SqlCommand(killConnectionsSql, connectionmaster);
                    cmd.ExecuteNonQuery();

                    textscript = "drop database [" + cg.Catalog.Replace("]", "]]") + "]";
                    cmd = new SqlCommand(textscript, connectionmaster);
                    int result = cmd.ExecuteNonQuery();
                    connectionmaster.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                if (ex.InnerException != null) err += Environment.NewLine + ex.InnerException;
                err = err.Replace('\'', ' ');
                return false;
            }
        }

        /// <summary>
        /// Brings an existing company database up to the current schema with a fixed list of steps.
        /// Each step first checks the catalog views for the table or column it adds, so completed
        /// steps are skipped and the method can run on every opening. The steps share one
        /// connection and run in order. The first failure jumps to the catch and skips the
        /// remaining steps, except for the JogviszMin step, whose errors are ignored.
        /// </summary>
        public bool CegdatabaseConvert(ref string err, cegadat cg)
        {
            try
            {


                string connectionstring = string.Empty;
                if (cg.IntegratedSecurity)
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=" + cg.Catalog + ";Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.Sqlserver + ";Initial Catalog=" + cg.Catalog + ";User Id=" + cg.Userid + ";Password=" + cg.Paswword + ";MultipleActiveResultSets=true";



                using (SqlConnection connection = new SqlConnection(connectionstring))
                {
                    connection.Open();
                    string script = string.Empty;
                    script = string.Empty;
                    // The existence test compares lowercased column names, so the column is found
                    // in whatever case it was created.
                    script += " iF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += " WHERE object_id = OBJECT_ID(N'[dbo].[bceg]')";
                    script += " AND LOWER(name) = 'ceg_tevkezd')";
                    script += " BEGIN";
                    script += " ALTER TABLE bceg";
                    script += " ADD[ceg_tevkezd] Datetime NULL,";
                    script += " [ceg_tevveg] Datetime NULL;";
                    // The UPDATE is wrapped in EXEC because SQL Server compiles the whole batch
                    // before the ALTER runs, and a direct reference to the new columns would fail
                    // to compile. Dynamic SQL is compiled only when it executes, after the columns
                    // exist.
                    script += " EXEC('update Bceg ";
                    // Both values come from the employment row with the latest dolg_alk_tevkezd
                    // among rows with dolg_alk_vall = 1, because both subqueries use the same
                    // order. With no such row, the columns stay NULL.
                    script += " set ceg_tevkezd = (select top 1 dolg_alk_tevkezd from dolgalk where dolg_alk_vall=1 order by dolg_alk_tevkezd desc);";
                    script += " update Bceg ";
                    script += " set ceg_tevveg = (select top 1 dolg_alk_tevveg from dolgalk where dolg_alk_vall=1 order by dolg_alk_tevkezd desc);');";
                    script += " END";

                    SqlCommand myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    // Table checks compare lower(name) in sys.tables, so a table of that name in
                    // any schema and in any case counts as present.
                    script += " IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('bcegtevszunet'))";
                    script += " BEGIN";
                    script += " CREATE TABLE BcegTevSzunet(";
                    script += " szunet_azon int identity(1,1)  NOT NULL,";
                    script += " szunet_tol datetime NOT NULL,";
                    script += " szunet_ig datetime  NULL,";
                    script += " szunet_megj varchar(max) NULL,";
                    script += " Primary Key(szunet_azon)";
                    script += ")";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('nyilatk25'))";
                    script += " BEGIN";
                    script += " CREATE TABLE Nyilatk25(";
                    script += " dolg_kod int NOT NULL,";
                    script += " nyilatk_azon int identity(1,1)  NOT NULL, UNIQUE (nyilatk_azon),"; // az alábbi 2 kell, a lkkja miatt
                    script += " nyilatk_tol datetime NOT NULL,";
                    script += " nyilatk_ig datetime NULL,";
                    script += " nyilatk_torolt datetime NULL,";
                    script += " nyilatk_ertek numeric(10,0),";
                    script += " nyilatk_megj varchar(max) NULL,";
                    script += " Primary Key(dolg_kod, nyilatk_azon)";
                    script += " )";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " iF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += " WHERE object_id = OBJECT_ID(N'[dbo].[bceg]')";
                    script += " AND LOWER(name) = 'ceg_smtp')";
                    script += " BEGIN";
                    script += " ALTER TABLE bceg";
                    script += " ADD[ceg_smtp] varchar(max) NULL;";
                    script += "        END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('dolgletiltkorlat'))";
                    script += " BEGIN";
                    script += " CREATE TABLE DolgLetiltKorlat(";
                    script += " dolg_kod int NOT NULL,";
                    script += " dletilt_azon int NOT NULL,";
                    script += " dlkorlat_azon int identity(1,1)  NOT NULL,"; // az alábbi 2 kell, a lkkja miatt
                    script += " dlkorlat_kezd datetime NOT NULL,";
                    script += " dlkorlat_veg datetime NULL,";
                    script += " dlkorlat_indoklas varchar(max) NULL,";
                    script += " dlkorlat_torol datetime NULL,";
                    script += " Primary Key(dolg_kod, dletilt_azon, dlkorlat_azon)";
                    script += " )";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += " WHERE object_id = OBJECT_ID(N'[dbo].[dolglevontletilt]')";
                    script += " AND LOWER(name) = 'levont_korlatfigy')";
                    script += " BEGIN";
                    script += " ALTER TABLE dolglevontletilt";
                    // Adding a NOT NULL column with a default fills every existing row with 0, so
                    // no separate update is needed.
                    script += " ADD[levont_korlatfigy] smallint NOT NULL default(0) ;";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " iF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += " WHERE object_id = OBJECT_ID(N'[dbo].[bceg]')";
                    // Only jogutod_alapdat is tested; jogutod_utodlas is added in the same
                    // statement, so the two columns always appear together.
                    script += " AND LOWER(name) = 'jogutod_alapdat')";
                    script += " BEGIN";
                    script += " ALTER TABLE bceg";
                    script += " ADD[jogutod_alapdat] datetime NULL,";
                    script += " [jogutod_utodlas] Datetime NULL; ";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('feladat'))";
                    script += " BEGIN";
                    script += " CREATE TABLE Feladat(";
                    script += " ev int NOT NULL,";
                    script += " honap smallint NOT NULL,";
                    script += " feladat smallint NOT NULL,";
                    script += " megjegyzes varchar(max),";
                    script += " elvegezve smallint NOT NULL default(0)";
                    script += " Primary Key(ev, honap, feladat)";
                    script += " )";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('utemezheto'))";
                    script += " BEGIN";
                    script += " CREATE TABLE Utemezheto(";
                    // Codes start at 100, the same boundary LoadFeladatXmlToList uses between
                    // program-wide and company-own task codes.
                    script += " kod int  IDENTITY(100,1) NOT NULL, ";
                    script += " megnevezes varchar(250) NULL,";
                    script += " Primary Key(kod)";
                    script += " )";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('atalanyszamla'))";
                    script += " BEGIN";
                    script += " CREATE TABLE AtalanySzamla(";
                    script += "     szamla_id int identity(1,1)  NOT NULL, UNIQUE (szamla_id),"; // az alábbi 2 kell, a lkkja miatt
                    script += "     szamla_kiall_dat datetime NOT NULL,";
                    script += "     szamla_szam varchar(50) NOT NULL,";
                    script += "     szamla_fiz_hatarido datetime NOT NULL,";
                    script += "     szamla_brutto decimal(12, 2) NOT NULL,";
                    script += "      szamla_netto decimal(12, 2) NOT NULL,";
                    script += "       szamla_rogzdat datetime NOT NULL,";
                    script += "       szamla_vevonev varchar(250) NOT NULL,";
                    script += "       szamla_vevoadoszam varchar(20) NULL,";
                    script += "     Primary Key( szamla_id)";
                    script += " \t)";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('atalanykiegy'))";
                    script += " BEGIN";
                    script += " CREATE TABLE AtalanyKiegy(";
                    script += "     szamla_id int NOT NULL,";
                    script += "     kiegy_id int identity(1,1)  NOT NULL, UNIQUE (kiegy_id),"; // az alábbi 2 kell, a lkkja miatt
                    script += "     kiegy_dat datetime NOT NULL,";
                    script += "     kiegy_brutto decimal(12, 2) NOT NULL,";
                    script += "     kiegy_netto decimal(12, 2) NOT NULL,";
                    script += "     kiegy_rogzdat datetime NOT NULL,";
                    script += " \tPrimary Key( szamla_id, kiegy_id)";
                    script += " \t)";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('szulo30kedv'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE Szulo30Kedv(";
                    script += "  dolg_kod int NOT NULL,";
                    script += "  szkedv_azon int identity(1,1)  NOT NULL, UNIQUE (szkedv_azon),"; // az alábbi 2 kell, a lkkja miatt
                    script += "  szkedv_tol datetime NOT NULL,";
                    script += "  szkedv_ig datetime NULL,";
                    script += "  szkedv_teljes smallint  NOT NULL default(1),";
                    script += "  szkedv_nyilatk_ertek numeric(10,0) NULL,";
                    script += "  szkedv_megj varchar(max) NULL,";
                    script += "  Primary Key(dolg_kod, szkedv_azon)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('szulo30gyerek'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE Szulo30Gyerek(";
                    script += "  dolg_kod int NOT NULL,";
                    script += "  szkedv_azon int NOT NULL,";
                    script += "  hozzat_azon int NOT NULL,";
                    script += "  szkedv_jogcim smallint NULL,";
                    // One row per hozzat_azon under each dolg_kod and szkedv_azon pair.
                    script += "  Primary Key (dolg_kod, szkedv_azon, hozzat_azon)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    // Covers a Szulo30Gyerek table that lacks szkedv_jogcim; the CREATE above
                    // already includes the column.
                    script += "  iF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[szulo30gyerek]')";
                    script += "  AND LOWER(name) = 'szkedv_jogcim')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE szulo30gyerek";
                    script += "  ADD[szkedv_jogcim] smallint Null;";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();


                    // Errors in this step are swallowed, so a failed creation or copy does not
                    // stop the remaining steps.
                    try
                    {
                        script = string.Empty;
                        script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('jogviszmin'))";
                        script += "  BEGIN";
                        script += "  CREATE TABLE JogviszMin(";
                        script += "  dolg_alk_id int NOT NULL,";
                        script += "  erv_kezd datetime  NOT NULL,";
                        script += "  tipus smallint NOT NULL default(0),";
                        script += "  jogvisz_bjogvisz_kod varchar(4) NULL,";
                        script += "  Primary Key(dolg_alk_id, erv_kezd)";
                        script += "  )";
                        // In the same batch, the new table is seeded with one row per dolgalk row
                        // whose alk_azon is P. Each row starts at that employment's entry date,
                        // with tipus 0 and its bjogvisz_kod.
                        script += "  insert into jogviszmin  select dolg_alk_id, dolg_alk_belep as erv_kezd,0 as tipus,bjogvisz_kod as jogvisz_bjogvisz_kod from dolgalk where alk_azon ='P'";
                        script += "  END";
                        myCommand = new SqlCommand(script, connection);
                        myCommand.ExecuteNonQuery();
                    }
                    catch
                    {
                    }


                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('koltseghanyad')) ";
                    script += "  BEGIN ";
                    script += "  CREATE TABLE KoltsegHanyad(";
                    script += "  dolg_alk_id int NOT NULL,";
                    script += "  erv_kezd datetime NOT NULL,";
                    script += "  koltseg_szaz decimal(6,2) NULL,";
                    script += "  Primary Key(dolg_alk_id, erv_kezd)";
                    script += "  )";
                    // Seeding takes, for each P row, the ertek of its jogcimkod 8813 szamsor line
                    // at the latest fej_datum of that employment. An employment whose latest
                    // szamsor date has no 8813 line gets no row.
                    script += "  insert into koltseghanyad  select dolgalk.dolg_alk_id as dolg_alk_id, dolg_alk_belep as erv_kezd, ertek as koltseg_szaz from dolgalk, szamsor where alk_azon ='P' and szamsor.dolg_alk_id=dolgalk.dolg_alk_id and jogcimkod ='8813' and fej_datum = (select max(fej_datum) from szamsor where szamsor.dolg_alk_id= dolgalk.dolg_alk_id)";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[egyediparameter]')";
                    script += "  AND LOWER(name) = 'nullazott')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE egyediparameter";
                    // The default already fills existing rows with 0; the EXEC update sets the
                    // same value again.
                    script += "  ADD[nullazott]  smallint NOT NULL default(0)";
                    script += " EXEC('update egyediparameter ";
                    script += " set nullazott = 0;');";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[egyediparametern]')";
                    script += "  AND LOWER(name) = 'nullazott')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE egyediparametern";
                    script += "  ADD[nullazott] smallint NOT NULL default(0);";
                    script += " EXEC('update egyediparametern ";
                    script += " set nullazott = 0;');";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('normativa'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE Normativa(";
                    script += "  dolg_alk_id int NOT NULL,";
                    script += "  kezd_dat datetime Not NULL,";
                    script += "  normativa numeric(10,2)";
                    script += "  Primary Key(dolg_alk_id, kezd_dat)";
                    script += "  )";
                    // Seeding is limited to X rows with two jogcimkod and alkmin_kod pairs. It
                    // uses each employment's latest szamsor date, and every row gets the same
                    // fixed start date.
                    script += "  insert into normativa  select dolgalk.dolg_alk_id as dolg_alk_id, '2023.07.07' as kezd_dat, ertek as normativa from dolgalk, szamsor where alk_azon ='X' and szamsor.dolg_alk_id=dolgalk.dolg_alk_id and ((jogcimkod ='0218' and dolgalk.alkmin_kod='46' ) or ( jogcimkod='0219' and dolgalk.alkmin_kod='120')) and fej_datum = (select max(fej_datum) from szamsor where szamsor.dolg_alk_id= dolgalk.dolg_alk_id)";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();


                    // Covers a JogviszMin table that lacks this column; it runs after the
                    // JogviszMin step so that table is already in place.
                    script = string.Empty;
                    script += "  iF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[jogviszmin]')";
                    script += "  AND LOWER(name) = 'jogvisz_bjogvisz_kod')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE jogviszmin";
                    script += "  ADD[jogvisz_bjogvisz_kod] varchar(4) NULL";
                    script += "  ;";
                    script += " EXEC('update jogviszmin ";
                    script += " set jogvisz_bjogvisz_kod =";
                    script += "     (case when erv_kezd = (select dolg_alk_belep from dolgalk where dolgalk.dolg_alk_id = jogviszmin.dolg_alk_id) then ";
                    script += "     (select bjogvisz_kod from dolgalk where dolgalk.dolg_alk_id = jogviszmin.dolg_alk_id)";
                    // Inside EXEC, quotes are doubled, so ''1341'' is the literal '1341'. A row
                    // starting on the employment's entry date takes the dolgalk code. Otherwise
                    // tipus 0 and 4 map to one code and tipus 1 and 3 to two others. Any other
                    // tipus is left NULL, because the CASE has no ELSE.
                    script += "      when tipus = 0 then ''1341'' when tipus=1 then ''1342'' when tipus=3 then ''1344'' when tipus=4 then ''1341'' end);');";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();


                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('atalanybevetel'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE AtalanyBevetel(";
                    script += "  ev smallint NOT NULL,";
                    script += "  honap smallint Not Null,";
                    script += "  bevetel decimal(12,2) NOT NULL,";
                    script += "  bevetel_modidat datetime NOT NULL,";
                    script += "  bevetel_megjegyzes varchar(max) NULL,";
                    // One income row per year and month.
                    script += "  Primary Key(ev, honap)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('beosztas'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE Beosztas(";
                    script += "  beosztas_azon int identity(1,1)  NOT NULL,";
                    script += "  beosztas_nev varchar(250) NOT NULL,";
                    script += "  beosztas_megjegyz varchar(max) NULL,";
                    script += "  beosztas_ora decimal(5, 2) NULL,";
                    script += "  Primary Key(beosztas_azon)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('beosztasnaptar'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE BeosztasNaptar(";
                    script += "  beosztas_azon int NOT NULL,";
                    script += "  datum datetime NOT NULL,";
                    script += "  naptipus smallint NOT NULL default(0),";
                    script += "      ora decimal(5, 2) NULL,";
                    // One calendar row per schedule and day; naptipus defaults to 0.
                    script += "  Primary Key(beosztas_azon, datum)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('beosztaspotlek'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE BeosztasPotlek(";
                    script += "  beosztas_azon int NOT NULL,";
                    script += "  datum datetime NOT NULL,";
                    script += "  jogcimkod varchar(6) NOT NULL,";
                    script += "  potlek_ora decimal(5, 2) NOT NULL,";
                    // A schedule day can carry several supplement codes, one row each.
                    script += "  Primary Key(beosztas_azon, datum, jogcimkod)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "    IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('dolgalkbeosztas'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE DolgAlkBeosztas(";
                    script += "  dolg_alk_id int NOT NULL,";
                    script += "  da_beoszt_azon int identity(1,1)  NOT NULL, UNIQUE (da_beoszt_azon),"; // az alábbi 2 kell, a lkkja miatt
                    script += "  datumtol datetime NOT NULL,";
                    script += "  datumig datetime NULL,";
                    script += "  beosztas_azon int NOT NULL";
                    // The identity inside the key lets the same employment be linked to schedules
                    // for several periods.
                    script += "  Primary Key(dolg_alk_id, da_beoszt_azon)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('szelokeszitdatumra'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE SzelokeszitDatumra(";
                    script += "  dolg_alk_id int NOT NULL,";
                    script += "  fej_datum datetime NOT NULL,";
                    script += "  jogcimkod varchar(6) NOT NULL,";
                    script += "  elokesz_ertek numeric(10, 2) NULL,";
                    script += "  devrovnev varchar(3) NULL,";
                    // One prepared value per employment, fej_datum and jogcimkod.
                    script += "  Primary Key(dolg_alk_id, fej_datum, jogcimkod)";
                    script += "  )";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('atalanybevetelbontas'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE AtalanyBevetelBontas(";
                    script += "  ev smallint NOT NULL,";
                    script += "  honap smallint Not Null,";
                    script += "  datumtol datetime not Null,";
                    script += "  datumig datetime not Null,";
                    script += "  bevetel decimal(12,2) NOT NULL,";
                    // Rows are keyed by year, month and date range, so one month can be split into
                    // several ranges.
                    script += "  Primary Key(ev, honap, datumtol, datumig)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    // devrovnev is added to four tables in turn. The szelokeszitdatumra step runs
                    // after that table's CREATE, which already includes the column, so it only
                    // acts on an older table lacking it.
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[besber]')";
                    script += "  AND LOWER(name) = 'devrovnev')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE besber";
                    script += "  ADD[devrovnev]  varchar(3) NULL;";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[szelokeszit]')";
                    script += "  AND LOWER(name) = 'devrovnev')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE szelokeszit";
                    script += "  ADD[devrovnev]  varchar(3) NULL;";
                    script += "         END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[szelokeszitdatumra]')";
                    script += "  AND LOWER(name) = 'devrovnev')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE szelokeszitdatumra";
                    script += "  ADD[devrovnev]  varchar(3) NULL;";
                    script += "         END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[koltsterit]')";
                    script += "  AND LOWER(name) = 'devrovnev')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE koltsterit";
                    script += "  ADD[devrovnev]  varchar(3) NULL;";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('bdevizatip'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE BDevizaTip(";
                    script += "  devrovnev varchar(3)  NOT NULL,";
                    script += "  devnev varchar(20)  NULL,";
                    // hasznalt defaults to 0 for inserts that omit it, such as the two seed rows
                    // below.
                    script += "  hasznalt smallint DEFAULT 0 NULL,";
                    script += "  Primary Key(devrovnev)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    // The default currencies are inserted only when the table has no rows at all.
                    script += "  if not exists(select top 1 * from BDevizaTip)";
                    script += "  begin";
                    script += "  insert into BDevizaTip(devrovnev, devnev) values('EUR', 'Euro');";
                    script += "  insert into BDevizaTip(devrovnev, devnev) values('USD', 'USA dollár');";
                    script += "  end";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('bszfejarfolyam'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE BSzfejArfolyam(";
                    script += "   devrovnev varchar(3)  NOT NULL,";
                    script += "  fej_datum datetime NOT NULL,";
                    script += "  devertk decimal(10, 4) NOT NULL,";
                    // One rate per currency and fej_datum.
                    script += "  Primary Key(devrovnev, fej_datum)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('ujeutorzs'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE UJEUTorzs(";
                    script += "  ujeu_azon int identity(1,1)  NOT NULL, UNIQUE (ujeu_azon),";
                    script += "  eu_nev varchar(150) NOT NULL,";
                    script += "  primary key(ujeu_azon)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('ujeuoraber'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE UJEUOraber(";
                    script += "  ujeu_azon int NOT NULL,";
                    script += "  eu_tol datetime NOT NULL,";
                    script += "  eu_oraber decimal(10,2) NULL,";
                    script += "  devrovnev varchar(3) NULL,";
                    // One hourly rate per entry and start date.
                    script += "  primary key(ujeu_azon, eu_tol)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('ujeuora'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE UJEUOra(";
                    script += "  dolg_alk_id int NOT NULL,";
                    script += "  ujeu_azon  int NOT NULL,";
                    script += "  eu_datum datetime NOT NULL,";
                    script += "  ujeurora_azon int identity(1,1)  NOT NULL,";
                    script += "  fej_datum datetime NULL,";
                    script += "  oratol smallint NULL,";
                    script += "  perctol smallint NULL,";
                    script += "  oraig smallint NULL,";
                    script += "  percig smallint NULL,";
                    script += "  ledolgora decimal(10, 2) NULL,";
                    script += "  megjegyzes varchar(255) NULL,";
                    // The identity ujeurora_azon is part of the key, so several entries for the
                    // same employment, code and date are allowed.
                    script += "  primary key(dolg_alk_id, ujeu_azon, eu_datum, ujeurora_azon)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    // Both columns are added together, and only the first one is tested.
                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[dolgalk]')";
                    script += "  AND LOWER(name) = 'szakmakod25')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE dolgalk";
                    script += "  ADD[szakmakod25] varchar(6) NULL,";
                    script += "  [teaor25_kod] varchar(4) NULL";
                    script += "  ;";
                    script += "        END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM SYS.COLUMNS";
                    script += "  WHERE object_id = OBJECT_ID(N'[dbo].[dolgalkelozm]')";
                    script += "  AND LOWER(name) = 'szakmakod25')";
                    script += "  BEGIN";
                    script += "  ALTER TABLE dolgalkelozm";
                    script += "  ADD[szakmakod25] varchar(6) NULL,";
                    script += "  [teaor25_kod] varchar(4) NULL";
                    script += "  ;";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('lakhatas'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE Lakhatas(";
                    script += "  dolg_kod int NOT NULL,";
                    script += "  lakhatas_azon int identity(1,1)  NOT NULL, UNIQUE (lakhatas_azon),";
                    script += "  lakhatas_megnev varchar(150) NOT NULL,";
                    script += "  lakhatas_tipus smallint NOT NULL,";
                    script += "  lakhatas_dolgozonak smallint NOT NULL,";
                    script += "  lakhatas_keszpenz smallint NOT NULL,";
                    script += "  lakhatas_szamlaszam varchar(26) NULL,";
                    script += "  lakhatas_kedvezmenyezett varchar(60) NULL,";
                    script += "  lakhatas_adatok varchar(max) NULL,";
                    script += "  lakhatas_megj varchar(max) NULL,";
                    script += "   Primary Key(dolg_kod, lakhatas_azon)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('lakhatasbontas'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE LakhatasBontas(";
                    script += "  dolg_kod int NOT NULL,";
                    script += "  dolg_alk_id int NOT NULL,";
                    script += "  lakhatas_azon int NOT NULL,";
                    script += "  ev smallint NOT NULL,";
                    script += "  hokozi smallint NOT NULL,";
                    script += "  devrovnev varchar(3) NULL,";
                    script += "  ertek1 numeric(10,2) NULL,";
                    script += "   ertek2 numeric(10,2) NULL,";
                    script += "  ertek3 numeric(10,2) NULL,";
                    script += "  ertek4 numeric(10,2) NULL,";
                    script += "  ertek5 numeric(10,2) NULL,";
                    script += "  ertek6 numeric(10,2) NULL,";
                    script += "  ertek7 numeric(10,2) NULL,";
                    script += "  ertek8 numeric(10,2) NULL,";
                    script += "  ertek9 numeric(10,2) NULL,";
                    script += "  ertek10 numeric(10,2) NULL,";
                    script += "  ertek11 numeric(10,2) NULL,";
                    script += "  ertek12 numeric(10,2) NULL,";
                    script += "   Primary Key(dolg_kod, dolg_alk_id, lakhatas_azon, ev)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += "  IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('szfejlakhatas'))";
                    script += "  BEGIN";
                    script += "  CREATE TABLE SzfejLakhatas(";
                    script += "  dolg_kod int NOT NULL,";
                    script += "  lakhatas_azon int NOT NULL,";
                    script += "  szlakhatas_azon int identity(1,1)  NOT NULL,";
                    script += "  dolg_alk_id int NULL,";
                    script += "  fej_datum datetime NULL,";
                    script += "  lakhatas_ertek decimal(15, 2) NULL,";
                    script += "  lakhatas_dolgozonak smallint NOT NULL,";
                    script += "  lakhatas_keszpenz smallint NOT NULL,";
                    // The identity szlakhatas_azon in the key allows several rows per employee and
                    // housing entry.
                    script += "  Primary Key(dolg_kod, lakhatas_azon, szlakhatas_azon)";
                    script += "  )";
                    script += "  END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                if (ex.InnerException != null) err += Environment.NewLine + ex.InnerException;
                err = err.Replace('\'', ' ');
                return false;
            }
        }

        /// <summary>
        /// Idempotent upgrade of the shared database. It uses the Kozos* connection data, so
        /// minovel credentials must be resolved before calling.
        /// </summary>
        public bool KozosdatabaseConvert(ref string err, cegadat cg)
        {
            try
            {


                string connectionstring = string.Empty;
                // Connects with the Kozos* fields, so the shared server and login may differ from
                // the company's.
                if (cg.KozosIntegratedSecurity)
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=" + cg.KozosCatalog + ";Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=" + cg.KozosCatalog + ";User Id=" + cg.KozosUserid + ";Password=" + cg.KozosPaswword + ";MultipleActiveResultSets=true";



                using (SqlConnection connection = new SqlConnection(connectionstring))
                {
                    connection.Open();
                    string script = string.Empty;
                    script = string.Empty;
                    // Same pattern as CegdatabaseConvert: each table is created only when no table
                    // of that name exists, and the first failure skips the rest.
                    script += " IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('ujevalt'))";
                    script += " BEGIN";
                    script += " CREATE TABLE UjEValt(";
                    script += " vnev varchar(10) NOT NULL,";
                    script += " vleir varchar(250) NOT NULL,";
                    script += " primary key(vnev)";
                    script += " )";
                    script += " END";
                    SqlCommand myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('ujevalterv'))";
                    script += " BEGIN";
                    script += " CREATE TABLE UjEValtErv(";
                    script += " vnev varchar(10) NOT NULL,";
                    script += " erv_tol datetime NOT NULL,";
                    script += " ertek decimal(12, 2) NULL,";
                    // One value per name and start date.
                    script += " primary key(vnev, erv_tol)";
                    script += " )";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " IF NOT EXISTS(SELECT * FROM sys.tables WHERE lower(name) = lower('szakkj25'))";
                    script += " BEGIN";
                    script += " CREATE TABLE Szakkj25(";
                    script += " szakkj_kod varchar(6) NOT NULL, UNIQUE (szakkj_kod),";
                    script += " szakkj_megnev varchar(200) NULL,";
                    script += " szakkj_haszn smallint NULL,";
                    script += " Primary Key(szakkj_kod)";
                    script += " )";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    script = string.Empty;
                    script += " IF NOT EXISTS(SELECT* FROM sys.tables WHERE lower(name) = lower('teaor25'))";
                    script += " BEGIN";
                    script += " CREATE TABLE Teaor25(";
                    script += " teaor_kod varchar(4) NOT NULL, UNIQUE (teaor_kod),";
                    script += " teaor_megnev varchar(200) NULL,";
                    script += " teaor_haszn smallint NULL,";
                    script += " Primary Key(teaor_kod)";
                    script += " )";
                    script += " END";
                    myCommand = new SqlCommand(script, connection);
                    myCommand.ExecuteNonQuery();

                    connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                if (ex.InnerException != null) err += Environment.NewLine + ex.InnerException;
                err = err.Replace('\'', ' ');
                return false;
            }
        }

        /// <summary>
        /// Drops the shared database the same way Cegdatabasedelete drops the company database,
        /// using the Kozos* connection fields.
        /// </summary>
        public bool Kozosdatabasedelete(ref string err, cegadat cg)
        {
            try
            {

                string connectionstring = string.Empty;

                if (cg.KozosIntegratedSecurity)
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=master;Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=master;User Id=" + cg.KozosUserid + ";Password=" + cg.KozosPaswword + ";MultipleActiveResultSets=true";

                string textscript = string.Empty;
                using (SqlConnection connectionmaster = new SqlConnection(connectionstring))
                {
                    connectionmaster.Open();
                    connectionmaster.ChangeDatabase("master");

                    var killConnectionsSql = @"ALTER DATABASE [" + cg.KozosCatalog.Replace("]", "]]") + "] SET  SINGLE_USER WITH ROLLBACK IMMEDIATE";
                    SqlCommand cmd = new SqlCommand(killConnectionsSql, connectionmaster);
                    cmd.ExecuteNonQuery();

                    textscript = "drop database [" + cg.KozosCatalog.Replace("]", "]]") + "]";
                    cmd = new SqlCommand(textscript, connectionmaster);
                    int result = cmd.ExecuteNonQuery();
                    connectionmaster.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                if (ex.InnerException != null) err += Environment.NewLine + ex.InnerException;
                err = err.Replace('\'', ' ');
                return false;
            }
        }

        /// <summary>
        /// Creates the shared database without an existence check, so CREATE DATABASE fails if it
        /// already exists. Callers test with KozosDatabaseExists or drop the database first. The
        /// shared schema script is then run inside it through SMO.
        /// </summary>
        public bool Kozosdatabasenew(ref string err, cegadat cg)
        {
            try
            {

                string connectionstring = string.Empty;

                if (cg.KozosIntegratedSecurity)
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=master;Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=master;User Id=" + cg.KozosUserid + ";Password=" + cg.KozosPaswword + ";MultipleActiveResultSets=true";

                string textscript = string.Empty;
                using (SqlConnection connectionmaster = new SqlConnection(connectionstring))
                {
                    connectionmaster.Open();
                    // The same bracket quoting as the company database: every ] in the name is
                    // doubled.
                    textscript = "create database [" + cg.KozosCatalog.Replace("]", "]]") + "]  COLLATE Hungarian_CI_AS";
                    SqlCommand myCommand = new SqlCommand(textscript, connectionmaster);

                    int result = myCommand.ExecuteNonQuery();
                    connectionmaster.Close();
                }



                // A different script file from the company one.
                string databsegenfilenev = prgvar.AbsPath() + "berdotnetkozosdbc.bql";
                if (File.Exists(databsegenfilenev))
                {
                    textscript = strproc.File2Base64String(databsegenfilenev, true);
                }
                if (cg.KozosIntegratedSecurity)
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=" + cg.KozosCatalog + ";Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=" + cg.KozosCatalog + ";User Id=" + cg.KozosUserid + ";Password=" + cg.KozosPaswword + ";MultipleActiveResultSets=true";

                Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(connectionstring);
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(connection));
                server.ConnectionContext.ExecuteNonQuery(textscript);

                server.ConnectionContext.Disconnect();
                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                if (ex.InnerException != null) err += Environment.NewLine + ex.InnerException;
                err = err.Replace('\'', ' ');
                return false;
            }
        }

        /// <summary>
        /// Runs the shared schema script against the existing shared database, using the Kozos*
        /// connection fields. Error handling matches the other database methods.
        /// </summary>
        public bool Kozosdatabaseupdate(ref string err, cegadat cg)
        {
            try
            {

                string connectionstring = string.Empty;

                if (cg.KozosIntegratedSecurity)
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=master;Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=master;User Id=" + cg.KozosUserid + ";Password=" + cg.KozosPaswword + ";MultipleActiveResultSets=true";


                string textscript = string.Empty;
                string databsegenfilenev = prgvar.AbsPath() + "berdotnetkozosdbc.bql";
                if (File.Exists(databsegenfilenev))
                {
                    textscript = strproc.File2Base64String(databsegenfilenev, true);
                }

                if (cg.KozosIntegratedSecurity)
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=" + cg.KozosCatalog + ";Integrated Security=True;MultipleActiveResultSets=true";
                else
                    connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=" + cg.KozosCatalog + ";User Id=" + cg.KozosUserid + ";Password=" + cg.KozosPaswword + ";MultipleActiveResultSets=true";


                Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(connectionstring);
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(connection));

                server.ConnectionContext.ExecuteNonQuery(textscript);
                server.ConnectionContext.Disconnect();
                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                if (ex.InnerException != null) err += Environment.NewLine + ex.InnerException;
                err = err.Replace('\'', ' ');
                return false;
            }
        }


        private void Window_Activated(object sender, EventArgs e)
        {
            Application.Current.Properties["help"] = "f1";

        }


        /// <summary>
        /// Looks up the shared catalog by name in master.dbo.sysdatabases. A null catalog is sent
        /// as DBNull, which matches no row. Any exception, including a failed connection, returns
        /// false; callers read that as absent and try to create the database.
        /// </summary>
        public bool KozosDatabaseExists(cegadat cg)
        {
            string connectionstring = string.Empty;

            if (cg.IntegratedSecurity)
                connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=master;Integrated Security=True;MultipleActiveResultSets=true";
            else
                connectionstring = "Data Source=" + cg.KozosSqlserver + ";Initial Catalog=master;User Id=" + cg.KozosUserid + ";Password=" + cg.KozosPaswword + ";MultipleActiveResultSets=true";


            string script = "select * from master.dbo.sysdatabases where name=@nev";
            bool ret;
            SqlConnection connection = new SqlConnection(connectionstring);

            SqlCommand cmd = new SqlCommand(script, connection);
            cmd.Parameters.AddWithValue("@nev", (object)cg.KozosCatalog ?? DBNull.Value);
            try
            {
                connection.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                // Only whether any row came back matters.
                ret = rdr.HasRows;
                connection.Close();

            }
            catch
            {
                ret = false;
                connection.Close();
                return false;
            }



            return ret;

        }

        /// <summary>
        /// Imports a company from an export folder into the selected company's databases. After the
        /// same registration and connection-string preparation as opening, it asks before
        /// overwriting existing data, lets the user pick the folder, and shows CegImportPopup to
        /// choose the exported company. On confirmation it stores the registrations found in the
        /// export, drops and recreates the company database if it held data, fills an empty shared
        /// database, downloads base parameters, imports the company file and records the export's
        /// company GUID. Once a folder is chosen, the list is reloaded and the company reselected
        /// whatever the outcome.
        /// </summary>
        private void buttonImport_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid1.SelectedItem != null)
            {
                prgvar.Cegnyitasbolcegadat = dataGrid1.SelectedItem as cegadat;
                string cBerdatamodelstr = "metadata=res://*/BerCegdataModel.csdl|res://*/BerCegdataModel.ssdl|res://*/BerCegdataModel.msl;provider=System.Data.SqlClient;provider connection string='{0}MultipleActiveResultSets=True'";
                string cBerKozosModelstr = "metadata=res://*/BerKozosDataModel.csdl|res://*/BerKozosDataModel.ssdl|res://*/BerKozosDataModel.msl;provider=System.Data.SqlClient;provider connection string='{0}MultipleActiveResultSets=True'";

                // The id is kept because LoadXmlToList replaces the cegadat objects before the
                // final reselection.
                int kivalcegid = prgvar.Cegnyitasbolcegadat.Id;
                if (string.IsNullOrEmpty(prgvar.Cegnyitasbolcegadat.Reg))
                {
                    prgvar.Cegnyitasbolcegadat.Reg = allreg;
                    prgvar.Cegnyitasbolcegadat.Licenszkod = allic;
                }

                RegVizsgalat();

                if (prgvar.IsMinovels)
                {
                    string sqlserver = string.Empty, userid = string.Empty, password = string.Empty;
                    bool integratedsec = true;
                    if (!LoadInfKozosXml(prgvar.Cegnyitasbolcegadat.KozosCatalog, ref sqlserver, ref integratedsec, ref userid, ref password))
                    {
                        MessageBox.Show(this, "A program nem találja a paraméterezéshez kijelölt kozos könyvtár leíró fájlját. Kérem konzultáljon a fejlesztőkkel!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    prgvar.Cegnyitasbolcegadat.KozosSqlserver = sqlserver;
                    prgvar.Cegnyitasbolcegadat.KozosIntegratedSecurity = integratedsec;
                    prgvar.Cegnyitasbolcegadat.KozosUserid = userid;
                    prgvar.Cegnyitasbolcegadat.KozosPaswword = password;
                }

                if (prgvar.Cegnyitasbolcegadat.IntegratedSecurity)
                {
                    prgvar.EFConnectionString = string.Format(cBerdatamodelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";Integrated Security=True;");
                    prgvar.ConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";Integrated Security=True;MultipleActiveResultSets=True");
                }
                else
                {
                    prgvar.EFConnectionString = string.Format(cBerdatamodelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.Userid + ";Password=" + prgvar.Cegnyitasbolcegadat.Paswword + ";");
                    prgvar.ConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.Userid + ";Password=" + prgvar.Cegnyitasbolcegadat.Paswword + ";MultipleActiveResultSets=True");
                }

                if (prgvar.Cegnyitasbolcegadat.KozosIntegratedSecurity)
                {
                    prgvar.KozosEFConnectionString = string.Format(cBerKozosModelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";Integrated Security=True;");
                    prgvar.KozosConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";Integrated Security=True;MultipleActiveResultSets=True");
                }
                else
                {
                    prgvar.KozosEFConnectionString = string.Format(cBerKozosModelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.KozosUserid + ";Password=" + prgvar.Cegnyitasbolcegadat.KozosPaswword + ";");
                    prgvar.KozosConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.KozosUserid + ";Password=" + prgvar.Cegnyitasbolcegadat.KozosPaswword + ";MultipleActiveResultSets=True");
                }

                bool cegok = true;
                bool kell = false;
                bool kozoskell = false;
                // berdataprovider is created only after the connection strings above are set.
                using (berdataprovider brd = new berdataprovider())
                {
                    kell = brd.VanCegAdat();
                    kozoskell = brd.VanKozosAdat();
                }
                if (kell)
                {
                    cegok = MessageBox.Show("Ebben a cégben már vannak adatok, amennyiben újra importálja az adatokat, a már meglévő adatok elvesznek. Szeretné felülírni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                }

                if (cegok)
                {
                    System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
                    fd.Description = "Válassza ki az Infotéka bér program útvonalát!";
                    xml_parameterek minovelparameterek = new xml_parameterek();
                    // The dialog starts at the folder stored under ImportFolder, with the program
                    // folder as the default. A confirmed choice is stored again.
                    fd.SelectedPath = minovelparameterek.Munkaallomas_Paramread("ImportFolder", prgvar.AbsPath());
                    System.Windows.Forms.DialogResult dr = fd.ShowDialog();
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        minovelparameterek.Munkaallomas_ParamModi("ImportFolder", fd.SelectedPath);
                        string MinovelBerExportXmlNev = strproc.Teljesutvonal(fd.SelectedPath) + prgvar.MinovelBerExportXmlNev;
                        if (!File.Exists(MinovelBerExportXmlNev))
                        {
                            MessageBox.Show(this, "A kiválasztott könyvtár nem tartalmaz az Infotéka Bér programból exportált adatokat!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            // The popup gets every company, hidden ones included. The grid keeps
                            // its old binding until the reload at the end.
                            LoadXmlToList(true);
                            CegImportPopup ciw = new CegImportPopup(MinovelBerExportXmlNev, _cegadat, prgvar.Cegnyitasbolcegadat.CegGuid, kell);
                            if (ciw.LoadDataToGrid(MinovelBerExportXmlNev))
                            {
                                ciw.Owner = Window.GetWindow(this);
                                ciw.WindowTitle = "Adatok importálása Infotéka Bér programból";
                                ciw.ShowDialog();

                                if (ciw.DialogResult.HasValue && ciw.DialogResult.Value)
                                {
                                    Mouse.OverrideCursor = Cursors.Wait;
                                    XmlImport ximp = new XmlImport();
                                    List<string> hibakiiro = new List<string>();
                                    List<string> warningkiiro = new List<string>();
                                    string schemahiba = string.Empty;
                                    bool ok = true;
                                    EditableBerImportRecord vzlt = ciw.KivalImportCeg;

                                    XElement rootcg = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                                    // A registration found in the export is stored in allceg only
                                    // when no common registration exists yet.
                                    if (string.IsNullOrWhiteSpace(allreg))
                                    {
                                        if (!string.IsNullOrWhiteSpace(ciw.AllReg))
                                        {
                                            IEnumerable<XElement> childrenallceg = from cs in rootcg.Elements("allceg") select cs;
                                            foreach (XElement el in childrenallceg)
                                            {
                                                el.Element("reg").Value = ciw.AllReg;
                                                el.Element("lck").Value = ciw.AllLck.ToString();
                                            }
                                            prgvar.Cegnyitasbolcegadat.Reg = ciw.AllReg;
                                            prgvar.Cegnyitasbolcegadat.Licenszkod = ciw.AllLck;
                                        }
                                    }
                                    // The company's own registration is replaced from the export
                                    // only when it equals the common one or no common registration
                                    // exists, and only when the export carries one.
                                    if (prgvar.Cegnyitasbolcegadat.Reg == allreg || string.IsNullOrWhiteSpace(allreg))
                                    {
                                        IEnumerable<XElement> children = from cs in rootcg.Elements("ceg") where cs.Attribute("id").Value == kivalcegid.ToString() select cs;
                                        foreach (XElement el in children)
                                        {
                                            if (!string.IsNullOrWhiteSpace(vzlt.CegReg))
                                            {
                                                el.Element("reg").Value = vzlt.CegReg;
                                                el.Element("lck").Value = vzlt.CegLck.ToString();
                                                prgvar.Cegnyitasbolcegadat.Reg = vzlt.CegReg;
                                                prgvar.Cegnyitasbolcegadat.Licenszkod = vzlt.CegLck;
                                            }
                                        }
                                    }
                                    // The companies file is saved even when nothing in it changed.
                                    rootcg.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);

                                    // The registration check is repeated because the registration
                                    // may have just changed.
                                    RegVizsgalat();

                                    if (kell)
                                    {
                                        // Existing company data is dropped only when the export's
                                        // GUID equals the company's, or the company has none yet.
                                        // Otherwise cegok becomes false, and the import goes no
                                        // further without another message.
                                        if (vzlt.CegGuid == prgvar.Cegnyitasbolcegadat.CegGuid || string.IsNullOrWhiteSpace(prgvar.Cegnyitasbolcegadat.CegGuid))
                                        {
                                            string err = string.Empty;
                                            if (!Cegdatabasedelete(ref err, prgvar.Cegnyitasbolcegadat))
                                            {
                                                Mouse.OverrideCursor = null;
                                                MessageBox.Show(this, "Az törlésekor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                                cegok = false;

                                            }
                                            if (cegok)
                                            {
                                                if (!Cegdatabasenew(ref err, prgvar.Cegnyitasbolcegadat))
                                                {
                                                    Mouse.OverrideCursor = null;
                                                    MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                                    cegok = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            cegok = false;
                                        }
                                        Mouse.OverrideCursor = null;
                                    }

                                    if (cegok)
                                    {
                                        // Shared data is imported only into an empty shared
                                        // database; existing shared data is kept.
                                        if (!kozoskell)
                                        {
                                            if (!ximp.ValidateXmlWithXsd(ciw.KozosFilenev, prgvar.KozosImportXsd(), "kozosImport", ref schemahiba))
                                            {
                                                MessageBox.Show("Nem megfelelő a közös export xml formátuma!" + Environment.NewLine + schemahiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                                ok = false;
                                            }
                                            else
                                            {
                                                using (new StackedCursorOverride(Cursors.Wait))
                                                {
                                                    ok = ximp.KozosBeolvas(ciw.KozosFilenev, ref hibakiiro);
                                                }
                                            }
                                        }
                                        // A failed parameter download blocks the company import,
                                        // even when the shared import succeeded.
                                        using (berdataprovider brd = new berdataprovider())
                                        {
                                            if (!brd.DownloadAlapParForImportFromServer(ref schemahiba))
                                            {
                                                MessageBox.Show(schemahiba);
                                                ok = false;
                                            }
                                        }
                                        if (ok)
                                        {
                                            if (!ximp.ValidateXmlWithXsd(vzlt.Filenev, prgvar.CegImportXsd(), "cegImport", ref schemahiba))
                                            {
                                                MessageBox.Show("Nem megfelelő az xml formátuma!" + Environment.NewLine + schemahiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                                ok = false;
                                            }
                                            else
                                            {
                                                using (new StackedCursorOverride(Cursors.Wait))
                                                {
                                                    ok = ximp.CegBeolvas(vzlt.Filenev, ref hibakiiro, ref warningkiiro);
                                                }
                                            }
                                        }
                                        if (ok)
                                        {
                                            // The file is loaded again because rootcg was saved
                                            // above. The GUID written here is what the next import
                                            // compares against.
                                            XElement root = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                                            IEnumerable<XElement> children = from cs in root.Elements("ceg") where cs.Attribute("id").Value == prgvar.Cegnyitasbolcegadat.Id.ToString() select cs;
                                            foreach (XElement el in children)
                                            {
                                                el.Element("cegguid").Value = vzlt.CegGuid;
                                            }
                                            root.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                                            MessageBox.Show("Az adatok importálása sikeresen megtörtént.");

                                            if (warningkiiro.Count > 0)
                                            {
                                                HibauzWindow hibaablak = new HibauzWindow();
                                                hibaablak.Owner = Window.GetWindow(this);
                                                hibaablak.WindowTitle = "Importálással kapcsolatos figyelmeztetések";
                                                hibaablak.Hibauzenetek = warningkiiro;
                                                // Show rather than ShowDialog, so the list window
                                                // stays open next to this one.
                                                hibaablak.Show();
                                            }
                                        }
                                        else
                                        {
                                            if (hibakiiro.Count > 0)
                                            {
                                                HibauzWindow hibaablak = new HibauzWindow();
                                                hibaablak.Owner = Window.GetWindow(this);
                                                hibaablak.WindowTitle = "Importálási hibák";
                                                hibaablak.Hibauzenetek = hibakiiro;
                                                hibaablak.Show();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(this, "Az Infotéka Bér export fájl szerkezete nem megfelelő!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                        // Runs whenever a folder was confirmed, whether or not the import went
                        // ahead.
                        dataGrid1.ItemsSource = null;
                        LoadXmlToList(checkBoxNemhasznal.IsChecked == true);
                        dataGrid1.ItemsSource = _cegadat;
                        Cegkeresid(kivalcegid);
                    }
                }
            }
        }

        /// <summary>
        /// Imports only the shared data from the export. This is refused for the minovel shared
        /// catalog. Existing shared data is removed by dropping and recreating the shared database.
        /// </summary>
        private void buttonKozosImport_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid1.SelectedItem != null)
            {
                prgvar.Cegnyitasbolcegadat = dataGrid1.SelectedItem as cegadat;
                string cBerdatamodelstr = "metadata=res://*/BerCegdataModel.csdl|res://*/BerCegdataModel.ssdl|res://*/BerCegdataModel.msl;provider=System.Data.SqlClient;provider connection string='{0}MultipleActiveResultSets=True'";
                string cBerKozosModelstr = "metadata=res://*/BerKozosDataModel.csdl|res://*/BerKozosDataModel.ssdl|res://*/BerKozosDataModel.msl;provider=System.Data.SqlClient;provider connection string='{0}MultipleActiveResultSets=True'";

                if (string.IsNullOrEmpty(prgvar.Cegnyitasbolcegadat.Reg))
                {
                    prgvar.Cegnyitasbolcegadat.Reg = allreg;
                    prgvar.Cegnyitasbolcegadat.Licenszkod = allic;
                }

                RegVizsgalat();

                if (prgvar.IsMinovels)
                {
                    MessageBox.Show(this, "Ez az Infotéka paraméterezést tartalmazó közös könyvtár, ebbe már nincs lehetőség adatokat beimportálni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    if (prgvar.Cegnyitasbolcegadat.IntegratedSecurity)
                    {
                        prgvar.EFConnectionString = string.Format(cBerdatamodelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";Integrated Security=True;");
                        prgvar.ConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";Integrated Security=True;MultipleActiveResultSets=True");
                    }
                    else
                    {
                        prgvar.EFConnectionString = string.Format(cBerdatamodelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.Userid + ";Password=" + prgvar.Cegnyitasbolcegadat.Paswword + ";");
                        prgvar.ConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.Sqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.Catalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.Userid + ";Password=" + prgvar.Cegnyitasbolcegadat.Paswword + ";MultipleActiveResultSets=True");
                    }

                    if (prgvar.Cegnyitasbolcegadat.KozosIntegratedSecurity)
                    {
                        prgvar.KozosEFConnectionString = string.Format(cBerKozosModelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";Integrated Security=True;");
                        prgvar.KozosConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";Integrated Security=True;MultipleActiveResultSets=True");
                    }
                    else
                    {
                        prgvar.KozosEFConnectionString = string.Format(cBerKozosModelstr, "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.KozosUserid + ";Password=" + prgvar.Cegnyitasbolcegadat.KozosPaswword + ";");
                        prgvar.KozosConnectionString = string.Format("{0}", "Data Source=" + prgvar.Cegnyitasbolcegadat.KozosSqlserver + ";Initial Catalog=" + prgvar.Cegnyitasbolcegadat.KozosCatalog + ";User Id=" + prgvar.Cegnyitasbolcegadat.KozosUserid + ";Password=" + prgvar.Cegnyitasbolcegadat.KozosPaswword + ";MultipleActiveResultSets=True");
                    }

                    bool cegok = true;
                    bool kell = false;
                    using (berdataprovider brd = new berdataprovider())
                    {
                        kell = brd.VanKozosAdat();
                    }
                    if (kell)
                    {
                        cegok = MessageBox.Show("A közös könyvtárban már vannak adatok, amennyiben újra importálja az adatokat, a már meglévő adatok elvesznek. Szeretné felülírni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                    }

                    if (cegok)
                    {

                        System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
                        xml_parameterek minovelparameterek = new xml_parameterek();
                        fd.SelectedPath = minovelparameterek.Munkaallomas_Paramread("ImportFolder", prgvar.AbsPath());
                        fd.Description = "Válassza ki az Infotéka bér program útvonalát!";
                        System.Windows.Forms.DialogResult dr = fd.ShowDialog();
                        if (dr == System.Windows.Forms.DialogResult.OK)
                        {
                            minovelparameterek.Munkaallomas_ParamModi("ImportFolder", fd.SelectedPath);
                            string MinovelBerExportXmlNev = strproc.Teljesutvonal(fd.SelectedPath) + prgvar.MinovelBerExportXmlNev;
                            if (!File.Exists(MinovelBerExportXmlNev))
                            {
                                MessageBox.Show(this, "A kiválasztott könyvtár nem tartalmaz az Infotéka Bér programból exportált adatokat!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                // Existing shared data is removed only after a valid export file
                                // was found. A failed drop skips the recreation and the import.
                                if (kell)
                                {
                                    string err = string.Empty;
                                    if (!Kozosdatabasedelete(ref err, prgvar.Cegnyitasbolcegadat))
                                    {
                                        Mouse.OverrideCursor = null;
                                        MessageBox.Show(this, "Az törlésekor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        cegok = false;

                                    }
                                    if (cegok)
                                    {
                                        if (!Kozosdatabasenew(ref err, prgvar.Cegnyitasbolcegadat))
                                        {
                                            Mouse.OverrideCursor = null;
                                            MessageBox.Show(this, "Az adatbázis létrehozásakor hiba lépett fel! A szerver a következő üzenetet küldte:" + Environment.NewLine + err, "Adatbázis létrehozási hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                            cegok = false;
                                        }
                                    }
                                }

                                if (cegok)
                                {
                                    XmlImport ximp = new XmlImport();
                                    List<string> hibakiiro = new List<string>();
                                    string schemahiba = string.Empty;
                                    bool ok = true;
                                    XElement root = XElement.Load(MinovelBerExportXmlNev);
                                    XElement childkozos = (from cs in root.Elements("kozos") select cs).FirstOrDefault();
                                    string _MinovelBerExportKozosXmlNev = string.Empty;
                                    // The shared export file lies in the MinovelBerExportKonyvtar
                                    // subfolder next to the main export file. Path.GetFileName
                                    // drops any folder part stored in filenev.
                                    string konyvtarnev = Path.GetDirectoryName(MinovelBerExportXmlNev) + @"\" + prgvar.MinovelBerExportKonyvtar + @"\";
                                    // Without a kozos element nothing is imported, and no message
                                    // is shown.
                                    if (childkozos != null)
                                    {
                                        _MinovelBerExportKozosXmlNev = konyvtarnev + Path.GetFileName(childkozos.Element("filenev").Value);
                                        if (!ximp.ValidateXmlWithXsd(_MinovelBerExportKozosXmlNev, prgvar.KozosImportXsd(), "kozosImport", ref schemahiba))
                                        {
                                            MessageBox.Show("Nem megfelelő a közös export xml formátuma!" + Environment.NewLine + schemahiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                            ok = false;
                                        }
                                        else
                                        {
                                            using (new StackedCursorOverride(Cursors.Wait))
                                            {
                                                ok = ximp.KozosBeolvas(_MinovelBerExportKozosXmlNev, ref hibakiiro);
                                            }
                                            if (ok)
                                            {
                                                MessageBox.Show("Az adatok importálása sikeresen megtörtént.");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Month list taken from prgvar and exposed for binding.
        /// </summary>
        public static ObservableCollection<KodTablaClass> Honapok
        {
            get
            {
                return prgvar.Honapok;
            }
        }
        public List<int> Evek
        {
            get
            {
                return evek;
            }
        }

        /// <summary>
        /// Fills evek from a fixed first year through next year inclusive: when the current year is
        /// N, the last entry is N + 1.
        /// </summary>
        private void EvekTolt()
        {
            evek.Clear();
            for (int t = 2021; t <= DateTime.Now.Year + 1; t++)
            {
                evek.Add(t);
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// It does not refresh the task grid; CmbEv_SelectionChanged does that.
        /// </summary>
        public int KivalEv
        {
            get
            {
                return m_KivalEv;
            }
            set
            {
                m_KivalEv = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KivalEv"));
            }
        }
        public short KivalHo
        {
            get
            {
                return m_KivalHo;
            }
            set
            {
                m_KivalHo = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KivalHo"));
            }
        }

        /// <summary>
        /// Rebuilds the task grid for the selected company. It reads KivalEv and KivalHo, so it
        /// relies on the bound values already holding the new selection.
        /// </summary>
        private void CmbEv_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cegadat dd = dataGrid1.SelectedItem as cegadat;
            if (dd != null)
            {
                AktFeladatTolt(dd.Id);
            }
        }

        /// <summary>
        /// Stores the window's current year and month in every utoljaranezett element of the task
        /// file. Nothing is written when the file does not exist, and the choice is then not kept.
        /// </summary>
        public void KivalEvHoVisszaIr(int ev, short ho)
        {
            if (File.Exists(prgvar.AbsPath() + prgvar.feladatcegekxmlfile))
            {
                XElement root = XElement.Load(prgvar.AbsPath() + prgvar.feladatcegekxmlfile);
                IEnumerable<XElement> elso = from cs in root.Elements("utoljaranezett") select cs;

                foreach (XElement el in elso)
                {
                    el.Element("kivalev").Value = KivalEv.ToString();
                    el.Element("kivalho").Value = m_KivalHo.ToString();
                }

                root.Save(prgvar.AbsPath() + prgvar.feladatcegekxmlfile);
            }
        }


        /// <summary>
        /// Runs on every close, including after a successful opening, so the next window starts
        /// with the same year and month.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            KivalEvHoVisszaIr(m_KivalEv, m_KivalHo);
        }


    }

    
}
