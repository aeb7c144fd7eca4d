/*
 * Provides a date and time editor that needs no keyboard. It is a Panel holding a label with the
 * current value, a row of up buttons above it and a row of down buttons below it. Each button pair
 * steps one field, and an optional week pair jumps to a chosen weekday. Every change goes through
 * the Value setter, which reformats the label and raises DateChanged. OnResize measures the label
 * font and places each pair under its field, and label_MouseDown reuses those pixel columns so
 * taps on the label act like the buttons.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Derives from Panel and builds every child control itself in InitDateTimePicker; nothing is
    /// positioned until OnResize runs.
    /// </summary>
    [Description("This component is used in QUAVORIX as replacement of the standard DateTimePicker.\nIt can be used with a touch screen and without keyboard.")]
    public class PosDateTimePicker : Panel
    {
        /// <summary>
        /// Shows the formatted Value; its MouseDown handler turns taps on its upper or lower third
        /// into a step of the field under the tap.
        /// </summary>
        private Label dateLabel;
        /// <summary>
        /// Shows WeekCounter to the left of the date when ShowWeek is on; no input handler is
        /// attached to it.
        /// </summary>
        private Label weekLabel;
        private PosButton2 dayPlus;
        private PosButton2 dayMinus;
        private PosButton2 monthPlus;
        private PosButton2 monthMinus;
        private PosButton2 yearPlus;
        private PosButton2 yearMinus;
        private PosButton2 tenYearPlus;
        private PosButton2 tenYearMinus;
        private PosButton2 weekPlus;
        private PosButton2 weekMinus;
        private PosButton2 hourPlus;
        private PosButton2 hourMinus;
        private PosButton2 minutePlus;
        private PosButton2 minuteMinus;
        private PosButton2 secondPlus;
        private PosButton2 secondMinus;
        /// <summary>
        /// Both arrays share one index order: 0 day, 1 month, 2 ten years, 3 year, 4 hour, 5
        /// minute, 6 second, 7 week. The offset tables and loops in OnResize and the switch in
        /// label_MouseDown all depend on this order, so reordering the initialisers changes layout
        /// and tap handling together.
        /// </summary>
        private PosButton2[] plusButtons;
        private PosButton2[] minusButtons;
        /// <summary>
        /// Before scaling in OnResize these hold offset-table values and width factors; afterwards
        /// they hold pixel left edges and widths, which label_MouseDown uses as hit-test columns.
        /// </summary>
        private float[] buttonsLeft;
        private float[] buttonsWidth;

        /// <summary>
        /// Starts at 7, but WeekInit raises it to 8 before any loop reads it, so loops bounded by
        /// it include the week pair.
        /// </summary>
        private int buttonCount = 7;

        /// <summary>
        /// Holds the full value including time; the Value getter strips the time when ShowTime is
        /// off, so the next Value = Value.AddX(...) stores midnight.
        /// </summary>
        DateTime dateTime;

        /// <summary>
        /// showWeek toggles the week label and buttons, weekStart is the target weekday for week
        /// jumps, and weekCounter is a plain counter moved by one per week click, never recomputed
        /// from the date.
        /// </summary>
        bool showWeek;
        int weekStart;
        int weekCounter;

        /// <summary>
        /// The setters keep at least one of these true: turning time off forces date on, and date
        /// cannot be turned off while time is off.
        /// </summary>
        bool showTime;
        bool showDate;
        /// <summary>
        /// Static, so one setting governs every picker in the process; changing either redraws
        /// nothing, and the new format appears on the next Value assignment or resize.
        /// </summary>
        static DateEndiannessType dateEndianness;
        static TimeFormats timeFormat;

        /// <summary>
        /// Pixel height of both button rows; the labels get the height that remains between them.
        /// </summary>
        int buttonsHeight;

        [Browsable(false)]
        public DateTime Value
        {
            get
            {
                if (ShowTime)
                {
                    return dateTime;
                }
                else
                {
                    return dateTime.Date;
                }
            }
            // Stores the value as given, rebuilds the label text from the static format settings
            // and raises DateChanged on every assignment, even when the value is unchanged;
            // OnResize depends on this by assigning Value to itself.
            set
            {
                dateTime = value;
                string amPm = "";
                if (ShowTime)
                {
                    if (TimeFormat == TimeFormats._AMPM)
                    {
                        // An ordinal compare of the two-digit 24-hour field with "11" gives PM for
                        // 12 to 23 and AM for 00 to 11. Example: 14:05 gives "14" > "11", so PM,
                        // shown as 02:05 by hh; 00:30 gives AM, shown as 12:30.
                        amPm = String.Compare(dateTime.ToString("HH"), "11", StringComparison.Ordinal) > 0 ? "PM" : "AM";
                    }
                }

                // Exactly one of the three endianness blocks matches a defined enum value; for any
                // other value the label keeps its previous text.
                if (DateEndianness == DateEndiannessType.LittleEndian)
                {
                    if (ShowTime)
                    {
                        if (TimeFormat == TimeFormats._24Hours)
                        {
                            dateLabel.Text = dateTime.ToString(ShowDate ? "dd.MM.yyyy HH:mm:ss" : "HH:mm:ss");
                        }
                        else
                        {
                            // The AM/PM text is wrapped in single quotes so ToString copies it
                            // literally; unquoted, its M would be read as the month specifier.
                            dateLabel.Text = dateTime.ToString((ShowDate ? "dd.MM.yyyy hh:mm:ss '" : "hh:mm:ss '") + amPm + "'");
                        }
                    }
                    else
                    {
                        dateLabel.Text = dateTime.ToString("dd.MM.yyyy");
                    }
                }
                if (DateEndianness == PosDateTimePicker.DateEndiannessType.MiddleEndian)
                {
                    if (ShowTime)
                    {
                        if (TimeFormat == TimeFormats._24Hours)
                        {
                            dateLabel.Text = dateTime.ToString(ShowDate ? "MM.dd.yyyy HH:mm:ss" : "HH:mm:ss");
                        }
                        else
                        {
                            dateLabel.Text = dateTime.ToString((ShowDate ? "MM.dd.yyyy hh:mm:ss '" : "hh:mm:ss '") + amPm + "'");
                        }
                    }
                    else
                    {
                        dateLabel.Text = dateTime.ToString("MM.dd.yyyy");
                    }
                }
                // Year first; the time part and the AM/PM handling match the two blocks above.
                if (DateEndianness == PosDateTimePicker.DateEndiannessType.BigEndian)
                {
                    if (ShowTime)
                    {
                        if (TimeFormat == TimeFormats._24Hours)
                        {
                            dateLabel.Text = dateTime.ToString(ShowDate ? "yyyy.MM.dd HH:mm:ss" : "HH:mm:ss");
                        }
                        else
                        {
                            dateLabel.Text = dateTime.ToString((ShowDate ? "yyyy.MM.dd hh:mm:ss '" : "hh:mm:ss '") + amPm + "'");
                        }
                    }
                    else
                    {
                        dateLabel.Text = dateTime.ToString("yyyy.MM.dd");
                    }
                }

                // Handlers attached after construction miss the events raised by the constructor's
                // initial assignments.
                if (DateChanged != null)
                    DateChanged(this, new EventArgs());
            }
        }

        public event EventHandler DateChanged;

        public PosDateTimePicker()
        {
            InitDateTimePicker();
        }

        /// <summary>
        /// Builds the label and all button pairs, wires their handlers, sets defaults and performs
        /// a first layout. The order matters: WeekInit must run before the arrays are built, and
        /// ButtonBackColor, Value and OnResize each need the arrays and labels to exist already.
        /// </summary>
        public void InitDateTimePicker()
        {
            BackColor = Color.Transparent;

            dateLabel = new Label();
            dateLabel.BackColor = SystemColors.Window;
            dateLabel.BorderStyle = BorderStyle.Fixed3D;
            dateLabel.TextAlign = ContentAlignment.MiddleCenter;
            // Only the date label takes taps.
            dateLabel.MouseDown += label_MouseDown;
            
            Controls.Add(dateLabel);
            
            dayPlus = new PosButton2();
            dayPlus.AccessibleName = "btnDayPlus";
            dayPlus.Name = "btnDayPlus";
            dayPlus.Click += dayPlus_Click;
            dayMinus = new PosButton2();
            dayMinus.AccessibleName = "btnDayMinus";
            dayMinus.Name = "btnDayMinus";
            dayMinus.Click += dayMinus_Click;

            monthPlus = new PosButton2();
            monthPlus.AccessibleName = "btnMonthPlus";
            monthPlus.Name = "btnMonthPlus";
            monthPlus.Click += monthPlus_Click;
            monthMinus = new PosButton2();
            monthMinus.AccessibleName = "btnMonthMinus";
            monthMinus.Name = "btnMonthMinus";
            monthMinus.Click += monthMinus_Click;

            yearPlus = new PosButton2();
            yearPlus.AccessibleName = "btnYearPlus";
            yearPlus.Name = "btnYearPlus";
            yearPlus.Click += yearPlus_Click;
            yearMinus = new PosButton2();
            yearMinus.AccessibleName = "btnYearMinus";
            yearMinus.Name = "btnYearMinus";
            yearMinus.Click += yearMinus_Click;

            tenYearPlus = new PosButton2();
            tenYearPlus.AccessibleName = "btnTenYearPlus";
            tenYearPlus.Name = "btnTenYearPlus";
            tenYearPlus.Click += tenYearPlus_Click;
            tenYearMinus = new PosButton2();
            tenYearMinus.AccessibleName = "btnTenYearMinus";
            tenYearMinus.Name = "btnTenYearMinus";
            tenYearMinus.Click += tenYearMinus_Click;

            hourPlus = new PosButton2();
            hourPlus.AccessibleName = "btnHourPlus";
            hourPlus.Name = "btnHourPlus";
            hourPlus.Click += hourPlus_Click;
            hourMinus = new PosButton2();
            hourMinus.AccessibleName = "btnHourMinus";
            hourMinus.Name = "btnHourMinus";
            hourMinus.Click += hourMinus_Click;

            minutePlus = new PosButton2();
            minutePlus.AccessibleName = "btnMinutePlus";
            minutePlus.Name = "btnMinutePlus";
            minutePlus.Click += minutePlus_Click;
            minuteMinus = new PosButton2();
            minuteMinus.AccessibleName = "btnMinuteMinus";
            minuteMinus.Name = "btnMinuteMinus";
            minuteMinus.Click += minuteMinus_Click;

            secondPlus = new PosButton2();
            secondPlus.AccessibleName = "btnSecondPlus";
            secondPlus.Name = "btnSecondPlus";
            secondPlus.Click += secondPlus_Click;
            secondMinus = new PosButton2();
            secondMinus.AccessibleName = "btnSecondMinus";
            secondMinus.Name = "btnSecondMinus";
            secondMinus.Click += secondMinus_Click;
            // Must run before the array initialisers below, because it creates weekPlus and
            // weekMinus and sets buttonCount to 8; earlier, the arrays would hold null week
            // buttons.
            WeekInit();

            plusButtons = new PosButton2[]
            {
                dayPlus,
                monthPlus,
                tenYearPlus,
                yearPlus,
                hourPlus,
                minutePlus,
                secondPlus,
                weekPlus
            };
            // One bitmap instance is assigned to every up button, the week button included since
            // buttonCount is already 8.
            Bitmap upImage = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxUp, ControlHelper.GetIcon("LineUP.ico").ToBitmap());
            for (int i = 0; i < buttonCount; i++)
            {
                plusButtons[i].Image = upImage;
            }

            // Adds all eight up buttons; their visibility is decided later by ShowHideButtons and
            // the end of OnResize.
            Controls.AddRange(plusButtons);

            minusButtons = new PosButton2[]
            {
                dayMinus,
                monthMinus,
                tenYearMinus,
                yearMinus,
                hourMinus,
                minuteMinus,
                secondMinus,
                weekMinus
            };
            Bitmap downImage = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxDown, ControlHelper.GetIcon("LineDN.ico").ToBitmap());
            for (int i = 0; i < buttonCount; i++)
            {
                minusButtons[i].Image = downImage;
            }

            Controls.AddRange(minusButtons);

            // Sets a 1x1 size floor on every date and time button; WeekInit does the same for the
            // week pair.
            dayPlus.MinimumSize = new Size(1, 1);
            monthPlus.MinimumSize = new Size(1, 1);
            tenYearPlus.MinimumSize = new Size(1, 1);
            yearPlus.MinimumSize = new Size(1, 1);
            hourPlus.MinimumSize = new Size(1, 1);
            minutePlus.MinimumSize = new Size(1, 1);
            secondPlus.MinimumSize = new Size(1, 1);
            dayMinus.MinimumSize = new Size(1, 1);
            monthMinus.MinimumSize = new Size(1, 1);
            tenYearMinus.MinimumSize = new Size(1, 1);
            yearMinus.MinimumSize = new Size(1, 1);
            hourMinus.MinimumSize = new Size(1, 1);
            minuteMinus.MinimumSize = new Size(1, 1);
            secondMinus.MinimumSize = new Size(1, 1);

            // Set on the fields, not the properties, so neither ShowHideButtons nor OnResize runs
            // yet; the final OnResize call lays everything out once.
            showTime = true;
            showDate = true;

            buttonsHeight = 20;
            ButtonBackColor = SystemColors.Control;

            // OnResize replaces both arrays on every call, so these only matter until that first
            // call.
            buttonsLeft = new float[buttonCount];
            buttonsWidth = new float[buttonCount];
            // Formats the label and raises DateChanged; OnResize then assigns Value again, so
            // construction raises it twice.
            Value = DateTime.Now;
            OnResize(null);
        }

        /// <summary>
        /// Creates the week button pair and the week label, and raises buttonCount to 8 so every
        /// loop bounded by buttonCount includes index 7.
        /// </summary>
        public void WeekInit()
        {
            weekPlus = new PosButton2();
            weekPlus.AccessibleName = "btnWeekPlus";
            weekPlus.Name = "btnWeekPlus";
            weekPlus.Click += weekPlus_Click;
            weekMinus = new PosButton2();
            weekMinus.AccessibleName = "btnWeekMinus";
            weekMinus.Name = "btnWeekMinus";
            weekMinus.Click += weekMinus_Click;

            weekPlus.MinimumSize = new Size(1, 1);
            weekMinus.MinimumSize = new Size(1, 1);
            
            buttonCount = 8;
            
            weekLabel = new Label();
            weekLabel.BackColor = SystemColors.Window;
            weekLabel.BorderStyle = BorderStyle.Fixed3D;
            weekLabel.TextAlign = ContentAlignment.MiddleCenter;
            // weekCounter is still 0 here, so the label starts at "0".
            weekLabel.Text = WeekCounter.ToString();
            Controls.Add(weekLabel);
        }


        /// <summary>
        /// Changing it reruns ShowHideButtons and OnResize, which moves the date label right to
        /// make room for the 80-pixel week label.
        /// </summary>
        [Category("Appearance")]
        [Description("Show week selectors")]
        public bool ShowWeek
        {
            get
            {
                return showWeek;
            }
            set
            {
                showWeek = value;
                ShowHideButtons();
                OnResize(null);
            }
        }

        /// <summary>
        /// Read only by CalculateDayChange, so setting it moves nothing until the next week click;
        /// it is compared with the Monday-based 1 to 7 numbers from GetValueFromDayOfWeek.
        /// </summary>
        [Category("Behavior")]
        [Description("Define Start day of week. 0=feature off, 1=Monday, ... 7=Sunday")]
        public int WeekStart
        {
            get
            {
                return weekStart;
            }
            set
            {
                weekStart = value;
            }
        }

        /// <summary>
        /// Setting it refreshes the week label and reruns OnResize, which also reassigns Value and
        /// so raises DateChanged.
        /// </summary>
        [Browsable(false)]
        public int WeekCounter
        {
            get
            {
                return weekCounter;
            }
            set
            {
                weekCounter = value;
                weekLabel.Text = weekCounter.ToString();
                OnResize(null);
            }
        }

        [Category("Appearance")]
        [Description("Show and edit the time part of the date")]
        public bool ShowTime
        {
            get
            {
                return showTime;
            }
            set
            {
                // Turning time off forces ShowDate on through its property, which already lays out
                // once; the two calls after it lay out again.
                showTime = value;
                if (!showTime)
                    ShowDate = true;
                ShowHideButtons();
                OnResize(null);
            }
        }

        [Category("Appearance")]
        [Description("Show and edit the date part of the date")]
        public bool ShowDate
        {
            get
            {
                return showDate;
            }
            set
            {
                // While time is hidden the date cannot be hidden, so a false value is turned into
                // true here without notice.
                if (!showTime)
                    value = true;
                showDate = value;
                ShowHideButtons();
                OnResize(null);
            }
        }

        [Category("Appearance")]
        [Description("Set date endianness")]
        public static DateEndiannessType DateEndianness
        {
            get
            {
                return dateEndianness;
            }
            set
            {
                dateEndianness = value;
            }
        }

        [Category("Appearance")]
        [Description("Set time format")]
        public static TimeFormats TimeFormat
        {
            get
            {
                return timeFormat;
            }
            set
            {
                timeFormat = value;
            }
        }

        /// <summary>
        /// The same height is used for the row above and the row below, and both labels get Height
        /// - 2 * ButtonsHeight.
        /// </summary>
        [Category("Appearance")]
        [Description("The height of the increment/decrement buttons")]
        public int ButtonsHeight
        {
            get
            {
                return buttonsHeight;
            }
            set
            {
                buttonsHeight = value;
                OnResize(null);
            }
        }

        /// <summary>
        /// Applies one color to both the date and week labels; the getter reads only the date
        /// label.
        /// </summary>
        [Category("Appearance")]
        [Description("The background color of the date label")]
        public Color LabelBackColor
        {
            get
            {
                return dateLabel.BackColor;
            }
            set
            {
                dateLabel.BackColor = value;
                weekLabel.BackColor = value;
            }
        }

        /// <summary>
        /// The getter reads dayPlus alone; the setter covers all eight pairs, week pair included,
        /// so after setting it every button reports the same color.
        /// </summary>
        [Category("Appearance")]
        [Description("The background color of increment/decrement buttons")]
        public Color ButtonBackColor
        {
            get
            {
                return dayPlus.BackColor;
            }
            set
            {
                for (int i = 0; i < buttonCount; i++)
                {
                    plusButtons[i].BackColor = value;
                    minusButtons[i].BackColor = value;
                }
            }
        }

        /// <summary>
        /// Date buttons follow ShowDate, time buttons ShowTime and the week pair ShowWeek. OnResize
        /// ends by setting the same visibility through the arrays, so either path gives the same
        /// result.
        /// </summary>
        internal void ShowHideButtons()
        {
            dayPlus.Visible = monthPlus.Visible = tenYearPlus.Visible = yearPlus.Visible = 
                dayMinus.Visible = monthMinus.Visible = tenYearMinus.Visible = yearMinus.Visible = ShowDate;
            hourPlus.Visible = minutePlus.Visible = secondPlus.Visible = 
                hourMinus.Visible = minuteMinus.Visible = secondMinus.Visible = ShowTime;
            weekPlus.Visible = weekMinus.Visible = ShowWeek;
        }

        /// <summary>
        /// Lays out both labels and all buttons from the current size, font and format settings.
        /// Several setters call it directly with null, and e is not read.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Reassigning Value refreshes the label text for the current flags and raises
            // DateChanged; with ShowTime off it also drops the stored time, because the getter
            // returns only the date.
            Value = Value;

            int width;
            int dateWidth;
            int visibleButtonsCount;

            using (Graphics g = dateLabel.CreateGraphics())
            {
                // Width of one digit in the label font; every button position and width below is
                // scaled from it.
                width = (int)g.MeasureString("0", dateLabel.Font).Width;

                // New arrays on each call, because the loop below overwrites them in place with
                // pixel values and reused arrays would scale numbers that are already scaled.
                // Width factors are in digit units: 2 for most fields, 2.3 for ten years and 1 for
                // year.
                buttonsLeft = new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f, 6.0f, 7.0f, 8.0f };
                buttonsWidth = new float[] { 2.0f, 2.0f, 2.3f, 1.0f, 2.0f, 2.0f, 2.0f, 2.0f };

                // Default sample width; each branch below replaces it with the sample text that
                // matches the chosen format.
                dateWidth = (int)g.MeasureString("04.01.2004 00:00:00", dateLabel.Font).Width;

                // With ShowWeek, index 7 is placed separately below, so the shared loops stop
                // before it; without it they run over all 8 and the week pair is hidden at the
                // end.
                visibleButtonsCount = ((ShowWeek) ? buttonCount - 1 : buttonCount);

                // The week label takes the leftmost 80 pixels between the button rows and the date
                // label fills the rest.
                if (ShowWeek)
                {
                    weekLabel.Visible = true;
                    weekLabel.Left = 0;
                    weekLabel.Top = buttonsHeight;
                    weekLabel.Width = 80;
                    weekLabel.Height = Height - (buttonsHeight * 2);

                    dateLabel.Left = weekLabel.Left + weekLabel.Width;
                    dateLabel.Top = buttonsHeight;
                    dateLabel.Width = Width - weekLabel.Width;
                    dateLabel.Height = Height - (buttonsHeight * 2);

                    plusButtons[visibleButtonsCount].Top = 0;
                    plusButtons[visibleButtonsCount].Height = buttonsHeight;
                    // Week buttons are centred over the week label. Example: a digit width of 8
                    // gives 0.75 * 8 * 2 = 12 pixels, so Left = 40 - 6 = 34.
                    int buttonWidth = (int)(0.75f * width * buttonsWidth[visibleButtonsCount]);
                    plusButtons[visibleButtonsCount].Left = weekLabel.Width / 2 - buttonWidth / 2;
                    plusButtons[visibleButtonsCount].Width = buttonWidth;

                    minusButtons[visibleButtonsCount].Top = Height - buttonsHeight;
                    minusButtons[visibleButtonsCount].Height = plusButtons[visibleButtonsCount].Height;
                    minusButtons[visibleButtonsCount].Left = plusButtons[visibleButtonsCount].Left;
                    minusButtons[visibleButtonsCount].Width = buttonWidth;
                }
                else
                {
                    weekLabel.Visible = false;
                    dateLabel.Left = 0;
                    dateLabel.Top = buttonsHeight;
                    dateLabel.Width = Width;
                    dateLabel.Height = Height - (buttonsHeight * 2);
                }

                // Each table gives the centre of a field in fortieths of a digit width, measured
                // from the left edge of the centred text, in array index order. MiddleEndian swaps
                // the day and month entries, and BigEndian moves the four date entries to match
                // year-first text.
                if (ShowTime)
                {
                    if ((dateEndianness == DateEndiannessType.LittleEndian) && (timeFormat == TimeFormats._24Hours))
                    {
                        dateWidth = (int)g.MeasureString("04.01.2004 00:00:00", dateLabel.Font).Width;

                        buttonsLeft = new float[] { 36, 105, 186, 238, 291, 359, 426, 0 };
                    }
                    if ((dateEndianness == DateEndiannessType.LittleEndian) && (timeFormat == TimeFormats._AMPM))
                    {
                        dateWidth = (int)g.MeasureString("04.01.2004 12:00:00 AM", dateLabel.Font).Width;

                        buttonsLeft = new float[] { 36, 105, 186, 238, 291, 359, 426, 0 };
                    }
                    if ((dateEndianness == DateEndiannessType.MiddleEndian) && (timeFormat == TimeFormats._24Hours))
                    {
                        dateWidth = (int)g.MeasureString("04.01.2004 00:00:00", dateLabel.Font).Width;

                        buttonsLeft = new float[] { 105, 36, 186, 238, 291, 359, 426, 0 };
                    }
                    if ((dateEndianness == DateEndiannessType.MiddleEndian) && (timeFormat == TimeFormats._AMPM))
                    {
                        dateWidth = (int)g.MeasureString("04.01.2004 12:00:00 AM", dateLabel.Font).Width;

                        buttonsLeft = new float[] { 105, 36, 186, 238, 291, 359, 426, 0 };
                    }
                    if ((dateEndianness == DateEndiannessType.BigEndian) && (timeFormat == TimeFormats._24Hours))
                    {
                        dateWidth = (int)g.MeasureString("04.01.2004 00:00:00", dateLabel.Font).Width;

                        buttonsLeft = new float[] { 222, 157, 48, 105, 291, 359, 426, 0 };
                    }
                    if ((dateEndianness == DateEndiannessType.BigEndian) && (timeFormat == TimeFormats._AMPM))
                    {
                        dateWidth = (int)g.MeasureString("04.01.2004 12:00:00 AM", dateLabel.Font).Width;

                        buttonsLeft = new float[] { 222, 157, 48, 105, 291, 359, 426, 0 };
                    }
                }

                // Date-only tables; the time entries are filled in, but those buttons are hidden.
                if (!ShowTime)
                {
                    dateWidth = (int)g.MeasureString("04.01.2004", dateLabel.Font).Width;

                    if (dateEndianness == DateEndiannessType.LittleEndian)
                    {
                        buttonsLeft = new float[] { 36, 105, 186, 238, 291, 359, 426, 0 };
                    }
                    if (dateEndianness == DateEndiannessType.MiddleEndian)
                    {
                        buttonsLeft = new float[] { 105, 36, 186, 238, 291, 359, 426, 0 };
                    }
                    if (dateEndianness == DateEndiannessType.BigEndian)
                    {
                        buttonsLeft = new float[] { 222, 157, 48, 105, 291, 426, 491, 0 };
                    }
                }

                // Time-only layout overrides the tables chosen above; since ShowDate off implies
                // ShowTime on, the ShowTime block has always run first. The date entries are 0 and
                // those buttons are hidden.
                if (!ShowDate)
                {
                    if (timeFormat == TimeFormats._24Hours)
                    {
                        dateWidth = (int)g.MeasureString("00:00:00", dateLabel.Font).Width;

                        buttonsLeft = new float[] { 0, 0, 0, 0, 35, 95, 156, 0 };
                    }
                    if (timeFormat == TimeFormats._AMPM)
                    {
                        dateWidth = (int)g.MeasureString("12:00:00 AM", dateLabel.Font).Width;

                        buttonsLeft = new float[] { 0, 0, 0, 0, 0, 60, 121, 0 };
                    }
                }
            }

            // Converts to pixels: width = 0.75 * digit width * factor, and left = start of centred
            // text + offset * digit width / 40 - half the width, plus 40 when the week label
            // shifts the date label's centre. Example: Width 400, digit 8, dateWidth 152, no week:
            // day width 12, left = 124 + 7.2 - 6 = 125.2, stored as 125.
            for (int i = 0; i < visibleButtonsCount; i++)
            {
                buttonsWidth[i] = 0.75f * width * buttonsWidth[i];
                buttonsLeft[i] = (0.5f * (Width - dateWidth)) + ((width / 40f) * buttonsLeft[i])
                    - (0.5f * buttonsWidth[i]) + ((ShowWeek) ? weekLabel.Width / 2 : 0);
            }

            // Up buttons sit on the top edge and down buttons on the bottom edge, sharing left and
            // width so each pair lines up vertically.
            for (int i = 0; i < visibleButtonsCount; i++)
            {
                plusButtons[i].Top = 0;
                plusButtons[i].Height = buttonsHeight;
                plusButtons[i].Left = (int)buttonsLeft[i];
                plusButtons[i].Width = (int)buttonsWidth[i];

                minusButtons[i].Top = Height - buttonsHeight;
                minusButtons[i].Height = plusButtons[i].Height;
                minusButtons[i].Left = plusButtons[i].Left;
                minusButtons[i].Width = plusButtons[i].Width;
            }

            // Repeats ShowHideButtons through the arrays. Without ShowWeek the first loop sets
            // index 7 from ShowTime, and the last two lines then override it with ShowWeek.
            for (int i = 4; i < visibleButtonsCount; i++)
            {
                plusButtons[i].Visible = ShowTime;
                minusButtons[i].Visible = ShowTime;
            }
            for (int i = 0; i < 4; i++)
            {
                plusButtons[i].Visible = ShowDate;
                minusButtons[i].Visible = ShowDate;
            }
            plusButtons[buttonCount - 1].Visible = ShowWeek;
            minusButtons[buttonCount - 1].Visible = ShowWeek;
        }

        /// <summary>
        /// The counter moves first and its setter runs OnResize, then the date jumps to the next
        /// WeekStart day, so each week click raises DateChanged twice.
        /// </summary>
        void weekPlus_Click(object sender, EventArgs e)
        {
            WeekCounter++;
            double i = CalculateDayChange(true);
            Value = Value.AddDays(i);
        }
        void weekMinus_Click(object sender, EventArgs e)
        {
            WeekCounter--;
            double i = CalculateDayChange(false);
            Value = Value.AddDays(i);
        }

        /// <summary>
        /// Each step handler reads Value and writes it back through the setter. DateTime's Add
        /// methods throw ArgumentOutOfRangeException past year 1 or 9999, and month or year steps
        /// clamp the day, so 31 January plus one month gives the last day of February.
        /// </summary>
        void dayPlus_Click(object sender, EventArgs e)
        {
            Value = Value.AddDays(1);
        }

        void dayMinus_Click(object sender, EventArgs e)
        {
            Value = Value.AddDays(-1);
        }

        void monthPlus_Click(object sender, EventArgs e)
        {
            Value = Value.AddMonths(1);
        }

        void monthMinus_Click(object sender, EventArgs e)
        {
            Value = Value.AddMonths(-1);
        }

        /// <summary>
        /// Ten-year step; 29 February lands on 28 February when the target year is not a leap year.
        /// </summary>
        void tenYearPlus_Click(object sender, EventArgs e)
        {
            Value = Value.AddYears(10);
        }
        void tenYearMinus_Click(object sender, EventArgs e)
        {
            Value = Value.AddYears(-10);
        }

        void yearPlus_Click(object sender, EventArgs e)
        {
            Value = Value.AddYears(1);
        }

        void yearMinus_Click(object sender, EventArgs e)
        {
            Value = Value.AddYears(-1);
        }

        void hourPlus_Click(object sender, EventArgs e)
        {
            Value = Value.AddHours(1);
        }

        void hourMinus_Click(object sender, EventArgs e)
        {
            Value = Value.AddHours(-1);
        }

        void minutePlus_Click(object sender, EventArgs e)
        {
            Value = Value.AddMinutes(1);
        }

        void minuteMinus_Click(object sender, EventArgs e)
        {
            Value = Value.AddMinutes(-1);
        }

        void secondPlus_Click(object sender, EventArgs e)
        {
            Value = Value.AddSeconds(1);
        }

        void secondMinus_Click(object sender, EventArgs e)
        {
            Value = Value.AddSeconds(-1);
        }

        /// <summary>
        /// A tap on the upper third of the label steps up, on the lower third steps down, and on
        /// the middle third does nothing. Example: height 60 gives up for Y &lt; 20 and down for Y
        /// &gt; 40.
        /// </summary>
        void label_MouseDown(object sender, MouseEventArgs e)
        {
            int direction;

            if (e.Y < dateLabel.Height / 3)
            {
                direction = 1;
            }
            else if (e.Y > dateLabel.Height * 2 / 3)
            {
                direction = -1;
            }
            else
            {
                return;
            }

            // Finds the first pixel column from OnResize that contains the tap X and applies that
            // field's step; index 7, the week column, falls to default and does nothing.
            for (int i = 0; i < buttonCount; i++)
            {
                if ((e.X >= buttonsLeft[i]) && (e.X <= buttonsLeft[i] + buttonsWidth[i]))
                {
                    switch (i)
                    {
                        case 0: Value = Value.AddDays(direction); return;
                        case 1: Value = Value.AddMonths(direction); return;
                        case 2: Value = Value.AddYears(10 * direction); return;
                        case 3: Value = Value.AddYears(direction); return;
                        // Time columns respond only while ShowTime is on.
                        case 4:
                            if (!ShowTime)
                                return;
                            Value = Value.AddHours(direction);
                            return;
                        case 5:
                            if (!ShowTime)
                                return;
                            Value = Value.AddMinutes(direction);
                            return;
                        case 6:
                            if (!ShowTime)
                                return;
                            Value = Value.AddSeconds(direction);
                            return;
                        default:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the signed day count to the next (plus) or previous (minus) WeekStart day; for
        /// WeekStart 1 to 7, a value already on that day moves a full week. With WeekStart 1,
        /// Wednesday (3) gives 7 - 3 + 1 = 5 forward and -(3 - 1) = -2 back, and Monday gives 7 and
        /// -7. With WeekStart 0, Wednesday gives +4 and -3.
        /// </summary>
        double CalculateDayChange(bool datePlus = true)
        {
            double change = 7;
            double result;
            DayOfWeek dowActual = Value.DayOfWeek;
            int valueDayOfWeek = GetValueFromDayOfWeek(dowActual);
            if (datePlus)
            {
                if (WeekStart > valueDayOfWeek)
                    result = WeekStart - valueDayOfWeek;
                else
                    result = change - valueDayOfWeek + WeekStart;
            }
            else
            {
                if (WeekStart >= valueDayOfWeek)
                    result = change - WeekStart + valueDayOfWeek;
                else
                    result = valueDayOfWeek - WeekStart;

                result = result * (-1);
            }
            return result;
        }

        /// <summary>
        /// Maps DayOfWeek, where Sunday is 0, to 1 for Monday through 7 for Sunday so it can be
        /// compared with WeekStart; the initial 1 is returned only for a value outside the enum.
        /// </summary>
        int GetValueFromDayOfWeek(DayOfWeek dow)
        {
            int result = 1;
            switch (dow)
            {
                case DayOfWeek.Monday: result = 1; break;
                case DayOfWeek.Tuesday: result = 2; break;
                case DayOfWeek.Wednesday: result = 3; break;
                case DayOfWeek.Thursday: result = 4; break;
                case DayOfWeek.Friday: result = 5; break;
                case DayOfWeek.Saturday: result = 6; break;
                case DayOfWeek.Sunday: result = 7; break;
            }
            return result;
        }

        /// <summary>
        /// Field order of the displayed date: LittleEndian dd.MM.yyyy, MiddleEndian MM.dd.yyyy and
        /// BigEndian yyyy.MM.dd, as formatted by the Value setter.
        /// </summary>
        public enum DateEndiannessType
        {
            LittleEndian,
            MiddleEndian,
            BigEndian
        }

        /// <summary>
        /// _24Hours shows the hour with HH; _AMPM shows it with hh followed by AM or PM.
        /// </summary>
        public enum TimeFormats
        {
            _24Hours,
            _AMPM
        }
    }
}
