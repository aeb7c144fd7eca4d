/*
 * Frames text commands for a device on a serial line using an ENQ/ACK handshake, and receives
 * framed replies the same way. SendFrame sends ENQ and waits for ACK, then sends STX, the code
 * page 1252 bytes, ETX and an LRC, repeats the frame after a NAK up to three attempts, and closes
 * with EOT. ReadFrame answers an incoming ENQ with ACK, checks each frame's LRC and replies ACK or
 * NAK. Both methods use the one port and the same read timeout, so exchanges must run one at a
 * time. Dispose closes and releases the port.
 */
using System;

namespace CreditCardConcert
{
    /// <summary>
    /// Implement the QUAVORIX port interface with serial COM port
    /// </summary>
    public class ConcertSerialPort : IDisposable
    {
        /// <summary>
        /// Code page 1252 maps each character to a single byte, so a frame is always the command
        /// length plus three bytes.
        /// </summary>
        private static readonly System.Text.Encoding _encoder = System.Text.Encoding.GetEncoding(1252);

        /// <summary>
        /// QUAVORIX serial port implementation
        /// </summary>
        QUAVORIX.FrontEnd.IO.Ports.SerialPort _serialPort;

        /// <summary>
        /// Read timeout in ms
        /// </summary>
        private int _readTimeOut = 1000;

        /// <summary>
        /// readTimeOut is in milliseconds and is passed to every Read and WaitFor call; null keeps
        /// the default of 1000 ms.
        /// </summary>
        public ConcertSerialPort(string parameters, string deviceName, QUAVORIX.FrontEnd.IO.Ports.SerialPort.Handshaking handshaking, int? readTimeOut) 
        {
            if (readTimeOut.HasValue)
            {
                _readTimeOut = readTimeOut.Value;
            }
            _serialPort = new QUAVORIX.FrontEnd.IO.Ports.SerialPort(parameters, deviceName, handshaking);
            QUAVORIX.Debug.Trace.Log("{0} created on {1}", _serialPort.DeviceName, _serialPort.PortParameters);
        }

        /// <summary>
        /// Send a command on serial port and wait for ack
        /// </summary>
        public bool SendFrame(string command)
        {
            _serialPort.ClearBuffers();

            byte byteRead;
            // The frame is STX, one byte per character, ETX, then the LRC; for "A" it is 02 41 03
            // 42, because the LRC is 0x41 XOR 0x03.
            byte[] frame = new byte[command.Length + 3];
            frame[0] = 0x02;
            byte lrc = 0;
            for (int i = 0; i < command.Length; i++)
            {
                // Each character is sent as its code page 1252 byte.
                frame[i + 1] = _encoder.GetBytes(new[] { command[i] })[0];
                // Only content bytes are XORed here; ETX is folded in when the last byte is
                // written and STX is never included, which matches what ReadFrame recomputes.
                lrc ^= frame[i + 1];
            }
            frame[frame.Length - 2] = 0x03;
            frame[frame.Length - 1] = (byte)(lrc ^ 0x03);

            // Send data on serial port
            QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-ENQ");
            _serialPort.Send(0x05);
            // If the device does not answer ENQ with ACK within the timeout, no part of the frame
            // is sent and the call returns false.
            if (!_serialPort.WaitFor(out byteRead, _readTimeOut, 0x06))
            {
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout waiting for ACK after ENQ");
                return false;
            }
            QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert->ACK");
            int error = 0;
            // error counts send attempts: a NAK makes the whole frame go out again, and the loop
            // stops after the third attempt even if the last reply was NAK.
            do
            {
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-'{0}'", command);
                _serialPort.Send(frame);

                // A timeout here ends the exchange at once with false, and no EOT is sent.
                if (!_serialPort.WaitFor(out byteRead, _readTimeOut, 0x06, 0x15))
                {
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout waiting for ACK after ETX");
                    return false;
                }
                if (byteRead == 0x06)
                {
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert->ACK");
                }
                else
                {
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert->NAK");
                }
                error++;
            } while (byteRead != 0x06 && error < 3);
            // Only an ACK to the last attempt leads to EOT and true; three NAKs in a row return
            // false without EOT.
            if (byteRead == 0x06)
            {
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-EOT");
                _serialPort.Send(0x04);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read a frame on serial port answer with ack
        /// </summary>
        public bool ReadFrame(out string answer)
        {
            // answer stays "" if no frame starts; after a timeout inside a frame it holds the
            // partial text read so far.
            answer = "";
            byte byteRead;
            // Read ENQ Code
            // Make sure there is no error
            if (!_serialPort.Read(out byteRead, _readTimeOut))
            {
                return false;
            }
            // Any first byte other than ENQ ends the call with false, and no ACK is sent.
            if (byteRead != 0x05)
            {
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: invalid byte received {0} instead of ENQ", byteRead);
                return false;
            }

            QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert->ENQ");
            _serialPort.Send(0x06);
            QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-ACK");
            int error = 0;
            do 
            {
                // Read STX
                if (!_serialPort.WaitFor(out byteRead, _readTimeOut, 0x02))
                {
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout waiting for STX");
                    return false;
                }
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert->STX");
                // Clearing answer at each STX makes a resent frame replace the rejected one
                // instead of being appended to it.
                answer = "";

                // Read frame content ended by ETX char
                byte lrcCalc = 0;
                while (true)
                {
                    if (!_serialPort.Read(out byteRead, _readTimeOut))
                    {
                        QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout while reading frame '{0}'", answer);
                        return false;
                    }
                    // The XOR runs before the ETX check, so lrcCalc covers the content plus ETX,
                    // the same bytes SendFrame uses.
                    lrcCalc ^= byteRead;
                    // Each content byte becomes the char with the same numeric value (0 to 255);
                    // it is not decoded through code page 1252.
                    if (byteRead == 0x03)
                        break;
                    else
                        answer += (char)byteRead;
                }

                // Read LRC
                if (!_serialPort.Read(out byteRead, _readTimeOut))
                {
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout while reading frame lrc '{0}'", answer);
                    return false;
                }
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert->'{0}'+ETX+LRC", answer);

                // Check if frame is correct
                if (lrcCalc == byteRead)
                {
                    _serialPort.Send(0x06);
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-ACK");
                    // Setting error to 0 marks success; leaving the loop after three NAKs leaves
                    // error at 3, which is how the check after the loop tells the two outcomes
                    // apart.
                    error = 0;
                    // Ok now acquit the frame
                    break;
                }
                else
                {
                    _serialPort.Send(0x15);
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-NAK");
                }
                error++;
            } while (error < 3);

            // The frame is already acknowledged before EOT is awaited, so the method returns true
            // whatever the EOT wait reports.
            if (error == 0)
            {
                // Read EOT
                _serialPort.WaitFor(out byteRead, _readTimeOut, 0x04);
                return true;
            }

            return false;
        }
        private bool _disposedValue;

        /// <summary>
        /// Follows the standard dispose pattern: the port is closed and disposed only when called
        /// from Dispose. Because _disposedValue is set, later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_serialPort != null)
                    {
                        _serialPort.Close();
                        _serialPort.Dispose();
                        _serialPort = null;
                    }
                }
            }
            _disposedValue = true;
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
