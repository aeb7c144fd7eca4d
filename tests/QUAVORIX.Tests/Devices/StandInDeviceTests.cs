// Compiled with DEVICE_STANDIN_TESTS, once the test project references 129 and stubs/DeviceStandIns.
using System.Diagnostics;
using System.Threading;
using DeviceStandIns;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// A customer display and a scale set up from DISPLAY and SCALE lines as device plug-ins: the
    /// stand-ins of stubs/DeviceStandIns.
    /// </summary>
    public class StandInDeviceTests
    {
        private static readonly string Plugin = typeof(ScaleStandIn).Assembly.Location;

        [Fact]
        public void DisplayShowsBothLines()
        {
            var devManager = new DevManager();
            var param = new IniValue(string.Format("DISPLAY Type=\"{0}\"", Plugin));
            Assert.True(devManager.AddDisplay(ref param), param.ErrorDescription);

            devManager.Display("Espresso", "TOTAL 1.80");

            Assert.Equal("Espresso", CustomerDisplayStandIn.Line1.Trim());
            Assert.Equal("TOTAL 1.80", CustomerDisplayStandIn.Line2.Trim());
        }

        [Fact]
        public void ScaleReportsItsWeightAboveTheTare()
        {
            var devManager = new DevManager();
            var param = new IniValue(string.Format("SCALE Type=\"{0}\" Weight=0.456", Plugin));
            Assert.True(devManager.AddScale(ref param), param.ErrorDescription);
            WeightInfo weight = null;
            devManager.ScaleEvent += w => weight = w;

            devManager.Scale.Enable("Cheese");
            devManager.Scale.KgPrice = 20M;
            devManager.Scale.Tare = 0.006M;

            var watch = Stopwatch.StartNew();
            while (weight == null && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(20);
            }
            devManager.Scale.Close();
            Assert.NotNull(weight);
            Assert.Equal(WeightInfo.ScaleState.WeightOk, weight.State);
            Assert.Equal(0.45M, weight.NetWeight);
        }
    }
}
