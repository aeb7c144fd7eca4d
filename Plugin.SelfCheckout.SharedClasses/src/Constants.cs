/*
 * Holds the shared trace prefixes and a setting key, plus stateless static helpers used across the
 * plugin: listing enum values, turning an enum into text through its Description attribute,
 * prefixed tracing and small JSON result messages. None of the helpers keeps state, so they can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Utilities;
using Plugin.SelfCheckout.SharedClasses.Enums;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;

namespace Plugin.SelfCheckout.SharedClasses
{
    public static class Constants
    {
        public const string TraceMessage = "SelfCheckout Plugin: ";
        public const string DroidTraceMessage = "SelfCheckout Droid Plugin: ";

        public const int RandomControlMessageTimeout = 60;

        public static List<ScoStatusValues> GetListSCOStatus()
        {
            // Enum.GetValues returns the values sorted by numeric value, so the list starts with
            // Free = 0 and follows the declaration order.
            return Enum.GetValues(typeof(ScoStatusValues)).OfType<ScoStatusValues>().ToList();
        }

        public static List<ScoShopImages> GetListSCOShopImages()
        {
            return Enum.GetValues(typeof(ScoShopImages)).OfType<ScoShopImages>().ToList();
        }

        /// <summary>
        /// Returns the text of the first DescriptionAttribute on the enum member, or the member
        /// name when it has none. For example, ScoShopImages.LogoHeader gives "logo_header". A
        /// value with no named field, such as an undefined number, makes GetField return null, and
        /// the chained call then throws NullReferenceException.
        /// </summary>
        public static String StringValueOfEnum(Enum value)
        {
            DescriptionAttribute[] attributes = 
                (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                                        .GetCustomAttributes(typeof(DescriptionAttribute),
                                        false);
            return attributes.Length > 0
                ? attributes[0].Description
                : value.ToString();
        }


        /// <summary>
        /// The arguments are formatted with string.Format, so the placeholders in format must match
        /// args, and TraceMessage is prefixed before the text goes to Trace.Trc.
        /// </summary>
        public static void Trc(string format, params object[] args)
        {
            Trace.Trc(TraceMessage + string.Format(format, args));
        }

        public static void TrcFull(string format, params object[] args)
        {
            Trace.TrcFull(TraceMessage + string.Format(format, args));
        }

        /// <summary>
        /// A null extraMessage is turned into an empty string before logging.
        /// </summary>
        public static void LogException(Exception e, string extraMessage = null)
        {
            if (extraMessage == null) extraMessage = "";
            Trace.LogException(e, extraMessage, false);
        }

        public const string NumberOfTillsPerPage = "sco_tills_per_page";



        /// <summary>
        /// Writes a single result pair with the value "OK" through the QUAVORIX JsonSerializer and
        /// returns the text produced by Close.
        /// </summary>
        public static String JsonResultMessageOK()
        {
            JsonSerializer js = new JsonSerializer();
            js.WriteObjectPairs("result", "result", "OK");

            return js.Close();
        }

        /// <summary>
        /// Same as JsonResultMessageOK, but the given object is written as the result value.
        /// </summary>
        public static String JsonResultMessage(object result)
        {
            JsonSerializer js = new JsonSerializer();
            js.WriteObjectPairs("result", "result", result);

            return js.Close();
        }

    }
}
