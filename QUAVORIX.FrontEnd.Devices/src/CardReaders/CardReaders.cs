/*
 * Drives two serial card readers behind ICardReader; each is polled by a PollTimer that calls its
 * private PollReader, which raises CardEvent with a CardInfo when a card is read.
 * CardReaderBenzing uses a character protocol of control-byte records: ReadRecord collects one
 * record, DecodeRecord classifies it and checks its XOR checksum, and ReadBpa and WriteBpa run the
 * poll and send exchanges built on those records. Card writes to the Benzing reader always fail.
 * CardReaderIntercard sends binary frames with a frame counter and CRC-16 through SendCommand,
 * logs in on the first poll and after any timeout, reads card number, price level and balance when
 * a card appears, and writes a new balance in CardWrite, with a lock so polling and writing never
 * interleave on the port.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
  /// <summary>
  /// Reads track data only: CardWrite always reports an error and Eject always reports success
  /// without touching the device.
  /// </summary>
  class CardReaderBenzing: ICardReader
  {
    /// <summary>
    /// Limit on unexpected replies in ReadBpa and WriteBpa before the exchange is ended with
    /// ErrTimeout.
    /// </summary>
    const int MAX_RETRIES = 3;
    /// <summary>
    /// Maximum number of records read while waiting for the end of a data exchange in ReadBpa.
    /// </summary>
    const int BETR_TO = 6;

    enum RecType
    {
      NODEF, EOT, ENQ, NAK, ACK0, ACK1, WACK, RVI, OKDAT, ERDAT
    }
    enum Response
    {
      ErrNoDef, Ack0, OkWithData, OkNoData, ErrCtrl, ErrTimeout, ErrDat
    }
    public event CardReaderEvent CardEvent;
    PollTimer timer;
    QUAVORIX.FrontEnd.IO.Ports.SerialPort port;
    /// <summary>
    /// Set once the "T0" write gets an OkNoData reply, and never cleared afterwards.
    /// </summary>
    bool initialized;

    public CardReaderBenzing(QUAVORIX.Utilities.IniValue param)
    {
      port = new QUAVORIX.FrontEnd.IO.Ports.SerialPort(param.ValueOf("Port"), "CardReader Benzing", SerialPort.Handshaking.None);
      port.TextEncoder = Encoding.ASCII;
      timer = new PollTimer(PollReader, null, port.DeviceName, 1000, 100);
    }

    /// <summary>
    /// Stops polling before closing the port so no tick uses a closed port; a second call does
    /// nothing because both fields are nulled.
    /// </summary>
    public void Close()
    {
      if(timer!=null)
      {
        timer.Stop();
        timer=null;
      }
      if (port != null)
      {
        port.Close();
        port=null;
      }
    }
    public int Index { get; set; }
    public void Enable()
    {
      if(timer!=null)
      {
        timer.Start();
      }
    }
    public void Disable()
    {
      if(timer!=null)
      {
        timer.Stop();
      }
    }

    public void CardWrite(CardInfo info)
    {
      info.WriteCardResult=CardInfo.WriteResult.GenericWriteError;
    }

    public bool Eject()
    {
      return true;
    }
    /// <summary>
    /// Collects bytes until a record ends, waiting up to 400 ms per byte. Bytes 3 (ETX) and 16
    /// (DLE) are followed by one more byte, the checksum or the DLE code, while 4, 5 and 21 end the
    /// record at once. On a timeout it returns false and buffer keeps the partial record.
    /// </summary>
    bool ReadRecord(out string buffer)
    {
      buffer="";
      byte b;

      while(true)
      {
        if(!port.Read(out b, 400))
        {
          return false;
        }
        buffer+= ((char)b).ToString();
        switch(b)
        {
          case 3:
          case 16:
            if(!port.Read(out b, 400))
            {
              return false;
            }
            buffer+=((char)b).ToString();
            return true;
          case 4:
          case 5:
          case 21:
            return true;
        }
      }
    }
    /// <summary>
    /// Classifies one record. A byte 2 (STX) is checked first, so a data frame is never taken for a
    /// control record even if it holds control bytes; a failed read or an unknown DLE code gives
    /// NODEF. For OKDAT and ERDAT with an ETX, buffer ends up holding only the text between STX and
    /// ETX.
    /// </summary>
    RecType DecodeRecord(out string buffer)
    {
      RecType ret=RecType.NODEF;
      bool isOk=ReadRecord(out buffer);

      Trace.Trc("Benzing: ReadRecord ok={0} '{1}'", isOk, buffer);
      if(isOk)
      {
        int pos=buffer.IndexOf((char)2);

        if(pos>=0)
        {
          buffer=buffer.Substring(pos+1);
          pos=buffer.IndexOf((char)3);
          if(pos>=0)
          {
            // XOR over everything after STX, including ETX and the trailing checksum byte, is zero
            // exactly when the checksum matches the XOR of the bytes before it.
            byte sum=0;

            for(int i=0; i<buffer.Length; i++)
            {
              sum^=(byte)buffer[i];
            }
            // A space in place of the checksum byte is also accepted as valid data.
            if(sum==0 || (pos+1<buffer.Length && buffer[pos+1]==' '))
            {
              ret=RecType.OKDAT;
            }
            else
            {
              ret=RecType.ERDAT;
            }
            buffer=buffer.Substring(0, pos);
          }
          else
          {
            ret=RecType.ERDAT;
          }
        }
        else if(buffer.IndexOf((char)4)>=0)
        {
          ret=RecType.EOT;
        }
        else if(buffer.IndexOf((char)5)>=0)
        {
          ret=RecType.ENQ;
        }
        else if(buffer.IndexOf((char)21)>=0)
        {
          ret=RecType.NAK;
        }
        else
        {
          pos=buffer.IndexOf((char)16);
          if(pos>=0 && buffer.Length>pos+1)
          {
            switch(buffer[pos+1])
            {
              case '0':
                ret=RecType.ACK0;
                break;
              case '1':
                ret=RecType.ACK1;
                break;
              case ';':
                ret=RecType.WACK;
                break;
              case '<':
                ret=RecType.RVI;
                break;
            }
          }
        }
      }
      return ret;
    }
    /// <summary>
    /// Polls the reader, NAKs bad data frames until a good one or an EOT arrives, and acknowledges
    /// a received frame. An EOT after a NAK means the data was lost (ErrDat). Any other record
    /// counts toward MAX_RETRIES and, on the third, EOT is sent and ErrTimeout returned.
    /// </summary>
    Response ReadBpa(out string buffer)
    {
      buffer="";
      int count=0;
      Response status=Response.ErrNoDef;
      bool isAsk=false;

      while(status==Response.ErrNoDef)
      {
        if(isAsk)
        {
          port.Send(21);  // NAK
        }
        else
        {
          port.SendBytes(new byte[]{ 64, 64, 64, 64, 5 });
        }
        if(status==Response.ErrNoDef)
        {
          switch(DecodeRecord(out buffer))
          {
            case RecType.NODEF:
              status=Response.ErrCtrl;
              break;
            case RecType.EOT:
              status=isAsk ? Response.ErrDat : Response.OkNoData;
              break;
            case RecType.OKDAT:
              status=Response.OkWithData;
              break;
            // A bad frame does not count toward MAX_RETRIES; the next pass sends a NAK instead of
            // the poll bytes.
            case RecType.ERDAT:
              isAsk=true;
              break;
            // Resetting isAsk sends the poll bytes again on the next pass rather than a NAK.
            default:
              isAsk=false;
              count++;
              if(count==MAX_RETRIES)
              {
                port.Send(4);   // EOT
                status=Response.ErrTimeout;
              }
              break;
          }
        }
      }
      if(status==Response.OkWithData)
      {
        RecType r;

        do
        {
          // DLE followed by '<' is what DecodeRecord reports as RVI. This is resent whenever the
          // reader answers with ENQ, and up to BETR_TO records are read each time until EOT, OKDAT
          // or ENQ.
          port.Send("\x10<");
          count=0;
          do
          {
            string blk;

            r=DecodeRecord(out blk);
            count++;
          }
          while(count<BETR_TO && (r!=RecType.EOT && r!=RecType.OKDAT && r!=RecType.ENQ));
        }
        while(r==RecType.ENQ);

        // The exchange is closed with EOT unless the reader already ended it with one.
        if(r!=RecType.EOT)
        {
          port.Send(4);   // EOT
        }
      }
      return status;
    }
    /// <summary>
    /// Selects the reader until it answers ACK0, then sends outpbuf as one checksummed frame until
    /// the reader acknowledges it. A NAK leaves the inner loop with status still Ack0, so the outer
    /// loop resends the same frame. EOT is sent at the end whatever the result.
    /// </summary>
    Response WriteBpa(string outpbuf)
    {
      Response status=Response.ErrNoDef;
      int count=0;
      string buffer=null;

      while(status==Response.ErrNoDef)
      {
        port.SendBytes(new byte[]{ 96, 96, 64, 64, 5 });
        if(status==Response.ErrNoDef)
        {
          string blk;
          switch(DecodeRecord(out blk))
          {
            case RecType.NODEF:
              status=Response.ErrCtrl;
              break;
            case RecType.ACK0:
              status=Response.Ack0;
              break;
            default:
              count++;
              if(count==MAX_RETRIES)
              {
                status=Response.ErrTimeout;
              }
              break;
          }
        }
      }
      // Retries in the data phase are counted from zero, shared between NAK replies and other
      // unexpected records.
      count=0;
      while(status==Response.Ack0)
      {
        if(buffer==null)
        {
          // The frame is built only on the first pass so resends are identical; for "T0" the XOR
          // of the bytes after STX, through ETX, comes to 0x47, so 'G' is appended. The checksum
          // covers the same bytes that DecodeRecord checks on receipt.
          buffer=string.Format("{0}@@{1}{2}{3}", (char)2, " ", outpbuf, (char)3);

          byte sum=0;
          for(int i=1; i<buffer.Length; i++)
          {
            sum^=(byte)buffer[i];
          }
          buffer=buffer+((char)sum).ToString();
        }
        port.Send(buffer);

        RecType r;
        do
        {
          string blk;

          r=DecodeRecord(out blk);
          switch(r)
          {
            case RecType.NODEF:
              status=Response.ErrCtrl;
              break;
            case RecType.WACK:
              port.Send(5);  // ENQ
              break;
            case RecType.NAK:
              count++;
              if(count==MAX_RETRIES)
              {
                status=Response.ErrTimeout;
              }
              break;
            case RecType.ACK1:
            case RecType.RVI:
              status=Response.OkNoData;
              break;
            case RecType.OKDAT:
              status=Response.OkWithData;
              break;
            // ENQ asks the reader to repeat its reply; setting r to NODEF keeps the inner loop
            // reading without resending the frame.
            default:
              count++;
              if(count==MAX_RETRIES)
              {
                status=Response.ErrTimeout;
              }
              else
              {
                port.Send(5);  // ENQ
                r=RecType.NODEF;
              }
              break;
          }
        }
        while(status==Response.Ack0 && (r==RecType.WACK || r==RecType.NODEF));
      }
      port.Send(4);  // EOT
      return status;
    }
    /// <summary>
    /// Runs the "T0" write on each tick until it succeeds, but reads the reader on every tick
    /// either way.
    /// </summary>
    private void PollReader(object state)
    {
      if(!initialized)
      {
        if(WriteBpa("T0")==Response.OkNoData)
        {
          initialized=true;
        }
      }
      string buffer;

      if(ReadBpa(out buffer)==Response.OkWithData)
      {
        // A reply with 'A' at index 3 yields the text from index 4 as track 0, answered with
        // "R1\a" before the event fires; any other reply is answered with "R0".
        if(buffer.Length>4 && buffer[3]=='A')
        {
          CardInfo ci=new CardInfo(Index, false);
      
          ci.Tracks[0]=buffer.Substring(4);
          WriteBpa("R1\a");
          CardEvent.Invoke(ci);
        }
        else
        {
          WriteBpa("R0");
        }
      }
    }
  }

  class CardReaderIntercard: ICardReader
  {
    enum CommandResult
    {
      ACK, NAK, DATA, ERROR, TIMEOUT
    }
    public event CardReaderEvent CardEvent;
    SerialPort port;
    PollTimer timer;
    /// <summary>
    /// Wait in milliseconds for each reply start in SendCommand, from the "Timeout" setting with
    /// 1000 as the default.
    /// </summary>
    int _timeout;
    /// <summary>
    /// Incremented before each frame and wrapped from 255 to 0, so the first frame sent carries 1.
    /// </summary>
    byte frameNum;
    /// <summary>
    /// Cleared by every SendCommand timeout, which makes the next poll log in again.
    /// </summary>
    bool loggedIn;
    /// <summary>
    /// Number of the card currently in the reader, or null when none; it gates Eject, CardWrite and
    /// the card-removed event.
    /// </summary>
    long? lastCardNumber;

    /// <summary>
    /// Serializes SendCommand across poll ticks, Eject and CardWrite.
    /// </summary>
    object sendCommandLock=new object();
    object pollReaderLock=new object();
    public CardReaderIntercard(QUAVORIX.Utilities.IniValue param)
    {
      port=new SerialPort(param.ValueOf("Port"), "Card reader Intercard", SerialPort.Handshaking.None);
      _timeout=Convert.ToInt32(param.ValueOf("Timeout", "1000"));

      timer=new PollTimer(PollReader, this, port.DeviceName, 1000, 200);
      Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
    }
    /// <summary>
    /// The finalizer runs Close so the timer and port are released if Close was never called.
    /// </summary>
    ~CardReaderIntercard()
    {
      Close();
    }
    public void Close()
    {
      if(timer!=null)
      {
        timer.Dispose();
      }
      if(port!=null)
      {
        port.Close();
      }
      timer=null;
      port=null;
    }
    public int Index { get; set; }
    public void Enable()
    {
      if(timer!=null)
      {
        timer.Start();
      }
    }
    public void Disable()
    {
      if(timer!=null)
      {
        timer.Stop();
      }
    }
    /// <summary>
    /// CRC-16 with polynomial 0x1021, zero initial value, most significant bit first; masking after
    /// each byte keeps the result within 16 bits.
    /// </summary>
    int Crc16(byte[] buffer, int count)
    {
      int ret=0x0000;

      for(int i=0; i<count; i++)
      {
        ret^=(buffer[i])<<8;
        for(int j=0; j<8; j++)
        {
          if((ret&0x8000)!=0)
          {
            ret=(ret<<1)^0x1021;
          }
          else
          {
            ret<<=1;
          }
        }
        ret&=0xFFFF;
      }
      return ret;
    }
    /// <summary>
    /// Frames a command as STX, two zero bytes, frame number, length, two command characters,
    /// parameters and CRC high and low, then waits for ACK, NAK or a data frame. For "XS" with no
    /// parameters the length byte is 2, the CRC covers the first 7 bytes and 9 bytes are sent.
    /// </summary>
    CommandResult SendCommand(string command, byte[] parameters, out byte[] answer)
    {
      answer=null;
      // If the lock can't be taken within 5 s the command is not sent and loggedIn is left
      // unchanged.
      if (!Monitor.TryEnter(sendCommandLock, 5000))
      {
        return CommandResult.TIMEOUT;
      }
      try
      {
        if (parameters == null)
        {
          parameters = new byte[] {};
        }
        if (frameNum < 0xff)
        {
          frameNum++;  
        }
        else
        {
          frameNum = 0;  
        }

        port.ClearBuffers();

        // Fixed size fits up to 91 parameter bytes plus header and CRC; a longer reply causes a
        // resize below.
        byte[] buffer = new byte[100];
        StringBuilder debugRx = new StringBuilder();
        buffer[0] = 0x02;
        buffer[1] = 0x00;
        buffer[2] = 0x00;
        buffer[3] = frameNum;
        buffer[4] = (byte) (2 + parameters.Length);
        buffer[5] = (byte) command[0];
        buffer[6] = (byte) command[1];
        for (int i = 0; i < parameters.Length; i++)
        {
          buffer[7 + i] = parameters[i];
          debugRx.AppendFormat(" {0:X2}", parameters[i]);
        }

        int crc = Crc16(buffer, parameters.Length + 7);
        buffer[parameters.Length + 7] = (byte) ((crc >> 8) & 0xff);
        buffer[parameters.Length + 8] = (byte) (crc & 0xff);

        port.Send(buffer, parameters.Length + 9);
        if (command == "XS")
        {
          Trace.TrcFull("Intercard<-F={0:000} {1}{2}", frameNum, command, debugRx);
        }
        else
        {
          Trace.Trc("Intercard<-F={0:000} {1}{2}", frameNum, command, debugRx);
        }

        byte b = 0x00;
        // Up to five waits for a reply start, each followed by a NAK; if none arrives b stays 0
        // and the result is TIMEOUT.
        for (int i = 0; i < 5; i++)
        {
          if (port.WaitFor(out b, _timeout, 0x02, 0x06, 0x15))
          {
            break;
          }
          b = 0x00;
          port.Send(0x15);
        }

        CommandResult ret;
        switch (b)
        {
          case 0x06:
            Trace.Trc("Intercard->ACK");
            ret = CommandResult.ACK;
            break;
          case 0x15:
            Trace.Trc("Intercard->NAK");
            ret = CommandResult.NAK;
            break;
          case 0x02:
            ret = CommandResult.DATA;
            buffer[0] = b;
            for (int i = 1; i < 5; i++)
            {
              if (!port.Read(out buffer[i], 100))
              {
                ret = CommandResult.TIMEOUT;
                break;
              }
            }
            if (ret != CommandResult.TIMEOUT)
            {
              byte len = buffer[4];
              byte rx_frameNum = buffer[3];
              // A reply needs len + 7 bytes: five header bytes, len payload bytes and two CRC
              // bytes.
              if (buffer.Length < len + 7)
              {
                Array.Resize(ref buffer, len + 7);
              }
              for (int i = 0; i < len + 2; i++)
              {
                if (!port.Read(out buffer[i + 5], 200))
                {
                  ret = CommandResult.TIMEOUT;
                  break;
                }
              }
              if (ret != CommandResult.TIMEOUT)
              {
                answer = new byte[len];
                for (int i = 0; i < len; i++)
                {
                  answer[i] = buffer[i + 5];
                }
                // The CRC is computed over header and payload and compared with the big-endian
                // value after them.
                int rx_crc = Crc16(buffer, len + 5);
                int expected_crc = buffer[len + 5] << 8 |
                                   buffer[len + 6];
                debugRx.Length = 0;
                // A four-byte payload beginning with 'E' is an error code; its text is returned in
                // answer and used by CardWrite.
                if (answer.Length == 4 && answer[0] == 'E')
                {
                  debugRx.Append(Encoding.ASCII.GetString(answer));
                  ret = CommandResult.ERROR;
                }
                else
                {
                  for (int i = 0; i < answer.Length; i++)
                  {
                    debugRx.AppendFormat(" {0:X2}", answer[i]);
                  }
                }
                // A CRC mismatch is reported as TIMEOUT, although answer stays filled with the
                // received payload.
                if (rx_crc != expected_crc)
                {
                  ret = CommandResult.TIMEOUT;
                  debugRx.AppendFormat("- Invalid CRC number: Expected {0}, got {1}", expected_crc, rx_crc);
                }
                if (command == "XS" && answer.Length > 0 && answer[0] == 0)
                {
                  Trace.TrcFull("Intercard->F={0:000} {1}", rx_frameNum,
                    debugRx);
                }
                else
                {
                  Trace.Trc("Intercard->F={0:000} {1}", rx_frameNum,
                    debugRx);
                }
              }
            }
            break;
          default:
            ret = CommandResult.TIMEOUT;
            break;
        }

        // Every timeout sends a NAK and forces a new login on the next poll.
        if (ret == CommandResult.TIMEOUT)
        {
          port.Send(0x15);
          Trace.Trc("Intercard->Timeout");
          loggedIn = false;
        }

        return ret;
      }
      finally
      {
        Monitor.Exit(sendCommandLock);
      }
    }
    /// <summary>
    /// Returns true at once when no card is known; otherwise sends "KA" with polling paused and
    /// returns false whatever the reply. The timer is restarted in every case, even if it was
    /// stopped before.
    /// </summary>
    public bool Eject()
    {
      if (!lastCardNumber.HasValue)
      {
        return true;
      }
      try
      {
        timer.Stop();

        byte[] answer;
        SendCommand("KA", null, out answer);

        return false;
      }
      finally 
      {
        timer.Start();
      }
    }

    /// <summary>
    /// Writes NewCashBalance to the card only if its CardID matches the card last read by
    /// PollReader.
    /// </summary>
    public void CardWrite(CardInfo info)
    {
      info.WriteContinueResult=CardInfo.WriteContinue.MustContinue;
      bool wasActive=timer.Active;
      try
      {
        // Stop returning false is treated as the poll being busy. The finally block still restarts
        // the timer if it was running.
        if(!timer.Stop())
        {
          info.WriteCardResult=CardInfo.WriteResult.GenericWriteError;
          return;
        }

        if(!lastCardNumber.HasValue)
        {
          info.WriteCardResult=CardInfo.WriteResult.CardNotPresent;
          return;
        }

        if(info.CardID!=lastCardNumber.ToString())
        {
          info.WriteCardResult=CardInfo.WriteResult.GenericWriteError;
          return;
        }

        // Cents go out big-endian in two bytes: 12.34 becomes 1234 = 0x04D2, sent as 0x04, 0xD2.
        // Only the low 16 bits are sent, and the 650.00 set as MaxCashBalance gives 65000, which
        // fits.
        int val=Convert.ToInt32(info.NewCashBalance*100);
        byte[] param=new byte[]{ (byte)(val>>8), (byte)(val&0xff) };
        byte[] rxData;

        switch(SendCommand("WW", param, out rxData))
        {
          case CommandResult.ACK:
            info.WriteCardResult=CardInfo.WriteResult.WriteOk;
            break;
          case CommandResult.ERROR:
            string s=Encoding.ASCII.GetString(rxData);
            // E028 maps to CardNotPresent, E027 and E031 to a fixed message, and other codes to a
            // message ending in the code.
            switch(s)
            {
              case "E028":
                info.WriteCardResult=CardInfo.WriteResult.CardNotPresent;
                info.WriteContinueResult=CardInfo.WriteContinue.MustContinue;
                break;
              case "E027":     // Storno oder Vorauszahlung nicht möglich
              case "E031":     
                info.WriteCardResult=CardInfo.WriteResult.GenericWriteError;
                info.WriteErrorMessage="Storno oder Vorauszahlung nicht möglich";
                info.WriteContinueResult=CardInfo.WriteContinue.MustContinue;
                break;
              default:
                info.WriteCardResult=CardInfo.WriteResult.GenericWriteError;
                info.WriteErrorMessage="Intercard leser fehler "+s;
                break;
            }
            break;
          // NAK, TIMEOUT and a data reply all count as no answer.
          default:
            info.WriteCardResult=CardInfo.WriteResult.NoAnswer;
            break;
        }
      }
      finally
      {
        if(wasActive) timer.Start();
      }
    }

    /// <summary>
    /// Overlapping ticks give up after 1 s on the lock. Logging in uses one tick, and card polling
    /// starts on the next.
    /// </summary>
    void PollReader(object state)
    {
      if (!Monitor.TryEnter(pollReaderLock, 1000))
      {
        return;
      }
      try
      {
        if (!loggedIn)
        {
          Thread.Sleep(500);
          byte[] rxData;

          CommandResult res=SendCommand("LI", Encoding.ASCII.GetBytes("SUPERVISOR"), out rxData);

          // A NAK leaves loggedIn false so the next tick tries again.
          if(res!=CommandResult.NAK)
          {
            // After a timeout the port is reopened and the tick waits 5 s before returning.
            if(res==CommandResult.TIMEOUT)
            {
              port.Close();
              port.Open();
              Thread.Sleep(5000);
              return;
            }
            // ACK, DATA and ERROR replies all count as logged in; the device id is only traced.
            loggedIn=true;
            if(SendCommand("GD", null, out rxData)==CommandResult.DATA)
            {
              Trace.Trc("Intercard device id={0}", Encoding.ASCII.GetString(rxData));
            }
          }
          return;
        }

        byte[] rx;
        if(SendCommand("XS", null, out rx)==CommandResult.DATA)
        {
          if (rx.Length!=0 && rx[0] > 0)
          {
            // card inserted

            if(lastCardNumber.HasValue)
            {
              // The card already reported stays current until XS shows it removed.
              return;
            }
            if (SendCommand("RS", null, out rx)!=CommandResult.DATA)
            {
              return;
            }
            // Only payloads of 9, 10 or 13 bytes carry a card number, in bytes 5 through length
            // minus 2.
            if (rx.Length != 9 && rx.Length != 10 && rx.Length != 13)
            {
              return;
            }
            // Bytes are assembled big-endian: for length 10, bytes 00 01 E2 40 give 0x0001E240 =
            // 123456, shown in the track as INTERCARD:0000123456.
            long cardNumber=0;
            int l=rx.Length-6;
            int shift=l*8-8;

            for (int i = 0; i < l; i++)
            {
              long cn=rx[i+5];
              cardNumber |= cn << shift;
              shift-=8;
            }

            // Any failed read leaves lastCardNumber null, so the whole card read is retried on the
            // next tick.
            if(SendCommand("RB", null, out rx)!=CommandResult.DATA)
            {
              return;
            }
            if (rx.Length < 20)
            {
              return;
            }
            // Price level is bits 3 to 5 of byte 19: 0x2C shifted right 3 is 5, and masking keeps
            // 5.
            int priceLevel=(rx[19]>>3)&7;
            if (SendCommand("RW", null, out rx) != CommandResult.DATA)
            {
              return;
            }
            if (rx.Length < 2)
            {
              return;
            }
            // The first two bytes are cents, big-endian: 0x04D2 gives 12.34.
            decimal cashBalance = (decimal)(rx[0] << 8 | rx[1]) / 100;

            lastCardNumber=cardNumber;
            CardInfo ci=new CardInfo(Index, true);

            ci.MaxCashBalance=650;
            ci.CashBalance=cashBalance;
            ci.CardPricelevelCode=priceLevel;
            ci.CardID=cardNumber.ToString();
            ci.Tracks[0]=string.Format("INTERCARD:{0:0000000000}", cardNumber);
            CardEvent.Invoke(ci);
          }
          else
          {
            // Removal raises CardEvent with null once, and clearing lastCardNumber lets the next
            // inserted card be read. A failed XS changes nothing.
            if(lastCardNumber.HasValue)
            {
              Trace.Trc("Intercard: card removed");
              CardEvent.Invoke(null);
              lastCardNumber=null;
            }
          }
        }
      }
      finally
      {
        Monitor.Exit(pollReaderLock);
      }
    }
  }
}
