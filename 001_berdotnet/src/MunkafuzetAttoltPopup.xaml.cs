/*
 * Copies formulas from one worksheet of a source list into one worksheet of the target list
 * (celkexfej). On open it reads the defined worksheet names from the target's template file and
 * selects the first. It then fills the source list with every Bexfej of the target's year and
 * selects the first. Choosing a source in the combo reloads the source worksheet names from that
 * source's template. The copy button refuses a target sheet that already has formulas, asks for
 * confirmation, then runs the copy in the data provider.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
namespace berdotnet
{
    public partial class MunkafuzetAttoltPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private ObservableCollection<EditableKexfejRecord> m_Listak = new ObservableCollection<EditableKexfejRecord>();
        /// <summary>
        /// Both worksheet lists are static, so every instance of the popup shares them and the
        /// latest assignment wins.
        /// </summary>
        private static List<KodTablaClass> m_Munkafuzetek = new List<KodTablaClass>();
        private static List<KodTablaClass> m_ForrasMunkafuzetek = new List<KodTablaClass>();
        private int m_ForrasKexfejId = 0;
        private EditableKexfejRecord m_CelKexfej;
        /// <summary>
        /// Nullable so the combo can hold no selection. Both ids start at 0 until a template
        /// supplies real sheet codes.
        /// </summary>
        private short? m_MunkafuzetId = 0;
        private short? m_ForrasMunkafuzetId = 0;
        private berdataprovider dbclient = null;
        private string tpath;
        public  event PropertyChangedEventHandler PropertyChanged;

        public MunkafuzetAttoltPopup(berdataprovider DBClient, EditableKexfejRecord celkexfej)
        {
            InitializeComponent();
            // DataContext is set before the properties below are assigned, so their change
            // notifications reach the bindings.
            this.DataContext = this;
            dbclient = DBClient;
            m_CelKexfej = celkexfej;
            tpath = mproc.ParameterezoTemplatePath();
            // The template path is the configured template folder joined by plain string
            // concatenation with the target's Sablonnev.
            Munkafuzetek = exceltools.GetDefinedWorksheetNames(tpath + celkexfej.Sablonnev);
            // Defaults to the first defined sheet. With no sheets, MunkafuzetId keeps its initial
            // 0.
            if (m_Munkafuzetek.Count > 0)
                MunkafuzetId = m_Munkafuzetek[0].Kod;
            ListaComboTolt();
        }
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
        }
        public int ForrasKexfejId
        {
            get { return m_ForrasKexfejId; }
            set
            {
                m_ForrasKexfejId = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ForrasKexfejId"));
                }
            }
        }
        public short? MunkafuzetId
        {
            get { return m_MunkafuzetId; }
            set
            {
                m_MunkafuzetId = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkafuzetId"));
                }
            }
        }
        public short? ForrasMunkafuzetId
        {
            get { return m_ForrasMunkafuzetId; }
            set
            {
                m_ForrasMunkafuzetId = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ForrasMunkafuzetId"));
                }
            }
        }
        public ObservableCollection<EditableKexfejRecord> Listak
        {
            get { return m_Listak; }
            set
            {
                m_Listak = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Listak"));
                }
            }
        }
        public List<KodTablaClass> Munkafuzetek
        {
            get { return m_Munkafuzetek; }
            set
            {
                m_Munkafuzetek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Munkafuzetek"));
                }
            }
        }
        public List<KodTablaClass> ForrasMunkafuzetek
        {
            get { return m_ForrasMunkafuzetek; }
            set
            {
                m_ForrasMunkafuzetek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ForrasMunkafuzetek"));
                }
            }
        }
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Guard: the copy is refused when the target sheet already has formula rows, and the
            // dialog stays open.
            if (dbclient.BexsorMunkafuzetParameterezett(m_CelKexfej.KexFejId, (short)MunkafuzetId)) 
            {
                MessageBox.Show("Ehhez a munkafüzethez már vannak képletek hozzárendelve, nem lehet áttölteni másik munkafüzetből a képleteket!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;

            }
            // Only OK proceeds. Cancel leaves the dialog open with nothing changed.
            if (MessageBox.Show("Biztosan szeretné áttölteni a képleteket?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string szHibaUzenet = string.Empty;
                // Arguments go source list, target list, source sheet, target sheet. The provider
                // fills szHibaUzenet through ref and returns false on failure.
                if (!dbclient.MunkafuzetMindenBexsorAttolt(m_ForrasKexfejId, m_CelKexfej.KexFejId, (int)m_ForrasMunkafuzetId, (int)m_MunkafuzetId, ref szHibaUzenet))
                {
                    // On failure the provider's message is added on a new line, and the dialog
                    // stays open so the user can retry.
                    MessageBox.Show("Hiba történt a képletek áttöltése közben!" + Environment.NewLine + szHibaUzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show("A képletek áttöltése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Only a successful copy closes the dialog with true.
                    DialogResult = true;
                }
            }
        }
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
        /// <summary>
        /// Rebuilds the source choices in place, so the ObservableCollection bound to the combo
        /// raises its own change events. Each Bexfej of the target's year is wrapped in an
        /// EditableKexfejRecord.
        /// </summary>
        private void ListaComboTolt()
        {
            List<Bexfej> Bexfejek = dbclient.GetAllBexfej((int)m_CelKexfej.Ev);
            m_Listak.Clear();
            foreach (Bexfej act in Bexfejek)
            {
                m_Listak.Add(new EditableKexfejRecord(dbclient, act));
            }
            if (m_Listak.Count > 0)
                ForrasKexfejId = m_Listak[0].KexFejId;
            else
                ForrasKexfejId = 0;
            // Raised in addition to the collection events, so any binding to the Listak property
            // itself also refreshes.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Listak"));
            }
        }
        private void listaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Looks up the source by the current ForrasKexfejId within the target's year. If no
            // record is found, the source sheet list and selection stay as they were.
            Bexfej forrasexc = dbclient.GetBexfej((int)m_CelKexfej.Ev, m_ForrasKexfejId);
            if (forrasexc != null)
            {
                // Assigns the static field directly and not through the property. The notification
                // is raised by hand below, after the default sheet has been picked.
                m_ForrasMunkafuzetek = exceltools.GetDefinedWorksheetNames(tpath + forrasexc.exc_sablonnev);
                // When the source template has no defined sheets, ForrasMunkafuzetId keeps its
                // previous value.
                if (m_ForrasMunkafuzetek.Count > 0)
                    ForrasMunkafuzetId = m_ForrasMunkafuzetek[0].Kod;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ForrasMunkafuzetek"));
                }
            }
        }
    }
}
