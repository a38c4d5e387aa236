/*
 * A WPF dialog that collects the settings for importing a user list into an EditableKexfejRecord
 * but does not store anything itself. On store, it checks that the template directory is given and
 * exists, and asks before overwriting when a list with the same code already exists for the year.
 * If the checks pass, it serializes FejParam into Record.kexfej_param and closes with true,
 * leaving the caller to read the record. Binding validation errors are counted to drive Tarolhat,
 * and Alt+T clicks the store button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for FelhListaImport.xaml
    /// 
    ///Felhasználói lista import
    /// </summary>
    public partial class FelhListaImport : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        private EditableKexfejRecord m_KexfejRecord;
        private int m_ErrorCount = 0;

        private berdataprovider dbclient = null;

        public FelhListaImport(berdataprovider DBClient, EditableKexfejRecord kexfejrec)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;
            KexfejRecord = kexfejrec;
            // Validates once at open so the bound controls show the record's current errors; the
            // result is not used.
            kexfejrec.IsValid(); //Ne akarja csak jelezni az error-t
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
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

        public bool Tarolhat //Validation belövi ezt is
        {
            get { return m_ErrorCount == 0; }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Both directory checks always run and each can show its own message. The
            // duplicate-code check then runs even if Vissza is already false.
            bool Vissza = true;

            if (string.IsNullOrWhiteSpace ( KexfejRecord.SablonEleresiUt ))
            {
                MessageBox.Show ( "A sablon elérési útját kötelező megadni", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error ) ;

                Vissza = false;
            }

            //Ez már egy falvédő kell hogy legyen, mert ez a könyvtár logikailag néha lehet, hogy üres, de azért itt pedig be van belőve alapból
            if (! System.IO.Directory.Exists(KexfejRecord.SablonEleresiUt))
            {
                MessageBox.Show("A sablon elérési útként megadott könyvtár nem létezik!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

                Vissza = false;
            }

            // Ev is cast to int for the lookup. Cancel returns at once, while OK lets the earlier
            // results decide.
            if (dbclient.Felh_KexfejKodExists((int)KexfejRecord.Ev,KexfejRecord.KexFejKod ))
            {
                if ( MessageBox.Show ( "Ilyen kódú lista már létezik. Szeretné felül írni!", "Kérdés", MessageBoxButton.OKCancel ) == MessageBoxResult.Cancel )
                {
                    Vissza = false;
                    return;
                }
            }

            if (Vissza)
            {

                //Fejparaméter kötése
                m_KexfejRecord.Record.kexfej_param = dbclient.KexfejParameterXmlbe(m_KexfejRecord.FejParam);

                DialogResult = true;
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // No edit session was opened here, so this only closes the dialog with false; no
            // CancelEdit is called.
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added increments the count and any other action decrements it; Tarolhat is true only
            // at zero.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt) //Ctrl esetén perverz billentyűkódot kapok vissza
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

        private void buttonsablon_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();

            // The Windows Forms folder dialog opens at the current path; only OK replaces
            // SablonEleresiUt.
            fd.SelectedPath = m_KexfejRecord.SablonEleresiUt;

            fd.Description = "Válassza ki, hogy hova mentse a program a listához kapcsolódó xlsx-t!";

            System.Windows.Forms.DialogResult result = fd.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                m_KexfejRecord.SablonEleresiUt = fd.SelectedPath;
            }
        }
    }
}
