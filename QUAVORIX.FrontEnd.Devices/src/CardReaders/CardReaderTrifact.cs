/*
 * Drives a serial card reader that exchanges ASCII command frames. The constructor opens the port,
 * creates a poll timer and asks the reader for three info values that are only logged. While
 * enabled, the timer calls PollReader, which asks for the card number. On a change it reads the
 * id, the project number and, unless read-only, the balance, then raises CardEvent; when the card
 * goes away it raises CardEvent with null. CardWrite stops polling, checks the card again, sends
 * the balance difference as a load or charge command and then reads the balance back. Each
 * SendFrame must be followed by its own GetFrame with no other exchange in between, because
 * SendFrame clears the port buffers and GetFrame takes the next frame that arrives.
 */
using System;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class CardReaderTrifact : ICardReader
    {        
        private SerialPort port;
        private PollTimer timer;
        /// <summary>
        /// Card number seen by the last successful poll, or empty when no card is known;
        /// PollReader, Eject and CardWrite all treat the empty string as "no card".
        /// </summary>
        private string lastCardNumber = "";
        private int index;
        /// <summary>
        /// True when the ReadOnly setting is YES in any letter case; cards are then reported
        /// without balance or CardID, and CardWrite refuses to write.
        /// </summary>
        private readonly bool readOnly;

        public event CardReaderEvent CardEvent;

        public int Index
        {
          get { return index; }
          set { index = value; }
        }

        public CardReaderTrifact(Utilities.IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Card reader Trifact", SerialPort.Handshaking.None);
            timer = new PollTimer(new TimerCallback(PollReader), this, port.DeviceName, 1000, 100);
            readOnly = param.ValueOf("ReadOnly", "").ToUpper() == "YES";
            
            // Each info query waits 500 ms for its reply; a failed reply leaves the out strings
            // empty, so the log line shows blanks and construction still goes on.
            SendFrame("GetInfT", "");
            GetFrame(out string tmpC, out string deviceType, 500);

            SendFrame("GetInfH", "");
            GetFrame(out tmpC, out string deviceHVers, 500);

            SendFrame("GetInfF", "");
            GetFrame(out tmpC, out string deviceFVers, 500);

            Trace.Log("{0} created: Port {1}, Type {2}, Hardware {3}, Firmware {4}", port.DeviceName, port.PortParameters, deviceType, deviceHVers, deviceFVers);
        }

        /// <summary>
        /// Close nulls the timer and port after releasing them, so a second call from this
        /// finalizer does nothing.
        /// </summary>
        ~CardReaderTrifact()
        {
            Close();
        }

        public void Close()
        {
            if (timer != null) timer.Dispose();
            if (port != null) port.Close();
            timer = null;
            port = null;
        }

        public void Enable()
        {
            timer.Start();
        }

        public void Disable() 
        {
            timer.Stop();
        }

        /// <summary>
        /// Builds 0xFF, STX, 'A', a length byte, '0', the command padded to 7 characters, the data,
        /// two hex checksum characters and ETX. Every command sent here is 7 characters, which the
        /// fixed copy into bytes 5 to 11 relies on. For "GetCrdN" with no data the frame is 15
        /// bytes and the length byte is 10.
        /// </summary>
        private void SendFrame(string command, string data)
        {
            // Stale received bytes are dropped so that the GetFrame that follows reads the reply
            // to this frame.
            port.ClearBuffers();
            command = command.PadRight(7);
            int j, frameLenght = 5 + command.Length + data.Length + 3;
            var frame = new byte[frameLenght];
            frame[0] = 0xff;
            frame[1] = 0x02;
            frame[2] = (byte)'A';
            frame[3] = (byte)(frameLenght - 5);
            frame[4] = (byte)'0';
            for (int i = 0; i < 7; i++) frame[i + 5] = (byte)command[i];
            for (j = 0; j < data.Length; j++) frame[j + 12] = (byte)data[j];
            long lrc = 0;
            // The checksum sums every byte from 'A' up to the end of the data, length byte
            // included; 255 minus the sum, masked to 8 bits, equals 0xFF minus the sum's low byte,
            // and it is sent as two uppercase hex digits.
            for (j = 2; j < frameLenght - 3; j++) lrc += frame[j];
            lrc = ((255 - lrc) & 0xFF);
            string crc2 = lrc.ToString("X2");
            frame[frameLenght - 3] = (byte)crc2[0];
            frame[frameLenght - 2] = (byte)crc2[1];
            frame[frameLenght - 1] = 0x03;
            port.Send(frame);
            // GetCrdN is sent on every poll, so its trace goes to the full level to keep the
            // normal trace short.
            if (command == "GetCrdN") Trace.TrcFull("triCard<-{0},{1}", command, data); else Trace.Trc("triCard<-{0},{1}", command, data);
        }

        /// <summary>
        /// Waits for 0xFF or STX, then for STX when 0xFF came first. It reads the id and length
        /// bytes and then characters up to ETX, allowing 500 ms for each. The text must be one
        /// character, the 7-character command, the data and 2 checksum characters, so the length
        /// byte must equal data length plus 10; a ":Done" reply needs 15. On a length or checksum
        /// failure, command and data already hold the parsed text, but false is returned.
        /// </summary>
        private bool GetFrame(out string command, out string data, int timeout)
        {
            command = "";
            data = "";
            if (!port.WaitFor(out byte ch, timeout, 0xff, 0x02)) { Trace.Trc("triCard: SYN/STX timeout"); return false; }
            if (ch == 0xFF && !port.WaitFor(out ch, timeout, 0x02)) { Trace.Trc("triCard: STX timeout"); return false; }
            if (!port.Read(out byte id, 500)) { Trace.Trc("triCard: frame ID timeout"); return false; }
            if (!port.Read(out byte frameLen, 500)) { Trace.Trc("triCard: frame Len timeout"); return false; }
            string frame = "";
            char rch;
            do 
            {
                if (!port.Read(out rch, 500)) { Trace.Trc("triCard: frame data timeout"); return false; }
                if (rch != 3) frame += rch;
            } while (rch != 3);
            if (frame.Length < 10) 
            {
                Trace.Trc("triCard: Invalid frame {0}", frame);
                return false;
            }
            command = frame.Substring(1, 7).Trim();
            data = frame.Substring(8, frame.Length - 10);
            if (data.Length + 10 != frameLen) 
            {
                Trace.Trc("triCard: Frame lenght error {0},{1}", command, data);
                return false; 
            }
            int frameLrc = id;
            frameLrc += frameLen;
            // The checksum covers the id and length bytes and every text character except the last
            // two. The result is compared in uppercase hex with the frame's last two characters.
            for (int i = 0; i < frame.Length - 2; i++) frameLrc += (byte)frame[i];
            frameLrc = 0xff - (frameLrc & 0xFF);
            string crc = ((byte)frameLrc).ToString("X2");
            if (frame.EndsWith(crc)) 
            {
                // GetCrdN replies that report no card come on every poll while the reader is
                // empty, so they go to the full trace level.
                if (command == "GetCrdN" && !CardPresent(data)) Trace.TrcFull("triCard->{0},{1}", command, data); else Trace.Trc("triCard->{0},{1}", command, data);
                return true;
            }
            else
            {
                Trace.Trc("triCard: Lrc error, {0},{1}", command, data);
                return false;
            } 
        }

        /// <summary>
        /// Sends nothing to the reader: it reports true only while no card is known.
        /// </summary>
        public bool Eject()
        {
            return lastCardNumber == "";
        }

        private bool GetCardNumber(out string cardNumber)
        {
            SendFrame("GetCrdN", "");
            // The reply data is returned unchanged as the card number, and it only counts when no
            // no-card marker is found in it.
            return GetFrame(out _, out cardNumber, 500) && CardPresent(cardNumber);
        }

        /// <summary>
        /// The test is a substring check in any letter case, so any other text, an empty string
        /// included, counts as a card present.
        /// </summary>
        private bool CardPresent(string data)
        {
            data = data.ToUpper();
            if (data.IndexOf("NOCARD") >= 0) return false;
            if (data.IndexOf("NOTAVAIL") >= 0) return false;
            if (data.IndexOf("CARDERROR") >= 0) return false;
            return true;
        }

        private bool GetBalance(out int balance)
        {
            balance = 0;
            SendFrame("GetCrdB", "");
            // The first data character is skipped and the rest is parsed as an integer number of
            // hundredths; if the parse fails, balance is 0 and false is returned.
            return GetFrame(out _, out string data, 500) && int.TryParse(data.Substring(1), out balance);
        }

        public void CardWrite(SharedInterfaces.CardInfo info)
        {
            // Read-only mode returns before WriteContinueResult is set. From here on the default
            // is Abort, and only the steps that follow a sent write command change it to
            // MustContinue.
            if (readOnly) { info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.GenericWriteError; return; }
            info.WriteContinueResult = SharedInterfaces.CardInfo.WriteContinue.Abort;
            if (lastCardNumber == "") { info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.CardNotPresent; return; }
            if (lastCardNumber != info.CardID) { info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.CardIsDifferent; return; }
            // The state is taken before stopping, so the finally block restarts polling only if it
            // was running.
            bool wasActive = timer.Active;
            try
            {
                // Polling is stopped so its frames cannot interleave with the write exchange; it
                // is restarted in the finally block if it was running.
                if (!timer.Stop()) 
                {
                    info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.GenericWriteError;
                    return;
                }
                if (!GetCardNumber(out string newCard)) { info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.CardNotPresent; return; }
                if (newCard != info.CardID) { info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.CardIsDifferent; return; }
                // The new balance in hundredths, rounded to the nearest integer with ties to even.
                // With NewBalance 12.50 and a card balance of 1000, credit is 250 and the frame
                // sent is CshLodN with ":0000000250". With 5.00, credit is -500 and CshCrgN with
                // ":0000000500" is sent.
                var newBalance = Convert.ToInt32(info.NewBalance * 100);
                if (!GetBalance(out int prevBalance)) { info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.CardNotPresent; return; }
                var credit = newBalance - prevBalance;
                if (credit == 0) { info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.WriteOk; return; }
                if (credit > 0) 
                { 
                    SendFrame("CshLodN", ":" + credit.ToString("0000000000")); 
                }
                else 
                { 
                    credit = -credit;
                    SendFrame("CshCrgN", ":" + credit.ToString("0000000000")); 
                }
                // The reply may take up to 5000 ms and must be exactly ":Done". Once the write
                // command has gone out, any failure is marked MustContinue because the card may
                // already hold the new amount. If no reply comes at all, the result falls through
                // to GenericWriteError with Abort.
                if (GetFrame(out _, out string resp, 5000)) 
                {
                    if (resp == ":Done")
                    {
                        if (!GetBalance(out int balance)) 
                        { 
                            info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.CardNotPresent;
                            info.WriteContinueResult = SharedInterfaces.CardInfo.WriteContinue.MustContinue;
                            return; 
                        }
                        if (balance != newBalance) 
                        { 
                            info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.BalanceOverwritten;
                            info.WriteContinueResult = SharedInterfaces.CardInfo.WriteContinue.MustContinue;
                            return; 
                        }
                        info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.WriteOk;
                        return;
                    }
                    else
                    {
                        info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.GenericWriteError;
                        info.WriteErrorMessage = "triCard: Unable to write on card - " + resp;
                        info.WriteContinueResult = SharedInterfaces.CardInfo.WriteContinue.MustContinue;
                        return;
                    }
                }
                info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.GenericWriteError;
            }
            finally
            {
                if (wasActive) timer.Start();
            }
        }

        /// <summary>
        /// Runs on the timer callback. When any read for a new card fails, it returns before
        /// updating lastCardNumber, so the next poll reads that card again.
        /// </summary>
        void PollReader(object state)
        {
            if (GetCardNumber(out string cardNumber))
            {
                if (lastCardNumber != cardNumber)
                {
                    SendFrame("GetCrdI", "");
                    if (!GetFrame(out _, out string cardId, 500)) return;
                    SendFrame("GetPrjN", "");
                    if (!GetFrame(out _, out string projNumber, 500)) return;
                    var info = new SharedInterfaces.CardInfo(index, true);
                    if (!readOnly)
                    {
                        if (!GetBalance(out int balance)) return;
                        info.CashBalance = balance / 100.0m;
                        info.MaxCashBalance = 999999;
                        info.CardID = cardNumber;
                    }
                    lastCardNumber = cardNumber;
                    Trace.Log("triCard: Card read - num={0}, id={1}, prj={2}", cardNumber, cardId, projNumber);
                    // Each field is padded to 11 characters with '_' and is never cut, so card
                    // number "1234" becomes "1234_______".
                    info.Tracks[0] = cardNumber.PadRight(11, '_') + cardId.PadRight(11, '_') + projNumber.PadRight(11, '_');
                    CardEvent(info); 
                }
            }
            else
            {
                // Removal is reported once, because lastCardNumber is cleared here and later empty
                // polls find it already empty.
                if (lastCardNumber != "")
                {
                    Trace.Trc("triCard: card removed");
                    lastCardNumber = "";
                    CardEvent(null);
                }
            }
        }
    }
}
