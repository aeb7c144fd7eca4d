/*
 * A serializable set of locked article, menu and comment ids; each list starts out empty rather
 * than null.
 */
using System;
using System.Collections.Generic;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    public class LockedItems
    {
        public List<int> LockedArticles = new List<int>();
        public List<int> LockedMenus = new List<int>();
        public List<int> LockedComments = new List<int>();
    }
}
