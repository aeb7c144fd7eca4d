/*
 * Models a tree of transaction items. Each node keeps an ordered list of sub-items, a list of
 * deleted sub-items sorted by ID, a link to its owner and a sorted list of custom fields.
 * AddItemNoCheck places a child by its positioning keys. DeleteItemAt asks BLogic hooks first,
 * then removes the child, records it and deletes the items it lists as dependants, found by ID
 * from the top owner. GetACopy clones memberwise, rebuilds the lists in Recreate and can issue new
 * IDs, recording old-to-new pairs so dependant IDs are rewritten once the whole tree is copied.
 * Owner links are not serialized, so AfterDeserialization must restore them before owner-based
 * lookups run; the suspended copy it can take is the baseline SetModifiedTimestamp compares
 * against.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Collections;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using System.Collections.Specialized;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager;
using System.Collections.Generic;
using QUAVORIX.Promotion.Interop;

using BLogic = QUAVORIX.FrontEnd.BusinessLogic.BLogic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Promotion;
using System.Linq;
using FieldInfo = System.Reflection.FieldInfo;
using MethodInfo = System.Reflection.MethodInfo;
using System.Text;
using QUAVORIX.FrontEnd.BusinessLogic.PrintJoin;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	
	/// <summary>
	/// Pairs the name PreprintCount with the private field preprintCount, which backs the read-only
	/// PreprintCount property and is changed only through SetPreprintCount.
	/// </summary>
	[FieldNameConversionMapping("PreprintCount", "preprintCount")]
	public abstract class TransItem : IItem, IJoinable, IPrintJoinable, IFreezable
	{
		#region IItemMethods
		
		/// <summary>
		/// The explicit IItem members forward to the public members. Each casts its object source
		/// to BLogic and each IItem argument to TransItem, so passing any other implementation
		/// throws InvalidCastException, while a null source passes the cast as null.
		/// </summary>
		long IItem.ID => this.ID;
		bool IItem.IsFrozen => IsFrozen();

		int IItem.OperatorId => OperatorID;

		string IItem.GetDescription(object source)
		{
			return GetDescription((BLogic)source);
		}

		int IItem.ItemType
		{
			get
			{
				return (int)ItemType;
			}
		}

		/// <summary>
		/// The int is cast to EnterMode without a range check, so a value outside the enum is
		/// stored as it is.
		/// </summary>
		int IItem.Entered { get => (int)this.Entered; set => this.Entered = (TransItem.EnterMode)value; }

		int IItem.Positioning
		{
			get
			{
				return (int)Positioning;
			}
		}

		IItem IItem.Owner
		{
			get
			{
				return Owner;
			}
			set
			{
				// Only the back link is set; the new owner's sub-item list is not touched, so the
				// item does not appear among that owner's children.
				Owner = (TransItem)value;
			}
		}

		string IItem.SeatNumber
		{
			get
			{
				return SeatNumber;
			}
			set
			{
				SeatNumber = value;
			}
		}

		ITransaction IItem.OwnerTransaction => OwnerTransaction;

		int IItem.SubItemsCount => SubItemsCount;

		string IItem.GetQuantityDescription(object source)
		{
			return GetQuantityDescription((BLogic)source);
		}

		List<IItem> IItem.GetItems()
		{
			// GetTransactionItems defaults to recursive, so this returns every descendant, not
			// just the direct children.
			return GetTransactionItems().Cast<IItem>().ToList();
		}

		List<IArticle> IItem.GetArticles(bool recursive)
		{
			// These filters test ItemType, not the CLR type, and the Cast throws if an item tagged
			// with that ItemType does not implement the target interface.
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
			return IndexOf((TransItem)item);
		}
		
		bool IItem.DeleteItem(object source, IItem item, bool insertInDeletedItems)
		{
			
			// DeleteItem removes the first direct child equal to the item (same till and item
			// IDs), then repeats the search inside every remaining child.
			return this.DeleteItem((BLogic)source, (TransItem)item, insertInDeletedItems);
		}
		
		bool IItem.DeleteItemAt(object source, int index, bool insertInDeletedItems)
		{
			
			return this.DeleteItemAt((BLogic)source, index, insertInDeletedItems);
		}
		
		void IItem.RemoveItem(IItem item)
		{
			
			RemoveItem((TransItem)item);
		}
		
		void IItem.InsertItem(object source, int index, IItem item)
		{
			InsertItem((BLogic)source, index, (TransItem)item);
		}
		
		IItem IItem.GetItemAt(int index)
		{
			
			// An index outside 0..SubItemsCount-1 throws ArgumentOutOfRangeException from the
			// underlying list.
			return this[index];
			
		}
		
		IDiscount IItem.GetDiscount(long id)
		{
			// GetItem searches this item and all its descendants. The as cast yields null when the
			// item found is not an IDiscount.
			return GetItem(id) as IDiscount;
		}
		
		void IItem.AddItem(object source, IItem item)
		{
			this.AddItem((BLogic)source, (TransItem)item);
		}
		
		IItem IItem.GetACopy(object source, bool getSubItems)
		{
			return GetACopy((BLogic)source, getSubItems);
		}

		IItem IItem.GetACopy(object source, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
		{

			return GetACopy((BLogic)source, getSubItems, overwriteIDs, copyDependantItems);
		}

		void IItem.AddItemNoCheck(object source, IItem item)
		{
			AddItemNoCheck((BLogic)source, (TransItem)item);
		}
		#endregion

		/// <summary>
		/// AddItemNoCheck and Scroll compare these values numerically, so children stay grouped in
		/// declaration order from TopTop to Absolute; reordering the members changes where items
		/// are placed.
		/// </summary>
		public enum ItemPositioning { TopTop, Top, Middle, Bottom, BottomBottom, ReFixed, Absolute }
		public enum ItemTypes { Undefined, TransArticle, TransCustomer, TransPayment,
			TransTransCausal, TransTable, TransMenu, TransMenuItem, TransCourseIndicator, TransCourseCaller, TransPrepayment, TransDiscount, TransArticleComment, TransSubsidy,
			Transaction, TransPromotion, TransTableReservation, TransManualPromotion, TransServiceSupplement, TransManualTax, TransSeatIndicator,
			Note, PenniesRounding, TaxAddendum, HeaderComment, Ruling, Available }
		/// <summary>
		/// Manually is the zero value, so it is the default for every new item; SeatNumber keeps a
		/// value only in this mode.
		/// </summary>
		public enum EnterMode { Manually, Subsidy, Automatic, VoucherDifference, PaymentDifference, 
			VoucherDiscount, DrinkDispenser, DiscountBonus, PartOfSet, Promotion, Tip, SplitBalance, ManualSearch, GIFT }
		
		EnterMode entered;
		public virtual EnterMode Entered
		{
			get
			{
				return entered;
			}
			set
			{
				entered = value;
			}
		}

		/// <summary>
		/// The constructor sets this to Middle, so an item is placed in the middle group unless a
		/// caller changes it before adding.
		/// </summary>
		private ItemPositioning positioning;
		public ItemPositioning Positioning
		{
			get
			{
				return positioning;
			}
			set
			{
				positioning = value;
			}
		}
		
		private ItemTypes itemType;
		public ItemTypes ItemType
		{
			get
			{
				return itemType;
			}
			set
			{
				itemType = value;
			}
		}
		
		/// <summary>
		/// Breaks ties inside one Positioning group: AddItemNoCheck inserts before the first
		/// sibling of the same group with a larger value.
		/// </summary>
		int secondaryPositioning;
		public int SecondaryPositioning
		{
			get
			{
				return secondaryPositioning;
			}
			set
			{
				secondaryPositioning = value;
			}
		}
		
		string fontName;
		public string FontName
		{
			get
			{
				return fontName;
			}
			set
			{
				fontName = value;
			}
		}
		
		string fontSize;
		public string FontSize
		{
			get
			{
				return fontSize;
			}
			set
			{
				fontSize = value;
			}
		}
		
		string fontColor;
		public string FontColor
		{
			get
			{
				return fontColor;
			}
			set
			{
				fontColor = value;
			}
		}
		
		/// <summary>
		/// This has no setter. itemID changes only through the ID setter, Init (when still zero)
		/// and Recreate (when IDs are overwritten).
		/// </summary>
		int itemID;
		public int ItemID
		{
			get
			{
				return itemID;
			}
		}
		
		protected int tillID;
		public int TillID
		{
			get
			{
				return tillID;
			}
			set
			{
				tillID = value;
			}
		}

		/// <summary>
		/// Packs the till in the high 32 bits and the item number in the low 32. Example: tillID 3
		/// and itemID 7 give 3 * 4294967296 + 7 = 12884901895, and the setter splits that value
		/// back into 3 and 7.
		/// </summary>
		public long ID
		{
			get
			{
				return (Convert.ToInt64(tillID) << 32) + itemID;
			}
			set
			{
				tillID = (int)(value >> 32);
				// The mask keeps the low 32 bits; in the default unchecked context the int cast
				// maps values above int.MaxValue to negative numbers.
				itemID = (int)(value & 0xffffffff);
			}
		}

		private int creatorMacroVirtualID;
		public int CreatorMacroVirtualID
		{
			get
			{
				return creatorMacroVirtualID;
			}
			set
			{
				creatorMacroVirtualID = value;
			}
		}

		/// <summary>
		/// Follows Owner links up to the root and returns this when there is no owner. It depends
		/// on the owner links set by AddItemNoCheck, InsertItem or AfterDeserialization.
		/// </summary>
		TransItem TopOwner
		{
			get
			{
				var top = this;
				while (top.Owner != null)
				{
					top = top.Owner;
				}
				return top;
			}
		}
		/// <summary>
		/// These three fields are not serialized, and SetModifiedTimestamp skips fields marked
		/// IsNotSerialized, so selection, visibility and owner changes never count as
		/// modifications.
		/// </summary>
		[NonSerialized]
		public bool Selected;
		/// <summary>
		/// A one-shot flag. GetVisibleItem reads it and resets it to false.
		/// </summary>
		[NonSerialized]
		public bool mustBeVisible;
		[NonSerialized]
		public TransItem Owner;

		/// <summary>
		/// Holds packed IDs of other items in the same tree. When this item is deleted,
		/// DeleteItemAt looks each ID up from the top owner and deletes it too, with a special rule
		/// for prepayments.
		/// </summary>
		List<long> dependantItems;
		public List<long> DependantItems
		{
			get
			{
				return dependantItems;
			}
		}

		/// <summary>
		/// The suspended copy is a shallow clone made by GenerateSuspendedCopy; its presence is
		/// what Suspended reports and what SetModifiedTimestamp compares against.
		/// </summary>
		bool resumed;
		[NonSerialized]
		protected TransItem suspendedCopy;
		public bool Suspended
		{
			get
			{
				return suspendedCopy != null;
			}
		}
		public bool Resumed
		{
			get
			{
				return resumed;
			}
			set
			{
				resumed = value;
			}
		}

		int operatorID;
		public int OperatorID
		{
			get
			{
				return operatorID;
			}
			set
			{
				operatorID = value;
			}
		}
		int creationTillID;
		public int CreationTillID
		{
			get
			{
				return creationTillID;
			}
		}
		/// <summary>
		/// Set only by the constructors; MemberwiseClone carries it into copies, so a copy keeps
		/// the creation time of the item it was cloned from.
		/// </summary>
		readonly DateTime creationTimestamp;
		public DateTime CreationTimestamp
		{
			get
			{
				return creationTimestamp;
			}
		}
		/// <summary>
		/// Changed only by SetModified, which takes a newer value from another item, and by
		/// SetModifiedTimestamp.
		/// </summary>
		DateTime modificationTimestamp;
		public DateTime ModificationTimestamp
		{
			get
			{
				return modificationTimestamp;
			}
		}
		int modificationSequence;
		public int ModificationSequence
		{
			get
			{
				return modificationSequence;
			}
		}

		/// <summary>
		/// Kept sorted at all times because the custom-field accessors locate entries with
		/// BinarySearch.
		/// </summary>
		List<NonStandardField> customFields;
		/// <summary>
		/// The list order is the display order; insertion rules in AddItemNoCheck keep it grouped
		/// by Positioning.
		/// </summary>
		List<TransItem> subItems;

		[NonSerialized]
		public int? OriginalIndex;

		/// <summary>
		/// List.IndexOf uses the Equals override, so this finds the first child with the same till
		/// and item IDs, even a different object, and returns -1 when there is none.
		/// </summary>
		public int IndexOf(TransItem item)
		{
			return subItems.IndexOf(item);
		}

		/// <summary>
		/// AddToDeletedSubItems keeps this list in ascending ID order, with at most one entry per
		/// ID.
		/// </summary>
		List<TransItem> deletedSubItems;
		public List<TransItem> DeletedSubItems
		{
			get
			{
				return deletedSubItems;
			}
		}
				
		/// <summary>
		/// Replaces an entry with the same ID or appends a new one, then re-sorts by ID. Example:
		/// IDs [5, 9] plus 7 gives [5, 9, 7], one swap gives [5, 7, 9]; adding a second item with
		/// ID 9 replaces the existing entry in place.
		/// </summary>
		public void AddToDeletedSubItems(TransItem item)
		{
			// Articles lose their discount values when they enter the deleted list. The cast
			// relies on ItemType TransArticle being set only on TransArticle objects.
			if (item.ItemType == ItemTypes.TransArticle)
			{
				((TransArticle)item).DiscountValues.Clear();
			}
			for (int i = 0; i < deletedSubItems.Count; i++)
			{
				if (deletedSubItems[i].ID == item.ID)
				{
					deletedSubItems[i] = item;
					// Setting item to null marks that it replaced an entry, so the append below is
					// skipped.
					item = null;
					break;
				}
			}

			if (item != null)
			{
				deletedSubItems.Add(item);
			}

			// sort the array
			bool changed;
			// Bubble sort: passes repeat until one makes no swap. Only one element can be out of
			// place, so few passes are needed.
			do
			{
				changed = false;
				for (int i = 0; i < deletedSubItems.Count - 1; i++)
				{
					TransItem i1 = deletedSubItems[i];
					TransItem	i2 = deletedSubItems[i + 1];
					if (i1.ID > i2.ID)
					{ 
						deletedSubItems[i] = i2;
						deletedSubItems[i+1] = i1;
						changed = true;
					}
				}
			} while (changed);
		}

		bool quantityNotChangeable;
		public bool QuantityNotChangeable
		{
			get
			{
				return quantityNotChangeable;
			}
			set
			{
				quantityNotChangeable = value;
			}
		}

		bool priceNotChangeable;
		public bool PriceNotChangeable
		{
			get
			{
				return priceNotChangeable;
			}
			set
			{
				priceNotChangeable = value;
			}
		}

		bool _frozen;
		/// <summary>
		/// SetFrozen sets the flag on this item and then on its descendants through the recursive
		/// GetTransactionItems list; subclasses that override it must keep the propagation.
		/// </summary>
		public bool IsFrozen() { return _frozen; }
		public virtual void SetFrozen(bool value) 
		{
			_frozen = value;

			foreach (TransItem it in GetTransactionItems())
			{
				it.SetFrozen(value);
			}
		}

		/// <summary>
		/// All lists start empty rather than null, so the other members can use them without null
		/// checks. The creation time comes from SystemTimeManager.BiasedDateTimeNow.
		/// </summary>
		protected TransItem()
		{
			creationTimestamp = SystemTimeManager.BiasedDateTimeNow;
			subItems = new List<TransItem>();
			deletedSubItems = new List<TransItem>();
			customFields = new List<NonStandardField>();
			positioning = ItemPositioning.Middle;
			this.dependantItems = new List<long>();
            // here this.entered is set to EnterMode.Manually (==0) by default
        }

		/// <summary>
		/// A non-null timestamp replaces the creation time set by the parameterless constructor;
		/// null keeps that time.
		/// </summary>
		protected TransItem(DateTime? timeStamp) : this()
		{
			if (timeStamp.HasValue)
			{
				this.creationTimestamp = timeStamp.Value;
            }
        }


		/// <summary>
		/// Each field is filled only while it is still zero, so an item that already has IDs keeps
		/// them. AddItemNoCheck still calls the counter in its argument list before this method
		/// decides to ignore the value.
		/// </summary>
		public void Init(int itemID, int tillID, DbOperator dbOperator, int creationTillID)
		{
			if (this.itemID == 0)
			{
				this.itemID = itemID;
			}
			if (this.tillID == 0)
			{
				this.tillID = tillID;
			}
			if (operatorID == 0 && dbOperator != null)
			{
				operatorID = dbOperator.ID;
			}
			if (this.creationTillID == 0) this.creationTillID = creationTillID;
		}
		
		/// <summary>
		/// The base versions of the three description methods return an empty string; subclasses
		/// supply the real text.
		/// </summary>
		public virtual string GetDescription(BLogic bl)
		{
			return "";
		}

		public virtual string GetQuantityDescription(BLogic bl)
		{
			return "";
		}

		public virtual string GetAmountDescription(BLogic bl)
		{
			return "";
		}

		/// <summary>
		/// Gives direct children only; nested items need GetItem or the tree searches.
		/// </summary>
		public TransItem this[int i] => this.subItems[i];

		/// <summary>
		/// The name is uppercased and matched against the sorted list through a probe entry.
		/// BinarySearch with a null comparer uses NonStandardField's default comparison, so the
		/// result depends on the list being sorted by that same comparison. It returns null when
		/// the field is absent, and a null name throws at ToUpper.
		/// </summary>
		public object GetCustomField(string fieldName)
		{
			NonStandardField dummy = new NonStandardField(fieldName.ToUpper(), null);
			int index = customFields.BinarySearch(0, customFields.Count, dummy, null);
			if (index >= 0)
			{
				return customFields[index].Value;
			}
			return null;
		}

		/// <summary>
		/// The null check returns an empty collection; names come out in the list's sorted order.
		/// </summary>
		public StringCollection GetCustomFieldNames()
		{
			StringCollection result = new StringCollection();
            
            if (customFields == null)
				return result;

			foreach (NonStandardField field in customFields)
			{
				result.Add(field.Name);
			}
			return result;
		}

		/// <summary>
		/// An existing field is updated in place. Otherwise a new entry is appended and the whole
		/// list re-sorted, so later binary searches keep working.
		/// </summary>
		public void SetCustomField(string fieldName, object value)
		{
			NonStandardField dummy = new NonStandardField(fieldName.ToUpper(), null);
			int index = customFields.BinarySearch(0, customFields.Count, dummy, null);
			if (index >= 0)
			{
				customFields[index].Value = value;
				return;
			}
			customFields.Add(new NonStandardField(fieldName, value));
			customFields.Sort();
		}

		/// <summary>
		/// An unknown name is ignored.
		/// </summary>
		public void DeleteCustomField(string fieldName)
		{
			NonStandardField dummy = new NonStandardField(fieldName.ToUpper(), null);
			int index = customFields.BinarySearch(0, customFields.Count, dummy, null);
			if (index >= 0)
			{
				customFields.RemoveAt(index);
			}
		}

		/// <summary>
		/// Fields already on this item with the same names are overwritten; the Value objects are
		/// shared with the source item.
		/// </summary>
		public void CopyCustomFields(TransItem sourceItem)
		{
			foreach (string fieldName in sourceItem.GetCustomFieldNames())
			{
				SetCustomField(fieldName, sourceItem.GetCustomField(fieldName));
			}
		}
		
		public int SubItemsCount => this.subItems.Count;
		
		/// <summary>
		/// Counts this item plus all descendants. Example: a root with two children, one of which
		/// has three children, gives 1 + 1 + (1 + 3) = 6.
		/// </summary>
		public int TreeItemsCount
		{
			get
			{
				int count = 1;
				for (int i = 0; i < subItems.Count; i++)
				{
					count += this[i].TreeItemsCount;
				}
				return count;
			}
		}

		/// <summary>
		/// Compares the two halves of the packed ID, without building the long.
		/// </summary>
		public bool Equals(int tillId, int itemId)
		{
			return TillID == tillId && ItemID == itemId;
		}

		/// <summary>
		/// Identity is the till and item ID pair, whatever the subclass. A copy made without
		/// overwriting IDs therefore equals its source, and List lookups such as IndexOf, Remove
		/// and Contains match it.
		/// </summary>
		public override bool Equals(object o)
		{
			TransItem item = o as TransItem;
			if (item == null) return false;
			else
			{
				return TillID == item.TillID && ItemID == item.ItemID;
			}
		}
		
		/// <summary>
		/// Uses the same two fields as Equals, so equal items hash alike. Example: TillID 12 and
		/// ItemID 345 give 1200345, unchanged by the modulo.
		/// </summary>
		public override int GetHashCode()
		{	// 1.000.000.000 > MaxTill > 99.999 && 99.999 > MaxItemID > 1
            return Math.Abs((TillID*100000 + ItemID)%100000000);
		}

		/// <summary>
		/// Replaces only the first direct child equal to item and returns false if no child
		/// matches. It neither searches deeper nor sets item.Owner.
		/// </summary>
		public bool ReplaceItem(BLogic bl, TransItem item)
		{
			return ReplaceItem(bl, item, "", null);
		}
		public bool ReplaceItem(BLogic bl, TransItem item, string destination, StringBuilder log)
		{
			for (int i = 0; i < subItems.Count; i++)
			{
				if (subItems[i].Equals(item))
				{
					subItems[i] = item;
					if (log != null)
					{
						log.AppendFormat("Item {0}, ID {1}, {2} replaced in {3} transaction\n", item.GetType().Name, item.ID, item.GetDescription(bl), destination);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Runs on a MemberwiseClone, which still shares the source item's list objects. The new
		/// lists created here keep the copy from changing the source's children.
		/// </summary>
		void Recreate(BLogic bl, bool overwriteIDs, bool copyDependantItems, SortedList<long, long> idSubstitutions)
		{
			subItems = new List<TransItem>();
			List<TransItem> itemsCopy = deletedSubItems;
			deletedSubItems = new List<TransItem>();

			List<long> newDependantItems = new List<long>();
			if (copyDependantItems)
			{
				newDependantItems.AddRange(dependantItems);
			}
			dependantItems = newDependantItems;

			// With overwriteIDs the copy gets a new item number and the current till, and the
			// old-to-new pair goes into idSubstitutions. The deleted list stays empty and the
			// suspended copy is dropped.
			if (overwriteIDs)
			{
				long oldId = ID;
				itemID = bl.DB.Counters.GetNextTransItemID();
				tillID = bl.DB.Till.ID;
				// If the old ID is already in the map, the latest new ID wins.
				if (idSubstitutions.ContainsKey(oldId))
				{
					idSubstitutions[oldId] = ID;
				}
				else
				{
					idSubstitutions.Add(oldId, ID);
				}
				suspendedCopy = null;
			}
			else
			{
				// With IDs kept, deleted children are deep-copied with their own IDs, so the copy
				// can still report them as deleted.
				foreach (TransItem item in itemsCopy)
				{
					deletedSubItems.Add(item.GetACopy(bl, true, false));
				}
			}
			Selected = false;
		}

		/// <summary>
		/// Shorthand chain: no sub-items and new IDs; then new IDs; then no dependant items; then a
		/// fresh substitution map with substitution at the end.
		/// </summary>
		public TransItem GetACopy(BLogic bl)
		{
			return GetACopy(bl, false, true);
		}
		public TransItem GetACopy(BLogic bl, bool getSubItems)
		{
			return GetACopy(bl, getSubItems, true);
		}
		public TransItem GetACopy(BLogic bl, bool getSubItems, bool overwriteIDs)
		{
            return GetACopy(bl, getSubItems, overwriteIDs, false);
		}
		public TransItem GetACopy(BLogic bl, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
		{
			// Each top-level copy gets its own map, so IDs issued in one copy never leak into
			// another.
			SortedList<long, long> replace = new SortedList<long, long>();
            return GetACopy(bl, getSubItems, overwriteIDs, copyDependantItems, replace, true);
        }
		/// <summary>
		/// A copy with named options (callers name only what they set): copyItemID keeps the IDs,
		/// ignoreForeignPrimKeys leaves out the references to other items, withOwnerData keeps the
		/// owner, articleIdMapping collects the old-to-new IDs for a later substitution,
		/// resetDocumentNumbers clears a copied transaction's numbers, preserveDeleted false drops
		/// the deleted sub-items.
		/// </summary>
		public TransItem GetACopy(BLogic bl, bool getSubItems = true, bool overwriteIDs = true, bool copyDependantItems = true,
			bool resetDocumentNumbers = false, bool ignoreForeignPrimKeys = false, bool withOwnerData = false, bool copyItemID = false,
			SortedList<long, long> articleIdMapping = null, bool createItemIdMap = false, bool preserveDeleted = true)
		{
			// Overload resolution prefers the shorter overloads when no optional argument is left
			// to fill, so this defaulting version binds only when a call passes more arguments or
			// names one. Substitution runs when no caller map is given or createItemIdMap is set;
			// with a caller map alone the map is filled but dependant IDs are left unchanged.
			TransItem item = GetACopy(bl, getSubItems, overwriteIDs && !copyItemID, copyDependantItems && !ignoreForeignPrimKeys,
				articleIdMapping ?? new SortedList<long, long>(), articleIdMapping == null || createItemIdMap);
			// MemberwiseClone copies the Owner link, so unless withOwnerData is set the copy is
			// detached from its source's parent.
			if (!withOwnerData)
			{
				item.Owner = null;
			}
			if (resetDocumentNumbers)
			{
				(item as Transaction)?.ClearDocumentNumbers();
			}
			if (!preserveDeleted)
			{
				// ClearDeletedList empties the deleted lists of the copy and of every sub-item
				// copy.
				item.ClearDeletedList();
			}
			return item;
		}

        /// <summary>
        /// The clone is shallow, so Recreate rebuilds the lists before children are added. Children
        /// are copied with substitution off, and only the top call rewrites dependant IDs, after
        /// the map holds every new ID in the tree. A dependant can point at an item copied later,
        /// so rewriting earlier would miss it.
        /// </summary>
        public virtual TransItem GetACopy(BLogic bl, bool getSubItems, bool overwriteIDs, bool copyDependantItems, SortedList<long, long> idSubstitutions, bool SubstituteDependantItemIds)
        {
			TransItem item = (TransItem)MemberwiseClone();
			item.Recreate(bl, overwriteIDs, copyDependantItems, idSubstitutions);
            

            if (getSubItems)
			{
				for (int i = 0; i < SubItemsCount; i++)
				{
					TransItem subItem = this[i].GetACopy(bl, true, overwriteIDs, copyDependantItems, idSubstitutions, false);
					// AddItemNoCheck sets the copy's owner and inserts after siblings with equal
					// positioning keys, so the children keep their relative order. Init keeps the
					// IDs already on the copy.
					item.AddItemNoCheck(bl, subItem);
				}
			}

			// If the concrete type has a public field named Data whose type has a public GetACopy
			// method, the copy gets the result of calling it with no arguments. Otherwise the copy
			// shares the Data object with the source item.
			FieldInfo memberInfo = GetType().GetField("Data");
			if (memberInfo != null)
			{
				MethodInfo methodInfo = memberInfo.FieldType.GetMethod("GetACopy");
				if (methodInfo != null)
				{
					object source = memberInfo.GetValue(this);
					if (source != null)
					{
						object dest = methodInfo.Invoke(source, new object[] { });
						memberInfo.SetValue(item, dest);
					}
				}
			}


			// site custom fields must be copied alltogether with their possibility of identification
			item.customFields = new List<NonStandardField>();
			// New NonStandardField objects keep the copy from sharing entries with the source
			// item; the Value inside each entry is still the same reference.
			for (int i = 0; i < customFields.Count; i++)
			{
				NonStandardField source = customFields[i];
				NonStandardField dest = new NonStandardField(source.Name, source.Value);
				item.customFields.Add(dest);
			}

			item.customFields.Sort();

            // The suspended baseline is copied without sub-items and with its IDs kept.
            if (suspendedCopy != null)
			{
				item.suspendedCopy = suspendedCopy.GetACopy(bl, false, false);
			}

			// Hook for subclasses to deep-copy their own members; destination is the new copy,
			// which by now already has its sub-items.
			InitMembersOf(bl, item, getSubItems, overwriteIDs, copyDependantItems);

            if (SubstituteDependantItemIds)
            {
                item.SubstituteDependantItemIds(idSubstitutions);
            }
            
			return item;
		}

		/// <summary>
		/// Rewrites matching IDs in place through the whole subtree; an empty map returns at once.
		/// Example: map {A→B} and dependantItems [A, C] give [B, C].
		/// </summary>
		public virtual void SubstituteDependantItemIds(SortedList<long, long> idSubstitutions)
		{
			if (idSubstitutions.Count>0)
			{
				for (int i = 0; i < dependantItems.Count; i++)
				{
					if (idSubstitutions.ContainsKey(dependantItems[i]))
					{
						dependantItems[i] = idSubstitutions[dependantItems[i]];
					}
				}
				for (int j = 0; j < this.SubItemsCount; j++)
				{
					this[j].SubstituteDependantItemIds(idSubstitutions);
				}
			}
		}

		/// <summary>
		/// virtual function to avoid heavy changes
		/// </summary>
		/// <param name="bl"></param>
		/// <param name="destination"></param>
		/// <param name="getSubItems"></param>
		/// <param name="overwriteIDs"></param>
		protected virtual void InitMembersOf(BLogic bl, object destination, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
		{
		}

		public virtual void AddItem(BLogic bl, TransItem item)
		{
			AddItem(bl, item, false);
		}

		public virtual void AddItem(BLogic bl, TransItem item, bool forceRaiseEvent)
		{
			AddItemNoCheck(bl, item);
			// The hooks run when forced, or when bl is non-null and this item or its owner
			// transaction is BLogic's current transaction; building items elsewhere adds them
			// silently.
			if(forceRaiseEvent || ((bl != null) && (bl.IsCurrentTransaction(this) || bl.IsCurrentTransaction(this.OwnerTransaction))))
            {
				bl.PM.AfterAddItem(item);
				bl.SupplementsManager.AfterAddItem(item);
            }
		}
		
		/// <summary>
		/// The new item goes before the first child with a higher Positioning, or with the same
		/// Positioning and a higher SecondaryPositioning. Example: [Top, Middle 2, Middle 5,
		/// Bottom] plus Middle 3 gives index 2, so [Top, Middle 2, Middle 3, Middle 5, Bottom].
		/// </summary>
		public void AddItemNoCheck(BLogic bl, TransItem item)
		{
			item.Owner = this;
			item.Init(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID);

			int index = 0;
			for (; index < subItems.Count; index++)
			{
				if (this[index].Positioning == item.Positioning && this[index].SecondaryPositioning > item.SecondaryPositioning || this[index].Positioning > item.Positioning) break;
			}
			subItems.Insert(index, item);
			// For positionings before Bottom the visibility flag goes on the last child in the
			// list; for Bottom and later it goes on the new item itself.
			if (item.positioning < ItemPositioning.Bottom)
			{
				this[subItems.Count - 1].mustBeVisible = true;
			}
			else
			{
				item.mustBeVisible = true;
			}
		}
		
		/// <summary>
		/// Returns this if its type is or derives from type. Otherwise children are scanned from
		/// last to first. In recursive mode each subtree is checked root first, so a matching child
		/// wins over its own descendants. In non-recursive mode only exact type equality counts,
		/// without subclasses.
		/// </summary>
		public TransItem GetLastItemOf(Type type, bool recursive)
		{
			Type t = GetType();
			if (t == type || t.IsSubclassOf(type)) return this;

			for (int i = subItems.Count - 1; i >= 0; i--)
			{
				if (recursive)
				{
					TransItem item;
					if ((item = this[i].GetLastItemOf(type)) != null) return item;
				}
				else
				{
					if (this[i].GetType() == type)
						return this[i];
				}
			}
			return null;
		}

		public TransItem GetLastItemOf(Type type)
		{
			return GetLastItemOf(type, true);
		}

		public T GetLastItemOf<T>() where T: TransItem
		{
			return (T)GetLastItemOf(typeof(T));
		}

		/// <summary>
		/// Same reverse search by ItemType, always recursive; this item is checked first.
		/// </summary>
		public TransItem GetLastItemOf(ItemTypes type)
		{
			if (ItemType == type) return this;

			for (int i = subItems.Count - 1; i >= 0; i--)
			{
				TransItem retv = this[i].GetLastItemOf(type);
				if (retv != null && retv.ItemType == type) return retv;
			}
			return null;
		}
		
		//e.g. finds in the menu the article that was printed on the kitchenprinter last time
		public TransItem GetFirstItemOf(Type type)
		{
			Type t = GetType();
			if (t == type || t.IsSubclassOf(type)) return this;

			for (int i = 0; i < subItems.Count; i++)
			{
				TransItem item;
				if ((item = this[i].GetFirstItemOf(type)) != null) return item;
			}
			return null;
		}

		public T GetFirstItemOf<T>() where T : TransItem
		{
			return (T)GetFirstItemOf(typeof(T));
		}

		public TransItem GetFirstItemOf(ItemTypes type)
		{
			if (ItemType == type) return this;

			for (int i = 0; i < subItems.Count; i++)
			{
				TransItem retv = this[i].GetFirstItemOf(type);
				if (retv != null && retv.ItemType == type) return retv;
			}
			return null;
		}
		
		/// <summary>
		/// Unlike the first and last searches, this item itself is never included. Subclasses of
		/// type match, and results come parent first, then its descendants.
		/// </summary>
		public ArrayList GetItems(Type type, bool recursive = true)
		{
			ArrayList list = new ArrayList();
			GetItems(this, list, type, recursive);
			return list;
		}
		[Obsolete("ArrayList is deprecated. Better to use GetTransactionItems")]
		public ArrayList GetItems<T>() where T : TransItem
		{
			return GetItems(typeof(T));
		}

		/// <summary>
		/// Direct matches come first, then each child's matches in child order, so the result is
		/// grouped by level rather than in pre-order. Example: children A (with B1 and B2) and C,
		/// all of type T, give [A, C, B1, B2].
		/// </summary>
		public List<T> GetTransactionItems<T>(bool recursive = true, List<TransItem> transactionItems = null) where T : TransItem
        {
			var items = this.subItems.OfType<T>()?.ToList() ?? new List<T>();
			if (recursive)
			{
				items = items.Concat(this.subItems.SelectMany(si =>
					si.GetTransactionItems<T>(recursive, this.subItems)))
					.ToList();           
			}
			return items;
        }

		public List<TransItem> GetTransactionItems(bool recursive = true, List<TransItem> transactionItems = null)
		{
			return GetTransactionItems<TransItem>(recursive, transactionItems);
		}

		/// <summary>
		/// Walks children in order, adding matches before descending, so results come in pre-order.
		/// </summary>
		void GetItems(TransItem item, ArrayList list, Type type, bool recursive)
		{
			for (int i = 0; i < item.SubItemsCount; i++)
			{
				Type t = item[i].GetType();
				if (t == type || t.IsSubclassOf(type))
				{
					list.Add(item[i]);
				}
				if (recursive)
				{
					GetItems(item[i], list, type, true);
				}
			}
		}

		public ArrayList GetItems(ItemTypes type, bool recursive = true)
		{
			ArrayList list = new ArrayList();
			GetItems(this, list, type, recursive);
			return list;
		}

		/// <summary>
		/// Removes from the result every TransArticle whose Data.IsAddition is true, at whatever
		/// depth it was found. The loop runs backwards so RemoveAt does not skip entries.
		/// </summary>
		public ArrayList GetItems(ItemTypes type, bool recursive, bool removeAdditionFirstLevel)
		{
			ArrayList retv = GetItems(type, recursive);
			if (removeAdditionFirstLevel)
			{
				for (int i = retv.Count - 1; i >= 0; i--)
				{
					TransArticle a = retv[i] as TransArticle;
					if (a != null && a.Data.IsAddition)
					{
						retv.RemoveAt(i);
					}
				}
			}
			return retv;
		}

		void GetItems(TransItem item, ArrayList list, ItemTypes type, bool recursive)
		{
			for (int i = 0; i < item.SubItemsCount; i++)
			{
				TransItem subItem = item[i];
				if (subItem.ItemType == type)
				{
					list.Add(subItem);
				}
				if (recursive)
				{
					GetItems(subItem, list, type, true);
				}
			}
		}

		/// <summary>
		/// Starts at the owner, not at this item, and needs an exact type match; returns null when
		/// no ancestor matches.
		/// </summary>
		public TransItem GetOwner(Type type)
		{
			TransItem act = Owner;
			while (act != null && act.GetType() != type)
			{
				act = act.Owner;
			}
			return act;
		}

		/// <summary>
		/// If I'm in a Transaction return this.
		/// Otherwise, if there is an Owner transaction return it.
		/// </summary>
		public Transaction OwnerTransaction => this as Transaction ?? GetOwner(ItemTypes.Transaction) as Transaction;


		
        /// <summary>
        /// Outside Denmark this is always false; there it returns the Training flag of this
        /// transaction or of the owner transaction.
        /// </summary>
        public bool GetHideAmountInPrint(BLogic bl)
        {
            if (bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.DK)
            {
				Transaction transaction = this as Transaction;
				if (transaction == null)
					return OwnerTransaction.Training;
				return transaction.Training;
            }
            return false;
        }
		

		/// <summary>
		/// Same upward walk, matching on ItemType instead of CLR type.
		/// </summary>
		public TransItem GetOwner(ItemTypes type)
		{
			TransItem act = Owner;
			while (act != null && act.ItemType != type)
			{
				act = act.Owner;
			}
			return act;
		}

		/// <summary>
		/// Visits the whole tree in pre-order and returns the last flagged item it meets. Every
		/// flag it passes is cleared, so a second call returns null until something sets a flag
		/// again.
		/// </summary>
		public TransItem GetVisibleItem()
		{
			TransItem i = null;
			if (mustBeVisible)
			{
				i = this;
				mustBeVisible = false;
			}
			TransItem j;
			for (int k = 0; k < this.SubItemsCount; k++)
			{
				j = this[k].GetVisibleItem();
				if (j != null) i = j;
			}
			return i;
		}
		
		/// <summary>
		/// Returns the first selected item in pre-order, this item included.
		/// </summary>
		public TransItem GetSelected()
		{
			if (Selected) return this;
			TransItem item;
			for (int i = 0; i < SubItemsCount; i++)
			{
				if ((item = this[i].GetSelected()) != null) return item;
			}
			return null;
		}
		
		/// <summary>
		/// Follows the last child at each level, returning the deepest last item, or this item when
		/// it has no children.
		/// </summary>
		public TransItem GetLast()
		{
			if (SubItemsCount > 0)
			{
				return this[SubItemsCount - 1].GetLast();
			}
			return this;
		}

		/// <summary>
		/// Checks this deleted list and those of all descendants, matching by till and item IDs.
		/// </summary>
		public bool WasDeleted(TransItem item)
		{
			foreach(TransItem deletedItem in deletedSubItems)
			{
				if (deletedItem.Equals(item))
				{
					return true;
				}
			}

			foreach(TransItem subitem in subItems)
			{
				if (subitem.WasDeleted(item))
				{
					return true;
				}
			}
			return false;
		}

		public void ClearDeletedList()
		{
			deletedSubItems.Clear();
			foreach (TransItem child in subItems)
			{
				child.ClearDeletedList();
			}
		}
		
		/// <summary>
		/// Zero means no item. Other values are split the same way as the ID setter; for example
		/// 12884901895 becomes till 3, item 7.
		/// </summary>
		public TransItem GetItem(long id)
		{
			if (id == 0) return null;
			int tillId = (int)(id >> 32);
			int itemId = (int)(id & 0xffffffff);
			return GetItem(tillId, itemId);
		}

		/// <summary>
		/// GetItem with strong typing;
		/// If there is more than one element derived by T with the same ID (e.g. A TransArticle and a GiftCardData with the same ID because of a merge),
		/// cast can't avoid the right result (You'll properly get a TransArticle when ID is 523).
		/// GetItem permit to filter by class
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="id"></param>
		/// <returns></returns>
		public T GetItem<T>(long id) where T : TransItem
		{
			// Linear search over the grouped GetTransactionItems order; this item itself is not
			// considered.
			foreach (var item in GetTransactionItems<T>())
			{ 
				if (item.ID == id) { return item; }
			}
			return null;
		}

		/// <summary>
		/// Pre-order search that includes this item.
		/// </summary>
		public TransItem GetItem(int tillId, int itemId)
		{
			if (Equals(tillId, itemId))
			{
				return this;
			}
			for (int i = 0; i < SubItemsCount; i++)
			{
				TransItem result = this[i].GetItem(tillId,itemId);
				if (result != null)
				{
					return result;
				}
			}
			return null;
		}
		
		public TransItem GetItem(TransItem item)
		{
			if (item == null)
			{
				return null;
			}
			return GetItem(item.TillID, item.ItemID);
		}

		/// <summary>
		/// Deletes with recording in the deleted list; an unknown ID makes GetItem return null, and
		/// the result is false.
		/// </summary>
		public bool DeleteItem(BLogic bl, int tillId, int itemId)
		{
			return DeleteItem(bl, GetItem(tillId, itemId));	
		}

		/// <summary>
		/// Used by the dependant cascade so the cascade keeps the caller's recording choice.
		/// </summary>
		bool DeleteItem(BLogic bl, long id, bool insertInDeletedItems)
		{
			return DeleteItem(bl, GetItem(id), insertInDeletedItems);
        }

        /// <summary>
        /// A veto on the direct child returns false. Otherwise the search continues into every
        /// child, ignoring their results, so the method returns true even if nothing matched.
        /// </summary>
        public bool DeleteItem(BLogic bl, TransItem item, bool insertInDeletedItems = true)
		{
            if (item == null)
				return false;

			bool ok = true;
			for (int i = 0; i < SubItemsCount; i++)
			{
				if (this[i].Equals(item))
				{
					ok = DeleteItemAt(bl, i, insertInDeletedItems);
					break;
				}
			}
			if (!ok) 
				return false;

			for (int i = 0; i < SubItemsCount; i++)
			{
				this[i].DeleteItem(bl, item, insertInDeletedItems);
			}
			return true;
		}
		
		public bool DeleteItemAt(BLogic bl, int itemIndex, bool insertInDeletedItems)
		{
			TransItem item = this[itemIndex];
            // The veto checks and the supplement cascade run only when bl and its PM are both
            // present; with bl null the item is removed without any hook.
            if (bl?.PM != null)
            {
                if (!bl.PM.BeforeDeleteItem(item))
                    return false;
                // The item counts as a pre-order when its owner transaction has a production
                // center.
                var isTransPreOrder = item.OwnerTransaction?.ProductionCenter != null;
                if (!bl.SupplementsManager.CanDeleteItem(item, isTransPreOrder))
                    return false;
                bl.SupplementsManager.CascadeRemoveOperationToOwnerSupplements(item, isTransPreOrder);
            }
			subItems.RemoveAt(itemIndex);

			// Tables are never kept in the deleted list.
			if (insertInDeletedItems && (item.ItemType != ItemTypes.TransTable))
				AddToDeletedSubItems(item);
			
			// RemoveAt does not clear item.Owner, so TopOwner still reaches the root of the tree
			// the item came from.
			foreach (long itemID in item.DependantItems)
			{
				TransItem dependant = item.TopOwner.GetItem(itemID);
				if (dependant != null)
				{
					// sometimes i have to delete dependant items too
					// i delete a dependant item (prepayment=customer) only if it's the only one dependant by the same top owner
					// if the item has dependencies then i don't delete it
					// occur [199, 81063], [199, 81268] => 289126
					if (dependant.GetType() == typeof(TransPrepayment))
					{
						// A prepayment survives while any other item under the top owner still
						// lists it. Example: two articles both list prepayment P; deleting the
						// first finds the second, so P stays, and deleting the second then deletes
						// P.
						List<TransItem> all = new List<TransItem>();
						foreach (TransItem findDependant in item.TopOwner.GetItems(typeof(TransItem), true))
						{
							if (findDependant.DependantItems.Contains(itemID))
							{
								all.Add(findDependant);
							}
						}
						if (all.Count > 0)
							continue;
					}
					item.TopOwner.DeleteItem(bl, itemID, insertInDeletedItems);
				}
			}

			// Subclass hook, run after the item is out of the list and its dependants are handled.
			item.OnDeleteItem(bl, insertInDeletedItems);
			
			if (SubItemsCount > 0)
			{
				// The flag moves to the child now at the same index, or to the new last child.
				// Example: deleting index 2 of 3 children flags index 1.
				if (itemIndex >= SubItemsCount)
				{
					itemIndex = SubItemsCount -1;
				}
				this[itemIndex].mustBeVisible = true;
			}

			// The after-delete hooks run only when bl is present; the PM one also needs PM.
			if (bl != null) bl.PM?.AfterDeleteItem(item);
			if (bl != null) bl.SupplementsManager.AfterDeleteItem(item);

			return true;
		}
		protected virtual void OnDeleteItem(BLogic bl, bool insertInDeletedItems)
		{
		}
		/// <summary>
		/// Sets the state on this item and every descendant; the selection event is raised only for
		/// items whose state actually changes.
		/// </summary>
		void SetSelection(BLogic bl, bool state)
		{
			bool hadSelectedChanged = Selected;
			Selected = state;
			if (hadSelectedChanged != state)
			{
				bl.CoordinEvent(BLogic.BLogicEvents.ItemSelectionStateChanged, this, state);
			}
			for (int i = 0; i < SubItemsCount; i++)
			{
				this[i].SetSelection(bl, state);
			}
		}

		public void ClearSelection(BLogic bl)
		{
			SetSelection(bl, false);
		}
		public void SelectAllItems(BLogic bl)
		{
			SetSelection(bl, true);
		}
		public void Select(BLogic bl, int tillId, int itemId)
		{
			Select(bl, tillId, itemId, true);
		}
		public void Select(BLogic bl, TransItem item)
		{
			Select(bl, item, true);
		}
		public void Select(BLogic bl, int tillId, int itemId, bool deselectOthers)
		{
			TransItem item = GetItem(tillId, itemId);
			Select(bl, item, deselectOthers);
		}

		/// <summary>
		/// Supplement articles are never selectable.
		/// </summary>
		bool CanSelectTransItem(TransItem transItem)
        {
			var article = transItem as TransArticle;

			// BUG 408121
			if (article?.IsSupplement == true)
				return false;

			return true;
        }

		/// <summary>
		/// new version of Select; now permits to select something at a time
		/// </summary>
		/// <param name="bl"></param>
		/// <param name="item"></param>
		/// <param name="deselectOthers"></param>
		public void Select(BLogic bl, TransItem item, bool deselectOthers)
		{
			// se l'elemento esiste
			if (item != null)
			{
				// Toggles: the item's prior state is read before other items are cleared, then the
				// item and its subtree get the opposite. Example: an already selected item with
				// deselectOthers true leaves nothing selected.
				if (!CanSelectTransItem(item))
					return;
				// salvo lo stato di Slection
				bool tempSel = item.Selected;

				// deseleziono tutti gli altri elementi
				if (deselectOthers)
				{
					SetSelection(bl, false);
                }

				// inverto la selezione dell'elemento per cui ho dato il comando
				item.SetSelection(bl, !tempSel);
			}
			else
			{
				SetSelection(bl, false);
			}
		}
		
		/// <summary>
		/// Swaps the selected item with its previous or next sibling, but only when that sibling
		/// has the same Positioning, so groups stay contiguous. It returns true once the item is
		/// found, even if no swap happened.
		/// </summary>
		public bool Scroll(BLogic bl, bool scrollUp)
		{
			TransItem selected = GetSelected();
			if (selected != null)
			{
				if (selected.OwnerTransaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
				{
					// in this case no scrolling operation can take place :
					// it's a partial storno, and items in original transaction can't be selected nor changed
					selected.SetSelection(bl, false);
					return false;
				}

				TransItem owner = selected.Owner;
				if (owner == null)
					return false;
				for (int i = 0; i < owner.SubItemsCount; i++)
				{
					// Reference comparison: the exact selected object is located, not just an
					// equal ID.
					if (owner[i] == selected)
					{
						selected.mustBeVisible = true;
						if (scrollUp)
						{
							if (i > 0 && owner[i - 1].Positioning == owner[i].Positioning)
							{
								owner.subItems[i] = owner[i - 1];
								owner.subItems[i - 1] = selected;
							}
						}
						else
						{
							if (i < owner.SubItemsCount - 1 && owner[i + 1].Positioning == owner[i].Positioning)
							{
								owner.subItems[i] = owner[i + 1];
								owner.subItems[i + 1] = selected;
							}
						}
						return true;
					}
				}
			}
			return false;
		}
		

		/// <summary>
		/// Restores the owner links that serialization does not keep, for children and for deleted
		/// children. Deleted children never get a suspended copy, and children take theirs before
		/// the parent does.
		/// </summary>
		protected virtual void AfterDeserialization(BLogic bl, TransItem owner, bool makeSuspendedCopy)
		{
			this.Owner = owner;
			for (int i = 0; i < this.SubItemsCount; i++)
			{
				this[i].AfterDeserialization(bl, this, makeSuspendedCopy);
			}
			for (int i = 0; i < this.DeletedSubItems.Count; i++)
			{
				deletedSubItems[i].AfterDeserialization(bl, this, false);
			}
			if (makeSuspendedCopy)
			{
				GenerateSuspendedCopy();
			}
		}

		/// <summary>
		/// The clone is shallow: reference fields such as the sub-item and custom-field lists are
		/// the same objects in both. SetModifiedTimestamp therefore sees changes to value fields
		/// and replaced references, but not edits inside those lists.
		/// </summary>
		public void GenerateSuspendedCopy()
		{
			this.suspendedCopy = (TransItem)this.MemberwiseClone();
        }

		public void ClearSuspendedCopy()
		{
			this.suspendedCopy = null;
		}

		public virtual void AfterDeserialization(BLogic bl, bool makeSuspendedCopy)
		{
			AfterDeserialization(bl, null, makeSuspendedCopy);
		}

		/// <summary>
		/// Restores the item and its sub-items under the given owner, without a suspended copy.
		/// </summary>
		public void AfterDeserialization(BLogic bl, TransItem owner)
		{
			AfterDeserialization(bl, owner, false);
		}
		
		/// <summary>
		/// Takes the source's timestamp and sequence only when the source is strictly newer.
		/// </summary>
		public void SetModified(TransItem source)
		{
			if (source.modificationTimestamp > modificationTimestamp)
			{
				modificationTimestamp = source.modificationTimestamp;
				modificationSequence = source.modificationSequence;
			}
		}

		/// <summary>
		/// Without a baseline the item counts as modified. Otherwise every serialized field is
		/// compared with the suspended copy until one differs. The children are always visited,
		/// because |= does not short-circuit, and the result is true if any node in the subtree
		/// changed.
		/// </summary>
		public bool SetModifiedTimestamp()
		{
			bool modified;
			
			if (suspendedCopy==null)
            {
				modified = true;
			}
			else
			{
				// compare: suspenedCopy must have been set; if there are differences, update modificationTimestamp and modificationSequence
				modified = false;
				
				Type t = GetType(); // exactly the type of current object
				do
                {
					// GetFields on one type omits private fields declared on its base types, so
					// the loop climbs BaseType to reach them.
					foreach (FieldInfo fi in t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
					{
						// fi=TransItem.suspendedCopy will never be serialized, since IsNotSerialized==true
						// fi=localdbclassbase.globalZipBuffer will never be serialized, since IsNotSerialized==true
						if (!fi.IsNotSerialized)
						{
							if (fi.Name != "suspendedCopy")
							{
								object my = fi.GetValue(this);
								object suspended = fi.GetValue(suspendedCopy);

								// Two nulls count as equal; one null against a value is a change.
								if (my != null || suspended != null)
								{
									if (my == null || suspended == null)
									{
										modified = true;
									}
									else if (!my.Equals(suspended))
									{
                                        modified = true;
									}
								}
							}
							// The break leaves the field loop, and the do-while condition then
							// stops the climb.
							if (modified) break;
						}
					}
					t = t.BaseType;
				} while (!modified && t!=typeof(object));
			}
			
			if (modified)
			{
				modificationTimestamp = System.DateTime.Now;
				modificationSequence++;
			}
			for (int i = 0; i < this.SubItemsCount; i++)
			{
				modified |= this[i].SetModifiedTimestamp();
            }
			return modified;
		}


		
		/// <summary>
		/// Each entry goes through AddToDeletedSubItems, so source entries replace those with the
		/// same ID and the list stays sorted.
		/// </summary>
		public void MergeDeletedSubItems(TransItem source)
		{
			foreach (TransItem item in source.DeletedSubItems)
			{
				if (item != null)
				{
					AddToDeletedSubItems(item);
				}
			}
		}

		/// <summary>
		/// Matches on ID and ItemType together and reports the first index.
		/// </summary>
		bool IsPresentInItemsList(List<TransItem> itemsList, TransItem item, out int itemIndex)
		{
			itemIndex = -1;
			for (int i = 0; i < itemsList.Count; i++)
			{
				TransItem listItem = itemsList[i];
				if (listItem != null && (listItem.ID == item.ID) && listItem.ItemType == item.ItemType)
				{
					itemIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Bug 311218: must restore previous items ordering taken from source even after applying a filter;
		/// !! Must not apply to Supplement folders (I move only articles inside menus);
		/// !! Warning: the ordering needs to be refreshed according to filtered articles, otherway empty spaces
		/// in the layout may apprear when selecting a filter.
		/// </summary>
		/// <param name="source">Source ordering</param>
		public void OrderSubItemsFromSource(TransItem source)
		{
			// For each Middle child of the source that also exists here, the next source child
			// that exists here is moved directly behind it. Example: source [A, B, C], here [C, A,
			// B]: at A, B already follows; at B, C is moved behind B, giving [A, B, C]; at C
			// nothing follows.
			for (int i = 0; i < source.subItems.Count; i++)
			{
				TransItem sourceItem = source.subItems[i];
				int itemIndex;
				if (sourceItem.Positioning == ItemPositioning.Middle && IsPresentInItemsList(subItems, sourceItem, out itemIndex))
				{
					// 1) Find nearest rightmost item that also belongs to the target list
					TransItem next = null;
					TransItem item = subItems[itemIndex]; // Item to move
					int indexOfnext = -1;
					if (i < (source.subItems.Count - 1))
					{
						for (int k = i + 1; k < source.subItems.Count; k++)
						{
							next = source.subItems[k];
							if (next != null && IsPresentInItemsList(subItems, next, out indexOfnext))
							{
								break;
							}
							next = null;
						}
					}

					//We're at the end of layout level, no shall we move to the last position BEFORE bottom articles
					if (next == null)
					{
						// Without a later match the item goes behind the last Middle child.
						// Example: [A, X, Y] with X Middle and Y Bottom: the scan stops at X, and
						// A moves behind it, giving [X, A, Y].
						if (subItems.IndexOf(item) < (subItems.Count - 1))
						{

							int lastItemIndex = subItems.Count - 1;

							//Find index for last middle article
							while (lastItemIndex >= 0 && (lastItemIndex > itemIndex &&
								subItems[lastItemIndex].Positioning != ItemPositioning.Middle))
							{
								lastItemIndex--;
							}

							if (lastItemIndex > itemIndex)
							{
								TransItem lastItem = subItems[lastItemIndex];

								//Remove and insert after lastItem
								subItems.Remove(item);
								subItems.Insert(subItems.IndexOf(lastItem) + 1, item); //insert one after
							}
						}
					}
					else
					{
						TransItem realNext = subItems[indexOfnext];
						if (subItems.IndexOf(realNext) != (itemIndex + 1)) //Not there already
						{
							// 2) Remove the next item and insert it right after the item
							subItems.Remove(realNext);
							subItems.Insert(subItems.IndexOf(item) + 1, realNext); //insert one after
						}
					}
				}
			}

			// Recursively process subItems
			for (int i = 0; i < source.subItems.Count; i++)
			{
				// Recursion runs after this level is reordered, so each lookup finds the child at
				// its current position.
				TransItem sourceItem = source.subItems[i];
				int itemIndex;
				if (sourceItem.Positioning == ItemPositioning.Middle && IsPresentInItemsList(subItems, sourceItem, out itemIndex))
				{
					subItems[itemIndex].OrderSubItemsFromSource(sourceItem);
				}
			}
		}


		/// <summary>
		/// The hook runs for this item before its children change sign.
		/// </summary>
		public virtual void ChangeSign(BLogic bl)
		{
            bl.PM.AfterChangeItemSign(this);
			foreach (TransItem item in subItems)
			{
				item.ChangeSign(bl);
			}
		}

		/// <summary>
		/// The base only passes the call down; subclasses do the real preparation.
		/// </summary>
		public virtual void PrepareForPartialStorno(BLogic bl)
		{
			foreach (TransItem item in subItems)
			{
				item.PrepareForPartialStorno(bl);
			}
		}
		
		/// <summary>
		/// Unlike AddItemNoCheck this neither initializes IDs nor follows positioning. An index
		/// outside 0..Count is logged, and the item is appended at the end.
		/// </summary>
		public void InsertItem(BLogic bl, int index, TransItem item)
		{
			if (item.Owner != this)
			{
				item.Owner = this;
			}

            if (index >= 0 && subItems.Count >= index)
            {
                subItems.Insert(index, item);
            }
            else
            {
                Trace.Log($"Warning: Could not insert at index {index}; item '{item.GetDescription(bl)}' will be appended as last, in position {subItems.Count-1}");
                subItems.Add(item);
            }
		}
		
		/// <summary>
		/// List.Remove matches by till and item IDs and takes the first equal child. Nothing is
		/// recorded, no hook runs and item.Owner is left as it was.
		/// </summary>
		public void RemoveItem(TransItem item)
		{
			subItems.Remove(item);
		}
		
		/// <summary>
		/// An article adds its discounted price unless it is deleted or excluded, yet its children
		/// are still summed. A deleted or excluded menu drops its whole subtree. Other types
		/// contribute only through their children. Example: a menu holding articles at 3.50 and
		/// 2.00 gives 5.50, or 0 when excluded.
		/// </summary>
		public decimal CalculateItemTotal(BLogic bl)
		{
			decimal total = 0;            
            bool skipSubItems = false;

			switch (ItemType)
			{
				case (ItemTypes.TransArticle):
					TransArticle ta = (TransArticle)this;
					if (!ta.Deleted && !ta.Excluded)
					{
						total += ta.GetTotalDiscountedPrice(bl);
					}
					break;

				case (ItemTypes.TransMenu):
                    TransMenu tm = (TransMenu)this;
					if (tm.Deleted || tm.Excluded)
					{
						skipSubItems = true;
					}
					break;
                case (ItemTypes.TransServiceSupplement):
                    TransServiceSupplement ItemSupplement = (TransServiceSupplement)this;
                    total += ItemSupplement.ServiceAmount;
                    break;

                case (ItemTypes.TransPrepayment):
					{
						var thisOwnerT = this.OwnerTransaction;
						// A prepayment's children are left out only when the owner transaction has
						// a customer, the special rules are on, the card type is Prepayment and
						// the prepay mode is OnlyCash.
						if (thisOwnerT?.Customer != null && bl.PPM.UsePrepayCountrySpecialRules)
						{
							if (thisOwnerT.Customer.CardType == DbCustomer.Types.Prepayment
								|| thisOwnerT.Customer.CardType == DbCustomer.Types.Prepayment
								|| thisOwnerT.Customer.CardType == DbCustomer.Types.Prepayment)
							{
								if (thisOwnerT.Customer.PrepayMode == PrepayMode.OnlyCash)
								{
									skipSubItems = true;
								}
							}
						}                                
					}
					break;
            }


            if (!skipSubItems)
            {
                foreach (TransItem item in subItems)
                {
                    total += item.CalculateItemTotal(bl);
                }
            }

			return total;
		}

		public virtual void SerializeToDB(BLogic bl, XmlStringWriter writer)
		{
			// The item is written first, then each child in order, giving a pre-order sequence;
			// SerializeToPrinter follows the same order.
			bl.PM.SerializeToDbTransItemOutOfElement(writer, this);
			for (int i = 0; i < this.SubItemsCount; i++)
			{
				this[i].SerializeToDB(bl, writer);
			}
		}

		public virtual void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
		{
			bl.PM.SerializeToPrinterTransItemOutOfElement(writer, this);
			for (int i = 0; i < this.SubItemsCount; i++)
			{
				this[i].SerializeToPrinter(bl, writer);
			}
		}

		/// <summary>
		/// Add description and translations into translation files
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="data">LocalDbClassBase containing translations</param>
		/// <param name="defaultText">Default text to be translate</param>
		/// <param name="concatAtBeginning">String used to translate, text + concatAtBeginning</param>
		/// <param name="elementName">Name of Element (ex.: description, description-translations)</param>
		public void WriteFieldAndTranslations(XmlStringWriter writer, LocalDBClassBase data, string defaultText, string concatAtBeginning, string elementName="description", string fieldName = "description")
		{
			// Writes the default text element, then a wrapper such as description-translations
			// holding one translation element per entry whose field name matches
			// case-insensitively. The wrapper is written even when Translations is null.
			writer.WriteElement(elementName, Translation.Trl.TC(concatAtBeginning) + defaultText);
			writer.WriteStartElement(elementName + "-translations");
			if (data.Translations != null)
			{
				foreach (DbLanItem translation in data.Translations)
				{
					if (string.Compare(translation.FieldName, fieldName, StringComparison.OrdinalIgnoreCase) == 0)
					{
						string languageCode = Translation.Trl.HashToLanguageCode(translation.LanguageID);
						writer.WriteStartElement("translation");
						writer.WriteAttribute("lang", languageCode);
						writer.WriteString(Translation.Trl.TL(concatAtBeginning, languageCode) + translation.Description);
						writer.WriteEndElement();
					}
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// The amount printed in place of a hidden one.
		/// </summary>
		protected decimal zeroAmount => decimal.Zero;

		int preprintCount;
		public virtual int PreprintCount
		{
			get
			{
				return preprintCount;
			}
		}

		public virtual void SetPreprintCount(BLogic bl, int value)
		{
			// The same count is written to this item and to every descendant.
			preprintCount = value;
			foreach (TransItem item in subItems)
			{
				item.SetPreprintCount(bl, value);
			}
		}

		string seatNumber;
		public virtual string SeatNumber
		{
			get
			{
				// A seat is reported only for items at the top or directly under a Transaction,
				// and only for manual entries; for example, an article inside a menu always
				// reports an empty string.
				if (Owner == null || Owner is Transaction)
				{
					if (Entered == EnterMode.Manually)
					{
						return (seatNumber ?? "");
					}
				}
				return "";
			}
			set
			{
				// Non-manual items store an empty string, so a seat set before Entered changes
				// from Manually is lost.
				if (Entered == EnterMode.Manually)
				{ 
					seatNumber = value;
				}
				else
				{ 
					seatNumber = "";
				}
			}
		}
		///////
		// Useful for debug log when Description and Quantity description, and price are required 
		///////
		public string ToString(BLogic bl)
        {
			// Produces the item type, the quoted description and the amount description, separated
			// by spaces.
			return String.Format("{0} '{1}' {2}", ItemType, GetDescription(bl), GetAmountDescription(bl));
		}



		#region IJoinable
		/// <summary>
		/// Returns true if the object can be joined w/ another one. Must have a test for compliance. I.e. if true, then
		/// at least one IsJoinCompliant test can succeed
		/// </summary>
		public virtual bool IsJoinable => false;
        /// <summary>
        /// Checks whether 'this' is joinable with another transItem (e.g. articles)
        /// </summary>
		public virtual TransItemCompliance IsJoinCompliant(BLogic bl, TransItem other) => TransItemCompliance.NotComparableItems;
        /// <summary>
        /// Mostly implemented as Equals(), but just logically. Some higher types may be
		/// "logically equal", and overload this method, besides Equals()
        /// </summary>
		public virtual bool IsLogicallyEqual(BLogic bl, TransItem other)=> base.Equals(other);
        #endregion

        #region Forced price level ID
        /// <summary>
        /// Returns the Forced Pricelevel ID for my item (default, 0)
        /// </summary>
        // Potentially this is a general property of all items. However, only articles,
        // menus and menuitems support this attribute for now. Menu items inherit it from their
        // menu. The items themselves know nothing about their menus, so I pass it from outside
        // with a call from ArticleSelectionBL.GetItemToBeAdded.
        public int GetForcedPricelevelId(TransItem myItem)
		{
			// Reads the price level from myItem and ignores this item. A menu item takes its
			// menu's value, other types give 0, and a menu item without a menu also gives 0.
			int pricelevelId = 0;
			if (myItem != null)
			{
				switch (myItem.ItemType)
				{
					case TransItem.ItemTypes.TransArticle: pricelevelId = ((TransArticle)myItem).ForcedPricelevelID; break;
					case TransItem.ItemTypes.TransMenuItem: pricelevelId = ((TransMenuItem)myItem).OwnerMenu?.ForcedPricelevelID ?? 0; break;
					case TransItem.ItemTypes.TransMenu: pricelevelId = ((TransMenu)myItem).ForcedPricelevelID; break;
				}
			}
			return pricelevelId;
		}
        #endregion

        #region Print-join
        // Default printjoin behavior, which is meaningful on articles and menus.
        // Note that IsPrintJoinable MUST be reflexive, i.e. IsPrintJoinable(A, B) == IsPrintJoinable(B, A), but this can't be assured
        // neither via abstraction nor via multiple inheritance. Just remember it!

        public virtual void JoinSubItemsForPrint(BLogic bl, TransItem otherItem = null)
        {
            // By default only the PM custom join runs; subclasses override to join their own
            // children.
            bl.PM.PerformCustomJoinSubitemsForPrint(this, otherItem);
        }

        public virtual bool IsPrintJoinable(BLogic bl, TransItem otherItem)
		{
			// A null answer from the hook counts as not joinable.
			var hasCustomJoin = bl.PM.BeforeIsPrintJoinable(this, otherItem);
			return hasCustomJoin ?? false;
        }

		public virtual void JoinForPrint(BLogic bl, TransItem otherItem)
		{
			// When the hook reports no join, NotJoinableException is thrown, so callers should
			// check IsPrintJoinable first.
			var hasCustomJoin = bl.PM.PerformCustomJoinForPrint(this, otherItem);
			if (!hasCustomJoin)
			throw new NotJoinableException(bl, this, otherItem);
        }

		/// <summary>
		/// Collects only direct children of type T from A and B; with at least two, the first one's
		/// owner joins the whole list.
		/// </summary>
		protected static void JoinSubItemsForPrint<T>(BLogic bl, TransItem A, TransItem B = null) where T : TransItem
		{
			List<T> joinableItems = new List<T>();

			if (A != null)
			{
				joinableItems.AddRange(A.GetTransactionItems<T>(false));
			}
			if (B != null)
			{
				joinableItems.AddRange(B.GetTransactionItems<T>(false));
			}

			if (joinableItems.Count > 1)
			{
				joinableItems[0].Owner.JoinForPrint(bl, joinableItems);
			}
		}

		/// <summary>
		/// Join lista di TransItems tutti insieme; ho bisogno che siano tutti dello stesso tipo (T)
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="bl"></param>
		/// <param name="items"></param>
		protected void JoinForPrint<T>(BLogic bl, List<T> items) where T : TransItem
		{
			// items is changed while looping: joined items leave both their owner and this list.
			// Later passes of i therefore see only survivors. Example: three joinable counted
			// addition articles with quantities 1, 2 and 1 leave the first with 4.
			for (int i = 0; i < items.Count; i++)
			{
				var ii = items[i];
				var it2d = new HashSet<T>();

				// calcolo la quantita totale
				decimal quantity = ii is TransArticle
					&& (ii as TransArticle).GetIsCountedArticle(bl)
					? (ii as TransArticle).GetQuantity(bl) : decimal.One;


				for (int j = i + 1; j < items.Count; j++)
				{
					var pj = items[j];

					// Reference check, so the same object listed twice is not joined with itself.
					if (pj == ii) continue;
					if (ii.IsPrintJoinable(bl, pj))
					{
						ii.JoinForPrint(bl, pj);
						quantity += pj is TransArticle ? (pj as TransArticle).GetQuantity(bl) : decimal.One;
						pj.Owner?.RemoveItem(pj);
						it2d.Add(pj);
					}
				}

				// cambio la quantita totale
				if (ii is TransArticle
					&& (ii as TransArticle).IsAddition
					&& (ii as TransArticle).GetIsCountedArticle(bl))
				{
					(ii as TransArticle).SetQuantity(bl, quantity);
				}

				// Removal waits until the scan ends so the j indices stay valid during it; the
				// HashSet removes each item only once.
				foreach (var it in it2d)
				{
					items.Remove(it);
				}
				// A survivor from another transaction is added to this item's owner transaction
				// with AddItemNoCheck, which sets its owner to that transaction.
				if(ii.OwnerTransaction != this.OwnerTransaction)
                {
					// Fix ToS#265838: I joined two TransItem with different OwnerTansaction. For example, two articles, whose parents are two menus,
					// having each one a distinct OwnerTransaction. This wrecks the print logic, which instead assumes that all children items must belong
					// to the same parent transaction. I need to bring back the joined items into the parent. However, they may or may not be transAtricles.
					Trace.Log($"I'm forcing the join of item {ii.GetDescription(bl)}, which has no matching item in OwnerTransaction: I bring it to OwnerTransaction, copying it as it is");
					this.OwnerTransaction.AddItemNoCheck(bl, ii);
                }
			}
		}

		// Sees if both items (or itemlists) are equal-in-size, equal-in-type, and have at least an equal matching item (to be compared with IsPrintJoinable).
		// It is a reflexive relation, i.e. AreCompletelyPrintJoinable(bl, a, b) == AreCompletelyPrintJoinable(bl, b, a), but this can't be assured
		// by inheritance nor by abstraction nor by multiple inheritance
		protected bool IsBasicallyPrintJoinable(BLogic bl, TransItem other)
		{
			// Sale items defer the first test to their own ITransSaleItem check; other items need
			// a non-null partner with the same ItemType. All then require equal edit locks, entry
			// mode, amount hiding, positioning keys and seat.
			return
				((this is ITransSaleItem)
				? ((ITransSaleItem)this).IsPrintJoinable(other as ITransSaleItem, bl)
				: (other != null && this.itemType == other.itemType))
				&& this.QuantityNotChangeable == other.QuantityNotChangeable && this.PriceNotChangeable == other.PriceNotChangeable
				&& this.Entered == other.Entered && this.GetHideAmountInPrint(bl) == other.GetHideAmountInPrint(bl)
				&& this.Positioning == other.Positioning && this.SecondaryPositioning == other.SecondaryPositioning
				&& this.SeatNumber == other.SeatNumber;
		}

		protected bool AreCommentsPrintJoinable(BLogic bl, TransItem otherItem)
		{
			// Both sides' printable direct comments must pair up under AreCompletelyPrintJoinable.
			return AreCompletelyPrintJoinable(bl, this.PrintableComments, otherItem.PrintableComments);
		}

		/// <summary>
		/// At the moment only for articles: I assume no Articles are inside other Articles.
		/// </summary>
		/// <param name="bl"></param>
		/// <param name="otherItem"></param>
		/// <returns></returns>
		protected virtual bool AreSubArticlesPrintJoinable(BLogic bl, TransItem otherItem)
		{
			// Only direct article children are compared.
			var a = GetTransactionItems<TransArticle>(false);
			var b = otherItem?.GetTransactionItems<TransArticle>(false);
			return AreCompletelyPrintJoinable(bl, a, b);
		}

		protected bool ArePromotionsPrintJoinable(TransItem otherItem)
		{
			// Any direct promotion on either side blocks the join.
			if (this.GetTransactionItems<TransPromotion>(false).Any()) return false;
			if (otherItem.GetTransactionItems<TransPromotion>(false).Any()) return false;
			return true;
		}

		protected bool AreCompletelyPrintJoinable(BLogic bl, IEnumerable<TransItem> listA, IEnumerable<TransItem> listB)
        {
			// Both lists must be present and equal in size, and each element needs some joinable
			// partner on the other side, tested in both directions. One element may serve as the
			// partner of several, and two empty lists pass.
			return
				listA != null && listB != null
				&& listA.Count() == listB.Count()
				&& listA.All(a => listB.FirstOrDefault(b => b.IsPrintJoinable(bl, a)) != null)
				&& listB.All(b => listA.FirstOrDefault(a => a.IsPrintJoinable(bl, b)) != null);
        }

		public IEnumerable<TransArticleComment> PrintableComments
		{
			get
			{
				// Where is deferred, so each enumeration re-reads the children, and callers such
				// as Count and All enumerate it more than once.
				return this.GetTransactionItems<TransArticleComment>(false).Where(myComment => myComment.Data.PrintComment);
			}
		}
        #endregion
    }
}
