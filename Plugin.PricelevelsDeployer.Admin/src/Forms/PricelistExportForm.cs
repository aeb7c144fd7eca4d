/*
 * Builds a two-level tree of price levels and their shops from the records selected in the
 * inherited dbController, and exports each checked price level to an Excel file. Each selection
 * change clears and refills one PricelevelShopCollection, the tree's data source. The export
 * button creates the next price level for each checked parent node, copies its articles and writes
 * the file. The result is stored as Status and FileName on the node's row, which drive the node
 * styling and the click-to-open behaviour. The destination folder is kept in the current user's
 * registry, and a progress bar counts processed price levels.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Plugin.PricelevelsDeployer.Admin.DataClasses;
using Plugin.PricelevelsDeployer.Admin.Extensions;
using Plugin.PricelevelsDeployer.Admin.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;
using Valnotia.Utility.Extensions;
using Trace = Valnotia.Diagnostic.Trace;

namespace Plugin.PricelevelsDeployer.Admin.Forms
{
    public partial class PricelistExportForm : FormBase
    {
        /// <summary>
        /// Helper per l'accesso ai listini.
        /// </summary>
        private readonly PricelevelsHelper _helper;

        /// <summary>
        /// Gets or sets the destination folder of the export.
        /// </summary>
        /// <value>The destination folder.</value>
        public string DestinationFolder
        {
            get
            {
                // Reads the registry on every access with no caching, so each file built during an
                // export uses the folder stored at that moment.
                return _getDestinationFolder();
            }
            set
            {
                _setDestinationFolder(value);
            }
        }

        /// <summary>
        /// Count of checked parent nodes taken at the last export; it is 0 until the first export
        /// and is also passed as the progress maximum when the selection changes.
        /// </summary>
        int _pricelevelsAmount;
        /// <summary>
        /// The same instance stays bound to the tree for the form's lifetime; it is cleared and
        /// refilled rather than replaced.
        /// </summary>
        private readonly PricelevelShopCollection _pricelevelsShopsSelected;

        /// <summary>
        /// Costruttore.
        /// </summary>
        public PricelistExportForm()
        {
            // Must run first, because the controls configured below are created there.
            InitializeComponent();

            _pricelevelsShopsSelected = new PricelevelShopCollection();
            _helper = new PricelevelsHelper(Globals.Server, Globals.DbAlias);

            // ID and ParentID turn the flat collection into a hierarchy: price levels are root
            // nodes and shops are their children.
            twPricelevelsShops.KeyFieldName = "ID";
            twPricelevelsShops.ParentFieldName = "ParentID";
            twPricelevelsShops.CheckBoxFieldName = "Selected";
            twPricelevelsShops.DataSource = _pricelevelsShopsSelected;
            // These lookups need the columns that were generated from the bound item type's
            // properties when DataSource was assigned; only Value stays visible.
            twPricelevelsShops.Columns["ID"].Visible = false;
            twPricelevelsShops.Columns["Code"].Visible = false;
            twPricelevelsShops.Columns["Description"].Visible = false;
            twPricelevelsShops.Columns["ParentID"].Visible = false;
            twPricelevelsShops.Columns["DataSourceID"].Visible = false;
            twPricelevelsShops.Columns["Value"].Visible = true;
            twPricelevelsShops.Columns["Value"].Caption = Trl.T("Pricelevel");
            twPricelevelsShops.Columns["Selected"].Visible = false;
            twPricelevelsShops.Columns["Status"].Visible = false;
            twPricelevelsShops.Columns["FileName"].Visible = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad so the box shows the stored folder, or the startup path if
            // none is stored.
            txtDestinationFolder.Text = DestinationFolder;
        }

        private void _setDestinationFolder(String value)
        {
            // Opens HKCU\Software for writing, then opens or creates a subkey named after the
            // executing assembly, where the folder is kept as the value DestinationFolder.
            using (var software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true))
            using (var key = software.CreateSubKey(Assembly.GetExecutingAssembly().GetName().Name))
            {
                key.SetValue("DestinationFolder",value);
            }
        }

        /// <summary>
        /// Reads the same registry value as _setDestinationFolder; CreateSubKey creates the subkey
        /// even on a read. Being static and internal, it can be called without a form instance.
        /// </summary>
        internal static String _getDestinationFolder()
        {
            object value;
            using (var software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true))
            using (var key = software.CreateSubKey(Assembly.GetExecutingAssembly().GetName().Name))
            {
                value = key.GetValue("DestinationFolder");
            }

            // A missing or DBNull value falls back to Application.StartupPath; otherwise the value
            // is trimmed, so "  D:\Out " becomes "D:\Out".
            return
                (value.IsNullOrDbNull())
                    ? Application.StartupPath
                    : value.ToString().Trim();
        }

        /// <summary>
        /// Evento fire con la selezione dei negozi.
        /// </summary>
        private void PricelistExportForm_SelectionChanged()
        {
            var pricelevels = new List<string>();
            var listPricelevelShopsId = new List<int>();

            // Clearing first makes the tree show only the current selection, not what earlier
            // selections added.
            _pricelevelsShopsSelected.Clear();

            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                var record = dbController.SelectedRecords.GetRecord(i);
                var idrecord = record.ID;
                pricelevels.Add(record.Description("description"));

                // For each selected record, its price levels are added as parents. The shop list
                // is loaded only for the parents that AddPricelevel returns, and each shop is
                // attached under that parent.
                var pricelistShops = _helper.GetPricelevelsPerShop(idrecord);
                if (pricelistShops != null)
                {
                    for (int x = 0; x < pricelistShops.RecordCount; x++)
                    {
                        var pricelistShop = pricelistShops.GetRecord(x);
                        if (pricelistShop != null)
                        {
                            var pricelevelShop = _pricelevelsShopsSelected.AddPricelevel(pricelistShop);
                            if (pricelevelShop != null)
                            {
                                var shops = _helper.GetShopsPerPricelevels(new int[] { pricelistShop.ID });
                                for (int j = 0; j < shops.RecordCount; j++)
                                {
                                    var shop = shops.GetRecord(j);
                                    _pricelevelsShopsSelected.AddShop(shop, pricelevelShop);
                                }
                            }
                        }
                    }
                }

                listPricelevelShopsId.Add(idrecord);
            }

            // RefreshDataSource reloads the nodes from the refilled collection, and
            // ForceInitialize builds the tree at once instead of on the next paint.
            twPricelevelsShops.DataSource = _pricelevelsShopsSelected;
            twPricelevelsShops.RefreshDataSource();
            twPricelevelsShops.ForceInitialize();

            InitializeStatus(_pricelevelsAmount);
        }

        private void ResetStatus()
        {
            lblProcessStatus.Text = Trl.T("Pricelevels Exposted: 0/0");
            lblProcessStatus.Refresh();
            pbcPricelevelsExport2.Properties.Step = 1;
            pbcPricelevelsExport2.Properties.Minimum = 0;
            lblProcessStatus.Text = Trl.T("Pricelevels Exposted: 0/0");
            lblProcessStatus.Refresh();
        }

        /// <summary>
        /// Resets the bar to 0 with the given maximum, so the label reads "0/maximum". Update and
        /// Refresh repaint at once, because the export runs on the UI thread without yielding.
        /// </summary>
        private void InitializeStatus(int maximum)
        {
            pbcPricelevelsExport2.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            pbcPricelevelsExport2.Properties.StartColor = Color.LightGreen;
            pbcPricelevelsExport2.Properties.EndColor = Color.Green;
            pbcPricelevelsExport2.Properties.ShowTitle = true;
            pbcPricelevelsExport2.Properties.LookAndFeel.SetStyle(DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat, false, false);

            pbcPricelevelsExport2.Properties.Maximum = maximum;
            pbcPricelevelsExport2.Properties.Minimum = 0;
            pbcPricelevelsExport2.Properties.Step = 1;
            pbcPricelevelsExport2.EditValue = pbcPricelevelsExport2.Properties.Minimum;
            pbcPricelevelsExport2.Update();
            lblProcessStatus.Text = Trl.T("Pricelevels exported: {0}/{1}", pbcPricelevelsExport2.EditValue, pbcPricelevelsExport2.Properties.Maximum);
            lblProcessStatus.Refresh();
        }

        /// <summary>
        /// Advances the bar by Step (1); for example, after three of five price levels the label
        /// reads 3/5. RefreshDataSource repaints the nodes, so NodeCellStyle shows each new Status.
        /// </summary>
        private void UpdateStatus()
        {
            pbcPricelevelsExport2.PerformStep();
            pbcPricelevelsExport2.Update();
            lblProcessStatus.Text = Trl.T("Pricelevels exported: {0}/{1}", pbcPricelevelsExport2.EditValue, pbcPricelevelsExport2.Properties.Maximum);
            lblProcessStatus.Refresh();

            twPricelevelsShops.RefreshDataSource();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            const string traceHeader = "btnExport_Click";
            Trace.TrcStartMethod(traceHeader);

            var helper = new PricelevelsHelper(Globals.Server, Globals.DbAlias);
            // Only nodes with children are counted, which are the price levels. With two price
            // levels checked and three shops each, eight nodes are checked but the maximum is 2.
            _pricelevelsAmount = twPricelevelsShops.GetAllCheckedNodes().Count(x => x.HasChildren);
            InitializeStatus(_pricelevelsAmount);

            // ToArray takes a snapshot of the checked nodes before the loop sets Status and
            // FileName and refreshes the tree.
            foreach (var node in twPricelevelsShops.GetAllCheckedNodes().Where(x => x.HasChildren).ToArray())
            {
                var pricelevelShop = twPricelevelsShops.GetDataRecordByNode(node) as PricelevelShop;
                // The price level is looked up again in the database by the code shown in the
                // node; the export works on the next price level that CreateNextPricelevel derives
                // from it.
                string code = SafeConvert.ToString(node.GetValue("Code"));
                var pricelevelDb = helper.GetPricelevelByCode(code);
                var pricelevel = new DbPriceLevel(pricelevelDb);
                var newPricelevel = helper.CreateNextPricelevel(pricelevel);
                if (newPricelevel == null)
                {
                    Trace.Trc(traceHeader, "Unable to create next pricelevel for {0} - {1}", pricelevel.Code, pricelevel.Description);

                    if (pricelevelShop != null)
                    {
                        // An empty FileName makes a later click on this node do nothing instead of
                        // trying to open a file.
                        pricelevelShop.FileName = string.Empty;
                        pricelevelShop.Status = PricelevelShopStatus.NextPricelevelMissing;
                    }
                }
                else
                {
                    // A result of 0 means no articles were copied to the new price level. The node
                    // is marked and the progress advances before continue, so each parent is still
                    // counted exactly once.
                    if (helper.AddRelatedArticles(pricelevelDb.ID, newPricelevel.ID) == 0)
                    {
                        Trace.Trc(traceHeader, "No articles associated to the pricelvel {0} - {1}", pricelevel.Code, pricelevel.Description);
                        if (pricelevelShop != null)
                        {
                            pricelevelShop.FileName = string.Empty;
                            pricelevelShop.Status = PricelevelShopStatus.ArticlesMissing;
                        }

                        UpdateStatus();
                        continue;
                    }

                    // The timestamp is down to the second, so two exports of the same list in
                    // different seconds get different files. The code and description go into the
                    // file name with characters not allowed in file names replaced.
                    string filename = Path.Combine(
                        DestinationFolder,
                        string.Format(Trl.T("PRICELEVEL_CODE-{0}_DESCR-{1}_TIMESTAMP-{2:yyyyMMddHHmmss}.xlsx", _toFileNamePart(SafeConvert.ToString(newPricelevel.Code)), _toFileNamePart(SafeConvert.ToString(newPricelevel.Description)), DateTime.Now)));

                    // The status returned by ExportToExcel is stored together with the file name.
                    // A node whose status is not Exported therefore shows a message when clicked
                    // instead of opening the file.
                    var pricelevelStatus = helper.ExportToExcel(newPricelevel, filename);
                    if (pricelevelShop != null)
                    {
                        pricelevelShop.FileName = filename;
                        pricelevelShop.Status = pricelevelStatus;
                    }
                }

                // One step per parent node, including ones whose next price level could not be
                // created, so the bar ends at its maximum.
                UpdateStatus();
            }

            Trace.TrcEndMethod(traceHeader);
        }

        /// <summary>
        /// A null input gives an empty part. Invalid file name characters and braces become '_', so
        /// "Promo: {A}" becomes "Promo_ _A_". The combined name is later used as a composite format
        /// string by string.Format, where a stray brace would be read as a format item.
        /// </summary>
        private static string _toFileNamePart(string text)
        {
            if (text == null) return string.Empty;
            var invalid = Path.GetInvalidFileNameChars();
            return new string(text.Select(c => (invalid.Contains(c) || c == '{' || c == '}') ? '_' : c).ToArray());
        }

        /// <summary>
        /// Static fonts are shared by all instances of the form and reused on every cell paint:
        /// bold for price levels, italic for shops.
        /// </summary>
        private static readonly Font _pricelevelFont = new Font("Calibri", 10, FontStyle.Bold);
        private static readonly Font _shopFont = new Font("Tahoma", 8, FontStyle.Italic);

        /// <summary>
        /// Disegna il check dei nodi del TreeList
        /// </summary>
        private void twPricelevelsShops_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            // Level 1 nodes are shops; marking the event handled suppresses their check box, so
            // only price levels can be checked directly.
            if (e.Node.Level == 1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Se si seleziona il nodo padre tutti i nodi figli verranno selezionati,
        /// se si toglie la spunta dal nodo padre tutti i nodi figli verranno deselezionati.
        /// </summary>
        private void twPricelevelsShops_AfterCheckNode(object sender, NodeEventArgs e)
        {
            if (e.Node.HasChildren)
            {
                // Checking a price level checks all its shops, and unchecking it unchecks them.
                // Since shops have no visible check box, their state always follows the parent.
                if (e.Node.Checked) e.Node.CheckAll();
                else e.Node.UncheckAll();
            }
        }

        private void txtDestinationPath_MouseClick(object sender, MouseEventArgs e)
        {
            _selectDestinationFolder();
        }

        private void _selectDestinationFolder()
        {
            // Only OK or Yes stores the chosen folder, through the DestinationFolder setter into
            // the registry, and shows it in the text box; any other result keeps the previous
            // folder.
            switch (fbdDestinationPath.ShowDialog())
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    DestinationFolder = fbdDestinationPath.SelectedPath;
                    txtDestinationFolder.Text = DestinationFolder;
                    break;
                default:
                    break;
            }
        }

        private void twPricelevelsShops_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            var pricelevelShop = twPricelevelsShops.GetDataRecordByNode(e.Node) as PricelevelShop;

            // Parent nodes are styled by their export status. Undefined stays plain black; the
            // three failure statuses are red with strikeout; Exported is blue and underlined, like
            // a link. Child shop nodes are always dark gray italic.
            if (e.Node.HasChildren)
            {
                e.Appearance.Font = _pricelevelFont;
                e.Appearance.ForeColor = Color.Black;
                if (pricelevelShop != null)
                {
                    switch (pricelevelShop.Status)
                    {
                        case PricelevelShopStatus.Undefined:
                            break;
                        case PricelevelShopStatus.Exception:
                        case PricelevelShopStatus.NextPricelevelMissing:
                        case PricelevelShopStatus.ArticlesMissing:
                            e.Appearance.ForeColor = Color.Red;
                            e.Appearance.FontStyleDelta = FontStyle.Strikeout;
                            break;
                        case PricelevelShopStatus.Exported:
                            e.Appearance.ForeColor = Color.Blue;
                            e.Appearance.FontStyleDelta = FontStyle.Underline;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                e.Appearance.Font = _shopFont;
                e.Appearance.ForeColor = Color.DarkGray;
            }
        }

        private void txtDestinationFolder_MouseDown(object sender, MouseEventArgs e)
        {
            _selectDestinationFolder();
        }


        private void twPricelevelsShops_MouseDown(object sender, MouseEventArgs e)
        {
            // Only clicks on a cell are handled. A row with a file name opens that file in its
            // associated application when the status is Exported, and shows a message otherwise.
            // Rows without a file name are ignored.
            var info = twPricelevelsShops.CalcHitInfo(e.Location);
            if (info.HitInfoType == HitInfoType.Cell)
            {
                var pricelevelShop = twPricelevelsShops.GetDataRecordByNode(info.Node);
                var ps = pricelevelShop as PricelevelShop;
                if (ps != null && !string.IsNullOrEmpty(ps.FileName))
                {
                    if (ps.Status == PricelevelShopStatus.Exported)
                        Process.Start(ps.FileName);
                    else
                        MessageBox.Show(Trl.T("The price level {0} {1}\nhas not been exported.", ps.Code, ps.Description));
                    return;
                }
            }
        }
    }
}
