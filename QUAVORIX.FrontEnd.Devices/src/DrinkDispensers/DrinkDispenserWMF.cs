/*
 * Drives a WMF drink dispenser over a serial port with single-character commands rather than
 * framed messages. Once Enable starts the PollTimer, each PollDevice call runs GetDebit, which
 * sends "E", reads a fixed-length numeric reply through ReadNChars, confirms a non-zero reply by
 * asking again and comparing, checks the optional check digit and answers "R" after building a
 * DrinkDispenserDebit. PollDevice raises that debit, or an Offline debit after a run of failed
 * polls, through DebitEvent, with the failure counter and threshold persisting across polls.
 * SendCredit sends a credit by operator or by product and maps the dispenser's one-character reply
 * to the credit's ErrorMessage.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using static QUAVORIX.Core.Debug.Trace;
using static QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.Devices.DrinkDispensers
{
    public class DrinkDispenserWMF : IDrinkDispenser
    {

        public event DrinkDispenserDebitEvent DebitEvent;

        private SerialPort port;
        /// <summary>
        /// Number of digits of the operator code at the start of a reply; default 2.
        /// </summary>
        private readonly int operatorCodeLen;
        /// <summary>
        /// 1 when a trailing check digit is used, else 0, so it can be added to lengths and
        /// subtracted from them directly.
        /// </summary>
        private readonly int useLrc;
        /// <summary>
        /// Multiplier that turns the operator code into a bill number; 0 leaves BillNum unset.
        /// </summary>
        private readonly int operatorBillNumFactor;
        private readonly PollTimer timer;
        private const int commTimeout = 1000;
        private const int maxRetries = 3;
        /// <summary>
        /// Failed polls tolerated before an Offline debit; set to 10 after an answered poll and
        /// doubled after each Offline report.
        /// </summary>
        private int warningThreshold = 20;
        /// <summary>
        /// Consecutive failed polls; reset by an answered poll and whenever an Offline debit is
        /// raised.
        /// </summary>
        private int errorCounter;
        /// <summary>
        /// When non-zero, a debit on table 0 is moved to this value plus the operator code.
        /// </summary>
        private readonly int virtualTable;
        /// <summary>
        /// True sends credits by operator with Q or q, false by product with K or S.
        /// </summary>
        private readonly bool sendOperatorCredit;
        private readonly int[] codes;  // list of dispensers targeted by this object instance


        public DrinkDispenserWMF(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Drink dispenser WMF");
            operatorCodeLen = Convert.ToInt32(param.ValueOf("OperatorCodeLen", "2"));
            // Only "YES", in any letter case, turns the check digit on.
            useLrc = (param.ValueOf("CheckDigit", "No").ToUpper() == "YES") ? 1 : 0;
            virtualTable = Convert.ToInt32(param.ValueOf("VirtualTable", "0"));
            string tableBillNumParam = param.ValueOf("TableBillNum", "").ToUpper();

            switch (tableBillNumParam)
            {
                case "OPERATOR":
                    operatorBillNumFactor = 1;
                    break;
                case "OPERATOR*10":
                    operatorBillNumFactor = 10;
                    break;
                default:
                    operatorBillNumFactor = 0;
                    break;
            }
            sendOperatorCredit = param.ValueOf("OperatorCredit", "NO").ToUpper() == "YES";
            string codeString = param.ValueOf("Code", "");
            // Split always returns at least one element, so an empty Code is caught by its own
            // check.
            string[] numString = codeString.Split(',');
            codes = new int[numString.Length];
            if (codes.Length == 0 || codeString.Trim().Length == 0)
            {
                throw new ApplicationException(T("The Drink dispenser code is not defined"));
            }
            for (int i = 0; i < numString.Length; i++)
            {
                // Convert.ToInt32 throws a FormatException for an empty or non-numeric entry, so a
                // list such as "1,,2" stops construction.
                codes[i] = Convert.ToInt32(numString[i].Trim());
            }
            // The timer invokes PollDevice; only Enable starts it.
            timer = new PollTimer(PollDevice, this, port.DeviceName, commTimeout, 200);
            Log("{0}, code {1} created on {2}", port.DeviceName, codeString, port.PortParameters);
        }

        public int[] Codes
        {
            get
            {
                return codes;
            }
        }

        public void Close()
        {
            // Polling is stopped first, then the port is closed and the field cleared, so a second
            // Close skips the port.
            Disable();
            if (port != null)
                port.Close();
            port = null;
        }

        public void Enable()
        {
            if (timer != null)
                timer.Start();
        }

        public bool Disable()
        {
            // Returns false when there is no timer or when the timer's Stop reports false.
            return (timer != null) && timer.Stop();
        }

        private void PollDevice(object state)
        {
            // GetDebit is true for any numeric reply of full length, even without a debit; short,
            // missing or non-numeric replies count as failures.
            if (GetDebit(out DrinkDispenserDebit debit))
            {
                errorCounter = 0;
                warningThreshold = 10;
            }
            else
            {
                errorCounter++;
                // With the initial threshold 20 the first Offline debit follows 21 failed polls,
                // then 41, then 81; after any answered poll the threshold is 10, so 11 failures
                // trigger it.
                if (errorCounter > warningThreshold)
                {
                    errorCounter = 0;
                    warningThreshold = warningThreshold * 2;
                    debit = new DrinkDispenserDebit();
                    debit.Offline = true;
                }
            }
            // A null debit means an answered poll with nothing to report, and no event is raised.
            if (debit != null)
            {
                debit.DrinkDispenserCodes = Codes;
                DebitEvent(debit);
            }
        }

        private bool GetDebit(out DrinkDispenserDebit debit)
        {
            debit = null;
            bool vend = false;
            // Stale bytes are discarded so leftovers are not read as part of this reply.
            port.ClearBuffers();
            // The reply holds the operator digits, 4 article digits and 3 table digits, plus an
            // optional check digit; the default operator length 2 gives 9 characters, or 10 with
            // the check digit.
            int readLen = 7 + this.operatorCodeLen + this.useLrc;
            TrcFull("WMF<-E");
            port.Send("E");
            string answer = ReadNChars(readLen);
            // A short or missing reply leaves vend false.
            if (answer.Length == readLen)
            {
                vend = true;
                // Int64 holds replies of ten or more digits, which can exceed the Int32 range.
                long msgLen;
                // A non-numeric reply counts as no contact. With a check digit only the characters
                // before it must parse as a number.
                if (!Int64.TryParse(answer.Substring(0, answer.Length - this.useLrc), out msgLen))
                    return false;
                // An all-zero reply means nothing to report; it is answered with "R" and traced
                // only at full detail.
                if (msgLen != 0)
                {
                    // The first "E" was traced only at full detail, so it is traced again once a
                    // vend is reported.
                    Trc("WMF<-E");
                    Trc("WMF->{0}", answer);
                    port.Send("E");
                    Trc("WMF<-E");
                    string answer2 = ReadNChars(readLen);
                    Trc("WMF->{0}", answer2);
                    // The second reading must match the first exactly; otherwise no debit is built
                    // and no "R" is sent.
                    if (answer2 == answer)
                    {
                        bool lrcOk = true;
                        if (this.useLrc == 1)
                        {
                            // The check digit is the XOR of all preceding characters, starting
                            // from 0, compared with the last character.
                            int lrc = 0;
                            for (int i = 0; i < answer.Length - 1; i++)
                                lrc ^= answer[i];
                            if (lrc != answer[answer.Length - 1])
                            {
                                lrcOk = false;
                                Trc("WMF: LRC is not correct.");
                            }
                        }
                        if (lrcOk)
                        {
                            // Example with operator length 2: "050123045" gives operator 5,
                            // article 123 and table 45; each reply is one unit, so Quantity is 1.
                            debit = new DrinkDispenserDebit();
                            debit.OperatorCode = Convert.ToInt32(answer.Substring(0, this.operatorCodeLen));
                            debit.DrinkDispenserArticleCode = Convert.ToInt32(answer.Substring(this.operatorCodeLen, 4));
                            debit.TableCode = Convert.ToInt32(answer.Substring(this.operatorCodeLen + 4, 3));
                            if (operatorBillNumFactor > 0)
                                debit.BillNum = debit.OperatorCode * operatorBillNumFactor;
                            debit.Quantity = 1;
                            // Example: VirtualTable 500 and operator 5 on table 0 give table 505;
                            // a non-zero table is kept.
                            if (virtualTable != 0 && debit.TableCode == 0) //Virtual table
                                debit.TableCode += virtualTable + debit.OperatorCode;
                            Trc("WMF<-R");
                            // "R" confirms the vend only after every field has parsed; a
                            // non-numeric field throws before it is sent.
                            port.Send("R");
                        }
                    }
                }
                else
                {
                    TrcFull("WMF<-R");
                    port.Send("R");
                }
            }
            return vend;
        }

        /// <summary>
        /// Waits up to commTimeout for the first character and at most 100 ms for each later one,
        /// stopping at numberOfChars or at the first gap, so the result may be shorter or empty; a
        /// wrong length is traced.
        /// </summary>
        private string ReadNChars(int numberOfChars)
        {
            string answer = "";
            if (port.Read(out char c, commTimeout))
            {
                answer += c;
                while (answer.Length < numberOfChars)
                {
                    if (!port.Read(out c, 100))
                        break;
                    answer += c;
                }
            }
            if (answer.Length != numberOfChars)
                Trc("WMF: string '{0}' received, expected {1} chars", answer, numberOfChars);
            return answer;
        }

        /// <summary>
        /// Sends a credit to the dispenser, by operator (Q for positive, q for negative quantities)
        /// or by product (K for positive, S for negative quantities), with an optional check digit.
        /// </summary>
        /// <param name="credit"></param>
        public void SendCredit(DrinkDispenserCredit credit)
        {
            // Stale bytes are discarded so an old reply is not taken for the answer to this
            // credit.
            port.ClearBuffers();
            string command;
            if (sendOperatorCredit) // Qaaaabbbcccc quantity operator product
            {
                // An operator outside 1 to 127 is refused with a message, and nothing is sent.
                if (credit.OperatorCode < 1 || credit.OperatorCode > 127) // 127 is the maximum for Dispensing by operator (Q+)                
                {
                    credit.ErrorMessage = T("The drink dispenser does not accept the operator code {0}", credit.OperatorCode);
                    return;
                }
                if (credit.Quantity < 0)
                {
                    // Example: quantity -2, operator 5 and article 123 give "q00020050123"; a
                    // negative quantity is sent as its magnitude with the lower-case command.
                    command = string.Format("q{0:0000}{1:000}{2:0000}", -credit.Quantity, credit.OperatorCode, credit.DrinkDispenserArticleCode);
                }
                else
                {
                    command = string.Format("Q{0:0000}{1:000}{2:0000}", credit.Quantity, credit.OperatorCode, credit.DrinkDispenserArticleCode);
                }
            }
            else // Kaaaabbbb quantity product or Sccccbbbb, where aaaa=1-9999
            {
                // Example: quantity 2 and article 123 give "K00020123", and quantity -2 gives
                // "S00020123".
                if (credit.Quantity < 0)
                {
                    command = string.Format("S{0:0000}{1:0000}", -credit.Quantity, credit.DrinkDispenserArticleCode);
                }
                else
                {
                    command = string.Format("K{0:0000}{1:0000}", credit.Quantity, credit.DrinkDispenserArticleCode);
                }
            }
            // Without a check digit nothing is appended to the command.
            int lrc = 0;
            // The check digit XORs every command character starting from 0 and is appended as one
            // more character.
            if (this.useLrc == 1)
            {
                foreach (char c in command)
                    lrc ^= c;
                command += ((char)lrc).ToString();
            }
            int retryCounter = 0;
            char answer;
            // Up to three sends: 'R' or 'f' ends the loop at once, while 'F' or silence repeats
            // the send, with a 200 ms pause only after silence.
            do
            {
                Trc("WMF<-{0}", command);
                port.Send(command);
                if (port.WaitFor(out answer, commTimeout, 'R', 'F', 'f'))
                    Trc("WMF->{0}", answer);
                else
                {
                    answer = '\0';
                    Thread.Sleep(200);
                }
                retryCounter++;
            } while (answer != 'R' && answer != 'f' && retryCounter < maxRetries);
            // 'R' clears any earlier error, 'F' and 'f' mean refused, and the '\0' left by a final
            // timeout means no answer.
            switch (answer)
            {
                case 'R':
                    credit.ErrorMessage = null;
                    break;
                case 'F':
                case 'f':
                    credit.ErrorMessage = T("The drink dispenser does not accept the credit\nfor article {0}, quantity {1}",
                        credit.DrinkDispenserArticleCode, credit.Quantity);
                    break;
                case '\0':
                    credit.ErrorMessage = T("The drink dispenser is not answering");
                    break;
                default:
                    credit.ErrorMessage = "";
                    break;
            }

        }
    }
}
