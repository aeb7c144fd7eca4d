using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    /// <summary>
    /// This Attribute rappresent the fact that an object is certified as required to do a fiscal record
    /// This means that the field is required to be excluded from change. If a change is detected it must be notified to the tax administrator
    /// This attribute must be reported into field dbreplication
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class FiscalCertificationAttribute : Attribute
    {
        #region Public Properties
        
        /// <summary>
        /// True if the field is related to fiscal certification. False otherwise
        /// </summary>
        public Boolean FiscalCertification { get; protected set;}

        #endregion
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isCertified"></param>
        public FiscalCertificationAttribute(Boolean isCertified)
        {
            // A field marked false keeps the attribute but is not fiscally certified. Code that
            // reads this attribute must test this flag, not only whether the attribute is present.
            FiscalCertification = isCertified;
        }

        #endregion

    }

    /// <summary>
    /// Attribute that identifies a class having a corresponding database table
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DbTableAttribute: Attribute
    {
        private readonly String tableName;

        /// <summary>
        /// Name of database table related to this class
        /// </summary>
        public string TableName
        {
            get
            {
                return tableName;
            }

        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tableName"></param>
        public DbTableAttribute(String tableName)
        {
            // The table name is upper-cased when the attribute is built, so "ad_license_info" is
            // stored as "AD_LICENSE_INFO". Any lookup against TableName must therefore compare in
            // upper case. A null name throws here, at the moment the attribute is read through
            // reflection.
            this.tableName = tableName.ToUpper();
        }
    }

    /// <summary>
    /// Attribute that maps a class field to a database column
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DbFieldAttribute : Attribute
    {
        private readonly String fieldName;
        private Object nullValue;
        private bool nullable;
        private bool isReferenceField;
        private bool isUniqueKeyMember;
        private bool isXML;
        private bool isTemporary;

        /// <summary>
        /// Name of the database field mapped to the current class field
        /// </summary>
        public String FieldName
        {
            get
            {
                return fieldName;
            }
        }

        /// <summary>
        /// Value to be assigned to database field if class field is set to null
        /// </summary>
        public object NullValue
        {
            get
            {
                return nullValue;
            }
            set
            {
                nullValue = value;
            }
        }

        /// <summary>
        /// True if database field is nullable
        /// </summary>
        public bool Nullable
        {
            get
            {
                return nullable;
            }
            set
            {
                nullable = value;
            }
        }

        /// <summary>
        /// True if the class field is used to reference another table row
        /// </summary>
        public bool IsReferenceField
        {
            get
            {
                return isReferenceField;
            }
            set
            {
                isReferenceField = value;
            }
        }

        /// <summary>
        /// True if the value of this field is parts of the "primary key" of the class
        /// </summary>
        public bool IsUniqueKeyMember
        {
            get
            {
                return isUniqueKeyMember;
            }
            set
            {
                isUniqueKeyMember = value;
            }
        }

        /// <summary>
        /// True if the class field is to be managed as XML fragment.
        /// </summary>
        public bool IsXML
        {
            get
            {
                return isXML;
            }
            set
            {
                isXML = value;
            }
        }

        /// <summary>
        /// True if the class field is to be managed as volatile. (will not be saved in database)
        /// </summary>
        public bool IsTemporary
        {
            get
            {
                return isTemporary;
            }
            set
            {
                isTemporary = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fieldName"></param>
        public DbFieldAttribute(String fieldName)
        {
            // Column names are upper-cased in the same way. This is why the "ID" column on
            // DbTmpConvention and the "id" column elsewhere map to the same column name, "ID".
            this.fieldName = fieldName.ToUpper();
            this.nullable = false;
            this.nullValue = 0;
            // isReferenceField, isUniqueKeyMember and isTemporary are not set here and keep the
            // default false. A field therefore takes part in saving and is not part of the key
            // unless the attribute sets these flags explicitly.
            this.isXML = false;
        }

    }

    
}
