/*
 * Builds and adjusts the promotion editing form on top of FormBase. The constructor creates the
 * controls, puts the simple-actions grid in the same place as the item-groups grid and installs a
 * default valid-columns selector. dbController_AfterSetupControls then hides the customer-category
 * grids, hides the menu column when the menus table gives no id, keeps a copy of the exclusion
 * combo items and fixes the column widths of the actions grid. Changing the activation mode shows
 * or hides the barcode tab and its panels, then rearranges the two max-promotions editors
 * according to the ACTIVATION_MODE of the single selected record in dbController. New day-validity
 * rows get a default start and end time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin {

  #region PromotionsForm
  public partial class PromotionsForm : FormBase
  {
    #region Activation Modes
    /// <summary>
    /// Integer activation-mode codes; activationAutomatic is compared with the ACTIVATION_MODE
    /// field of the selected record and activationBarcode with the activation mode combo's DbValue.
    /// </summary>
    protected const int activationAutomatic = 1;
    protected const int activationManual = 2;
    protected const int activationBarcode = 3;
    #endregion
    #region Actions
    /// <summary>
    /// Integer action codes, protected so derived forms can use them.
    /// </summary>
    protected const int actionPromoAmount = 1;
    protected const int actionForcePriceCheaperArticle = 2;
    protected const int actionForcePriceExpensiveArticle = 3;
    protected const int actionApplyDiscountPromoted = 4;
    protected const int actionApplyDiscountAll = 5;
    protected const int actionSellArticle = 6;
    protected const int actionOfferCheaperArticle = 7;
    protected const int actionOfferExpensiveArticle = 8;
    protected const int actionPrintPromoBarcode = 9;
    protected const int actionPrintText = 10;
    #endregion

    #region Controls
    protected DevExpress.XtraTab.XtraTabControl tabControl;
    protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
    protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edNotes2;
    protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edNotes3;
    protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edNotes1;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNotes;
    protected QUAVORIX.Admin.Components.DbTextEdit edCode;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
    protected DevExpress.XtraTab.XtraTabPage tabArticles;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionDayValidities;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionDayValidities;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblValidTo;
    protected QUAVORIX.Admin.Components.DbDateEdit edValidTo;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblValidFrom;
    protected QUAVORIX.Admin.Components.DbDateEdit edValidFrom;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkIsValid;
    protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
    protected QUAVORIX.Admin.Components.DbTextEdit edMaxAmount;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMaxAmount;
    protected QUAVORIX.Admin.Components.DbTextEdit edMaxPromosPerMarker;
    protected QUAVORIX.Admin.Components.DbTextEdit edMaxPromosPerTransaction;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMaxPromosPerMarker;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMaxPromosPerTransaction;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkApplyToCheaperArticles;
    protected DevExpress.XtraTab.XtraTabPage tabActions;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkApplyToPromotedArticles;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionActions;
    protected QUAVORIX.Admin.Components.QUAVORIXGridView vwPromotionActions;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionItemGroups;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionItems;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionItemGroups;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionItems;
    protected QUAVORIX.Admin.Components.DbTextEdit edMinArticlesAmount;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMinArticlesAmount;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionShopValidities;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionShopValidities;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionShopTimeVals;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionShopTimeVals;
    protected QUAVORIX.Admin.Components.DbComboBox cbActivationMode;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblActivationMode;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkApplyToSubsidizedCustomers;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkApplyToRegisteredCustomers;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkApplyToGenericCustomers;
    protected QUAVORIX.Admin.Components.DbTextEdit edToGuests;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblToGuests;
    protected QUAVORIX.Admin.Components.DbTextEdit edFromGuests;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFromGuests;
    protected DevExpress.XtraTab.XtraTabPage tabWhereWhen;
    protected DevExpress.XtraTab.XtraTabPage tabHowWhom;
    protected QUAVORIX.Admin.Components.DbMultiLanguageEdit medDescription;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrintoutNotes;
    protected QUAVORIX.Admin.Components.DbMemoEdit edPrintoutNotes;
    protected QUAVORIX.Admin.Components.DbGrid grdCostCenters;
    protected QUAVORIX.Admin.Components.DbGrid grdCompanies;
    protected DevExpress.XtraGrid.Views.Grid.GridView gvCompanies;
    protected DevExpress.XtraGrid.Views.Grid.GridView gvCostCenters;
    protected QUAVORIX.Admin.Components.DbGrid grdSubsidies;
    protected DevExpress.XtraGrid.Views.Grid.GridView gvSusidies;
    protected QUAVORIX.Admin.Components.DbTextEdit edSuggestedSaleRemainingArt;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSuggestedSaleRemainingArt;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionSimpleActions;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionSimpleActions;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkUseSimpleActions;
    protected QUAVORIX.Admin.Components.DbTextEdit edMinTransactionAmount;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMinTransactionAmount;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionExclusions;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionExclusions;
    protected QUAVORIX.Admin.Components.DbTextEdit edActivationOrder;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblActivationOrder;
    protected DevExpress.Utils.ToolTipController toolTipController;
    protected QUAVORIX.Admin.Components.DbCheckEdit edApplyToDiscountedArticles;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkCostCentersExcluded;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkSubsidiesExcluded;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkCompaniesExcluded;
    protected DevExpress.XtraTab.XtraTabPage tabPromotionBarcodes;
    protected DevExpress.XtraEditors.GroupControl grpBarcodes;
    protected QUAVORIX.Admin.Components.DbGrid grdActivationBarcodes;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwActivationBarcodes;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkVariableBarcode;
    protected QUAVORIX.Admin.Components.DbTextEdit edVariableBarcodeFixedPart;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVariableBarcodeFixedPart;
    protected System.Windows.Forms.Panel pnlVariableBarcodeQRcode;
    protected QUAVORIX.Admin.Components.DbComboBox cbVariablePromoType;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkAcceptVariableOffline;
    protected System.Windows.Forms.Panel pnlVariableBarcode;
    protected System.Windows.Forms.Panel pnlVariableBarcodeSimple;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl1;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl6;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl5;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl4;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl3;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl2;
    protected QUAVORIX.Admin.Components.DbTextEdit edBarcodeDiscountValue;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBarcodeDiscountValue;
    protected QUAVORIX.Admin.Components.DbComboBox cbBarcodeDiscountType;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBarcodeDiscountType;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkBarcodeIncludeDiscount;
    protected QUAVORIX.Admin.Components.DbTextEdit edBarcodeExpirationDays;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBarcodeExpirationDays;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBarcodeExpirationDate;
    protected QUAVORIX.Admin.Components.DbDateEdit edBarcodeExpirationDate;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkIncludeExpiration;
    protected System.Windows.Forms.Panel pnlThreshold;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl7;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl8;
    protected QUAVORIX.Admin.Components.DbTextEdit edBarcodeThreshold;
    protected QUAVORIX.Admin.Components.DbTextEdit edBarcodeRepetitionsCount;
    protected QUAVORIX.Admin.Components.DbSearchComboBox cbGroup;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblGroup;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionPricelevelList;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionPricelevelList;
    protected QUAVORIX.Admin.Components.DbGrid grdPromotionGrpPriceLevelList;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionGrpPricelevelList;
    protected DevExpress.XtraTab.XtraTabControl xtcPriceLevels;
    protected DevExpress.XtraTab.XtraTabPage xtpPriceLevelSingle;
    protected DevExpress.XtraTab.XtraTabPage xtpPriceLevelGroups;
    protected QUAVORIX.Admin.Components.DbTextEdit edBarcodeStartingDays;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBarcodeStartingDays;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBarcodeStartingDate;
    protected QUAVORIX.Admin.Components.DbDateEdit edBarcodeStartingDate;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkIncludeStarting;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkUseNetAmount;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkApplyToMarkedArticles;
    protected QUAVORIX.Admin.Components.DbGrid PromotionConceptStoreList;
    protected DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    protected DevExpress.XtraTab.XtraTabPage tabImage;
    protected QUAVORIX.Admin.Components.QUAVORIXImagesGridControl grdImages;
    protected QUAVORIX.Admin.Components.QUAVORIXGridView gvImages;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDisplayMessage;
    protected QUAVORIX.Admin.Components.DbMultiLanguageMemoEdit edDisplayMessage;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    protected QUAVORIX.Admin.Components.DbCheckEdit dbCheckEdit1;
    #endregion

    private readonly Hashtable uomCache = new Hashtable();
    private int lastUomGroupID = -1;
    /// <summary>
    /// Starts as a DefaultValidColumnSelector set in the constructor; the public property lets a
    /// caller replace it.
    /// </summary>
    IValidColumnsSelector validColumnsSelector;
    public IValidColumnsSelector ValidColumnsSelector
    {
      get { return validColumnsSelector; }
      set { validColumnsSelector = value; }
    }
    private string previousVisibilityCriteriaID = "";
    #region Constructor
    public PromotionsForm()
    {
      // Runs first because every later step reads controls that it creates.
      InitializeComponent();
      InitializeVariableBarcodePromotions();
      validColumnsSelector = new DefaultValidColumnSelector();
      tabControl.SelectedTabPageIndex = 0;
      // Outside the designer, the simple-actions grid takes exactly the rectangle of the
      // item-groups grid and starts hidden. Only one of the two is then seen in that spot.
      if (!DesignMode) {
        grdPromotionSimpleActions.Bounds = grdPromotionItemGroups.Bounds;
        grdPromotionSimpleActions.Visible = false;
      }
    }
    #endregion

    /// <summary>
    /// Protected and virtual, so a derived form can override this setup step. Each lookup below
    /// reads columns and repository items by name, so the grids must already be configured when it
    /// runs.
    /// </summary>
    protected virtual void dbController_AfterSetupControls()
    {
      // The cost-center, subsidy and company grids and their "excluded" check boxes are all hidden
      // here, whatever the record holds.
      grdCostCenters.Visible = false;
      grdSubsidies.Visible = false;
      grdCompanies.Visible = false;
      chkCostCentersExcluded.Visible = false;
      chkSubsidiesExcluded.Visible = false;
      chkCompaniesExcluded.Visible = false;

      grdPromotionShopValidities.AutoExpandDetails = false;
      // Both validity date labels use the controller's search label color.
      lblValidFrom.ForeColor = DbController.SearchLabelColor;
      lblValidTo.ForeColor = DbController.SearchLabelColor;

      // MIN over an empty table returns NULL, which converts to an empty string. When no menu id
      // comes back, the first column named MENU_ID in the promotion items view is hidden, and the
      // loop stops there.
      if (Globals.SelectRecord("SELECT MIN(id) AS ID FROM menus")["ID"].ToString() == "")
      {
        foreach (DevExpress.XtraGrid.Columns.GridColumn col in vwPromotionItems.Columns)
        {
          if (col.FieldName == "MENU_ID")
          {
            col.Visible = false;
            break;
          }
        }
      }

      // The "as" cast yields null when the repository item is missing or of another type, so the
      // null check skips the step instead of throwing.
      GridComboBox cb = grdPromotionExclusions.RepositoryItems["EXCLUDED_PROMOTION_ID"] as GridComboBox;
      if (cb != null)
      {
        // The combo's items as they stand at setup time are copied into a separate list stored in
        // Tag. The list keeps those entries even if cb.Items is changed later.
        List<DevExpress.XtraEditors.Controls.ImageComboBoxItem> categ = new List<DevExpress.XtraEditors.Controls.ImageComboBoxItem>();
        foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem item in cb.Items)
        {
          categ.Add(item);
        }
        cb.Tag = categ;
      }
      // ACTIVATION_ACTION stays pinned on the left while the other columns scroll past it.
      vwPromotionActions.Columns["ACTIVATION_ACTION"].Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
      vwPromotionActions.Columns["ACTIVATION_ACTION"].MinWidth = 200;
      vwPromotionActions.Columns["PROMOTED_AMOUNT"].MinWidth = 60;
      vwPromotionActions.Columns["FREE_ARTICLES"].MinWidth = 50;
      vwPromotionActions.Columns["DISCOUNT_ID"].MinWidth = 100;
      vwPromotionActions.Columns["ARTICLE_ID"].MinWidth = 100;
      vwPromotionActions.Columns["PROMOTION_ITEM_GROUP_ID"].MinWidth = 100;
      vwPromotionActions.Columns["ARTICLE_CAUSAL_ID"].MinWidth = 100;
      vwPromotionActions.Columns["VOUCHER_PROMOTION_ID"].MinWidth = 100;
      vwPromotionActions.Columns["PROMOTION_TEXT"].MinWidth = 200;
      vwPromotionActions.Columns["PROMO_PICTURE_ID"].MinWidth = 200;
      // With best fit and auto width off, the minimum widths above hold and the columns are not
      // squeezed to fit the view. The always-visible horizontal scrollbar reaches the columns that
      // do not fit.
      vwPromotionActions.BestFitEnabled = false;
      vwPromotionActions.OptionsView.ColumnAutoWidth = false;
      vwPromotionActions.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;

      // Header captions stay on one line and do not wrap to fill the narrower columns.
      foreach (DevExpress.XtraGrid.Columns.GridColumn c in vwPromotionActions.Columns) {
        c.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      }

      // In both the simple-actions grid and the items grid, the GROUP_ID popup sorts its CODE
      // column alphanumerically. Each grid is handled only when its GROUP_ID item is a
      // GridSearchComboBox.
      GridSearchComboBox group = grdPromotionSimpleActions.RepositoryItems["GROUP_ID"] as GridSearchComboBox;
      if (group != null) {
        group.PopupControl.AlphanumSortedColumns = new string[] { "CODE" };
      }

      group = grdPromotionItems.RepositoryItems["GROUP_ID"] as GridSearchComboBox;
      if (group != null) {
        group.PopupControl.AlphanumSortedColumns = new string[] { "CODE" };
      }
    }

      /// <summary>
      /// Rearranges the two max-promotions editors between two vertical slots. It takes the X of
      /// the marker editor and sorts the two current Y values into an upper and a lower slot.
      /// Because the slots come from Min and Max, repeated calls give the same result whichever
      /// editor sits on top. For example, with the editors at Y 100 and 130 the upper slot is 100
      /// and the lower one is 130 on every call.
      /// </summary>
      private void CheckMaxPromosPerMarkerVisibility()
      {
          int X = edMaxPromosPerMarker.Location.X;
          int upperY = Math.Min(edMaxPromosPerMarker.Location.Y, edMaxPromosPerTransaction.Location.Y);
          int lowerY = Math.Max(edMaxPromosPerMarker.Location.Y, edMaxPromosPerTransaction.Location.Y);

          // Default layout: the labels are swapped, the marker label and the transaction editor
          // are hidden, and the marker editor moves to the upper slot. This leaves one editor
          // showing under lblMaxPromosPerTransaction, which is not hidden.
          edMaxPromosPerTransaction.LabelControl = lblMaxPromosPerMarker;
          edMaxPromosPerMarker.LabelControl = lblMaxPromosPerTransaction;
          lblMaxPromosPerMarker.Visible = false;
          edMaxPromosPerTransaction.Visible = false;
          edMaxPromosPerMarker.Location = new Point(X, upperY);
          edMaxPromosPerTransaction.Location = new Point(X, lowerY);

          // Both editors are shown only when exactly one record is selected and its
          // ACTIVATION_MODE is not activationAutomatic. If no record or several records are
          // selected, the default layout stays even in manual or barcode mode.
          if (dbController.SelectedRecords.RecordCount == 1 && SafeConvert.ToInt32(dbController.SelectedRecords.GetRecord(0).GetField("ACTIVATION_MODE").NewValue) != activationAutomatic)
          {
              // Restores each editor's own label and shows both. The transaction editor goes to
              // the upper slot and the marker editor to the lower one.
              edMaxPromosPerTransaction.LabelControl = lblMaxPromosPerTransaction;
              edMaxPromosPerMarker.LabelControl = lblMaxPromosPerMarker;
              lblMaxPromosPerMarker.Visible = true;
              edMaxPromosPerTransaction.Visible = true;
              edMaxPromosPerTransaction.Location = new Point(X, upperY);
              edMaxPromosPerMarker.Location = new Point(X, lowerY);
          }
      }

    private void cbActivationMode_SelectedIndexChanged(object sender, EventArgs e) {
      // The barcode tab is shown only when the combo's value, as a string, equals the barcode
      // code. For example, a DbValue of 3 matches "3" and shows the tab, while 1 or 2 hides it.
      tabPromotionBarcodes.PageVisible = cbActivationMode.DbValue.ToString() == activationBarcode.ToString();
      if (tabPromotionBarcodes.PageVisible)
      {
        // Inside the barcode tab, the variable-barcode check box picks one layout. When it is
        // checked, the variable panel shows and the fixed barcode group is hidden; otherwise the
        // reverse. The variable panels are then laid out again.
        bool activeBarcode = chkVariableBarcode.Checked;
        grpBarcodes.Visible = !activeBarcode;
        pnlVariableBarcode.Visible = activeBarcode;

        SetVariableBarcodePanelsLayout();
      }

      // Runs whether or not the barcode tab is visible, so the max-promotions editors follow every
      // change of activation mode.
      CheckMaxPromosPerMarkerVisibility();
    }

    private void vwPromotionDayValidities_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e) {
      // The row is read through the sending view, so it is the data row behind the grid row that
      // was just created.
      DataRow dr = (sender as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(e.RowHandle);
      dr["DAY_OF_WEEK"] = actionPrintText;
      // By default a new validity row covers the whole day, from 00:00 to 23:59, with both times
      // on the same fixed date.
      dr["START_TIME"] = new DateTime(2000, 1, 1, 0, 0, 0);
      dr["END_TIME"] = new DateTime(2000, 1, 1, 23, 59, 0);
    }
  }
  #endregion
}
