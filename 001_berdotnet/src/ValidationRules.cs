using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>A field that must be filled in: no value, or empty or blank text, is an error.</summary>
    public class NullOrEmptyFieldRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return value == null || (value is string && String.IsNullOrWhiteSpace((string)value))
                ? new ValidationResult(false, "A mező kitöltése kötelező!")
                : ValidationResult.ValidResult;
        }
    }

    /// <summary>A text field that takes no control characters (a pasted tab or line break).</summary>
    public class InputRestrictionValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string s = value as string;
            return s != null && s.Any(Char.IsControl)
                ? new ValidationResult(false, "A mező nem megengedett karaktert tartalmaz!")
                : ValidationResult.ValidResult;
        }
    }

    /// <summary>A date field: the value must be a date, or text that reads as one.</summary>
    public class DatumConverterRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            DateTime datum;
            return value == null || value is DateTime || DateTime.TryParse(value as string ?? "", cultureInfo, DateTimeStyles.None, out datum)
                ? ValidationResult.ValidResult
                : new ValidationResult(false, "Hibás dátum!");
        }
    }
}
