using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	/// <summary>
	/// Builds the sequence, CREATE TABLE, DB2 unique workarounds, indexes and comments. Each one is
	/// added as a separate command in result.
	/// </summary>
	public class Table : Statement
	{
		/// <summary>
		/// Number of Sequence Cache for this table
		/// </summary>
		public int SequenceCache;

		/// <summary>
		/// Name of the Table in the database
		/// </summary>
		public string Name;

		/// <summary>
		/// Comments to be included in the database Creation Table script
		/// </summary>
		public string Comment;

		/// <summary>
		/// This limit leaves room for the "seq_" prefix in sequence names (26 + 4 = 30).
		/// </summary>
		public const int MaximumLengthWithSeq = 26;  // peculiaridade que faz necessario ter constante com valores diferentes == construcao do nome das sequencias
		// prefixos que pode ter o nome → prefixo da database string.Empty, "tlm_", "pos_"

		public const int MaximumLengthWithoutSeq = 30;  // maximo tamanho do nome de uma tabela no Oracle/MS SQL/Devart
		/// <summary>
		/// This limit leaves room for "seq_" and "_LAN" (22 + 8 = 30).
		/// </summary>
		public const int MaximumLengthWithSeqAndLan = 22;  // peculiaridade que faz necessario ter constante com valores diferentes == construcao do nome das sequencias e da tabela LAN (com sufixo "_LAN")

		public List<Field> Fields = new List<Field>();
		public List<Constraint> Constraints = new List<Constraint>();
		public List<Index> Indexes = new List<Index>();
		public List<Extra> Extras = new List<Extra>();
		

		public string PrimaryKeyName
		{
			get
			{
				// Returns the first primary-key field only, or "" when there is none; composite
				// keys are not covered.
				foreach (var field in Fields.Where(field => field.IsPrimaryKey))
				{
					return field.Name;
				}
				return "";
			}
		}


		private const string Separator = "--****************************************************************************";
		public override List<string> WriteStatement(DbTypes dbType, bool writeSqlComments, bool isBatchFile)
		{
			List<string> result = new List<string>();

			StringBuilder output = new StringBuilder();

			// Write table creation comment
			if (writeSqlComments)
			{
                output.AppendLine(Separator);
                result.Add(output.ToString());
			}
            
			// Write sequence
			if (SequenceCache > 0 && dbType != DbTypes.SqlServer && dbType != DbTypes.SqLite)  // the remainder of the declarations will only be used by someone that sees itself in need,
			{                                                                         // I don't think who created the XML (didn't appear any <Table> with SequenceCache) was even aware of them
				string sequenceExpression = "CREATE SEQUENCE " + XmlParser.CheckDbIdentifierName("seq_" + Name);
				// A cache of 1 means NOCACHE on Oracle and DB2; the other engines get a plain
				// sequence with no cache clause.
				if (SequenceCache == 1)
				{
                    // Somente usado no original (Oracle) e no DB2 vamos deixar __ nocache __ para manter o mesmo comportamento no forçage das IDs para manter compatibilidade com as tracer values (que deveriam ser inseridos com INSERT via QUAVORIX MANAGER EDIT)
                    if (dbType == DbTypes.Oracle || dbType == DbTypes.DB2)
					    sequenceExpression += " NOCACHE";
				}
				else
				{
					sequenceExpression += " CACHE " + SequenceCache;
				}
				string sequenceCode = XmlParser.WriteStmt(sequenceExpression, isBatchFile);

				result.Add(sequenceCode);
				output.Append(sequenceCode);
			}

			string uniquesAdded = "";   // coleta script que criara as checagens de constraint unicas para diferentes campos (craidos para DB2, que so aceita uma constraint unica por tabela e pode ser criada na hora do create table)
			// The loop walks backwards because matching constraints are removed with RemoveAt
			// during the loop.
			for (int i = Constraints.Count - 1; i >= 0; i--)
			{
				Constraint constraint = Constraints[i];
				if (!constraint.IsUnique)
					continue;

				if (dbType == DbTypes.DB2)
				{
					bool nullInvolved = false;      // indica se algum dos campos na constraint unica aceita NULL no BD (caso em que podem existir registros NULL vs registros NOT NULL → NAO pode ser constraint unica)
					string uniqueFields = "";             // nomes dos campos na constraint unica
					string equalityCheckToAdd = ""; // texto para checar igualdade entre campos
					Regex r = new Regex(@"([\,\(\)])");  // separa as virgulas e parenteses
					List<string> splittedConditions = new List<string>(r.Split(constraint.Conditions));
					// Only the text between the first "(" and the first ")" is read. Names that
					// match no field are silently skipped.
					for (int j = (splittedConditions.IndexOf("(")+1); j < (splittedConditions.IndexOf(")")); j++)
					{
						string item = splittedConditions[j].Trim();
						if (item == ",")
							continue;
						foreach (Field field in Fields)
						{
							if (field.Name != item)
								continue;

							uniqueFields += field.Name + ",";
							if (field.NotNull)
							{
								equalityCheckToAdd += string.Format(@" {0} = new.{0} AND", field.Name);
							}
							else
							{
								nullInvolved = true;
								equalityCheckToAdd += string.Format(@" ({0} = new.{0} OR ({0} IS NULL AND new.{0} IS NULL)) AND", field.Name);
							}
						}
					}
					if (nullInvolved)
					{
						Trace.TraceLine("Table constraint {0} removed from {1}, fields {2}", constraint.Name, Name, uniqueFields);
						// On DB2 a unique constraint that covers a nullable column is dropped from
						// the table. It is replaced by a plain index and a trigger.
						Constraints.RemoveAt(i);
						uniquesAdded += string.Format("CREATE INDEX unqidx_{0} ON {0}({1});\r\n", Name, uniqueFields.TrimEnd(','));

                        // Without a primary key, the trigger counts matching rows after the
                        // insert, so more than one means a duplicate. With a key, it looks for a
                        // different row that has the same values.
                        string pkName = this.PrimaryKeyName;
						if (pkName == "") {
                            // Tabelas da POS não usam esta solução, e forçam constraint unique independente de existrir registros com null e not null no mesmo campo. 
                            // Resolvendo esta duplicação de OR + E ao arranjar uma forma de referenciar a primary key (esta solução da DB2 nem leva em consideração)
                            uniquesAdded += string.Format(@"CREATE OR REPLACE TRIGGER trg_unq_{0}
AFTER INSERT OR UPDATE ON {0}
REFERENCING NEW AS new
FOR EACH ROW
BEGIN
  IF (SELECT COUNT(*) FROM {0} WHERE
    {1}
    ) > 1 THEN
    SIGNAL SQLSTATE '23505' SET MESSAGE_TEXT = '23505 Duplicated key';
  END IF;
END;
/

", Name, equalityCheckToAdd.Substring(0, equalityCheckToAdd.Length - 4));
                        } else {
                            // Substring(..., Length - 4) cuts the trailing " AND" left by the
                            // condition builder.
                            uniquesAdded += string.Format(@"CREATE OR REPLACE TRIGGER trg_unq_{0}
AFTER INSERT OR UPDATE ON {0}
REFERENCING NEW AS new
FOR EACH ROW
BEGIN
  IF EXISTS (SELECT * FROM {0} WHERE {1} != new.{1} AND
    {2}
    ) THEN
    SIGNAL SQLSTATE '23505' SET MESSAGE_TEXT = '23505 Duplicated key';
  END IF;
END;
/

", Name, pkName, equalityCheckToAdd.Substring(0, equalityCheckToAdd.Length - 4));
                        }


                    }
				}
			}

			// Write table
			var fields = new List<string>();
			var tableCommand = new StringBuilder();
			tableCommand.AppendFormat("CREATE TABLE {0} (\r\n", Name);
			for (int i = 0; i < Fields.Count; i++)
				XmlParser.WriteField(this, i, fields);
			XmlParser.WriteTableConstraints(this, fields);
			fields.Add(")");

			foreach (var extra in Extras)
			{
				if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower()))
					fields.Add(extra.ExtraText);
			}

			tableCommand.Append(XmlParser.WriteStmt(string.Join("\n", fields.ToArray()), isBatchFile));
			tableCommand.AppendLine();

			result.Add(tableCommand.ToString());
			output.Append(tableCommand);



			if (dbType == DbTypes.DB2)
			{
				// NAO cria constraint unica porque pode ocasionar travamento na inserção de registros NULL + registros NOT NULL → duplicar constraint na checagem de campos unicos
				foreach (var field in Fields)
				{
					// Per-field unique triggers compare against "new.id", so they assume the new
					// row has an id column.
					if (field.IsUnique && !field.NotNull)
					{
						string code = XmlParser.WriteStmt(string.Format("CREATE INDEX unqidx_{0}_{1} ON {0}({1})", Name, field.Name), isBatchFile);
						result.Add(code);
						output.Append(code);
						code = string.Format(@"CREATE OR REPLACE TRIGGER trg_unq_{0}_{1}
AFTER INSERT OR UPDATE ON {0}
REFERENCING NEW AS new
FOR EACH ROW
WHEN (new.{1} IS NOT NULL)
BEGIN
  IF EXISTS (SELECT id FROM {0} WHERE {2} != new.id AND {1}=new.{1}) THEN
    SIGNAL SQLSTATE '23505' SET MESSAGE_TEXT = '23505 Duplicated key';
  END IF;
END;
/

", Name, field.Name, this.PrimaryKeyName);
						result.Add(code);
						output.Append(code);
					}
				}
			}
			// The DB2 unique index and triggers collected above are added to result as well as
			// to the batch output.
			if (uniquesAdded != "")
			{
				result.Add(uniquesAdded);
				output.Append(uniquesAdded);
			}

            // Write Indexes
		    foreach (var index in Indexes) {
			    var indexCode = index.WriteStatement(dbType, writeSqlComments, isBatchFile);
			    result.AddRange(indexCode);
			    output.Append(indexCode);
		    }

            // Argument
			if (!string.IsNullOrEmpty(Comment))
			{
				// Single quotes are doubled so the comment stays a valid SQL literal.
				string comment = Comment.Replace("'", "''");

				var sbArgument = new StringBuilder();
				switch (dbType)
				{
					case DbTypes.Oracle:
					case DbTypes.Postgres:
						sbArgument.AppendLine("COMMENT ON TABLE " + Name + " IS");
						sbArgument.Append(XmlParser.WriteStmt("'" + comment + "'", isBatchFile));
						sbArgument.AppendLine();
						break;
					case DbTypes.SqlServer:
						// SQL Server relies on a comment_on procedure being present in the
						// database. Other engines get an empty command here.
						sbArgument.AppendLine("EXEC comment_on '" + Name + "',");
						sbArgument.Append(XmlParser.WriteStmt("'" + comment + "'", isBatchFile));
						sbArgument.AppendLine();
						break;
				}

				result.Add(sbArgument.ToString());
				output.Append(sbArgument);
			}

			foreach (var field in Fields)
			{
				string fieldComment = XmlParser.WriteFieldComment(field, isBatchFile);
				result.Add(fieldComment);
				output.Append(fieldComment);
			}

			return result;
		}
	} // class Table

#pragma warning restore 1591
}
