/*
 * Sets up to five display columns for one item type, each given as a column code and a size in
 * percent. GetColumns turns the five fixed slot pairs into a list of ColumnData, and the Types
 * enum names the item types a record applies to.
 */
using System.Collections.Generic;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbItemColumns-da782f7d-b1ef-46f7-b6e9-402f37a842b2")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbItemColumns")]
    public class DbItemColumns : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("item_code")]
        public Types ItemType;

        [DbField("draw_separator")]
        public bool DrawSeparator;

        [DbField("column_1_code")]
        public int Column1Code;

        [DbField("column_1_size")]
        public int Column1SizePercent;

        [DbField("column_2_code")]
        public int Column2Code;

        [DbField("column_2_size")]
        public int Column2SizePercent;

        [DbField("column_3_code")]
        public int Column3Code;

        [DbField("column_3_size")]
        public int Column3SizePercent;

        [DbField("column_4_code")]
        public int Column4Code;

        [DbField("column_4_size")]
        public int Column4SizePercent;

        [DbField("column_5_code")]
        public int Column5Code;

        [DbField("column_5_size")]
        public int Column5SizePercent;

        /// <summary>
        /// Walks the slots from 1 to 5 and keeps only those with a non-zero code, in slot order.
        /// For codes 3, 0, 7, 0, 0 it returns two entries, (3, size 1) and (7, size 3), and the gap
        /// at slot 2 is lost. Sizes are copied as stored, with no check or scaling to 100. Each
        /// call builds a new list, which is empty when all five codes are 0.
        /// </summary>
        public List<ColumnData> GetColumns()
        {
            List<ColumnData> ret = new List<ColumnData>();

            if (Column1Code != 0)
            {
                ret.Add(new ColumnData(Column1Code, Column1SizePercent));
            }

            if (Column2Code != 0)
            {
                ret.Add(new ColumnData(Column2Code, Column2SizePercent));
            }

            if (Column3Code != 0)
            {
                ret.Add(new ColumnData(Column3Code, Column3SizePercent));
            }

            if (Column4Code != 0)
            {
                ret.Add(new ColumnData(Column4Code, Column4SizePercent));
            }

            if (Column5Code != 0)
            {
                ret.Add(new ColumnData(Column5Code, Column5SizePercent));
            }

            return ret;
        }

        public class ColumnData
        {
            public int Code;
            public int SizePercent;

            public ColumnData(int code, int size)
            {
                Code = code;
                SizePercent = size;
            }
        }

        [SerializationMap("DbItemColumns+Types-58399545-7594-4769-aa27-59bdd3c609ce")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbItemColumns+Types")]
        public enum Types
        {
            Article = 1,
            AutomaticArticle = 2,
            SubsidizedArticle = 3,
            Discount = 4,
            Menu = 5,
            Comment = 6,
            Payment = 7,
            TransactionCausal = 8,
            CourseIndicator = 9,
            Table = 10,
            Promotion = 11,
            NegativeArticle = 12,
            /// <summary>
            /// Below 29 the numbers do not all match DbItemFont.Types: SeatIndicator is 13 here but
            /// 23 there, where 13 is MenuArticle.
            /// </summary>
            SeatIndicator = 13,
            /// <summary>
            /// Menu + 20 is 25, the same number DbItemFont.Types gives CourseCaller.
            /// </summary>
            CourseCaller = Menu + 20,
            PaymentsPaid = 26,
            // Asked for by the enhanced second display (039); the same numbers in fonts and columns.
            ManualSearchArticle = 29,
            HeaderComment = 30,
            Service = 31,
            Ruling = 32,
        }
    }
}
