/*
 * Lets an item be split: it reports its splittable quantity and price and their quanta, and
 * divides or fractionates itself into items keyed by integer.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public interface ISplittable 
	{
        decimal GetSplittableQuantity(BLogic bl);

        decimal GetSplittablePrice(BLogic bl);

        decimal GetQuantityQuantum(BLogic bl);

        decimal GetPriceQuantum(BLogic bl);

        Dictionary<int, TransItem> Divide(BLogic bl, int numOfParts);

        /// <summary>
        /// Takes the denominator before the numerator, the reverse of the order used by
        /// IMultiSplitManager.Fractionate.
        /// </summary>
        Dictionary<int, TransItem> Fractionate(BLogic bl, decimal denominator, decimal numerator);
	}
}
