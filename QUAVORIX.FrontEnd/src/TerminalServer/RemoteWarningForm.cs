using System;
using QUAVORIX.FrontEnd.Terminal;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.TerminalServer
{
	class RemoteWarningForm : RemoteForm, IObjectResult
	{
		private readonly RemoteLabel lblMessage;

		// Tricky part when populating list of objects used to close the warning form
		// InformationPanel needs to be informed prior to emptying the info panel
		// (in case InforTextType.Modal is set to TillInfoText.Warning)
		// InfoTextType.Modal is a vararg set to contain a bunch of object types.
		InfoTypesHandler closeEventObjectTypes;
		object objectResult;

		public RemoteWarningForm()
		{
			this.Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
			this.ForeColor = Color.Blue;

			BorderStyle = BorderStyles.Border3D;

			this.Name = "WarningForm";
			this.lblMessage = new RemoteLabel();
			lblMessage.BackColor = Color.Transparent;
			lblMessage.Font = new Font("Tahoma", 11 * FontFactor, FontStyle.Bold);
			lblMessage.Bounds = this.Bounds;
			lblMessage.Format.Alignment = StringAlignment.Center;
			this.AddControl(lblMessage);
		}
		public void SetupForm(WarningFormParameters p)
		{
			lblMessage.Text = p.Message;
			closeEventObjectTypes = p.CloseEventObjectTypes;
			
			// dynamic form sizing
			var g = G;
			lblMessage.Width = TerminalManager.Width;

			// Measured on one line first; only when wider than the label minus a 30 pixel margin
			// is it measured again wrapped to that width.
			var size = (SizeF)g.MeasureString(p.Message, lblMessage.Font).ToSize();
			if (size.Width > lblMessage.Width - 30)
				size = g.MeasureString(p.Message, lblMessage.Font, lblMessage.Width - 30);
			int h = Convert.ToInt32(size.Height);
			int w = Convert.ToInt32(size.Width + 30);
			Height = h + 30;
			// Kept 4 pixels narrower than the terminal, then centred; e.g. a message 300 wide on
			// an 800 wide terminal gives width 330 and left 235.
			Width = Math.Min(w, TerminalManager.Width - 4);
			Top = (TerminalManager.Height - Height)/2;
			Left = (TerminalManager.Width - Width)/2;

			// BackColor
			switch (p.BackColor)
			{
				case WarningFormParameters.Color.Default:
					this.BackColor = SystemColors.Window;
					break;
				case WarningFormParameters.Color.Attention:
					this.BackColor = Color.Red;
					break;
			}

			// adjust message label
			lblMessage.Top = 15;
			lblMessage.Height = this.Height - 3 - 15;
			lblMessage.Left = 3;
			lblMessage.Width = this.Width - 6;
			lblMessage.BackColor = this.BackColor;
		}

		public string CurrentMessage
		{
			get { return lblMessage.Text; }
		}

		public bool AcceptObject(object o)
		{
			return closeEventObjectTypes.HandlesObject(o);
		}


		public object ObjectResult
		{
			get { return this.objectResult; }
			// Setting a result also closes a modal showing with OK.
			set { this.objectResult = value; DialogResult = DialogResult.OK; }
		}
	}
}
