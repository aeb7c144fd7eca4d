using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    // This attribute is used to annotate database fields, its property indicate how
    // a field should be mapped to a variable.
    [AttributeUsage(AttributeTargets.Field)]
    public class DbFieldAttribute : Attribute
    {
        // FieldName is set in any case
        public string FieldName { get; }
        // Value used for the field variable when the field is null
        public object NullValue { get; set; }
        public bool Nullable { get; set; }

        public bool IsReferenceField { get; set; }

        public bool IsUniqueKeyMember { get; set; }

        public bool IsXML { get; set; }

        public bool IsTemporary { get; set; }

        /// <summary>
        /// The name is upper-cased, so "id" and "ID" map to the same column. The defaults are not
        /// nullable, NullValue boxed int 0 and not XML.
        /// </summary>
        public DbFieldAttribute(string fieldName)
        {
            FieldName = fieldName.ToUpper();
            Nullable = false;
            NullValue = 0;
            IsXML = false;
        }
    }
}
