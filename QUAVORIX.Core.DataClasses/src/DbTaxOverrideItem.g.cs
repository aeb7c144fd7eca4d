using System;
#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[DbTableAttribute("tax_override_items")] [QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbTaxOverrideItem-03de7e11-be01-4e4d-9d8f-473d9814f0c9"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbTaxOverrideItem")] 	public class DbTaxOverrideItem : LocalDBClassBase {
		
		[DbField("id")]
		public int ID;
		[DbField("tax_override_id",IsUniqueKeyMember=true)]
		public int tax_override_id;
		[DbField("excluded")]
		public bool Excluded;
		[DbField("article_id",IsUniqueKeyMember=true,NullValue=0,
			Nullable=true)]
		public int ArticleID;
		[DbField("group_letter")]
		public int GroupLetter;
		[DbField("group_id",IsUniqueKeyMember=true,NullValue=0,Nullable=true)]
		public int GroupID;
		[DbField("optional")]
		public bool Optional;
		
		#region Internals
		
		public bool IsValidArticle(DbArticle article) {
			if(article.ID == this.ArticleID) {
				return true;
			}
			switch(this.GroupLetter) {
				case 1:
					return article.GroupAID == this.GroupID;
				case 2:
					return article.GroupBID == this.GroupID;
				case 3:
					return article.GroupCID == this.GroupID;
				case 4:
					return article.GroupDID == this.GroupID;
			}		
			return false;
		}
		#endregion
	}

}
