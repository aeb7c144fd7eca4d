/*
 * Turns configured drawer-count tolerance rows into graded results for one drawer count.
 * CheckTolerance walks the rows in order and copies each row's type and currency. For each enabled
 * row it picks the matching difference from the drawer count, or the passed total difference, and
 * grades it through GetToleranceLevel. The returned array has one entry per input row, in input
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    public class DrawerCountTolerance
    {
        public DbDrawerCountItem.CountType CountType;
        public int CurrencyID;
        public string CurrencyCode;
        public DbDrawerCountTolerance.ToleranceLevel ToleranceLevel;
        public decimal Counted;
        public decimal Difference;
        public string Description;

        /// <summary>
        /// A null tolerances array throws, and an empty one gives an empty array. drawerCount is
        /// read only for enabled rows that are not TotalDrawer.
        /// </summary>
        public static DrawerCountTolerance[] CheckTolerance(DbDrawerCountTolerance[] tolerances, DbDrawerCount drawerCount, decimal totalDifference)
        {
            List<DrawerCountTolerance> list = new List<DrawerCountTolerance>();
            foreach (DbDrawerCountTolerance dbDrawerCountTolerance in tolerances)
            {
                DrawerCountTolerance drawerCountTolerance = new DrawerCountTolerance();
                drawerCountTolerance.CountType = dbDrawerCountTolerance.Type;
                drawerCountTolerance.CurrencyID = dbDrawerCountTolerance.CurrencyID;
                drawerCountTolerance.CurrencyCode = dbDrawerCountTolerance.CurrencyCode;

                if (dbDrawerCountTolerance.Enabled == false)
                {
                    // This is the level whose underlying value is zero. Difference keeps its
                    // default of 0 because the row is not graded.
                    drawerCountTolerance.ToleranceLevel = default(DbDrawerCountTolerance.ToleranceLevel);
                }
                else
                {
                    // A type not listed here leaves Difference at 0, which is then graded as no
                    // difference.
                    switch (dbDrawerCountTolerance.Type)
                    {
                        case DbDrawerCountItem.CountType.TotalDrawer:
                            drawerCountTolerance.Difference = totalDifference;
                            break;
                        case DbDrawerCountItem.CountType.NotesCoins:
                            drawerCountTolerance.Difference = drawerCount.DifferenceCashAmount;
                            break;
                        case DbDrawerCountItem.CountType.Currencies:
                            // With CurrencyID 0 the combined currencies amount is used. Otherwise
                            // the per-currency entry is used, and a currency absent from the
                            // dictionary counts as a 0 difference.
                            if (drawerCountTolerance.CurrencyID == 0)
                                drawerCountTolerance.Difference = drawerCount.DifferenceCurrenciesAmount;
                            else if (drawerCount.DifferenceCurrencies.ContainsKey(drawerCountTolerance.CurrencyID))
                                drawerCountTolerance.Difference = drawerCount.DifferenceCurrencies[drawerCountTolerance.CurrencyID];
                            else
                                drawerCountTolerance.Difference = 0;
                            break;
                        case DbDrawerCountItem.CountType.CreditCards:
                            drawerCountTolerance.Difference = drawerCount.DifferenceCreditCardsAmount;
                            break;
                        case DbDrawerCountItem.CountType.Vouchers:
                            drawerCountTolerance.Difference = drawerCount.DifferenceVouchersAmount;
                            break;
                        case DbDrawerCountItem.CountType.Cheques:
                            drawerCountTolerance.Difference = drawerCount.DifferenceChequesAmount;
                            break;
                    }
                    drawerCountTolerance.ToleranceLevel = GetToleranceLevel(drawerCountTolerance.Difference, dbDrawerCountTolerance);
                }

                list.Add(drawerCountTolerance);
            }
            return list.ToArray();
        }

        public static DbDrawerCountTolerance.ToleranceLevel GetToleranceLevel(decimal amount, DbDrawerCountTolerance tolerance)
        {
            // The sign is dropped, so a shortage and an overage of the same size grade alike.
            // Error is tested first: with WarningTolerance 5 and ErrorTolerance 10, -12 gives
            // Error, 7 gives Warning and 4.99 gives Ok. An amount equal to a threshold already
            // reaches that level.
            amount = Math.Abs(amount);
            if (amount >= tolerance.ErrorTolerance)
                return DbDrawerCountTolerance.ToleranceLevel.Error;
            else if (amount >= tolerance.WarningTolerance)
                return DbDrawerCountTolerance.ToleranceLevel.Warning;
            else
                return DbDrawerCountTolerance.ToleranceLevel.Ok;
        }
    }
}
