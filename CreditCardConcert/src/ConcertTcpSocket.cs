/*
 * Carries the same ENQ, STX, ETX, LRC and ACK/NAK framing over a TCP connection instead of a
 * serial port. The constructor connects and keeps the NetworkStream. SendFrame and ReadFrame run
 * the handshake through the private helpers SendByte, SendBytes and ReadByte, which turn
 * exceptions into logged false results. WaitFor skips unwanted bytes until an expected one
 * arrives. All calls share one stream and its timeouts, so exchanges must run one at a time;
 * Dispose releases the stream and the client.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace CreditCardConcert
{
    public class ConcertTcpSocket : IDisposable
    {
        private TcpClient _tcpClient;
        private NetworkStream _clientStream;
        
        /// <summary>
        /// Code page 1252 is used to turn the characters of a command into frame bytes.
        /// </summary>
        private static readonly Encoding _encoder = Encoding.GetEncoding(1252);

        /// <summary>
        /// receiveTimeout is in seconds and is multiplied by 1000 for the client; readTimeout is in
        /// milliseconds and set on the stream, and null leaves the stream's default. Connection
        /// errors are logged rather than thrown, so after a failed connect _clientStream is null
        /// and later calls fail inside the helpers' catch blocks, returning false.
        /// </summary>
        public ConcertTcpSocket(string serverAdress, int port, int receiveTimeout, int? readTimeout)
        {
            try
            {
                _tcpClient = new TcpClient();
                // NoDelay disables Nagle batching, so single control bytes such as ENQ and ACK go
                // out immediately instead of waiting to be combined.
                _tcpClient.NoDelay = true;
                _tcpClient.ReceiveTimeout = receiveTimeout * 1000;
                _tcpClient.Connect(serverAdress, port);
                _clientStream = _tcpClient.GetStream();
                if (readTimeout != null)
                {
                    _clientStream.ReadTimeout = readTimeout.Value; 
                }
            }
            catch (Exception ex)
            {
                QUAVORIX.Debug.Trace.LogException(ex, false);
            }
        }

        /// <summary>
        /// Sends a command through TCP/IP and waits for ack
        /// </summary>
        public bool SendFrame(string command)
        {
            byte byteRead;
            // Same layout as the serial version: STX, code page 1252 byte of each character, ETX, then an LRC
            // that XORs the content and ETX. For "AB" it is 0x00.
            byte[] frame = new byte[command.Length + 3];
            frame[0] = 0x02;
            byte lrc = 0;
            for (int i = 0; i < command.Length; i++)
            {
                frame[i + 1] = _encoder.GetBytes(new[] { command[i] })[0];
                lrc ^= frame[i + 1];
            }
            frame[frame.Length - 2] = 0x03;
            frame[frame.Length - 1] = (byte)(lrc ^ 0x03);

            // Send data
            if (!SendByte(0x05)) return false;//ENQ
            // WaitFor skips any other bytes, so this fails only when a read fails, for example on
            // timeout or a closed connection.
            if (!WaitFor(out byteRead, 0x06))//ACK
            {
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout waiting for ACK after ENQ");
                return false;
            }
            int error = 0;
            // The frame is sent at most three times; NAK, NAK, ACK returns true after EOT, while
            // three NAKs return false without EOT.
            do
            {
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-'{0}'", command);
                SendBytes(frame);

                // A failed read here ends the exchange at once with false, and no EOT is sent.
                if (!WaitFor(out byteRead, 0x06, 0x15))//ACK or NAK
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
            } while (byteRead != 0x06 && error < 3);//ACK
            if (byteRead == 0x06)//ACK
            {
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-EOT");
                SendByte(0x04);//EOT
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read a frame on network and answer with ack
        /// </summary>
        public bool ReadFrame(out string answer)
        {
            answer = "";
            byte byteRead;
            // Read ENQ Code
            // Make sure there is no error
            if (!ReadByte(out byteRead))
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
            SendByte(0x06);//ACK
            QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-ACK");
            int error = 0;
            do
            {
                // Read STX
                if (!WaitFor(out byteRead, 0x02))//STX
                {
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout waiting for STX");
                    return false;
                }
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert->STX");
                // Clearing answer at each STX makes a resent frame replace the rejected one.
                answer = "";

                // Read frame content ended by ETX char
                byte lrcCalc = 0;
                while (true)
                {
                    if (!ReadByte(out byteRead))
                    {
                        QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout while reading frame '{0}'", answer);
                        return false;
                    }
                    // The XOR runs before the ETX check, so lrcCalc covers the content plus ETX,
                    // matching the LRC SendFrame builds.
                    lrcCalc ^= byteRead;
                    // Each content byte becomes the char with the same numeric value; it is not
                    // decoded through code page 1252.
                    if (byteRead == 0x03)
                        break;
                    else
                        answer += (char)byteRead;
                }

                // Read LRC
                if (!ReadByte(out byteRead))
                {
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert: Timeout while reading frame lrc '{0}'", answer);
                    return false;
                }
                QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert->'{0}'+ETX+LRC", answer);

                // Check if frame is correct
                if (lrcCalc == byteRead)
                {
                    SendByte(0x06);//ACK
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-ACK");
                    // error at 0 marks an accepted frame; three rejected frames leave it at 3 and
                    // the method returns false.
                    error = 0;
                    // Ok now acquit the frame
                    break;
                }
                else
                {
                    SendByte(0x15);//NAK
                    QUAVORIX.Debug.Trace.TrcFull("CreditCardConcert<-NAK");
                }
                error++;
            } while (error < 3);

            // True requires both an acknowledged frame and a following EOT; if EOT is not read,
            // the result is false even though ACK was already sent.
            if (error == 0 && WaitFor(out byteRead, 0x04))//EOT
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wait for aan expected char
        /// </summary>
        public bool WaitFor(out byte byteRead, params byte[] bytes)
        {
            // Bytes not in the list are dropped. With 0x06 and 0x15 listed, receiving 0x41 then
            // 0x15 returns true with byteRead 0x15. The loop ends only on a match or a failed
            // read, and after a failed read byteRead is 0.
            while (ReadByte(out byteRead))
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    if (byteRead == bytes[i])
                    {
                        return true;
                    }
                }
            }
            byteRead = 0;
            return false;
        }

        /// <summary>
        /// Any exception from the write, including a null stream after a failed connect, is logged
        /// and reported as false.
        /// </summary>
        private bool SendByte(byte byteSend)
        {
            try
            {
                _clientStream.WriteByte(byteSend);
                return true;
            }
            catch (Exception ex)
            {
                QUAVORIX.Debug.Trace.LogException(ex, false);
            }
            return false;
        }

        private bool SendBytes(byte[] bytes)
        {
            try
            {
                _clientStream.Write(bytes, 0, bytes.Length);
                return true;
            }
            catch (Exception ex)
            {
                QUAVORIX.Debug.Trace.LogException(ex, false);
            }
            return false;
        }

        /// <summary>
        /// NetworkStream.ReadByte returns -1 when the peer has closed the connection, which gives
        /// false without logging. A read that exceeds ReadTimeout throws IOException, which is
        /// logged and also gives false.
        /// </summary>
        private bool ReadByte(out byte byteReceive)
        {
            byteReceive = 0;
            try
            {
                int value = _clientStream.ReadByte();
                if (value < 0)
                {
                    return false;
                }
                byteReceive = (byte)value;
                return true;
            }
            catch (IOException ex)
            {
                QUAVORIX.Debug.Trace.LogException(ex, false);
            }
            catch (Exception ex)
            {
                QUAVORIX.Debug.Trace.LogException(ex, false);
            }
            return false;
        }

        private bool _disposedValue;

        /// <summary>
        /// The stream is disposed before the client is closed, and both fields are nulled. Because
        /// _disposedValue is set, repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_clientStream != null)
                    {
                        _clientStream.Dispose();
                        _clientStream = null;
                    }
                    // The client is closed whether or not it is still connected.
                    if (_tcpClient != null)
                    {
                        _tcpClient.Close();
                        _tcpClient = null;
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
