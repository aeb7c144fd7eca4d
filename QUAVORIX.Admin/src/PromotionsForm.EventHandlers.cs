/*
 * Handlers and checks for the promotions form. They show, hide or enable grids, panels and editors
 * from checkboxes and combos, and set defaults on new grid rows. They keep item and action rows
 * consistent by locking, greying and emptying the cells that a row's item kind or action does not
 * use. The data controller hooks feed in here: CustomizeSearch adds date and article conditions to
 * the search SQL, and AssignUnboundedControls reruns the visibility handlers after records are
 * shown. The before-insert and before-update hooks validate the variable barcode fields and the
 * actions of every selected record. The actionFields table is shared by the editor, drawing and
 * value-change handlers of the actions grid, and itemKeyFields is shared by the item and simple
 * action grids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Admin.StandardForms.Extensions;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
	public partial class PromotionsForm : FormBase
	{
		#region Events & Overrides
		/// <summary>
		/// These four controls follow this box only while the subsidized box is unchecked. When
		/// that box is checked, this handler changes nothing, and the controls keep the visibility
		/// that chkApplyToSubsidizedCustomers_CheckedChanged gave them.
		/// </summary>
		private void chkApplyToRegisteredCustomers_CheckedChanged(object sender, EventArgs e)
		{
			if (!chkApplyToSubsidizedCustomers.Checked)
			{
				grdCostCenters.Visible = chkApplyToRegisteredCustomers.Checked;
				chkCostCentersExcluded.Visible = chkApplyToRegisteredCustomers.Checked;
				grdCompanies.Visible = chkApplyToRegisteredCustomers.Checked;
				chkCompaniesExcluded.Visible = chkApplyToRegisteredCustomers.Checked;
			}
		}

		private void vwSimpleActions_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			GridView view = sender as GridView;
			// Every new simple action row starts with activation action 1.
			view.GetDataRow(e.RowHandle)["activation_action"] = 1;
		}

		/// <summary>
		/// Simple actions and item groups are alternatives. Checking the box shows only the simple
		/// actions grid; unchecking it shows the item groups grid, the actions tab, the
		/// suggested-sale editor and label, and the cheaper-articles box.
		/// </summary>
		private void chkUseSimpleActions_CheckedChanged(object sender, EventArgs e)
		{
			grdPromotionSimpleActions.Visible = chkUseSimpleActions.Checked;
			grdPromotionItemGroups.Visible = !chkUseSimpleActions.Checked;
			tabActions.PageVisible = !chkUseSimpleActions.Checked;
			edSuggestedSaleRemainingArt.Visible = !chkUseSimpleActions.Checked;
			lblSuggestedSaleRemainingArt.Visible = !chkUseSimpleActions.Checked;
			chkApplyToCheaperArticles.Visible = !chkUseSimpleActions.Checked;
		}
		
		/// <summary>
		/// Overridable field name. This file only returns it and does not read it.
		/// </summary>
		protected virtual string ShopCodeFieldName
		{
			get { return "code"; }
		}
		
		/// <summary>
		/// Narrows the controller's search SQL by the entered validity dates and by the articles
		/// typed into the simple action and item grids. Each date bound keeps promotions whose own
		/// bound is NULL or lies inside the entered one.
		/// </summary>
		private void dbController_CustomizeSearch(SqlParser sql)
		{
			// valid_from must be NULL or on or after the entered start. SqlHelper.ToChar turns the
			// value into SQL text.
			if (this.edValidFrom.DbValue != DBNull.Value)
				sql.Conditions += " AND (valid_from IS NULL OR valid_from >=" + SqlHelper.ToChar(this.edValidFrom.DbValue) + ")";
			if (this.edValidTo.DbValue != DBNull.Value)
				sql.Conditions += " AND (valid_to IS NULL OR valid_to <=" + SqlHelper.ToChar(this.edValidTo.DbValue) + ")";
			string activationArts = "";
			// Rows without a data row, and articles that SafeConvert turns into 0, are skipped.
			for (int i = 0; i < vwPromotionSimpleActions.RowCount; i++)
			{
				DataRow row = vwPromotionSimpleActions.GetDataRow(i);
				if (row != null)
				{
					int articleID = SafeConvert.ToInt32(row["article_id"]);
					if (articleID != 0)
						activationArts += articleID.ToString() + ",";
				}
			}
			#region search in item groups
			// The first child table of each item group record holds its items, and their article
			// IDs join the same comma list.
			for (int j = 0; j < grdPromotionItemGroups.DataSource.RecordCount; j++)
			{
				DbDataTable table = grdPromotionItemGroups.DataSource.GetRecord(j).GetTable(0);
				for (int i = 0; i < table.RecordCount; i++)
				{
					int articleID = SafeConvert.ToInt32(table.GetRecord(i)["article_id"]);
					if (articleID != 0)
						activationArts += articleID.ToString() + ",";
				}
			}
			#endregion

			// Example: simple action articles 12 and 0 and item article 7 build "12,7,", which is
			// trimmed to "12,7". The search then keeps promotions whose item groups or simple
			// actions contain any of these articles. Both subqueries sit inside one parenthesis,
			// so the pair is ANDed with the other conditions as a whole.
			if (activationArts != "")
			{
				activationArts = activationArts.Substring(0, activationArts.Length - 1);
				sql.Conditions += string.Format(" AND (p.id IN (SELECT DISTINCT ig.promotion_id FROM promotion_items i JOIN promotion_item_groups ig ON ig.id=i.promotion_item_group_id WHERE i.article_id IN ({0}))  OR p.id IN (SELECT DISTINCT promotion_id FROM promotion_simple_actions WHERE article_id in ({0})) )", activationArts);
			}
		}

		private void vwPromotionExclusions_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			DataRow row = vwPromotionExclusions.GetDataRow(e.RowHandle);
			if (row == null) return;
			// New exclusion rows default to BlockPromotion. The null check covers a handle that
			// has no data row.
			row["exclusion_behavior"] = (int)QUAVORIX.Core.DataClasses.DbPromotion.ExclusionBehavior.BlockPromotion;
		}

		/// <summary>
		/// Finds the view and the cell under the mouse, and builds a SuperTip titled with the
		/// column caption for the item groups columns no_item_mix, multiplier and quantity, and for
		/// the exclusions column exclusion_behavior. Every early return inside the try still passes
		/// through finally, which sets e.Info to the local info. That value is null in those cases,
		/// so no tip is shown.
		/// </summary>
		private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (e.SelectedControl != grdPromotionExclusions && e.SelectedControl != grdPromotionItemGroups) // this is necessary if you have two or more grids with tooltips
				return;
			GridControl gridControl = e.SelectedControl as GridControl;
			if (gridControl == null) return;
			ToolTipControlInfo info = null;
			try
			{
				GridView gridView = gridControl.GetViewAt(e.ControlMousePosition) as GridView;
				if (gridView == null) return;
				GridHitInfo hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);
				if (hitInfo.InRowCell)
				{
					string tipText;
					if (gridControl == grdPromotionItemGroups)
					{
						// Field names are compared lower-cased. Multiplier and quantity share one
						// explanatory text.
						switch (hitInfo.Column.FieldName.ToLower())
						{
							case "no_item_mix":
								tipText = Trl.T("If this flag is set to true, the lines of the group cannot be mixed for the promotion evaluation\n" +
								"So, based on the from and to quantity, only groups of the same item (article or menu) are considered.\n"+
								"In case of an article group, also the articles within the group will not be mixed");
								break;
							case "multiplier":
							case "quantity":
							tipText = Trl.T("To determine the factor (amount necessary to meet the requirements 'From Quantity' 'To Quantity') for this line,\n" +
								"you need to divide the 'Multiplier' field for the field 'Divisor'.\n" +
								"\n" +
							"Example 1:\n" +
								"If the field 'From Quantity' is 1 the field 'Multiplier' is 1 and the field 'Divisor' is 1.\n" +
								"1 (Multiplier) / 1 (Divisor) = 1, then is necessary only an article for this group to activate a promo\n" +
								"((Factor) 1  >= 1 (From quantity)\n" +
								"\n"+
								"Example 2:\n" +
								"If the field 'From Quantity' is 1 the field 'Multiplier' is 1 and the field 'Divisor' is 2.\n" +
								"1 (Multiplier) / 2 (Divisor) = 0.5, then are necessary two articles for this group to activate a promo\n" +
								"((Factor) 0.5  < 1 (From quantity) but (Factor) 0.5  X 2  >= 1 (From quantity))\n" +
								"\n"+
								"Example 3:\n"+
								"If the field 'From Quantity' is 1 the field 'Multiplier' is 3 and the field 'Divisor' is 2.\n" +
								"3 (Multiplier) / 2 (Divisor) = 1.5, then is necessary an article for this group to activate one time the promo\n" +
								"((Factor) 1,5  >= 1 (From quantity)) but if you sell two articles, the promo is activate three times\n"+
								"((Factor)    3  >= 1 (X 3) (From quantity))\n"+
								"\n"+
								"Example 4:\n" +
								"If the article is a weight article, the field 'From Quantity' is 1 the field 'Multiplier' is 10 and the field 'Divisor' is 1.\n" +
								"10 (Multiplier) / 1 (Divisor) = 10 (the basic unit is the KG = 1000g/10 = 100g), then is necessary an article of 100g for this group to activate one time the promo\n"+
								"if are sold 400g the promo is activated 4 times\n");
								break;
							default:
								e.Info = null;
								return;
						}
					}
					else if (gridControl == grdPromotionExclusions)
					{
						if (hitInfo.Column.FieldName.ToLower() != "exclusion_behavior")
						{
							e.Info = null;
							return;
						}
						tipText = Trl.T("Possible values are:\nExclude articles - The articles used in the owner promotion, will not considered by the promotion in this line.\nBlock promotion  - If the owner promotion was already activated, the promotion in this line will not activate.");
					}
					else
					{
						e.Info = null;
						return;
					}
					// The tip is tied to the hovered cell's row handle and column. The same text
					// is set as the plain tip and as the SuperTip contents, and ToolTipType
					// selects the SuperTip.
					info = new ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell"), tipText, hitInfo.Column.Caption);
					info.SuperTip = new SuperToolTip();
					SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
					args.Title.Text = hitInfo.Column.Caption;
					args.Title.Image = Properties.Resources.About;
					args.Contents.Text = tipText;
					info.SuperTip.Setup(args);
					info.ToolTipType = ToolTipType.SuperTip;
				}
			}
			finally
			{
				e.Info = info;
			}
		}

		private void dbController_ClearExtraControls()
		{
			// Restores the combo's full list. ID 0 removes an item only if one carries ID 0.
			this.RefreshExcludedPromotionsCombo(0);
		}

		/// <summary>
		/// The full list of promotions is kept in the repository item's Tag. Each call restores it
		/// and then drops the single item whose ID equals the given promotion, so a promotion is
		/// not offered as an exclusion of itself. Nothing changes if the combo, its Tag or the list
		/// is missing.
		/// </summary>
		private void RefreshExcludedPromotionsCombo(int excludedPromotionID)
		{
			GridComboBox cb = grdPromotionExclusions.RepositoryItems["EXCLUDED_PROMOTION_ID"] as GridComboBox;
			if (cb != null && cb.Tag != null)
			{
				List<ImageComboBoxItem> source = cb.Tag as List<ImageComboBoxItem>;
				if (source != null)
				{
					cb.Items.Clear();
					cb.Items.AddRange(source); //all, because we "removing" one(when edit the new line we are editing, and a front promotion is inserted at same time, the wanted behavior is show both new front promotions)
					for (int i = 0; i < source.Count; i++)
					{
						if (((DbComboBoxValue)source[i].Value).ID == excludedPromotionID)
						{
							// RemoveAt(i) uses the source index, which is valid because Items was
							// just refilled from source in the same order.
							cb.Items.RemoveAt(i); //remove the actual promotion from the list of the promotion to exclude in the dropdown list.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// With more than one record shown, no promotion is removed from the exclusions combo; with
		/// a single record, that record's own ID is removed. The handlers are then rerun with null
		/// arguments so the panels match the loaded values.
		/// </summary>
		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			if (table.RecordCount > 1)
			{
				this.RefreshExcludedPromotionsCombo(0);
			}
			else
			{
				DbDataRecord record = table.GetRecord(0);
				this.RefreshExcludedPromotionsCombo(record.ID);
			}
			
			
			// Variable barcode goes first because it sets the panel layout.
			// chkBarcodeIncludeDiscount_CheckedChanged reads chkVariableBarcode.Checked itself.
			chkVariableBarcode_CheckedChanged(null, null);
			chkIncludeStarting_CheckedChanged(null, null);
			chkIncludeExpiration_CheckedChanged(null, null);
			chkBarcodeIncludeDiscount_CheckedChanged(null, null);
			CheckMaxPromosPerMarkerVisibility();
		}

		private void chkVariableBarcode_CheckedChanged(object sender, EventArgs e)
		{
			// The fixed barcodes group and the variable barcode panel are shown one at a time.
			bool variableBarcode = chkVariableBarcode.Checked;
			this.grpBarcodes.Visible = !variableBarcode;
			this.pnlVariableBarcode.Visible = variableBarcode;
			SetVariableBarcodePanelsLayout();
		}

		private void chkIncludeStarting_CheckedChanged(object sender, EventArgs e)
		{
			// A disabled box keeps its editors disabled even when it is checked.
			bool includeStarting = chkIncludeStarting.Enabled && chkIncludeStarting.Checked;
			this.lblBarcodeStartingDate.Enabled = includeStarting;
			this.edBarcodeStartingDate.Enabled = includeStarting;
			this.lblBarcodeStartingDays.Enabled = includeStarting;
			this.edBarcodeStartingDays.Enabled = includeStarting;
		}
		
		private void chkIncludeExpiration_CheckedChanged(object sender, EventArgs e)
		{
			bool includeExpiration = chkIncludeExpiration.Enabled && chkIncludeExpiration.Checked;
			this.lblBarcodeExpirationDate.Enabled = includeExpiration;
			this.edBarcodeExpirationDate.Enabled = includeExpiration;
			this.lblBarcodeExpirationDays.Enabled = includeExpiration;
			this.edBarcodeExpirationDays.Enabled = includeExpiration;
		}
		
		/// <summary>
		/// Returns true only when the article ID is positive, the article and its measure unit are
		/// both found, and MEASURE_UNIT_TYPE reads "1". Any missing link gives false.
		/// </summary>
		private bool IsCountedArticle(object articleIdValue)
		{
			int articleID = SafeConvert.ToInt32(articleIdValue);
			if (articleID <= 0)
				return false;
			DbDataRecord article = Globals.SelectRecord("articles", articleID);
			if (article == null)
				return false;
			DbDataRecord measureUnit = Globals.SelectRecord("measure_units", SafeConvert.ToInt32(article["MEASURE_UNIT_ID"]));
			if (measureUnit == null)
				return false;
			return measureUnit["MEASURE_UNIT_TYPE"].ToString() == "1";
		}
		
		private void chkBarcodeIncludeDiscount_CheckedChanged(object sender, EventArgs e)
		{
			// The discount editors need both the variable barcode box and the include-discount box
			// checked.
			bool barcodeDiscount = chkVariableBarcode.Checked && chkBarcodeIncludeDiscount.Checked;
			this.lblBarcodeDiscountType.Enabled = barcodeDiscount;
			this.cbBarcodeDiscountType.Enabled = barcodeDiscount;
			this.lblBarcodeDiscountValue.Enabled = barcodeDiscount;
			this.edBarcodeDiscountValue.Enabled = barcodeDiscount;
		}
		/// <summary>
		/// The numbers match the item values 1 to 4 that InitializeVariableBarcodePromotions gives
		/// the type combo. 0 has no combo item.
		/// </summary>
		enum VariableBarcodeType
		{
			NoVariableCode  = 0,
			QRcode          = 1,
			EAN13           = 2,
			ITF14           = 3,
			CODE39          = 4
		}
		private void InitializeVariableBarcodePromotions()
		{
			// Each item's value is the VariableBarcodeType number, and
			// SetVariableBarcodePanelsLayout casts it back. The simple panel is moved to the QR
			// panel's position because only one of the two is shown at a time.
			this.cbVariablePromoType.Properties.Items.AddRange(new object[] { new ImageComboBoxItem("QR code", 1, -1), new ImageComboBoxItem("EAN13", 2, -1), new ImageComboBoxItem("ITF-14", 3, -1), new ImageComboBoxItem("CODE39", 4, -1)});
			this.pnlVariableBarcodeSimple.Left = this.pnlVariableBarcodeQRcode.Left;
		}
		private void cbVariablePromoType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The layout is refreshed first, so the Visible test below reflects the new type.
			SetVariableBarcodePanelsLayout();
			// The fixed part is cleared when the type changes because each type needs a different
			// format. This is skipped when FormBase.IsCalledByAQuavorixRoutine() is true.
			if (edVariableBarcodeFixedPart.Visible && !FormBase.IsCalledByAQuavorixRoutine())
				edVariableBarcodeFixedPart.Text = "";
		}
		/// <summary>
		/// With no type chosen, the fixed-part label and editor and both panels are hidden.
		/// Otherwise QR shows its own panel and every other type shows the simple panel. The label
		/// takes the hint at index type minus 1; for example, type 3 (ITF14) reads index 2, "3
		/// digits".
		/// </summary>
		private void SetVariableBarcodePanelsLayout()
		{
			bool isVisible = (cbVariablePromoType.DbValue != DBNull.Value);
			this.lblVariableBarcodeFixedPart.Visible = isVisible;
			this.edVariableBarcodeFixedPart.Visible = isVisible;
			if (isVisible)
			{
				bool isQRcode = ((VariableBarcodeType)cbVariablePromoType.DbValue == VariableBarcodeType.QRcode);
				pnlVariableBarcodeQRcode.Visible = isQRcode;
				pnlVariableBarcodeSimple.Visible = !isQRcode;
				string[] charactersText = { "8, 12, 13, 14 characters", "2 digits", "3 digits", "4-16 characters" };
				lblVariableBarcodeFixedPart.Text = string.Format("Fixed part ( {0} )", charactersText[((int)cbVariablePromoType.DbValue) -1]);
			}
			else
			{
				pnlVariableBarcodeQRcode.Visible = false;
				pnlVariableBarcodeSimple.Visible = false;
			}
		}
		/// <summary>
		/// Runs only when GENERATE_VARIABLE_BARCODE is set. A type of 0 or less fails with a prompt
		/// to choose a type. The fixed part is left-padded with zeros and written back into the
		/// record before it is checked, so the padded text stays in the record even when the check
		/// fails. Then the threshold-amount discount type needs a positive threshold. Each failure
		/// shows its own message and returns false.
		/// </summary>
		private bool CheckVariableBarcodeFields(DbDataRecord record)
		{
			bool isInputFormatOK = true;
			if (SafeConvert.ToBoolean(record["GENERATE_VARIABLE_BARCODE"]))
			{
				int type = SafeConvert.ToInt32(record["VARIABLE_BDC_PROMO_TYPE"]);
				if (type > 0)
				{
					VariableBarcodeType barcodeType = (VariableBarcodeType)type;
					string fixedPart = SafeConvert.ToString(record["VARIABLE_BCD_FIXEDPART"]);
					switch (barcodeType)
					{
						case VariableBarcodeType.QRcode:
							isInputFormatOK = true;
							break;
						case VariableBarcodeType.EAN13:
							// Example: "7" becomes "07" and passes. "123" is longer than 2, is not
							// padded, and fails the length test.
							fixedPart = fixedPart.PadLeft(2, '0');
							record["VARIABLE_BCD_FIXEDPART"] = fixedPart;
							isInputFormatOK = (fixedPart.Length == 2 && fixedPart.All(Char.IsNumber));
							break;
						case VariableBarcodeType.ITF14:
							// ITF14 needs exactly 3 digits, so "5" becomes "005".
							fixedPart = fixedPart.PadLeft(3, '0');
							record["VARIABLE_BCD_FIXEDPART"] = fixedPart;
							isInputFormatOK = (fixedPart.Length == 3 && fixedPart.All(Char.IsNumber));
							break;
						case VariableBarcodeType.CODE39:
							// Code 39 is a linear, alpha-numeric barcode symbology. It has only 2 elements: bars and spaces. 
							// Code 39 Symbology is capable of encoding 26 letters, 10 digits, and 7 special characters {(space), $, %, ., /, + and – (Hyphen)}.
							fixedPart = fixedPart.PadLeft(4, '0');
							// Code 39 accepts 4 to 16 characters: uppercase letters, digits and
							// the listed symbols. For example, "ab" is padded to "00ab" and fails
							// because its letters are lowercase.
							record["VARIABLE_BCD_FIXEDPART"] = fixedPart;
							isInputFormatOK = (fixedPart.Length >= 4 && fixedPart.Length <= 16 && fixedPart.All(
								ch => { return char.IsLetter(ch) && char.IsUpper(ch) || char.IsNumber(ch) || new char[] { ' ', '-', '$', '%', '.', '/', '+' }.Contains(ch); } )); 
							break;
						case VariableBarcodeType.NoVariableCode:
						default:
							isInputFormatOK = true;
							break;
					}
					// The threshold is checked only after the format passes, so one record shows
					// at most one message.
					if (isInputFormatOK)
					{
						if (SafeConvert.ToInt32(record["BARCODE_DISCOUNT_TYPE"]) == (int)QUAVORIX.Core.DataClasses.DbPromotion.BarcodeDiscountTypes.TresholdAmount)
						{
							// if type == custom, check the threshold value
							if (record["BARCODE_DISCOUNT_TRESHOLD"] != DBNull.Value && (decimal)record["BARCODE_DISCOUNT_TRESHOLD"] > 0)
							{
								isInputFormatOK = true;
							}
							else
							{
								isInputFormatOK = false;
								QUAVORIXMessageBox.Show(Trl.T("The threshold for the barcode discount value must be bigger than zero"));
							}
						}
					}
					else
						QUAVORIXMessageBox.Show(Trl.T("The provided variable barcode fixed part is not in the correct format"));
				}
				else
				{
					isInputFormatOK = false;
					QUAVORIXMessageBox.Show(Trl.T("Please choose a variable barcode type"));
				}
			}
			return isInputFormatOK;
		}
		
		/// <summary>
		/// Stops at the first failing record, so a save shows at most one barcode message. Null
		/// records are skipped.
		/// </summary>
		private bool CheckVariableBarcodeFieldsInSelectedRecords()
		{
			for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
			{
				DbDataRecord record = dbController.SelectedRecords.GetRecord(i);
				if (record != null && !CheckVariableBarcodeFields(record))
					return false;
			}
			return true;
		}
		
		private bool PromotionsForm_BeforeActionUpdate()
		{
			// Update and insert share the same barcode validation and return its result.
			return CheckVariableBarcodeFieldsInSelectedRecords();
		}

		private bool PromotionsForm_BeforeActionInsert()
		{
			return CheckVariableBarcodeFieldsInSelectedRecords();
		}
		private void btnComplexItemsFilters_Click(object sender, EventArgs e)
		{
			this.OpenForm(typeof(PromoItemsComplexFiltersForm));
		}
		
		private void cbBarcodeDiscountType_EditValueChanged(object sender, EventArgs e)
		{
			// The threshold panel is shown only for the threshold-amount type. A null sender or an
			// empty selection leaves it unchanged.
			if (sender != null && ((DbComboBox)sender).SelectedItem != null)
			{
				int discountType = (int)((DbComboBox)sender).SelectedItem.Value;
				this.pnlThreshold.Visible = (discountType == (int)QUAVORIX.Core.DataClasses.DbPromotion.BarcodeDiscountTypes.TresholdAmount);
			}
		}
		
		private void PromotionsForm_Load(object sender, EventArgs e)
		{
			this.cbGroup.SetAsComboForGroups();
		}

		private void PromotionsForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
		{
			// Search results are sorted on CODE in alphanumeric mode.
			this.ApplySpecialSortToSearchGrid("CODE", DbSortMode.Alphanumeric);
		}

		/// <summary>
		/// The fields each promotion action uses (as the till's promotion engine reads them);
		/// the other cells of an action row stay empty.
		/// </summary>
		private static readonly Dictionary<int, string[]> actionFields = new Dictionary<int, string[]>
		{
			{ 1, new[] { "PROMOTED_AMOUNT" } },
			{ 2, new[] { "PROMOTED_AMOUNT", "FREE_ARTICLES", "DISCOUNT_ID", "PROMOTION_ITEM_GROUP_ID" } },
			{ 3, new[] { "PROMOTED_AMOUNT", "FREE_ARTICLES", "DISCOUNT_ID", "PROMOTION_ITEM_GROUP_ID" } },
			{ 4, new[] { "PROMOTED_AMOUNT", "DISCOUNT_ID", "PROMOTION_ITEM_GROUP_ID" } },
			{ 5, new[] { "PROMOTED_AMOUNT", "DISCOUNT_ID" } },
			{ 6, new[] { "PROMOTED_AMOUNT", "FREE_ARTICLES", "ARTICLE_ID" } },
			{ 7, new[] { "FREE_ARTICLES", "PROMOTION_ITEM_GROUP_ID", "ARTICLE_CAUSAL_ID" } },
			{ 8, new[] { "FREE_ARTICLES", "PROMOTION_ITEM_GROUP_ID", "ARTICLE_CAUSAL_ID" } },
			{ 9, new[] { "VOUCHER_PROMOTION_ID", "PROMOTION_TEXT", "PROMO_PICTURE_ID" } },
			{ actionPrintText, new[] { "PROMOTION_TEXT", "PROMO_PICTURE_ID" } }
		};

		/// <summary>The fields that name the item of a promotion item or simple action: one of them only.</summary>
		private static readonly string[] itemKeyFields = { "ARTICLE_ID", "MENU_ID", "GROUP_ID", "ITEM_COMPLEX_FILTER_ID" };

		/// <summary>
		/// A null row, and the ACTIVATION_ACTION column itself, are always usable. Any other field
		/// must be listed for the row's action number; a number missing from actionFields, such as
		/// 0 on an empty row, uses no fields. For example, action 5 allows PROMOTED_AMOUNT and
		/// DISCOUNT_ID, so its FREE_ARTICLES cell is locked and greyed.
		/// </summary>
		private static bool ActionUsesField(DataRow row, string fieldName)
		{
			if (row == null || string.Equals(fieldName, "ACTIVATION_ACTION", StringComparison.OrdinalIgnoreCase))
				return true;
			return actionFields.TryGetValue(SafeConvert.ToInt32(row["ACTIVATION_ACTION"]), out string[] fields) && fields.Contains(fieldName.ToUpper());
		}

		private static bool HasValue(DataRow row, string fieldName)
		{
			// A missing column, DBNull, empty text and "0" all count as no value, so an ID of 0
			// names nothing.
			return row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value && SafeConvert.ToString(row[fieldName]) != "" && SafeConvert.ToString(row[fieldName]) != "0";
		}

		/// <summary>
		/// An item row names one article, menu, group (with its letter) or complex filter; the
		/// unit and the weight go with an article only.
		/// </summary>
		private static bool ItemFieldEditable(DataRow row, string fieldName)
		{
			if (row == null)
				return true;
			fieldName = fieldName.ToUpper();
			// A key field stays editable only while no other key holds a value. For example, a row
			// with MENU_ID 5 locks ARTICLE_ID, GROUP_ID and ITEM_COMPLEX_FILTER_ID but not
			// MENU_ID.
			if (itemKeyFields.Contains(fieldName))
				return !itemKeyFields.Any(k => k != fieldName && HasValue(row, k));
			if (fieldName == "GROUP_LETTER")
				return HasValue(row, "GROUP_ID");
			if (fieldName == "UOM_UNIT_ID" || fieldName == "USE_WEIGHT")
				return HasValue(row, "ARTICLE_ID");
			return true;
		}

		private void vwPromotionActions_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GridView view = (GridView)sender;
			// Cancelling keeps the editor from opening on a cell the row's action does not use.
			e.Cancel = view.FocusedColumn != null && !CanEditActionCell(view.FocusedColumn.FieldName, view.FocusedRowHandle);
		}

		/// <summary>
		/// Overridable so a derived form can change which action cells are editable.
		/// </summary>
		protected virtual bool CanEditActionCell(string columnName, int rowHandle)
		{
			return ActionUsesField(vwPromotionActions.GetDataRow(rowHandle), columnName);
		}

		private void vwPromotionActions_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Cells the row's action does not use are greyed.
			if (!ActionUsesField(((GridView)sender).GetDataRow(e.RowHandle), e.Column.FieldName))
				e.Appearance.BackColor = System.Drawing.SystemColors.Control;
		}

		/// <summary>
		/// The combo is rebuilt each time this column takes focus, from the item groups held in
		/// memory, so unsaved groups appear too. Each item shows the group's CODE and carries its
		/// record ID.
		/// </summary>
		private void vwPromotionActions_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
			// The promo group combo lists the item groups of the shown promotion, saved or not.
			if (e.FocusedColumn == null || !string.Equals(e.FocusedColumn.FieldName, "PROMOTION_ITEM_GROUP_ID", StringComparison.OrdinalIgnoreCase) || !(e.FocusedColumn.ColumnEdit is RepositoryItemImageComboBox combo))
				return;
			combo.Items.Clear();
			DbDataTable groups = grdPromotionItemGroups.DataSource;
			for (int i = 0; groups != null && i < groups.RecordCount; i++)
				combo.Items.Add(new ImageComboBoxItem(SafeConvert.ToString(groups.GetRecord(i)["CODE"]), groups.GetRecord(i).ID, -1));
		}

		/// <summary>
		/// Example: switching an action from 2 to 5 empties FREE_ARTICLES and
		/// PROMOTION_ITEM_GROUP_ID and keeps PROMOTED_AMOUNT and DISCOUNT_ID. The union of all
		/// listed fields is rebuilt on each change, and columns the table lacks are skipped.
		/// </summary>
		private void vwPromotionActions_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// A new action empties the cells it does not use.
			if (!string.Equals(e.Column.FieldName, "ACTIVATION_ACTION", StringComparison.OrdinalIgnoreCase))
				return;
			DataRow row = ((GridView)sender).GetDataRow(e.RowHandle);
			if (row == null)
				return;
			foreach (string field in actionFields.Values.SelectMany(f => f).Distinct())
				if (row.Table.Columns.Contains(field) && !ActionUsesField(row, field))
					row[field] = DBNull.Value;
		}

		private void vwPromotionSimpleActions_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GridView view = (GridView)sender;
			// The simple actions grid and the items grid share the item-key locking rules.
			e.Cancel = view.FocusedColumn != null && !ItemFieldEditable(view.GetDataRow(view.FocusedRowHandle), view.FocusedColumn.FieldName);
		}

		private void vwPromotionItems_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GridView view = (GridView)sender;
			e.Cancel = view.FocusedColumn != null && !ItemFieldEditable(view.GetDataRow(view.FocusedRowHandle), view.FocusedColumn.FieldName);
		}

		private void vwPromotionItems_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			DataRow row = ((GridView)sender).GetDataRow(e.RowHandle);
			if (row == null) return;
			// A new item counts once (multiplier and divisor 1), by quantity, and is not excluded.
			row["EXCLUDED"] = 0;
			row["MULTIPLIER"] = 1;
			row["QUANTITY"] = 1;
			// USE_WEIGHT starts off, so the quantity is counted by pieces.
			row["USE_WEIGHT"] = 0;
		}

		private void vwPromotionItems_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Refilling on both row and column focus keeps the unit list matched to the focused
			// row's article.
			FillItemUnits((GridView)sender);
		}

		private void vwPromotionItems_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
			FillItemUnits((GridView)sender);
		}

		/// <summary>
		/// The unit combo of the focused item lists the units of its article's unit group.
		/// </summary>
		private void FillItemUnits(GridView view)
		{
			// With an article set, the units are limited to that article's unit group. Without
			// one, the extra condition is empty. The ID goes through SafeConvert.ToInt32 before it
			// is added to the SQL text.
			DataRow row = view.GetDataRow(view.FocusedRowHandle);
			if (row == null || !(grdPromotionItems.RepositoryItems["UOM_UNIT_ID"] is GridComboBox combo) || combo.ComboFillSql == null)
				return;
			combo.ComboFillSql.AdditionalConditions = HasValue(row, "ARTICLE_ID")
				? "AND uom_units.uom_group_id = (SELECT articles.uom_group_id FROM articles WHERE articles.id = " + SafeConvert.ToInt32(row["ARTICLE_ID"]) + ")"
				: "";
			combo.FillComboBox();
		}

		/// <summary>
		/// Runs while a value is being entered. For example, entering a MENU_ID empties ARTICLE_ID,
		/// GROUP_ID, ITEM_COMPLEX_FILTER_ID, GROUP_LETTER and UOM_UNIT_ID; entering a GROUP_ID
		/// keeps GROUP_LETTER. Clearing a key, which gives a null or DBNull value, touches nothing
		/// else.
		/// </summary>
		private void vwPromotionItems_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			// Naming the item empties the other item fields; an article's unit goes with it.
			DataRow row = ((GridView)sender).GetDataRow(e.RowHandle);
			string field = e.Column.FieldName.ToUpper();
			if (row == null || !itemKeyFields.Contains(field) || e.Value == null || e.Value == DBNull.Value)
				return;
			foreach (string other in itemKeyFields.Where(k => k != field && row.Table.Columns.Contains(k)))
				row[other] = DBNull.Value;
			if (field != "GROUP_ID" && row.Table.Columns.Contains("GROUP_LETTER"))
				row["GROUP_LETTER"] = DBNull.Value;
			if (row.Table.Columns.Contains("UOM_UNIT_ID"))
				row["UOM_UNIT_ID"] = DBNull.Value;
		}

		private void vwPromotionItemGroups_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			GridView view = (GridView)sender;
			DataRow row = view.GetDataRow(e.RowHandle);
			if (row == null) return;
			// A new group is numbered after the shown ones and mixes items from one piece on.
			row["CODE"] = view.DataRowCount.ToString();
			row["NO_ITEM_MIX"] = 0;
			row["FROM_QUANTITY"] = 1;
		}

		private void chkApplyToSubsidizedCustomers_CheckedChanged(object sender, EventArgs e)
		{
			// Subsidies are chosen for subsidized customers; cost centers and companies stay shown
			// while either kind of customer is checked.
			grdSubsidies.Visible = chkApplyToSubsidizedCustomers.Checked;
			chkSubsidiesExcluded.Visible = chkApplyToSubsidizedCustomers.Checked;
			// Because either box keeps these controls shown, unchecking this box hides them only
			// when the registered box is also unchecked.
			bool customers = chkApplyToSubsidizedCustomers.Checked || chkApplyToRegisteredCustomers.Checked;
			grdCostCenters.Visible = customers;
			chkCostCentersExcluded.Visible = customers;
			grdCompanies.Visible = customers;
			chkCompaniesExcluded.Visible = customers;
		}

		private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			// The lookups of the items and actions depend on the visibility.
			grdPromotionActions.RefreshComboValues();
			grdPromotionSimpleActions.RefreshComboValues();
			grdPromotionItems.RefreshComboValues();
			grdPromotionExclusions.RefreshComboValues();
		}

		/// <summary>
		/// Returns false to stop the save. Equal dates pass, and the check is skipped when either
		/// date is empty.
		/// </summary>
		protected virtual bool dbController_CheckUserInput()
		{
			// The validity may not end before it starts.
			if (edValidFrom.DbValue is DateTime from && edValidTo.DbValue is DateTime to && to < from)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("The end of the validity is before its start"), Trl.T("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Every action must name what it sells, prints or offers: the article, the barcode
		/// promotion or the text.
		/// </summary>
		private bool CheckActions()
		{
			// Checks every selected record's PROMOTION_ACTIONS table. A record without that table
			// is passed over.
			foreach (DbDataRecord record in dbController.SelectedRecords)
			{
				DbDataTable actions = record.GetTable("PROMOTION_ACTIONS");
				for (int i = 0; actions != null && i < actions.RecordCount; i++)
				{
					DbDataRecord action = actions.GetRecord(i);
					int kind = SafeConvert.ToInt32(action["ACTIVATION_ACTION"]);
					// Action 6 needs ARTICLE_ID, action 9 needs VOUCHER_PROMOTION_ID, and
					// actionPrintText needs PROMOTION_TEXT; other actions need nothing. DBNull,
					// empty text and "0" count as missing. The first missing value stops the check
					// with a message naming the column caption, or the field name if the grid has
					// no such column.
					string needed = kind == 6 ? "ARTICLE_ID" : kind == 9 ? "VOUCHER_PROMOTION_ID" : kind == actionPrintText ? "PROMOTION_TEXT" : null;
					if (needed != null && (action[needed] == DBNull.Value || SafeConvert.ToString(action[needed]) == "" || SafeConvert.ToString(action[needed]) == "0"))
					{
						QUAVORIXMessageBox.Show(this, Trl.T("A promotion action lacks its {0}", Trl.T(vwPromotionActions.Columns[needed]?.Caption ?? needed)), Trl.T("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						return false;
					}
				}
			}
			return true;
		}

		private bool dbController_BeforeInsert()
		{
			// Insert and update run the same action check.
			return CheckActions();
		}

		private bool dbController_BeforeUpdate()
		{
			return CheckActions();
		}
		#endregion

		#region Disposed
		/// <summary>
		/// Pulisce le risorse in uso.
		/// </summary>
		/// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false se vengono rilasciate solo le risorse non gestite.</param>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit dispose; the base call
			// always runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
