/*
 * Drives a scale over a serial port by polling it from a PollTimer and turning each valid weight
 * reply into a ScaleEvent. Every poll sends a "G" request framed by SendFrame, waits for the
 * scale's ACK or NAK, then reads the reply frame with GetFrame, which checks the trailing LRC and
 * acknowledges it. Enable starts the polling and Disable stops it. Disable also resets the tare
 * and price to sentinel values, so no weight is reported until the caller sets Tare again. Weights
 * at or below the tare are not reported, and repeating the weight that was showing at the last
 * Disable yields RemoveItem instead.
 */
using System;
using System.Globalization;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Interfaces;

namespace QUAVORIX.FrontEnd.Devices.Scales
{
    public class ScaleBizerba : IScale
    {
        private SerialPort port;
        private PollTimer timer;
        /// <summary>
        /// Counts consecutive polls with no ACK or NAK; reset by Enable and by any handshake byte.
        /// </summary>
        private int commErrors;
        /// <summary>
        /// Last net weight reported in a ScaleEvent.
        /// </summary>
        private decimal lastWeight;
        /// <summary>
        /// Snapshot of lastWeight taken by Disable; PollScale clears it to decimal.MinValue when a
        /// reply holds no weight.
        /// </summary>
        private decimal lastSavedWeight;
        private decimal kgPrice;
        private decimal tare;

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
            }
        }

        #endregion

        #region IDisposable Members

        public ScaleBizerba(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Scale Bizerba", SerialPort.Handshaking.None);
            // PollScale runs on the timer's callback thread, so the event is raised from there
            // rather than from the caller's thread.
            timer = new PollTimer(new System.Threading.TimerCallback(this.PollScale), this,port.DeviceName, 10, 100) {StopDelay = 1000};
            // Disable puts tare and price into their sentinel state before the scale is ever
            // enabled.
            Disable();            
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);

        }

        ~ScaleBizerba()
        {
            this.Close();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Safe to call more than once: fields are nulled after release, so the finalizer's later
        /// call skips both.
        /// </summary>
        public void Close()
        {
            if (null != timer)
            {
                timer.Dispose();
            }
            if(null != port)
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
            commErrors = 0;
            this.timer.Start();
            return null;
        }

        public void Disable()
        {
            this.timer.Stop();
            // With tare at decimal.MaxValue, netWeight - tare in PollScale is hugely negative, so
            // no weight event fires until Tare is set.
            this.tare = decimal.MaxValue;
            this.kgPrice = decimal.MinValue;
            // Remembering the weight left on the scale lets PollScale answer RemoveItem if that
            // same weight is still read after the next Enable.
            this.lastSavedWeight = this.lastWeight;

        }

        #endregion

        #region ScaleBizerba specific methods

        /// <summary>
        /// Frame layout is STX, command, ETX, LRC; the LRC is the XOR of every command character
        /// and the ETX, and leaves out STX. For the one-character command "G" the LRC is 'G' XOR
        /// ETX.
        /// </summary>
        private void SendFrame(string command)
        {
            byte lrc = 0;
            for (int i = 0; i < command.Length; i++)
            {
                lrc ^= (byte)command[i];
            }
            lrc ^= (byte)Character.ETX;
            port.Send((byte)Character.STX);
            port.Send(command);
            port.Send((byte)Character.ETX);
            port.Send(lrc);
            Trace.Trc("Bizerba<-{0}", command);            
        }

        /// <summary>
        /// Waits up to timeout for STX, then allows 200 ms per byte until ETX. The LRC is
        /// accumulated over the payload and the ETX, matching SendFrame. A good LRC is answered
        /// with ACK and returns true; a bad one gets NAK and false. On any false return, answer may
        /// hold a partial frame.
        /// </summary>
        private bool GetFrame(out string answer, int timeout)
        {
            answer = "";
            byte c;
            if(!port.WaitFor(out c, timeout, (byte)Character.STX))
            {
                return false;
            }

            byte lrc = 0;
            while(true)
            {
                if(!port.Read(out c, 200))
                {
                    Trace.Trc("Bizerba-> Partial frame received,'{0}'", answer);
                    return false;
                }
                lrc ^= c;
                if(c == (byte)Character.ETX)
                {
                    break;
                }
                answer += (char)c;
            }
            byte receivedLRC;
            if (!port.Read(out receivedLRC, 200))
            {
                Trace.Trc("Bizerba-> LRC not received, frame='{0}'", answer);
                return false;
            }
            if (receivedLRC == lrc)
            {
                Trace.Trc("Bizerba->'{0}'",answer);
                port.Send((byte)Character.ACK);
                Trace.Trc("Bizerba<-ACK");
                return true;
            }
            else
            {
                Trace.Trc("Bizerba->Invalid LRC, recv={0}, calc={1}, frame='{2}'", receivedLRC, lrc, answer);
                port.Send((byte)Character.NAK);
                Trace.Trc("Bizerba<-NAK");
                return false;
            }
        }

        void PollScale(object state)
        {
            SendFrame("G");
            byte readByte;
            // The scale must first acknowledge the request; only after that ACK is the data frame
            // read.
            if (!port.WaitFor(out readByte, 1000, (byte)Character.ACK, (byte)Character.NAK))
            {
                commErrors++;
                // Once past 50, ScaleNotResponding is raised on every further failed poll, because
                // the counter keeps its value until a handshake byte arrives.
                if (commErrors > 50)
                {
                    ScaleEvent(new WeightInfo(WeightInfo.ScaleState.ScaleNotResponding,""));
                }
                return;
            }
            if ((byte)Character.NAK == readByte)
            {
                Trace.Trc("Bizerba->NAK");
                return;
            }
            commErrors = 0;
            Trace.Trc("Bizerba->ACK");
            string answer;
            if (GetFrame(out answer, 2000))
            {
                string picantAnswer = answer;
                // The weight is the text before the first "g"; an index of 0 is treated the same
                // as no weight.
                int weightEnd = answer.IndexOf("g");
                if (weightEnd > 0)
                {
                    answer = answer.Substring(0, weightEnd);
                    answer = answer.Replace(" ", "");
                    // Spaces are removed and the number is divided by 1000; for example "1 250g"
                    // becomes "1250", which gives 1.25.
                    decimal netWeight = decimal.Parse(answer, NumberFormatInfo.InvariantInfo) / 1000;
                    // The weight must exceed the tare by more than 0.001 to count as an item.
                    if (netWeight - tare > 0.001M)
                    {
                        if (netWeight == lastSavedWeight)
                        {
                            ScaleEvent(new WeightInfo(WeightInfo.ScaleState.RemoveItem, ""));
                            return;
                        }
                        lastWeight = netWeight;
                        // Selling price is passed as decimal.MinValue, and the raw frame text goes
                        // along with the weight.
                        ScaleEvent(new WeightInfo(tare, kgPrice, netWeight, decimal.MinValue, picantAnswer));
                    }
                }
                else
                {
                    // A reply without a weight clears the snapshot, so the same weight put back
                    // later is reported again.
                    lastSavedWeight = decimal.MinValue;
                }
            }

        }
        #endregion

        /// <summary>
        /// Does nothing; tare is applied here only through the Tare property's comparison in
        /// PollScale.
        /// </summary>
        public void ResetTare()
        {
        }
    }

}
