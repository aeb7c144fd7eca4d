/*
 * Report designer window bound to a CustomizedReportViewModel, which it exposes to the command
 * handlers it registers for save, save as and open. The constructor sets ViewModel before
 * registering those handlers and passes itself to each of them. Both new-report commands are
 * hidden, so the designer offers no way to start a different report in place of the one passed to
 * OpenReport.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components.CustomizedReports.ViewModels;
using QUAVORIX.Admin.Components.CustomizedReports.Views.Handlers;

namespace QUAVORIX.Admin.Components.CustomizedReports.Views
{
    public class CustomReportDesignForm : XRDesignForm
    {
        private System.ComponentModel.IContainer components;
        public CustomizedReportViewModel ViewModel { get; private set; }

        public CustomReportDesignForm(CustomizedReportViewModel viewModel)
        {
            ViewModel = viewModel;
            InitializeComponent();
            DesignMdiController.AddCommandHandler(new SaveCommandHandler(this));
            DesignMdiController.AddCommandHandler(new SaveAsCommandHandler(this));
            DesignMdiController.AddCommandHandler(new OpenCommandHandler(this));
            DesignMdiController.SetCommandVisibility(ReportCommand.NewReport, CommandVisibility.None);
            DesignMdiController.SetCommandVisibility(ReportCommand.NewReportWizard, CommandVisibility.None);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Name = "CustomReportDesignForm";
            Text = "CustomReportDesignForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
