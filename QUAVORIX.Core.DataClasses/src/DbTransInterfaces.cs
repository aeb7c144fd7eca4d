/*
 * Record of a plugin message tied to a transaction, holding its creation time, an owner hash code,
 * a message type, the plugin name and the message text. It is marked Serializable and declares
 * neither an id field nor a unique key.
 */
using System;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[Serializable]
	[DbTableAttribute("trans_interfaces")]
	[SerializationMap("DbTransInterfaces-03b0767a-86aa-4b2e-8750-115053ea9cee")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTransInterfaces")]
	public class DbTransInterfaces : LocalDBClassBase
	{
		[DbField("transaction_id")]
		public int TransactionID;
		[DbField("creation_timestamp")]
		public DateTime CreationTimestamp;
		/// <summary>
		/// Nullable column held in a plain int, with no NullValue given.
		/// </summary>
		[DbField("owner_hash_code", Nullable = true)]
		public int OwnerHashCode;
		[DbField("message_type")]
		public String MessageType;
		[DbField("plugin_name")]
		public String PluginName;
		[DbField("plugin_message")]
		public String PluginMessage;
	}
}
