/*
 * Lays out a grid of PosButton2 keys inside a panel, restyles them from database records, and lets
 * the user rearrange them by drag and drop. CreateKeys must run first: it computes the cell
 * boundary arrays and stores the column count, start number and gap. AssignKeyProperties,
 * ButtonSizes and MakeVisible use these to turn a key number back into a row and column. Clicks
 * are forwarded through KeyClick. A drag from one key onto another is reported through
 * KeyDragDrop, with the Ctrl key choosing copy over move.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Admin.Server;
using QUAVORIX.Messaging;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraEditors;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Extensions;


namespace QUAVORIX.Admin
{
    public class ButtonGrid : Panel
    {
        public delegate void ClickEvent(ButtonGrid sender, PosButton2 button);
        public delegate void DragDropEvent(PosButton2 dragButton, PosButton2 dropButton, bool copy);
        public event ClickEvent KeyClick;
        public event DragDropEvent KeyDragDrop;

        public bool MoveResizeEnabled
        {
            get { return moveResizeEnabled; }
            set { moveResizeEnabled = value; }
        }

        /// <summary>
        /// Compared with the language_id field of a record's translation sub-table in
        /// AssignKeyProperties, so set it before that call to get translated key text.
        /// </summary>
        public int LanguageID;

        /// <summary>
        /// Cell boundaries in pixels: column j spans buttonsLeft[j] to buttonsLeft[j + 1], and the
        /// last entry equals the panel width at creation time; buttonsTop works the same way for
        /// rows.
        /// </summary>
        private int[] buttonsTop, buttonsLeft;
        /// <summary>
        /// gridColumns stays zero until CreateKeys has run, so the key-number division in the other
        /// methods fails before then.
        /// </summary>
        private int gridColumns, gridRows, buttonDistance, startNumFrom;
        private bool moveResizeEnabled = true;

        /// <summary>
        /// Dead zone around the last mouse-down point; Rectangle.Empty means no drag is pending.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;

        public ButtonGrid()
        {
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Macht die Tasten auf der Maske
        /// </summary>
        /// <param name="rows">Zeilen</param>
        /// <param name="columns">Spalten</param>
        public void CreateKeys(int rows, int columns, int buttonDistance, int startNumFrom)
        {
            // Each array has one more entry than there are cells, because every cell needs both
            // its start and end boundary.
            buttonsTop = new int[rows + 1];
            buttonsLeft = new int[columns + 1];

            // Boundaries are built from the right and bottom edges inward, and each step removes
            // lastWidth / i, the integer share of the space left for the remaining i cells, so
            // rounding leftovers land in the leftmost cells. For Width 100 and 3 columns: [3]=100,
            // then 100-33=67, then 67-33=34, then 34-34=0, giving widths 34, 33 and 33 before the
            // gap is taken off.
            int lastWidth = Width;
            for (int i = columns; i > 0; i--)
            {
                buttonsLeft[i] = lastWidth;
                lastWidth = lastWidth - (lastWidth / i);
            }
            buttonsLeft[0] = 0;
            int lastHeight = Height;
            for (int i = rows; i > 0; i--)
            {
                buttonsTop[i] = lastHeight;
                lastHeight = lastHeight - (lastHeight / i);
            }
            buttonsTop[0] = 0;

            // Keys are numbered row by row from startNumFrom and stored in Tag; with 4 columns and
            // startNumFrom 1, the key in row 1, column 2 is number 7.
            int keynum = startNumFrom;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    PosButton2 button = new PosButton2();
                    button.Tag = keynum;
                    button.Top = buttonsTop[i];
                    // Subtracting buttonDistance puts the gap on the right and bottom of each
                    // cell, so the first row and column start flush at 0.
                    button.Height = buttonsTop[i + 1] - buttonsTop[i] - buttonDistance;
                    button.Left = buttonsLeft[j];
                    button.Width = buttonsLeft[j + 1] - buttonsLeft[j] - buttonDistance;
                    button.AllowDrop = true;
                    button.Click += button_Click;
                    button.MouseDown += button_MouseDown;
                    button.MouseUp += button_MouseUp;
                    button.MouseMove += button_MouseMove;
                    button.DragEnter += button_DragEnter;
                    button.DragDrop += button_DragDrop;

                    // Every child added here is a PosButton2, which MakeVisible relies on when it
                    // casts each control in Controls.
                    Controls.Add(button);
                    keynum++;
                }
            }
            // These fields are written only after the loop, and the other methods read them, so
            // CreateKeys must come before AssignKeyProperties, ButtonSizes and MakeVisible.
            gridColumns = columns;
            gridRows = rows;
            this.buttonDistance = buttonDistance;
            this.startNumFrom = startNumFrom;
        }

        /// <summary>
        /// Applies one database record to a key. The record's colors, text, font and image are used
        /// only when both setGraphicalAttributes and showGraphics are true; any other combination
        /// gives plain black-on-white text from text_lookup.
        /// </summary>
        public void AssignKeyProperties(PosButton2 button, DbDataRecord record, DbDataTable bitmaps, bool showGraphics, bool setGraphicalAttributes, string translationsTableName)
        {
            if (setGraphicalAttributes)
            {
                // Maps the key number back to its cell: with startNumFrom 1 and 4 columns, key 7
                // gives offset 6, row 1, column 2.
                int keynum = button.GetKeyNum() - startNumFrom;
                int row = keynum / gridColumns;
                int col = keynum % gridColumns;

                // Resets the button to a single cell measured from its current Left and Top, then
                // makes the keys to the right, below and diagonally below-right visible again. For
                // the last row, row + 1 yields a number no key has, and MakeVisible then changes
                // nothing.
                button.Width = buttonsLeft[col + 1] - button.Left - buttonDistance;
                MakeVisible(row, col + 1, true);

                button.Height = buttonsTop[row + 1] - button.Top - buttonDistance;
                MakeVisible(row + 1, col, true);
                MakeVisible(row + 1, col + 1, true);
            }

            // The previous image is kept so it can be disposed at the end once it has been
            // replaced.
            System.Drawing.Image oldImage = button.Image;
            if (showGraphics && setGraphicalAttributes)
            {
                button.ForeColor = ColorsHelper.GetColor(record["fg_color"]);
                button.BackColor = ColorsHelper.GetColor(record["bg_color"]);

                string text = record["key_text"].ToString();
                // Translated text replaces key_text only when the record has a sub-table with this
                // name containing a row whose language_id equals LanguageID.
                if (record.TablesCount > 0 && !string.IsNullOrEmpty(translationsTableName))
                {
                    DbDataTable tblSubTranslations = record.GetTable(translationsTableName);
                    if (tblSubTranslations != null)
                    {
                        DbDataRecord recordLookupTranslation = tblSubTranslations.GetRecordByFieldValue("language_id", LanguageID);
                        if (recordLookupTranslation != null)
                        {
                            text = recordLookupTranslation["key_text"].ToString();
                        }
                    }
                }
                button.Text = text;
                // Enum.Parse throws when font_attributes is not a FontStyle name or number.
                button.Font = FontEx.Create(record["font_name"].ToString(), Convert.ToSingle(record["font_size"]), (FontStyle)Enum.Parse(typeof(FontStyle), record["font_attributes"].ToString()));
                if (record["bitmap_id"] is System.DBNull)
                {
                    button.Image = null;
                    button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                }
                else
                {
                    DbDataRecord bitmap = bitmaps.GetRecordByID(Convert.ToInt32(record["bitmap_id"]));
                    // new Bitmap copies the table's image, so the button holds its own instance
                    // that the disposal at the end can free; a missing bitmap record leaves the
                    // button without an image.
                    button.Image = (bitmap?["IMAGE"] is Bitmap image) ? new Bitmap(image) : null;
                    button.ImagePosition = (ImgPosition)Enum.Parse(typeof(ImgPosition), record["bitmap_position"].ToString());
                }

            }
            else
            {
                button.ForeColor = System.Drawing.Color.Black;
                button.BackColor = System.Drawing.Color.White;
                button.Text = record["text_lookup"].ToString();
                button.Font = new System.Drawing.Font("Arial narrow", 9F);
                button.Image = null;
                button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
            // Only an image that is no longer shown is disposed, so the one still on the button
            // stays usable.
            if (oldImage != null && oldImage != button.Image)
                oldImage.Dispose();
        }

        /// <summary>
        /// Finds the key whose number matches the row and column by a linear search, stops at the
        /// first match, and does nothing when no key matches.
        /// </summary>
        private void MakeVisible(int row, int column, bool visibility)
        {
            int keynum = startNumFrom + column + row * gridColumns;
            for (int i = 0; i < Controls.Count; i++)
            {
                var button = (PosButton2)Controls[i];
                if (button.GetKeyNum() == keynum)
                {
                    button.Visible = visibility;
                    return;
                }
            }
        }

        /// <summary>
        /// Gives the single-cell size for a key number from the same boundaries and gap as
        /// CreateKeys, whatever the button's current size is.
        /// </summary>
        public void ButtonSizes(int buttonNum, out int width, out int height)
        {
            buttonNum = buttonNum - startNumFrom;
            int row = buttonNum / gridColumns;
            int col = buttonNum % gridColumns;

            width = buttonsLeft[col + 1] - buttonsLeft[col] - buttonDistance;
            height = buttonsTop[row + 1] - buttonsTop[row] - buttonDistance;
        }

        private void button_Click(object sender, EventArgs e)
        {
            if (KeyClick != null)
                KeyClick(this, (PosButton2)sender);
        }
        private void button_MouseDown(object sender, MouseEventArgs e)
        {
            // Remember the point where the mouse down occurred. The DragSize indicates
            // the size that the mouse can move before a drag event should be started.                
            Size dragSize = SystemInformation.DragSize;

            // Create a rectangle using the DragSize, with the mouse position being
            // at the center of the rectangle.
            dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                                e.Y - (dragSize.Height / 2)), dragSize);
        }
        private void button_MouseUp(object sender, MouseEventArgs e)
        {
            dragBoxFromMouseDown = Rectangle.Empty;
        }
        /// <summary>
        /// A drag starts only after the pointer leaves the dead zone set on mouse-down. The zone is
        /// cleared first, so one press starts at most one drag, even when MoveResizeEnabled is
        /// false and no drag happens. The button itself is the drag data, which button_DragDrop
        /// reads back by type.
        /// </summary>
        private void button_MouseMove(object sender, MouseEventArgs e)
        {
            if ((dragBoxFromMouseDown != Rectangle.Empty) && !dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                dragBoxFromMouseDown = Rectangle.Empty;
                if (MoveResizeEnabled)
                    ((PosButton2)sender).DoDragDrop(sender, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Shows the copy cursor while Ctrl is held over a key, otherwise the move cursor.
        /// </summary>
        private void button_DragEnter(object sender, DragEventArgs e)
        {
            if ((e.KeyState & 8) > 0) //ctrl key
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.Move;
        }

        private void button_DragDrop(object sender, DragEventArgs e)
        {
            PosButton2 dragButton = (PosButton2)e.Data.GetData(typeof(PosButton2));
            PosButton2 dropButton = (PosButton2)sender;

            // Ignores drops whose data holds no PosButton2, so GetData returns null, and drops of
            // a key onto itself; the copy flag comes from the key state at the moment of the drop.
            if (dragButton != null && dragButton != dropButton && KeyDragDrop != null)
                KeyDragDrop(dragButton, dropButton, (e.KeyState & 8) > 0); //ctrl key
        }
    }
}
