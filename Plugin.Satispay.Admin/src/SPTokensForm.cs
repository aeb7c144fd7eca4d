/*
 * Maintains the sp_tokens table through a designer-built admin form. A text edit searches the
 * TOKEN column, and a combo shows each token's till labelled with its shop. The search statement
 * lists tokens with a till together with unassigned ones through a union, ordered by token. A
 * button bulk-inserts tokens from a text file, one per line, and then refreshes the list.
 */
#region

using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

#endregion

namespace Plugin.Satispay.Admin;

/// <summary>
/// Admin form for sp_tokens, where the till is shown read-only.
/// </summary>
public class SPTokensForm : FormBase
{
    private IContainer components;

    protected Label lblCode;

    /// <summary>
    /// Bound to the TOKEN column and searched with Like matching, so a partial token narrows the
    /// list.
    /// </summary>
    protected DbTextEdit edToken;

    protected Label label1;

    /// <summary>
    /// Bound to ASSIGNED_TO_TILL_ID, filled from a join of tills and shops, and showing "None" when
    /// the column is null.
    /// </summary>
    protected DbComboBox cbTill;
    protected DevExpress.XtraEditors.SimpleButton btnLoadTokens;
    /// <summary>
    /// Defaults to .txt files, with an "All files" option.
    /// </summary>
    private OpenFileDialog openFileDialog1;

    public SPTokensForm()
    {
        InitializeComponent();
    }

    private void btnLoadTokens_Click(object sender, EventArgs e)
    {
        // Cancelling the dialog leaves the database unchanged.
        if (openFileDialog1.ShowDialog() != DialogResult.OK)
        {
            return;
        }

        // A missing path shows an error and returns before any insert runs.
        if (!File.Exists(openFileDialog1.FileName))
        {
            MessageBox.Show(Trl.T("Selected file doesn't exist"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }

        int n = 0;
        // The using block closes the file even if an insert throws partway through the loop.
        using (System.IO.StreamReader sr = new System.IO.StreamReader(openFileDialog1.FileName))
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (!(string.IsNullOrWhiteSpace(line)))
                {
                    // Counts only non-blank lines, so the message reports the lines inserted, not
                    // the lines in the file.
                    n++;
                    // Each non-blank line becomes its own insert with no assigned till, run one at
                    // a time with no transaction, so a failure partway leaves the earlier lines
                    // stored. Lines are inserted as read, so surrounding spaces and duplicates in
                    // the file are kept.
                    Globals.Server.ExecuteSql(Globals.DbAlias, $"insert into sp_tokens(id, token, assigned_to_till_id) values (seq_sp_tokens.nextval, {SqlHelper.Quote(line)}, null)");
                }
            }
        }
        
        MessageBox.Show(Trl.T("{0} tokens have been loaded from file", n), Trl.T("Confirm"), MessageBoxButtons.OK, MessageBoxIcon.Information);

        // Reruns the search so the loaded tokens appear in the list.
        ActionSearch();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        // The base form disposes its own controls after the local components.
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        lblCode = new Label();
        edToken = new DbTextEdit();
        label1 = new Label();
        cbTill = new DbComboBox();
        btnLoadTokens = new DevExpress.XtraEditors.SimpleButton();
        openFileDialog1 = new OpenFileDialog();
        ((ISupportInitialize)pnlControls).BeginInit();
        pnlControls.SuspendLayout();
        ((ISupportInitialize)edToken.Properties).BeginInit();
        ((ISupportInitialize)cbTill.Properties).BeginInit();
        SuspendLayout();
        // 
        // pnlControls
        // 
        pnlControls.Controls.Add(btnLoadTokens);
        pnlControls.Controls.Add(cbTill);
        pnlControls.Controls.Add(label1);
        pnlControls.Controls.Add(lblCode);
        pnlControls.Controls.Add(edToken);
        // 
        // lblCode
        // 
        lblCode.BackColor = System.Drawing.Color.Transparent;
        lblCode.Location = new System.Drawing.Point(34, 45);
        lblCode.Name = "lblCode";
        lblCode.Size = new System.Drawing.Size(112, 20);
        lblCode.TabIndex = 2;
        lblCode.Text = "Token";
        // 
        // edToken
        // 
        edToken.DbController = dbController;
        edToken.DbFieldName = "TOKEN";
        edToken.Label = lblCode;
        edToken.Location = new System.Drawing.Point(160, 45);
        edToken.Name = "edToken";
        edToken.SearchMode = DbSearchMode.Like;
        edToken.Size = new System.Drawing.Size(136, 20);
        edToken.TabIndex = 3;
        // 
        // label1
        // 
        label1.BackColor = System.Drawing.Color.Transparent;
        label1.Location = new System.Drawing.Point(34, 104);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(112, 20);
        label1.TabIndex = 4;
        label1.Text = "Till";
        // 
        // cbTill
        // 
        cbTill.ComboFillSql = new string[] { "SELECT tills.id,", "'Till: ' ||CAST(tills.code AS VARCHAR(30))||' '||tills.description|| ' - Shop: ' ||CAST(shops.code AS VARCHAR(30))||' '||shops.description", "FROM shops, tills", "where tills.shop_id=shops.id" };
        cbTill.DbController = dbController;
        cbTill.DbFieldName = "ASSIGNED_TO_TILL_ID";
        cbTill.Location = new System.Drawing.Point(160, 101);
        cbTill.Name = "cbTill";
        cbTill.NullDescription = "None";
        cbTill.Properties.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
        cbTill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
        cbTill.Properties.PopupSizeable = true;
        cbTill.Properties.ReadOnly = true;
        cbTill.Size = new System.Drawing.Size(477, 20);
        cbTill.TabIndex = 5;
        // 
        // dbController
        // 
        dbController.DbTableName = "SP_TOKENS";
        dbController.SearchColumnNames = new string[] { "Token", "Till Code", "Shop Code" };
        dbController.SearchStatement = new string[] { "select", "sp_tokens.id, ", "sp_tokens.token,", "tills.code till_code,", "shops.code shop_code", "from shops, tills, sp_tokens", "where ", "sp_tokens.assigned_to_till_id=tills.id", "and shops.id=tills.shop_id", "union", "select ", "sp_tokens.id, ", "sp_tokens.token,", "null till_code,", "null shop_code", "from sp_tokens", "where sp_tokens.assigned_to_till_id is null", "order by token" };
        // 
        // btnLoadTokens
        // 
        btnLoadTokens.Location = new System.Drawing.Point(321, 34);
        btnLoadTokens.Name = "btnLoadTokens";
        btnLoadTokens.Size = new System.Drawing.Size(136, 35);
        btnLoadTokens.TabIndex = 27;
        btnLoadTokens.Text = "Load tokens from file";
        btnLoadTokens.Click += btnLoadTokens_Click;
        // 
        // openFileDialog1
        // 
        openFileDialog1.DefaultExt = "txt";
        openFileDialog1.FileName = "openFileDialog1";
        openFileDialog1.Filter = "Text files|*.txt|All files|*.*";
        openFileDialog1.Title = "Choose tokens file";
        // 
        // SPTokensForm
        // 
        AutoResize = false;
        AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        ClientSize = new System.Drawing.Size(974, 601);
        MenuText = "Tokens";
        Name = "SPTokensForm";
        RibbonBigButton = true;
        RibbonPageName = "Satispay";
        Text = "Satispay Tokens";
        ((ISupportInitialize)pnlControls).EndInit();
        pnlControls.ResumeLayout(false);
        ((ISupportInitialize)edToken.Properties).EndInit();
        ((ISupportInitialize)cbTill.Properties).EndInit();
        ResumeLayout(false);
    }

    #endregion
}
