/*
 * Turns packed integer colors into WPF solid brushes and resolves a font name to a WPF font
 * family, falling back to a Fonts folder near the executable when the name is not installed.
 */
using System.IO;
using System.Linq;
using System.Windows.Media;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
  public static class AttributeWPFHelper
  {
    #region 32-Bit (A/R/G/B) Integer to solid fill brush
    public static Brush GetBrush(int rgb) { return GetBrush(255, rgb); }
    public static Brush GetBrush(int alpha, int rgb)
    {
      var a = (byte)alpha;
      // Bits 16-23 give red, 8-15 green and 0-7 blue, and any higher bits are masked off; for
      // example 0x336699 gives 51, 102, 153.
      var r = (byte)((rgb & 0xFF0000) >> 16);
      var g = (byte)((rgb & 0x00FF00) >> 8);
      var b = (byte)(rgb & 0x0000FF);
      return new SolidColorBrush(Color.FromArgb(a, r, g, b));
    }
    #endregion

    public static FontFamily GetFontFamily(string fontName)
    {
      bool fontNotAvailable = Fonts.SystemFontFamilies.Where(f => f.Source.Equals(fontName)).Any() == false;
      if (fontNotAvailable)
      {
        // Three GetDirectoryName calls climb from the executable to its grandparent folder, so for
        // a\b\c\app.exe the result is a. Then Fonts/ is appended, backslashes become slashes, and
        // #name selects the family inside that folder URI.
        string fontsPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
        fontsPath = System.IO.Path.GetDirectoryName(fontsPath);
        fontsPath = System.IO.Path.GetDirectoryName(fontsPath);
        if (!fontsPath.EndsWith(Path.DirectorySeparatorChar.ToString())){
          fontsPath = fontsPath + Path.DirectorySeparatorChar.ToString();
        }
        fontsPath += "Fonts/";
        fontsPath = fontsPath.Replace("\\", "/");


        FontFamily retVal = new FontFamily(string.Format("file:///{0}#{1}", fontsPath, fontName));
        return retVal;
      }
      else
      {
        FontFamily retVal = new FontFamily(fontName);
        return retVal;
      }
    }
  }
}
