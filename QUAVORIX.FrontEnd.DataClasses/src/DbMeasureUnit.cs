/*
 * Record for a measure unit in measure_units, with its type, decimal places and input settings.
 * GetFirstCountedUnitValid queries the table through a command the caller supplies and returns the
 * first valid unit of the Count type.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;
    using QUAVORIX.Translation;

    [DbTable("measure_units")]
    public class DbMeasureUnit : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;
        [DbField("short_description")]
        public string ShortDescription;
        [DbField("description")]
        public string Description;
        [DbField("measure_unit_type")]
        public MeasureUnitTypes Type;
        [DbField("is_valid")]
        public bool IsValid;
        [DbField("num_decimals")]
        public int NumberOfDecimals;
        [DbField("input_description")]
        public string InputDescription;
        [DbField("input_factor")]
        public decimal InputFactor;
        [DbField("max_value", NullValue = 0, Nullable = true)]
        public int MaxValue;
        [DbField("use_decimal_separator")]
        public bool UseDecimalSeparator;

        ///<summary>According to the DbSystemPrameters.CountryCodes.Italy measure units.</summary>
        public enum MeasureUnitTypes
        {
            /// <summary>
            /// Trl_T supplies the display text for each type. The numbers are fixed, and the query
            /// below relies on Count being 1.
            /// </summary>
            [Trl_T("Quantity")]Count = 1,
            [Trl_T("Gross weight")]Weight = 2,
            [Trl_T("Capacity")]Volume = 3,
            [Trl_T("Length")]Length = 4,
            [Trl_T("Area")]Area = 5,
            [Trl_T("Time")]Time = 6
        }

        private void LocalizeThis()      //Utilizzato unicamente per far visualizzare nella traduzione. Questo metodo non viene invocato
        {
            Trl.T("pcs");
            Trl.T("Pieces");
            Trl.T("kg");
            Trl.T("Kilogram");
            Trl.T("grams");
        }

        /// <summary>
        /// Overwrites cmd.CommandText, so the caller's command loses whatever text it held before.
        /// Ordering by id makes the result the valid Count unit with the lowest id, and null is
        /// returned when there is none.
        /// </summary>
        public static DbMeasureUnit GetFirstCountedUnitValid(QUAVORIX.DbHelper.GenericDbCommand cmd)
        {
            // String.Format gets no arguments here, so the text is used as written. The literal 1
            // is MeasureUnitTypes.Count.
            cmd.CommandText = String.Format("SELECT * FROM measure_units WHERE is_valid = 1 AND measure_unit_type = 1 order by id");
            DbMeasureUnit[] res = SelectRecordArray<DbMeasureUnit>(cmd);
            if (res.Length > 0)
                return res[0];
            else
                return null;
        }
    }

}
