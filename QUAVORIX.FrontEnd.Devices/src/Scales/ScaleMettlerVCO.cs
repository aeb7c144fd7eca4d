using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.DeviceManager.MettlerVCO;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Scales
{
    /// <summary>
    /// The scale of the Mettler VCO point of sale, read through its device library.
    /// </summary>
    public class ScaleMettlerVCO : WeightPollingScale
    {
        public ScaleMettlerVCO(IniValue param)
        {
            param.ToString();
            Trace.Log("Mettler VCO scale created");
            StartPolling("Scale Mettler VCO");
        }

        protected override bool ReadWeight(out decimal weight, out bool stable)
        {
            int rc = Vco.UC_ScaleRead(out int grams, out int state);
            weight = grams / 1000M;
            stable = state == 0;
            return rc == 0;
        }

        protected override void CloseDevice()
        {
        }
    }
}
