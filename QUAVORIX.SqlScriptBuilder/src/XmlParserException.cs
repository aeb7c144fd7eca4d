using System;
using QUAVORIX.SqlScriptBuilder.XmlDataClasses;

namespace QUAVORIX.SqlScriptBuilder
{
	/// <summary>
	/// Specific instance of Exception
	/// </summary>
	public class XmlParserException : Exception
	{

		///<summary>Exception Constructor</summary>
		///<param name="type">Type of entity that caused the rise of the exception (Table, Field, Index, etc)</param>
		///<param name="entity">Entity name that caused the rise of the Exception</param>
		///<param name="message">Exception message</param>
		public XmlParserException(EntityType type, string entity, string message="") : base(message)
		{
			EntityType = type;
			EntityName = entity;
		}

		/// <summary> Entity name that caused the rise of the Exception</summary>
		public string EntityName { get; protected set; }
		/// <summary> Type of entity that caused the rise of the exception (Table, Field, Index, etc) </summary>
		public EntityType EntityType { get; protected set; }


		/// <summary>
		/// Writes Exception in string format
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Always starts with the entity type and name; the message line is appended only when
			// it holds visible text, so an empty message adds no blank line.
			string message="XMLParserException - Raised by: "+EntityType.ToString()+" "+EntityName;
			if (!string.IsNullOrWhiteSpace(Message)) message += Environment.NewLine+Message ;
			return message;
		}
	}
}
