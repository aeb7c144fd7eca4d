/*
 * Edits file distribution sets. Each set is a master record (code, description, fade flag and a
 * server-assigned subdirectory) bound through dbController, and owns an ordered list of
 * distribution_items rows. Those rows are shown as generated group panels in a scrollable
 * container. Adding a file uploads it to the front-end server first and only then inserts its row.
 * Open, move and delete act on the server and database directly, then rebuild the panels through
 * dbController_LoadExtraRecordData. The shared field newOrderNum is reset by ClearDetails, set to
 * one past the highest loaded order_num by PrepareDetails, and advanced on each add.
 */
#region

using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using DistributionClient = QUAVORIX.FrontEnd.Server.FileDistributionManager.DistributionClient;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

#endregion

namespace QUAVORIX.Admin
{
	#region DistributionSetsForm : Admin.Components.FormBase
	public class DistributionSetsForm : FormBase
	{
		#region properties
		/// <summary>
		/// Fixed height of every detail panel. It is also the vertical step used to stack panels in
		/// AddDetailControls, and the height the resize handler keeps.
		/// </summary>
		private const int groupHeight = 150;
		/// <summary>
		/// Width of the Up/Down buttons and the interval editor. It is also subtracted from the
		/// label width so labels do not run under the buttons.
		/// </summary>
		private const int rightButtonsWidth = 60;
		/// <summary>
		/// Width of the Open file and Delete detail buttons, which form a column to the left of
		/// Up/Down.
		/// </summary>
		private const int leftButtonsWidth = 100;
		private System.ComponentModel.IContainer components;
		private QUAVORIXLabelControl lblSubdirectory;
		private DbTextEdit edSubdirectory;
		private QUAVORIXLabelControl lblDescription;
		private QUAVORIXLabelControl lblCode;
		private DbTextEdit edDescription;
		private DbTextEdit edCode;
		private PanelControl pnlDetailsContainer;
		private SimpleButton btnAddDetail;
		private OpenFileDialog ofdGetFile;
		/// <summary>
		/// order_num to give the next added item. It starts at 1, which is correct for a set with
		/// no items.
		/// </summary>
		private int newOrderNum = 1;
    private DbCheckEdit chkDisableFade;
    private XtraScrollableControl scDetailsContainer;
    #endregion

    #region constructor
    public DistributionSetsForm()
		{
			InitializeComponent();
		}
		#endregion

		#region DistributionSetsForm_Load
		private void DistributionSetsForm_Load(object sender, EventArgs e)
		{
			// The subdirectory comes from the server in dbController_BeforeInsert, so the user
			// cannot type it.
			edSubdirectory.ReadOnly = true;
			// The dialog first opens in the executable's folder; each successful pick in
			// btnAddDetail_Click moves it to the chosen file's folder.
			ofdGetFile.InitialDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
		}
		#endregion
    
    #region dbController_BeforeInsert
    private bool dbController_BeforeInsert()
    {
      // Before a new set is inserted, the server supplies a fresh directory, which is written into
      // the bound editor so it is stored with the record. This handler always returns true, so it
      // never refuses an insert.
      edSubdirectory.DbValue = Admin.FrontEndServer.GetNewDistributionDirectory();
      return true;
    }
    #endregion

    #region btnAddDetail_Click
    private void btnAddDetail_Click(object sender, EventArgs e)
		{
			// A new item needs exactly one parent set; with zero or several selected there is
			// nothing to attach it to.
			if (dbController.SelectedRecords.RecordCount != 1)
			{
				QUAVORIXMessageBox.Show(Trl.T("Please select one record"), Trl.T("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
      DbDataRecord rsDet = dbController.SelectedRecords.GetRecord(0);
      // The item table is attached to the set by dbController_LoadExtraRecordData; null means it
      // was never loaded.
      DbDataTable rt = rsDet.GetTable("distribution_items");
			if (rt == null)
			{
				QUAVORIXMessageBox.Show(Trl.T("Cannot get details table"), Trl.T("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
			}
			if (ofdGetFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Remember the folder so the next pick starts where this one ended.
				ofdGetFile.InitialDirectory = Path.GetDirectoryName(ofdGetFile.FileName);

        // The record is only built here; it reaches the database after the upload below succeeds.
        DbDataRecord r = new DbDataRecord("distribution_items");
        // Normal PK with sequence
        r["ID"] = Globals.Server.SelectNextval(Globals.DbAlias, "distribution_items");
        // Destination subdirectory
        string destSubdirectory = edSubdirectory.Text;
        // Assigned filename: 000000001$$<original filename> - Note the $$ - very important!
        string assignedFilename = $"{r.ID:000000000}$${Path.GetFileName(ofdGetFile.FileName)}";
        // The size is stored with the item and later passed to GetFile together with the CRC.
        FileInfo fInfo = new FileInfo(ofdGetFile.FileName);
        long fileSize = fInfo.Length;
        Compression.Checksums.Crc32 crcGen = new Compression.Checksums.Crc32();
        crcGen.Update(ofdGetFile.FileName);

        r["distribution_set_id"] = rsDet.ID;
        // Takes the current counter, then advances it. Example: after loading items 1..3,
        // newOrderNum is 4, so this item gets 4 and the next add gets 5.
        r["order_num"] = newOrderNum++;
        r["original_filename"] = Path.GetFileName(ofdGetFile.FileName);
        r["assigned_filename"] = assignedFilename;
        r["show_interval"] = 30; // Default value - can be overridden by user
        // Stored as text; btnShowFile_Click reads it back with SafeConvert.ToInt64.
        r["file_size"] = fileSize.ToString();
        // The modulo keeps the value at most 999999998, which fits the Int32 that
        // btnShowFile_Click reads back with SafeConvert.ToInt32.
        r["file_crc"] = crcGen.Value % 999999999L;
        // The upload happens before any database write; Neg_None is the only result treated as
        // success.
        DistributionClient.SendFileResults retval = DistributionClient.SendFile(Admin.FrontEndServer, ofdGetFile.FileName, destSubdirectory, assignedFilename);
        if (retval == DistributionClient.SendFileResults.Neg_None)
        {
          // On success, the row is inserted, added to the in-memory table so btnDown_Click counts
          // it, and given a panel, in that order.
          Globals.InsertRecord(ref r, false);
          rt.AddRecord(r);
          AddDetailControls(r);
        }
        else
        {
          string details = "";
          // Any result not listed here leaves details empty, so the message shows only its first
          // line.
          switch(retval)
          {
            case DistributionClient.SendFileResults.Neg_LocalFileNonExistent:
              details = Trl.T("Local file does not exist");
              break;
            case DistributionClient.SendFileResults.Neg_LocalFileUnreadable:
              details = Trl.T("Unable to read from local file");
              break;
            case DistributionClient.SendFileResults.Neg_InternalTransmissionFailed:
            case DistributionClient.SendFileResults.Neg_ClientAlreadyConnected:
            case DistributionClient.SendFileResults.Neg_WrongClientId:
              // Use result code
              details = Trl.T("Internal transmission error ({0})", retval.ToString());
              break;
          }
          QUAVORIXMessageBox.Show(Trl.T("Unable to send file to distribution server:\n{0}", details), Trl.T("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }
			}
		}
    #endregion

    #region dbController_LoadExtraRecordData/SaveExtraRecordData
    private void dbController_LoadExtraRecordData(DbDataRecord record)
    {
      // Replaces any previous item table with the set's rows ordered by order_num, then rebuilds
      // the panels. Up, Down and Delete call this to refresh after changing rows by SQL.
      record.AddOrReplaceTable(Globals.SelectTable($"SELECT * FROM distribution_items WHERE distribution_set_id={record.ID} ORDER BY order_num"));

      PrepareDetails(record);
    }
    private void dbController_SaveExtraRecordData(DbDataRecord record)
    {
      // Only show intervals are copied back, into the records held in each panel's Tag, which are
      // the same objects as in the item table. Panels without an edInterval editor (non-image
      // files) leave their stored interval unchanged.
      foreach (Control ctrl in scDetailsContainer.Controls)
      {
        if (ctrl is GroupControl)
        {
          GroupControl gc = ctrl as GroupControl;
          DbDataRecord det = gc.Tag as DbDataRecord;
          Control ctrlIntervalEdit = GetControlByName(gc, "edInterval");
          if (ctrlIntervalEdit is DbTextEdit)
          {
            det["show_interval"] = SafeConvert.ToInt32(ctrlIntervalEdit.Text);
          }
        }
      }
    }
    #endregion
    
    #region dbController_ClearExtraControls
    private void dbController_ClearExtraControls()
    {
      ClearDetails();
    }
    #endregion

    #region ClearDetails
    private void ClearDetails()
    {
      // Removes index 0 until the collection is empty, because removing inside a foreach would
      // change the collection being enumerated. Disposing each panel also disposes its child
      // controls.
      while (scDetailsContainer.Controls.Count > 0)
      {
        Control c = scDetailsContainer.Controls[0];
        scDetailsContainer.Controls.Remove(c);
        c.Dispose();
      }
      // Reset so the next load or add starts numbering at 1.
      newOrderNum = 1;
    }
    #endregion
    
    #region PrepareDetails
    private void PrepareDetails(DbDataRecord record)
    {
      ClearDetails();

      DbDataTable t = record.GetTable("distribution_items");
      if (t == null || t.RecordCount == 0)
      {
        return;
      }
      foreach (DbDataRecord det in t)
      {
        AddDetailControls(det);
        int orderNum = SafeConvert.ToInt32(det["order_num"]);
        // Tracks the highest order_num, which is then incremented below. Example: rows 1, 2 and 5
        // give 5, so newOrderNum becomes 6.
        if (newOrderNum < orderNum)
          newOrderNum = orderNum;
      }
      if (t.RecordCount > 0)
        newOrderNum++;
    }
    #endregion
    
    #region GetControlByName
    /// <summary>
    /// Case-insensitive match on direct children only; returns null when nothing matches.
    /// SaveExtraRecordData uses it to find a panel's interval editor.
    /// </summary>
    private Control GetControlByName(Control parent, string controlName)
    {
      foreach (Control c in parent.Controls)
      {
        if (c.Name.ToUpper() == controlName.ToUpper())
        {
          return c;
        }
      }
      return null;
    }
    #endregion
    
    #region AddDetailControls
    private void AddDetailControls(DbDataRecord det)
    {
      // Stacks the new panel below the lowest existing top. With no panels, bottom stays 0 and the
      // panel goes at y 5. With panels at 5 and 160, it goes at 160 + 150 + 5 = 315.
      int bottom = 0;
      foreach (Control ctrl in scDetailsContainer.Controls)
      {
        bottom = Math.Max(bottom, ctrl.Location.Y);
      }
      if (bottom != 0)
      {
        bottom += groupHeight;
      }
      bottom += 5;

      GroupControl gc = new GroupControl();
      gc.Parent = scDetailsContainer;
      gc.Location = new System.Drawing.Point(10, bottom);
      // Leaves a 30-pixel margin on the right; scDetailsContainer_Resize reapplies the same
      // formula.
      gc.Size = new System.Drawing.Size(scDetailsContainer.Width - 30, groupHeight);
      gc.Name = "grpDetail_" + det.ID.ToString();
      gc.Text = Trl.T("Detail for file ") + det["original_filename"]?.ToString();
      // The Tag links the panel back to its item record; the button handlers and
      // SaveExtraRecordData read it from here.
      gc.Tag = det;
      
      QUAVORIXLabelControl lblOrigFilename = new QUAVORIXLabelControl();
      lblOrigFilename.Text = Trl.T("Original filename: {0}", det["original_filename"]);
      lblOrigFilename.Location = new System.Drawing.Point(2, 25);
      // Narrows the label by both button columns plus spacing so the text stays left of the
      // buttons.
      lblOrigFilename.Size = new System.Drawing.Size(gc.Width - rightButtonsWidth - leftButtonsWidth - 15, 45);
      lblOrigFilename.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
      lblOrigFilename.Parent = gc;
      lblOrigFilename.BackColor = System.Drawing.Color.LightYellow;
      gc.Controls.Add(lblOrigFilename);
      
      QUAVORIXLabelControl lblAssignedFilename = new QUAVORIXLabelControl();
      lblAssignedFilename.Text = Trl.T("Internal filename: {0}", det["assigned_filename"]);
      lblAssignedFilename.Location = new System.Drawing.Point(lblOrigFilename.Left, lblOrigFilename.Bottom + 5);
      lblAssignedFilename.Size = lblOrigFilename.Size;
      lblAssignedFilename.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
      lblAssignedFilename.Parent = gc;
      lblAssignedFilename.BackColor = System.Drawing.Color.LightYellow;
      gc.Controls.Add(lblAssignedFilename);

      // Only still-image extensions get an interval editor. Other file types show none, so their
      // show_interval keeps its stored value.
      string origFileName = det["original_filename"].ToString().ToLower();
      if (origFileName.EndsWith(".bmp")
        || origFileName.EndsWith(".jpg")
        || origFileName.EndsWith(".png")
        || origFileName.EndsWith(".gif"))
      {
        QUAVORIXLabelControl lblInterval = new QUAVORIXLabelControl();
        lblInterval.Text = Trl.T("Show interval");
        lblInterval.Location = new System.Drawing.Point(lblAssignedFilename.Left, lblAssignedFilename.Bottom + 5);
        lblInterval.Size = new System.Drawing.Size(160, 20);
        lblInterval.Parent = gc;
        gc.Controls.Add(lblInterval);

        DbTextEdit edInterval = new DbTextEdit();
        // This name must match the one SaveExtraRecordData looks up with GetControlByName.
        edInterval.Name = "edInterval";
        edInterval.DbValue = det["show_interval"];
        edInterval.EditType = TextEditEditTypes.Float;
        edInterval.Location = new System.Drawing.Point(lblInterval.Right + 5, lblInterval.Top);
        edInterval.Size = new System.Drawing.Size(rightButtonsWidth, 20);
        edInterval.Properties.Buttons.Clear();
        edInterval.Parent = gc;
        gc.Controls.Add(edInterval);
      }

      // Add buttons on the right
      SimpleButton btnUp = new SimpleButton();
      btnUp.Text = Trl.T("Up");
      btnUp.Size = new System.Drawing.Size(rightButtonsWidth, 40);
      // Placed at the panel's right edge and anchored right, so the button follows the panel when
      // resizing changes its width.
      btnUp.Location = new System.Drawing.Point(gc.Width - btnUp.Width - 5, 25);
      btnUp.Click += btnUp_Click;
      btnUp.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      btnUp.Parent = gc;
      gc.Controls.Add(btnUp);

      SimpleButton btnDown = new SimpleButton();
      btnDown.Text = Trl.T("Down");
      btnDown.Size = btnUp.Size;
      btnDown.Location = new System.Drawing.Point(gc.Width - btnDown.Width - 5, btnUp.Bottom);
      btnDown.Click += btnDown_Click;
      btnDown.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      btnDown.Parent = gc;
      gc.Controls.Add(btnDown);

      SimpleButton btnShowFile = new SimpleButton();
      btnShowFile.Text = Trl.T("Open file");
      btnShowFile.Size = new System.Drawing.Size(leftButtonsWidth, 40);
      btnShowFile.Location = new System.Drawing.Point(btnUp.Left - btnShowFile.Width - 5, 25);
      btnShowFile.Click += btnShowFile_Click;
      btnShowFile.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      btnShowFile.Parent = gc;
      gc.Controls.Add(btnShowFile);

      SimpleButton btnDeleteDetail = new SimpleButton();
      btnDeleteDetail.Text = Trl.T("Delete detail");
      btnDeleteDetail.Size = btnShowFile.Size;
      btnDeleteDetail.Location = new System.Drawing.Point(btnShowFile.Left, btnDown.Top);
      btnDeleteDetail.Click += btnDeleteDetail_Click;
      btnDeleteDetail.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      btnDeleteDetail.Parent = gc;
      gc.Controls.Add(btnDeleteDetail);

      // The panel is added to the container after all its child controls are built.
      scDetailsContainer.Controls.Add(gc);
    }
    #endregion

    #region ScrollContent_Resize
    private void scDetailsContainer_Resize(object sender, EventArgs e)
    {
      // Layout is suspended while every panel is resized, so the container lays out once at the
      // end rather than per panel.
      scDetailsContainer.SuspendLayout();
      foreach (Control ctrl in scDetailsContainer.Controls)
      {
        GroupControl gc = ctrl as GroupControl;
        if (gc != null)
        {
          gc.Size = new System.Drawing.Size(scDetailsContainer.Width - 30, groupHeight);
        }
      }
      scDetailsContainer.ResumeLayout();
    }
    #endregion
    
    #region btnShowFile_Click
    private void btnShowFile_Click(object sender, EventArgs e)
    {
      // Walks from the clicked button to its parent panel's Tag to get the item record.
      DbDataRecord det = ((sender as SimpleButton).Parent as GroupControl).Tag as DbDataRecord;
      string destSubdirectory = edSubdirectory.Text;
      string assignedFilename = det["assigned_filename"].ToString();
      // The file is downloaded into the temp folder under its original name, so it keeps its
      // extension when opened.
      string tempPath = Path.Combine(Path.GetTempPath(), det["original_filename"].ToString());
      int fileCrc = SafeConvert.ToInt32(det["file_crc"]);
      long fileSize = SafeConvert.ToInt64(det["file_size"]);
      // The stored CRC and size from the item record are passed along with the remote location.
      DistributionClient.GetFileResults retval = DistributionClient.GetFile(Admin.FrontEndServer, tempPath, destSubdirectory, assignedFilename, fileCrc, fileSize);
      if (retval != DistributionClient.GetFileResults.Neg_None)
      {
        QUAVORIXMessageBox.Show(Trl.T("Unable to retrieve remote file"), Trl.T("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        return;
      }

      try
      {
        // If the file cannot be started, the exception is shown in a message instead of
        // propagating.
        Process.Start(new ProcessStartInfo(tempPath, "") { WorkingDirectory = Path.GetDirectoryName(tempPath) });
      }
      catch (Exception ex)
      {
        QUAVORIXMessageBox.Show(Trl.T("Error while trying to open file\n{0}:\n{1}", Path.GetFileName(tempPath), ex.Message), Trl.T("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
      }
    }
    #endregion

    #region btnUp_Click
    private void btnUp_Click(object sender, EventArgs e)
    {
      // The parent set is taken from the single selected record.
      DbDataRecord det = ((sender as SimpleButton).Parent as GroupControl).Tag as DbDataRecord;
      DbDataRecord rsDet = dbController.SelectedRecords.GetRecord(0);
      int ord = SafeConvert.ToInt32(det["order_num"]);
      // Order numbers start at 1, so item 1 cannot move up.
      if (ord == 1)
      {
        QUAVORIXMessageBox.Show(Trl.T("The item is already the first element"), Trl.T("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        return;
      }
      // Swaps through a temporary -1 so the two rows never share a number, and the last statement
      // can find the moved row. Example with ord 3: row 3 becomes -1, row 2 becomes 3, then -1
      // becomes 2.
      string sql = string.Format("UPDATE distribution_items SET order_num = {0} WHERE distribution_set_id = {1} AND order_num = {2}", -1, rsDet.ID, ord);
      Globals.Server.ExecuteSql(Globals.DbAlias, sql);
      sql = string.Format("UPDATE distribution_items SET order_num = {0} WHERE distribution_set_id = {1} AND order_num = {2}", ord, rsDet.ID, ord - 1);
      Globals.Server.ExecuteSql(Globals.DbAlias, sql);
      sql = string.Format("UPDATE distribution_items SET order_num = {0} WHERE distribution_set_id = {1} AND order_num = {2}", ord - 1, rsDet.ID, -1);
      Globals.Server.ExecuteSql(Globals.DbAlias, sql);

      // Rebuilds from the database because the panels' records still hold the old order numbers.
      dbController_LoadExtraRecordData(rsDet);
    }
    #endregion

    #region btnDown_Click
    private void btnDown_Click(object sender, EventArgs e)
    {
      DbDataRecord det = ((sender as SimpleButton).Parent as GroupControl).Tag as DbDataRecord;
      DbDataRecord rsDet = dbController.SelectedRecords.GetRecord(0);
      DbDataTable rt = rsDet.GetTable("distribution_items");
      int ord = SafeConvert.ToInt32(det["order_num"]);
      // Relies on numbers running 1..n, which the delete handler keeps by renumbering. With 4
      // items, item 4 cannot move down.
      if (ord >= rt.RecordCount)
      {
        QUAVORIXMessageBox.Show(Trl.T("The item is already the last element"), Trl.T("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        return;
      }
      // Mirror of the Up swap. Example with ord 2: row 2 becomes -1, row 3 becomes 2, then -1
      // becomes 3.
      string sql = string.Format("UPDATE distribution_items SET order_num = {0} WHERE distribution_set_id = {1} AND order_num = {2}", -1, rsDet.ID, ord);
      Globals.Server.ExecuteSql(Globals.DbAlias, sql);
      sql = string.Format("UPDATE distribution_items SET order_num = {0} WHERE distribution_set_id = {1} AND order_num = {2}", ord, rsDet.ID, ord + 1);
      Globals.Server.ExecuteSql(Globals.DbAlias, sql);
      sql = string.Format("UPDATE distribution_items SET order_num = {0} WHERE distribution_set_id = {1} AND order_num = {2}", ord + 1, rsDet.ID, -1);
      Globals.Server.ExecuteSql(Globals.DbAlias, sql);

      dbController_LoadExtraRecordData(rsDet);
    }
    #endregion

    #region btnDeleteDetail_Click
		private void btnDeleteDetail_Click(object sender, EventArgs e)
		{
			// Any answer other than Yes returns before anything changes.
			if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to delete the selected item?"), Trl.T("Confirm"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) return;

			DbDataRecord det = ((sender as SimpleButton).Parent as GroupControl).Tag as DbDataRecord;
			DbDataRecord rsDet = dbController.SelectedRecords.GetRecord(0);
			int ord = SafeConvert.ToInt32(det["order_num"]);
			// The row is found by set and order_num, not by ID.
			string sql = string.Format("DELETE FROM distribution_items WHERE distribution_set_id = {0} AND order_num = {1}", rsDet.ID, ord);
			Globals.Server.ExecuteSql(Globals.DbAlias, sql);
			// Closes the gap so numbering stays 1..n. Deleting item 2 of 4 turns items 3 and 4
			// into 2 and 3.
			sql = string.Format("UPDATE distribution_items SET order_num = order_num - 1 WHERE distribution_set_id = {0} AND order_num > {1}", rsDet.ID, ord);
			Globals.Server.ExecuteSql(Globals.DbAlias, sql);

      string destSubdirectory = edSubdirectory.Text;
      string assignedFilename = det["assigned_filename"].ToString();
      // The remote file is deleted after the database rows. A failure is only reported; the
      // database change stays.
      if (!DistributionClient.DeleteFile(Admin.FrontEndServer, destSubdirectory, assignedFilename))
      {
        QUAVORIXMessageBox.Show(Trl.T("Unable to delete remote file"), Trl.T("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
      }

			// Rebuilds the panels and recomputes newOrderNum from the remaining rows.
			dbController_LoadExtraRecordData(rsDet);
    }
    #endregion

    #region Dispose
    protected override void Dispose(bool disposing)
    {
      // Disposes the component container only on an explicit Dispose call, not during
      // finalization.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

        #region Component Designer generated code

        /// <summary> 
        ///  Required method for Designer support - do not modify 
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistributionSetsForm));
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSubdirectory = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSubdirectory = new QUAVORIX.Admin.Components.DbTextEdit();
            this.pnlDetailsContainer = new DevExpress.XtraEditors.PanelControl();
            this.scDetailsContainer = new DevExpress.XtraEditors.XtraScrollableControl();
            this.btnAddDetail = new DevExpress.XtraEditors.SimpleButton();
            this.ofdGetFile = new System.Windows.Forms.OpenFileDialog();
            this.chkDisableFade = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSubdirectory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDetailsContainer)).BeginInit();
            this.pnlDetailsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisableFade.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.chkDisableFade);
            this.pnlControls.Controls.Add(this.btnAddDetail);
            this.pnlControls.Controls.Add(this.pnlDetailsContainer);
            this.pnlControls.Controls.Add(this.lblSubdirectory);
            this.pnlControls.Controls.Add(this.edSubdirectory);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Size = new System.Drawing.Size(687, 562);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "DISTRIBUTION_SETS";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description ",
        "FROM distribution_sets ",
        "ORDER BY code"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(18, 84);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(107, 26);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(18, 41);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(107, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(131, 87);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(256, 20);
            this.edDescription.TabIndex = 4;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(131, 44);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.None;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblSubdirectory
            // 
            this.lblSubdirectory.Appearance.Options.UseTextOptions = true;
            this.lblSubdirectory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSubdirectory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSubdirectory.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSubdirectory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSubdirectory.Location = new System.Drawing.Point(18, 117);
            this.lblSubdirectory.Name = "lblSubdirectory";
            this.lblSubdirectory.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSubdirectory.Size = new System.Drawing.Size(369, 26);
            this.lblSubdirectory.TabIndex = 5;
            this.lblSubdirectory.Text = "Subdirectory (automatically assigned)";
            this.lblSubdirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSubdirectory
            // 
            this.edSubdirectory.DbController = this.dbController;
            this.edSubdirectory.DbFieldName = "SUBDIRECTORY";
            this.edSubdirectory.LabelControl = this.lblSubdirectory;
            this.edSubdirectory.Location = new System.Drawing.Point(21, 145);
            this.edSubdirectory.Name = "edSubdirectory";
            this.edSubdirectory.Size = new System.Drawing.Size(366, 20);
            this.edSubdirectory.TabIndex = 6;
            // 
            // pnlDetailsContainer
            // 
            this.pnlDetailsContainer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.pnlDetailsContainer.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlDetailsContainer.Appearance.Options.UseBackColor = true;
            this.pnlDetailsContainer.Controls.Add(this.scDetailsContainer);
            this.pnlDetailsContainer.Location = new System.Drawing.Point(21, 179);
            this.pnlDetailsContainer.Name = "pnlDetailsContainer";
            this.pnlDetailsContainer.Size = new System.Drawing.Size(654, 321);
            this.pnlDetailsContainer.TabIndex = 14;
            // 
            // scDetailsContainer
            // 
            this.scDetailsContainer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.scDetailsContainer.Location = new System.Drawing.Point(0, 0);
            this.scDetailsContainer.Name = "scDetailsContainer";
            this.scDetailsContainer.Size = new System.Drawing.Size(654, 321);
            this.scDetailsContainer.TabIndex = 0;
            this.scDetailsContainer.Resize += new System.EventHandler(this.scDetailsContainer_Resize);
            // 
            // btnAddDetail
            // 
            this.btnAddDetail.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnAddDetail.Location = new System.Drawing.Point(571, 506);
            this.btnAddDetail.Name = "btnAddDetail";
            this.btnAddDetail.Size = new System.Drawing.Size(104, 44);
            this.btnAddDetail.TabIndex = 7;
            this.btnAddDetail.Text = "Add detail";
            this.btnAddDetail.Click += new System.EventHandler(this.btnAddDetail_Click);
            // 
            // ofdGetFile
            // 
            this.ofdGetFile.DefaultExt = "*.jpg";
            this.ofdGetFile.Filter = "image files (*.jpg;*.bmp;*.gif;*.png)|*.jpg;*.bmp;*.gif;*.png|video files (*.avi;*" +
    ".wmv)|*.avi;*.wmv|All files (*.*)|*.*";
            this.ofdGetFile.Title = "Select the file to be added to distribution set";
            // 
            // chkDisableFade
            // 
            this.chkDisableFade.DbController = this.dbController;
            this.chkDisableFade.DbFieldName = "DISABLE_FADE";
            this.chkDisableFade.Location = new System.Drawing.Point(285, 45);
            this.chkDisableFade.Name = "chkDisableFade";
            this.chkDisableFade.Properties.Caption = "Fading disabled";
            this.chkDisableFade.Size = new System.Drawing.Size(295, 19);
            this.chkDisableFade.TabIndex = 2;
            // 
            // DistributionSetsForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "File distribution sets";
            this.MinimumSize = new System.Drawing.Size(899, 598);
            this.Name = "DistributionSetsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Distribution media";
            this.RibbonPageName = "System";
            this.Text = "File distribution sets definition";
            this.Load += new System.EventHandler(this.DistributionSetsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSubdirectory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDetailsContainer)).EndInit();
            this.pnlDetailsContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDisableFade.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
  }
  #endregion
}
