/*
 * Handles the designer's SaveFileAs command by gathering the report and design panel from each
 * open tabbed document that hosts a design panel form. It saves all gathered reports through the
 * form's view model in one call, marks the panels saved, and retitles the window with the selected
 * report's description. A wait cursor is shown meanwhile and the finally block restores the
 * default cursor even if the save throws.
 */
using DevExpress.XtraReports.UserDesigner;
using System.Collections.Generic;

namespace QUAVORIX.Admin.Components.CustomizedReports.Views.Handlers
{
    public class SaveAsCommandHandler : ICommandHandler
    {
        CustomReportDesignForm _form;
        public SaveAsCommandHandler(CustomReportDesignForm form)
        {
            _form = form;
        }
        public bool CanHandleCommand(ReportCommand command, ref bool useNextHandler)
        {
            // Same chain rule as the open handler: only SaveFileAs is claimed.
            useNextHandler = command != ReportCommand.SaveFileAs;
            return !useNextHandler;
        }

        public void HandleCommand(ReportCommand command, object[] args)
        {
            try
            {
                _form.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                List<DevExpress.XtraReports.UI.XtraReport> reports = new List<DevExpress.XtraReports.UI.XtraReport>();
                List<XRDesignPanel> panels = new List<XRDesignPanel>();
                foreach (DevExpress.XtraBars.Docking2010.Views.BaseDocument doc in _form.DesignMdiController.XtraTabbedMdiManager.View.Documents)
                {
                    // Documents hosting any other form are skipped, so the reports and panels
                    // lists stay index-aligned.
                    if (doc.Form is DevExpress.XtraReports.UserDesigner.Native.XRDesignPanelForm)
                    {
                        // Each panel is marked saved once the save succeeds, so the designer does
                        // not flag it as having unsaved changes.
                        reports.Add((doc.Form as DevExpress.XtraReports.UserDesigner.Native.XRDesignPanelForm).DesignPanel.Report);
                        panels.Add((doc.Form as DevExpress.XtraReports.UserDesigner.Native.XRDesignPanelForm).DesignPanel);
                    }
                }
                _form.ViewModel.Save(reports, true);
                foreach (XRDesignPanel panel in panels)
                    panel.ReportState = DevExpress.XtraReports.UserDesigner.ReportState.Saved;
                // The description is read after Save returns, so the title shows whatever report
                // is selected then.
                _form.Text = string.Format(
                    "Report Designer - {0}",
                    _form.ViewModel.SelectedCustomizedReport.Description);
            }
            finally
            {
                _form.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
