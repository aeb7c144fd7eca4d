using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Imaging;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Size helpers for fitting images into on-screen areas.
    /// </summary>
    public static class ImageHelper
    {

        /// <summary>
        /// Calculates a new size for the image to fit into the canvas size,
        /// but keeping the correct ratio between width and height
        /// </summary>
        /// <param name="imageSize"></param>
        /// <param name="canvasSize"></param>
        /// <returns></returns>
        public static Size RescaleImageToFit(Size imageSize, Size canvasSize)
        {
            // An image with zero width or height gives an infinite ratio, and Convert.ToInt32 then
            // throws.
            var ratiox = (canvasSize.Width / (double)imageSize.Width);
            var ratioy = (canvasSize.Height / (double)imageSize.Height);

            // The smaller ratio lets both sides fit: 200x100 into 100x100 uses 0.5 and gives
            // 100x50. Small images are scaled up as well.
            var ratio = Math.Min(ratiox, ratioy);

            var newHeight = Convert.ToInt32(imageSize.Height * ratio);
            var newWidth = Convert.ToInt32(imageSize.Width * ratio);

            var newSize = new Size(newWidth, newHeight);

            return newSize;
        }

        /// <summary>
        /// Returns a toWidth x toHeight bitmap with the source shrunk to fit and centred; a smaller
        /// source is not enlarged.
        /// </summary>
        public static Bitmap ResizeImage(Bitmap sourceImage, int toWidth, int toHeight){
            int targetWidth = sourceImage.Width;
            int targetHeight = sourceImage.Height;
            float targetX, targetY;
            
            if(targetWidth > toWidth){
                int toTempWidth = targetWidth;
                targetWidth = toWidth;
                targetHeight = (int) Math.Round( (double)(targetHeight * ((double)toWidth/ toTempWidth)) );
            }
            if(targetHeight > toHeight){
                int toTempHeight = targetHeight;
                targetHeight = toHeight;
                targetWidth = (int) Math.Round((double)(targetWidth * ((double) toHeight/toTempHeight)));
            }

            // The centring offsets use integer division, so an odd leftover is rounded down.
            targetX = (targetWidth == toWidth) ? 0 : (toWidth - targetWidth) / 2;
            targetY = (targetHeight ==toHeight) ? 0 : (toHeight - targetHeight) /2;

            var newImage = new Bitmap(toWidth, toHeight);
            using(Graphics g = Graphics.FromImage(newImage)){
                g.DrawImage(sourceImage, targetX, targetY, targetWidth, targetHeight);
            }
            return newImage;
        }

        /// <summary>
        /// Crops the image proportionally so that it fills the 
        /// given button area without being distorted and keeping the ratio.
        /// </summary>
        /// <param name="image">Image that will be cropped</param>
        /// <param name="imageRect">actual ImageSize</param>
        /// <param name="buttonRect">Required area for the image.</param> 
        public static Size RescaleImageToCrop(Image image, Rectangle imageRect, Rectangle buttonRect)
        {
            var size = image.Size;

            // The larger ratio makes the image cover the whole button, with overflow cut off:
            // 200x100 on 100x100 gives 200x100 at X -50.
            var ratioFactor = Math.Max((float)buttonRect.Width / size.Width, (float)buttonRect.Height / size.Height);


            // imageRect is passed by value, so the X and Y set here never reach the caller; only
            // the size is returned.
            imageRect.Width = (int)(size.Width * ratioFactor);
            imageRect.Height = (int)(size.Height * ratioFactor);
            imageRect.X = (buttonRect.Width - imageRect.Width) / 2;
            imageRect.Y = (buttonRect.Height - imageRect.Height) / 2;
            return imageRect.Size;
        }

        /// <summary>
        /// Returns the size of the passed image to fit within the passed area.
        /// Note, it does not enlarge the image; it only shrinks it in case it doesn't fit.
        /// </summary>
        /// <param name="image">The image to test for dimensions.</param>
        /// <param name="area">The desired area that it should fit in.</param>
        /// <returns>The size of the image, fit within the passed area.</returns>
        public static Size ResizeImageForArea(Image image, Rectangle area)
        {
            Size size = image.Size;
            return ResizeImageForArea(area, size);
        }

        public static Size ResizeImageForArea(Rectangle area, Size imageSize)
        {
            if (imageSize.Width > area.Width)
            {
                // Integer arithmetic: 300x200 in a 150-wide area becomes 150x100. Width is applied
                // first, then height, so both limits hold.
                imageSize.Height = (imageSize.Height * area.Width / imageSize.Width);
                imageSize.Width = area.Width;
            }
            if (imageSize.Height > area.Height)
            {
                imageSize.Width = (imageSize.Width * area.Height / imageSize.Height);
                imageSize.Height = area.Height;
            }

            return imageSize;
        }

        /// <summary>
        /// Each output channel is 0.30R + 0.59G + 0.11B, which gives grey. Rows 4 to 6 carry a
        /// sixth entry.
        /// </summary>
        public static ColorMatrix GreyScaleMatrix = new ColorMatrix(new float[][]
                 {
                     new float[] {.30f, .30f, .30f, 0, 0},
                     new float[] {.59f, .59f, .59f, 0, 0},
                     new float[] {.11f, .11f, .11f, 0, 0},
                     new float[] {0, 0, 0, 1, 0, 0},
                     new float[] {0, 0, 0, 0, 1, 0},
                     new float[] {0, 0, 0, 0, 0, 1}
                 });
    }
}
