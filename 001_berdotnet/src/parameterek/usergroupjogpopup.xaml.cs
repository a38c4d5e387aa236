/*
 * Dialog that lists the UserJog entries in luj one pager value at a time. The caller must assign
 * luj before the dialog loads, because OnLoaded filters it with no null check. Ticking a CheckBox
 * writes van straight into the entries of luj, so the changes live in the list the caller
 * supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet.parameterek
{
    public partial class UsergroupJogPopup : Window
    {
        public List<UserJog> luj;//200411
        private string error = String.Empty;
        public UsergroupJogPopup()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Remove the event handler, to ensure it only runs once.
            this.Loaded -= new RoutedEventHandler(OnLoaded);
            dgGroupJogItems.ItemsSource = luj.Where(w=> w.pager == 1);//200411
        }
        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves both buttons: DialogResult is true only for btOk and false
            // otherwise, and setting it closes a modal dialog.
            this.DialogResult = sender == btOk; // check for ok or cancel button
        }
        private void jogkortip_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //200411
            if (luj != null)
            {
                // The combo item's Tag holds the pager value that the grid filters on.
                short pager = Convert.ToInt16((((sender as ComboBox).SelectedItem) as ComboBoxItem).Tag);
                dgGroupJogItems.UpdateLayout();
                dgGroupJogItems.ItemsSource = luj.Where(w=>w.pager== pager);
                dgGroupJogItems.UpdateLayout();
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Every entry with this jogkod is updated on all pages, not only on the page currently
            // shown.
            int jogkod= Convert.ToInt32((sender as CheckBox).Tag);
            foreach(UserJog item in luj)
            {
                if (item.jogkod == jogkod) item.van= Convert.ToBoolean((sender as CheckBox).IsChecked);
            }
        }
    }
}
