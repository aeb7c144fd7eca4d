/*
 * Defines row classes for local-database tables whose columns are mapped through DbField
 * attributes: macros, macro keys, external programs, print and report templates, and shifts
 * (closings). Most are plain field holders. DbShift also reconciles overlapping operator shifts.
 * GetMergedShiftList folds one incoming shift, which may come from a peer, into an existing list
 * by calling MergeShifts on each entry in turn. DefragmentShiftList groups mergeable shifts by
 * shop and operator and folds those inside one counting period together. Both paths mutate the
 * shift objects they are given, and MergeDrawerCounts keeps the best initial and final drawer
 * counts on the winner.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Linq;

using QUAVORIX;
using QUAVORIX.Common;
using QUAVORIX.Common.Network;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.DbHelper.Log;
using QUAVORIX.Translation;
using QUAVORIX.Tax;
using QUAVORIX.Serialization;

namespace QUAVORIX.FrontEnd.DataClasses
{
    /// <summary>
    /// Macro header with a code, a description and two behaviour flags; no DbTable attribute is
    /// declared on it.
    /// </summary>
    public class DbMacro : LocalDBClassBase
    {
        [DbField("code")]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("stop_on_cancel")]
        public bool StopOnCancel;
        [DbField("use_first_quantity")]
        public bool UseFirstQuantity;
    }

    /// <summary>
    /// Row of external_programs: a coded entry holding a program path, its argument string and a
    /// WaitClosing flag.
    /// </summary>
    [DbTable("external_programs")]
    public class DbExternalProgram : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code")]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("program_path")]
        public string ProgramPath;
        [DbField("program_arguments")]
        public string ProgramArguments;
        [DbField("wait_closing")]
        public bool WaitClosing;
    }

    /// <summary>
    /// Adds KeyNum and AccessLevel to the key fields inherited from DbKeyBase.
    /// </summary>
    public class DbMacroKey : DbKeyBase
    {
        [DbField("key_num")]
        public int KeyNum;
        [DbField("access_level")]
        public int AccessLevel;

        /// <summary>
        /// Copies the stored fields into a new KeyData. FunctionNum becomes FunctionCode, DataID
        /// and SecondaryDataID become the two function parameters, and KeyText becomes Chars.
        /// Translations and KeyPlaceholderID are not carried over.
        /// </summary>
        public KeyData GetKeyData()
        {
            return new KeyData()
            {
                FunctionCode = this.FunctionNum,
                FunctionParameter = this.DataID,
                SecondaryFunctionParameter = this.SecondaryDataID,
                ArticleCode = this.ArticleCode,
                Chars = this.KeyText,
                AccessLevel = this.AccessLevel
            };
        }
    }

    /// <summary>
    /// Fields shared by key rows: a function number with two data parameters, an optional article
    /// code and a text.
    /// </summary>
    public class DbKeyBase : LocalDBClassBase
    {
        [DbField("function_num")]
        public int FunctionNum;
        [DbField("data_id")]
        public int DataID;
        [DbField("secondary_data_id")]
        public int SecondaryDataID;
        [DbField("article_code")]
        public string ArticleCode;
        [DbField("key_text")]
        public string KeyText;
        /// <summary>
        /// Carries no DbField attribute, unlike the surrounding fields.
        /// </summary>
        public DbKeyTranslation[] Translations;
        [DbField("key_placeholder_id")]
        public int KeyPlaceholderID;
    }

    /// <summary>
    /// A shift or closing row of the closings table. Beyond its mapped columns it carries drawer
    /// counts, offline and training flags, and extra records. Its static methods merge overlapping
    /// shifts of the same operator and shop.
    /// </summary>
    [Serializable()]
    [DbTable("closings")]
    [Serialization.FieldNameConversionMapping("MayBeOutdated", "IsFakeClosingDate")]
    public class DbShift : LocalDBClassBase, IComparable
    {
        /// <summary>
        /// Outcome of MergeShifts. NotMerged keeps both shifts, Original keeps the existing shift
        /// and Other keeps the incoming one. Merged keeps a shift whose closing data or drawer
        /// counts were combined, and IgnoredP2P drops the incoming remote shift.
        /// </summary>
        public enum MergeShiftResult
        {
            NotMerged,
            Original,
            Other,
            Merged,
            IgnoredP2P
        }

        public const int ClosedShiftsMaxDays = 7;

        [DbField("id")]
        public int ID;
        [DbField("closing_level")]
        public DbShift.ShiftLevel Level;
        [DbField("closing_type")]
        public DbShift.ClosingType Type;
        [DbField("opening_date")]
        public DateTime OpeningDate;
        [DbField("bookkeeping_date", Nullable = true)]
        public DateTime BookkeepingDate;
        [DbField("closing_date", Nullable = true)]
        public DateTime ClosingDate;
        [DbField("forced_close")]
        public bool ForcedClose;
        /// <summary>
        /// Operator, till and shop use 0 as their null value; IsMergeable requires TillID to be 0.
        /// </summary>
        [DbField("operator_id", Nullable = true, NullValue = 0)]
        public int OperatorID;
        [DbField("till_id", Nullable = true, NullValue = 0)]
        public int TillID;
        [DbField("shop_id", Nullable = true, NullValue = 0)]
        public int ShopID;
        [DbField("drawer_used", Nullable = false, NullValue = -1)]
        public int DrawerUsed;
        [DbField("closing_num", Nullable = true, NullValue = 0)]
        public int ClosingNum;
        /// <summary>
        /// The fiscal counters start at -1, the same value declared as their NullValue, so a shift
        /// that never received fiscal data holds -1 in each of them.
        /// </summary>
        [DbField("fiscal_closing_num", Nullable = true, NullValue = -1)]
        public int FiscalClosingNum = -1;
        [DbField("fiscal_printer_serial_num")]
        public string FiscalPrinterSerialNum;
        [DbField("fiscal_bills_printed", Nullable = true, NullValue = -1)]
        public int FiscalBillsPrinted = -1;
        [DbField("fiscal_turnover_amount", Nullable = true, NullValue = -1)]
        public decimal FiscalTurnoverAmount = -1;
        [DbField("fiscal_refunds_amount", Nullable = true, NullValue = -1)]
        public decimal FiscalRefundsAmount = -1;
        [DbField("fiscal_discounts_amount", Nullable = true, NullValue = -1)]
        public decimal FiscalDiscountsAmount = -1;
        [DbField("fiscal_collected_amount", Nullable = true, NullValue = -1)]
        public decimal FiscalCollectedAmount = -1;
        [DbField("fiscal_non_collected_amount", Nullable = true, NullValue = -1)]
        public decimal FiscalNonCollectedAmount = -1;
        [DbField("fiscal_return_transnum", Nullable = true, NullValue = -1)]
        public int FiscalReturnTransactions = -1;
        [DbField("fiscal_return_amount", Nullable = true, NullValue = -1)]
        public decimal FiscalReturnTransactionsAmount = -1;
        [DbField("fiscal_journal_lines_avail", Nullable = true, NullValue = -1)]
        public int FiscalJournalLinesAvaliable = -1;
        [DbField("fiscal_journal_closings_avail", Nullable = true, NullValue = -1)]
        public int FiscalJournalClosingsAvailable = -1;
        /// <summary>
        /// The grand totals use nullable types instead of a NullValue marker.
        /// </summary>
        [DbField("grand_num_transactions")]
        public Nullable<int> GrandNumTransactions;
        [DbField("grand_turnover_amount")]
        public Nullable<decimal> GrandTurnoverAmount;
        [DbField("grand_refunds_amount")]
        public Nullable<decimal> GrandRefundsAmount;

        /// <summary>
        /// Drawer counts and their item lists are not mapped columns. MergeDrawerCounts replaces
        /// them by reference with those of the better shift.
        /// </summary>
        public DbDrawerCount InitialDrawerCount;
        public DbDrawerCount FinalDrawerCount;
        public ArrayList InitialDrawerCountItems;
        public ArrayList FinalDrawerCountItems;
        /// <summary>
        /// ModifiedOffline is OR-ed from both inputs onto a merged shift. Training is compared by
        /// Equals and must match for two different shifts to merge.
        /// </summary>
        public bool ModifiedOffline;
        public bool MemoryOnly;
        public bool Training;
        public ArrayList ExtraShiftRecords = new ArrayList();
        public StringCollection ExtraShiftTables = new StringCollection();
        public const string FldNameIsFakeClosingDate = "is_fake_closing_date";
        /// <summary>
        /// Marks a closing date that does not end the shift: a ByOperator shift stays Open while
        /// this is set. Merges recompute it through ComposeFakeClosingDate.
        /// </summary>
        [DbField(FldNameIsFakeClosingDate)]
        public bool IsFakeClosingDate;

        /// <summary>
        /// A shift is open when it has no closing date, or when it is a ByOperator shift whose
        /// closing date is only fake. Setting true clears ClosingDate but leaves IsFakeClosingDate
        /// untouched; setting false throws, since closing needs an actual ClosingDate value.
        /// </summary>
        public bool Open
        {
            get
            {
                return ClosingDate == DateTime.MinValue
                    || (Type == ClosingType.ByOperator && IsFakeClosingDate);
            }
            set
            {
                if (value)
                {
                    this.ClosingDate = DateTime.MinValue;
                }
                else
                {
                    throw new ApplicationException("Please set ClosingDate, instead!");
                }
            }
        }
        /// <summary>
        /// Only ByOperator shifts with TillID 0 are mergeable. ByOperator is also the only type for
        /// which a fake closing date keeps a shift open.
        /// </summary>
        public enum ClosingType
        {
            EndOfDay = 0,
            ByTill = 1,
            ByTillOperator = 2,
            ByOperator = 3,
            ByTill24Hours = 4
        }
        public enum ShiftLevel
        {
            Primary = 1,
            Secondary = 2
        }

        /// <summary>
        /// Starts with empty item lists, so a new shift never holds null item lists.
        /// </summary>
        public DbShift()
        {
            InitialDrawerCountItems = new ArrayList();
            FinalDrawerCountItems = new ArrayList();
        }

        /// <summary>
        /// Two shifts are the same shift when opening date, shop, till, operator, level and
        /// training flag match. Closing data is not compared, which is why MergeShifts resolves
        /// differing closing dates of equal shifts separately.
        /// </summary>
        public override bool Equals(object o)
        {
            DbShift otherShift = o as DbShift;
            if (otherShift == null)
            {
                return false;
            }
            return OpeningDate == otherShift.OpeningDate
                && ShopID == otherShift.ShopID
                && TillID == otherShift.TillID
                && OperatorID == otherShift.OperatorID
                && Level == otherShift.Level
                && Training == otherShift.Training;
        }

        /// <summary>
        /// Uses only till, operator and level, all of which Equals compares, so equal shifts hash
        /// alike. Example: till 2, operator 5 and Secondary give 2 + 5 + 2 = 9.
        /// </summary>
        public override int GetHashCode()
        {
            long num = TillID + OperatorID + (int)Level;
            if (num > int.MaxValue) num = int.MaxValue;
            return (int)num;
        }
        
        public override string ToString()
        {
            // Every appended part ends with a space, and the two drawer-count parts always add at
            // least one. The final Substring therefore only strips that trailing space before the
            // closing bracket.
            string ret = (Training ? "Training " : "") + Level + " shift [";
            if (OpeningDate != DateTime.MinValue)
                ret += "Open='" + Serializator.DateToString(OpeningDate) + "' ";
            // A closed shift shows its real closing date; an open one shows a closing date only
            // when that date is fake.
            if (!Open)
                ret += "Close='" + Serializator.DateToString(ClosingDate) + "' ";
            else if (IsFakeClosingDate)
                ret += "Fake close='" + Serializator.DateToString(ClosingDate) + "' ";
            if (OperatorID != 0)
                ret += "OpID=" + OperatorID + " ";
            if (TillID != 0)
                ret += "TillID=" + TillID + " ";
            if (ShopID != 0)
                ret += "ShopID=" + ShopID + " ";
            ret += InitialDrawerCount != null ? "IDC=" + InitialDrawerCount.InitialCashAmount + " " : " ";
            ret += FinalDrawerCount != null ? "FDC=" + FinalDrawerCount.TotalAmountSold + " " : " ";
            if (ID != 0)
                ret += "ID=" + ID + " ";
            return ret.Substring(0, ret.Length-1) + "]";
        }

        /// <summary>
        /// Folds shiftToAdd into existingShifts by merging it with each entry in order, carrying
        /// the winner forward. The list gets every existing shift that did not merge, followed by
        /// the final merged shift. notifyShift becomes true after a Merged result, or after an
        /// Other result for a local shift. Returns false, with both outputs null, when a remote
        /// shift is ignored. With an empty array, the list holds only shiftToAdd and the method
        /// returns true.
        /// </summary>
        public static bool GetMergedShiftList(DbShift[] existingShifts, DbShift shiftToAdd, bool shiftToAddIsRemote, 
            out List<DbShift> mergedShiftList, out DbShift mergedShift, out bool notifyShift)
        {
            mergedShiftList = new List<DbShift>();
            bool ignored = false;
            mergedShift = shiftToAdd;
            notifyShift = false;
            for (int i = 0; i < existingShifts.Length && !ignored; i++)
            {
                // MergeShifts may change closing data and drawer counts of both objects, so
                // entries of existingShifts can be altered in place.
                MergeShiftResult shiftMergeResult = MergeShifts(existingShifts, existingShifts[i], ref shiftToAdd, shiftToAddIsRemote, out mergedShift);
                switch (shiftMergeResult)
                {
                    // No merge keeps the existing shift. mergedShift comes back null, so the
                    // incoming shift is restored as the one carried forward.
                    case MergeShiftResult.NotMerged:
                        mergedShiftList.Add(existingShifts[i]);
                        mergedShift = shiftToAdd;
                        break;
                    // A remote shift that must be ignored ends the loop; the outputs are cleared
                    // after it.
                    case MergeShiftResult.IgnoredP2P:
                        ignored = true;
                        notifyShift = false;
                        break;
                    // The incoming shift replaced the existing one, which is dropped from the
                    // list; only a local incoming shift needs a notification.
                    case MergeShiftResult.Other:
                        notifyShift |= !shiftToAddIsRemote;
                        break;
                    // A combined shift differs from both inputs, so it is always reported.
                    case MergeShiftResult.Merged:
                        notifyShift = true;
                        break;
                }
                // The existing shift absorbed the incoming one. The remaining entries are copied
                // unchanged and the loop stops before shiftToAdd is reassigned. mergedShift, the
                // existing object itself, is appended once after the loop, and notifyShift is left
                // as it was. If drawer counts also moved, the result is Merged instead and the
                // loop continues.
                if (shiftMergeResult == MergeShiftResult.Original)
                {
                    for (int j = (i + 1); j < existingShifts.Length; j++)
                    {
                        mergedShiftList.Add(existingShifts[j]);
                    }
                    break;
                }
                // This step's winner is merged against the next existing shift.
                shiftToAdd = mergedShift;
            }
            // On ignore, both outputs are cleared, so no partial list is returned.
            if (!ignored)
                mergedShiftList.Add(mergedShift);
            else
            {
                mergedShiftList = null;
                mergedShift = null;
            }
            return !ignored;
        }

        /// <summary>
        /// Collapses the mergeable shifts of each shop and operator that fall within one counting
        /// period into a single shift. Shifts that are not mergeable, or that fall outside the
        /// shopIds or operatorIds filters (null means no filter), pass through unchanged. So does
        /// every shift when countingPeriod is not Day, Week or Month. Returns true once any
        /// absorption has been attempted.
        /// </summary>
        public static bool DefragmentShiftList(DbShift[] existingShifts, int[] operatorIds, int[] shopIds, DbSubsidy.ScalingPeriod countingPeriod, double EndOfDayOffset, out List<DbShift> defragmentedShiftList)
        {
            bool shiftDefragmented = false;
            defragmentedShiftList = new List<DbShift>();
            // Maps shop ID to operator ID to that operator's shifts in that shop.
            Dictionary<int, Dictionary<int, List<DbShift>>> existingShopOpShifts = new Dictionary<int, Dictionary<int, List<DbShift>>>();
            foreach (DbShift s in existingShifts)
            {
                if (!s.IsMergeable
                    || (countingPeriod != DbSubsidy.ScalingPeriod.Day && countingPeriod != DbSubsidy.ScalingPeriod.Week && countingPeriod != DbSubsidy.ScalingPeriod.Month)
                    || (shopIds != null && Array.IndexOf<int>(shopIds, s.ShopID) < 0)
                    || (operatorIds != null && Array.IndexOf<int>(operatorIds, s.OperatorID) < 0)
                   )
                {
                    defragmentedShiftList.Add(s);
                    continue;
                }
                if (!existingShopOpShifts.ContainsKey(s.ShopID))
                    existingShopOpShifts.Add(s.ShopID, new Dictionary<int, List<DbShift>>());
                Dictionary<int, List<DbShift>> existingOpShifts = existingShopOpShifts[s.ShopID];
                if (!existingOpShifts.ContainsKey(s.OperatorID))
                    existingOpShifts.Add(s.OperatorID, new List<DbShift>());
                existingOpShifts[s.OperatorID].Add(s);
            }
            // Pass-through shifts come first in the output; the groups follow in dictionary
            // enumeration order.
            foreach (Dictionary<int, List<DbShift>> shopOpShifts in existingShopOpShifts.Values)
            {
                foreach (List<DbShift> existingShiftsOperatorData in shopOpShifts.Values)
                {
                    if (existingShiftsOperatorData.Count > 1)
                    {
                        // Sorting by opening lets one forward pass absorb each following shift
                        // into the accumulator existingShift.
                        existingShiftsOperatorData.Sort(new Comparison<DbShift>(CompareOpenings));
                        DbShift existingShift = null;
                        // Starting at MinValue makes canDefragment false for the first shift, so
                        // that shift always becomes the first accumulator.
                        DateTime defragmentationLimitDateTime = DateTime.MinValue;
                        for (int i = 0; i < existingShiftsOperatorData.Count; i++)
                        {
                            // Drawer counts conflict only when both the accumulator and the next
                            // shift have a real (non-dummy) count of the same kind. One real count
                            // plus a missing or dummy one can still merge.
                            bool canDefragmentInitial = existingShift == null || existingShift.InitialDrawerCount == null || IsDummyDrawerCount(existingShift.InitialDrawerCount)
                                || existingShiftsOperatorData[i].InitialDrawerCount == null || IsDummyDrawerCount(existingShiftsOperatorData[i].InitialDrawerCount);
                            bool canDefragmentFinal = existingShift == null || existingShift.FinalDrawerCount == null || IsDummyDrawerCount(existingShift.FinalDrawerCount)
                                || existingShiftsOperatorData[i].FinalDrawerCount == null || IsDummyDrawerCount(existingShiftsOperatorData[i].FinalDrawerCount);
                            // The next shift must open before the accumulator's limit, and must be
                            // still open or close no later than that limit.
                            bool canDefragment = (existingShiftsOperatorData[i].OpeningDate < defragmentationLimitDateTime)
                                && (existingShiftsOperatorData[i].Open || existingShiftsOperatorData[i].ClosingDate <= defragmentationLimitDateTime);
                            if (canDefragment
                                && canDefragmentInitial && canDefragmentFinal)
                            {
                                Trace.Trc("Defragmenting shifts: " + existingShift + " and " + existingShiftsOperatorData[i]);
                                // Closing the accumulator exactly at the next shift's opening
                                // makes the two adjacent. MergeShifts then usually takes the
                                // overlap case where the older shift, the accumulator, receives
                                // the next shift's closing data.
                                existingShift.ClosingDate = existingShiftsOperatorData[i].OpeningDate;

                                DbShift autoMergedShift;
                                // Passing false as the remote flag means no branch of MergeShifts
                                // can return IgnoredP2P here.
                                if (MergeShifts(existingShiftsOperatorData.ToArray(), existingShiftsOperatorData[i], ref existingShift, false, out autoMergedShift) == MergeShiftResult.NotMerged)
                                {
                                    // The next shift stays as its own entry, while the accumulator
                                    // carries on with the closing date given above.
                                    Trace.Log("Could not defragment shift: keeping original and proceeding on next");
                                    defragmentedShiftList.Add(existingShiftsOperatorData[i]);
                                }
                                else
                                {
                                    existingShift = autoMergedShift;
                                }
                                // Set on every attempt, including the NotMerged case above.
                                shiftDefragmented = true;
                                Trace.Trc("defragmented to: " + existingShift);
                            }
                            else
                            {
                                // Otherwise the accumulator is complete; the next shift starts a
                                // new accumulator and a new period window.
                                if (existingShift != null)
                                {
                                    defragmentedShiftList.Add(existingShift);
                                }
                                existingShift = existingShiftsOperatorData[i];
                                DateTime intervalStart = DbSubsidy.ScalingPeriodStart(existingShift.OpeningDate.Date, countingPeriod, null, null);
                                // The limit is the end of the counting period containing the new
                                // accumulator's opening day, plus 1 + EndOfDayOffset days. An
                                // offset of 0.25 adds 1.25 days, that is 30 hours. intervalStart
                                // is only used in the trace message.
                                defragmentationLimitDateTime = DbSubsidy.ScalingPeriodEnd(existingShift.OpeningDate.Date, countingPeriod).AddDays(1 + EndOfDayOffset);
                                if (!canDefragment)
                                {
                                    Trace.TrcFull("Defragmenting shifts for operator id = " + existingShiftsOperatorData[i].OperatorID + " and shop id = " + existingShiftsOperatorData[i].ShopID + " in interval [" + intervalStart + ", " + defragmentationLimitDateTime + "]");
                                }
                                else if (!canDefragmentInitial || !canDefragmentFinal)
                                {
                                    Trace.TrcFull(existingShiftsOperatorData[i] + " not defragmented into " + existingShift + " because of conficting drawer counts");
                                }
                            }
                        }
                        // The group's last accumulator is never added inside the loop, so it is
                        // added here.
                        defragmentedShiftList.Add(existingShift);
                    }
                    else
                        defragmentedShiftList.AddRange(existingShiftsOperatorData);
                }
            }
            return shiftDefragmented;
        }

        /// <summary>
        /// Orders by opening date with null first; the defragment pass uses it as its sort
        /// comparison.
        /// </summary>
        public static int CompareOpenings(DbShift a, DbShift b)
        {
            if (a == null && b == null)
                return 0;
            else if (a == null)
                return -1;
            else if (b == null)
                return 1;
            if (a.OpeningDate < b.OpeningDate)
                return -1;
            else if (a.OpeningDate == b.OpeningDate)
                return 0;
            else
                return 1;
        }

        // this function merges the incoming shift with (possibly) an existing shift, and
        // returns the merge result; if no merge is possible, it returns MergeShiftResult.NotMerged
        static MergeShiftResult MergeShifts(DbShift[] openShifts, DbShift originalShift, ref DbShift otherShift, bool otherShiftIsRemote, out DbShift mergedShift)
        {
            // At most one of the two shifts becomes mergedShift, and that chosen object is
            // modified itself. otherShift is never reassigned, even though it is passed by ref.
            MergeShiftResult mergeShiftsResult = MergeShiftResult.NotMerged;
            mergedShift = null;
            // A remote shift may arrive open only when it is Primary, is a ByOperator closing, or
            // an open Primary shift exists for its shop. The loop searches for that last case only
            // for remote shifts. For local shifts the flag is never read, since every ignore
            // branch also requires otherShiftIsRemote.
            bool otherShiftIsForPrimaryShopOrForTOvsOperatorClosing = (otherShift.Level == ShiftLevel.Primary || otherShift.Type == ClosingType.ByOperator);
            for (int i = 0; otherShiftIsRemote && !otherShiftIsForPrimaryShopOrForTOvsOperatorClosing && i < openShifts.Length; i++)
            {
                otherShiftIsForPrimaryShopOrForTOvsOperatorClosing |= openShifts[i].Level == ShiftLevel.Primary
                    && openShifts[i].ShopID == otherShift.ShopID 
                    && openShifts[i].Open;
            }
            // Same identity per Equals, so only the closing state can differ.
            if (originalShift.Equals(otherShift))
            {
                // Differing closing dates from a remote peer are reconciled by rules; otherwise
                // the incoming copy replaces the existing one below.
                if (originalShift.ClosingDate != otherShift.ClosingDate && otherShiftIsRemote)
                {
                    string trcMsg;
                    if (otherShift.Type == ClosingType.ByOperator)
                    {
                        // Exactly one of the two is open. The closed one wins and takes the later
                        // of the two closing dates, which matters when the open one holds a later
                        // fake closing date.
                        if (originalShift.Open ^ otherShift.Open)
                        {
                            mergeShiftsResult = (originalShift.Open ? MergeShiftResult.Other : MergeShiftResult.Original);
                            mergedShift = (mergeShiftsResult == MergeShiftResult.Original ? originalShift : otherShift);
                            DbShift notMergedShift = (mergeShiftsResult == MergeShiftResult.Original ? otherShift : originalShift);
                            if (mergedShift.ClosingDate < notMergedShift.ClosingDate)
                                mergedShift.ClosingDate = notMergedShift.ClosingDate;
                            trcMsg = String.Format("Merging {0} and {1}: they are the same shift, {2} wins because it is closed", originalShift, otherShift, mergedShift);
                        }
                        else
                        {
                            // Both open or both closed. The original wins if it is closed and
                            // closes later. It also wins if it is open and either truly open, or
                            // both dates are fake and the original's is later. Otherwise the
                            // incoming shift wins.
                            mergeShiftsResult = (
                                (!originalShift.Open && originalShift.ClosingDate > otherShift.ClosingDate)
                                || (originalShift.Open && (!originalShift.IsFakeClosingDate || (otherShift.IsFakeClosingDate && originalShift.ClosingDate > otherShift.ClosingDate)))
                                    ? MergeShiftResult.Original : MergeShiftResult.Other);
                            mergedShift = (mergeShiftsResult == MergeShiftResult.Other ? otherShift : originalShift);
                            mergedShift.ComposeFakeClosingDate(originalShift, otherShift);
                            trcMsg = String.Format("{0} and {1}: they are the same shift, {2} wins because it is wider", originalShift, otherShift, mergedShift);
                        }
                    }
                    else
                    {
                        // Equal shifts of another type with conflicting closing dates are not
                        // reconciled; the incoming remote shift is ignored.
                        trcMsg = String.Format("{0} and {1}: they are the same shift, but they cannot be merged because {2} is not a mergeable shift type", originalShift, otherShift, otherShift.Type);
                        mergeShiftsResult = MergeShiftResult.IgnoredP2P;
                    }
                    Trace.Trc(trcMsg);
                }
                else
                {
                    // Local, or with the same closing date: the incoming shift replaces the
                    // existing one.
                    mergeShiftsResult = MergeShiftResult.Other;
                    mergedShift = otherShift;
                    mergedShift.ComposeFakeClosingDate(originalShift, otherShift);
                    Trace.TrcFull("Merging shifts {0} and {1}: they are the same shift, {2} wins (legacy)", originalShift, otherShift, mergedShift);
                }
            }
            else if (originalShift.IsMergeable && otherShift.IsMergeable 
                && originalShift.Level == otherShift.Level 
                && originalShift.OperatorID == otherShift.OperatorID 
                && originalShift.ShopID == otherShift.ShopID
                && !(originalShift.Training ^ otherShift.Training))
            {
                // Different shifts combine only when both are mergeable and share level, operator,
                // shop and training flag. Case I: the original is closed at or before the other
                // opens, so they do not overlap and both are kept. The exception is an open remote
                // shift with no open primary, which is ignored.
                if (!originalShift.Open && originalShift.ClosingDate <= otherShift.OpeningDate)
                {
                    if (otherShift.Open && !otherShiftIsForPrimaryShopOrForTOvsOperatorClosing && otherShiftIsRemote)
                    {
                        Trace.Trc("I) Ignoring {0} from P2P because no open primary shift", otherShift);
                        mergeShiftsResult = MergeShiftResult.IgnoredP2P;
                    }
                    else
                    {
                        Trace.TrcFull("I) Merging {0} and {1}: they do not overlap, both will be kept", originalShift, otherShift);
                        mergeShiftsResult = MergeShiftResult.NotMerged;
                    }
                }
                else if ((originalShift.OpeningDate <= otherShift.OpeningDate 
                        && (
                            (originalShift.Open && !originalShift.IsFakeClosingDate) ||
                            (otherShift.ClosingDate > DateTime.MinValue && originalShift.ClosingDate >= otherShift.ClosingDate)
                        ))
                    )
                {
                    // Case II: the original opens no later, and it is either truly open or closes
                    // no earlier than the other, which has a closing date. The original contains
                    // the other and is kept (Original).
                    if (originalShift.Open && !otherShiftIsForPrimaryShopOrForTOvsOperatorClosing && otherShiftIsRemote)
                    {
                        Trace.Trc("II) Ignoring {0} from P2P because no open primary shift", otherShift);
                        mergeShiftsResult = MergeShiftResult.IgnoredP2P;
                    }
                    else
                    {
                        Trace.Trc("II) Merging {0} and {1}: the first contains the second, the latter will be discarded", originalShift, otherShift);
                        mergedShift = originalShift;
                        mergedShift.ComposeFakeClosingDate(originalShift, otherShift);
                        mergeShiftsResult = MergeShiftResult.Original;
                    }
                }
                else if (otherShift.OpeningDate <= originalShift.OpeningDate
                        && (
                            (otherShift.Open && !otherShift.IsFakeClosingDate) ||
                            (originalShift.ClosingDate > DateTime.MinValue && otherShift.ClosingDate >= originalShift.ClosingDate)
                        )
                    )
                {
                    // Case III mirrors case II: the other contains the original and is kept
                    // (Other).
                    if (otherShift.Open && !otherShiftIsForPrimaryShopOrForTOvsOperatorClosing && otherShiftIsRemote)
                    {
                        Trace.Trc("III) Ignoring {0} from P2P because no open primary shift", otherShift);
                        mergeShiftsResult = MergeShiftResult.IgnoredP2P;
                    }
                    else
                    {
                        Trace.Trc("III) Merging {0} and {1}: the first is contained in the second, the first will be discarded", originalShift, otherShift);
                        mergedShift = otherShift;
                        mergedShift.ComposeFakeClosingDate(originalShift, otherShift);
                        mergeShiftsResult = MergeShiftResult.Other;
                    }
                }
                else if ((!originalShift.Open || originalShift.IsFakeClosingDate)
                         && originalShift.OpeningDate < otherShift.OpeningDate && originalShift.ClosingDate >= otherShift.OpeningDate
                         && (originalShift.ClosingDate < otherShift.ClosingDate || otherShift.Open)
                    )
                {
                    // Case IV: the original (closed, or with a fake close) opens first and ends
                    // inside the other, or before an open other. It keeps its opening and takes
                    // the other's closing data (Merged).
                    if (otherShift.Open && !otherShiftIsForPrimaryShopOrForTOvsOperatorClosing && otherShiftIsRemote)
                    {
                        Trace.Trc("IV) Ignoring {0} from P2P because no open primary shift", otherShift);
                        mergeShiftsResult = MergeShiftResult.IgnoredP2P;
                    }
                    else
                    {
                        Trace.Trc("IV) Merging {0} and {1}: shifts intersects, the first is older - merging closing data from the second", originalShift, otherShift);
                        mergedShift = originalShift;
                        CopyShiftClosingData(otherShift, mergedShift);
                        mergeShiftsResult = MergeShiftResult.Merged;
                    }
                }
                else if ((!otherShift.Open || otherShift.IsFakeClosingDate)
                         && otherShift.OpeningDate < originalShift.OpeningDate && otherShift.ClosingDate >= originalShift.OpeningDate
                         && (otherShift.ClosingDate < originalShift.ClosingDate || originalShift.Open)
                    )
                {
                    // Case V mirrors case IV, with the other as the older shift. Pairs matching
                    // none of these cases stay NotMerged.
                    if (originalShift.Open && !otherShiftIsForPrimaryShopOrForTOvsOperatorClosing && otherShiftIsRemote)
                    {
                        Trace.Trc("V) Ignoring {0} from P2P because no open primary shift", otherShift);
                        mergeShiftsResult = MergeShiftResult.IgnoredP2P;
                    }
                    else
                    {
                        Trace.Trc("V) Merging {0} and {1}: shifts intersects, the second is older - merging closing data from the first", originalShift, otherShift);
                        mergedShift = otherShift;
                        CopyShiftClosingData(originalShift, mergedShift);
                        mergeShiftsResult = MergeShiftResult.Merged;
                    }
                }
            }
            // The winner is flagged as modified offline if either input was.
            if (mergedShift != null)
                mergedShift.ModifiedOffline = originalShift.ModifiedOffline || otherShift.ModifiedOffline;
            // Any accepted merge upgrades to Merged when the winner takes a better drawer count
            // from the other shift. IgnoredP2P leaves mergedShift null, so MergeDrawerCounts
            // changes nothing in that case.
            if (mergeShiftsResult != MergeShiftResult.NotMerged && MergeDrawerCounts(originalShift, otherShift, ref mergedShift))
                mergeShiftsResult = MergeShiftResult.Merged;
            return mergeShiftsResult;
        }

        public bool IsMergeable
        {
            get
            {
                // Only operator shifts not bound to a till take part in merging and defragmenting.
                return Type == ClosingType.ByOperator && TillID == 0;
            }
        }

        /// <summary>
        /// Sets this shift's fake flag after a merge. With no closing date it is not fake;
        /// otherwise the date is fake only if neither source had a real close. Example: A closed
        /// for real and B open gives false, so the real close stands.
        /// </summary>
        void ComposeFakeClosingDate(DbShift shiftA, DbShift shiftB)
        {
            if (ClosingDate == DateTime.MinValue)
            {
                IsFakeClosingDate = false;
            }
            else
            {
                IsFakeClosingDate = (shiftA.Open || shiftA.IsFakeClosingDate) && (shiftB.Open || shiftB.IsFakeClosingDate);
            }
        }

        /// <summary>
        /// Exposes IsFakeClosingDate under the name used in the class's FieldNameConversionMapping
        /// attribute.
        /// </summary>
        public bool MayBeOutdated { get { return this.IsFakeClosingDate; } }

        /// <summary>
        /// Offers the drawer counts of both inputs to the winner, which is one of them. Comparing
        /// the winner with itself never changes anything, so in effect only the other shift's
        /// counts are tested. Only the last trace message of each kind is kept, and it is logged
        /// only when something changed. Returns false if any argument is null.
        /// </summary>
        static bool MergeDrawerCounts(DbShift originalShift, DbShift otherShift, ref DbShift mergedShift)
        {
            bool merged = false;
            if (originalShift != null && otherShift != null && mergedShift != null)
            {
                DbShift[] shifts = new DbShift[] { originalShift, otherShift };
                string initialDCTrcMsg = "";
                string finalDCTrcMsg = "";
                foreach (DbShift shift in shifts)
                {
                    merged |= GetBestDrawerCount(shift, true, ref mergedShift.InitialDrawerCount, ref mergedShift.InitialDrawerCountItems, ref initialDCTrcMsg);
                    merged |= GetBestDrawerCount(shift, false, ref mergedShift.FinalDrawerCount, ref mergedShift.FinalDrawerCountItems, ref finalDCTrcMsg);
                }
                if (merged)
                {
                    if (!string.IsNullOrEmpty(initialDCTrcMsg))
                        Trace.Trc(initialDCTrcMsg);
                    if (!string.IsNullOrEmpty(finalDCTrcMsg))
                        Trace.Trc(finalDCTrcMsg);
                }
            }
            return merged;
        }

        /// <summary>
        /// Takes the checked shift's count, together with its item list, when the best is null and
        /// the checked count is not. It also does so when the checked count is real and the best is
        /// dummy or worse: an earlier timestamp wins for initial, a later one for final. Example:
        /// initial counts at 08:00 and 09:00 keep 08:00. A null or dummy checked count never
        /// replaces a non-null one.
        /// </summary>
        static bool GetBestDrawerCount(DbShift shiftToCheck, bool isInitial, ref DbDrawerCount bestDrawerCount, ref ArrayList bestDrawerCountItems, ref string trcMsg)
        {
            bool merged = false;
            DbDrawerCount shiftToCheckDrawerCount = isInitial ? shiftToCheck.InitialDrawerCount : shiftToCheck.FinalDrawerCount;
            if ((bestDrawerCount == null && shiftToCheckDrawerCount != null) ||
                (!IsDummyDrawerCount(shiftToCheckDrawerCount) &&
                    (
                        IsDummyDrawerCount(bestDrawerCount) ||
                        ((isInitial && shiftToCheckDrawerCount.TimeStamp < bestDrawerCount.TimeStamp) || (!isInitial && shiftToCheckDrawerCount.TimeStamp > bestDrawerCount.TimeStamp))
                    )
                )
                )
            {
                bestDrawerCount = shiftToCheckDrawerCount;
                bestDrawerCountItems = isInitial ? shiftToCheck.InitialDrawerCountItems : shiftToCheck.FinalDrawerCountItems;
                trcMsg = String.Format("{1} drawer count having timestamp {2} taken from shift {0}", shiftToCheck, isInitial ? "Initial" : "Final", bestDrawerCount.TimeStamp);
                merged = true;
            }
            return merged;
        }


        /// <summary>
        /// A count is dummy when missing, or when all five counted amounts are zero; other fields
        /// are not examined.
        /// </summary>
        public static bool IsDummyDrawerCount(DbDrawerCount dc)
        {
            return dc == null || (dc.CountedVouchersAmount == Decimal.Zero && dc.CountedCurrenciesAmount == Decimal.Zero
                && dc.CountedCreditCardsAmount == Decimal.Zero && dc.CountedChequesAmount == Decimal.Zero
                && dc.CountedCashAmount == Decimal.Zero);
        }

        /// <summary>
        /// Copies closing date, closing number and forced-close flag from src to dest. The shallow
        /// clone preserves dest's prior state, because overwriting ClosingDate can change
        /// dest.Open, and ComposeFakeClosingDate needs the old open and fake state. Fiscal figures
        /// are copied only when src has a fiscal printer serial number; otherwise dest keeps its
        /// own.
        /// </summary>
        static void CopyShiftClosingData(DbShift srcShift, DbShift destShift)
        {
            DbShift tmpShift = (DbShift)destShift.MemberwiseClone();
            destShift.ClosingDate = srcShift.ClosingDate;
            destShift.ClosingNum = srcShift.ClosingNum;
            destShift.ForcedClose = srcShift.ForcedClose;
            destShift.ComposeFakeClosingDate(srcShift, tmpShift);
            if (!string.IsNullOrEmpty(srcShift.FiscalPrinterSerialNum))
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
        /// Orders open shifts before closed ones, then newer openings first; a null argument sorts
        /// after this shift. It never returns 0, even for equal openings.
        /// </summary>
        public int CompareTo(object obj)
        {
            DbShift otherShift = obj as DbShift;
            if (otherShift == null)
                return -1;
            if (Open && !otherShift.Open)
                return -1;
            if (!Open && otherShift.Open)
                return 1;
            if (this.OpeningDate > otherShift.OpeningDate)
                return -1;
            return 1;
        }
    }

    /// <summary>
    /// Row of printout_templates: Code is the unique key and Type tells which kind of printout the
    /// template is for.
    /// </summary>
    [DbTable("printout_templates")]
    public class DbPrintoutTemplate : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("template")]
        public string Template;
        [DbField("template_type")]
        public DbPrintoutTemplate.TemplateType Type;
        [DbField("increment_printcount")]
        public bool IncrementPrintcount;

        public enum TemplateType
        {
            Bill = 1,
            FiscalBill = 2,
            Journal = 3,
            ReceiptOrIvoice = 4,
            ProductionCenter = 5,
            PrintJob = 6,
            Withrawal = 7,
            PresenceControl = 8,
            DrawerCount = 10
        }
    }

    /// <summary>
    /// Row of report_templates: the template text with filter flags for operator, till and shop, a
    /// date-editing flag and a local-database flag, plus a print mode and a report start point.
    /// </summary>
    [DbTable("report_templates")]
    public class DbReportTemplate : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("template")]
        public string Template;
        [DbField("use_local_db")]
        public bool UseLocalDB;
        [DbField("operator_filter")]
        public bool OperatorFilter;
        [DbField("till_filter")]
        public bool TillFilter;
        [DbField("shop_filter")]
        public bool ShopFilter;
        [DbField("can_edit_dates")]
        public bool CanEditDate;
        [DbField("print_mode")]
        public DbReportTemplate.PrintModes PrintMode;
        [DbField("start_date")]
        public DbReportTemplate.ReportStart StartDate;

        /// <summary>
        /// Point from which the report period begins.
        /// </summary>
        public enum ReportStart
        {
            DayStart = 1,
            PrimaryShiftStart = 2,
            SecondaryShiftStart = 3,
            BookkeepingDate = 4
        }

        public enum PrintModes
        {
            Print = 0,
            ShowPreview = 1,
            OnlyJournal = 2
        }
    }
}
