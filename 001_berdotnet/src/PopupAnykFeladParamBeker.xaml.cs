/*
 * A dialog that shows the caller's collection of EditableApehNyomtRecord items in a grid, through
 * the collection's default view. Edits made in the grid change the caller's own objects, because
 * the collection reference itself is held. Validation_Error counts binding errors into Tarolhat.
 * Feladas closes the dialog with a true result and Mégsem with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupAnykFeladParamBeker.xaml
    /// </summary>
    public partial class PopupAnykFeladParamBeker : Window, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The caller's collection instance itself, so changes made in the grid reach the caller's
        /// objects.
        /// </summary>
        private ObservableCollection<EditableApehNyomtRecord> m_ApehNyomts;
        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        /// <summary>
        /// The default view over m_ApehNyomts, exposed to the grid as ApehNyomtRecords.
        /// </summary>
        private ICollectionView m_ApehNyomtsView = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public PopupAnykFeladParamBeker(ObservableCollection <EditableApehNyomtRecord> Nyomtatvanyok, short FeladTipus)
        {
            InitializeComponent();
            DataContext = this;
            m_ApehNyomts = Nyomtatvanyok;
            // GetDefaultView returns the view that WPF shares among all bindings to the same
            // collection. Its current item and sorting therefore carry over to any other binding
            // of it.
            ApehNyomtRecords = CollectionViewSource.GetDefaultView(m_ApehNyomts);
        }

        private void FeladasButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the ShowDialog call with true; the caller reads the records it passed in.
            this.DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        public String WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public ICollectionView ApehNyomtRecords
        {
            get
            {
                return m_ApehNyomtsView;
            }
            set
            {
                m_ApehNyomtsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecords"));
                    // Also announces VanApehNyomt and ApehNyomtRecord, so bindings to those names
                    // are read again after the view is replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanApehNyomt"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecord"));
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left button on any part not handled by
            // a child.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        /// <summary>The upload starts only while no date of the grid reports an error.</summary>
        public bool Tarolhat { get { return m_ErrorCount == 0; } }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added raises the count and every other action lowers it, so Tarolhat follows the
            // number of errors currently shown.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

    }
}
