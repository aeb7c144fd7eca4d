using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Scales
{
    /// <summary>
    /// Berkel 300: the same weight request as the 210.
    /// </summary>
    public class ScaleBerkel300 : ScaleBerkel210
    {
        public ScaleBerkel300(IniValue param) : base(param, "Scale Berkel 300")
        {
        }
    }
}
