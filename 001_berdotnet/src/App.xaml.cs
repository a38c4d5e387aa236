/*
 * Sets up application-wide keyboard and focus behaviour, a fixed Hungarian culture and a global
 * error dialog when the WPF application starts. OnStartup registers class handlers, so every
 * TextBox, DatePicker, ComboBox, RadioButton, CheckBox, PasswordBox and NumericTextBox in every
 * window gets them without per-window wiring. Most key handlers turn Return into a move to the
 * next focusable element, Enter-to-advance style. Unhandled dispatcher exceptions are caught and
 * shown to the user, who decides whether the app keeps running. The shift field is shared between
 * the TextBox key-down and key-up handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NumericTextBox;
using System.Windows.Markup;
using System.Globalization;
using System.Windows.Threading;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Holds whether left Shift was down at the last TextBox key-down; it is cleared again when
        /// left Shift is released.
        /// </summary>
        bool shift = false;

        /// <summary>
        /// Registers class handlers, the exception hook and the culture before base.OnStartup, so
        /// all of them are in place when Startup event handlers run.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {

            // Class handlers apply to every instance of the type and its subclasses for the whole
            // application lifetime, and cannot be unregistered.
            EventManager.RegisterClassHandler(typeof(TextBox), TextBox.GotKeyboardFocusEvent,
                new RoutedEventHandler(TextBox_GotFocus));
            EventManager.RegisterClassHandler(typeof(NumericTextBox.NumericTextBox), TextBox.GotKeyboardFocusEvent,
                new RoutedEventHandler(NumericTextBox_GotFocus));

            EventManager.RegisterClassHandler(typeof(DatePicker), DatePicker.PreviewKeyDownEvent,
                new KeyEventHandler(DatePicker_PreviewKeyDown));
            EventManager.RegisterClassHandler(typeof(TextBox), TextBox.PreviewKeyDownEvent,
                new KeyEventHandler(TextBox_PreviewKeyDown));
            EventManager.RegisterClassHandler(typeof(TextBox), TextBox.PreviewKeyUpEvent,
                new KeyEventHandler(TextBox_PreviewKeyUp));
            EventManager.RegisterClassHandler(typeof(ComboBox), ComboBox.PreviewKeyDownEvent,
                new KeyEventHandler(ComboBox_PreviewKeyDown));
            EventManager.RegisterClassHandler(typeof(RadioButton), ComboBox.PreviewKeyDownEvent,
                new KeyEventHandler(RadioButton_PreviewKeyDown));
            EventManager.RegisterClassHandler(typeof(CheckBox), ComboBox.PreviewKeyDownEvent,
                new KeyEventHandler(CheckBox_PreviewKeyDown));
            EventManager.RegisterClassHandler(typeof(PasswordBox), ComboBox.PreviewKeyDownEvent,
                new KeyEventHandler(PasswordBox_PreviewKeyDown));


            // Routes exceptions thrown on the UI dispatcher thread to the dialog below instead of
            // terminating the process.
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

            // Only the current thread gets the hu-HU culture; other threads keep their own
            // culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("hu-HU");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("hu-HU");
            // WPF bindings format using FrameworkElement.Language rather than the thread culture,
            // so its default is overridden as well; OverrideMetadata throws if it is called a
            // second time for the same type.
            FrameworkElement.LanguageProperty.OverrideMetadata(
            typeof(FrameworkElement),
                new FrameworkPropertyMetadata(
                    XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));



            base.OnStartup(e);
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ShowUnhandeledException(e);
        }

        /// <summary>
        /// Marks the exception handled so the app survives, then asks twice: only No in the first
        /// dialog followed by Yes in the second shuts down. Yes or Cancel in either dialog returns
        /// to the app.
        /// </summary>
        void ShowUnhandeledException(DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            // The inner exception's message is appended on a new line only when there is one;
            // otherwise the null adds nothing to the string.
            string msg = "Hiba történt az alkalmazásban!\n" +
                 "Ellenőrizze, hogy helyesen adta meg az adatokat, majd próbálja újra!\n" +
                 "A hiba: " + (e.Exception.Message + (e.Exception.InnerException != null ? "\n" +
                 e.Exception.InnerException.Message : null)) +
                 "\nSzeretné folytatni?" +
                 "\n(ha rákattint Igen gombra, folytathatja a munkáját, ha a Nem gombra kattint, az alkalmazás bezárul)";
            if (MessageBox.Show(msg, "Alkalmazás hiba", MessageBoxButton.YesNoCancel, MessageBoxImage.Error) ==
            MessageBoxResult.No)
            {
                if (MessageBox.Show("FIGYELEM: Az alkalmazás bezárul. A nem mentett adatai elvesznek!\n" +
                "Bezárjam az alkalmazást?",
                "Alkalmazás bezárása!", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning) ==
                MessageBoxResult.Yes)
                {
                    Application.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Wrapping (multi-line) boxes keep the caret where it is; single-line boxes select all
        /// their text, so typing replaces the value.
        /// </summary>
        void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if ((sender as TextBox).TextWrapping == TextWrapping.Wrap) return;
            (sender as TextBox).SelectAll();
        }

        void Control_GotFocus(object sender, RoutedEventArgs e)
        {
            Control control = (Control)sender;
            BrushConverter converter = new BrushConverter();
            // The colour string is parsed on every focus, and the result is applied as the
            // control's background.
            SolidColorBrush color = converter.ConvertFromString(prgvar.Cc) as SolidColorBrush;
            control.Background = color;
        }

        void Control_LostFocus(object sender, RoutedEventArgs e)
        {
            Control control = (Control)sender;
            control.Background = Brushes.Transparent;
        }

        void ComboControl_LostFocus(object sender, RoutedEventArgs e)
        {
            Control control = (Control)sender;
            // Unlike Control_LostFocus, this restores white instead of transparent.
            control.Background = Brushes.White;
        }

        /// <summary>
        /// Handling Return stops the DatePicker from acting on it. Focus then moves in tab order
        /// from the element that actually got the key, which can be an inner part of the picker.
        /// </summary>
        void DatePicker_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DatePicker d = sender as DatePicker;
            if (d == null) return;
            UIElement keyDownedElement = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                keyDownedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Wrapping boxes are skipped so Return is left to the box itself. For other boxes, Return
        /// without left Shift advances focus, but the key is not marked handled, so it still
        /// reaches the box.
        /// </summary>
        void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox t = sender as TextBox;
            if (t == null) return;
            if (t.TextWrapping == TextWrapping.Wrap) return;
            UIElement keyDownedElement = e.OriginalSource as UIElement;
            // Only left Shift is checked, so right Shift+Return still advances focus.
            shift = Keyboard.IsKeyDown(Key.LeftShift);
            if (e.Key == Key.Return && !shift)
            {
                e.Handled = false;
                keyDownedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        void TextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift) shift = false;
        }

        /// <summary>
        /// ComboBox, RadioButton, CheckBox and PasswordBox use the same pattern: Return is marked
        /// handled and focus advances to the next element.
        /// </summary>
        void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox t = sender as ComboBox;
            if (t == null) return;
            UIElement keyDownedElement = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                keyDownedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        void RadioButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            RadioButton t = sender as RadioButton;
            if (t == null) return;
            UIElement keyDownedElement = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                keyDownedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        void CheckBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            CheckBox t = sender as CheckBox;
            if (t == null) return;
            UIElement keyDownedElement = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                keyDownedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        void PasswordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PasswordBox t = sender as PasswordBox;
            if (t == null) return;
            UIElement keyDownedElement = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                keyDownedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Passes keyboard focus on to the control's inner _textbox, so the user types straight
        /// into it.
        /// </summary>
        void NumericTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as NumericTextBox.NumericTextBox)._textbox.Focus();
        }

        public void RemoveTextBoxHandler(TextBox sender)
        {
        }
    }
}
