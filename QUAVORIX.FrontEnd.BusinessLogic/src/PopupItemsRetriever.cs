/*
 * Collects the data ids of button keys, grouped by function number, for a popup layer and every
 * popup reachable from it. GetInstance keeps one instance per popup id. GetItems first runs
 * ParseToCache, a breadth-first walk that loads each popup's enhanced keys and ABC area keys from
 * BL.DB. The walk stores them in static dictionaries shared by all instances, and keys with
 * function 30 are recorded as parent-to-child nesting when flattening. ReadFromCache then works
 * out the popups reachable through the stored nesting and merges their ids for each requested
 * function code. When PM raises OnDataAvailable, ClearCaches empties every static cache, so the
 * next read parses again.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PopupItemsRetriever
    {
        /// <summary>
        /// Refilled on each read so that nestings stored since an earlier read are picked up.
        /// </summary>
        private SortedSet<int> _cachedReachablePopups = null; // cache field

        /// <summary>
        /// These three are set once, by the first constructor call, from the BLogic passed there.
        /// Later instances reuse them, including BL, whatever BLogic they are given.
        /// </summary>
        protected static DataMgr myDataMgr = null;
        protected static LocalDbDataAccess myLocalDbDataAccess = null;
        protected static BLogic BL = null;
        /// <summary>
        /// Filled by GetInstance and emptied by ClearCaches. It is also the lock object for those
        /// two methods.
        /// </summary>
        protected static readonly Dictionary<int, PopupItemsRetriever> myInstancesByPopupId = new Dictionary<int, PopupItemsRetriever>();

        /// <summary>
        /// outer dictionary: keyFunctionCode => keys is FunctionNum of butttons we want to fetch items for like 10,16,17,20,21
        /// inner dictionary: popup => keys is PopupLayer.ID
        /// innter value hashset:            => hashset elements are DataIDs
        /// </summary>
        private static readonly Dictionary<int, Dictionary<int, SortedSet<int>>> allItemIdsByKeyFunctionCodeByPopupId = new Dictionary<int, Dictionary<int, SortedSet<int>>>();

        /// <summary>
        /// key: root popup id (whose children reacheable by popups or subpopups are to be set here)
        /// value: set of all children reachable by popups or subpopups
        /// </summary>
        private static readonly Dictionary<int, SortedSet<int>> allChildrenPopupIdsByRootPopupId = new Dictionary<int, SortedSet<int>>();

        /// <summary>
        /// Taken from BL.DB.DbCache by the first constructor and cleared by ClearCaches under a
        /// lock on itself.
        /// </summary>
        public static LocalDbCache LocalDatabaseCache = null;
        /// <summary>
        /// Makes sure ClearCaches is hooked to OnDataAvailable only once across all instances.
        /// </summary>
        protected static bool clearEventRegistered = false;

        /// <summary>
        /// The root popup whose keys and nested popups this instance reads.
        /// </summary>
        protected int popupId;

        /// <summary>
        /// The lock makes the check and the creation one step, so two threads asking for the same
        /// id get the same instance. A repeated id returns the existing instance and ignores the bl
        /// passed.
        /// </summary>
        public static PopupItemsRetriever GetInstance(BLogic bl, int popupId)
        {
            lock (myInstancesByPopupId)
            {
                if (!myInstancesByPopupId.ContainsKey(popupId))
                {
                    myInstancesByPopupId[popupId] = new PopupItemsRetriever(bl, popupId);
                }
                return myInstancesByPopupId[popupId];
            }
        }

        /// <summary>
        /// key: FunctionNum of button we fetch items for like 10,16,17,20,21
        /// value: item ids
        /// </summary>
        public SortedSet<int> GetItems(int keyFunctionCode)
        {
            // ReadFromCache adds an entry for every requested code, so indexing the one-element
            // result never fails. It yields an empty set when nothing is stored for the code.
            return GetItems(this.popupId, keyFunctionCode);
        }

        /// <summary>
        /// key: FunctionNum of button we fetch items for like 10,16,17,20,21
        /// value: item ids
        /// </summary>
        /// <returns>dictionary key:FunctionNum of button we fetch items for like 10,16,17,20,21 - value:item ids</returns>
        public Dictionary<int, SortedSet<int>> GetItems(IEnumerable<int> keyFunctionCodes)
        {
            // Flattening is the default, so function 30 keys are followed into their popups
            // instead of being returned as items.
            return GetItems(keyFunctionCodes, true);
        }

        /// <summary>
        /// key: FunctionNum of button we fetch items for like 10,16,17,20,21
        /// value: item ids
        /// </summary>
        /// <returns>dictionary key:FunctionNum of button we fetch items for like 10,16,17,20,21 - value:item ids</returns>
        public Dictionary<int, SortedSet<int>> GetItems(IEnumerable<int> keyFunctionCodes, bool flattenPopupLayerValues)
        {
            // Parsing must come first, because ReadFromCache only looks at what has already been
            // stored in the static dictionaries.
            ParseToCache(flattenPopupLayerValues);
            return ReadFromCache(keyFunctionCodes);
        }

        [Obsolete("From version 7")]
        protected SortedSet<int> GetItems(int popupId, int keyFunctionCode)
        {
            return GetItems(new List<int> { keyFunctionCode })[keyFunctionCode];
        }

        /// <summary>
        /// A popup counts as parsed only if some function code holds a non-empty id set for it. A
        /// popup with no keys, or one whose keys were all followed as nested popups, is therefore
        /// loaded from the database again on every call.
        /// </summary>
        private bool ParsedPopup(int popupId)
        {
            return allItemIdsByKeyFunctionCodeByPopupId.Values
                .Where(itemsByPopupId => itemsByPopupId.ContainsKey(popupId) && itemsByPopupId[popupId].Count > 0).Count() > 0;
        }

        /// <summary>
        /// Creates the inner dictionary and set on first use. Repeated data ids leave the set
        /// unchanged.
        /// </summary>
        private void StoreKeyData(int functionNum, int localPopupId, int dataID)
        {
            if (!allItemIdsByKeyFunctionCodeByPopupId.ContainsKey(functionNum))
            {
                allItemIdsByKeyFunctionCodeByPopupId.Add(functionNum, new Dictionary<int, SortedSet<int>>());
            }

            Dictionary<int, SortedSet<int>> itemsByPopupId = allItemIdsByKeyFunctionCodeByPopupId[functionNum];

            if (!itemsByPopupId.ContainsKey(localPopupId))
            {
                itemsByPopupId.Add(localPopupId, new SortedSet<int>());
            }

            SortedSet<int> itemIds = itemsByPopupId[localPopupId];

            if (!itemIds.Contains(dataID))
            {
                itemIds.Add(dataID);
            }
        }

        /// <summary>
        /// Self-references are skipped, so a popup listing itself adds no edge. Edges run from
        /// parent to child and gather across all calls.
        /// </summary>
        private void StorePopupNesting(int popupId, int childPopupId)
        {
            if (popupId == childPopupId) return;

            if (!allChildrenPopupIdsByRootPopupId.ContainsKey(popupId))
            {
                allChildrenPopupIdsByRootPopupId[popupId] = new SortedSet<int>();
            }

            var allChildrenPopupIds = allChildrenPopupIdsByRootPopupId[popupId];

            if (!allChildrenPopupIds.Contains(childPopupId))
            {
                allChildrenPopupIds.Add(childPopupId);
            }
        }

        /// <summary>
        /// Breadth-first walk from this popup, storing key data for every popup reached. Once a
        /// popup is parsed, its child popups are queued and nested again only from keys stored unflattened.
        /// </summary>
        private void ParseToCache(bool flattenPopupLayerValues = true)
        {
            // process loaded popup queue
            Queue<int> popupQueue = new Queue<int>();
            popupQueue.Enqueue(this.popupId);
            // Only popups already dequeued are checked before enqueuing. A popup queued twice
            // before being dequeued is visited twice, and the second visit finds it parsed if it
            // stored any data.
            List<int> processedPopups = new List<int>();

            while (popupQueue.Count > 0)
            {
                int popupId = popupQueue.Dequeue();
                processedPopups.Add(popupId);

                // The lock is taken per popup, so other threads' parses and reads can run between
                // two popups of this walk.
                lock (allItemIdsByKeyFunctionCodeByPopupId)
                {
                    if (!ParsedPopup(popupId))
                    {
                        //parse popup
                        DbPopupLayer popup = BL.DB.GetPopupLayerByID(popupId);

                        // An unknown popup id stores nothing and queues no children.
                        if (popup != null)
                        {
                            DbEnhancedKey[] enchancedKeys;
                            DbTillInfoText[] infoTexts;
                            DbTillGraphicControl[] graphicControls;
                            DbTillAbcArea[] tillAbcAreas;
                            BL.DB.GetPopupLayerData(popup, true, out enchancedKeys, out infoTexts, out graphicControls, out tillAbcAreas);

                            if (enchancedKeys != null)
                            {
                                foreach (var key in enchancedKeys)
                                {
                                    if (flattenPopupLayerValues)
                                    {
                                        // A function 30 key points to another popup through its
                                        // DataID. With flattening it is queued and recorded as
                                        // nesting instead of stored as an item.
                                        if (key.FunctionNum == 30)
                                        {
                                            if (!processedPopups.Contains(key.DataID))
                                            {
                                                popupQueue.Enqueue(key.DataID);
                                            }
                                            StorePopupNesting(popupId, key.DataID);
                                        }
                                        else
                                        {
                                            StoreKeyData(key.FunctionNum, popupId, key.DataID);
                                        }
                                    }
                                    else //if we don't want to flatten popup layers, pass function key type 30 directly - we'll remain  with popup layers in output
                                    {
                                        StoreKeyData(key.FunctionNum, popupId, key.DataID);
                                    }
                                }
                            }

                            // ABC area keys are always stored as items, so an ABC key with
                            // function 30 is not followed into a nested popup.
                            if (tillAbcAreas != null)
                            {
                                foreach (DbTillAbcArea area in tillAbcAreas)
                                {
                                    foreach (DbAbcEnhancedKey key in area.Abc.AbcEnhancedKeys)
                                    {
                                        StoreKeyData(key.FunctionNum, popupId, key.DataID);
                                    }
                                }
                            }
                        }
                    }
                    else if (flattenPopupLayerValues && allItemIdsByKeyFunctionCodeByPopupId.ContainsKey(30) && allItemIdsByKeyFunctionCodeByPopupId[30].ContainsKey(popupId))
                    {
                        foreach (int childPopupId in allItemIdsByKeyFunctionCodeByPopupId[30][popupId])
                        {
                            if (!processedPopups.Contains(childPopupId))
                            {
                                popupQueue.Enqueue(childPopupId);
                            }
                            StorePopupNesting(popupId, childPopupId);
                        }
                    }
                }
            }
        }

        private Dictionary<int, SortedSet<int>> ReadFromCache(IEnumerable<int> keyFunctionCodes)
        {
            Dictionary<int, SortedSet<int>> result = new Dictionary<int, SortedSet<int>>();

            lock (allItemIdsByKeyFunctionCodeByPopupId)
            {
                // The reachable set is recomputed on each read, so popups nested since an earlier
                // read are picked up.
                this._cachedReachablePopups = null;

                foreach (int keyFunctionCode in keyFunctionCodes)
                {
                    // Every requested code gets an entry, empty when nothing is stored. A repeated
                    // code is simply computed again into the same key.
                    result[keyFunctionCode] = new SortedSet<int>();

                    foreach (int reachablePopupId in CachedReachablePopups)
                    {
                        if (allItemIdsByKeyFunctionCodeByPopupId.ContainsKey(keyFunctionCode) && allItemIdsByKeyFunctionCodeByPopupId[keyFunctionCode].ContainsKey(reachablePopupId))
                        {
                            // Merges the ids of all reachable popups. For example, root 1 holding
                            // {5} for code 10 and child 2 holding {5, 7} gives {5, 7}.
                            result[keyFunctionCode].UnionWith(allItemIdsByKeyFunctionCodeByPopupId[keyFunctionCode][reachablePopupId]);
                        }
                    }
                }
            }

            return result;

        }

        /// <summary>
        /// The root is always included. The list is walked by index, so popups appended during the
        /// loop are visited as well. Cycles end because an id already in the set is not added
        /// again. The nesting is static, so popups nested by any earlier flattened call are
        /// included even in an unflattened read.
        /// </summary>
        private SortedSet<int> CachedReachablePopups
        {
            get
            {
                if (this._cachedReachablePopups == null)
                {
                    this._cachedReachablePopups = new SortedSet<int>();
                    List<int> processQueue = new List<int>() { this.popupId };

                    SortedSet<int> processedPopups = new SortedSet<int>();
                    for (var i = 0; i < processQueue.Count; i++)
                    {
                        var currentPopup = processQueue[i];
                        processedPopups.Add(currentPopup);

                        if (!this._cachedReachablePopups.Contains(currentPopup))
                        {
                            this._cachedReachablePopups.Add(currentPopup);
                        }

                        if (allChildrenPopupIdsByRootPopupId.ContainsKey(currentPopup))
                        {
                            var notYetProcessedPopups = allChildrenPopupIdsByRootPopupId[currentPopup].Where(id => !this._cachedReachablePopups.Contains(id));
                            foreach (var newPopupToProcess in notYetProcessedPopups)
                            {
                                this._cachedReachablePopups.Add(newPopupToProcess);

                                if (!processedPopups.Contains(newPopupToProcess))
                                {
                                    processQueue.Add(newPopupToProcess);
                                }
                            }
                        }
                    }
                }

                return _cachedReachablePopups;
            }
        }


        /// <summary>
        /// Empties both parsing dictionaries under the same lock used by parsing and reading, so no
        /// walk sees one cleared without the other.
        /// </summary>
        private void ClearParsingCache()
        {
            lock (allItemIdsByKeyFunctionCodeByPopupId)
            {
                allItemIdsByKeyFunctionCodeByPopupId.Clear();
                allChildrenPopupIdsByRootPopupId.Clear();
            }
        }
        /// <summary>
        /// Full-clear assets cache
        /// </summary>
        protected virtual void ClearCaches()
        {
            if(LocalDatabaseCache != null)
            {
                lock (LocalDatabaseCache)
                {
                    LocalDatabaseCache.Clear();
                }
            }
            // Instances already handed out keep working, but they find empty caches and parse
            // again. Later GetInstance calls build new instances.
            lock (myInstancesByPopupId)
            {
                myInstancesByPopupId.Clear();
                ClearParsingCache();
            }
        }


        protected PopupItemsRetriever(BLogic bl, int popupId)
        {
            this.popupId = popupId;
            // The null test on myDataMgr acts as a once-only flag for seeding the static fields.
            if (myDataMgr == null)
            {
                BL = bl;
                myLocalDbDataAccess = BL.DB.LocalDBAccess;
                myDataMgr = new DataMgr(myLocalDbDataAccess);
                LocalDatabaseCache = BL.DB.DbCache;
                myLocalDbDataAccess.CloseConnection();
            }

            if (!clearEventRegistered)
            {
                // The handler is bound to the first instance built. Because ClearCaches is
                // virtual, that instance's override is the one run on each notification.
                bl.PM.OnDataAvailable += new NotificationEvent(ClearCaches);
                clearEventRegistered = true;
            }
        }
    }
}
