/*
 * Keeps a thread-safe map from string keys to Types: each scanned type's full name, every key from
 * its SerializationMapAttribute or SerializationCompatibilityMapAttribute, and each of those keys
 * with "[]" appended for the matching single-rank array type. The constructor subscribes to
 * assembly loading before it scans the assemblies already in the domain, so assemblies loaded
 * later are added as they arrive. Add is the only write path. Re-adding a key with a type of the
 * same full name is ignored, while a conflicting type throws InvalidOperationException. The
 * attribute and array helpers swallow that exception, but the full-name registration lets it
 * through.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace QUAVORIX.Serialization.XMLs
{
    public class ConcurrentSerializationCache
    {
        /// <summary>
        /// Written from the AssemblyLoad event as well as from the constructor and TryAdd, which
        /// can run on different threads, hence the concurrent dictionary; no code here removes
        /// entries.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, Type> _cache = new System.Collections.Concurrent.ConcurrentDictionary<string, Type>();

        public ConcurrentSerializationCache()
        {
            // Subscribing before the scan means an assembly loading during the scan may be
            // processed twice, which is harmless because Add ignores a key that already holds a
            // type of the same full name.
            AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;

            AddFromDomain();
        }

        /// <summary>
        /// Runs on whichever thread loads the assembly; only the conflicting-key exception is
        /// caught, and it ends the loop in AddFromAssembly, so the types after the clash in that
        /// assembly stay unregistered.
        /// </summary>
        private void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            try
            {
                AddFromAssembly(args.LoadedAssembly);
            }
            catch (InvalidOperationException) { }
        }

        private void AddFromDomain()
        {
            // These names are registered first and all map to object, so any later type whose full
            // name or map key equals one of them conflicts with it.
            Add("Dictionary", typeof(object));
            Add("List", typeof(object));
            Add("ArrayList", typeof(object));
            Add("SortedList", typeof(object));
            Add("StringCollection", typeof(object));

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AddFromAssembly(assembly);
            }
        }

        private void AddFromAssembly(Assembly assembly)
        {
            foreach (var type in SafeGetTypes(assembly))
            {
                AddMapCompatibilityAttributeTypes(type);

                // Unlike the helpers around it, this call is not wrapped, so a clash on a full
                // name leaves the constructor as an exception, or ends in the AssemblyLoad
                // handler's catch.
                Add(type.FullName, type);

                // Aggiunge il supporto per il tipo al momento dell'avvio, per risolvere problemi
                // di cast errati durante la deserializzazione dei tipi di array.
                AddArrayType(type.FullName, type);
                AddMapAttributeType(type);
            }
        }

        /// <summary>
        /// The first entry is kept; on a clash the stored and new types are compared by FullName,
        /// not identity, so the same type name from two assemblies counts as a duplicate. Example:
        /// Add("X", typeof(object)) twice does nothing, then Add("X", typeof(string)) throws.
        /// </summary>
        private void Add(string key, Type value)
        {
            if (!_cache.TryAdd(key, value))
            {
                var old = _cache[key];
                if (old.FullName != value.FullName)
                {
                    throw new InvalidOperationException("A serialization duplication key was found, cannot serialize/deserialize correctly objects, be sure to provide unique keys. New(Key:" + key + ",Value:" + value.FullName + ") Old(Key:" + key + ",Value:" + old.FullName + ")");
                }
            }
        }

        /// <summary>
        /// A conflict on the explicit key throws InvalidOperationException to the caller, while
        /// conflicts on the type's attribute keys are swallowed.
        /// </summary>
        public void TryAdd(string key, Type type)
        {
            Add(key, type);
            AddMapCompatibilityAttributeTypes(type);
            AddMapAttributeType(type);
        }

        /// <summary>
        /// A miss returns false with value set to null.
        /// </summary>
        public bool TryGetValue(string key, out Type value)
        {
            return _cache.TryGetValue(key, out value);
        }

        /// <summary>
        /// Types without a full name are dropped, since the full name is used as a key. When some
        /// types fail to load, the exception's Types array still holds those that loaded, with
        /// nulls for the rest, so the loaded ones are kept; any other failure yields no types.
        /// </summary>
        private Type[] SafeGetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes().Where(x => !String.IsNullOrEmpty(x.FullName)).ToArray();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(x => x != null && !String.IsNullOrEmpty(x.FullName)).ToArray();
            }
            catch
            {
                return new Type[0];
            }
        }

        /// <summary>
        /// Only an attribute declared on the type itself counts, because inherit is false, so a
        /// subclass of a mapped class gets no map key. Any exception, a clash included, is
        /// swallowed, and the key stays on its earlier type.
        /// </summary>
        private void AddMapAttributeType(Type type)
        {
            try
            {
                SerializationMapAttribute attr = Attribute.GetCustomAttribute(type, typeof(SerializationMapAttribute), inherit: false) as SerializationMapAttribute;
                if (attr != null)
                {
                    Add(attr.Key, type);
                    AddArrayType(attr.Key, type);
                }
            }
            catch { }
        }

        /// <summary>
        /// A clash on one key exits the loop, so any later compatibility keys of the same type are
        /// not registered.
        /// </summary>
        private void AddMapCompatibilityAttributeTypes(Type type)
        {
            try
            {
                foreach (var key in ((SerializationCompatibilityMapAttribute[])(Attribute.GetCustomAttributes(type, typeof(SerializationCompatibilityMapAttribute), inherit: false))).Select(x => x.Key))
                {
                    Add(key, type);
                    AddArrayType(key, type);
                }
            }
            catch { }
        }

        /// <summary>
        /// Example: key "Ns.Foo" adds "Ns.Foo[]" mapped to Foo[]; MakeArrayType failures and key
        /// clashes are both swallowed.
        /// </summary>
        private void AddArrayType(string key, Type type)
        {
            try
            {
                Add(key + "[]", type.MakeArrayType());
            }
            catch { }
        }
    }
}
