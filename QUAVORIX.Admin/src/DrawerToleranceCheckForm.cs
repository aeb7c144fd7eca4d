/*
 * Shows a drawer count's tolerance result as one colored status label per count category, and lets
 * the user either confirm the count or go back and change it. The results come in through the
 * constructor and are read only by the Load handler, the ToleranceEnabled property and the details
 * button. Load translates the form and paints each category label. If retries are exceeded, it
 * also removes every way to cancel. The details button passes the same item list to
 * DrawerCurrenciesToleranceCheckForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class DrawerToleranceCheckForm : Form
    {
        #region ==================== Fields

        /// <summary>
        /// Set only by the data constructor and null under the parameterless one, which is why Load
        /// and ToleranceEnabled both check it before use.
        /// </summary>
        protected readonly DrawerCountResults checks;

        #endregion ==================== Fields

        #region ==================== Constructors

        public DrawerToleranceCheckForm(DrawerCountResults toleranceChecks)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, but Load only runs when the form is shown, so
            // the results are in place before any label is painted.
            checks = toleranceChecks;
        }

        //for designer, do not delete
        public DrawerToleranceCheckForm()
        {
            InitializeComponent();
        }

        #endregion ==================== Constructors

        #region ==================== Events

        private void DrawerToleranceCheckForm_Load(object sender, EventArgs e)
        {
            // Stops the designer from running translation and data code when it loads the form.
            if (this.DesignMode)
                return;

            Globals.TranslateForm(this);

            if (checks == null)
                return;

            // Once retries are exceeded, disabling the cancel button and removing the ControlBox
            // leaves Confirm as the only way out. Otherwise the red warning label is hidden and
            // the form shrinks by its height, 26 pixels with the designer size.
            if (checks.RetriesExceeded)
            {
                btnCancel.Enabled = false;
                ControlBox = false;
            }
            else
            {
                lblNotModifiable.Visible = false;
                this.Height -= lblNotModifiable.Height;
            }

            // Enabled when at least one item, at any currency, has a tolerance level other than
            // Disabled.
            bntCurrenciesDetails.Enabled = DrawerCurrenciesToleranceCheckForm.IsToleranceEnabled(checks.Items);

            foreach (DrawerCountResultItem item in checks.Items)
            {
                QUAVORIXLabelControl lbl = null;
                // Only items with CurrencyID 0 fill the category rows here; items with any other
                // currency ID are left for the details form.
                if (item.CurrencyID == 0)
                {
                    // A count type with no matching case leaves lbl null, so that item paints
                    // nothing.
                    switch (item.CountType)
                    {
                        case DbDrawerCountItem.CountType.DrawerTotal:
                            lbl = lblDrawerTotal;
                            break;
                        case DbDrawerCountItem.CountType.Notes:
                            lbl = lblNotes;
                            break;
                        case DbDrawerCountItem.CountType.Currency:
                            lbl = lblCurrencies;
                            break;
                        case DbDrawerCountItem.CountType.CreditCards:
                            lbl = lblCreditCards;
                            break;
                        case DbDrawerCountItem.CountType.Vouchers:
                            lbl = lblVouchers;
                            break;
                        case DbDrawerCountItem.CountType.Cheque:
                            lbl = lblCheques;
                            break;
                    }
                    if (lbl != null)
                    {
                        // Each level sets both a color and a translated word, so status does not
                        // rest on color alone. A level outside these four cases leaves the label's
                        // designer look and empty text unchanged.
                        switch (item.ToleranceLevel)
                        {
                            case DbDrawerCountTolerance.ToleranceLevel.Disabled:
                                lbl.BackColor = this.BackColor;
                                lbl.Text = Trl.T("Disabled");
                                break;
                            case DbDrawerCountTolerance.ToleranceLevel.Ok:
                                lbl.BackColor = Color.LightGreen;
                                lbl.Text = Trl.T("Ok");
                                break;
                            case DbDrawerCountTolerance.ToleranceLevel.Warning:
                                lbl.BackColor = Color.DarkOrange;
                                lbl.Text = Trl.T("Warning");
                                break;
                            case DbDrawerCountTolerance.ToleranceLevel.Error:
                                lbl.BackColor = Color.Red;
                                lbl.Text = Trl.T("Error");
                                break;
                        }

                        bntCurrenciesDetails.Enabled = DrawerCurrenciesToleranceCheckForm.IsToleranceEnabled(checks.Items);
                    }
                }
            }

        }

        /// <summary>
        /// Scans in order and returns true at the first item whose level is not Disabled. An empty
        /// list returns false.
        /// </summary>
        public static bool IsToleranceEnabled(List<DrawerCountResultItem> items)
        {
            foreach (DrawerCountResultItem item in items)
            {
                if (item.ToleranceLevel != DbDrawerCountTolerance.ToleranceLevel.Disabled)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False when the form has no results, as with the designer constructor; otherwise the same
        /// scan used for the details button.
        /// </summary>
        public bool ToleranceEnabled
        {
            get
            {
                if (checks == null)
                    return false;

                return IsToleranceEnabled(checks.Items);
            }
        }

        #region ==================== Controls

        /// <summary>
        /// Opens the per-currency dialog modally over this one, and only when there is at least one
        /// item to show.
        /// </summary>
        protected void bntCurrenciesDetails_Click(object sender, EventArgs e)
        {
            if (checks.Items.Count > 0)
            {
                DrawerCurrenciesToleranceCheckForm form = new DrawerCurrenciesToleranceCheckForm(checks.Items);
                form.ShowDialog();
            }
        }
        #endregion ==================== Controls


        #endregion ==================== Events

        #region ==================== Methods

        #endregion ==================== Methods

        #region ==================== Inheritance

        #endregion ==================== Inheritance

        #region ==================== IDisposable

        protected override void Dispose(bool disposing)
        {
            // components stays null here because InitializeComponent never creates it, so only the
            // base dispose does work.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion ==================== IDisposable

        #region ==================== IComponent
        private System.ComponentModel.IContainer components = null;
        #endregion ==================== IComponent

        #region ==================== Designer Code

        /// <summary>
        /// Each category has a caption label on the left (x 12) and a status label on the right (x
        /// 133), with rows 36 pixels apart. Both AcceptButton and CancelButton point at btnCancel,
        /// so Enter and Escape both close the dialog with DialogResult.Cancel, while btnConfirm
        /// returns OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDrawerTotal=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblNotes=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCurrencies=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCreditCards=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblVouchers=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCheques=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label1=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label2=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label3=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label4=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label5=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label6=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnCancel=new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm=new DevExpress.XtraEditors.SimpleButton();
            this.lblNotModifiable=new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.bntCurrenciesDetails=new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDrawerTotal
            // 
            this.lblDrawerTotal.Appearance.BackColor=System.Drawing.SystemColors.Control;
            this.lblDrawerTotal.Appearance.Font=new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDrawerTotal.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;
            this.lblDrawerTotal.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.lblDrawerTotal.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDrawerTotal.BorderStyle=DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblDrawerTotal.Location=new System.Drawing.Point(133, 11);
            this.lblDrawerTotal.Name="lblDrawerTotal";
            this.lblDrawerTotal.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDrawerTotal.Size=new System.Drawing.Size(146, 23);
            this.lblDrawerTotal.TabIndex=1;
            this.lblDrawerTotal.TextAlign=System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.BackColor=System.Drawing.SystemColors.Control;
            this.lblNotes.Appearance.Font=new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotes.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;
            this.lblNotes.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.lblNotes.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblNotes.BorderStyle=DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblNotes.Location=new System.Drawing.Point(133, 47);
            this.lblNotes.Name="lblNotes";
            this.lblNotes.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNotes.Size=new System.Drawing.Size(146, 23);
            this.lblNotes.TabIndex=3;
            this.lblNotes.TextAlign=System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblCurrencies
            // 
            this.lblCurrencies.Appearance.BackColor=System.Drawing.SystemColors.Control;
            this.lblCurrencies.Appearance.Font=new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrencies.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;
            this.lblCurrencies.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.lblCurrencies.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCurrencies.BorderStyle=DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblCurrencies.Location=new System.Drawing.Point(133, 83);
            this.lblCurrencies.Name="lblCurrencies";
            this.lblCurrencies.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCurrencies.Size=new System.Drawing.Size(146, 23);
            this.lblCurrencies.TabIndex=5;
            this.lblCurrencies.TextAlign=System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblCreditCards
            // 
            this.lblCreditCards.Appearance.BackColor=System.Drawing.SystemColors.Control;
            this.lblCreditCards.Appearance.Font=new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreditCards.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;
            this.lblCreditCards.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.lblCreditCards.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCreditCards.BorderStyle=DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblCreditCards.Location=new System.Drawing.Point(133, 119);
            this.lblCreditCards.Name="lblCreditCards";
            this.lblCreditCards.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCreditCards.Size=new System.Drawing.Size(146, 23);
            this.lblCreditCards.TabIndex=7;
            this.lblCreditCards.TextAlign=System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblVouchers
            // 
            this.lblVouchers.Appearance.BackColor=System.Drawing.SystemColors.Control;
            this.lblVouchers.Appearance.Font=new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVouchers.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;
            this.lblVouchers.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.lblVouchers.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblVouchers.BorderStyle=DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblVouchers.Location=new System.Drawing.Point(133, 155);
            this.lblVouchers.Name="lblVouchers";
            this.lblVouchers.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVouchers.Size=new System.Drawing.Size(146, 23);
            this.lblVouchers.TabIndex=9;
            this.lblVouchers.TextAlign=System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblCheques
            // 
            this.lblCheques.Appearance.BackColor=System.Drawing.SystemColors.Control;
            this.lblCheques.Appearance.Font=new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheques.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;
            this.lblCheques.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.lblCheques.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCheques.BorderStyle=DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblCheques.Location=new System.Drawing.Point(133, 191);
            this.lblCheques.Name="lblCheques";
            this.lblCheques.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCheques.Size=new System.Drawing.Size(146, 23);
            this.lblCheques.TabIndex=11;
            this.lblCheques.TextAlign=System.Drawing.ContentAlignment.TopLeft;
            // 
            // label1
            // 
            this.label1.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.label1.Appearance.TextOptions.WordWrap=DevExpress.Utils.WordWrap.Wrap;
            this.label1.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.label1.Location=new System.Drawing.Point(12, 9);
            this.label1.Name="label1";
            this.label1.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label1.Size=new System.Drawing.Size(116, 26);
            this.label1.TabIndex=0;
            this.label1.Text="Drawer Total";
            this.label1.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Near;
            this.label2.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.label2.Appearance.TextOptions.WordWrap=DevExpress.Utils.WordWrap.Wrap;
            this.label2.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.label2.Location=new System.Drawing.Point(12, 45);
            this.label2.Name="label2";
            this.label2.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label2.Size=new System.Drawing.Size(116, 26);
            this.label2.TabIndex=2;
            this.label2.Text="Notes and coins";
            this.label2.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Near;
            this.label3.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.label3.Appearance.TextOptions.WordWrap=DevExpress.Utils.WordWrap.Wrap;
            this.label3.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.label3.Location=new System.Drawing.Point(12, 81);
            this.label3.Name="label3";
            this.label3.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label3.Size=new System.Drawing.Size(116, 26);
            this.label3.TabIndex=4;
            this.label3.Text="Currencies";
            this.label3.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Near;
            this.label4.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.label4.Appearance.TextOptions.WordWrap=DevExpress.Utils.WordWrap.Wrap;
            this.label4.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.label4.Location=new System.Drawing.Point(12, 117);
            this.label4.Name="label4";
            this.label4.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label4.Size=new System.Drawing.Size(116, 26);
            this.label4.TabIndex=6;
            this.label4.Text="Credit Cards";
            this.label4.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Near;
            this.label5.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.label5.Appearance.TextOptions.WordWrap=DevExpress.Utils.WordWrap.Wrap;
            this.label5.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.label5.Location=new System.Drawing.Point(12, 153);
            this.label5.Name="label5";
            this.label5.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label5.Size=new System.Drawing.Size(116, 26);
            this.label5.TabIndex=8;
            this.label5.Text="Vouchers";
            this.label5.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Near;
            this.label6.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.label6.Appearance.TextOptions.WordWrap=DevExpress.Utils.WordWrap.Wrap;
            this.label6.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.label6.Location=new System.Drawing.Point(12, 189);
            this.label6.Name="label6";
            this.label6.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label6.Size=new System.Drawing.Size(116, 26);
            this.label6.TabIndex=10;
            this.label6.Text="Cheques";
            this.label6.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult=System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location=new System.Drawing.Point(194, 264);
            this.btnCancel.Name="btnCancel";
            this.btnCancel.Size=new System.Drawing.Size(104, 34);
            this.btnCancel.TabIndex=13;
            this.btnCancel.Text="Change values";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.DialogResult=System.Windows.Forms.DialogResult.OK;
            this.btnConfirm.Location=new System.Drawing.Point(84, 264);
            this.btnConfirm.Name="btnConfirm";
            this.btnConfirm.Size=new System.Drawing.Size(104, 34);
            this.btnConfirm.TabIndex=12;
            this.btnConfirm.Text="Confirm";
            // 
            // lblNotModifiable
            // 
            this.lblNotModifiable.Appearance.Font=new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotModifiable.Appearance.ForeColor=System.Drawing.Color.Red;
            this.lblNotModifiable.Appearance.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;
            this.lblNotModifiable.Appearance.TextOptions.VAlignment=DevExpress.Utils.VertAlignment.Center;
            this.lblNotModifiable.Appearance.TextOptions.WordWrap=DevExpress.Utils.WordWrap.Wrap;
            this.lblNotModifiable.AutoSizeMode=DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblNotModifiable.Location=new System.Drawing.Point(12, 224);
            this.lblNotModifiable.Name="lblNotModifiable";
            this.lblNotModifiable.Padding=new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNotModifiable.Size=new System.Drawing.Size(267, 26);
            this.lblNotModifiable.TabIndex=14;
            this.lblNotModifiable.Text="Drawer count can\'t be modified anymore";
            this.lblNotModifiable.TextAlign=System.Drawing.ContentAlignment.TopLeft;
            // 
            // bntCurrenciesDetails
            // 
            this.bntCurrenciesDetails.Location=new System.Drawing.Point(282, 82);
            this.bntCurrenciesDetails.Name="bntCurrenciesDetails";
            this.bntCurrenciesDetails.Size=new System.Drawing.Size(27, 24);
            this.bntCurrenciesDetails.TabIndex=15;
            this.bntCurrenciesDetails.Text="...";
            this.bntCurrenciesDetails.UseVisualStyleBackColor=true;
            this.bntCurrenciesDetails.Click+=new System.EventHandler(this.bntCurrenciesDetails_Click);
            // 
            // DrawerToleranceCheckForm
            // 
            this.AcceptButton=this.btnCancel;
            this.CancelButton=this.btnCancel;
            this.ClientSize=new System.Drawing.Size(311, 306);
            this.Controls.Add(this.bntCurrenciesDetails);
            this.Controls.Add(this.lblNotModifiable);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblCheques);
            this.Controls.Add(this.lblVouchers);
            this.Controls.Add(this.lblCreditCards);
            this.Controls.Add(this.lblCurrencies);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.lblDrawerTotal);
            this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox=false;
            this.MinimizeBox=false;
            this.Name="DrawerToleranceCheckForm";
            this.StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text="Drawer count tolerance check";
            this.Load+=new System.EventHandler(this.DrawerToleranceCheckForm_Load);
            this.ResumeLayout(false);
        }
        #region ==================== Controls
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDrawerTotal;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNotes;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCurrencies;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCreditCards;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVouchers;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCheques;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl label1;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl label2;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl label3;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl label4;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl label5;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl label6;
        /// <summary>
        /// Captioned "Change values"; closing with Cancel is how the user chooses to go back and
        /// edit the count.
        /// </summary>
        protected DevExpress.XtraEditors.SimpleButton btnCancel;
        protected DevExpress.XtraEditors.SimpleButton btnConfirm;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNotModifiable;
        protected System.Windows.Forms.Button bntCurrenciesDetails;
        #endregion ==================== Controls

        #endregion ==================== Designer Code
    }
}
