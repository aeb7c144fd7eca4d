/*
 * Represents a promotion applied within a transaction's item tree, holding its amounts, activation
 * data and the vouchers it issues. It exposes all of this through explicit Promotion.Interop
 * interface members, which cast the caller's source object to BLogic. Vouchers are registered with
 * AddVoucherPromotion under a promotion id plus counter key. CreateVoucherInformation then fills
 * in their barcodes and validity dates, and for non-GS1 variable barcodes it also adds coupon
 * entries. SerializeToDB writes the promotion row and those coupons, while SerializeToPrinter
 * writes the receipt element followed by each voucher and each stored promotion text. GS1 voucher
 * serials carry a CRC32-based check that TryParseVoucherPromotionBarcode verifies when such a
 * barcode is read back.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using System.Linq;
using QUAVORIX.Translation;
using QUAVORIX.Compression.Checksums;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
  /// <summary>
  /// A TransItem whose monetary and activation fields are public and are mirrored one-to-one by the
  /// IPromotion properties, so writes through either path change the same storage.
  /// </summary>
  [Serializable]
  public class TransPromotion : TransItem, Promotion.Interop.IPromotion
  {
    /// <summary>
    /// The promotion master record. GetDescription, both serializers and CreateVoucherInformation
    /// read it without a prior null check, so it is expected to be set; the six-argument
    /// constructor assigns it.
    /// </summary>
    public DbPromotion Data;
    /// <summary>
    /// Vouchers this promotion issues, keyed by promotion id plus a per-id counter. The converter
    /// attribute lets older stored forms be read into this shape. VoucherPromotionKey does not
    /// override equality, so indexing only finds entries when given the key instances the
    /// dictionary already holds, which is how the loops here use it.
    /// </summary>
    [FieldOldTypeConverter(typeof(VoucherPromotionOldTypeConverter))]
    private Dictionary<VoucherPromotionKey, VoucherPromotionData> voucherPromotions;
    /// <summary>
    /// Free texts added through AddPromotionText. Each non-empty text is printed as its own
    /// promotion-text element, split into lines.
    /// </summary>
    private readonly List<string> promotionTexts;
    /// <summary>
    /// The five decimal amounts starting here are negated together by ChangeSign and
    /// PrepareForPartialStorno. A new amount field would have to be added to both methods to keep
    /// signs consistent.
    /// </summary>
    public decimal Amount;
    public decimal Discount;
    /// <summary>
    /// Not negated with the amounts. A value of 1 prints as an empty quantity description.
    /// </summary>
    public int Quantity;
    public decimal PromotedItemsAmount;
    public decimal OfferedAmount;
    public decimal AutomaticAmount;
    public string LegendChar;
    public string ActivationBarcode;
    public DbPromotionBarcode ActivationBarcodeRecord;
    public string ActivationVariableBarcode;
    /// <summary>
    /// Zero means no supervisor, and SerializeToDB then omits supervisor_id. OperatorID uses zero
    /// the same way, and Timestamp uses default(DateTime).
    /// </summary>
    public int SupervisorId;
    public DateTime Timestamp;
    /// <summary>
    /// Only DiscountPercent entries are printed, as simple-action-discount-percent. Null means
    /// there are no simple actions.
    /// </summary>
    public List<DbPromotionSimpleAction> SimpleActions;

    /// <summary>
    /// Ids of the items this promotion covers. PromotedItems returns this list by reference, so
    /// callers fill it directly.
    /// </summary>
    private List<long> _promotedItems = new List<long>();
    /// <summary>
    /// Coupons created by CreateVoucherInformation for non-GS1 variable barcodes. SerializeToDB
    /// writes them to the coupon white list, and GetCouponsVariablePromotions hands out this same
    /// list.
    /// </summary>
    private List<VariableBarcodeCouponData> couponVariablePromotionXmlForDbSerialization = new List<VariableBarcodeCouponData>();
    /// <summary>
    /// One generator shared by all instances for GS1 voucher serials. Being static, it is not part
    /// of the serialized item state.
    /// </summary>
    private static readonly RandomNumberGenerator variableBarcodesRandomGenerator = RandomNumberGenerator.Create();

    #region TransItem Overrides

    #region Promotion.Interop.Interfaces.IItem Members

    /// <summary>
    /// The explicit IItem members only adapt types: enums become ints and back, and each object
    /// source parameter is cast to BLogic. Passing any other type throws InvalidCastException.
    /// </summary>
    long Promotion.Interop.IItem.ID
    {
      get { return this.ID; }
    }

    string Promotion.Interop.IItem.GetDescription(object source)
    {
      return this.GetDescription((BLogic)source);
    }

    int Promotion.Interop.IItem.ItemType
    {
      get { return (int)this.ItemType; }
    }

    /// <summary>
    /// The setter casts the int straight to EnterMode with no range check, so any int is accepted.
    /// </summary>
    int Promotion.Interop.IItem.Entered
    {
      get { return (int)this.Entered; }
      set { this.Entered = (TransItem.EnterMode)value; }
    }

    int Promotion.Interop.IItem.Positioning
    {
      get { return (int)this.Positioning; }
    }

    /// <summary>
    /// The setter requires a TransItem; any other IItem implementation fails the cast.
    /// </summary>
    Promotion.Interop.IItem Promotion.Interop.IItem.Owner
    {
      get { return this.Owner; }
      set { this.Owner = (TransItem)value; }
    }

    string Promotion.Interop.IItem.SeatNumber
    {
      get { return this.SeatNumber; }
      set { this.SeatNumber = value; }
    }

    Promotion.Interop.ITransaction Promotion.Interop.IItem.OwnerTransaction
    {
      get { return this.OwnerTransaction; }
    }

    int Promotion.Interop.IItem.SubItemsCount
    {
      get { return this.SubItemsCount; }
    }

    string Promotion.Interop.IItem.GetQuantityDescription(object source)
    {
      return this.GetQuantityDescription((BLogic)source);
    }

    #endregion

    #region Promotion.Interop.IPromotion Members

    DbPromotion Promotion.Interop.IPromotion.Data
    {
      get { return Data; }
    }

    decimal Promotion.Interop.IPromotion.Amount
    {
      get { return Amount; }
      set { Amount = value; }
    }

    int Promotion.Interop.IPromotion.Quantity
    {
      get { return Quantity; }
      set { Quantity = value; }
    }

    decimal Promotion.Interop.IPromotion.Discount
    {
      get { return Discount; }
      set { Discount = value; }
    }

    decimal Promotion.Interop.IPromotion.PromotedItemsAmount
    {
      get { return PromotedItemsAmount; }
      set { PromotedItemsAmount = value; }
    }

    decimal Promotion.Interop.IPromotion.OfferedAmount
    {
      get { return OfferedAmount; }
      set { OfferedAmount = value; }
    }

    decimal Promotion.Interop.IPromotion.AutomaticAmount
    {
      get { return AutomaticAmount; }
      set { AutomaticAmount = value; }
    }

    string Promotion.Interop.IPromotion.ActivationBarcode
    {
      get { return ActivationBarcode; }
      set { ActivationBarcode = value; }
    }

    string Promotion.Interop.IPromotion.ActivationVariableBarcode
    {
      get { return ActivationVariableBarcode; }
      set { ActivationVariableBarcode = value; }
    }

    DbPromotionBarcode Promotion.Interop.IPromotion.ActivationBarcodeRecord
    {
      get { return ActivationBarcodeRecord; }
      set { ActivationBarcodeRecord = value; }
    }

    int Promotion.Interop.IPromotion.OperatorID
    {
      get { return OperatorID; }
      set { OperatorID = value; }
    }

    int Promotion.Interop.IPromotion.SupervisorID
    {
      get { return SupervisorId; }
      set { SupervisorId = value; }
    }

    DateTime Promotion.Interop.IPromotion.Timestamp
    {
      get { return Timestamp; }
      set { Timestamp = value; }
    }

    /// <summary>
    /// Returns the live list, so changes made through the interface affect this promotion.
    /// </summary>
    List<long> Promotion.Interop.IPromotion.PromotedItems
    {
      get { return this.PromotedItems; }
    }

    string Promotion.Interop.IPromotion.LegendChar
    {
      get { return LegendChar; }
      set { LegendChar = value; }
    }

    List<DbPromotionSimpleAction> Promotion.Interop.IPromotion.SimpleActions
    {
      get { return SimpleActions; }
      set { SimpleActions = value; }
    }

    #region items

    /// <summary>
    /// Unlike the typed getters below, this flattens the whole subtree of TransItems regardless of
    /// their type.
    /// </summary>
    List<Promotion.Interop.IItem> Promotion.Interop.IItem.GetItems()
    {
      return this.GetTransactionItems<TransItem>(recursive: true).Cast<Promotion.Interop.IItem>().ToList();
    }

    /// <summary>
    /// Each typed getter filters by item type and then casts. The cast relies on items of that
    /// ItemType implementing the matching interop interface.
    /// </summary>
    List<Promotion.Interop.IArticle> Promotion.Interop.IItem.GetArticles(bool recursive)
    {
      return GetItems(TransItem.ItemTypes.TransArticle, recursive).Cast<Promotion.Interop.IArticle>().ToList();
    }

    List<Promotion.Interop.IArticleComment> Promotion.Interop.IItem.GetArticleComments(bool recursive)
    {
      return GetItems(TransItem.ItemTypes.TransArticleComment, recursive).Cast<Promotion.Interop.IArticleComment>().ToList();
    }

    List<Promotion.Interop.IPromotion> Promotion.Interop.IItem.GetPromotions(bool recursive)
    {
      return GetItems(TransItem.ItemTypes.TransPromotion, recursive).Cast<Promotion.Interop.IPromotion>().ToList();
    }

    List<Promotion.Interop.IMenu> Promotion.Interop.IItem.GetMenus(bool recursive)
    {
      return GetItems(TransItem.ItemTypes.TransMenu, recursive).Cast<Promotion.Interop.IMenu>().ToList();
    }

    List<Promotion.Interop.IMenuItem> Promotion.Interop.IItem.GetMenuItems(bool recursive)
    {
      return GetItems(TransItem.ItemTypes.TransMenuItem, recursive).Cast<Promotion.Interop.IMenuItem>().ToList();
    }

    int Promotion.Interop.IItem.GetIndexOf(Promotion.Interop.IItem item)
    {
      return IndexOf((TransItem)item);
    }

    /// <summary>
    /// The delete, insert and add members forward to the TransItem versions after casting;
    /// insertInDeletedItems is passed through unchanged.
    /// </summary>
    bool Promotion.Interop.IItem.DeleteItem(object source, Promotion.Interop.IItem item, bool insertInDeletedItems)
    {
      return DeleteItem((BLogic)source, (TransItem)item, insertInDeletedItems);
    }

    bool Promotion.Interop.IItem.DeleteItemAt(object source, int index, bool insertInDeletedItems)
    {
      return DeleteItemAt((BLogic)source, index, insertInDeletedItems);
    }

    void Promotion.Interop.IItem.RemoveItem(Promotion.Interop.IItem item)
    {
      RemoveItem((TransItem)item);
    }

    void Promotion.Interop.IItem.InsertItem(object source, int index, Promotion.Interop.IItem item)
    {
      InsertItem((BLogic)source, index, (TransItem)item);
    }

    Promotion.Interop.IItem Promotion.Interop.IItem.GetItemAt(int index)
    {
      return this[index];
    }

    /// <summary>
    /// The as cast yields null when the item found for the id is not an IDiscount.
    /// </summary>
    Promotion.Interop.IDiscount Promotion.Interop.IItem.GetDiscount(long id)
    {
      return GetItem(id) as Promotion.Interop.IDiscount;
    }

    void Promotion.Interop.IItem.AddItem(object source, Promotion.Interop.IItem item)
    {
      this.AddItem((BLogic)source, (TransItem)item);
    }

    Promotion.Interop.IItem Promotion.Interop.IItem.GetACopy(object source, bool getSubItems)
    {
      return this.GetACopy((BLogic)source, getSubItems);
    }

    Promotion.Interop.IItem Promotion.Interop.IItem.GetACopy(object source, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
    {
      return this.GetACopy((BLogic)source, getSubItems, overwriteIDs, copyDependantItems);
    }

    void Promotion.Interop.IItem.AddItemNoCheck(object source, Promotion.Interop.IItem item)
    {
      this.AddItemNoCheck((BLogic)source, (TransItem)item);
    }

    #endregion
    #endregion

    /// <summary>
    /// Forwards to the public method; the voucher value may stay null through both calls.
    /// </summary>
    void Promotion.Interop.IPromotion.AddVoucherPromotion(int promotionID, string promoText, int promoPictureID, decimal? voucherValue)
    {
      AddVoucherPromotion(promotionID, promoText, promoPictureID, voucherValue);
    }

    void Promotion.Interop.IPromotion.AddPromotionText(string text)
    {
      AddPromotionText(text);
    }

    #endregion

    #region other Properties

    /// <summary>
    /// Gets the promoted items.
    /// </summary>
    /// <value>The promoted items.</value>
    public List<long> PromotedItems
    {
      get { return _promotedItems; }
    }

    public Dictionary<VoucherPromotionKey, VoucherPromotionData> VoucherPromotions
    {
      get { return this.voucherPromotions; }
    }

    #endregion Properties

    /// <summary>
    /// Returns the internal list itself, so coupons a caller adds are written by the next
    /// SerializeToDB.
    /// </summary>
    public List<VariableBarcodeCouponData> GetCouponsVariablePromotions()
    {
      return couponVariablePromotionXmlForDbSerialization;
    }

    /// <summary>
    /// Allocates the voucher dictionary and the text list, so later methods can add to them without
    /// null checks. The other constructor chains through here via this().
    /// </summary>
    public TransPromotion()
    {
      ItemType = TransItem.ItemTypes.TransPromotion;
      voucherPromotions = new Dictionary<VoucherPromotionKey, VoucherPromotionData>();
      promotionTexts = new List<string>();
    }

    /// <summary>
    /// Initialises the base item data, then places the promotion at the bottom of its owner with a
    /// fixed secondary position.
    /// </summary>
    public TransPromotion(int itemId, int tillId, DbOperator dbOperator, int creationTillId, TransItem owner, DbPromotion data)
      : this()
    {
      Init(itemId, tillId, dbOperator, creationTillId);
      Data = data;
      Owner = owner;
      Positioning = TransItem.ItemPositioning.Bottom;
      SecondaryPositioning = 9000;
    }

    /// <summary>
    /// Finds the next free counter for this promotion id, so repeated vouchers of one promotion get
    /// distinct keys. Example: with keys (5,1), (5,2) and (7,1), adding promotion 5 gives counter 3
    /// and adding promotion 9 gives counter 1. The barcode starts empty and is filled later by
    /// CreateVoucherInformation.
    /// </summary>
    public void AddVoucherPromotion(int promotionId, string promoText, int promoPictureId, decimal? voucherValue = null)
    {
      int counter = 1;
      foreach (VoucherPromotionKey key in voucherPromotions.Keys)
      {
        if (key.PromotionID == promotionId && key.Counter >= counter)
          counter = key.Counter + 1;
      }
      // The owner is this promotion, which VoucherPromotionData.SerializeToPrinter needs in order
      // to reach the transaction and write translations.
      VoucherPromotionData voucherData = new VoucherPromotionData(this)
      {
        VoucherPromotionID = promotionId,
        Barcode = "",
        PictureID = promoPictureId,
        Value = voucherValue,
        Text = promoText
      };
      voucherPromotions.Add(new VoucherPromotionKey { PromotionID = promotionId, Counter = counter }, voucherData);
    }

    public void AddPromotionText(string text)
    {
      promotionTexts.Add(text);
    }

    /// <summary>
    /// Negates the five amounts and then lets the base class do its part. Calling it twice restores
    /// the original signs; Quantity keeps its sign.
    /// </summary>
    public override void ChangeSign(BLogic bl)
    {
      Amount = -Amount;
      Discount = -Discount;
      PromotedItemsAmount = -PromotedItemsAmount;
      OfferedAmount = -OfferedAmount;
      AutomaticAmount = -AutomaticAmount;
      base.ChangeSign(bl);
    }

    /// <summary>
    /// Applies the same negation as ChangeSign before the base partial-storno preparation.
    /// </summary>
    public override void PrepareForPartialStorno(BLogic bl)
    {
      Amount = -Amount;
      Discount = -Discount;
      PromotedItemsAmount = -PromotedItemsAmount;
      OfferedAmount = -OfferedAmount;
      AutomaticAmount = -AutomaticAmount;
      base.PrepareForPartialStorno(bl);
    }

    public override string GetDescription(BLogic bl)
    {
      return Data.Description;
    }

    /// <summary>
    /// Example: Quantity 1 gives "", 3 gives "3" and 0 gives "0".
    /// </summary>
    public override string GetQuantityDescription(BLogic bl)
    {
      if (Quantity == 1)
        return "";
      return Quantity.ToString();
    }

    /// <summary>
    /// Writes one trans_promotions element, then the base item's output, then, when coupons exist,
    /// their white-list rows. The operator, timestamp and supervisor fields are left out when they
    /// hold zero or default values.
    /// </summary>
    public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
    {
      writer.WriteStartElement("trans_promotions");
      writer.WriteField("hash_code", GetHashCode());
      writer.WriteField("promotion_id", Data.ID);
      writer.WriteInfo("code", Data.Code);
      writer.WriteInfo("description", Data.Description);
      writer.WriteField("amount", Amount);
      writer.WriteField("discount", Discount);
      writer.WriteField("activation_barcode", ActivationBarcode, (int?)null);
      writer.WriteField("activation_variablepart", ActivationVariableBarcode, (int?)null);
      writer.WriteField("quantity", Quantity);
      writer.WriteField("articles_amount", PromotedItemsAmount);
      writer.WriteField("offered_amount", OfferedAmount);
      if (OperatorID != 0)
        writer.WriteField("operator_id", OperatorID);
      if (Timestamp != default(DateTime))
        writer.WriteField("promotion_timestamp", Timestamp);
      if (SupervisorId != 0)
        writer.WriteField("supervisor_id", SupervisorId);
      // Lets PM add extra fields while the trans_promotions element is still open.
      bl.PM.SerializeToDbTransItemInElement(writer, this);
      writer.WriteEndElement();
      // Called after the element is closed, so whatever the base writes lands outside
      // trans_promotions.
      base.SerializeToDB(bl, writer);

      // PM.WriteCouponsWhiteList is tried first. Only when it returns false does the default loop
      // write one coupons_white_list element per coupon.
      if (couponVariablePromotionXmlForDbSerialization.Count > 0 && !bl.PM.WriteCouponsWhiteList(writer, couponVariablePromotionXmlForDbSerialization))
      {
        foreach (VariableBarcodeCouponData coupon in couponVariablePromotionXmlForDbSerialization)
        {
          writer.WriteStartElement("coupons_white_list");
          writer.WriteField("coupon_code", coupon.Barcode, (int?)null);
          writer.WriteField("status", 1);
          writer.WriteField("shop_id", bl.DB.Shop.ID);
          // The millisecond part is removed so the stored timestamp has whole seconds; for
          // example, 10:15:30.742 becomes 10:15:30.000. DateTime.Now is read once per coupon, so
          // coupons written in one call can differ by a second.
          DateTime statusTimestamp = DateTime.Now;
          statusTimestamp = statusTimestamp.AddMilliseconds(-statusTimestamp.Millisecond);
          writer.WriteField("status_timestamp", statusTimestamp);
          // Dates left at default(DateTime), which equals MinValue, are omitted.
          // CreateVoucherInformation passes that default when the promotion does not include the
          // date.
          if (coupon.ExpiryDate > DateTime.MinValue)
            writer.WriteField("expiry_date", coupon.ExpiryDate);
          if (coupon.ActivationDate > DateTime.MinValue)
            writer.WriteField("activation_date", coupon.ActivationDate);
          if (coupon.Amount.HasValue)
            writer.WriteField("amount", coupon.Amount.Value);
          writer.WriteEndElement();
        }
      }
    }

    /// <summary>
    /// Base restoration runs first. The promotion record's multi-language data is then checked, and
    /// each voucher is handed this promotion.
    /// </summary>
    public override void AfterDeserialization(BLogic bl, bool makeSuspendedCopy)
    {
      base.AfterDeserialization(bl, makeSuspendedCopy);
      bl.DB.CheckItemMultiLanguage(Data);
      foreach (VoucherPromotionData voucherData in voucherPromotions.Values)
        voucherData.AfterDeserialization(this);
    }

    /// <summary>
    /// Fills barcode and date data for each voucher that has no barcode yet, so a repeated call
    /// does not regenerate existing barcodes. A voucher whose promotion cannot be found, or whose
    /// computed expiry is before today, is skipped and keeps an empty barcode.
    /// VoucherPromotionData.SerializeToPrinter treats an empty barcode as nothing to print.
    /// </summary>
    public void CreateVoucherInformation(BLogic bl)
    {
      foreach (VoucherPromotionKey key in voucherPromotions.Keys)
      {
        DbPromotion promotion = bl.DB.GetPromotionByID(key.PromotionID);
        if (promotion == null)
          continue;

        string barcode = voucherPromotions[key].Barcode;
        // The start date defaults to today. expiryDate stays default(DateTime) unless the
        // promotion includes an expiration.
        DateTime startDate = DateTime.Now.Date;
        DateTime expiryDate = default(DateTime);
        // Vouchers that already have a barcode are left untouched.
        if (!string.IsNullOrEmpty(barcode))
          continue;

        if (promotion.GenerateVariableBarcode && !string.IsNullOrEmpty(promotion.VariableBarcodeFixedPart))
        {
          // The voucher value is used as a magnitude, so a negative value, such as one left after
          // a sign change, yields the same barcode amount as its positive.
          decimal? value = voucherPromotions[key].Value.HasValue
            ? Math.Abs(voucherPromotions[key].Value.Value)
            : null;

          if (promotion.IncludeBarcodeStartValidity)
          {
            // A fixed starting date takes precedence over a day offset, and with neither the start
            // stays today. Example: BarcodeStartingDays 3 read on a Monday gives Thursday.
            if (promotion.BarcodeStartingDate != DateTime.MinValue)
              startDate = promotion.BarcodeStartingDate;
            else if (promotion.BarcodeStartingDays > 0)
              startDate = DateTime.Now.Date.AddDays(promotion.BarcodeStartingDays);
            Trace.Trc("Voucher for promotion {0} {1} start at '{2}'", promotion.Code, promotion.Description, startDate);
            voucherPromotions[key].ActivationDate = startDate;
          }
          else
          {
            Trace.Trc("Voucher for promotion {0} {1} not include start date!", promotion.Code, promotion.Description);
          }

          if (promotion.IncludeBarcodeExpiration)
          {
            expiryDate = promotion.BarcodeExpirationDate;
            // A fixed expiration date takes precedence; otherwise the day offset from today is
            // used, so 0 means today and 30 means today plus 30 days. A negative offset with no
            // fixed date leaves MinValue, which then fails the past check below.
            if (expiryDate == DateTime.MinValue && promotion.BarcodeExpirationDays >= 0)
              expiryDate = DateTime.Now.Date.AddDays(promotion.BarcodeExpirationDays);
            // The comparison uses the date only, so an expiry of today is still generated. This
            // continue skips everything after it, so ActivationDate may already be set on a
            // voucher that gets no barcode.
            if (expiryDate.Date < DateTime.Now.Date)
            {
              Trace.Trc("Voucher for promotion {0} {1} not generated as expiration is in the past ({2})", promotion.Code, promotion.Description, expiryDate);
              continue;
            }
            voucherPromotions[key].ExpiryDate = expiryDate;
          }
          else
          {
            Trace.Trc("Voucher for promotion {0} {1} not include expired date!", promotion.Code, promotion.Description);
          }

          // The GS1 text is built from prefixed fields: 21 with the fixed part, optional 17 with
          // the expiry as yyMMdd, optional 3902 with the amount, 91 with the checked serial, and
          // optional 92 with the start as yyMMdd. "#" follows every field except the 17 date.
          // Barcodes from this branch are not added to the coupon list.
          if (promotion.VariableBarcodePromoType == DbPromotion.VariableBarcodeType.GS1)
          {
            string separator = "#";
            barcode = "21" + promotion.VariableBarcodeFixedPart + separator;
            if (promotion.IncludeBarcodeExpiration)
              barcode += string.Format("17{0:yyMMdd}", expiryDate);
            if (value.HasValue)
            {
              // The amount is written in hundredths, truncated, with at least two digits: 12.345
              // gives "1234", and 0.05 gives "5", which becomes "05". Only one zero is ever added,
              // so 0 gives "00".
              string amountText = Math.Truncate(value.Value * 100m).ToString();
              if (amountText.Length < 3)
                amountText = "0" + amountText;
              barcode = barcode + "3902" + amountText + separator;
            }
            // The serial is a ten-digit, zero-padded random number; the full range 0 to
            // int.MaxValue fits in ten digits. Three digits from the CRC32 of those ten characters
            // modulo 1000 are appended, giving the 13 characters that
            // TryParseVoucherPromotionBarcode requires and re-checks.
            string serial = string.Format("{0:0000000000}", NextRandomNumber());
            Crc32 crc = new Crc32();
            byte[] serialBytes = Encoding.UTF8.GetBytes(serial);
            crc.Update(serialBytes, 0, serialBytes.Length);
            serial += string.Format("{0:000}", crc.Value % 1000L);
            barcode = barcode + "91" + serial + separator;
            if (promotion.IncludeBarcodeStartValidity)
              barcode += string.Format("92{0:yyMMdd}{1}", startDate, separator);
          }
          else
          {
            // Other barcode types first ask PM for a barcode. A null or blank answer falls back to
            // the local till, day and counter scheme, which consumes the next DB counter value.
            barcode = bl.PM.CreateSimpleVariableBarcode(promotion, value);
            if (string.IsNullOrWhiteSpace(barcode))
              barcode = CreateSimpleVariableBarcode(promotion.VariableBarcodePromoType, promotion.VariableBarcodeFixedPart, bl.DB.Counters.GetNextVariableBarcodeCounter());
            // Only non-empty barcodes become white-list coupons. Dates the promotion does not
            // include are stored as default(DateTime), so SerializeToDB omits them.
            if (!string.IsNullOrEmpty(barcode))
            {
              couponVariablePromotionXmlForDbSerialization.Add(new VariableBarcodeCouponData(
                barcode,
                value,
                promotion.IncludeBarcodeExpiration ? expiryDate : default(DateTime),
                promotion.IncludeBarcodeStartValidity ? startDate : default(DateTime)));
            }
          }
        }
        else
        {
          // Without variable barcode generation, the voucher reuses the promotion's first
          // non-wildcard activation barcode.
          barcode = bl.DB.GetFirstPromotionActivationRecordNoWildcard(key.PromotionID).ActivationBarcode;
        }

        // A null barcode leaves the voucher's existing empty barcode in place.
        if (barcode != null)
          voucherPromotions[key].Barcode = barcode;
      }
    }

    /// <summary>
    /// Writes the trans-item element first. After it, as siblings, come each voucher's
    /// promotion-voucher element and each non-empty promotion text, and finally the base item's
    /// output.
    /// </summary>
    public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
    {
      writer.WriteStartElement("trans-item");
      writer.WriteAttribute("type", "promotion");
      writer.WriteElement("code", Data.Code);
      WriteFieldAndTranslations(writer, Data, Data.Description, "", "description", "description");
      writer.WriteElement("quantity", Quantity);
      // When GetHideAmountInPrint is true, each printed amount, including the simple-action
      // percent, is written as 0.
      writer.WriteElement("total-amount", GetHideAmountInPrint(bl) ? 0.0m : Amount);
      writer.WriteElement("discount", GetHideAmountInPrint(bl) ? 0.0m : Discount);
      writer.WriteElement("articles-amount", GetHideAmountInPrint(bl) ? 0.0m : PromotedItemsAmount);
      writer.WriteElement("offered-amount", GetHideAmountInPrint(bl) ? 0.0m : OfferedAmount);
      writer.WriteElement("automatic-amount", GetHideAmountInPrint(bl) ? 0.0m : AutomaticAmount);
      writer.WriteElement("valid-until", Data.ValidTo.ToString("d", Trl.LocalFormat));
      writer.WriteElement("legend-char", LegendChar);
      if (Timestamp != default(DateTime))
        writer.WriteElement("promotion-timestamp", Timestamp.ToString("G", Trl.LocalFormat));
      writer.WriteElement("promotion-id", ID);

      // Writes suggested_promotion once per matching id in the list, so a duplicated id gives a
      // duplicated element.
      if (OwnerTransaction.SuggestedPromotions != null)
      {
        foreach (int suggestedPromotionId in OwnerTransaction.SuggestedPromotions)
        {
          if (Data.ID == suggestedPromotionId)
            writer.WriteElement("suggested_promotion", true);
        }
      }

      if (Data.Notes1 != null)
        WriteFieldAndTranslations(writer, Data, Data.Notes1, "", "notes1", "notes1");
      if (Data.Notes2 != null)
        WriteFieldAndTranslations(writer, Data, Data.Notes2, "", "notes2", "notes2");
      if (Data.Notes3 != null)
        WriteFieldAndTranslations(writer, Data, Data.Notes3, "", "notes3", "notes3");

      if (Data.PrintoutNotes != null)
      {
        // Carriage returns are dropped and the text is split on newlines. An empty line is written
        // as a single space so no line element is empty.
        string[] lines = Data.PrintoutNotes.Replace("\r", "").Split('\n');
        writer.WriteStartElement("notes");
        foreach (string line in lines)
        {
          if (line == "")
            writer.WriteElement("line", " ");
          else
            writer.WriteElement("line", line);
        }
        writer.WriteEndElement();
      }

      if (SimpleActions != null)
      {
        foreach (DbPromotionSimpleAction simpleAction in SimpleActions)
        {
          if (simpleAction.Action == DbPromotionSimpleAction.SimpleActivationActions.DiscountPercent)
            writer.WriteElement("simple-action-discount-percent", GetHideAmountInPrint(bl) ? 0.0m : simpleAction.ActionAmount);
        }
      }

      // The picture comes from the first action only. The customer's language is used when known;
      // otherwise the hash of the system language is used.
      if (Data != null && Data.Actions != null && Data.Actions.Length != 0)
      {
        int pictureId = Data.Actions[0].PromoPictureID;
        int? customerLanguage = OwnerTransaction?.Customer?.Data?.Language;
        int languageId = customerLanguage.HasValue ? customerLanguage.GetValueOrDefault() : Trl.LanguageCodeToHash(Trl.GetSystemLanguage());
        AdditionalPictureData(writer, languageId, pictureId, bl);
      }

      // PM may add its own children before the element closes.
      bl.PM.SerializeToPrinterTransItemInElement(writer, this);
      writer.WriteEndElement();

      // Each voucher prints itself, and vouchers without a barcode produce nothing.
      foreach (VoucherPromotionData voucherData in voucherPromotions.Values)
        voucherData.SerializeToPrinter(bl, writer);

      foreach (string promotionText in promotionTexts)
      {
        if (string.IsNullOrEmpty(promotionText))
          continue;
        writer.WriteStartElement("promotion-text");
        writer.WriteElement("activating-promotion-code", Data.Code);
        foreach (string textLine in promotionText.Replace("\r", "").Split('\n'))
          writer.WriteElement("text", textLine);
        writer.WriteEndElement();
      }

      base.SerializeToPrinter(bl, writer);
    }

    /// <summary>
    /// Builds the fixed part, then the till id, then the days since a fixed base date, then the
    /// counter, each cut to its width by TrimAndPad, and finally appends the type's check digit.
    /// EAN13 and ITF14 use widths 4/3/3 and CODE39 uses 4/4/3. Any other type gets width 0 for all
    /// three parts and no checksum, so the result is the fixed part alone. Example for EAN13 with
    /// till 12, 2500 days and counter 1234: "0012" + "500" + "234", then the checksum of the whole
    /// string.
    /// </summary>
    private string CreateSimpleVariableBarcode(DbPromotion.VariableBarcodeType promoType, string fixedPart, int nextVariableBarcodeCounter)
    {
      Func<string, string> checksum = null;
      int tillLength = 0;
      int daysLength = 0;
      int counterLength = 0;
      switch (promoType)
      {
        case DbPromotion.VariableBarcodeType.EAN13:
          tillLength = 4;
          daysLength = 3;
          counterLength = 3;
          checksum = data => Util.CalculateChecksumEANBarcode(data).ToString();
          break;
        case DbPromotion.VariableBarcodeType.ITF14:
          tillLength = 4;
          daysLength = 3;
          counterLength = 3;
          checksum = data => Util.CalculateChecksumITF14Barcode(data).ToString();
          break;
        case DbPromotion.VariableBarcodeType.CODE39:
          tillLength = 4;
          daysLength = 4;
          counterLength = 3;
          checksum = data => Util.CalculateChecksumCODE39Barcode(data).ToString();
          break;
        default:
          checksum = data => "";
          break;
      }

      int counter = nextVariableBarcodeCounter;
      // Days are counted from a fixed base date, so with a three-digit width they wrap every 1000
      // days.
      int days = (DateTime.Now.Date - new DateTime(2017, 1, 1)).Days;
      string tillPart = TrimAndPad(tillID, tillLength, '0');
      string daysPart = TrimAndPad(days, daysLength, '0');
      string counterPart = TrimAndPad(counter, counterLength, '0');
      string result = fixedPart + tillPart + daysPart + counterPart;
      result += checksum(result);
      return result;
    }

    /// <summary>
    /// Keeps the lowest length digits through the modulus: 12345 with length 4 gives "2345", and 7
    /// with length 3 gives "007". Length 0 gives an empty string.
    /// </summary>
    private string TrimAndPad(int value, int length, char pad = '0')
    {
      int modulus = (int)Math.Pow(10d, length);
      value %= modulus;
      return TrimAndPad(value.ToString(), length, pad);
    }

    /// <summary>
    /// Null becomes a string made only of pad characters. A longer string keeps its leftmost length
    /// characters, whereas the int overload keeps the rightmost digits.
    /// </summary>
    private string TrimAndPad(string value, int length, char pad = '0')
    {
      if (value == null)
        value = "";
      if (value.Length > length)
        value = value.Substring(0, length);
      return value.PadLeft(length, pad);
    }

    /// <summary>
    /// Looks up one picture row for the given picture id and language; if there is no row, nothing
    /// is written. Otherwise the bitmap bytes are written as base64 in promotion-image, followed by
    /// the header and footer as multiline text.
    /// </summary>
    private static void AdditionalPictureData(XmlStringWriter writer, int languageID, int pictureId, BLogic bl)
    {
      string query = string.Format("SELECT bitmap_file, promo_picture_header, promo_picture_footer FROM promo_picture_details WHERE promo_picture_id = {0} AND language = {1}", pictureId, languageID);
      DbPromotionalPictureDetails pictureDetails = bl.DB.SelectObject<DbPromotionalPictureDetails>(query, false);
      if (pictureDetails == null)
        return;

      byte[] bitmap = pictureDetails.BitmapFile;
      using (MemoryStream stream = new MemoryStream())
      {
        stream.Write(bitmap, 0, bitmap.Length);
        writer.WriteElement("promotion-image", Convert.ToBase64String(stream.ToArray()));
      }
      writer.AddMultilineText("promotion-image-header", pictureDetails.Header);
      writer.AddMultilineText("promotion-image-footer", pictureDetails.Footer);
    }

    /// <summary>
    /// Reads four random bytes as an int with the sign bit cleared, giving 0 to int.MaxValue, which
    /// fits the ten-digit serial format.
    /// </summary>
    private static int NextRandomNumber()
    {
      byte[] bytes = new byte[4];
      variableBarcodesRandomGenerator.GetBytes(bytes);
      return BitConverter.ToInt32(bytes, 0) & int.MaxValue;
    }

    /// <summary>
    /// A voucher issued by a TransPromotion, printed as a separate element after its owner. Barcode
    /// stays empty until CreateVoucherInformation sets it.
    /// </summary>
    [Serializable]
    public class VoucherPromotionData : AdditionalTransItem
    {
      public int VoucherPromotionID;
      public string Barcode;
      public decimal? Value;
      public string Text;
      public int PictureID;
      public DateTime? ActivationDate;
      public DateTime? ExpiryDate;
      /// <summary>
      /// Set only when parsing a scanned barcode: the ten-character serial plus its three check
      /// digits.
      /// </summary>
      public string VariablePart;

      /// <summary>
      /// Leaves Owner unset, which SerializeToPrinter reports as an error instead of printing.
      /// </summary>
      public VoucherPromotionData()
      {
      }

      public VoucherPromotionData(TransItem owner)
      {
        Owner = owner;
      }

      /// <summary>
      /// Applies the same checks as TryParseVoucherPromotionBarcode and discards the parsed data.
      /// </summary>
      public static bool IsValidVoucherPromotionData(BarcodeInfo barcode)
      {
        VoucherPromotionData parsedData;
        return TryParseVoucherPromotionBarcode(barcode, out parsedData);
      }

      /// <summary>
      /// Accepts only GS1 barcodes whose 91 field is exactly 13 characters and whose last three
      /// digits equal the CRC32 of the first ten modulo 1000, the same rule used when generating.
      /// Example: a serial whose CRC32 modulo 1000 is 47 must end in "047". The dates and value are
      /// then read from the 92, expiry and 390 fields without further checks, and parsedData stays
      /// null on any failure.
      /// </summary>
      public static bool TryParseVoucherPromotionBarcode(BarcodeInfo barcode, out VoucherPromotionData parsedData)
      {
        parsedData = null;
        VoucherPromotionData result = new VoucherPromotionData();
        if (barcode.GS1 == null)
          return false;
        result.VariablePart = barcode.GS1.GetString(91);
        if (string.IsNullOrEmpty(result.VariablePart))
          return false;
        if (result.VariablePart.Length != 13)
          return false;

        string serial = result.VariablePart.Substring(0, 10);
        string checkDigits = result.VariablePart.Substring(10);
        Crc32 crc = new Crc32();
        byte[] serialBytes = Encoding.UTF8.GetBytes(serial);
        crc.Update(serialBytes, 0, serialBytes.Length);
        if (crc.Value % 1000L != SafeConvert.ToInt32(checkDigits))
          return false;

        result.ActivationDate = barcode.GS1.GetDate(92);
        result.ExpiryDate = barcode.GS1.ExpirationDate;
        result.Value = barcode.GS1.GetNumber(390);
        parsedData = result;
        return true;
      }

      /// <summary>
      /// Prints nothing when the barcode is empty. A missing owner, BLogic, transaction or
      /// promotion is thrown and then logged by the catch, so printing of other items continues.
      /// The flag records whether promotion-voucher was opened so the catch can close it and keep
      /// the output balanced. It is cleared before the normal close, so a failure there does not
      /// close the element twice.
      /// </summary>
      public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
      {
        bool voucherElementOpen = false;
        try
        {
          if (string.IsNullOrEmpty(Barcode))
            return;
          if (Owner == null)
            throw new Exception("Owner TransPromotion is null");
          if (bl == null)
            throw new Exception("BLogic is null");
          Transaction ownerTransaction = Owner.OwnerTransaction;
          if (ownerTransaction == null)
            throw new Exception("OwnerTransaction is null");
          DbPromotion promotion = bl.DB.GetPromotionByID(VoucherPromotionID);
          if (promotion == null)
            throw new Exception(string.Format("Unable to find DbPromotion {0}", VoucherPromotionID));

          // The customer's language when known, otherwise the hash of the system language; it
          // picks the picture details.
          int? customerLanguage = ownerTransaction.Customer?.Data?.Language;
          int languageId = customerLanguage.HasValue ? customerLanguage.GetValueOrDefault() : Trl.LanguageCodeToHash(Trl.GetSystemLanguage());

          writer.WriteStartElement("promotion-voucher");
          voucherElementOpen = true;
          writer.WriteElement("code", promotion.Code);
          Owner.WriteFieldAndTranslations(writer, promotion, promotion.Description, "", "description", "description");
          writer.WriteStartElement("barcode");
          // The type attribute is written only for variable barcode types other than None.
          if (promotion.VariableBarcodePromoType != DbPromotion.VariableBarcodeType.None)
            writer.WriteAttribute("type", promotion.VariableBarcodePromoType);
          writer.WriteString(Barcode);
          writer.WriteEndElement();
          if (Value.HasValue)
            writer.WriteElement("variable-barcode-value", Value.Value);
          if (ActivationDate.HasValue)
            writer.WriteElement("variable-barcode-starting", ActivationDate.Value.ToString("d", Trl.LocalFormat));
          if (ExpiryDate.HasValue)
            writer.WriteElement("variable-barcode-expiration", ExpiryDate.Value.ToString("d", Trl.LocalFormat));
          writer.AddMultilineText("promotion-text", Text);
          writer.WriteElement("promotion-id", promotion.ID);
          if (promotion.Notes1 != null)
            Owner.WriteFieldAndTranslations(writer, promotion, promotion.Notes1, "", "notes1", "notes1");
          if (promotion.Notes2 != null)
            Owner.WriteFieldAndTranslations(writer, promotion, promotion.Notes2, "", "notes2", "notes2");
          if (promotion.Notes3 != null)
            Owner.WriteFieldAndTranslations(writer, promotion, promotion.Notes3, "", "notes3", "notes3");
          if (promotion.PrintoutNotes != null)
          {
            string[] lines = promotion.PrintoutNotes.Replace("\r", "").Split('\n');
            writer.WriteStartElement("notes");
            foreach (string line in lines)
              writer.WriteElement("line", line == "" ? " " : line);
            writer.WriteEndElement();
          }
          bl.PM.SerializeToPrinterAdditionalTransItemInElement(writer, this);
          AdditionalPictureData(writer, languageId, PictureID, bl);
          voucherElementOpen = false;
          writer.WriteEndElement();
        }
        catch (Exception ex)
        {
          Trace.Log("VoucherPromotionData.SerializeToPrinter ", ex.Message);
          if (voucherElementOpen)
            writer.WriteEndElement();
        }
      }
    }

    [Serializable]
    public class VoucherPromotionKey
    {
      public int PromotionID;
      public int Counter;
    }

    /// <summary>
    /// Reads older stored forms of the voucher field. An int-keyed dictionary keeps each voucher
    /// under counter 1. A list of ids becomes vouchers with an empty barcode and no value, ready
    /// for CreateVoucherInformation. Any other type goes to the base converter.
    /// </summary>
    private class VoucherPromotionOldTypeConverter : TypeConverter
    {
      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
      {
        if (sourceType == typeof(Dictionary<int, VoucherPromotionData>))
          return true;
        if (sourceType == typeof(List<int>))
          return true;
        return base.CanConvertFrom(context, sourceType);
      }

      public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
      {
        Dictionary<int, VoucherPromotionData> oldDictionary = value as Dictionary<int, VoucherPromotionData>;
        if (oldDictionary != null)
        {
          Dictionary<VoucherPromotionKey, VoucherPromotionData> converted = new Dictionary<VoucherPromotionKey, VoucherPromotionData>();
          foreach (int promotionId in oldDictionary.Keys)
            converted.Add(new VoucherPromotionKey { PromotionID = promotionId, Counter = 1 }, oldDictionary[promotionId]);
          return converted;
        }

        List<int> oldList = value as List<int>;
        if (oldList != null)
        {
          Dictionary<VoucherPromotionKey, VoucherPromotionData> converted = new Dictionary<VoucherPromotionKey, VoucherPromotionData>();
          foreach (int promotionId in oldList)
          {
            VoucherPromotionKey key = new VoucherPromotionKey { PromotionID = promotionId, Counter = 1 };
            VoucherPromotionData voucherData = new VoucherPromotionData { Barcode = "" };
            voucherData.Value = null;
            converted.Add(key, voucherData);
          }
          return converted;
        }

        return base.ConvertFrom(context, culture, value);
      }
    }

    /// <summary>
    /// Row data for one coupon white-list entry. Dates at default(DateTime) mean not set and are
    /// omitted by SerializeToDB.
    /// </summary>
    [Serializable]
    public class VariableBarcodeCouponData
    {
      public string Barcode;
      public decimal? Amount;
      public DateTime ExpiryDate;
      public DateTime ActivationDate;

      public VariableBarcodeCouponData()
      {
      }

      public VariableBarcodeCouponData(string barcode, decimal? amount = null, DateTime expiryDate = default(DateTime), DateTime activationDate = default(DateTime))
      {
        Barcode = barcode;
        Amount = amount;
        ExpiryDate = expiryDate;
        ActivationDate = activationDate;
      }
    }

    [Serializable]
    public class VariableBarcodeSequence
    {
      public int SequenceNumber { get; set; }

      public DateTime SequenceDate { get; set; }
    }

    public enum ItemColor
    {
      Red = 1,
      Blue = 2,
      Green = 3,
      BlueViolet = 4,
      Crimson = 5,
      DarkBlue = 6,
      DarkGreen = 7,
      DarkMagenta = 8,
      Magenta = 9,
      Navy = 10,
      Orange = 11,
      OrangeRed = 12,
      Purple = 13,
      Black = 14,
    }
  }
}
