/*
 * Lets an operator move promotions between an active and an inactive list in a modal form, and
 * writes each move to the central database as a validity override for the current shop. The
 * constructor builds and sets up the form once. ManagePromotions loads both dictionaries, fills
 * the two list boxes, shows the dialog and, on OK, compares what each list box holds with the
 * dictionary loaded beforehand. Active entries come from BL.PRM.Promotions filtered by IsValid.
 * Inactive entries are the central valid, visible promotions that are not already active. The form
 * is disposed at the end of ManagePromotions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using DataClasses = QUAVORIX.Core.DataClasses;

namespace Plugin.BrareVik.Frontend
{
	public class PromotionsManager
	{
		private readonly BLogic BL;
		private readonly PromotionsForm form;
		/// <summary>
		/// Both dictionaries are keyed by promotion ID and rebuilt by LoadPromotions; after the
		/// dialog they serve as the baseline that shows which promotions the user moved.
		/// </summary>
		private Dictionary<int, DataClasses.DbPromotion> activePromotions;
		private Dictionary<int, DataClasses.DbPromotion> inactivePromotions;
		
		public PromotionsManager(BLogic BL)
		{
			this.BL   = BL;
			this.form = new PromotionsForm();
			form.SetupForm();
		}

		public void ManagePromotions()
		{
			LoadPromotions();
			FillListBox(form.lbxActivePromotions, activePromotions);
			FillListBox(form.lbxInactivePromotions, inactivePromotions);

			//manage promotions
			if(form.ShowDialog() == DialogResult.OK)
			{
				//activate promotions moved to the active list
				for(int i = 0; i < form.lbxActivePromotions.Count; i++)
				{
					int promotionID = form.lbxActivePromotions[i].ItemID;
					// An ID shown as active but missing from the baseline was moved by the user,
					// so it becomes valid from today with no end date; promotions left where they
					// were get no database write.
					if(!activePromotions.ContainsKey(promotionID))
						OverrideValidity(promotionID, DateTime.Now.Date, null);
				}

				//deactivate promotions moved to the inactive list
				for(int i = 0; i < form.lbxInactivePromotions.Count; i++)
				{
					int promotionID = form.lbxInactivePromotions[i].ItemID;
					// Setting valid_to to yesterday's date, with an open start, makes a promotion
					// moved to the inactive list invalid from today.
					if(!inactivePromotions.ContainsKey(promotionID))
						OverrideValidity(promotionID, null, DateTime.Now.Date.AddDays(-1));
				}

				// This runs only when the dialog is confirmed, after every override has been
				// attempted.
				BL.DB.ActivateLocalDB();
			}
			form.Dispose();
		}

		private void LoadPromotions()
		{
			//store current valid promotions
			string select = @"SELECT id,
									 code,
									 description
                              FROM promotions
                              WHERE is_valid = 1
                              AND visibility_criteria_id IN (:VisibilityList)";

			// The :VisibilityList placeholder must be replaced with the shop's visibility list
			// before the query can run.
			SqlHelper.SubstituteVisibilityList(ref select, BL.DB.VisibilityList);
			var promotions = BL.DB.CentralDbSelectDataTable(select);

			activePromotions = new Dictionary<int, DataClasses.DbPromotion>();
			if(BL.PRM.Promotions != null)
			{
				foreach(var promotion in BL.PRM.Promotions)
				{
					// The first promotion with a given ID wins, and later duplicates are skipped
					// so Add cannot throw.
					if(IsValid(promotion) && !activePromotions.ContainsKey(promotion.ID))
						activePromotions.Add(promotion.ID, promotion);
				}
			}

			//store current inactive promotions
			inactivePromotions = new Dictionary<int, DataClasses.DbPromotion>();
			foreach(DataRow row in promotions.Rows)
			{
				int id = SafeConvert.ToInt32(row["id"]);

				//ignore active promotions
				if(activePromotions.ContainsKey(id)) continue;

				DataClasses.DbPromotion promotion = new DataClasses.DbPromotion();
				promotion.ID          = id;
				promotion.Code        = SafeConvert.ToString(row["code"]);
				promotion.Description = SafeConvert.ToString(row["description"]);
				inactivePromotions.Add(id, promotion);
			}
		}

		private bool IsValid(DataClasses.DbPromotion promotion)
		{
			DateTime date = BL.BookkeepingDate;

			// When override validities exist, only they decide; otherwise the promotion's own date
			// range and day-time validities are used.
			if(promotion.PromotionValiditiesOverride != null && promotion.PromotionValiditiesOverride.Length > 0)
			{
				DateTime localtime  = BL.SystemTime;

				// Example: a system time of 14:30:15 gives 14*3600+30*60+15 = 52215 seconds, so
				// dateTime is the transaction's bookkeeping date at 14:30:15.
				int secondsOfDay = localtime.Hour * 3600 + localtime.Minute * 60 + localtime.Second;
				var dateTime = BL.CurrentTransaction.BookkeepingDate.AddSeconds(secondsOfDay);
				bool local_p_valid=false;
				foreach(var validPromotion in promotion.PromotionValiditiesOverride)
				{
					//check if the BookkeepingDate is in range of promotion
					if(validPromotion.ValidFrom <= BL.CurrentTransaction.BookkeepingDate && 
						validPromotion.ValidTo >= BL.CurrentTransaction.BookkeepingDate)
					{
						//check time validility,  day time validities
						if(validPromotion.StartTime < 0)
						{
							//All Day
							local_p_valid = true;
						}
						else
						{
							// Hourly
							local_p_valid |= dateTime.IsDateTimeInPeriod(validPromotion.DayOfWeek, 
								validPromotion.StartTime, validPromotion.EndTime);
						}
					}
				}

				return local_p_valid;
			}
			else
			{
				//check if the BookkeepingDate is in range of promotion
				if(promotion.ValidFrom > date) return false;
				if(promotion.ValidTo   < date) return false;

				//check time validility,  day time validities
				if(promotion.DayTimeValidities == null || promotion.DayTimeValidities.Length == 0) return true;

				return BL.CurrentTransaction.IsDayTimeValid(BL, promotion.DayTimeValidities);
			}
		}

		private void FillListBox(PosListBox listBox, Dictionary<int, DataClasses.DbPromotion> promotions)
		{
			// The header row has ItemID 0 and is not selectable, so it can never be read back as a
			// promotion.
			PosListBoxItem headerItem = new PosListBoxItem(0, 0, 0, false)
			{
				Font = new Font("Arial", 15, FontStyle.Bold),
				BackColor = Color.Khaki,
				DrawTopLine = true,
				ItemID = 0,
			};
			headerItem.AddItemCell(new PosListBoxItemCell(Trl.T("Code"), ContentAlignment.MiddleLeft, 50));
			headerItem.AddItemCell(new PosListBoxItemCell(Trl.T("Description"), ContentAlignment.MiddleLeft, 50));
			headerItem.Selectable = false;

			listBox.Header = headerItem;

			// One font instance is shared by every promotion row.
			Font itemFont = new Font("Arial", 13, FontStyle.Bold);
			foreach(DataClasses.DbPromotion promotion in promotions.Values)
			{
				// ItemID is set to the promotion ID, which ManagePromotions reads back to find
				// moved promotions.
				PosListBoxItem posItem = new PosListBoxItem(1, promotion.ID, 0, true)
				{
					Font = itemFont,
					Description = promotion.Description
				};
				posItem.AddItemCell(new PosListBoxItemCell(promotion.Code, ContentAlignment.MiddleLeft, 50));
				posItem.AddItemCell(new PosListBoxItemCell(promotion.Description, ContentAlignment.MiddleLeft, 50));
				posItem.Selectable = true;
				posItem.Selected = false;
				posItem.ItemObject = promotion;

				listBox.AddItem(posItem);
			}
			// This scrolls to the last row and forces a repaint after all rows are added.
			listBox.ShowLastItem();
            listBox.Invalidate();
		}

		private void OverrideValidity(int promotionID, DateTime? validFrom, DateTime? validTo)
		{
			try
			{
				Trace.Trc("Override promotion validity for shop code '{0}' and promotion ID '{1}'. New validity from {2} to {3}", BL.DBM.ShopCode, promotionID, validFrom.HasValue ? validFrom.Value.ToShortDateString() : "null", validTo.HasValue ? validTo.Value.ToShortDateString() : "null");

				// Deleting before inserting leaves at most one row per promotion and shop written
				// by this method; a null bound is passed through SqlHelper.ToCharNull.
				string delete = string.Format("DELETE FROM promotion_shop_validities WHERE promotion_id = {0} AND shop_id = {1}", promotionID, BL.DB.Shop.ID);
				BL.DB.CentralDbExecuteNonQuery(delete);

				int id = BL.DB.CentralDbGetNextVal("promotion_shop_validities");
				string insert = string.Format("INSERT INTO promotion_shop_validities (id, promotion_id, shop_id, valid_from, valid_to) VALUES ({0}, {1}, {2}, {3}, {4})", id, promotionID, BL.DB.Shop.ID, SqlHelper.ToCharNull(validFrom), SqlHelper.ToCharNull(validTo));
				BL.DB.CentralDbExecuteNonQuery(insert);
			}
			catch(Exception ex)
			{
				Trace.Trc("Error overriding validity for promotion ID {0}", promotionID);
				Trace.LogException(ex);
			}
		}
	}
}
