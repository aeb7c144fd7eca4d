using System.Xml.Serialization;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	/// <summary>
	/// Possible types of entities that will be treated by <see cref="XmlParser"/>
	/// </summary>
	public enum EntityType { Table, Field, Index, Constraint, Trigger, Statement, Comment, Other };

	/// <summary>
	/// Possible types of databases that XML scripts can be based on and used by <see cref="XmlParser"/>
	/// </summary>
	public enum DbTypes { NotDefined, Oracle, SqlServer, DB2, Postgres, SqLite };
}
