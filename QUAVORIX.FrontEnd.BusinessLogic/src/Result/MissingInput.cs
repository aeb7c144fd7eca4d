/*
 * Describes a failed, non-interactive result that asks for more input of a given type and field,
 * with optional numeric bounds. Date bounds have no storage of their own: MinDateTimeValue and
 * MaxDateTimeValue read and write MinValue and MaxValue as milliseconds since 1 January 1970. Both
 * do nothing unless InputType is Date, so InputType must be set before the date bounds. CopyAs
 * carries the descriptive fields over to a MissingInput of another type.
 */
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    public class MissingInput<T> : ResultBase<T>
    {
        /// <summary>
        /// Reference point for the millisecond encoding: 2 January 1970 is stored as 86400000, and
        /// -86400000 reads back as 31 December 1969.
        /// </summary>
        private DateTime _offsetDateTime = new DateTime(1970, 01, 01);
        public MissingInput() : this(null)
        {

        }

        public MissingInput(string message) : base(false, MessageTypes.Error, default(T), message, false)
        {

        }

        /// <summary>
        /// Plugin-Identifier of plugin wich is requesting missing input
        /// </summary>
        public string PluginIdentifier { get; set; }

        public MissingInputTypes InputType { get; set; }

        public string InputField { get; set; }

        public decimal? MinValue { get; set; }
        
        public decimal? MaxValue { get; set; }

        /// <summary>
        /// decimal.MaxValue and decimal.MinValue act as markers for DateTime.MaxValue and
        /// DateTime.MinValue, which are mapped directly instead of being converted through the
        /// offset.
        /// </summary>
        public DateTime? MinDateTimeValue
        {
            get
            {
                if (InputType != MissingInputTypes.Date)
                {
                    return null;
                }
                if (!MinValue.HasValue)
                {
                    return null;
                }
                if (MinValue == decimal.MaxValue)
                {
                    return DateTime.MaxValue;
                }
                if (MinValue == decimal.MinValue)
                {
                    return DateTime.MinValue;
                }
                return _offsetDateTime.AddMilliseconds((double)MinValue.Value);
            }
            set
            {
                if (InputType != MissingInputTypes.Date)
                {
                    return;
                }
                if (!value.HasValue)
                {
                    MinValue = null;
                    return;
                }
                if (value.HasValue && value == DateTime.MinValue)
                {
                    MinValue = decimal.MinValue;
                    return;
                }

                if (value.HasValue && value == DateTime.MaxValue)
                {
                    MinValue = decimal.MaxValue;
                    return;
                }
                // Difference from the 1970 reference in milliseconds, negative for earlier dates;
                // the DateTime Kind plays no part in the subtraction.
                MinValue = (decimal)(value.Value - _offsetDateTime).TotalMilliseconds;

            }
        }

        public DateTime? MaxDateTimeValue
        {
            get
            {
                if (InputType != MissingInputTypes.Date)
                {
                    return null;
                }
                if (!MaxValue.HasValue)
                {
                    return null;
                }
                if (MaxValue == decimal.MaxValue)
                {
                    return DateTime.MaxValue;
                }
                if (MaxValue == decimal.MinValue)
                {
                    return DateTime.MinValue;
                }
                return _offsetDateTime.AddMilliseconds((double)MaxValue.Value);
            }
            set
            {
                if (InputType != MissingInputTypes.Date)
                {
                    return;
                }
                if (!value.HasValue)
                {
                    MaxValue = null;
                    return;
                }
                if (value.HasValue && value == DateTime.MinValue)
                {
                    MaxValue = decimal.MinValue;
                    return;
                }

                if (value.HasValue && value == DateTime.MaxValue)
                {
                    MaxValue = decimal.MaxValue;
                    return;
                }

                MaxValue = (decimal)(value.Value - _offsetDateTime).TotalMilliseconds;
            }
        }

        /// <summary>
        /// The copy's result object is always the default of TDest, and its success flag is false,
        /// as set by the message constructor.
        /// </summary>
        public override IResult<TDest> CopyAs<TDest>(TDest newResult = default(TDest), bool ignoreValueOnError = false)
        {
            return new MissingInput<TDest>(this.ResultMessage)
                        {
                            MessageType = this.MessageType,
                            IsInteractive = this.IsInteractive,
                            ResultMessage = this.ResultMessage,
                            PluginIdentifier = this.PluginIdentifier,
                            InputType = this.InputType,
                            InputField = this.InputField,
                            MinValue = this.MinValue,
                            MaxValue = this.MaxValue
                        };

        }

    }

}
