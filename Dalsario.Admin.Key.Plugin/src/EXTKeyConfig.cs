/*
 * Extends the admin host with extra settings and key types once Register has stored the plugin
 * manager and main form and subscribed two handlers. When a VouchersForm is initialized,
 * PM_OnFormBaseInitialized reads the form's non-public tabControl field by reflection and appends
 * a page with one text editor tied to a database field through the form's dbController. When a
 * SystemParametersForm is initialized, the same reflection path appends a page with two voucher
 * combos, a payment combo and a checkbox, each tied to its own field. On each keyboard definition
 * event, PM_OnKeyboardDefined appends nineteen key types with IDs 90017 to 90035. Controls are
 * created anew on each matching initialization, so the fields always point at the controls of the
 * most recent form of that kind.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Server;
using IPlugin = QUAVORIX.Admin.Plugins.IPlugin;
using DevExpress.XtraEditors;
using System.Runtime.Remoting.Services;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace Dalsario.Admin.Key.PlugIn
{
    /// <summary>
    /// The host talks to this class only through Register; all later work happens inside the two
    /// subscribed event handlers, so nothing here runs until the plugin manager raises those
    /// events.
    /// </summary>
    class EXTKeyConfig : IPlugin
    {
        #region class variables

        //this section is to put all the global variables that will be used

        private bool bVERSIONE_CORRETTA = false;

        private QUAVORIX.Admin.Components.DbCheckEdit dbCheckEditLic;

         #endregion
        #region member variables

        /// <summary>
        /// The fields from here to label2 hold the controls built for the voucher form page; they
        /// are reassigned each time a VouchersForm is initialized.
        /// </summary>
        DevExpress.XtraTab.XtraTabPage tabARG;
        protected System.Windows.Forms.GroupBox groupBoxGift;
        private System.Windows.Forms.Label label5Gift;
        private System.Windows.Forms.Label label6Gift;
        private QUAVORIX.Admin.Components.DbTextEdit edGiorniGift;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbPagamentoGift;
        DevExpress.XtraTab.XtraTabPage xtraTabUPB;
        private QUAVORIX.Admin.Components.DbComboBox cbRefundVoucher;
        private QUAVORIX.Admin.Components.GridDateEditor dateEditor;
        private QUAVORIX.Admin.Components.DbTextEdit edMaxRefundAmount;
        private QUAVORIX.Admin.Components.DbTextEdit edMinRefundAmount;
        private DevExpress.XtraGrid.GridControl grdVoucherMan;
        private DevExpress.XtraGrid.GridControl grdVoucherManUsage;
        private System.Windows.Forms.Label lblMaxRefundAmount;
        private System.Windows.Forms.Label lblMinRefundAmount;
        private System.Windows.Forms.Label lblRefundVoucher;
        DevExpress.XtraTab.XtraTabPage tabPageTicketRest;
        QUAVORIX.Admin.TransactionsForm trnForm;
        private DevExpress.XtraGrid.Views.Grid.GridView vwVoucherMan;
        private DevExpress.XtraGrid.Views.Grid.GridView vwVoucherManUsage;
        private QUAVORIX.Admin.Components.DbTextEdit dbTextEdit2;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// The fields in this group are created in the SystemParametersForm branch; only those
        /// added to xtraTabUPB or groupBox3 end up on screen.
        /// </summary>
        protected System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2_;
        private QUAVORIX.Admin.Components.DbComboBox dbComboBox1;
        private System.Windows.Forms.Label label3_;
        private QUAVORIX.Admin.Components.DbComboBox dbcboPagamenti;
       
        private System.Windows.Forms.Label label4_;
        private QUAVORIX.Admin.Components.DbComboBox dbComboBox2;

        private QUAVORIX.Admin.Components.DbCheckEdit dbchkDalsarioMeaOffline;

        protected System.Windows.Forms.GroupBox groupBox3;
        protected System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label5_;
        private System.Windows.Forms.Label label6_;
        private QUAVORIX.Admin.Components.DbTextEdit edGiorni;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbPagamento;
        protected DevExpress.XtraEditors.SimpleButton btnLoadTemplate;

        private QUAVORIX.Admin.Components.DbTextEdit dbTextEdit1Gift;
        protected DevExpress.XtraEditors.SimpleButton simpleButton1Gift;
        private System.Windows.Forms.Label label10Gift;
        VouchersForm oForm;
        /// <summary>
        /// Holds the last VouchersForm seen; a later initialization overwrites it, and it is read
        /// only within the same handler call.
        /// </summary>
        private QUAVORIX.Admin.VouchersForm oVouchersForm;
        private QUAVORIX.Admin.SystemParametersForm oSystemParametersForm;
               


        #endregion

        #region IPlugin Members

        #region Private Members

        IChannel channel;
        string currentConnectionString;
        DbAccess server = null;
        public string sDbAlias;
        public string sStrConn;

       #endregion

        /// <summary>
        /// Both are set only by Register and stay null until Register is called.
        /// </summary>
        PluginManager PM_;
        MainForm mainForm_;

        /// <summary>
        /// Must run before any form or keyboard event is raised, or the handlers never see it. Each
        /// call adds another subscription, so a second call would make each handler run twice per
        /// event, adding the pages and key types twice. Always returns true.
        /// </summary>
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            this.PM_ = PM;
            this.mainForm_ = mainForm;
            // The keyboard handler only fills the list passed in; it does not read PM_ or
            // mainForm_.
            PM.OnKeyboardDefined += new KeyboardDefinedEvent(PM_OnKeyboardDefined);
            PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            return true;

        }

        int nIndexElab = 0;

        private QUAVORIX.Admin.TillsForm oTillsForm;

        /// <summary>
        /// Called for every form the host initializes; only the two form types tested below get
        /// extra controls, any other form passes through unchanged.
        /// </summary>
        private void PM_OnFormBaseInitialized(FormBase form)
        {
            // VouchersForm is tested first, so a form that is both kinds would take only this
            // branch.
            if (form is VouchersForm)
            {
                tabARG = new DevExpress.XtraTab.XtraTabPage();
                form.GetControlByName("tabControl");

                oVouchersForm = (VouchersForm)form;

                // GetType gives the runtime type and the flags ask for a non-public instance field
                // named tabControl; a private field declared only on a base class is not found
                // this way. A missing field makes InvokeMember throw, and a field of another type
                // makes the cast throw, and neither is caught in this handler.
                var _tabControl = (XtraTabControl)oVouchersForm.GetType().InvokeMember("tabControl", System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, oVouchersForm, null);
             
                // Sets header visibility to the control's default rather than an explicit true or
                // false.
                _tabControl.ShowTabHeader = DefaultBoolean.Default;

                _tabControl.TabPages.Add(tabARG);

                // SetChildIndex changes the page's place among the tab control's child controls
                // (its z-order); the page's position in TabPages, where Add put it last, is a
                // separate order.
                _tabControl.Controls.SetChildIndex(tabARG, 0);

                dbTextEdit2 = new QUAVORIX.Admin.Components.DbTextEdit();
                label2 = new System.Windows.Forms.Label();

                // Controls are added to the page before their properties are set; the order of
                // these two steps does not change the result because the properties are set on the
                // same instances.
                this.tabARG.Controls.Add(this.dbTextEdit2);              
                this.tabARG.Controls.Add(this.label2);


                this.tabARG.Name = "xtraTabARG";               
                this.tabARG.Size = new System.Drawing.Size(703, 472);

                // The system parameters page below uses the same caption, so both added tabs read
                // "Argentea".
                this.tabARG.Text = "Argentea";


                // 
                // dbTextEdit2
                // 

                this.dbTextEdit2.DbController = form.dbController;
                // The editor reads and writes this field through the form's own dbController, so
                // its value follows the record that form loads and saves.
                this.dbTextEdit2.DbFieldName = "DALSARIO_MEA_ISSUER";
                this.dbTextEdit2.EditValue = "";
                // Links the label to the editor through the component's Label property; the label
                // still has to be added to the page separately, as done above.
                this.dbTextEdit2.Label = this.label2;
                this.dbTextEdit2.Location = new System.Drawing.Point(263,32);
                this.dbTextEdit2.Name = "dbTextEdit2";
                this.dbTextEdit2.Size = new System.Drawing.Size(112, 22);
                this.dbTextEdit2.TabIndex = 21;
                // 
                // label2
                // 
                this.label2.Location = new System.Drawing.Point(29, 36);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(115, 31);
                this.label2.TabIndex = 20;
                this.label2.Text = "Circuito Vouchers";
            }
           
            else if (form is SystemParametersForm)
            {
                // Same sequence as the voucher branch: keep the form, build controls, locate the
                // private tab control, add the page, then configure each control.
                form.GetControlByName("tabControl");
                oSystemParametersForm = (SystemParametersForm)form;

                this.groupBox2 = new System.Windows.Forms.GroupBox();
               
                this.xtraTabUPB = new DevExpress.XtraTab.XtraTabPage();
               
                this.groupBox4 = new System.Windows.Forms.GroupBox();
                this.edGiorni = new QUAVORIX.Admin.Components.DbTextEdit();
                this.cbPagamento = new QUAVORIX.Admin.Components.DbSearchComboBox();
                this.label5_ = new System.Windows.Forms.Label();
                this.label6_ = new System.Windows.Forms.Label();

                this.groupBox3 = new System.Windows.Forms.GroupBox();
                this.label2_ = new System.Windows.Forms.Label();
                this.dbComboBox1 = new QUAVORIX.Admin.Components.DbComboBox();
                this.label4_ = new System.Windows.Forms.Label();
                this.dbComboBox2 = new QUAVORIX.Admin.Components.DbComboBox();

                this.dbchkDalsarioMeaOffline = new QUAVORIX.Admin.Components.DbCheckEdit();
            
                this.label3_ = new System.Windows.Forms.Label();

                this.dbcboPagamenti = new QUAVORIX.Admin.Components.DbComboBox();

                // Same reflective lookup as above, with the same exceptions if the field is absent
                // or of another type.
                var _tabControl = (XtraTabControl)oSystemParametersForm.GetType().InvokeMember("tabControl", System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, oSystemParametersForm, null);
                _tabControl.TabPages.Add(xtraTabUPB);

                // As above, this only moves the page in the child-control order, not in TabPages.
                _tabControl.Controls.SetChildIndex(xtraTabUPB, 0);

                // Only these four controls sit directly on the page; the two labels and two combos
                // inside groupBox3 are added to the group box below, and their Location values are
                // relative to it.
                this.xtraTabUPB.Controls.Add(this.groupBox3);
                this.xtraTabUPB.Controls.Add(this.dbchkDalsarioMeaOffline);
                this.xtraTabUPB.Controls.Add(this.label3_);
                this.xtraTabUPB.Controls.Add(this.dbcboPagamenti);

                this.xtraTabUPB.Name = "xtraTabUPB";                
                this.xtraTabUPB.Size = new System.Drawing.Size(703, 472);
                // Same caption as the voucher page; the Name differs so each page can be told
                // apart by name.
                this.xtraTabUPB.Text = "Argentea";
               
                // 
                //(INIZIO) groupBox3 - Abilitazione BUONO 
                // 

                this.groupBox3.Controls.Add(this.label2_);
                // Label and combo pairs share a row: label2_ at y 36 and dbComboBox1 at y 32,
                // label4_ at y 76 and dbComboBox2 at y 73.
                this.groupBox3.Controls.Add(this.dbComboBox1);

                this.groupBox3.Controls.Add(this.label4_);
                this.groupBox3.Controls.Add(this.dbComboBox2);

                this.groupBox3.Location = new System.Drawing.Point(14, 93);
                this.groupBox3.Name = "groupBox3";
                this.groupBox3.Size = new System.Drawing.Size(535, 123);
                this.groupBox3.TabIndex = 45;
                this.groupBox3.TabStop = false;
                this.groupBox3.Text = "Abilitazione Buono";


                // 
                // label2_
                // 

                this.label2_.Location = new System.Drawing.Point(29, 36);
                // The Name is "label2" while the field is label2_, and label3_ and label4_ follow
                // the same pattern; look controls up by these Name strings, not by field names.
                this.label2_.Name = "label2";
                this.label2_.Size = new System.Drawing.Size(213, 25);
                this.label2_.TabIndex = 32;
                this.label2_.Text = "Ticket pagamento Buono Argentea";
                // 
                // dbComboBox1
                // 
                this.dbComboBox1.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM vouchers",
        "ORDER BY code"};
                // The fill query returns the id first and a display text second, built with SQL ||
                // as code cast to VARCHAR(30), a space, then description; a row with code 12 and
                // description Meal shows "12 Meal". Rows come ordered by code.
                this.dbComboBox1.DbController = form.dbController;
                // Stores the choice in the DALSARIO_MEA_VOUCHER_UPB_ID field; dbComboBox2 uses the
                // same vouchers query but a different field, so the two settings are independent.
                this.dbComboBox1.DbFieldName = "DALSARIO_MEA_VOUCHER_UPB_ID";
                this.dbComboBox1.EditValue = "";
                this.dbComboBox1.Location = new System.Drawing.Point(263, 32);
                this.dbComboBox1.Name = "dbComboBox1";
                // Adds the standard drop-down arrow button to the editor; without it the list has
                // no button to open it.
                this.dbComboBox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
                // Lets the user resize the drop-down list at run time.
                this.dbComboBox1.Properties.PopupSizeable = true;
                this.dbComboBox1.Size = new System.Drawing.Size(247, 20);
                this.dbComboBox1.TabIndex = 31;

                // 
                // label4_
                // 

                this.label4_.Location = new System.Drawing.Point(29, 76);
                this.label4_.Name = "label4";
                this.label4_.Size = new System.Drawing.Size(213, 25);
                this.label4_.TabIndex = 34;
                this.label4_.Text = "Ticket pagamento Buono manuale";
                // 
                // dbComboBox2
                // 
                this.dbComboBox2.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM vouchers",
        "ORDER BY code"};
                // Same vouchers source as dbComboBox1, saved to DALSARIO_MEA_VOUCHER_ID instead.
                this.dbComboBox2.DbController = form.dbController;
                this.dbComboBox2.DbFieldName = "DALSARIO_MEA_VOUCHER_ID";
                this.dbComboBox2.EditValue = "";
                this.dbComboBox2.Location = new System.Drawing.Point(263, 73);
                this.dbComboBox2.Name = "dbComboBox2";
                this.dbComboBox2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
                this.dbComboBox2.Properties.PopupSizeable = true;
                this.dbComboBox2.Size = new System.Drawing.Size(247, 20);
                this.dbComboBox2.TabIndex = 33;

                //(FINE) groupBox3 - Abilitazione BUONO CHIARO 



                // 
                // dbchkDalsarioMeaOffline
                // 
                this.dbchkDalsarioMeaOffline.DbController = form.dbController;
                // Sits directly on the page between the payment combo at y 18 and groupBox3 at y
                // 93.
                this.dbchkDalsarioMeaOffline.DbFieldName = "DALSARIO_MEA_OFFLINE";
                this.dbchkDalsarioMeaOffline.Location = new System.Drawing.Point(254, 57);
                this.dbchkDalsarioMeaOffline.Name = "dbchkDalsarioMeaOffline";
                this.dbchkDalsarioMeaOffline.Properties.Caption = "Buono Chiaro anche OffLine";
                this.dbchkDalsarioMeaOffline.Size = new System.Drawing.Size(249, 19);
                this.dbchkDalsarioMeaOffline.TabIndex = 44;

                // 
                // label3_
                // 
                this.label3_.Location = new System.Drawing.Point(22, 18);
                this.label3_.Name = "label3";
                this.label3_.Size = new System.Drawing.Size(213, 25);
                this.label3_.TabIndex = 30;
                this.label3_.Text = "Pagamento Buono";
                // 
                // dbcboPagamenti
                // 
                this.dbcboPagamenti.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM payments",
        "ORDER BY code"};
                // Unlike the two voucher combos, this one lists rows from payments and stores the
                // chosen one in DALSARIO_MEA_PAYMENT_ID.
                this.dbcboPagamenti.DbController = form.dbController;
                this.dbcboPagamenti.DbFieldName = "DALSARIO_MEA_PAYMENT_ID";
                this.dbcboPagamenti.EditValue = "";
                this.dbcboPagamenti.Location = new System.Drawing.Point(256, 18);
                this.dbcboPagamenti.Name = "dbcboPagamenti";
                this.dbcboPagamenti.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
                this.dbcboPagamenti.Properties.PopupSizeable = true;
                this.dbcboPagamenti.Size = new System.Drawing.Size(247, 20);
                this.dbcboPagamenti.TabIndex = 29;

    
            }
  

          
        }
        
        /// <summary>
        /// All nineteen Add calls share one try block, so an exception partway leaves the entries
        /// added before it in the list and skips the rest.
        /// </summary>
        void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            try
            {
				string sDescription = @"ARGENTEA CLOSING";
                // Each entry reassigns both locals and then adds a new KeyType; copying a block
                // without changing nID would add a second entry with the previous ID. IDs run
                // without gaps from 90017 to 90035.
                int nID = 90017;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));


                sDescription = @"Clear Ticket Recharge";
                nID = 90018;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Electronic Ticket Recharge";
                nID = 90019;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea reprbill";
                nID = 90020;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Check invoices";
                nID = 90021;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Check and regeneration invoices";
                nID = 90022;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea Request pos totals";
                nID = 90023;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                //PLUGIN Buono PastoElettronico
                sDescription = @"Argentea BC";
                // The entries from here to 90032 form the BC and BPE group, with load, rapid load,
                // closing, totals and realignment operations.
                nID = 90024;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea BPE";
                nID = 90025;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea Load BC";
                nID = 90026;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea Load BPE";
                nID = 90027;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea Rapid Load BC";
                nID = 90028;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea closings BPE";
                nID = 90029;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea Totals BPE";
                nID = 90030;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea realignment BC";
                nID = 90031;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Argentea realignment BPE";
                nID = 90032;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Transfer Balance";
                nID = 90033;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));

                sDescription = @"Begin Card Read";
                nID = 90034;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));


                // The last ID in use is 90035; a new entry placed after it would take 90036 to
                // keep the sequence unbroken.
                sDescription = @"Mercurio FEL";
                nID = 90035;
                keyParameters.Add(new QUAVORIX.Admin.KeyType(nID, sDescription));
               
               
            }
            catch (System.Exception ex)
            {
                // The exception is only logged and not rethrown, so the host goes on with whatever
                // entries were added before the failure.
                QUAVORIX.Core.Debug.Trace.LogException(ex);
              
            }
        }

        /// <summary>
        /// Register does not subscribe this method, so it never runs through the plugin manager.
        /// </summary>
        void PM_OnPermissionsDefined()
        {

        }
        #endregion
    }
}
