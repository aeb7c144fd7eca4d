using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// No DbTable attribute is given; links a barcode string to a menu by MenuCode, not by menu ID.
    /// </summary>
    [SerializationMap("DbMenuBarcode-59ca39cd-c3ec-438f-86a5-351bc096656a")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuBarcode")]
    public class DbMenuBarcode : LocalDBClassBase
    {
        /// <summary>
        /// Barcode assigned to this menu
        /// </summary>
        [DbField("barcode")]
        public string Barcode;

        /// <summary>
        /// Menu to which this barcode is assigned
        /// </summary>
        [DbField("menu_code")]
        public string MenuCode;
    }
}
