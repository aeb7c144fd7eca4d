using System;
using System.Linq.Expressions;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Collection of different types of Document numbers, not every value is always valid<br/>
    /// </summary>
    public class DocumentNumbers : IEquatable<DocumentNumbers>
    {
        /// <summary>
        /// Bit values must stay distinct powers of two so results can be combined and tested with
        /// bitwise operators.
        /// </summary>
        [Flags]
        public enum Members //Keep in sync with members of DocumentNumbers class
        {
            None                  = 0b000,
            TransactionNumber     = 0b001,
            NF525DocumentNumber   = 0b010,
            NF525DocumentType     = 0b100               //See: NF525TransactionType
        }

        /// <summary>
        /// A value that is only valid for the last document of Type NF525TransactionType.Invoice
        /// </summary>
        public int? NF525DocumentNumber;

        /// <summary>
        /// Deprecated: do not use!
        /// </summary>
        public NF525TransactionType? NF525DocumentType;

        /// <summary>
        /// A value that is valid also in case of training transactions, but can be shared between documents.
        /// </summary>
        public int? TransactionNumber;

        /// <summary>
        /// Two instances are equal only when all three members match; a null argument is never
        /// equal.
        /// </summary>
        public bool Equals(DocumentNumbers other)
        {
            return other != null && this.GetMismatchingMembers(other) == DocumentNumbers.Members.None;
        }

        public Members GetMismatchingMembers(DocumentNumbers other)
        {
            return GetMembers(other, false);
        }

        public Members GetMatchingMembers(DocumentNumbers other)
        {
            return GetMembers(other, true);
        }

        /// <summary>
        /// Compares each nullable member; two nulls count as matching. A null argument returns None
        /// whatever matching asks for.
        /// </summary>
        protected Members GetMembers(DocumentNumbers other, bool matching = true)
        {
            Members retVal = Members.None;

            if (other != null) //Easiest method for finding ONLY set members is GetMembers on one instance only
            {
                // Reads as (a == b) == matching: adds the flag when equality agrees with the
                // requested mode.
                if (other.TransactionNumber == this.TransactionNumber == matching)  //XNOR
                    retVal |= Members.TransactionNumber;

                if (other.NF525DocumentNumber == this.NF525DocumentNumber == matching)  //XNOR
                    retVal |= Members.NF525DocumentNumber;

                if (other.NF525DocumentType == this.NF525DocumentType == matching)  //XNOR
                    retVal |= Members.NF525DocumentType;
            }

            return retVal;
        }

        public void ClearValues(DocumentNumbers.Members membersToClear)
        {
            foreach (var CurrMember in (Members[])(Enum.GetValues(typeof(Members))))
            {
                // True when every bit of CurrMember is set in membersToClear; None always passes
                // and is skipped in the switch.
                if ((membersToClear | CurrMember) == membersToClear) //Faster than .HasFlag (https://stackoverflow.com/questions/5294695/are-enum-hasflags-methods-slow-compared-to-bitwise-operations)
                {
                    switch (CurrMember)
                    {
                        case Members.None:
                            break;

                        case Members.NF525DocumentNumber:
                            this.NF525DocumentNumber = null;
                            break;

                        case Members.NF525DocumentType:
                            this.NF525DocumentType = null;
                            break;

                        case Members.TransactionNumber:
                            this.TransactionNumber = null;
                            break;

                        // Reached only if a flag is added to Members without a case here.
                        default:
                            Trace.Assert(false, "Not implemented");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// NF525DocumentType is not considered, so an instance holding only a type reports no
        /// value.
        /// </summary>
        public bool HasValue => this.TransactionNumber != null || this.NF525DocumentNumber != null;
    }

    public static class MembersExtensions
    {
        /// <summary>
        /// Returns a copy with the given bits removed; clearing a flag that is not set leaves the
        /// value unchanged.
        /// </summary>
        public static DocumentNumbers.Members ClearFlag(this DocumentNumbers.Members myValue, DocumentNumbers.Members myFlag)
        {
            return myValue & ~myFlag;
        }
    }
}
