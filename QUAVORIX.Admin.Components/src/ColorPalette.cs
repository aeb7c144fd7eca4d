/*
 * Draws a grid of clickable color swatches, five columns by eight rows, inside a DevExpress editor
 * and reports which swatch was pressed. The constructor fills the color table and builds one label
 * per cell. RedrawColors lays out the rows that DisplayedColors selects, and it runs again on
 * every resize and every mode change. A mouse press on a cell raises ColorChosen and moves a gray
 * highlight frame onto the matching swatch. The two bottom rows hold custom colors, which a right
 * click can edit and which, in Shared mode, are read from and written back to the static
 * SharedCustomColors array that every palette uses.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components.Properties;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components

{
    [Obsolete("Please use DevExpress' Color Pick Edit instead")]
    public class ColorPalette : BaseEdit
    {
        #region Constructor

		public ColorPalette()
            : base()
        {
			// The table is indexed [column, row]: rows 0 to 5 hold fixed standard colors, and rows
			// 6 and 7 start as Color.Empty custom slots.
			availableColors = new Color[TotalColumns, TotalRows];

			availableColors[0, 0] = Color.FromArgb(0xff, 0xff, 0xff);
			availableColors[1, 0] = Color.FromArgb(0xff, 0xc0, 0xc0);
			availableColors[2, 0] = Color.FromArgb(0xff, 0xe0, 0xc0);
			availableColors[3, 0] = Color.FromArgb(0xff, 0xff, 0xc0);
			availableColors[4, 0] = Color.FromArgb(0xc0, 0xff, 0xc0);

			availableColors[0, 1] = Color.FromArgb(0xe0, 0xe0, 0xe0);
			availableColors[1, 1] = Color.FromArgb(0xff, 0x80, 0x80);
			availableColors[2, 1] = Color.FromArgb(0xff, 0xc0, 0x80);
			availableColors[3, 1] = Color.FromArgb(0xff, 0xff, 0x80);
			availableColors[4, 1] = Color.FromArgb(0x80, 0xff, 0x80);

			availableColors[0, 2] = Color.FromArgb(0xC0, 0xC0, 0xC0);
			availableColors[1, 2] = Color.FromArgb(0xff, 0x00, 0x00);
			availableColors[2, 2] = Color.FromArgb(0xff, 0x80, 0x00);
			availableColors[3, 2] = Color.FromArgb(0xff, 0xff, 0x00);
			availableColors[4, 2] = Color.FromArgb(0x00, 0xff, 0x00);

			availableColors[0, 3] = Color.FromArgb(0x80, 0x80, 0x80);
			availableColors[1, 3] = Color.FromArgb(0xc0, 0x00, 0x00);
			availableColors[2, 3] = Color.FromArgb(0xc0, 0x40, 0x00);
			availableColors[3, 3] = Color.FromArgb(0XC0, 0XC0, 0x00);
			availableColors[4, 3] = Color.FromArgb(0x00, 0xc0, 0x00);

			availableColors[0, 4] = Color.FromArgb(0x40, 0x40, 0x40);
			availableColors[1, 4] = Color.FromArgb(0x80, 0x00, 0x00);
			availableColors[2, 4] = Color.FromArgb(0x80, 0x40, 0x00);
			availableColors[3, 4] = Color.FromArgb(0x80, 0x80, 0x00);
			availableColors[4, 4] = Color.FromArgb(0x00, 0x80, 0x00);

			availableColors[0, 5] = Color.FromArgb(0x00, 0x00, 0x00);
			availableColors[1, 5] = Color.FromArgb(0x40, 0x00, 0x00);
			availableColors[2, 5] = Color.FromArgb(0x80, 0x40, 0x40);
			availableColors[3, 5] = Color.FromArgb(0x40, 0x40, 0x00);
			availableColors[4, 5] = Color.FromArgb(0x00, 0x40, 0x00);

			availableColors[0, 6] = Color.Empty;
			availableColors[1, 6] = Color.Empty;
			availableColors[2, 6] = Color.Empty;
			availableColors[3, 6] = Color.Empty;
			availableColors[4, 6] = Color.Empty;

			availableColors[0, 7] = Color.Empty;
			availableColors[1, 7] = Color.Empty;
			availableColors[2, 7] = Color.Empty;
			availableColors[3, 7] = Color.Empty;
			availableColors[4, 7] = Color.Empty;

            Name = "ColorPalette";
            // currentColor is the selection frame, a hidden label that ShowSelectedColor makes 2
            // pixels larger than a cell on every side and sends behind it, so only a gray border
            // shows; AutoSizeMode None lets its size be set directly.
            currentColor = new LabelControl();
            Controls.Add(currentColor);
            currentColor.Visible = false;
            currentColor.AutoSizeMode = LabelAutoSizeMode.None;

            colorCells = new LabelControl[TotalColumns, TotalRows];

            for (int r = 0; r < TotalRows; r++)
            {
                for (int c = 0; c < TotalColumns; c++)
                {
                    LabelControl newCell = new LabelControl()
                    {
                        BackColor = availableColors[c, r],
                        BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple,
                        AutoSizeMode = LabelAutoSizeMode.None,
                    };
                    newCell.MouseDown += colorCell_MouseDown;
                    colorCells[c, r] = newCell;
                    // A Tag of true marks a custom slot, and RedrawColors and colorCell_MouseDown
                    // test Tag for null. Every cell of rows 6 and 7 starts empty and so gets the
                    // tag, while no standard cell does.
                    if (availableColors[c, r] == Color.Empty)
                    {
                        newCell.Tag = true;
                    }
                    Controls.Add(newCell);
                }
            }
            // AutoHeight is off so the editor keeps the height it is given, which RedrawColors
            // divides among the rows.
            Properties.AutoHeight = false;
            RedrawColors();
        }
        #endregion

        #region Fields

        private readonly LabelControl[,] colorCells;
        private readonly LabelControl currentColor;
        private readonly Color[,] availableColors;

        private ColorDisplay displayedColors;
        private ColorsMode ccMode;

        #endregion

        #region Properties and Methods

		/// <summary>
		/// Static, so every palette in Shared mode reads and writes the same list. Entry i maps to
		/// custom cell i counted row by row, and entries past the end of the array show as
		/// Color.Empty.
		/// </summary>
		public static Color[] SharedCustomColors { get; set; } = new Color[0];

        static ColorPalette()
        {
            RepositoryItemColorPalette.RegisterColorPalette();
        }

        /// <summary>
        /// Returns the name under which RegisterColorPalette registers this editor together with
        /// RepositoryItemColorPalette.
        /// </summary>
        public override string EditorTypeName
        {
            get
            {
                return RepositoryItemColorPalette.ColorPaletteEditName;
            }
        }

        /// <summary>
        /// Hides all 40 cells, then shows and places the rows of the current mode with 3-pixel
        /// margins and gaps. Each row or column gets an even share of the space still left, so
        /// rounding leftovers fall to the last ones. The finally makes EndUpdate run even if layout
        /// throws.
        /// </summary>
        private void RedrawColors()
        {
            try
            {
                BeginUpdate();

				int sharedCustomColorsIndex = 0;

                int y = ClientSize.Height - 3;
                int rowsMax = DisplayedRows;
                int rowMin = 0;
                int rowMaxOrig = TotalRows;

                // CustomColors shows only rows 6 and 7 and divides the height by the 2 rows from
                // rowMin up to 8; StandardColors stops before row 6 and divides by 6; Both shows
                // and divides by all 8.
                if (DisplayedColors == ColorDisplay.CustomColors)
                {
                    rowMin = TotalRows - CustomColorRows;
                    rowsMax = TotalRows;
                }

                if (DisplayedColors == ColorDisplay.StandardColors)
                {
                    rowMaxOrig = TotalRows - CustomColorRows;
                }

                for (int r = 0; r < TotalRows; r++)
                {
                    for (int c = 0; c < TotalColumns; c++)
                    {
                        colorCells[c, r].Visible = false;
                    }
                }

                for (int r = rowMin; r < rowMaxOrig; r++)
                {
                    int x = ClientSize.Width - 3;
                    for (int c = 0; c < DisplayedColumns; c++)
                    {
                        LabelControl colorCell = colorCells[c, r];
                        colorCell.Visible = true;
                        // With ClientSize 103 by 123 in StandardColors, x starts at 100, so a cell
                        // is 100/5-3 = 17 wide and x drops by 20. y starts at 120, so row 0 is
                        // 120/6-3 = 17 high, then 100/5-3 = 17, and so on down to 20/1-3 = 17.
                        colorCell.Width = x / (DisplayedColumns - c) - 3;
                        colorCell.Height = y / (rowsMax - r) - 3;
						// In Shared mode custom cells take SharedCustomColors entries in row-major
						// order, overwriting both the label and availableColors. This runs only
						// for rows being shown, so StandardColors mode leaves the custom cells
						// unrefreshed.
						if (colorCell.Tag != null && CustomColorsMode == ColorsMode.Shared)
						{
							//render shared custom colors
							Color currentSharedColor = sharedCustomColorsIndex < SharedCustomColors.Length ? SharedCustomColors[sharedCustomColorsIndex] : Color.Empty;
							colorCell.BackColor = currentSharedColor;
							availableColors[c, r] = currentSharedColor;
							sharedCustomColorsIndex++;
						}

                        // Each position chains off the neighbor already placed to the left or
                        // above, so columns and rows must be visited in increasing order.
                        colorCell.Left = c == 0 ? 3 : colorCells[c - 1, r].Right + 3;
                        colorCell.Top = r == rowMin ? 3 : colorCells[c, r - 1].Bottom + 3;

                        x -= colorCell.Width + 3;
                    }

                    y -= colorCells[0, r].Height + 3;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            RedrawColors();
        }

        #region ConrolEvents

        /// <summary>
        /// Any mouse button on any cell raises ColorChosen with that cell's color and the button.
        /// Only a right press on a custom cell while EditCustomColors is set opens the picker
        /// first. Cancelling the picker returns without raising the event.
        /// </summary>
        private void colorCell_MouseDown(object sender, MouseEventArgs e)
        {
            LabelControl cell = sender as LabelControl;

            if (cell == null)
            {
                return;
            }

			Color colorResult;

			if (e.Button == MouseButtons.Right && cell.Tag != null && EditCustomColors)
			{
				using (DevExpress.XtraEditors.ColorPick.Picker.FrmColorPicker frm = new DevExpress.XtraEditors.ColorPick.Picker.FrmColorPicker(null))
				{
					Color color = cell.BackColor;
					if (color == Color.White)
					{
						color = Color.Gray;
					}

					frm.StartPosition = FormStartPosition.CenterParent;

					frm.SelectedColor = color;
					frm.Text = Trl.T("Custom color selection");
					frm.SampleLabel.Text = Trl.T("Sample");
					frm.Icon = Resources.CustomColors;
					Globals.TranslateForm(frm);

					if (frm.ShowDialog() != DialogResult.OK)
					{
						return;
					}

					// The edit is stored in the cell, the availableColors array and, in Shared
					// mode, SharedCustomColors, so the next redraw keeps it.
					cell.BackColor = frm.SelectedColor;
					StoreCustomColor(cell, frm.SelectedColor);
				}
			}
			colorResult = cell.BackColor;
			ColorChosen?.Invoke(this, new ColorChosenEventArgs(colorResult, e.Button));
            // forceShow is false, so the frame only becomes visible when ShowSelection is set.
            ShowSelectedColor(colorResult, false);
		}

		/// <summary>
		/// Finds the cell among the custom rows and records its color; a cell outside those rows is
		/// ignored. In Shared mode the slot is (row - 6) * 5 + column, so row 7, column 2 gives 7,
		/// the same order RedrawColors reads. A shorter array is grown to index + 1, and
		/// SharedCustomColors is replaced by a new array, not changed in place.
		/// </summary>
		private void StoreCustomColor(LabelControl cell, Color color)
		{
			for (int r = TotalRows - CustomColorRows; r < TotalRows; r++)
			{
				for (int c = 0; c < TotalColumns; c++)
				{
					if (colorCells[c, r] != cell)
					{
						continue;
					}
					availableColors[c, r] = color;
					if (CustomColorsMode == ColorsMode.Shared)
					{
						int index = (r - (TotalRows - CustomColorRows)) * TotalColumns + c;
						Color[] shared = new Color[Math.Max(SharedCustomColors.Length, index + 1)];
						SharedCustomColors.CopyTo(shared, 0);
						shared[index] = color;
						SharedCustomColors = shared;
					}
					return;
				}
			}
		}
        #endregion

        [Category("QUAVORIX Admin")]
        [Description("Determine if the the custom colors can be edited or not.")]
        [DefaultValue(false)]
		public bool EditCustomColors { get; set; }

        [Category("QUAVORIX Admin")]
        [Description("Determine if the the selected color is highlighted")]
        [DefaultValue(false)]
        public bool ShowSelection { get; set; }


        [Category("QUAVORIX Admin")]
        [Description("Determine which colors are displayed inside the control.")]
        [DefaultValue(ColorDisplay.StandardColors)]
        public ColorDisplay DisplayedColors
        {
            get
            {
                return displayedColors;
            }

            set
            {
                if (value != displayedColors)
                {
                    displayedColors = value;
                    RedrawColors();
                }
            }
        }


        [Category("QUAVORIX Admin")]
        [Description("Determine which colors are displayed inside the control.")]
        [DefaultValue(ColorsMode.Local)]
        public ColorsMode CustomColorsMode
        {
            get
            {
                return ccMode;
            }

            set
            {
                if (value != ccMode)
                {
                    ccMode = value;
                    RedrawColors();
                }
            }
        }

        [Description("This event is called when a mouse button is clicked and a color is chosen")]
        public event ColorChosen ColorChosen;

        protected static int TotalColumns
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Returns 2 for CustomColors, 6 for StandardColors and 8 for Both.
        /// </summary>
        public int DisplayedRows
        {
            get
            {
                if (DisplayedColors == ColorDisplay.CustomColors)
                {
                    return CustomColorRows;
                }
                else
                {
                    int rows = TotalRows;
                    if (DisplayedColors == ColorDisplay.StandardColors)
                    {
                        rows -= CustomColorRows;
                    }
                    return rows;
                }
            }
        }

        protected static int TotalRows
        {
            get
            {
                return 8;
            }
        }

        protected static int CustomColorRows
        {
            get
            {
                return 2;
            }
        }

        public int DisplayedColumns
        {
            get
            {
                return TotalColumns;
            }
        }

        public void ShowSelectedColor(Color color)
        {
            ShowSelectedColor(color, true);
        }

        /// <summary>
        /// Hides the frame, then finds the first shown cell, row by row, whose RGB matches. Alpha
        /// is masked off, so Color.Empty, whose ARGB is 0, matches black and any empty custom cell.
        /// The frame moves to the match even when it stays hidden, and it remains hidden when
        /// nothing matches.
        /// </summary>
        public void ShowSelectedColor(Color color, bool forceShow)
        {
            bool colorFound = false;
            currentColor.Visible = false;

            // This scans only the rows that are shown; in custom-only mode those are the custom
            // rows.
            int firstRow = DisplayedColors == ColorDisplay.CustomColors ? TotalRows - CustomColorRows : 0;
            for (int r = firstRow; r < firstRow + DisplayedRows; r++)
            {
                for (int c = 0; c < DisplayedColumns; c++)
                {
                    LabelControl cell = colorCells[c, r];
                    if ((color.ToArgb() & 0xffffff) == (cell.BackColor.ToArgb() & 0xffffff))
                    {
                        currentColor.BackColor = Color.Gray;
                        currentColor.Top = cell.Top - 2;
                        currentColor.Left = cell.Left - 2;
                        currentColor.Width = cell.Width + 4;
                        currentColor.Height = cell.Height + 4;
                        if (forceShow || ShowSelection)
                        {
                            currentColor.Visible = true;
                            currentColor.SendToBack();
                        }

                        colorFound = true;
                        break;
                    }
                }

                if (colorFound)
                {
                    break;
                }
            }
        }

		/// <summary>
		/// Reads the ten custom slots row by row from the cells' current BackColor.
		/// </summary>
		public Color[] CustomColors
		{
			get
			{
				int i = 0;
				Color[] result = new Color[TotalColumns * CustomColorRows];
				for (int r = TotalRows - CustomColorRows; r < TotalRows; r++)
				{
					for (int c = 0; c < DisplayedColumns; c++)
					{
						result[i] = colorCells[c, r].BackColor;
						i++;
					}
				}
				return result;
			}

			// A null value changes nothing. Entries past the tenth are ignored and missing ones
			// become Color.Empty, but in Shared mode the whole array as given becomes
			// SharedCustomColors. No relayout happens here; only the cell colors change.
			set
			{
				if (value == null)
				{
					return;
				}

				int customColorIndex = 0;
				for (int r = TotalRows - CustomColorRows; r < TotalRows; r++)
				{
					for (int c = 0; c < DisplayedColumns; c++)
					{
						Color colorToSet = customColorIndex < value.Length ? value[customColorIndex] : Color.Empty;
						colorCells[c, r].BackColor = colorToSet;
						availableColors[c, r] = colorToSet;
						customColorIndex++;
					}
				}

				if (CustomColorsMode == ColorsMode.Shared)
				{
					SharedCustomColors = value;
				}
			}
		}

		/// <summary>
		/// Parses separator-delimited integers and takes the low 24 bits as RGB with full alpha.
		/// For example "255;;65280" gives opaque blue, then Color.Empty for the empty part, then
		/// opaque green. Null or empty input gives an empty array.
		/// </summary>
		public static Color[] StringToColorList(string palette, char separator = ';')
		{
			if (string.IsNullOrEmpty(palette))
				return new Color[0];
			string[] values = palette.Split(separator);
			Color[] colors = new Color[values.Length];
			for (int i = 0; i<values.Length; ++i)
			{
				if (!string.IsNullOrEmpty(values[i]))
				{
					int rgbVal = SafeConvert.ToInt32(values[i]);
					colors[i] = Color.FromArgb((rgbVal >> 16) & 0xFF, (rgbVal >> 8) & 0xFF, (rgbVal >> 0) & 0xFF);
				}
			}						
			return colors;
		}

		/// <summary>
		/// Hides the base Properties with the typed repository item, and the as cast yields null
		/// for any other item type. Content serialization makes the designer save the item's own
		/// settings.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemColorPalette Properties
        {
            get
            {
                return base.Properties as RepositoryItemColorPalette;
            }
        }
		#endregion

		#region Types
		public enum ColorsMode
		{
			Local,
			Shared
		}

		public enum ColorDisplay
		{
			/// <summary>
			/// Custom is an alias with the same value as CustomColors.
			/// </summary>
			StandardColors, CustomColors, Both, Custom = CustomColors
		}
		#endregion
	}
}
