/*
 * Lets an administrator save, for each checked shop, a snapshot fetched from the front-end server
 * as a .exp file in a chosen directory. The till-type combo drives two things through
 * GetTillTypeFilter: which shops appear in the checked list, and which till each shop's snapshot
 * is requested for. The export path is read from the configuration at load, edited directly or
 * through the folder dialog, and written back when the form closes. Shops are exported one after
 * another on the UI thread, with the form's controls disabled and a status-bar message shown while
 * the server call and file write run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using System.IO;
using QUAVORIX.Admin;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Columns;

namespace QUAVORIX.Admin
{
	public class ExportBaseDataForm : GenericAdminForm
	{
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTillType;
		private DevExpress.XtraEditors.TextEdit edDirectory;
		private DevExpress.XtraEditors.SimpleButton btnExport;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
        private IContainer components;
		private DevExpress.XtraEditors.GroupControl gbExportPath;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar statusBar;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraBars.BarStaticItem barStaticItem1;
		private DevExpress.XtraEditors.SimpleButton btnBrowse;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblShopList;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
		private DbComboBox cbTillType;

		public ExportBaseDataForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The body runs only at run time. DesignMode is true inside the designer, so no
		/// translation, configuration read or database fill happens there.
		/// </summary>
		private void ExportBaseDataForm_Load(object sender, System.EventArgs e)
		{
			if (!DesignMode)
            {
                Globals.TranslateForm(this);
				// The saved path replaces the designer default of c:\temp set in
				// InitializeComponent.
				edDirectory.EditValue = Admin.ConfigParameters.ExportPath;
				FillShopsList();
            }
		}

        private void FillShopsList()
        {
			string filterShop;
			// Every selected index filters by till type. With no selection the list shows
			// every shop with an enabled till.
			if (cbTillType.SelectedIndex >= 0)
            {
				string filterTillType = GetTillTypeFilter();
				filterShop = string.Format("ti.till_type IN ({0}) AND ti.enabled = 1", filterTillType);
			}
			else
            {
				filterShop = "ti.enabled = 1";
			}
			// FieldNameCode is virtual, so a subclass can change the column used both in the list
			// label and in the sort order.
			string sql = string.Format("SELECT id,CAST({0} AS VARCHAR(30))||' '||description FROM shops WHERE shops.id IN (SELECT ti.shop_id FROM tills ti WHERE {1}) !!ShopsFilter ORDER BY shops.{0}", FieldNameCode, filterShop);
			// This replaces the design-time ListFillSql from InitializeComponent before the list
			// is filled.
			clbShops.ListFillSql = new string[] { sql };
			clbShops.FillListBox();
		}

		/// <summary>
		/// Reads DbValue, the value of the chosen combo item (1, 2 or 3 as set in
		/// InitializeComponent), and returns a comma-separated list ready to go inside a SQL IN
		/// clause. Both FillShopsList and btnExport_Click call it, so the shop list and the till
		/// lookup use the same types.
		/// </summary>
		private string GetTillTypeFilter()
        {
			string filterTillType;
			// Each choice maps to one or more till_type values; the same list filters the shop
			// list and the till lookup during export.
			switch (Convert.ToInt32(cbTillType.DbValue))
			{
				case 1: filterTillType = "1, 3, 5, 6, 7, 99"; break; // FE
				case 2: filterTillType = "2"; break; // VM
				case 3: filterTillType = "4, 9"; break; // HH
				default: filterTillType = ""; break;
			}
			return filterTillType;
		}
		/// <summary>
		/// Only the shop list query reads this property. The export query and the file name use
		/// shops.code directly.
		/// </summary>
		protected virtual string FieldNameCode { get { return "code"; } }

		/// <summary>
		/// Virtual, so a subclass can replace the whole export. The checks run in this order: a
		/// non-empty path, then a directory that exists or is created, then at least one checked
		/// shop. Each shop then goes through till lookup, file naming, the overwrite check, the
		/// snapshot request, the file write and the additional data export.
		/// </summary>
		protected virtual void btnExport_Click(object sender, System.EventArgs e)
		{
			string exportDirectory = edDirectory.EditValue.ToString();
            // Only the empty string is rejected here. Any other text is checked only by
            // Directory.Exists below.
            if (exportDirectory == "")
            {
                QUAVORIXMessageBox.Show(Trl.T("Please choose a valid export directory"), "QUAVORIX Admin", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // The file name is built by plain concatenation, so the directory must end in a
            // separator. For example, "c:\temp" becomes "c:\temp\", giving
            // "c:\temp\s12_type1.exp".
            if (!exportDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                exportDirectory += Path.DirectorySeparatorChar;
            if (!Directory.Exists(exportDirectory))
            {
                // Answering No returns before anything is created or exported.
                if (QUAVORIXMessageBox.Show(Trl.T("Directory {0} does not exist. Create it?", exportDirectory), "QUAVORIX Admin", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                Directory.CreateDirectory(exportDirectory);
            }
			// The directory has already been created at this point, even if no shop is checked.
			if (clbShops.CheckedItems.Count == 0)
            {
				QUAVORIXMessageBox.Show(Trl.T("Please choose at least one shop"), "QUAVORIX Admin", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			string filterTillType = GetTillTypeFilter();
			foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in clbShops.CheckedItems)
			{
				// shopItem.ID goes into the till query as shops.id and is also passed to
				// ExportAdditionalData.
				DbCheckedListBox.ListboxItem shopItem = (DbCheckedListBox.ListboxItem)item.Value;
				int shopId = shopItem.ID;
				// The till_type list is the same one FillShopsList uses, but this query does not
				// check the enabled flag. Only the one returned record supplies the till code for
				// the request.
				DbDataRecord shopRecord = Globals.SelectRecord(string.Format("SELECT tills.id, shops.code shop_code, tills.code till_code " +
							"FROM shops INNER JOIN tills ON (tills.shop_id = shops.id) WHERE shops.id = {0} AND tills.till_type IN ({1})", shopId, filterTillType));
				// Throwing here ends the loop. Shops exported before this one keep their files,
				// and the later shops are not exported.
				if (shopRecord == null)
					throw new Exception(Trl.T("Till not found for Shop {0} and selected till type", shopItem.Description));

				// The name uses the shop code and the till-type choice, not the till id. Shop 12
				// with handheld gives "s12_type3.exp".
				string fileName = string.Format("{0}s{1}_type{2}.exp", exportDirectory, shopRecord["shop_code"], Convert.ToInt32(cbTillType.DbValue));
				if (File.Exists(fileName))
				{
					// Declining skips only this shop. The loop goes on, and the completion message
					// still appears at the end.
					if (QUAVORIXMessageBox.Show(Trl.T("File {0} already exists. Overwrite?", fileName), "QUAVORIX Admin", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						continue;
					// The delete is required because the file is later opened with
					// FileMode.CreateNew, which throws if the file exists.
					File.Delete(fileName);
				}
				Cursor.Current = Cursors.WaitCursor;
				// Leading spaces are trimmed from the description only for the status text.
				barStaticItem1.Caption = Trl.T("Export of shop {0} in progress...", shopItem.Description.TrimStart(' '));
				//Set all controls enabled=false, otherwise the statusbar item will not be updated
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    this.Controls[i].Enabled = false;
                }
                // Forces a repaint so the status text is visible before the blocking server call.
                this.Refresh();
				try
				{
                    // SpecifyKind keeps the current local clock time but marks its kind as
                    // Unspecified. The shop and till codes are converted to strings from the
                    // looked-up record.
                    SnapshotRequest request = new SnapshotRequest()
                    {
                        DbAlias = Globals.DbAlias,
                        ShopCode = Convert.ToString(shopRecord["shop_code"]),
                        TillCode = Convert.ToString(shopRecord["till_code"]),
                        TillDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified),
                        BitmapsChecksum = -1
                    };
                    // The call blocks until the bytes return, and the UI stays frozen meanwhile.
                    // That is why the repaint above is done first.
                    byte[] responseData = Admin.FrontEndServer.Snapshot(request);

					// Declared outside the try so the finally block can close whichever of the two
					// was opened. If the FileStream constructor throws, both stay null and nothing
					// is closed.
					FileStream file = null;
					BinaryWriter writer = null;
					try
                    {
						file = new FileStream(fileName, FileMode.CreateNew); //if file exists already, an exeption is thrown
						writer = new BinaryWriter(file);
						writer.Write(responseData, 0, responseData.Length);
					}
					finally
					{
						if (writer != null)
							writer.Close();
						if (file != null)
							file.Close();
					}
					// Runs only after the snapshot file is closed, and receives the same bytes
					// that were written.
					Admin.PM.ExportAdditionalData(fileName, responseData, shopId);
				}
				finally
				{
					// Runs on success and on failure, so the cursor, status text and controls are
					// always restored before the next shop or the exception.
					Cursor.Current = Cursors.Default;
					// Clears the status text set before the server call.
					barStaticItem1.Caption = "";
					for (int i = 0; i < this.Controls.Count; i++)
					{
						this.Controls[i].Enabled = true;
					}
				}
			}
			// Also shown when every shop was skipped by declining to overwrite.
			QUAVORIXMessageBox.Show(Trl.T("Operation successfully completed"), "QUAVORIX Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// The dialog opens at the current text of edDirectory. Only OK writes the chosen folder
		/// back; Cancel leaves the text as it was.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			folderBrowserDialog.SelectedPath = edDirectory.EditValue.ToString();
			if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				edDirectory.EditValue = folderBrowserDialog.SelectedPath;
		}

		private void ExportBaseDataForm_Closed(object sender, System.EventArgs e)
		{
			// Saved on every close, whether or not an export was run, so the next open shows the
			// last typed path even if it was never used.
			Admin.ConfigParameters.ExportPath = edDirectory.EditValue.ToString();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cbTillType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rebuilds the shop list for the newly chosen till type.
			FillShopsList();
		}

		/// <summary>
		/// Designer layout. The combo items carry the values 1, 2 and 3, which are the cases in
		/// GetTillTypeFilter and the type number in the export file name.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportBaseDataForm));
			lblTillType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			edDirectory = new DevExpress.XtraEditors.TextEdit();
			btnExport = new DevExpress.XtraEditors.SimpleButton();
			folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			gbExportPath = new DevExpress.XtraEditors.GroupControl();
			btnBrowse = new DevExpress.XtraEditors.SimpleButton();
			btnClose = new DevExpress.XtraEditors.SimpleButton();
			barManager = new DevExpress.XtraBars.BarManager(components);
			statusBar = new DevExpress.XtraBars.Bar();
			barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
			barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			lblShopList = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			cbTillType = new QUAVORIX.Admin.Components.DbComboBox();
			((System.ComponentModel.ISupportInitialize)edDirectory.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)gbExportPath).BeginInit();
			gbExportPath.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)barManager).BeginInit();
			((System.ComponentModel.ISupportInitialize)clbShops).BeginInit();
			((System.ComponentModel.ISupportInitialize)cbTillType.Properties).BeginInit();
			SuspendLayout();
			lblTillType.Appearance.BackColor = Color.Transparent;
			lblTillType.Appearance.Options.UseBackColor = true;
			lblTillType.Appearance.Options.UseTextOptions = true;
			lblTillType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			lblTillType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			lblTillType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			lblTillType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			lblTillType.Location = new System.Drawing.Point(12, 7);
			lblTillType.Name = "lblTillType";
			lblTillType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			lblTillType.Size = new System.Drawing.Size(79, 26);
			lblTillType.TabIndex = 0;
			lblTillType.Text = "Till type";
			lblTillType.TextAlign = ContentAlignment.MiddleLeft;
			edDirectory.EditValue = "c:\\temp";
			edDirectory.Location = new System.Drawing.Point(16, 26);
			edDirectory.Name = "edDirectory";
			edDirectory.Size = new System.Drawing.Size(352, 20);
			edDirectory.TabIndex = 0;
			btnExport.Location = new System.Drawing.Point(152, 282);
			btnExport.Name = "btnExport";
			btnExport.Size = new System.Drawing.Size(112, 34);
			btnExport.TabIndex = 5;
			btnExport.Text = "Export";
			btnExport.Click += new System.EventHandler(btnExport_Click);
			folderBrowserDialog.Description = "Choose export folder";
			gbExportPath.Controls.Add(btnBrowse);
			gbExportPath.Controls.Add(edDirectory);
			gbExportPath.Location = new System.Drawing.Point(8, 186);
			gbExportPath.Name = "gbExportPath";
			gbExportPath.Size = new System.Drawing.Size(376, 86);
			gbExportPath.TabIndex = 4;
			gbExportPath.Text = "Export Path";
			btnBrowse.Location = new System.Drawing.Point(287, 54);
			btnBrowse.Name = "btnBrowse";
			btnBrowse.Size = new System.Drawing.Size(81, 26);
			btnBrowse.TabIndex = 1;
			btnBrowse.Text = "Browse";
			btnBrowse.Click += new System.EventHandler(btnBrowse_Click);
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new System.Drawing.Point(272, 282);
			btnClose.Name = "btnClose";
			btnClose.Size = new System.Drawing.Size(112, 34);
			btnClose.TabIndex = 6;
			btnClose.Text = "Cancel";
			btnClose.Click += new System.EventHandler(btnClose_Click);
			barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] { statusBar });
			barManager.DockControls.Add(barDockControlTop);
			barManager.DockControls.Add(barDockControlBottom);
			barManager.DockControls.Add(barDockControlLeft);
			barManager.DockControls.Add(barDockControlRight);
			barManager.Form = this;
			barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { barButtonItem1, barStaticItem1 });
			barManager.MaxItemId = 3;
			barManager.StatusBar = statusBar;
			statusBar.BarName = "Custom 1";
			statusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			statusBar.DockCol = 0;
			statusBar.DockRow = 0;
			statusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			statusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barStaticItem1) });
			statusBar.OptionsBar.AllowQuickCustomization = false;
			statusBar.OptionsBar.DrawDragBorder = false;
			statusBar.OptionsBar.UseWholeRow = true;
			statusBar.Text = "Custom 1";
			barStaticItem1.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
			barStaticItem1.Id = 2;
			barStaticItem1.Name = "barStaticItem1";
			barStaticItem1.Size = new System.Drawing.Size(32, 0);
			barStaticItem1.TextAlignment = StringAlignment.Near;
			barStaticItem1.Width = 32;
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			barDockControlTop.Location = new System.Drawing.Point(0, 0);
			barDockControlTop.Manager = barManager;
			barDockControlTop.Size = new System.Drawing.Size(395, 0);
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			barDockControlBottom.Location = new System.Drawing.Point(0, 323);
			barDockControlBottom.Manager = barManager;
			barDockControlBottom.Size = new System.Drawing.Size(395, 25);
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			barDockControlLeft.Manager = barManager;
			barDockControlLeft.Size = new System.Drawing.Size(0, 323);
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			barDockControlRight.Location = new System.Drawing.Point(395, 0);
			barDockControlRight.Manager = barManager;
			barDockControlRight.Size = new System.Drawing.Size(0, 323);
			barButtonItem1.Id = 0;
			barButtonItem1.Name = "barButtonItem1";
			lblShopList.Appearance.BackColor = Color.Transparent;
			lblShopList.Appearance.Options.UseBackColor = true;
			lblShopList.Appearance.Options.UseTextOptions = true;
			lblShopList.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			lblShopList.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			lblShopList.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			lblShopList.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			lblShopList.Location = new System.Drawing.Point(12, 39);
			lblShopList.Name = "lblShopList";
			lblShopList.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			lblShopList.Size = new System.Drawing.Size(79, 26);
			lblShopList.TabIndex = 2;
			lblShopList.Text = "Shops";
			lblShopList.TextAlign = ContentAlignment.TopLeft;
			clbShops.AlphanumericSort = true;
			clbShops.CheckOnClick = true;
			clbShops.ListFillSql = new string[] { "SELECT id,CAST(code AS VARCHAR(30))||' '||description", "FROM tablename", "ORDER BY code" };
			clbShops.Location = new System.Drawing.Point(97, 39);
			clbShops.Name = "clbShops";
			clbShops.NullDescription = null;
			clbShops.SearchMinNumChars = 0;
			clbShops.SelectedIndex = -1;
			clbShops.Size = new System.Drawing.Size(285, 141);
			clbShops.TabIndex = 3;
			cbTillType.ComboFillSql = null;
			cbTillType.DbController = null;
			cbTillType.DbFieldName = null;
			cbTillType.EditValue = 1;
			cbTillType.Location = new System.Drawing.Point(97, 10);
			cbTillType.Name = "cbTillType";
			cbTillType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			cbTillType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] { new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Touch screen", 1, -1), new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vending machine", 2, -1), new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Handheld", 3, -1) });
			cbTillType.Properties.PopupSizeable = true;
			cbTillType.Size = new System.Drawing.Size(285, 20);
			cbTillType.TabIndex = 1;
			cbTillType.SelectedIndexChanged += new System.EventHandler(cbTillType_SelectedIndexChanged);
			Appearance.Options.UseFont = true;
			AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			ClientSize = new System.Drawing.Size(395, 348);
			ControlBox = false;
			Controls.Add(cbTillType);
			Controls.Add(clbShops);
			Controls.Add(lblShopList);
			Controls.Add(btnClose);
			Controls.Add(btnExport);
			Controls.Add(lblTillType);
			Controls.Add(gbExportPath);
			Controls.Add(barDockControlLeft);
			Controls.Add(barDockControlRight);
			Controls.Add(barDockControlBottom);
			Controls.Add(barDockControlTop);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MenuText = "Export Base Data";
			MinimizeBox = false;
			Name = "ExportBaseDataForm";
			RelativeItemTypeName = "OptionsForm";
			RibbonPageGroupName = "Admin";
			RibbonPageName = "Support";
			Text = "Export Base Data";
			Closed += new System.EventHandler(ExportBaseDataForm_Closed);
			Load += new System.EventHandler(ExportBaseDataForm_Load);
			((System.ComponentModel.ISupportInitialize)edDirectory.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)gbExportPath).EndInit();
			gbExportPath.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)barManager).EndInit();
			((System.ComponentModel.ISupportInitialize)clbShops).EndInit();
			((System.ComponentModel.ISupportInitialize)cbTillType.Properties).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
