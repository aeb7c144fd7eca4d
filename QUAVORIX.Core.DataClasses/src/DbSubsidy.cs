/*
 * Holds one row of the subsidies table as a LocalDBClassBase record whose public fields are bound
 * to columns by DbField attributes. It also carries runtime state that no attribute binds: groups,
 * lunch-value overrides, amounts and a passage limit. A caller first activates the subsidy with
 * SetValidity, which stores the bookkeeping and solar dates and a daily window in minutes; the
 * CurrentPeriod properties and the parameterless period methods then read that private state. All
 * period arithmetic goes through the static ScalingPeriodStart and ScalingPeriodEnd, which map a
 * date and a ScalingPeriod to the bounds of the calendar period holding it, with ScaledPeriod used
 * for scaling and CheckPeriod for checking. The two classes after it are row types for
 * subsidy_validities and subsidy_groups, each keyed by subsidy_id together with other columns.
 */
using System;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Code is the only field marked as a unique key member; ID carries no such flag.
    /// </summary>
    [DbTable("subsidies")]
    public class DbSubsidy : LocalDBClassBase
    {
        #region DEFINE AND PROPERTIES------------------------------------------
        /// <summary>
        /// The explicit numbers are what subsidy_type holds, so renumbering or reusing one changes
        /// how stored rows read back.
        /// </summary>
        public enum Types { Meal = 1, Value = 2, Guest = 3, ScaledValue = 4, Seasonal = 5, CouponBalance = 6, SubsidyPassages = 7, SubsidyPassagesTotalPrice = 8, SubsidyScalablePassages = 9, SubsidyScalablePassagesPeriod = 10, Unlimited = 11, UnlimitedNoPrepay = 12, ReducedPriceSubsidy = 13, FreeBeverage = 14 }
        /// <summary>
        /// NONE, DAY, WEEK and MONTH share the values of Transaction, Day, Week and Month, so the
        /// switches below handle them; 8 is unused, and Unlimited (9) and Lifetime (10) have no
        /// case there, so both period calculations throw for them.
        /// </summary>
        public enum ScalingPeriod { Transaction = 0, Day = 1, Week = 2, Month = 3, Quarter = 4, Semester = 5, Year = 6, UserDefined = 7, Unlimited = 9, Lifetime = 10, NONE = Transaction, DAY = Day, WEEK = Week, MONTH = Month };
        /// <summary>
        /// How long a subsidy's passages count (subsidies.validity_period): the numbers of the
        /// CollectiviteFrance plug-in's own Validities, AlwaysValid the next free one.
        /// </summary>
        public enum Validities { NotAvailable = 0, Day = 1, Month = 2, Passage = 3, AlwaysValid = 4 }

        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("is_valid")]
        public bool IsValid;
        [DbField("notes1")]
        public string Notes1;
        [DbField("notes2")]
        public string Notes2;
        [DbField("subsidy_type")]
        public Types Type;
        /// <summary>
        /// Declares 0 as its null value, as do the other optional article, popup, discount and
        /// price level ids below.
        /// </summary>
        [DbField("balance_article_id", Nullable = true, NullValue = 0)]
        public int SubsidyBalanceArticleID;
        /// <summary>
        /// Has no DbField attribute, so it is not one of the column-bound fields.
        /// </summary>
        public string SubsidyBalanceArticleCode;
        [DbField("fixed_share_article_id", Nullable = true, NullValue = 0)]
        public int FixedShareArticleID;
        [DbField("fixed_share_popup_layer_id", Nullable = true, NullValue = 0)]
        public int FixedSharePopupID;
        [DbField("fixed_share_amount", Nullable = true, NullValue = 0)]
        public decimal FixedShareAmount;
        [DbField("meal_article_id", Nullable = true, NullValue = 0)]
        public int MealArticleID;
        [DbField("meal_article_popup_layer_id", Nullable = true, NullValue = 0)]
        public int MealPopupID;
        [DbField("discount_id", Nullable = true, NullValue = 0)]
        public int DiscountID;
        [DbField("pricelevel_id", Nullable = true, NullValue = 0)]
        public int PricelevelID;
        [DbField("payment_id")]
        public int PaymentID;
        [DbField("allow_manual_discounts")]
        public bool AllowManualDiscounts;
        [DbField("no_warning_messages")]
        public bool NoWarningMessages;
        [DbField("prompt_amount")]
        public bool PromptAmount;
        /// <summary>
        /// The three card flags start true, so an instance built in code rather than read from a
        /// row allows every card kind.
        /// </summary>
        [DbField("prepayment_cards")]
        public bool PrepaymentCardsAllowed = true;
        [DbField("credit_cards")]
        public bool CreditCardsAllowed = true;
        [DbField("identification_cards")]
        public bool IdentificationCardsAllowed = true;
        /// <summary>
        /// LunchValueFrom starts at 0 and LunchValueTo at decimal.MaxValue, while both declare -1
        /// as their null value, so a new instance and a null column do not give the same range.
        /// </summary>
        [DbField("lunch_value_from", Nullable = true, NullValue = -1)]
        public decimal LunchValueFrom;
        [DbField("lunch_value_to", Nullable = true, NullValue = -1)]
        public decimal LunchValueTo = decimal.MaxValue;
        /// <summary>
        /// ScaledPeriod drives ScalingPeriodStart/End and CheckPeriod drives CheckPeriodStart/End;
        /// both go through the same static switches and share SeasonStartDay and SeasonEndDay when
        /// UserDefined.
        /// </summary>
        [DbField("scaling_period")]
        public ScalingPeriod ScaledPeriod;
        [DbField("check_period")]
        public ScalingPeriod CheckPeriod;
        [DbField("check_amount")]
        public decimal CheckAmount;
        /// <summary>
        /// Day numbers of a 365-day year, 1 being 1 January, read only for UserDefined periods; in
        /// leap years numbers from 60 on are shifted one day so they keep their calendar date,
        /// which leaves 29 February without a number.
        /// </summary>
        [DbField("season_start_day", Nullable = true, NullValue = 0)]
        public int SeasonStartDay;
        [DbField("season_end_day", Nullable = true, NullValue = 0)]
        public int SeasonEndDay;

        /// <summary>
        /// Not column-bound: these arrays and the three values below are runtime state, assigned
        /// from outside this class.
        /// </summary>
        public DbSubsidyGroup[] SubsidyGroups;
        public DbSubsidyArticleLunchvalue[] LunchValuesOverride;

        public decimal Amount;
        public decimal MaxAmount;
        /// <summary>
        /// Written by SetPassagesLimit and AccountForPassages; it is 0 after an unlimited
        /// SetPassagesLimit, so read it together with ArePassagesLimited.
        /// </summary>
        public int MaxPassagesNumber;

        /// <summary>
        /// Activation state written only by SetValidity; before that call both dates are
        /// DateTime.MinValue and both times 0.
        /// </summary>
        private DateTime activationSolarDate;
        private DateTime activationBookkeepingDate;
        /// <summary>
        /// Minutes after midnight; the CurrentPeriod properties take the solar date when the start
        /// is not greater than the end, and the bookkeeping date otherwise.
        /// </summary>
        private int validityStartTime;
        private int validityEndTime;
        /// <summary>
        /// False by default, so a fresh instance counts as limited with MaxPassagesNumber 0.
        /// </summary>
        private bool passagesUnlimited;

        /// <summary>
        /// Code and description together, as the messages show the subsidy.
        /// </summary>
        public string CodeDescription
        {
            // Plain concatenation: code 12 and description "Lunch" give "12 - Lunch", and a null
            // Description gives "12 - ".
            get { return Code + " - " + Description; }
        }
        /// <summary>
        /// The discount that settles the subsidy (discount_id).
        /// </summary>
        public int SettleDiscountId
        {
            get { return DiscountID; }
        }
        /// <summary>
        /// The bookkeeping date the subsidy was activated on (see SetValidity).
        /// </summary>
        public DateTime ActivationDate
        {
            // Midnight of the bookkeeping date, since SetValidity drops the time;
            // DateTime.MinValue before SetValidity.
            get { return activationBookkeepingDate; }
        }
        /// <summary>
        /// False once a validity without passages removed the limit.
        /// </summary>
        public bool ArePassagesLimited
        {
            get { return !passagesUnlimited; }
        }
        #endregion

        /// <summary>
        /// A null number removes the passage limit (MaxPassagesNumber back to 0); a null amount
        /// leaves MaxAmount as it is.
        /// </summary>
        public void SetPassagesLimit(int? maxPassagesNumber, decimal? maxAmount)
        {
            // The flag is reset on every call, so a later call with a number makes the passages
            // limited again.
            passagesUnlimited = !maxPassagesNumber.HasValue;
            // Replaces any total built by AccountForPassages: SetPassagesLimit(5, null) followed
            // by AccountForPassages(3) twice gives 11.
            MaxPassagesNumber = maxPassagesNumber ?? 0;
            if (maxAmount.HasValue)
                MaxAmount = maxAmount.Value;
        }
        /// <summary>
        /// Adds the passages of one more validity to the limit, while there is one.
        /// </summary>
        public void AccountForPassages(int passages)
        {
            // Call order matters: passages added before SetPassagesLimit are overwritten by it,
            // and after a null limit they are dropped.
            if (!passagesUnlimited)
                MaxPassagesNumber += passages;
        }
        /// <summary>
        /// The bookkeeping date stands for the solar date too.
        /// </summary>
        public void SetValidity(DateTime bookkeepingDate, int fromMinute, int toMinute)
        {
            // With both dates equal, the CurrentPeriod properties get the same date whichever
            // branch of their time test they take.
            SetValidity(bookkeepingDate, bookkeepingDate, fromMinute, toMinute);
        }

        public void SetValidity(DateTime bookkeepingDate, DateTime solarDate, int fromMinute, int toMinute)
        {
            // Both dates are stored without their time, so period results start from midnight
            // except for the minutes CurrentPeriodStart adds.
            this.activationBookkeepingDate = bookkeepingDate.Date;
            this.activationSolarDate = solarDate.Date;
            this.validityStartTime = fromMinute;
            this.validityEndTime = toMinute;
        }

        #region VALIDITY DATES----------------------------------------------------
        [Obsolete("Please use CurrentPeriodStartDate, CurrentPeriodStartTimeSeconds instead of this!")]
        public DateTime CurrentPeriodStart
        {
            get
            {
                // Example: a 480 to 1200 window uses the solar date, and 1320 to 360 uses the
                // bookkeeping date. The period start is cut to midnight and the start minutes are
                // added, so 480 with a Month period in mid March gives 1 March 08:00; for
                // Transaction the base is DateTime.MaxValue, giving 31 December 9999 plus the
                // minutes.
                DateTime returnValue = this.ScalingPeriodStart(validityStartTime <= validityEndTime ? activationSolarDate : activationBookkeepingDate);
                returnValue = returnValue.Date;
                return returnValue.AddMinutes(this.validityStartTime);
            }
        }
        public DateTime CurrentPeriodEndDate
        {
            get
            {
                // Same date choice as CurrentPeriodStart but no minutes are added; Transaction
                // yields DateTime.MinValue.
                return this.ScalingPeriodEnd(validityStartTime <= validityEndTime ? activationSolarDate : activationBookkeepingDate).Date;
            }
        }
        public DateTime CurrentPeriodStartDate
        {
            get
            {
                // Goes through CurrentPeriodStart, so it takes that property's date choice and is
                // 31 December 9999 for Transaction.
                return CurrentPeriodStart.Date;
            }
        }
        public int CurrentPeriodStartTimeSeconds
        {
            get
            {
                // Minutes to seconds, e.g. 480 becomes 28800; the result does not depend on the
                // period.
                return validityStartTime * 60;
            }
        }
        public int CurrentPeriodEndTimeSeconds
        {
            get
            {
                return validityEndTime * 60;
            }
        }
        /// <summary>
        /// Determines Scaling Period Start Date
        /// </summary>
        /// <param name="activationBookkepingDate">Sales date - Cash registrar of activation</param>
        public DateTime ScalingPeriodStart()
        {
            // These four parameterless forms always use the bookkeeping date, unlike the
            // CurrentPeriod properties, which may use the solar date.
            return ScalingPeriodStart(activationBookkeepingDate);
        }
        public DateTime ScalingPeriodEnd()
        {
            return ScalingPeriodEnd(activationBookkeepingDate);
        }
        public DateTime CheckPeriodStart()
        {
            return CheckPeriodStart(activationBookkeepingDate);
        }
        public DateTime CheckPeriodEnd()
        {
            return CheckPeriodEnd(activationBookkeepingDate);
        }
        public DateTime ScalingPeriodStart(DateTime activationBookkepingDate)
        {
            // SeasonStartDay and SeasonEndDay are int fields, so the instance overloads never pass
            // null and the static null checks can only throw for direct static callers.
            return ScalingPeriodStart(activationBookkepingDate, this.ScaledPeriod, this.SeasonStartDay, this.SeasonEndDay);
        }
        /// <summary>
        /// Determines Scaling Period Start Date passing the scaled period instead of subsidy instance property
        /// </summary>
        /// <param name="activationBookkepingDate">Sales date - Cash registrar of activation</param>
        /// <param name="scaledPeriod">Scaling period instead of subsidy instance property</param>
        public DateTime ScalingPeriodStart(DateTime activationBookkepingDate, ScalingPeriod scaledPeriod)
        {
            return ScalingPeriodStart(activationBookkepingDate, scaledPeriod, this.SeasonStartDay, this.SeasonEndDay);
        }
        /// <summary>
        /// Determines Scaling Period End Date
        /// </summary>
        /// <param name="activationBookkepingDate">Sales date - Cash registrar of activation</param>
        public DateTime ScalingPeriodEnd(DateTime activationBookkepingDate)
        {
            return ScalingPeriodEnd(activationBookkepingDate, this.ScaledPeriod, this.SeasonEndDay);
        }
        /// <summary>
        /// Determines Scaling Period End Date passing the scaled period instead of subsidy instance property
        /// </summary>
        /// <param name="activationBookkepingDate">Sales date - Cash registrar of activation</param>
        /// <param name="scaledPeriod">Scaling period instead of subsidy instance property</param>
        public DateTime ScalingPeriodEnd(DateTime activationBookkepingDate, ScalingPeriod scaledPeriod)
        {
            return ScalingPeriodEnd(activationBookkepingDate, scaledPeriod, this.SeasonEndDay);
        }
        /// <summary>
        /// Determines Check Period Start Date
        /// </summary>
        /// <param name="activationBookkepingDate">Sales date - Cash registrar of activation</param>
        public DateTime CheckPeriodStart(DateTime activationBookkepingDate)
        {
            // The check period reuses the scaling routines with CheckPeriod, so it follows the
            // same calendar rules and the same season days.
            return ScalingPeriodStart(activationBookkepingDate, this.CheckPeriod, this.SeasonStartDay, this.SeasonEndDay);
        }
        /// <summary>
        /// Determines Check Period End Date
        /// </summary>
        /// <param name="activationBookkepingDate">Sales date - Cash registrar of activation</param>
        public DateTime CheckPeriodEnd(DateTime activationBookkepingDate)
        {
            return ScalingPeriodEnd(activationBookkepingDate, this.CheckPeriod, this.SeasonEndDay);
        }
        #endregion

        #region METHODS SHARED BY LIBRARY-----------------------------------------
        /// <summary>
        /// Determines Scaling Period Start Date
        /// </summary>
        /// <param name="activationBookkepingDate">Sales date - Cash registrar of activation</param>
        /// <param name="periodLength">Scaling period</param>
        /// <param name="seasonStartDay">Subsidy Season Start</param>
        /// <param name="seasonEndDay">Subsidy Season End</param>
        public static DateTime ScalingPeriodStart(DateTime activationBookkepingDate, ScalingPeriod periodLength, int? seasonStartDay, int? seasonEndDay)
        {
            // Transaction has no case body, so it returns DateTime.MaxValue as its start, the
            // counterpart of the DateTime.MinValue end.
            DateTime returnValue = DateTime.MaxValue;
            switch (periodLength)
            {
                case ScalingPeriod.Transaction:
                    break;
                case ScalingPeriod.Day:
                    // Day and Week keep any time of day on the input; the month-based cases and
                    // UserDefined build a midnight date.
                    returnValue = activationBookkepingDate;
                    break;
                case ScalingPeriod.Week:
                    // Weeks run Monday to Sunday: the offset counts days back to Monday, so a
                    // Wednesday goes back 2 and a Sunday back 6.
                    int dayOfWeek = activationBookkepingDate.DayOfWeek == DayOfWeek.Monday ? 0 :
                                         activationBookkepingDate.DayOfWeek == DayOfWeek.Tuesday ? 1 :
                                         activationBookkepingDate.DayOfWeek == DayOfWeek.Wednesday ? 2 :
                                         activationBookkepingDate.DayOfWeek == DayOfWeek.Thursday ? 3 :
                                         activationBookkepingDate.DayOfWeek == DayOfWeek.Friday ? 4 :
                                         activationBookkepingDate.DayOfWeek == DayOfWeek.Saturday ? 5 : 6;
                    returnValue = activationBookkepingDate.AddDays(-dayOfWeek);
                    break;
                case ScalingPeriod.Month:
                    returnValue = new DateTime(activationBookkepingDate.Year, activationBookkepingDate.Month, 1);
                    break;
                case ScalingPeriod.Quarter:
                    // Quarters start in January, April, July and October; 15 August maps to 1
                    // July.
                    returnValue = new DateTime(activationBookkepingDate.Year, activationBookkepingDate.Month <= 3 ? 1 :
                                                                              activationBookkepingDate.Month <= 6 ? 4 :
                                                                              activationBookkepingDate.Month <= 9 ? 7 : 10, 1);
                    break;
                case ScalingPeriod.Semester:
                    returnValue = new DateTime(activationBookkepingDate.Year, activationBookkepingDate.Month <= 6 ? 1 : 7, 1);
                    break;
                case ScalingPeriod.Year:
                    returnValue = new DateTime(activationBookkepingDate.Year, 1, 1);
                    break;
                case ScalingPeriod.UserDefined:
                    // Only null is rejected; any int is used as an offset from 1 January, so 0
                    // gives 31 December of the previous year.
                    if (!seasonStartDay.HasValue)
                    {
                        throw new ApplicationException("User defined period not managed: season start day is null!");
                    }

                    // Example: start day 100 gives 10 April both in a leap year (1 January + 100
                    // days) and in a common year (1 January + 99 days).
                    if (seasonStartDay >= 60 && DateTime.IsLeapYear(activationBookkepingDate.Year))
                    {
                        returnValue = new DateTime(activationBookkepingDate.Year, 1, 1).AddDays(seasonStartDay.Value);
                    }
                    else
                    {
                        returnValue = new DateTime(activationBookkepingDate.Year, 1, 1).AddDays(seasonStartDay.Value - 1);
                    }

                    // An end day before the start day means the season spans the new year, so a
                    // date before this year's start day belongs to the season that began in the
                    // previous year. Example: start 300, end 60, date in February:
                    // the start moves back one year to late October.
                    if (seasonEndDay < seasonStartDay && activationBookkepingDate.Date < returnValue)
                    {
                        // With a null seasonEndDay the lifted comparison is false and no shift
                        // happens; the test uses the input's date part, so its time of day does
                        // not matter.
                        returnValue = returnValue.AddYears(-1);
                    }
                    break;
                default:
                    throw new ApplicationException(string.Format("Scaling period not managed: {0}!", periodLength));
            }
            return returnValue;
        }
        /// <summary>
        /// Last day of the subsidy's scaling period that holds the date; the date itself when there is
        /// no subsidy or its period has no end (per transaction).
        /// </summary>
        public static DateTime PeriodEndFallback(DbSubsidy subsidy, DateTime date)
        {
            // The end comes from the subsidy's ScaledPeriod and SeasonEndDay at the date's
            // midnight; Unlimited and Lifetime still throw from here.
            DateTime end = subsidy == null ? DateTime.MinValue : subsidy.ScalingPeriodEnd(date.Date);
            // DateTime.MinValue is the Transaction result of ScalingPeriodEnd, so that case and a
            // null subsidy both give the input date at midnight.
            return end == DateTime.MinValue ? date.Date : end;
        }

        /// <summary>
        /// Determines Scaling Period End Date
        /// </summary>
        /// <param name="activationBookkepingDate">Sales date - Cash registrar of activation</param>
        /// <param name="periodLength">Scaling period</param>
        /// <param name="seasonEndDay">Subsidy Season End</param>
        public static DateTime ScalingPeriodEnd(DateTime activationBookkepingDate, ScalingPeriod periodLength, int? seasonEndDay)
        {
            // Transaction has no case body, so it returns DateTime.MinValue as its end.
            DateTime returnValue = DateTime.MinValue;
            switch (periodLength)
            {
                case ScalingPeriod.Transaction:
                    break;
                case ScalingPeriod.Day:
                    returnValue = activationBookkepingDate;
                    break;
                case ScalingPeriod.Week:
                    // Counts days forward to Sunday, closing the Monday-to-Sunday week of
                    // ScalingPeriodStart: a Monday moves 6 days and a Sunday stays.
                    int daysToToday = activationBookkepingDate.DayOfWeek == DayOfWeek.Monday ? 6 :
                                            activationBookkepingDate.DayOfWeek == DayOfWeek.Tuesday ? 5 :
                                            activationBookkepingDate.DayOfWeek == DayOfWeek.Wednesday ? 4 :
                                            activationBookkepingDate.DayOfWeek == DayOfWeek.Thursday ? 3 :
                                            activationBookkepingDate.DayOfWeek == DayOfWeek.Friday ? 2 :
                                            activationBookkepingDate.DayOfWeek == DayOfWeek.Saturday ? 1 : 0;
                    returnValue = activationBookkepingDate.AddDays(daysToToday);
                    break;
                case ScalingPeriod.Month:
                    // DaysInMonth gives the last day, e.g. 29 for February 2024 and 28 for
                    // February 2023.
                    returnValue = new DateTime(activationBookkepingDate.Year, activationBookkepingDate.Month,
                                               DateTime.DaysInMonth(activationBookkepingDate.Year, activationBookkepingDate.Month));
                    break;
                case ScalingPeriod.Quarter:
                    int month = activationBookkepingDate.Month <= 3 ? 3 :
                                                activationBookkepingDate.Month <= 6 ? 6 :
                                                activationBookkepingDate.Month <= 9 ? 9 : 12;
                    // Quarter end months are 3, 6, 9 and 12, so 15 August gives 30 September.
                    returnValue = new DateTime(activationBookkepingDate.Year, month, DateTime.DaysInMonth(activationBookkepingDate.Year, month));
                    break;
                case ScalingPeriod.Semester:
                    month = activationBookkepingDate.Month <= 6 ? 6 : 12;
                    returnValue = new DateTime(activationBookkepingDate.Year, month, DateTime.DaysInMonth(activationBookkepingDate.Year, month));
                    break;
                case ScalingPeriod.Year:
                    returnValue = new DateTime(activationBookkepingDate.Year, 12, 31);
                    break;
                case ScalingPeriod.UserDefined:
                    if (!seasonEndDay.HasValue)
                    {
                        throw new ApplicationException("User defined period not managed: season end day is null!");
                    }

                    // Same numbering and leap shift as the start, so end day 60 gives 1 March in
                    // any year. No year adjustment is made here, so the end always falls in the
                    // input's year even when seasonEndDay is less than seasonStartDay.
                    if (seasonEndDay >= 60 && DateTime.IsLeapYear(activationBookkepingDate.Year))
                    {
                        returnValue = new DateTime(activationBookkepingDate.Year, 1, 1).AddDays(seasonEndDay.Value);
                    }
                    else
                    {
                        returnValue = new DateTime(activationBookkepingDate.Year, 1, 1).AddDays(seasonEndDay.Value - 1);
                    }
                    break;
                default:
                    throw new ApplicationException(string.Format("Scaling period not managed: {0}!", periodLength));
            }
            return returnValue;
        }
        #endregion
    }

    /// <summary>
    /// subsidy_id, day_of_week, start_time and end_time together form the unique key, so a subsidy
    /// may have several rows for the same day that differ in their times.
    /// </summary>
    [DbTable("subsidy_validities")]
    public class DbSubsidyValidity : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("subsidy_id", IsUniqueKeyMember = true)]
        public int SubsidyID;
        [DbField("day_of_week", IsUniqueKeyMember = true)]
        public Days DayOfWeek;
        /// <summary>
        /// A nullable key member with -1 as its declared null value, while end_time is not
        /// nullable.
        /// </summary>
        [DbField("start_time", IsUniqueKeyMember = true, Nullable = true, NullValue = -1)]
        public int StartTime;
        [DbField("end_time", IsUniqueKeyMember = true)]
        public int EndTime;
        [DbField("max_passages_num")]
        public int MaxPassagesNumber;
        /// <summary>
        /// Starts at int.MinValue, the same number it declares as its null value, so a new instance
        /// and a null column hold the same amount.
        /// </summary>
        [DbField("subsidy_amount", Nullable = true, NullValue = int.MinValue)]
        public decimal SubsidyAmount = int.MinValue;
    }
	
    /// <summary>
    /// Links a subsidy to a group with a subsidized percentage; subsidy_id and group_id together
    /// are the unique key.
    /// </summary>
    [DbTable("subsidy_groups")]
	public class DbSubsidyGroup : LocalDBClassBase
    {
		[DbField("id")]
		public int ID;
		[DbField("subsidy_id", IsUniqueKeyMember = true)]
		public int SubsidyID;
		/// <summary>
		/// group_id may be null, with -1 as its declared null value, and it still counts as a key
		/// member.
		/// </summary>
		[DbField("group_id", IsUniqueKeyMember = true, Nullable = true, NullValue = -1)]
        public int SubsidyGroupID;
		[DbField("subsidized_percent")]
		public decimal SubsidizedPercent;
	}
}
