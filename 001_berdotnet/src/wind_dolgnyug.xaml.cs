/*
 * A WPF user control lists one employee's pension periods (Dolgnyug rows) and lets the user add,
 * edit, delete and reload them. The constructor makes the control its own DataContext, stores the
 * provider and the employee key, and calls LoadDataToGrid. That method wraps each row fetched from
 * berdataprovider in an EditableDolgozoNyugdijidoszakRecord and exposes the collection's default
 * view, sorted by DnyNaptol. The add and edit buttons open DolgNyugPopup modally, and its Closed
 * handler either inserts the new record or refreshes the view. Delete goes through DolgNyugMuv,
 * and Alt shortcuts raise the buttons' Click events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace berdotnet
{
    /// <summary>
    /// Dolgozó nyugdíjasok.
    /// </summary>
    public partial class wind_dolgnyug : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Dolgozó nyugdíjasok.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Dolgozó nyugdíjasok listája.
        /// </summary>
        private ObservableCollection<EditableDolgozoNyugdijidoszakRecord> m_Dolgnyugs;

        /// <summary>
        /// Dolgozó nyugdíjasok listája.
        /// </summary>
        private ICollectionView m_DolgnyugsView = null;

        /// <summary>
        /// Dolgozó nyugdíjasok listája.
        /// </summary>
        public ICollectionView DolgnyugRecords
        {
            get { return m_DolgnyugsView; }
            set 
            { 
                // VanDolgnyug has no setter, so bindings to it are re-read only when this setter
                // or the add and delete handlers raise its notification by hand.
                m_DolgnyugsView = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("DolgnyugRecords"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("VanDolgnyug"));
                }
            }
        }


        /// <summary>
        /// Adatbáziskezelő.
        /// </summary>
        berdataprovider dbclient = null;

        /// <summary>
        /// Dolgozó kulcsa.
        /// </summary>
        int m_Dolgkod=0;

        /// <summary>
        /// Dolgozó nyugdíjasok.
        /// </summary>
        public wind_dolgnyug(berdataprovider DBClient, int Dolgkod)
        {
            // Required to initialize variables
            InitializeComponent();

            // Binding to itself lets the XAML resolve DolgnyugRecords and VanDolgnyug on this
            // control. It runs before m_Dolgnyugs exists, which is why VanDolgnyug checks for
            // null.
            this.DataContext = this;

            dbclient = DBClient;

            // The collection is created once and then only cleared and refilled, so the default
            // view stays tied to this one instance.
            m_Dolgnyugs = new ObservableCollection<EditableDolgozoNyugdijidoszakRecord>();

            // The key is kept for the refresh button and for building new records.
            m_Dolgkod = Dolgkod;

            // Passing null as the current record puts the cursor on the first row after loading.
            LoadDataToGrid(Dolgkod, null);
        }

        /// <summary>
        /// Vannak-e dolgozó nyugdíjas rekordok?
        /// </summary>
        /// <returns>Adatsorok vannak-e.</returns>
        public bool VanDolgnyug
        {
            get
            {
                // This guard returns false while the constructor's early binding pass runs, before
                // the collection is created.
                if (m_Dolgnyugs == null)
                    return false;
                else
                    return m_Dolgnyugs.Count > 0;
            }
        }

        /// <summary>
        /// Dolgozó nyugdíjas adatok feltöltése.
        /// </summary>
        /// <param name="Dolgkod">Dolgozó kulcsa.</param>
        /// <param name="aktrec">Aktuális rekord.</param>
        private void LoadDataToGrid(int Dolgkod, EditableDolgozoNyugdijidoszakRecord aktrec)
        {
            // Clearing reuses the same collection instead of replacing it, so the view and its
            // bindings stay valid.
            m_Dolgnyugs.Clear();

            // Lekérdezések.
            List<Dolgnyug> dolgnyugs = dbclient.GetNyugdijasIdoszakokForDolg(Dolgkod);

            foreach (Dolgnyug dnyrec in dolgnyugs)
            {
                // Each fetched row gets a new wrapper. An empty result leaves the grid empty and
                // VanDolgnyug false.
                EditableDolgozoNyugdijidoszakRecord newRecord = new EditableDolgozoNyugdijidoszakRecord(dbclient, dnyrec);
                m_Dolgnyugs.Add(newRecord);
            }

            // For the same collection the default view is shared, so later loads assign the same
            // view. The setter still raises both notifications.
            DolgnyugRecords = CollectionViewSource.GetDefaultView( m_Dolgnyugs ); 
            DolgnyugRecords.Refresh();

            // Rendezési szempontok.
            SetOrder();

            // Selection is matched by dny_id, not by reference, because reloading creates new
            // wrappers and aktrec is no longer in the collection.
            if (aktrec == null)
                DolgnyugRecords.MoveCurrentToFirst();
            else
            {
                bool talalt = false;
                // This walks the view, so it goes in sorted order. If the current row had dny_id 5
                // and is reloaded, the cursor moves to the new wrapper with id 5. If that row is
                // gone, the cursor falls back to the first row.
                foreach (EditableDolgozoNyugdijidoszakRecord rec in DolgnyugRecords)
                {
                    if (rec.Record.dny_id == aktrec.Record.dny_id)
                    {
                        DolgnyugRecords.MoveCurrentTo(rec);
                        talalt = true;
                        break;
                    }
                }

                if (!talalt)
                    DolgnyugRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Rendezési szempontok beállítása a gridhez.
        /// </summary>
        private void SetOrder()
        {
            // Clearing first keeps repeated loads from stacking duplicate sort descriptions.
            DolgnyugRecords.SortDescriptions.Clear();
            // The sort applies to the view only. Rows with the greatest DnyNaptol come first, and
            // records added later are placed by this rule, not in insertion order.
            DolgnyugRecords.SortDescriptions.Add(new SortDescription("DnyNaptol", ListSortDirection.Descending));
        }

        /// <summary>
        /// Új dolgozó nyugdíjas ablak megnyitása.
        /// </summary>
        private void UjDolgnyugButton_Click(object sender, RoutedEventArgs e)
        {
            // The popup gets a fresh record built from the provider and the employee key.
            DolgNyugPopup navPopup = new DolgNyugPopup(dbclient, 
                new EditableDolgozoNyugdijidoszakRecord(dbclient, m_Dolgkod));

            navPopup.Owner = Window.GetWindow(this);
            navPopup.WindowTitle = "Új nyugdíjas időszak";
            // The true flag sends DolgNyugPopup_Closed down its insert path.
            navPopup.DolgnyugRecord.UjDolgnyug = true;

            // Feliratkozunk a lezáródás eseményre.
            navPopup.Closed += new EventHandler(DolgNyugPopup_Closed);

            // Űrlap megjelenítése.
            navPopup.ShowDialog();
        }

        /// <summary>
        /// Nyugdíjas időszak módosítása gomb.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // If no row is current, nothing happens. Otherwise the popup receives the current
            // wrapper itself, so edits land on the listed object.
            if (m_DolgnyugsView.CurrentItem != null)
            {
                DolgNyugPopup navPopup = new DolgNyugPopup(dbclient, (EditableDolgozoNyugdijidoszakRecord)m_DolgnyugsView.CurrentItem);

                navPopup.Owner = Window.GetWindow(this);
                navPopup.WindowTitle = "Nyugdíjas időszak módosítása";
                // With the flag false, the close handler only refreshes the view.
                navPopup.DolgnyugRecord.UjDolgnyug = false;

                // Feliratkozunk a lezáródás eseményre.
                navPopup.Closed += new EventHandler(DolgNyugPopup_Closed);

                // Űrlap megjelenítése.
                navPopup.ShowDialog();
            }
        }

        /// <summary>
        /// Nyugdíjas szerkesztő ablak lezáródása.
        /// </summary>
        /// <param name="sender">Szerkesztő ablak.</param>
        /// <param name="e">Event.</param>
        private void DolgNyugPopup_Closed(object sender, EventArgs e)
        {
            DolgNyugPopup popUp = sender as DolgNyugPopup;

            // Any close other than DialogResult true, such as Cancel or the window's close box,
            // leaves the list untouched.
            if (popUp != null)
            {
                // Leiratkozunk a lezáródás eseményről.
                popUp.Closed -= new EventHandler(DolgNyugPopup_Closed);

                // OK volt?
                if (popUp.DialogResult.HasValue && popUp.DialogResult.Value)
                {
                    // Vajon új rekord volt?
                    if (popUp.DolgnyugRecord.UjDolgnyug)
                    {
                        // Akkor hozzáadjuk a listához.
                        EditableDolgozoNyugdijidoszakRecord newRecord = 
                            new EditableDolgozoNyugdijidoszakRecord(dbclient, popUp.DolgnyugRecord.Record);
                        // A new wrapper is built around the popup's Record rather than reusing the
                        // popup's wrapper. Adding it to the collection lets the view insert it by
                        // the DnyNaptol sort.
                        m_Dolgnyugs.Add(newRecord);

                        DolgnyugRecords.MoveCurrentTo(newRecord);

                        // Add does not notify VanDolgnyug, so it is raised here. For example, the
                        // first record ever added flips it from false to true.
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("DolgnyugRecords"));
                            this.PropertyChanged(this, new PropertyChangedEventArgs("VanDolgnyug"));
                        }
                    }
                    else
                    {
                        // Ellenkező esetben frissítjük.
                        DolgnyugRecords.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Törlés gomb.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Deleting needs a current row and an OK answer to the confirmation.
            if (m_DolgnyugsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableDolgozoNyugdijidoszakRecord rec = (EditableDolgozoNyugdijidoszakRecord)m_DolgnyugsView.CurrentItem;

                    string hiba = string.Empty;
                    // The provider reports failure through its return value and fills hiba with
                    // the message. The row is removed from the list only after success, so a
                    // failed delete leaves it visible.
                    if (!dbclient.DolgNyugMuv(rec.Record, 2, ref hiba))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Törölhettük.
                        m_Dolgnyugs.Remove(rec);

                        // Removing the last row turns VanDolgnyug false, which bindings see only
                        // through this notification.
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("DolgnyugRecords"));
                            this.PropertyChanged(this, new PropertyChangedEventArgs("VanDolgnyug"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Frissít gomb.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Aktuális rekord
            EditableDolgozoNyugdijidoszakRecord aktrec = (EditableDolgozoNyugdijidoszakRecord)m_DolgnyugsView.CurrentItem;

            // The reload reads fresh data from the provider and tries to keep the selection by id.
            // With no current item, aktrec is null and the first row is selected.
            LoadDataToGrid(m_Dolgkod, aktrec);
        }

        /// <summary>
        /// Billentyűlenyomás.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // This is an equality test, so it matches only when Alt alone is held; Alt+Ctrl+J does
            // not match. While Alt is down, WPF reports the key in SystemKey, not Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.J:
                        {
                            // Checking IsEnabled keeps a shortcut from triggering a button the UI
                            // has disabled. Raising ClickEvent runs the same handler as a mouse
                            // click.
                            if (UjDolgnyugButton.IsEnabled)
                                UjDolgnyugButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjDolgnyugButton));
                        } break;

                    case Key.M:
                        {
                            if (ModositButton.IsEnabled)
                                ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        } break;

                    case Key.R:
                        {
                            // Alt+R deletes, and it still passes through the confirmation in
                            // TorolButton_Click.
                            if (TorolButton.IsEnabled)
                                TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        } break;
                }
            }
        }
    }
}
