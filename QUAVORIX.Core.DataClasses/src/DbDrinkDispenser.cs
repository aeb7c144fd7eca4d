/*
 * Holds one drink dispenser record: its id, code, description and a CanDisable flag, each bound to
 * a column by DbField.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbDrinkDispenser-e2a428bb-23b2-434e-8883-fbe8b4b69f38")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrinkDispenser")]
    public class DbDrinkDispenser : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("code")]
        public int Code;

        [DbField("description")]
        public string Description;

        [DbField("can_disable")]
        public bool CanDisable;

    }
}
