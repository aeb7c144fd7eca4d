/*
 * Converts standard tills, popup layers and till templates (stored type 1 or 4) to enhanced type
 * codes. On Load, three queries fill three checkbox tree views. Each node's Tag holds a ListItem
 * with the row's id, code and type, and every node starts checked. Convert first compares the
 * checked templates and tills against their links in the database and logs any mismatch. Only when
 * both checks pass and the user confirms does it convert each checked item through
 * CopyConfigConverter, in the order tills, popups, templates, and then update that item's type
 * column. A finally block logs a summary, reloads the lists and enables the buttons again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// This form lists standard tills, popup layers and till templates, checks that linked tills
    /// and templates are selected together, then converts each checked item and changes its stored
    /// type.
    /// </summary>
    public class ConvertToEnhancedForm : GenericAdminForm
    {
        /// <summary>
        /// Owns imageList, so disposing this container in Dispose also releases the image list.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Each of the three trees holds only top-level nodes, one per loaded row, with a ListItem
        /// in each node's Tag. The checkbox state of those nodes is the selection that the checks
        /// and the conversion read.
        /// </summary>
        private TreeView tvTillsToConvert;
        private QUAVORIXLabelControl lblTillsToConvert;
        private QUAVORIXLabelControl lblPopupToConvert;
        private TreeView tvPopupToConvert;
        private SimpleButton btnClose;
        private SimpleButton btnConvert;
        protected ImageList imageList;
        private QUAVORIXLabelControl lblTillTemplatesToConvert;
        private TreeView tvTillTemplatesToConvert;
        /// <summary>
        /// Its maximum is reset to the number of checked nodes at the start of each conversion run.
        /// </summary>
        private ProgressBar progressBar;
        /// <summary>
        /// Holds the consistency-check failures, one line per converted item and the closing
        /// summary. SelectionMode is None in the designer, so rows cannot be selected.
        /// </summary>
        private ListBox lbLog;
        private SimpleButton btnDeselectAllTills;
        private SimpleButton btnSelectAllTills;
        private SimpleButton btnDeselectAllTemplates;
        private SimpleButton btnSelectAllTemplates;
        private SimpleButton btnDeselectAllPopups;
        private SimpleButton btnSelectAllPopups;

        /// <summary>
        /// Only builds the controls. The lists are filled when Load fires.
        /// </summary>
        public ConvertToEnhancedForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The Load handler runs inside base.OnLoad, so the lists are already filled when the
            // form is translated.
            Globals.TranslateForm(this, false, null, null);
        }

        /// <summary>
        /// ControlBox is false, so the form has no close box. btnClose, which is also the form's
        /// CancelButton, closes it here.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills all three lists with standard items (types 1 and 4) and checks each one. This
        /// handler is wired to Load and is also called directly after a conversion, so it must not
        /// rely on its arguments.
        /// </summary>
        private void ConvertTillsForm_Load(object sender, EventArgs e)
        {
            // Clearing first keeps a reload from adding the items a second time.
            tvTillsToConvert.Nodes.Clear();
            // The join with shops supplies each till's shop code for the display text, so a till
            // whose shop_id matches no shop is not listed. Ordering by shop code and then till
            // code fixes the row order that every later loop walks.
            DbData.DbDataTable tills = Globals.SelectTable("SELECT t.id id, s.code shopcode, t.code tillcode, t.description tilldesc, t.till_type tilltype FROM tills t, shops s WHERE s.id = t.shop_id AND t.till_type IN (1,4) ORDER BY s.code, t.code");
            // A null result or an empty table leaves the list empty, since it was already cleared
            // above.
            if (tills != null && tills.RecordCount > 0)
            {
                foreach (DbData.DbDataRecord record in tills)
                {
                    // The code fields are padded to six characters so the columns line up in the
                    // fixed-width Courier New font. Only the shop and till codes use ?., so a null
                    // there yields an empty part.
                    ListItem item = new ListItem(record.ID, record["shopcode"]?.ToString() + " - " + record["tillcode"]?.ToString(), SafeConvert.ToInt32(record["tilltype"]), string.Format("{0,6} - {1,6} {2}", record["shopcode"], record["tillcode"], record["tilldesc"]));
                    TreeNode node = new TreeNode(item.Description);
                    node.Tag = item;
                    // Image 2 marks pocket items. Every other type uses image 0.
                    node.ImageIndex = item.TillType == ListItem.TillTypes.Pocket ? 2 : 0;
                    node.SelectedImageIndex = item.TillType == ListItem.TillTypes.Pocket ? 2 : 0;
                    // Every loaded item starts checked, so pressing Convert without changing
                    // anything converts everything listed.
                    node.Checked = true;
                    tvTillsToConvert.Nodes.Add(node);
                }
            }

            tvPopupToConvert.Nodes.Clear();
            // Only popup layers with popup_type 1 or 4 are read, in code order. ListItem maps
            // popup_type 4 to Pocket, the same way it maps till_type.
            DbData.DbDataTable popups = Globals.SelectTable("SELECT p.id id, p.code popupcode, p.description popupdesc, p.popup_type popuptype FROM popup_layers p WHERE p.popup_type IN (1,4) ORDER BY p.code");
            if (popups != null && popups.RecordCount > 0)
            {
                foreach (DbData.DbDataRecord record in popups)
                {
                    // Here popupcode is dereferenced directly, unlike the null-conditional used
                    // for tills.
                    ListItem item = new ListItem(record.ID, record["popupcode"].ToString(), SafeConvert.ToInt32(record["popuptype"]), string.Format("{0,6} {1}", record["popupcode"], record["popupdesc"]));
                    TreeNode node = new TreeNode(item.Description);
                    node.Tag = item;
                    node.ImageIndex = item.TillType == ListItem.TillTypes.Pocket ? 2 : 0;
                    node.SelectedImageIndex = item.TillType == ListItem.TillTypes.Pocket ? 2 : 0;
                    node.Checked = true;
                    tvPopupToConvert.Nodes.Add(node);
                }
            }

            tvTillTemplatesToConvert.Nodes.Clear();
            // Templates are filtered on till_type like tills. A template that is already 7 or 9 is
            // absent here, so CheckSelectedTills treats it as unchecked.
            DbData.DbDataTable templates = Globals.SelectTable("SELECT t.id id, t.code tplcode, t.description tpldesc, t.till_type tpltype FROM till_templates t WHERE t.till_type IN (1,4) ORDER BY t.code");
            if (templates != null && templates.RecordCount > 0)
            {
                foreach (DbData.DbDataRecord record in templates)
                {
                    // Unlike the tills list, no shop part is shown. The padded template code is
                    // followed directly by the description.
                    ListItem item = new ListItem(record.ID, record["tplcode"].ToString(), SafeConvert.ToInt32(record["tpltype"]), string.Format("{0,6} {1}", record["tplcode"], record["tpldesc"]));
                    TreeNode node = new TreeNode(item.Description);
                    node.Tag = item;
                    node.ImageIndex = item.TillType == ListItem.TillTypes.Pocket ? 2 : 0;
                    node.SelectedImageIndex = item.TillType == ListItem.TillTypes.Pocket ? 2 : 0;
                    node.Checked = true;
                    tvTillTemplatesToConvert.Nodes.Add(node);
                }
            }
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            // Clearing first means the log shows only this run's check failures or progress.
            lbLog.Items.Clear();
            // Both checks must pass before anything is written. Because of short-circuit
            // evaluation, the till check runs only when the template check passes, so the log
            // lists one kind of mismatch at a time.
            if (!CheckSelectedTemplates() || !CheckSelectedTills())
            {
                QUAVORIXMessageBox.Show(Trl.T("Consistency check between tills and templates being converted failed.\nPlease check the log for details"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to convert the selected items to enhanced?\nThis operation can require several minutes depending on the number of\nitems to convert"), Trl.T("Confirm"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // The buttons stay disabled until the finally block. Application.DoEvents in the loops
            // below processes pending input, so with the buttons enabled a second Convert click or
            // a Close could run in the middle of a conversion.
            Cursor = Cursors.WaitCursor;
            btnConvert.Enabled = false;
            btnClose.Enabled = false;
            // Counts items whose type UPDATE has completed. It feeds the summary line in the
            // finally block.
            int convertedCount = 0;
            // Elapsed time is measured from after the confirmation, so the time spent in the
            // dialog is not counted.
            DateTime startTime = DateTime.Now;
            try
            {
                // These counts set the progress maximum. Each converted item steps the bar by one,
                // since Step is 1 in the designer.
                int tillCount = 0;
                foreach (TreeNode node in tvTillsToConvert.Nodes)
                {
                    if (node.Checked)
                    {
                        tillCount++;
                    }
                }
                int popupCount = 0;
                foreach (TreeNode node in tvPopupToConvert.Nodes)
                {
                    if (node.Checked)
                    {
                        popupCount++;
                    }
                }
                int templateCount = 0;
                foreach (TreeNode node in tvTillTemplatesToConvert.Nodes)
                {
                    if (node.Checked)
                    {
                        templateCount++;
                    }
                }
                // For example, 3 checked tills, 2 popups and 1 template give a maximum of 6, and
                // the bar is full after the sixth step. With nothing checked the maximum is 0 and
                // the loops below do no work.
                int totalCount = tillCount + popupCount + templateCount;

                lbLog.Items.Add(Trl.T("Conversion started..."));
                lbLog.Items.Add("");
                // Value is reset before Maximum is set, so the bar starts empty on a repeat run.
                progressBar.Value = 0;
                progressBar.Maximum = totalCount;

                // Tills are converted first, then popups, then templates. Within each list, items
                // go in load order.
                foreach (TreeNode node in tvTillsToConvert.Nodes)
                {
                    if (!node.Checked)
                    {
                        continue;
                    }
                    // A node without a ListItem tag is passed over here and in the two later
                    // loops.
                    ListItem item = node.Tag as ListItem;
                    if (item == null)
                    {
                        continue;
                    }
                    // The bound is inclusive, so layers 0 through TouchKeyboardLayers are
                    // converted. For example, a value of 3 means four calls per till. Pocket tills
                    // use the same count.
                    for (int layer = 0; layer <= KeyboardConfig.TouchKeyboardLayers; layer++)
                    {
                        if (item.TillType == ListItem.TillTypes.Touch)
                        {
                            CopyConfigConverter.ConvertTillLayerStandardToEnhanced(item.ID, item.ID, layer);
                        }
                        else
                        {
                            CopyConfigConverter.ConvertPocketLayerStandardToEnhanced(item.ID, item.ID, layer);
                        }
                    }
                    // The new type depends on the old one: touch (1) becomes 7 and pocket (4)
                    // becomes 9. Once updated, the till no longer matches the IN (1,4) filters
                    // used by the load and the checks.
                    string sql = "UPDATE tills SET till_type = ";
                    if (item.TillType == ListItem.TillTypes.Touch)
                    {
                        sql += "7 ";
                    }
                    else
                    {
                        sql += "9 ";
                    }
                    sql = sql + "WHERE id = " + item.ID.ToString();
                    // The type is written only after every layer call has returned. If a layer
                    // call throws, control jumps to finally with this till's type unchanged, so
                    // the reload lists the till again.
                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                    progressBar.PerformStep();
                    // Incremented only after the UPDATE, so an item that fails part way is not
                    // counted.
                    convertedCount++;
                    lbLog.Items.Add(Trl.T("Till {0} converted", new object[] { item.Code }));
                    // Keeps the newest log line in view.
                    lbLog.TopIndex = lbLog.Items.Count - 1;
                    // This lets the log and the progress bar repaint between items, because the
                    // whole loop runs on the UI thread.
                    Application.DoEvents();
                }

                // Each popup gets a single conversion call, not one call per keyboard layer.
                foreach (TreeNode node in tvPopupToConvert.Nodes)
                {
                    if (!node.Checked)
                    {
                        continue;
                    }
                    ListItem item = node.Tag as ListItem;
                    if (item == null)
                    {
                        continue;
                    }
                    // Popup codes differ from till codes: touch becomes 8 and pocket becomes 10.
                    string sql = "UPDATE popup_layers SET popup_type = ";
                    // The pocket flag selects the pocket layout conversion for this popup.
                    CopyConfigConverter.ConvertPopupStandardToEnhanced(item.ID, item.ID, item.TillType == ListItem.TillTypes.Pocket);
                    if (item.TillType == ListItem.TillTypes.Touch)
                    {
                        sql += "8 ";
                    }
                    else
                    {
                        sql += "10 ";
                    }
                    sql = sql + "WHERE id = " + item.ID.ToString();
                    // As with tills, popup_type is updated only after the conversion call. If that
                    // call throws, the popup still reads as standard and reappears after the
                    // reload.
                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                    progressBar.PerformStep();
                    convertedCount++;
                    lbLog.Items.Add(Trl.T("Popup {0} converted", new object[] { item.Code }));
                    lbLog.TopIndex = lbLog.Items.Count - 1;
                    Application.DoEvents();
                }

                // Templates are converted last, after the tills that CheckSelectedTemplates
                // required to be selected along with them.
                foreach (TreeNode node in tvTillTemplatesToConvert.Nodes)
                {
                    if (!node.Checked)
                    {
                        continue;
                    }
                    ListItem item = node.Tag as ListItem;
                    if (item == null)
                    {
                        continue;
                    }
                    for (int layer = 0; layer <= KeyboardConfig.TouchKeyboardLayers; layer++)
                    {
                        // This is the same for every layer of the item. Here the flag is passed to
                        // a single overload, whereas the tills loop chooses between two methods.
                        bool isTouch = item.TillType == ListItem.TillTypes.Touch;
                        // Templates go through the overload that takes table and column names, so
                        // the same layer conversion runs against the template tables, keyed by
                        // till_template_id.
                        CopyConfigConverter.ConvertTillLayerStandardToEnhanced(isTouch, item.ID, item.ID, layer, "till_template_id", "tilltpl_layer_parameters", "till_template_keys", "tilltpl_enhanced_keys", "tilltpl_info_texts", "lan_till_template_keys", "lan_tilltpl_enhanced_keys", "tilltpl_graphic_items");
                    }
                    // Templates take the same target codes as tills: 7 for touch and 9 for pocket.
                    string sql = "UPDATE till_templates SET till_type = ";
                    if (item.TillType == ListItem.TillTypes.Touch)
                    {
                        sql += "7 ";
                    }
                    else
                    {
                        sql += "9 ";
                    }
                    sql = sql + "WHERE id = " + item.ID.ToString();
                    // The steps follow the same order as in the other loops: layers first, then
                    // the type UPDATE, then the progress step and the log line.
                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                    progressBar.PerformStep();
                    convertedCount++;
                    lbLog.Items.Add(Trl.T("Template {0} converted", new object[] { item.Code }));
                    lbLog.TopIndex = lbLog.Items.Count - 1;
                    Application.DoEvents();
                }
            }
            finally
            {
                // This runs even when a conversion call throws. convertedCount then holds only the
                // items finished before the failure, and the "finished" message is still shown.
                TimeSpan elapsed = DateTime.Now - startTime;
                lbLog.Items.Add("");
                // Seconds are truncated, not rounded: 12.9 seconds is reported as 12.
                lbLog.Items.Add(Trl.T("Conversion finished, {0} items successfully converted in {1} seconds", new object[] { convertedCount, Math.Truncate(elapsed.TotalSeconds) }));
                lbLog.TopIndex = lbLog.Items.Count - 1;
                // Reloads all three lists even after a failure. The queries keep only types 1 and
                // 4, so converted items (now 7, 8, 9 or 10) drop out, and whatever is left comes
                // back checked.
                ConvertTillsForm_Load(null, null);
                // The cursor and buttons are restored only after the reload, so the lists are
                // already refreshed when the user can act again.
                Cursor = Cursors.Default;
                btnConvert.Enabled = true;
                btnClose.Enabled = true;
                // This box is shown on every exit from the try block. If a call threw, the
                // exception continues to propagate after the box is closed.
                QUAVORIXMessageBox.Show(Trl.T("Conversion finished"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The six select and deselect handlers only toggle the checkboxes of one list's top-level
        /// nodes. Nothing is read from or written to the database until Convert.
        /// </summary>
        private void btnSelectAllTills_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in tvTillsToConvert.Nodes)
            {
                node.Checked = true;
            }
        }

        /// <summary>
        /// Unchecking all tills makes CheckSelectedTemplates fail for every checked template that
        /// still has a linked till of type 1 or 4.
        /// </summary>
        private void btnDeselectAllTills_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in tvTillsToConvert.Nodes)
            {
                node.Checked = false;
            }
        }

        /// <summary>
        /// Checking every template satisfies CheckSelectedTills for every checked till whose linked
        /// template is listed.
        /// </summary>
        private void btnSelectAllTemplates_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in tvTillTemplatesToConvert.Nodes)
            {
                node.Checked = true;
            }
        }

        /// <summary>
        /// Unchecking all templates makes CheckSelectedTills fail for every checked till whose
        /// template id is above zero.
        /// </summary>
        private void btnDeselectAllTemplates_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in tvTillTemplatesToConvert.Nodes)
            {
                node.Checked = false;
            }
        }

        /// <summary>
        /// Popups take part in neither consistency check, so their selection never blocks a
        /// conversion.
        /// </summary>
        private void btnSelectAllPopups_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in tvPopupToConvert.Nodes)
            {
                node.Checked = true;
            }
        }

        /// <summary>
        /// An unchecked popup keeps its type and is listed again after the reload.
        /// </summary>
        private void btnDeselectAllPopups_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in tvPopupToConvert.Nodes)
            {
                node.Checked = false;
            }
        }

        /// <summary>
        /// A checked template fails if any unconverted (type 1 or 4) till linked to it is left
        /// unchecked. For example, if template 5 has tills 10 and 11 and only 10 is checked, 11
        /// remains and the template is logged.
        /// </summary>
        private bool CheckSelectedTemplates()
        {
            // headerLogged makes the header appear only once per call. Once any template fails,
            // result stays false, but the loop goes on so every offending template is logged.
            bool headerLogged = false;
            bool result = true;
            foreach (TreeNode templateNode in tvTillTemplatesToConvert.Nodes)
            {
                if (!templateNode.Checked)
                {
                    continue;
                }
                ListItem template = templateNode.Tag as ListItem;
                if (template == null)
                {
                    continue;
                }
                // These are the linked tills still in standard form. Each one found checked in the
                // tills list is struck off below, and any that remain block the conversion.
                DbData.DbDataTable linkedTills = Globals.SelectTable("SELECT id FROM tills WHERE till_type IN (1, 4) AND till_template_id = " + template.ID.ToString());
                List<int> unconvertedTillIds = new List<int>();
                if (linkedTills != null && linkedTills.RecordCount > 0)
                {
                    foreach (DbData.DbDataRecord record in linkedTills)
                    {
                        unconvertedTillIds.Add(record.ID);
                    }
                }
                // Only checked till nodes strike ids off. A linked till that is unchecked, or that
                // has no node in the tills list, stays in unconvertedTillIds and makes the
                // template fail.
                foreach (TreeNode tillNode in tvTillsToConvert.Nodes)
                {
                    if (tillNode.Checked)
                    {
                        ListItem till = tillNode.Tag as ListItem;
                        if (till != null && unconvertedTillIds.Contains(till.ID))
                        {
                            unconvertedTillIds.Remove(till.ID);
                        }
                    }
                }
                if (unconvertedTillIds.Count > 0)
                {
                    result = false;
                    if (!headerLogged)
                    {
                        // The header is split on line breaks so each line becomes its own list
                        // row. It is written once, before the first offending item.
                        lbLog.Items.AddRange(Trl.T("The following templates are selected for conversion\nbut the linked tills are not being converted.\nOperation aborted").Split('\n'));
                        headerLogged = true;
                    }
                    // The template's formatted description is logged, not its bare code.
                    lbLog.Items.Add(template.Description);
                }
            }
            return result;
        }

        /// <summary>
        /// A checked till that has a template fails unless that template is checked as well. The
        /// template list holds only type 1 and 4 templates, so a linked template missing from it
        /// also counts as unchecked.
        /// </summary>
        private bool CheckSelectedTills()
        {
            bool headerLogged = false;
            bool result = true;
            foreach (TreeNode tillNode in tvTillsToConvert.Nodes)
            {
                if (!tillNode.Checked)
                {
                    continue;
                }
                ListItem till = tillNode.Tag as ListItem;
                if (till == null)
                {
                    continue;
                }
                // Each checked till's template link is read fresh from the database, one query per
                // till, rather than taken from the node.
                DbData.DbDataRecord record = Globals.SelectRecord("SELECT till_template_id FROM tills WHERE id = " + till.ID.ToString());
                // Skip tills whose row can no longer be read.
                if (record == null)
                {
                    continue;
                }
                int templateId = SafeConvert.ToInt32(record["till_template_id"]);
                // A zero or negative id means the till has no template, so no template needs to be
                // selected.
                if (templateId <= 0)
                {
                    continue;
                }
                bool templateChecked = false;
                // A linear search for the first template node whose tag id matches. For example,
                // if till 10 links to template 5, till 10 passes only when the node for 5 exists
                // and is checked. If that node is unchecked or not listed, till 10 is logged.
                foreach (TreeNode templateNode in tvTillTemplatesToConvert.Nodes)
                {
                    ListItem template = templateNode.Tag as ListItem;
                    if (template != null && template.ID == templateId)
                    {
                        templateChecked = templateNode.Checked;
                        break;
                    }
                }
                if (!templateChecked)
                {
                    result = false;
                    if (!headerLogged)
                    {
                        lbLog.Items.AddRange(Trl.T("The following tills are selected for conversion\nbut the linked templates are not being converted.\nOperation aborted").Split('\n'));
                        headerLogged = true;
                    }
                    // Logs the till's description, which shows the shop code, the till code and
                    // the description.
                    lbLog.Items.Add(till.Description);
                }
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns imageList, so this call releases the image list before the base form
            // is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, places the three lists with their Select all and Deselect all
        /// buttons, the log, the progress bar and the Convert and Cancel buttons, and wires the
        /// click handlers and the Load event. All three trees use checkboxes, full-row selection,
        /// the shared imageList and Courier New, so the padded codes line up. progressBar.Step is
        /// set to 1, which gives one step per converted item. MenuText, RibbonPageName and
        /// RibbonPageGroupName are set here on the base form.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConvertToEnhancedForm));
            tvTillsToConvert = new TreeView();
            imageList = new ImageList(components);
            lblTillsToConvert = new QUAVORIXLabelControl();
            lblPopupToConvert = new QUAVORIXLabelControl();
            tvPopupToConvert = new TreeView();
            btnClose = new SimpleButton();
            btnConvert = new SimpleButton();
            lblTillTemplatesToConvert = new QUAVORIXLabelControl();
            tvTillTemplatesToConvert = new TreeView();
            progressBar = new ProgressBar();
            lbLog = new ListBox();
            btnDeselectAllTills = new SimpleButton();
            btnSelectAllTills = new SimpleButton();
            btnDeselectAllTemplates = new SimpleButton();
            btnSelectAllTemplates = new SimpleButton();
            btnDeselectAllPopups = new SimpleButton();
            btnSelectAllPopups = new SimpleButton();
            SuspendLayout();
            //
            // tvTillsToConvert
            //
            tvTillsToConvert.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            tvTillsToConvert.CheckBoxes = true;
            tvTillsToConvert.Font = new Font("Courier New", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            tvTillsToConvert.FullRowSelect = true;
            tvTillsToConvert.ImageIndex = 0;
            tvTillsToConvert.ImageList = imageList;
            tvTillsToConvert.Location = new Point(12, 35);
            tvTillsToConvert.Name = "tvTillsToConvert";
            tvTillsToConvert.SelectedImageIndex = 0;
            tvTillsToConvert.ShowLines = false;
            tvTillsToConvert.ShowRootLines = false;
            tvTillsToConvert.Size = new Size(377, 164);
            tvTillsToConvert.TabIndex = 0;
            //
            // imageList
            //
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            Properties.Resources.FillBlankImages(imageList, 10);
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "");
            imageList.Images.SetKeyName(1, "");
            imageList.Images.SetKeyName(2, "");
            imageList.Images.SetKeyName(3, "");
            imageList.Images.SetKeyName(4, "");
            imageList.Images.SetKeyName(5, "monitor1-network.ico");
            imageList.Images.SetKeyName(6, "enhanced-touch.ico");
            imageList.Images.SetKeyName(7, "PocketPos.ico");
            imageList.Images.SetKeyName(8, "virtualtill.ico");
            imageList.Images.SetKeyName(9, "InfoTerminal.png");
            //
            // lblTillsToConvert
            //
            lblTillsToConvert.AutoSizeMode = LabelAutoSizeMode.None;
            lblTillsToConvert.Location = new Point(8, 9);
            lblTillsToConvert.Name = "lblTillsToConvert";
            lblTillsToConvert.Padding = new Padding(3, 0, 3, 0);
            lblTillsToConvert.Size = new Size(377, 23);
            lblTillsToConvert.TabIndex = 1;
            lblTillsToConvert.Text = "Tills to convert (shop - till)";
            lblTillsToConvert.TextAlign = ContentAlignment.TopLeft;
            //
            // lblPopupToConvert
            //
            lblPopupToConvert.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblPopupToConvert.AutoSizeMode = LabelAutoSizeMode.None;
            lblPopupToConvert.Location = new Point(12, 239);
            lblPopupToConvert.Name = "lblPopupToConvert";
            lblPopupToConvert.Padding = new Padding(3, 0, 3, 0);
            lblPopupToConvert.Size = new Size(377, 23);
            lblPopupToConvert.TabIndex = 2;
            lblPopupToConvert.Text = "Popup layers to convert";
            lblPopupToConvert.TextAlign = ContentAlignment.TopLeft;
            //
            // tvPopupToConvert
            //
            tvPopupToConvert.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            tvPopupToConvert.CheckBoxes = true;
            tvPopupToConvert.Font = new Font("Courier New", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            tvPopupToConvert.FullRowSelect = true;
            tvPopupToConvert.ImageIndex = 0;
            tvPopupToConvert.ImageList = imageList;
            tvPopupToConvert.Location = new Point(12, 265);
            tvPopupToConvert.Name = "tvPopupToConvert";
            tvPopupToConvert.SelectedImageIndex = 0;
            tvPopupToConvert.ShowLines = false;
            tvPopupToConvert.ShowRootLines = false;
            tvPopupToConvert.Size = new Size(377, 164);
            tvPopupToConvert.TabIndex = 3;
            //
            // btnClose
            //
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(644, 418);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(128, 36);
            btnClose.TabIndex = 19;
            btnClose.Text = "Cancel";
            btnClose.Click += new EventHandler(btnClose_Click);
            //
            // btnConvert
            //
            btnConvert.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnConvert.Location = new Point(510, 418);
            btnConvert.Name = "btnConvert";
            btnConvert.Size = new Size(128, 36);
            btnConvert.TabIndex = 20;
            btnConvert.Text = "Convert";
            btnConvert.Click += new EventHandler(btnConvert_Click);
            //
            // lblTillTemplatesToConvert
            //
            lblTillTemplatesToConvert.AutoSizeMode = LabelAutoSizeMode.None;
            lblTillTemplatesToConvert.Location = new Point(392, 9);
            lblTillTemplatesToConvert.Name = "lblTillTemplatesToConvert";
            lblTillTemplatesToConvert.Padding = new Padding(3, 0, 3, 0);
            lblTillTemplatesToConvert.Size = new Size(377, 23);
            lblTillTemplatesToConvert.TabIndex = 22;
            lblTillTemplatesToConvert.Text = "Till templates to convert";
            lblTillTemplatesToConvert.TextAlign = ContentAlignment.TopLeft;
            //
            // tvTillTemplatesToConvert
            //
            tvTillTemplatesToConvert.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tvTillTemplatesToConvert.CheckBoxes = true;
            tvTillTemplatesToConvert.Font = new Font("Courier New", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            tvTillTemplatesToConvert.FullRowSelect = true;
            tvTillTemplatesToConvert.ImageIndex = 0;
            tvTillTemplatesToConvert.ImageList = imageList;
            tvTillTemplatesToConvert.Location = new Point(395, 35);
            tvTillTemplatesToConvert.Name = "tvTillTemplatesToConvert";
            tvTillTemplatesToConvert.SelectedImageIndex = 0;
            tvTillTemplatesToConvert.ShowLines = false;
            tvTillTemplatesToConvert.ShowRootLines = false;
            tvTillTemplatesToConvert.Size = new Size(377, 164);
            tvTillTemplatesToConvert.TabIndex = 21;
            //
            // progressBar
            //
            progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.Location = new Point(398, 381);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(374, 23);
            progressBar.Step = 1;
            progressBar.TabIndex = 23;
            //
            // lbLog
            //
            lbLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lbLog.BackColor = SystemColors.Control;
            lbLog.FormattingEnabled = true;
            lbLog.Location = new Point(398, 265);
            lbLog.Name = "lbLog";
            lbLog.SelectionMode = SelectionMode.None;
            lbLog.Size = new Size(374, 95);
            lbLog.TabIndex = 24;
            //
            // btnDeselectAllTills
            //
            btnDeselectAllTills.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDeselectAllTills.Location = new Point(145, 205);
            btnDeselectAllTills.Name = "btnDeselectAllTills";
            btnDeselectAllTills.Size = new Size(128, 23);
            btnDeselectAllTills.TabIndex = 26;
            btnDeselectAllTills.Text = "Deselect all";
            btnDeselectAllTills.Click += new EventHandler(btnDeselectAllTills_Click);
            //
            // btnSelectAllTills
            //
            btnSelectAllTills.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSelectAllTills.Location = new Point(11, 205);
            btnSelectAllTills.Name = "btnSelectAllTills";
            btnSelectAllTills.Size = new Size(128, 23);
            btnSelectAllTills.TabIndex = 25;
            btnSelectAllTills.Text = "Select all";
            btnSelectAllTills.Click += new EventHandler(btnSelectAllTills_Click);
            //
            // btnDeselectAllTemplates
            //
            btnDeselectAllTemplates.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDeselectAllTemplates.Location = new Point(529, 205);
            btnDeselectAllTemplates.Name = "btnDeselectAllTemplates";
            btnDeselectAllTemplates.Size = new Size(128, 23);
            btnDeselectAllTemplates.TabIndex = 28;
            btnDeselectAllTemplates.Text = "Deselect all";
            btnDeselectAllTemplates.Click += new EventHandler(btnDeselectAllTemplates_Click);
            //
            // btnSelectAllTemplates
            //
            btnSelectAllTemplates.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSelectAllTemplates.Location = new Point(395, 205);
            btnSelectAllTemplates.Name = "btnSelectAllTemplates";
            btnSelectAllTemplates.Size = new Size(128, 23);
            btnSelectAllTemplates.TabIndex = 27;
            btnSelectAllTemplates.Text = "Select all";
            btnSelectAllTemplates.Click += new EventHandler(btnSelectAllTemplates_Click);
            //
            // btnDeselectAllPopups
            //
            btnDeselectAllPopups.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDeselectAllPopups.Location = new Point(145, 431);
            btnDeselectAllPopups.Name = "btnDeselectAllPopups";
            btnDeselectAllPopups.Size = new Size(128, 23);
            btnDeselectAllPopups.TabIndex = 30;
            btnDeselectAllPopups.Text = "Deselect all";
            btnDeselectAllPopups.Click += new EventHandler(btnDeselectAllPopups_Click);
            //
            // btnSelectAllPopups
            //
            btnSelectAllPopups.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSelectAllPopups.Location = new Point(11, 431);
            btnSelectAllPopups.Name = "btnSelectAllPopups";
            btnSelectAllPopups.Size = new Size(128, 23);
            btnSelectAllPopups.TabIndex = 29;
            btnSelectAllPopups.Text = "Select all";
            btnSelectAllPopups.Click += new EventHandler(btnSelectAllPopups_Click);
            //
            // ConvertToEnhancedForm
            //
            CancelButton = btnClose;
            ClientSize = new Size(790, 466);
            ControlBox = false;
            Controls.Add(btnDeselectAllPopups);
            Controls.Add(btnSelectAllPopups);
            Controls.Add(btnDeselectAllTemplates);
            Controls.Add(btnSelectAllTemplates);
            Controls.Add(btnDeselectAllTills);
            Controls.Add(btnSelectAllTills);
            Controls.Add(lbLog);
            Controls.Add(progressBar);
            Controls.Add(lblTillTemplatesToConvert);
            Controls.Add(tvTillTemplatesToConvert);
            Controls.Add(btnConvert);
            Controls.Add(btnClose);
            Controls.Add(tvPopupToConvert);
            Controls.Add(lblPopupToConvert);
            Controls.Add(lblTillsToConvert);
            Controls.Add(tvTillsToConvert);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MenuText = "Convert configuration to enhanced";
            Name = "ConvertToEnhancedForm";
            RibbonPageGroupName = "Tools";
            RibbonPageName = "System";
            ShowInTaskbar = false;
            Text = "Convert configuration to enhanced";
            Load += new EventHandler(ConvertTillsForm_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// This is the tag stored on each tree node. The conversion loops and the consistency
        /// checks read the id, code and type from it.
        /// </summary>
        private class ListItem
        {
            /// <summary>
            /// The row id of the till, popup layer or template. It is used in the UPDATE
            /// statements, and the checks match it against till ids and till_template_id.
            /// </summary>
            public int ID;
            /// <summary>
            /// The short code written into each item's "converted" log line.
            /// </summary>
            public string Code;
            /// <summary>
            /// The padded display text. It becomes the node text and is the line the consistency
            /// checks log.
            /// </summary>
            public string Description;
            /// <summary>
            /// Decides the node image at load, and in btnConvert_Click both the conversion call and
            /// the new type code.
            /// </summary>
            public TillTypes TillType;

            public ListItem(int id, string code, int tillType, string description)
            {
                ID = id;
                Code = code;
                Description = description;
                // Only type 4 maps to Pocket. Every other value, including 1, is treated as Touch.
                TillType = tillType == 4 ? TillTypes.Pocket : TillTypes.Touch;
            }

            /// <summary>
            /// Returning the description lets the node text and the log lines show the formatted
            /// row.
            /// </summary>
            public override string ToString()
            {
                return Description;
            }

            /// <summary>
            /// The enum values 0 and 1 are not the database codes 1 and 4. The constructor maps
            /// database values onto them, and btnConvert_Click maps them to the new codes.
            /// </summary>
            public enum TillTypes
            {
                Touch = 0,
                Pocket = 1,
            }
        }
    }
}
