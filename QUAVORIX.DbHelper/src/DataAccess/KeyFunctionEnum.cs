using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.DbHelper.DataAccess
{
    /// <summary>
    /// Key functions (function_num of the key tables) whose data_id names a property (abc):
    /// the key that sets a property, and the key that opens the popup of properties to add.
    /// </summary>
    public enum KeyFunctionEnum
    {
        Property = KeyData.KeyChangeAbc,
        AddProperty = 147
    }
}
