/*
 * Serializable record with only an integer ID, tagged for the id column.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [Serializable]
    public class DbGenericRecord : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
    }
}
