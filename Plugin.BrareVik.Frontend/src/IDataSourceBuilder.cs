using System.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Costruisce i dataTable su cui costruire il file .xml, con queste tabelle:<br/>
    /// BrareVikStatTableTurnoverVat<br/>
    /// BrareVikStatTableTurnoverArts
    /// </summary>
    interface IDataSourceBuilder
    {
        /// <summary>
        /// datatable delle righe IVA sulla tabella IA1: il datatabla sara l'per il query sull'IVA
        /// </summary>
        /// <param name="reportParameters">parametri di input mandati dal report</param>
        /// <returns>datatable per la costruzion del file .xml</returns>
        DataTable GetTransactionVatDataTable( ReportInputParameters reportParameters);

        /// <summary>
        /// datatable delle righe Articoli sulla tabella IP1: il datatabla sara quello su cui uscira il query per gli articoli
        /// </summary>
        /// <param name="reportParameters">parametri di input mandati dal report</param>
        /// <returns>datatable per la costruzion del file .xml</returns>
        DataTable GetTransactionArtDataTable( ReportInputParameters reportParameters);
    }
}
