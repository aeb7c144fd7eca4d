using System;
using System.Xml;
using System.IO;
using System.Collections.Specialized;
using System.Text;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.Core.Debug;
using QUAVORIX.Compression;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.SharedLogic;
using QUAVORIX.DbUpdate;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Admin;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin {
	public class ImportJournalsForm : GenericAdminForm {
		private System.Windows.Forms.ImageList imageList;
		private DevExpress.XtraEditors.SimpleButton btnBrowse;
		private DevExpress.XtraEditors.GroupControl gbImportFile;
		private DevExpress.XtraEditors.TextEdit edImportFile;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraEditors.SimpleButton btnImportAll;
		private DevExpress.XtraEditors.GroupControl gbResults;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDuplicated;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSuccess;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFailed;
		private DevExpress.XtraEditors.ListBoxControl tvFilesStatus;
		private System.ComponentModel.IContainer components;

		public ImportJournalsForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void ImportJournalsForm_Load(object sender, System.EventArgs e) {
              this.openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(Application.ExecutablePath);  //Load dialog at application path
              this.tvFilesStatus.Items.Clear();
              QUAVORIX.Admin.Components.Globals.TranslateForm(this);
		}

	private void btnClose_Click(object sender, System.EventArgs e) {
            this.Close();
	}

	private void btnBrowse_Click(object sender, System.EventArgs e) {
		//Show the dialog to select the file to import
		if (this.edImportFile.Text != "") {
			this.openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.edImportFile.Text);
		}
		if (this.openFileDialog.ShowDialog(this) == DialogResult.OK) {
			this.edImportFile.Text = this.openFileDialog.FileName;
		} else {
			return;
		}

		StringCollection files = CompressionHelper.GetZipFileContents(this.openFileDialog.FileName);
		this.tvFilesStatus.Items.Clear();
		for (int i = 0; i < files.Count; i++) {
            this.tvFilesStatus.Items.Add(files[i]);
		}
	}

	protected virtual void btnImport_Click(object sender, System.EventArgs e) {
              if (this.edImportFile.Text == "") {
                     QUAVORIXMessageBox.Show(Trl.T("No file selected"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     return;
              }
              if (!File.Exists(this.edImportFile.Text)) {
                    QUAVORIXMessageBox.Show(Trl.T("File {0} does not exist", this.edImportFile.Text), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
              }
              this.lblSuccess.Text = Trl.T("Success:");
              this.lblDuplicated.Text = Trl.T("Duplicated:");
              this.lblFailed.Text = Trl.T("Failed:");

              //Get the manifest.xml from the file and read the till_id
              FilesArray filesArray;
              filesArray = CompressionHelper.ZipFileToFilesArray(this.edImportFile.Text);
              int tillId = 0;
              for (int i = 0; i < filesArray.FilesCount; i++) {
                    if (Path.GetFileName(filesArray.GetFileName(i)).ToLower() != "manifest.xml") {
                           continue;
                    }
                    string manifestText = System.Text.Encoding.UTF8.GetString(filesArray.GetFile(i));
                    XmlDocument manifest = new XmlDocument();
                    manifest.LoadXml(manifestText);
                    tillId = Convert.ToInt32(manifest.DocumentElement.SelectSingleNode("id").InnerText);
              }
              if (tillId == 0) {
                     QUAVORIXMessageBox.Show(Trl.T("Cannot get the till data from the manifest.xml file"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     return;
              }

              int numDays = SystemParameters.JournalDays;
              if (filesArray.FilesCount > 0) {
                  int success = 0;
                  int failed = 0;
                  int duplicated = 0;
                  DataTable charges = FrontEndServer.GetLogInfo(Globals.DbAlias, tillId, "electronic_journals", numDays, false);
                  for (int i = 0; i < filesArray.FilesCount; i++) {
                     this.lblSuccess.Text = Trl.T("Success: {0}", success);
                     this.lblDuplicated.Text = Trl.T("Duplicated: {0}", duplicated);
                     this.lblFailed.Text = Trl.T("Failed: {0}", failed);
                     this.Refresh();
                     try {
                        string fileName = filesArray.GetFileName(i);
                        if (Path.GetExtension(fileName).ToLower() != ".journal") continue;  //We only want to import journal files
                        Trace.Log("Importing journal file {0}", fileName);
                        byte[] content = filesArray.GetFile(i);
                        DateTime date = DateTime.Parse(Path.GetFileNameWithoutExtension(fileName));

                        bool import = true;
                        foreach (DataRow row in charges.Rows) {
                            DateTime charged = Convert.ToDateTime(row["file_date"]);
                            int chargedSize = Convert.ToInt32(row["file_size"]);
                            if (charged == date) { //Do not import if the file is already charged and the size is not larger.
                                if (content.Length > chargedSize) break;
                                import = false;
                                break;
                            }
                        }
                            
                        if (import) {
                            byte[] compressedContent = CompressionHelper.GzipCompress(content);
                            FrontEndServer.AddLogFile(Globals.DbAlias, tillId, "electronic_journals", date, (long)content.Length, compressedContent);
                            success++;
                        } else {
                            duplicated++;
                        }
                     } catch (Exception ex) {
                            Trace.LogException(ex, true);
                            failed++;
                     }
                  }
                  this.lblSuccess.Text = Trl.T("Success: {0}", success);
                  this.lblDuplicated.Text = Trl.T("Duplicated: {0}", duplicated);
                  this.lblFailed.Text = Trl.T("Failed: {0}", failed);
              }
         }

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportJournalsForm));
		this.btnImportAll = new DevExpress.XtraEditors.SimpleButton();
		this.imageList = new System.Windows.Forms.ImageList(this.components);
		this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
		this.gbImportFile = new DevExpress.XtraEditors.GroupControl();
		this.edImportFile = new DevExpress.XtraEditors.TextEdit();
		this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
		this.btnClose = new DevExpress.XtraEditors.SimpleButton();
		this.gbResults = new DevExpress.XtraEditors.GroupControl();
		this.lblFailed = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
		this.lblSuccess = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
		this.lblDuplicated = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
		this.tvFilesStatus = new DevExpress.XtraEditors.ListBoxControl();
		((System.ComponentModel.ISupportInitialize)(this.gbImportFile)).BeginInit();
		this.gbImportFile.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.edImportFile.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.gbResults)).BeginInit();
		this.gbResults.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.tvFilesStatus)).BeginInit();
		this.SuspendLayout();
		// 
		// btnImportAll
		// 
		this.btnImportAll.Location = new System.Drawing.Point(7, 415);
		this.btnImportAll.Name = "btnImportAll";
		this.btnImportAll.Size = new System.Drawing.Size(128, 43);
		this.btnImportAll.TabIndex = 3;
		this.btnImportAll.Text = "Import journal files";
		this.btnImportAll.Click += new System.EventHandler(this.btnImport_Click);
		// 
		// imageList
		// 
		this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
		Properties.Resources.FillBlankImages(this.imageList, 4);
		this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList.Images.SetKeyName(0, "");
		this.imageList.Images.SetKeyName(1, "");
		this.imageList.Images.SetKeyName(2, "");
		this.imageList.Images.SetKeyName(3, "");
		// 
		// btnBrowse
		// 
		this.btnBrowse.Location = new System.Drawing.Point(320, 57);
		this.btnBrowse.Name = "btnBrowse";
		this.btnBrowse.Size = new System.Drawing.Size(75, 24);
		this.btnBrowse.TabIndex = 1;
		this.btnBrowse.Text = "Browse";
		this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
		// 
		// gbImportFile
		// 
		this.gbImportFile.Controls.Add(this.edImportFile);
		this.gbImportFile.Controls.Add(this.btnBrowse);
		this.gbImportFile.Location = new System.Drawing.Point(7, 6);
		this.gbImportFile.Name = "gbImportFile";
		this.gbImportFile.Size = new System.Drawing.Size(400, 86);
		this.gbImportFile.TabIndex = 0;
		this.gbImportFile.Text = "File to import";
		// 
		// edImportFile
		// 
		this.edImportFile.EditValue = "";
		this.edImportFile.Location = new System.Drawing.Point(16, 30);
		this.edImportFile.Name = "edImportFile";
		this.edImportFile.Size = new System.Drawing.Size(379, 20);
		this.edImportFile.TabIndex = 0;
		// 
		// openFileDialog
		// 
		this.openFileDialog.DefaultExt = "*.zip";
		this.openFileDialog.Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*";
		// 
		// btnClose
		// 
		this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnClose.Location = new System.Drawing.Point(279, 415);
		this.btnClose.Name = "btnClose";
		this.btnClose.Size = new System.Drawing.Size(128, 43);
		this.btnClose.TabIndex = 5;
		this.btnClose.Text = "Cancel";
		this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
		// 
		// gbResults
		// 
		this.gbResults.Controls.Add(this.lblFailed);
		this.gbResults.Controls.Add(this.lblSuccess);
		this.gbResults.Controls.Add(this.lblDuplicated);
		this.gbResults.Location = new System.Drawing.Point(7, 295);
		this.gbResults.Name = "gbResults";
		this.gbResults.Size = new System.Drawing.Size(400, 112);
		this.gbResults.TabIndex = 2;
		this.gbResults.Text = "Results";
		// 
		// lblFailed
		// 
		this.lblFailed.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.lblFailed.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		this.lblFailed.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		this.lblFailed.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
		this.lblFailed.Location = new System.Drawing.Point(8, 83);
		this.lblFailed.Name = "lblFailed";
		this.lblFailed.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
		this.lblFailed.Size = new System.Drawing.Size(385, 26);
		this.lblFailed.TabIndex = 2;
		this.lblFailed.Text = "Failed:";
		this.lblFailed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// lblSuccess
		// 
		this.lblSuccess.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.lblSuccess.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		this.lblSuccess.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		this.lblSuccess.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
		this.lblSuccess.Location = new System.Drawing.Point(8, 23);
		this.lblSuccess.Name = "lblSuccess";
		this.lblSuccess.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
		this.lblSuccess.Size = new System.Drawing.Size(385, 26);
		this.lblSuccess.TabIndex = 0;
		this.lblSuccess.Text = "Success:";
		this.lblSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// lblDuplicated
		// 
		this.lblDuplicated.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.lblDuplicated.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		this.lblDuplicated.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		this.lblDuplicated.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
		this.lblDuplicated.Location = new System.Drawing.Point(8, 53);
		this.lblDuplicated.Name = "lblDuplicated";
		this.lblDuplicated.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
		this.lblDuplicated.Size = new System.Drawing.Size(385, 26);
		this.lblDuplicated.TabIndex = 1;
		this.lblDuplicated.Text = "Duplicated:";
		this.lblDuplicated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// tvFilesStatus
		// 
		this.tvFilesStatus.Location = new System.Drawing.Point(7, 103);
		this.tvFilesStatus.Name = "tvFilesStatus";
		this.tvFilesStatus.Size = new System.Drawing.Size(400, 186);
		this.tvFilesStatus.TabIndex = 6;
		// 
		// ImportJournalsForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
		this.ClientSize = new System.Drawing.Size(415, 466);
		this.ControlBox = false;
		this.Controls.Add(this.gbResults);
		this.Controls.Add(this.btnClose);
		this.Controls.Add(this.gbImportFile);
		this.Controls.Add(this.tvFilesStatus);
		this.Controls.Add(this.btnImportAll);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MenuText = "Import journals";
		this.MinimizeBox = false;
		this.Name = "ImportJournalsForm";
		this.RibbonPageGroupName = "Admin";
		this.RibbonPageName = "Support";
		this.ShowInTaskbar = false;
		this.Text = "Import Journals";
		this.Load += new System.EventHandler(this.ImportJournalsForm_Load);
		((System.ComponentModel.ISupportInitialize)(this.gbImportFile)).EndInit();
		this.gbImportFile.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.edImportFile.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.gbResults)).EndInit();
		this.gbResults.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.tvFilesStatus)).EndInit();
		this.ResumeLayout(false);

	}

}

}
