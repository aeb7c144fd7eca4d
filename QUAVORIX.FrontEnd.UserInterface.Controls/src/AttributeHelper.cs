/*
 * Converts packed integer font and colour settings into GDI+ objects. Colours are read as 0xRRGGBB
 * integers, and font styles as a bit mask built from the three attribute constants. The two-output
 * overload splits one call into a colour step and a font step.
 */
using System.Drawing;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd.UserInterface.Controls;

public class AttributeHelper
{
    public const int FontAttributeBold = 0x0001;
    public const int FontAttributeItalic = 0x0002;
    public const int FontAttributeUnderline = 0x0004;

    private AttributeHelper()
    {
    }

    public static void GetFont(string fontName, float fontSize, int fontAttributes, int rgbColor, out Font font, out Color fontColor)
        {
            // The masks and shifts unpack 0xRRGGBB, so 0x336699 gives red 51, green 102 and blue
            // 153; any bits above 0xFFFFFF are dropped and the colour is opaque.
            fontColor = Color.FromArgb((rgbColor & 0xff0000) >> 16, (rgbColor & 0x00ff00) >> 8, (rgbColor & 0x0000ff));
            font = GetFont(fontName, fontSize, fontAttributes);
        }

        public static Font GetFont(string name, float size, int attributes)
        {
            // An empty name or a size of zero returns null instead of a font; negative sizes are
            // not caught here.
            if (string.IsNullOrEmpty(name) || size == 0)
            {
                return null;
            }

            var style = FontStyle.Regular;
            // The flags combine: attributes 3 gives Bold | Italic, and 7 adds Underline.
            if ((attributes & FontAttributeBold) > 0)
            {
                style |= FontStyle.Bold;
            }
            if ((attributes & FontAttributeItalic) > 0)
            {
                style |= FontStyle.Italic;
            }
            if ((attributes & FontAttributeUnderline) > 0)
            {
                style |= FontStyle.Underline;
            }
            return FontEx.Create(name, size, style);
        }

        public static Color GetColor(int rgb)
        {
            return GetColor(255, rgb); // default to opaque
        }

        public static Color GetColor(int alpha, int rgb)
        {
            return Color.FromArgb(alpha, (rgb & 0xff0000) >> 16, (rgb & 0x00ff00) >> 8, (rgb & 0x0000ff));
        }
}
