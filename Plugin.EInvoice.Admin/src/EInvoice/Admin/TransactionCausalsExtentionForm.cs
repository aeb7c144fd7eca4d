/*
 * Builds a form whose panel holds one group box with a labelled search combo; the combo lists id,
 * code and description from qsra_destinations ordered by code, searches the Code and Description
 * columns, and is bound through the inherited dbController to the QSR_DESTINATION_ID field.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
namespace Plugin.EInvoice.Admin;

/// <summary>
/// Hosts the destination picker that is injected into the transaction reasons form; the picked row
/// id is stored in that record's QSR_DESTINATION_ID field.
/// </summary>
public class TransactionCausalsExtentionForm : FormBase
{
	private IContainer components;
	private GroupBox grpWQSRATransCausal;
	private Label zensaroQsrTechnicalArticleLabel;
	private DbSearchComboBox zensaroQsrTechnicalArticleDbSearchComboBox;

	public TransactionCausalsExtentionForm()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		// Always called, whether or not disposing is true, so the base form can release its own
		// resources as well.
		base.Dispose(disposing);
	}

	/// <summary>
	/// The group box name must stay grpWQSRATransCausal, because the plugin injects it by that
	/// name.
	/// </summary>
	private void InitializeComponent()
	{
		grpWQSRATransCausal = new GroupBox();
		zensaroQsrTechnicalArticleLabel = new Label();
		zensaroQsrTechnicalArticleDbSearchComboBox = new DbSearchComboBox();
		((ISupportInitialize)pnlControls).BeginInit();
		pnlControls.SuspendLayout();
		grpWQSRATransCausal.SuspendLayout();
		((ISupportInitialize)((PopupContainerEdit)zensaroQsrTechnicalArticleDbSearchComboBox).Properties).BeginInit();
		SuspendLayout();
		// 
		// pnlControls
		// 
		pnlControls.Controls.Add(grpWQSRATransCausal);
		pnlControls.Size = new Size(682, 562);
		// 
		// grpWQSRATransCausal
		// 
		grpWQSRATransCausal.Controls.Add(zensaroQsrTechnicalArticleLabel);
		grpWQSRATransCausal.Controls.Add(zensaroQsrTechnicalArticleDbSearchComboBox);
		grpWQSRATransCausal.Location = new Point(2, 436);
		grpWQSRATransCausal.Name = "grpWQSRATransCausal";
		grpWQSRATransCausal.Size = new Size(683, 82);
		grpWQSRATransCausal.TabIndex = 0;
		grpWQSRATransCausal.TabStop = false;
		grpWQSRATransCausal.Text = "Zensaro-QSRA Parameters";
		// 
		// zensaroQsrTechnicalArticleLabel
		// 
		zensaroQsrTechnicalArticleLabel.AutoSize = true;
		zensaroQsrTechnicalArticleLabel.Location = new Point(19, 36);
		zensaroQsrTechnicalArticleLabel.Name = "zensaroQsrTechnicalArticleLabel";
		zensaroQsrTechnicalArticleLabel.Size = new Size(123, 13);
		zensaroQsrTechnicalArticleLabel.TabIndex = 39;
		zensaroQsrTechnicalArticleLabel.Text = "Zensaro - QSR Destination";
		// 
		// zensaroQsrTechnicalArticleDbSearchComboBox
		// 
		zensaroQsrTechnicalArticleDbSearchComboBox.ComboFillSql = new string[] { "SELECT id, code, description", "FROM qsra_destinations", "ORDER BY code" };
		zensaroQsrTechnicalArticleDbSearchComboBox.DbController = dbController;
		zensaroQsrTechnicalArticleDbSearchComboBox.DbFieldName = "QSR_DESTINATION_ID";
		zensaroQsrTechnicalArticleDbSearchComboBox.EditWidth = 80;
		zensaroQsrTechnicalArticleDbSearchComboBox.Label = zensaroQsrTechnicalArticleLabel;
		zensaroQsrTechnicalArticleDbSearchComboBox.Location = new Point(148, 33);
		zensaroQsrTechnicalArticleDbSearchComboBox.Name = "zensaroQsrTechnicalArticleDbSearchComboBox";
		((PopupContainerEdit)zensaroQsrTechnicalArticleDbSearchComboBox).Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
		zensaroQsrTechnicalArticleDbSearchComboBox.SearchColumnNames = new string[] { "Code", "Description" };
		zensaroQsrTechnicalArticleDbSearchComboBox.Size = new Size(314, 20);
		zensaroQsrTechnicalArticleDbSearchComboBox.TabIndex = 38;
		zensaroQsrTechnicalArticleDbSearchComboBox.ToOpenFormName = null;
		// 
		// TransactionCausalsExtentionForm
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(884, 562);
		Name = "TransactionCausalsExtentionForm";
		Text = "TransactionCausalsExtentionForm";
		Controls.SetChildIndex(pnlControls, 0);
		((ISupportInitialize)pnlControls).EndInit();
		pnlControls.ResumeLayout(false);
		grpWQSRATransCausal.ResumeLayout(false);
		grpWQSRATransCausal.PerformLayout();
		((ISupportInitialize)((PopupContainerEdit)zensaroQsrTechnicalArticleDbSearchComboBox).Properties).EndInit();
		ResumeLayout(false);
	}
}
