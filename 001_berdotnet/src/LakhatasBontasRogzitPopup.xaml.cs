/*
 * A WPF dialog for editing one EditableLakhatasBontasRecord inside a BeginEdit/EndEdit/CancelEdit
 * transaction. It binds to itself and offers a fixed list of years, the employee's
 * DolgalkValasztashoz entries and, when the company setting allows, a currency list. On save it
 * validates the record and asks dbclient for Szfej records the change affects. If there are any,
 * it asks the user to confirm, listing their dates. After the record is stored, it flags each of
 * those Szfej records and saves them in turn. Closing without a DialogResult rolls the edits back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;


namespace berdotnet
{
    public partial class LakhatasBontasRogzitPopup : Window, INotifyPropertyChanged
    {
        #region Constructors

        private string m_WindowTitle = "";
        /// <summary>
        /// Counts the binding validation errors currently raised on the form. Validation_Error
        /// keeps it up to date, and Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Holds twenty consecutive years: index 0 is 2025 and index 19 is 2044.
        /// </summary>
        private short[] m_Evek = new short[20];
        private List<DolgalkValasztashoz> m_DolgAlkmodok = null;
        /// <summary>
        /// Starts as an empty list and is filled only when VanDevizas holds, so bindings never see
        /// null.
        /// </summary>
        private List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        EditableLakhatasBontasRecord m_LakhatasBontasRecord;
        berdataprovider dbclient = null;

        public LakhatasBontasRogzitPopup(berdataprovider DBClient, EditableLakhatasBontasRecord lakhatasbontasrecord)
        {
            this.InitializeComponent();
            // The window is its own DataContext, so the XAML binds directly to the properties
            // below.
            this.DataContext = this;
            dbclient = DBClient;

            for (int i = 0; i < 20; i++)
            {
                m_Evek[i] = (short)(2025 + i);
            }

            // Uses the DolgKod of the incoming record, so a null record fails here before anything
            // is bound.
            m_DolgAlkmodok = dbclient.GetDolgAlkForDolg(lakhatasbontasrecord.DolgKod);

            LakhatasBontasRecord = lakhatasbontasrecord;
            if (VanDevizas){
                DevizaComboTolt();
            }
            
            // The edit transaction starts only after the record is assigned. The Closing handler
            // cancels it only when DialogResult is still null. The save and cancel paths set
            // DialogResult themselves, so closing the window any other way discards the edits.
            LakhatasBontasRecord.BeginEdit();
            this.Closing += (s, e) => { if (this.DialogResult == null) LakhatasBontasRecord.CancelEdit(); };
        }

        #endregion // Constructors


        #region Public Properties

        public List<KodTablaStringClass> Devizak
        {
            get
            {
                return m_Devizak;
            }
        }
        /// <summary>
        /// Appends to m_Devizak without clearing it, so each extra call adds the items again. Each
        /// label is devnev followed by devrovnev in parentheses, for example "Name (CODE)".
        /// </summary>
        public void DevizaComboTolt()
        {
            List<BDevizaTip> lst = dbclient.GetAllDevizaTip();

            if (lst != null && lst.Count > 0)
            {
                foreach (BDevizaTip lstitem in lst)
                {
                    m_Devizak.Add(new KodTablaStringClass() { Kod = lstitem.devrovnev, Nev = lstitem.devnev + " (" + lstitem.devrovnev + ")" });
                }
            }
        }

        public bool VanDevizas
        {
            get{
                // Reads a global company setting, so the value is fixed for this dialog only if
                // that setting does not change.
                return prgvar.CegAltPar.VanDevizasDolgozo == 1;
            }
        }

        public List<DolgalkValasztashoz> DolgAlkmodok
        {
            get
            {
                return m_DolgAlkmodok;
            }
        }

        public short[] Evek
        {
            get
            {
                return m_Evek;
            }

            set
            {
                // This is a reference comparison, so assigning a different array with equal
                // contents still raises PropertyChanged.
                if (m_Evek == value) return;

                m_Evek = value;

                if (PropertyChanged != null){
                    PropertyChanged(this, new PropertyChangedEventArgs("Evek"));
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

                if (PropertyChanged != null){
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
        }

        public EditableLakhatasBontasRecord LakhatasBontasRecord
        {
            get{
                return m_LakhatasBontasRecord;
            }

            set{
                m_LakhatasBontasRecord = value;

                if (PropertyChanged != null){
                    PropertyChanged(this, new PropertyChangedEventArgs("LakhatasBontasRecord"));
                }
            }
        }

#endregion // Public Properties

#region Events

public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

#endregion // Events

#region Eventhandlers

private void TarolButton_Click(object sender, RoutedEventArgs e)
{
    string szoveg = string.Empty;
    bool hiba = false;

    if (m_LakhatasBontasRecord.IsValid())
    {
        string torzskod = string.Empty;
        List<Szfej> lstszfej = null;

        // Returns the Szfej records that this cached and edited record would affect. Null and
        // empty both mean there is nothing to confirm or flag.
        lstszfej = dbclient.VanSzfejLakhatasihoz(m_LakhatasBontasRecord.Cache, m_LakhatasBontasRecord.Record);
        
        bool folyatat = true;
        
        if (lstszfej != null && lstszfej.Count > 0)
        {
            string datumstring = string.Empty;
            
            foreach (Szfej lstszfejrecord in lstszfej)
            {
                // The dates are joined with commas and no spaces, each formatted as
                // year.month.day.
                if (datumstring != string.Empty) datumstring += ",";
                datumstring += lstszfejrecord.fej_datum.ToString("yyyy.MM.dd");
            }
            
            // Only OK continues. Cancel leaves folyatat false, which leads to the else branch
            // below that sets hiba and shows the error box.
            folyatat = MessageBox.Show("A lakhatási támogatás Ön által végre hajtott módosítása befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine + datumstring + Environment.NewLine + "Amennyiben letárolja a módosításokat kérem számoltassa át a fenti számfejtéseket." + Environment.NewLine + "Biztos tárolja a módosítást?",
            "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
        }

        if (folyatat)
        {
            
            // A new record is stored with the Rogzites operation and an existing one with
            // Modositas.
            if (dbclient.LakhatasBontasMuv(m_LakhatasBontasRecord.Record, (m_LakhatasBontasRecord.UjLakhatasBontas ? (short)MuvType.Rogzites : (short)MuvType.Modositas), ref torzskod))
            {
                if (lstszfej != null && lstszfej.Count > 0)
                {
                    foreach (Szfej lstszfejrecord in lstszfej)
                    {
                        // Each affected Szfej gets the value 15 and is saved with operation 1. The
                        // loop stops at the first failed save, and szoveg then carries the text
                        // shown in the error box.
                        lstszfejrecord.fej_hibasszamfejt = 15;
                        if (!dbclient.SzfejMuv(lstszfejrecord, 1, ref szoveg)){
                            hiba = true;
                            break;
                        }
                    }
                }

                // Runs once the record itself is stored, even if a Szfej update failed. Setting
                // DialogResult closes the dialog, and because it is no longer null the Closing
                // handler does not cancel the edit.
                this.LakhatasBontasRecord.EndEdit();
                DialogResult = true;
            }
            else
            {
                hiba = true;
            }
        }
        else
        {
            hiba = true;
        }

        if (!hiba)
        {
            MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        else
        {
            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + szoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
    else
    {
        MessageBox.Show("Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
    }
} // TarolButton_Click

private void MegsemButton_Click(object sender, RoutedEventArgs e)
{
    this.LakhatasBontasRecord.CancelEdit();
    this.DialogResult = false;
} // MegsemButton_Click

void Window_PreviewKeyDown(object sender, KeyEventArgs e)
{
    // With Alt held, WPF reports the letter in SystemKey rather than Key. The exact comparison
    // means combinations such as Alt+Shift do not match.
    if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
    {
        switch (e.SystemKey)
        {
            case Key.T:
                // Alt+T clicks the save button only while it is enabled. Alt+S always triggers the
                // cancel path.
                if (this.TarolButton.IsEnabled)
                {
                    this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                }
                break;
            case Key.S:
                this.MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.MegsemButton));
                break;
        }
    }
} //Window_PreviewKeyDown

private void Window_Loaded(object sender, RoutedEventArgs e)
{
    // Lets the borderless-style window be dragged by pressing the left mouse button anywhere on
    // it.
    this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
}

private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
{
    // Added errors increase the count and removed errors decrease it. The Tarolhat notification
    // then refreshes any binding that depends on it.
    if (e.Action == ValidationErrorEventAction.Added)
        m_ErrorCount++;
    else
        m_ErrorCount--;

    if (PropertyChanged != null){
        PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
    }
}

public bool Tarolhat
{
    get
    {
        return (m_ErrorCount == 0);
    }
}

private void IsmetelButton_Click(object sender, RoutedEventArgs e)
{
    // Copies Ertek1 into Ertek2 through Ertek12, so all twelve values end up equal to the first.
    this.LakhatasBontasRecord.Ertek2 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek3 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek4 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek5 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek6 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek7 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek8 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek9 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek10 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek11 = this.LakhatasBontasRecord.Ertek1;
    this.LakhatasBontasRecord.Ertek12 = this.LakhatasBontasRecord.Ertek1;
}

#endregion //Eventhandlers

} //class LakhatasBontasRogzitPopup


} //namespace berdotnet
