/*
 * Runs a modal dialog for editing an EditableApehnyomtKepletRecord. The constructor interprets the
 * record's formula and opens an edit; Rendben commits it, and Mégsem or a close without
 * DialogResult rolls it back. Two buttons open KifSzerkWindow expression editors for the display
 * condition and for the value formula, and write the result back only on OK. Application modes
 * valid for the record's year are loaded into m_Alkmods once and reused, with their checked flags
 * reset before each selection dialog. Three buttons share one variable-picker flow: m_ValtHivo
 * records which text box asked, and the chosen string, optionally carrying a parenthesized mode
 * list, is inserted at that box's caret.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using NumericTextBox;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for ApehNyomtKepletSzerkesztPopup.xaml
    /// </summary>
    public partial class ApehNyomtKepletSzerkesztPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private short m_Ev;
        private string m_WindowTitle = "";

        private EditableApehnyomtKepletRecord m_ApehKepletRecord;

        private int m_ErrorCount = 0;
        private berdataprovider  dbclient = null;

        /// <summary>
        /// Null until the first mode dialog or mode-restricted variable insert; after that the same
        /// collection is reused instead of being reloaded from the provider.
        /// </summary>
        private ObservableCollection<EditableAlkmodRecord> m_Alkmods = null;

        private Int16 m_ValtKivalSorrend = 0;
        private Int16 m_ValtKivalSorrendTovabbi = 0;
        private Int16 m_ValtKivalTab = 0;
        private string m_ValtKivalTreeItem = string.Empty;

        /// <summary>
        /// Identifies the text box that receives a picked variable: 1 is tbSzoveg, 2 is
        /// tbIgazSzoveg and 3 is tbHamisSzoveg. It is set by the calling button before Valtozobeker
        /// and read by ValtozoVisszaIr after the picker closes; any other value inserts nothing.
        /// </summary>
        private Int16 m_ValtHivo;
        /// <summary>
        /// Holds the picked variable string between the picker closing and the optional mode dialog
        /// closing, so it can be modified before insertion.
        /// </summary>
        private string m_Kivalasztott = string.Empty;

        public ApehNyomtKepletSzerkesztPopup(berdataprovider DBClient, EditableApehnyomtKepletRecord kepletrec)
        {
            InitializeComponent();

            DataContext = this;

            dbclient = DBClient;

            m_ApehKepletRecord = kepletrec;
            m_ApehKepletRecord.KepletErtelmez();
            m_ApehKepletRecord.BeginEdit();
            // Closing from the title bar leaves DialogResult null, so the edit is rolled back;
            // after either button, DialogResult is already set and nothing happens here.
            this.Closing += (s, e) => { if (this.DialogResult == null) m_ApehKepletRecord.CancelEdit(); };
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public EditableApehnyomtKepletRecord ApehKepletRecord
        {
            get { return m_ApehKepletRecord; }
            set
            {
                // Assigning the same instance again raises no PropertyChanged, which avoids
                // needless rebinding.
                if (m_ApehKepletRecord == value) return;

                m_ApehKepletRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ApehKepletRecord"));

            }
        }

        public Boolean Tarolhat { get { return m_ErrorCount == 0; } }

        public Int16 Ev { get { return m_Ev; } set { m_Ev = value; } }

        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the record's edit is committed; nothing is written to the data provider in this
            // window, and no validation check is made first.
            m_ApehKepletRecord.EndEdit();
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_ApehKepletRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.R:
                        // Alt+R acts as Rendben only while no validation errors are present,
                        // mirroring the Tarolhat flag.
                        if (Tarolhat) RendbenButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, RendbenButton));
                        break;
                    default:
                        break;
                }
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown +=
                (a, b) =>
                {
                    DragMove();
                };
        }

        private void FeltetelSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            // The editor starts from the current condition text and the record's Kifkiert value,
            // and uses the record's year.
            KifSzerkWindow w = new KifSzerkWindow(dbclient, m_ApehKepletRecord.KepletFeltetel, m_ApehKepletRecord.Kifkiert);
            w.Owner = this;
            w.WindowTitle = "Kifejezés szerkesztő - " + m_ApehKepletRecord.NyomtipAzon + ": " + m_ApehKepletRecord.Kod + " - feltételes megjelenítés";
            w.SzamfejtPar = false;
            w.Ev = m_ApehKepletRecord.Ev;
            w.Closed += new EventHandler(kifwind_Closed);
            w.ShowDialog();
        }

        private void kifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow w = sender as KifSzerkWindow;
            if (w != null)
            {
                w.Closed -= new EventHandler(kifwind_Closed);

                if (w.DialogResult.HasValue && w.DialogResult.Value)
                {
                    // The condition is replaced only when the editor closes with OK; a cancelled
                    // editor leaves it unchanged.
                    m_ApehKepletRecord.KepletFeltetel = w.Kifejezes;
                }
            }
        }

        private void KiszamolandoSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            KifSzerkWindow w = new KifSzerkWindow(dbclient, m_ApehKepletRecord.KiszamolandoKeplet, m_ApehKepletRecord.Kifkiert);
            w.Owner = this;
            w.WindowTitle = "Kifejezés szerkesztő - " + m_ApehKepletRecord.NyomtipAzon + ": " + m_ApehKepletRecord.Kod + " - Mező értékének képlete";
            w.SzamfejtPar = false;
            w.Ev = m_ApehKepletRecord.Ev;
            w.Closed += new EventHandler(ertekkifwind_Closed);
            w.ShowDialog();
        }

        private void ertekkifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow w = sender as KifSzerkWindow;
            if (w != null)
            {
                w.Closed -= new EventHandler(ertekkifwind_Closed);

                if (w.DialogResult.HasValue && w.DialogResult.Value)
                {
                    m_ApehKepletRecord.KiszamolandoKeplet = w.Kifejezes;
                }
            }
        }

        private void AlkmodkijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // The first click builds the list from the provider with checks taken from Alkmodok.
            // Later clicks reuse the list but reset every check from Alkmodok, which discards
            // ticks left over from a cancelled dialog or from the variable flow.
            if (m_Alkmods == null)
            {
                AlkmodBetolt();
            }
            else
            {
                AlkmodKijeloltAllit();
            }

            AlkmodKijelolPopup w = new AlkmodKijelolPopup(m_Alkmods);
            w.Owner = this;
            w.Closed += new EventHandler(akijel_Closed);
            w.WindowTitle = "Alkalmazás módok kijelölése szűréshez";
            w.ShowDialog();
        }

        private void akijel_Closed(object sender, EventArgs e)
        {
            AlkmodKijelolPopup w = sender as AlkmodKijelolPopup;
            if (w != null)
            {
                w.Closed -= new EventHandler(akijel_Closed);

                if (w.DialogResult.HasValue && w.DialogResult.Value)
                {
                    string alks = string.Empty;

                    foreach (EditableAlkmodRecord ar in w.AlkmodKijelRecords)
                    {
                        // The mode keys of the checked entries are concatenated in list order:
                        // with modes A, B and C and only A and C checked, the result is "AC". With
                        // nothing checked, the result is an empty string, which clears the
                        // record's modes.
                        if (ar.AlkmodKijelolt) alks += ar.AlkKar;
                    }

                    m_ApehKepletRecord.Alkmodok = alks;
                }
            }
        }
        private void AlkmodBetolt()
        {
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();

            List<Alkmod> alkmods = dbclient.GetAllErvenyesAlkmod(m_ApehKepletRecord.Ev);

            foreach (Alkmod alkrec in alkmods)
            {
                // A mode starts checked when its key occurs in the record's Alkmodok string: for
                // example, with "AC", modes A and C are ticked and B is not. Alkmodok must be
                // non-null here.
                if (ApehKepletRecord.Alkmodok.Contains(alkrec.alk_kar))
                {
                    m_Alkmods.Add(new EditableAlkmodRecord(dbclient, alkrec, true));
                }
                else
                {
                    m_Alkmods.Add(new EditableAlkmodRecord(dbclient, alkrec, false));
                }
            }
        }

        /// <summary>
        /// Gives every mode the same checked state; the variable flow uses it with false so the
        /// user starts from an empty selection.
        /// </summary>
        private void AlkmodBetolt(Boolean kijelolt)
        {
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();

            List<Alkmod> alkmods = dbclient.GetAllErvenyesAlkmod(m_ApehKepletRecord.Ev);

            foreach (Alkmod alkrec in alkmods)
            {
                m_Alkmods.Add(new EditableAlkmodRecord(dbclient, alkrec, kijelolt));
            }
        }

        private void AlkmodKijeloltAllit()
        {
            foreach (EditableAlkmodRecord alk in m_Alkmods)
            {
                if (m_ApehKepletRecord.Alkmodok.Contains(alk.AlkKar)) alk.AlkmodKijelolt = true;
                else alk.AlkmodKijelolt = false;
            }
        }

        /// <summary>
        /// Resets an already loaded list to a uniform state instead of rebuilding it from the
        /// provider.
        /// </summary>
        private void AlkmodKijeloltAllit(Boolean kijelolt)
        {
            foreach (EditableAlkmodRecord alk in m_Alkmods)
            {
                alk.AlkmodKijelolt = kijelolt;
            }
        }

        private void ValtKivalButton_Click(object sender, RoutedEventArgs e)
        {
            m_ValtHivo = 1;
            Valtozobeker();
        }

        private void Valtozobeker()
        {
            // The picker state fields are shared by all three calling buttons, so the picker
            // reopens at the last position whichever box asked.
            ValtozoValasztPopup w = new ValtozoValasztPopup(dbclient, m_ValtKivalSorrend, m_ValtKivalSorrendTovabbi, m_ValtKivalTab, m_ValtKivalTreeItem);
            w.Owner = this;
            w.WindowTitle = "Változók, további adatok kiválasztása";
            w.Closed += new EventHandler(valtwind_Closed);
            w.ShowDialog();
        }

        private void valtwind_Closed(object sender, EventArgs e)
        {
            ValtozoValasztPopup w = sender as ValtozoValasztPopup;
            if (w != null)
            {
                w.Closed -= new EventHandler(valtwind_Closed);

                // The state is saved even when the picker is cancelled, so the next open restores
                // the position.
                m_ValtKivalSorrend = w.Sorrend;
                m_ValtKivalSorrendTovabbi = w.SorrendTovabbi;
                m_ValtKivalTab = w.SelectedTab;
                m_ValtKivalTreeItem = w.AkttreeItem;

                if (w.DialogResult.HasValue && w.DialogResult.Value)
                {
                    m_Kivalasztott = w.Kivalstring;

                    // OK inserts the variable unchanged. Cancel does not abort the insert: it
                    // opens the mode dialog with nothing checked, so the variable can be limited
                    // to chosen modes.
                    if (MessageBox.Show("Minden alkalmazás módnál szeretné megjeleníteni a változó értékét?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        ValtozoVisszaIr();
                    }
                    else
                    {
                        if (m_Alkmods == null)
                        {
                            AlkmodBetolt(false);
                        }
                        else
                        {
                            AlkmodKijeloltAllit(false);
                        }

                        AlkmodKijelolPopup wa = new AlkmodKijelolPopup(m_Alkmods);
                        wa.Owner = this;
                        // akijelv_Closed, not akijel_Closed, handles this dialog, so the checked
                        // modes go into the variable string and are not stored on the record.
                        wa.Closed += new EventHandler(akijelv_Closed);
                        wa.WindowTitle = "Alkalmazás módok kijelölése szűréshez";
                        wa.ShowDialog();
                    }
                }
            }
        }

        private void ValtozoVisszaIr()
        {
            switch (m_ValtHivo)
            {
                case 1:
                    tbSzoveg.Text = tbSzoveg.Text.Insert(tbSzoveg.CaretIndex, m_Kivalasztott);
                    break;
                case 2:
                    tbIgazSzoveg.Text = tbIgazSzoveg.Text.Insert(tbIgazSzoveg.CaretIndex, m_Kivalasztott);
                    break;
                case 3:
                    tbHamisSzoveg.Text = tbHamisSzoveg.Text.Insert(tbHamisSzoveg.CaretIndex, m_Kivalasztott);
                    break;
                default:
                    break;
            }
        }

        private void akijelv_Closed(object sender, EventArgs e)
        {
            AlkmodKijelolPopup w = sender as AlkmodKijelolPopup;
            if (w != null)
            {
                w.Closed -= new EventHandler(akijel_Closed);

                if (w.DialogResult.HasValue && w.DialogResult.Value)
                {
                    string alks = string.Empty;

                    foreach (EditableAlkmodRecord ar in w.AlkmodKijelRecords)
                    {
                        if (ar.AlkmodKijelolt) alks += ar.AlkKar;
                    }

                    // The mode list is placed in parentheses after the first character: for
                    // example, a picked "XYZ" with modes "AC" becomes "X(AC)YZ". The picked string
                    // must have at least one character for Substring(0, 1).
                    m_Kivalasztott = m_Kivalasztott.Substring(0, 1) + '(' + alks + ')' + m_Kivalasztott.Substring(1, m_Kivalasztott.Length - 1);

                    // If the mode dialog is cancelled, this is not reached, so nothing is inserted
                    // into the text box.
                    ValtozoVisszaIr();
                }
            }
        }//akijelv_Closed

        private void IgazValtKivalButton_Click(object sender, RoutedEventArgs e)
        {
            // This marks tbIgazSzoveg as the target before the shared picker flow runs.
            m_ValtHivo = 2;
            Valtozobeker();
        }

        private void HamisValtKivalButton_Click(object sender, RoutedEventArgs e)
        {
            // This marks tbHamisSzoveg as the target before the shared picker flow runs.
            m_ValtHivo = 3;
            Valtozobeker();
        }
    }
}
