/*
 * Lists the Idokeret time frames of one DolgAlkId for the active period (prgvar.Aktidoszak_id) and
 * opens the KeretesIdoadatokWindow dialog for a chosen month. The constructor loads the frames
 * from berdataprovider into an observable collection, exposes it through its default collection
 * view, and then makes the frame and month containing today current. A double-click on the month
 * grid, the select button and Alt+K all go through OpenKeretIdoadatAblak. That method activates an
 * already open window of the same name instead of opening a second one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_idokeretek.xaml
    /// </summary>
    public partial class wind_idokeretek : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<EditableIdokeretOsszRecord> m_Idokerets;

        private ICollectionView m_IdokeretsView = null;

        private berdataprovider dbclient = null;

        private EditableDolgAlkRecord m_DolgAlkRecord;

        private EditableDolgozoRecord m_DolgRecord;

        public wind_idokeretek(berdataprovider DBClient, EditableDolgozoRecord dolgrec, EditableDolgAlkRecord dolgalkrec)
        {
            InitializeComponent();

            // XAML bindings resolve against this control, so they bind to IdokeretRecords
            // directly.
            DataContext = this;

            dbclient = DBClient;

            m_Idokerets = new ObservableCollection<EditableIdokeretOsszRecord>();

            m_DolgAlkRecord = dolgalkrec;
            m_DolgRecord = dolgrec;

            // Loading runs inside the constructor, so dbclient and m_DolgAlkRecord must already be
            // assigned; a null dolgalkrec throws here.
            LoadDataToGrid(m_DolgAlkRecord.DolgAlkId);

        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same view is
        /// assigned again, so bound grids refresh after each reload.
        /// </summary>
        public ICollectionView IdokeretRecords
        {
            get { return m_IdokeretsView; }
            set
            {
                m_IdokeretsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdokeretRecords"));
                }
            }
        }


        private void LoadDataToGrid(int DolgAlkId)
        {
            // The same collection instance is reused, so GetDefaultView below returns the same
            // view each time and bindings stay attached.
            m_Idokerets.Clear();
            List<Idokeret> lista = dbclient.GetIdokeretIdoszakokEvbenForDolgAlk(DolgAlkId, prgvar.Aktidoszak_id);
            foreach (Idokeret id in lista)
            {
                // Each wrapper is built from the frame's start and end dates and gets its own
                // dbclient reference.
                EditableIdokeretOsszRecord rec = new EditableIdokeretOsszRecord(dbclient,
                                                DolgAlkId,
                                                id.keretkezd, id.keretveg);
                m_Idokerets.Add(rec);
            }
            IdokeretRecords = CollectionViewSource.GetDefaultView(m_Idokerets);
            IdokeretRecords.Refresh();
            IdokeretRecords.MoveCurrentToFirst();
            //Az aktuális időkeret aktuális hónapjára lépünk!
            foreach (EditableIdokeretOsszRecord cu in IdokeretRecords)
            {
                // Today matches inclusively at both ends, and the first matching frame wins. If no
                // frame contains today, the frame stays on the first one selected above.
                if (cu.Kezddat <= DateTime.Now && cu.Vegdat >= DateTime.Now)
                {
                    IdokeretRecords.MoveCurrentTo(cu);
                    // The month is reset to the first one before scanning, so the first month
                    // stays current when no month contains today.
                    cu.HonapRecords.MoveCurrentToFirst();
                    foreach (EditableIdokeretHonapRecord honap in cu.HonapRecords)
                    {
                        if (honap.Kezddat <= DateTime.Now && honap.Vegdat >= DateTime.Now)
                        {
                            cu.HonapRecords.MoveCurrentTo(honap);
                            break;
                        }
                    }
                    break;
                }
            }
        }


        private void HonapokDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OpenKeretIdoadatAblak();
        }


        /// <summary>
        /// Nem legyen két ablak ugyanabból, az aktivál
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool Vanilyenablak(string name)
        {
            // Windows are matched only by Name. The first match is brought to the front, and the
            // caller then skips opening a new one.
            foreach (Window win in Application.Current.Windows)
            {
                if (win.Name == name)
                {
                    win.Activate();
                    return true;
                }
            }
            return false;
        }


        private void KivalasztButton_Click(object sender, RoutedEventArgs e)
        {
            OpenKeretIdoadatAblak();
        }


        private void OpenKeretIdoadatAblak()
        {
            if (!Vanilyenablak("KeretesIdoadatokWindow"))
            {
                // Nothing opens unless both a frame and a month inside it are current.
                if (IdokeretRecords.CurrentItem != null )
                {
                    if (((EditableIdokeretOsszRecord)IdokeretRecords.CurrentItem).HonapRecords.CurrentItem != null)
                    { 
                        EditableIdokeretHonapRecord halap = (EditableIdokeretHonapRecord)((EditableIdokeretOsszRecord)IdokeretRecords.CurrentItem).HonapRecords.CurrentItem;
                        // The dialog receives the month's Ev and Honap and the whole frame
                        // collection, not just the selected frame.
                        KeretesIdoadatokWindow KeretesIdoadatokWindow = new KeretesIdoadatokWindow(dbclient, m_DolgRecord, m_DolgAlkRecord, halap.Ev, halap.Honap, m_Idokerets);
                        // The Name is what Vanilyenablak looks for when it detects an already open
                        // dialog.
                        KeretesIdoadatokWindow.Name = "KeretesIdoadatokWindow";
                        KeretesIdoadatokWindow.ShowDialog();
                    }
                }
            }
        }


        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Modifiers must equal Alt exactly, so Alt+Shift+K is ignored. While Alt is held, WPF
            // reports the key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.K:
                        if (KivalasztButton.IsEnabled)
                        {
                            // Raising ClickEvent runs the same handler as a mouse click, and the
                            // IsEnabled check keeps the shortcut consistent with the button's
                            // state.
                            KivalasztButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, KivalasztButton));
                        }
                        break;
                }
            }
        }

        private void IdokeretekDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
