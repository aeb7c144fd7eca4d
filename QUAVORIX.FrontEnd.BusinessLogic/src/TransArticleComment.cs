/*
 * Represents a comment line attached to an owner item such as an article, with a quantity, a
 * deletion state and a reference to the stored comment definition. Changes to quantity and
 * deleting operator pass through plugin-manager hooks that can veto them. The item writes its own
 * database XML only while the definition is saved and the comment is not deleted. It always writes
 * printer XML with its deletion and session flags, in both cases before the base class output.
 * Join rules merge two comments when they have the same definition and description and, if their
 * owners differ, joinable owners with equal comment-to-owner quantity ratios.
 */
using System;
using System.Xml.Schema;

using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    [FieldNameConversionMapping("Quantity", "quantity")]
    public class TransArticleComment : TransItem, IArticleComment
    {
        /// <summary>
        /// Stored comment definition; the code, description and the save and print flags are read
        /// from it.
        /// </summary>
        public DbArticleComment Data;

        DbArticleComment IArticleComment.Data
        {
            get { return Data; }
        }

        int quantity;

        public int Quantity
        {
            get
            {
                return quantity;
            }
        }

        /// <summary>
        /// The hook is called only for a real change, and a true result cancels the assignment;
        /// passing the current value just rewrites it.
        /// </summary>
        public void SetQuantity(BLogic bl, int value)
        {
            if (quantity != value && bl.PM.BeforeChangeTransItemQuantity(this, value))
            {
                return;
            }
            quantity = value;
        }


        /// <summary>
        /// Example: quantity 1 gives the bare description, quantity 3 gives "3 x " followed by it;
        /// every other quantity, zero included, gets the prefix.
        /// </summary>
        public override string GetDescription(BLogic bl)
        {
            if (Quantity == 1)
            {
                return Data.Description;
            }
            else
            {
                return string.Format("{0} x {1}", Quantity, Data.Description);
            }
        }


        int deleteOperatorID;

        public int DeleteOperatorID
        {
            get
            {
                // While the owner article is deleted, the comment reports the article's deleting
                // operator instead of its own.
                TransArticle ownerArticle = Owner as TransArticle;
                if (ownerArticle != null && ownerArticle.Deleted)
                {
                    return ownerArticle.DeleteOperatorID;
                }
                return deleteOperatorID;
            }
        }

        /// <summary>
        /// Unlike SetQuantity, the hook is called even when the value does not change, and here a
        /// false result vetoes the change.
        /// </summary>
        public void SetDeleteOperatorID(BLogic bl, int value)
        {
            if (!bl.PM.BeforeChangeDeleteOperatorID(this, deleteOperatorID, value))
            {
                return;
            }
            deleteOperatorID = value;
        }


        public bool Deleted
        {
            get
            {
                return DeleteOperatorID != 0;
            }
        }

        /// <summary>
        /// True for a deletion the suspended copy does not have yet: a deleted comment that was
        /// never suspended, or a suspended one whose copy is not deleted. The copy is read only
        /// when Suspended is true.
        /// </summary>
        public bool DeletedInThisSession
        {
            get
            {
                if (!Deleted)
                {
                    return false;
                }
                TransArticleComment suspendedComment = (TransArticleComment)suspendedCopy;
                bool suspended = Suspended;
                return !suspended || !suspendedComment.Deleted;
            }
        }

        public TransArticleComment()
        {
            ItemType = ItemTypes.TransArticleComment;
            quantity = 1;
        }

        public TransArticleComment(int itemID, int tillID, DbOperator dbOperator, int creationTillID, TransItem ownerItem, DbArticleComment data)
            : this()
        {
            Init(itemID, tillID, dbOperator, creationTillID);
            Owner = ownerItem;
            Data = data;
        }

        public TransArticleComment(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic bl, TransArticle ownerArticle, DbArticleComment data)
            : this(itemID, tillID, dbOperator, creationTillID, ownerArticle, data)
        {
            // Takes the quantity from the owner transaction's quantity buffer when there is an
            // owner transaction; otherwise it stays at the default of 1.
            if (OwnerTransaction != null)
            {
                quantity = Convert.ToInt32(OwnerTransaction.GetQuantityBuffer(bl, true, null, true));
            }
        }

        public TransArticleComment(int itemID, int tillID, DbOperator dbOperator, int creationTillID, TransItem ownerItem, DbArticleComment data, int quantity)
            : this(itemID, tillID, dbOperator, creationTillID, ownerItem, data)
        {
            this.quantity = quantity;
        }

        protected override void AfterDeserialization(BLogic bl, TransItem owner, bool makeSuspendedCopy)
        {
            base.AfterDeserialization(bl, owner, makeSuspendedCopy);
            bl.DB.CheckItemMultiLanguage(Data);
        }

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            // A deleted comment, or one whose definition is not marked for saving, writes no
            // element of its own, but the base output is still written.
            if (Data.SaveComment && !Deleted)
            {
                writer.WriteStartElement("trans_comments");
                writer.WriteField("hash_code", GetHashCode());
                // The owner hash is written only for article or customer owners; with other owners
                // this element has no owner link.
                if (Owner is TransArticle || Owner is TransCustomer)
                {
                    writer.WriteField("owner_hash_code", Owner.GetHashCode());
                }

                writer.WriteField("comment_id", Data.ID);
                writer.WriteInfo("comment_code", Data.Code);
                writer.WriteField("quantity", Quantity);
                writer.WriteField("comment_text", this.Data.Description);
                bl.PM.SerializeToDbTransItemInElement(writer, this);
                writer.WriteEndElement();

            }

            base.SerializeToDB(bl, writer);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {

            writer.WriteStartElement("trans-item");       //Start ELEMENT - ARTICLE COMMENT
            // A comment that is not printed is still emitted, only with a different type
            // attribute, so the printer output can tell the two apart.
            if (Data.PrintComment)
            {
                writer.WriteAttribute("type", "comment");   //check if we should print the comment or not
            }
            else
            {
                writer.WriteAttribute("type", "not-printed-comment");   //check if we should print the comment or not
            }

            writer.WriteElement("code", Data.Code);         
            writer.WriteElement("quantity", Quantity);     
            WriteFieldAndTranslations(writer, Data, Data.Description, "", "description", "description");   

            if (Deleted)
            {
                writer.WriteElement("delete-operator-id", DeleteOperatorID);
                DbOperator dbOperator = bl.DB.GetOperatorByID(DeleteOperatorID);
                if (dbOperator != null)
                {
                    writer.WriteElement("delete-operator-code", dbOperator.Code);
                    writer.WriteElement("delete-operator-description", dbOperator.Description);
                }
                // deleted-in-session is written only for a suspended comment that was deleted
                // after its last suspension.
                if (DeletedInThisSession && Suspended)
                {
                    writer.WriteElement("deleted-in-session", true);
                }
            }

            TransArticle ownerArticle = Owner as TransArticle;
            if (ownerArticle != null)
            {
                writer.WriteElement("article-hash-code", ownerArticle.GetHashCode());
                writer.WriteElement("article-code", ownerArticle.Data.Code);
                // is-notification is written only when the owner article's transaction has a
                // production center.
                if (ownerArticle.OwnerTransaction.ProductionCenter != null)
                {
                    writer.WriteElement("is-notification", ownerArticle.IsNotification);
                }
                // added-in-session marks a comment added to an article that was already suspended.
                if (ownerArticle.Suspended && !Suspended)
                {
                    writer.WriteElement("added-in-session", true);
                }
            }

            bl.PM.SerializeToPrinterTransItemInElement(writer, this);
            writer.WriteEndElement();               //End Element - ARTICLE COMMENT                   
            base.SerializeToPrinter(bl, writer);
        }


        public override bool IsJoinable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The result moves from NotComparableItems when the other item is not a comment, to
        /// MismatchingItems on a different definition or description, to MismatchingOwners when the
        /// owners differ and do not join, to MismatchingQuantities, and finally to Ok. If this
        /// comment has no owner but the other has one, the result stays MismatchingItems.
        /// </summary>
        public override TransItemCompliance IsJoinCompliant(BLogic bl, TransItem other)
        {
            TransItemCompliance isJoinCompliant = TransItemCompliance.NotComparableItems;
            TransArticleComment otherComment = other as TransArticleComment;
            if (otherComment != null)
            {
                isJoinCompliant = TransItemCompliance.MismatchingItems;
                if (IsSameCommentDescription(bl, otherComment))
                {
                    if (Owner == otherComment.Owner)
                    {
                        isJoinCompliant = TransItemCompliance.Ok;
                    }
                    else if (Owner != null)
                    {
                        isJoinCompliant = TransItemCompliance.MismatchingOwners;
                        decimal q = 0;
                        decimal otherQ = 0;

                        if (Owner.IsJoinCompliant(bl, otherComment.Owner) == TransItemCompliance.Ok)
                        {
                            // Only article owners are handled; the assert reports any other owner
                            // type before the cast.
                            Trace.Assert(Owner.ItemType == ItemTypes.TransArticle, string.Format("Missing implementation for {0}", Owner.ItemType));

                            q = ((TransArticle)Owner).GetQuantity(bl);
                            otherQ = ((TransArticle)otherComment.Owner).GetQuantity(bl);
                            isJoinCompliant = TransItemCompliance.MismatchingQuantities;
                        }

                        // Example: two comments of the same definition with quantity 2 on joinable
                        // articles of quantity 3 and 3 give 2/3 == 2/3 and Ok; with articles of 3
                        // and 5 the ratios differ and the result stays MismatchingQuantities.
                        if (q != 0 && otherQ != 0 && Quantity / q == otherComment.Quantity / otherQ)
                        {
                            isJoinCompliant = TransItemCompliance.Ok;
                        }
                    }
                }
            }
            return isJoinCompliant;
        }

        public override bool IsLogicallyEqual(BLogic bl, TransItem other)
        {
            var otherComment = other as TransArticleComment;
            // An other item that is not a comment fails IsSameCommentDescription first, so the
            // quantity is never read from null.
            return (this.IsSameCommentDescription(bl, otherComment) && this.Quantity == otherComment.Quantity);
        }

        public bool IsSameCommentDescription(BLogic bl, TransArticleComment otherComment)
        {
            // Case-sensitive comparison of the full description, quantity prefix included, so
            // comments with different quantities never match.
            return otherComment != null && Data.ID == otherComment.Data.ID && GetDescription(bl) == otherComment.GetDescription(bl);
        }


        public override bool IsPrintJoinable(BLogic bl, TransItem otherItem)
        {
            // A non-null answer from the plugin hook decides outright. Otherwise a comment that is
            // not printed joins with anything, and a printed one needs the base checks, the same
            // definition and a case-insensitive description match.
            bool? joinable = bl.PM.BeforeIsPrintJoinable(this, otherItem);
            if (joinable == null)
            {
                if (!IsPrintable)
                {
                    return true;
                }

                joinable = IsBasicallyPrintJoinable(bl, otherItem);
                if (joinable.Value)
                {
                    TransArticleComment otherComment = (TransArticleComment)otherItem;
                    joinable =
                              Data.ID == otherComment.Data.ID &&
                              string.Compare(GetDescription(bl), otherComment.GetDescription(bl), true) == 0
                                    ? joinable
                                    : false;
                }
            }
            return (bool)joinable;
        }

        public override void JoinForPrint(BLogic bl, TransItem otherItem)
        {
            // Joining for print is handed entirely to the plugin manager; the comment changes
            // nothing itself.
            bl.PM.PerformCustomJoinForPrint(this, otherItem);

        }

        /// <summary>
        /// Reads and writes the definition's print flag, which also chooses the type attribute in
        /// SerializeToPrinter.
        /// </summary>
        public bool IsPrintable
        {
            get
            {
                return Data.PrintComment;
            }
            set
            {
                Data.PrintComment = value;
            }
        }
    }
}
