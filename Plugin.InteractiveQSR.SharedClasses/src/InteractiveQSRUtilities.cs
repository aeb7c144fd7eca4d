/*
 * Converts between Color and a 24-bit RGB int without alpha. ToColor gives an opaque color, for
 * example 0xFF8000 becomes orange with alpha 255.
 */
using System.Drawing;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public static class InteractiveQSRUtilities
    {
        public static int ToInt(this Color color)
        {
            return color.ToArgb() & 16777215;
        }

        public static Color ToColor(this int value)
        {
            return Color.FromArgb((value >> 16) & 255, (value >> 8) & 255, (value >> 0) & 255);
        }
    }
}
