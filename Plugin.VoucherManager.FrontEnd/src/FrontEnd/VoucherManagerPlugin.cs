/*
 * Sells, redeems, recharges and refunds vouchers inside till transactions, and keeps the
 * trans_voucherman_vouchers rows of offline-usable vouchers in step through
 * ExecuteAndBroadcastSQL. Register subscribes the handlers to the plugin manager's events.
 * PM_OnDataAvailable then loads the fonts, the voucher sale article list and the coupon voucher
 * that several handlers need before they do anything. A scanned barcode or an unknown card number
 * leads into CheckVoucherBarcode, which either sells a new voucher through SellVoucher or applies
 * an issued one as a discount or a payment. Total keys, added items and closing call
 * CalculateVouchersValues to turn leftover voucher value into reduced amounts, new vouchers or
 * refund vouchers. After close, delete or modify, the balances and voucher rows are updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;

using QUAVORIX;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Translation;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Messaging;

namespace Plugin.VoucherManager.FrontEnd
{
    /// <summary>
    /// Implements both the plugin and licensed plugin interfaces; the licensing members at the end
    /// only return fixed module strings.
    /// </summary>
    public class VoucherManagerPlugin : IPlugin, ILicensedFrontEndPlugin
	{
		/// <summary>
		/// Signature of the hook raised in CheckVoucherBarcode before it decides whether to sell or
		/// redeem; handlers may replace the value and the issued data, and may set actionResult to
		/// ExitProcedure to stop, or to ForceSellVoucher to sell a preprinted voucher without
		/// asking for confirmation.
		/// </summary>
		public delegate void VoucherManagerEvent(DbVoucherManagerVoucher voucher, string barcode, ref decimal? voucherValue, ref IssuedVoucherData voucherData, ref ActionResults actionResult);
		public event VoucherManagerEvent OnBeforeSellNewVoucher;

		/// <summary>
		/// Series-selling state in SellVoucherArticles: SingleSell means no choice yet, MultiSell
		/// means the whole quantity was sold in one series and the loop ends, NoMultiSell means the
		/// series was declined and the question is not asked again.
		/// </summary>
		private enum MultiSellState { SingleSell, MultiSell, NoMultiSell };

		/// <summary>
		/// Assigned in Register; every handler uses it, so no handler may run before Register.
		/// </summary>
		BLogic BL;
		/// <summary>
		/// Font and color pairs for sold and used voucher lines, filled by GetFont in
		/// PM_OnDataAvailable and applied in OnOverrideListBoxItem.
		/// </summary>
		Color voucherSaleColor;
		Font voucherSaleFont;
		Color voucherUsedColor;
		Font voucherUsedFont;
		/// <summary>
		/// Sale article IDs of all voucher definitions as invariant-culture strings; stays null
		/// until PM_OnDataAvailable reads them, and the article handlers do nothing while it is
		/// null.
		/// </summary>
		List<string> voucherArticles;
		
		/// <summary>
		/// First voucher row flagged payback_voucher = 1; while it is null OnTcpSyncMessage ignores
		/// every message.
		/// </summary>
		DbVoucherManagerVoucher _paybackVoucher;

		/// <summary>
		/// Shared by the P2PSyncMsgHandler setter and PM_OnDataAvailable so that a handler is
		/// attached to UnknownTCPSyncMessageHandler at most once.
		/// </summary>
		bool _P2PSyncHandlerAssigned;
		/// <summary>
		/// Write-only property: the first assignment attaches the handler and later assignments are
		/// ignored.
		/// </summary>
		UnkownSyncMessageNotification P2PSyncMsgHandler
		{
			set
			{
				if (!_P2PSyncHandlerAssigned)
				{
					BL.MSP.UnknownTCPSyncMessageHandler += value;
					_P2PSyncHandlerAssigned = true;
				}
			}
		}
			
		/// <summary>
		/// Non-zero only while CheckVoucherBarcode adds a voucher discount or payment;
		/// PM_OnBeforeAddVoucher copies it into the DbVoucher being added, and a finally block
		/// resets it to 0.
		/// </summary>
		private decimal addingVoucherValue;
			
		/// <summary>
		/// Hooks every event handler of this class to the plugin manager, then registers the
		/// "VoucherManager" name, the same name later passed to DownloadExtraDatabase and used as
		/// the schema prefix of the barcode index.
		/// </summary>
		public void Register(BLogic bl, PluginManager PM)
		{
			BL = bl;

			PM.OnDataAvailable += new NotificationEvent(PM_OnDataAvailable);
			PM.OnDownloadExtraDatabases += new NotificationEvent(PM_OnDownloadExtraDatabases);
			PM.OnBeforeKeyPress += new KeyPressEvent(PM_OnBeforeKeyPress);
			PM.OnOverrideListBoxItem +=new OverrideListBoxItemEvent(OnOverrideListBoxItem);
			PM.OnBarcodeNotFound += new BarcodeNotFoundEvent(PM_OnBarcodeNotFound);
			PM.OnAfterAddItem += new SimpleItemNotificationEvent(PM_OnAfterAddItem);
			PM.OnAfterCustomerAdded += new AfterCustomerEvent(PM_OnAfterCustomerAdded);
			PM.OnAfterRetrieveTable += new ModifiableTransactionNotificationEvent(PM_OnAfterRetrieveTable);
			PM.OnBeforeAddVoucher += new BeforeAddVoucherEvent(PM_OnBeforeAddVoucher);
			PM.OnBeforeCloseTransaction += new BeforeCloseTransactionEvent(PM_OnBeforeCloseTransaction);
			PM.OnAfterCloseTransaction += new SimpleTransactionNotificationEvent(PM_OnAfterCloseTransaction);
			PM.OnBeforeDeleteModifyTransaction += new BeforeDeleteModifyTransactionEvent(PM_OnBeforeDeleteModifyTransaction);
			PM.OnAfterDeleteModifyTransaction += new AfterDeleteModifyTransactionEvent(PM_OnAfterDeleteModifyTransaction);
			PM.OnSerializeToDbTransItemInElement += new SerializeTransItemEvent(PM_OnSerializeToDbTransItemInElement);
			PM.OnSerializeToPrinterTransItemInElement += new SerializeTransItemEvent(PM_OnSerializeToPrinterTransItemInElement);
			PM.OnBeforeCheckVoucherDifference += new BeforeCheckVoucherDifference(PM_OnBeforeCheckVoucherDifference);
			PM.OnCustomerNotFound += new CustomerNotFoundEvent(PM_OnCustomerNotFound);
			PM.OnBeforeAddArticle += new BeforeAddArticleEvent(PM_OnBeforeAddArticle);
			PM.OnBeforeChangeTransItemQuantity += new BeforeChangeTransItemQuantityEvent(PM_OnBeforeChangeTransItemQuantity);

			BL.DBM.ExtraDatabaseNames.Add("VoucherManager");
		}
		
		/// <summary>
		/// Restyles list lines: voucher sales and voucher usages take the fonts cached at data
		/// load, while a discount that owns a voucher usage reads the voucher item font from the
		/// database each time it is drawn; drawItem is never changed.
		/// </summary>
		void OnOverrideListBoxItem(List<PosListBoxItem> listBox, TransItem transItem, PosListBoxItem listItem, ref bool drawItem)
		{
			if (transItem is TransVoucherSale)
			{
				listItem.Font = voucherSaleFont;
				listItem.ForeColor = voucherSaleColor;

			}
			else if (transItem is TransVoucherUsage)
			{
				listItem.Font = voucherUsedFont;
				listItem.ForeColor = voucherUsedColor;				
			}
			else if (transItem is TransDiscount && transItem.GetItems<TransVoucherUsage>().Count > 0)
			{
				DbItemFont itemFont = BL.DB.GetItemFont(DbItemFont.Types.voucheritem);
				AttributeHelper.GetFont(itemFont.FontName, itemFont.FontSize, itemFont.FontAttributes, itemFont.FontColor, out listItem.Font, out listItem.ForeColor);
			}
		}

		/// <summary>
		/// Cancels a quantity change on an article that carries a sold voucher while the
		/// transaction is being stornoed, and tells the operator why.
		/// </summary>
		void PM_OnBeforeChangeTransItemQuantity(TransItem item, decimal newQuantity, ref bool abortOperation)
		{
			if (item is TransArticle)
			{
				TransArticle article = item as TransArticle;
				ArrayList sellVouchers = article.GetItems<TransVoucherSale>();
				if (article.OwnerTransaction.DeleteType == TransactionResumeData.DeleteTypes.StornoTransaction
					&& sellVouchers.Count > 0)
				{
					abortOperation = true;
					BL.MsgError(Trl.T("You cannot storno a sold voucher!"));					
				}
			}
		}
				
		/// <summary>
		/// Handles voucher sale articles keyed in manually: the article itself is always discarded
		/// and SellVoucherArticles asks for one barcode per unit instead. Articles entered any
		/// other way, and transactions holding the reservation custom field, are left to the normal
		/// flow; PM_OnAfterAddItem covers the reservation case.
		/// </summary>
		void PM_OnBeforeAddArticle(DbArticle article, TransItem.EnterMode enterMode, BarcodeInfo info, ref bool discardArticle)
		{
			if (voucherArticles == null || enterMode != TransItem.EnterMode.Manually || !voucherArticles.Contains(article.ID.ToString(CultureInfo.InvariantCulture)))
				return;

			if (BL.CurrentTransaction.GetCustomField(DbVoucherManagerVoucher.ArtResNDelReservationGuid) != null)
				return;

			bool abort;
			// The abort result is ignored here, because the typed article is discarded whether or
			// not the barcodes were valid.
			SellVoucherArticles(article, SafeConvert.ToInt32(BL.CurrentTransaction.GetQuantityBuffer(BL, false)), out abort);
			discardArticle = true;
		}

		/// <summary>
		/// Handles TCP sync messages that nothing else recognises. Only XML whose root element has
		/// the expected name is read, as PaybackCoupons, and each coupon with a positive amount
		/// becomes its own saved transaction holding one sold voucher. Any exception, including a
		/// message that is not XML, is only traced, and answer is never set.
		/// </summary>
		public void OnTcpSyncMessage(String message, string ipAddress, ref String answer)
		{
			try
			{
				// Without a coupon voucher definition there is nothing to sell the coupons as, so
				// the message is dropped before parsing.
				if (_paybackVoucher == null)
					return;

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(message);
				XmlElement root = doc.DocumentElement;
				if (root == null || !root.Name.Equals("gutscheine"))
					return;

				XmlSerializer deserializer = new XmlSerializer(typeof(PaybackCoupons));
				PaybackCoupons externalVouchers = (PaybackCoupons) deserializer.Deserialize(new StringReader(message));
				foreach (PaybackCoupon coupon in externalVouchers.Coupons)
				{
					if (coupon.VoucherAmount > 0)
					{
						// Each coupon gets new item and transaction numbers from the counters; the
						// operator ID falls back to 1 when no operator is logged in.
						Transaction external = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL);
						external.TillID = BL.DB.Till.ID;
						external.OperatorID = BL.CurrentOperator != null ? BL.CurrentOperator.ID : 1;
						external.TransDate = DateTime.Now;
						external.BookkeepingDate = DateTime.Today;
						external.TransNum = BL.DB.Counters.GetNextTransNum();

						decimal? voucherValue = coupon.VoucherAmount;
						// Coupon vouchers use ApplyAtTransactionTotalCalc for discounts, unlike
						// the ApplyImmediately used for vouchers sold from the keyboard.
						SellExternalVoucher(external, _paybackVoucher, TransVoucherSale.VoucherSaleTypes.Manual, coupon.VoucherNumber, ref voucherValue, DbArticle.DiscountsSupplementsBehaviour.ApplyAtTransactionTotalCalc);
						BL.DB.SaveTransaction(external, true, false);
					}
					else
						Trace.Trc("PLUGIN VoucherManager: Could not create voucher transactions because the was no payback voucher defined on the admin.");
				}
			} 
			catch (Exception ex)
			{
				Trace.Trc("PLUGIN VoucherManager: Error while inserting payback coupons. {0}", ex.Message);
			}
		}
						
		/// <summary>
		/// Adds a sold voucher to a transaction other than the current one, at exactly the given
		/// value. It gives up silently when the voucher has no sale article, no value was passed or
		/// the article cannot be created. Unlike SellVoucher it never prompts, and it writes the
		/// voucher row at once through CreateDeleteVoucherP2P.
		/// </summary>
		public void SellExternalVoucher(Transaction external, DbVoucherManagerVoucher voucher, TransVoucherSale.VoucherSaleTypes voucherSaleType, string barcode, ref decimal? voucherValue, DbArticle.DiscountsSupplementsBehaviour dicountsSupplementsBehaviour)
		{
			external.GetQuantityBuffer();
			DbArticle article = voucher.GetSaleArticle(BL);
			if (article == null)
				return;
			if (!voucherValue.HasValue)
				return;

			DbPrice price = new DbPrice();
			price.Price = voucherValue.HasValue ? voucherValue.Value : 0;
				
			// These settings are made on the article object returned by GetSaleArticle, so the
			// sold line has a fixed price with no prompt or coupon, is excluded from service, uses
			// unit 1 and no subsidy group, and is neither an addition nor a container;
			// AllowDiscount replaces the passed discount behaviour.
			article.PromptPrice = false;
			article.PrintCoupon = false;
			article.DiscountSupplementBehaviour = dicountsSupplementsBehaviour;
			if (voucher.AllowDiscount)
				article.DiscountSupplementBehaviour = DbArticle.DiscountsSupplementsBehaviour.ApplyAtTransactionTotalCalc;
			article.NoPriceChange = true;
			article.ExcludedFromService = true;
			article.MeasureUnitID = 1;
			article.SubsidyGroupID = 0;
			article.IsAddition = false;
			article.IsContainer = false;

			TransArticle transArticle = external.CreateTransArticle(BL, external, article, new DbPrice[] { price });
			if (transArticle == null)
				return;
			
			// A difference voucher with a usage discount is sold at price 0, with its value kept
			// in the issue_value and current_value custom fields.
			if (voucherSaleType == TransVoucherSale.VoucherSaleTypes.Difference && voucher.UsageDiscountID > 0)
			{
				transArticle.Prices[0].Price = 0;
				transArticle.SetCustomField("issue_value", voucherValue);
				transArticle.SetCustomField("current_value", voucherValue);
			}

			external.AddItemNoCheck(BL, transArticle);
			if (transArticle == null)
				return;

			// Forced price level: the transaction's level, otherwise the till default, otherwise
			// the first level in the list that is not global; if every level is global, none is
			// forced.
			if (external.Pricelevel != null)
				transArticle.SetForcedPricelevelID(BL, external.Pricelevel.ID);
			else if (BL.DB.Till.DefaultPricelevelID != 0)
				transArticle.SetForcedPricelevelID(BL, BL.DB.Till.DefaultPricelevelID);
			else
			{
				foreach (DbPricelevel pricelevel in BL.DB.Pricelevels)
				{
					if (pricelevel.GlobalPricelevel) continue;
					transArticle.SetForcedPricelevelID(BL, pricelevel.ID);
					break;
				}
			}

			// The total is set only after the price level is forced, so the line ends at the
			// voucher value.
			transArticle.SetTotalPrice(price.Price);
			transArticle.SetCustomField(DbVoucherManagerVoucher.VoucherArticleFldConstant, true);
			
			// The voucher sale becomes a child of the article and records the article ID as a
			// dependant, linking the two in both directions.
			TransVoucherSale vou = new TransVoucherSale(barcode, voucher, voucherSaleType);
			vou.DependantItems.Add(transArticle.ID);
			transArticle.AddItem(BL, vou);

			voucherValue = price.Price;
			CreateDeleteVoucherP2P(vou, true);
		}
		
		
		/// <summary>
		/// Asks for one barcode per unit of quantity and sells each through ValidVoucherBarcode. On
		/// any failure, every item added since the first snapshot is removed and discardArticle
		/// comes back false. On success it comes back true, and so does a quantity of 0 or less,
		/// which asks for nothing. PM_OnAfterAddItem reads the true result as "vouchers sold,
		/// remove the original article".
		/// </summary>
		void SellVoucherArticles(DbArticle article, int quantity, out bool discardArticle)
		{
			// Snapshot used by the rollback at the end to tell new items from those already in the
			// transaction.
			ArrayList armedItems = BL.CurrentTransaction.GetItems(typeof (TransItem));
			MultiSellState multiSellChoiceMade = MultiSellState.SingleSell;
			bool isError = false;
			for (int i = quantity, it = 0; it < i; it++)
			{
				// After a series has been chosen, ValidVoucherBarcode has already sold the full
				// quantity from the first barcode, so the loop ends on its next pass.
				if (multiSellChoiceMade == MultiSellState.MultiSell)
					break;

				// For a quantity of 3 the prompt carries "(1 of 3)", "(2 of 3)" and so on; for a
				// single unit the suffix is empty.
				KeypadParameters pars = new KeypadParameters(Trl.T(string.Format("Voucher article {0} barcode {1}",
					article.Description,	i > 1 ? string.Format("({0} of {1})", it + 1, i) : "")), 30);
				// A barcode scan or a card swipe closes the keypad, and the result then carries
				// that object instead of typed text.
				pars.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
				pars.CloseEventObjectTypes.AddType(typeof(CardInfo));
				KeypadResult kr;
				if (!BL.NumericKeypad(pars, out kr))
				{
					isError = true;
					break;
				}

				string barcode = "";
				// The barcode comes from, in this order, a scanned barcode, a decoded card number
				// or the typed text. A card that cannot be decoded leaves it empty, so the
				// "Barcode not provided" error follows the decode error.
				if (kr.ObjectValue is BarcodeInfo)
					barcode = ((BarcodeInfo)kr.ObjectValue).Barcode;
				else if (kr.ObjectValue is CardInfo)
				{
					if (BL.DecodeBadge((CardInfo)kr.ObjectValue))
						barcode = ((CardInfo)kr.ObjectValue).CardNum;
					else
						BL.MsgError(Trl.T("Unable to decode card."));
				}
				else
					barcode = kr.StringValue;
 
				if (String.IsNullOrEmpty(barcode))
				{
					BL.MsgError(Trl.T("Barcode not provided."));
					isError = true;
					break;
				}

				decimal? voucherValue;
				DbVoucherManagerVoucher voucher = DbVoucherManagerVoucher.GetVoucherByBarcode(BL, barcode, out voucherValue);
				if (voucher == null)
				{
					BL.MsgError(Trl.T("Voucher '{0}' has not ben found.", barcode));
					isError = true;
					break;
				}
				
				// The barcode must belong to a voucher whose sale article is the article being
				// sold and is also in the loaded voucher article list.
				if (voucher.SaleArticleID != article.ID || !voucherArticles.Contains(voucher.SaleArticleID.ToString(CultureInfo.InvariantCulture)))
				{
					BL.MsgError(Trl.T("Voucher '{0}' can not be sold with the \nselected article '{1} {2}'.", barcode, article.Code, article.Description));
					isError = true; 
					break; 
				}

                // The series question is asked at most once per call. A "yes" sells the whole
                // quantity starting from this barcode. A "no" switches to NoMultiSell so that each
                // remaining unit is prompted and sold singly.
                if (multiSellChoiceMade != MultiSellState.NoMultiSell && voucher.MultipleSell && quantity > 1)
                {
                    if (BL.MsgQuestion(Trl.T("You have entered a quantity of {0} barcodes. \nThese can be sold as singles or suits. \nDo you wish to sell barcodes as a serie?", quantity), 50))
                    {
                        isError = !ValidVoucherBarcode(barcode, voucher, ref voucherValue, quantity, true);
                        multiSellChoiceMade = MultiSellState.MultiSell;
                    }
					else
                    {
						multiSellChoiceMade = MultiSellState.NoMultiSell; 
						isError = !ValidVoucherBarcode(barcode, voucher, ref voucherValue, 1, false);
					}
                }
                else
					isError = !ValidVoucherBarcode(barcode, voucher, ref voucherValue, 1, false);

				if (isError)
					break;
			}

			// Reached on success as well as on failure; only the failure path goes on to the
			// rollback.
			discardArticle = true;
			if (!isError)
				return; 
				
			// Remove newly added articles and vouchers
			discardArticle = false;
			// Any item missing from the opening snapshot was added during this call and is
			// removed, undoing the vouchers already sold in earlier passes.
			foreach (TransItem item in BL.CurrentTransaction.GetItems(typeof(TransItem)))
				if (!armedItems.Contains(item))
					BL.CurrentTransaction.RemoveItem(item);
		}

        /// <summary>
        /// Runs CheckVoucherBarcode and accepts the outcome only if SubItemsCount grew by exactly
        /// qty. For example, with 2 items and a series of 3, a barcode skipped inside the series
        /// leaves 4 instead of 5, so every item added by this call is removed and false is
        /// returned.
        /// </summary>
        private bool ValidVoucherBarcode(string barcode, DbVoucherManagerVoucher voucher, ref decimal? voucherValue, int qty, bool multiSell)
        {
            int numberOfSalesOld = BL.CurrentTransaction.SubItemsCount;
            ArrayList originalArmedItems = BL.CurrentTransaction.GetItems(typeof (TransItem), false);
            CheckVoucherBarcode(barcode, voucher, ref voucherValue, qty, multiSell);
            
            // Check if any voucher articles were not entered to the transaction
            if (numberOfSalesOld + qty != BL.CurrentTransaction.SubItemsCount)
            {
                foreach (TransItem item in BL.CurrentTransaction.GetItems(typeof(TransItem), false))
                    if (!originalArmedItems.Contains(item))
                        BL.CurrentTransaction.RemoveItem(item);

                BL.MsgError("One or more voucher were not valid. The last voucher action has been aborted.");
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// Reads the font for an item code from till_item_fonts for this till when that table
		/// exists, otherwise from template_item_fonts for the converted till template. When no row
		/// is found it falls back to Arial 9, and converts the row into a Font and a Color.
		/// </summary>
		void GetFont(int itemCode, out Font font, out Color color)
		{
			if (BL.DB.TableExists("till_item_fonts"))
			{
				string sql = string.Format("SELECT * FROM till_item_fonts WHERE item_code={0} AND till_id={1}", itemCode, BL.DB.Till.ID);
				DbItemFont itemFont = BL.DB.SelectObject<DbItemFont>(sql) ?? new DbItemFont {FontName = "Arial", FontSize = 9};
				AttributeHelper.GetFont(itemFont.FontName, itemFont.FontSize, itemFont.FontAttributes, itemFont.FontColor, out font, out color);
			}
			else
			{
				string sql = string.Format("SELECT * FROM template_item_fonts WHERE item_code={0} AND till_template_id={1}", itemCode, BL.DB.GetConvertedTillTemplateID());
				DbItemFont itemFont = BL.DB.SelectObject<DbItemFont>(sql) ?? new DbItemFont {FontName = "Arial", FontSize = 9};
				AttributeHelper.GetFont(itemFont.FontName, itemFont.FontSize, itemFont.FontAttributes, itemFont.FontColor, out font, out color);
			}
		}

		/// <summary>
		/// Runs when data becomes available and prepares the state the other handlers need. It sets
		/// the coupon voucher and attaches the TCP handler once, caches the two voucher fonts,
		/// tries to create the barcode index, and reloads the voucher sale article list.
		/// </summary>
		private void PM_OnDataAvailable()
		{
			string sqlPaybackReward = string.Format("SELECT * FROM voucherman_vouchers WHERE payback_voucher = {0}", 1);
				
			// Only the first returned row is used, and no ordering is requested, so with several
			// flagged vouchers the choice depends on the row order returned.
			DbVoucherManagerVoucher[] vouchers = BL.DB.SelectObjectArray<DbVoucherManagerVoucher>(sqlPaybackReward, int.MaxValue, false);
			if (vouchers.Length > 0)
			{
				_paybackVoucher = vouchers[0];
				if (!_P2PSyncHandlerAssigned)
				{
					BL.MSP.UnknownTCPSyncMessageHandler += OnTcpSyncMessage;
					_P2PSyncHandlerAssigned = true;
				}
			}

			GetFont(80, out voucherSaleFont, out voucherSaleColor);
			GetFont(81, out voucherUsedFont, out voucherUsedColor);


			try
			{
				// Any error from creating the index is swallowed, so running this on every data
				// load does no harm when the index cannot be created.
				BL.DB.ExecuteNonQuery("CREATE INDEX VoucherManager.idx_trans_voucherman_vouchers ON trans_voucherman_vouchers (barcode)");
			}
			catch
			{
			}

			try
			{
				// The list is replaced only after the query returns. If the query throws, the
				// previous list is kept, or it stays null if there was none.
				DataTable tblVoucher = BL.DB.ExecuteDataTable("SELECT DISTINCT sale_article_id FROM voucherman_vouchers ");
				voucherArticles = new List<string>();
				if (tblVoucher != null)
					foreach (DataRow row in tblVoucher.Rows)
						voucherArticles.Add(SafeConvert.ToString(row["sale_article_id"]));
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Queries the offline voucher copy: rows of vouchers usable offline from transactions that
		/// were not deleted. Expiry must fall within both the largest and the voucher's own
		/// keep_used_voucher_days window, unused rows or rows used inside that window qualify, and
		/// issue_shop_only vouchers are restricted through the :ShopID placeholder.
		/// </summary>
		private void PM_OnDownloadExtraDatabases()
		{
			string query = @"SELECT trans_voucherman_vouchers.voucherman_voucher_id, trans_voucherman_vouchers.barcode, trans_voucherman_vouchers.issue_value, trans_voucherman_vouchers.current_value, trans_voucherman_vouchers.issue_date, trans_voucherman_vouchers.expiration_date, trans_voucherman_vouchers.usage_date 
												FROM voucherman_vouchers v, transactions t, trans_voucherman_vouchers 
												 WHERE v.id=trans_voucherman_vouchers.voucherman_voucher_id 
												 AND v.usable_offline=1 
												 AND trans_voucherman_vouchers.expiration_date > ADD_DAYS(GETDATE(), - (SELECT MAX(keep_used_voucher_days) FROM voucherman_vouchers)) 
												 AND trans_voucherman_vouchers.expiration_date > ADD_DAYS(GETDATE(), - v.keep_used_voucher_days)
												 AND (trans_voucherman_vouchers.usage_date IS NULL OR trans_voucherman_vouchers.usage_date > ADD_DAYS(GETDATE(), - v.keep_used_voucher_days)) 
												 AND t.id=trans_voucherman_vouchers.transaction_id 
												 AND t.delete_operator_id IS NULL 
                                                 AND (v.issue_shop_only=0 OR t.shop_id IN (:ShopID)) ";

			BL.DB.DownloadExtraDatabase("VoucherManager", query);
		}
		
		/// <summary>
		/// Generates up to 100 barcodes and keeps the first one GetVoucherUsage does not already
		/// know; after 100 collisions it shows an error and returns an empty string. Barcodes
		/// already in the current transaction are not checked here.
		/// </summary>
		string GenerateAndCheckBarcode(DbVoucherManagerVoucher voucher)
		{
			string barcode = "";
			bool usedVoucher = true;
			for (int i=0; usedVoucher && i<100; i++)
			{
				barcode = voucher.GenerateBarcode();
				usedVoucher = GetVoucherUsage(voucher, barcode, false) != null;
			}

			if (usedVoucher)
			{
				BL.MsgError("Unable to generate a barcode, not enough possibilities.");
				return "";
			}
			return barcode;
		}
		
		/// <summary>
		/// Adds a sold voucher line to the current transaction and returns it, or null when nothing
		/// was added. The amount is the passed value if there is one; otherwise it is typed in when
		/// no values are configured, taken directly when there is one value, or picked from a grid.
		/// voucherValue comes back set to the amount, so callers that loop reuse the first amount
		/// for every later voucher.
		/// </summary>
		TransArticle SellVoucher(DbVoucherManagerVoucher voucher, TransVoucherSale.VoucherSaleTypes voucherSaleType, string barcode, ref decimal? voucherValue, DbArticle.DiscountsSupplementsBehaviour dicountsSupplementsBehaviour, IssuedVoucherData issuedVoucher)
		{
			BL.CurrentTransaction.GetQuantityBuffer();
			DbArticle article = voucher.GetSaleArticle(BL);
			if (article == null)
				return null;

			decimal amount = 0;
			if (voucherValue.HasValue)
			{
				amount = voucherValue.Value;
			}
			else if (voucher.Values == null || voucher.Values.Length == 0)
			{
				if (!BL.AmountInput(Trl.T("Enter voucher value"), out amount)) return null;
			}
			else if (voucher.Values.Length == 1)
			{
				amount = voucher.Values[0];
			}
			else
			{
				// Offers one grid entry per configured value, labelled with the amount and the
				// system currency; interruption is allowed only while a macro is running and can
				// be interrupted.
				ChoiceGridParameters chooseVoucherValue = new ChoiceGridParameters(Trl.T("Choose the voucher value"), true, BL.CurrentMacroState == BLogic.MacroState.RunningAndCanBeInterrupted);
				foreach (decimal val in voucher.Values)
					chooseVoucherValue.AddItem(Trl.T("{0:N} {1}", val, BL.DB.SystemParameters.SystemCurrency), val);
				object ret = BL.ChoiceGrid(chooseVoucherValue);
				if (ret == null) return null;
				// A -1 result from the grid aborts the running macro as well as this sale.
				if (SafeConvert.ToInt32(ret) == -1)
				{
					BL.AbortMacro = true;
					return null;
				}
				amount = Convert.ToDecimal(ret);
			}

			article.PromptPrice = false;
			article.PrintCoupon = false;
			article.DiscountSupplementBehaviour = dicountsSupplementsBehaviour;
			if (voucher.AllowDiscount)
				article.DiscountSupplementBehaviour = DbArticle.DiscountsSupplementsBehaviour.ApplyAtTransactionTotalCalc;
			article.NoPriceChange = true;
			article.ExcludedFromService = true;
			article.MeasureUnitID = 1;
			article.SubsidyGroupID = 0;
			article.IsAddition = false;
			article.IsContainer = false;
			
			TransArticle transArticle = BL.CurrentTransaction.CreateTransArticle(BL, BL.CurrentTransaction, article, new DbPrice[] { new DbPrice() }, amount, null);
			if (transArticle == null)
				return null;
			
			if (voucherSaleType == TransVoucherSale.VoucherSaleTypes.Difference && voucher.UsageDiscountID > 0)
			{
				transArticle.Prices[0].Price = 0;
				transArticle.SetCustomField("issue_value", voucherValue);
				transArticle.SetCustomField("current_value", voucherValue);
			}

			BL.CurrentTransaction.AddItemNoCheck(BL, transArticle);
			if (BL.CurrentTransaction.Pricelevel != null)
				transArticle.SetForcedPricelevelID(BL, BL.CurrentTransaction.Pricelevel.ID);
			else if (BL.DB.Till.DefaultPricelevelID != 0)
				transArticle.SetForcedPricelevelID(BL, BL.DB.Till.DefaultPricelevelID);
			else
			{
				foreach (DbPricelevel pricelevel in BL.DB.Pricelevels)
				{
					if (pricelevel.GlobalPricelevel) continue;
					transArticle.SetForcedPricelevelID(BL, pricelevel.ID);
					break;
				}
			}
			transArticle.SetTotalPrice(amount);
			transArticle.SetCustomField(DbVoucherManagerVoucher.VoucherArticleFldConstant, true);

			TransVoucherSale vou;
			// With issued data (the recharge path) the sale is built from the existing voucher,
			// which lets CreateDeleteVoucherP2P find its row and add to it instead of inserting a
			// new one.
			if (issuedVoucher != null)
				vou = new TransVoucherSale(issuedVoucher, voucher, voucherSaleType);
			else
				vou = new TransVoucherSale(barcode, voucher, voucherSaleType);
			vou.DependantItems.Add(transArticle.ID);
			transArticle.AddItem(BL, vou);

			BL.RefreshTransactionItems();
			
			voucherValue = amount;
			
			return transArticle;
		}
		
		/// <summary>
		/// Returns the first voucher article flagged as a partial usage refund, or null when there
		/// is none or the transaction is null; CalculateVoucherDiscountsValue reuses it instead of
		/// selling a second refund voucher.
		/// </summary>
		TransArticle GetPartialVoucherUsageRefundArticle(Transaction transaction)
		{
			TransArticle voucherPartialUsageRefund = null;
			if (transaction != null)
			{
				foreach (TransArticle transArticle in transaction.GetItems(TransItem.ItemTypes.TransArticle, false))
					if (SafeConvert.ToBoolean(transArticle.GetCustomField(DbVoucherManagerVoucher.VoucherArticleFldConstant)) 
					    && SafeConvert.ToBoolean(transArticle.GetCustomField(DbVoucherManagerVoucher.IsVoucherPartialUsageRefund)))
					{
						voucherPartialUsageRefund = transArticle;
						break;
					}
			}
			return voucherPartialUsageRefund;
		}

		/// <summary>
		/// Filters keys before normal processing. Up, Down and Modifier are swallowed on voucher
		/// lines. DelPos is swallowed on voucher usages and voucher payments. The sell voucher key
		/// sells generated-barcode vouchers of the voucher whose ID is the key parameter. Totals
		/// recalculate voucher values, and the remaining keys open the disable and search tools or
		/// recharge a voucher.
		/// </summary>
		private void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
		{
			if (processed) 
				return;

			if (key.FunctionCode == (int)KeyType.Up || key.FunctionCode == (int)KeyType.Down || key.FunctionCode == (int)KeyType.Modifier)
			{
				TransItem transItem = BL.CurrentTransaction.GetSelected();
				if (transItem != null)
				{
					if (transItem is TransVoucherSale || transItem.GetCustomField(DbVoucherManagerVoucher.VoucherArticleFldConstant) != null)
						processed = true;
				}

				// Even when the selected line was not a voucher line, the keys are still blocked
				// if no last article is recorded and the last article in the transaction is a
				// voucher article.
				transItem = BL.CurrentTransaction.LastArticleEntered;
				if (transItem == null)
				{
					transItem = BL.CurrentTransaction.GetLastItemOf<TransArticle>();
					if (transItem != null && transItem.GetCustomField(DbVoucherManagerVoucher.VoucherArticleFldConstant) != null)
					{
						processed = true;
						return;
					}
				}
			}
			else if (key.FunctionCode == (int)KeyType.DelPos)
			{
				TransItem transItem = BL.CurrentTransaction.GetSelected();
				if (transItem != null && (transItem is TransVoucherUsage || transItem.GetCustomField("is_voucher_payment") != null))
				{
					processed = true;
					return;
				}
			}
			else if (key.FunctionCode == (int)KeyType.SellVoucher) // sell voucher
			{
				processed = true;

				DbVoucherManagerVoucher voucher = DbVoucherManagerVoucher.GetVoucherByID(BL, key.FunctionParameter);
				if (voucher == null)
				{
					BL.MsgError("Sale voucher with ID={0} not found", key.FunctionParameter);
					return;
				}

				// Sells one voucher per unit of the quantity buffer; a quantity of 0 sells none,
				// and the first barcode that cannot be generated stops the loop.
				int qty = Convert.ToInt32(BL.CurrentTransaction.GetQuantityBuffer());

				decimal? voucherValue = null;
			    for (int i = 0; i < qty; i++)
			    {
                    string barcode = GenerateAndCheckBarcode(voucher);
					if (String.IsNullOrEmpty(barcode)) return;
					SellVoucher(voucher, TransVoucherSale.VoucherSaleTypes.Manual, barcode, ref voucherValue, DbArticle.DiscountsSupplementsBehaviour.ApplyImmediately, null);
				}
				return;
			}
			else if (key.FunctionCode == (int)KeyType.Total1 || key.FunctionCode == (int)KeyType.Total2)
			{
				// Refund mode is used only when the customer is owed money, a refund voucher is
				// configured for the shop and no voucher has been redeemed in this transaction;
				// otherwise only gift voucher leftovers are recalculated.
				if (BL.CurrentTransaction.AmountToPay() < 0 && SafeConvert.ToInt32(BL.DB.Shop["refund_auto_voucher_id"]) > 0 && BL.CurrentTransaction.GetFirstItemOf<TransVoucherUsage>() == null)
					CalculateVouchersValues(BL.CurrentTransaction, true);
				else
					CalculateVouchersValues(BL.CurrentTransaction, false);
				return;
			}
			
			else if (key.FunctionCode == (int)KeyType.DeactivateVoucher)
			{
                // Both tools run only when the operator has the matching permission; otherwise the
                // key does nothing.
                if (BL.CheckPermission("DisableVoucher")) new DisableVouchers().RunDisableVouchers(BL);

			}
            else if (key.FunctionCode == (int)KeyType.SearchVoucher)
            {
                if (BL.CheckPermission("SearchVoucher")) new SearchVouchers().RunSearchVouchers(BL, this, key.FunctionParameter, key.SecondaryFunctionParameter);
            }
			else if (key.FunctionCode == (int)KeyType.ProcessRechargeVoucher)
			{
				ProcessRechargeVoucher();
			}
		}
		
		/// <summary>
		/// Returns the newest issue record for a barcode, or null. The central query is used when
		/// online and the voucher is not usable offline or demands an online check. The local table
		/// is read only when that central query did not run or returned null, so an empty central
		/// result does not fall back to it. On a split child delete, a central row whose value has
		/// changed is replaced by the local one.
		/// </summary>
		public IssuedVoucherData GetVoucherUsage(DbVoucherManagerVoucher voucher, string barcode, bool isSplitChildTransactionAndDelete)
		{
            DataTable tblUsage = null;

            // Get voucher information on-line
            if (BL.DB.Online)
            {
                if (!voucher.UsableOffline || voucher.OnlineCheck)
                {
                    string qry = string.Format("SELECT ttv.transaction_id, ttv.issue_date, ttv.expiration_date, ttv.usage_date, ttv.issue_value, ttv.current_value, t.delete_operator_id FROM trans_voucherman_vouchers ttv " +
                                                          "JOIN transactions t ON t.id=ttv.transaction_id " +
                                                          "WHERE ttv.barcode={0} ", SqlHelper.Quote(barcode));
                    if (voucher.IssueShopOnly)
                        qry += string.Format("AND t.shop_id={0} ", BL.DB.Shop.ID);

                    qry += "ORDER BY ttv.issue_date DESC";
                    tblUsage = BL.DB.CentralDbSelectDataTable(qry);
                }
            }

            // Get voucher information off-line if it's allowed
			if (tblUsage == null && voucher.UsableOffline)
			{
                // Get voucher usage
                string qryUsage = string.Format("SELECT * FROM trans_voucherman_vouchers WHERE barcode={0} ORDER BY issue_date DESC", SqlHelper.Quote(barcode));
				tblUsage = BL.DB.ExecuteDataTable(qryUsage);
			}
			else if (isSplitChildTransactionAndDelete && tblUsage != null && tblUsage.Rows.Count > 0)
			{
				DataRow rwRemoteUsage = tblUsage.Rows[0];
				if (System.Convert.ToDecimal(rwRemoteUsage["issue_value"]) != System.Convert.ToDecimal(rwRemoteUsage["current_value"]))
				{
					//We use local values since payments will be updated in background later and the master voucher won't be updated yet
					// Get voucher usage
					string qryUsage = string.Format("SELECT * FROM trans_voucherman_vouchers WHERE barcode={0} ORDER BY issue_date DESC", SqlHelper.Quote(barcode));
					tblUsage = BL.DB.ExecuteDataTable(qryUsage);
				}
			}

            IssuedVoucherData retVal = null;
            if (tblUsage != null && tblUsage.Rows.Count > 0)
            {
                DataRow row = tblUsage.Rows[0];
                retVal = new IssuedVoucherData();
                retVal.VoucherData = voucher;
                retVal.Barcode = barcode;
                // DataColumnCollection.Contains ignores case, so this also finds the lower-case
                // transaction_id column. Rows without these columns leave TransactionID at its
                // default and Deleted false.
                if (tblUsage.Columns.Contains("Transaction_Id"))
                {
                    retVal.TransactionID = SafeConvert.ToInt32(row["transaction_id"]);
                }
                retVal.IssueDate = Convert.ToDateTime(row["issue_date"]);
                retVal.IssueValue = Convert.ToDecimal(row["issue_value"]);
                retVal.CurrentValue = Convert.ToDecimal(row["current_value"]);
                retVal.ExpirationDate = Convert.ToDateTime(row["expiration_date"]);
                retVal.UsageDate = SafeConvert.ToNullableDate(row["usage_date"]);
                if (tblUsage.Columns.Contains("delete_operator_id"))
                {
                    retVal.Deleted = SafeConvert.ToInt32(row["delete_operator_id"]) > 0;
                }
            }

			return retVal;
		}

		/// <summary>
		/// An unknown card number is tried as a voucher barcode; once a voucher definition matches,
		/// the event counts as processed even if CheckVoucherBarcode then rejects the voucher.
		/// </summary>
		private void PM_OnCustomerNotFound(string cardNumber, CardInfo info, ref DbCustomer customer, ref bool processed)
		{

			decimal? voucherValue;
			DbVoucherManagerVoucher voucher = DbVoucherManagerVoucher.GetVoucherByBarcode(BL, cardNumber, out voucherValue);
			if (voucher == null)
				return;

			processed = true;
			CheckVoucherBarcode(cardNumber, voucher, ref voucherValue, 0, false);
		}

		/// <summary>
		/// Same as the card path but for unknown barcodes, and it does nothing when another handler
		/// has already processed the event.
		/// </summary>
		private void PM_OnBarcodeNotFound(BarcodeInfo info, ref string articleCode, ref bool processed)
		{
			if (processed)
				return;

			decimal? voucherValue;
			DbVoucherManagerVoucher voucher = DbVoucherManagerVoucher.GetVoucherByBarcode(BL, info.Barcode, out voucherValue);
			if (voucher == null)
				return;

			processed = true;
			CheckVoucherBarcode(info.Barcode, voucher, ref voucherValue, 0, false);
		}

        /// <summary>
        /// Central decision for a barcode. Duplicates in the transaction, offline-only limits and
        /// the external hook come first. An unknown or deleted barcode is then sold when the
        /// voucher is preprinted, otherwise reported. An issued voucher must be unused, unexpired
        /// and configured, and is applied as a discount or a payment. A qty of 0 means the quantity
        /// may be asked for; multiSell means qty comes from the series.
        /// </summary>
        private void CheckVoucherBarcode(string barcode, DbVoucherManagerVoucher voucher, ref decimal? voucherValue, int qty, bool multiSell)
        {
            if (!CheckVoucherBarcodeUsage(barcode))
                return;

            // Check if the current till has the privilege to offline redeem the voucher
            if (!BL.DB.Online && !voucher.UsableOffline)
            {
                BL.MsgError(Trl.T("This voucher cannot be used in offline mode"));
                return;
            }

            // Search for the voucher in the transactions database
            IssuedVoucherData issuedVoucher = GetVoucherUsage(voucher, barcode, false);
            ActionResults actionResult = ActionResults.NoAction;

            #region OnBeforeSellNewVoucher
            // Raise external plug-in hook for before issuing a new voucher
            if (OnBeforeSellNewVoucher != null)
            {
                Trace.Trc("PLUGIN VoucherManager: OnBeforeSellNewVoucher");
                OnBeforeSellNewVoucher(voucher, barcode, ref voucherValue, ref issuedVoucher, ref actionResult);                
            }

            if (actionResult == ActionResults.ExitProcedure)
            {
                return;
            }

            // A deleted earlier issue of the same barcode counts as not existing, so a new voucher
            // is sold under that barcode.
            if (issuedVoucher != null && issuedVoucher.Deleted)
            {
                Trace.Log("The voucher with barcode {0} is already present and has been deleted. Selling a new one.", barcode);
                issuedVoucher = null;
            }
            #endregion

            #region New Voucher
            // Voucher does not exist in the transactions database

            if (issuedVoucher == null)
            {

                #region Preprinted voucher
                // If the voucher is pre-printed, ask the user for sell confirmation
                if (voucher.IssueMode == DbVoucherManagerVoucher.IssueModes.PreprintedVoucher)
                {
                    // Refresh voucher, articles need to be updated.
                    voucher = DbVoucherManagerVoucher.GetVoucherByID(BL, voucher.ID);

                    int quantity = 1;

                    if (actionResult != ActionResults.ForceSellVoucher)
                    {
                        MessageBoxParameters pars = new MessageBoxParameters(Trl.T("Do you want to sell this voucher?"), MessageBoxParameters.Icons.Question);
                        pars.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
                        object result = BL.MessageBox(pars);
                        // Only a message box result of 0 confirms the sale; a barcode scan also
                        // closes the box, but with a non-integer result, which cancels.
                        if (!(result is int) || (int)result != 0)
                        {
                            return;
                        }

                        if (multiSell)
                        {
                            quantity = qty;
                        }
                        else if (qty == 0 && voucher.MultipleSell)
                        {
                            // If a quantity of 0 is typed, the first voucher below is still sold
                            // and the loop adds nothing.
                            KeypadParameters quantityPars = new KeypadParameters(Trl.T("Specify quantity"));
                            quantityPars.DefaultValue = "1";
                            KeypadResult quantityResult;
                            if (BL.NumericKeypad(quantityPars, out quantityResult))
                            {
                                quantity = quantityResult.IntValue;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                    // Issue the first one
                    SellVoucher(voucher, TransVoucherSale.VoucherSaleTypes.Manual, barcode, ref voucherValue, DbArticle.DiscountsSupplementsBehaviour.ApplyImmediately, null);
                    // Issue the other ones sequentially
                    for (int i = 1; i < quantity; i++)
                    {
                        
                        // With pattern "AB????" and barcode "AB0041" the next barcode is "AB0042".
                        // A barcode already issued and not deleted is skipped with a warning but
                        // still uses up one unit of quantity, so fewer vouchers are sold than
                        // asked for.
                        barcode = GetNextBarcode(voucher, barcode);
                        if (CheckVoucherBarcodeUsage(barcode))
                        {
                            IssuedVoucherData issuedCheck = GetVoucherUsage(voucher, barcode, false);
                            if (issuedCheck != null)
                            {
                                if (issuedCheck.Deleted)
                                {
                                    Trace.Log("The voucher with barcode {0} is already present and has been deleted. Selling a new one.", barcode);
                                }
                                else
                                {
                                    BL.MsgWarning(String.Format("Voucher {0} already exists.", barcode), int.MaxValue);
                                    continue;
                                }
                            }
                        
                            SellVoucher(voucher, TransVoucherSale.VoucherSaleTypes.Manual, barcode, ref voucherValue, DbArticle.DiscountsSupplementsBehaviour.ApplyImmediately, null);
                        }
                    }
                    return;
                }
                #endregion
                else
                {
                    if (!BL.DB.Online && !voucher.UsableOffline)
                    {
                        BL.MsgError(Trl.T("The till is not online, voucher check not possible."));
                        return;
                    }

                    BL.MsgError(Trl.T("Voucher not found"));
                }
                return;
            }
            #endregion

            #region Used Voucher
            // Voucher already present in transactions database

            if (issuedVoucher.UsageDate.HasValue)
            {
                BL.MsgError(Trl.T("This voucher was already used at {0:g}", issuedVoucher.UsageDate));
                return;
            }

            if (issuedVoucher.ExpirationDate < BL.BookkeepingDate)
            {
                BL.MsgError(Trl.T("This voucher is expired at {0:d}", issuedVoucher.ExpirationDate));
                return;
            }

            if (BL.CurrentTransaction.AmountToPay() == 0)
            {
                BL.MsgError(Trl.T("The amount to pay must be greater than 0 in order to add a voucher payment"));
                return;
            }

            if (issuedVoucher.VoucherData.UsageDiscountID == 0 && issuedVoucher.VoucherData.UsageVoucherID == 0)
            {
                BL.MsgError(Trl.T("Both fields Usage Discount and Usage Voucher are not set, then the voucher can't be use.\nCheck the voucher configuration."));
                return;
            }
            #endregion

            // Apply discount, voucher payment method
            BL.CurrentTransaction.NegativeQuantity = false;
            // While this is set, PM_OnBeforeAddVoucher overwrites the value of any DbVoucher being
            // added with the voucher's current value; the finally block clears it even if adding
            // fails.
            addingVoucherValue = issuedVoucher.CurrentValue;
            try
            {
                #region Gift Voucher
                // With a usage discount the voucher becomes a variable discount equal to its
                // current value, linked in both directions to its usage item. If that leaves money
                // owed back while totalling, and a refund voucher is configured, the refund
                // calculation runs at once.
                if (issuedVoucher.VoucherData.UsageDiscountID > 0)
                {
                        TransDiscount transDiscount = BL.CurrentTransaction.CreateTransDiscount(BL, BL.DB.GetDiscountByID(issuedVoucher.VoucherData.UsageDiscountID), addingVoucherValue);
                        if (transDiscount != null)
                        {
                            transDiscount.Data.IsVariable = true;
                            transDiscount.ManualDiscount = addingVoucherValue;
                            BL.CurrentTransaction.AddItemNoCheck(BL, transDiscount);
                            transDiscount.CalculateDiscount(BL, false);
                            transDiscount.SetCustomField("is_gift_voucher_payment", true);
                            TransVoucherUsage voucherUsage = new TransVoucherUsage(issuedVoucher);
                            voucherUsage.DependantItems.Add(transDiscount.ID);
                            transDiscount.DependantItems.Add(voucherUsage.ID);
                            transDiscount.AddItem(BL, voucherUsage);

                            BL.CurrentTransaction.CalculateTransTotal();
                            if (BL.InTotalState && BL.CurrentTransaction.AmountToPay() < 0 && SafeConvert.ToInt32(BL.DB.Shop["refund_auto_voucher_id"]) > 0)
                                CalculateVouchersValues(BL.CurrentTransaction, true);
                        }                        
                }
                #endregion
                #region Gift Voucher payment
                else
                {
                        // Without a usage discount the voucher becomes a payment added with amount
                        // 0 and the usage voucher's method. Earlier voucher difference items are
                        // removed before the usage item is linked to it.
                        TransPayment payment = BL.CurrentTransaction.AddPayment(BL, 0, 0, voucher.UsageVoucherID, 1);
                        if (payment != null)
                        {
                            payment.SetCustomField("is_gift_voucher_payment", true);

                            // Remove previous voucher difference item, if present
                            RemoveVoucherDifferenceItem(BL.CurrentTransaction);

                            TransVoucherUsage voucherUsage = new TransVoucherUsage(issuedVoucher);
                            voucherUsage.DependantItems.Add(payment.ID);
                            payment.DependantItems.Add(voucherUsage.ID);
                            payment.AddItem(BL, voucherUsage);
                        }
                }
                #endregion

                // When totalling and nothing is left to pay, the Total1 key is processed so the
                // transaction moves on without further input.
                BL.CurrentTransaction.CalculateTransTotal();
                if (BL.InTotalState && BL.CurrentTransaction.AmountToPay() <= 0)
                    BL.ProcessKey(new KeyData((int)KeyType.Total1));
                
            }
            finally
            {
                addingVoucherValue = 0;
            }
        }

        /// <summary>
        /// Returns false, after a warning, when the barcode is already used or already sold in the
        /// current transaction, so one barcode cannot appear twice in a transaction.
        /// </summary>
        private bool CheckVoucherBarcodeUsage(string barcode)
        {
            // Check if the voucher is already in use in the current transaction
            foreach (TransVoucherUsage voucherUsage in BL.CurrentTransaction.GetItems<TransVoucherUsage>())
            {
                if (voucherUsage.Data.Barcode == barcode)
                {
                    BL.MsgWarning(Trl.T("Voucher {0} already in use in the current transaction", barcode), int.MaxValue);
                    return false;
                }
            }
            // Check if the voucher is already sold in the current transaction
            foreach (TransVoucherSale voucherSale in BL.CurrentTransaction.GetItems<TransVoucherSale>())
            {
                if (voucherSale.Barcode == barcode)
                {
                    BL.MsgWarning(Trl.T("Voucher {0} already in use in the current transaction", barcode), int.MaxValue);
                    return false;
                }
            }
            return true;
        }
		
		/// <summary>
		/// Increments the digits at the pattern's '?' positions and copies every other character.
		/// "9999" becomes "10000", which is one digit too long, so the first digit is dropped and
		/// it wraps to "0000". An empty string is returned when the barcode does not match the
		/// pattern, the pattern has no '?', or those digits are not a number.
		/// </summary>
		private string GetNextBarcode(DbVoucherManagerVoucher voucher, string barcode)
		{
			string retVal = "";
			string pattern = voucher.BarcodePattern;
			if (BL.DB.WildcardMatch(barcode, pattern) && pattern.Contains("?"))
			{
                string frac = "";
                for (int i = 0; i < pattern.Length; i++)
                {
                    if (pattern[i] == '?')
                    {
                        frac += barcode[i];
                    }
                }

                int? nextFrac = SafeConvert.ToNullableInt32(frac);
				if (nextFrac.HasValue)
				{
					string nextFracString = (nextFrac.Value + 1).ToString().PadLeft(frac.Length, '0');
					if (nextFracString.Length > frac.Length) nextFracString = nextFracString.Substring(1, nextFracString.Length - 1);
					int nfspos = 0;
					for (int i = 0; i < pattern.Length; i++)
					{
						if (pattern[i] == '?')
						{
							retVal += nextFracString[nfspos++];
						}
						else
						{
							retVal += barcode[i];
						}
					}
				}
			}
			return retVal;
		}
		
		/// <summary>
		/// Overrides the value of a voucher being added with the value set in CheckVoucherBarcode;
		/// outside that window addingVoucherValue is 0 and the voucher keeps its own value.
		/// </summary>
		void PM_OnBeforeAddVoucher(DbVoucher voucher, ref bool removeVoucher)
		{
			if (addingVoucherValue > 0)
			{
				voucher.Value = addingVoucherValue;
			}
		}
		
        /// <summary>
        /// After an article is added: a voucher article added manually during invoicing of a
        /// reservation transaction is turned into real voucher sales, and its discounts are moved
        /// to them. After a voucher payment that is not a gift voucher, the refund voucher
        /// calculation may run.
        /// </summary>
        void PM_OnAfterAddItem(TransItem item)
        {
            if (item is TransArticle)
            {
                TransArticle transArticle = (TransArticle)item;

				// All conditions must hold: the reservation custom field is set on the owner
				// transaction, the article list is loaded, the entry was manual, the article is a
				// voucher sale article, invoicing is in progress, and the article is not already
				// flagged as a voucher article.
				if (!String.IsNullOrEmpty(DbVoucherManagerVoucher.ArtResNDelReservationGuid) && transArticle.OwnerTransaction != null && transArticle.OwnerTransaction.GetCustomField(DbVoucherManagerVoucher.ArtResNDelReservationGuid) != null && voucherArticles != null && transArticle.Entered == TransItem.EnterMode.Manually && voucherArticles.Contains(transArticle.Data.ID.ToString(CultureInfo.InvariantCulture)) && CheckInvoiceStatus(transArticle.OwnerTransaction) 
					&& !SafeConvert.ToBoolean(transArticle.GetCustomField(DbVoucherManagerVoucher.VoucherArticleFldConstant)))
				{
					// Setting the flag to false makes the field non-null, which
					// PM_OnBeforeKeyPress treats as a voucher article, while SafeConvert.ToBoolean
					// checks still read it as not flagged.
					transArticle.SetCustomField(DbVoucherManagerVoucher.VoucherArticleFldConstant, false);
					bool abort;
					ArrayList originalArticles = BL.CurrentTransaction.GetItems(typeof(TransArticle), false);

					SellVoucherArticles(transArticle.Data, SafeConvert.ToInt32(transArticle.GetQuantity(BL)), out abort);
					// abort is true when every barcode was sold; only then are the new articles
					// found and the original one removed.
					if (abort)
					{
						// Move discounts of the original article to the sold voucher articles
						List<TransArticle> soldVoucherArticles = new List<TransArticle>();
						foreach (TransArticle currentArticle in BL.CurrentTransaction.GetItems(typeof(TransArticle), false))
							if (!originalArticles.Contains(currentArticle))
								soldVoucherArticles.Add(currentArticle);

						foreach (TransDiscount transDiscount in transArticle.GetItems(typeof(TransDiscount), false))
						{
							// Amount discounts are split evenly and rounded to 2 places, with the
							// rounding remainder added to the first article: 10.00 over 3 articles
							// gives 3.34, 3.33 and 3.33.
							if (transDiscount.Data.Type == DbDiscount.DiscountType.Amount)
							{
								// Split absolute discount
								decimal discPerArticle = Util.Round(transDiscount.ManualDiscount / soldVoucherArticles.Count, 2);
								decimal remainingDiscPerArticle = transDiscount.ManualDiscount - (discPerArticle * soldVoucherArticles.Count);

								foreach (TransArticle voucherArticle in soldVoucherArticles)
								{
									TransDiscount newDisc = (TransDiscount)transDiscount.GetACopy(BL, true);
									newDisc.ManualDiscount = discPerArticle + remainingDiscPerArticle;
									remainingDiscPerArticle = 0;
									voucherArticle.AddItem(BL, newDisc);
								}
							}
							else
							{
								// Recreate as absolute discount

								decimal fullDiscount = decimal.MinusOne * transDiscount.CalculateDiscountAmount(BL, transArticle.GetTotalDiscountedPrice(BL), 1, BL.Round);
								decimal discPerArticle = Util.Round(fullDiscount / soldVoucherArticles.Count, 2);
								decimal remainingDiscPerArticle = fullDiscount - (discPerArticle * soldVoucherArticles.Count);
								
								foreach (TransArticle voucherArticle in soldVoucherArticles)
								{
									TransDiscount newDisc = (TransDiscount)transDiscount.GetACopy(BL, true);
									newDisc.Data.Type = DbDiscount.DiscountType.Amount;
									newDisc.ManualDiscount = discPerArticle + remainingDiscPerArticle;
									remainingDiscPerArticle = 0;
									voucherArticle.AddItem(BL, newDisc);
								}
							}
						}
						// The original article goes last, after its discounts have been copied
						// onto the sold voucher articles.
						this.BL.CurrentTransaction.RemoveItem(transArticle);
					}	
				}
			}


			else if (item is TransPayment)
			{
				TransPayment payment = item as TransPayment;
				if (payment == null)
					return;

				// Refund mode runs only in total state, when the amount to pay less the non-food
				// amount is below 0 and a refund voucher is configured.
				if (payment.IsVoucher && payment.GetCustomField("is_gift_voucher_payment") == null && BL.InTotalState && BL.CurrentTransaction.AmountToPay() - BL.CurrentTransaction.GetNonFoodAmount(BL) < 0 && SafeConvert.ToInt32(BL.DB.Shop["refund_auto_voucher_id"]) > 0)
					CalculateVouchersValues(BL.CurrentTransaction, true);
			}
        }

        /// <summary>
        /// Returns true if any item of the transaction, including nested ones, has
        /// INVOICING_IN_PROGRESS set to true.
        /// </summary>
        private bool CheckInvoiceStatus(Transaction ownerTransaction)
        {
            bool invoiceInProgress = false;
            foreach (TransItem item in ownerTransaction.GetItems(typeof(TransItem), true))
            {
                if (
                    SafeConvert.ToBoolean(item.GetCustomField("INVOICING_IN_PROGRESS"))
                    )
                {
                    invoiceInProgress = true;
                }
            }
            return invoiceInProgress;
        }

        /// <summary>
        /// True when any payment or discount has the gift voucher flag set to true; this decides
        /// whether CalculateVouchersValues does anything outside refund mode.
        /// </summary>
        private bool IsGiftVoucherPresent(Transaction transaction)
        {
            foreach (TransPayment payment in transaction.GetItems<TransPayment>())
                if (payment.GetCustomField("is_gift_voucher_payment") != null && (bool)payment.GetCustomField("is_gift_voucher_payment"))
                    return true;

            foreach (TransDiscount discount in transaction.GetItems<TransDiscount>())
                if (discount.GetCustomField("is_gift_voucher_payment") != null && (bool)discount.GetCustomField("is_gift_voucher_payment"))
                    return true;

            return false;
        }
		
		/// <summary>
		/// Works out how much voucher value is left over, then clears the old difference items so
		/// the caller can replace them. CheckVoucherDifference first builds the difference article,
		/// whose total is added, and voucher difference payments are subtracted. In the refund case
		/// with neither of them, the negative amount to pay is subtracted, so -12.50 gives 12.50.
		/// </summary>
		decimal GetVoucherDifferenceValue(Transaction transaction)
		{
			decimal retVal = 0;

			// Get rid of old transaction items which need to be recalculated
			transaction.CheckVoucherDifference(BL, false);

			// Get voucher difference article
			TransArticle difference = transaction.GetVoucherDifference(BL);
			if (difference != null)
			{
				retVal += difference.GetTotalPrice(BL);
			}
			
			// Sum all cash payments differences as payment differneces, which will be removed
			foreach (TransPayment payment in transaction.GetPayments(BL))
			{
				if (payment.Entered == TransItem.EnterMode.VoucherDifference)
				{
					retVal -= payment.Amount;
				}
			}
			
			// In case of return add the remainig amount
			if (difference == null && transaction.GetPayments(BL).Length == 0 && BL.CurrentTransaction.AmountToPay() < 0 && SafeConvert.ToInt32(BL.DB.Shop["refund_auto_voucher_id"]) > 0)
				retVal -= transaction.AmountToPay();
			
			// Get rid of old transaction items which need to be recalculated
			RemoveVoucherDifferenceItem(transaction);
			
			return retVal;
		}
		
		/// <summary>
		/// Deletes the voucher difference article and every payment entered as a voucher
		/// difference, then refreshes the item list.
		/// </summary>
		void RemoveVoucherDifferenceItem(Transaction transaction)
		{
			TransArticle voucherDifference = transaction.GetVoucherDifference(BL);
			if (voucherDifference != null)
			{
				transaction.DeleteItem(BL, voucherDifference, true);
			}
			
			foreach (TransPayment payment in transaction.GetPayments(BL))
			{
				if (payment.Entered == TransItem.EnterMode.VoucherDifference)
				{
					transaction.RemoveItem(payment);
				}
			}
			
			BL.RefreshTransactionItems();
		}

	    /// <summary>
	    /// Handles the leftover for gift voucher payments. The last payment whose allowed range
	    /// holds the leftover is chosen; PrintAnotherVoucher takes the configured min and max,
	    /// UpdateVoucherValue has no upper limit, and other modes allow only 0. The leftover is
	    /// then taken off the payment or sold as a new difference voucher. The return value is what
	    /// is still outstanding, or 0 when nothing was chosen.
	    /// </summary>
	    decimal CalculateVoucherPaymentsValue(Transaction transaction)
		{
			decimal? voucherValue = GetVoucherDifferenceValue(transaction);
			TransPayment chosenPayment = null;
			foreach (TransPayment payment in transaction.GetItems<TransPayment>())
			{
				if (payment.GetCustomField("is_gift_voucher_payment") != null && (bool)payment.GetCustomField("is_gift_voucher_payment"))
				{
					decimal minRefundAmount = 0;
					decimal maxRefundAmount = 0; 
					TransVoucherUsage usage = payment.GetFirstItemOf<TransVoucherUsage>();
					if (usage != null)
					{
						if (usage.Data.VoucherData.PartialUsageMode == DbVoucherManagerVoucher.PartialUsageModes.PrintAnotherVoucher)
						{
							minRefundAmount = usage.Data.VoucherData.MinRefundAmount;
							maxRefundAmount = usage.Data.VoucherData.MaxRefundAmount;
						}
						else if (usage.Data.VoucherData.PartialUsageMode == DbVoucherManagerVoucher.PartialUsageModes.UpdateVoucherValue)
						{
							maxRefundAmount = decimal.MaxValue;
						}
					}
					
					// A leftover of 7.50 with min 5 and max 50 selects the payment; a leftover of
					// 3 does not.
					if (voucherValue >= minRefundAmount && voucherValue <= maxRefundAmount)
					{
						chosenPayment = payment;
					}
					
				}
			}
			
			// Recalculate difference values
			if (chosenPayment != null && voucherValue > 0)
			{
				int voucherPartialUsageID = 0;
				TransVoucherUsage usage = chosenPayment.GetFirstItemOf<TransVoucherUsage>();
				if (usage != null)
				{
					switch (usage.Data.VoucherData.PartialUsageMode)
					{
						case DbVoucherManagerVoucher.PartialUsageModes.UpdateVoucherValue:
							// Lowering the payment by the leftover leaves the rest on the voucher,
							// so nothing remains to refund.
							chosenPayment.Amount -= (decimal)voucherValue;
							RemoveVoucherDifferenceItem(transaction);
							voucherValue = 0;
							break;

						case DbVoucherManagerVoucher.PartialUsageModes.PrintAnotherVoucher:
							voucherPartialUsageID = usage.Data.VoucherData.PartialUsageVoucherID;
							// A partial usage voucher ID of 0 or less means the leftover is sold
							// as a new voucher of the same definition.
							if (voucherPartialUsageID <= 0) voucherPartialUsageID = usage.Data.VoucherData.ID;
							break;
					}
				}
				else
					voucherPartialUsageID = SafeConvert.ToInt32(chosenPayment.VoucherData["partial_usage_voucher_id"]);

				if (voucherPartialUsageID != 0)
				{
					DbVoucherManagerVoucher partialVoucher = DbVoucherManagerVoucher.GetVoucherByID(BL, voucherPartialUsageID);
					string barcode = GenerateAndCheckBarcode(partialVoucher);
					// If no barcode can be generated, the leftover is returned unsold; the
					// difference items are already gone by then.
					if (String.IsNullOrEmpty(barcode)) return (decimal)voucherValue;				
					SellVoucher(partialVoucher, TransVoucherSale.VoucherSaleTypes.Difference, barcode, ref voucherValue, DbArticle.DiscountsSupplementsBehaviour.ApplyImmediately, null);
				}
				RemoveVoucherDifferenceItem(transaction);
			}
			else
			{
				// Nothing chosen or nothing left over: the result is 0 and the transaction's own
				// difference check runs again.
				voucherValue = 0;
				transaction.CheckVoucherDifference(BL, false);
			}
			
			return (decimal)voucherValue;
		}
		
		/// <summary>
		/// Handles the leftover for gift voucher discounts. It sums their issued values, chooses
		/// the one with the smallest TotalDiscount (ties go to the later one) and takes the largest
		/// discounted threshold. The difference is then lowered on the discount, sold as a refund
		/// voucher or added as a discount difference article. Any exception is logged and the value
		/// reached so far is returned.
		/// </summary>
		decimal CalculateVoucherDiscountsValue(Transaction transaction)
		{

			decimal? voucherValue = default(decimal);
			decimal retVal = 0;
			try
			{
				decimal maxDiscountThreshold = 0;
				decimal issuedVoucherValue = 0;
				decimal deltaVouchersValue = 0;
				TransDiscount chosenDiscount = null;
				TransVoucherUsage chosenVoucher = null;
				List<TransVoucherUsage> partialUsageMode2Vouchers = new List<TransVoucherUsage>();
				
				foreach (TransDiscount discount in transaction.GetItems<TransDiscount>())
				{
					if (discount.GetCustomField("is_gift_voucher_payment") != null && (bool)discount.GetCustomField("is_gift_voucher_payment"))
					{
						TransVoucherUsage usage = discount.GetFirstItemOf<TransVoucherUsage>();
						if (usage != null)
						{
							if (chosenDiscount == null || chosenDiscount.TotalDiscount >= discount.TotalDiscount)
							{
								chosenDiscount = discount;
								chosenVoucher = usage;
							}
							
							// Each gift voucher discount must have exactly one applied threshold;
							// anything else throws and ends in the catch block.
							if (discount.AppliedThresholds == null || discount.AppliedThresholds.Count != 1)
								throw new ApplicationException("VoucherManagerPlugin: Unexpected number of discount thresholds");
							if (Math.Abs(discount.AppliedThresholds[0].AmountDiscounted) > Math.Abs(maxDiscountThreshold))
								maxDiscountThreshold = discount.AppliedThresholds[0].AmountDiscounted;
							
							issuedVoucherValue += discount.ManualDiscount;
							deltaVouchersValue -= discount.TotalDiscount;
							if (usage.Data.VoucherData.PartialUsageMode == DbVoucherManagerVoucher.PartialUsageModes.PrintAnotherVoucher)
								partialUsageMode2Vouchers.Add(usage);
						}
					}
				}
				
				if (chosenVoucher == null)
				{
					retVal = 0;
					return retVal;
				}
				
				// With 50 issued and a largest threshold of 35, the leftover is 15. For sumRefund,
				// TotalDiscount values of -20 and -15 make the delta 35, so 50 issued gives 15.
				voucherValue = issuedVoucherValue - maxDiscountThreshold;
				decimal sumRefund = issuedVoucherValue - deltaVouchersValue;
				if (voucherValue > 0)
				{
					// Once there is a leftover, every PrintAnotherVoucher usage is marked as fully
					// used, because the rest is reissued.
					foreach (TransVoucherUsage usage in partialUsageMode2Vouchers)
					{
						usage.UsedAmount = usage.Data.CurrentValue;
					}
				}
				
				if (chosenDiscount != null && voucherValue > 0)
				{
					switch (chosenVoucher.Data.VoucherData.PartialUsageMode)
					{
						case DbVoucherManagerVoucher.PartialUsageModes.UpdateVoucherValue:
							chosenDiscount.ManualDiscount -= (decimal)voucherValue;
							break;

						case DbVoucherManagerVoucher.PartialUsageModes.PrintAnotherVoucher:
							// An existing partial usage refund article is reset to the leftover
							// instead of selling another voucher, so repeated totals keep a single
							// refund line.
							TransArticle difference = GetPartialVoucherUsageRefundArticle(BL.CurrentTransaction);
							if (difference == null)
							{
								int voucherPartialUsageID = chosenVoucher.Data.VoucherData.PartialUsageVoucherID;
								if (voucherPartialUsageID <= 0) voucherPartialUsageID = chosenVoucher.Data.VoucherData.ID;
								if (voucherPartialUsageID != 0)
								{
									DbVoucherManagerVoucher partialVoucher = DbVoucherManagerVoucher.GetVoucherByID(BL, voucherPartialUsageID);
									string barcode = GenerateAndCheckBarcode(partialVoucher);
									if (String.IsNullOrEmpty(barcode)) return (decimal)voucherValue;
									difference = SellVoucher(partialVoucher, TransVoucherSale.VoucherSaleTypes.Difference, barcode, ref voucherValue, DbArticle.DiscountsSupplementsBehaviour.ApplyAtTransactionTotalCalc, null);
									difference.SetCustomField(DbVoucherManagerVoucher.IsVoucherPartialUsageRefund, true);
								}
							}
							else
							{
								difference.SetTotalPrice((decimal) voucherValue);
							}
							// In both branches the refund line's total is then reduced by
							// sumRefund.
							difference.SetTotalPrice(difference.GetTotalPrice(BL) - sumRefund);
							break;

						case DbVoucherManagerVoucher.PartialUsageModes.NoChange:
							
							AddDiscountDifferenceArticle((decimal)voucherValue, chosenDiscount, chosenVoucher);
							break;
					}
				}
				else if (voucherValue > 0)
				{
					AddDiscountDifferenceArticle((decimal)voucherValue, chosenDiscount, chosenVoucher);
					voucherValue = 0;
				}
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Could not refund partial used vouchers", false);
			}

			return (decimal)voucherValue;
		}
		
		/// <summary>
		/// Adds the voucher's discount difference article at exactly refundAmount, with the same
		/// fixed-price settings as sold vouchers. The usage discount ID is stored in
		/// voucher-discount-id. If the article cannot be found, only an error is shown.
		/// </summary>
		void AddDiscountDifferenceArticle(decimal refundAmount, TransDiscount usageDiscount, TransVoucherUsage usageVoucher)
		{
                DbArticle article = BL.DB.GetArticleByCode(BL.DB.GetArticleCodeByID(usageVoucher.Data.VoucherData.DiscountDifferenceArticleID));
                if (article == null)
                {
                    BL.MsgError(Trl.T("Discount difference article for voucher {0} - {1} not found", usageVoucher.Data.VoucherData.Code, usageVoucher.Data.VoucherData.Description));
                    return;
                }

                article.PromptPrice = false;
                article.PrintCoupon = false;
                article.DiscountSupplementBehaviour = DbArticle.DiscountsSupplementsBehaviour.ApplyAtTransactionTotalCalc;
                article.NoPriceChange = true;
                article.ExcludedFromService = true;
                article.MeasureUnitID = 1;
                article.SubsidyGroupID = 0;
                article.IsAddition = false;
                article.IsContainer = false;

                DbPrice price = new DbPrice();
                price.Price = refundAmount;
                TransArticle transArticle = BL.CurrentTransaction.CreateTransArticle(BL, BL.CurrentTransaction, article, new DbPrice[] { price });
                transArticle.SetUnitPrice(refundAmount);
                transArticle.SetTotalPrice(refundAmount);
                transArticle.SetCustomField("voucher-discount-id", usageDiscount.ID);
                BL.CurrentTransaction.AddItemNoCheck(BL, transArticle);
		}
		
		/// <summary>
		/// In the normal mode it recalculates discount and payment leftovers, and only when a gift
		/// voucher is present. In refund mode it offers a refund voucher for the positive leftover.
		/// A declined offer stores the amount in refund_auto_voucher_ask so it is not offered
		/// again, until PM_OnBeforeCheckVoucherDifference clears it in a transaction without gift
		/// vouchers.
		/// </summary>
		void CalculateVouchersValues(Transaction transaction, bool askAddRefoundVoucher)
		{
            decimal? voucherValue  = 0;

			if (!askAddRefoundVoucher && IsGiftVoucherPresent(transaction))
			{
				voucherValue += CalculateVoucherDiscountsValue(transaction);
				voucherValue += CalculateVoucherPaymentsValue(transaction);
				transaction.CalculateTransTotal();
			}
			else if (askAddRefoundVoucher)
			{
				voucherValue = this.GetVoucherDifferenceValue(transaction);
				if (voucherValue > 0 && SafeConvert.ToDecimal(transaction.GetCustomField("refund_auto_voucher_ask"), null) == 0)
				{
					int autoVoucherID = SafeConvert.ToInt32(BL.DB.Shop["refund_auto_voucher_id"]);
					DbVoucherManagerVoucher refundVoucher = DbVoucherManagerVoucher.GetVoucherByID(BL, autoVoucherID);
					if (refundVoucher != null)
					{
						string barcode = GenerateAndCheckBarcode(refundVoucher);
						if (!String.IsNullOrEmpty(barcode))
						{
							bool accept = true;
							
							// The shop setting decides whether the operator may decline; otherwise
							// the refund voucher is only announced and always sold.
							if (SafeConvert.ToBoolean(BL.DB.Shop["refund_auto_voucher_ask"]))
							{
								accept = BL.MsgQuestion(Trl.T("Do you want to generate a refund voucher of amount {0:N}?", voucherValue), int.MaxValue);
							}
							else
							{
								BL.MsgInfo(Trl.T("A refund voucher of amount {0:N}\nwill be generated.", voucherValue), int.MaxValue);
							}
							
							if (accept)
							{
								SellVoucher(refundVoucher, TransVoucherSale.VoucherSaleTypes.Refund, barcode, ref voucherValue, DbArticle.DiscountsSupplementsBehaviour.ApplyImmediately, null);
								transaction.CalculateTransTotal();
								BL.RefreshTransactionItems();
							}
							else
							{
								transaction.SetCustomField("refund_auto_voucher_ask", voucherValue);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the declined refund marker only when the transaction holds no gift voucher, so
		/// the refund offer can come back.
		/// </summary>
		private void PM_OnBeforeCheckVoucherDifference(Transaction transaction, ref bool askDifference, ref bool interruptOperation)
		{
			if (!IsGiftVoucherPresent(transaction) && SafeConvert.ToDecimal(transaction.GetCustomField("refund_auto_voucher_ask"), null) != 0)
			{
				transaction.DeleteCustomField("refund_auto_voucher_ask");
			}
		}
		
        /// <summary>
        /// Before closing, it recalculates voucher values, then prints a ticket for each sold
        /// voucher that is not preprinted. A missing template or printer sets processed and stops
        /// at that voucher; tickets already printed are not undone.
        /// </summary>
        private void PM_OnBeforeCloseTransaction(Transaction transaction, ref bool processed)
        {
            CalculateVouchersValues(transaction, false);
            #region Print Bill / Postprint
            foreach (TransVoucherSale voucherSale in transaction.GetItems<TransVoucherSale>())
            {
                if (voucherSale.Data.IssueMode != DbVoucherManagerVoucher.IssueModes.PreprintedVoucher)
                {
                    string templateXslt = BL.DB.GetTemplateByIDOrFile(voucherSale.Data.TicketTemplateID, "TicketTemplate.xslt");

                    DbPrintoutTemplate docTgp = BL.DB.GetPrintoutTemplateByID(voucherSale.Data.TicketTemplateID);

                    if (string.IsNullOrEmpty(templateXslt))
                    {
                        BL.MsgError(Trl.T("Cannot retrieve ticket template, the voucher {0} cannot be printed", voucherSale.Barcode));
                        processed = true;
                        return;
                    }

                    // A copy is stripped down to the article that owns this voucher sale and that
                    // sale alone, so the printout shows one voucher and the real transaction stays
                    // untouched.
                    Transaction t = (Transaction)transaction.GetACopy(BL, true, false);
                    foreach (TransArticle art in t.GetItems<TransArticle>())
                    {
                        bool existsVoucher = false;
                        foreach (TransVoucherSale tvs in art.GetItems<TransVoucherSale>())
                        {
                            if (tvs.ID == voucherSale.ID)
                            {
                                existsVoucher = true;
                            }
                            else
                            {
                                art.DeleteItem(BL, tvs);
                            }
                        }

                        if (!existsVoucher)
                        {
                            t.DeleteItem(BL, art);
                        }
                    }

                    XmlStringWriter xsw = new XmlStringWriter();
                    t.SerializeToPrinter(BL, xsw);
                    string xmlData = xsw.ToString();

                    // Invoice templates go to the ticket printer, or else to the bill or fiscal
                    // printer. Page print templates go to PrintReceiptInvoice. Other template
                    // types print nothing.
                    if (docTgp.Type == DbPrintoutTemplate.TemplateType.Invoice)
                    {
                        string printData = BL.TransformXmlData(xmlData, templateXslt);

                        if (BL.IsTicketPrinterPresent())
                        {
                            if (!BL.PrintTicket(printData))
                            {
                                BL.MsgError(Trl.T("Unable to print the voucher, operation aborted"));
                                processed = true;
                                return;
                            }
                        }
                        else if (BL.IsPrinterPresent() || BL.IsFiscalPrinterPresent())
                        {
                            BL.PrintBill(printData, true, false);
                        }
                        else
                        {
                            BL.MsgError(Trl.T("No printer available to print the voucher, operation aborted"));
                            processed = true;
                            return;
                        }
                    }
                    else if (docTgp.Type == DbPrintoutTemplate.TemplateType.PageprintPrinter)
                    {
                        string printData = BL.TransformXmlDataPageProcess(xmlData, templateXslt);

                        BL.PrintReceiptInvoice(printData, SlipPrinterPrinterData.PrintType.Continous, transaction);
                    }
                }
            }
            #endregion
        }
		
		/// <summary>
		/// Runs the statement through BL.DB.ExecuteNonQuery and passes it to ExecuteSqlStatements;
		/// a local failure is only logged, and the statement is passed on either way.
		/// </summary>
		void ExecuteAndBroadcastSQL(string sql)
		{
			try
			{
				BL.DB.ExecuteNonQuery(sql);
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, false);
			}
			BL.MSP.ExecuteSqlStatements(new string[] {sql});
		}
		
	    /// <summary>
	    /// After closing, each redeemed voucher's balance is reduced by its used amount, and each
	    /// sold voucher gets its row inserted or topped up.
	    /// </summary>
	    public void PM_OnAfterCloseTransaction(Transaction transaction)
	    {
	        foreach (TransVoucherUsage usage in transaction.GetItems<TransVoucherUsage>())
	            DecreaseVoucherBalancesP2P(usage.Data, usage.UsedAmount);

            foreach (TransVoucherSale sale in transaction.GetItems<TransVoucherSale>())
                CreateDeleteVoucherP2P(sale, true);
        }
		
		/// <summary>
		/// Only offline-usable vouchers have rows to keep. Inserting takes the owner article's unit
		/// price, or 0 if it is deleted. A recharge whose row exists with the same definition,
		/// barcode and issue date adds to current_value. Any other sale inserts a row whose issue
		/// and current values match, with expiry at bookkeeping date plus ValidityDays. Deleting
		/// removes every row with that barcode, whatever its issue date.
		/// </summary>
		void CreateDeleteVoucherP2P(TransVoucherSale voucher, bool toInsert)
		{
			if (voucher.Data.UsableOffline)
			{
				TransArticle transArticle = (TransArticle)voucher.Owner;
				decimal selectedAmount = 0;
                if (!transArticle.Deleted)
					selectedAmount = transArticle.GetUnitPrice(BL);

				string query;
				if (toInsert)
				{
                    object isUpdate = null;
                    if (voucher.IssuedVoucher != null)
                    {
                        string qryExists = string.Format("SELECT 1 FROM trans_voucherman_vouchers WHERE voucherman_voucher_id = {0} AND barcode = {1} AND issue_date = {2} ",
                                                              voucher.Data.ID, SqlHelper.Quote(voucher.Barcode), SqlHelper.TO_DATE(voucher.IssuedVoucher.IssueDate));
                        isUpdate = BL.DB.ExecuteScalar(qryExists);
                    }

                    if (isUpdate != null)
                    {
                        query = string.Format("UPDATE trans_voucherman_vouchers SET current_value = current_value + {3} WHERE voucherman_voucher_id = {0} AND barcode = {1} AND issue_date = {2} ",
                                                  voucher.Data.ID, SqlHelper.Quote(voucher.Barcode), SqlHelper.TO_DATE(voucher.IssuedVoucher.IssueDate),
                                                  SqlHelper.TO_NUMBER(selectedAmount));
                    }
                    else 
                    {
                        query = string.Format("INSERT INTO trans_voucherman_vouchers (voucherman_voucher_id, barcode, issue_value, current_value, issue_date, expiration_date) VALUES ({0},{1},{2},{2},{3},{4})",
                                                  voucher.Data.ID, SqlHelper.Quote(voucher.Barcode), SqlHelper.TO_NUMBER(selectedAmount), 
                                                  SqlHelper.TO_DATE(voucher.OwnerTransaction.TransDate), SqlHelper.TO_DATE(voucher.OwnerTransaction.BookkeepingDate.AddDays(voucher.Data.ValidityDays)));
                    }
				}
				else
				{
					query = string.Format("DELETE FROM trans_voucherman_vouchers WHERE barcode = {0}", SqlHelper.Quote(voucher.Barcode));
				}
				if (!string.IsNullOrEmpty(query))
				{
					ExecuteAndBroadcastSQL(query);
				}
			}
		}
		
		/// <summary>
		/// Subtracts the amount from the matching row of an offline-usable voucher, then fixes the
		/// usage date. A balance going from 20 to 0 records now as the usage date unless one
		/// exists. A negative amount, such as -20 on a reversal, raises the balance back above 0
		/// and clears it.
		/// </summary>
		void DecreaseVoucherBalancesP2P(IssuedVoucherData voucher, decimal amount)
		{
			if (voucher.VoucherData.UsableOffline)
			{
				string query = string.Format("UPDATE trans_voucherman_vouchers SET current_value=current_value-({0})WHERE barcode={1} AND issue_date={2} ", 
					SqlHelper.TO_NUMBER(amount), SqlHelper.Quote(voucher.Barcode), SqlHelper.TO_DATE(voucher.IssueDate));
				ExecuteAndBroadcastSQL(query);

				if (amount < 0)
					query = string.Format("UPDATE trans_voucherman_vouchers SET usage_date=NULL WHERE barcode={0} AND issue_date={1} AND current_value > 0", SqlHelper.Quote(voucher.Barcode), SqlHelper.TO_DATE(voucher.IssueDate));
				else
					query = string.Format("UPDATE trans_voucherman_vouchers SET usage_date=COALESCE(usage_date,{0}) WHERE barcode={1} AND issue_date={2} AND current_value <= 0", SqlHelper.TO_DATE(DateTime.Now), SqlHelper.Quote(voucher.Barcode), SqlHelper.TO_DATE(voucher.IssueDate));

				ExecuteAndBroadcastSQL(query);
			}
		}

		/// <summary>
		/// Adds voucher details to the printout of any payment or discount that owns a voucher
		/// usage. Normally current is CurrentValue and new is CurrentValue minus the amount, so 50
		/// and a payment of 20 give 30. For stornoed or deleted transactions the values are read
		/// again and new is that value plus the absolute amount.
		/// </summary>
		private void PM_OnSerializeToPrinterTransItemInElement(XmlStringWriter writer, TransItem item)
		{
			decimal amount = 0;
			TransVoucherUsage voucherUsage = null;
			if (item.ItemType == TransItem.ItemTypes.TransPayment)
			{
				TransPayment payment = (TransPayment)item;
				voucherUsage = payment.GetFirstItemOf<TransVoucherUsage>();
				if (voucherUsage != null)
					amount = payment.Amount;
			}
			if (item.ItemType == TransItem.ItemTypes.TransDiscount)
			{
				TransDiscount discount = (TransDiscount)item;
				voucherUsage = discount.GetFirstItemOf<TransVoucherUsage>();
				if (voucherUsage != null)
				{
					// Discount totals are negated so that they are treated like payment amounts in
					// the value calculation below.
					amount = -discount.TotalDiscount;
				}
			}

			if (voucherUsage != null)
			{
				writer.WriteElement("voucherman-code", voucherUsage.Data.VoucherData.Code);
				writer.WriteElement("voucherman-description", voucherUsage.Data.VoucherData.Description);
				writer.WriteElement("voucherman-barcode", voucherUsage.Data.Barcode);
				writer.WriteElement("voucherman-issue-value", voucherUsage.Data.IssueValue);
				writer.WriteElement("voucherman-issue-date", voucherUsage.Data.IssueDate.ToString("d", Trl.LocalFormat));
				writer.WriteElement("voucherman-expiration-date", voucherUsage.Data.ExpirationDate.ToString("d", Trl.LocalFormat));
				
				decimal oldValue = voucherUsage.Data.CurrentValue;
				decimal outValue = voucherUsage.Data.CurrentValue;
				if (item.Owner != null && (((Transaction)item.Owner).StornoDetails != null || ((Transaction)item.Owner).DeleteCashierID > 0))
				{
					decimal? voucherValue;
					DbVoucherManagerVoucher voucher = DbVoucherManagerVoucher.GetVoucherByBarcode(BL, voucherUsage.Data.Barcode, out voucherValue);
					// If the voucher or its issue can no longer be found, the remaining elements
					// are left out; the ones written above stay.
					if (voucher == null) return;
					IssuedVoucherData usage = GetVoucherUsage(voucher, voucherUsage.Data.Barcode, false);
					if (usage == null) return;
					oldValue = usage.CurrentValue + Math.Abs(amount);
					outValue = usage.CurrentValue;
				}
				else
				{
					oldValue -= amount;
				}
				
				writer.WriteElement("voucherman-current-value", outValue);
				writer.WriteElement("voucherman-new-value", oldValue);

				writer.WriteElement("voucherman-issue-mode", (int) voucherUsage.Data.VoucherData.IssueMode);
				writer.WriteElement("voucherman-partial-usage-mode", (int) voucherUsage.Data.VoucherData.PartialUsageMode);
				writer.WriteElement("voucherman-keep-used-days", voucherUsage.Data.VoucherData.KeepUsedDays);
				writer.WriteElement("voucherman-min-refound-amount", voucherUsage.Data.VoucherData.MinRefundAmount);
				writer.WriteElement("voucherman-max-refound-amount", voucherUsage.Data.VoucherData.MaxRefundAmount);
				writer.WriteElement("voucherman-validity-days", voucherUsage.Data.VoucherData.ValidityDays);
				writer.WriteElement("voucherman-usable-offline", voucherUsage.Data.VoucherData.UsableOffline);
			}
		}
		
		/// <summary>
		/// Stores the barcode and issue date with voucher payments and voucher discounts; these two
		/// values identify an issue in trans_voucherman_vouchers.
		/// </summary>
		private void PM_OnSerializeToDbTransItemInElement(XmlStringWriter writer, TransItem item)
		{
            if (item.ItemType == TransItem.ItemTypes.TransPayment)
			{
				TransVoucherUsage voucherUsage = item.GetFirstItemOf<TransVoucherUsage>();
				if (voucherUsage != null)
				{
					writer.WriteField("voucher_barcode", voucherUsage.Data.Barcode);
					writer.WriteField("voucher_issue_date", voucherUsage.Data.IssueDate);
				}
			}
			if (item.ItemType == TransItem.ItemTypes.TransDiscount)
			{
				TransVoucherUsage voucherUsage = item.GetFirstItemOf<TransVoucherUsage>();
				if (voucherUsage != null)
				{
					writer.WriteField("voucher_barcode", voucherUsage.Data.Barcode);
					writer.WriteField("voucher_issue_date", voucherUsage.Data.IssueDate);
				}
			}
		}
		
		/// <summary>
		/// Undoes a deleted or modified transaction's voucher effects. Payment amounts are negated
		/// and discount totals are passed as they are to DecreaseVoucherBalancesP2P. Except on
		/// storno, sold voucher rows are deleted; on delete and resume each sale gets a freshly
		/// generated barcode, which is empty if generation fails.
		/// </summary>
		private void PM_OnAfterDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive)
		{
			foreach (TransVoucherUsage usage in transaction.GetItems<TransVoucherUsage>())
			{
				decimal amount = 0;
				if (usage.Owner is TransPayment) amount = -((TransPayment)usage.Owner).Amount;
				else if (usage.Owner is TransDiscount) amount = ((TransDiscount)usage.Owner).TotalDiscount;
				DecreaseVoucherBalancesP2P(usage.Data, amount);
			}

			if (deleteType != TransactionResumeData.DeleteTypes.StornoTransaction)
			{
				foreach (TransVoucherSale sale in transaction.GetItems<TransVoucherSale>())
				{
					CreateDeleteVoucherP2P(sale, false);
					if (deleteType == TransactionResumeData.DeleteTypes.DeleteAndResumeTransaction)
					{
						string barcode = GenerateAndCheckBarcode(sale.Data);
						sale.Barcode = barcode;
					}
				}
				if (transaction.GetItems<TransVoucherSale>().Count > 0 && deleteType == TransactionResumeData.DeleteTypes.DeleteAndResumeTransaction)
				{
					string msg = Trl.T("The voucher barcodes has been recalculated,\r\nso new voucher with the same properties of the original one has been added to the transaction.");
					if (interactive)
						BL.MsgWarning(msg, int.MaxValue);
				}
			}
		}
		
		/// <summary>
		/// Refuses reversing deletes of any transaction that contains sold vouchers. For other
		/// deletes it refuses when a sold voucher has a usage date or a current value different
		/// from its issue value; split transactions pass the split child flag to GetVoucherUsage.
		/// </summary>
		private void PM_OnBeforeDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation)
		{
			ArrayList currentItems = transaction.GetItems<TransVoucherSale>();

			if (deleteType == TransactionResumeData.DeleteTypes.StornoAndReverseTransaction || deleteType == TransactionResumeData.DeleteTypes.ReverseTransaction || deleteType == TransactionResumeData.DeleteTypes.SplitAndResumeTransactionWithReversebook)
			{
				if (currentItems.Count > 0)
				{
					string msg = Trl.T("It is not possible to execute this function when the transaction contains sold vouchers");
					if (interactive)
						BL.MsgWarning(msg, int.MaxValue);
					
					Trace.Trc(msg);
					abortOperation = true;
					return;
				}
			}


			foreach (TransVoucherSale sale in currentItems)
			{
				IssuedVoucherData usage = GetVoucherUsage(sale.Data, sale.Barcode, (transaction.SplitNum > 0));

				if (usage != null)
				{
					if (usage.UsageDate != null || usage.IssueValue != usage.CurrentValue)
					{
						string msg = Trl.T("The voucher sold in this transaction was already used.\nOperation aborted.");
						if (interactive)
							BL.MsgWarning(msg, int.MaxValue);
						
						Trace.Trc(msg);
						abortOperation = true;
						return;
					}
				}
			}
		}

		private void PM_OnAfterRetrieveTable(ref Transaction transaction)
		{
			CheckSuspendedTransaction(transaction);
		}

		private void PM_OnAfterCustomerAdded(TransCustomer customer, ref bool removeCustomer)
		{
			if (customer != null && customer.OwnerTransaction != null)
			{
				CheckSuspendedTransaction(customer.OwnerTransaction);
			}
		}
		
		/// <summary>
		/// Deletes voucher payments whose voucher has since expired before the bookkeeping date or
		/// been used. It walks backwards so that removing an item does not shift the items still to
		/// be checked, and refreshes the display only for the current transaction.
		/// </summary>
		void CheckSuspendedTransaction(Transaction transaction)
		{
			for (int i=transaction.SubItemsCount-1; i>=0; i--)
			{
				TransPayment payment = transaction[i] as TransPayment;
				if (payment != null && payment.IsVoucher)
				{
					TransVoucherUsage voucherUsage = payment.GetFirstItemOf<TransVoucherUsage>();
					if (voucherUsage != null)
					{
						IssuedVoucherData usage = GetVoucherUsage(voucherUsage.Data.VoucherData, voucherUsage.Data.Barcode, false);
						
						if (usage != null && (usage.ExpirationDate < BL.BookkeepingDate || usage.UsageDate != null))
						{
							transaction.DeleteItem(BL, payment, false);
						}
					}
				}
			}
			
			if (BL.CurrentTransaction == transaction)
				BL.RefreshTransactionItems();
		}
		
		/// <summary>
		/// Sells more value onto an existing voucher. The barcode comes from the only voucher used
		/// in the transaction, or is prompted when none is used; more than one used voucher is
		/// refused. Only UpdateVoucherValue vouchers that have already been issued qualify, and the
		/// issued data is passed so the existing row is topped up.
		/// </summary>
		private void ProcessRechargeVoucher()
		{
			string barcode = null;
			if (BL.CurrentTransaction.GetItems<TransVoucherUsage>().Count == 1)
			{
				barcode = BL.CurrentTransaction.GetFirstItemOf<TransVoucherUsage>().Data.Barcode;
			}
			else
			{
				if (BL.CurrentTransaction.GetItems<TransVoucherUsage>().Count > 1)
				{
					BL.MsgError(Trl.T("Unalbe to use this function when there's more than one voucher in the transaction."));
					return;
				}

				KeypadResult barcodeResult;
				KeypadParameters barcodePars = new KeypadParameters(Trl.T("Enter the voucher barcode to be recharged"), 20);
				barcodePars.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
				if (!BL.NumericKeypad(barcodePars, out barcodeResult))
					return;

				if (barcodeResult.ObjectValue is BarcodeInfo)
					barcode = (barcodeResult.ObjectValue as BarcodeInfo).Barcode;
				else
					barcode = barcodeResult.StringValue;
			}

			if (string.IsNullOrEmpty(barcode))
				return;

			decimal? voucherValue;
			DbVoucherManagerVoucher voucher = DbVoucherManagerVoucher.GetVoucherByBarcode(BL, barcode, out voucherValue);
			if (voucher == null)
			{
				BL.MsgError(Trl.T("Unrecognized barcode."));
				return;
			}

			if (voucher.PartialUsageMode != DbVoucherManagerVoucher.PartialUsageModes.UpdateVoucherValue)
			{
				BL.MsgError(Trl.T("This voucher cannot be recharged."));
				return;
			}

			IssuedVoucherData issuedVoucher = GetVoucherUsage(voucher, barcode, false);
			if (issuedVoucher == null)
			{
				BL.MsgError(Trl.T("Voucher not found."));
				return;
			}

			SellVoucher(voucher, TransVoucherSale.VoucherSaleTypes.Manual, barcode, ref voucherValue, DbArticle.DiscountsSupplementsBehaviour.ApplyImmediately, issuedVoucher);
		}
		

		/// <summary>
		/// Fixed module ID and description for the licensed plugin interface.
		/// </summary>
		string ILicensedFrontEndPlugin.ModuleID 
		{ 
			get 
			{ 
				return "voucher"; 
			} 
		}

		string ILicensedFrontEndPlugin.ModuleDescription
		{
			get
			{
				return "Voucher manager";
			}
		}
    }
}
