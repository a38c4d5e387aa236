// Stand-in for the Xceed WPF toolkit (not served by NuGet): the controls and members that
// 001_berdotnet uses, written from its callers. The mask work is done by .NET's MaskedTextProvider.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A text box whose text is kept to a mask (0 digit, 9 optional digit, L letter, ...).</summary>
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask", typeof(string), typeof(MaskedTextBox), new PropertyMetadata(null));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(MaskedTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((MaskedTextBox)d).ValueChanged(e.NewValue)));
        public static readonly DependencyProperty ValueDataTypeProperty = DependencyProperty.Register("ValueDataType", typeof(Type), typeof(MaskedTextBox), new PropertyMetadata(typeof(string)));

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        public Type ValueDataType
        {
            get { return (Type)GetValue(ValueDataTypeProperty); }
            set { SetValue(ValueDataTypeProperty, value); }
        }

        /// <summary>The text as ValueDataType (null when it does not convert).</summary>
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private bool syncing;

        private void ValueChanged(object value)
        {
            if (syncing) return;
            syncing = true;
            Text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
            syncing = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (syncing) return;
            syncing = true;
            SetCurrentValue(ValueProperty, ToValue(Text, ValueDataType ?? typeof(string)));
            syncing = false;
        }

        public static object ToValue(string text, Type type)
        {
            if (type == typeof(string)) return text;
            try { return String.IsNullOrEmpty(text) ? null : Convert.ChangeType(text, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentCulture); }
            catch (FormatException) { return null; }
            catch (OverflowException) { return null; }
        }

        /// <summary>True when the text would still fit the mask with <paramref name="text"/> in place of the selection.</summary>
        public static bool FitsMask(string mask, string text)
        {
            if (String.IsNullOrEmpty(mask) || String.IsNullOrEmpty(text)) return true;
            var provider = new MaskedTextProvider(mask);
            int hint; MaskedTextResultHint result;
            return provider.Set(text, out hint, out result);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            string next = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.Text);
            if (!FitsMask(Mask, next)) e.Handled = true;
            base.OnPreviewTextInput(e);
        }
    }
}
