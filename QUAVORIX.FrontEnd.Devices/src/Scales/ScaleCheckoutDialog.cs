/*
 * Drives a checkout scale that takes the unit price and tare from the host and reports back net
 * weight, unit price and selling price. Each PollTimer tick either sends a pending price/tare
 * record or polls with EOT ENQ, then reads a single answer with ReceiveAnswer. The answer can be
 * ACK, NAK (then resolved through GetErrorCode), a data record split on ESC, or an authentication
 * challenge answered through GenerateCheckoutKey. The KgPrice and Tare setters mark the pair for
 * sending and bump a change counter; PollScale clears the pending flag only if no change happened
 * during the exchange. ResetTare sends a zero price and tare and stops polling once the scale
 * accepts them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Interfaces;

namespace QUAVORIX.FrontEnd.Devices.Scales
{
    public class ScaleCheckoutDialog : IScale
    {
        private SerialPort port;
        private PollTimer timer;
        private int commErrors;
        private decimal kgPrice;
        private decimal tare;
        /// <summary>
        /// Set by the KgPrice and Tare setters and by NAK error codes 11, 12, 13 and 22; cleared
        /// only when an ACK follows a send that had no change in between.
        /// </summary>
        private bool sendTarePrice;
        /// <summary>
        /// True once a weight event has gone out since Enable; it suppresses RemoveItem on error
        /// 21.
        /// </summary>
        private bool weightSent;
        /// <summary>
        /// When true, polling stops as soon as the tare/price is accepted or the scale stops
        /// responding.
        /// </summary>
        private bool resetInProgress;
        /// <summary>
        /// Written by the setters on the caller's thread and read by PollScale on the timer thread.
        /// A snapshot taken before sending detects updates that land during the exchange.
        /// </summary>
        private volatile int tarePriceChanges;
        /// <summary>
        /// Parsed from the comma-separated hex list under the "cscv" key; stays null when the key
        /// is absent.
        /// </summary>
        private readonly uint[] cscv;
        private readonly bool isCountryAU;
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
                this.sendTarePrice = true;
                this.kgPrice = value;
                this.tarePriceChanges++;
            }
        }

        public decimal Tare
        {
            set
            {
                this.sendTarePrice = true;
                this.tare = value;
                this.tarePriceChanges++;
            }
        }

        /// <summary>
        /// Tare counts as valid while it is below decimal.MaxValue. Assigning false sets the
        /// sentinel; assigning true does nothing.
        /// </summary>
        private bool tareValid
        {
            get
            {
                return this.tare < decimal.MaxValue;                
            }
            set
            {
                if(!value)
                {
                    this.tare = decimal.MaxValue;
                }
            }
        }

        #endregion

        #region IDisposable Members
        public ScaleCheckoutDialog(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Scale Checkout Dialog", SerialPort.Handshaking.None);
            string cscvStr = param.ValueOf("cscv", null);
            if(null != cscvStr)
            {
                string[] list = cscvStr.Split(',');
                cscv = new uint[list.Length];
                for (int i = 0; i < list.Length; i++)
                {
                    cscv[i] = uint.Parse(list[i],NumberStyles.HexNumber);
                }
            }
            // Case-insensitive match; a missing Country key gives "", which is not AU.
            isCountryAU = param.ValueOf("Country", "").ToUpper() == "AU";
            timer = new PollTimer(new System.Threading.TimerCallback(this.PollScale), this, port.DeviceName, 10, 100) { StopDelay = 100};
            resetInProgress = false;
            this.Disable();
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);

        }

        ~ScaleCheckoutDialog()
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
            resetInProgress = false;
            timer.Start();
            this.commErrors = 0;
            weightSent = false;
            return null;
        }

        public void Disable()
        {
            // Unlike the Enable path, this goes through the properties: KgPrice = MinValue sets
            // sendTarePrice, but PollScale sends nothing while the price equals MinValue.
            timer.Stop(true);
            this.tareValid = false;
            this.KgPrice = decimal.MinValue;
        }

        #endregion

        #region ScaleCheckoutDialog specific methods

        private enum Answer
        {
            OK,
            ACK,
            NAK,
            Timeout
        }

        /// <summary>
        /// Stale input is cleared first, so the next ReceiveAnswer only sees bytes that arrive
        /// after this command. The frame is EOT, STX, command, ETX, with no checksum.
        /// </summary>
        private void SendCommand(string command)
        {
            port.ClearBuffers();
            port.Send((byte)Character.EOT);
            port.Send((byte)Character.STX);
            port.Send(command);
            port.Send((byte)Character.ETX);
            Trace.Trc("CKDIALOG<-{0}", command);
        }

        /// <summary>
        /// Returns ACK or NAK at once if that byte comes first. After STX, it gathers bytes with
        /// 300 ms each until ETX and splits the text on ESC into integer fields. Record "11" with
        /// exactly two fields has its second field parsed as hex; every other record is parsed as
        /// decimal. If bytes stop before ETX, the result is Timeout and answer stays null.
        /// </summary>
        private Answer ReceiveAnswer(out int[] answer, int timeout)
        {
            answer = null;
            byte readByte;
            if (!port.WaitFor(out readByte, timeout, (byte)Character.STX, (byte)Character.NAK, (byte)Character.ACK))
            {
                return Answer.Timeout;
            }
            if ((byte)Character.ACK == readByte)
            {
                Trace.Trc("CKDIALOG->ACK");
                return Answer.ACK;
            }
            if ((byte)Character.NAK == readByte)
            {
                Trace.Trc("CKDIALOG->NAK");
                return Answer.NAK;
            }
            string s = "";
            while (port.Read(out readByte, 300))
            {
                if ((byte)Character.ETX == readByte)
                {
                    Trace.Trc("CKDIALOG->{0}", s);
                    string[] parts = s.Split((char)Character.ESC);
                    answer = new int[parts.Length];
                    if (parts.Length == 2 && parts[0] == "11")
                    {
                        answer[0] = 11;
                        answer[1] = int.Parse(parts[1], NumberStyles.AllowHexSpecifier);
                    }
                    else
                    {
                        for (int i = 0; i < parts.Length; i++)
                        {
                            answer[i] = int.Parse(parts[i]);
                        }
                    }
                    return Answer.OK;
                }
                s += ((char)readByte).ToString();
            }
            return Answer.Timeout;
        }
        /// <summary>
        /// Asks for the error with command "08" and expects record 9 carrying the code in field 1.
        /// It returns -1 for any other record and -2 when no data record arrives within 500 ms. The
        /// text mapping is used only for the trace.
        /// </summary>
        private int GetErrorCode()
        {
            SendCommand("08");
            int[] answer;
            int errCode;
            if (ReceiveAnswer(out answer, 500) == Answer.OK)
            {
                if (answer[0] == 9)
                {
                    errCode = answer[1];
                }
                else
                {
                    errCode = -1;
                }
            }
            else
            {
                errCode = -2;
            }
            string errorString;
            switch(errCode)
            {
                case -2:
                    errorString = "Timeout";
                    break;
                case -1:
                    errorString = "Invalid answer received";
                    break;
                case 0 :
                    errorString = "No errror";
                    break;
                case 1:
                    errorString = "General scale error";
                    break;
                case 2:
                    errorString = "Parity error in the data string received or too many characters transmitted.";
                    break;
                case 10:
                    errorString = "Record number incorrect";
                    break;
                case 11:
                    errorString = "Invalid unit price or selling price = 0000";
                    break;
                case 12:
                    errorString = "Invalid tare value";
                    break;
                case 13:
                    errorString = "Invalid text string";
                    break;
                case 14 :
                    errorString = "Tare command currently not permitted";
                    break;
                case 15:
                    errorString = "Zero setting command not permitted";
                    break;
                case 16:
                    errorString = "PLU command not permitted";
                    break;
                case 20:
                    errorString = "Scale has not stabilized";
                    break;
                case 21:
                    errorString = "No load change since the last transaction";
                    break;
                case 22:
                    errorString = "Scale calculates new selling price";
                    break;
                case 30:
                    errorString = "Scale within minimum load range";
                    break;
                case 31:
                    errorString = "Scale below zero point (gross)";
                    break;
                case 32:
                    errorString = "Scale above weighing range or selling price overflow";
                    break;
                default: 
                    errorString = "Unknown error type";
                    break;
            };
            Trace.Trc("CKDIALOG->Error {0} {1}", errCode, errorString);
            return errCode;
        }
        private void PollScale(object state)
        {
            int[] answer;
            string s;
            // The change count is captured before anything is sent, so the ACK branch can tell
            // whether KgPrice or Tare changed in the meantime.
            int changes = this.tarePriceChanges;
            bool sentTarePrice = sendTarePrice && this.kgPrice != decimal.MinValue;

            if (sentTarePrice)
            {
                // A valid tare selects record "03" with price and tare; otherwise record "01"
                // carries only the price.
                if (tareValid)
                {
                    if (isCountryAU)
                    {
                        // For AU the tare field is always zero, so the scale gets the price only.
                        s = string.Format("03" + (char)Character.ESC +
                                          @"{0:000000}" + (char)Character.ESC +
                                          @"{1:0000}",
                        this.KgPrice * 100, 0);
                        Trace.Trc("CKDIALOG: Sending Price {0:N}", this.KgPrice);
                    }
                    else
                    {
                        // Price goes in hundredths, six digits, and tare in thousandths, four
                        // digits; for example price 12.34 and tare 0.05 give "001234" and "0050".
                        s = string.Format("03" + (char)Character.ESC +
                                          @"{0:000000}" + (char)Character.ESC +
                                          @"{1:0000}",
                        this.KgPrice * 100,this.tare * 1000);
                        Trace.Trc("CKDIALOG: Sending tare {0}g, Price {1:N}", this.tare * 1000, this.KgPrice);
                    }
                }
                else
                {
                    s = string.Format("01" + (char)Character.ESC + @"{0:000000}" + (char)Character.ESC,
                        this.KgPrice * 100);
                    Trace.Trc("CKDIALOG: Sending Price {0:N}", this.KgPrice);
                }
                SendCommand(s);
            }
            else
            {
                // With nothing to send, EOT ENQ asks the scale for its current status or data
                // record.
                port.ClearBuffers();
                port.SendBytes((byte)Character.EOT, (byte)Character.ENQ);
                Trace.Trc("CKDIALOG<-EOT ENQ");
            }
            Answer status = ReceiveAnswer(out answer, 1000);
            // Any reply, even a NAK, proves the link is alive and clears the timeout count.
            if (status != Answer.Timeout) this.commErrors = 0;
            switch (status)
            {
                case Answer.ACK:
                    // An ACK counts as acceptance only for a tare/price that was just sent; if the
                    // counter moved, the flag stays set and the newer values go out on the next
                    // tick.
                    if (sentTarePrice && changes == this.tarePriceChanges)
                    {
                        sendTarePrice = false;
                        Trace.Trc("CKDIALOG: Tare/Price accepted");
                        if (resetInProgress)
                        {
                            resetInProgress = false;
                            this.timer.Stop(true);
                        }
                    }
                    break;
                case Answer.OK:
                    // Record 11 is handled here and always leaves the switch, so it is never read
                    // as weight data.
                    if(answer[0] == 11)
                    {
                        // A high byte of 0x0200 marks a challenge; the low byte is the key number
                        // passed to GenerateCheckoutKey.
                        if ((answer[1] & 0xFF00) == 0x0200)
                        {
                            byte keyNum = (byte)answer[1];
                            Trace.Trc("CKDIALOG: Sending Authentication message for key {0:X2}", keyNum);
                                SendCommand("10" + (char)Character.ESC + GenerateCheckoutKey(keyNum));
                            // The key reply may be a plain ACK, after which one more EOT ENQ
                            // fetches the result, or the result record directly. Either way,
                            // success is record 11 with value 1, and the outcome is only traced.
                            switch (ReceiveAnswer(out answer, 1000))
                            {
                                case Answer.ACK:
                                    Trace.Trc("CKDIALOG: Authentication ACK");
                                    port.SendBytes((byte)Character.EOT, (byte)Character.ENQ);
                                    Trace.Trc("CKDIALOG<-EOT ENQ (after authorization");
                                    if (ReceiveAnswer(out answer, 1000) == Answer.OK)
                                    {
                                        if (answer.Length == 2 && answer[0] == 11 && answer[1] == 1)
                                        {
                                            Trace.Trc("CKDIALOG: Authentication succesful");
                                        }
                                        else
                                        {
                                            Trace.Trc("CKDIALOG: Authentication not succesful");
                                        }
                                    }
                                    break;
                                case Answer.OK:
                                    if (answer.Length == 2 && answer[0] == 11 && answer[1] == 1)
                                    {
                                        Trace.Trc("CKDIALOG: Authentication succesful");
                                    }
                                    else
                                    {
                                        Trace.Trc("CKDIALOG: Authentication not succesful");
                                    }
                                    break;
                                case Answer.NAK:
                                    Trace.Trc("CKDIALOG: Authentication NAK");
                                    break;
                            }
                        }
                        break;
                    }
                    // Record 2 layout as used here: field 1 is a decimal exponent, field 2 the raw
                    // weight, fields 3 and 4 unit and selling price in hundredths.
                    if (answer[0] == 2 && answer.Length >= 5)
                    {
                        double netWeight = answer[2];
                        // Weight = field 2 × 10^(field 1 − 6); for example field 1 = 3 and field 2
                        // = 1250 give 1250 × 10^-3 = 1.25.
                        double divisor = Math.Pow(10, answer[1] - 6);
                        netWeight *= divisor;

                        // Weights are reported only while no tare/price is pending and the tare is
                        // valid, so a weight priced with outdated values is not passed on.
                        if (!sendTarePrice && tareValid && netWeight > 0.00001)
                        {
                            if (isCountryAU)
                            {
                                Trace.Trc("CKDIALOG: Divisor={0}, NetWeigth={1}, UnitPrice={2}, SellingPrice={3}",
                                    divisor, Convert.ToDecimal(netWeight) - tare, answer[3], answer[4]);
                            }
                            else
                            {
                                Trace.Trc("CKDIALOG: Divisor={0}, NetWeigth={1}, UnitPrice={2}, SellingPrice={3}",
                                    divisor, answer[2], answer[3], answer[4]);
                            }
                            this.weightSent = true;
                            if (isCountryAU)
                            {
                                // AU passes the scale's weight as is, while the other branch adds
                                // this.tare to it.
                                ScaleEvent(new WeightInfo(tare, ((decimal) answer[3])/100 , Convert.ToDecimal(netWeight), ((decimal) answer[4])/100, String.Join(";", answer)));
                            }
                            else
                            {
                                //+ this.tare is here !
                                ScaleEvent(new WeightInfo(tare, ((decimal) answer[3])/100, Convert.ToDecimal(netWeight) + this.tare, ((decimal) answer[4])/100, String.Join(";", answer)));
                            }
                        }
                    }
                    break;
                case Answer.NAK:
                    int errCode = GetErrorCode();
                    switch(errCode)
                    {
                        // Error 21 maps to "no load change since the last transaction"; RemoveItem
                        // is raised only if no weight was sent since Enable.
                        case 21:
                            if (!this.weightSent)
                            {
                                ScaleEvent(new WeightInfo(WeightInfo.ScaleState.RemoveItem, ""));
                            }
                            break;
                        case 11:
                        case 12:
                        case 13:
                        case 22 :
                            // Price, tare, text or selling-price errors make the next tick send
                            // the tare/price again.
                            this.sendTarePrice = true;
                            break;
                    }
                    break;
                case Answer.Timeout:
                    this.commErrors++;
                    break;
            }
            // The counter restarts after raising the event, so ScaleNotResponding repeats every 21
            // consecutive timeouts.
            if (this.commErrors > 20)
            {
                this.commErrors = 0;
                if (resetInProgress)
                {
                    resetInProgress = false;
                    this.timer.Stop(true);
                }
                ScaleEvent(new WeightInfo(WeightInfo.ScaleState.ScaleNotResponding,""));
            }
        }

        /// <summary>
        /// The high nibble of num is a left-rotate count and the low nibble a right-rotate count.
        /// For each cscv entry, its upper 16 bits are rotated left and its lower 16 bits rotated
        /// right, each inside 16 bits, and written as four hex digits, giving 8 characters per
        /// entry. For example num 0x21 with entry 0x00010001 gives "00048000". Without cscv a fixed
        /// 16-character string is returned.
        /// </summary>
        private string GenerateCheckoutKey(byte num)
        {
            if (cscv == null)
            {
                return "0000000000000000";
            }
            int rsp = num & 0x0F;
            int msp = num >> 4;
            string key = "";
            for (int i = 0; i < cscv.Length; i++)
            {
                uint a = cscv[i] >> 16;
                // A count of 0 works too: shifting a 16-bit value right by 16 gives 0, so the
                // value comes out unchanged.
                a = ((a << msp) | (a >> (16 -msp))) & 0xFFFF;
                uint b = cscv[i] & 0xFFFF;
                b = ((b >> rsp) | (b << (16 - rsp))) & 0xFFFF;
                key += string.Format("{0:X4}{1:X4}",a,b);
            }
            return key;
        }
        #endregion

        /// <summary>
        /// Going through the setters marks zero price and tare for sending; a zero tare is valid,
        /// so record "03" goes out, and the ACK branch stops the timer once it is accepted.
        /// </summary>
        public void ResetTare()
        {
            KgPrice = 0;
            Tare = 0;
            resetInProgress = true;
            timer.Start();
        }
    }
}
