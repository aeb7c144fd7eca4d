/*
 * Shows a message label above a grid of choice buttons, which can be preceded by a red Close
 * button and a coral Abort operations button, and closes with OK when any button is clicked.
 * SetupForm picks the portrait or landscape layout, applies the skin, then gives every button the
 * same font size, chosen so that the widest text fits. The chosen button's Tag ends up in
 * SelectedItemID. Outside code can instead close the form through ObjectResult, for objects that
 * AcceptObject takes according to the types passed in the parameters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd.UserInterface
{
	public class ChoiceGridForm : Form, IObjectResult
	{
		private Label lblMessage;

		// Tricky part when populating list of objects used to close the form
		// InformationPanel needs to be informed prior to emptying the info panel
		// (in case InforTextType.Modal is set to TillInfoText.Warning)
		// InfoTextType.Modal is a vararg set to contain a bunch of object types.
		InfoTypesHandler closeEventObjectTypes;
		/// <summary>
		/// Null after Close, -1 after Abort operations, otherwise the entry of p.IDs at the same
		/// index as the clicked line.
		/// </summary>
		public object SelectedItemID;
		object objectResult;

		public ChoiceGridForm()
		{
			InitializeComponent();
		}

		public void SetupForm(ChoiceGridParameters p)
		{
			if (UserInterfaceHelper.IsPortraitTemplate)
				SetupFormPortrait(p);
			else
				SetupFormLandscape(p);
			// Buttons with a null Tag, the Close button among them, keep their own back colour
			// instead of the skin's.
			if (SkinHelper.ApplySkinToForm(this))
			{
				if (p.ShowCloseButton || p.ShowInterruptMacroButton)
				{
					foreach (Control c in Controls)
					{
						if (c is PosButton2 && c.Tag == null)
						{
							(c as PosButton2).SkipSkinElement(PosButton2.SkinElements.BackColor, true);
						}
					}
				}
			}
			SkinHelper.TransformDialogForm(this);

			// fit text into buttons
			PosButton2 reference = null;
			SizeF size = new SizeF(0, 0);
			// Finds the button whose text measures widest; that button sets the font size for all
			// of them.
			foreach (Control c in Controls)
			{
				var button = c as PosButton2;
				if (button != null)
				{
					SizeF currentSize;
					using (var g = System.Drawing.Graphics.FromHwnd(button.Handle))
						currentSize = g.MeasureString(button.Text, button.Font);
					if (currentSize.Width > size.Width)
					{
						size = currentSize;
						reference = button;
					}
				}
			}
			if (reference != null)
			{
				float fontSize = UserInterfaceHelper.GetMaximumFontSize(reference, reference.Text, reference.Font);
				// One point below the largest size that fits the widest text, applied to every
				// button so they all match.
				fontSize -= 1;
				foreach (Control c in Controls)
				{
					var button = c as PosButton2;
					if (button != null)
					{
						button.Font = FontEx.Create(button.Font.FontFamily.Name, fontSize, button.Font.Style);
					}
				}
			}

			// AcceptObject reads this field, so SetupForm has to run before objects are offered to
			// the form.
			closeEventObjectTypes = p.CloseEventObjectTypes;
		}

		private void SetupFormLandscape(ChoiceGridParameters p)
		{
			this.Text = " ";
			SkinHelper.ApplySkinToControl(this.lblMessage);
			lblMessage.Text = p.Message;
			// Grows the label by one line height per line of the message, e.g. "A\nB" gives 2 × 35
			// = 70 pixels.
			lblMessage.Height *= p.Message.Split('\n').Length;

			int count;
			int size;
			using (var g = lblMessage.CreateGraphics())
				size = Convert.ToInt32(g.MeasureString(lblMessage.Text, lblMessage.Font).Width);

			int specialButtonCount = 0;
			if (p.ShowCloseButton)
				specialButtonCount = 1;
			if (p.ShowInterruptMacroButton)
				specialButtonCount++;
			int countSpecial = specialButtonCount;

			count = specialButtonCount + p.Lines.Count;

			// Ten columns by seven rows is the most the grid holds; with a Close button and 80
			// lines, only 69 lines get a button.
			if (count > 70)
				count = 70;

			// fit in correct size
			int rows;
			int cols;
			UserInterfaceHelper.GetRowsColumns(count, out rows, out cols);
			// Cells are sized for a full 10 × 7 grid whatever the real row count, less a 3-pixel
			// gap; e.g. an area 1024 wide gives (1004 / 10) − 3 = 97.
			int gridWidth = (UserInterfaceHelper.ApplicationArea.Width - 20) / 10;
			int gridHeight = (UserInterfaceHelper.ApplicationArea.Height - lblMessage.Bottom - 20) / 7;

			gridHeight -= 3;
			gridWidth -= 3;

			// intelligent form sizing
			ClientSize = new Size(5 + Math.Max(size + 10, cols * (gridWidth + 3)), lblMessage.Bottom + 5 + rows * (gridHeight + 3));
			UserInterfaceHelper.MousePosition = Control.MousePosition;
			UserInterfaceHelper.CenterWindow(this);

			// create buttons
			int id = 0;
			// Keeps Abort operations to a single button, which goes in slot 1 when Close holds
			// slot 0 and in slot 0 otherwise.
			bool breakInterruped = false;
			for (int row = 0; row < rows; row++)
				for (int col = 0; col < cols; col++)
				{
					if (id < count)
					{
						PosButton2 pb = new PosButton2();
						pb.Bounds = new Rectangle(5 + col * (gridWidth + 3), lblMessage.Bottom + 5 + row * (gridHeight + 3),
							gridWidth, gridHeight);

						// Create Cancel and interrupt buttons if required
						if (id == 0 && p.ShowCloseButton)
						{
							pb.Tag = null;
							pb.Text = Trl.T("Close");
							pb.BackColor = Color.Red;
						}
						else if ((id == 0 || id == 1) && p.ShowInterruptMacroButton && !breakInterruped)
						{
							breakInterruped = true;
							pb.Tag = -1;
							pb.Text = Trl.T("Abort operations");
							pb.BackColor = Color.Coral;
						}
						else
						{
							// Subtracting the special buttons maps grid slots to lines; with both
							// specials, slot 2 shows Lines[0].
							pb.Text = p.Lines[id - countSpecial];
							pb.Tag = p.IDs[id - countSpecial];
						}

						pb.Click += new EventHandler(Button_Click);
						Controls.Add(pb);
						id++;
					}
				}
		}

		private void SetupFormPortrait(ChoiceGridParameters p)
		{
			this.Bounds = UserInterfaceHelper.ApplicationArea;
			this.lblMessage.Text = p.Message;
			SkinHelper.ApplySkinToControl(this.lblMessage);
			this.lblMessage.Height *= p.Message.Split('\n').Length;

			int count;
			if (p.ShowCloseButton)
				count = 1;
			else
				count = 0;
			if (p.ShowInterruptMacroButton)
				count++;
			int countSpecial = count;

			int rows, cols;
			count += p.Lines.Count;
			// Portrait uses a fixed 4 × 8 grid, so button sizes below divide by 4 and 8.
			if (count > 32) // limit count 4 * 8
				count = 32;
			UserInterfaceHelper.GetRowsColumns(count, out rows, out cols);

			// fit in correct size
			int width = (UserInterfaceHelper.ApplicationArea.Width - 4) / 4;
			int height = (UserInterfaceHelper.ApplicationArea.Height - this.lblMessage.Bottom - 4) / 8;
			height -= 2;

			width -= 2;

			UserInterfaceHelper.MousePosition = Control.MousePosition;
			UserInterfaceHelper.CenterWindow(this);
			// The form has just taken the application area's bounds, so the label is stretched to
			// its new width with equal margins.
			this.lblMessage.Width = this.Width - this.lblMessage.Left * 2;

			// create buttons
			int id = 0;
			bool breakInterruped = false;
			for (int row = 0; row < rows; row++)
				for (int col = 0; col < cols; col++)
				{
					if (id < count)
					{
						PosButton2 pb = new PosButton2();
						pb.Bounds = new Rectangle(2 + col * (width + 2), this.lblMessage.Bottom + 2 + row * (height + 2),
							width, height);

						if (id == 0 && p.ShowCloseButton)
						{
							pb.Tag = null;
							pb.Text = Trl.T("Close");
							pb.BackColor = Color.Red;
						}
						else if ((id == 0 || id == 1) && p.ShowInterruptMacroButton && !breakInterruped)
						{
							breakInterruped = true;
							pb.Tag = -1;
							pb.Text = Trl.T("Abort operations");
							pb.BackColor = Color.Coral;
						}
						else
						{
							pb.Tag = p.IDs[id - countSpecial];
							pb.Text = p.Lines[id - countSpecial];
							pb.BackColor = Color.LightGray;
						}

						pb.Click += new EventHandler(Button_Click);
						this.Controls.Add(pb);
						id++;
					}
				}
		}

		private void InitializeComponent()
		{
			this.lblMessage = new Label();
			this.SuspendLayout();

			this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMessage.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMessage.Location = new System.Drawing.Point(5, 5);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(622, 35);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 472);
			this.ControlBox = false;
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ChoiceGridForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = false;

			// id management
			this.VisibleChanged += new EventHandler(ChoiceGridForm_VisibleChanged);

			this.ResumeLayout(false);
		}

		private void Button_Click(object sender, EventArgs e)
		{
			// Reads the Tag set during setup, so Close yields null and Abort operations yields -1.
			SelectedItemID = (sender as PosButton2).Tag;
			DialogResult = DialogResult.OK;
		}

		private void ChoiceGridForm_VisibleChanged(object sender, EventArgs e)
		{
			// ID management
			UserInterfaceHelper.UpdateFormsStack(this);
		}


		public bool AcceptObject(object o)
		{
			return closeEventObjectTypes.HandlesObject(o);
		}


		public object ObjectResult
		{
			get { return this.objectResult; }
			// Sets SelectedItemID as well, so callers reading either member see the same value,
			// and closes the form.
			set { this.SelectedItemID = value; this.objectResult = value; DialogResult = DialogResult.OK; }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The base background is painted only when the skin helper does not paint it.
			if (!SkinHelper.PaintDialogFormBackground(this, e))
			{
				base.OnPaintBackground(e);
			}
		}
	}
}
