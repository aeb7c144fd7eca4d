/*
 * A transaction item that marks a course, holding the course record in Data and rendering it for
 * production printing. Its printer output nests, inside a course element, every article of the
 * owning transaction assigned to the same course. CallTime links it to the matching course caller
 * item's production-center timestamp.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransCourseIndicator : TransItem
    {
        public DbCourse Data;
        public TransCourseIndicator()
        {
            ItemType = TransItem.ItemTypes.TransCourseIndicator;
        }
        /// <summary>
        /// Chains to the parameterless constructor so ItemType is set before Init runs.
        /// </summary>
        public TransCourseIndicator(int itemID, int tillID, DbOperator dbOperator, int creationTillID, Transaction owner, DbCourse data)
            : this()
        {
            this.Init(itemID, tillID, dbOperator, creationTillID);
            this.Data = data;
            this.Owner = owner;
        }

        public override string GetDescription(BLogic bl)
        {
            return this.Data.IndicatorText;
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            // Owner must be a Transaction here; the cast throws for any other owner type.
            Transaction transaction = (Transaction)this.Owner;
            if ( transaction.ProductionCenter != null)
            {
                writer.WriteStartElement("course");
                writer.WriteAttribute("type", "indicator");

                writer.WriteElement("course-order", this.Data.CourseOrder);
                writer.WriteElement("indicator-text", this.Data.IndicatorText);
                writer.WriteElement("immediate-print", this.Data.ImmediatePrint);
                writer.WriteStartElement("articles");
                foreach (TransArticle transArticle in transaction.GetItems(TransItem.ItemTypes.TransArticle, true, true))
                {
                    int courseid;
                    // An article with no course is treated as course ID 0, so it lands under an
                    // indicator only when that indicator's course ID is 0.
                    if (transArticle.Course == null) courseid = 0;
                    else courseid = transArticle.Course.ID;
                    if (courseid == this.Data.ID)
                    {
                        transArticle.SerializeToPrinter(bl, writer);
                    }
                }
                writer.WriteEndElement();

                bl.PM.SerializeToPrinterTransItemInElement(writer, this);

                writer.WriteEndElement();
            }
            // Base serialization runs whether or not the course element was written.
            base.SerializeToPrinter(bl, writer);
        }
        public DateTime? CallTime
        {
            get
            {
                // Yields the timestamp of the first course caller with the same course ID, or null
                // when there is no owner transaction or no such caller.
                DateTime? ret = null;
                if (this.OwnerTransaction == null) return null;
                foreach (TransCourseCaller call in this.OwnerTransaction.GetItems(TransItem.ItemTypes.TransCourseCaller,true))
                {
                    if (call.Data.ID == this.Data.ID)
                    {
                        ret = call.ProdCenterAnalyzedTimestamp;
                        break;
                    }
                }
                return ret;
            }
        }
    }
}
