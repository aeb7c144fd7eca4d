/*
 * Single-instance window that links the selected article to chosen shops and online price levels
 * in shop_online_assortment. The constructor fills two checked lists by SQL: shops whose websocket
 * username and password are both non-empty, and online price levels in which the first selected
 * article has a price. Saving reads the article's existing assortment rows once, inserts a valid
 * row for each missing shop and price level pair, and revalidates invalid ones. The database
 * controller and the open instance are static and shared by every call; closing clears the
 * instance and refreshes the controller's assortment-related controls.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using QUAVORIX.Admin.Components;

namespace Plugin.Renranix.Admin
{
    public partial class WizardAssortmentsInArticleForm : System.Windows.Forms.Form
    {
        #region Private declarations
        private static WizardAssortmentsInArticleForm currentInstance = null;
        /// <summary>
        /// Static, so each new form replaces the controller used by every method, including the
        /// close handler attached in CreateInstance.
        /// </summary>
        private static DbController dbController;
        private static object _creationLocker = new object();
        #endregion


        #region Public methods

        public WizardAssortmentsInArticleForm(DbController dBcontroller)
        {
            // Must run first, because it creates the list boxes whose designer SQL is replaced
            // below.
            InitializeComponent();
            dbController = dBcontroller;
            cklbShopArticle.ListFillSql = FillCkShopRenranix();
            cklbShopArticle.FillListBox();

            // Reads record 0 of the selection, so the controller needs at least one selected
            // record with code and Description fields.
            this.lblDescIniz.Text+= string.Format( " Artilcolo selezionato: ({0}) {1} ", 
                dbController.SelectedRecords.GetRecord(0)["code"].ToString(),
                 dbController.SelectedRecords.GetRecord(0)["Description"].ToString());

            cklbPricelistArticle.ListFillSql = FillCkPricelistRenranix();
            cklbPricelistArticle.FillListBox();
        }

        private string[] FillCkShopRenranix()
        {
            return new string[]
            {
                "SELECT s.id, CAST(s.code AS VARCHAR(30))||' '||s.description ",
                " FROM shops s ",
                " WHERE  (s.websocket_auth_username IS NOT NULL AND s.websocket_auth_username <> '')  AND (s.websocket_auth_password IS NOT NULL AND s.websocket_auth_password <> '') ",
                "ORDER BY s.code"
            };
        }

        private string[] FillCkPricelistRenranix()
        {
            // The article id is concatenated into the SQL as an integer. The list then holds only
            // price levels that have a price row for this article and have is_on_line = 1.
            int sArticleId = dbController.SelectedRecords.GetRecord(0).ID;
            return new string[]
            {
                "SELECT pl.id, CAST(pl.code AS VARCHAR(30))||' '||pl.description ",
                 " FROM prices p  LEFT JOIN pricelevels pl on p.pricelevel_id = pl.id " ,
                " WHERE   pl.is_on_line = 1  AND p.article_id = " + sArticleId,
                "ORDER BY pl.code"
            };
        }

        /// <summary>
        /// Shows the only WizardAssortmentsInArticleForm instance available 
        /// (single instance mode), bringing it to front if it is already open.
        /// </summary>
        public static void CreateInstance(DbController oDbController)
        {
            // TryEnter does not wait: if another thread holds the lock, the call returns without
            // showing or raising the form.
            if (System.Threading.Monitor.TryEnter(_creationLocker))
            {
                try
                {
                    if (currentInstance == null)
                    {
                        currentInstance = new WizardAssortmentsInArticleForm(oDbController);
                        Globals.TranslateForm(currentInstance);

                        currentInstance.FormClosed += (sender, e) =>  
                        {
                            if (oDbController != null && oDbController.SelectedRecords.RecordCount > 0)
                            {
                                dbController.RefreshTableRelatedControls(new StringCollection { "shop_online_assortment" });
                            }

                        }; 

                        currentInstance.Show();
                    }
                    else
                    {
                        // An already open form is brought forward instead of creating a second
                        // one. currentInstance is cleared again by the FormClosed handler.
                        currentInstance.BringToFront();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(_creationLocker);
                }
            }
        }

        private bool SaveArticleSelections(int[] shopIDS, int[] pricelevelIDS)
        {
            bool bParametersOk = false;
            lblError.Visible = false;
            int articleId = dbController.SelectedRecords.GetRecord(0).ID;

            string strSelectShopOnLineAssortment = @"SELECT *  FROM shop_online_assortment  soa  WHERE soa.article_id = {0} ";

            if (shopIDS.Length != 0 &&  pricelevelIDS.Length != 0)
            {
                // The article's existing rows are loaded once and then searched in memory for each
                // pair, so inside the loop the server is contacted only for ids and writes.
                DataTable onLineAssortmentDt = Globals.SelectDataTable(string.Format(strSelectShopOnLineAssortment, articleId, string.Join(",", pricelevelIDS), string.Join(",", shopIDS)));
                bParametersOk = true;
                // Every shop is paired with every price level. For example, 2 shops and 3 levels
                // give 6 pairs, and each pair gets a valid row unless one already exists.
                foreach (int sId in shopIDS)
                {
                    foreach(int plId in pricelevelIDS)
                    {
                        DataRow[] drOnlineArticle = onLineAssortmentDt.Select("shop_id= " + sId + " AND pricelevel_id= " + plId);

                        if (drOnlineArticle.Length  == 0) // not found
                        {
                            string strInsertShopOnLineAssortment = string.Format(" INSERT INTO shop_online_assortment (id, shop_id, article_id, pricelevel_id, is_valid)" +
                                                        " VALUES " +
                                                        " ( {0},{1},{2},{3}, 1  ) ",
                                                       new object[]{Globals.Server.SelectNextval(Globals.DbAlias, "shop_online_assortment"),sId ,  articleId, plId});

                            Globals.Server.ExecuteSql(Globals.DbAlias, strInsertShopOnLineAssortment);
                        }
                        else
                        {
                            // Only the first matching row is checked. A row that is already valid
                            // is left unchanged, and pairs that were not selected are never
                            // invalidated.
                            if (!Convert.ToBoolean(drOnlineArticle[0]["is_valid"]))
                            {
                                string strUpdateShopOnLineAssortment = string.Format(" UPDATE shop_online_assortment SET is_valid = 1 WHERE id = {0} ",
                                                    drOnlineArticle[0]["id"]);

                                Globals.Server.ExecuteSql(Globals.DbAlias, strUpdateShopOnLineAssortment);

                            }

                        }
                    }
                }
            }
            else
            {
                // Returning false keeps the form open so this message stays visible.
                lblError.Text = "ATTENZIONE: Occorre selezionare almeno un negozio ed un listino.";
                lblError.Visible = true;
                bParametersOk = false;
            }
            return bParametersOk;
        }
        #endregion

        #region Event handling
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnProcessAssortment_Click(object sender, EventArgs e)
        {
            int[] iPricelistIDs = cklbPricelistArticle.GetSelectedItemsIDs();
            int[] iShopIDs  = cklbShopArticle.GetSelectedItemsIDs();

            // The form closes only after a save with at least one shop and one price level
            // selected; otherwise it stays open and shows lblError.
            if ( SaveArticleSelections(iShopIDs, iPricelistIDs))
            {
                this.Close();
            }
        }



        private void WizardAssortmentsInArticleForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Clearing the static instance lets the next CreateInstance call build a new form.
            currentInstance = null;
        }
        #endregion
    }
}
