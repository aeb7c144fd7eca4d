/*
 * Packs any object into text and back: JSON through Newtonsoft, GZip-compressed, then Base64, with
 * the reverse path undoing each step in opposite order. Both public conversions swallow errors and
 * return an empty or default value. Also maps an order type to the selling-mode string.
 */
namespace Plugin.Obrolix.SharedClasses
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Text;
    using Newtonsoft.Json;
    using Plugin.OrderAndDelivery.SharedClasses;

    public static class Utils
    {
        private static byte[] Zip(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);

            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(mso, CompressionLevel.Optimal))
                {
                    gs.Write(bytes, 0, bytes.Length);
                }

                // The array is read only after the GZipStream is disposed, because disposing
                // writes the final compressed block and footer; reading earlier would give
                // truncated data.
                return mso.ToArray();
            }
        }

        public static string Unzip(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }

                return Encoding.UTF8.GetString(mso.ToArray());
            }
        }
        /// <summary>
        /// Any serialization or compression error returns an empty string instead of throwing.
        /// </summary>
        public static string GetDataFromObject(object item)
        {
            try
            {
                return Convert.ToBase64String(Zip(JsonConvert.SerializeObject(item)));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Bad Base64, non-GZip bytes or JSON that does not fit T all return default(T), so a
        /// failure looks the same as a stored null.
        /// </summary>
        public static T GetObjectFromData<T>(string txtObject)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(Unzip(Convert.FromBase64String(txtObject)));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// TakeAway maps to "takeaway", OrderAndDelivery to "delivery", and every other order type
        /// to "inshop".
        /// </summary>
        public static string GetSellingMode(this OrderTypes orderType)
        {
            var sllingMode = "inshop";

            switch (orderType)
            {
                case OrderTypes.TakeAway:
                    sllingMode = "takeaway";
                    break;
                case OrderTypes.OrderAndDelivery:
                    sllingMode = "delivery";
                    break;
            }

            return sllingMode;
        }
    }
}
