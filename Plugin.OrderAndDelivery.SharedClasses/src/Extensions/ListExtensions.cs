/*
 * Splits a list into consecutive chunks of at most a given size, keeping the original order.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.OrderAndDelivery.SharedClasses.Extensions
{
    public static class ListExtensions
    {
        public static List<List<T>> SplitList<T>(this List<T> input, int size = 50)
        {
            List<List<T>> result = new List<List<T>>();

            for (int x = 0; x < input.Count; x += size)
            {
                // The last chunk takes the remainder: 120 items with size 50 give 50, 50 and 20.
                result.Add(input.GetRange(x, Math.Min(size, input.Count - x)));
            }

            return result;
        }
    }
}
