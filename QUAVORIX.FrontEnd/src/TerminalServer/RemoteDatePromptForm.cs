using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.TerminalServer
{
  /// <summary>
  /// Full-screen prompt of one date on the handheld; OK writes it into the parameters.
  /// </summary>
  class RemoteDatePromptForm : RemoteForm
  {
    private readonly RemoteLabel lblTitle;
    private readonly RemoteDateTimePicker datePicker;

    public RemoteDatePromptForm()
    {
      float ratio = (float)TerminalManager.Height / 320;
      Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
      BackColor = Color.LightYellow;
      Name = "DatePromptForm";

      lblTitle = new RemoteLabel();
      lblTitle.Font = new Font("Tahoma", 12f * FontFactor, FontStyle.Bold);
      lblTitle.Format.Alignment = StringAlignment.Center;
      lblTitle.Format.LineAlignment = StringAlignment.Center;
      lblTitle.Bounds = ScaledRectangle(5, 5, 232, 45);
      lblTitle.ForeColor = Color.Black;
      AddControl(lblTitle);

      datePicker = new RemoteDateTimePicker();
      datePicker.LabelFont = new Font("Tahoma", 15f * FontFactor, FontStyle.Bold);
      datePicker.Bounds = ScaledRectangle(5, 80, 230, 70);
      datePicker.LabelBackColor = Color.White;
      datePicker.ButtonBackColor = Color.LightGray;
      datePicker.ButtonsHeight = Convert.ToInt32(20f * ratio);
      AddControl(datePicker);

      RemoteButton btnCancel = new RemoteButton();
      btnCancel.BackColor = Color.Red;
      btnCancel.Font = new Font("Tahoma", 12 * FontFactor, FontStyle.Bold);
      btnCancel.Bounds = ScaledRectangle(10, 270, 90, 40);
      btnCancel.Text = "Cancel";
      btnCancel.Click += (s, e) => DialogResult = DialogResult.Cancel;
      AddControl(btnCancel);

      RemoteButton btnOk = new RemoteButton();
      btnOk.BackColor = Color.Lime;
      btnOk.Font = new Font("Tahoma", 12 * FontFactor, FontStyle.Bold);
      btnOk.Bounds = ScaledRectangle(140, 270, 90, 40);
      btnOk.Text = "OK";
      btnOk.Click += (s, e) => DialogResult = DialogResult.OK;
      AddControl(btnOk);
    }

    public bool RequestDate(PromptDateParameters p)
    {
      lblTitle.Text = p.Title;
      datePicker.ShowTime = p.AskTime;
      datePicker.Value = p.DateValue;
      if (ShowDialog() != DialogResult.OK)
        return false;
      p.DateValue = p.AskTime ? datePicker.Value : datePicker.Value.Date;
      return true;
    }
  }
}
