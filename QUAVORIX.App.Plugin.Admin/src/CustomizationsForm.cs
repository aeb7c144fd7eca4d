/*
 * Lends tab pages and event handlers from one designer-built form to host admin forms for articles
 * and shops. CustomizeArticlesForm and CustomizeShopsForm move pages out of sourceTabControl into
 * the host's "tabControl" and subscribe handlers to the host's controller events. For shops, the
 * bind handler syncs unbound controls, refills the till combo and rebuilds the menu image panels.
 * The load handler refills the two hall combos, and the input check writes menu codes back to
 * their rows. For articles, insert and update copy the shop visibility grid to every selected
 * article, and a link copies one shop's visibility to shops of the same shop type.
 * CustomizeShopsForm must run before any record loads, because it is where the hall combo fields
 * are set.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Plugin.CALRAFEN.App.SharedClasses.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.App.Plugin.Admin
{
    public partial class CustomizationsForm : FormBase
    {
        /// <summary>
        /// Handles the host's BeforeActionClear. The status combo is not bound to a field, so its
        /// text is blanked by hand. The method always returns true.
        /// </summary>
        private bool shopsForm_frm_BeforeActionClear()
        {
            // reset combo in UI
            cbMyStatus.Text = "";
            return true;
        }

        /// <summary>
        /// Runs after the host controller binds a table. It brings in line the controls that
        /// binding does not set and rebuilds the menu images.
        /// </summary>
        private void shopsForm_dbController_AssignUnboundedControls(DbDataTable table)
        {
            // The checkbox handlers are called directly with null arguments; they read only the
            // checkboxes. This sets the take-away group and openings grid enabled state from the
            // freshly bound check values.
            cbTakeAwayEnabled_CheckedChanged(null, null);
            cbTaOverrideHours_CheckedChanged(null, null);

            // With no record, only the status text is cleared and the till combo is left as it
            // was.
            if (table.RecordCount > 0)
            {
                // A stored value above 1 shows as index 1, while 0 and 1 map straight to the combo
                // index. If the index changes, cbMyStatus_SelectedIndexChanged writes it back to
                // the first selected record, so a stored 3 becomes 1 in the record.
                int status = Convert.ToInt32(table.GetRecord(0).GetField("my_oww_status").OriginalValue);
                if (status > 1)
                {
                    status = 1;
                }
                // set UI
                cbMyStatus.SelectedIndex = status;

                // Get selected value
                object selectedValue = this.dbSearchCB_Till_AutoProc.DbValue;
                // DbValue, EditValue and EditText are captured before Clear because clearing and
                // refilling the combo drops them. They are restored after the fill.
                object selectedEditValue = this.dbSearchCB_Till_AutoProc.EditValue;
                string editText = this.dbSearchCB_Till_AutoProc.EditText;
                // Populate combo with tills of current shop
                this.dbSearchCB_Till_AutoProc.Clear();
                // The till list is limited to the bound shop's id. The same SQL is reused below to
                // find the position of the edit value.
                string whereClause = "WHERE shop_id = " + Convert.ToInt32(table.GetRecord(0).GetField("id").OriginalValue).ToString();
                string fillSql = string.Format("select id, code, description from tills {0} order by code", whereClause);
                this.dbSearchCB_Till_AutoProc.ComboFillSql = new string[] { fillSql };
                this.dbSearchCB_Till_AutoProc.FillComboBox();

                // Restore value
                this.dbSearchCB_Till_AutoProc.EditText = editText;
                // EditText is set before EditValue, so the value is the last thing written.
                this.dbSearchCB_Till_AutoProc.EditValue = selectedEditValue;

                // If combo has no valid field and selectedEditValue is valid, check if
                // selectedEditValue is one of the listed items.

                if ((selectedValue == null || (selectedValue == DBNull.Value))
                    && !dbSearchCB_Till_AutoProc.EditValue.IsNullOrDbNull())
                {
                    // The fill query is run again to get a DataTable that can be searched, because
                    // the combo's own items are not searched here.
                    DataTable tillsTable = Globals.SelectDataTable(fillSql);

                    // The edit value goes through its string form and the ToInt32 extension, then
                    // is compared with each row's ID. The first matching row wins.
                    DataRow SelectedDatarow = tillsTable.AsEnumerable().FirstOrDefault(x => x.Field<int>("ID") == dbSearchCB_Till_AutoProc.EditValue.ToString().ToInt32());
                    // The value passed to SelectRecord is the row index plus one, or 0 when no row
                    // matches. For example, a match on the third row gives IndexOf 2 and
                    // SelectRecord(3).
                    int selectedRecord = 0;
                    if(SelectedDatarow != null)
                    {
                        selectedRecord = tillsTable.Rows.IndexOf(SelectedDatarow) + 1;
                    }

                    // Select the Till
                    this.dbSearchCB_Till_AutoProc.SelectRecord(selectedRecord);
                }
            }
            else
            {
                cbMyStatus.Text = "";
            }

            // Runs on every bind, with or without a record. If vwShopMenus has no rows, the panel
            // ends up empty.
            shopsForm_PopulateMenuImages();
        }

        /// <summary>
        /// Runs on each record load. Both hall combos are refilled with halls linked through
        /// till_halls to any till whose shop_id equals record.ID.
        /// </summary>
        private void ShopsForm_dbController_LoadExtraRecordData(DbDataRecord record)
        {
            _ridersDeliveryHallsCombo.Clear();
            _selfDeliveryHallsCombo.Clear();

            // Each fragment starts or ends with a space, or is a bracket. This way the pieces
            // still form one statement when run together. Both combos get the same array.
            var sqlQuerie = new string[]
            {
                "SELECT id, code, description ",
                "FROM restaurant_halls ",
                "WHERE id IN ",
                "(",
                " SELECT th.hall_id ",
                " FROM till_halls th ",
                " WHERE till_id IN ",
                " (",
                "   SELECT id ",
                "   FROM tills ",
                $"   WHERE shop_id IN ({record.ID})",
                " )",
                ") ",
                "ORDER BY description"
            };

            _ridersDeliveryHallsCombo.ComboFillSql = sqlQuerie;
            _selfDeliveryHallsCombo.ComboFillSql = sqlQuerie;
            _ridersDeliveryHallsCombo.FillComboBox();
            _selfDeliveryHallsCombo.FillComboBox();
            // This has to follow FillComboBox, since it reads the popup's RecordCount. A combo
            // with no halls is disabled.
            _ridersDeliveryHallsCombo.Enabled = _ridersDeliveryHallsCombo.PopupControl.RecordCount > 0;
            _selfDeliveryHallsCombo.Enabled = _selfDeliveryHallsCombo.PopupControl.RecordCount > 0;
        }

        /// <summary>
        /// Handles the host's CheckUserInput. Every menu-code text box's text is written into the
        /// DataRow in its Tag, even after an empty one is found. Any empty code makes the check
        /// fail and shows one message.
        /// </summary>
        private bool ShopsForm_dbController_CheckUserInput()
        {
            // ret starts true, so the block below always runs.
            bool ret = true;

            if (ret)
            {
                // update modified menu codes
                string errorMessage = string.Empty;

                // Each Tag holds the same DataRow that backs the panel, so these writes reach the
                // vwShopMenus data source.
                foreach (var textBox in imgCodeTextboxes)
                {
                    ((DataRow)textBox.Tag)["code"] = textBox.Text.ToString();
                    if (string.IsNullOrEmpty(textBox.Text))
                    {
                        errorMessage = Trl.T("Verificare i codici dei menu");
                        ret = false;
                    }
                }
                if (!ret && !string.IsNullOrEmpty(errorMessage))
                {
                    MessageBox.Show(errorMessage);
                }
            }

            return ret;
        }

        #region ArticlesForm

        /// <summary>
        /// Controls of ArticlesFormPage, which moves to the articles host in CustomizeArticlesForm.
        /// </summary>
        protected DevExpress.XtraEditors.GroupControl groupControl2;
        private LinkLabel llCopyToAllShops;
        protected DbGrid gdShopVisibility;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvShopVisibility; // vista di visibilitaà sugli shops/APP

        protected DbGrid gdCustomLabels;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvCustomLabels;
        protected DevExpress.XtraEditors.GroupControl groupControl1;

        public CustomizationsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The controller is stored before InitializeComponent, so it is already set while the
        /// designer code runs. CustomizeArticlesForm works through this.dbController, which only
        /// this constructor assigns here.
        /// </summary>
        public CustomizationsForm(DbController dbController)
        {
            this.dbController = dbController;
            InitializeComponent();
        }

        /// <summary>
        /// Moves ArticlesFormPage into the host, hooks this form's own dbController rather than
        /// frm.dbController, and translates the captions. If the host has no XtraTabControl named
        /// "tabControl", nothing is done.
        /// </summary>
        public void CustomizeArticlesForm(ArticlesForm frm)
        {
            XtraTabControl tabControl;
            tabControl = frm.GetControlByName("tabControl") as XtraTabControl;

            if (tabControl != null)
            {
                // The controller's table name is set to ARTICLES.
                dbController.DbTableName = "ARTICLES";

                // A tab page can belong to only one tab control, so it is removed from the source
                // first. Its child controls and their handlers move with it.
                this.sourceTabControl.TabPages.Remove(ArticlesFormPage);
                tabControl.TabPages.Add(ArticlesFormPage);

                this.llCopyToAllShops.Text = Trl.T("Copy selected row to all shops of same Shop Type");

                // Each call adds another subscription to every event and translates the captions
                // again.
                dbController.AssignUnboundedControls += new TableHandlingEvent(DbController_AssignUnboundedControls);

                dbController.BeforeInsert += new CheckUserInputEvent(articlesForm_dbController_BeforeInsert);
                dbController.BeforeUpdate += new CheckUserInputEvent(articlesForm_dbController_BeforeUpdate);

                this.groupControl1.Text = Trl.T(this.groupControl1.Text);
                foreach (GridColumnData columnData in gdCustomLabels.DbColumns)
                {
                    columnData.ColumnCaption = Trl.T(columnData.ColumnCaption);
                }
                this.groupControl2.Text = Trl.T(this.groupControl2.Text);
                foreach (GridColumnData columnData in gdShopVisibility.DbColumns)
                {
                    columnData.ColumnCaption = Trl.T(columnData.ColumnCaption);
                    // Combo item descriptions in the visibility grid columns are translated in
                    // place too.
                    if (columnData.ComboItems != null && columnData.ComboItems.Count > 0)
                    {
                        foreach (ComboItem item in columnData.ComboItems)
                        {
                            item.Description = Trl.T(item.Description);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update and insert both run the same visibility sync. Neither one vetoes the action.
        /// </summary>
        private bool articlesForm_dbController_BeforeUpdate()
        {
            ArticlesForm_SynchroShopVisibilities();
            return true;
        }

        private bool articlesForm_dbController_BeforeInsert()
        {
            ArticlesForm_SynchroShopVisibilities();
            return true;
        }

        /// <summary>
        /// Every bind turns MergedData off on the visibility grid if it was on.
        /// </summary>
        private void DbController_AssignUnboundedControls(DbDataTable table)
        {
            if (gdShopVisibility.MergedData)
            {
                gdShopVisibility.MergedData = false;
            }
        }

        /// <summary>
        /// Runs only when more than one article is selected; with one article nothing happens here.
        /// Each selected article's APP_ART_PER_SHOP_VISIBLE child table is made to match the grid.
        /// Shops in both get the grid's two flags, shops missing from the grid are deleted, and
        /// grid shops the article lacks are added. For example, with grid shops {1,2} and an
        /// article holding {2,3}, shop 2 is updated, 3 deleted and 1 added.
        /// </summary>
        private void ArticlesForm_SynchroShopVisibilities()
        {
            if (dbController.SelectedRecords.RecordCount > 1)
            {
                DbDataTable gdTable = this.gdShopVisibility.DataSource;
                for (int recCounter = 0; recCounter < dbController.SelectedRecords.RecordCount; recCounter++)
                {
                    DbDataRecord record = dbController.SelectedRecords.GetRecord(recCounter);
                    DbDataTable dt = record.GetTable("APP_ART_PER_SHOP_VISIBLE");
                    int counter = 0;
                    // The counter advances only for kept rows. After DeleteRecord the same index
                    // is read again, so the loop depends on the deleted row leaving RecordCount.
                    while (counter < dt.RecordCount)
                    {
                        DbDataRecord dr = dt.GetRecord(counter);
                        int shopID = Convert.ToInt32(dr["SHOP_ID"]);
                        DbDataRecord gdRecord = null;
                        // This is a linear search of the grid for the row's shop; the first match
                        // is used.
                        for (int gdCounter = 0; gdCounter < gdTable.RecordCount; gdCounter++)
                        {
                            if (Convert.ToInt32(gdTable.GetRecord(gdCounter)["SHOP_ID"]) == shopID)
                            {
                                gdRecord = gdTable.GetRecord(gdCounter);
                                break;
                            }
                        }
                        if (gdRecord != null)
                        {
                            dr["VISIBLE_TO_APP"] = gdRecord["VISIBLE_TO_APP"];
                            dr["VISIBLE_TO_APP_TA"] = gdRecord["VISIBLE_TO_APP_TA"];
                            counter++;
                        }
                        else
                        {
                            dt.DeleteRecord(dr);
                        }
                    }
                    // The second pass adds grid shops that are not yet in the article's table,
                    // checked after the deletions above.
                    for (counter = 0; counter < gdTable.RecordCount; counter++)
                    {
                        DbDataRecord gdRecord = gdTable.GetRecord(counter);
                        int shopID = Convert.ToInt32(gdRecord["SHOP_ID"]);
                        bool alreadyContained = false;
                        for (int tableCounter = 0; tableCounter < dt.RecordCount; tableCounter++)
                        {
                            if (Convert.ToInt32(dt.GetRecord(tableCounter)["SHOP_ID"]) == shopID)
                            {
                                alreadyContained = true;
                                break;
                            }
                        }
                        if (!alreadyContained)
                        {
                            // New child rows get ID -1, the article's own ID as ARTICLE_ID, and
                            // the grid row's flags.
                            DbDataRecord dr = new DbDataRecord("APP_ART_PER_SHOP_VISIBLE");
                            dr.ID = -1;
                            dr["ARTICLE_ID"] = record["ID"];
                            dr["SHOP_ID"] = shopID;
                            dr["VISIBLE_TO_APP"] = gdRecord["VISIBLE_TO_APP"];
                            dr["VISIBLE_TO_APP_TA"] = gdRecord["VISIBLE_TO_APP_TA"];
                            dt.AddRecord(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the two visibility flags of the first selected grid row to every other shop that
        /// shares a shop type with that row's shop. Matching grid rows are updated and missing ones
        /// added. Nothing is saved until the user runs Update.
        /// </summary>
        private void llCopyToAllShops_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount < 1)
            {
                MessageBox.Show(Trl.T("Please select one or more articles"));
                return;
            }
            if (this.gvShopVisibility.SelectedRowsCount > 0)
            {
                // Only the first selected row is used, even when several are selected.
                int[] rows = this.gvShopVisibility.GetSelectedRows();
                DataRowView dataRowView = gvShopVisibility.GetRow(rows[0]) as DataRowView;
                if (dataRowView != null)
                {
                    if (dataRowView["SHOP_ID"] == DBNull.Value)
                    {
                        MessageBox.Show(Trl.T("Select the shop"));
                        return;
                    }
                    object articleId = dataRowView["ARTICLE_ID"];
                    int shopID = Convert.ToInt32(dataRowView["SHOP_ID"]);
                    object visibleToApp = dataRowView["VISIBLE_TO_APP"];
                    object visibleToAppTA = dataRowView["VISIBLE_TO_APP_TA"];
                    // Both flags must hold a value before copying, since they are written as they
                    // are to every target shop.
                    if (visibleToApp == DBNull.Value || visibleToAppTA == DBNull.Value)
                    {
                        MessageBox.Show(Trl.T("Select values for visibility fields"));
                        return;
                    }

                    // Gets the distinct shop types of the chosen shop. If there are none, no
                    // targets exist and the method stops.
                    DataTable dt = Globals.SelectDataTable(string.Format("select distinct shop_type_id from shops_shop_types where shop_id={0}", shopID));
                    if (dt.Rows.Count == 0)
                    {
                        MessageBox.Show(Trl.T("Selected shop belongs to no shop type"));
                        return;
                    }
                    // Builds a comma list and trims the trailing comma. For example, types 4 and 7
                    // give "4,7". The list is never empty here because at least one row exists.
                    string where = string.Empty;
                    foreach (DataRow row in dt.Rows)
                    {
                        where += string.Format("{0},", row[0]);
                    }
                    where = where.Substring(0, where.Length - 1);
                    // Target shops are those in any of the types, except the source shop. Column 0
                    // is the id, and column 1 is code and description joined with a space, used as
                    // the lookup text for new rows.
                    dt = Globals.SelectDataTable(string.Format("select id, code||' '||description from shops where id in (select distinct shop_id from shops_shop_types where shop_type_id in ({0}) and shop_id<>{1})", where, shopID));
                    // The count shown covers every target shop, whether it will be added or
                    // modified.
                    if (MessageBox.Show(Trl.T("Add or modify {0} shops?", dt.Rows.Count), Trl.T("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return;
                    }
                    DbDataTable gridTable = this.gdShopVisibility.DataSource;
                    foreach (DataRow dataRow in dt.Rows)
                    {
                        int currentShopID = Convert.ToInt32(dataRow[0]);
                        string currentShopDescription = Convert.ToString(dataRow[1]);
                        bool found = false;
                        // A shop already in the grid gets its flags overwritten in place.
                        for (int counter = 0; counter < gridTable.RecordCount; counter++)
                        {
                            DbDataRecord record = gridTable.GetRecord(counter);
                            if (Convert.ToInt32(record["SHOP_ID"]) == currentShopID)
                            {
                                record["VISIBLE_TO_APP"] = visibleToApp;
                                record["VISIBLE_TO_APP_TA"] = visibleToAppTA;
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // New rows take ARTICLE_ID from the chosen row and get ID -1.
                            // SHOP_ID_LOOKUP is filled so the shop's text is in the grid without a
                            // reload.
                            DbDataRecord record = new DbDataRecord("APP_ART_PER_SHOP_VISIBLE");
                            record.ID = -1;
                            record["ARTICLE_ID"] = articleId;
                            record["SHOP_ID"] = currentShopID;
                            record["SHOP_ID_LOOKUP"] = currentShopDescription;
                            record["VISIBLE_TO_APP"] = visibleToApp;
                            record["VISIBLE_TO_APP_TA"] = visibleToAppTA;
                            gridTable.AddRecord(record);
                        }
                    }

                    // The same table, changed in place, is assigned back to the grid's DataSource.
                    this.gdShopVisibility.DataSource = gridTable;
                    MessageBox.Show(Trl.T("Remember to Update to apply modifications"));
                }
            }
        }

        #endregion

        #region GroupsForm

        /// <summary>
        /// Writes the combo index straight into my_oww_status of the first selected record. It also
        /// fires when the bind handler sets SelectedIndex. A negative index or an empty selection
        /// is ignored.
        /// </summary>
        private void cbMyStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbMyStatus.SelectedIndex >= 0 && this.dbController.SelectedRecords.RecordCount > 0)
            {
                this.dbController.SelectedRecords.GetRecord(0)["my_oww_status"] = cbMyStatus.SelectedIndex;
            }
        }
        #endregion

        #region ShopsForm

        private DbTextEdit tbAppCurrency;
        private Label label11;
        private DbTextEdit tbAppDescription;
        private Label label10;
        private ComboBox cbMyStatus;
        private Label label9;
        private DbMemoEdit dbTextShopOpenings;
        private Label label7;
        protected DbGrid grdOpenings;
        protected GridView gridView1;
        /// <summary>
        /// Holds one text box per menu image panel, in panel order. It is refilled by
        /// shopsForm_PopulateMenuImages, appended by btnAddImage_Click and read by the input check.
        /// </summary>
        private List<TextBox> imgCodeTextboxes = new List<TextBox>();

        private DbTextEdit tbEmail;
        private Label lblEmail;
        private Label lblAddress3;
        private Label lblAddress2;
        private DbTextEdit tbAddress3;
        private DbTextEdit tbAddress2;
        private DbTextEdit tbAddress1;
        private Label lblAddress1;
        private Label lblExtraInfos;
        private DbMemoEdit tbExtraInfos;
        private Label label1;
        private DbTextEdit tbLongitude;
        private DbTextEdit tbLatitude;
        private Label lblPhone;
        private DbTextEdit tbPhone;
        private Label label8;
        private GroupBox groupBox2;
        private Label label6;
        private DbTextEdit tbPaypalSignature;
        private DbTextEdit tbPaypalPassword;
        private Label label5;
        private DbTextEdit tbPaypalUserID;
        private Label label4;
        private DbCheckEdit cbAutoProcessOrders;
        protected DbGrid gdTAOpenings;
        protected GridView gvTAOpenings;
        private DbTextEdit tbTAToProdCenters;
        private Label label3;
        private DbTextEdit tbTAMaxModification;
        private Label label2;
        private DbCheckEdit cbTaOverrideHours;
        private DbCheckEdit cbTakeAwayEnabled;
        private DevExpress.XtraEditors.SimpleButton btnAddImage;
        private Panel pnlMenus;
        private DbGrid grdShopMenus;
        private GridView vwShopMenus;
        private ContextMenu mnuMenuImages;
        private MenuItem menuItem1;
        private DbSearchComboBox dbSearchCB_Till_AutoProc;
        private Label label12;
        private GroupBox gbTakeAway;
        private QUAVORIXGroupControl grpOrderTemplates;
        private QUAVORIXLabelControl lbOrdInvoiceTemplate;
        private DbComboBox cbOrdInvoiceTemplate;
        private QUAVORIXLabelControl lbOrderTemplate;
        private DbComboBox cbOrderTemplate;
        private DbCheckEdit dbCheckEditEnableExport;
        private DbSearchComboBox cbTAProdCenter;
        private XtraTabPage tabVoiceOrderApp;
        private DbSearchComboBox RiderDeliveryHallsComboApp;
        private QUAVORIXLabelControl lblRiderDeliveryHallApp;
        private DbSearchComboBox SelfDeliveryHallComboApp;
        private QUAVORIXLabelControl SelfDeliveryHallLabelApp;
        private DbCheckEdit chkVoiceOrderEnableApp;
        /// <summary>
        /// These are resolved by name from the host at the end of CustomizeShopsForm and filled in
        /// ShopsForm_dbController_LoadExtraRecordData.
        /// </summary>
        private DbSearchComboBox _ridersDeliveryHallsCombo;
        private DbSearchComboBox _selfDeliveryHallsCombo;

        private void shopsForm_PopulateMenuImages()
        {
            // Ripulisco il precedente contenuto del pannello
            var oldPanels = pnlMenus.Controls.Cast<Control>().ToList();
            // The controls are copied to a list before Clear, so the old panels can still be
            // disposed after the collection is emptied.
            pnlMenus.Controls.Clear();
            foreach (Control oldPanel in oldPanels)
            {
                foreach (PictureBox oldPb in oldPanel.Controls.OfType<PictureBox>())
                {
                    // Disposing a PictureBox does not dispose its Image, so each bitmap is
                    // released here first.
                    oldPb.Image?.Dispose();
                }
                oldPanel.Dispose();
            }
            imgCodeTextboxes.Clear();

            // Creo pannelli per ogni immagine
            for (int gvCounter = 0; gvCounter < this.vwShopMenus.DataRowCount; gvCounter++)
            {
                // Each data row of the view gets one panel, and its index sets the panel's
                // vertical position.
                DataRow row = this.vwShopMenus.GetDataRow(gvCounter);
                shopsForm_CreateMenuImagePanel(gvCounter, row);
            }
        }

        private void shopsForm_CreateMenuImagePanel(int position, DataRow row)
        {
            // The stream is left open, because a Bitmap built from a stream needs that stream for
            // as long as the bitmap lives.
            MemoryStream ms = new MemoryStream((byte[])row["image_data"]);
            Bitmap bmp = new Bitmap(ms);

            Panel panel = new Panel();
            panel.BorderStyle = BorderStyle.FixedSingle;
            panel.Size = new Size(510, 310);
            // Panels are 310 high and spaced 320 apart, which leaves a 10 pixel gap. For example,
            // position 2 sits at y = 20 + 640 = 660.
            panel.Location = new Point(20, 20 + 320 * position);
            pnlMenus.Controls.Add(panel);

            PictureBox pb = new PictureBox();
            pb.BorderStyle = BorderStyle.FixedSingle;
            pb.Size = new Size(500, 250);
            pb.Location = new Point(5, 5);
            pb.SizeMode = PictureBoxSizeMode.Zoom;
            pb.Image = bmp;
            // The picture's Tag lets the context menu find the row to delete. The text box below
            // carries the same row so the input check can write the code to it.
            pb.Tag = row;
            // One context menu is shared by all pictures. Its SourceControl tells menuItem1_Click
            // which picture was clicked.
            pb.ContextMenu = this.mnuMenuImages;
            panel.Controls.Add(pb);

            Label lbl = new Label();
            lbl.Text = Trl.T("Codice");
            lbl.Location = new Point(5, 260);
            panel.Controls.Add(lbl);

            TextBox tb = new TextBox();
            tb.Size = new System.Drawing.Size(295, tb.Size.Height);
            tb.Location = new Point(200, 260);
            tb.Text = Convert.ToString(row["code"]);
            tb.Tag = row;
            imgCodeTextboxes.Add(tb);
            panel.Controls.Add(tb);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Goes from the menu item to its ContextMenu, then to the PictureBox that opened it,
            // and takes the row from its Tag.
            DataRow rowToDelete = (DataRow)((PictureBox)((ContextMenu)((MenuItem)sender).Parent).SourceControl).Tag;
            for (int gvCounter = 0; gvCounter < this.vwShopMenus.DataRowCount; gvCounter++)
            {
                if (this.vwShopMenus.GetDataRow(gvCounter) == rowToDelete)
                {
                    // The matching row is deleted and all panels are rebuilt, so the panels below
                    // move up. If no row matches, nothing changes.
                    this.vwShopMenus.DeleteRow(gvCounter);
                    shopsForm_PopulateMenuImages();
                    return;
                }
            }
        }

        /// <summary>
        /// Moves the three shop pages into the host, hooks the check, bind and clear handlers, and
        /// adds a check box for is_ancard_enable. It then injects the voice order tab and resolves
        /// the hall combos. The load handler and the combo lookups run even when the host has no
        /// "tabControl".
        /// </summary>
        public void CustomizeShopsForm(ShopsForm frm)
        {
            XtraTabControl tabControl;
            tabControl = frm.GetControlByName("tabControl") as XtraTabControl;

            if (tabControl != null)
            {
                this.sourceTabControl.TabPages.Remove(ShopsFormPage1);
                this.sourceTabControl.TabPages.Remove(ShopsFormPage2);
                this.sourceTabControl.TabPages.Remove(ShopsFormPage3);

                tabControl.TabPages.Add(ShopsFormPage1);
                tabControl.TabPages.Add(ShopsFormPage2);
                tabControl.TabPages.Add(ShopsFormPage3);

                frm.dbController.CheckUserInput += new CheckUserInputEvent(ShopsForm_dbController_CheckUserInput);
                frm.dbController.AssignUnboundedControls += new TableHandlingEvent(shopsForm_dbController_AssignUnboundedControls);
                // The clear handler is subscribed on the form itself, not on its controller.
                frm.BeforeActionClear += new CheckUserInputEvent(shopsForm_frm_BeforeActionClear);

                // Anonymous ID Card Enable
                var chkAnCardEnable = new DbCheckEdit
                {
                    Name = "chkAnCardEnable",
                    Text = Trl.T("Anoymous Card Enable"),
                    DbFieldName = "is_ancard_enable",
                    DbController = frm.dbController,
                    Location = new Point(7, 350),
                    Width = 170
                };
                chkAnCardEnable.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;

                // The check box is placed only when the host has a "tabParameters" page. It goes
                // into grpPrepayParameters when that exists, otherwise onto the tab, at (7, 350)
                // within that parent. Without the page it is created but never added.
                var nextTab = tabControl.TabPages.FirstOrDefault(x => x.Name == "tabParameters");
                if (nextTab != null)
                {
                    var grpPrepayParameters = frm.GetControlByName("grpPrepayParameters") as GroupControl;
                    if (grpPrepayParameters != null)
                    {
                        grpPrepayParameters.Controls.Add(chkAnCardEnable);
                    }
                    else
                    {
                        nextTab.Controls.Add(chkAnCardEnable);
                    }
                }
            }

            frm.dbController.LoadExtraRecordData += ShopsForm_dbController_LoadExtraRecordData;

            InjectControl<CustomizationsForm>("tabVoiceOrderApp", frm, "tabControl");

            // If either combo is not found on the host, a NullReferenceException with its message
            // is thrown and the remaining setup stops.
            _ridersDeliveryHallsCombo = frm
                                            .GetControlByName("RiderDeliveryHallsComboApp") as DbSearchComboBox
                                            ?? throw new NullReferenceException("unable to find the Riders delivery combo control");

            _selfDeliveryHallsCombo = frm
                                        .GetControlByName("SelfDeliveryHallComboApp") as DbSearchComboBox
                                        ?? throw new NullReferenceException("Unable to find the self delivery combo control");
        }

        /// <summary>
        /// An image can be added only when exactly one shop is selected.
        /// </summary>
        private void btnAddImage_Click(object sender, EventArgs e)
        {
            // Se non è selezionato alcun negozio allora non permetto il caricamento di una immagine,
            // perché non saprei a quale negozio assegnarla.
            if (this.dbController.SelectedRecords.RecordCount == 0)
            {
                QUAVORIX.Admin.Components.QUAVORIXMessageBox.Show(Trl.T("Nessun negozio selezionato"), Trl.T("Attenzione"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Se i negozi selezionati sono più di 1, allora non è chiaro a quale delle pagine associare l'immagine.
            if (this.dbController.SelectedRecords.RecordCount > 1)
            {
                QUAVORIX.Admin.Components.QUAVORIXMessageBox.Show(Trl.T("Selezionare un solo negozio"), Trl.T("Attenzione"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                DataRow dr;
                // The whole file is read into a buffer sized to the stream's length, and the
                // stream is closed before the row is made.
                Stream s = ofd.OpenFile();
                byte[] bytes = new byte[s.Length];
                s.Read(bytes, 0, bytes.Length);
                s.Close();
                this.vwShopMenus.AddNewRow();
                this.vwShopMenus.UpdateCurrentRow();
                // The new row is taken to be the last data row after AddNewRow and
                // UpdateCurrentRow.
                dr = this.vwShopMenus.GetDataRow(this.vwShopMenus.DataRowCount - 1);
                dr["image_data"] = bytes;
                // The default code is a 17-digit timestamp down to milliseconds, so two quick adds
                // get different codes. The user can edit it, and an empty code fails the input
                // check.
                dr["code"] = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                // The current panel count is used as the position, so the new panel goes below the
                // existing ones without a rebuild.
                this.shopsForm_CreateMenuImagePanel(this.pnlMenus.Controls.Count, dr);
            }
        }

        private void cbTakeAwayEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Also called from the bind handler with null arguments, so it must not use sender or
            // e.
            gbTakeAway.Enabled = cbTakeAwayEnabled.Checked;
        }

        private void cbTaOverrideHours_CheckedChanged(object sender, EventArgs e)
        {
            gdTAOpenings.Enabled = cbTaOverrideHours.Checked;
        }

        private System.Windows.Forms.Label lblGroupAppOrder;
        private DbTextEdit tbGroupAppOrder;
        private System.Windows.Forms.GroupBox groupBox1;
        private DbCheckEdit cbVisibleToApp;
        private DbCheckEdit cbVisibleToAppTA;
        private DbGrid grdGroupImages;
        private DevExpress.XtraGrid.Views.Grid.GridView vwGroupImages;

        /// <summary>
        /// This holds the pages at design time until the Customize methods move them to a host.
        /// </summary>
        private XtraTabControl sourceTabControl;
        private XtraTabPage ArticlesFormPage;
        private XtraTabPage GroupsFormPage;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnClearImage;
        private DevExpress.XtraEditors.SimpleButton btnSetImage;
        private System.Windows.Forms.PictureBox pbGroupImage;
        private System.Windows.Forms.GroupBox grpGroupImage;
        private XtraTabPage ShopsFormPage1;
        private XtraTabPage ShopsFormPage2;
        private XtraTabPage ShopsFormPage3;
        #endregion
    }
}
