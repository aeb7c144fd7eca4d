/*
 * Resolves the sorted list of actions for an article or a menu from a list of item action sets. A
 * lookup first tries the set registered for the item's own ID. Failing that, it walks the group
 * families in the order given by GroupFamilyMatchingOrder and takes the first family whose group
 * ID has a set. As a last resort it falls back to the jolly actions. The ID and group
 * dictionaries, the jolly actions and the comparer are built on first access and then cached for
 * the life of the resolver; each set's actions are sorted with the comparer as it is indexed.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ItemsActionsResolver;

using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;

public class ItemActionResolver<ItemSetActions, Action, ActionsComparerDecreasingPriority>
    where ItemSetActions : IItemSelector, IActions<Action>
    where Action : IActions<Action>, new()
    where ActionsComparerDecreasingPriority : IComparer<Action>, new()
{
    private ActionsComparerDecreasingPriority _valueOfSortInstance;

    private Dictionary<int, IActions<Action>> _valueOfMenuActions;

    private Dictionary<int, IActions<Action>> _valueOfArticleActions;

    /// <summary>
    /// One inner dictionary per GroupFamilyWithSubsidy value, keyed by each set's group ID for that
    /// family.
    /// </summary>
    private Dictionary<GroupFamilyWithSubsidy, Dictionary<int, IActions<Action>>> _valueOfGroupActions;

    private IActions<Action> _valueOfJollyActions;

    private ActionsComparerDecreasingPriority _sortInstance
    {
        get
        {
            // The comparer is created on first use and reused for every sort.
            if (this._valueOfSortInstance == null)
            {
                _valueOfSortInstance = new ActionsComparerDecreasingPriority();
            }

            return this._valueOfSortInstance;
        }
    }

    protected List<ItemSetActions> _itemActionSets;

    protected GroupFamilyMatchingOrder _groupFamilyMatchingOrder;

    protected IActions<Action> _jollyActions
    {
        get
        {
            if (this._valueOfJollyActions == null)
            {
                var defaultAction = new Action();
                // The first set flagged IsJolly wins. When none is flagged, an empty set list
                // gives new Action().DefaultNoCriteria and a non-empty one gives DefaultNoMatch.
                this._valueOfJollyActions = (IActions<Action>) this._itemActionSets.FirstOrDefault(group => group.IsJolly) ?? (this._itemActionSets?.Count == 0 ? defaultAction.DefaultNoCriteria : defaultAction.DefaultNoMatch);
                // Sorted here because the fallback can be a default or a set without an ID, which
                // ParseActions never sorts.
                this._valueOfJollyActions.Actions.Sort(this._sortInstance);
            }

            return this._valueOfJollyActions;
        }
    }

    protected List<GroupFamilyWithSubsidy> GroupFamilyMatchingSequence
    {
        get
        {
            // GetOrderedFamilies is called on every access, so each WhatToDo call uses the order
            // as it is at that moment.
            return this._groupFamilyMatchingOrder.GetOrderedFamilies();
        }
    }

    /// <summary>
    /// Built once on first access and never rebuilt, so later changes to _itemActionSets do not
    /// reach this dictionary.
    /// </summary>
    protected Dictionary<int, IActions<Action>> _menuActions
    {
        get
        {
            if (this._valueOfMenuActions == null)
            {
                _valueOfMenuActions = ParseActions(item => item.MenuId);
            }

            return this._valueOfMenuActions;
        }
    }

    protected Dictionary<int, IActions<Action>> _articleActions
    {
        get
        {
            if (this._valueOfArticleActions == null)
            {
                _valueOfArticleActions = ParseActions(item => item.ArticleId);
            }

            return this._valueOfArticleActions;
        }
    }

    protected Dictionary<GroupFamilyWithSubsidy, Dictionary<int, IActions<Action>>> _groupActions
    {
        get
        {
            if (this._valueOfGroupActions == null)
            {
                this._valueOfGroupActions = new Dictionary<GroupFamilyWithSubsidy, Dictionary<int, IActions<Action>>>();
                // Enum.GetValues gives every defined family an entry, possibly an empty
                // dictionary.
                foreach (GroupFamilyWithSubsidy groupFamily in Enum.GetValues(typeof(GroupFamilyWithSubsidy)))
                {
                    this._valueOfGroupActions.Add(groupFamily, ParseActions(gf => gf.GetGroupId(groupFamily)));
                }
            }

            return this._valueOfGroupActions;
        }
    }

    /// <summary>
    /// Constructor of the item action resolver
    /// </summary>
    /// <param name="myItemActionSets">Array of item action sets</param>
    /// <param name="groupFamilyMatchingOrder">Order in which the item group families are matched</param>
    public ItemActionResolver(ItemSetActions[] myItemActionSets, GroupFamilyMatchingOrder groupFamilyMatchingOrder)
    {
        this._itemActionSets = new List<ItemSetActions>(myItemActionSets); // to avoid that the original array is modified
        this._groupFamilyMatchingOrder = groupFamilyMatchingOrder;
    }

    public List<Action> WhatToDo(DbArticle myArticle)
    {
        return WhatToDo(myArticle, this._articleActions);
    }

    public List<Action> WhatToDo(DbMenu myMenu)
    {
        return WhatToDo(myMenu, this._menuActions);
    }

    protected List<Action> WhatToDo(LocalDBClassBase myItem, Dictionary<int, IActions<Action>> itemActions)
    {
        IActions<Action> action = null;

        int itemId = (int) myItem.GetStandardFieldByName("ID");
        if (itemActions.ContainsKey(itemId))
        {
            action = itemActions[itemId];
        }

        // Falls through to group matching when no set is registered for the ID or the registered
        // set has NoAction.
        if (action?.NoAction ?? true)
        {
            foreach (GroupFamilyWithSubsidy groupFamily in this.GroupFamilyMatchingSequence)
            {
                int groupId = (int) myItem.GetStandardFieldByName(groupFamily.GetFieldName());
                // The first family in the sequence whose group ID has a set wins, even if that set
                // has NoAction. With the order [first, second], a match in the first family stops
                // the loop; if that set has NoAction, the jolly actions are used and the second
                // family is never tried.
                if (this._groupActions.ContainsKey(groupFamily) && this._groupActions[groupFamily].ContainsKey(groupId))
                {
                    action = this._groupActions[groupFamily][groupId];
                    break;
                }
            }
        }

        // The jolly fallback covers both an item with no match and a match whose set has NoAction.
        if (action?.NoAction ?? true)
        {
            action = this._jollyActions;
        }

        return action.Actions;
    }

    private Dictionary<int, IActions<Action>> ParseActions(Func<ItemSetActions, int?> ItemIdGetter)
    {
        var itemActions = new Dictionary<int, IActions<Action>>();

        // Sets whose getter value IsNull reports as null are skipped. The getter runs twice per
        // set, once here and once for the key.
        foreach (ItemSetActions ias in this._itemActionSets.Where(ias => !ias.IsNull(ItemIdGetter(ias))))
        {
            ias.Actions.Sort(this._sortInstance);
            // Dictionary.Add throws ArgumentException when two sets share an ID, so IDs must be
            // unique within each dictionary.
            itemActions.Add(ItemIdGetter(ias).Value, ias);
        }

        return itemActions;
    }
}
