using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.TerminalServer
{
  /// <summary>
  /// The pause screen on the handheld: it ends with the card, waiter key, barcode or operator
  /// that arrives through ObjectResult, or with null when Resume is tapped.
  /// </summary>
  class RemotePauseForm : RemoteForm, IObjectResult
  {
    private object objectResult;

    public RemotePauseForm(string currentOperatorCode, string currentOperatorDescription)
    {
      Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
      BackColor = Color.DarkBlue;
      Name = "PauseForm";

      RemoteLabel lbl = new RemoteLabel();
      lbl.Font = new Font("Tahoma", 14f * FontFactor, FontStyle.Bold);
      lbl.ForeColor = Color.White;
      lbl.Format.Alignment = StringAlignment.Center;
      lbl.Format.LineAlignment = StringAlignment.Center;
      lbl.Bounds = ScaledRectangle(5, 20, 230, 150);
      lbl.Text = Trl.T("Till paused\nOperator {0} - {1}", currentOperatorCode, currentOperatorDescription);
      AddControl(lbl);

      RemoteButton btnResume = new RemoteButton();
      btnResume.BackColor = Color.White;
      btnResume.Font = new Font("Tahoma", 14 * FontFactor, FontStyle.Bold);
      btnResume.Bounds = ScaledRectangle(40, 220, 160, 60);
      btnResume.Text = Trl.T("Resume");
      btnResume.Click += (s, e) => { objectResult = null; DialogResult = DialogResult.OK; };
      AddControl(btnResume);
    }

    public static object ShowPause(string currentOperatorCode, string currentOperatorDescription)
    {
      using (RemotePauseForm f = new RemotePauseForm(currentOperatorCode, currentOperatorDescription))
      {
        f.ShowDialog();
        return f.objectResult;
      }
    }

    public bool AcceptObject(object o)
    {
      return o is CardInfo || o is WaiterKeyInfo || o is BarcodeInfo || o is DbOperator;
    }

    public object ObjectResult
    {
      get { return objectResult; }
      set { objectResult = value; DialogResult = DialogResult.OK; }
    }
  }
}
