// Stand-in for the Xceed WPF toolkit's numeric up-down controls: a text box over a nullable Value
// kept between Minimum and Maximum, stepped by Increment with the Up and Down keys.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public abstract class UpDownBase<T> : TextBox where T : struct, IComparable<T>
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T?), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UpDownBase<T>)d).ShowValue()));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(T?), typeof(UpDownBase<T>), new PropertyMetadata(null));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(T?), typeof(UpDownBase<T>), new PropertyMetadata(null));

        public T? Value { get { return (T?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        public T? Minimum { get { return (T?)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
        public T? Maximum { get { return (T?)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }

        protected abstract T Step(T value, int direction);
        protected abstract bool TryParse(string text, out T value);

        public T? Coerce(T? value)
        {
            if (value == null) return null;
            T v = value.Value;
            if (Minimum != null && v.CompareTo(Minimum.Value) < 0) v = Minimum.Value;
            if (Maximum != null && v.CompareTo(Maximum.Value) > 0) v = Maximum.Value;
            return v;
        }

        private void ShowValue()
        {
            Text = Value == null ? "" : Convert.ToString(Value.Value, CultureInfo.CurrentCulture);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                T current = Value ?? default(T);
                Value = Coerce(Step(current, e.Key == Key.Up ? 1 : -1));
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            T parsed;
            if (String.IsNullOrWhiteSpace(Text)) Value = null;
            else if (TryParse(Text, out parsed)) Value = Coerce(parsed);
            ShowValue();
            base.OnLostFocus(e);
        }
    }

    public class DecimalUpDown : UpDownBase<decimal>
    {
        public decimal Increment { get; set; } = 1m;
        protected override decimal Step(decimal value, int direction) { return value + direction * Increment; }
        protected override bool TryParse(string text, out decimal value) { return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value); }
    }

    public class ShortUpDown : UpDownBase<short>
    {
        public short Increment { get; set; } = 1;
        protected override short Step(short value, int direction) { return (short)(value + direction * Increment); }
        protected override bool TryParse(string text, out short value) { return short.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value); }
    }
}
