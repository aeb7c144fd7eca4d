/*
 * Sends credits over a serial line as one four-character command per unit: K for a positive
 * quantity or S for a negative one, followed by the article code as three digits. SendCredit stops
 * at the first command that SendFrame reports as failed, and leaves that command's message in the
 * credit. SendFrame sends a command up to three times until the dispenser answers R (accepted) or
 * f; an F answer or a timeout is retried. Enable and Disable do nothing, and this class never
 * raises DebitEvent.
 */
using System;
using System.Threading;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using Tpar = QUAVORIX.FrontEnd.IO.Ports.SerialPort.Handshaking;

namespace QUAVORIX.FrontEnd.Devices.DrinkDispensers // WMF/KEEN Systems DrinkBox
{
    /// <summary>
    /// Communication with Drink Dispücens with the simple (convert "box") protocol
    /// This protocol is most often used for communications via a serial interface
    /// (protocol without security for data duplication or data loss)
    /// </summary>
    public class DrinkDispenserWMFSimple : IDrinkDispenser
    {
        SerialPort port;
        const int commTimeout = 1000;
        const int maxRetries = 3;

        readonly int[] codes;

        public event DrinkDispenserDebitEvent DebitEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="param">Device configuration parameters</param>
        public DrinkDispenserWMFSimple(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Drink dispenser WMFSimple", Tpar.None);

            string codeString = param.ValueOf("Code", "");
            string[] strings = codeString.Split(',');
            codes = new int[strings.Length];
            if (codes.Length == 0 || codeString.Trim().Length == 0)
            {
                throw new ApplicationException(Translation.Trl.T("The Drink dispenser code is not defined"));
            }
            for (int i = 0; i < strings.Length; i++)
            {
                codes[i] = Convert.ToInt32(strings[i].Trim());
            }
            if (DebitEvent == null) DebitEvent = null;
            Trace.Log("{0}, codes {1} created on {2}", port.DeviceName, codeString, port.PortParameters);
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
            Disable();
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

        /// <summary>
        /// Returns true only for R, with errorMessage set to null; otherwise errorMessage holds the
        /// refusal or no-answer text.
        /// </summary>
        bool SendFrame(string commandType, int dispenserArticleCode, out string errorMessage)
        {
            port.ClearBuffers();
            // Example: commandType K with article 7 gives "K007".
            string command = string.Format("{0}{1:000}", commandType, dispenserArticleCode);
            int retrie = 0;
            char answer;
            do
            {
                port.Send(command);
                Trace.Trc("WMFSimple<-{0}", command);
                if (port.WaitFor(out answer, commTimeout, 'R', 'F', 'f'))
                    Trace.Trc("WMFSimple->{0}", answer);
                else
                {
                    answer = '\0';
                    // A timeout pauses 200 ms before the next try, while an F reply is retried at
                    // once.
                    Thread.Sleep(200);
                }
                // After an f the dispenser is sent "C000" and the loop ends without retrying.
                if (answer == 'f')
                {
                    port.Send("C000");
                }
                ++retrie;
            } while ((answer != 'R') && (answer != 'f') && (retrie < maxRetries));

            // The last answer decides the result: an F when the tries run out is a refusal, and
            // '\0' means the final try timed out.
            switch (answer)
            {
                case 'R':
                    errorMessage = null;
                    break;
                case 'F':
                case 'f':
                    errorMessage = Translation.Trl.T("The drink dispenser does not accept the credit\nfor article {0}", dispenserArticleCode); 
                    return false;
                case '\0': // timeout
                    errorMessage = Translation.Trl.T("The drink dispenser is not answering");
                    return false;
                default:
                    errorMessage = "";
                    return false;
            }
            return true;
        }

        public void SendCredit(DrinkDispenserCredit credit)
        {
            // Codes above 999 do not fit the three-digit field, so they are refused without any
            // serial traffic.
            if (credit.DrinkDispenserArticleCode > 999)
            {
                credit.ErrorMessage = Translation.Trl.T("The drink dispenser does not accept the credit\nfor article {0}", credit.DrinkDispenserArticleCode);
                return;
            }
            string commandType;
            if (credit.Quantity < 0)
                commandType = "S";
            else
                commandType = "K";
            // Example: quantity -2 for article 15 sends "S015" twice; a quantity of 0 sends
            // nothing and leaves ErrorMessage unchanged.
            for (int i=0; i < Math.Abs(credit.Quantity); i++)
            {
                // Passing the credit's field as the out argument writes each frame's result
                // straight into it, so after full success it is null.
                if (!SendFrame(commandType, credit.DrinkDispenserArticleCode, out credit.ErrorMessage))
                    break;
            }
        }
    }
}
