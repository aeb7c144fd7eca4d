/*
 * Declares a till template record and its per-layer inheritance rows. A template carries a code,
 * description, till type, skin and aspect ratio, and refers to an owner template by id. Each
 * DbTillTemplateInheritableLayers row ties one layer number of a template, through TillTemplateID,
 * to an IsInheritable flag.
 */
using System;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("till_templates")]
	[SerializationMap("DbTillTemplate-2ea54afc-9b18-48fb-8ee5-53b41354691f")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillTemplate")]
	public class DbTillTemplate : LocalDBClassBase
	{
		/// <summary>
		/// The column name is upper-case ID here, unlike the lower-case id used by most other
		/// records.
		/// </summary>
		[DbField("ID")]
		public int ID;
		[DbField("code")]
		public int Code;
		[DbField("description")]
		public string Description;
		[DbField("visibility_criteria_id")]
		public int VisibilityCriteriaID;
		[DbField("till_type")]
		public DbTill.Types TillType;
		/// <summary>
		/// OwnerTemplateID and IsOwnerTemplate are separate columns, and nothing in this class ties
		/// the flag to the id.
		/// </summary>
		[DbField("owner_template_id")]
		public int OwnerTemplateID;
		[DbField("is_owner_template")]
		public bool IsOwnerTemplate;
		/// <summary>
		/// A null skin_id maps to 0.
		/// </summary>
		[DbField("skin_id", Nullable = true, NullValue = 0)]
		public int SkinID;
		[DbField("show_currency_on_selling_list")]
		public bool ShowCurrencyOnSellingList;

		/// <summary>
		/// Carries no DbField, so it is not a column of till_templates.
		/// </summary>
		public DbTillTemplateInheritableLayers[] InheritableLayers;

		/// <summary>
		/// Records that never set aspect_ratio keep Ratio4to3.
		/// </summary>
		[DbField("aspect_ratio")]
		public AspectRatios AspectRatio = AspectRatios.Ratio4to3;
	}

	[DbTableAttribute("tilltpl_inheritable_layers")]
	[SerializationMap("DbTillTemplateInheritableLayers-8d4f438e-e8a4-4cc3-98ab-fae183b13bd0")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillTemplateInheritableLayers")]
	public class DbTillTemplateInheritableLayers : LocalDBClassBase
	{
		[DbField("ID")]
		public int ID;
		/// <summary>
		/// Points back to DbTillTemplate.ID; neither this field nor LayerNum is marked as a unique
		/// key member.
		/// </summary>
		[DbField("till_template_id")]
		public int TillTemplateID;
		[DbField("layer_num")]
		public int LayerNum;
		[DbField("is_inheritable")]
		public bool IsInheritable;
	}
}
