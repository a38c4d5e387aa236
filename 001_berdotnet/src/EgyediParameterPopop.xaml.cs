/*
 * Modal dialog for editing one wage-parameter record belonging to the given EditableSzamsorRecord.
 * It puts the record into edit mode, looks up display names through AlkmodNev and
 * GetDolgNevForDolgAlk, and binds to itself. Storing is allowed only while a counter of live
 * validation errors is zero, and validation events raise and lower that counter. The formula
 * button opens a nested KifSzerkWindow and copies its expression into ParKeplet when that window
 * closes with a true result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


using System.Windows.Input;
using NumericTextBox;


namespace berdotnet
{
    public partial class EgyediParameterPopop : Window, INotifyPropertyChanged
    {
        private EditableBerParameterRecord m_BerParRecord;
        private EditableSzamsorRecord m_SzamsorRecord;
        private string m_WindowTitle = "";
        private berdataprovider dbclient = null;
        private string m_AlkmodNev = string.Empty;
        private string m_DolgozoNev = string.Empty;
        private bool m_AlkmodhozRendel = false;
        private int m_ErrorCount = 0;

        /// <summary>
        /// Edits go directly into the passed berpar object; setting InEditMode here is what lets
        /// Tarolhat become true. Both name lookups run once, so DolgozoNev and AlkmodNev never
        /// change afterwards.
        /// </summary>
        public EgyediParameterPopop(berdataprovider DBClient, EditableSzamsorRecord szamsor, EditableBerParameterRecord berpar, bool alkmodhoz)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
            AlkmodhozRendel = alkmodhoz;
            m_BerParRecord = berpar;
            m_BerParRecord.InEditMode = true;
            m_SzamsorRecord = szamsor;
            m_AlkmodNev = dbclient.AlkmodNev(m_SzamsorRecord.AlkKar);
            m_DolgozoNev = dbclient.GetDolgNevForDolgAlk(m_SzamsorRecord.DolgAlkId);
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }

        public bool AlkmodhozRendel
        {
            get { return m_AlkmodhozRendel; }
            set { m_AlkmodhozRendel = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AlkmodhozRendel")); }
        }

        /// <summary>
        /// True only with zero outstanding validation errors and the record in edit mode; for
        /// example, two errors added and one removed leaves the count at 1, so storing stays off.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0 && m_BerParRecord.InEditMode;
            }
        }

        /// <summary>
        /// An Added action raises the count and any other action lowers it, then Tarolhat is
        /// announced again so bindings on it re-evaluate.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public EditableSzamsorRecord SzamsorRecord
        {
            get { return m_SzamsorRecord; }
        }

        public EditableBerParameterRecord BerParRecord
        {
            get { return m_BerParRecord; }
            set
            {
                m_BerParRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BerParRecord"));
                }
            }
        }

        public string DolgozoNev
        {
            get { return m_DolgozoNev; }
        }

        public string AlkmodNev
        {
            get { return m_AlkmodNev; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove lets the user move the window by holding the left mouse button on it.
            MouseLeftButtonDown += delegate { DragMove(); };
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and returns that value
            // from ShowDialog.
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            // The editor gets the current ParKeplet and Kifkiert, plus the year, AlkKar and
            // JogcimKod; the title joins the employee name, AlkMegnev, JogcimKod and JogMegnev.
            KifSzerkWindow kifwind = new KifSzerkWindow(dbclient, m_BerParRecord.ParKeplet, m_BerParRecord.Kifkiert);
            kifwind.Owner = this;
            kifwind.WindowTitle = "Kifejezés szerkesztő - "+m_DolgozoNev+" "+m_BerParRecord.AlkMegnev+": "+m_BerParRecord.JogcimKod +"-"+ m_BerParRecord.JogMegnev;
            kifwind.Alkkar = m_BerParRecord.AlkKar;
            kifwind.Jogcimkod = m_BerParRecord.JogcimKod;
            kifwind.SzamfejtPar = true;
            kifwind.Ev = m_BerParRecord.Ev;
            // Closed fires before ShowDialog returns, so ParKeplet is already updated when this
            // method ends.
            kifwind.Closed += kifwind_Closed;
            kifwind.ShowDialog();
        }

        private void kifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow asWindow = sender as KifSzerkWindow;
            if (asWindow != null)
            {
                // Unsubscribing releases the handler; ParKeplet changes only when the editor
                // closed with DialogResult true, so a cancelled or closed editor leaves it as it
                // was.
                asWindow.Closed -= kifwind_Closed;
                if (asWindow.DialogResult.HasValue && asWindow.DialogResult.Value)
                {
                    m_BerParRecord.ParKeplet = asWindow.Kifejezes;
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt combinations arrive as Key.System with the real key in SystemKey, and Modifiers
            // must be exactly Alt, so Alt+Shift+T does nothing. Alt+T stores only when Tarolhat
            // allows it; Alt+S always cancels.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }

        }
    }
}
