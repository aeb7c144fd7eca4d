namespace QUAVORIX.Admin
{
    using QUAVORIX.Admin.Components;

    partial class TransactionsForm
    {
        private void InitializeComponentPart5()
        {
            ((edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)).AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            ((edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            (edTableOpening.Properties.CalendarTimeProperties as DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            (edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatString = "G";
            (edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            (edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).EditFormat.FormatString = "G";
            (edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            (edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit).Mask.BeepOnError = true;
            (edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit).Mask.EditMask = "G";
            (edTableOpening.Properties as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit).Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            edTableOpening.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            edTableOpening.Properties.NullDate = "";
            edTableOpening.Size = new System.Drawing.Size(168, 20);
            edTableOpening.TabIndex = 11;
            lblTableOpening.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblTableOpening.Appearance.Options.UseBackColor = true;
            lblTableOpening.Appearance.Options.UseTextOptions = true;
            lblTableOpening.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblTableOpening.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTableOpening.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblTableOpening.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTableOpening.Location = new System.Drawing.Point(6, 177);
            lblTableOpening.Name = "lblTableOpening";
            lblTableOpening.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblTableOpening.Size = new System.Drawing.Size(100, 27);
            lblTableOpening.TabIndex = 10;
            lblTableOpening.Text = "Opening Time";
            lblTableOpening.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTableOperator.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblTableOperator.Appearance.Options.UseBackColor = true;
            lblTableOperator.Appearance.Options.UseTextOptions = true;
            lblTableOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblTableOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTableOperator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblTableOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTableOperator.Location = new System.Drawing.Point(6, 147);
            lblTableOperator.Name = "lblTableOperator";
            lblTableOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblTableOperator.Size = new System.Drawing.Size(100, 27);
            lblTableOperator.TabIndex = 8;
            lblTableOperator.Text = "Operator";
            lblTableOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            scbTableOperator.AlphanumericSort = true;
            scbTableOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            scbTableOperator.ComboFillSql = new string[] {
                "SELECT id, code, description ",
                "FROM operators",
                "!!PermissionProfilesLevelJoin",
                "!!VisibilityChildFilter",
                "ORDER BY code"};
            scbTableOperator.DbController = null;
            scbTableOperator.DbFieldName = "OPERATOR_ID";
            scbTableOperator.EditWidth = 80;
            scbTableOperator.LabelControl = lblTableOperator;
            scbTableOperator.Location = new System.Drawing.Point(111, 150);
            scbTableOperator.Name = "scbTableOperator";
            (scbTableOperator.Properties as DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            scbTableOperator.SearchColumnNames = new string[] {
                "Code",
                "Description"};
            scbTableOperator.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            scbTableOperator.Size = new System.Drawing.Size(339, 20);
            scbTableOperator.TabIndex = 9;
            scbTableOperator.ToOpenFormName = "OperatorsForm";
            lblHallNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblHallNum.Appearance.Options.UseBackColor = true;
            lblHallNum.Appearance.Options.UseTextOptions = true;
            lblHallNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblHallNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblHallNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblHallNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblHallNum.Location = new System.Drawing.Point(6, 27);
            lblHallNum.Name = "lblHallNum";
            lblHallNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblHallNum.Size = new System.Drawing.Size(100, 27);
            lblHallNum.TabIndex = 0;
            lblHallNum.Text = "Hall. num";
            lblHallNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            cbHallNum.ComboFillSql = new string[] {
                "SELECT id, code, description",
                "FROM restaurant_halls",
                "!!VisibilityChildFilter",
                "ORDER BY code"};
            cbHallNum.DbController = null;
            cbHallNum.DbFieldName = "HALL_ID";
            cbHallNum.EditWidth = 80;
            cbHallNum.LabelControl = lblHallNum;
            cbHallNum.Location = new System.Drawing.Point(111, 30);
            cbHallNum.Name = "cbHallNum";
            (cbHallNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbHallNum.SearchColumnNames = new string[] {
                "Code",
                "Description"};
            cbHallNum.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            cbHallNum.Size = new System.Drawing.Size(339, 20);
            cbHallNum.TabIndex = 1;
            cbHallNum.ToOpenFormName = "HallsForm";
            lblTableNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblTableNum.Appearance.Options.UseBackColor = true;
            lblTableNum.Appearance.Options.UseTextOptions = true;
            lblTableNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblTableNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTableNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblTableNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTableNum.Location = new System.Drawing.Point(6, 57);
            lblTableNum.Name = "lblTableNum";
            lblTableNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblTableNum.Size = new System.Drawing.Size(100, 27);
            lblTableNum.TabIndex = 2;
            lblTableNum.Text = "Table num";
            lblTableNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            edGuestsNum.DbController = dbController;
            edGuestsNum.DbFieldName = "GUESTS_NUM";
            edGuestsNum.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            edGuestsNum.EditValue = "";
            edGuestsNum.LabelControl = lblGuestsNum;
            edGuestsNum.Location = new System.Drawing.Point(111, 120);
            edGuestsNum.Name = "edGuestsNum";
            (edGuestsNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.Options.UseTextOptions = true;
            (edGuestsNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            (edGuestsNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            (edGuestsNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edGuestsNum.Size = new System.Drawing.Size(82, 20);
            edGuestsNum.TabIndex = 7;
            lblGuestsNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblGuestsNum.Appearance.Options.UseBackColor = true;
            lblGuestsNum.Appearance.Options.UseTextOptions = true;
            lblGuestsNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblGuestsNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblGuestsNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblGuestsNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblGuestsNum.Location = new System.Drawing.Point(6, 117);
            lblGuestsNum.Name = "lblGuestsNum";
            lblGuestsNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblGuestsNum.Size = new System.Drawing.Size(100, 27);
            lblGuestsNum.TabIndex = 6;
            lblGuestsNum.Text = "Guests";
            lblGuestsNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            edTableNum.DbController = null;
            edTableNum.DbFieldName = "TABLE_NUM";
            edTableNum.EditValue = "";
            edTableNum.LabelControl = lblTableNum;
            edTableNum.Location = new System.Drawing.Point(111, 60);
            edTableNum.Name = "edTableNum";
            (edTableNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.Options.UseTextOptions = true;
            (edTableNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            edTableNum.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            edTableNum.Size = new System.Drawing.Size(82, 20);
            edTableNum.TabIndex = 3;
            lblBillNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblBillNum.Appearance.Options.UseBackColor = true;
            lblBillNum.Appearance.Options.UseTextOptions = true;
            lblBillNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblBillNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblBillNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblBillNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblBillNum.Location = new System.Drawing.Point(6, 87);
            lblBillNum.Name = "lblBillNum";
            lblBillNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblBillNum.Size = new System.Drawing.Size(100, 27);
            lblBillNum.TabIndex = 4;
            lblBillNum.Text = "Bill num";
            lblBillNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            edBillNum.DbController = null;
            edBillNum.DbFieldName = "BILL_NUM";
            edBillNum.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            edBillNum.EditValue = "";
            edBillNum.LabelControl = lblBillNum;
            edBillNum.Location = new System.Drawing.Point(111, 90);
            edBillNum.Name = "edBillNum";
            (edBillNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.Options.UseTextOptions = true;
            (edBillNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            (edBillNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            (edBillNum.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edBillNum.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            edBillNum.Size = new System.Drawing.Size(82, 20);
            edBillNum.TabIndex = 5;
            tabAdditionalInfo.AutoScroll = true;
            tabAdditionalInfo.AutoScrollMargin = new System.Drawing.Size(15, 15);
            tabAdditionalInfo.Controls.Add(pnlBackAdditionalInfos);
            tabAdditionalInfo.Name = "tabAdditionalInfo";
            tabAdditionalInfo.Size = new System.Drawing.Size(499, 393);
            tabAdditionalInfo.Text = "Additional Infos";
            pnlBackAdditionalInfos.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlBackAdditionalInfos.Controls.Add(gbDeleteBalances);
            pnlBackAdditionalInfos.Controls.Add(grpAdditionalFilters);
            pnlBackAdditionalInfos.Location = new System.Drawing.Point(0, 0);
            pnlBackAdditionalInfos.MinimumSize = new System.Drawing.Size(570, 362);
            pnlBackAdditionalInfos.Name = "pnlBackAdditionalInfos";
            pnlBackAdditionalInfos.Size = new System.Drawing.Size(570, 362);
            pnlBackAdditionalInfos.TabIndex = 0;
            gbDeleteBalances.Appearance.BackColor = System.Drawing.Color.Transparent;
            gbDeleteBalances.Appearance.Options.UseBackColor = true;
            gbDeleteBalances.Controls.Add(lblOriginalOperator);
            gbDeleteBalances.Controls.Add(cbOriginalOperator);
            gbDeleteBalances.Controls.Add(lblDeleteCreditBalance);
            gbDeleteBalances.Controls.Add(lblDeletePrepaymentBalance);
            gbDeleteBalances.Controls.Add(edCreditBalanceDelete);
            gbDeleteBalances.Controls.Add(lblDeleteBonusBalance);
            gbDeleteBalances.Controls.Add(lblDeleteVoucherBalance);
            gbDeleteBalances.Controls.Add(lblDeleteCashBalance);
            gbDeleteBalances.Controls.Add(edBonusBalanceDelete);
            gbDeleteBalances.Controls.Add(edVoucherBalanceDelete);
            gbDeleteBalances.Controls.Add(edCashBalanceDelete);
            gbDeleteBalances.Location = new System.Drawing.Point(12, 12);
            gbDeleteBalances.MaximumSize = new System.Drawing.Size(533, 137);
            gbDeleteBalances.Name = "gbDeleteBalances";
            gbDeleteBalances.Size = new System.Drawing.Size(533, 137);
            gbDeleteBalances.TabIndex = 0;
            gbDeleteBalances.Text = "Customer balances after deletion";
            lblOriginalOperator.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblOriginalOperator.Appearance.Options.UseBackColor = true;
            lblOriginalOperator.Appearance.Options.UseTextOptions = true;
            lblOriginalOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblOriginalOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblOriginalOperator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblOriginalOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblOriginalOperator.Location = new System.Drawing.Point(5, 99);
            lblOriginalOperator.Name = "lblOriginalOperator";
            lblOriginalOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblOriginalOperator.Size = new System.Drawing.Size(232, 26);
            lblOriginalOperator.TabIndex = 9;
            lblOriginalOperator.Text = "Original operator (func.Change Operator)";
            lblOriginalOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            cbOriginalOperator.AlphanumericSort = true;
            cbOriginalOperator.ComboFillSql = new string[] {
                "SELECT id, code, description",
                "FROM operators",
                "!!PermissionProfilesLevelJoin",
                "!!VisibilityChildFilter",
                "ORDER BY code"};
            cbOriginalOperator.DbController = dbController;
            cbOriginalOperator.DbFieldName = "ORIGINAL_OPERATOR_ID";
            cbOriginalOperator.EditValue = "";
            cbOriginalOperator.EditWidth = 80;
            cbOriginalOperator.LabelControl = lblOriginalOperator;
            cbOriginalOperator.Location = new System.Drawing.Point(249, 102);
            cbOriginalOperator.Name = "cbOriginalOperator";
            (cbOriginalOperator.Properties as DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbOriginalOperator.SearchColumnNames = new string[] {
                "Code",
                "Description"};
            cbOriginalOperator.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            cbOriginalOperator.Size = new System.Drawing.Size(250, 20);
            cbOriginalOperator.TabIndex = 10;
            cbOriginalOperator.ToOpenFormName = "OperatorsForm";
            lblDeleteCreditBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblDeleteCreditBalance.Appearance.Options.UseBackColor = true;
            lblDeleteCreditBalance.Appearance.Options.UseTextOptions = true;
            lblDeleteCreditBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDeleteCreditBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDeleteCreditBalance.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblDeleteCreditBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDeleteCreditBalance.Location = new System.Drawing.Point(8, 67);
            lblDeleteCreditBalance.Name = "lblDeleteCreditBalance";
            lblDeleteCreditBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDeleteCreditBalance.Size = new System.Drawing.Size(98, 26);
            lblDeleteCreditBalance.TabIndex = 7;
            lblDeleteCreditBalance.Text = "Credit";
            lblDeleteCreditBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblDeletePrepaymentBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblDeletePrepaymentBalance.Appearance.Options.UseBackColor = true;
            lblDeletePrepaymentBalance.Appearance.Options.UseTextOptions = true;
            lblDeletePrepaymentBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDeletePrepaymentBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDeletePrepaymentBalance.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblDeletePrepaymentBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDeletePrepaymentBalance.Location = new System.Drawing.Point(8, 38);
            lblDeletePrepaymentBalance.Name = "lblDeletePrepaymentBalance";
            lblDeletePrepaymentBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDeletePrepaymentBalance.Size = new System.Drawing.Size(98, 26);
            lblDeletePrepaymentBalance.TabIndex = 3;
            lblDeletePrepaymentBalance.Text = "Prepayment";
            lblDeletePrepaymentBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            edCreditBalanceDelete.DbController = null;
            edCreditBalanceDelete.DbFieldName = "CREDIT_BALANCE_DELETE";
            edCreditBalanceDelete.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Currency;
            edCreditBalanceDelete.EditValue = "";
            edCreditBalanceDelete.Location = new System.Drawing.Point(112, 70);
            edCreditBalanceDelete.Name = "edCreditBalanceDelete";
            (edCreditBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.Options.UseTextOptions = true;
            (edCreditBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            (edCreditBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatString = "N";
            (edCreditBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            (edCreditBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCreditBalanceDelete.Size = new System.Drawing.Size(120, 20);
            edCreditBalanceDelete.TabIndex = 8;
            lblDeleteBonusBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblDeleteBonusBalance.Appearance.Options.UseBackColor = true;
            lblDeleteBonusBalance.Appearance.Options.UseTextOptions = true;
            lblDeleteBonusBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblDeleteBonusBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblDeleteBonusBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDeleteBonusBalance.Location = new System.Drawing.Point(384, 18);
            lblDeleteBonusBalance.Name = "lblDeleteBonusBalance";
            lblDeleteBonusBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDeleteBonusBalance.Size = new System.Drawing.Size(120, 22);
            lblDeleteBonusBalance.TabIndex = 2;
            lblDeleteBonusBalance.Text = "Bonus";
            lblDeleteBonusBalance.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            lblDeleteVoucherBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblDeleteVoucherBalance.Appearance.Options.UseBackColor = true;
            lblDeleteVoucherBalance.Appearance.Options.UseTextOptions = true;
            lblDeleteVoucherBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblDeleteVoucherBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblDeleteVoucherBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDeleteVoucherBalance.Location = new System.Drawing.Point(248, 18);
            lblDeleteVoucherBalance.Name = "lblDeleteVoucherBalance";
            lblDeleteVoucherBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDeleteVoucherBalance.Size = new System.Drawing.Size(120, 22);
            lblDeleteVoucherBalance.TabIndex = 1;
            lblDeleteVoucherBalance.Text = "Voucher ";
            lblDeleteVoucherBalance.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            lblDeleteCashBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblDeleteCashBalance.Appearance.Options.UseBackColor = true;
            lblDeleteCashBalance.Appearance.Options.UseTextOptions = true;
            lblDeleteCashBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblDeleteCashBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblDeleteCashBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDeleteCashBalance.Location = new System.Drawing.Point(112, 18);
            lblDeleteCashBalance.Name = "lblDeleteCashBalance";
            lblDeleteCashBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDeleteCashBalance.Size = new System.Drawing.Size(120, 22);
            lblDeleteCashBalance.TabIndex = 0;
            lblDeleteCashBalance.Text = "Cash";
            lblDeleteCashBalance.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            edBonusBalanceDelete.DbController = null;
            edBonusBalanceDelete.DbFieldName = "BONUS_BALANCE_DELETE";
            edBonusBalanceDelete.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Currency;
            edBonusBalanceDelete.EditValue = "";
            edBonusBalanceDelete.Location = new System.Drawing.Point(384, 43);
            edBonusBalanceDelete.Name = "edBonusBalanceDelete";
            (edBonusBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.Options.UseTextOptions = true;
            (edBonusBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            (edBonusBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatString = "N";
            (edBonusBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            (edBonusBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edBonusBalanceDelete.Size = new System.Drawing.Size(120, 20);
            edBonusBalanceDelete.TabIndex = 6;
            edVoucherBalanceDelete.DbController = null;
            edVoucherBalanceDelete.DbFieldName = "VOUCHER_BALANCE_DELETE";
            edVoucherBalanceDelete.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Currency;
            edVoucherBalanceDelete.EditValue = "";
            edVoucherBalanceDelete.Location = new System.Drawing.Point(248, 43);
            edVoucherBalanceDelete.Name = "edVoucherBalanceDelete";
            (edVoucherBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.Options.UseTextOptions = true;
            (edVoucherBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            (edVoucherBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatString = "N";
            (edVoucherBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            (edVoucherBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edVoucherBalanceDelete.Size = new System.Drawing.Size(120, 20);
            edVoucherBalanceDelete.TabIndex = 5;
            edCashBalanceDelete.DbController = null;
            edCashBalanceDelete.DbFieldName = "CASH_BALANCE_DELETE";
            edCashBalanceDelete.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Currency;
            edCashBalanceDelete.EditValue = "";
            edCashBalanceDelete.Location = new System.Drawing.Point(112, 43);
            edCashBalanceDelete.Name = "edCashBalanceDelete";
            (edCashBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.Options.UseTextOptions = true;
            (edCashBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            (edCashBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatString = "N";
            (edCashBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            (edCashBalanceDelete.Properties as DevExpress.XtraEditors.Repository.RepositoryItem).EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCashBalanceDelete.Size = new System.Drawing.Size(120, 20);
            edCashBalanceDelete.TabIndex = 4;
            grpAdditionalFilters.Controls.Add(cbFilterArticleCausal);
            grpAdditionalFilters.Controls.Add(lblFilterArticleCausal);
            grpAdditionalFilters.Controls.Add(dbCheckEditTransNegativePayment);
            grpAdditionalFilters.Controls.Add(dbCheckEditTransPromotion);
            grpAdditionalFilters.Controls.Add(dbCheckEditTransDiscount);
            grpAdditionalFilters.Controls.Add(cbFilterDeleted);
            grpAdditionalFilters.Controls.Add(lblFilterDeleted);
            grpAdditionalFilters.Controls.Add(cbFilterReversals);
            grpAdditionalFilters.Controls.Add(lblFilterReversals);
            grpAdditionalFilters.Location = new System.Drawing.Point(12, 155);
            grpAdditionalFilters.MinimumSize = new System.Drawing.Size(533, 199);
            grpAdditionalFilters.Name = "grpAdditionalFilters";
            grpAdditionalFilters.Size = new System.Drawing.Size(533, 199);
            grpAdditionalFilters.TabIndex = 1;
            grpAdditionalFilters.Text = "Additional filtering criteria";
            cbFilterArticleCausal.ComboFillSql = null;
            cbFilterArticleCausal.DbController = null;
            cbFilterArticleCausal.DbFieldName = "";
            cbFilterArticleCausal.EditValue = "";
            cbFilterArticleCausal.LabelControl = lblFilterArticleCausal;
            cbFilterArticleCausal.Location = new System.Drawing.Point(150, 90);
            cbFilterArticleCausal.Name = "cbFilterArticleCausal";
            (cbFilterArticleCausal.Properties as DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbFilterArticleCausal.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Transactions with offered articles", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Transactions with discarded articles", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Transactions with offered and discarded articles", 3, -1)});
            (cbFilterArticleCausal.Properties as DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit).PopupSizeable = true;
            cbFilterArticleCausal.Size = new System.Drawing.Size(255, 20);
            cbFilterArticleCausal.TabIndex = 5;
            lblFilterArticleCausal.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblFilterArticleCausal.Appearance.Options.UseBackColor = true;
            lblFilterArticleCausal.Appearance.Options.UseTextOptions = true;
            lblFilterArticleCausal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblFilterArticleCausal.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblFilterArticleCausal.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblFilterArticleCausal.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblFilterArticleCausal.Location = new System.Drawing.Point(5, 87);
            lblFilterArticleCausal.Name = "lblFilterArticleCausal";
            lblFilterArticleCausal.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblFilterArticleCausal.Size = new System.Drawing.Size(139, 26);
            lblFilterArticleCausal.TabIndex = 4;
            lblFilterArticleCausal.Text = "Article causal";
            lblFilterArticleCausal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            dbCheckEditTransNegativePayment.DbController = null;
            dbCheckEditTransNegativePayment.DbFieldName = "";
            dbCheckEditTransNegativePayment.Location = new System.Drawing.Point(148, 170);
            dbCheckEditTransNegativePayment.Name = "dbCheckEditTransNegativePayment";
            dbCheckEditTransNegativePayment.Properties.Appearance.Options.UseBackColor = true;
            dbCheckEditTransNegativePayment.Properties.Appearance.Options.UseFont = true;
            dbCheckEditTransNegativePayment.Properties.Caption = "Filter transactions with negative value";
            dbCheckEditTransNegativePayment.Size = new System.Drawing.Size(221, 20);
            dbCheckEditTransNegativePayment.TabIndex = 8;
            dbCheckEditTransPromotion.DbController = null;
            dbCheckEditTransPromotion.DbFieldName = "";
            dbCheckEditTransPromotion.Location = new System.Drawing.Point(148, 145);
            dbCheckEditTransPromotion.Name = "dbCheckEditTransPromotion";
            dbCheckEditTransPromotion.Properties.Appearance.Options.UseBackColor = true;
            dbCheckEditTransPromotion.Properties.Appearance.Options.UseFont = true;
            dbCheckEditTransPromotion.Properties.Caption = "Filter transactions with promotion";
            dbCheckEditTransPromotion.Size = new System.Drawing.Size(221, 20);
            dbCheckEditTransPromotion.TabIndex = 7;
            dbCheckEditTransDiscount.DbController = null;
            dbCheckEditTransDiscount.DbFieldName = "";
            dbCheckEditTransDiscount.Location = new System.Drawing.Point(148, 120);
            dbCheckEditTransDiscount.Name = "dbCheckEditTransDiscount";
            dbCheckEditTransDiscount.Properties.Appearance.Options.UseBackColor = true;
            dbCheckEditTransDiscount.Properties.Appearance.Options.UseFont = true;
            dbCheckEditTransDiscount.Properties.Caption = "Filter transactions with discount";
            dbCheckEditTransDiscount.Size = new System.Drawing.Size(221, 20);
            dbCheckEditTransDiscount.TabIndex = 6;
            cbFilterDeleted.ComboFillSql = null;
            cbFilterDeleted.DbController = null;
            cbFilterDeleted.DbFieldName = "";
            cbFilterDeleted.EditValue = "";
            cbFilterDeleted.LabelControl = lblFilterDeleted;
            cbFilterDeleted.Location = new System.Drawing.Point(150, 60);
            cbFilterDeleted.Name = "cbFilterDeleted";
            (cbFilterDeleted.Properties as DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbFilterDeleted.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Search for deleted transactions", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Exclude deleted transactions", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Search for deleted items", 3, -1)});
            (cbFilterDeleted.Properties as DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit).PopupSizeable = true;
            cbFilterDeleted.Size = new System.Drawing.Size(255, 20);
            cbFilterDeleted.TabIndex = 3;
            cbFilterDeleted.SelectedIndexChanged += new System.EventHandler(cbFilterDeleted_SelectedIndexChanged);
            lblFilterDeleted.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblFilterDeleted.Appearance.Options.UseBackColor = true;
            lblFilterDeleted.Appearance.Options.UseTextOptions = true;
            lblFilterDeleted.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblFilterDeleted.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblFilterDeleted.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblFilterDeleted.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblFilterDeleted.Location = new System.Drawing.Point(5, 57);
            lblFilterDeleted.Name = "lblFilterDeleted";
            lblFilterDeleted.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblFilterDeleted.Size = new System.Drawing.Size(139, 26);
            lblFilterDeleted.TabIndex = 2;
            lblFilterDeleted.Text = "Deleted transactions\\items";
            lblFilterDeleted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            cbFilterReversals.ComboFillSql = null;
            cbFilterReversals.DbController = null;
            cbFilterReversals.DbFieldName = "";
            cbFilterReversals.EditValue = "";
            cbFilterReversals.LabelControl = lblFilterReversals;
            cbFilterReversals.Location = new System.Drawing.Point(150, 30);
            cbFilterReversals.Name = "cbFilterReversals";
            (cbFilterReversals.Properties as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit).AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            (cbFilterReversals.Properties as DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbFilterReversals.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Search for reversal transactions", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Exclude reversal transactions", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Search for reversed transactions", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Exclude reversed transactions", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Search for reversal or reversed transactions", 5, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Exclude reversal or reversed transactions", 6, -1)});
            (cbFilterReversals.Properties as DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit).PopupSizeable = true;
            cbFilterReversals.Size = new System.Drawing.Size(255, 20);
            cbFilterReversals.TabIndex = 1;
            cbFilterReversals.SelectedIndexChanged += new System.EventHandler(cbFilterReversals_SelectedIndexChanged);
            lblFilterReversals.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblFilterReversals.Appearance.Options.UseBackColor = true;
            lblFilterReversals.Appearance.Options.UseTextOptions = true;
            lblFilterReversals.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblFilterReversals.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblFilterReversals.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblFilterReversals.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblFilterReversals.Location = new System.Drawing.Point(5, 27);
            lblFilterReversals.Name = "lblFilterReversals";
            lblFilterReversals.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblFilterReversals.Size = new System.Drawing.Size(139, 26);
            lblFilterReversals.TabIndex = 0;
            lblFilterReversals.Text = "Reversal transactions";
        }
    }
}
