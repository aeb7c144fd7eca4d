using System;
using System.Globalization;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The value of a combo item filled from the database: the record ID and whether the item is
    /// read only. It converts to its ID (Convert.ToInt32) and two values with the same ID are equal.
    /// </summary>
    public class DbComboBoxValue : IConvertible
    {
        public readonly int ID;
        public readonly bool ReadOnly;

        public DbComboBoxValue(int id, bool readOnly)
        {
            ID = id;
            ReadOnly = readOnly;
        }

        public override bool Equals(object obj)
        {
            return obj is DbComboBoxValue other ? other.ID == ID : obj is int id && id == ID;
        }

        public override int GetHashCode() => ID;

        public override string ToString() => ID.ToString(CultureInfo.InvariantCulture);

        TypeCode IConvertible.GetTypeCode() => TypeCode.Int32;
        bool IConvertible.ToBoolean(IFormatProvider provider) => ID != 0;
        byte IConvertible.ToByte(IFormatProvider provider) => Convert.ToByte(ID);
        char IConvertible.ToChar(IFormatProvider provider) => Convert.ToChar(ID);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => Convert.ToDateTime(ID);
        decimal IConvertible.ToDecimal(IFormatProvider provider) => ID;
        double IConvertible.ToDouble(IFormatProvider provider) => ID;
        short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(ID);
        int IConvertible.ToInt32(IFormatProvider provider) => ID;
        long IConvertible.ToInt64(IFormatProvider provider) => ID;
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convert.ToSByte(ID);
        float IConvertible.ToSingle(IFormatProvider provider) => ID;
        string IConvertible.ToString(IFormatProvider provider) => ToString();
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => Convert.ChangeType(ID, conversionType, provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(ID);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(ID);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(ID);
    }
}
