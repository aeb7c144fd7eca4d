/*
 * Edits a recurring schedule (weekdays, weeks of the month, days of the month, months, a start
 * time, and an optional repeat period with a stop time) and binds it to stored fields through one
 * shared DbController. Each of the four check lists is paired with a DbFieldRepository that holds
 * its selection as a comma-separated ID string. The repository's OnFieldChanged reloads the list,
 * and the list's ItemCheck writes it back; userTriggeredChange stops a load from echoing into the
 * field. The lists are filled in code during construction, so the stored IDs line up with list
 * positions. IsScheduled and NextScheduledDate hand the current selections and times to
 * SchedulingLogic.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using QUAVORIX.Utilities;
using System.Globalization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// This control binds the schedule fields to check lists and editors. The four field
    /// repositories hold each list's selection as comma-separated 1-based IDs, and the list
    /// handlers keep each list and its repository in step in both directions.
    /// </summary>
    public class DbSchedulingControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupControl gbSchedule;
        private DbCheckedListBox clbDaysOfWeek;
        private DbCheckedListBox clbDaysOfMonth;
        private DbCheckedListBox clbDayRecurrencesInMonth;
        private DbCheckedListBox clbMonths;
        private QUAVORIXLabelControl lblLastExecutionTimeStamp;
        private System.Windows.Forms.Panel controlPanel;
        private QUAVORIXLabelControl lblExecutionTime;
        /// <summary>
        /// Besides editing the start time, this editor is the source of the DbController getter;
        /// InitListBoxItems sets its DbValue to a count of minutes.
        /// </summary>
        private DbTimeEdit tmEdtStartTime;
        /// <summary>
        /// Holds the days-of-month selection, for example "1,15,31"; when its field changes,
        /// frDaysOfMonth_OnFieldChanged reloads clbDaysOfMonth.
        /// </summary>
        private DbFieldRepository frDaysOfMonth;
        /// <summary>
        /// Holds the month IDs, for example "1,7" for January and July, and reloads clbMonths
        /// through frMonths_OnFieldChanged.
        /// </summary>
        private DbFieldRepository frMonths;
        /// <summary>
        /// Holds the week-of-month IDs 1 to 5, and reloads clbDayRecurrencesInMonth when its field
        /// changes.
        /// </summary>
        private DbFieldRepository frDayRecurrencesInMonth;
        /// <summary>
        /// Holds the weekday IDs 1 to 7, and reloads clbDaysOfWeek when its field changes.
        /// </summary>
        private DbFieldRepository frDaysOfWeek;
        private DevExpress.XtraTab.XtraTabControl xtcScheduling;
        private DevExpress.XtraTab.XtraTabPage xtpDays;
        private DevExpress.XtraTab.XtraTabPage xtpWeeks;
        private DevExpress.XtraTab.XtraTabPage xtpTime;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private System.Windows.Forms.GroupBox grpRepeatExec;
        private DbCheckEdit chkRepeatExecution;
        /// <summary>
        /// An integer editor whose value is read as a number of minutes by RepeatPeriodMinutes,
        /// IsScheduled and NextScheduledDate.
        /// </summary>
        private DbTextEdit edRepeatPeriodMinutes;
        private QUAVORIXLabelControl lblRepeatEvery;
        private QUAVORIXLabelControl lblRepeatUntil;
        private DbTimeEdit tmEdtStopTime;
        /// <summary>
        /// Set read-only and disabled in InitializeComponent, so it only displays the stored last
        /// execution.
        /// </summary>
        private DbDateEdit edLastExecution;
        private DevExpress.XtraEditors.SplitContainerControl splMain;
        /// <summary>
        /// This separator must match both the join in the ItemCheck handlers and the split in
        /// SetItemsChecked.
        /// </summary>
        private const char Separator = ',';
        /// <summary>
        /// Starts as true, so a check change is written to its field unless a load is in progress.
        /// </summary>
        private bool userTriggeredChange = true;

        public DbSchedulingControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because translation and list filling both work
            // on the controls it creates.
            TranslateControl();
            // Applies the initial enabled state, because CheckedChanged fires only when the check
            // state changes.
            chkRepeat_CheckedChanged(null, null);
        }
        #endregion

        #region Public properties

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public DbController DbController
        {
            // Reading one editor is enough, because the setter gives every bound control the same
            // controller.
            get { return tmEdtStartTime.DbController; }
            set
            {
                // All bound editors and field repositories share one controller.
                tmEdtStartTime.DbController
                    = edLastExecution.DbController
                    = frDayRecurrencesInMonth.DbController
                    = frDaysOfMonth.DbController
                    = frDaysOfWeek.DbController
                    = frMonths.DbController
                    = chkRepeatExecution.DbController
                    = tmEdtStopTime.DbController
                    = edRepeatPeriodMinutes.DbController
                    = value;

                // Registers the copy-back step so the list selections reach the bound fields
                // before user input is checked. The value must not be null.
                value.CheckUserInput += new CheckUserInputEvent(InitFieldRepositoriesFromControlValues);
            }
        }

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameStartTime
        {
            get { return tmEdtStartTime.DbFieldName; }
            set { tmEdtStartTime.DbFieldName = value; }
        }

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameLastExecution
        {
            get { return edLastExecution.DbFieldName; }
            set { edLastExecution.DbFieldName = value; }
        }

        /// <summary>
        /// For the four list fields, the named field stores the whole comma-separated ID string,
        /// not a single value.
        /// </summary>
        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameDaysOfMonth
        {
            get { return frDaysOfMonth.DbFieldName; }
            set { frDaysOfMonth.DbFieldName = value; }
        }

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameDaysOfWeek
        {
            get { return frDaysOfWeek.DbFieldName; }
            set { frDaysOfWeek.DbFieldName = value; }
        }

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameDayRecurrencesInMonth
        {
            get { return frDayRecurrencesInMonth.DbFieldName; }
            set { frDayRecurrencesInMonth.DbFieldName = value; }
        }

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameMonths
        {
            get { return frMonths.DbFieldName; }
            set { frMonths.DbFieldName = value; }
        }

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameRepeatExecution
        {
            get { return chkRepeatExecution.DbFieldName; }
            set { chkRepeatExecution.DbFieldName = value; }
        }

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameStopTime
        {
            get { return tmEdtStopTime.DbFieldName; }
            set { tmEdtStopTime.DbFieldName = value; }
        }

        [System.ComponentModel.Category("QUAVORIX Admin")]
        public string DbFieldNameRepeatPeriodMinutes
        {
            get { return edRepeatPeriodMinutes.DbFieldName; }
            set { edRepeatPeriodMinutes.DbFieldName = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the checked weekday IDs (1 to 7) as strings, in the list's checked-item order.
        /// </summary>
        public string[] SelectedDaysOfWeek
        {
            // An empty array when nothing is checked.
            get { return GetItemsChecked(clbDaysOfWeek); }
        }

        /// <summary>
        /// Returns the checked week-of-month IDs (1 to 5).
        /// </summary>
        public string[] SelectedDayRecurrencesInMonth
        {
            get { return GetItemsChecked(clbDayRecurrencesInMonth); }
        }

        /// <summary>
        /// Returns the checked day-of-month IDs (1 to 31).
        /// </summary>
        public string[] SelectedDaysOfMonth
        {
            get { return GetItemsChecked(clbDaysOfMonth); }
        }

        /// <summary>
        /// Returns the checked month IDs (1 to 12).
        /// </summary>
        public string[] SelectedMonths
        {
            get { return GetItemsChecked(clbMonths); }
        }

        /// <summary>
        /// Returns DateTime.MinValue when the field holds DBNull; otherwise the value is
        /// round-tripped through its string form.
        /// </summary>
        public DateTime LastExecution
        {
            // Parses the text form of the stored value using the current culture.
            get { return edLastExecution.DbValue == DBNull.Value ? DateTime.MinValue : DateTime.Parse(edLastExecution.DbValue.ToString()); }
        }

        public TimeSpan StartTime
        {
            // DbValue holds whole minutes since midnight. For example, 90 gives 01:30.
            get { return new TimeSpan(0, SafeConvert.ToInt32(tmEdtStartTime.DbValue), 0); }
            // Stores TotalMinutes, so 01:30 is written as 90.
            set { tmEdtStartTime.DbValue = value.TotalMinutes; }
        }

        public bool RepeatExecution
        {
            // Reads the check box state, not its stored DbValue; setting a different value raises
            // CheckedChanged, which enables or disables the period and stop editors.
            get { return chkRepeatExecution.Checked; }
            set { chkRepeatExecution.Checked = value; }
        }

        public TimeSpan StopTime
        {
            // Uses the same minutes encoding as StartTime.
            get { return new TimeSpan(0, SafeConvert.ToInt32(tmEdtStopTime.DbValue), 0); }
            // Stores TotalMinutes, so 23:45 is written as 1425.
            set { tmEdtStopTime.DbValue = value.TotalMinutes; }
        }

        public TimeSpan RepeatPeriodMinutes
        {
            // The editor stores a plain count of minutes. For example, 15 gives a period of 00:15.
            get { return new TimeSpan(0, SafeConvert.ToInt32(edRepeatPeriodMinutes.DbValue), 0); }
            // A period of one hour is stored as 60.
            set { edRepeatPeriodMinutes.DbValue = value.TotalMinutes; }
        }

        public bool IsScheduled(DateTime dateToCheck)
        {
            // The selections come from the lists and editors as they are now, not from the
            // repositories, so unsaved checks count. The period is passed as whole minutes, and
            // the last execution is cast straight from DbValue, so that value must already be a
            // DateTime when it is not DBNull.
            return SchedulingLogic.IsScheduled(
                dateToCheck,
                SelectedDaysOfWeek,
                SelectedDayRecurrencesInMonth,
                SelectedDaysOfMonth,
                SelectedMonths,
                StartTime,
                chkRepeatExecution.Checked,
                StopTime,
                SafeConvert.ToInt32(edRepeatPeriodMinutes.DbValue),
                edLastExecution.DbValue == DBNull.Value ? DateTime.MinValue : (DateTime)edLastExecution.DbValue);
        }

        /// <summary>
        /// Unlike IsScheduled, this method does not pass a last execution time.
        /// </summary>
        public DateTime NextScheduledDate(DateTime startingDate)
        {
            // Uses the same live selections as IsScheduled, and SchedulingLogic computes the date
            // from them.
            return SchedulingLogic.NextScheduledDate(
                startingDate,
                SelectedDaysOfWeek,
                SelectedDayRecurrencesInMonth,
                SelectedDaysOfMonth,
                SelectedMonths,
                StartTime,
                chkRepeatExecution.Checked,
                StopTime,
                SafeConvert.ToInt32(edRepeatPeriodMinutes.DbValue));
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Loads a list from its stored field while suppressing the ItemCheck handlers, so the load
        /// is not written straight back to the same field. The previous flag value is restored
        /// rather than set to true, so a load nested inside another suppressed load stays
        /// suppressed.
        /// </summary>
        private void SetItemsChecked(DbCheckedListBox clb, string checkedValues)
        {
            // Saves the flag so that it can be restored exactly after the load.
            bool previousUserTriggeredChange = userTriggeredChange;
            userTriggeredChange = false;
            // Clearing is on, so a field change replaces every check instead of adding to them;
            // ItemCheck still fires for each item but writes nothing while the flag is false.
            SetItemsChecked(clb, checkedValues, true);
            // Restores the saved value, so a change made by the user after the load is written
            // back again.
            userTriggeredChange = previousUserTriggeredChange;
        }


        /// <summary>
        /// Being static, this overload does not touch userTriggeredChange; only the instance
        /// overload suppresses the write-back, so event handlers should call that one.
        /// </summary>
        private static void SetItemsChecked(DbCheckedListBox clb, string checkedValues, bool clearPreviousSelections)
        {
            // When clearing, the result is exactly the stored set, not the stored set merged with
            // the previous checks.
            if (clearPreviousSelections)
            {
                clb.SelectAll(false);
            }

            // Trim is called on checkedValues, so it must not be null. An empty or all-blank
            // string leaves the list with nothing checked.
            if (!string.IsNullOrEmpty(checkedValues.Trim()))
            {
                // Duplicate IDs are harmless: "3,3" checks index 2 twice and leaves a single
                // check.
                foreach (string checkedValue in checkedValues.Split(Separator))
                {
                    int id = SafeConvert.ToInt32(checkedValue);
                    // Entries that convert to zero or a negative number are skipped, so blanks
                    // between commas check nothing.
                    if (id > 0)
                    {
                        // Stored values are 1-based IDs and the list is 0-based, so ID n checks
                        // index n - 1. This relies on InitListBoxItems adding IDs 1..n in order.
                        // For example, "1,3,7" checks indexes 0, 2 and 6.
                        clb.SetItemChecked(id - 1, true);
                    }
                }
            }
        }

        private static string[] GetItemsChecked(DbCheckedListBox clb)
        {
            // Sized from CheckedItems.Count, so the loop below fills every slot.
            string[] checkedIndexes = new string[clb.CheckedItems.Count];

            int i = 0;
            // Each entry's Value must be the DbCheckedListBox.ListboxItem added in
            // InitListBoxItems, or the cast below fails.
            foreach (ListBoxItem entry in clb.CheckedItems)
            {
                // Returns item IDs, not list positions, formatted with the invariant culture so
                // that joining with Separator gives a string SetItemsChecked can parse back.
                checkedIndexes[i++] = ((DbCheckedListBox.ListboxItem)entry.Value).ID.ToString(CultureInfo.InvariantCulture);
            }

            // Joined with Separator, for example {"2","4"} becomes "2,4"; an empty array joins to
            // an empty string.
            return checkedIndexes;
        }

        /// <summary>
        /// Every item's ID must equal its index + 1, because SetItemsChecked converts IDs to
        /// indexes by subtracting one. Adding or reordering items changes the meaning of stored
        /// values.
        /// </summary>
        private void InitListBoxItems()
        {
            // Each list is cleared before it is filled, so calling this method again does not
            // duplicate items.
            this.clbDaysOfWeek.Items.Clear();
            // Weekday IDs run from 1 for Monday to 7 for Sunday.
            this.clbDaysOfWeek.Items.Add(new DbCheckedListBox.ListboxItem(1, Trl.T("Monday")));
            this.clbDaysOfWeek.Items.Add(new DbCheckedListBox.ListboxItem(2, Trl.T("Tuesday")));
            this.clbDaysOfWeek.Items.Add(new DbCheckedListBox.ListboxItem(3, Trl.T("Wednesday")));
            this.clbDaysOfWeek.Items.Add(new DbCheckedListBox.ListboxItem(4, Trl.T("Thursday")));
            this.clbDaysOfWeek.Items.Add(new DbCheckedListBox.ListboxItem(5, Trl.T("Friday")));
            this.clbDaysOfWeek.Items.Add(new DbCheckedListBox.ListboxItem(6, Trl.T("Saturday")));
            this.clbDaysOfWeek.Items.Add(new DbCheckedListBox.ListboxItem(7, Trl.T("Sunday")));

            this.clbDayRecurrencesInMonth.Items.Clear();
            // Week-of-month IDs 1 to 5 show as their own numbers, so ID 2 checks index 1.
            this.clbDayRecurrencesInMonth.Items.Add(new DbCheckedListBox.ListboxItem(1, "1"));
            this.clbDayRecurrencesInMonth.Items.Add(new DbCheckedListBox.ListboxItem(2, "2"));
            this.clbDayRecurrencesInMonth.Items.Add(new DbCheckedListBox.ListboxItem(3, "3"));
            this.clbDayRecurrencesInMonth.Items.Add(new DbCheckedListBox.ListboxItem(4, "4"));
            this.clbDayRecurrencesInMonth.Items.Add(new DbCheckedListBox.ListboxItem(5, "5"));

            this.clbDaysOfMonth.Items.Clear();
            // All 31 days are offered whatever the month's length; SchedulingLogic receives them
            // unchanged.
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(1, "1"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(2, "2"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(3, "3"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(4, "4"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(5, "5"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(6, "6"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(7, "7"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(8, "8"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(9, "9"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(10, "10"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(11, "11"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(12, "12"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(13, "13"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(14, "14"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(15, "15"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(16, "16"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(17, "17"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(18, "18"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(19, "19"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(20, "20"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(21, "21"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(22, "22"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(23, "23"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(24, "24"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(25, "25"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(26, "26"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(27, "27"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(28, "28"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(29, "29"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(30, "30"));
            this.clbDaysOfMonth.Items.Add(new DbCheckedListBox.ListboxItem(31, "31"));

            this.clbMonths.Items.Clear();
            // Month IDs run from 1 for January to 12 for December, and their names are translated
            // as they are created.
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(1, Trl.T("January")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(2, Trl.T("February")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(3, Trl.T("March")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(4, Trl.T("April")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(5, Trl.T("May")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(6, Trl.T("June")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(7, Trl.T("July")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(8, Trl.T("August")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(9, Trl.T("September")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(10, Trl.T("October")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(11, Trl.T("November")));
            this.clbMonths.Items.Add(new DbCheckedListBox.ListboxItem(12, Trl.T("December")));

            // Makes the start time's DbValue a count of minutes, which the StartTime property
            // relies on.
            tmEdtStartTime.EditType = DbTimeEdit.EditTypes.Minutes;
        }

        /// <summary>
        /// Item texts go through Trl.T as they are created, so the lists are filled after the form
        /// itself is translated.
        /// </summary>
        private void TranslateControl()
        {
            Globals.TranslateForm(this, false, null, null);
            InitListBoxItems();
        }
        /// <summary>
        /// Copies the list selections into their field repositories as comma-separated IDs, for
        /// example "2,5". It always returns true, so this handler never rejects input.
        /// </summary>
        private bool InitFieldRepositoriesFromControlValues()
        {
            // With nothing checked, each field receives an empty string rather than DBNull, and
            // SetItemsChecked reads that back as no checks.
            frDayRecurrencesInMonth.DbValue = string.Join(Separator.ToString(CultureInfo.InvariantCulture), SelectedDayRecurrencesInMonth);
            frDaysOfMonth.DbValue = string.Join(Separator.ToString(CultureInfo.InvariantCulture), SelectedDaysOfMonth);
            frDaysOfWeek.DbValue = string.Join(Separator.ToString(CultureInfo.InvariantCulture), SelectedDaysOfWeek);
            frMonths.DbValue = string.Join(Separator.ToString(CultureInfo.InvariantCulture), SelectedMonths);
            // Passes the repeat flag's stored value through SafeConvert.ToBoolean.
            chkRepeatExecution.DbValue = SafeConvert.ToBoolean(chkRepeatExecution.DbValue);

            return true;
        }

        /// <summary>
        /// True only when all four lists are empty and the repeat flag has no stored value.
        /// </summary>
        private bool IsNullSelection
        {
            get
            {
                // Each Selected property builds a new array from its list on every call; the
                // repeat flag is tested on its stored DbValue, not on Checked.
                return this.SelectedDayRecurrencesInMonth.Length == 0
                    && this.SelectedDaysOfMonth.Length == 0
                    && this.SelectedDaysOfWeek.Length == 0
                    && this.SelectedMonths.Length == 0
                    && chkRepeatExecution.DbValue == DBNull.Value;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Rewrites the whole field from the current list, not just the toggled item.
        /// </summary>
        private void clbMonths_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // This runs only for user clicks. Loads done through SetItemsChecked turn the flag off
            // so the field is not rewritten.
            if (userTriggeredChange)
            {
                frMonths.DbValue = string.Join(Separator.ToString(CultureInfo.InvariantCulture), SelectedMonths);
            }
        }

        /// <summary>
        /// When the field changes, all checks are replaced with the stored set.
        /// </summary>
        private void frMonths_OnFieldChanged(string fieldName, object fieldValue)
        {
            // The instance overload is used, so this load does not trigger a write-back from
            // clbMonths_ItemCheck; SafeConvert.ToString turns the field value into the ID string
            // that is parsed.
            this.SetItemsChecked(clbMonths, SafeConvert.ToString(fieldValue));
        }

        /// <summary>
        /// Same write-back as clbMonths_ItemCheck, for the days of the month.
        /// </summary>
        private void clbDaysOfMonth_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (userTriggeredChange)
            {
                frDaysOfMonth.DbValue = string.Join(Separator.ToString(CultureInfo.InvariantCulture), SelectedDaysOfMonth);
            }
        }

        /// <summary>
        /// When the field changes, all checks are replaced with the stored set.
        /// </summary>
        private void frDaysOfMonth_OnFieldChanged(string fieldName, object fieldValue)
        {
            // Loads clbDaysOfMonth with write-back suppressed.
            this.SetItemsChecked(clbDaysOfMonth, SafeConvert.ToString(fieldValue));
        }

        /// <summary>
        /// When the field changes, all checks are replaced with the stored set.
        /// </summary>
        private void frDayRecurrencesInMonth_OnFieldChanged(string fieldName, object fieldValue)
        {
            // Loads clbDayRecurrencesInMonth with write-back suppressed.
            this.SetItemsChecked(clbDayRecurrencesInMonth, SafeConvert.ToString(fieldValue));
        }

        /// <summary>
        /// Same write-back as clbMonths_ItemCheck, for the week-of-month list.
        /// </summary>
        private void clbDayRecurrencesInMonth_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (userTriggeredChange)
            {
                frDayRecurrencesInMonth.DbValue = string.Join(Separator.ToString(CultureInfo.InvariantCulture), SelectedDayRecurrencesInMonth);
            }
        }

        /// <summary>
        /// When the field changes, all checks are replaced with the stored set.
        /// </summary>
        private void frDaysOfWeek_OnFieldChanged(string fieldName, object fieldValue)
        {
            // Loads clbDaysOfWeek with write-back suppressed.
            this.SetItemsChecked(clbDaysOfWeek, SafeConvert.ToString(fieldValue));
        }

        /// <summary>
        /// Same write-back as clbMonths_ItemCheck, for the weekday list.
        /// </summary>
        private void clbDaysOfWeek_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (userTriggeredChange)
            {
                frDaysOfWeek.DbValue = string.Join(Separator.ToString(CultureInfo.InvariantCulture), SelectedDaysOfWeek);
            }
        }
        #endregion

        /// <summary>
        /// The period and stop time can be edited only while repeating is on. Disabling these
        /// editors keeps their values as they are.
        /// </summary>
        private void chkRepeat_CheckedChanged(object sender, EventArgs e)
        {
            // Both editors always take the same enabled state as the check box, so turning
            // repeating on enables both of them together.
            edRepeatPeriodMinutes.Enabled = tmEdtStopTime.Enabled = chkRepeatExecution.Checked;
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent.
        /// </summary>
        private void DbSchedulingControl_Load(object sender, EventArgs e)
        {
            // Makes the main splitter fill its group at load time.
            splMain.Dock = DockStyle.Fill;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed here; child controls are disposed by base.Dispose
            // through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a group holds the main splitter, with a tab control (Weeks, Days and
        /// Time pages) on the left and the month list on the right. The four field repositories are
        /// added straight to this control. It also wires the ItemCheck, OnFieldChanged,
        /// CheckedChanged and Load handlers that keep the lists and fields in step.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbSchedulingControl));
            this.gbSchedule = new DevExpress.XtraEditors.GroupControl();
            this.splMain = new DevExpress.XtraEditors.SplitContainerControl();
            this.xtcScheduling = new DevExpress.XtraTab.XtraTabControl();
            this.xtpDays = new DevExpress.XtraTab.XtraTabPage();
            this.clbDaysOfMonth = new DbCheckedListBox();
            this.xtpWeeks = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.clbDayRecurrencesInMonth = new DbCheckedListBox();
            this.clbDaysOfWeek = new DbCheckedListBox();
            this.xtpTime = new DevExpress.XtraTab.XtraTabPage();
            this.edLastExecution = new DbDateEdit();
            this.grpRepeatExec = new System.Windows.Forms.GroupBox();
            this.tmEdtStopTime = new DbTimeEdit();
            this.lblRepeatUntil = new QUAVORIXLabelControl();
            this.edRepeatPeriodMinutes = new DbTextEdit();
            this.lblRepeatEvery = new QUAVORIXLabelControl();
            this.chkRepeatExecution = new DbCheckEdit();
            this.lblExecutionTime = new QUAVORIXLabelControl();
            this.lblLastExecutionTimeStamp = new QUAVORIXLabelControl();
            this.tmEdtStartTime = new DbTimeEdit();
            this.clbMonths = new DbCheckedListBox();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.frDaysOfMonth = new DbFieldRepository();
            this.frMonths = new DbFieldRepository();
            this.frDayRecurrencesInMonth = new DbFieldRepository();
            this.frDaysOfWeek = new DbFieldRepository();
            ((System.ComponentModel.ISupportInitialize)(this.gbSchedule)).BeginInit();
            this.gbSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splMain)).BeginInit();
            this.splMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtcScheduling)).BeginInit();
            this.xtcScheduling.SuspendLayout();
            this.xtpDays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbDaysOfMonth)).BeginInit();
            this.xtpWeeks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbDayRecurrencesInMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbDaysOfWeek)).BeginInit();
            this.xtpTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edLastExecution.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLastExecution.Properties)).BeginInit();
            this.grpRepeatExec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tmEdtStopTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRepeatPeriodMinutes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRepeatExecution.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmEdtStartTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbMonths)).BeginInit();
            this.controlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSchedule
            // 
            this.gbSchedule.Appearance.BackColor = System.Drawing.Color.Lime;
            this.gbSchedule.Appearance.Options.UseBackColor = true;
            this.gbSchedule.Controls.Add(this.splMain);
            this.gbSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSchedule.Location = new System.Drawing.Point(0, 0);
            this.gbSchedule.Name = "gbSchedule";
            this.gbSchedule.Size = new System.Drawing.Size(498, 360);
            this.gbSchedule.TabIndex = 1;
            this.gbSchedule.Text = "Schedule";
            // 
            // splMain
            // 
            this.splMain.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.splMain.Appearance.Options.UseBackColor = true;
            this.splMain.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.splMain.Location = new System.Drawing.Point(2, 20);
            this.splMain.Name = "splMain";
            this.splMain.Panel1.Controls.Add(this.xtcScheduling);
            this.splMain.Panel1.Text = "Panel1";
            this.splMain.Panel2.Controls.Add(this.clbMonths);
            this.splMain.Panel2.Text = "Panel2";
            this.splMain.Size = new System.Drawing.Size(481, 333);
            this.splMain.SplitterPosition = 251;
            this.splMain.TabIndex = 14;
            // 
            // xtcScheduling
            // 
            this.xtcScheduling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtcScheduling.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            this.xtcScheduling.Location = new System.Drawing.Point(0, 0);
            this.xtcScheduling.Name = "xtcScheduling";
            this.xtcScheduling.SelectedTabPage = this.xtpDays;
            this.xtcScheduling.Size = new System.Drawing.Size(251, 333);
            this.xtcScheduling.TabIndex = 13;
            this.xtcScheduling.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
                this.xtpWeeks,
                this.xtpDays,
                this.xtpTime});
            // 
            // xtpDays
            // 
            this.xtpDays.Controls.Add(this.clbDaysOfMonth);
            this.xtpDays.Name = "xtpDays";
            this.xtpDays.Size = new System.Drawing.Size(222, 327);
            this.xtpDays.Text = "Days";
            // 
            // clbDaysOfMonth
            // 
            this.clbDaysOfMonth.CheckOnClick = true;
            this.clbDaysOfMonth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbDaysOfMonth.ListFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
                "FROM tablename",
                "ORDER BY code"};
            this.clbDaysOfMonth.Location = new System.Drawing.Point(0, 0);
            this.clbDaysOfMonth.Name = "clbDaysOfMonth";
            this.clbDaysOfMonth.NullDescription = null;
            this.clbDaysOfMonth.SearchMinNumChars = 0;
            this.clbDaysOfMonth.SearchText = "";
            this.clbDaysOfMonth.SelectedIndex = -1;
            this.clbDaysOfMonth.Size = new System.Drawing.Size(222, 327);
            this.clbDaysOfMonth.TabIndex = 0;
            this.clbDaysOfMonth.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbDaysOfMonth_ItemCheck);
            // 
            // xtpWeeks
            // 
            this.xtpWeeks.Controls.Add(this.splitContainerControl1);
            this.xtpWeeks.Name = "xtpWeeks";
            this.xtpWeeks.Size = new System.Drawing.Size(222, 327);
            this.xtpWeeks.Text = "Weeks";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.clbDayRecurrencesInMonth);
            this.splitContainerControl1.Panel2.Controls.Add(this.clbDaysOfWeek);
            this.splitContainerControl1.Size = new System.Drawing.Size(222, 327);
            this.splitContainerControl1.SplitterPosition = 127;
            this.splitContainerControl1.TabIndex = 0;
            // 
            // clbDayRecurrencesInMonth
            // 
            this.clbDayRecurrencesInMonth.CheckOnClick = true;
            this.clbDayRecurrencesInMonth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbDayRecurrencesInMonth.ListFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
                "FROM tablename",
                "ORDER BY code"};
            this.clbDayRecurrencesInMonth.Location = new System.Drawing.Point(0, 0);
            this.clbDayRecurrencesInMonth.Name = "clbDayRecurrencesInMonth";
            this.clbDayRecurrencesInMonth.NullDescription = null;
            this.clbDayRecurrencesInMonth.SearchMinNumChars = 0;
            this.clbDayRecurrencesInMonth.SearchText = "";
            this.clbDayRecurrencesInMonth.SelectedIndex = -1;
            this.clbDayRecurrencesInMonth.Size = new System.Drawing.Size(222, 127);
            this.clbDayRecurrencesInMonth.TabIndex = 1;
            this.clbDayRecurrencesInMonth.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbDayRecurrencesInMonth_ItemCheck);
            // 
            // clbDaysOfWeek
            // 
            this.clbDaysOfWeek.CheckOnClick = true;
            this.clbDaysOfWeek.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbDaysOfWeek.ListFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
                "FROM tablename",
                "ORDER BY code"};
            this.clbDaysOfWeek.Location = new System.Drawing.Point(0, 0);
            this.clbDaysOfWeek.Name = "clbDaysOfWeek";
            this.clbDaysOfWeek.NullDescription = null;
            this.clbDaysOfWeek.SearchMinNumChars = 0;
            this.clbDaysOfWeek.SearchText = "";
            this.clbDaysOfWeek.SelectedIndex = -1;
            this.clbDaysOfWeek.Size = new System.Drawing.Size(222, 195);
            this.clbDaysOfWeek.TabIndex = 2;
            this.clbDaysOfWeek.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbDaysOfWeek_ItemCheck);
            // 
            // xtpTime
            // 
            this.xtpTime.AutoScroll = true;
            this.xtpTime.Controls.Add(this.edLastExecution);
            this.xtpTime.Controls.Add(this.grpRepeatExec);
            this.xtpTime.Controls.Add(this.lblExecutionTime);
            this.xtpTime.Controls.Add(this.lblLastExecutionTimeStamp);
            this.xtpTime.Controls.Add(this.tmEdtStartTime);
            this.xtpTime.Name = "xtpTime";
            this.xtpTime.Size = new System.Drawing.Size(222, 327);
            this.xtpTime.Text = "Time";
            // 
            // edLastExecution
            // 
            this.edLastExecution.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edLastExecution.DbController = null;
            this.edLastExecution.DbFieldName = "";
            this.edLastExecution.DbValue = resources.GetObject("edLastExecution.DbValue");
            this.edLastExecution.EditValue = null;
            this.edLastExecution.Enabled = false;
            this.edLastExecution.Location = new System.Drawing.Point(11, 179);
            this.edLastExecution.Name = "edLastExecution";
            this.edLastExecution.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.edLastExecution.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edLastExecution.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edLastExecution.Properties.DisplayFormat.FormatString = "G";
            this.edLastExecution.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edLastExecution.Properties.EditFormat.FormatString = "G";
            this.edLastExecution.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edLastExecution.Properties.Mask.BeepOnError = true;
            this.edLastExecution.Properties.Mask.EditMask = "G";
            this.edLastExecution.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edLastExecution.Properties.NullDate = "";
            this.edLastExecution.Properties.ReadOnly = true;
            this.edLastExecution.Size = new System.Drawing.Size(197, 20);
            this.edLastExecution.TabIndex = 14;
            // 
            // grpRepeatExec
            // 
            this.grpRepeatExec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRepeatExec.Controls.Add(this.tmEdtStopTime);
            this.grpRepeatExec.Controls.Add(this.edRepeatPeriodMinutes);
            this.grpRepeatExec.Controls.Add(this.chkRepeatExecution);
            this.grpRepeatExec.Controls.Add(this.lblRepeatEvery);
            this.grpRepeatExec.Controls.Add(this.lblRepeatUntil);
            this.grpRepeatExec.Location = new System.Drawing.Point(11, 48);
            this.grpRepeatExec.Name = "grpRepeatExec";
            this.grpRepeatExec.Size = new System.Drawing.Size(197, 105);
            this.grpRepeatExec.TabIndex = 13;
            this.grpRepeatExec.TabStop = false;
            // 
            // tmEdtStopTime
            // 
            this.tmEdtStopTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tmEdtStopTime.DbController = null;
            this.tmEdtStopTime.DbFieldName = null;
            this.tmEdtStopTime.DbValue = 5;
            this.tmEdtStopTime.EditValue = new System.DateTime(2009, 10, 13, 0, 5, 0, 0);
            this.tmEdtStopTime.LabelControl = this.lblRepeatUntil;
            this.tmEdtStopTime.Location = new System.Drawing.Point(9, 38);
            this.tmEdtStopTime.Name = "tmEdtStopTime";
            this.tmEdtStopTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tmEdtStopTime.Properties.Mask.EditMask = "HH:mm";
            this.tmEdtStopTime.Size = new System.Drawing.Size(183, 20);
            this.tmEdtStopTime.TabIndex = 12;
            // 
            // lblRepeatUntil
            // 
            this.lblRepeatUntil.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRepeatUntil.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRepeatUntil.Location = new System.Drawing.Point(6, 19);
            this.lblRepeatUntil.Name = "lblRepeatUntil";
            this.lblRepeatUntil.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRepeatUntil.Size = new System.Drawing.Size(185, 21);
            this.lblRepeatUntil.TabIndex = 10;
            this.lblRepeatUntil.Text = "Until:";
            this.lblRepeatUntil.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edRepeatPeriodMinutes
            // 
            this.edRepeatPeriodMinutes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edRepeatPeriodMinutes.DbController = null;
            this.edRepeatPeriodMinutes.DbFieldName = null;
            this.edRepeatPeriodMinutes.EditType = TextEditEditTypes.Integer;
            this.edRepeatPeriodMinutes.EditValue = "";
            this.edRepeatPeriodMinutes.LabelControl = this.lblRepeatEvery;
            this.edRepeatPeriodMinutes.Location = new System.Drawing.Point(9, 76);
            this.edRepeatPeriodMinutes.Name = "edRepeatPeriodMinutes";
            this.edRepeatPeriodMinutes.Properties.Appearance.Options.UseTextOptions = true;
            this.edRepeatPeriodMinutes.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edRepeatPeriodMinutes.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edRepeatPeriodMinutes.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edRepeatPeriodMinutes.Size = new System.Drawing.Size(183, 20);
            this.edRepeatPeriodMinutes.TabIndex = 13;
            // 
            // lblRepeatEvery
            // 
            this.lblRepeatEvery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRepeatEvery.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRepeatEvery.Location = new System.Drawing.Point(5, 61);
            this.lblRepeatEvery.Name = "lblRepeatEvery";
            this.lblRepeatEvery.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRepeatEvery.Size = new System.Drawing.Size(186, 11);
            this.lblRepeatEvery.TabIndex = 10;
            this.lblRepeatEvery.Text = "Every (minutes):";
            this.lblRepeatEvery.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // chkRepeatExecution
            // 
            this.chkRepeatExecution.DbController = null;
            this.chkRepeatExecution.DbFieldName = null;
            this.chkRepeatExecution.Location = new System.Drawing.Point(6, -2);
            this.chkRepeatExecution.Name = "chkRepeatExecution";
            this.chkRepeatExecution.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.chkRepeatExecution.Properties.Caption = "Repeat";
            this.chkRepeatExecution.Size = new System.Drawing.Size(126, 19);
            this.chkRepeatExecution.TabIndex = 0;
            this.chkRepeatExecution.CheckedChanged += new System.EventHandler(this.chkRepeat_CheckedChanged);
            // 
            // lblExecutionTime
            // 
            this.lblExecutionTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExecutionTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblExecutionTime.Location = new System.Drawing.Point(11, 8);
            this.lblExecutionTime.Name = "lblExecutionTime";
            this.lblExecutionTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblExecutionTime.Size = new System.Drawing.Size(349, 11);
            this.lblExecutionTime.TabIndex = 10;
            this.lblExecutionTime.Text = "Execution time:";
            this.lblExecutionTime.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblLastExecutionTimeStamp
            // 
            this.lblLastExecutionTimeStamp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLastExecutionTimeStamp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLastExecutionTimeStamp.Location = new System.Drawing.Point(8, 155);
            this.lblLastExecutionTimeStamp.Name = "lblLastExecutionTimeStamp";
            this.lblLastExecutionTimeStamp.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLastExecutionTimeStamp.Size = new System.Drawing.Size(203, 23);
            this.lblLastExecutionTimeStamp.TabIndex = 10;
            this.lblLastExecutionTimeStamp.Text = "Last execution:";
            this.lblLastExecutionTimeStamp.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // tmEdtStartTime
            // 
            this.tmEdtStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tmEdtStartTime.DbController = null;
            this.tmEdtStartTime.DbFieldName = null;
            this.tmEdtStartTime.DbValue = 5;
            this.tmEdtStartTime.EditValue = new System.DateTime(2009, 10, 13, 0, 5, 0, 0);
            this.tmEdtStartTime.LabelControl = this.lblExecutionTime;
            this.tmEdtStartTime.Location = new System.Drawing.Point(15, 22);
            this.tmEdtStartTime.Name = "tmEdtStartTime";
            this.tmEdtStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tmEdtStartTime.Properties.Mask.EditMask = "HH:mm";
            this.tmEdtStartTime.Size = new System.Drawing.Size(193, 20);
            this.tmEdtStartTime.TabIndex = 12;
            // 
            // clbMonths
            // 
            this.clbMonths.CheckOnClick = true;
            this.clbMonths.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbMonths.ListFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
                "FROM tablename",
                "ORDER BY code"};
            this.clbMonths.Location = new System.Drawing.Point(0, 0);
            this.clbMonths.Name = "clbMonths";
            this.clbMonths.NullDescription = null;
            this.clbMonths.SearchMinNumChars = 0;
            this.clbMonths.SearchText = "";
            this.clbMonths.SelectedIndex = -1;
            this.clbMonths.Size = new System.Drawing.Size(225, 333);
            this.clbMonths.TabIndex = 3;
            this.clbMonths.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbMonths_ItemCheck);
            // 
            // controlPanel
            // 
            this.controlPanel.BackColor = System.Drawing.SystemColors.Control;
            this.controlPanel.Controls.Add(this.gbSchedule);
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlPanel.Location = new System.Drawing.Point(0, 0);
            this.controlPanel.Margin = new System.Windows.Forms.Padding(1);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(498, 360);
            this.controlPanel.TabIndex = 2;
            // 
            // frDaysOfMonth
            // 
            this.frDaysOfMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.frDaysOfMonth.BackColor = System.Drawing.Color.Red;
            this.frDaysOfMonth.DbController = null;
            this.frDaysOfMonth.DbFieldName = null;
            this.frDaysOfMonth.Location = new System.Drawing.Point(180, 289);
            this.frDaysOfMonth.Name = "frDaysOfMonth";
            this.frDaysOfMonth.Size = new System.Drawing.Size(159, 23);
            this.frDaysOfMonth.TabIndex = 2;
            this.frDaysOfMonth.OnFieldChanged += new FieldChanged(this.frDaysOfMonth_OnFieldChanged);
            // 
            // frMonths
            // 
            this.frMonths.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.frMonths.BackColor = System.Drawing.Color.Red;
            this.frMonths.DbController = null;
            this.frMonths.DbFieldName = null;
            this.frMonths.Location = new System.Drawing.Point(346, 289);
            this.frMonths.Name = "frMonths";
            this.frMonths.Size = new System.Drawing.Size(137, 64);
            this.frMonths.TabIndex = 2;
            this.frMonths.OnFieldChanged += new FieldChanged(this.frMonths_OnFieldChanged);
            // 
            // frDayRecurrencesInMonth
            // 
            this.frDayRecurrencesInMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.frDayRecurrencesInMonth.BackColor = System.Drawing.Color.Red;
            this.frDayRecurrencesInMonth.DbController = null;
            this.frDayRecurrencesInMonth.DbFieldName = null;
            this.frDayRecurrencesInMonth.Location = new System.Drawing.Point(180, 318);
            this.frDayRecurrencesInMonth.Name = "frDayRecurrencesInMonth";
            this.frDayRecurrencesInMonth.Size = new System.Drawing.Size(60, 35);
            this.frDayRecurrencesInMonth.TabIndex = 2;
            this.frDayRecurrencesInMonth.OnFieldChanged += new FieldChanged(this.frDayRecurrencesInMonth_OnFieldChanged);
            // 
            // frDaysOfWeek
            // 
            this.frDaysOfWeek.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.frDaysOfWeek.BackColor = System.Drawing.Color.Red;
            this.frDaysOfWeek.DbController = null;
            this.frDaysOfWeek.DbFieldName = null;
            this.frDaysOfWeek.Location = new System.Drawing.Point(246, 318);
            this.frDaysOfWeek.Name = "frDaysOfWeek";
            this.frDaysOfWeek.Size = new System.Drawing.Size(93, 35);
            this.frDaysOfWeek.TabIndex = 2;
            this.frDaysOfWeek.OnFieldChanged += new FieldChanged(this.frDaysOfWeek_OnFieldChanged);
            // 
            // DbSchedulingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.frDaysOfWeek);
            this.Controls.Add(this.frDayRecurrencesInMonth);
            this.Controls.Add(this.frMonths);
            this.Controls.Add(this.frDaysOfMonth);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DbSchedulingControl";
            this.Size = new System.Drawing.Size(498, 360);
            this.Load += new System.EventHandler(this.DbSchedulingControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gbSchedule)).EndInit();
            this.gbSchedule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splMain)).EndInit();
            this.splMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtcScheduling)).EndInit();
            this.xtcScheduling.ResumeLayout(false);
            this.xtpDays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbDaysOfMonth)).EndInit();
            this.xtpWeeks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbDayRecurrencesInMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbDaysOfWeek)).EndInit();
            this.xtpTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edLastExecution.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLastExecution.Properties)).EndInit();
            this.grpRepeatExec.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tmEdtStopTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRepeatPeriodMinutes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRepeatExecution.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmEdtStartTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbMonths)).EndInit();
            this.controlPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
