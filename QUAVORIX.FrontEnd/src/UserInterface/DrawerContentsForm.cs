/*
 * Runs the drawer-count dialog, where notes/coins, foreign currencies, credit cards, vouchers,
 * cheques and custom items are counted on separate tabs. SetupForm must run before the form is
 * shown. It stores the parameters and BLogic, builds a DrawerContentsLogic bound to the six list
 * boxes and three total labels, removes tabs that do not apply and sets the title and cash input
 * mode. After that, list clicks, tab changes and the reset and save buttons pass their work to
 * that logic object, which keeps the totals up to date. Saving closes the dialog with OK and the
 * cancel paths close it with Cancel. Showing the form turns card checking and the barcode reader
 * off, and closing it turns them back on, unless an event subscriber aborts.
 */
using System;
using QUAVORIX.Utilities;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.UserInterface {
	/// <summary>
	/// As an IObjectResult, AcceptObject refuses every object, and assigning ObjectResult closes
	/// the dialog with OK.
	/// </summary>
	public class DrawerContentsForm : Form, IObjectResult {
		private Label lblMessage;
		private PosLabel lblTotal;
		private PosLabel lblTabTotal;
		private Controls.PosButton2 btnResetPage;
		private Controls.PosButton2 btnResetAll;
		private Controls.PosButton2 btnClose;
		public Controls.PosButton2 btnSavePrint;
		/// <summary>
		/// Holds the last value given to SignMultiplier; the setter forwards it only if DCL already
		/// exists at that moment.
		/// </summary>
		int signMultiplier;
		private TabControl tabCounts;
		private TabPage tabNotesCoins;
		private TabPage tabCurrencies;
		private TabPage tabCreditCards;
		private TabPage tabVouchers;
		private TabPage tabCheques;
		private Controls.PosListBox lbCurrencies;
		private Controls.PosListBox lbCreditCards;
		private Controls.PosListBox lbVouchers;
		private Controls.PosListBox lbNotesCoins;
		private Panel pnlAddedCashAmount;
		private Label lblAddedCashAmountLabel;
		private PosLabel lblAddedCashAmount;
		private Controls.PosButton2 btnAddedCashAmount;
		private Controls.PosButton2 btnCashTotalAmount;
		private TabPage tabCustomItems;
		private Controls.PosListBox lbCustomItems;
		private Controls.PosButton2 btnShowAllItems;
		private Controls.PosListBox lbCheques;
		/// <summary>
		/// Created in SetupForm; every click, tab and save handler dereferences it, so none of them
		/// may run before SetupForm.
		/// </summary>
		private DrawerContentsLogic DCL;

		/// <summary>
		/// The portrait layout is applied before skinning and translation, so those act on the
		/// final bounds.
		/// </summary>
		public DrawerContentsForm() {
			InitializeComponent();
			Bounds = UserInterfaceHelper.ApplicationArea;
			if (UserInterfaceHelper.IsPortraitTemplate) ConvertToPortrait();

			SkinHelper.ApplySkinToForm(this);
			UserInterfaceHelper.TranslateForm(this);
		}

		private void InitializeComponent() {
            this.lblMessage = new System.Windows.Forms.Label();
            this.tabCounts = new System.Windows.Forms.TabControl();
            this.tabNotesCoins = new System.Windows.Forms.TabPage();
            this.pnlAddedCashAmount = new System.Windows.Forms.Panel();
            this.lblAddedCashAmountLabel = new System.Windows.Forms.Label();
            this.lblAddedCashAmount = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.btnAddedCashAmount = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lbNotesCoins = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.tabCurrencies = new System.Windows.Forms.TabPage();
            this.lbCurrencies = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.tabVouchers = new System.Windows.Forms.TabPage();
            this.lbVouchers = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.tabCreditCards = new System.Windows.Forms.TabPage();
            this.lbCreditCards = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.tabCheques = new System.Windows.Forms.TabPage();
            this.lbCheques = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.tabCustomItems = new System.Windows.Forms.TabPage();
            this.lbCustomItems = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.btnShowAllItems = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnCashTotalAmount = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnSavePrint = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnResetAll = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnResetPage = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblTotal = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.lblTabTotal = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.btnClose = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tabCounts.SuspendLayout();
            this.tabNotesCoins.SuspendLayout();
            this.pnlAddedCashAmount.SuspendLayout();
            this.tabCurrencies.SuspendLayout();
            this.tabVouchers.SuspendLayout();
            this.tabCreditCards.SuspendLayout();
            this.tabCheques.SuspendLayout();
            this.tabCustomItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(8, 8);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(637, 40);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Initial Drawer Count";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabCounts
            // 
            this.tabCounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCounts.Controls.Add(this.tabNotesCoins);
            this.tabCounts.Controls.Add(this.tabCurrencies);
            this.tabCounts.Controls.Add(this.tabVouchers);
            this.tabCounts.Controls.Add(this.tabCreditCards);
            this.tabCounts.Controls.Add(this.tabCheques);
            this.tabCounts.Controls.Add(this.tabCustomItems);
            this.tabCounts.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabCounts.ItemSize = new System.Drawing.Size(146, 45);
            this.tabCounts.Location = new System.Drawing.Point(10, 56);
            this.tabCounts.Multiline = true;
            this.tabCounts.Name = "tabCounts";
            this.tabCounts.Padding = new System.Drawing.Point(12, 3);
            this.tabCounts.SelectedIndex = 0;
            this.tabCounts.Size = new System.Drawing.Size(780, 472);
            this.tabCounts.TabIndex = 11;
            this.tabCounts.SelectedIndexChanged += new System.EventHandler(this.tabCounts_SelectedIndexChanged);
            // 
            // tabNotesCoins
            // 
            this.tabNotesCoins.Controls.Add(this.pnlAddedCashAmount);
            this.tabNotesCoins.Controls.Add(this.lbNotesCoins);
            this.tabNotesCoins.Location = new System.Drawing.Point(4, 49);
            this.tabNotesCoins.Name = "tabNotesCoins";
            this.tabNotesCoins.Size = new System.Drawing.Size(772, 419);
            this.tabNotesCoins.TabIndex = 0;
            this.tabNotesCoins.Text = "Notes / Coins";
            // 
            // pnlAddedCashAmount
            // 
            this.pnlAddedCashAmount.Controls.Add(this.lblAddedCashAmountLabel);
            this.pnlAddedCashAmount.Controls.Add(this.lblAddedCashAmount);
            this.pnlAddedCashAmount.Controls.Add(this.btnAddedCashAmount);
            this.pnlAddedCashAmount.Location = new System.Drawing.Point(3, 3);
            this.pnlAddedCashAmount.Name = "pnlAddedCashAmount";
            this.pnlAddedCashAmount.Size = new System.Drawing.Size(674, 143);
            this.pnlAddedCashAmount.TabIndex = 2;
            // 
            // lblAddedCashAmountLabel
            // 
            this.lblAddedCashAmountLabel.Location = new System.Drawing.Point(19, 40);
            this.lblAddedCashAmountLabel.Name = "lblAddedCashAmountLabel";
            this.lblAddedCashAmountLabel.Size = new System.Drawing.Size(181, 22);
            this.lblAddedCashAmountLabel.TabIndex = 12;
            this.lblAddedCashAmountLabel.Text = "Total cash amount";
            // 
            // lblAddedCashAmount
            // 
            this.lblAddedCashAmount.BackColor = System.Drawing.Color.White;
            this.lblAddedCashAmount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAddedCashAmount.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddedCashAmount.ForeColor = System.Drawing.Color.Black;
            this.lblAddedCashAmount.Location = new System.Drawing.Point(229, 28);
            this.lblAddedCashAmount.Name = "lblAddedCashAmount";
            this.lblAddedCashAmount.Size = new System.Drawing.Size(168, 40);
            this.lblAddedCashAmount.TabIndex = 11;
            this.lblAddedCashAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnAddedCashAmount
            // 
            this.btnAddedCashAmount.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAddedCashAmount.DisplaySkinCheckbox = false;
            this.btnAddedCashAmount.DoubleClickToClick = true;
            this.btnAddedCashAmount.DrawFocusRectangle = false;
            this.btnAddedCashAmount.DrawInvalid = false;
            this.btnAddedCashAmount.DrawPushed = false;
            this.btnAddedCashAmount.DrawShadow = false;
            this.btnAddedCashAmount.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddedCashAmount.ForcedParent = null;
            this.btnAddedCashAmount.Image = null;
            this.btnAddedCashAmount.InvertedColors = false;
            this.btnAddedCashAmount.Location = new System.Drawing.Point(422, 24);
            this.btnAddedCashAmount.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAddedCashAmount.Name = "btnAddedCashAmount";
            this.btnAddedCashAmount.Size = new System.Drawing.Size(64, 56);
            this.btnAddedCashAmount.TabIndex = 10;
            this.btnAddedCashAmount.TabStop = false;
            this.btnAddedCashAmount.Text = "...";
            this.btnAddedCashAmount.Click += new System.EventHandler(this.btnTotalCashAmount_Click);
            // 
            // lbNotesCoins
            // 
            this.lbNotesCoins.AutomaticScrollHandling = true;
            this.lbNotesCoins.BackColor = System.Drawing.SystemColors.Window;
            this.lbNotesCoins.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbNotesCoins.ButtonsOnLeft = false;
            this.lbNotesCoins.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbNotesCoins.DefaultListBackColor = System.Drawing.Color.White;
            this.lbNotesCoins.DisableAlternateColors = false;
            this.lbNotesCoins.DisplaySkinCheckbox = false;
            this.lbNotesCoins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbNotesCoins.DrawInvalid = false;
            this.lbNotesCoins.Header = null;
            this.lbNotesCoins.ItemHeightPercent = 130F;
            this.lbNotesCoins.Location = new System.Drawing.Point(0, 0);
            this.lbNotesCoins.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbNotesCoins.MultiSelect = false;
            this.lbNotesCoins.Name = "lbNotesCoins";
            this.lbNotesCoins.ScrollButtonsPercentWidth = 7;
            this.lbNotesCoins.ShowCloseButton = false;
            this.lbNotesCoins.ShowLoadingIcon = false;
            this.lbNotesCoins.ShowOfflineIcon = false;
            this.lbNotesCoins.ShowP2POfflineIcon = false;
            this.lbNotesCoins.ShowPrintButton = false;
            this.lbNotesCoins.ShowSelectAllButton = false;
            this.lbNotesCoins.ShowStatusPanel = false;
            this.lbNotesCoins.ShowTrainingBackground = false;
            this.lbNotesCoins.Size = new System.Drawing.Size(772, 419);
            this.lbNotesCoins.TabIndex = 1;
            this.lbNotesCoins.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbNotesCoins_ListClick);
            // 
            // tabCurrencies
            // 
            this.tabCurrencies.Controls.Add(this.lbCurrencies);
            this.tabCurrencies.Location = new System.Drawing.Point(4, 49);
            this.tabCurrencies.Name = "tabCurrencies";
            this.tabCurrencies.Size = new System.Drawing.Size(772, 419);
            this.tabCurrencies.TabIndex = 1;
            this.tabCurrencies.Text = "Currencies";
            // 
            // lbCurrencies
            // 
            this.lbCurrencies.AutomaticScrollHandling = true;
            this.lbCurrencies.BackColor = System.Drawing.SystemColors.Window;
            this.lbCurrencies.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbCurrencies.ButtonsOnLeft = false;
            this.lbCurrencies.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbCurrencies.DefaultListBackColor = System.Drawing.Color.White;
            this.lbCurrencies.DisableAlternateColors = false;
            this.lbCurrencies.DisplaySkinCheckbox = false;
            this.lbCurrencies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCurrencies.DrawInvalid = false;
            this.lbCurrencies.Header = null;
            this.lbCurrencies.ItemHeightPercent = 130F;
            this.lbCurrencies.Location = new System.Drawing.Point(0, 0);
            this.lbCurrencies.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbCurrencies.MultiSelect = false;
            this.lbCurrencies.Name = "lbCurrencies";
            this.lbCurrencies.ScrollButtonsPercentWidth = 7;
            this.lbCurrencies.ShowCloseButton = false;
            this.lbCurrencies.ShowLoadingIcon = false;
            this.lbCurrencies.ShowOfflineIcon = false;
            this.lbCurrencies.ShowP2POfflineIcon = false;
            this.lbCurrencies.ShowPrintButton = false;
            this.lbCurrencies.ShowSelectAllButton = false;
            this.lbCurrencies.ShowStatusPanel = false;
            this.lbCurrencies.ShowTrainingBackground = false;
            this.lbCurrencies.Size = new System.Drawing.Size(772, 419);
            this.lbCurrencies.TabIndex = 3;
            this.lbCurrencies.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbCurrencies_ListClick);
            // 
            // tabVouchers
            // 
            this.tabVouchers.Controls.Add(this.lbVouchers);
            this.tabVouchers.Location = new System.Drawing.Point(4, 49);
            this.tabVouchers.Name = "tabVouchers";
            this.tabVouchers.Size = new System.Drawing.Size(772, 419);
            this.tabVouchers.TabIndex = 3;
            this.tabVouchers.Text = "Vouchers";
            // 
            // lbVouchers
            // 
            this.lbVouchers.AutomaticScrollHandling = true;
            this.lbVouchers.BackColor = System.Drawing.SystemColors.Window;
            this.lbVouchers.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbVouchers.ButtonsOnLeft = false;
            this.lbVouchers.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbVouchers.DefaultListBackColor = System.Drawing.Color.White;
            this.lbVouchers.DisableAlternateColors = false;
            this.lbVouchers.DisplaySkinCheckbox = false;
            this.lbVouchers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbVouchers.DrawInvalid = false;
            this.lbVouchers.Header = null;
            this.lbVouchers.ItemHeightPercent = 130F;
            this.lbVouchers.Location = new System.Drawing.Point(0, 0);
            this.lbVouchers.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbVouchers.MultiSelect = false;
            this.lbVouchers.Name = "lbVouchers";
            this.lbVouchers.ScrollButtonsPercentWidth = 7;
            this.lbVouchers.ShowCloseButton = false;
            this.lbVouchers.ShowLoadingIcon = false;
            this.lbVouchers.ShowOfflineIcon = false;
            this.lbVouchers.ShowP2POfflineIcon = false;
            this.lbVouchers.ShowPrintButton = false;
            this.lbVouchers.ShowSelectAllButton = false;
            this.lbVouchers.ShowStatusPanel = false;
            this.lbVouchers.ShowTrainingBackground = false;
            this.lbVouchers.Size = new System.Drawing.Size(772, 419);
            this.lbVouchers.TabIndex = 4;
            this.lbVouchers.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbVouchers_ListClick);
            // 
            // tabCreditCards
            // 
            this.tabCreditCards.Controls.Add(this.lbCreditCards);
            this.tabCreditCards.Location = new System.Drawing.Point(4, 49);
            this.tabCreditCards.Name = "tabCreditCards";
            this.tabCreditCards.Size = new System.Drawing.Size(772, 419);
            this.tabCreditCards.TabIndex = 2;
            this.tabCreditCards.Text = "Credit cards";
            // 
            // lbCreditCards
            // 
            this.lbCreditCards.AutomaticScrollHandling = true;
            this.lbCreditCards.BackColor = System.Drawing.SystemColors.Window;
            this.lbCreditCards.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbCreditCards.ButtonsOnLeft = false;
            this.lbCreditCards.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbCreditCards.DefaultListBackColor = System.Drawing.Color.White;
            this.lbCreditCards.DisableAlternateColors = false;
            this.lbCreditCards.DisplaySkinCheckbox = false;
            this.lbCreditCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCreditCards.DrawInvalid = false;
            this.lbCreditCards.Header = null;
            this.lbCreditCards.ItemHeightPercent = 130F;
            this.lbCreditCards.Location = new System.Drawing.Point(0, 0);
            this.lbCreditCards.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbCreditCards.MultiSelect = false;
            this.lbCreditCards.Name = "lbCreditCards";
            this.lbCreditCards.ScrollButtonsPercentWidth = 7;
            this.lbCreditCards.ShowCloseButton = false;
            this.lbCreditCards.ShowLoadingIcon = false;
            this.lbCreditCards.ShowOfflineIcon = false;
            this.lbCreditCards.ShowP2POfflineIcon = false;
            this.lbCreditCards.ShowPrintButton = false;
            this.lbCreditCards.ShowSelectAllButton = false;
            this.lbCreditCards.ShowStatusPanel = false;
            this.lbCreditCards.ShowTrainingBackground = false;
            this.lbCreditCards.Size = new System.Drawing.Size(772, 419);
            this.lbCreditCards.TabIndex = 2;
            this.lbCreditCards.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbCreditCards_ListClick);
            // 
            // tabCheques
            // 
            this.tabCheques.Controls.Add(this.lbCheques);
            this.tabCheques.Location = new System.Drawing.Point(4, 49);
            this.tabCheques.Name = "tabCheques";
            this.tabCheques.Size = new System.Drawing.Size(772, 419);
            this.tabCheques.TabIndex = 4;
            this.tabCheques.Text = "Cheques";
            // 
            // lbCheques
            // 
            this.lbCheques.AutomaticScrollHandling = true;
            this.lbCheques.BackColor = System.Drawing.SystemColors.Window;
            this.lbCheques.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbCheques.ButtonsOnLeft = false;
            this.lbCheques.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbCheques.DefaultListBackColor = System.Drawing.Color.White;
            this.lbCheques.DisableAlternateColors = false;
            this.lbCheques.DisplaySkinCheckbox = false;
            this.lbCheques.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCheques.DrawInvalid = false;
            this.lbCheques.Header = null;
            this.lbCheques.ItemHeightPercent = 130F;
            this.lbCheques.Location = new System.Drawing.Point(0, 0);
            this.lbCheques.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbCheques.MultiSelect = false;
            this.lbCheques.Name = "lbCheques";
            this.lbCheques.ScrollButtonsPercentWidth = 7;
            this.lbCheques.ShowCloseButton = false;
            this.lbCheques.ShowLoadingIcon = false;
            this.lbCheques.ShowOfflineIcon = false;
            this.lbCheques.ShowP2POfflineIcon = false;
            this.lbCheques.ShowPrintButton = false;
            this.lbCheques.ShowSelectAllButton = false;
            this.lbCheques.ShowStatusPanel = false;
            this.lbCheques.ShowTrainingBackground = false;
            this.lbCheques.Size = new System.Drawing.Size(772, 419);
            this.lbCheques.TabIndex = 5;
            this.lbCheques.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbCheques_ListClick);
            // 
            // tabCustomItems
            // 
            this.tabCustomItems.Controls.Add(this.lbCustomItems);
            this.tabCustomItems.Location = new System.Drawing.Point(4, 49);
            this.tabCustomItems.Name = "tabCustomItems";
            this.tabCustomItems.Size = new System.Drawing.Size(772, 419);
            this.tabCustomItems.TabIndex = 5;
            this.tabCustomItems.Text = "Extra Items";
            // 
            // lbCustomItems
            // 
            this.lbCustomItems.AutomaticScrollHandling = true;
            this.lbCustomItems.BackColor = System.Drawing.SystemColors.Window;
            this.lbCustomItems.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbCustomItems.ButtonsOnLeft = false;
            this.lbCustomItems.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbCustomItems.DefaultListBackColor = System.Drawing.Color.White;
            this.lbCustomItems.DisableAlternateColors = false;
            this.lbCustomItems.DisplaySkinCheckbox = false;
            this.lbCustomItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCustomItems.DrawInvalid = false;
            this.lbCustomItems.Header = null;
            this.lbCustomItems.ItemHeightPercent = 130F;
            this.lbCustomItems.Location = new System.Drawing.Point(0, 0);
            this.lbCustomItems.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbCustomItems.MultiSelect = false;
            this.lbCustomItems.Name = "lbCustomItems";
            this.lbCustomItems.ScrollButtonsPercentWidth = 7;
            this.lbCustomItems.ShowCloseButton = false;
            this.lbCustomItems.ShowLoadingIcon = false;
            this.lbCustomItems.ShowOfflineIcon = false;
            this.lbCustomItems.ShowP2POfflineIcon = false;
            this.lbCustomItems.ShowPrintButton = false;
            this.lbCustomItems.ShowSelectAllButton = false;
            this.lbCustomItems.ShowStatusPanel = false;
            this.lbCustomItems.ShowTrainingBackground = false;
            this.lbCustomItems.Size = new System.Drawing.Size(772, 419);
            this.lbCustomItems.TabIndex = 6;
            this.lbCustomItems.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbCustomItems_ListClick);
            // 
            // btnShowAllItems
            // 
            this.btnShowAllItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowAllItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnShowAllItems.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnShowAllItems.DisplaySkinCheckbox = false;
            this.btnShowAllItems.DoubleClickToClick = true;
            this.btnShowAllItems.DrawFocusRectangle = false;
            this.btnShowAllItems.DrawInvalid = false;
            this.btnShowAllItems.DrawPushed = false;
            this.btnShowAllItems.DrawShadow = false;
            this.btnShowAllItems.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowAllItems.ForcedParent = null;
            this.btnShowAllItems.Image = null;
            this.btnShowAllItems.InvertedColors = false;
            this.btnShowAllItems.Location = new System.Drawing.Point(651, 6);
            this.btnShowAllItems.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnShowAllItems.Name = "btnShowAllItems";
            this.btnShowAllItems.Size = new System.Drawing.Size(141, 44);
            this.btnShowAllItems.TabIndex = 13;
            this.btnShowAllItems.TabStop = false;
            this.btnShowAllItems.Text = "Show unused items";
            this.btnShowAllItems.UseVisualStyleBackColor = false;
            this.btnShowAllItems.Click += new System.EventHandler(this.btnShowAllItems_Click);
            // 
            // btnCashTotalAmount
            // 
            this.btnCashTotalAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCashTotalAmount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnCashTotalAmount.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCashTotalAmount.DisplaySkinCheckbox = false;
            this.btnCashTotalAmount.DoubleClickToClick = true;
            this.btnCashTotalAmount.DrawFocusRectangle = false;
            this.btnCashTotalAmount.DrawInvalid = false;
            this.btnCashTotalAmount.DrawPushed = false;
            this.btnCashTotalAmount.DrawShadow = false;
            this.btnCashTotalAmount.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCashTotalAmount.ForcedParent = null;
            this.btnCashTotalAmount.Image = null;
            this.btnCashTotalAmount.InvertedColors = false;
            this.btnCashTotalAmount.Location = new System.Drawing.Point(651, 6);
            this.btnCashTotalAmount.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnCashTotalAmount.Name = "btnCashTotalAmount";
            this.btnCashTotalAmount.Size = new System.Drawing.Size(141, 44);
            this.btnCashTotalAmount.TabIndex = 12;
            this.btnCashTotalAmount.TabStop = false;
            this.btnCashTotalAmount.Text = "Specify cash total amount";
            this.btnCashTotalAmount.UseVisualStyleBackColor = false;
            this.btnCashTotalAmount.Click += new System.EventHandler(this.btnCashTotalAmount_Click);
            // 
            // btnSavePrint
            // 
            this.btnSavePrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSavePrint.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSavePrint.DisplaySkinCheckbox = false;
            this.btnSavePrint.DoubleClickToClick = true;
            this.btnSavePrint.DrawFocusRectangle = false;
            this.btnSavePrint.DrawInvalid = false;
            this.btnSavePrint.DrawPushed = false;
            this.btnSavePrint.DrawShadow = false;
            this.btnSavePrint.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSavePrint.ForcedParent = null;
            this.btnSavePrint.Image = null;
            this.btnSavePrint.InvertedColors = false;
            this.btnSavePrint.Location = new System.Drawing.Point(352, 536);
            this.btnSavePrint.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnSavePrint.Name = "btnSavePrint";
            this.btnSavePrint.Size = new System.Drawing.Size(104, 56);
            this.btnSavePrint.TabIndex = 0;
            this.btnSavePrint.TabStop = false;
            this.btnSavePrint.Text = "Save / Print";
            this.btnSavePrint.Click += new System.EventHandler(this.btnSavePrint_Click);
            // 
            // btnResetAll
            // 
            this.btnResetAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetAll.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnResetAll.DisplaySkinCheckbox = false;
            this.btnResetAll.DoubleClickToClick = true;
            this.btnResetAll.DrawFocusRectangle = false;
            this.btnResetAll.DrawInvalid = false;
            this.btnResetAll.DrawPushed = false;
            this.btnResetAll.DrawShadow = false;
            this.btnResetAll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResetAll.ForcedParent = null;
            this.btnResetAll.Image = null;
            this.btnResetAll.InvertedColors = false;
            this.btnResetAll.Location = new System.Drawing.Point(688, 536);
            this.btnResetAll.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnResetAll.Name = "btnResetAll";
            this.btnResetAll.Size = new System.Drawing.Size(104, 56);
            this.btnResetAll.TabIndex = 0;
            this.btnResetAll.TabStop = false;
            this.btnResetAll.Text = "Reset all";
            this.btnResetAll.Click += new System.EventHandler(this.btnResetAll_Click);
            // 
            // btnResetPage
            // 
            this.btnResetPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetPage.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnResetPage.DisplaySkinCheckbox = false;
            this.btnResetPage.DoubleClickToClick = true;
            this.btnResetPage.DrawFocusRectangle = false;
            this.btnResetPage.DrawInvalid = false;
            this.btnResetPage.DrawPushed = false;
            this.btnResetPage.DrawShadow = false;
            this.btnResetPage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResetPage.ForcedParent = null;
            this.btnResetPage.Image = null;
            this.btnResetPage.InvertedColors = false;
            this.btnResetPage.Location = new System.Drawing.Point(576, 536);
            this.btnResetPage.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnResetPage.Name = "btnResetPage";
            this.btnResetPage.Size = new System.Drawing.Size(104, 56);
            this.btnResetPage.TabIndex = 10;
            this.btnResetPage.TabStop = false;
            this.btnResetPage.Text = "Reset Page";
            this.btnResetPage.Click += new System.EventHandler(this.btnResetPage_Click);
            // 
            // lblTotal
            // 
            this.lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotal.BackColor = System.Drawing.Color.White;
            this.lblTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTotal.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.ForeColor = System.Drawing.Color.Black;
            this.lblTotal.Location = new System.Drawing.Point(168, 544);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(176, 40);
            this.lblTotal.TabIndex = 7;
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTabTotal
            // 
            this.lblTabTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTabTotal.BackColor = System.Drawing.Color.White;
            this.lblTabTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTabTotal.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTabTotal.ForeColor = System.Drawing.Color.Black;
            this.lblTabTotal.Location = new System.Drawing.Point(8, 544);
            this.lblTabTotal.Name = "lblTabTotal";
            this.lblTabTotal.Size = new System.Drawing.Size(152, 40);
            this.lblTabTotal.TabIndex = 6;
            this.lblTabTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DisplaySkinCheckbox = false;
            this.btnClose.DoubleClickToClick = true;
            this.btnClose.DrawFocusRectangle = false;
            this.btnClose.DrawInvalid = false;
            this.btnClose.DrawPushed = false;
            this.btnClose.DrawShadow = false;
            this.btnClose.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForcedParent = null;
            this.btnClose.Image = null;
            this.btnClose.InvertedColors = false;
            this.btnClose.Location = new System.Drawing.Point(464, 536);
            this.btnClose.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(104, 56);
            this.btnClose.TabIndex = 9;
            this.btnClose.TabStop = false;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // DrawerContentsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.btnShowAllItems);
            this.Controls.Add(this.btnCashTotalAmount);
            this.Controls.Add(this.btnSavePrint);
            this.Controls.Add(this.btnResetAll);
            this.Controls.Add(this.btnResetPage);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblTabTotal);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.tabCounts);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DrawerContentsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "QUAVORIX FrontEnd";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DrawerContentsForm_FormClosed);
            this.Shown += new System.EventHandler(this.DrawerContentsForm_Shown);
            this.VisibleChanged += new System.EventHandler(this.DrawerCountsForm_VisibleChanged);
            this.tabCounts.ResumeLayout(false);
            this.tabNotesCoins.ResumeLayout(false);
            this.pnlAddedCashAmount.ResumeLayout(false);
            this.tabCurrencies.ResumeLayout(false);
            this.tabVouchers.ResumeLayout(false);
            this.tabCreditCards.ResumeLayout(false);
            this.tabCheques.ResumeLayout(false);
            this.tabCustomItems.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		public DrawerContentsLogic Dcl {
			get { return DCL; }
		}

		/// <summary>
		/// Returns the object passed to SetupForm, or null before SetupForm has run.
		/// </summary>
		public DrawerContentsParameters Parameters {
			get { return p; }
		}

		public int SignMultiplier {
			set {
				signMultiplier = value;
				if (DCL != null)
					DCL.SignMultiplier = signMultiplier;
			}
		}

		/// <summary>
		/// The two static DrawerCountItemHeader settings are shared by all instances and are
		/// assigned before DCL builds its lists. The list headers are created before the six lists
		/// are filled.
		/// </summary>
		public void SetupForm(BLogic bl, DrawerContentsParameters param) {
			p = param;
			BL = bl;
			Visible = false;
			pnlAddedCashAmount.Visible = false;
			DrawerContentsLogic.DrawerCountItemHeader.ChequeHasDetails = param.DrawerChequesDetails;
			DrawerContentsLogic.DrawerCountItemHeader.SystemParameters = BL.DB.SystemParameters;

			DCL = new DrawerContentsLogic(BL, param, lbNotesCoins, lbCurrencies, lbCheques, lbCreditCards,
			                              lbVouchers, lbCustomItems, lblAddedCashAmount, lblTabTotal, lblTotal, false);
			DCL.CreateListHeaders();
			DCL.CreateNotesCoinsList();
			DCL.CreateChequeList();
			DCL.CreateCreditCardsList();
			DCL.CreateCurrenciesList();
			DCL.CreateVouchersList();
			DCL.CreateCustomItemsList();

			// Finds whether any payment type is cash or cheque and stops scanning once both are
			// found. With an empty PaymentsDC both stay false, so the notes/coins tab is removed
			// below.
			bool hasCash = false;
			bool hasChequed = false;
			foreach (DbPayment dbPayment in param.PaymentsDC) {
				if (hasCash && hasChequed)
					break;
				if (dbPayment.Type == DbPayment.PaymentType.Cash)
					hasCash = true;
				if (dbPayment.Type == DbPayment.PaymentType.Cheque)
					hasChequed = true;
			}

			// Training counts tint all six lists.
			if (param.Training) {
				lbNotesCoins.BackColor = Color.LemonChiffon;
				lbCheques.BackColor = Color.LemonChiffon;
				lbCreditCards.BackColor = Color.LemonChiffon;
				lbVouchers.BackColor = Color.LemonChiffon;
				lbCurrencies.BackColor = Color.LemonChiffon;
				lbCustomItems.BackColor = Color.LemonChiffon;
			}

			lbNotesCoins.ButtonsOnLeft = param.ListOnLeft;
			lbCheques.ButtonsOnLeft = param.ListOnLeft;
			lbCreditCards.ButtonsOnLeft = param.ListOnLeft;
			lbVouchers.ButtonsOnLeft = param.ListOnLeft;
			lbCurrencies.ButtonsOnLeft = param.ListOnLeft;
			lbCustomItems.ButtonsOnLeft = param.ListOnLeft;

			// The title is built by appending: an optional training prefix, the kind of count, the
			// drawer number and the operator code. A non-empty Description replaces all of it.
			lblMessage.Text = "";
			if (param.Training)
				lblMessage.Text += Trl.T("Training ");
			// An initial count always drops the card, voucher and cheque tabs; notes/coins and
			// currencies stay only when they have entries.
			if (param.DrawerCount.IsInitDrawerCount) {
				if (!hasCash)
					tabCounts.TabPages.Remove(tabNotesCoins);
				if (param.CurrenciesDC.Length == 0)
					tabCounts.TabPages.Remove(tabCurrencies);
				tabCounts.TabPages.Remove(tabCreditCards);
				tabCounts.TabPages.Remove(tabVouchers);
				tabCounts.TabPages.Remove(tabCheques);
				lblMessage.Text += Trl.T("Initial drawer count");

				SetShowAllItemsVisibility(false);
			} else {
				if (!hasCash)
					tabCounts.TabPages.Remove(tabNotesCoins);
				if (param.CurrenciesDC.Length == 0)
					tabCounts.TabPages.Remove(tabCurrencies);
				// The credit card tab also needs DrawerCreditCardsDetails, and the cheque tab
				// needs DrawerChequesShow, besides having data.
				if (param.CreditCardsDC.Length == 0 || !param.DrawerCreditCardsDetails)
					tabCounts.TabPages.Remove(tabCreditCards);
				if (param.VouchersDC.Length == 0)
					tabCounts.TabPages.Remove(tabVouchers);
				if (!hasChequed || !param.DrawerChequesShow)
					tabCounts.TabPages.Remove(tabCheques);
				// Final and print-only counts start the four payment lists with the same
				// unused-items filter from the parameters.
				DCL.SetFilterUnusedPayments(DrawerContentsLogic.ActiveList.Cheques, param.FilterPaymentItems);
				DCL.SetFilterUnusedPayments(DrawerContentsLogic.ActiveList.CreditCards, param.FilterPaymentItems);
				DCL.SetFilterUnusedPayments(DrawerContentsLogic.ActiveList.Vouchers, param.FilterPaymentItems);
				DCL.SetFilterUnusedPayments(DrawerContentsLogic.ActiveList.Currencies, param.FilterPaymentItems);
				if (!param.IsPrintOnly) {
					SetShowAllItemsVisibility(param.FilterPaymentItems);
					lblMessage.Text += Trl.T("Final drawer count");
				} else {
					SetShowAllItemsVisibility(false);
					lblMessage.Text += Trl.T("Drawer count");
				}
			}
			if (param.CustomValues.Length == 0)
				tabCounts.TabPages.Remove(tabCustomItems);
			// A drawer number of zero or less adds nothing.
			if (param.DrawerUsed > 0)
				lblMessage.Text += Trl.T(". Drawer: {0}", param.DrawerUsed);
			// The operator code is appended only when it converts to a positive integer.
			if (SafeConvert.ToInt32(param.OperatorCode) > 0)
				lblMessage.Text += Trl.T("   (OP: {0})", param.OperatorCode);
			if (!string.IsNullOrEmpty(param.Description))
				lblMessage.Text = param.Description;

			UserInterfaceHelper.CenterWindow(this);
			// Selects whichever tab ended up first after the removals, so GetActiveList and the
			// initial tab total refer to that page.
			tabCounts.SelectedIndex = 0;
			DCL.CalculateTabTotal(GetActiveList());
			// The permission check below reassigns Enabled when IsCalledByFunction is false, so
			// this setting lasts only when the form is called by a function.
			if (param.InitialDrawerCountMandatory && param.DrawerCount.IsInitDrawerCount) 
				btnClose.Enabled = false;
			DCL.IsWithdrawal = param.IsWithdrawal;
			// Detailed forces itemised entry and DirectTotal forces a single total; both hide the
			// toggle button. Select keeps DCL's current mode and labels the button to offer the
			// other one.
			switch (param.NoteInputMode) {
				case DbShop.DrawerCashCountModes.Detailed:
					DCL.AddedCashAmountUsed = false;
					SetCashTotalAmountVisibility(false);
					break;
				case DbShop.DrawerCashCountModes.DirectTotal:
					DCL.AddedCashAmountUsed = true;
					SetCashTotalAmountVisibility(false);
					break;
				case DbShop.DrawerCashCountModes.Select:
					if (DCL.AddedCashAmountUsed)
						btnCashTotalAmount.Text = Trl.T("Specify detailed notes/coins");
					else
						btnCashTotalAmount.Text = Trl.T("Specify cash total amount");
					break;
			}
			// Exactly one of the itemised list and the total-amount panel is visible.
			lbNotesCoins.Visible = !DCL.AddedCashAmountUsed;
			pnlAddedCashAmount.Visible = DCL.AddedCashAmountUsed;

			if (!param.IsCalledByFunction) {
				// When the logged-in credentials differ from the current operator, permission to
				// cancel is checked against the logged-in credentials instead.
				if (param.LoggedOperatorCredentials != null && param.LoggedOperatorCredentials != BL.CurrentOperator)
					btnClose.Enabled = BL.CheckPermission(param.LoggedOperatorCredentials, "CancelDrawerCount");
				else
					btnClose.Enabled = BL.CheckPermission("CancelDrawerCount", true);
			}
		}

		/// <summary>
		/// Maps the selected tab to its list. Any other page, including the custom items tab or a
		/// null selection, maps to CustomItems.
		/// </summary>
		public DrawerContentsLogic.ActiveList GetActiveList() {
			TabPage selectedPage = tabCounts.SelectedTab;
			if (selectedPage == tabNotesCoins)
				return DrawerContentsLogic.ActiveList.NotesCoins;
			if (selectedPage == tabCurrencies)
				return DrawerContentsLogic.ActiveList.Currencies;
			if (selectedPage == tabCreditCards)
				return DrawerContentsLogic.ActiveList.CreditCards;
			if (selectedPage == tabCheques)
				return DrawerContentsLogic.ActiveList.Cheques;
			if (selectedPage == tabVouchers)
				return DrawerContentsLogic.ActiveList.Vouchers;
			return DrawerContentsLogic.ActiveList.CustomItems;
		}

		public bool AcceptObject(object o) {
			return false;
		}

		public object ObjectResult {
			get { return objectResult; }
			set {
				objectResult = value;
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Assigns each visible list's TopIndex its own current value, so the current scroll
		/// position passes back through the setter.
		/// </summary>
		private void DrawerCountsForm_VisibleChanged(object sender, EventArgs e) {
			UserInterfaceHelper.UpdateFormsStack(this);
			if (lbNotesCoins != null && lbNotesCoins.Visible)
				lbNotesCoins.TopIndex = lbNotesCoins.TopIndex;
			if (lbCurrencies != null && lbCurrencies.Visible)
				lbCurrencies.TopIndex = lbCurrencies.TopIndex;
			if (lbCreditCards != null && lbCreditCards.Visible)
				lbCreditCards.TopIndex = lbCreditCards.TopIndex;
			if (lbVouchers != null && lbVouchers.Visible)
				lbVouchers.TopIndex = lbVouchers.TopIndex;
			if (lbCustomItems != null && lbCustomItems.Visible)
				lbCustomItems.TopIndex = lbCustomItems.TopIndex;
		}

		/// <summary>
		/// Assigned only by SetupForm; read by the tab, close and parameter accessors.
		/// </summary>
		private DrawerContentsParameters p;

		protected BLogic BL;
		private object objectResult;

		/// <summary>
		/// Each list click first updates the clicked item through DCL, then redraws that list with
		/// false. Vouchers pass true to UpdateMasterDetail, while cards and cheques pass false.
		/// </summary>
		private void lbNotesCoins_ListClick(PosListBoxItem item) {
			DCL.UpdateNotesCoins(item);
			DCL.RedrawNotesCoinsListbox(false);
		}

		private void lbCurrencies_ListClick(PosListBoxItem item) {
			DCL.UpdateCurrencies(item);
			DCL.RedrawCurrenciesListbox(false);
		}

		private void lbCreditCards_ListClick(PosListBoxItem item) {
			DCL.UpdateMasterDetail(item, false);
			DCL.RedrawCreditCardsListbox(false);
		}

		private void lbVouchers_ListClick(PosListBoxItem item) {
			DCL.UpdateMasterDetail(item, true);
			DCL.RedrawVouchersListbox(false);
		}

		private void lbCheques_ListClick(PosListBoxItem item) {
			DCL.UpdateMasterDetail(item, false);
			DCL.RedrawChequesListbox(false);
		}

		private void lbCustomItems_ListClick(PosListBoxItem item) {
			DCL.UpdateCustomItems(item);
			DCL.RedrawCustomItemsListbox(false);
		}

		/// <summary>
		/// On the notes/coins tab, the cash-total toggle shows only in Select mode and the
		/// unused-items button is hidden. Other tabs hide the toggle. Currencies show the
		/// unused-items button only on final counts, whatever the filter setting, and the remaining
		/// tabs show it only when FilterPaymentItems is set.
		/// </summary>
		private void tabCounts_SelectedIndexChanged(object sender, EventArgs e) {
			DrawerContentsLogic.ActiveList listType = GetActiveList();
			if (listType == DrawerContentsLogic.ActiveList.NotesCoins) {
				if (p.NoteInputMode == DbShop.DrawerCashCountModes.Select) {
					SetCashTotalAmountVisibility(true);
				}
				SetShowAllItemsVisibility(false);
			} else {
				SetCashTotalAmountVisibility(false);

				if (listType == DrawerContentsLogic.ActiveList.Currencies && p.DrawerCount.IsInitDrawerCount) {
					SetShowAllItemsVisibility(false);
				} else if (listType == DrawerContentsLogic.ActiveList.Currencies && !p.DrawerCount.IsInitDrawerCount) {
					SetShowAllItemsVisibility(true);
				} else if (p.FilterPaymentItems) {
					SetShowAllItemsVisibility(true);
				} else {
					SetShowAllItemsVisibility(false);
				}
			}
			DCL.CalculateTabTotal(GetActiveList());
		}

		/// <summary>
		/// Applies only to a mandatory final count. Without SaveDrawerCount permission, or when
		/// called by a function, no menu is shown and result stays "1". Otherwise the index of the
		/// chosen button, as a string, picks the branch. "0" saves without the drawer check, and
		/// "1" closes with Cancel, needing a confirmation only for users without permission. "2",
		/// or declining that confirmation, leaves the dialog open with AbortClosing false.
		/// </summary>
		private void btClose_Click(object sender, EventArgs e) {
			if (p.FinalDrawerCountMandatory && !p.DrawerCount.IsInitDrawerCount) {
				string result = "1";
				bool adminChange = BL.CheckPermission("SaveDrawerCount", true);
				if (adminChange && !p.IsCalledByFunction) {
					MessageBoxParameters messageBoxParameters = new MessageBoxParameters(Trl.T("Do you want to stop closing?"));
					messageBoxParameters.ButtonsText.Clear();
					messageBoxParameters.ButtonsText.Add(Trl.T("Yes, saving drawer count"));
					messageBoxParameters.ButtonsText.Add(Trl.T("Yes, discarding drawer count"));
					messageBoxParameters.ButtonsText.Add(Trl.T("No, continue closing"));
					result = BL.MessageBox(messageBoxParameters).ToString();
				}
				switch (result) {
					case "0": //Yes, save drawer count
						p.AbortClosing = true;
						SavePrint(false);
						return;
					case "1": //Yes, Lose my unsaved work
						if (adminChange || BL.MsgQuestion(Trl.T("Do you really want to close your shift ?"), int.MaxValue)) { // Unsaved work will be lost.
							p.AbortClosing = true;
							DialogResult = DialogResult.Cancel;
							return;
						} else
							p.AbortClosing = false;
						break;
					case "2":
						p.AbortClosing = false;
						break;
				}
			} else {
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Both reset buttons pass the active list; which lists ResetAll clears is decided by DCL.
		/// </summary>
		private void btnResetPage_Click(object sender, EventArgs e) {
			DCL.ResetPage(GetActiveList());
		}

		private void btnResetAll_Click(object sender, EventArgs e) {
			DCL.ResetAll(GetActiveList());
		}

		private void btnSavePrint_Click(object sender, EventArgs e) {
			SavePrint(true);
		}

		/// <summary>
		/// DCL.SaveAndPrint reports success and returns any tolerance differences. If there are
		/// differences and the tolerance form is not hidden, any answer but OK calls AbortSave and
		/// keeps the dialog open. A failed save also leaves it open.
		/// </summary>
		public void SavePrint(bool doDrawerCheck) {
			DrawerCountTolerance[] diffStack;
			if (DCL.SaveAndPrint(doDrawerCheck, out diffStack)) {
				if (diffStack.Length > 0 && !p.HideToleranceForm) {
					using (DrawerToleranceCheckForm form = new DrawerToleranceCheckForm(diffStack, DCL.IsModifiable)) {
						if (form.ShowDialog(Coordinator.OwnerForm) != DialogResult.OK) {
							DCL.AbortSave();
							return;
						}
					}
				}
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Flips between itemised notes/coins and a single total, swaps which control is visible
		/// and relabels the button to offer the other mode.
		/// </summary>
		private void btnCashTotalAmount_Click(object sender, EventArgs e) {
			DCL.AddedCashAmountUsed = !DCL.AddedCashAmountUsed;
			lbNotesCoins.Visible = !DCL.AddedCashAmountUsed;
			pnlAddedCashAmount.Visible = DCL.AddedCashAmountUsed;
			if (DCL.AddedCashAmountUsed)
				btnCashTotalAmount.Text = Trl.T("Specify detailed notes/coins");
			else
				btnCashTotalAmount.Text = Trl.T("Specify cash total amount");
		}

		/// <summary>
		/// Flips the active list's filter; while filtering is on, the button offers to show unused
		/// items, otherwise to hide them.
		/// </summary>
		private void btnShowAllItems_Click(object sender, EventArgs e) {
			DrawerContentsLogic.ActiveList list = GetActiveList();
			DCL.SetFilterUnusedPayments(list, !DCL.GetFilterUnusedPayments(list));
			if (DCL.GetFilterUnusedPayments(list))
				btnShowAllItems.Text = Trl.T("Show unused items");
			else
				btnShowAllItems.Text = Trl.T("Hide unused items");
		}

		private void SetCashTotalAmountVisibility(bool visible) {
			btnCashTotalAmount.Visible = visible;
		}

		/// <summary>
		/// The unused-items button is always hidden on notes/coins. For other lists its text is
		/// first synced to that list's current filter, so DCL must already exist.
		/// </summary>
		private void SetShowAllItemsVisibility(bool visible) {
			DrawerContentsLogic.ActiveList list = GetActiveList();
			if (list == DrawerContentsLogic.ActiveList.NotesCoins) {
				visible = false;
			} else {
				if (DCL.GetFilterUnusedPayments(list))
					btnShowAllItems.Text = Trl.T("Show unused items");
				else
					btnShowAllItems.Text = Trl.T("Hide unused items");
			}
			
			btnShowAllItems.Visible = visible;
		}

		/// <summary>
		/// The "..." button on the total-amount panel lets DCL take the direct cash total.
		/// </summary>
		private void btnTotalCashAmount_Click(object sender, EventArgs e) {
			DCL.UpdateTotalCashAmount();
		}

		/// <summary>
		/// Repositions the main controls with scaled rectangles on a smaller portrait grid.
		/// </summary>
		private void ConvertToPortrait() {
			SuspendLayout();
			lblMessage.Bounds = UserInterfaceHelper.ScaledRectangle(2, 2, 236, 32);
			tabCounts.Bounds = UserInterfaceHelper.ScaledRectangle(2, 36, 236, 216);
			lblTabTotal.Bounds = UserInterfaceHelper.ScaledRectangle(3, 256, 117, 24);
			lblTotal.Bounds = UserInterfaceHelper.ScaledRectangle(122, 256, 115, 24);
			btnSavePrint.Bounds = UserInterfaceHelper.ScaledRectangle(1, 284, 59, 35);
			btnClose.Bounds = UserInterfaceHelper.ScaledRectangle(61, 284, 59, 35);
			btnResetPage.Bounds = UserInterfaceHelper.ScaledRectangle(121, 284, 59, 35);
			btnResetAll.Bounds = UserInterfaceHelper.ScaledRectangle(181, 284, 59, 35);
			btnCashTotalAmount.Bounds = UserInterfaceHelper.ScaledRectangle(180, 229, 59, 25);
			ResumeLayout();
		}

		public event ManageCardsAndBarcodesDelegate OnDisableCardsAndBarcodes;
		public event ManageCardsAndBarcodesDelegate OnReEnableCardsAndBarcodes;

		/// <summary>
		/// Subscribers can set abort to true, stopping the form from switching card checking and
		/// the barcode reader itself. All subscribers share the same variable, so its value after
		/// the last one runs decides.
		/// </summary>
		public delegate void ManageCardsAndBarcodesDelegate(ref bool abort);

		/// <summary>
		/// Disables card checks and the barcode reader while the form is shown.
		/// </summary>
		private void DrawerContentsForm_Shown(object sender, EventArgs e) {
			bool abort = false;
			if (OnDisableCardsAndBarcodes != null)
				OnDisableCardsAndBarcodes(ref abort);
			if (abort == false) {
				BL.CoordinEvent(BLogic.BLogicEvents.DisableCheckCards);
				BL.CoordinEvent(BLogic.BLogicEvents.ManageBarcodeReader, BarcodeReaderCommand.Disable);
			}
		}

		/// <summary>
		/// Re-enables what the Shown handler disabled, under the same abort rule.
		/// </summary>
		private void DrawerContentsForm_FormClosed(object sender, FormClosedEventArgs e) {
			bool abort = false;
			if (OnReEnableCardsAndBarcodes != null)
				OnReEnableCardsAndBarcodes(ref abort);
			if (abort == false) {
				BL.CoordinEvent(BLogic.BLogicEvents.ReEnableCheckCards);
				BL.CoordinEvent(BLogic.BLogicEvents.ManageBarcodeReader, BarcodeReaderCommand.Enable);
			}
		}
	}
}
