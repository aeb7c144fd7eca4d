/*
 * Turns a panel of remote buttons into an on-screen keyboard that types into an attached
 * RemoteTextEdit (TextBox): a 4x10 grid of character keys, a space bar, three dead accent keys and
 * Esc, Caps, Enter and Backspace keys. SetCountry picks the accent labels and the layout, and the
 * KeybType setter then relabels the grid; OnResize places every key in staggered rows. Character
 * clicks go through btnKeys_Click, which applies any pending accent and the caps state before
 * appending. ManageKeyboardKey feeds external key data into the same handlers, and Enter and Esc
 * reach the host through the EnterPressed and EscPressed events.
 */
using System;
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.Terminal
{
	public class RemoteKeyboard : RemotePanel
	{
		public event EventHandler EscPressed;
		public event EventHandler EnterPressed;
		/// <summary>
		/// Pending dead-key accent; btnKeys_Click applies it to the next character key and then
		/// resets it to None.
		/// </summary>
		private AccentType accentType;
		private bool capsOn;
		private readonly RemoteButton btnSpace;
		private readonly RemoteButton btnGraveAccent;
		private readonly RemoteButton btnAcuteAccent;
		private readonly RemoteButton btnDieresis;
		private readonly RemoteButton btnEsc;
		private readonly RemoteButton btnCaps;
		private readonly RemoteButton btnEnter;
		private readonly RemoteButton btnBackspace;
		/// <summary>
		/// Indexed [row, col]; row 0 is the digit row and rows 1 to 3 are letter rows, and cells
		/// past a row's string length are hidden by KeybType.
		/// </summary>
		private readonly RemoteButton[,] btnKeys;
		/// <summary>
		/// BorderSize and KeyDistance are only read in OnResize, so a change shows after the next
		/// resize.
		/// </summary>
		public int BorderSize;
		public int KeyDistance;
		/// <summary>
		/// When null, character, Backspace and Esc clicks do not edit any text, and Esc raises
		/// EscPressed directly.
		/// </summary>
		private RemoteTextEdit currentEdit;

		public RemoteTextEdit TextBox
		{
			get { return currentEdit; }
			set { currentEdit = value; }
		}

		private DbSystemParameters.CountryCodes countryCode;
		private KeyboardType keybType;
		private Font font;
		private Color keyColor;
		private Color funcKeyColor;
		/// <summary>
		/// Set in OnResize, where the key size is already reduced by KeyDistance so that the pitch
		/// (size plus gap) fills the cell.
		/// </summary>
		private int keyWidth, keyHeight;
		private int borderX, borderY;

		/// <summary>
		/// For SI the grave key is relabelled "-" and the dieresis key "ˇ", matching the SI letters
		/// btnKeys_Click produces for them; AT, DE and CH get Qwertz, FR gets Azerty and every
		/// other code Qwerty.
		/// </summary>
		public void SetCountry(DbSystemParameters.CountryCodes code)
		{
			switch (code)
			{
				case DbSystemParameters.CountryCodes.SI:
					btnGraveAccent.Text = "-";
					btnDieresis.Text = "ˇ";
					break;
				default:
					btnGraveAccent.Text = "`";
					btnDieresis.Text = "¨";
					break;
			}
			switch (code)
			{
				case DbSystemParameters.CountryCodes.AT:
				case DbSystemParameters.CountryCodes.DE:
				case DbSystemParameters.CountryCodes.CH:
					KeybType = KeyboardType.Qwertz;
					break;
				case DbSystemParameters.CountryCodes.FR:
					KeybType = KeyboardType.Azerty;
					break;
				default:
					KeybType = KeyboardType.Qwerty;
					break;
			}
			countryCode = code;
		}

		/// <summary>
		/// All buttons are created before the Font, KeybType and colour setters run, because those
		/// setters write to the buttons. The space bar shares btnKeys_Click, so its " " label is
		/// the character it types.
		/// </summary>
		public RemoteKeyboard()
		{
			btnSpace = new RemoteButton();
			btnSpace.Click += new EventHandler(btnKeys_Click);
			btnSpace.Text = " ";
			AddControl(btnSpace);
			btnGraveAccent = new RemoteButton();
			btnGraveAccent.Click += new EventHandler(btnGraveAccent_Click);
			btnGraveAccent.Text = "`";
			AddControl(btnGraveAccent);
			btnAcuteAccent = new RemoteButton();
			btnAcuteAccent.Click += new EventHandler(btnAcuteAccent_Click);
			btnAcuteAccent.Text = "´";
			AddControl(btnAcuteAccent);
			btnDieresis = new RemoteButton();
			btnDieresis.Click += new EventHandler(btnDieresis_Click);
			btnDieresis.Text = "¨";
			AddControl(btnDieresis);
			btnEsc = new RemoteButton();
			btnEsc.Click += new EventHandler(btnEsc_Click);
			btnEsc.Text = "C";
			AddControl(btnEsc);
			btnCaps = new RemoteButton();
            btnCaps.Click += new EventHandler(btnCaps_Click);
            btnCaps.Text = "y";
            btnCaps.Name = "btnCaps";
			AddControl(btnCaps);
			btnEnter = new RemoteButton();
			btnEnter.Click += new EventHandler(btnEnter_Click);
			btnEnter.Text = "Ã";
            btnEnter.Name = "btnEnter";
			AddControl(btnEnter);
			btnBackspace = new RemoteButton();
			btnBackspace.Click += new EventHandler(btnBackspace_Click);
			btnBackspace.Text = "Õ";
            btnBackspace.Name = "btnBackspace";
			AddControl(btnBackspace);
			// Grid labels are not set here; the KeybType assignment below fills them.
			btnKeys = new RemoteButton[4, 10];
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 10; col++)
				{
					btnKeys[row, col] = new RemoteButton();
					btnKeys[row, col].Click += new EventHandler(btnKeys_Click);
					AddControl(btnKeys[row, col]);
				}
			Font = new Font("Arial", 10, FontStyle.Bold);
			KeybType = KeyboardType.Qwertz;
			BorderSize = 0; 
			KeyDistance = 1;
			KeyColor = Color.White;
			FuncKeyColor = Color.Silver;
			SetAccent(AccentType.None);
		}

		/// <summary>
		/// Starts from the Qwerty rows and overrides only the rows that differ, with one key per
		/// character. Rows 2 and 3 are shorter than 10, so their last cells are hidden: with
		/// Qwertz, "YXCVBNM." labels columns 0 to 7 and hides 8 and 9.
		/// </summary>
		public KeyboardType KeybType
		{
			get { return keybType; }
			set
			{
				keybType = value;
				string[] keys = new string[] { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM." };
				if (keybType == KeyboardType.Qwertz)
				{
					keys[1] = "QWERTZUIOP";
					keys[3] = "YXCVBNM.";
				}
				else if (keybType == KeyboardType.Azerty)
				{
					keys[1] = "AZERTYUIOP";
					keys[2] = "QSDFGHJKL";
					keys[3] = "WXCVBNM.";
				}
				for (int row = 0; row < 4; row++)
					for (int col = 0; col < 10; col++)
						if (col < keys[row].Length)
							btnKeys[row, col].Text = keys[row].Substring(col, 1);
						else
							btnKeys[row, col].Visible = false; 
			}
		}

		/// <summary>
		/// Accent keys get the same face at 1.5 times the size, and Caps, Enter and Backspace get
		/// Wingdings at 1.5 times the size, so their labels render as symbol glyphs; a 10 pt font
		/// gives 15 pt.
		/// </summary>
		public Font Font
		{
			get { return font; }
			set
			{
				font = value;
				// The cast assumes every control added to this panel is a RemoteButton.
				foreach (RemoteButton c in RemoteControls)
					c.Font = value;
				Font accentFont = new Font(value.Name, value.Size * 6 / 4, value.Style);
				btnGraveAccent.Font = accentFont;
				btnAcuteAccent.Font = accentFont;
				btnDieresis.Font = accentFont;
				Font wingdings = new Font("Wingdings", value.Size * 6 / 4);
				btnCaps.Font = wingdings;
				btnEnter.Font = wingdings;
				btnBackspace.Font = wingdings;
			}
		}

		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				for (int i = 0; i < RemoteControls.Count; i++)
					RemoteControls[i].ForeColor = value;
			}
		}

		/// <summary>
		/// Covers the character, space and accent keys; FuncKeyColor covers the four function keys.
		/// </summary>
		public Color KeyColor
		{
			get { return keyColor; }
			set
			{
				keyColor = value;
				for (int row = 0; row < 4; row++)
					for (int col = 0; col < 10; col++)
						btnKeys[row, col].BackColor = keyColor;
				btnSpace.BackColor = keyColor;
				btnGraveAccent.BackColor = keyColor;
				btnAcuteAccent.BackColor = keyColor;
				btnDieresis.BackColor = keyColor;
			}
		}

		public Color FuncKeyColor
		{
			get { return funcKeyColor; }
			set
			{
				funcKeyColor = value;
				btnEsc.BackColor = funcKeyColor;
				btnCaps.BackColor = funcKeyColor;
				btnEnter.BackColor = funcKeyColor;
				btnBackspace.BackColor = funcKeyColor;
			}
		}

		/// <summary>
		/// The values index the rows of the accented table in btnKeys_Click, with None (0) as the
		/// plain vowels, so the order must match that table.
		/// </summary>
		enum AccentType
		{
			None = 0,
			Grave = 1,
			Acute = 2,
			Dieresis = 3
		}

		/// <summary>
		/// At most one accent key is drawn pushed, the one matching the stored accent.
		/// </summary>
		private void SetAccent(AccentType accent)
		{
			accentType = accent;
			btnGraveAccent.DrawPushed = accent == AccentType.Grave;
			btnAcuteAccent.DrawPushed = accent == AccentType.Acute;
			btnDieresis.DrawPushed = accent == AccentType.Dieresis;
			btnGraveAccent.Refresh();
			btnAcuteAccent.Refresh();
			btnDieresis.Refresh();
		}

		/// <summary>
		/// Row 4 is the bottom row holding Caps, space, the accents and Backspace.
		/// </summary>
		private int BY(int row)
		{
			return borderY + row * (keyHeight + KeyDistance);
		}

		/// <summary>
		/// Each row is shifted a quarter key width further right than the one above; row -1 gives
		/// no shift. With keyWidth 40, row 0 is offset by 10 and row 3 by 40.
		/// </summary>
		private int BX(int row, int col)
		{
			return borderX + col * (keyWidth + KeyDistance) + //horizontal spacing
				keyWidth * (row + 1) / 4; //delta x per row
		}

		/// <summary>
		/// Width is split into 10.5 key units and height into 5 rows, with the leftover centred.
		/// For Width 420, Height 200, BorderSize 0 and KeyDistance 1, keys start at 40x40, borderX
		/// and borderY are 0, and the keys shrink to 39x39 on a 40-pixel pitch.
		/// </summary>
		protected override void OnResize()
		{
			keyWidth = (Width - BorderSize * 2) * 10 / 105;
			keyHeight = (Height - BorderSize * 2) / 5;
			borderX = (Width - keyWidth * 105 / 10 + BorderSize) / 2;
			borderY = (Height - keyHeight * 5 + BorderSize) / 2;
			keyWidth -= KeyDistance; keyHeight -= KeyDistance;
			for (int row = 0; row < 4; row++)
			{
				int by = BY(row);
				for (int col = 0; col < 10; col++)
				{
					int bx = BX(row, col);
					if (btnKeys[row, col].Visible)
						btnKeys[row, col].Bounds = new Rectangle(bx, by, keyWidth, keyHeight);
				}
			}
			// Function keys use row -1 so they align to the unshifted column grid. Esc sits left
			// of row 3, and Enter at column 9 spans rows 2 and 3, which is free because those rows
			// have no tenth key.
			btnEsc.Bounds = new Rectangle(BX(-1, 0), BY(3), keyWidth - KeyDistance, keyHeight);
			btnEnter.Bounds = new Rectangle(BX(-1, 9), BY(2), keyWidth + keyWidth / 2, keyHeight * 2 + KeyDistance);
			btnCaps.Bounds = new Rectangle(BX(-1, 0), BY(4), keyWidth * 5 / 4, keyHeight);
			btnBackspace.Bounds = new Rectangle(BX(0, 9), BY(4), keyWidth + keyWidth / 4, keyHeight);
			btnGraveAccent.Bounds = new Rectangle(BX(0, 6), BY(4), keyWidth, keyHeight);
			btnAcuteAccent.Bounds = new Rectangle(BX(0, 7), BY(4), keyWidth, keyHeight);
			btnDieresis.Bounds = new Rectangle(BX(0, 8), BY(4), keyWidth, keyHeight);
			// The space bar fills the gap between Caps and the grave key, leaving KeyDistance on
			// each side.
			btnSpace.Bounds = new Rectangle(btnCaps.Right + KeyDistance, BY(4), 
				btnGraveAccent.Left - btnCaps.Right - KeyDistance * 2, keyHeight);
		}

		/// <summary>
		/// The lower-cased label is accented first and then capitalised. Outside SI, a pending
		/// Acute on "e" finds index 1 in "aeiou" and gives "é", which Caps turns into "É"; other
		/// keys pass through unchanged. In SI, only the listed pairs change. A pending accent is
		/// cleared even when it changed nothing.
		/// </summary>
		private void btnKeys_Click(object sender, EventArgs e)
		{
			string ch = ((RemoteButton)sender).Text.ToLower();
			if (accentType != AccentType.None)
			{
				if (countryCode == DbSystemParameters.CountryCodes.SI)
				{
					if (ch == "c" && accentType == AccentType.Dieresis)
						ch = "č";
					else if (ch == "s" && accentType == AccentType.Dieresis)
						ch = "š";
					else if (ch == "z" && accentType == AccentType.Dieresis)
						ch = "ž";
					else if (ch == "c" && accentType == AccentType.Acute)
						ch = "ć";
					else if (ch == "d" && accentType == AccentType.Grave)
						ch = "đ";
				}
				else
				{
					string[] accented = new string[] { "aeiou", "àèìòù", "áéíóú", "äëïöü" };
					int index = accented[(int)AccentType.None].IndexOf(ch);
					if (index >= 0)
						ch = accented[(int)accentType].Substring(index, 1);
				}
				SetAccent(AccentType.None);
			}
			if (capsOn)
				ch = ch.ToUpper();
			if (currentEdit != null)
			{
				// Characters past MaxLength are dropped, but Selected is still cleared.
				if (currentEdit.Text.Length < currentEdit.MaxLength)
					currentEdit.Text += ch;
				currentEdit.Selected = false;
			}
		}

		/// <summary>
		/// Pressing the active accent cancels it; pressing another replaces it.
		/// </summary>
		private void btnAcuteAccent_Click(object sender, EventArgs e)
		{
			SetAccent(accentType == AccentType.Acute ? AccentType.None : AccentType.Acute);
		}

		private void btnGraveAccent_Click(object sender, EventArgs e)
		{
			SetAccent(accentType == AccentType.Grave ? AccentType.None : AccentType.Grave);
		}

		private void btnDieresis_Click(object sender, EventArgs e)
		{
			SetAccent(accentType == AccentType.Dieresis ? AccentType.None : AccentType.Dieresis);
		}

		/// <summary>
		/// Does nothing on empty text and leaves any pending accent in place.
		/// </summary>
		private void btnBackspace_Click(object sender, EventArgs e)
		{
			if (currentEdit != null && currentEdit.Text.Length > 0)
			{
				currentEdit.Text = currentEdit.Text.Substring(0, currentEdit.Text.Length - 1);
				currentEdit.Selected = true;
			}
		}

		/// <summary>
		/// Caps stays on across key presses until it is pressed again.
		/// </summary>
		private void btnCaps_Click(object sender, EventArgs e)
		{
			capsOn = !capsOn;
			btnCaps.DrawPushed = capsOn;
			btnCaps.Refresh();
		}

		/// <summary>
		/// Enter cancels a pending accent but does not touch the text.
		/// </summary>
		private void btnEnter_Click(object sender, EventArgs e)
		{
			SetAccent(AccentType.None);
			if (EnterPressed != null)
				EnterPressed(this, new EventArgs());
		}

		/// <summary>
		/// With text present, the first Esc only clears it; the next Esc, now on empty text, raises
		/// EscPressed.
		/// </summary>
		private void btnEsc_Click(object sender, EventArgs e)
		{
			SetAccent(AccentType.None);
			if (currentEdit != null)
			{
				if (currentEdit.Text.Length > 0)
					currentEdit.Text = "";
				else if (EscPressed != null)
					EscPressed(this, new EventArgs());
			}
			else if (EscPressed != null)
				EscPressed(this, new EventArgs());
		}

		/// <summary>
		/// Function keys reuse the click handlers with null arguments, which they do not read.
		/// Character data is appended as-is, ignoring the pending accent and Caps, which stay as
		/// they were; the MaxLength check uses the length before appending.
		/// </summary>
		public void ManageKeyboardKey(KeyData key)
		{
			if (key.FunctionCode == FunctionKeyCode.Keyboard_Enter)
				btnEnter_Click(null, null);
			else if (key.FunctionCode == FunctionKeyCode.Keyboard_Backspace)
				btnBackspace_Click(null, null);
			else if (key.FunctionCode == FunctionKeyCode.Keyboard_Esc)
				btnEsc_Click(null, null);
			else if (key.FunctionCode == FunctionKeyCode.Function_Character && currentEdit != null)
			{
				if (currentEdit.Text.Length < currentEdit.MaxLength)
					currentEdit.Text += key.Chars;
				currentEdit.Selected = false;
			}
		}

		public enum KeyboardType
		{
			Qwertz,
			Qwerty,
			Azerty
		}
	}
}
