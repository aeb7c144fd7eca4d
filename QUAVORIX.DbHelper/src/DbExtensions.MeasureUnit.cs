/*
 * Finds the first valid measure unit of type 1. GetFirstCountedUnitValid overwrites the command
 * text, reads every matching row through SelectRecordArray, and returns the one with the lowest
 * id, or null when no row matches.
 */
namespace QUAVORIX.DbHelper
{
    public static partial class DbExtensions
    {
        #region SPECIAL EXTENSION METHODS for Measure units COMPONENT

        #region FUNCTIONS FOR MEASURE UNITS


        /// <summary>
        /// Get first counted value measure unit
        /// </summary>
        /// <param name="cmd">generic db command.</param>
        public static QUAVORIX.Core.DataClasses.DbMeasureUnit GetFirstCountedUnitValid(GenericDbCommand cmd)
        {
            cmd.CommandText = string.Format(@"SELECT * FROM measure_units WHERE is_valid = 1 AND measure_unit_type = 1 order by id");
            var records = SelectRecordArray<QUAVORIX.Core.DataClasses.DbMeasureUnit>(cmd);
            if (records.Length > 0)
            {
                return records[0];
            }

            return null;
        }

        #endregion
        #endregion
    }
}
