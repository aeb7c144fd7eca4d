using System.Data;

namespace Report.DrinkDispenser
{
    /// <summary>
    /// Data of the drink dispenser report: table DrinkDispenser, filled by the query of the form.
    /// </summary>
    public class DrinkDispenserDataSet : DataSet
    {
        public DrinkDispenserDataSet()
        {
            DataSetName = "DrinkDispenserDataSet";
            Tables.Add("DrinkDispenser");
        }
    }
}
