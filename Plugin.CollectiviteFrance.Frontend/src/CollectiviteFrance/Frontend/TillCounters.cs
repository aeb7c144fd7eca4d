/*
 * Keeps subsidy passage counters for the current bookkeeping date. Local totals are rebuilt from
 * transaction XML files on disk and then adjusted as transactions are saved, deleted or undeleted;
 * other tills of the same shop report their totals over the message service. ReloadCounters clears
 * and rebuilds the local totals, asks other tills for theirs, then broadcasts its own, while
 * UpdateRemoteCounters stores each till's reported totals and GetCounter adds local and remote
 * values for display. Each change raises PluginSubsidiesRefreshCounters through BLogic. Each
 * dictionary is locked on itself, and reloadLock guards the reload flag.
 */
namespace Plugin.CollectiviteFrance.Frontend
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;
	using QUAVORIX.Translation;
	using QUAVORIX.FrontEnd.BusinessLogic;
	using QUAVORIX.Debug;
	using QUAVORIX.FrontEnd.UserInterface.Controls;

	internal class TillCounters
	{
		/// <summary>
		/// Key to use in saving to the store's additional key-value data
		/// </summary>
		public const int KeyTillCounters = 509;

		public enum CounterType
		{
			SubsidyPassages,
			NetSubsidyPassages
		}

		// Local till counters indexed by counter type
		private readonly Dictionary<CounterType, decimal> localCounters;

		// Remote till counters indexed by till ID
		private readonly Dictionary<int, Dictionary<CounterType, decimal>> remoteCounters;

		/// <summary>
		/// Filled with both counter types by FindEnabledCounters on each reload.
		/// </summary>
		private readonly List<CounterType> enabledTypes;

		/// <summary>
		/// Maps each transaction seen by the live ProcessTransaction to whether it was last seen
		/// undeleted (true) or deleted (false).
		/// </summary>
		private readonly Dictionary<TransKey, bool> processed;

		private readonly BLogic BL;

		/// <summary>
		/// True while a reload runs; set under reloadLock and cleared when the reload ends.
		/// </summary>
		private bool reloadingCounters;

		private readonly object reloadLock = new object();

		/// <summary>
		/// Identifies a transaction by till, transaction number and date.
		/// </summary>
		private class TransKey
		{
			private readonly DateTime transDate;
			private readonly int transNum;
			private readonly int tillID;

			public TransKey(int till, int num, DateTime date)
			{
				this.tillID = till;
				this.transNum = num;
				this.transDate = date;
			}

			public class EqualityComparer : IEqualityComparer<TransKey>
			{
				public bool Equals(TransKey first, TransKey second)
				{
					return first.transDate == second.transDate &&
						first.transNum == second.transNum &&
						first.tillID == second.tillID
					;
				}

				/// <summary>
				/// Hashes only the date, so keys for the same day share a hash; Equals still
				/// compares all three fields.
				/// </summary>
				public int GetHashCode(TransKey key)
				{
					return key.transDate.GetHashCode();
				}
			}
		}

		public TillCounters(BLogic bl)
		{
			this.BL = bl;
			enabledTypes = new List<CounterType>();
			localCounters = new Dictionary<CounterType, decimal>();
			remoteCounters = new Dictionary<int, Dictionary<CounterType, decimal>>();
			processed = new Dictionary<TransKey, bool>(new TransKey.EqualityComparer());
		}


		/// <summary>
		/// Creates the entry on first use. A negative value lowers the counter, which is how
		/// deletions are taken back.
		/// </summary>
		public void Increment(CounterType type, decimal value)
		{
			lock (localCounters)
			{
				if (!localCounters.ContainsKey(type))
				{
					localCounters.Add(type, value);
				}
				else
					localCounters[type] += value;
			}
		}

		/// <summary>
		/// The event alone updates local listeners; sendNotification also broadcasts the local
		/// totals to other tills.
		/// </summary>
		public void Refresh(bool sendNotification)
		{
			BL.CoordinEvent(BLogic.BLogicEvents.PluginSubsidiesRefreshCounters);
			if (sendNotification)
			{
				SendRefresh(null);
			}
		}

		/// <summary>
		/// The object parameter is not read, so the method can be used where a callback taking a
		/// state object is expected.
		/// </summary>
		public void SendRefresh(object state)
		{
			if (BL.MSP == null || !BL.MSP.Started)
			{
				Trace.Trc("Collectivité France plugin - Message service processor is not initialized.");
				return;
			}

			BL.MSP.SendNotification(ToXML(false), "TillCountersRefresh", null);
		}

		/// <summary>
		/// Rebuilds local totals from files. Per-file errors are logged and that file is skipped.
		/// Other errors end the reload with a log entry, and the finally block always clears the
		/// flag.
		/// </summary>
		public void ReloadCounters(object state)
		{
			// The flag is checked and set under a lock, so only one reload runs at a time.
			lock (reloadLock)
			{
				if (reloadingCounters)
				{
					Trace.Trc("CollectiviteFrance Plugin - Reload counters already in progress. " +
						"Ignoring new reload request.");
					return;
				}
				reloadingCounters = true;
			}

			try
			{
				DateTime currentBookkeepingDate = BL.BookkeepingDate;

				Trace.Trc("CollectiviteFrance Plugin - Loading till counters for transactions " +
					"with bookkeeping date = {0}", currentBookkeepingDate.ToString("d"));

				// Bookkeeping date is the most confident for us,
				// but there may be some searching issues. To be able to detect Canceled transactions,
				// we need delete operator ID and bookkeeping date is not in delete operator' attributes.
				// So, load transaction by files from 1 day before BookkeepingDate to 1 day after.
				DateTime until, from;
				// Despite the names, until starts one day before the bookkeeping date and from is
				// one day after. For a bookkeeping date of the 10th the loop reads the folders of
				// the 9th, 10th and 11th. Files in those folders are then kept only if their own
				// bookkeeping date matches.
				until = BL.BookkeepingDate.AddDays(-1);
				from = BL.BookkeepingDate.AddDays(1);

				FindEnabledCounters();

				// Only local totals are cleared; remote totals stay until each till sends new
				// ones.
				lock (localCounters)
				{
					// Clear local counters before processing transactions
					localCounters.Clear();
				}

				while (until <= from)
				{
					// The date is appended directly to the base directory, so
					// DbTransactionsBaseDir must end with a path separator.
					string tillDaysDir = BL.DB.DbTransactionsBaseDir + until.ToString("yyyy-MM-dd");
					if (Directory.Exists(tillDaysDir))
					{
						string[] files = Directory.GetFiles(tillDaysDir, "*Trn*#*.xml");
						foreach (string fn in files)
						{
							// Check if the file's bookkeeping date is correct before processing
							if (BL.DB.GetBookkeepingDateFromTransactionFile(fn, true) !=
								currentBookkeepingDate)
								continue;

							try
							{
								ProcessTransaction(fn);
							}
							catch (Exception fileEx)
							{
								Trace.Trc("CollectiviteFrance plugin - Could not load transaction file {0}: {1}",
									fn, fileEx.Message);
							}
						}
					}
					until = until.AddDays(1);
				}

				Trace.Trc("CollectiviteFrance Plugin - Local till counters were loaded");
				// Asks the other tills for their totals first, then raises the refresh event and
				// sends this till's rebuilt totals.
				RequestRemoteCounters();
				Refresh(true);
			}
			catch (Exception ex)
			{
				Trace.Trc("CollectiviteFrance plugin - Exception caught during till counters refresh");
				Trace.Trc("Exception type is {0}", ex.GetType());
				Trace.Trc("Exception message is {0}", ex.Message);
			}
			finally
			{
				reloadingCounters = false;
			}
		}

		/// <summary>
		/// Unlike SendRefresh, this checks only that MSP exists, not that it has started.
		/// </summary>
		private void RequestRemoteCounters()
		{
			if (BL.MSP == null)
				return;
			BL.MSP.SendNotification(ToXML(true), "TillCountersRequest", null);
		}

		/// <summary>
		/// Applies a saved, deleted or undeleted transaction to the live counters. sign is +1 for a
		/// transaction without a delete cashier and -1 for a deleted one. The processed map makes
		/// repeat calls in the same state do nothing. For example, a first save adds the passages,
		/// a later delete subtracts them, and a second delete is ignored. A transaction first seen
		/// already deleted is subtracted at once.
		/// </summary>
		public void ProcessTransaction(Transaction trans, CollectivitePlugin cp)
		{
			int sign = ((trans.DeleteCashierID == 0) ? 1 : -1);

			// Check if transaction is currently deleted to update counters
			// when un-deleting, deleting from history window.
			TransKey key = new TransKey(trans.TillID, trans.TransNum, trans.TransDate);
			lock(processed)
			{
				if (processed.ContainsKey(key))
				{
					bool result = processed[key];

					// Crash-prevention - break if nothing changed from the last call
					if ((result && sign == 1) || (!result && sign == -1))
						return;

					processed[key] = (sign == 1);
				}
				else
					processed.Add(key, (sign == 1));
			}

			// The processed state is recorded before this check, so transactions without a subsidy
			// are still tracked.
			if (trans.Subsidy == null)
				return;

			// Counters follow only the current bookkeeping date, but customer usage below is
			// updated for every subsidised transaction.
			if (trans.BookkeepingDate == BL.BookkeepingDate)
			{
				Increment(CounterType.SubsidyPassages, sign * trans.Subsidy.NumPassages);

				// Convert.ToBoolean returns false for a null field, so a transaction with no
				// supplement flag counts as net.
				if (!Convert.ToBoolean(trans.Subsidy.GetCustomField(CollectivitePlugin.FieldIsSupplement)))
					Increment(CounterType.NetSubsidyPassages, sign * trans.Subsidy.NumPassages);

				Refresh(true);
			}

			// Update local card counters - valid only in the local context
			cp.UpdateTillCustomerUsageValues(trans);
		}

		/// <summary>
		/// Reads one saved transaction file and adds its passages to the local totals.
		/// </summary>
		private void ProcessTransaction(string file)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, the document cannot load external DTDs or entities.
			doc.XmlResolver = null;
			doc.Load(file);

			XmlNode rootNode = doc.DocumentElement;
			if (rootNode == null)
				return;

			XmlNode transNode = rootNode.SelectSingleNode("transactions");
			if (transNode == null)
			{
				Trace.Trc("Collectivité France Plugin - File {0} does not " +
					"contain the <transactions> tag", file);
				return;
			}

			// SKIP VOIDED TRANSACTIONS
			//
			// Transactions which have been deleted through "Void" button
			// should not be taken into account for customer counters (and NOT for
			// subsidy passages counters)
			if (transNode.SelectSingleNode("delete_operator_id") != null)
				return;

			XmlNode subsidyNode = rootNode.SelectSingleNode("trans_subsidies");
			if (subsidyNode == null)
				return;

			// A subsidy node without num_subsidies throws here; ReloadCounters logs the error and
			// skips the file.
			int numPassages = Convert.ToInt32(subsidyNode.SelectSingleNode("num_subsidies").InnerText);
			Increment(CounterType.SubsidyPassages, numPassages);

			// Only an explicit 0 adds to the net counter. With no is_supplement tag the value
			// stays -1, so the passages count only toward the total. This differs from the live
			// path, where a missing flag counts as net.
			int isSupplement = -1;
			if (subsidyNode.SelectSingleNode("is_supplement") != null)
			{
				isSupplement = Convert.ToInt32(subsidyNode.SelectSingleNode("is_supplement").InnerText);
			}

			if (isSupplement == 0)
				Increment(CounterType.NetSubsidyPassages, numPassages);
		}

		/// <summary>
		/// Builds the message sent to other tills. A request message has the root
		/// cf-till-counters-request and only the shop, till and date; a refresh message has the
		/// root cf-till-counters and one counter element for each local type, with its name and
		/// value.
		/// </summary>
		public string ToXML(bool request)
		{
			XmlStringWriter writer = new XmlStringWriter();
			string tagName = "cf-till-counters";
			if (request)
			{
				tagName += "-request";
			}
			writer.WriteStartElement(tagName);

			writer.WriteElement("shop-code", BL.DB.Shop.Code);
			writer.WriteElement("till-code", BL.DB.Till.Code);
			writer.WriteElement("bookkeeping-date", BL.BookkeepingDate);
			if (!request)
			{
				lock (localCounters)
				{
					foreach (CounterType type in localCounters.Keys)
					{
						writer.WriteStartElement("counter");
						writer.WriteElement("type", Enum.GetName(typeof(CounterType), type));
						writer.WriteElement("value", localCounters[type]);
						writer.WriteEndElement();
					}
				}
			}
			writer.WriteEndElement();

			return writer.ToString();
		}

		/// <summary>
		/// Returns an empty string for any type without a case.
		/// </summary>
		public static string CounterTypeToString(CounterType type)
		{
			string result = "";

			switch (type)
			{
				case CounterType.SubsidyPassages:
					result = Trl.T("Subsidy passages");
					break;
				case CounterType.NetSubsidyPassages:
					result = Trl.T("Net Subsidy passages");
					break;
			}
			return result;
		}

		/// <summary>
		/// Adds this till's value to every remote till's value for the type. Convert.ToInt32 rounds
		/// halves to even, so 2.5 shows as 2, and it throws OverflowException beyond the int range.
		/// </summary>
		public string GetCounter(CounterType type)
		{
			decimal value = 0;

			lock (localCounters)
			{
				if (localCounters.ContainsKey(type))
				{
					value = localCounters[type];
				}
			}

			lock (remoteCounters)
			{
				foreach (int id in remoteCounters.Keys)
				{
					if (remoteCounters[id].ContainsKey(type))
					{
						value += remoteCounters[id][type];
					}
				}
			}
			return Convert.ToInt32(value).ToString();
		}

		/// <summary>
		/// Collecte la liste des compteurs dont l'utilisateur souhaite suivre l'évolution
		/// </summary>
		private void FindEnabledCounters()
		{
			lock (enabledTypes)
			{
				enabledTypes.Clear();
				enabledTypes.Add(CounterType.SubsidyPassages);
				enabledTypes.Add(CounterType.NetSubsidyPassages);
			}
		}

		/// <summary>
		/// Stores one other till's reported totals. The root must contain shop-code, till-code and
		/// bookkeeping-date, or reading InnerText throws. Messages from another shop, or with a
		/// different bookkeeping date, are dropped.
		/// </summary>
		public void UpdateRemoteCounters(XmlDocument doc)
		{
			if (doc == null)
				return;

			XmlNode rootNode = doc.DocumentElement;
			if (rootNode == null)
				return;

			if (rootNode.SelectSingleNode("shop-code").InnerText != BL.DB.ShopCode.ToString())
			{
				return;
			}

			int tillCode = Convert.ToInt32(rootNode.SelectSingleNode("till-code").InnerText);
			
			// The date must be in yyyyMMdd form, or XmlConvert throws a FormatException.
			DateTime bookkeepingDate = XmlConvert.ToDateTime(rootNode.SelectSingleNode("bookkeeping-date").InnerText,  "yyyyMMdd");
			if (bookkeepingDate != BL.BookkeepingDate)
			{
				Trace.Trc("Ignoring counters from till {0} because received bookkeeping date " +
					"({1}) is different from the current one ({2}).",
					tillCode, bookkeepingDate.ToString("d"), BL.BookkeepingDate.ToString("d"));
				return;
			}

			Dictionary<CounterType, decimal> counters = new Dictionary<CounterType, decimal>();
			XmlNodeList counterNodes = rootNode.SelectNodes("counter");
			if (counterNodes != null)
			{
				foreach (XmlNode counterNode in counterNodes)
				{
					// Enum.Parse throws on an unknown type name, and Add throws if a type appears
					// twice.
					CounterType type = (CounterType)Enum.Parse(typeof(CounterType), counterNode.SelectSingleNode("type").InnerText);
					decimal value = XmlConvert.ToDecimal(counterNode.SelectSingleNode("value").InnerText);
					counters.Add(type, value);
				}
			}

			// The till's whole set is replaced, so a type missing from the new message drops out
			// of that till's total.
			lock (remoteCounters)
			{
				if (!remoteCounters.ContainsKey(tillCode))
				{
					remoteCounters.Add(tillCode, counters);
				}
				else
				{
					// Replaces previous counters
					remoteCounters[tillCode] = counters;
				}
			}

			// We should call things to parent
			Refresh(false);
		}
	}
}
