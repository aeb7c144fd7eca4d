/*
 * Extends DbItemColumns with a till_template_id field that ties each record to a till template.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbTillTemplateItemColumns-82b2a14f-2341-4ce9-a35a-dc8d943ec2ea")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillTemplateItemColumns")]
	public class DbTillTemplateItemColumns : DbItemColumns
	{
		[DbField("till_template_id")]
		public int TillTemplateID;
	}
}
