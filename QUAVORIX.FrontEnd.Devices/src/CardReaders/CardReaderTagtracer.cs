/*
 * Polls a serial contactless reader using text commands and text answers ending in a line feed.
 * While initPending is set, PollReader first runs an init exchange, then sends the detection
 * command; a missing or "?" answer re-arms init for the next tick. A new eight-character answer is
 * followed by a command carrying the configured key. Depending on the reply, two data blocks are
 * read and joined into the track, or detection is repeated. lastCardRead is shared with Eject, and
 * CardWrite refuses every write.
 */
using System;
using System.Diagnostics;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderTagtracer : ICardReader
	{
        /// <summary>
        /// This is true at start and after any failed or "?" detection. It is cleared once the init
        /// command gets any other answer.
        /// </summary>
        private bool initPending = true;
		private SerialPort port = null;
		private PollTimer timer = null;
		private bool readOnly = false;
		private readonly string key;
		/// <summary>
		/// The eight-character id last reported. A later "N" answer clears it and raises a null
		/// event.
		/// </summary>
		private string lastCardRead = null;
        private int index = 0;

		public event CardReaderEvent CardEvent;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public CardReaderTagtracer(IniValue param)
		{
			port = new SerialPort(param.ValueOf("Port", null), "Card reader Tagtracer", SerialPort.Handshaking.None);		

            // The key is uppercased, must be 14 characters, and is appended as-is to the "6F03"
            // command.
            this.key = param.ValueOf("Key", "AAA0A1A2A3A4A5").ToUpper();
            if (this.key.Length != 14){
				throw new Exception("Tagtracer key lenght must be 14 chars long, Example: 'AAA0A1A2A3A4A5'");
            }

			this.readOnly = (param.ValueOf("ReadOnly", "NO").ToUpper() == "YES");

			timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 200);
			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
		}

		~CardReaderTagtracer()
		{
			Close();
		}

		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			if (port != null)
				port.Close();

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

		public bool Eject()
		{
			return lastCardRead == null;
		}

        /// <summary>
        /// Every write is refused with DoNotWriteAgain and Abort.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
            info.WriteCardResult = CardInfo.WriteResult.DoNotWriteAgain;
        }

        /// <summary>
        /// Collects characters up to the line feed. The first character gets the caller's timeout
        /// and each later one gets 100 ms. Control characters below 32, including CR and LF, are
        /// dropped, so "1234ABCD\r\n" yields "1234ABCD". Any timeout returns null, even when part
        /// of an answer has arrived.
        /// </summary>
        private string ReadAnswer(int timeout)
		{
			string result = "";
			char ch;
			do
			{
				if (!port.Read(out ch, timeout))
				{
					if (result == "")
						Trace.Trc("Tagtracer: no answer");
					else
						Trace.Trc("Tagtracer: incomplete answer received '{0}'", result);

					return null;
				}
				timeout = 100;

				if (ch >= 32)
					result += ch;
			}
			while (ch != '\n');

			if (result == "N") // no card
				Trace.TrcFull("Tagtracer->N");
			else
				Trace.Trc("Tagtracer->{0}", result);

			return result;
		}

		private void PollReader(object o)
		{
			// Old input is cleared so it is not read as the answer to this tick's commands.
			port.ClearBuffers();

            if (this.initPending)
            {
                Trace.Trc("Tagtracer<-3B\\n");
                port.Send("3B\r");
                string ansInit = ReadAnswer(2000);
                // Any answer other than "?" counts as a successful init. A 500 ms pause follows,
                // and detection runs in the same tick.
                if (ansInit != null && ansInit != "?")
                {
                    Thread.Sleep(500);
                    this.initPending = false;
                }
                else
                    return;
            }

			port.Send("36");  // detection command
            Trace.TrcFull("Tagtracer<-36");

			string answer = ReadAnswer(1000);
			if (answer == null)
			{
				this.initPending = true;
				return;
			}

			// Both null and "?" re-arm init without touching lastCardRead, so a card present
			// before is not reported as removed.
			if (answer == "?")
			{
				this.initPending = true;
				return;
			}
			if (answer == "N")
			{
				if (lastCardRead != null)
				{
					Trace.Log("Tagtracer: Card removed");
					lastCardRead = null;
					CardEvent(null);
				}
			}
			else if ((answer.Length == 8) && (answer != lastCardRead))
			{
				// Answers other than "N" whose length is not 8 are ignored, and an id equal to
				// lastCardRead raises nothing.
				Trace.Trc("Tagtracer: Card {0} read", answer);

				port.Send("6F03" + key);
                Trace.Trc("Tagtracer<-6F03+KEY");

                string mifCardType = ReadAnswer(1000);

				string trackRead;
                CardInfo cardInfo;

                // For "L", two blocks of 32 hex digits are read. A missing or wrong-length block
                // abandons the poll without recording the id, so the next tick repeats the whole
                // sequence.
                if (mifCardType == "L")
                {
                    //--> INSERIMENTO CHIAVE IN SETTORE 12 - BLOCCO 4
                    port.Send("B50C");
                    Trace.Trc("Tagtracer<-B50C");

                    string sector12cell4 = ReadAnswer(1000);
                    if (sector12cell4 == null || sector12cell4.Length != 32)
                        return;

                    //--> INSERIMENTO CHIAVE IN SETTORE 13 - CAMPO 0
                    port.Send("B50D");
                    Trace.Trc("Tagtracer<-B50D");

                    string sector13cell0 = ReadAnswer(1000);
                    if (sector13cell0 == null || sector13cell0.Length != 32)
                        return;

                    // The track is the id followed by the two decoded blocks, separated by dots.
                    trackRead = string.Format("{0}.{1}.{2}", answer, ConvertBlock(sector12cell4), ConvertBlock(sector13cell0));
                }
                else if (mifCardType == "F")
                {
                    //-->DOPO AVER DATO COMANDO DI SCRITTURA AD UNA CARTA IL LETTORE VISUALIZZA "F", PER FORZARE
                    //  LA RILETTURA DELLA CARTA DATO IL COMANDO 36
                    port.Send("36");
                    Trace.TrcFull("Tagtracer<-36 after F");

                    answer = ReadAnswer(1000);

                    //--> CARTA TROPPO LONTANA
                    if (answer == null || answer == "N" || answer.Length != 8)
                        return;

                    // The reread id becomes both the track and the value stored in lastCardRead.
                    trackRead = answer;
                }
                else
                    return;

				lastCardRead = answer;

				cardInfo = new CardInfo(Index, true);
				cardInfo.Tracks[0] = trackRead;
				Trace.Log("Tagtracer track:'{0}'", cardInfo.Tracks[0]);

				CardEvent(cardInfo);
			}
		}

		/// <summary>
		/// Decodes pairs of hex digits into characters, stopping at the first 00 byte, so
		/// "4142430000" gives "ABC".
		/// </summary>
		private string ConvertBlock(string hexData)
		{
			string result = "";
			for (int i = 0; i < hexData.Length; i += 2)
			{
				byte b = Byte.Parse(hexData.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				if (b == 0)
					break;
                result += ((char)b).ToString();
            }

			return result;
		}
	}
}
