/*
 * Lets the user pick articles by group column letter, group and price level, and saves them as
 * shop_online_assortment rows for the first record selected in the DbController passed to
 * CreateInstance. CreateInstance keeps a single open form in the static currentInstance, and the
 * FormClosed handler sets it back to null. Choices cascade: the letter combo enables the group
 * combo and rebuilds its SQL, and the group combo enables the price level combo. Group and price
 * level changes both rebuild and refill the article list through FillCkAssortmentArticles. Saving
 * inserts missing rows or sets is_valid back to 1, then closes the form, which refreshes related
 * controls when records are selected.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using QUAVORIX.Admin.Components;

using QUAVORIX.Utilities;

using Plugin.Renranix.SharedClasses;

namespace Plugin.Renranix.Admin
{
    public partial class WizardAssortmentsForm : Form
    {
        #region - VARIABLES

        /// <summary>
        /// The open form, or null. While it is set, CreateInstance brings it to the front instead
        /// of building another.
        /// </summary>
        private static WizardAssortmentsForm currentInstance = null;
        /// <summary>
        /// With TryEnter and no timeout, a call made while another thread holds this lock returns
        /// at once and does nothing.
        /// </summary>
        private static Object _creationLocker = new object();
        /// <summary>
        /// Set by CreateInstance. SaveArticleSelections takes the shop id from its first selected
        /// record.
        /// </summary>
        private static DbController dbController;

        #endregion

        #region - CONSTRUCTORS

        public WizardAssortmentsForm()
        {
            InitializeComponent();

            // The design-time list SQL has "WHERE 1<>1", so this first fill leaves the list empty.
            ckAssortmentArticles.FillListBox();
            // Index 0 is the blank item, whose value is null, so nothing is filtered until a
            // letter is picked.
            cbArticleGroupLetter.SelectedIndex = 0;
            cbArticleGroup.Nullable = true;
            // Group and price level start disabled and open up in order: letter, then group, then
            // price level.
            cbArticleGroup.Enabled = false;
            cbPricelevel.Nullable = true;
            cbPricelevel.Enabled = false;
        }

        #endregion

        #region - METHODS
        public static void CreateInstance(QUAVORIX.Admin.Components.DbController oDbController)
        {
            if (System.Threading.Monitor.TryEnter(_creationLocker))
            {
                try
                {
                    if (currentInstance == null)
                    {
                        currentInstance = new WizardAssortmentsForm();
                        dbController = oDbController;
                        Globals.TranslateForm(currentInstance);
                        currentInstance.FormClosed += delegate 
                        {
                            // The refresh runs only when the passed controller has at least one
                            // selected record.
                            if (oDbController != null && oDbController.SelectedRecords.RecordCount > 0)
                            {
                                dbController.RefreshTableRelatedControls(new System.Collections.Specialized.StringCollection { "shop_online_assortment" });
                            }
                        };
                        currentInstance.Show();
                    }
                    else
                    {
                        currentInstance.BringToFront();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(_creationLocker);
                }
            }
        }

        private void cbArticleGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The price level combo is enabled only while a group is shown. The list is rebuilt
            // either way from the current values.
            if (!String.IsNullOrEmpty(cbArticleGroup.Text))
            {
                cbPricelevel.Enabled = true;
            }
            else
            {
                cbPricelevel.Enabled = false;
            }

            ckAssortmentArticles.ListFillSql = FillCkAssortmentArticles();

            ckAssortmentArticles.FillListBox();
        }

        private void cbArticleGroupLetter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The blank letter item has a null value, so choosing it clears the group and disables
            // the group combo.
            if (cbArticleGroupLetter.DbValue == DBNull.Value)
            {
                cbArticleGroup.DbValue = DBNull.Value;
                cbArticleGroup.Enabled = false;
            }
            else
            {
                cbArticleGroup.Enabled = true;

                // Index 1 to 4 maps to "a" to "d". For example, picking "C" (index 3) filters on
                // group_c_id. Any other index keeps "a".
                String groupLetter = "a";

                if (cbArticleGroupLetter.SelectedIndex == 1)
                    groupLetter = "a";

                if (cbArticleGroupLetter.SelectedIndex == 2)
                    groupLetter = "b";

                if (cbArticleGroupLetter.SelectedIndex == 3)
                    groupLetter = "c";

                if (cbArticleGroupLetter.SelectedIndex == 4)
                    groupLetter = "d";

                // Lists only groups that some article uses in that column and that have
                // is_for_renranix set.
                cbArticleGroup.ComboFillSql = new string[] { "SELECT g.id, CAST(code AS VARCHAR(30)), ", " description ",
                                                                     "FROM groups g", "WHERE id in (SELECT group_" + groupLetter + "_id FROM articles WHERE (group_" + groupLetter + "_id is not null) GROUP BY group_" + groupLetter + "_id) AND is_for_renranix = 1", "!!VisibilityChildFilter(g.)", "ORDER BY code" };

                // Reloads the group choices from the SQL just set for the chosen column.
                cbArticleGroup.FillComboBox();
            }
        }

        private void cbPricelevel_EditValueChanged(object sender, EventArgs e)
        {
            ckAssortmentArticles.ListFillSql = FillCkAssortmentArticles();
            ckAssortmentArticles.FillListBox();
        }
        #endregion

        #region - FUNCTIONS
        /// <summary>
        /// Builds the article list SQL. The price level text must parse as a number, or the query
        /// ends in "WHERE 1&lt;&gt;1" and the list is empty. With no group, groupFilter stays a
        /// blank and every valid article priced at that level is listed. Example: letter "B", group
        /// 12 and price level 5 add "AND a.group_B_id = 12" and "AND p.pricelevel_id = 5".
        /// </summary>
        private string[] FillCkAssortmentArticles()
        {

            long pricelevelId;
            if (!String.IsNullOrEmpty(cbPricelevel.Text) && long.TryParse(SafeConvert.ToString(cbPricelevel.Text), out pricelevelId))
            {
                string groupFilter = " ";
                if (!String.IsNullOrEmpty(cbArticleGroup.Text))
                {
                    long articleGroupId;
                    string groupLetter = SafeConvert.ToString(cbArticleGroupLetter.Text);
                    // The letter is pasted into a column name, so it must pass IsGroupLetter. A
                    // letter that fails it, or a group value that isn't a number, gives "1<>1",
                    // which empties the list rather than dropping the group filter.
                    if (IsGroupLetter(groupLetter) && long.TryParse(SafeConvert.ToString(cbArticleGroup.DbValue), out articleGroupId))
                        groupFilter = $"AND a.group_{groupLetter}_id = " + articleGroupId;
                    else
                        groupFilter = " AND 1<>1 ";
                }

                return new string[] { "SELECT a.id, CAST(a.code AS VARCHAR(30))||' '||a.description ", " FROM prices p ",
                                                                     " LEFT JOIN articles a ON a.id = p.article_id ", "WHERE a.is_valid = 1 !!VisibilityChildFilter(a.)",
                                                                     groupFilter, " AND p.pricelevel_id = " + pricelevelId, "ORDER BY a.code"};
            }
            
            return new string[] { " SELECT a.id, CAST(a.code AS VARCHAR(30))||' '||a.description FROM articles a ",
                                      " WHERE 1<>1 "};
            
        }

        /// <summary>
        /// True only for exactly one ASCII letter. "", " " (the blank item) and "AB" all fail.
        /// </summary>
        private static bool IsGroupLetter(string letter)
        {
            return letter != null && letter.Length == 1 &&
                   ((letter[0] >= 'A' && letter[0] <= 'Z') || (letter[0] >= 'a' && letter[0] <= 'z'));
        }

        private void SaveArticleSelections(int[] articleIds)
        {
            // Does nothing without a controller or a selected record. The first selected record's
            // ID is the shop id.
            if (dbController == null || dbController.SelectedRecords.RecordCount == 0)
                return;

            var shopId = dbController.SelectedRecords.GetRecord(0).ID;

            // An empty selection writes nothing.
            if (!articleIds.Any())
                return;

            var pricelevelId = long.Parse(SafeConvert.ToString(cbPricelevel.Text));

            // One query fetches the existing rows for this shop, price level and every chosen
            // article. Each article is then looked up in memory with DataTable.Select.
            var articleAssortmentIds = Globals.SelectDataTable($" SELECT *" +
                                                                $" FROM shop_online_assortment " +
                                                                $" soa " +
                                                                $" WHERE soa.shop_id = {shopId} " +
                                                                $" AND soa.pricelevel_id = {pricelevelId} " +
                                                                $" AND soa.article_id IN ( {string.Join(",", articleIds)} )");

            
            if (articleIds.Any())
            {
                foreach (var articleId in articleIds)
                {
                    // Example: with articles 7 and 9 chosen, where 7 already has a row with
                    // is_valid 0, article 7's row is set back to valid and a new row is inserted
                    // for 9.
                    DataRow[] articleIdExists = articleAssortmentIds.Select($"article_id = {articleId}");

                    if (articleIdExists.Length == 0)
                    {
                        // The new id comes from SelectNextval for shop_online_assortment. Each
                        // insert is its own ExecuteSql call.
                        var insert = $" INSERT INTO shop_online_assortment (id, shop_id, article_id, pricelevel_id, is_valid) VALUES " +
                                    $" ( " +
                                    $"{Globals.Server.SelectNextval(Globals.DbAlias, "shop_online_assortment")}," +
                                    $"{shopId}," +
                                    $"{articleId}," +
                                    $"{pricelevelId}, 1 " +
                                    $" ) ";

                        Globals.Server.ExecuteSql(Globals.DbAlias, insert);
                    }
                    else
                    {
                        // Rows that are already valid are left as they are. Rows for articles that
                        // are not selected are never changed or removed.
                        if (!Convert.ToBoolean(articleIdExists[0]["is_valid"]))
                        {
                            var update = $" UPDATE shop_online_assortment SET is_valid = 1 WHERE id = {articleIdExists[0]["id"]} ";
                            Globals.Server.ExecuteSql(Globals.DbAlias, update);
                        }
                    }
                }
            }
        }

        #endregion

        #region - EVENT FUNCTIONS

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnProcessAssortment_Click(object sender, EventArgs e)
        {
            // Saves first and then closes, so both FormClosed handlers run after the writes.
            var articleIds = ckAssortmentArticles.GetSelectedItemsIDs();
            SaveArticleSelections(articleIds);
            Close();
        }

        private void WizardAssortmentsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the instance lets the next CreateInstance call build a new form.
            currentInstance = null;
        }
        #endregion

    }
}
