using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

namespace QUAVORIX.GraphicsHelper
{
    /// <summary>
    /// Creates fonts by name, from the installed fonts or from the private fonts shipped in the
    /// Fonts folder beside the program (*.ttf, *.otf), corrected for the screen DPI (DPIManager).
    /// </summary>
    public static class FontEx
    {
        private static readonly PrivateFontCollection privateCollection = new PrivateFontCollection();

        static FontEx()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts");
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext != ".ttf" && ext != ".otf")
                {
                    continue;
                }
                try
                {
                    privateCollection.AddFontFile(file);
                }
                catch (Exception)
                {
                    // A damaged font file is skipped; the installed fonts stay available.
                }
            }
        }

        /// <summary>
        /// Names of the private font families.
        /// </summary>
        public static IEnumerable<string> PrivateFonts
        {
            get
            {
                foreach (FontFamily family in privateCollection.Families)
                {
                    yield return family.Name;
                }
            }
        }

        /// <summary>
        /// A font of the named family; a private family wins over an installed one of the same name.
        /// </summary>
        public static Font Create(string name, float size, FontStyle style)
        {
            size *= DPIManager.FontScale;
            foreach (FontFamily family in privateCollection.Families)
            {
                if (string.Equals(family.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return new Font(family, size, style);
                }
            }
            return new Font(name, size, style);
        }

        /// <summary>
        /// Size of the text as drawn, without the extra space GDI+ adds around it.
        /// </summary>
        public static SizeF MeasureString(Graphics g, string text, Font font)
        {
            using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                return g.MeasureString(text, font, new PointF(0, 0), format);
            }
        }
    }
}
