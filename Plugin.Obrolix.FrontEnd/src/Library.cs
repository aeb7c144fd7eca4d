/*
 * Loads this till's Obrolix settings from the database and builds the web service consumer that
 * the event handlers share. The constructor resolves a settings profile from the till, shop, shop
 * owner and concept store levels in that order, falls back to the general row, then reads that
 * profile's web service parameters and creates the consumer. General settings such as the coupon
 * and customer patterns, promotion block flag, default discount and attempt limit are exposed
 * alongside channel group and business channel lookups for a transaction.
 */
using Plugin.Obrolix.SharedClasses;
using Plugin.OrderAndDelivery.SharedClasses;
using System;
using System.Text.RegularExpressions;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;

namespace Plugin.Obrolix.FrontEnd
{
	public class Library
	{
        #region Private Fields
        /// <summary>
        /// Parameters of the resolved profile, set by LoadWsSettings and read once to build
        /// WsObrolix.
        /// </summary>
        private ObrolixSettings _wsConfig;
		public readonly global::Obrolix.Consumer.ObrolixConsumer WsObrolix;

		/// <summary>
		/// Resolved profile id; zero means no level has supplied one yet, which lets the next level
		/// in LoadSettingsProfile try.
		/// </summary>
		private int _wsSettingsProfileId;
		private bool _isPromotionBlocked;
		private int _obrolixDiscountID;
		/// <summary>
		/// The till's concept store id, or zero when the till has none; GetChannelGroup falls back
		/// to it.
		/// </summary>
		private int _channelGroupID;
		private Regex _couponPattern, _customerPattern;
		private int _maxNumAttempts;

		#endregion
		#region Public Properties

		public BLogic BL { get; private set; }
		/// <summary>
		/// Taken from the last override row read during the profile lookup, or from the general row
		/// if that left it at zero.
		/// </summary>
		public int GiftArticleCausalId { get; private set; }
        public bool IsPromotionBlocked => _isPromotionBlocked;
        public int ObrolixDiscountId => _obrolixDiscountID;

		public Regex CouponPattern { get { return _couponPattern; } }

		public Regex CustomerPattern { get { return _customerPattern; } }

		public int MaxNumAttempts { get { return _maxNumAttempts; } }

		#endregion

		#region Constructor

		/// <summary>
		/// The steps run in this order because the profile id must be resolved before its web
		/// service parameters can be read. Each failed check traces and throws, so a constructed
		/// Library always has a consumer. A positive iniWsTimeout overrides the profile timeout: 30
		/// gives 30, while 0 keeps the profile's value.
		/// </summary>
		public Library(BLogic bl, int iniWsTimeout)
		{
			BL = bl;

			_wsSettingsProfileId = 0;
			_isPromotionBlocked = false;
			_obrolixDiscountID = 0;
			GiftArticleCausalId = 0;

            LoadDefaultChannelGroup();

            if (!BL.DB.TableExists("obrolix_settings"))
			{
				Trace.TrcFullAuto("ERROR: Unable to find Obrolix Settings Table");
				throw new NullReferenceException("ERROR: Unable to find Obrolix Settings Table");
			}

			if (!LoadSettingsProfile())
			{
				Trace.TrcFullAuto("ERROR: Unable to find a valid Obrolix settings profile");
				throw new NullReferenceException("ERROR: Unable to find a valid Obrolix settings profile");
			}

			if (!LoadWsSettings())
			{
				Trace.TrcFullAuto(string.Format("ERROR: Unable to find Obrolix Web Service Profile with ID = {0}", _wsSettingsProfileId));
				throw new NullReferenceException(string.Format("ERROR: Unable to find Obrolix Web Service Profile with ID = {0}", _wsSettingsProfileId));
			}

			WsObrolix = new global::Obrolix.Consumer.ObrolixConsumer(
			   _wsConfig.Url,
			   _wsConfig.ClientId,
			   _wsConfig.ClientSecret,
			   _wsConfig.SecurityProtocol,
               iniWsTimeout > 0 ? iniWsTimeout : _wsConfig.Timeout);
		}

		#endregion

		/// <summary>
		/// When the till has no concept store the method returns early and _channelGroupID keeps
		/// its default of zero.
		/// </summary>
		private void LoadDefaultChannelGroup()
		{
			const string functionName = "GetDefaultChannelGroup";
            Trace.TrcStartMethod(functionName);

			if (!HasConceptStore())
			{
				return;
			}

			_channelGroupID = BL.DB.Till.ConceptStoreId.Value;

			Trace.TrcFull(functionName, "CHANNEL GROUP = {0}", _channelGroupID.ToString());
			Trace.TrcEndMethod(functionName);
		}

		/// <summary>
		/// Returns the concept store id from the transaction's additional info when present,
		/// otherwise the till's concept store id; it returns "0" when neither is positive or any
		/// step throws.
		/// </summary>
		public string GetChannelGroup(Transaction transaction)
		{
			const string functionName = "GetChannelGroup";

			Trace.TrcStartMethod(functionName);

			try
			{
				Trace.TrcFull(functionName, "Try to retrieve channel group by TransCalrafenTransactions item");

				var transCalrafenTransaction = transaction.AdditionalTransactionInfo();

				if (transCalrafenTransaction != null)
				{
					return transCalrafenTransaction.ConceptStoreId.ToString();
				}

				Trace.Trc(functionName, "Unable to retrieve channel group from TransCalrafenTransactions");

				return _channelGroupID > 0 ? _channelGroupID.ToString() : "0";
			}
			catch (Exception ex)
			{
				Trace.TrcException(functionName, ex);
				return "0";
			}
			finally
			{
				Trace.TrcEndMethod(functionName);
			}
		}

		/// <summary>
		/// Takes the selling mode from the transaction's business channel, then from its order's
		/// type, and uses take-away when neither exists or a lookup throws.
		/// </summary>
		public string GetBusinessChannel(Transaction transaction)
		{
			const string functionName = "GetBusinessChannel";

			Trace.TrcStartMethod(functionName);

			try
			{
				var transCalrafenTransaction = transaction.AdditionalTransactionInfo();

				if (transCalrafenTransaction != null)
				{
					// The business channel value is cast to OrderTypes so it maps through the same
					// GetSellingMode as an order's type.
					return ((OrderTypes)transCalrafenTransaction.BusinessChannel).GetSellingMode();
				}

				var transOrder = transaction.TransOrder();

				if (transOrder != null)
				{
					return transOrder.OrderType.GetSellingMode();
				}

				return OrderTypes.TakeAway.GetSellingMode();
			}
			catch (Exception ex)
			{
				Trace.TrcException(functionName, ex);

				return OrderTypes.TakeAway.GetSellingMode();
			}
			finally
			{
				Trace.TrcEndMethod(functionName);
			}
		}

		#region Settings Profile Lookup

		/// <summary>
		/// Each search after the till level returns early once the id is positive, so the first
		/// level that yields a positive id wins. For example, a till row with profile 0 followed by
		/// a shop row with profile 5 resolves to 5. Returns false when no level, the general row
		/// included, gave a positive id.
		/// </summary>
		private bool LoadSettingsProfile()
		{
			const string functionName = "GetSettingsProfile";

			Trace.TrcStartMethod(functionName);

			SearchOverrideForTill();
			SearchOverrideForShop();
			SearchOverrideForShopOwner();
			SearchOverrideForConceptStore();

			LoadGeneralSettings();

			Trace.TrcEndMethod(functionName);

			return _wsSettingsProfileId > 0;
		}

		/// <summary>
		/// Reads the first row of the general query. Profile id and gift causal id are used only if
		/// they are still zero. The promotion flag, discount, patterns and attempt limit always
		/// come from this row. With no row they keep their defaults and the patterns stay null.
		/// Exceptions here, including an invalid regex pattern, are not caught and abort
		/// construction.
		/// </summary>
		private void LoadGeneralSettings()
		{
			const string functionName = "LoadGeneralSettings";

			Trace.TrcStartMethod(functionName);

			var dt = BL.DB.ExecuteDataTable(SqlQueryBuilder.GeneralWebserviceProfile());

			if (dt != null && dt.Rows.Count > 0)
			{

				if (_wsSettingsProfileId == 0)
				{
					_wsSettingsProfileId = SafeConvert.ToInt32(dt.Rows[0]["webservice_profile_id"]);
				}

				if (GiftArticleCausalId == 0)
				{
					GiftArticleCausalId = SafeConvert.ToInt32(dt.Rows[0]["gift_causal_id"]);
				}

				_isPromotionBlocked = SafeConvert.ToBoolean(dt.Rows[0]["is_promotion_blocked"]);
				_obrolixDiscountID = SafeConvert.ToInt32(dt.Rows[0]["default_discount"]);

				_couponPattern = new Regex(SafeConvert.ToString(dt.Rows[0]["coupon_pattern"]));
				_customerPattern = new Regex(SafeConvert.ToString(dt.Rows[0]["customer_pattern"]));
				_maxNumAttempts = SafeConvert.ToInt32(dt.Rows[0]["max_attempts_num"]);
			}

			Trace.TrcEndMethod(functionName);
		}

		/// <summary>
		/// Finds the profile through the shop's owner with a join.
		/// </summary>
		private void SearchOverrideForShopOwner()
		{
			const string functionName = "SearchOverrideForShopOwner";

			try
			{
				Trace.TrcStartMethod(functionName);

				if (_wsSettingsProfileId > 0)
				{
					Trace.Trc(functionName, "search override at shopowner level interrupted, setting profile id equal to {0} ", _wsSettingsProfileId);

					return;
				}

				var query = SqlQueryBuilder.WebserviceProfileId(
					"shops_shop_owners",
					"shop_id",
					BL.DB.Shop.ID,
					" INNER JOIN shop_owners ON shop_owners.ID = shops_shop_owners.SHOP_OWNER_ID ");

				var dt = BL.DB.ExecuteDataTable(query);

				if (dt != null && dt.Rows.Count > 0)
				{
					_wsSettingsProfileId = SafeConvert.ToInt32(dt.Rows[0]["obrolix_ws_profiles"]);
					GiftArticleCausalId = SafeConvert.ToInt32(dt.Rows[0]["obrolix_gift_causal_id"]);
				}
			}
			catch (Exception ex)
			{
				Trace.TrcException(functionName, ex);
			}
			finally
			{
				Trace.TrcEndMethod(functionName);
			}
		}

		/// <summary>
		/// This is the first level searched, so it has no early return. A matching row sets both
		/// ids even when its profile id is zero, and later levels may then overwrite them.
		/// </summary>
		private void SearchOverrideForTill()
		{
			const string functionName = "SearchOverrideForTill";

			try
			{
				Trace.TrcStartMethod(functionName);

				var query = SqlQueryBuilder.WebserviceProfileId("tills", "id", BL.DB.Till.ID, null);

				var dt = BL.DB.ExecuteDataTable(query);

				if (dt != null && dt.Rows.Count > 0)
				{
					_wsSettingsProfileId = SafeConvert.ToInt32(dt.Rows[0]["obrolix_ws_profiles"]);
					GiftArticleCausalId = SafeConvert.ToInt32(dt.Rows[0]["obrolix_gift_causal_id"]);
				}
			}
			catch (Exception ex)
			{
				// A failing query is only traced, which lets the next level try.
				Trace.TrcException(functionName, ex);
			}
			finally
			{
				Trace.TrcEndMethod(functionName);
			}
		}

		private void SearchOverrideForShop()
		{
			const string functionName = "SearchOverrideForShop";

			try
			{
				Trace.TrcStartMethod(functionName);

				if (_wsSettingsProfileId > 0)
				{
					Trace.Trc(functionName, "search override at shop level interrupted, setting profile id equal to {0} ", _wsSettingsProfileId);
					return;
				}

				var query = SqlQueryBuilder.WebserviceProfileId("shops", "id", BL.DB.Shop.ID, null);

				var dt = BL.DB.ExecuteDataTable(query);

				if (dt != null && dt.Rows.Count > 0)
				{
					_wsSettingsProfileId = SafeConvert.ToInt32(dt.Rows[0]["obrolix_ws_profiles"]);
					GiftArticleCausalId = SafeConvert.ToInt32(dt.Rows[0]["obrolix_gift_causal_id"]);
				}
			}
			catch (Exception ex)
			{
				Trace.TrcException(functionName, ex);
			}
			finally
			{
				Trace.TrcEndMethod(functionName);
			}
		}

		private bool HasConceptStore() => BL.DB.Till.ConceptStoreId.HasValue;

		/// <summary>
		/// This is the last override level. It is also skipped when the till has no concept store.
		/// </summary>
		private void SearchOverrideForConceptStore()
		{
			const string functionName = "SearchOverrideForConceptStore";

			try
			{
				Trace.TrcStartMethod(functionName);

				if (_wsSettingsProfileId > 0)
				{
					Trace.Trc(functionName, "search override at concept store level interrupted, setting profile id equal to {0} ", _wsSettingsProfileId);

					return;
				}

				if (!HasConceptStore())
                {
					return;
                }

				var query = SqlQueryBuilder.WebserviceProfileId("CONCEPT_STORES", "id", BL.DB.Till.ConceptStoreId.Value, null);

				var dt = BL.DB.ExecuteDataTable(query);

				if (dt != null && dt.Rows.Count > 0)
				{
					_wsSettingsProfileId = SafeConvert.ToInt32(dt.Rows[0]["obrolix_ws_profiles"]);
					GiftArticleCausalId = SafeConvert.ToInt32(dt.Rows[0]["obrolix_gift_causal_id"]);
				}
			}
			catch (Exception ex)
			{
				Trace.TrcException(functionName, ex);
			}
			finally
			{
				Trace.TrcEndMethod(functionName);
			}
		}

		#endregion

		#region Service Settings Lookup & Members

		/// <summary>
		/// Uses the first row returned for the resolved profile. No rows gives false, and the
		/// constructor then throws.
		/// </summary>
		private bool LoadWsSettings()
		{
			const string functionName = "LoadWsSettings";

			Trace.TrcStartMethod(functionName);

			bool retval = false;

			var dt = BL.DB.ExecuteDataTable(SqlQueryBuilder.WebserviceParameters(_wsSettingsProfileId));

			if (dt.Rows.Count > 0)
			{
				_wsConfig = new ObrolixSettings(dt.Rows[0]);
				retval = true;
			}

			Trace.TrcEndMethod(functionName);

			return retval;
		}

        #endregion
	}

}
