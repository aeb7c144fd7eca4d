/*
 * Maps rows of the additions_parameters table onto two separate boolean fields, one for additions
 * and one for supplements.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.Additions.FrontEnd {
    [DbTable("additions_parameters")]
    public class DbAdditionsParameters : LocalDBClassBase {

        /// <summary>
        /// Flags read from the additions_parameters table.
        /// </summary>
        [DbField("additions_to_bottom")]
        public bool AdditionsToBottom;

        /// <summary>
        /// This flag is stored apart from AdditionsToBottom, so the two values can differ.
        /// </summary>
        [DbField("supplements_to_bottom")]
        public bool SupplementsToBottom;

    }
}
