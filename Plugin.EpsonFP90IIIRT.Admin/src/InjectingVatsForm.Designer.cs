using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Core;
using QUAVORIX.Core.DataClasses;
using System.ComponentModel.Design;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    public class InjectingVatsForm : FormBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public InjectingVatsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            tpRTVat = new DevExpress.XtraTab.XtraTabPage();
            lblRTdate = new QUAVORIXLabelControl();
            lblRTVats = new QUAVORIXLabelControl();
            cbRtVatDescr = new System.Windows.Forms.ComboBox();
            lblRTSaleType = new QUAVORIXLabelControl();
            cbSaleType = new DbComboBox();
            lblRTAtecoCode = new QUAVORIXLabelControl();
            teRTAtecoCode = new DbTextEdit();
            edRTdate = new DbDateEdit();
            chkSndVat = new DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            tpRTVat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cbSaleType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edRTdate.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edRTdate.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkSndVat.Properties).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(xtraTabControl1);
            pnlControls.Size = new System.Drawing.Size(687, 562);
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Location = new System.Drawing.Point(21, 13);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.Size = new System.Drawing.Size(451, 360);
            xtraTabControl1.TabIndex = 0;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tpRTVat });
            // 
            // tpRTVat
            // 
            tpRTVat.Controls.Add(lblRTdate);
            tpRTVat.Controls.Add(lblRTVats);
            tpRTVat.Controls.Add(cbRtVatDescr);
            tpRTVat.Controls.Add(edRTdate);
            tpRTVat.Controls.Add(lblRTSaleType);
            tpRTVat.Controls.Add(cbSaleType);
            tpRTVat.Controls.Add(lblRTAtecoCode);
            tpRTVat.Controls.Add(teRTAtecoCode);
            tpRTVat.Controls.Add(chkSndVat);
            tpRTVat.Name = "tpRTVat";
            tpRTVat.Size = new System.Drawing.Size(445, 332);
            tpRTVat.Text = "RT VAT";
            // 
            // lblRTVats
            // 
            lblRTVats.Appearance.BackColor = Color.Transparent;
            lblRTVats.Appearance.Options.UseBackColor = true;
            lblRTVats.Appearance.Options.UseTextOptions = true;
            lblRTVats.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblRTVats.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblRTVats.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblRTVats.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblRTVats.Location = new System.Drawing.Point(3, 62);
            lblRTVats.Name = "lblRTVats";
            lblRTVats.Padding = new Padding(3, 0, 3, 0);
            lblRTVats.Size = new System.Drawing.Size(106, 26);
            lblRTVats.TabIndex = 11;
            lblRTVats.Text = "RT Vat Descr %";
            lblRTVats.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbRtVatDescr
            // 
            cbRtVatDescr.FormattingEnabled = true;
            cbRtVatDescr.Location = new System.Drawing.Point(118, 65);
            cbRtVatDescr.Name = "cbRtVatDescr";
            cbRtVatDescr.Size = new System.Drawing.Size(121, 21);
            cbRtVatDescr.TabIndex = 1;
            // 
            // lblRTdate
            // 
            lblRTdate.Appearance.BackColor = Color.Transparent;
            lblRTdate.Appearance.Options.UseBackColor = true;
            lblRTdate.Appearance.Options.UseTextOptions = true;
            lblRTdate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblRTdate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblRTdate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblRTdate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblRTdate.Location = new System.Drawing.Point(3, 30);
            lblRTdate.Name = "lblRTdate";
            lblRTdate.Padding = new Padding(3, 0, 3, 0);
            lblRTdate.Size = new System.Drawing.Size(70, 26);
            lblRTdate.TabIndex = 11;
            lblRTdate.Text = "RT Date";
            lblRTdate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edRTdate
            // 
            edRTdate.DbController = null;
            edRTdate.DbFieldName = null;
            edRTdate.EditValue = null;
            edRTdate.Location = new System.Drawing.Point(118, 30);
            edRTdate.Name = "edRTdate";
            edRTdate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            edRTdate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            edRTdate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            edRTdate.Properties.DisplayFormat.FormatString = "G";
            edRTdate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            edRTdate.Properties.EditFormat.FormatString = "G";
            edRTdate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            edRTdate.Properties.Mask.BeepOnError = true;
            edRTdate.Properties.Mask.EditMask = "G";
            edRTdate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            edRTdate.Properties.NullDate = "";
            edRTdate.Size = new System.Drawing.Size(150, 20);
            edRTdate.TabIndex = 3;
            // 
            // lblRTSaleType
            // 
            lblRTSaleType.Appearance.BackColor = Color.Transparent;
            lblRTSaleType.Appearance.Options.UseBackColor = true;
            lblRTSaleType.Appearance.Options.UseTextOptions = true;
            lblRTSaleType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblRTSaleType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblRTSaleType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblRTSaleType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblRTSaleType.Location = new System.Drawing.Point(3, 100);
            lblRTSaleType.Name = "lblRTSaleType";
            lblRTSaleType.Padding = new Padding(3, 0, 3, 0);
            lblRTSaleType.Size = new System.Drawing.Size(106, 26);
            lblRTSaleType.TabIndex = 11;
            lblRTSaleType.Text = "RT Sale Type";
            lblRTSaleType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbSaleType
            // 
            cbSaleType.ComboFillSql = (string[])null;
            cbSaleType.DbController = null;
            cbSaleType.DbFieldName = "";
            cbSaleType.DefaultValue = 1;
            cbSaleType.EditValue = 1;
            cbSaleType.Location = new System.Drawing.Point(118, 100);
            cbSaleType.Name = "cbSaleType";
            cbSaleType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbSaleType.Properties.DropDownRows = 3;
            cbSaleType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] { new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Beni", 1, -1), new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Servizi", 2, -1) });
            cbSaleType.Properties.PopupSizeable = true;
            cbSaleType.Size = new System.Drawing.Size(121, 21);
            cbSaleType.TabIndex = 2;
            // 
            // lblRTAtecoCode
            // 
            lblRTAtecoCode.Appearance.BackColor = Color.Transparent;
            lblRTAtecoCode.Appearance.Options.UseBackColor = true;
            lblRTAtecoCode.Appearance.Options.UseTextOptions = true;
            lblRTAtecoCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblRTAtecoCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblRTAtecoCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblRTAtecoCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblRTAtecoCode.Location = new System.Drawing.Point(3, 135);
            lblRTAtecoCode.Name = "lblRTAtecoCode";
            lblRTAtecoCode.Padding = new Padding(3, 0, 3, 0);
            lblRTAtecoCode.Size = new System.Drawing.Size(106, 26);
            lblRTAtecoCode.TabIndex = 11;
            lblRTAtecoCode.Text = "RT Ateco Code";
            lblRTAtecoCode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // teRTAtecoCode
            // 
            teRTAtecoCode.DbController = null;
            teRTAtecoCode.DbFieldName = null;
            teRTAtecoCode.LabelControl = lblRTAtecoCode;
            teRTAtecoCode.Location = new System.Drawing.Point(118, 135);
            teRTAtecoCode.Name = "teRTAtecoCode";
            teRTAtecoCode.Size = new System.Drawing.Size(121, 21);
            teRTAtecoCode.TabIndex = 12;
            // 
            // chkSndVat
            // 
            chkSndVat.DbController = null;
            chkSndVat.DbFieldName = "";
            chkSndVat.DefaultValue = true;
            chkSndVat.Location = new System.Drawing.Point(3, 165);
            chkSndVat.Name = "chkSndVat";
            chkSndVat.Properties.Caption = "Force Send Vat to RT";
            chkSndVat.Size = new System.Drawing.Size(121, 19);
            chkSndVat.TabIndex = 20;
            // 
            // InjectingVatsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(884, 562);
            Name = "InjectingVatsForm";
            Text = "InjectingVatsForm";
            ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbSaleType.Properties).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            tpRTVat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)edRTdate.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edRTdate.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkSndVat.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tpRTVat;
        private QUAVORIXLabelControl lblRTVats;
        private ComboBox cbRtVatDescr;
        private QUAVORIXLabelControl lblRTdate;
        private DbDateEdit edRTdate;
        private QUAVORIXLabelControl lblRTSaleType;
        private DbComboBox cbSaleType;
        private QUAVORIXLabelControl lblRTAtecoCode;
        private DbTextEdit teRTAtecoCode;
        protected DbCheckEdit chkSndVat;
    }
}
