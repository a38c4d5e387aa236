/*
 * Hosts a WPF rich-text editor dialog plus helper types that share one namespace. The editor loads
 * an optional RTF string into its RichTextBox, keeps the formatting toolbar in step with the
 * selection, opens, saves and prints the document, and inserts text returned by a variable-picker
 * window. It ends through DialogResult, with a flag telling the Closing handler whether a button
 * has already decided the outcome. Alongside sit a popup that shows a string in a browser control,
 * a license class that calls a web service and maps its status to a message, a constants holder
 * and string extension helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace berdotnet
{
    public class pdfreport
    {
        public const int MaxOszlop = 50;
        public const int MAXSZINT = 10;
        public const double C_SPACE = 0.5, R_SPACE = 1.5;
    }

    /// <summary>
    /// RichTextEditor.xaml interaction logic
    /// </summary>
    public partial class RichTextEditor : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Set to true by every button handler before it assigns DialogResult; the Closing handler
        /// reads it to tell a button-driven close from a close by the window frame or keyboard.
        /// </summary>
        private bool m_GombotNyomott = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Picker state handed to ValtozoValasztPopup on each opening and read back when it closes,
        /// so the next opening starts where the user left off.
        /// </summary>
        private short m_ValtKivalSorrend = 0, m_ValtKivalSorrendTovabbi = 0, m_ValtKivalTab = 0;
        private string m_ValtKivalTreeItem = String.Empty;
        
        private bool m_Tarolhat = true;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public RichTextEditor(string rtfString, berdataprovider DBClient)
        {
            InitializeComponent();
            // Binding to the window itself lets the XAML reach WindowTitle and Tarolhat, whose
            // setters raise PropertyChanged.
            this.DataContext = this;
            dbclient = DBClient;
            this.Closing += RichTextEditor_Closing;

            // Ordering by Source gives an alphabetical font list.
            _fontFamily.ItemsSource = Fonts.SystemFontFamilies.OrderBy(f => f.Source);

            // The items are doubles, so SelectedItem can be passed straight to ApplyPropertyValue
            // for the font size.
            _fontSize.ItemsSource = new List<double>() { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

            if (!string.IsNullOrEmpty(rtfString))
            {
                // The text becomes bytes through Encoding.Default and is loaded into the current
                // selection, which at this point is the start of the empty document, so the RTF
                // becomes the whole content.
                var ms = new MemoryStream(Encoding.Default.GetBytes(rtfString));
                _richTextBox.Selection.Load(ms, DataFormats.Rtf);
            }

            // Loading leaves the caret after the inserted content; moving it back starts editing
            // at the top.
            _richTextBox.CaretPosition = _richTextBox.Document.ContentStart;
        }

        private void RichTextEditor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaching first means this handler runs at most once, even if the simulated click
            // below leads to another close attempt.
            this.Closing -= RichTextEditor_Closing;

            if (!m_GombotNyomott)
            {
                // No button was used, so the cancel button's click is raised to run the same
                // confirmation as a real click.
                MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
            }
        }

        public string WindowTitle
        {
            get => m_WindowTitle;
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(WindowTitle)));
            }
        }

        public bool Tarolhat
        {
            get => m_Tarolhat;
            set
            {
                m_Tarolhat = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Tarolhat)));
            }
        }

        private void FontFamily_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // SelectedItem is null when _richTextBox_SelectionChanged sets a value that is not in
            // the list, and the guard keeps that from being applied to the text.
            if (_fontFamily.SelectedItem != null)
                _richTextBox.Selection.ApplyPropertyValue(Inline.FontFamilyProperty, _fontFamily.SelectedItem);
        }

        private void FontSize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_fontSize.SelectedItem != null)
                _richTextBox.Selection.ApplyPropertyValue(Inline.FontSizeProperty, _fontSize.SelectedItem);
        }

        /// <summary>
        /// GetPropertyValue returns DependencyProperty.UnsetValue when the selection mixes values,
        /// so each toggle is checked only when the whole selection shares that exact formatting.
        /// Setting the combo boxes here raises their own SelectionChanged handlers, which write the
        /// same value back to the selection.
        /// </summary>
        private void _richTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var selectionWeight = _richTextBox.Selection.GetPropertyValue(Inline.FontWeightProperty);
            _btnBold.IsChecked = (selectionWeight != DependencyProperty.UnsetValue) && (selectionWeight.Equals(FontWeights.Bold));

            var selectionStyle = _richTextBox.Selection.GetPropertyValue(Inline.FontStyleProperty);
            _btnItalic.IsChecked = (selectionStyle != DependencyProperty.UnsetValue) && (selectionStyle.Equals(FontStyles.Italic));

            var selectedDecorations = _richTextBox.Selection.GetPropertyValue(Inline.TextDecorationsProperty);
            _btnUnderline.IsChecked = (selectedDecorations != DependencyProperty.UnsetValue) && (selectedDecorations.Equals(TextDecorations.Underline));

            var selectedFontFormily = _richTextBox.Selection.GetPropertyValue(Inline.FontFamilyProperty);
            _fontFamily.SelectedItem = selectedFontFormily;

            var selectedFontSize = _richTextBox.Selection.GetPropertyValue(Inline.FontSizeProperty);
            _fontSize.Text = selectedFontSize.ToString();
        }

        /// <summary>
        /// Like _btnDecraseFont_Click, this only copies the selection's current font size into the
        /// size box text.
        /// </summary>
        private void _btnIncraseFont_Click(object sender, RoutedEventArgs e)
        {
            var selectedFontSize = _richTextBox.Selection.GetPropertyValue(Inline.FontSizeProperty);
            _fontSize.Text = selectedFontSize.ToString();
        }

        private void _btnDecraseFont_Click(object sender, RoutedEventArgs e)
        {
            var selectedFontSize = _richTextBox.Selection.GetPropertyValue(Inline.FontSizeProperty);
            _fontSize.Text = selectedFontSize.ToString();
        }

        /// <summary>
        /// Opens a new file.
        /// </summary>
        private void Open_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
            fileDialog.Filter = "Rich Text Format (*.rtf)|*.rtf|All files (*.*)|*.*";
            if (fileDialog.ShowDialog() == true)
            {
                // FileMode.Open requires the file to exist. The range spans the whole document, so
                // loading replaces all content, and it is always read as RTF whichever filter was
                // chosen.
                using (FileStream fileStream = new FileStream(fileDialog.FileName, FileMode.Open))
                {
                    TextRange documentTextRange = new TextRange(_richTextBox.Document.ContentStart, _richTextBox.Document.ContentEnd);
                    documentTextRange.Load(fileStream, DataFormats.Rtf);
                }
            }
        }

        /// <summary>
        /// Saves the current file.
        /// </summary>
        private void Save_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog fileDialog = new Microsoft.Win32.SaveFileDialog();
            fileDialog.Filter = "Rich Text Format (*.rtf)|*.rtf|All files (*.*)|*.*";
            if (fileDialog.ShowDialog() == true)
            {
                // FileMode.Create overwrites an existing file from the beginning.
                using (FileStream fileStream = new FileStream(fileDialog.FileName, FileMode.Create))
                {
                    TextRange documentTextRange = new TextRange(_richTextBox.Document.ContentStart, _richTextBox.Document.ContentEnd);
                    documentTextRange.Save(fileStream, DataFormats.Rtf);
                }
            }
        }

        /// <summary>
        /// Print the current file.
        /// </summary>
        private void Print_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Printing works on a copy made by a XAML round trip, so the page size, padding and
            // column changes below never touch the editor's own document.
            var range = new TextRange(_richTextBox.Document.ContentStart, _richTextBox.Document.ContentEnd);
            var mStream = new MemoryStream();
            range.Save(mStream, DataFormats.Xaml);
            // The stream must be rewound after saving, or the load would read from its end.
            mStream.Position = 0;
            var doc = new FlowDocument();
            var _docTextRange = new TextRange(doc.ContentStart, doc.ContentEnd);
            _docTextRange.Load(mStream, DataFormats.Xaml);
            System.Printing.PrintDocumentImageableArea ia = null;
            // Passing ia by ref shows the print dialog; the writer comes back null when the user
            // cancels, and ia receives the printable area of the chosen printer.
            var docWriter = System.Printing.PrintQueue.CreateXpsDocumentWriter(ref ia);
            if (docWriter != null && ia != null)
            {
                var paginatorSource = ((IDocumentPaginatorSource)doc);
                var paginator = paginatorSource.DocumentPaginator;
                paginator.PageSize = new Size(ia.MediaSizeWidth, ia.MediaSizeHeight);
                Thickness m = doc.PagePadding;
                // Each side's padding is at least the printer's non-printable margin. The right
                // margin is the media width minus origin plus extent, for example 816 - (24 + 768)
                // = 24, and a larger existing padding such as 48 is kept by Math.Max.
                doc.PagePadding = new Thickness(
                                 Math.Max(ia.OriginWidth, m.Left),
                                                        Math.Max(ia.OriginHeight, m.Top),
                                                        Math.Max(ia.MediaSizeWidth -
                                                        (ia.OriginWidth + ia.ExtentWidth), m.Right),
                                                        Math.Max(ia.MediaSizeHeight -
                                                        (ia.OriginHeight + ia.ExtentHeight), m.Bottom));

                // An infinite column width keeps the FlowDocument to a single column spanning the
                // page instead of splitting it into columns.
                doc.ColumnWidth = double.PositiveInfinity;
                docWriter.Write(paginator);
            }
        }

        /// <summary>
        /// Tárolást választó gomb lenyomása
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // With the flag set, the Closing handler skips the cancel confirmation; assigning
            // DialogResult closes the modal window with true.
            m_GombotNyomott = true;
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_GombotNyomott = true;
            // Both answers assign DialogResult, so the window closes either way: Yes gives false
            // and No gives true.
            var mr = MessageBox.Show("Biztosan mentés nélkül szeretne kilépni?", "Kérdés", MessageBoxButton.YesNo);

            if (mr == MessageBoxResult.Yes)
                DialogResult = false;
            else if (mr == MessageBoxResult.No)
                DialogResult = true;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt on its own counts, so Alt+Shift+T is ignored; with Alt held, WPF reports
            // the pressed key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                            break;
                        }
                    default: break;
                }
            }
        }

        private void _bntValtozo_Click(object sender, RoutedEventArgs e)
        {
            // The remembered selection state is passed in so the picker reopens on the same tab
            // and item.
            ValtozoValasztPopup vw = new ValtozoValasztPopup(dbclient, m_ValtKivalSorrend, m_ValtKivalSorrendTovabbi, m_ValtKivalTab, m_ValtKivalTreeItem)
            {
                Owner = this,
                WindowTitle = "Változók, további adatok kiválasztása"
            };
            // Closed is attached before ShowDialog, which blocks until the picker closes, so the
            // handler runs before this method returns.
            vw.Closed += valtwind_Closed;
            vw.ShowDialog();
        }

        private void valtwind_Closed(object sender, EventArgs e)
        {//Változókivákasztó ablak bezárása
            if (sender is ValtozoValasztPopup vw)
            {
                vw.Closed -= valtwind_Closed;

                // The picker state is saved whether the user confirmed or cancelled.
                m_ValtKivalSorrend = vw.Sorrend;
                m_ValtKivalSorrendTovabbi = vw.SorrendTovabbi;
                m_ValtKivalTab = vw.SelectedTab;
                m_ValtKivalTreeItem = vw.AkttreeItem;
                if (vw.DialogResult.HasValue && vw.DialogResult.Value)
                {
                    // The chosen string goes in as plain text at the caret, inside the current
                    // run, so it takes on that run's formatting.
                    _richTextBox.CaretPosition.InsertTextInRun(vw.Kivalstring);
                }
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            // Unlike MegsemButton_Click, this closes with false without asking.
            m_GombotNyomott = true;
            DialogResult = false;
        }
    }

    public partial class rtfPopup : Window
    {
        string rtf = String.Empty;
        public rtfPopup(string _rtf, string _title)
        {
            InitializeComponent();

            rtf = _rtf;
            txtTitle.Text = _title;
            // The popup is owned by the application's main window, not by whichever window opened
            // it.
            Owner = Application.Current.MainWindow;

            this.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // An empty rtf shows a fixed HTML page whose meta tag declares UTF-8, so its accented
            // text renders correctly.
            err.NavigateToString(String.IsNullOrEmpty(rtf) ? "<head><meta http-equiv='Content-Type' content='text/html;charset=UTF-8'></head><body>A változásokról nincs leírás</body>" : rtf);
            btCancel.Content = "Mégsem";
            btOk.Content = "Telepít"; 
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is true only when the sender is btOk, so this handler can serve other
            // buttons as a negative answer.
            DialogResult = (sender == btOk);
        }
    }

    public class softrentreg
    {
        /// <summary>
        /// FErrorCode is used as an index into this array, and
        /// Legutolso_felhasznalasi_datum_Service only produces indexes 0 to 4.
        /// </summary>
        public string[] XMLErrorMessages = { "A művelet sikeresen befejeződött!",
                                             "Sikertelen művelet!",
                                             "Nincs licence, vagy lejárt, vagy hamarosan le fog járni a kifizetett időszak!",
                                             "A korábbi időszak nincs kiegyenlítve!",
                                             "A licenckód nem ehhez a termékhez tartozik!",
                                             "Ehhez a licenchez tartozó aktiváló kód, már felhasználásra került!" };

        /// <summary>
        /// These initializers run before the constructor body, which then overwrites both fields
        /// with its arguments.
        /// </summary>
        private int FLicenszkod = prgvar.Cegnyitasbolcegadat.Licenszkod;
        private string FRegstring = prgvar.Cegnyitasbolcegadat.Reg;

        public int Fbtetel_id = 0;
        /// <summary>
        /// Captured once, when the object is built.
        /// </summary>
        private string FDate = DateTime.Now.ToString("yyyyMMddhhmmss");

        public string PdfFileName = string.Empty;
        public int FErrorCode = 0;
        public string FErrorMessage = string.Empty;
        public DateTime FLicenszDate = DateTime.MinValue;
        public bool joalicensz = false;

        public softrentreg(int Licenszkod, string Regstring)
        {
            FLicenszkod = Licenszkod;
            FRegstring = Regstring;
        }

        public bool Legutolso_felhasznalasi_datum_Service()
        {
            try
            {
                // The result stays true whenever the service call completes, whatever status comes
                // back; only an exception gives false.
                bool lPdf = true; //Alapból logikai igazat adjon vissza, mert azt várja a hívó
                
                FVService.IFVService vClient = new FVService.FVServiceClient();
                FVService.DownloadRequest vReq = new FVService.DownloadRequest()
                                                              {
                                                                  RegkodMd5 = strproc.Md5AddSecret("INF" + prgvar.Cegnyitasbolcegadat.Reg),
                                                                  PrgKod = prgvar.Regkod,
                                                                  DateD2 = null,
                                                                  Tipus = 100,
                                                                  Ev = 0,
                                                                  Licenszkod = FLicenszkod
                                                              };

                FVService.FrissitInfoResponse vResp = new FVService.FrissitInfoResponse();
                // The wait cursor is shown only for the duration of the service call and is
                // restored when the using block disposes the override.
                using (new StackedCursorOverride(System.Windows.Input.Cursors.Wait))
                {
                    vResp = vClient.FrissitInfo(vReq);
                }

                // Status -1 and 10 map to 1, 9 to 2, 8 to 3, 7 to 4 and 0 to 0; any other status
                // leaves FErrorCode at its previous value, 0 on a fresh object.
                switch (vResp.Status)
                {
                    case -1: FErrorCode = 1; break;
                    case 0: FErrorCode = 0; break;
                    case 7: FErrorCode = 4; break;
                    case 8: FErrorCode = 3; break;
                    case 9: FErrorCode = 2; break;
                    case 10: FErrorCode = 1; break;
                    default: break;
                }
                FErrorMessage = XMLErrorMessages[FErrorCode];
                if (vResp.Status == 0)
                {
                    // The last-update date is taken only on status 0; otherwise FLicenszDate keeps
                    // its earlier value, initially DateTime.MinValue.
                    FLicenszDate = vResp.UtolsoFrissitDat;
                }

                return lPdf;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Dijbekero_lekerese_Service()
        {
            try
            {
                berdataprovider DBPR_MOD = new berdataprovider();
                string lPdfPath = "";
                // The path is written back through ref and stored in PdfFileName even when the
                // call reports failure; only a return value of 0 counts as success.
                int vVal = DBPR_MOD.FileDownLoadService(100, 0, ref lPdfPath);
                PdfFileName = lPdfPath;
                return vVal == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Returns an empty string for null or empty input; otherwise only the first character is
        /// upper-cased with the current culture, so "alma" becomes "Alma".
        /// </summary>
        public static string UppercaseFirst(this string s)
        {
            // Check for empty string.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            // Return char and concat substring.
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// Returns true only when str contains every non-empty value, using case-sensitive ordinal
        /// Contains. Null or empty values are skipped, and no values at all gives true. For
        /// example, "abc" with "a" and "c" gives true, but with "a" and "x" gives false.
        /// </summary>
        public static bool ContainsAnyAnd(this string str, params string[] values)
        {
            bool lJo = true;

            if (!string.IsNullOrEmpty(str) || values.Length != 0)
            {
                foreach (String value in values)
                {
                    if (!String.IsNullOrEmpty(value))
                        lJo &= str.Contains(value);
                }
            }

            return lJo;
        }

        /// <summary>
        /// Removes every whitespace character, not just leading and trailing ones, so " a b "
        /// becomes "ab"; s must not be null.
        /// </summary>
        public static string AllTrim(this string s)
        {
            string lRet = String.Empty;

            foreach (char c in s)
            {
                if (!char.IsWhiteSpace(c))
                {
                    lRet += c;
                }
            }

            return lRet;
        }

        /// <summary>
        /// Trims the input, then cuts it to hossz characters from the left or pads it on the left
        /// with zeros: "42" with 5 gives "00042", and "123456" with 3 gives "123".
        /// </summary>
        public static string strzero(this string szam, int hossz)
        {
            string sz = szam.Trim();
            if (sz.Length >= hossz)
            {
                sz = sz.Substring(0, hossz);
            }
            else
            {
                sz = replicate(sz, "0", hossz - sz.Length) + sz;
            }

            return sz;
        }

        /// <summary>
        /// Builds the number digit by digit from the right, multiplying the place value by ten each
        /// step; any non-digit after trimming makes the result 0. " 0042 " gives 42, "4a2" gives 0,
        /// and an empty string gives 0.
        /// </summary>
        public static int strzeroreverse(this string szam)
        {
            int voltnem = 0;
            string sz = szam.Trim();
            int szorzo = 1;
            int vissza = 0;
            for (int i = sz.Length - 1; i >= 0; i--)
            {
                if (Char.IsDigit(sz[i]))
                {
                    vissza += Convert.ToInt16(sz[i].ToString()) * szorzo;
                    szorzo *= 10;
                }
                else
                {
                    voltnem = -1;
                }
            }
            if (voltnem == -1) vissza = 0;

            return vissza;
        }

        /// <summary>
        /// The main string is ignored and ch is repeated numb times, so "ab" with 3 gives "ababab";
        /// a numb of zero or less gives an empty string.
        /// </summary>
        public static string replicate(this string main, string ch, int numb)
        {
            int i;
            string ret = String.Empty;

            for (i = 0; i < numb; i++)
            {
                ret += ch;
            }

            return ret;
        }

        /// <summary>
        /// Pads on the left with spaces up to length l, so "7" with 3 gives "  7"; longer strings
        /// come back whole, not cut.
        /// </summary>
        public static string jobbra(this string s, int l)
        {
            string sz;
            int i;

            string ki = "";
            if (s.Length < l)
            {
                for (i = 0; i < (l - s.Length); i++)
                {
                    ki += " ";
                }
            }
            sz = ki + s;
            return sz;
        }

        /// <summary>
        /// Mirrors jobbra but pads on the right, so "7" with 3 gives "7  ".
        /// </summary>
        public static string balra(this string s, int l)
        {
            string sz;
            int i;

            string ki = "";
            if (s.Length < l)
            {
                for (i = 0; i < (l - s.Length); i++)
                {
                    ki += " ";
                }
            }
            sz = s + ki;
            return sz;
        }

        /// <summary>
        /// Convert.ToInt32 turns a null string into 0 rather than def; format and overflow errors
        /// give def, so "12" gives 12 and "x" gives def.
        /// </summary>
        public static int StrToIntDef(this string source, int def)
        {
            try
            {
                return Convert.ToInt32(source);
            }
            catch
            {
                return def;
            }
        }

        /// <summary>
        /// Each character is escaped on its own, so an existing entity is escaped again:
        /// "&amp;amp;" becomes "&amp;amp;amp;" and "a&lt;b" becomes "a&amp;lt;b".
        /// </summary>
        public static string XmlKarCsere(this string s)
        {
            string sz;
            string ki = "";
            int i;
            for (i = 0; i < s.Length; i++)
            {
                switch (s[i])
                {
                    case '&':
                        ki += "&amp;";
                        break;
                    case '<':
                        ki += "&lt;";
                        break;
                    case '>':
                        ki += "&gt;";
                        break;
                    case '\'':
                        ki += "&#39;";
                        break;
                    case '"':
                        ki += "&#34;";
                        break;
                    default:
                        ki += s[i];
                        break;
                }
            }
            sz = ki;
            return sz;
        }

        /// <summary>
        /// Replaces repeatedly until mit no longer occurs, so replacements that create new matches
        /// are handled too: "aaaa" with "aa" to "a" goes to "aa" and then "a". mire must not
        /// contain mit, or the loop never ends.
        /// </summary>
        public static string MindStringCsere(this string S, string mit, string mire)
        {
            while (S.IndexOf(mit) > -1)
            {
                S = S.Replace(mit, mire);
            }

            return S;
        }

        /// <summary>
        /// Not an extension method; only ASCII '0' to '9' pass, so other Unicode digits fail and an
        /// empty string returns true.
        /// </summary>
        public static bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Gets a substring of a string, shortened to the part the string holds.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="input"/> is <see langword="null" />.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///<paramref name="start"/> or <paramref name="length"/> is less than 0.
        /// </exception>
        /// <returns>Substring of the string.</returns>
        public static string SafeSubstring(this string input, int start, int length)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // When the requested length runs past the end, the rest of the string from start is
            // returned, so "abcdef" with start 4 and length 5 gives "ef"; a start at or past the
            // end gives an empty string.
            if (input.Length >= (start + length))
                return input.Substring(start, length);

            return input.Length > start ? input.Substring(start) : String.Empty;
        }
    }
}
