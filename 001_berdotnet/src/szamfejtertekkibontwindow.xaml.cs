/*
 * Shows a salary formula as an expandable tree of evaluated tokens, in a draggable dialog. The
 * constructor registers three interpreters, all sharing the same parameter object, on a
 * KifejezesKiertekelo. It evaluates the record's Keplet, copies the resulting token tree into the
 * TreeView and labels every node through ExpandAllNodes. Expanding a jogcim or group token that
 * has no children yet builds a new formula text from database lookups and evaluates it with the
 * same evaluator. The result is attached beneath that node. Headers are rewritten on each expand
 * and collapse from the token stored in each item's Tag.
 */
using BerKifejezesKiertekelo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using KifejezesKiertekeloLib;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for SzamFejtErtekKibontWindow.xaml
    /// </summary>
    public partial class SzamFejtErtekKibontWindow : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public SzamFejtErtekKibontWindow(berdataprovider DBClient, EditableSzamsorRecord szsorrecord, string alkkar, BerKifejezesParameter BerPar)
        {
            InitializeComponent();
            // The window is its own binding source, so XAML bindings such as WindowTitle resolve
            // against this instance.
            this.DataContext = this;
            dbclient = DBClient;
            m_SzamsorRecord = szsorrecord;
            m_Alkkar = alkkar;
            m_BerPar = BerPar;
            KifejezesfaTV.Items.Clear();
            // Each evaluator gets its own interpreter instances, but they all wrap the same BerPar
            // object.
            m_KifKiert = new KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(BerPar));
            m_ReszfaKifKiert = new KifejezesKiertekelo(true);
            m_ReszfaKifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(BerPar));
            m_ReszfaKifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(BerPar));
            m_ReszfaKifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(BerPar));
            m_BerPar.DolgSzamsorlevalogat(true);
            m_KifKiert.Kifejezes = m_SzamsorRecord.Keplet;
            // Evaluation builds KifejezesfaGyokere, and ExpandAllNodes later reads the values of
            // its tokens.
            Ertek vertek = m_KifKiert.Kiertekeles();
            // A single empty root item is filled by TreeViewFeltoltes; its header text is set
            // afterwards by ExpandAllNodes.
            TreeViewItem tvitem = new TreeViewItem();
            KifejezesfaTV.Items.Add(tvitem);
            m_KifKiert.KifejezesfaGyokere.TreeViewFeltoltes(tvitem);
            ExpandAllNodes(KifejezesfaTV.Items);
        }

        private string m_WindowTitle = "";

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                // Notification is raised only when a handler is attached.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        private berdataprovider dbclient = null;
        private EditableSzamsorRecord m_SzamsorRecord;
        /// <summary>
        /// Passed to every lookup in the expand handler, together with the record's FejDatum and
        /// DolgAlkId.
        /// </summary>
        private string m_Alkkar;

        BerKifejezesKiertekelo.BerKifejezesParameter m_BerPar = null;
        KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;
        KifejezesKiertekeloLib.KifejezesKiertekelo m_ReszfaKifKiert = null;

        public EditableSzamsorRecord SzamsorRecord { get { return m_SzamsorRecord; } }
        public string Alkkar { get { return m_Alkkar; } set { m_Alkkar = value; } }


        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left button anywhere the event reaches
            // the window.
            this.MouseLeftButtonDown += delegate { this.DragMove(); };
        }

        private void KifejezesfaTV_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded bubbles up from nested items, so e.Source, not sender, is the item actually
            // opened; its Tag must hold a Token or the cast throws.
            TreeViewItem item = e.Source as TreeViewItem;
            Token tok = (Token)item.Tag;
            string ujkepl = string.Empty;
            // Requiring !HasItems makes the lookup run only while a node has no children; once a
            // sub-tree is attached, later expands only refresh headers.
            if (tok is BerKifejezesKiertekelo.JogcimToken && !item.HasItems)
            {
                if (tok.Erteke.SzovegErtek.AllTrim().Length == 4)// Ha 4 hosszú akkor a Paraméter táblán éri el a belépő jogcímet
                {
                    short par_valtoz;
                    int par_relid;
                    // Only the returned parameter's formula is used; par_valtoz and par_relid are
                    // not read afterwards.
                    Parameter par = dbclient.GetEgyediParameterKibont(m_SzamsorRecord.DolgAlkId, m_SzamsorRecord.FejDatum, tok.Erteke.SzovegErtek, m_Alkkar, out par_valtoz, out par_relid);
                    if (par != null)
                    {
                        if (par.par_keplet != string.Empty && par.par_keplet != null)
                        {
                            ujkepl = par.par_keplet;
                        }
                    }
                }
                else
                {
                    // Codes shorter than four characters expand to a list of jogcims, for example
                    // ["A1","B2"] becomes "O([A1];[B2])". Longer codes leave ujkepl empty.
                    if (tok.Erteke.SzovegErtek.AllTrim().Length < 4)
                    {
                        List<string> jogcimlist = dbclient.ParameterJogcimKibont(m_SzamsorRecord.FejDatum.Year, m_Alkkar, tok.Erteke.SzovegErtek.AllTrim());
                        if (jogcimlist != null && jogcimlist.Count > 0)
                        {
                            ujkepl = "O(";

                            bool elsedb = true;
                            foreach (string belepojc in jogcimlist)
                            {
                                if (!elsedb)
                                {
                                    ujkepl += ";";
                                }
                                ujkepl += "[" + belepojc + "]";
                                elsedb = false;
                            }
                            ujkepl += ")";
                        }
                    }
                }
            }
            else
            {
                // A group expands to its increasing jogcims minus its decreasing ones. For
                // example, increasing ["X"] and decreasing ["Y","Z"] give "O([X])-O([Y];[Z])".
                // With no increasing items the text starts with "-O(".
                if (tok is CsoportToken && !item.HasItems)
                {
                    // Jogcímcsoport
                    List<string> jogcimlist = dbclient.CsoportNoveloJogcimek(m_SzamsorRecord.FejDatum.Year, m_Alkkar, tok.Erteke.SzovegErtek);
                    {
                        List<string> csokkento_jogcimlist = dbclient.CsoportCsokkentoJogcimek(m_SzamsorRecord.FejDatum.Year, m_Alkkar, tok.Erteke.SzovegErtek);
                        if (jogcimlist != null && jogcimlist.Count > 0)
                        {
                            ujkepl = "O(";

                            bool elsedb = true;
                            foreach (string belepojc in jogcimlist)
                            {
                                if (!elsedb)
                                {
                                    ujkepl += ";";
                                }
                                ujkepl += "[" + belepojc + "]";
                                elsedb = false;
                            }
                            ujkepl += ")";
                        }
                        if (csokkento_jogcimlist != null && csokkento_jogcimlist.Count > 0)
                        {
                            ujkepl += "-O(";

                            bool elsedb = true;
                            foreach (string belepojc in csokkento_jogcimlist)
                            {
                                if (!elsedb)
                                {
                                    ujkepl += ";";
                                }
                                ujkepl += "[" + belepojc + "]";
                                elsedb = false;
                            }
                            ujkepl += ")";
                        }
                    }
                }
            }
            // An empty ujkepl means no lookup produced anything, so the node stays childless.
            // Otherwise m_KifKiert's expression and tree root are replaced, which leaves the items
            // already in the view untouched.
            if (ujkepl != string.Empty)
            {
                m_KifKiert.Kifejezes = ujkepl;
                m_KifKiert.Kiertekeles();
                TreeViewItem tvitem = new TreeViewItem();
                item.Items.Add(tvitem);
                m_KifKiert.KifejezesfaGyokere.TreeViewFeltoltes(tvitem);
                ExpandAllNodes(item.Items);
            }

            // Resets this node's header to its subtree text, then relabels its children, including
            // any just attached.
            item.Header = tok.ReszfaSzoveg;
            ExpandAllNodes(item.Items);
        }

        /// <summary>
        /// Walks the items recursively and sets each header from its Tag token. Every item must be
        /// a TreeViewItem holding a Token, or the cast fails. Nodes with children show the
        /// descriptive name, the full expression and the value. Leaves show the subtree text and
        /// the value, except jogcim and group leaves, which show no value.
        /// </summary>
        private void ExpandAllNodes(ItemCollection Nodes)
        {
            if (Nodes == null || Nodes.Count == 0)
                return;
            foreach (TreeViewItem item in Nodes)
            {
                Token token = (Token)item.Tag;

                try
                {
                    if (item.HasItems)
                        item.Header = token.MagyarazoNev(true) + token.KomplettKifejezes + " - Értéke:" + token.Erteke.ToString();
                    else
                    {
                        if (token is JogcimToken)
                            item.Header = token.ReszfaSzoveg;
                        else if (token is CsoportToken)
                            item.Header = token.ReszfaSzoveg;
                        else item.Header = token.ReszfaSzoveg + " - Értéke:" + token.Erteke.ToString();
                    }

                    // Recursion sits inside the try, so a KifejezesException on this item stops
                    // relabeling of its descendants.
                    ExpandAllNodes(item.Items);
                }
                catch (KifejezesException E)
                {
                    item.Header = token.ReszfaSzoveg + "  Hiba:" + E.Uzenet;
                    // The final header follows the same rules as the success path, with the error
                    // message in place of the value. Jogcim and group leaves show no error text.
                    if (item.HasItems)
                        item.Header = token.MagyarazoNev(true) + token.KomplettKifejezes + "  Hiba:" + E.Uzenet;
                    else
                    {
                        if (token is JogcimToken)
                            item.Header = token.ReszfaSzoveg;
                        else if (token is CsoportToken)
                            item.Header = token.ReszfaSzoveg;
                        else item.Header = token.ReszfaSzoveg + "  Hiba:" + E.Uzenet;
                    }
                    // The failing node is disabled so the user cannot select or expand it further.
                    item.IsEnabled = false;
                }
            }
        }

        private void KifejezesfaTV_Collapsed(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = e.Source as TreeViewItem;
            Token tok = (Token)item.Tag;

            // Unlike ExpandAllNodes, jogcim and group tokens keep their plain subtree text even
            // when they have children. All other tokens with children show the descriptive name,
            // the full expression and the value.
            if (item.HasItems && ( !(tok is JogcimToken) ) && (! (tok is CsoportToken))  )
                item.Header = tok.MagyarazoNev(true) + tok.KomplettKifejezes + " - Értéke:" + tok.Erteke.ToString();
            else
            {
                if (tok is JogcimToken)
                    item.Header = tok.ReszfaSzoveg;
                else if(tok is CsoportToken)
                    item.Header = tok.ReszfaSzoveg;
                else item.Header = tok.ReszfaSzoveg + " - Értéke:" + tok.Erteke.ToString();
            }
        }
    }
}
