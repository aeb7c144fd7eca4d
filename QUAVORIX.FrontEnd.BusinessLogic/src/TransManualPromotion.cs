/*
 * Represents a manually activated promotion as one item inside a transaction, so the promotion
 * engine can see and change it through the IItem and IManualPromotion interfaces. Each explicit
 * interface member forwards to the TransItem implementation, casting the untyped source to BLogic
 * and incoming IItem values to TransItem. Per-action manual discount or supplement values are
 * stored through AddVariableDiscount. They are then read back by GetManualDiscount and listed by
 * GetDescription. SerializeToPrinter writes the promotion fields as an XML trans-item element
 * before the base item's own output.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Persist.Base;
using QUAVORIX.Translation;
using System.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public class TransManualPromotion : TransItem, IManualPromotion, IItem
	{
		public DbPromotion Data;
		public string ActivationBarcode = null;
		public DbPromotionBarcode ActivationBarcodeRecord = null;

		public string ActivationVariableBarcode = null;
		public int SupervisorId;
		public DateTime Timestamp;

		/* Every item has an ID. Items activated by the same promotion instance have the same promotion ID.
		  * The action ID indicates which action inside the promotion crated the item.
		  */

        #region QUAVORIX.Promotion.Interop.IItem Members

        long IItem.ID
        {
            get { return ID; }
        }

        string IItem.GetDescription(object source)
        {
            // The cast throws InvalidCastException when source is a non-null object that is not a
            // BLogic; a null source passes through as null.
            return this.GetDescription((BLogic)source);
        }

        int IItem.ItemType
        {
            get { return (int)this.ItemType; }
        }

        int IItem.Entered
        {
            get { return (int)this.Entered; }
            // The int is converted to EnterMode unchanged; an enum cast does not check that the
            // value is a defined member.
            set { this.Entered = (EnterMode)value; }
        }

        int IItem.Positioning
        {
            get { return (int)this.Positioning; }
        }

        IItem IItem.Owner
        {
            get { return this.Owner; }
            // An IItem whose runtime type does not derive from TransItem makes this cast throw
            // InvalidCastException.
            set { this.Owner = (TransItem)value; }
        }

        string IItem.SeatNumber
        {
            get { return this.SeatNumber; }
            set { this.SeatNumber = value; }
        }

        ITransaction IItem.OwnerTransaction
        {
            get { return this.OwnerTransaction; }
        }

        int IItem.SubItemsCount
        {
            get { return this.SubItemsCount; }
        }

        string IItem.GetQuantityDescription(object source)
        {
            return this.GetQuantityDescription((BLogic)source);
        }

        #endregion

        #region QUAVORIX.Promotion.Interop.IManualPromotion Members

        QUAVORIX.Core.DataClasses.DbPromotion IManualPromotion.Data
        {
            get { return this.Data; }
        }

        int IManualPromotion.OperatorID
        {
            get { return this.OperatorID; }
            set { this.OperatorID = value; }
        }

        int IManualPromotion.SupervisorID
        {
            // The interface spelling SupervisorID maps onto the field SupervisorId.
            get { return this.SupervisorId; }
            set { this.SupervisorId = value; }
        }

        DateTime IManualPromotion.Timestamp
        {
            get { return this.Timestamp; }
            set { this.Timestamp = value; }
        }

        string IManualPromotion.ActivationBarcode
        {
            get { return this.ActivationBarcode; }
        }

        string IManualPromotion.ActivationVariableBarcode
        {
            get { return this.ActivationVariableBarcode; }
        }

        QUAVORIX.Core.DataClasses.DbPromotionBarcode IManualPromotion.ActivationBarcodeRecord
        {
            get { return this.ActivationBarcodeRecord; }
        }

        List<IItem> IItem.GetItems()
        {
            // ToList builds a new list, so adding to or removing from the returned list does not
            // change this item's children, although the items in it are shared.
            return GetTransactionItems<TransItem>(true, null).Cast<IItem>().ToList();
        }

        List<IArticle> IItem.GetArticles(bool recursive)
        {
            // Items are picked by item type and then cast; Cast throws if an item stored under
            // that type does not implement the requested interface.
            return GetItems(ItemTypes.TransArticle, recursive).Cast<IArticle>().ToList();
        }

        List<IArticleComment> IItem.GetArticleComments(bool recursive)
        {
            return GetItems(ItemTypes.TransArticleComment, recursive).Cast<IArticleComment>().ToList();
        }

        List<IPromotion> IItem.GetPromotions(bool recursive)
        {
            return GetItems(ItemTypes.TransPromotion, recursive).Cast<IPromotion>().ToList();
        }

        List<IMenu> IItem.GetMenus(bool recursive)
        {
            return GetItems(ItemTypes.TransMenu, recursive).Cast<IMenu>().ToList();
        }

        List<IMenuItem> IItem.GetMenuItems(bool recursive)
        {
            return GetItems(ItemTypes.TransMenuItem, recursive).Cast<IMenuItem>().ToList();
        }

        int IItem.GetIndexOf(IItem item)
        {
            return this.IndexOf((TransItem)item);
        }

        bool IItem.DeleteItem(object source, IItem item, bool insertInDeletedItems)
        {
            return this.DeleteItem((BLogic)source, (TransItem)item, insertInDeletedItems);
        }

        bool IItem.DeleteItemAt(object source, int index, bool insertInDeletedItems)
        {
            return this.DeleteItemAt((BLogic)source, index, insertInDeletedItems);
        }

        void IItem.RemoveItem(IItem item)
        {
            this.RemoveItem((TransItem)item);
        }

        void IItem.InsertItem(object source, int index, IItem item)
        {
            this.InsertItem((BLogic)source, index, (TransItem)item);
        }

        IItem IItem.GetItemAt(int index)
        {
            return this[index];
        }

        IDiscount IItem.GetDiscount(long id)
        {
            // The as operator yields null instead of throwing when the item found for this id is
            // not an IDiscount.
            return this.GetItem(id) as IDiscount;
        }

        void IItem.AddItem(object source, IItem item)
        {
            this.AddItem((BLogic)source, (TransItem)item);
        }

        IItem IItem.GetACopy(object source, bool getSubItems)
        {
            return this.GetACopy((BLogic)source, getSubItems);
        }

        IItem IItem.GetACopy(object source, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
        {
            return this.GetACopy((BLogic)source, getSubItems, overwriteIDs, copyDependantItems);
        }

        void IItem.AddItemNoCheck(object source, IItem item)
        {
            this.AddItemNoCheck((BLogic)source, (TransItem)item);
        }

        decimal IManualPromotion.GetManualDiscount(int actionID)
        {
            // Returns zero for an action that has no manual value, so callers cannot tell "no
            // value" from an explicit zero.
            return this.GetManualDiscount(actionID);
        }

        #endregion

        public TransManualPromotion()
		{
			this.ItemType = ItemTypes.TransManualPromotion;
			// DateTime.Now records local time at construction; the value can be replaced later
			// through IManualPromotion.Timestamp.
			this.Timestamp = DateTime.Now;
		}
		/// <summary>
		/// Creates a new editable instance of the transaction item
		/// </summary>
		/// <param name="itemID">The item index inside it's container</param>
		/// <param name="tillID">The till here the item is being created</param>
		/// <param name="dbOperator">The operator creating the item</param>
		/// <param name="creationTillID">The till where the item was created</param>
		/// <param name="supervisorID">The supervisor authorizing the item</param>
		/// <param name="owner">The parent item</param>
		/// <param name="data">The promotion data</param>
		public TransManualPromotion(int itemID, int tillID, DbOperator dbOperator, int creationTillID, int supervisorID, Transaction owner, DbPromotion data) : this()
		{
			// Base initialisation runs first, and the promotion-specific fields are set only after
			// it.
			base.Init(itemID, tillID, dbOperator, creationTillID);

			this.Data = data;
			// The owner is the Transaction itself, so the marker sits at the top level of the
			// transaction and not under another item.
			this.Owner = owner;
			this.SupervisorId = supervisorID;
			this.Positioning = ItemPositioning.Bottom;
			this.SecondaryPositioning = 8999;
		}

		public override string GetDescription(BLogic bl)
		{
			// Starts with the promotion description and then adds one line for each stored
			// variable discount. For example, a PercentDiscount with ManualDiscount 10 adds a
			// discount-value line followed by "%".
			string ret = Trl.T("Promotion marker\n{0}", this.Data.Description);
			if ((this.variableDiscounts != null) && (this.variableDiscounts.Count > 0))
			{
				// Dictionary enumeration order is not specified, so with several actions the order
				// of the added lines can differ from insertion order.
				foreach (KeyValuePair<int, VariableDiscount> vd in variableDiscounts)
				{
					VariableDiscount discount = vd.Value;
					if (discount.DiscountType == DbDiscount.DiscountType.PercentDiscount || discount.DiscountType == DbDiscount.DiscountType.AmountDiscount)
						ret += Trl.T("\nDiscount value: {0:N}", discount.ManualDiscount);
					else if (discount.DiscountType == DbDiscount.DiscountType.PercentSupplement || discount.DiscountType == DbDiscount.DiscountType.AmountSupplement)
						ret += Trl.T("\nSupplement value: {0:N}", discount.ManualDiscount);

					// Only the two percent types get "%"; amount types show the bare number, and
					// any other type adds no line at all.
					if (discount.DiscountType == DbDiscount.DiscountType.PercentDiscount || discount.DiscountType == DbDiscount.DiscountType.PercentSupplement)
						ret += "%";
				}
			}
			return ret;
		}
		public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
		{
			// The element is closed before base.SerializeToPrinter runs, so the base output is
			// written after this element as a sibling rather than inside it.
			writer.WriteStartElement("trans-item");
			writer.WriteAttribute("type", "manual-promotion");
			
			writer.WriteElement("code", this.Data.Code);
			this.WriteFieldAndTranslations(writer, this.Data, this.Data.Description, "", "description", "description");
			writer.WriteElement("activation-barcode", this.ActivationBarcode);
			writer.WriteElement("activation-variable-barcode", this.ActivationVariableBarcode);
			// The "G" pattern gives the short date plus the long time in the culture supplied by
			// Trl.LocalFormat.
			writer.WriteElement("promotion-timestamp", this.Timestamp.ToString("G", Trl.LocalFormat));

			// The promotion manager writes its own content here, while the trans-item element is
			// still open, so that content becomes a child of it.
			bl.PM.SerializeToPrinterTransItemInElement(writer, this);
			writer.WriteEndElement(); // trans-item

			base.SerializeToPrinter(bl, writer);
		}


		/// <summary>
		/// Holds one manually entered value together with its discount type; the type decides both
		/// the label and the "%" suffix in GetDescription.
		/// </summary>
		internal class VariableDiscount
		{
			public decimal ManualDiscount;
			public DbDiscount.DiscountType DiscountType;
		}

		/// <summary>
		/// Stays null until the first AddVariableDiscount call; every reader checks for null before
		/// use.
		/// </summary>
		private Dictionary<int, VariableDiscount> variableDiscounts = null;

		public void AddVariableDiscount(int actionID, decimal manualDiscount, DbDiscount.DiscountType type)
		{
			if (variableDiscounts == null)
				variableDiscounts = new Dictionary<int, VariableDiscount>();

			VariableDiscount discount = new VariableDiscount();
			discount.ManualDiscount = manualDiscount;
			discount.DiscountType = type;
			// Dictionary.Add throws ArgumentException when actionID is already present, so each
			// action can receive only one manual value per item.
			variableDiscounts.Add(actionID, discount);
		}

		internal decimal GetManualDiscount(int actionID)
		{
			if ((this.variableDiscounts != null) && (this.variableDiscounts.ContainsKey(actionID)))
				return this.variableDiscounts[actionID].ManualDiscount;
			return decimal.Zero;
		}

		public string CleanCouponStatement;

        public bool IsSplitDuplicable
        {
            get
            {
                // False when Data is null. Otherwise it is true for every activation mode except
                // OnlineMode.
                return Data != null && Data.ActivationMode != DbPromotion.ActivationModes.OnlineMode;
            }
        }
	}
}
