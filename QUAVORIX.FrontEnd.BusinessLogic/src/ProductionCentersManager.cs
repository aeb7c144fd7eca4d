/*
 * Takes a transaction and routes each printable article to the production centers it belongs to,
 * after redirecting each center by the table's hall, and also to the centers those are set to
 * notify. The results are collected in one ProductionCenterLists per center. Each list turns its
 * articles into job transactions grouped by the center's print behavior, adding course indicator
 * or course caller items. The manager renders these jobs through an XSLT template and sends them
 * to the main printer, the backup printer, a spooled job or the system printer. Printed statuses
 * and order numbers are written back to analyzedTransaction, while all grouping works on copies.
 * The courseIndicators, courseCalls and emptyTransaction objects are shared by reference with
 * every list. The expected sequence is the constructor, then optionally AllocateCounters, then
 * Print; dispatching twice does not duplicate list entries, because AddArticle ignores an article
 * that is already present.
 */
#define TRACE

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using QUAVORIX.Core.CommonLogic;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.LocalDatabase;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Newtonsoft.Json;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using System.Xml.Serialization;
using QUAVORIX.Utilities.Win;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	// altrimenti il sistema da un warning in debug
	#pragma warning disable 618

	public class ProductionCentersManager
	{
		/// <summary>
		/// Per-center buckets: articles the center owns versus articles it only receives as
		/// notifications, each split into entered (order printout) and called (course call
		/// printout).
		/// </summary>
		public class ProductionCenterLists
		{
			public DbProductionCenter Data;
			/// <summary>
			/// These four lists are filled by AddArticle during dispatch, then trimmed and
			/// reordered by PrepareTransactions.
			/// </summary>
			private readonly List<TransArticle> selfArticlesEntered;
			private readonly List<TransArticle> notifiedArticlesEntered;
			private readonly List<TransArticle> selfArticlesCalled;
			private readonly List<TransArticle> notifiedArticlesCalled;
			/// <summary>
			/// Template transaction shared with the manager and with every other center; each job
			/// starts from a copy of it, never from the template itself.
			/// </summary>
			private readonly Transaction emptyTransaction;
			/// <summary>
			/// The courseCalls and courseIndicators lists belong to the manager and are shared
			/// across centers; the manager sorts them by CourseOrder, which fixes the order in
			/// which callers and indicators are added to a job.
			/// </summary>
			private readonly ArrayList courseCalls;
			private readonly ArrayList courseIndicators;
			/// <summary>
			/// Finished print jobs, appended by AddJobTransaction and read by PrintJobs in this
			/// order: entered jobs first, then called jobs.
			/// </summary>
			public List<Transaction> JobTransactions;
			private readonly ProductionCentersManager Owner;

			public List<TransArticle> SelfArticlesEntered => selfArticlesEntered;

			public List<TransArticle> NotifiedArticlesEntered => notifiedArticlesEntered;

			public List<TransArticle> SelfArticlesCalled => selfArticlesCalled;

			public List<TransArticle> NotifiedArticlesCalled => notifiedArticlesCalled;

			public ProductionCenterLists(ProductionCentersManager owner, DbProductionCenter prod, Transaction emptyTransaction, ArrayList courseIndicators, ArrayList courseCalls)
			{
				Owner = owner;
				Data = prod;
				selfArticlesEntered = new List<TransArticle>();
				notifiedArticlesEntered = new List<TransArticle>();
				selfArticlesCalled = new List<TransArticle>();
				notifiedArticlesCalled = new List<TransArticle>();
				this.emptyTransaction = emptyTransaction;
				this.courseIndicators = courseIndicators;
				this.courseCalls = courseCalls;
				JobTransactions = new List<Transaction>();
			}

			/// <summary>
			/// Picks one of the four lists from the two flags; an article already in that list is
			/// not added again, so running DispatchArticles from both AllocateCounters and Print
			/// leaves one entry.
			/// </summary>
			public void AddArticle(TransArticle article, bool isCalled, bool isNotification)
			{
				if (isNotification)
				{
					if (isCalled && !notifiedArticlesCalled.Contains(article))
						notifiedArticlesCalled.Add(article);
					else if (!isCalled && !notifiedArticlesEntered.Contains(article))
						notifiedArticlesEntered.Add(article);
				}
				else
				{
					if (isCalled && !selfArticlesCalled.Contains(article))
						selfArticlesCalled.Add(article);
					else if (!isCalled && !selfArticlesEntered.Contains(article))
						selfArticlesEntered.Add(article);
				}
			}

			/// <summary>
			/// Notification-only articles do not count here; Print processes a center only when
			/// this is true or the center has PrintOnlyNotifies set.
			/// </summary>
			public bool HasSelfArticles => selfArticlesCalled.Count > 0 || selfArticlesEntered.Count > 0;

			/// <summary>
			/// Get empty copy of the initial transaction
			/// </summary>
			/// <returns>The new initial empty transaction</returns>
			private Transaction GetEmptyTransactionCopy(BLogic bl)
			{
				// ProductionCenter is set on every copy so that PrintJobs and serialization can
				// read this center's settings from each job transaction.
				var emptyTransactionCopy = (Transaction)emptyTransaction.GetACopy(bl);
				emptyTransactionCopy.ProductionCenter = Data;
				return emptyTransactionCopy;
			}

			/// <summary>
			/// Add course indicator/calling only if there are articles to show
			/// </summary>
			/// <returns>A new transaction on with add indicator/calling and empty articles</returns>
			private Transaction AddJobTransaction(BLogic bl, Transaction transaction, bool isOrder, bool deleteArticles)
			{
				// An empty transaction is not stored as a job, but a fresh empty copy is still
				// returned, so callers can always continue with the result.
				var articles = transaction.GetItems(TransItem.ItemTypes.TransArticle, true, true);
				if (articles.Count > 0)
				{
					if (isOrder)
					{
						// For entered printouts, each course indicator whose course has at least
						// one article in the job is added once, in indicator sort order; articles
						// without a course compare as ID 0.
						foreach (TransCourseIndicator courseIndicator in courseIndicators)
						{
							foreach (TransArticle article in articles)
							{
								if ((article.Course?.ID ?? 0) == courseIndicator.Data.ID)
								{
									var indicatorCopy = (TransCourseIndicator)courseIndicator.GetACopy(bl);
									transaction.AddItem(bl, indicatorCopy);
									// Stop at the first matching article, so a course with several
									// articles still gets a single indicator.
									break;
								}
							}
						}
					}
					else
					{
						foreach (TransCourseCaller courseCaller in courseCalls)
						{
							foreach (TransArticle article in articles)
							{
								if ((article.Course?.ID ?? 0) == courseCaller.Data.ID)
								{
									// When articles are being stripped (Direct mode), the "No
									// course" caller with ID 0 is never added; for example, a job
									// holding only course-less articles ends up with no caller and
									// no articles.
									if (deleteArticles && courseCaller.Data.ID == 0)
										continue;

									var callerCopy = (TransCourseCaller)courseCaller.GetACopy(bl);
									transaction.AddItem(bl, callerCopy);
									break;
								}
							}
						}
					}

					// Printer layout supports subsidy, but printers don't
					if (deleteArticles)
					{
						// The job keeps only its course callers: every article is deleted before
						// the job is stored, so a Direct printout announces the call without
						// listing the dishes.
						foreach (TransArticle article in articles)
						{
							transaction.DeleteItem(bl, article, true);
						}
					}
					else
					{
						// Replace the subsidy item with a copy of its meal article, taken from the
						// first article entered as subsidy that matches the subsidy's
						// MealArticleID and has production centers.
						TransSubsidy subsidy = (TransSubsidy)transaction.GetFirstItemOf(typeof(TransSubsidy));
						TransArticle subsidyArt = null;
						if (subsidy != null)
						{
							foreach (TransArticle art in transaction.GetTransactionItems<TransArticle>(true))
							{
								if (art.Entered == TransItem.EnterMode.Subsidy &&
									 art.Data.ID == subsidy.GetData(bl).MealArticleID &&
									 art.Data.ProductionCenters.Count > 0)
								{
									subsidyArt = (TransArticle)art.GetACopy(bl);
									break;
								}
							}
							transaction.DeleteItem(bl, subsidy, true);
						}
						if (subsidyArt != null)
							transaction.AddItem(bl, subsidyArt);
					}

					// Only jobs that contained at least one article reach JobTransactions.
					this.JobTransactions.Add(transaction);
				}

				// The caller continues filling this new empty copy.
				return GetEmptyTransactionCopy(bl);
			}

			/// <summary>
			/// Before to prepare the production centers printout will be necessary to remove the duplicate articles
			/// from lists.
			/// In this case the flag to remove the duplicate has to be enabled
			/// </summary>
			private void RemoveDuplicatedArticles()
			{
				// Without the center's RemoveDoublePrintouts flag, an article can appear on both
				// the entered and the called printout.
				if (!Data.RemoveDoublePrintouts)
					return;
				// Walk backwards so that RemoveAt does not shift entries not yet visited. Any
				// entered article whose ID is also in the called list is dropped; for example,
				// entered IDs {5,7} and called {7} leave entered {5}.
				for (int i = this.selfArticlesEntered.Count - 1; i >= 0; i--)
				{
					bool justRemoved = false;
					foreach (TransArticle article in this.selfArticlesCalled)
					{
						if (this.selfArticlesEntered[i].ID == article.ID)
						{
							justRemoved = true;
							break;
						}
					}
					if (justRemoved)
						this.selfArticlesEntered.RemoveAt(i);
				}
				for (int i = this.notifiedArticlesEntered.Count - 1; i >= 0; i--)
				{
					bool justRemoved = false;
					foreach (TransArticle article in this.notifiedArticlesCalled)
					{
						if (this.notifiedArticlesEntered[i].ID == article.ID)
						{
							justRemoved = true;
							break;
						}
					}
					if (justRemoved)
						this.notifiedArticlesEntered.RemoveAt(i);
				}
			}
			
			/// <summary>
			/// This function will be used to join the article between them, when this flag is been activated in PC configuration
			/// </summary>
			/// <param name="list"> - List of article used to create new transaction with all items joint</param>
			private void JoinProductionCenterArticleList(BLogic bl, List<TransArticle> list)
			{
				// A scratch transaction is used only to run JoinTransactionItems over the list's
				// articles.
				Transaction emptyTransactionJoin = new Transaction(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, bl); ;

				if (list.Count > 0)
				{
					foreach (TransArticle item in list)
					{
						emptyTransactionJoin.AddItemNoCheck(bl, item);
					}
					// The list is refilled in place with the joined result, so the caller's own
					// list reference now holds the joined articles.
					emptyTransactionJoin = bl.JoinTransactionItems(emptyTransactionJoin, false, true);
					list.Clear();
					foreach (TransArticle item in emptyTransactionJoin.GetTransactionItems<TransArticle>(true))
					{
						list.Add(item);
					}
				}
			}

			/// <summary>
			/// Prepare the product centers printout grouping the articles either entered than called
			/// </summary>
			public void PrepareTransactions(BLogic bl)
			{
				// Duplicates are removed first so that the entered pass never sees articles that
				// the called pass will print. Entered articles use ArticleCreationBehavior with
				// course indicators; called articles use CourseCallBehavior with course callers.
				RemoveDuplicatedArticles();
				PrepareTransactions(bl, this.selfArticlesEntered, this.notifiedArticlesEntered, true, Data.ArticleCreationBehavior);
				PrepareTransactions(bl, this.selfArticlesCalled, this.notifiedArticlesCalled, false, Data.CourseCallBehavior);
			}

			/// <summary>
			/// When an article that belong to a menu is added to transaction user can configure to be printed 
			/// entire menu with only one attribute applied to the transaction or single transaction item
			/// </summary>
			/// <param name="transaction"></param>
			/// <param name="article"></param>
			private void AddArticleInTransaction(BLogic bl, Transaction transaction, TransArticle article)
			{
				if (article.BelongsToMenu)
				{
					TransArticle transArticle;
					// With AllPrintjobs joining, a menu article is copied on its own without its
					// menu. The delete operator ID is read from the original and set on the copy.
					if (Data.PrintJoined == ProductionCenterPrintJoinTypes.AllPrintjobs)
					{
						int opID = article.DeleteOperatorID;
						transArticle = (TransArticle)article.GetACopy(bl);
						transArticle.Owner = transaction;
						transArticle.SetDeleteOperatorID(bl, opID);
						transaction.AddItem(bl, transArticle);
					}
					else
					{

						// Otherwise the menu structure is rebuilt inside the job: a menu already
						// added to this job, looked up by the original menu's ID, is reused, so
						// several articles from one menu share one menu and menu item.
						TransMenu menuCopy = (TransMenu)transaction.GetItem(article.OwnerMenu.ID);
						if (menuCopy == null)
						{
							// There is no get a copy for menu atm
							menuCopy = (TransMenu)article.OwnerMenu.GetACopy(bl, false, false);
							// The menu copy takes its total price from the article that first
							// creates it in this job.
							menuCopy.SetTotalPrice(article.GetTotalPrice(bl));
							transaction.AddItem(bl, menuCopy);
						}

						TransMenuItem menuItemCopy = (TransMenuItem)transaction.GetItem(article.Owner.ID);
						if (menuItemCopy == null)
						{
							// There is no get a copy for menu atm
							menuItemCopy = (TransMenuItem)article.Owner.GetACopy(bl, false, false);
							// The menuCopy variable is non-null at this point, because it was
							// either found in the job or just created and added.
							menuCopy.AddItem(bl, menuItemCopy);
						}

						transArticle = (TransArticle)article.GetACopy(bl);
						menuItemCopy.AddItem(bl, transArticle);
					}
					// In both menu branches, the copy carries the original article's total price.
					transArticle.SetTotalPrice(article.GetTotalPrice(bl));
				}
				else
				{
					transaction.AddItem(bl, article.GetACopy(bl));
				}
			}

			private void PrepareTransactions(BLogic bl, List<TransArticle> selfList, List<TransArticle> notifyList, bool isOrder, ProductionCenterPrintout printBehavior)
			{
				// Store each article's position before sorting, because the sort by course
				// reorders the list.
				for (int i = 0; i <= selfList.Count - 1; i++)
				{
					selfList[i].OriginalIndex = i;
				}

				selfList.Sort(new TransArticle.CourseComparer());
				notifyList.Sort(new TransArticle.CourseComparer());

				// Holds the course ID of the current caller group. It starts at -1, the same value
				// used for articles without a course, so a leading course-less article does not
				// open an extra group.
				int fakeCourseId = -1;
				Transaction emptyTransactionCopy = GetEmptyTransactionCopy(bl);
				// Joining happens only for Printjob behavior, and it runs before the per-article
				// loop so that joined articles become one job instead of one job per unit.
				if (printBehavior == ProductionCenterPrintout.Printjob &&
					Data.PrintJoined != ProductionCenterPrintJoinTypes.Off)
				{
					JoinProductionCenterArticleList(bl, selfList);
					JoinProductionCenterArticleList(bl, notifyList);
				}

				foreach (TransArticle article in selfList)
				{
					switch (printBehavior)
					{
						// Each article gets its own job or jobs; the returned transaction is the
						// empty copy to fill next.
						case ProductionCenterPrintout.Printjob:
							emptyTransactionCopy = CreateMultipleTransactions(bl, emptyTransactionCopy, article, isOrder, false);
							break;

						// A change of course closes the current job and opens a new one. For
						// example, sorted courses [none, 2, 2, 3] give jobs {none}, {2, 2}, {3}.
						case ProductionCenterPrintout.CallerGroup:
							int newID = article.Course?.ID ?? -1;
							if (newID != fakeCourseId)
							{
								emptyTransactionCopy = this.AddJobTransaction(bl, emptyTransactionCopy, isOrder, false);
								fakeCourseId = newID;
							}
							// Notification articles with the current course are copied, flagged as
							// notifications and added to this group's job, and their originals are
							// collected for removal so the notification pass below does not print
							// them again.
							ArrayList toBeDeleted = new ArrayList();
							foreach (TransArticle notifArticle in notifyList)
							{
								if ((notifArticle.Course?.ID ?? -1) == fakeCourseId)
								{
									TransArticle newArt = (TransArticle)notifArticle.GetACopy(bl);
									newArt.IsNotification = true;
									AddArticleInTransaction(bl, emptyTransactionCopy, newArt);
									toBeDeleted.Add(notifArticle);
								}
							}

							for (int i = 0; i <= notifyList.Count - 1; i++)
							{
								foreach (TransArticle toDel in toBeDeleted)
								{
									TransArticle oldArticle = notifyList[i];
									if (oldArticle.ID == toDel.ID)
									{
										notifyList.Remove(oldArticle);
									}
								}
							}

							// The self article is added after the notifications of its course.
							AddArticleInTransaction(bl, emptyTransactionCopy, article);
							break;

						// Normal and Direct behavior put every article into one transaction, which
						// is stored by the final AddJobTransaction call.
						case ProductionCenterPrintout.Normal:
						case ProductionCenterPrintout.Direct:
							this.AddArticleInTransaction(bl, emptyTransactionCopy, article);
							break;
					}
				}

				// Closes the last self-article group, so leftover notifications never share a job
				// with self articles.
				if (printBehavior == ProductionCenterPrintout.CallerGroup)
				{
					emptyTransactionCopy = this.AddJobTransaction(bl, emptyTransactionCopy, isOrder, false);
				}

				// Reset so that grouping of the remaining notifications starts fresh.
				fakeCourseId = -1;
				foreach (TransArticle notifyItem in notifyList)
				{
					// The copy is flagged as a notification; PrintJobs skips jobs made only of
					// notifications unless the center prints only notifications or uses Direct
					// call behavior.
					TransArticle newArt = (TransArticle)notifyItem.GetACopy(bl);
					newArt.IsNotification = true;
					switch (printBehavior)
					{
						case ProductionCenterPrintout.Printjob:
							emptyTransactionCopy = CreateMultipleTransactions(bl, emptyTransactionCopy, newArt, isOrder, false);
							break;

						case ProductionCenterPrintout.CallerGroup:
							int newID = notifyItem.Course?.ID ?? -1;
							if (newID != fakeCourseId)
							{
								emptyTransactionCopy = this.AddJobTransaction(bl, emptyTransactionCopy, isOrder, false);
								fakeCourseId = newID;
							}
							AddArticleInTransaction(bl, emptyTransactionCopy, newArt);
							break;

						case ProductionCenterPrintout.Normal:
						case ProductionCenterPrintout.Direct:
							this.AddArticleInTransaction(bl, emptyTransactionCopy, newArt);
							break;
					}
				}

				// Final flush of whatever is still pending. With Direct behavior the articles are
				// stripped, leaving only callers. After Printjob behavior the pending transaction
				// is already empty, so nothing is stored.
				this.AddJobTransaction(bl, emptyTransactionCopy, isOrder, printBehavior == ProductionCenterPrintout.Direct);
			}

			/// <summary>
			/// If Production center print behavior for the article is "Printjob" and article is not joiend to any other
			/// the articles that has quantity that is valid to be added is added each one at its own printout
			/// </summary>
			/// <param name="bl"></param>
			/// <param name="transaction"></param>
			/// <param name="article"></param>
			/// <param name="isOrder"></param>
			/// <param name="deleteArticles"></param>
			/// <returns></returns>
			private Transaction CreateMultipleTransactions(BLogic bl, Transaction transaction, TransArticle article, bool isOrder, bool deleteArticles)
			{
				// Let's work with copies
				if (!article.GetIsCountedArticle(bl))
				{
					// Articles that are not counted always make a single job, whatever their
					// quantity.
					AddArticleInTransaction(bl, transaction, article);
					transaction = AddJobTransaction(bl, transaction, isOrder, deleteArticles);
				}
				else if (Data.PrintJoined != ProductionCenterPrintJoinTypes.Off)
				{
					AddArticleInTransaction(bl, transaction, article);
					transaction = AddJobTransaction(bl, transaction, isOrder, deleteArticles);
				}
				else
				{
					// Otherwise there is one job per unit, each with quantity ±1. For example,
					// quantity 3 gives three jobs of 1, quantity -2 gives two jobs of -1, 2.5
					// gives three jobs (j = 0, 1, 2), and quantity 0 gives no job at all.
					decimal totalQuantity = article.GetQuantity(bl);
					for (var j = 0; j < Math.Abs(totalQuantity); j++)
					{
						TransArticle transArticle = (TransArticle)article.GetACopy(bl);

						// Adjust quantity and reference quantity
						transArticle.SetQuantity(bl, Math.Sign(totalQuantity));
						// Additions inside the copy are also reset to ±1, but only when the
						// original quantity is not already ±1.
						if (Math.Abs(article.GetQuantity(bl)) != 1)
						{
							foreach (TransArticle transItem in transArticle.GetItems(TransItem.ItemTypes.TransArticle, true))
							{
								if (transItem.Data.IsAddition)
								{
									transItem.SetQuantity(bl, Math.Sign(totalQuantity));
								}
							}
						}

						AddArticleInTransaction(bl, transaction, transArticle);
						transaction = AddJobTransaction(bl, transaction, isOrder, deleteArticles);
					}
				}

				return transaction;
			}
		};

		/// <summary>
		/// The BL field is the business-logic object passed in, used for the database, counters,
		/// the hook calls and printing.
		/// </summary>
		private readonly BLogic BL;
		/// <summary>
		/// Printable articles taken from the working copy of the transaction; these are what
		/// DispatchArticles routes.
		/// </summary>
		private readonly List<TransArticle> articles;
		private readonly ArrayList courseIndicators;
		private readonly ArrayList courseCalls;
		private readonly List<ProductionCenterLists> printLists;
		/// <summary>
		/// The transaction whose articles, order lists and callers receive statuses and order
		/// numbers; every other step works on copies of it.
		/// </summary>
		private readonly Transaction analyzedTransaction;
		private readonly Transaction emptyTransaction;
		public List<ProductionCenterLists> PrintLists
		{
			get
			{
				return this.printLists;
			}
		}
		/// <summary>
		/// Custom field set on an MSM original transaction the first time a manager is built for
		/// it; later managers see it and Print does nothing.
		/// </summary>
		private const string ms_orig_trn_tag_name = "ms_orig_trn_sent_to_prodcenters";
		private bool _msOriginalTransactionAlreadyPrinted = false;

		//Jira1929
		private void SetPrintedStatus(TransArticle articleCopy, TransArticle.PrintedStatuses newStatus)
		{
			var originalArticle = analyzedTransaction.GetItem(articleCopy.ID) as TransArticle;

			if (originalArticle != null)
			{
				originalArticle.SetPrintedStatus(BL, newStatus);
			}

			articleCopy.SetPrintedStatus(BL, newStatus);
		}

		public ProductionCentersManager(BLogic bl, Transaction transaction)
		{
			BL = bl;

			analyzedTransaction = transaction;
			// When BL.MSM holds an original transaction and MoveTableBill is off, that original is
			// analyzed instead of the transaction passed in. The first manager tags it, and any
			// later manager marks itself as already printed.
			if (BL.MSM != null && BL.MSM.OriginalTransaction != null && !BL.MSM.MoveTableBill)
			{
				analyzedTransaction = BL.MSM.OriginalTransaction;
				if (analyzedTransaction.GetCustomField(ms_orig_trn_tag_name) != null)
					_msOriginalTransactionAlreadyPrinted = true;
				else
					analyzedTransaction.SetCustomField(ms_orig_trn_tag_name, true);
			}

			// From here on, the transaction variable is a copy, so the hooks and the item removals
			// below do not alter analyzedTransaction.
			transaction = (Transaction)analyzedTransaction.GetACopy(bl, true);

			BL.PM.BeforeProductionCenterManage(transaction);

			articles = new List<TransArticle>();
			foreach (TransItem item in transaction.GetItems(TransItem.ItemTypes.TransArticle, true, true))
			{
				articles.Add((TransArticle)item);
			}
			// Articles returned by GetNotPrintableArticles are dropped before dispatch.
			foreach (TransArticle article in articles.GetNotPrintableArticles())
			{
				articles.Remove(article);
			}

			// Detaches an article from its owner inside the given transaction, found by ID; null
			// arguments, a missing item or an item without an owner are ignored.
			void RemoveFromTransaction(Transaction ownerTransaction, TransArticle article)
			{
				if (ownerTransaction != null && article != null && ownerTransaction.GetItem(article.ID) is TransArticle art && art.Owner != null)
				{
					art.Owner.RemoveItem(art);
					art.Owner = null;
				}
			}
			// Sub-items of each article returned by GetArticleNotAdditionSubItems are detached
			// from their owner in the working copy.
			foreach (TransArticle article in articles)
			{
				foreach (var addition in article.GetArticleNotAdditionSubItems())
				{
					RemoveFromTransaction(transaction, addition);
				}
			}

			// Build one indicator per distinct course ID. A course-less article is keyed as ID 0
			// and gets a new "No course" course; a previous course also gets an indicator, so a
			// moved article can be shown under it.
			courseIndicators = new ArrayList();
			foreach (TransArticle article in articles)
			{
				int courseID = 0;
				if (article.Course != null)
				{
					courseID = article.Course.ID;
				}
				bool found = false;
				foreach (TransCourseIndicator existingIndicator in courseIndicators)
				{
					if (existingIndicator.Data.ID == courseID)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					DbCourse course;
					if (article.Course == null)
					{
						course = new DbCourse();
						course.CourseOrder = 0;
						course.IndicatorText = Trl.TS("No course");
					}
					else
					{
						course = (DbCourse)article.Course.GetACopy();
					}
					courseIndicators.Add(new TransCourseIndicator(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, transaction, course));
				}
				if (article.PreviousCourse != null)
				{
					courseID = article.PreviousCourse.ID;
					found = false;
					foreach (TransCourseIndicator existingIndicator in courseIndicators)
					{
						if (existingIndicator.Data.ID == courseID)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						courseIndicators.Add(new TransCourseIndicator(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, transaction, (DbCourse)article.PreviousCourse.GetACopy()));
					}
				}
			}
			// The callers already in the transaction, plus a "No course" caller with ID 0, which
			// AddJobTransaction matches to course-less articles.
			courseCalls = transaction.GetItems(TransItem.ItemTypes.TransCourseCaller, true);
			var fakeCourse = new DbCourse();
			fakeCourse.ID = 0;
			fakeCourse.CourseOrder = 0;
			fakeCourse.CallerText = Trl.TS("No course");
			courseCalls.Add(new TransCourseCaller(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, transaction, fakeCourse));

			foreach (TransArticle article in articles)
			{
				// An article modified in this session that has already left the Never status is
				// reset to NeverAnalyzed on both the copy and the original.
				if (article.ModifiedInThisSession && article.PrintedStatus != TransArticle.PrintedStatuses.Never)
				{
					SetPrintedStatus(article, TransArticle.PrintedStatuses.NeverAnalyzed);
				}
				// A course with ImmediatePrint that has no caller yet gets one in courseCalls and
				// a separate new caller in the original transaction, so its called printout can be
				// produced now.
				if (article.Course != null && article.Course.ImmediatePrint)
				{
					bool found = false;
					foreach (TransCourseCaller existingCaller in courseCalls)
					{
						if (existingCaller.Data.ID == article.Course.ID)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						courseCalls.Add(new TransCourseCaller(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, transaction, article.Course));
						this.analyzedTransaction.AddItem(bl, new TransCourseCaller(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, this.analyzedTransaction, article.Course));
					}
				}
			}

			// Sorting by CourseOrder sets the order in which indicators and callers are added to
			// every job.
			courseIndicators.Sort(new ProductionCentersManager.CourseComparer());
			courseCalls.Sort(new ProductionCentersManager.CourseComparer());

			// Template for every job: it carries over the customer, table, causal, training flag,
			// bookkeeping date and current system time, with cover charge and all promotions
			// inhibited.
			emptyTransaction = (Transaction)transaction.GetACopy(bl, false);
			emptyTransaction.SetInhibitCoverCharge(bl, true);
			emptyTransaction.InhibitAllPromotions = true;
			if (transaction.Customer != null)
				emptyTransaction.AddItem(bl, transaction.Customer.GetACopy(bl, true));
			if (transaction.Table != null)
				emptyTransaction.AddItem(bl, transaction.Table.GetACopy(bl, true));
			if (transaction.TransactionCausal != null)
				emptyTransaction.AddItem(bl, transaction.TransactionCausal.GetACopy(bl, true));
			emptyTransaction.Training = BL.Training;
			emptyTransaction.SetTransDate(BL.SystemTime);
			emptyTransaction.BookkeepingDate = transaction.BookkeepingDate;
			// The cashier is overwritten only when this is BL's current transaction and an
			// operator is logged in.
			if (BL.CurrentOperator != null && BL.IsCurrentTransaction(transaction))
				emptyTransaction.CashierID = BL.CurrentOperator.ID;

			// Enable/Disable articles
			BL.PM.PrepareTransactionOnProductionCenters(transaction, emptyTransaction);

			// Starts empty; AddToQueue creates one entry per center the first time that center
			// receives an article.
			printLists = new List<ProductionCenterLists>();
		}

		private void DispatchArticles(bool changeStatus)
		{
			// Hall 0 is used when there is no table; the hall feeds every redirect lookup below.
			var hall = analyzedTransaction.Table;
			int tableHallId = 0;
			if (hall != null)
				tableHallId = hall.Table.HallID;
			foreach (TransArticle article in articles)
			{
				// Per article, records notification centers already sent this article, so that two
				// of its centers notifying the same target do not notify it twice.
				var usedProdCenters = new HashSet<int>();
				if (article.ProductionCenters.Count != 0)
				{
					foreach (DbProductionCenter productionCenter in article.ProductionCenters)
					{
						// A center with no redirect result is skipped entirely, together with its
						// notifications.
						DbProductionCenter redirectedProdCenter = BL.DB.GetRedirectedProductionCenterByID(productionCenter.ID, tableHallId);
						if (redirectedProdCenter != null)
						{
							DispatchArticle(article, redirectedProdCenter, false);

							//Printjob con "Stampa unica" attivo su piţ centri - Ciclo su tutti gli articoli del menu per la notifica
							if (article.BelongsToMenu)
							{
								// A menu article dispatched to a SelectedItem-join center is also
								// sent, as a notification, to the other redirected centers of the
								// remaining menu articles.
								if (redirectedProdCenter.PrintJoined == ProductionCenterPrintJoinTypes.SelectedItem)
								{
									List<TransArticle> transMenuAricles = article.OwnerMenu.GetTransactionItems<TransArticle>(true);
									transMenuAricles.Remove(article);
									foreach (var menuArticle in transMenuAricles)
									{
										foreach (DbProductionCenter menuArticleProductionCenter in menuArticle.ProductionCenters)
										{
											var menuArticleProductionCenterMenu = BL.DB.GetRedirectedProductionCenterByID(menuArticleProductionCenter.ID, tableHallId);
											if (menuArticleProductionCenterMenu != null && !ReferenceEquals(menuArticleProductionCenterMenu, redirectedProdCenter))
											{
												DispatchArticle(article, menuArticleProductionCenterMenu, true);
											}
										}
									}
								}
							}

							// A deleted article whose course changed is dispatched once more as a
							// copy under its previous course, so the old course's printout
							// reflects the deletion.
							if (article.PreviousCourse != null && article.DeletedInThisSession)
							{
								// When course is changed caller should be notified of the article deletion
								TransArticle tempArt = (TransArticle)article.GetACopy(BL);
								tempArt.SetCourse(tempArt.PreviousCourse);
								DispatchArticle(tempArt, redirectedProdCenter, false);
							}
							foreach (DbProductionCenterNotification notification in redirectedProdCenter.Notifications)
							{
								if (!usedProdCenters.Contains(notification.ProductionCenterNotifyID))
								{
									DbProductionCenter redirectedNotification = BL.DB.GetRedirectedProductionCenterByID(notification.ProductionCenterNotifyID, tableHallId);
									if (redirectedNotification != null)
									{
										DispatchArticle(article, redirectedNotification, true);
										usedProdCenters.Add(redirectedNotification.ID);
										// Notified centers also receive a copy under the previous
										// course when the course has changed.
										if (article.PreviousCourse != null)
										{
											// When course is changed caller should be notified of the article course change
											TransArticle tempArt = (TransArticle)article.GetACopy(BL);
											tempArt.Course = tempArt.PreviousCourse;
											DispatchArticle(tempArt, redirectedNotification, true);
										}
									}
								}
							}
						}
					}
				}
			}
			// Runs after all articles are queued, so that status changes cannot affect this
			// round's queueing.
			this.SetPrinterStatus(changeStatus);
		}

		/// <summary>
		/// With changeStatus false, as in AllocateCounters, nothing changes, so Print's later
		/// dispatch still sees Never articles. Otherwise every Never article becomes Analyzed and
		/// every caller in the original is marked as analyzed.
		/// </summary>
		private void SetPrinterStatus(bool changeStatus)
		{
			if (changeStatus)
			{
				foreach (TransArticle article in articles)
				{
					if (article.PrintedStatus == TransArticle.PrintedStatuses.Never)
					{
						// article has never been analyzed
						SetPrintedStatus(article, TransArticle.PrintedStatuses.Analyzed);
					}
				}
				foreach (TransCourseCaller courseCaller in analyzedTransaction.GetTransactionItems<TransCourseCaller>(true))
				{
					courseCaller.ProductionCenterAnalized = true;
				}
			}
		}

		/// <summary>
		/// The BeforeProductionCenterDispatchArticle hook can veto dispatch to this center. Entered
		/// printouts take only articles never printed. Called printouts skip deleted articles whose
		/// caller has not been analyzed, and otherwise take articles whose caller is unanalyzed or
		/// which were never printed.
		/// </summary>
		private void DispatchArticle(TransArticle article, DbProductionCenter productionCenter, bool isNotification)
		{
			if (this.BL.PM.BeforeProductionCenterDispatchArticle(article, productionCenter, isNotification))
			{
				if (productionCenter.ArticleCreationBehavior != ProductionCenterPrintout.NoPrintout)
					if (article.PrintedStatus == TransArticle.PrintedStatuses.Never)
						AddToQueue(productionCenter, article, false, isNotification);

				if (productionCenter.CourseCallBehavior != ProductionCenterPrintout.NoPrintout)
				{
					if (article.GetCourseCaller(BL) != null)
					{
						if (!article.GetCourseCaller(BL).ProductionCenterAnalized && article.Deleted)
						{
							return;
						}
					}

					if (article.GetCourseCaller(BL) != null)
						if (!article.GetCourseCaller(BL).ProductionCenterAnalized || article.PrintedStatus == TransArticle.PrintedStatuses.Never)
							AddToQueue(productionCenter, article, true, isNotification);
				}
			}
		}

		/// <summary>
		/// Finds the center's lists by ID with a linear search, creating them on first use with the
		/// shared template and course lists.
		/// </summary>
		private void AddToQueue(DbProductionCenter productionCenter, TransArticle article, bool isCalled, bool isNotification)
		{
			ProductionCenterLists productionCenterLists = null;
			foreach (ProductionCenterLists existing in printLists)
			{
				if (existing.Data.ID == productionCenter.ID)
				{
					productionCenterLists = existing;
					break;
				}
			}

			if (productionCenterLists == null)
			{
				productionCenterLists = new ProductionCenterLists(this, productionCenter, emptyTransaction, this.courseIndicators, this.courseCalls);
				printLists.Add(productionCenterLists);
			}

			productionCenterLists.AddArticle(article, isCalled, isNotification);
		}

		/// <summary>
		/// Dispatches without changing statuses, then reserves order numbers for centers with
		/// MaxOrderNum &gt; 0 that own articles. With no till counter, each center increments its
		/// own number. Otherwise the till counter is read once; a result of -1 falls back to the
		/// current time as HH:mm:ss.
		/// </summary>
		public void AllocateCounters()
		{
			DispatchArticles(false);
			foreach (ProductionCenterLists productionCenter in printLists)
			{
				if (productionCenter.Data.MaxOrderNum > 0)
				{
					if (productionCenter.SelfArticlesEntered.Count > 0 || productionCenter.SelfArticlesCalled.Count > 0)
					{
						if (BL.DB.Till.ProductionCentersCounterID == 0)
						{
							string orderNum = BL.DB.IncrementProductionCenterOrderNum(productionCenter.Data.ID);
							analyzedTransaction.ProductionCenterOrders.Add(new ProductionCenterOrder(productionCenter.Data.ID, orderNum, true, false, false, 0));
						}
						else
						{
							string docNumStr;
							int ctrVal = BL.DB.GetCounterNextNum(BL.DB.Till.ProductionCentersCounterID, LocalCounters.CounterType.Others);
							if (ctrVal == -1)
								docNumStr = System.DateTime.Now.ToString("HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
							else
								docNumStr = ctrVal.ToString();
							analyzedTransaction.ProductionCenterOrders.Add(new ProductionCenterOrder(productionCenter.Data.ID, docNumStr, true, false, true, 0));
							break; // only the first is good to have the counter from server
						}
					}
				}
			}
		}

		/// <summary>
		/// Foreground print with dispatch and status change.
		/// </summary>
		public bool Print()
		{
			string errorMessage;
			return Print(false, out errorMessage);
		}

		/// <summary>
		/// Foreground print where the caller chooses whether articles are dispatched again.
		/// </summary>
		public bool Print(bool dispatchArticles)
		{
			string errorMessage;
			return Print(false, dispatchArticles, out errorMessage);
		}

		/// <summary>
		/// Dispatching print that can run in the background; errorMessage collects the per-center
		/// texts.
		/// </summary>
		public bool Print(bool backgroundPrint, out string errorMessage)
		{
			return Print(backgroundPrint, true, out errorMessage);
		}

		private bool Print(bool backgroundPrint, bool dispatchArticles, out string errorMessage)
		{
			errorMessage = "";

			// An MSM original already handled by an earlier manager reports success, printing
			// nothing and returning an empty message.
			if (_msOriginalTransactionAlreadyPrinted)
				return true;

			// Without dispatch, the lists filled earlier (for example by AllocateCounters) are
			// used and only the statuses are updated.
			if (dispatchArticles)
			{
				DispatchArticles(true);
			}
			else
			{
				SetPrinterStatus(true);
			}

			// Orders existing before this print are marked printed, except reserved ones still
			// unused.
			foreach (var item in analyzedTransaction.ProductionCenterOrders)
			{
				if (!item.Unused)
					item.Printed = true;
			}
			foreach (var item in analyzedTransaction.NotifiedProductionCenterOrders)
			{
				item.Printed = true;
			}

			foreach (ProductionCenterLists productionCenter in printLists)
			{
				if (productionCenter.Data.PrintOnlyNotifies || productionCenter.HasSelfArticles)
				{
					if (productionCenter.HasSelfArticles)
					{
						// A center takes an unused order reserved for it, or a shared one. Shared
						// orders stay unused so every center can reuse them, and they are released
						// only after all centers are processed.
						if (productionCenter.Data.MaxOrderNum > 0)
						{
							bool found = false;

							foreach (var item in analyzedTransaction.ProductionCenterOrders)
							{
								if (item.Unused)
								{
									if (item.ProductionCenterID == productionCenter.Data.ID || item.SharedBetwenAllCDP)
									{
										productionCenter.Data.CurrentOrderNum = item.OrderNum;
										if(!item.SharedBetwenAllCDP)
											item.Unused = false;
										found = true;
										break;
									}
								}
							}

							// With no reserved order, a number is allocated now, in the same way
							// as AllocateCounters.
							if (!found)
							{
								string currentOrderNum;
								int productionCenterID;
								bool checkedFromServer;
								if (BL.DB.Till.ProductionCentersCounterID == 0)
								{
									currentOrderNum = BL.DB.IncrementProductionCenterOrderNum(productionCenter.Data.ID);
									checkedFromServer = false;
								}
								else
								{
									int ctrVal = BL.DB.GetCounterNextNum(BL.DB.Till.ProductionCentersCounterID, LocalCounters.CounterType.Others);
									if (ctrVal == -1)
										currentOrderNum = System.DateTime.Now.ToString("HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
									else
										currentOrderNum = ctrVal.ToString();
									checkedFromServer = true;
								}
								productionCenter.Data.CurrentOrderNum = currentOrderNum;
								productionCenterID = productionCenter.Data.ID;
								analyzedTransaction.ProductionCenterOrders.Add(new ProductionCenterOrder(productionCenterID, currentOrderNum, checkedFromServer, false, checkedFromServer, 0));
							}
							// For each notification target of this center, each unprinted order of
							// the notifying center, or each shared order, is recorded as a
							// notified order for the redirected target, replacing any equal entry
							// so it appears only once.
							foreach (DbProductionCenterNotification notifications in productionCenter.Data.Notifications)
							{
								int hallId = analyzedTransaction.Table?.Table.HallID ?? 0;
								DbProductionCenter redirectedProdCenter = BL.DB.GetRedirectedProductionCenterByID(notifications.ProductionCenterNotifyID, hallId);
								foreach (var item in analyzedTransaction.ProductionCenterOrders)
								{
									if (redirectedProdCenter != null)
									{
										if (notifications.ProductionCenterID == item.ProductionCenterID || item.SharedBetwenAllCDP)
										{
											if (!item.Printed)
											{
												var prodCenterOrder = new ProductionCenterOrder(item.ProductionCenterID, item.OrderNum, false, false, false, redirectedProdCenter.ID);
												for (var i1 = analyzedTransaction.NotifiedProductionCenterOrders.Count - 1; i1 >= 0; i1--)
												{
													var prodCenter = analyzedTransaction.NotifiedProductionCenterOrders[i1];
													if (prodCenter != null && prodCenter.Equals(prodCenterOrder))
													{
														analyzedTransaction.NotifiedProductionCenterOrders.Remove(prodCenter);
													}
												}
												analyzedTransaction.NotifiedProductionCenterOrders.Add(prodCenterOrder);
											}
										}
									}
								}
							}
							analyzedTransaction.NotifiedProductionCenterOrders?.Sort();
						}
					}
				}
			}

			// Holds the success of the current center's attempt chain, while allPrinted holds
			// success across all centers.
			bool retValue = true;
			bool allPrinted = true;

			var transactionsToBePrinted = new List<List<Transaction>>();

			foreach (var productionCenter in printLists)
			{
				if (productionCenter.Data.PrintOnlyNotifies || productionCenter.HasSelfArticles)
				{
					// Jobs are built only now, after CurrentOrderNum has been set on the center
					// data that every job transaction references.
					productionCenter.PrepareTransactions(BL);

					// A center vetoed by the BeforeProductionCenterPrint hook is skipped and does
					// not affect allPrinted.
					if (this.BL.PM.BeforeProductionCenterPrint(productionCenter))
					{
						string errorMessageP1 = "";
						string lineForPrinterServiceP1 = "";
						string lineForPrinterServiceP2 = "";
						// With no first printer, printer 1 counts as a success and none of the
						// fallbacks below run.
						if (productionCenter.Data.Printer1ID == 0)
							retValue = true;
						else
						{
							List<Transaction> transactions_to_be_printed_1;
							retValue = PrintJobs(productionCenter, productionCenter.Data.Printer1TemplateID, productionCenter.Data.Printer1ID, false, backgroundPrint, out errorMessageP1, out lineForPrinterServiceP1, out transactions_to_be_printed_1);
							if (retValue)
							{
								transactionsToBePrinted.Add(transactions_to_be_printed_1);
							}
							if (!String.IsNullOrEmpty(errorMessageP1))
								errorMessage += errorMessageP1 + "\n";
						}

						// The backup printer is tried only after printer 1 fails.
						if (!retValue && productionCenter.Data.Printer2ID != 0)
						{
							List<Transaction> transactions_to_be_printed_2;
							retValue = PrintJobs(productionCenter, productionCenter.Data.Printer2TemplateID, productionCenter.Data.Printer2ID, true, backgroundPrint, out errorMessageP1, out lineForPrinterServiceP2, out transactions_to_be_printed_2);
							if (retValue)
							{
								transactionsToBePrinted.Add(transactions_to_be_printed_2);
							}
							// The backup note, or the backup's own error, is appended only when
							// some error text has already been collected.
							if (!String.IsNullOrEmpty(errorMessage))
							{
								if (retValue)
									errorMessage += Trl.T("Backup printer has been used\n");
								else if (!String.IsNullOrEmpty(errorMessageP1))
									errorMessage += errorMessageP1 + "\n";
							}
						}

						// When both printers failed, the job text rendered for printer 1 is stored
						// as a spooled job if that printer has spooling enabled, keyed by the
						// table's GUID when there is a table; this counts as success.
						if (!retValue)
						{
							if (lineForPrinterServiceP1 != "")
							{
								DbSharedPrinter printer = BL.DB.GetSharedPrinterByID(productionCenter.Data.Printer1ID);
								if (printer != null && printer.SpoolingEnabled)
								{
									PrintJob job = BL.DB.StorePrintJob(printer, this.PrintJobName(analyzedTransaction), lineForPrinterServiceP1);
									if (analyzedTransaction.Table != null)
									{
										job.Key = analyzedTransaction.Table.Data.GUID;
									}
									retValue = true;
									errorMessageP1 = "";
								}
							}
						}

						// Same spooling fallback for printer 2, using the job text from the backup
						// attempt.
						if (!retValue)
						{
							if (lineForPrinterServiceP2 != "")
							{
								DbSharedPrinter printer = BL.DB.GetSharedPrinterByID(productionCenter.Data.Printer2ID);
								if (printer != null && printer.SpoolingEnabled)
								{
									PrintJob job = BL.DB.StorePrintJob(printer, this.PrintJobName(analyzedTransaction), lineForPrinterServiceP2);
									if (analyzedTransaction.Table != null)
									{
										job.Key = analyzedTransaction.Table.Data.GUID;
									}
									retValue = true;
									errorMessageP1 = "";
								}
							}
						}

						// Last resort: the system printer (printer ID 0) with printer 2's
						// template.
						if (!retValue)
						{
							List<Transaction> transactions_to_be_printed_3;
							retValue = PrintJobs(productionCenter, productionCenter.Data.Printer2TemplateID, 0, true, backgroundPrint, out errorMessageP1, out lineForPrinterServiceP2, out transactions_to_be_printed_3);
							if (retValue)
							{
								transactionsToBePrinted.Add(transactions_to_be_printed_3);
							}
							if (!String.IsNullOrEmpty(errorMessage))
							{
								if (retValue)
									errorMessage += Trl.T("System printer has been used\n");
								else if (!String.IsNullOrEmpty(errorMessageP1))
									errorMessage += errorMessageP1 + "\n";
							}
						}
						if (!retValue)
							allPrinted = false;
					}
				}
			}

			// Shared orders are marked used only after every center has had the chance to take
			// them.
			foreach (var item in analyzedTransaction.ProductionCenterOrders)
			{
				if (item.Unused && item.SharedBetwenAllCDP) //Jira520
					item.Unused = false;
			}


			// Only foreground prints show the collected errors.
			if (!backgroundPrint && errorMessage != "")
				BL.MsgError(errorMessage, 30);

			// Copies the PrintedByProductionCenter flag from each printed copy back to the
			// original article with the same ID; an original whose copy is not flagged is reset to
			// NeverAnalyzed.
			foreach (var transactionList in transactionsToBePrinted)
				foreach (var trans in transactionList)
					foreach (TransArticle trans_article in trans.GetItems(TransItem.ItemTypes.TransArticle, true, true))
						foreach (TransArticle orig_article in this.analyzedTransaction.GetItems(TransItem.ItemTypes.TransArticle, true, true))
							if (orig_article.ID == trans_article.ID)
							{
								if (trans_article.PrintedByProductionCenter)
								{
									orig_article.PrintedByProductionCenter = true;
								}
								else
								{
									orig_article.PrintedByProductionCenter = false;
									orig_article.SetPrintedStatus(BL, TransArticle.PrintedStatuses.NeverAnalyzed);
								}
							}

			// False if any processed center exhausted every printer and spooling option.
			return allPrinted;
		}

		/// <summary>
		/// Spool job label: the table description, otherwise "Transaction" plus TransNum when that
		/// is non-zero, otherwise "&lt;No Name&gt;".
		/// </summary>
		private string PrintJobName(Transaction transaction)
		{
			string description = Trl.TS("<No Name>");
			if (transaction.Table != null)
			{
				description = transaction.Table.GetDescription(BL);
			}
			else if (transaction.TransNum != 0)
			{
				description = Trl.TS("Transaction") + " " + transaction.TransNum.ToString();
			}
			return description;
		}

		/// <summary>
		/// Renders all of a center's jobs into one text, pages separated by NEWPAGE markers, and
		/// sends it to one printer. The text is returned in job even when sending fails, so Print
		/// can spool it. A blank template means success with nothing sent.
		/// </summary>
		private bool PrintJobs(ProductionCenterLists lists, int templateID, int printerID, bool isBackup, bool backgroundPrint, out string errorMessage, out string job, out List<Transaction> transactionsToBePrinted)
		{
			errorMessage = "";
			job = "";
			transactionsToBePrinted = new List<Transaction>();
			string printerName = "<null>";
			string template;
			template = this.BL.DB.GetTemplateByIDOrFile(templateID, "ProdCenterTemplate.xslt");
			if (template.Trim() == "")
				return true;

			StringBuilder xmlData = new StringBuilder();

			foreach (Transaction transaction in lists.JobTransactions)
			{
				printerName = "<null>";
				// A job holding only notifications is skipped, unless the center prints only
				// notifications or uses Direct call behavior.
				if (!transaction.ProductionCenter.PrintOnlyNotifies && transaction.ProductionCenter.CourseCallBehavior != ProductionCenterPrintout.Direct)
				{
					bool onlyNotification = true;
					foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
					{
						if (!article.IsNotification)
						{
							onlyNotification = false;
							break;
						}
					}
					if (onlyNotification)
						continue;
				}

				Transaction transactionToBePrinted;

				if (transaction.ProductionCenter.PrintJoined != ProductionCenterPrintJoinTypes.Off)
				{
					transactionToBePrinted = BL.JoinTransactionItems(transaction, false, true);
				}
				else
				{
					transactionToBePrinted = transaction;
				}

				// Direct jobs reach this point with callers but no articles, so either item type
				// qualifies a job.
				if (transactionToBePrinted.GetItems(TransItem.ItemTypes.TransArticle, true).Count > 0 ||
					 transactionToBePrinted.GetItems(TransItem.ItemTypes.TransCourseCaller, true).Count > 0)
				{
					transactionsToBePrinted.Add(transactionToBePrinted);

					var xswProduction = new XmlStringWriter();
					// IsBackup is set on the center data shared by all of this center's jobs, just
					// before serialization.
					transactionToBePrinted.ProductionCenter.IsBackup = isBackup;
					transactionToBePrinted.SerializeToPrinter(BL, xswProduction);
					var xmlDataTemplate = xswProduction.ToString();
					Trace.Trc(xmlDataTemplate);
					// The serialized XML is transformed by the template; an empty result adds no
					// page.
					string xmlDataPage = this.BL.TransformXmlData(xmlDataTemplate, template);
					if (xmlDataPage != "")
					{
						if (xmlData.Length > 0)
							xmlData.Append("<NEWPAGE></NEWPAGE>");
						xmlData.Append(xmlDataPage);
					}
				}
			}
			try
			{
				// Assigned before any sending, so a failed attempt still returns the rendered
				// text.
				job = xmlData.ToString();
				if (job != "")
				{
					// Printer ID 0 means the system printer, through PrintBill01.
					if (printerID == 0)
					{
						printerName = "<System>";
						if (!SafeConvert.ToBoolean(BL.PrintBill01(job, false, backgroundPrint)))
						{
							errorMessage = Trl.T("Production center {0}, Printer {1} - Error while printing", lists.Data.Description, printerName);
							return false;
						}
					}
					else
					{
						DbSharedPrinter sharedPrinter = this.BL.DB.GetSharedPrinterByID(printerID);
						if (sharedPrinter == null)
						{
							errorMessage = Trl.T("Shared printer with ID {0} not found.\nVerify the till configuration.", printerID);
							Trace.Trc(errorMessage);
							return false;
						}
						printerName = sharedPrinter.Description;
						// System-model shared printers also go through PrintBill01; other models
						// go through the PrintJobOnPrinter coordinator event.
						if (sharedPrinter.PrinterModel == DbSharedPrinter.PrinterModels.System)
						{
							if (!SafeConvert.ToBoolean(BL.PrintBill01(job, false, backgroundPrint)))
							{
								errorMessage = Trl.T("Production center {0}, Printer {1} - Error while printing", lists.Data.Description, printerName);
								return false;
							}
						}
						else
						{
							try
							{
								if (!backgroundPrint)
								{
									if (isBackup)
										BL.WarningError(Trl.T("Printing on production center {0}\nusing backup printer {1}",
											                 lists.Data.Description, sharedPrinter.Description));
									else
										BL.WarningInformation(Trl.T("Printing on production center {0}\nusing printer {1}",
											                       lists.Data.Description, sharedPrinter.Description));
								}

								// Only an explicit false result counts as failure; a null result
								// is treated as sent.
								if (SafeConvert.ToNullableBoolean(BL.CoordinEvent(BLogic.BLogicEvents.PrintJobOnPrinter, sharedPrinter.ToString(), job)) == false)
								{
									errorMessage = Trl.T("Production center {0}, Printer {1} - Error while printing", lists.Data.Description, printerName);
									return false;
								}
							}
							finally
							{
								// In the foreground, the "Printing on" warning shown above is
								// closed whether sending succeeds or fails.
								if (!backgroundPrint)
									BL.WarningClose(false);
							}
						}
					}
				}

				// After a successful send, articles still in Analyzed status are flagged as
				// printed by the production center; Print then copies this flag to the originals.
				foreach (Transaction transaction in transactionsToBePrinted)
				{
					foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true, true))
					{
						if (article.printedStatus == TransArticle.PrintedStatuses.Analyzed)
						{
							article.PrintedByProductionCenter = true;
						}
					}
				}

				return true;
			}
			catch (Exception e)
			{
				// An exception turns into an error message that includes the exception text, and a
				// false result.
				if (!backgroundPrint)
					BL.WarningClose(false);
				errorMessage = Trl.T("Production center {0}, Printer {1} - {2}", lists.Data.Description, printerName, e.Message);
				return false;
			}
		}

		/// <summary>
		/// Orders course indicators and callers by ascending CourseOrder; a caller with null Data
		/// counts as 0. For example, orders 3 and 1 give 2, so the order-1 item sorts first. Any
		/// object that is neither type fails the cast.
		/// </summary>
		private class CourseComparer
			: IComparer
		{
			public int Compare(object x, object y)
			{
				int xValue, yValue;
				if (x is TransCourseIndicator t)
				{
					xValue = t.Data.CourseOrder;
				}
				else if (((TransCourseCaller)x).Data != null)
				{
					xValue = ((TransCourseCaller)x).Data.CourseOrder;
				}
				else
				{
					xValue = 0;
				}

				if (y is TransCourseIndicator indicator)
				{
					yValue = indicator.Data.CourseOrder;
				}
				else if (((TransCourseCaller)y).Data != null)
				{
					yValue = ((TransCourseCaller)y).Data.CourseOrder;
				}
				else
				{
					yValue = 0;
				}
				return xValue - yValue;

			}
		};
	}
	// altrimenti il sistema da un warning in debug
	#pragma warning restore 618
}
