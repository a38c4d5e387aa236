/*
 * Shows the records returned by GetAllSzerztip in a grid sorted by SzerztipMegnev, and lets the
 * user add, edit, delete and search them and edit the rich text stored on each. LoadDataToGrid
 * fills m_Szerztips and exposes its default view through SzerztipRecords, and every handler then
 * works on that view's current item, so the constructor has to load before any of them runs.
 * Adding and editing go through a modal SzerztipPopup whose Closed handler appends or refreshes;
 * deletion and text saving call SzerztipMuv and show its error text when it fails. The control is
 * its own DataContext and raises PropertyChanged for VanSzerztip, Torolheto and Modosithat, which
 * depend on the collection or the current row, so bindings re-read them.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows;
using System.IO;
using System.Windows.Documents;

namespace berdotnet
{
    public partial class wind_szerztip : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Created once in the constructor and afterwards only cleared and refilled, so the default
        /// view obtained for it is the same object across reloads.
        /// </summary>
        private ObservableCollection<EditableSzerztipRecord> m_Szerztips;
        // The data view.
        private ICollectionView m_SzerztipsView = null;
        private string m_Keresett = string.Empty;

        private berdataprovider dbclient = null;


        public wind_szerztip(berdataprovider DBClient)
        {
            // Required to initialize variables
            InitializeComponent();

            // Binding paths resolve against this control's own properties.
            this.DataContext = this;
            dbclient = DBClient;
            m_Szerztips = new ObservableCollection<EditableSzerztipRecord>();

            // Loading here assigns SzerztipRecords, so m_SzerztipsView is set before any button or
            // selection handler reads its current item; null makes LoadDataToGrid select the first
            // row.
            LoadDataToGrid(null);
        }
        
        /// <summary>
        /// Assigning the view also raises notices for VanSzerztip and Torolheto, because both are
        /// computed from the loaded collection and the current row.
        /// </summary>
        public ICollectionView SzerztipRecords
        {
            get
            {
                return m_SzerztipsView;
            }
            set
            {
                m_SzerztipsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzerztipRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzerztip"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        /// <summary>
        /// An empty or missing collection gives false; one loaded record is enough for true.
        /// </summary>
        public bool VanSzerztip
        {
            get 
            {
                if (m_Szerztips == null) return false;
                else return m_Szerztips.Count > 0;
            }
        }

        /// <summary>
        /// Deleting is allowed only when the list is non-empty, a row is current and that record's
        /// SzerztipHasznalt is not 1; for example, a current record with SzerztipHasznalt 0 gives
        /// true and one with 1 gives false.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Szerztips == null) return false;
                else
                {

                    if (m_Szerztips.Count > 0)
                    {
                        if (m_SzerztipsView.CurrentItem != null)
                        {
                            if (((EditableSzerztipRecord)m_SzerztipsView.CurrentItem).SzerztipHasznalt == 1) return false; else return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        /// <summary>
        /// When prgvar.IsMinovels is set, every type is editable. Otherwise only types with code
        /// 1000 or above are; for example, code 999 is read-only and 1000 is editable.
        /// </summary>
        public bool Modosithat
        {
            get
            {
                // Outside that mode the current row is cast and read directly, so a current item
                // must exist whenever this is evaluated.
                if (prgvar.IsMinovels) return true;
                else
                    return (((EditableSzerztipRecord)m_SzerztipsView.CurrentItem).SzerztipKod >= 1000);
            }
        }



        /// <summary>
        /// Opens a modal editor on a fresh record; setting UjSzerztip to true lets
        /// SzerztipPopup_Closed append the result instead of just refreshing.
        /// </summary>
        private void UjSzerztipButton_Click(object sender, RoutedEventArgs e)
        {
            SzerztipPopup popup = new SzerztipPopup(dbclient, new EditableSzerztipRecord(dbclient));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új szerződés típus";
            
            popup.SzerztipRecord.UjSzerztip = true;
            // The handler is attached before ShowDialog, which blocks until the window closes, so
            // it is in place when the Closed event fires.
            popup.Closed += new EventHandler(SzerztipPopup_Closed);
            popup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The popup receives the very object the grid shows, so its edits appear in the grid
            // after the refresh in SzerztipPopup_Closed.
            SzerztipPopup popup = new SzerztipPopup(dbclient, (EditableSzerztipRecord)m_SzerztipsView.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Szerződés típus módosítás";
            popup.SzerztipRecord.UjSzerztip = false;

            popup.Closed += new EventHandler(SzerztipPopup_Closed);
            popup.ShowDialog();
        }

        /// <summary>
        /// Unsubscribes itself and changes the list only when the dialog ended with DialogResult
        /// true, so cancelling or closing the window leaves everything as it was.
        /// </summary>
        private void SzerztipPopup_Closed(object sender, EventArgs e)
        {
            SzerztipPopup popup = sender as SzerztipPopup;
            if (popup != null)
            {
                // disconnecting the Closed event listener
                popup.Closed -= SzerztipPopup_Closed;

                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.SzerztipRecord.UjSzerztip)
                    {
                        // The grid gets its own new wrapper around the popup's Record rather than
                        // the object the popup edited.
                        EditableSzerztipRecord srec = new EditableSzerztipRecord(dbclient, popup.SzerztipRecord.Record);
                        // a dataContext-be kerülő objektum EditableSzerztipRecord-ból legyen
                        m_Szerztips.Add(srec);
                        // Making the new row current is followed by notices, so Torolheto and the
                        // other flags are evaluated for that row.
                        SzerztipRecords.MoveCurrentTo(srec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("SzerztipRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzerztip"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // An edited record is already in the collection, so a refresh is enough to
                        // re-apply the sort and redraw it.
                        SzerztipRecords.Refresh();
                    }

                }
            }
        }

        /// <summary>
        /// After confirmation the current record is removed from the database first, and from the
        /// collection only when SzerztipMuv returns true; on false the message it filled in is
        /// shown and the list is left unchanged.
        /// </summary>
        void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {

                EditableSzerztipRecord m_rec = (EditableSzerztipRecord)m_SzerztipsView.CurrentItem;
               
                string errstring = string.Empty;
                // Code 2 is the operation value this handler passes; errstring goes by ref so the
                // provider can return its error text.
                if (dbclient.SzerztipMuv(m_rec.Record, 2, ref errstring) == false)
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errstring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    m_Szerztips.Remove(m_rec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("SzerztipRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanSzerztip"));
                    }
                }
            }
        }

        /// <summary>
        /// Torolheto and Modosithat both depend on the current row, so bindings are told to re-read
        /// them on every selection change.
        /// </summary>
        private void SzerztipListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
            PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
        }

        /// <summary>
        /// Moves to the first row, in sorted view order, whose SzerztipMegnev starts with the typed
        /// text, ignoring case; an empty box leaves the selection alone.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresett = (sender as TextBox).Text;
            if (keresett != "")
            {
                foreach (EditableSzerztipRecord mrec in SzerztipRecords)
                {

                    // The name is cut to the typed length, or kept whole if shorter, before
                    // comparing: typing ABC against the name AB compares AB with ABC and fails,
                    // while typing AB against ABCD compares AB with AB and matches.
                    if (mrec.SzerztipMegnev.Substring(0, Math.Min(keresett.Length, mrec.SzerztipMegnev.Length)).ToUpper() == keresett.ToUpper())
                    {
                        SzerztipRecords.MoveCurrentTo(mrec);
                        SzerztipListDataGrid.ScrollIntoView(SzerztipListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from GetAllSzerztip and then restores the current row by matching
        /// szerztip_kod against aktrec; a null aktrec, or one whose code is no longer returned,
        /// selects the first row.
        /// </summary>
        private void LoadDataToGrid(EditableSzerztipRecord aktrec)
        {
            // Clearing keeps the same collection instance, so GetDefaultView below hands back the
            // view that is already bound.
            m_Szerztips.Clear();

            System.Collections.Generic.List<Szerztip> recs = dbclient.GetAllSzerztip();
            foreach (Szerztip rec in recs)
            {
                EditableSzerztipRecord mrec = new EditableSzerztipRecord(dbclient, rec);
                m_Szerztips.Add(mrec);
            }
            // Assigning through the property raises the change notices even when the view object
            // has not changed.
            SzerztipRecords = CollectionViewSource.GetDefaultView(m_Szerztips);

            // The sort is applied before a row is chosen, so MoveCurrentToFirst lands on the
            // alphabetically first name.
            SetOrder();
            SzerztipRecords.Refresh();
            if (aktrec == null) SzerztipRecords.MoveCurrentToFirst();
            else
            {
                bool megtalalva = false;
                // Enumerating the view visits rows in their sorted order.
                foreach (EditableSzerztipRecord mrec in SzerztipRecords)
                {
                    if (mrec.Record.szerztip_kod == aktrec.Record.szerztip_kod)
                    {
                        SzerztipRecords.MoveCurrentTo(mrec);
                        megtalalva = true;
                        break;
                    }
                }

                if (!megtalalva)
                    SzerztipRecords.MoveCurrentToFirst();
            }
        }

        private void SetOrder()
        {
            // Removing earlier sort entries first keeps repeated reloads from stacking duplicate
            // sort descriptions.
            SzerztipRecords.SortDescriptions.Clear();
            SzerztipRecords.SortDescriptions.Add(new SortDescription("SzerztipMegnev", ListSortDirection.Ascending));
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record is kept so the reload can select it again if it still exists.
            EditableSzerztipRecord aktrec = (EditableSzerztipRecord)m_SzerztipsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

        private void SzovegModositButton_Click(object sender, RoutedEventArgs e)
        {
            EditableSzerztipRecord aktrec = (EditableSzerztipRecord)m_SzerztipsView.CurrentItem;
            // The editor opens on the current record's SzerztipSzov, and Tarolhat comes from
            // Modosithat, so permission to store follows the same code rule as editing.
            RichTextEditor popup = new RichTextEditor(aktrec.SzerztipSzov, dbclient);
            popup.Owner = Application.Current.MainWindow;
            popup.Tarolhat = Modosithat;
            popup.WindowTitle = aktrec.SzerztipMegnev;
            popup.Closed += new EventHandler(RichTextEditor_Closed);
            popup.ShowDialog();

        }

        /// <summary>
        /// When the editor closes with DialogResult true, its whole document is saved as RTF into
        /// the current record's SzerztipSzov and written back through SzerztipMuv with code 1; the
        /// outcome is then reported to the user.
        /// </summary>
        private void RichTextEditor_Closed(object sender, EventArgs e)
        {
            RichTextEditor popup = sender as RichTextEditor;
            if (popup != null)
            {
                // disconnecting the Closed event listener
                popup.Closed -= RichTextEditor_Closed;

                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    // The editor was modal, so the current item here is still the record it was
                    // opened for.
                    EditableSzerztipRecord aktrec = (EditableSzerztipRecord)m_SzerztipsView.CurrentItem;

                    string szoveg;
                    // The range runs from ContentStart to ContentEnd, so the entire document is
                    // serialized.
                    TextRange textRange = new TextRange(popup._richTextBox.Document.ContentStart, popup._richTextBox.Document.ContentEnd);
                    using (MemoryStream stream = new MemoryStream())
                    {
                        textRange.Save(stream, DataFormats.Rtf);

                        // The RTF bytes from the stream are decoded as ASCII into the string
                        // stored on the record.
                        szoveg = System.Text.Encoding.ASCII.GetString(stream.ToArray());
                    }

                    aktrec.SzerztipSzov = szoveg;
                    var errstring = string.Empty;
                    if (dbclient.SzerztipMuv(aktrec.Record, 1, ref errstring) == false)
                    {
                        MessageBox.Show("Hiba történt szerződés szöveg tárolása közben!" + Environment.NewLine + errstring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        MessageBox.Show("A szerződés szövegének tárolása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                }
            }
        }
        public string KeresSzoveg { get { return "Keresés a szerződés típusra"; } }

    }
}
