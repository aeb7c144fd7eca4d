namespace Plugin.MELDANIA.Admin
{
    partial class CustomerTypesForm
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCodice = new System.Windows.Forms.Label();
            this.lblDescrizione = new System.Windows.Forms.Label();
            this.dbCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.dbDescrizione = new QUAVORIX.Admin.Components.DbTextEdit();
            this.dbcbAbilitaCardAnonime = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbValiditydays = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.dbMessaggiocardAnonima = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.dbTextEdit1 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.dbTextEdit2 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lAzienda = new System.Windows.Forms.Label();
            this.dbComboBox1 = new QUAVORIX.Admin.Components.DbComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDescrizione.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbcbAbilitaCardAnonime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbValiditydays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbMessaggiocardAnonima.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbComboBox1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.dbComboBox1);
            this.pnlControls.Controls.Add(this.lAzienda);
            this.pnlControls.Controls.Add(this.label4);
            this.pnlControls.Controls.Add(this.label3);
            this.pnlControls.Controls.Add(this.dbTextEdit2);
            this.pnlControls.Controls.Add(this.dbTextEdit1);
            this.pnlControls.Controls.Add(this.label2);
            this.pnlControls.Controls.Add(this.dbMessaggiocardAnonima);
            this.pnlControls.Controls.Add(this.label1);
            this.pnlControls.Controls.Add(this.dbValiditydays);
            this.pnlControls.Controls.Add(this.dbcbAbilitaCardAnonime);
            this.pnlControls.Controls.Add(this.dbDescrizione);
            this.pnlControls.Controls.Add(this.dbCode);
            this.pnlControls.Controls.Add(this.lblDescrizione);
            this.pnlControls.Controls.Add(this.lblCodice);
            this.pnlControls.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlControls_Paint);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "CUSTOMER_TYPES";
            this.dbController.SearchStatement = new string[] {
        "select id,code,description from customer_types order by code"};
            // 
            // lblCodice
            // 
            this.lblCodice.AutoSize = true;
            this.lblCodice.Location = new System.Drawing.Point(86, 61);
            this.lblCodice.Name = "lblCodice";
            this.lblCodice.Size = new System.Drawing.Size(39, 13);
            this.lblCodice.TabIndex = 0;
            this.lblCodice.Text = "Codice";
            // 
            // lblDescrizione
            // 
            this.lblDescrizione.AutoSize = true;
            this.lblDescrizione.Location = new System.Drawing.Point(64, 104);
            this.lblDescrizione.Name = "lblDescrizione";
            this.lblDescrizione.Size = new System.Drawing.Size(61, 13);
            this.lblDescrizione.TabIndex = 2;
            this.lblDescrizione.Text = "Descrizione";
            // 
            // dbCode
            // 
            this.dbCode.DbController = this.dbController;
            this.dbCode.DbFieldName = "CODE";
            this.dbCode.EditValue = "";
            this.dbCode.Label = this.lblCodice;
            this.dbCode.Location = new System.Drawing.Point(131, 58);
            this.dbCode.Name = "dbCode";
            this.dbCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbCode.Size = new System.Drawing.Size(100, 20);
            this.dbCode.TabIndex = 1;
            // 
            // dbDescrizione
            // 
            this.dbDescrizione.DbController = this.dbController;
            this.dbDescrizione.DbFieldName = "DESCRIPTION";
            this.dbDescrizione.Label = this.lblDescrizione;
            this.dbDescrizione.Location = new System.Drawing.Point(132, 96);
            this.dbDescrizione.Name = "dbDescrizione";
            this.dbDescrizione.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbDescrizione.Size = new System.Drawing.Size(312, 20);
            this.dbDescrizione.TabIndex = 3;
            this.dbDescrizione.EditValueChanged += new System.EventHandler(this.dbDescrizione_EditValueChanged);
            // 
            // dbcbAbilitaCardAnonime
            // 
            this.dbcbAbilitaCardAnonime.DbController = this.dbController;
            this.dbcbAbilitaCardAnonime.DbFieldName = "IS_ANCARD_ENABLE";
            this.dbcbAbilitaCardAnonime.Location = new System.Drawing.Point(132, 140);
            this.dbcbAbilitaCardAnonime.Name = "dbcbAbilitaCardAnonime";
            this.dbcbAbilitaCardAnonime.Properties.Caption = "Abilita gestione card anonime";
            this.dbcbAbilitaCardAnonime.Size = new System.Drawing.Size(300, 60);
            this.dbcbAbilitaCardAnonime.TabIndex = 4;
            // 
            // dbValiditydays
            // 
            this.dbValiditydays.DbController = this.dbController;
            this.dbValiditydays.DbFieldName = "ANCARD_VALIDITY_DAYS";
            this.dbValiditydays.Location = new System.Drawing.Point(132, 175);
            this.dbValiditydays.Name = "dbValiditydays";
            this.dbValiditydays.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dbValiditydays.Size = new System.Drawing.Size(100, 20);
            this.dbValiditydays.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(45, 182);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Durata in giorni";
            // 
            // dbMessaggiocardAnonima
            // 
            this.dbMessaggiocardAnonima.DbController = this.dbController;
            this.dbMessaggiocardAnonima.DbFieldName = "ANCARD_MESSAGE";
            this.dbMessaggiocardAnonima.EditValue = "";
            this.dbMessaggiocardAnonima.Label = this.label2;
            this.dbMessaggiocardAnonima.Location = new System.Drawing.Point(131, 219);
            this.dbMessaggiocardAnonima.Name = "dbMessaggiocardAnonima";
            this.dbMessaggiocardAnonima.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbMessaggiocardAnonima.Size = new System.Drawing.Size(398, 20);
            this.dbMessaggiocardAnonima.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 222);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Messaggio lato cassa";
            // 
            // dbTextEdit1
            // 
            this.dbTextEdit1.DbController = this.dbController;
            this.dbTextEdit1.DbFieldName = "ANCARD_CARD_DESCRIPTION";
            this.dbTextEdit1.EditValue = "";
            this.dbTextEdit1.Label = this.label4;
            this.dbTextEdit1.Location = new System.Drawing.Point(132, 295);
            this.dbTextEdit1.Name = "dbTextEdit1";
            this.dbTextEdit1.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbTextEdit1.Size = new System.Drawing.Size(398, 20);
            this.dbTextEdit1.TabIndex = 9;
            // 
            // dbTextEdit2
            // 
            this.dbTextEdit2.DbController = this.dbController;
            this.dbTextEdit2.DbFieldName = "ANCARD_SHOW_LENGTH";
            this.dbTextEdit2.EditValue = "";
            this.dbTextEdit2.Label = this.label3;
            this.dbTextEdit2.Location = new System.Drawing.Point(132, 255);
            this.dbTextEdit2.Name = "dbTextEdit2";
            this.dbTextEdit2.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbTextEdit2.Size = new System.Drawing.Size(100, 20);
            this.dbTextEdit2.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 258);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Secondi visualizz. FE";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(62, 298);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "NOME card";
            // 
            // lAzienda
            // 
            this.lAzienda.AutoSize = true;
            this.lAzienda.Location = new System.Drawing.Point(53, 336);
            this.lAzienda.Name = "lAzienda";
            this.lAzienda.Size = new System.Drawing.Size(69, 13);
            this.lAzienda.TabIndex = 13;
            this.lAzienda.Text = "Azienda card";
            // 
            // dbComboBox1
            // 
            this.dbComboBox1.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM COMPANIES",
        "ORDER BY code"};
            this.dbComboBox1.DbController = this.dbController;
            this.dbComboBox1.DbFieldName = "ANCARD_COMPANY_ID";
            this.dbComboBox1.Location = new System.Drawing.Point(132, 328);
            this.dbComboBox1.Name = "dbComboBox1";
            this.dbComboBox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbComboBox1.Properties.PopupSizeable = true;
            this.dbComboBox1.Size = new System.Drawing.Size(319, 20);
            this.dbComboBox1.TabIndex = 14;
            // 
            // CustomerTypesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.MenuText = "Tipo Cliente";
            this.Name = "CustomerTypesForm";
            this.RelativeItemTypeName = "CustomersForm";
            this.RelativeRibbonPageGroupName = "";
            this.RelativeRibbonPageName = "";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Customers";
            this.RibbonPageName = "Environment";
            this.Text = "Tipo Cliente";
            this.Load += new System.EventHandler(this.CustomerTypesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.pnlControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDescrizione.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbcbAbilitaCardAnonime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbValiditydays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbMessaggiocardAnonima.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbComboBox1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private QUAVORIX.Admin.Components.DbTextEdit dbDescrizione;
        private QUAVORIX.Admin.Components.DbTextEdit dbCode;
        private System.Windows.Forms.Label lblDescrizione;
        private System.Windows.Forms.Label lblCodice;
        private QUAVORIX.Admin.Components.DbTextEdit dbValiditydays;
        private QUAVORIX.Admin.Components.DbCheckEdit dbcbAbilitaCardAnonime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lAzienda;
        private System.Windows.Forms.Label label3;
        private QUAVORIX.Admin.Components.DbTextEdit dbTextEdit2;
        private QUAVORIX.Admin.Components.DbTextEdit dbTextEdit1;
        private System.Windows.Forms.Label label2;
        private QUAVORIX.Admin.Components.DbTextEdit dbMessaggiocardAnonima;
        private System.Windows.Forms.Label label1;
        private QUAVORIX.Admin.Components.DbComboBox dbComboBox1;
    }
}
