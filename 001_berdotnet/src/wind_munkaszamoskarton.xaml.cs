/*
 * A WPF user control that collects the parameters for a "Munkaszámos lista" and produces it. The
 * constructor restores the current user's saved parameters into Par, and the XAML binds to this
 * control as its DataContext. The buttons open popups that fill in the jogcím, munkaszám,
 * organisational unit or employee selections. Some of these are kept in Par and some in cached
 * collections on this control. ListaButton_Click checks those selections and saves Par back under
 * the same list code. For the Excel format it then queries the rows and hands them to
 * ExcelListaIr, which lays out a table with one column per selected munkaszám plus a total column.
 */
using System;
using alteto;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Rectangle = System.Windows.Shapes.Rectangle;
using MessageBox = System.Windows.MessageBox;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Threading;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_munkaszamoskarton.xaml
    /// </summary>
    public partial class wind_munkaszamoskarton : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field of Par. The constructor assigns it directly, so no PropertyChanged is
        /// raised for the initial parameter set.
        /// </summary>
        private EditableListaParameter m_Par;
        /// <summary>
        /// List code used both to load the saved parameters in the constructor and to save them as
        /// listakod in ListaButton_Click.
        /// </summary>
        private static int m_ListaKod = 685;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Paraméter tulajdonság. Ez kapja meg és adja vissza a lista előállításához megadott paraméter értékeket.
        /// </summary>
        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                if (m_Par == value) return;
                m_Par = value;
                // The DataContext is this control, so this notification lets the bindings re-read
                // every field after Par is replaced.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        /// <summary>
        /// Count of validation errors currently reported by the bound controls. Tarolhat is true
        /// only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Employee codes picked in the employee popup. They are handed back to that popup when it
        /// reopens and are passed to GetMunkaszamosKartonAdat whatever the filter type.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();
        /// <summary>
        /// Cached units with their selection marks. The field stays null until the unit popup is
        /// first opened, and ListaButton_Click treats null as no unit selected.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        /// <summary>
        /// Cached munkaszám records loaded on the first popup opening. Their Kijelolt marks carry
        /// over between openings.
        /// </summary>
        private ObservableCollection<EditableMunkszRecord> m_Munkaszams = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_munkaszamoskarton(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;

            // Starts from a default parameter set. Saved XML for this list code and the current
            // user replaces it when a record exists.
            ListaParameter p = new ListaParameter();
            Berlistapar lpar = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (lpar != null)
            {
                p = dbclient.BerListaParamXmlbol(lpar.param);
            }
            // Set after loading in both cases, so a saved Formatum value is never restored.
            p.Formatum = 1;
            m_Par = new EditableListaParameter(m_ListaKod, p);

            this.DataContext = this; 
            
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added increments and any other action decrements. Once every reported error is
            // removed again, the counter returns to zero.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            // Tarolhat has neither setter nor backing field, so this notification is the only way
            // its bindings learn that it changed.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        private void JogcimKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<EditableJogcimRecord> kivalJC = new ObservableCollection<EditableJogcimRecord>();
            ObservableCollection<EditableJogcimRecord> nemKivalJC = new ObservableCollection<EditableJogcimRecord>();
            // Both lists are fetched fresh on every click, using the year and the jogcím codes
            // currently held in Par.
            List<Jogcim> lkival = dbclient.GetKivalJogcims(m_Par.Ev, m_Par.KivalJogcimek);
            List<Jogcim> lnemkival = dbclient.GetNemKivalJogcims(m_Par.Ev, m_Par.KivalJogcimek);

            foreach (Jogcim r in lkival)
            {
                EditableJogcimRecord rec = new EditableJogcimRecord(dbclient, r);
                nemKivalJC.Add(rec);
            }

            foreach (Jogcim r in lnemkival)
            {
                EditableJogcimRecord rec = new EditableJogcimRecord(dbclient, r);
                kivalJC.Add(rec);
            }

            JogcimToltPopup jt = new JogcimToltPopup(kivalJC, nemKivalJC);
            jt.KellAlkmodHozzarendelt = false;
            jt.WindowTitle = "Listán megjelenítendő jogcímek";
            // The handler is attached before ShowDialog, which blocks until the popup closes, so
            // Par is already updated when this click handler returns.
            jt.Closed += Jogcimkijel_Closed;
            jt.ShowDialog();
        }

        private void Jogcimkijel_Closed(object sender, EventArgs e)
        {
            JogcimToltPopup jt = sender as JogcimToltPopup;
            if (jt != null)
            {
                // Detaching avoids keeping the popup alive through this control's handler.
                jt.Closed -= Jogcimkijel_Closed;
                // DialogResult is bool?, so a null result is handled like false and the previous
                // selection is kept.
                if (jt.DialogResult == true)
                {
                    // The selection is replaced rather than merged: it is rebuilt in the order of
                    // the popup's KivJogcimRecords.
                    m_Par.KivalJogcimek.Clear();
                    foreach (EditableJogcimRecord rec in jt.KivJogcimRecords)
                    {
                        m_Par.KivalJogcimek.Add(rec.JogcimKod);
                    }
                }
            }
        }

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the two listed filter types open a popup. Any other DolgozoSzures value makes
            // the button do nothing.
            switch (m_Par.DolgozoSzures)
            {
                case (short)DolgozoSzuresTipus.szervezet:
                    if (m_Szervs == null) // Egyszer töltjük be
                    {
                        SzervBetolt();
                    }
                    // There is no Closed handler here. The popup works on the cached m_Szervs
                    // records, and ListaButton_Click and the writers read their SzervKijelolt
                    // marks directly.
                    SzervKijelPopup skp = new SzervKijelPopup(m_Szervs);
                    skp.WindowTitle = "Szervezeti egységek kijelölése";
                    skp.ShowDialog();
                    break;
                case (short)DolgozoSzuresTipus.dolgozo:
                    DolgozoKijelolPopup dp = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                    // Owner ties the popup to the window that hosts this control.
                    dp.Owner = Window.GetWindow(this);
                    dp.WindowTitle = "Dolgozók kijelölése";
                    dp.Closed += dolgkijel_Closed;
                    dp.ShowDialog();
                    break;
            }
        }

        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup pop = sender as DolgozoKijelolPopup;
            if (pop != null)
            {
                // Rebuilt on every close, whatever the DialogResult, from the records whose
                // DolgozoHozzarendelt flag is set.
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord rec in pop.DolgozoRecords)
                {
                    if (rec.DolgozoHozzarendelt) KijeloltDolgkodok.Add(rec.DolgKod);
                }
            }
        }

        private void SzervBetolt()
        {
            // Every unit starts unmarked; the unit selection is not restored from Par.
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            List<Szerv> szervs = dbclient.GetAllSzerv();
            foreach (Szerv sz in szervs)
            {
                m_Szervs.Add(new MarkableSzervRecord(sz, false));
            }
        }

        private void MunkaszamKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Munkaszams == null) // Egyszer töltjük be
            {
                MunkaszamBetolt();
            }
            // The popup receives the cached collection, so marks set on the records stay there
            // even when the popup is cancelled.
            MunkaszamKijelPopup mtp = new MunkaszamKijelPopup(m_Munkaszams);
            mtp.WindowTitle = "Munkaszámok kijelölése";
            mtp.Closed += MunkaszamKijel_Closed;
            mtp.ShowDialog();

        }

        private void MunkaszamKijel_Closed(object sender, EventArgs e)
        {
            MunkaszamKijelPopup mtp = sender as MunkaszamKijelPopup;
            if (mtp != null)
            {
                mtp.Closed -= MunkaszamKijel_Closed;
                // Only a true result copies the marks into Par; otherwise Par.KivalMunkaszamok
                // keeps its earlier content.
                if (mtp.DialogResult == true)
                {
                    // Rebuilt in the order of the cached collection. That order decides the column
                    // order of the Excel table.
                    m_Par.KivalMunkaszamok.Clear();
                    foreach (EditableMunkszRecord rec in mtp.MunkaszamKijelRecords)
                    {
                        if (rec.Kijelolt)
                        {
                            m_Par.KivalMunkaszamok.Add(rec.Munkaszam);
                        }

                    }
                }
            }
        }

        private void MunkaszamBetolt()
        {
            m_Munkaszams = new ObservableCollection<EditableMunkszRecord>();
            List<Munksz> muns = dbclient.GetAllMunksz();
            foreach (Munksz m in muns)
            {
                EditableMunkszRecord rec = new EditableMunkszRecord(dbclient, m);
                // Marks the munkaszám codes already in Par, so a restored selection shows on the
                // first opening. Later openings reuse these records without re-checking Par.
                if (Par.KivalMunkaszamok.Contains(m.munkaszam))
                {
                    rec.Kijelolt = true;
                }
                m_Munkaszams.Add(rec);
            }
        }

        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            Berlistapar bp;
            // The checks run in order, and the first one that fails shows its message and returns
            // before anything is saved.
            if (!Par.Datumtol.HasValue)
            {
                MessageBox.Show("Nincs megadva a listázás kezdő dátuma.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (!Par.Datumig.HasValue)
            {
                MessageBox.Show("Nincs megadva a listázás befejező dátuma.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // With the employee filter, at least one employee code must have been chosen.
            if ((int?)Par.DolgozoSzures == (int)DolgozoSzuresTipus.dolgozo && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if ((int?)Par.DolgozoSzures == (int)DolgozoSzuresTipus.szervezet)
            {
                int n = 0;
                // A null cache means the unit popup was never opened, which counts as zero
                // selected units.
                if (m_Szervs != null)
                {
                    n = m_Szervs.Where(sz => sz.SzervKijelolt).Count();
                }
                if (n == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            if (m_Par.KivalJogcimek.Count == 0)
            {
                MessageBox.Show("Nincs kijelölve egyetlen jogcím sem! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (m_Par.KivalMunkaszamok.Count == 0)
            {
                MessageBox.Show("Nincs kijelölve egyetlen munkaszám sem! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Parameters are saved only after every check passes, and before any file name is
            // asked for. Cancelling the file dialog therefore still keeps them.
            bp = new Berlistapar();
            bp.listakod = m_ListaKod;
            bp.listaazon = string.Empty;
            bp.accnev = prgvar.Aktuseradat.accnev;
            bp.param = dbclient.BerListaParamXmlbe(m_Par.Record, bp.listakod);
            // The second argument is 1 when a record with this code, an empty listaazon and the
            // current user already exists, and 0 otherwise.
            if (dbclient.BerListaParamExists(bp.listakod, bp.listaazon, bp.accnev)) dbclient.BerListaParamMuv(bp, 1); else dbclient.BerListaParamMuv(bp, 0);

            string filenev;
            if (Par.Formatum == (int)ListaFormatumTipus.Pdf)
            {
                // The default name is the company list directory, a fixed prefix and today's date
                // as yyyyMMdd. ListaNevBeker lets the user change it.
                filenev = prgvar.ListaDirCeg + "Munkaszámos lista_" +
                DateTime.Today.ToString("yyyyMMdd") + ".pdf";

                ListaNevBeker lnb = new ListaNevBeker(filenev);
                lnb.Owner = Window.GetWindow(this);
                lnb.WindowTitle = "Munkaszámos lista";
                var res = lnb.ShowDialog();

                if (res == true)
                {
                    // Megjelenit from the dialog decides whether PdfListaIr opens the file or only
                    // reports success.
                    bool lathat = lnb.Megjelenit;
                    filenev = lnb.FileNev;
                    PdfListaIr(filenev, lathat);
                }
            }
            else
            {
                // Stays empty unless filtering by unit. It then holds the SzervKod of each marked
                // unit.
                List<int> szervkodok=new List<int>();
                if ((int?)m_Par.DolgozoSzures == (int)DolgozoSzuresTipus.szervezet)
                {
                    szervkodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
                }
                bool fajl_nyitas = true;
                List<MunkaszamosKartonAdat> listaadatok = dbclient.GetMunkaszamosKartonAdat(m_Par.Record, szervkodok, KijeloltDolgkodok);
                // With breakdown 1 the summed data is read from the first record only; an empty
                // list also counts as no data.
                if (Par.MunkaszamKartonBontas == 0 && listaadatok.Count == 0 ||
                    (Par.MunkaszamKartonBontas == 1 && (listaadatok.Count == 0 || listaadatok.First().MunkaszamBontas.Count==0)))
                {
                    MessageBox.Show("Nincs a feltételeknek megfelelő adat", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    fajl_nyitas = false;
                }

                // With no data, the save dialog is never shown and the method ends without writing
                // anything.
                if (fajl_nyitas)
                {
                    filenev = prgvar.ListaDirCeg + "Munkaszámos lista_" +
                    DateTime.Today.ToString("yyyyMMdd") + ".xlsx";
                    Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                    sfd.InitialDirectory = prgvar.ListaDirCeg;
                    sfd.Title = "Adja meg a létrehozandó fájl nevét";
                    sfd.FileName = filenev;
                    sfd.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";
                    // SaveFileDialog.ShowDialog returns bool?, and only true goes on to write the
                    // file.
                    var res = sfd.ShowDialog();
                    if (res == true)
                    {
                        filenev = sfd.FileName;
                        string errormess = string.Empty;
                        // ExcelListaIr reports failure through its return value and puts the
                        // exception text into errormess.
                        if (!ExcelListaIr(filenev, listaadatok, ref errormess))
                        {
                            MessageBox.Show("Hiba történt az excel fájl létrehozása közben:" + System.Environment.NewLine +
                                errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        // Starting a file path opens the finished workbook in the application
                        // associated with .xlsx.
                        System.Diagnostics.Process.Start(filenev);
                    }

                }
            }
        }

        /// <summary>
        /// Builds the same unit code list and runs the same data query as the Excel branch.
        /// Depending on Megjelenit, it then either opens FileNev through prgvar.PdfView or shows a
        /// success message.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf doc = new BerPdf(FileNev, dbclient);
            string mess = string.Empty;
            bool siker = true;
            List<int> szervkodok = new List<int>();
            if ((int?)m_Par.DolgozoSzures == (int)DolgozoSzuresTipus.szervezet)
            {
                szervkodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
            }
            List<MunkaszamosKartonAdat> listaadatok = dbclient.GetMunkaszamosKartonAdat(m_Par.Record, szervkodok, KijeloltDolgkodok);
            if (siker)
            {
                if (Megjelenit)
                {
                    prgvar.PdfView(FileNev, false);
                }
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + mess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes listaadatok into an .xlsx file through BerCsvcreate. Rows 1 to 4 hold the header,
        /// row 6 the column titles, and the data starts at row 7. Columns 1 and 2 are jogcím code
        /// and name, then one column per selected munkaszám, and the last column is the row total.
        /// Any exception is caught, its full text goes into errormess, and false is returned.
        /// </summary>
        private bool ExcelListaIr(string FileNev, List<MunkaszamosKartonAdat> listaadatok, ref string errormess)
        {
            bool siker = true;
            errormess = string.Empty;
            try
            {
                string cegnev = string.Empty;
                Bceg ceg = dbclient.GetBcegAdatForList();
                if (ceg != null)
                {
                    cegnev = ceg.ceg_nev;
                }

                BerCsvcreate writer = new BerCsvcreate("", prgvar.XlsPass);
                writer.FileName = FileNev;

                MyExcelCella bold = new MyExcelCella();
                bold.FontBold = true;

                // No property is set on this cell format, so the cells it is applied to keep
                // default font settings.
                MyExcelCella tablabold = new MyExcelCella();

                Color hatterszin = System.Drawing.Color.FromArgb(204, 204, 255);

                // Two columns for jogcím code and name, one per selected munkaszám, and one for
                // the total. For example, 4 munkaszám codes give width 7: munkaszám columns 3 to 6
                // and the total in 7.
                int tablaszeles = Par.KivalMunkaszamok.Count()+2+1;

                // Rows 1 to 3 are each merged across the whole table width, centred and bold:
                // company name, title, and the date range as yyyy.MM.dd-yyyy.MM.dd.
                writer.CellaOsszevon(1, 1, 1, tablaszeles);
                writer.CellaIr(1, 1, cegnev);
                writer.CellaIgazit(1, 1, (int)BerCsvcreate.HorizontalAlignment.xlHAlignCenter);
                writer.CellaFont(1, 1, bold);

                writer.CellaOsszevon(2, 2, 1, tablaszeles);
                writer.CellaIr(2, 1, "Munkaszámos lista");
                writer.CellaIgazit(2, 1, (int)BerCsvcreate.HorizontalAlignment.xlHAlignCenter);
                writer.CellaFont(2, 1, bold);

                writer.CellaOsszevon(3, 3, 1, tablaszeles);
                writer.CellaIr(3, 1, Par.Datumtol.Value.ToString("yyyy.MM.dd") + "-" + Par.Datumig.Value.ToString("yyyy.MM.dd"));
                writer.CellaIgazit(3, 1, (int)BerCsvcreate.HorizontalAlignment.xlHAlignCenter);
                writer.CellaFont(3, 1, bold);

                // Starts from the name of the chosen filter type. For the unit filter, each marked
                // unit adds ":" and its name, separated by ", ". With units A and B this gives
                // name + ":A, :B". String += treats a null start as empty.
                string szurofelt = prgvar.DolgozoSzuresek.Where(sz => sz.Kod == Par.DolgozoSzures).Select(sz=>sz.Nev).FirstOrDefault();
                if ((int?)Par.DolgozoSzures == (int)DolgozoSzuresTipus.szervezet)
                {
                    bool elso = true;
                    foreach (MarkableSzervRecord rec in m_Szervs)
                    {
                        if (rec.SzervKijelolt)
                        {
                            if (!elso)
                            {
                                szurofelt += ", ";
                            }
                            szurofelt += ":" + rec.SzervMegnev;
                            elso = false;
                        }
                    }

                }

                writer.CellaOsszevon(4, 4, 1, tablaszeles);
                writer.CellaIr(4, 1, szurofelt);
                writer.CellaIgazit(4, 1, (int)BerCsvcreate.HorizontalAlignment.xlHAlignLeft);
                writer.CellaFont(4, 1, tablabold);

                // Row 5 stays empty. The title row only fills the background of columns 1 and 2,
                // above the jogcím code and name.
                int sor = 6;
                int col = 3;
                writer.CellaHatter(sor, 1, hatterszin);
                writer.CellaHatter(sor, 2, hatterszin);

                // The header follows the order of Par.KivalMunkaszamok. IndexOf below relies on
                // that same order to find each value's column.
                foreach(string munksz in Par.KivalMunkaszamok)
                {
                    writer.CellaIr(sor, col, munksz);
                    writer.CellaFont(sor, col, bold);
                    writer.CellaHatter(sor, col, hatterszin);
                    col++;
                }
                // After the loop, col equals tablaszeles, so the total title lands in the last
                // column.
                writer.CellaIr(sor, col, "Összesen");
                writer.CellaFont(sor, col, bold);
                writer.CellaHatter(sor, col, hatterszin);

                sor++;

                foreach(MunkaszamosKartonAdat rec in listaadatok)
                {
                    // With breakdown 0, each record gets its own name row before its jogcím rows.
                    // Only the last cell of that row gets the fill.
                    if (Par.MunkaszamKartonBontas == 0)
                    {
                        writer.CellaIr(sor, 1, rec.DolgNev);
                        writer.CellaFont(sor, 1, bold);
                        writer.CellaHatter(sor, tablaszeles, hatterszin);
                        sor++;
                    }
                    // Grouping state for one record: the jogcím of the row being filled and the
                    // running sum of that row.
                    string prevjogkod = string.Empty;
                    decimal oszlopertek = 0;

                    foreach (MunkaszamBontasAdat ba in rec.MunkaszamBontas)
                    {
                        // A new row starts whenever the jogcím code differs from the previous
                        // item. Items with the same code only share a row if they are adjacent in
                        // MunkaszamBontas.
                        if (prevjogkod != ba.Jogcimkod)
                        {
                            // Before the new row starts, the finished row gets its total in the
                            // last column and the sum restarts from zero.
                            if (prevjogkod != string.Empty)
                            {
                                writer.CellaIr(sor, tablaszeles, oszlopertek);
                                writer.CellaFont(sor, tablaszeles, bold);
                                writer.CellaIgazit(sor, tablaszeles, (int)BerCsvcreate.HorizontalAlignment.xlHAlignRight);
                                writer.CellaHatter(sor, tablaszeles, hatterszin);
                                writer.CellaFormatum(sor, tablaszeles, "# ### ##0");
                                sor++;
                                oszlopertek = 0;
                            }

                            writer.CellaIr(sor, 1, ba.Jogcimkod);
                            writer.CellaFont(sor, 1, tablabold);
                            writer.CellaHatter(sor, 1, hatterszin);
                            writer.CellaIr(sor, 2, ba.Jogmegnev);
                            writer.CellaFont(sor, 2, tablabold);
                            writer.CellaHatter(sor, 2, hatterszin);
                            prevjogkod = ba.Jogcimkod;
                            // Every munkaszám column and the total column are first filled with 0,
                            // so munkaszám codes without data still show a number.
                            for (int i = 3; i <= tablaszeles; i++)
                            {
                                writer.CellaIr(sor, i, 0m);
                                writer.CellaFont(sor, i, tablabold);
                                writer.CellaIgazit(sor, i, (int)BerCsvcreate.HorizontalAlignment.xlHAlignRight);
                                writer.CellaFormatum(sor, i, "# ### ##0");
                            }
                        }
                        // Column is the position in the selection plus 3. For example, with
                        // selection [A, B, C], munkaszám B has index 1 and goes to column 4.
                        int oszlop = Par.KivalMunkaszamok.IndexOf(ba.Munkaszam)+3;
                        writer.CellaIr(sor, oszlop, ba.Ertek);
                        oszlopertek += ba.Ertek;
                    }
                    // Writes the total of the record's last jogcím row. If a record has no
                    // breakdown items, this still writes 0 in the last column of the current row.
                    writer.CellaIr(sor, tablaszeles, oszlopertek);
                    writer.CellaFont(sor, tablaszeles, bold);
                    writer.CellaIgazit(sor, tablaszeles, (int)BerCsvcreate.HorizontalAlignment.xlHAlignRight);
                    writer.CellaHatter(sor, tablaszeles, hatterszin);
                    writer.CellaFormatum(sor, tablaszeles, "# ### ##0");

                    // State is reset so the next record starts a fresh jogcím group on a new row.
                    prevjogkod = string.Empty;
                    sor++;
                    oszlopertek = 0;
                }


                // Each column from 1 to tablaszeles, including the total, is auto-fitted after all
                // the data is written.
                for (int i=1; i <= tablaszeles;i++)
                {
                   writer.AutoFitColum(i);
                }

                writer.SaveasXlsx();
            }
            catch(Exception ex)
            {
                errormess = ex.ToString();
                siker = false;
            }
            return siker;
        }


    }
}
