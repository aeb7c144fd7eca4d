namespace QUAVORIX.FrontEnd.BusinessLogic.Managers
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using QUAVORIX.Core.DataClasses;
	using QUAVORIX.DbHelper;
	using QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies;
	using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
	using QUAVORIX.FrontEnd.LocalDatabase;
	using QUAVORIX.SharedLogic;
	using QUAVORIX.Translation;
	using QUAVORIX.Utilities.Extensions;
	using QUAVORIX.Core.Debug;
	using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
	/// <summary>
	/// The set of subsidies active for a registered customer
	/// </summary>
	[Serializable]
	public class CustomerSubsidies : CustomerSubsidiesRepository, ISubsidyManagement, IPersistableSubsidiesRepository, IScalablePeriodManagement, ICustomerSubsidiesRepository
	{
	#region Fields
		/// <summary>
		/// The BLogic object is needed to apply subsidies queries
		/// </summary>
		[NonSerialized]
		protected BLogic _bl;
		/// <summary>
		/// The selected subsidy that will be applied
		/// </summary>
		protected DbSubsidy _bestSubsidy = null;
		/// <summary>
		/// A DB cache to speed up operation
		/// </summary>
		[NonSerialized]
		protected LocalDbCache _dbCache;

		[NonSerialized]
		protected TransCustomer _transCustomer = null;

		[NonSerialized]
		protected TransSubsidy _transSubsidy = null;
	#endregion
	#region Constructors & destructor & clone

		/// <inheritdoc cref="ISubsidyManagement.Get(BLogic, IDataAccess, string)"/>
		public static ISubsidyManagement Get(BLogic bl, IDataAccess dbAccess, TransCustomer transCustomer)
		{
			Trace.Assert(dbAccess != null && transCustomer != null, "Mandatory parameters");

			var mgr = Get(bl, dbAccess, transCustomer.Data);
			// The given TransCustomer replaces the one built lazily, so the subsidy attaches to
			// the existing transaction tree.
			mgr.MyTransCustomer = transCustomer;
			return mgr;
		}

		/// <inheritdoc cref="ISubsidyManagement.Get(BLogic, IDataAccess, string)"/>
		public static ISubsidyManagement Get(BLogic bl, IDataAccess dbAccess, DbCustomer customer)
		{
			Trace.Assert(dbAccess != null && customer != null, "Mandatory parameters");

			// A manager that a plugin keeps for this customer is reused instead of building a new
			// one.
			ISubsidyManagement mgr = bl.PM.GetCustomSubsidies(customer.ID);
			if (mgr == null)
			{
				mgr = new CustomerSubsidies(bl, dbAccess, customer);
			}

			return mgr;
		}

		/// <inheritdoc cref="ISubsidyManagement.Get(BLogic, IDataAccess, string)"/>
		public static ISubsidyManagement Get(BLogic bl, IDataAccess dbAccess, string customerCardNumber)
		{
			Trace.Assert(dbAccess != null, "Mandatory parameters");

			IDataAccess dataAccess = dbAccess;
			bool useHistoricDb = false;
			DbCustomer dbCustomer = bl.DB.GetCustomerByCardNum(customerCardNumber, useHistoricDb);

			return CustomerSubsidies.Get(bl, dataAccess, dbCustomer);
		}

		/// <inheritdoc cref="BusLogicManagerCommon.BestSubsidy"/>
		public DbSubsidy BestSubsidy
		{
			get
			{
				if (this._bestSubsidy == null)
				{
					string dummy;
					// Lazy selection assumes one passage and discards the message. Any subsidy not
					// yet selected triggers a new selection on every read.
					this.SelectBestSubsidy(this.MyTransSubsidy, 1, out dummy);
				}
				return this._bestSubsidy;
			}
		}

		/// <inheritdoc cref="CustomerSubsidiesRepository._customerId"/>
		protected override int _customerId
		{
			get
			{
				// Protected are stored with the literal negative of the customerId (see protectSubsidiesServerSide())
				if (base._customerId < 1)
				{
					// A value below 1 is read as not stored directly, so the id is looked up again
					// by card number. It falls back to 0 when no customer is found.
					_valueOfCustomerId = this._bl.DB.GetCustomerByCardNum(this._customerCardNumber, false)?.ID ?? 0;
				}

				return _valueOfCustomerId.Value;
			}
		}

		/// <inheritdoc cref="ISubsidyManagement.Customer"/>
		public DbCustomer Customer
		{
			get { return this.DbCache.GetItemById<DbCustomer>(_customerId) ?? this.DbCache.GetItemById<DbJollyCustomer>(_customerId); }
		}

		/// <inheritdoc cref="ISubsidyManagement.MyTransCustomer"/>
		public TransCustomer MyTransCustomer
		{
			get
			{
				if (_transCustomer == null)
				{
					_transCustomer = new TransCustomer(
						_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID, _bl.CurrentOperator, _bl.DB.Till.ID, null, this.Customer, null);
				}

				return this._transCustomer;
			}

			set
			{
				this._transCustomer = value;
			}
		}

		/// <inheritdoc cref="IScalablePeriodManagement.MyOwnerTransaction"/>
		public Transaction MyOwnerTransaction
		{
			get { return MyTransCustomer?.OwnerTransaction; }
		}

		public virtual TransSubsidy MyTransSubsidy
		{
			get
			{
				if (_transSubsidy == null)
				{
					_transSubsidy = new TransSubsidy(
						_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID, _bl.CurrentOperator, _bl.DB.Till.ID, MyTransCustomer);
				}

				return _transSubsidy;
			}
		}

		/// <inheritdoc cref="ISubsidyManagement.ApplySubsidy(int, bool, byte[])"/>
		public virtual TransSubsidy ApplySubsidy(int numPassages = 1, bool allowPromptAmount = true, byte[] suspendedTransaction = null)
		{
			// A subsidy supplied by plugins takes precedence, and the standard selection runs only
			// when the plugin returns null.
			if ((this._transSubsidy = _bl.PM.ApplyCustomSubsidy(numPassages, allowPromptAmount, this)) != null)
			{
				Trace.Log("Custom subsidy activated by plugins");
			}
			else if (!this.ApplySubsidy(this.MyTransSubsidy, numPassages, decimal.MaxValue, allowPromptAmount))
			{
				this._transSubsidy = null;  // we activated no subsidy
			}
			this.ManageSubsidyAndSuspendedTransaction(suspendedTransaction);
			return this._transSubsidy;
		}

	/// <inheritdoc cref="BusLogicManagerCommon.DbCache"/>
		protected LocalDbCache DbCache
		{
			get
			{
				if (this._dbCache == null)
				{
					this._dbCache = new LocalDbCache(_dataMgr);
					if (this._bl != null)
					{
						// The handler is subscribed once, when the cache is first created, so a
						// master data reload clears it.
						this._bl.PM.OnDataAvailable += this.PM_OnDataAvailable;
					}
				}
				return this._dbCache;
			}
		}

		/// <summary>
		/// Constructor. Intended private.
		/// </summary>
		/// <param name="bl"></param>
		/// <param name="dbAccess">Database to read for subsidies</param>
		/// <param name="customer">The customer</param>
		protected CustomerSubsidies(BLogic bl, IDataAccess dbAccess, DbCustomer customer)
					: base(dbAccess, customer)
		{
			_bl = bl;
		}

		/// <summary>
		/// Applies or removes a subsidy on transaction depending on the current setting of _transSubsidy
		/// </summary>
		/// <param name="suspendedTransaction"></param>
		protected void ManageSubsidyAndSuspendedTransaction(byte[] suspendedTransaction)
		{
			// if subsidy application requested
			if (this._transSubsidy != null)
			{
				// if it's a new transaction that we are creating
				if (suspendedTransaction == null || this._bl.DBM.Suspensions.RetrieveTransaction(suspendedTransaction) == null)
				{
					// add subsidised articles
					if (this._transSubsidy.AddSubsidyArticles(_bl))
					{
						// update subsidized flags
						this._transSubsidy.RefreshSubsidizedFlags(_bl);
					}
					else    // no subsides found
					{
						// A subsidy that added no articles is dropped, so it is not attached to
						// the customer.
						this._transSubsidy = null;
					}
				}
			}

			// finally, if a subsidy has been found, add its item to the customer tree
			if (this._transSubsidy != null)
			{
				this.MyTransCustomer.AddItem(_bl, this._transSubsidy);
			}
		}

		[Obsolete("This is needed for serialization only")]
		public CustomerSubsidies()
		{

		}

		protected virtual DbSubsidy GetSubsidyConvertedAndActualizedToDate(int subsidyId, DateTime? applyDate = null)
		{
			// Without an explicit date, validity is computed for the bookkeeping date.
			applyDate = applyDate ?? _bl.BookkeepingDate;

			// retrieves the subsidy and applies any existing subsidy conversion lookind at bookkeeping date. Then computes and actualizes the validity. Lastly, converts the receipt text lookind at _till language

			var isValid = true;
			var res = GetSubsidyByID(subsidyId, ref isValid, applyDate.Value, this._bl);

			if (res != null)
			{
				res.IsValid = isValid;
			}

			return res;
		}

		/// <summary>
		/// Retrieves from database all the data concerning subsidy with id subsidyID and 
		/// returns it.
		/// </summary>
		/// <param name="subsidyID">The subsidy ID</param>
		/// <param name="isValid">Set to true if the subsidy is valid now</param>
		/// <param name="bookkeepingDate">The date the validity is computed for</param>
		/// <param name="BL"></param>
		[Obsolete("From version 7.2: will be turned to private")]
		internal static DbSubsidy GetSubsidyByID(int subsidyID, ref bool isValid, DateTime bookkeepingDate, BLogic BL)
		{
			var data = new DataMgr(new LocalDbDataAccess(BL.DB));

			// select subsidies for the period indicated by the parameter

			if (BL.DB.Till.NoSubsidies)
			{
				return null;
			}

			bool found = false;

			bool dummyInc;
			// A plugin may replace the subsidy id. When its out flag is true, the shop conversions
			// below are skipped.
			subsidyID = BL.PM.BeforeConvertSubsidy(subsidyID, out dummyInc);

			//server side use is incomplete -> find conversion
			if (!dummyInc)
			{
				foreach (DbSubsidyConversion conv in BL.DB.SubsidyConversions)
				{
					if (BL.DB.Shop.ID == conv.ShopID
						&& subsidyID == conv.FromSubsidyID
						&& BL.IsNowInPeriod(conv.DayOfWeek,
											conv.StartTime,
											conv.EndTime))
					{
						subsidyID = conv.ToSubsidyID;
						// Only the first conversion that matches the shop, the id and the current
						// period is applied.
						break;
					}
				}
			}

			// valid subsidies are selected and individually checked
			// subsidy_id = 0 does not mean null!
			// triggers error due to efficiency, but on next iteration root check will find
			// and display error
			var sql = string.Format("SELECT * FROM subsidy_validities WHERE subsidy_id={0} ORDER BY day_of_week, start_time", subsidyID);

			DbSubsidyValidity[] validities = data.SelectRecordsFullSQL<DbSubsidyValidity>(sql);

			DbSubsidy subsidy = data.SelectRecord<DbSubsidy>(subsidyID);

			if (subsidy != null)
			{
				// Translate the balance article in EN to its code
				subsidy.SubsidyBalanceArticleCode = BL.DB.GetArticleCodeByID(subsidy.SubsidyBalanceArticleID);

				sql = $"SELECT * FROM subsidy_groups WHERE subsidy_id={subsidyID} ORDER BY group_id";

				subsidy.SubsidyGroups = data.SelectRecordsFullSQL<DbSubsidyGroup>(sql);

				sql = $"SELECT * FROM subsidy_lunchval_overrides WHERE subsidy_id = {subsidyID} ORDER BY article_id, menu_id";

				subsidy.LunchValuesOverride = data.SelectRecordsFullSQL<DbSubsidyArticleLunchvalue>(sql);

				foreach (var val in validities)
				{
					// any subsidy_validity

					// valid test: Current weekday (and time) between start and end days?
					if (BL.IsNowInPeriod(val.DayOfWeek, val.StartTime, val.EndTime))
					{
						found = true;

						if (val.MaxPassagesNumber == 0)
						{
							// A validity with zero max passages removes the passage limit instead
							// of adding to it.
							subsidy.SetPassagesLimit(null, null); // no passages accounted for this validity
						}

						subsidy.AccountForPassages(val.MaxPassagesNumber); // sum passages number

						subsidy.SetValidity(bookkeepingDate, val.StartTime, val.EndTime);

						// is the subsidy_validity the unique validity for this subsidy?
						if (val.SubsidyAmount == int.MinValue)
						{
							subsidy.Amount = decimal.MinValue;

							break;
						}

						subsidy.Amount += val.SubsidyAmount; // sum amounts

						foreach (NonStandardField nsfv in val.OtherFields)
						{
							NonStandardField nsfs = new NonStandardField(nsfv.Name, nsfv.Value);

							// A field is copied only when the subsidy does not yet have it, so
							// with several matching validities the first value for a name wins.
							if (subsidy.OtherFields.BinarySearch(0, subsidy.OtherFields.Count, nsfs, null) < 0)
							{
								subsidy[nsfv.Name] = nsfv.Value;
							}
						}

						// Non-unlimited types use only the first matching validity. Unlimited
						// types keep looping, so amounts and passages of every validity matching
						// now are added up. For example, two slots of 5 each give an Amount of 10.
						if (subsidy.Type != DbSubsidy.Types.Unlimited && subsidy.Type != DbSubsidy.Types.UnlimitedNoPrepay)
						{
							break;
						}
					}
				}

				// MaxAmount keeps the full summed amount before the scaling and check steps reduce
				// Amount on the candidate copy.
				subsidy.MaxAmount = subsidy.Amount;
			}

			isValid = found;

			if (found)
			{
				// A zero LunchValueTo is read as having no upper bound. found is only set when
				// subsidy is not null, so subsidy is non-null here.
				if (subsidy.LunchValueTo == decimal.Zero) // DevNote: added condition to handle no Lunch value scenario
				{
					subsidy.LunchValueTo = int.MaxValue;
				}

				BL.DB.CheckItemMultiLanguage(subsidy);
			}

			return subsidy;
		}

		protected virtual IEnumerable<DbSubsidy> GetValidSubsidies(DateTime activationDate)
		{
			return this._subsidies
				.Select(mySubsidy => GetSubsidyConvertedAndActualizedToDate(mySubsidy.ID, activationDate))
				.Where(subsidy => subsidy != null && subsidy.IsValid)
				.GroupBy(subsidy => subsidy.ID.ToString()).Select(group => group.First())
				.Select(subsidy => (DbSubsidy)subsidy.Clone());
		}

		private void PM_OnDataAvailable()
		{
			// master data has been reloaded
			this._dbCache.Clear();
		}

		protected virtual bool MayUseP2P { get => _bl.DB.SystemParameters.UseP2PForSubsidies; }

		private bool IsAppliable(string customerCardNumber, DbSubsidy mySubsidy, int numPassages, DbCustomer.Types cardType, decimal cardAmountUsed,out string inapplicabilityMessage)
		{
			inapplicabilityMessage = null;
			return this.CanApplySubsidiesOnTill
				&& this.IsSubsidyValid(mySubsidy, out inapplicabilityMessage)
				&& this.IsSubsidyAllowedOnCard(mySubsidy, cardType)
				&& this.IsSubsidyProperlyConfigured(mySubsidy)
				&& this.ApplyScalingPeriod(customerCardNumber, mySubsidy, numPassages, out inapplicabilityMessage, cardAmountUsed)
				&& this.ApplyCheckPeriod(customerCardNumber, mySubsidy, out inapplicabilityMessage);
		}

		private bool CanApplySubsidiesOnTill => !this._bl.DB.Till.NoSubsidies;

		private bool IsSubsidyValid(DbSubsidy mySubsidy, out string invalidityMessage)
		{
			invalidityMessage = null;
			var isValid = mySubsidy != null && mySubsidy.IsValid;
			if (!isValid)
			{
				invalidityMessage =Trl.T("Subsidy '{0}' is not valid now.", mySubsidy?.CodeDescription);
			}
			else if (mySubsidy.Type == DbSubsidy.Types.UnlimitedNoPrepay)
			{
				// Seasonal subsidies also need the activation date inside the scaling period.
				isValid = mySubsidy.ActivationDate >= mySubsidy.ScalingPeriodStart() && mySubsidy.ActivationDate <= mySubsidy.ScalingPeriodEnd();
				if (!isValid)
				{
					invalidityMessage = Trl.T("The seasonal subsidy '{0}' is out of the time limit.", mySubsidy.CodeDescription);
				}
			}
			return isValid;
		}

		private bool IsSubsidyAllowedOnCard(DbSubsidy mySubsidy, DbCustomer.Types cardType)
		{
			var allowed = false;
			switch (cardType)
			{
				case DbCustomer.Types.Prepayment:
					allowed = mySubsidy.PrepaymentCardsAllowed;
					break;
				case DbCustomer.Types.Credit:
					allowed = mySubsidy.CreditCardsAllowed;
					break;
				case DbCustomer.Types.Identification:
					allowed = mySubsidy.IdentificationCardsAllowed;
					break;

				// this is quite a bit an overkill for now, but both segments will be used in the future
				case DbCustomer.Types.PrepaymentAndCredit:
				case DbCustomer.Types.CreditAndPrepayment:
					// Unknown and multipurpose cards are allowed only when both prepaid and credit
					// cards are allowed.
					allowed = mySubsidy.PrepaymentCardsAllowed == mySubsidy.CreditCardsAllowed ? mySubsidy.PrepaymentCardsAllowed : false;
					break;
				default:
					allowed = false;
					break;
			}
			return allowed;
		}

		private bool IsSubsidyProperlyConfigured(DbSubsidy mySubsidy)
		{
			// first local check: do we have a balance article?
			if (mySubsidy.Type == DbSubsidy.Types.CouponBalance && mySubsidy.SubsidyBalanceArticleID == 0)
			{
				// This exception is caught in SelectBestSubsidy, which shows it and moves on to
				// the next candidate.
				throw new SubsidyException(mySubsidy, Trl.T("Balance article not set, subsidy '{0}' cannot be applied", mySubsidy.CodeDescription));
			}

			return true;
		}
		private bool ApplyScalingPeriod(string customerCardNumber, DbSubsidy mySubsidy, int numPassages, out string notScalableMessage, decimal cardAmountUsed = decimal.MaxValue)
		{
			var scalableOk = false;
			try
			{
				// decimal.MaxValue means no card amount was given. Without a passage limit, only
				// an Unlimited subsidy with no given amount goes to the database for period usage.
				// Every other case starts from zero passages and the given amount.
				if (!mySubsidy.ArePassagesLimited && (mySubsidy.Type != DbSubsidy.Types.Unlimited || cardAmountUsed != decimal.MaxValue))
				{
					MyTransSubsidy.scalingPeriodPassagesDone = 0;
					MyTransSubsidy.scalingPeriodAmountUsed = cardAmountUsed == decimal.MaxValue ?
						decimal.Zero :
						cardAmountUsed;
				}
				else
				{
					GetSubsidyScalingPeriodValues(MyTransCustomer.Data.CardNum, mySubsidy, out MyTransSubsidy.scalingPeriodPassagesDone, out MyTransSubsidy.scalingPeriodAmountUsed);

					_bl.PM.GetScalingPeriod(mySubsidy, MyTransCustomer.Data, ref MyTransSubsidy.scalingPeriodPassagesDone, ref MyTransSubsidy.scalingPeriodAmountUsed);
				}

				// The usage counters must be set before this call, because the remaining passages
				// are computed from scalingPeriodPassagesDone.
				scalableOk = SetNumPassages(mySubsidy, ref MyTransSubsidy.NumPassages, numPassages, MyTransSubsidy.scalingPeriodPassagesDone, null, true, out notScalableMessage);

				if (scalableOk)
				{
					// for hybrid subsidies: subtract used amount from total
					if (mySubsidy.Type == DbSubsidy.Types.Unlimited || mySubsidy.Type == DbSubsidy.Types.UnlimitedNoPrepay)
					{
						if (mySubsidy.Amount != decimal.MinValue)
						{
							// For hybrid subsidies, what was already spent in the period is taken
							// from the amount. For example, 10 minus 7 leaves 3 and passes, while
							// 10 minus 10 leaves 0 and fails.
							mySubsidy.Amount -= MyTransSubsidy.scalingPeriodAmountUsed;
							scalableOk = mySubsidy.Amount > decimal.Zero;
						}
					}
				}
			}
			catch (Exception e)
			{
				scalableOk = false;
				notScalableMessage = e.Message;
			}
			return scalableOk;
		}

		private bool ApplyCheckPeriod(string customerCardNumber, DbSubsidy mySubsidy, out string periodMismatchingMessage)
		{
			var checkableOk = true;
			periodMismatchingMessage = null;
			try
			{
				if (mySubsidy.Type == DbSubsidy.Types.Unlimited || mySubsidy.Type == DbSubsidy.Types.UnlimitedNoPrepay)
				{
					if (mySubsidy.CheckAmount != decimal.Zero)
					{
						MyTransSubsidy.checkPeriodPassagesDone = 0;
						MyTransSubsidy.checkPeriodAmountUsed = decimal.Zero;

						if (mySubsidy.CheckPeriod != DbSubsidy.ScalingPeriod.Unlimited)
						{
							// When the check period equals the scaling period, the values already
							// read are reused instead of querying again.
							if (mySubsidy.ScaledPeriod == mySubsidy.CheckPeriod)
							{
								MyTransSubsidy.checkPeriodAmountUsed = MyTransSubsidy.scalingPeriodAmountUsed;
								MyTransSubsidy.checkPeriodPassagesDone = MyTransSubsidy.scalingPeriodPassagesDone;
							}
							else
							{
								_bl.DB.GetSubsidyPassagesSpentInTimeSlot(mySubsidy.ID,
									customerCardNumber,
									mySubsidy.CheckPeriodStart(),
									mySubsidy.CheckPeriodEnd(),
									0,
									0,
									MayUseP2P,
									ref MyTransSubsidy.checkPeriodPassagesDone,
									ref MyTransSubsidy.checkPeriodAmountUsed);
							}
						}

						// The plugin gets the customer from the database by card number, or the
						// transaction's owner customer when none is found.
						_bl.PM.GetCheckPeriod(mySubsidy, _bl.DB.GetCustomerByCardNum(customerCardNumber, false) ?? MyTransSubsidy.OwnerCustomer.Data, ref MyTransSubsidy.checkPeriodPassagesDone, ref MyTransSubsidy.checkPeriodAmountUsed);

						if (MyTransSubsidy.checkPeriodAmountUsed >= mySubsidy.CheckAmount)
						{
							mySubsidy.Amount = decimal.Zero;
						}
						else
						{
							// The amount is capped by what is still free in the check period. For
							// example, Amount 8, CheckAmount 20 and 15 used give min(8, 5) = 5.
							mySubsidy.Amount = Math.Min(mySubsidy.Amount, mySubsidy.CheckAmount - MyTransSubsidy.checkPeriodAmountUsed);
						}

						checkableOk = mySubsidy.Amount > decimal.Zero ? true : false;

						if (!checkableOk)
						{
							periodMismatchingMessage = Trl.T("Maximum subsidizable amount of {0} has already been subsidized on '{1}' in {2}",
								mySubsidy.CheckAmount,
								mySubsidy.CodeDescription,
								Trl.TrlEnum(mySubsidy.CheckPeriod));

							mySubsidy.Amount = decimal.Zero;
						}
					}
				}
			}
			catch (Exception e)
			{
				checkableOk = false;
				periodMismatchingMessage = e.Message;
			}

			return checkableOk;
		}

		public void GetSubsidyScalingPeriodValues(string customerCardNumber, DbSubsidy mySubsidy, out int scalingPeriodPassagesDone, out decimal scalingPeriodAmountUsed)
		{
			scalingPeriodPassagesDone = 0;
			scalingPeriodAmountUsed = decimal.Zero;

			_bl.DB.GetSubsidyPassagesSpentInTimeSlot(mySubsidy.ID,
				customerCardNumber,
				mySubsidy.CurrentPeriodStartDate,
				mySubsidy.CurrentPeriodEndDate,
				mySubsidy.CurrentPeriodStartTimeSeconds,
				mySubsidy.CurrentPeriodEndTimeSeconds,
				MayUseP2P,
				ref scalingPeriodPassagesDone,
				ref scalingPeriodAmountUsed);
		}

		public int GetRemainingPassages(DbSubsidy mySubsidy, int scalingPeriodPassagesDone)
		{
			return mySubsidy != null
				? (mySubsidy.ArePassagesLimited
					? mySubsidy.MaxPassagesNumber - scalingPeriodPassagesDone
					: mySubsidy.MaxPassagesNumber)
				: 0;
		}

		// Here we just save the new number of passages
		// No application of the subsidy is applied at this point
		//! Can be called when button on 'p' is pressed or when 'p' modifier is found
		public bool SetNumPassages(DbSubsidy mySubsidy, ref int oldNumPassages, int newNumPassages, int scalingPeriodPassagesDone, TransItem item, bool doPassagesCheck, out string errorMessage)
		{
			// if value has changed...
			errorMessage = null;
			if (oldNumPassages != newNumPassages)
			{
				// More than four characters are refused, so 10000 or -1000 never reach the limit
				// check.
				if (newNumPassages.ToString().Length > 4)
				{
					errorMessage = Trl.T("The num passages value that you have specify is too large.\nOperation aborted.\nSpecify another time the num of passages.");
					return false;
				}

				// All right, the new value is valid: get the number of passages available for the scaling period
				int rem = GetRemainingPassages(mySubsidy, scalingPeriodPassagesDone);

				// Check if the customer is asking for more passages than it can get
				if (rem < newNumPassages && rem > 0)
				{
					errorMessage = Trl.T("You requested {0} subsidies but there are only {1} left.",
						newNumPassages,
						rem);

					if (doPassagesCheck && !mySubsidy.NoWarningMessages &&
						!_bl.MsgQuestion(errorMessage + "\n" + Trl.T("Do you want to continue anway with the remaining subsidies?")))
					{
						return false; // Display warning message
					}

					newNumPassages = rem; // Show the modified NumPassages value
					errorMessage = null;
				}
				else if (rem <= 0)
				{
					errorMessage = Trl.T("The customer has a subsidy that is completely used.");
					return false;
				}

				oldNumPassages = newNumPassages;
			}

			if(item != null)
			{
				for (int i = 0; i < item.SubItemsCount; i++)
				{
					if (item[i] is TransArticle t && t.Entered == TransItem.EnterMode.Subsidy)
					{
						if (t.Data.ID == mySubsidy.MealArticleID || t.Data.ID == mySubsidy.FixedShareArticleID)
						{
							t.SetQuantity(_bl, newNumPassages);
						}
					}

					// The recursion passes doPassagesCheck false, and oldNumPassages already
					// equals the new value, so sub-items are only requantified and no question is
					// shown again.
					SetNumPassages(mySubsidy, ref oldNumPassages, newNumPassages, scalingPeriodPassagesDone, item[i], false, out errorMessage);
				}
			}

			return true;
		}
	#endregion

		public void ActivateFromRetrievedTransaction(TransSubsidy newSubsidy, TransCustomer retrievedCustomer)
		{
			var oldSubsidy = retrievedCustomer?.Subsidy;
			if (oldSubsidy != null && newSubsidy.GetData(_bl).ID == oldSubsidy.GetData(_bl).ID)
			{
				for (int i = 0; i < oldSubsidy.SubItemsCount; i++)
				{
					if (oldSubsidy[i] is TransArticle oldTA && oldTA.Entered == TransItem.EnterMode.Subsidy)
					{
						if (oldTA.Data.ID == oldSubsidy.GetData(_bl).FixedShareArticleID)
						{
							newSubsidy.GetData(_bl).FixedShareArticleID = oldSubsidy.GetData(_bl).FixedShareArticleID;
							if (newSubsidy.GetFixedShareArticle(_bl, newSubsidy) == null)
							{
								newSubsidy.AddItemNoCheck(_bl, oldTA.GetACopy(_bl, true, true, true));
							}
						}
						else if (oldTA.Data.ID == oldSubsidy.GetData(_bl).MealArticleID)
						{
							newSubsidy.GetData(_bl).MealArticleID = oldSubsidy.GetData(_bl).MealArticleID;
							if (newSubsidy.GetMealArticle(_bl, newSubsidy) == null)
							{
								newSubsidy.AddItemNoCheck(_bl, oldTA.GetACopy(_bl, true, true, true));
							}
						}
						else
						{
							Trace.Log("Where does subsidy article " + oldTA.Data.Code + " come from? I just ignore it");
						}
					}
				}

				// Passages carried over never exceed what the new subsidy still has left.
				newSubsidy.UpdateNumPassages(_bl, Math.Min(oldSubsidy.NumPassages, newSubsidy.GetRemainingPassages(_bl)), MyOwnerTransaction, false);

				// only if same card -> not allowed to adapt passages count in other card
				if (MyOwnerTransaction.Customer.Data.CardNum == oldSubsidy.OwnerCustomer.Data.CardNum
					&& oldSubsidy.GetData(_bl).Amount != decimal.MaxValue) //unlimited now -> unlimited before's ok
				{
					newSubsidy.GetData(_bl).Amount = oldSubsidy.GetData(_bl).Amount;
				}

				newSubsidy.RefreshSubsidizedFlags(_bl);
			}
		}

		/// <summary>
		/// Sets the best suitable subsidy to be used in the transaction of the cart.
		/// </summary>
		/// <param name="ts">The transaction that will maybe become a subsidized transaction</param>
		/// <param name="numPassages">The new preferred number of subsides</param>
		/// <returns>false if the Subsidy Id is not set (0) or no subsidy was found in the DB
		/// 		for that Subsidy Id - true if the operation is successful</returns>
		[Obsolete("From version 7.2")]
		public bool ApplySubsidy(TransSubsidy ts, int numPassages, decimal cardAmountUsed, bool allowPromptAmount)
		{
			string msg;
			var rc = this.SelectBestSubsidy(ts, numPassages, out msg, cardAmountUsed);
			if (rc)
			{
				// do promptAmount at last, so that if some checks go wrong, this is not prompted
				if (this.BestSubsidy.AllowManualDiscounts == false)
				{
					this.MyOwnerTransaction.RemoveTransItemType(_bl, TransItem.ItemTypes.TransDiscount, TransItem.EnterMode.Manually);
				}

				if (this.BestSubsidy.PricelevelID != 0)
				{
					// A price level of 0 means the subsidy does not change the price level.
					this.MyOwnerTransaction.SetPricelevel(_bl, _bl.DB.GetPricelevelByID(BestSubsidy.PricelevelID));
				}

				if (BestSubsidy.PromptAmount && allowPromptAmount)
				{
					var manualSubsidyAmount = decimal.MaxValue;

					// The manual amount is stored on the transaction, so applying the subsidy
					// again reuses it instead of prompting.
					if (MyOwnerTransaction.GetCustomField("manual-subsidy-amount") != null)
					{
						manualSubsidyAmount = Convert.ToDecimal(MyOwnerTransaction.GetCustomField("manual-subsidy-amount"));
					}

					if (manualSubsidyAmount == decimal.MaxValue)
					{
						decimal subsidyAmount;
						// If input is cancelled, the configured amount stays and rc is still
						// returned as true.
						if (_bl.AmountInput(Trl.T("Enter subsidy amount"), out subsidyAmount, BestSubsidy.Amount, false))
						{
							BestSubsidy.Amount = subsidyAmount;
							MyOwnerTransaction.SetCustomField("manual-subsidy-amount", subsidyAmount);
							return rc;
						}
					}
					else
					{
						BestSubsidy.Amount = manualSubsidyAmount;
						return rc;
					}
				}
			}
			else // Even if the price level branch provides messages, most error messages are obtained here
			{
				if (!string.IsNullOrEmpty(msg))
				{
					_bl.MsgWarning(msg);
				}
			}

			return rc;
		}

		private bool SelectBestSubsidy(TransSubsidy transSubsidy, int numPassages, out string errorMessage, decimal cardAmountUsed = decimal.MaxValue)
		{
			errorMessage = null;
			this._bestSubsidy = null;
			this._transSubsidy = transSubsidy;
			var valids = this.GetValidSubsidies(MyOwnerTransaction?.BookkeepingDate ?? _bl.BookkeepingDate);

			foreach (var mySubsidy in valids)
			{
				try
				{
					// The first candidate that passes every check wins. Later ones are not looked
					// at.
					if (this.IsAppliable(this.Customer.CardNum, mySubsidy, numPassages, transSubsidy.OwnerCustomer.CardType, cardAmountUsed, out errorMessage))
					{
						this._bestSubsidy = mySubsidy;

						break;
					}

					// A rejected candidate's plugin work is undone, and _transSubsidy is cleared
					// so the next check builds a fresh one through MyTransSubsidy.
					_bl.PM.UndoSubsidyApplication(_transSubsidy);
					this._transSubsidy = null;

					// The message is only dropped for this candidate. A later failing candidate
					// can still set a new one.
					if (mySubsidy.NoWarningMessages)
					{
						Trace.Log("Warning message suppressed on subsidy '" + mySubsidy.CodeDescription + "': " + errorMessage);
						errorMessage = null;
					}
				}
				catch (SubsidyException s)
				{
					this._bl.MsgError(s.Message);
				}
			}

			return this._bestSubsidy != null;
		}
	}
}
