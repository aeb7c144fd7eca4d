/*
 * Request carrying the price level code to apply, which annotation validation rejects when null or
 * empty.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using System.ComponentModel.DataAnnotations;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions
{
    public class SetPricelevelRequest : RequestBase
    {
        [Required]
        public string PricelevelCode { get; set; }
    }
}
