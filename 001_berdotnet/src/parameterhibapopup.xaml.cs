/*
 * Shows a caller-supplied list of parameter-check errors and offers a PDF listing of it. The
 * caller's collection is wrapped in its default view. VanParamHiba reports whether any entries
 * exist. The list button asks for a file name and hands the collection to BerPdf, then either
 * opens the file or confirms it was written. On closing, each record is sent back to the data
 * provider depending on the Figyelmenkivulhagyottak flag and on each record's ignorable mark.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace berdotnet
{
    public partial class ParameterHibaPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The caller's collection itself, so marks set in this window remain on the caller's
        /// records.
        /// </summary>
        ObservableCollection<MarkableParameterHibaRecord> m_ParamHibas;
        string m_WindowTitle = "";
        ICollectionView m_ParamHibasView = null;
        berdataprovider dbclient = null;
        bool m_Figyelmenkivulhagyottak = false;
        
        public ParameterHibaPopup(berdataprovider DBClient, ObservableCollection<MarkableParameterHibaRecord> ParamHibak)
        {
            InitializeComponent();

            dbclient = DBClient;

            this.DataContext = this;

            m_ParamHibas = ParamHibak;

            // Assigned through the property so the VanParamHiba notification is raised too.
            ParamHibaRecords = CollectionViewSource.GetDefaultView(m_ParamHibas);
            

        }

        #region Public properties

        public ICollectionView ParamHibaRecords
        {
            get
            {
                return m_ParamHibasView;
            }
            set
            {
                m_ParamHibasView = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ParamHibaRecords"));
                    // VanParamHiba has no setter and is computed from the collection, so it is
                    // announced together with the view.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanParamHiba"));
                }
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
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Figyelmenkivulhagyottak
        {
            get
            {
                return m_Figyelmenkivulhagyottak;
            }
            set
            {
                m_Figyelmenkivulhagyottak = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Figyelmenkivulhagyottak"));
            }
        }

        public bool VanParamHiba 
        { 
            get 
            {
                // A null collection counts as having no errors.
                if (m_ParamHibas == null)
                    return false;
                else
                    return m_ParamHibas.Count > 0; 
            } 
        }
        #endregion

        #region Event handlers

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += delegate { DragMove(); }; 
        }

        #endregion

        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {

            string tmpFileNev = string.Empty;
            bool MehetN = true;
            // With an empty list the user is told so and MehetN stops the dialog; the file name is
            // still built but unused.
            if (m_ParamHibas.Count < 1)
            {
                MessageBox.Show("Nincs megjelenítendő adat", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                MehetN = false;
            }

            // Default name: the company list folder, a fixed prefix, today's date as yyyyMMdd,
            // then .pdf; the user can change it in the dialog.
            tmpFileNev = prgvar.ListaDirCeg + "Paraméterezés hibák_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";


                if (MehetN)
                {

                    ListaNevBeker tmpListaPopup = new ListaNevBeker(tmpFileNev);
                    tmpListaPopup.Owner = this;
                    tmpListaPopup.WindowTitle = "Listázás";


                    bool? dlgOk = tmpListaPopup.ShowDialog();

                    // ShowDialog returns a nullable bool, so only an explicit true proceeds.
                    if (dlgOk == true)
                    {
                        bool Megjelenit = tmpListaPopup.Megjelenit;
                        // The name the user confirmed replaces the default.
                        tmpFileNev = tmpListaPopup.FileNev;

                        PdfListaIr(tmpFileNev, Megjelenit);
                    }

                }

        }

        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf tmpPdf = new BerPdf(FileNev, dbclient);
            string tmpErrStr = string.Empty;
            bool MehetN = true;

            // BerPdf writes the list to the file and returns false with error text on failure.
            MehetN = tmpPdf.ParamHibaIr(m_ParamHibas, ref tmpErrStr);

            if (MehetN)
            {
                // On success the file is either opened in the viewer or the user gets a
                // confirmation message.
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
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + tmpErrStr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);

        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // When the flag is set, each record not marked ignorable is sent with Felsorol;
            // otherwise each marked record is sent with Torol. E.g. with three records and one
            // marked, the flag gives two Felsorol calls, and without it one Torol call.
            if (m_Figyelmenkivulhagyottak)
            {
                foreach (MarkableParameterHibaRecord item in m_ParamHibas)
                {
                    if (item.HibaFigyelmenKivulHagyhato == false)
                    {
                        string tmpErrStr = string.Empty;
                        // Neither the return value nor the error text is used, and the window
                        // closes whatever the provider calls return.
                        dbclient.ParamEllenorMuv(item.Record,(short)ParameterHibaMuvelet.Felsorol,ref tmpErrStr);
                    }
                }
            }
            else
            {
                foreach (MarkableParameterHibaRecord item in m_ParamHibas)
                {
                    if (item.HibaFigyelmenKivulHagyhato)
                    {
                        string tmpErrStr = string.Empty;
                        dbclient.ParamEllenorMuv(item.Record, (short)ParameterHibaMuvelet.Torol, ref tmpErrStr);
                    }
                }
            }

        }

        


    }

    

  
}
