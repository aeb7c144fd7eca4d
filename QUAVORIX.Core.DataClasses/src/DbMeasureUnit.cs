using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of measure_units, unique on Code; Type and NumberOfDecimals drive how quantities in
    /// this unit are entered and shown.
    /// </summary>
    [DbTable("measure_units")]
    [SerializationMap("DbMeasureUnit-200dcb20-b4a9-4ead-b40e-d81488d317ae")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMeasureUnit")]
    public class DbMeasureUnit : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;
        /// <summary>
        /// Unique code of the unit. 
        /// A unit that is set as default for price units this code should be "g" or "pcs"
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;
        /// <summary>
        /// Short description of the unit like g/ml/pcs
        /// </summary>
        [DbField("short_description")]
        public string ShortDescription;
        /// <summary>
        /// Description of the unit like milliliter/gram/pieces
        /// </summary>
        [DbField("description")]
        public string Description;
        /// <summary>
        /// Enum = (Count, Weight, Volume, Length, Area, Time=6)
        /// </summary>
        [DbField("measure_unit_type")]
        public MeasureUnitTypes Type;
        /// <summary>
        /// Indicates, if the entry is valid.
        /// </summary>
        [DbField("is_valid")]
        public bool IsValid;
        /// <summary>
        /// Number of digits after decimal separator
        /// </summary>
        [DbField("num_decimals")]
        public int NumberOfDecimals;
        /// <summary>
        /// Only used by the archive import/export functions, describes how to input to a measure unit (i.e. 200g)
        /// </summary>
        [DbField("input_description")]
        public string InputDescription;
        /// <summary>
        /// Do not use
        /// </summary>
        [DbField("input_factor")]
        public decimal InputFactor;
        /// <summary>
        /// Max value allowed by the unit input field
        /// </summary>
        [DbField("max_value", Nullable = true, NullValue = 0)]
        public int MaxValue;
        /// <summary>
        /// Whether input in this unit accepts a decimal separator; read alongside NumberOfDecimals,
        /// e.g. 3 decimals allows 0.250 kg.
        /// </summary>
        [DbField("use_decimal_separator")]
        public bool UseDecimalSeparator;

        /// <summary>
        /// Never called; it exists so these literal unit names are picked up as translation texts.
        /// The calls' return values are discarded on purpose.
        /// </summary>
        void LocalizeThis()
        {
            /// You may not need a unit translation if no client api is using it. 
            /// We use default values in demo/test springs so allow it dynamically
            /// Translation Context: Unit short name for 'Pieces'  
            Trl.T("pcs");
            /// Translation Context: Unit description for 'pcs'  
            Trl.T("Pieces");
            /// Translation Context: Unit short name for description for 'Gramm'  
            Trl.T("kg");
            /// Translation Context: Unit description for 'g'  
            Trl.T("Kilogram");
            /// Translation Context: Unit description for 'g'  
            Trl.T("grams");
        }

        /// <summary>
        /// Stored as an int in measure_unit_type. Count starts at 1, so the members are 1 to 6 and
        /// 0 matches no member; renumbering breaks stored rows and the serialization map.
        /// </summary>
        [SerializationMap("DbMeasureUnit+MeasureUnitTypes-00fd8f96-3259-4707-aa7d-07391078d563")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMeasureUnit+MeasureUnitTypes")]
        public enum MeasureUnitTypes
        {
            /// <summary>
            /// Translation Context: The type of the measure unit from the database (measure_units.measure_unit_type)   
            /// </summary>
            [Trl_T("Quantity")]
            Count = 1,
            /// <summary>
            /// Value 2; each [Trl_T] text is the translatable display name, not the member name.
            /// </summary>
            [Trl_T("Gross weight")]
            Weight,
            /// <summary>
            /// Value 3.
            /// </summary>
            [Trl_T("Capacity")]
            Volume,
            /// <summary>
            /// Value 4.
            /// </summary>
            [Trl_T("Length")]
            Length,
            /// <summary>
            /// Value 5.
            /// </summary>
            [Trl_T("Area")]
            Area,
            /// <summary>
            /// Value 6, matching the Time=6 noted on the Type field.
            /// </summary>
            [Trl_T("Time")]
            Time,
            STANDARD = 7,
            Container = 8,
            QUAVORIXArticle = 9,
            Decimal = 10,
            Int = 11,
            Counted = Count,
            Piece = Count,
            Pieces = Count,
            Weighted = Weight,
            ByWeight = Weight
        }
        
    }
}
