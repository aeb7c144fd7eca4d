/*
 * Adapts promotion-engine callbacks, which arrive through the IPromotionNotifier interface, to the
 * business logic's promotion handler reached through _bl.PM. Every method forwards to that
 * handler, after converting interface-typed arguments to the concrete Transaction, TransItem,
 * TransPromotion or TransMenu classes the handler expects. A non-null argument of any other
 * implementation makes these casts throw InvalidCastException. The only state is the injected
 * BLogic, and PM is read from it on every call rather than cached.
 */
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Promotion.Interop;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PromotionNotifier : IPromotionNotifier
    {

		private readonly BLogic _bl;

        public PromotionNotifier(BLogic bl)
        {
			_bl = bl;
        }

        /// <summary>
        /// The instance is unpacked into its Promotion and NumInstances, so a null instance throws
        /// NullReferenceException before the handler runs; both ref results are passed straight
        /// through to the caller.
        /// </summary>
        public void PromoNotActivated(TmpCheckPromoInstances instance, int unusedVouchers, string message, ref string translatedMessage, ref bool skipMessage)
        {
			_bl.PM.PromoNotActivated(instance.Promotion, instance.NumInstances, unusedVouchers, message, ref translatedMessage, ref skipMessage);
        }
        /// <summary>
        /// The interface returns a value where the handler uses a ref parameter, so the local copy
        /// is updated and returned. For example, passing 100 when the handler sets it to 90 returns
        /// 90.
        /// </summary>
        public decimal CalculatePromoTransactionGrossAmount(QUAVORIX.Core.DataClasses.DbPromotion promo, ITransaction transaction, decimal transactionGrossTotal)
        {
			var trans = (Transaction)transaction;
			_bl.PM.CalculatePromoTransactionGrossAmount(promo, trans, ref transactionGrossTotal);
			return transactionGrossTotal;
        }
        public void PromoCheckWhoAndWhen(ITransaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions)
        {
			var trans = (Transaction)transaction;
			_bl.PM.PromoCheckWhoAndWhen(trans, singleItemOnly, suggestedSale, validPromotions);
        }
        public bool PromotionAllowExcludedItem(IItem item, TmpPromotion promo)
        {
			var transItem = (TransItem)item;
			return _bl.PM.PromotionAllowExcludedItem(transItem, promo);
        }
        public bool PromotionAllowItem(IItem item, TmpPromotion promo, bool allowed)
        {
			var transItem = (TransItem)item;
			return _bl.PM.PromotionAllowItem(transItem, promo, allowed);
        }
        public void PromotionDistributeItem(IItem item, IItem itemCompare, TmpPromoItem promoItem, TmpPromoItem promoItemCompare, QUAVORIX.Core.DataClasses.PromotionItemGroup group, ref decimal itemFactor, ref int itemIndex, ref bool found)
        {
			var transItem = (TransItem)item;
			var transItemCompare = (TransItem)itemCompare;
			_bl.PM.PromotionDistributeItem(transItem, transItemCompare, promoItem, promoItemCompare, group, ref itemFactor, ref itemIndex, ref found);
        }

		/// <summary>
		/// ToList builds a new list holding the same item objects. Adding or removing entries in
		/// the handler therefore does not change allItems, though changes made to the items
		/// themselves do show through.
		/// </summary>
		public bool AfterPromotionsDistributeItems(List<TmpPromotion> validPromotions, List<IItem> allItems)
        {
			// Cast checks each element as the list is built, so one foreign IItem makes the whole
			// call throw before the handler is reached.
			var transItems = allItems.Cast<TransItem>().ToList();

			return _bl.PM.AfterPromotionsDistributeItems(validPromotions, transItems);
		}

		public void AfterEstimatePromotionAction(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, ITransaction transaction)
		{
			var trans = (Transaction)transaction;
			_bl.PM.AfterEstimatePromotionAction(validPromotions, promo, action, trans);
		}

		/// <summary>
		/// Both transactions are cast separately, so either one may be of a type that fails the
		/// cast.
		/// </summary>
		public bool BeforeEstimatePromotionAction(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, ITransaction transaction, ITransaction promotedTransaction)
		{
			var trans = (Transaction)transaction;
			var transAction = (Transaction)promotedTransaction;
			return _bl.PM.BeforeEstimatePromotionAction(validPromotions, promo, action, trans, transAction);
		}

		public bool PromoCheckSimpleAction(QUAVORIX.Core.DataClasses.DbPromotionSimpleAction psa, TmpPromoItem item)
        {
			return _bl.PM.PromoCheckSimpleAction(psa, item);
        }

		public void SortPromotions(ITransaction transaction, List<TmpPromotion> validPromotions, bool estimate)
        {
			var trans = (Transaction)transaction;
			_bl.PM.SortPromotions(trans, validPromotions, estimate);
        }

		public void JoiningPromotionActions(TmpPromotion source, TmpPromotion destination, TmpPromotionAction sourceAction, TmpPromotionAction destinationAction)
        {
			_bl.PM.JoiningPromotionActions(source, destination, sourceAction, destinationAction);
        }
		/// <summary>
		/// The ref flag is turned into a return value: the caller's skipJoin is the starting value,
		/// and whatever the handler leaves in it is returned.
		/// </summary>
		public bool BeforeJoinPromotion(List<TmpPromotion> validPromotions, TmpPromotion checkPromotion, bool skipJoin)
		{
			_bl.PM.BeforeJoinPromotion(validPromotions, checkPromotion, ref skipJoin);
			return skipJoin;
		}

		public void CopyTransPromotionValues(IPromotion transPromo, TmpPromotion promo)
        {
			var promotion = (TransPromotion)transPromo;
			_bl.PM.CopyTransPromotionValues(promotion, promo);
        }

		public bool BeforeAddMenu(QUAVORIX.Core.DataClasses.DbMenu menu, ref bool skipValidityCheck, ref bool skipValidFromToCheck, ITransaction transaction)
        {
			// The handler's second parameter has no counterpart in the interface, so null is
			// always passed for it.
			return _bl.PM.BeforeAddMenu(menu, null, ref skipValidityCheck, ref skipValidFromToCheck, (Transaction)transaction);
        }

		public bool BeforeAutoGenerateMenu(QUAVORIX.Core.DataClasses.DbMenu menu, ITransaction transaction)
		{
			return _bl.PM.BeforeAutoGenerateMenu(menu, (Transaction)transaction);
		}

		public bool AfterAddMenu(IMenu transMenu)
		{
			return _bl.PM.AfterAddMenu((TransMenu)transMenu);
		}

		public bool AfterAutoGenerateMenu(IMenu transMenu)
		{
			return _bl.PM.AfterAutoGenerateMenu((TransMenu)transMenu);
		}

		/// <summary>
		/// A caller whose argument is statically typed TransMenu binds to this overload and skips
		/// the cast; both overloads reach the same handler method.
		/// </summary>
		public bool AfterAutoGenerateMenu(TransMenu transMenu)
		{
			return _bl.PM.AfterAutoGenerateMenu(transMenu);
		}

		public void BeforeComputingPromotionPermutations(ITransaction transaction, List<TmpPromotion> notPermutated, List<TmpPromotion> permutated)
        {
			var trans = (Transaction)transaction;
			_bl.PM.BeforeComputingPromotionPermutations(trans, notPermutated, permutated);
        }

		public bool BeforeSuggestedSale(QUAVORIX.Core.DataClasses.SuggestedSale.SuggestedSaleInfo saleInfo)
        {
			return _bl.PM.BeforeSuggestedSale(saleInfo);
		}

	}
}
