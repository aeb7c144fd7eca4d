/*
 * Maps a row of app_order_items: one article line of an order, with quantity, unit price, state
 * and comment. Article and Additions carry no DbField attribute. They are filled only through
 * SetArticle and AddAddition, and they feed Description and SerializeToPrinter. ItemState is
 * stored as an int, and OrderItemStateAsEnum reads and sets it as OrderItemStatus.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    [Serializable, DbTable(OrderItemFields.TableName)]
    public class OrderItem : LocalDBClassBase
    {
        [DbField(OrderItemFields.ID, IsUniqueKeyMember = true, Nullable = false)]
        public int ID;
        
        [DbField(OrderItemFields.OrderID)]
        public int OrderID;
        
        [DbField(OrderItemFields.ArticleID)]
        public int ArticleID;
        
        [DbField(OrderItemFields.Quantity)]
        public decimal Quantity;
        
        /// <summary>
        /// Stored as a plain int, so 0, the default, reads as OrderItemStatus.CallPending.
        /// </summary>
        [DbField(OrderItemFields.ItemState)]
        public int ItemState;
        
        [DbField(OrderItemFields.UnitPrice)]
        public decimal UnitPrice;
        
        [DbField(OrderItemFields.UserComment)]
        public string UserComment;
        
        [DbField(OrderItemFields.ParentItemID)]
        public int ParentItemID;
        
        [DbField(OrderItemFields.OrderItemLevel)]
        public int OrderItemLevel;

        /// <summary>
        /// Article description
        /// </summary>
        public DbArticle Article { get; private set; }

        /// <summary>
        /// Contains list of article additions
        /// </summary>
        public List<OrderItem> Additions { get; private set; }

        /// <summary>
        /// Return description for list view
        /// </summary>
        public string Description
        {
            get
            {
                // The c format uses the current culture's currency. With no article set, the text
                // starts with a space before the quantity.
                return string.Format("{0} {1} x {2:c}", Article != null ? Article.Description : string.Empty, Quantity, UnitPrice);
            }
        }

        /// <summary>
        /// Item status
        /// </summary>
        public Enums.OrderItemStatus OrderItemStateAsEnum
        {
            // The cast does not check the value, so an ItemState outside the enum's members passes
            // through as an unnamed enum value.
            get { return (Enums.OrderItemStatus)ItemState; }
            set { this.ItemState = (int)value; }
        }

        /// <summary>
        /// Set related article description
        /// </summary>
        /// <param name="article"></param>
        public void SetArticle(DbArticle article)
        {
            this.Article = article;
        }

        /// <summary>
        /// Add an article addition
        /// </summary>
        /// <param name="addition"></param>
        public void AddAddition(OrderItem addition)
        {
            // Additions stays null until the first call, so readers must treat null as no
            // additions.
            if (this.Additions == null)
                Additions = new List<OrderItem>();

            Additions.Add(addition);
        }

        /// <summary>
        /// Serialize order item data to printer
        /// </summary>
        /// <param name="writer"></param>
        public virtual void SerializeToPrinter(XmlStringWriter writer)
        {
            writer.WriteStartElement("order_item");
            writer.WriteElement(OrderItemFields.ArticleID.ToLower(), this.ArticleID);
            // "----" is written when SetArticle has not been called or was given null.
            writer.WriteElement("article_description", this.Article != null ? this.Article.Description : "----");
            // The format "0.00" prints the quantity with two decimals.
            writer.WriteElement(OrderItemFields.Quantity.ToLower(), string.Format("{0:0.00}", this.Quantity));
            // The state is written as translated enum text rather than the stored number.
            writer.WriteElement(OrderItemFields.ItemState.ToLower(), QUAVORIX.Translation.Trl.TrlEnum(this.OrderItemStateAsEnum));
            writer.WriteElement(OrderItemFields.UnitPrice.ToLower(), string.Format("{0:0.00}", this.UnitPrice));
            writer.WriteElement(OrderItemFields.UserComment.ToLower(), this.UserComment);
            writer.WriteEndElement();
        }
    }
}
