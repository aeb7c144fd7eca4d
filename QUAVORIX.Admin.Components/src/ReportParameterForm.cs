using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components.CustomizedReports.Models;
using QUAVORIX.Admin.Components.CustomizedReports.ViewModels;
using QUAVORIX.Admin.Components.CustomizedReports.Views;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The base of the reports: the parameter window of a report. The report gathers its data
    /// (PrepareReport: a report layout and the data set its queries filled with SelectDataTables)
    /// and shows, prints, mails or saves it. The window offers the report language, the page
    /// orientation, the currency the amounts are shown in (ApplyChangeRatio), the saved custom
    /// layouts and the saved parameter sets.
    /// </summary>
    public class ReportParameterForm : GenericAdminForm
    {
        /// <summary>
        /// The controls of the base window a report can do without.
        /// </summary>
        [Flags]
        public enum BaseControls
        {
            CustomReports = 1,
            GroupPageOrientation = 2,
            ReportLanguage = 4,
            ComboBoxReportLanguage = 4,
            Currency = 8,
            IndividualCurrency = 8,
            All = 15
        }

        protected SimpleButton btnStart;
        protected SimpleButton btnClose;
        protected LabelControl lblTitle;
        protected GroupControl gcPageOrientation;
        protected CheckEdit rdGroupPortrait;
        protected CheckEdit rdGroupLandscape;
        protected QUAVORIXLabelControl lCustomReports;
        protected DbCustomReportsManager cbCustomReports;
        protected QUAVORIXLabelControl lblReportLanguage;
        protected ImageComboBoxEdit cbReportLanguage;
        protected QUAVORIXLabelControl lblCurrency;
        protected ImageComboBoxEdit cbCurrency;

        private readonly List<KeyValuePair<XRLabel, bool>> currencyLabels = new List<KeyValuePair<XRLabel, bool>>();
        private DateTime fromDate = DateTime.Today, toDate = DateTime.Today;
        private string reportName;
        private bool defaultsApplied;

        public ReportParameterForm()
        {
            btnStart = new SimpleButton { Name = "btnStart", Text = "Start", Location = new Point(16, 467), Size = new Size(90, 25) };
            btnClose = new SimpleButton { Name = "btnClose", Text = "Close", Location = new Point(691, 466), Size = new Size(90, 25) };
            btnClose.Click += (sender, e) => Close();
            lblTitle = new LabelControl { Name = "lblTitle", Location = new Point(0, 0), Size = new Size(796, 52) };
            gcPageOrientation = new GroupControl { Name = "gcPageOrientation", Text = "Page orientation", Location = new Point(220, 457), Size = new Size(180, 45) };
            rdGroupPortrait = new CheckEdit { Name = "rdGroupPortrait", Text = "Portrait", Location = new Point(5, 20), Size = new Size(75, 20), EditValue = false };
            rdGroupLandscape = new CheckEdit { Name = "rdGroupLandscape", Text = "Landscape", Location = new Point(90, 20), Size = new Size(75, 20), EditValue = true };
            rdGroupPortrait.Properties.CheckStyle = CheckStyles.Radio;
            rdGroupLandscape.Properties.CheckStyle = CheckStyles.Radio;
            rdGroupPortrait.Properties.RadioGroupIndex = rdGroupLandscape.Properties.RadioGroupIndex = 1;
            gcPageOrientation.Controls.Add(rdGroupPortrait);
            gcPageOrientation.Controls.Add(rdGroupLandscape);
            lCustomReports = new QUAVORIXLabelControl { Name = "lCustomReports", Text = "Report layout", Location = new Point(390, 82), Size = new Size(129, 20) };
            cbCustomReports = new DbCustomReportsManager { Name = "cbCustomReports", Location = new Point(525, 82), Size = new Size(264, 20) };
            lblReportLanguage = new QUAVORIXLabelControl { Name = "lblReportLanguage", Text = "Report language", Location = new Point(16, 109), Size = new Size(96, 26) };
            cbReportLanguage = new ImageComboBoxEdit { Name = "cbReportLanguage", Location = new Point(120, 112), Size = new Size(264, 20) };
            lblCurrency = new QUAVORIXLabelControl { Name = "lblCurrency", Text = "Currency", Location = new Point(390, 109), Size = new Size(129, 20), Visible = false };
            cbCurrency = new ImageComboBoxEdit { Name = "cbCurrency", Location = new Point(525, 112), Size = new Size(264, 20), Visible = false };
            Controls.AddRange(new Control[] { btnStart, btnClose, lblTitle, gcPageOrientation, lCustomReports, cbCustomReports, lblReportLanguage, cbReportLanguage, lblCurrency, cbCurrency });
            // The reports stand on the Reports page, in the groups they name.
            RibbonPageName = "Reports";
        }

        #region Properties
        /// <summary>
        /// The report layout class (for the custom layouts).
        /// </summary>
        public virtual Type MasterReportType => null;

        /// <summary>
        /// The name the custom layouts and parameter sets are kept under.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportName
        {
            get { return string.IsNullOrEmpty(reportName) ? GetType().FullName : reportName; }
            set { reportName = value; }
        }

        [Category("QUAVORIX Admin"), Description("The report can be printed in another language than the program's"), DefaultValue(false)]
        public bool IsMultiLanguageEnabled { get; set; }

        /// <summary>
        /// The language code the report is printed in.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportLanguage
        {
            get { return cbReportLanguage.EditValue as string ?? Trl.HashToLanguageCode(Trl.CurrentLanguageID); }
            set { cbReportLanguage.EditValue = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowReportCustomization
        {
            set { cbCustomReports.AllowReportCustomization = value; }
        }

        /// <summary>
        /// The logo printed on the reports (additional_parameters.reports_logo).
        /// </summary>
        [Browsable(false)]
        public Image ReportLogo { get; private set; }

        /// <summary>
        /// The name of the saved parameter set in use; setting it applies that set.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportParameters
        {
            get { return Saver?.ParameterSetName ?? ""; }
            set { ApplyDefaultValues(); if (Saver != null) Saver.ParameterSetName = value; }
        }

        private DbReportParameterSaver Saver => All<DbReportParameterSaver>(this).FirstOrDefault();

        /// <summary>
        /// The checked lists of the window.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<DbCheckedListBox> CheckedListBoxes => All<DbCheckedListBox>(this);

        /// <summary>
        /// The first and last day of the report (its edDateFrom and edDateTo, when it has them).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DateTime FromDate
        {
            get { return (Controls.Find("edDateFrom", true).FirstOrDefault() as DbDateEdit)?.DbValue as DateTime? ?? fromDate; }
            set { fromDate = value; if (Controls.Find("edDateFrom", true).FirstOrDefault() is DbDateEdit edit) edit.DbValue = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DateTime ToDate
        {
            get { return (Controls.Find("edDateTo", true).FirstOrDefault() as DbDateEdit)?.DbValue as DateTime? ?? toDate; }
            set { toDate = value; if (Controls.Find("edDateTo", true).FirstOrDefault() is DbDateEdit edit) edit.DbValue = value; }
        }

        /// <summary>
        /// Limits the report to one shop (its clbShops).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ShopID
        {
            set
            {
                if (!(Controls.Find("clbShops", true).FirstOrDefault() is DbCheckedListBox shops))
                    return;
                if (shops.ItemCount == 0)
                    shops.FillListBox();
                shops.SelectAll(false);
                shops.SelectItem(value, true);
            }
        }

        private static IEnumerable<T> All<T>(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T found)
                    yield return found;
                foreach (T inner in All<T>(c))
                    yield return inner;
            }
        }
        #endregion

        #region Loading
        protected override void OnLoad(EventArgs e)
        {
            ApplyDefaultValues();
            base.OnLoad(e);
            if (DesignMode || Globals.Server == null)
                return;
            try
            {
                lblReportLanguage.Visible = cbReportLanguage.Visible = IsMultiLanguageEnabled && cbReportLanguage.Visible;
                cbReportLanguage.Properties.Items.Clear();
                StringDictionary languages = Trl.GetAvailableLanguages();
                foreach (string code in languages.Keys.Cast<string>().OrderBy(c => languages[c]))
                    cbReportLanguage.Properties.Items.Add(new ImageComboBoxItem(languages[code], code, -1));
                ReportLanguage = Trl.HashToLanguageCode(Trl.CurrentLanguageID);
                if (MasterReportType != null)
                {
                    cbCustomReports.ViewModel = new CustomizedReportViewModel(new CustomizedReportModel(ReportName)) { MasterReportType = MasterReportType };
                    cbCustomReports.ViewModel.SynchronizeCustomizedReports();
                    cbCustomReports.FillComboBox();
                }
                else
                    lCustomReports.Visible = cbCustomReports.Visible = false;
                DbDataRecord logo = Globals.SelectRecord("SELECT reports_logo FROM additional_parameters");
                if (logo != null && logo["reports_logo"] is byte[] bytes && bytes.Length > 0)
                    ReportLogo = new Bitmap(new MemoryStream(bytes));
                Saver?.FillSets();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            // The lists the form's own Load left empty are filled from their queries (the
            // companies, cost centres, locations, placeholders no report form fills itself).
            foreach (DbCheckedListBox list in CheckedListBoxes.Where(l => l.ItemCount == 0 && l.ListFillSql != null))
                list.FillListBox();
        }

        /// <summary>
        /// The editors start at the default values the designer gave them (a "to" time of 1439,
        /// a check box that starts checked), as a data form's new record does: once, when the
        /// window loads or, for a scheduled report that is never shown, when its parameter set is given.
        /// </summary>
        private void ApplyDefaultValues()
        {
            if (defaultsApplied)
                return;
            defaultsApplied = true;
            foreach (IDbControl control in All<Control>(this).OfType<IDbControl>())
            {
                object value = control.DbDefaultValue;
                if (!DesignMode && value != null && !(value is DBNull) && !Equals(value, "") && !(value.GetType().IsValueType && value.Equals(Activator.CreateInstance(value.GetType()))))
                    control.DbValue = value;
            }
        }

        /// <summary>
        /// Fills the combo with the languages the program is translated into (the language IDs
        /// of Trl), sorted by name, and selects the current one.
        /// </summary>
        protected void FillLanguageCombo(DbComboBox combo)
        {
            combo.ComboFillSql = null;
            combo.Properties.Items.Clear();
            StringDictionary languages = Trl.GetAvailableLanguages();
            foreach (string code in languages.Keys.Cast<string>().OrderBy(c => languages[c]))
                combo.Properties.Items.Add(new ImageComboBoxItem(languages[code], Trl.LanguageCodeToHash(code), -1));
            combo.DbValue = Trl.CurrentLanguageID;
        }

        /// <summary>
        /// Hides the controls of the base window the report does not use.
        /// </summary>
        public void RemoveUnusedControls(BaseControls controls)
        {
            if ((controls & BaseControls.CustomReports) != 0)
                lCustomReports.Visible = cbCustomReports.Visible = false;
            if ((controls & BaseControls.GroupPageOrientation) != 0)
                gcPageOrientation.Visible = false;
            if ((controls & BaseControls.ReportLanguage) != 0)
                lblReportLanguage.Visible = cbReportLanguage.Visible = false;
            if ((controls & BaseControls.Currency) != 0)
                lblCurrency.Visible = cbCurrency.Visible = false;
        }

        /// <summary>
        /// The visibility criterion the report shows: its cbVisibilityCriteria, else the
        /// operator's.
        /// </summary>
        protected int GetVisibilityCriteriaId()
        {
            if (Controls.Find("cbVisibilityCriteria", true).FirstOrDefault() is IDbControl combo && !(combo.DbValue is DBNull) && combo.DbValue != null)
                return SafeConvert.ToInt32(combo.DbValue);
            return Globals.Operator == null ? 0 : SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }
        #endregion

        #region Parameters
        /// <summary>
        /// The values of the report's fields (Db editors and checked lists, by control name) as XML.
        /// </summary>
        public string GetParameterValues()
        {
            var root = new XElement("parameters");
            foreach (Control control in All<Control>(this))
            {
                if (string.IsNullOrEmpty(control.Name) || control is DbReportParameterSaver)
                    continue;
                if (control is DbCheckedListBox list)
                    root.Add(new XElement("p", new XAttribute("name", control.Name), new XAttribute("type", "list"), string.Join(",", list.GetSelectedItemsIDs().Cast<string>())));
                else if (control is IDbControl db && !(control.Parent is IDbControl) && db.DbValue != null && !(db.DbValue is DBNull))
                    root.Add(new XElement("p", new XAttribute("name", control.Name), new XAttribute("type", db.DbValue.GetType().FullName),
                        db.DbValue is DateTime d ? d.ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(db.DbValue, CultureInfo.InvariantCulture)));
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Puts saved values into the report's fields.
        /// </summary>
        public void SetParameterValues(string parameters)
        {
            if (string.IsNullOrEmpty(parameters))
                return;
            foreach (XElement p in XElement.Parse(parameters).Elements("p"))
            {
                Control control = Controls.Find((string)p.Attribute("name"), true).FirstOrDefault();
                string type = (string)p.Attribute("type");
                if (control is DbCheckedListBox list)
                {
                    if (list.ItemCount == 0 && list.ListFillSql != null)
                        list.FillListBox();
                    list.SelectAll(false);
                    foreach (string id in p.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        list.SelectItem(id, true);
                }
                else if (control is IDbControl db && type != null && Type.GetType(type) is Type valueType)
                    db.DbValue = valueType == typeof(DateTime) ? DateTime.Parse(p.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : Convert.ChangeType(p.Value, valueType, CultureInfo.InvariantCulture);
            }
        }
        #endregion

        #region Report
        /// <summary>
        /// Builds the report and its data; false when there is nothing to show. The reports give
        /// their own; the base one is the empty master report.
        /// </summary>
        protected virtual bool PrepareReport(out XtraReport report, out DataSet data)
        {
            report = MasterReportType == null ? null : (XtraReport)Activator.CreateInstance(MasterReportType);
            data = new DataSet();
            cbCustomReports.LoadReportState(report);
            return report != null;
        }

        /// <summary>
        /// Runs the queries, each filling its table of the data set (columns by name, ignoring
        /// case; a column the table lacks is added, as a data adapter's Fill adds it); the SQL
        /// macros are expanded first. False (with a message) when one failed.
        /// </summary>
        protected bool SelectDataTables(ReportQueries queries)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                foreach (ReportQueries.ReportQuery query in queries)
                {
                    DataTable rows = Globals.Server.SelectDataTable(Globals.DbAlias, ExpandMacros(query.Query));
                    DataTable target = query.Data.Tables[query.TableName];
                    if (target == null)
                    {
                        rows.TableName = query.TableName;
                        query.Data.Tables.Add(rows);
                        continue;
                    }
                    foreach (DataColumn source in rows.Columns)
                        if (!target.Columns.Contains(source.ColumnName))
                            target.Columns.Add(source.ColumnName, source.DataType);
                    // A column the data set computes (its expression) is left to it, as Fill leaves it.
                    var map = target.Columns.Cast<DataColumn>().Select(c => new { Target = c, Source = rows.Columns.Cast<DataColumn>().FirstOrDefault(s => string.Equals(s.ColumnName, c.ColumnName, StringComparison.OrdinalIgnoreCase)) })
                        .Where(m => m.Source != null && m.Target.Expression.Length == 0).ToList();
                    // A table with a primary key takes a row whose key it holds into that row, as
                    // Fill does: several queries fill the columns of the same rows, a null of a
                    // later query leaving the value the row holds.
                    var keys = target.PrimaryKey.Select(k => map.FirstOrDefault(m => m.Target == k)).ToList();
                    foreach (DataRow row in rows.Rows)
                    {
                        DataRow newRow = keys.Count > 0 && keys.All(k => k != null) ? target.Rows.Find(keys.Select(k => row[k.Source]).ToArray()) : null;
                        bool added = newRow == null;
                        if (added)
                            newRow = target.NewRow();
                        foreach (var m in map.Where(m => added || !(row[m.Source] is DBNull)))
                            newRow[m.Target] = row[m.Source] is DBNull || m.Target.DataType.IsInstanceOfType(row[m.Source]) ? row[m.Source]
                                : m.Target.DataType == typeof(bool) ? Convert.ToDecimal(row[m.Source]) != 0 : Convert.ChangeType(row[m.Source], m.Target.DataType, CultureInfo.InvariantCulture);
                        if (added)
                            target.Rows.Add(newRow);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                QUAVORIXMessageBox.Show(this, Trl.T("Error while reading the report data:") + "\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Replaces the !!NAME and !!NAME(argument) macros of the SQL (SqlParser.Macros; an unknown
        /// one gives nothing).
        /// </summary>
        private static string ExpandMacros(string sql)
        {
            for (int guard = 0; guard < 1000; guard++)
            {
                Match m = Regex.Match(sql, @"!!(\w+)(\((?>[^()]+|\((?<d>)|\)(?<-d>))*(?(d)(?!))\))?");
                if (!m.Success)
                    break;
                string text = SqlParser.Macros[m.Groups[1].Value.ToUpper()];
                string argument = m.Groups[2].Success ? m.Groups[2].Value.Substring(1, m.Groups[2].Value.Length - 2) : "";
                sql = sql.Substring(0, m.Index) + (text == null ? "" : string.Format(text, argument)) + " " + sql.Substring(m.Index + m.Length);
            }
            return sql;
        }

        /// <summary>
        /// Shows the report (preview) or prints it, in the report language, with the chosen page
        /// orientation and currency.
        /// </summary>
        protected void ExecuteReport(XtraReport report, DataSet data, bool preview, string printerName = null, bool applyOrientation = false)
        {
            PrepareOutput(report, data, applyOrientation);
            if (preview)
                report.ShowPreview();
            else
                report.Print(printerName);
        }

        private void PrepareOutput(XtraReport report, DataSet data, bool applyOrientation)
        {
            report.DataSource = data;
            if (applyOrientation && gcPageOrientation.Visible)
                report.Landscape = rdGroupLandscape.Checked;
            string currency = CurrencyText(false), symbol = CurrencyText(true);
            foreach (var label in currencyLabels)
                label.Key.Text = label.Value ? symbol : currency;
            Globals.TranslateForm(report, false, ReportLanguage);
        }

        /// <summary>
        /// Prints the report (scheduled reports).
        /// </summary>
        public void Print(string printer)
        {
            if (PrepareReport(out XtraReport report, out DataSet data))
                ExecuteReport(report, data, false, printer, true);
        }

        /// <summary>
        /// Writes the report to a file.
        /// </summary>
        public void Save(string path, ReportExportFormat format)
        {
            if (!PrepareReport(out XtraReport report, out DataSet data))
                return;
            PrepareOutput(report, data, true);
            if (format == ReportExportFormat.Excel)
                report.ExportToXlsx(path);
            else if (format == ReportExportFormat.CSV)
                report.ExportToCsv(path);
            else
                report.ExportToPdf(path);
        }

        public void SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients, ReportExportFormat.PDF);
        }

        /// <summary>
        /// Mails the report as an attachment through the SMTP server, under the subject the SMTP
        /// data gives (a scheduled report's), else under the form's title.
        /// </summary>
        public void SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            string extension = format == ReportExportFormat.Excel ? ".xlsx" : format == ReportExportFormat.CSV ? ".csv" : ".pdf";
            string file = Path.Combine(Path.GetTempPath(), Regex.Replace(Text, @"[^\w\- ]", "_") + extension);
            Save(file, format);
            string subject = smtp is SmtpExtendedData extended && !string.IsNullOrEmpty(extended.Subject) ? extended.Subject : Text;
            using (var mail = new MailMessage { From = new MailAddress(smtp.MainSender), Subject = subject, Body = Text })
            using (var client = new SmtpClient(smtp.SmtpServer, smtp.SmtpPort > 0 ? smtp.SmtpPort : 25) { EnableSsl = smtp.EnableSSL })
            {
                foreach (string recipient in mailRecipients)
                    mail.To.Add(recipient);
                mail.Attachments.Add(new Attachment(file));
                if (!string.IsNullOrEmpty(smtp.SmtpUserName))
                    client.Credentials = new System.Net.NetworkCredential(smtp.SmtpUserName, smtp.SmtpPassword);
                client.Send(mail);
            }
            File.Delete(file);
        }
        #endregion

        #region Texts and values
        /// <summary>
        /// The text in the report language.
        /// </summary>
        public string TranslateReport(string text, params object[] args)
        {
            return Trl.TL(text, ReportLanguage, args);
        }

        /// <summary>
        /// The codes of the records (comma separated, sorted alphanumerically when asked); allText
        /// when none is chosen.
        /// </summary>
        public static string GetCodesFromIDs(string tableName, StringCollection ids, string allText, bool sortAlphanumerically = false)
        {
            if (ids == null || ids.Count == 0)
                return allText;
            var codes = Globals.SelectDataTable("SELECT code FROM " + tableName + " WHERE " + SqlHelper.GetFilterList(ids, "id", false, false))
                .Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])).ToList();
            if (sortAlphanumerically)
                codes.Sort(ItemDescriptionsComparer<string>.GetComparer(true));
            return string.Join(", ", codes);
        }

        /// <summary>
        /// The value as a number; nothing (null, DBNull, the empty text of a label left unbound) is 0.
        /// </summary>
        public static decimal ObjectToDecimal(object value)
        {
            return value == null || value is DBNull || Equals(value, "") ? 0m : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sorts the rows of a table of the data set by the columns (texts alphanumerically).
        /// </summary>
        public void SortDataTable(DataSet data, string tableName, params string[] columnNames)
        {
            DataTable table = data.Tables[tableName];
            if (table == null)
                return;
            DataTable sorted = new SortHelper().SortDataTable(table, columnNames);
            var values = sorted.Rows.Cast<DataRow>().Select(r => r.ItemArray).ToList();
            table.Rows.Clear();
            foreach (object[] row in values)
                table.Rows.Add(row);
        }

        /// <summary>
        /// Removes a column of a report table: the cell of every row, its width going to the cell
        /// widthReceiver (the cell before it when -1).
        /// </summary>
        public static void RemoveColumnFromTable(XRTable table, int cellIndex, int widthReceiver = -1)
        {
            foreach (XRTableRow row in table.Rows)
            {
                if (cellIndex >= row.Cells.Count)
                    continue;
                XRTableCell cell = row.Cells[cellIndex];
                row.Cells.RemoveAt(cellIndex);
                int receiver = widthReceiver >= 0 ? widthReceiver : cellIndex - 1;
                if (receiver >= 0 && receiver < row.Cells.Count)
                    row.Cells[receiver].Weight += cell.Weight;
            }
        }
        #endregion

        #region Currency
        /// <summary>
        /// Offers the currencies whose rates the report's visibility can see; they are read again
        /// when the criterion, the shops or the tills change.
        /// </summary>
        public void RegisterCurrencyFilterControls(DbCheckedListBox shops, DbCheckedListBox tills, DbSearchComboBox visibilityCriteria)
        {
            lblCurrency.Visible = cbCurrency.Visible = true;
            if (visibilityCriteria != null)
                visibilityCriteria.EditValueChanged += (sender, e) => FillCurrencies();
            if (shops != null)
                shops.ItemCheck += (sender, e) => FillCurrencies();
            if (tills != null)
                tills.ItemCheck += (sender, e) => FillCurrencies();
            if (Globals.Server != null)
                FillCurrencies();
        }

        private void FillCurrencies()
        {
            object selected = cbCurrency.EditValue;
            cbCurrency.Properties.Items.Clear();
            cbCurrency.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Local currency"), 0, -1));
            string visibility = VisibilityAnalyser.GetCompatibleVisibilities(GetVisibilityCriteriaId().ToString());
            foreach (DataRow row in Globals.SelectDataTable("SELECT DISTINCT c.id, c.code, c.description FROM currencies c JOIN currency_rates r ON r.currency_id = c.id WHERE 1=1 " + visibility.Replace("visibility_criteria_id", "r.visibility_criteria_id") + " ORDER BY c.code").Rows)
                cbCurrency.Properties.Items.Add(new ImageComboBoxItem(Convert.ToString(row[1]) + " " + Convert.ToString(row[2]), SafeConvert.ToInt32(row[0]), -1));
            cbCurrency.EditValue = cbCurrency.Properties.Items.Cast<ImageComboBoxItem>().Any(i => Equals(i.Value, selected)) ? selected : 0;
        }

        /// <summary>
        /// The label shows the currency of the amounts (its symbol, or code and description).
        /// </summary>
        public void RegisterCurrencyLabel(XRLabel label, bool symbol = false)
        {
            currencyLabels.Add(new KeyValuePair<XRLabel, bool>(label, symbol));
        }

        private int CurrencyID => cbCurrency.Visible ? SafeConvert.ToInt32(cbCurrency.EditValue) : 0;

        private string CurrencyText(bool symbol)
        {
            if (CurrencyID == 0)
            {
                DbDataRecord region = Globals.SelectRecord("SELECT local_currency_symbol, local_currency_description FROM regions WHERE owner_region_id IS NULL");
                return region == null ? "" : SafeConvert.ToString(region[symbol ? "local_currency_symbol" : "local_currency_description"]);
            }
            DbDataRecord currency = Globals.SelectRecord("SELECT code, description FROM currencies WHERE id = " + CurrencyID);
            return currency == null ? "" : symbol ? SafeConvert.ToString(currency["code"]) : SafeConvert.ToString(currency["code"]) + " " + SafeConvert.ToString(currency["description"]);
        }

        /// <summary>
        /// The amounts marked €[...] in the query: as they are in local currency, or converted into
        /// the chosen currency at its rate valid on the transaction's bookkeeping date (alias of
        /// the transactions table).
        /// </summary>
        public string ApplyChangeRatio(string query, string transactionsAlias)
        {
            int currency = CurrencyID;
            string rate = "COALESCE((SELECT MAX(r.change / r.local_value) FROM currency_rates r WHERE r.currency_id = " + currency +
                " AND r.local_value <> 0 AND r.valid_from = (SELECT MAX(r2.valid_from) FROM currency_rates r2 WHERE r2.currency_id = " + currency +
                " AND r2.valid_from <= " + transactionsAlias + ".bookkeeping_date)), 1)";
            var result = new StringBuilder();
            int position = 0;
            for (int start = query.IndexOf("€[", StringComparison.Ordinal); start >= 0; start = query.IndexOf("€[", position, StringComparison.Ordinal))
            {
                int depth = 0, end = start + 2;
                for (; end < query.Length && (query[end] != ']' || depth > 0); end++)
                    depth += query[end] == '[' ? 1 : query[end] == ']' ? -1 : 0;
                string expression = query.Substring(start + 2, end - start - 2);
                result.Append(query, position, start - position);
                result.Append(currency == 0 ? "(" + expression + ")" : "((" + expression + ") * " + rate + ")");
                position = Math.Min(end + 1, query.Length);
            }
            result.Append(query.Substring(position));
            return result.ToString();
        }
        #endregion
    }
}
