/*
 * A WPF dialog that edits one EditableKexfejRecord and binds to itself as its own DataContext. The
 * constructor starts an edit on the record, loads the xlsx template names and fills Nyomtatvanyok
 * for the record's Ev. A count of validation errors decides Tarolhat, and Tarolhat gates the Alt+T
 * shortcut. Saving first writes FejParam into Record.kexfej_param, then calls BexfejMuv as an
 * insert or a modify. For a new record with Meglevo set, MindenBexsorAttolt then runs from
 * KivalKexfejId, and the edit ends with DialogResult true only if every step succeeds. A period
 * selection refills Listak from GetAllBexfej for m_Ev.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;

namespace berdotnet
{
    public partial class kexfejpopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableKexfejRecord m_KexfejRecord;
        /// <summary>
        /// Cleared and refilled in place by ListaComboTolt, so bindings to this same collection
        /// instance see the new items.
        /// </summary>
        private ObservableCollection<EditableKexfejRecord> m_Listak = new ObservableCollection<EditableKexfejRecord>();
        private ObservableCollection<EditableApehNyomtRecord> m_Nyomtatvanyok = new ObservableCollection<EditableApehNyomtRecord>();
        private List<string> m_Sablonok = new List<string>();
        private short m_Ev;
        /// <summary>
        /// Count of active WPF validation errors, kept by Validation_Error; Tarolhat is true only
        /// while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private bool m_Meglevo = false;
        /// <summary>
        /// Source id passed to MindenBexsorAttolt when a new record is saved with Meglevo set;
        /// ListaComboTolt sets it to the first listed entry, or 0 if the list is empty.
        /// </summary>
        private int m_KivalKexfejId = 0;

        public kexfejpopup(berdataprovider DBClient, EditableKexfejRecord kexfejrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            KexfejRecord = kexfejrec;
            KexfejRecord.BeginEdit();
            // Closing from the window frame leaves DialogResult null, so the edit is rolled back
            // here. The buttons set DialogResult themselves, so a cancel already done by
            // MegsemButton_Click is not repeated.
            this.Closing += (s, e) => { if (this.DialogResult == null) KexfejRecord.CancelEdit(); };
            LoadSablons();
            // Reads KexfejRecord.Ev.Value, so it has to run after KexfejRecord is assigned above.
            NyomtatvanyComboTolt();

        }
        public string WindowTitle { get { return m_WindowTitle; } set { m_WindowTitle = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle")); } }
        public bool Meglevo { get { return m_Meglevo; }
            set {  m_Meglevo = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Meglevo")); } }
        public int KivalKexfejId { get { return m_KivalKexfejId; } set { m_KivalKexfejId = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KivalKexfejId")); } }
        public ObservableCollection<EditableKexfejRecord> Listak { get { return m_Listak; } set { m_Listak = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Listak")); } }

        public ObservableCollection<EditableApehNyomtRecord> Nyomtatvanyok { get { return m_Nyomtatvanyok; } set { m_Nyomtatvanyok = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Nyomtatvanyok")); } }
        public void LoadSablons()
        {
            // Directory.GetFiles throws if the template directory does not exist; only file names
            // without the path are kept.
            string[] files = Directory.GetFiles(mproc.ParameterezoTemplatePath(), "*.xlsx");
            // A new list is built on each call and no change notification is raised, so bindings
            // that already read Sablonok keep the old list.
            m_Sablonok = new List<string>();
            foreach (var item in files)
            {
                m_Sablonok.Add(Path.GetFileName(item));
            }
        }
        public List<string> Sablonok { get { return m_Sablonok; } }
        public short Ev { get { return m_Ev; } set { m_Ev = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Ev")); } }
        public List<idoszakwidthparams> Idoszakok { get { return prgvar.idoszakok; } }
        public EditableKexfejRecord KexfejRecord { get { return m_KexfejRecord; } set { m_KexfejRecord = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KexfejRecord")); } }
        public bool Tarolhat { get { return m_ErrorCount == 0; } }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (KexfejRecord.IsValid())
            {
                bool Ok = true;
                string sHiba = string.Empty;
                // The FejParam is serialized before BexfejMuv so that the stored Record carries
                // the current parameters.
                m_KexfejRecord.Record.kexfej_param = dbclient.KexfejParameterXmlbe(m_KexfejRecord.FejParam);
                // UjKexfej picks Rogzites for a new record and Modositas otherwise; on failure
                // sHiba receives the error text.
                if (dbclient.BexfejMuv(KexfejRecord.Record, KexfejRecord.UjKexfej ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref sHiba))
                {
                    if (KexfejRecord.UjKexfej && m_Meglevo)
                    { 
                        // If this step fails, the record itself has already been stored, but the
                        // dialog stays open with the edit still pending.
                        if (!dbclient.MindenBexsorAttolt(m_KivalKexfejId, KexfejRecord.KexFejId, ref sHiba))
                        {
                            MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + sHiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            Ok = false;
                        }
                    }
                    if (Ok)
                    {
                        // EndEdit runs only after all storage steps succeed; setting DialogResult
                        // closes the dialog with true.
                        KexfejRecord.EndEdit();
                        DialogResult = true;
                    }
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + sHiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }


            }
            else
            {
                // When IsValid fails, nothing is stored and the dialog stays open.
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            KexfejRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Added raises the count and any other action lowers it; notifying Tarolhat lets bound
            // controls follow the new state.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Alt alone, so Alt+Shift+T does nothing; while Alt is held, WPF
            // reports the letter in SystemKey, not Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising Click sends the shortcut through TarolButton_Click, the same
                        // path as a mouse click.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));

                        break;
                }
            }
        }




        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Attached once on Loaded, so a left click on the window that no child handles starts
            // dragging the window.
            MouseLeftButtonDown += new MouseButtonEventHandler((a, b) =>
            {
                DragMove();
            });
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListaComboTolt();
        }

        private void ListaComboTolt()
        {
            // Uses m_Ev, set through Ev, not KexfejRecord.Ev.
            List<Bexfej> fejek = dbclient.GetAllBexfej((int)m_Ev);
            m_Listak.Clear();
            foreach (Bexfej elem in fejek)
            {
                m_Listak.Add(new EditableKexfejRecord(dbclient, elem));
            }
            if (m_Listak.Count > 0)
            {
                KivalKexfejId = m_Listak[0].KexFejId;
            }
            else
            {
                KivalKexfejId = 0;
            }
            // Raised although the collection instance is unchanged; the Clear and Add calls
            // already notify through ObservableCollection.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Listak"));
        }

        private void NyomtatvanyComboTolt()
        {
            // The list depends on the record's Ev and is filled once, from the constructor.
            List<ApehNyomt> nyomtatvanyok = dbclient.GetAllApehNyomtForList(m_KexfejRecord.Ev.Value);
            m_Nyomtatvanyok.Clear();
            foreach (ApehNyomt elem in nyomtatvanyok)
            {
                m_Nyomtatvanyok.Add(new EditableApehNyomtRecord(dbclient, elem));
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Nyomtatvanyok"));
        }
    }
}
