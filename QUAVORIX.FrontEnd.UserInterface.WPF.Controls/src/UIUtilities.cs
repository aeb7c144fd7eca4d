using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Small helpers of the WPF screens: visibility, repaint, colours and images from bytes.
    /// </summary>
    public static class UIUtilities
    {
        /// <summary>
        /// Whether a touch screen is attached.
        /// </summary>
        public static bool TouchScreenPresent()
        {
            return Tablet.TabletDevices.Cast<TabletDevice>().Any(d => d.Type == TabletDeviceType.Touch);
        }

        /// <summary>
        /// The colour moved percent of the way towards another: ShadeTo(black, white, 10) is a
        /// dark grey.
        /// </summary>
        public static Color ShadeTo(Color color, Color towards, int percent)
        {
            return Color.FromArgb(color.A,
                (byte)(color.R + (towards.R - color.R) * percent / 100),
                (byte)(color.G + (towards.G - color.G) * percent / 100),
                (byte)(color.B + (towards.B - color.B) * percent / 100));
        }

        /// <summary>
        /// Lets the dispatcher render pending changes of the element now.
        /// </summary>
        public static void Refresh(UIElement element)
        {
            element.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }

        /// <summary>
        /// Shows the element, or removes it from the layout.
        /// </summary>
        public static void set_Visible(UIElement element, bool visible)
        {
            element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Loads the image from the bytes of an image file.
        /// </summary>
        public static void LoadFromMemory(BitmapImage image, byte[] data)
        {
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(data);
            image.EndInit();
        }

        /// <summary>
        /// A copy in which the colour of the bottom-left pixel is transparent, as Windows Forms'
        /// Bitmap.MakeTransparent does.
        /// </summary>
        public static BitmapSource MakeTransparent(BitmapSource image)
        {
            var converted = new FormatConvertedBitmap(image, PixelFormats.Bgra32, null, 0);
            int stride = converted.PixelWidth * 4;
            var pixels = new byte[stride * converted.PixelHeight];
            converted.CopyPixels(pixels, stride, 0);
            int key = stride * (converted.PixelHeight - 1);
            for (int i = 0; i < pixels.Length; i += 4)
            {
                if (pixels[i] == pixels[key] && pixels[i + 1] == pixels[key + 1] && pixels[i + 2] == pixels[key + 2])
                {
                    pixels[i + 3] = 0;
                }
            }
            return BitmapSource.Create(converted.PixelWidth, converted.PixelHeight, image.DpiX, image.DpiY, PixelFormats.Bgra32, null, pixels, stride);
        }
    }
}
