/*
 * Lists the entries of one or more zip archives in a tree and sends them to the database through
 * Admin.FrontEndServer, marking each tree leaf with a result image and keeping running counts of
 * successes, duplicates and failures. Browsing builds the tree from the archive listings, and the
 * import buttons reset the counts and call ImportFile once per archive. ImportFile extracts the
 * entries into a dictionary keyed by forward-slash path and passes the tree nodes to ImportItem.
 * The shifts file and the till configuration file are held back and imported after every other
 * entry. The tree and the dictionary share keys, so node keys and tags must be built from paths
 * normalized the same way in both places.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Xml;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System.Windows.Forms;
using System.IO;
using QUAVORIX.Serialization.XMLs;
using System.Text;

namespace QUAVORIX.Admin
{
	public class ImportTransactionsForm : GenericAdminForm
	{
		/// <summary>
		/// Leaf names of the two archive entries that ImportItem only records and ImportFile
		/// imports last; each is matched against the file-name part of an entry path, ignoring
		/// case.
		/// </summary>
		const string shiftsFile = "OpenedShifts.xml";
		const string tillConfigurationFile = "TillConfiguration.xml";
		private System.Windows.Forms.ImageList imlImages;
		private SimpleButton btnBrowse;
		private DevExpress.XtraEditors.GroupControl gbImportFile;
		private DevExpress.XtraEditors.TextEdit edImportFiles;
		private OpenFileDialog openFileDialog;
		private SimpleButton btnClose;
		private TreeView tvFilesStatus;
		private SimpleButton btnImportAll;
		private SimpleButton btnImportSelected;
		private GroupControl gbResults;
		private LabelControl lblDuplicated;
		private LabelControl lblSuccess;
        private System.ComponentModel.IContainer components;
        private LabelControl lblFailed;
		
		/// <summary>
		/// Image keys set on tree nodes; these constants are what the code assigns to ImageKey and
		/// SelectedImageKey.
		/// </summary>
		const string folderImage="Folder";
		const string emptyImage="Empty";
		const string successImage="Success";
		const string failedImage="Failed";
		const string duplicatedImage="Duplicate";
		const string warningImage="Warning";
		const string zipFolderImage="ZIPFolder";

		public ImportTransactionsForm()
		{

			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		private void ImportTransactionsForm_Load(object sender, System.EventArgs e)
		{
			// The dialog opens in the executable's folder, and browsing later moves it to the
			// folder of the last chosen file. Both import buttons stay disabled until a browse
			// fills the tree.
			openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			tvFilesStatus.Nodes.Clear();
			btnImportAll.Enabled = false;
			btnImportSelected.Enabled = false;
			Globals.TranslateForm(this, false);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog.ShowDialog(this) != DialogResult.OK)
				return;
			edImportFiles.Text = "";

			// After the loop InitialDirectory holds the folder of the last selected file, and the
			// text box lists every path in double quotes separated by spaces.
			foreach (string fileName in openFileDialog.FileNames)
			{
				// remember the directory for the next time
				openFileDialog.InitialDirectory = Path.GetDirectoryName(fileName);
				// remember the selected files
				edImportFiles.Text += " \"" + fileName + "\"";
			}

			tvFilesStatus.Nodes.Clear();
			for (int n = 0; n < openFileDialog.FileNames.Length; n++)
			{
				// An archive with no entries adds no node at all, so btnImport_Click must skip
				// archives whose node it cannot find.
				StringCollection fileList = CompressionHelper.GetZipFileContents(openFileDialog.FileNames[n]);
				if (fileList.Count==0) continue;
				TreeNodeCollection nodes = tvFilesStatus.Nodes;
				// A separate top-level node per archive, keyed by its short file name, is added
				// only when several archives are chosen; a single archive puts its folders
				// directly at the top level.
				if (openFileDialog.FileNames.Length>1)
				{
					TreeNode tNode = tvFilesStatus.Nodes.Add(openFileDialog.SafeFileNames[n], openFileDialog.SafeFileNames[n]);
					tNode.ImageKey = zipFolderImage;
					tNode.SelectedImageKey = zipFolderImage;
					nodes = tNode.Nodes;
				}
				for (int i=0; i<fileList.Count; i++)
				{
					// Separators become '/' so that node keys match the dictionary keys ImportFile
					// builds the same way. Entries ending in '/' are directory entries and get no
					// node.
					fileList[i] = fileList[i].Replace("\\", "/");
					// skip folders
					if (fileList[i].EndsWith("/")) continue;
					string[] items = fileList[i].Split('/');
					if (items.Length==0) continue;
					TreeNodeCollection treeNodes = nodes;

					// Each path segment except the last becomes a folder node, reused when one
					// with that key already exists at that level. For example
					// "shop1/trn/dbtrn_7.xml" yields folders "shop1" and "trn" and a leaf keyed by
					// the full path with the text "dbtrn_7.xml".
					for (int j=0; j<items.Length-1; j++)
					{
						TreeNode[] tns = treeNodes.Find(items[j], false);
						TreeNode tn;
						if (tns.Length==0)
						{
							tn = treeNodes.Add(items[j], items[j]);
							tn.ImageKey = folderImage;
							tn.SelectedImageKey = folderImage;
							tn.ForeColor = Color.SteelBlue;
						}
						else
							tn = tns[0];

						// get next treeNodes
						treeNodes = tn.Nodes;
					}

					string item = items[items.Length-1];
					TreeNode treeNode;
					// The shifts file is inserted first in its level and shown under a translated
					// label. Its key is the bare file name, so the full entry path is kept in Tag,
					// which ImportItem and ImportShifts read before the key.
					if (item.Equals(shiftsFile, StringComparison.CurrentCultureIgnoreCase))
					{
						treeNode = treeNodes.Insert(0, shiftsFile, Trl.T("Shifts file"));
						treeNode.Tag = fileList[i];
						treeNode.ForeColor = Color.Firebrick;
					}
					else
					{
						// Every other file leaf is keyed by its full normalized path and has no
						// Tag, so ImportItem falls back to Name.
						treeNode = treeNodes.Add(fileList[i], item);
						treeNode.ForeColor = Color.SlateGray;
					}
				}
			}
			btnImportAll.Enabled = tvFilesStatus.Nodes.Count > 0;
			// Importing the selection is offered only for a single archive, because
			// btnImportSelected_Click always passes openFileDialog.FileName.
			btnImportSelected.Enabled = tvFilesStatus.Nodes.Count > 0 && openFileDialog.FileNames.Length == 1;
		}

		private void btnImportSelected_Click(object sender, System.EventArgs e)
		{
			ResetCounters();
			// Only the selected node, or its whole subtree when it is a folder, is imported from
			// the first chosen archive.
			ImportFile(openFileDialog.FileName, true, tvFilesStatus.Nodes);
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			ResetCounters();
			if (openFileDialog.FileNames.Length == 0)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("No file selected"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (openFileDialog.FileNames.Length == 1)
			{
				// With one archive the top-level nodes are its own folders and files, so the whole
				// tree is passed.
				ImportFile(openFileDialog.FileName, false, tvFilesStatus.Nodes);
            }
			else
			{
				for (int i = 0; i < openFileDialog.FileNames.Length; i++)
				{
					string fileName = openFileDialog.FileNames[i];
					// The folder node built for the i-th selected archive during browsing is found
					// by its key. An empty archive has no node and is skipped.
					TreeNode[] archiveNodes = tvFilesStatus.Nodes.Find(openFileDialog.SafeFileNames[i], false);
					if (archiveNodes.Length == 0) continue;
					TreeNodeCollection treeNodes = archiveNodes[0].Nodes;
					ImportFile(fileName, false, treeNodes);
				}
			}
		}

		/// <summary>
		/// Imports one archive: only the leaves under treeNodes, or under the selected node when
		/// onlySelected is set, are sent, and a missing file or missing selection stops with a
		/// message before anything changes.
		/// </summary>
		protected virtual void ImportFile(string fileName, bool onlySelected, TreeNodeCollection treeNodes)
		{
			if (!File.Exists(fileName))
			{
				QUAVORIXMessageBox.Show(this, Trl.T("File {0} does not exist", fileName), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (onlySelected && tvFilesStatus.SelectedNode == null)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("No item is selected."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

            // Leaf images under treeNodes are cleared so that results left from an earlier run are
            // not shown with the new ones.
            for (int i=0; i<treeNodes.Count; i++)
			{
				SetNodeImage(treeNodes[i], emptyImage);
			}

			// Extract all files from .zip
			FilesArray files = CompressionHelper.ZipFileToFilesArray(fileName);

			// Tag holds the running count for each label. The import buttons reset the counters,
			// so after several archives the labels show the totals.

			Dictionary<string, byte[]> formattedFiles = new Dictionary<string, byte[]>();

			// Keys get the same '/' separators as the node keys and tags made while browsing;
			// Dictionary.Add throws if two entries normalize to the same path.
			for (int i = 0; i < files.FilesCount; i++)
			{
				string fName = files.GetFileName(i);
				fName = fName.Replace("\\", "/");
				formattedFiles.Add(fName, files.GetFile(i));
			}

			// ImportItem fills these through ref when it meets the shifts or till configuration
			// leaf, and only the last of each is kept; they are imported after the loop so all
			// other entries reach the server first.
			TreeNode shiftsNode = null;
			TreeNode tillConfigurationNode = null;
			if (onlySelected)
			{
				ImportItem(tvFilesStatus.SelectedNode, formattedFiles, Admin.FrontEndServer, ref shiftsNode, ref tillConfigurationNode);
			}
			else
			{
				// Restore all objects to database
				foreach (TreeNode item in treeNodes)
				{
					ImportItem(item, formattedFiles, Admin.FrontEndServer, ref shiftsNode, ref tillConfigurationNode);
				}
			}

			if (shiftsNode != null)
			{
				ImportShifts(shiftsNode, formattedFiles, Admin.FrontEndServer);
			}
			if (tillConfigurationNode != null)
			{
				ImportTillConfiguration(tillConfigurationNode, formattedFiles, Admin.FrontEndServer);
			}
		}

		/// <summary>
		/// Expects a serialized list of three strings: till id as an integer, till name, and the
		/// configuration text, which is sent as UTF-8 bytes. A missing entry or null data returns
		/// early and leaves the node image and counters untouched.
		/// </summary>
		private void ImportTillConfiguration(TreeNode tillConfigurationNode, Dictionary<string, byte[]> files, IFrontEndDbAccess server)
		{
			bool showError = false;
			if (tillConfigurationNode == null || server == null)
				return;

			try
			{
				string fileName = tillConfigurationNode.Name;
				if (!files.ContainsKey(fileName))
					return;

				List<string> tillConfigurationInfos = Serializator.DeserializeData<List<string>>(files[fileName]);
				if (tillConfigurationInfos == null)
					return;

                int tillId = int.Parse(tillConfigurationInfos[0]);
				string tillName = tillConfigurationInfos[1];
				byte[] configuration = Encoding.UTF8.GetBytes(tillConfigurationInfos[2]);


				try
				{
					// The local time is sent with Unspecified kind, so it carries no UTC or local
					// marking.
					var dateTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
					server.SaveConfigurationLog(Globals.DbAlias, tillId, tillName, configuration, dateTime);
				}
				catch (Exception ex)
				{
					Trace.Trc("Error sending Till configuration to cental database.");
					Trace.LogException(ex);
					showError = true;
				}

				// A server rejection gives the warning image, while a failure to read or parse the
				// data falls to the outer catch and gives the failed image; both add one failure.
				if (showError)
				{
					QUAVORIXMessageBox.Show(this, Trl.T("Till configuration could not be imported."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					SetNodeImage(tillConfigurationNode, warningImage);
					IncrementCounter(lblFailed);
				}
				else
				{
					SetNodeImage(tillConfigurationNode, successImage);
					IncrementCounter(lblSuccess);
				}
			}
			catch (Exception ex)
			{
				Trace.LogException(ex);
				SetNodeImage(tillConfigurationNode, failedImage);
				IncrementCounter(lblFailed);
			}
			tillConfigurationNode.EnsureVisible();
			UpdateCounters();
		}

		/// <summary>
		/// Each shift is sent on its own, so one failing shift does not stop the rest, and the file
		/// as a whole adds exactly one to a single counter.
		/// </summary>
		private void ImportShifts(TreeNode shiftsNode, Dictionary<string, byte[]> files, IFrontEndDbAccess server)
		{
			if (shiftsNode == null || server == null)
				return;

			try
			{
				string fileName = System.Convert.ToString(shiftsNode.Tag);
				if (!files.ContainsKey(fileName))
					return;

				ShiftInfos shiftsInfos = Serializator.DeserializeData<ShiftInfos>(files[fileName]);
				if (shiftsInfos == null || shiftsInfos.Shifts == null)
					return;
				int errors = 0;
				DbShift[] shifts = shiftsInfos.Shifts;
				Trace.Trc("The shifts file contains {0} shifts", shifts.Length);

				for (int n=0; n<shifts.Length; n++)
				{
					DbShift shift = shifts[n];
					try
					{
						Trace.Trc("Importing shift {0}", shift);
						// The ID is cleared before sending; open shifts go through InsertShift and
						// closed ones through UpdateShift.
						shift.ID = 0;
						bool isNew;
						if (shift.Open)
							server.InsertShift(Globals.DbAlias, ref shift, out isNew);
						else
							server.UpdateShift(Globals.DbAlias, ref shift, out isNew);
					}
					catch (Exception ex)
					{
						Trace.Trc("Error sending shift {0} to cental database.", shift);
						Trace.LogException(ex);
						errors++;
					}
				}

				// Partial failure is counted once for the file: if 2 of 5 shifts fail, the message
				// says "2 of 5", the node gets the warning image and lblFailed rises by one.
				if (errors>0)
				{
					QUAVORIXMessageBox.Show(this, Trl.T("{0} of {1} shifts could not be imported.", errors, shifts.Length), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					SetNodeImage(shiftsNode, warningImage);
					IncrementCounter(lblFailed);
				}
				else
				{
					SetNodeImage(shiftsNode, successImage);
					IncrementCounter(lblSuccess);
				}
			}
			catch (Exception ex)
			{
				Trace.LogException(ex);
				SetNodeImage(shiftsNode, failedImage);
				IncrementCounter(lblFailed);
			}
			shiftsNode.EnsureVisible();
			UpdateCounters();
		}

		/// <summary>
		/// Only leaves receive the image; a folder node keeps its own image and passes the key down
		/// to every descendant.
		/// </summary>
		private static void SetNodeImage(TreeNode node, string imageKey)
		{
			if (node.Nodes.Count == 0)
			{
				node.ImageKey = imageKey;
				node.SelectedImageKey = imageKey;
				return;
			}
			foreach (TreeNode childNode in node.Nodes)
				SetNodeImage(childNode, imageKey);
		}

		private void ImportItem(TreeNode item, Dictionary<string, byte[]> files, IFrontEndDbAccess server, ref TreeNode shiftsNode, ref TreeNode tillConfigurationNode)
		{
			if (item == null || files == null || server == null)
				return;

			// Folders in the zip file items are folders and the only folders that the treeview contains
			// Other folders are those of the imported objects, and they should be ignored
			if (item.Nodes.Count != 0)
			{
				foreach (TreeNode node in item.Nodes)
				{
					ImportItem(node, files, server, ref shiftsNode, ref tillConfigurationNode);
				}
				return;
			}

			try
			{
				string fileIndex = item.Tag as string ?? item.Name;
				// A leaf with no matching entry counts as failed, but its image is left as is and
				// the labels are not refreshed until a later item updates them.
				if (!files.ContainsKey(fileIndex))
				{
					Trace.Log("File {0} cannot be retrieved from the ZIP archive.", fileIndex);
					IncrementCounter(lblFailed);
					return;
				}

				byte[] bytes = files[fileIndex];

				InsertResult result;
				// Entries whose file name starts with "dbtrn", ignoring case, are sent as
				// transactions; the shifts and till configuration files are only recorded;
				// anything else goes to SaveMasterDetail.
				if (Path.GetFileName(fileIndex).ToLower().StartsWith("dbtrn"))
				{
					Trace.Log("Importing transaction {0}.", fileIndex);
					XmlDocument xmlDocument = new XmlDocument();
					string xmlString = System.Text.Encoding.UTF8.GetString(bytes);
					xmlDocument.LoadXml(xmlString);
					XmlNode transactionsNode = xmlDocument.SelectSingleNode("//TRANSACTION/transactions");
					if (transactionsNode != null)
					{
						XmlNode shopIDNode = transactionsNode.SelectSingleNode("shop_id");
						if (shopIDNode != null)
						{
							DbSystemParameters.CountryCodes shopCountry = PricelevelsForm.GetCountryByShopID(SafeConvert.ToInt32(shopIDNode.InnerText));
							// When either the admin system country or the country of the
							// transaction's shop is FR, comment_text is prefixed with "IN ",
							// created if absent; a comment "abc" becomes "IN abc" and the
							// rewritten XML replaces the raw bytes.
							if ((int)Admin.SystemParameters.Country == (int)DbSystemParameters.CountryCodes.FR || (int)shopCountry == (int)DbSystemParameters.CountryCodes.FR)
							{
								string val = "";
								XmlNode commentNode = transactionsNode.SelectSingleNode("comment_text");
								if (commentNode == null)
								{
									commentNode = xmlDocument.CreateElement("comment_text");
									transactionsNode.AppendChild(commentNode);
								}
								else
								{
									val = commentNode.InnerText;
								}
								commentNode.InnerText = string.Format("IN {0}", val);
								bytes = System.Text.Encoding.UTF8.GetBytes(xmlDocument.OuterXml);
							}
						}
					}

					result = server.SaveTransaction(Globals.DbAlias, bytes, true);
				}
				else if (Path.GetFileName(fileIndex).ToLower() == shiftsFile.ToLower())
				{
					shiftsNode = item;
					return;
				}
				else if (Path.GetFileName(fileIndex).ToLower() == tillConfigurationFile.ToLower())
				{
					tillConfigurationNode = item;
					return;
				}
				else
				{
					Trace.Log("Importing master-details {0}.", fileIndex);
					result = server.SaveMasterDetail(Globals.DbAlias, bytes);
				}

				// Duplicated and Failed results are counted apart; any other result counts as
				// success.
				if (result == InsertResult.Duplicated)
				{
					Trace.Log(Trl.T("Duplicated item"));
					SetNodeImage(item, duplicatedImage);
					IncrementCounter(lblDuplicated);
				}
				else if (result == InsertResult.Failed)
				{
					Trace.Log(Trl.T("Import of item failed."));
					SetNodeImage(item, failedImage);
					IncrementCounter(lblFailed);
				}
				else
				{
					Trace.Log(Trl.T("Item successfully imported"));
					SetNodeImage(item, successImage);
					IncrementCounter(lblSuccess);
				}
				item.EnsureVisible();
				UpdateCounters();
			}
			catch (Exception ex)
			{
				Trace.LogException(ex);
				SetNodeImage(item, failedImage);
				IncrementCounter(lblFailed);
			}
		}
			
		/// <summary>
		/// The running count lives in the label's Tag; a null Tag converts to 0 through
		/// SafeConvert, so the first increment gives 1.
		/// </summary>
		private static void IncrementCounter(LabelControl counter)
		{
			if (counter == null)
				return;
			counter.Tag = SafeConvert.ToInt32(counter.Tag)+1;
		}

		private void ResetCounters()
		{
			lblSuccess.Tag = 0;
			lblDuplicated.Tag = 0;
			lblFailed.Tag = 0;
			UpdateCounters();
		}

		private void UpdateCounters()
		{
			// Refresh repaints the form at once, so the counts and node images change while the
			// import loop still runs on the UI thread.
			lblSuccess.Text = Trl.T("Success: {0}", lblSuccess.Tag ?? "");
			lblDuplicated.Text = Trl.T("Duplicated: {0}", lblDuplicated.Tag ?? "");
			lblFailed.Text = Trl.T("Failed: {0}", lblFailed.Tag ?? "");
			Refresh();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportTransactionsForm));
			this.btnImportAll = new DevExpress.XtraEditors.SimpleButton();
			this.tvFilesStatus = new System.Windows.Forms.TreeView();
			this.imlImages = new System.Windows.Forms.ImageList(this.components);
			this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
			this.gbImportFile = new DevExpress.XtraEditors.GroupControl();
			this.edImportFiles = new DevExpress.XtraEditors.TextEdit();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.btnImportSelected = new DevExpress.XtraEditors.SimpleButton();
			this.gbResults = new DevExpress.XtraEditors.GroupControl();
			this.lblFailed = new DevExpress.XtraEditors.LabelControl();
			this.lblSuccess = new DevExpress.XtraEditors.LabelControl();
			this.lblDuplicated = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.gbImportFile)).BeginInit();
			this.gbImportFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edImportFiles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbResults)).BeginInit();
			this.gbResults.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnImportAll
			// 
			this.btnImportAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnImportAll.Location = new System.Drawing.Point(7, 378);
			this.btnImportAll.Name = "btnImportAll";
			this.btnImportAll.Size = new System.Drawing.Size(128, 43);
			this.btnImportAll.TabIndex = 3;
			this.btnImportAll.Text = "Import all";
			this.btnImportAll.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// tvFilesStatus
			// 
			this.tvFilesStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tvFilesStatus.ImageIndex = 0;
			this.tvFilesStatus.ImageList = this.imlImages;
			this.tvFilesStatus.Location = new System.Drawing.Point(7, 68);
			this.tvFilesStatus.Name = "tvFilesStatus";
			this.tvFilesStatus.PathSeparator = "/";
			this.tvFilesStatus.SelectedImageIndex = 0;
			this.tvFilesStatus.Size = new System.Drawing.Size(422, 193);
			this.tvFilesStatus.TabIndex = 1;
			// 
			// imlImages
			// 
			this.imlImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlImages.ImageStream")));
			Properties.Resources.FillBlankImages(this.imlImages, 7);
			this.imlImages.TransparentColor = System.Drawing.Color.Transparent;
			this.imlImages.Images.SetKeyName(0, "EmptyImage");
			this.imlImages.Images.SetKeyName(1, "Success");
			this.imlImages.Images.SetKeyName(2, "Failed");
			this.imlImages.Images.SetKeyName(3, "Duplicate");
			this.imlImages.Images.SetKeyName(4, "Folder");
			this.imlImages.Images.SetKeyName(5, "Warning");
			this.imlImages.Images.SetKeyName(6, "ZIPFolder");
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(344, 27);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 24);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// gbImportFile
			// 
			this.gbImportFile.Controls.Add(this.edImportFiles);
			this.gbImportFile.Controls.Add(this.btnBrowse);
			this.gbImportFile.Location = new System.Drawing.Point(7, 3);
			this.gbImportFile.Name = "gbImportFile";
			this.gbImportFile.Size = new System.Drawing.Size(422, 60);
			this.gbImportFile.TabIndex = 0;
			this.gbImportFile.Text = "Files to import";
			// 
			// edImportFiles
			// 
			this.edImportFiles.EditValue = "";
			this.edImportFiles.Location = new System.Drawing.Point(6, 29);
			this.edImportFiles.Name = "edImportFiles";
			this.edImportFiles.Size = new System.Drawing.Size(335, 20);
			this.edImportFiles.TabIndex = 0;
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "*.zip";
			this.openFileDialog.Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*";
			this.openFileDialog.Multiselect = true;
			this.openFileDialog.RestoreDirectory = true;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(301, 378);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(128, 43);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Cancel";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnImportSelected
			// 
			this.btnImportSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnImportSelected.Location = new System.Drawing.Point(154, 378);
			this.btnImportSelected.Name = "btnImportSelected";
			this.btnImportSelected.Size = new System.Drawing.Size(128, 43);
			this.btnImportSelected.TabIndex = 4;
			this.btnImportSelected.Text = "Import selected";
			this.btnImportSelected.Click += new System.EventHandler(this.btnImportSelected_Click);
			// 
			// gbResults
			// 
			this.gbResults.Controls.Add(this.lblFailed);
			this.gbResults.Controls.Add(this.lblSuccess);
			this.gbResults.Controls.Add(this.lblDuplicated);
			this.gbResults.Location = new System.Drawing.Point(7, 267);
			this.gbResults.Name = "gbResults";
			this.gbResults.Size = new System.Drawing.Size(422, 103);
			this.gbResults.TabIndex = 2;
			this.gbResults.Text = "Results";
			// 
			// lblFailed
			// 
			this.lblFailed.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblFailed.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblFailed.Location = new System.Drawing.Point(8, 80);
			this.lblFailed.Name = "lblFailed";
			this.lblFailed.Size = new System.Drawing.Size(32, 13);
			this.lblFailed.TabIndex = 2;
			this.lblFailed.Text = "Failed:";
			// 
			// lblSuccess
			// 
			this.lblSuccess.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblSuccess.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblSuccess.Location = new System.Drawing.Point(8, 28);
			this.lblSuccess.Name = "lblSuccess";
			this.lblSuccess.Size = new System.Drawing.Size(42, 13);
			this.lblSuccess.TabIndex = 0;
			this.lblSuccess.Text = "Success:";
			// 
			// lblDuplicated
			// 
			this.lblDuplicated.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblDuplicated.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDuplicated.Location = new System.Drawing.Point(8, 54);
			this.lblDuplicated.Name = "lblDuplicated";
			this.lblDuplicated.Size = new System.Drawing.Size(54, 13);
			this.lblDuplicated.TabIndex = 1;
			this.lblDuplicated.Text = "Duplicated:";
			// 
			// ImportTransactionsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(435, 433);
			this.Controls.Add(this.gbResults);
			this.Controls.Add(this.btnImportSelected);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.gbImportFile);
			this.Controls.Add(this.tvFilesStatus);
			this.Controls.Add(this.btnImportAll);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MenuText = "Import transactions";
			this.MinimizeBox = false;
			this.Name = "ImportTransactionsForm";
			this.RelativeItemTypeName = "";
			this.RibbonPageGroupName = "Sales";
			this.RibbonPageName = "Bookkeeping";
			this.ShowInTaskbar = false;
			this.Text = "Import Transactions";
			this.Load += new System.EventHandler(this.ImportTransactionsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.gbImportFile)).EndInit();
			this.gbImportFile.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edImportFiles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbResults)).EndInit();
			this.gbResults.ResumeLayout(false);
			this.gbResults.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
