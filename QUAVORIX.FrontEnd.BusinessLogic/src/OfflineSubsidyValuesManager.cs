/*
 * Keeps in-memory counts of subsidy passages and amounts per bookkeeping day, subsidy, card and
 * transaction time, and reports how much of a subsidy a card has used within a date range and
 * time-of-day window. Counts enter through AddSubsidy, either from live transactions via
 * AddTransaction or by replaying transaction XML files from disk in AddAllTillTransactions.
 * GetNumPassagesInTimeSlot sums the local counts, then asks each active peer queue for its counts
 * over a synchronous XML message. Peers answer through ProcessGetSubsidiesRequest, which runs the
 * same local summation. Every read and write of the store happens under one static lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Messaging;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic {
	class OfflineSubsidyValuesManager {
		/// <summary>
		/// Static, so every instance of the manager waits on the same lock even though each owns
		/// its own store.
		/// </summary>
		private readonly static object SyncDailySubsidies = new object();
		#region Storage classes

		/// <summary>
		/// Running totals for one card's transactions at one timestamp; signed additions can lower
		/// them, even below zero.
		/// </summary>
		class SubsidyCounter {
			internal int NumPassages = 0;
			internal decimal AmountSpent = 0;
		}
		/// <summary>
		/// Nesting from outer to inner is bookkeeping date, subsidy ID, card number, transaction
		/// timestamp, counter. Sorted keys let GetNumPassagesLocal walk the days in ascending order
		/// and stop early.
		/// </summary>
		class SubsidyTransactionCountersList : SortedDictionary<DateTime, SubsidyCounter> { }
		class SubsidyCardsList : SortedDictionary<string, SubsidyTransactionCountersList> { }
		class SubsidiesList : SortedDictionary<int, SubsidyCardsList> { }
		class DaySubsidies : SortedDictionary<DateTime, SubsidiesList> { }

		#endregion

		private readonly BLogic BL;
		/// <summary>
		/// Keyed by date-only values, since GetSubsidies strips the time before inserting.
		/// </summary>
		private readonly DaySubsidies dailySubsidies;

		/// <summary>
		/// Invariant-culture timestamp format shared by the XML files read from disk and the peer
		/// messages; date-only values are written with a zero time part.
		/// </summary>
		protected const string fmtDateTime = "yyyyMMddTHHmmss";

		[Obsolete("Start datetime node name used in P2P message for subsidy passages and amounts; instead of this, you should use tagStartDate, tagStartTimeSeconds, tagEndTimeSeconds")]
		protected const string tagStartDateTime = "start-datetime";
		/// <summary>
		/// Dates travel as date-only timestamps and the time-of-day window as seconds after
		/// midnight; a missing end time is read as 0, meaning no upper bound.
		/// </summary>
		protected const string tagStartDate = "start-date";
		protected const string tagEndDate = "end-date";
		protected const string tagStartTimeSeconds = "start-time-seconds";
		protected const string tagEndTimeSeconds = "end-time-seconds";

		internal OfflineSubsidyValuesManager(BLogic bl) {
			this.BL = bl;
			dailySubsidies = new DaySubsidies();
		}

		/// <summary>
		/// removes all elements from the DaySubsidies object. Subsidies get effective again after
		/// being successfully added to an order etc!
		/// </summary>
		public void ClearSubsidies() {
			lock(SyncDailySubsidies) {
				dailySubsidies.Clear();
			}
		}
		/// <summary>
		/// removes all elements from the DaySubsidies object for a given bookkeeping day. 
		/// Subsidies get effective again after
		/// being successfully added to an order etc!
		/// </summary>
		public void ClearSubsidies(DateTime bookkeepingDate) {
			// Empties that day's subsidy list but keeps the day key. The date must match a stored
			// key exactly, and stored keys carry no time part.
			lock(SyncDailySubsidies) {
				if(dailySubsidies.ContainsKey(bookkeepingDate)) {
					dailySubsidies[bookkeepingDate].Clear();
				}
			}
		}
		/// <summary>
		/// Creates the day entry on first use, so this never returns null; callers must already
		/// hold SyncDailySubsidies.
		/// </summary>
		private SubsidiesList GetSubsidies(DateTime bookkeepingDate) {
			bookkeepingDate = bookkeepingDate.Date;
			if(!dailySubsidies.ContainsKey(bookkeepingDate)) {
				dailySubsidies[bookkeepingDate] = new SubsidiesList();
			}
			return dailySubsidies[bookkeepingDate];
		}

		[Obsolete("Please use the overloaded version with bookkeeping date")]
		public void AddSubsidy(string cardNum, int subsidyID, DateTime transDatetime, int numPassages, decimal amountSpent) {
			AddSubsidy(cardNum, subsidyID, transDatetime.Date, transDatetime, numPassages, amountSpent);
		}

		/// <summary>
		/// Walks down the nesting, creating any missing level, then adds onto the counter for that
		/// exact timestamp. A repeated card, subsidy and timestamp merges into one counter, and
		/// negative values subtract.
		/// </summary>
		public void AddSubsidy(string cardNum, int subsidyID, DateTime bookkeepingDate, DateTime transDatetime, int numPassages, decimal amountSpent) {
			lock(SyncDailySubsidies) {
				SubsidiesList day = GetSubsidies(bookkeepingDate);
				if(!day.TryGetValue(subsidyID, out var card)) {
					card = new SubsidyCardsList();
					day.Add(subsidyID, card);
				}
				if(!card.TryGetValue(cardNum, out var transaction)) {
					transaction = new SubsidyTransactionCountersList();
					card.Add(cardNum, transaction);
				}
				if(!transaction.TryGetValue(transDatetime, out var val)) {
					val = new SubsidyCounter();
					transaction.Add(transDatetime, val);
				}
				val.NumPassages += numPassages;
				val.AmountSpent += amountSpent;
			}
		}

		/// <summary>
		/// Records a live transaction's subsidy use scaled by sign: with sign -1, a subsidy of 2
		/// passages and 3.50 adds -2 and -3.50. Transactions without a customer, without a subsidy,
		/// or marked as training are ignored.
		/// </summary>
		internal void AddTransaction(Transaction transaction, int sign) {
			var c = transaction.Customer;
			if(c == null)
				return;
			var s = c.Subsidy;
			if(s == null)
				return;
			if(transaction.Training)
				return;
			AddSubsidy(c.Data.CardNum, s.GetData(this.BL).ID, transaction.BookkeepingDate,
				transaction.GetTransDate(this.BL), s.NumPassages * sign, s.Amount * sign);
		}

		/// <summary>
		/// Sums one subsidy and card over the days from startDate's date onward. It stops at the
		/// first day whose date plus startDate's time of day passes endDate. With date-only start
		/// and end, the end day is included; with a start at 06:00 and a date-only end, it is not.
		/// </summary>
		private void GetNumPassagesLocal(int subsidyID, string cardNum, DateTime startDate, DateTime endDate, double startTimeSeconds, double endTimeSeconds, out int passages, out decimal amountSpent) {
			lock(SyncDailySubsidies) {
				passages = 0;
				amountSpent = 0;
				foreach(KeyValuePair<DateTime, SubsidiesList> day in dailySubsidies) {
					if(day.Key < startDate.Date)
						continue;
					if(day.Key + startDate.TimeOfDay > endDate)
						break;
					if(day.Value.TryGetValue(subsidyID, out var card))
						if(card.TryGetValue(cardNum, out var transactions))
							foreach(DateTime transactionDateTime in transactions.Keys) {
								// Normal window: a transaction counts when its time of day lies
								// within start and end inclusive, and an end of 0 means no upper
								// bound. For 3600 to 7200, only 01:00 to 02:00 counts; 0 to 0
								// keeps everything.
								if(startTimeSeconds <= endTimeSeconds)
									if(startTimeSeconds <= transactionDateTime.TimeOfDay.TotalSeconds &&
										(endTimeSeconds == 0 || transactionDateTime.TimeOfDay.TotalSeconds <= endTimeSeconds)) {
										// use on same Day:
									} else {
										continue;
									}
								// Window across midnight: a transaction counts when it is at or
								// after start, or at or before end. For 79200 to 21600, 23:00 and
								// 03:00 count but 12:00 is skipped. Only one of the two tests
								// applies per call.
								if(startTimeSeconds > endTimeSeconds)
									if(startTimeSeconds <= transactionDateTime.TimeOfDay.TotalSeconds ||
										endTimeSeconds == 0 || transactionDateTime.TimeOfDay.TotalSeconds <= endTimeSeconds) {
										// valid counting
									} else {
										continue;
									}
								passages += transactions[transactionDateTime].NumPassages;
								amountSpent += transactions[transactionDateTime].AmountSpent;
							};
				}
			}
		}

		internal void AddAllTillTransactions(object background) {
			// Add all transactions from local disk (incerasing num subsidies should not take too long anyway)
			// added transactions still on local disk later are ignore in P2P communication, so they should stay
			Trace.Trc("Recalculation of subsidy passages from local transactions started");
			int numTransactions = 0;
			// Stays at MaxValue when the period columns are missing or no matching subsidy exists,
			// and then no folder is read.
			DateTime oldestBkDateToBeRead = DateTime.MaxValue;
			if(BL.DB.FieldExists("subsidies", "scaling_period") && BL.DB.FieldExists("subsidies", "check_period") && BL.DB.FieldExists("subsidies", "season_start_day")) {
				// Reads each distinct scaling and check period, with its season bounds, for the
				// two counted subsidy types, and keeps the earliest period start relative to the
				// current bookkeeping date.
				foreach(DataRow dr in BL.DB.ExecuteDataTable($"SELECT DISTINCT scaling_period, season_start_day, season_end_day FROM subsidies WHERE subsidy_type IN ({(int)DbSubsidy.Types.ReducedPriceSubsidy},{(int)DbSubsidy.Types.FreeBeverage})" +
					$" UNION SELECT DISTINCT check_period, season_start_day, season_end_day FROM subsidies WHERE subsidy_type IN ({(int)DbSubsidy.Types.ReducedPriceSubsidy},{(int)DbSubsidy.Types.FreeBeverage})").Rows) {
					DateTime periodStart = DbSubsidy.ScalingPeriodStart(BL.BookkeepingDate, (DbSubsidy.ScalingPeriod)SafeConvert.ToInt32(dr[0]), SafeConvert.ToInt32(dr[1]), SafeConvert.ToInt32(dr[2]));
					if(periodStart < oldestBkDateToBeRead) {
						oldestBkDateToBeRead = periodStart;
					}
				}
			}
			// One folder per day, from the day after the current bookkeeping date back to the
			// oldest period start. If that start is 6 days back, the length is 8 and i runs from
			// +1 day to -6 days. The cast truncates any partial day.
			string[] bkDirs = new string[oldestBkDateToBeRead == DateTime.MaxValue ? 0 : Math.Max((int)(BL.BookkeepingDate - oldestBkDateToBeRead).TotalDays + 2, 0)];
			for(int i = 0; i < bkDirs.Length; i++) {
				bkDirs[i] = BL.DB.DbTransactionsBaseDir + BL.BookkeepingDate.AddDays(1 - i).ToString("yyyy-MM-dd");
			}
			foreach(string bkDir in bkDirs) {
				if(Directory.Exists(bkDir)) {
					// Every matching file is counted, including ones later skipped or failing to
					// parse.
					foreach(string fileName in Directory.GetFiles(bkDir, "*Trn*#*.xml")) {
						numTransactions++;
						try {
							DateTime bookkeepingDate = BL.DB.GetBookkeepingDateFromTransactionFile(fileName, true);
							// The folder name only picks candidates; the bookkeeping date inside
							// the file decides. With 8 folders the cutoff is 6 days back, the
							// oldest period start.
							if(bookkeepingDate < BL.BookkeepingDate.AddDays(2 - bkDirs.Length))
								continue;
							XmlDocument doc = new XmlDocument();
							using(StreamReader sr = new StreamReader(fileName)) {
								doc.Load(sr);
							}

							XmlNode transElement = doc.DocumentElement;
							if(transElement == null)
								continue;
							XmlNode transactionsElement = transElement.SelectSingleNode("transactions");
							if(transactionsElement == null)
								continue;
							if(transactionsElement.SelectSingleNode("delete_operator_id") != null) //Transaction deleted
								continue;
							XmlNode transSubsidies = transElement.SelectSingleNode("trans_subsidies");
							if(transSubsidies == null)
								continue;
							// A missing card, subsidy or timestamp node throws here. The catch
							// logs it and moves to the next file, so one bad file does not stop
							// the replay.
							string cardNum = transactionsElement.SelectSingleNode("card_num").InnerText;
							int subsidyID = Convert.ToInt32(transSubsidies.SelectSingleNode("subsidy_id").InnerText);
							int numPassages = Convert.ToInt32(transSubsidies.SelectSingleNode("num_subsidies").InnerText);
							decimal amountSpent = XmlConvert.ToDecimal(transSubsidies.SelectSingleNode("subsidy_amount").InnerText);
							DateTime tranDatetime = DateTime.ParseExact(transactionsElement.SelectSingleNode("trans_date").InnerText, fmtDateTime, System.Globalization.CultureInfo.InvariantCulture);
							AddSubsidy(cardNum, subsidyID, bookkeepingDate, tranDatetime, numPassages, amountSpent);
						} catch(Exception ex) {
							Trace.LogException(ex);
						}
					}
				}
			}
			Trace.Trc("Recalculation of subsidy passages from local transactions terminated, {0} transactions processed", numTransactions);
		}

		/// <summary>
		/// Combines the local counts with each reachable peer's counts. A peer that fails or gives
		/// no answer adds nothing.
		/// </summary>
		internal void GetNumPassagesInTimeSlot(int subsidyID, string cardNum, DateTime startDate, DateTime endDate,
			int startTimeSeconds, int endTimeSeconds, out int passages, out decimal amountSpent) {
			// First retreives the number of passages from local database. 
			GetNumPassagesLocal(subsidyID, cardNum, startDate, endDate, startTimeSeconds, endTimeSeconds, out passages, out amountSpent);
			Trace.Trc($"Subsidy usage from local database: {passages} passages, {amountSpent} used; checking through P2P network...");
			// Then sends the question to every networked machine to see if they know some transactions taken into account locally
			// as it might have failed to reach us at that time.
			// In case of network failure, we may be underestimating the number of used passages.
			// Anyway, people without network are supposed to work sequentially.
			if(BL.MSP is null || BL.MSP.ActiveQueues is null)
				return;
			foreach(MessageQueueManager m in BL.MSP.ActiveQueues) {
				XmlStringWriter w = new XmlStringWriter();
				w.WriteStartElement("get-subsidy-passages");
				w.WriteElement("card-num", cardNum);
				w.WriteElement("subsidy-id", subsidyID);
				// Only the dates are sent; the time window travels separately in seconds. The end
				// time is left out when it is not positive, so the peer reads it as 0, with no
				// upper bound.
				w.WriteElement(tagStartDate, startDate.Date.ToString(fmtDateTime, System.Globalization.CultureInfo.InvariantCulture));
				w.WriteElement(tagEndDate, endDate.Date.ToString(fmtDateTime, System.Globalization.CultureInfo.InvariantCulture));
				w.WriteElement(tagStartTimeSeconds, startTimeSeconds);
				if(endTimeSeconds > 0)
					w.WriteElement(tagEndTimeSeconds, endTimeSeconds);
				w.WriteEndElement();
				try {
					string answer;
					// Blocks on each peer in turn with a timeout argument of 10000, so the total
					// wait grows with the number of queues.
					BL.MSP.SendCustomSynchronousMessage(w.ToString(), m.DestinationIpAddress, 10000, out answer);
					if(string.IsNullOrEmpty(answer))
						continue; // Only if network problem; so let's continue with other peers
					XmlDocument d = new XmlDocument();
					d.LoadXml(answer);
					if(d.DocumentElement is null)
						continue;
					// A missing answer node throws into the catch, which logs it and moves on to
					// the next peer.
					passages += Convert.ToInt32(d.DocumentElement.SelectSingleNode("num-passages").InnerText);
					amountSpent += XmlConvert.ToDecimal(d.DocumentElement.SelectSingleNode("amount-spent").InnerText);
				} catch(Exception ex) {
					Trace.LogException(ex, "Error while requesting card subsidy values to " + m.DestinationIpAddress, false);
				}
			}
		}

		/// <summary>
		/// Answers from this machine's store only, so a request is never passed on to other peers.
		/// Missing card-num or subsidy-id nodes throw to the caller.
		/// </summary>
		internal void ProcessGetSubsidiesRequest(XmlDocument request, out string answer) {
			string cardNum = request.DocumentElement.SelectSingleNode("card-num").InnerText;
			int subsidyID = Convert.ToInt32(request.DocumentElement.SelectSingleNode("subsidy-id").InnerText);
			XmlNode tagStart = request.DocumentElement.SelectSingleNode(tagStartDate);
			// Falls back to the legacy start-datetime tag, and then to the current bookkeeping
			// date, and takes that value's time of day as the window start.
			if(!GetDate(tagStartDate, tagStartTimeSeconds, out DateTime startDate, out double startTimeSeconds)) {
				tagStart = request.DocumentElement.SelectSingleNode(tagStartDateTime);
				startDate = tagStart != null ? DateTime.ParseExact(tagStart.InnerText, fmtDateTime, System.Globalization.CultureInfo.InvariantCulture) : BL.BookkeepingDate;
				startTimeSeconds = startDate.TimeOfDay.TotalSeconds;
			}

			// Without an end date, the period end is derived from the subsidy record and the start
			// date, and the end time stays 0, meaning no upper bound.
			if(!GetDate(tagEndDate, tagEndTimeSeconds, out DateTime endDate, out double endTimeSeconds)) {
				bool reduceSubsidy = true;
				endDate = DbSubsidy.PeriodEndFallback(BL.DB.GetSubsidyByID(subsidyID, ref reduceSubsidy), startDate);
			}
			GetNumPassagesLocal(subsidyID, cardNum, startDate, endDate, startTimeSeconds, endTimeSeconds, out int passages, out decimal amountSpent);
			XmlStringWriter w = new XmlStringWriter();
			w.WriteStartElement("subsidy-passages-answer");
			w.WriteElement("card-num", cardNum);
			w.WriteElement("subsidy-id", subsidyID);
			w.WriteElement("num-passages", passages);
			w.WriteElement("amount-spent", amountSpent);
			w.WriteEndElement();
			answer = w.ToString();

			// Returns false and resets both outputs when the date tag is missing or unparsable, or
			// when a present time tag is not a number. A missing time tag gives 0, and the date is
			// cut to midnight.
			bool GetDate(string tagDate, string tagTimeAsSecondsAfterMidnight, out DateTime date, out double timeAsSecondsAfterMidnight) {
				bool success = false;
				try {
					date = DateTime.ParseExact(request.DocumentElement.SelectSingleNode(tagDate).InnerText, fmtDateTime, System.Globalization.CultureInfo.InvariantCulture).Date;
					timeAsSecondsAfterMidnight = Convert.ToDouble(request.DocumentElement.SelectSingleNode(tagTimeAsSecondsAfterMidnight)?.InnerText ?? "0");
					success = true;
				} catch {
					date = DateTime.MinValue.Date;
					timeAsSecondsAfterMidnight = 0;
				}
				return success;
			}
		}
	}
}
