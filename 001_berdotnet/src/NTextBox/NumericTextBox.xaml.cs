using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NumericTextBox
{
    /// <summary>
    /// Interaction logic for NumericTextBox.xaml
    /// </summary>
    public partial class NumericTextBox : UserControl
    {
        /// <summary>
        /// Setting Value reformats the inner text through Mask (ValueChanged), so a value set in
        /// code shows at once in the configured number format.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(NumericTextBox), new PropertyMetadata(Convert.ToDouble(0), ValueChanged));
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(NumericTextBox), new PropertyMetadata(Double.MaxValue));
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(NumericTextBox), new PropertyMetadata(Double.MinValue));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanging", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NumericTextBox));

        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask", typeof(string), typeof(NumericTextBox), new PropertyMetadata("#0.00", MaskChanged));

        public event RoutedEventHandler ValueChanging
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
        void _textbox_ValueChanging()
        {
            RoutedEventArgs args = new RoutedEventArgs(ValueChangedEvent);
            RaiseEvent(args);
        }
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void ValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Double value = (double)e.NewValue;
            NumericTextBox ntextbox = sender as NumericTextBox;
            ntextbox._textbox.Text = string.Format("{0:" + ntextbox.Mask + "}", value);
            ntextbox.SetCurrentValue(TextProperty, ntextbox._textbox.Text);

        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }


        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        private static void MaskChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

            string value = (string)e.NewValue;
            NumericTextBox ntextbox = sender as NumericTextBox;
            ntextbox._textbox.Text = string.Format("{0:" + value + "}", ntextbox.Value);

        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(NumericTextBox), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, TextChanged));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(NumericTextBox), new PropertyMetadata(false, (d, e) => ((NumericTextBox)d)._textbox.IsReadOnly = (bool)e.NewValue));
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(NumericTextBox), new PropertyMetadata(TextAlignment.Left, (d, e) => ((NumericTextBox)d)._textbox.TextAlignment = (TextAlignment)e.NewValue));

        /// <summary>The value as text: a number sets Value, and Value sets it back in the Mask's format.</summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void TextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            NumericTextBox ntextbox = sender as NumericTextBox;
            double value;
            if (double.TryParse((string)e.NewValue, out value))
                ntextbox.Value = value;
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        public int MaxLength
        {
            get { return _textbox.MaxLength; }
            set { _textbox.MaxLength = value; }
        }

        /// <summary>Sets MinValue and MaxValue from one range.</summary>
        public ValidationRange ValueRange
        {
            get { return new ValidationRange { LowerLimit = MinValue, UpperLimit = MaxValue }; }
            set { MinValue = value.LowerLimit; MaxValue = value.UpperLimit; }
        }

        public NumericTextBox()
        {
            InitializeComponent();//inicializáljuk a NumericTextBox-hoz kapcsolódó dolgokat, pl textbox

            _textbox.PreviewTextInput += _textbox_PreviewTextInput;////a textbox bárminemű szöveg beírása esetén azt előtte bele rakja ebbe és kiértékeli
            _textbox.PreviewKeyDown += _textbox_PreviewKeyDown;//nyomogatott billentyűket vizsgálja meg
            _textbox.GotFocus += _textbox_GotFocus; //ha fókuszba kerül, akkor kiválasztja az összes szöveget
            _textbox.LostFocus += _textbox_LostFocus;//ha elveszíti a fókuszt, akkor lefut a kód alatti rész
            // Called once with null args so the box starts with a formatted zero instead of empty
            // text; the handler never reads its arguments.
            _textbox_LostFocus(_textbox, null);

            _textbox.TextChanged += _textbox_TextChanged;

        }

        private void _textbox_LostFocus(object sender, RoutedEventArgs e)
        {

            // Unparsable or empty text becomes 0 even when 0 lies outside MinValue..MaxValue,
            // since clamping happens only on a successful parse.
            double value = 0;
            if (double.TryParse(_textbox.Text, out value))//ha a textboxban lévő valami szám, akkor...
            {

                // With MinValue 10 and MaxValue 100, an entry of 250 becomes 100 and -5 becomes
                // 10.
                if (value > MaxValue)//ha a beírt érték nagyobb, mint a megadott max, akkor...
                {
                    value = MaxValue;
                }
                else if (value < MinValue)//ha beírt érték kisebb, mint a minimum, akkor
                {
                    value = MinValue;
                }

            }
            else
            {
                value = 0;//ha nem akkor nulla
            }

            // Text is formatted here as well because setting Value to an unchanged number raises
            // no change callback.
            _textbox.Text = string.Format("{0:" + Mask + "}", value);
            Value = value;//a Value dependencyobject értékét beállítjuk a beírt értéktől függően (nullázunk, vagy max/min)

        }

        private void _textbox_GotFocus(object sender, RoutedEventArgs e)
        {
            _textbox.Select(0, _textbox.Text.Length);//a textbox kijelölt értékei legyenek a 0-ás index + végéig
            // The text is selected on focus so the next keystroke replaces the whole number, which
            // also lets a sign be typed over existing digits.
            _textbox.SelectAll();//mindent kijelölünk
            _textbox.Focus();//a textbox legyen fókuszban
        }

        private void _textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void _textbox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            // Pasted text does not pass through here, so LostFocus still has to handle anything
            // non-numeric.
            if (!IsNumericInput(e.Text))//csak akkor ha nem numerikus bemenet, tehát a numerial bemenet logikáját vizsgáljuk csak
            {
                e.Handled = true;//ha úgy történt szövegbemenet, hogy nem lehet azt numerikus bemenetnek mondani, akkor nem szövegként kezelje, tehát eldobja
            }

        }

        private bool IsNumericInput(string text)
        {
            bool nemvolthiba = true;

            // Only these characters are checked against hu-HU; the final parse in the LostFocus
            // handler uses the current culture, so a comma-decimal entry parses as intended only
            // when the current culture also uses a comma.
            CultureInfo magyarkultura = new System.Globalization.CultureInfo("hu-HU");
            string magyardecimalseparator = magyarkultura.NumberFormat.CurrencyDecimalSeparator;

            // The fallback keeps magyardecimalseparator[0] below from throwing on an empty
            // separator.
            if(magyardecimalseparator == String.Empty)
                {
                magyardecimalseparator = ",";
            }

            foreach (char a in text)
            {
                // Every character must pass; a single letter in a multi-character composition
                // rejects the whole input.
                nemvolthiba &= char.IsDigit(a) || a == magyardecimalseparator[0] || a == '+' || a == '-' ;//csak számjegy, tizedesjel vagy +/- előjel mehet

            }

            // A plus sign is accepted into non-empty text only when all of it is selected and
            // about to be replaced, so "12" stays unsigned unless fully overwritten.
            if (text == "+")
            {
                nemvolthiba &= _textbox.Text.IndexOf('+') == -1;//ez állítja be, hogy maximum 1 darab + legyen!

                if (_textbox.Text != String.Empty && _textbox.Text.IndexOf('+') == -1)
                    nemvolthiba &= _textbox.SelectedText == _textbox.Text;//akkor szám lehet előtte, ha az az összes szöveget ki van jelölve!
            }


            if (text == "-")
            {
                nemvolthiba &= _textbox.Text.IndexOf('-') == -1;//ez beállítja, hogy maximum 1 darab - legyen a numerikus TextBoxban
            }

            // Plus and minus exclude each other, so at most one sign of either kind can ever be
            // typed.
            if (text == "-")
                nemvolthiba &= _textbox.Text.IndexOf('+') == -1;
            if (text == "+")
                nemvolthiba &= _textbox.Text.IndexOf('-') == -1;



            // The check compares against ',' rather than the separator variable, so it only limits
            // repeats when the separator is a comma.
            if (text == magyardecimalseparator)
                nemvolthiba &= _textbox.Text.IndexOf(',') == -1;//csak egy , vesszőt adhatok hozzá

            return nemvolthiba;
        }

        private void _textbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            switch (e.Key)
            {
            }

        }

    }

    public class ValidationRange
    {
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
    }
}
