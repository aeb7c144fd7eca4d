/*
 * Reads a Soehnle scale that sends weight lines over a serial port; nothing is ever written to the
 * port. The PollTimer starts in the constructor and runs for the object's lifetime. Enable and
 * Disable only toggle pollDevice, which decides whether weights and not-responding events are
 * reported. Each tick drains every pending line and uses only the newest one. A "U001" line of at
 * least 24 characters is parsed into a weight and reported when it exceeds the tare.
 */
using System;
using System.Globalization;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;

namespace QUAVORIX.FrontEnd.Devices.Scales
{
    public class ScaleSoehnle : IScale
    {
        private SerialPort port;
        private PollTimer timer;
        /// <summary>
        /// Gates reporting only; polling and port reads continue while it is false.
        /// </summary>
        private bool pollDevice;
        private int commErrors;
        private decimal lastWeight;
        private decimal lastSavedWeight;
        private decimal _kgPrice;
        private decimal tare;

        #region IScale Members

        public event ScaleEvent ScaleEvent;

        public decimal KgPrice
        {
            get
            {
                return _kgPrice;
            }
            set
            {
                this._kgPrice = value;
            }
        }


        public decimal Tare
        {
            set
            {
                this.tare = value;
            }
        }
        #endregion

        #region IDisposable Members

        public ScaleSoehnle(IniValue param) 
        {
            port = new SerialPort(param.ValueOf("Port", null), "Scale Soehnle", SerialPort.Handshaking.None);
            timer = new PollTimer(new System.Threading.TimerCallback(this.PollScale), this, port.DeviceName, 10, 100) {StopDelay = 100};
            Disable();
            // The timer is started here and never stopped by Disable, so the port keeps being
            // drained while the scale is disabled.
            timer.Start();
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);

        }

        ~ScaleSoehnle()
        {
            this.Close();
        }
        #endregion

        #region IDisposable Members

        public void Close()
        {
            if (null != timer)
            {
                timer.Dispose();
            }
            if (null != port)
            {
                port.Close();
            }
            timer = null;
            port = null;
        }

        #endregion

        #region IScale Members

        public WeightInfo Enable(string articleDescription)
        {
            this.pollDevice = true;
            commErrors = 0;
            return null;
        }

        public void Disable()
        {
            this.pollDevice = false;
            this.tare = decimal.MaxValue;
            this._kgPrice = decimal.MinValue;
            this.lastSavedWeight = this.lastWeight;
        }

        #endregion

        #region ScaleSoehnle specific methods
        void PollScale(object state)
        {
            string lastAnswer = ""; 
            string picantAnswer = "";
            string answer;
            decimal netWeight;
            // A zero timeout reads only lines already buffered; older lines are discarded and the
            // newest is kept.
            while (port.Read(out answer, 0, '\n'))
            {
                lastAnswer = answer;
            }
            if (lastAnswer == "")
            {
                // Ticks with no line are counted even while disabled, but the event is raised only
                // when enabled, on every 50th miss.
                commErrors++;
                if (pollDevice && commErrors % 50 == 0)
                {
                    ScaleEvent(new WeightInfo(WeightInfo.ScaleState.ScaleNotResponding,""));
                }
                return;
            }
            // A usable line must start with "U" and end with a carriage return; other lines are
            // ignored without touching the error count.
            if (lastAnswer.StartsWith("U") && lastAnswer.EndsWith("\r"))
            {
                commErrors = 0;
                picantAnswer = lastAnswer;
                // Any other "U" record clears the snapshot, so the next equal weight is reported
                // rather than treated as RemoveItem.
                if (lastAnswer.StartsWith("U001") == false)
                {
                    lastSavedWeight = decimal.MinValue;
                }
                if (pollDevice)
                {
                    lastAnswer = lastAnswer.Substring(0, lastAnswer.Length - 1);
                    Trace.Trc("Soehnle: {0}", lastAnswer);
                    if (lastAnswer.Length >= 24)
                    {
                        if (lastAnswer.StartsWith("U001"))
                        {
                            // The weight is the 11 characters from index 10, with a decimal comma
                            // turned into a point; for example " 1,250" gives 1.250.
                            netWeight = decimal.Parse(lastAnswer.Substring(10, 11).Replace(",", ".").Trim(), NumberFormatInfo.InvariantInfo);
                            // After Disable the tare is decimal.MaxValue, so nothing is reported
                            // until the caller sets Tare.
                            if (netWeight -tare > 0.001M)
                            {
                                if (netWeight == lastSavedWeight)
                                {
                                    ScaleEvent(new WeightInfo(WeightInfo.ScaleState.RemoveItem, ""));
                                    return;
                                }
                                lastWeight = netWeight;
                                ScaleEvent(new WeightInfo(tare, _kgPrice, netWeight, decimal.MinValue, picantAnswer));
                            }
                        }
                    }
                 }
            }
        }
        #endregion

        public void ResetTare()
        {
            
        }
    }
}
