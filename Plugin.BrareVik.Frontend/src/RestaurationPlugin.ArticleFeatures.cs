using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using KeyData = QUAVORIX.Core.DataClasses.KeyData;
using Trl = QUAVORIX.Translation.Trl;
using QUAVORIX.Serialization;
using QUAVORIX.SharedLogic;

namespace Plugin.BrareVik.Frontend
{
	public partial class RestaurationPlugin : IPlugin
	{
		internal bool ProcessChangeOperatorMergePermission(int functionParameter, int operatorID = 0)
		{
			// The function cannot be stacked. Once a permissions supervisor is set, a second
			// takeover is refused, so a chain of merged permissions never builds up.
			if (this._bl.PermissionsSupervisor != null)
			{
				// already using a supervisor not operator
				this._bl.MsgInfo(Trl.T("A supervisor has already been selected, it is not possible to use this function again."), int.MaxValue);
				return false;
			}

			// An operatorID of 0 means no operator was given, so the user is asked to pick one. A
			// negative result from the selection makes the check below fail, and the method
			// returns false.
			if (operatorID == 0)
			{
				// request operator selection
				operatorID = SelectWorkingOperator(0, null, false);
			}

			if (operatorID > 0)
			{
				// get selected operator
				DbOperator newOperator = this._bl.DB.GetOperatorByID(operatorID);
				if (newOperator != null)
				{
					// log operation
					Trace.Trc("Change operator. From operator {0} - {1} to {2} - {3}", this._bl.CurrentOperator.Code, this._bl.CurrentOperator.Description, newOperator.Code, newOperator.Description);
					this._bl.JM.JournalTime(_bl, Trl.TS("Change operator. From operator: {0} {1}, to operator: {2} {3}", this._bl.CurrentOperator.Code, this._bl.CurrentOperator.Description, newOperator.Code, newOperator.Description));
					this._bl.UserDisplay.Display(Trl.T("From op.: {0,10}", this._bl.CurrentOperator.Code),
													Trl.T("To   op.: {0,10}", newOperator.Code));

					// log operation on db
					var al = new DbActivityLog(this._bl.DB.Till.ID, this._bl.CurrentOperator);
					al.SetChangeOperator(newOperator.ID);
					this._bl.DB.InsertActivityLog(this._bl.GetCurrentTransactionGUID(), al);

					// clean dump transaction
					this._bl.CleanDumpTransaction();
					
					//splitmanager cleaning 
					if (QUAVORIX.FrontEnd.BusinessLogic.SplitManager.IsSplitManagerToBeDeserialized(this._bl))
						QUAVORIX.FrontEnd.BusinessLogic.SplitManager.CleanSuspendedSplit(this._bl);

					// This runs before the substitution, so CurrentOperator here is still the
					// operator being replaced.
					this._bl.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.ChangeOperator,
						$"Change operator and merge permissions from : {this._bl.CurrentOperator.Code} {this._bl.CurrentOperator.Description} to : {newOperator.Code} {newOperator.Description}. Reset type : {functionParameter}",
						this._bl.CurrentOperator?.ID, this._bl.GetProductVersion());


                    // perform operator substitution
                    this.originalOperator = this._bl.CurrentOperator;
					// The original operator is kept in originalOperator before the swap, so the
					// permission merge below can use it. The swap must follow the audit log call,
					// which still reads the old CurrentOperator.
					this._bl.CurrentOperator = newOperator;
					// The card number and key-login flag are carried over from the original
					// operator, so the new operator object keeps the login identity of the person
					// at the till.
					this._bl.CurrentOperator.CardNum = this.originalOperator.CardNum;
					this._bl.CurrentOperator.LoginWithKey = this.originalOperator.LoginWithKey;

					// serialize current state to be resumed if split is used
					QUAVORIX.FrontEnd.BusinessLogic.SplitManager.SerializeCurrentSplitManager(this._bl);

					// manage permissions
					switch (functionParameter)
					{
						// A functionParameter of 1 or 2 picks a wider reset. Any other value, 0
						// included, falls back to only merge permissions. The chosen type is
						// stored in _resetPermissionType as well.
						case 1:
							// get all permissions on base permissions
							this._bl.OperatorPermissions((int)BLogic.Functions.ChangeOperatorAndMergePermissions, true, BLogic.ResetPermissionTypes.AllPermissionsOnBasePermissions, this.originalOperator);
							this._resetPermissionType = BLogic.ResetPermissionTypes.AllPermissionsOnBasePermissions;
							break;

						case 2:
							// get all permissions on closed shift
							this._bl.OperatorPermissions((int)BLogic.Functions.ChangeOperatorAndMergePermissions, true, BLogic.ResetPermissionTypes.AllPermissionsOnClosedShift, this.originalOperator);
							this._resetPermissionType = BLogic.ResetPermissionTypes.AllPermissionsOnClosedShift;
							break;

						default:
							// get only merge permissions
							this._bl.OperatorPermissions((int)BLogic.Functions.ChangeOperatorAndMergePermissions, true, BLogic.ResetPermissionTypes.OnlyMergePermissions, this.originalOperator);
							this._resetPermissionType = BLogic.ResetPermissionTypes.OnlyMergePermissions;
							break;
					}

					// update operator info in header
					this._bl.CoordinEvent(BLogic.BLogicEvents.MasterOperatorChanged);

					// update display
					this._bl.CoordinEvent(BLogic.BLogicEvents.TransactionVisualize);

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true, letting payment go ahead, unless the secondary shift was closed with
		/// secondaryClosing. In that case payment is allowed only if OpenedShifts.xml lists an open
		/// shift for the current operator.
		/// </summary>
		internal bool ManagerCanPayTransaction()
		{
			// startup active shift was closed on secondary till.in this case manager is not able to pay
			if (this._bl.SecondaryShift == null || this._bl.SecondaryShift.Type != DbShift.ClosingType.secondaryClosing)
				return true;

			// try to deserialize openshifts informations
			ShiftInfos info = null;
			// A read or parse failure is logged and swallowed. info then stays null, and payment
			// is refused below.
			try
			{
				info = (ShiftInfos)new Serializator().Deserialize(this._bl.DB.LocalDbDirectory + "OpenedShifts.xml");
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, false);
			}
			// check if I have shift tracked info
			if (info == null)
			{
				Trace.Trc("BrareVik: unable to deserialize OpenedShifts file");
				return false;
			}

			// Only the first open shift that matches the operator matters. Closed entries for the
			// same operator are ignored.
			foreach (DbShift s in info.Shifts)
			{
				if (s.Open && s.OperatorID == this._bl.CurrentOperator.ID)
					// shift of current operator is open, so the manager could pay
					return true;
			}

			// no manager shift was open when it selected secondary shift closing
			this._bl.MsgError(Trl.T("Shift for operator {0} is closed\nTransaction cannot be closed", this._bl.CurrentOperator.Code));
			return false;
		}

		private bool ProcessManagerSecondaryClosing(int operatorID)
		{
			// Parameter 2 selects AllPermissionsOnClosedShift. If the operator change fails,
			// nothing is logged and false is returned.
			if (this.ProcessChangeOperatorMergePermission(2, operatorID)) // function 2 means merge all permissions on closed shift
			{
				// normal process (reset permissions of another operator) terminated with success

				// log for this manual invocation of the function
				this.LogFunction(((int)BLogic.Functions.ChangeOperatorAndMergePermissions).ToString(), Trl.T("Get permission on shift close"));

				// look for open shift of this operator
				ShiftInfos info = null;
				try
				{
					info = (ShiftInfos)new Serializator().Deserialize(this._bl.DB.LocalDbDirectory + "OpenedShifts.xml");
				}
				catch (Exception ex)
				{
					Trace.LogException(ex, false);
				}

				// If the shift file cannot be read, this returns false even though the operator
				// change has already been applied.
				if (info == null)
					return false;

				foreach (DbShift s in info.Shifts)
				{
					// check if shift is still open, and the operator is the same (we have ID just for open shifts, the operator check is probably not required)
					if (s.Open && s.OperatorID > 0 && s.OperatorID == this._bl.CurrentOperator.ID)
					{
						// The first open shift found for the new current operator becomes the
						// secondary shift.
						this._bl.SecondaryShift = s;
						return true;
					}
				}
			}

			return false;
		}

		private bool ProcessArticlePricelevel(KeyData keyData)
		{
			Trace.TrcFull("Plugin.BrareVik: Change item pricelevel");

			// return value
			bool success = false;

			// check configuration flag to use feature
			if (!this._bl.DB.Till.SaveItemPricelevel)
			{
				// add news for missing till configuration
				this._bl.MsgError(Trl.T("To use this function, you must set flag 'Set items pricelevel' on till configuration!"));
				return success;
			}

			// get selected transaction item
			TransItem selectedItem = this._bl.CurrentTransaction.GetSelected();
			if (selectedItem == null)
			{
				// add news for missing selection
				this._bl.MsgError(Trl.T("Before using this function, you should select an article or menu from sale list"));
				return success;
			}

			// get the article if an article is selected, or if the selected element is a menu part it is the article
			while (selectedItem.Owner != null && selectedItem.Owner != this._bl.CurrentTransaction)
				selectedItem = selectedItem.Owner;

			TransArticle selectedArticle = selectedItem as TransArticle;
			TransMenu selectedMenu = selectedItem as TransMenu;

			if (selectedArticle == null && selectedMenu == null)
			{
				// add news for missing article selection
				this._bl.MsgWarning(Trl.T("Before using this function, you should select an article or menu from sale list"), int.MaxValue);
				return success;
			}

			// get requested pricelevel
			DbPricelevel destinationPricelevel = this._bl.DB.GetPricelevelByID(keyData.FunctionParameter);
			if (destinationPricelevel == null)
			{
				// couldn't find the requested pricelevel, it could be closed or it is not available for this till
				this._bl.MsgError(Trl.T("Pricelevel not valid for this till: aborting operation"));
				return success;
			}

			if (selectedArticle != null)
			{
				// When validateMibelioArticle returns true, the article has no usable price on
				// the destination level. A warning has already been shown, so the article is left
				// unchanged.
				if (this.MibelioPluginPresent && this.validateMibelioArticle(selectedArticle, destinationPricelevel.ID))
					return success;

				// assign selected pricelevel to article
				selectedArticle.SetForcedPricelevelID(_bl, destinationPricelevel.ID);

				// refresh displays
				this._bl.Display.Article(selectedArticle);
				this._bl.UserDisplay.Article(selectedArticle);
			}
			else
			{
				// menu selected
				if (this.MibelioPluginPresent)
				{
					DbDayTimeValidity[] dayList = this.GetMibelioShopPricelevelMenuValidities(selectedMenu.Data.ID, destinationPricelevel.ID);
					// A null or empty validity list means no day/time limits apply, so the menu is
					// repriced without a time check.
					if (dayList != null && dayList.Length > 0)
					{
						// check if menu could be sold
						if (!this._bl.CurrentTransaction.IsDayTimeValid(this._bl, dayList))
						{
							// add news for not valid menu
							this._bl.MsgWarning(Trl.T("Menu {0}-{1}\ncannot be sold now!", selectedMenu.Data.Code, selectedMenu.Data.Description), int.MaxValue);
							return success;
						}
					}
				}
				// assign selected pricelevel to menu
				selectedMenu.SetForcedPricelevelID(_bl, destinationPricelevel.ID);

				// refresh displays
				this._bl.Display.Menu(selectedMenu);
				this._bl.UserDisplay.Menu(selectedMenu);
			}

			// force recalculation of total
			this._bl.CurrentTransaction.CalculateTransTotal();

			// refresh ticket
			this._bl.RefreshTransactionItems();

			// ok done
			success = true;
			return success;
		}

		/// <summary>
		/// Returns true when the article must be blocked on the given price level. Returns false
		/// when it may be sold: price checks turned off, a barcode that carries its own price,
		/// prompt price, or a matching price found.
		/// </summary>
		internal bool validateMibelioArticle(TransArticle transArticle, int destinationPricelevelID)
		{
			DbArticle dbArticle = transArticle.Data;
			bool result = false;

			if (SafeConvert.ToBoolean(dbArticle["NO_PRICE_CHECK"]))
				return false;

			DbPrice[] prices = this._bl.DB.GetPricesByArticleID(transArticle.Data.ID, destinationPricelevelID, this._bl.DB.Shop.ID, transArticle.OwnerTransaction.BookkeepingDate);

			// The article currently being added through a price-embedding barcode gets its price
			// from the barcode, so the price-level check is skipped for it.
			if (this.articleBeingAdded != null && this.barcodeBeingAdded != null && dbArticle.ID == this.articleBeingAdded.ID && this.barcodeBeingAdded.IncludesPrice)
			{
				return false;
			}

			if (prices == null || prices.Length == 0)
			{
				// unable to find a price for this contition, but if prompt price is active the result will be ok
				if (dbArticle.PromptPrice)
					return false;
				else // no price info is warning now
					result = true;
			}
			else
			{
				// With no price level on the transaction, result stays false, so any price found
				// is accepted.
				if (this._bl.CurrentTransaction.Pricelevel != null)
				{
					// find if selected pricelevel is included in price definitions for this article
					bool found = false;
					for (int i = 0; i < prices.Length; ++i)
					{
						// The price must match both the destination level and this shop. A price
						// from another shop on the same level does not count.
						if ((prices[i].PricelevelID == destinationPricelevelID) && (System.Convert.ToInt32(prices[i]["shop_id"]) == this._bl.DB.Shop.ID))
						{
							found = true;
							break;
						}
					}

					// A single price on level 0 is taken as a generic price that is valid on every
					// level.
					if (!found)
						found = (prices.Length == 1 && prices[0].PricelevelID == 0);

					if (!found)
						// found price exists only for other pricelevels
						result = true;
				}
			}

			if (result)
				this._bl.MsgWarning(Trl.T("Article {0} {1}\nhas no price defined for current pricelevel\nand cannot be sold", dbArticle.Code, dbArticle.Description), int.MaxValue);

			return result;
		}

		/// <summary>
		/// Returns the day/time validities of the first menu price whose ValidFrom..ValidTo window
		/// holds the bookkeeping date. Prices are ordered by valid_from, so the earliest matching
		/// window wins. With no matching price, an empty array is returned, never null.
		/// </summary>
		internal DbDayTimeValidity[] GetMibelioShopPricelevelMenuValidities(int menuID, int pricelevelID)
		{
			string sql = $"SELECT * FROM menu_prices WHERE menu_id={menuID} AND shop_id = {this._bl.DB.Shop.ID} AND pricelevel_id = {pricelevelID} ORDER BY valid_from";
			int menuPriceID = -1;
			DbDayTimeValidity[] result = new DbDayTimeValidity[0];

			// query db instead of use table because get table is not filtered on backend
			DbMibelioMenuPrice[] menuPriceSelection = this._bl.DB.SelectObjectArray<DbMibelioMenuPrice>(sql, int.MaxValue, false);

			foreach (DbMibelioMenuPrice dmp in menuPriceSelection)
			{
				if (dmp.ValidFrom <= this._bl.BookkeepingDate && dmp.ValidTo >= this._bl.BookkeepingDate)
				{
					menuPriceID = dmp.ID;
					break;
				}
			}

			if (menuPriceID == -1)
				return result;

			// query db instead of use table because get table is not filtered on backend
			sql = $"SELECT * FROM shoppl_menu_validities WHERE menu_price_id={menuPriceID} ORDER BY day_of_week, start_time";
			DbShopPricelevelMenuValidity[] validTimes = this._bl.DB.SelectObjectArray<DbShopPricelevelMenuValidity>(sql, int.MaxValue, false);

			result = new DbDayTimeValidity[validTimes.Length];
			for (int iTime = 0; iTime < validTimes.Length; ++iTime)
			{
				result[iTime] = new DbDayTimeValidity();
				result[iTime].DayOfWeek = validTimes[iTime].DayOfWeek;
				result[iTime].StartTime = validTimes[iTime].StartTime;
				result[iTime].EndTime = validTimes[iTime].EndTime;
			}

			return result;
		}

		private void ProcessArticleFeatures(TransArticle selectedArticle)
		{
			Trace.Trc("Plugin.BrareVik: ProcessArticleFeatures");

			// get selected transaction item
			if (selectedArticle != null)
			{
				// Features are only allowed on a single unit. An article with quantity 2, or one
				// inside a menu with quantity 2, is refused, because the adjustment would not
				// scale with it.
				if (selectedArticle.GetQuantity(_bl) == decimal.One)
				{
					if (selectedArticle.OwnerMenu == null || selectedArticle.OwnerMenu.GetQuantity(_bl) == decimal.One)
					{
						// try to get additions from db
						DataTable additions = this._bl.DB.ExecuteDataTable(string.Format(
							"SELECT * FROM articles_featureslists WHERE shop_id = {0} AND article_id = {1}",
							this._bl.DB.Shop.ID,
							selectedArticle.Data.ID));

						if (additions != null && additions.Rows.Count > 0)
						{
							// setup data to be shown
							ArticleFeatures features = new ArticleFeatures();
							features.ArticleDescription = selectedArticle.GetDescription(_bl);
							// Only the first featureslist row is used for the accounting mode, the
							// list IDs and the adjustment article.
							features.AccountingMode = (AdjustementAccountingMode) SafeConvert.ToInt32(additions.Rows[0]["accounting_mode"]);

							// get featureslist ids used to load lists
							int optionalListId = SafeConvert.ToInt32(additions.Rows[0]["optional_featureslistid"]);
							int extraListId = SafeConvert.ToInt32(additions.Rows[0]["extra_featureslistid"]);

							// build per operator statement about removal and addition list tables
							string fmtSqlFeaturelist = "SELECT f.id, f.featureslist_id, COALESCE(lc.description, c.description, f.description) description, f.price, f.print_order, f.comment_id " +
								"FROM features f " +
								"LEFT OUTER JOIN comments c ON c.id = f.comment_id " +
								"LEFT OUTER JOIN lan_comments lc ON lc.parent_id = c.id AND lc.field_name = 'DESCRIPTION' AND lc.language_id = {1} " +
								"WHERE featureslist_id = {0} ORDER BY print_order";


							foreach (DbFeature dbf in this._bl.DB.SelectObjectArray<DbFeature>(string.Format(fmtSqlFeaturelist, optionalListId, Trl.CurrentLanguageID), int.MaxValue, false))
							{
								features.RemoveFeatures.Add(dbf);
							}
							foreach (DbFeature dbf in this._bl.DB.SelectObjectArray<DbFeature>(string.Format(fmtSqlFeaturelist, extraListId, Trl.CurrentLanguageID), int.MaxValue, false))
							{
								features.AddFeatures.Add(dbf);
							}

							DbArticle dbAdjustementArticle = this._bl.DB.SelectObject<DbArticle>(
								string.Format("SELECT * FROM articles WHERE id = {0}",
								SafeConvert.ToInt32(additions.Rows[0]["adjustement_article_id"])),
								false);

							// check if textmenu is present
							ArticleFeatures textMenuFeatures = new ArticleFeatures();
							// The features already on the article are loaded, so the dialog opens
							// with the current removals and additions.
							textMenuFeatures.retrieveFromArticle(selectedArticle);

							// show dialog with allowed operations
							if (ArticleFeaturesForm.Show(features, textMenuFeatures, out ArticleFeatures selectedFeatures) == DialogResult.OK)
							{
								//
								// apply selected features to selected article
								//
								this.ApplyArticleFeatures(selectedArticle, selectedFeatures, dbAdjustementArticle);

								// force recalculation of total
								this._bl.CurrentTransaction.CalculateTransTotal();

								// refresh ticket
								this._bl.RefreshTransactionItems();
							}
						}
						else
						{
							this._bl.MsgInfo(Trl.T("This article has no customizable features"), int.MaxValue);
						}
					}
					else
					{ 
						this._bl.MsgInfo(Trl.T("Cannot set features of articles or menus having quantity other than 1"), int.MaxValue);
					}
				}
				else
				{
					this._bl.MsgInfo(Trl.T("Cannot set features of articles or menus having quantity other than 1"), int.MaxValue);
				}
			}
			else
			{
				this._bl.MsgInfo(Trl.T("To use this function, please select an article in sale list"), int.MaxValue);
			}
		}

		private void ProcessArticleFeatures()
		{
			// get selected transaction item
			TransArticle selectedArticle = null;
			if (this._bl != null && this._bl.CurrentTransaction != null && this._bl.CurrentTransaction.GetSelected() != null)
				selectedArticle = this._bl.CurrentTransaction.GetSelected() as TransArticle;

			if (selectedArticle == null || selectedArticle.DeleteOperatorID > 0)
			{
				// no article selected or article is deleted
				this._bl.MsgError(Trl.T("Unable to execute the function."));
				return;
			}

			this.ProcessArticleFeatures(selectedArticle);
		}

		private void ApplyArticleFeatures(TransArticle transArticle, ArticleFeatures articleFeatures, DbArticle adjustementArticle)
		{
			Trace.Trc("Plugin.BrareVik: ApplyArticleFeatures");
			if (transArticle != null && transArticle.OwnerTransaction != null)
			{
				// clean previous features, remove adjustment article as well
				CleanArticleFeatures(transArticle);

				// remove features stated input
				foreach (DbFeature remFeature in articleFeatures.RemoveFeatures)
				{
					// Each feature is added on its own. One that fails, for example one without a
					// comment, is logged and skipped, and the rest are still applied.
					try
					{
						transArticle.AddItem(_bl, CreateTransArticleFeature(remFeature, FeaturesOperations.Remove));
					}
					catch (Exception ex)
					{
						Trace.LogException(ex, "Could not remove feature", false);
					}
				}

				// add features stated input
				foreach (DbFeature addFeature in articleFeatures.AddFeatures)
				{
					try
					{
						transArticle.AddItem(_bl, CreateTransArticleFeature(addFeature, FeaturesOperations.Add));
					}
					catch (Exception ex)
					{
						Trace.LogException(ex, "Could not add feature", false);
					}
				}

				// add features adjustment
				AddArticleFeaturesAdjustement(transArticle, adjustementArticle, articleFeatures.FeaturesAmount, articleFeatures.AddFeatures.Count);
			}
		}

		/// <summary>
		/// Adds nothing and returns null when the amount is zero.
		/// </summary>
		private TransArticle AddArticleFeaturesAdjustement(TransArticle mainArticle, DbArticle adjustementArticle, decimal adjustementAmount, int quantity)
		{
			Trace.Trc("Plugin.BrareVik: AddArticleFeaturesAdjustement");
			TransArticle adjustmentTransArticle = null;
			if (adjustementAmount != decimal.Zero)
			{
				adjustmentTransArticle = new TransArticle(mainArticle, adjustementArticle, new DbPrice[0]);
				// store adjustement amount inside adjustment article
				adjustmentTransArticle.SetCustomField(fldNameFeatureAdjustementArticle, adjustementAmount);
				// setup configured pricelevel
				if (this._bl.DB.Till.ForcePricelevel)
					adjustmentTransArticle.SetForcedPricelevelID(_bl, this._bl.DB.Till.DefaultPricelevelID);
				// price per unit calculated to be able to reflect quantity of articles added
				adjustmentTransArticle.SetQuantity(_bl, quantity);
				// If the amount is non-zero but quantity is 0, this divides by zero. Example: an
				// amount of 3.00 over 2 additions gives a unit price of 1.50. TotalPrice is set to
				// the exact amount, so a rounded unit price never changes the total.
				adjustmentTransArticle.SetUnitPrice((adjustementAmount / quantity));
				// total equals adjustement 
				adjustmentTransArticle.SetTotalPrice(adjustementAmount);
				// check if any add/sub is possible when add/sub button is pushed
				adjustmentTransArticle.Data.IsAddition = adjustmentTransArticle.Data.IsAutomaticAddition = true;
				// add dependent relationship
				adjustmentTransArticle.DependantItems.Add(mainArticle.ID);
				// add adjustment article to main article
				mainArticle.AddItem(_bl, adjustmentTransArticle);

				if (mainArticle.OwnerMenu != null)
				{
					// we are adding features to an article belonging to a menu
					// store original flag value
					adjustmentTransArticle.SetCustomField(fldNameQuantityNotChangeableOriginalValue, mainArticle.OwnerMenu.QuantityNotChangeable);
					// set quantity not changeable due to features, in the same way saleswrapper does when adding features from menu revision
					mainArticle.OwnerMenu.QuantityNotChangeable = true;
				}

				Trace.Trc("Plugin.BrareVik: Feature adjustment added {0}, total:{1}", adjustmentTransArticle.GetDescription(_bl), adjustmentTransArticle.GetTotalPrice(_bl));
			}

			return adjustmentTransArticle;

		}

		private TransArticleComment CreateTransArticleFeature(DbFeature feature, FeaturesOperations operation)
		{
			Trace.Trc("Plugin.BrareVik: CreateTransArticleFeature");
			TransArticleComment transArticleComment = null;
			DbArticleComment dbFeatureComment = null;
			// Comments are cached in allComments by ID. A feature without a comment ID uses the
			// shared ArticleFeatureComment. If no comment is available, FeatureFailedException is
			// thrown.
			if (feature.CommentId > 0)
			{
				if (!this.allComments.ContainsKey(feature.CommentId) ||
					this.allComments[feature.CommentId] == null)
				{
					// add comment to feature lists
					this.allComments[feature.CommentId] = this._bl.DB.GetArticleCommentByID(feature.CommentId);
				}

				dbFeatureComment = this.allComments[feature.CommentId];
			}
			else
			{
				dbFeatureComment = ArticleFeatureComment;
			}

			if (dbFeatureComment != null)
			{
				transArticleComment = new TransArticleComment();
				// A copy is made so that the "+"/"-" description prefix does not change the cached
				// comment shared by other features.
				transArticleComment.Data = (DbArticleComment)dbFeatureComment.GetACopy();
				transArticleComment.Data.Description = $"{((operation == FeaturesOperations.Add) ? "+" : "-")}{feature.Description}";
				// store feature reference id and operation (add/subtract) to be able to reflect changes in db
				transArticleComment.SetCustomField(fldNameFeatureId, feature.Id);
				transArticleComment.SetCustomField(fldNameFeatureOperation, operation);
				transArticleComment.SetCustomField(fldNameFeatureAmount, feature.Price);
			}
			else
			{
				throw new FeatureFailedException(feature.Description);
			}


			Trace.Trc("Plugin.BrareVik: Feature added {0}", transArticleComment.GetDescription(_bl));

			return transArticleComment;
		}

		private void CleanArticleFeatures(TransArticle transArticleMain)
		{
			Trace.Trc("Plugin.BrareVik: CleanTransArticleFeature");

			foreach (TransArticleComment ttt in transArticleMain.GetItems(TransItem.ItemTypes.TransArticleComment, true))
			{
				// Comments that are already deleted (DeleteOperatorID > 0) are left in place. Only
				// live feature comments are removed.
				if (this.IsArticleFeature(ttt) && ttt.DeleteOperatorID <= 0)
				{
					Trace.Trc("Plugin.BrareVik: Feature removed {0}", ttt.GetDescription(_bl));
					transArticleMain.RemoveItem(ttt);
				}
			}

			foreach (TransArticle ttt in transArticleMain.GetItems(TransItem.ItemTypes.TransArticle, true))
			{
				if (this.IsArticleFeatureAddition(ttt))
				{
					Trace.Trc("Plugin.BrareVik: Feature adjustment removed {0}, total:{1}", ttt.GetDescription(_bl), ttt.GetTotalPrice(_bl));
					transArticleMain.RemoveItem(ttt);
					if (transArticleMain.OwnerMenu != null)
					{
						// restore original flag value of the menu
						object originalValue = ttt.GetCustomField(fldNameQuantityNotChangeableOriginalValue);
						// When no original value was saved, the menu flag stays as it is.
						if (originalValue != null)
							transArticleMain.OwnerMenu.QuantityNotChangeable = SafeConvert.ToBoolean(originalValue);
					}
				}
			}
		}

		private bool IsArticleFeature(TransItem transItem)
		{
			// A feature comment is recognised by its stored amount custom field. Any item carrying
			// that field counts as one.
			return (transItem.GetCustomField(fldNameFeatureAmount) != null);
		}

		private bool HasArticleFeatures(TransItem transItem)
		{
			bool hasFeatures = false;
			foreach (TransArticleComment com in transItem.GetItems<TransArticleComment>())
			{
				if (this.IsArticleFeature(com))
				{
					hasFeatures = true;
					break;
				}
			}
			return hasFeatures;
		}

		private bool IsArticleFeatureAddition(TransItem transItem)
		{
			return (transItem.GetCustomField(fldNameFeatureAdjustementArticle) != null);
		}

		private void Pm_OnBeforeCalculateTransTotal(Transaction transaction, ref decimal subtotal, ref bool processed)
		{
			bool isNumGuestsAutoCalc = false;

			// BinarySearch relies on OtherFields being sorted in the order NonStandardField
			// compares. When the field is missing, auto calculation stays off.
			var otherFieldValueIndex = this._bl.DB.Shop.OtherFields.BinarySearch(new NonStandardField("GUESTS_NUM_AUTO_CALCULATION", 0));
			if (otherFieldValueIndex >= 0)
			{
				isNumGuestsAutoCalc = SafeConvert.ToBoolean(this._bl.DB.Shop.OtherFields[otherFieldValueIndex].Value);
			}

			if (isNumGuestsAutoCalc)
			{
				decimal lunchValue = 0;
				var items = transaction.GetItems(TransItem.ItemTypes.TransArticle, true).OfType<TransArticle>().ToList();

				// A transaction with an expense note article keeps its guest count as it is.
				if (items.Any(o => o.Data.ID == this._bl.DB.SystemParameters.ExpenseNoteArticleID))
					return;

				foreach (var item in items)
				{
					if (item.Deleted || item.IsNotification)
						continue;

					// Example: two items at LunchValue 0.5 plus one at 1 give 2.0, so GuestsNum is
					// 2. decimal.Round uses banker's rounding, so 2.5 becomes 2.
					lunchValue += item.GetSafeQuantity(_bl) * item.Data.LunchValue;
				}

				transaction.GuestsNum = (int)decimal.Round(lunchValue);
			}
		}

		internal void LogFunction(string functionNumber, string text)
		{
			// Logging only happens when the advanced front-end log method was found. Otherwise the
			// call does nothing.
			if (this.advancedFELogCreateLogMethod != null)
			{
				this.advancedFELogCreateLogMethod.Invoke(this.advancedFELogPlugin, new[] { functionNumber, text });
			}
		}
	}
}
