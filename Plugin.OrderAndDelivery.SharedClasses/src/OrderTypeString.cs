/*
 * Converts between OrderTypes values, translated descriptions, loose text input and database flag
 * column names. TypeFromString normalises the input and accepts either digits or names.
 * GetDbFieldFromString builds on it and turns every failure into a false result.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public static class OrderTypeString
    {
        public static string GetTypeDescription(OrderTypes type, bool zeroToNone = false)
        {
            // Uses the operator's current language from Trl.
            return GetTypeDescription(type, Trl.GetOperatorLanguage(), zeroToNone);
        }

        public static string GetTypeDescription(OrderTypes type, string language, bool zeroToNone = false)
        {
            // The index is 0 when the value is the first one returned by Enum.GetValues, which
            // orders values by their underlying number. An undefined value gives -1. Both cases
            // produce a placeholder text instead of a translation.
            if (Array.IndexOf(Enum.GetValues(typeof(OrderTypes)), type) == -1 || Array.IndexOf(Enum.GetValues(typeof(OrderTypes)), type) == 0)
            {
                // By default the placeholder is "Unknown"; passing zeroToNone as true gives "None"
                // instead.
                if (zeroToNone == false)
                {
                    return Trl.T("Unknown");
                }
                else
                {
                    return Trl.T("None");
                }
            }               
            return Trl.TrlEnum(type, language);
        }

        public static OrderTypes TypeFromString(string str)
        {
            OrderTypes res = OrderTypes.None;
            // Lower-casing and removing every space means " Take Away " becomes "takeaway". A null
            // str throws NullReferenceException here.
            str = str.ToLower().Replace(" ", string.Empty);
            int allNum;
            if (Int32.TryParse(str, out allNum))
            {
                // The numeric path maps "-1" to 0 and casts 0 to 3 directly. For example, "2"
                // gives (OrderTypes)2, while "7" throws ArgumentException.
                if (allNum == -1)
                {
                    allNum = 0;
                }
                if (allNum >= 0 && allNum <= 3)
                {
                    res = (OrderTypes)allNum;
                }
                else
                {
                    throw new ArgumentException("Numeric argument is out of range");
                }
            }
            else
            {
                // Any text that matches no case throws ArgumentException, for example "pickup".
                switch (str.ToLower())
                {
                    case "none":
                        res = OrderTypes.None;
                        break;
                    case "dinein":
                    case "dine in":
                        res = OrderTypes.DineIn;
                        break;
                    case "delivery":
                    case "order and delivery":
                    case "orderanddelivery":
                        res = OrderTypes.OrderAndDelivery;
                        break;
                    case "takeaway":
                    case "take away":
                        res = OrderTypes.TakeAway;
                        break;
                    default:
                        throw new ArgumentException("Textual argument not recognized");
                }
            }
            return res;
        }
        //dbfield e' passato per riferimento
        public static bool GetDbFieldFromString(string orderTypeStr, out string dbfield)//out ond_is_for_dine_in
        {
            // dbfield starts as empty, so None, unmatched input and any exception all leave it
            // empty. For example, "Dine In" gives "ond_is_for_dine_in" and returns true, while
            // "none" returns false.
            dbfield = string.Empty;
            try
            {
                switch (TypeFromString(orderTypeStr))
                {
                    case OrderTypes.DineIn:
                        dbfield = "ond_is_for_dine_in";
                        break;
                    case OrderTypes.OrderAndDelivery:
                        dbfield = "ond_is_for_delivery";
                        break;
                    case OrderTypes.TakeAway:
                        dbfield = "ond_is_for_take_away";
                        break;
                    default:
                        break;

                }
            }
            catch (Exception)
            {
                // If the argument is not recognized we
                // don't care so we don't show any warning to the user
                return false;
            }
            return dbfield != string.Empty;
        }
    }

}
