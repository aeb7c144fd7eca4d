/*
 * A mutable set of properties with no logic of its own: new and current quantity, weight data, a
 * length limit, and flags for plugin-set quantities and aborting.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ChangeQuantityManager
{
    public class QuantityResult
    {
        public bool QuantitySetByPlugin { get; set; }

        public bool AbortOperation { get; set; }

        public decimal NewQuantity { get; set; }

        public QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo WeightInfo { get; set; }

        public bool IsWeightManaged { get; set; }

        public decimal CurrentQuantity { get; set; }

        public int MaxLenght { get; set; }
        public QuantityResult() { }
    }
}
