/*
 * Converts integer color codes to System.Drawing colors, blends between two colors, and formats
 * colors as #RRGGBB hex.
 */
using System.Drawing;

namespace QUAVORIX.Utilities
{
	public static class ColorsHelper
	{
		public static Color GetColor(object colorValue)
		{
			// Takes the low 24 bits as 0xRRGGBB and ignores the top byte, which gives an opaque
			// color. For example, 0x00FF8000 yields R=255, G=128, B=0.
			int newcol = System.Convert.ToInt32(colorValue);
			Color col = Color.FromArgb((newcol >> 16) & 255, (newcol >> 8) & 255, (newcol >> 0) & 255);
			return col;
		}
		public static Color GetColorWithAlpha(object colorValue)
		{
			int newcol = System.Convert.ToInt32(colorValue);
			Color col = Color.FromArgb(newcol);
			return col;
		}

		// Convert Color from One to Another gradually
		public static Color ConvertColor(Color colorFrom, Color colorTo, int percent)
		{
			// percent is the share of the way back toward colorFrom: 0 gives colorTo's channels
			// and 100 gives colorFrom's. Alpha comes from colorTo only and is halved when it is
			// below 255.
			int alpha = colorTo.A;
			if (alpha < 255) alpha /= 2;
			int r = FindShade(colorFrom.R, colorTo.R, percent);
			int g = FindShade(colorFrom.G, colorTo.G, percent);
			int b = FindShade(colorFrom.B, colorTo.B, percent);
			return Color.FromArgb(alpha, r, g, b);
		}

		public static Color GetSavedOrDefault(this object keyColor, Color defaultColor)
		{
			// DBNull covers values read from a database column. Either form of null falls back to
			// the default.
			if ((keyColor == System.DBNull.Value || keyColor == null))
				return defaultColor;

			return GetColor(keyColor);
		}


		/// <summary>
		/// Example: color1=200, color2=100, percent=25 gives 100 + 100*25/100 = 125. The integer
		/// division truncates toward zero. A percent outside 0..100 can produce channel values that
		/// FromArgb throws on.
		/// </summary>
		private static int FindShade(int color1, int color2, int percent)
		{
			var differenceInColor = color1 - color2;
			var differenceInCurrentColor = differenceInColor * percent / 100;
			var shadeColor = color2 + differenceInCurrentColor;

			return shadeColor;
		}
		public static string ToHex(this Color color)
		{
			return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
		}



	}
}
