/*
 * Lists the EditableDolgozoMegjegyzesRecord notes for one Dolgkod, newest MegjDatum first, and
 * lets the user add, edit and delete them. Adding and editing open a modal DolgMegjPopup, and its
 * Closed handler changes the in-memory list only when the dialog returned true. Deleting calls
 * dbclient.DolgMegjMuv directly and removes the row only after that call succeeds. The refresh
 * button reloads everything from dbclient and keeps the selected note, and Alt+J, Alt+M and Alt+R
 * trigger the three action buttons.
 */
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Media3D;

namespace berdotnet
{
    public partial class wind_dolgmegj : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Created once; reloads clear and refill it, while adds and deletes change it in place,
        /// and the sorted default view follows both.
        /// </summary>
        private ObservableCollection<EditableDolgozoMegjegyzesRecord> m_DolgMegjs = null;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Dependency Properties

        public ICollectionView DolgMegjRecords
        {
            get { return m_DolgMegjsView; }
            set
            {
                m_DolgMegjsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgMegjRecords"));
                    // VanDolgMegj is raised together with the view because it depends on the count
                    // of the list behind it.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgMegj"));
                }
            }
        }

        public bool VanDolgMegj
        {
            get
            {
                if (m_DolgMegjs == null) return false;
                return m_DolgMegjs.Count > 0;
            }
        }

        ICollectionView m_DolgMegjsView = null;
        /// <summary>
        /// Kept so that new notes and later reloads use the same Dolgkod the control was opened
        /// with.
        /// </summary>
        int m_Dolgkod = 0;
        #endregion

        berdataprovider dbclient = null;
        public wind_dolgmegj(berdataprovider DBClient, int Dolgkod)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_DolgMegjs = new ObservableCollection<EditableDolgozoMegjegyzesRecord>();
            m_Dolgkod = Dolgkod;
            LoadDataToGrid(Dolgkod, null);
        }

        /// <summary>
        /// Rebuilds the list and restores the current note by megj_azon, because after the reload
        /// every row is a new wrapper; a null aktrec or no match falls back to the first row.
        /// </summary>
        void LoadDataToGrid(int Dolgkod, EditableDolgozoMegjegyzesRecord aktrec)
        {
            m_DolgMegjs.Clear();
            List<DolgMegj> lret = dbclient.GetMegjegyzesForDolg(Dolgkod);
            foreach (DolgMegj megjrec in lret)
            {
                EditableDolgozoMegjegyzesRecord x = new EditableDolgozoMegjegyzesRecord(dbclient, megjrec);
                m_DolgMegjs.Add(x);
            }
            DolgMegjRecords = CollectionViewSource.GetDefaultView(m_DolgMegjs);
            DolgMegjRecords.Refresh();

            SetOrder();

            if (aktrec == null)
                DolgMegjRecords.MoveCurrentToFirst();
            else
            {
                bool v = false;
                foreach (EditableDolgozoMegjegyzesRecord dmegjrec in DolgMegjRecords)
                {
                    if (dmegjrec.Record.megj_azon == aktrec.Record.megj_azon)
                    {
                        DolgMegjRecords.MoveCurrentTo(dmegjrec);
                        v = true;
                        break;
                    }
                }
                if (!v) DolgMegjRecords.MoveCurrentToFirst();
            }
        }

        private void UjDolgMegjButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is built from dbclient and m_Dolgkod alone, and UjDolgMegj is set so
            // the Closed handler adds it to the list instead of only refreshing.
            var x = new DolgMegjPopup(dbclient, new EditableDolgozoMegjegyzesRecord(dbclient, m_Dolgkod));
            x.Owner = Window.GetWindow(this);
            x.WindowTitle = "Új megjegyzés a dolgozóhoz";
            x.DolgMegjRecord.UjDolgMegj = true;
            x.Closed += DolgMegjPopup_Closed;
            // ShowDialog blocks until the popup closes, so DolgMegjPopup_Closed has run by the
            // time it returns.
            x.ShowDialog();
        }

        /// <summary>
        /// Shared by the add and edit paths and told apart by UjDolgMegj; the handler detaches
        /// itself first because each popup instance is shown only once.
        /// </summary>
        void DolgMegjPopup_Closed(object sender, EventArgs e)
        {
            DolgMegjPopup x = sender as DolgMegjPopup;
            if (x != null)
            {
                x.Closed -= DolgMegjPopup_Closed;
                // A DialogResult that is false or null leaves the list untouched.
                if (x.DialogResult.HasValue && x.DialogResult.Value)
                {
                    if (x.DolgMegjRecord.UjDolgMegj)
                    {
                        // The popup's Record is wrapped in a fresh EditableDolgozoMegjegyzesRecord
                        // rather than adding the popup's own wrapper; the sorted view places it by
                        // MegjDatum and it becomes the current item.
                        var newrec = new EditableDolgozoMegjegyzesRecord(dbclient, x.DolgMegjRecord.Record);
                        m_DolgMegjs.Add(newrec);
                        DolgMegjRecords.MoveCurrentTo(newrec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("DolgMegjRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanDolgMegj"));
                        }
                    }
                    else
                    {
                        // The edited wrapper is the instance already in the list, so Refresh is
                        // enough to show new values and re-sort by a possibly changed MegjDatum.
                        DolgMegjRecords.Refresh();
                    }
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DolgMegjsView.CurrentItem != null)
            {
                // Passes the selected wrapper itself, so changes made in the popup land on the row
                // shown here.
                var x = new DolgMegjPopup(dbclient, (EditableDolgozoMegjegyzesRecord)m_DolgMegjsView.CurrentItem);
                x.Owner = Window.GetWindow(this);
                x.WindowTitle = "Dolgozóhoz fűzött megjegyzés módosítása";
                // Set explicitly so the shared Closed handler takes the refresh branch for this
                // popup.
                x.DolgMegjRecord.UjDolgMegj = false;
                x.Closed += DolgMegjPopup_Closed;
                x.ShowDialog();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DolgMegjsView.CurrentItem != null)
            {
                //biztosan törölni szeretné kérdezés, aztán megyünk
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableDolgozoMegjegyzesRecord x = (EditableDolgozoMegjegyzesRecord)m_DolgMegjsView.CurrentItem;

                    string hiba = String.Empty;
                    // The row is removed only when DolgMegjMuv returns true; otherwise the message
                    // it put into hiba is shown and the list stays as it was.
                    if (!dbclient.DolgMegjMuv(x.Record, 2, ref hiba))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    else
                    {
                        // Removes the item locally without a reload from dbclient.
                        m_DolgMegjs.Remove(x);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("DolgMegjRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanDolgMegj"));
                        }
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The selection is read before LoadDataToGrid clears the list; a null selection makes
            // the reload select the first note.
            EditableDolgozoMegjegyzesRecord edrec = (EditableDolgozoMegjegyzesRecord)m_DolgMegjsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod, edrec);
        }

        void SetOrder()
        {
            DolgMegjRecords.SortDescriptions.Clear();
            // Descending, so the newest MegjDatum comes first.
            DolgMegjRecords.SortDescriptions.Add(new SortDescription("MegjDatum", ListSortDirection.Descending));          //lista csökkenő sorrendbe rendezése
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The equality check matches Alt alone, so Alt combined with Shift or Ctrl is ignored.
            // While Alt is held, WPF reports the letter in SystemKey rather than Key, which is why
            // the switch reads SystemKey.
            if (e.KeyboardDevice.Modifiers == (ModifierKeys.Alt))
            {
                switch (e.SystemKey)
                {
                    case Key.J:
                        // Each shortcut fires only if its button is enabled, and raising
                        // ButtonBase.ClickEvent runs the same handler as a mouse click.
                        if (UjDolgMegjButton.IsEnabled)
                            UjDolgMegjButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, UjDolgMegjButton));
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
