/*
 * Lets the user reload four kinds of parameter data into the database through the berdataprovider
 * passed in: base parameters for the current period, and wage, ANYK and list parameters for the
 * year held in Ev. Each handler asks for OK/Cancel confirmation, locates a template and reports
 * success or failure in a message box. The first three handlers load a sablon from the provider
 * and compare its verzio with the version that GetFrissitDatFromIdoszak reports for the period,
 * importing only when the template is not older. The list handler builds the file path itself and
 * calls Excelparamimport.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_parameterbetolt.xaml
    /// </summary>
    public partial class wind_parameterbetolt : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Selected year, which starts as the current period's id. The wage, ANYK and list handlers
        /// read this field, so bindings must write it through Ev.
        /// </summary>
        private short m_Ev;
        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_parameterbetolt(berdataprovider DBClient)
        {
            InitializeComponent();

            // Binding to itself lets the XAML reach Ev and Idoszakok directly.
            this.DataContext = this;

            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;
        }

        public short Ev
        {
            get
            {
                return m_Ev;
            }
            set
            {
                m_Ev = value;
                // Raises PropertyChanged so bound controls refresh; there is no equality check, so
                // the value is stored and announced even when it is unchanged.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }

        /// <summary>
        /// Returns the shared prgvar.idoszakok list itself and never raises a change notification,
        /// so edits made elsewhere show only when the binding rereads it.
        /// </summary>
        public List<berdotnet.idoszakwidthparams> Idoszakok
        {
            get { return berdotnet.prgvar.idoszakok; }
        }

        private void AlapParButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztosan frissíteni szeretné az alapparamétereket?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // A null sablon means no base parameter file was found in the template directory,
                // and the else branch reports that.
                sablon alaptemplate = dbclient.GetAlapParSablon();
                if (alaptemplate != null)
                {
                    // Uses the current period, not Ev, so the year selection has no effect on base
                    // parameters.
                    IdoszakParameter frissitettIdoszakParams = dbclient.GetFrissitDatFromIdoszak(berdotnet.prgvar.Aktidoszak_id);
                    // Rejects only a template whose version is lower than the recorded one:
                    // recorded 5 with template 4 is refused, while 5 with 5 or 6 proceeds, so
                    // reimporting the same version is allowed.
                    if (frissitettIdoszakParams.AlapParVerzio > alaptemplate.verzio)
                    {
                        MessageBox.Show("Hiba történt az alapparaméterek frissítése közben!" + Environment.NewLine + "A paraméterállományban lévő paraméterek korábbiak, mint az utolsó frissítés dátuma.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        string hibauzenet = string.Empty;
                        // hibauzenet is passed by ref so AlapParamBeolvas can supply the text
                        // shown after the newline when it returns false.
                        if (dbclient.AlapParamBeolvas(alaptemplate, berdotnet.prgvar.Aktidoszak_id, ref hibauzenet))
                        {
                            MessageBox.Show("Az alapparaméterek frissítése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt az alapparaméterek frissítése közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt az alapparaméterek frissítése közben!" + Environment.NewLine + "A template könyvtárban nem található az alapparaméter állomány.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void BerParButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztosan frissíteni szeretné a " + m_Ev + " év paramétereit?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Same flow as the base parameters, but the template lookup, the recorded version
                // and the comparison all use the selected year and BerParVerzio.
                sablon bertemplate = dbclient.GetBerParSablon(m_Ev);
                if (bertemplate != null)
                {
                    IdoszakParameter frissitettIdoszakParams = dbclient.GetFrissitDatFromIdoszak(m_Ev);
                    if (frissitettIdoszakParams.BerParVerzio > bertemplate.verzio)
                    {
                        MessageBox.Show("Hiba történt a bérparaméterek frissítése közben!" + Environment.NewLine + "A paraméterállományban lévő paraméterek korábbiak, mint az utolsó frissítés dátuma.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        string hibauzenet = string.Empty;
                        // Unlike the other loaders, BerParamBeolvas receives no year; only the
                        // template goes in.
                        if (dbclient.BerParamBeolvas(bertemplate, ref hibauzenet))
                        {
                            MessageBox.Show("A bérparaméterek frissítése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt a bérparaméterek frissítése közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt a bérparaméterek frissítése közben!" + Environment.NewLine + "A template könyvtárban nem található a kiválasztott évhez tartozó bérparaméter állomány.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void ANYKParButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztosan frissíteni szeretné a " + m_Ev + " év paramétereit?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Starts empty because GetANYKParSablon can replace it through ref, and whatever
                // it holds afterwards is handed on to AnykParamBeolvas.
                string[] helyettesitoanyaknevek = new string[0];
                sablon anyktemplate = dbclient.GetANYKParSablon(m_Ev, ref helyettesitoanyaknevek);
                if (anyktemplate != null)
                {
                    IdoszakParameter frissitettIdoszakParams = dbclient.GetFrissitDatFromIdoszak(m_Ev);
                    // Checked against ANYKParVerzio with the same rule, where only a lower
                    // template version is rejected.
                    if (frissitettIdoszakParams.ANYKParVerzio > anyktemplate.verzio)
                    {
                        MessageBox.Show("Hiba történt az  ANYK paraméterek frissítése közben!" + Environment.NewLine + "A paraméterállományban lévő paraméterek korábbiak, mint az utolsó frissítés dátuma.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        string hibauzenet = string.Empty;
                        if (dbclient.AnykParamBeolvas(anyktemplate, m_Ev, helyettesitoanyaknevek, ref hibauzenet))
                        {
                            MessageBox.Show("Az ANYK paraméterek frissítése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt az  ANYK paraméterek frissítése közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt az  ANYK paraméterek frissítése közben!" + Environment.NewLine + "A template könyvtárban nem található a kiválasztott évhez tartozó  ANYK paraméter állomány.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void ListaParButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztosan frissíteni szeretné a " + m_Ev + " év paramétereit?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The configured file name carries the placeholder 9999, and every occurrence is
                // replaced, so with Ev 2024 a name such as lista_9999.xlsx becomes
                // lista_2024.xlsx.
                string aktlistaparamname = prgvar.BerListaParamNev.Replace("9999", m_Ev.ToString());
                // The path is joined by plain concatenation, so TemplatePath must already end with
                // a directory separator.
                string listatemplate = mproc.TemplatePath() + aktlistaparamname;
                // No version check is made here, so an existing file is imported directly.
                if (System.IO.File.Exists(listatemplate))
                {
                    // The wait cursor covers the import, and each branch clears it before its
                    // message box so the dialog shows a normal pointer.
                    Mouse.OverrideCursor = Cursors.Wait;
                    if (!dbclient.Excelparamimport(listatemplate, m_Ev))
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show("Sikertelen importálás!");
                    }
                    else
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show("Sikeres importálás!");
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt az  Lista paraméterek frissítése közben!" + Environment.NewLine + "A template könyvtárban nem található a kiválasztott évhez tartozó  lista paraméter állomány.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
    }
}
