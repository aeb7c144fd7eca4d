/*
 * Links the layout chooser to the report designer. It holds the saved layouts for one report name,
 * the selected layout and the report instance being edited. SynchronizeCustomizedReports reloads
 * the list from the model and must run before anything reads CustomizedReports. Opening the
 * designer creates a fresh instance of MasterReportType and loads the selected layout into it.
 * Saving turns MasterReport into a UTF-8 layout string, then either updates the selected row or
 * asks for a description and inserts or replaces a row, and finally resynchronizes.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin.Components.CustomizedReports.Models;
using QUAVORIX.Admin.Components.CustomizedReports.Views;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components.CustomizedReports.ViewModels
{
    public class CustomizedReportViewModel
    {
        private CustomizedReportModel _model;

        public Type MasterReportType { get; set; }
        public XtraReport MasterReport { get; set; }
        public DbCustomizedReport SelectedCustomizedReport { get; set; }
        public List<DbCustomizedReport> CustomizedReports { get; private set; }

        public CustomizedReportViewModel(CustomizedReportModel model)
        {
            _model = model;
        }

        public void Save(List<XtraReport> reports, bool saveAs)
        {
            if (MasterReport == null)
                throw new InvalidOperationException("MasterReport is null.");

            // Each other report passed in becomes the source of any subreport in MasterReport
            // whose current source has the same type, so those instances are the ones saved in the
            // layout.
            if (reports != null)
                foreach (var report in reports)
                    if (report != MasterReport)
                        ApplyReportSource(MasterReport, report);

            MemoryStream stm = new MemoryStream();
            MasterReport.SaveLayout(stm);
            stm.Flush();
            // GetBuffer returns the whole internal buffer, which can be longer than the data, so
            // only Length bytes are decoded.
            string layoutString = Encoding.UTF8.GetString(stm.GetBuffer(), 0, (int)stm.Length);
            stm.Close();

            if (saveAs)
                SaveAsWithDialog(layoutString);
            else
            {
                // The default entry has no ID, so saving it goes to the Save As path and creates a
                // new row.
                if (SelectedCustomizedReport.ID != null)
                {
                    // The row is reloaded with all its columns because list entries were built
                    // without the report column.
                    var updatedRecord = _model.SelectCustomizedReportByID(SelectedCustomizedReport.ID.Value);
                    updatedRecord.LayoutData = layoutString;
                    _model.UpdateCustomizedReport(updatedRecord);
                    SynchronizeCustomizedReports();
                }
                else
                {
                    SaveAsWithDialog(layoutString);
                }
            }
        }

        private void SaveAsWithDialog(string reportData)
        {
            var dr = InputDialogForm.InputDialog(Trl.T("Save as"), Trl.T("Insert a report layout description"), "", out string description);

            if (dr == DialogResult.OK)
            {
                // Only stored rows count as duplicates, because the default entry has a null ID. A
                // match is overwritten after the user confirms; otherwise a new row is inserted.
                var sameName = CustomizedReports.FirstOrDefault(x => x.ID != null && x.Description == description);
                if (sameName != null)
                {
                    if (QUAVORIXMessageBox.Show(Trl.T("'{0}' already exists, do you want to replace it?", description), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        var updatedRecord = _model.SelectCustomizedReportByDescription(description);
                        updatedRecord.LayoutData = reportData;
                        _model.UpdateCustomizedReport(updatedRecord);
                        SelectedCustomizedReport = updatedRecord;
                        SynchronizeCustomizedReports();
                    }
                }
                else
                {
                    SelectedCustomizedReport = _model.InsertCustomizedReport(description, reportData);
                    SynchronizeCustomizedReports();
                }
            }
        }

        /// <summary>
        /// The list is replaced with new objects, so the selection is re-pointed to the new entry
        /// with the same ID. If that row is gone, or nothing was selected, the selection falls back
        /// to the default entry at index 0.
        /// </summary>
        public void SynchronizeCustomizedReports()
        {
            CustomizedReports = _model.SelectCustomizedReports();

            // If selectedCustomizedReport in memory exists as record in DB(primary key check)
            if (SelectedCustomizedReport != null)
                SelectedCustomizedReport = CustomizedReports.FirstOrDefault(x => x.ID == SelectedCustomizedReport.ID);

            if (SelectedCustomizedReport == null)
                SelectedCustomizedReport = CustomizedReports[0];
        }

        /// <summary>
        /// A new instance is created on each open and the selected layout is loaded into it.
        /// ShowDialog blocks until the designer closes, and the form is then disposed.
        /// </summary>
        public void InsertUpdateClicked()
        {
            MasterReport = (XtraReport)Activator.CreateInstance(MasterReportType);
            _model.SelectReportData(SelectedCustomizedReport);
            ApplyReportLayoutTo(MasterReport);

            CustomReportDesignForm frm = new CustomReportDesignForm(this);
            frm.OpenReport(MasterReport);
            frm.WindowState = FormWindowState.Maximized;
            frm.Text = string.Format("Report Designer - {0}", SelectedCustomizedReport.Description);
            frm.ShowDialog();
            frm.Dispose();
        }

        public void RemoveClicked()
        {
            _model.DeleteCustomizedReport(SelectedCustomizedReport);
            SynchronizeCustomizedReports();
        }

        /// <summary>
        /// An empty or missing layout, as for the default entry, leaves the report's own design as
        /// it is.
        /// </summary>
        public void ApplyReportLayoutTo(XtraReport report)
        {
            string reportData = _model.SelectReportData(SelectedCustomizedReport);
            if (!string.IsNullOrEmpty(reportData))
            {
                MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(reportData));
                ms.Seek(0, SeekOrigin.Begin);
                report.LoadLayout(ms);
                ms.Dispose();
            }
        }

        /// <summary>
        /// Static form for callers that know only a stored row ID and have no view model.
        /// </summary>
        public static void ApplyReportLayoutTo(XtraReport report, int reportID)
        {
            string reportData = CustomizedReportModel.SelectReportData(reportID);
            if (!string.IsNullOrEmpty(reportData))
            {
                MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(reportData));
                ms.Seek(0, SeekOrigin.Begin);
                report.LoadLayout(ms);
                ms.Dispose();
            }
        }

        /// <summary>
        /// Subreports are matched by full type name, so only those whose source is the same report
        /// class get the new instance.
        /// </summary>
        private static void ApplyReportSource(XtraReport report, XtraReport newReport)
        {
            string newReportName = newReport.GetType().FullName;

            var sub = report.AllControls<XRSubreport>();
            foreach (var subreport in sub)
                if (subreport.ReportSource != null && subreport.ReportSource.GetType().FullName == newReportName)
                    subreport.ReportSource = newReport;
        }
    }
}
