/*
 * Models one row of the closings table: a shift owned by an operator, till or shop, with opening
 * and closing dates, fiscal counters and in-memory drawer counts, plus logic to reconcile lists of
 * shifts. GetMergedShiftList runs a candidate against each stored shift through MergeShifts, which
 * classifies each pair as identical, disjoint, nested or overlapping and then lets
 * MergeDrawerCounts keep the best counts. DefragmentShiftList groups mergeable shifts by shop and
 * operator, sorts them by opening and folds those within one counting period through MergeShifts.
 * Open is derived from ClosingDate and IsFakeClosingDate. Merging rewrites the given shift objects
 * in place.
 */
using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.XMLs;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Equality covers only opening date, shop, till, operator, level and training, so two copies
    /// of one shift with different IDs or closing dates compare equal. MergeShifts relies on that
    /// to spot the same shift arriving from two sources. The conversion mapping pairs MayBeOutdated
    /// with IsFakeClosingDate, which is the field that property returns.
    /// </summary>
    [Serializable]
    [DbTable("closings")]
    [FieldNameConversionMapping("MayBeOutdated", "IsFakeClosingDate")]
    [SerializationMap("DbShift-d973457e-389c-4c1e-ad95-57ddbe734aef")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShift")]
    public class DbShift : LocalDBClassBase, IComparable
    {
        /// <summary>
        /// Several members share the numeric value of Primary or Secondary, so they compare equal
        /// to them. Enum.ToString on such a value may print any of the names that share it, and
        /// that name shows up in ToString output.
        /// </summary>
        [SerializationMap("DbShift+ShiftLevel-1cadcf75-1681-40be-8c2a-e70baa378c38")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShift+ShiftLevel")]
        public enum ShiftLevel
        {
            Primary = 1,
            Secondary = 2, //useful for closing data read by std event reports
            Close = 4,
            Final = 5,
            Operator = 6,
            Reopening = 8,
            SHIFT = 9,
            Total = 10,
            PrimaryShift = Primary,
            Primaria = Primary,
            PrimaryClosing = Primary,
            SecondaryShift = Secondary,
            Secondaria = Secondary,
            SecondaryClosing = Secondary,
            Personal = Primary,
            Cashpoint = Secondary
        }

        /// <summary>
        /// Members without an explicit value continue from EndOfDay, so ByTill is 1, ByTillOperator
        /// 2, ByOperator 3 and ByTill24Hours 4; no member has 10. Operator and OC alias ByOperator,
        /// the only type IsMergeable accepts and the type that gets its own rules in MergeShifts
        /// and Open.
        /// </summary>
        [SerializationMap("DbShift+ClosingType-a41eb8e2-1802-4027-a157-c6d38114fd0d")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShift+ClosingType")]
        public enum ClosingType
        {
            EndOfDay = 0,
            ByTill,
            ByTillOperator,
            ByOperator,
            ByTill24Hours,
            Dependent = 5,
            ForceOperatorShiftClose = 6,
            ForceTillShiftClose = 7,
            GlobalManager = 8,
            None = 9,
            OperatorShiftClose = 11,
            StandardOperatorShop = 12,
            StandardOperatorTill = 13,
            StandardShop = 14,
            StandardTill = 15,
            Temp = 16,
            TillShiftClose = 17,
            secondaryClosing = 18,
            Daily = EndOfDay,
            Till = ByTill,
            Operator = ByOperator,
            Both = ByTillOperator,
            OC = ByOperator
        };

        /// <summary>
        /// Outcome of comparing a stored shift with a candidate. NotMerged keeps both, Original
        /// keeps the stored one and drops the candidate, and Other keeps the candidate instead.
        /// Merged keeps a shift that received data from the other. IgnoredP2P rejects a remote
        /// candidate, so GetMergedShiftList abandons the whole merge.
        /// </summary>
        [SerializationMap("DbShift+MergeShiftResult-952f356f-d298-4a36-b415-240969dfde63")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShift+MergeShiftResult")]
        public enum MergeShiftResult
        {
            NotMerged,
            Original,
            Other,
            Merged,
            IgnoredP2P
        };

        public const int ClosedShiftsMaxDays = 7;

        [DbField("id")]
        public int ID;

        [DbField("closing_level")]
        public ShiftLevel Level;

        [DbField("closing_type")]
        public ClosingType Type;

        [DbField("opening_date")]
        public DateTime OpeningDate;

        [DbField("bookkeeping_date", Nullable = true)]
        public DateTime BookkeepingDate;

        /// <summary>
        /// DateTime.MinValue here is the open marker: the Open setter writes it, and the Open
        /// getter and the merge rules test for it. A non-minimum value may still be provisional
        /// when IsFakeClosingDate is set.
        /// </summary>
        [DbField("closing_date", Nullable = true)]
        public DateTime ClosingDate;

        [DbField("forced_close")]
        public Boolean ForcedClose;

        /// <summary>
        /// Zero stands for no operator, as the NullValue says. ToString omits zero IDs, while
        /// Equals and the grouping in DefragmentShiftList compare them as ordinary values.
        /// </summary>
        [DbField("operator_id", Nullable = true, NullValue = 0)]
        public int OperatorID;

        [DbField("till_id", Nullable = true, NullValue = 0)]
        public int TillID;

        [DbField("shop_id", Nullable = true, NullValue = 0)]
        public int ShopID;

        [DbField("drawer_used", Nullable = false, NullValue = -1)]
        public int DrawerUsed;

        /// <summary>
        /// Drawer counts carry no DbField attribute, so they live only on the object. Each count
        /// travels with its items list, and GetBestDrawerCount replaces the pair at once.
        /// </summary>
        public DbDrawerCount InitialDrawerCount = null;
        public DbDrawerCount FinalDrawerCount = null;
        public ArrayList InitialDrawerCountItems = null;
        public ArrayList FinalDrawerCountItems = null;

        [DbField("closing_num", Nullable = true, NullValue = 0)]
        public int ClosingNum;

        [DbField("fiscal_printer_serial_num")]
        public string FiscalPrinterSerialNum;

        /// <summary>
        /// Fiscal values default to -1, the same as their NullValue. CopyShiftClosingData moves all
        /// of them together, and only when the source has a fiscal printer serial number.
        /// </summary>
        [DbField("fiscal_closing_num", Nullable = true, NullValue = -1)]
        public int FiscalClosingNum = -1;

        [DbField("fiscal_bills_printed", Nullable = true, NullValue = -1)]
        public int FiscalBillsPrinted = -1;

        [DbField("fiscal_turnover_amount", Nullable = true, NullValue = -1)]
        public Decimal FiscalTurnoverAmount = -1;

        [DbField("fiscal_refunds_amount", Nullable = true, NullValue = -1)]
        public Decimal FiscalRefundsAmount = -1;

        [DbField("fiscal_discounts_amount", Nullable = true, NullValue = -1)]
        public Decimal FiscalDiscountsAmount = -1;

        [DbField("fiscal_collected_amount", Nullable = true, NullValue = -1)]
        public Decimal FiscalCollectedAmount = -1;

        [DbField("fiscal_non_collected_amount", Nullable = true, NullValue = -1)]
        public Decimal FiscalNonCollectedAmount = -1;

        [DbField("fiscal_return_transnum", Nullable = true, NullValue = -1)]
        public int FiscalReturnTransactions = -1;

        [DbField("fiscal_return_amount", Nullable = true, NullValue = -1)]
        public Decimal FiscalReturnTransactionsAmount = -1;

        [DbField("fiscal_journal_lines_avail", Nullable = true, NullValue = -1)]
        public int FiscalJournalLinesAvaliable = -1;

        [DbField("fiscal_journal_closings_avail", Nullable = true, NullValue = -1)]
        public int FiscalJournalClosingsAvailable = -1;

        /// <summary>
        /// The grand totals stay null when unknown, and CopyShiftClosingData does not carry them
        /// over.
        /// </summary>
        [DbField("grand_num_transactions")]
        public Nullable<int> GrandNumTransactions;

        [DbField("grand_turnover_amount")]
        public Nullable<Decimal> GrandTurnoverAmount;

        [DbField("grand_refunds_amount")]
        public Nullable<Decimal> GrandRefundsAmount;

        //P2P data on whether this shift was modified by the local terminal and therefore this shift should have the primary flags
        public Boolean ModifiedOffline = false;

        public Boolean MemoryOnly = false; //do not save to db under normal conditions, will be saved at closing
        public Boolean Training = false;

        public ArrayList ExtraShiftRecords = new ArrayList();
        public StringCollection ExtraShiftTables = new StringCollection();

        /// <summary>
        /// Open is derived from ClosingDate. The setter only accepts true, which clears the date,
        /// and it throws on false, so callers must give a real closing date instead. The getter
        /// also treats a ByOperator shift with a fake closing date as open. For example, a
        /// ByOperator shift closed at 18:00 with IsFakeClosingDate set reads as open, while the
        /// same data on a ByTill shift reads as closed.
        /// </summary>
        public Boolean Open //this property is kept for backwards compatibility
        {
            set
            {
                if (value)
                    ClosingDate = DateTime.MinValue;
                else
                    throw new ApplicationException("Please set ClosingDate, instead!");
            }
            get
            {
                return ((ClosingDate == DateTime.MinValue) || (Type == ClosingType.ByOperator && IsFakeClosingDate));
            }
        }

        /// <summary>
        /// Starts both item lists empty so GetDrawerCountData can copy them straight away; the
        /// drawer counts themselves stay null until set.
        /// </summary>
        public DbShift()
        {
			InitialDrawerCountItems = new ArrayList();
			FinalDrawerCountItems = new ArrayList();
        }

        /// <summary>
        /// Returns working copies for editing: a new DbDrawerCount built from the stored initial or
        /// final count, and a new ArrayList holding the stored items. Adding or removing entries
        /// therefore does not touch the shift's list, although the item objects are shared. When no
        /// count is stored yet, the new count is marked initial or final and stamped with
        /// systemTime.
        /// </summary>
        public void GetDrawerCountData(Boolean IsInitialDrawerCount, DateTime systemTime, out DbDrawerCount drawerCount, out ArrayList drawerCountItems)
        {
            DbDrawerCount srcDrawerCount = IsInitialDrawerCount ? InitialDrawerCount : FinalDrawerCount;
            drawerCount = new DbDrawerCount(srcDrawerCount);
            if (srcDrawerCount == null)
            {
                drawerCount.IsInitDrawerCount = IsInitialDrawerCount;
                drawerCount.TimeStamp = systemTime;
            }
            drawerCountItems = new ArrayList(IsInitialDrawerCount ? InitialDrawerCountItems : FinalDrawerCountItems);
        }

        /// <summary>
        /// Stores the given count and list by reference, without copying, so later changes the
        /// caller makes to them show through this shift. It is the counterpart that writes back
        /// what GetDrawerCountData handed out.
        /// </summary>
        public void SetDrawerCountData(Boolean IsInitialDrawerCount, DbDrawerCount drawerCount, ArrayList drawerCountItems)
        {
            if (IsInitialDrawerCount)
            {
                InitialDrawerCount = drawerCount;
                InitialDrawerCountItems = drawerCountItems;
            }
            else
            {
                FinalDrawerCount = drawerCount;
                FinalDrawerCountItems = drawerCountItems;
            }
        }

        /// <summary>
        /// ID, Type and ClosingDate take no part, so a closed record and an open record of the same
        /// shift match. MergeShifts treats such a match as the same shift and then picks one by
        /// closing date.
        /// </summary>
        public override Boolean Equals(object o)
        {
            DbShift otherShift = o as DbShift;
            if (otherShift == null)
                return false;
            
            return (
                OpeningDate == otherShift.OpeningDate &&
                ShopID == otherShift.ShopID &&
                TillID == otherShift.TillID &&
                OperatorID == otherShift.OperatorID &&
                Level == otherShift.Level &&
                Training == otherShift.Training
                );
        }

        /// <summary>
        /// Uses only fields that Equals also compares, so equal shifts get equal hashes. For
        /// example, TillID 0, OperatorID 12 and Level Primary give 0 + 12 + 1 = 13.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = TillID + OperatorID + (int)Level;
            hash = Math.Min(Int32.MaxValue, hash);
            return hash;
        }

        public override String ToString()
        {
            string RetVal = (Training ? "Training " : "") + this.Level.ToString() + " shift [";
            if (this.OpeningDate != DateTime.MinValue)
                RetVal += "Open='" + SerializationHelper.DateToString(this.OpeningDate) + "' ";
            // A ByOperator shift with a fake date reads as open, so its date is printed as Fake
            // close. Other types with the flag set print as Close.
            if (this.Open == false)
                RetVal += "Close='" + SerializationHelper.DateToString(this.ClosingDate) + "' ";
            else if (this.IsFakeClosingDate)
                RetVal += "Fake close='" + SerializationHelper.DateToString(this.ClosingDate) + "' ";
            if (this.OperatorID != 0)
                RetVal += "OpID=" + this.OperatorID.ToString() + " ";

            if (this.TillID != 0)
                RetVal += "TillID=" + this.TillID.ToString() + " ";

            if (this.ShopID != 0)
                RetVal += "ShopID=" + this.ShopID.ToString() + " ";

            RetVal += this.InitialDrawerCount != null ? "IDC=" + this.InitialDrawerCount.InitialCashAmount + " " : " ";
            RetVal += this.FinalDrawerCount != null ? "FDC=" + this.FinalDrawerCount.TotalAmountSold + " " : " ";

            if (this.ID != 0)
                RetVal += "ID=" + this.ID.ToString() + " ";
            // Every appended piece ends in a space, and the two drawer-count parts always add at
            // least one, so this only strips that trailing space before the closing bracket.
            return RetVal.Substring(0, RetVal.Length - 1) + "]";
        }

        /// <summary>
        /// Keeps the older signature by passing true for isEmptyDrawerCountDiscardable, so drawer
        /// counts whose counted amounts are all zero rank as dummies.
        /// </summary>
        [Obsolete("Please use overloaded versions of this method")]
        public static Boolean GetMergedShiftList(DbShift[] existingShifts, DbShift shiftToAdd, Boolean shiftToAddIsRemote,
            out List<DbShift> mergedShiftList, out DbShift mergedShift, out Boolean notifyShift)
        {
            return GetMergedShiftList(existingShifts, shiftToAdd, shiftToAddIsRemote, true, out mergedShiftList, out mergedShift, out notifyShift);
        }

        /// <summary>
        /// Builds the shift list that results from adding shiftToAdd to existingShifts. Each stored
        /// shift is compared with the current candidate through MergeShifts. Unless the stored
        /// shift is kept as a separate one, the winner of that pair becomes the candidate for the
        /// rest of the loop, so one incoming shift can absorb several stored ones. The final
        /// candidate is appended last. With no stored shifts, the result is just the candidate,
        /// notifyShift is false and true is returned. The method returns false, with both outputs
        /// null, when a remote candidate is rejected.
        /// </summary>
        public static Boolean GetMergedShiftList(DbShift[] existingShifts, DbShift shiftToAdd, Boolean shiftToAddIsRemote, Boolean isEmptyDrawerCountDiscardable,
            out List<DbShift> mergedShiftList, out DbShift mergedShift, out Boolean notifyShift)
        {
            mergedShiftList = new List<DbShift>();
            mergedShift = shiftToAdd;
            notifyShift = false;
            Boolean ignoreShiftP2P = false;

            // The loop stops early on IgnoredP2P; the Original case leaves through its own break
            // below.
            for (int i = 0; i < existingShifts.Length && !ignoreShiftP2P; i++)
            {
                DbShift.MergeShiftResult mergeResult = MergeShifts(existingShifts, existingShifts[i], ref shiftToAdd, shiftToAddIsRemote, isEmptyDrawerCountDiscardable, out mergedShift);
                switch (mergeResult)
                {
                    // The stored shift stays as its own entry. mergedShift is set back to the
                    // candidate because MergeShifts leaves it null here, and the assignment after
                    // the switch would otherwise null the candidate.
                    case (DbShift.MergeShiftResult.NotMerged):
                        mergedShiftList.Add(existingShifts[i]);
                        mergedShift = shiftToAdd;
                        break;
                    case (DbShift.MergeShiftResult.IgnoredP2P):
                        ignoreShiftP2P = true;
                        notifyShift = false;
                        break;
                    // The candidate replaced the stored shift, which is dropped from the list. A
                    // local candidate sets notifyShift; a remote one leaves it as it was.
                    case (DbShift.MergeShiftResult.Other):
                        notifyShift |= !shiftToAddIsRemote;
                        break;
                    // The stored shift is dropped and its merged result carries on as the
                    // candidate, so notification is requested.
                    case (DbShift.MergeShiftResult.Merged):
                        notifyShift = true;
                        break;
                    default:
                        break;
                }
                // Original means the stored shift wins, and MergeShifts returns it as mergedShift.
                // It therefore becomes the entry appended after the loop, landing behind the
                // copied remaining shifts rather than at its old position.
                if (mergeResult == DbShift.MergeShiftResult.Original)
                {//Nothing else needs to be done, shiftToAdd is discarded, and shift[i] remains the same - don't add it here!
                    for (int j = i + 1; j < existingShifts.Length; j++)
                        mergedShiftList.Add(existingShifts[j]);

                    break;
                }
                else //shiftToAdd (being not double) is discarded, and shift[i] is to be replaced with (merged)Shift
                    shiftToAdd = mergedShift;
            }
            // After the loop, mergedShift holds the last winner; this is the only place a merged
            // or replacing shift enters the list.
            if (!ignoreShiftP2P)
                mergedShiftList.Add(mergedShift);
            else
            {
                mergedShift = null;
                mergedShiftList = null;
            }
            return (!ignoreShiftP2P);
        }
        
        /// <summary>
        /// Keeps the older signature by passing true for isEmptyDrawerCountDiscardable.
        /// </summary>
        [Obsolete("Please use overloaded versions of this method")]
        public static Boolean DefragmentShiftList(DbShift[] existingShifts, int[] operatorIds, int[] shopIds, DbSubsidy.ScalingPeriod countingPeriod, double EndOfDayOffset, out List<DbShift> defragmentedShiftList)
        {
            return DefragmentShiftList(existingShifts, operatorIds, shopIds, countingPeriod, EndOfDayOffset, true, out defragmentedShiftList);
        }

        /// <summary>
        /// Joins fragmented shifts of the same operator in the same shop that fall within one day,
        /// week or month counting period. Shifts outside that scope go to the output unchanged, in
        /// input order, ahead of the grouped ones. Each group is sorted by opening date and walked
        /// once, folding each shift into the accumulated one while it lies within the period
        /// window. The method returns true as soon as any pair passes the folding test, even when
        /// MergeShifts then declines it.
        /// </summary>
        public static Boolean DefragmentShiftList(DbShift[] existingShifts, int[] operatorIds, int[] shopIds, DbSubsidy.ScalingPeriod countingPeriod, double EndOfDayOffset, Boolean isEmptyDrawerCountDiscardable, 
            out List<DbShift> defragmentedShiftList)
        {
            Boolean defragmented = false;
            defragmentedShiftList = new List<DbShift>();

            var groups = new Dictionary<int, Dictionary<int, List<DbShift>>>();

            foreach (var s in existingShifts)
            {
                //We are not dealing with Primary, secondary and EOD closings, with training mode and till closings, nor with multiple closings per operator:
                if (!s.IsMergeable || countingPeriod != DbSubsidy.ScalingPeriod.Day && countingPeriod != DbSubsidy.ScalingPeriod.Week && countingPeriod != DbSubsidy.ScalingPeriod.Month)
                {
                    defragmentedShiftList.Add(s);
                    continue;
                }
                // A null filter array means no filtering on that field. Otherwise, a shift whose
                // shop or operator is not listed is passed through.
                if (shopIds != null && Array.IndexOf(shopIds, s.ShopID) < 0 ||
                    operatorIds != null && Array.IndexOf(operatorIds, s.OperatorID) < 0)
                {
                    defragmentedShiftList.Add(s);
                    continue;
                }

                if (!groups.ContainsKey(s.ShopID))
                    groups.Add(s.ShopID, new Dictionary<int, List<DbShift>>());
                var shopGroup = groups[s.ShopID];

                if (!shopGroup.ContainsKey(s.OperatorID))
                    shopGroup.Add(s.OperatorID, new List<DbShift>());
                shopGroup[s.OperatorID].Add(s);
            }

            foreach (var shopGroup in groups.Values)
                foreach (var operatorGroup in shopGroup.Values)
                {
                    // A single shift has nothing to fold into.
                    if (operatorGroup.Count <= 1)
                    {
                        defragmentedShiftList.AddRange(operatorGroup);
                        continue;
                    }

                    // Ascending opening order lets each shift be compared only with the one
                    // accumulated before it.
                    operatorGroup.Sort(CompareOpenings);

                    DbShift accumulated = null;
                    var endOfPeriodOfAccumulatedShift = DateTime.MinValue;
                    for (var i = 0; i < operatorGroup.Count; ++i)
                    {
                        // True when the accumulated shift or the current shift lacks a real
                        // initial drawer count, counting dummies as missing. The final-count flag
                        // below works the same way. Folding is therefore allowed only if the two
                        // shifts do not both hold real initial counts and do not both hold real
                        // final counts.
                        var flagAccumDCNull = 
                            (accumulated == null || accumulated.InitialDrawerCount == null || IsDummyDrawerCount(accumulated.InitialDrawerCount, isEmptyDrawerCountDiscardable)) ||
                            (operatorGroup[i].InitialDrawerCount == null || IsDummyDrawerCount(operatorGroup[i].InitialDrawerCount, isEmptyDrawerCountDiscardable));
                        var flagAccumDCFDNull =
                            (accumulated == null || accumulated.FinalDrawerCount == null || IsDummyDrawerCount(accumulated.FinalDrawerCount, isEmptyDrawerCountDiscardable)) ||
                            (operatorGroup[i].FinalDrawerCount == null || IsDummyDrawerCount(operatorGroup[i].FinalDrawerCount, isEmptyDrawerCountDiscardable));
                        // On the first shift of a group the window end is still DateTime.MinValue,
                        // so this is false and the else branch starts an accumulation. That is
                        // also why accumulated is never null inside the folding branch.
                        var flagTimeOverlap = operatorGroup[i].OpeningDate < endOfPeriodOfAccumulatedShift;
                        // The current shift must either be open or close before the window end to
                        // be folded.
                        var flagSelfAccumulate = operatorGroup[i].Open || operatorGroup[i].ClosingDate <= endOfPeriodOfAccumulatedShift;

                        if (flagAccumDCNull && flagAccumDCFDNull && flagTimeOverlap && flagSelfAccumulate)
                        {//Discrepancies can be properly handled, as both drawer counts are present in shifts
                            Trace.Trc("Defragmenting shifts: " + accumulated?.ToString() + " and " + operatorGroup[i]?.ToString());
                            // Moving the accumulated closing date onto the current opening makes
                            // the pair touch for MergeShifts, whose overlap case V then copies the
                            // current shift's closing data into accumulated. Example: accumulated
                            // opens at 08:00 and the current shift runs 10:00 to 14:00.
                            // Accumulated is set to close at 10:00; 10:00 >= 10:00 and 10:00 <
                            // 14:00 both hold, so accumulated ends up running 08:00 to 14:00.
                            // Passing false as remote rules out IgnoredP2P.
                            var accumulatedClosingDate = accumulated.ClosingDate;
                            accumulated.ClosingDate = operatorGroup[i].OpeningDate;
                            DbShift mergedShiftUntilNow;
                            if (MergeShifts(operatorGroup.ToArray(), operatorGroup[i], ref accumulated, false, isEmptyDrawerCountDiscardable, out mergedShiftUntilNow) != MergeShiftResult.NotMerged)
                                accumulated = mergedShiftUntilNow;
                            else
                            {
                                //It should be noted, that this branch shows a potential bug
                                //The methods we're using to merge shifts assume there can be at most one overlap.
                                //The method can break (with no error or exception) when there are multiple overlaps 
                                //because it will treat a some shifts as though they do not overlap.
                                //Hypothetically, it would be possible for the accumulated result of two shifts to have no overlap,
                                //while a third shift, that does not overlap with either original, will overlap with the accumulated result
                                Trace.Log("Could not defragment shift: keeping original and proceeding on next");
                                // Restores the closing date changed above, so the accumulated
                                // shift is left as it was. The current shift goes out on its own
                                // while accumulation continues.
                                accumulated.ClosingDate = accumulatedClosingDate;
                                defragmentedShiftList.Add(operatorGroup[i]);
                            }
                            defragmented = true; //We defragmented
                            Trace.Trc("defragmented to: " + accumulated?.ToString());
                        }
                        else
                        {
                            // Ends the previous run and starts a new one from the current shift.
                            if (accumulated != null)
                                defragmentedShiftList.Add(accumulated);
                            accumulated = operatorGroup[i];
                            var startOfPeriodOfAccumulatedShift = DbSubsidy.ScalingPeriodStart(accumulated.OpeningDate.Date, countingPeriod, null, null);
                            // The window reaches past the period end by one day plus
                            // EndOfDayOffset days, so an offset of 0.25 adds six hours. The period
                            // start is computed only for the trace line.
                            endOfPeriodOfAccumulatedShift =
                                DbSubsidy.ScalingPeriodEnd(accumulated.OpeningDate.Date, countingPeriod, null).AddDays(1 + EndOfDayOffset); //End of period + jump to next day + offset
                            if (!flagTimeOverlap || !flagSelfAccumulate)
                                Trace.TrcFull("Defragmenting shifts for operator id = " + operatorGroup[i].OperatorID + " and shop id = " + operatorGroup[i].ShopID + 
                                    " in interval [" + startOfPeriodOfAccumulatedShift + ", " + endOfPeriodOfAccumulatedShift + "]");
                            else if (!flagAccumDCNull || !flagAccumDCFDNull)
                                Trace.TrcFull(operatorGroup[i]?.ToString() + " not defragmented into " + accumulated?.ToString() + " because of conficting drawer counts");
                        }
                    }
                    // Groups reaching here hold two or more shifts, so accumulated is set by the
                    // first iteration and the last run is written out.
                    defragmentedShiftList.Add(accumulated);
                }

            return defragmented;
        }

        /// <summary>
        /// Orders by opening date, ascending, with nulls first; DefragmentShiftList uses it to sort
        /// the operator groups.
        /// </summary>
        public static int CompareOpenings(DbShift a, DbShift b)
        {
            if (a == null && b == null) return 0;
            if (a == null || b == null) return b == null? 1 : -1;
            if (a.OpeningDate < b.OpeningDate) return -1;
            return (a.OpeningDate == b.OpeningDate? 0 : 1);
        }

        /// <summary>
        /// Decides how originalShift, the stored shift, and otherShift, the candidate, combine, and
        /// returns the winner in mergedShift. The same shift by Equals is settled by closing dates.
        /// Otherwise, two mergeable shifts with the same level, operator, shop and training flag
        /// are checked in turn for being disjoint, nested either way, or overlapping either way.
        /// The winner is modified in place, and its ModifiedOffline is OR'ed from both. A change of
        /// drawer counts upgrades the result to Merged. When no rule applies, the result is
        /// NotMerged with mergedShift null.
        /// </summary>
        private static MergeShiftResult MergeShifts(DbShift[] openShifts, DbShift originalShift, ref DbShift otherShift, Boolean otherShiftIsRemote, Boolean isEmptyDrawerCountDiscardable, out DbShift mergedShift)
        {
            MergeShiftResult mergeResult = MergeShiftResult.NotMerged;
            mergedShift = null;

            // A remote candidate counts as ungated when it is primary or ByOperator, or when
            // openShifts holds an open primary shift of its shop; the loop runs only for remote
            // candidates. The ignore branches below reject a remote candidate only when it is not
            // ungated.
            var otherShiftIsUngatedP2P = otherShift.Level == ShiftLevel.Primary || otherShift.Type == ClosingType.ByOperator;
            for (var shift = 0; otherShiftIsRemote && !otherShiftIsUngatedP2P && shift < openShifts.Length; ++shift)
                otherShiftIsUngatedP2P |= 
                    openShifts[shift].Level == ShiftLevel.Primary && 
                    openShifts[shift].ShopID == otherShift.ShopID && 
                    openShifts[shift].Open; //Only ignore other shifts from the same primary terminal

            if (originalShift.Equals(otherShift))
            {
                // The non-short-circuit & gives the same result as && here. A local candidate, or
                // one with the same closing date, goes to the legacy branch, where the candidate
                // wins.
                if (originalShift.ClosingDate != otherShift.ClosingDate & otherShiftIsRemote)
                {
                    string trcMsg;
                    if (otherShift.Type == ClosingType.ByOperator)
                    {
                        // Exactly one of the two is open, so the closed one wins and takes the
                        // later of the two dates. Example: a stored ByOperator shift with a fake
                        // 18:00 close reads as open, and the candidate closed at 17:00. The
                        // candidate wins and its closing date becomes 18:00.
                        if (originalShift.Open ^ otherShift.Open) //exactly one of them, not both: there is one open and one closed
                        {
                            mergeResult = originalShift.Open ? 
                                MergeShiftResult.Other : MergeShiftResult.Original; //choose the closed one
                            mergedShift = mergeResult == MergeShiftResult.Other ? otherShift : originalShift;
                            var merged = mergeResult == MergeShiftResult.Original ? otherShift : originalShift;
                            if (mergedShift.ClosingDate < merged.ClosingDate)
                                mergedShift.ClosingDate = merged.ClosingDate; //for operator shifts: take the greater date of both
                            trcMsg = String.Format("Merging {0} and {1}: they are the same shift, {2} wins because it is closed",
                                originalShift, otherShift, mergedShift);
                        }
                        else
                        {
                            // Both are open or both are closed. The stored one wins when it is
                            // closed and ends later, when it is open with no fake date, or when
                            // both dates are fake and its date is later; otherwise the candidate
                            // wins. Example: both are closed, the stored one at 18:00 and the
                            // candidate at 17:00, so the result is Original.
                            mergeResult = !originalShift.Open && originalShift.ClosingDate > otherShift.ClosingDate ||
                                originalShift.Open && (!originalShift.IsFakeClosingDate || otherShift.IsFakeClosingDate && originalShift.ClosingDate > otherShift.ClosingDate) ?
                                MergeShiftResult.Original : MergeShiftResult.Other; //choose the one with latest closing date
                            mergedShift = mergeResult == MergeShiftResult.Other ? otherShift : originalShift;
                            mergedShift.ComposeFakeClosingDate(originalShift, otherShift);
                            trcMsg = String.Format("{0} and {1}: they are the same shift, {2} wins because it is wider",
                                originalShift, otherShift, mergedShift);
                        }
                    }
                    else //non mergeable shift such as till
                    {
                        // The same shift of a type other than ByOperator, arriving remotely with a
                        // different closing date, is rejected rather than picked.
                        trcMsg = String.Format("{0} and {1}: they are the same shift, but they cannot be merged because {2} is not a mergeable shift type",
                              originalShift, otherShift, otherShift.Type);
                        mergeResult = MergeShiftResult.IgnoredP2P;
                    }
                    Trace.Trc(trcMsg);
                }
                else
                {
                    // Also reached when both closing dates are equal; the candidate replaces the
                    // stored record.
                    mergeResult = MergeShiftResult.Other; //choose and store the remote shift
                    mergedShift = otherShift;
                    mergedShift.ComposeFakeClosingDate(originalShift, otherShift);
                    Trace.TrcFull("Merging shifts {0} and {1}: they are the same shift, {2} wins (legacy)",
                        originalShift, otherShift, mergedShift);
                }
            }
            else if (originalShift.IsMergeable && otherShift.IsMergeable &&
                originalShift.Level == otherShift.Level && originalShift.OperatorID == otherShift.OperatorID && originalShift.ShopID == otherShift.ShopID && originalShift.Training == otherShift.Training)
            {
                // Disjoint case: the stored shift closed before the candidate opens, so both are
                // kept unless a remote open candidate must be ignored.
                if (!originalShift.Open && originalShift.ClosingDate <= otherShift.OpeningDate) //other (or original) shift starts after closing
                {
                    if (otherShift.Open && !otherShiftIsUngatedP2P && otherShiftIsRemote)
                    {
                        Trace.Trc("I) Ignoring {0} from P2P because no open primary shift", otherShift);
                        mergeResult = MergeShiftResult.IgnoredP2P; //don't merge
                    }
                    else
                    {
                        Trace.TrcFull("I) Merging {0} and {1}: they do not overlap, both will be kept", originalShift,
                            otherShift);
                        mergeResult = MergeShiftResult.NotMerged;
                    } //no need to close originalShift and append new shift to list
                }
                else
                {
                    // Nested case: the stored shift opens no later, and it is either open with no
                    // fake date or closes no earlier than the candidate's real closing date.
                    // Example: stored 08:00 to 18:00 and candidate 09:00 to 17:00 give Original,
                    // and the candidate is dropped.
                    if (originalShift.OpeningDate <= otherShift.OpeningDate &&
                    (originalShift.Open && !originalShift.IsFakeClosingDate || 
                    otherShift.ClosingDate > DateTime.MinValue && originalShift.ClosingDate >= otherShift.ClosingDate)) //if original contains other, discard other
                    {
                        if (originalShift.Open && !otherShiftIsUngatedP2P && otherShiftIsRemote)
                        {
                            Trace.Trc("II) Ignoring {0} from P2P because no open primary shift", otherShift);
                            mergeResult = MergeShiftResult.IgnoredP2P; //don't merge
                        }
                        else
                        {
                            Trace.Trc("II) Merging {0} and {1}: the first contains the second, the latter will be discarded", originalShift,
                            otherShift);
                            mergedShift = originalShift;
                            mergedShift.ComposeFakeClosingDate(originalShift, otherShift);
                            mergeResult = MergeShiftResult.Original;
                        }
                    }
                    else
                    {
                        // Mirror of the nested case with the candidate containing the stored
                        // shift, which gives Other.
                        if (otherShift.OpeningDate <= originalShift.OpeningDate &&
                            (otherShift.Open && !otherShift.IsFakeClosingDate ||
                            originalShift.ClosingDate > DateTime.MinValue && otherShift.ClosingDate >= originalShift.ClosingDate)) //if other contains original, discard original
                        {
                            if (otherShift.Open && !otherShiftIsUngatedP2P && otherShiftIsRemote)
                            {
                                Trace.Trc("III) Ignoring {0} from P2P because no open primary shift", otherShift);
                                mergeResult = MergeShiftResult.IgnoredP2P; //don't merge
                            }
                            else
                            {
                                Trace.Trc("III) Merging {0} and {1}: the first is contained in the second, the first will be discarded", originalShift,
                                otherShift);
                                mergedShift = otherShift;
                                mergedShift.ComposeFakeClosingDate(originalShift, otherShift);
                                mergeResult = MergeShiftResult.Other;
                            }
                        }
                        else //there is intersection
                        {
                            // Overlap with the stored shift older: it has a real or fake close at
                            // or after the candidate opens, and the candidate ends later or is
                            // open. The stored shift keeps its identity and opening date and takes
                            // the candidate's closing data. Example: stored 08:00 to 12:00 and
                            // candidate 10:00 to 14:00 give 08:00 to 14:00.
                            if ((!originalShift.Open || originalShift.IsFakeClosingDate) &&
                                originalShift.OpeningDate < otherShift.OpeningDate && originalShift.ClosingDate >= otherShift.OpeningDate &&
                                (originalShift.ClosingDate < otherShift.ClosingDate ||
                                otherShift.Open)) //The first shift must be older or have less info for "other" to be kept
                            {
                                if (otherShift.Open && !otherShiftIsUngatedP2P && otherShiftIsRemote)
                                {
                                    Trace.Trc("IV) Ignoring {0} from P2P because no open primary shift", otherShift);
                                    mergeResult = MergeShiftResult.IgnoredP2P; //don't merge
                                }
                                else
                                {
                                    Trace.Trc("IV) Merging {0} and {1}: shifts intersects, the first is older - merging closing data from the second",
                                        originalShift, otherShift);
                                    mergedShift = originalShift;
                                    CopyShiftClosingData(otherShift, mergedShift);
                                    mergeResult = MergeShiftResult.Merged;
                                }
                            }
                            else if ((!otherShift.Open || otherShift.IsFakeClosingDate) &&
                                otherShift.OpeningDate < originalShift.OpeningDate && otherShift.ClosingDate >= originalShift.OpeningDate &&
                                (otherShift.ClosingDate < originalShift.ClosingDate ||
                                originalShift.Open)) //The first (other) shift must be older or have less info for "original" to be kept
                            {
                                if (originalShift.Open && !otherShiftIsUngatedP2P && otherShiftIsRemote)
                                {
                                    Trace.Trc("V) Ignoring {0} from P2P because no open primary shift", otherShift);
                                    mergeResult = MergeShiftResult.IgnoredP2P; //don't merge
                                }
                                else
                                {
                                    Trace.Trc("V) Merging {0} and {1}: shifts intersects, the second is older - merging closing data from the first",
                                       originalShift, otherShift);
                                    mergedShift = otherShift;
                                    CopyShiftClosingData(originalShift, mergedShift);
                                    mergeResult = MergeShiftResult.Merged;
                                }
                            }
                        }
                    }
                }
            }
            // A shift modified offline on either side keeps that flag after the merge.
            if (mergedShift != null)
                mergedShift.ModifiedOffline = originalShift.ModifiedOffline || otherShift.ModifiedOffline;

            // IgnoredP2P leaves mergedShift null, so MergeDrawerCounts does nothing there. For
            // Original or Other, adopting a drawer count from the losing shift turns the result
            // into Merged.
            if (mergeResult != MergeShiftResult.NotMerged && MergeDrawerCounts(originalShift, otherShift, isEmptyDrawerCountDiscardable, ref mergedShift))
                mergeResult = MergeShiftResult.Merged;

            return mergeResult;
        }

        //A combined shift period can take place only during shifts with Type = ByOperator & TillID = 0 (Primary or Secondary):
        public Boolean IsMergeable
        {
            get
            {
                // The Operator and OC aliases equal ByOperator, so shifts stored under those names
                // qualify as well.
                return this.Type == ClosingType.ByOperator && this.TillID == 0;
            }
        }

        /// <summary>
        /// The merged shift keeps a fake date only if it has a closing date and both sources were
        /// open or fake; one real close among the sources makes the date final. Example: A is open
        /// and B is fake at 18:00, with a merged closing of 18:00, so fake stays true. With B truly
        /// closed, it becomes false.
        /// </summary>
        void ComposeFakeClosingDate(DbShift shiftA, DbShift shiftB)
        {
            if (this.ClosingDate == DateTime.MinValue)
                this.IsFakeClosingDate = false;
            else
                this.IsFakeClosingDate = (shiftA.Open || shiftA.IsFakeClosingDate) && (shiftB.Open || shiftB.IsFakeClosingDate);
        }

        public const String FldNameIsFakeClosingDate = "is_fake_closing_date";
        [DbField(FldNameIsFakeClosingDate)]
        public Boolean IsFakeClosingDate = false; //Specifies whether this is a finished shift or one that was saved prematurely

        public Boolean MayBeOutdated
        {
            // Returns the same field, matching the FieldNameConversionMapping on the class.
            get
            {
                return IsFakeClosingDate;
            }
        }

        /// <summary>
        /// Starts from the counts already on mergedShift, which is one of the two shifts. It offers
        /// each shift's initial and final counts to GetBestDrawerCount in turn, original first.
        /// Only the last trace message per side is kept, and nothing changes when any argument is
        /// null.
        /// </summary>
        static Boolean MergeDrawerCounts(DbShift originalShift, DbShift otherShift, Boolean isEmptyDrawerCountDiscardable, ref DbShift mergedShift)
        {
            Boolean anyChanged = false;
            
            if (originalShift != null && otherShift != null && mergedShift != null)
            {
                DbShift[] shifts = new DbShift[] { originalShift, otherShift };

                String trcMsgIn = "", trcMsgFn = ""; 
                foreach (DbShift s in shifts)
                {
                    anyChanged |= GetBestDrawerCount(s, true, isEmptyDrawerCountDiscardable, ref mergedShift.InitialDrawerCount, ref mergedShift.InitialDrawerCountItems, ref trcMsgIn);
                    anyChanged |= GetBestDrawerCount(s, false, isEmptyDrawerCountDiscardable, ref mergedShift.FinalDrawerCount, ref mergedShift.FinalDrawerCountItems, ref trcMsgFn);
                }
                if (anyChanged)
                {
                    if (!String.IsNullOrEmpty(trcMsgIn))
                        Trace.Trc(trcMsgIn);
                    if (!String.IsNullOrEmpty(trcMsgFn))
                        Trace.Trc(trcMsgFn);
                }
            }
            return anyChanged;
        }

        /// <summary>
        /// Offers one shift's initial or final count as a replacement for the current best.
        /// Different or blank GUIDs mean different counts. A null best is always replaced by a
        /// non-null candidate. Otherwise, a real candidate replaces a dummy best, and between real
        /// counts the earlier initial count or the later final count wins. Example: initial counts
        /// at 08:05 and 08:10 keep 08:05, and final counts at 17:55 and 18:02 keep 18:02. The items
        /// list is swapped together with the count.
        /// </summary>
        static Boolean GetBestDrawerCount(DbShift shiftToCheck, Boolean isInitial, Boolean isEmptyDrawerCountDiscardable,
            ref DbDrawerCount bestDrawerCount, ref ArrayList bestDrawerCountItems, ref String trcMsg)
        {
            Boolean modifiedDrawerCount = false;
            
            var dcOfShiftToCheck = isInitial ? shiftToCheck.InitialDrawerCount : shiftToCheck.FinalDrawerCount;

            Boolean sameDrawerCount = false;
            // Matching non-blank GUIDs mean the same count saved twice. In that case the newer
            // timestamp wins for both initial and final counts, and a real copy also replaces a
            // dummy.
            if (bestDrawerCount != null && dcOfShiftToCheck != null &&
                !String.IsNullOrWhiteSpace(bestDrawerCount.GUID) && !String.IsNullOrWhiteSpace(dcOfShiftToCheck.GUID) && bestDrawerCount.GUID == dcOfShiftToCheck.GUID)
            {
                sameDrawerCount = true;
            }
            if (!sameDrawerCount)
            {
                if (bestDrawerCount == null && dcOfShiftToCheck != null || //We should always overwrite if bestDrawerCount equals null
                    (!IsDummyDrawerCount(dcOfShiftToCheck, isEmptyDrawerCountDiscardable) && (IsDummyDrawerCount(bestDrawerCount, isEmptyDrawerCountDiscardable) ||
                    (isInitial ? dcOfShiftToCheck.TimeStamp < bestDrawerCount.TimeStamp : dcOfShiftToCheck.TimeStamp > bestDrawerCount.TimeStamp))))
                {
                    bestDrawerCount = dcOfShiftToCheck;
                    bestDrawerCountItems = isInitial ? shiftToCheck.InitialDrawerCountItems : shiftToCheck.FinalDrawerCountItems;
                    trcMsg = String.Format("{1} drawer count having timestamp {2} taken from shift {0}", shiftToCheck,
                        isInitial ? "Initial" : "Final", bestDrawerCount.TimeStamp);
                    modifiedDrawerCount = true;
                }
            }
            else if (!IsDummyDrawerCount(dcOfShiftToCheck, isEmptyDrawerCountDiscardable) && IsDummyDrawerCount(bestDrawerCount, isEmptyDrawerCountDiscardable) ||
                    dcOfShiftToCheck.TimeStamp > bestDrawerCount.TimeStamp)
            {
                bestDrawerCount = dcOfShiftToCheck;
                bestDrawerCountItems = isInitial ? shiftToCheck.InitialDrawerCountItems : shiftToCheck.FinalDrawerCountItems;
                trcMsg = String.Format("{1} drawer count having timestamp {2} taken from shift {0}", shiftToCheck,
                    isInitial ? "Initial" : "Final", bestDrawerCount.TimeStamp);
                modifiedDrawerCount = true;
            }
            return modifiedDrawerCount;
        }

        [Obsolete("Please use overloaded versions of this method")]
        public static Boolean IsDummyDrawerCount(DbDrawerCount dc)
        {
            return IsDummyDrawerCount(dc, true);
        }

        /// <summary>
        /// A null count is always a dummy. With isEmptyDrawerCountDiscardable set, a count whose
        /// five counted amounts are all zero is a dummy too; with it cleared, only null is.
        /// </summary>
        public static Boolean IsDummyDrawerCount(DbDrawerCount dc, Boolean isEmptyDrawerCountDiscardable)
        {
            return dc == null || isEmptyDrawerCountDiscardable && dc.CountedVouchersAmount == decimal.Zero && dc.CountedCurrenciesAmount == decimal.Zero && dc.CountedCreditCardsAmount == decimal.Zero && dc.CountedChequesAmount == decimal.Zero && dc.CountedCashAmount == decimal.Zero;
        }

        /// <summary>
        /// Moves closing data from srcShift into destShift, while destShift keeps its ID, opening
        /// date and drawer counts.
        /// </summary>
        static void CopyShiftClosingData(DbShift srcShift, DbShift destShift)
        {
            // A shallow snapshot of destShift is taken before its ClosingDate changes, because
            // Open depends on that date and ComposeFakeClosingDate needs the earlier open state.
            DbShift savedShift = (DbShift)destShift.MemberwiseClone();

            destShift.ClosingDate = srcShift.ClosingDate;
            destShift.ClosingNum = srcShift.ClosingNum;
            destShift.ForcedClose = srcShift.ForcedClose;

            destShift.ComposeFakeClosingDate(srcShift, savedShift);
            
            // Without a serial number on the source, the destination keeps its own fiscal values.
            if (!String.IsNullOrEmpty(srcShift.FiscalPrinterSerialNum))
            {
                Trace.Trc("Copies fiscal data along with closing data");
                destShift.FiscalPrinterSerialNum = srcShift.FiscalPrinterSerialNum;
                destShift.FiscalClosingNum = srcShift.FiscalClosingNum;
                destShift.FiscalBillsPrinted = srcShift.FiscalBillsPrinted;
                destShift.FiscalTurnoverAmount = srcShift.FiscalTurnoverAmount;
                destShift.FiscalRefundsAmount = srcShift.FiscalRefundsAmount;
                destShift.FiscalDiscountsAmount = srcShift.FiscalDiscountsAmount;
                destShift.FiscalCollectedAmount = srcShift.FiscalCollectedAmount;
                destShift.FiscalNonCollectedAmount = srcShift.FiscalNonCollectedAmount;
                destShift.FiscalReturnTransactions = srcShift.FiscalReturnTransactions;
                destShift.FiscalReturnTransactionsAmount = srcShift.FiscalReturnTransactionsAmount;
                destShift.FiscalJournalLinesAvaliable = srcShift.FiscalJournalLinesAvaliable;
                destShift.FiscalJournalClosingsAvailable = srcShift.FiscalJournalClosingsAvailable;
            }
        }

        /// <summary>
        /// Sorting with this puts open shifts before closed ones. Because Open includes ByOperator
        /// shifts with a fake closing date, those sort among the open ones.
        /// </summary>
        public int CompareTo(Object obj)
        {
            DbShift dbShift = obj as DbShift;
            if (dbShift == null)
                return -1;

            // Open shifts sort first, then the newest opening date. Equal dates return 0,
            // and a non-shift argument sorts after this one.
            if (this.Open && !dbShift.Open)
                return -1;

            if (!this.Open && dbShift.Open)
                return 1;

            if (this.OpeningDate > dbShift.OpeningDate)
                return -1;
            else if (this.OpeningDate == dbShift.OpeningDate)
                return 0;
            else
                return 1;
        }
    }
}
