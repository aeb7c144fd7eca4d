/*
 * Extension methods that convert between centimetres and pixels with
 * UserInterfaceHelper.DensityDpi, at 2.54 cm per inch.
 */
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Controls;

public static class ExtensionsRepository
{
        #region [ Public ]
        #region / Methods />
        /// <summary>
        /// Converts Size(CM, CM) into Size(Pixel, Pixel)
        /// </summary>
        /// <param name="sizeCm">The size in centimetres</param>
        /// <returns></returns>
        public static Size CmToPixels(this SizeF sizeCm)
        {
            return new Size(CmToPixels(sizeCm.Width), CmToPixels(sizeCm.Height));
        }

        public static int CmToPixels(this float cm)
        {
            // The result is truncated toward zero. At 96 DPI, 2.54 cm gives 96 pixels and 1 cm
            // gives 37.
            return (int) (cm * (UserInterfaceHelper.DensityDpi / 2.54f));
        }

        public static float PixelsToCm(this float pixels)
        {
            return (pixels / (UserInterfaceHelper.DensityDpi / 2.54f));
        }
        #endregion
        #endregion [ Public ]
}
