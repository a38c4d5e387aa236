/*
 * A WPF dialog that edits one EditableKexfejRecord inside a BeginEdit/EndEdit/CancelEdit cycle and
 * saves it through berdataprovider. The window is its own binding source, so each settable
 * property raises PropertyChanged for the XAML to refresh. Changing the period reloads the
 * existing records for m_Ev and selects the first one. While Meglevo is on, the selected record's
 * template name and folder are copied into the edited record. Saving checks the template file,
 * inserts or updates the header through Felh_BexfejMuv, and for a new record in copy mode also
 * calls MindenFelh_BexsorAttolt with the source and new ids.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for FelhKexfejPopup.xaml
    /// </summary>
    public partial class FelhKexfejPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        private short m_Ev;
        private EditableKexfejRecord m_KexfejRecord;
        private ObservableCollection<EditableKexfejRecord> m_Listak = new ObservableCollection<EditableKexfejRecord>();
        private int m_ErrorCount = 0;

        private berdataprovider dbclient = null;
        private bool m_Meglevo = false;
        private int m_KivalKexfejId = 0;

        public FelhKexfejPopup(berdataprovider DBClient, EditableKexfejRecord kexfejrec )
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this window's own properties.
            this.DataContext = this;

            dbclient = DBClient;
            KexfejRecord = kexfejrec;
            // Both flags are forced to 1 for every record opened here, before BeginEdit is called.
            KexfejRecord.PdfbeIr = 1;
            KexfejRecord.ExcelbeIr = 1;
            KexfejRecord.BeginEdit();
            // DialogResult is still null only when the window closes without either button, for
            // example from the title bar, so the edit is rolled back there. Both buttons set
            // DialogResult, so they never reach this branch.
            this.Closing += (s, e) => { if (this.DialogResult == null) KexfejRecord.CancelEdit(); };
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }

        public bool Meglevo
        {
            get
            {
                return m_Meglevo;
            }

            set
            {
                // The early return skips the database lookup and the notification when the value
                // does not change.
                if (m_Meglevo == value) return;

                m_Meglevo = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Meglevo"));

                // Template data is loaded only when the flag is switched on. Switching it off
                // leaves the copied Sablonnev and SablonEleresiUt in the record.
                if (m_Meglevo)
                {
                    // The lookup uses the current m_Ev and m_KivalKexfejId, so the year and the
                    // selection must already be set.
                    Felh_Bexfej fb = dbclient.GetFelh_Bexfej(m_Ev, m_KivalKexfejId);

                    if (fb != null)
                    {
                        m_KexfejRecord.Sablonnev = fb.exc_sablonnev;

                        //Paméter
                        KexfejParameter kp = dbclient.KexfejParameterXmlbol(fb.kexfej_param);

                        m_KexfejRecord.SablonEleresiUt = kp.SablonEleresiUt;
                    }
                }
            }
        }

        public int KivalKexfejId
        {
            get
            {
                return m_KivalKexfejId;
            }

            set
            {
                m_KivalKexfejId = value;

                // An id of 0 is what ListaComboTolt sets for an empty list, so no lookup is made
                // then. Template fields refresh only in copy mode.
                if (m_KivalKexfejId != 0)
                {
                    if (m_Meglevo)
                    {
                        Felh_Bexfej fb = dbclient.GetFelh_Bexfej(m_Ev, m_KivalKexfejId);
                        m_KexfejRecord.Sablonnev = fb.exc_sablonnev;

                        //Paméter
                        KexfejParameter kp = dbclient.KexfejParameterXmlbol(fb.kexfej_param);

                        m_KexfejRecord.SablonEleresiUt = kp.SablonEleresiUt;
                    }
                }

                // This setter has no equality check, so the notification is raised on every
                // assignment.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KivalKexfejId"));
            }
        }

        public ObservableCollection<EditableKexfejRecord> Listak
        {
            get
            {
                return m_Listak;
            }

            set
            {
                m_Listak = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Listak"));
            }
        }

        public short Ev
        {
            get { return m_Ev; }
            set { m_Ev = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("Ev")); } }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            // Returns the shared prgvar.idoszakok list itself, not a copy.
            get { return prgvar.idoszakok; }
        }

        public EditableKexfejRecord KexfejRecord
        {
            get { return m_KexfejRecord; }
            set
            {
                m_KexfejRecord = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KexfejRecord"));

            }
        }

        public bool Tarolhat
        {
            // Saving is allowed only while no validation error reported through Validation_Error
            // is outstanding.
            get { return m_ErrorCount == 0; }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order: a template path is present, the file exists on disk, and
            // then IsValid1 passes. The first failure shows a message and stops.
            if (string.IsNullOrWhiteSpace(m_KexfejRecord.SablonNevEleresiUttal))
            {
                MessageBox.Show(this, "A sablon fájl nevének megadása kötelező!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (!System.IO.File.Exists(m_KexfejRecord.SablonNevEleresiUttal))
            {
                MessageBox.Show(this, "Nem létező sablon fájl!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (KexfejRecord.IsValid1())
            {
                bool Vissza = true;

                string errstr = string.Empty;

                // FejParam is serialized into kexfej_param first, so the Felh_Bexfej built below
                // carries the current parameters.
                m_KexfejRecord.Record.kexfej_param = dbclient.KexfejParameterXmlbe(m_KexfejRecord.FejParam);

                Felh_Bexfej bf = new Felh_Bexfej()
                {
                    doktip = KexfejRecord.Record.doktip,
                    exc_ev = KexfejRecord.Record.exc_ev,
                    exc_sablonnev = KexfejRecord.Record.exc_sablonnev,
                    exc_verzio = KexfejRecord.Record.exc_verzio,
                    kexfejid = KexfejRecord.Record.kexfejid,
                    kexfejkod = KexfejRecord.Record.kexfejkod,
                    kexfej_param = KexfejRecord.Record.kexfej_param,
                    megnevezes = KexfejRecord.Record.megnevezes,
                };

                // UjKexfej selects Insert or Update. errstr receives the provider's error text for
                // the message box.
                if ( dbclient.Felh_BexfejMuv ( bf, (KexfejRecord.UjKexfej) ? (short)DbAction.Insert : (short)DbAction.Update, ref errstr))
                {
                    // The id is read back from bf after the call, so on insert it takes whatever
                    // id the provider set on bf.
                    KexfejRecord.KexFejId = bf.kexfejid; //az azonosító kell visszaadni

                    //Ha új felhasználói lista és lejött a másolás a meglévőből jelzővel
                    if (KexfejRecord.UjKexfej && m_Meglevo)
                    {                    
                        // The source is the record selected in the list and the target is the
                        // newly saved one. If this fails, the header is already stored, but the
                        // dialog stays open and the edit is not ended.
                        if ( !dbclient.MindenFelh_BexsorAttolt(m_KivalKexfejId, KexfejRecord.KexFejId,ref errstr))
                        {
                            MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            Vissza = false;
                        }
                    }

                    if (Vissza)
                    {
                        KexfejRecord.EndEdit();
                        // Setting DialogResult closes the modal window. Because it is true, the
                        // Closing handler does not cancel the edit.
                        DialogResult = true;
                    }
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            KexfejRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added event raises the count and each Removed event lowers it, so the count
            // tracks the errors currently shown.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed and has no setter, so its change has to be announced here.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt on its own counts, so Alt+Shift is ignored. With Alt held, WPF reports the
            // key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt) //Ctrl esetén perverz billentyűkódot kapok vissza
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising Click runs the same handler as pressing the button. It is gated
                        // by Tarolhat, the same condition that governs saving.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left-button press anywhere on the window starts a drag. This is wired up once the
            // window has loaded.
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo's selected item is not read. The reload depends only on m_Ev.
            ListaComboTolt();
        }

        private void ListaComboTolt()
        {
            List<Felh_Bexfej> f = dbclient.GetAllFelh_Bexfej(m_Ev);

            // The existing collection is cleared and refilled rather than replaced, so the bound
            // instance stays the same.
            m_Listak.Clear();

            foreach (Felh_Bexfej v in f)
            {
                m_Listak.Add(new EditableKexfejRecord( dbclient, v));
            }


            if (m_Listak.Count > 0)
            {
                // For example, with three records the first record's id becomes the selection. In
                // copy mode this also reloads the template fields through the KivalKexfejId
                // setter.
                KivalKexfejId = m_Listak[0].KexFejId;
            }
            else
            {
                KivalKexfejId = 0;
            }

           

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Listak"));
        }

        private void buttonsablon_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog;

            openFileDialog = new Microsoft.Win32.OpenFileDialog();

            openFileDialog.DefaultExt = ".xlsx";
            openFileDialog.Filter = "Excel fájlok (.xlsx)|*.xlsx";

            // The dialog opens in the record's template folder if that folder exists. Otherwise,
            // and when the path is empty, it opens in the folder returned by mproc.ExePath.
            if (!string.IsNullOrWhiteSpace(KexfejRecord.SablonEleresiUt))
            {
                if (System.IO.Directory.Exists(KexfejRecord.SablonEleresiUt))
                {
                    openFileDialog.InitialDirectory = KexfejRecord.SablonEleresiUt;
                }
                else
                {
                    openFileDialog.InitialDirectory = mproc.ExePath();
                }
            }
            else
            {
                openFileDialog.InitialDirectory = mproc.ExePath();
            }

            var Result = openFileDialog.ShowDialog();

            if (Result == true)
            {
                // The chosen file is stored as two parts, its folder and its bare file name.
                KexfejRecord.SablonEleresiUt = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
                KexfejRecord.Sablonnev = System.IO.Path.GetFileName(openFileDialog.FileName);
            }
        }
    }
}
