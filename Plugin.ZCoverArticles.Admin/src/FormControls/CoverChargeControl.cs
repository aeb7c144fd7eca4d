/*
 * Builds two radio buttons and two database-bound search combos inside a group box supplied by the
 * caller, so the user can choose either a fixed article or a popup layer as the cover charge. The
 * constructor lays out the controls and binds each combo to its field name and its SQL lines.
 * Because both radio buttons share one parent, checking one unchecks the other, and their
 * CheckedChanged handlers enable the chosen combo and clear and disable the other.
 * InitializeControls must be called for each loaded record to show which option the record's
 * stored ids select.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Plugin.ZCoverArticles.Admin.FormControls
{
    /// <summary>
    /// Builds the two exclusive cover charge options inside a given group box: one fixed article or
    /// one popup layer, each bound to its own database field.
    /// </summary>
    public class CoverChargeControl
    {
        #region Properties
        /// <summary>
        /// This name is used both as the combo's DbFieldName and as the record key in
        /// InitializeControls, so the two always refer to the same column.
        /// </summary>
        public string DbFieldNameZCoverArticleId
        {
            get
            {
                return "ZCOVER_ARTICLE_ID";
            }
        }
        public string DbFieldNameZCoverPopupId
        {
            get
            {
                return "ZCOVER_POPUP_ID";
            }
        }
        /// <summary>
        /// Lists only valid articles of type 1 whose measure unit has type 1 and that are not
        /// additions, ordered by code. Descriptions fall back from the current language to the main
        /// language, then to the article's own text.
        /// </summary>
        private static string ZCoverArticlesQuery
        {
            get
            {
                // The COALESCE order prefers the current language's short description, then its
                // long one, then the main language's short and long ones, and last the article's
                // own short and long text. The !! tokens stay in the text as written, and this
                // class does not replace them.
                string query = @"SELECT 
articles.id,
articles.code, 
COALESCE(los.description, lol.description, lss.description, lsl.description, articles.short_description, articles.description) AS description
FROM articles 
LEFT JOIN lan_articles lol ON (lol.field_name = 'DESCRIPTION'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = articles.id)
LEFT JOIN lan_articles los ON (los.field_name = 'SHORT_DESCRIPTION'  AND los.language_id = !!CurrentLanguageID AND los.parent_id = articles.id)
LEFT JOIN lan_articles lsl ON (lsl.field_name = 'DESCRIPTION'  AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = articles.id)
LEFT JOIN lan_articles lss ON (lss.field_name = 'SHORT_DESCRIPTION'  AND lss.language_id = !!MainLanguageID AND lss.parent_id = articles.id)
INNER JOIN measure_units m ON m.id = articles.measure_unit_id
WHERE articles.is_valid = 1
AND articles.article_type = 1
AND m.measure_unit_type = 1
AND articles.is_addition = 0
!!ShopArticlesFilter
ORDER BY articles.code";

                return query;
            }
        }
        private static string _ZCoverPopupQuery
        {
            get
            {
                // The $ prefix has no placeholders, so the text is used as written. There is no
                // WHERE clause, so every popup layer is listed.
                string query = $@"SELECT 
pl.id,
pl.code, 
COALESCE(lol.description, lsl.description, pl.description) AS description
FROM popup_layers pl 
LEFT JOIN lan_popup_layers lol ON (lol.field_name = 'DESCRIPTION'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)
LEFT JOIN lan_popup_layers lsl ON (lsl.field_name = 'DESCRIPTION'  AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)
ORDER BY pl.code";

                return query;
            }
        }
        /// <summary>
        /// The combo takes its SQL as an array of lines, so the query text is split on the platform
        /// newline.
        /// </summary>
        private static string[] ZCoverPopupQueryArray
        {
            get
            {
                // If the source text uses line endings other than Environment.NewLine, the whole
                // query stays a single element. StringSplitOptions.None keeps any empty lines.
                return _ZCoverPopupQuery.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            }
        }
        private static string[] ZCoverArticlesQueryArray
        {
            get
            {
                return ZCoverArticlesQuery.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            }
        }
        #endregion

        #region Members
        RadioButton rbArticle = new RadioButton();
        DbSearchComboBox cbZCoverArticle = new DbSearchComboBox();

        RadioButton rbPopup = new RadioButton();
        DbSearchComboBox cbZCoverPopup = new DbSearchComboBox();

        #endregion

        #region Initializers


        public CoverChargeControl(GroupBox gbContainer, DbController dbController)
        {
            InitializeComponent(gbContainer, dbController);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The fields are re-created here before being added to the group box, so the instances
        /// built at declaration never reach the screen.
        /// </summary>
        private void InitializeComponent(GroupBox gbContainer, DbController dbController)
        {
            rbPopup = new RadioButton();
            rbArticle = new RadioButton();
            cbZCoverPopup = new DbSearchComboBox();
            cbZCoverArticle = new DbSearchComboBox();

            gbContainer.Text = Trl.T("Cover charge control");
            gbContainer.Controls.Add(rbPopup);
            gbContainer.Controls.Add(rbArticle);
            gbContainer.Controls.Add(cbZCoverPopup);
            gbContainer.Controls.Add(cbZCoverArticle);

            // 
            // rbPopup
            // 
            this.rbPopup.AutoSize = true;
            this.rbPopup.Location = new System.Drawing.Point(26, 59);
            this.rbPopup.Name = "rbPopup";
            this.rbPopup.Size = new System.Drawing.Size(119, 20);
            this.rbPopup.TabIndex = 5;
            this.rbPopup.Text = Trl.T("Selection popup");
            this.rbPopup.UseVisualStyleBackColor = true;
            this.rbPopup.CheckedChanged += new System.EventHandler(this.RbPopup_CheckedChanged);
            // 
            // rbArticle
            // 
            this.rbArticle.AutoSize = true;
            this.rbArticle.Location = new System.Drawing.Point(26, 33);
            this.rbArticle.Name = "rbArticle";
            this.rbArticle.Size = new System.Drawing.Size(97, 20);
            this.rbArticle.TabIndex = 4;
            this.rbArticle.Text = Trl.T("Fixed article");
            this.rbArticle.UseVisualStyleBackColor = true;
            this.rbArticle.CheckedChanged += new System.EventHandler(this.RbArticle_CheckedChanged);
            // 
            // cbZCoverPopup
            // 
            this.cbZCoverPopup.ComboFillSql = CoverChargeControl.ZCoverPopupQueryArray;
            this.cbZCoverPopup.DbController = dbController;
            this.cbZCoverPopup.DbFieldName = DbFieldNameZCoverPopupId;
            this.cbZCoverPopup.EditWidth = 80;
            this.cbZCoverPopup.Enabled = false;
            this.cbZCoverPopup.Location = new System.Drawing.Point(172, 60);
            this.cbZCoverPopup.Name = "cbZCoverPopup";
            this.cbZCoverPopup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbZCoverPopup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbZCoverPopup.Size = new System.Drawing.Size(373, 22);
            this.cbZCoverPopup.TabIndex = 6;
            this.cbZCoverPopup.ToOpenFormName = null;
            // 
            // cbZCoverArticle
            // 
            this.cbZCoverArticle.ComboFillSql = ZCoverArticlesQueryArray;
            this.cbZCoverArticle.AlphanumericSort = true;
            this.cbZCoverArticle.DbController = dbController;
            this.cbZCoverArticle.DbFieldName = DbFieldNameZCoverArticleId;
            this.cbZCoverArticle.EditWidth = 80;
            this.cbZCoverArticle.Enabled = false;
            this.cbZCoverArticle.Location = new System.Drawing.Point(172, 32);
            this.cbZCoverArticle.Name = "cbZCoverArticle";
            this.cbZCoverArticle.PageSize = 10023;
            this.cbZCoverArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbZCoverArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbZCoverArticle.Size = new System.Drawing.Size(373, 22);
            this.cbZCoverArticle.TabIndex = 5;
            this.cbZCoverArticle.ToOpenFormName = null;
        }

        /// <summary>
        /// Unchecking clears the combo's value as well, so switching options never leaves both
        /// fields holding an id.
        /// </summary>
        private void RbPopup_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on both checking and unchecking. When the other radio button is checked,
            // this one is unchecked automatically, so the else branch clears the option that was
            // chosen before.
            if (rbPopup.Checked == true)
            {
                Enable(cbZCoverPopup);
            }
            else
            {
                ClearAndDisable(cbZCoverPopup);
            }
        }

        private void RbArticle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbArticle.Checked == true)
            {
                Enable(cbZCoverArticle);
            }
            else
            {
                ClearAndDisable(cbZCoverArticle);
            }
        }

        /// <summary>
        /// An article id takes precedence: when a record holds both ids, only the article option is
        /// shown as chosen.
        /// </summary>
        public void InitializeControls(DbDataRecord record)
        {
            // Re-enables the group box each time a record loads, whatever its state before.
            rbPopup.Parent.Enabled = true;

            // For a null record, record?[...] yields null, so neither condition holds and the else
            // branch leaves both options unchecked.
            if (record?[DbFieldNameZCoverArticleId] != null && record?[DbFieldNameZCoverArticleId] != DBNull.Value)
            {
                rbArticle.Checked = true;
                // Setting Checked to a value it already has raises no CheckedChanged event, so the
                // combo is enabled here directly rather than relying on the handler.
                cbZCoverArticle.Enabled = rbArticle.Checked;
            }
            else if (record?[DbFieldNameZCoverPopupId] != null && record?[DbFieldNameZCoverPopupId] != DBNull.Value)
            {
                rbPopup.Checked = true;
                cbZCoverPopup.Enabled = rbPopup.Checked;
            }
            else
            {
                // Unchecking a button that was checked fires its handler, which also resets that
                // combo's DbValue to DBNull.
                rbArticle.Checked = false;
                rbPopup.Checked = false;
                cbZCoverArticle.Enabled = false;
                cbZCoverPopup.Enabled = false;
            }
        }

        public void Enable(DbSearchComboBox targetCombo)
        {
            // A null combo is ignored, with no error.
            if (targetCombo is null)
            {
                return;
            }
            targetCombo.Enabled = true;
        }

        /// <summary>
        /// Setting DbValue to DBNull writes an empty field back to the record, not just a blank
        /// display.
        /// </summary>
        public void ClearAndDisable(DbSearchComboBox targetCombo)
        {
            if (targetCombo is null)
            {
                return;
            }
            targetCombo.Enabled = false;
            targetCombo.Clear();
            // Clear empties only the editor, while the DbValue assignment also resets the bound
            // field value.
            targetCombo.DbValue = DBNull.Value;
        }
        #endregion
    }
}
