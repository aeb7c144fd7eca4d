/*
 * Polls an Ohaus scale with text commands over a serial port and raises ScaleEvent with net weight
 * and tare. Each PollTimer tick does one of two things. It sends a pending tare set by the Tare
 * property and waits for OK or ES, or it sends "P" and collects the reply lines until a blank
 * line. Reply lines are sorted by their suffix into weight, net, tare and "NET" lines. When a
 * "NET" line is present, its value and the scale's own tare line are used; otherwise the
 * configured tare is subtracted. Enable and Disable start and stop polling, and Disable restores
 * the tare and price sentinels.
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
    public class ScaleOhaus : IScale
    {
        private int commErrors;
        /// <summary>
        /// Set by the Tare setter; while it is set, ticks only try to send the tare and read no
        /// weight.
        /// </summary>
        private bool sendTare;
        private decimal lastWeight;
        private decimal lastSavedWeight;
        private decimal kgPrice;
        private decimal tare;
        private SerialPort port;
        private PollTimer timer;

        #region IScale Members

        public event ScaleEvent ScaleEvent;

        public decimal KgPrice
        {
            get
            {
                return this.kgPrice;
            }
            set
            {
                this.kgPrice = value;
            }
        }


        public decimal Tare
        {
            set
            {
                this.tare = value;
                this.sendTare = true;
            }
        }
        #endregion

        public ScaleOhaus(IniValue param) 
        {
            port = new SerialPort(param.ValueOf("Port", null), "Scale Ohaus", SerialPort.Handshaking.None);
            // A PollTimer StopDelay of 10000 here, against 100 and 1000 in the other scale
            // classes.
            timer = new PollTimer(new System.Threading.TimerCallback(this.PollScale), this, port.DeviceName, 10, 100) {StopDelay = 10000};
            Disable();
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);

        }

        ~ScaleOhaus()
        {
            this.Close();
        }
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
            timer.Start();
            this.commErrors = 0;
            return null;
        }

        public void Disable()
        {
            // Stop returning false is only logged; the reset below still happens.
            if(!this.timer.Stop(true))
            {
                Trace.Log("Cannot stop the timer of device SCALE Ohaus");
            }
            this.tare = decimal.MaxValue;
            this.sendTare = false;
            this.kgPrice = decimal.MinValue;
            this.lastSavedWeight = this.lastWeight;
        }

        #endregion

        #region ScaleOhaus specific methods

        void PollScale(object state)
        {
            port.ClearBuffers();
            string s;
            if (sendTare)
            {
                Trace.Trc("Ohaus<-{0}T",Convert.ToInt32(this.tare * 1000));
                // Tare goes out as whole thousandths followed by "T"; for example 0.125 is sent as
                // "125T".
                port.Send(Convert.ToInt32(this.tare * 1000).ToString() + "T\r\n");
                if (port.Read(out s, 1000, '\n'))
                {
                    s = s.Trim();
                    Trace.Trc("Ohaus->{0}",s);
                    // OK and ES both clear the flag; any other reply, or none within 1 s, makes
                    // the next tick try again.
                    if (s.ToUpper().StartsWith("OK"))
                    {
                        sendTare = false;
                    }
                    else if (s.ToUpper().StartsWith("ES"))
                    {
                        sendTare = false;
                    }
                }
                return;
            }
            else
            {
                port.Send("P\r\n");
                Trace.Trc("Ohaus<-P");
                string weight = "";
                string net = "";
                string gross = "";
                string tareWeight = "";
                string picant = "";
                string readValue;
                // Lines are read until one is empty after trimming; a line not arriving within 500
                // ms ends the loop with readValue null.
                do
                {
                    if (!this.port.Read(out readValue, 500, '\n'))
                    {
                        this.lastSavedWeight = decimal.MinValue;
                        readValue = null;
                        break;
                    }
                    picant += readValue;
                    readValue = readValue.Trim();
                    // "NET" is tested before "T" because a "NET" line also ends in "T". The NET
                    // line is kept in the variable named gross.
                    if(readValue.EndsWith("NET"))
                    {
                        gross = readValue;                        
                        continue;
                    }
                    if(readValue.EndsWith("G"))
                    {
                        net = readValue;                        
                        continue;
                    }
                    if(readValue.EndsWith("T"))
                    {
                        tareWeight = readValue;
                        continue;
                    }
                    // An untagged non-empty line replaces weight, so the last such line wins.
                    if (readValue != "")
                    {
                        weight = readValue;
                    }
                } while (readValue != "");
                // The counter is never reset by a good reply, so ScaleNotResponding fires on every
                // 20th failed poll overall.
                if (readValue == null)
                {
                    Trace.Trc("Ohaus->No answer");
                    this.commErrors++;
                    if (this.commErrors % 20 == 0)
                    {
                        this.ScaleEvent(new WeightInfo(WeightInfo.ScaleState.ScaleNotResponding, ""));
                    }
                    return;
                }
                // The lines are only rejoined for the trace; parsing uses the separate variables.
                readValue = weight + '\n';
                if (net != "")
                {
                    readValue += net + '\n';
                }
                if (tareWeight != "")
                {
                    readValue += tareWeight + '\n';
                }
                if (gross != "")
                {
                    readValue += gross + '\n';
                }
                Trace.Trc("Ohaus->'{0}'", readValue);
                bool gross1 = false;
                if (gross != "")
                {
                    // The three-character "NET" suffix is dropped and that value is used instead
                    // of the untagged weight.
                    weight = gross.Substring(0, gross.Length - 3).Trim();
                    gross1 = true;
                }
                // A "?" in the weight text means no weight is reported, and the snapshot is
                // cleared so a later equal weight still counts.
                if (weight.Contains("?"))
                {
                    this.lastSavedWeight = decimal.MinValue;
                    return;
                }
                decimal unit = decimal.One;
                int unitPos = weight.IndexOf(' ');
                if (unitPos > 0)
                {
                    // A unit starting with "g" means the value is divided by 1000, for example
                    // "250 g" gives 0.25; any other unit leaves it unscaled.
                    if (weight.Substring(unitPos).Trim().StartsWith("g"))
                    {
                        unit = 1000;
                    }
                    weight = weight.Substring(0, unitPos);
                }
                decimal netWeight;
                // Unparseable text ends the tick silently, without counting an error.
                if(!decimal.TryParse(weight.Trim(), NumberStyles.Number, NumberFormatInfo.InvariantInfo, out netWeight))
                {
                    return;
                }
                netWeight /= unit;
                decimal actualTare = this.tare;
                // A NET reading already has the tare removed, so it is not subtracted. The tare
                // line, scaled by the same unit as the weight, replaces the configured tare;
                // without a tare line the configured tare is kept.
                if(gross1)
                {
                    if (tareWeight != "")
                    {
                        unitPos = tareWeight.IndexOf(' ');
                        if (unitPos > 0)
                        {
                            tareWeight = tareWeight.Substring(0, unitPos);
                        }
                        actualTare = decimal.Parse(tareWeight, NumberFormatInfo.InvariantInfo);
                        actualTare /= unit;
                    }
                }
                else
                {
                    netWeight -= actualTare;
                }
                netWeight = Math.Round(netWeight,3);
                if (netWeight > 0.001M)
                {
                    if (netWeight == lastSavedWeight)
                    {
                        ScaleEvent(new WeightInfo(WeightInfo.ScaleState.RemoveItem, ""));
                        return;
                    }
                    lastWeight = netWeight;
                    // The weight passed on is net plus tare, alongside the tare used, with price
                    // from KgPrice and selling price as decimal.MinValue.
                    ScaleEvent(new WeightInfo(actualTare, kgPrice, netWeight + actualTare, decimal.MinValue, picant));
                }
            }
      }
        #endregion

        /// <summary>
        /// Does nothing; tare is changed only through the Tare property.
        /// </summary>
        public void ResetTare()
        {
        }
    }
}
