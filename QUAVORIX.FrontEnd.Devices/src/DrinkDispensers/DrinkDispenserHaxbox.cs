/*
 * Sends drink-dispenser credits over a serial line. Each credit goes out as an ENQ/ACK handshake,
 * then an STX…ETX frame closed by an XOR check byte. SendCredit builds the text command, and in
 * barcode mode it appends the tail of a newly generated 13-digit number. It then retries SendFrame
 * and GetFrame up to three times until the dispenser replies ACK. Configuration is read once in
 * the constructor, and the DevManager is used only to get the till ID for that number. Enable and
 * Disable do nothing, and this class never raises DebitEvent.
 */
using System;
using System.Threading;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using Tpar = QUAVORIX.FrontEnd.IO.Ports.SerialPort.Handshaking;

namespace QUAVORIX.FrontEnd.Devices.DrinkDispensers
{
    public class DrinkDispenserHaxbox : IDrinkDispenser
    {
        private readonly DevManager DM;
        SerialPort port;
        const int commTimeout = 1000;
        const int maxRetries = 3;
        /// <summary>
        /// Operator code that replaces the one in each credit when it is zero or more; the default
        /// -1 keeps the credit's own code.
        /// </summary>
        readonly int creditOperatorCode;
        readonly bool barcodeMode;
        readonly int barcodeLength;

        readonly int[] codes;
        public event DrinkDispenserDebitEvent DebitEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="param">Device configuration parameters</param>
        public DrinkDispenserHaxbox(DevManager dm, IniValue param)
        {
            DM = dm;
            port = new SerialPort(param.ValueOf("Port", null), "Drink dispenser Haxbox", Tpar.None);
            string codeString = param.ValueOf("Code", "");
            string[] strings = codeString.Split(',');
            codes = new int[strings.Length];
            // Split always returns at least one element, so the Trim test is what catches an empty
            // or blank Code; an empty entry, as in "1,,2", fails in Convert.ToInt32 instead.
            if (codes.Length == 0 || codeString.Trim().Length == 0)
            {
                throw new ApplicationException(Translation.Trl.T("The Drink dispenser code is not defined"));
            }
            for (int i = 0; i < strings.Length; i++)
            {
                codes[i] = Convert.ToInt32(strings[i].Trim());
            }
            creditOperatorCode = Convert.ToInt32(param.ValueOf("CreditOperator", "-1"));
            // Only the value YES, in any letter case, turns barcode mode on; the default False and
            // any other text leave it off.
            barcodeMode        = param.ValueOf("BarcodeMode", "False").ToUpper() == "YES";
            barcodeLength      = Convert.ToInt32(param.ValueOf("BarcodeLength", "13"));
            // Out-of-range lengths fall back to 13, so Substring(13 - barcodeLength) in SendCredit
            // always starts inside the 13-digit number: 13 sends all of it, 6 sends its last six
            // digits and 0 sends nothing.
            if (barcodeLength < 0 || barcodeLength > 13)
                barcodeLength = 13;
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
        /// Returns false only when the dispenser does not ACK the ENQ within commTimeout; the frame
        /// itself is sent without waiting, and GetFrame reads its reply.
        /// </summary>
        bool SendFrame(string command)
        {
            port.ClearBuffers();
            port.Send(5); // ENQ
            Trace.Trc("Haxbox<-ENQ");
            byte answer;
            if (!port.WaitFor(out answer, commTimeout, 0x06)) // ACK
                return false;
            Trace.Trc("Haxbox->ACK");
            Trace.Trc("Haxbox<-{0}", command);
            // Seeding with 0x03 folds the ETX into the check byte, so the LRC covers the command
            // characters plus ETX. Example: command "A" (0x41) gives 0x03 ^ 0x41 = 0x42.
            byte lrc = 0x03;
            for (int i = 0; i < command.Length; i++)
                lrc ^= (byte)command[i];
            port.Send(2); // STX
            port.Send(command);
            port.Send(3); // ETX
            port.Send(lrc);
            return true;
        }

        /// <summary>
        /// Returns the first control byte received (STX, ACK or NAK), with the frame text in answer
        /// for STX. It returns 0 on a timeout, on a frame cut off before ETX, or on a check-byte
        /// mismatch.
        /// </summary>
        byte GetFrame(out string answer)
        {
            answer = "";
            byte c;
            if (!port.WaitFor(out c, commTimeout, 0x02, 0x06, 0x15)) // STX | ACK | NAK
                return 0;
            switch (c)
            {
                case 0x02: // STX
                    char ch;
                    do
                    {
                        if (!port.Read(out ch, 500))
                        {
                            c = 0;
                            // This break leaves the do-while, not the switch, and because ch is
                            // not ETX the method then returns the 0 set just above.
                            break;
                        }
                        if (ch != 0x03) // ETX
                            answer += ch;
                    } while (ch != 0x03);
                    if (ch != 0x03)
                        return c;
                    byte lrc;
                    port.Read(out lrc, 500);
                    // The check byte is recomputed the same way SendFrame builds it, seeded with
                    // ETX.
                    byte calcLrc = 0x03;
                    for (int i = 0; i < answer.Length; i++)
                        calcLrc ^= (byte)answer[i];
                    if (calcLrc == lrc)
                        Trace.Trc("Haxbox->{0}", answer);
                    else
                    {
                        Trace.Trc("Haxbox->{0}, lrc error: frame={1}, calculated={2}", answer, lrc, calcLrc);
                        c = 0;
                    }
                    break;
                case 0x06: // ACK
                    Trace.Trc("Haxbox->ACK");
                    break;
                case 0x15: // NAK
                    Trace.Trc("Haxbox->NAK");
                    break;
            }
            return c;
        }

        public void SendCredit(DrinkDispenserCredit credit)
        {
            int opCode = credit.OperatorCode;
            if (creditOperatorCode >= 0)
                opCode = creditOperatorCode;
            string command = "";
            if (barcodeMode)
            {
                // The generated number is stored in the credit, so the caller sees the same value
                // whose tail was sent.
                credit.RecordNum = GetBarcode(DM.TillData.ID);
                // Example with opCode 1234, article 42 and quantity -3: the plain form is
                // "/23400042-0003"; the barcode form starts with "." instead and appends the
                // barcode tail.
                command = string.Format(".{0:000}{1:00000}{2}{3:0000}{4}",
                                        opCode % 1000,
                                        credit.DrinkDispenserArticleCode,
                                        (credit.Quantity < 0) ? '-' : '+',
                                        Math.Abs(credit.Quantity) % 10000,
                                        credit.RecordNum.Substring(13-barcodeLength));
            }
            else
            {
                command = string.Format("/{0:000}{1:00000}{2}{3:0000}",
                                        opCode % 1000,
                                        credit.DrinkDispenserArticleCode,
                                        (credit.Quantity < 0) ? '-' : '+',
                                        Math.Abs(credit.Quantity) % 10000);
            }
            // r keeps the reply from the last attempt that got past the ENQ. So an earlier NAK
            // still selects the refusal message if later attempts fail at the ENQ.
            byte r = 0;
            for (int i=0; i<maxRetries; i++)
            {
                if (SendFrame(command))
                {
                    string answer;
                    r = GetFrame(out answer);
                    if (r == 0x06)
                    {
                        Trace.Trc("Haxbox: credit accepted.");
                        return;
                    }
                    // Only attempts whose ENQ was acknowledged pause before the next try.
                    Thread.Sleep(200);
                }
            }

            // Any other outcome, including a timeout, a bad check byte or a data frame instead of
            // ACK, is reported as no answer.
            if (r == 0x15)
                credit.ErrorMessage = Translation.Trl.T("The drink dispenser does not accept the credit\nfor article {0}, quantity {1}", credit.DrinkDispenserArticleCode, credit.Quantity);
            else
                credit.ErrorMessage = Translation.Trl.T("The drink dispenser is not answering");
        }
        /// <summary>
        /// Builds 12 digits and then appends the check digit: the till ID modulo 10000 as four
        /// digits, a random 0 to 98 as two, and the current time as hhmmss, where hh is the 12-hour
        /// clock. Example: till 12345 at 14:30:05 with random 7 gives "234507023005" plus its check
        /// digit.
        /// </summary>
        internal string GetBarcode(int tillID)
        {
            Random rnd = new Random();
            string Barcode = string.Format("{0:0000}{1:00}{2:hhmmss}", tillID % 10000, rnd.Next(99), DateTime.Now);
            Barcode = Barcode + GetEAN13Checkdigit(Barcode);
            return Barcode;
        }
        /// <summary>
        /// Over the first 12 characters, weights the digits at indexes 1, 3, …, 11 by 3 and the
        /// others by 1, then returns the digit that brings the sum to a multiple of 10. Example:
        /// "123456789012" gives 66 + 26 = 92, and (1000 - 92) % 10 = 8.
        /// </summary>
        string GetEAN13Checkdigit(string barcode)
        {
            int lSum = 0;
            for (int i = 1; i < 12; i = i + 2) // 2nd 4th 6th ..
            {
                lSum = lSum + Convert.ToInt32(barcode.Substring(i, 1)) * 3;
            }
            for (int i = 0; i < 12; i = i + 2) // 1st 3rd 5th ..
            {
                lSum = lSum + Convert.ToInt32(barcode.Substring(i, 1));
            }
            // Subtracting from 1000 keeps the value positive, since the weighted sum of 12 digits
            // is at most 216.
            lSum = (1000 - lSum) % 10;
            return lSum.ToString();
        }

    }
}
