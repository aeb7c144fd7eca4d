/*
 * Adds subsidy handling to a point-of-sale front end by hooking plugin-manager events in Register.
 * When a customer with a type 5 subsidy is added, its subsidy id is parked in a custom field.
 * After every total calculation the code then decides whether to attach a TransSubsidy, how much
 * of it is left after the passages the card has already spent, which fixed articles it brings and
 * which squaring payment or article balances it. Spent passages and amounts come from the central
 * database. When offline, they come from a per-card cache rebuilt from local transaction files and
 * topped up by synchronous queries to other tills. Fixed-article shares, the activation-group
 * cache and the card cache are shared between UI handlers and thread-pool workers, guarded by
 * RecalculateFixedArticlesLock and by locks on tillCardsUsageData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;


namespace Plugin.CollectiviteFrance.Frontend
{
    public class CollectivitePlugin : IPlugin
    {
	    #region private variables

	    /// <summary>
	    /// Answer to the till-return question asked in CheckSubsidyActivation. Supplement marks the
	    /// subsidy as a supplement, which raises the first-passage threshold by one and is not
	    /// counted as a passage in the usage totals; NewPassage counts normally; Undefinded means
	    /// no answer has been taken yet.
	    /// </summary>
	    internal enum TillReturnModes { Supplement, NewPassage, Undefinded };

	    /// <summary>
	    /// Set from the AUTO_CARD_CLOSING ini parameter and read by CheckAutoCardClosing; it stays
	    /// Disabled when that parameter never appears.
	    /// </summary>
	    private enum WorkingMode { Disabled, TotalLayer, EveryLayer };

	    /// <summary>
	    /// Snapshot of the sale lines taken in OnBeforeKeyPress and compared in OnAfterKeyPress. It
	    /// is null between key presses, and also when OnBeforeKeyPress returned before taking it,
	    /// in which case no comparison is made.
	    /// </summary>
	    private List<ArtAndMenus> _currentArtAndMenus;

        /// <summary>
        /// Value key for one article or menu line made of item type, code and quantity; two lists
        /// of these tell whether a key press changed what is being sold.
        /// </summary>
        class ArtAndMenus
        {
            public Type ItemType { get; set; }
            public string Code { get; set; }
            public decimal Quantity { get; set; }

            public override int GetHashCode()
            {
                // The hash is taken from the joined text of type name, code and quantity, so lines
                // with the same three values hash alike whatever object they came from.
                return (ItemType.ToString() + "-" + Code + "-" + Quantity).GetHashCode();
            }

            public override bool Equals(object obj)
            {
                // Equality compares those hashes only. The cast has no type check, so an argument
                // of another type throws InvalidCastException and null throws
                // NullReferenceException.
                return GetHashCode() == ((ArtAndMenus)obj).GetHashCode();
            }

            /// <summary>
            /// Builds one entry per article, then one per menu, with the quantity from GetQuantity;
            /// the listing order does not matter because Equal sorts before comparing.
            /// </summary>
            public static List<ArtAndMenus> GetArtAndMenus(Transaction t, BLogic BL)
            {
                List<ArtAndMenus> amList = new List<ArtAndMenus>();

                foreach (TransArticle article in t.GetItems<TransArticle>())
                {
                    amList.Add(new ArtAndMenus
                    {
                        ItemType = typeof(TransArticle),
                        Code = article.Code,
                        Quantity = article.GetQuantity(BL)
                    });
                }

                foreach (TransMenu menu in t.GetItems<TransMenu>())
                {
                    amList.Add(new ArtAndMenus
                    {
                        ItemType = typeof(TransMenu),
                        Code = menu.Code,
                        Quantity = menu.GetQuantity(BL)
                    });
                }

                return amList;
            }

            public static bool Equal(List<ArtAndMenus> first, List<ArtAndMenus> second)
            {
                bool result = true;

                // Both lists are sorted by type name and code so that the same lines in another
                // order still match; quantity is not a sort key and is checked through Equals
                // instead.
                var a1 = first.OrderBy(a => a.ItemType.Name).ThenBy(b => b.Code).ToArray();
                var a2 = second.OrderBy(a => a.ItemType.Name).ThenBy(b => b.Code).ToArray();

                // A different count means lines were added or removed; with equal counts the
                // arrays are compared pairwise and the loop stops at the first mismatch.
                if (a1.Length == a2.Length)
                {
                    for (int i = 0; i < a1.Length; i++)
                    {
                        if (a1[i].Equals(a2[i]) == false)
                        {
                            result = false;
                            break;
                        }
                    }
                }
                else
                {
                    result = false;
                }

                return result;
            }

        }


        /// <summary>
        /// Plugin identifiers attached to the two info-panel text entries built in
        /// OnPluginInfoPanelRefresh.
        /// </summary>
        const int InfoTextSubsidy = 104;
		const int InfoTextNetSubsidy = 106;
		/// <summary>
		/// When both the first and the following passage counts of a subsidy are below this value,
		/// CheckSubsidyActivation limits the subsidy to one passage per transaction.
		/// </summary>
		const int MaxNumPassages = 9999;

		/// <summary>
		/// These names are used at once as custom field keys on trans items, as subsidy data column
		/// names and as serialized XML field names. For example, is_following_passage is read from
		/// subsidy groups, set on the TransSubsidy, written by OnSerializeToDbTransItemInElement
		/// and read back from local files in ProcessTransaction, so a rename must hold in every
		/// place.
		/// </summary>
		private const string FldIsEqualization = "is_equalization";
		private const string FldArticleHashCode = "article_hash_code";
		private const string FldIsSupplement = "is_supplement";
		private const string FldIsFollowingPassage = "is_following_passage";
		private const string FldSubsidyArticleType = "subsidy_article_type";
		private const string FldNumPassages = "num_passages";
		private const string FldVatPercent = "vat_percent";
		private const string FldPaymentId = "payment_id";
		private const string FldPaymentAmt = "payment_amount";
		private const string FldSubsidyBound = "subsidy_bound";
		private const string FldValidityPeriod = "validity_period";
		private const string FldMinTicketAmount = "min_ticket_amount";
		private const string FldFollowingNotSubsidizedAmt = "following_not_subsidized_amt";
		private const string FldFirstNotSubsidizedAmt = "first_not_subsidized_amt";

		private BLogic BL;
		/// <summary>
		/// Set only by the CUSTOMER_CHECK parameter; when true, OnBeforeCloseTransaction refuses to
		/// close a sale without a customer.
		/// </summary>
		private bool customerMandatory = false;
        private WorkingMode currentMode = WorkingMode.Disabled;
		private TillCounters counters;
		/// <summary>
		/// Ensures OnDataAvailable adds the TCP handlers only once, since that event can fire again
		/// later.
		/// </summary>
		private bool messageHandlerAssigned;
		/// <summary>
		/// Carried from OnBeforeDeleteItem of a suspended customer to the next
		/// CheckSubsidyActivation, which consumes it and sets it back to Undefinded so the
		/// till-return question is skipped just once.
		/// </summary>
		private TillReturnModes subsidyMode = TillReturnModes.Undefinded;

		#endregion

		#region Interface members

		// The following routine saves some type definitions given by the BLogic into some
		// module wide variables and registers for specific events we are interested in
		public void Register(BLogic bl, PluginManager PM)
		{
			// BL, counters and faqmgr are created before any event is hooked, because the printer
			// serialization event is bound directly to faqmgr's method and the handlers all use
			// BL.
			BL = bl;
			counters = new TillCounters(BL);
			faqmgr = new FixedArticleSharesMgr(BL);
			PM.OnAfterInitTransaction += OnAfterInitTransaction;
			PM.OnBeforeCustomerAdded += OnBeforeCustomerAdded;
			PM.OnBeforeCloseTransaction += OnBeforeCloseTransaction;
            PM.OnBeforeKeyPress += OnBeforeKeyPress;
            PM.OnAfterKeyPress += OnAfterKeyPress;
			PM.OnDataAvailable += OnDataAvailable;
			PM.OnPluginInfoPanelRefresh += OnPluginInfoPanelRefresh;
			PM.OnProcessUnknownIniParameter += OnProcessUnknownIniParameter;
			PM.OnSerializeToDbTransItemOutOfElement += OnSerializeToDbTransItemOutOfElement;
			PM.OnAfterCustomerAdded += OnAfterCustomerAdded;
			PM.OnBeforeDeleteItem += OnBeforeDeleteItem;
			PM.OnBeforeChangeArticleCausal += OnBeforeChangeArticleCausal;
			PM.OnBeforeChangeDeleteOperatorID += OnBeforeChangeDeleteOperatorId;
			PM.OnBeforeChangeTransItemQuantity += OnBeforeChangeTransItemQuantity;
			PM.OnBeforeCalculateSubsidyAmount += OnBeforeCalculateSubsidyAmount;
			PM.OnAfterAddModifySubsidyPayment += OnAfterAddModifySubsidyPayment;
			PM.OnSerializeToDbTransItemInElement += OnSerializeToDbTransItemInElement;
			PM.OnSerializeToPrinterTransItemInElement += faqmgr.WriteDistributedSharesDetails;

            PM.OnAfterKeyPaint += PM_OnAfterKeyPaint;
            PM.OnAfterPricelevelChange += PM_OnAfterPricelevelChange;

            PM.OnBeforeCalculateTransTotal += OnBeforeCalculateTransTotal;
            PM.OnBeforeConvertSubsidy += OnBeforeConvertSubsidy;
            PM.OnBeforeSuspendCustomer += OnBeforeSuspendCustomer;
            PM.OnBeforeSuspendTable += OnBeforeSuspendTable;
            PM.OnAfterCalculateTransTotal += OnAfterCalculateTransTotal;

            // Lets failed assembly loads fall back to an already loaded assembly of the same name;
            // see CurrentDomain_AssemblyResolve.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private void OnAfterKeyPress(KeyData key)
        {
            // Compares the state after the key with the snapshot taken before it. Only a changed
            // set of lines forces a total recalculation and a re-check of the subsidy amounts.
            if (BL.CurrentTransaction != null && _currentArtAndMenus != null)
            {
                List<ArtAndMenus> list = ArtAndMenus.GetArtAndMenus(BL.CurrentTransaction, BL);
                if (!ArtAndMenus.Equal(_currentArtAndMenus, list))
                {
                    BL.CurrentTransaction.CalculateTransTotal();
                    if (BL.CurrentTransaction.Subsidy != null)
                    {
                        BL.CurrentTransaction.Subsidy.CheckSubsidyAmounts(BL);
                    }
                }
            }

            // The snapshot is dropped whether or not it was used, and the item list is refreshed
            // after every key.
            _currentArtAndMenus = null;

            BL.RefreshTransactionItems();
        }

        private void OnAfterCalculateTransTotal(Transaction transaction, ref decimal subtotal)
        {
            // Subsidy activation runs after every total calculation with the fresh subtotal, which
            // is the amount compared against the minimum ticket amount.
            CheckSubsidyActivation(transaction, subtotal);
        }

        private void OnBeforeCalculateTransTotal(Transaction transaction, ref decimal subtotal, ref bool processed)
        {
            // A worker may be filling the shares of a scheduled recalculation.
            lock (RecalculateFixedArticlesLock)
                faqmgr.Clear();
            // Shares were just emptied, so RecalculateFixedArticles must rebuild them; GetPrice
            // redistributes each fixed article's amount on every pass.
            RecalculateFixedArticles(transaction);
        }

        void OnBeforeDeleteItem(TransItem item, ref bool abortOperation)
        {
            // Deleting a subsidy also deletes every article and payment whose subsidy_bound field
            // converts to true, so fixed articles and subsidy payments do not outlive it.
            if (item is TransSubsidy)
            {
                // removing a subsidy: delete the articles and payments bound to it
                TransItem.ItemTypes[] itemTypes = { TransItem.ItemTypes.TransArticle, TransItem.ItemTypes.TransPayment };
                foreach (TransItem.ItemTypes itemType in itemTypes)
                {
                    foreach (TransItem trItem in item.OwnerTransaction.GetItems(itemType, true))
                    {
                        if (SafeConvert.ToBoolean(trItem.GetCustomField(FldSubsidyBound)))
                        {
                            item.OwnerTransaction.DeleteItem(BL, trItem);
                        }
                    }
                }
            }

            TransCustomer transCustomer = item as TransCustomer;
            // Only the deletion of a suspended customer is handled here. It saves the card
            // identity so that OnBeforeCustomerAdded can require the same card when the sale is
            // resumed.
            if (transCustomer != null && transCustomer.OwnerTransaction.DeleteType == TransactionResumeData.DeleteTypes.SuspendedCustomerDeleted)
            {
                // deleting a suspended transaction. Save card num, to controls that when the user
                // re-inserts a customer, the newly added customer is the same card
                customerId = transCustomer.Data.ID;
                customerCardNum = transCustomer.Data.CardNum;

                // The supplement flag of the removed subsidy fixes the till-return mode that the
                // re-added customer gets without being asked.
                if (transCustomer.Subsidy != null)
                {
                    if (SafeConvert.ToBoolean(transCustomer.Subsidy.GetCustomField(FldIsSupplement)))
                    {
                        subsidyMode = TillReturnModes.Supplement;
                    }
                    else
                    {
                        subsidyMode = TillReturnModes.NewPassage;
                    }
                }
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                AssemblyName assemblyName = new AssemblyName(args.Name);

                foreach (var loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!String.IsNullOrEmpty(loadedAssembly.FullName))
                    {
                        AssemblyName loadedAssemblyName = new AssemblyName(loadedAssembly.FullName);

                        if (assemblyName.Name == loadedAssemblyName.Name)	// Same name
                        {
                            if (assemblyName.Version != null && loadedAssemblyName.Version != null)		// Both have version info
                                {
                                    // If major and minor version numbers are the same, return this assembly. We consider this sufficient.
                                    if (assemblyName.Version.Major == loadedAssemblyName.Version.Major && assemblyName.Version.Minor == loadedAssemblyName.Version.Minor)
                                    {
                                        Trace.Trc( "Missing assembly '{0}' resolved to '{1}', that was already loaded in AppDomain", args.Name, loadedAssembly.FullName);
                                        return loadedAssembly;
                                    }
                                }

                        }
                    }
                }
            }
            catch (Exception e) { Trace.LogException(e); }
            return null;
        }

        void OnAfterInitTransaction()
		{
			// A new transaction starts with no distributed shares; taking the lock waits for any
			// worker still filling them.
			lock (RecalculateFixedArticlesLock)
				faqmgr.Clear();
		}

		void OnBeforeCustomerAdded(DbCustomer customer, CardInfo info, ref bool discardCustomer, ref bool mergeSuspended)
		{
			// Customers are refused while ReloadTillSubsidyValuesAsync is running; the user is
			// told to retry.
			if (reloadingCardSubsidyValues)
			{
				BL.MsgWarning(Trl.T("Synchronization subsidies in course, retry again after few seconds."), Int32.MaxValue);
				discardCustomer = true;
				return;
			}

			// A type 5 subsidy is parked on the customer before the host adds it; see
			// DeactivateCustomerSubsidy.
			DeactivateCustomerSubsidy(customer);
			// When a suspended customer's sale is resumed, only the customer whose id was saved in
			// OnBeforeDeleteItem is accepted. Once accepted, the card is handled as prepay until
			// OnAfterCustomerAdded restores the real type.
			if (BL.CurrentTransaction.ResumeType == TransactionResumeData.DeleteTypes.SuspendedCustomerDeleted)
			{
				// On this situation, we are going to getting a suspended transaction,
				// and we are going to allow the customer to re-insert the customer into the
				// transaction, to control theyr behavior (fraud prevention)
				if (customerId != null && customer.ID != customerId)
				{
					BL.MsgInfo(Trl.T("Please select card number {0}", customerCardNum), Int32.MaxValue);
					discardCustomer = true;
					return;
				}

				// Remember the real card type; it is restored once the customer has been added
				realCustomerType = customer.Type;
				customer.Type = DbCustomer.Types.Prepay;
				// Clearing customerId makes the identity check apply once per resume.
				customerId = null;
			}
		}

		/// <summary>
		/// Real card type held between OnBeforeCustomerAdded and OnAfterCustomerAdded while the
		/// customer is temporarily typed as prepay.
		/// </summary>
		private DbCustomer.Types? realCustomerType = null;
		/// <summary>
		/// Id and card number of the customer removed with a suspended sale; the card number is
		/// only shown in the message asking for the right card.
		/// </summary>
		private int? customerId = null;
		private string customerCardNum = null;

        /// <summary>
        /// Set by SHOWPRICEONKEY; enables price captions on article and menu keys.
        /// </summary>
        private bool showPriceOnKeyActive = false;
        /// <summary>
        /// Copy of the current transaction made the first time a key needs a price preview and then
        /// reused. Preview articles and menus are attached to it rather than to the real sale.
        /// </summary>
        private Transaction fakeTransaction = null;

		void OnBeforeKeyPress(KeyData key, ref bool processed)
		{
			// Handlers run in a chain; a key already consumed by another handler is left alone.
			if (processed)	// Key processed before
			{
				return;
			}

		    // A total key with parameter 300 asks for confirmation while suspended customers
		    // exist. Answering no sets processed, which stops the key; no other checks run for
		    // this key.
		    if (key.FunctionCode == KeyData.KeyTotal && key.FunctionParameter == 300)
		    {
                if (BL.DB.Suspensions.GetSuspendedCustomers().Count > 0)
                {
                    processed = !BL.MsgQuestion(Trl.T("There are suspended customers on the till.\n Do you want to continue anyway?"), Int32.MaxValue);
                }
                return;
		    }

            Transaction transaction = BL.CurrentTransaction;
            if (transaction == null)		// No tansaction in process
            {
                return;
            }

            // Snapshot taken before the key acts; OnAfterKeyPress compares against it.
            _currentArtAndMenus = ArtAndMenus.GetArtAndMenus(transaction, BL);

            // avoid to let the user modify selected transitem after a subsidy has been added
            TransItem selectedItem = transaction.GetSelected();
            TransSubsidy subsidy = selectedItem as TransSubsidy;
            if (subsidy == null && (selectedItem is TransCustomer))
            {
                subsidy = (selectedItem as TransCustomer).Subsidy;
            }
            
            // A selected subsidy, or a selected customer that carries one, cannot be discounted,
            // cancelled or deleted by key; the key is consumed with an error.
            if (subsidy != null)
            {
                if (key.FunctionCode == KeyData.KeyDiscount ||
                    key.FunctionCode == KeyData.KeyCancel ||
                    key.FunctionCode == KeyData.KeyDelete)
                {
                    BL.MsgError(Trl.T("Operation not allowed on subsidy"));
                    processed = true;
                }
            }
        }

		void OnDataAvailable()
		{
			// Dropping the activation-group cache makes CheckFixedArticleActivationList reread the
			// configuration after new data arrives.
			fixArtActivationDataBySubsidy.Clear();

			if (!messageHandlerAssigned)
			{
				messageHandlerAssigned = true;
				BL.MSP.UnknownTcpMessageHandler += TcpMessageHandler;
				BL.MSP.UnknownTCPSyncMessageHandler += TcpSyncMessageHandler;
            }

			// Both reloads run on pool threads, so this handler returns at once; customers are
			// refused until the subsidy reload ends.
			ThreadPool.QueueUserWorkItem(counters.ReloadCounters);
			ThreadPool.QueueUserWorkItem(ReloadTillSubsidyValuesAsync);
		}

		void OnPluginInfoPanelRefresh(object fieldList)
		{
			// Any argument that is not an InterfaceInformation list is ignored. Otherwise one text
			// entry is added for subsidy passages and one for net subsidy passages, each as "name:
			// count".
			List<InterfaceInformation> list = fieldList as List<InterfaceInformation>;
			if (list == null)
			{
				return;
			}

			InterfaceInformation infoText = new InterfaceInformation(InformationIdentifiers.Text);
			infoText.PluginIdentifier = InfoTextSubsidy;
			infoText.AddInformation(TillCounters.CounterTypeToString(TillCounters.CounterType.SubsidyPassages) + ": " + counters.GetCounter(TillCounters.CounterType.SubsidyPassages));
			list.Add(infoText);

			infoText = new InterfaceInformation(InformationIdentifiers.Text);
			infoText.PluginIdentifier = InfoTextNetSubsidy;
			infoText.AddInformation(TillCounters.CounterTypeToString(TillCounters.CounterType.NetSubsidyPassages) + ": " + counters.GetCounter(TillCounters.CounterType.NetSubsidyPassages));
			list.Add(infoText);
		}

		void OnSerializeToDbTransItemOutOfElement(XmlStringWriter writer, TransItem item)
		{
			// When the transaction itself is serialized, the counters are updated from it;
			// articles may add an insert for fixed subsidy articles.
			if (item.ItemType == TransItem.ItemTypes.Transaction)
			{
				counters.ProcessTransaction((Transaction)item, this);
			}

			if (item.ItemType == TransItem.ItemTypes.TransArticle)
			{
				SerializeToDbSubsidyFixedArticle(writer, (TransArticle)item);
			}
		}

		public void CountersMessage(XmlDocument doc, bool request)
		{
			// A request answers by sending the local counters from a pool thread; any other
			// counters message carries remote values to merge.
			if (request)
			{
				ThreadPool.QueueUserWorkItem(counters.SendRefresh);
			}
			else
			{
				counters.UpdateRemoteCounters(doc);
			}
		}

		void TcpMessageHandler(XmlDocument doc, StringCollection messageParts)
		{
			// Dispatches asynchronous TCP messages by root element name. Unknown names are
			// ignored, and errors are only traced together with the first message part.
			try
			{
				if (doc.DocumentElement == null)
				{
					return;
				}

				string xml = doc.DocumentElement.Name;
				switch (xml)
				{
					case "cf-till-counters":
						CountersMessage(doc, false);
						break;
					case "cf-till-counters-request":
						CountersMessage(doc, true);
						break;
				}
			}
			catch (Exception e)
			{
				Trace.Trc(
					"Collectivité France Plugin - Error while processing incoming TCP message\n Message: {0}\n Error message: {1}",
					(messageParts != null && messageParts.Count > 0) ? messageParts[0] : "No message available",
					e.Message);
			}
		}

		void OnProcessUnknownIniParameter(IniValue param, ref bool processed)
		{
			if (processed)
			{
				return;
			}

			switch (param.Name)
			{
				case "CUSTOMER_CHECK":
					// Only enabling is possible. Values other than 1, Y or YES leave the flag
					// unchanged, so it stays false unless some occurrence enables it.
					string s = param.ValueOf("Enabled").ToUpper();
					if (s == "1" || s == "Y" || s == "YES")
					{
						customerMandatory = true;
					}
					processed = true;
					break;


				case "AUTO_CARD_CLOSING":
					// Any mode other than EVERYLAYER, even an empty one, selects TotalLayer; only
					// a missing parameter keeps auto closing Disabled.
					s = param.ValueOf("Mode").ToUpper();
					if (s == "EVERYLAYER")
					{
						currentMode = WorkingMode.EveryLayer;
					}
					else
					{
						currentMode = WorkingMode.TotalLayer;
					}
					processed = true;
					break;


                case "SHOWPRICEONKEY":
                    s = param.ValueOf("Enabled").ToUpper();
                    if (s == "1" || s == "Y" || s == "YES")
                    {
                        showPriceOnKeyActive = true;
                    }
                    processed = true;
                    break;
			}
		}

		void OnBeforeCloseTransaction(Transaction transaction, ref bool processed)
		{
			if (customerMandatory == false || processed)
			{
				return;
			}

			// A sale whose every article and menu is deleted, or that has none, may close without
			// a customer.
			if (transaction.Customer == null && !AreAllItemsDeleted(transaction))
			{
				BL.MsgError(Trl.T("It is necessary to associate a customer to the transaction."));
				processed = true;
			}
		}

        private void PM_OnAfterPricelevelChange(Transaction transaction)
        {
            // Article and menu keys are repainted after a price-level change, which runs
            // PM_OnAfterKeyPaint for them with the new level.
            if (showPriceOnKeyActive)
            {
                // Indico che i tasti vanno ridisegnati
                BL.CoordinEvent(BLogic.BLogicEvents.AfterKeyPaint, KeyData.KeyArticle);
                BL.CoordinEvent(BLogic.BLogicEvents.AfterKeyPaint, KeyData.KeyMenu);
            }
        }

        /// <summary>
        /// Appends the current unit price to article and menu key captions. The price level is the
        /// sale's own or else the default one. Each button keeps an ArticleKeyDetails or
        /// MenuKeyDetails in its Tag with a preview item priced in fakeTransaction and the caption
        /// without price.
        /// </summary>
        private void PM_OnAfterKeyPaint(object sender, EventArgs e)
        {
            if (!showPriceOnKeyActive)
            {
                return;
            }
            if (BL.CurrentTransaction == null)
            {
                return;
            }
            if (BL.CurrentTransaction.Pricelevel == null && BL.DB.DefaultPricelevel == null)
            {
                Trace.Trc("No pricelevels valid into transaction\till");
                return;
            }
            int pricelevelID = BL.CurrentTransaction.Pricelevel != null ? BL.CurrentTransaction.Pricelevel.ID : BL.DB.DefaultPricelevel.ID;

            PosButton2 button = sender as PosButton2;
            if (button == null)
            {
                return;
            }

            if (button.FunctionCode == KeyData.KeyArticle)
            {
                ArticleKeyDetails keyDetails = button.Tag as ArticleKeyDetails;
                string buttonText = button.Text;

                // The cached details are discarded when the button now shows another article or
                // its text no longer contains the saved caption, for example after the key was
                // reassigned.
                if (keyDetails != null)
                {
                    if (keyDetails.InternalTransArticle.Data.Code != button.ArticleCode ||
                        !button.Text.Contains(keyDetails.OriginalKeyText))
                    {
                        keyDetails = null;
                    }
                }

                if (keyDetails == null)
                {
                    DbArticle dbArt;
                    DbPrice[] prices;
                    // The article and its prices for the chosen level and shop are loaded, and a
                    // preview article is built on the fake transaction.
                    BL.GetArticleAndPricesByCode(button.ArticleCode, pricelevelID, BL.DB.Shop.ID, out dbArt, out prices, BL.BookkeepingDate);

                    if (fakeTransaction == null)
                    {
                        fakeTransaction = (Transaction)BL.CurrentTransaction.GetACopy(BL);
                    }
                    keyDetails = new ArticleKeyDetails
                    {
                        BL = BL,
                        LastPricelevelID = pricelevelID,
                        OriginalKeyText = buttonText,
                        InternalTransArticle = new TransArticle(fakeTransaction, dbArt, prices)
                    };

                    button.Tag = keyDetails;
                }

                // -1 marks an invalid price; the caption is then left as it is.
                decimal newPrice = keyDetails.InternalTransArticle.GetIsPriceValid(BL) ? keyDetails.InternalTransArticle.GetUnitPrice(BL) : -1;
                if (newPrice == -1)
                {
                    return;
                }

                keyDetails.LastPricelevelID = pricelevelID;

                // The caption is the original text, a line break and the price in N format, e.g.
                // "Coffee" and 1.5 give "Coffee" over "1.50" in a culture using a dot; the button
                // text is written only when it changes.
                string newKeyText = String.Format("{0}\n{1:N}", keyDetails.OriginalKeyText, newPrice);

                if (newKeyText != buttonText)
                {
                    button.Text = newKeyText;
                }
            }
            else if (button.FunctionCode == KeyData.KeyMenu)
            {
                MenuKeyDetails keyDetails = button.Tag as MenuKeyDetails;
                string buttonText = button.Text;

                if (keyDetails != null)
                {
                    if (keyDetails.InternalTransMenu.Data.ID != button.FunctionParameter ||
                        !button.Text.Contains(keyDetails.OriginalKeyText))
                    {
                        keyDetails = null;
                    }
                }

                if (keyDetails == null)
                {
                    DbMenu menu = BL.DB.GetMenuByID(button.FunctionParameter);
                    // Min-price menus with any popup item get no price caption. Every other menu
                    // is priced as Default before being added to the fake transaction.
                    if (menu.PriceType == DbMenu.Prices.MinPrice)
                    {
                        if (BL.DB.GetMenuItems(menu.ID).Any(o => o.PopupID > 0))
                        {
                            return;
                        }
                    }
                    else
                    {
                        menu.PriceType = DbMenu.Prices.Default;
                    }

                    if (fakeTransaction == null)
                    {
                        fakeTransaction = (Transaction)BL.CurrentTransaction.GetACopy(BL);
                    }
                    keyDetails = new MenuKeyDetails
                    {
                         BL = BL,
                         LastPricelevelID = pricelevelID,
                         InternalTransMenu = fakeTransaction.AddMenu(BL, menu, false)
                    };
                    // If the menu cannot be added, nothing is cached, so the next paint tries
                    // again.
                    if (keyDetails.InternalTransMenu == null)
                    {
                        return;
                    }
                    // For menus the caption kept is the menu description, not the current key
                    // text.
                    keyDetails.OriginalKeyText = keyDetails.InternalTransMenu.Data.Description;

                    button.Tag = keyDetails;
                }

                keyDetails.LastPricelevelID = pricelevelID;

                // The menu total comes from GetMenuPrice on the preview menu after its price level
                // has been set.
                string newKeyText = String.Format("{0}\n{1:N}", keyDetails.OriginalKeyText, keyDetails.InternalTransMenu.GetMenuPrice(BL));

                if (newKeyText != buttonText)
                {
                    button.Text = newKeyText;
                }
            }
        }

        /// <summary>
        /// Per-button cache for article keys. Changing LastPricelevelID forces that level on the
        /// preview article and recalculates its owner transaction, so the next GetUnitPrice
        /// reflects it; setting the same id again does nothing.
        /// </summary>
        class ArticleKeyDetails
        {
			int lastPricelevelID = -1;
            public int LastPricelevelID
            {
                get { return lastPricelevelID; }
                set {
                    if (lastPricelevelID != value)
                    {
                        lastPricelevelID = value;

                        if (InternalTransArticle != null)
                        {
                            InternalTransArticle.SetForcedPricelevelID(BL, value);

                            if (InternalTransArticle.OwnerTransaction != null)
                            {
                                InternalTransArticle.OwnerTransaction.CalculateTransTotal();
                            }
                        }
                    }
                }
            }

            public string OriginalKeyText;
			public TransArticle InternalTransArticle;
			public BLogic BL;
        }

        /// <summary>
        /// Same cache as ArticleKeyDetails, for menu keys, with the preview menu in place of the
        /// article.
        /// </summary>
        class MenuKeyDetails
        {
			int lastPricelevelID = -1;
            public int LastPricelevelID
            {
                get { return lastPricelevelID; }
                set
                {
                    if (lastPricelevelID != value)
                    {
                        lastPricelevelID = value;

                        if (InternalTransMenu != null)
                        {
                            InternalTransMenu.SetForcedPricelevelID(BL, value);

                            if (InternalTransMenu.OwnerTransaction != null)
                            {
                                InternalTransMenu.OwnerTransaction.CalculateTransTotal();
                            }
                        }
                    }
                }
            }

            public string OriginalKeyText;
            public TransMenu InternalTransMenu;
            public BLogic BL;
        }

        private void OnBeforeSuspendCustomer(Transaction transaction, ref bool interruptOperation)
		{
            // Subsidy-bound payments are taken off before a customer sale is suspended; the
            // subsidy is worked out again when the sale comes back.
            removeSubsidyPayment(transaction);
		}

        /// <summary>
        /// Returns true when no menu and no article is still undeleted, including an empty sale.
        /// Each item inspected, up to the first undeleted one, is left with Selected set to true.
        /// </summary>
        private bool AreAllItemsDeleted(Transaction transaction)
        {
            bool result = true;
            foreach (TransMenu tm in transaction.GetItems<TransMenu>())
            {
                tm.Selected = true;
                if (tm.Deleted == false)
                {
                    result = false;
                    break;
                }
            }

            if (result)
            {
                foreach (TransArticle ta in transaction.GetItems<TransArticle>())
                {
                    ta.Selected = true;
                    if (ta.Deleted == false)
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        private void OnBeforeSuspendTable(Transaction transaction, ref bool interruptOperation)
        {
            // Tables are suspended the same way as customers: the subsidy-bound payment is removed
            // first.
            removeSubsidyPayment(transaction);
        }

        /// <summary>
        /// Removes only the first payment that has any subsidy_bound value and stops there.
        /// RemoveSubsidyPayment, with a capital R, instead picks a manually entered payment by
        /// position.
        /// </summary>
        private void removeSubsidyPayment(Transaction transaction)
        {
            // Removing hidden subsidized payment when suspending a transaction
            if (transaction != null)
            {
                foreach (TransPayment pt in transaction.GetItems(TransItem.ItemTypes.TransPayment, true))
                {
                    if (pt.GetCustomField(FldSubsidyBound) != null)
                    {
                        transaction.RemoveItem(pt);
                        break;
                    }
                }
            }
        }
        
		int OnBeforeConvertSubsidy(int idSubsidy, out bool abortOperation)
		{
			// Chooses the target of a subsidy conversion from subsidy_conversions rows whose date
			// range, daily time window and weekday all contain the current moment.
			string sql = string.Format("SELECT * FROM subsidy_conversions WHERE from_subsidy_id = {0} ", idSubsidy);
			DbSubsidyConversion[] conversions = BL.DB.SelectObjectArray<DbSubsidyConversion>(sql, Int32.MaxValue, false);

			SortedDictionary<double, DbSubsidyConversion> conversionsDictionary = new SortedDictionary<double, DbSubsidyConversion>();

			foreach (DbSubsidyConversion conversion in conversions)
			{
				// A missing start or end date becomes MinValue or MaxValue, so that side of the
				// range is open. Times are minutes added to the date, so StartTime 690 on a start
				// date means 11:30 that day.
				DateTime startDate = SafeConvert.ToDate(conversion["start_date"], DateTime.MinValue);
				DateTime endDate = SafeConvert.ToDate(conversion["end_date"], DateTime.MaxValue);
				int StartTime = SafeConvert.ToInt32(conversion.StartTime);
				int EndTime = SafeConvert.ToInt32(conversion.EndTime);

				if (startDate != DateTime.MaxValue) {
					startDate = startDate.AddMinutes(StartTime);
				}

				if (endDate != DateTime.MaxValue) {
					endDate = endDate.AddMinutes(EndTime);
				}

				// Now must lie in the date range and also in today's window. For example,
				// StartTime 690 and EndTime 840 allow 11:30 to 14:00 on each matching weekday.
				if (DateTime.Now >= startDate && DateTime.Now <= endDate)
				{
					if (DateTime.Now >= DateTime.Today.AddMinutes(StartTime))
					{
						if (DateTime.Now <= DateTime.Today.AddMinutes(EndTime))
						{
							if (IsDayOfWeekScheduled(DateTime.Now.DayOfWeek, conversion.ScheduledDays))
							{
								TimeSpan intervalDays = endDate - startDate;
								// The sort key ranks first by ScheduledDays, then by window length
								// in minutes, then by range length in days. For example, 2 days
								// with a 150-minute window gives 2 + 1.5e9 + ScheduledDays × 1e11.
								// Two candidates with the same key make Add throw
								// ArgumentException.
								conversionsDictionary.Add(intervalDays.TotalDays + ((EndTime - StartTime) * 10000000d) + ((int)conversion.ScheduledDays * 100000000000d), conversion);
							}
						}
					}
				}
			}

			// The sorted dictionary's first value has the smallest key, so the conversion with the
			// narrowest weekday setting and shortest window wins; with no candidate the id passed
			// in is returned.
			if (conversionsDictionary.Count > 0)
			{
				SortedDictionary<double, DbSubsidyConversion>.ValueCollection.Enumerator ic = conversionsDictionary.Values.GetEnumerator();
				ic.MoveNext();
				if (ic.Current != null) {
					idSubsidy = ic.Current.ToSubsidyID;
				}
			}

			// abortOperation is set to true on every path, whether or not a conversion was found.
			abortOperation = true;
			return idSubsidy;
		}

		internal static string FieldIsSupplement
		{
			get { return FldIsSupplement; }
		}

		/// <summary>
		/// Matches the current weekday against the schedule; Everyday always matches, and any value
		/// not listed falls through to false.
		/// </summary>
		private static bool IsDayOfWeekScheduled(DayOfWeek dayOfWeek, DbSubsidyConversion.WeekDays weekDays)
		{
		    switch (weekDays)
		    {
				case DbSubsidyConversion.WeekDays.Everyday:
				    return true;
				
				case DbSubsidyConversion.WeekDays.Weekend:
                    if (dayOfWeek == DayOfWeek.Sunday || dayOfWeek == DayOfWeek.Saturday)
                    {
                        return true;
                    }
                    break;

				case DbSubsidyConversion.WeekDays.WorkDays:
                    if (dayOfWeek == DayOfWeek.Monday || dayOfWeek == DayOfWeek.Tuesday || dayOfWeek == DayOfWeek.Wednesday || dayOfWeek == DayOfWeek.Thursday || dayOfWeek == DayOfWeek.Friday)
                    {
                        return true;
                    }
                    break;

				case DbSubsidyConversion.WeekDays.Monday:
                    if (dayOfWeek == DayOfWeek.Monday)
                    {
                        return true;
                    }
                    break;

				case DbSubsidyConversion.WeekDays.Tuesday:
                    if (dayOfWeek == DayOfWeek.Tuesday)
                    {
                        return true;
                    }
                    break;

				case DbSubsidyConversion.WeekDays.Wednesday:
                    if (dayOfWeek == DayOfWeek.Wednesday)
					{
						return true;
					}
					break;

				case DbSubsidyConversion.WeekDays.Thursday:
                    if (dayOfWeek == DayOfWeek.Thursday)
					{
						return true;
					}
                    break;

				case DbSubsidyConversion.WeekDays.Friday:
                    if (dayOfWeek == DayOfWeek.Friday)
					{
						return true;
					}
                    break;

				case DbSubsidyConversion.WeekDays.Saturday:
                    if (dayOfWeek == DayOfWeek.Saturday)
					{
						return true;
					}
                    break;

				case DbSubsidyConversion.WeekDays.Sunday:
                    if (dayOfWeek == DayOfWeek.Sunday)
					{
						return true;
					}
					break;
			}

			return false;
		}

		#endregion



		private void DeactivateCustomerSubsidy(DbCustomer customer)
		{
			// Only an active subsidy of type 5 is parked. Its id moves to original_subsidy_id and
			// SubsidyID becomes 0, so the customer enters without a subsidy and
			// CheckSubsidyActivation adds the TransSubsidy itself.
			if (customer.SubsidyID == 0)
			{
				return;
			}

			bool activeSubsidy = false;
			DbSubsidy subsidy = BL.DB.GetSubsidyByID(customer.SubsidyID, ref activeSubsidy);
			if (!activeSubsidy)
			{
				return;
			}

			if (Convert.ToInt32(subsidy.Type) != 5)
			{
				return;
			}

			customer["original_subsidy_id"] = customer.SubsidyID;
			customer.SubsidyID = 0;
		}



		void OnAfterCustomerAdded(TransCustomer customer, ref bool removeCustomer)
		{
			if (customer == null)
			{
				return;
			}

			// Restores the card type replaced by prepay in OnBeforeCustomerAdded, on the card and
			// in the customer data alike.
			if (realCustomerType != null && customer.OwnerTransaction.ResumeType == TransactionResumeData.DeleteTypes.SuspendedCustomerDeleted)
			{
				customer.CardType = customer.Data.Type = realCustomerType.Value;
				realCustomerType = null;
			}

			// Only customers whose subsidy was parked go on to passage counting and auto closing.
			if (customer.Data["original_subsidy_id"] == null)
			{
				return;
			}

			// The quantity typed before the card becomes the number of passages, at least 1; e.g.
			// an empty buffer or 0 gives 1, and 3 gives 3.
			int numPassages = (int)customer.OwnerTransaction.GetQuantityBuffer(null);
			if (numPassages < 1)
			{
				numPassages = 1;
			}

			customer.SetCustomField(FldNumPassages, numPassages);
			CheckAutoCardClosing(customer, removeCustomer);
		}

		private void CheckAutoCardClosing(TransCustomer customer, bool removeCustomer)
		{
			// TotalLayer only presses total when the till is already in total state. EveryLayer
			// first checks whether the card can pay. Identification cards and customers being
			// removed are never auto-closed.
			if (currentMode == WorkingMode.Disabled)
			{
				return;
			}

			if (removeCustomer || customer.CardType == DbCustomer.Types.Identification)
			{
				return;
			}

			if (currentMode == WorkingMode.TotalLayer)
			{
				if (BL.InTotalState)
				{
					BL.ProcessTotalKey();
				}
				return;
			}

			bool closeCard = false;
			Transaction transaction = customer.OwnerTransaction;
			if (transaction == null)
			{
				return;
			}

			if (!transaction.HasSaleItemsDefined)
			{
				return;
			}

			// Subsidy amounts and totals are refreshed first, so AmountToPay already reflects the
			// subsidy.
			if (transaction.Subsidy != null)
			{
				transaction.Subsidy.CheckSubsidyAmounts(BL);
				transaction.CalculateTransTotal();
				BL.RefreshTransactionItems();
			}

			decimal amountToPay = transaction.AmountToPay();
			// A credit card closes if the new balance stays within the high limit, e.g. amount 12
			// and balance 30 against limit 50 gives 42, which passes.
			if (customer.CardType == DbCustomer.Types.Credit)
			{
				if (amountToPay + customer.Data.CreditBalance <= customer.Data.CreditLimitHigh)
				{
					closeCard = true;
				}
			}
			else
			{
				// The prepay floor is the higher of the low limit and the warning balance. For
				// example, balance 20, amount 12, low limit 0 and warning 5 leave 8, which is at
				// least 5, so the card closes; the error text quotes the low limit.
				decimal minimumBalance = customer.Data.PrepayLimitLow;
				if (customer.Data.PrepayWarningBalance.HasValue && customer.Data.PrepayWarningBalance.Value > minimumBalance)
				{
					minimumBalance = customer.Data.PrepayWarningBalance.Value;
				}

				if (customer.Data.PrepayBalance - amountToPay >= minimumBalance)
				{
					closeCard = true;
				}
				else
				{
					BL.MsgError(Trl.T("The new balance is too low.\nValue is {0:N}, minimum allowed is {1:N}", customer.Data.PrepayBalance - amountToPay, customer.Data.PrepayLimitLow));
				}
			}

			if (closeCard)
			{
				BL.ProcessTotalKey();
			}
		}

		private void CheckSubsidyActivation(Transaction transaction, decimal currentTotal)
		{
			// Decides, after each total, whether the customer's subsidy applies and how much of it
			// is left. It restores a parked subsidy id, checks activation groups, reads the
			// passages the card has already spent for the validity period, picks a first or
			// following passage, reduces the subsidy amount by what was used, then marks
			// subsidized articles and rebuilds fixed articles.
			if (transaction == null || transaction.IsStornoTransaction)
			{
				return;
			}

			if (BL.DB.Till.NoSubsidies)
			{
				return;
			}

			TransCustomer customer = transaction.Customer;

			if (customer == null)
			{
				return;
			}

			if (customer.Data.SubsidyID == 0)
			{
				// A parked id is restored here, so every later step sees the real subsidy; a
				// customer that never had one stays at 0 and the lookup below returns nothing.
				customer.Data.SubsidyID = SafeConvert.ToInt32(customer.Data["original_subsidy_id"]);
			}

			bool activeSubsidy = false;
			DbSubsidy dbSubsidy = BL.DB.GetSubsidyByID(customer.Data.SubsidyID, ref activeSubsidy);
			if (dbSubsidy == null)
			{
				return;
			}


			if (!activeSubsidy)
			{
				if (!dbSubsidy.NoWarningMessages)
				{
					BL.MsgWarning(Trl.T("The customer has a subsidy that is not valid now."), Int32.MaxValue);
				}

				return;
			}


			Dictionary<int, DbSubsidyActivationGroup> activationGroupsList;
			// Activation needs the subtotal to reach min_ticket_amount and some activation group
			// to reach its own amount; the groups found are reused below to remove their items.
			if (!ActivateSubsidy(dbSubsidy.ID, SafeConvert.ToDecimal(dbSubsidy[FldMinTicketAmount]), transaction, out activationGroupsList, currentTotal))
			{
				// Subsido required minimum ticket amount not reached
				if (customer.Subsidy != null)
				{
					customer.RemoveItem(customer.Subsidy);

					// Without the subsidy the sale goes back to the price level of the card type.
					transaction.Pricelevel = GetPricelevel(customer);

					transaction.CalculateTransTotal();
					BL.RefreshTransactionItems();
				}
				return;
			}


			// A subsidy already on the customer is not built again; only its fixed articles are
			// refreshed.
			TransSubsidy transSubsidy = customer.Subsidy;
			if (transSubsidy == null)
			{
				// Passages come from the value stored in OnAfterCustomerAdded, or else from the
				// quantity buffer.
				int numPassages = (customer.GetCustomField(FldNumPassages) != null ? SafeConvert.ToInt32(customer.GetCustomField(FldNumPassages)) : (int)customer.OwnerTransaction.GetQuantityBuffer(null));

				transSubsidy = new TransSubsidy(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, customer);
				transSubsidy.SetData(dbSubsidy);
				transSubsidy.NumPassages = numPassages;
				customer.AddItem(BL, transSubsidy);
			}
			else
			{
				// recalculate all the fixed articles amount on removed transaction items
				RecalculateFixedArticles(transaction);
				return; // only one convertion can occur
			}

			// With both passage limits below MaxNumPassages, several passages in one sale are
			// reduced to one with a warning.
			if (transSubsidy.NumPassages > 1 && SafeConvert.ToInt32(transSubsidy.GetData(BL)["first_passages_num"]) < MaxNumPassages && SafeConvert.ToInt32(transSubsidy.GetData(BL)["following_passages_num"]) < MaxNumPassages)
			{
				BL.MsgWarning(Trl.T("More than 1 passage is not allowed on subsidy"), Int32.MaxValue);
				transSubsidy.NumPassages = 1;
			}

			int n;
			decimal amtPassages, amtFollowing;
			// Usage is counted from the start of the validity period: the bookkeeping date for
			// Day, the first of the month for Month. AlwaysValid still counts passages but treats
			// both used amounts as zero.
			DbSubsidy.Validities validities = (DbSubsidy.Validities)SafeConvert.ToInt32(transSubsidy.GetData(BL)[FldValidityPeriod]);
			switch (validities)
			{
				case DbSubsidy.Validities.Day:
					GetSubsidyPassagesSpent(dbSubsidy.ID, customer.Data.CardNum, BL.BookkeepingDate, out n, out amtPassages, out amtFollowing);
					break;
				case DbSubsidy.Validities.Month:
					GetSubsidyPassagesSpent(dbSubsidy.ID, customer.Data.CardNum, new DateTime(BL.BookkeepingDate.Year, BL.BookkeepingDate.Month, 1), out n, out amtPassages, out amtFollowing);
					break;
				case DbSubsidy.Validities.AlwaysValid:
					GetSubsidyPassagesSpent(dbSubsidy.ID, customer.Data.CardNum, BL.BookkeepingDate, out n, out amtPassages, out amtFollowing);
					amtFollowing = amtPassages = 0;
					break;
				default:
					// Any other validity queries from DateTime.MaxValue as start date.
					GetSubsidyPassagesSpent(dbSubsidy.ID, customer.Data.CardNum, DateTime.MaxValue, out n, out amtPassages, out amtFollowing);
					break;

			}


			// When passages spent reach first plus following passages, the subsidy is removed
			// along with every article and menu of an activation group, each kind warned about
			// once. AlwaysValid skips this limit.
			if (validities != DbSubsidy.Validities.AlwaysValid && n >= (SafeConvert.ToInt32(transSubsidy.GetData(BL)["first_passages_num"]) + SafeConvert.ToInt32(transSubsidy.GetData(BL)["following_passages_num"])))
			{
				// number of availables passages is reached. Removing subsidy

				if (customer.Subsidy != null)
				{
					customer.RemoveItem(customer.Subsidy);

					transaction.Pricelevel = GetPricelevel(customer);

					bool isRemoved = false;
					ArrayList articles = transaction.GetItems(TransItem.ItemTypes.TransArticle, true);
					for (int i = articles.Count - 1; i >= 0; i--)
					{
						TransArticle article = (TransArticle)articles[i];
						if (article.Data.SubsidyGroupID != 0 && activationGroupsList.ContainsKey(article.Data.SubsidyGroupID))
						{
							if (isRemoved == false)
							{
								BL.MsgWarning(Trl.T("Subsidy maximum number of passages exceeded\nCannot sell articles belonging to activation groups"), Int32.MaxValue);
								isRemoved = true;
							}
							transaction.RemoveItem(article);
						}
					}

					ArrayList menues = transaction.GetItems(TransItem.ItemTypes.TransMenu, true);
					for (int i = menues.Count - 1; i >= 0; i--)
					{
						TransMenu menu = (TransMenu)menues[i];
						if (menu.Data.SubsidyGroupID != 0 && activationGroupsList.ContainsKey(menu.Data.SubsidyGroupID))
						{
							if (isRemoved == false)
							{
								BL.MsgWarning(Trl.T("Subsidy maximum number of passages exceeded\nCannot sell menus belonging to activation groups"), Int32.MaxValue);
								isRemoved = true;
							}
							transaction.RemoveItem(menu);
						}
					}

					transaction.CalculateTransTotal();
					BL.RefreshTransactionItems();
				}

				return;
			}

			// A subsidy that forbids manual discounts strips manually entered discounts from the
			// sale.
			if (transSubsidy.GetData(BL).AllowManualDiscounts == false)
			{
				// locked subsidies cannot be discounted
				customer.OwnerTransaction.RemoveTransItemType(BL, TransItem.ItemTypes.TransDiscount, TransItem.EnterMode.Manually);
			}


			// Fixed times/passages exceeded
			decimal transPassages = 0;

			TillReturnModes u = TillReturnModes.Undefinded;

			if (subsidyMode != TillReturnModes.Undefinded)
			{
				// comes from a suspended transaction
				u = subsidyMode;
				subsidyMode = TillReturnModes.Undefinded;
			}
			else if (n > 0)
			{
				// The question is asked only when the card already has passages and the mode was
				// not inherited from a suspended sale. The answer's text is parsed as a
				// TillReturnModes name.
				MessageBoxParameters par = new MessageBoxParameters(Trl.T("Till return"), MessageBoxParameters.Icons.Question);
				par.ButtonsText.Clear();
				par.ButtonsText.Add(Trl.T("Supplement"));
				par.ButtonsText.Add(Trl.T("New passage"));
				u = (TillReturnModes)Enum.Parse(typeof(TillReturnModes), BL.MessageBox(par).ToString());
			}

			if (u == TillReturnModes.Supplement)
			{
				transPassages = 1;
			}

			// A supplement raises the first-passage threshold by one. With first_passages_num 1
			// and n 1, a new passage gives 1 ≥ 1 and switches to the following amount, price level
			// and payment, while a supplement gives 1 ≥ 2 and stays a first passage.
			if (validities != DbSubsidy.Validities.AlwaysValid && n >= (SafeConvert.ToInt32(transSubsidy.GetData(BL)["first_passages_num"]) + transPassages))
			{
				transSubsidy.GetData(BL).Amount = SafeConvert.ToDecimal(transSubsidy.GetData(BL)["subsidy_following_amount"]);
				amtPassages = amtFollowing;
				transSubsidy.SetCustomField(FldIsFollowingPassage, true);
				transSubsidy.GetData(BL).PricelevelID = SafeConvert.ToInt32(transSubsidy.GetData(BL)["pricelevel_following_id"]);
				transSubsidy.GetData(BL).PaymentID = SafeConvert.ToInt32(transSubsidy.GetData(BL)["payment_following_id"]);
			}
			else
			{
				transSubsidy.SetCustomField(FldIsFollowingPassage, false);
			}

			transSubsidy.SetCustomField(FldIsSupplement, (u == TillReturnModes.Supplement));

			// The amount left is the configured amount minus what was used in this period, floored
			// at 0; e.g. 10 with 7.5 used leaves 2.5, and 10 with 12 used leaves 0. An AlwaysValid
			// supplement gets 0.
			if (validities == DbSubsidy.Validities.AlwaysValid && u == TillReturnModes.Supplement)
			{
				transSubsidy.GetData(BL).Amount = 0;
			}
			else
			{
				transSubsidy.GetData(BL).Amount -= amtPassages;
			}

			if (transSubsidy.GetData(BL).Amount <= decimal.Zero)
			{
				transSubsidy.GetData(BL).Amount = 0.0M;
			}

			// A price level set on the subsidy replaces the sale's level; 0 keeps the current one.
			if (transSubsidy.GetData(BL).PricelevelID != 0)
			{
				transaction.Pricelevel = BL.DB.GetPricelevelByID(transSubsidy.GetData(BL).PricelevelID);
			}

			// Articles are marked subsidized before the fixed articles are rebuilt.
			foreach (TransArticle t in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
			{
				SetItemSubsidized(transSubsidy, t);
			}

			RecalculateFixedArticles(transaction);

			// In total state the subsidy payment is dropped and the eligible amount recalculated,
			// because newly subsidized articles change it.
			if (BL.InTotalState)
			{
				transaction.CalculateTransTotal();
				RemoveSubsidyPayment(transaction);
				transSubsidy.CheckSubsidyAmounts(BL); // ReCalculate eligible amount due to new subsidized articles 
			}

			transaction.CalculateTransTotal();
			BL.RefreshTransactionItems();
		}

		/// <summary>
		/// Check if a transaction activates the subsidy.
		/// activationGroupsList receives the subsidy activation groups.
		/// </summary>
		private bool ActivateSubsidy(int subsidyId, decimal minTicketAmt, Transaction transaction, out Dictionary<int, DbSubsidyActivationGroup> activationGroupsList, decimal currentTotal)
		{
			// The dictionary is always created, even on early return, so callers may use it after
			// a false result.
			activationGroupsList = new Dictionary<int, DbSubsidyActivationGroup>();
			if (currentTotal < minTicketAmt)	// miminum ticket amount not reached
			{
				return false;
			}

			string sql = string.Format("SELECT * FROM subs_activation_groups WHERE subsidy_id = {0}", subsidyId);
			DbSubsidyActivationGroup[] groups = BL.DB.SelectObjectArray<DbSubsidyActivationGroup>(sql, Int32.MaxValue, false);
			foreach (DbSubsidyActivationGroup actGrp in groups)
			{
				// Duplicate group ids keep the first row.
				if (!activationGroupsList.ContainsKey(actGrp.GroupID))
				{
					activationGroupsList.Add(actGrp.GroupID, actGrp);
				}
			}

			// Discounted totals of articles and menus are added to their activation group, and the
			// first group reaching its ActivationAmount activates at once. For example, with an
			// amount of 10, lines of 6 and 5 in that group give true on the second line. With no
			// groups configured the result is false.
			foreach (TransItem trItem in transaction.GetItems<TransItem>())
			{
				if ((trItem is TransArticle)||(trItem is TransMenu)) {

					int subsidyGroupID;
					decimal itemTotal;

					if (trItem is TransArticle) {
						TransArticle trArticle = trItem as TransArticle;
						subsidyGroupID = trArticle.Data.SubsidyGroupID;
						itemTotal = trArticle.GetTotalDiscountedPrice(BL);
					}
					else if (trItem is TransMenu) {
						TransMenu trMenu = trItem as TransMenu;
						subsidyGroupID = trMenu.Data.SubsidyGroupID;
						itemTotal = trMenu.GetTotalDiscountedPrice(BL);
					}
					else {
						continue;
					}

					if (subsidyGroupID != 0 && activationGroupsList.ContainsKey(subsidyGroupID))
					{
						DbSubsidyActivationGroup group = activationGroupsList[subsidyGroupID];
						group.ActualAmount += itemTotal;
						if (group.ActualAmount >= group.ActivationAmount)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		private void SetItemSubsidized(TransSubsidy subsidy, TransItem item)
		{
			// Resets the item to not subsidized, then decides again. Items without a subsidy group
			// stay unsubsidized; only articles and menus are handled.
			int subsidyGroupId;
			TransArticle trArticle = item as TransArticle;
			TransMenu trMenu = item as TransMenu;

			if (trArticle != null)
			{
				trArticle.Subsidized = false;
				subsidyGroupId = trArticle.Data.SubsidyGroupID;
			}
			else if (trMenu != null)
			{
				trMenu.Subsidized = false;
				subsidyGroupId = trMenu.Data.SubsidyGroupID;
			}
			else
			{
				return;
			}

			if (subsidyGroupId == 0)
			{
				return;
			}

			// Only subsidy groups whose following-passage flag equals the subsidy's are
			// considered, and the item is subsidized when one of them has its group id.
			bool foundFollowingGroup = false;
			foreach (DbSubsidyGroup subgr in subsidy.GetData(BL).SubsidyGroups)
			{
				if (Convert.ToBoolean(subgr[FldIsFollowingPassage]) == Convert.ToBoolean(subsidy.GetCustomField(FldIsFollowingPassage)))
				{
					foundFollowingGroup = true;

					if (subsidyGroupId == subgr.SubsidyGroupID)
					{
						if (trArticle != null)
						{
							trArticle.Subsidized = true;
							break;
						}
						else
						{
							trMenu.Subsidized = true;
							break;
						}
					}
				}
			}

			// If no group carries the current passage kind, every item with some subsidy group is
			// subsidized.
			if (!foundFollowingGroup)
			{
				if (trArticle != null)
				{
					trArticle.Subsidized = true;
				}
				else
				{
					trMenu.Subsidized = true;
				}
			}
		}



		void OnBeforeChangeArticleCausal(TransArticle article, ArticleCausalData causal, ref bool abortOperation)
		{
			if ((article != null) && (article.OwnerTransaction != null))
			{
				// These before-change handlers leave the recalculation to a pool worker that runs
				// after a 200 ms pause, instead of doing it in the handler.
				ScheduleRecalculateFixedArticlesAsync(article.OwnerTransaction);
			}
		}

		void OnBeforeChangeDeleteOperatorId(TransItem item, int currentValue, int newValue, ref bool abortOperation)
		{
			if (item != null)
			{
				ScheduleRecalculateFixedArticlesAsync(item.OwnerTransaction);
			}
		}

		void OnBeforeChangeTransItemQuantity(TransItem item, decimal newQuantity, ref bool abortOperation)
		{
			// Unlike the other two handlers, item is used without a null check.
			ScheduleRecalculateFixedArticlesAsync(item.OwnerTransaction);
		}

		void ScheduleRecalculateFixedArticlesAsync(Transaction transaction)
		{
			// The flag lets only one recalculation be pending; later requests while it is set are
			// only counted in skippedRecalcs.
			if (Interlocked.Exchange(ref fixedArticlesRecalcScheduled, 1) == 0)
			{
				// Schedule a recalculation of fixed articles if one has not be scheduled before
				ThreadPool.QueueUserWorkItem(RecalcalculateFixedArticlesAsync, transaction);
			}
			else
			{
				skippedRecalcs++;
			}
		}

		void RecalcalculateFixedArticlesAsync(object transObj)
		{
			// The flag is reset before recalculating, so changes made during the recalculation
			// schedule another pass.
			Thread.Sleep(200);

			// Reset the recalculation schedule flag
			Interlocked.Exchange(ref fixedArticlesRecalcScheduled, 0);

			Transaction transaction = transObj as Transaction;
			if (transaction != null)
			{
				RecalculateFixedArticles(transaction);
			}
			// The item list is refreshed only when the transaction is still the current one.
			if (transaction == BL.CurrentTransaction)
			{
				BL.RefreshTransactionItems();
			}
		}

		// Key into this dictionary is the subsidy ID; the value maps each fixed article usage context
		// of that subsidy to the list of its activation group IDs.
		Dictionary<int, Dictionary<FixedArticleSubsidyUsageContext, List<int>>> fixArtActivationDataBySubsidy = new Dictionary<int, Dictionary<FixedArticleSubsidyUsageContext, List<int>>>();
		/// <summary>
		/// Guards faqmgr's shares and the fixed-article rebuild, which run both on the UI and on
		/// pool threads.
		/// </summary>
		object RecalculateFixedArticlesLock = 0;

		/// <summary>
		/// Dictionary key; as a struct it compares by both field values, so a context built later
		/// finds the stored entry.
		/// </summary>
		struct FixedArticleSubsidyUsageContext
		{
			public int IdFixedArticle;
			public bool IsFollowingPassage;
		}

		/// <summary>
		/// Adds, updates or removes the subsidy's fixed articles for the current passage kind. Each
		/// gets its price from GetPrice, a total of NumPassages times that price, and the payment
		/// id and amount read later by OnAfterAddModifySubsidyPayment.
		/// </summary>
		void RecalculateFixedArticles(Transaction trans)
		{
			lock (RecalculateFixedArticlesLock)
			{
				TransSubsidy subsidy = trans?.Subsidy;
				// Nothing happens until CheckSubsidyActivation has set the following-passage flag
				// on the subsidy.
				if (subsidy != null && subsidy.GetCustomField(FldIsFollowingPassage) != null)	// Selected subsidy and passage has been specified
				{
					// Supplements only receive fixed articles flagged apply_suppl_passages.
					string sql = String.Format(@"SELECT * FROM subsidy_fixed_articles WHERE subsidy_id = {0} AND is_following_passage = {1} {2} ORDER BY article_type", 
                        subsidy.GetData(BL).ID, 
                        (SafeConvert.ToBoolean(subsidy.GetCustomField(FldIsFollowingPassage)) ? 1 : 0), 
                        (SafeConvert.ToBoolean(subsidy.GetCustomField(FldIsSupplement)) ? "AND apply_suppl_passages = 1" :""));

					DbSubsidyFixedArticle[] fixedArticles = BL.DB.SelectObjectArray<DbSubsidyFixedArticle>(sql, Int32.MaxValue, false);
					foreach (DbSubsidyFixedArticle fixedArticle in fixedArticles)
					{
						TransArticle fixedTransArticle;
						GetFixedTransArticle(subsidy, fixedArticle.ArticleID, out fixedTransArticle);

						decimal singleArticleAmount = 0;
						// An inactive fixed article is removed if present. An active one is
						// created when missing; if creation fails, it is logged and skipped.
						if (CheckFixedArticleActivationList(trans, subsidy.GetData(BL).ID, fixedArticle.ArticleID, SafeConvert.ToBoolean(subsidy.GetCustomField(FldIsFollowingPassage))))
						{
							singleArticleAmount = GetPrice(fixedArticle, trans);
							if (fixedTransArticle == null)
							{
								fixedTransArticle = trans.CreateTransArticle(BL, subsidy, fixedArticle.ArticleID, singleArticleAmount);
								if (fixedTransArticle != null)
								{
									fixedTransArticle.SetQuantity(BL, subsidy.NumPassages);
									fixedTransArticle.Subsidized = false;
									fixedTransArticle.Entered = TransItem.EnterMode.Manually;
									// The VAT percent is kept at creation, with 0 for -1;
									// SerializeToDbSubsidyFixedArticle writes it out.
									fixedTransArticle.SetCustomField(FldVatPercent, fixedTransArticle.GetVatPercent(BL) != -1 ? fixedTransArticle.GetVatPercent(BL) : 0);
									fixedTransArticle.SetCustomField(FldSubsidyArticleType, Convert.ToInt32(fixedArticle.ArticleType));
									subsidy.AddItem(BL, fixedTransArticle);
								}
								else
								{
									Trace.Log("Warning: could not create fixed article (id = {0}) - May be out of shop visibility; continuing with next articles", fixedArticle.ArticleID);
									continue;
								}
							}
						}
						else
						{
							if (fixedTransArticle != null)
							{
								subsidy.RemoveItem(fixedTransArticle);
								fixedTransArticle = null;
							}
						}

						if (fixedTransArticle != null)
						{
							// The total is per-passage amount times passages, e.g. 3.50 with 2
							// passages gives 7.00.
							fixedTransArticle.SetTotalPrice(subsidy.NumPassages * singleArticleAmount);
							if (fixedArticle.PaymentID != 0)
							{
								decimal paymentAmout = 0;
								// Admission articles pay the configured PaymentAmount; Company
								// articles pay their own total. A zero amount leaves the payment
								// fields unset.
								if (fixedArticle.ArticleType == DbSubsidyFixedArticle.ArticleTypes.Admission)
								{
									paymentAmout = fixedArticle.PaymentAmount.GetValueOrDefault();
								}
								else if (fixedArticle.ArticleType == DbSubsidyFixedArticle.ArticleTypes.Company)
								{
									paymentAmout = fixedTransArticle.GetTotalPrice(BL);
								}

								if (paymentAmout != 0)
								{
									fixedTransArticle.SetCustomField(FldPaymentId, fixedArticle.PaymentID);
									fixedTransArticle.SetCustomField(FldPaymentAmt, paymentAmout);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Only manually entered articles with that id count, which matches how
		/// RecalculateFixedArticles creates fixed articles.
		/// </summary>
		private static void GetFixedTransArticle(TransSubsidy subsidy, int articleId, out TransArticle fixedTransArticle)
		{
			for (int i = 0; i < subsidy.SubItemsCount; i++)
			{
				TransArticle article = subsidy[i] as TransArticle;
				if (article != null && article.Entered == TransItem.EnterMode.Manually && article.Data.ID == articleId)
				{
					fixedTransArticle = article;
					return;
				}
			}

			fixedTransArticle = null;
		}

		private bool CheckFixedArticleActivationList(Transaction trans, int idSubsidy, int idFixedArticle, bool isFollowingPassage)
		{
			bool result = false;
			Dictionary<FixedArticleSubsidyUsageContext, List<int>> activationDataByFixedArticle = null;

			// The first call for a subsidy loads its fixed-article activation groups once. Rows
			// sorted by article and passage kind are grouped into consecutive runs, e.g. (12,0,3),
			// (12,0,5), (12,1,3) give {12,false}: [3,5] and {12,true}: [3].
			if (!fixArtActivationDataBySubsidy.ContainsKey(idSubsidy))
			{
				string FASQL =
				    @"SELECT 
						sfa.article_id 
						, sfa.is_following_passage 
						, sfaag.articlegroup_id
					FROM 
						subsidy_fixed_articles sfa
						INNER JOIN sfa_activation_groups sfaag ON sfaag.sfa_id = sfa.id
					WHERE 	
						sfa.subsidy_id = " + idSubsidy + @"
					ORDER BY 
						sfa.article_id, sfa.is_following_passage";
				DbFixArticleGroups[] DbFAData = BL.DB.SelectObjectArray<DbFixArticleGroups>(FASQL, Int32.MaxValue, false);
				activationDataByFixedArticle = new Dictionary<FixedArticleSubsidyUsageContext, List<int>>();
				fixArtActivationDataBySubsidy[idSubsidy] = activationDataByFixedArticle;

				FixedArticleSubsidyUsageContext fixArtId = new FixedArticleSubsidyUsageContext();
				List<int> actvGrpsOwnedByFA = null;

				foreach (DbFixArticleGroups RowArtActv in DbFAData)
				{
					// if the row with cur ArtId is different (because the array is sorted by ArtId) 
					// create a new sorted list of activation groups for the new Article and insert in dictionary 
					if (fixArtId.IdFixedArticle != RowArtActv.ArticleId || fixArtId.IsFollowingPassage != (RowArtActv.IsFollowingPassage != 0))
					{
						fixArtId.IdFixedArticle = RowArtActv.ArticleId;
						fixArtId.IsFollowingPassage = RowArtActv.IsFollowingPassage != 0;
						actvGrpsOwnedByFA = new List<int>();
						activationDataByFixedArticle.Add(fixArtId, actvGrpsOwnedByFA);
					}

					// add new activation group to current list
					actvGrpsOwnedByFA.Add(RowArtActv.ArticleGroupId);
				}
			}

			activationDataByFixedArticle = fixArtActivationDataBySubsidy[idSubsidy];
			FixedArticleSubsidyUsageContext faContext = new FixedArticleSubsidyUsageContext()
			{
				IdFixedArticle = idFixedArticle,
				IsFollowingPassage = isFollowingPassage
			};

			// has the article no activation group?
			if (!activationDataByFixedArticle.ContainsKey(faContext))
			{
				result = true;
			}
			else
			{   // for each activation group of the article if articles of that group is in transaction then result = true (only one is necessary!)
				List<int> actvGrpsOwnedByFA = activationDataByFixedArticle[faContext];
				// Otherwise one live article of any of its groups is enough.
				foreach (TransArticle art in trans.GetItems(typeof(TransArticle), true))
				{
					if (actvGrpsOwnedByFA.Contains(art.Data.SubsidyGroupID) && !art.Discarded && !art.Deleted)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Computes a fixed article's per-passage amount and distributes it over eligible articles
		/// through faqmgr. DistributeAll spreads it over all eligible articles,
		/// DistributeSelectedGroup over the group's articles, and Legacy uses the group when
		/// GroupId &gt; 0, otherwise all articles when a fixed amount exists.
		/// </summary>
		private decimal GetPrice(DbSubsidyFixedArticle fixedArticle, Transaction transaction)
		{
			bool isDistributeAmt = false;
			bool isDistTotalOfGroup = false;

			switch (fixedArticle.IsAmtDistributed)
			{
				case DistributionMethod.DistributeAll:
					isDistributeAmt = true;
					break;
				case DistributionMethod.DistributeSelectedGroup:
					isDistTotalOfGroup = true;
					break;
				case DistributionMethod.Legacy:
					isDistTotalOfGroup = fixedArticle.GroupId > 0;
					isDistributeAmt = !isDistTotalOfGroup && fixedArticle.FixedAmount != null;
					break;
			}

			List<TransArticle> eligibleItems = new List<TransArticle>();
			decimal transArticlesTotal = 0, quantityOfItemsInGroup = 0;

			foreach (TransArticle ta in transaction.GetItems(typeof(TransArticle), true))
			{
				// Discarded, offered and deleted articles and fixed articles themselves are never
				// counted or shared.
				if (!ta.Discarded && !ta.Offered && !ta.Deleted && ta.GetCustomField(FldSubsidyArticleType) == null)
				{
					bool isArtOfGroup = IsArticleOfGroup(ta, fixedArticle.GroupType, fixedArticle.GroupId);

					// add amount to total amount of trans articles
					if (isArtOfGroup)
						transArticlesTotal += ta.GetTotalPrice(BL);

					// add quantity to the number of items of the group
					if (isArtOfGroup)
						quantityOfItemsInGroup += ta.GetQuantity(BL);

					// add to list of items to be distributed
					if (isDistributeAmt || (isDistTotalOfGroup && isArtOfGroup))
						eligibleItems.Add(ta);
				}
			}

			// A fixed amount is multiplied by the group quantity when a group is set, e.g. 2.50 ×
			// 3 = 7.50. Otherwise the amount is the group percent of the group total, rounded to 2
			// decimals, e.g. 10 % of 23.47 gives 2.35.
			decimal singleArticleAmount = fixedArticle.FixedAmount != null ? (decimal)fixedArticle.FixedAmount * (fixedArticle.GroupId == 0 ? 1 : quantityOfItemsInGroup) : Math.Round(transArticlesTotal * fixedArticle.GroupPercent / 100, 2);
			// Shares are recorded only for a non-zero amount with something to share it over.
			if (singleArticleAmount != 0 && eligibleItems.Count > 0)
			{
				faqmgr.DistributeArticleShares(fixedArticle.ArticleID, singleArticleAmount, eligibleItems);
			}
			return singleArticleAmount;
		}

		private bool IsArticleOfGroup(TransArticle ta, DbSubsidyFixedArticle.Groups grpFamily, int grpId)
		{
			// Group type selects which group id of the article is compared: the subsidy group or
			// one of groups A to D.
			if (
				   (grpFamily == DbSubsidyFixedArticle.Groups.Subsidized && ta.Data.SubsidyGroupID == grpId)
				|| (grpFamily == DbSubsidyFixedArticle.Groups.A && ta.Data.GroupAID == grpId)
				|| (grpFamily == DbSubsidyFixedArticle.Groups.B && ta.Data.GroupBID == grpId)
				|| (grpFamily == DbSubsidyFixedArticle.Groups.C && ta.Data.GroupCID == grpId)
				|| (grpFamily == DbSubsidyFixedArticle.Groups.D && ta.Data.GroupDID == grpId)
			)
			{
				return true;
			}
			return false;
		}

		private DbPricelevel GetPricelevel(TransCustomer customer)
		{
			// Falls back to the default level when the card type has no level of its own or is
			// another type.
			switch (customer.CardType)
			{
				case DbCustomer.Types.Credit:
					if (customer.Data.CreditPricelevelID != 0)
					{
						return BL.DB.GetPricelevelByID(customer.Data.CreditPricelevelID);
					}
					break;

				case DbCustomer.Types.Identification:
					if (customer.Data.IdentificationPricelevelID != 0)
					{
						return BL.DB.GetPricelevelByID(customer.Data.IdentificationPricelevelID);
					}
					break;

				case DbCustomer.Types.Prepay:
					if (customer.Data.PrepayPricelevelID != 0)
					{
						return BL.DB.GetPricelevelByID(customer.Data.PrepayPricelevelID);
					}
					break;

			}
			return BL.DB.DefaultPricelevel;
		}

		/// <summary>
		/// Returns passages and amounts used by a card for a subsidy from startDate on. Online, a
		/// pool worker queries the central database. Offline, or after a timeout, the local cache
		/// is combined with answers from other tills.
		/// </summary>
		public void GetSubsidyPassagesSpent(int subsidyId, string cardNum, DateTime startDate, out int numPassages, out decimal firstPassagesAmountUsed, out decimal followingPassagesAmountUsed)
		{
			string answer = null;
			numPassages = 0;
			firstPassagesAmountUsed = followingPassagesAmountUsed = 0;

			if (BL.DB.Online)
			{
				GetSubsidyPassagesAsyncData asyncData = new GetSubsidyPassagesAsyncData(subsidyId, cardNum, startDate);
				ThreadPool.QueueUserWorkItem(GetSubsidyPassagesAsync, asyncData);

				// The caller waits up to 10 seconds, polling every 100 ms; a timeout switches the
				// database offline, which sends this call down the offline path below.
				DateTime endTime = DateTime.Now.AddSeconds(10);
				while(asyncData.Executed == false && DateTime.Now < endTime)					
				{
					Thread.Sleep(100);
				}

				if (asyncData.Executed)
				{
					numPassages = asyncData.NumPassages;
					firstPassagesAmountUsed = asyncData.FirstPassagesAmountUsed;
					followingPassagesAmountUsed = asyncData.FollowingPassagesAmountUsed;
				}
				else
				{
					BL.DBM.GoOffline(BL, new Exception("Timeout error waiting executing GetSubsidyPassagesSpent"), true);
				}
			}

			// Checked again rather than with else, so a timeout or query failure just above still
			// yields a result.
			if (BL.DB.Online == false)
			{
				bool dummy = false;
				int validityPeriod = SafeConvert.ToInt32(BL.DB.GetSubsidyByID(subsidyId, ref dummy)[FldValidityPeriod]);

				numPassages = 0;
				firstPassagesAmountUsed = followingPassagesAmountUsed = 0;
				lock (tillCardsUsageData)
				{
					if (tillCardsUsageData.ContainsKey(cardNum))
					{
						foreach(CardSubsidyValues subsidy in tillCardsUsageData[cardNum].Subsidies)
						{
							if (subsidy.SubsidyId == subsidyId)
							{
								// Cached values count only for the same day or month; otherwise
								// this till contributes zeros.
								if (validityPeriod == (int)DbSubsidy.Validities.Day && subsidy.ValidityDate != BL.BookkeepingDate)
								{
									break;
								}

								if (validityPeriod == (int)DbSubsidy.Validities.Month)
								{
									if (subsidy.ValidityDate.Month != BL.BookkeepingDate.Month)
									{
										break;
									}
									if (subsidy.ValidityDate.Year != BL.BookkeepingDate.Year)
									{
										break;
									}
								}

								firstPassagesAmountUsed = subsidy.FirstPassagesAmountUsed;
								followingPassagesAmountUsed = subsidy.FollowingPassagesAmountUsed;
								numPassages = subsidy.NumPassages;
								break;
							}
						}
					}
				}

				if (BL.MSP.ActiveQueues == null)
				{
					return;
				}

				// Each active queue's till is asked synchronously with a 5-second timeout. Answers
				// for the same period are added to the local values, e.g. 1 local passage plus 2
				// from another till gives 3. Failures and empty answers are skipped.
				foreach(MessageQueueManager queue in BL.MSP.ActiveQueues)
				{
					//	<cf-till-cards-subsidy-request>
					//		<card-num/>
					//		<subsidy-id/>
					//	</cf-till-cards-subsidy-request>
					XmlStringWriter doc = new XmlStringWriter();
					doc.WriteStartElement("cf-till-cards-subsidy-request");
					doc.WriteElement("card-num", cardNum);
					doc.WriteElement("subsidy-id", subsidyId);
					doc.WriteEndElement();

					try
					{
						BL.MSP.SendCustomSynchronousMessage(doc.ToString(), queue.DestinationIpAddress, 5000, out answer);
					}
					catch (Exception e)
					{
						Trace.Trc("Collectivité France Plugin - error while requesting card subsidy values\nIP address:{0} subsidy ID:{1}\n{2}", queue.DestinationIpAddress, subsidyId, e.Message);
						continue;
					}

					if (String.IsNullOrEmpty(answer))
					{
						continue;
					}

					//	<cf-till-cards-subsidy-response>
					//      <card-num/>
					//      <subsidy-id/>
					//      <till-code/>
					//      <bookkeeping-date/>
					//      <first-passages-amount/>
					//      <following-passages-amount/>
					//      <num-passages/>
					//  </cf-till-cards-subsidy-response>

					XmlDocument answerDoc = new XmlDocument();
					answerDoc.LoadXml(answer);

					if (answerDoc.DocumentElement == null || answerDoc.DocumentElement.Name != "cf-till-cards-subsidy-response")
					{
						continue;
					}

					// The peer's bookkeeping date is in yyyyMMdd form and must fall in the same
					// day or month.
					DateTime tillBookingDate = XmlConvert.ToDateTime(answerDoc.DocumentElement.SelectSingleNode("bookkeeping-date").InnerText, "yyyyMMdd");
					if (validityPeriod == (int)DbSubsidy.Validities.Day && tillBookingDate != BL.BookkeepingDate)
					{
						continue;
					}

					if (validityPeriod == (int)DbSubsidy.Validities.Month)
					{
						if (tillBookingDate.Month != BL.BookkeepingDate.Month)
						{
							continue;
						}
						if (tillBookingDate.Year != BL.BookkeepingDate.Year)
						{
							continue;
						}

					}

					firstPassagesAmountUsed += XmlConvert.ToDecimal(answerDoc.DocumentElement.SelectSingleNode("first-passages-amount").InnerText);
					followingPassagesAmountUsed += XmlConvert.ToDecimal(answerDoc.DocumentElement.SelectSingleNode("following-passages-amount").InnerText);
					numPassages += XmlConvert.ToInt32(answerDoc.DocumentElement.SelectSingleNode("num-passages").InnerText);
				}
			}
		}

		/// <summary>
		/// Daily items need the exact bookkeeping date and monthly ones a date not before the first
		/// of the month; any other validity returns false.
		/// </summary>
		bool IsValidReferenceDate(DateTime referenceDate, Validities itemValidity)
		{
			if((itemValidity == Validities.Day && referenceDate == BL.BookkeepingDate) ||
				(itemValidity == Validities.Month && referenceDate >= new DateTime(BL.BookkeepingDate.Year, BL.BookkeepingDate.Month, 1)))
			{
				return true;
			}

			return false;
		}

		void GetSubsidyPassagesAsync(object o)
		{
			GetSubsidyPassagesAsyncData asyncData = (GetSubsidyPassagesAsyncData)o;

			try
			{
				// Deleted transactions and transactions that appear in transaction_links, as child
				// or as parent, are excluded.
				string criteria =
					String.Format(
					@"WHERE
					  t.bookkeeping_date >= {0}
					  AND t.card_num = {1}
					  AND t.delete_operator_id IS NULL
					  AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id)
					  AND NOT EXISTS (SELECT NULL 
					  					FROM transaction_links 
						  				WHERE parent_trans_date=t.trans_date
								        AND parent_till_id=t.till_id)"
					+ " AND ts.subsidy_id = {2}",
					SqlHelper.TO_DATE(asyncData.StartDate),
					SqlHelper.Quote(asyncData.CardNum),
					asyncData.SubsidyId);

				// Amounts come from SqlExprPassages without a date filter. Passages come from a
				// subquery that sums num_subsidies of non-supplement rows and is joined back on
				// the subsidy id.
				string sql =
					String.Format(
						"SELECT \r\n" +
						"    {0} first_amount_used\r\n" +
						"    , {1} following_amount_used\r\n" +
						"    , MAX(pc.num_passages) num_passages\r\n" +
						"FROM \r\n" +
						"    transactions t\r\n" +
						"    INNER JOIN trans_subsidies ts ON ts.transaction_id = t.id\r\n" +
						"    INNER JOIN subsidies s ON ts.subsidy_id = s.id\r\n" +
						"    INNER JOIN trans_payments tp ON tp.transaction_id = t.id\r\n" +
						"    INNER JOIN (\r\n" +
						"      SELECT \r\n" +
						"        SUM\r\n" +
						"          ( CASE WHEN COALESCE (ts.is_supplement, 0) = 0 THEN \r\n" +
						"                  COALESCE (ts.num_subsidies, 0)\r\n" +
						"               ELSE 0 END\r\n" +
						"            ) num_passages\r\n" +
						"        , {3} subsidy_id\r\n" +
						"      FROM \r\n" +
						"        transactions t\r\n" +
						"        INNER JOIN trans_subsidies ts ON ts.transaction_id = t.id\r\n" +
						"      {2}\r\n" +
						"    ) pc ON pc.subsidy_id = s.id\r\n" +
						"{2}",
						SqlExprPassages(null, false),
						SqlExprPassages(null, true),
						criteria,
						asyncData.SubsidyId);

				foreach (DataRow result in BL.DB.CentralDbSelectDataTable(sql).Rows)
				{
					asyncData.FirstPassagesAmountUsed += SafeConvert.ToDecimal(result["first_amount_used"]);
					asyncData.FollowingPassagesAmountUsed += SafeConvert.ToDecimal(result["following_amount_used"]);
					asyncData.NumPassages += SafeConvert.ToInt32(result[FldNumPassages]);
				}
			}
			catch (Exception e)
			{
				BL.DBM.GoOffline(BL, e, true);
			}

			// Executed is set even after a failure, so the waiting loop ends early; the failure
			// has already sent the database offline.
			asyncData.Executed = true;
		}

		/// <summary>
		/// Hand-off between GetSubsidyPassagesSpent and its pool worker. The worker fills the
		/// totals and then sets Executed, and the caller reads them only after seeing it.
		/// </summary>
		private class GetSubsidyPassagesAsyncData
		{
			public readonly string CardNum;
			public readonly int SubsidyId;
			public readonly DateTime StartDate;
			public int NumPassages;
			public decimal FirstPassagesAmountUsed;
			public decimal FollowingPassagesAmountUsed;
			public bool Executed;

			public GetSubsidyPassagesAsyncData(int subisdyId, string cardNum, DateTime startDate)
			{
				CardNum = cardNum;
				SubsidyId = subisdyId;
				StartDate = startDate;
				Executed = false;
			}
		}

		/// <summary>
		/// This structure contains the passages and activation amount VALID for a card in a shop/till.
		/// When a transaction is closed is updated 
		/// </summary>
		private class CardSubsidyValues
		{
			public string CardNum;
			public int SubsidyId;
			public int NumPassages;
			public decimal FirstPassagesAmountUsed;
			public decimal FollowingPassagesAmountUsed;
			/// <summary>
			/// Period the counters belong to: the bookkeeping date for daily subsidies, the first
			/// of the month for monthly ones; readers compare it before using the values.
			/// </summary>
			public DateTime ValidityDate;

			public void AddTransaction(Transaction transaction)
			{
				// A deleted transaction subtracts what it once added. For example, subsidy 6 with
				// an equalization payment of -1 adds 5, and its deletion adds -5.
				int multiplicator = (transaction.DeleteCashierID == 0 ? 1 : -1);
				decimal subsidyAmount = transaction.Subsidy.Amount;

				// include equalization payments to the amount subject to subsidization limit
				foreach (TransPayment tpmnt in transaction.GetItems(typeof(TransPayment), true))
				{
					if (SafeConvert.ToBoolean(tpmnt.GetCustomField(FldIsEqualization)))
						subsidyAmount += tpmnt.Amount;
				}

				if (Convert.ToBoolean(transaction.Subsidy.GetCustomField(FldIsFollowingPassage)) == false)
				{
					FirstPassagesAmountUsed += multiplicator * subsidyAmount;
				}
				else
				{
					FollowingPassagesAmountUsed += multiplicator * subsidyAmount;
				}

				// Supplements add to the amounts but not to the passage count.
				if (Convert.ToBoolean(transaction.Subsidy.GetCustomField(FldIsSupplement)) == false)
				{
					NumPassages += multiplicator * transaction.Subsidy.NumPassages;
				}
			}
		}

		/// <summary>
		/// This structure contains the passages and activation amount used for a card in a shop/till
		/// </summary>
		private class CustomerUsageValues
		{
			public string CardNum;
			/// <summary>
			/// Set only while rebuilding from the central database, from a single related bonus
			/// row.
			/// </summary>
			public DateTime BonusValidityDate;
			public decimal BonusAmountUsed;
			public List<CardSubsidyValues> Subsidies;	// Each customer can have more than one subsidy as different shops may have different subsidies 

			public CustomerUsageValues()
			{
				Subsidies = new List<CardSubsidyValues>();
			}

			public CustomerUsageValues(CardSubsidyValues csv)
			{
				CardNum = csv.CardNum;
				Subsidies = new List<CardSubsidyValues>();
				Subsidies.Add(csv);
			}
		}


		/// <summary>
		/// Per-card usage cache keyed by card number; every access in this class is made under a
		/// lock on this dictionary.
		/// </summary>
		private readonly Dictionary<string, CustomerUsageValues> tillCardsUsageData = new Dictionary<string, CustomerUsageValues>();

		/// <summary>
		/// True while ReloadTillSubsidyValuesAsync runs; a second reload is ignored and new
		/// customers are refused.
		/// </summary>
		private bool reloadingCardSubsidyValues = false;

		/// <summary>
		/// 0 or 1, changed only through Interlocked.Exchange.
		/// </summary>
		private int fixedArticlesRecalcScheduled = 0;
		/// <summary>
		/// Number of recalculation requests folded into a pending one.
		/// </summary>
		private long skippedRecalcs = 0;

		void ReloadTillSubsidyValuesAsync(object o)
		{
			// The check and the set of the flag are separate steps, so only requests that arrive
			// after the flag is set are refused.
			if (reloadingCardSubsidyValues)
			{
				Trace.Trc("Collectivité France Plugin - Reloading subsidy value already in progress. Ignoring reload request.");
				return;
			}

			try
			{
				reloadingCardSubsidyValues = true;
				if (BL.DB.Online)
				{
					Trace.Trc("Collectivité France Plugin - Reloading till card subsidy values from Central DB");
					try
					{
						// load from the current till all the user passages spent (with card number and subsidy id), 
						// and passage spent on the subsidy with a card num
						string queryConditionFormat = 
							"WHERE     t.bookkeeping_date >= {0} " +
							"    AND t.delete_operator_id IS NULL " +
							"    AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id) " +
							"    AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id) " +
							"   AND s.subsidy_type = 5 " +
							"    AND t.shop_id = {2} " +
							"    AND t.till_id = {1} ";

                        // Rows start from the first of the month, so monthly subsidies are
                        // covered; daily ones are narrowed by the bookkeeping-date test inside the
                        // sums.
                        string queryCondition =
							String.Format(queryConditionFormat, 
								SqlHelper.TO_DATE(new DateTime(BL.BookkeepingDate.Year, BL.BookkeepingDate.Month, 1)), // TO PERMIT DAY VALIDITY DAY OR MONTH
								BL.DB.Till.ID, BL.DB.Shop.ID) +
							"GROUP BY " +
							"     ts.subsidy_id, t.card_num, s.validity_period";
						                        // Passages count non-supplement num_subsidies, for
						                        // validity 1 only on the bookkeeping date and for
						                        // validity 2 for the whole range.
						                        string passagesSql =
							String.Format("SELECT \r\n" +
							              "     ts.subsidy_id subsidy_id,\r\n" +
							              "     t.card_num card_num,\r\n" +
							              "     COALESCE (\r\n" +
							              "         SUM (\r\n" +
							              "             CASE WHEN\r\n" +
							              "                 COALESCE (ts.is_supplement, 0) = 0 \r\n" +
							              "                 AND ((s.validity_period = 1 AND t.bookkeeping_date = {1}) OR (s.validity_period = 2))\r\n" +
							              "             THEN\r\n" +
							              "                     ts.num_subsidies\r\n" +
							              "             ELSE\r\n" +
							              "                 0\r\n" +
							              "             END),\r\n" +
							              "        0\r\n" +
							              "    )\r\n" +
							              "     num_passages\r\n" +
							              "FROM \r\n" +
							              "     transactions t\r\n" +
							              "     INNER JOIN trans_subsidies ts ON ts.transaction_id = t.id\r\n" +
							              "     INNER JOIN subsidies s ON ts.subsidy_id = s.id {0}",
								(queryCondition), SqlHelper.TO_DATE(BL.BookkeepingDate));

						TillSubsidyValuesDataSet t = new TillSubsidyValuesDataSet();
						CopyDataTable(BL.DB.CentralDbSelectDataTable(passagesSql), t.PassagesData);

						Trace.Trc("Collectivité France Plugin - Passages data retrieved from Central DB");

						// Amounts per subsidy, card and validity come from SqlExprPassages
						// filtered on the bookkeeping date, and the passage count reaches each row
						// through the typed dataset.
						string amountsSql =
							String.Format(
							@"SELECT 
								ts.subsidy_id subsidy_id, 
								t.card_num card_num,
								s.validity_period validity_period,
								{0} first_amount_used,
								{1} following_amount_used
							FROM 
								transactions t
								INNER JOIN trans_subsidies ts ON ts.transaction_id = t.id
								INNER JOIN subsidies s ON ts.subsidy_id = s.id
								INNER JOIN trans_payments tp ON TP.TRANSACTION_ID = t.id {2}",
								SqlExprPassages(BL.BookkeepingDate, false), SqlExprPassages(BL.BookkeepingDate, true),
								queryCondition);

						CopyDataTable(BL.DB.CentralDbSelectDataTable(amountsSql), t.AllData);

						Trace.Trc("Collectivité France Plugin - Subsidies amount data retrieved from Central DB");

						// The cache is cleared and rebuilt in one lock, so readers see either the
						// old or the complete new content.
						lock (tillCardsUsageData)
						{
							tillCardsUsageData.Clear();
							foreach (TillSubsidyValuesDataSet.AllDataRow row in t.AllData.Rows)
							{
								CardSubsidyValues csv = new CardSubsidyValues();
								csv.SubsidyId = Convert.ToInt32(row["subsidy_id"]);
								csv.CardNum = row["card_num"].ToString();
								csv.FirstPassagesAmountUsed = Convert.ToDecimal(row["first_amount_used"]);
								csv.FollowingPassagesAmountUsed = Convert.ToDecimal(row["following_amount_used"]);
								csv.NumPassages = Convert.ToInt32(row[FldNumPassages]);

								// Validity 1 rows are dated with the bookkeeping date and validity
								// 2 rows with the first of the month; other values leave the date
								// unset.
								int validityPeriod = SafeConvert.ToInt32(row[FldValidityPeriod]);
								if (validityPeriod == 1)
								{
									csv.ValidityDate = BL.BookkeepingDate;
								}
								else if (validityPeriod == 2)
								{
									csv.ValidityDate = new DateTime(BL.BookkeepingDate.Year, BL.BookkeepingDate.Month, 1);
								}

								if (!tillCardsUsageData.ContainsKey(csv.CardNum))
								{
									tillCardsUsageData.Add(csv.CardNum, new CustomerUsageValues(csv));
								}
								else
								{
									tillCardsUsageData[csv.CardNum].Subsidies.Add(csv);
								}

								TillSubsidyValuesDataSet.BonusDataRow[] brows = row.GetBonusDataRows();
								if (brows != null && brows.Length == 1)
								{
									CustomerUsageValues cuv = tillCardsUsageData[csv.CardNum];

									cuv.BonusValidityDate = (brows[0].validity_period == 1 ? BL.BookkeepingDate : new DateTime(BL.BookkeepingDate.Year, BL.BookkeepingDate.Month, 1));
									tillCardsUsageData[csv.CardNum].BonusAmountUsed += brows[0].amount_used;
								}
							}
						}
					}
					catch (Exception e)
					{
						Trace.Trc("Collectivité France Plugin - Exception catched while retrieving data from Central DB");
						BL.DBM.GoOffline(BL, e, true);
					}

					Trace.Trc("Collectivité France Plugin - Reloaded till card subsidy values from Central DB");
				}

				// Checked again rather than with else, so a failed central query falls through to
				// the local files.
				if (BL.DB.Online == false)
				{
					Trace.Trc("Collectivité France Plugin - Reloading till card subsidy values from local files");

					// Check from TransactionsXXX directory the transaction of the current month (if offline happens at the middle of the month the passages spent need to be counted from previous till history files)
					DateTime date = BL.BookkeepingDate;
					DbSubsidy[] subsidies = BL.DB.SelectObjectArray<DbSubsidy>("SELECT * FROM subsidies WHERE subsidy_type = 5", Int32.MaxValue, false);
					Dictionary<int, DbSubsidy> monthlySubsidies = new Dictionary<int, DbSubsidy>();

					bool subsidyMonthlyValidity = false;
					foreach (DbSubsidy subsidy in subsidies)
					{
						subsidyMonthlyValidity |= SafeConvert.ToInt32(subsidy[FldValidityPeriod]) == (int)DbSubsidy.Validities.Month;
						// Every type 5 subsidy is added, monthly or not, and the dictionary serves
						// as the allowed set in ProcessTransaction.
						monthlySubsidies.Add(subsidy.ID, subsidy);
					}

					if(subsidyMonthlyValidity)
					{
						date = new DateTime(BL.BookkeepingDate.Year, BL.BookkeepingDate.Month, 1);
					}
					// Directories from the day before the start up to the day after the
					// bookkeeping date are scanned. For example, a monthly subsidy with
					// bookkeeping day 15 scans from the last day of the previous month through day
					// 16. Files are kept by their own bookkeeping date.
					DateTime startdate = date.AddDays(-1);
					DateTime endDate = BL.BookkeepingDate.AddDays(1);
					lock (tillCardsUsageData)
					{
						tillCardsUsageData.Clear();
						while(startdate <= endDate)
						{
							string dir = BL.DB.DbTransactionsBaseDir + startdate.ToString("yyyy-MM-dd");
							if (Directory.Exists(dir))
							{
								string[] files = Directory.GetFiles(dir, "*Trn*#*.xml");
								foreach (string s in files)
								{
									DateTime fileBookDate = BL.DB.GetBookkeepingDateFromTransactionFile(s, true);
									if (fileBookDate >= date && fileBookDate <= BL.BookkeepingDate)
									{
										ProcessTransaction(s, fileBookDate, monthlySubsidies);
									}
								}
							}
							startdate = startdate.AddDays(1);
						}

					}

					Trace.Trc("Collectivité France Plugin - Reloaded till card subsidy values from local files");
				}
			}
			finally
			{
				Trace.Trc("Collectivité France Plugin - Till card subsidy reload finale");
				// The flag is cleared in finally, so a failed reload does not keep blocking
				// customers.
				reloadingCardSubsidyValues = false;
			}
		}


		/// <summary>
		/// Copies each row column by column by name; a source column missing from the destination
		/// makes the DataRow indexer throw.
		/// </summary>
		void CopyDataTable(DataTable srcTbl, DataTable destTable)
		{
			foreach (DataRow srcRow in srcTbl.Rows)
			{
				DataRow drnew = destTable.NewRow();

				for (int i = 0; i < srcTbl.Columns.Count; i++)
				{
					string colName = srcTbl.Columns[i].ColumnName;
					drnew[colName] = srcRow[colName];
				}

				destTable.Rows.Add(drnew);
			}

		}


		/// <summary>
		/// Builds the SQL expression summing the passages amount used.
		/// When a bookkeeping date is given, day-validity subsidies are filtered on that date.
		/// </summary>
		static string SqlExprPassages(DateTime? bookkeepingDate, bool followingPassages)
		{
			// Per joined payment row, adds the amount of a payment matching the subsidy's
			// payment_id; an equalization payment adds its amount when its absolute value is at
			// most the subsidy amount, otherwise minus the subsidy amount. For example, subsidy 5
			// and equalization -7 give -5. A date restricts validity 1 to that day and lets
			// validity 2 through.
			string result = string.Format
		        (@"SUM(
	                CASE
		                WHEN 
		                     COALESCE (ts.is_following_passage, 0) = {0}
		            {1} THEN
			                CASE
			                WHEN tp.payment_id = s.payment_id THEN 
				                tp.amount
				            WHEN tp.is_equalization = 1 THEN 
				                CASE WHEN ABS(tp.amount) <= ts.subsidy_amount  THEN
				                    tp.amount
				                ELSE
				                    -ts.subsidy_amount
				                END 
			                ELSE
				                0
			                END
	                ELSE
		                0
	                END 
		            )", (followingPassages ? 1 : 0), (bookkeepingDate.HasValue ? $"AND ((s.validity_period = 1 AND t.bookkeeping_date = {SqlHelper.TO_DATE(bookkeepingDate.Value)}) OR (s.validity_period = 2))" : ""));
            return result;
		}

		void ProcessTransaction(string file, DateTime fileBookDate, Dictionary<int, DbSubsidy> allowedSubsidies)
		{
			try
			{
				XmlDocument transXml = new XmlDocument();
				// Adds one local transaction file to the card cache. Deleted transactions, sales
				// without a subsidy or with a subsidy outside the allowed set, and daily subsidies
				// from another day are skipped. Any parsing error is only logged.
				transXml.Load(file);
				XmlNode rootNode = transXml.DocumentElement;
				if (rootNode == null)
				{
					return;
				}

				XmlNode transactionNode = rootNode.SelectSingleNode("transactions");
				if (transactionNode == null)
				{
					Trace.Trc("Collectivité France Plugin - File {0} does not contain the <transactions> tag", file);
					return;
				}

				if (transactionNode.SelectSingleNode("delete_operator_id") != null)
				{
					return;
				}

				XmlNode subsidyNode = rootNode.SelectSingleNode("trans_subsidies");
				if (subsidyNode == null)
				{
					return;
				}

				int subsidyId = XmlConvert.ToInt32(subsidyNode.SelectSingleNode("subsidy_id").InnerText);
				if (!allowedSubsidies.ContainsKey(subsidyId))
				{
					return;
				}

				// This local customerCardNum shadows the field of the same name; the field is not
				// touched here.
				string customerCardNum = ((transactionNode.SelectSingleNode("card_num") != null) ? transactionNode.SelectSingleNode("card_num").InnerText : null);
				int validityPeriod = SafeConvert.ToInt32(allowedSubsidies[subsidyId][FldValidityPeriod]);

				if (validityPeriod == 1 && fileBookDate != BL.BookkeepingDate)
				{
					return;
				}

				lock (tillCardsUsageData)
				{
					// The card's entry for this subsidy is found or created with the same dating
					// rules used elsewhere.
					CardSubsidyValues csv = null;
					if (tillCardsUsageData.ContainsKey(customerCardNum))
					{
						foreach (CardSubsidyValues usage in tillCardsUsageData[customerCardNum].Subsidies)
						{
							if (usage.SubsidyId == subsidyId)
							{
								csv = usage;
								break;
							}
						}

						if (csv == null)
						{
							csv = new CardSubsidyValues();
							csv.CardNum = customerCardNum;
							csv.SubsidyId = subsidyId;

							if (validityPeriod == (int)DbSubsidy.Validities.Day)
							{
								csv.ValidityDate = BL.BookkeepingDate;
							}
							else if (validityPeriod == (int)DbSubsidy.Validities.Month)
							{
								csv.ValidityDate = new DateTime(BL.BookkeepingDate.Year, BL.BookkeepingDate.Month, 1);
							}

							tillCardsUsageData[customerCardNum].Subsidies.Add(csv);
						}
					}
					else
					{
						csv = new CardSubsidyValues();
						csv.CardNum = customerCardNum;
						csv.SubsidyId = subsidyId;

						if (validityPeriod == (int)DbSubsidy.Validities.Day)
						{
							csv.ValidityDate = BL.BookkeepingDate;
						}
						else if (validityPeriod == (int)DbSubsidy.Validities.Month)
						{
							csv.ValidityDate = new DateTime(BL.BookkeepingDate.Year, BL.BookkeepingDate.Month, 1);
						}

						tillCardsUsageData.Add(customerCardNum, new CustomerUsageValues(csv));
					}

					decimal subsidyAmount = XmlConvert.ToDecimal(subsidyNode.SelectSingleNode("subsidy_amount").InnerText);
					decimal hashAmount = subsidyAmount;
					int isFollowingPassage = XmlConvert.ToInt32(subsidyNode.SelectSingleNode(FldIsFollowingPassage).InnerText);

					// compute payments + subsidy that will be add to the passages amount used
					XmlNodeList payNodeList = rootNode.SelectNodes("trans_payments");
					if (payNodeList != null)
					{
						foreach (XmlNode p in payNodeList)
						{
							// Equalization payments no larger than the subsidy are added to it,
							// e.g. 5 and -1 give 4. A payment above the subsidy sets the running
							// amount to 0.
							if (XmlConvert.ToInt32(p.SelectSingleNode(FldIsEqualization).InnerText) == 1)
							{
								decimal payCash = XmlConvert.ToDecimal(p.SelectSingleNode("amount").InnerText);
								if (payCash <= subsidyAmount)
								{
									hashAmount += payCash;
								}
								else hashAmount = 0;
							}
						}
					}

					if (isFollowingPassage == 0)
					{
						// first time passage
						csv.FirstPassagesAmountUsed += hashAmount;
					}
					else
					{
						// following passage
						csv.FollowingPassagesAmountUsed += hashAmount;
					}

					// Supplements do not add passages.
					if (SafeConvert.ToInt32(subsidyNode.SelectSingleNode(FldIsSupplement).InnerText) == 0)
					{
						int subsidyNumPassages = XmlConvert.ToInt32(subsidyNode.SelectSingleNode("num_subsidies").InnerText);
						csv.NumPassages += subsidyNumPassages;
					}
				}
			}
			catch (Exception e)
			{
				Trace.LogException(e);
			}
		}


		public void UpdateTillCustomerUsageValues(Transaction transaction)
		{
			// Only type 5 subsidies outside training mode update the cache, and only for a
			// bookkeeping date in the current day or month.
			if (Convert.ToInt32(transaction.Subsidy.GetData(BL).Type) != 5)
			{
				return;
			}

			if (transaction.Training)
			{
				return;
			}

			if (IsValidReferenceDate(transaction.BookkeepingDate, (Validities)SafeConvert.ToInt32(transaction.Subsidy.GetData(BL)[FldValidityPeriod])))
			{
				lock (tillCardsUsageData)
				{
					bool dummy = false;
					int validityPeriod = SafeConvert.ToInt32(BL.DB.GetSubsidyByID(transaction.Subsidy.GetData(BL).ID, ref dummy)[FldValidityPeriod]);

					CardSubsidyValues csv = null;
					// The first sale for a card creates its entry.
					if (tillCardsUsageData.ContainsKey(transaction.Customer.Data.CardNum) == false)
					{
						csv = new CardSubsidyValues();
						csv.CardNum = transaction.Customer.Data.CardNum;
						csv.SubsidyId = transaction.Subsidy.GetData(BL).ID;

						if (validityPeriod == (int)DbSubsidy.Validities.Day)
						{
							csv.ValidityDate = transaction.BookkeepingDate;
						}
						else if (validityPeriod == (int)DbSubsidy.Validities.Month)
						{
							csv.ValidityDate = new DateTime(transaction.BookkeepingDate.Year, transaction.BookkeepingDate.Month, 1);
						}

						tillCardsUsageData.Add(csv.CardNum, new CustomerUsageValues(csv));
					}
					else
					{
						foreach (CardSubsidyValues subsidy in tillCardsUsageData[transaction.Customer.Data.CardNum].Subsidies)
						{
							if (subsidy.SubsidyId == transaction.Subsidy.GetData(BL).ID)
							{
								csv = subsidy;
								// A cached entry from an older day or month is reset to zero and
								// redated before this sale is added.
								if(validityPeriod == (int)DbSubsidy.Validities.Day && subsidy.ValidityDate != transaction.BookkeepingDate)
								{
									subsidy.FirstPassagesAmountUsed = 0;
									subsidy.FollowingPassagesAmountUsed = 0;
									subsidy.NumPassages = 0;
									subsidy.ValidityDate = transaction.BookkeepingDate;
									break;
								}

								if(validityPeriod == (int)DbSubsidy.Validities.Month && (subsidy.ValidityDate.Month != transaction.BookkeepingDate.Month || subsidy.ValidityDate.Year != transaction.BookkeepingDate.Year))
								{
									subsidy.FirstPassagesAmountUsed = 0;
									subsidy.FollowingPassagesAmountUsed = 0;
									subsidy.NumPassages = 0;
									subsidy.ValidityDate = new DateTime(transaction.BookkeepingDate.Year, transaction.BookkeepingDate.Month, 1); 
									break;
								}
								break;
							}
						}
						if (csv == null)
						{
							csv = new CardSubsidyValues();
							csv.CardNum = transaction.Customer.Data.CardNum;
							csv.SubsidyId = transaction.Subsidy.GetData(BL).ID;

							if (validityPeriod == (int)DbSubsidy.Validities.Day)
							{
								csv.ValidityDate = transaction.BookkeepingDate;
							}
							else if (validityPeriod == (int)DbSubsidy.Validities.Month)
							{
								csv.ValidityDate = new DateTime(transaction.BookkeepingDate.Year, transaction.BookkeepingDate.Month, 1);
							}

							tillCardsUsageData[transaction.Customer.Data.CardNum].Subsidies.Add(csv);
						}
					}

					// The sale's amounts and passages are added, or subtracted for a deleted sale.
					csv.AddTransaction(transaction);

				}
			}
		}



		public void TcpSyncMessageHandler(string message, string ipAddress, ref string answer)
		{
			// Only the first part of the message is parsed; only the card subsidy request is
			// answered, and other types leave answer untouched.
			StringCollection messages = BL.MSP.SplitMessage(message);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(messages[0]);

			if (doc.DocumentElement == null)
			{
				return;
			}

			string messageType = doc.DocumentElement.Name;

			switch (messageType)
			{
				case "cf-till-cards-subsidy-request":
					ProcessTillCardSubsidyValuesRequest(doc, out answer);
					break;
			}
		}

		private void ProcessTillCardSubsidyValuesRequest(XmlDocument doc, out string answer)
		{
			// An empty answer is returned when the message service is not running; callers treat
			// it as no data.
			answer = "";
            if (BL.MSP == null || BL.MSP.Started == false)
			{
				Trace.Trc("Collectivité France plugin - Message service processor is not initialized.");
				return;
			}

			XmlNode requestNode = doc.DocumentElement;
			if (requestNode == null)
			{
				return;
			}

			string cardNum = requestNode.SelectSingleNode("card-num").InnerText;
			int subsidyId = XmlConvert.ToInt32(requestNode.SelectSingleNode("subsidy-id").InnerText);

			bool dummy = false;
			int validityPeriod = SafeConvert.ToInt32(BL.DB.GetSubsidyByID(subsidyId, ref dummy)[FldValidityPeriod]);

            decimal firstPassagesAmountUsed = 0;
			decimal followingPassagesAmountUsed = 0;
			int numPassages = 0;

            lock (tillCardsUsageData)
			{
				if (tillCardsUsageData.ContainsKey(cardNum))
				{
					foreach (CardSubsidyValues subsidy in tillCardsUsageData[cardNum].Subsidies)
					{
						if (subsidy.SubsidyId == subsidyId)
						{
							// Values from another day or month are reported as zeros.
							if (validityPeriod == (int)DbSubsidy.Validities.Day && subsidy.ValidityDate != BL.BookkeepingDate)
							{
								break;
							}

							if (validityPeriod == (int)DbSubsidy.Validities.Month)
							{
								if (subsidy.ValidityDate.Month != BL.BookkeepingDate.Month)
								{
									break;
								}
								if (subsidy.ValidityDate.Year != BL.BookkeepingDate.Year)
								{
									break;
								}

							}

							firstPassagesAmountUsed = subsidy.FirstPassagesAmountUsed;
							followingPassagesAmountUsed = subsidy.FollowingPassagesAmountUsed;
							numPassages = subsidy.NumPassages;

                            break;
						}
					}
				}
			}

            // The response carries this till's code and bookkeeping date so the requester can
            // check the period.
            XmlStringWriter strWtr = new XmlStringWriter();
			strWtr.WriteStartElement("cf-till-cards-subsidy-response");
			strWtr.WriteElement("card-num", cardNum);
			strWtr.WriteElement("subsidy-id", subsidyId);
			strWtr.WriteElement("till-code", BL.DB.TillCode);
			strWtr.WriteElement("bookkeeping-date", BL.BookkeepingDate);
			strWtr.WriteElement("first-passages-amount", firstPassagesAmountUsed);
			strWtr.WriteElement("following-passages-amount", followingPassagesAmountUsed);
			strWtr.WriteElement("num-passages", numPassages);
			strWtr.WriteEndElement();

			answer = strWtr.ToString();
			Trace.Trc("Collectivité France send subsidy response: {0}", answer);

		}

		private static void RemoveSubsidyPayment(Transaction transaction)
		{
			// Payments are positioned after all the other items
			const int FirstPaymentPositioning = 3;

			TransPayment subsidyPayment = null;
			for (int i = transaction.SubItemsCount - 1; i >= 0; i--)
			{
				TransItem item = transaction[i];
				if ((int)item.Positioning < FirstPaymentPositioning)
				{
					break;
				}

				if (item is TransPayment && item.Entered == TransItem.EnterMode.Manually)
				{
					subsidyPayment = (TransPayment)item;
					break;
				}
			}

			if (subsidyPayment != null)
			{
				transaction.RemoveItem(subsidyPayment);
			}
		}

		void OnBeforeCalculateSubsidyAmount(TransSubsidy transSubsidy, decimal subsidizedItems, ref decimal subsidizedTotal, ref decimal balanceValue, ref bool processed)
		{
			// Replaces the subsidy amount for type 5 subsidies with a group-based computation;
			// processed is never set here.
			if (Convert.ToInt32(transSubsidy.GetData(BL).Type) != 5)
			{
				return;
			}


			// Subsidy groups of the current passage kind are read in id order, and that order
			// decides which group claims an article first.
			List<DbSubsidyGroup> validGroups = new List<DbSubsidyGroup>();
			string sqlGrp = String.Format("SELECT * FROM subsidy_groups WHERE subsidy_id = {0} AND is_following_passage = {1} ORDER BY id", transSubsidy.GetData(BL).ID, (SafeConvert.ToBoolean(transSubsidy.GetCustomField(FldIsFollowingPassage)) ? 1 : 0));

			DbSubsidyGroup[] subsidyGroups = BL.DB.SelectObjectArray<DbSubsidyGroup>(sqlGrp, Int32.MaxValue, false);
			foreach (DbSubsidyGroup sg in subsidyGroups)
			{
				validGroups.Add(sg);
			}

			List<TransArticle> subsidizedArticles = new List<TransArticle>();

			Transaction tr = transSubsidy.OwnerTransaction;

			if (tr == null)
				return;

			ArrayList transitems = tr.GetItems(typeof(TransArticle),true);
			// Excluded and deleted articles are dropped from the working list.
			for (int i = transitems.Count - 1; i >= 0; i--)
			{
				TransArticle transItem = (TransArticle)transitems[i];
				if (transItem.Excluded || transItem.Deleted)
				{
					transitems.RemoveAt(i);
				}
			}

			// Promotions are recalculated first when present, so discounted prices are current;
			// SafelyForceRecalculatePromotions prevents re-entry.
			if ((transitems.Count > 0) && (tr.GetItems<TransPromotion>().Count > 0))
			{
                SafelyForceRecalculatePromotions(tr);
            }

			subsidizedTotal = 0.0m;

			foreach (DbSubsidyGroup sg in validGroups)
			{
                subsidizedArticles.Clear();

				foreach (TransArticle transItem in transitems)
				{
					if (transItem.Deleted)
						continue;

					// find the correct group in subsidy groups data
					if (IsArticleOfGroup(transItem, (DbSubsidyFixedArticle.Groups)SafeConvert.ToInt32(sg["GROUP_TYPE"]), sg.SubsidyGroupID))
					{
						// Each article counts once, for the first group it matches, at that
						// group's percent, e.g. 8.00 at 50 % adds 4.00; matched articles leave the
						// list before the next group.
						subsidizedTotal += transItem.GetTotalDiscountedPrice(BL) * SafeConvert.ToDecimal(sg["SUBSIDIZABLE_PERCENT"]) / 100;
						subsidizedArticles.Add(transItem);
					}
				}

				foreach (TransArticle art in subsidizedArticles)
				{
					transitems.Remove(art);
				}
			}

			// Remove not subsidized amount on first (or first + following) passage from the transaction amount 
			subsidizedTotal -= SafeConvert.ToDecimal(transSubsidy.GetData(BL)[SafeConvert.ToBoolean(transSubsidy.GetCustomField(FldIsFollowingPassage)) ? FldFollowingNotSubsidizedAmt : FldFirstNotSubsidizedAmt]);

			if (subsidizedTotal < decimal.Zero)
			{
				subsidizedTotal = 0;
			}

			// Rounds up to the round factor, then steps back one factor when that exceeded the
			// total, giving a round-down. For example, with factor 0.05, 7.43 rounds up to 7.45
			// and ends at 7.40, while 7.45 stays.
			decimal roundedSubsidy = Util.Round(subsidizedTotal, BL.DB.SystemParameters.RoundFactor, Util.RoundingMethod.Up);

			if (roundedSubsidy > subsidizedTotal)
			{
				roundedSubsidy -= BL.DB.SystemParameters.RoundFactor;
			}

			subsidizedTotal = roundedSubsidy;

			// can't pass the subsidy amount specified from backoffice
			if (subsidizedTotal > transSubsidy.GetData(BL).Amount)
			{
				subsidizedTotal = transSubsidy.GetData(BL).Amount;
			}
		}


		private void OnAfterAddModifySubsidyPayment(TransItem item)
		{
			// Creates or updates one subsidy-bound payment per article carrying payment_id,
			// matched by the article's hash code and payment id, then balances the customer share
			// through AdjustCustomerPayment.
			Transaction transaction = item != null ? item.OwnerTransaction : BL.CurrentTransaction;

			foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
			{
				if (article.GetCustomField(FldPaymentId) != null)
				{
					TransPayment tpmnt = null;
					int paymentId = Convert.ToInt32(article.GetCustomField(FldPaymentId));

					foreach (TransPayment tp in transaction.GetItems(TransItem.ItemTypes.TransPayment, true))
					{
						if (tp.GetCustomField(FldSubsidyBound) != null && SafeConvert.ToInt64(tp.GetCustomField(FldArticleHashCode)) == article.GetHashCode() && tp.Data.ID == paymentId)
						{
							tpmnt = tp; break;
						}
					}

					// The payment is the stored amount times quantity, e.g. 4 × 2 = 8; an existing
					// payment is updated to it.
					decimal amount = Convert.ToDecimal(article.GetCustomField(FldPaymentAmt)) * article.GetQuantity(BL);

					if (tpmnt == null)
					{
						tpmnt = transaction.AddPayment(BL, paymentId, 0, 0, amount);
						tpmnt.Entered = TransItem.EnterMode.Subsidy;
						tpmnt.SetCustomField(FldSubsidyBound, true);
					}

					if (tpmnt != null)
					{
						tpmnt.Amount = amount;
						tpmnt.SetCustomField(FldArticleHashCode, article.GetHashCode());
					}
				}
			}

			AdjustCustomerPayment(transaction);
		}


		private void AdjustCustomerPayment(Transaction transaction)
		{
			// Squares what the customer must pay against the subsidy's customer amount. A negative
			// equalization payment, capped at the subsidy payments, covers the gap first, and a
			// squaring article priced at the remainder covers the rest; supplements and a zero
			// customer amount are left alone.
			TransSubsidy transSubsidy = transaction.Subsidy;
			if (transSubsidy == null)
				return;

			if (SafeConvert.ToBoolean(transSubsidy.GetCustomField(FldIsSupplement)))
				// Do not postion subsidy amount
				return;

			bool isFollowingPassage = SafeConvert.ToBoolean(transSubsidy.GetCustomField(FldIsFollowingPassage));

			decimal balanceValue = SafeConvert.ToDecimal(transSubsidy.GetData(BL)[isFollowingPassage ? "following_customer_amount" : "first_customer_amount"]);
			int balancePaymentId = SafeConvert.ToInt32(transSubsidy.GetData(BL)[isFollowingPassage ? "following_customer_payment" : "first_customer_payment"]);
			int balanceArtId = isFollowingPassage ? SafeConvert.ToInt32(transSubsidy.GetData(BL)["balance_article_following_id"]) : transSubsidy.GetData(BL).SubsidyBalanceArticleID;

			TransArticle squaringArticle = null;
			// An existing squaring article has the balance article id and an is_equalization value
			// of 1, and an existing squaring payment is flagged is_equalization.
			foreach (TransItem untr in transaction.GetItems(typeof(TransArticle)))
			{
				TransArticle trArt = untr as TransArticle;
				if (trArt != null && trArt.Data.ID == balanceArtId && SafeConvert.ToInt32(trArt.GetCustomField(FldIsEqualization)) == 1)
				{
					squaringArticle = trArt;
					break;
				}
			}

			TransPayment squaringPayment = null;
			foreach (TransPayment tpmnt in transaction.GetItems(typeof(TransPayment)))
			{
				if (SafeConvert.ToBoolean(tpmnt.GetCustomField(FldIsEqualization)))
				{
					squaringPayment = tpmnt;
					break;
				}
			}


			if (balanceValue <= decimal.Zero)
				// Subsidy amount to be compensated with payments
				// equals to zero: Nothing to do
				return;

			// paidAmount is what the customer pays beyond the subsidy: article totals minus
			// subsidy payments and article-linked payments, with the squaring items themselves
			// left out.
			decimal paidAmount = 0.0m;
			foreach (TransArticle trItem in transaction.GetItems(typeof(TransArticle), true))
			{
				// Article to be sold to the customer (to compensate subsidy amount)
				// Sum discounted price of articles not offered or discarded
				if (!trItem.Offered && !trItem.Discarded && !trItem.Deleted && trItem != squaringArticle)
				{
					paidAmount += trItem.GetTotalPrice(BL);
				}
			}

			decimal subsidyAmount = 0.0m;
			foreach (TransPayment tpmnt in transaction.GetPayments(BL))
			{
				if (tpmnt != squaringPayment)
				{
					if (tpmnt.IsSubsidy)
					{
						subsidyAmount += tpmnt.Amount;
					}

					if (tpmnt.GetCustomField(FldArticleHashCode) != null || tpmnt.IsSubsidy)
					{
						paidAmount -= tpmnt.Amount;
					}
				}
			}

			// Example: customer amount 3, articles 10 and subsidy payment 8 give paid 2 and
			// difference 1. With subsidy payments of 8 the payment becomes -1 and the difference
			// 0; with only 0.5 of subsidy payments it becomes -0.5 and an article of 0.5 covers
			// the rest.
			decimal difference = balanceValue - paidAmount;

			if (difference > decimal.Zero)
			{
				decimal paymentAmount = difference;

				if (difference > decimal.Zero)
				{
					// Insert a '+' payment (generates an amount to be paid. Payment id in transaction options)

					if (squaringPayment == null && balancePaymentId > 0)
					{
						DbPayment dbPayment = BL.DB.GetPaymentByID(balancePaymentId);

						squaringPayment = new TransPayment(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, transaction, dbPayment);
						// The amount set at creation is replaced below by the negative difference.
						squaringPayment.Amount = transaction.AmountToPay();
						transaction.AddItem(BL, squaringPayment);
						squaringPayment.Entered = TransItem.EnterMode.Subsidy;
						squaringPayment.SetCustomField(FldIsEqualization, 1);
						squaringPayment.SetCustomField(FldSubsidyBound, true);
					}

					if (squaringPayment != null)
					{
						if (difference > subsidyAmount)
						{
							paymentAmount = subsidyAmount;
						}

						squaringPayment.Entered = TransItem.EnterMode.Subsidy;
						squaringPayment.Data.OvertenderingAllowed = true;
						squaringPayment.Amount = -paymentAmount;
						difference += squaringPayment.Amount;
					}
					else
					{

						Trace.Log("Could not add payment (id = {0}) to square subsidies amount of {1}: will try to add squaring article", balancePaymentId, paymentAmount);
					}
				}

				// A difference left after the payment is covered by the balance article; without a
				// configured article it is only logged.
				if (difference > decimal.Zero)
				{
					if (squaringArticle == null)
					{
						if (balanceArtId != 0)
						{
							squaringArticle = transaction.CreateTransArticle(BL, transSubsidy, balanceArtId, difference);
							squaringArticle.Entered = TransItem.EnterMode.Subsidy;
							squaringArticle.SetCustomField(FldIsEqualization, 1);
							squaringArticle.SetCustomField(FldSubsidyBound, true);
							transaction.AddItem(BL, squaringArticle);
						}
						else
						{
							Trace.Log("Could not add subsidies squaring article to transaction: amount not squared is {0}", difference);
						}
					}
					else
					{
						squaringArticle.SetTotalPrice(difference);
					}
				}
				else if (squaringArticle != null)
				{
					// Now customer payments overcome the amount of subsidy: balance amount becomes negative
					// Remove squaring article form transaction
					transaction.RemoveItem(squaringArticle);
				}
			}
			else
			{
				// For some reason (like some article or menus have been removed) transaction amounts are less than
				// subsidizable limit.	Removing squaring article and squaring payment
				if (squaringArticle != null)
				{
					transaction.RemoveItem(squaringArticle);
				}

				if (squaringPayment != null)
				{
					transaction.RemoveItem(squaringPayment);
				}
			}
		}


		/// <summary>
		/// Collects fixed-article shares per item during recalculation and writes them into printer
		/// output.
		/// </summary>
		protected FixedArticleSharesMgr faqmgr;

		private void OnSerializeToDbTransItemInElement(XmlStringWriter writer, TransItem item)
		{
			// Subsidies write their supplement and following flags, once the flags exist. Payments
			// write their article hash code, if any, and always an is_equalization value, 0 when
			// unset.
			if (item is TransSubsidy)
			{
				TransSubsidy tsb = (TransSubsidy)item;
				if (tsb.GetCustomField(FldIsFollowingPassage) != null)
				{
					writer.WriteField(FldIsSupplement, SafeConvert.ToInt32(tsb.GetCustomField(FldIsSupplement)));
					writer.WriteField(FldIsFollowingPassage, SafeConvert.ToInt32(tsb.GetCustomField(FldIsFollowingPassage)));
				}
			}
			else if (item is TransPayment)
			{
				TransItem tp = (TransPayment)item;
				string artHash = SafeConvert.ToString(tp.GetCustomField(FldArticleHashCode));
				if (!String.IsNullOrEmpty(artHash))
				{
					writer.WriteField(FldArticleHashCode, artHash);
				}

				int isEqualization = SafeConvert.ToInt32(tp.GetCustomField(FldIsEqualization));
				writer.WriteField(FldIsEqualization, isEqualization);
			}
		}

		private void SerializeToDbSubsidyFixedArticle(XmlStringWriter writer, TransArticle article)
		{
			// Write to database table fixed subsidies article
			// The database table will be updated when the transaction is confirmed (balanced)
			if (article.OwnerTransaction.DeleteCashierID == 0 && article.GetCustomField(FldSubsidyArticleType) != null)
			{
				TransSubsidy transaction = article.Owner as TransSubsidy;
				if (transaction == null)
					return;

				string iSql = String.Format(@"INSERT INTO trans_subsidy_fixarticles (transaction_id, article_hash_code, subsidy_id, fixed_amount, vat_percent, article_type) VALUES (:TransactionID, {0}, {1}, {2}, {3}, {4})"
					, article.GetHashCode()
					, transaction.GetData(BL).ID
					, SqlHelper.TO_NUMBER(article.GetTotalDiscountedPrice(BL))
					, SqlHelper.TO_NUMBER(SafeConvert.ToDecimal(article.GetCustomField(FldVatPercent)))
					, SafeConvert.ToInt32(article.GetCustomField(FldSubsidyArticleType))
					);

				writer.WriteElement("execute", iSql);
			}
		}

		/// <summary>
		/// Records how much of each fixed article's amount falls on each sold item, and prints
		/// those shares with the item.
		/// </summary>
		protected class FixedArticleSharesMgr
		{
			public const string nnPPCShares = "PPC-shares";
			public const string nnShare = "share";
			public const string nnDescription = "description";
			public const string nnAmount = "amount";
			public const string nnFixedArticle = "fixed-article";
			public const string nnTotalTransItem = "total-trans-item";

			protected BLogic BL;
			/// <summary>
			/// Per item, the share of each fixed article by article id.
			/// </summary>
			protected Dictionary<TransItem, Dictionary<int, decimal>> ItemsWithShares = new Dictionary<TransItem, Dictionary<int, decimal>>();
			protected Dictionary<int, string> articlesDescriptions = new Dictionary<int, string>();

			public FixedArticleSharesMgr(BLogic bl)
			{
				BL = bl;
			}

			public void Clear()
			{
				ItemsWithShares.Clear();
			}

			public void DistributeArticleShares(int fixArtId, decimal fixArtAmount, IList<TransArticle> involvedItems)
			{
				// Spreads a fixed article's amount over the eligible items in proportion to their
				// prices, rounded to 4 decimals. For example, 3.00 over items of 10 and 20 gives
				// 1.0000 and 2.0000. A zero total records empty entries only.
				IList<TransItem> eligibleItems = GetEligibleItems(involvedItems);

				decimal allItemsTotal = 0;
				foreach (TransItem item in eligibleItems)
				{
					allItemsTotal += GetItemPrice(item);
				}

				foreach (TransItem item in eligibleItems)
				{
					if (!ItemsWithShares.ContainsKey(item))
						ItemsWithShares[item] = new Dictionary<int, decimal>();
					if (allItemsTotal != 0)
						ItemsWithShares[item][fixArtId] = Util.Round(((fixArtAmount / allItemsTotal) * GetItemPrice(item)), 4);
				}
			}

			public void WriteDistributedSharesDetails(XmlStringWriter xmlWrtr, TransItem transItm)
			{
				// The fixed-article type is written for fixed articles, and the share block only
				// for items holding shares.
				if (transItm.GetCustomField(FldSubsidyArticleType) != null)
				{
					xmlWrtr.WriteElement(nnFixedArticle, (DbSubsidyFixedArticle.ArticleTypes)transItm.GetCustomField(FldSubsidyArticleType));
				}

				if (ItemsWithShares.ContainsKey(transItm))
				{
					string fmt = "N" + BL.DB.SystemParameters.NumDecimals;

					xmlWrtr.WriteStartElement(nnPPCShares);

					decimal totalTransItem = GetItemPrice(transItm);

					foreach (KeyValuePair<int, decimal> fixedArt in ItemsWithShares[transItm])
					{
						int fixArtId = fixedArt.Key;

						// Descriptions are loaded once per fixed article, in the customer
						// language, then the system language, then the base text, and kept for the
						// life of the manager.
						if (!articlesDescriptions.ContainsKey(fixArtId))
						{
							DbArticle DBAFdesc = BL.DB.SelectObject<DbArticle>(
								String.Format(@"SELECT 
                                  a.id id
                                  , COALESCE(la1.description, la2.description, a.description) description 
                              FROM 
                                  articles a
                                  LEFT OUTER JOIN lan_articles la1 ON la1.parent_id = a.id AND la1.field_name = 'DESCRIPTION' AND la1.LANGUAGE_ID = {1} 
                                  LEFT OUTER JOIN lan_articles la2 ON la2.parent_id = a.id AND la2.field_name = 'DESCRIPTION' AND la2.LANGUAGE_ID = {2} 
                              WHERE a.id = {0}",
									fixArtId, Trl.LanguageCodeToHash(Trl.GetCustomerLanguage()), Trl.LanguageCodeToHash(Trl.GetSystemLanguage())), false);

							articlesDescriptions[DBAFdesc.ID] = DBAFdesc.Description;
						}

						xmlWrtr.WriteStartElement(nnShare);
						xmlWrtr.WriteElement(nnDescription, articlesDescriptions[fixArtId]);
						xmlWrtr.WriteElement(nnAmount, fixedArt.Value.ToString(fmt, CultureInfo.InvariantCulture));
						xmlWrtr.WriteEndElement();

						// The printed item total is the item price plus all its shares, in N
						// format with the system's decimal count and the invariant culture.
						totalTransItem += fixedArt.Value;
					}

					xmlWrtr.WriteElement(nnTotalTransItem, totalTransItem.ToString(fmt, CultureInfo.InvariantCulture));

					xmlWrtr.WriteEndElement();
				}
			}

			/// <summary>
			/// Articles count with their sub-items, menus with their total, other items with their
			/// calculated total.
			/// </summary>
			protected decimal GetItemPrice(TransItem itm)
			{
				if (itm is TransArticle)
				{
					return ((TransArticle)itm).GetTotalPriceWithSubitems(BL);
				}
				else if (itm is TransMenu)
				{
					return ((TransMenu)itm).GetTotalPrice(BL);
				}
				else
				{
					return itm.CalculateItemTotal(BL);
				}
			}


			protected IList<TransItem> GetEligibleItems(IList<TransArticle> involvedItems)
			{
				// Maps each article to the line that carries its price: nested articles climb to
				// their top article, and menu components are replaced by their menu. Cover
				// articles and fixed articles are skipped. An offered, discarded or deleted line
				// loses the shares it held instead of being added.
				List<TransItem> eligibleItems = new List<TransItem>();

				foreach (TransArticle item in involvedItems)
				{
					TransArticle executor = item;

					if (executor == null)
					{
						continue;
					}

					if (executor.GetCustomField(FldSubsidyArticleType) != null)
					{
						// Fixed articles generated by PPC Shares are not taken into account
						continue;
					}

					while (executor.Owner is TransArticle)
					{
						executor = (TransArticle)executor.Owner;
					}

					if (executor.IsCoverArticle)
					{
						continue;
					}

					if (executor.OwnerMenu != null)
					{
						if (!executor.OwnerMenu.Offered && !executor.OwnerMenu.Discarded && !executor.OwnerMenu.Deleted)
						{
							if (!eligibleItems.Contains(executor.OwnerMenu))
							{
								eligibleItems.Add(executor.OwnerMenu);
							}
						}
						else
						{
							ItemsWithShares.Remove(executor.OwnerMenu);
						}
					}
					else if (!executor.Discarded && !executor.Offered && !executor.Deleted)
					{
						if (!eligibleItems.Contains(executor))
						{
							eligibleItems.Add(executor);
						}
					}
					else
					{
						ItemsWithShares.Remove(executor);
					}
				}
				return eligibleItems;
			}
		}




        /// <summary>
        /// Guards against re-entry while promotions are being recalculated from inside a subsidy
        /// calculation.
        /// </summary>
        bool isForcingPromotionsRecalculation = false;

        protected void SafelyForceRecalculatePromotions(Transaction transaction)
        {
            // A nested call returns at once; errors are logged and the flag is cleared in finally.
            if (isForcingPromotionsRecalculation) return;            
            try
            {
                isForcingPromotionsRecalculation = true;
                BL.PRM.CalculatePromotions(transaction, false);
            }
            catch(Exception ex)
            {
                Trace.LogException(ex, false);
            }
            finally
            {
                isForcingPromotionsRecalculation = false;
            }
        }



    }
}
