/*
 * Shows the JogcimMegjegyze records of one year and one code in a bound list, and lets the user
 * add, edit, delete and reload them. The constructor fills an ObservableCollection through
 * LoadDataToGrid and exposes the collection's default view as JogcimMegjRecords. The current item
 * of that view is what editing and deletion act on. Add and edit both open a JogcimMegjegyzesPopup
 * modally and share JogcimMegjPopup_Closed, which tells the two cases apart by the UjJogcimMegj
 * flag on the popup's record. A successful add, edit or delete sets Valtozott, which is exposed
 * read-only and announced through PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using static System.Math;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for JogcimMegjegyzesAdat.xaml
    /// </summary>
    public partial class JogcimMegjegyzesAdat : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// LoadDataToGrid clears and refills this list in place, so the control keeps the same
        /// collection instance for its whole lifetime and the view taken from it stays tied to that
        /// instance.
        /// </summary>
        private ObservableCollection<EditableJogcimMegjegyzesRecord> m_JogcimMegjs;
        private ICollectionView m_JogcimMegjsView = null;
        /// <summary>
        /// The year and code are fixed at construction, and every reload and every new record uses
        /// them.
        /// </summary>
        private short m_Ev;
        private string m_Jogcimkod=string.Empty;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Becomes true after the first successful add, edit or delete and is never set back to
        /// false here.
        /// </summary>
        private bool m_Valtozott = false;
        public event PropertyChangedEventHandler PropertyChanged;

        public JogcimMegjegyzesAdat(berdataprovider DBClient, short ev, string jogcimkod)
        {
            InitializeComponent();
            // The control is its own DataContext, so the XAML bindings resolve against the
            // properties declared below.
            this.DataContext = this;
            dbclient = DBClient;
            m_JogcimMegjs = new ObservableCollection<EditableJogcimMegjegyzesRecord>();
            m_Ev = ev;
            m_Jogcimkod = jogcimkod;
            LoadDataToGrid(ev, jogcimkod, null);

        }
        /// <summary>
        /// The setter also raises VanJogcimMegj, because a new view comes with a refilled
        /// collection whose count may have changed.
        /// </summary>
        public ICollectionView JogcimMegjRecords
        {
            get
            {
                return m_JogcimMegjsView;
            }
            set
            {
                m_JogcimMegjsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimMegjRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanJogcimMegj"));
                }
            }
        }
        public bool Valtozott
        {
            get
            {
                return m_Valtozott;
            }
        }
        /// <summary>
        /// True only for a non-null, non-empty collection.
        /// </summary>
        public bool VanJogcimMegj
        {
            get
            {
                if (m_JogcimMegjs == null)
                    return false;
                else
                    return m_JogcimMegjs.Count > 0;
            }
        }
        /// <summary>
        /// Reloads the list and restores the selection. When aktrec is null, the first row becomes
        /// current. Otherwise the row with the same megj_azon is searched for, and the first row is
        /// used when no reloaded record matches.
        /// </summary>
        private void LoadDataToGrid(short ev, string jogcimkod, EditableJogcimMegjegyzesRecord aktrec)
        {
            // The collection is cleared before the provider call, so if that call throws, the grid
            // is left empty.
            m_JogcimMegjs.Clear();
            List<JogcimMegjegyze> megjs = dbclient.GetAllMegjegyzesForJogcim(m_Ev, m_Jogcimkod);
            foreach (JogcimMegjegyze rec in megjs)
            {
                EditableJogcimMegjegyzesRecord r1 = new EditableJogcimMegjegyzesRecord(dbclient, rec);
                m_JogcimMegjs.Add(r1);
            }
            JogcimMegjRecords = CollectionViewSource.GetDefaultView(m_JogcimMegjs);
            JogcimMegjRecords.Refresh();
            if (aktrec == null)
                JogcimMegjRecords.MoveCurrentToFirst();
            else
            {
                bool found = false;
                // The match is made by megj_azon, because the reload creates new wrapper objects
                // and aktrec itself is never among them.
                foreach (EditableJogcimMegjegyzesRecord r in JogcimMegjRecords)
                {
                    if (r.Record.megj_azon == aktrec.Record.megj_azon)
                    {
                        JogcimMegjRecords.MoveCurrentTo(r);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    JogcimMegjRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Creates a blank record for the stored year and code and marks it as new, so that the
        /// shared close handler adds it to the list instead of only refreshing.
        /// </summary>
        private void UjJogcimMegjButton_Click(object sender, RoutedEventArgs e)
        {
            JogcimMegjegyzesPopup jogcimMegjegyzesPopup = new JogcimMegjegyzesPopup(dbclient, new EditableJogcimMegjegyzesRecord(dbclient, m_Ev, m_Jogcimkod));
            jogcimMegjegyzesPopup.Owner = Window.GetWindow(this);
            jogcimMegjegyzesPopup.WindowTitle = "Új megjegyzés a jogcímhez";
            jogcimMegjegyzesPopup.JogcimMegjRecord.UjJogcimMegj = true;
            jogcimMegjegyzesPopup.Closed += JogcimMegjPopup_Closed;
            jogcimMegjegyzesPopup.ShowDialog();
        }
        /// <summary>
        /// Serves both add and edit. It unsubscribes first and acts only when DialogResult is true;
        /// a null or false result leaves the list and Valtozott untouched.
        /// </summary>
        private void JogcimMegjPopup_Closed(object sender, EventArgs e)
        {
            JogcimMegjegyzesPopup jogcimMegjegyzesPopup = sender as JogcimMegjegyzesPopup;
            if (jogcimMegjegyzesPopup != null)
            {
                jogcimMegjegyzesPopup.Closed -= JogcimMegjPopup_Closed;
                if (jogcimMegjegyzesPopup.DialogResult.HasValue && jogcimMegjegyzesPopup.DialogResult.Value)
                {
                    if (jogcimMegjegyzesPopup.JogcimMegjRecord.UjJogcimMegj)
                    {
                        // The saved record is wrapped in a fresh editable record before it is
                        // added and made current, so the popup's own wrapper is not kept in the
                        // list.
                        EditableJogcimMegjegyzesRecord r1 = new EditableJogcimMegjegyzesRecord(dbclient, jogcimMegjegyzesPopup.JogcimMegjRecord.Record);
                        m_JogcimMegjs.Add(r1);
                        JogcimMegjRecords.MoveCurrentTo(r1);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("JogcimMegjRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanJogcimMegj"));
                        }
                    }
                    else
                    {
                        // In the edit case the popup worked on the very object held in the
                        // collection, so a Refresh is enough to show the new values and reapply
                        // the view.
                        JogcimMegjRecords.Refresh();
                    }
                    m_Valtozott = true;
                    if(PropertyChanged!=null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Valtozott"));
                    }
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no row is current. Otherwise the current item itself goes to
            // the popup, so edits change it in place.
            if (m_JogcimMegjsView.CurrentItem != null)
            {
                JogcimMegjegyzesPopup jogcimMegjegyzesPopup = new JogcimMegjegyzesPopup(dbclient, (EditableJogcimMegjegyzesRecord)m_JogcimMegjsView.CurrentItem);
                jogcimMegjegyzesPopup.Owner = Window.GetWindow(this);
                jogcimMegjegyzesPopup.WindowTitle = "Jogcímhez fűzött megjegyzés módosítása";
                jogcimMegjegyzesPopup.JogcimMegjRecord.UjJogcimMegj = false;
                jogcimMegjegyzesPopup.Closed += JogcimMegjPopup_Closed;
                jogcimMegjegyzesPopup.ShowDialog();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_JogcimMegjsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableJogcimMegjegyzesRecord r = (EditableJogcimMegjegyzesRecord)m_JogcimMegjsView.CurrentItem;
                    string errmess = string.Empty;
                    // The provider is called with operation code 2 on this path. On a false
                    // result, errmess is shown and the list stays as it was.
                    if (!dbclient.JogcimMegjegyzesMuv(r.Record, 2, ref errmess))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    else
                    {
                        // The row is removed from the collection only after the provider has
                        // reported success.
                        m_JogcimMegjs.Remove(r);
                        m_Valtozott = true;
                        if(PropertyChanged!=null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("JogcimMegjRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanJogcimMegj"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Valtozott"));
                        }
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem may be null, in which case the reload selects the first row; otherwise
            // the row is found again by its id.
            EditableJogcimMegjegyzesRecord r = (EditableJogcimMegjegyzesRecord)m_JogcimMegjsView.CurrentItem;
            LoadDataToGrid(m_Ev, m_Jogcimkod, r);
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // Modifiers must equal Alt exactly, so combinations such as Alt+Shift are ignored.
            // While Alt is held, the pressed key is read from SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.J:
                        // Each shortcut checks IsEnabled and then raises the button's Click event,
                        // so it goes through the same handler as a mouse click and respects the
                        // disabled state.
                        if (UjJogcimMegjButton.IsEnabled)
                            UjJogcimMegjButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, UjJogcimMegjButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TorolButton));
                        break;
                }
            }

        }
    }
}
