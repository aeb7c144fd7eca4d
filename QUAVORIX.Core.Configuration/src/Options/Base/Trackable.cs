/*
 * Wraps a value and tracks whether it has been read since it was last set. Reading Value marks the
 * wrapper processed, while assigning Value or calling SetValueFromString clears that flag. Equals,
 * the comparison operators, ToString and the implicit conversion to T all read Value, so each of
 * them also marks the wrapper processed. MarkAsProcessed sets the flag without reading the value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace QUAVORIX.Core.Configuration.Options.Base
{
    [DebuggerDisplay("{Value}")]
    public class Trackable<T> : ITrackable, IEquatable<Trackable<T>> where T : IEquatable<T>
    {
        private T _value;

        public bool Processed { get; private set; }

        public T Value
        {
            get { 
                // Any read counts as processing, including reads made by the operators and
                // ToString below.
                Processed = true;
                return _value; 
            }
            set { 
                _value = value;
                // A new value resets the flag until the value is read again.
                Processed = false;
            }
        }

        public Trackable()
        {
            Processed = false;
            _value = default(T);
        }

        public Trackable(T value) : this()
        {
            // Assigning the field directly leaves Processed false, as the chained constructor set
            // it.
            _value = value;
        }

        public void MarkAsProcessed()
        {
            Processed = true;
        }

        public void SetValueFromString(string value)
        {
            // When T has no conversion from string, the method returns and leaves both the value
            // and the flag unchanged.
            var converter = TypeDescriptor.GetConverter(typeof(T));
            if (converter.CanConvertFrom(typeof(string)))
            {
                // Parsing uses the invariant culture, so for double the text "1.5" gives 1.5
                // whatever the current culture is.
                object convertedValue = converter.ConvertFromInvariantString(value);
                Value = (T)convertedValue;
            }
        }

        public bool Equals(Trackable<T> other)
        {
            if (other is null)
                return false;

            var v = this.Value;
            if (v is null)
                return false;

            return v.Equals(other.Value);
        }

        public static bool operator ==(Trackable<T> a, T b)
        {
            if (a is null)
                return false;

            return a.Value?.Equals(b) == true;
        }

        public static bool operator !=(Trackable<T> a, T b)
        {
            if (a is null)
                return true;

            return a.Value?.Equals(b) != true;
        }

        public static implicit operator Trackable<T>(T val)
        {
            return new Trackable<T>(val);
        }

        public static implicit operator T(Trackable<T> val)
        {
            // A null wrapper converts to default(T) without any flag being touched.
            if (val is null)
                return default(T);

            return val.Value;
        }

        public override string ToString() => Value?.ToString() ?? string.Empty;
    }
}
