/*
 * Holds one column value of a record as an original and a new value, so a change shows up by
 * comparing the two and is undone by copying the original back. Enum values are stored as their
 * Int32 number on either side. The constructor upper-cases the name, turns a non-DBNull ID into
 * Int32 and starts both values equal. EqualValues compares values by their text form rather than
 * by type, so 1, 1.0 and "1 " count as equal, while byte arrays are compared byte by byte.
 */
using System;
using System.Globalization;

namespace QUAVORIX.SharedData.DbData
{
    [Serializable()]
    public class DbDataField
    {
        private readonly string dbFieldName;
        private object originalValue;
        private object newValue;
        /// <summary>
        /// Set by the constructor for names ending in _LOOKUP; Modified is always false for such a
        /// field, whatever its values.
        /// </summary>
        public bool Temporary;

        public DbDataField()
        {
        }

        public string DbFieldName
        {
            get { return dbFieldName; }
        }

        public object OriginalValue
        {
            get { return originalValue; }
            set
            {
                // An enum is kept as its Int32 value, so an enum and its number compare equal and
                // are stored as a number.
                if (value is Enum)
                {
                    originalValue = Convert.ToInt32(value);
                    return;
                }

                originalValue = value;
            }
        }

        public object NewValue
        {
            get { return newValue; }
            set
            {
                if (value is Enum)
                {
                    newValue = Convert.ToInt32(value);
                    return;
                }

                newValue = value;
            }
        }

        public DbDataField(string dbFieldName, object originalValue)
        {
            // The name is fixed here and upper-cased, and Temporary is worked out once from it.
            this.dbFieldName = dbFieldName.ToUpper();
            Temporary = DbFieldName.EndsWith("_LOOKUP");
            // Only a non-DBNull ID is converted, so an ID given as 12L or "12" is stored as int
            // 12, while DBNull stays DBNull.
            if (DbFieldName == "ID" && originalValue != DBNull.Value)
                this.originalValue = Convert.ToInt32(originalValue);
            else
                this.originalValue = originalValue;
            // newValue takes the raw argument, not the converted ID, so for ID "12" the original
            // is int 12 and the new value is the string "12"; EqualValues still finds them equal,
            // so the field is not Modified.
            this.newValue = originalValue;
        }

        public bool Modified
        {
            get { return !Temporary && !EqualValues(originalValue, newValue); }
        }

        private static string SafeToString(object o)
        {
            string _convertedValue;
            if (o is bool)
            {
                _convertedValue = Convert.ToInt32(o).ToString();
            }
            else if (o is int)
            {
                _convertedValue = o.ToString();
            }
            else if (o is double || o is float || o is Decimal)
            {
                // Numbers go through decimal with the invariant culture and at most 7 decimals, so
                // 2.50 becomes "2.5" and 3.0 becomes "3".
                _convertedValue = Convert.ToDecimal(o).ToString("###############0.#######", CultureInfo.InvariantCulture);

                // Trailing zeros are trimmed only when a separator is present, so a whole number
                // such as "100" keeps its zeros.
                string dSep = CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator;
                if (_convertedValue.IndexOf(dSep, StringComparison.Ordinal) >= 0)
                {
                    _convertedValue = _convertedValue.TrimEnd('0');
                    if (_convertedValue[_convertedValue.Length - 1] == dSep[0])
                    {
                        _convertedValue = _convertedValue.Substring(0, _convertedValue.Length - 1);
                    }
                }
            }
            else
            {
                // Other values compare by their text with trailing blanks removed, so a padded
                // string matches its trimmed form.
                _convertedValue = o.ToString().TrimEnd();
            }

            return _convertedValue;
        }

        public static bool EqualValues(object obj1, object obj2)
        {
            if (obj1 == null || obj2 == null) // Added to support identical objects with nulls. Assume equal
                return true;
            // Two arrays of the same length count as equal unless both are byte arrays, which are
            // then checked element by element.
            if (obj1 is Array && obj2 is Array)
            {
                if (((Array)obj1).Length != ((Array)obj2).Length)
                    return false;
                if (obj1 is Byte[] && obj2 is Byte[])
                {
                    // ToString() of byte[] is slow and not precise 
                    var byteArray1 = (Byte[])obj1;
                    var byteArray2 = (Byte[])obj2;
                    for (var i = 0; i < byteArray1.Length; i++)
                        if (byteArray1[i] != byteArray2[i])
                            return false;
                }
                return true;
            }
            // Mixed types meet as text, so int 1 matches decimal 1.00, and bool true matches int 1
            // because true becomes "1".
            return SafeToString(obj1) == SafeToString(obj2);
        }

        public void Undo()
        {
            // Only the new value is reset; Modified then reports false.
            newValue = originalValue;
        }

        public DbDataField Copy()
        {
            // The constructor applies the ID conversion and the _LOOKUP rule again, then the
            // initializer restores this field's NewValue and Temporary exactly.
            return new DbDataField(DbFieldName, OriginalValue) { NewValue = NewValue, Temporary = Temporary };
        }

        public override string ToString()
        {
            var result = "[" + dbFieldName + ": ";
            // Shows the current value only, not the original.
            if (NewValue == null)
            {
                result += "null";
            }
            else if (NewValue == DBNull.Value)
            {
                result += "DBNull";
            }
            else
            {
                result += NewValue.ToString();
            }

            result += "]";
            return result;
        }
    }
}
