using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	public class Field
	{
		/// <summary>
		/// The prefix and suffix added to a field name count towards this limit.
		/// </summary>
		public const int MaximumLength = 30;  // numero maximo de caracteres de uma palavra (construcao Oracle/MS SQL). takes into account pre and suffix in fields!

		public Table Table;
		public string Name;
		public string Comment;
		public string Type;
		public string Size;
		public string Default;

		public bool NotNull;
		// NotNullSpecified is used when we want to allow null - meaning that no constrain will be applies even though NotNull is confirmed
		// This is needed when we want to overwrite not null constrains on something like a view
		public bool NotNullSpecified;

		public List<Constraint> Constraints = new List<Constraint>();

		public Field(Table owner) { Table = owner; }

		/// <summary>
		/// A field counts as key, unique or foreign when any of its constraints has that type.
		/// </summary>
		public bool IsPrimaryKey { get { return Constraints.Any(c => c.IsPrimaryKey); } }
		public bool IsUnique { get { return Constraints.Any(c => c.IsUnique); } }
		public bool IsForeignKey { get { return Constraints.Any(c => c.IsForeignKey); } }
	}
}
