/*
 * Fills the inherited disabledKeys table for this variant. Entries 12, 19 and 110 get no list.
 * Entry 7, the commands per its trailing comment, gets a list of twenty values.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class KeyFunctionalityManagerFR : KeyFunctionalityManager
    {
        public KeyFunctionalityManagerFR(BLogic bl) : base(bl)
        {
        }

        /// <summary>
        /// This class adds nothing until Init runs; the constructor only passes bl to the base.
        /// </summary>
        public override void Init()
        {
            disabledKeys.Add(12, null);     // INVALIDATE, END TABLE
            disabledKeys.Add(19, null);     // PARAM FUNCTIONS
            disabledKeys.Add(110, null);    // Btn Close Selected Payments

            // The values are not in sorted order (390 and 391 come last), so any lookup against
            // this list must not rely on order.
            disabledKeys.Add(7, new List<int> {
                                35,
                                40,
                                41,
                                42,
                                45,
                                56,
                                90,
                                100,
                                101,
                                102,
                                110,
                                133,
                                135,
                                392,
                                393,
                                394,
                                395,
                                909,
                                390,
                                391 }
            );      // COMMANDS

        }
    }
}
