using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelretix.Lib.WpfControls
{
    /// <summary>
    /// A DatePicker whose selected date the Up and Down keys move by one day, unless
    /// CanChangeKeyDownSelectedDate is turned off (as for a birth date).
    /// </summary>
    public class MyDatePicker : DatePicker
    {
        public static readonly DependencyProperty CanChangeKeyDownSelectedDateProperty = DependencyProperty.Register("CanChangeKeyDownSelectedDate", typeof(bool), typeof(MyDatePicker), new PropertyMetadata(true));

        public bool CanChangeKeyDownSelectedDate
        {
            get { return (bool)GetValue(CanChangeKeyDownSelectedDateProperty); }
            set { SetValue(CanChangeKeyDownSelectedDateProperty, value); }
        }

        /// <summary>The date that the key gives, or null when the key does not move the date.</summary>
        public static DateTime? KeyStep(DateTime? date, Key key, bool canChange)
        {
            if (!canChange || date == null) return null;
            if (key == Key.Up) return date.Value.AddDays(1);
            if (key == Key.Down) return date.Value.AddDays(-1);
            return null;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            DateTime? next = KeyStep(SelectedDate, e.Key, CanChangeKeyDownSelectedDate);
            if (next != null)
            {
                SetCurrentValue(SelectedDateProperty, next);
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
