using System;
using System.Collections.Generic;
#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[DbTableAttribute("tax_overrides")] [QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTaxOverride-a1e364e0-b2d3-48c5-9584-e166df2dbc14"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTaxOverride")] 	public class DbTaxOverride : LocalDBClassBase {
		
		[DbField("id")]
		public int ID;
		[DbField("code",IsUniqueKeyMember=true)]
		public string Code;
		[DbField("description")]
		public string Description;
		[DbField("override_priority",NullValue=0,Nullable=true)]
		public int OverridePriority;
		[DbField("min_quantity",NullValue=0,Nullable=true)]
		public int? MinQuantity;
		[DbField("max_amount",NullValue=0,Nullable=true)]
		public decimal? MaxAmount;
		[DbField("override_company_id",NullValue=0,Nullable=true)]
		public int OverrideCompanyID;
		[DbField("override_pricelevel_id",NullValue=0,Nullable=true)]
		public int OverridePricelevelID;
		[DbField("from_tax_id",NullValue=0,Nullable=true)]
		public int FromTaxID;
		[DbField("to_tax_id",NullValue=0,Nullable=true)]
		public int ToTaxID;
		
		public List<DbTaxOverrideItem> OverriddenItems = new List<DbTaxOverrideItem>();
		public List<DbTaxOverrideItem> ExcludedItems = new List<DbTaxOverrideItem>();
		
		public bool IsArticleOverridden(DbArticle article, out bool isOptional) {
			bool res = false;
			isOptional = false;
			if(OverriddenItems.Count == 0) {
				res = true;
			} else {
				foreach(var item in OverriddenItems) {
					if(item.IsValidArticle(article)) {
						res = true;
						isOptional = item.Optional;
						break;
					}
				}
			}
			if(res) {
				foreach(var item in ExcludedItems) {
					if(item.IsValidArticle(article)) {
						res = false;
						break;
					}
				}
			}
			return res;
		}
	}

}
