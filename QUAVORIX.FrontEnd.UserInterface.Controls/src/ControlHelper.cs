/*
 * Loads images from resources embedded in an assembly and decodes images from byte arrays.
 * Resource names are built from the assembly's simple name plus the given name. The
 * single-argument overloads use this library's own assembly. When a resource is missing, GetBitmap
 * returns a 1×1 placeholder but GetIcon returns null, so callers handle the two differently.
 * ByteArrayToBitmap can shrink the decoded image to fit an area while keeping its aspect ratio. It
 * logs failures and returns null instead of throwing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using QUAVORIX.Core.Debug;
using Control = System.Windows.Forms.Control;

namespace QUAVORIX.FrontEnd.UserInterface.Controls;

public static class ControlHelper
{
    /// <summary>
    /// Gets embedded Bitmap from assembly/namespace
    /// </summary>
    /// <returns></returns>
    public static Bitmap GetBitmap(string bitmapName)
    {
            // GetExecutingAssembly is the assembly containing this code, so these overloads only
            // find resources embedded in this library.
            Assembly assembly = Assembly.GetExecutingAssembly();

            return GetBitmap(bitmapName, assembly);
        }

        public static Bitmap GetBitmap(string bitmapName, Assembly assembly)
        {
            return GetBitmap(bitmapName, assembly, true);
        }

        public static Bitmap GetBitmap(string bitmapName, Assembly assembly, bool makeTransparent)
        {
            // The manifest name is assumed to be the assembly's simple name, a dot and the given
            // name, so a file in a subfolder must be passed with its folder in dotted form.
            var bitmapNamePath = assembly.GetName().Name + "." + bitmapName;
            using (Stream stream = assembly.GetManifestResourceStream(bitmapNamePath))
            {
                if (stream != null)
                {
                    var result = new Bitmap(stream);
                    if(makeTransparent)
                    {
                        result.MakeTransparent();
                    }
                    return result;
                }
                // A missing resource yields a blank 1×1 bitmap rather than null, so callers can
                // use the result without a null check.
                return new Bitmap(1, 1);
            }
        }

        public static Icon GetIcon(string iconName, Assembly assembly)
        {
            var iconNamePath = assembly.GetName().Name + "." + iconName;
            Stream stream = assembly.GetManifestResourceStream(iconNamePath);
            if(stream != null)
            {
                // Unlike GetBitmap, a missing icon resource gives null here, and this overload has
                // no transparency step.
                return new Icon(stream);
            }

            return null;
        }

        public static Icon GetIcon(string iconName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            return GetIcon(iconName, assembly);
        }

        public static Bitmap ByteArrayToBitmap(byte[] bitmapData, bool transparent)
        {
            // A zero area size switches the fitting step off, so the image keeps its original
            // size.
            return ByteArrayToBitmap(bitmapData, transparent, new Size(0, 0));
        }

        /// <summary>If an area is specified the image will try to fit the area (preserve aspect ratio)</summary>
        /// <param name="bitmapData"></param>
        /// <param name="transparent"></param>
        /// <param name="areaSize"></param>
        /// <returns></returns>
        public static Bitmap ByteArrayToBitmap(byte[] bitmapData, bool transparent, Size areaSize)
        {
            Bitmap result = null;
            try
            {
                // The result is always built as a new Bitmap from this image, so it does not
                // depend on the image disposed at the end of this block.
                using (var originalImage = new Bitmap(new MemoryStream(bitmapData)))
                {
                    float ratio = 1;
                    if (areaSize.Height > 0 && areaSize.Width > 0)
                    {
                        // The larger of the two scale factors decides the fit. An 800×600 image in
                        // a 400×400 area gives max(2, 1.5) = 2, which yields 400×300.
                        ratio = Math.Max(1f * originalImage.Width / areaSize.Width,
                            1f * originalImage.Height / areaSize.Height);
                        // A ratio of 1 or less means the image already fits, and it is never
                        // enlarged.
                        if (ratio > 1)
                        {
                            areaSize.Width = (int) (originalImage.Width / ratio);
                            areaSize.Height = (int) (originalImage.Height / ratio);
                        }
                    }
                    // Resizing only happens when an area was given and the image was too large for
                    // it; every other case copies the image at its own size.
                    if (areaSize.Height > 0 && areaSize.Width > 0 && ratio > 1)
                    {
                        result = new Bitmap(originalImage, new Size(areaSize.Width, areaSize.Height));
                    }
                    else
                    {
                        result = new Bitmap(originalImage);
                    }
                }
                if (transparent)
                {
                    result.MakeTransparent();
                }
            }
            catch (Exception e)
            {
                // Any exception, such as undecodable data, is logged, and the method returns
                // whatever result holds: null if decoding failed.
                Trace.LogException(e);
            }
            return result;
        }

    public static bool IsTestMode { get; set; }
}
