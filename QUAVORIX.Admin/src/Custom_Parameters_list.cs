using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Holds one selectable entry, a numeric ID with its display text, plus optional data for a
    /// second, dependent choice: either an SQL string in Combo2FillSQL or a ready-made Combo2List.
    /// Each constructor chains to the (id, description) one and then sets one more field, so any
    /// field not passed keeps its initializer value.
    /// </summary>
    public class CodeDescription
    {
        public int ID;
        public string Description; 
        public string Combo2FillSQL = null;
        public CodeDescriptionList Combo2List = null;
        /// <summary>
        /// Starts empty, and CodeDescriptionList.Add replaces an empty or null value with the
        /// "Uncategorized item" text from Translation.Trl.T, so items added that way always carry a
        /// category.
        /// </summary>
        public string Category = "";
        public string NullDescription = "";
        public bool IsGDPRCompliant = true;
        public CodeDescription(int id, string description)
        {
            ID = id;
            Description = description;
        }
        public CodeDescription(int id, string description, bool isGdprCompliant) : this(id, description)
        {
            IsGDPRCompliant = isGdprCompliant;
        }
        public CodeDescription(string category, int id, string description)
            : this(id, description)
        {
            Category = category;
        }
        public CodeDescription(int id, string description, string combo2FillSQL)
            : this(id, description)
        {
            Combo2FillSQL = combo2FillSQL;
        }
        public CodeDescription(string category, int id, string description, string combo2FillSQL)
            : this(id, description, combo2FillSQL)
        {
            Category = category;
        }
        public CodeDescription(int id, string description, string combo2FillSQL, string nullDescription)
            : this(id, description, combo2FillSQL)
        {
            NullDescription = nullDescription;
        }
        public CodeDescription(string category, int id, string description, string combo2FillSQL, string nullDescription)
            : this(id, description, combo2FillSQL, nullDescription)
        {
            Category = category;
        }
        public CodeDescription(int id, string description, CodeDescriptionList combo2List)
            : this(id, description)
        {
            Combo2List = combo2List;
        }
        public CodeDescription(string category, int id, string description, CodeDescriptionList combo2List)
            : this(id, description, combo2List)
        {
            Category = category;
        }
    }

    /// <summary>
    /// Keeps a flat list of entries and, in Categories, the same entries grouped by category. The
    /// two stay in step only when items go through the Add below; Insert, AddRange or an Add made
    /// through a List&lt;CodeDescription&gt; reference skip Categories.
    /// </summary>
    public class CodeDescriptionList : List<CodeDescription>
    {
        public CodeDescriptionCategoryList Categories = new CodeDescriptionCategoryList();
        /// <summary>
        /// Changes the caller's item in place when its category is blank, then files it in its
        /// category group before appending it to the flat list.
        /// </summary>
        public void Add(CodeDescription item)
        {
            if (string.IsNullOrEmpty(item.Category))
            {
                item.Category = Translation.Trl.T("Uncategorized item");
            }
            Categories.Add(item);
            base.Add(item);
        }
        /// <summary>
        /// Compares the categories without regard to case by lowering both sides, so "Main" and
        /// "main" both match. A null category argument throws before the loop starts.
        /// </summary>
        public List<CodeDescription> GetListByCategory(string category)
        {
            var retList = new List<CodeDescription>();
            category = category.ToLower();
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Category.ToLower() == category)
                {
                    retList.Add(this[i]);
                }
            }
            return retList;
        }
        /// <summary>
        /// Returns every entry whose description contains the filter, ignoring case. An empty
        /// filter matches every entry, because every string contains the empty string.
        /// </summary>
        public List<CodeDescription> GetListByFilter(string filter)
        {
            var retList = new List<CodeDescription>();
            filter = filter.ToLower();
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Description.ToLower().Contains(filter))
                {
                    retList.Add(this[i]);
                }
            }
            return retList;
        }
        /// <summary>
        /// Builds one entry per value of the enum, in the order Enum.GetValues returns them, which
        /// is sorted by underlying value.
        /// </summary>
        public static CodeDescriptionList GetFromEnum<T>()
            where T: Enum
        {
            var list = new CodeDescriptionList();
            foreach (Enum item in Enum.GetValues(typeof(T)))
            {
                // Convert.ChangeType turns each value into an int and throws OverflowException for
                // underlying values outside the int range. The entry gets no category, so the Add
                // call files it under the default category.
                list.Add(new CodeDescription((int)Convert.ChangeType(item, typeof(int)), Translation.Trl.TrlEnum(item)));
            }
            return list;
        }
    }

    public partial class KeyType : IComparable<KeyType>
    {
        public string FunctionCategory;
        public int FunctionNum;
        public string FunctionDescription;
        public string ComboFillSql;
        public string NullDescription;
        public CodeDescriptionList Items;
        public string ComboFillSql2 = null;
        public string NullDescription2 = null;
        public KeyType(string functionCategory, int functionNum, string functionDescription, string comboFillSql, string nullDescription, CodeDescriptionList items)
        {
            FunctionCategory = functionCategory;
            FunctionNum = functionNum;
            FunctionDescription = functionDescription;
            ComboFillSql = comboFillSql;
            Items = items;
            NullDescription = nullDescription;
        }
        /// <summary>
        /// This constructor leaves Items null, while the first one leaves ComboFillSql2 and
        /// NullDescription2 null.
        /// </summary>
        public KeyType(string functionCategory, int functionNum, string functionDescription, string comboFillSql, string nullDescription, string comboFillSql2, string nullDescription2)
        {
            FunctionCategory = functionCategory;
            FunctionNum = functionNum;
            FunctionDescription = functionDescription;
            ComboFillSql = comboFillSql;
            NullDescription = nullDescription;
            ComboFillSql2 = comboFillSql2;
            NullDescription2 = nullDescription2;
        }
        /// <summary>
        /// Passes an empty category, which ParametersList.Add replaces with the "Uncategorized key"
        /// text.
        /// </summary>
        public KeyType(int functionNum, string functionDescription, string comboFillSql, string nullDescription, CodeDescriptionList items) : this("", functionNum, functionDescription, comboFillSql, nullDescription, items)
        {
        }
        /// <summary>
        /// Puts a key whose FunctionNum is 0 before any key whose number is not 0. For example, 0
        /// against 7 gives -1. Two different non-zero numbers don't decide the order; they fall
        /// through to an ordinal comparison of category and then of description.
        /// </summary>
        public int CompareTo(KeyType other)
        {
            if (FunctionNum != other.FunctionNum)
            {
                if (FunctionNum == 0) return -1;
                if (other.FunctionNum == 0) return 1;
            }
            if (other.FunctionCategory != FunctionCategory)
            {
                return string.CompareOrdinal(FunctionCategory, other.FunctionCategory);
            }
            return string.CompareOrdinal(FunctionDescription, other.FunctionDescription);
        }
    }

    public class FunctionCategoryListItem : IComparable<FunctionCategoryListItem>
    {
        public string CategoryName;
        public List<KeyType> Keys = new List<KeyType>();
        public override string ToString()
        {
            return CategoryName;
        }
        public int CompareTo(FunctionCategoryListItem other)
        {
            return string.CompareOrdinal(CategoryName, other.CategoryName);
        }
    }

    public class FunctionCategoryList  : List<FunctionCategoryListItem>
    {
        /// <summary>
        /// Appends the key to the first group whose name equals its category exactly, with case
        /// counted. If no group matches, it creates a group and re-sorts all groups by ordinal
        /// name. Keys inside a group keep the order they were added in.
        /// </summary>
        public void Add(KeyType key)
        {
            // check if the category is already in the list
            for (int i = 0; i < Count; i++)
            {
                if (this[i].CategoryName == key.FunctionCategory)
                {
                    this[i].Keys.Add(key);
                    return;
                }
            }

            // add a new FunctionCategoryListItem
            var item = new FunctionCategoryListItem { CategoryName = key.FunctionCategory };
            item.Keys.Add(key);
            // Takes a FunctionCategoryListItem, so this resolves to the base List.Add and not to
            // this method.
            Add(item);
            Sort();
        }

        /// <summary>
        /// Removes only the first key in the matching category that has the same FunctionNum,
        /// matching by number and not by object. A group left empty stays in the list. The call
        /// does nothing when no key matches.
        /// </summary>
        public void RemoveKeyType(KeyType key)
        {
            for(int i = 0; i < Count; i++)
            {
                if (this[i].CategoryName == key.FunctionCategory)
                {
                    for(int j = 0; j < this[i].Keys.Count; j++)
                    {
                        if(this[i].Keys[j].FunctionNum == key.FunctionNum)
                        {
                            this[i].Keys.RemoveAt(j);
                            return;
                        }
                    }
                }
            }
        }
    }

    public class CodeDescriptionCategoryList : List<CodeDescriptionCategoryListItem>
    {
        /// <summary>
        /// Groups by exact, case-sensitive category name the same way FunctionCategoryList.Add
        /// does, sorting only when it adds a new group.
        /// </summary>
        public void Add(CodeDescription item)
        {
            // check if the category is already in the list
            for (int i = 0; i < Count; i++)
            {
                if (this[i].CategoryName == item.Category)
                {
                    this[i].Items.Add(item);
                    return;
                }
            }
            // add a new CodeDescriptionCategoryListItem
            var newItem = new CodeDescriptionCategoryListItem { CategoryName = item.Category };
            newItem.Items.Add(item);
            Add(newItem);
            Sort();
        }        
    }

    /// <summary>
    /// Flat list of keys with a parallel grouping in Categories. As with CodeDescriptionList, only
    /// this Add keeps the two in step.
    /// </summary>
    public class ParametersList : List<KeyType>
    {
        public FunctionCategoryList Categories = new FunctionCategoryList();
        public void Add(KeyType key)
        {
            if(string.IsNullOrEmpty(key.FunctionCategory))
            {
                key.FunctionCategory = Translation.Trl.T("Uncategorized key");
            }
            Categories.Add(key);
            base.Add(key);            
        }
        /// <summary>
        /// Matches categories without regard to case, unlike the case-sensitive grouping in
        /// Categories. Keys filed there as "Main" and "main" form two groups but come back together
        /// here.
        /// </summary>
        public List<KeyType> GetKeysByCategory(string category)
        {
            var retList = new List<KeyType>();
            category = category.ToLower();
            for (int i = 0; i < Count; i++)
            {
                if (this[i].FunctionCategory.ToLower() == category)
                {
                    retList.Add(this[i]);
                }
            }
            return retList;
        }
        public List<KeyType> GetKeysByFilter(string filter)
        {
            var retList = new List<KeyType>();
            filter = filter.ToLower();
            for (int i = 0; i < Count; i++)
            {
                if (this[i].FunctionDescription.ToLower().Contains(filter))
                {
                    retList.Add(this[i]);
                }
            }
            return retList;
        }
        /// <summary>
        /// Returns a new list that holds the same KeyType objects, so adding to it or removing from
        /// it leaves this list unchanged, but changes to a key show in both.
        /// </summary>
        public List<KeyType> GetAllKeys()
        {
            var retList = new List<KeyType>();
            for (int i = 0; i < Count; i++)
            {
                retList.Add(this[i]);
            }
            return retList;
        }
    }
}
