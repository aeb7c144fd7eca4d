/*
 * A form with one tab page that holds a labelled combo box for the DEBITOR_PAYMENT_BEHAVIOR field,
 * whose three entries carry the values 0, 1 and 2. InitializeComponent builds the layout inside
 * the inherited pnlControls and hooks the inherited dbController's AfterSetupControls event, which
 * fills the combo, and Load translates the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace Plugin.Api.Admin
{
    public class DebitorPaymentBehaviorForm : FormBase
    {
        private IContainer components;
        #region UI Components
        protected DevExpress.XtraTab.XtraTabControl tabParameters;
        protected DevExpress.XtraTab.XtraTabPage debitBehaviorPage;

        protected QUAVORIXLabelControl lblDebitBehavior;
        protected DbComboBox cbDebitBehavior;
        #endregion
        public DebitorPaymentBehaviorForm()
        {
            this.InitializeComponent();            
        }        

        private void DebitorPaymentBehaviorForm_Load(object sender, EventArgs e)
        {
            // Translation runs only at run time, not when the form is hosted in the designer.
            if(!DesignMode)
            {              
                Globals.TranslateForm(this);               
            }
        }

        /// <summary>
        /// Runs when dbController raises AfterSetupControls, so the items are added only after the
        /// controller has set up its controls.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            SetupDebitorPaymentBehaviors();
        }

        private void SetupDebitorPaymentBehaviors()
        {
            cbDebitBehavior.Properties.Items.Add(Trl.T("Standard"), 0, -1);
            cbDebitBehavior.Properties.Items.Add(Trl.T("Only this payment in transaction"), 1, -1);
            cbDebitBehavior.Properties.Items.Add(Trl.T("Other software debitor"), 2, -1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layouts are suspended and BeginInit is called before any property is set, and EndInit
        /// and ResumeLayout(false) come last, so the settings are applied together; the
        /// AfterSetupControls and Load handlers are also attached here.
        /// </summary>
        private void InitializeComponent()
        {
            tabParameters = new DevExpress.XtraTab.XtraTabControl();
            debitBehaviorPage = new DevExpress.XtraTab.XtraTabPage();         
            lblDebitBehavior = new QUAVORIXLabelControl();
            cbDebitBehavior = new DbComboBox();
            ((System.ComponentModel.ISupportInitialize)(pnlControls)).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tabParameters)).BeginInit();
            tabParameters.SuspendLayout();          
            debitBehaviorPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbDebitBehavior.Properties)).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(tabParameters);
            pnlControls.Size = new System.Drawing.Size(682, 561);
            dbController.AfterSetupControls += new SimpleEvent(dbController_AfterSetupControls);
            // 
            // tabParameters
            // 
            tabParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            tabParameters.Location = new System.Drawing.Point(2, 2);
            tabParameters.Name = "tabParameters";
            tabParameters.SelectedTabPage = debitBehaviorPage;
            tabParameters.Size = new System.Drawing.Size(678, 557);
            tabParameters.TabIndex = 2;
            tabParameters.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            debitBehaviorPage});        

            // 
            // debitBehaviorPage
            // 
            debitBehaviorPage.Controls.Add(lblDebitBehavior);
            debitBehaviorPage.Controls.Add(cbDebitBehavior);
            debitBehaviorPage.Name = "debitBehaviorPage";
            debitBehaviorPage.Size = new System.Drawing.Size(676, 532);
            debitBehaviorPage.Text = "Debit payment behavior";
            // 
            // lblDebitBehavior
            // 
            lblDebitBehavior.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblDebitBehavior.Appearance.Options.UseBackColor = true;
            lblDebitBehavior.Appearance.Options.UseTextOptions = true;
            lblDebitBehavior.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDebitBehavior.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDebitBehavior.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblDebitBehavior.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDebitBehavior.Location = new System.Drawing.Point(16, 21);
            lblDebitBehavior.Name = "lblDebitBehavior";
            lblDebitBehavior.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDebitBehavior.Size = new System.Drawing.Size(90, 26);
            lblDebitBehavior.TabIndex = 1;
            lblDebitBehavior.Text = "Behavior";
            lblDebitBehavior.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;         
            // 
            // cbDebitBehavior
            // 
            cbDebitBehavior.ComboFillSql = null;
            cbDebitBehavior.DbController = dbController;
            cbDebitBehavior.DbFieldName = "DEBITOR_PAYMENT_BEHAVIOR";
            cbDebitBehavior.EditValue = "";
            cbDebitBehavior.LabelControl = lblDebitBehavior;
            cbDebitBehavior.Location = new System.Drawing.Point(112, 25);
            cbDebitBehavior.Name = "cbDebitBehavior";
            cbDebitBehavior.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});        
            cbDebitBehavior.Properties.PopupSizeable = true;
            cbDebitBehavior.Size = new System.Drawing.Size(242, 20);
            cbDebitBehavior.TabIndex = 2;
            // 
            // DebitorPaymentBehaviorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(884, 561);
            Name = "DebitorPaymentBehaviorForm";
            this.Text = "DebitorPaymentBehaviorForm";
            this.Load += new System.EventHandler(DebitorPaymentBehaviorForm_Load);
            this.Controls.SetChildIndex(this.pnlControls, 0);
            ((System.ComponentModel.ISupportInitialize)(pnlControls)).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tabParameters)).EndInit();
            tabParameters.ResumeLayout(false);            
            debitBehaviorPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbDebitBehavior.Properties)).EndInit();
            ResumeLayout(false);
        }
    }
}
