/*
 * Maps a per-item-type layout of up to five display columns, each a code with a size in percent,
 * and turns it into a list of the columns in use. GetColumns checks slots 1 to 5 in order and
 * keeps only those with a non-zero code. Empty slots are dropped without leaving gaps, so the list
 * position of a column can differ from its slot number.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.DataClasses 
{
  public class DbItemColumns :LocalDBClassBase 
  {
       [DbField("id")]
        public int ID;
        [DbField("item_code")]
        public Types ItemType;
        [DbField("draw_separator")]
        public bool DrawSeparator;
        [DbField("column_1_code")]
        public Int32 Column1Code;
        [DbField("column_1_size")]
        public Int32 Column1SizePercent;        
        [DbField("column_2_code")]
        public Int32 Column2Code;
        [DbField("column_2_size")]
        public Int32 Column2SizePercent;
        [DbField("column_3_code")]
        public Int32 Column3Code;
        [DbField("column_3_size")]
        public Int32 Column3SizePercent;
        [DbField("column_4_code")]
        public Int32 Column4Code;
        [DbField("column_4_size")]
        public Int32 Column4SizePercent;
        [DbField("column_5_code")]
        public Int32 Column5Code;
        [DbField("column_5_size")]
        public Int32 Column5SizePercent;

        /// <summary>
        /// When only slots 1 and 3 have codes, the result has two entries, with slot 3 at index 1.
        /// When no slot has a code, the result is empty but not null.
        /// </summary>
        public List<ColumnData> GetColumns()
        {
            List<ColumnData> result = new List<ColumnData>();
            if (this.Column1Code != 0)
            {
                result.Add(new ColumnData(this.Column1Code, this.Column1SizePercent));
            }
            if (this.Column2Code != 0)
            {
                result.Add(new ColumnData(this.Column2Code, this.Column2SizePercent));
            }
            if (this.Column3Code != 0)
            {
                result.Add(new ColumnData(this.Column3Code, this.Column3SizePercent));
            }
            if (this.Column4Code != 0)
            {
                result.Add(new ColumnData(this.Column4Code, this.Column4SizePercent));
            }
            if (this.Column5Code != 0)
            {
                result.Add(new ColumnData(this.Column5Code, this.Column5SizePercent));
            }

            return result;
        }

        /// <summary>
        /// A plain pair of column code and size percent. Nothing here checks the size range or that
        /// the sizes add up to 100.
        /// </summary>
        public class ColumnData
        {
            public int Code;
            public int SizePercent;
            public ColumnData(int code, int size)
            {
                this.Code = code;
                this.SizePercent = size;
            }
        }

        /// <summary>
        /// Members count up from Article = 1 to SeatIndicator = 13, then CourseCaller jumps to 25
        /// and PaymentsPaid follows as 26.
        /// </summary>
        public enum Types
        {
            Article = 1,
            AutomaticArticle,
            SubsidizedArticle,
            Discount,
            Menu,
            Comment,
            Payment,
            TransactionCausal,
            CourseIndicator,
            Table,
            Promotion,
            NegativeArticle,
            SeatIndicator,
            CourseCaller = 25,
            PaymentsPaid
        }
  }
}
