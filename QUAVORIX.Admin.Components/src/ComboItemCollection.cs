/*
 * Typed list of ComboItem built on CollectionBase; GetValues copies the current items into a new
 * array.
 */
using System;
using System.Collections;

namespace QUAVORIX.Admin.Components
{
	public class ComboItemCollection : System.Collections.CollectionBase
	{
        public ComboItem this[int index]
        {
	        get { return ((ComboItem)(List[index])); }
        }

        public void Add(ComboItem value)
        {
        	List.Add(value);
        }

        public void AddRange(ComboItem[] value)
		{
			// Going through InnerList skips the CollectionBase OnInsert and OnValidate hooks that
			// Add, via List, triggers.
			InnerList.AddRange(value);
		}

        public ComboItem[] GetValues()
        {
			ComboItem[] result = new ComboItem[InnerList.Count];
			InnerList.CopyTo(0, result, 0, InnerList.Count);
			return result;
        }
    }
}
