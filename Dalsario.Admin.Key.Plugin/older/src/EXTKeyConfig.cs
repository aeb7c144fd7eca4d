/*
 * Extends the admin application through a plugin entry point: DalsarioReg stores the plugin
 * manager and main form, then subscribes two handlers to the manager's events. When a form
 * finishes base initialization, one handler checks the form's type. For the voucher, payment and
 * system-parameter forms, it reads the form's private tabControl field by reflection and adds an
 * "Argentea" tab whose editors bind extra DALSARIO_* columns through that form's own dbController.
 * When the keyboard is defined, the other handler appends nineteen key types, numbered 90017 to
 * 90035, to the supplied list. The control fields are shared state that is overwritten with new
 * instances on each matching form initialization.
 */
using System;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Core.Debug;
using QUAVORIX.Admin.Components;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Reflection;

using System.Runtime;


using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

#pragma warning disable 1591

namespace Dalsario.Admin.Key.PlugIn
{
    public class EXTKeyConfig : Dalsario.Admin.MexAddIn.IMexAddIn
    {
        /// <summary>
        /// Each matching form initialization assigns these fields new instances. After a second
        /// form of the same type is initialized, they point at the newest form's controls, and
        /// nothing here keeps a reference to the earlier ones.
        /// </summary>
        Label lblHybridPayType;
        DbComboBox cbHybridPayType;
        XtraTabPage tabARG;
        XtraTabPage tabARG_;
        XtraTabPage xtraTabUPB;
        DbTextEdit dbTextEdit2;
        Label label2;
        protected GroupBox groupBox2;
        Label label2_;
        DbComboBox dbComboBox1;
        Label label3_;
        DbComboBox dbcboPagamenti;
        Label label4_;
        DbComboBox dbComboBox2;
        DbCheckEdit dbchkDalsarioMeaOffline;
        protected GroupBox groupBox3;
        protected GroupBox groupBox4;
        Label label5_;
        Label label6_;
        DbTextEdit edGiorni;
        DbSearchComboBox cbPagamento;
        VouchersForm oVouchersForm;
        SystemParametersForm oSystemParametersForm;
        /// <summary>
        /// Set only in DalsarioReg; both stay null until that method runs, and the handlers are
        /// attached only there.
        /// </summary>
        PluginManager PM_ = null;
        MainForm mainForm_ = null;
        PaymentsForm oPaymentsForm;
        DbTextEdit edit1;
        Label lbl1;
        /// <summary>
        /// Must be called before the forms initialize or the keyboard is defined, or neither
        /// handler runs. Calling it twice subscribes each handler twice, because C# events keep
        /// duplicates, so every form would get two extra tabs and every key would be added twice.
        /// </summary>
        public void DalsarioReg(QUAVORIX.Admin.Plugins.PluginManager PM, MainForm mainForm)
        {
            PM_ = PM;
            mainForm_ = mainForm;
            this.PM_.OnKeyboardDefined += new KeyboardDefinedEvent(PM_OnKeyboardDefined);
            PM_.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
        }
        /// <summary>
        /// Uses separate if blocks rather than else-if, so a form is checked against all three
        /// types. It gets the tab for whichever type matches.
        /// </summary>
        private void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is VouchersForm)
            {
                tabARG = new XtraTabPage();
                form.GetControlByName("tabControl");
                oVouchersForm = (VouchersForm)form;
                // Reads the non-public instance field named tabControl through Type.InvokeMember
                // with GetField. If that field does not exist, reflection throws
                // (MissingFieldException), and this voucher branch has no try/catch, so the
                // exception leaves the handler.
                XtraTabControl xt = (XtraTabControl)oVouchersForm.GetType().InvokeMember("tabControl",
        System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.NonPublic |
        System.Reflection.BindingFlags.Instance, null, oVouchersForm, null);
                // DefaultBoolean.Default lets the tab control fall back to its own default header
                // visibility instead of forcing a fixed value.
                xt.ShowTabHeader = DevExpress.Utils.DefaultBoolean.Default;
                xt.TabPages.Add(tabARG);
                // Moves the new page to index 0 of the tab control's child controls, which is the
                // front of the Windows Forms z-order.
                xt.Controls.SetChildIndex(tabARG, 0);

                // The editor is linked to label2 through its Label property, so both are created
                // before either is configured.
                dbTextEdit2 = new DbTextEdit();
                label2 = new Label();
                tabARG.Controls.Add(dbTextEdit2);
                tabARG.Controls.Add(label2);
                tabARG.Name = "xtraTabARG";
                tabARG.Size = new System.Drawing.Size(703, 472);
                tabARG.Text = "Argentea";
                //
                // dbTextEdit2
                //
                dbTextEdit2.DbController = form.dbController;
                // Binds the text box to the voucher record's DALSARIO_MEA_ISSUER column via the
                // form's own controller, so it loads and saves with the record.
                dbTextEdit2.DbFieldName = "DALSARIO_MEA_ISSUER";
                dbTextEdit2.EditValue = "";
                dbTextEdit2.Label = label2;
                dbTextEdit2.Location = new System.Drawing.Point(263, 32);
                dbTextEdit2.Name = "dbTextEdit2";
                dbTextEdit2.Size = new System.Drawing.Size(112, 22);
                dbTextEdit2.TabIndex = 21;
                //
                // label2
                //
                label2.Location = new System.Drawing.Point(29, 36);
                label2.Name = "label2";
                label2.Size = new System.Drawing.Size(115, 31);
                label2.TabIndex = 20;
                label2.Text = "Circuito Vouchers";
            }
            // All of this branch runs inside try/catch. A reflection failure or a cast failure is
            // traced, and the handler then returns without adding the rest of the tab.
            if (form is PaymentsForm)
            {
                try
                {
                    oPaymentsForm = (PaymentsForm)form;
                    // Reflection on pnlControls throws just like tabControl if that field is
                    // missing. In that case the catch stops the branch before any tab is added.
                    PanelControl pnl = (PanelControl)oPaymentsForm.GetType().InvokeMember("pnlControls",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance, null, oPaymentsForm, null);
                    tabARG_ = new XtraTabPage();
                    form.GetControlByName("tabControl");
                    oPaymentsForm = (PaymentsForm)form;
                    XtraTabControl xt = (XtraTabControl)oPaymentsForm.GetType().InvokeMember("tabControl",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance, null, oPaymentsForm, null);
                    xt.ShowTabHeader = DevExpress.Utils.DefaultBoolean.Default;
                    xt.TabPages.Add(tabARG_);
                    xt.Controls.SetChildIndex(tabARG_, 0);

                    // The hybrid payment-type selector is bound to the DALSARIO_HYBRID_PAY column
                    // of the payment record being edited.
                    cbHybridPayType = new QUAVORIX.Admin.Components.DbComboBox();
                    lblHybridPayType = new System.Windows.Forms.Label();
                    tabARG_.Controls.Add(cbHybridPayType);
                    tabARG_.Controls.Add(lblHybridPayType);
                    tabARG_.Name = "xtraTabARG_";
                    tabARG_.Size = new System.Drawing.Size(703, 472);
                    tabARG_.Text = "Argentea";

                    lblHybridPayType.Location = new System.Drawing.Point(16, 20);
                    lblHybridPayType.Name = "lblHybridPayType";
                    lblHybridPayType.Size = new System.Drawing.Size(100, 52);
                    lblHybridPayType.TabIndex = 3;
                    lblHybridPayType.Text = "Tipo pagamento Hybrid";
                    cbHybridPayType.ComboFillSql = null;
                    cbHybridPayType.DbController = oPaymentsForm.dbController;
                    cbHybridPayType.DbFieldName = "DALSARIO_HYBRID_PAY";
                    cbHybridPayType.EditValue = "dbComboBox1";
                    cbHybridPayType.Label = lblHybridPayType;
                    cbHybridPayType.Location = new System.Drawing.Point(125, 20);
                    cbHybridPayType.Name = "cbHybridPayType";
                    cbHybridPayType.Properties.PopupSizeable = true;
                    cbHybridPayType.Size = new System.Drawing.Size(135, 22);
                    cbHybridPayType.TabIndex = 4;
                    // The only selectable entry is "Coverflex Hybrid" with value 1; that value is
                    // what gets bound to DALSARIO_HYBRID_PAY. ComboFillSql is null, so the list
                    // comes only from these items.
                    cbHybridPayType.Properties.Items.AddRange(new object[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Coverflex Hybrid", 1, -1)});
                }
                catch (System.Exception ex)
                {
                    // Only the exception message is kept, prefixed with a fixed marker, and passed
                    // to Trace.Trc. The stack trace is not recorded here, unlike the
                    // Trace.LogException call in the keyboard handler.
                    Trace.Trc("DALSARIO HYBRID PAY ERROR " + ex.Message);
                }
            }
            // Builds a tab with four bound editors. Three of them are inside the page directly
            // (payment combo, its label, offline checkbox), and the two voucher combos are grouped
            // in groupBox3. This branch has no try/catch, so a reflection failure propagates.
            if (form is SystemParametersForm)
            {
                {
                    form.GetControlByName("tabControl");
                    oSystemParametersForm = (SystemParametersForm)form;
                    groupBox2 = new GroupBox();
                    xtraTabUPB = new XtraTabPage();
                    groupBox4 = new GroupBox();
                    edGiorni = new DbTextEdit();
                    cbPagamento = new DbSearchComboBox();
                    label5_ = new Label();
                    label6_ = new Label();
                    groupBox3 = new GroupBox();
                    label2_ = new Label();
                    dbComboBox1 = new DbComboBox();
                    label4_ = new Label();
                    dbComboBox2 = new DbComboBox();
                    dbchkDalsarioMeaOffline = new DbCheckEdit();
                    label3_ = new Label();
                    dbcboPagamenti = new DbComboBox();
                    // All the controls are created before this lookup. If the field read throws,
                    // none of them get attached, but the fields already hold the new, unparented
                    // instances.
                    XtraTabControl xt = (XtraTabControl)oSystemParametersForm.GetType().InvokeMember("tabControl",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance, null, oSystemParametersForm, null);

                    XtraTabControl xtControl = xt;
                    // Adds the page before its children are built; the children are attached near
                    // the end of this block.
                    xtControl.TabPages.Add(xtraTabUPB);
                    xtControl.Controls.SetChildIndex(xtraTabUPB, 0);

                    //
                    // groupBox3
                    //
                    groupBox3.Controls.Add(label2_);
                    // groupBox3 spans y 93 to 216 on the tab, below the payment combo and the
                    // offline checkbox, which sit at y 18 and y 57.
                    groupBox3.Controls.Add(dbComboBox1);
                    groupBox3.Controls.Add(label4_);
                    groupBox3.Controls.Add(dbComboBox2);
                    groupBox3.Location = new System.Drawing.Point(14, 93);
                    groupBox3.Name = "groupBox3";
                    groupBox3.Size = new System.Drawing.Size(535, 123);
                    groupBox3.TabIndex = 45;
                    groupBox3.TabStop = false;
                    groupBox3.Text = "Abilitazione Buono";
                    //
                    // label2_
                    //
                    label2_.Location = new System.Drawing.Point(29, 36);
                    label2_.Name = "label2";
                    label2_.Size = new System.Drawing.Size(213, 25);
                    label2_.TabIndex = 32;
                    label2_.Text = "Ticket pagamento Buono Argentea";
                    //
                    // dbComboBox1
                    //
                    dbComboBox1.ComboFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
            "FROM vouchers",
                "ORDER BY code"};
                    // The fill query above returns an id column and a label made by concatenating
                    // the code (cast to VARCHAR(30)), a space and the description. For example,
                    // code 12 and description "Ticket" show as "12 Ticket", and the rows are
                    // ordered by code. The id is what gets stored.
                    dbComboBox1.DbController = form.dbController;
                    // Holds the voucher id chosen for the Argentea voucher payment on the
                    // system-parameters record.
                    dbComboBox1.DbFieldName = "DALSARIO_MEA_VOUCHER_UPB_ID";
                    dbComboBox1.EditValue = "";
                    dbComboBox1.Location = new System.Drawing.Point(263, 32);
                    dbComboBox1.Name = "dbComboBox1";
                    // Adds an extra editor button with the predefined Delete glyph next to the
                    // dropdown.
                    dbComboBox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
                    dbComboBox1.Properties.PopupSizeable = true;
                    dbComboBox1.Size = new System.Drawing.Size(247, 20);
                    dbComboBox1.TabIndex = 31;
                    //
                    // label4_
                    //
                    label4_.Location = new System.Drawing.Point(29, 76);
                    label4_.Name = "label4";
                    label4_.Size = new System.Drawing.Size(213, 25);
                    label4_.TabIndex = 34;
                    label4_.Text = "Ticket pagamento Buono manuale";
                    //
                    // dbComboBox2
                    //
                    dbComboBox2.ComboFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
            "FROM vouchers",
                "ORDER BY code"};
                    dbComboBox2.DbController = form.dbController;
                    // Uses the same voucher query as dbComboBox1 but stores into a different
                    // column, DALSARIO_MEA_VOUCHER_ID, for the manual voucher payment.
                    dbComboBox2.DbFieldName = "DALSARIO_MEA_VOUCHER_ID";
                    dbComboBox2.EditValue = "";
                    dbComboBox2.Location = new System.Drawing.Point(263, 73);
                    dbComboBox2.Name = "dbComboBox2";
                    dbComboBox2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
                    dbComboBox2.Properties.PopupSizeable = true;
                    dbComboBox2.Size = new System.Drawing.Size(247, 20);
                    dbComboBox2.TabIndex = 33;
                    // 
                    // dbchkDalsarioMeaOffline
                    // 
                    dbchkDalsarioMeaOffline.DbController = form.dbController;
                    // Bound to DALSARIO_MEA_OFFLINE, so the checkbox state is saved with the
                    // parameters record like the combos.
                    dbchkDalsarioMeaOffline.DbFieldName = "DALSARIO_MEA_OFFLINE";
                    dbchkDalsarioMeaOffline.Location = new System.Drawing.Point(254, 57);
                    dbchkDalsarioMeaOffline.Name = "dbchkDalsarioMeaOffline";
                    dbchkDalsarioMeaOffline.Properties.Caption = "Buono Chiaro anche OffLine";
                    dbchkDalsarioMeaOffline.Size = new System.Drawing.Size(249, 19);
                    dbchkDalsarioMeaOffline.TabIndex = 44;
                    //
                    // label3_
                    //
                    label3_.Location = new System.Drawing.Point(22, 18);
                    label3_.Name = "label3";
                    label3_.Size = new System.Drawing.Size(213, 25);
                    label3_.TabIndex = 30;
                    label3_.Text = "Pagamento Buono";
                    //
                    // dbcboPagamenti
                    //
                    dbcboPagamenti.ComboFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
            "FROM payments",
                "ORDER BY code"};
                    // This query lists payments instead of vouchers, with the same id and "code
                    // description" shape, and the chosen payment id goes to
                    // DALSARIO_MEA_PAYMENT_ID.
                    dbcboPagamenti.DbController = form.dbController;
                    dbcboPagamenti.DbFieldName = "DALSARIO_MEA_PAYMENT_ID";
                    dbcboPagamenti.EditValue = "";
                    dbcboPagamenti.Location = new System.Drawing.Point(256, 18);
                    dbcboPagamenti.Name = "dbcboPagamenti";
                    dbcboPagamenti.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
                    dbcboPagamenti.Properties.PopupSizeable = true;
                    dbcboPagamenti.Size = new System.Drawing.Size(247, 20);
                    dbcboPagamenti.TabIndex = 29;

                    // Order here sets the child order inside the page. The group box is added
                    // first, and the checkbox, label and payment combo follow it at their own
                    // absolute locations.
                    xtraTabUPB.Controls.Add(groupBox3);
                    xtraTabUPB.Controls.Add(dbchkDalsarioMeaOffline);
                    xtraTabUPB.Controls.Add(label3_);
                    xtraTabUPB.Controls.Add(dbcboPagamenti);
                    
                    //
                    // xtraTabUPB
                    //
                    xtraTabUPB.Name = "xtraTabUPB";
                    // Gives the page the same size and "Argentea" caption as the voucher and
                    // payment tabs, so all three added pages match.
                    xtraTabUPB.Size = new System.Drawing.Size(703, 472);
                    xtraTabUPB.Text = "Argentea";
                }
            }
        }

        /// <summary>
        /// Runs each time the manager raises OnKeyboardDefined and appends to the list it is given.
        /// Nothing here checks whether these ids are already present.
        /// </summary>
        void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            try
            {
                // The descr variable is reused for every entry: each Add receives a new KeyType
                // built from the current id and text.
                string descr= "ARGENTEA CLOSING";
                // Ids run consecutively from 90017 to 90035, one per key. New keys added at the
                // end would follow the same pattern.
                keyParameters.Add(new KeyType(90017, descr));

                descr = "Clear Ticket Recharge";
                keyParameters.Add(new KeyType(90018, descr));

                descr = "Electronic Ticket Recharge";
                keyParameters.Add(new KeyType(90019, descr));

                descr = "Argentea reprbill";
                keyParameters.Add(new KeyType(90020, descr));

                descr = "Check invoices";
                keyParameters.Add(new KeyType(90021, descr));

                descr = "Check and regeneration invoices";
                keyParameters.Add(new KeyType(90022, descr));

                descr = "Argentea Request pos totals";
                keyParameters.Add(new KeyType(90023, descr));

                descr = "Argentea BC";
                keyParameters.Add(new KeyType(90024, descr));

                descr = "Argentea BPE";
                keyParameters.Add(new KeyType(90025, descr));

                descr = "Argentea Load BC";
                keyParameters.Add(new KeyType(90026, descr));

                descr = "Argentea Load BPE";
                keyParameters.Add(new KeyType(90027, descr));

                descr = "Argentea Rapid Load BC";
                keyParameters.Add(new KeyType(90028, descr));

                descr = "Argentea closings BPE";
                keyParameters.Add(new KeyType(90029, descr));

                descr = "Argentea Totals BPE";
                keyParameters.Add(new KeyType(90030, descr));

                descr = "Argentea realignment BC";
                keyParameters.Add(new KeyType(90031, descr));

                descr = "Argentea realignment BPE";
                keyParameters.Add(new KeyType(90032, descr));

                descr = "Transfer Balance";
                keyParameters.Add(new KeyType(90033, descr));

                descr = "Begin Card Read";
                keyParameters.Add(new KeyType(90034, descr));

                descr = "Mercurio FEL";
                // Last entry in the sequence; with 90017 as the first, there are nineteen keys in
                // total.
                keyParameters.Add(new KeyType(90035, descr));
            }
            catch(Exception ex)
            {
                // If any Add throws, the keys added before it stay in the list and the later ones
                // are skipped. The exception is logged and not rethrown.
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Not subscribed in DalsarioReg, so it never runs as written.
        /// </summary>
        void PM_OnPermissionsDefined()
        {
        }
    }
}
