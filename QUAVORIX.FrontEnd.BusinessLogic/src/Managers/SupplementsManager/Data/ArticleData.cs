/*
 * Snapshots the identifying values of a TransArticle as a small value type, so two snapshots can
 * be compared field by field. A null article yields all zeros.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.Data
{
	internal struct ArticleData
	{
		public long Id; // ID of the TransArticle
		public int ArticleId;
		public int PricelevelId;
		public int MenuId;

		public ArticleData(TransArticle transArticle)
		{
			if (transArticle != null)
			{
				Id = transArticle.ID;
				ArticleId = transArticle.Data.ID;
				// A nonzero forced price level wins; otherwise the owning transaction's price
				// level is used, or 0 when it has none.
				PricelevelId = transArticle.ForcedPricelevelID == 0 ? transArticle.OwnerTransaction.Pricelevel?.ID ?? 0 : transArticle.ForcedPricelevelID;
				MenuId = transArticle.BelongsToMenu && transArticle.OwnerMenu != null ? transArticle.OwnerMenu.Data.ID : 0;
			}
			else
			{
				Id = 0;
				PricelevelId = 0;
				ArticleId = 0;
				MenuId = 0;
			}
		}

		public override string ToString()
		{
			return $"Id:{Id} Article:{ArticleId} Pricelevel:{PricelevelId}";
		}
	}

}
