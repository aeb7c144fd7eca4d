/*
 * Stores one option entry as a case-insensitive string dictionary and tracks which of its keys
 * have been consumed. Keys set through the dictionary API land in RawOptions, and a public
 * Trackable<> property of a derived class with the same name is created if needed and parsed too;
 * OptionIdentifier and OptionDescription go to their own properties instead. Reading through the
 * indexer or calling MarkAsProcessed records a key, and UnprocessedOptions lists what is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.Configuration.Options.Base
{
    public class CoreOptionsBase : IDictionary<string, string>
    {
        /// <summary>
        /// Found once in the constructor on the runtime type, so public properties of exactly
        /// Trackable&lt;&gt; on derived classes are included.
        /// </summary>
        private readonly List<PropertyInfo> _trackablePropertyInfos;
        private readonly List<string> _processedOptions = new List<string>();




        /// <summary>
        /// Null means the description is built from RawOptions on first read.
        /// </summary>
        private string _optionDescription = null;


        public CoreOptionsBase()
        {
            _trackablePropertyInfos = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(i => i.PropertyType.IsGenericType 
                && i.PropertyType.GetGenericTypeDefinition() == typeof(Trackable<>)).ToList();
        }


        /// <summary>
        /// Rebuilt by reflection on every access; values are null for properties never set.
        /// </summary>
        private Dictionary<string, ITrackable> TrackableProperties => _trackablePropertyInfos
                .Select(i => new { i.Name, value = (ITrackable)i.GetValue(this) })
                .ToDictionary(k => k.Name, v => v.value, StringComparer.InvariantCultureIgnoreCase);

        public string OptionIdentifier { get; set; }

        public string OptionDescription
        {
            get
            {
                if (_optionDescription == null)
                {
                    // Joined in dictionary order as key=value pairs, e.g. Level=3 and Mode=fast
                    // give "Level=3 Mode=fast"; the result is cached, so later RawOptions changes
                    // do not show.
                    _optionDescription = string.Join(" ", RawOptions.Select(i => i.Key + "=" + i.Value));
                }
                return _optionDescription;
            }
            set
            {
                _optionDescription = value;
            }
        }

        public string ErrorDescription { get; set; }


        public Dictionary<string, string> RawOptions { get; } = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);







        /// <summary>
        /// A key is unprocessed when no one marked it by name and it either has no trackable
        /// property or that property is not processed yet.
        /// </summary>
        public Dictionary<string, string> UnprocessedOptions => (from i in RawOptions
                                                                        where !_processedOptions.Contains(i.Key, StringComparer.InvariantCultureIgnoreCase)
                                                                    select new { i.Key, i.Value })
                                                                         .Where(i => !TrackableProperties.ContainsKey(i.Key) || !TrackableProperties[i.Key].Processed)
                                                                         .ToDictionary(k => k.Key, v => v.Value);



        /// <summary>
        /// Replaces the processed list with the current keys; keys added afterwards start
        /// unprocessed.
        /// </summary>
        public void MarkAllAsProcessed()
        {
            foreach (var item in TrackableProperties)
            {
                item.Value?.MarkAsProcessed();
            }
            _processedOptions.Clear();
            _processedOptions.AddRange(RawOptions.Keys);
        }




        /// <summary>
        /// Any name may be marked, even one not in RawOptions; it is recorded once, compared
        /// ignoring case.
        /// </summary>
        public void MarkAsProcessed(string name)
        {
            if (TrackableProperties.TryGetValue(name, out ITrackable item) && item != null)
            {
                item.MarkAsProcessed();
            }
            if (!_processedOptions.Contains(name, StringComparer.InvariantCultureIgnoreCase))
            {
                _processedOptions.Add(name);
            }
        }

        private void SetPropertyValue(string name, string value)
        {
            if (TrackableProperties.TryGetValue(name, out ITrackable trackable))
            {
                if(trackable == null)
                {
                    // Found ignoring case to match the lookup above; Activator needs the property
                    // type to have a public parameterless constructor.
                    var propertyInfo = _trackablePropertyInfos.FirstOrDefault(i => i.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
                    trackable = Activator.CreateInstance(propertyInfo.PropertyType) as ITrackable;
                    propertyInfo.SetValue(this, trackable);
                }
                trackable.SetValueFromString(value);
            }

            // The == comparison is case-sensitive, so only exact names reach the two properties; a
            // trackable-named key is stored both in its property and in RawOptions.
            if (name == nameof(OptionDescription))
            {
                OptionDescription = value;
            }
            else if ( name == nameof(OptionIdentifier))
            {
                OptionIdentifier = value;
            }
            else
            {
                RawOptions[name] = value;
            }
        }


        #region IDictionary implementation

        public ICollection<string> Keys => RawOptions.Keys;

        public ICollection<string> Values => RawOptions.Values;

        public int Count => RawOptions.Count;

        public bool IsReadOnly => false;

        public string this[string key]
        {
            get
            {
                // Only indexer reads mark a key processed; TryGetValue, ContainsKey and
                // enumeration do not.
                MarkAsProcessed(key);
                return RawOptions[key];
            }
            set
            {
                SetPropertyValue(key, value);
            }
        }

        public bool ContainsKey(string key)
        {
            return RawOptions.ContainsKey(key);
        }

        public bool TryGetValue(string key, out string value)
        {
            return RawOptions.TryGetValue(key, out value);
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return RawOptions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return RawOptions.GetEnumerator();
        }

        public void Add(string key, string value)
        {
            if (key != nameof(OptionDescription) && key != nameof(OptionIdentifier))
            {
                // RawOptions.Add throws on a duplicate key before any property is touched; the two
                // identity keys are kept out of RawOptions.
                RawOptions.Add(key, value);
            }
            SetPropertyValue(key, value);
        }

        /// <summary>
        /// Removes only the raw value; a processed mark and a trackable's value remain.
        /// </summary>
        public bool Remove(string key)
        {
            return RawOptions.Remove(key);
        }

        public void Add(KeyValuePair<string, string> item)
        {
            if (item.Key != nameof(OptionDescription) && item.Key != nameof(OptionIdentifier))
            {
                RawOptions.Add(item.Key, item.Value);
            }
            SetPropertyValue(item.Key, item.Value);
        }

        public void Clear()
        {
            // The processed list and a cached description are not reset.
            RawOptions.Clear();
        }

        public bool Contains(KeyValuePair<string, string> item)
        {
            return RawOptions.Contains(item);
        }

        public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, string>>)RawOptions).CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<string, string> item)
        {
            // Matches by key only; the value is ignored.
            return Remove(item.Key);
        }
        #endregion

    }
}
