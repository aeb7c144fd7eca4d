/*
 * Serves one remote terminal over TCP. A listening thread accepts connections, and each new
 * connection replaces the previous one. A client thread reads framed messages and queues them to
 * ProcessMessage through TerminalManager.AsyncInvoke. Every frame starts with a 6-byte header
 * holding three fixed marker bytes and a 24-bit big-endian payload length. Bitmaps and XML
 * commands both go through SendMessage, which sets refreshNeeded when it has no connection or a
 * write fails. SendSyncronousCommmand waits for a reply that ProcessMessage stores in
 * receivedMessage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Debug;

namespace QUAVORIX.FrontEnd.Terminal
{
	internal class TerminalListener
	{
		internal string TerminalCEVersion
		{
			get
			{
				return this.terminalCEVersion;
			}
		}

		public TerminalListener(string ipAddress, int port, bool traceBitmaps, string imageFormatExtension, int pingInterval)
		{
			this.traceBitmaps = traceBitmaps;

			// Extensions are matched case-insensitively. Anything other than bmp, tif, jpg or gif,
			// png included, selects PNG.
			switch (imageFormatExtension.ToLower())
			{
				case "bmp":
					this.imageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
					break;
				case "tif":
					this.imageFormat = System.Drawing.Imaging.ImageFormat.Tiff;
					break;
				case "jpg":
					this.imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
					break;
				case "gif":
					this.imageFormat = System.Drawing.Imaging.ImageFormat.Gif;
					break;
				default:
					this.imageFormat = System.Drawing.Imaging.ImageFormat.Png;
					break;
			}

			// A null address listens on all interfaces. Otherwise a literal IP is parsed; if that
			// fails, the name is resolved by DNS and its first address is used, and a resolution
			// error escapes the constructor.
			if (ipAddress == null)
			{
				this.tcpListener = new TcpListener(IPAddress.Any, port);
			}
			else
			{
				IPAddress ip = null;
				try
				{
					ip = IPAddress.Parse(ipAddress);
				}
				catch
				{
					ip = Dns.GetHostEntry(ipAddress).AddressList[0];
				}
				if (ip != null)
				{
					this.tcpListener = new TcpListener(ip, port);
				}
			}
			this.pingTimer = new System.Threading.Timer(new TimerCallback(this.TimerProcedure));
			// The first ping comes after 1 s, then one every pingInterval seconds. An interval of
			// 0 makes the timer fire only once.
			this.pingTimer.Change(1000, pingInterval * 1000);
			// running must be true before the thread starts, because the accept loop exits as soon
			// as it is false.
			this.running = true;
			this.listeningThread = new Thread(new ThreadStart(this.TcpListeningProcedure));
			this.listeningThread.Name = "TcpListeningProcedureThread";
			this.listeningThread.Start();
		}

		private void TimerProcedure(object status)
		{
			// Pings only while a stream is open; any other ping would just be dropped by a send
			// without retry.
			if (this.clientStream != null)
			{
				this.SendXmlCommand("<ping />", false);
			}
		}

		/// <summary>
		/// Walks the inner-exception chain and formats the code of the first SocketException, or
		/// returns null if there is none. Callers log code 10004 only at full trace level and log
		/// every other error always.
		/// </summary>
		private string GetWinsockErrorCode(Exception e)
		{
			while (e != null)
			{
				SocketException se = e as SocketException;
				if (se != null)
				{
					return "Winsock error=" + se.ErrorCode;
				}
				e = e.InnerException;
			}
			return null;
		}
		
		private void TcpListeningProcedure()
		{
			try
			{
				// If the listener cannot start, this thread ends here and no terminal can connect.
				this.tcpListener.Start();
			}
			catch (SocketException e)
			{
				TerminalManager.ProcessExceptionEvent(e, "TcpListeningProcedureStart");
				string errorCode = GetWinsockErrorCode(e);
				if (errorCode != "Winsock error=10004" || Trace.Level == Trace.TraceLevel.Full)
				{
					Trace.LogException(e, errorCode);
				}
				return;
			}

			while(this.running)
			{
				try
				{
					// Blocking call to accept requests.
					TcpClient newClientSocket = this.tcpListener.AcceptTcpClient();

					// Closing the old stream and socket first makes a read blocked in the previous
					// client thread return or throw, so the Join below can end within its 2 s
					// limit.
					if (this.clientStream != null)
					{
						// notify close to previous pending connection (if any)
						Trace.Trc("Closing a network stream opened by a previous connection");
						this.clientStream.Close();
						this.clientStream = null;
					}

					if (this.clientSocket != null)
					{
						// notify close to previous pending connection (if any)
						Trace.Trc("Closing a network socket opened by a previous connection");
						this.clientSocket.Close();
						this.clientSocket = null;
					}

					// close previous connection if still alive
					if(this.clientThread != null && this.clientThread.IsAlive)
					{
						this.clientThread.Join(2000);
						Trace.Trc("Terminating the thread that manages a connection:" + this.clientThread.IsAlive.ToString());
					}

					this.clientSocket = newClientSocket;
					this.clientStream = newClientSocket.GetStream();
					this.clientStream.WriteTimeout = 5000;

					// A refresh requested while disconnected is carried out only once the new
					// stream is in place, so it reaches the new terminal.
					if (this.refreshNeeded)
					{
						this.refreshNeeded = false;
						TerminalManager.Refresh();
					}

					this.clientThread = new Thread(new ThreadStart(this.ClientProcedure));
					this.clientThread.Name = "ClientProcedureThread";
					this.clientThread.Start();
				}
				catch (Exception e)
				{
					string errorCode = GetWinsockErrorCode(e);
					if (errorCode != "Winsock error=10004" || Trace.Level == Trace.TraceLevel.Full)
					{
						Trace.LogException(e, errorCode);
					}
					// Closes the current connection but leaves the fields set; the loop keeps
					// accepting for as long as running is true.
					if (this.clientStream != null)
					{
						this.clientStream.Close();
					}
					if (this.clientSocket != null)
					{
						this.clientSocket.Close();
					}
					TerminalManager.ProcessExceptionEvent(e, "TcpListeningProcedureAccept");
				}
			}
		}

		private void ClientProcedure()
		{
			try
			{
				// GetMessage returns false both on a header mismatch and at end of stream. Either
				// way the loop sleeps 100 ms and reads again.
				while (this.running && this.clientStream != null)
				{
					byte[] messageBytes;
					if (GetMessage(out messageBytes))
					{
						TerminalManager.AsyncInvoke(ProcessMessage, new object[] { messageBytes });
					}
					else
					{
						Thread.Sleep(100);
					}
				}
			}
			catch (Exception e)
			{
				// Marks that the screen must be resent to the next connection. The finally block
				// then clears the shared stream and socket.
				this.refreshNeeded = true;
				string errorCode = GetWinsockErrorCode(e);
				if (errorCode != "Winsock error=10004" || Trace.Level == Trace.TraceLevel.Full)
				{
					Trace.LogException(e, errorCode);
				}
				TerminalManager.ProcessExceptionEvent(e, "ClientProcedure");
			}
			finally
			{
				if (this.clientStream != null)
				{
					this.clientStream.Close();
					this.clientStream = null;
				}
				if (this.clientSocket != null)
				{
					this.clientSocket.Close();
					this.clientSocket = null;
				}
			}
		}

		
		/// <summary>
		/// Runs through TerminalManager.AsyncInvoke. Two payload kinds are handled: a 6-byte mouse
		/// frame starting with 'M', and UTF-8 XML starting with '&lt;'. Anything else is dropped.
		/// </summary>
		private void ProcessMessage(object state)
		{
			byte[] messageBytes = (byte[]) state;

			// mouse message
			if (messageBytes.Length == 6 && messageBytes[0] == 'M')
			{
				ProcessMouseMessage(messageBytes);
				return;
			}

			// xml message
			if (messageBytes[0] == '<')
			{
				string xml = System.Text.Encoding.UTF8.GetString(messageBytes, 0, messageBytes.Length);
				try
				{
					System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

					doc.LoadXml(xml);

					XmlNode docNode = doc.DocumentElement;
					if (docNode == null)
					{
						return;
					}

					// A save-trace-file message carries file content, so one longer than 200
					// characters is logged only up to its first 200 unless tracing is full.
					if (docNode.Name != "save-trace-file" || Trace.Level == Trace.TraceLevel.Full || xml.Length < 200)
					{
						Trace.Log("Terminal from client:\n{0}\n*******************", xml);
					}
					else
					{
						Trace.Log("Terminal from client:\n{0}\n*******************", xml.Substring(0, 200));
					}
					
					// Is this a message we are waiting for in sync call ?
					if (docNode.Name == this.waitForMessage)
					{
						// used in sync call SendSyncronousCommmand()
						this.receivedMessage = doc;
					}
					else if (docNode.Name == "sync-wait")
					{
						// A sync-wait is stored too, so SendSyncronousCommmand can push its
						// deadline back.
						this.receivedMessage = doc;
					}
					else
					{
						switch (docNode.Name)
						{
							case "refresh":
								this.ProcessRefreshMessage();
								break;
							case "screen-size":
								this.ProcessScreenSizeMessage(doc);
								break;
							case "battery":
								this.ProcessBatteryMessage(doc);
								break;
							case "radio":
								this.ProcessRadioMessage(doc);
								break;
							case "barcode":
								TerminalManager.ProcessBarcodeEvent(docNode.InnerText);
								break;
							case "card":
								TerminalManager.ProcessCardEvent(docNode);
								break;
							case "key":
								int keyCode;
								if (!Int32.TryParse(docNode.InnerText, out keyCode))
								{
									break;
								}
								TerminalManager.ProcessKeypressEvent(keyCode);
								break;
							case "ping":
								int cpu;
								try
								{
									if (this.cpuCounter == null)
									{
										// A new counter's first NextValue only sets a baseline, so
										// it is read once here and the value sent comes from the
										// next read. Any failure reports cpu as -1.
										this.cpuCounter = new System.Diagnostics.PerformanceCounter();
										this.cpuCounter.CategoryName = "Processor";
										this.cpuCounter.CounterName = "% Processor Time";
										this.cpuCounter.InstanceName = "_Total";
										this.cpuCounter.NextValue();
									}
									cpu = Convert.ToInt32(this.cpuCounter.NextValue());
								}
								catch
								{
									cpu = -1;
								}
								// The pong echoes the ping's inner text next to the CPU load.
								string xmlPong = String.Format("<pong cpu='{0}'>{1}</pong>", cpu, docNode.InnerText);
								SendXmlCommand(xmlPong, false);
								break;
							case "get-time":
								string xmlTime = String.Format("<server-time>{0:yyyyMMdd HHmmss}</server-time>", DateTime.Now);
								SendXmlCommand(xmlTime, false);
								break;
							case "terminal-version":
								this.terminalCEVersion = docNode.InnerText;
								// Replies with the values from SetShopTill; before that call they
								// are null, 0 and 0.
								string xmlAnswer = string.Format("<server-till-code><dbalias>{0}</dbalias><shop>{1}</shop><till>{2}</till></server-till-code>", this.dbAlias, this.shopCode, this.tillCode);
								SendXmlCommand(xmlAnswer, false);
								break;
							case "get-trace-directory-files":
								// The inner text is a number of days, and each *.trace file is
								// named by its date. With 3 days, a file dated 2 days ago is kept
								// and listed with its size in bytes, and one dated 3 days ago is
								// deleted. A name that is not a date throws, and no reply is sent.
								int tracingDays = Convert.ToInt32(docNode.InnerText);
								XmlDocument xmlReply = new XmlDocument();
								XmlElement elemReply = xmlReply.CreateElement("server-trace-files-directory");
								xmlReply.AppendChild(elemReply);
								// The folder is TerminalTraces beside the trace directory, created
								// if it is missing.
								string tracePath = System.IO.Path.GetDirectoryName(Trace.TracePath.TrimEnd('\\')) + "\\TerminalTraces";
								System.IO.Directory.CreateDirectory(tracePath);
								string[] files = System.IO.Directory.GetFiles(tracePath, "*.trace");

								for (int i = 0; i < files.Length; ++i)
								{
									string filePath = files[i];
									string fileNameNoExt = System.IO.Path.GetFileNameWithoutExtension(filePath);
									DateTime fileDay = DateTime.Parse(fileNameNoExt);
									if (fileDay.AddDays(tracingDays) > DateTime.Today)
									{
										XmlElement fileElement = xmlReply.CreateElement("file");
										fileElement.SetAttribute("date", fileNameNoExt);
										System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
										fileElement.InnerText = fileInfo.Length.ToString();
										elemReply.AppendChild(fileElement);
									}
									else
									{
										System.IO.File.Delete(filePath);
									}
								}
								SendXmlCommand(xmlReply.InnerXml, false);
								break;
							case "save-trace-file":
								string traceParent = System.IO.Path.GetDirectoryName(Trace.TracePath.TrimEnd('\\'));
								// Both paths are made absolute before the comparison. A date value
								// that steps out of TerminalTraces, for example through '..',
								// yields another folder, and the message is ignored.
								string traceFolder = System.IO.Path.GetFullPath(string.Format("{0}\\TerminalTraces", traceParent)).TrimEnd('\\');
								string filename = System.IO.Path.GetFullPath(string.Format("{0}\\TerminalTraces\\{1}.trace", traceParent, docNode.SelectSingleNode("date").InnerText));
								if (!string.Equals(System.IO.Path.GetDirectoryName(filename), traceFolder, StringComparison.OrdinalIgnoreCase))
								{
									Trace.Trc("Trace file name outside the terminal traces directory ignored");
									break;
								}
								// Fragment 1 starts the file anew; any other value appends.
								bool append = docNode.SelectSingleNode("fragment").InnerText != "1";
								using (System.IO.StreamWriter file = new System.IO.StreamWriter(filename, append))
								{
									file.Write(docNode.SelectSingleNode("file").InnerText);
								}
								break;
						}
					}
				}
				catch (Exception e)
				{
					// Any failure, a missing child node included, is logged with the full XML, and
					// the message is not acted on further.
					string s = string.Format("Error parsing XML message '{0}'", xml);
					Trace.LogException(e, s);
				}
			}
		}

		public void Terminate()
		{
			// ask terminal to close app
			this.SendXmlCommand("<close-app />", false);

			// Up to 50 rounds of 100 ms, about 5 s. Each round stops the listener, which ends the
			// blocking accept, and aborts the listening thread, until that thread is no longer
			// alive.
			int numTries = 0;
			do
			{
				this.running = false;
				if (this.tcpListener != null)
				{
					this.tcpListener.Stop();
				}
				this.listeningThread.Abort();
				++numTries;
				Thread.Sleep(100);
			} while (numTries < 50 && this.listeningThread.IsAlive);
			this.pingTimer.Dispose();
			// Copied into locals because the client thread and SendMessage can set these fields to
			// null at any time.
			NetworkStream stream = this.clientStream;
			if (stream != null)
			{
				stream.Close();
			}
			TcpClient socket = this.clientSocket;
			if (socket != null)
			{
				socket.Close();
			}
			
		}

		private bool SendMessage(byte[] message)
		{
			// The first 6 bytes of message are reserved for the header and are overwritten below;
			// the payload follows them.
			if (!this.running)
			{
				return false;	// signal the failure to the caller (so that it can act eventually)
			}
		    if (this.clientStream == null)
		    {
				// With no connection the send is lost, so a refresh is requested for when one
				// exists.
				this.refreshNeeded = true;
				return false;	// signal the failure to the caller (so that it can act eventually)
			}
			if (this.refreshNeeded)
			{
				this.refreshNeeded = false;
				TerminalManager.Refresh();
			}

			// The length counts only the payload, in 24 bits big-endian. A 300-byte payload gives
			// 0x00, 0x01, 0x2C, so a payload can hold at most 16,777,215 bytes.
			int messageLength = message.Length - 6;	// header size
			message[0] = 0x5A; //Z
			message[1] = 0xA5;
			message[2] = (byte)((messageLength >> 16) & 0xFF);
			message[3] = (byte)((messageLength >> 8) & 0xFF);
			message[4] = (byte)(messageLength & 0xFF);
			message[5] = 0x96;
			
			try
			{
				// The lock keeps frames from the ping timer, the message handlers and bitmap
				// senders from interleaving. Each write times out after the 5 s set at accept.
				lock (this.sendLock)
				{
					this.clientStream.Write(message, 0, message.Length);
				}
			}
			catch (Exception e)
			{
				string errorCode = GetWinsockErrorCode(e);
				if (errorCode != "Winsock error=10004" || Trace.Level == Trace.TraceLevel.Full)
				{
					Trace.LogException(e, errorCode);
				}
				
				// A failed write drops the connection, so the client thread's loop ends and the
				// next terminal to connect gets a refresh.
				if (this.clientStream != null)
				{
					this.clientStream.Close();
					this.clientStream = null;
				}
				if (this.clientSocket != null)
				{
					this.clientSocket.Close();
					this.clientSocket = null;
				}
				this.refreshNeeded = true;
				TerminalManager.ProcessExceptionEvent(e, "SendMessage");
				return false;	// signal the failure to the caller (so that it can act eventually)
			}
			return true;
		}

		/// <summary>
		/// Reads the header one byte at a time and checks the markers at positions 0, 1 and 5 as
		/// they arrive.
		/// </summary>
		private bool GetMessage(out byte[] messageBytes)
		{
			messageBytes = null;
			byte[] header = new byte[6];
			for (int i = 0; i < 6; ++i)
			{
				// read incoming stream
				if (this.clientStream.Read(header, i, 1) == 0)
				{
					// end of connection
					return false;
				}
				switch (i)
				{
					case 0:
						// A mismatch returns before the rest of the header is read, so the bytes
						// read so far are discarded and the next call scans on from the byte that
						// follows.
						if (header[0] != 0x5A) return false;	// zZ  - a new header should have arrived
						break;
					case 1:
						if (header[1] != 0xa5) return false;
						break;
					case 5:
						if (header[5] != 0x96) return false;

						break;
					default:
						break;
				}
			}

			// read the array of bytes encoded as follows
			// v[2] << 16 | v[3] << 8 | v[4]
			int numBytes = (header[2] << 16) | (header[3] << 8) | (header[4]);
			messageBytes = new byte[numBytes];
			int numBytesRead = 0;
			// Read may return fewer bytes than asked, so this loops until the whole payload has
			// arrived. A 0 return means the peer closed, and the partial payload is discarded.
			while (numBytesRead < numBytes)
			{
				int read = this.clientStream.Read(messageBytes, numBytesRead, numBytes - numBytesRead);
				if (read == 0)
				{
					// end of connection
					return false;
				}
				numBytesRead += read;
			}
			return true;
		}

		private void ProcessRefreshMessage()
		{
			TerminalManager.Refresh();
		}

		private void ProcessScreenSizeMessage(XmlDocument doc)
		{
			XmlNode docNode = doc.DocumentElement;
			if (docNode == null)
			{
				return;
			}
			XmlNode nodeW = docNode.SelectSingleNode("width");
			XmlNode nodeH = docNode.SelectSingleNode("height");
			// Both width and height are required. A non-numeric value throws and is logged by
			// ProcessMessage.
			if (nodeW != null && nodeH != null)
			{
				TerminalManager.ChangeScreenSize(Convert.ToInt32(nodeW.InnerText), Convert.ToInt32(nodeH.InnerText));
			}
		}

		private void ProcessBatteryMessage(XmlDocument doc)
		{
			XmlNode docNode = doc.DocumentElement;
			if (docNode == null)
			{
				return;
			}

			int batteryLevel;
			if (Int32.TryParse(docNode.InnerText, out batteryLevel))
			{
				TerminalManager.ShowBatteryLevel(batteryLevel);
			}
		}

		private void ProcessRadioMessage(XmlDocument doc)
		{
			XmlNode docNode = doc.DocumentElement;
			if (docNode == null)
			{
				return;
			}

			int radioLevel;
			if (Int32.TryParse(docNode.InnerText, out radioLevel))
			{
				TerminalManager.ShowRadioLevel(radioLevel);
			}
		}

		private void ProcessMouseMessage(byte[] message)
		{
			// Coordinates are 16-bit big-endian: 'M', 0x01, 0x2C, 0x00, 0x50, 1 gives x 300, y 80
			// and a press. Any nonzero last byte means down.
			int x = (message[1] << 8) | message[2];
			int y = (message[3] << 8) | message[4];
			bool down = message[5] != 0;

			Trace.TrcFull("MouseMessage: X={0}, Y={1}, down={2}", x, y, down);

			TerminalManager.MouseClick(x, y, down);
		}

		public void SendBitmap(int x, int y, Bitmap bmp)
		{
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();

			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			bool ok = false;
			int numTries = 0;

			// Saving is retried up to five times, 50 ms apart, and the stream is emptied before
			// each try so a half-written image is not kept.
			while (!ok && numTries < 5)
			{
				// beware, there could be an exception due to race conditions
				try
				{
					ms.SetLength(0);
					bmp.Save(ms, this.imageFormat);
					ms.Flush();
					ms.Position = 0;
					ok = true;
				}
				catch (Exception)
				{
					Thread.Sleep(50);
					++numTries;
				}
			}

			// The frame holds 6 header bytes filled by SendMessage, then 'B', x and y as 16-bit
			// big-endian values, a zero byte and the encoded image. Only the low 16 bits of x and
			// y are sent.
			byte[] message = new byte[12 + ms.Length];
			message[6] = (byte)'B';
			message[7] = (byte)((x >> 8) & 0xFF);
			message[8] = (byte)(x & 0xFF);
			message[9] = (byte)((y >> 8) & 0xFF);
			message[10] = (byte)(y & 0xFF);
			message[11] = 0;   // server index 
			ms.Read(message, 12, (int)ms.Length);

			if (this.traceBitmaps)
			{
				// Each trace file gets a timestamp later than the previous one, moved on by 1 ms
				// if the clock has not passed it, so two bitmaps in the same millisecond do not
				// share a file name.
				this.lastBitmapTrace = this.lastBitmapTrace >= DateTime.Now ? this.lastBitmapTrace.AddMilliseconds(1) : DateTime.Now;
				System.IO.Directory.CreateDirectory("BitmapTrace");
				using (System.IO.FileStream fs = new System.IO.FileStream(String.Format(@"BitmapTrace\{0:HH-mm-ss-fff}_x{1}_y{2}.{3}", lastBitmapTrace, x, y, this.imageFormat), System.IO.FileMode.Create))
				{
					ms.WriteTo(fs);
				}
			}

			Trace.TrcFull("BitmapMessage: X={0}, Y={1}, size={2}, prepared in {3}ms", x, y, ms.Length, watch.ElapsedMilliseconds);

			// The result is ignored: a bitmap sent while disconnected is lost, and only the
			// refresh request remains.
			this.SendMessage(message);
		}

		public void SendBeep(int beepType)
		{
			string xmlAnswer = String.Format("<beep>{0}</beep>", beepType);
			SendXmlCommand(xmlAnswer, false);
		}

		/// <summary>
		/// With retry set, the command is resent every 2 s until SendMessage reports success;
		/// without it, one attempt is made.
		/// </summary>
		public void SendXmlCommand(string command, bool retry)
		{
			while (true)
			{
				Trace.Trc("Terminal to client:\n{0}\n*******************", command);
				byte[] outMessage = Encoding.UTF8.GetBytes(command);
				byte[] veryOutMessage = new byte[6 + outMessage.Length];
				outMessage.CopyTo(veryOutMessage, 6);
				// stop when sent or when no retry is requested
				// otherwise, retry until sent
				if (this.SendMessage(veryOutMessage) || !retry)
				{
					break;
				}
				Thread.Sleep(2000);
			}
		}

		private string dbAlias;
		private int shopCode;
		private int tillCode;

		internal void SetShopTill(string alias, int shop, int till)
		{
			this.dbAlias = alias;
			this.shopCode = shop;
			this.tillCode = till;
		}

		/// <summary>
		/// Set when a send finds no connection or a connection fails. The next accept, or the next
		/// send that finds a stream, clears it and calls TerminalManager.Refresh.
		/// </summary>
		private bool refreshNeeded = false;
		/// <summary>
		/// The root element name that ProcessMessage stores into receivedMessage instead of
		/// handling it; null outside SendSyncronousCommmand.
		/// </summary>
		private string waitForMessage = null;
		private XmlDocument receivedMessage = null;

		private System.Diagnostics.PerformanceCounter cpuCounter;
		private string terminalCEVersion;
		private const int headerSize = 6;
		private readonly TcpListener tcpListener;
		private readonly Thread listeningThread;
		private Thread clientThread;
		private bool running;
		private TcpClient clientSocket;
		private NetworkStream clientStream;
		private readonly System.Threading.Timer pingTimer;
		private readonly object sendLock = new object();
		private readonly bool traceBitmaps;
		private readonly ImageFormat imageFormat;
		private DateTime lastBitmapTrace;

		/// <summary>
		/// Sends the command, then polls every 100 ms, pumping UI messages, until a reply whose
		/// root element is expectedAnswer arrives or timeout seconds pass, and returns
		/// receivedMessage at that point. Each sync-wait restarts the wait: with timeout 10, a
		/// sync-wait at 8 s moves the deadline to 18 s.
		/// </summary>
		public XmlDocument SendSyncronousCommmand(string command, string expectedAnswer, int timeout)
		{
			this.SendXmlCommand(command, false);

			DateTime dt = DateTime.Now.AddSeconds(timeout);
			this.waitForMessage = expectedAnswer;
			this.receivedMessage = null;
			while (dt > DateTime.Now)
			{
				if (this.receivedMessage != null && this.receivedMessage.DocumentElement != null)
				{
					// break on the received message
					if (this.receivedMessage.DocumentElement.Name != "sync-wait")
					{
						break;
					}
					dt = DateTime.Now.AddSeconds(timeout);
					this.receivedMessage = null;
				}
				Application.DoEvents();
				Thread.Sleep(100);
			}
			this.waitForMessage = null;
			return this.receivedMessage;
		}
	}
}
