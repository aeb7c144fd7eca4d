/*
 * Drives a serial fiscal printer through a framed text protocol, and also registers itself with
 * the owner as cash drawer, customer display and slip printer when the settings ask for it. The
 * constructor reads the settings and picks a model variant, which sets timeouts, text widths and
 * print pitch. It then queries the serial number and firmware and may check the electronic
 * journal's remaining space. Every command passes through SendFrame, which wraps SendFrameNoCheck
 * (framing, checksum, ACK/NAK handshake, rolling frame number) and turns ERR answers into operator
 * messages, paper recovery or exceptions. Fiscal bills follow the base class's call order:
 * OpenFiscalBill clears leftovers, the print methods send lines, PrintPayment only buffers
 * payments, and CloseFiscalBill sends those payments sorted, closes the bill and reads back its
 * number.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
	/// <summary>
	/// The fiscal, drawer, display and slip functions all talk over the same port and share the
	/// same frame counter, so every exchange through any interface goes through the same SendFrame
	/// path.
	/// </summary>
	public class PrinterKR211 : FiscalPrinterBase, IDrawer, IDisplay, ISlipPrinter
	{
		#region Fields and Constructors

		/// <summary>
		/// Close and the finalizer set this to null, so no command may be sent after Close.
		/// </summary>
		private SerialPort port;
		private readonly int numDrawers;
		/// <summary>
		/// Two-digit counter written into every outgoing frame. It advances modulo 100 after each
		/// acknowledged attempt and resets to 0 after a NAK or a missing acknowledgement.
		/// </summary>
		private int frameNum;

		private readonly string fiscalPrinterName;
		/// <summary>
		/// Reply timeout in milliseconds from "AnswerTimeout". A value of 0 makes the constructor
		/// choose a model default of 3000, 6000 or 10000.
		/// </summary>
		private readonly int answTimeout;
		/// <summary>
		/// Stays at the first enum value, KR211, whenever no branch of the constructor assigns it,
		/// which includes names ending in 215 and names containing KUBE.
		/// </summary>
		private PrinterType currentType;
		/// <summary>
		/// True only while ISlipPrinter.Print is running. While it is set, error 16 in SendFrame
		/// throws FiscalException instead of running paper recovery, so the slip loop can ask the
		/// operator to retry.
		/// </summary>
		private bool invoiceInProgress;
		/// <summary>
		/// Pitch digit placed before every PrintText and PrintTextBeforeClosing line. It is "1"
		/// except for K3F and VKP80II, which use "3".
		/// </summary>
		private readonly string defaultPitch;
		/// <summary>
		/// Set only in the KUBE/K3-F/VKP80II branch and 0 elsewhere. With 3, CheckPaperStatus warns
		/// on one near-end check in three. With 1 or 0, it warns on every check.
		/// </summary>
		private readonly int paperNearEndMessageFrequency;
		private readonly bool manageFiscalInvoices;

		/// <summary>
		/// Frame delimiters and handshake bytes: STX opens a frame, ETX ends it, and the printer
		/// answers each sent frame with ACK or NAK before its reply frame.
		/// </summary>
		private const char STX = '\x02';
		private const char ETX = '\x03';
		private const char ACK = '\x06';
		private const char NAK = '\x15';

		/// <summary>
		/// A barcode longer than this is replaced by an empty string rather than shortened, which
		/// keeps its length within the two-digit field.
		/// </summary>
		private const int MAX_BARCODE_LENGTH = 40;
		/// <summary>
		/// Caps the header lines written by SetBillHeader and bounds the old line count accepted
		/// from the 6801 reply.
		/// </summary>
		private const int KR211_MAX_HEADER_LINES = 6;

		/// <summary>
		/// True only when "PrintInvoices" is "true" in the KUBE/K3-F/VKP80II branch. It makes
		/// VoidOpenBills read status with 1016, which also reports open invoices.
		/// </summary>
		public override bool ManagesFiscalInvoices => this.manageFiscalInvoices;

		/// <summary>
		/// Reads the keys Port, Drawers, AnswerTimeout, KioskMode, CheckEJ, PrintInvoices,
		/// PaperNearEndMessageFrequency and Display. InitPrinter talks to the printer before
		/// returning, and its 1008 and 1013 queries are resent without limit, so construction does
		/// not finish until the printer answers them.
		/// </summary>
		public PrinterKR211(DevManager owner, IniValue param, string printerName)
		  : base(owner)
		{
			string previousValue;

			this.defaultPitch = "1";

			this.canFormatNonFiscalLines = true;

			// Upper-casing makes every model check below case-insensitive. For example, "k3-f"
			// selects the K3F variant.
			this.fiscalPrinterName = printerName.ToUpper();
			this.port = new SerialPort(
			  param.ValueOf("Port", null),
			  "Stampante " + this.fiscalPrinterName,
			  SerialPort.Handshaking.None);
			// int.Parse throws on a non-numeric setting, so "Drawers" and "AnswerTimeout" must be
			// plain integers or absent.
			this.numDrawers = int.Parse(param.ValueOf("Drawers", "0"));
			this.answTimeout = int.Parse(param.ValueOf("AnswerTimeout", "0"));

			payments = new List<TmpPayment>();

			if (this.numDrawers > 0)
			{
				Trace.Log("Added drawer on printer");
				Owner.AddDrawer(this);
			}
			previousValue = param.ValueOf("KioskMode", null);

			// Defaults to yes. It is forced off for names ending in 99, where
			// CheckElectronicJournal would return at once anyway.
			bool checkEJ = param.ValueOf("CheckEJ", "Yes").ToUpper() == "YES";

			// Model choice by name, tested in this order: a name ending in 215 gets a 10000 ms
			// default; KUBE, K3-F or VKP80II get 6000 ms; a name ending in 99 becomes KR99 with
			// 3000 ms; any other name gets 3000 ms. Each default applies only while answTimeout is
			// still 0.
			if (!this.fiscalPrinterName.EndsWith("215"))
			{
				if (fiscalPrinterName.Contains("KUBE") ||
					fiscalPrinterName == ("K3-F") ||
					fiscalPrinterName == ("VKP80II"))
				{
					if (this.answTimeout == 0) this.answTimeout = 6000;

					if (fiscalPrinterName == ("K3-F"))
					{
						this.currentType = PrinterType.K3F;
						this.defaultPitch = "3";
					}
					else
						if (fiscalPrinterName == ("VKP80II"))
					{
						this.currentType = PrinterType.VKP80II;
						this.defaultPitch = "3";
					}

					// Besides enabling invoice handling, this registers the object with the owner
					// as slip printer, which routes ISlipPrinter.Print here.
					previousValue = param.ValueOf("PrintInvoices", "");
					if (previousValue.ToLower() == "true")
					{
						Trace.Log("Added as SlipPrinter");
						if (this.answTimeout == 0) this.answTimeout = 10000;
						Owner.AddSlipPrinter(this);
						this.manageFiscalInvoices = true;
					}

					paperNearEndMessageFrequency = SafeConvert.ToInt32(param.ValueOf("PaperNearEndMessageFrequency", "1"));
				}
				else
					if (fiscalPrinterName.EndsWith("99"))
				{
					if (answTimeout == 0) answTimeout = 3000;

					currentType = PrinterType.KR99;

					checkEJ = false;
				}
				else
					if (answTimeout == 0) answTimeout = 3000;
			}
			else
				if (answTimeout == 0) answTimeout = 10000;

			// Every model gets 42 characters per line. maxTextLength is 32 for KR99, K3F and
			// VKP80II and 21 otherwise, and VoidOpenBills picks its wording of the warning by
			// testing maxTextLength > 21.
			CharsPerLine = 42;

			if (currentType == PrinterType.KR99 || currentType == PrinterType.K3F || currentType == PrinterType.VKP80II)
			{
				maxTextLength = 32;
			}
			else
			{
				maxTextLength = 21;
			}

			if (param.ValueOf("Display", "no").ToUpper() == "YES")
			{
				Trace.Log("Added display on printer");
				Owner.AddDisplay(this);
			}

			// Runs last, because ReadFirmwareVersion and the EJ check depend on currentType, which
			// must already be set.
			InitPrinter(checkEJ);
		}

		/// <summary>
		/// Releases the port when Close was never called. After Close, port is null and nothing is
		/// done.
		/// </summary>
		~PrinterKR211()
		{
			if (port != null)
			{
				port.Close();
				port = null;
			}
		}

		/// <summary>
		/// Nulling the port makes a second Close a no-op.
		/// </summary>
		public override void Close()
		{
			base.Close();

			if (port != null)
			{
				port.Close();
				port = null;
			}
		}

		/// <summary>
		/// Every reply returned by GetFrame begins with the echoed four-character command code,
		/// which is why the payload is read from Substring(4).
		/// </summary>
		private void InitPrinter(bool checkEJ)
		{
			string answ;

			// Get serial number
			SendFrame("1008", out answ);
			SerialNumber = answ.Substring(4);
			Trace.Log($"{fiscalPrinterName} Serial number: '{SerialNumber}'");

			// Get firmware version
			SendFrame("1013", out answ);
			// Firmware parsing takes the last space-separated word and splits it at the first dot.
			// "V 1.44" gives major 1 and minor 44. "2.1.3" sets major 2, then fails on minor
			// "1.3", so the catch leaves both null, which UseVKPAdvancedCommands treats as not
			// blocking.
			answ = answ.Substring(4).ToUpper();
			Trace.Log($"{fiscalPrinterName} Firmware version: '{answ}'");
			try
			{
				string versionString = answ.TrimEnd();
				int i = versionString.LastIndexOf(" ");
				if (i > 0)
				{
					versionString = versionString.Substring(i + 1);
				}
				i = versionString.IndexOf(".");
				if (i > 0)
				{
					firmwareVersionMajor = Convert.ToInt32(versionString.Substring(0, i));
					firmwareVersionMinor = Convert.ToInt32(versionString.Substring(i + 1));
				}
			}
			catch
			{
				firmwareVersionMajor = null;
				firmwareVersionMinor = null;
			}
			firmwareVersion = ReadFirmwareVersion(answ.TrimEnd());

			// The journal counts are discarded here. Only the operator warning that
			// CheckElectronicJournal may show has an effect.
			if (checkEJ)
			{
				int numClosings, numLines;
				CheckElectronicJournal(out numClosings, out numLines);
			}
		}

		/// <summary>
		/// For K3F the regex captures the dotted number after the words, so "K3F 3.2.40" yields
		/// "3.2.40" and keeps the whole string as the raw value that
		/// GetQrCodeFeatureFirmwareVersion tests. Other models use the same major.minor split as
		/// InitPrinter with an empty raw value. Any exception yields a default FirmwareVersion and
		/// a log line.
		/// </summary>
		private FirmwareVersion ReadFirmwareVersion(string versionString)
		{
			FirmwareVersion ver = new FirmwareVersion();

			try
			{
				if (this.currentType == PrinterType.K3F)
				{
					Regex versionRegexp = new Regex(@"[\w\s]+\s+([\d.]+)");

					Match match = versionRegexp.Match(versionString);
					if (match is not null && match.Groups is not null && match.Groups.Count > 1)
					{
						ver = new FirmwareVersion(versionString, match.Groups[1].ToString());
					}
				}
				else
				{
					int i = versionString.LastIndexOf(" ");
					if (i > 0)
					{
						versionString = versionString.Substring(i + 1);
					}
					i = versionString.IndexOf(".");
					if (i > 0)
					{
						int m = Convert.ToInt32(versionString.Substring(0, i));
						int n = Convert.ToInt32(versionString.Substring(i + 1));
						ver = new FirmwareVersion("", new List<int>() { m, n });
					}
				}
			}
			catch (Exception)
			{
				ver = new FirmwareVersion();
				Trace.Log("Unable to parse FirmwareVersion for {0} from string {1}", currentType, versionString);
			}

			return ver;
		}

		#endregion
		#region Communication

		/// <summary>
		/// Waits up to timeout for STX, then up to 500 ms for the rest up to ETX. The frame holds a
		/// two-digit frame number, one flag character, the payload and a two-digit checksum. The
		/// printer gets ACK on a good checksum and NAK on a bad one. The method returns false on a
		/// missing STX, an incomplete read or a checksum mismatch, and only a missing STX shows an
		/// operator message.
		/// </summary>
		private bool GetFrame(out string answ, int timeout)
		{
			answ = "";
			char ch;
			if (!this.port.WaitFor(out ch, timeout, STX))
			{
				Trace.Trc("{0}: No answer (STX)", this.fiscalPrinterName);
				Owner.MsgError("Il registratore fiscale non risponde");

				return false;
			}

			if (this.port.Read(out answ, 500, ETX))
			{
				int receivedChecksum;

				// The last two characters before ETX are the decimal checksum. A frame too short
				// for the frame number, flag and checksum is refused like one without checksum.
				if (answ.Length < 5 || !int.TryParse(answ.Substring(answ.Length - 2, 2), out receivedChecksum))
				{
					Trace.Trc("{0}->Unexpected answer without checksum '{1}'", fiscalPrinterName, answ);
					return false;
				}

				answ = answ.Substring(0, answ.Length - 2);

				// The checksum is the sum of the character codes of everything before it, frame
				// number and flag included, modulo 100, the same rule SendFrameNoCheck uses for
				// outgoing frames.
				int calculatedChecksum = 0;
				for (int i = 0; i < answ.Length; i++)
				{
					calculatedChecksum += answ[i];
				}
				calculatedChecksum %= 100;

				// The frame number and flag are stripped only after the checksum is computed,
				// because the checksum covers them.
				answ = answ.Substring(3);

				if (receivedChecksum == calculatedChecksum)
				{
					Trace.Trc("{0}->'{1}'", fiscalPrinterName, answ);
					this.port.Send(PrinterKR211.ACK);
					return true;
				}

				this.port.Send(PrinterKR211.NAK);
				Trace.Trc("{0}->ChecksumError: Expected {1}, Arrived {2} '{3}'", fiscalPrinterName, calculatedChecksum, receivedChecksum, answ);
			}
			else
			{
				Trace.Trc("{0}->Incomplete answer '{1}'", fiscalPrinterName, answ);
			}
			return false;
		}

		/// <summary>
		/// Used only by the logo transfer, so that a persistently bad reply frame there gives up
		/// after three tries instead of retrying forever.
		/// </summary>
		private readonly int maxRetrySendCommand = 3;
		/// <summary>
		/// Sends one command and returns the raw reply without interpreting "ERR" answers. After a
		/// NAK or no acknowledgement, a self-ordering till throws UnrecoverableFiscalException for
		/// any command other than 1008 and 1013. In every other case the frame counter resets to 0
		/// and the command is resent without limit. The buffers are cleared once, before the first
		/// attempt.
		/// </summary>
		private void SendFrameNoCheck(string command, out string answ, int timeout, int maxRetry = 0)
		{
			this.port.ClearBuffers();
			answ = "";
			int retry = 0;
			while (true)
			{
				char answeringByte;

				// Build frame
				string toSend = STX + string.Format("{0:00}", this.frameNum) + "0" + command;
				int checkSum = 0;
				for (int i = 1; i < toSend.Length; i++)
				{
					checkSum += toSend[i];
				}
				checkSum %= 100;
				toSend += string.Format("{0:00}", checkSum) + ETX;
				Trace.Trc("{0}<-'{1}'", fiscalPrinterName, command);
				this.port.Send(toSend);

				if (this.port.WaitFor(out answeringByte, timeout, ACK, NAK))
				{
					if (answeringByte == PrinterKR211.ACK)
					{
						try
						{
							// maxRetry counts only acknowledged attempts whose reply frame failed.
							// With maxRetry 3, the third such failure ends the loop, and answ
							// keeps whatever the failed GetFrame left in it. With 0, the command
							// is resent until a good reply arrives.
							if (this.GetFrame(out answ, timeout) || (maxRetry > 0 && ++retry >= maxRetry)) break;
						}
						finally
						{
							// In finally, so the counter moves on after every acknowledged
							// attempt, whether the reply frame was good or not.
							this.frameNum++;
							this.frameNum %= 100;
						}
					}
					else
					{
						Trace.Trc("{0}->NAK received", fiscalPrinterName);
						Owner.MsgError("Errore nella ricezione del comando (NAK ricevuto)");

						// The two startup identity queries are exempt, so a self-ordering till can
						// still start while the printer is slow to answer.
						if ((this.Owner.TillData.TillType == DbTill.Types.SelfOrdering) &&
							(command != "1008") &&
							(command != "1013"))
						{
							throw new UnrecoverableFiscalException();
						}

						else
						{
							this.frameNum = 0;
						}
					}
				}
				else
				{
					Trace.Trc("{0}->No answer (ACK/NAK)", fiscalPrinterName);
					Owner.MsgError("Il registratore fiscale non risponde");
					if ((this.Owner.TillData.TillType == DbTill.Types.SelfOrdering) &&
						(command != "1008") &&
						(command != "1013"))
					{
						throw new UnrecoverableFiscalException();
					}
					else
					{
						this.frameNum = 0;
					}
				}
			}
		}
		/// <summary>
		/// Replies of the form "ERRnn" are handled here. Code 99 is replaced by the three-digit
		/// code read from the 1015 reply. Code 16 runs a status query and a recovery command, then
		/// resends. For any other code, the action character in errorsList decides: ' ' throws, '+'
		/// returns with answ still holding the ERR text, and '-' resends. A code missing from the
		/// list keeps action ' ' and throws.
		/// </summary>
		private void SendFrame(string command, out string answ, int timeout)
		{
			do
			{
				this.SendFrameNoCheck(command, out answ, timeout);
				if (!answ.StartsWith("ERR")) return;

				// int.Parse throws if the two characters after "ERR" are not digits, and that
				// exception propagates to the caller.
				int errCode = int.Parse(answ.Substring(3, 2));
				if (errCode == 99)
				{
					this.SendFrameNoCheck("1015", out answ, timeout);
					errCode = int.Parse(answ.Substring(7, 3));
				}
				if (errCode == 16)
				{
					this.SendFrameNoCheck("1009", out answ, timeout);
					if (currentType == PrinterType.KR99)
					{
						// The KR99 status digit at position 5 selects one operator message, then
						// the fixed recovery command is sent before the original command is
						// resent.
						switch (answ[5])
						{
							case '1': Owner.MsgError("Fine carta giornale"); break;
							case '2': Owner.MsgError("Fine carta scontrino"); break;
							case '3': Owner.MsgError("Connettore giornale staccato"); break;
							case '4': Owner.MsgError("Connettore scontrino staccato"); break;
							case '5': Owner.MsgError("Errore temperatura testina giornale"); break;
							case '6': Owner.MsgError("Errore temperatura testina scontrino"); break;
							case '7': Owner.MsgError("Stampante offline"); break;
							case '8': Owner.MsgError("Testina scontrino sollevata"); break;
							case '9': Owner.MsgError("Testina giornale sollevata"); break;
						}

						this.SendFrameNoCheck("700131", out answ, timeout);
					}
					else
					{
						// During a slip invoice, the exception leaves the retry decision to
						// ISlipPrinter.Print instead of resending here.
						if (invoiceInProgress)
						{
							throw new FiscalException();
						}
						else
						{
							if (answ[4] == '1') Owner.MsgError("Coperchio stampante aperto");
							if (answ[5] == '1')
							{
								Owner.MsgError("Fine carta scontrino");
								this.SendFrameNoCheck("700111", out answ, timeout);
							}
						}
					}
				}
				else
				{
					string errDesc = "";
					char action = ' ';
					// Each entry is a three-digit code, an action character and a description.
					// "005+Non possibile" gives code 5, action '+' and the text "Non possibile".
					// The search is linear and stops at the first match.
					for (int i = 0; i < this.errorsList.Length; i++)
					{
						if (int.Parse(this.errorsList[i].Substring(0, 3)) == errCode)
						{
							action = this.errorsList[i][3];
							errDesc = this.errorsList[i].Substring(4);
							break;
						}
					}
					// Placed before the message, so KR99 errors on these queries stay silent and
					// the ERR text is returned to the caller.
					if (currentType == PrinterType.KR99 && (command == "1013" || command.StartsWith("1002")))
					{
						return;
					}
					this.Owner.MsgError($"Errore stampante #{errCode}\n{errDesc}");
					if (action == ' ')
					{
						throw new UnrecoverableFiscalException();
					}
					else
						if (action == '+') return;
				}
			} while (this.Owner.TillData.TillType != DbTill.Types.SelfOrdering || (command == "1008") || (command == "1013"));
			// The loop resends for any till that is not self-ordering, and for 1008 and 1013 on
			// every till. A self-ordering till reaches this throw after one failed round on any
			// other command.
			throw new UnrecoverableFiscalException();
		}
		private void SendFrame(string command, out string answ)
		{
			this.SendFrame(command, out answ, this.answTimeout);
		}
		private void SendFrame(string command)
		{
			this.SendFrame(command, out string answ, this.answTimeout);
		}

		/// <summary>
		/// Order does not matter to the lookup. The fourth character of each entry must be ' ', '+'
		/// or '-', because SendFrame reads it as the action.
		/// </summary>
		private readonly string[] errorsList =
		{
			"000 Errore sconosciuto",
			"001 Non presente",
			"002 Errore ricezione da memoria fiscale",
			"003 Valore non valido",
			"004-Errore interno",
			"005+Non possibile",
			"006 Errore matricola in memoria fiscale",
			"007 Errore scritta 'TOTALE' in stringa",
			"008 Comando già in corso",
			"009 Raggiunto limite buffer operazione",
			"010 Overflow totale",
			"011 Importo ricevuto non congruente",
			"012 Data antecedente all'ultima in MF",
			"013 Data non valida",
			"014 Data di conferma diversa dalla precedente",
			"015 Scrittura ripristino in MF non riuscita",
			"016-Errore stampante o errore fine carta",
			"017 Slip non collegata",
			"018 Errore lettura ragione sociale da MF",
			"019 Scrittura chiusura in MF non riuscita",
			"020 Offline",
			"021-Documento in corso",
			"022 Date invalide nella richiesta",
			"023 Totale transazione negativo",
			"024 Lunghezza comando invalida",
			"025 Pagamento incompleto",
			"026+Procedura interrotta dall' utente",
			"030 DGFE esaurito",
			"031+DGFE quasi esaurito",
			"032 Inizializzazione DGFE non possibile",
			"033-DGFE non presente",
			"034 Dati DGFE non congruenti",
			"035 Memoria fiscale disconnessa",
			"036 Nessun dato DGFE nell'intervallo",
			"037-Coperchio aperto",
			"038 DGFE non omologato",
			"039 La SD MMC non è utilizzabile perchè protetta da password",
			"040 Record DGFE non presente",
			"050 Memoria fiscale non presente",
			"051 Memoria fiscale piena",
			"052 Jumper HINIT inserito",
			"053 Memoria fiscale già attivata",
			"054 Chiusura fiscale richiesta",
			"055+Modo training attivo",
			"056 Display non presente",
			"057 Data-Ora non settata",
			"059 Dispositivo non fiscalizzabile",
			"060+Dispositivo non serializzato",
			"062+Ricezione dati in corso",
			"063+Transazione fallita EFT Pos",
			"064-Coperchio aperto",
			"065 Errore alimentazione testina",
			"066+Errore temperatura testina",
			"067 Errore taglierina o errore sistema operativo",
			"068 Testina scollegata",
			"078 Carta inceppata",
			"100 Codice errore sconosciuto",
			"101 Memoria esaurita",
			"102 Superata capacità TOTALE",
			"103 Tasto non associato",
			"116 Funzione non implementata",
			"117 Funzione non ammessa",
			"118 Impostazione errata",
			"119 Data errata",
			"120 Eliminazione impossibile",
			"121 Sconto errato",
			"122 Valore non ammesso",
			"123 Password errata",
			"132 Fare fattura differita",
			"133 Fare fatturazione ticket",
			"134 Chiudere documento",
			"135 Riscuotere a credito",
			"136 Contante insufficiente",
			"148 Reparto inesistente",
			"149 Reparto esistente",
			"150 PLU inesistente",
			"151 PLU esistente",
			"152 Operatre inesistente",
			"153 Operatore esistente",
			"154 Cliente inesistente",
			"155 Cliente esistente",
			"156 No convenzioni",
			"157 Convenzione inesistente",
			"158 Convenzione esistente",
			"159 Società inesistente",
			"160 Società esistente",
			"161 Al numero di preconto richiesto non corrisponde alcun preconto salvato",
			"162 Nessuna ricevuta è stata salvata per la fatturazione differita del cliente selezionato.",
			"163 La stampante RF (ricevute fiscali) non risponde ai comandi",
			"164 Tavolo pieno",
			"165 Tavolo vuoto",
			"166 Chiudere tavolo",
			"167 La stampante cucina identificata non è stata associata",
			"168 La multicomm identifixata non è stata associata",
			"169 Sono stati rilevati problemi nella stampante cucina identificata da <n> collegata alla multicomm <m>",
			"189 Dichiarare il cliente prima di chiudere il documento."
		};

		/// <summary>
		/// ConvertString runs first, then the cut to maxStr, then ConvertTotal, and the length
		/// prefix counts the final text. With both conversions leaving "Caffe" unchanged and maxStr
		/// 22, the result is "05Caffe".
		/// </summary>
		private string LenStr(string str, int maxStr)
		{
			string result = ConvertString(str, true);
			if (result.Length > maxStr)
			{
				result = result.Substring(0, maxStr);
			}
			result = ConvertTotal(result);
			return $"{result.Length:00}{result}";
		}

		/// <summary>
		/// The amount goes out in cents as nine digits, and the format rounds any fraction of a
		/// cent. "Acqua" at 1.50 gives "05Acqua000000150".
		/// </summary>
		private string LenStrAmount(string str, decimal amount)
		{
			amount *= 100;
			return LenStr(str, 22) + amount.ToString("000000000");
		}

		/// <summary>
		/// Queries 1006 with dates starting tomorrow and stepping back one day while the answer is
		/// "ERR22" and no number has been found, for at most 1001 tries. KR99 repeats today's date
		/// instead of stepping back. A parse failure is turned into "ERR22" so the search
		/// continues. From the number found, it then probes 1005 with the next number and counts up
		/// while the printer answers "1005". It returns 0 when no date answers.
		/// </summary>
		private int GetLastClosingNumber()
		{
			string answ;
			int closingNum = 0;
			DateTime date = DateTime.Now.AddDays(1);
			if (this.currentType == PrinterType.KR99) date = DateTime.Now;
			int tryNum = 0;
			do
			{
				tryNum++;
				// SendFrameNoCheck is used so that "ERR22" comes back as text for the loop
				// condition instead of being handled by SendFrame.
				this.SendFrameNoCheck("1006" + date.ToString("ddMMyy"), out answ, this.answTimeout);
				if (this.currentType != PrinterType.KR99) date = date.AddDays(-1);
				if (answ.StartsWith("1006"))
				{
					try { closingNum = int.Parse(answ.Substring(4, 4)); }
					catch { answ = "ERR22"; }
				}
			} while ((tryNum <= 1000) && ((closingNum == 0) && (answ == "ERR22")));
			if (closingNum > 0)
			{
				do
				{
					this.SendFrameNoCheck($"1005{closingNum + 1:0000}", out answ, this.answTimeout);
					if (answ.StartsWith("1005")) closingNum++;
				} while (answ.StartsWith("1005"));
			}
			return closingNum;
		}

		#endregion
		#region transmit Logo bitmap onto the Fiscal Printer

		/// <summary>
		/// Only K3F and VKP80II with a non-empty array do anything. Each bitmap becomes slot 01 to
		/// 11 in array order. A bitmap wider than 608 pixels is scaled keeping its aspect ratio, so
		/// 1216x400 becomes 608x200. Its BMP bytes are announced with slot and six-digit size, sent
		/// in 50-byte hex chunks and ended with 9102. The method returns true without inspecting
		/// any reply.
		/// </summary>
		public override bool StoreBitmapsFiscal(Bitmap[] bitmaps)
		{
			if ((currentType == PrinterType.K3F || currentType == PrinterType.VKP80II)
				&& bitmaps is not null && bitmaps.Length > 0)
			{
				Trace.Trc($"Custom Fiscal Printer: StoreBitmapsFiscal");
				var sw = System.Diagnostics.Stopwatch.StartNew();

				for (var logoIndex = 0; logoIndex < bitmaps.Length; logoIndex++)
				{
					// Max possible with standard bitwise image is 11
					if (logoIndex >= 11)
					{
						break;
					}

					string answ;
					var currentBitmap = bitmaps[logoIndex];
					if (currentBitmap.Width > 608)
					{
						decimal ratio = (decimal)currentBitmap.Width / 608;
						currentBitmap = new Bitmap(currentBitmap, 608, (int)(currentBitmap.Height / ratio));
					}
					byte[] fileByte = ImageToByte(currentBitmap);
					// Only the scaled copy made here is disposed, and the caller's bitmap is left
					// to the caller.
					if (currentBitmap != bitmaps[logoIndex]) currentBitmap.Dispose();
					SendFrameNoCheck($"9100{logoIndex + 1:00}{fileByte.Length:000000}", out answ, answTimeout, maxRetrySendCommand);

					string logoString = "";
					var i = 0;
					while (i < fileByte.Length)
					{
						logoString += $"{fileByte[i]:X2}";
						i++;

						// A chunk goes out every 50 bytes and at the end, so 130 bytes travel as
						// 50, 50 and 30. The length field is the byte count, half the hex string's
						// length.
						if (i % 50 == 0 || i >= fileByte.Length)
						{
							SendFrameNoCheck($"9101{logoString.Length / 2:00}{logoString}", out answ, answTimeout, maxRetrySendCommand);
							logoString = "";
						}
					}

					SendFrameNoCheck("9102", out answ, answTimeout, maxRetrySendCommand);
				}

				Trace.Trc($"{Name} Printer logo transmitted in {sw.ElapsedMilliseconds}ms");
				return true;
			}

			return false;
		}

		/// <summary>
		/// Saves the whole image as a BMP file, headers included, into memory. MemoryStream.ToArray
		/// still returns the data after Close.
		/// </summary>
		public static byte[] ImageToByte(Image img)
		{
			byte[] byteArray = new byte[0];
			using (MemoryStream stream = new MemoryStream())
			{
				img.Save(stream, ImageFormat.Bmp);
				stream.Close();

				byteArray = stream.ToArray();
			}
			return byteArray;
		}
		#endregion


		/// <summary>
		/// Does nothing for KR99, so both outputs stay 0. Otherwise it scans from 20 closings
		/// before the last one (but not below 1) for the first closing that answers 8006, reads
		/// three fields from that reply, and averages lines per closing over the closings from the
		/// one found to the last. All exceptions are swallowed, so the outputs may stay 0.
		/// </summary>
		private void CheckElectronicJournal(out int numClosings, out int numLines)
		{
			numLines = 0;
			numClosings = 0;
			/* Get EJ status */
			if (currentType == PrinterType.KR99) return;

			try
			{
				int lastClosing = GetLastClosingNumber();
				int i = lastClosing - 20;
				if (i < 1) i = 1;
				int start = 0;
				int end = 0;
				for (; i <= lastClosing; i++)
				{
					SendFrameNoCheck($"8006{i:0000}00000000", out string answ, this.answTimeout);
					if (answ.StartsWith("8006"))
					{
						start = int.Parse(answ.Substring(4, 9));
						end = int.Parse(answ.Substring(22, 9));
						numLines = int.Parse(answ.Substring(31, 9));
						break;
					}
				}
				// When no closing answered, i ends at lastClosing + 1, count is 0, and no estimate
				// is made.
				int count = lastClosing - i + 1;
				if (count > 0)
				{
					// For example, with last closing 100 and a reply at 80, count is 21. Start
					// 1000 and end 22000 give 21000 / 21 = 1000 lines per closing. With 40000
					// lines in the third field, numClosings is 40, which is below 60 and shows the
					// warning.
					int linesPerClosing = (end - start) / count;
					if (linesPerClosing > 0)
					{
						numClosings = numLines / linesPerClosing;
						Trace.Trc($"{this.fiscalPrinterName}: Numero linee giornale disponibili:{numLines}");
						Trace.Trc($"{this.fiscalPrinterName}: Numero chiusure disponibili:{numClosings}");
						if (numClosings < 60)
						{
							Owner.MsgWarning($"Attenzione. Il giornale elettronico ha ancora\nspazio sufficente per circa {numClosings} chiusure ({numLines} linee).\nPrepararsi alla sostitizione.", 20);
						}
					}
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Returns the single digit at position 4 of the 1012 reply. Any failure, including an
		/// exception thrown by SendFrame, returns -1, which VoidOpenBills handles with its last
		/// branch.
		/// </summary>
		private int GetBillStep()
		{
			try
			{
				this.SendFrame("1012", out string answ);
				return int.Parse(answ.Substring(4, 1));
			}
			catch
			{
				return -1;
			}
		}

		#region Printing Fiscal Bill

		/// <summary>
		/// "hri" is clamped to 0 to 2 and "height" to 0 to 9, and a non-numeric value makes Convert
		/// throw. The type digit defaults to "3". EAN picks "1" for more than 8 characters and "2"
		/// otherwise, code128 and code128ev pick "4", and itf picks "5". For an EAN "12345678" with
		/// default attributes, the frame is "302120000812345678".
		/// </summary>
		protected override void PrintFiscalBarcode(NameValueCollection attributes, string barcode)
		{
			string type = attributes["type"];
			if (!String.IsNullOrEmpty(type)) type = type.ToLower();

			int hri = 0;
			if (!string.IsNullOrEmpty(attributes["hri"]))
			{
				hri = Math.Min(Math.Max(Convert.ToInt32(attributes["hri"]), 0), 2);
			}

			int height = 0;
			if (!string.IsNullOrEmpty(attributes["height"]))
			{
				height = Math.Min(Math.Max(Convert.ToInt32(attributes["height"]), 0), 9);
			}

			string _type = "3";
			switch (type)
			{
				case "ean":
					_type = barcode.Length > 8 ? "1" : "2";
					break;
				case "code128ev":
				case "code128":
					_type = "4";
					break;
				case "itf":
					_type = "5";
					break;
			}

			// A type starting with "qr" gets "6" only when the firmware compares at or above the
			// threshold. Otherwise it keeps the default digit.
			if (type != null && type.StartsWith("qr"))
			{
				FirmwareVersion qrCodeVersion = GetQrCodeFeatureFirmwareVersion();
				if (qrCodeVersion == null || firmwareVersion >= qrCodeVersion)
					_type = "6";
			}

			if (barcode.Length > MAX_BARCODE_LENGTH)
			{
				Trace.Trc($"KR211: Maximum barcode length is {MAX_BARCODE_LENGTH} chars, ignoring it. Received barcode: {barcode}");
				barcode = "";
			}

			this.SendFrame($"3021{_type}{hri}{height}0{barcode.Length:00}{barcode}");
		}

		/// <summary>
		/// The threshold is "99999" for every model except K3F, whose threshold depends on one of
		/// two raw-version prefixes. Any other K3F prefix keeps "99999".
		/// </summary>
		protected FirmwareVersion GetQrCodeFeatureFirmwareVersion()
		{
			FirmwareVersion qrCodeVersion = new FirmwareVersion("", "99999");

			if (currentType == PrinterType.K3F)
			{
				if (this.firmwareVersion.RawValue.StartsWith("K3F")) qrCodeVersion = new FirmwareVersion("K3F", "3.2.40");
				else
					if (this.firmwareVersion.RawValue.StartsWith("NCR")) qrCodeVersion = new FirmwareVersion("NCR", "3.0.60");
			}
			return qrCodeVersion;
		}

		/// <summary>
		/// Reads status from 1016 when invoices are managed, otherwise from 1011. It uses the
		/// digits at positions 4 (open bill) and 5 (pending non-fiscal document), plus position 6
		/// (invoice), which is read only from 1016. A pending non-fiscal document and an invoice
		/// are closed first. An open fiscal bill is then cancelled according to GetBillStep, with a
		/// printed warning, and the operator must confirm having read it.
		/// </summary>
		protected override void VoidOpenBills()
		{
			string answ;

			//get number of open/to close bills
			char charNumInvoices = '0';
			// With 1011 the invoice digit stays '0', so CloseInvoice runs only when invoices are
			// managed.
			if (manageFiscalInvoices)
			{
				this.SendFrame("1016", out answ);
				charNumInvoices = answ[6];
			}
			else
			{
				this.SendFrame("1011", out answ);
			}

			char charNumBills = answ[4];
			char charSalesNotConfirmed = answ[5];

			if (charSalesNotConfirmed != '0')
			{
				CloseNonFiscalBill();
			}

			if (charNumInvoices != '0')
			{
				CloseInvoice();
			}

			if (charNumBills != '0')
			{
				this.Owner.MsgInfo("La stampante ha uno scontrino aperto.\nPremere OK per inviare il comando di annullo");

				int billStep = GetBillStep();
				Trace.Trc($"{fiscalPrinterName}: BillStep: {billStep}");

				if (billStep == 1)
				{
					// Step 1 prints the warning with PrintText. Steps 2 and other values use
					// PrintTextBeforeClosing after a payment.
					PrintText("");
					PrintText("".PadRight(30, 'X'));

					if (this.maxTextLength > 21)
					{
						PrintText("ATTENZIONE!");
						PrintText("Lo scontrino non e' stato");
						PrintText("chiuso correttamente e non e'");
						PrintText("valido come documento cliente.");
						PrintText("E' stato comunque registrato");
						PrintText("nella memoria fiscale ma non e'");
						PrintText("valido contabilmente.");
						PrintText("Conservare il documento e");
						PrintText("allegarlo alla chiusura fiscale");
						PrintText("L'importo della transazione e'");
						PrintText("0.00 euro (vedi 'ANNULLARE')");
					}
					else
					{
						PrintText("ATTENZIONE!");
						PrintText("Lo scontrino non e'");
						PrintText("stato chiuso corretta");
						PrintText("mente e non e' valido");
						PrintText("come documento");
						PrintText("cliente.");
						PrintText("E' stato comunque");
						PrintText("registrato nella");
						PrintText("memoria fiscale ma");
						PrintText("non e' valido conta");
						PrintText("bilmente. Conservare");
						PrintText("il documento e");
						PrintText("allegarlo alla chiusu");
						PrintText("ra fiscale.");
						PrintText("L'importo della tran");
						PrintText("sazione e' 0.00 euro");
						PrintText("(vedi 'ANNULLARE')");
					}

					PrintText("".PadRight(30, 'X'));
					PrintText("");
				}
				else
					if (billStep == 2)
				{
					SendFrame("1003", out answ);
					// Both amounts come from fixed offsets of the 1003 reply and are stored in
					// cents. paymentAmount is only traced. billTotalAmount is printed as the
					// expected difference.
					var paymentAmount = Convert.ToDecimal(answ.Substring(51, 9)) / 100;
					var billTotalAmount = Convert.ToDecimal(answ.Substring(41, 9)) / 100;

					Trace.Trc($"Pagamento automatico rimanenza di: {paymentAmount:N} euro, per chiudere scontrino aperto.");
					Trace.Trc($"Totale dello scontrino annullato: {billTotalAmount:N} euro.");

					// A zero amount is sent, although the trace above names it as an automatic
					// payment of the remainder.
					PaymentRiscosso("Pag. autom. rimanenza", 0);

					PrintTextBeforeClosing("");
					PrintTextBeforeClosing("".PadRight(30, 'X'));
					PrintTextBeforeClosing("ATTENZIONE!");

					if (this.maxTextLength > 21)
					{
						PrintTextBeforeClosing("Lo scontrino non e' stato");
						PrintTextBeforeClosing("chiuso correttamente e non e'");
						PrintTextBeforeClosing("valido come documento cliente.");
						PrintTextBeforeClosing("E' stato comunque registrato");
						PrintTextBeforeClosing("nella memoria fiscale ma non e'");
						PrintTextBeforeClosing("valido contabilmente.");
						PrintTextBeforeClosing("Conservare il documento e");
						PrintTextBeforeClosing("allegarlo alla chiusura fiscale");
						PrintTextBeforeClosing("L'importo della transazione");
						PrintTextBeforeClosing("NON e' 0, quindi, il totale");
						PrintTextBeforeClosing("della chiusura fiscale sara'");
						PrintTextBeforeClosing("diverso da quello contabile.");
						PrintTextBeforeClosing("La differenza sara' di: ");
					}
					else
					{
						PrintTextBeforeClosing("Lo scontrino non e'");
						PrintTextBeforeClosing("stato chiuso corretta");
						PrintTextBeforeClosing("mente e non e' valido");
						PrintTextBeforeClosing("come documento clien");
						PrintTextBeforeClosing("te. E' stato comunque");
						PrintTextBeforeClosing("registrato nella memo");
						PrintTextBeforeClosing("ria fiscale ma non e'");
						PrintTextBeforeClosing("valido contabilmente.");
						PrintTextBeforeClosing("Conservare il documen");
						PrintTextBeforeClosing("to e allegarlo alla");
						PrintTextBeforeClosing("chiusura fiscale.");
						PrintTextBeforeClosing("L'importo della tran");
						PrintTextBeforeClosing("sazione NON e' 0,");
						PrintTextBeforeClosing("quindi, il totale del");
						PrintTextBeforeClosing("la chiusura fiscale");
						PrintTextBeforeClosing("sara'diverso da quel");
						PrintTextBeforeClosing("lo contabile. La dif");
						PrintTextBeforeClosing("ferenza sara' di: ");
					}

					PrintTextBeforeClosing($"{billTotalAmount:N} euro.");
					PrintTextBeforeClosing("".PadRight(30, 'X'));
					PrintTextBeforeClosing("");
				}
				else
				{
					PrintTextBeforeClosing("");
					PrintTextBeforeClosing("".PadRight(30, 'X'));
					if (this.maxTextLength > 21)
					{
						PrintTextBeforeClosing("ATTENZIONE!");
						PrintTextBeforeClosing("Lo scontrino non e' stato");
						PrintTextBeforeClosing("chiuso correttamente e non e'");
						PrintTextBeforeClosing("valido come documento cliente.");
						PrintTextBeforeClosing("E' stato comunque registrato");
						PrintTextBeforeClosing("nella memoria fiscale ma non e'");
						PrintTextBeforeClosing("valido contabilmente.");
						PrintTextBeforeClosing("Conservare il documento e");
						PrintTextBeforeClosing("allegarlo alla chiusura fiscale");
						PrintTextBeforeClosing("Potrebbero esserci delle diffe");
						PrintTextBeforeClosing("renze tra fiscale e contabile.");
					}
					else
					{
						PrintTextBeforeClosing("ATTENZIONE!");
						PrintTextBeforeClosing("Lo scontrino non e'");
						PrintTextBeforeClosing("stato chiuso corretta");
						PrintTextBeforeClosing("mente e non e' valido");
						PrintTextBeforeClosing("come documento clien");
						PrintTextBeforeClosing("te. E' stato comunque");
						PrintTextBeforeClosing("registrato nella");
						PrintTextBeforeClosing("memoria fiscale ma ");
						PrintTextBeforeClosing("non e' valido");
						PrintTextBeforeClosing("contabilmente.");
						PrintTextBeforeClosing("Conservare il documen");
						PrintTextBeforeClosing("to e allegarlo alla");
						PrintTextBeforeClosing("chiusura fiscale.");
						PrintTextBeforeClosing("Potrebbero esserci");
						PrintTextBeforeClosing("differenze tra fisca");
						PrintTextBeforeClosing("le e contabile.");
					}
					PrintTextBeforeClosing("".PadRight(30, 'X'));
					PrintTextBeforeClosing("");
				}

				// Sent through SendFrameNoCheck, so an ERR answer to this line is not acted on and
				// the closing commands that follow still go out.
				SendFrameNoCheck($"30018{LenStrAmount("Annullare", 0)}", out answ, this.answTimeout);
				this.SendFrame("3011");
				if (UseVKPAdvancedCommands)
				{
					this.SendFrame("3015");
				}
				else
				{
					this.SendFrame("3013");
				}
				this.SendFrame("1004", out answ);
				int invoiceNum = int.Parse(answ.Substring(4, 4));
				Trace.Trc($"{this.fiscalPrinterName}: Voided fiscal bill: {invoiceNum}");
				// The number of the cancelled bill is recorded in the journal, then the operator
				// is asked again until they confirm having read the printed warning.
				Owner.Journal.Invoke("*****************************", true);
				Owner.Journal.Invoke("Scontrino fiscale annullato", false);
				Owner.Journal.Invoke($"Scontrino n.{invoiceNum}", false);
				Owner.Journal.Invoke("*****************************", true);
				while (!this.Owner.MsgQuestion("Hai letto il messaggio in fondo allo scontrino?")) ;
			}
		}

		/// <summary>
		/// The paper check and the clearing of leftover documents must come before 40011, because
		/// VoidOpenBills itself opens and closes documents.
		/// </summary>
		private void OpenNonFiscalBill()
		{
			Trace.Trc($"{this.fiscalPrinterName}: OpenNotFiscalBill");

			CheckPaperStatus();

			VoidOpenBills();

			SendFrame("40011");
		}

		/// <summary>
		/// With the advanced commands, the 500 ms pause lets printing start before CheckPaperStatus
		/// polls, and that poll waits as long as the cover stays open.
		/// </summary>
		private void CloseNonFiscalBill()
		{
			Trace.Trc($"{this.fiscalPrinterName}: CloseNonFiscalBill");
			if (UseVKPAdvancedCommands)
			{
				SendFrame("4009");
				Thread.Sleep(500);
				CheckPaperStatus();
			}
			else
			{
				SendFrame("4004");
			}
		}

		private void CloseInvoice()
		{
			Trace.Trc($"{this.fiscalPrinterName}: CloseInvoice");
			this.SendFrame("4008");
		}

		/// <summary>
		/// Only a discount whose total-price text is exactly "0.00" is retyped. "0" or "0,00" stay
		/// discounts. The fiscal-vat-code node is then moved before the first payment node, or to
		/// the end when there is none, so the base class's node order prints it before payments.
		/// </summary>
		protected override void PreprocessFiscalNode(XmlNode node)
		{
			// Voci con importo 0,00 non vanno inviate
			var trasItemsDiscount = node.SelectNodes("trans-item[@type='discount']");
			if (trasItemsDiscount != null)
			{
				foreach (XmlNode ti in trasItemsDiscount)
				{
					var totalPrice = ti.SelectSingleNode("total-price");
					if (totalPrice != null && totalPrice.InnerText.Equals("0.00", StringComparison.InvariantCultureIgnoreCase))
					{
						// Change type to void-discount
						if (ti.Attributes?["type"] != null)
						{
							ti.Attributes["type"].Value = "void-discount";
						}
						Trace.Trc("Discount removed, not sent to FiscalPrinter KR211.");
					}
				}
			}

			var payments = node.SelectNodes("payment");
			if (payments == null)
				return;

			var vatCodeNode = node.SelectSingleNode("fiscal-vat-code");
			if (vatCodeNode != null)
			{
				node.RemoveChild(vatCodeNode);
				if (payments.Count > 0)
				{
					node.InsertBefore(vatCodeNode, payments[0]);
				}
				else
				{
					node.AppendChild(vatCodeNode);
				}
			}
		}

		/// <summary>
		/// A line that is a complete XML element named barcode or code is printed as a barcode with
		/// its attributes. Malformed XML falls back to plain text. The attribute digit starts as
		/// "1" (narrow: "3", or "5" on KR99), and the tag checks run in order B, WIDE, HIGH, so a
		/// later tag overrides an earlier one. "&lt;B&gt;&lt;HIGH&gt;x&lt;/HIGH&gt;&lt;/B&gt;"
		/// prints with "4".
		/// </summary>
		private void PrintNonFiscalText(string line, bool narrow)
		{
			XmlDocument xd = new XmlDocument();
			if (line.StartsWith("<") && line.EndsWith(">"))
			{
				try
				{
					xd.LoadXml(line);
				}
				catch (XmlException)
				{
					xd = new XmlDocument();
				}
			}
			XmlElement root = xd.DocumentElement;
			if (root is not null)
			{
				if (root.Name == "barcode" || root.Name == "code")
				{
					NameValueCollection attributes = new NameValueCollection();
					foreach (XmlAttribute a in root.Attributes)
					{
						attributes.Add(a.Name, a.Value);
					}
					PrintFiscalBarcode(attributes, root.InnerText);
					return;
				}
			}
			line = ConvertString(line, false);

			string attribute = "1";
			if (narrow)
			{
				if (currentType == PrinterType.KR99) attribute = "5";
				else attribute = "3";
			}
			if (line.IndexOf("<B>", StringComparison.InvariantCultureIgnoreCase) != -1)
			{
				line = line.Replace("<B>", "");
				line = line.Replace("</B>", "");
				line = line.Replace("<b>", "");
				line = line.Replace("</b>", "");
				attribute = "2";
			}
			if (line.IndexOf("<WIDE>", StringComparison.InvariantCultureIgnoreCase) != -1)
			{
				line = line.Replace("<WIDE>", "");
				line = line.Replace("</WIDE>", "");
				line = line.Replace("<wide>", "");
				line = line.Replace("</wide>", "");
				attribute = "5";
			}
			if (line.IndexOf("<HIGH>", StringComparison.InvariantCultureIgnoreCase) != -1)
			{
				line = line.Replace("<HIGH>", "");
				line = line.Replace("</HIGH>", "");
				line = line.Replace("<high>", "");
				line = line.Replace("</high>", "");
				attribute = "4";
			}
			this.SendFrame($"4003{attribute}{LenStr(line, 42)}");
		}

		/// <summary>
		/// narrowPrint is true for every model except KR99, where it needs maxLen of at least 28,
		/// and KR99 narrow lines are also upper-cased. Any exception is only logged, and the
		/// non-fiscal document is then left to the next VoidOpenBills.
		/// </summary>
		protected override void PrintNonFiscalLines(string[] lines, int maxLen)
		{
			try
			{
				this.OpenNonFiscalBill();

				bool narrowPrint = (this.currentType != PrinterType.KR99) || maxLen >= 28;

				foreach (string line in lines)
				{
					if (this.currentType == PrinterType.KR99 & narrowPrint)
					{
						PrintNonFiscalText(line.ToUpper(), true);
					}
					else
					{
						PrintNonFiscalText(line, narrowPrint);
					}
				}

				this.CloseNonFiscalBill();
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Error during the print of not fiscal lines", false);
			}
		}

		/// <summary>
		/// Sends no opening command of its own. It empties the payment buffer left by a previous
		/// bill, checks paper, and clears any document the printer still has open.
		/// </summary>
		protected override void OpenFiscalBill(XmlNode node, string voidCode, int transNum, int logoIndex)
		{
			payments.Clear();

			CheckPaperStatus();

			this.VoidOpenBills();
		}

		/// <summary>
		/// The text is cut to 32 characters after conversion and printed with the model's pitch
		/// digit.
		/// </summary>
		protected override void PrintText(string text, FontAttributes attributes)
		{
			Trace.Trc($"{this.fiscalPrinterName}: PrintText");
			this.SendFrame("3002" + this.defaultPitch + LenStr(text, 32));
		}

		/// <summary>
		/// Same layout as PrintText with 3008. VoidOpenBills uses it to print after a payment and
		/// before the bill is closed.
		/// </summary>
		private void PrintTextBeforeClosing(string text)
		{
			Trace.Trc($"{this.fiscalPrinterName}: PrintTextBeforeClosing");
			this.SendFrame("3008" + this.defaultPitch + LenStr(text, 32));
		}

		/// <summary>
		/// The quantity description, when present, goes out as its own text line before the article
		/// frame, which carries a 22-character description and a nine-digit total in cents.
		/// </summary>
		[Obsolete]
		protected override void PrintArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice, decimal discountAmount,
		  decimal vatPercent)
		{
			Trace.Trc($"{this.fiscalPrinterName}: PrintArticle");
			if (quantityDescription != "") this.PrintText(quantityDescription);
			this.SendFrame("30011" + LenStrAmount(description, totalPrice));
		}

		/// <summary>
		/// Uses the absolute total with its own type digit, so the amount field is never signed.
		/// </summary>
		[Obsolete]
		protected override void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal absoluteTotalPrice,
		  decimal discountAmount, decimal vatPercent)
		{
			Trace.Trc($"{this.fiscalPrinterName}: PrintReturnedArticle");
			if (quantityDescription != "") this.PrintText(quantityDescription);
			this.SendFrame("30019" + LenStrAmount(description, absoluteTotalPrice));
		}

		/// <summary>
		/// Discount and supplement frames share the article layout and differ only in the type
		/// digit after "3001".
		/// </summary>
		protected override void PrintDiscount(XmlNode node, string description, decimal totalPrice)
		{
			Trace.Trc($"{this.fiscalPrinterName}: PrintDiscount");
			this.SendFrame("30013" + LenStrAmount(description, totalPrice));
		}

		protected override void PrintSupplement(XmlNode node, string description, decimal totalPrice)
		{
			Trace.Trc($"{this.fiscalPrinterName}: PrintSupplement");
			this.SendFrame("30012" + LenStrAmount(description, totalPrice));
		}

		/// <summary>
		/// Filled by PrintPayment between OpenFiscalBill, which clears it, and CloseFiscalBill,
		/// which sends it.
		/// </summary>
		private List<TmpPayment> payments;

		protected override void PrintPayment(XmlNode node, string type, string description, decimal amount)
		{
			// Do not handle XML "transaction-payment" nodes
			if (amount < 0) return;

			// Nothing is sent yet. CloseFiscalBill sends the buffered payments in sorted order.
			payments.Add(new TmpPayment(type, description, amount));
		}

		/// <summary>
		/// A code of exactly 16 characters gets the first label and any other length gets the
		/// second. The code is printed between dash lines.
		/// </summary>
		protected override void PrintVATCode(string vatCode)
		{
			PrintText("----------------------");
			if (vatCode.Length == 16)
				PrintText("COD.FISCALE");
			else
				PrintText("P.IVA");
			PrintText(vatCode);
			PrintText("----------------------");
		}

		/// <summary>
		/// Collected payments go out as 3004 and all other payments as 3005, both with the
		/// 22-character description and the nine-digit cents layout.
		/// </summary>
		private void PaymentRiscosso(string description, decimal amount)
		{
			Trace.Trc($"{this.fiscalPrinterName}: PaymentRiscosso");
			this.SendFrame("3004" + LenStrAmount(description, amount));
		}

		private void PaymentNonRiscosso(string description, decimal amount)
		{
			Trace.Trc($"{this.fiscalPrinterName}: PayementNonRiscosso");
			this.SendFrame("3005" + LenStrAmount(description, amount));
		}

		/// <summary>
		/// Buffered payment. Its ordering puts non-collected types before collected ones, so the
		/// collected payments, with cash among them, are sent last.
		/// </summary>
		private class TmpPayment : IComparable
		{
			public readonly string Type;
			public readonly string Description;
			public readonly decimal Amount;
			public TmpPayment(string type, string description, decimal amount)
			{
				this.Type = type;
				this.Description = description;
				this.Amount = amount;
			}
			private bool IsCollected(string paymentType)
			{
				if (
				  paymentType == "cash" ||
				  paymentType == "currency" ||
				  paymentType == "creditcard" ||
				  paymentType == "cheque"
				  )
				{
					return true;
				}

				return false;
			}
			#region IComparable Members

			/// <summary>
			/// Payments of the same group compare by amount times 1000, rounded to int, so 12.50
			/// against 10.00 gives 2500 and sorts after it. The method returns -1 when only the
			/// other payment is collected, placing non-collected ones first.
			/// </summary>
			public int CompareTo(object obj)
			{
				TmpPayment otherPayment = (TmpPayment)obj;

				if (IsCollected(this.Type) == IsCollected(otherPayment.Type))
				{
					return Convert.ToInt32((this.Amount * 1000) - (otherPayment.Amount * 1000));
				}
				else
					if (IsCollected(otherPayment.Type))
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}

			#endregion
		}

		/// <summary>
		/// The buffered payments are sent sorted. With card 20.00, voucher 5.00 and cash 10.00, the
		/// voucher goes first, then cash, then card. Zero amounts go out as a collected "cash"
		/// payment. The method then sends 3011, then 3015 with a paper wait when the advanced
		/// commands apply or 3013 otherwise, and returns the bill number read from 1004.
		/// </summary>
		protected override int CloseFiscalBill()
		{
			Trace.Trc($"{fiscalPrinterName}: CloseFiscalBill");
			// * Il KR 231 EL E X richiede l'invio di un pagamento per chiudere lo scontrino fiscale, a volte i nostri comandi sembrano non inviare
			// * il controllo del caso, per la quale cosa, se non fosse avvenuto alcun pagamento, inviamo d'ufficio un pagamento a zero in contanti
			if (payments.Count == 0)
				payments.Add(new TmpPayment("cash", "Contanti", 0));

			payments.Sort();

			foreach (TmpPayment payment in payments)
			{
				if (payment.Amount > 0)
				{
					switch (payment.Type)
					{
						case "cash":
						case "currency":
						case "creditcard":
						case "cheque":
							PaymentRiscosso(payment.Description, payment.Amount);
							break;
						default:
							PaymentNonRiscosso(payment.Description, payment.Amount);
							break;
					}
				}
				else
					if (payment.Amount == 0)
				{
					PaymentRiscosso("cash", payment.Amount);
				}

			}

			string answ;

			SendFrame("3011");

			if (UseVKPAdvancedCommands)
			{
				SendFrame("3015", out answ, this.answTimeout);
				Thread.Sleep(500);
				CheckPaperStatus();
			}
			else
			{
				SendFrame("3013", out answ, this.answTimeout);
			}

			SendFrame("1004", out answ);
			int invNum = int.Parse(answ.Substring(4, 4));
			Trace.Trc($"{this.fiscalPrinterName}: Bill number {invNum}");

			return invNum;
		}

		/// <summary>
		/// The printer's time, read as ddMMyyHHmm, is reset only when it differs from local time by
		/// more than 1,200,000,000 ticks, which is 120 seconds. The set command is resent up to
		/// five times until the reply is "20010".
		/// </summary>
		protected override void SetDateTime()
		{
			Trace.Trc($"{this.fiscalPrinterName}: SetDateTime");
			this.SendFrame("1001", out string answ);
			if (Math.Abs(DateTime.ParseExact(answ.Substring(4), "ddMMyyHHmm", CultureInfo.InvariantCulture).Ticks - DateTime.Now.Ticks) > 1200000000L)
			{
				string cmd = "2001" + DateTime.Now.ToString("ddMMyyHHmm");
				for (int i = 0; i < 5; i++)
				{
					this.SendFrame(cmd, out answ);
					if (answ == "20010") break;
				}
			}
		}

		#endregion
		#region Closings

		/// <summary>
		/// 1004 is read before the 2002 closing, which gets a 15 s timeout, so the bill count and
		/// totals come from that reply. GetLastClosingNumber runs after 2002 has been sent. Amounts
		/// come from fixed offsets in cents. Discounts are the field at 56 minus the field at 47,
		/// and collected is turnover minus non-collected. The journal check, clock sync and header
		/// update follow the closing.
		/// </summary>
		public override FiscalPrinterClosingData EndOfDayClosing()
		{
			Trace.Trc($"{fiscalPrinterName}: EndOfDayClosing");

			string answ;
			this.SendFrame("1004", out answ);

			this.SendFrame("2002", out string closingData, 15000);

			FiscalPrinterClosingData closing = new FiscalPrinterClosingData();
			closing.SerialNumber = this.SerialNumber;
			closing.ClosingNum = GetLastClosingNumber();
			closing.FiscalBillsPrinted = int.Parse(answ.Substring(4, 4));
			closing.TurnoverAmount = decimal.Parse(answ.Substring(8, 9)) / 100;
			closing.RefundsAmount = decimal.Parse(answ.Substring(74, 9)) / 100;
			closing.DiscountsAmount = decimal.Parse(answ.Substring(56, 9)) / 100 -
									  decimal.Parse(answ.Substring(47, 9)) / 100;
			closing.NonCollectedAmount = decimal.Parse(answ.Substring(83, 9)) / 100;
			closing.CollectedAmount = closing.TurnoverAmount - closing.NonCollectedAmount;

			this.CheckElectronicJournal(out closing.JournalClosingsAvailable, out closing.JournalLinesAvaliable);

			SetDateTime();
			SetBillHeader();
			return closing;
		}

		/// <summary>
		/// KR99 returns without printing. Equal dates are accepted, and both go out as ddMMyy
		/// followed by "0".
		/// </summary>
		public override void PrintEJByDate(DateTime dateFrom, DateTime dateTo)
		{
			if (currentType == PrinterType.KR99) return;
			Trace.Trc($"{fiscalPrinterName}: Print EJ by date");

			if (dateTo < dateFrom)
			{
				Owner.MsgError("La data di inizio deve essere\ninferiore alla data di fine");
				return;
			}

			string cmd = "8001" + dateFrom.ToString("ddMMyy") + dateTo.ToString("ddMMyy") + "0";
			this.SendFrame(cmd);
		}

		/// <summary>
		/// Zero for both numbers sends 8005 without a range. Otherwise each number is padded with
		/// spaces to four characters, so 12 and 345 give "8003  12 3450000".
		/// </summary>
		public override void PrintEJByClosureNumber(int numFrom, int numTo)
		{
			if (currentType == PrinterType.KR99) return;
			Trace.Trc($"{fiscalPrinterName}: Print EJ by colusre number");

			if (numFrom > numTo || numFrom > 9999 || numTo > 9999)
			{
				Owner.MsgError("Errore nei numeri di chiusure:\nIl numero di inizio deve essere inferiore o uguale al numero di fine\nI numeri di inizio e fine devono essere inferiori a 9999");
				return;
			}
			string cmd;
			if (numFrom == 0 && numTo == 0) cmd = "8005";
			else cmd = "8003" + numFrom.ToString().PadLeft(4, ' ') + numTo.ToString().PadLeft(4, ' ') + "0000";
			this.SendFrame(cmd);
		}

		/// <summary>
		/// Same date check as the EJ print, but this one also runs on KR99 and sends no trailing
		/// digit.
		/// </summary>
		public override void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo)
		{
			Trace.Trc($"{fiscalPrinterName}: Print fiscal report by date");

			if (dateTo < dateFrom)
			{
				Owner.MsgError("La data di inizio devbe essere\ninferiore alla data di fine");
				return;
			}

			string cmd = "5002" + dateFrom.ToString("ddMMyy") + dateTo.ToString("ddMMyy");
			this.SendFrame(cmd);
		}

		/// <summary>
		/// Zero for both sends 5004. Otherwise the numbers use the same space-padded layout as the
		/// EJ range, without the trailing zeros.
		/// </summary>
		public override void PrintFiscalReportByClosureNum(int numFrom, int numTo)
		{
			Trace.Trc($"{fiscalPrinterName}: Print fiscal report by colusre number");

			if (numFrom > numTo || numFrom > 9999 || numTo > 9999)
			{
				Owner.MsgError("Errore nei numeri di chiusure:\nIl numero di inizio deve essere inferiore o uguale al numero di fine\nI numeri di inizio e fine devono essere inferiori a 9999");
				return;
			}

			string cmd;

			if (numFrom == 0 && numTo == 0) cmd = "5004";
			else cmd = "5001"
						+ numFrom.ToString().PadLeft(4, ' ')
						+ numTo.ToString().PadLeft(4, ' ');

			this.SendFrame(cmd);
		}

		/// <summary>
		/// KR99 returns without sending anything.
		/// </summary>
		protected override void InitFiscalMemory()
		{
			if (currentType == PrinterType.KR99) return;
			this.SendFrame("8007");
		}

		#endregion
		#region Header

		/// <summary>
		/// Returns exactly length characters, cutting or padding with spaces, so "ABC" with 5 gives
		/// "ABC  ".
		/// </summary>
		private string FormatString(string strValue, int length)
		{
			string finalString;
			//trimm string length+ padding

			if (strValue.Length > length)
			{
				finalString = strValue.Substring(0, length);
			}
			else
			{
				finalString = strValue;
			}

			return finalString.PadRight(length, ' ');

		}

		protected override void SetBillHeader()
		{
			if (string.IsNullOrEmpty(Owner.TillData.BillHeader))
				return;

			string answ;
			List<string> newLines = new List<string>(Owner.TillData.BillHeader.Split('\n'));
			Trace.Trc($"{this.fiscalPrinterName}: Set bill header");

			if (newLines.Count > KR211_MAX_HEADER_LINES)
			{
				Trace.Trc($"{this.fiscalPrinterName}: WARNING - Number of bill header lines set in the Till data ({newLines.Count}) is greater than maximum accepted value ({KR211_MAX_HEADER_LINES})");
				newLines.RemoveRange(KR211_MAX_HEADER_LINES, newLines.Count - KR211_MAX_HEADER_LINES);
			}

			int oldLinesCount = 0;
			// A reply that fails the checks leaves oldLinesCount at 0, so any non-empty header
			// counts as new.
			this.SendFrameNoCheck("6801", out answ, 1000);
			if (answ.Length == 5 &&
				answ.Substring(0, 4) == "6801" &&
				int.Parse(answ.Substring(4, 1)) > 0 &&
				int.Parse(answ.Substring(4, 1)) < (KR211_MAX_HEADER_LINES + 1))
			{
				oldLinesCount = int.Parse(answ.Substring(4, 1));
			}
			List<string> oldLines = new List<string>();
			for (int i = 1; i <= oldLinesCount; i++)
			{
				this.SendFrameNoCheck($"1002{i}", out answ, 1000);
				if (answ.Length > 8 &&
					answ.Substring(0, 4) == "1002" &&
					int.Parse(answ.Substring(4, 1)) == i)
				{
					int lineLength = int.Parse(answ.Substring(6, 2));
					// The two digits at offset 6 give the line's length. When the reply is not
					// longer than that plus 8, the rest of the reply is taken instead.
					if (answ.Length > lineLength + 8)
					{
						oldLines.Add(answ.Substring(8, lineLength));
					}
					else
					{
						oldLines.Add(answ.Substring(8));
					}
				}
			}
			int firstTextLine = 0;
			int logoIndex = -1;
			bool newHeader = newLines.Count != oldLines.Count;

			if (currentType == PrinterType.K3F || currentType == PrinterType.VKP80II)
			{
				if (newLines.Count > 0 && newLines[0].Trim().ToUpper().StartsWith("#LOGO#"))
				{
					logoIndex = SafeConvert.ToInt32(newLines[0].Trim().ToUpper().Remove(0, "#LOGO#".Length));
					firstTextLine = 1;
				}
			}
			// The '&' prefix is stripped before comparing, so a change of font alone does not
			// count as a change, which the trace below points out.
			for (int i = firstTextLine; !newHeader && i < oldLines.Count; i++)
			{
				var newLine = newLines[i];
				if (newLine.Length > 0 && newLine[0] == '&')
				{
					newLine = newLine.Substring(2, newLine.Length - 2);
				}
				newLine = newLine.Replace("\r", "");
				newLine = newLine.Replace("\n", "");
				newHeader = newLine.TrimEnd() != oldLines[i].TrimEnd();
				if (newHeader) Trace.Trc($"{this.fiscalPrinterName}: Header line {i + 1} is different");
			}
			if (newHeader)
			{
				Trace.Trc($"{this.fiscalPrinterName}: Set a new header");
				this.SendFrame($"6301{newLines.Count}");

				if (logoIndex != -1)
				{
					Trace.Trc($"{this.fiscalPrinterName}: Setting logo {logoIndex} on the first line");
					answ = $"63021I01{logoIndex}";
					this.SendFrame(answ);
				}

				for (int i = firstTextLine; i < newLines.Count; i++)
				{
					int fontNum = 0;
					var newLine = newLines[i];
					if (newLine.Length > 0 && newLine[0] == '&')
					{
						try { fontNum = int.Parse(newLine.Substring(1, 1)); } catch (Exception) { }
						newLine = newLine.Substring(2, newLine.Length - 2);
					}
					newLine = newLine.Replace("\r", "");
					newLine = newLine.Replace("\n", "");
					newLine = FormatString(ConvertString(newLine, true), 32);

					if (fontNum == 0 || fontNum > 2)
					{
						if (fontNum > 2) Trace.Trc($"{this.fiscalPrinterName}: Font num changed to default");
						fontNum = 1;
					}
					answ = $"6302{i + 1}{fontNum}{newLine.Length.ToString().PadLeft(2, ' ')}{newLine}";
					this.SendFrame(answ);
				}
			}
			else
			{
				Trace.Trc($"{this.fiscalPrinterName}: Header unchanged (to change the font size change at least 1 character in the header)");
			}

		}

		#endregion
		#region Slip

		/// <summary>
		/// Retries the whole invoice while the operator accepts after a FiscalException.
		/// invoiceInProgress is cleared in finally after every attempt. Exceptions of other types
		/// propagate, and the method returns true in every case where it returns.
		/// </summary>
		bool ISlipPrinter.Print(SlipPrinterPrinterData docData)
		{
			while (true)
			{
				try
				{
					invoiceInProgress = true;
					printInvoiceReceipt(docData);
					// No exceptions, operation success
					break;
				}
				catch (FiscalException)
				{
					if (Owner.MsgQuestion("ATTENZIONE!!! La stampa fattura non è andata a buon fine, controllare la stampante.\nVolete riprovare ?"))
					{
						continue;
					}
					break;
				}
				finally
				{
					invoiceInProgress = false;
				}
			}

			return true;
		}

		/// <summary>
		/// Clears leftover documents, sends 30160, and lets Decode fill pagesBuffer from the
		/// document data. It then sends the 400121 total frame and 4002, prints each buffered line
		/// as normal-width non-fiscal text, and ends with the total line and 4006.
		/// </summary>
		private void printInvoiceReceipt(SlipPrinterPrinterData docData)
		{
			string tmpString;

			VoidOpenBills();

			SendFrame("30160");
			this.Decode(docData.Data);

			if (docData.TotalTaxableAmount != 0)
			{
				// When TotalTaxableAmount is non-zero, it overwrites Total on the caller's object
				// and becomes the printed closing amount.
				docData.Total = docData.TotalTaxableAmount;
			}

			string closingAmount = (docData.Total * 100).ToString("000000000");

			SendFrameNoCheck($"400121{closingAmount}", out tmpString, this.answTimeout, 0);

			SendFrame("4002");

			foreach (StringBuilder buff in this.pagesBuffer)
			{
				foreach (string line in buff.ToString().Split('\n'))
				{
					PrintNonFiscalText(line, false);
				}
			}

			SendFrameNoCheck($"4003F{LenStr("Totale :", 30)}{closingAmount}", out tmpString, this.answTimeout, 0);

			SendFrame("4006");
		}
		#endregion


		/// <summary>
		/// Used only when the advanced commands apply. It polls 1411 and reads five status digits:
		/// [0] paper end, [3] jam, [1] near end (checked only when the first two are '0'), and [4]
		/// cover open. A self-ordering till throws on paper end or jam. The method keeps polling
		/// every 100 ms while the cover is open, and a reply other than nine characters ends the
		/// loop.
		/// </summary>
		private void CheckPaperStatus()
		{
			if (UseVKPAdvancedCommands == false)
				return;

			bool cover;
			bool firstTime = true;
			DateTime coverOpenTime = DateTime.MinValue;
			do
			{
				cover = false;
				this.SendFrameNoCheck("1411", out string answ, this.answTimeout);
				if (answ.Length == 9 && answ.StartsWith("1411"))
				{
					string status = answ.Substring(4);
					if (status[0] != '0')
					{
						Owner.MsgError("Fine carta scontrino");
						if (Owner.TillData.TillType == DbTill.Types.SelfOrdering)
						{
							throw new UnrecoverableFiscalException();
						}
					}
					else
					{
						if (status[3] != '0')
						{
							Owner.MsgError("Carta scontrino inceppata");
							if (Owner.TillData.TillType == DbTill.Types.SelfOrdering)
							{
								throw new UnrecoverableFiscalException();
							}
						}
						else
						{
							if (status[1] != '0')
							{
								if (firstTime)
								{
									// The near-end warning is counted only on the first poll, so a
									// long cover-open wait does not advance the counter.
									if (paperNearEndCounter == 1)
									{
										Owner.MsgWarning("Carta scontrino quasi finita");
									}

									paperNearEndCounter++;
									if (paperNearEndCounter > paperNearEndMessageFrequency)
									{
										paperNearEndCounter = 1;
									}
								}
							}
							else
							{
								// reset the counter if there's a valid paper status (useful, for example,
								// if an operator opens the fprinter cover even without feeding the paper)
								paperNearEndCounter = 1;
							}
						}
					}

					if (status[4] != '0')
					{
						cover = true;
						Thread.Sleep(100);
						firstTime = false;
						if (coverOpenTime == DateTime.MinValue)
						{
							coverOpenTime = DateTime.Now;
						}
						else
						{
							// After 60 seconds with the cover open, the print command is resent,
							// and the timer restarts after a 2 s pause.
							if ((DateTime.Now - coverOpenTime).TotalSeconds > 60)
							{
								// send again print command because, when paper cover is opened, Fiscal Printer
								// stops the current move command as soon as the cover had been closed; after closing,
								// the printer will wait the next command to do another move
								this.SendFrame("3013");
								Thread.Sleep(2000);
								coverOpenTime = DateTime.Now;
							}
						}
					}
				}
			} while (cover);
		}

		public enum PrinterType { KR211, KR99, K3F, VKP80II }

		/// <summary>
		/// True only for VKP80II firmware at least 1.44. An unknown version part does not block it.
		/// A major version above 1 is accepted whatever the minor number.
		/// </summary>
		private bool UseVKPAdvancedCommands
		{
			// Selects 3015 over 3013 for closing bills, 4009 over 4004 for non-fiscal documents,
			// and turns on CheckPaperStatus.
			get
			{
				if (currentType != PrinterType.VKP80II)
					return false;

				if (firmwareVersionMajor.HasValue && firmwareVersionMajor.Value < 1)
					return false;

				if (firmwareVersionMajor.HasValue && firmwareVersionMajor.Value > 1)
					return true;

				if (firmwareVersionMinor.HasValue && firmwareVersionMinor.Value < 44)
					return false;

				return true;
			}
		}

		/// <summary>
		/// Set once by InitPrinter and compared with the QR threshold in PrintFiscalBarcode.
		/// </summary>
		private FirmwareVersion firmwareVersion = new FirmwareVersion();

		/// <summary>
		/// Starts at 1 so that the first near-end status shows the warning. It is reset to 1
		/// whenever the near-end digit is '0'.
		/// </summary>
		private int paperNearEndCounter = 1;
		/// <summary>
		/// Nullable, so an unparsed firmware version is told apart from version 0 in
		/// UseVKPAdvancedCommands.
		/// </summary>
		private int? firmwareVersionMajor = null;
		private int? firmwareVersionMinor = null;

		public int NumDrawers => this.numDrawers;

		/// <summary>
		/// Only K3F and VKP80II are asked, with 7108, and any other model returns false without a
		/// query. A reply shorter than five characters also gives false. Otherwise the digit at
		/// position 4 is converted to the result.
		/// </summary>
		public bool IsOpen()
		{
			if (this.currentType != PrinterType.K3F && this.currentType != PrinterType.VKP80II)
			{
				return false;
			}

			this.SendFrame("7108", out string answ);

			if (String.IsNullOrEmpty(answ) || answ.Length < 5)
			{
				return false;
			}

			return SafeConvert.ToBoolean(answ.Substring(4, 1));
		}

		/// <summary>
		/// Callers number drawers from 0 and the frame from 1, so drawer 0 sends "70081".
		/// </summary>
		void IDrawer.Open(int drawerNum)
		{
			this.SendFrame($"7008{drawerNum + 1}");
		}

		/// <summary>
		/// Nothing is sent to the printer.
		/// </summary>
		void IDrawer.Close()
		{
		}

		public void Display(string line1, string line2)
		{
			Trace.Trc($"{this.fiscalPrinterName}: Display '{line1}' + '{line2}'");

			//keep only ASCII encoded String

			line1 = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(line1));
			// Characters outside ASCII become '?' through the ASCII encoder. Each line is then
			// converted and fitted to exactly 20 characters, so the frame always carries 40
			// characters after 7007.
			line2 = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(line2));

			string frame = FormatString(ConvertString(line1, true), 20)
				+ FormatString(ConvertString(line2, true), 20);

			this.SendFrame("7007" + frame);
		}
	}
}
