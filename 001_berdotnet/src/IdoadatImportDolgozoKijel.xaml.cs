/*
 * A dialog listing DolgAlkImportSeged entries for the user to tick. The constructor copies the
 * given list into an ObservableCollection and exposes its default collection view, sorted by
 * DolgNev, as DolgAlkRecords. VisszaButton and KijelolButton clear or set Kijelol on every item of
 * that view, and typing in the search box moves the view's current item to the first name that
 * starts with the typed text. TarolButton and MégsemButton end the dialog through DialogResult;
 * the dialog keeps no selection of its own beyond the items' Kijelol flags.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdoadatImportDolgozoKijel.xaml
    /// </summary>
    public partial class IdoadatImportDolgozoKijel : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private System.Collections.ObjectModel.ObservableCollection<DolgAlkImportSeged> m_DolgAlks;
        private string m_WindowTitle = "";
        private ICollectionView m_DolgAlksView = null;
        private string m_KeresettDolgozo = string.Empty;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>Konstruktor</summary>
        public IdoadatImportDolgozoKijel(List<DolgAlkImportSeged> dolgalkok)
        {
            InitializeComponent();
            DataContext = this;

            // The list is copied, but the items are the same objects, so Kijelol changes show
            // through the caller's list.
            m_DolgAlks = new System.Collections.ObjectModel.ObservableCollection<DolgAlkImportSeged>(dolgalkok);

            // GetDefaultView returns the view WPF shares for this collection, so the sort and
            // current item also apply to controls bound directly to DolgAlks.
            DolgAlkRecords = CollectionViewSource.GetDefaultView(m_DolgAlks);

            DolgAlkRecords.SortDescriptions.Clear();
            DolgAlkRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("DolgNev", System.ComponentModel.ListSortDirection.Ascending));

            DolgAlkRecords.Refresh();

            // After sorting, the alphabetically first name becomes current; with an empty list
            // there is no current item.
            DolgAlkRecords.MoveCurrentToFirst();
        }

        /// <summary>Ablak fejléc propertyje</summary>
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>Mutatott rekordok elérése</summary>
        public ICollectionView DolgAlkRecords
        {
            get
            {
                return m_DolgAlksView;
            }
            set
            {
                m_DolgAlksView = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DolgAlkRecords"));
                }
            }
        }

        /// <summary>Dolgozók listájának elérése</summary>
        public System.Collections.ObjectModel.ObservableCollection<DolgAlkImportSeged> DolgAlks
        {
            get
            {
                return m_DolgAlks;
            }
        }

        public string KeresettDolgozo
        {
            get { return m_KeresettDolgozo; }
            set
            {
                m_KeresettDolgozo = value;

                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KeresettDolgozo"));
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            // Iterates the items the view currently holds.
            foreach (DolgAlkImportSeged dsi in DolgAlkRecords)
            {
                dsi.Kijelol = false;
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (DolgAlkImportSeged dsi in DolgAlkRecords)
            {
                dsi.Kijelol = true;
            }
        }

        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string kereses = (sender as TextBox).Text;

            // Empty text leaves the current position where it was.
            if (kereses != "")
            {
                foreach (DolgAlkImportSeged dsi in DolgAlkRecords)
                {
                    // Case-insensitive prefix match on the shorter length: typing "kov" compares
                    // "Kov" from "Kovács" as "KOV" == "KOV" and matches, while a name "Ko"
                    // compares "KO" with "KOV" and does not.
                    if (dsi.DolgNev.Substring(0, System.Math.Min(kereses.Length, dsi.DolgNev.Length)).ToUpper() == kereses.ToUpper())
                    {
                        DolgAlkRecords.MoveCurrentTo(dsi);
                        // Scrolls to the grid's SelectedItem, which follows the move only if the
                        // grid keeps its selection in step with the view's current item.
                        DolgAlkListDataGrid.ScrollIntoView(DolgAlkListDataGrid.SelectedItem);
                        // Stopping at the first hit picks the alphabetically first match, since
                        // the view is sorted by DolgNev.
                        break;
                    }
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Same body dragging as the other dialog; DragMove needs the left button held, which
            // it is inside MouseLeftButtonDown.
            this.MouseLeftButtonDown += delegate (object a, MouseButtonEventArgs b)
            {
                this.DragMove();
            };
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void MégsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
