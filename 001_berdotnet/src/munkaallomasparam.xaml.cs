/*
 * Settings panel that loads two colours, two folder paths and the reader selection from prgvar
 * into its controls. The user changes them through WinForms folder and colour dialogs. On save,
 * the values are written as a key-value table through xml_parameterek. Only when that write
 * succeeds are the same values copied back into prgvar, so the stored settings and the in-memory
 * ones change together.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections;
using System.Windows.Media;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for Munkaallomasparam.xaml
    /// </summary>
    public partial class munkaallomasparam : UserControl
    {
        public munkaallomasparam()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared by both folder buttons: sender decides which text box seeds the dialog and
        /// receives the result. Cancelling leaves the text box unchanged, and a chosen path passes
        /// through strproc.Teljesutvonal before it is stored.
        /// </summary>
        private void buttondir_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();

            // akt fajlrendszer útvonal
            if (sender == this.buttonListadir)
            {
                fb.SelectedPath = this.textBoxListadir.Text;
                fb.Description = "Válassza ki a listák tárolásának útvonalát!";
            }
            if (sender == this.buttonANYKdir)
            {
                fb.SelectedPath = this.textBoxANYKdir.Text;
                fb.Description = "Válassza ki az ANYK XML-ek tárolásának útvonalát!";
            }

            System.Windows.Forms.DialogResult dlgres = fb.ShowDialog();

            if (dlgres == System.Windows.Forms.DialogResult.OK)
            {
                if (sender == this.buttonListadir)
                {
                    this.textBoxListadir.Text = strproc.Teljesutvonal(fb.SelectedPath);
                }

                if (sender == this.buttonANYKdir)
                {
                    this.textBoxANYKdir.Text = strproc.Teljesutvonal(fb.SelectedPath);
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.PrgvarControlba();
        }

        /// <summary>
        /// Colour strings are parsed with BrushConverter, which throws on text it cannot parse. The
        /// as cast yields null when the result is not a SolidColorBrush, and that null becomes the
        /// Fill.
        /// </summary>
        private void PrgvarControlba()
        {
            System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
            SolidColorBrush rcBrush;
            rcBrush = brushConverter.ConvertFromString(prgvar.Cc) as SolidColorBrush;
            this.Cc.Fill = rcBrush;

            rcBrush = brushConverter.ConvertFromString(prgvar.Fcc) as SolidColorBrush;
            this.Fc.Fill = rcBrush;

            this.textBoxListadir.Text = prgvar.ListaDir;
            this.textBoxANYKdir.Text = prgvar.ANYKDir;
            // The stored AcrobatKulso number is used directly as an index, so it must match the
            // item order in the reader list.
            this.reader.SelectedIndex = prgvar.AcrobatKulso;
        }

        private void Rectangle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();

            // The dialog starts on the rectangle's current colour; the cast requires Cc.Fill to be
            // a SolidColorBrush.
            colorDialog.Color = strproc.GetColor((SolidColorBrush)this.Cc.Fill);

            System.Windows.Forms.DialogResult dialogResult = colorDialog.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                SolidColorBrush rcBrush;
                // The picked colour's Name is prefixed with # and parsed back into a brush;
                // cancelling keeps the old fill.
                rcBrush = brushConverter.ConvertFromString("#" + colorDialog.Color.Name) as SolidColorBrush;
                this.Cc.Fill = rcBrush;
            }
        }

        private void Rectangle_MouseDownFc(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();

            // Same flow as the Cc rectangle, applied to Fc.
            colorDialog.Color = strproc.GetColor((SolidColorBrush)this.Fc.Fill);

            System.Windows.Forms.DialogResult dialogResult = colorDialog.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                SolidColorBrush rcBrush;
                rcBrush = brushConverter.ConvertFromString("#" + colorDialog.Color.Name) as SolidColorBrush;
                this.Fc.Fill = rcBrush;
            }
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            berdotnet.tools.xml_parameterek dxp = new tools.xml_parameterek();
            Hashtable HT = new Hashtable();

            // WPF Color.ToString yields #AARRGGBB text such as #FF336699, which PrgvarControlba
            // can parse back on the next load.
            HT.Add("TextBoxColor", ((System.Windows.Media.SolidColorBrush)this.Cc.Fill).Color.ToString());
            HT.Add("TextFontColor", ((System.Windows.Media.SolidColorBrush)this.Fc.Fill).Color.ToString());
            HT.Add("ANYKDir", this.textBoxANYKdir.Text);
            HT.Add("ListaDir", this.textBoxListadir.Text);
            // When nothing is selected, "-1" is stored here and -1 in AcrobatKulso.
            HT.Add("Acrobat", this.reader.SelectedIndex.ToString());

            // prgvar changes only after the parameter write reports success. On failure, an error
            // box owned by the main window appears and the controls keep the unsaved values.
            if (dxp.Munkaallomas_ParamModi(HT))
            {
                prgvar.ListaDir = textBoxListadir.Text;
                // ListaDirCeg is rebuilt from the new ListaDir, CegnevbolKonyvtarnev of
                // Cegnyitasbolcegadat.Nev and a trailing backslash, but only when
                // Cegnyitasbolcegadat is not null; otherwise it keeps its previous value.
                if (prgvar.Cegnyitasbolcegadat != null)
                    prgvar.ListaDirCeg = prgvar.ListaDir + strproc.CegnevbolKonyvtarnev(prgvar.Cegnyitasbolcegadat.Nev) + "\\";
                prgvar.ANYKDir = textBoxANYKdir.Text;
                prgvar.Cc = ((System.Windows.Media.SolidColorBrush)this.Cc.Fill).Color.ToString();
                prgvar.Fcc = ((System.Windows.Media.SolidColorBrush)this.Fc.Fill).Color.ToString();

                prgvar.AcrobatKulso = Convert.ToInt16(reader.SelectedIndex);
            }
            else
                MessageBox.Show(Application.Current.MainWindow, "Hiba az adat tárolásakor!", "Adat hiba", MessageBoxButton.OK, MessageBoxImage.Error);

        }

        private void reader_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }

}
