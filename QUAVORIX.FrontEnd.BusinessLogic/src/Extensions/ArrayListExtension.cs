/*
 * Converts an ArrayList to a typed List, skipping elements that are not of type T and returning an
 * empty list for a null ArrayList.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
    public static class ArrayListExtension
    {
        public static List<T> ToList<T>(this ArrayList arrayList)
        {
            return (arrayList?.OfType<T>().ToList()) ?? new List<T>();
        }
    }
}
