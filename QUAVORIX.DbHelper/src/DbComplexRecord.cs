/*
 * Carries three serializable lists (statements, records, and DbException error types), each
 * created empty by the constructor so callers can append without null checks; the attributes tie
 * the class to a map key and an older type name.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.DbHelper
{
	[Serializable]
	[SerializationMap( "DbComplexRecord-110e548e-63cd-44f8-b53a-2dfe5f24e1ae" )]
	[SerializationCompatibilityMap( "QUAVORIX.FrontEnd.DataClasses.DbComplexRecord" )]
	public class DbComplexRecord
	{
		public List<string> PreStatements;
		public List<LocalDBClassBase> Records;
		public List<string> PostStatements;
		public List<DbException.ErrorTypes> IgnoredExceptions;

		public DbComplexRecord()
		{
			PreStatements = new List<string>();
			PostStatements = new List<string>();
			Records = new List<LocalDBClassBase>();
			IgnoredExceptions = new List<DbException.ErrorTypes>();
		}
	}
}
