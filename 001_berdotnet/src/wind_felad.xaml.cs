/*
 * Builds payroll-to-accounting posting files from a WPF control. Saved list parameters are loaded
 * per user in the constructor, and the posting type combo is filled for the selected year. The
 * start button saves the parameters, checks the organisational-unit filter and evaluates each
 * posting record's formula through m_KifKiert. It evaluates once for the total and once per work
 * number, storing the results in m_Feladandok. FilebeIr then hands m_Feladandok to one of four
 * writers chosen by Par.FogadoProgram: an XML document, dBase tables filled over OLE DB, or two
 * fixed-width text formats. Writing can happen directly or after a preview dialog closes with a
 * true result.
 */
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
  public partial class wind_felad : System.Windows.Controls.UserControl, INotifyPropertyChanged
  {
    /// <summary>
    /// Posting types shown in the combo; filled only by FeladParamTipusComboTolt, which clears it
    /// first.
    /// </summary>
    private ObservableCollection<EditableFeladParamTipusRecord> m_FeladParamTipusok;
    /// <summary>
    /// Editable list parameters (year, dates, target program, filters, paths); saved under
    /// m_ListaKod and the user's account name.
    /// </summary>
    private EditableListaParameter m_Par;
    /// <summary>
    /// Default collection view over m_FeladParamTipusok; rebuilt on every combo reload and exposed
    /// through FeladParamTipusok.
    /// </summary>
    private ICollectionView m_FeladParamTipusokView = null;
    /// <summary>
    /// Key under which this control's parameters are loaded and saved with GetBerListaParam and
    /// BerListaParamMuv.
    /// </summary>
    private static int m_ListaKod = 698;
    private berdataprovider dbclient = null;
    /// <summary>
    /// Number of validation errors currently reported by bound controls; Tarolhat is true only
    /// while it is zero.
    /// </summary>
    private int m_ErrorCount = 0;
    /// <summary>
    /// Organisational units with their selection marks; null until the selection popup is first
    /// opened, then kept so marks survive between runs.
    /// </summary>
    private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
    /// <summary>
    /// Evaluation context shared with the interpreters registered on m_KifKiert; FeladasAtszamol
    /// sets its dates, filters and Munkaszam before each evaluation.
    /// </summary>
    private BerKifejezesParameter m_BerPar = null;
    private KifejezesKiertekelo m_KifKiert = null;
    /// <summary>
    /// Codes of the marked organisational units passed to m_BerPar; refreshed only when
    /// Par.SzervreSzur is set, otherwise the list from an earlier run stays.
    /// </summary>
    private List<int> kivalszervek = new List<int>();
    /// <summary>
    /// Posting records with their computed values and work-number splits; rebuilt by
    /// FeladasAtszamol and read by every file writer.
    /// </summary>
    private List<EditableFeladParamRecord> m_Feladandok = new List<EditableFeladParamRecord>();

    public wind_felad(berdataprovider DBClient)
    {
      // Builds the UI, binds it to this instance and prepares the formula evaluator with three
      // interpreters sharing m_BerPar. It then loads saved parameters and fills the posting type
      // combo; that fill needs both m_Par and m_FeladParamTipusok, so it must come last.
      this.InitializeComponent();
      this.DataContext = this;
      this.dbclient = DBClient;
      this.m_BerPar = new BerKifejezesParameter(this.dbclient);
      this.m_KifKiert = new KifejezesKiertekelo(true);
      this.m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(this.m_BerPar));
      this.m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(this.m_BerPar));
      this.m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(this.m_BerPar));
      // Aktidoszak_id is used here as a year: the context date becomes 1 January of it, and
      // GlobalisValtozoTolt runs only after this date is set.
      this.m_BerPar.Szamfejtdat = new DateTime(prgvar.Aktidoszak_id, 1, 1);
      this.m_BerPar.GlobalisValtozoTolt();
      ListaParameter Record = new ListaParameter();
      // If no saved parameters exist for this list and user, Record keeps the defaults of a new
      // ListaParameter.
      Berlistapar berlistapar = this.dbclient.GetBerListaParam(wind_felad.m_ListaKod, null, prgvar.Aktuseradat.accnev);
      if (berlistapar != null)
        Record = this.dbclient.BerListaParamXmlbol(berlistapar.param);
      this.m_Par = new EditableListaParameter(wind_felad.m_ListaKod, Record);
      this.m_FeladParamTipusok = new ObservableCollection<EditableFeladParamTipusRecord>();
      this.FeladParamTipusComboTolt();
    }

        /// <summary>
        /// Bound source of the posting type combo; setting it also re-raises VanFeladParamTipus so
        /// controls that depend on having types refresh together.
        /// </summary>
        public ICollectionView FeladParamTipusok
        {
            get
            {
                return this.m_FeladParamTipusokView;
            }
            set
            {
                this.m_FeladParamTipusokView = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameof (FeladParamTipusok)));
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameof (VanFeladParamTipus)));
                }
            }
        }

        /// <summary>
        /// Setter ignores assigning the same instance, so no change notification is raised for it.
        /// </summary>
        public EditableListaParameter Par
        {
            get
            {
                return this.m_Par;
            }
                set
            {
                    if (this.m_Par == value)
                    return;
                    this.m_Par = value;
                    if (this.PropertyChanged == null)
                    return;
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameof (Par)));
            }
        }

        /// <summary>
        /// Handler for validation errors bubbling from bound controls: Added increments the
        /// counter, any other action decrements it, and Tarolhat is re-announced by name so its
        /// bindings re-read it.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                ++this.m_ErrorCount;
            else
                --this.m_ErrorCount;
            if (this.PropertyChanged == null)
                return;
            this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get
            {
                return this.m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// False both before the collection exists and when the database returned no types for the
        /// year.
        /// </summary>
        public bool VanFeladParamTipus
        {
            get
            {
                if (this.m_FeladParamTipusok == null)
                    return false;
                return this.m_FeladParamTipusok.Count > 0;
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
        /// Reloads posting types for Par.Ev and keeps the current Par.FeladParamTipus when that
        /// code is among them, otherwise selects the first. For example, with types 3, 5 and 8 and
        /// a current value of 5, kivalasztottIndex ends at 1 and 5 stays selected; with a current
        /// value of 4, index 0 gives 3. With no types, Par.FeladParamTipus becomes -1 and the
        /// method returns false.
        /// </summary>
        public bool FeladParamTipusComboTolt()
        {
            this.m_FeladParamTipusok.Clear();
            bool vanTipus = false;
            List<FeladParamTipus> paramTipusList = this.dbclient.GetAllFeladParamTipus(this.m_Par.Ev);
            if (paramTipusList != null && paramTipusList.Count > 0)
            {
                int kivalasztottIndex = 0;
                int index = 0;
                foreach (FeladParamTipus feladParamTipus in paramTipusList)
                {
                    this.m_FeladParamTipusok.Add(new EditableFeladParamTipusRecord(this.dbclient, feladParamTipus));
                    if (feladParamTipus.fpt_tip == this.Par.FeladParamTipus)
                        kivalasztottIndex = index;
                    ++index;
                }
                // kivalasztottIndex stays 0 when no type matches, so the first one is selected.
                this.Par.FeladParamTipus = this.m_FeladParamTipusok[kivalasztottIndex].FeladParamTipusKod;
                vanTipus = true;
            }
            else
                this.Par.FeladParamTipus = -1;
            // A fresh default view is assigned to the field directly, so the notifications below
            // are raised by hand.
            this.m_FeladParamTipusokView = CollectionViewSource.GetDefaultView(this.m_FeladParamTipusok);
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(nameof (FeladParamTipusok)));
                this.PropertyChanged(this, new PropertyChangedEventArgs(nameof (VanFeladParamTipus)));
            }
            return vanTipus;
        }

        /// <summary>
        /// Saves the parameters first. It then requires at least one marked unit when filtering by
        /// unit, evaluates all postings and either shows the errors, reports that nothing is to be
        /// posted, opens the preview, or writes the file at once.
        /// </summary>
        private void InditButton_Click(object sender, RoutedEventArgs e)
    {
      // The second argument is 1 when a saved parameter record already exists for this list and
      // user, 0 otherwise.
      this.dbclient.BerListaParamMuv(new Berlistapar()
      {
        listakod = wind_felad.m_ListaKod,
        listaazon = string.Empty,
        accnev = prgvar.Aktuseradat.accnev,
        param = this.dbclient.BerListaParamXmlbe(Par.Record, wind_felad.m_ListaKod)
      }, this.dbclient.BerListaParamExists(wind_felad.m_ListaKod, string.Empty, prgvar.Aktuseradat.accnev) ? 1 : 0);
      if (Par.SzervreSzur)
      {
        int kijeloltSzervekSzama = 0;
        // m_Szervs is still null if the selection popup was never opened, which counts as zero
        // marked units.
        if (this.m_Szervs != null)
          kijeloltSzervekSzama = this.m_Szervs.Where<MarkableSzervRecord>(sz => sz.SzervKijelolt).Count<MarkableSzervRecord>();
        if (kijeloltSzervekSzama == 0)
        {
          System.Windows.MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
          return;
        }
        this.kivalszervek = this.m_Szervs.Where<MarkableSzervRecord>(sz => sz.SzervKijelolt).Select<MarkableSzervRecord, int>(sz => sz.SzervKod).ToList<int>();
      }
      // Asked before the calculation, so the answer is known once the values are ready.
      bool megjelenit = System.Windows.MessageBox.Show("Szeretné megjeleníteni az adatokat a feladás fájl elkészítése előtt?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
      List<string> hibalist = new List<string>();
      // On failure the error window is opened modelessly with the collected messages, and no file
      // is written.
      if (!this.FeladasAtszamol(ref hibalist))
      {
        HibauzWindow hibauzWindow = new HibauzWindow();
        hibauzWindow.Height = 400.0;
        hibauzWindow.WindowTitle = "Hibák a könyvelés fele feladásban";
        hibauzWindow.Hibauzenetek = hibalist;
        hibauzWindow.Owner = System.Windows.Window.GetWindow(this);
        hibauzWindow.Show();
      }
      else if (this.m_Feladandok.Where<EditableFeladParamRecord>(f => f.Ertek >= Decimal.Zero).Count<EditableFeladParamRecord>() == 0)
      {
        System.Windows.MessageBox.Show("Nincs feladandó adat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
      }
      else if (megjelenit)
      {
        string szervLeiras = string.Empty;
        // Builds the unit description for the preview: names of marked units separated by commas
        // for SzervSzures 1, a fixed text for 2, empty for any other value.
        if (this.m_Par.SzervSzures == 1)
        {
          szervLeiras = "Kijelölt szervezeti egység(ek):";
          bool elso = true;
          foreach (MarkableSzervRecord szerv in this.m_Szervs)
          {
            if (szerv.SzervKijelolt)
            {
              if (!elso)
                szervLeiras += ", ";
              szervLeiras += szerv.SzervMegnev;
              elso = false;
            }
          }
        }
        else if (this.m_Par.SzervSzures == 2)
          szervLeiras = "Szervezeti egységhez nem tartozók";
        // The preview gets the same m_Feladandok list; writing waits for its Closed event.
        KonyvelFeladMegnez konyvelFeladMegnez = new KonyvelFeladMegnez(this.dbclient, this.m_Feladandok, this.m_Par.Record, szervLeiras);
        konyvelFeladMegnez.Closed += new EventHandler(this.KonyvelFeladMegnez_Closed);
        konyvelFeladMegnez.ShowDialog();
      }
      else
        this.FilebeIr();
    }

    /// <summary>
    /// Unsubscribes before anything else so the handler runs once per dialog; the file is written
    /// only when DialogResult is true, not when it is false or null.
    /// </summary>
    private void KonyvelFeladMegnez_Closed(object sender, EventArgs e)
    {
      KonyvelFeladMegnez feladMegnez = sender as KonyvelFeladMegnez;
      if (feladMegnez == null)
        return;
      feladMegnez.Closed -= new EventHandler(this.KonyvelFeladMegnez_Closed);
      bool? dialogResult = feladMegnez.DialogResult;
      if(!(dialogResult.GetValueOrDefault() & dialogResult.HasValue))
        return;

            this.FilebeIr();
    }

    /// <summary>
    /// Dispatches on Par.FogadoProgram: 1 writes XML, 2 and 3 write dBase tables into the
    /// configured directory, 4 and 5 write fixed-width text files. Any other value writes nothing.
    /// Each branch reports success or the exception message in a message box.
    /// </summary>
    private void FilebeIr()
    {
      string errormess = string.Empty;
      if (this.m_Par.FogadoProgram == 1)
      {
        // Suggested name: company list directory, "Felad_", a directory-safe form of the company
        // name, today's date as yyyyMMdd and ".xml".
        string alapFajlnev = prgvar.ListaDirCeg + "Felad_" + strproc.CegnevbolKonyvtarnev(prgvar.Cegnyitasbolcegadat.Nev) + "_" + DateTime.Today.ToString("yyyyMMdd") + ".xml";
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.InitialDirectory = Path.GetDirectoryName(alapFajlnev);
        saveFileDialog.FileName = alapFajlnev;
        saveFileDialog.DefaultExt = "xml";
        saveFileDialog.Filter = "XML Files (*.xml)|*.xml;";
        bool? eredmeny = saveFileDialog.ShowDialog();
        // Only an explicit OK in the dialog (true, not false or null) proceeds.
        if (eredmeny.GetValueOrDefault() == true & eredmeny.HasValue)
        {
          string FileName = saveFileDialog.FileName;
          if (this.KontirDotNetFelad(FileName, ref errormess))
          {
            System.Windows.MessageBox.Show("A feladás fájl létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
          }
          else
          {
            // A failure with a blank message shows nothing and leaves silently.
            if (string.IsNullOrWhiteSpace(errormess))
              return;
            System.Windows.MessageBox.Show("Hiba történt a feladás fájl létrehozása közben!" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
          }
        }
      }
      else if (this.m_Par.FogadoProgram == 2 || this.m_Par.FogadoProgram == 3)
      {
        // No file dialog here; the target directory comes from Par.UjEgykeUtvonal, and the method
        // itself asks before overwriting.
        if (this.ForintSoftFelad(ref errormess))
        {
          System.Windows.MessageBox.Show("A feladás fájlok létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        else
        {
          System.Windows.MessageBox.Show("Hiba történt a feladás fájlok létrehozása közben!" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
      }
      else if (this.m_Par.FogadoProgram == 4)
      {
        string alapFajlnev = prgvar.ListaDirCeg + "Felad_" + DateTime.Today.ToString("yyyyMMdd") + ".rvf";
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.InitialDirectory = prgvar.ListaDirCeg;
        saveFileDialog.FileName = alapFajlnev;
        saveFileDialog.Filter = "RVF Files (*.rvf)|*.rvf;";
        bool? eredmeny = saveFileDialog.ShowDialog();
        if (eredmeny.GetValueOrDefault() == true & eredmeny.HasValue)
        {
          string fajlnev = saveFileDialog.FileName;
          // Deleted first because RLBFelad opens the file in append mode, which would otherwise
          // add the new rows after the old content.
          if (File.Exists(fajlnev))
            File.Delete(fajlnev);
          if (this.RLBFelad(fajlnev, ref errormess))
          {
            System.Windows.MessageBox.Show("A feladás fájlok létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
          }
          else
          {
            System.Windows.MessageBox.Show("Hiba történt a feladás fájlok létrehozása közben!" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
          }
        }
      }
      else
      {
        // Values other than 1 to 5 end here without writing.
        if (this.m_Par.FogadoProgram != 5)
          return;
        string alapFajlnev = prgvar.ListaDirCeg + "Felad_" + DateTime.Today.ToString("yyyyMMdd") + ".txt";
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.InitialDirectory = prgvar.ListaDirCeg;
        saveFileDialog.FileName = alapFajlnev;
        saveFileDialog.Filter = "TXT Files (*.txt)|*.txt;";
        bool? eredmeny = saveFileDialog.ShowDialog();
        if (eredmeny.GetValueOrDefault() == true & eredmeny.HasValue)
        {
          string fajlnev = saveFileDialog.FileName;
          // Deleted for the same reason as above: NovitaxFelad appends to the file.
          if (File.Exists(fajlnev))
            File.Delete(fajlnev);
          if (this.NovitaxFelad(fajlnev, ref errormess))
          {
            System.Windows.MessageBox.Show("A feladás fájlok létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
          }
          else
          {
            System.Windows.MessageBox.Show("Hiba történt a feladás fájlok létrehozása közben!" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
          }
        }
      }
    }

    private bool NovitaxFelad(string filename, ref string errormess)
    {
      try
      {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine("bertxt01");
        // Example: a posting date of 2024.03.31 gives "@BR2024.03.31" followed by "03.havi
        // bérfeladás" padded with spaces to exactly 40 characters.
        stringBuilder.AppendLine("@BR" + this.m_Par.KonyvelDat.Value.ToString("yyyy.MM.dd") + (this.m_Par.KonyvelDat.Value.ToString("MM") + ".havi bérfeladás").PadRight(40, ' ').Substring(0, 40));
        foreach (EditableFeladParamRecord feladando in this.m_Feladandok)
        {
          if (feladando.Ertek != Decimal.Zero)
          {
            if (feladando.MunkaszamosBontas.Count > 0 && !this.Par.NemKellMunkaszamBontas)
            {
              foreach (EditableMfelbRecord editableMfelbRecord in feladando.MunkaszamosBontas)
              {
                if (editableMfelbRecord.Ertek > Decimal.Zero)
                {
                  // MunkaszamKoltseghelybe moves the work number from the first 10-character slot
                  // to the second, leaving the first blank.
                  if (this.Par.MunkaszamKoltseghelybe)
                    stringBuilder.AppendLine(feladando.Tartozik.PadRight(7, ' ').Substring(0, 7) + feladando.Kovetel.PadRight(7, ' ').Substring(0, 7) + new string(' ', 10) + editableMfelbRecord.Munkaszam.PadRight(10, ' ').Substring(0, 10) + editableMfelbRecord.Ertek.ToString("#0").PadRight(10, ' ').Substring(0, 10) + feladando.Megnevezes.PadRight(60, ' ').Substring(0, 60));
                  else
                    stringBuilder.AppendLine(feladando.Tartozik.PadRight(7, ' ').Substring(0, 7) + feladando.Kovetel.PadRight(7, ' ').Substring(0, 7) + editableMfelbRecord.Munkaszam.PadRight(10, ' ').Substring(0, 10) + new string(' ', 10) + editableMfelbRecord.Ertek.ToString("#0").PadRight(10, ' ').Substring(0, 10) + feladando.Megnevezes.PadRight(60, ' ').Substring(0, 60));
                }
              }
            }
            else
              stringBuilder.AppendLine(feladando.Tartozik.PadRight(7, ' ').Substring(0, 7) + feladando.Kovetel.PadRight(7, ' ').Substring(0, 7) + new string(' ', 10) + new string(' ', 10) + feladando.Ertek.ToString("#0").PadRight(10, ' ').Substring(0, 10) + feladando.Megnevezes.PadRight(60, ' ').Substring(0, 60));
          }
        }
        // UTF-8 in append mode; FilebeIr deletes any existing file beforehand.
        using (StreamWriter streamWriter = new StreamWriter(filename, true, Encoding.UTF8))
          streamWriter.Write(stringBuilder.ToString());
        return true;
      }
      catch (Exception ex)
      {
        errormess = ex.Message.ToString();
        return false;
      }
    }

    /// <summary>
    /// Writes a fixed-width file in two passes. The first pass counts the rows that the second pass
    /// will emit, using the same zero and split filters, so the header count matches the body. The
    /// header holds the company name in 40 characters, 40 spaces and the row count zero-padded to
    /// 7, for example 12 becomes "0000012".
    /// </summary>
    private bool RLBFelad(string filename, ref string errormess)
    {
      try
      {
        Bceg bcegAdatForList = this.dbclient.GetBcegAdatForList();
        EditableBcegRecord editableBcegRecord = new EditableBcegRecord(this.dbclient, bcegAdatForList);
        StringBuilder stringBuilder = new StringBuilder();
        int sorokSzama = 0;
        foreach (EditableFeladParamRecord feladando in this.m_Feladandok)
        {
          if (feladando.Ertek != Decimal.Zero)
          {
            if (feladando.MunkaszamosBontas.Count > 0 && !this.Par.NemKellMunkaszamBontas)
            {
              foreach (EditableMfelbRecord editableMfelbRecord in feladando.MunkaszamosBontas)
              {
                if (editableMfelbRecord.Ertek > Decimal.Zero)
                  ++sorokSzama;
              }
            }
            else
              ++sorokSzama;
          }
        }
        // Document text such as "Bér 03/2024", padded or cut to 16 characters in each row.
        string bizonylatSzoveg = "Bér " + this.m_Par.KonyvelDat.Value.ToString("MM") + "/" + this.m_Par.KonyvelDat.Value.ToString("yyyy");
        stringBuilder.AppendLine(editableBcegRecord.Cegnev.PadRight(40, ' ').Substring(0, 40) + new string(' ', 40) + sorokSzama.ToString("#0").PadLeft(7, '0').Substring(0, 7));
        int sorszam = 1;
        foreach (EditableFeladParamRecord feladando in this.m_Feladandok)
        {
          if (feladando.Ertek != Decimal.Zero)
          {
            if (feladando.MunkaszamosBontas.Count > 0 && !this.Par.NemKellMunkaszamBontas)
            {
              foreach (EditableMfelbRecord editableMfelbRecord in feladando.MunkaszamosBontas)
              {
                if (editableMfelbRecord.Ertek > Decimal.Zero)
                {
                  // Row layout: 7-digit sequence number, yyyyMMdd posting date, 16-character
                  // document text, 40-character name, 8-character work number, 8 spaces,
                  // 8-character debit and credit accounts, a 12-digit zero-padded amount, "HUF"
                  // and 24 spaces, 142 characters in all.
                  string sor = sorszam.ToString("#0").PadLeft(7, '0').Substring(0, 7) + this.m_Par.KonyvelDat.Value.ToString("yyyyMMdd") + bizonylatSzoveg.PadRight(16, ' ').Substring(0, 16) + feladando.Megnevezes.PadRight(40, ' ').Substring(0, 40) + editableMfelbRecord.Munkaszam.PadRight(8, ' ').Substring(0, 8) + new string(' ', 8) + feladando.Tartozik.PadRight(8, ' ').Substring(0, 8) + feladando.Kovetel.PadRight(8, ' ').Substring(0, 8) + editableMfelbRecord.Ertek.ToString("#0").PadLeft(12, '0').Substring(0, 12) + "HUF" + new string(' ', 24);
                  stringBuilder.AppendLine(sor);
                  ++sorszam;
                }
              }
            }
            else
            {
              string sor = sorszam.ToString("#0").PadLeft(7, '0').Substring(0, 7) + this.m_Par.KonyvelDat.Value.ToString("yyyyMMdd") + bizonylatSzoveg.PadRight(16, ' ').Substring(0, 16) + feladando.Megnevezes.PadRight(40, ' ').Substring(0, 40) + new string(' ', 8) + new string(' ', 8) + feladando.Tartozik.PadRight(8, ' ').Substring(0, 8) + feladando.Kovetel.PadRight(8, ' ').Substring(0, 8) + feladando.Ertek.ToString("#0").PadLeft(12, '0').Substring(0, 12) + "HUF" + new string(' ', 24);
              stringBuilder.AppendLine(sor);
              ++sorszam;
            }
          }
        }
        // Code page 1250 in append mode; FilebeIr deletes any existing file first.
        using (StreamWriter streamWriter = new StreamWriter(filename, true, Encoding.GetEncoding(1250)))
          streamWriter.Write(stringBuilder.ToString());
        return true;
      }
      catch (Exception ex)
      {
        errormess = ex.Message.ToString();
        return false;
      }
    }

    /// <summary>
    /// Runs one statement with OLE DB positional "?" placeholders: parameters are bound in the
    /// order given, so values must follow the order of the "?" marks, and null values become empty
    /// strings.
    /// </summary>
    private static void ParameteresVegrehajt(OleDbCommand command, string commandText, params string[] values)
    {
      command.CommandText = commandText;
      command.Parameters.Clear();
      foreach (string value in values)
        command.Parameters.AddWithValue("?", value ?? string.Empty);
      command.ExecuteNonQuery();
    }

    /// <summary>
    /// Extracts a template archive from the program folder into the target directory, opens that
    /// directory as a dBase IV database through Jet OLE DB and inserts header and item rows, then
    /// writes a FELAD.PAR control file. FogadoProgram 2 uses a 25-character text, 6-character
    /// accounts and work numbers; 3 uses 40 and 8. Returns false without a message if the user
    /// declines overwriting.
    /// </summary>
    private bool ForintSoftFelad(ref string errormess)
    {
      try
      {
        string ev = this.m_Par.KonyvelDat.Value.ToString("yy");
        string ho = this.m_Par.KonyvelDat.Value.ToString("MM");
        string nap = this.m_Par.KonyvelDat.Value.ToString("dd");
        string bizonylatszam = "Berfelad" + ho;
        string ujEgykeNaplo = this.m_Par.UjEgykeNaplo;
        int szovegHossz = this.m_Par.FogadoProgram == 2 ? 25 : 40;
        int fokszamHossz = this.m_Par.FogadoProgram == 2 ? 6 : 8;
        int munkaszamHossz = this.m_Par.FogadoProgram == 2 ? 6 : 8;
        string sablonZip = mproc.ExePath() + (this.m_Par.FogadoProgram == 2 ? "FSU.ZIP" : "FSWU.ZIP");
        if (!System.IO.File.Exists(sablonZip))
        {
          errormess = "Nem léteznek a feladáshoz szükséges segédállományok!";
          return false;
        }
        string dir = strproc.Teljesutvonal(this.m_Par.UjEgykeUtvonal);
        string tetelTabla = "felnt.dbf";
        string fejTabla = "felnf.dbf";
        if ((System.IO.File.Exists(dir + fejTabla) || System.IO.File.Exists(dir + tetelTabla))
            && System.Windows.MessageBox.Show("A kiválasztott könyvtárban már léteznek a feladás fájlok. Szeretné felülírni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
          return false;
        using (Ionic.Zip.ZipFile zipFile = Ionic.Zip.ZipFile.Read(sablonZip))
        {
          if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);
          // Extraction silently overwrites the existing tables, giving a fresh table set for each
          // run.
          zipFile.ExtractAll(dir, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
        }
        using (OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;  Data Source=" + dir + "; Extended Properties=dBase IV"))
        {
          oleDbConnection.Open();
          OleDbCommand oleDbCommand = oleDbConnection.CreateCommand();
          int sorsz = 1;
          foreach (EditableFeladParamRecord feladando in this.m_Feladandok)
          {
            if (feladando.Ertek != Decimal.Zero)
            {
              decimal bontasOsszeg = 0M;
              string megnevezes = feladando.Megnevezes.PadRight(szovegHossz).Substring(0, szovegHossz);
              string tartozik = feladando.Tartozik.PadRight(fokszamHossz).Substring(0, fokszamHossz);
              string kovetel = feladando.Kovetel.PadRight(fokszamHossz).Substring(0, fokszamHossz);
              if (feladando.MunkaszamosBontas.Count > 0 && !this.Par.NemKellMunkaszamBontas)
              {
                foreach (EditableMfelbRecord editableMfelbRecord in feladando.MunkaszamosBontas)
                {
                  // Sequence number right-aligned in 5 characters, for example 7 becomes "    7";
                  // the header row and its debit and credit item rows share it.
                  string sorszSzoveg = string.Format("{0,5:0}", sorsz);
                  ParameteresVegrehajt(oleDbCommand, "INSERT INTO [" + fejTabla + "] ([naplo], [sorszam],[bizev],[honap],[bizdat],[bizszam],[szoveg]) VALUES (?,?,?,?,?,?,?)", ujEgykeNaplo, sorszSzoveg, ev, ho, nap, bizonylatszam, megnevezes);
                  string gyujtoMunkaszam = string.Empty;
                  // The work number goes into the collector field unless the account starts with
                  // "4" and UjEgykeGyujtve is off; in that case the field stays empty.
                  if (this.m_Par.UjEgykeGyujtve || feladando.Tartozik.Substring(0, 1) != "4")
                    gyujtoMunkaszam = editableMfelbRecord.Munkaszam.PadRight(munkaszamHossz).Substring(0, munkaszamHossz);
                  // The amount is embedded as an integer literal produced by "#0" rather than
                  // passed as a parameter.
                  ParameteresVegrehajt(oleDbCommand, "INSERT INTO [" + tetelTabla + "] ([naplo], [sorszam],[tk],[fokszam],[ossz],[gyujto]) VALUES (?,?,'T',?," + editableMfelbRecord.Ertek.ToString("#0") + ", ?)", ujEgykeNaplo, sorszSzoveg, tartozik, gyujtoMunkaszam);
                  gyujtoMunkaszam = string.Empty;
                  if (this.m_Par.UjEgykeGyujtve || feladando.Kovetel.Substring(0, 1) != "4")
                    gyujtoMunkaszam = editableMfelbRecord.Munkaszam.PadRight(munkaszamHossz).Substring(0, munkaszamHossz);
                  ParameteresVegrehajt(oleDbCommand, "INSERT INTO [" + tetelTabla + "] ([naplo], [sorszam],[tk],[fokszam],[ossz],[gyujto]) VALUES (?,?,'K',?," + editableMfelbRecord.Ertek.ToString("#0") + ",?)", ujEgykeNaplo, sorszSzoveg, kovetel, gyujtoMunkaszam);
                  ++sorsz;
                  bontasOsszeg += editableMfelbRecord.Ertek;
                }
              }
              // Whatever the splits do not cover is posted as a separate entry without work
              // number. For example, a total of 1000 with splits of 600 gives 400; with no splits
              // (or splits turned off) the whole amount is posted here. A remainder of zero or
              // less writes nothing.
              decimal maradek = feladando.Ertek - bontasOsszeg;
              if (maradek > Decimal.Zero)
              {
                string sorszSzoveg = string.Format("{0,5:0}", sorsz);
                ParameteresVegrehajt(oleDbCommand, "INSERT INTO [" + fejTabla + "] ([naplo], [sorszam],[bizev],[honap],[bizdat],[bizszam],[szoveg]) VALUES (?,?,?,?,?,?,?)", ujEgykeNaplo, sorszSzoveg, ev, ho, nap, bizonylatszam, megnevezes);
                string uresGyujto = string.Empty;
                ParameteresVegrehajt(oleDbCommand, "INSERT INTO [" + tetelTabla + "] ([naplo], [sorszam],[tk],[fokszam],[ossz],[gyujto]) VALUES (?,?,'T',?," + maradek.ToString("#0") + ",?)", ujEgykeNaplo, sorszSzoveg, tartozik, uresGyujto);
                ParameteresVegrehajt(oleDbCommand, "INSERT INTO [" + tetelTabla + "] ([naplo], [sorszam],[tk],[fokszam],[ossz],[gyujto]) VALUES (?,?,'K',?," + maradek.ToString("#0") + ",?)", ujEgykeNaplo, sorszSzoveg, kovetel, uresGyujto);
                ++sorsz;
              }
            }
          }
        }
        // Overwrites the control file in code page 852 with one line: UjEgykeCegSorsz, the
        // two-digit year and month of the posting date, then today's date as yyyyMMdd.
        using (StreamWriter streamWriter = new StreamWriter(dir + "FELAD.PAR", false, Encoding.GetEncoding(852)))
          streamWriter.WriteLine(this.m_Par.UjEgykeCegSorsz + ev + ho + DateTime.Today.ToString("yyyyMMdd"));
        return true;
      }
      catch (Exception ex)
      {
        errormess = ex.Message.ToString();
        return false;
      }
    }

    /// <summary>
    /// Builds an XML accounting document by string concatenation: program header, one document with
    /// posting, completion and due dates all equal to the posting date, its gross total, and one
    /// entry per non-zero posting. The file is overwritten; StreamWriter's default UTF-8 matches
    /// the declared encoding.
    /// </summary>
    private bool KontirDotNetFelad(string FileName, ref string errormess)
    {
      try
      {
        // The gross total sums only non-negative values, while DotNetTorzs also emits negative
        // postings.
        decimal brutto = this.m_Feladandok.Where<EditableFeladParamRecord>(f => f.Ertek >= Decimal.Zero).Select<EditableFeladParamRecord, decimal>(f => f.Ertek).Sum();
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
        sb.AppendLine("<konyveles>");
        this.DotNetFejlec(ref sb);
        sb.AppendLine("<bizonylat>");
        // The document number is the Datumtol date as yyyy.MM.dd followed by " bér".
        sb.AppendLine("<bizonylatszam>" + (this.m_Par.Datumtol.Value.ToString("yyyy.MM.dd") + " bér").XmlKarCsere() + "</bizonylatszam>");
        sb.AppendLine("<konyv_dat>" + this.m_Par.KonyvelDat.Value.ToString("yyyy.MM.dd") + "</konyv_dat>");
        sb.AppendLine("<teljesites_dat>" + this.m_Par.KonyvelDat.Value.ToString("yyyy.MM.dd") + "</teljesites_dat>");
        sb.AppendLine("<esedekesseg_dat>" + this.m_Par.KonyvelDat.Value.ToString("yyyy.MM.dd") + "</esedekesseg_dat>");
        sb.AppendLine("<bizonylat_brutto>" + brutto.ToString("#0.00") + "</bizonylat_brutto>");
        sb.AppendLine("<kontirozasok>");
        this.DotNetTorzs(ref sb);
        sb.AppendLine("</kontirozasok>");
        sb.AppendLine("</bizonylat>");
        sb.AppendLine("</konyveles>");
        using (StreamWriter streamWriter = new StreamWriter(FileName))
          streamWriter.Write(sb.ToString());
        return true;
      }
      catch (Exception ex)
      {
        errormess = ex.Message.ToString();
        return false;
      }
    }

    /// <summary>
    /// Header elements: a fixed program name and version, today's date and the current time, the
    /// trimmed company name and the user name, with text passed through XmlKarCsere.
    /// </summary>
    private void DotNetFejlec(ref StringBuilder sb)
    {
      sb.AppendLine("<program>" + "Pribelio Bér.NET".XmlKarCsere() + "</program>");
      sb.AppendLine("<verzio>2.14.9.1</verzio>");
      sb.AppendLine("<feladdatum>" + DateTime.Today.ToString("yyyy.MM.dd") + "</feladdatum>");
      sb.AppendLine("<feladido>" + DateTime.Now.ToString("HH:mm:ss") + "</feladido>");
      sb.AppendLine("<cegnev>" + prgvar.Cegnev.Trim().XmlKarCsere() + "</cegnev>");
      sb.AppendLine("<felhasznalo>" + prgvar.Aktuseradat.krusernev.XmlKarCsere() + " </felhasznalo>");
    }

    /// <summary>
    /// One entry per non-zero posting with fixed type 5 and a fixed remark. An account is written
    /// only when IsDigitsOnly accepts it, otherwise an empty element. The name is cut to 40
    /// characters, and the work-number splits are nested unless NemKellMunkaszamBontas is set.
    /// </summary>
    private void DotNetTorzs(ref StringBuilder sb)
    {
      foreach (EditableFeladParamRecord feladando in this.m_Feladandok)
      {
        if (feladando.Ertek != Decimal.Zero)
        {
          sb.AppendLine("<kontirozas>");
          sb.AppendLine("<konyveles_tipusa>5</konyveles_tipusa>");
          sb.AppendLine(StringExtensions.IsDigitsOnly(feladando.Tartozik) ? "<tartozik>" + feladando.Tartozik + "</tartozik>" : "<tartozik/>");
          sb.AppendLine(StringExtensions.IsDigitsOnly(feladando.Kovetel) ? "<kovetel>" + feladando.Kovetel + "</kovetel>" : "<kovetel/>");
          sb.AppendLine("<afaanalitikaba>N</afaanalitikaba>");
          sb.AppendLine("<megjegyzes>" + "Bérfeladás".XmlKarCsere() + "</megjegyzes>");
          sb.AppendLine("<megnevezes>" + feladando.Megnevezes.Substring(0, Math.Min(feladando.Megnevezes.Length, 40)).XmlKarCsere() + "</megnevezes>");
          sb.AppendLine("<brutto>" + feladando.Ertek.ToString("#0.00") + "</brutto>");
          if (feladando.MunkaszamosBontas.Count > 0 && !this.Par.NemKellMunkaszamBontas)
          {
            foreach (EditableMfelbRecord msz in feladando.MunkaszamosBontas)
              this.DotNetMunkaszam(msz, ref sb);
          }
          sb.AppendLine("</kontirozas>");
        }
      }
    }

    /// <summary>
    /// Appends one split element with work number, its name and amount to two decimals.
    /// </summary>
    private void DotNetMunkaszam(EditableMfelbRecord msz, ref StringBuilder sb)
    {
      sb.AppendLine("<felbontas>");
      sb.AppendLine("<munkaszam>" + msz.Munkaszam.XmlKarCsere() + "</munkaszam>");
      sb.AppendLine("<munkaszamnev>" + msz.MunkaszamNev.XmlKarCsere() + "</munkaszamnev>");
      sb.AppendLine("<osszeg>" + msz.Ertek.ToString("#0.00") + "</osszeg>");
      sb.AppendLine("</felbontas>");
    }

    /// <summary>
    /// Recomputes every posting for Par's period and unit filter. Each formula is evaluated with an
    /// empty Munkaszam for the total, then once per work number used in the period; non-zero
    /// results become splits. Integer results are taken as is, floating results are rounded away
    /// from zero, so 2.5 becomes 3. Any failed evaluation adds "name formula message" to the list
    /// and makes the result false, but the loop continues.
    /// </summary>
    private bool FeladasAtszamol(ref List<string> hibalist)
    {
      bool ered = true;
      hibalist.Clear();
      List<string> hlist = new List<string>();
      try
      {
        // Dolgozó fields are zeroed, so the evaluation is not tied to one employee record; these
        // fields are set before any evaluation because the interpreters share m_BerPar.
        this.m_BerPar.DolgAlkId = 0;
        this.m_BerPar.DolgKod = 0;
        this.m_BerPar.KepletTipus = 2;
        this.m_BerPar.KijeloltSzervezetiEgysegek = this.Par.SzervSzures;
        this.m_BerPar.KijeloltSzervezetiEgysegKodok = this.kivalszervek;
        this.m_BerPar.Datumtol = this.m_Par.Datumtol.Value;
        this.m_BerPar.Datumig = this.m_Par.Datumig.Value;
        // Cleared before the new records are added, so a failed run leaves only the records of
        // this run.
        this.m_Feladandok.Clear();
        List<string> munkaszamok = this.dbclient.IdoszakbanHasznaltMunkaszamok(this.m_BerPar.Datumtol, this.m_BerPar.Datumig);
        foreach (FeladParam feladParam in this.dbclient.GetAllFeladParam(this.m_Par.Ev, this.m_Par.FeladParamTipus))
          this.m_Feladandok.Add(new EditableFeladParamRecord(this.dbclient, feladParam, this.m_KifKiert));
        // The evaluation runs inside a progress dialog; errors are gathered into hlist and copied
        // into hibalist once it returns.
        berdotnet.ProgressDialog.ProgressDialog.Execute(System.Windows.Application.Current.MainWindow, "Feladandó értékek kiszámolása...", bw =>
        {
          foreach (EditableFeladParamRecord feladando in this.m_Feladandok)
          {
            this.m_KifKiert.Kifejezes = feladando.Keplet;
            // Reset for each record so the total is not evaluated with the last work number left
            // over from the previous record.
            this.m_BerPar.Munkaszam = string.Empty;
            Ertek osszesEredmeny;
            if ((osszesEredmeny = this.m_KifKiert.Kiertekeles()) != null)
            {
              if (osszesEredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                feladando.Ertek = Convert.ToDecimal(osszesEredmeny.EgeszErtek);
              else if (osszesEredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                feladando.Ertek = Math.Round(Convert.ToDecimal(osszesEredmeny.LebegopontosErtek), 0, MidpointRounding.AwayFromZero);
              decimal bontasOsszeg = 0.0M;
              string legnagyobbMunkaszam = string.Empty;
              decimal legnagyobbErtek = 0.0M;
              // Splits are computed only for a non-zero total.
              if (feladando.Ertek != Decimal.Zero)
              {
                foreach (string munkaszam in munkaszamok)
                {
                  this.m_BerPar.Munkaszam = munkaszam;
                  Ertek munkaszamEredmeny;
                  if ((munkaszamEredmeny = this.m_KifKiert.Kiertekeles()) != null)
                  {
                    decimal munkaszamErtek = 0.0M;
                    if (munkaszamEredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                      munkaszamErtek = Convert.ToDecimal(munkaszamEredmeny.EgeszErtek);
                    else if (munkaszamEredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                      munkaszamErtek = Math.Round(Convert.ToDecimal(munkaszamEredmeny.LebegopontosErtek), 0, MidpointRounding.AwayFromZero);
                    bontasOsszeg += munkaszamErtek;
                    if (munkaszamErtek != Decimal.Zero)
                    {
                      // Only a split larger than the previous largest replaces it, so on a tie the
                      // first work number keeps the role; if every split is negative none is
                      // chosen and no adjustment finds a match.
                      if (munkaszamErtek > legnagyobbErtek)
                      {
                        legnagyobbErtek = munkaszamErtek;
                        legnagyobbMunkaszam = munkaszam;
                      }
                      feladando.MunkaszamosBontas.Add(new EditableMfelbRecord(this.dbclient, munkaszam, munkaszamErtek));
                    }
                  }
                  else
                  {
                    hlist.Add(feladando.Megnevezes + " " + feladando.Keplet + " " + this.m_KifKiert.Hibauzenet);
                    ered = false;
                  }
                }
                // A difference under 10 between the total and the sum of the splits is treated as
                // rounding and moved onto the work number with the largest share. For example, a
                // total of 1000 with splits of 667 and 334 (sum 1001) gives elteres = 1, so the 667
                // becomes 666. The size of the difference is compared, whichever side is larger.
                if (Math.Abs(feladando.Ertek - bontasOsszeg) < new Decimal(10) && feladando.Ertek - bontasOsszeg != Decimal.Zero)
                {
                  decimal elteres = bontasOsszeg - feladando.Ertek;
                  foreach (EditableMfelbRecord editableMfelbRecord in feladando.MunkaszamosBontas)
                  {
                    // The adjustment is skipped if it would leave the largest split at zero or
                    // below.
                    if (editableMfelbRecord.Munkaszam == legnagyobbMunkaszam && editableMfelbRecord.Ertek - elteres > Decimal.Zero)
                    {
                      editableMfelbRecord.Ertek = editableMfelbRecord.Ertek - elteres;
                      break;
                    }
                  }
                }
                else if (feladando.Ertek != bontasOsszeg && bontasOsszeg != Decimal.Zero)
                  feladando.BontasNemEgyezik = true;
              }
            }
            else
            {
              hlist.Add(feladando.Megnevezes + " " + feladando.Keplet + " " + this.m_KifKiert.Hibauzenet);
              ered = false;
            }
          }
        }, berdotnet.ProgressDialog.ProgressDialogSettings.WithSubLabel);
        foreach (string hiba in hlist)
          hibalist.Add(hiba);
      }
      catch (Exception ex)
      {
        hibalist.Add(ex.ToString());
        ered = false;
      }
      return ered;
    }

    /// <summary>
    /// Loads the units on first use, all unmarked; the popup edits the same collection, so marks
    /// persist for later runs.
    /// </summary>
    private void kijelolButton_Click(object sender, RoutedEventArgs e)
    {
      if (this.m_Szervs == null)
        this.SzervBetolt();
      SzervKijelPopup szervKijelPopup = new SzervKijelPopup(this.m_Szervs);
      szervKijelPopup.WindowTitle = "Szervezeti egységek kijelölése";
      szervKijelPopup.ShowDialog();
    }

    private void SzervBetolt()
    {
      this.m_Szervs = new ObservableCollection<MarkableSzervRecord>();
      foreach (Szerv allSzerv in this.dbclient.GetAllSzerv())
        this.m_Szervs.Add(new MarkableSzervRecord(allSzerv, false));
    }

    /// <summary>
    /// The dialog starts at the current path; the chosen folder is stored as normalised by
    /// Teljesutvonal, and the dBase writer later appends table names directly to it.
    /// </summary>
    private void buttondir_Click(object sender, RoutedEventArgs e)
    {
      System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      folderBrowserDialog.SelectedPath = this.Par.UjEgykeUtvonal;
      folderBrowserDialog.Description = "Válassza ki létrehozandó feladás táblák útvonalát!";
      if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        return;
      this.Par.UjEgykeUtvonal = strproc.Teljesutvonal(folderBrowserDialog.SelectedPath);
    }

    /// <summary>
    /// Posting types depend on the year in Par.Ev, so changing the period reloads the combo and may
    /// reset the selected type.
    /// </summary>
    private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      this.FeladParamTipusComboTolt();
    }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
