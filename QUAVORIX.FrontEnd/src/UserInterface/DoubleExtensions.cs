using System;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Comparison of zoom factors, which arrive from animations and divisions and are never exact.
    /// </summary>
    public static class DoubleExtensions
    {
        public static bool IsCloseTo(this double value, double other)
        {
            return Math.Abs(value - other) < 1e-6;
        }
    }
}
