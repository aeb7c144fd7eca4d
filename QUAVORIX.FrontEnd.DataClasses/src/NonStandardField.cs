using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    /// <summary>
    /// General purpose data class representing a non conventional field of any given LocalDBClassBase deredived class. 
    /// </summary>
    /// <remarks>
    /// Note:  Fields of this type should only be used exceptionally and in order to support the addition of new fields which type name is not part of the standard .NET data types
    /// </remarks>
    [Serializable]
    public class NonStandardField : IComparable<NonStandardField>
    {
        #region Fields

        /// <summary>
        /// Name of a non conventional field.
        /// This can help structure data that would not fit into the conventional record structure.
        /// </summary>
        public String Name;

        private Object fieldValue;

        /// <summary>
        /// Value of non conventional field.
        /// </summary>
        public object Value
        {
            get
            {
                return fieldValue;
            }
            set
            {
                // Setting null leaves the value unset, the same outcome as the DBNull case below.
                if (value == null)
                {
                    fieldValue = null;
                    return;
                }
                // Values are narrowed to a small set of stored types so that later readers can
                // cast predictably. For example, a short 5 becomes int 5, and a double 1.5 becomes
                // decimal 1.5m.
                switch (Type.GetTypeCode(value.GetType()))
                {
                    case TypeCode.Boolean:
                    case TypeCode.Int32:
                    case TypeCode.Decimal:
                    case TypeCode.DateTime:
                    case TypeCode.String:
                        fieldValue = value;
                        break;
                    // A database null read back from a reader is stored as plain null, so readers
                    // test only for null.
                    case TypeCode.DBNull:
                        fieldValue = null;
                        break;
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                        fieldValue = Convert.ToInt32(value);
                        break;
                    // Converting to decimal throws OverflowException for NaN, infinity, or
                    // magnitudes beyond decimal's range, such as 1e30.
                    case TypeCode.Single:
                    case TypeCode.Double:
                        fieldValue = Convert.ToDecimal(value);
                        break;
                    // Int64 is kept as Int64 here rather than narrowed to Int32, so readers must
                    // expect a long as well as an int.
                    case TypeCode.Int64:
                        fieldValue = Convert.ToInt64(value);
                        break;
                    // Any other type, including unsigned integers, SByte, Char and non-primitive
                    // objects, is stored as given, with no conversion.
                    default:
                        fieldValue = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Set to false if this field's corresponding database column has been dropped.
        /// </summary>
        public bool DoSaveOnDb { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NonStandardField()
        {
            // New fields are saved by default. Clearing this flag only skips writing the field,
            // for a column that has been dropped.
            DoSaveOnDb = true;
        }

        /// <summary>
        /// Constructor with specific name and data.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="data"></param>
        public NonStandardField(string name, object data)
            : this()
        {
            // The name is upper-cased to match the upper-cased column names in DbFieldAttribute. A
            // null name throws here.
            Name = name.ToUpper();
            // Assigning the data goes through the Value setter, so the constructor applies the
            // same type conversion as any later assignment.
            Value = data;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Overridable of Object.MemberwiseClone().
        /// Creates a shallow copy of the object without the need of manual coding.
        /// </summary>
        /// <returns></returns>
        public virtual NonStandardField GetACopy()
        {
            // The copy is shallow, so a reference-typed Value is shared between the original and
            // the copy.
            return (NonStandardField)MemberwiseClone();
        }

        /// <summary>
        /// Implementation of IComparable interface for this class
        /// </summary>
        public int CompareTo(NonStandardField o)
        {
            // Ordinal comparison matches the upper-cased names exactly. A field built with the
            // default constructor may have a null Name, which String.Compare sorts before any
            // other name. A null other field throws.
            return String.Compare(Name, o.Name, StringComparison.Ordinal);
        }
        /// <summary>
        /// If true speciallizated routine for hide the value will be used (for log and other issue)
        /// </summary>
        public Boolean ContainsSensitiveData { get; set; }
        #endregion
    }
}
