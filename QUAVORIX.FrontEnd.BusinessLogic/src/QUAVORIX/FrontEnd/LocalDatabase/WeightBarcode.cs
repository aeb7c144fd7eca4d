/*
 * Turns a comma-separated list of barcode prefix specs into per-prefix settings and looks them up
 * for a scanned barcode. From a spec such as "21[3]{0.5}", the leading word characters become the
 * prefix, the text in square brackets becomes the decimals and the text in braces becomes an
 * exchange rate. Weight and price settings differ only in their default decimals, 3 and 2. A
 * lookup picks the best matching prefix and fills in the list-wide exchange rate where the entry
 * has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Core.Debug;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public class BarcodeCfg
    {
        public string PrefixCode { get; set; }
        public int Decimals { get; set; }

        public decimal? ExchangeRate { get; set; }

        public bool Init(string barCodePrefix)
        {
            try
            {
                // Only leading letters, digits and underscores count, so "21[3]{0.5}" gives the
                // prefix "21". A spec that starts with a space or a bracket gets an empty prefix
                // and is rejected by the return below.
                PrefixCode = System.Text.RegularExpressions.Regex.Match(barCodePrefix, @"^\w*").Value;
                string decimals = ExtractFromTags('[', barCodePrefix, ']');
                if (!String.IsNullOrEmpty(decimals))
                {
                    // Text in brackets that doesn't parse keeps the default decimals of the
                    // config type.
                    Decimals = SafeConvert.ToInt32(decimals, Decimals);
                }
                var exchangeRate = ExtractFromTags('{', barCodePrefix, '}');
                if (!String.IsNullOrEmpty(exchangeRate))
                {
                    ExchangeRate = SafeConvert.ToDecimal(exchangeRate, NumberFormatInfo.InvariantInfo);
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("Unable to match price barcodes parameters {0}\n{1}", barCodePrefix, ex.Message);
            }
            return PrefixCode.Length > 0;
        }

        protected string ExtractFromTags(char iniChar, string value, char endChar)
        {
            string retVal = "";
            // A tag at index 0 is ignored because the start must lie past position 0. For "21[3]",
            // '[' is at 2 and ']' at 4, which yields "3". A missing tag yields an empty string.
            int iniPosition = value.IndexOf(iniChar);
            if (iniPosition > 0)
            {
                int endPosition = value.IndexOf(endChar, iniPosition);
                if (endPosition > 0)
                {
                    retVal = value.Substring(iniPosition + 1, endPosition - iniPosition - 1);
                }
            }
            return retVal;
        }
    }

    public class WeightBarcodeCfg : BarcodeCfg
    {
        public WeightBarcodeCfg() : base()
        {
            Decimals = 3;
        }
    }
    public class PriceBarcodeCfg : BarcodeCfg
    {
        public PriceBarcodeCfg() : base()
        {
            Decimals = 2;
        }
    }

    /// <summary>
    /// Configuration class for weight and price barcodes
    /// </summary>
    public class BarcodeConfigurationBase<T>: IBarcodeConfiguration<T> where T: BarcodeCfg, new()
    {
        protected decimal exchangeRate = 1.0M;
        protected List<T> barcodePrefixes = new List<T>();

        /// <summary>
        /// Initialize valid barcode prefixes.
        /// </summary>
        /// <param name="prefixes">List of prefixes (comma separated).</param>
        public void Init(string prefixes)
        {
            // Every call starts a fresh list, so earlier prefixes are discarded even when the new
            // value is empty.
            barcodePrefixes = new List<T>();
            if (!string.IsNullOrEmpty(prefixes))
            {
                try
                {
                    foreach (string code in prefixes.Split(','))
                    {
                        T cfg = new T();
                        // Entries with an empty prefix are dropped, and when a prefix repeats only
                        // its first entry is kept.
                        if (cfg.Init(code) && !barcodePrefixes.Any(x => x.PrefixCode == cfg.PrefixCode))
                        {
                            barcodePrefixes.Add(cfg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.Trc("Unable to set barcodes from parameter {0}\n{1}", prefixes, ex.Message);
                }
            }
        }

        public void SetExchangeRate(string changeRate)
        {
            if (!string.IsNullOrEmpty(changeRate))
            {
                try
                {
                    // A value that fails to parse is traced, and the previous rate, 1.0 by
                    // default, stays in effect.
                    exchangeRate = Convert.ToDecimal(changeRate, NumberFormatInfo.InvariantInfo);
                }
                catch (Exception ex)
                {
                    Trace.Trc("Unable to set barcodes exchange rate from parameter {0}\n{1}", changeRate, ex.Message);
                }
            }
        }

        public T GetBarcodeConfiguration(string barcode)
        {
            // All matching prefixes are prefixes of the barcode and so of one another, so sorting
            // them in descending order puts the longest first. For barcode "2150", "21" comes
            // before "2".
            var retVal = barcodePrefixes.Where(x => barcode.StartsWith(x.PrefixCode)).OrderByDescending(x => x.PrefixCode).FirstOrDefault();
            if (retVal != null)
            {
                // The list-wide rate is written into the stored entry on its first lookup, so a
                // later SetExchangeRate call does not change entries that were already looked up.
                if (retVal.ExchangeRate == null) retVal.ExchangeRate = exchangeRate;
            }
            return retVal;
        }

        public decimal GetExchangeRate(string barcode)
        {
            var retVal = GetBarcodeConfiguration(barcode);
            if (retVal != null)
            {
                return retVal.ExchangeRate.Value;
            }
            return exchangeRate;
        }
    }
}
