/*
 * Transaction item that carries an app order. It copies key order values into public fields at
 * construction and keeps the Order itself in Data. SerializeToDB writes only the ID, amount and
 * paid flag, and only when the item's owner is a Transaction. SerializeToPrinter writes the copied
 * fields and then the order's own printer output. Both write their own element before delegating
 * to the base item.
 */
using System;
using QUAVORIX.FrontEnd.BusinessLogic;
using System.Data.SqlTypes;
using QUAVORIX.DbHelper;
using Plugin.CALRAFEN.App.SharedClasses.Extensions;
using QUAVORIX.Translation;
using Plugin.CALRAFEN.App.SharedClasses;
using Plugin.CALRAFEN.App.SharedClasses.DbObjects;

namespace QUAVORIX.App.Plugin.FrontEnd
{
    [Serializable]
    public class TransAppOrder : TransItem
    {
        /// <summary>
        /// These values are a snapshot taken in the constructor; only OrderID is kept in step with
        /// Data, through SetOrderID.
        /// </summary>
        public int OrderID;
        public decimal OrderAmount;
        public bool IsPaid;
        public int? HallNum;
        public int? TableNum;
        public DateTime? CreationDate;
        public DateTime? DeliveryDate;
        public DateTime? PaymentDate;

        public int AppliedPromoID;
        public int AppliedDiscountID;
        public decimal AppliedPromoDiscount;
        /// <summary>
        /// Shared between an item and its clones, since Clone assigns the same reference.
        /// </summary>
        public Order Data { get; private set; }
        public TransAppOrder(Order order, int? assignedToTableNum)
        {
            Data = order;
            this.OrderID = order.ID;
            this.OrderAmount = order.TotalAmount;
            this.IsPaid = order.OrderPaid;
            this.HallNum = order.HallNum;
            // TableNum comes only from the caller's argument; null leaves it unset.
            if (assignedToTableNum.HasValue)
                this.TableNum = assignedToTableNum;
            this.CreationDate = order.CreationDate;
            this.DeliveryDate = order.DeliveryDate;
            this.PaymentDate = order.PaymentDate;
        }

        public TransAppOrder()
        {

        }

        /// <summary>
        /// Updates the field and the wrapped order together so both report the same ID.
        /// </summary>
        public void SetOrderID(int orderID)
        {
            this.OrderID = orderID;
            if (Data != null)
                Data.SetOrderID(orderID);
        }
        public override void SerializeToDB(BLogic bLogic, XmlStringWriter writer)
        {
            // Items owned by anything other than a Transaction write nothing, not even the base
            // item's fields.
            if (!(this.Owner is Transaction))
            {
                return;
            }
            //1. serialize trans_orders
            writer.WriteStartElement("trans_app_orders");

            writer.WriteField("hash_code", this.GetHashCode());
            writer.WriteField("order_id", this.OrderID);
            writer.WriteField("order_amount", this.OrderAmount);
            // The paid flag is stored as 0 or 1.
            writer.WriteField("order_is_paid", Convert.ToInt32(this.IsPaid));
            
            writer.WriteEndElement();

            //2. serialize base class.
            base.SerializeToDB(bLogic, writer);
        }

        public override void SerializeToPrinter(BLogic bLogic, XmlStringWriter writer)
        {
            // Prefers the live order's paid flag over the snapshot, so a payment recorded after
            // construction prints as paid.
            bool isOrderPaid = this.IsPaid;
            if (Data != null)
                isOrderPaid = Data.OrderPaid;
            //1. serialize trans_orders
            writer.WriteStartElement("trans_app_order");
            writer.WriteElement("order_id", OrderID);
            writer.WriteElement("order_amount", OrderAmount);
            writer.WriteElement("order_is_paid", isOrderPaid);
            if (this.HallNum.HasValue)
                writer.WriteElement("hall_num", this.HallNum.Value);
            if (this.TableNum.HasValue)
                writer.WriteElement("table_num", this.TableNum.Value);
            if (this.CreationDate.HasValue)
                writer.WriteElement("creation_date", this.CreationDate.Value.ToString("dd/MM/yyyy HH:mm:ss"));
            if (this.DeliveryDate.HasValue)
                writer.WriteElement("delivery_date", this.DeliveryDate.Value.ToString("dd/MM/yyyy HH:mm:ss"));
            if (this.PaymentDate.HasValue)
                writer.WriteElement("payment_date", this.PaymentDate.Value.ToString("dd/MM/yyyy HH:mm:ss"));
            if (Data != null)
                Data.SerializeToPrinter(writer);
            writer.WriteEndElement();

            //2. serialize base class.
            base.SerializeToPrinter(bLogic, writer);
        }
        /// <summary>
        /// Copies the snapshot fields but not the applied promo and discount fields; Data is shared
        /// rather than copied, so changes to the order show in both items.
        /// </summary>
        public TransAppOrder Clone()
        {
            var newOrder = new TransAppOrder();
            newOrder.OrderID = OrderID;
            newOrder.OrderAmount = OrderAmount;
            newOrder.IsPaid = IsPaid;
            newOrder.HallNum = HallNum;
            newOrder.TableNum = TableNum;
            newOrder.CreationDate = CreationDate;
            newOrder.DeliveryDate = DeliveryDate;
            newOrder.PaymentDate = PaymentDate;
            if (Data != null)
            {
                newOrder.Data = Data;
            }
            return newOrder;
        }
    }
}
