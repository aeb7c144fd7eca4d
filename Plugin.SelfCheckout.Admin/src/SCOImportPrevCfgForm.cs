/*
 * Lists shops with self-checkout tills that still carry sco_version -1 or -2, lets the user check
 * shops, and copies their earlier kiosk or self-checkout settings into the sco tables. The load
 * query is grouped into TreeShop objects, one per shop with its tills as children, and shown in
 * the tree. On import, each checked shop gets one SQL batch of shop-level statements. Each of its
 * tills then gets its own batch, which also sets sco_version to 0. Every batch is wrapped in BEGIN
 * ... END and run on its own, and EventManager lets handlers veto the run or append statements to
 * each batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Admin;

namespace Plugin.SelfCheckout.Admin
{
    public partial class SCOImportPrevCfgForm : GenericAdminForm
    {
        public SCOImportPrevCfgForm()
        {
            InitializeComponent();
        }

        public IEnumerable<TreeShop> ShopList { get; set; }

        private void SCOImportPrevCfgForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
            LoadShops();
        }

        private void LoadShops()
        {
            // Only tills of type 13 with sco_version -1 or -2 are listed, and the inner join
            // leaves out shops that have no such till.
            string sql =
                "SELECT" + "\r\n" +
                "s.id AS shop_id, s.code AS shop_code, s.description AS shop_description," + "\r\n" +
                "t.id AS till_id, t.code AS till_code, t.description AS till_description, t.sco_version AS till_sco_version" + "\r\n" +
                "FROM shops s" + "\r\n" +
                "INNER JOIN tills t ON s.id = t.shop_id" + "\r\n" +
                "WHERE t.till_type = 13 AND t.sco_version IN (-1, -2)";
            var dt = Globals.Server.SelectDataTable(Globals.DbAlias, sql);
            // Grouping on an anonymous type compares Id, Code and Description by value, so each
            // shop becomes one TreeShop whose Tills come from its rows. For example, rows for shop
            // 5 with tills 10 and 11 give one shop with two tills. Both levels are lazy and are
            // rebuilt from the table each time they are enumerated.
            IEnumerable<TreeShop> shops =
                dt.Rows.OfType<DataRow>()
                    .GroupBy(
                        i =>
                            new
                            {
                                Id = SafeConvert.ToInt32(i["shop_id"]),
                                Code = SafeConvert.ToString(i["shop_code"]),
                                Description = SafeConvert.ToString(i["shop_description"])
                            })
                    .Select(
                        i => new TreeShop
                        {
                            Id = i.Key.Id,
                            Code = i.Key.Code,
                            Description = i.Key.Description,
                            Tills =
                                i.Select(
                                    t => new TreeShop
                                    {
                                        Id = SafeConvert.ToInt32(t["till_id"]),
                                        Code = SafeConvert.ToString(t["till_code"]),
                                        Description = SafeConvert.ToString(t["till_description"]),
                                        Version = SafeConvert.ToInt32(t["till_sco_version"])
                                    })
                        });
            // Node values follow the column order id, description, version. The unbound load pair
            // batches the changes, and clearing the nodes first means a reload drops all check
            // marks.
            tlShops.BeginUnboundLoad();
            tlShops.ClearNodes();
            foreach (TreeShop shop in shops)
            {
                var shopNode = tlShops.AppendNode(
                    new object[]
                    {
                        shop.Id,
                        shop.DisplayDescription,
                        string.Empty
                    }, null);
                // Only shop nodes get a Tag, which is how the import tells shop nodes apart from
                // till nodes among the checked ones.
                shopNode.Tag = shop;
                shopNode.ChildrenCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
                foreach (TreeShop till in shop.Tills)
                {
                    tlShops.AppendNode(
                        new object[]
                        {
                            till.Id,
                            till.DisplayDescription,
                            till.DisplayVersion
                        },
                        shopNode);
                }
            }
            tlShops.EndUnboundLoad();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            tlShops.CheckAll();
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            tlShops.GetAllCheckedNodes().ForEach(i => i.Checked = false);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadShops();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // Checked till nodes have no Tag and are dropped here. A checked shop brings all of
            // its tills into the import, whether or not they are checked. The query is lazy, so
            // each use reads the tree's check state again.
            var selectedShops = tlShops.GetAllCheckedNodes().Select(i => i.Tag as TreeShop).Where(i => i != null);
            if (!selectedShops.Any())
            {
                QUAVORIXMessageBox.Show(Trl.T("Please choose at least one shop"),
                    "QUAVORIX Admin",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            try
            {
                // A handler that sets the abort flag ends the import silently, before the user is
                // asked to confirm.
                if (!EventManager.CanImportPrevConfiguration(selectedShops.Select(i => i.Id)))
                {
                    return;
                }
                if (QUAVORIXMessageBox.Show(Trl.T("The previous configuration will be imported for the selected shops. Do you want to continue?"),
                    Trl.T("Import previous configuration"),
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.
                    DialogResult.Yes)
                {
                    return;
                }
                // Firebird and PostgreSQL need a semicolon after BEGIN (on PostgreSQL BEGIN; ... END;
                // is one transaction); other providers get a bare BEGIN.
                string sqlBegin = "BEGIN";
                if (Globals.Server.GetProviderType(Globals.DbAlias) is QUAVORIX.DbHelper.ProviderType.Firebird or QUAVORIX.DbHelper.ProviderType.Postgres)
                {
                    sqlBegin += ";";
                }
                // A failure in any batch jumps to the catch block and stops the loop. Batches
                // already run for earlier shops or tills stay in the database.
                foreach (var shop in selectedShops)
                {
                    var sqlStatements = new List<string>();
                    // Identifiers are renamed before kiosk images are copied in; copied rows get
                    // the same names, and existing ones are matched by their new names.
                    AddImagesShopMigration(sqlStatements, shop.Id);
                    AddKioskShopImages(sqlStatements, shop.Id);
                    // The kiosk article, menu and shop settings are copied only when none of the
                    // shop's tills was previously a self-checkout. The image steps above run for
                    // every shop.
                    if (!shop.Tills.Any(i => i.PreviousScoVersion == PreviousScoVersion.SelfCheckout))
                    {
                        AddKioskArticleShopMigration(sqlStatements, shop.Id);
                        AddKioskMenuShopMigration(sqlStatements, shop.Id);
                        AddKioskShopMigration(sqlStatements, shop.Id);
                    }
                    EventManager.ImportPreviousShopConfiguration(sqlStatements, shop.Id);
                    // Statements are joined with a semicolon and a line break, then wrapped.
                    // Statements A and B become BEGIN, A;, B; and END; on separate lines, with
                    // BEGIN; on Firebird and PostgreSQL.
                    string sql = string.Join(";" + "\r\n", sqlStatements) + ";";
                    sql = sqlBegin + "\r\n" + sql + "\r\n" + "END;";
                    Trace.Trc($"SCO Import previous configuration: executing migration of shop {shop.Code}: {sql}");
                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                    // The list is reused for the till batches, so it must be empty before the
                    // first till statement is added.
                    sqlStatements.Clear();
                    Trace.Trc($"SCO Import previous configuration: migration of shop {shop.Code}: {sql} completed successfully.");
                    foreach (var till in shop.Tills)
                    {
                        if (till.PreviousScoVersion == PreviousScoVersion.Kiosk)
                        {
                            AddKioskTillPricelevelMigration(sqlStatements, till.Id);
                            AddKioskTillItemMigration(sqlStatements, till.Id);
                            // The value comes from the single kiosk_parameters row with id 0, so
                            // every kiosk till gets the same group. A value of zero or less leaves
                            // sco_used_group unchanged.
                            int usedGroup = SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias, "SELECT used_group FROM kiosk_parameters WHERE id = 0"));
                            if (usedGroup > 0)
                            {
                                sqlStatements.Add($"UPDATE tills SET sco_used_group = {usedGroup} WHERE id = {till.Id}");
                            }
                            // The interpolated line break is written into the SQL literal itself,
                            // so the legacy setting is appended as a new line of text_parameters.
                            // COALESCE keeps a null value from making the whole concatenation
                            // null.
                            sqlStatements.Add($"UPDATE tills SET text_parameters = COALESCE(text_parameters, '') || '{"\r\n"}SELFORDERING LEGACY_MODE=YES' WHERE id = {till.Id}");
                        }
                        // Every till of a checked shop gets version 0, kiosk or not. This is also
                        // what drops it from the list on the next load.
                        sqlStatements.Add($"UPDATE tills SET sco_version = 0 WHERE id = {till.Id}");
                        EventManager.ImportPreviousTillConfiguration(sqlStatements, till.Id);
                        sql = string.Join(";" + "\r\n", sqlStatements) + ";";
                        sql = sqlBegin + "\r\n" + sql + "\r\n" + "END;";
                        Trace.Trc($"SCO Import previous configuration: executing migration of till {till.Code}: {sql}");
                        Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                        Trace.Trc($"SCO Import previous configuration: migration of till {till.Code}: {sql} completed successfully.");
                        sqlStatements.Clear();
                    }
                    Trace.Trc($"SCO Import previous configuration: Sync sequences");
                    // Runs after each shop, since the inserts above write id values directly.
                    Globals.Server.SyncSequences(Globals.DbAlias);
                    Trace.Trc($"SCO Import previous configuration completed successfully.");
                }
                QUAVORIXMessageBox.Show(Trl.T("Previous configrations successfully imported."),
                    Trl.T("Import previous configuration"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                Close();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                QUAVORIXMessageBox.Show(Trl.T("Unable to import previous configuration.\n\nSee the traces for the detailed error message."),
                    Trl.T("Import previous configuration"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Renames the numeric image identifiers '0' to '5' to names in place; for example, '2'
        /// becomes 'cards'. Any other value is kept by the ELSE branch.
        /// </summary>
        private void AddImagesShopMigration(IList<string> sqlStatements, int shopId)
        {
            sqlStatements.Add($@"
UPDATE shop_sco_images SET
image_identifier = CASE image_identifier
  WHEN '0' THEN 'logo'
  WHEN '1' THEN 'logo_header'
  WHEN '2' THEN 'cards'
  WHEN '3' THEN 'placeholder_article'
  WHEN '4' THEN 'bgk_welcome'
  WHEN '5' THEN 'bgk_page'
  ELSE image_identifier END
WHERE shop_id = {shopId}
");
        }

        private void AddKioskArticleShopMigration(IList<string> sqlStatements, int shopId)
        {
            // The offset is read when the statement is built, so new ids continue from the highest
            // id present before the batch runs. ROW_NUMBER numbers the copied rows from 1, so with
            // a maximum of 40 they get 41, 42 and so on. NOT EXISTS skips articles the shop
            // already has, so a rerun copies nothing twice.
            int maxId = GetMaxID("article_sco_shops");
            sqlStatements.Add($@"
INSERT INTO article_sco_shops (id, shop_id, article_id, sco_visible)
SELECT {maxId} + ROW_NUMBER() OVER (ORDER BY k.id) AS id, k.shop_id, k.article_id, k.kiosk_visible
FROM article_kiosk_shops k
WHERE
  k.shop_id = {shopId}
  AND NOT EXISTS (
    SELECT 1
    FROM article_sco_shops s
    WHERE s.shop_id = k.shop_id AND s.article_id = k.article_id)
");
        }

        private void AddKioskMenuShopMigration(IList<string> sqlStatements, int shopId)
        {
            // Uses the same id scheme and duplicate check as the article copy, keyed on shop and
            // menu.
            int maxId = GetMaxID("menu_sco_shops");
            sqlStatements.Add($@"
INSERT INTO menu_sco_shops (id, shop_id, menu_id, sco_visible)
SELECT {maxId} + ROW_NUMBER() OVER (ORDER BY k.id) AS id, k.shop_id, k.menu_id, k.kiosk_visible
FROM menu_kiosk_shops k
WHERE
  k.shop_id = {shopId}
  AND NOT EXISTS (
    SELECT 1
    FROM menu_sco_shops s
    WHERE s.shop_id = k.shop_id AND s.menu_id = k.menu_id)
");
        }

        private void AddKioskShopImages(IList<string> sqlStatements, int shopId)
        {
            // The mapped identifier is used in both the insert and the NOT EXISTS test. So a kiosk
            // image '0' is skipped when the shop already has a 'logo' image.
            int maxId = GetMaxID("shop_sco_images");
            sqlStatements.Add($@"
INSERT INTO shop_sco_images (id, shop_id, image_identifier, file_crc, bitmap_file)
SELECT {maxId} + ROW_NUMBER() OVER (ORDER BY k.id) AS id, k.shop_id, {MapImageIdentifier("k.image_identifier")}, k.file_crc, k.bitmap_file
FROM shop_kiosk_images k
WHERE
  k.shop_id = {shopId}
  AND NOT EXISTS (
    SELECT 1
    FROM shop_sco_images s
    WHERE s.shop_id = k.shop_id AND s.image_identifier = {MapImageIdentifier("k.image_identifier")})
");
        }

        /// <summary>
        /// Builds a CASE expression over the given column with the same mapping as
        /// AddImagesShopMigration, so changing one mapping means changing both.
        /// </summary>
        private static string MapImageIdentifier(string column)
        {
            return $"CASE {column} WHEN '0' THEN 'logo' WHEN '1' THEN 'logo_header' WHEN '2' THEN 'cards' " +
                   $"WHEN '3' THEN 'placeholder_article' WHEN '4' THEN 'bgk_welcome' WHEN '5' THEN 'bgk_page' ELSE {column} END";
        }

        private static string SqlDecimal(object value)
        {
            // Formats with the invariant culture, so the SQL literal uses a point as decimal
            // separator whatever the current UI culture is.
            return SafeConvert.ToDecimal(value, null).ToString(CultureInfo.InvariantCulture);
        }

        private void AddKioskShopMigration(IList<string> sqlStatements, int shopId)
        {
            // Reads the global kiosk_parameters row with id 0 once, while the batch is being
            // built.
            var dbParameters = Globals.Server.SelectRecord(Globals.DbAlias, "SELECT * FROM kiosk_parameters WHERE id = 0");
            sqlStatements.Add($@"
UPDATE shops SET
	sco_art_picsize_height = {SqlDecimal(dbParameters["art_pictures_size_height"])},
	sco_art_picsize_width = {SqlDecimal(dbParameters["art_pictures_size_width"])},
	sco_grp_picsize_height = {SqlDecimal(dbParameters["grp_pictures_size_height"])},
	sco_grp_picsize_width = {SqlDecimal(dbParameters["grp_pictures_size_width"])},
	sco_mnu_picsize_height = {SqlDecimal(dbParameters["mnu_pictures_size_height"])},
	sco_mnu_picsize_width = {SqlDecimal(dbParameters["mnu_pictures_size_width"])}
WHERE
	id = {shopId}");
            // This runs after the first update in the same batch and sets the same six picture
            // size columns again, from the shop's own kiosk columns, so those are the values that
            // remain. It also copies the admin password and the operator id.
            sqlStatements.Add($@"
UPDATE shops SET
	sco_admin_pwd = kiosk_admin_pwd,
	sco_operator_id = kiosk_operator_id,
	sco_art_picsize_height = kiosk_art_picsize_height,
	sco_art_picsize_width = kiosk_art_picsize_width,
	sco_grp_picsize_height = kiosk_grp_picsize_height,
	sco_grp_picsize_width = kiosk_grp_picsize_width,
	sco_mnu_picsize_height = kiosk_mnu_picsize_height, 
	sco_mnu_picsize_width = kiosk_mnu_picsize_width
WHERE
	id = {shopId}");
        }

        private void AddKioskTillPricelevelMigration(IList<string> sqlStatements, int tillId)
        {
            // The till's existing sco price levels are deleted first and all its kiosk price
            // levels copied, so the result mirrors the kiosk list instead of merging with it.
            sqlStatements.Add($"DELETE FROM till_sco_pricelevels WHERE till_id = {tillId}");
            int maxId = GetMaxID("till_sco_pricelevels");
            sqlStatements.Add($@"
INSERT INTO till_sco_pricelevels (id, till_id, pricelevel_id)
SELECT {maxId} + ROW_NUMBER() OVER (ORDER BY k.id) AS id, k.till_id, k.pricelevel_id
FROM till_kiosk_pricelevels k
WHERE k.till_id = {tillId}
");
        }

        private void AddKioskTillItemMigration(IList<string> sqlStatements, int tillId)
        {
            int maxId = GetMaxID("sco_item_display");
            // First sets hide_line on rows present in both tables to the kiosk value, then inserts
            // the kiosk rows still missing. Rows found only in sco_item_display are kept.
            sqlStatements.Add($@"
UPDATE sco_item_display
  SET hide_line = (SELECT k.hide_line
                   FROM kiosk_item_display k
                   WHERE sco_item_display.till_id = k.till_id AND sco_item_display.item_code = k.item_code)
WHERE
  till_id = {tillId}
  AND EXISTS (
    SELECT 1
    FROM kiosk_item_display k
    WHERE sco_item_display.till_id = k.till_id AND sco_item_display.item_code = k.item_code)
");
            sqlStatements.Add($@"
INSERT INTO sco_item_display (id, till_id, item_code, hide_line)
SELECT {maxId} + ROW_NUMBER() OVER (ORDER BY k.id) AS id, k.till_id, k.item_code, k.hide_line
FROM kiosk_item_display k
WHERE
  k.till_id = {tillId}
  AND NOT EXISTS (
    SELECT 1
    FROM sco_item_display s
    WHERE s.till_id = k.till_id AND s.item_code = k.item_code)
");
        }

        /// <summary>
        /// tableName goes straight into the SQL text, so it must be one of the fixed table names
        /// used above.
        /// </summary>
        private int GetMaxID(string tableName)
        {
            return SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias, $"SELECT MAX(id) FROM {tableName}"));
        }
    }

    /// <summary>
    /// Used for both shops and tills. For a shop, Version stays 0 and Tills holds the children; for
    /// a till, Tills stays null.
    /// </summary>
    public class TreeShop
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int Version { get; set; }
        public string DisplayDescription => Code + " - " + Description;
        /// <summary>
        /// Shows the enum member name; a Version with no matching member shows as its number.
        /// </summary>
        public string DisplayVersion => PreviousScoVersion.ToString();
        public PreviousScoVersion PreviousScoVersion => (PreviousScoVersion)Version;
        public IEnumerable<TreeShop> Tills { get; set; }
    }
}
