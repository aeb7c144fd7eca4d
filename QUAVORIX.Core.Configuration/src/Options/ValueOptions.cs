/*
 * Generic section with a single Value. The IEquatable<T> constraint limits T to types with typed
 * equality, such as string, bool and int.
 */
using System;
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class ValueOptions<T> : CoreOptionsBase
        where T : IEquatable<T>
    {
        public Trackable<T> Value { get; set; }
    }
}
