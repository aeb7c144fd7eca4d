/*
 * Drives an Addimat drink dispenser over a serial port. The constructor reads the port, dispenser
 * codes, virtual table block, bill number rule and operator code length from the settings, and a
 * PollTimer calls PollDevice once Enable starts it. Each poll sends "K" through SendFrame, reads
 * the reply with GetFrame and turns a complete frame into a DrinkDispenserDebit raised through
 * DebitEvent. Runs of failed handshakes raise an Offline debit instead, using a failure counter
 * and threshold that persist across polls. SendCredit uses the same framed exchange to send a
 * credit and records a refusal or silence in the credit's ErrorMessage.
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
    public class DrinkDispenserAddimat : IDrinkDispenser
    {
        private SerialPort port;
        private readonly PollTimer timer;
        /// <summary>
        /// Start of a block of 100 tables (for example 900 covers 900 to 999) whose table codes are
        /// reported as table 0.
        /// </summary>
        private readonly int virtualTable;
        /// <summary>
        /// Multiplier that turns the operator code into a bill number; 0 means BillNum is left
        /// unset.
        /// </summary>
        private readonly int operatorBillNumFactor;
        private const int commTimeout = 1000;
        private const int maxRetries = 3;
        /// <summary>
        /// Failed polls tolerated before an Offline debit is raised; PollDevice sets it to 10 after
        /// each answered poll and doubles it after each Offline report.
        /// </summary>
        private int warningThreshold = 20;
        /// <summary>
        /// Consecutive polls whose handshake failed; reset by an answered poll and whenever an
        /// Offline debit is raised.
        /// </summary>
        private int errorCounter;
        /// <summary>
        /// Number of leading reply characters that hold the operator code; the constructor keeps it
        /// at 1 or more.
        /// </summary>
        private int _operatorCodeLength;
        private readonly int[] codes;  // list of dispensers targeted by this object instance

        public event DrinkDispenserDebitEvent DebitEvent;

        public DrinkDispenserAddimat(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Drink dispenser Addimat");
            string codeString = param.ValueOf("Code", "");
            // Split always returns at least one element, so an empty Code is caught by its own
            // check.
            string[] numString = codeString.Split(',');
            codes = new int[numString.Length];
            if (codes.Length == 0 || codeString.Trim().Length == 0)
            {
                throw new ApplicationException(T("The Drink dispenser code is not defined"));
            }
            // Upper-casing makes the match case-insensitive, so "operator*10" also selects factor
            // 10; any other value, including empty, leaves bill numbers unset.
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
            for (int i = 0; i < numString.Length; i++)
            {
                // Convert.ToInt32 throws a FormatException for an empty or non-numeric entry, so a
                // list such as "1,,2" stops construction.
                codes[i] = Convert.ToInt32(numString[i].Trim());
            }
            virtualTable = Convert.ToInt32(param.ValueOf("VirtualTable", "900"));
            // Integer division rounds down to the block start: 957 / 100 * 100 gives 900, so
            // tables 900 to 999 are virtual.
            virtualTable = virtualTable / 100 * 100;
            _operatorCodeLength = Convert.ToInt32(param.ValueOf("OperatorCodeLength", "3"));
            if (_operatorCodeLength <= 0)
            {
                Log("Drink dispenser Addimat: wrong value for operator code length. Must be 1 or greater. Was {0}, using default 3.", _operatorCodeLength);
                _operatorCodeLength = 3;
            }
            // The timer invokes PollDevice; it is created here but only Enable starts it.
            timer = new PollTimer(PollDevice, this, port.DeviceName, commTimeout, 200);
            Log("{0}, code {1} created on {2}. Virtual table from {3} to {4}. Operator code length {5}.", port.DeviceName, codeString, port.PortParameters, virtualTable, virtualTable+99, _operatorCodeLength);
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
            TrcFull("Addimat<-ENQ");
            // Without an ACK within commTimeout no frame is sent, and the caller treats the
            // dispenser as not answering.
            if (!port.WaitFor(out _, commTimeout, Ascii.ACK))
                return false;
            TrcFull("Addimat->ACK");
            // The poll command goes out on every poll, so it is traced only at full detail.
            if (command == "K")
                TrcFull("Addimat<-K");
            else
                Trc("Addimat<-{0}", command);
            // The check byte starts at ETX and XORs every command character, the same rule
            // GetFrame applies to replies; for "K" (0x4B) it is 0x03 ^ 0x4B = 0x48.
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
                            // result 0 and leaves ch short of ETX, so the check byte is not read.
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
                            // The byte after ETX is the sender's check byte, compared with ETX
                            // XORed with every payload character; a mismatch makes the result 0
                            // although answer keeps the text.
                            port.Read(out byte ServerLrc, 500);
                            byte lrc = Ascii.ETX;
                            for (int i = 0; i < answer.Length; i++)
                                lrc ^= (byte)answer[i];
                            if (lrc == ServerLrc)
                                Trc("Addimat->{0}", answer);
                            else
                            {
                                Trc("Addimat->{0}, lrc error: frame={1}, calculated={2}", answer, ServerLrc, lrc);
                                c = 0;
                            }
                        }
                        break;
                    case Ascii.ACK:
                        TrcFull("Addimat->ACK");
                        break;
                    case Ascii.NAK:
                        Trc("Addimat->NAK");
                        break;
                    default:
                        break;
                }
            }
            else
                c = 0;
            return c;
        }

        private void SendAck()
        {
            Trc("Addimat<-ACK");
            port.Send(Ascii.ACK);
        }

        private void PollDevice(object state)
        {
            // GetDebit is true whenever the handshake was acknowledged, even if no debit came
            // back, so only lost handshakes count as failures.
            if (GetDebit(out DrinkDispenserDebit item))
            {
                errorCounter = 0;
                warningThreshold = 10;
            }
            else
            {
                errorCounter++;
                // With the initial threshold 20 the first Offline debit follows 21 failed polls,
                // the next 41 more, then 81; after any answered poll the threshold is 10, so 11
                // failures trigger it.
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
            if (SendFrame("K"))
            {
                // xcom records only that the handshake succeeded; the frame outcome does not
                // change it.
                xcom = true;
                byte c = GetFrame(out string answer);
                switch (c)
                {
                    case Ascii.STX:
                        // A valid frame is parsed when it holds all fields; with length 3 the fields
                        // are operator 0-2, table 3-7, article 8-12 and quantity 13-17. A shorter
                        // frame is acknowledged without a debit.
                        if (answer.Length < _operatorCodeLength + 15)
                        {
                            SendAck();
                            break;
                        }
                        // Example with length 3: "012009010000700002" gives operator 12, table
                        // 901, article 7 and quantity 2.
                        debit = new DrinkDispenserDebit
                        {
                            OperatorCode = Convert.ToInt32(answer.Substring(0, _operatorCodeLength)),
                            TableCode = Convert.ToInt32(answer.Substring(_operatorCodeLength, 5)),
                            DrinkDispenserArticleCode = Convert.ToInt32(answer.Substring(_operatorCodeLength + 5, 5)),
                            Quantity = Convert.ToInt32(answer.Substring(_operatorCodeLength + 10, 5))
                        };
                        // With OPERATOR*10, operator 12 gets bill number 120.
                        if (operatorBillNumFactor > 0)
                            debit.BillNum = debit.OperatorCode * operatorBillNumFactor;
                        // With VirtualTable 900, the table 901 from the example lies in 900 to 999
                        // and is reported as 0.
                        if (debit.TableCode >= virtualTable && debit.TableCode <= virtualTable + 99)
                            debit.TableCode = 0;    //Virtual table
                        // The ACK confirms the debit only after every field has parsed; a
                        // non-numeric field throws before it is sent.
                        SendAck();
                        break;
                    // ACK, NAK and 0 replies give no debit and are not acknowledged.
                    default:
                        break;
                }
            }
            return xcom;
        }

        public void SendCredit(DrinkDispenserCredit credit)
        {
            // A negative quantity is not sent and leaves ErrorMessage unchanged, since the command
            // carries only a "+" sign.
            if(credit.Quantity < 0)
                return;
            // Operator 1234, article 7 and quantity 2 give "/23400007+00002"; the modulo keeps the
            // last three operator digits.
            string command = String.Format("/{0:000}{1:00000}+{2:00000}", credit.OperatorCode % 1000, credit.DrinkDispenserArticleCode, credit.Quantity);
            byte c=0;
            for (int retries = 0; retries < maxRetries; retries++)
            {
                // A lost handshake uses up a try without the 200 ms pause.
                if (SendFrame(command))
                {
                    c = GetFrame(out string answer);
                    if (c == Ascii.ACK)
                    {
                        Trc("Addimat: credit accepted.");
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
