/*
 * Edits the rows of the PRINTOUT_TEMPLATES table, whose main content is an XSLT stylesheet typed
 * into a syntax-highlighting editor. The editor is not itself a bound field, so its text is kept
 * in step with the TEMPLATE field repository in both directions: a loaded value fills the editor,
 * and leaving the editor, using the external editor, or inserting or updating a record copies the
 * text back. Before saving, the controller's input check compiles and runs the stylesheet. A
 * failed check refuses the save, shows the error and moves the caret to its position. Picking a
 * template type shows or hides the print-count option.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.IO;

using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.TemplateEditor;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Inherits pnlControls and dbController from FormBase, and InitializeComponent configures
	/// both.
	/// </summary>
	public class PrintoutTemplatesForm : FormBase
	{
		private System.ComponentModel.IContainer components; // Required designer variable.
		protected DbTextEdit edCode;
		protected DbTextEdit edDescription;
		protected QUAVORIXLabelControl lblCode;
		protected QUAVORIXLabelControl lblDescription;
		protected HighlightingTextBox edTemplate;
		protected DbComboBox cbTemplateType;
		protected QUAVORIXLabelControl lblTemplateType;
		protected DbFieldRepository frTemplate;
		protected DevExpress.XtraEditors.SimpleButton btnEditTemplate;
		protected DbCheckEdit chkIncrementPrintCount;
		protected DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		public PrintoutTemplatesForm()
		{
			// Required designer support
			InitializeComponent();
		}

		/// <summary>
		/// Returns true only if the editor text loads as a stylesheet and transforms the test
		/// document without throwing; any exception returns false.
		/// </summary>
		private bool TestTemplate()
		{
			// A minimal document: running a transform on it surfaces errors that only show when
			// the stylesheet executes, not just when it loads.
			string xmlTestDoc = "<test></test>";
			
			try
			{
				XmlTextReader xsltXml = new XmlTextReader(new StringReader(edTemplate.Text));
				// No resolver, so the stylesheet cannot pull in external documents, imports or
				// includes while it is checked.
				xsltXml.XmlResolver = null;
				XslCompiledTransform trans = new XslCompiledTransform();
				trans.Load(xsltXml);
				
				XmlTextReader xmlDocReader = new XmlTextReader(new StringReader(xmlTestDoc));
				StringWriter output = new StringWriter();
				
				// Passes no argument list and discards the output, because only whether the
				// transform throws matters.
				trans.Transform(xmlDocReader, null, output);

				return true;
			}
			catch (Exception ex)
			{
                // Compile errors arrive wrapped in XslLoadException, matched by name, so the inner
                // XmlException is unwrapped to get its line and position.
                if (ex.GetType().Name == "XslLoadException" && ex.InnerException is XmlException)
                {
                    ex = ex.InnerException;
                }

                if (ex is XmlException)
				{
                    XmlException xmlEx = (XmlException)ex;

					QUAVORIXMessageBox.Show(this, xmlEx.Message, Trl.T("Template error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Focus is given to the editor before the caret is set, so the selection below
					// is visible to the user.
					edTemplate.Focus();
					string[] lines = edTemplate.Lines;
					int charPos = 0;
					// XmlException line and position are 1-based; each earlier line adds its
					// length plus 2 for the CR+LF that Lines strips. Example: error at line 3,
					// position 5 after lines of 10 and 20 chars gives (10+2)+(20+2)+4 = 38.
					for (int i = 0; i < xmlEx.LineNumber - 1 && i < lines.Length; i++)
					{
						charPos += lines[i].Length + 2; //For new line
					}
					charPos += xmlEx.LinePosition - 1;
                    // A reported position of 0 on the first line gives -1, so the caret is left
                    // where it is.
                    if (charPos >= 0)
                    {
                        edTemplate.SelectionStart = charPos;
                    }
				}
				else
				{
					// Errors with no position are only logged, not shown to the user, but the save
					// is still refused.
					Core.Debug.Trace.LogException(ex, "", true);
				}
				return false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Besides layout, binds each editor to a column through DbFieldName and attaches the
		/// controller's check, before-insert and before-update events to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintoutTemplatesForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTemplate = new QUAVORIX.Admin.Components.HighlightingTextBox();
            this.cbTemplateType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblTemplateType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnEditTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.frTemplate = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.chkIncrementPrintCount = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTemplateType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncrementPrintCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.cbVisibilityCriteria);
            this.pnlControls.Controls.Add(this.lblVisibilityCriteria);
            this.pnlControls.Controls.Add(this.chkIncrementPrintCount);
            this.pnlControls.Controls.Add(this.frTemplate);
            this.pnlControls.Controls.Add(this.btnEditTemplate);
            this.pnlControls.Controls.Add(this.lblTemplateType);
            this.pnlControls.Controls.Add(this.cbTemplateType);
            this.pnlControls.Controls.Add(this.edTemplate);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Size = new System.Drawing.Size(590, 623);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbTableName = "PRINTOUT_TEMPLATES";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description, ",
        "!!ReadOnlyVisibility",
        "FROM printout_templates ",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(140, 16);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(14, 13);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(120, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(140, 50);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(248, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(14, 47);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(120, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTemplate
            // 
            this.edTemplate.CaseSensitive = false;
            this.edTemplate.CursorPosition = 0;
            this.edTemplate.FilterAutoComplete = false;
            this.edTemplate.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edTemplate.Location = new System.Drawing.Point(14, 176);
            this.edTemplate.MaxUndoRedoSteps = 50;
            this.edTemplate.Name = "edTemplate";
            this.edTemplate.Size = new System.Drawing.Size(564, 368);
            this.edTemplate.SyntaxMode = QUAVORIX.Admin.Components.SyntaxModes.Xslt;
            this.edTemplate.TabIndex = 9;
            this.edTemplate.Text = "";
            this.edTemplate.WordWrap = false;
            this.edTemplate.Leave += new System.EventHandler(this.edTemplate_Leave);
            // 
            // cbTemplateType
            // 
            this.cbTemplateType.ComboFillSql = null;
            this.cbTemplateType.DbController = this.dbController;
            this.cbTemplateType.DbFieldName = "TEMPLATE_TYPE";
            this.cbTemplateType.DefaultValue = 1;
            this.cbTemplateType.EditValue = "";
            this.cbTemplateType.LabelControl = this.lblTemplateType;
            this.cbTemplateType.Location = new System.Drawing.Point(140, 142);
            this.cbTemplateType.Name = "cbTemplateType";
            this.cbTemplateType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTemplateType.Properties.DropDownRows = 8;
            this.cbTemplateType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Bill", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Fiscal bill", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Electronic journal", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Receipt / invoice", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Production center", 5, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Simple print job", 6, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Withdrawal coupon", 7, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Presence control coupon", 8, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Drawer count", 10, -1)});
            this.cbTemplateType.Properties.PopupSizeable = true;
            this.cbTemplateType.Size = new System.Drawing.Size(248, 20);
            this.cbTemplateType.TabIndex = 5;
            this.cbTemplateType.SelectedIndexChanged += new System.EventHandler(this.cbTemplateType_SelectedIndexChanged);
            // 
            // lblTemplateType
            // 
            this.lblTemplateType.Appearance.Options.UseTextOptions = true;
            this.lblTemplateType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTemplateType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTemplateType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTemplateType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTemplateType.Location = new System.Drawing.Point(14, 139);
            this.lblTemplateType.Name = "lblTemplateType";
            this.lblTemplateType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTemplateType.Size = new System.Drawing.Size(120, 26);
            this.lblTemplateType.TabIndex = 4;
            this.lblTemplateType.Text = "Template type";
            this.lblTemplateType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEditTemplate
            // 
            this.btnEditTemplate.Location = new System.Drawing.Point(438, 8);
            this.btnEditTemplate.Name = "btnEditTemplate";
            this.btnEditTemplate.Size = new System.Drawing.Size(140, 34);
            this.btnEditTemplate.TabIndex = 6;
            this.btnEditTemplate.Text = "Edit template";
            this.btnEditTemplate.Click += new System.EventHandler(this.btnEditTemplate_Click);
            // 
            // frTemplate
            // 
            this.frTemplate.BackColor = System.Drawing.Color.Firebrick;
            this.frTemplate.DbController = this.dbController;
            this.frTemplate.DbFieldName = "TEMPLATE";
            this.frTemplate.Location = new System.Drawing.Point(438, 50);
            this.frTemplate.Name = "frTemplate";
            this.frTemplate.Size = new System.Drawing.Size(64, 20);
            this.frTemplate.TabIndex = 7;
            this.frTemplate.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.frTemplate_OnFieldChanged);
            // 
            // chkIncrementPrintCount
            // 
            this.chkIncrementPrintCount.DbController = this.dbController;
            this.chkIncrementPrintCount.DbFieldName = "INCREMENT_PRINTCOUNT";
            this.chkIncrementPrintCount.DefaultValue = true;
            this.chkIncrementPrintCount.Location = new System.Drawing.Point(436, 142);
            this.chkIncrementPrintCount.Name = "chkIncrementPrintCount";
            this.chkIncrementPrintCount.Properties.Appearance.Options.UseTextOptions = true;
            this.chkIncrementPrintCount.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.chkIncrementPrintCount.Properties.AutoHeight = false;
            this.chkIncrementPrintCount.Properties.Caption = "Increment print count";
            this.chkIncrementPrintCount.Size = new System.Drawing.Size(142, 20);
            this.chkIncrementPrintCount.TabIndex = 8;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "  visibility_criteria.code,",
        "  visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_articles, 1) = 1",
        "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(140, 88);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(309, 20);
            this.cbVisibilityCriteria.TabIndex = 14;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(14, 84);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(85, 26);
            this.lblVisibilityCriteria.TabIndex = 15;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PrintoutTemplatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(787, 623);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Printout templates";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "PrintoutTemplatesForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Templates";
            this.RibbonPageName = "System";
            this.Text = "Printout templates definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTemplateType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncrementPrintCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the external editor on the current text with an empty name and a false flag. Only
		/// when it returns true is the edited text put back into the editor and the repository.
		/// </summary>
		private void btnEditTemplate_Click(object sender, EventArgs e)
		{
			string templateData = edTemplate.Text;
			string templateName = "";
			if (TemplateEditorForm.EditTemplate(ref templateName, ref templateData, false))
			{
				edTemplate.Text = templateData;
				frTemplate.DbValue = edTemplate.Text;
			}

		}

		/// <summary>
		/// A save goes ahead only when the template both compiles and runs.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			return TestTemplate();
		}

		/// <summary>
		/// Fills the editor from a loaded record; a null field value shows as empty text.
		/// </summary>
		private void frTemplate_OnFieldChanged(string fieldName, object fieldValue)
		{
			if (fieldValue == null)
			{
				edTemplate.Text = "";
			}
			else
			{
				edTemplate.Text = fieldValue.ToString();
			}
		}

		private bool dbController_BeforeInsert()
		{
			// The editor text is not bound to the field directly, so it is copied into the
			// repository before every insert or update.
			frTemplate.DbValue = edTemplate.Text;
			return true;
		}

		/// <summary>
		/// Copies the text the same way as before an insert, and returning true lets the update go
		/// on.
		/// </summary>
		private bool dbController_BeforeUpdate()
		{
			frTemplate.DbValue = edTemplate.Text;
			return true;
		}

		/// <summary>
		/// Copies the text each time focus leaves the editor, so the repository holds the current
		/// text even before any save.
		/// </summary>
		private void edTemplate_Leave(object sender, EventArgs e)
		{
			frTemplate.DbValue = edTemplate.Text;
		}

		private void cbTemplateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int templateType = SafeConvert.ToInt32(cbTemplateType.DbValue);
            // Only the bill, fiscal bill and receipt/invoice types offer the print-count option.
            chkIncrementPrintCount.Visible = (templateType == 1 || templateType == 2 || templateType == 4);
		}
	}
}
