/*
 * Drives a Harton drink dispenser over a serial port with an ENQ/ACK handshake and STX...ETX
 * frames closed by an XOR check byte. The settings supply the port, dispenser codes, a virtual
 * table offset, the bill number rule and an optional fixed operator for credits. Once Enable
 * starts the PollTimer, each PollDevice call sends "L" through SendFrame, reads the reply with
 * GetFrame and turns a 24-character frame into a DrinkDispenserDebit raised through DebitEvent.
 * Runs of failed handshakes raise Offline debits, using a failure counter and threshold that
 * persist across polls. SendCredit frames a signed credit and records a refusal or silence in the
 * credit's ErrorMessage.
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
    public class DrinkDispenserHarton : IDrinkDispenser
    {
        private SerialPort port;
        private readonly PollTimer timer;
        private const int commTimeout = 1000;
        private const int maxRetries = 3;
        /// <summary>
        /// Failed polls tolerated before an Offline debit; set to 10 after an answered poll and
        /// doubled after each Offline report.
        /// </summary>
        private int warningThreshold = 20;
        /// <summary>
        /// Consecutive polls whose handshake failed; reset by an answered poll and whenever an
        /// Offline debit is raised.
        /// </summary>
        private int errorCounter;
        /// <summary>
        /// Multiplier that turns the operator code into a bill number; 0 leaves BillNum unset.
        /// </summary>
        private readonly int operatorBillNumFactor;
        /// <summary>
        /// When non-zero, a debit on table 0 is moved to this value plus the operator code.
        /// </summary>
        private readonly int virtualTable;
        /// <summary>
        /// Operator written into every credit when 0 or greater; the default -1 means each credit's
        /// own operator is used.
        /// </summary>
        private readonly int creditOperatorCode;
        private readonly int[] codes;  // list of dispensers targeted by this object instance
        public event DrinkDispenserDebitEvent DebitEvent;

        public DrinkDispenserHarton(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Drink dispenser Harton");
            // The default 0 turns the virtual table mapping in GetDebit off.
            virtualTable = Convert.ToInt32(param.ValueOf("VirtualTable", "0"));
            // Upper-casing makes the match case-insensitive; any value other than the two options
            // leaves bill numbers unset.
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
            creditOperatorCode = Convert.ToInt32(param.ValueOf("CreditOperator", "-1"));
            string codeString = param.ValueOf("Code", "");
            // Split always returns at least one element, so an empty Code is caught by its own
            // check below.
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
            timer = new PollTimer(PollDevice, this, port.DeviceName, commTimeout, commTimeout);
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

        /// <summary>
        /// Send frame: Serial Ascii protocol with LRC (XOR) validation.
        /// </summary>
        /// <param name="command">Command</param>
        /// <returns>True: Frame sent.</returns>
        private bool SendFrame(string command)
        {
            // Stale bytes are discarded so a leftover character is not taken for the ACK to this
            // ENQ.
            port.ClearBuffers();
            port.Send(Ascii.ENQ);
            TrcFull("Harton<-ENQ");
            if (!port.WaitFor(out _, commTimeout, Ascii.ACK))
                return false;
            TrcFull("Harton->ACK");
            // The poll command goes out on every poll, so it is traced only at full detail.
            if (command == "L")
                TrcFull("Harton<-L");
            else
                Trc("Harton<-{0}", command);
            // The check byte starts at ETX and XORs every command character; for "L" (0x4C) it is
            // 0x03 ^ 0x4C = 0x4F.
            byte lrc = Ascii.ETX;
            for (int i = 0; i < command.Length; i++)
                lrc ^= (byte)command[i];
            port.Send(Ascii.STX);
            port.Send(command);
            port.Send(Ascii.ETX);
            port.Send(lrc);
            return true;
        }

        /// <summary>
        /// Get frame with timeout.
        /// </summary>
        /// <param name="answer">the frame string</param>
        /// <returns>Ascii.ACK -> ACK.
        /// Ascii.NAK -> NAK.
        /// Ascii.STX -> Frame with correct LRC.
        /// 0 -> Error.</returns>
        private byte GetFrame(out string answer)
        {
            answer = "";
            // Returns on the first of STX, ACK or NAK; on timeout the result is 0.
            if (port.WaitFor(out byte c, commTimeout, Ascii.STX, Ascii.ACK, Ascii.NAK))
            {
                switch (c)
                {
                    case Ascii.STX:
                        char ch;
                        do
                        {
                            // Each payload character must arrive within 500 ms; a gap makes the
                            // result 0 and skips the check byte.
                            if (port.Read(out ch, 500))
                            {
                                if (ch != Ascii.ETX)
                                    answer += ch;
                            }
                            else
                            {
                                c = 0;
                                break;
                            }
                        } while (ch != Ascii.ETX);
                        if (ch == Ascii.ETX)
                        {
                            // The sender's check byte is compared with ETX XORed with every
                            // payload character; a mismatch makes the result 0.
                            port.Read(out byte ServerLrc, 500);
                            byte lrc = Ascii.ETX;
                            for (int i = 0; i < answer.Length; i++)
                                lrc ^= (byte)answer[i];
                            if (lrc == ServerLrc)
                            {
                                // A frame with no payload is traced only at full detail, keeping
                                // it out of the normal trace.
                                if (answer.Length == 0)
                                    TrcFull("Harton->\"\"");
                                else
                                    Trc("Harton->{0}", answer);
                            }
                            else
                            {
                                Trc("Harton->{0}, lrc error: frame={1}, calculated={2}", answer, ServerLrc, lrc);
                                c = 0;
                            }
                        }
                        break;
                    case Ascii.ACK:
                        TrcFull("Harton->ACK");
                        break;
                    case Ascii.NAK:
                        Trc("Harton->NAK");
                        break;
                    default:
                        break;
                }
            }
            else
                c = 0;
            return c;
        }

        /// <summary>
        /// traceFull selects the full-detail trace level, used for ACKs that carry no debit.
        /// </summary>
        private void SendAck(bool traceFull)
        {
            if(traceFull)
                TrcFull("Harton<-ACK");
            else
                Trc("Harton<-ACK");
            port.Send(Ascii.ACK);
        }

        private void PollDevice(object state)
        {
            // GetDebit is true whenever the handshake was acknowledged, even without a debit, so
            // only lost handshakes count as failures.
            if (GetDebit(out DrinkDispenserDebit item))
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
                    item = new DrinkDispenserDebit();
                    item.Offline = true;
                }
            }
            // A null item means an answered poll without a debit, and no event is raised.
            if (item != null)
            {
                item.DrinkDispenserCodes = Codes;
                DebitEvent(item);
            }
        }

        private bool GetDebit(out DrinkDispenserDebit debit)
        {
            debit = null;
            bool xcom = false;
            if (SendFrame("L"))
            {
                // xcom records only that the handshake succeeded; the frame outcome does not
                // change it.
                xcom = true;
                byte c = GetFrame(out string answer);
                // Only a data frame is answered; ACK, NAK and 0 replies leave debit null and send
                // no ACK.
                switch (c)
                {
                    case Ascii.STX:
                        // Only a reply of exactly 24 characters is parsed: operator 0-2, table
                        // 3-7, article 8-12 and quantity 13-17, with the last six not read; any
                        // other length is acknowledged at full trace level without a debit.
                        if (answer.Length == 24)
                        {
                            debit = new DrinkDispenserDebit
                            {
                                OperatorCode = Convert.ToInt32(answer.Substring(0, 3)),
                                TableCode = Convert.ToInt32(answer.Substring(3, 5)),
                            };
                            // With OPERATOR*10, operator 12 gets bill number 120.
                            if (operatorBillNumFactor > 0)
                                debit.BillNum = debit.OperatorCode * operatorBillNumFactor;

                            debit.DrinkDispenserArticleCode = Convert.ToInt32(answer.Substring(8, 5));
                            debit.Quantity = Convert.ToInt32(answer.Substring(13, 5));
                            // Example: VirtualTable 900 and operator 12 on table 0 give table 912;
                            // a non-zero table is kept.
                            if (virtualTable != 0 && debit.TableCode == 0) //Virtual table
                                debit.TableCode += virtualTable + debit.OperatorCode;
                            // The ACK follows only when every field has parsed; a non-numeric
                            // field throws before it is sent.
                            SendAck(false);
                        }
                        else
                            SendAck(true);
                        break;
                }
            }
            return xcom;
        }

        public void SendCredit(DrinkDispenserCredit credit)
        {
            // A CreditOperator of 0 or more overrides the operator of every credit.
            int opcode = creditOperatorCode >= 0 ? creditOperatorCode : credit.OperatorCode;
            // Operator 5, article 120 and quantity -3 give "/00500120-0003": the sign is written
            // on its own and the quantity as its absolute value in four digits.
            string command = string.Format("/{0:000}{1:00000}{2}{3:0000}", opcode % 1000, credit.DrinkDispenserArticleCode,
            credit.Quantity < 0 ? "-" : "+", Math.Abs(credit.Quantity));
            byte c = 0;
            for (int retries = 0; retries < maxRetries; retries++)
            {
                // A lost handshake uses up a try without the 200 ms pause.
                if (SendFrame(command))
                {
                    c = GetFrame(out string answer);
                    if (c == Ascii.ACK)
                    {
                        Trc("Harton: credit accepted.");
                        return;
                    }
                    else
                        Thread.Sleep(200);
                }
            }
            // The reply to the last GetFrame decides the message: NAK means refused, anything else
            // means no answer.
            if (c == Ascii.NAK)
                credit.ErrorMessage = T("The drink dispenser does not accept the credit\nfor article {0}, quantity {1}",
                    credit.DrinkDispenserArticleCode, credit.Quantity);
            else
                credit.ErrorMessage = T("The drink dispenser is not answering");
        }
    }
}
