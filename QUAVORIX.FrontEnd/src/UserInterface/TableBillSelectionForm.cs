/*
 * Lets the user pick one bill number of a table from a modal, borderless grid of buttons, and
 * returns that number, or 0 when the dialog closes without a choice. SelectBill creates the form
 * and keeps it in the static frm so CloseForm can end the dialog from elsewhere. It then runs
 * SetupForm to build the grid, shows the form modally, reads selectedBill and disposes the form.
 * SetupForm lists the default bill numbers followed by any higher numbers found in the suspended
 * data, then colors, decorates or hides each button from that data and the caller's flags. Each
 * bill button's click stores its number in selectedBill and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

using QUAVORIX.FrontEnd;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public class TableBillSelectionForm : Form
    {
        #region UI elements
        Panel pnlHeader;
        Label lblHeaderText;
        PosButton2 btnClose;
        Panel pnlTools;
        System.ComponentModel.IContainer components;
        Panel pnlBills;
        #endregion

        /// <summary>
        /// Bill number that SelectBill returns; it stays 0 (the field default) unless a bill button
        /// is clicked, and btnClose_Click and CloseForm set it back to 0.
        /// </summary>
        private int selectedBill;
        /// <summary>
        /// Holds the form only while SelectBill is running, so CloseForm has something to close; it
        /// is null otherwise, and a second SelectBill call running at the same time would replace
        /// it.
        /// </summary>
        private static TableBillSelectionForm frm;

        /// <summary>
        /// Pairs a bill number with the text shown on its button; SetupForm builds one per grid
        /// cell, in display order.
        /// </summary>
        class ButtonElement
        {
            public readonly int BillNum;
            public readonly string Text;
            public ButtonElement(int billNum, string text)
            {
                this.BillNum = billNum;
                this.Text = text;
            }
        }

        public TableBillSelectionForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableBillSelectionForm));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblHeaderText = new System.Windows.Forms.Label();
            this.pnlTools = new System.Windows.Forms.Panel();
            this.btnClose = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.pnlBills = new System.Windows.Forms.Panel();
            this.pnlHeader.SuspendLayout();
            this.pnlTools.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlHeader.Controls.Add(this.lblHeaderText);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(454, 48);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblHeaderText
            // 
            this.lblHeaderText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderText.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(39)))), ((int)(((byte)(98)))));
            this.lblHeaderText.Location = new System.Drawing.Point(8, 8);
            this.lblHeaderText.Name = "lblHeaderText";
            this.lblHeaderText.Size = new System.Drawing.Size(436, 32);
            this.lblHeaderText.TabIndex = 0;
            this.lblHeaderText.Text = Trl.T("Please select bill");
            this.lblHeaderText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlTools
            // 
            this.pnlTools.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTools.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTools.Controls.Add(this.btnClose);
            this.pnlTools.Location = new System.Drawing.Point(358, 48);
            this.pnlTools.Name = "pnlTools";
            this.pnlTools.Size = new System.Drawing.Size(96, 133);
            this.pnlTools.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.ButtonFillMode = QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2.FillModes.FillColor;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DisplaySkinCheckbox = false;
            this.btnClose.DoubleClickToClick = true;
            this.btnClose.DrawFocusRectangle = false;
            this.btnClose.DrawInvalid = false;
            this.btnClose.DrawPushed = false;
            this.btnClose.DrawShadow = false;
            this.btnClose.ForcedParent = null;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.InvertedColors = false;
            this.btnClose.Location = new System.Drawing.Point(6, 56);
            this.btnClose.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 72);
            this.btnClose.TabIndex = 1;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlBills
            // 
            this.pnlBills.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBills.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlBills.Location = new System.Drawing.Point(0, 48);
            this.pnlBills.Name = "pnlBills";
            this.pnlBills.Size = new System.Drawing.Size(360, 133);
            this.pnlBills.TabIndex = 2;
            // 
            // TableBillSelectionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(456, 182);
            this.Controls.Add(this.pnlBills);
            this.Controls.Add(this.pnlTools);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TableBillSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TableBillSelectionForm";
            this.pnlHeader.ResumeLayout(false);
            this.pnlTools.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Linear search that returns the first record whose BillNum matches, or null when the bill
        /// has no suspended data, which SetupForm treats as a free bill.
        /// </summary>
        private DbSuspendedTable GetSuspendedData(int billNum, List<DbSuspendedTable> suspendedData)
        {
            foreach (DbSuspendedTable data in suspendedData)
            {
                if (data.BillNum == billNum)
                    return data;
            }
            return null;
        }

        private void SetupForm(TableDisplayDataContainer table, List<DbSuspendedTable> suspendedTableData, DbOperator operatorDb,
            bool hideFreeBills, bool hideClosedBills, bool hideCannotWorkBills, HideOccupiedBillsModes hideOccupiedBills,
                Color freeBillColor, Color usedBillColorCanWork, Color usedBillColorCannotWork, Color notServedColor, Color lockedTableColor, bool showDishToServe)
        {
            // Default bills are numbered from 1 to DefaultBillsNum, so 3 gives buttons 1, 2, 3.
            List<ButtonElement> buttons = new List<ButtonElement>();
            for (int i = 1; i <= table.TableData.DefaultBillsNum; ++i)
            {
                ButtonElement element = new ButtonElement(i, i.ToString());
                buttons.Add(element);
            }

            // Suspended bills numbered above the defaults get extra buttons after them, sorted
            // ascending; with defaults 1 to 3 and suspended bills 7 and 5, the order is 1, 2, 3,
            // 5, 7. Suspended bills at or below the default count already have a button.
            List<int> additional = new List<int>();
            foreach (DbSuspendedTable data in suspendedTableData)
            {
                if (data.BillNum > table.TableData.DefaultBillsNum)
                {
                    additional.Add(data.BillNum);
                }
            }
            if (additional.Count > 0)
            {
                additional.Sort();
                foreach (int additionalNum in additional)
                {
                    ButtonElement element = new ButtonElement(additionalNum, additionalNum.ToString());
                    buttons.Add(element);
                }
            }
            // The number of cells drawn comes from BillsCount, not from the length of the buttons
            // list, and is capped at 70 to match the 10-column by 7-row cell size computed below.
            int itemCount = table.BillsCount;

            if (itemCount > 70)
                itemCount = 70;
            int rows;
            int columns;
            UserInterfaceHelper.GetRowsColumns(itemCount, out rows, out columns);
            // Each cell is a tenth of the usable width and a seventh of the usable height, minus 3
            // px of spacing; an area of 1024x768 with 96-wide tools and a 48-high header gives w =
            // 908/10 - 3 = 87 and h = 700/7 - 3 = 97.
            int w = (UserInterfaceHelper.ApplicationArea.Width - 20 - pnlTools.Width) / 10;
            int h = (UserInterfaceHelper.ApplicationArea.Height - pnlHeader.Height - 20) / 7;
            h -= 3;
            w -= 3;

            // The height uses h+3 per row, and the rows are also placed at h+3 spacing,
            // so each row fits a button h high.
            this.ClientSize = new Size(10 + columns * (w + 3) + pnlTools.Width, pnlHeader.Height + 20 + rows * (h + 3));
            // Centers the form around the current pointer position.
            UserInterfaceHelper.MousePosition = Control.MousePosition;
            UserInterfaceHelper.CenterWindowByMouse(this);

            // The three icons are loaded once per call and combined per button below.
            var preprintBitmap = ControlHelper.GetBitmap("TableBillFormImages.PreprintDone.png", System.Reflection.Assembly.GetExecutingAssembly());
            var closingBitmap = ControlHelper.GetBitmap("TableBillFormImages.ClosingToBeConfirmed.png", System.Reflection.Assembly.GetExecutingAssembly());
            var dishToServeBitmap = ControlHelper.GetBitmap("TableBillFormImages.CourseToServe.png", System.Reflection.Assembly.GetExecutingAssembly());


            // Fills the grid row by row, left to right; a hidden button still uses its cell, so
            // later buttons do not shift up and gaps appear.
            int itemNum = 0;
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < columns; ++j)
                {
                    if (itemNum < itemCount)
                    {
                        PosButton2 button = new PosButton2();
                        button.Bounds = new Rectangle(5 + j * (w + 3), 5 + i * (h + 3), w, h);
                        ButtonElement element = buttons[itemNum];
                        // Tag carries the bill number that button_Click hands back.
                        button.Tag = element.BillNum;
                        button.Text = element.Text;
                        button.ButtonFillMode = PosButton2.FillModes.FillColor;
                        button.Font = new Font("Verdana", 10F, FontStyle.Bold);
                        DbSuspendedTable susTable = GetSuspendedData(element.BillNum, suspendedTableData);
                        bool hide = false;
                        // The conditions are checked in order and the first match decides. A bill
                        // awaiting close confirmation is hidden by hideClosedBills before any
                        // occupied-bill mode is checked, and the hiding branches set no color.
                        if (susTable == null)
                        {
                            if (hideFreeBills)
                                hide = true;
                            button.BackColor = freeBillColor;
                        }
                        else if (susTable.ConfirmClosing && hideClosedBills)
                            hide = true;
                        else if (susTable != null && hideOccupiedBills == HideOccupiedBillsModes.HideAllOccupied)
                            hide = true;
                        else if (susTable != null && hideOccupiedBills == HideOccupiedBillsModes.HideOccupiedNotOwned)
                        {
                            // An owned bill in this mode gets the can-work color but no status
                            // icons, because the icon branch below is not reached.
                            if (susTable.CreationOperatorID != operatorDb.ID)
                                hide = true;
                            else
                                button.BackColor = usedBillColorCanWork;
                        }
                        else if (susTable != null && hideOccupiedBills == HideOccupiedBillsModes.HideOnlyReserved && susTable.ArticlesCount == 0)
                            hide = true;
                        else if (QUAVORIX.FrontEnd.TableSelectionLogic.CanOperatorWorkOnBill(table.TableData.ID, operatorDb, susTable))
                        {
                            // Builds one strip image with an icon for each active state:
                            // preprinted, dish to serve (only when showDishToServe is set), and
                            // closing to be confirmed.
                            if (susTable.PreprintCount > 0 || susTable.ConfirmClosing || (susTable.DishToBeServed && showDishToServe))
                            {
                                // The width is the sum of the active icon widths plus 2 px between
                                // neighbours, and the height is that of the tallest icon; three
                                // 16x16 icons would give 16+2+16+2+16 = 52 by 16.
                                int newWidth = 0;
                                int newHeight = 0;
                                if (susTable.PreprintCount > 0)
                                {
                                    newWidth += preprintBitmap.Width;
                                    newHeight = preprintBitmap.Height;
                                }
                                if (susTable.ConfirmClosing)
                                {
                                    newWidth += closingBitmap.Width;
                                    if (closingBitmap.Height > newHeight)
                                        newHeight = closingBitmap.Height;

                                    if (susTable.PreprintCount > 0)
                                        newWidth += 2;
                                }
                                if (susTable.DishToBeServed && showDishToServe)
                                {
                                    newWidth += dishToServeBitmap.Width;
                                    if (dishToServeBitmap.Height > newHeight)
                                        newHeight = dishToServeBitmap.Height;

                                    if (susTable.PreprintCount > 0 || susTable.ConfirmClosing)
                                        newWidth += 2;
                                }

                                System.Drawing.Image bitmap = new Bitmap(newWidth, newHeight);
                                System.Drawing.Graphics dc = System.Drawing.Graphics.FromImage(bitmap);
                                // The icons are drawn in the order preprint, dish to serve,
                                // closing, each followed by a 2 px gap. This still fits the width
                                // above, although the widths were summed in a different order.
                                int xLoc = 0;
                                if (susTable.PreprintCount > 0)
                                {
                                    dc.DrawImage(preprintBitmap, xLoc, 0, new Rectangle(0, 0, preprintBitmap.Width, preprintBitmap.Height), System.Drawing.GraphicsUnit.Pixel);
                                    xLoc = xLoc + preprintBitmap.Width + 2;
                                }
                                if (susTable.DishToBeServed && showDishToServe)
                                {
                                    dc.DrawImage(dishToServeBitmap, xLoc, 0, new Rectangle(0, 0, dishToServeBitmap.Width, dishToServeBitmap.Height), System.Drawing.GraphicsUnit.Pixel);
                                    xLoc = xLoc + dishToServeBitmap.Width + 2;
                                }
                                if (susTable.ConfirmClosing)
                                {
                                    dc.DrawImage(closingBitmap, xLoc, 0, new Rectangle(0, 0, closingBitmap.Width, closingBitmap.Height), System.Drawing.GraphicsUnit.Pixel);
                                }
                                dc.Dispose();
                                button.Image = bitmap;
                                button.ImagePosition = ImgPosition.CenterLeftExtended;

                            }
                            // A bill with no articles gets the locked color first, then a bill
                            // whose not-served timeout has run out gets the not-served color, and
                            // any other bill gets the can-work color.
                            if (susTable.ArticlesCount == 0)
                                button.BackColor = lockedTableColor;
                            else if (table.BillNotServedTimeoutExpired(element.BillNum))
                                button.BackColor = notServedColor;
                            else
                                button.BackColor = usedBillColorCanWork;
                        }
                        else
                        {
                            if (hideCannotWorkBills)
                                hide = true;
                            button.BackColor = usedBillColorCannotWork;
                        }

                        // TableSelectionLogic may override the color; it receives a container
                        // holding only this suspended record, and Transparent marks that no
                        // override was made.
                        if (susTable != null)
                        {
                            System.Drawing.Color color = System.Drawing.Color.Transparent;
                            QUAVORIX.FrontEnd.TableSelectionLogic.CustomiseTableColor(new TableDisplayDataContainer(table.TableData, int.MaxValue) { SuspendedData = { susTable } }, ref color);
                            if (color != System.Drawing.Color.Transparent)
                                button.BackColor = color;
                        }
                        // Text is black when every RGB channel is above 128 and white otherwise,
                        // so (200, 200, 150) gets black and (200, 50, 200) gets white.
                        if (button.BackColor != Color.Empty)
                        {
                            var red = button.BackColor.R;
                            var green = button.BackColor.G;
                            var blue = button.BackColor.B;
                            if (red > 128 && green > 128 && blue > 128)
                            {
                                button.ForeColor = Color.Black;
                            }
                            else
                            {
                                button.ForeColor = Color.White;
                            }
                        }
                        // The click handler is attached to hidden buttons too, but only buttons
                        // added to pnlBills are shown.
                        button.Click += new EventHandler(button_Click);
                        if (!hide)
                            pnlBills.Controls.Add(button);
                        ++itemNum;
                    }
                }
            }
        }
        
        /// <summary>
        /// Chooses which suspended bills SetupForm hides: none, all of them, those created by
        /// another operator, or those with no articles.
        /// </summary>
        public enum HideOccupiedBillsModes
        {
            NoHide,
            HideAllOccupied,
            HideOccupiedNotOwned,
            HideOnlyReserved
        }

        /// <summary>
        /// Colors arrive as 0xRRGGBB integers and are converted by GetColor. Returns the clicked
        /// bill number, or 0 if the dialog was closed with btnClose or CloseForm.
        /// </summary>
        public static int SelectBill(TableDisplayDataContainer table, List<DbSuspendedTable> suspendedTableData, DbOperator operatorDb,
            bool hideFreeBills, bool hideClosedBills, bool hideCannotWorkBills, HideOccupiedBillsModes hideOccupiedBills,
                int freeBillColor, int usedBillColorCanWork, int usedBillColorCannotWork, int notServedColor, int lockedTableColor, bool showDishToServe)
        {

            // frm is set before ShowDialog so CloseForm can reach the open dialog, and it is
            // cleared after disposal so a later CloseForm call does nothing.
            frm = new TableBillSelectionForm();
            frm.SetupForm(table, suspendedTableData, operatorDb, hideFreeBills, hideClosedBills, hideCannotWorkBills, hideOccupiedBills,
                GetColor(freeBillColor), GetColor(usedBillColorCanWork), GetColor(usedBillColorCannotWork), GetColor(notServedColor), GetColor(lockedTableColor), showDishToServe);
            frm.ShowDialog(QUAVORIX.FrontEnd.Coordinator.OwnerForm);
            // ShowDialog blocks until a click handler or CloseForm closes the form, so
            // selectedBill holds its final value here.
            int bill = frm.selectedBill;
            frm.Dispose();
            frm = null;

            return bill;
        }

        /// <summary>
        /// Takes the low 24 bits as red, green and blue with full alpha, so 0xFF8000 gives (255,
        /// 128, 0); any higher bits are dropped.
        /// </summary>
        private static Color GetColor(int color)
        {
            int rgb = Convert.ToInt32(color);
            return Color.FromArgb((rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255);
        }


        /// <summary>
        /// A result of 0 tells SelectBill that no bill was chosen.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            selectedBill = 0;
            this.Close();
        }


        private void button_Click(object sender, EventArgs e)
        {
            selectedBill = Convert.ToInt32(((PosButton2)sender).Tag);
            this.Close();
        }

        /// <summary>
        /// Closes the open bill dialog from outside with 0 as the result; it does nothing when no
        /// SelectBill call is running.
        /// </summary>
        public static void CloseForm()
        {
            if (frm != null)
            {
                frm.selectedBill = 0;
                frm.Close();
            }
        }
    }
}
