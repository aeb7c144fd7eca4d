/*
 * Keeps an ordered, index-addressable list of DbFailedCardLoad entries in an untyped ArrayList and
 * reports whether any entry was modified offline. Entries are appended with Add, read or replaced
 * by position, and ModifiedOffline scans them in insertion order.
 */
using System;
using System.Collections;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable()]
    [SerializationMap("DbFailedCardLoads-1e52ed59-e840-44fa-842e-835d1dd8dbce")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbFailedCardLoads")]
    public class DbFailedCardLoads
    {
        private readonly ArrayList items;

        public DbFailedCardLoads()
        {
            items = new ArrayList();
        }

        public void Add(DbFailedCardLoad item)
        {
            items.Add(item);
        }

        public int Count => items.Count;

        public DbFailedCardLoad this[int i]
        {
            // The cast holds because Add and the setter accept only DbFailedCardLoad.
            get => (DbFailedCardLoad)items[i];
            set => items[i] = value;
        }

        public bool ModifiedOffline
        {
            get
            {
                // Returns at the first flagged entry, so an empty list yields false.
                for (var i = 0; i < Count; i++)
                {
                    if (this[i].ModifiedOffline)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
