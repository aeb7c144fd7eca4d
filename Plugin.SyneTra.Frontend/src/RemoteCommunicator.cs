/*
 * Exchanges payment counter data between peers over a synchronous message channel.
 * GetPaymentCounterData writes a get-payment-counters XML request, sends it through BL.MSP and
 * deserializes the reply. TcpSyncMessageHandler is the receiving side: it parses that request,
 * asks the plugin for the totals and serializes them into the answer. Both sides must use the same
 * element names: date-from, date-to and operator-id.
 */
using Plugin.SyneTra.SharedClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Serialization;
using System;
using System.Windows.Forms;
using System.Xml;

namespace Plugin.SyneTra.Frontend
{
	public class RemoteCommunicator
	{
		private readonly BLogic BL;
		private readonly SyneTra plugin;

		public RemoteCommunicator(BLogic BL, SyneTra pl)
		{
			this.BL = BL;
			this.plugin = pl;
		}

		/// <summary>
		/// Messages that fail to parse, have no root element, or carry any other root name return
		/// without touching answer.
		/// </summary>
		internal void TcpSyncMessageHandler(string message, string ipAddress, ref string answer)
		{
			XmlElement rootElement;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(message);
				rootElement = doc.DocumentElement;
				if (rootElement == null)
					return;
			}
			catch
			{
				return;
			}

			string rootName = rootElement.Name;
			if (rootName == "get-payment-counters")
			{
				QUAVORIX.Debug.Trace.Trc("Plugin.SyneTra - get-payment-counters received from '{0}'", ipAddress);
				var dateFrom = Serializator.StringToDate(rootElement.SelectSingleNode("date-from").InnerText);
				var dateTo = Serializator.StringToDate(rootElement.SelectSingleNode("date-to").InnerText);
				var operatorID = Convert.ToInt32(rootElement.SelectSingleNode("operator-id").InnerText);
				var paymentCounter = plugin.ExtractTransactionsPaymentData(dateFrom, dateTo, operatorID);
				// The serialized PaymentData becomes the reply that the sending peer deserializes.
				answer = Serializator.SerializeString(paymentCounter);
				return;
			}
		}

		public PaymentData GetPaymentCounterData(string ipAddress, DateTime dateFrom, DateTime dateTo, int operatorID)
		{
			var xmlWriter = new XmlStringWriter();
			xmlWriter.WriteStartElement("get-payment-counters");
			xmlWriter.WriteElement("date-from", dateFrom);
			xmlWriter.WriteElement("date-to", dateTo);
			xmlWriter.WriteElement("operator-id", operatorID);
			xmlWriter.WriteEndElement();
			string answer;
			// A failed send or an empty reply makes the method return null.
			if (BL.MSP.SendCustomSynchronousMessage(xmlWriter.ToString(), ipAddress, 60000, out answer))
			{
				if (!string.IsNullOrEmpty(answer))
				{
					// The cast expects the serialized PaymentData that the handler above writes
					// into its answer.
					PaymentData paymentData = (PaymentData) Serializator.DeserializeString(answer);
					return paymentData;
				}
			}
			return null;
		}

	}
}
