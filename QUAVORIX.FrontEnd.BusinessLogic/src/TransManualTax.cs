/*
 * Holds a manual tax line whose price is quantity times the DbManualTax amount, rounded by the
 * cent factor, unless an explicit total has been set, as ChangeSign does to keep a negated total.
 * Quantity and delete-operator changes pass through hooks on bl.PM that can stop them, and an
 * accepted quantity change discards any explicit total.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransManualTax : TransItem
    {
        public DbManualTax Data;

        public TransManualTax()
        {
            this.ItemType=TransItem.ItemTypes.TransManualTax;
        }

        public TransManualTax(int itemID, int tillID, DbOperator dbOperator, int creationTillID, TransItem owner, DbManualTax data) : this()
        {
            this.Init(itemID,tillID,dbOperator,creationTillID);
            this.Owner=owner;
            this.Data=data;
        }

        #region Quantity
        
        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
        }

        /// <summary>
        /// A change is vetoed when BeforeChangeTransItemQuantity returns true; an accepted change
        /// clears the explicit total so GetTotalPrice recomputes from the new quantity. Setting the
        /// current value again skips the hook.
        /// </summary>
        public void SetQuantity(BLogic bl, decimal value)
        {
            if(quantity!=value)
            {
                if(bl.PM.BeforeChangeTransItemQuantity(this,value)) return;

                this.totalPrice = -1;
                this.totalPriceSet = false;
            }
            quantity=value;
        }
        #endregion

        #region TotalPrice
        
        /// <summary>
        /// -1 means no total was set; whether a total was set explicitly is tracked separately, so a
        /// negative total, such as a negated one, is kept.
        /// </summary>
        private decimal totalPrice = -1;
        private bool totalPriceSet = false;

        /// <summary>
        /// An explicit total is returned even for a deleted item; otherwise a deleted item is worth
        /// 0, and quantity 3 at amount 1.25 gives 3.75.
        /// </summary>
        public decimal GetTotalPrice(BLogic bl)
        {
            if(totalPriceSet) return totalPrice;
            if (Deleted) return 0;
            return Util.Round(Quantity * this.Data.Amount, bl.CentFactor);
        }

        public void SetTotalPrice(decimal value)
        {
            this.totalPrice = value;
            this.totalPriceSet = true;
        }

        #endregion
        
        #region Description

        /// <summary>
        /// Quantity 1 shows only the description; any other quantity puts a quantity-times-amount
        /// line first, such as 2 X 1.50 followed by the description.
        /// </summary>
        public override string GetDescription(BLogic bl)
        {
            string desc = this.Data.Description;
            if (this.Quantity != 1)
            {
                desc = Trl.TC("{0} X {1:N}\n{2}",
                    this.Quantity, this.Data.Amount, this.Data.Description);
            }
            return desc;
        }

        public override string GetQuantityDescription(BLogic bl)
        {
            string desc = "";
            if (this.Quantity != 1)
            {
                desc += Trl.TC("{0} X {1:N}",
                    this.Quantity, this.Data.Amount);
            }
            return desc;
        }

        public override string GetAmountDescription(BLogic bl)
        {
            return this.GetTotalPrice(bl).ToString(Trl.CurrencyFormatString, Trl.LocalFormat);

        }
        #endregion

        #region DeleteOperatorID
        private int deleteOperatorID;

        public int DeleteOperatorID
        {
            get { return deleteOperatorID; }
        }
        
            /// <summary>
            /// Unlike SetQuantity, the value is stored only when BeforeChangeDeleteOperatorID
            /// returns true.
            /// </summary>
            public void SetDeleteOperatorID(BLogic bl, int value)
            {
                if(!bl.PM.BeforeChangeDeleteOperatorID(this,
                    deleteOperatorID,value)) return;

                this.deleteOperatorID=value;
            }

        public bool Deleted
        {
            get {return this.DeleteOperatorID!=0;}
        }

        /// <summary>
        /// True when deleted and either not suspended or the suspended copy was not deleted, so a
        /// deletion already present in the suspended copy does not count.
        /// </summary>
        public bool DeletedInThisSession
        {
            get
            {
                if(!Deleted) return false;
                if(!this.Suspended) return true;
                if(!((TransManualTax)suspendedCopy).Deleted) return true;
                return false;
            }
        }
        #endregion
        
        public override void ChangeSign(BLogic bl)
        {
            // The total is read before SetQuantity, which clears an explicit total; quantity 2
            // with total 5.00 becomes quantity -2 with total -5.00.
            decimal total=this.GetTotalPrice(bl);
            SetQuantity(bl, -Quantity);
            SetTotalPrice(-total);
            base.ChangeSign(bl);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("manual-taxes");
            writer.WriteElement("code",this.Data.Code);
            writer.WriteElement("description",this.Data.Description);
            // When amounts are hidden for printing, zeroAmount is written instead of the total.
            writer.WriteElement("amount",(GetHideAmountInPrint(bl)) ? this.zeroAmount : GetTotalPrice(bl));
            writer.WriteElement("quantity",this.Quantity);
            writer.WriteEndElement();
            base.SerializeToPrinter(bl, writer);
        }
    }
}
