/*
 * Maps one assortment row, field by field, through DbField column names; each row ties the shop to
 * an article or a menu with a validity window.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.Assortments.FrontEnd
{
	public class DbAssortment : LocalDBClassBase
	{
		[DbField("ID")]
		public int Id;

		[DbField("ARTICLE_ID")]
		public int ArticleID;

		[DbField("MENU_ID")]
		public int MenuID;

		[DbField("SHOP_ID")]
		public int ShopID;

		[DbField("DATE_FROM")]
		public DateTime DateFrom;

		/// <summary>
		/// The plugin reads DateTime.MinValue here as open-ended and overwrites it with MaxValue.
		/// </summary>
		[DbField("DATE_TO")]
		public DateTime DateTo;

		[DbField("IS_VALID")]
		public bool IsValid;
	}
}
