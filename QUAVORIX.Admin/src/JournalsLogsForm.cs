/*
 * Lets a user browse till electronic journals or till trace logs stored in the database, with a
 * pair of radio-style check edits choosing which table the dbController searches. The controller
 * runs the search statement, and CustomizeSearch adds the shop and date filters to it. When a row
 * is picked, AssignUnboundedControls sets the shop combo and decompresses the stored file into the
 * memo. The memo's context menu and keys offer a forward, case-insensitive search, copying and
 * printing. PrintDocument or PrintSelection fill textToPrint and reset the counters, then
 * printDocument raises PrintPage once per page, resuming from currLine each time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Read-only screen: InitializeComponent turns off the Insert, Undo and Update toolbar buttons,
	/// and BeforeLeaveRow always clears the modified flag.
	/// </summary>
	public class JournalsLogsForm : FormBase
	{
		private CheckEdit rbJournals;
		private CheckEdit rbLogs;
		private GroupControl gbJournalLog;
		private QUAVORIXLabelControl lblTill;
		private DbSearchComboBox cbTill;
		private QUAVORIXLabelControl lblShop;
		protected DbSearchComboBox cbShop;
		private QUAVORIXLabelControl lblDateTo;
		private DbDateEdit edDateTo;
		private DbDateEdit edDateFrom;
		/// <summary>
		/// Shared by the Ctrl-F dialog, the context menu and F3. An empty string means no search
		/// has been entered yet. It is also the text pre-filled in the input dialog.
		/// </summary>
		private string lastSearch = "";
		private QUAVORIXLabelControl lblFileDate;
		private System.ComponentModel.IContainer components;

        private System.Drawing.Printing.PrintDocument printDocument;
        /// <summary>
        /// Lines of the current print job, split on '\n'; PrintDocument or PrintSelection rebuilds
        /// it before every Print call.
        /// </summary>
        private System.Collections.Specialized.StringCollection textToPrint;
        /// <summary>
        /// Index into textToPrint of the next line to draw; it persists across PrintPage calls, so
        /// each page continues where the last one stopped.
        /// </summary>
        private int currLine;
        /// <summary>
        /// Page number for the footer, incremented after each page is drawn.
        /// </summary>
        private int currPage;
		private DevExpress.XtraEditors.MemoEdit meJournalLog;
		private DevExpress.XtraEditors.GroupControl groupControl1;
	
		public JournalsLogsForm()
		{
			InitializeComponent();
		}
			
		/// <summary>
		/// Wired to both check edits, which share RadioGroupIndex 1. The mode is read from
		/// rbJournals alone, so the result is the same whichever control raised the event.
		/// </summary>
		private void CheckedChanged(object sender, EventArgs e)
		{
			if (rbJournals.Checked)
			{
				// Both statements select id, shop code, till code and file_date under the same
				// aliases, so the three SearchColumnNames line up with the same columns in either
				// mode.
				dbController.SearchStatement = new string[] {
					"select",
					"electronic_journals.id,",
					"shops.code shopcode,",
					"tills.code tillcode,",
					"electronic_journals.file_date file_date",
					"from shops, tills, electronic_journals ",
					"where electronic_journals.till_id = tills.id",
					"and tills.shop_id = shops.id",
					"!!ShopsFilter",
					"order by electronic_journals.file_date desc"};
				
				dbController.SearchColumnNames = new string[] { "Shop", "Till", "Journal date" };
				
				// The table name is switched together with the statement, so both refer to the
				// same table.
				dbController.DbTableName = "ELECTRONIC_JOURNALS";
        	}
			else
			{
				dbController.SearchStatement = new string[] {
					"select",
					"ad_till_traces.id,",
					"shops.code shopcode,",
					"tills.code tillcode,",
					"ad_till_traces.file_date file_date",
					"from shops, tills, ad_till_traces ",
					"where ad_till_traces.till_id = tills.id",
					"and tills.shop_id = shops.id",
					"!!ShopsFilter",
					"order by ad_till_traces.file_date desc"};
				
				dbController.SearchColumnNames = new string[] { "Shop", "Till", "Log date" };
				
				dbController.DbTableName = "AD_TILL_TRACES";
			}
			
			// Both the search grid and the detail controls are cleared, because the grid rows
			// belong to the other table once the mode changes.
			ClearSearchGrid();
			ActionClear();

			MainForm mainForm = this.ParentMainForm as MainForm;
			
			// The main form is told about the change so its selection-dependent state follows the
			// new mode.
			if(mainForm != null)
			{
				mainForm.ChildSelectionChanged(this);
			}
		}	

		private void JournalsLogsForm_Load(object sender, System.EventArgs e)
		{
			// Filling the combo queries the database, which is skipped in the designer.
			if (!this.DesignMode)
			{
				cbShop.FillComboBox();
			}
		}

		/// <summary>
		/// Runs with the loaded record. cbShop has no DbController, so its value is not bound to
		/// the record and is worked out here from the record's TILL_ID.
		/// </summary>
		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			// Retrieve data for combo boxes with more than one DB field involved (shop)
			string strTill = "SELECT s.id FROM shops s ";
			
			// The join to tills is added only when the record has a till, so the shop is taken
			// from that till's shop.
			if (!string.IsNullOrEmpty(table["TILL_ID"].ToString()))
			{
				strTill += "INNER JOIN tills t ON s.id = t.shop_id WHERE t.id = " + table["TILL_ID"];
			}
			
			// When no shop record comes back, the combo is left as it was.
			DbDataRecord shopData = Globals.SelectRecord(strTill);
			
			if (shopData != null)
			{
				cbShop.DbValue = shopData["ID"];
			}
			
			RetrieveLogFile(table);
		}
	
		/// <summary>
		/// Resets the shop, both date filters and the memo, so the next search starts with no
		/// filters and no file shown.
		/// </summary>
		private void dbController_ClearExtraControls()
		{
			cbShop.DbValue = null;
			edDateFrom.DbValue = null;
			edDateTo.DbValue = null;
			meJournalLog.Lines = null;
		}
		
		/// <summary>
		/// Each added condition begins with AND, so it extends conditions already in the statement.
		/// The shop, date-to and date-from conditions are added independently.
		/// </summary>
		private void dbController_CustomizeSearch(SqlParser sql)
		{
			// A DBNull value means no shop is selected, so no shop condition is added.
			if(cbShop.DbValue != DBNull.Value)
			{
				sql.AdditionalConditions = sql.AdditionalConditions + "AND SHOPS.ID = " + (cbShop.DbValue.ToString()); 
			}

			DateTime dtTo = edDateTo.DateTime;
			DateTime dtFrom = edDateFrom.DateTime;
			
			// An empty date editor gives a date in year 1, which is read as "no bound", so that
			// limit is left out of the query.
			if (dtTo.Year > 1)
			{
				// Each date condition ends with a space so the next appended condition stays
				// separate.
				sql.AdditionalConditions += string.Format("AND file_date <= {0} ", SqlHelper.TO_DATE(dtTo, false));
			}
	
			if (dtFrom.Year > 1)
			{
				sql.AdditionalConditions += string.Format("AND file_date >= {0} ", SqlHelper.TO_DATE(dtFrom, false));
			}
		}

		private void JournalsLogsForm_BeforeLeaveRow(ref bool isDataModified)
		{
			// This screen is read-only, so leaving a row never reports changes and never prompts
			// to save.
			isDataModified = false;
		}

		/// <summary>
		/// Precondition: COMPRESSED_FILE must hold bytes, because a DBNull value makes the byte[]
		/// cast throw InvalidCastException.
		/// </summary>
		private void RetrieveLogFile(DbDataTable table)
		{
			// COMPRESSED_FILE holds the file as GZip bytes, which are decompressed to text for the
			// memo.
			MemoryStream ms = new MemoryStream((byte[])table["COMPRESSED_FILE"]);
			meJournalLog.Text = CompressionHelper.GZipArrayToString(ms.ToArray());
		}

		/// <summary>
		/// Context-menu handler. On OK the new string is stored before searching, so F3 and Search
		/// again repeat it. Cancel leaves both lastSearch and the selection unchanged.
		/// </summary>
		private void SearchText(object sender, EventArgs e)
		{
			string strToSearch;
			if (InputDialogForm.InputDialog(Trl.T("Search... (case-insensitive)"), Trl.T("Search string"), lastSearch, out strToSearch) == DialogResult.OK)
			{
				lastSearch = strToSearch;
				this.DoSearch();
			}
		}

		/// <summary>
		/// Same dialog-and-search flow as SearchText, reached from the memo's keyboard.
		/// </summary>
		private void rbFile_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Character 6 is what Ctrl-F produces in KeyPress.
			if (e.KeyChar == 6 /*ctrl-F*/)
			{
				string strToSearch;
				if (InputDialogForm.InputDialog(Trl.T("Search... (case-insensitive)"), Trl.T("Search string"), lastSearch, out strToSearch) == DialogResult.OK)
				{
					lastSearch = strToSearch;
					this.DoSearch();
				}
			}
		}

		/// <summary>
		/// Handler for the Search again menu item; it does nothing until a search string has been
		/// stored.
		/// </summary>
		private void SearchAgain(object sender, EventArgs e)
		{
			if (lastSearch != "")
			{
				this.DoSearch();
			}
		}

		private void rbFile_KeyUp(object sender, KeyEventArgs e)
		{
			// F3 repeats the last search only once a search string has been entered.
			if ((e.KeyCode == Keys.F3) && (lastSearch != ""))
			{
				this.DoSearch();
			}
		}
		
		private void DoSearch()
		{
			// The start is taken from the memo's current selection, so the first search after a
			// file loads begins at the caret.
			int startIndex = meJournalLog.SelectionStart;
			int selLen = meJournalLog.SelectionLength;
			// The search starts just past the current selection, so repeated searches step through
			// matches, e.g. a selection at 10 of length 4 searches from 14, and a hit 5 further on
			// selects from 19. It does not wrap; with no further match the selection stays as it
			// is.
			int relFoundIndex = meJournalLog.Text.Substring(startIndex + selLen).IndexOf(lastSearch, StringComparison.OrdinalIgnoreCase);
			if (relFoundIndex >= 0)
			{
				// Focus is set before moving the selection so the highlight and ScrollToCaret take
				// effect in the editor.
				meJournalLog.Select();
				meJournalLog.SelectionStart = startIndex + selLen + relFoundIndex;
				meJournalLog.SelectionLength = lastSearch.Length;
				meJournalLog.ScrollToCaret();
			}
		}

		private void CopyToClipboard(object sender, EventArgs e)
		{
			if (meJournalLog.SelectionLength > 0)
			{
				// Each "\n" becomes "\r\n", so the copied text has Windows line breaks when
				// pasted.
				Clipboard.SetDataObject(meJournalLog.SelectedText.Replace("\n", "\r\n"));
			}
		}
		
        /// <summary>
        /// Prints the whole memo text and does nothing when it is empty. PrintDocument.Print runs
        /// synchronously, raising PrintPage until HasMorePages is false.
        /// </summary>
        private void PrintDocument(object sender, System.EventArgs e)
        {
            if (meJournalLog.Text.Length > 0)
            {
                // The line list and counters are reset before each print job, because PrintPage
                // resumes from currLine on every page.
                textToPrint = new System.Collections.Specialized.StringCollection();
                textToPrint.AddRange(meJournalLog.Text.Split('\n'));
                currLine = 0;
                currPage = 1;
                printDocument.Print();
            }
        }

        /// <summary>
        /// Same flow as PrintDocument, but the lines come from the selected text only.
        /// </summary>
        private void PrintSelection(object sender, System.EventArgs e)
        {
            if (meJournalLog.SelectionLength > 0)
            {
                textToPrint = new System.Collections.Specialized.StringCollection();
                textToPrint.AddRange(meJournalLog.SelectedText.Split('\n'));
                currLine = 0;
                currPage = 1;
                printDocument.Print();
            }
        }

		/// <summary>
		/// Called by printDocument once per page. It draws the header, then up to linesPerPage
		/// lines starting at currLine, then the page footer.
		/// </summary>
		private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// With nothing to print, HasMorePages stays false and the job ends after one blank
			// page.
			if (textToPrint.Count == 0) return;
			
 			// Counts the lines drawn on this page only, while currLine counts across the whole
 			// job.
 			int lineCount = 0;
 			float xpos = e.MarginBounds.Left;
 			float ypos = e.MarginBounds.Top;
 			// A new font is created on each page and disposed at the end of the handler.
 			Font printFont = new Font("Courier New", 10);
 			// The header shows the from-date editor text, not the date of the file being printed.
 			string header = Trl.T("QUAVORIX. {0} date: {1}", rbJournals.Checked ? Trl.T("Journals") : Trl.T("Logs"), edDateFrom.Text);
 			// The header goes at the top edge of the page, above the margin area used for the text
 			// lines.
 			e.Graphics.DrawString(header, printFont, Brushes.Black, xpos, e.PageBounds.Top, new StringFormat());
			// The number of lines that fit between the margins, e.g. a 900-unit margin height and
			// a 15-unit line give 60 lines per page.
			float linesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);

  			// Print each line of the file.
  			while (lineCount < linesPerPage && currLine < textToPrint.Count) 
  			{
				// Each line sits a whole number of line heights below the top margin, e.g. the
				// fourth line (lineCount 3) with a 15-unit height is drawn 45 units down.
				float curYPos = ypos + lineCount * printFont.GetHeight(e.Graphics);
				e.Graphics.DrawString(textToPrint[currLine], printFont, Brushes.Black, xpos, curYPos, 
					new StringFormat());
  				lineCount++;
  				currLine++;
  			}
 
 			// If more lines exist, print another page.
			string details = Trl.T("Page {0}", currPage++);
 			// The footer goes one line height below the bottom margin, outside the area used for
 			// text lines.
 			e.Graphics.DrawString(details, printFont, Brushes.Black, xpos, e.MarginBounds.Bottom + printFont.GetHeight(e.Graphics), new StringFormat());

  			// currLine carries over between calls, and printing continues while lines remain.
  			if (currLine < textToPrint.Count) 
  			{
  				e.HasMorePages = true;
  			}
  			else
  			{
  				e.HasMorePages = false;
  			}
			// The font is disposed here, so any early return above this point must dispose it as
			// well.
			printFont.Dispose();

		}

		/// <summary>
		/// Replaces the memo's own context menu with this form's five items. The menu is rebuilt
		/// each time it opens, so the Enabled states follow the current selection and text.
		/// </summary>
		private void meJournalLog_Properties_BeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
		{
            // Removes the editor's default items before this form's items are added.
            e.Menu.Items.Clear();
            e.Menu.Items.Add(new DXMenuItem(Trl.T("Search... (CTRL-F)"),
				new System.EventHandler(SearchText)));
            e.Menu.Items.Add(new DXMenuItem(Trl.T("Search again (F3)"),
				new System.EventHandler(SearchAgain)));
			DXMenuItem itemCopyToClipboard = new DXMenuItem(Trl.T("Copy to clipboard"),
				new System.EventHandler(CopyToClipboard));
			// Items that need a selection or text are disabled rather than hidden, so the menu
			// layout stays the same.
			itemCopyToClipboard.Enabled = meJournalLog.SelectionLength > 0;
            e.Menu.Items.Add(itemCopyToClipboard);
			DXMenuItem itemPrintDocument = new DXMenuItem(Trl.T("Print document"),
				new System.EventHandler(PrintDocument));
			itemPrintDocument.Enabled = meJournalLog.Text.Length > 0;
            e.Menu.Items.Add(itemPrintDocument);
			DXMenuItem itemPrintSelection = new DXMenuItem(Trl.T("Print selection"),
				new System.EventHandler(PrintSelection));
			itemPrintSelection.Enabled = meJournalLog.SelectionLength > 0;
            e.Menu.Items.Add(itemPrintSelection);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on explicit disposal, not from a
			// finalizer; base.Dispose runs in both cases.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalsLogsForm));
			this.gbJournalLog = new DevExpress.XtraEditors.GroupControl();
			this.rbLogs = new DevExpress.XtraEditors.CheckEdit();
			this.rbJournals = new DevExpress.XtraEditors.CheckEdit();
			this.lblTill = new QUAVORIXLabelControl();
			this.cbTill = new DbSearchComboBox();
			this.lblShop = new QUAVORIXLabelControl();
			this.cbShop = new DbSearchComboBox();
			this.lblDateTo = new QUAVORIXLabelControl();
			this.edDateTo = new DbDateEdit();
			this.lblFileDate = new QUAVORIXLabelControl();
			this.edDateFrom = new DbDateEdit();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.meJournalLog = new DevExpress.XtraEditors.MemoEdit();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbJournalLog)).BeginInit();
			this.gbJournalLog.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbLogs.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbJournals.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTill.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.meJournalLog.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.groupControl1);
			this.pnlControls.Controls.Add(this.meJournalLog);
			this.pnlControls.Size = new System.Drawing.Size(587, 500);
			// 
			// DbController
			// 
			this.dbController.DbTableName = "ELECTRONIC_JOURNALS";
			this.dbController.MaxSearchRecords = 10000;
			this.dbController.MultipleSelection = false;
			this.dbController.SearchColumnNames = new string[] {
        "Shop",
        "Till",
        "Journal date"};
			this.dbController.SearchStatement = new string[] {
        "select",
        "electronic_journals.id,",
        "shops.code shopcode,",
        "tills.code tillcode,",
        "electronic_journals.file_date file_date",
        "from shops, tills, electronic_journals ",
        "where electronic_journals.till_id = tills.id",
        "and tills.shop_id = shops.id",
        "!!ShopsFilter",
        "order by electronic_journals.file_date desc"};
			this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
			this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
			this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
			// 
			// gbJournalLog
			// 
			this.gbJournalLog.Controls.Add(this.rbLogs);
			this.gbJournalLog.Controls.Add(this.rbJournals);
			this.gbJournalLog.Location = new System.Drawing.Point(10, 3);
			this.gbJournalLog.Name = "gbJournalLog";
			this.gbJournalLog.Size = new System.Drawing.Size(120, 89);
			this.gbJournalLog.TabIndex = 1;
			this.gbJournalLog.Text = "Journals / Logs";
			// 
			// rbLogs
			// 
			this.rbLogs.Location = new System.Drawing.Point(8, 60);
			this.rbLogs.Name = "rbLogs";
			this.rbLogs.Properties.Caption = "Logs";
			this.rbLogs.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
				| DevExpress.XtraEditors.Controls.CheckStyles.Standard)));
			this.rbLogs.Properties.RadioGroupIndex = 1;
			this.rbLogs.Size = new System.Drawing.Size(104, 19);
			this.rbLogs.TabIndex = 1;
			this.rbLogs.TabStop = false;
			this.rbLogs.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// rbJournals
			// 
			this.rbJournals.EditValue = true;
			this.rbJournals.Location = new System.Drawing.Point(8, 28);
			this.rbJournals.Name = "rbJournals";
			this.rbJournals.Properties.Caption = "Journals";
			this.rbJournals.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
				| DevExpress.XtraEditors.Controls.CheckStyles.Standard)));
			this.rbJournals.Properties.RadioGroupIndex = 1;
			this.rbJournals.Size = new System.Drawing.Size(104, 19);
			this.rbJournals.TabIndex = 0;
			this.rbJournals.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// lblTill
			// 
			this.lblTill.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblTill.Appearance.Options.UseBackColor = true;
			this.lblTill.Appearance.Options.UseTextOptions = true;
			this.lblTill.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblTill.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTill.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTill.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblTill.Location = new System.Drawing.Point(140, 67);
			this.lblTill.Name = "lblTill";
			this.lblTill.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTill.Size = new System.Drawing.Size(67, 26);
			this.lblTill.TabIndex = 45;
			this.lblTill.Text = "Till";
			this.lblTill.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbTill
			// 
			this.cbTill.AlphanumericSort = true;
			this.cbTill.ComboFillSql = new string[] {
        "SELECT tills.id,",
        "tills.code, tills.description",
        "FROM tills",
        "INNER JOIN shops ON (tills.shop_id = shops.id)",
        "WHERE 1=1",
        "!!ShopsFilter"};
			this.cbTill.DbController = dbController;
			this.cbTill.DbFieldName = "TILL_ID";
			this.cbTill.EditValue = "";
			this.cbTill.EditWidth = 80;
			this.cbTill.LabelControl = lblTill;
			this.cbTill.Location = new System.Drawing.Point(215, 70);
			this.cbTill.Name = "cbTill";
			this.cbTill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTill.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbTill.SearchMode = DbSearchMode.Like;
			this.cbTill.Size = new System.Drawing.Size(136, 20);
			this.cbTill.TabIndex = 46;
			this.cbTill.ToOpenFormName = null;
			// 
			// lblShop
			// 
			this.lblShop.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblShop.Appearance.Options.UseBackColor = true;
			this.lblShop.Appearance.Options.UseTextOptions = true;
			this.lblShop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblShop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblShop.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblShop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblShop.Location = new System.Drawing.Point(140, 15);
			this.lblShop.Name = "lblShop";
			this.lblShop.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblShop.Size = new System.Drawing.Size(67, 26);
			this.lblShop.TabIndex = 43;
			this.lblShop.Text = "Shop";
			this.lblShop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbShop
			// 
			this.cbShop.AlphanumericSort = true;
			this.cbShop.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM shops",
        "!!ShopsFilter"};
			this.cbShop.DbController = null;
			this.cbShop.DbFieldName = "SHOP_ID";
			this.cbShop.EditValue = "";
			this.cbShop.EditWidth = 80;
			this.cbShop.LabelControl = lblShop;
			this.cbShop.Location = new System.Drawing.Point(215, 18);
			this.cbShop.Name = "cbShop";
			this.cbShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbShop.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbShop.SearchMode = DbSearchMode.Like;
			this.cbShop.Size = new System.Drawing.Size(136, 20);
			this.cbShop.TabIndex = 44;
			this.cbShop.ToOpenFormName = null;
			// 
			// lblDateTo
			// 
			this.lblDateTo.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblDateTo.Appearance.Options.UseBackColor = true;
			this.lblDateTo.Appearance.Options.UseTextOptions = true;
			this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblDateTo.Location = new System.Drawing.Point(359, 67);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateTo.Size = new System.Drawing.Size(75, 26);
			this.lblDateTo.TabIndex = 50;
			this.lblDateTo.Text = "Date to";
			this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edDateTo
			// 
			this.edDateTo.DbController = null;
			this.edDateTo.DbFieldName = "";
			this.edDateTo.DbValue = resources.GetObject("edDateTo.DbValue");
			this.edDateTo.EditValue = null;
			this.edDateTo.LabelControl = lblDateTo;
			this.edDateTo.Location = new System.Drawing.Point(439, 70);
			this.edDateTo.Name = "edDateTo";
			this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.Mask.BeepOnError = true;
			this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edDateTo.Size = new System.Drawing.Size(130, 20);
			this.edDateTo.TabIndex = 49;
			// 
			// lblFileDate
			// 
			this.lblFileDate.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblFileDate.Appearance.Options.UseBackColor = true;
			this.lblFileDate.Appearance.Options.UseTextOptions = true;
			this.lblFileDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblFileDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblFileDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblFileDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblFileDate.Location = new System.Drawing.Point(359, 15);
			this.lblFileDate.Name = "lblFileDate";
			this.lblFileDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblFileDate.Size = new System.Drawing.Size(75, 26);
			this.lblFileDate.TabIndex = 48;
			this.lblFileDate.Text = "File date";
			this.lblFileDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edDateFrom
			// 
			this.edDateFrom.DbController = dbController;
			this.edDateFrom.DbFieldName = "FILE_DATE";
			this.edDateFrom.DbValue = resources.GetObject("edDateFrom.DbValue");
			this.edDateFrom.EditValue = null;
			this.edDateFrom.LabelControl = lblFileDate;
			this.edDateFrom.Location = new System.Drawing.Point(439, 18);
			this.edDateFrom.Name = "edDateFrom";
			this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.Mask.BeepOnError = true;
			this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edDateFrom.Size = new System.Drawing.Size(130, 20);
			this.edDateFrom.TabIndex = 47;
			// 
			// printDocument
			// 
			this.printDocument.DocumentName = "QUAVORIX Admin";
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
			// 
			// meJournalLog
			// 
			this.meJournalLog.Location = new System.Drawing.Point(16, 145);
			this.meJournalLog.Name = "meJournalLog";
			this.meJournalLog.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.meJournalLog.Properties.Appearance.Options.UseFont = true;
			this.meJournalLog.Properties.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.meJournalLog_Properties_BeforeShowMenu);
			this.meJournalLog.Size = new System.Drawing.Size(559, 343);
			this.meJournalLog.TabIndex = 52;
			this.meJournalLog.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rbFile_KeyPress);
			this.meJournalLog.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rbFile_KeyUp);
			// 
			// groupControl1
			// 
			this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.groupControl1.Controls.Add(this.edDateTo);
			this.groupControl1.Controls.Add(this.lblDateTo);
			this.groupControl1.Controls.Add(this.edDateFrom);
			this.groupControl1.Controls.Add(this.lblFileDate);
			this.groupControl1.Controls.Add(this.cbTill);
			this.groupControl1.Controls.Add(this.lblTill);
			this.groupControl1.Controls.Add(this.cbShop);
			this.groupControl1.Controls.Add(this.lblShop);
			this.groupControl1.Controls.Add(this.gbJournalLog);
			this.groupControl1.Location = new System.Drawing.Point(6, 25);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(576, 97);
			this.groupControl1.TabIndex = 53;
			// 
			// JournalsLogsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(784, 500);
			this.EnableToolbarInsert = false;
			this.EnableToolbarUndo = false;
			this.EnableToolbarUpdate = false;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Till journals / logs";
			this.MinimumSize = new System.Drawing.Size(640, 517);
			this.Name = "JournalsLogsForm";
			this.RelativeItemTypeName = "";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Tills";
			this.RibbonPageName = "Support";
			this.Text = "Till Journals / Logs";
			this.BeforeLeaveRow += new QUAVORIX.Admin.Components.FormBase.BeforeLeaveRowEvent(this.JournalsLogsForm_BeforeLeaveRow);
			this.Load += new System.EventHandler(this.JournalsLogsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbJournalLog)).EndInit();
			this.gbJournalLog.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbLogs.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbJournals.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTill.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.meJournalLog.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
