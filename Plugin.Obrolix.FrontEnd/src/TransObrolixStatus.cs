/*
 * A transaction item that records the send state of an Obrolix event: attempt counts, the status
 * and the event payload. SetStatus maps success to Sent and failure to Failed.
 */
using Plugin.Obrolix.SharedClasses;
using Plugin.Obrolix.SharedClasses.Enums;
using System;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.Obrolix.FrontEnd
{
	[Serializable]
	internal class TransObrolixStatus : TransItem
	{
		#region Public Properties

		public int TransactionId { get; set; }
        public int Attempts { get; set; }
		public ObrolixSendStatus Status { get; set;  }

		public string EventData { get; set; }

		public int ResidualAttempts { get; set; }

		#endregion

		public TransObrolixStatus() : base()
		{
		}

		/// <summary>
		/// Writes this item's own trans_obrolix_status element first and then the base item data.
		/// The element holds the attempts, residual attempts, the status as its integer value and
		/// the event data.
		/// </summary>
		public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
		{
			_serializeToDb(writer);  
			base.SerializeToDB(bl, writer);
		}

		private void _serializeToDb(XmlStringWriter writer)
		{
			writer.WriteStartElement("trans_obrolix_status");

			writer.WriteField("attempts", Attempts);
			writer.WriteField("residual_attempts", ResidualAttempts);
			writer.WriteField("status", (int)Status);
			writer.WriteField("event_data", EventData);

			writer.WriteEndElement();
		}

		internal void SetStatus(bool success)
		{
			if (success)
			{
				Status = ObrolixSendStatus.Sent;
			}
			else
			{
				Status = ObrolixSendStatus.Failed;
			}
		}
	}
}
