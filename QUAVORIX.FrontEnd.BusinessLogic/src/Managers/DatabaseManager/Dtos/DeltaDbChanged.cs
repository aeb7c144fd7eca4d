/*
 * Plain data holders for database changes grouped by table: each row carries a changed record ID
 * and its operation type, and each table entry holds its name and rows.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic.Abstract.Enums;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager.Dtos
{
	public class DeltaDbChangedRow
	{
		public int RecordId { get; set; }
		public DeltaDbChangedRecordType OperationType { get; set; }
	}

	public class DeltaDbTableChanged
	{
		public DeltaDbTableChanged()
		{
			Rows = new List<DeltaDbChangedRow>();
		}

		public string TableName { get; set; }
		public List<DeltaDbChangedRow> Rows { get; set; }

		/// <summary>
		/// Prints the table name and row count, e.g. "Name : 3".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} : {1}", TableName, Rows.Count);
		}
	}
}
