/*
 * Sends credits to a dispenser over a serial line as counts of stamps, at most nine per frame.
 * Each frame is STX, one ASCII digit and ETX, and the dispenser must answer ACK within a second
 * before the next frame goes out. A NAK or no answer stops the sequence and sets the credit's
 * error message; frames already acknowledged are not taken back. Enable and Disable do nothing,
 * and this class never raises DebitEvent.
 */
using System;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using Tpar = QUAVORIX.FrontEnd.IO.Ports.SerialPort.Handshaking;

namespace QUAVORIX.FrontEnd.Devices.DrinkDispensers
{
    public class DrinkDispenserStamp : IDrinkDispenser
    {
        SerialPort port;
        readonly int[] codes;

        public event DrinkDispenserDebitEvent DebitEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="param">Device configuration parameters</param>
        public DrinkDispenserStamp(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Drink dispenser Stamp", Tpar.None);
            string codeString = param.ValueOf("Code", "");
            // Empty entries are dropped, so "1,,2" gives two codes while an empty Code throws; an
            // entry of only spaces still fails in Convert.ToInt32.
            string[] strings = codeString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            codes = new int[strings.Length];
            if (codes.Length == 0)
            {
                throw new ApplicationException(Translation.Trl.T("The Drink dispenser code is not defined"));
            }
            for(int i=0; i < strings.Length; i++)
            {
                codes[i] = Convert.ToInt32(strings[i].Trim());
            }
            if (DebitEvent == null) DebitEvent = null;
            Trace.Log("{0}, code {1} created on {2}", port.DeviceName, codeString, port.PortParameters);
        }

        public int[] Codes
        {
            get { return codes; }
        }

        /// <summary>
        /// After Close the port field is null, so this instance cannot send further credits.
        /// </summary>
        public void Close()
        {
            if (port != null) port.Close();
            port = null;
        }

        public void Enable()
        {

        }

        public bool Disable()
        {
            return true;
        }

        public void SendCredit(DrinkDispenserCredit credit)
        {
            // Buffers are cleared once, before the first frame, not between frames.
            port.ClearBuffers();
            //NOTE: this code assumes that for every credit = 1 stamp is to be sent
            int howMany = Convert.ToInt32(credit.Quantity);
            bool restart = true;
            // A quantity of zero or less sends nothing and leaves ErrorMessage unchanged.
            while (restart && howMany > 0)
            {
                int num = howMany;
                // Example: 20 stamps go out as frames of 9, 9 and 2.
                if (howMany > 9)
                {
                    num = 9;
                    howMany -= 9;
                } else
                {
                    howMany = 0;
                }
                port.Send(2);
                // Adding 48 turns 1 to 9 into the ASCII digits '1' to '9'.
                port.Send((byte)(num+48));
                port.Send(3);
                Trace.Trc("DrinkDispenser Stamp: credit of {0} stamps sent", num);
                byte answer;
                if (port.WaitFor(out answer, 1000, 0x06 /*ACK*/, 0x15 /*NAK*/))
                {
                    if (answer == 0x15)
                    {
                        credit.ErrorMessage = Translation.Trl.T("The drink dispenser does not accept the credit\nfor article {0}, quantity {1}", credit.DrinkDispenserArticleCode, credit.Quantity);
                        restart = false;
                        Trace.Trc("DrinkDispenser Stamp: NAK received");
                    }
                    else
                        Trace.Trc("DrinkDispenser Stamp: ACK received");
                }
                else
                {
                    Trace.Trc("DrinkDispenser Stamp: No answer");
                    credit.ErrorMessage = Translation.Trl.T("The drink dispenser is not answering");
                    restart = false;
                }
            }
        }
    }
}
