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
    /// Sets up the prepayment and voucher VAT editors, revaluation combos, image grid and module
    /// grids; new control settings belong before the closing EndInit/ResumeLayout calls.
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
      ((DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbVoucherPrepayBalanceVat).Properties).PopupSizeable = true;
      ((System.Windows.Forms.Control)cbVoucherPrepayBalanceVat).Size = new System.Drawing.Size(212, 20);
      ((System.Windows.Forms.Control)cbVoucherPrepayBalanceVat).TabIndex = 25;
      ((DevExpress.XtraEditors.BaseControl)cbVoucherPrepayBalanceVat).ToolTip = "The vat used when the payments is made with a voucher balance of a prepaied card";
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayBalanceVat).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayBalanceVat).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayBalanceVat).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayBalanceVat).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayBalanceVat).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblVoucherPrepayBalanceVat).Location = new System.Drawing.Point(7, 361);
      ((System.Windows.Forms.Control)lblVoucherPrepayBalanceVat).Name = "lblVoucherPrepayBalanceVat";
      ((System.Windows.Forms.Control)lblVoucherPrepayBalanceVat).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblVoucherPrepayBalanceVat).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblVoucherPrepayBalanceVat).TabIndex = 26;
      ((System.Windows.Forms.Control)lblVoucherPrepayBalanceVat).Text = "Prepayment voucher balance VAT";
      lblVoucherPrepayBalanceVat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lVATExemptionPriority).Appearance).BackColor = System.Drawing.Color.Transparent;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lVATExemptionPriority).Appearance.Options).UseBackColor = true;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lVATExemptionPriority).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lVATExemptionPriority).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lVATExemptionPriority).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lVATExemptionPriority).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lVATExemptionPriority).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lVATExemptionPriority).Location = new System.Drawing.Point(7, 326);
      ((System.Windows.Forms.Control)lVATExemptionPriority).Name = "lVATExemptionPriority";
      ((System.Windows.Forms.Control)lVATExemptionPriority).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lVATExemptionPriority).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lVATExemptionPriority).TabIndex = 23;
      ((System.Windows.Forms.Control)lVATExemptionPriority).Text = "VAT exemption priority";
      lVATExemptionPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbVATExemptionPriority.ComboFillSql = null;
      cbVATExemptionPriority.DbController = dbController;
      cbVATExemptionPriority.DbFieldName = "VAT_EXEMPTION_PRIORITY";
      cbVATExemptionPriority.LabelControl = lVATExemptionPriority;
      ((System.Windows.Forms.Control)cbVATExemptionPriority).Location = new System.Drawing.Point(201, 329);
      ((System.Windows.Forms.Control)cbVATExemptionPriority).Name = "cbVATExemptionPriority";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbVATExemptionPriority).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      ((DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbVATExemptionPriority).Properties).PopupSizeable = true;
      ((System.Windows.Forms.Control)cbVATExemptionPriority).Size = new System.Drawing.Size(212, 20);
      ((System.Windows.Forms.Control)cbVATExemptionPriority).TabIndex = 24;
      chkDenyModification.DbController = dbController;
      chkDenyModification.DbFieldName = "DENY_MODIFICATION_TEMPLATE";
      ((System.Windows.Forms.Control)chkDenyModification).Location = new System.Drawing.Point(448, 151);
      ((System.Windows.Forms.Control)chkDenyModification).Name = "chkDenyModification";
      ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)((DevExpress.XtraEditors.CheckEdit)chkDenyModification).Properties).Caption = "Deny modification of the template customer";
      ((System.Windows.Forms.Control)chkDenyModification).Size = new System.Drawing.Size(300, 20);
      ((System.Windows.Forms.Control)chkDenyModification).TabIndex = 20;
      chkAdvancedGeneration.DbController = dbController;
      chkAdvancedGeneration.DbFieldName = "CARD_ADVANCED_GENERATION";
      ((System.Windows.Forms.Control)chkAdvancedGeneration).Location = new System.Drawing.Point(448, 181);
      ((System.Windows.Forms.Control)chkAdvancedGeneration).Name = "chkAdvancedGeneration";
      ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)((DevExpress.XtraEditors.CheckEdit)chkAdvancedGeneration).Properties).Caption = "Use advanced card number generation";
      ((System.Windows.Forms.Control)chkAdvancedGeneration).Size = new System.Drawing.Size(300, 20);
      ((System.Windows.Forms.Control)chkAdvancedGeneration).TabIndex = 19;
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
      ((System.Windows.Forms.Control)cbPrepayPrecollectVATArticle).Location = new System.Drawing.Point(201, 158);
      ((System.Windows.Forms.Control)cbPrepayPrecollectVATArticle).Name = "cbPrepayPrecollectVATArticle";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.PopupContainerEdit)cbPrepayPrecollectVATArticle).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbPrepayPrecollectVATArticle.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
      ((System.Windows.Forms.Control)cbPrepayPrecollectVATArticle).Size = new System.Drawing.Size(212, 20);
      toolTipTitleItem9.Text = "VAT Precollection article:";
      toolTipItem9.LeftIndent = 6;
      toolTipItem9.Text = "It is a technical article used by the system\r\nto perform the collection of VAT applied to\r\nprepayment recharge operations on \r\nprecollected cards (mainly for country IT)";
      superToolTip5.Items.Add(toolTipTitleItem9);
      superToolTip5.Items.Add(toolTipItem9);
      ((DevExpress.XtraEditors.BaseControl)cbPrepayPrecollectVATArticle).SuperTip = superToolTip5;
      ((System.Windows.Forms.Control)cbPrepayPrecollectVATArticle).TabIndex = 4;
      cbPrepayPrecollectVATArticle.ToOpenFormName = "ArticlesForm";
      ((DevExpress.XtraEditors.LabelControl)lblPrepayPrecollectVATArticle).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblPrepayPrecollectVATArticle).Location = new System.Drawing.Point(7, 155);
      ((System.Windows.Forms.Control)lblPrepayPrecollectVATArticle).Name = "lblPrepayPrecollectVATArticle";
      ((System.Windows.Forms.Control)lblPrepayPrecollectVATArticle).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblPrepayPrecollectVATArticle).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblPrepayPrecollectVATArticle).TabIndex = 18;
      ((System.Windows.Forms.Control)lblPrepayPrecollectVATArticle).Text = "Prepay VAT precollection article";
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
      ((DevExpress.XtraEditors.BaseEdit)cbVoucherInvoiceVat).EditValue = "dbComboBox1";
      cbVoucherInvoiceVat.LabelControl = lblVoucherInvoiceVAT;
      ((System.Windows.Forms.Control)cbVoucherInvoiceVat).Location = new System.Drawing.Point(201, 295);
      ((System.Windows.Forms.Control)cbVoucherInvoiceVat).Name = "cbVoucherInvoiceVat";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbVoucherInvoiceVat).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      ((DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbVoucherInvoiceVat).Properties).PopupSizeable = true;
      ((System.Windows.Forms.Control)cbVoucherInvoiceVat).Size = new System.Drawing.Size(212, 20);
      ((System.Windows.Forms.Control)cbVoucherInvoiceVat).TabIndex = 8;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblVoucherInvoiceVAT).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherInvoiceVAT).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherInvoiceVAT).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherInvoiceVAT).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblVoucherInvoiceVAT).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblVoucherInvoiceVAT).Location = new System.Drawing.Point(7, 292);
      ((System.Windows.Forms.Control)lblVoucherInvoiceVAT).Name = "lblVoucherInvoiceVAT";
      ((System.Windows.Forms.Control)lblVoucherInvoiceVAT).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblVoucherInvoiceVAT).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblVoucherInvoiceVAT).TabIndex = 14;
      ((System.Windows.Forms.Control)lblVoucherInvoiceVAT).Text = "Voucher invoice VAT";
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
      ((System.Windows.Forms.Control)cbPrepayArticleVAT).Location = new System.Drawing.Point(201, 228);
      ((System.Windows.Forms.Control)cbPrepayArticleVAT).Name = "cbPrepayArticleVAT";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.PopupContainerEdit)cbPrepayArticleVAT).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbPrepayArticleVAT.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
      ((System.Windows.Forms.Control)cbPrepayArticleVAT).Size = new System.Drawing.Size(212, 20);
      toolTipTitleItem10.Text = "Exemption VAT:";
      toolTipItem10.LeftIndent = 6;
      toolTipItem10.Text = "Is the VAT used in country IT to record the articles paid with prepay or vouchers, or in other countries to record the pay with vouchers, subsidies or debtors.\r\nIt must have a value 0%";
      superToolTip6.Items.Add(toolTipTitleItem10);
      superToolTip6.Items.Add(toolTipItem10);
      ((DevExpress.XtraEditors.BaseControl)cbPrepayArticleVAT).SuperTip = superToolTip6;
      ((System.Windows.Forms.Control)cbPrepayArticleVAT).TabIndex = 6;
      cbPrepayArticleVAT.ToOpenFormName = "VatsForm";
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblPrepayArticleVAT).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayArticleVAT).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayArticleVAT).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayArticleVAT).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblPrepayArticleVAT).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblPrepayArticleVAT).Location = new System.Drawing.Point(7, 225);
      ((System.Windows.Forms.Control)lblPrepayArticleVAT).Name = "lblPrepayArticleVAT";
      ((System.Windows.Forms.Control)lblPrepayArticleVAT).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblPrepayArticleVAT).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblPrepayArticleVAT).TabIndex = 10;
      ((System.Windows.Forms.Control)lblPrepayArticleVAT).Text = "VAT exemption";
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
      ((System.Windows.Forms.Control)cbPrepayRechargeVAT).Location = new System.Drawing.Point(201, 194);
      ((System.Windows.Forms.Control)cbPrepayRechargeVAT).Name = "cbPrepayRechargeVAT";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.PopupContainerEdit)cbPrepayRechargeVAT).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbPrepayRechargeVAT.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
      ((System.Windows.Forms.Control)cbPrepayRechargeVAT).Size = new System.Drawing.Size(212, 20);
      toolTipTitleItem11.Text = "Prepay recharge VAT";
      toolTipItem11.LeftIndent = 6;
      toolTipItem11.Text = "Is the VAT used in country IT to recording and invoicing the prepayment recharges.";
      superToolTip7.Items.Add(toolTipTitleItem11);
      superToolTip7.Items.Add(toolTipItem11);
      ((DevExpress.XtraEditors.BaseControl)cbPrepayRechargeVAT).SuperTip = superToolTip7;
      ((System.Windows.Forms.Control)cbPrepayRechargeVAT).TabIndex = 5;
      cbPrepayRechargeVAT.ToOpenFormName = "VatsForm";
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblPrepayRechargeVAT).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayRechargeVAT).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayRechargeVAT).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayRechargeVAT).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblPrepayRechargeVAT).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblPrepayRechargeVAT).Location = new System.Drawing.Point(7, 191);
      ((System.Windows.Forms.Control)lblPrepayRechargeVAT).Name = "lblPrepayRechargeVAT";
      ((System.Windows.Forms.Control)lblPrepayRechargeVAT).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblPrepayRechargeVAT).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblPrepayRechargeVAT).TabIndex = 8;
      ((System.Windows.Forms.Control)lblPrepayRechargeVAT).Text = "Prepay recharge VAT";
      lblPrepayRechargeVAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      cbPrepayArticleMode.ComboFillSql = null;
      cbPrepayArticleMode.DbController = dbController;
      cbPrepayArticleMode.DbFieldName = "PREPAY_ARTICLE_MODE";
      cbPrepayArticleMode.LabelControl = lblPrepayArticleMode;
      ((System.Windows.Forms.Control)cbPrepayArticleMode).Location = new System.Drawing.Point(201, 262);
      ((System.Windows.Forms.Control)cbPrepayArticleMode).Name = "cbPrepayArticleMode";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbPrepayArticleMode).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      ((DevExpress.XtraEditors.ImageComboBoxEdit)cbPrepayArticleMode).Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] 
      {
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Article with VAT below or equal", 0, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Article with VAT below or equal except special one", 1, -1)
      });
      ((DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbPrepayArticleMode).Properties).PopupSizeable = true;
      ((System.Windows.Forms.Control)cbPrepayArticleMode).Size = new System.Drawing.Size(212, 20);
      ((System.Windows.Forms.Control)cbPrepayArticleMode).TabIndex = 7;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblPrepayArticleMode).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayArticleMode).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayArticleMode).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepayArticleMode).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblPrepayArticleMode).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblPrepayArticleMode).Location = new System.Drawing.Point(7, 259);
      ((System.Windows.Forms.Control)lblPrepayArticleMode).Name = "lblPrepayArticleMode";
      ((System.Windows.Forms.Control)lblPrepayArticleMode).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblPrepayArticleMode).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblPrepayArticleMode).TabIndex = 12;
      ((System.Windows.Forms.Control)lblPrepayArticleMode).Text = "Prepay article mode";
      lblPrepayArticleMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepaymentVat).Appearance).BackColor = System.Drawing.Color.Transparent;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblPrepaymentVat).Appearance.Options).UseBackColor = true;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblPrepaymentVat).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepaymentVat).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepaymentVat).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblPrepaymentVat).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblPrepaymentVat).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblPrepaymentVat).Location = new System.Drawing.Point(7, 123);
      ((System.Windows.Forms.Control)lblPrepaymentVat).Name = "lblPrepaymentVat";
      ((System.Windows.Forms.Control)lblPrepaymentVat).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblPrepaymentVat).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblPrepaymentVat).TabIndex = 6;
      ((System.Windows.Forms.Control)lblPrepaymentVat).Text = "Prepayment VAT";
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
      ((System.Windows.Forms.Control)cbPrepaymentVat).Location = new System.Drawing.Point(201, 126);
      ((System.Windows.Forms.Control)cbPrepaymentVat).Name = "cbPrepaymentVat";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbPrepaymentVat).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      ((DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit)((DevExpress.XtraEditors.ImageComboBoxEdit)cbPrepaymentVat).Properties).PopupSizeable = true;
      ((System.Windows.Forms.Control)cbPrepaymentVat).Size = new System.Drawing.Size(212, 20);
      ((System.Windows.Forms.Control)cbPrepaymentVat).TabIndex = 3;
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
      ((System.Windows.Forms.Control)cbVoucherPrepayRevaluation).Location = new System.Drawing.Point(201, 92);
      ((System.Windows.Forms.Control)cbVoucherPrepayRevaluation).Name = "cbVoucherPrepayRevaluation";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.PopupContainerEdit)cbVoucherPrepayRevaluation).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbVoucherPrepayRevaluation.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
      ((System.Windows.Forms.Control)cbVoucherPrepayRevaluation).Size = new System.Drawing.Size(329, 20);
      ((System.Windows.Forms.Control)cbVoucherPrepayRevaluation).TabIndex = 2;
      cbVoucherPrepayRevaluation.ToOpenFormName = "DiscountsForm";
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayRevaluation).Appearance).BackColor = System.Drawing.Color.Transparent;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayRevaluation).Appearance.Options).UseBackColor = true;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayRevaluation).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayRevaluation).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayRevaluation).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayRevaluation).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblVoucherPrepayRevaluation).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblVoucherPrepayRevaluation).Location = new System.Drawing.Point(7, 89);
      ((System.Windows.Forms.Control)lblVoucherPrepayRevaluation).Name = "lblVoucherPrepayRevaluation";
      ((System.Windows.Forms.Control)lblVoucherPrepayRevaluation).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblVoucherPrepayRevaluation).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblVoucherPrepayRevaluation).TabIndex = 4;
      ((System.Windows.Forms.Control)lblVoucherPrepayRevaluation).Text = "Voucher prepayment revaluation";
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
      ((System.Windows.Forms.Control)cbCreditCardPrepayRevaluantion).Location = new System.Drawing.Point(201, 58);
      ((System.Windows.Forms.Control)cbCreditCardPrepayRevaluantion).Name = "cbCreditCardPrepayRevaluantion";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.PopupContainerEdit)cbCreditCardPrepayRevaluantion).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbCreditCardPrepayRevaluantion.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
      ((System.Windows.Forms.Control)cbCreditCardPrepayRevaluantion).Size = new System.Drawing.Size(329, 20);
      ((System.Windows.Forms.Control)cbCreditCardPrepayRevaluantion).TabIndex = 1;
      cbCreditCardPrepayRevaluantion.ToOpenFormName = "DiscountsForm";
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblCreditCardPrepalRevaluation).Appearance).BackColor = System.Drawing.Color.Transparent;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblCreditCardPrepalRevaluation).Appearance.Options).UseBackColor = true;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblCreditCardPrepalRevaluation).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblCreditCardPrepalRevaluation).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblCreditCardPrepalRevaluation).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblCreditCardPrepalRevaluation).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblCreditCardPrepalRevaluation).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblCreditCardPrepalRevaluation).Location = new System.Drawing.Point(7, 55);
      ((System.Windows.Forms.Control)lblCreditCardPrepalRevaluation).Name = "lblCreditCardPrepalRevaluation";
      ((System.Windows.Forms.Control)lblCreditCardPrepalRevaluation).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblCreditCardPrepalRevaluation).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblCreditCardPrepalRevaluation).TabIndex = 2;
      ((System.Windows.Forms.Control)lblCreditCardPrepalRevaluation).Text = "Credit card prepayment revaluation";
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
      ((System.Windows.Forms.Control)cbCashPrepayRevaluation).Location = new System.Drawing.Point(201, 24);
      ((System.Windows.Forms.Control)cbCashPrepayRevaluation).Name = "cbCashPrepayRevaluation";
      ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)((DevExpress.XtraEditors.PopupContainerEdit)cbCashPrepayRevaluation).Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] 
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      cbCashPrepayRevaluation.SearchColumnNames = new string[] 
      {
        "Code",
        "Description"
      };
      ((System.Windows.Forms.Control)cbCashPrepayRevaluation).Size = new System.Drawing.Size(329, 20);
      ((System.Windows.Forms.Control)cbCashPrepayRevaluation).TabIndex = 0;
      cbCashPrepayRevaluation.ToOpenFormName = "DiscountsForm";
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblCashPrepayRevaluation).Appearance).BackColor = System.Drawing.Color.Transparent;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblCashPrepayRevaluation).Appearance.Options).UseBackColor = true;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblCashPrepayRevaluation).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblCashPrepayRevaluation).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblCashPrepayRevaluation).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblCashPrepayRevaluation).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblCashPrepayRevaluation).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblCashPrepayRevaluation).Location = new System.Drawing.Point(7, 21);
      ((System.Windows.Forms.Control)lblCashPrepayRevaluation).Name = "lblCashPrepayRevaluation";
      ((System.Windows.Forms.Control)lblCashPrepayRevaluation).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblCashPrepayRevaluation).Size = new System.Drawing.Size(188, 26);
      ((System.Windows.Forms.Control)lblCashPrepayRevaluation).TabIndex = 0;
      ((System.Windows.Forms.Control)lblCashPrepayRevaluation).Text = "Cash prepayment revaluation";
      lblCashPrepayRevaluation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      ((System.Windows.Forms.Control)tabImage).Controls.Add((System.Windows.Forms.Control)grdImages);
      ((System.Windows.Forms.Control)tabImage).Name = "tabImage";
      tabImage.Size = new System.Drawing.Size(676, 418);
      tabImage.Text = "Image";
      ((System.Windows.Forms.Control)grdImages).Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      grdImages.DbController = dbController;
      grdImages.DbImagesTableName = "SHOP_IMAGES";
      ((DevExpress.XtraEditors.NavigatorButtonBase)((DevExpress.XtraGrid.GridControl)grdImages).EmbeddedNavigator.Buttons.Append).Visible = false;
      ((DevExpress.XtraEditors.NavigatorButtonBase)((DevExpress.XtraGrid.GridControl)grdImages).EmbeddedNavigator.Buttons.CancelEdit).Visible = false;
      ((DevExpress.XtraEditors.NavigatorButtonBase)((DevExpress.XtraGrid.GridControl)grdImages).EmbeddedNavigator.Buttons.Edit).Visible = false;
      ((DevExpress.XtraEditors.NavigatorButtonBase)((DevExpress.XtraGrid.GridControl)grdImages).EmbeddedNavigator.Buttons.EndEdit).Visible = false;
      ((DevExpress.XtraEditors.NavigatorButtonBase)((DevExpress.XtraGrid.GridControl)grdImages).EmbeddedNavigator.Buttons.Next).Visible = false;
      ((DevExpress.XtraEditors.NavigatorButtonBase)((DevExpress.XtraGrid.GridControl)grdImages).EmbeddedNavigator.Buttons.Prev).Visible = false;
      ((DevExpress.XtraEditors.NavigatorButtonBase)((DevExpress.XtraGrid.GridControl)grdImages).EmbeddedNavigator.Buttons.Remove).Visible = false;
      ((DevExpress.XtraEditors.NavigatorBase)((DevExpress.XtraGrid.GridControl)grdImages).EmbeddedNavigator).CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] 
      {
        new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")
      });
      grdImages.ForeignKeyImageField = "SHOP_ID";
      ((System.Windows.Forms.Control)grdImages).Location = new System.Drawing.Point(3, 3);
      grdImages.MainView = gvImages;
      ((System.Windows.Forms.Control)grdImages).Name = "grdImages";
      grdImages.NullDescription = "No image data";
      ((System.Windows.Forms.Control)grdImages).Size = new System.Drawing.Size(671, 144);
      ((System.Windows.Forms.Control)grdImages).TabIndex = 14;
      ((DevExpress.XtraGrid.GridControl)grdImages).ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] 
      {
        gvImages
      });
      gvImages.BestFitEnabled = true;
      ((DevExpress.XtraGrid.Views.Base.BaseView)gvImages).GridControl = (DevExpress.XtraGrid.GridControl)grdImages;
      ((DevExpress.XtraGrid.Views.Base.BaseView)gvImages).Name = "gvImages";
      ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior)((DevExpress.XtraGrid.Views.Grid.GridView)gvImages).OptionsBehavior).AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
      ((DevExpress.XtraGrid.Views.Grid.GridView)gvImages).OptionsCustomization.AllowFilter = false;
      ((DevExpress.XtraGrid.Views.Grid.GridView)gvImages).OptionsCustomization.AllowGroup = false;
      ((DevExpress.XtraGrid.Views.Grid.GridView)gvImages).OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      ((DevExpress.XtraGrid.Views.Grid.GridView)gvImages).OptionsView.ShowGroupPanel = false;
      ((DevExpress.XtraGrid.Views.Grid.GridView)gvImages).RowHeight = 124;
      ((System.Windows.Forms.Control)tabLicensedModules).Controls.Add((System.Windows.Forms.Control)lmgTills);
      ((System.Windows.Forms.Control)tabLicensedModules).Controls.Add((System.Windows.Forms.Control)lblModulesPerTills);
      ((System.Windows.Forms.Control)tabLicensedModules).Controls.Add((System.Windows.Forms.Control)lblModulesPerShop);
      ((System.Windows.Forms.Control)tabLicensedModules).Controls.Add((System.Windows.Forms.Control)lmgShop);
      ((System.Windows.Forms.Control)tabLicensedModules).Name = "tabLicensedModules";
      tabLicensedModules.Size = new System.Drawing.Size(676, 418);
      tabLicensedModules.Text = "Licensed modules";
      lmgTills.DbController = dbController;
      ((System.Windows.Forms.Control)lmgTills).Location = new System.Drawing.Point(292, 28);
      ((DevExpress.XtraGrid.GridControl)lmgTills).MainView = gvLmgTills;
      lmgTills.Mode = LicensedModulesGrid.AssociationMode.Till;
      ((System.Windows.Forms.Control)lmgTills).Name = "lmgTills";
      ((System.Windows.Forms.Control)lmgTills).Size = new System.Drawing.Size(256, 374);
      ((System.Windows.Forms.Control)lmgTills).TabIndex = 4;
      ((DevExpress.XtraGrid.GridControl)lmgTills).ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] 
      {
        gvLmgTills
      });
      ((DevExpress.XtraGrid.Views.Base.BaseView)gvLmgTills).GridControl = (DevExpress.XtraGrid.GridControl)lmgTills;
      ((DevExpress.XtraGrid.Views.Base.BaseView)gvLmgTills).Name = "gvLmgTills";
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblModulesPerTills).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblModulesPerTills).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblModulesPerTills).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblModulesPerTills).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblModulesPerTills).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblModulesPerTills).Location = new System.Drawing.Point(292, 2);
      ((System.Windows.Forms.Control)lblModulesPerTills).Name = "lblModulesPerTills";
      ((System.Windows.Forms.Control)lblModulesPerTills).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblModulesPerTills).Size = new System.Drawing.Size(256, 21);
      ((System.Windows.Forms.Control)lblModulesPerTills).TabIndex = 3;
      ((System.Windows.Forms.Control)lblModulesPerTills).Text = "Select licensed modules per shop tills";
      lblModulesPerTills.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      ((DevExpress.Utils.AppearanceOptions)((DevExpress.XtraEditors.LabelControl)lblModulesPerShop).Appearance.Options).UseTextOptions = true;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblModulesPerShop).Appearance).TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblModulesPerShop).Appearance).TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
      ((DevExpress.Utils.AppearanceObject)((DevExpress.XtraEditors.LabelControl)lblModulesPerShop).Appearance).TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      ((DevExpress.XtraEditors.LabelControl)lblModulesPerShop).AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      ((System.Windows.Forms.Control)lblModulesPerShop).Location = new System.Drawing.Point(4, 2);
      ((System.Windows.Forms.Control)lblModulesPerShop).Name = "lblModulesPerShop";
      ((System.Windows.Forms.Control)lblModulesPerShop).Padding = new Padding(3, 0, 3, 0);
      ((System.Windows.Forms.Control)lblModulesPerShop).Size = new System.Drawing.Size(256, 21);
      ((System.Windows.Forms.Control)lblModulesPerShop).TabIndex = 2;
      ((System.Windows.Forms.Control)lblModulesPerShop).Text = "Select licensed modules per shop";
      lblModulesPerShop.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      lmgShop.DbController = dbController;
      ((System.Windows.Forms.Control)lmgShop).Location = new System.Drawing.Point(4, 28);
      ((DevExpress.XtraGrid.GridControl)lmgShop).MainView = gvLmgShop;
      lmgShop.Mode = LicensedModulesGrid.AssociationMode.Shop;
      ((System.Windows.Forms.Control)lmgShop).Name = "lmgShop";
      ((System.Windows.Forms.Control)lmgShop).Size = new System.Drawing.Size(256, 374);
      ((System.Windows.Forms.Control)lmgShop).TabIndex = 0;
      ((DevExpress.XtraGrid.GridControl)lmgShop).ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] 
      {
        gvLmgShop
      });
      ((DevExpress.XtraGrid.Views.Base.BaseView)gvLmgShop).GridControl = (DevExpress.XtraGrid.GridControl)lmgShop;
      ((DevExpress.XtraGrid.Views.Base.BaseView)gvLmgShop).Name = "gvLmgShop";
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
      ((System.Windows.Forms.Control)pnlControls).ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
      ((System.Windows.Forms.Control)tabControl).ResumeLayout(false);
      ((System.Windows.Forms.Control)tabMainDefinitions).ResumeLayout(false);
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
