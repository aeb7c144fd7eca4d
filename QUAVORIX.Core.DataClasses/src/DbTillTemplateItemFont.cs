/*
 * Font settings record that extends DbItemFont with a till template ID and a flag choosing whether
 * the skin's font is used.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbTillTemplateItemFont-713ca973-d1ce-464b-b122-89ee39476701")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillTemplateItemFont")]
	public class DbTillTemplateItemFont : DbItemFont
	{
		[DbField("till_template_id")]
		public int TillID;
		[DbField("use_skin_font")]
		public bool UseSkinFont;
	}
}
