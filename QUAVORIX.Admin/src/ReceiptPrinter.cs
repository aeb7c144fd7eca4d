/*
 * Sends XML requests to tills through Admin.MS and prints XML documents on a local Windows
 * printer. Requests for one till go only to the first active queue whose TillID matches, while the
 * shared-counter update is broadcast to every till. GetJobData fetches a print job's XML, the two
 * modify helpers add invoice or date elements after its trans-num element, and PrintDocument
 * renders XML through an XSLT template and prints it. Till requests return or do nothing when
 * Admin.MS is null or no queue matches.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Messaging;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Printers;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Templates;

namespace QUAVORIX.Admin
{
	class ReceiptPrinter
	{
		/// <summary>
		/// Gets the job data.
		/// returns null of cannot connect to till
		/// </summary>
		/// <param name="tillID">The till identifier.</param>
		/// <param name="transactionDate">The transaction date.</param>
		/// <param name="transNum">The trans number.</param>
		/// <param name="splitNum">The split number.</param>
		public static string GetJobData(int tillID, DateTime transactionDate, int transNum, int splitNum)
		{
			if (Admin.MS == null)
				return null;

			// Stays null when no queue matches the till, so callers get the same null for an
			// unknown till as for an unreachable one.
			string strResponse = null;

			// find ip address
			foreach (MessageQueueManager mq in Admin.MS.ActiveQueues)
			{
				if (mq.TillID == tillID)
				{																				
					// send till message
					String msg =
						String.Format(
						"<get-print-job>\n" +
						" <trans-num>{0}</trans-num>\n" +
						" <split-num>{1}</split-num>\n" +
						" <solar-date>{2:yyyyMMdd}</solar-date>\n" +
						"</get-print-job>",
						transNum, splitNum, transactionDate);

					try
					{
						Admin.MS.SendSynchronousMessage(msg, out strResponse, mq.DestinationIpAddress, 30000, false);
						// An empty reply is turned into null after warning the user, so callers
						// need only a null check.
						if (String.IsNullOrEmpty(strResponse))
						{
							QUAVORIXMessageBox.Show(Trl.T("The till was not able to return the transaction data"), Trl.T("Print invoice"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							strResponse = null;
						}
					}
					catch (Exception ex)
					{
						// A failed send is logged, not rethrown, and the method still returns
						// strResponse, which is null unless the send set it first.
						Trace.LogException(ex, true);
					}

					break;
				}
			}
			return strResponse;
		}


		public static void P2PSendInvoiceCounterNum(int counterID, int usedValue)
		{
			string msg =
				String.Format(
				"<set-shared-counter>\r\n" +
				"  <counter-id>{0}</counter-id>\r\n" +
				"  <last-value>{1}</last-value>\r\n" +
				"  <online>true</online>\r\n" +
				"</set-shared-counter>",
				counterID, usedValue);

			// The broadcast goes to all tills, with online fixed at true.
			if (Admin.MS != null)
				Admin.MS.SendBroadcast(msg);
		}


		public static void P2PModifyInvoiceNumTransaction(int tillID, int transNum, int invoiceNum, DateTime invoiceDate, DateTime transDate)
		{
			if (Admin.MS != null)
				foreach (MessageQueueManager mq in Admin.MS.ActiveQueues)
					if (mq.TillID == tillID)
					{
						// send till message
						String msg =
							String.Format(
							"<modify-invoice-num>\n" +
							" <trans-num>{0}</trans-num>\n" +
							" <invoice-num>{1}</invoice-num>\n" +
							" <invoice-date>{2:yyyyMMddTHHmmss}</invoice-date>\n" +
							" <trans-date>{3:yyyyMMddTHHmmss}</trans-date>\n" +
							"</modify-invoice-num>",
							transNum, invoiceNum, invoiceDate, transDate);
						try
						{
							string res;
							// The till's reply is discarded and failures are only logged, so the
							// caller cannot tell whether the invoice number changed.
							Admin.MS.SendSynchronousMessage(msg, out res, mq.DestinationIpAddress, 30000, false);
						}
						catch (Exception ex)
						{
							Trace.LogException(ex, true);
						}

						break;
					}
		}

		public static string P2PGetNextTillInvoiceNum(int tillID)
		{
			// Starts as an empty string, so a missing connection or an unmatched till returns ""
			// here, whereas GetJobData returns null.
			string res = "";

			if (Admin.MS != null)
				foreach (MessageQueueManager mq in Admin.MS.ActiveQueues)
					if (mq.TillID == tillID)
					{
						// send till message
						String msg =
							String.Format(
							"<get-invoice-num>\n" +
							"</get-invoice-num>");
						try
						{
							Admin.MS.SendSynchronousMessage(msg, out res, mq.DestinationIpAddress, 30000, false);
						}
						catch (Exception ex)
						{
							Trace.LogException(ex, true);
						}

						break;
					}
			return res;
		}

		public static XmlDocument modifyXmlForInvoice(string invoiceNum, string invoiceDate, XmlDocument doc)
		{
			XmlNode root = doc.DocumentElement;
			if (root != null)
			{
				// If there is no trans-num child this is null, and InsertAfter with a null
				// reference node puts the new element first among root's children.
				XmlNode transNode = root["trans-num"];

				XmlNode invoiceNumNode = doc.CreateElement("invoice-num", "");
				invoiceNumNode.InnerText = invoiceNum;
				root.InsertAfter(invoiceNumNode, transNode);

				XmlNode invoiceDateNode = doc.CreateElement("invoice-date", "");
				invoiceDateNode.InnerText = invoiceDate;
				// Both elements are inserted directly after trans-num, so the later one comes
				// first: the order becomes trans-num, invoice-date, invoice-num.
				root.InsertAfter(invoiceDateNode, transNode);
			}
			return doc;
		}


		public static XmlDocument modifyXmlForDateTimeInfo(XmlDocument doc)
		{
			DateTime today = DateTime.Now;

			XmlNode root = doc.DocumentElement;
			if (root != null)
			{
				XmlNode transNode = root["trans-num"];

				XmlNode dateNode = doc.CreateElement("document-date", "");
				// The short date format follows the current culture, so the text differs between
				// machines with different regional settings.
				dateNode.InnerText = today.ToShortDateString();
				root.InsertAfter(dateNode, transNode);
			}
			return doc;
		}

		public static void PrintDocument(string printerName, string xmlData, string xsltTemplate)
		{
			// create document
			XMLTransformer xmlTransformer = new XMLTransformer();
			string sBon;
			// The template decides the transform: paragraph templates go through the paragraph
			// process, all others through the page process.
			if (xmlTransformer.IsPageParagraphTemplate(xsltTemplate))
			{
				sBon = xmlTransformer.TransformXmlDataParagraphProcess(xmlData, xsltTemplate, true);
			}
			else
			{
				sBon = xmlTransformer.TransformXmlDataPageProcess(xmlData, xsltTemplate);
			}

			IniValue val = new IniValue("WINDOWSSLIP");
			val.AddParamValue("NAME", printerName);
			// Line width is fixed at 80 characters whatever the printer.
			val.AddParamValue("CHARSPERLINE", "80");

			// instantiate device manager
			DevManager dm = new DevManager();
			// The callbacks are attached before the printer is built from this manager, so any
			// messages it raises while printing reach these handlers.
			dm.MessageBox += new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxCallback(dm_MessageBox);
			dm.WarningForm += new QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormCallback(dm_WarningForm);
			dm.QueryLocalDBCallback += new DevManager.QueryLocalDB(Globals.SelectDataTable);

			// print
			WindowsPrinter printer = new WindowsPrinter(dm, val);
			SlipPrinterPrinterData data = new SlipPrinterPrinterData();
			data.Data = sBon;
			((ISlipPrinter)printer).Print(data);
		}

		static object dm_MessageBox(QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters p)
		{
			QUAVORIXMessageBox.Show(p.Message, "");
			// Always returns 0 after showing the message, whatever the user does.
			return 0;
		}

		static object dm_WarningForm(QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormParameters p, bool flushKeyboardEvents = false)
		{
			// Warnings from the device manager are ignored and nothing is shown.
			return null;
		}

	}  
}
