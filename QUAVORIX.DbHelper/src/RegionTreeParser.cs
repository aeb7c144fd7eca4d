/*
 * Builds a parent map of regions from the id and owner_region_id columns of the regions table and
 * answers ancestor, sibling and descendant queries from it. Refresh reloads the map and empties
 * the memoized answers; the constructor calls it, so creating an instance queries the database.
 * Each Get method computes its answer once per region and reuses it until the next Refresh.
 * CheckCirculareReferences forces a descendant walk from every region to collect the regions found
 * inside parent cycles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.DbHelper
{
    public class RegionTreeParser
    {
        public RegionTreeParser(IDataAccess dataAccess)
        {
            _myDataAccess = dataAccess;
            Refresh();
        }

        /// <summary>
        /// Ordered root first, ending with the direct parent; for chain 1 &lt;- 2 &lt;- 3,
        /// GetAncestors(3) is [1, 2]. With a parent cycle, the walk stops at the first region
        /// seen again.
        /// </summary>
        public List<int> GetAncestors(int regionId)
        {
            if (!_allAncestors.ContainsKey(regionId))
            {
                List<int> ancestors = new List<int>();

                int id = regionId;
                HashSet<int> visited = new HashSet<int>();
                visited.Add(regionId);
                while (_allFathers.ContainsKey(id))
                {
                    id = _allFathers[id];
                    if (!visited.Add(id))
                    {
                        break;
                    }
                    ancestors.Insert(0, id);
                }

                _allAncestors[regionId] = ancestors;
            }
            return _allAncestors[regionId];
        }

        /// <summary>
        /// Returns the other regions with the same parent; for regions 2 and 3 both under 1,
        /// GetSiblings(2) is {3}. A region with no parent gets an empty set.
        /// </summary>
        public HashSet<int> GetSiblings(int regionId)
        {
            if (!_allSiblings.ContainsKey(regionId))
            {
                HashSet<int> siblings = new HashSet<int>();

                if (_allFathers.ContainsKey(regionId))
                {
                    int fatherId = _allFathers[regionId];

                    foreach (int siblingId in _allNodes)
                    {
                        foreach (KeyValuePair<int, int> kvp in _allFathers)
                        {
                            if (kvp.Value == fatherId && kvp.Key != regionId)
                            {
                                siblings.Add(kvp.Key);
                            }
                        }
                    }
                }

                _allSiblings[regionId] = siblings;
            }
            return _allSiblings[regionId];
        }

        /// <summary>
        /// Walks breadth-first down the parent map, leaving regionId itself out of the result; for
        /// region 1 with children 2 and 3, and 4 under 3, the result is {2, 3, 4}. A region
        /// dequeued a second time can only come from a parent cycle, so it is logged, added to the
        /// circular list and not expanded again.
        /// </summary>
        public HashSet<int> GetDescendants(int regionId)
        {
            if (!_allDescendants.ContainsKey(regionId))
            {
                HashSet<int> descendants = new HashSet<int>();

                Queue<int> Q = new Queue<int>();
                Q.Enqueue(regionId);
                HashSet<int> cyclicProtection = new HashSet<int>();

                while (Q.Count > 0)
                {
                    int id = Q.Dequeue();
                    if (!cyclicProtection.Contains(id))
                    {
                        if (id != regionId)
                        {
                            descendants.Add(id);
                        }

                        // Enqueues the first child found together with its siblings, which covers
                        // every child of id, and then stops the scan.
                        foreach (KeyValuePair<int, int> kvp in _allFathers)
                        {
                            if (kvp.Value == id)
                            {
                                Q.Enqueue(kvp.Key);
                                foreach (int siblingId in GetSiblings(kvp.Key))
                                {
                                    Q.Enqueue(siblingId);
                                }

                                break;
                            }
                        }

                        cyclicProtection.Add(id);
                    }
                    else
                    {
                        QUAVORIX.Core.Debug.Trace.Log(string.Format("Badly defined region tree: circular reference detected on region id = {0}", id));
                        if (!this._circularReferences.Contains(id))
                        {
                            this._circularReferences.Add(id);
                        }
                    }
                }

                _allDescendants[regionId] = descendants;
            }
            return _allDescendants[regionId];
        }
        /// <summary>
        /// Discards memoized descendants and earlier findings, walks down from every region, and
        /// returns the internal list of region ids found in cycles.
        /// </summary>
        public IEnumerable<int> CheckCirculareReferences()
        {
            this._allDescendants.Clear();
            this._circularReferences.Clear();

            foreach (int id in this._allNodes)
            {
                this.GetDescendants(id);
            }
            return this._circularReferences;
        }

        /// <summary>
        /// Opens the connection only if it is closed, and closes only a connection it opened
        /// itself, even when the query fails.
        /// </summary>
        public void Refresh()
        {
            ClearCaches();

            System.Data.DataTable dtbl;
            bool closeConnectionAfter = false;
            try
            {
                if (!this._myDataAccess.IsOpenConnection())
                {
                    this._myDataAccess.OpenConnection();
                    closeConnectionAfter = true;
                }
                dtbl = this._myDataAccess.SelectDataTable("SELECT id, owner_region_id FROM regions");
            }
            finally
            {
                if (closeConnectionAfter)
                {
                    _myDataAccess.CloseConnection();
                }
            }

            if (dtbl != null)
            {
                foreach (DataRow drow in dtbl.Rows)
                {
                    int id = Convert.ToInt32(drow[0]);
                    this._allNodes.Add(id);

                    // A null owner marks a root; any other value becomes the region's parent
                    // entry.
                    if (drow[1] != null && drow[1] != DBNull.Value)
                    {
                        _allFathers[id] = Convert.ToInt32(drow[1]);
                    }
                    else
                    {
                        _allRootNodes.Add(id);
                    }
                }
            }
        }

        private void ClearCaches()
        {
            _allFathers.Clear();
            _allAncestors.Clear();
            _allSiblings.Clear();
            _allDescendants.Clear();
            _allNodes.Clear();
        }



        private IDataAccess _myDataAccess;

        /// <summary>
        /// Maps each child region id to its parent region id; roots have no entry.
        /// </summary>
        private Dictionary<int, int> _allFathers = new Dictionary<int, int>();
        private Dictionary<int, List<int>> _allAncestors = new Dictionary<int, List<int>>();
        private Dictionary<int, HashSet<int>> _allSiblings = new Dictionary<int, HashSet<int>>();
        private Dictionary<int, HashSet<int>> _allDescendants = new Dictionary<int, HashSet<int>>();

        /// <summary>
        /// Lists every region id in query order; the sibling and cycle scans walk it.
        /// </summary>
        private List<int> _allNodes = new List<int>();
        private List<int> _allRootNodes = new List<int>();

        private List<int> _circularReferences = new List<int>();
    }
}
