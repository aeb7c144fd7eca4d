/*
 * Reads Newtonsoft.Json JsonObject attributes placed directly on a type and returns the Id of the
 * first one whose Description matches a key, such as "database_name" or "view_name". All three
 * lookups go through GetAttributes, which filters the type's own attributes by attribute type.
 * Passing false excludes inherited attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.Persist.Base.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Matches Description exactly, so case matters. Returns null when no attribute on the type
        /// has that description.
        /// </summary>
        public static string GetJsonObjectAttribute(this Type typeWithAttributes, string attributeName)
        {
            var attributes = typeWithAttributes.GetAttributes<Newtonsoft.Json.JsonObjectAttribute>()
                                               .Where(x => x.Description == attributeName)
                                               .ToList();

            return attributes?.FirstOrDefault()?.Id;
        }

        /// <summary>
        /// Same lookup as GetJsonObjectAttribute with the fixed key "database_name".
        /// </summary>
        public static string GetAttributeDatabaseName(this Type typeWithAttributes)
        {
            var attributes = typeWithAttributes.GetAttributes<Newtonsoft.Json.JsonObjectAttribute>()
                                               .Where(x => x.Description == "database_name")
                                               .ToList();

            return attributes?.FirstOrDefault()?.Id;
        }

        /// <summary>
        /// Same lookup as GetJsonObjectAttribute with the fixed key "view_name".
        /// </summary>
        public static string GetAttributeViewName(this Type typeWithAttributes)
        {
            var attributes = typeWithAttributes.GetAttributes<Newtonsoft.Json.JsonObjectAttribute>()
                                               .Where(x => x.Description == "view_name")
                                               .ToList();

            return attributes?.FirstOrDefault()?.Id;
        }

        /// <summary>
        /// Runs lazily, so attributes are read only when the result is enumerated. A type without
        /// matching attributes yields an empty sequence.
        /// </summary>
        public static IEnumerable<T> GetAttributes<T>(this Type typeWithAttributes) where T : Attribute
        {
            Attribute[] attr = Attribute.GetCustomAttributes(typeWithAttributes, typeof(T), false);

            if (attr == null || attr.Length == 0) yield break;

            foreach (var a in attr)
            {
                T attribute = (T)(object)a;

                yield return attribute;
            }
        }
    }
}
