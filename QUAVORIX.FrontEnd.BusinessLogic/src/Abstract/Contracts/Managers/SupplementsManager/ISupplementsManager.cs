/*
 * Declares the hooks a supplements manager receives around transaction edits: after items are
 * added or deleted, after a pricelevel change, and before list scrolling or multi-split selection.
 * It also covers deleting, splitting, moving and removing items, so that supplement articles
 * follow their parent articles.
 */
using System.Collections;

using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Abstract.Contracts.Managers.SupplementsManager
{
    public interface ISupplementsManager
    {
        /// <summary>
        /// The destination transaction is passed by ref, so an implementation may replace the
        /// caller's reference.
        /// </summary>
        void AddArticleSupplementsToParentArticles(ref Transaction destinationTransaction);

        void AfterAddItem(TransItem item);

        void AfterDeleteItem(TransItem item);

        void AfterPricelevelChange(Transaction transaction);

        bool BeforeListScroll(Transaction transaction, ListBoxScrollDirection direction, bool processed);

        bool BeforeMultiSplitIsSelectableItem(Transaction transaction, TransItem transItem);

        bool CanDeleteItem(TransItem item, bool isProductionCenterTransaction);

        void CascadeRemoveOperationToOwnerSupplements(TransItem transItem, bool isProductionCenterTransaction);

        void CleanTransactionMenusCache(Transaction transaction);

        void RefreshTransactionItems(Transaction transaction);

        void RemoveSupplementArticles(ref Transaction mainTransaction, Transaction otherTransaction);

        void SetSupplementChildItemNotSelectable(TransItem transItem, PosListBoxItem listItem);

        /// <summary>
        /// The item list is passed by ref, so an implementation may replace the caller's list as
        /// well as returning a flag.
        /// </summary>
        bool SplitMoveSupplements(TransItem item, ref ArrayList itemsToMove);
    }
}
