/*
 * Lets an administrator edit the records of the REPORT_TEMPLATES table, with each control tied to
 * a column through dbController. The XSLT template text is held in edTemplate and mirrored by the
 * frTemplate field: a field change fills the editor, and the insert and update hooks copy the
 * editor text back. Before saving, CheckUserInput runs TestTemplate, and a template that fails to
 * compile or run stops the save. The shop and till filter checkboxes are linked so that the till
 * filter is never on while the shop filter is off.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	public class ReportTemplatesForm : FormBase
	{
        private QUAVORIXLabelControl lblCode;
        private DbTextEdit edCode;
        private QUAVORIXLabelControl lblDescription;
        private DbMultiLanguageEdit edDescription;
        private HighlightingTextBox edTemplate;
		private DbCheckEdit ckUseLocalDB;
		private DbCheckEdit ckOperatorFilter;
		private DbCheckEdit ckTillFilter;
		private DbCheckEdit ckShopFilter;
		private DbCheckEdit ckCanEditDates;
		private DbComboBox cbStartDate;
		private QUAVORIXLabelControl lblStartDate;
		private SimpleButton btnEditTemplate;
		private DbFieldRepository frTemplate;
		private DbComboBox cbShowMode;
		private System.ComponentModel.IContainer components;

		public ReportTemplatesForm()
		{
			InitializeComponent();
        }

		/// <summary>
		/// Returns true only when the editor text loads as a stylesheet and also transforms a
		/// minimal document without throwing. Otherwise it reports the error and returns false.
		/// </summary>
		private bool TestTemplate()
		{
string a = "<test></test>";

			try
			{
				XmlTextReader reader = new XmlTextReader(new StringReader(edTemplate.Text));
				// No resolver, so includes and external entities are not fetched while checking.
				reader.XmlResolver = null;
				XslCompiledTransform xslt = new XslCompiledTransform();
				xslt.Load(reader);
				
				// A stylesheet can compile yet fail at run time, so it is also applied to a tiny
				// dummy document.
				XmlTextReader rt = new XmlTextReader(new StringReader(a));
				StringWriter sw = new StringWriter();
				// No argument list is passed, and the output is written to a throwaway writer and
				// never read.
				xslt.Transform(rt, null, sw);

				return true;
			}
			catch(Exception ex)
			{
				// XslCompiledTransform wraps parse errors in an internal exception type, so it is
				// matched by name and unwrapped to reach the line and column.
				if (ex.GetType().Name == "XslLoadException" && ex.InnerException is XmlException)
				{
					ex = ex.InnerException;
				}
				if (ex is XmlException)
				{
					XmlException xex = (XmlException)ex;
					QUAVORIXMessageBox.Show(this, xex.Message, Trl.T("Template error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					edTemplate.Focus();
					string[] t_lines = edTemplate.Lines;
					int ix = 0;
					// Adds up the lengths of the lines before the error line. The bound on
					// t_lines.Length ends the loop early when LineNumber is larger than the number
					// of lines.
					for (int i = 0; i < xex.LineNumber-1 && i < t_lines.Length; i++)
					{
						// The +2 assumes every line ends in CR LF; a template with bare LF endings
						// puts the caret one character further right per preceding line.
						ix += t_lines[i].Length + 2;
					}
					// LineNumber and LinePosition are 1-based. Example: line 3, position 5 after
					// lines of 10 and 20 chars gives 12 + 22 + 4 = 38.
					ix += xex.LinePosition-1;
					edTemplate.SelectionStart = ix;
				}
				else
				{
					// Non-XML errors are only logged, but saving is still refused.
					Trace.LogException(ex, "", true);
				}
				return false;
			}
		}

		/// <summary>
		/// templatePath starts empty. The edited code is written to the field only when
		/// EditTemplate returns true, so a cancelled edit leaves the record unchanged.
		/// </summary>
		private void btnEditTemplate_Click(object sender, EventArgs e)
		{
			string code = edTemplate.Text;
			string templatePath = "";
			if (TemplateEditor.TemplateEditorForm.EditTemplate(ref templatePath, ref code, false))
				frTemplate.DbValue = code;
		}

		/// <summary>
		/// Whatever TestTemplate returns decides whether the controller goes on to save.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			return TestTemplate();
		}

		/// <summary>
		/// When this handler clears the till filter, the till handler sees it unchecked and does
		/// nothing, so the two handlers do not call each other in a loop.
		/// </summary>
		private void ckShopFilter_CheckedChanged(object sender, EventArgs e)
		{
			if(!ckShopFilter.Checked)
				ckTillFilter.Checked = false;
		}

		/// <summary>
		/// Checking the till filter forces the shop filter on, and unchecking the shop filter
		/// clears the till filter.
		/// </summary>
		private void ckTillFilter_CheckedChanged(object sender, EventArgs e)
		{
			if(ckTillFilter.Checked)
				ckShopFilter.Checked = true;
		}

		private void frTemplate_OnFieldChanged(string fieldName, object fieldValue)
		{
			// A null field value shows an empty editor instead of throwing on ToString.
			if (fieldValue == null)
				edTemplate.Text = "";
			else
				edTemplate.Text = fieldValue.ToString();
		}

		/// <summary>
		/// The editor text is copied into the field on every save, since typing in it does not
		/// update the field.
		/// </summary>
		private bool dbController_BeforeInsert()
		{
			frTemplate.DbValue = edTemplate.Text;
			return true;
		}

		/// <summary>
		/// Does the same copy as BeforeInsert, so the editor text is saved on updates as well as on
		/// inserts.
		/// </summary>
		private bool dbController_BeforeUpdate()
        {
			frTemplate.DbValue = edTemplate.Text;
			return true;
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportTemplatesForm));
			this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edTemplate = new QUAVORIX.Admin.Components.HighlightingTextBox();
			this.btnEditTemplate = new DevExpress.XtraEditors.SimpleButton();
			this.ckUseLocalDB = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.ckOperatorFilter = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.ckTillFilter = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.ckShopFilter = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.ckCanEditDates = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.cbStartDate = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblStartDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.frTemplate = new QUAVORIX.Admin.Components.DbFieldRepository();
			this.cbShowMode = new QUAVORIX.Admin.Components.DbComboBox();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ckUseLocalDB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ckOperatorFilter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ckTillFilter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ckShopFilter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ckCanEditDates.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbStartDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbShowMode.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.cbShowMode);
			this.pnlControls.Controls.Add(this.frTemplate);
			this.pnlControls.Controls.Add(this.lblStartDate);
			this.pnlControls.Controls.Add(this.cbStartDate);
			this.pnlControls.Controls.Add(this.ckCanEditDates);
			this.pnlControls.Controls.Add(this.ckShopFilter);
			this.pnlControls.Controls.Add(this.ckTillFilter);
			this.pnlControls.Controls.Add(this.ckOperatorFilter);
			this.pnlControls.Controls.Add(this.ckUseLocalDB);
			this.pnlControls.Controls.Add(this.btnEditTemplate);
			this.pnlControls.Controls.Add(this.edTemplate);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.Controls.Add(this.edDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Size = new System.Drawing.Size(597, 495);
			this.pnlControls.TabIndex = 0;
			// 
			// dbController
			// 
			this.dbController.DbLanguageTableName = "LAN_REPORT_TEMPLATES";
			this.dbController.DbTableName = "REPORT_TEMPLATES";
			this.dbController.MultipleSelection = false;
			this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description FROM report_templates ORDER BY code"};
			this.dbController.CheckUserInput += new CheckUserInputEvent(this.dbController_CheckUserInput);
			this.dbController.BeforeInsert += new CheckUserInputEvent(this.dbController_BeforeInsert);
			this.dbController.BeforeUpdate += new CheckUserInputEvent(this.dbController_BeforeUpdate);
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(120, 35);
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
			this.edCode.Size = new System.Drawing.Size(88, 20);
			this.edCode.TabIndex = 1;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(16, 32);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(96, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(120, 70);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(224, 20);
			this.edDescription.TabIndex = 6;
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(16, 67);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(96, 26);
			this.lblDescription.TabIndex = 5;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edTemplate
			// 
			this.edTemplate.CaseSensitive = false;
			this.edTemplate.CursorPosition = 0;
			this.edTemplate.FilterAutoComplete = false;
			this.edTemplate.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edTemplate.Location = new System.Drawing.Point(16, 139);
			this.edTemplate.MaxUndoRedoSteps = 50;
			this.edTemplate.Name = "edTemplate";
			this.edTemplate.Size = new System.Drawing.Size(569, 344);
			this.edTemplate.SyntaxMode = QUAVORIX.Admin.Components.SyntaxModes.Xslt;
			this.edTemplate.TabIndex = 13;
			this.edTemplate.Text = "";
			this.edTemplate.WordWrap = false;
			// 
			// btnEditTemplate
			// 
			this.btnEditTemplate.Location = new System.Drawing.Point(481, 98);
			this.btnEditTemplate.Name = "btnEditTemplate";
			this.btnEditTemplate.Size = new System.Drawing.Size(104, 35);
			this.btnEditTemplate.TabIndex = 12;
			this.btnEditTemplate.Text = "Edit template";
			this.btnEditTemplate.Click += new System.EventHandler(this.btnEditTemplate_Click);
			// 
			// ckUseLocalDB
			// 
			this.ckUseLocalDB.DbController = this.dbController;
			this.ckUseLocalDB.DbFieldName = "USE_LOCAL_DB";
			this.ckUseLocalDB.Location = new System.Drawing.Point(224, 36);
			this.ckUseLocalDB.Name = "ckUseLocalDB";
			this.ckUseLocalDB.Properties.Caption = "Use local database";
			this.ckUseLocalDB.Size = new System.Drawing.Size(128, 19);
			this.ckUseLocalDB.TabIndex = 2;
			// 
			// ckOperatorFilter
			// 
			this.ckOperatorFilter.DbController = this.dbController;
			this.ckOperatorFilter.DbFieldName = "OPERATOR_FILTER";
			this.ckOperatorFilter.Location = new System.Drawing.Point(360, 36);
			this.ckOperatorFilter.Name = "ckOperatorFilter";
			this.ckOperatorFilter.Properties.Caption = "Operator filter";
			this.ckOperatorFilter.Size = new System.Drawing.Size(104, 19);
			this.ckOperatorFilter.TabIndex = 3;
			// 
			// ckTillFilter
			// 
			this.ckTillFilter.DbController = this.dbController;
			this.ckTillFilter.DbFieldName = "TILL_FILTER";
			this.ckTillFilter.Location = new System.Drawing.Point(360, 106);
			this.ckTillFilter.Name = "ckTillFilter";
			this.ckTillFilter.Properties.Caption = "Till filter";
			this.ckTillFilter.Size = new System.Drawing.Size(104, 19);
			this.ckTillFilter.TabIndex = 11;
			this.ckTillFilter.CheckedChanged += new System.EventHandler(this.ckTillFilter_CheckedChanged);
			// 
			// ckShopFilter
			// 
			this.ckShopFilter.DbController = this.dbController;
			this.ckShopFilter.DbFieldName = "SHOP_FILTER";
			this.ckShopFilter.Location = new System.Drawing.Point(360, 71);
			this.ckShopFilter.Name = "ckShopFilter";
			this.ckShopFilter.Properties.Caption = "Shop filter";
			this.ckShopFilter.Size = new System.Drawing.Size(104, 19);
			this.ckShopFilter.TabIndex = 7;
			this.ckShopFilter.CheckedChanged += new System.EventHandler(this.ckShopFilter_CheckedChanged);
			// 
			// ckCanEditDates
			// 
			this.ckCanEditDates.DbController = this.dbController;
			this.ckCanEditDates.DbFieldName = "CAN_EDIT_DATES";
			this.ckCanEditDates.DefaultValue = true;
			this.ckCanEditDates.Location = new System.Drawing.Point(480, 36);
			this.ckCanEditDates.Name = "ckCanEditDates";
			this.ckCanEditDates.Properties.Caption = "Can edit dates";
			this.ckCanEditDates.Size = new System.Drawing.Size(107, 19);
			this.ckCanEditDates.TabIndex = 4;
			// 
			// cbStartDate
			// 
			this.cbStartDate.ComboFillSql = null;
			this.cbStartDate.DbController = this.dbController;
			this.cbStartDate.DbFieldName = "START_DATE";
			this.cbStartDate.DefaultValue = 1;
			this.cbStartDate.EditValue = "dbComboBox1";
			this.cbStartDate.Location = new System.Drawing.Point(120, 105);
			this.cbStartDate.Name = "cbStartDate";
			this.cbStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbStartDate.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Day start", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Primary shift start", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Secondary shift start", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Bookkeeping date", 4, -1)});
			this.cbStartDate.Properties.PopupSizeable = true;
			this.cbStartDate.Size = new System.Drawing.Size(224, 20);
			this.cbStartDate.TabIndex = 10;
			// 
			// lblStartDate
			// 
			this.lblStartDate.Appearance.Options.UseTextOptions = true;
			this.lblStartDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblStartDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblStartDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblStartDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblStartDate.Location = new System.Drawing.Point(16, 102);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblStartDate.Size = new System.Drawing.Size(96, 26);
			this.lblStartDate.TabIndex = 9;
			this.lblStartDate.Text = "Start date";
			this.lblStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frTemplate
			// 
			this.frTemplate.BackColor = System.Drawing.Color.Red;
			this.frTemplate.DbController = this.dbController;
			this.frTemplate.DbFieldName = "TEMPLATE";
			this.frTemplate.Location = new System.Drawing.Point(50, 32);
			this.frTemplate.Name = "frTemplate";
			this.frTemplate.Size = new System.Drawing.Size(64, 35);
			this.frTemplate.TabIndex = 14;
			this.frTemplate.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.frTemplate_OnFieldChanged);
			// 
			// cbShowMode
			// 
			this.cbShowMode.ComboFillSql = null;
			this.cbShowMode.DbController = this.dbController;
			this.cbShowMode.DbFieldName = "PRINT_MODE";
			this.cbShowMode.Location = new System.Drawing.Point(479, 70);
			this.cbShowMode.Name = "cbShowMode";
			this.cbShowMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbShowMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Print", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Show preview", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Journal only", 2, -1)});
			this.cbShowMode.Properties.PopupSizeable = true;
			this.cbShowMode.Size = new System.Drawing.Size(106, 20);
			this.cbShowMode.TabIndex = 8;
			// 
			// ReportTemplatesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(794, 495);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "&Report templates";
			this.MinimumSize = new System.Drawing.Size(640, 517);
			this.Name = "ReportTemplatesForm";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Templates";
			this.RibbonPageName = "System";
			this.Text = "Report templates definition";
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ckUseLocalDB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ckOperatorFilter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ckTillFilter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ckShopFilter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ckCanEditDates.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbStartDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbShowMode.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
