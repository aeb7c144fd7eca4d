/*
 * Pairs a TransArticle with a dependant item ID and holds no logic of its own.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.Data
{
	internal class DependantItemIdTransArticleDto
	{
		public TransArticle TransArticle { get; set; }
		public long DependantItemId { get; set; }
	}
}
