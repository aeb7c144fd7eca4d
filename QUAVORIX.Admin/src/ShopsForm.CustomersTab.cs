/*
 * Configures the shop form's prepayment VAT and revaluation combos, image grid and licensed-module
 * grids, binding each editor to a database field through dbController, then hooks form events and
 * ends layout suspension.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class ShopsForm : FormBase
	{
    /// <summary>
    /// The EndInit and ResumeLayout calls come last, so layout runs once, after every property is
    /// set.
    /// </summary>
    private void InitializeComponentPart6()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopsForm));
      DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
      ((System.Windows.Forms.Control)cbVocherDiffRecharge).TabIndex = 28;
      cbVoucherPrepayBalanceVat.ComboFillSql = new string[] 
      {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||CAST(vat_percent AS VARCHAR(30))||'%'",
        "FROM vats",
        "ORDER BY code"
      };
      cbVoucherPrepayBalanceVat.DbController = dbController;
      cbVoucherPrepayBalanceVat.DbFieldName = "VOUCHER_BALANCE_VAT_ID";
      ((DevExpress.XtraEditors.BaseEdit)cbVoucherPrepayBalanceVat).EditValue = "dbComboBox1";
      cbVoucherPrepayBalanceVat.LabelControl = lblVoucherPrepayBalanceVat;
      ((System.Windows.Forms.Control)cbVoucherPrepayBalanceVat).Location = new System.Drawing.Point(201, 361);
      ((System.Windows.Forms.Control)cbVoucherPrepayBalanceVat).Name = "cbVoucherPrepayBalanceVat";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbVoucherPrepayBalanceVat).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
            cbVoucherPrepayBalanceVat.Properties.PopupSizeable = true;
            cbVoucherPrepayBalanceVat.Size = new System.Drawing.Size(212, 20);
            cbVoucherPrepayBalanceVat.TabIndex = 25;
            cbVoucherPrepayBalanceVat.ToolTip = "The vat used when the payments is made with a voucher balance of a prepaied card";
            lblVoucherPrepayBalanceVat.Appearance.Options.UseTextOptions = true;
            lblVoucherPrepayBalanceVat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblVoucherPrepayBalanceVat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblVoucherPrepayBalanceVat.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblVoucherPrepayBalanceVat.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVoucherPrepayBalanceVat.Location = new System.Drawing.Point(7, 361);
            lblVoucherPrepayBalanceVat.Name = "lblVoucherPrepayBalanceVat";
            lblVoucherPrepayBalanceVat.Padding = new Padding(3, 0, 3, 0);
            lblVoucherPrepayBalanceVat.Size = new System.Drawing.Size(188, 26);
            lblVoucherPrepayBalanceVat.TabIndex = 26;
            lblVoucherPrepayBalanceVat.Text = "Prepayment voucher balance VAT";
      lblVoucherPrepayBalanceVat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lVATExemptionPriority.Appearance.BackColor = System.Drawing.Color.Transparent;
            lVATExemptionPriority.Appearance.Options.UseBackColor = true;
            lVATExemptionPriority.Appearance.Options.UseTextOptions = true;
            lVATExemptionPriority.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lVATExemptionPriority.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lVATExemptionPriority.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lVATExemptionPriority.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lVATExemptionPriority.Location = new System.Drawing.Point(7, 326);
            lVATExemptionPriority.Name = "lVATExemptionPriority";
            lVATExemptionPriority.Padding = new Padding(3, 0, 3, 0);
            lVATExemptionPriority.Size = new System.Drawing.Size(188, 26);
            lVATExemptionPriority.TabIndex = 23;
            lVATExemptionPriority.Text = "VAT exemption priority";
      lVATExemptionPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbVATExemptionPriority.ComboFillSql = null;
      cbVATExemptionPriority.DbController = dbController;
      cbVATExemptionPriority.DbFieldName = "VAT_EXEMPTION_PRIORITY";
      cbVATExemptionPriority.LabelControl = lVATExemptionPriority;
            cbVATExemptionPriority.Location = new System.Drawing.Point(201, 329);
            cbVATExemptionPriority.Name = "cbVATExemptionPriority";
            cbVATExemptionPriority.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
            cbVATExemptionPriority.Properties.PopupSizeable = true;
            cbVATExemptionPriority.Size = new System.Drawing.Size(212, 20);
            cbVATExemptionPriority.TabIndex = 24;
      chkDenyModification.DbController = dbController;
      chkDenyModification.DbFieldName = "DENY_MODIFICATION_TEMPLATE";
            chkDenyModification.Location = new System.Drawing.Point(448, 151);
            chkDenyModification.Name = "chkDenyModification";
            chkDenyModification.Properties.Caption = "Deny modification of the template customer";
            chkDenyModification.Size = new System.Drawing.Size(300, 20);
            chkDenyModification.TabIndex = 20;
      chkAdvancedGeneration.DbController = dbController;
      chkAdvancedGeneration.DbFieldName = "CARD_ADVANCED_GENERATION";
            chkAdvancedGeneration.Location = new System.Drawing.Point(448, 181);
            chkAdvancedGeneration.Name = "chkAdvancedGeneration";
            chkAdvancedGeneration.Properties.Caption = "Use advanced card number generation";
            chkAdvancedGeneration.Size = new System.Drawing.Size(300, 20);
            chkAdvancedGeneration.TabIndex = 19;
      cbPrepayPrecollectVATArticle.ComboFillSql = new string[] 
      {
        "SELECT a.id,",
        "       a.code,",
        "       Coalesce( ld1.description, ld2.description, a.description )",
        "FROM   articles a",
        "       left join lan_articles ld1 ON ( ld1.field_name = 'DESCRIPTION' AND ld1.language_id = !!currentlanguageid AND ld1.parent_id = a.id )",
        "       left join lan_articles ld2 ON ( ld2.field_name = 'DESCRIPTION' AND ld2.language_id = !!mainlanguageid AND ld2.parent_id = a.id )",
        "WHERE",
        "      a.is_valid=1 !!VisibilityChildFilter(a.)",
        "ORDER  BY a.code "
      };
      cbPrepayPrecollectVATArticle.DbController = dbController;
      cbPrepayPrecollectVATArticle.DbFieldName = "PREPAY_VATCOLL_ARTICLE_ID";
      cbPrepayPrecollectVATArticle.EditWidth = 80;
      cbPrepayPrecollectVATArticle.LabelControl = lblPrepayPrecollectVATArticle;
            cbPrepayPrecollectVATArticle.Location = new System.Drawing.Point(201, 158);
            cbPrepayPrecollectVATArticle.Name = "cbPrepayPrecollectVATArticle";
            cbPrepayPrecollectVATArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbPrepayPrecollectVATArticle.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
            cbPrepayPrecollectVATArticle.Size = new System.Drawing.Size(212, 20);
      toolTipTitleItem9.Text = "VAT Precollection article:";
      toolTipItem9.LeftIndent = 6;
      toolTipItem9.Text = "It is a technical article used by the system\r\nto perform the collection of VAT applied to\r\nprepayment recharge operations on \r\nprecollected cards (mainly for country IT)";
      superToolTip5.Items.Add(toolTipTitleItem9);
      superToolTip5.Items.Add(toolTipItem9);
            cbPrepayPrecollectVATArticle.SuperTip = superToolTip5;
            cbPrepayPrecollectVATArticle.TabIndex = 4;
      cbPrepayPrecollectVATArticle.ToOpenFormName = "ArticlesForm";
            lblPrepayPrecollectVATArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPrepayPrecollectVATArticle.Location = new System.Drawing.Point(7, 155);
            lblPrepayPrecollectVATArticle.Name = "lblPrepayPrecollectVATArticle";
            lblPrepayPrecollectVATArticle.Padding = new Padding(3, 0, 3, 0);
            lblPrepayPrecollectVATArticle.Size = new System.Drawing.Size(188, 26);
            lblPrepayPrecollectVATArticle.TabIndex = 18;
            lblPrepayPrecollectVATArticle.Text = "Prepay VAT precollection article";
      lblPrepayPrecollectVATArticle.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      cbVoucherInvoiceVat.ComboFillSql = new string[] 
      {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||CAST(vat_percent AS VARCHAR(30))||'%'",
        "FROM vats",
        "WHERE !!VisibilityChildFilter ",
        "!!ShopVatFilter ",
        "ORDER BY code"
      };
      cbVoucherInvoiceVat.DbController = dbController;
      cbVoucherInvoiceVat.DbFieldName = "VOUCHER_INVOICE_VAT_ID";
            cbVoucherInvoiceVat.EditValue = "dbComboBox1";
      cbVoucherInvoiceVat.LabelControl = lblVoucherInvoiceVAT;
            cbVoucherInvoiceVat.Location = new System.Drawing.Point(201, 295);
            cbVoucherInvoiceVat.Name = "cbVoucherInvoiceVat";
            cbVoucherInvoiceVat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
            cbVoucherInvoiceVat.Properties.PopupSizeable = true;
            cbVoucherInvoiceVat.Size = new System.Drawing.Size(212, 20);
            cbVoucherInvoiceVat.TabIndex = 8;
            lblVoucherInvoiceVAT.Appearance.Options.UseTextOptions = true;
            lblVoucherInvoiceVAT.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblVoucherInvoiceVAT.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblVoucherInvoiceVAT.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblVoucherInvoiceVAT.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVoucherInvoiceVAT.Location = new System.Drawing.Point(7, 292);
            lblVoucherInvoiceVAT.Name = "lblVoucherInvoiceVAT";
            lblVoucherInvoiceVAT.Padding = new Padding(3, 0, 3, 0);
            lblVoucherInvoiceVAT.Size = new System.Drawing.Size(188, 26);
            lblVoucherInvoiceVAT.TabIndex = 14;
            lblVoucherInvoiceVAT.Text = "Voucher invoice VAT";
      lblVoucherInvoiceVAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbPrepayArticleVAT.AlphanumericSort = true;
      cbPrepayArticleVAT.ComboFillSql = new string[] 
      {
        "SELECT ",
        "v.id,",
        "v.code,",
        "CAST(v.vat_percent AS VARCHAR(20))||'% ' || COALESCE(lol.description, lsl.description, v.description)",
        "FROM vats v",
        "LEFT JOIN lan_vats lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = v.id)",
        "LEFT JOIN lan_vats lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = v.id)",
        "WHERE v.vat_percent = 0",
        "AND v.id not in (SELECT vat_id FROM vat_overrides)",
        "AND v.id not in (SELECT vat_id FROM vat_modifications)",
        "!!VisibilityChildFilter ",
        "!!ShopVatFilter ",
        "ORDER BY v.code"
      };
      cbPrepayArticleVAT.DbController = dbController;
      cbPrepayArticleVAT.DbFieldName = "PREPAY_ARTICLE_VAT_ID";
      cbPrepayArticleVAT.EditWidth = 80;
      cbPrepayArticleVAT.LabelControl = lblPrepayArticleVAT;
            cbPrepayArticleVAT.Location = new System.Drawing.Point(201, 228);
            cbPrepayArticleVAT.Name = "cbPrepayArticleVAT";
            cbPrepayArticleVAT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbPrepayArticleVAT.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
            cbPrepayArticleVAT.Size = new System.Drawing.Size(212, 20);
      toolTipTitleItem10.Text = "Exemption VAT:";
      toolTipItem10.LeftIndent = 6;
      toolTipItem10.Text = "Is the VAT used in country IT to record the articles paid with prepay or vouchers, or in other countries to record the pay with vouchers, subsidies or debtors.\r\nIt must have a value 0%";
      superToolTip6.Items.Add(toolTipTitleItem10);
      superToolTip6.Items.Add(toolTipItem10);
            cbPrepayArticleVAT.SuperTip = superToolTip6;
            cbPrepayArticleVAT.TabIndex = 6;
      cbPrepayArticleVAT.ToOpenFormName = "VatsForm";
            lblPrepayArticleVAT.Appearance.Options.UseTextOptions = true;
            lblPrepayArticleVAT.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPrepayArticleVAT.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPrepayArticleVAT.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblPrepayArticleVAT.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPrepayArticleVAT.Location = new System.Drawing.Point(7, 225);
            lblPrepayArticleVAT.Name = "lblPrepayArticleVAT";
            lblPrepayArticleVAT.Padding = new Padding(3, 0, 3, 0);
            lblPrepayArticleVAT.Size = new System.Drawing.Size(188, 26);
            lblPrepayArticleVAT.TabIndex = 10;
            lblPrepayArticleVAT.Text = "VAT exemption";
      lblPrepayArticleVAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbPrepayRechargeVAT.AlphanumericSort = true;
      cbPrepayRechargeVAT.ComboFillSql = new string[] 
      {
        "SELECT ",
        "v.id,",
        "v.code,",
        "CAST(v.vat_percent AS VARCHAR(20))||'% ' || COALESCE(lol.description, lsl.description, v.description)",
        "FROM vats v",
        "LEFT JOIN lan_vats lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = v.id)",
        "LEFT JOIN lan_vats lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = v.id)",
        "WHERE v.id not in (select coalesce(prepay_article_vat_id,0) from shops)",
        "!!VisibilityChildFilter ",
        "!!ShopVatFilter ",
        "ORDER BY v.code"
      };
      cbPrepayRechargeVAT.DbController = dbController;
      cbPrepayRechargeVAT.DbFieldName = "PREPAY_RECHARGE_VAT_ID";
      cbPrepayRechargeVAT.EditWidth = 80;
      cbPrepayRechargeVAT.LabelControl = lblPrepayRechargeVAT;
            cbPrepayRechargeVAT.Location = new System.Drawing.Point(201, 194);
            cbPrepayRechargeVAT.Name = "cbPrepayRechargeVAT";
            cbPrepayRechargeVAT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbPrepayRechargeVAT.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
            cbPrepayRechargeVAT.Size = new System.Drawing.Size(212, 20);
      toolTipTitleItem11.Text = "Prepay recharge VAT";
      toolTipItem11.LeftIndent = 6;
      toolTipItem11.Text = "Is the VAT used in country IT to recording and invoicing the prepayment recharges.";
      superToolTip7.Items.Add(toolTipTitleItem11);
      superToolTip7.Items.Add(toolTipItem11);
            cbPrepayRechargeVAT.SuperTip = superToolTip7;
            cbPrepayRechargeVAT.TabIndex = 5;
      cbPrepayRechargeVAT.ToOpenFormName = "VatsForm";
            lblPrepayRechargeVAT.Appearance.Options.UseTextOptions = true;
            lblPrepayRechargeVAT.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPrepayRechargeVAT.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPrepayRechargeVAT.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblPrepayRechargeVAT.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPrepayRechargeVAT.Location = new System.Drawing.Point(7, 191);
            lblPrepayRechargeVAT.Name = "lblPrepayRechargeVAT";
            lblPrepayRechargeVAT.Padding = new Padding(3, 0, 3, 0);
            lblPrepayRechargeVAT.Size = new System.Drawing.Size(188, 26);
            lblPrepayRechargeVAT.TabIndex = 8;
            lblPrepayRechargeVAT.Text = "Prepay recharge VAT";
      lblPrepayRechargeVAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbPrepayArticleMode.ComboFillSql = null;
      cbPrepayArticleMode.DbController = dbController;
      cbPrepayArticleMode.DbFieldName = "PREPAY_ARTICLE_MODE";
      cbPrepayArticleMode.LabelControl = lblPrepayArticleMode;
            cbPrepayArticleMode.Location = new System.Drawing.Point(201, 262);
            cbPrepayArticleMode.Name = "cbPrepayArticleMode";
            cbPrepayArticleMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
            cbPrepayArticleMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] 
      {
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Article with VAT below or equal", 0, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Article with VAT below or equal except special one", 1, -1)
      });
            cbPrepayArticleMode.Properties.PopupSizeable = true;
            cbPrepayArticleMode.Size = new System.Drawing.Size(212, 20);
            cbPrepayArticleMode.TabIndex = 7;
            lblPrepayArticleMode.Appearance.Options.UseTextOptions = true;
            lblPrepayArticleMode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPrepayArticleMode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPrepayArticleMode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblPrepayArticleMode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPrepayArticleMode.Location = new System.Drawing.Point(7, 259);
            lblPrepayArticleMode.Name = "lblPrepayArticleMode";
            lblPrepayArticleMode.Padding = new Padding(3, 0, 3, 0);
            lblPrepayArticleMode.Size = new System.Drawing.Size(188, 26);
            lblPrepayArticleMode.TabIndex = 12;
            lblPrepayArticleMode.Text = "Prepay article mode";
      lblPrepayArticleMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblPrepaymentVat.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblPrepaymentVat.Appearance.Options.UseBackColor = true;
            lblPrepaymentVat.Appearance.Options.UseTextOptions = true;
            lblPrepaymentVat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPrepaymentVat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPrepaymentVat.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblPrepaymentVat.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPrepaymentVat.Location = new System.Drawing.Point(7, 123);
            lblPrepaymentVat.Name = "lblPrepaymentVat";
            lblPrepaymentVat.Padding = new Padding(3, 0, 3, 0);
            lblPrepaymentVat.Size = new System.Drawing.Size(188, 26);
            lblPrepaymentVat.TabIndex = 6;
            lblPrepaymentVat.Text = "Prepayment VAT";
      lblPrepaymentVat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbPrepaymentVat.ComboFillSql = new string[] 
      {
        "SELECT id,CAST (vat_percent AS VARCHAR(20))||'%'",
        "FROM vats",
        "WHERE !!VisibilityChildFilter ",
        "!!ShopVatFilter ",
        "ORDER BY code"
      };
      cbPrepaymentVat.DbController = dbController;
      cbPrepaymentVat.DbFieldName = "PREPAY_VAT_ID";
      cbPrepaymentVat.LabelControl = lblPrepaymentVat;
            cbPrepaymentVat.Location = new System.Drawing.Point(201, 126);
            cbPrepaymentVat.Name = "cbPrepaymentVat";
            cbPrepaymentVat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
            cbPrepaymentVat.Properties.PopupSizeable = true;
            cbPrepaymentVat.Size = new System.Drawing.Size(212, 20);
            cbPrepaymentVat.TabIndex = 3;
      cbVoucherPrepayRevaluation.AlphanumericSort = true;
      cbVoucherPrepayRevaluation.ComboFillSql = new string[] 
      {
        "SELECT ",
        "discounts.id,",
        "discounts.code,",
        "COALESCE(lol.description, lsl.description, discounts.description)",
        "FROM discounts",
        "LEFT JOIN lan_discounts lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = discounts.id)",
        "LEFT JOIN lan_discounts lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = discounts.id)",
        "WHERE is_valid = 1",
        "!!VisibilityChildFilter",
        "ORDER BY discounts.code"
      };
      cbVoucherPrepayRevaluation.DbController = dbController;
      cbVoucherPrepayRevaluation.DbFieldName = "PREPAY_VOUCHER_REVAL_ID";
      cbVoucherPrepayRevaluation.EditWidth = 80;
      cbVoucherPrepayRevaluation.LabelControl = lblVoucherPrepayRevaluation;
            cbVoucherPrepayRevaluation.Location = new System.Drawing.Point(201, 92);
            cbVoucherPrepayRevaluation.Name = "cbVoucherPrepayRevaluation";
            cbVoucherPrepayRevaluation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbVoucherPrepayRevaluation.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
            cbVoucherPrepayRevaluation.Size = new System.Drawing.Size(329, 20);
            cbVoucherPrepayRevaluation.TabIndex = 2;
      cbVoucherPrepayRevaluation.ToOpenFormName = "DiscountsForm";
            lblVoucherPrepayRevaluation.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblVoucherPrepayRevaluation.Appearance.Options.UseBackColor = true;
            lblVoucherPrepayRevaluation.Appearance.Options.UseTextOptions = true;
            lblVoucherPrepayRevaluation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblVoucherPrepayRevaluation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblVoucherPrepayRevaluation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblVoucherPrepayRevaluation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVoucherPrepayRevaluation.Location = new System.Drawing.Point(7, 89);
            lblVoucherPrepayRevaluation.Name = "lblVoucherPrepayRevaluation";
            lblVoucherPrepayRevaluation.Padding = new Padding(3, 0, 3, 0);
            lblVoucherPrepayRevaluation.Size = new System.Drawing.Size(188, 26);
            lblVoucherPrepayRevaluation.TabIndex = 4;
            lblVoucherPrepayRevaluation.Text = "Voucher prepayment revaluation";
      lblVoucherPrepayRevaluation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbCreditCardPrepayRevaluantion.AlphanumericSort = true;
      cbCreditCardPrepayRevaluantion.ComboFillSql = new string[] 
      {
        "SELECT ",
        "discounts.id,",
        "discounts.code,",
        "COALESCE(lol.description, lsl.description, discounts.description)",
        "FROM discounts",
        "LEFT JOIN lan_discounts lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = discounts.id)",
        "LEFT JOIN lan_discounts lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = discounts.id)",
        "WHERE is_valid = 1",
        "!!VisibilityChildFilter",
        "ORDER BY discounts.code"
      };
      cbCreditCardPrepayRevaluantion.DbController = dbController;
      cbCreditCardPrepayRevaluantion.DbFieldName = "PREPAY_CREDIT_CARD_REVAL_ID";
      cbCreditCardPrepayRevaluantion.EditWidth = 80;
      cbCreditCardPrepayRevaluantion.LabelControl = lblCreditCardPrepalRevaluation;
            cbCreditCardPrepayRevaluantion.Location = new System.Drawing.Point(201, 58);
            cbCreditCardPrepayRevaluantion.Name = "cbCreditCardPrepayRevaluantion";
            cbCreditCardPrepayRevaluantion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbCreditCardPrepayRevaluantion.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
            cbCreditCardPrepayRevaluantion.Size = new System.Drawing.Size(329, 20);
            cbCreditCardPrepayRevaluantion.TabIndex = 1;
      cbCreditCardPrepayRevaluantion.ToOpenFormName = "DiscountsForm";
            lblCreditCardPrepalRevaluation.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCreditCardPrepalRevaluation.Appearance.Options.UseBackColor = true;
            lblCreditCardPrepalRevaluation.Appearance.Options.UseTextOptions = true;
            lblCreditCardPrepalRevaluation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCreditCardPrepalRevaluation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCreditCardPrepalRevaluation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCreditCardPrepalRevaluation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCreditCardPrepalRevaluation.Location = new System.Drawing.Point(7, 55);
            lblCreditCardPrepalRevaluation.Name = "lblCreditCardPrepalRevaluation";
            lblCreditCardPrepalRevaluation.Padding = new Padding(3, 0, 3, 0);
            lblCreditCardPrepalRevaluation.Size = new System.Drawing.Size(188, 26);
            lblCreditCardPrepalRevaluation.TabIndex = 2;
            lblCreditCardPrepalRevaluation.Text = "Credit card prepayment revaluation";
      lblCreditCardPrepalRevaluation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbCashPrepayRevaluation.AlphanumericSort = true;
      cbCashPrepayRevaluation.ComboFillSql = new string[] 
      {
        "SELECT ",
        "discounts.id,",
        "discounts.code,",
        "COALESCE(lol.description, lsl.description, discounts.description)",
        "FROM discounts",
        "LEFT JOIN lan_discounts lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = discounts.id)",
        "LEFT JOIN lan_discounts lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = discounts.id)",
        "WHERE is_valid = 1",
        "!!VisibilityChildFilter",
        "ORDER BY discounts.code"
      };
      cbCashPrepayRevaluation.DbController = dbController;
      cbCashPrepayRevaluation.DbFieldName = "PREPAY_CASH_REVAL_ID";
      cbCashPrepayRevaluation.EditWidth = 80;
      cbCashPrepayRevaluation.LabelControl = lblCashPrepayRevaluation;
            cbCashPrepayRevaluation.Location = new System.Drawing.Point(201, 24);
            cbCashPrepayRevaluation.Name = "cbCashPrepayRevaluation";
            cbCashPrepayRevaluation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbCashPrepayRevaluation.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
            cbCashPrepayRevaluation.Size = new System.Drawing.Size(329, 20);
            cbCashPrepayRevaluation.TabIndex = 0;
      cbCashPrepayRevaluation.ToOpenFormName = "DiscountsForm";
            lblCashPrepayRevaluation.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCashPrepayRevaluation.Appearance.Options.UseBackColor = true;
            lblCashPrepayRevaluation.Appearance.Options.UseTextOptions = true;
            lblCashPrepayRevaluation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCashPrepayRevaluation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCashPrepayRevaluation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCashPrepayRevaluation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCashPrepayRevaluation.Location = new System.Drawing.Point(7, 21);
            lblCashPrepayRevaluation.Name = "lblCashPrepayRevaluation";
            lblCashPrepayRevaluation.Padding = new Padding(3, 0, 3, 0);
            lblCashPrepayRevaluation.Size = new System.Drawing.Size(188, 26);
            lblCashPrepayRevaluation.TabIndex = 0;
            lblCashPrepayRevaluation.Text = "Cash prepayment revaluation";
      lblCashPrepayRevaluation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            tabImage.Controls.Add(grdImages);
            tabImage.Name = "tabImage";
      tabImage.Size = new System.Drawing.Size(676, 418);
      tabImage.Text = "Image";
            grdImages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      grdImages.DbController = dbController;
      grdImages.DbImagesTableName = "SHOP_IMAGES";
            grdImages.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdImages.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] 
      {
        new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")
      });
      grdImages.ForeignKeyImageField = "SHOP_ID";
            grdImages.Location = new System.Drawing.Point(3, 3);
      grdImages.MainView = gvImages;
            grdImages.Name = "grdImages";
      grdImages.NullDescription = "No image data";
            grdImages.Size = new System.Drawing.Size(671, 144);
            grdImages.TabIndex = 14;
            grdImages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] 
      {
        gvImages
      });
      gvImages.BestFitEnabled = true;
            gvImages.GridControl = grdImages;
            gvImages.Name = "gvImages";
            gvImages.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gvImages.OptionsCustomization.AllowFilter = false;
            gvImages.OptionsCustomization.AllowGroup = false;
            gvImages.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gvImages.OptionsView.ShowGroupPanel = false;
            gvImages.RowHeight = 124;
            tabLicensedModules.Controls.Add(lmgTills);
            tabLicensedModules.Controls.Add(lblModulesPerTills);
            tabLicensedModules.Controls.Add(lblModulesPerShop);
            tabLicensedModules.Controls.Add(lmgShop);
            tabLicensedModules.Name = "tabLicensedModules";
      tabLicensedModules.Size = new System.Drawing.Size(676, 418);
      tabLicensedModules.Text = "Licensed modules";
      lmgTills.DbController = dbController;
            lmgTills.Location = new System.Drawing.Point(292, 28);
            lmgTills.MainView = gvLmgTills;
      lmgTills.Mode = LicensedModulesGrid.AssociationMode.Till;
            lmgTills.Name = "lmgTills";
            lmgTills.Size = new System.Drawing.Size(256, 374);
            lmgTills.TabIndex = 4;
            lmgTills.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] 
      {
        gvLmgTills
      });
            gvLmgTills.GridControl = lmgTills;
            gvLmgTills.Name = "gvLmgTills";
            lblModulesPerTills.Appearance.Options.UseTextOptions = true;
            lblModulesPerTills.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblModulesPerTills.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblModulesPerTills.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblModulesPerTills.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblModulesPerTills.Location = new System.Drawing.Point(292, 2);
            lblModulesPerTills.Name = "lblModulesPerTills";
            lblModulesPerTills.Padding = new Padding(3, 0, 3, 0);
            lblModulesPerTills.Size = new System.Drawing.Size(256, 21);
            lblModulesPerTills.TabIndex = 3;
            lblModulesPerTills.Text = "Select licensed modules per shop tills";
      lblModulesPerTills.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblModulesPerShop.Appearance.Options.UseTextOptions = true;
            lblModulesPerShop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblModulesPerShop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblModulesPerShop.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblModulesPerShop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblModulesPerShop.Location = new System.Drawing.Point(4, 2);
            lblModulesPerShop.Name = "lblModulesPerShop";
            lblModulesPerShop.Padding = new Padding(3, 0, 3, 0);
            lblModulesPerShop.Size = new System.Drawing.Size(256, 21);
            lblModulesPerShop.TabIndex = 2;
            lblModulesPerShop.Text = "Select licensed modules per shop";
      lblModulesPerShop.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      lmgShop.DbController = dbController;
            lmgShop.Location = new System.Drawing.Point(4, 28);
            lmgShop.MainView = gvLmgShop;
      lmgShop.Mode = LicensedModulesGrid.AssociationMode.Shop;
            lmgShop.Name = "lmgShop";
            lmgShop.Size = new System.Drawing.Size(256, 374);
            lmgShop.TabIndex = 0;
            lmgShop.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] 
      {
        gvLmgShop
      });
            gvLmgShop.GridControl = lmgShop;
            gvLmgShop.Name = "gvLmgShop";
      base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      base.ClientSize = new System.Drawing.Size(932, 470);
      base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
      base.ListSize = 240;
      base.MenuText = "&Shops";
      this.MinimumSize = new System.Drawing.Size(638, 509);
      base.Name = "ShopsForm";
      base.RibbonBigButton = true;
      base.RibbonPageGroupName = "Shops";
      base.RibbonPageName = "Shops";
      this.Text = "Shops definition";
      base.BeforeActionClear += new CheckUserInputEvent(ShopsForm_BeforeActionClear);
      base.BeforeActionInsert += new CheckUserInputEvent(ShopsForm_BeforeActionInsert);
      base.SelectionChanged += new SelectionChangedEvent(ShopsForm_SelectionChanged);
      base.FillingSearchGrid += new FillSearchGridEvent(ShopsForm_FillingSearchGrid);
      this.Load += new System.EventHandler(ShopsForm_Load);
      ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabMainDefinitions.ResumeLayout(false);
      tableLayoutPanel2.ResumeLayout(false);
      tableLayoutPanel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.ImageComboBoxEdit)cbPrimaryClosing).Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.ImageComboBoxEdit)cbAllowNoConnectivityClosing).Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.ImageComboBoxEdit)cbSecondaryClosing).Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.ImageComboBoxEdit)cbOperatorClosingPeriod).Properties).EndInit();
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.TimeEdit)edEndOfDay).Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.TimeEdit)edMinInterval).Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.TimeEdit)edWarningTime).Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.TimeEdit)edForcedClosingTime).Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.TimeEdit)edReopenTime).Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)meClosingEstimation.Properties).EndInit();
    }

  }
}
