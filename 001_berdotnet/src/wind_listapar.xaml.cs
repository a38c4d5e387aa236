/*
 * Lists the Bexfej rows for the chosen Ev and DoktipKod as EditableKexfejRecord objects and lets
 * the user maintain, move, check and export them. The rows sit in an ObservableCollection whose
 * default collection view the grid binds to. LoadDataToGrid refills that collection whenever the
 * year or type changes, then reapplies the Sorrend sort and restores the current item. Button
 * handlers open modal popups, and their Closed handlers write changes through dbclient.BexfejMuv
 * and update the collection. Records marked through Kijelolt drive export (templates plus a
 * generated params.xml, zipped), the batch check of template named ranges against Bexsor rows, and
 * the version update.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using System.IO;
using System.Data.SqlTypes;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Xml;
using Microsoft.Win32;
using berdotnet.ProgressDialog;
using System.Data.Entity.SqlServer;
using Ionic.Zip;
using System.Windows.Input;


namespace berdotnet
{ 
    public partial class wind_listapar : UserControl, INotifyPropertyChanged
    {
        //példányszintű változók
        private ICollectionView m_ListakView = null;
        /// <summary>
        /// Backing collection. It is cleared and refilled but never replaced after the constructor,
        /// so CollectionViewSource keeps returning the same default view for it.
        /// </summary>
        private ObservableCollection<EditableKexfejRecord> m_Listak;
        private berdataprovider dbclient = null;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Template folder and scratch folder. File names are appended to them with plain string
        /// concatenation, so each value acts as a directory prefix.
        /// </summary>
        private string tpath;
        private string tmppath;
        /// <summary>
        /// Selected list type; 0 stands for the synthetic "all" entry that ListaTipusComboTolt puts
        /// first, and LoadDataToGrid then loads every type.
        /// </summary>
        private int m_DoktipKod;
        private short m_Ev;
        /// <summary>
        /// Sort and search mode: 0 sorts and searches by Megnevezes, 1 by KexFejKod, 2 by
        /// Sablonnev. The values match the Kod values in m_Sorrendek.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        private List<EditableDoktipRecord> m_ListaTipusok = new List<EditableDoktipRecord>();
        /// <summary>
        /// Holds the record being moved from AthelyezButton_Click until AthelyezWind_Closed handles
        /// the popup's answer.
        /// </summary>
        private EditableKexfejRecord m_aktKexfej = null;

        /// <summary>
        /// DataContext is set to the control itself before the first load, so the bindings see the
        /// notifications that the ListaRecords setter raises during LoadDataToGrid.
        /// </summary>
        public wind_listapar(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this; // used for bindings
            dbclient = DBClient;
            // The year starts at the application's active period. Because m_DoktipKod is 0, the
            // first load fetches all list types for that year.
            m_Ev = prgvar.Aktidoszak_id;
            m_DoktipKod = 0;
            tpath = mproc.ParameterezoTemplatePath();
            tmppath = mproc.ParameterezoTmpPath();
            m_Listak = new ObservableCollection<EditableKexfejRecord>();
            LoadDataToGrid(null);
        }
        /// <summary>
        /// Besides its own name, the setter also announces VanLista and Athelyezhet, because both
        /// read m_Listak and must be re-read after each reload.
        /// </summary>
        public ICollectionView ListaRecords
        {
            get { return m_ListakView; }
            set
            {
                m_ListakView = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("ListaRecords"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("VanLista"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Athelyezhet"));
                };
            }
        }
        /// <summary>
        /// True only when the collection holds at least one record; a null collection counts as
        /// empty.
        /// </summary>
        public bool VanLista
        {
            get
            {
                if (m_Listak == null) return false; else return (m_Listak.Count > 0);
            }
        }
        /// <summary>
        /// False only for the synthetic type 0, so it is true exactly when a concrete list type is
        /// selected.
        /// </summary>
        public bool Bovithet
        {
            get
            {
                if (m_DoktipKod == 0) return false; else return true;
            }
        }
        /// <summary>
        /// Needs both a concrete type (non-zero) and at least one loaded record.
        /// </summary>
        public bool Athelyezhet
        {
            get
            {
                return (m_DoktipKod != 0 && m_Listak.Count > 0);
            }
        }

        /// <summary>
        /// The setter only raises notification. The grid is reloaded through
        /// comboBoxidoszak_SelectionChanged, not from here.
        /// </summary>
        public short Ev
        {
            get
            {
                return m_Ev;
            }
            set
            {
                m_Ev = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                };
            }
        }
        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }
        /// <summary>
        /// Changing the type also announces Bovithet, which depends on it. The reload itself
        /// happens in doktipCombo_SelectionChanged.
        /// </summary>
        public int DoktipKod
        {
            get
            {
                return m_DoktipKod;
            }
            set
            {
                m_DoktipKod = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("DoktipKod"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Bovithet"));
                };
            }
        }
        /// <summary>
        /// Returns the same plain List&lt;T&gt; instance. Entries added by ListaTipusComboTolt are
        /// not announced to bindings, because List&lt;T&gt; raises no change events.
        /// </summary>
        public List<EditableDoktipRecord> ListaTipusok
        {
            get
            {
                return m_ListaTipusok;
            }
        }
        /// <summary>
        /// KeresSzoveg is announced as well, since its label depends on the mode. The view is
        /// re-sorted separately, in sorrendCombo_SelectionChanged through SetOrder.
        /// </summary>
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {
                m_Sorrend = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                };
            }
        }
        /// <summary>
        /// Static table shared by every instance; its Kod values are the m_Sorrend values that
        /// SetOrder and KeresTextBox_TextChanged switch on.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            { new KodTablaClass{ Kod = 0, Nev="Név" } },
            { new KodTablaClass{ Kod = 1, Nev="Kód" } },
            { new KodTablaClass{ Kod = 2, Nev="Sablon fájl" } }
        };

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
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
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                };
            }
        }
        /// <summary>
        /// Label for the search box chosen by m_Sorrend; any value outside 0 to 2 gives an empty
        /// string.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés névre";
                    case 1:
                        return "Keresés kódra";
                    case 2:
                        return "Keresés sablon fájlra";
                    default:
                        return "";
                }
            }
        }

        #region "Methods"
        /// <summary>
        /// Fills the type list with a synthetic Doktip whose doktip_azon is 0 at index 0, followed
        /// by every type from GetAllDoktip. It then selects that first entry by writing the field
        /// directly, so no change notification is raised. It returns false and adds nothing when
        /// GetAllDoktip gives null or an empty list.
        /// </summary>
        public bool ListaTipusComboTolt()
        {
            bool result = false;
            List<Doktip> DoktipList = dbclient.GetAllDoktip();
            if (DoktipList != null && DoktipList.Count > 0)
            {
                Doktip elsorekord = new Doktip();
                elsorekord.doktip_azon = 0;
                elsorekord.doktip_megnev = "Összes lista";
                m_ListaTipusok.Add(new EditableDoktipRecord(dbclient, elsorekord));
                foreach (Doktip actdokt in DoktipList)
                {
                    m_ListaTipusok.Add(new EditableDoktipRecord(dbclient, actdokt));
                }
                m_DoktipKod = m_ListaTipusok[0].DoktipAzon;
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Replaces the view's sort with a single ascending SortDescription on the property that
        /// matches m_Sorrend. Any other value leaves the current sort untouched. ListaRecords must
        /// already be assigned, which LoadDataToGrid guarantees before it calls this.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    ListaRecords.SortDescriptions.Clear();
                    ListaRecords.SortDescriptions.Add(new SortDescription("Megnevezes", ListSortDirection.Ascending));
                    break;
                case 1:
                    ListaRecords.SortDescriptions.Clear();
                    ListaRecords.SortDescriptions.Add(new SortDescription("KexFejKod", ListSortDirection.Ascending));
                    break;
                case 2:
                    ListaRecords.SortDescriptions.Clear();
                    ListaRecords.SortDescriptions.Add(new SortDescription("Sablonnev", ListSortDirection.Ascending));
                    break;
            }
        }
        /// <summary>
        /// Reloads the collection for m_Ev and m_DoktipKod, re-sorts it and then picks the current
        /// item. A null aktrec selects the first row. Otherwise the first row in sorted order with
        /// the same KexFejId is selected. For example, a record with KexFejId 17 that no longer
        /// falls within the chosen year or type is not found, so the first row is selected instead.
        /// </summary>
        private void LoadDataToGrid(EditableKexfejRecord aktrec)
        {
            // The collection is cleared in place rather than replaced, so existing bindings to the
            // view stay valid.
            m_Listak.Clear();
            List<Bexfej> DokiList;
            if (m_DoktipKod == 0)
            {
                DokiList = dbclient.GetAllBexfej((int)m_Ev);
            }
            else
            {
                DokiList = dbclient.GetAllBexfej((int)m_Ev, m_DoktipKod);
            }
            foreach (Bexfej doki in DokiList)
            {
                EditableKexfejRecord newrec = new EditableKexfejRecord(dbclient, doki);
                m_Listak.Add(newrec);
            }
            // For the same collection this returns the same view each time. The assignment
            // therefore mainly re-raises the three notifications in the setter.
            ListaRecords = CollectionViewSource.GetDefaultView(m_Listak);
            SetOrder();
            ListaRecords.Refresh();
            if (aktrec == null) ListaRecords.MoveCurrentToFirst();
            else
            {
                bool found = false;
                // Enumerating the view, not m_Listak, means the search walks the rows in their
                // sorted order.
                foreach (EditableKexfejRecord actidoszakrecord in ListaRecords)
                {
                    if (actidoszakrecord.KexFejId == aktrec.KexFejId)
                    {
                        ListaRecords.MoveCurrentTo(actidoszakrecord);
                        found = true;
                        break;
                    }
                }
                if (!found) ListaRecords.MoveCurrentToFirst();
            }
        }
        #endregion
        #region "Control events"
        /// <summary>
        /// A type change reloads with no record to keep, so the first row becomes current.
        /// </summary>
        private void doktipCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDataToGrid(null);
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDataToGrid(null);
        }

        /// <summary>
        /// Prepares a new record that carries the current year, the current type and the present
        /// time as its version. UjKexfej tells KexfejPopup_Closed to append the record instead of
        /// refreshing. The Closed handler is attached before ShowDialog, which blocks until the
        /// popup closes.
        /// </summary>
        private void UjButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKexfejRecord aktrec;
            aktrec = new EditableKexfejRecord(dbclient);
            aktrec.UjKexfej = true;
            aktrec.Ev = m_Ev;
            aktrec.Verzio = System.DateTime.Now;
            aktrec.DoktipAzon = m_DoktipKod;
            kexfejpopup detailsWindow = new kexfejpopup(dbclient, aktrec);
            detailsWindow.Owner = Window.GetWindow(this);
            detailsWindow.WindowTitle = "Új lista";
            detailsWindow.Ev = m_Ev;

            detailsWindow.Closed += KexfejPopup_Closed;
            detailsWindow.ShowDialog();
        }

        /// <summary>
        /// Export only starts when at least one record is marked; the actual work runs in
        /// ListaExportPopup_Closed once the format popup is accepted.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            ListaExportPopup detailsWindow;

            if (m_Listak.Cast<EditableKexfejRecord>().Where(k => k.Kijelolt == true).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen lista sem kijelölve az exportáláshoz!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            detailsWindow = new ListaExportPopup();
            detailsWindow.Owner = Window.GetWindow(this);
            detailsWindow.WindowTitle = "Export forátum kiválasztása";

            detailsWindow.Closed += ListaExportPopup_Closed;
            detailsWindow.ShowDialog();
        }
        /// <summary>
        /// For each marked list that qualifies, copies its template into tmppath and adds a Bexfej
        /// table node to params.xml. That node holds every column of the header row and a nested
        /// Bexsor table with every column of its rows. The columns are read from the store
        /// metadata. Everything in tmppath is then zipped to a file the user chooses. With Belso
        /// false, lists whose NemPublikus is not 0 are skipped.
        /// </summary>
        private void ListaExportPopup_Closed(object sender, EventArgs e)
        {
            ListaExportPopup senderWindow = sender as ListaExportPopup;
            if (senderWindow != null)
            {
                // Unsubscribing keeps this control from staying referenced by the closed popup.
                senderWindow.Closed -= ListaExportPopup_Closed;
                if (senderWindow.DialogResult == true)
                {
                    bool belso = senderWindow.Belso;
                    using (BerKozosEntities kozosctx = new BerKozosEntities(prgvar.KozosEFConnectionString))
                    {

                        var objcontext = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)kozosctx).ObjectContext;
                        // The version is the latest Verzio across all loaded lists, not only the
                        // marked ones. The set cannot be empty here, since export requires at
                        // least one marked record.
                        DateTime verzio = System.Convert.ToDateTime(m_Listak.Cast<EditableKexfejRecord>().Select(l => l.Verzio).Max());
                        bool result = true;
                        Mouse.OverrideCursor = Cursors.Wait;
                        // Emptying the scratch folder first ensures the zip, which takes every
                        // file in tmppath, holds only what this run produced.
                        mproc.ClearFolder(tmppath);

                        //Xml doksi készítése
                        XmlDocument doc = new XmlDocument();

                        XmlNode declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        doc.AppendChild(declaration);

                        XmlNode rootNode = doc.CreateElement("ber_excel_param");
                        XmlAttribute attr1 = doc.CreateAttribute("displ");
                        attr1.Value = "Bér.NET excel lista paraméterek";
                        rootNode.Attributes.Append(attr1);

                        XmlAttribute attr2 = doc.CreateAttribute("ver");
                        rootNode.Attributes.Append(attr2);
                        // Two-digit year, month, day, then hour and minute. The hour uses the
                        // 12-hour hh specifier, so afternoon times lose their AM/PM distinction.
                        attr2.Value = verzio.ToString("yy.MM.dd hh.mm");
                        doc.AppendChild(rootNode);
                        foreach (EditableKexfejRecord actrec in m_Listak)
                        {
                            if (actrec.Kijelolt)
                            {
                                if (belso || actrec.NemPublikus == 0)
                                {
                                    // The compound & always evaluates xltsaveas, but once any copy
                                    // fails, result stays false. Later lists then still get their
                                    // template copied, yet their table nodes are no longer added,
                                    // and the final message reports failure.
                                    if ((result &= exceltools.xltsaveas(tpath + actrec.Sablonnev, tmppath + actrec.Sablonnev)))
                                    {
                                        //listafejek export init

                                        XmlNode listaNode = doc.CreateElement("table");
                                        XmlAttribute attr3 = doc.CreateAttribute("name");
                                        attr3.Value = "Bexfej";
                                        listaNode.Attributes.Append(attr3);
                                        // Store-space entity types are used. Single throws unless
                                        // exactly one is named Bexfej, and the exception is not
                                        // caught here.
                                        ReadOnlyCollection<GlobalItem> items = ((EntityConnection)(objcontext.Connection)).GetMetadataWorkspace().GetItems(DataSpace.SSpace);//Store Schema Definition Language (SSDL)
                                        IEnumerable<EntityType> entites = items.Where(s => s.BuiltInTypeKind == BuiltInTypeKind.EntityType).Select(s => s as EntityType);

                                        EntityType model = entites.Where(m => m.Name == "Bexfej").Single();
                                        string selstr = string.Empty;
                                        // Builds the select list from the entity's properties and
                                        // drops the trailing comma. For properties kexfejid and
                                        // megnev the result is "c.kexfejid,c.megnev".
                                        foreach (EdmProperty prop in model.Properties)
                                        {
                                            selstr += "c." + ((EdmMember)prop).Name + ",";
                                        }
                                        selstr = selstr.Substring(0, selstr.Length - 1);

                                        // Entity SQL with a bound @id parameter; the only text
                                        // concatenated into the query comes from metadata property
                                        // names.
                                        var x = new ObjectQuery<System.Data.Common.DbDataRecord>("SELECT " + selstr + " FROM Bexfejs as c WHERE c.kexfejid=@id", objcontext);
                                        x.Parameters.Add(new ObjectParameter("id", actrec.KexFejId));
                                        // Each returned row becomes a fields element, with one f
                                        // child per column. The n attribute holds the column name
                                        // and the text holds Convert.ToString of the value, so
                                        // null values become empty text.
                                        foreach (var k in x)
                                        {
                                            XmlNode fejrecNode = doc.CreateElement("fields");
                                            listaNode.AppendChild(fejrecNode);
                                            for (int c = 0; c < k.FieldCount; c++)
                                            {
                                                string fieldname = k.GetName(c);
                                                string fieldvalue = Convert.ToString(k.GetValue(c));
                                                // exc_verzio is overwritten with the export version
                                                // in 24-hour yyyy-MM-dd HH:mm form, which differs
                                                // from the format of the root ver attribute.
                                                if (fieldname == "exc_verzio") fieldvalue = verzio.ToString("yyyy-MM-dd HH:mm");

                                                XmlNode fieldNode = doc.CreateElement("f");
                                                XmlAttribute attr9 = doc.CreateAttribute("n");
                                                attr9.Value = fieldname;
                                                fieldNode.Attributes.Append(attr9);
                                                fieldNode.InnerText = fieldvalue;
                                                fejrecNode.AppendChild(fieldNode);
                                            }
                                        }

                                        // The Bexsor table is nested inside the Bexfej table node
                                        // after its fields elements, giving ber_excel_param >
                                        // table[Bexfej] > fields..., table[Bexsor] > fields...
                                        XmlNode sorNode = doc.CreateElement("table");
                                        XmlAttribute attr4 = doc.CreateAttribute("name");
                                        string strattr4 = "Bexsor";
                                        attr4.Value = strattr4;
                                        sorNode.Attributes.Append(attr4);
                                        //bexsor mező


                                        listaNode.AppendChild(sorNode);
                                        // listaNode is attached before the Bexsor rows are filled.
                                        // Those rows are appended to sorNode, which is already in
                                        // the tree, so they still end up in the saved document.
                                        rootNode.AppendChild(listaNode);

                                        //soroknak paraméterek
                                        EntityType model2 = entites.Where(m => m.Name == "Bexsor").Single();
                                        string selstr2 = string.Empty;
                                        foreach (EdmProperty prop in model2.Properties)
                                        {
                                            selstr2 += "c." + ((EdmMember)prop).Name + ",";
                                        }
                                        selstr2 = selstr2.Substring(0, selstr2.Length - 1);

                                        var y = new ObjectQuery<System.Data.Common.DbDataRecord>("SELECT " + selstr2 + " FROM Bexsors  as c WHERE c.kexfejid=@id", objcontext);
                                        y.Parameters.Add(new ObjectParameter("id", actrec.KexFejId));
                                        foreach (var sor in y)
                                        {
                                            XmlNode sorrecNode = doc.CreateElement("fields");
                                            sorNode.AppendChild(sorrecNode);
                                            for (int d = 0; d < sor.FieldCount; d++)
                                            {
                                                string fieldname = sor.GetName(d);

                                                string fieldvalue = Convert.ToString(sor.GetValue(d));

                                                XmlNode fieldNode = doc.CreateElement("f");
                                                XmlAttribute attr9 = doc.CreateAttribute("n");
                                                attr9.Value = fieldname;
                                                fieldNode.Attributes.Append(attr9);
                                                fieldNode.InnerText = fieldvalue;
                                                sorrecNode.AppendChild(fieldNode);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The XML is saved even when no list qualified, in which case it holds
                        // only the declaration and the empty root.
                        doc.Save(tmppath + "params.xml");
                        // The wait cursor is reset before the save dialog so the user gets a
                        // normal pointer while choosing the file.
                        Mouse.OverrideCursor = null;
                        SaveFileDialog dlg = new SaveFileDialog();
                        // The internal export is named by year. The other export is named by the
                        // current time, again with a 12-hour hh.
                        if (belso)
                        {
                            dlg.FileName = "berexcelexport" + m_Ev.ToString() + ".zip";
                        }
                        else
                        {
                            dlg.FileName = "berexcelexport" + System.DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".zip";

                        }
                        dlg.DefaultExt = ".zip";
                        dlg.Filter = "zip fájlok (.zip)|*.zip";
                        dlg.InitialDirectory = System.IO.Path.GetDirectoryName(tpath);
                        bool? resu = dlg.ShowDialog();
                        if (resu == true)
                        {

                            // Password is set before any file is added, so every entry is stored
                            // with prgvar.ZipPass protection.
                            using (ZipFile zip = new ZipFile())
                            {
                                zip.Password = prgvar.ZipPass;
                                // This takes every file left in the scratch folder: the copied
                                // templates and params.xml.
                                string[] files = Directory.GetFiles(tmppath);
                                foreach (string file in files)
                                {
                                    ZipEntry entry = zip.AddFile(file, ".");
                                }
                                // Save to storage
                                zip.Save(dlg.FileName);
                            }
                        }
                        else
                        {
                            // Cancelling the save dialog ends quietly: no message is shown and the
                            // generated files stay in tmppath until the next ClearFolder.
                            return;
                        }
                        // The message reflects only the template copies tracked in result. Zip and
                        // XML errors are not caught here.
                        if (!result)
                        {
                            MessageBox.Show("Sikertelen exportálás!");
                        }
                        else
                        {
                            MessageBox.Show("Sikeres exportálás!");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On an accepted dialog, a new record is wrapped again from the popup's Record and
        /// appended, then made current. Adding it to the ObservableCollection updates the view
        /// automatically. An edited record was changed in place, so Refresh only reapplies the
        /// sort.
        /// </summary>
        private void KexfejPopup_Closed(object sender, EventArgs e)
        {
            kexfejpopup senderWindow = sender as kexfejpopup;
            if (senderWindow != null)
            {
                senderWindow.Closed -= KexfejPopup_Closed;
                if (senderWindow.DialogResult.HasValue && senderWindow.DialogResult.Value)
                {
                    if (senderWindow.KexfejRecord.UjKexfej)
                    {
                        EditableKexfejRecord newrec = new EditableKexfejRecord(dbclient, senderWindow.KexfejRecord.Record);
                        m_Listak.Add(newrec);
                        ListaRecords.MoveCurrentTo(newrec);
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("ListaRecords"));
                            this.PropertyChanged(this, new PropertyChangedEventArgs("VanLista"));
                        }
                    }
                    else
                    {
                        ListaRecords.Refresh();
                    }
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_ListakView.CurrentItem != null)
            {
                // The popup receives the grid's own record object, so edits land directly in the
                // displayed row. UjKexfej false routes the Closed handler to its refresh branch.
                kexfejpopup detailsWindow = new kexfejpopup(dbclient, (EditableKexfejRecord)m_ListakView.CurrentItem);
                detailsWindow.Owner = Window.GetWindow(this);
                detailsWindow.WindowTitle = "Lista módosítás";
                detailsWindow.KexfejRecord.UjKexfej = false;

                detailsWindow.Closed += KexfejPopup_Closed;
                detailsWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Asks for confirmation and then calls BexfejMuv with operation 2 for the current record.
        /// The row is removed from the collection only when that call succeeds. On failure the
        /// record stays and the returned error text is shown.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_ListakView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableKexfejRecord current = (EditableKexfejRecord)m_ListakView.CurrentItem;
                    string errstring = string.Empty;
                    if (!dbclient.BexfejMuv(current.Record, 2, ref errstring))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errstring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        m_Listak.Remove(current);
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("ListaRecords"));
                            this.PropertyChanged(this, new PropertyChangedEventArgs("VanLista"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If a window named ListaParameterWindow is already open, it is activated instead of
        /// opening a second one. The name is set on the new window so this lookup can find it
        /// later.
        /// </summary>
        private void ParameterButton_Click(object sender, RoutedEventArgs e)
        {
            if (!Vanilyenablak("ListaParameterWindow"))
            {
                if (m_ListakView.CurrentItem != null)
                {
                    EditableKexfejRecord aktkexfej = (EditableKexfejRecord)m_ListakView.CurrentItem;
                    ListaParameterWindow detailsWindow = new ListaParameterWindow(dbclient, aktkexfej);
                    detailsWindow.WindowTitle = "Lista paraméterek módosítása -" + aktkexfej.Megnevezes;
                    detailsWindow.Name = "ListaParameterWindow";
                    detailsWindow.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Searches the application's open windows by Name, activates the first match and reports
        /// whether one was found.
        /// </summary>
        private bool Vanilyenablak(string name)
        {
            foreach (Window wnd in Application.Current.Windows)
            {
                if (wnd.Name == name)
                {
                    wnd.Activate();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Re-sorts only; text already in the search box is not searched again under the new mode.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }
        /// <summary>
        /// The current record is captured before the reload so LoadDataToGrid can reselect it by
        /// KexFejId. With no current item, null is passed and the first row is selected.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKexfejRecord current = (EditableKexfejRecord)m_ListakView.CurrentItem;
            LoadDataToGrid(current);
        }

        /// <summary>
        /// Selects the first row, in sorted order, whose field for the current mode starts with the
        /// typed text, ignoring case. For example, the text "ab" matches "Abc" because "ABC" cut to
        /// two characters is "AB". It does not match "A", because the cut "A" differs from "AB".
        /// Empty text changes nothing.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string akttext = (sender as TextBox).Text;
            if (akttext != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableKexfejRecord actrekord in ListaRecords)
                        {
                            if (actrekord.Megnevezes.Substring(0, Math.Min(akttext.Length, actrekord.Megnevezes.Length)).ToUpper() == akttext.ToUpper())
                            {
                                ListaRecords.MoveCurrentTo(actrekord);
                                ListakDataGrid.ScrollIntoView(ListakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableKexfejRecord actrekord in ListaRecords)
                        {
                            if (actrekord.KexFejKod.Substring(0, Math.Min(akttext.Length, actrekord.KexFejKod.Length)).ToUpper() == akttext.ToUpper())
                            {
                                ListaRecords.MoveCurrentTo(actrekord);
                                ListakDataGrid.ScrollIntoView(ListakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        foreach (EditableKexfejRecord actrekord in ListaRecords)
                        {
                            if (actrekord.Sablonnev.Substring(0, Math.Min(akttext.Length, actrekord.Sablonnev.Length)).ToUpper() == akttext.ToUpper())
                            {
                                ListaRecords.MoveCurrentTo(actrekord);
                                ListakDataGrid.ScrollIntoView(ListakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Marks every record in the view; no filter is set on the view in this code, so that
        /// covers all loaded records.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableKexfejRecord actrekord in ListaRecords)
            {
                actrekord.Kijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableKexfejRecord actrekord in ListaRecords)
            {
                actrekord.Kijelolt = false;
            }
        }

        /// <summary>
        /// Remembers the current record in m_aktKexfej for AthelyezWind_Closed and opens the type
        /// picker preset to that record's own type.
        /// </summary>
        private void AthelyezButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_ListakView.CurrentItem != null)
            {
                m_aktKexfej = (EditableKexfejRecord)ListaRecords.CurrentItem;
                ListatipusValasztPopup detailsWindow= new ListatipusValasztPopup(dbclient, m_aktKexfej.DoktipAzon);
                detailsWindow.Owner = Window.GetWindow(this);
                detailsWindow.WindowTitle = "Lista áthelyezése másik lista típus alá" ;
                detailsWindow.Closed += AthelyezWind_Closed;
                detailsWindow.ShowDialog();
           }
        }
        /// <summary>
        /// Acts only when the user confirms a type different from the record's current one. The new
        /// type is written to the record, which is then saved with operation 1. On success,
        /// DoktipKod is switched to the new type through the property, so the change is announced.
        /// </summary>
        private void AthelyezWind_Closed(object sender, EventArgs e)
        {
            ListatipusValasztPopup senderWindow = sender as ListatipusValasztPopup;
            if (senderWindow != null)
            {
                senderWindow.Closed -= AthelyezWind_Closed;
                if (senderWindow.DialogResult.HasValue && senderWindow.DialogResult.Value)
                {
                    if (senderWindow.DoktipAzon != m_aktKexfej.DoktipAzon)
                    {
                        m_aktKexfej.DoktipAzon = senderWindow.DoktipAzon;
                        string errstring = string.Empty;
                        if (dbclient.BexfejMuv(m_aktKexfej.Record, 1, ref errstring))
                        {
                            MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK,
                                MessageBoxImage.Information);
                            DoktipKod = m_aktKexfej.DoktipAzon;
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errstring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the current list's template from the template folder into mproc.TemplatePath()
        /// under the same file name, and reports the outcome in a message box.
        /// </summary>
        private void ExcelMasolButton_Click(object sender, RoutedEventArgs e)
        {
            string dest = mproc.TemplatePath();
            if (ListaRecords.CurrentItem != null)
            {
                EditableKexfejRecord aktfej =(EditableKexfejRecord)ListaRecords.CurrentItem;
                //lista template
                if (exceltools.xltsaveas(tpath + aktfej.Sablonnev, dest + aktfej.Sablonnev))
                {
                    MessageBox.Show("A másolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Hiba történt template fájl másolása közben!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// With nothing marked, only the current record is checked, and a missing template is
        /// reported in a message box. With marked records, and after confirmation, every marked
        /// list is checked inside a cancellable progress dialog, and a missing template is recorded
        /// as a HibaTipus 2 entry. The findings are shown in a non-modal ListaHibaUzWind.
        /// </summary>
        private void EllenorizButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Listak.Cast<EditableKexfejRecord>().Where(k => k.Kijelolt == true).Count() == 0)
            {
                if ((EditableKexfejRecord)m_ListakView.CurrentItem != null)
                {
                    EditableKexfejRecord current = (EditableKexfejRecord)m_ListakView.CurrentItem;
                    if (File.Exists(tpath + current.Sablonnev))
                    {
                        List<ListaHiba> masterlist = new List<ListaHiba>();
                        List<KodTablaClass> sheetlist = new List<KodTablaClass>();
                        sheetlist = exceltools.GetDefinedWorksheetNames(tpath + current.Sablonnev);
                        ListaEllenoriz(current, ref masterlist);
                        if (masterlist.Count == 0)
                        {
                            MessageBox.Show("A program nem talált hibát a " + current.Megnevezes + " lista paraméterezésében.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            ListaHibaUzWind actwind = new ListaHibaUzWind(masterlist);
                            actwind.Owner = Window.GetWindow(this);
                            actwind.Height = 400;
                            actwind.KellListaNev = false;
                            actwind.WindowTitle = "Hibák a " + current.Megnevezes + " lista paraméterezésében";
                            actwind.Show();
                        }
                    }
                    else
                    {
                        MessageBox.Show("A sablon nem található a parameterezok könyvtárban!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
            else
            {
                if (MessageBox.Show("Vannak kijelölt listák, ez esetben a program ellenőrzi az összes kijelölt listát, ami hosszadalmas folyamat lehet. Ha csak az aktuális listát szeretné ellenőrizni, szüntesse meg a kijelöléseket. Indulhat az összes kijelölt lista ellenőrzése?",
                    "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    List<ListaHiba> m_Uzenetek = new List<ListaHiba>();

                    // The lambda reports each list's Megnevezes as progress. When
                    // ReportWithCancellationCheck returns true it stops, result.Cancelled is then
                    // set, and the findings collected so far are discarded.
                    ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Lista paraméterek ellenőrzése...", (bw, we) =>
                    {
                        foreach (EditableKexfejRecord actrec in m_Listak)
                        {
                            if (actrec.Kijelolt)
                            {
                                if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, actrec.Megnevezes)) { return; }
                                if (File.Exists(tpath + actrec.Sablonnev))
                                {
                                    List<KodTablaClass> sheetlist = new List<KodTablaClass>();
                                    sheetlist = exceltools.GetDefinedWorksheetNames(tpath + actrec.Sablonnev);
                                    ListaEllenoriz(actrec, ref m_Uzenetek);
                                }
                                else
                                {
                                    m_Uzenetek.Add(new ListaHiba { Megnevezes = actrec.Megnevezes, HibaTipus = 2, HibaLeiras = "A listához tartozó sablon nem található a paraméterezok könyvtárban: " + tpath + actrec.Sablonnev });
                                }
                            }
                        }
                    }, ProgressDialogSettings.WithSubLabelAndCancel);
                    if (result.Cancelled)
                    {
                        MessageBox.Show("A listák ellenőrzése félbeszakadt.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    if (m_Uzenetek.Count == 0)
                    {
                        MessageBox.Show("A program nem talált hibát a kijelölt listák paraméterezésében.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {

                        ListaHibaUzWind actwind = new ListaHibaUzWind(m_Uzenetek);
                        actwind.Owner = Window.GetWindow(this);
                        actwind.KellListaNev = true;
                        actwind.Height = 400;
                        actwind.WindowTitle = "Hibák a kijelölt listák paraméterezésében";
                        actwind.Show();
                    }

                }
            }
        }

        /// <summary>
        /// For each worksheet of the template, compares its defined names with the Bexsor rows that
        /// have the same munkafuzet_id. Example: the sheet defines A and B while the rows hold A
        /// and C. B is then missing from the parameters (HibaTipus 1) and C is missing from the
        /// template (HibaTipus 2). Rows whose munkafuzet_id matches no worksheet are never
        /// examined. Any exception adds one HibaTipus 1 entry with its message and ends the check
        /// for that list, keeping earlier entries.
        /// </summary>
        private void ListaEllenoriz(EditableKexfejRecord listafej, ref List<ListaHiba> hibalist)
        {
            try
            {
                List<KodTablaClass> sheetlist = exceltools.GetDefinedWorksheetNames(tpath + listafej.Sablonnev);
                List <Bexsor> listarangelist = dbclient.GetAllBexsor(listafej.KexFejId);
                List<KodTablaClass> munkafuzetek = exceltools.GetDefinedWorksheetNames(tpath + listafej.Sablonnev);
                foreach (KodTablaClass mi in munkafuzetek)
                {
                    List<string> range_list = exceltools.GetDefinedNames(tpath + listafej.Sablonnev, (short)mi.Kod);

                    foreach (string rn in range_list)
                    {
                        // munkafuzet_id is nullable; rows where it is null never match a worksheet
                        // code.
                        if (listarangelist.Cast<Bexsor>().Where(b => b.range_name == rn && b.munkafuzet_id == (int?)mi.Kod).Count() == 0)
                        {
                            hibalist.Add(new ListaHiba
                            {
                                Megnevezes = listafej.Megnevezes,
                                HibaTipus = 1,
                                HibaLeiras = "A " + mi.Nev + " munkafüzet " + rn + " nevű range még nincs hozzáadva a lista paraméterekhez"
                            });
                        }
                    }

                    foreach (Bexsor actsor in listarangelist)
                    {
                        if (actsor.munkafuzet_id == (int?)mi.Kod)
                        {
                            if (!string.IsNullOrWhiteSpace(actsor.range_name))
                            {
                                if (range_list.Where(r => r == actsor.range_name).Count() == 0)
                                {
                                    hibalist.Add(new ListaHiba
                                    {
                                        Megnevezes = listafej.Megnevezes,
                                        HibaTipus = 2,
                                        HibaLeiras = "A " + mi.Nev + " munkafüzet " + actsor.range_name + " nevű range szerepel a paraméterezésben, de nincs ilyen az excel templateben"
                                    });
                                }

                                // A row with a range name also needs a formula unless its
                                // range_type is 3 or 5.
                                if ((string.IsNullOrWhiteSpace(actsor.range_keplet) &&
                                     (actsor.range_type != 3 && actsor.range_type != 5)))
                                {
                                    hibalist.Add(new ListaHiba
                                    {
                                        Megnevezes = listafej.Megnevezes,
                                        HibaTipus = 1,
                                        HibaLeiras = "A " + mi.Nev + " munkafüzet " + actsor.range_name + " nevű rangehez nincs képlet megadva"
                                    });
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception r)
            {
                hibalist.Add(new ListaHiba
                {
                    Megnevezes = listafej.Megnevezes,
                    HibaTipus = 1,
                    HibaLeiras = r.Message
                });

            }
        }

        /// <summary>
        /// The version popup opens only when at least one record is marked; the update itself
        /// happens in VerzioPopup_Closed.
        /// </summary>
        private void VerzioButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Listak.Cast<EditableKexfejRecord>().Where(k => k.Kijelolt == true).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen lista sem kijelölve !", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            VerzioPopup detailsWindow = new VerzioPopup();
            detailsWindow.Owner = Window.GetWindow(this);
            detailsWindow.WindowTitle = "Verzió beállítás";
            detailsWindow.Closed += VerzioPopup_Closed;
            detailsWindow.ShowDialog();
        }

        /// <summary>
        /// Sets the chosen Verzio on each marked record and saves it with operation 1. At the first
        /// failed save it shows the error and stops. Records saved before that keep the new
        /// version, the failing record keeps it in memory only, and later records are left
        /// untouched.
        /// </summary>
        private void VerzioPopup_Closed(object sender, EventArgs e)
        {
            VerzioPopup senderWindow = sender as VerzioPopup;
            if (senderWindow != null)
            {
                senderWindow.Closed -= VerzioPopup_Closed;
                if (senderWindow.DialogResult.HasValue && senderWindow.DialogResult.Value)
                {
                    foreach (EditableKexfejRecord item in m_Listak)
                    {
                        if (item.Kijelolt)
                        {
                            item.Verzio = senderWindow.Verzio;
                            string errstring = string.Empty;
                            if (!dbclient.BexfejMuv(item.Record, 1, ref errstring))
                            {
                                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errstring,
                                    "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                break;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Reads the form fields of a user-chosen PDF through TPDFReport and lists them as
        /// "Kod:Nev" lines in a non-modal HibauzWindow. If the PDF has no form fields, it shows an
        /// information message instead.
        /// </summary>
        private void TesztButton_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Pdf Files (*.pdf)|*.pdf;";
            bool? resu = dlg.ShowDialog();
            if (resu == true)
            {
                string pdfdllpath = strproc.PdfDllPath();
                TPDFReport pdfreport = new TPDFReport(pdfdllpath, false);
                List<KodTablaStringClass> ffieldlist = pdfreport.GetFormFields(dlg.FileName);
                if (ffieldlist.Count == 0)
                {
                    MessageBox.Show("Nem találtam form mezőt", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    HibauzWindow actwind = new HibauzWindow();
                    actwind.Hibauzenetek = new List<string>();
                    foreach(KodTablaStringClass aktszov in ffieldlist)
                    {
                        actwind.Hibauzenetek.Add(aktszov.Kod+":"+aktszov.Nev);
                    }
                    actwind.Show();

                }
            }
        }

        /// <summary>
        /// Passes a user-chosen PDF and a fixed text to PdfSzovegIrUtolag; the result is not
        /// reported to the user.
        /// </summary>
        private void Teszt2Button_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Pdf Files (*.pdf)|*.pdf;";
            bool? resu = dlg.ShowDialog();
            if (resu == true)
            {
                string pdfdllpath = strproc.PdfDllPath();
                TPDFReport pdfreport = new TPDFReport(pdfdllpath, false);
                pdfreport.PdfSzovegIrUtolag(dlg.FileName, "Teszt cég");

            }
        }

        #endregion


    }
}
