using System.Collections;
using System.Collections.Generic;

using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.Additions.FrontEnd
{
    /// <summary>
    /// A fingerprint of a TransMenu: its ID, its menu article ID and the fingerprints
    /// of its (non-child) TransArticles, used to find the articles changed since a snapshot.
    /// </summary>
    public struct MenuFingerprint
    {
        /// <summary>
        /// TransMenu.ID
        /// </summary>
        public long ID;
        /// <summary>
        /// TransMenu.Data.ID (i.e. its article ID - the menu article itself)
        /// </summary>
        public int MenuId;

        public List<ArticleFingerprint> Articles;

        /// <summary>
        /// Makes a fingerprint of the TransMenu.
        /// </summary>
        /// <param name="transMenu">The TransMenu to make fingerprint of</param>
        public MenuFingerprint(TransMenu transMenu)
        {
            // Articles is set even for a null menu, so ToString and FindChangedArticles never see
            // a null list.
            Articles = new List<ArticleFingerprint>();

            if (transMenu != null)
            {
                ID = transMenu.ID;
                MenuId = transMenu.Data.ID;
                ArrayList arts = transMenu.GetItems(TransItem.ItemTypes.TransArticle, true);
                foreach (TransArticle article in arts)
                {
                    // Child articles are left out, so only articles the user picked are compared.
                    if (!Plugin.IsChild(article))
                    {
                        Articles.Add(new ArticleFingerprint(article));
                    }
                }
            }
            else
                ID = MenuId = 0;
        }


        /// <summary>
        /// Results follow the order of the fingerprints; fingerprints with no matching article ID
        /// are skipped, and null arguments give an empty list.
        /// </summary>
        public static ArrayList GetMenuArticles(TransMenu transMenu, List<ArticleFingerprint> articleFingerprints)
        {
            ArrayList result = new ArrayList();
            if (transMenu != null && articleFingerprints != null)
            {
                ArrayList arts = transMenu.GetItems(TransItem.ItemTypes.TransArticle, true);
                foreach (ArticleFingerprint fp in articleFingerprints)
                {
                    foreach (TransArticle article in arts)
                    {
                        if (article.ID == fp.ID)
                        {
                            result.Add(article);
                            // Only the first article with a matching ID is taken.
                            break; // out of the inner loop
                        }
                    }
                }
            }
            return result;            
        }


        /// <summary>
        /// Finds the TransArticles that the user has changed now, after we have previously made a snapshot of menu.
        /// </summary>
        /// <param name="menuSnapshotFingerprint">The fingerprint of the TransMenu (with old content) made earlier.</param>
        /// <param name="candidates">Set only in case of true result. The changed TransArticles.</param>
        /// <returns>True if user has modified the TransMenu since snapshot.</returns>
        public bool FindChangedArticles(MenuFingerprint menuSnapshotFingerprint, out List<ArticleFingerprint> candidates)
        {
            candidates = null;
            // A different menu ID or menu article makes every current article a candidate, even if
            // the list is empty.
            if (ID != menuSnapshotFingerprint.ID || MenuId != menuSnapshotFingerprint.MenuId)
            {
                // the menu was changed - all its articles are candidates
                candidates = new List<ArticleFingerprint>();
                candidates.AddRange(Articles);
            }
            else // same menus
            {
                foreach (ArticleFingerprint newArticleFp in Articles)
                {
                    // Contains uses the struct's field-by-field equality, so a change of article
                    // or price level under the same ID also counts as changed.
                    if (!menuSnapshotFingerprint.Articles.Contains(newArticleFp))
                    {
                        if (candidates == null)
                            candidates = new List<ArticleFingerprint>();
                        candidates.Add(newArticleFp);
                    }
                }
            }
            // Articles removed since the snapshot are not reported; only current articles that are
            // new or different.
            return candidates != null;
        }

        public override string ToString()
        {
            return "ID:" + ID + " Menu:" + MenuId + " Articles:" + Articles.Count;
        }
    }

    /// <summary>
    /// Holds the ID of an article, in TransMenu context.
    /// This way, you can search for TransMenu's TransArticles, where ID == ArticleFingerprint.ID, and finally arive to the needed TransArticle.
    /// </summary>
    public struct ArticleFingerprint
    {
        /// <summary>
        /// TransArticle.ID
        /// </summary>
        public long ID;
        /// <summary>
        /// TransArticle.Data.ID
        /// </summary>
        public int ArticleId;
        /// <summary>
        /// TransArticle.PricelevelID
        /// </summary>
        public int PricelevelId;

        /// <summary>
        /// TransArticle.OwnerMenu.Data.ID, or 0
        /// </summary>
        public int MenuId;

        /// <summary>
        /// Makes a TransArticle fingerprint
        /// </summary>
        /// <param name="transArticle">If null, all parameters are set to 0.</param>
        public ArticleFingerprint(TransArticle transArticle)
        {
            if (transArticle != null)
            {
                ID = transArticle.ID;
                ArticleId = transArticle.Data.ID;
                PricelevelId = transArticle.GetPricelevelID(null);
                // Uses 0 when the article is not in a menu or has no owner menu.
                MenuId = transArticle.BelongsToMenu && transArticle.OwnerMenu != null ? transArticle.OwnerMenu.Data.ID : 0;
            }
            else
                ID = PricelevelId = ArticleId = MenuId= 0;
        }

        public override string ToString()
        {
            // MenuId is left out of this text.
            return "ID:" + ID + " Article:" + ArticleId + " Pricelevel:" + PricelevelId;
        }
    }
}
