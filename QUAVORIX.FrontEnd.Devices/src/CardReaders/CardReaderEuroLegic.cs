using System;
using System.Globalization;
using System.Text;
using System.Threading;

using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    // This class implements the EuroLegic card reader.
    // It requires the plug-in EuroLegic Central Database EL-CDB connected to the EuroLegic Stand Alone Read / Write head EL-LB.
    // This cr is also able to write the card and to change a possible prepayment credit (Cartellino in Function Prepayment Card)

    // This is structure of the command/answer frame:
    //
    // Two parts that make up the overall frame:
    //          1) Header: Consists of 3 bytes of data. The 3 bytes include; LRC, Data Length, and Command
    //          2) Body  : Contains further information pertaining to the actual message which is being sent.
    //
    // The overall structure of the frame is illustred below.
    //
    //   Field    |--- Header ---|-----------------  Body  -----------------|
    //   Part     |  LRC | dl | c |         db1         |     ......        |
    //   Sub Part | 0    | db |   |   d1      d2     dn|                   |
    //   Bytes    | 1 | 2| 3 | 4 | 5-dl+4  5-dl+5  5-dl+6   5-dl+7-dl+4     |
    //
    //

    public class CardReaderEuroLegic : ICardReader
    {
        // Protocol commands
        private const byte LT_ACK = 0xCE;
        private const byte LT_NAK = 0xCF;
        private const byte LT_START = 0xC0;
        private const byte LT_POLLING = 0xC1;
        private const byte LT_READ = 0xC2;
        private const byte LT_WRITE = 0xC3;
        private const byte LT_CARD = 0xC8;
        private const byte LT_SALDO = 0xC9;
        private const byte LT_NEWSALDO = 0xCA;

        // Port for communication with EuroLegic CR
        private SerialPort port;

        // Timer for polling the device
        PollTimer timer;

        // This enum describe the status of the long activity controlled by the timer
        private enum ReaderState
        {
            Start,
            PollingStart,
            PollingRead,
            Read,
            Write
        }

        // This reader allows reading and possibily to write a prepayment card
        // It is also able to inform software if prepayment card allow product on pricelevel
        // On some applications a field is used to determine the pricelevel
        // priceLevelKind contains the name of the card field used as pricelevel
        private string priceLevelKind;

        // This value contaiins the Card id if a card is presented on the sensors. If no card is present
        // value contains EmptyCard
        private const uint NoCard = 0xFFFFFFFF;
        private uint lastCardNumber;

        // When set, card id and balance are not passed to the software
        private bool readOnly;

        // Device channel identification
        private int index;

        // Device state
        private ReaderState state;

        public int Index
        {
            set { index = value; }
            get { return index; }
        }

        public event CardReaderEvent CardEvent;

        // ***** Constructors

        // Constructor 
        public CardReaderEuroLegic(IniValue param)
        {
            //Read and Open Serial Port COMx
            port = new SerialPort(param.ValueOf("Port"), "Card reader EuroLegic", SerialPort.Handshaking.None);

            // Value 0 of pricelevelField represent pricelevel, 1 category number. To this point this
            // device is able to communicate with other devices as Crane calculator that use this field
            // to send the information. This specification could have two statuses. The first with three
            // parameters without strings, the second with strings reading or not reading
            switch (param.Count)
            {
                case 0:
                    readOnly = false;
                    priceLevelKind= "PL";
                    break;
                case 1:
                    // With one parameter, its text decides whether it is the ReadOnly flag or the
                    // price level field name.
                    if (param.ToString().IndexOf("READONLY") != -1)
                    {
                        readOnly = param.ValueOf("ReadOnly").Equals("yes");
                        priceLevelKind = "PL";
                    }
                    else
                    {
                        readOnly = false;
                        priceLevelKind = param.ValueOf("PricelevelField");
                    }
                    break;
                case 2:
                    readOnly = param.ValueOf("ReadOnly").Equals("yes");
                    priceLevelKind = param.ValueOf("PricelevelField");
                    break;
            }

            lastCardNumber = NoCard;

            // Create polling timer
            timer = new PollTimer(new TimerCallback(PollReader), this, port.DeviceName, 1000, 300);

            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        // Class destructor
        ~CardReaderEuroLegic()
        {
            Close();
        }

        // Dispose resources
        public void Close()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            if (port != null)
            {
                port.Close();
                port = null;
            }
        }

        // Enable reading from card reader
        public void Enable()
        {
            if (timer != null)
            {
                timer.Start();
            }
        }

        // Stop reading from card reader
        public void Disable()
        {
            if (timer != null)
            {
                timer.Stop();
            }
        }

        // Receiver of the first six char frame for the answer. If Frame start is detected then
        // receives the six chars else receive characters untile end of data ore full string
        public bool Read6(out string stringRead, int timeout)
        {
            stringRead = "";
            char input;
            byte counter = 0;

            while (port.Read(out input, timeout))
            {
                // The header is 6 hex characters, holding the LRC, the data length and the
                // command. It returns false once the sixth character arrives and true on a
                // timeout, with the string cleared.
                if (counter == 5)
                {
                    stringRead = stringRead + input.ToString();
                    return (false);
                }
                else
                {
                    stringRead = stringRead + input.ToString();
                    // Only the first character waits for the caller's timeout; after that each
                    // character may be at most 99 ms apart.
                    timeout = 99;

                }
                counter++;
            }

            stringRead = "";
            return (true);
        }

        // Receiver of the data part of the answer. Receives characters until
        // the expected data length is reached or a timeout occurs
        public bool ReadData(out string stringReadData, int timeout, byte lenght)
        {
            stringReadData = "";
            char input;
            byte counter = 1;

            while (port.Read(out input, timeout))
            {
                // Each data byte arrives as two hex characters, so a length of 3 means 6
                // characters. The counter starts at 1, so the sixth character ends the read.
                if (counter == (lenght * 2))
                {
                    stringReadData = stringReadData + input.ToString();
                    return (false);
                }
                else
                {
                    stringReadData = stringReadData + input.ToString();
                    timeout = 99;

                }
                counter++;
            }

            stringReadData = "";

            return (true);
        }

        // This class implements the EuroLegic protocol frame
        // Frame is composed by 3 sections:
        //   Section 1: Header frame without STX
        //   Section 2: LRC generated on all data bytes
        //   Section 3: Data bytes (optional)
        // ATTENZIONE: STX = 0x02 
        //                   and must be added only at sending time      
        private class Frame
        {
            public const byte STX = 0x02;
            public byte[] Data;
            public byte Command;
            public int DataLength
            {
                get { if (Data == null) return (0); else return (Data.Length); }
            }

            // Constructor when we have no data
            public Frame(byte cmd)
            {
                Command = cmd;
                Data = null;
            }

            // Constructor when we have data
            public Frame(byte cmd, int dataLenght)
            {
                Command = cmd;
                Data = new byte[dataLenght];
            }

            // Returns a value from the data sequence formed by more bytes (max 4 bytes)
            public uint GetUintFromByteSeq(int fromIndex, int byteCount)
            {
                // The bytes are taken big-endian. For example, the bytes 01 2C read with a count
                // of 2 give 300. A count above 4 drops the high bytes.
                uint res = 0;
                for (int i = 0; i < byteCount; ++i)
                {
                    res <<= 8;
                    res |= Data[fromIndex + i];
                }
                return (res);
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(" Cmd={0:X2}", Command);
                for (int i = 0; i < DataLength; ++i)
                {
                    sb.AppendFormat(" {0:X2}", Data[i]);
                }
                return (sb.ToString());
            }
        }

        // This method create the frame correctly encoded
        // according the frame structure and send it on the device
        private void SendFrame(Frame frame, bool fullTrace)
        {
            // Clear contents of the Rx buffer
            port.ClearBuffers();

            // Compute Data part
            int lrc = 0;
            StringBuilder sb = new StringBuilder();

            // The LRC is the XOR of the length, the command and every data byte. For example,
            // length 0 with command C1 gives C1.
            lrc ^= frame.DataLength;
            lrc ^= frame.Command;
            for (int i = 0; i < frame.DataLength; ++i)
            {
                lrc ^= frame.Data[i];
            }

            // On the wire, each byte is sent as two uppercase hex characters after a raw STX. For
            // example, a poll is STX followed by "C100C1".
            sb.AppendFormat("{0:X2}", lrc);
            sb.AppendFormat("{0:X2}", frame.DataLength);
            sb.AppendFormat("{0:X2}", frame.Command);
            for (int i = 0; i < frame.DataLength; ++i)
            {
                sb.AppendFormat("{0:X2}", frame.Data[i]);
            }

            // Send Data part with STX char (Generated by send functions)
            port.Send(Frame.STX);
            port.Send(sb.ToString());

            if (fullTrace && frame.Command == LT_POLLING)
            {
                Trace.TrcFull("EuroLegic<-{0}", frame);
            }
            else
            {
                Trace.Trc("EuroLegic<-{0}", frame);
            }
        }

        // Receiver of the next frame. If Frame start is detected then
        // receives complete frame up to the frame end and check the crc.
        // Once the frame is correctly received acknowledged is sent else NACK
        private bool GetFrame(out Frame frame, int timeout, bool fullTrace)
        {
            frame = null;
            byte input;

            if (port.WaitFor(out input, timeout, Frame.STX))
            {
                string response = "";

                // Read the header of the frame
                if (Read6(out response, 800))
                {
                    Trace.Trc("EuroLegic: Error while receiving frame body");

                    return (false);
                }

                // Verify and extracts the received frame, read datalength
                byte fLength;
                if (!byte.TryParse(response.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out fLength))
                {
                    Trace.Trc("EuroLegic: conversion error in frame header: '{0}'", response);
                    return (false);
                }

                // If there are more data request this data else
                if (fLength != 0)
                {
                    string responseData = "";

                    // Read the data part of the frame
                    if (ReadData(out responseData, 800, fLength))
                    {
                        Trace.Trc("EuroLegic: Error while receiving frame body");

                        return (false);
                    }

                    response = response + responseData;
                }

                try
                {
                    byte cLrc = 0;
                    byte fLrc = byte.Parse(response.Substring(0, 2), NumberStyles.HexNumber);
                    byte dataLength = byte.Parse(response.Substring(2, 2), NumberStyles.HexNumber);
                    cLrc = (byte)(cLrc ^ dataLength);
                    byte fCmd = byte.Parse(response.Substring(4, 2), NumberStyles.HexNumber);
                    cLrc = (byte)(cLrc ^ fCmd);
                    // A header length that disagrees with the number of characters received means
                    // the frame is rejected.
                    if (response.Length != 6 + (dataLength * 2))
                    {
                        Trace.Trc("EuroLegic: The frame lenghts of message '{0}' do not match", response);
                        return (false);
                    }
                    frame = new Frame(fCmd, dataLength);
                    for (int i = 0; i < dataLength; ++i)
                    {
                        frame.Data[i] = byte.Parse(response.Substring(6 + (i * 2), 2), NumberStyles.HexNumber);
                        cLrc = (byte)(cLrc ^ frame.Data[i]);
                    }
                    if (cLrc != fLrc)
                    {
                        Trace.Trc("EuroLegic->{0}, calcLrc={1:X2}, frameLrc={2:X2}", frame, cLrc, fLrc);

                        return (false);
                    }
                }
                catch (Exception ex)
                {
                    Trace.Trc("EuroLegic: conversion exception: {0} frame: '{1}'", ex.Message, response);
                    return (false);
                }

                // If received frame is an ACK we trace it only in full trace.
                if (fullTrace && frame.Command == LT_ACK)
                {
                    Trace.TrcFull("EuroLegic->{0}", frame);
                }
                else
                {
                    Trace.Trc("EuroLegic->{0}", frame);
                }

                return (true);
            }

            return (false);
        }

        // Send command and wait for a specific command that must be the answer
        private bool SendCommand(Frame command, out Frame answer, byte expectedAnswer)
        {
            // Send the request
            SendFrame(command, false);

            // Wait for the answer
            if (GetFrame(out answer, 2000, false))
            {
                if (answer.Command == expectedAnswer)
                {
                    return (true);
                }
                else
                {
                    Trace.Trc("EuroLegic: Expected answer='{0}', received answer '{1}'",
                        expectedAnswer, answer.Command);
                    return (false);
                }
            }
            // Timeout
            answer = null;
            return (false);
        }

        // This method implements the state machine
        // that controls the transmission of frames
        private bool StateMachine(out CardInfo info)
        {
            Frame command;
            Frame answer;

            info = null;
            switch (state)
            {
                // Modo di inizializzazione
                case ReaderState.Start:
                    {
                        command = new Frame(LT_START);
                        if (SendCommand(command, out answer, LT_ACK))
                        {
                            lastCardNumber = NoCard;
                            Trace.Trc("Eurolegic: Initialization of EuroLegic");
                            state = ReaderState.PollingStart;
                        }
                        else
                        {
                            Trace.Trc("Eurolegic: No initialization do it again");
                            state = ReaderState.Start;
                        }
                        break;
                    }
                // Modo di polling
                case ReaderState.PollingStart:
                case ReaderState.PollingRead:
                    {
                        command = new Frame(LT_POLLING);
                        SendFrame(command, true);
                        // The device answers to polling command by 
                        if (GetFrame(out answer, 2000, true))
                        {
                            // device EuroLrgic answers when a card is present with its CardIDtail
                            if (answer.Command == LT_CARD)
                            {
                                // Bytes 9 to 11 of the card frame make up the card id, so a card
                                // frame needs at least 12 data bytes or GetUintFromByteSeq throws.
                                uint cardNumber = answer.GetUintFromByteSeq(9, 3);
                                // The same card left on the reader is reported only once; this
                                // branch does nothing until the card changes or is removed.
                                if (cardNumber != lastCardNumber)
                                {
                                    Trace.Trc("EuroLegic: New card is present: {0}", cardNumber);
                                    uint saldo = answer.GetUintFromByteSeq(0, 2);
                                    uint pl = answer.GetUintFromByteSeq(2, 1);
                                    uint cat = answer.GetUintFromByteSeq(3, 1);
                                    uint ct = answer.GetUintFromByteSeq(4, 2);
                                    // The ct and sct fields overlap in byte 5, as the offsets
                                    // show.
                                    uint sct = answer.GetUintFromByteSeq(5, 2);
                                    uint intIdSettori = answer.GetUintFromByteSeq(6, 3);

                                    info = new CardInfo(Index, true);
                                    if (!readOnly)
                                    {
                                        info.CardID = cardNumber.ToString();
                                    }
                                    info.Tracks[0] =
                                      string.Format("EL.{0:000}.{1:000}.{2:0000000000}.{3:0000000000}.{4:000}",
                                                    ct, sct, intIdSettori, cardNumber, cat);
                                    switch (priceLevelKind)
                                    {
                                        case "PL":
                                            info.CardPricelevelCode = (int)pl;
                                            break;
                                        case "CAT":
                                            info.CardPricelevelCode = (int)cat;
                                            break;
                                        case "CT":
                                            info.CardPricelevelCode = (int)ct;
                                            break;
                                        case "SCT":
                                            info.CardPricelevelCode = (int)sct;
                                            break;
                                        default:
                                            info.CardPricelevelCode = (int)pl;
                                            break;
                                    }
                                    if (!readOnly)
                                    {
                                        // The balance is held on the card in hundredths. For
                                        // example, 1250 gives 12.50.
                                        info.CashBalance = saldo / 100m;
                                        info.MaxCashBalance = 650m;
                                    }

                                    command = new Frame(LT_READ);
                                    // A new card is reported only after the balance read is
                                    // acknowledged. Otherwise the reader restarts and the card is
                                    // seen as new again.
                                    if (SendCommand(command, out answer, LT_SALDO))
                                    {
                                        Trace.Trc("EuroLegic: Card read and saldo received");
                                        state = ReaderState.PollingRead;
                                        lastCardNumber = cardNumber;
                                        return (true);
                                    }

                                    Trace.Trc("EuroLegic: No card present: initialization again");
                                    state = ReaderState.Start;
                                }
                            }
                            else if (answer.Command == LT_ACK)
                            {
                                if (state == ReaderState.PollingStart)
                                {
                                    Trace.Trc("EuroLegic: Just doing polling");
                                    state = ReaderState.PollingStart;
                                }
                                else
                                {
                                    Trace.Trc("EuroLegic: No answer from reader; initialization again");
                                    state = ReaderState.Start;
                                }

                                // Nessuna carta è presente ma l'ultima memorizzata era presente
                                if (lastCardNumber != NoCard)
                                {
                                    lastCardNumber = NoCard;
                                    // Chiama l'evento con richiesta di cancellazione tessera
                                    info = null;
                                    Trace.Trc("EuroLegic: Card removed");
                                    return (true);
                                }
                            }
                            else
                            {
                                state = ReaderState.Start;
                            }
                        }
                        else
                        {
                            Trace.Trc("EuroLegic: No answer from reader; initialization again");
                            state = ReaderState.Start;
                        }
                        break;
                    }
                // Modo lecura carte già riconosciuta (Leggi saldo)
                case ReaderState.Read:
                    {
                        command = new Frame(LT_READ);
                        if (SendCommand(command, out answer, LT_SALDO))
                        {
                            Trace.Trc("EuroLegic: Card read and saldo received");
                            state = ReaderState.PollingRead;
                        }
                        else
                        {
                            Trace.Trc("EuroLegic: No card present: initialization again");
                            state = ReaderState.Start;
                        }
                        break;
                    }
            }

            return (false);
        }

        private void PollReader(object state)
        {
            CardInfo info;

            // Controlla se viene inserito un cartellino.
            // Nota: questo lettore può riconoscere la presenza di un cartellino a distanza, 
            // vuol dire che al primo colpo non esegue la lettura, percè ci sono 
            // alcuni campioni che bisogna togliere 
            if (StateMachine(out info))
            {
                // info is null for a removal. This throws if no handler has subscribed to
                // CardEvent.
                CardEvent(info);
            }
        }

        // This device don't use eject function. Invoking eject
        // returns true when no card is present
        public bool Eject()
        {
            return (lastCardNumber == NoCard);
        }

        // Write data on magnetic card
        public void CardWrite(CardInfo info)
        {
            // No card present?
            if (lastCardNumber == NoCard)
            {
                info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                return;
            }

            // Card identifier is different?
            if (lastCardNumber.ToString() != info.CardID)
            {
                info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                return;
            }

            // Stop polling
            bool wasActive = timer.Active;
            if (!timer.Stop())
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return;
            }

            try
            {
                // Check for state
                if (state != ReaderState.PollingRead)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    return;
                }

                // The new balance is sent in hundredths as two bytes, high byte first. For
                // example, 12.50 gives 1250, sent as 04 E2. Values above 655.35 lose their high
                // bits in the two bytes.
                uint saldo = Convert.ToUInt32(info.NewCashBalance * 100);
                Trace.Trc("EuroLegic: present and ready to write new saldo: {0}", saldo);

                // Send increase/decrease saldo
                Frame answer;
                Frame write = new Frame(LT_WRITE, 2);

                write.Data[0] = (byte)(saldo >> 8);
                write.Data[1] = (byte)(saldo & 0xFF);

                if (SendCommand(write, out answer, LT_NEWSALDO))
                {
                    info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                    Trace.Trc("EuroLegic: New Balance written on the card: {0}", saldo);
                    // After a write, the next poll runs in the Read state and reads the balance
                    // again before polling resumes.
                    state = ReaderState.Read;
                }
                else
                {
                    state = ReaderState.Start;
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                }
            }
            finally
            {
                if (wasActive) timer.Start();
            }
        }
    }
}
