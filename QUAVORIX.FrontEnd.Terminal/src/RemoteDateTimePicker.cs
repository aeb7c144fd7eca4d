/*
 * Edits a DateTime using a centred label with a row of up buttons above it and down buttons below
 * it, one pair each for day, month and year and, when ShowTime is set, hour, minute and second.
 * OnResize measures the label text and places each button pair over its field. Taps in the label's
 * top or bottom third step the field under the tap, using the same column positions. Every change
 * goes through Value, which reformats the label and raises DateChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.Terminal
{
	public class RemoteDateTimePicker : RemotePanel
	{
		private DateTime dateTime;
		private readonly RemoteLabel dateLabel;
		private readonly RemoteButton dayPlus;
		private readonly RemoteButton dayMinus;
		private readonly RemoteButton monthPlus;
		private readonly RemoteButton monthMinus;
		private readonly RemoteButton yearPlus;
		private readonly RemoteButton yearMinus;
		private readonly RemoteButton hourPlus;
		private readonly RemoteButton hourMinus;
		private readonly RemoteButton minutePlus;
		private readonly RemoteButton minuteMinus;
		private readonly RemoteButton secondPlus;
		private readonly RemoteButton secondMinus;
		private readonly RemoteButton[] plusButtons;
		private readonly RemoteButton[] minusButtons;
		private readonly float[] buttonsLeft;
		private readonly float[] buttonsWidth;
		private bool showTime;
		private int buttonsHeight;
		/// <summary>
		/// The getter drops the time of day when ShowTime is off, though the setter keeps the full
		/// value. The setter raises DateChanged on every assignment, even of an equal value,
		/// including the one OnResize makes.
		/// </summary>
		public DateTime Value
		{
			get
			{
				if (ShowTime)
					return dateTime;
				else
					return dateTime.Date;
			}
			set
			{
				dateTime = value;
				if (ShowTime)
					dateLabel.Text = dateTime.ToString("dd.MM.yyyy HH:mm:ss");
				else
					dateLabel.Text = dateTime.ToString("dd.MM.yyyy");
				if (DateChanged != null)
					DateChanged(this, new EventArgs());
			}
		}
		public event EventHandler DateChanged;
		public RemoteDateTimePicker()
		{
			BackColor = Color.Transparent;
			dateLabel = new RemoteLabel();
			{
				// Each child starts at 1 by 1 so that it has a buffer; OnResize sets the real
				// layout.
				dateLabel.Bounds = new Rectangle(1, 1, 1, 1);
				dateLabel.BorderStyle = BorderStyles.BorderThin;
				dateLabel.Format.Alignment = StringAlignment.Center;
				dateLabel.Format.LineAlignment = StringAlignment.Center;
				dateLabel.MouseDown += label_MouseDown;
				dateLabel.Name = "dateLabel";
			}
			AddControl(dateLabel);

			dayPlus = new RemoteButton();
			{
				dayPlus.Bounds = new Rectangle(1, 1, 1, 1);
				dayPlus.Click += dayPlus_Click;
			}
			AddControl(dayPlus);
			dayMinus = new RemoteButton();
			{
				dayMinus.Bounds = new Rectangle(1, 1, 1, 1);
				dayMinus.Click += dayMinus_Click;
			}
			AddControl(dayMinus);
			monthPlus = new RemoteButton();
			{
				monthPlus.Bounds = new Rectangle(1, 1, 1, 1);
				monthPlus.Click += monthPlus_Click;
			}
			AddControl(monthPlus);
			monthMinus = new RemoteButton();
			{
				monthMinus.Bounds = new Rectangle(1, 1, 1, 1);
				monthMinus.Click += monthMinus_Click;
			}
			AddControl(monthMinus);
			yearPlus = new RemoteButton();
			{
				yearPlus.Bounds = new Rectangle(1, 1, 1, 1);
				yearPlus.Click += yearPlus_Click;
			}
			AddControl(yearPlus);
			yearMinus = new RemoteButton();
			{
				yearMinus.Bounds = new Rectangle(1, 1, 1, 1);
				yearMinus.Click += yearMinus_Click;
			}
			AddControl(yearMinus);
			hourPlus = new RemoteButton();
			{
				hourPlus.Bounds = new Rectangle(1, 1, 1, 1);
				hourPlus.Click += hourPlus_Click;
			}
			AddControl(hourPlus);
			hourMinus = new RemoteButton();
			{
				hourMinus.Bounds = new Rectangle(1, 1, 1, 1);
				hourMinus.Click += hourMinus_Click;
			}
			AddControl(hourMinus);
			minutePlus = new RemoteButton();
			{
				minutePlus.Bounds = new Rectangle(1, 1, 1, 1);
				minutePlus.Click += minutePlus_Click;
			}
			AddControl(minutePlus);
			minuteMinus = new RemoteButton();
			{
				minuteMinus.Bounds = new Rectangle(1, 1, 1, 1);
				minuteMinus.Click += minuteMinus_Click;
			}
			AddControl(minuteMinus);
			secondPlus = new RemoteButton();
			{
				secondPlus.Bounds = new Rectangle(1, 1, 1, 1);
				secondPlus.Click += secondPlus_Click;
			}
			AddControl(secondPlus);
			secondMinus = new RemoteButton();
			{
				secondMinus.Bounds = new Rectangle(1, 1, 1, 1);
				secondMinus.Click += secondMinus_Click;
			}

			AddControl(secondMinus);
			plusButtons = new[] { dayPlus, monthPlus, yearPlus, hourPlus, minutePlus, secondPlus };
			for (int i = 0; i < 6; i++)
			{
				plusButtons[i].Font = new Font("Wingdings", 10);
				plusButtons[i].Text = "é";
			}
			minusButtons = new[] { dayMinus, monthMinus, yearMinus, hourMinus, minuteMinus, secondMinus };
			for (int i = 0; i < 6; i++)
			{
				minusButtons[i].Font = new Font("Wingdings", 10);
				minusButtons[i].Text = "ê";
			}
			// These fields are set directly because the ShowTime and ButtonsHeight setters run
			// OnResize, which needs buttonsLeft and buttonsWidth, and those are not allocated yet.
			// ButtonBackColor needs both button arrays, which are built above.
			showTime = true;
			buttonsHeight = 20;
			ButtonBackColor = SystemColors.Control;
			buttonsLeft = new float[6];
			buttonsWidth = new float[6];
			Value = DateTime.Now;
		}
		public bool ShowTime
		{
			get
			{
				return showTime;
			}
			set
			{
				showTime = value;
				OnResize();
			}
		}
		public int ButtonsHeight
		{
			get
			{
				return buttonsHeight;
			}
			set
			{
				buttonsHeight = value;
				OnResize();
			}
		}
		public Color LabelBackColor
		{
			get { return dateLabel.BackColor; }
			set { dateLabel.BackColor = value; }
		}
		public Font LabelFont
		{
			get { return dateLabel.Font; }
			set { dateLabel.Font = value; }
		}
		/// <summary>
		/// The getter reads dayPlus only, since the setter gives all twelve buttons the same color.
		/// </summary>
		public Color ButtonBackColor
		{
			get { return dayPlus.BackColor; }
			set
			{
				for (int i = 0; i < 6; i++)
				{
					plusButtons[i].BackColor = value;
					minusButtons[i].BackColor = value;
				}
			}
		}
		/// <summary>
		/// Value = Value reformats the label for the current ShowTime. The label width is split
		/// into 17 slots with time and 9 without, the text is centred, and columns are spaced 2.5
		/// slots apart. The year column is 3.8 slots wide and shifts later columns 1.8 slots right.
		/// With time, a 170-pixel label in a 200-pixel picker gives lefts 15, 40, 65, 108, 133 and
		/// 158, and widths 20, 20, 38, 20, 20 and 20.
		/// </summary>
		protected override void OnResize()
		{
			Value = Value;
			int i;
			float digitWidth;
			float labelWidth = (int)G.MeasureString(dateLabel.Text, dateLabel.Font).Width;
			if (ShowTime)
				digitWidth = labelWidth / 17;
			else
				digitWidth = labelWidth / 9;
			float buttonsLeftStart = (Width - labelWidth) / 2;
			for (i = 0; i < 6; i++)
			{
				buttonsLeft[i] = buttonsLeftStart + (i * digitWidth * 2.5f);
				if (i == 2)
				{
					buttonsWidth[i] = digitWidth * 3.8f;
					buttonsLeftStart += digitWidth * 1.8f;
				}
				else
				{
					buttonsWidth[i] = digitWidth * 2;
				}
			}
			for (i = 0; i < 6; i++)
			{
				plusButtons[i].Top = 0;
				plusButtons[i].Height = buttonsHeight;
				plusButtons[i].Left = (int)buttonsLeft[i];
				plusButtons[i].Width = (int)buttonsWidth[i];
				// Down buttons sit on the bottom edge, and the label fills the band between the
				// two rows.
				minusButtons[i].Top = Height - buttonsHeight;
				minusButtons[i].Height = plusButtons[i].Height;
				minusButtons[i].Left = plusButtons[i].Left;
				minusButtons[i].Width = plusButtons[i].Width;
			}
			for (i = 3; i < 6; i++)
			{
				plusButtons[i].Visible = ShowTime;
				minusButtons[i].Visible = ShowTime;
			}
			dateLabel.Left = 0;
			dateLabel.Top = buttonsHeight;
			dateLabel.Width = Width;
			dateLabel.Height = Height - (buttonsHeight * 2);
		}
		private void dayPlus_Click(object sender, EventArgs e)
		{
			Value = Value.AddDays(1);
		}
		private void dayMinus_Click(object sender, EventArgs e)
		{
			Value = Value.AddDays(-1);
		}
		private void monthPlus_Click(object sender, EventArgs e)
		{
			// AddMonths clamps the day to the target month, so 31 January plus one month lands on
			// the last day of February.
			Value = Value.AddMonths(1);
		}
		private void monthMinus_Click(object sender, EventArgs e)
		{
			Value = Value.AddMonths(-1);
		}
		private void yearPlus_Click(object sender, EventArgs e)
		{
			Value = Value.AddYears(1);
		}
		private void yearMinus_Click(object sender, EventArgs e)
		{
			Value = Value.AddYears(-1);
		}
		private void hourPlus_Click(object sender, EventArgs e)
		{
			Value = Value.AddHours(1);
		}
		private void hourMinus_Click(object sender, EventArgs e)
		{
			Value = Value.AddHours(-1);
		}
		private void minutePlus_Click(object sender, EventArgs e)
		{
			Value = Value.AddMinutes(1);
		}
		private void minuteMinus_Click(object sender, EventArgs e)
		{
			Value = Value.AddMinutes(-1);
		}
		private void secondPlus_Click(object sender, EventArgs e)
		{
			Value = Value.AddSeconds(1);
		}
		private void secondMinus_Click(object sender, EventArgs e)
		{
			Value = Value.AddSeconds(-1);
		}
		/// <summary>
		/// e is in label coordinates, which match the picker's horizontally because the label sits
		/// at Left 0, so buttonsLeft can be reused. The top third steps up, the bottom third steps
		/// down, and the middle does nothing; the first column whose range includes X wins. With
		/// the layout traced in OnResize, a tap at X 70 near the top adds a year.
		/// </summary>
		private void label_MouseDown(object sender, MouseEventArgs e)
		{
			int mul;
			if (e.Y < dateLabel.Height / 3)
			{
				mul = +1;
			}
			else if (e.Y > dateLabel.Height * 2 / 3)
			{
				mul = -1;
			}
			else
			{
				return;
			}
			for (int i = 0; i < 6; i++)
			{
				if (e.X >= buttonsLeft[i] && e.X <= buttonsLeft[i] + buttonsWidth[i])
				{
					switch (i)
					{						
						case 0:
							Value = Value.AddDays(mul);
							break;
						case 1:
							Value = Value.AddMonths(mul);
							break;
						case 2:
							Value = Value.AddYears(mul);
							break;
						case 3:
							// Time columns keep their computed positions when ShowTime is off, so
							// these checks stop taps there from changing the hidden time.
							if (ShowTime)
								Value = Value.AddHours(mul);
							break;
						case 4:
							if (ShowTime)
								Value = Value.AddMinutes(mul);
							break;
						case 5:
							if (ShowTime)
								Value = Value.AddSeconds(mul);
							break;
					}
					break;
				}
			}
		}
	}
}
