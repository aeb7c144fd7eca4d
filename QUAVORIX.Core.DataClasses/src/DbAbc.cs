/*
 * Holds the settings of a button grid: its dimensions, how items are ordered and how disabled
 * items behave. It also holds two lists of enhanced keys, split into active and disabled. The
 * nested enums keep lowercase aliases that share values with the capitalized names.
 */
using System.Collections.Generic;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbAbc-870456c2-ded6-402d-a821-8d69e6a9f56e")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAbc")]
	public class DbAbc : LocalDBClassBase
	{
        [SerializationMap("DbAbc+ItemsOrder-42c90d69-c461-4966-956f-243e1831b0b1")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAbc+ItemsOrder")]
        public enum ItemsOrder
        {
            Description,
            Code,
            position,
            /// <summary>
            /// alphabetical has the same value as Description, so the two are equal at runtime and
            /// cannot be told apart.
            /// </summary>
            alphabetical = Description
        }
        [SerializationMap("DbAbc+ItemsBehavior-360f6938-3555-413a-a767-231453cd2fb7")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAbc+ItemsBehavior")]
        public enum ItemsBehavior
        {
            KeepPosition,
            MoveToBottom,
            Hide,
            disabled,
            /// <summary>
            /// shown and shownAtBottom equal KeepPosition and MoveToBottom, while disabled is a
            /// separate fourth value.
            /// </summary>
            shown = KeepPosition,
            shownAtBottom = MoveToBottom
        }
        [DbField("id")]
		public int ID;
		[DbField("buttons_grid_x")]
		public int ButtonsGridX;
		[DbField("buttons_grid_y")]
		public int ButtonsGridY;
		[DbField("order_by")]
		public ItemsOrder OrderBy;
		[DbField("disabled_items_behavior")]
		public ItemsBehavior DisabledItemsBehavior;

        /// <summary>
        /// Neither list has a DbField attribute, so neither is among the mapped columns.
        /// </summary>
        public List<DbAbcEnhancedKey> AbcEnhancedKeys;
        public List<DbAbcEnhancedKey> DisabledAbcEnhancedKeys;
    }
}
