/*
 * Shows the Felh_Bexfej header records of one period value (m_Ev) in a sortable, searchable grid
 * and runs the actions on them: new, modify, list, copy, parameter editing, delete, zip import,
 * zip export and a check against the Excel template. LoadDataToGrid fetches the rows through
 * dbclient, wraps each in an EditableKexfejRecord inside m_Listak, publishes the collection's
 * default view as ListaRecords, sorts it by m_Sorrend and restores the current row. The button
 * handlers act on the view's CurrentItem. The new, modify and copy dialogs trigger a reload only
 * when they close with DialogResult true.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Ionic.Zip;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.ComponentModel;
using System.Collections.Generic;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_felhparlista.xaml
    /// </summary>
    public partial class wind_felhparlista : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing collection for the grid. It is created once and then only cleared and refilled,
        /// so GetDefaultView in LoadDataToGrid returns the same view object on every reload.
        /// </summary>
        private ObservableCollection<EditableKexfejRecord> m_Listak;
        /// <summary>
        /// Stays null until the constructor's LoadDataToGrid call. The button handlers dereference
        /// it without a null check.
        /// </summary>
        private ICollectionView m_ListakView = null;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Period value passed to the record query, the import, new records and the copy dialog. It
        /// starts from prgvar.Aktidoszak_id.
        /// </summary>
        private short m_Ev;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_felhparlista(berdataprovider DBClient)
        {
            InitializeComponent();
            // Makes this control the binding source for its own XAML, so ListaRecords, Ev,
            // Sorrend, Keresett and KeresSzoveg are bound directly.
            DataContext = this;
            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;
            m_Listak = new ObservableCollection<EditableKexfejRecord>();
            // Must come after dbclient, m_Ev and m_Listak are assigned, because LoadDataToGrid
            // uses all three.
            LoadDataToGrid(null);
        }

        public ICollectionView ListaRecords
        {
            get { return m_ListakView; }
            // Raises change notifications for ListaRecords, VanLista and Athelyezhet together, so
            // bound elements re-read their values whenever the view is reassigned.
            set 
            { 
                m_ListakView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ListaRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanLista"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Athelyezhet"));
                }
            }
        }

        /// <summary>
        /// True only when m_Listak holds at least one record. It is false for both a null and an
        /// empty collection.
        /// </summary>
        public bool VanLista
        {
            get
            {
                if (m_Listak == null)
                    return false;
                else
                    return (m_Listak.Count > 0);
            }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get { return prgvar.idoszakok; }
        }

        public short Ev
        {
            get { return m_Ev; }
            // Setting Ev only notifies bindings. The grid is reloaded by
            // comboBoxidoszak_SelectionChanged, not here.
            set
            {
                m_Ev = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }

        private string tmppath;

        private short m_Sorrend = 0;
        public short Sorrend
        {
            get { return m_Sorrend; }
            // Also notifies KeresSzoveg because that text is computed from m_Sorrend. Sorting is
            // not reapplied here; sorrendCombo_SelectionChanged does that.
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }


        /// <summary>
        /// Static list shared by all instances. The Kod values 0, 1 and 2 must match the cases in
        /// SetOrder, KeresSzoveg and KeresTextBox_TextChanged.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass(){Kod=0,Nev="Név"},
            new KodTablaClass(){Kod=1,Nev="Kód"},
            new KodTablaClass(){Kod=2,Nev="Sablon fájl"}
        };
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        private string m_Keresett = string.Empty;
        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }


        public string KeresSzoveg
        {
            // Returns the prompt for the search box that matches the current sort field. Any
            // m_Sorrend outside 0–2 gives an empty string.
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

        /// <summary>
        /// Replaces the view's sort with a single ascending sort on the chosen property. For
        /// example, m_Sorrend 1 sorts by KexFejKod. Any other value leaves the existing sort
        /// untouched.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    ListaRecords.SortDescriptions.Clear();
                    ListaRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("Megnevezes", System.ComponentModel.ListSortDirection.Ascending));
                    break;
                case 1:
                    ListaRecords.SortDescriptions.Clear();
                    ListaRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("KexFejKod", System.ComponentModel.ListSortDirection.Ascending));
                    break;
                case 2:
                    ListaRecords.SortDescriptions.Clear();
                    ListaRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("Sablonnev", System.ComponentModel.ListSortDirection.Ascending));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the whole list from the database, so every EditableKexfejRecord is a new object
        /// after the call. A passed-in aktrec is therefore never itself in the list, and its row is
        /// found again by KexFejId. A null aktrec, or an id that is no longer present (deleted, or
        /// belonging to another period), selects the first row.
        /// </summary>
        private void LoadDataToGrid(EditableKexfejRecord aktrec)
        {
            m_Listak.Clear();
            List<Felh_Bexfej> adatok=dbclient.GetAllFej_Bexfej(m_Ev);
            foreach (var item in adatok)
            {
                EditableKexfejRecord uj = new EditableKexfejRecord(dbclient, item);
                m_Listak.Add(uj);
            }
            // Assigning through the property raises the change notifications even when the
            // returned view is the same object as before.
            ListaRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Listak);
            // The sort is applied before Refresh and before the current row is chosen, so
            // MoveCurrentToFirst picks the first row in sorted order.
            SetOrder();
            ListaRecords.Refresh();
            if (aktrec == null)
                ListaRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                // Enumerates the view, not m_Listak, so the search runs in the displayed order.
                foreach (EditableKexfejRecord listrec in ListaRecords)
                {
                    if (listrec.KexFejId == aktrec.KexFejId)
                    {
                        ListaRecords.MoveCurrentTo(listrec);
                        volt = true;
                        break;
                    }
                }
                if (!volt)
                    ListaRecords.MoveCurrentToFirst();
            }
            
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads for the current m_Ev and selects the first row, because the previous
            // selection belongs to the old period.
            LoadDataToGrid(null);
        }

        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the listing dialog modally for the selected record. Nothing is reloaded
            // afterwards.
            if (m_ListakView.CurrentItem != null)
            {
                EditableKexfejRecord rec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                FelhListaListazPopup kexfejPopup = new FelhListaListazPopup(dbclient, rec,m_Ev);
                kexfejPopup.Owner = Application.Current.MainWindow;
                kexfejPopup.WindowTitle = "Listázás";
                kexfejPopup.ShowDialog();
            }
        }

        /// <summary>
        /// Passes the selected record's SablonEleresiUt to the import, or an empty string when no
        /// row is selected. On failure FelhExcelparamimport returns false and fills ret with the
        /// message to show. On success the grid reloads and keeps the previous selection by
        /// KexFejId. Cancelling the dialog, or choosing a file that no longer exists, does nothing.
        /// </summary>
        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Title = "Listaparaméter állomány kiválasztása";
            ofd.Filter = "Zip fájl (*.zip)|*.zip";
            EditableKexfejRecord aktrec = null;
            
            string aktpath = string.Empty;
            if (m_ListakView.CurrentItem != null)
            {
                aktrec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                aktpath = aktrec.SablonEleresiUt;
            }

            string ret = string.Empty;
            if (ofd.ShowDialog() == true)
            {
                string inipath = ofd.FileName;
                if (System.IO.File.Exists(inipath))
                {
                    if (!dbclient.FelhExcelparamimport(inipath, m_Ev,aktpath, ref ret))
                    {
                        MessageBox.Show("Hiba történt importálás közben!" + Environment.NewLine + ret, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        LoadDataToGrid(aktrec);
                    }
                }
            }

        }

        private void UjButton_Click(object sender, RoutedEventArgs e)
        {
            // Prefills the new record with UjKexfej true, the current m_Ev, the current time as
            // Verzio, DoktipAzon 0 and FelhasznaloiLista 1 before the editor opens.
            EditableKexfejRecord aktrec = new EditableKexfejRecord(dbclient);
            aktrec.UjKexfej = true;
            aktrec.Ev = m_Ev;
            aktrec.Verzio = DateTime.Now;
            aktrec.DoktipAzon = 0;
            aktrec.FelhasznaloiLista = 1;
            FelhKexfejPopup kekpopup = new FelhKexfejPopup(dbclient, aktrec);
            kekpopup.Owner = Window.GetWindow(this);
            kekpopup.WindowTitle = "Új lista";
            kekpopup.Ev = m_Ev;
            // The handler is attached before ShowDialog, which blocks until the window closes. The
            // handler detaches itself.
            kekpopup.Closed += KexfejPopup_Closed;
            kekpopup.ShowDialog();
        }

        /// <summary>
        /// Shared by the new and modify dialogs. It reloads only on a true DialogResult and
        /// reselects the popup's record by KexFejId, so a saved new record becomes the current row
        /// if the reload returns it.
        /// </summary>
        void KexfejPopup_Closed(object sender, EventArgs e)
        {
            FelhKexfejPopup popup = sender as FelhKexfejPopup;
            if (popup != null)
            {
                popup.Closed -= KexfejPopup_Closed;
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    LoadDataToGrid(popup.KexfejRecord);
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_ListakView.CurrentItem != null)
            {
                EditableKexfejRecord rec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                FelhKexfejPopup kekpopup = new FelhKexfejPopup(dbclient, rec);
                kekpopup.Owner = Window.GetWindow(this);
                kekpopup.WindowTitle = "Lista módosítás";
                // Marks the popup's record as existing before the editor opens, so the dialog
                // treats it as a modification.
                kekpopup.KexfejRecord.UjKexfej = false;
                kekpopup.Closed += KexfejPopup_Closed;
                kekpopup.ShowDialog();
            }
        }
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_ListakView.CurrentItem != null)
            {
                // The delete happens only after OK in the confirmation box. Cancel leaves
                // everything unchanged.
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableKexfejRecord rec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                    string ret = string.Empty;
                    // Copies the wrapped record's fields into a fresh Felh_Bexfej, which is then
                    // passed to Felh_BexfejMuv with operation code 2.
                    Felh_Bexfej bexrec = new Felh_Bexfej()
                    {
                        doktip = rec.Record.doktip,
                        exc_ev = rec.Record.exc_ev,
                        exc_sablonnev = rec.Record.exc_sablonnev,
                        exc_verzio = rec.Record.exc_verzio,
                        kexfejid = rec.Record.kexfejid,
                        kexfejkod = rec.Record.kexfejkod,
                        kexfej_param = rec.Record.kexfej_param,
                        megnevezes = rec.Record.megnevezes
                    };
                    if (!dbclient.Felh_BexfejMuv(bexrec, 2, ref ret))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + ret, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Removes the row locally instead of reloading. The observable collection
                        // updates the view, and VanLista is re-announced so bindings see whether
                        // the list became empty.
                        m_Listak.Remove(rec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("ListaRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanLista"));
                        }
                    }
                }
            }

        }

        private void ParameterButton_Click(object sender, RoutedEventArgs e)
        {
            // Vanilyenablak activates an already open window with this Name and returns true. In
            // that case no second parameter window is opened, even when a row is selected.
            if (!Vanilyenablak("Felh_ListaParameterWindow"))
            {
                if (m_ListakView.CurrentItem != null)
                {
                    EditableKexfejRecord rec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                    Felh_ListaParameterWindow kab = new Felh_ListaParameterWindow(dbclient, rec);
                    kab.WindowTitle = "Lista paraméterek módosítása -" + rec.Megnevezes;
                    // Setting this Name is what lets Vanilyenablak find the window on a later
                    // click.
                    kab.Name = "Felh_ListaParameterWindow";
                    kab.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Export: copies the selected template into a temporary folder and writes felhparams.xml
        /// there. The XML holds the Felh_Bexfej row and its Felh_Bexsor rows, with every column
        /// read from the model metadata. The folder's files are then zipped to a user-chosen file.
        /// ok becomes false on a cancelled save dialog or on any exception, and exactly one of the
        /// two final messages is shown.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            bool ok = true;
            try
            {
                if (m_ListakView.CurrentItem != null)
                {
                    tmppath = mproc.ListaExportTmpPath();
                    EditableKexfejRecord rec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                    mproc.ClearFolder(tmppath);
                    // Paths are joined by plain concatenation, so tmppath needs a trailing
                    // separator for the template copy to land inside the folder.
                    File.Copy(rec.SablonNevEleresiUttal, tmppath + rec.Sablonnev);
                    using (BerKozosEntities _entity = new BerKozosEntities(prgvar.KozosEFConnectionString))
                    {
                        DateTime now = DateTime.Now;
                        //Entity objektum létrehozása
                        var objectContext = ((IObjectContextAdapter)_entity).ObjectContext;

                        // A wait cursor is shown while the queries run and the XML is built. It is
                        // cleared before the save dialog opens.
                        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                        XmlDocument myXmlFile = new XmlDocument();
                        XmlNode xmldecl;
                        xmldecl = myXmlFile.CreateXmlDeclaration("1.0", "UTF-8", null);
                        myXmlFile.AppendChild(xmldecl);
                        
                        XmlNode rootnode = myXmlFile.CreateElement("ber_felh_lista_param");
                        // The root carries a display text attribute and a ver attribute stamped
                        // with the export time.
                        XmlAttribute rootnodeDispl = myXmlFile.CreateAttribute("displ");
                        rootnodeDispl.Value = "Bér.NET felhasználói lista paraméterek";
                        rootnode.Attributes.Append(rootnodeDispl);
                        XmlAttribute rootnodeVer = myXmlFile.CreateAttribute("ver");
                        rootnode.Attributes.Append(rootnodeVer);
                        rootnodeVer.Value = now.ToString("yy.MM.dd hh.mm");
                        myXmlFile.AppendChild(rootnode);


                        XmlNode tabNode = myXmlFile.CreateElement("table");
                        XmlAttribute tabNameAttribute = myXmlFile.CreateAttribute("name");
                        tabNameAttribute.Value = "Felh_Bexfej";
                        tabNode.Attributes.Append(tabNameAttribute);

                        var metadata = ((EntityConnection)objectContext.Connection).GetMetadataWorkspace();

                        // Collects the storage-model entity types so the column lists match the
                        // database tables rather than any code classes.
                        var tables = metadata.GetItems(DataSpace.SSpace).Where(s => s.BuiltInTypeKind == BuiltInTypeKind.EntityType).Select(s => s as EntityType);

                        // Single throws if the table is missing from the metadata. The catch block
                        // then reports the error.
                        var table = tables.Where(m => "Felh_Bexfej" == m.Name).Single();
                        string fieldlist = string.Empty;
                        // Builds the select list from every property. For example, the properties
                        // kexfejid and megnevezes give "c.kexfejid,c.megnevezes," and the trailing
                        // comma is then cut off.
                        foreach (var prop in table.Properties)
                        {
                            fieldlist += "c." + prop.Name + ",";
                        }
                        fieldlist = fieldlist.Substring(0, fieldlist.Length - 1);
                        // Entity SQL query filtered by the @id parameter, which is bound to the
                        // selected record's KexFejId.
                        var q_fej = new ObjectQuery<DbDataRecord>("SELECT " + fieldlist + " FROM Felh_Bexfej as c WHERE c.kexfejid=@id", objectContext);
                        q_fej.Parameters.Add(new ObjectParameter("id", rec.KexFejId));
                        foreach (var rec_fej in q_fej)
                        {
                            XmlNode fieldsNode = myXmlFile.CreateElement("fields");
                            tabNode.AppendChild(fieldsNode);

                            // Each row becomes a fields element with one f element per column. The
                            // f element holds the column name in attribute n and the value,
                            // converted with Convert.ToString, as its text.
                            for (int i = 0; i < rec_fej.FieldCount; i++)
                            {
                                string name = rec_fej.GetName(i);
                                string value = Convert.ToString(rec_fej.GetValue(i));
                                // exc_verzio is not exported with its stored value; it gets the
                                // export time in "yyyy-MM-dd HH:mm" format.
                                if (name == "exc_verzio")
                                    value = now.ToString("yyyy-MM-dd HH:mm");
                                XmlNode node = myXmlFile.CreateElement("f");
                                XmlAttribute nameAttribute = myXmlFile.CreateAttribute("n");
                                nameAttribute.Value = name;
                                node.Attributes.Append(nameAttribute);
                                node.InnerText = value;
                                fieldsNode.AppendChild(node);
                            }
                        }
                        XmlNode tabNodesor = myXmlFile.CreateElement("table");
                        XmlAttribute tabNameAttributesor = myXmlFile.CreateAttribute("name");
                        string tbname = "Felh_Bexsor";
                        tabNameAttributesor.Value = tbname;
                        tabNodesor.Attributes.Append(tabNameAttributesor);
                        // The Felh_Bexsor table element is nested inside the Felh_Bexfej table
                        // element, after its fields elements, and the header table is then placed
                        // under the root.
                        tabNode.AppendChild(tabNodesor);
                        rootnode.AppendChild(tabNode);

                        // Reuses the metadata list already fetched, and builds the select list for
                        // Felh_Bexsor the same way as for the header.
                        var tablesor = tables.Where(m => tbname == m.Name).Single();
                        fieldlist = string.Empty;
                        foreach (var prop in tablesor.Properties)
                        {
                            fieldlist += "c." + prop.Name + ",";
                        }
                        fieldlist = fieldlist.Substring(0, fieldlist.Length - 1);
                        var q_sor = new ObjectQuery<DbDataRecord>("SELECT " + fieldlist + " FROM Felh_Bexsor  as c WHERE c.kexfejid=@id", objectContext);
                        q_sor.Parameters.Add(new ObjectParameter("id", rec.KexFejId));
                        // Row values are written unchanged. Unlike the header, no column is
                        // overridden.
                        foreach (var rec_sor in q_sor)
                        {
                            XmlNode fieldsNode = myXmlFile.CreateElement("fields");
                            tabNodesor.AppendChild(fieldsNode);

                            for (int i = 0; i < rec_sor.FieldCount; i++)
                            {
                                string name = rec_sor.GetName(i);
                                string value = Convert.ToString(rec_sor.GetValue(i));

                                XmlNode node = myXmlFile.CreateElement("f");
                                XmlAttribute nameAttribute = myXmlFile.CreateAttribute("n");
                                nameAttribute.Value = name;
                                node.Attributes.Append(nameAttribute);
                                node.InnerText = value;
                                fieldsNode.AppendChild(node);
                            }
                        }
                        // Saved next to the template copy, so the zip below contains both files.
                        myXmlFile.Save(tmppath + "felhparams.xml");

                        System.Windows.Input.Mouse.OverrideCursor = null;

                        Microsoft.Win32.SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                        saveFileDialog1.FileName = "berfelhlistaexport_" + now.ToString("yyyyMMdd") + ".zip";
                        saveFileDialog1.DefaultExt = ".zip";
                        saveFileDialog1.Filter = "zip fájlok (.zip)|*.zip";
                        // The save dialog starts in the selected record's template directory.
                        saveFileDialog1.InitialDirectory = rec.SablonEleresiUt;

                        if (saveFileDialog1.ShowDialog() == true)
                        {
                            //Kimentjük a filepath-ba
                            using (ZipFile zip = new ZipFile())
                            {
                                // Adds every file currently in the temporary folder to the
                                // archive, which is then written to the chosen file name.
                                string[] filePaths = Directory.GetFiles(tmppath);
                                foreach (string filePath in filePaths)
                                {
                                    ZipEntry en = zip.AddFile(filePath, ".");
                                }
                                zip.Save(saveFileDialog1.FileName);
                            }
                        }
                        else
                        {
                            // A cancelled save dialog counts as an unsuccessful export.
                            ok = false;
                        }
                    }
                }
                // Empties and removes the temporary folder whether or not the user saved the zip.
                mproc.ClearFolder(tmppath);
                Directory.Delete(tmppath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hiba történt a lista exportálása közben!" + Environment.NewLine + ex.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                ok = false;
            }
            if (!ok)
            {
                MessageBox.Show("Sikertelen exportálás!");
            }
            else
            {
                MessageBox.Show("Sikeres exportálás!");
            }
        }


        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reapplies the sort for the current m_Sorrend value.
            SetOrder();
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads from the database and keeps the current row by KexFejId. A null current item
            // falls back to the first row.
            EditableKexfejRecord allrec = (EditableKexfejRecord)m_ListakView.CurrentItem;
            LoadDataToGrid(allrec);
        }


        /// <summary>
        /// Jumps to the first row in view order whose field, chosen by m_Sorrend, starts with the
        /// typed text, ignoring case. For example, "ab" matches "Abc" because the compared prefix
        /// "Abc".Substring(0, 2) uppercases to "AB". "abcd" does not match "Abc", because only
        /// "Abc" is compared. An empty text does nothing.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresendo = (sender as TextBox).Text;
            if (keresendo != "")
            {
                switch (m_Sorrend)
                {
                    case 0: //név
                        foreach (EditableKexfejRecord info in ListaRecords)
                        {
                            if (info.Megnevezes.Substring(0, Math.Min(keresendo.Length, info.Megnevezes.Length)).ToUpper() == keresendo.ToUpper())
                            {
                                ListaRecords.MoveCurrentTo(info);
                                // Scrolls the grid to its SelectedItem after the view's current
                                // item has moved.
                                ListakDataGrid.ScrollIntoView(ListakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1: //kod
                        foreach (EditableKexfejRecord info in ListaRecords)
                        {
                            if (info.KexFejKod.Substring(0, Math.Min(keresendo.Length, info.KexFejKod.Length)).ToUpper() == keresendo.ToUpper())
                            {
                                ListaRecords.MoveCurrentTo(info);
                                ListakDataGrid.ScrollIntoView(ListakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;

                    case 2: //fájlnév
                        foreach (EditableKexfejRecord info in ListaRecords)
                        {
                            if (info.Sablonnev.Substring(0, Math.Min(keresendo.Length, info.Sablonnev.Length)).ToUpper() == keresendo.ToUpper())
                            {
                                ListaRecords.MoveCurrentTo(info);
                                ListakDataGrid.ScrollIntoView(ListakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        private void EllenorizButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks the template only when its file exists under the path resolved by
            // strproc.Teljesutvonal; otherwise it shows an error. When errors are found they
            // appear in a non-modal window, so the grid stays usable while it is open.
            if ((EditableKexfejRecord)m_ListakView.CurrentItem != null)
            {
                EditableKexfejRecord rec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                string sablonpath = strproc.Teljesutvonal(rec.SablonEleresiUt);
                if (System.IO.File.Exists(sablonpath + rec.Sablonnev))
                {
                    List<ListaHiba> hibalist = new List<ListaHiba>();
                    List<KodTablaClass> munkafuzetnevek = new List<KodTablaClass>();
                    munkafuzetnevek = exceltools.GetDefinedWorksheetNames(sablonpath + rec.Sablonnev);
                    ListaEllenoriz(rec, ref hibalist);
                    if (hibalist.Count == 0)
                    {
                        MessageBox.Show("A program nem talált hibát a " + rec.Megnevezes + " lista paraméterezésében.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        ListaHibaUzWind hibaablak = new ListaHibaUzWind(hibalist);
                        hibaablak.Owner = Window.GetWindow(this);
                        hibaablak.Height = 400;
                        hibaablak.KellListaNev = false;
                        hibaablak.WindowTitle = "Hibák a " + rec.Megnevezes + " lista paraméterezésében";
                        hibaablak.Show();
                    }
                }
                else
                {
                    MessageBox.Show("A sablon nem található a megadott könyvtárban!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Compares the template's defined names with the stored Felh_Bexsor parameters, sheet by
        /// sheet, and refills hibalist. Sheets are matched through munkafuzet_id == Kod. Parameters
        /// whose munkafuzet_id matches no sheet of the template are never checked.
        /// </summary>
        private void ListaEllenoriz(EditableKexfejRecord listafej, ref List<ListaHiba> hibalist)
        {
            string sablonpath = strproc.Teljesutvonal(listafej.SablonEleresiUt);
            hibalist.Clear();
            List<KodTablaClass> munkafuzetnevek = new List<KodTablaClass>();
            munkafuzetnevek = exceltools.GetDefinedWorksheetNames(sablonpath + listafej.Sablonnev);
            // Loads the parameters once and reuses them for every sheet.
            List<Felh_Bexsor> paramlist = dbclient.GetAllFelh_Bexsor(listafej.KexFejId);
            List<KodTablaClass> munkafuzetlist = exceltools.GetDefinedWorksheetNames(sablonpath + listafej.Sablonnev);
            foreach (var munkafuzet in munkafuzetlist)
            {
                List<string> rangenevek = exceltools.GetDefinedNames(sablonpath + listafej.Sablonnev, munkafuzet.Kod.Value);
                foreach (string range in rangenevek)
                {
                    // HibaTipus 1: a name defined on this sheet has no parameter with the same
                    // range_name and munkafuzet_id. The conditional turns Kod into an int?, so a
                    // null Kod only matches a null munkafuzet_id.
                    if (paramlist.Cast<Felh_Bexsor>().Where(b => b.range_name == range && (b.munkafuzet_id == (munkafuzet.Kod.HasValue ? (int?)munkafuzet.Kod.GetValueOrDefault() : null))).Count() == 0)
                        hibalist.Add(new ListaHiba() { Megnevezes = listafej.Megnevezes, HibaTipus = 1, HibaLeiras = "A " + munkafuzet.Nev + " munkafüzet " + range + " nevű range még nincs hozzáadva a lista paraméterekhez" });
                }
                foreach (Felh_Bexsor prec in paramlist)
                {
                    if (prec.munkafuzet_id == (munkafuzet.Kod.HasValue ? (int?)munkafuzet.Kod.GetValueOrDefault() : null))
                    {
                        // Parameters with a blank range_name are skipped by both checks below.
                        if (!string.IsNullOrWhiteSpace(prec.range_name))
                        {
                            // HibaTipus 2: the parameter names a range that the sheet does not
                            // define.
                            if (rangenevek.Where(r => r == prec.range_name).Count() == 0)
                                hibalist.Add(new ListaHiba() { Megnevezes = listafej.Megnevezes, HibaTipus = 2, HibaLeiras = "A " + munkafuzet.Nev + " munkafüzet " + prec.range_name + " nevű range szerepel a paraméterezésben, de nincs ilyen az excel templateben" });
                            // HibaTipus 1: the formula is blank and range_type is not 3.
                            if (string.IsNullOrWhiteSpace(prec.range_keplet) && prec.range_type != 3)
                                hibalist.Add(new ListaHiba() { Megnevezes = listafej.Megnevezes, HibaTipus = 1, HibaLeiras = "A " + munkafuzet.Nev + " munkafüzet " + prec.range_name + " nevű rangehez nincs képlet megadva" });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks all open application windows and activates the first one whose Name matches,
        /// returning true. It returns false when none matches.
        /// </summary>
        private bool Vanilyenablak(string name)
        {
            foreach (Window wind in Application.Current.Windows)
            {
                if (wind.Name == name)
                {
                    wind.Activate();
                    return true;
                }
            }
            return false;
        }

        private void MasolButton_Click(object sender, RoutedEventArgs e)
        {
            // The copy dialog gets the selected record's template path, or an empty string when
            // nothing is selected.
            EditableKexfejRecord aktrec = null;

            string aktpath = string.Empty;
            if (m_ListakView.CurrentItem != null)
            {
                aktrec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                aktpath = aktrec.SablonEleresiUt;
            }

            FelhListaMasol kab = new FelhListaMasol(dbclient, m_Ev, aktpath);
            kab.WindowTitle = "Új lista létrehozása Zalreliaás lista alapján";
            kab.Owner = Window.GetWindow(this);
            kab.Closed += FelhListaMasol_Closed;
            kab.ShowDialog();
        }
        /// <summary>
        /// Detaches itself. On a true DialogResult it reloads with the first row selected, since
        /// the id of the copied list is not read back here.
        /// </summary>
        void FelhListaMasol_Closed(object sender, EventArgs e)
        {
            FelhListaMasol popup = sender as FelhListaMasol;
            if (popup != null)
            {
                popup.Closed -= FelhListaMasol_Closed;
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    LoadDataToGrid(null);
                }
            }
        }

    }
}
