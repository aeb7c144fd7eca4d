using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Xunit;

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// The till's business logic (128) as the program assembles and starts it (TillFixture), driven
	/// through its key processing and public methods as the till's forms call them. Articles and
	/// prices come from the central seed: 1 Water 1.50, 2 Coffee 1.20; payment 1 is cash.
	/// </summary>
	public class BusinessLogicTests : IClassFixture<TillFixture>
	{
		private readonly TillFixture _till;
		private BLogic BL => _till.BL;

		public BusinessLogicTests(TillFixture till)
		{
			_till = till;
			_till.UI.Messages.Clear();
			_till.UI.KeypadAnswers.Clear();
			if (BL.CurrentOperator == null)
			{
				_till.UI.KeypadAnswers.Enqueue("1");
				_till.UI.KeypadAnswers.Enqueue("1234");
				BL.OperatorLogin();
			}
			if (BL.CurrentTransaction.GetHasSaleItemsDefined(BL))
				BL.ProcessVoidAllArticles(true);
		}

		private void Key(int functionCode, int parameter = 0, string article = null)
		{
			BL.ProcessKey(new KeyData(functionCode, parameter) { ArticleCode = article });
		}

		private void Type(string chars)
		{
			foreach (char c in chars)
				BL.ProcessKey(new KeyData(KeyData.KeyChar) { Chars = c.ToString() });
		}

		private TransArticle[] Articles => BL.CurrentTransaction.GetTransactionItems<TransArticle>(false).Where(a => !a.Deleted).ToArray();

		[Fact]
		public void ArticleSold()
		{
			Assert.Equal("Administrator", BL.CurrentOperator.Description);
			Key(KeyData.KeyArticle, 1, "1");
			Assert.Equal("Water", Articles.Single().Data.Description);
			Assert.Equal(1.50m, BL.CurrentTransaction.CalculateTransTotal(BL));
		}

		[Fact]
		public void QuantityChanged()
		{
			Key(KeyData.KeyArticle, 2, "2");
			BL.CurrentTransaction.Select(BL, Articles.Single());
			Type("3");
			Key(KeyData.KeyQuantity);
			Assert.Equal(3m, Articles.Single().GetSafeQuantity(BL));
			Assert.Equal(3.60m, BL.CurrentTransaction.CalculateTransTotal(BL));
		}

		[Fact]
		public void BarcodeReadSellsItsArticle()
		{
			// The coordinator hands a scanner's reading to BLogic as a BarcodeInfo.
			BL.ProcessBarcode(new BarcodeInfo("8001234567897"));
			Assert.Equal("Sandwich", Articles.Single().Data.Description);
			Assert.Equal(4.50m, BL.CurrentTransaction.CalculateTransTotal(BL));
		}

		[Fact]
		public void LineVoided()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyArticle, 2, "2");
			BL.CurrentTransaction.Select(BL, Articles.First(a => a.Data.Code == "1"));
			Key(KeyData.KeyVoidArticle);
			Assert.Equal("2", Articles.Single().Data.Code);
			Assert.Equal(1.20m, BL.CurrentTransaction.CalculateTransTotal(BL));
		}

		[Fact]
		public void PartialVoidCancelledOnTheKeypadWritesNoVoidToTheJournal()
		{
			Key(KeyData.KeyArticle, 2, "2");
			BL.CurrentTransaction.Select(BL, Articles.Single());
			Type("3");
			Key(KeyData.KeyQuantity);
			string journal = BL.JM.GetJournalFileNameByDate(BL, BL.BookkeepingDate);
			Func<int> voids = () => File.Exists(journal) ? Regex.Matches(File.ReadAllText(journal), "Article void: 2 Coffee").Count : 0;
			int before = voids();
			// The line stays selected; the quantity to void is asked for its three coffees and the operator cancels it.
			Key(KeyData.KeyVoidArticle);
			Assert.Equal(3m, Articles.Single().GetSafeQuantity(BL));
			Assert.Equal(before, voids());
		}

		[Fact]
		public void CausalRemovedFromAnOfferedLineOfThreeCoffees()
		{
			// Three coffees offered with causal 1 (all three on the keypad), then the causal removed (ID 0): sold again at 3.60.
			Key(KeyData.KeyArticle, 2, "2");
			BL.CurrentTransaction.Select(BL, Articles.Single());
			Type("3");
			Key(KeyData.KeyQuantity);
			_till.UI.KeypadAnswers.Enqueue("3");
			Assert.True(BL.SetTransactionItemCausal(BL.CurrentTransaction, Articles.Single(), BL.DB.GetArticleCausalByID(1)).IsSuccessful);
			Assert.True(Articles.Single().Excluded);
			_till.UI.KeypadAnswers.Enqueue("3");
			Assert.True(BL.RemoveTransactionItemCausal(BL.CurrentTransaction, Articles.Single(), 0, DbArticleCausal.Types.Offer).IsSuccessful);
			Assert.False(Articles.Single().Excluded);
			Assert.Equal(3.60m, BL.CurrentTransaction.CalculateTransTotal(BL));
		}

		[Fact]
		public void SixteenDuplicateArticlesListedWithVisibilityButNoPrice()
		{
			// Sixteen articles of one code, prices and visibility asked: prices are dropped, the list keeps code, description and visibility.
			ChoiceListParameters shown = null;
			var choiceList = BL.ChoiceList;
			BL.ChoiceList = p => { shown = p; return null; };
			try
			{
				var water = BL.DB.GetArticlesByCode("1").Single();
				Assert.Null(BL.ChooseArticle(Enumerable.Repeat(water, 16).ToArray(), true, true, out _));
				Assert.Equal(17, shown.CellLines.Count);
			}
			finally
			{
				BL.ChoiceList = choiceList;
			}
		}

		[Fact]
		public void DiscountOnTransaction()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyArticle, 3, "3");
			Key(KeyData.KeyDiscount, 1);
			Assert.Equal(5.40m, BL.CurrentTransaction.CalculateTransTotal(BL));
		}

		[Fact]
		public void PromotionOfTwoDiscountsOnALinePrintedOnce()
		{
			// Two promotions, the second with a legend char, each giving the water two discounts.
			Key(KeyData.KeyArticle, 1, "1");
			TransArticle water = Articles.Single();
			var promotions = new[] { null, "a" }.Select(legend => new TransPromotion(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID,
				BL.CurrentTransaction, new DbPromotion { Code = "1", Description = "Happy hour" }) { LegendChar = legend }).ToArray();
			try
			{
				foreach (TransPromotion promotion in promotions)
				{
					BL.CurrentTransaction.AddItem(BL, promotion);
					foreach (decimal amount in new[] { -0.20m, -0.10m })
						water.DiscountValues.Add(new DiscountValue { TransPromotionItemID = promotion.ID, Amount = amount });
				}
				var writer = new XmlStringWriter();
				writer.WriteStartElement("trans-item");
				typeof(BLogic).GetMethod("AddPrinterPromoLegend", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { BL, water, writer, null, null });
				writer.WriteEndElement();
				XElement line = XElement.Parse(writer.ToString());
				Assert.Single(line.Elements("trans-item"));
				Assert.Equal("a", (string)line.Element("promotions-legend"));
			}
			finally
			{
				water.DiscountValues.Clear();
				foreach (TransPromotion promotion in promotions)
					BL.CurrentTransaction.DeleteItem(BL, promotion, false);
			}
		}

		[Fact]
		public void DiscountedSaleVatRowsAddUpToItsTotal()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyArticle, 3, "3");
			Key(KeyData.KeyDiscount, 1);
			Key(KeyData.KeyTotal);
			Transaction sale = BL.CurrentTransaction;
			Type("10");
			Key(KeyData.KeyPayment, 1);
			// The VAT rows as the till sends them to the server's trans_vats: 1.50 + 4.50 less 10%.
			string stored = Directory.GetFiles(BL.DB.DbTransactionsBaseDir, "TrnDb * #" + sale.TransNum + ".xml", SearchOption.AllDirectories).Single();
			Assert.Equal(5.40m, XDocument.Load(stored).Root.Elements("trans_vats").Sum(v => (decimal)v.Element("gross_amount")));
		}

		[Fact]
		public void AmountMovedPastADiscountTakesTheSameShareOfEachArticle()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyDiscount, 1);
			Key(KeyData.KeyArticle, 3, "3");
			Key(KeyData.KeyArticle, 2, "2");
			// 3.00 of 7.05 (1.50 less 0.15, 4.50, 1.20) is 43% of every line.
			var split = new SplitManager(BL) { SourceTransaction = BL.CurrentTransaction, DestinationTransaction = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL) };
			_till.UI.KeypadAnswers.Enqueue("3");
			split.ButtonMoveAmountRightClick(null, null);
			TransArticle[] moved = split.DestinationTransaction.GetTransactionItems<TransArticle>(false).ToArray();
			Assert.Equal(new[] { "Water", "Sandwich" }, moved.Take(2).Select(a => a.Data.Description));
			Assert.Equal(new[] { 0.43m, 0.43m }, moved.Take(2).Select(a => a.GetQuantity(BL)));
		}

		[Fact]
		public void AmountMovedPastAPercentDiscountKeepsTheTotal()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyDiscount, 1);
			Key(KeyData.KeyArticle, 3, "3");
			Key(KeyData.KeyArticle, 2, "2");
			// 3.00 of 7.05 moved: the 10% discount is shared, so the bills still come to 7.05.
			var split = new SplitManager(BL) { SourceTransaction = BL.CurrentTransaction, DestinationTransaction = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL) };
			_till.UI.KeypadAnswers.Enqueue("3");
			split.ButtonMoveAmountRightClick(null, null);
			Assert.Equal(new[] { 4.05m, 3.00m }, new[] { split.SourceTransaction.Total, split.DestinationTransaction.Total });
		}

		[Fact]
		public void BillWithAPercentDiscountDividedInTwoKeepsTheTotal()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyDiscount, 1);
			Key(KeyData.KeyArticle, 3, "3");
			Key(KeyData.KeyArticle, 2, "2");
			var split = new SplitManager(BL);
			Assert.True(split.DivideCurrentTransaction(2));
			Assert.Equal(7.05m, split.SourceTransaction.Total + split.DivideIntoTransactions[0].Total);
		}

		[Fact]
		public void DiscountForTwoUnitsStaysWithinItsMaximum()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyArticle, 3, "3");
			// 10% of 6.00 for two units, capped at 0.50 in all, as a promotion's budget caps it.
			TransDiscount discount = BL.CurrentTransaction.CreateTransDiscount(BL, 1);
			discount.SetQuantity(BL, 2);
			discount.MaxDiscount = 0.50m;
			discount.ForcedDiscountableAmount = 6.00m;
			discount.CalculateDiscount(BL, false);
			Assert.Equal(0.50m, Math.Abs(discount.TotalDiscount));
		}

		[Fact]
		public void DietaryFilterWithAnAllergenAndAPropertyListsTheArticlesWithTheProperty()
		{
			// Allergen 91, properties 92 and 9192 (yes/no attributes, as the dietary form keeps them): Water is 92, Coffee 9192.
			string[] rows = { "INSERT INTO custom_attributes (id, attribute_name, attribute_type, category_id) VALUES (91, 'Nuts', 3, 1), (92, 'Vegan', 3, 2), (9192, 'Organic', 3, 2)",
				"INSERT INTO custom_attr_data (id, article_id, custom_attribute_id, custom_attribute_value) VALUES (91, 1, 92, '1'), (92, 2, 9192, '1')" };
			foreach (string row in rows) { Central(row); BL.DB.ExecuteNonQuery(row); }
			BL.DB.DbCache.CacheArticlesCustomAttributes.Clear();
			try
			{
				var list = new ChoiceListParameters("Items found", false, "GenerateItemInfoListItemsFound");
				typeof(BLogic).GetMethod("FillItemsByDietaryList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(BL, new object[] { list, new List<int> { 91 }, new List<int> { 92 } });
				Assert.Equal(new[] { "Water" }, list.IDs.OfType<DbArticle>().Select(a => a.Description));
			}
			finally
			{
				foreach (string sql in new[] { "DELETE FROM custom_attr_data WHERE id IN (91, 92)", "DELETE FROM custom_attributes WHERE id IN (91, 92, 9192)" }) { Central(sql); BL.DB.ExecuteNonQuery(sql); }
				BL.DB.DbCache.CacheArticlesCustomAttributes.Clear();
			}
		}

		[Fact]
		public void DietaryFilterWithAnAllergenInEveryArticleListsNone()
		{
			// Allergen 91 in every article, property 92 (yes/no attributes, as the dietary form keeps them) in Water.
			string[] rows = { "INSERT INTO custom_attributes (id, attribute_name, attribute_type, category_id) VALUES (91, 'Nuts', 3, 1), (92, 'Vegan', 3, 2)",
				"INSERT INTO custom_attr_data (id, article_id, custom_attribute_id, custom_attribute_value) SELECT 900 + id, id, 91, '1' FROM articles",
				"INSERT INTO custom_attr_data (id, article_id, custom_attribute_id, custom_attribute_value) VALUES (92, 1, 92, '1')" };
			foreach (string row in rows) { Central(row); BL.DB.ExecuteNonQuery(row); }
			BL.DB.DbCache.CacheArticlesCustomAttributes.Clear();
			try
			{
				var list = new ChoiceListParameters("Items found", false, "GenerateItemInfoListItemsFound");
				typeof(BLogic).GetMethod("FillItemsByDietaryList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(BL, new object[] { list, new List<int> { 91 }, new List<int> { 92 } });
				Assert.Empty(list.IDs.OfType<DbArticle>());
			}
			finally
			{
				foreach (string sql in new[] { "DELETE FROM custom_attr_data WHERE custom_attribute_id IN (91, 92)", "DELETE FROM custom_attributes WHERE id IN (91, 92)" }) { Central(sql); BL.DB.ExecuteNonQuery(sql); }
				BL.DB.DbCache.CacheArticlesCustomAttributes.Clear();
			}
		}

		[Fact]
		public void UnknownCustomerCardSaysNotFound()
		{
			Type("999");
			Key(KeyData.KeyCardNumber);
			Assert.Contains("Card '999' not found!", _till.UI.Messages);
		}

		[Fact]
		public void CustomerWithoutFiscalCodeFoundByName()
		{
			// Customer 1 has no fiscal code or VAT number; the search form leaves both empty.
			DbCustomer[] found = BL.DB.GetCustomerDetailsByFiscalInfo("", "", "Customer 1", false, StringMatchingMode.BeginsWith);
			Assert.Equal("Customer 1", found.Single().Description);
		}

		[Fact]
		public void CashPaymentWithChangeClosesTransaction()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyArticle, 2, "2");
			Key(KeyData.KeyTotal);
			Assert.Equal(2.70m, BL.CurrentTransaction.CalculateTransTotal(BL));
			Transaction sale = BL.CurrentTransaction;
			Type("10");
			Key(KeyData.KeyPayment, 1);
			Assert.NotSame(sale, BL.CurrentTransaction);
			Assert.Equal(7.30m, sale.GetTransactionItems<TransPayment>().Sum(p => p.CashChange));
			string[] stored = Directory.GetFiles(_till.Folder + "Transactions", "Trn * #" + sale.TransNum + ".xml", SearchOption.AllDirectories);
			Assert.Contains("Water", File.ReadAllText(stored.Single()));
			// The journal is written on a pool thread through the seed's journal template.
			string journal = BL.JM.GetJournalFileNameByDate(BL, sale.BookkeepingDate);
			var entry = new Regex(@"Transaction " + sale.TransNum + @" .*\r\n1\.00 Water +1\.50\r\n1\.00 Coffee +1\.20\r\nTotal +2\.70\r\n");
			Assert.True(SpinWait.SpinUntil(() => File.Exists(journal) && entry.IsMatch(File.ReadAllText(journal)), 15000), "the sale is not in the journal");
		}

		/// <summary>
		/// A receipt's input context disposed after a payment amount was given (as the transactions
		/// service disposes it after each request): the next payment input starts without an amount.
		/// </summary>
		[Fact]
		public void NextPaymentInputStartsWithoutThePreviousAmount()
		{
			var context = new QUAVORIX.FrontEnd.BusinessLogic.Transactions.TransactionInputContext();
			context.Payment.Amount = 5m;
			context.Dispose();
			Assert.Null(context.Payment.Amount);
		}

		[Fact]
		public void BackgroundAuthorizationDoneOnAnIdleTillBringsItsSaleBack()
		{
			Key(KeyData.KeyArticle, 3, "3");
			Key(KeyData.KeyTotal);
			Type("1");
			Key(KeyData.KeyPayment, 1);
			Transaction sale = BL.CurrentTransaction;
			TransPayment payment = sale.GetTransactionItems<TransPayment>().Single();
			// The terminal authorizes in the background while the till stands idle on a new sale.
			MethodInfo add = typeof(CreditCardManager).GetMethod("AddBackgroundAuthorization", BindingFlags.Instance | BindingFlags.NonPublic);
			add.Invoke(BL.CCM, new[] { sale, Enum.Parse(add.GetParameters()[1].ParameterType, "InProgress"), -1 });
			BL.CurrentTransaction = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL);
			var authorization = new CreditCardAuthorization { TransPaymentID = payment.ID, Amount = payment.Amount, CardNumber = "", CardIdentifier = "" };
			try
			{
				Assert.True(BL.CCM.ProcessBackgroundAuthorization(ref BL.CurrentTransaction, authorization, null, 0));
				Assert.Same(sale, BL.CurrentTransaction);
				Assert.False(BL.CCM.BackgroundAuthorizationsPresent);
			}
			finally
			{
				sale.DeleteItem(BL, payment, true);
			}
		}

		[Fact]
		public void SubsidyWithItsOwnLevelDeletedGivesEachCardItsOwnLevel()
		{
			DbPricelevel[] levels = { new DbPricelevel { ID = 902, Code = "902" }, new DbPricelevel { ID = 903, Code = "903" }, new DbPricelevel { ID = 904, Code = "904" } };
			BL.DB.Pricelevels = BL.DB.Pricelevels.Concat(levels).ToArray();
			try
			{
				foreach (var (card, level) in new[] { (DbCustomer.Types.Prepayment, 902), (DbCustomer.Types.Credit, 903) })
				{
					var sale = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL);
					var data = new DbCustomer { CardNum = "200", Type = card, PrepayPricelevelID = 902, CreditPricelevelID = 903 };
					var customer = new TransCustomer(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, sale, data, null);
					sale.AddItem(BL, customer);
					var subsidy = new TransSubsidy(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, customer);
					subsidy.SetData(new DbSubsidy { PricelevelID = 904 });
					customer.AddItem(BL, subsidy);
					sale.SetPricelevel(BL, levels[2]);
					customer.DeleteItem(BL, subsidy);
					Assert.Equal(level, sale.Pricelevel.ID);
				}
			}
			finally
			{
				BL.DB.Pricelevels = null;
			}
		}

		[Fact]
		public void SubsidySettledByADiscountNotFoundAborts()
		{
			// A subsidy of 5.00 settled by discount 999, which the till does not have.
			var sale = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL);
			var customer = new TransCustomer(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, sale, new DbCustomer { CardNum = "200" }, null);
			sale.AddItem(BL, customer);
			var subsidy = new TransSubsidy(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, customer);
			subsidy.SetData(new DbSubsidy { DiscountID = 999 });
			subsidy.ForceSubsidyAmount(5m);
			Assert.Equal(TransSubsidy.CheckSubsidyResult.Abort, subsidy.CheckSubsidyAmounts(BL));
		}

		[Fact]
		public void TransactionSuspendedAndResumed()
		{
			Key(KeyData.KeyArticle, 3, "3");
			Type("100");
			Key(KeyData.KeyCardNumber);
			Key(KeyData.KeySuspendCustomer, 1);
			Assert.Empty(Articles);
			Type("100");
			Key(KeyData.KeyCardNumber);
			Assert.Equal("Sandwich", Articles.Single().Data.Description);
		}

		[Fact]
		public void OfflineSaleSentWhenServerBack()
		{
			Transaction sale;
			string offlineFile;
			_till.ServerReachable = false;
			try
			{
				Key(KeyData.KeyArticle, 4, "4");
				Key(KeyData.KeyTotal);
				sale = BL.CurrentTransaction;
				Type("10");
				Key(KeyData.KeyPayment, 1);
				Assert.NotSame(sale, BL.CurrentTransaction);
				Assert.False(BL.DBM.Online);
				offlineFile = Directory.GetFiles(BL.DBM.OfflineTransactionsBaseDir, "* #" + sale.TransNum + ".xml", SearchOption.AllDirectories).Single();
			}
			finally
			{
				_till.ServerReachable = true;
			}
			// The local database's maintenance timer reconnects and sends what waits in the offline folder.
			Assert.True(SpinWait.SpinUntil(() => !File.Exists(offlineFile), 30000), "the offline sale was not sent");
			Assert.True(BL.DBM.Online);
			using (var central = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
			{
				central.Open();
				using (var cmd = central.CreateCommand())
				{
					cmd.CommandText = "SELECT offline_trans FROM transactions WHERE guid = " + cmd.CreateAndAddParameter("guid", System.Data.DbType.String);
					cmd.GetParameter(0).Value = sale.GUID;
					Assert.Equal(1m, System.Convert.ToDecimal(cmd.ExecuteScalar()));
				}
			}
		}

		/// <summary>The central database's first value of the query, its {n} the values given.</summary>
		private static object Central(string sql, params object[] values)
		{
			using (var central = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
			{
				central.Open();
				using (var cmd = central.CreateCommand())
				{
					cmd.CommandText = string.Format(sql, values.Select((v, i) => cmd.CreateAndAddParameter("p" + i, v is DateTime ? DbType.DateTime : v is string ? DbType.String : DbType.Int32)).ToArray());
					for (int i = 0; i < values.Length; i++)
						cmd.GetParameter(i).Value = values[i];
					return cmd.ExecuteScalar();
				}
			}
		}

		[Fact]
		public void AdminRequestsProcessedByTheMaintenance()
		{
			Key(KeyData.KeyArticle, 1, "1");
			Key(KeyData.KeyTotal);
			Transaction sale = BL.CurrentTransaction;
			Type("10");
			Key(KeyData.KeyPayment, 1);
			// The Admin's Force DB rescan, and the reversal of the sale asked in its Transactions form (operator 1).
			Central("INSERT INTO ad_till_execfunction (id, till_id, function_code, function_date) VALUES (-401, 1, 1, {0})", DateTime.Today);
			Central("INSERT INTO ad_till_execfunction (id, till_id, function_code, function_date, trans_num, parameters) VALUES (-402, 1, 6, {0}, {1}, '1')", sale.GetTransDate(BL).Date, sale.TransNum);
			Assert.True(SpinWait.SpinUntil(() => Convert.ToInt64(Central("SELECT COUNT(*) FROM ad_till_execfunction WHERE till_id = 1")) == 0, 40000), "the requests were not processed");
			// The till's background reversal of the sale: not deleted, linked to the sale (link type 1: reversal), which stays undeleted.
			Assert.True(SpinWait.SpinUntil(() => Convert.ToInt64(Central("SELECT COUNT(*) FROM transactions t JOIN transaction_links l ON l.transaction_id = t.id WHERE t.till_id = 1 AND t.delete_type = 0 AND t.delete_operator_id IS NULL AND t.total_amount = -1.5 AND l.parent_trans_num = {0} AND l.link_type = 1", sale.TransNum)) == 1, 10000), "the reversal was not stored");
			Assert.Equal(DBNull.Value, Central("SELECT delete_operator_id FROM transactions WHERE till_id = 1 AND trans_num = {0} AND total_amount = 1.5", sale.TransNum));
			Assert.NotNull(Central("SELECT last_ping FROM ad_tillalive WHERE till_id = 1"));
		}

		[Fact]
		public void TransactionNumberAskedWithItemPrintingEvaluatedHandsTheFlagOn()
		{
			// The keypad's "..." opens the list of the bookkeeping date, the date form confirms it;
			// a plug-in answers the request and sees the flags.
			var evaluated = new List<bool>();
			BLogic.BLogicEvent confirm = (e, p, p2) => e == BLogic.BLogicEvents.PromptDate ? (object)true : null;
			QUAVORIX.FrontEnd.BusinessLogic.Plugins.PluginManager.OnRequestTransNumEvent plugin = (ref int num, ref int split, ref DateTime date, ref int till, bool op, bool hide, bool evaluate, bool storno) => { evaluated.Add(evaluate); return true; };
			BL.Event += confirm;
			BL.PM.OnRequestTransNum += plugin;
			try
			{
				_till.UI.KeypadAnswers.Enqueue("...");
				Assert.True(BL.RequestTransNum(true, out _, out _));
			}
			finally
			{
				BL.Event -= confirm;
				BL.PM.OnRequestTransNum -= plugin;
			}
			Assert.Equal(new[] { true }, evaluated);
		}

		[Fact]
		public void WithdrawalKeyRecordsAWithdrawal()
		{
			// The drawer contents form's answer: 7.50 in cash typed, saved.
			BLogic.BLogicEvent count = (e, p, p2) => { if (e == BLogic.BLogicEvents.EnterDrawerContents) { var d = (DrawerContentsParameters)p; d.DrawerCount.AddedCashInput = d.Save = true; d.DrawerCount.CountedCashAmount = 7.5m; } return null; };
			BL.Event += count;
			try { BL.ProcessKey(new KeyData(KeyData.KeyFunction, KeyData.FuncWithdrawal) { SecondaryFunctionParameter = 1 }); }
			finally { BL.Event -= count; }
			// Withdrawal 1's payment (the seed's cash) on a withdrawal (type 1).
			object id = Central("SELECT MAX(id) FROM withdrawal_transactions WHERE till_id = 1 AND amount = 7.5");
			Assert.Equal(1, Convert.ToInt32(Central("SELECT withdrawal_type FROM withdrawal_transactions WHERE id = {0}", Convert.ToInt32(id))));
			Assert.Equal(1, Convert.ToInt32(Central("SELECT payment_id FROM withdrawal_trans_items WHERE withdrawal_trans_id = {0}", Convert.ToInt32(id))));
		}

		[Fact]
		public void WithdrawalDeletedInTheAdminMarkedAtTheTill()
		{
			var withdrawal = new DbWithdrawalTransaction { BookkeepingDate = BL.BookkeepingDate, WithdrawalDate = BL.SystemTime, WithdrawalNum = BL.DB.Counters.GetNextWithdrawalNum(),
				WithdrawalType = DbWithdrawalTransaction.Types.Withdrawal, WithdrawalID = 1, OperatorID = 1, TillID = 1, ShopID = 1, Amount = 5m,
				Items = new[] { new DbWithdrawalTransItem { PaymentType = DbWithdrawalTransItem.PaymentTypes.NotesCoins, PaymentID = 1, Value = 5m, Quantity = 1m, TotalAmount = 5m } } };
			BL.DB.SaveWithdrawalTransaction(withdrawal);
			// The server stored what the till sent: the withdrawal and its item.
			object id = Central("SELECT MAX(id) FROM withdrawal_transactions WHERE till_id = 1 AND withdrawal_num = {0}", withdrawal.WithdrawalNum);
			Assert.Equal(1L, Convert.ToInt64(Central("SELECT COUNT(*) FROM withdrawal_trans_items WHERE withdrawal_trans_id = {0}", Convert.ToInt32(id))));
			// The Withdrawals form's delete.
			Central("INSERT INTO ad_withdrawal_trans_deleted (withdrawal_trans_id, till_id, delete_operator_id, delete_timestamp) VALUES ({0}, 1, 1, {1})", Convert.ToInt32(id), DateTime.Now);
			Assert.True(SpinWait.SpinUntil(() => Convert.ToInt64(Central("SELECT COUNT(*) FROM ad_withdrawal_trans_deleted")) == 0, 40000), "the delete was not processed");
			string stored = Directory.GetFiles(BL.DB.TransactionsBaseDir, "Wthdrw * #" + withdrawal.WithdrawalNum + ".xml", SearchOption.AllDirectories).Single();
			Assert.Equal(1, DbWithdrawalTransaction.RetrieveWithdrawal(stored).DeleteOperatorID);
			// The till sent it again deleted: the server updated its row.
			Assert.Equal(1L, Convert.ToInt64(Central("SELECT COUNT(*) FROM withdrawal_transactions WHERE till_id = 1 AND withdrawal_num = {0} AND id >= {1}", withdrawal.WithdrawalNum, Convert.ToInt32(id))));
			Assert.Equal(1, Convert.ToInt32(Central("SELECT delete_operator_id FROM withdrawal_transactions WHERE id = {0}", Convert.ToInt32(id))));
		}

		[Fact]
		public void PrepaidCardBelowItsLowLimitPaysNothing()
		{
			// A prepaid card 50.00 in debit with a low limit of 0 cannot pay any of a 10.00 sale.
			var card = new TransCustomer { Data = new DbCustomer { PrepayBalanceCash = -50m, PrepayLimitLow = 0m } };
			Assert.Equal(0m, QUAVORIX.FrontEnd.BusinessLogic.Extensions.TransCustomerExtensions.GetPrepayPayableAmount(card, BL, 10m, 0m));
		}

		[Fact]
		public void CardsNotCountedAutomaticallyWhenTheirAutomaticCountIsOff()
		{
			// Cards sold for 20.00, their automatic count off: the counted amount stays as it was.
			var drawer = new DrawerContentsParameters { DrawerCount = new DbDrawerCount { SoldCreditCardsAmount = 20m } };
			drawer.AutomaticallyCount(new[] { new DbCreditCard { ID = 1 } }, false, new DbPayment[0], false);
			Assert.Equal(0m, drawer.DrawerCount.CountedCreditCardsAmount);
		}

		[Fact]
		public void CardAndVoucherCountedNetOfWithdrawalsShowNoItemDifference()
		{
			// Card 1 and voucher 1 sold for 50.00 each, 20.00 of each withdrawn, 30.00 of each counted: both balance.
			var count = new DbDrawerCount { SoldCreditCardsAmount = 50m, WithdrawalsCreditCards = 20m, CountedCreditCardsAmount = 30m };
			count.SoldCreditCards[1] = count.SoldVouchers[1] = 50m;
			count.WithdrawalCreditCards[1] = count.WithdrawalVouchers[1] = 20m;
			count.CountedCreditCards[1] = count.CountedVouchers[1] = 30m;
			new DrawerContentsParameters { DrawerCount = count }.ComputeDrawerCountDifferences();
			Assert.Equal(0m, count.DifferenceCreditCardsAmount);
			Assert.Equal(0m, count.DifferenceCreditCards[1]);
			Assert.Equal(0m, count.DifferenceVouchers[1]);
		}

		[Fact]
		public void HiddenChequesCountedAutomaticallyTwiceAreCountedOnce()
		{
			// Cheques sold for 30.00 and hidden from the count, counted automatically twice: 30.00 in one item.
			var drawer = new DrawerContentsParameters { DrawerChequesShow = false, DrawerCount = new DbDrawerCount { SoldChequesAmount = 30m } };
			var cheques = new[] { new DbPayment { ID = 4 } };
			drawer.AutomaticallyCount(new DbCreditCard[0], false, cheques, true);
			drawer.AutomaticallyCount(new DbCreditCard[0], false, cheques, true);
			Assert.Equal(30m, drawer.DrawerCount.NewCashAmount);
			Assert.Single(drawer.DrawerCountItems);
		}

		[Fact]
		public void LoginRefusedWithWrongCode()
		{
			BL.OperatorLogout();
			_till.UI.KeypadAnswers.Enqueue("1");
			_till.UI.KeypadAnswers.Enqueue("9999");
			BL.OperatorLogin();
			Assert.Null(BL.CurrentOperator);
			Assert.Contains("Invalid usercode or password", _till.UI.Messages);
		}

		[Fact]
		public void TareTypedOnTheKeypadKeepsItsDecimals()
		{
			_till.UI.KeypadAnswers.Enqueue("0.5");
			Key(KeyData.KeyManualTare);
			Assert.Equal(0.5m, BL.CurrentTransaction.TareBuffer);
			BL.CurrentTransaction.TareBuffer = decimal.MaxValue;
		}

		[Fact]
		public void PasswordChangedWithoutAPasswordPolicy()
		{
			// Operator 1's profile has no password policy: the old password, the new one and the new one
			// again (1234 still, which the other cases log in with).
			foreach (string answer in new[] { "1234", "1234", "1234" })
				_till.UI.KeypadAnswers.Enqueue(answer);
			BL.ProcessKey(new KeyData(KeyData.KeyFunction, KeyData.FuncChangePassword));
			Assert.Contains("The password was succesfully changed.", _till.UI.Messages);
		}

		/// <summary>
		/// The paused till's own operator, no longer active, shows its card, key or barcode on the
		/// pause form: refused, the form comes back until an active operator unlocks the till.
		/// </summary>
		[Fact]
		public void InactiveOperatorCannotUnlockThePausedTill()
		{
			PauseFormCallback form = BL.PauseForm;
			QUAVORIX.FrontEnd.BusinessLogic.Plugins.PluginManager.DecodeBadge decode = info => true;
			BL.PM.OnCustomDecodeBadge += decode;
			BL.DB.ExecuteNonQuery("UPDATE operators SET card_num = 'PAUSE1', enabled = 0 WHERE id = " + BL.CurrentOperator.ID);
			try
			{
				foreach (object shown in new object[] { new CardInfo(0, false) { CardNum = "PAUSE1" }, new WaiterKeyInfo("PAUSE1"), new BarcodeInfo("PAUSE1") })
				{
					// After the refusal the form returns the operator, as an automatic logout does.
					var results = new Queue<object>(new[] { shown, BL.CurrentOperator });
					BL.PauseForm = (code, description) => results.Count > 0 ? results.Dequeue() : BL.CurrentOperator;
					BL.OperatorPause();
					Assert.Empty(results);
				}
			}
			finally
			{
				BL.DB.ExecuteNonQuery("UPDATE operators SET card_num = NULL, enabled = 1 WHERE id = " + BL.CurrentOperator.ID);
				BL.PM.OnCustomDecodeBadge -= decode;
				BL.PauseForm = form;
			}
		}

		/// <summary>
		/// A supervisor shows its barcode on the pause form of a till that holds no transaction: the
		/// till is unpaused and the paused operator logged out.
		/// </summary>
		[Fact]
		public void SupervisorUnlockingAPausedTillWithoutATransactionLogsTheOperatorOut()
		{
			PauseFormCallback form = BL.PauseForm;
			BL.DB.ExecuteNonQuery("INSERT INTO operators (id, code, description, card_num, permission_profile_id, enabled, language, visibility_criteria_id) VALUES (902, 902, 'Supervisor', 'SUPER902', 1, 1, 0, 1)");
			BL.CurrentTransaction = null;
			BL.PauseForm = (code, description) => new BarcodeInfo("SUPER902");
			try
			{
				BL.OperatorPause();
				Assert.Null(BL.CurrentOperator);
			}
			finally
			{
				BL.PauseForm = form;
				BL.DB.ExecuteNonQuery("DELETE FROM operators WHERE id = 902");
				if (BL.CurrentOperator != null)
					BL.OperatorLogout();
			}
		}

		[Fact]
		public void KeyRemovedAtThePasswordPromptLogsNobodyIn()
		{
			BL.OperatorLogout();
			var mode = BL.DB.Till.LoginMode;
			var alpha = BL.AlphaKeypadCallback;
			var numeric = BL.NumericKeypadCallback;
			// The waiter key lock reports a removed key (empty number) instead of a password.
			KeypadCallback keyRemoved = (KeypadParameters p, out KeypadResult r) => { r = new KeypadResult { ObjectValue = new WaiterKeyInfo("") }; return true; };
			BL.DB.Till.LoginMode = DbTill.LoginModes.FastLoginAndPassword;
			BL.AlphaKeypadCallback = BL.NumericKeypadCallback = keyRemoved;
			try { BL.OperatorLogin(BL.DB.GetOperatorByCode("1").ID); }
			finally
			{
				BL.DB.Till.LoginMode = mode;
				BL.AlphaKeypadCallback = alpha;
				BL.NumericKeypadCallback = numeric;
			}
			Assert.Null(BL.CurrentOperator);
		}

		[Fact]
		public void PersistentNegativeKeyPressedTwiceSwitchesTheModeOff()
		{
			try
			{
				Key(KeyData.KeyNegativeArticle, 1);
				Assert.True(BL.CurrentTransaction.PersistentNegativeQuantity);
				Key(KeyData.KeyNegativeArticle, 1);
				Assert.False(BL.CurrentTransaction.PersistentNegativeQuantity);
				Assert.False(BL.CurrentTransaction.NegativeQuantity);
			}
			finally { BL.CurrentTransaction.PersistentNegativeQuantity = BL.CurrentTransaction.NegativeQuantity = false; }
		}

		[Fact]
		public void TablesOverviewKeyAsksForTheOverview()
		{
			// The logo form's Tables overview button: no operator, no transaction.
			BL.OperatorLogout();
			var asked = new List<(bool hideOperativeButtons, bool overviewOnly)>();
			SelectTableFromScreenCallback tables = (hide, overview) => asked.Add((hide, overview));
			BL.SelectTableFromScreen += tables;
			try { Key(KeyData.KeyTablesOverview); }
			finally { BL.SelectTableFromScreen -= tables; }
			Assert.Equal(new[] { (true, true) }, asked);
		}

		[Fact]
		public void TablesKeySuspendsTheTableSale()
		{
			// Till 1 serves the seed's hall 1 and its table 1 (the snapshot holds only the halls a till serves); the till reloads its configuration.
			BL.DB.ExecuteNonQuery(CoordinatorTests.Hall);
			BL.DB.LoadConfiguration(ref BL.CurrentTransaction);
			var asked = new List<(bool hideOperativeButtons, bool overviewOnly)>();
			SelectTableFromScreenCallback tables = (hide, overview) => asked.Add((hide, overview));
			bool showTables = BL.DB.Till.ShowTablesForm;
			// A slave node keeps its tables in its own files (a server node asks the other tills of its network).
			BL.NodeType = BL.MSP.NodeType = QUAVORIX.Messaging.MSPNodeType.Slave;
			try
			{
				Assert.True(BL.ProcessTable(BL.DB.GetTableByID(1), 1));
				Key(KeyData.KeyArticle, 1, "1");
				// With the tables screen shown after each transaction, the till goes back to the tables.
				BL.SelectTableFromScreen += tables;
				BL.DB.Till.ShowTablesForm = true;
				Key(KeyData.KeyTables);
				Assert.Null(BL.CurrentTransaction.Table);
				Assert.Empty(Articles);
				Assert.True(BL.DBM.Suspensions.GetSuspendedTables(true, out DbSuspendedTable[] suspended));
				Assert.Equal(1.50m, suspended.Single(t => t.TableID == 1 && t.BillNum == 1).Subtotal);
				Assert.Equal(new[] { (false, false) }, asked);
			}
			finally
			{
				BL.DB.Till.ShowTablesForm = showTables;
				BL.SelectTableFromScreen -= tables;
				BL.NodeType = BL.MSP.NodeType = QUAVORIX.Messaging.MSPNodeType.Server;
				// The reload without the hall also drops the table's suspended bill.
				BL.DB.ExecuteNonQuery(CoordinatorTests.NoHall);
				BL.DB.LoadConfiguration(ref BL.CurrentTransaction);
			}
		}

		[Fact]
		public void ArticleFoundByIDWithPartialLocalArticles()
		{
			// A shop that keeps part of its articles in the local database, on an online till not flagged for local articles.
			int days = BL.DB.Shop.PartialLocalDBArticleDays;
			BL.DB.Shop.PartialLocalDBArticleDays = 7;
			try { Assert.Equal("Water", BL.DB.GetArticleByID(1)?.Description); }
			finally { BL.DB.Shop.PartialLocalDBArticleDays = days; }
		}

		[Fact]
		public void CurrencySymbolLeadsTheAmount()
		{
			// The seed's system parameters show the symbol leading (the default), as the till formats its amounts.
			Assert.Equal("€ 1.50", 1.5m.ToString("C", QUAVORIX.Translation.Trl.LocalFormat));
		}

		[Fact]
		public void KeyOfTheTemplateAndOfItsPopupDefined()
		{
			// Till 1's template 1 holds a tables overview key and a key opening popup layer 900, whose table key (75) selects table area 2.
			BL.DB.ExecuteNonQuery("INSERT INTO tilltpl_enhanced_keys (id, till_template_id, layer_num, function_num, data_id) VALUES (901, 1, 1, 79, NULL), (902, 1, 1, 30, 900)");
			BL.DB.ExecuteNonQuery("INSERT INTO enhanced_popup_keys (id, popup_layer_id, function_num, data_id) VALUES (903, 900, 75, 2)");
			int primary = 0;
			Assert.True(BL.DB.IsKeyDefined(KeyData.KeyTablesOverview, ref primary, out int secondary));
			primary = 0;
			Assert.True(BL.DB.IsKeyDefined(KeyData.KeyTables, ref primary, out secondary));
			Assert.Equal(2, primary);
			BL.DB.ExecuteNonQuery("DELETE FROM tilltpl_enhanced_keys WHERE id IN (901, 902)");
			BL.DB.ExecuteNonQuery("DELETE FROM enhanced_popup_keys WHERE id = 903");
		}

		[Fact]
		public void WeighedArticleAddedWithoutTheOperatorReturns()
		{
			// Water in kilograms, added without the operator (as an automatic line is) and without a scale: no weight
			// can be asked, so the add ends without a line instead of asking again and again.
			BL.DB.ExecuteNonQuery("INSERT INTO measure_units (id, code, description, input_description, input_factor, is_valid, max_value, " +
				"measure_unit_type, num_decimals, short_description, use_decimal_separator) VALUES (902, 'kg', 'Kilogram', 'kg', 1, 1, 999, 2, 3, 'kg', 1)");
			DbArticle water = BL.DB.GetArticleByID(1);
			int pieces = water.MeasureUnitID;
			water.MeasureUnitID = 902;
			try
			{
				var added = System.Threading.Tasks.Task.Run(() => BL.CurrentTransaction.AddArticle(BL, null, water, null, null, TransItem.EnterMode.Automatic, false));
				Assert.True(added.Wait(TimeSpan.FromSeconds(30)), "the add returns");
				Assert.Empty(Articles);
			}
			finally
			{
				water.MeasureUnitID = pieces;
				BL.DB.ExecuteNonQuery("DELETE FROM measure_units WHERE id = 902");
			}
		}

		[Fact]
		public void PopupItemsTakeTheNestedPopupsItemsAfterAnUnflattenedRead()
		{
			// Popup 910 opens popup 911 (function 30), which sells the coffee (function 2); read unflattened first, then flattened.
			BL.DB.ExecuteNonQuery("INSERT INTO popup_layers (id, code, description, auto_closing) VALUES (910, 910, 'Outer', 1), (911, 911, 'Inner', 1)");
			BL.DB.ExecuteNonQuery("INSERT INTO enhanced_popup_keys (id, popup_layer_id, function_num, data_id) VALUES (910, 910, 30, 911), (911, 911, 2, 2)");
			try
			{
				PopupItemsRetriever retriever = PopupItemsRetriever.GetInstance(BL, 910);
				Assert.Equal(new[] { 911 }, retriever.GetItems(new[] { 30 }, false)[30]);
				Assert.Equal(new[] { 2 }, retriever.GetItems(new[] { 2 })[2]);
			}
			finally
			{
				BL.DB.ExecuteNonQuery("DELETE FROM enhanced_popup_keys WHERE id IN (910, 911)");
				BL.DB.ExecuteNonQuery("DELETE FROM popup_layers WHERE id IN (910, 911)");
			}
		}

		[Fact]
		public void CollectivitePassagesReloadedLeaveOutMonthlySupplements()
		{
			// Card 10522 took a supplement on monthly subsidy 922 this month: the central reload counts no passage for it.
			Central("INSERT INTO subsidies (id, code, description, is_valid, subsidy_type, validity_period, payment_id) VALUES (922, 922, 'Monthly', 1, 5, 2, 2)");
			Central("INSERT INTO transactions (id, till_id, shop_id, trans_num, trans_date, bookkeeping_date, card_num) VALUES (922, {0}, {1}, 922, {2}, {2}, '10522')", BL.DB.Till.ID, BL.DB.Shop.ID, BL.BookkeepingDate);
			Central("INSERT INTO trans_subsidies (transaction_id, subsidy_id, num_subsidies, is_supplement, is_following_passage, subsidy_amount) VALUES (922, 922, 1, 1, 0, 5)");
			Central("INSERT INTO trans_payments (transaction_id, payment_id, amount, is_equalization) VALUES (922, 2, 5, 0)");
			try
			{
				var plugin = new Plugin.CollectiviteFrance.Frontend.CollectivitePlugin();
				Field(plugin, "BL").SetValue(plugin, BL);
				plugin.GetType().GetMethod("ReloadTillSubsidyValuesAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, new object[] { null });
				object usage = ((System.Collections.IDictionary)Field(plugin, "tillCardsUsageData").GetValue(plugin))["10522"];
				object subsidy = ((System.Collections.IList)Field(usage, "Subsidies").GetValue(usage))[0];
				Assert.Equal(0, Field(subsidy, "NumPassages").GetValue(subsidy));
			}
			finally
			{
				Central("DELETE FROM trans_payments WHERE transaction_id = 922; DELETE FROM trans_subsidies WHERE transaction_id = 922; DELETE FROM transactions WHERE id = 922; DELETE FROM subsidies WHERE id = 922");
			}
		}

		[Fact]
		public void CollectiviteTotalWaitsForTheWorkerFillingTheShares()
		{
			// A worker recalculating fixed articles holds the lock while it fills the shares; the till's total meanwhile clears them only after it.
			Key(KeyData.KeyArticle, 1, "1");
			var plugin = new Plugin.CollectiviteFrance.Frontend.CollectivitePlugin();
			Field(plugin, "BL").SetValue(plugin, BL);
			Type mgrType = plugin.GetType().GetNestedType("FixedArticleSharesMgr", BindingFlags.NonPublic);
			object mgr = Activator.CreateInstance(mgrType, BL);
			Field(plugin, "faqmgr").SetValue(plugin, mgr);
			var shares = (System.Collections.IDictionary)Field(mgr, "ItemsWithShares").GetValue(mgr);
			MethodInfo total = plugin.GetType().GetMethod("OnBeforeCalculateTransTotal", BindingFlags.Instance | BindingFlags.NonPublic);
			System.Threading.Tasks.Task calculation;
			lock (Field(plugin, "RecalculateFixedArticlesLock").GetValue(plugin))
			{
				mgrType.GetMethod("DistributeArticleShares").Invoke(mgr, new object[] { 5, 1m, Articles.ToList() });
				calculation = System.Threading.Tasks.Task.Run(() => total.Invoke(plugin, new object[] { BL.CurrentTransaction, 0m, false }));
				Thread.Sleep(500);
				Assert.Equal(1, shares.Count);
			}
			Assert.True(calculation.Wait(TimeSpan.FromSeconds(10)));
			Assert.Equal(0, shares.Count);
		}

		[Fact]
		public void ShiftsFromATillStillFlaggedForDeletionAreNotStored()
		{
			// Handheld 1 (till 2) sends its shifts while this till still has it flagged for the deletion of its shifts.
			object ms = Field(BL.MSP, "MS").GetValue(BL.MSP);
			var queues = (Dictionary<string, QUAVORIX.Messaging.MessageQueueManager>)Field(ms, "queues").GetValue(ms);
			lock (queues)
				queues["127.0.0.92"] = new QUAVORIX.Messaging.MessageQueueManager("127.0.0.92", QUAVORIX.Messaging.MSPNodeType.Slave, 2, "2", "Handheld 1", BL.DB.Shop.ID, BL.DB.Shop.Code, "", false, new int[0], new int[0]);
			BL.DB.DeleteLocalShiftsTillIds.Add(2);
			var opening = new DateTime(2024, 3, 9, 9, 2, 0);
			try
			{
				string shifts = new global::QUAVORIX.Serialization.Serializator().SerializeToString(new List<DbShift> { new DbShift { TillID = 2, ShopID = BL.DB.Shop.ID, OpeningDate = opening } });
				BL.MSP.GetType().GetMethod("ProcessAllShiftsData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(BL.MSP, new object[] { "<all-shifts-data />", shifts, "127.0.0.92" });
				Thread.Sleep(3000);
				Assert.DoesNotContain(BL.DB.LoadShiftFile(false).Shifts, s => s.TillID == 2 && s.OpeningDate == opening);
			}
			finally
			{
				lock (queues)
					queues.Remove("127.0.0.92");
				BL.DB.DeleteLocalShiftsTillIds.Remove(2);
				BL.DB.RemoveTillShiftsFromFile(2);
			}
		}

		[Fact]
		public void TableIconWithItsBitmapWrittenToTheLocalDatabase()
		{
			// A table icon with its picture, written as the local database's data manager and its table copy write it.
			byte[] bitmap = { 0x42, 0x4D, 0, 255 };
			try
			{
				QUAVORIX.DbHelper.DataMgr.InsertRecord(BL.DB.LocalDBAccess, new DbTableIcon { ID = 930, Code = 930, Description = "Round", IconType = DbTableIcon.IconTypes.SimpleTable, BitmapFile = bitmap }, false);
				Assert.Equal(bitmap, (byte[])BL.DB.ExecuteScalar("SELECT bitmap_file FROM table_icons WHERE id = 930"));
			}
			finally { BL.DB.ExecuteNonQuery("DELETE FROM table_icons WHERE id = 930"); }
		}

		private static FieldInfo Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}
}
