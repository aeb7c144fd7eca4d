/*
 * Record for one line of an info text in info_text_details. It is linked to its header by
 * InfoTextID and tied to an operation with a parameter, plus text and an optional image.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("info_text_details")]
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

        public enum InfoTextOperations
        {
            /// <summary>
            /// No member has the value 0, so a field left at its default holds a value with no
            /// name; Undefined is -1 instead.
            /// </summary>
            Undefined = -1,
            Logout = 1,
            Login = 2,
            InitTransaction = 3,
            ShowTotal = 4,
            CustomerRead = 5,
            ArticleSale = 6,
            PaymentAdd = 7,
            ArticleGroupSale = 8,
            MenuSale = 9
        }
    }
}
