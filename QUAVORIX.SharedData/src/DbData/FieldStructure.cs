/*
 * Describes one column: name, type, nullability, string size, numeric precision and scale, and a
 * positive flag; Copy returns a memberwise clone.
 */
using System;

namespace QUAVORIX.SharedData.DbData
{
    [Serializable()]
    public class FieldStructure
    {
        public string Name;
        public FieldTypes Type;
        public bool Nullable;
        public int StringSize;
        public int NumericPrecision;
        public int NumericScale;
        public bool Positive;

        public FieldStructure Copy()
        {
            return (FieldStructure)MemberwiseClone();
        }
    }
}
