/*
 * Generic settings for an input prompt, typed by the value being read. MaxLength defaults to 8,
 * Amounts to 10, 20, 50 and 100, and CloseEventObjectTypes starts as an empty list rather than
 * null. DoubleZeroString is virtual so that a subclass can override it; the fraction parameters do
 * this by always returning null and ignoring writes.
 */
using System.Collections.Generic;
using System.Drawing;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters
{
    public class InputParametersBase<T>
    {
        public int MaxLength { get; set; } = 8;

        public string Message { get; set; }

        public T Value { get; set; }

        public string DefaultValue { get; set; }

        public int? AutoCloseTimeout { get; set; }

        public bool? ShowAmounts { get; set; }

        public List<System.Type> CloseEventObjectTypes { get; set; } = new List<System.Type>();

        public bool? CanLogout { get; set; }

        public virtual string DoubleZeroString { get; set; }

        public bool? DoubleZeroAutomaticClose { get; set; }

        public Rectangle? AlternateCustomWindow { get; set; }

        public decimal[] Amounts { get; set; } = new decimal[] { 10, 20, 50, 100 };
    }
}
