using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	public class Constraint
	{
		public string Type;
		public string Conditions;
		// Para que constraints de postgres funcionem, tem que ser forma: REFERENCES Tabela1(campo) ON DELETE ALLOWS NULL
		// OnDeleteCascade e OnDeleteSetNull são mutuamente exclusivos
		public bool OnDeleteCascade;
		public bool OnDeleteSetNull;

		public Field Field;  // pode ser null
		private readonly Table _table;  // pode ser null
		/// <summary>
		/// A constraint built from a Field takes its table from that field, so the constructor's
		/// owner table is used only for table-level constraints.
		/// </summary>
		public Table Table { get { return Field == null ? _table : Field.Table; } }

		public List<Extra> Extras = new List<Extra>();

		public Constraint(Table owner) { _table = owner; }
		public Constraint(Field owner) { Field = owner; }

		private string _name;
		public string Name
		{
			get
			{
				// talvez o field cfg_param_id tenha a constraint pk_cfg_params, o que pode dar conflito com a constraint pk_cfg_params da cfg_params
				// nao pode ser mais testado por isso no caso de is unique e name nulo → se chamar unq_xxx, onde xxx == nome da tabela onde field está
				if (IsPrimaryKey)
					return "pk_" + Table.Name;
				// A primary key is always named after its table, whatever name was set. An unnamed
				// unique constraint becomes "unq_" plus the table name, so two unnamed uniques on
				// one table would share a name.
				if (IsUnique && string.IsNullOrEmpty(_name))
					return "unq_" + Table.Name;
				return _name;
			}
			set { _name = value; }
		}

		/// <summary>
		/// These checks are exact, case-sensitive comparisons with Type.
		/// </summary>
		public bool IsPrimaryKey { get { return Type == "PRIMARY KEY"; } }
		public bool IsUnique { get { return Type == "UNIQUE"; } }
		public bool IsForeignKey { get { return Type == "REFERENCES"; } }
	}
}
