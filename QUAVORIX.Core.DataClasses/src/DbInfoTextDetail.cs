/*
 * One line of an info text: it links to its DbInfoText by InfoTextID and pairs an
 * InfoTextOperations value and an int parameter with a text and an optional bitmap.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("info_text_details")]
    [SerializationMap("DbInfoTextDetail-50873a16-05fb-4e45-bc48-a7efe0db1a90")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbInfoTextDetail")]
    public class DbInfoTextDetail : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("info_text_id")]
        public int InfoTextID;

        [DbField("operation_id")]
        public InfoTextOperations Operation;

        [DbField("operation_param")]
        public int OperationParameter;

        [DbField("text")]
        public string Text;

        [DbField("icon_transparent")]
        public bool IconTransparent;

        [DbField("bitmap_file")]
        public byte[] BitmapFile;

        [DbField("use_detail_image")]
        public bool UseDetailImage;

        [SerializationMap("DbInfoTextDetail+InfoTextOperations-403f71d5-e576-41f5-9041-a2653359043c")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbInfoTextDetail+InfoTextOperations")]
        public enum InfoTextOperations
        {
            /// <summary>
            /// After Undefined, only Logout has an explicit value and the rest count up from it:
            /// Login is 2, InitTransaction 3 and MenuSale 9. No member is 0, the default of a fresh
            /// Operation.
            /// </summary>
            Undefined = -1,
            Logout = 1,
            Login,
            InitTransaction,
            ShowTotal,
            CustomerRead,
            ArticleSale,
            PaymentAdd,
            ArticleGroupSale,
            MenuSale,
        }
    }
}
