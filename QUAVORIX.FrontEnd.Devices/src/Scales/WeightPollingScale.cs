using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.Scales
{
    /// <summary>
    /// A scale asked for its weight every 100 ms, as ScaleSoehnle does with the lines it gets:
    /// while enabled a stable weight above the tare is reported, the weight left from the last
    /// sale reads as RemoveItem, and every 50th unanswered poll reports ScaleNotResponding.
    /// Nothing is reported until a tare is set. Derived scales only read the weight.
    /// </summary>
    public abstract class WeightPollingScale : IScale
    {
        private PollTimer timer;
        private bool pollDevice;
        private int commErrors;
        private decimal lastWeight;
        private decimal lastSavedWeight = decimal.MinValue;
        private decimal tare;

        public event ScaleEvent ScaleEvent;

        public decimal KgPrice { get; set; }

        public decimal Tare
        {
            set { tare = value; }
        }

        /// <summary>
        /// Starts polling; call at the end of the derived constructor.
        /// </summary>
        protected void StartPolling(string deviceName)
        {
            Disable();
            timer = new PollTimer(Poll, this, deviceName, 10, 100) { StopDelay = 100 };
            timer.Start();
        }

        /// <summary>
        /// The weight in kg and whether it is stable; false when the scale did not answer.
        /// </summary>
        protected abstract bool ReadWeight(out decimal weight, out bool stable);

        protected abstract void CloseDevice();

        public WeightInfo Enable(string articleDescription)
        {
            pollDevice = true;
            commErrors = 0;
            return null;
        }

        public void Disable()
        {
            pollDevice = false;
            tare = decimal.MaxValue;
            KgPrice = decimal.MinValue;
            lastSavedWeight = lastWeight;
        }

        public void ResetTare()
        {
        }

        public void Close()
        {
            timer?.Dispose();
            timer = null;
            CloseDevice();
        }

        private void Poll(object state)
        {
            if (!ReadWeight(out decimal weight, out bool stable))
            {
                commErrors++;
                if (pollDevice && commErrors % 50 == 0)
                {
                    ScaleEvent?.Invoke(new WeightInfo(WeightInfo.ScaleState.ScaleNotResponding, ""));
                }
                return;
            }
            commErrors = 0;
            if (!stable)
            {
                lastSavedWeight = decimal.MinValue;
                return;
            }
            if (pollDevice && weight - tare > 0.001M)
            {
                Trace.Trc("Scale weight {0}", weight);
                if (weight == lastSavedWeight)
                {
                    ScaleEvent?.Invoke(new WeightInfo(WeightInfo.ScaleState.RemoveItem, ""));
                    return;
                }
                lastWeight = weight;
                ScaleEvent?.Invoke(new WeightInfo(tare, KgPrice, weight, decimal.MinValue));
            }
        }
    }
}
