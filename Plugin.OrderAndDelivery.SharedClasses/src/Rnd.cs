/*
 * A single shared Random, seeded from the current millisecond (0 to 999). Next returns a value
 * from 0 up to maxValue minus 1.
 */
using System;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public static class Rnd
    {
        private static readonly Random _rand = new Random(DateTime.Now.Millisecond);
        public static int Next(int maxValue)
        {
            return _rand.Next(maxValue);
        }
    }
}
