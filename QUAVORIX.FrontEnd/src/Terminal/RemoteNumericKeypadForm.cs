/*
 * Shows a full-screen numeric keypad on a remote terminal and collects either plain digit text or
 * a decimal amount. The constructor lays out a prompt, an edit box, four preset amount buttons and
 * a digit block. SetupForm must then be called to fix the mode, decimals, default value, length
 * limit and close-event types before the form is used. On-screen buttons and ManageKeyboardKey
 * feed the same click handlers, which edit edNumber.Text in place. Enter, Cancel, the optional
 * closing 00 key and the ObjectResult setter end the dialog by setting DialogResult, and
 * StringResult reads the final text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using XButton = System.Windows.Controls.Button;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.Terminal
{
	/// <summary>
	/// Besides the keypad, another part of the program can close the form by handing an object to
	/// ObjectResult, and AcceptObject says which objects qualify.
	/// </summary>
	class RemoteNumericKeypadForm : RemoteForm, IObjectResult
	{
		/// <summary>
		/// amountInput selects amount mode, in which the text holds a decimal formatted with
		/// cultureInfo. negativeValue is taken from a leading minus on the default value and makes
		/// every entered value negative.
		/// </summary>
		private Boolean amountInput = false, negativeValue = false;
		/// <summary>
		/// Types of object that may close the form; it stays null until SetupForm runs.
		/// </summary>
		private InfoTypesHandler closeEventObjectTypes;
		/// <summary>
		/// Ten to the power of the configured decimal count, e.g. 100 for two decimals; a typed
		/// digit is divided by it so it lands in the last decimal place.
		/// </summary>
		private decimal amountDivisor;
		/// <summary>
		/// Copy of the local format with its decimal digits set to the configured count, used to
		/// parse and format the edit text.
		/// </summary>
		private System.Globalization.CultureInfo cultureInfo;

		private readonly RemoteLabel lblPrompt = new RemoteLabel();
		private readonly RemoteTextEdit edNumber = new RemoteTextEdit();

		private readonly RemotePanel pnlAmounts = new RemotePanel();
		/// <summary>
		/// btnAmount1 sits at the bottom of the panel and btnAmount4 at the top, so Amounts[0] is
		/// shown lowest.
		/// </summary>
		private readonly RemoteButton btnAmount1 = new RemoteButton(),
			btnAmount2 = new RemoteButton(),
			btnAmount3 = new RemoteButton(),
			btnAmount4 = new RemoteButton();

		private readonly RemoteButton btn00;
		/// <summary>
		/// Set by SetupForm; when true, the 00 key returns its own text and closes the form at
		/// once.
		/// </summary>
		private Boolean doubleZeroKeyAutomaticClose = false;

		private readonly RemotePanel pnlKeys = new RemotePanel();

		/// <summary>
		/// Positions are given in base units to ScaledRectangle. All digit keys, including 00,
		/// share btnNumber_Click and pass their label text as the digits to add.
		/// </summary>
		public RemoteNumericKeypadForm()
		{
			base.Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
			this.BackColor = Color.LightYellow;
			this.Name = "NumericKeypadForm";

			// Label prompt
			this.lblPrompt.Font = new Font("Tahoma", 12 * this.FontFactor, System.Drawing.FontStyle.Bold);
			this.lblPrompt.Format.Alignment = StringAlignment.Center;
			this.lblPrompt.Format.LineAlignment = StringAlignment.Center;
			this.lblPrompt.Bounds = base.ScaledRectangle(5, 15, 232, 44);
			this.lblPrompt.BackColor = this.BackColor;
			this.lblPrompt.ForeColor = Color.Black;
			this.lblPrompt.BorderStyle = BorderStyles.BorderThick;
			this.AddControl(lblPrompt);

			// NumberEdit
			this.edNumber.Font = new Font("Tahoma", 14 * this.FontFactor);
			this.edNumber.Bounds = base.ScaledRectangle(5, 68, 232, 29);
			// Starting limit, replaced by KeypadParameters.MaxLength in SetupForm.
			this.edNumber.MaxLength = 8;
			this.edNumber.BorderStyle = BorderStyles.BorderThin;
			this.AddControl(edNumber);

			// Amount panel -----------------------------
			this.pnlAmounts.Bounds = base.ScaledRectangle(5, 109, 50, 186);
			this.pnlAmounts.Name = "pnlAmounts";
			this.AddControl(pnlAmounts);

			this.btnAmount1.BackColor = Color.Yellow;
			this.btnAmount1.Font = new Font("Tahoma", 22 * this.FontFactor);
			this.btnAmount1.ForeColor = Color.Black;
			this.btnAmount1.Bounds = base.ScaledRectangle(0, 141, 50, 45);
			this.btnAmount1.Click += new EventHandler(btnAmount_Click);
			this.pnlAmounts.AddControl(btnAmount1);

			this.btnAmount2.BackColor = Color.Red;
			this.btnAmount2.Font = new Font("Tahoma", 22 * this.FontFactor);
			this.btnAmount2.ForeColor = Color.White;
			this.btnAmount2.Bounds = base.ScaledRectangle(0, 94, 50, 45);
			this.btnAmount2.Click += new EventHandler(btnAmount_Click);
			this.pnlAmounts.AddControl(btnAmount2);

			this.btnAmount3.BackColor = Color.FromArgb(0, 192, 0);
			this.btnAmount3.Font = new Font("Tahoma", 22 * this.FontFactor);
			this.btnAmount3.ForeColor = Color.White;
			this.btnAmount3.Bounds = base.ScaledRectangle(0, 47, 50, 45);
			this.btnAmount3.Click += new EventHandler(btnAmount_Click);
			this.pnlAmounts.AddControl(btnAmount3);

			this.btnAmount4.BackColor = Color.Blue;
			this.btnAmount4.Font = new Font("Tahoma", 22 * this.FontFactor);
			this.btnAmount4.ForeColor = Color.White;
			this.btnAmount4.Bounds = base.ScaledRectangle(0, 0, 50, 45);
			this.btnAmount4.Click += new EventHandler(btnAmount_Click);
			this.pnlAmounts.AddControl(btnAmount4);

			// Key panel ----------------------------
			this.pnlKeys.Bounds = base.ScaledRectangle(60, 109, 177, 186);
			this.pnlKeys.Name = "pnlKeys";
			this.AddControl(pnlKeys);

			// Keys that need no later access are locals; btn00 alone is kept in a field because
			// SetupForm relabels and recolours it.
			RemoteButton btnCancel = new RemoteButton(), btnBackspace = new RemoteButton(), btnEnter = new RemoteButton();
			RemoteButton btn0 = new RemoteButton(), btn1 = new RemoteButton(), btn2 = new RemoteButton(), btn3 = new RemoteButton();
			RemoteButton btn4 = new RemoteButton(), btn5 = new RemoteButton(), btn6 = new RemoteButton();
			RemoteButton btn7 = new RemoteButton(), btn8 = new RemoteButton(), btn9 = new RemoteButton();

			btnCancel.BackColor = Color.Red;
			btnCancel.Font = new Font("Tahoma", 20 * this.FontFactor, System.Drawing.FontStyle.Bold);
			btnCancel.ForeColor = Color.White;
			btnCancel.Bounds = base.ScaledRectangle(127, 0, 50, 45);
			btnCancel.Text = "C";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			this.pnlKeys.AddControl(btnCancel);

			btnBackspace.BackColor = Color.Yellow;
			btnBackspace.Font = new Font("Wingdings", 22 * this.FontFactor, System.Drawing.FontStyle.Bold);
			btnBackspace.Bounds = base.ScaledRectangle(127, 47, 50, 45);
			btnBackspace.Text = "ß";
			btnBackspace.Click += new EventHandler(btnBackspace_Click);
			this.pnlKeys.AddControl(btnBackspace);

			btnEnter.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
			btnEnter.Font = new Font("Tahoma", 11 * this.FontFactor, System.Drawing.FontStyle.Bold);
			btnEnter.ForeColor = Color.White;
			// Enter is twice as tall as the other keys and spans the two lower rows beside the
			// digits.
			btnEnter.Bounds = base.ScaledRectangle(127, 94, 50, 92);
			btnEnter.Text = "Enter";
			btnEnter.Click += new System.EventHandler(btnEnter_Click);
			this.pnlKeys.AddControl(btnEnter);

			btn0.BackColor = Color.WhiteSmoke;
			btn0.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn0.ForeColor = Color.Black;
			btn0.Bounds = base.ScaledRectangle(0, 141, 82, 45);
			btn0.Text = "0";
			btn0.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn0);

			this.btn00 = new RemoteButton();
			this.btn00.BackColor = Color.WhiteSmoke;
			this.btn00.Font = new Font("Tahoma", 22 * this.FontFactor);
			this.btn00.ForeColor = Color.Black;
			this.btn00.Bounds = base.ScaledRectangle(84, 141, 40, 45);
			this.btn00.Text = "00";
			this.btn00.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(this.btn00);

			btn1.BackColor = Color.WhiteSmoke;
			btn1.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn1.ForeColor = Color.Black;
			btn1.Bounds = base.ScaledRectangle(0, 94, 40, 45);
			btn1.Text = "1";
			btn1.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn1);

			btn2.BackColor = Color.WhiteSmoke;
			btn2.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn2.ForeColor = Color.Black;
			btn2.Bounds = base.ScaledRectangle(42, 94, 40, 45);
			btn2.Text = "2";
			btn2.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn2);

			btn3.BackColor = Color.WhiteSmoke;
			btn3.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn3.ForeColor = Color.Black;
			btn3.Bounds = base.ScaledRectangle(84, 94, 40, 45);
			btn3.Text = "3";
			btn3.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn3);

			btn4.BackColor = Color.WhiteSmoke;
			btn4.Font = new Font("Tahoma", 24 * this.FontFactor);
			btn4.ForeColor = Color.Black;
			btn4.Bounds = base.ScaledRectangle(0, 47, 40, 45);
			btn4.Text = "4";
			btn4.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn4);

			btn5.BackColor = Color.WhiteSmoke;
			btn5.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn5.ForeColor = Color.Black;
			btn5.Bounds = base.ScaledRectangle(42, 47, 40, 45);
			btn5.Text = "5";
			btn5.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn5);

			btn6.BackColor = Color.WhiteSmoke;
			btn6.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn6.ForeColor = Color.Black;
			btn6.Bounds = base.ScaledRectangle(84, 47, 40, 45);
			btn6.Text = "6";
			btn6.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn6);

			btn7.BackColor = Color.WhiteSmoke;
			btn7.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn7.ForeColor = Color.Black;
			btn7.Bounds = base.ScaledRectangle(0, 0, 40, 45);
			btn7.Text = "7";
			btn7.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn7);

			btn8.BackColor = Color.WhiteSmoke;
			btn8.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn8.ForeColor = Color.Black;
			btn8.Bounds = base.ScaledRectangle(42, 0, 40, 45);
			btn8.Text = "8";
			btn8.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn8);

			btn9.BackColor = Color.WhiteSmoke;
			btn9.Font = new Font("Tahoma", 22 * this.FontFactor);
			btn9.ForeColor = Color.Black;
			btn9.Bounds = base.ScaledRectangle(84, 0, 40, 45);
			btn9.Text = "9";
			btn9.Click += new EventHandler(btnNumber_Click);
			this.pnlKeys.AddControl(btn9);
		}

		/// <summary>
		/// Configures the input form controls based on the parameters passed
		/// </summary>
		/// <param name="p"></param>
		public void SetupForm(KeypadParameters p)
		{
			// Password mode masks the digits with '*'; '\0' turns masking off again.
			if (p.IsPassword)
			{
				this.edNumber.PasswordChar = '*';
			}
			else
			{
				this.edNumber.PasswordChar = '\0';
			}
			this.amountInput = p.ShowAmounts;
			// Cloned so that changing the decimal digits below leaves the shared Trl.LocalFormat
			// untouched.
			this.cultureInfo = (System.Globalization.CultureInfo)Trl.LocalFormat.Clone();
			this.cultureInfo.NumberFormat.CurrencyDecimalDigits = p.Decimals;
			this.cultureInfo.NumberFormat.NumberDecimalDigits = p.Decimals;

			// Decimals 2 gives 100 and Decimals 0 gives 1, in which case typed digits build whole
			// numbers.
			this.amountDivisor = (decimal)Math.Pow(10, p.Decimals);

			if (this.amountInput)
			{
				this.pnlAmounts.Visible = true;
				// In amount mode Amounts needs at least four entries.
				this.btnAmount1.Text = p.Amounts[0].ToString();
				this.btnAmount2.Text = p.Amounts[1].ToString();
				this.btnAmount3.Text = p.Amounts[2].ToString();
				this.btnAmount4.Text = p.Amounts[3].ToString();
				this.edNumber.Format.Alignment = StringAlignment.Far;
				if (p.DefaultValue == "")
				{
					edNumber.Text = "";
				}
				else
				{
					// Marking the text selected makes the first typed digit replace the default
					// instead of extending it.
					edNumber.Selected = true;
					// The default is parsed and written back with cultureInfo, so it is read in
					// the configured number format.
					edNumber.Text = decimal.Parse(p.DefaultValue, this.cultureInfo).ToString(this.cultureInfo);
				}
			}
			else
			{
				this.pnlAmounts.Visible = false;
				// With the amount panel hidden, the digit block is centred horizontally on the
				// form.
				this.pnlKeys.Left = (this.Width - this.pnlKeys.Width) / 2;
				this.edNumber.Format.Alignment = StringAlignment.Far;
				if (p.DefaultValue != "")
					this.edNumber.Selected = true;
				this.edNumber.Text = p.DefaultValue;
			}

			if (p.DoubleZeroString != null)
			{
				btn00.Text = p.DoubleZeroString;
			}

			if (p.DoubleZeroAutomaticClose)
			{
				// Recoloured so the closing 00 key stands apart from the digit keys.
				btn00.ForeColor = Color.White;
				btn00.BackColor = Color.DarkBlue;
				doubleZeroKeyAutomaticClose = p.DoubleZeroAutomaticClose;
			}

			this.lblPrompt.Text = p.Message;

			// Overrides the constructor's limit of 8.
			this.edNumber.MaxLength = p.MaxLength;

			// DefaultValue must not be null here; a default such as "-5" makes the whole entry
			// negative in both modes.
			negativeValue = p.DefaultValue.StartsWith("-");

			closeEventObjectTypes = p.CloseEventObjectTypes;
			QUAVORIX.Debug.Trace.Trc("Numeric keypad:" + p.Message);
		}

		private void btnAmount_Click(object sender, EventArgs e)
		{
			// The button text is parsed with the current culture rather than cultureInfo. The sign
			// follows negativeValue, and the value is shown with group separators and the
			// configured decimals. It is then selected so the next digit starts a fresh value.
			decimal val = decimal.Parse(((RemoteButton)sender).Text);
			if (negativeValue)
				val = -val;
			edNumber.Text = val.ToString("N", this.cultureInfo);
			edNumber.Selected = true;
		}

		/// <summary>
		/// Serves both buttons and typed keys: ManageKeyboardKey passes the key's characters as a
		/// string sender, which skips the button checks below.
		/// </summary>
		private void btnNumber_Click(object sender, EventArgs e)
		{
			String tx;
			if (sender is String)
			{
				tx = sender.ToString();
			}
			else
			{
				RemoteButton bt = (RemoteButton)sender;
				tx = bt.Text;

				if (bt == btn00 && doubleZeroKeyAutomaticClose)
				{
					// Closes with OK at once, returning the key's own text, whatever has been
					// typed.
					edNumber.Text = tx;
					DialogResult = DialogResult.OK;
					return;
				}
			}

			// clean, if selected
			if (edNumber.Selected)
			{
				edNumber.Text = "";
				edNumber.Selected = false;
			}

			// check for max length
			if (edNumber.Text.Length + tx.Length <= edNumber.MaxLength)
			{
				if (amountInput)
				{
					// Amount mode shifts the value left one place per typed digit and adds the
					// digits at the lowest decimal place. With two decimals, 1.23 and "4" give
					// 12.3 + 4/100 = 12.34, and 1.23 and "00" give 123 + 0 = 123.00.
					decimal newNumber = 0;
					try
					{
						if (edNumber.Text != "")
							newNumber = Math.Abs(decimal.Parse(edNumber.Text, this.cultureInfo));
					}
					catch { }
					for (int i = 0; i < tx.Length; i++)
						newNumber *= new decimal(10);
					// A non-digit from the keyboard is ignored.
					decimal digits;
					// NumberStyles.None accepts digits only, so a sign, separator or letter
					// returns before the value is changed.
					if (!decimal.TryParse(tx, System.Globalization.NumberStyles.None, this.cultureInfo, out digits))
						return;
					newNumber += digits / amountDivisor;

					if (negativeValue)
						newNumber = -newNumber;
					edNumber.Text = newNumber.ToString("N", this.cultureInfo);
				}
				else
				{
					edNumber.Text += tx;
					// In plain mode the minus sign is added once, in front of the first digit.
					if (negativeValue && !edNumber.Text.StartsWith("-"))
						edNumber.Text = "-" + edNumber.Text;
				}
			}
		}

		void btnEnter_Click(object sender, EventArgs e)
		{
			Debug.Trace.Trc("Numeric keypad: Exit with Enter, value='{0}'", edNumber.Text);
			// An empty entry counts as cancelling rather than confirming.
			if (edNumber.Text == "")	// no entry? -> exit with esc
				DialogResult = DialogResult.Cancel;
			else
				DialogResult = DialogResult.OK;
		}

		void btnCancel_Click(object sender, EventArgs e)
		{
			// The first press only clears the entry; a press on an empty entry closes with Cancel.
			if (edNumber.Text.Length > 0)
			{
				edNumber.Text = "";
				return;
			}
			Debug.Trace.Trc("Numeric keypad: Exit with Cancel");
			DialogResult = DialogResult.Cancel;
		}

		void btnBackspace_Click(object sender, EventArgs e)
		{
			// Clearing the selection makes a following digit extend the value rather than replace
			// it.
			edNumber.Selected = false;
			if (edNumber.Text.Length > 0)
			{
				if (this.amountInput)
				{
					// Amount mode drops the last decimal place instead of the last character. With
					// two decimals 12.34 becomes 123.4, truncates to 123, then 1.23; truncation
					// goes toward zero, so -12.34 becomes -1.23.
					decimal val = decimal.Parse(edNumber.Text, this.cultureInfo);
					val *= this.amountDivisor / (new decimal(10));
					val = decimal.Truncate(val);
					val = val / amountDivisor;
					edNumber.Text = val.ToString("N", this.cultureInfo);
				}
				else
				{
					// Plain mode removes the last character, which can be the minus sign.
					edNumber.Text = edNumber.Text.Substring(0, edNumber.Text.Length - 1);
				}
			}
		}

		#region IEntryForm* Members

		/// <summary>
		/// Return the string result 
		/// </summary>
		public String StringResult
		{
			// Returns exactly what the edit box shows, so in amount mode a caller gets formatted
			// text.
			get { return edNumber.Text; }
		}

		/// <summary>
		/// Return the object result
		/// </summary>
		private Object objectResult;		// ObjectResult field

		/// <summary>
		/// Setting a value stores it and closes the form with OK at once.
		/// </summary>
		public Object ObjectResult
		{
			set
			{
				objectResult = value;
				DialogResult = DialogResult.OK;
			}
			get
			{
				return objectResult;
			}
		}

		#endregion

		#region IEventFilter Members

		public Boolean AcceptObject(Object o)
		{
			// Relies on SetupForm having supplied the types.
			return closeEventObjectTypes.HandlesObject(o);
		}

		#endregion

		/// <summary>
		/// Maps terminal keyboard keys onto the button handlers. The Enter, backspace and cancel
		/// handlers do not use their arguments, so nulls are passed; other function codes do
		/// nothing.
		/// </summary>
		public void ManageKeyboardKey(KeyData key)
		{
			switch (key.FunctionCode)
			{
				case KeyData.KeyEnter:
					btnEnter_Click(null, null);
					break;
				case KeyData.KeyBackSpace:
					btnBackspace_Click(null, null);
					break;
				case KeyData.KeyCancel:
					btnCancel_Click(null, null);
					break;
				case KeyData.KeyChar:
					btnNumber_Click(key.Chars, null);
					break;

			}
		}
	}
}
