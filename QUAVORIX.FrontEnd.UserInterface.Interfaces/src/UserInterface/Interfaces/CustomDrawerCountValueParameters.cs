/*
 * Holds one custom value entry for a drawer count. The copy constructor copies every field one by
 * one, and Clone returns a new copy made through it. All fields are value types or strings, so the
 * copy shares no mutable state with the original.
 */
using System;
using System.ComponentModel;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    using QUAVORIX.Core.DataClasses;

    public class CustomDrawerCountValueParameters: ICloneable
    {
        /// <summary>
        /// ForceInput is an alias of Mandatory, and AskForConfirmationIfEmpty is an alias of
        /// Warning.
        /// </summary>
        public enum CheckTypes
        {
            Nothing,
            Warning,
            Mandatory,
            Recalculate,
            ForceInput = Mandatory,
            AskForConfirmationIfEmpty = Warning
        }
        public string FieldName;
        public string Description;
        public decimal? Amount;
        public bool DecimalAmount;
        public CheckTypes CheckType;
        public bool IncludeInTotal;
        public bool ReadOnly;

        public CustomDrawerCountValueParameters() { }

        /// <summary>
        /// A null original leaves every field at its default.
        /// </summary>
        public CustomDrawerCountValueParameters(CustomDrawerCountValueParameters original)
        {
            if(original is null) return;

            this.FieldName = original.FieldName;
            this.Description = original.Description;
            this.Amount = original.Amount;
            this.DecimalAmount = original.DecimalAmount;
            this.CheckType = original.CheckType;
            this.IncludeInTotal = original.IncludeInTotal;
            this.ReadOnly = original.ReadOnly;
        }

        public object Clone()
        {
            return new CustomDrawerCountValueParameters(this);
        }
    }
}
