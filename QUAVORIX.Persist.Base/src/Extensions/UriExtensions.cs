/*
 * Appends path segments to a URI so that each join has exactly one slash.
 */
using System;
using System.Linq;

namespace QUAVORIX.Persist.Base.Extensions
{
    public static class UriExtensions
    {
        public static Uri Append(this Uri uri, params string[] paths)
        {
            return new Uri(paths.Aggregate(uri.AbsoluteUri, (current, path) => $"{current.TrimEnd('/')}/{path.TrimStart('/')}"));
        }
    }
}
