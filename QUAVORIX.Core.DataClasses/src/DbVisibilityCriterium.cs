/*
 * Visibility criterion record whose table name and three column names are also public constants.
 * TblName feeds the table attribute directly, while each FldName constant repeats the string in
 * its field's DbField tag.
 */
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTableAttribute(DbVisibilityCriterium.TblName)]
	[SerializationMap("DbVisibilityCriterium-315f9549-9bac-4ca1-bd0a-9c610f4b6033")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbVisibilityCriterium")]
	public class DbVisibilityCriterium : LocalDBClassBase
	{
		public const string TblName = "visibility_criteria";

		[DbField("ID")]
		public int Id;

		public const string FldNameCode = "code";

		/// <summary>
		/// FldNameCode and this tag hold the same string and must be changed together. The ID
		/// column has no constant.
		/// </summary>
		[DbField("code")]
		public string Code;

		public const string FldNameDescription = "description";

		[DbField("description")]
		public string Description;

		public const string FldNameVisibilityCategoryId = "visibility_category_id";

		[DbField("visibility_category_id")]
		public int VisibilityCategoryId;
	}
}
