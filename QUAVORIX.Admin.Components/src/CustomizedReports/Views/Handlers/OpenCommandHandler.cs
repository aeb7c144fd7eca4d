/*
 * Intercepts the report designer's OpenFile command and has the owning form open its view model's
 * master report.
 */
using DevExpress.XtraReports.UserDesigner;

namespace QUAVORIX.Admin.Components.CustomizedReports.Views.Handlers
{
    public class OpenCommandHandler : ICommandHandler
    {
        CustomReportDesignForm _form;
        public OpenCommandHandler(CustomReportDesignForm form)
        {
            _form = form;
        }
        public bool CanHandleCommand(ReportCommand command, ref bool useNextHandler)
        {
            // For any other command useNextHandler becomes true, so this handler claims only
            // OpenFile and passes everything else along the chain.
            useNextHandler = command != ReportCommand.OpenFile;
            return !useNextHandler;
        }

        public void HandleCommand(ReportCommand command, object[] args)
        {
            _form.OpenReport(_form.ViewModel.MasterReport);
        }
    }
}
