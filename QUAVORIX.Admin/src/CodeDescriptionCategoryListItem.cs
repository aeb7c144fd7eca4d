using System;
using System.Collections.Generic;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// One category of a CodeDescriptionList with its items; categories sort by name.
    /// </summary>
    public class CodeDescriptionCategoryListItem : IComparable<CodeDescriptionCategoryListItem>
    {
        public string CategoryName;
        public List<CodeDescription> Items = new List<CodeDescription>();
        public override string ToString()
        {
            return CategoryName;
        }
        public int CompareTo(CodeDescriptionCategoryListItem other)
        {
            return string.CompareOrdinal(CategoryName, other.CategoryName);
        }
    }
}
