/*
 * Edits a formula string in a dialog, keeps an undo history, checks the syntax with the shared
 * expression evaluator and shows the parse tree in a tree view. Every change to the text goes
 * through the Kifejezes setter, which records the value being replaced. This includes typing by
 * binding, the buttons, picker double-clicks and undo. A selector tree swaps one of five picker
 * controls into a panel; each picker is built on first use, and double-clicking in it inserts the
 * chosen code at the caret. When SzamfejtPar is set, expanding a code or group node in the parse
 * tree looks up its definition in the database and parses that as a child subtree, reusing the
 * same evaluator.
 */
using KifejezesKiertekeloLib;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using BerKifejezesKiertekelo;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for KifSzerkWindow.xaml
    /// </summary>
    public partial class KifSzerkWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Only the WindowTitle and Kifejezes setters raise this, so bindings to the other public
        /// properties don't refresh when they change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        /// <summary>
        /// When true, expanding a parse-tree node loads its definition from the database; when
        /// false, expanding only changes the node header.
        /// </summary>
        private bool m_SzamfejtPar = false;

        /// <summary>
        /// Year passed to every database lookup during node expansion and to the jogcim, hozjog and
        /// csoport pickers when they are first built.
        /// </summary>
        private short m_Ev;

        /// <summary>
        /// Passed together with Ev to the database lookups during node expansion.
        /// </summary>
        private string m_Alkkar = "";

        private string m_Jogcimkod = "";

        public bool SzamfejtPar
        {
            set { m_SzamfejtPar = value; }
            get { return m_SzamfejtPar; }
        }

        public String Alkkar
        {
            set { m_Alkkar = value; }
            get { return m_Alkkar; }
        }

        public String Jogcimkod
        {
            set { m_Jogcimkod = value; }
            get { return m_Jogcimkod; }
        }

        public short Ev
        {
            set { m_Ev = value; }
            get { return m_Ev; }
        }

        public String WindowTitle
        {
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
            get { return m_WindowTitle; }
        }


        private string m_Kifejezes = "";

        /// <summary>
        /// Previous formula values, oldest first. m_UndoIndex always equals its Count, because each
        /// Add is paired with an increment and each RemoveAt with a decrement.
        /// </summary>
        private List<string> m_UndoLista = new List<string>();
        private int m_UndoIndex = 0;

        /// <summary>
        /// Set by undo just before it assigns Kifejezes, so the setter doesn't record the value
        /// being left; otherwise the undo step would itself become an undo entry.
        /// </summary>
        private bool m_UndoMiattValtozik = false;

        public String Kifejezes
        {
            set
            {
                // Assigning the same text records nothing, so identical assignments don't create
                // empty undo steps.
                if (m_Kifejezes == value) return;
                if (m_UndoMiattValtozik)
                    m_UndoMiattValtozik = false;
                else
                {
                    // Example: with text "A", setting "A+B" pushes "A" and moves m_UndoIndex from
                    // 0 to 1.
                    m_UndoLista.Add(m_Kifejezes);
                    m_UndoIndex++;
                }
                m_Kifejezes = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Kifejezes"));
            }
            get { return m_Kifejezes; }
        }

        private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;
        private berdataprovider dbclient = null;

        private wind_jogcimValaszt jogcimwind = null;
        private wind_hozjogValaszt hozjogwind = null;
        private wind_csoportValaszt csoportwind = null;
        private wind_valtozoValaszt valtozowind = null;
        private wind_fuggvenyValaszt fuggvenywind = null;

        /// <summary>
        /// The initial formula goes straight into the backing field, bypassing the setter, so it
        /// isn't an undo step and undo stops at the starting text.
        /// </summary>
        public KifSzerkWindow(berdataprovider DBClient, string kifejezes, KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Kifejezes = kifejezes;
            m_KifKiert = kifkiert;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {

        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog with a true result; the edited text stays in Kifejezes.
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Goes through the setter, so clearing can be undone.
            Kifejezes =  "";
        }

        private void ElozoButton_Click(object sender, RoutedEventArgs e)
        {
            // Restores and removes the most recent entry. Example: history ["", "A"] with text
            // "A+B" restores "A" and leaves [""].
            if (m_UndoIndex > 0)
            {
                m_UndoMiattValtozik = true;
                Kifejezes = m_UndoLista[m_UndoIndex - 1];
                m_UndoLista.RemoveAt(m_UndoIndex - 1);
                m_UndoIndex--;
            }
        }

        private void EllenorButton_Click(object sender, RoutedEventArgs e)
        {
            // The old tree is cleared first, so a failed check leaves the view empty rather than
            // showing a stale tree.
            KifejezesfaTV.Items.Clear();
            // Node expansion overwrites the evaluator's formula, so the current text must be
            // loaded before each check.
            m_KifKiert.Kifejezes = Kifejezes;
            if (!m_KifKiert.SzintaktikaEllenorzes())
            {

                MessageBox.Show("Hibás képlet:" + Environment.NewLine + m_KifKiert.Hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else 
            {
                TreeViewItem tv = new TreeViewItem();
                KifejezesfaTV.Items.Add(tv);
                // Copies the parse tree under a new root item, then ExpandAllNodes rewrites every
                // header.
                m_KifKiert.KifejezesfaGyokere.TreeViewFeltoltes(tv);
                ExpandAllNodes(KifejezesfaTV.Items);
                MessageBox.Show("A kifejezés szintaktikailag helyes.");
            }
        }

        /// <summary>
        /// Recursively sets each header: items with children show the token's explanatory name
        /// followed by its full expression, and leaves show the subtree text. Every item must be a
        /// TreeViewItem whose Tag holds a Token, or the casts throw.
        /// </summary>
        private void ExpandAllNodes(ItemCollection Nodes)
        {
            if (Nodes == null || Nodes.Count == 0) return;

            foreach(TreeViewItem ti in Nodes)
            {
                Token t = (Token)ti.Tag;
                if (ti.HasItems)
                {
                    ti.Header = t.MagyarazoNev(true) + t.KomplettKifejezes;
                }
                else
                    ti.Header = t.ReszfaSzoveg;

                ExpandAllNodes(ti.Items);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each insert button carries the text to insert in its Tag.
            KifejezesBeszur((sender as Button).Tag.ToString());
        }

        private void KifejezesBeszur(string bestr)
        {
            // A caret at position 0 counts as no position, so the text is appended. Example: "A+B"
            // with the caret at 2 and "C" gives "A+CB", and with the caret at 0 gives "A+BC".
            // SelectionStart must not exceed the text length, or Insert throws.
            if (tbKifejezes.SelectionStart != 0)
            {
                string buf = Kifejezes;
                buf = buf.Insert(tbKifejezes.SelectionStart, bestr);
                Kifejezes = buf;
            }
            else
                Kifejezes += bestr;
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Same check as the check button, run when the expander opens, but without the success
            // message.
            KifejezesfaTV.Items.Clear();
            m_KifKiert.Kifejezes = Kifejezes;
            if (!m_KifKiert.SzintaktikaEllenorzes())
            {

                MessageBox.Show("Hibás képlet:" + Environment.NewLine + m_KifKiert.Hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                TreeViewItem tv = new TreeViewItem();
                KifejezesfaTV.Items.Add(tv);
                m_KifKiert.KifejezesfaGyokere.TreeViewFeltoltes(tv);
                ExpandAllNodes(KifejezesfaTV.Items);
            }
        }

        private void KifejezesfaTV_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded bubbles up from any nested item, so the expanded item is taken from
            // e.Source; its Tag must be a Token.
            TreeViewItem tv = e.Source as TreeViewItem;
            Token t = (Token)tv.Tag;
            if (m_SzamfejtPar)
            {
                string reszkif = String.Empty;
                // Only childless items are filled; once a subtree has been added, the item has
                // children and later expansions skip the lookup.
                if (t is JogcimToken && !tv.HasItems)
                {
                    // A four-character code names one parameter. Its stored formula, if not empty,
                    // becomes the subtree text.
                    if (t.Erteke.SzovegErtek.AllTrim().Length == 4)
                    {
                        Parameter param = dbclient.GetParameter(m_Ev, t.Erteke.SzovegErtek, m_Alkkar);
                        if (param != null)
                            {
                                if (param.par_keplet != String.Empty)
                                {
                                    reszkif = param.par_keplet;
                                }
                            }
                    }
                    else if (t.Erteke.SzovegErtek.AllTrim().Length < 4)
                    {
                        // A shorter code is expanded into a list of full codes and joined as
                        // O([c1];[c2]). A null or empty list leaves nothing to add.
                        List<string> jogcimk = dbclient.ParameterJogcimKibont(m_Ev, m_Alkkar, t.Erteke.SzovegErtek.AllTrim());
                        if (jogcimk != null && jogcimk.Count > 0)
                        {
                            reszkif = "O(";
                            bool elso = true;
                            foreach (string jk in jogcimk)
                            {
                                if (!elso)
                                {
                                    reszkif += ";";
                                }
                                reszkif += "[" + jk + "]";
                                elso = false;
                            }
                            reszkif += ")";
                        }
                    }
                }
                else if (t is CsoportToken && !tv.HasItems)
                {
                    // A group yields two lists: O(...) is built from the first and -O(...) is
                    // appended from the second. Example: [1111, 2222] and [3333] give
                    // O([1111];[2222])-O([3333]); with only the second list, the text starts with
                    // -O(.
                    List<string> keketcsopjogcimk = dbclient.CsoportNoveloJogcimek(m_Ev, m_Alkkar, t.Erteke.SzovegErtek);
                    List<string> keketcsopjogcimk2 = dbclient.CsoportCsokkentoJogcimek(m_Ev, m_Alkkar, t.Erteke.SzovegErtek);
                    if (keketcsopjogcimk != null && keketcsopjogcimk.Count > 0)
                    {
                        reszkif = "O(";
                        bool elso = true;
                        foreach (string jk in keketcsopjogcimk)
                        {
                            if (!elso)
                            {
                                reszkif += ";";
                            }
                            reszkif += "[" + jk + "]";
                            elso = false;
                        }
                        reszkif += ")";
                    }
                    if (keketcsopjogcimk2 != null && keketcsopjogcimk2.Count > 0)
                    {
                        reszkif += "-O(";
                        bool elso = true;
                        foreach (string jk in keketcsopjogcimk2)
                        {
                            if (!elso)
                            {
                                reszkif += ";";
                            }
                            reszkif += "[" + jk + "]";
                            elso = false;
                        }
                        reszkif += ")";
                    }
                }
                // Parsing replaces the shared evaluator's formula. If the parse fails, nothing is
                // added and no message is shown.
                if (reszkif != String.Empty)
                {
                    m_KifKiert.Kifejezes = reszkif;
                    if (m_KifKiert.SzintaktikaEllenorzes())
                    {
                        TreeViewItem newtv = new TreeViewItem();
                        tv.Items.Add(newtv);
                        m_KifKiert.KifejezesfaGyokere.TreeViewFeltoltes(newtv);
                        // Rewrites only the headers of the item's children; the expanded item's
                        // own header is set below.
                        ExpandAllNodes(tv.Items);

                    }
                }
           }
            // Runs whether or not SzamfejtPar is set, so an expanded node shows its subtree text
            // until the collapse handler restores the summary.
            tv.Header = t.ReszfaSzoveg;
        }

        // KifejezesfaTV_Collapsed
        private void KifejezesfaTV_Collapsed(object sender, RoutedEventArgs e)
        {
            TreeViewItem tv = e.Source as TreeViewItem;
            Token t = (Token)tv.Tag;
            // A collapsed node with children shows its explanatory name and full expression,
            // except code nodes, which keep the subtree text like leaves do.
            if (tv.HasItems && !(t is JogcimToken))
                tv.Header = t.MagyarazoNev(true) + t.KomplettKifejezes;
            else
                tv.Header = t.ReszfaSzoveg;
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The wait cursor lasts for the whole using block, which includes building a picker.
            using (new StackedCursorOverride(System.Windows.Input.Cursors.Wait))
            {

                // The panel holds one picker at a time; a cached picker is added back rather than
                // rebuilt.
                stValaszt.Children.Clear();
                if ((sender as TreeView).SelectedItem == T001)
                {
                    // Each picker is built once and its double-click handler is attached only
                    // then, so selecting the same entry again doesn't subscribe twice.
                    if (fuggvenywind == null)
                    {
                        fuggvenywind = new wind_fuggvenyValaszt();
                        fuggvenywind.FuggvenyListDataGrid.MouseDoubleClick += FuggvenyListDataGrid_MouseDoubleClick;
                    }
                    stValaszt.Children.Add(fuggvenywind);
                }
                else if ((sender as TreeView).SelectedItem == T002)
                {
                    if (valtozowind == null)
                    {
                        valtozowind = new wind_valtozoValaszt();
                        valtozowind.ValtozoListDataGrid.MouseDoubleClick += ValtozoListDataGrid_MouseDoubleClick;
                    }
                    stValaszt.Children.Add(valtozowind);
                }
                else if ((sender as TreeView).SelectedItem == T003)
                {
                    // Built with the year current at first selection; a later change to Ev doesn't
                    // reach this cached picker.
                    if (jogcimwind == null)
                    {
                        jogcimwind = new wind_jogcimValaszt(dbclient, m_Ev, true, null);
                        jogcimwind.JogcimListDataGrid.MouseDoubleClick += JogcimListDataGrid_MouseDoubleClick;
                    }
                    stValaszt.Children.Add(jogcimwind);
                }
                else if ((sender as TreeView).SelectedItem == T004)
                {
                    if (hozjogwind == null)
                    {
                        hozjogwind = new wind_hozjogValaszt(dbclient, m_Ev, false);
                        hozjogwind.HozjogListDataGrid.MouseDoubleClick += HozjogListDataGrid_MouseDoubleClick;
                    }
                    stValaszt.Children.Add(hozjogwind);
                }
                else if ((sender as TreeView).SelectedItem == T005)
                {
                    if (csoportwind == null)
                    {
                        csoportwind = new wind_csoportValaszt(dbclient, m_Ev, false);
                        csoportwind.CsoportListDataGrid.MouseDoubleClick += CsoportListDataGrid_MouseDoubleClick;
                    }
                    stValaszt.Children.Add(csoportwind);
                }
            }
        }

        private void JogcimListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (jogcimwind != null)
            {
                // Acts on the current item of the picker's record view and wraps the code in
                // square brackets before inserting it at the caret.
                if (jogcimwind.JogcimRecords.CurrentItem != null)
                {
                    string bestr = "[" + ((EditableJogcimRecord)jogcimwind.JogcimRecords.CurrentItem).JogcimKod + "]";
                    KifejezesBeszur(bestr);
                }
            }
        }

        private void HozjogListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (hozjogwind != null)
            {
                if (hozjogwind.HozjogRecords.CurrentItem != null)
                {
                    // Uses the same square-bracket form as jogcim codes.
                    string bestr = "["+((EditableHozjogRecord)hozjogwind.HozjogRecords.CurrentItem).HozjogKod+ "]";
                    KifejezesBeszur(bestr);
                }
            }
        }

        private void CsoportListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (csoportwind != null)
            {
                if (csoportwind.CsoportRecords.CurrentItem != null)
                {
                    // Group codes are wrapped in angle brackets instead.
                    string bestr = "<" + ((EditableCsoportRecord)csoportwind.CsoportRecords.CurrentItem).CsoportKod + ">";
                    KifejezesBeszur(bestr);
                }
            }
        }

        private void ValtozoListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (valtozowind != null)
            {
                if (valtozowind.ValtozoRecords.CurrentItem != null)
                {
                    // Variable names are inserted without brackets.
                    string bestr = ((ValtozokClass)valtozowind.ValtozoRecords.CurrentItem).ValtozoNev;
                    KifejezesBeszur(bestr);
                }
            }
        }

        private void FuggvenyListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (fuggvenywind != null)
            {
                if (fuggvenywind.FuggvenyRecords.CurrentItem != null)
                {
                    // Function names are inserted without brackets or parentheses.
                    string bestr = ((FuggvenyekClass)fuggvenywind.FuggvenyRecords.CurrentItem).FuggvenyNev;
                    KifejezesBeszur(bestr);
                }
            }
        }

        // Drag window
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed once the window has loaded; every left-button press that reaches the
            // window calls DragMove.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
