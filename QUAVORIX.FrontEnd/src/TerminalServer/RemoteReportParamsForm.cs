/*
 * Asks for a report date range on a full-screen terminal form and writes the choice back into the
 * caller's ReportInputParameters. ProcessParameters is the entry point: it fills the prompt and
 * both pickers from the parameters, shows the form modally, and copies the dates back only when
 * the dialog ends with OK. The OK button will not accept a start date later than the end date and
 * shows an error box instead. An accepted range therefore never has its start after its end.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.Debug;

namespace QUAVORIX.FrontEnd.TerminalServer
{
  class RemoteReportParamsForm : RemoteForm
  {
    private readonly RemoteLabel lblPrompt;
    private readonly RemoteDateTimePicker dateFrom;
    private readonly RemoteDateTimePicker dateTo;

    public RemoteReportParamsForm()
      : base()
    {
      // Scale factor against a 320-high layout, used for the picker button height. For example, a
      // Height of 480 gives a ratio of 1.5, and ButtonsHeight becomes Convert.ToInt32(20 * 1.5) =
      // 30.
      float ratio = (float)TerminalManager.Height / 320;
      Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
      this.BackColor = Color.LightYellow;
      this.Name = "ReportParamForm";

      lblPrompt = new RemoteLabel();
      lblPrompt.Font = new Font("Tahoma", 12f * FontFactor, FontStyle.Bold);
      lblPrompt.Format.Alignment = StringAlignment.Center;
      lblPrompt.Format.LineAlignment = StringAlignment.Center;
      lblPrompt.Bounds = ScaledRectangle(5, 5, 232, 45);
      lblPrompt.ForeColor = Color.Black;
      lblPrompt.BorderStyle = BorderStyles.BorderThin;
      AddControl(lblPrompt);

      RemoteLabel l;
      l = new RemoteLabel();
      l.Font = new Font("Tahoma", 12f * FontFactor, FontStyle.Bold);
      l.Bounds = ScaledRectangle(5, 60, 232, 20);
      l.Text = "Date from";
      AddControl(l);

      this.dateFrom = new RemoteDateTimePicker();
      this.dateFrom.LabelFont = new Font("Tahoma", 15f * FontFactor, FontStyle.Bold);
      this.dateFrom.Bounds = this.ScaledRectangle(5, 80, 230, 70);
      this.dateFrom.LabelBackColor = Color.White;
      this.dateFrom.ButtonBackColor = Color.LightGray;
      this.dateFrom.ButtonsHeight = Convert.ToInt32(20f * ratio);

      this.AddControl(dateFrom);

      RemoteLabel lblDateTo;
      lblDateTo = new RemoteLabel();
      // Reuses the Date from caption font instead of creating a second one, so both captions look
      // the same.
      lblDateTo.Font = l.Font;
      lblDateTo.Bounds = ScaledRectangle(5, 160, 232, 20);
      lblDateTo.Text = "Date to";
      AddControl(lblDateTo);

      this.dateTo = new RemoteDateTimePicker();
      this.dateTo.LabelFont = new Font("Tahoma", 15f * FontFactor, FontStyle.Bold);
      this.dateTo.Bounds = this.ScaledRectangle(5, 180, 230, 70);
      this.dateTo.LabelBackColor = Color.White;
      this.dateTo.ButtonBackColor = Color.LightGray;
      // Copies the already scaled height so both pickers have matching buttons without recomputing
      // the ratio.
      this.dateTo.ButtonsHeight = this.dateFrom.ButtonsHeight;
      this.AddControl(dateTo);

      RemoteButton btnCancel = new RemoteButton();
      btnCancel.BackColor = Color.Red;
      btnCancel.Font = new Font("Tahoma", 12 * FontFactor, FontStyle.Bold);
      btnCancel.Bounds = ScaledRectangle(10, 270, 90, 40);
      btnCancel.Text = "Cancel";
      btnCancel.Click += new EventHandler(btnCancel_Click);
      AddControl(btnCancel);

      RemoteButton btnOk = new RemoteButton();
      btnOk.BackColor = Color.Lime;
      btnOk.Font = new Font("Tahoma", 12 * FontFactor, FontStyle.Bold);
      btnOk.Bounds = ScaledRectangle(140, 270, 90, 40);
      btnOk.Text = "OK";
      btnOk.Click += new EventHandler(btnOk_Click);
      AddControl(btnOk);
    }

    /// <summary>
    /// p.StartDates must hold at least one element, because the first one seeds the start picker.
    /// When UseBookkeepingDate is true, the time part of both pickers is hidden. The method returns
    /// true and updates p.StartDate and p.EndDate only when the dialog ends with OK. Otherwise it
    /// returns false and assigns nothing to p.
    /// </summary>
    public bool ProcessParameters(ReportInputParameters p)
    {
      this.lblPrompt.Text = p.Message;
      this.dateFrom.Value = p.StartDates[0];
      this.dateTo.Value = p.EndDate;
      this.dateFrom.ShowTime = !p.UseBookkeepingDate;
      this.dateTo.ShowTime = !p.UseBookkeepingDate;
      Trace.Trc("Report params:" + p.Message);
      if (ShowDialog() == DialogResult.OK)
      {
        p.StartDate = this.dateFrom.Value;
        p.EndDate = this.dateTo.Value;
        return true;
      }
      return false;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      // Equal dates pass, and only a start strictly after the end is rejected. DialogResult is not
      // set in that case, so the form stays open for the user to adjust the pickers.
      if (this.dateFrom.Value > this.dateTo.Value)
      {
        using (RemoteMessageBoxForm frm = new RemoteMessageBoxForm())
        {
          MessageBoxParameters p = new MessageBoxParameters(Translation.Trl.T("End date cannot be higher than starting date."), MessageBoxParameters.Icons.Error);
          frm.SetupForm(p);
          frm.ShowDialog();
        }
        return;
      }
      DialogResult = DialogResult.OK;
    }
  }
}
