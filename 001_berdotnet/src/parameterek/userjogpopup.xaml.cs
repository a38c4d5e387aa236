/*
 * A dialog that edits a list of permission entries (luj), which the caller must assign before the
 * window loads. A grid shows only the entries whose pager matches the page chosen in a combo box,
 * starting with page 1. The checkbox and date picker handlers write straight into every luj entry
 * whose jogkod equals the control's Tag. Because edits go into the caller's own objects as they
 * happen, they stay in the list whether the dialog ends with OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet.parameterek
{
    /// <summary>
    /// Interaction logic for UserJogPopup.xaml
    /// </summary>
    public partial class UserJogPopup : Window
    {
        private string error = string.Empty;
        public List<UserJog> luj;

        public UserJogPopup()
        {
            InitializeComponent();

            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;

            // Where is deferred, so the filter is evaluated each time the grid enumerates its
            // source.
            dgGroupJogItems.ItemsSource = luj.Where(w => w.pager == 1);
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            var senderb = (Button)sender;

            var isValid = true;

            error = string.Empty;

            if (isValid)
            {
                DialogResult = true;
            }
        }

        private void jogkortip_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler can run before luj is assigned, for example while the XAML sets an
            // initial selection during InitializeComponent.
            if (luj != null)
            {
                // Each combo item's Tag holds a page number. The cast assumes the selected item is
                // a ComboBoxItem.
                short pager = Convert.ToInt16(((sender as ComboBox).SelectedItem as ComboBoxItem).Tag);

                dgGroupJogItems.UpdateLayout();
                dgGroupJogItems.ItemsSource = luj.Where(w => w.pager == pager);
                dgGroupJogItems.UpdateLayout();
            }
        }

        private void DatePicker_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The picker's Tag holds a jogkod, and every entry with that code is updated, not only
            // the visible one.
            int jogkod = Convert.ToInt32((sender as DatePicker).Tag); ;
            foreach (var item in luj)
            {
                // Convert.ToDateTime on a cleared (null) date gives DateTime.MinValue, whereas the
                // end-date handler below stores null.
                if (item.jogkod == jogkod)
                    item.ervkezd = Convert.ToDateTime((sender as DatePicker).SelectedDate);
            }
        }


        private void DatePicker_SelectedDateChanged_1(object sender, SelectionChangedEventArgs e)
        {
            int jogkod = Convert.ToInt32((sender as DatePicker).Tag); ;
            foreach (var item in luj)
            {
                if (item.jogkod == jogkod)
                    item.ervveg = (sender as DatePicker).SelectedDate;
            }
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            int jogkod = Convert.ToInt32((sender as CheckBox).Tag);
            foreach (var item in luj)
            {
                // Convert.ToBoolean turns a null (indeterminate) IsChecked into false.
                if (item.jogkod == jogkod)
                    item.van = Convert.ToBoolean((sender as CheckBox).IsChecked);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left mouse press that no child element handles drags the whole window.
            this.MouseLeftButtonDown += (object a, MouseButtonEventArgs b) =>
            {
                DragMove();
            };
        }
    }
}
