/*
 * Lists e-mail templates from the berdataprovider and lets the user add, edit and delete them and
 * edit their body text. The constructor makes the control its own DataContext and fills m_Sablons.
 * The default collection view of m_Sablons is published as SablonRecords, and its current item is
 * the record that the edit, delete and text buttons act on. Each dialog is opened modally, and its
 * Closed handler reads the result and then updates the collection or stores the change through
 * dbclient. Whenever the number of records changes, PropertyChanged is raised for both
 * SablonRecords and VanSablon, so bindings that depend on the count are updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Forms;

namespace berdotnet
{
    public partial class wind_emailsablon : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the wrapped templates; because it is observable, rows added or removed appear in
        /// the view without a reload.
        /// </summary>
        private ObservableCollection<EditableEmailSablonRecord> m_Sablons;
        private System.ComponentModel.ICollectionView m_SablonsView = null;
        berdataprovider dbclient = null;

        public wind_emailsablon(berdataprovider DBClient)
        {
            InitializeComponent();

            // Binding to itself makes SablonRecords and VanSablon the binding sources for the
            // XAML.
            this.DataContext = this; 

            dbclient = DBClient;

            // Must exist before LoadDataToGrid, which clears it and fills it again.
            m_Sablons = new ObservableCollection<EditableEmailSablonRecord>();
            LoadDataToGrid(null);
        }

        #region INotifyPropertyChanged etc.

        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public System.ComponentModel.ICollectionView SablonRecords
        {
            get { return m_SablonsView; }
            set
            {
                m_SablonsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SablonRecords"));
                    // VanSablon is derived from the collection count, so it is announced together
                    // with the view.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSablon"));
                }
            }
        }

        public bool VanSablon
        {
            // True only when at least one template is loaded, and false when the collection has
            // not been created yet.
            get { if (m_Sablons == null) return false;  else return (m_Sablons.Count > 0); }
        }
        #endregion

        /// <summary>
        /// Rebuilds the list from the provider. It reselects aktrec by SablonId if that record is
        /// still present, otherwise the first row. Passing null means start at the first row.
        /// </summary>
        private void LoadDataToGrid(EditableEmailSablonRecord aktrec)
        {
            m_Sablons.Clear();

            List<EmailSablon> sablonok = dbclient.GetAllEmailSablon();
            foreach (EmailSablon sablon in sablonok)
            {
                EditableEmailSablonRecord rekord = new EditableEmailSablonRecord(dbclient, sablon); 

                m_Sablons.Add(rekord);
            }
           
            // GetDefaultView returns the same view object for the same collection, so this
            // assignment mainly raises the change notifications.
            SablonRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Sablons);
            SablonRecords.Refresh();
          
            if (aktrec == null)
                SablonRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                // Iterates the view rather than m_Sablons, so the search follows the displayed
                // order and the first record with a matching SablonId is chosen.
                foreach (EditableEmailSablonRecord ssablon in SablonRecords)
                {
                    if (ssablon.SablonId == aktrec.SablonId)
                    {
                        SablonRecords.MoveCurrentTo(ssablon);
                        volt = true;
                        break;
                    }
                }

                if (!volt)
                    SablonRecords.MoveCurrentToFirst();
            }
        }

        private void EmailSablonListDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        private void UjSablonButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The popup gets a fresh record. UjSablon marks it as new, so SablonPopup_Closed adds
            // it to the list instead of only refreshing.
            EmailSablonPopup ablak = new EmailSablonPopup(dbclient, new EditableEmailSablonRecord(dbclient));

            ablak.Owner = System.Windows.Window.GetWindow(this);
            ablak.WindowTitle = "Új email sablon";
            ablak.SablonRecord.UjSablon = true;
            // Subscribed before ShowDialog, which blocks until the popup closes, so the handler
            // runs before this method returns.
            ablak.Closed += new EventHandler(SablonPopup_Closed);
            ablak.ShowDialog();
        }

        private void ModositButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Passes the view's current item itself, so the popup edits the same instance the grid
            // shows.
            EmailSablonPopup ablak = new EmailSablonPopup(dbclient, (EditableEmailSablonRecord) m_SablonsView.CurrentItem);

            ablak.Owner = System.Windows.Window.GetWindow(this);
            ablak.WindowTitle = "Email sablon módosítás";
            ablak.SablonRecord.UjSablon = false;
            ablak.Closed += new EventHandler(SablonPopup_Closed);
            ablak.ShowDialog();
        }

        private void SablonPopup_Closed(object sender, EventArgs e)
        {
            EmailSablonPopup ablak = sender as EmailSablonPopup;
            if (ablak != null)
            {
                // Removing the handler drops the closed popup's delegate that points back to this
                // control.
                ablak.Closed -= new EventHandler(SablonPopup_Closed);

                // Only a DialogResult of true counts as confirmation; cancelling or closing the
                // window leaves the list unchanged.
                if (ablak.DialogResult.HasValue && ablak.DialogResult.Value)
                {
                    if (ablak.SablonRecord.UjSablon)
                    {
                        // A new wrapper is built around the popup's Record, added, and made
                        // current so the added row is selected.
                        EditableEmailSablonRecord uj = new EditableEmailSablonRecord(dbclient, ablak.SablonRecord.Record);

                        m_Sablons.Add(uj);
                        SablonRecords.MoveCurrentTo(uj);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SablonRecords"));
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSablon"));
                        }
                    }
                    else
                    {
                        // The edited record is already in the collection, so the view is only
                        // refreshed to show the changed values.
                        SablonRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("Biztos törölni szeretné?", "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
            {
                // Acts on the view's current item. The provider call uses operation code 2 and
                // returns its error text through hibauz.
                EditableEmailSablonRecord sablon = (EditableEmailSablonRecord)m_SablonsView.CurrentItem;
                string hibauz = string.Empty;

                if (!dbclient.EmailSablonMuv(sablon.Record, 2, ref hibauz))
                {
                    System.Windows.MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }
                else
                {
                    // The row is removed only after the provider reports success; on failure it
                    // stays, and the message includes hibauz.
                    m_Sablons.Remove(sablon);

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SablonRecords"));
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSablon"));
                    }
                }

            }
        }

        private void SzovegButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EditableEmailSablonRecord sablon = (EditableEmailSablonRecord) m_SablonsView.CurrentItem;

            // The editor opens on the current template's stored text, and the template name
            // becomes its title.
            RichTextEditor ablak = new RichTextEditor(sablon.SablonSzoveg, dbclient);
            
            ablak.Owner = System.Windows.Application.Current.MainWindow;
            ablak.Tarolhat = true;
            ablak.WindowTitle = sablon.SablonMegnev;
            ablak.Closed += new EventHandler(RichTextEditor_Closed);
            ablak.ShowDialog();
        }

        private void RichTextEditor_Closed(object sender, EventArgs e)
        {
            RichTextEditor ablak = sender as RichTextEditor;
            if (ablak != null)
            {
                ablak.Closed -= new EventHandler(RichTextEditor_Closed);

                if (ablak.DialogResult.HasValue && ablak.DialogResult.Value)
                {
                    // Reads the current item again; the editor is modal, so this is the same
                    // record the text button opened.
                    EditableEmailSablonRecord sablon = (EditableEmailSablonRecord)m_SablonsView.CurrentItem;

                    string str;
                    // The whole document, from ContentStart to ContentEnd, is serialized as RTF
                    // into memory, and the bytes are decoded as ASCII into the string that gets
                    // stored.
                    TextRange documentTextRange = new TextRange(ablak._richTextBox.Document.ContentStart, ablak._richTextBox.Document.ContentEnd);

                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                    {
                        documentTextRange.Save(stream, System.Windows.DataFormats.Rtf);
                        str = System.Text.Encoding.ASCII.GetString(stream.ToArray());
                    }

                    // The new text is set on the record and stored with operation code 1, and the
                    // outcome is reported in a message box either way.
                    sablon.SablonSzoveg = str;

                    string hibauz = string.Empty;
                    if (!dbclient.EmailSablonMuv(sablon.Record, 1, ref hibauz))
                    {
                        System.Windows.MessageBox.Show("Hiba történt az email sablon tárolása közben!"  + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Az email sablon szövegének tárolása sikeresen megtörtént.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    }
                }
            }
        }
    }
}
