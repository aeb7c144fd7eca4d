/*
 * Classifies promotions by their loyalty-point actions and uses that classification in a chain of
 * promotion-engine handlers. When promotions are loaded, point promotions are flagged as second
 * level. When promotions are checked, they are dropped if the customer's point balance or
 * campaigns don't fit, and before permutation, pure point promotions are moved out of the
 * permutation set. PM_OnSortPromotions then moves most point promotions to the end, grouped by
 * activation order, so that when PM_OnBeforeEstimatePromotionAction walks the list, points gained
 * by earlier promotions can count toward later ones that spend points. The estimate handler
 * records gained points, used points and remaining amounts in each action's PluginValues, and
 * PM_OnJoiningPromotionActions adds these up when two actions merge.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Utilities;
using static QUAVORIX.Core.DataClasses.DbPromotionAction;

namespace Plugin.PointsManagement.FrontEnd
{
    public partial class PointsManagementPlugin : IPlugin, ILicensedFrontEndPlugin, IDeactivablePlugin
    {
        /// <summary>
        /// Derives the point type from the actions, and the last point action in the array decides
        /// it: for actions [GiveDiscount, other, DeductPoints] the result is DeductPoints and
        /// otherActions is true. The type and flag are stored in the promotion's
        /// "is_point_promotion" and "other_actions" fields and read back on later calls. So the
        /// scan and any reordering of Actions happen only on the first call for a given promotion
        /// object, and a NoPoints result is cached too.
        /// </summary>
        private PointPromotionTypes IsPointPromotion(DbPromotion promo, out bool otherActions)
        {
            // The out parameter must be set before the early return for a null promotion or null
            // Actions, which yields NoPoints without caching anything.
            otherActions = false;

            var ret = PointPromotionTypes.NoPoints;
            if (promo == null || promo.Actions == null)
                return ret;


            // A null field means the promotion has not been classified yet; any stored value,
            // NoPoints included, skips the scan.
            if (promo["is_point_promotion"] == null)
            {
                for (int i=0;i< promo.Actions.Length;i++)
                {
                    // Every non-point action sets otherActions, so a promotion that mixes point
                    // and ordinary actions is reported with its point type plus otherActions =
                    // true.
                    switch ((int)promo.Actions[i].Action)
                    {
                        case actionAssignAmountPoints:
                        case actionAssignArticlePoints:
                            ret = PointPromotionTypes.AssignPoints;
                            break;

                        case actionGiveDiscount:
                            ret = PointPromotionTypes.GiveDiscount;
                            break;

                        case actionDeductPoints:
                            ret = PointPromotionTypes.DeductPoints;
                            break;

                        case actionGiveAmountFromPoints:
                            ret = PointPromotionTypes.GiveDiscountFromPoints;
                            break;

                        default:
                            otherActions = true;
                            break;
                    }
                }
                
                // deduct points must always be executed after the other point actions (otherwise remainingDiscountAndPointsAmount isn't calculated) 
                if (ret == PointPromotionTypes.DeductPoints)
                {
                    bool swapped;

                    // Repeated passes swap each non-deduct action with a deduct action that
                    // directly follows it, until a pass makes no swap; deduct actions keep their
                    // order among themselves. This runs only when the final type is DeductPoints,
                    // that is, when the last point action scanned was a deduct action, and it
                    // reorders promo.Actions in place.
                    do
                    {
                        swapped = false;

                        for (int i=0;i< promo.Actions.Length-1;i++)
                        {
                            var currentAction = promo.Actions[i].Action;
                            var nextAction = (int)promo.Actions[i+1].Action;
                            if (currentAction != (DbPromotionAction.ActivationActions)actionDeductPoints && nextAction == actionDeductPoints)
                            {
                                var tmp = promo.Actions[i];
                                promo.Actions[i] = promo.Actions[i + 1];
                                promo.Actions[i + 1] = tmp;
                                swapped = true;
                            }
                        }
                    } while (swapped);                    
                }

                // Stored as int so the else branch can unbox with (int) directly; the boolean flag
                // is stored as 0 or 1.
                promo["is_point_promotion"] = (int)ret;
                promo["other_actions"] = Convert.ToInt32(otherActions);
            }
            else
            {
                // The (int) unboxing relies on the cached value having been written as an int by
                // the branch above.
                ret = (PointPromotionTypes)(int)promo["is_point_promotion"];
                otherActions = Convert.ToBoolean(promo["other_actions"]);
            }
            return ret;
        }

        /// <summary>
        /// Filters validPromotions in place by the customer's point balance and, for point
        /// promotions, by the presence of a customer and of the needed campaign, and for spending
        /// types by the call not being single-item only. Iterating from the end keeps indices valid
        /// across RemoveAt.
        /// </summary>
        private void PM_OnPromoCheckWhoAndWhen(Transaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions)
        {
            // The transaction-level field is reset on each run, even when validPromotions is
            // empty.
            transaction.SetCustomField(pointUsePromoIDField, null);
            var customer = transaction.Customer;
            for (int i = validPromotions.Count - 1; i >= 0; i--)
            {
                var validPromo = validPromotions[i];

                // Without a customer the balance stays 0, so a promotion with from_points above 0
                // is removed even if it has no point actions.
                int cpoints = 0;
                if (customer != null)
                {
                    // A campaign id of 0 selects GetPointSum; any other id reads that single
                    // campaign's balance through GetPointCampaign.
                    int ccampaignid = SafeConvert.ToInt32(validPromo.Promotion[CampaignIDField]);
                    if (ccampaignid == 0)
                        cpoints = GetPointSum(customer.Data, transaction);
                    else
                        cpoints = GetPointCampaign(customer.Data, ccampaignid, transaction);
                }

                // The fallbacks int.MinValue and int.MaxValue make an unset bound non-restrictive.
                // For example, from_points 100 with a balance of 80 removes the promotion, while
                // an unset to_points leaves the upper end open.
                var frompoints = SafeConvert.ToInt32(validPromo.Promotion["from_points"], int.MinValue);
                var topoints = SafeConvert.ToInt32(validPromo.Promotion["to_points"], int.MaxValue);
                if (cpoints < frompoints || cpoints > topoints)
                {
                    validPromotions.RemoveAt(i);
                    continue;
                }

                // Promotions without point actions stay once the balance range check has passed.
                var pointpromo = IsPointPromotion(validPromo.Promotion);
                if (pointpromo == PointPromotionTypes.NoPoints)
                    continue;

                // Only customers with specified points campaign are allowed to use point promotions.
                if (customer == null)
                {
                    validPromotions.RemoveAt(i);
                    continue;
                }

                // Earning promotions need an acquisition campaign; spending types (discount,
                // deduct, discount from points) need a use campaign instead.
                if (pointpromo == PointPromotionTypes.AssignPoints)
                {
                    // only customers with specified acquisition campaign are allowed to use point promotions
                    if (GetAcquisitionCampaign(validPromo.Promotion) == null)
                    {
                        validPromotions.RemoveAt(i);
                        continue;
                    }
                }
                else if (pointpromo == PointPromotionTypes.GiveDiscount ||
                    pointpromo == PointPromotionTypes.DeductPoints ||
                    pointpromo == PointPromotionTypes.GiveDiscountFromPoints
                    )
                {
                    // only customers with specified use campaign are allowed to use point promotions
                    if (GetUseCampaign(validPromo.Promotion) == null)
                    {
                        validPromotions.RemoveAt(i);
                        continue;
                    }

                    // Spending point promotions are never kept for single-item checks, whatever
                    // their campaigns.
                    if (singleItemOnly)
                    {
                        validPromotions.RemoveAt(i);                        
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Lets an AssignPoints promotion include an otherwise excluded article or menu when the
        /// promotion's points_on_offered flag is set and the item is marked Offered. In every other
        /// case allowExcludedItem keeps the caller's value.
        /// </summary>
        private void PM_OnPromotionAllowExcludedItemEvent(TransItem item, TmpPromotion promo, ref bool allowExcludedItem)
        {
            if (IsPointPromotion(promo.Promotion) == PointPromotionTypes.AssignPoints)
            {
                if (item.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    var trAr = (TransArticle)item;
                    if (SafeConvert.ToBoolean(promo.Promotion["points_on_offered"]) == true && trAr.Offered)
                    {
                        allowExcludedItem = true;
                        return;
                    }
                }
                else if (item.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    var trMe = (TransMenu)item;
                    if (SafeConvert.ToBoolean(promo.Promotion["points_on_offered"]) == true && trMe.Offered)
                    {
                        allowExcludedItem = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Marks earning promotions as second level, and also deduct or discount-from-points
        /// promotions when usepoints_in_transaction is set; GiveDiscount promotions are never
        /// flagged here. Calling IsPointPromotion here also caches the type and reorders the
        /// actions of each loaded promotion that has actions.
        /// </summary>
        private void PM_OnLoadPromotions(List<DbPromotion> loadedPromotions, bool menuPromotions)
        {
            foreach (var promo in loadedPromotions)
            {
                var pointPromo = IsPointPromotion(promo);

                if ( pointPromo == PointPromotionTypes.AssignPoints )
                {
                    promo.SecondLevelPromotion = true;
                }

                if (SafeConvert.ToBoolean(promo["usepoints_in_transaction"]) == true)
                {
                    if (pointPromo == PointPromotionTypes.DeductPoints ||
                        pointPromo == PointPromotionTypes.GiveDiscountFromPoints)
                    {
                        promo.SecondLevelPromotion = true;
                    }
                }
            }
        }

        /// <summary>
        /// Adjusts the engine's allow decision for point promotions only. An allowed item that
        /// already carries UsedPointsField is refused. A refused item is re-allowed for
        /// AssignPoints or DeductPoints when it is a manually priced menu or a manually priced
        /// article outside a menu.
        /// </summary>
        private void PM_OnPromotionAllowItemEvent(TransItem transItem, TmpPromotion promo, ref bool allowed)
        {
            PointPromotionTypes ppromo = IsPointPromotion(promo.Promotion);
            if (ppromo == PointPromotionTypes.NoPoints)
                return;

            if (allowed)
            {
                if (transItem.GetCustomField(UsedPointsField) != null)
                {
                    allowed = false;
                    return;
                }
            }
            else
            {
                // for point gain do not allow promotions on offered article nad than annoyng the user with ask if they want to start the promotion
                if (ppromo == PointPromotionTypes.AssignPoints || ppromo == PointPromotionTypes.DeductPoints)
                {
                    var art = transItem as TransArticle;
                    if (art != null)
                    {
                        // OwnerMenu must be null, so articles that belong to a menu stay refused
                        // even with a manual price.
                        if (art.OwnerMenu == null && art.ManualPrice)
                        {
                            allowed = true;
                        }
                    }

                    var men = transItem as TransMenu;
                    if (men != null)
                    {
                        if (men.ManualPrice)
                        {
                            allowed = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves point promotions that have no other action from permutated to notPermutated; mixed
        /// promotions stay permutated. Scanning backwards keeps indices valid and appends them in
        /// reverse order: permutated [A, B], both pure point promotions, appends B then A.
        /// </summary>
        private void PM_OnBeforeComputingPromotionPermutations(Transaction transaction, List<TmpPromotion> notPermutated, List<TmpPromotion> permutated)
        {
            for (int i = permutated.Count - 1; i >= 0; i--)
            {
                var promo = permutated[i].Promotion;
                if (IsPointPromotion(promo, out bool otherActions) != PointPromotionTypes.NoPoints &&
                    otherActions == false)
                {
                    notPermutated.Add(permutated[i]);
                    permutated.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Reorders validPromotions in place. Non-point promotions and DeductPoints promotions
        /// without usepoints_in_transaction stay first, in their original order. Then, for each
        /// activation order ascending, come AssignPoints, then GiveDiscount and
        /// GiveDiscountFromPoints, then the extracted DeductPoints promotions. Gains thus precede
        /// uses, which the estimate handler relies on when it sums points gained by promotions
        /// earlier in the list.
        /// </summary>
        private void PM_OnSortPromotions(Transaction transaction, List<TmpPromotion> validPromotions, bool estimate)
        {
            if (validPromotions == null || validPromotions.Count == 0)
                return;

            // Taken before extraction, so every activation order, including those that only point
            // promotions carry, is covered when appending.
            var activationOrders = validPromotions?.Select(p => p.Promotion.ActivationOrder).Distinct().OrderBy(o => o).ToList();
            var discountPromotions = new List<TmpPromotion>();
            var dependentDiscountPromotions = new List<TmpPromotion>();
            var pointsPromotions = new List<TmpPromotion>();

            // Iterating backwards and inserting at index 0 keeps each bucket in the list's
            // original order. For example, [N(order 1), D(1, usepoints), A(2), G(1)] leaves [N]
            // with buckets [A], [G] and [D], and the append loop then yields [N, G, D, A].
            for (int i = validPromotions.Count - 1; i >= 0; i--)
            {
                DbPromotion promo = validPromotions[i].Promotion;

                switch (IsPointPromotion(promo))
                {
                    case PointPromotionTypes.AssignPoints:
                        discountPromotions.Insert(0, validPromotions[i]);
                        validPromotions.RemoveAt(i);
                        break;

                    case PointPromotionTypes.GiveDiscount:
                    case PointPromotionTypes.GiveDiscountFromPoints:
                        dependentDiscountPromotions.Insert(0, validPromotions[i]);
                        validPromotions.RemoveAt(i);
                        break;

                    case PointPromotionTypes.DeductPoints:
                        if (SafeConvert.ToBoolean(validPromotions[i].Promotion["usepoints_in_transaction"]) == true)
                        {
                            pointsPromotions.Insert(0, validPromotions[i]);
                            validPromotions.RemoveAt(i);
                        }
                        break;
                }
            }

            // Within one activation order the three buckets are appended in fixed sequence, and a
            // later activation order follows all buckets of an earlier one.
            foreach (var activationOrder in activationOrders)
            {
                validPromotions.AddRange(discountPromotions.Where(p => p.Promotion.ActivationOrder == activationOrder));
                validPromotions.AddRange(dependentDiscountPromotions.Where(p => p.Promotion.ActivationOrder == activationOrder));
                validPromotions.AddRange(pointsPromotions.Where(p => p.Promotion.ActivationOrder == activationOrder));
            }
        }

        /// <summary>
        /// Adds the point and amount plugin values of two merged actions into the destination, only
        /// for keys both actions carry; a key present in just one leaves the destination unchanged.
        /// The unboxing casts need the stored types: the estimate handler stores points as int and
        /// amounts as decimal, and any other boxed type would throw InvalidCastException.
        /// </summary>
        private void PM_OnJoiningPromotionActions(TmpPromotion source, TmpPromotion destination, TmpPromotionAction sourceAction, TmpPromotionAction destinationAction)
        {
            if(sourceAction.PluginValues.ContainsKey(articlePointsGainedField) && destinationAction.PluginValues.ContainsKey(articlePointsGainedField))
            {
                destinationAction.PluginValues[articlePointsGainedField] = (int)destinationAction.PluginValues[articlePointsGainedField] + (int)sourceAction.PluginValues[articlePointsGainedField];
            }

            if (sourceAction.PluginValues.ContainsKey(UsedPointsField) && destinationAction.PluginValues.ContainsKey(UsedPointsField))
            {
                destinationAction.PluginValues[UsedPointsField] = (int)destinationAction.PluginValues[UsedPointsField] + (int)sourceAction.PluginValues[UsedPointsField];
            }

            if (sourceAction.PluginValues.ContainsKey(remainingDiscountAndPointsAmount) && destinationAction.PluginValues.ContainsKey(remainingDiscountAndPointsAmount))
            {
                destinationAction.PluginValues[remainingDiscountAndPointsAmount] = (decimal)destinationAction.PluginValues[remainingDiscountAndPointsAmount] + (decimal)sourceAction.PluginValues[remainingDiscountAndPointsAmount];
            }

            if (sourceAction.PluginValues.ContainsKey(remainingDiscountAmount) && destinationAction.PluginValues.ContainsKey(remainingDiscountAmount))
            {
                destinationAction.PluginValues[remainingDiscountAmount] = (decimal)destinationAction.PluginValues[remainingDiscountAmount] + (decimal)sourceAction.PluginValues[remainingDiscountAmount];
            }
        }

        /// <summary>
        /// Estimates one action of a point promotion and sets processed when it supplied the result
        /// itself. Earning actions write gained points and a PluginAmount. Spending actions compute
        /// used points and a negative PluginAmount from the customer's balance, any carried-over
        /// remaining discount and the points the customer chose to spend. They remove the promotion
        /// from validPromotions when the balance is too low.
        /// </summary>
        private void PM_OnBeforeEstimatePromotionAction(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, Transaction transaction, Transaction promotedTransaction, ref bool processed)
        {
            // The instance flag makes this non-reentrant: a nested call arriving while one is
            // running returns without doing anything. The finally block clears the flag on every
            // exit path, including the early returns.
            if (processed || executingOnBeforeEstimatePromotionAction)
                return;

            executingOnBeforeEstimatePromotionAction = true;

            try
            {
                // A returned promotion that contains a deduct action is reported as handled
                // without any amount or point value being set.
                if (promo.Returned)
                {
                    foreach (var a in promo.Promotion.Actions)
                    {
                        if (a.Action == (DbPromotionAction.ActivationActions)actionDeductPoints)
                        {
                            processed = true;
                            return;
                        }
                    }
                }

                // Only these five action codes are computed here; the other actions of a point
                // promotion go to the block below.
                int[] acts = new int[] { actionAssignAmountPoints, actionAssignArticlePoints, actionGiveDiscount, actionDeductPoints, actionGiveAmountFromPoints };
                if (!acts.Contains((int)action.Action.Action))
                {
                    if (IsPointPromotion(promo.Promotion) == PointPromotionTypes.NoPoints)
                    {
                        return;
                    }
                    else
                    {
                        // For a non-point action of a point promotion, processed is set as soon as
                        // any item is an article belonging to a menu, leaving the action with no
                        // amount; otherwise processed stays false.
                        foreach (TmpPromoItem pItem in promo.GetAllItems())
                        {
                            // this is not manual entered price
                            if (pItem.IsArticle && ((TransArticle)pItem.Item).BelongsToMenu)
                            {
                                processed = true;
                                return;
                            }
                        }
                            
                        return;
                    }
                }

                // A zero assignedPoints value returns without setting processed, for every point
                // action including amount points.
                int assignedPointsVal = SafeConvert.ToInt32(action.Action[assignedPoints]);
                if (assignedPointsVal == 0)
                    return;

                switch ((int)action.Action.Action)
                {
                    case actionAssignArticlePoints:
                        // An item matches by article id, by item group, or when the action names
                        // neither. Each matching item is added to ActivatedItems and overwrites
                        // PluginAmount and the gained-points value rather than adding to them.
                        foreach (TmpPromoItem pItem in promo.PromotedItems)
                        {
                            var tr = pItem.IsArticle ? pItem.GetArticle() as TransArticle : null;
                            if ( (tr != null && tr.Data.ID == action.Action.ArticleID) ||
                                pItem.ItemGroupID == action.Action.PromotionItemGroupID ||
                                ( action.Action.ArticleID == 0 && action.Action.PromotionItemGroupID == 0 ))
                            {
                                // The quantity's sign carries negative quantities through:
                                // assignedPoints 50 with quantity -2 gives sign -1, PluginAmount
                                // -5.0 (points times 0.1) and gained points -50. Non-article items
                                // take the quantity from their menu.
                                int sign = Math.Sign(tr != null ? tr.GetSafeQuantity(BL) : pItem.GetMenu().GetQuantity(BL));
                                action.PluginAmount = assignedPointsVal * 0.1m * sign;
                                action.PluginValues[articlePointsGainedField] = ( assignedPointsVal *  sign );
                                processed = true;
                                action.ActivatedItems.Add(pItem);
                            }
                        }
                        break;


                    case actionAssignAmountPoints:
                        // onlyTaxed is true only when the transaction's price level uses taxed
                        // mode; the amount computation itself is left to ComputeAmountPoints.
                        bool onlyTaxed = transaction.Pricelevel != null && transaction.Pricelevel.TaxMode == DbPricelevel.TaxingMode.Taxed;
                        ComputeAmountPoints(promo, action, onlyTaxed);
                        processed = true;
                        break;


                    case actionGiveDiscount:
                    case actionDeductPoints:
                    case actionGiveAmountFromPoints:
                        // This branch needs a customer and a use campaign;
                        // PM_OnPromoCheckWhoAndWhen removes spending promotions that lack either.
                        var customer = transaction.Customer;
                        DbPointCampaign pUseCmp = GetUseCampaign(promo.Promotion);

                        decimal remainingDiscountAndPoints;
                        remainingDiscountAndPoints = 0;

                        // The remaining discount stored on the customer under
                        // remainingDiscountPromoIDField plus the promotion id is read only for
                        // GiveDiscount and GiveAmountFromPoints, so DeductPoints always takes the
                        // points branch below.
                        if (action.Action.Action == (DbPromotionAction.ActivationActions)actionGiveDiscount || action.Action.Action == (DbPromotionAction.ActivationActions)actionGiveAmountFromPoints)
                        {
                            remainingDiscountAndPoints = SafeConvert.ToDecimal(customer.Data[remainingDiscountPromoIDField + promo.Promotion.ID.ToString()]);
                        }
                        // With a positive remaining discount, that amount is applied with zero
                        // used points. GiveAmountFromPoints then adds a further discount for the
                        // points the customer chose to spend.
                        if (remainingDiscountAndPoints > 0)
                        {
                            foreach (TmpPromoItem pItem in promo.PromotedItems)
                            {
                                // Operator precedence makes this (IsArticle && id match) || group
                                // match || unrestricted action, so the article id is compared only
                                // for article items.
                                if( pItem.IsArticle && pItem.GetArticle().Data.ID == action.Action.ArticleID ||
                                    pItem.ItemGroupID == action.Action.PromotionItemGroupID ||
                                    (action.Action.ArticleID == 0 && action.Action.PromotionItemGroupID == 0))
                                {
                                    action.ActivatedItems.Add(pItem);
                                }

                            }
                            action.PluginValues[UsedPointsField] = 0;
                            action.PluginAmount = -remainingDiscountAndPoints;

                            if (action.Action.Action == (DbPromotionAction.ActivationActions)actionGiveAmountFromPoints)
                            {
                                // Held as decimal so pointsSpecified / availablePointsVal is a
                                // decimal ratio rather than integer division; assignedPoints is
                                // used here as the number of points that buys one PromotedAmount.
                                decimal availablePointsVal = action.Action[assignedPoints].ToInt32();
                                int pointsSpecified = SafeConvert.ToInt32(customer.GetCustomField(pointsSpecifiedPointsCampaignField + pUseCmp.ID.ToString()));

                                if (pointsSpecified > 0 && availablePointsVal != 0)
                                {
                                    // Scales the promoted amount by the chosen points:
                                    // PromotedAmount 5, assignedPoints 100 and 250 chosen points
                                    // give 12.5 before rounding by the system round factor.
                                    decimal promAmountByPoints = Util.Round(action.Action.PromotedAmount * (pointsSpecified / availablePointsVal), BL.DB.SystemParameters.RoundFactor);

                                    decimal totalAmount = transaction.Total;
                                    if (SafeConvert.ToBoolean(promo.Promotion["PTS_USE_PROMOTED_TRANSACTION"]))
                                        totalAmount = promotedTransaction.Total;

                                    // we want do donate points only for the real amount of discount
                                    if (promAmountByPoints + remainingDiscountAndPoints > totalAmount && action.Action.PromotedAmount != 0)
                                    {
                                        // Caps the discount at the total: total 20, remaining 10
                                        // and PromotedAmount 5 give (20 - 10) / 5 = 2, so 200
                                        // points and an amount of 10. The int cast drops any
                                        // fraction of a point, and the PromotedAmount != 0 check
                                        // above keeps the division defined.
                                        int maxDonatedPoints = (int)(Util.Round(((totalAmount - remainingDiscountAndPoints) / action.Action.PromotedAmount), BL.DB.SystemParameters.RoundFactor) * availablePointsVal);
                                        promAmountByPoints = Util.Round(action.Action.PromotedAmount * (maxDonatedPoints / availablePointsVal), BL.DB.SystemParameters.RoundFactor);
                                        pointsSpecified = maxDonatedPoints;
                                    }

                                    // The possibly reduced point count is written back to the
                                    // customer, so later estimates read the capped value.
                                    customer.SetCustomField(pointsSpecifiedPointsCampaignField + pUseCmp.ID.ToString(), pointsSpecified);

                                    action.PluginValues[UsedPointsField] = pointsSpecified;
                                    action.PluginAmount = -(remainingDiscountAndPoints + promAmountByPoints);
                                    // The combined amount and the remaining-only amount are kept
                                    // so that PM_OnJoiningPromotionActions can add them when
                                    // actions merge.
                                    action.PluginValues[remainingDiscountAndPointsAmount] = action.PluginAmount;
                                    action.PluginValues[remainingDiscountAmount] = remainingDiscountAndPoints;
                                }
                            }
                        }
                        else
                        {
                            // Without a remaining discount, availablePointsVal starts as the
                            // points required per use and pointsCampaign as the customer's balance
                            // in the use campaign.
                            int availablePointsVal = SafeConvert.ToInt32(action.Action[assignedPoints]);
                            int pointsCampaign = GetPointCampaign(customer.Data, pUseCmp.ID, transaction);
                            decimal promAmt = action.Action.PromotedAmount;

                            if (action.Action.Action == (DbPromotionAction.ActivationActions)actionGiveAmountFromPoints)
                            {
                                decimal origAvailablePointsVal = availablePointsVal;

                                // number of point donated by customer
                                availablePointsVal = SafeConvert.ToInt32(customer.GetCustomField(pointsSpecifiedPointsCampaignField + pUseCmp.ID.ToString()));

                                // origAvailablePointsVal is decimal so the ratio is not truncated;
                                // for example, 150 chosen points against 100 per PromotedAmount 5
                                // give 7.5.
                                promAmt = Util.Round(action.Action.PromotedAmount * (availablePointsVal / origAvailablePointsVal), BL.DB.SystemParameters.RoundFactor);

                                decimal totalAmount = transaction.Total;
                                if (SafeConvert.ToBoolean(promo.Promotion["PTS_USE_PROMOTED_TRANSACTION"]))
                                {
                                    // With PTS_USE_PROMOTED_TRANSACTION, the cap uses a copy of
                                    // the promoted transaction with this promotion's items deleted
                                    // and promotions recalculated. The total therefore excludes
                                    // this discount, and promotedTransaction itself is not
                                    // modified.
                                    var copy = promotedTransaction.GetACopy(BL) as Transaction;

                                    foreach (var p in copy.GetTransactionItems<TransPromotion>())
                                    {
                                        if (p.Data.ID == promo.Promotion.ID)
                                        {
                                            copy.DeleteItem(BL, p);
                                        }
                                    }

                                    BL.PRM.CalculatePromotions(copy);
                                    totalAmount = copy.Total;
                                }

                                // if the resulting discount from discount and giving points is higher than discount amount, then reduce the points so the discount suits the basic amount
                                if ( promAmt > totalAmount)
                                {
                                    // Reduces the chosen points so the amount fits: total 12,
                                    // PromotedAmount 5 and 100 points per unit give 2.4, so 240
                                    // points and an amount of 12 when the round factor keeps 2.4.
                                    // The new count is written back to the customer.
                                    int newpoints = (int) (Util.Round((totalAmount / action.Action.PromotedAmount), BL.DB.SystemParameters.RoundFactor) * origAvailablePointsVal);

                                    customer.SetCustomField(pointsSpecifiedPointsCampaignField + pUseCmp.ID.ToString(), newpoints);
                                    promAmt = Util.Round(action.Action.PromotedAmount * (newpoints / origAvailablePointsVal), BL.DB.SystemParameters.RoundFactor);
                                    availablePointsVal = newpoints;
                                }
                            }

                            // Walks the promotions that precede this one in validPromotions, since
                            // the loop stops at promo itself, and adjusts the balance. Points
                            // gained by earlier actions are added only when this promotion allows
                            // using points in the same transaction, and points used by earlier
                            // promotions with the same use campaign are subtracted.
                            // PM_OnSortPromotions places earning promotions ahead of spending ones
                            // within an activation order.
                            foreach (var plgPromo in validPromotions)
                            {

                                // A promotion can use and gain points in the same transaction. All promotions that tries to use the points needs to be treated.
                                if (plgPromo == promo)
                                    break;
                                foreach (var plgPromoAction in plgPromo.Actions)
                                {
                                    if (SafeConvert.ToBoolean(promo.Promotion["usepoints_in_transaction"]))
                                    {
                                        if (plgPromoAction.PluginValues.ContainsKey(articlePointsGainedField))
                                        {
                                            pointsCampaign += SafeConvert.ToInt32(plgPromoAction.PluginValues[articlePointsGainedField]);
                                        }
                                        if (plgPromoAction.PluginValues.ContainsKey(amountPointsGainedField))
                                        {
                                            pointsCampaign += SafeConvert.ToInt32(plgPromoAction.PluginValues[amountPointsGainedField]);
                                        }
                                    }
                                    if (GetUseCampaign(plgPromo.Promotion) == pUseCmp)
                                    {
                                        if (plgPromoAction.PluginValues.ContainsKey(UsedPointsField))
                                            pointsCampaign -= SafeConvert.ToInt32(plgPromoAction.PluginValues[UsedPointsField]);
                                    }
                                }
                                // After each earlier promotion is visited, if the running balance
                                // still covers the requirement, the UsedPointsField values
                                // recorded on the transaction's articles are subtracted.
                                if (pointsCampaign >= availablePointsVal)
                                {
                                    for (int j = 0; j < transaction.SubItemsCount; j++)
                                    {
                                        if (transaction[j].ItemType == TransItem.ItemTypes.TransArticle)
                                        {
                                            pointsCampaign -= SafeConvert.ToInt32(transaction[j].GetCustomField(UsedPointsField));
                                        }
                                    }
                                }
                            }


                            // A zero requirement or an insufficient balance removes the promotion
                            // from validPromotions, and processed is still set afterwards.
                            if (availablePointsVal > 0 && pointsCampaign >= availablePointsVal)
                            {
                                foreach (TmpPromoItem pItem in promo.PromotedItems)
                                {
                                    if (pItem.IsArticle && pItem.GetArticle().Data.ID == action.Action.ArticleID ||
                                        pItem.ItemGroupID == action.Action.PromotionItemGroupID ||
                                        (action.Action.ArticleID == 0 && action.Action.PromotionItemGroupID == 0))
                                    {
                                        action.ActivatedItems.Add(pItem);
                                    }
                                }

                                if (action.Action.Action == (DbPromotionAction.ActivationActions)actionGiveDiscount)
                                {
                                    // A MaxPromotionAmount of decimal.MaxValue is treated as no
                                    // cap and replaced by 100000000 so the division and Int64
                                    // conversion stay in range; a zero promAmt becomes 1 to keep
                                    // the division defined.
                                    decimal maxPromAmt = promo.Promotion.MaxPromotionAmount;
                                    if (maxPromAmt == decimal.MaxValue)
                                        maxPromAmt = 100000000;

                                    if (promAmt == 0)
                                        promAmt = 1;

                                    // GiveDiscount repeats as often as whole point blocks allow,
                                    // limited by the cap. A balance of 730 with 200 points per use
                                    // gives 3 by integer division; PromotedAmount 5 and a cap of
                                    // 10 give 2, so 400 points are used and PluginAmount is -10.
                                    long maxPromWithoutChange = pointsCampaign / availablePointsVal;
                                    long maxProm = Math.Min(Convert.ToInt64(maxPromAmt / promAmt), maxPromWithoutChange);

                                    // A count beyond int range falls back to 100000000 before the
                                    // int conversion.
                                    int diffMultipleOffers = (maxProm < int.MaxValue ? Convert.ToInt32(maxProm) : 100000000);

                                    action.PluginValues[UsedPointsField] = availablePointsVal * diffMultipleOffers;
                                    action.PluginAmount = -action.Action.PromotedAmount * diffMultipleOffers;
                                }
                                else
                                {
                                    // Deduct and discount-from-points actions use a single block:
                                    // the required or customer-chosen points and the possibly
                                    // scaled promAmt.
                                    action.PluginValues[UsedPointsField] = availablePointsVal;
                                    action.PluginAmount = -promAmt;
                                }
                            }
                            else
                            {
                                validPromotions.Remove(promo);
                            }
                        }
                        // processed is set for all three spending actions, including when the
                        // promotion was removed from validPromotions above.
                        processed = true;
                        break;
                }
            }
            finally
            {
                executingOnBeforeEstimatePromotionAction = false;
            }
        }
    }
}
