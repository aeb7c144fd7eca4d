/*
 * Intercepts the report designer's save commands and saves every report open in the designer's
 * tabbed documents in one call. HandleCommand gathers each tab's report and design panel, hands
 * the reports to the view model, then marks the panels saved and retitles the form. The wait
 * cursor is reset in a finally block even if saving throws.
 */
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.UserDesigner.Native;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components.CustomizedReports.Views.Handlers
{
    public class SaveCommandHandler : ICommandHandler
    {
        private CustomReportDesignForm _form;
        public SaveCommandHandler(CustomReportDesignForm form)
        {
            _form = form;
        }
        public bool CanHandleCommand(ReportCommand command, ref bool useNextHandler)
        {
            // Any command other than SaveFile or SaveAll sets useNextHandler to true and passes on
            // to later handlers.
            useNextHandler = !(command == ReportCommand.SaveFile || command == ReportCommand.SaveAll);
            return !useNextHandler;
        }

        public void HandleCommand(ReportCommand command, object[] args)
        {
            try
            {
                this._form.Cursor = Cursors.WaitCursor;

                List<XtraReport> allreports = new List<XtraReport>();
                List<XRDesignPanel> panels = new List<XRDesignPanel>();
                foreach ( BaseDocument doc in _form.DesignMdiController.XtraTabbedMdiManager.View.Documents)
                {
                    // Tabs hosting any other form are skipped.
                    if (doc.Form is XRDesignPanelForm designPanel)
                    {
                        allreports.Add(designPanel.DesignPanel.Report);
                        panels.Add(designPanel.DesignPanel);
                    }
                }

                // The command is not checked here, so SaveFile also saves every open report, not
                // only the active one.
                _form.ViewModel.Save(allreports, false);
                // Panels are marked Saved only after Save returns; if it throws, their state is
                // left unchanged.
                foreach (XRDesignPanel panel in panels)
                    panel.ReportState = ReportState.Saved;
                this._form.Text = string.Format("Report Designer - {0}",this._form.ViewModel.SelectedCustomizedReport.Description);
            }
            finally
            {
                this._form.Cursor = Cursors.Default;
            }
        }
    }
}
