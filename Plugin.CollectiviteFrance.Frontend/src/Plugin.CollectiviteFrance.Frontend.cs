/*
 * Declares two enumerations with no behavior of their own: one for a distribution choice and one
 * for a validity kind.
 */
using System.Windows.Forms;

using QUAVORIX.Translation;
using QUAVORIX.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Messaging;


using QUAVORIX.DbHelper;
using System.Xml.Serialization;
using System.Data.SqlClient;



namespace Plugin
{    
    namespace CollectiviteFrance.Frontend
    {        
        public enum DistributionMethod
        {
            /// <summary>
            /// DontDistribute is 0 and therefore the default value; reordering members changes
            /// their numeric values.
            /// </summary>
            DontDistribute,
            Legacy,
            DistributeSelectedGroup,            
            DistributeAll
        }

        public enum Validities
        {
            /// <summary>
            /// NotAvailable is 0, so an unassigned Validities field reads as NotAvailable.
            /// </summary>
            NotAvailable,
            Day,
            Month,
            Passage
        }

    }
}
