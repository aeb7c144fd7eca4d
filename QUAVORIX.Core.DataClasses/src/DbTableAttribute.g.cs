using System;
#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[AttributeUsage(AttributeTargets.Class)]
	public class DbTableAttribute : Attribute {
		public string TableName {
			get;
		}

		public DbTableAttribute(string tableName) {
			TableName = tableName.ToUpper();
		}
	}

}
