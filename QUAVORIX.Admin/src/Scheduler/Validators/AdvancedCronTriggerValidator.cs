/*
 * Validation steps for cron-based triggers that share one builder object.
 * AdvancedCronTriggerValidator checks that the second-to-weekday fields are filled, then hands its
 * CronConnectionStringBuilder, not the incoming item, to the next step. CronExpressionValidator
 * expects that builder, calls Build to join the field texts and checks the result with Quartz's
 * CronExpression.IsValidExpression. SimpleCronTriggerValidator adds no check and only passes the
 * item on. The builder must receive its controls through ForTimeSpan and ForDate before
 * IsDataValid or Build is used.
 */
using System;
using System.Text;

using QUAVORIX.Admin.Components;

using Quartz;

using static QUAVORIX.Translation.Trl;
using System.Collections.Generic;

namespace QUAVORIX.Admin.Scheduler.Validators
{
    internal class CronExpressionValidator : QUAVORIX.Admin.StandardForms.Scheduler.Validators.GenericValidatorBase
    {
        public override Dictionary<string, string> HandleValidation(object item)
        {
            var cronConnectionString = item as AdvancedCronTriggerValidator.CronConnectionStringBuilder;

            // Build runs right before the check, so CronString reflects the field texts as they
            // are now rather than as they were at an earlier validation.
            if (item is AdvancedCronTriggerValidator.CronConnectionStringBuilder cronConnectionStringBuilder)
                cronConnectionStringBuilder.Build();

            // Trimming drops the trailing space that Build leaves when the year field is empty.
            if (!CronExpression.IsValidExpression(cronConnectionString.CronString.ToString().Trim()))
            {
                ErrorsResult.Add("", T("The entered values do not produce a valid cron-expression!"));
                return ErrorsResult;
            }

            if (NextValidator is null)
                return ErrorsResult;

            return NextValidator.HandleValidation(item);
        }
    }

    /// <summary>
    /// Holds a place in the chain without checking anything; it forwards the item unchanged, or
    /// returns the collected errors when it is last.
    /// </summary>
    internal class SimpleCronTriggerValidator : QUAVORIX.Admin.StandardForms.Scheduler.Validators.GenericValidatorBase
    {
        public override Dictionary<string, string> HandleValidation(object item)
        {
            if (NextValidator is null)
                return ErrorsResult;

            return NextValidator.HandleValidation(item);
        }
    }

    internal class AdvancedCronTriggerValidator : QUAVORIX.Admin.StandardForms.Scheduler.Validators.GenericValidatorBase
    {
        private CronConnectionStringBuilder _cronConnectionStringBuilder;
        private string _manadatoryFieldMsg = T("Field '{0}' is mandatory!");
        public AdvancedCronTriggerValidator(CronConnectionStringBuilder cronConnectionStringBuilder)
        {
            _cronConnectionStringBuilder = cronConnectionStringBuilder;
        }
        public override Dictionary<string, string> HandleValidation(object item)
        {
            // Only emptiness is tested here; the cron syntax itself is checked by
            // CronExpressionValidator once it receives the builder.
            var result = _cronConnectionStringBuilder.IsDataValid;

            if (!result.ok)
            {
                ErrorsResult.Add("", string.Format(_manadatoryFieldMsg, result.message));
                return ErrorsResult;
            }

            if (NextValidator is null)
                return ErrorsResult;

            // The builder replaces the original item, so the next step receives it as its
            // argument.
            return NextValidator.HandleValidation(_cronConnectionStringBuilder);
        }

        internal interface IValidator<T>
        {
            bool HasValidValue(T t);
        }

        internal interface IValidator<T, T1>
        {
            (bool ok, string name, string format) HasValidValue(T t, T1 t1);
        }

        internal class CronConnectionStringBuilder : IValidator<DbTextEdit>
        {
            private DbTextEdit _seconds;
            private DbTextEdit _minutes;
            private DbTextEdit _hours;
            private DbTextEdit _day;
            private DbTextEdit _month;
            private DbTextEdit _weekday;
            private DbTextEdit _year;

            /// <summary>
            /// Checks six fields in order and reports the label of the first empty one. The year is
            /// not checked, so an empty year passes.
            /// </summary>
            internal (bool ok, string message) IsDataValid
            {
                get
                {
                    if (!HasValidValue(_seconds))
                        return (false, _seconds.LabelControl.Text);

                    if (!HasValidValue(_minutes))
                        return (false, _minutes.LabelControl.Text);

                    if (!HasValidValue(_hours))
                        return (false, _hours.LabelControl.Text);

                    if (!HasValidValue(_day))
                        return (false, _day.LabelControl.Text);

                    if (!HasValidValue(_month))
                        return (false, _month.LabelControl.Text);

                    if (!HasValidValue(_weekday))
                        return (false, _weekday.LabelControl.Text);

                    return (true, "");
                }
            }

            /// <summary>
            /// Stores the date controls and returns the same instance, so the call can be chained
            /// with ForTimeSpan.
            /// </summary>
            internal CronConnectionStringBuilder ForDate(DbTextEdit edDay, DbTextEdit edMonth, DbTextEdit edWeekday, DbTextEdit edYear)
            {
                _day = edDay;
                _month = edMonth;
                _weekday = edWeekday;
                _year = edYear;
                return this;
            }

            internal StringBuilder CronString { get; private set; }

            /// <summary>
            /// Joins seven texts with single spaces. For example, 0, 30, 8, ?, *, MON and an empty
            /// year give "0 30 8 ? * MON " with a trailing space.
            /// </summary>
            internal void Build()
            {
                CronString = new StringBuilder().Append(_seconds.Text).Append(" ")
                    .Append(_minutes.Text).Append(" ")
                    .Append(_hours.Text).Append(" ")
                    .Append(_day.Text).Append(" ")
                    .Append(_month.Text).Append(" ")
                    .Append(_weekday.Text).Append(" ")
                    .Append(_year.Text);
            }

            /// <summary>
            /// Only length counts, so a field holding just spaces counts as filled.
            /// </summary>
            public bool HasValidValue(DbTextEdit t)
            {
                return t.Text.Length > 0;
            }

            internal CronConnectionStringBuilder ForTimeSpan(DbTextEdit edSeconds, DbTextEdit edMinutes, DbTextEdit edHours)
            {
                _seconds = edSeconds;
                _minutes = edMinutes;
                _hours = edHours;
                return this;
            }
        }
    }
}
