/*
 * Shows the notes of one DolgAlkId as EditableDolgAlkMegjegyzesRecord rows, loaded from the
 * berdataprovider and exposed through a default collection view sorted by MegjDatum, newest first.
 * The constructor loads the rows before any button can be used, so every handler can rely on the
 * view existing. The new and modify buttons open a modal DolgAlkMegjPopup, and the shared Closed
 * handler either appends the accepted new record or refreshes the view. Delete calls the provider
 * and removes the row only on success. Alt+J, Alt+M and Alt+R press the matching enabled button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_dolgalkmegj : UserControl, INotifyPropertyChanged
    {
        #region Instance variable declarations
        /// <summary>
        /// Backing list that the view wraps; VanDolgAlkMegj reads its Count, and handlers add and
        /// remove rows here rather than on the view.
        /// </summary>
        private ObservableCollection<EditableDolgAlkMegjegyzesRecord> m_DolgAlkMegjs;
        /// <summary>
        /// Stays null until LoadDataToGrid assigns it through the DolgAlkMegjRecords setter.
        /// </summary>
        private ICollectionView m_DolgAlkMegjsView = null;
        /// <summary>
        /// Kept for reloads and for building new records, so both use the id given at construction.
        /// </summary>
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_dolgalkmegj( berdataprovider DBClient, int DolgAlkId )
        {
            InitializeComponent();
            // Bindings resolve against this control's own properties, and raising PropertyChanged
            // refreshes them.
            this.DataContext = this;
            this.dbclient = DBClient;
            // The collection must exist before LoadDataToGrid, which clears it first.
            m_DolgAlkMegjs = new ObservableCollection<EditableDolgAlkMegjegyzesRecord>();
            m_DolgAlkId = DolgAlkId;
            LoadDataToGrid( DolgAlkId, null );
        }

        public ICollectionView DolgAlkMegjRecords
        {
            get
            {
                return m_DolgAlkMegjsView;
            }
            set
            {
                // The view is replaced and the emptiness flag is re-announced together, because a
                // new view can mean a different row count.
                m_DolgAlkMegjsView = value;
                if( PropertyChanged != null )
                {
                    PropertyChanged( this, new PropertyChangedEventArgs( "DolgAlkMegjRecords" ) );
                    PropertyChanged( this, new PropertyChangedEventArgs( "VanDolgAlkMegj" ) );
                }
            }
        }

        /// <summary>
        /// Computed on each read, so bindings see a change only when PropertyChanged is raised for
        /// it.
        /// </summary>
        public bool VanDolgAlkMegj
        {
            get
            {
                if( m_DolgAlkMegjs == null )
                    return false;
                else
                    return m_DolgAlkMegjs.Count > 0;
            }
        }

        /// <summary>
        /// Rebuilds every row from the provider, reapplies the sort, then restores the current row
        /// by megj_azon, or the first row when none is given or found.
        /// </summary>
        private void LoadDataToGrid( int DolgAlkId, EditableDolgAlkMegjegyzesRecord aktrec )
        {
            m_DolgAlkMegjs.Clear();
            List<DolgAlkMegj> records = dbclient.GetMegjegyzesForDolgAlk( DolgAlkId );
            foreach( DolgAlkMegj dam in records )
            {
                EditableDolgAlkMegjegyzesRecord newEditDAlMRecord =
                    new EditableDolgAlkMegjegyzesRecord( dbclient, dam );
                m_DolgAlkMegjs.Add( newEditDAlMRecord );
            }
            // For the same collection WPF returns the same default view each time, but assigning
            // it through the setter still raises both notifications.
            DolgAlkMegjRecords = CollectionViewSource.GetDefaultView( m_DolgAlkMegjs );
            DolgAlkMegjRecords.Refresh();
            SetOrder();

            if( aktrec == null )
                DolgAlkMegjRecords.MoveCurrentToFirst();
            else
            {
                bool talalt = false;
                // The view is searched in sorted order, matching by megj_azon because the reloaded
                // rows are new objects that would never equal aktrec by reference.
                foreach( EditableDolgAlkMegjegyzesRecord r in DolgAlkMegjRecords )
                {
                    if( r.Record.megj_azon == aktrec.Record.megj_azon )
                    {
                        DolgAlkMegjRecords.MoveCurrentTo( r );
                        talalt = true;
                        break;
                    }
                }

                // If the remembered note no longer exists, the newest note by MegjDatum becomes
                // current.
                if( !talalt )
                    DolgAlkMegjRecords.MoveCurrentToFirst();
            }
        }

        private void UjDolgAlkMegjButton_Click( object sender, RoutedEventArgs e )
        {
            // The new record is built from the id alone, and UjDolgAlkMegj tells the Closed
            // handler to append it afterwards.
            DolgAlkMegjPopup DolgAlkMegjEditPopup = new DolgAlkMegjPopup( dbclient,
    new EditableDolgAlkMegjegyzesRecord( dbclient, m_DolgAlkId ) );
            DolgAlkMegjEditPopup.Owner = Window.GetWindow( this );
            DolgAlkMegjEditPopup.WindowTitle = "Új megjegyzés a dolgozó alkalmazás módhoz";
            DolgAlkMegjEditPopup.DolgAlkMegjRecord.UjDolgAlkMegj = true;
            // The handler is attached before ShowDialog blocks and detaches itself when it runs.
            DolgAlkMegjEditPopup.Closed += new EventHandler( DolgAlkMegjPopup_Closed );
            DolgAlkMegjEditPopup.ShowDialog();
        }

        private void DolgAlkMegjPopup_Closed( object sender, EventArgs e )
        {
            DolgAlkMegjPopup popupWindow = sender as DolgAlkMegjPopup;
            if( popupWindow != null )
            {
                popupWindow.Closed -= new EventHandler( DolgAlkMegjPopup_Closed );
                // A null or false DialogResult leaves the list untouched.
                if( popupWindow.DialogResult.HasValue && popupWindow.DialogResult.Value )
                {
                    if( popupWindow.DolgAlkMegjRecord.UjDolgAlkMegj )
                    {
                        // The popup's Record is wrapped in a fresh editable object rather than
                        // adding the popup's own instance.
                        EditableDolgAlkMegjegyzesRecord newEditDAlMRecord =
    new EditableDolgAlkMegjegyzesRecord( dbclient, popupWindow.DolgAlkMegjRecord.Record );
                        m_DolgAlkMegjs.Add( newEditDAlMRecord );
                        DolgAlkMegjRecords.MoveCurrentTo( newEditDAlMRecord );
                        if( PropertyChanged != null )
                        {
                            PropertyChanged( this, new PropertyChangedEventArgs( "DolgAlkMegjRecords" ) );
                            PropertyChanged( this, new PropertyChangedEventArgs( "VanDolgAlkMegj" ) );
                        }
                    }
                    else
                    {
                        // refresh data
                        DolgAlkMegjRecords.Refresh();
                    }
                }
            }
        }

        private void ModositButton_Click( object sender, RoutedEventArgs e )
        {
            if( m_DolgAlkMegjsView.CurrentItem != null )
            {
                // The current row object itself is edited, so an accepted change only needs a
                // Refresh to re-sort.
                DolgAlkMegjPopup DolgAlkMegjEditPopup = new DolgAlkMegjPopup( dbclient, (EditableDolgAlkMegjegyzesRecord)
    m_DolgAlkMegjsView.CurrentItem );
                DolgAlkMegjEditPopup.Owner = Window.GetWindow( this );
                DolgAlkMegjEditPopup.WindowTitle = "Dolgozó alkalmazás módhoz fűzött megjegyzés módosítása";
                DolgAlkMegjEditPopup.DolgAlkMegjRecord.UjDolgAlkMegj = false;
                DolgAlkMegjEditPopup.Closed += new EventHandler( DolgAlkMegjPopup_Closed );
                DolgAlkMegjEditPopup.ShowDialog();
            }
        }

        private void TorolButton_Click( object sender, RoutedEventArgs e )
        {
            if( m_DolgAlkMegjsView.CurrentItem != null )
            {
                if( MessageBox.Show( "Biztos törölni szeretné?","Kérdés", MessageBoxButton.OKCancel ) == 
                    MessageBoxResult.OK )
                {
                    EditableDolgAlkMegjegyzesRecord rec = 
                        (EditableDolgAlkMegjegyzesRecord)m_DolgAlkMegjsView.CurrentItem;
                    // The provider fills err through the ref parameter when it fails.
                    string err = string.Empty;

                    // Called with operation code 2; on failure the row stays in the list and err
                    // is shown under the message.
                    if( !dbclient.DolgAlkMegjMuv( rec.Record, 2, ref err ) )
                        MessageBox.Show( "Hiba történt törlés közben!" + Environment.NewLine + err, "Hiba",
                            MessageBoxButton.OK, MessageBoxImage.Hand );
                    else
                    {
                        // The row is removed locally only after the provider reports success.
                        m_DolgAlkMegjs.Remove( rec );
                        if( PropertyChanged != null )
                        {
                            PropertyChanged( this, new PropertyChangedEventArgs( "DolgAlkMegjRecords" ) );
                            PropertyChanged( this, new PropertyChangedEventArgs( "VanDolgAlkMegj" ) );
                        }
                    }
                }
            }
        }

        private void FrissitButton_Click( object sender, RoutedEventArgs e )
        {
            // CurrentItem may be null, in which case LoadDataToGrid falls back to the first row.
            EditableDolgAlkMegjegyzesRecord rec =
                        (EditableDolgAlkMegjegyzesRecord)m_DolgAlkMegjsView.CurrentItem;
            LoadDataToGrid( m_DolgAlkId, rec );
        }

        private void SetOrder()
        {
            // The sort is cleared before adding, so repeated reloads do not stack duplicate sort
            // descriptions.
            DolgAlkMegjRecords.SortDescriptions.Clear();
            DolgAlkMegjRecords.SortDescriptions.Add( new SortDescription( "MegjDatum", 
                ListSortDirection.Descending ) );
        }

        private void UserControl_PreviewKeyDown( object sender, KeyEventArgs e )
        {
            // Only Alt alone matches; for example, Alt+Shift+J is ignored. While Alt is held, WPF
            // reports the letter in SystemKey, not Key.
            if( e.KeyboardDevice.Modifiers == ModifierKeys.Alt )
            {
                switch( e.SystemKey )
                {
                    case Key.J:
                        // IsEnabled is checked so the shortcut cannot trigger a disabled button;
                        // the raised event runs the same Click handler a mouse press would.
                        if( UjDolgAlkMegjButton.IsEnabled )
                            UjDolgAlkMegjButton.RaiseEvent( new RoutedEventArgs( Button.ClickEvent, UjDolgAlkMegjButton ) );
                        break;
                    case Key.M:
                        if( ModositButton.IsEnabled )
                            ModositButton.RaiseEvent( new RoutedEventArgs( Button.ClickEvent, ModositButton ) );
                        break;
                    case Key.R:
                        if( TorolButton.IsEnabled )
                            TorolButton.RaiseEvent( new RoutedEventArgs( Button.ClickEvent, TorolButton ) );
                        break;
                }
            }
        }
    }
}
