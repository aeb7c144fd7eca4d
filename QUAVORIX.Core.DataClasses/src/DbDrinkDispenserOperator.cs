/*
 * Links a dispenser id with an operator id and the code that operator uses on that dispenser.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;
namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbDrinkDispenserOperator-0ae486fa-70c1-4acd-a329-c2919277d43a")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrinkDispenserOperator")]
    public class DbDrinkDispenserOperator : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("dispenser_id")]
        public int DispenserId;

        [DbField("operator_id")]
        public int OperatorId;

        /// <summary>
        /// DispenserOpCode is an int, like DispenserOperatorCode in DbDrinkDispenserError.
        /// </summary>
        [DbField("dispenser_op_code")]
        public int DispenserOpCode;
    }
}
