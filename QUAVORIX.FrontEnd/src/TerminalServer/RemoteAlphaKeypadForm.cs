/*
 * A full-screen remote dialog that collects one line of text through an on-screen keyboard wired
 * to a text edit, below a bordered prompt label. SetupForm loads the prompt, default text,
 * masking, maximum length and the accepted close-object types before each use. The OK and Cancel
 * buttons and the keyboard's Enter and Esc keys all end the dialog by setting DialogResult, after
 * which StringResult returns the edit's text. Assigning ObjectResult instead stores an object and
 * closes with OK; AcceptObject tests an object against the types given in SetupForm.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QUAVORIX.Debug;
using QUAVORIX.Core.DataClasses;
using static QUAVORIX.Core.DataClasses.DbSystemParameters;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;

namespace QUAVORIX.FrontEnd.TerminalServer
{
	internal class RemoteAlphaKeypadForm : RemoteForm, IObjectResult, IAlphaKeypadForm
	{
		#region Fields
		/// <summary>
		/// Assigned only in SetupForm, so AcceptObject depends on SetupForm having run first.
		/// </summary>
		private InfoTypesHandler closeEventObjectTypes;

		readonly RemoteLabel lblPrompt;
		readonly RemoteTextEdit edString;
		readonly RemoteKeyboard keyboard;
		#endregion

		public RemoteAlphaKeypadForm(CountryCodes countryCode)
		{
			Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
			BackColor = Color.LightYellow;
			Name = "AlphaKeypadForm";

			lblPrompt = new RemoteLabel();
			lblPrompt.Font = new Font("Tahoma", 12.0f * FontFactor, FontStyle.Bold);
			lblPrompt.Format.Alignment = StringAlignment.Center;
			lblPrompt.Format.LineAlignment = StringAlignment.Center;
			lblPrompt.Bounds = ScaledRectangle(5, 15, 232, 44);
			lblPrompt.ForeColor = Color.Black;
			lblPrompt.BorderStyle = BorderStyles.BorderThin;
			AddControl(lblPrompt);

			edString = new RemoteTextEdit();
			edString.Font = new Font("Tahoma", 12.0f * FontFactor);
			edString.Bounds = ScaledRectangle(5, 68, 232, 29);
			edString.BorderStyle = BorderStyles.Border3D;
			AddControl(edString);

			RemoteButton btnOK = new RemoteButton();
			btnOK.BackColor = Color.Lime;
			btnOK.Font = new Font("Tahoma", 12.0f * FontFactor, FontStyle.Bold);
			btnOK.Bounds = ScaledRectangle(140, 111, 90, 40);
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOk_Click);
			AddControl(btnOK);

			RemoteButton btnCancel = new RemoteButton();
			btnCancel.BackColor = Color.Red;
			btnCancel.Font = new Font("Tahoma", 12.0f * FontFactor, FontStyle.Bold);
			btnCancel.Bounds = ScaledRectangle(10, 111, 90, 40);
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			AddControl(btnCancel);

			keyboard = new RemoteKeyboard();
			keyboard.FuncKeyColor = Color.LightGray;
			keyboard.KeyColor = Color.White;
			keyboard.Font = new Font("Tahoma", 12.0f * FontFactor, FontStyle.Bold);
			// Enter and Esc reuse the button handlers, so keyboard and buttons close the dialog
			// identically.
			keyboard.EnterPressed += new EventHandler(btnOk_Click);
			keyboard.EscPressed += new EventHandler(btnCancel_Click);
			// Binding the keyboard to edString routes key presses into the text that StringResult
			// later returns.
			keyboard.TextBox = edString;
			keyboard.Bounds = ScaledRectangle(0, 170, 240, 150);
			AddControl(keyboard);

			keyboard.SetCountry(countryCode);
		}

		public void SetupForm(KeypadParameters p)
		{
			// Writing '\0' explicitly turns masking off, so a form reused after a password prompt
			// shows plain text again.
			if (p.IsPassword)
				edString.PasswordChar = '*';
			else
				edString.PasswordChar = '\0';
			// A null default becomes an empty string, which also clears text left from a previous
			// use.
			if (p.DefaultValue != null)
				edString.Text = p.DefaultValue;
			else
				edString.Text = "";

			lblPrompt.Text = p.Message;
			edString.MaxLength = p.MaxLength;
			closeEventObjectTypes = p.CloseEventObjectTypes;
			Trace.Trc("Alpha keypad:" + p.Message);
		}

		public string StringResult
		{
			get
			{
				return edString.Text;
			}
		}


		object objectResult;
		public object ObjectResult
		{
			get
			{
				return objectResult;
			}
			set
			{
				objectResult = value;
				// Storing the object also closes the dialog with OK, while StringResult still
				// returns whatever text was typed.
				DialogResult = DialogResult.OK;
			}
		}
		public bool AcceptObject(object o)
		{
			return closeEventObjectTypes.HandlesObject(o);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Trace.Trc("Alpha keypad: Exit with Esc");
			DialogResult = DialogResult.Cancel;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// When a password character is set the trace shows "***" instead of the typed value.
			Trace.Trc("Alpha keypad: Exit with Enter, value='{0}'", edString.PasswordChar != '\0' ? "***" : edString.Text);
			DialogResult = DialogResult.OK;
		}

		public void ManageKeyboardKey(KeyData key)
		{
			keyboard.ManageKeyboardKey(key);
		}

		#region IAlphaKeypadForm
		/// <summary>
		/// parentForm is not used; the base dialog is shown without an owner.
		/// </summary>
		public DialogResult ShowDialog(Form parentForm = null)
		{
			return base.ShowDialog();
		}
		#endregion
	}
}
