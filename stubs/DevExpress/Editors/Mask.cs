// Stand-in for DevExpress.XtraEditors.Mask: the mask settings of a text editor and how they parse, format and filter input.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public event EventHandler Changed;
        MaskType maskType; string editMask = "";
        public MaskType MaskType { get => maskType; set { maskType = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public string EditMask { get => editMask; set { editMask = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool BeepOnError { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool SaveLiteral { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public char PlaceHolder { get; set; } = '_';
        public AutoCompleteType AutoComplete { get; set; }
        public CultureInfo Culture { get; set; }

        CultureInfo Cult => Culture ?? CultureInfo.CurrentCulture;
        bool IsDate => MaskType == MaskType.DateTime || MaskType == MaskType.DateTimeAdvancingCaret || MaskType == MaskType.DateOnly;

        public void Assign(MaskProperties m) { maskType = m.maskType; editMask = m.editMask; UseMaskAsDisplayFormat = m.UseMaskAsDisplayFormat; BeepOnError = m.BeepOnError; IgnoreMaskBlank = m.IgnoreMaskBlank; Culture = m.Culture; }

        /// <summary>False for a typed character the mask cannot take (numeric masks take digits, sign and separators).</summary>
        public bool AcceptsChar(char c)
        {
            if (char.IsControl(c) || MaskType != MaskType.Numeric) return true;
            var nf = Cult.NumberFormat;
            return char.IsDigit(c) || c == '-' || (!IsIntegerMask && (nf.NumberDecimalSeparator.IndexOf(c) >= 0 || c == '.' || c == ','));
        }

        bool IsIntegerMask => MaskType == MaskType.Numeric && (editMask.StartsWith("d", StringComparison.OrdinalIgnoreCase) || editMask.StartsWith("n0") || editMask == "#" || Regex.IsMatch(editMask, "^[#0]+$"));

        /// <summary>True when the text fits the mask (empty text passes while IgnoreMaskBlank is set).</summary>
        public bool IsMatch(string text)
        {
            if (string.IsNullOrEmpty(text)) return IgnoreMaskBlank;
            switch (MaskType)
            {
                case MaskType.RegEx: case MaskType.Regular: try { return Regex.IsMatch(text, "^(?:" + editMask + ")$"); } catch (ArgumentException) { return true; }
                case MaskType.Numeric: return decimal.TryParse(text, NumberStyles.Any, Cult, out _);
                default: return !IsDate || TryParseDate(text, out _);
            }
        }

        public bool TryParseDate(string text, out DateTime value)
        {
            string fmt = DateFormat;
            return DateTime.TryParseExact(text, fmt, Cult, DateTimeStyles.AllowWhiteSpaces, out value) || DateTime.TryParse(text, Cult, DateTimeStyles.AllowWhiteSpaces, out value);
        }

        /// <summary>The .NET date format of EditMask ("d", "g", "dd/MM/yyyy" ...).</summary>
        public string DateFormat => string.IsNullOrEmpty(editMask) ? "d" : editMask;

        /// <summary>Typed text turned into the masked value type; null when it does not parse.</summary>
        public object Parse(string text, Type numericType = null)
        {
            if (text == null) return null;
            if (MaskType == MaskType.Numeric)
            {
                if (!decimal.TryParse(text, NumberStyles.Any, Cult, out decimal d) && !decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return null;
                if (numericType == typeof(int)) return (int)Math.Round(d);
                if (numericType == typeof(double)) return (double)d;
                return d;
            }
            if (IsDate) return TryParseDate(text, out DateTime dt) ? dt : null;
            if (MaskType == MaskType.TimeSpan) return TimeSpan.TryParse(text, Cult, out TimeSpan ts) ? ts : null;
            return text;
        }

        /// <summary>Value shown in the edit box in mask form.</summary>
        public string Format(object value)
        {
            if (value == null || value is DBNull) return "";
            try
            {
                if (MaskType == MaskType.Numeric && value is IFormattable nf && editMask.Length > 0) return nf.ToString(editMask.TrimEnd('%', ' '), Cult);
                if (IsDate && value is DateTime dt) return dt.ToString(DateFormat, Cult);
                if (MaskType == MaskType.TimeSpan && value is TimeSpan ts) return editMask.Length > 0 ? ts.ToString(editMask.Replace(":", "\\:").Replace('H', 'h'), Cult) : ts.ToString();
            }
            catch (FormatException) { }
            return Convert.ToString(value, Cult);
        }
    }
}
