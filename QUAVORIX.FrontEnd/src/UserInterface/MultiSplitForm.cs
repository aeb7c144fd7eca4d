/*
 * Shows a bill-splitting dialog with one source transaction list on the left and a paged grid of
 * destination bill panels on the right. The caller asks for each transaction's list box through
 * GetTransactionListBox. The first key requested becomes the source panel, and every later new key
 * gets a grid cell and page from SplitFormHelper. Clicks inside a panel reach the delegates the
 * caller assigned through the IMultiSplitForm setters, with the transaction key read from the
 * clicked control's Tag. RedrawListBoxes rebuilds sizes, the current page and visibility whenever
 * the form is shown, paged, refreshed or loses a bill. Continue closes with OK only while the
 * "Main" transaction has items, and Cancel closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using System.Linq;
using System.Reflection;


namespace QUAVORIX.FrontEnd.UserInterface
{
    public class MultiSplitForm : Form, IMultiSplitForm, IObjectResult
    {
        #region Fields

        /// <summary>
        /// Holds the source handler and every destination handler, keyed by transaction key.
        /// Enumeration follows sorted key order, and RedrawListBoxes relies on that order when it
        /// counts bills to find a requested one.
        /// </summary>
        private SortedDictionary<string, ListBoxHandler> transactions = new SortedDictionary<string, ListBoxHandler>();
        /// <summary>
        /// Supplies the grid arithmetic: the column and row counts, the cell and page for each new
        /// bill, the page of a bill index and the row height.
        /// </summary>
        readonly private SplitFormHelper sfHelper;
        private PosButton2 btnMoveBillsLeft;
        private PosButton2 btnMoveBillsRight;
        private Panel pnlButtons;
        private PosButton2 btnFractionate;
        private PosButton2 btnContinue;
        private PosButton2 btnCreateBillsForSeats;
        private PosButton2 btnCancel;
        private Panel pnlDestinationListBoxes;
        private PosButton2 btnDivideIntoBills;
        private PosButton2 btnMoveSeat;
        private PosButton2 btnDelete;
        private PosButton2 btnCreateTransaction;
        private InfoTypesHandler acceptTypesHandler;
        internal Panel pnlSourceListBox;
        /// <summary>
        /// Scroll offset counted in bills. The paging buttons and ScrollListBoxes move it freely,
        /// and RedrawListBoxes clamps it before it is used.
        /// </summary>
        private int firstVisibleTransactionIndex = 0;
        /// <summary>
        /// Current page of destination bills, compared with each handler's splitPageIndex.
        /// RedrawListBoxes keeps it between 1 and the highest page in use.
        /// </summary>
        private int pageIndex = 0;
        private PosButton2 btnBreakupMenu;
        /// <summary>
        /// Used for permission checks in the constructor and for the error message in
        /// btnContinue_Click.
        /// </summary>
        BLogic bLogic;

        //Events
        ListBoxClickEvent VirtualListBoxClick;
        /// <summary>
        /// These delegates are assigned by the caller through the IMultiSplitForm setters and are
        /// called without a null check. A missing delegate therefore raises an exception, which the
        /// surrounding try block logs.
        /// </summary>
        KeyClickEvent VirtualListBoxMouseClick;
        KeyClickEvent VirtualAddGuestClick;
        KeyClickEvent VirtualRemoveGuestClick;
        KeyClickEvent VirtualSelectAllClick;
        KeyClickEvent VirtualSelectTransactionClick;
        /// <summary>
        /// formRefresh and onShow are optional: both are checked for null before they are called.
        /// </summary>
        SimpleEvent formRefresh;
        /// <summary>
        /// Called from the ObjectResult setter with each object that is set.
        /// </summary>
        AddCustomerEvent addCustomer;
        SimpleEvent onShow;
        /// <summary>
        /// Backing value of ObjectResult. It keeps the last object set.
        /// </summary>
        private Object objectResult;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because the permission checks below set Enabled on
        /// buttons that it creates.
        /// </summary>
        public MultiSplitForm(BLogic BL)
        {
            InitializeComponent();
            // The column and row counts set the page size used by all paging arithmetic: xMax *
            // yMax bills per page.
            sfHelper = new SplitFormHelper(BL.DB.SystemParameters.MultiSplitColumns,
                                            BL.DB.SystemParameters.MultiSplitRows);
            // Stored before the permission checks because they call CheckPermission on it.
            bLogic = BL;
            // A button without permission stays on the bar but cannot be clicked. The other bar
            // buttons are not checked here.
            btnFractionate.Enabled = bLogic.CheckPermission("MultisplitFractionate", true);
            btnDivideIntoBills.Enabled = bLogic.CheckPermission("MultisplitDivide", true);
            btnBreakupMenu.Enabled = bLogic.CheckPermission("MultisplitBreakupMenu", true);
        }
        #endregion

        #region Interface Members

        /// <summary>
        /// Returns the bottom button bar panel itself, so any change a caller makes to it shows on
        /// this form.
        /// </summary>
        public Panel GetPanelButton()
        {
            return this.pnlButtons;
        }

        /// <summary>
        /// An empty dictionary gives true. Only bills that hold items must have at least one guest.
        /// A guest label that does not parse counts as 0 and makes the result false.
        /// </summary>
        public bool AreAllGuestSet()
        {
            bool ret = true;
            foreach (KeyValuePair<string, ListBoxHandler> item in transactions)
            {
                if (item.Value.lbTrans.Count > 0)
                {
                    int i;
                    int.TryParse(item.Value.lblGuests.Text, out i);
                    // ret can only change from true to false, and the loop does not stop early, so
                    // every bill is read even after one fails.
                    ret = ret && i > 0;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns -1 for a blank key. If the label text does not parse, TryParse leaves 0. A
        /// non-blank key that is not in the dictionary throws.
        /// </summary>
        public int GetTransactionGuestNumber(string key)
        {
            int ret = -1;
            if (!string.IsNullOrWhiteSpace(key))
            {
                int.TryParse(transactions[key].lblGuests.Text, out ret);
            }
            return ret;
        }

        /// <summary>
        /// Builds the bottom bar of eleven buttons and the two list panels at fixed pixel positions
        /// for a 900 by 568 client area. Only the two paging buttons, Continue and Cancel get Click
        /// handlers here. The others are reached through the IMultiSplitForm properties.
        /// VisibleChanged is wired here, so every show and hide runs a redraw.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MultiSplitForm));
            pnlButtons = new Panel();
            btnDelete = new PosButton2();
            btnCreateTransaction = new PosButton2();
            btnMoveSeat = new PosButton2();
            btnMoveBillsLeft = new PosButton2();
            btnMoveBillsRight = new PosButton2();
            btnDivideIntoBills = new PosButton2();
            btnFractionate = new PosButton2();
            btnCreateBillsForSeats = new PosButton2();
            btnContinue = new PosButton2();
            btnCancel = new PosButton2();
            pnlSourceListBox = new Panel();
            pnlDestinationListBoxes = new Panel();
            btnBreakupMenu = new PosButton2();
            pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            pnlButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlButtons.BackColor = Color.Transparent;
            pnlButtons.Controls.Add(btnBreakupMenu);
            pnlButtons.Controls.Add(btnDelete);
            pnlButtons.Controls.Add(btnCreateTransaction);
            pnlButtons.Controls.Add(btnMoveSeat);
            pnlButtons.Controls.Add(btnMoveBillsLeft);
            pnlButtons.Controls.Add(btnMoveBillsRight);
            pnlButtons.Controls.Add(btnDivideIntoBills);
            pnlButtons.Controls.Add(btnFractionate);
            pnlButtons.Controls.Add(btnCreateBillsForSeats);
            pnlButtons.Controls.Add(btnContinue);
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Location = new Point(1, 510);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(897, 55);
            pnlButtons.TabIndex = 1;
            // 
            // btnDelete
            // 
            btnDelete.Anchor = AnchorStyles.Left;
            btnDelete.CornerRoundedBottomLeft = false;
            btnDelete.CornerRoundedBottomRight = false;
            btnDelete.CornerRoundedTopLeft = false;
            btnDelete.CornerRoundedTopRight = false;
            btnDelete.DialogResult = DialogResult.None;
            btnDelete.DisplaySkinCheckbox = false;
            btnDelete.DoubleClickToClick = true;
            btnDelete.DrawFocusRectangle = false;
            btnDelete.DrawInvalid = false;
            btnDelete.DrawPushed = false;
            btnDelete.DrawShadow = false;
            btnDelete.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            btnDelete.ForcedParent = null;
            btnDelete.Image = (Image)resources.GetObject("btnDelete.Image");
            btnDelete.InvertedColors = false;
            btnDelete.Location = new Point(379, 3);
            btnDelete.MinimumSize = new Size(30, 20);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(65, 50);
            btnDelete.TabIndex = 20;
            btnDelete.TabStop = false;
            // 
            // btnCreateTransaction
            // 
            btnCreateTransaction.Anchor = AnchorStyles.Right;
            btnCreateTransaction.CornerRoundedBottomLeft = false;
            btnCreateTransaction.CornerRoundedBottomRight = false;
            btnCreateTransaction.CornerRoundedTopLeft = false;
            btnCreateTransaction.CornerRoundedTopRight = false;
            btnCreateTransaction.DialogResult = DialogResult.None;
            btnCreateTransaction.DisplaySkinCheckbox = false;
            btnCreateTransaction.DoubleClickToClick = true;
            btnCreateTransaction.DrawFocusRectangle = false;
            btnCreateTransaction.DrawInvalid = false;
            btnCreateTransaction.DrawPushed = false;
            btnCreateTransaction.DrawShadow = false;
            btnCreateTransaction.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            btnCreateTransaction.ForcedParent = null;
            btnCreateTransaction.Image = (Image)resources.GetObject("btnCreateTransaction.Image");
            btnCreateTransaction.InvertedColors = false;
            btnCreateTransaction.Location = new Point(558, 3);
            btnCreateTransaction.MinimumSize = new Size(30, 20);
            btnCreateTransaction.Name = "btnCreateTransaction";
            btnCreateTransaction.Size = new Size(50, 50);
            btnCreateTransaction.TabIndex = 19;
            btnCreateTransaction.TabStop = false;
            // 
            // btnMoveSeat
            // 
            btnMoveSeat.Anchor = AnchorStyles.Left;
            btnMoveSeat.BackColor = Color.Khaki;
            btnMoveSeat.CornerRoundedBottomLeft = false;
            btnMoveSeat.CornerRoundedBottomRight = false;
            btnMoveSeat.CornerRoundedTopLeft = false;
            btnMoveSeat.CornerRoundedTopRight = false;
            btnMoveSeat.DialogResult = DialogResult.None;
            btnMoveSeat.DisplaySkinCheckbox = false;
            btnMoveSeat.DoubleClickToClick = true;
            btnMoveSeat.DrawFocusRectangle = false;
            btnMoveSeat.DrawInvalid = false;
            btnMoveSeat.DrawPushed = false;
            btnMoveSeat.DrawShadow = false;
            btnMoveSeat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnMoveSeat.ForcedParent = null;
            btnMoveSeat.Image = null;
            btnMoveSeat.ImagePosition = ImgPosition.Left;
            btnMoveSeat.InvertedColors = false;
            btnMoveSeat.Location = new Point(215, 3);
            btnMoveSeat.MinimumSize = new Size(30, 20);
            btnMoveSeat.Name = "btnMoveSeat";
            btnMoveSeat.Size = new Size(76, 50);
            btnMoveSeat.TabIndex = 16;
            btnMoveSeat.TabStop = false;
            btnMoveSeat.Text = "Seat ->";
            btnMoveSeat.UseVisualStyleBackColor = false;
            // 
            // btnMoveBillsLeft
            // 
            btnMoveBillsLeft.Anchor = AnchorStyles.Right;
            btnMoveBillsLeft.CornerRoundedBottomLeft = false;
            btnMoveBillsLeft.CornerRoundedBottomRight = false;
            btnMoveBillsLeft.CornerRoundedTopLeft = false;
            btnMoveBillsLeft.CornerRoundedTopRight = false;
            btnMoveBillsLeft.DialogResult = DialogResult.None;
            btnMoveBillsLeft.DisplaySkinCheckbox = false;
            btnMoveBillsLeft.DoubleClickToClick = true;
            btnMoveBillsLeft.DrawFocusRectangle = false;
            btnMoveBillsLeft.DrawInvalid = false;
            btnMoveBillsLeft.DrawPushed = false;
            btnMoveBillsLeft.DrawShadow = false;
            btnMoveBillsLeft.ForcedParent = null;
            btnMoveBillsLeft.Image = (Image)resources.GetObject("btnMoveBillsLeft.Image");
            btnMoveBillsLeft.InvertedColors = false;
            btnMoveBillsLeft.Location = new Point(614, 3);
            btnMoveBillsLeft.MinimumSize = new Size(30, 20);
            btnMoveBillsLeft.Name = "btnMoveBillsLeft";
            btnMoveBillsLeft.Size = new Size(50, 50);
            btnMoveBillsLeft.TabIndex = 9;
            btnMoveBillsLeft.TabStop = false;
            btnMoveBillsLeft.Click += new EventHandler(this.btnMoveBillsLeft_Click);
            // 
            // btnMoveBillsRight
            // 
            btnMoveBillsRight.Anchor = AnchorStyles.Right;
            btnMoveBillsRight.CornerRoundedBottomLeft = false;
            btnMoveBillsRight.CornerRoundedBottomRight = false;
            btnMoveBillsRight.CornerRoundedTopLeft = false;
            btnMoveBillsRight.CornerRoundedTopRight = false;
            btnMoveBillsRight.DialogResult = DialogResult.None;
            btnMoveBillsRight.DisplaySkinCheckbox = false;
            btnMoveBillsRight.DoubleClickToClick = true;
            btnMoveBillsRight.DrawFocusRectangle = false;
            btnMoveBillsRight.DrawInvalid = false;
            btnMoveBillsRight.DrawPushed = false;
            btnMoveBillsRight.DrawShadow = false;
            btnMoveBillsRight.ForcedParent = null;
            btnMoveBillsRight.Image = (Image)resources.GetObject("btnMoveBillsRight.Image");
            btnMoveBillsRight.InvertedColors = false;
            btnMoveBillsRight.Location = new Point(670, 3);
            btnMoveBillsRight.MinimumSize = new Size(30, 20);
            btnMoveBillsRight.Name = "btnMoveBillsRight";
            btnMoveBillsRight.Size = new Size(50, 50);
            btnMoveBillsRight.TabIndex = 10;
            btnMoveBillsRight.TabStop = false;
            btnMoveBillsRight.Click += new EventHandler(this.btnMoveBillsRight_Click);
            // 
            // btnDivideIntoBills
            // 
            btnDivideIntoBills.Anchor = AnchorStyles.Left;
            btnDivideIntoBills.CornerRoundedBottomLeft = false;
            btnDivideIntoBills.CornerRoundedBottomRight = false;
            btnDivideIntoBills.CornerRoundedTopLeft = false;
            btnDivideIntoBills.CornerRoundedTopRight = false;
            btnDivideIntoBills.DialogResult = DialogResult.None;
            btnDivideIntoBills.DisplaySkinCheckbox = false;
            btnDivideIntoBills.DoubleClickToClick = true;
            btnDivideIntoBills.DrawFocusRectangle = false;
            btnDivideIntoBills.DrawInvalid = false;
            btnDivideIntoBills.DrawPushed = false;
            btnDivideIntoBills.DrawShadow = false;
            btnDivideIntoBills.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnDivideIntoBills.ForcedParent = null;
            btnDivideIntoBills.Image = (Image)resources.GetObject("btnDivideIntoBills.Image");
            btnDivideIntoBills.ImagePosition = ImgPosition.Left;
            btnDivideIntoBills.InvertedColors = false;
            btnDivideIntoBills.Location = new Point(113, 3);
            btnDivideIntoBills.MinimumSize = new Size(30, 20);
            btnDivideIntoBills.Name = "btnDivideIntoBills";
            btnDivideIntoBills.Size = new Size(96, 50);
            btnDivideIntoBills.TabIndex = 15;
            btnDivideIntoBills.TabStop = false;
            btnDivideIntoBills.Text = "Divide";
            // 
            // btnFractionate
            // 
            btnFractionate.Anchor = AnchorStyles.Left;
            btnFractionate.CornerRoundedBottomLeft = false;
            btnFractionate.CornerRoundedBottomRight = false;
            btnFractionate.CornerRoundedTopLeft = false;
            btnFractionate.CornerRoundedTopRight = false;
            btnFractionate.DialogResult = DialogResult.None;
            btnFractionate.DisplaySkinCheckbox = false;
            btnFractionate.DoubleClickToClick = true;
            btnFractionate.DrawFocusRectangle = false;
            btnFractionate.DrawInvalid = false;
            btnFractionate.DrawPushed = false;
            btnFractionate.DrawShadow = false;
            btnFractionate.Font = new Font("Arial", 11F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnFractionate.ForcedParent = null;
            btnFractionate.Image = (Image)resources.GetObject("btnFractionate.Image");
            btnFractionate.ImagePosition = ImgPosition.Left;
            btnFractionate.InvertedColors = false;
            btnFractionate.Location = new Point(11, 3);
            btnFractionate.MinimumSize = new Size(30, 20);
            btnFractionate.Name = "btnFractionate";
            btnFractionate.Size = new Size(96, 50);
            btnFractionate.TabIndex = 13;
            btnFractionate.TabStop = false;
            btnFractionate.Text = "Fractionate item";
            // 
            // btnCreateBillsForSeats
            // 
            btnCreateBillsForSeats.Anchor = AnchorStyles.Left;
            btnCreateBillsForSeats.BackColor = Color.Gold;
            btnCreateBillsForSeats.CornerRoundedBottomLeft = false;
            btnCreateBillsForSeats.CornerRoundedBottomRight = false;
            btnCreateBillsForSeats.CornerRoundedTopLeft = false;
            btnCreateBillsForSeats.CornerRoundedTopRight = false;
            btnCreateBillsForSeats.DialogResult = DialogResult.None;
            btnCreateBillsForSeats.DisplaySkinCheckbox = false;
            btnCreateBillsForSeats.DoubleClickToClick = true;
            btnCreateBillsForSeats.DrawFocusRectangle = false;
            btnCreateBillsForSeats.DrawInvalid = false;
            btnCreateBillsForSeats.DrawPushed = false;
            btnCreateBillsForSeats.DrawShadow = false;
            btnCreateBillsForSeats.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCreateBillsForSeats.ForcedParent = null;
            btnCreateBillsForSeats.Image = null;
            btnCreateBillsForSeats.ImagePosition = ImgPosition.Left;
            btnCreateBillsForSeats.InvertedColors = false;
            btnCreateBillsForSeats.Location = new Point(297, 3);
            btnCreateBillsForSeats.MinimumSize = new Size(30, 20);
            btnCreateBillsForSeats.Name = "btnCreateBillsForSeats";
            btnCreateBillsForSeats.Size = new Size(76, 50);
            btnCreateBillsForSeats.TabIndex = 10;
            btnCreateBillsForSeats.TabStop = false;
            btnCreateBillsForSeats.Text = "Seat -> Bills";
            btnCreateBillsForSeats.UseVisualStyleBackColor = false;
            // 
            // btnContinue
            // 
            btnContinue.Anchor = AnchorStyles.Right;
            btnContinue.BackColor = Color.Lime;
            btnContinue.CornerRoundedBottomLeft = false;
            btnContinue.CornerRoundedBottomRight = false;
            btnContinue.CornerRoundedTopLeft = false;
            btnContinue.CornerRoundedTopRight = false;
            btnContinue.DialogResult = DialogResult.None;
            btnContinue.DisplaySkinCheckbox = false;
            btnContinue.DoubleClickToClick = true;
            btnContinue.DrawFocusRectangle = false;
            btnContinue.DrawInvalid = false;
            btnContinue.DrawPushed = false;
            btnContinue.DrawShadow = false;
            btnContinue.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnContinue.ForcedParent = null;
            btnContinue.Image = null;
            btnContinue.ImagePosition = ImgPosition.Left;
            btnContinue.InvertedColors = false;
            btnContinue.Location = new Point(798, 3);
            btnContinue.MinimumSize = new Size(30, 20);
            btnContinue.Name = "btnContinue";
            btnContinue.Size = new Size(96, 50);
            btnContinue.TabIndex = 8;
            btnContinue.TabStop = false;
            btnContinue.Text = "Continue";
            btnContinue.UseVisualStyleBackColor = false;
            btnContinue.Click += new EventHandler(this.btnContinue_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Right;
            btnCancel.BackColor = Color.Red;
            btnCancel.CornerRoundedBottomLeft = false;
            btnCancel.CornerRoundedBottomRight = false;
            btnCancel.CornerRoundedTopLeft = false;
            btnCancel.CornerRoundedTopRight = false;
            btnCancel.DialogResult = DialogResult.None;
            btnCancel.DisplaySkinCheckbox = false;
            btnCancel.DoubleClickToClick = true;
            btnCancel.DrawFocusRectangle = false;
            btnCancel.DrawInvalid = false;
            btnCancel.DrawPushed = false;
            btnCancel.DrawShadow = false;
            btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCancel.ForcedParent = null;
            btnCancel.Image = null;
            btnCancel.ImagePosition = ImgPosition.Left;
            btnCancel.InvertedColors = false;
            btnCancel.Location = new Point(726, 3);
            btnCancel.MinimumSize = new Size(30, 20);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(70, 50);
            btnCancel.TabIndex = 7;
            btnCancel.TabStop = false;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // pnlSourceListBox
            // 
            pnlSourceListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            pnlSourceListBox.BackColor = Color.Transparent;
            pnlSourceListBox.Location = new Point(2, 12);
            pnlSourceListBox.Name = "pnlSourceListBox";
            pnlSourceListBox.Size = new Size(259, 495);
            pnlSourceListBox.TabIndex = 12;
            // 
            // pnlDestinationListBoxes
            // 
            pnlDestinationListBoxes.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom);
            pnlDestinationListBoxes.BackColor = Color.Moccasin;
            pnlDestinationListBoxes.Location = new Point(264, 12);
            pnlDestinationListBoxes.Name = "pnlDestinationListBoxes";
            pnlDestinationListBoxes.Size = new Size(631, 495);
            pnlDestinationListBoxes.TabIndex = 15;
            // 
            // btnBreakupMenu
            // 
            btnBreakupMenu.Anchor = AnchorStyles.Left;
            btnBreakupMenu.CornerRoundedBottomLeft = false;
            btnBreakupMenu.CornerRoundedBottomRight = false;
            btnBreakupMenu.CornerRoundedTopLeft = false;
            btnBreakupMenu.CornerRoundedTopRight = false;
            btnBreakupMenu.DialogResult = DialogResult.None;
            btnBreakupMenu.DisplaySkinCheckbox = false;
            btnBreakupMenu.DoubleClickToClick = true;
            btnBreakupMenu.DrawFocusRectangle = false;
            btnBreakupMenu.DrawInvalid = false;
            btnBreakupMenu.DrawPushed = false;
            btnBreakupMenu.DrawShadow = false;
            btnBreakupMenu.Font = new Font("Arial", 11F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnBreakupMenu.ForcedParent = null;
            btnBreakupMenu.Image = (Image)resources.GetObject("btnBreakupMenu.Image");
            btnBreakupMenu.ImagePosition = ImgPosition.Left;
            btnBreakupMenu.InvertedColors = false;
            btnBreakupMenu.Location = new Point(450, 3);
            btnBreakupMenu.MinimumSize = new Size(30, 20);
            btnBreakupMenu.Name = "btnBreakupMenu";
            btnBreakupMenu.Size = new Size(96, 50);
            btnBreakupMenu.TabIndex = 21;
            btnBreakupMenu.TabStop = false;
            btnBreakupMenu.Text = "Breakup menu";
            // 
            // MultiSplitForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(900, 568);
            this.ControlBox = false;
            this.Controls.Add(pnlDestinationListBoxes);
            this.Controls.Add(pnlSourceListBox);
            this.Controls.Add(pnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "MultiSplitForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.VisibleChanged += new EventHandler(this.SplitterForm_VisibleChanged);
            pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sizing, translation and the skin image are applied here rather than in the constructor.
        /// pnlButtons is widened to match the new bounds.
        /// </summary>
        void IMultiSplitForm.SetupForm()
        {
            // RedrawListBoxes reads Width and Height, so the next redraw lays the bills out for
            // these bounds instead of the designer size.
            Bounds = UserInterfaceHelper.ApplicationArea;

            //Hide background image and skin for the "new bill" button
            btnCreateTransaction.SkipSkinElement(PosButton2.SkinElements.BackgroundImage, true);
            btnCreateTransaction.SkipSkinElement(PosButton2.SkinElements.BackColor, true);
            btnCreateTransaction.SkipSkinElement(PosButton2.SkinElements.Image, true);
            btnCreateTransaction.SkipSkinElement(PosButton2.SkinElements.Text, true);

            // Translation runs after the designer texts are set, so it sees the button captions
            // from InitializeComponent.
            UserInterfaceHelper.TranslateForm(this);

            // Replaces the resource image that InitializeComponent loaded for this button.
            btnFractionate.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Fractionate, SplitterFormResources.GetRightPartially());

            // The bar is anchored left and right, but its width is set directly to follow the new
            // Bounds.
            pnlButtons.Width = Width;

            // Only card and barcode info objects are registered, matching AcceptObject.
            acceptTypesHandler = new InfoTypesHandler();
            acceptTypesHandler.AddType(typeof(CardInfo));
            acceptTypesHandler.AddType(typeof(BarcodeInfo));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Trace.Trc("***  Split button 'Cancel' clicked  ****");
            // On a form shown with ShowDialog, setting DialogResult closes the dialog and returns
            // this value to the caller.
            DialogResult = DialogResult.Cancel;
        }

        public void btnContinue_Click(object sender, EventArgs e)
        {
            Trace.Trc("***  Split button 'Continue' clicked  ****");
            // The dialog can close with OK only while the Main transaction still has items.
            // Otherwise an error is shown and the form stays open.
            if (transactions.FirstOrDefault(y => y.Key == "Main").Value.lbTrans.Count == 0)
            {
                bLogic.MsgError(Trl.T("The Main transaction is empty: unable to continue"));
                return;
            }
            // Reached only when Main has at least one item, so the caller sees OK only for a
            // non-empty Main.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Showing or hiding the form updates the forms stack and redraws, so the layout matches
        /// the form's size at that moment.
        /// </summary>
        private void SplitterForm_VisibleChanged(object sender, EventArgs e)
        {
            UserInterfaceHelper.UpdateFormsStack(this);
            // An empty key forces no bill into view, so the page set by the paging buttons is
            // kept.
            RedrawListBoxes("");
            // onShow runs only when the form becomes visible, not when it is hidden.
            if (Visible && onShow != null)
                onShow();
        }

        /// <summary>
        /// Only selectable items are forwarded. Exceptions from the handler are logged, so they
        /// never escape the UI event.
        /// </summary>
        private void ListBoxControlClick(PosListBoxItem item)
        {
            try
            {
                if (item.Selectable)
                {
                    // The item's till and item IDs are forwarded, not the transaction key, so the
                    // handler identifies the line by itself.
                    VirtualListBoxClick(item.TillID, item.ItemID);
                }
            }
            catch (Exception exception)
            {
                Trace.LogException(exception);
            }
        }

        /// <summary>
        /// The transaction key is carried in the button's Tag, which is set by ListBoxHandler. One
        /// handler therefore serves every bill panel.
        /// </summary>
        private void AddGuestButtonMouseClick(object sender, EventArgs e)
        {
            try
            {
                if (sender is PosButton2)
                {
                    // The Tag must be a string. Any other value makes the cast throw, and the
                    // catch below logs it.
                    String key = (String)((PosButton2)sender).Tag;
                    VirtualAddGuestClick(key);
                }
            }
            catch (Exception exception)
            {
                Trace.LogException(exception);
            }
        }

        /// <summary>
        /// Wired only on destination panels, because the source panel is built with no guest
        /// handlers.
        /// </summary>
        private void RemoveGuestButtonMouseClick(object sender, EventArgs e)
        {
            try
            {
                if (sender is PosButton2)
                {
                    String key = (String)((PosButton2)sender).Tag;
                    VirtualRemoveGuestClick(key);
                }
            }
            catch (Exception exception)
            {
                Trace.LogException(exception);
            }
        }

        /// <summary>
        /// Wired on every panel, the source panel included.
        /// </summary>
        private void SelectAllButtonMouseClick(object sender, EventArgs e)
        {
            try
            {
                if (sender is PosButton2)
                {
                    String key = (String)((PosButton2)sender).Tag;
                    VirtualSelectAllClick(key);
                }
            }
            catch (Exception exception)
            {
                Trace.LogException(exception);
            }
        }

        /// <summary>
        /// Wired on every panel, including the source. The key sent is the one stored on that
        /// panel's button.
        /// </summary>
        private void SelectTransactionMouseClick(object sender, EventArgs e)
        {
            try
            {
                if (sender is PosButton2)
                {
                    String key = (String)((PosButton2)sender).Tag;
                    VirtualSelectTransactionClick(key);
                }
            }
            catch (Exception exception)
            {
                Trace.LogException(exception);
            }
        }

        /// <summary>
        /// The list box Tag holds the transaction key, the same way the buttons do.
        /// </summary>
        private void ListBoxMouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (sender is PosListBox)
                {
                    String key = (String)((PosListBox)sender).Tag;
                    // This handler is attached to the list box MouseDown, so it fires on the
                    // press, not on the release.
                    VirtualListBoxMouseClick(key);
                }
            }
            catch (Exception exception)
            {
                Trace.LogException(exception);
            }
        }

        /// <summary>
        /// For example, with xMax 3 and yMax 2, one press lowers the index by 6 and the page by 1.
        /// On page 1 the page goes to 0 and RedrawListBoxes raises it back to 1.
        /// </summary>
        private void btnMoveBillsLeft_Click(object sender, EventArgs e)
        {
            // One press moves a whole page of xMax * yMax bills. RedrawListBoxes clamps both
            // values back into range.
            firstVisibleTransactionIndex -= sfHelper.xMax * sfHelper.yMax;
            pageIndex--;
            RedrawListBoxes("");
        }

        private void btnMoveBillsRight_Click(object sender, EventArgs e)
        {
            // For example, with 3 columns and 2 rows, the index rises by 6 and the page by 1. On
            // the last page RedrawListBoxes pulls the page back to the highest splitPageIndex.
            firstVisibleTransactionIndex += sfHelper.xMax * sfHelper.yMax;
            pageIndex++;
            RedrawListBoxes("");
        }

        /// <summary>
        /// Lays out the Main (source) column and the current page of destination bills. The layout
        /// is rebuilt from scratch on every call, so it can follow any change to the set of
        /// transactions or the page.
        /// </summary>
        private void RedrawListBoxes(string grantVisibleTransactionKey)
        {
            // With nothing to lay out, the method returns before formRefresh, so subscribers are
            // not notified.
            if (transactions == null || transactions.Count == 0)
                return;

            // The view holds one source column plus at most xMax destination columns. For example,
            // with xMax 3 and 6 transactions, 4 columns share the width.
            int transactionsPerView = transactions.Count;

            if (transactions.Count > sfHelper.xMax + 1)
                transactionsPerView = sfHelper.xMax + 1;

            // The bottom 70 pixels of the form height are left out of the space handed to
            // sfHelper.Height.
            int availableHeight = Height - 70;
            // The 50 and 10 reserve margins and the gap between the two panels. For example, a
            // form 900 wide with 4 columns gives (900 - 60) / 4 = 210 per column.
            int width = (Width - 50 - 10) / transactionsPerView;
            // The row height depends on the total count, the source transaction included, not only
            // on the bills of the current page.
            int height = sfHelper.Height(transactions.Count, availableHeight);

            if (transactions.Count > (sfHelper.xMax * sfHelper.yMax + 1))
            {
                pnlSourceListBox.Left = 2;
            }

            // The cap keeps columns from growing too wide when there are only a few bills.
            if (width > 400)
            {
                width = 400;
            }

            //Find the index of the needed transaction
            int grantedIndex = -1;
            // The index counts only non-Main keys in the dictionary's sorted order, so the first
            // destination bill is 1. It stays 0 when no key is requested, which skips the shifting
            // below.
            grantedIndex = 0;
            if (!string.IsNullOrWhiteSpace(grantVisibleTransactionKey))
            {
                foreach (string key in transactions.Keys)
                {
                    if (!key.Equals("Main"))
                    {
                        grantedIndex++;
                        // If the requested key is not found, the loop runs to the end and
                        // grantedIndex is the number of non-Main keys, which points at the last
                        // bill in sorted order.
                        if (key == grantVisibleTransactionKey)
                        {
                            break;
                        }
                    }
                }
            }

            //If the requested transaction is not currently visible, nor the next on the right side or the next on the left side
            //Shift the display so that the transaction is visible
            if (grantedIndex > 0)
            {
                // A page holds xMax * yMax bills. The first visible index is moved just far enough
                // that the requested bill falls inside the window.
                if (grantedIndex < firstVisibleTransactionIndex)
                {
                    firstVisibleTransactionIndex = grantedIndex;
                }
                else if (grantedIndex > (firstVisibleTransactionIndex + sfHelper.xMax * sfHelper.yMax))
                {
                    // For example, with 3 columns, 2 rows, a first index of 0 and a requested
                    // index of 8, 8 is beyond 0 + 6, so the first index becomes 8 - 6 = 2.
                    firstVisibleTransactionIndex = grantedIndex - sfHelper.xMax * sfHelper.yMax;
                }
                else if ((firstVisibleTransactionIndex + sfHelper.xMax * sfHelper.yMax) > transactions.Count - 1)
                {
                    // For example, with 8 transactions, a page of 6 and a first index of 2, the
                    // window ends at 8, past the last index 7, so the first index becomes 8 - 6 -
                    // 1 = 1.
                    firstVisibleTransactionIndex = transactions.Count - sfHelper.xMax * sfHelper.yMax - 1;
                }
            }

            //Update pageIndex based on current layout
            if (grantedIndex > 0)
            {
                // A requested bill overrides the page chosen by the scroll buttons.
                pageIndex = sfHelper.Page(grantedIndex);
            }

            // The upper clamp runs before the lower one, so pageIndex ends at 1 or more even when
            // no bill has a page.
            int lastPage = transactions.Values.Max(h => h.splitPageIndex);
            if (pageIndex > lastPage)
            {
                pageIndex = lastPage;
            }

            if (pageIndex < 1)
            {
                pageIndex = 1;
            }

            //Validate firstVisibleTransactionIndex
            if (firstVisibleTransactionIndex < 0)
            {
                // A negative offset, for example after the left button on the first page, is
                // raised to 0.
                firstVisibleTransactionIndex = 0;
            }
            else if (firstVisibleTransactionIndex > transactions.Count - sfHelper.xMax * sfHelper.yMax)
            {
                firstVisibleTransactionIndex = transactions.Count - 1;
            }

            // Setup layout changes
            pnlDestinationListBoxes.SuspendLayout();
            pnlSourceListBox.SuspendLayout();
            // The form and both list panels are suspended before any panel is touched, so no
            // layout runs until every size and position is final.
            SuspendLayout();

            // Every destination panel is hidden first. The loop below then shows only those whose
            // splitPageIndex matches the current page, so bills from other pages never stay on
            // screen.
            foreach (string key in transactions.Keys)
            {
                ListBoxHandler handler;
                // The key comes from the dictionary's own keys, so this lookup always succeeds. It
                // only fetches the handler.
                if (transactions.TryGetValue(key, out handler))
                {
                    handler.pnlListBox.SuspendLayout();

                    if (handler.pnlListBox.Parent != pnlSourceListBox)
                    {
                        handler.pnlListBox.Visible = false;
                    }
                }
            }

            // The source column gets exactly one column width.
            pnlSourceListBox.Width = width;
            // For example, with 4 columns of 210, the destination panel is 3 * 210 = 630 wide.
            pnlDestinationListBoxes.Width = (transactionsPerView - 1) * width;
            // Centres the source and destination panels as a pair, with a 10-pixel gap between
            // them.
            pnlSourceListBox.Left = (Width - pnlSourceListBox.Width - pnlDestinationListBoxes.Width - 10) / 2;
            // The destination panel starts 10 pixels to the right of the source panel's right
            // edge.
            pnlDestinationListBoxes.Left = pnlSourceListBox.Right + 10;

            foreach (string key in transactions.Keys)
            {
                ListBoxHandler handler;
                if (transactions.TryGetValue(key, out handler))
                {
                    // The 2-pixel reduction leaves a visible gap between neighbouring bill panels.
                    handler.pnlListBox.Width = width - 2;
                    // The height reduction leaves the same 2-pixel gap between rows as between
                    // columns.
                    handler.pnlListBox.Height = height - 2;

                    // The source panel is docked and always shown. It has no grid coordinates, so
                    // it must skip the paging check.
                    if (handler.pnlListBox.Parent == pnlSourceListBox)
                    {
                        handler.pnlListBox.Left = 0;
                        handler.pnlListBox.Visible = true;
                        continue;
                    }
                    // Bills on other pages are skipped, so they keep the hidden state set by the
                    // first loop.
                    if (handler.splitPageIndex == pageIndex)
                    {
                        // The coordinates are grid cells, not pixels. They are scaled by the
                        // current column width and row height.
                        handler.pnlListBox.Left = handler.coordinates.X * width;
                        handler.pnlListBox.Top = handler.coordinates.Y * height;
                        handler.pnlListBox.Visible = true;
                    }
                }
            }

            // Layout is resumed in the reverse order of suspension, after all sizes and positions
            // are set, so each panel lays out only once.
            foreach (string key in transactions.Keys)
            {
                ListBoxHandler handler;
                if (transactions.TryGetValue(key, out handler))
                {
                    handler.pnlListBox.ResumeLayout();
                }
            }

            pnlDestinationListBoxes.ResumeLayout();
            pnlSourceListBox.ResumeLayout();
            ResumeLayout();

            // The subscriber is optional, so it is invoked only when one has been assigned.
            if (formRefresh != null)
                formRefresh();
        }

        /// <summary>
        /// Highlights a single transaction panel. An unknown key leaves the current highlight
        /// unchanged.
        /// </summary>
        void IMultiSplitForm.SelectListBox(string transactionKey)
        {
            // An unknown key returns before any panel is reset. A null key makes ContainsKey
            // throw.
            if (!transactions.ContainsKey(transactionKey))
            {
                return;
            }
            // Every panel, the source included, loses its highlight before the chosen one is
            // marked.
            foreach (ListBoxHandler handler in transactions.Values)
            {
                handler.pnlListBox.BackColor = Color.Transparent;
                handler.pnlListBox.BorderStyle = BorderStyle.None;
            }

            Color clr = this.BackColor;
            // The skin colour, when set, takes precedence over the form's own BackColor.
            if (SkinHelper.BackgroundColor1 != null)
            {
                // The skin value is read as a packed ARGB integer.
                clr = Color.FromArgb((int)SkinHelper.BackgroundColor1);
            }

            // Rough brightness test: R + G + B + 2A is compared with 640. Opaque white gives 765 +
            // 510 = 1275, which selects IndianRed. Opaque black gives 510, which selects
            // MistyRose, so the highlight contrasts with the skin background.
            if ((clr.R + clr.G + clr.B + (clr.A * 2)) > (256 * 2 + 128)) //Rough estimate
            {
                transactions[transactionKey].pnlListBox.BackColor = Color.IndianRed;
            }
            else
            {
                transactions[transactionKey].pnlListBox.BackColor = Color.MistyRose;
            }
            // The sunken border also marks the selection, and the next call resets it with all the
            // others.
            transactions[transactionKey].pnlListBox.BorderStyle = BorderStyle.Fixed3D;
        }

        void IMultiSplitForm.RefreshForm(String grantVisibleTransactionKey)
        {
            // Only forwards the key, so a blank key redraws without moving the view.
            RedrawListBoxes(grantVisibleTransactionKey);
        }

        /// <summary>
        /// The panel is hidden before it is removed, because it stays in its container's Controls.
        /// The redraw then re-lays out the remaining bills.
        /// </summary>
        void IMultiSplitForm.RemoveTransaction(string transactionKey)
        {
            ListBoxHandler handler;
            if (transactions.TryGetValue(transactionKey, out handler))
            {
                handler.pnlListBox.Visible = false;
                transactions.Remove(transactionKey);
            }
            // The redraw runs even when the key was not present.
            RedrawListBoxes("");
        }

        /// <summary>
        /// The first key ever requested becomes the source list. It fills pnlSourceListBox and gets
        /// no guest buttons, because null add and remove handlers make mandatoryGuests false. Every
        /// later new key becomes a destination bill. An existing key just returns its list box.
        /// </summary>
        IPosListBox IMultiSplitForm.GetTransactionListBox(string transactionKey, out bool isNew)
        {
            ListBoxHandler handler = null;
            isNew = false;

            if (transactions.Count == 0)
            {
                // The source panel starts at the origin and gets no guest handlers, so its plus
                // and minus buttons are hidden.
                handler = new ListBoxHandler(new Point(0, 0), pnlSourceListBox, transactionKey,
                            new ClickEvent(ListBoxControlClick),
                            new MouseEventHandler(ListBoxMouseClick),
                            null,
                            null,
                            new EventHandler(SelectAllButtonMouseClick),
                            new EventHandler(SelectTransactionMouseClick));
                // Docking makes the panel fill pnlSourceListBox, so RedrawListBoxes only sets its
                // size and left edge, never a grid position.
                handler.pnlListBox.Dock = DockStyle.Fill;
                transactions[transactionKey] = handler;
                isNew = true;
            }
            else if (!transactions.TryGetValue(transactionKey, out handler))
            {
                int page;
                // Grid placement and page come from the first slot, counted from 1, whose cell
                // no destination bill holds, so a cell left by a removed bill is taken again.
                int slot = 1;
                Point coordinates = sfHelper.Next(slot, out page);
                while (transactions.Values.Any(h => h.pnlListBox.Parent != pnlSourceListBox
                                                && h.splitPageIndex == page && h.coordinates == coordinates))
                {
                    // Slots are tried in order until one has a cell and page that no destination
                    // bill holds. For example, if the cells of slots 1 and 2 are taken, the loop
                    // returns slot 3's cell and page.
                    coordinates = sfHelper.Next(++slot, out page);
                }

                handler = new ListBoxHandler(coordinates, pnlDestinationListBoxes, transactionKey,
                            new ClickEvent(ListBoxControlClick),
                            new MouseEventHandler(ListBoxMouseClick),
                            new EventHandler(AddGuestButtonMouseClick),
                            new EventHandler(RemoveGuestButtonMouseClick),
                            new EventHandler(SelectAllButtonMouseClick),
                            new EventHandler(SelectTransactionMouseClick));
                // The constructor uses the cell only as the panel's first Location. It is stored
                // here so RedrawListBoxes can scale it and the free-slot search can compare it.
                handler.coordinates = coordinates;
                handler.splitPageIndex = page;
                transactions[transactionKey] = handler;
                isNew = true;
            }
            // For a key that already exists, handler comes from TryGetValue and isNew stays false.
            if (handler != null && handler.lbTrans != null)
            {
                return handler.lbTrans;
            }
            return null;
        }

        /// <summary>
        /// Returns null for an unknown key instead of throwing.
        /// </summary>
        ILabel IMultiSplitForm.GetTransactionLblTotal(string transactionKey)
        {
            ListBoxHandler handler = null;
            if (transactions.TryGetValue(transactionKey, out handler))
            {
                if (handler != null && handler.lblTotal != null)
                {
                    return handler.lblTotal;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for an unknown key, while GetTransactionGuestNumber throws for one.
        /// </summary>
        ILabel IMultiSplitForm.GetTransactionLblGuests(string transactionKey)
        {
            ListBoxHandler handler = null;
            if (transactions.TryGetValue(transactionKey, out handler))
            {
                if (handler != null && handler.lblGuests != null)
                {
                    return handler.lblGuests;
                }
            }
            return null;
        }

        /// <summary>
        /// The bar buttons are exposed through IPosButton. This form attaches no Click handler to
        /// this one, or to the breakup, fractionate, seat, divide and delete buttons.
        /// </summary>
        IPosButton IMultiSplitForm.btnCreateTransaction
        {
            get { return btnCreateTransaction; }
        }

        IPosButton IMultiSplitForm.btnBreakupMenu
        {
            get { return btnBreakupMenu; }
        }

        IPosButton IMultiSplitForm.btnFractionateItem
        {
            get { return btnFractionate; }
        }

        IPosButton IMultiSplitForm.btnMoveSeat
        {
            get { return btnMoveSeat; }
        }

        IPosButton IMultiSplitForm.btnCreateSeatsBills
        {
            get { return btnCreateBillsForSeats; }
        }

        IPosButton IMultiSplitForm.btnDivideIntoBills
        {
            get { return btnDivideIntoBills; }
        }

        /// <summary>
        /// Each setter replaces the stored delegate rather than adding to it, so only the last one
        /// assigned is called.
        /// </summary>
        ListBoxClickEvent IMultiSplitForm.ListBoxClick
        {
            set { VirtualListBoxClick = value; }
        }

        KeyClickEvent IMultiSplitForm.ListBoxMouseClick
        {
            set { VirtualListBoxMouseClick = value; }
        }

        KeyClickEvent IMultiSplitForm.AddGuestClick
        {
            set { VirtualAddGuestClick = value; }
        }

        KeyClickEvent IMultiSplitForm.RemoveGuestClick
        {
            set { VirtualRemoveGuestClick = value; }
        }

        KeyClickEvent IMultiSplitForm.SelectAllClick
        {
            set { VirtualSelectAllClick = value; }
        }
        KeyClickEvent IMultiSplitForm.SelectTransactionClick
        {
            set { VirtualSelectTransactionClick = value; }
        }

        /// <summary>
        /// The two scroll buttons already page the view through their own Click handlers, so any
        /// handler a caller adds runs in addition to that paging.
        /// </summary>
        IPosButton IMultiSplitForm.btnScrollListBoxLeft
        {
            get { return btnMoveBillsLeft; }
        }

        IPosButton IMultiSplitForm.btnScrollListBoxRight
        {
            get { return btnMoveBillsRight; }
        }

        IPosButton IMultiSplitForm.btnDelete
        {
            get { return btnDelete; }
        }

        /// <summary>
        /// The scroll amount is not checked here. RedrawListBoxes clamps the resulting index.
        /// </summary>
        void IMultiSplitForm.ScrollListBoxes(int scroll)
        {
            // For example, a scroll of -1 on offset 0 gives -1, which the redraw raises back to 0.
            firstVisibleTransactionIndex += scroll;
            RedrawListBoxes("");
        }

        /// <summary>
        /// The stored delegate is called at the end of every redraw that has at least one
        /// transaction.
        /// </summary>
        SimpleEvent IMultiSplitForm.FormRefresh
        {
            set { formRefresh = value; }
        }

        AddCustomerEvent IMultiSplitForm.AddCustomer
        {
            set { addCustomer = value; }
        }

        SimpleEvent IMultiSplitForm.OnShow
        {
            set { onShow = value; }
        }

        /// <summary>
        /// Tests the types directly and does not consult acceptTypesHandler. Both accept the same
        /// two types.
        /// </summary>
        public bool AcceptObject(Object o)
        {
            if (o is CardInfo || o is BarcodeInfo)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Setting a result immediately forwards it to the addCustomer subscriber, so a subscriber
        /// must be assigned before any object is set.
        /// </summary>
        public Object ObjectResult
        {
            get
            {
                return objectResult;
            }
            set
            {
                objectResult = value;
                addCustomer(objectResult);
            }
        }
        #endregion Interface Members

        #region Nested Classes

        /// <summary>
        /// Builds and owns the controls of one bill panel: the seat label, the guest box, the item
        /// list, the total, and the selection buttons. Every control is tagged or named with the
        /// transaction key.
        /// </summary>
        public class ListBoxHandler
        {
            #region Fields

            // Main container panel
            internal Panel pnlListBox;
            /// <summary>
            /// The guest group box holds the minus button, the count label and the plus button.
            /// </summary>
            internal GroupBox gbGuests;
            internal PosButton2 btnAddGuests;
            internal PosButton2 btnRemoveGuests;
            internal PosLabel lblGuests;
            internal PosLabel lblSeat; // Seat label
            internal PosListBox lbTrans; // List box main control
            internal PosLabel lblTotal; // Total label
            internal PosButton2 btnSelectAll; // Select all button
            internal PosButton2 btnSelectTransaction; // Select transaction button

            /// <summary>
            /// Grid cell and page assigned when the panel was created. RedrawListBoxes uses them to
            /// place and show the panel.
            /// </summary>
            internal Point coordinates;
            /// <summary>
            /// Stays 0 for the source panel, because only destination handlers have it set. The
            /// page comparison never matches 0, since pageIndex is at least 1.
            /// </summary>
            internal int splitPageIndex;

            #endregion

            #region Public Methods

            public ListBoxHandler(Point position, Panel container, String transactionKey, ClickEvent listBoxClick,
                MouseEventHandler listBoxMouseClick,
                EventHandler addGuestClick, EventHandler removeGuestClick,
                EventHandler selectAllClick,
                EventHandler selectTransactionClick)
            {
                // The guest +/- buttons are shown only when both handlers are supplied. The source
                // panel passes neither.
                bool mandatoryGuests = (addGuestClick != null && removeGuestClick != null);

                // Every control is created before the container is suspended and filled.
                pnlListBox = new Panel();

                gbGuests = new GroupBox();
                btnAddGuests = new PosButton2();
                btnRemoveGuests = new PosButton2();
                lblGuests = new PosLabel();

                lblSeat = new PosLabel();

                lbTrans = new PosListBox();

                lblTotal = new PosLabel();
                btnSelectAll = new PosButton2();
                btnSelectTransaction = new PosButton2();

                // Layout is suspended while all controls are added and sized, then resumed at the
                // end of the constructor.
                container.SuspendLayout();
                // 
                // container
                // 
                container.Controls.Add(pnlListBox);
                // 
                // pnlListBox
                // 
                pnlListBox.Controls.Add(gbGuests);
                // The panel is added to the container before its children are placed, so
                // container.Height below already gives the size the children are laid out against.
                pnlListBox.Controls.Add(lbTrans);
                pnlListBox.Controls.Add(lblTotal);
                pnlListBox.Controls.Add(btnSelectAll);
                pnlListBox.Controls.Add(btnSelectTransaction);
                pnlListBox.Controls.Add(lblSeat);
                pnlListBox.Location = position;
                // Control names end with the transaction key, so panels of different bills are
                // told apart by name.
                pnlListBox.Name = "pnlListBox" + transactionKey.ToString();
                // Sizes are provisional. RedrawListBoxes sets the real width and height, and the
                // anchors resize the children.
                pnlListBox.Size = new Size(200, container.Height);
                // 
                // lblSeat
                // 
                lblSeat.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                lblSeat.BackColor = Color.Transparent;
                lblSeat.BorderStyle = BorderStyle.None;
                lblSeat.Font = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
                lblSeat.ForeColor = Color.Black;
                lblSeat.Location = new Point(1, 15);
                lblSeat.Name = "lblSeat" + transactionKey.ToString();
                lblSeat.Size = new Size(100, 35);
                lblSeat.TabIndex = 5;
                // The seat label shows the translated transaction key, not a separate caption.
                lblSeat.Text = Trl.T(transactionKey);
                lblSeat.TextAlign = ContentAlignment.MiddleLeft;
                // 
                // gbGuests
                // 
                gbGuests.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                gbGuests.BackColor = Color.Transparent;
                gbGuests.Controls.Add(btnAddGuests);
                gbGuests.Controls.Add(btnRemoveGuests);
                gbGuests.Controls.Add(lblGuests);
                gbGuests.Location = new Point(100, 1);
                gbGuests.Name = "gbGuests" + transactionKey.ToString();
                gbGuests.Size = new Size(100, 60);
                gbGuests.TabIndex = 15;
                gbGuests.TabStop = false;
                gbGuests.Text = Trl.T("Guests");
                // 
                // btnAddGuests
                // 
                btnAddGuests.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                btnAddGuests.ButtonFillMode = PosButton2.FillModes.KeepIconSize;
                btnAddGuests.DialogResult = DialogResult.None;
                btnAddGuests.DisplaySkinCheckbox = false;
                btnAddGuests.DoubleClickToClick = true;
                btnAddGuests.DrawFocusRectangle = false;
                btnAddGuests.DrawInvalid = false;
                btnAddGuests.DrawPushed = false;
                btnAddGuests.DrawShadow = false;
                btnAddGuests.DrawBorders = false;
                // The skin must not paint this button, so the white background set next stays.
                btnAddGuests.SkipSkinElement(PosButton2.SkinElements.BackgroundImage, true);
                btnAddGuests.SkipSkinElement(PosButton2.SkinElements.BackColor, true);
                btnAddGuests.SkipSkinElement(PosButton2.SkinElements.Image, true);
                btnAddGuests.SkipSkinElement(PosButton2.SkinElements.Text, true);
                btnAddGuests.BackColor = Color.White;
                btnAddGuests.SkipSkinElement(PosButton2.SkinElements.Image, true);
                btnAddGuests.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Point, 0);
                btnAddGuests.ForcedParent = null;
                btnAddGuests.Image = null;
                btnAddGuests.InvertedColors = false;
                btnAddGuests.Location = new Point(56, 15);
                btnAddGuests.MinimumSize = new Size(40, 40);
                btnAddGuests.Name = "btnGetGuests" + transactionKey.ToString();
                btnAddGuests.Size = new Size(40, 40);
                btnAddGuests.TabIndex = 16;
                btnAddGuests.TabStop = false;
                btnAddGuests.Text = "+";
                // The click handler reads the transaction key back from this Tag.
                btnAddGuests.Tag = transactionKey;
                if (addGuestClick != null)
                {
                    btnAddGuests.Click += addGuestClick;
                }
                // Without both guest handlers, the plus button stays hidden even though it is
                // created and placed.
                btnAddGuests.Visible = mandatoryGuests;
                // 
                // btnRemoveGuests
                // 
                btnRemoveGuests.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                btnRemoveGuests.ButtonFillMode = PosButton2.FillModes.KeepIconSize;
                btnRemoveGuests.DialogResult = DialogResult.None;
                btnRemoveGuests.DisplaySkinCheckbox = false;
                btnRemoveGuests.DoubleClickToClick = true;
                btnRemoveGuests.DrawFocusRectangle = false;
                btnRemoveGuests.DrawInvalid = false;
                btnRemoveGuests.DrawPushed = false;
                btnRemoveGuests.DrawShadow = false;
                btnRemoveGuests.DrawBorders = false;
                btnRemoveGuests.SkipSkinElement(PosButton2.SkinElements.BackgroundImage, true);
                btnRemoveGuests.SkipSkinElement(PosButton2.SkinElements.BackColor, true);
                btnRemoveGuests.SkipSkinElement(PosButton2.SkinElements.Image, true);
                btnRemoveGuests.SkipSkinElement(PosButton2.SkinElements.Text, true);
                btnRemoveGuests.BackColor = Color.White;
                btnRemoveGuests.SkipSkinElement(PosButton2.SkinElements.Image, true);
                btnRemoveGuests.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Point, 0);
                btnRemoveGuests.ForcedParent = null;
                btnRemoveGuests.Image = null;
                btnRemoveGuests.InvertedColors = false;
                btnRemoveGuests.Location = new Point(4, 15);
                btnRemoveGuests.MinimumSize = new Size(40, 40);
                btnRemoveGuests.Name = "btnGetGuests" + transactionKey.ToString();
                btnRemoveGuests.Size = new Size(40, 40);
                btnRemoveGuests.TabIndex = 16;
                btnRemoveGuests.TabStop = false;
                btnRemoveGuests.Text = "-";
                btnRemoveGuests.Tag = transactionKey;
                if (removeGuestClick != null)
                {
                    btnRemoveGuests.Click += removeGuestClick;
                }
                // Visible and hidden together with the plus button, based on the same flag.
                btnRemoveGuests.Visible = mandatoryGuests;
                // 
                // lblGuests
                // 
                lblGuests.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                lblGuests.BackColor = Color.White;
                lblGuests.BorderStyle = BorderStyle.Fixed3D;
                lblGuests.Font = new Font("Arial", 11F, FontStyle.Bold, GraphicsUnit.Point, 0);
                lblGuests.ForeColor = Color.Black;
                lblGuests.Location = new Point(46, 15);
                lblGuests.Name = "lblGuests" + transactionKey.ToString();
                // Within a 100-wide group box the minus button spans 4 to 44, this label 46 to 52,
                // and the plus button 56 to 96. The left and right anchors stretch the label as
                // the group box widens.
                lblGuests.Size = new Size(6, 40);
                lblGuests.TabIndex = 5;
                lblGuests.TextAlign = ContentAlignment.MiddleLeft;
                // 
                // lblTotal
                // 
                lblTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                lblTotal.BackColor = Color.White;
                lblTotal.BorderStyle = BorderStyle.Fixed3D;
                lblTotal.Font = new Font("Arial Black", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
                lblTotal.ForeColor = Color.Black;
                // Placed 42 pixels above the container's bottom. The bottom anchor keeps it there
                // when the panel height changes.
                lblTotal.Location = new Point(90, container.Height - 42);
                lblTotal.Name = "lblTotal" + transactionKey.ToString();
                lblTotal.Size = new Size(89, 40);
                lblTotal.TabIndex = 14;
                lblTotal.TextAlign = ContentAlignment.MiddleRight;
                // 
                // btnSelectTransaction
                // 
                btnSelectTransaction.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                btnSelectTransaction.ButtonFillMode = PosButton2.FillModes.KeepIconSize;
                btnSelectTransaction.DialogResult = DialogResult.None;
                btnSelectTransaction.DisplaySkinCheckbox = false;
                btnSelectTransaction.DoubleClickToClick = true;
                btnSelectTransaction.DrawFocusRectangle = false;
                btnSelectTransaction.DrawInvalid = false;
                btnSelectTransaction.DrawPushed = false;
                btnSelectTransaction.DrawShadow = false;
                btnSelectTransaction.DrawBorders = false;
                btnSelectTransaction.SkipSkinElement(PosButton2.SkinElements.BackgroundImage, true);
                btnSelectTransaction.SkipSkinElement(PosButton2.SkinElements.BackColor, true);
                btnSelectTransaction.SkipSkinElement(PosButton2.SkinElements.Image, true);
                btnSelectTransaction.SkipSkinElement(PosButton2.SkinElements.Text, true);
                btnSelectTransaction.BackColor = Color.White;
                btnSelectTransaction.SkipSkinElement(PosButton2.SkinElements.Image, true);
                btnSelectTransaction.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Point, 0);
                btnSelectTransaction.ForcedParent = null;
                // The image is loaded from a resource embedded in this assembly.
                btnSelectTransaction.Image = ControlHelper.GetBitmap("MultiSplitFormImages.target.png",
                                                                                Assembly.GetExecutingAssembly());
                btnSelectTransaction.InvertedColors = false;
                // Sits between the select-all button at 2 and the total at 90, on the same bottom
                // row.
                btnSelectTransaction.Location = new Point(46, container.Height - 42);
                btnSelectTransaction.MinimumSize = new Size(40, 40);
                btnSelectTransaction.Name = "btnSelectTransaction" + transactionKey.ToString();
                btnSelectTransaction.Size = new Size(40, 40);
                btnSelectTransaction.TabIndex = 16;
                btnSelectTransaction.TabStop = false;
                btnSelectTransaction.Text = "";
                btnSelectTransaction.Tag = transactionKey;
                btnSelectTransaction.Click += selectTransactionClick;
                // 
                // btnSelectAll
                // 
                btnSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                btnSelectAll.ButtonFillMode = PosButton2.FillModes.KeepIconSize;
                btnSelectAll.DialogResult = DialogResult.None;
                btnSelectAll.DisplaySkinCheckbox = false;
                btnSelectAll.DoubleClickToClick = true;
                btnSelectAll.DrawFocusRectangle = false;
                btnSelectAll.DrawInvalid = false;
                btnSelectAll.DrawPushed = false;
                btnSelectAll.DrawShadow = false;
                btnSelectAll.DrawBorders = false;
                btnSelectAll.SkipSkinElement(PosButton2.SkinElements.BackgroundImage, true);
                btnSelectAll.SkipSkinElement(PosButton2.SkinElements.BackColor, true);
                btnSelectAll.SkipSkinElement(PosButton2.SkinElements.Image, true);
                btnSelectAll.SkipSkinElement(PosButton2.SkinElements.Text, true);
                btnSelectAll.BackColor = Color.White;
                btnSelectAll.SkipSkinElement(PosButton2.SkinElements.Image, true);
                btnSelectAll.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Point, 0);
                btnSelectAll.ForcedParent = null;
                btnSelectAll.Image = ControlHelper.GetBitmap("MultiSplitFormImages.checkbox.png",
                                                                                Assembly.GetExecutingAssembly());
                btnSelectAll.InvertedColors = false;
                btnSelectAll.Location = new Point(2, container.Height - 42);
                btnSelectAll.MinimumSize = new Size(40, 40);
                btnSelectAll.Name = "btnSelectAll" + transactionKey.ToString();
                btnSelectAll.Size = new Size(40, 40);
                btnSelectAll.TabIndex = 16;
                btnSelectAll.TabStop = false;
                btnSelectAll.Text = "";
                btnSelectAll.Tag = transactionKey;
                // The source and destination panels both pass a select-all handler, so this check
                // only covers a null argument.
                if (selectAllClick != null)
                {
                    btnSelectAll.Click += selectAllClick;
                }
                // 
                // lbTrans
                // 
                lbTrans.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                lbTrans.AutomaticScrollHandling = true;
                lbTrans.BackColor = SystemColors.Window;
                lbTrans.ButtonsColor = SystemColors.Control;
                lbTrans.ButtonsOnLeft = false;
                lbTrans.DefaultListAlternateBackColor = Color.Transparent;
                lbTrans.DefaultListBackColor = Color.White;
                lbTrans.DisableAlternateColors = false;
                lbTrans.DisplaySkinCheckbox = false;
                lbTrans.DrawInvalid = false;
                lbTrans.Header = null;
                lbTrans.ItemHeightPercent = 130F;
                lbTrans.Location = new Point(2, 64);
                lbTrans.MinimumSize = new Size(55, 45);
                // Multi-select lets several lines be chosen at once in one bill.
                lbTrans.MultiSelect = true;
                lbTrans.Name = "lbTrans" + transactionKey.ToString();
                lbTrans.ScrollButtonsPercentWidth = 13;
                lbTrans.ShowCloseButton = false;
                lbTrans.ShowPrintButton = false;
                lbTrans.ShowSelectAllButton = false;
                lbTrans.ShowTrainingBackground = false;
                // The list fills the space between the 60-pixel guest box and the 40-pixel total,
                // minus 8 for margins. For example, a container 495 high gives 495 - 60 - 40 - 8 =
                // 387.
                lbTrans.Size = new Size(198, container.Height - gbGuests.Height - lblTotal.Height - 8);
                lbTrans.SkipItemColumns = true;
                lbTrans.TabIndex = 13;
                lbTrans.TopIndex = 0;
                lbTrans.Tag = transactionKey;
                // Item clicks go to ListBoxControlClick with the item, while MouseDown goes to
                // ListBoxMouseClick, which reads the key from the Tag.
                lbTrans.ListClick += listBoxClick;
                lbTrans.MouseDown += listBoxMouseClick;

                // Layout of the container resumes only after every child of the new panel is added
                // and sized.
                container.ResumeLayout();
            }

            #endregion Public Methods
        }

        #endregion Nested Classes
    }
}
