/*
 * Edits a hall's web order colour and lock settings. A check box and four numeric fields bind to
 * columns by field name through the controller, while six colour editors are loaded and saved by
 * hand. After construction, InitForm must be called with the host halls form; it hands the host's
 * controller to the bound editors and subscribes three handlers. AssignUnboundedControls decodes
 * packed RGB integers from the first record into the editors and into six _read fields,
 * ClearExtraControls resets both, and SaveExtraRecordData writes back only colours that differ
 * from the _read fields.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;

namespace Plugin.WebOrderAndDelivery.Admin
{
    public class InjectionHallsForm : FormBase
    {
        #region Constants
        /// <summary>
        /// Each default serves twice: as the starting value of the matching _read fields and as the
        /// value ClearExtraControls puts back into the editors.
        /// </summary>
        private static readonly Color _defaultPrepStatusColor = Color.FromArgb(255, 246, 0);
        private static readonly Color _defaulLockBlockColor = Color.FromArgb(255, 0, 0);
        private static readonly Color _defaultLockColor = Color.FromArgb(255, 153, 153);
        #endregion

        #region Controls
        /// <summary>
        /// The six ColorEdit editors have no DbFieldName, so the controller never fills or saves
        /// them itself; only the three handlers below move their values to and from the record.
        /// </summary>
        protected DevExpress.XtraEditors.GroupControl gbZensaroColors;
        private System.ComponentModel.IContainer components;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepStatusBorderTableColor;
        protected DevExpress.XtraEditors.ColorEdit ceBorderPrepStatusTableColor;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepStatusFillTableColor;
        protected DevExpress.XtraEditors.ColorEdit cePrepStatusFillTableColor;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage pgZensaroHalls;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTransparencyTable;
        private QUAVORIX.Admin.Components.DbTextEdit edPrepStatusTransparencyTable;
        private DevExpress.XtraEditors.GroupControl gbZensaroToBePrepared;
        private QUAVORIX.Admin.Components.DbCheckEdit ckZensaroShowPrepStatus;
        private DevExpress.XtraEditors.GroupControl gbZensaroLockedTable;
        protected DevExpress.XtraEditors.GroupControl groupControl2;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTrasparencyLockedTableUnlock;
        private QUAVORIX.Admin.Components.DbTextEdit edTrasparencyLockedTableUnlock;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFillLockedTableUnlock;
        protected DevExpress.XtraEditors.ColorEdit ceFillLockedTableUnlock;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBorderLockedTableUnlock;
        protected DevExpress.XtraEditors.ColorEdit ceBorderLockedTableUnlock;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMaxLockTimeTable;
        /// <summary>
        /// Bound to WND_BLCK_LCKTIME; the label gives the unit as seconds, and like the three
        /// transparency fields it has the default "130".
        /// </summary>
        private QUAVORIX.Admin.Components.DbTextEdit edMaxLockTimeTable;
        protected DevExpress.XtraEditors.GroupControl gcLockedTableNotUnlock;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTrasparencyLockedTableNotUnlock;
        private QUAVORIX.Admin.Components.DbTextEdit edTrasparencyLockedTableNotUnlock;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFillLockedTableNotUnlock;
        protected DevExpress.XtraEditors.ColorEdit ceFillLockedTableNotUnlock;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBorderLockedTableNotUnlock;
        protected DevExpress.XtraEditors.ColorEdit ceBorderLockedTableNotUnlock;
        #endregion

        public InjectionHallsForm()
        {
            // Builds the controls only; nothing loads or saves until InitForm attaches the host's
            // controller.
            InitializeComponent();
        }

        #region Init and event handler
        /// <summary>
        /// These six fields hold the colour last loaded into each editor and are the baseline for
        /// change detection on save. LockBlock pairs with the NotUnlock editors (WND_LCKNT columns)
        /// and Lock with the Unlock editors (WND_LCK columns).
        /// </summary>
        private Color _readPrepStatusBorderTableColor = _defaultPrepStatusColor;
        private Color _readPrepStatusFillTableColor = _defaultPrepStatusColor;
        private Color _readLockBlockBorderTableColor = _defaulLockBlockColor;
        private Color _readLockBlockFillTableColor = _defaulLockBlockColor;
        private Color _readLockBorderTableColor = _defaultLockColor;
        private Color _readLockFillTableColor = _defaultLockColor;

        /// <summary>
        /// Handlers are added with +=, so each further call adds another subscription and every
        /// handler would then run once per call.
        /// </summary>
        public void InitForm(QUAVORIX.Admin.HallsForm form)
        {
            this.dbController = form.dbController;
            // InitializeComponent wired the bound editors to the form's own controller;
            // re-pointing them makes their columns load and save with the host's record.
            this.ckZensaroShowPrepStatus.DbController = this.dbController;
            this.edPrepStatusTransparencyTable.DbController = this.dbController;
            this.edTrasparencyLockedTableUnlock.DbController = this.dbController;
            this.edMaxLockTimeTable.DbController = this.dbController;
            this.edTrasparencyLockedTableNotUnlock.DbController = this.dbController;
            this.dbController.SaveExtraRecordData += dbController_SaveExtraRecordData;
            this.dbController.AssignUnboundedControls += dbController_AssignUnboundedControls;
            this.dbController.ClearExtraControls += dbController_ClearExtraControls;
        }

        private void dbController_AssignUnboundedControls(QUAVORIX.SharedData.DbData.DbDataTable table)
        {
            // With no records, the editors and _read fields keep whatever values they already had.
            if (table.RecordCount != 0)
            {
                // Only the first record is read; any further records are ignored.
                var record = table.GetRecord(0);

                var color = Convert.ToInt32(record["WND_APPRVD_BRDRCLR"]);
                // The column holds RGB packed in the low 24 bits. For example 16774656 (0xFFF600)
                // gives R 255, G 246, B 0, with alpha 255 from the three-argument FromArgb. The
                // chained assignment gives the editor and the _read field the same Color, so an
                // untouched editor compares equal on save.
                _readPrepStatusBorderTableColor = ceBorderPrepStatusTableColor.Color = Color.FromArgb((color >> 16) & 0xFF, (color >> 8) & 0xFF, color & 0xFF);

                color = Convert.ToInt32(record["WND_APPRVD_FILL_CLR"]);
                _readPrepStatusFillTableColor = cePrepStatusFillTableColor.Color = Color.FromArgb((color >> 16) & 0xFF, (color >> 8) & 0xFF, color & 0xFF);

                color = Convert.ToInt32(record["WND_LCKNT_BRDRCLR"]);
                _readLockBlockBorderTableColor = ceBorderLockedTableNotUnlock.Color = Color.FromArgb((color >> 16) & 0xFF, (color >> 8) & 0xFF, color & 0xFF);

                color = Convert.ToInt32(record["WND_LCKNT_FILL_CLR"]);
                _readLockBlockFillTableColor = ceFillLockedTableNotUnlock.Color = Color.FromArgb((color >> 16) & 0xFF, (color >> 8) & 0xFF, color & 0xFF);

                color = Convert.ToInt32(record["WND_LCK_BRDRCLR"]);
                _readLockBorderTableColor = ceBorderLockedTableUnlock.Color = Color.FromArgb((color >> 16) & 0xFF, (color >> 8) & 0xFF, color & 0xFF);

                color = Convert.ToInt32(record["WND_LCK_FILL_CLR"]);
                _readLockFillTableColor = ceFillLockedTableUnlock.Color = Color.FromArgb((color >> 16) & 0xFF, (color >> 8) & 0xFF, color & 0xFF);
            }

        }

        /// <summary>
        /// The editors are reset to the defaults here. The _read fields are set to Color.Empty so
        /// that the next save writes every colour column.
        /// </summary>
        void dbController_ClearExtraControls()
        {
            _readPrepStatusBorderTableColor = _readPrepStatusFillTableColor = Color.Empty;
            _readLockBlockBorderTableColor = _readLockBlockFillTableColor = Color.Empty;
            _readLockBorderTableColor = _readLockFillTableColor = Color.Empty;

            this.ceBorderPrepStatusTableColor.Color = _defaultPrepStatusColor;
            this.cePrepStatusFillTableColor.Color = _defaultPrepStatusColor;

            this.ceBorderLockedTableNotUnlock.Color = _defaulLockBlockColor;
            this.ceFillLockedTableNotUnlock.Color = _defaulLockBlockColor;


            this.ceBorderLockedTableUnlock.Color = _defaultLockColor;
            this.ceFillLockedTableUnlock.Color = _defaultLockColor;
        }

        /// <summary>
        /// Columns whose editors were not changed are left untouched in the record.
        /// </summary>
        void dbController_SaveExtraRecordData(QUAVORIX.SharedData.DbData.DbDataRecord record)
        {
            // The != compares whole Color values, not just the RGB that is stored, so a colour
            // with the same RGB but a different alpha or name still counts as changed and is
            // written.
            if (ceBorderPrepStatusTableColor.Color != _readPrepStatusBorderTableColor)
            {
                // ToArgb puts alpha in the top byte, so masking with 0xFFFFFF keeps only RGB. For
                // example (255, 246, 0) gives 0xFFFFF600, which becomes 16774656. Transparency is
                // kept apart in the bound alpha fields.
                record["WND_APPRVD_BRDRCLR"] = ceBorderPrepStatusTableColor.Color.ToArgb() & 0xFFFFFF;
            }

            if (cePrepStatusFillTableColor.Color != _readPrepStatusFillTableColor)
            {
                record["WND_APPRVD_FILL_CLR"] = cePrepStatusFillTableColor.Color.ToArgb() & 0xFFFFFF;
            }

            if (ceBorderLockedTableNotUnlock.Color != _readLockBlockBorderTableColor)
            {
                record["WND_LCKNT_BRDRCLR"] = ceBorderLockedTableNotUnlock.Color.ToArgb() & 0xFFFFFF;
            }

            if (ceFillLockedTableNotUnlock.Color != _readLockBlockFillTableColor)
            {
                record["WND_LCKNT_FILL_CLR"] = ceFillLockedTableNotUnlock.Color.ToArgb() & 0xFFFFFF;
            }

            if (ceBorderLockedTableUnlock.Color != _readLockBorderTableColor)
            {
                record["WND_LCK_BRDRCLR"] = ceBorderLockedTableUnlock.Color.ToArgb() & 0xFFFFFF;
            }

            if (ceFillLockedTableUnlock.Color != _readLockFillTableColor)
            {
                record["WND_LCK_FILL_CLR"] = ceFillLockedTableUnlock.Color.ToArgb() & 0xFFFFFF;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it can be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the controls that InitializeComponent added to the form.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.pgZensaroHalls = new DevExpress.XtraTab.XtraTabPage();
            this.gbZensaroToBePrepared = new DevExpress.XtraEditors.GroupControl();
            this.ckZensaroShowPrepStatus = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.gbZensaroColors = new DevExpress.XtraEditors.GroupControl();
            this.lblTransparencyTable = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPrepStatusTransparencyTable = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPrepStatusFillTableColor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cePrepStatusFillTableColor = new DevExpress.XtraEditors.ColorEdit();
            this.lblPrepStatusBorderTableColor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceBorderPrepStatusTableColor = new DevExpress.XtraEditors.ColorEdit();
            this.gbZensaroLockedTable = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.lblTrasparencyLockedTableUnlock = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTrasparencyLockedTableUnlock = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFillLockedTableUnlock = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceFillLockedTableUnlock = new DevExpress.XtraEditors.ColorEdit();
            this.lblBorderLockedTableUnlock = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceBorderLockedTableUnlock = new DevExpress.XtraEditors.ColorEdit();
            this.lblMaxLockTimeTable = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMaxLockTimeTable = new QUAVORIX.Admin.Components.DbTextEdit();
            this.gcLockedTableNotUnlock = new DevExpress.XtraEditors.GroupControl();
            this.lblTrasparencyLockedTableNotUnlock = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTrasparencyLockedTableNotUnlock = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFillLockedTableNotUnlock = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceFillLockedTableNotUnlock = new DevExpress.XtraEditors.ColorEdit();
            this.lblBorderLockedTableNotUnlock = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceBorderLockedTableNotUnlock = new DevExpress.XtraEditors.ColorEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pgZensaroHalls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbZensaroToBePrepared)).BeginInit();
            this.gbZensaroToBePrepared.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckZensaroShowPrepStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbZensaroColors)).BeginInit();
            this.gbZensaroColors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepStatusTransparencyTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrepStatusFillTableColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceBorderPrepStatusTableColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbZensaroLockedTable)).BeginInit();
            this.gbZensaroLockedTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edTrasparencyLockedTableUnlock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFillLockedTableUnlock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceBorderLockedTableUnlock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxLockTimeTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLockedTableNotUnlock)).BeginInit();
            this.gcLockedTableNotUnlock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edTrasparencyLockedTableNotUnlock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFillLockedTableNotUnlock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceBorderLockedTableNotUnlock.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(587, 486);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "RESTAURANT_HALLS";
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.pgZensaroHalls;
            this.tabControl.Size = new System.Drawing.Size(587, 489);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pgZensaroHalls});
            // 
            // pgZensaroHalls
            // 
            this.pgZensaroHalls.Controls.Add(this.gbZensaroToBePrepared);
            this.pgZensaroHalls.Controls.Add(this.gbZensaroLockedTable);
            this.pgZensaroHalls.Name = "pgZensaroHalls";
            this.pgZensaroHalls.Size = new System.Drawing.Size(581, 461);
            this.pgZensaroHalls.Text = "Web Order And Delivery";
            // 
            // gbZensaroToBePrepared
            // 
            this.gbZensaroToBePrepared.Controls.Add(this.ckZensaroShowPrepStatus);
            this.gbZensaroToBePrepared.Controls.Add(this.gbZensaroColors);
            this.gbZensaroToBePrepared.Location = new System.Drawing.Point(5, 5);
            this.gbZensaroToBePrepared.Name = "gbZensaroToBePrepared";
            this.gbZensaroToBePrepared.Size = new System.Drawing.Size(569, 164);
            this.gbZensaroToBePrepared.TabIndex = 19;
            this.gbZensaroToBePrepared.Text = "Article preparation status";
            // 
            // ckZensaroShowPrepStatus
            // 
            this.ckZensaroShowPrepStatus.DbController = this.dbController;
            this.ckZensaroShowPrepStatus.DbFieldName = "WND_SHOW_PREP_STATUS";
            this.ckZensaroShowPrepStatus.Location = new System.Drawing.Point(9, 23);
            this.ckZensaroShowPrepStatus.Name = "ckZensaroShowPrepStatus";
            this.ckZensaroShowPrepStatus.Properties.Caption = "Show preparation status in selling list";
            this.ckZensaroShowPrepStatus.Size = new System.Drawing.Size(211, 19);
            this.ckZensaroShowPrepStatus.TabIndex = 15;
            // 
            // gbZensaroColors
            // 
            this.gbZensaroColors.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbZensaroColors.Appearance.Options.UseBackColor = true;
            this.gbZensaroColors.Controls.Add(this.lblTransparencyTable);
            this.gbZensaroColors.Controls.Add(this.edPrepStatusTransparencyTable);
            this.gbZensaroColors.Controls.Add(this.lblPrepStatusFillTableColor);
            this.gbZensaroColors.Controls.Add(this.cePrepStatusFillTableColor);
            this.gbZensaroColors.Controls.Add(this.lblPrepStatusBorderTableColor);
            this.gbZensaroColors.Controls.Add(this.ceBorderPrepStatusTableColor);
            this.gbZensaroColors.Location = new System.Drawing.Point(4, 50);
            this.gbZensaroColors.Name = "gbZensaroColors";
            this.gbZensaroColors.Size = new System.Drawing.Size(559, 99);
            this.gbZensaroColors.TabIndex = 14;
            this.gbZensaroColors.Text = "Table color ToBeConfirmed status";
            // 
            // lblTransparencyTable
            // 
            this.lblTransparencyTable.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTransparencyTable.Appearance.Options.UseBackColor = true;
            this.lblTransparencyTable.Appearance.Options.UseTextOptions = true;
            this.lblTransparencyTable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTransparencyTable.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTransparencyTable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTransparencyTable.Location = new System.Drawing.Point(340, 55);
            this.lblTransparencyTable.Name = "lblTransparencyTable";
            this.lblTransparencyTable.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTransparencyTable.Size = new System.Drawing.Size(112, 26);
            this.lblTransparencyTable.TabIndex = 4;
            this.lblTransparencyTable.Text = "Transparency";
            this.lblTransparencyTable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edPrepStatusTransparencyTable
            // 
            this.edPrepStatusTransparencyTable.DbController = this.dbController;
            this.edPrepStatusTransparencyTable.DbFieldName = "WND_APPR_FILL_CLR_ALPH";
            this.edPrepStatusTransparencyTable.DefaultValue = "130";
            this.edPrepStatusTransparencyTable.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.edPrepStatusTransparencyTable.EditValue = "";
            this.edPrepStatusTransparencyTable.LabelControl = this.lblTransparencyTable;
            this.edPrepStatusTransparencyTable.Location = new System.Drawing.Point(458, 59);
            this.edPrepStatusTransparencyTable.Name = "edPrepStatusTransparencyTable";
            this.edPrepStatusTransparencyTable.Properties.Appearance.Options.UseTextOptions = true;
            this.edPrepStatusTransparencyTable.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edPrepStatusTransparencyTable.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edPrepStatusTransparencyTable.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edPrepStatusTransparencyTable.Size = new System.Drawing.Size(50, 20);
            this.edPrepStatusTransparencyTable.TabIndex = 5;
            // 
            // lblPrepStatusFillTableColor
            // 
            this.lblPrepStatusFillTableColor.Appearance.Options.UseTextOptions = true;
            this.lblPrepStatusFillTableColor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepStatusFillTableColor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepStatusFillTableColor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPrepStatusFillTableColor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPrepStatusFillTableColor.Location = new System.Drawing.Point(5, 55);
            this.lblPrepStatusFillTableColor.Name = "lblPrepStatusFillTableColor";
            this.lblPrepStatusFillTableColor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepStatusFillTableColor.Size = new System.Drawing.Size(152, 24);
            this.lblPrepStatusFillTableColor.TabIndex = 2;
            this.lblPrepStatusFillTableColor.Text = "Approved needed Fill";
            this.lblPrepStatusFillTableColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cePrepStatusFillTableColor
            // 
            this.cePrepStatusFillTableColor.EditValue = System.Drawing.Color.Empty;
            this.cePrepStatusFillTableColor.Location = new System.Drawing.Point(175, 59);
            this.cePrepStatusFillTableColor.Name = "cePrepStatusFillTableColor";
            this.cePrepStatusFillTableColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cePrepStatusFillTableColor.Size = new System.Drawing.Size(152, 20);
            this.cePrepStatusFillTableColor.TabIndex = 3;
            // 
            // lblPrepStatusBorderTableColor
            // 
            this.lblPrepStatusBorderTableColor.Appearance.Options.UseTextOptions = true;
            this.lblPrepStatusBorderTableColor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepStatusBorderTableColor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepStatusBorderTableColor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPrepStatusBorderTableColor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPrepStatusBorderTableColor.Location = new System.Drawing.Point(5, 29);
            this.lblPrepStatusBorderTableColor.Name = "lblPrepStatusBorderTableColor";
            this.lblPrepStatusBorderTableColor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepStatusBorderTableColor.Size = new System.Drawing.Size(152, 26);
            this.lblPrepStatusBorderTableColor.TabIndex = 0;
            this.lblPrepStatusBorderTableColor.Text = "Approved needed Border";
            this.lblPrepStatusBorderTableColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceBorderPrepStatusTableColor
            // 
            this.ceBorderPrepStatusTableColor.EditValue = System.Drawing.Color.Empty;
            this.ceBorderPrepStatusTableColor.Location = new System.Drawing.Point(175, 33);
            this.ceBorderPrepStatusTableColor.Name = "ceBorderPrepStatusTableColor";
            this.ceBorderPrepStatusTableColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceBorderPrepStatusTableColor.Size = new System.Drawing.Size(152, 20);
            this.ceBorderPrepStatusTableColor.TabIndex = 1;
            // 
            // gbZensaroLockedTable
            // 
            this.gbZensaroLockedTable.Controls.Add(this.groupControl2);
            this.gbZensaroLockedTable.Controls.Add(this.lblMaxLockTimeTable);
            this.gbZensaroLockedTable.Controls.Add(this.edMaxLockTimeTable);
            this.gbZensaroLockedTable.Controls.Add(this.gcLockedTableNotUnlock);
            this.gbZensaroLockedTable.Location = new System.Drawing.Point(5, 175);
            this.gbZensaroLockedTable.Name = "gbZensaroLockedTable";
            this.gbZensaroLockedTable.Size = new System.Drawing.Size(569, 271);
            this.gbZensaroLockedTable.TabIndex = 18;
            this.gbZensaroLockedTable.Text = "Locked Table";
            // 
            // groupControl2
            // 
            this.groupControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupControl2.Appearance.Options.UseBackColor = true;
            this.groupControl2.Controls.Add(this.lblTrasparencyLockedTableUnlock);
            this.groupControl2.Controls.Add(this.edTrasparencyLockedTableUnlock);
            this.groupControl2.Controls.Add(this.lblFillLockedTableUnlock);
            this.groupControl2.Controls.Add(this.ceFillLockedTableUnlock);
            this.groupControl2.Controls.Add(this.lblBorderLockedTableUnlock);
            this.groupControl2.Controls.Add(this.ceBorderLockedTableUnlock);
            this.groupControl2.Location = new System.Drawing.Point(4, 153);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(559, 99);
            this.groupControl2.TabIndex = 17;
            this.groupControl2.Text = "Can be unlocked";
            // 
            // lblTrasparencyLockedTableUnlock
            // 
            this.lblTrasparencyLockedTableUnlock.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTrasparencyLockedTableUnlock.Appearance.Options.UseBackColor = true;
            this.lblTrasparencyLockedTableUnlock.Appearance.Options.UseTextOptions = true;
            this.lblTrasparencyLockedTableUnlock.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTrasparencyLockedTableUnlock.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTrasparencyLockedTableUnlock.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTrasparencyLockedTableUnlock.Location = new System.Drawing.Point(340, 55);
            this.lblTrasparencyLockedTableUnlock.Name = "lblTrasparencyLockedTableUnlock";
            this.lblTrasparencyLockedTableUnlock.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTrasparencyLockedTableUnlock.Size = new System.Drawing.Size(112, 26);
            this.lblTrasparencyLockedTableUnlock.TabIndex = 4;
            this.lblTrasparencyLockedTableUnlock.Text = "Transparency";
            this.lblTrasparencyLockedTableUnlock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edTrasparencyLockedTableUnlock
            // 
            this.edTrasparencyLockedTableUnlock.DbController = this.dbController;
            this.edTrasparencyLockedTableUnlock.DbFieldName = "WND_LCK_FILL_CLRALPH";
            this.edTrasparencyLockedTableUnlock.DefaultValue = "130";
            this.edTrasparencyLockedTableUnlock.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.edTrasparencyLockedTableUnlock.EditValue = "";
            this.edTrasparencyLockedTableUnlock.LabelControl = this.lblTrasparencyLockedTableUnlock;
            this.edTrasparencyLockedTableUnlock.Location = new System.Drawing.Point(458, 59);
            this.edTrasparencyLockedTableUnlock.Name = "edTrasparencyLockedTableUnlock";
            this.edTrasparencyLockedTableUnlock.Properties.Appearance.Options.UseTextOptions = true;
            this.edTrasparencyLockedTableUnlock.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTrasparencyLockedTableUnlock.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTrasparencyLockedTableUnlock.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTrasparencyLockedTableUnlock.Size = new System.Drawing.Size(50, 20);
            this.edTrasparencyLockedTableUnlock.TabIndex = 5;
            // 
            // lblFillLockedTableUnlock
            // 
            this.lblFillLockedTableUnlock.Appearance.Options.UseTextOptions = true;
            this.lblFillLockedTableUnlock.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFillLockedTableUnlock.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFillLockedTableUnlock.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFillLockedTableUnlock.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblFillLockedTableUnlock.Location = new System.Drawing.Point(5, 55);
            this.lblFillLockedTableUnlock.Name = "lblFillLockedTableUnlock";
            this.lblFillLockedTableUnlock.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFillLockedTableUnlock.Size = new System.Drawing.Size(152, 24);
            this.lblFillLockedTableUnlock.TabIndex = 2;
            this.lblFillLockedTableUnlock.Text = "Locked Table Fill";
            this.lblFillLockedTableUnlock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceFillLockedTableUnlock
            // 
            this.ceFillLockedTableUnlock.EditValue = System.Drawing.Color.Empty;
            this.ceFillLockedTableUnlock.Location = new System.Drawing.Point(175, 59);
            this.ceFillLockedTableUnlock.Name = "ceFillLockedTableUnlock";
            this.ceFillLockedTableUnlock.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceFillLockedTableUnlock.Size = new System.Drawing.Size(152, 20);
            this.ceFillLockedTableUnlock.TabIndex = 3;
            // 
            // lblBorderLockedTableUnlock
            // 
            this.lblBorderLockedTableUnlock.Appearance.Options.UseTextOptions = true;
            this.lblBorderLockedTableUnlock.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBorderLockedTableUnlock.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBorderLockedTableUnlock.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBorderLockedTableUnlock.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBorderLockedTableUnlock.Location = new System.Drawing.Point(5, 29);
            this.lblBorderLockedTableUnlock.Name = "lblBorderLockedTableUnlock";
            this.lblBorderLockedTableUnlock.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBorderLockedTableUnlock.Size = new System.Drawing.Size(152, 26);
            this.lblBorderLockedTableUnlock.TabIndex = 0;
            this.lblBorderLockedTableUnlock.Text = "Locked Table Border";
            this.lblBorderLockedTableUnlock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceBorderLockedTableUnlock
            // 
            this.ceBorderLockedTableUnlock.EditValue = System.Drawing.Color.Empty;
            this.ceBorderLockedTableUnlock.Location = new System.Drawing.Point(175, 33);
            this.ceBorderLockedTableUnlock.Name = "ceBorderLockedTableUnlock";
            this.ceBorderLockedTableUnlock.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceBorderLockedTableUnlock.Size = new System.Drawing.Size(152, 20);
            this.ceBorderLockedTableUnlock.TabIndex = 1;
            // 
            // lblMaxLockTimeTable
            // 
            this.lblMaxLockTimeTable.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxLockTimeTable.Appearance.Options.UseBackColor = true;
            this.lblMaxLockTimeTable.Appearance.Options.UseTextOptions = true;
            this.lblMaxLockTimeTable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMaxLockTimeTable.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxLockTimeTable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxLockTimeTable.Location = new System.Drawing.Point(10, 16);
            this.lblMaxLockTimeTable.Name = "lblMaxLockTimeTable";
            this.lblMaxLockTimeTable.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaxLockTimeTable.Size = new System.Drawing.Size(112, 26);
            this.lblMaxLockTimeTable.TabIndex = 17;
            this.lblMaxLockTimeTable.Text = "Max lock time (sec)";
            this.lblMaxLockTimeTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMaxLockTimeTable
            // 
            this.edMaxLockTimeTable.DbController = this.dbController;
            this.edMaxLockTimeTable.DbFieldName = "WND_BLCK_LCKTIME";
            this.edMaxLockTimeTable.DefaultValue = "130";
            this.edMaxLockTimeTable.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.edMaxLockTimeTable.EditValue = "";
            this.edMaxLockTimeTable.LabelControl = this.lblMaxLockTimeTable;
            this.edMaxLockTimeTable.Location = new System.Drawing.Point(128, 20);
            this.edMaxLockTimeTable.Name = "edMaxLockTimeTable";
            this.edMaxLockTimeTable.Properties.Appearance.Options.UseTextOptions = true;
            this.edMaxLockTimeTable.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edMaxLockTimeTable.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edMaxLockTimeTable.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edMaxLockTimeTable.Size = new System.Drawing.Size(92, 20);
            this.edMaxLockTimeTable.TabIndex = 18;
            // 
            // gcLockedTableNotUnlock
            // 
            this.gcLockedTableNotUnlock.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gcLockedTableNotUnlock.Appearance.Options.UseBackColor = true;
            this.gcLockedTableNotUnlock.Controls.Add(this.lblTrasparencyLockedTableNotUnlock);
            this.gcLockedTableNotUnlock.Controls.Add(this.edTrasparencyLockedTableNotUnlock);
            this.gcLockedTableNotUnlock.Controls.Add(this.lblFillLockedTableNotUnlock);
            this.gcLockedTableNotUnlock.Controls.Add(this.ceFillLockedTableNotUnlock);
            this.gcLockedTableNotUnlock.Controls.Add(this.lblBorderLockedTableNotUnlock);
            this.gcLockedTableNotUnlock.Controls.Add(this.ceBorderLockedTableNotUnlock);
            this.gcLockedTableNotUnlock.Location = new System.Drawing.Point(4, 48);
            this.gcLockedTableNotUnlock.Name = "gcLockedTableNotUnlock";
            this.gcLockedTableNotUnlock.Size = new System.Drawing.Size(559, 99);
            this.gcLockedTableNotUnlock.TabIndex = 16;
            this.gcLockedTableNotUnlock.Text = "Cannot be unlocked";
            // 
            // lblTrasparencyLockedTableNotUnlock
            // 
            this.lblTrasparencyLockedTableNotUnlock.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTrasparencyLockedTableNotUnlock.Appearance.Options.UseBackColor = true;
            this.lblTrasparencyLockedTableNotUnlock.Appearance.Options.UseTextOptions = true;
            this.lblTrasparencyLockedTableNotUnlock.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTrasparencyLockedTableNotUnlock.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTrasparencyLockedTableNotUnlock.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTrasparencyLockedTableNotUnlock.Location = new System.Drawing.Point(340, 55);
            this.lblTrasparencyLockedTableNotUnlock.Name = "lblTrasparencyLockedTableNotUnlock";
            this.lblTrasparencyLockedTableNotUnlock.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTrasparencyLockedTableNotUnlock.Size = new System.Drawing.Size(112, 26);
            this.lblTrasparencyLockedTableNotUnlock.TabIndex = 4;
            this.lblTrasparencyLockedTableNotUnlock.Text = "Transparency";
            this.lblTrasparencyLockedTableNotUnlock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edTrasparencyLockedTableNotUnlock
            // 
            this.edTrasparencyLockedTableNotUnlock.DbController = this.dbController;
            this.edTrasparencyLockedTableNotUnlock.DbFieldName = "WND_LCKNT_FILL_CLRALPH";
            this.edTrasparencyLockedTableNotUnlock.DefaultValue = "130";
            this.edTrasparencyLockedTableNotUnlock.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.edTrasparencyLockedTableNotUnlock.EditValue = "";
            this.edTrasparencyLockedTableNotUnlock.LabelControl = this.lblTrasparencyLockedTableNotUnlock;
            this.edTrasparencyLockedTableNotUnlock.Location = new System.Drawing.Point(458, 59);
            this.edTrasparencyLockedTableNotUnlock.Name = "edTrasparencyLockedTableNotUnlock";
            this.edTrasparencyLockedTableNotUnlock.Properties.Appearance.Options.UseTextOptions = true;
            this.edTrasparencyLockedTableNotUnlock.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTrasparencyLockedTableNotUnlock.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTrasparencyLockedTableNotUnlock.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTrasparencyLockedTableNotUnlock.Size = new System.Drawing.Size(50, 20);
            this.edTrasparencyLockedTableNotUnlock.TabIndex = 5;
            // 
            // lblFillLockedTableNotUnlock
            // 
            this.lblFillLockedTableNotUnlock.Appearance.Options.UseTextOptions = true;
            this.lblFillLockedTableNotUnlock.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFillLockedTableNotUnlock.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFillLockedTableNotUnlock.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFillLockedTableNotUnlock.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblFillLockedTableNotUnlock.Location = new System.Drawing.Point(5, 55);
            this.lblFillLockedTableNotUnlock.Name = "lblFillLockedTableNotUnlock";
            this.lblFillLockedTableNotUnlock.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFillLockedTableNotUnlock.Size = new System.Drawing.Size(152, 24);
            this.lblFillLockedTableNotUnlock.TabIndex = 2;
            this.lblFillLockedTableNotUnlock.Text = "Locked Table Fill";
            this.lblFillLockedTableNotUnlock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceFillLockedTableNotUnlock
            // 
            this.ceFillLockedTableNotUnlock.EditValue = System.Drawing.Color.Empty;
            this.ceFillLockedTableNotUnlock.Location = new System.Drawing.Point(175, 59);
            this.ceFillLockedTableNotUnlock.Name = "ceFillLockedTableNotUnlock";
            this.ceFillLockedTableNotUnlock.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceFillLockedTableNotUnlock.Size = new System.Drawing.Size(152, 20);
            this.ceFillLockedTableNotUnlock.TabIndex = 3;
            // 
            // lblBorderLockedTableNotUnlock
            // 
            this.lblBorderLockedTableNotUnlock.Appearance.Options.UseTextOptions = true;
            this.lblBorderLockedTableNotUnlock.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBorderLockedTableNotUnlock.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBorderLockedTableNotUnlock.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBorderLockedTableNotUnlock.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBorderLockedTableNotUnlock.Location = new System.Drawing.Point(5, 29);
            this.lblBorderLockedTableNotUnlock.Name = "lblBorderLockedTableNotUnlock";
            this.lblBorderLockedTableNotUnlock.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBorderLockedTableNotUnlock.Size = new System.Drawing.Size(152, 26);
            this.lblBorderLockedTableNotUnlock.TabIndex = 0;
            this.lblBorderLockedTableNotUnlock.Text = "Locked table Border";
            this.lblBorderLockedTableNotUnlock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceBorderLockedTableNotUnlock
            // 
            this.ceBorderLockedTableNotUnlock.EditValue = System.Drawing.Color.Empty;
            this.ceBorderLockedTableNotUnlock.Location = new System.Drawing.Point(175, 33);
            this.ceBorderLockedTableNotUnlock.Name = "ceBorderLockedTableNotUnlock";
            this.ceBorderLockedTableNotUnlock.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceBorderLockedTableNotUnlock.Size = new System.Drawing.Size(152, 20);
            this.ceBorderLockedTableNotUnlock.TabIndex = 1;
            // 
            // InjectionHallsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 486);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "InjectionHallsForm";
            this.Text = "InjectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pgZensaroHalls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbZensaroToBePrepared)).EndInit();
            this.gbZensaroToBePrepared.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckZensaroShowPrepStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbZensaroColors)).EndInit();
            this.gbZensaroColors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edPrepStatusTransparencyTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrepStatusFillTableColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceBorderPrepStatusTableColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbZensaroLockedTable)).EndInit();
            this.gbZensaroLockedTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edTrasparencyLockedTableUnlock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFillLockedTableUnlock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceBorderLockedTableUnlock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxLockTimeTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLockedTableNotUnlock)).EndInit();
            this.gcLockedTableNotUnlock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edTrasparencyLockedTableNotUnlock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFillLockedTableNotUnlock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceBorderLockedTableNotUnlock.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
