/*
 * Australian profile; articles that are not counted get the two-line layout with a NET marker,
 * while counted articles and every other behaviour come from the base class.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry {
	public class Australia : AMultiCountry {
		internal Australia(IVATSystem vatSystem) : base(vatSystem) { }
		public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.AU; } }
		public override string Name { get { return Trl.T("Australia"); } }
		public override void DisplayArticleLines(BLogic bl, PosDisplay posDisplay, TransArticle article) {
			// Uncounted, that is weighed, articles show description and total on line one and
			// quantity with unit price on line two.
			if (!article.GetIsCountedArticle(bl)) {
				DisplayArticleLinesNotCountedArticle(bl, posDisplay, article, " NET");
				return;
			}
			DisplayArticleLinesCountedArticle(bl, posDisplay, article);
		}
	}
}
