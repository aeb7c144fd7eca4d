/*
 * Builds a form with one tab control, anchored on all four sides, holding a single tab with a
 * labelled search combo; the inherited dbController is pointed at the SYSTEM_PARAMETERS table, and
 * the combo, bound to it, lists id, code and description from articles ordered by code and writes
 * ZWOND_QSR_TECH_ARTICLE_ID.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
namespace Plugin.ZZensaroQsrAutomation.Admin;

/// <summary>
/// Hosts the technical article picker that is injected as a tab into the system parameters form.
/// </summary>
public class SystemParametersExtensionForm : FormBase
{
	private IContainer components;
	/// <summary>
	/// Protected, as is tabZensaro, so derived types can reach both.
	/// </summary>
	protected XtraTabControl tabControl;
	protected XtraTabPage tabZensaro;
	private Label zensaroQsrTechnicalArticleLabel;
	private DbSearchComboBox zensaroQsrTechnicalArticleDbSearchComboBox;

	public SystemParametersExtensionForm()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The tab page must stay named tabZensaro, because the plugin looks it up by that name and
	/// adds it to the host's tabControl.
	/// </summary>
	private void InitializeComponent()
	{
		tabControl = new XtraTabControl();
		tabZensaro = new XtraTabPage();
		zensaroQsrTechnicalArticleLabel = new Label();
		zensaroQsrTechnicalArticleDbSearchComboBox = new DbSearchComboBox();
		((ISupportInitialize)pnlControls).BeginInit();
		pnlControls.SuspendLayout();
		((ISupportInitialize)tabControl).BeginInit();
		tabControl.SuspendLayout();
		tabZensaro.SuspendLayout();
		((ISupportInitialize)((PopupContainerEdit)zensaroQsrTechnicalArticleDbSearchComboBox).Properties).BeginInit();
		SuspendLayout();
		// 
		// pnlControls
		// 
		pnlControls.Controls.Add(tabControl);
		pnlControls.Size = new Size(682, 561);
		// 
		// dbController
		// 
		dbController.DbTableName = "SYSTEM_PARAMETERS";
		// 
		// tabControl
		// 
		tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		tabControl.Location = new Point(-5, 5);
		tabControl.Name = "tabControl";
		tabControl.SelectedTabPage = tabZensaro;
		tabControl.Size = new Size(682, 531);
		tabControl.TabIndex = 0;
		tabControl.TabPages.AddRange(new XtraTabPage[] { tabZensaro });
		// 
		// tabZensaro
		// 
		tabZensaro.Controls.Add(zensaroQsrTechnicalArticleLabel);
		tabZensaro.Controls.Add(zensaroQsrTechnicalArticleDbSearchComboBox);
		tabZensaro.Name = "tabZensaro";
		tabZensaro.Padding = new Padding(3);
		tabZensaro.Size = new Size(680, 506);
		tabZensaro.Text = "Zensaro-QSRA Parameters";
		// 
		// zensaroQsrTechnicalArticleLabel
		// 
		zensaroQsrTechnicalArticleLabel.AutoSize = true;
		zensaroQsrTechnicalArticleLabel.Location = new Point(6, 10);
		zensaroQsrTechnicalArticleLabel.Name = "zensaroQsrTechnicalArticleLabel";
		zensaroQsrTechnicalArticleLabel.Size = new Size(146, 13);
		zensaroQsrTechnicalArticleLabel.TabIndex = 24;
		zensaroQsrTechnicalArticleLabel.Text = "Zensaro - QSR Technical Article";
		// 
		// zensaroQsrTechnicalArticleDbSearchComboBox
		// 
		zensaroQsrTechnicalArticleDbSearchComboBox.ComboFillSql = new string[] { "SELECT id, code, description", "FROM articles", "ORDER BY code" };
		zensaroQsrTechnicalArticleDbSearchComboBox.DbController = dbController;
		zensaroQsrTechnicalArticleDbSearchComboBox.DbFieldName = "ZWOND_QSR_TECH_ARTICLE_ID";
		zensaroQsrTechnicalArticleDbSearchComboBox.EditWidth = 80;
		zensaroQsrTechnicalArticleDbSearchComboBox.Label = zensaroQsrTechnicalArticleLabel;
		zensaroQsrTechnicalArticleDbSearchComboBox.Location = new Point(178, 7);
		zensaroQsrTechnicalArticleDbSearchComboBox.Name = "zensaroQsrTechnicalArticleDbSearchComboBox";
		((PopupContainerEdit)zensaroQsrTechnicalArticleDbSearchComboBox).Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
		zensaroQsrTechnicalArticleDbSearchComboBox.SearchColumnNames = new string[] { "Code", "Description" };
		zensaroQsrTechnicalArticleDbSearchComboBox.Size = new Size(411, 20);
		zensaroQsrTechnicalArticleDbSearchComboBox.TabIndex = 23;
		zensaroQsrTechnicalArticleDbSearchComboBox.ToOpenFormName = null;
		// 
		// SystemParametersExtensionForm
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(884, 561);
		Name = "SystemParametersExtensionForm";
		Text = "SystemParametersExtensionForm";
		((ISupportInitialize)pnlControls).EndInit();
		pnlControls.ResumeLayout(false);
		((ISupportInitialize)tabControl).EndInit();
		tabControl.ResumeLayout(false);
		tabZensaro.ResumeLayout(false);
		tabZensaro.PerformLayout();
		((ISupportInitialize)((PopupContainerEdit)zensaroQsrTechnicalArticleDbSearchComboBox).Properties).EndInit();
		ResumeLayout(false);
	}
}
