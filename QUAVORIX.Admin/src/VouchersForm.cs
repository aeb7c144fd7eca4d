/*
 * Provides the admin form for defining vouchers: its editors are bound through dbController to
 * columns of the VOUCHERS table, and LAN_VOUCHERS is named as the language table.
 * InitializeComponent builds the controls, the lookup queries and the event wiring. The
 * constructor then saves the invoiced-company query in that combo's Tag and hides one checkbox for
 * HR. At run time, four checks apply. A change of visibility criteria rebuilds the company list
 * from the saved query. CheckUserInput rejects a company whose visibility the voucher's criteria
 * does not accept. BeforeUpdate refuses to clear the valid flag while withdrawal items reference
 * the voucher. An insert is blocked for HR while the voucher invoice VAT parameter is zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Admin;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin {
  /// <summary>
  /// Each editor field below is bound in InitializeComponent to one VOUCHERS column through
  /// DbController and DbFieldName. Where LabelControl is set, it pairs the editor with the label
  /// placed to its left.
  /// </summary>
  public class VouchersForm : FormBase {
    protected DevExpress.XtraEditors.SimpleButton btnSystemParameters;
    protected DevExpress.XtraTab.XtraTabControl tabControl;
    protected DevExpress.XtraTab.XtraTabPage tabPageMain;
    protected QUAVORIXLabelControl lblVoucherReval;
    protected DbSearchComboBox cbVoucherRevaluation;
    protected QUAVORIXLabelControl lblVoucherDiscount;
    protected DbSearchComboBox cbVoucherDiscount;
    protected QUAVORIXLabelControl lblVoucherPrepayRevaluation;
    protected DbSearchComboBox cbVoucherPrepayRevaluation;
    protected DbMultiLanguageEdit medDescription;
    protected QUAVORIXLabelControl lblDescription;
    /// <summary>
    /// Besides being bound to INVOICE_COMPANY_ID, this combo carries its designer fill query in Tag
    /// from the constructor on. cbVisibilityCriteria_EditValueChanged reads that query back as the
    /// starting point of every rebuild.
    /// </summary>
    protected DbComboBox cbInvoiceCompany;
    protected QUAVORIXLabelControl lblInvoiceCompany;
    protected DbCheckEdit chkUseInPrepayment;
    protected DbCheckEdit chkRefundGiven;
    protected DbTextEdit edVoucherValue;
    protected QUAVORIXLabelControl lblVoucherValue;
    protected DbComboBox cbPayment;
    protected QUAVORIXLabelControl lblPayment;
    protected DbTextEdit edCode;
    protected QUAVORIXLabelControl lblCode;
    protected DbSearchComboBox cbVisibilityCriteria;
    protected QUAVORIXLabelControl lblVisibilityCriteria;
    /// <summary>
    /// Bound to IS_VALID and defaulting to true. Changing it to false on saved vouchers is the case
    /// CanDisableVoucher examines before an update.
    /// </summary>
    protected DbCheckEdit chkValid;
    private System.ComponentModel.IContainer components = null;
    protected QUAVORIXLabelControl lblAbcGroup;
    protected DbSearchComboBox cbAbcGroup;
    /// <summary>
    /// Bound to PAY_NON_FOOD_ARTICLES; the constructor hides it when the configured country is HR.
    /// </summary>
    protected DbCheckEdit chkPayNonFoodArticles;

    public VouchersForm() {
      // InitializeComponent must run first, because it creates cbInvoiceCompany and assigns the
      // ComboFillSql that the next line copies.
      InitializeComponent();
      // Tag keeps a reference to the designer's string[]. The visibility handler later assigns
      // ComboFillSql a new array produced by Split. The array saved here therefore stays the
      // unfiltered query, and each rebuild starts from it rather than from an already filtered
      // list.
      cbInvoiceCompany.Tag = cbInvoiceCompany.ComboFillSql;
      // The checkbox is shown for every country except HR. It stays bound to its column in both
      // cases; only its visibility changes.
      chkPayNonFoodArticles.Visible = SystemParameters.Country != QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.HR;
    }

    /// <summary>
    /// Lets the user open the system parameters form from the button at the bottom right of this
    /// form, through OpenForm.
    /// </summary>
    private void btnSystemParameters_Click (object sender, EventArgs e) {
      OpenForm (typeof (SystemParametersForm));
    }

    /// <summary>
    /// Wired to BeforeActionInsert at the end of InitializeComponent. Both conditions must hold to
    /// block: with country HR and VoucherInvoiceVatID equal to 0, the user gets a warning and the
    /// handler returns false. Any other country, or a nonzero VAT id, returns true.
    /// </summary>
    private bool VouchersForm_BeforeActionInsert () {
      if (Admin.SystemParameters.VoucherInvoiceVatID == 0 && Admin.SystemParameters.Country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.HR) {
        QUAVORIXMessageBox.Show (Trl.T ("The voucher invoice Vat, in system parameters is not specified, operation not possible"), Trl.T ("Warning"),
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Decides whether an update may go ahead as far as the valid flag is concerned. It returns
    /// true early when no record is selected, when is_valid was not modified, or when the new value
    /// converts to true. Only a change to false reaches the per-record usage check. The method is
    /// virtual, so a derived form can replace the rule while dbController_BeforeUpdate keeps
    /// calling it.
    /// </summary>
    protected virtual bool CanDisableVoucher () {
      // se non ci si sta impostando la validità del voucher a FALSE, va bene
      if (dbController.SelectedRecords.RecordCount == 0)
        return true;
      // se il campo non è stato inserito, va bene
      if (!dbController.SelectedRecords.FieldModified("is_valid"))
        return true;
      // se le si scrive 1, va bene
      if (SafeConvert.ToBoolean(dbController.SelectedRecords ["is_valid"]))
        return true;
      // se negli sprechi non esiste già negli sprechi un articolo che vuole resettare, va bene
      foreach (DbDataRecord row in dbController.SelectedRecords) {
        // Finds withdrawals that have an item pointing at this voucher's ID. The inner join has no
        // DISTINCT, so a withdrawal with two such items appears twice in the list shown to the
        // user.
        DbDataTable dtabArticlesUsed = Globals.SelectTable (String.Format (
          "SELECT w.code, w.description FROM withdrawals w INNER JOIN withdrawal_items wi ON (wi.withdrawal_id = w.id) WHERE wi.voucher_id = {0} ", row.ID));
        // The first selected record found in use ends the method with false. Later selected
        // records are not checked, and only one message box is shown.
        if (dtabArticlesUsed.RecordCount > 0) {
          // c'è qualche record che ci impedisce di cancellare questo articolo, facciamo un messaggio di errore
          string error = "";
          // Builds one bullet line per row, each ending in a newline. For example, rows W1 "Store
          // A" and W2 "Store B" give "• W1 Store A\n• W2 Store B\n". A null column becomes empty
          // text through ?. and string concatenation.
          foreach (DbDataRecord rowUsed in dtabArticlesUsed)
            error += "• " + rowUsed ["code"]?.ToString () + " " + rowUsed ["description"]?.ToString () + "\n";
          // Substring removes only the final newline from the list. The RecordCount check above
          // guarantees at least one line, so error is never empty here. The {0} placeholder
          // receives the code of the selected record being checked, not of a withdrawal.
          QUAVORIXMessageBox.Show (this, Trl.T ("Cannot disable voucher {0} because it is used\nin the following withdrawals/deposits:\n{1}",
            row ["code"], error.Substring (0, error.Length - 1)), Trl.T ("Error"),
            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Wired to dbController.BeforeUpdate. It only forwards to CanDisableVoucher, so an override of
    /// that method takes effect without changing this wiring.
    /// </summary>
    bool dbController_BeforeUpdate () {
      return CanDisableVoucher ();
    }




    /// <summary>
    /// Rebuilds the invoiced-company list so that it offers only companies compatible with the
    /// chosen visibility. It starts from the query saved in Tag, adds the text from
    /// GetCompatibleVisibilities as conditions, splits the result back into lines and refills the
    /// combo. A DBNull selection, a Tag that is not a string[], or an ID of zero or less leaves the
    /// current list as it is.
    /// </summary>
    private void cbVisibilityCriteria_EditValueChanged (object sender, EventArgs e) {
      SqlParser ambitoSql;
      // se selezionato qualcosa di diverso da manuale
      if (cbVisibilityCriteria.DbValue is DBNull == false) {
        // The as operator yields null instead of throwing when Tag holds anything else, and the
        // next check turns that case into a silent return.
        string[] filterList = cbInvoiceCompany.Tag as string[];
        if (filterList == null)
          return;
        // A new parser is built over the saved query on each change, so conditions added for an
        // earlier selection are not carried into this one.
        ambitoSql = new SqlParser (filterList);
        string visId = cbVisibilityCriteria.DbValue.ToString ();
        // Convert.ToInt32 parses the text form of DbValue. Only a positive ID goes on to filter
        // the list.
        if (System.Convert.ToInt32 (visId) > 0) {
          // The compatible-visibility text is appended to whatever conditions the saved query
          // already holds.
          ambitoSql.Conditions += VisibilityAnalyser.GetCompatibleVisibilities (visId);
          // Split('\n') turns the parser's text back into the string[] line form that ComboFillSql
          // uses, matching the designer arrays. FillComboBox then reloads the combo with the
          // replaced query.
          cbInvoiceCompany.ComboFillSql = ambitoSql.ToString ().Split ('\n');
          cbInvoiceCompany.FillComboBox ();
        }
      }
    }

    /// <summary>
    /// Validation wired to CheckUserInput. With no invoiced company selected, it passes. Otherwise
    /// it reads the company's visibility_criteria_id. The compatibility test runs only when that ID
    /// is positive, the voucher has a visibility ID above zero, and GetCompatibleVisibilities
    /// returns non-empty text. Example: company criteria 5 and voucher criteria 3 lead to
    /// VisibilityCompatibilityCheck(5, 3), with the company's ID first; a false result shows the
    /// message and returns false.
    /// </summary>
    private bool dbController_CheckUserInput () {
      if (cbInvoiceCompany.DbValue != DBNull.Value) {
        // The company ID goes through Int64 formatting before it is placed in the SQL text. When
        // no company row comes back, drComp is null, the whole check is skipped and the input
        // passes.
        DbDataRecord drComp = Globals.SelectRecord ("SELECT visibility_criteria_id FROM companies WHERE id = " + System.Convert.ToInt64 (cbInvoiceCompany.DbValue).ToString ());
        if (drComp != null && System.Convert.ToInt32 (drComp ["visibility_criteria_id"]) > 0 && !(cbVisibilityCriteria.DbValue is DBNull)) {
          string visId = cbVisibilityCriteria.DbValue.ToString ();
          // The company's visibility must be one that the voucher visibility sees. An empty string
          // from GetCompatibleVisibilities counts as no restriction.
          if (System.Convert.ToInt32 (visId) > 0 && VisibilityAnalyser.GetCompatibleVisibilities (visId) != "" &&
            !VisibilityAnalyser.VisibilityCompatibilityCheck (System.Convert.ToInt32 (drComp ["visibility_criteria_id"]), System.Convert.ToInt32 (visId))) {
            QUAVORIXMessageBox.Show (this, Trl.T ("The invoiced company is not compatible with the voucher visibility"), Trl.T ("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Disposes the container when one exists, then always lets the base form run its own disposal,
    /// which in WinForms also disposes the child controls.
    /// </summary>
    protected override void Dispose (bool disposing) {
      if (disposing && components != null) {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    /// <summary>
    /// Creates every control, sets its layout and its database binding, and hooks the event
    /// handlers. Initialization and layout are suspended for the whole build and resumed at the
    /// end, so the property settings are applied as one batch.
    /// </summary>
    private void InitializeComponent () {
      // The tooltip objects are locals. They survive only through the SuperTip properties of the
      // three discount combos they are attached to.
      DevExpress.Utils.SuperToolTip superToolTipRevaluation = new DevExpress.Utils.SuperToolTip ();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleRevaluation = new DevExpress.Utils.ToolTipTitleItem ();
      // Reads the form's embedded resources by key. Below, these supply the tooltip title images
      // and the form icon.
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (VouchersForm));
      DevExpress.Utils.ToolTipItem toolTipItemRevaluation = new DevExpress.Utils.ToolTipItem ();
      DevExpress.Utils.SuperToolTip superToolTipDiscount = new DevExpress.Utils.SuperToolTip ();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleDiscount = new DevExpress.Utils.ToolTipTitleItem ();
      DevExpress.Utils.ToolTipItem toolTipItemDiscount = new DevExpress.Utils.ToolTipItem ();
      DevExpress.Utils.SuperToolTip superToolTipPrepayRevaluation = new DevExpress.Utils.SuperToolTip ();
      DevExpress.Utils.ToolTipTitleItem toolTipTitlePrepayRevaluation = new DevExpress.Utils.ToolTipTitleItem ();
      DevExpress.Utils.ToolTipItem toolTipItemPrepayRevaluation = new DevExpress.Utils.ToolTipItem ();
      btnSystemParameters = new DevExpress.XtraEditors.SimpleButton ();
      tabControl = new DevExpress.XtraTab.XtraTabControl ();
      tabPageMain = new DevExpress.XtraTab.XtraTabPage ();
      lblAbcGroup = new QUAVORIXLabelControl ();
      cbAbcGroup = new DbSearchComboBox ();
      chkValid = new DbCheckEdit ();
      cbVisibilityCriteria = new DbSearchComboBox ();
      lblVisibilityCriteria = new QUAVORIXLabelControl ();
      lblVoucherReval = new QUAVORIXLabelControl ();
      cbVoucherRevaluation = new DbSearchComboBox ();
      lblVoucherDiscount = new QUAVORIXLabelControl ();
      cbVoucherDiscount = new DbSearchComboBox ();
      lblVoucherPrepayRevaluation = new QUAVORIXLabelControl ();
      cbVoucherPrepayRevaluation = new DbSearchComboBox ();
      medDescription = new DbMultiLanguageEdit ();
      lblDescription = new QUAVORIXLabelControl ();
      cbInvoiceCompany = new DbComboBox ();
      lblInvoiceCompany = new QUAVORIXLabelControl ();
      chkUseInPrepayment = new DbCheckEdit ();
      chkRefundGiven = new DbCheckEdit ();
      edVoucherValue = new DbTextEdit ();
      lblVoucherValue = new QUAVORIXLabelControl ();
      cbPayment = new DbComboBox ();
      lblPayment = new QUAVORIXLabelControl ();
      edCode = new DbTextEdit ();
      lblCode = new QUAVORIXLabelControl ();
      chkPayNonFoodArticles = new DbCheckEdit ();
      ((System.ComponentModel.ISupportInitialize) (pnlControls)).BeginInit ();
      pnlControls.SuspendLayout ();
      ((System.ComponentModel.ISupportInitialize) (tabControl)).BeginInit ();
      tabControl.SuspendLayout ();
      tabPageMain.SuspendLayout ();
      ((System.ComponentModel.ISupportInitialize) (cbAbcGroup.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (chkValid.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (cbVisibilityCriteria.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (cbVoucherRevaluation.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (cbVoucherDiscount.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (cbVoucherPrepayRevaluation.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (medDescription.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (cbInvoiceCompany.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (chkUseInPrepayment.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (chkRefundGiven.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (edVoucherValue.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (cbPayment.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (edCode.Properties)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize) (chkPayNonFoodArticles.Properties)).BeginInit ();
      SuspendLayout ();
      // 
      // pnlControls
      // 
      pnlControls.Controls.Add (tabControl);
      pnlControls.Controls.Add (btnSystemParameters);
      pnlControls.Size = new System.Drawing.Size (556, 481);
      pnlControls.TabIndex = 1;
      // 
      // dbController
      // 
      dbController.DbLanguageTableName = "LAN_VOUCHERS";
      dbController.DbSearchTableAlias = "V";
      dbController.DbTableName = "VOUCHERS";
      dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      // The search list returns id, code and a description that COALESCE picks from the current
      // language, then the main language, then the base column. The !!-prefixed tokens are kept as
      // literal text in this array. WHERE 1=1 lets the visibility token that follows start with
      // its own condition.
      dbController.SearchStatement = new string[] {
        "SELECT ",
        "v.id,",
        "v.code,",
        "COALESCE(lolv.description, lslv.description, v.description),",
        "!!ReadOnlyVisibility ",
        "FROM vouchers v ",
        "LEFT JOIN lan_vouchers lolv ON (lolv.field_name = 'DESCRIPTION' AND lolv.language_id = !!CurrentLanguageID AND lolv.parent_id = v.id)",
        "LEFT JOIN lan_vouchers lslv ON (lslv.field_name = 'DESCRIPTION' AND lslv.language_id = !!MainLanguageID AND lslv.parent_id = v.id)",
        "WHERE 1=1 ",
        "!!VisibilityChildFilter ",
        "ORDER BY v.code"};
      // The data-controller handlers are attached once, here. CheckUserInput and BeforeUpdate both
      // use the bool-returning CheckUserInputEvent delegate.
      dbController.CheckUserInput += new CheckUserInputEvent (dbController_CheckUserInput);
      dbController.BeforeUpdate += new CheckUserInputEvent (dbController_BeforeUpdate);
      // 
      // btnSystemParameters
      // 
      btnSystemParameters.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btnSystemParameters.Location = new System.Drawing.Point (415, 440);
      btnSystemParameters.Name = "btnSystemParameters";
      btnSystemParameters.Size = new System.Drawing.Size (136, 36);
      btnSystemParameters.TabIndex = 1;
      btnSystemParameters.Text = "System parameters";
      btnSystemParameters.Click += new System.EventHandler (btnSystemParameters_Click);
      // 
      // tabControl
      // 
      tabControl.Location = new System.Drawing.Point (0, 0);
      tabControl.Name = "tabControl";
      tabControl.SelectedTabPage = tabPageMain;
      // With the tab header hidden and a single page, the tab control acts as a plain container.
      tabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
      tabControl.Size = new System.Drawing.Size (556, 439);
      tabControl.TabIndex = 0;
      tabControl.TabPages.AddRange (new DevExpress.XtraTab.XtraTabPage[] {
        tabPageMain});
      // 
      // tabPageMain
      // 
      tabPageMain.Controls.Add (chkPayNonFoodArticles);
      // The order of Controls.Add affects z-order only; keyboard order follows the TabIndex values
      // set on each control.
      tabPageMain.Controls.Add (lblAbcGroup);
      tabPageMain.Controls.Add (cbAbcGroup);
      tabPageMain.Controls.Add (chkValid);
      tabPageMain.Controls.Add (cbVisibilityCriteria);
      tabPageMain.Controls.Add (lblVisibilityCriteria);
      tabPageMain.Controls.Add (lblVoucherReval);
      tabPageMain.Controls.Add (cbVoucherRevaluation);
      tabPageMain.Controls.Add (lblVoucherDiscount);
      tabPageMain.Controls.Add (cbVoucherDiscount);
      tabPageMain.Controls.Add (lblVoucherPrepayRevaluation);
      tabPageMain.Controls.Add (cbVoucherPrepayRevaluation);
      tabPageMain.Controls.Add (medDescription);
      tabPageMain.Controls.Add (cbInvoiceCompany);
      tabPageMain.Controls.Add (lblInvoiceCompany);
      tabPageMain.Controls.Add (chkUseInPrepayment);
      tabPageMain.Controls.Add (chkRefundGiven);
      tabPageMain.Controls.Add (edVoucherValue);
      tabPageMain.Controls.Add (lblVoucherValue);
      tabPageMain.Controls.Add (cbPayment);
      tabPageMain.Controls.Add (lblPayment);
      tabPageMain.Controls.Add (edCode);
      tabPageMain.Controls.Add (lblCode);
      tabPageMain.Controls.Add (lblDescription);
      tabPageMain.Name = "tabPageMain";
      tabPageMain.Size = new System.Drawing.Size (550, 433);
      tabPageMain.Text = "Main definition";
      // 
      // lblAbcGroup
      // 
      lblAbcGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
      lblAbcGroup.Appearance.Options.UseBackColor = true;
      lblAbcGroup.Appearance.Options.UseTextOptions = true;
      lblAbcGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblAbcGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblAbcGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblAbcGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblAbcGroup.Location = new System.Drawing.Point (16, 350);
      lblAbcGroup.Name = "lblAbcGroup";
      lblAbcGroup.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblAbcGroup.Size = new System.Drawing.Size (106, 26);
      lblAbcGroup.TabIndex = 26;
      lblAbcGroup.Text = "Abc group";
      lblAbcGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbAbcGroup
      // 
      cbAbcGroup.AlphanumericSort = true;
      // The groups lookup resolves descriptions with the same current-language, main-language,
      // base-column fallback. Unlike the discount lookups, it has no ORDER BY and no visibility
      // token.
      cbAbcGroup.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
      // DbController and DbFieldName bind the combo to ABC_GROUP_ID. ToOpenFormName names the
      // groups form for this lookup.
      cbAbcGroup.DbController = dbController;
      cbAbcGroup.DbFieldName = "ABC_GROUP_ID";
      cbAbcGroup.EditValue = "";
      cbAbcGroup.EditWidth = 80;
      cbAbcGroup.LabelControl = lblAbcGroup;
      cbAbcGroup.Location = new System.Drawing.Point (136, 353);
      cbAbcGroup.Name = "cbAbcGroup";
      cbAbcGroup.Properties.Buttons.AddRange (new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton (DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      cbAbcGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      cbAbcGroup.SearchMode = DbSearchMode.Equal;
      cbAbcGroup.Size = new System.Drawing.Size (295, 20);
      cbAbcGroup.TabIndex = 27;
      cbAbcGroup.ToOpenFormName = "GroupsForm";
      // 
      // chkValid
      // 
      chkValid.DbController = dbController;
      chkValid.DbFieldName = "IS_VALID";
      // New vouchers start as valid. Leaving the default untouched never triggers the usage check
      // in CanDisableVoucher, because that check needs is_valid modified to false.
      chkValid.DefaultValue = true;
      chkValid.Location = new System.Drawing.Point (291, 17);
      chkValid.Name = "chkValid";
      chkValid.Properties.Caption = "Valid";
      chkValid.SearchMode = DbSearchMode.Equal;
      chkValid.Size = new System.Drawing.Size (140, 19);
      chkValid.TabIndex = 2;
      // 
      // cbVisibilityCriteria
      // 
      cbVisibilityCriteria.AlphanumericSort = true;
      // The visibility criteria lookup lists id, code and description, then the read-only token.
      // Its last element is an empty line.
      cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "!!VisibilityTableFilter",
        ""};
      cbVisibilityCriteria.DbController = dbController;
      cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
      cbVisibilityCriteria.EditValue = "";
      cbVisibilityCriteria.EditWidth = 80;
      cbVisibilityCriteria.LabelControl = lblVisibilityCriteria;
      cbVisibilityCriteria.Location = new System.Drawing.Point (136, 86);
      cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      cbVisibilityCriteria.Properties.Buttons.AddRange (new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton (DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      cbVisibilityCriteria.SearchMode = DbSearchMode.Equal;
      cbVisibilityCriteria.Size = new System.Drawing.Size (295, 20);
      cbVisibilityCriteria.TabIndex = 6;
      cbVisibilityCriteria.ToOpenFormName = null;
      // This is the only hook that rebuilds the invoiced-company list. Changing the visibility
      // criteria by any path that raises EditValueChanged reruns the filtering.
      cbVisibilityCriteria.EditValueChanged += new System.EventHandler (cbVisibilityCriteria_EditValueChanged);
      // 
      // lblVisibilityCriteria
      // 
      lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
      lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
      lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblVisibilityCriteria.Location = new System.Drawing.Point (15, 83);
      lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblVisibilityCriteria.Size = new System.Drawing.Size (115, 26);
      lblVisibilityCriteria.TabIndex = 5;
      lblVisibilityCriteria.Text = "Visibility criteria";
      lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblVoucherReval
      // 
      lblVoucherReval.Appearance.BackColor = System.Drawing.Color.Transparent;
      lblVoucherReval.Appearance.Options.UseBackColor = true;
      lblVoucherReval.Appearance.Options.UseTextOptions = true;
      lblVoucherReval.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblVoucherReval.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblVoucherReval.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblVoucherReval.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblVoucherReval.Location = new System.Drawing.Point (15, 258);
      lblVoucherReval.Name = "lblVoucherReval";
      lblVoucherReval.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblVoucherReval.Size = new System.Drawing.Size (115, 26);
      lblVoucherReval.TabIndex = 15;
      lblVoucherReval.Text = "Voucher revaluation";
      lblVoucherReval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbVoucherRevaluation
      // 
      cbVoucherRevaluation.AlphanumericSort = true;
      // The revaluation lookup offers only valid discounts, sorted by code and subject to the
      // visibility token. It has the same text as the prepayment revaluation lookup.
      cbVoucherRevaluation.ComboFillSql = new string[] {
        "SELECT ",
        "d.id,",
        "d.code,",
        "COALESCE(lol.description, lsl.description, d.description)",
        "FROM discounts d",
        "LEFT JOIN lan_discounts lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = d.id)",
        "LEFT JOIN lan_discounts lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = d.id)",
        "WHERE d.is_valid = 1",
        "!!VisibilityChildFilter",
        "ORDER BY d.code"};
      cbVoucherRevaluation.DbController = dbController;
      cbVoucherRevaluation.DbFieldName = "REVALUATION_ID";
      cbVoucherRevaluation.EditValue = "";
      cbVoucherRevaluation.EditWidth = 80;
      cbVoucherRevaluation.Location = new System.Drawing.Point (136, 261);
      cbVoucherRevaluation.Name = "cbVoucherRevaluation";
      cbVoucherRevaluation.Properties.Buttons.AddRange (new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton (DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      cbVoucherRevaluation.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      cbVoucherRevaluation.Size = new System.Drawing.Size (295, 20);
      // The title images come from resource keys in the form's embedded resources; the code does
      // not load them from files.
      toolTipTitleRevaluation.Appearance.Image = (System.Drawing.Image) resources.GetObject ("resource.Image");
      toolTipTitleRevaluation.Appearance.Options.UseImage = true;
      toolTipTitleRevaluation.ImageOptions.Image = (System.Drawing.Image) resources.GetObject ("resource.Image1");
      toolTipTitleRevaluation.Text = "Voucher revaluation:";
      toolTipItemRevaluation.LeftIndent = 6;
      toolTipItemRevaluation.Text = "If present, when the voucher is sold, it will apply a discount, calculated on the voucher amount.";
      superToolTipRevaluation.Items.Add (toolTipTitleRevaluation);
      superToolTipRevaluation.Items.Add (toolTipItemRevaluation);
      cbVoucherRevaluation.SuperTip = superToolTipRevaluation;
      cbVoucherRevaluation.TabIndex = 16;
      cbVoucherRevaluation.ToOpenFormName = "DiscountsForm";
      // 
      // lblVoucherDiscount
      // 
      lblVoucherDiscount.Appearance.Options.UseTextOptions = true;
      lblVoucherDiscount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblVoucherDiscount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblVoucherDiscount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblVoucherDiscount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblVoucherDiscount.Location = new System.Drawing.Point (15, 188);
      lblVoucherDiscount.Name = "lblVoucherDiscount";
      lblVoucherDiscount.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblVoucherDiscount.Size = new System.Drawing.Size (115, 26);
      lblVoucherDiscount.TabIndex = 11;
      lblVoucherDiscount.Text = "Voucher Discount";
      lblVoucherDiscount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbVoucherDiscount
      // 
      cbVoucherDiscount.AlphanumericSort = true;
      // The discount lookup is narrower than the two revaluation lookups because of the extra
      // discount_type filter. A discount outside those types cannot be picked here even if it is
      // valid.
      cbVoucherDiscount.ComboFillSql = new string[] {
        "SELECT ",
        "d.id,",
        "d.code,",
        "COALESCE(lol.description, lsl.description, d.description)",
        "FROM discounts d",
        "LEFT JOIN lan_discounts lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = d.id)",
        "LEFT JOIN lan_discounts lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = d.id)",
        "WHERE d.discount_type in (1,3)",
        "AND d.is_valid = 1",
        "!!VisibilityChildFilter",
        "ORDER BY d.code"};
      cbVoucherDiscount.DbController = dbController;
      cbVoucherDiscount.DbFieldName = "DISCOUNT_ID";
      cbVoucherDiscount.EditValue = "";
      cbVoucherDiscount.EditWidth = 80;
      cbVoucherDiscount.Location = new System.Drawing.Point (136, 191);
      cbVoucherDiscount.Name = "cbVoucherDiscount";
      cbVoucherDiscount.Properties.Buttons.AddRange (new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton (DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      cbVoucherDiscount.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      cbVoucherDiscount.Size = new System.Drawing.Size (295, 20);
      toolTipTitleDiscount.Appearance.Image = (System.Drawing.Image) resources.GetObject ("resource.Image2");
      toolTipTitleDiscount.Appearance.Options.UseImage = true;
      toolTipTitleDiscount.Text = "Voucher discount:";
      toolTipItemDiscount.LeftIndent = 6;
      toolTipItemDiscount.Text = "If present, when the voucher is sold, it will apply a generic discount to the transaction.";
      superToolTipDiscount.Items.Add (toolTipTitleDiscount);
      superToolTipDiscount.Items.Add (toolTipItemDiscount);
      cbVoucherDiscount.SuperTip = superToolTipDiscount;
      cbVoucherDiscount.TabIndex = 12;
      cbVoucherDiscount.ToOpenFormName = "DiscountsForm";
      // 
      // lblVoucherPrepayRevaluation
      // 
      lblVoucherPrepayRevaluation.Appearance.BackColor = System.Drawing.Color.Transparent;
      lblVoucherPrepayRevaluation.Appearance.Options.UseBackColor = true;
      lblVoucherPrepayRevaluation.Appearance.Options.UseTextOptions = true;
      lblVoucherPrepayRevaluation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblVoucherPrepayRevaluation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblVoucherPrepayRevaluation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblVoucherPrepayRevaluation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblVoucherPrepayRevaluation.Location = new System.Drawing.Point (15, 223);
      lblVoucherPrepayRevaluation.Name = "lblVoucherPrepayRevaluation";
      lblVoucherPrepayRevaluation.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblVoucherPrepayRevaluation.Size = new System.Drawing.Size (115, 26);
      lblVoucherPrepayRevaluation.TabIndex = 13;
      lblVoucherPrepayRevaluation.Text = "Voucher prepayment revaluation";
      lblVoucherPrepayRevaluation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbVoucherPrepayRevaluation
      // 
      cbVoucherPrepayRevaluation.AlphanumericSort = true;
      // The prepayment revaluation lookup shares the revaluation combo's query text but is bound
      // to its own column, PREPAY_REVALUATION_ID.
      cbVoucherPrepayRevaluation.ComboFillSql = new string[] {
        "SELECT ",
        "d.id,",
        "d.code,",
        "COALESCE(lol.description, lsl.description, d.description)",
        "FROM discounts d",
        "LEFT JOIN lan_discounts lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = d.id)",
        "LEFT JOIN lan_discounts lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = d.id)",
        "WHERE d.is_valid = 1",
        "!!VisibilityChildFilter",
        "ORDER BY d.code"};
      cbVoucherPrepayRevaluation.DbController = dbController;
      cbVoucherPrepayRevaluation.DbFieldName = "PREPAY_REVALUATION_ID";
      cbVoucherPrepayRevaluation.EditValue = "";
      cbVoucherPrepayRevaluation.EditWidth = 80;
      cbVoucherPrepayRevaluation.Location = new System.Drawing.Point (136, 226);
      cbVoucherPrepayRevaluation.Name = "cbVoucherPrepayRevaluation";
      cbVoucherPrepayRevaluation.Properties.Buttons.AddRange (new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton (DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      cbVoucherPrepayRevaluation.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      cbVoucherPrepayRevaluation.Size = new System.Drawing.Size (295, 20);
      toolTipTitlePrepayRevaluation.Appearance.Options.UseImage = true;
      toolTipTitlePrepayRevaluation.Text = "Voucher prepayment revaluation:";
      toolTipItemPrepayRevaluation.LeftIndent = 6;
      toolTipItemPrepayRevaluation.Text = "If present, overwrite the shop voucher prepayment revaluation.";
      superToolTipPrepayRevaluation.Items.Add (toolTipTitlePrepayRevaluation);
      superToolTipPrepayRevaluation.Items.Add (toolTipItemPrepayRevaluation);
      cbVoucherPrepayRevaluation.SuperTip = superToolTipPrepayRevaluation;
      cbVoucherPrepayRevaluation.TabIndex = 14;
      cbVoucherPrepayRevaluation.ToOpenFormName = "DiscountsForm";
      // 
      // medDescription
      // 
      medDescription.DbController = dbController;
      medDescription.DbFieldName = "DESCRIPTION";
      medDescription.EditValue = "";
      medDescription.LabelControl = lblDescription;
      medDescription.Location = new System.Drawing.Point (136, 51);
      medDescription.Name = "medDescription";
      medDescription.SearchMode = DbSearchMode.Like;
      medDescription.Size = new System.Drawing.Size (295, 20);
      medDescription.TabIndex = 4;
      // 
      // lblDescription
      // 
      lblDescription.Appearance.Options.UseTextOptions = true;
      lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblDescription.Location = new System.Drawing.Point (15, 48);
      lblDescription.Name = "lblDescription";
      lblDescription.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblDescription.Size = new System.Drawing.Size (115, 26);
      lblDescription.TabIndex = 3;
      lblDescription.Text = "Description";
      lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbInvoiceCompany
      // 
      cbInvoiceCompany.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM companies",
        "ORDER BY code"};
      cbInvoiceCompany.DbController = dbController;
      cbInvoiceCompany.DbFieldName = "INVOICE_COMPANY_ID";
      cbInvoiceCompany.LabelControl = lblInvoiceCompany;
      cbInvoiceCompany.Location = new System.Drawing.Point (136, 321);
      cbInvoiceCompany.Name = "cbInvoiceCompany";
      cbInvoiceCompany.Properties.Buttons.AddRange (new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton (DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      cbInvoiceCompany.Properties.PopupSizeable = true;
      cbInvoiceCompany.SearchMode = DbSearchMode.Equal;
      cbInvoiceCompany.Size = new System.Drawing.Size (295, 20);
      cbInvoiceCompany.TabIndex = 20;
      // 
      // lblInvoiceCompany
      // 
      lblInvoiceCompany.Appearance.Options.UseTextOptions = true;
      lblInvoiceCompany.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblInvoiceCompany.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblInvoiceCompany.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblInvoiceCompany.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblInvoiceCompany.Location = new System.Drawing.Point (15, 318);
      lblInvoiceCompany.Name = "lblInvoiceCompany";
      lblInvoiceCompany.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblInvoiceCompany.Size = new System.Drawing.Size (115, 26);
      lblInvoiceCompany.TabIndex = 19;
      lblInvoiceCompany.Text = "Invoiced company";
      lblInvoiceCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chkUseInPrepayment
      // 
      chkUseInPrepayment.DbController = dbController;
      chkUseInPrepayment.DbFieldName = "USE_IN_PREPAYMENT";
      chkUseInPrepayment.Location = new System.Drawing.Point (291, 291);
      chkUseInPrepayment.Name = "chkUseInPrepayment";
      chkUseInPrepayment.Properties.Caption = "Use in prepayment";
      chkUseInPrepayment.Size = new System.Drawing.Size (176, 19);
      chkUseInPrepayment.TabIndex = 18;
      // 
      // chkRefundGiven
      // 
      chkRefundGiven.DbController = dbController;
      chkRefundGiven.DbFieldName = "REFUND_GIVEN";
      chkRefundGiven.Location = new System.Drawing.Point (16, 291);
      chkRefundGiven.Name = "chkRefundGiven";
      chkRefundGiven.Properties.Caption = "Refund given";
      chkRefundGiven.Size = new System.Drawing.Size (160, 19);
      chkRefundGiven.TabIndex = 17;
      // 
      // edVoucherValue
      // 
      edVoucherValue.DbController = dbController;
      edVoucherValue.DbFieldName = "VOUCHER_VALUE";
      edVoucherValue.EditValue = "";
      edVoucherValue.LabelControl = lblVoucherValue;
      edVoucherValue.Location = new System.Drawing.Point (136, 156);
      edVoucherValue.Name = "edVoucherValue";
      edVoucherValue.Size = new System.Drawing.Size (136, 20);
      edVoucherValue.TabIndex = 10;
      // 
      // lblVoucherValue
      // 
      lblVoucherValue.Appearance.Options.UseTextOptions = true;
      lblVoucherValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblVoucherValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblVoucherValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblVoucherValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblVoucherValue.Location = new System.Drawing.Point (15, 153);
      lblVoucherValue.Name = "lblVoucherValue";
      lblVoucherValue.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblVoucherValue.Size = new System.Drawing.Size (115, 26);
      lblVoucherValue.TabIndex = 9;
      lblVoucherValue.Text = "Voucher value";
      lblVoucherValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbPayment
      // 
      cbPayment.ComboFillSql = new string[] {
        "SELECT ",
        "pay.id,",
        "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
        "FROM payments pay",
        "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
        "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
        "WHERE pay.payment_type=4",
        "AND pay.is_valid = 1",
        "ORDER BY pay.code"};
      cbPayment.DbController = dbController;
      cbPayment.DbFieldName = "PAYMENT_ID";
      cbPayment.LabelControl = lblPayment;
      cbPayment.Location = new System.Drawing.Point (136, 121);
      cbPayment.Name = "cbPayment";
      cbPayment.Properties.Buttons.AddRange (new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton (DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      cbPayment.Properties.PopupSizeable = true;
      cbPayment.Size = new System.Drawing.Size (295, 20);
      cbPayment.TabIndex = 8;
      // 
      // lblPayment
      // 
      lblPayment.Appearance.Options.UseTextOptions = true;
      lblPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblPayment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblPayment.Location = new System.Drawing.Point (15, 118);
      lblPayment.Name = "lblPayment";
      lblPayment.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblPayment.Size = new System.Drawing.Size (115, 26);
      lblPayment.TabIndex = 7;
      lblPayment.Text = "Payment";
      lblPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edCode
      // 
      edCode.DbController = dbController;
      edCode.DbFieldName = "CODE";
      edCode.LabelControl = lblCode;
      edCode.Location = new System.Drawing.Point (136, 16);
      edCode.Name = "edCode";
      edCode.SearchMode = DbSearchMode.Equal;
      edCode.Size = new System.Drawing.Size (136, 20);
      edCode.TabIndex = 1;
      // 
      // lblCode
      // 
      lblCode.Appearance.Options.UseTextOptions = true;
      lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      lblCode.Location = new System.Drawing.Point (15, 13);
      lblCode.Name = "lblCode";
      lblCode.Padding = new System.Windows.Forms.Padding (3, 0, 3, 0);
      lblCode.Size = new System.Drawing.Size (115, 26);
      lblCode.TabIndex = 0;
      lblCode.Text = "Code";
      lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chkPayNonFoodArticles
      // 
      chkPayNonFoodArticles.DbController = dbController;
      // Bound even when the constructor hides it for HR, so the field remains part of the record
      // the form edits.
      chkPayNonFoodArticles.DbFieldName = "PAY_NON_FOOD_ARTICLES";
      chkPayNonFoodArticles.Location = new System.Drawing.Point (16, 388);
      chkPayNonFoodArticles.Name = "chkPayNonFoodArticles";
      chkPayNonFoodArticles.Properties.Caption = "Can be used to pay for non-food items";
      chkPayNonFoodArticles.Size = new System.Drawing.Size (415, 19);
      chkPayNonFoodArticles.TabIndex = 28;
      // 
      // VouchersForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
      ClientSize = new System.Drawing.Size (753, 481);
      Icon = (System.Drawing.Icon) resources.GetObject ("$this.Icon");
      MenuText = "&Vouchers";
      MinimumSize = new System.Drawing.Size (640, 517);
      Name = "VouchersForm";
      RibbonPageGroupName = "Settlements";
      RibbonPageName = "Sale items";
      Text = "Vouchers definition";
      // The insert check is attached last among the event hooks. Its handler is
      // VouchersForm_BeforeActionInsert above.
      BeforeActionInsert += new CheckUserInputEvent (VouchersForm_BeforeActionInsert);
      ((System.ComponentModel.ISupportInitialize) (pnlControls)).EndInit ();
      pnlControls.ResumeLayout (false);
      ((System.ComponentModel.ISupportInitialize) (tabControl)).EndInit ();
      tabControl.ResumeLayout (false);
      tabPageMain.ResumeLayout (false);
      ((System.ComponentModel.ISupportInitialize) (cbAbcGroup.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (chkValid.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (cbVisibilityCriteria.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (cbVoucherRevaluation.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (cbVoucherDiscount.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (cbVoucherPrepayRevaluation.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (medDescription.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (cbInvoiceCompany.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (chkUseInPrepayment.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (chkRefundGiven.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (edVoucherValue.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (cbPayment.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (edCode.Properties)).EndInit ();
      ((System.ComponentModel.ISupportInitialize) (chkPayNonFoodArticles.Properties)).EndInit ();
      // ResumeLayout(false) ends the suspension without forcing an immediate layout pass, matching
      // the other resumes above.
      ResumeLayout (false);
    }
  }
}
