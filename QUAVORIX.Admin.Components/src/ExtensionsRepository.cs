using DevExpress.XtraLayout;
using QUAVORIX.Core.Debug;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static QUAVORIX.Translation.Trl;
using QUAVORIX.Utilities;
using System.Data;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    public static class ExtensionsRepository
    {
        /// <summary>
        /// Returns all controls in the passed collection of the specified type
        /// </summary>
        /// <typeparam name="T">Type of all controls to return</typeparam>
        /// <param name="controls">Collection of controls to evaluate</param>
        /// <returns>Enumerator of controls of the specified type</returns>
        public static IEnumerable<T> GetAllControlsOfType<T>(this Control.ControlCollection controls)
        {
            // Includes matches at every nesting depth, parents before their children; the result
            // is lazy, so it reads the tree when enumerated.
            var top = controls.OfType<T>();
            foreach (Control control in controls)
                top = top.Concat(control.Controls.GetAllControlsOfType<T>());
            return top;
        }


        /// <summary>
        /// Fills a list box with items from an enumerated type.
        /// Therefore, the type of <typeparamref name="T"/> has to be an enumerated type.
        /// </summary>
        /// <typeparam name="T">enumerated type</typeparam>
        /// <param name="ComboItems">ComboItems.</param>
        [Obsolete("Use GridColumnData.FillListBox<T>")]
        public static void Fill<T>(this ComboItemCollection ComboItems)
        {
            // Throws for a T that is not an enum before the IsEnum check below is reached.
            Type underlyingTypeEnum = typeof(T).GetEnumUnderlyingType();
            if (ComboItems == null
                || !typeof(T).IsEnum)
            {
                return;
            }

            // ComboItem takes an int value, so each enum value is converted through its underlying
            // type before the cast.
            Trace.Assert(underlyingTypeEnum == typeof(int), "Underlying type must be integer to be used in ComboItemCollection!");

            ComboItems.Clear();
            // Liste der Enum-Werte befüllen.
            foreach (Enum value in Enum.GetValues(typeof(T)))
            {
                ComboItems.Add(new ComboItem((int)Convert.ChangeType(value, underlyingTypeEnum), TrlEnum(value)));
            }
        }

        /// <summary>
        /// Get all control items in layout control
        /// </summary>
        /// <param name="layout"></param>
        /// <returns></returns>
        public static LayoutControlItem[] GetAllControlItems(this LayoutControl layout)
        {
            var items = new List<LayoutControlItem>();
            GetAllControlItems(layout.Root, items);
            return items.ToArray();
        }

        /// <summary>
        /// Walks nested groups depth-first; items without a control, such as empty space, are left
        /// out.
        /// </summary>
        private static void GetAllControlItems(LayoutControlGroup group, List<LayoutControlItem> items)
        {
            foreach (var item in group.Items)
            {
                if (item is LayoutControlItem)
                {
                    var controlItem = (LayoutControlItem)item;
                    if (controlItem.Control != null)
                    {
                        items.Add(controlItem);
                    }
                }
                else if (item is LayoutControlGroup)
                {
                    GetAllControlItems((LayoutControlGroup)item, items);
                }
            }
        }

        /// <summary>
        /// Gives DataTable.Rows a typed sequence so LINQ can be used on it.
        /// </summary>
        public static IEnumerable<DataRow> EnumeratedRows(this DataTable table)
        {
            foreach (DataRow row in table.Rows)
                yield return row;
        }
    }
}
