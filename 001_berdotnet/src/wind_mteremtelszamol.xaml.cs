/*
 * Builds a PDF support list for a chosen year, month and district (Jaras). The constructor
 * restores the user's last saved list parameters for list code m_ListaKod, fills the district list
 * from the data provider, and only then binds the control to itself. Validation errors raised by
 * bound inputs are counted to drive Tarolhat. The list button first loads the yearly support
 * parameters for the chosen year into bertampar. It then saves the current parameters and asks for
 * a file name, and PdfListaIr queries the rows and writes the PDF using those parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_mteremtelszamol : UserControl, INotifyPropertyChanged     
    {   
        /// <summary>
        /// Number of bound fields currently in a validation error; raised and lowered by
        /// Validation_Error and read by Tarolhat.
        /// </summary>
        private Int32 m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Editable list parameters exposed through Par; its Record is what gets saved and what the
        /// query and PDF writer receive.
        /// </summary>
        private EditableListaParameter m_Par;

        /// <summary>
        /// List code that keys both loading the saved parameters in the constructor and saving them
        /// in ListaButton_Click.
        /// </summary>
        private static Int32 m_ListaKod = 667;


        private List<String> m_Jarasok = new List<String>();

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_mteremtelszamol(berdataprovider DBClient)
        {
            InitializeComponent();

            dbclient = DBClient;

            ListaParameter lapID = new ListaParameter();
            // Saved parameters are looked up by list code and current account name; when none
            // exist, the empty ListaParameter created above is the starting point.
            Berlistapar briobj = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (briobj != null)
            {
                lapID = dbclient.BerListaParamXmlbol(briobj.param);
            }
            m_Par = new EditableListaParameter(m_ListaKod, lapID);
            // Filled before DataContext is set, so the first binding pass already sees the
            // districts.
            JarasComboTolt();

            DataContext = this;
        }
        private BerTamogatasParameter bertampar;

    #region UI PROP

    public EditableListaParameter Par
    {
        get
        {
            return m_Par;
        }
        set
        {
            // Assigning the same instance is ignored, so no change notification fires for it.
            if (m_Par == value)
            return;
            m_Par = value;
            if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("Par"));
        }
    }

        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        public List<string> Jarasok
        {
            get
            {
                return m_Jarasok;
            }
            set
            {
                m_Jarasok = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Jarasok"));
                }
            }
        }

        private string m_MteremtJaras = string.Empty;

        /// <summary>
        /// District selected in the UI, passed as-is to the data query in PdfListaIr; if none is
        /// chosen, the initial empty string is what gets sent.
        /// </summary>
        public string MteremtJaras
        {
            get
            {
                return m_MteremtJaras;
            }
            set
            {
                m_MteremtJaras = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("MteremtJaras"));
                }
            }
        }
        /// <summary>
        /// Reloads district names into the existing list in place. It returns true only when at
        /// least one name was added; a null or empty result leaves the list cleared and returns
        /// false.
        /// </summary>
        public Boolean JarasComboTolt()
        { 
            Jarasok.Clear();
            Boolean result = false;
            List<String> jaras = dbclient.GetAllJaras();
            if (jaras != null)
                if (jaras.Count > 0)
                {
                    foreach (String jar in jaras)
                    { 
                         Jarasok.Add(jar);
                    }
                    result= true;

                }

            return result;
        }

    #endregion

    #region Form kezeles

    /// <summary>
    /// Keeps m_ErrorCount in step with WPF validation: each Added increments and each Removed
    /// decrements. For example, two errors added and one removed leave 1, so Tarolhat is false.
    /// Notifying Tarolhat lets bound controls re-evaluate it.
    /// </summary>
    private void Validation_Error(object sender, ValidationErrorEventArgs e)
    {
        if (e.Action == ValidationErrorEventAction.Added)
        m_ErrorCount++;
        else
        m_ErrorCount--;
        if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
    }

    public Boolean Tarolhat
    {
            get
            {
                return (m_ErrorCount == 0);
            }

    }

    #endregion

    #region Nyomtatas

    private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // The yearly parameters must exist before anything is saved or written; without them
            // the method stops with an error message.
            EvdeVioParam adszopar = dbclient.GetEvdeVioParam(m_Par.Ev, 3);
            if (adszopar == null)
            {
                MessageBox.Show("Hiányzik az ágazati bértámogatás paraméterezése", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // Stored in a field because PdfListaIr reads it, so this assignment must happen before
            // that method runs.
            bertampar = dbclient.BertamParamXmlbol(adszopar.parameter);

            Berlistapar mentobj = new Berlistapar();
            mentobj.listakod = m_ListaKod;
            mentobj.listaazon = string.Empty;
            mentobj.accnev = prgvar.Aktuseradat.accnev;
            // Parameters are saved before the file dialog, so they persist even if the user then
            // cancels. BerListaParamMuv gets 1 when a record exists for this code, empty list id
            // and account, and 0 otherwise.
            mentobj.param = dbclient.BerListaParamXmlbe(m_Par.Record, mentobj.listakod);
            if (dbclient.BerListaParamExists(mentobj.listakod, mentobj.listaazon, mentobj.accnev))
                dbclient.BerListaParamMuv(mentobj, 1);
            else
                dbclient.BerListaParamMuv(mentobj, 0);

            // Default file name built from the company list folder, a fixed title and today's date
            // formatted as yyyyMMdd; the dialog may change it.
            String filenev = prgvar.ListaDirCeg + "Ágazati  bérköltség támogatás" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
            ListaNevBeker fnev = new ListaNevBeker(filenev);
            fnev.Owner = Window.GetWindow(this);
            fnev.WindowTitle = "Ágazati bérköltség támogatás";
            // Only an explicit true result continues; false or null ends without writing.
            Boolean? dialresult = fnev.ShowDialog();
            if (dialresult == true)
            {
                Boolean megjelenit = fnev.Megjelenit;
                filenev = fnev.FileNev;

                PdfListaIr(filenev, megjelenit);
            }
        }

        private void PdfListaIr(String FileNev, Boolean Megjelenit)
        {
            BerPdf ber = new BerPdf(FileNev, dbclient);
            String hibaszov = String.Empty;
            Boolean result = true;

            Mouse.OverrideCursor = Cursors.Wait;

            // The query range is the whole selected month, from day 1 to DaysInMonth; for month 2
            // of a leap year that gives 29, so the range ends on day 29.
            Par.Datumtol= new DateTime((Int32)Par.Ev, (Int32)Par.Honap, 1);

            Par.Datumig= new DateTime((Int32)Par.Ev, (Int32)Par.Honap, DateTime.DaysInMonth((Int32)Par.Ev, (Int32)Par.Honap));

            // Rows are selected by the parameter record together with the chosen district.
            List<MunkahelyteremtoTamogatasListaAdat> adatok = dbclient.GetMunkahelyTeremtoBertamogatasListaAdat(m_Par.Record, m_MteremtJaras);

            // The wait cursor is cleared on both branches before any message box appears.
            if (adatok.Count > 0)
            {
                // hibaszov receives the writer's error text, which is shown in the failure message
                // below.
                result = ber.MunkahelyTeremtoBertamogatasListaIr(adatok, m_Par.Record, bertampar, ref hibaszov);

                Mouse.OverrideCursor = null;

                if (result == true)
                {
                    if (Megjelenit == true)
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
                    MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + hibaszov, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            else
            {
                Mouse.OverrideCursor = null;

                MessageBox.Show("Nincs a feltételeknek megfelelő adat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        #endregion

	}
}
