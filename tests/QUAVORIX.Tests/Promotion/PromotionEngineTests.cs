// Compiled once 138 QUAVORIX.Promotion.Interop and the Moq package are referenced by the test
// project, which then defines PROMOTION_TESTS.
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// The promotion engine as the till joins it (BLogic.PRM): a PromotionManager over the till's
    /// adapter and notifier, working on the transaction's items through 138's interfaces. Here the
    /// till's side is played by mocks.
    /// </summary>
    public class PromotionEngineTests
    {
        private readonly List<IItem> transItems = new List<IItem>();

        private IArticle Article(int id, string code, decimal price)
        {
            var art = new Mock<IArticle> { DefaultValue = DefaultValue.Empty };
            art.SetupAllProperties();
            art.SetupGet(a => a.ID).Returns(id);
            art.SetupGet(a => a.Data).Returns(new DbArticle { ID = id, Code = code });
            art.SetupGet(a => a.Positioning).Returns(2);
            art.SetupGet(a => a.PromotionValues).Returns(new List<PromotionValue>());
            art.SetupGet(a => a.DiscountValues).Returns(new List<DiscountValue>());
            art.Setup(a => a.GetArticles(It.IsAny<bool>())).Returns(new List<IArticle>());
            art.Setup(a => a.GetIsCountedArticle(It.IsAny<object>())).Returns(true);
            art.Setup(a => a.GetSafeQuantity(It.IsAny<object>())).Returns(1);
            art.Setup(a => a.GetQuantity(It.IsAny<object>())).Returns(1);
            art.Setup(a => a.GetUnitPrice(It.IsAny<object>())).Returns(price);
            art.Setup(a => a.GetTotalPrice(It.IsAny<object>())).Returns(price);
            art.Setup(a => a.GetTotalDiscountedPrice(It.IsAny<object>())).Returns(price);
            return art.Object;
        }

        private PromotionManager Engine(bool licensed, out ITransaction transaction)
        {
            var trans = new Mock<ITransaction> { DefaultValue = DefaultValue.Empty };
            trans.SetupAllProperties();
            trans.SetupGet(t => t.CalculateAllPromotions).Returns(true);
            trans.SetupGet(t => t.BookkeepingDate).Returns(new DateTime(2024, 5, 6));
            trans.SetupGet(t => t.SubItemsCount).Returns(() => transItems.Count);
            trans.Setup(t => t.GetItemAt(It.IsAny<int>())).Returns((int i) => transItems[i]);
            trans.Setup(t => t.GetArticles(It.IsAny<bool>())).Returns(() => transItems.OfType<IArticle>().ToList());
            trans.Setup(t => t.GetMenus(It.IsAny<bool>())).Returns(new List<IMenu>());
            trans.Setup(t => t.GetPromotions(It.IsAny<bool>())).Returns(() => transItems.OfType<IPromotion>().ToList());
            trans.Setup(t => t.AddItem(It.IsAny<object>(), It.IsAny<IItem>())).Callback((object s, IItem item) => transItems.Add(item));
            trans.Setup(t => t.GetACopy(It.IsAny<object>(), true, false, true)).Returns(trans.Object);
            transaction = trans.Object;

            var adapter = new Mock<IPromotionAdapter>();
            adapter.Setup(a => a.GetCentFactor()).Returns(0.01m);
            adapter.Setup(a => a.Round(It.IsAny<decimal>())).Returns((decimal d) => Math.Round(d, 2));
            adapter.Setup(a => a.IsValidVisibility(It.IsAny<int>())).Returns(true);
            adapter.Setup(a => a.CreateTransPromotion(It.IsAny<IItem>(), It.IsAny<DbPromotion>())).Returns((IItem owner, DbPromotion data) =>
            {
                var promo = new Mock<IPromotion>();
                promo.SetupAllProperties();
                promo.SetupGet(p => p.ID).Returns(100);
                promo.SetupGet(p => p.Data).Returns(data);
                promo.SetupGet(p => p.PromotedItems).Returns(new List<long>());
                return promo.Object;
            });
            var notifier = new Mock<IPromotionNotifier>();
            notifier.Setup(n => n.PromotionAllowItem(It.IsAny<IItem>(), It.IsAny<TmpPromotion>(), It.IsAny<bool>())).Returns((IItem i, TmpPromotion p, bool allowed) => allowed);
            notifier.Setup(n => n.CalculatePromoTransactionGrossAmount(It.IsAny<DbPromotion>(), It.IsAny<ITransaction>(), It.IsAny<decimal>())).Returns((DbPromotion p, ITransaction t, decimal total) => total);

            // "2 for 5": two of article 7 (3.00 each) together cost 5.00.
            var group = new PromotionItemGroup { ID = 1, Code = "G1", FromQuantity = 2, ToQuantity = 2 };
            group.ValidItems.Add(new PromotionItem { ArticleID = 7, ItemFactor = 1 });
            return new PromotionManager(adapter.Object, notifier.Object, licensed)
            {
                Promotions = new[]
                {
                    new DbPromotion
                    {
                        ID = 1, Code = "P1", Description = "2 for 5", ActivationMode = DbPromotion.ActivationModes.Automatic,
                        ApplyToGenericCustomers = true, MaxPromotions = int.MaxValue, ItemGroups = new[] { group },
                        Actions = new[] { new DbPromotionAction { ID = 1, PromotionID = 1, Action = DbPromotionAction.ActivationActions.ForceAmount, PromotedAmount = 5 } },
                    }
                },
                MenusSubjectToOfferPromotion = new List<int>(),
            };
        }

        [Fact]
        public void FixedPriceForTwoArticlesIsAppliedThroughTheAdapter()
        {
            QUAVORIX.Debug.Trace.Level = QUAVORIX.Debug.Trace.TraceLevel.None;
            PromotionManager engine = Engine(true, out ITransaction transaction);
            IArticle first = Article(7, "A7", 3), second = Article(7, "A7", 3), other = Article(8, "A8", 4);
            transItems.AddRange(new[] { first, second, other });

            engine.CalculatePromotions(transaction);

            IPromotion promotion = transItems.OfType<IPromotion>().Single();
            Assert.Equal(-1m, promotion.Amount);
            Assert.Equal(6m, promotion.PromotedItemsAmount);
            Assert.Equal("a", promotion.LegendChar);
            Assert.Equal(-1m, first.PromotionValues.Concat(second.PromotionValues).Sum(v => v.Amount.Value));
            Assert.Empty(other.PromotionValues);
            Assert.False(engine.CalculatePromotionsInProgress);
        }

        [Fact]
        public void WithoutLicenceNoPromotionIsApplied()
        {
            PromotionManager engine = Engine(false, out ITransaction transaction);
            transItems.AddRange(new[] { Article(7, "A7", 3), Article(7, "A7", 3) });

            engine.CalculatePromotions(transaction);

            Assert.Empty(transItems.OfType<IPromotion>());
        }

        [Fact]
        public void DiscountOverSeveralUnitsStaysWithinThePromotionsBudget()
        {
            var adapter = new Mock<IPromotionAdapter>();
            adapter.Setup(a => a.Round(It.IsAny<decimal>())).Returns((decimal d) => Math.Round(d, 2));
            adapter.Setup(a => a.GetRoundFactor()).Returns(0.01m);
            var discount = new Mock<IDiscount>();
            discount.SetupAllProperties();
            discount.SetupGet(d => d.Quantity).Returns(3);
            discount.Setup(d => d.CalculateDiscountAmount(It.IsAny<object>(), 9m, 3m, It.IsAny<Func<decimal, decimal>>())).Returns(0.90m);
            discount.Object.MaxDiscount = 0.50m;

            // 10% of three units at 3.00 is 0.90, and the budget left is 0.50 in all.
            new TmpPromotionAction(adapter.Object, new DbPromotionAction(), null) { Discount = discount.Object }.CalculateDiscount(9m, 3m);

            Assert.Equal(0.16m, discount.Object.UnitDiscount);
        }
    }
}
