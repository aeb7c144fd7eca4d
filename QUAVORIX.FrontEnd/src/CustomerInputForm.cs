/*
 * A modal touch-screen dialog that creates or edits a customer: card number, name, card type,
 * payment, price level, address and fiscal data, and extra card numbers. InputCustomer builds the
 * form and calls SetupForm, which fills the controls from CustomerInputParameters and can refuse
 * to open the dialog. It then runs ShowDialog and, on OK, copies the controls into a
 * CustomerInputResult. Text fields are edited through keypad callbacks. Payment and price level
 * cycle through arrays built during setup. Extra card numbers live in additionalCardsNumbers, and
 * the list box is rebuilt from that list. btnAccept_Click applies country-specific checks before
 * closing with OK, and scanned badges arrive through AcceptObject.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using QUAVORIX.Debug;

using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.DataClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;

namespace QUAVORIX.FrontEnd
{
	/// <summary>
	/// Implements IObjectResult so a scanned card can be delivered through AcceptObject while the
	/// dialog is open.
	/// </summary>
	public class CustomerInputForm : Form, IObjectResult
	{
		/// <summary>
		/// Pairs an integer ID with its display text. The payments and pricelevels arrays hold one
		/// element per parameter line, in the same order as the parameter lists.
		/// </summary>
		private struct ListElement
		{
			public int ID;
			public string Message;
		}

		protected FormControlsHelper formControlsHelper;
		protected System.Windows.Forms.TabControl tabCounts;
		protected System.Windows.Forms.TabPage tabMainInfo;
		protected System.Windows.Forms.TabPage tabAddress;
		private System.Windows.Forms.Label lblCardNumber;
		private System.Windows.Forms.Label lblName;
		protected System.Windows.Forms.TextBox tbName;
		protected System.Windows.Forms.TextBox tbCardNumber;
		protected PosButton2 btnEnterCardNumber;
		protected PosButton2 btnEnterName;
		protected PosButton2 btnTypeCredit;
		protected PosButton2 btnTypePrepayment;
		protected PosButton2 btnTypeIdentification;
		private System.Windows.Forms.GroupBox gbCardType;
		private System.Windows.Forms.Label lblPayment;
		protected System.Windows.Forms.TextBox tbPayment;
		protected PosButton2 btnPaymentUp;
		protected PosButton2 btnPaymentDown;
		protected PosButton2 btnPricelevelDown;
		protected PosButton2 btnPricelevelUp;
		protected System.Windows.Forms.TextBox tbPricelevel;
		private System.Windows.Forms.Label lblPricelevel;
		protected PosButton2 btnAutoCardNumber;
		private System.Windows.Forms.Label lblPrompt;
		protected PosButton2 btnAccept;
		private PosButton2 btnCancel;
		protected PosButton2 btnEnterStreet;
		private System.Windows.Forms.Label lblStreet;
		protected System.Windows.Forms.TextBox tbStreet;
		protected PosButton2 btnEnterCity;
		protected System.Windows.Forms.Label lblCity;
		protected System.Windows.Forms.TextBox tbCity;
		protected PosButton2 btnEnterZIP;
		protected System.Windows.Forms.Label lblZIP;
		protected System.Windows.Forms.TextBox tbZIP;
		protected PosButton2 btnEnterProvince;
		protected System.Windows.Forms.Label lblProvince;
		protected System.Windows.Forms.TextBox tbState;
		protected PosButton2 btnEnterCountry;
		private System.Windows.Forms.Label lblCountry;
		protected System.Windows.Forms.TextBox tbCountry;
		protected PosButton2 btnEnterFiscalCode;
		private System.Windows.Forms.Label lblFiscalCode;
		protected System.Windows.Forms.TextBox tbFiscalCode;
		private PosButton2 btnPrintData;
		protected System.Windows.Forms.TextBox tbVatNumber;
		protected PosButton2 btnEnterVatNumber;
		private System.Windows.Forms.Label lblVatNumber;
		protected System.Windows.Forms.TabPage tabAdditionalCardNum;
		private QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbAdditionalCardNum;
		protected PosButton2 btnTypePrepaymentPostcollected;
		/// <summary>
		/// Copied from the parameters in SetupForm. It is read only in the non-French branch of
		/// btnAccept_Click.
		/// </summary>
		private bool MandatoryFiscalData;
		private Label lblCardTypeDescription;
		/// <summary>
		/// Stays -1 until SetupForm selects an entry. After that, each index stays within its array
		/// because SetCurrentPayment and SetCurrentPricelevel wrap every move.
		/// </summary>
		private int paymentIndex = -1, pricelevelIndex = -1;
		/// <summary>
		/// These equal the array lengths and are the wrap bounds used by SetCurrentPayment and
		/// SetCurrentPricelevel.
		/// </summary>
		private int numPayments, numPricelevels;
		/// <summary>
		/// Taken from the parameters. If null, it is fetched from the database on the first Auto
		/// click and then reused on later toggles.
		/// </summary>
		private string nextAutomaticCardNumber;
		/// <summary>
		/// The list box is always rebuilt from this list. The reference never changes, so the
		/// result built on OK shares this same list object.
		/// </summary>
		private readonly List<string> additionalCardsNumbers = new List<string>();
		private readonly string fontName = "Arial";
		private readonly int fontSize = 20;
		/// <summary>
		/// Assigned in SetupForm. Every "..." button goes through it via InputText, while the
		/// extra-card entry uses BL.AlphaKeypad instead.
		/// </summary>
		KeypadCallback alphaKeypadCallback;
		/// <summary>
		/// Assigned in SetupForm. Almost every handler relies on it for messages, database access
		/// and printing.
		/// </summary>
		protected BLogic BL;
		private ListElement[] payments, pricelevels;

		/// <summary>
		/// Set by lbAdditionalCardNum_ListClick and cleared by lbAdditionalCardNum_MouseClick. It
		/// keeps a delete click from also opening the insert keypad.
		/// </summary>
		private bool skipRequest = false;

		private System.ComponentModel.Container components = null;

		public CustomerInputForm()
		{
			// Must run first because it creates the buttons that get skin images below. The
			// designer sets their Image to null.
			InitializeComponent();
			btnPaymentUp.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxUp, PosControlResources.GetLineUP());
			btnPricelevelUp.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxUp, PosControlResources.GetLineUP());

			btnPaymentDown.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxDown, PosControlResources.GetLineDN());
			btnPricelevelDown.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxDown, PosControlResources.GetLineDN());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds three tab pages (main info, address, additional card numbers) plus the prompt and
		/// bottom buttons. All four card-type buttons share paymentTypeClick, and each "..." button
		/// has its own handler. btnTypePrepayment gets no text here; ShowPrepaymentTypes sets it.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabCounts = new System.Windows.Forms.TabControl();
            this.tabMainInfo = new System.Windows.Forms.TabPage();
            this.btnAutoCardNumber = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnPricelevelDown = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnPricelevelUp = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tbPricelevel = new System.Windows.Forms.TextBox();
            this.lblPricelevel = new System.Windows.Forms.Label();
            this.btnPaymentDown = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnPaymentUp = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tbPayment = new System.Windows.Forms.TextBox();
            this.lblPayment = new System.Windows.Forms.Label();
            this.btnEnterName = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterCardNumber = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.gbCardType = new System.Windows.Forms.GroupBox();
            this.lblCardTypeDescription = new System.Windows.Forms.Label();
            this.btnTypeIdentification = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnTypePrepaymentPostcollected = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnTypePrepayment = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnTypeCredit = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblName = new System.Windows.Forms.Label();
            this.lblCardNumber = new System.Windows.Forms.Label();
            this.tbCardNumber = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.tabAddress = new System.Windows.Forms.TabPage();
            this.lblVatNumber = new System.Windows.Forms.Label();
            this.tbVatNumber = new System.Windows.Forms.TextBox();
            this.lblFiscalCode = new System.Windows.Forms.Label();
            this.tbFiscalCode = new System.Windows.Forms.TextBox();
            this.lblCountry = new System.Windows.Forms.Label();
            this.tbCountry = new System.Windows.Forms.TextBox();
            this.lblProvince = new System.Windows.Forms.Label();
            this.tbState = new System.Windows.Forms.TextBox();
            this.lblZIP = new System.Windows.Forms.Label();
            this.tbZIP = new System.Windows.Forms.TextBox();
            this.lblCity = new System.Windows.Forms.Label();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.lblStreet = new System.Windows.Forms.Label();
            this.tbStreet = new System.Windows.Forms.TextBox();
            this.btnEnterVatNumber = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterFiscalCode = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterCountry = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterProvince = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterZIP = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterCity = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterStreet = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tabAdditionalCardNum = new System.Windows.Forms.TabPage();
            this.lbAdditionalCardNum = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.btnPrintData = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAccept = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tabCounts.SuspendLayout();
            this.tabMainInfo.SuspendLayout();
            this.gbCardType.SuspendLayout();
            this.tabAddress.SuspendLayout();
            this.tabAdditionalCardNum.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCounts
            // 
            this.tabCounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCounts.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabCounts.ItemSize = new System.Drawing.Size(146, 45);
            this.tabCounts.Location = new System.Drawing.Point(0, 72);
            this.tabCounts.Multiline = true;
            this.tabCounts.Name = "tabCounts";
            this.tabCounts.Padding = new System.Drawing.Point(12, 3);
            this.tabCounts.SelectedIndex = 0;
            this.tabCounts.Size = new System.Drawing.Size(768, 505);
            this.tabCounts.TabIndex = 0;
            this.tabCounts.Controls.Add(this.tabMainInfo);
            this.tabCounts.Controls.Add(this.tabAddress);
            this.tabCounts.Controls.Add(this.tabAdditionalCardNum);
            // 
            // tabMainInfo
            // 
            this.tabMainInfo.Controls.Add(this.btnAutoCardNumber);
            this.tabMainInfo.Controls.Add(this.btnPricelevelDown);
            this.tabMainInfo.Controls.Add(this.btnPricelevelUp);
            this.tabMainInfo.Controls.Add(this.tbPricelevel);
            this.tabMainInfo.Controls.Add(this.lblPricelevel);
            this.tabMainInfo.Controls.Add(this.btnPaymentDown);
            this.tabMainInfo.Controls.Add(this.btnPaymentUp);
            this.tabMainInfo.Controls.Add(this.tbPayment);
            this.tabMainInfo.Controls.Add(this.lblPayment);
            this.tabMainInfo.Controls.Add(this.btnEnterName);
            this.tabMainInfo.Controls.Add(this.btnEnterCardNumber);
            this.tabMainInfo.Controls.Add(this.gbCardType);
            this.tabMainInfo.Controls.Add(this.lblName);
            this.tabMainInfo.Controls.Add(this.lblCardNumber);
            this.tabMainInfo.Controls.Add(this.tbCardNumber);
            this.tabMainInfo.Controls.Add(this.tbName);
            this.tabMainInfo.Location = new System.Drawing.Point(4, 49);
            this.tabMainInfo.Name = "tabMainInfo";
            this.tabMainInfo.Size = new System.Drawing.Size(760, 452);
            this.tabMainInfo.TabIndex = 0;
            this.tabMainInfo.Text = "Main info";
            // 
            // btnAutoCardNumber
            // 
            this.btnAutoCardNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoCardNumber.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAutoCardNumber.DisplaySkinCheckbox = false;
            this.btnAutoCardNumber.DoubleClickToClick = true;
            this.btnAutoCardNumber.DrawFocusRectangle = false;
            this.btnAutoCardNumber.DrawInvalid = false;
            this.btnAutoCardNumber.DrawPushed = false;
            this.btnAutoCardNumber.DrawShadow = false;
            this.btnAutoCardNumber.ForcedParent = null;
            this.btnAutoCardNumber.Image = null;
            this.btnAutoCardNumber.InvertedColors = false;
            this.btnAutoCardNumber.Location = new System.Drawing.Point(672, 8);
            this.btnAutoCardNumber.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAutoCardNumber.Name = "btnAutoCardNumber";
            this.btnAutoCardNumber.Size = new System.Drawing.Size(80, 40);
            this.btnAutoCardNumber.TabIndex = 3;
            this.btnAutoCardNumber.TabStop = false;
            this.btnAutoCardNumber.Text = "Auto";
            this.btnAutoCardNumber.Click += new System.EventHandler(this.btnAutoCardNumber_Click);
            // 
            // btnPricelevelDown
            // 
            this.btnPricelevelDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPricelevelDown.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPricelevelDown.DisplaySkinCheckbox = false;
            this.btnPricelevelDown.DoubleClickToClick = true;
            this.btnPricelevelDown.DrawFocusRectangle = false;
            this.btnPricelevelDown.DrawInvalid = false;
            this.btnPricelevelDown.DrawPushed = false;
            this.btnPricelevelDown.DrawShadow = false;
            this.btnPricelevelDown.ForcedParent = null;
            this.btnPricelevelDown.Image = null;
            this.btnPricelevelDown.InvertedColors = false;
            this.btnPricelevelDown.Location = new System.Drawing.Point(696, 327);
            this.btnPricelevelDown.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnPricelevelDown.Name = "btnPricelevelDown";
            this.btnPricelevelDown.Size = new System.Drawing.Size(48, 40);
            this.btnPricelevelDown.TabIndex = 15;
            this.btnPricelevelDown.TabStop = false;
            this.btnPricelevelDown.Click += new System.EventHandler(this.btnPricelevelDown_Click);
            // 
            // btnPricelevelUp
            // 
            this.btnPricelevelUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPricelevelUp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPricelevelUp.DisplaySkinCheckbox = false;
            this.btnPricelevelUp.DoubleClickToClick = true;
            this.btnPricelevelUp.DrawFocusRectangle = false;
            this.btnPricelevelUp.DrawInvalid = false;
            this.btnPricelevelUp.DrawPushed = false;
            this.btnPricelevelUp.DrawShadow = false;
            this.btnPricelevelUp.ForcedParent = null;
            this.btnPricelevelUp.Image = null;
            this.btnPricelevelUp.InvertedColors = false;
            this.btnPricelevelUp.Location = new System.Drawing.Point(696, 287);
            this.btnPricelevelUp.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnPricelevelUp.Name = "btnPricelevelUp";
            this.btnPricelevelUp.Size = new System.Drawing.Size(48, 40);
            this.btnPricelevelUp.TabIndex = 14;
            this.btnPricelevelUp.TabStop = false;
            this.btnPricelevelUp.Click += new System.EventHandler(this.btnPricelevelUp_Click);
            // 
            // tbPricelevel
            // 
            this.tbPricelevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPricelevel.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbPricelevel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbPricelevel.Location = new System.Drawing.Point(208, 311);
            this.tbPricelevel.Name = "tbPricelevel";
            this.tbPricelevel.Size = new System.Drawing.Size(480, 43);
            this.tbPricelevel.TabIndex = 13;
            // 
            // lblPricelevel
            // 
            this.lblPricelevel.Location = new System.Drawing.Point(8, 319);
            this.lblPricelevel.Name = "lblPricelevel";
            this.lblPricelevel.Size = new System.Drawing.Size(192, 23);
            this.lblPricelevel.TabIndex = 12;
            this.lblPricelevel.Text = "Pricelevel";
            // 
            // btnPaymentDown
            // 
            this.btnPaymentDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPaymentDown.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPaymentDown.DisplaySkinCheckbox = false;
            this.btnPaymentDown.DoubleClickToClick = true;
            this.btnPaymentDown.DrawFocusRectangle = false;
            this.btnPaymentDown.DrawInvalid = false;
            this.btnPaymentDown.DrawPushed = false;
            this.btnPaymentDown.DrawShadow = false;
            this.btnPaymentDown.ForcedParent = null;
            this.btnPaymentDown.Image = null;
            this.btnPaymentDown.InvertedColors = false;
            this.btnPaymentDown.Location = new System.Drawing.Point(696, 241);
            this.btnPaymentDown.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnPaymentDown.Name = "btnPaymentDown";
            this.btnPaymentDown.Size = new System.Drawing.Size(48, 40);
            this.btnPaymentDown.TabIndex = 11;
            this.btnPaymentDown.TabStop = false;
            this.btnPaymentDown.Click += new System.EventHandler(this.btnPaymentDown_Click);
            // 
            // btnPaymentUp
            // 
            this.btnPaymentUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPaymentUp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPaymentUp.DisplaySkinCheckbox = false;
            this.btnPaymentUp.DoubleClickToClick = true;
            this.btnPaymentUp.DrawFocusRectangle = false;
            this.btnPaymentUp.DrawInvalid = false;
            this.btnPaymentUp.DrawPushed = false;
            this.btnPaymentUp.DrawShadow = false;
            this.btnPaymentUp.ForcedParent = null;
            this.btnPaymentUp.Image = null;
            this.btnPaymentUp.InvertedColors = false;
            this.btnPaymentUp.Location = new System.Drawing.Point(696, 201);
            this.btnPaymentUp.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnPaymentUp.Name = "btnPaymentUp";
            this.btnPaymentUp.Size = new System.Drawing.Size(48, 40);
            this.btnPaymentUp.TabIndex = 10;
            this.btnPaymentUp.TabStop = false;
            this.btnPaymentUp.Click += new System.EventHandler(this.btnPaymentUp_Click);
            // 
            // tbPayment
            // 
            this.tbPayment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPayment.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbPayment.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbPayment.Location = new System.Drawing.Point(210, 220);
            this.tbPayment.Name = "tbPayment";
            this.tbPayment.Size = new System.Drawing.Size(480, 43);
            this.tbPayment.TabIndex = 9;
            // 
            // lblPayment
            // 
            this.lblPayment.Location = new System.Drawing.Point(8, 233);
            this.lblPayment.Name = "lblPayment";
            this.lblPayment.Size = new System.Drawing.Size(192, 23);
            this.lblPayment.TabIndex = 8;
            this.lblPayment.Text = "Payment";
            // 
            // btnEnterName
            // 
            this.btnEnterName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterName.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterName.DisplaySkinCheckbox = false;
            this.btnEnterName.DoubleClickToClick = true;
            this.btnEnterName.DrawFocusRectangle = false;
            this.btnEnterName.DrawInvalid = false;
            this.btnEnterName.DrawPushed = false;
            this.btnEnterName.DrawShadow = false;
            this.btnEnterName.ForcedParent = null;
            this.btnEnterName.Image = null;
            this.btnEnterName.InvertedColors = false;
            this.btnEnterName.Location = new System.Drawing.Point(696, 57);
            this.btnEnterName.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterName.Name = "btnEnterName";
            this.btnEnterName.Size = new System.Drawing.Size(56, 40);
            this.btnEnterName.TabIndex = 6;
            this.btnEnterName.TabStop = false;
            this.btnEnterName.Text = "...";
            this.btnEnterName.Click += new System.EventHandler(this.btnEnterName_Click);
            // 
            // btnEnterCardNumber
            // 
            this.btnEnterCardNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterCardNumber.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterCardNumber.DisplaySkinCheckbox = false;
            this.btnEnterCardNumber.DoubleClickToClick = true;
            this.btnEnterCardNumber.DrawFocusRectangle = false;
            this.btnEnterCardNumber.DrawInvalid = false;
            this.btnEnterCardNumber.DrawPushed = false;
            this.btnEnterCardNumber.DrawShadow = false;
            this.btnEnterCardNumber.ForcedParent = null;
            this.btnEnterCardNumber.Image = null;
            this.btnEnterCardNumber.InvertedColors = false;
            this.btnEnterCardNumber.Location = new System.Drawing.Point(608, 8);
            this.btnEnterCardNumber.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterCardNumber.Name = "btnEnterCardNumber";
            this.btnEnterCardNumber.Size = new System.Drawing.Size(56, 40);
            this.btnEnterCardNumber.TabIndex = 2;
            this.btnEnterCardNumber.TabStop = false;
            this.btnEnterCardNumber.Text = "...";
            this.btnEnterCardNumber.Click += new System.EventHandler(this.btnEnterCardNumber_Click);
            // 
            // gbCardType
            // 
            this.gbCardType.Controls.Add(this.lblCardTypeDescription);
            this.gbCardType.Controls.Add(this.btnTypeIdentification);
            this.gbCardType.Controls.Add(this.btnTypePrepaymentPostcollected);
            this.gbCardType.Controls.Add(this.btnTypePrepayment);
            this.gbCardType.Controls.Add(this.btnTypeCredit);
            this.gbCardType.Location = new System.Drawing.Point(8, 106);
            this.gbCardType.Name = "gbCardType";
            this.gbCardType.Size = new System.Drawing.Size(680, 104);
            this.gbCardType.TabIndex = 7;
            this.gbCardType.TabStop = false;
            this.gbCardType.Text = "Card type";
            // 
            // lblCardTypeDescription
            // 
            this.lblCardTypeDescription.AutoSize = true;
            this.lblCardTypeDescription.Location = new System.Drawing.Point(13, 49);
            this.lblCardTypeDescription.Name = "lblCardTypeDescription";
            this.lblCardTypeDescription.Size = new System.Drawing.Size(218, 22);
            this.lblCardTypeDescription.TabIndex = 0;
            this.lblCardTypeDescription.Text = "Card Type Description";
            // 
            // btnTypeIdentification
            // 
            this.btnTypeIdentification.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTypeIdentification.DisplaySkinCheckbox = false;
            this.btnTypeIdentification.DoubleClickToClick = true;
            this.btnTypeIdentification.DrawFocusRectangle = false;
            this.btnTypeIdentification.DrawInvalid = false;
            this.btnTypeIdentification.DrawPushed = false;
            this.btnTypeIdentification.DrawShadow = false;
            this.btnTypeIdentification.ForcedParent = null;
            this.btnTypeIdentification.Image = null;
            this.btnTypeIdentification.InvertedColors = false;
            this.btnTypeIdentification.Location = new System.Drawing.Point(509, 32);
            this.btnTypeIdentification.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnTypeIdentification.Name = "btnTypeIdentification";
            this.btnTypeIdentification.Size = new System.Drawing.Size(160, 56);
            this.btnTypeIdentification.TabIndex = 2;
            this.btnTypeIdentification.TabStop = false;
            this.btnTypeIdentification.Text = "Identification";
            this.btnTypeIdentification.Click += new System.EventHandler(this.paymentTypeClick);
            // 
            // btnTypePrepaymentPostcollected
            // 
            this.btnTypePrepaymentPostcollected.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTypePrepaymentPostcollected.DisplaySkinCheckbox = false;
            this.btnTypePrepaymentPostcollected.DoubleClickToClick = true;
            this.btnTypePrepaymentPostcollected.DrawFocusRectangle = false;
            this.btnTypePrepaymentPostcollected.DrawInvalid = false;
            this.btnTypePrepaymentPostcollected.DrawPushed = false;
            this.btnTypePrepaymentPostcollected.DrawShadow = false;
            this.btnTypePrepaymentPostcollected.ForcedParent = null;
            this.btnTypePrepaymentPostcollected.Image = null;
            this.btnTypePrepaymentPostcollected.InvertedColors = false;
            this.btnTypePrepaymentPostcollected.Location = new System.Drawing.Point(343, 32);
            this.btnTypePrepaymentPostcollected.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnTypePrepaymentPostcollected.Name = "btnTypePrepaymentPostcollected";
            this.btnTypePrepaymentPostcollected.Size = new System.Drawing.Size(160, 56);
            this.btnTypePrepaymentPostcollected.TabIndex = 1;
            this.btnTypePrepaymentPostcollected.TabStop = false;
            this.btnTypePrepaymentPostcollected.Text = "Prepayment Postcollected";
            this.btnTypePrepaymentPostcollected.Click += new System.EventHandler(this.paymentTypeClick);
            // 
            // btnTypePrepayment
            // 
            this.btnTypePrepayment.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTypePrepayment.DisplaySkinCheckbox = false;
            this.btnTypePrepayment.DoubleClickToClick = true;
            this.btnTypePrepayment.DrawFocusRectangle = false;
            this.btnTypePrepayment.DrawInvalid = false;
            this.btnTypePrepayment.DrawPushed = false;
            this.btnTypePrepayment.DrawShadow = false;
            this.btnTypePrepayment.ForcedParent = null;
            this.btnTypePrepayment.Image = null;
            this.btnTypePrepayment.InvertedColors = false;
            this.btnTypePrepayment.Location = new System.Drawing.Point(177, 32);
            this.btnTypePrepayment.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnTypePrepayment.Name = "btnTypePrepayment";
            this.btnTypePrepayment.Size = new System.Drawing.Size(160, 56);
            this.btnTypePrepayment.TabIndex = 1;
            this.btnTypePrepayment.TabStop = false;
            this.btnTypePrepayment.Click += new System.EventHandler(this.paymentTypeClick);
            // 
            // btnTypeCredit
            // 
            this.btnTypeCredit.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTypeCredit.DisplaySkinCheckbox = false;
            this.btnTypeCredit.DoubleClickToClick = true;
            this.btnTypeCredit.DrawFocusRectangle = false;
            this.btnTypeCredit.DrawInvalid = false;
            this.btnTypeCredit.DrawPushed = false;
            this.btnTypeCredit.DrawShadow = false;
            this.btnTypeCredit.ForcedParent = null;
            this.btnTypeCredit.Image = null;
            this.btnTypeCredit.InvertedColors = false;
            this.btnTypeCredit.Location = new System.Drawing.Point(11, 32);
            this.btnTypeCredit.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnTypeCredit.Name = "btnTypeCredit";
            this.btnTypeCredit.Size = new System.Drawing.Size(160, 56);
            this.btnTypeCredit.TabIndex = 0;
            this.btnTypeCredit.TabStop = false;
            this.btnTypeCredit.Text = "Credit";
            this.btnTypeCredit.Click += new System.EventHandler(this.paymentTypeClick);
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(8, 66);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(192, 23);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "Name";
            // 
            // lblCardNumber
            // 
            this.lblCardNumber.Location = new System.Drawing.Point(8, 16);
            this.lblCardNumber.Name = "lblCardNumber";
            this.lblCardNumber.Size = new System.Drawing.Size(192, 23);
            this.lblCardNumber.TabIndex = 0;
            this.lblCardNumber.Text = "Card number";
            // 
            // tbCardNumber
            // 
            this.tbCardNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCardNumber.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbCardNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbCardNumber.Location = new System.Drawing.Point(208, 8);
            this.tbCardNumber.MaxLength = 30;
            this.tbCardNumber.Name = "tbCardNumber";
            this.tbCardNumber.Size = new System.Drawing.Size(392, 43);
            this.tbCardNumber.TabIndex = 1;
            this.tbCardNumber.TextChanged += new System.EventHandler(this.tbCardNumber_TextChanged);
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbName.Location = new System.Drawing.Point(208, 57);
            this.tbName.MaxLength = 40;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(480, 43);
            this.tbName.TabIndex = 5;
            // 
            // tabAddress
            // 
            this.tabAddress.Controls.Add(this.lblVatNumber);
            this.tabAddress.Controls.Add(this.tbVatNumber);
            this.tabAddress.Controls.Add(this.lblFiscalCode);
            this.tabAddress.Controls.Add(this.tbFiscalCode);
            this.tabAddress.Controls.Add(this.lblCountry);
            this.tabAddress.Controls.Add(this.tbCountry);
            this.tabAddress.Controls.Add(this.lblProvince);
            this.tabAddress.Controls.Add(this.tbState);
            this.tabAddress.Controls.Add(this.lblZIP);
            this.tabAddress.Controls.Add(this.tbZIP);
            this.tabAddress.Controls.Add(this.lblCity);
            this.tabAddress.Controls.Add(this.tbCity);
            this.tabAddress.Controls.Add(this.lblStreet);
            this.tabAddress.Controls.Add(this.tbStreet);
            this.tabAddress.Controls.Add(this.btnEnterVatNumber);
            this.tabAddress.Controls.Add(this.btnEnterFiscalCode);
            this.tabAddress.Controls.Add(this.btnEnterCountry);
            this.tabAddress.Controls.Add(this.btnEnterProvince);
            this.tabAddress.Controls.Add(this.btnEnterZIP);
            this.tabAddress.Controls.Add(this.btnEnterCity);
            this.tabAddress.Controls.Add(this.btnEnterStreet);
            this.tabAddress.Location = new System.Drawing.Point(4, 49);
            this.tabAddress.Name = "tabAddress";
            this.tabAddress.Size = new System.Drawing.Size(760, 452);
            this.tabAddress.TabIndex = 1;
            this.tabAddress.Text = "Address";
            this.tabAddress.Visible = false;
            // 
            // lblVatNumber
            // 
            this.lblVatNumber.Location = new System.Drawing.Point(8, 308);
            this.lblVatNumber.Name = "lblVatNumber";
            this.lblVatNumber.Size = new System.Drawing.Size(192, 23);
            this.lblVatNumber.TabIndex = 18;
            this.lblVatNumber.Text = "Vat number";
            // 
            // tbVatNumber
            // 
            this.tbVatNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVatNumber.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbVatNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbVatNumber.Location = new System.Drawing.Point(208, 298);
            this.tbVatNumber.MaxLength = 20;
            this.tbVatNumber.Name = "tbVatNumber";
            this.tbVatNumber.Size = new System.Drawing.Size(480, 43);
            this.tbVatNumber.TabIndex = 19;
            // 
            // lblFiscalCode
            // 
            this.lblFiscalCode.Location = new System.Drawing.Point(8, 248);
            this.lblFiscalCode.Name = "lblFiscalCode";
            this.lblFiscalCode.Size = new System.Drawing.Size(192, 23);
            this.lblFiscalCode.TabIndex = 15;
            this.lblFiscalCode.Text = "Fiscal code";
            // 
            // tbFiscalCode
            // 
            this.tbFiscalCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFiscalCode.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbFiscalCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbFiscalCode.Location = new System.Drawing.Point(208, 240);
            this.tbFiscalCode.MaxLength = 20;
            this.tbFiscalCode.Name = "tbFiscalCode";
            this.tbFiscalCode.Size = new System.Drawing.Size(480, 43);
            this.tbFiscalCode.TabIndex = 16;
            // 
            // lblCountry
            // 
            this.lblCountry.Location = new System.Drawing.Point(8, 192);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(192, 23);
            this.lblCountry.TabIndex = 12;
            this.lblCountry.Text = "Country";
            // 
            // tbCountry
            // 
            this.tbCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCountry.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbCountry.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbCountry.Location = new System.Drawing.Point(208, 184);
            this.tbCountry.MaxLength = 20;
            this.tbCountry.Name = "tbCountry";
            this.tbCountry.Size = new System.Drawing.Size(480, 43);
            this.tbCountry.TabIndex = 13;
            // 
            // lblProvince
            // 
            this.lblProvince.Location = new System.Drawing.Point(384, 136);
            this.lblProvince.Name = "lblProvince";
            this.lblProvince.Size = new System.Drawing.Size(160, 23);
            this.lblProvince.TabIndex = 9;
            this.lblProvince.Text = "Province";
            // 
            // tbState
            // 
            this.tbState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbState.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbState.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbState.Location = new System.Drawing.Point(544, 128);
            this.tbState.MaxLength = 3;
            this.tbState.Name = "tbState";
            this.tbState.Size = new System.Drawing.Size(144, 43);
            this.tbState.TabIndex = 10;
            // 
            // lblZIP
            // 
            this.lblZIP.Location = new System.Drawing.Point(8, 136);
            this.lblZIP.Name = "lblZIP";
            this.lblZIP.Size = new System.Drawing.Size(152, 23);
            this.lblZIP.TabIndex = 6;
            this.lblZIP.Text = "ZIP";
            // 
            // tbZIP
            // 
            this.tbZIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZIP.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbZIP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbZIP.Location = new System.Drawing.Point(168, 128);
            this.tbZIP.MaxLength = 10;
            this.tbZIP.Name = "tbZIP";
            this.tbZIP.Size = new System.Drawing.Size(144, 43);
            this.tbZIP.TabIndex = 7;
            // 
            // lblCity
            // 
            this.lblCity.Location = new System.Drawing.Point(8, 80);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(192, 23);
            this.lblCity.TabIndex = 3;
            this.lblCity.Text = "City";
            // 
            // tbCity
            // 
            this.tbCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCity.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbCity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbCity.Location = new System.Drawing.Point(208, 72);
            this.tbCity.MaxLength = 40;
            this.tbCity.Name = "tbCity";
            this.tbCity.Size = new System.Drawing.Size(480, 43);
            this.tbCity.TabIndex = 4;
            // 
            // lblStreet
            // 
            this.lblStreet.Location = new System.Drawing.Point(8, 24);
            this.lblStreet.Name = "lblStreet";
            this.lblStreet.Size = new System.Drawing.Size(192, 23);
            this.lblStreet.TabIndex = 0;
            this.lblStreet.Text = "Street";
            // 
            // tbStreet
            // 
            this.tbStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStreet.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbStreet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbStreet.Location = new System.Drawing.Point(208, 16);
            this.tbStreet.MaxLength = 40;
            this.tbStreet.Name = "tbStreet";
            this.tbStreet.Size = new System.Drawing.Size(480, 43);
            this.tbStreet.TabIndex = 1;
            // 
            // btnEnterVatNumber
            // 
            this.btnEnterVatNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterVatNumber.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterVatNumber.DisplaySkinCheckbox = false;
            this.btnEnterVatNumber.DoubleClickToClick = true;
            this.btnEnterVatNumber.DrawFocusRectangle = false;
            this.btnEnterVatNumber.DrawInvalid = false;
            this.btnEnterVatNumber.DrawPushed = false;
            this.btnEnterVatNumber.DrawShadow = false;
            this.btnEnterVatNumber.ForcedParent = null;
            this.btnEnterVatNumber.Image = null;
            this.btnEnterVatNumber.InvertedColors = false;
            this.btnEnterVatNumber.Location = new System.Drawing.Point(696, 298);
            this.btnEnterVatNumber.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterVatNumber.Name = "btnEnterVatNumber";
            this.btnEnterVatNumber.Size = new System.Drawing.Size(56, 43);
            this.btnEnterVatNumber.TabIndex = 20;
            this.btnEnterVatNumber.TabStop = false;
            this.btnEnterVatNumber.Text = "...";
            this.btnEnterVatNumber.Click += new System.EventHandler(this.btnEnterVatNumber_Click);
            // 
            // btnEnterFiscalCode
            // 
            this.btnEnterFiscalCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterFiscalCode.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterFiscalCode.DisplaySkinCheckbox = false;
            this.btnEnterFiscalCode.DoubleClickToClick = true;
            this.btnEnterFiscalCode.DrawFocusRectangle = false;
            this.btnEnterFiscalCode.DrawInvalid = false;
            this.btnEnterFiscalCode.DrawPushed = false;
            this.btnEnterFiscalCode.DrawShadow = false;
            this.btnEnterFiscalCode.ForcedParent = null;
            this.btnEnterFiscalCode.Image = null;
            this.btnEnterFiscalCode.InvertedColors = false;
            this.btnEnterFiscalCode.Location = new System.Drawing.Point(696, 240);
            this.btnEnterFiscalCode.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterFiscalCode.Name = "btnEnterFiscalCode";
            this.btnEnterFiscalCode.Size = new System.Drawing.Size(56, 40);
            this.btnEnterFiscalCode.TabIndex = 17;
            this.btnEnterFiscalCode.TabStop = false;
            this.btnEnterFiscalCode.Text = "...";
            this.btnEnterFiscalCode.Click += new System.EventHandler(this.btnEnterFiscalCode_Click);
            // 
            // btnEnterCountry
            // 
            this.btnEnterCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterCountry.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterCountry.DisplaySkinCheckbox = false;
            this.btnEnterCountry.DoubleClickToClick = true;
            this.btnEnterCountry.DrawFocusRectangle = false;
            this.btnEnterCountry.DrawInvalid = false;
            this.btnEnterCountry.DrawPushed = false;
            this.btnEnterCountry.DrawShadow = false;
            this.btnEnterCountry.ForcedParent = null;
            this.btnEnterCountry.Image = null;
            this.btnEnterCountry.InvertedColors = false;
            this.btnEnterCountry.Location = new System.Drawing.Point(696, 184);
            this.btnEnterCountry.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterCountry.Name = "btnEnterCountry";
            this.btnEnterCountry.Size = new System.Drawing.Size(56, 40);
            this.btnEnterCountry.TabIndex = 14;
            this.btnEnterCountry.TabStop = false;
            this.btnEnterCountry.Text = "...";
            this.btnEnterCountry.Click += new System.EventHandler(this.btnEnterCountry_Click);
            // 
            // btnEnterProvince
            // 
            this.btnEnterProvince.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterProvince.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterProvince.DisplaySkinCheckbox = false;
            this.btnEnterProvince.DoubleClickToClick = true;
            this.btnEnterProvince.DrawFocusRectangle = false;
            this.btnEnterProvince.DrawInvalid = false;
            this.btnEnterProvince.DrawPushed = false;
            this.btnEnterProvince.DrawShadow = false;
            this.btnEnterProvince.ForcedParent = null;
            this.btnEnterProvince.Image = null;
            this.btnEnterProvince.InvertedColors = false;
            this.btnEnterProvince.Location = new System.Drawing.Point(696, 128);
            this.btnEnterProvince.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterProvince.Name = "btnEnterProvince";
            this.btnEnterProvince.Size = new System.Drawing.Size(56, 40);
            this.btnEnterProvince.TabIndex = 11;
            this.btnEnterProvince.TabStop = false;
            this.btnEnterProvince.Text = "...";
            this.btnEnterProvince.Click += new System.EventHandler(this.btnEnterProvince_Click);
            // 
            // btnEnterZIP
            // 
            this.btnEnterZIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterZIP.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterZIP.DisplaySkinCheckbox = false;
            this.btnEnterZIP.DoubleClickToClick = true;
            this.btnEnterZIP.DrawFocusRectangle = false;
            this.btnEnterZIP.DrawInvalid = false;
            this.btnEnterZIP.DrawPushed = false;
            this.btnEnterZIP.DrawShadow = false;
            this.btnEnterZIP.ForcedParent = null;
            this.btnEnterZIP.Image = null;
            this.btnEnterZIP.InvertedColors = false;
            this.btnEnterZIP.Location = new System.Drawing.Point(320, 128);
            this.btnEnterZIP.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterZIP.Name = "btnEnterZIP";
            this.btnEnterZIP.Size = new System.Drawing.Size(56, 40);
            this.btnEnterZIP.TabIndex = 8;
            this.btnEnterZIP.TabStop = false;
            this.btnEnterZIP.Text = "...";
            this.btnEnterZIP.Click += new System.EventHandler(this.btnEnterZIP_Click);
            // 
            // btnEnterCity
            // 
            this.btnEnterCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterCity.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterCity.DisplaySkinCheckbox = false;
            this.btnEnterCity.DoubleClickToClick = true;
            this.btnEnterCity.DrawFocusRectangle = false;
            this.btnEnterCity.DrawInvalid = false;
            this.btnEnterCity.DrawPushed = false;
            this.btnEnterCity.DrawShadow = false;
            this.btnEnterCity.ForcedParent = null;
            this.btnEnterCity.Image = null;
            this.btnEnterCity.InvertedColors = false;
            this.btnEnterCity.Location = new System.Drawing.Point(696, 72);
            this.btnEnterCity.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterCity.Name = "btnEnterCity";
            this.btnEnterCity.Size = new System.Drawing.Size(56, 40);
            this.btnEnterCity.TabIndex = 5;
            this.btnEnterCity.TabStop = false;
            this.btnEnterCity.Text = "...";
            this.btnEnterCity.Click += new System.EventHandler(this.btnEnterCity_Click);
            // 
            // btnEnterStreet
            // 
            this.btnEnterStreet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterStreet.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterStreet.DisplaySkinCheckbox = false;
            this.btnEnterStreet.DoubleClickToClick = true;
            this.btnEnterStreet.DrawFocusRectangle = false;
            this.btnEnterStreet.DrawInvalid = false;
            this.btnEnterStreet.DrawPushed = false;
            this.btnEnterStreet.DrawShadow = false;
            this.btnEnterStreet.ForcedParent = null;
            this.btnEnterStreet.Image = null;
            this.btnEnterStreet.InvertedColors = false;
            this.btnEnterStreet.Location = new System.Drawing.Point(696, 16);
            this.btnEnterStreet.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterStreet.Name = "btnEnterStreet";
            this.btnEnterStreet.Size = new System.Drawing.Size(56, 40);
            this.btnEnterStreet.TabIndex = 2;
            this.btnEnterStreet.TabStop = false;
            this.btnEnterStreet.Text = "...";
            this.btnEnterStreet.Click += new System.EventHandler(this.btnEnterStreet_Click);
            // 
            // tabAdditionalCardNum
            // 
            this.tabAdditionalCardNum.Controls.Add(this.lbAdditionalCardNum);
            this.tabAdditionalCardNum.Location = new System.Drawing.Point(4, 49);
            this.tabAdditionalCardNum.Name = "tabAdditionalCardNum";
            this.tabAdditionalCardNum.Padding = new System.Windows.Forms.Padding(3);
            this.tabAdditionalCardNum.Size = new System.Drawing.Size(760, 452);
            this.tabAdditionalCardNum.TabIndex = 2;
            this.tabAdditionalCardNum.Text = "Additional card numbers";
            this.tabAdditionalCardNum.UseVisualStyleBackColor = true;
            // 
            // lbAdditionalCardNum
            // 
            this.lbAdditionalCardNum.AutomaticScrollHandling = true;
            this.lbAdditionalCardNum.BackColor = System.Drawing.SystemColors.Window;
            this.lbAdditionalCardNum.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbAdditionalCardNum.ButtonsOnLeft = false;
            this.lbAdditionalCardNum.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbAdditionalCardNum.DefaultListBackColor = System.Drawing.Color.White;
            this.lbAdditionalCardNum.DisableAlternateColors = false;
            this.lbAdditionalCardNum.DisplaySkinCheckbox = false;
            this.lbAdditionalCardNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbAdditionalCardNum.DrawInvalid = false;
            this.lbAdditionalCardNum.Header = null;
            this.lbAdditionalCardNum.ItemHeightPercent = 130F;
            this.lbAdditionalCardNum.Location = new System.Drawing.Point(3, 3);
            this.lbAdditionalCardNum.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbAdditionalCardNum.MultiSelect = false;
            this.lbAdditionalCardNum.Name = "lbAdditionalCardNum";
            this.lbAdditionalCardNum.ScrollButtonsPercentWidth = 7;
            this.lbAdditionalCardNum.ShowCloseButton = false;
            this.lbAdditionalCardNum.ShowLoadingIcon = false;
            this.lbAdditionalCardNum.ShowOfflineIcon = false;
            this.lbAdditionalCardNum.ShowP2POfflineIcon = null;
            this.lbAdditionalCardNum.ShowPrintButton = false;
            this.lbAdditionalCardNum.ShowSelectAllButton = false;
            this.lbAdditionalCardNum.ShowStatusPanel = false;
            this.lbAdditionalCardNum.ShowTrainingBackground = false;
            this.lbAdditionalCardNum.Size = new System.Drawing.Size(754, 446);
            this.lbAdditionalCardNum.TabIndex = 5;
            this.lbAdditionalCardNum.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbAdditionalCardNum_ListClick);
            this.lbAdditionalCardNum.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbAdditionalCardNum_MouseClick);
            // 
            // lblPrompt
            // 
            this.lblPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrompt.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrompt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPrompt.Location = new System.Drawing.Point(24, 0);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(720, 65);
            this.lblPrompt.TabIndex = 13;
            this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPrintData
            // 
            this.btnPrintData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrintData.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPrintData.DisplaySkinCheckbox = false;
            this.btnPrintData.DoubleClickToClick = true;
            this.btnPrintData.DrawFocusRectangle = false;
            this.btnPrintData.DrawInvalid = false;
            this.btnPrintData.DrawPushed = false;
            this.btnPrintData.DrawShadow = false;
            this.btnPrintData.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintData.ForcedParent = null;
            this.btnPrintData.Image = null;
            this.btnPrintData.InvertedColors = false;
            this.btnPrintData.Location = new System.Drawing.Point(12, 593);
            this.btnPrintData.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnPrintData.Name = "btnPrintData";
            this.btnPrintData.Size = new System.Drawing.Size(207, 64);
            this.btnPrintData.TabIndex = 1;
            this.btnPrintData.TabStop = false;
            this.btnPrintData.Text = "Print data";
            this.btnPrintData.Click += new System.EventHandler(this.btnPrintData_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAccept.DisplaySkinCheckbox = false;
            this.btnAccept.DoubleClickToClick = true;
            this.btnAccept.DrawFocusRectangle = false;
            this.btnAccept.DrawInvalid = false;
            this.btnAccept.DrawPushed = false;
            this.btnAccept.DrawShadow = false;
            this.btnAccept.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccept.ForcedParent = null;
            this.btnAccept.Image = null;
            this.btnAccept.InvertedColors = false;
            this.btnAccept.Location = new System.Drawing.Point(346, 593);
            this.btnAccept.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(180, 64);
            this.btnAccept.TabIndex = 4;
            this.btnAccept.TabStop = false;
            this.btnAccept.Text = "Accept";
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DisplaySkinCheckbox = false;
            this.btnCancel.DoubleClickToClick = true;
            this.btnCancel.DrawFocusRectangle = false;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.DrawShadow = false;
            this.btnCancel.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForcedParent = null;
            this.btnCancel.Image = null;
            this.btnCancel.InvertedColors = false;
            this.btnCancel.Location = new System.Drawing.Point(588, 593);
            this.btnCancel.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(180, 64);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // CustomerInputForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(776, 669);
            this.ControlBox = false;
            this.Controls.Add(this.btnPrintData);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.tabCounts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "CustomerInputForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.CustomerInputForm_Load);
            this.VisibleChanged += new System.EventHandler(this.CustomerInputForm_VisibleChanged);
            this.tabCounts.ResumeLayout(false);
            this.tabMainInfo.ResumeLayout(false);
            this.tabMainInfo.PerformLayout();
            this.gbCardType.ResumeLayout(false);
            this.gbCardType.PerformLayout();
            this.tabAddress.ResumeLayout(false);
            this.tabAddress.PerformLayout();
            this.tabAdditionalCardNum.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Public entry point. The using block disposes the form after the dialog closes. result is
		/// a fresh CustomerInputResult even when false is returned.
		/// </summary>
		public static bool InputCustomer(BLogic BL, CustomerInputParameters param, out CustomerInputResult result)
		{
			using (CustomerInputForm frm = new CustomerInputForm())
			{
				result = new CustomerInputResult();
				return InputCustomer(BL, param, frm, ref result);
			}
		}

		/// <summary>
		/// Lets a subclass pass its own form instance, so its overrides of SetupForm and
		/// btnAccept_Click are used. Returns false when setup refuses or the dialog ends without
		/// OK.
		/// </summary>
		protected static bool InputCustomer(BLogic BL, CustomerInputParameters param, CustomerInputForm frm, ref CustomerInputResult result)
		{
			if (!frm.SetupForm(BL, param))
				return false;
			if (frm.ShowDialog(Coordinator.OwnerForm) == DialogResult.OK)
			{
				result.CardNum = frm.tbCardNumber.Text;
				result.Description = frm.tbName.Text;

				// Only the two prepayment branches change this default. For an existing customer
				// it stays NotPrepay even if param.PrepayMode was Postcollected, because the else
				// branch copies only the card type.
				result.PrepayMode = PrepayMode.NotPrepay;
				if (param.CustomerId == 0)
				{

					// Only new customers take the card type from the pushed button; if no button
					// is pushed the result falls through to TypeIdentificator.
					if (frm.btnTypeCredit.DrawPushed)
						result.CardType = CustomerInputResult.CardTypes.TypeCredit;

					else if (frm.btnTypePrepayment.DrawPushed)
					{
						result.CardType = CustomerInputResult.CardTypes.TypePrepayment;
						result.PrepayMode = PrepayMode.Precollected;
					}

					else if (frm.btnTypePrepaymentPostcollected.Visible && frm.btnTypePrepaymentPostcollected.DrawPushed)
					{
						result.CardType = CustomerInputResult.CardTypes.TypePrepayment;
						result.PrepayMode = PrepayMode.Postcollected;
					}

					else
						result.CardType = CustomerInputResult.CardTypes.TypeIdentificator;

				}
				else
				{
					result.CardType = param.CardType;
				}

				// paymentIndex and pricelevelIndex are always in range here, because SetupForm
				// refused to open the dialog with no payments or no price levels and SetCurrent*
				// wraps every move.
				result.PaymentID = frm.payments[frm.paymentIndex].ID;
				result.PricelevelID = frm.pricelevels[frm.pricelevelIndex].ID;

				// The address and fiscal texts are copied as shown, including empty strings.
				result.Street = frm.tbStreet.Text;
				result.City = frm.tbCity.Text;
				result.ZIP = frm.tbZIP.Text;
				result.State = frm.tbState.Text;
				result.Country = frm.tbCountry.Text;
				result.FiscalCode = frm.tbFiscalCode.Text;
				result.VatNumber = frm.tbVatNumber.Text;

				// The result shares the form's list instead of copying it; later changes to
				// additionalCardsNumbers would show through.
				result.AdditionalCardsNumbers = frm.additionalCardsNumbers;

				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Card number and name are required in every country. After that, one country branch
		/// decides. Any failed check returns without setting DialogResult, so the dialog stays
		/// open.
		/// </summary>
		protected virtual void btnAccept_Click(object sender, EventArgs e)
		{
			string errMsg = string.Empty;

			if (tbCardNumber.Text == "")
			{
				BL.MsgError(Trl.T("Card number input is mandatory"));
				return;
			}

			if (tbName.Text == "")
			{
				BL.MsgError(Trl.T("Customer name input is mandatory"));
				return;
			}

			// France replaces the generic mandatory-field rule with ValidateForm;
			// MandatoryFiscalData and the Italian checks are never applied there.
			if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
			{
				//check vat code or vat number
				this.ActiveControl = btnAccept;
				// Moving focus to btnAccept and pumping messages lets the pending LostFocus
				// handlers run before ValidateForm reads the fields.
				Application.DoEvents();//Needed to raise lostfocus event
				// A failure is only traced here. The VAT/fiscal-code case has already been flagged
				// on tbVatNumber by ValidateForm through formControlsHelper.
				if (!ValidateForm(out errMsg))
				{
					Trace.Trc(errMsg);
					return;
				}
			}
			else
			{
				if (MandatoryFiscalData)
				{
					// With MandatoryFiscalData, ZIP, province and VAT number may still be empty.
					// Only these four fields are required.
					if (tbFiscalCode.Text == ""
						|| tbStreet.Text == ""
						|| tbCity.Text == ""
						|| tbCountry.Text == "")
					{
						BL.MsgError(Trl.T("Fiscal code, street, city and country input are mandatory"));
						return;
					}
				}

				if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.IT)
				{
					// A null return is treated as valid. Any other value is the text shown in the
					// question.
					errMsg = DbCustomer.CheckItalianCF(tbFiscalCode.Text);
					// For Italy a failed code check is only a warning: the operator may answer yes
					// and still accept.
					if (errMsg != null && !BL.MsgQuestion(errMsg + "\nProcedere comunque?", int.MaxValue))
						return;
					errMsg = DbCustomer.CheckItalianVatNumber(tbVatNumber.Text);
					if (errMsg != null && !BL.MsgQuestion(errMsg + "\nProcedere comunque?", int.MaxValue))
						return;
				}
			}

			// Setting DialogResult on a modal form closes it, and InputCustomer then reads the
			// controls.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Needs at least one of VAT number or fiscal code, then asks formControlsHelper about the
		/// ZIP; errMsg is empty when ok is true from the first test but the ZIP check may set it.
		/// </summary>
		private bool ValidateForm(out string errMsg)
		{
			errMsg = "";
			// Example: fiscal code "X" with an empty VAT number passes this test, and the result
			// then depends only on the ZIP check.
			bool ok = !string.IsNullOrEmpty(tbVatNumber.Text) || !string.IsNullOrEmpty(tbFiscalCode.Text);
			if (!ok)
			{
				errMsg = Trl.T("One of VAT Code or VAT Number is mandatory");
				formControlsHelper.NotifyErrorOnControl(errMsg, tbVatNumber);
			}
			else
			{
				ok = formControlsHelper.AskForValue(tbZIP, lblZIP, true, out errMsg);
			}
			return ok;
		}

		/// <summary>
		/// Closing with Cancel makes InputCustomer return false and ignore every field.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Stores BL, fills every control from the parameters, and returns false without showing
		/// the dialog when no payments or no price levels are defined. Steps depend on their order,
		/// as the comments below note.
		/// </summary>
		protected virtual bool SetupForm(BLogic bl, CustomerInputParameters param)
		{
			BL = bl;
			// ValidateForm needs this helper, so it must be created before the dialog can be
			// accepted.
			formControlsHelper = new FormControlsHelper(BL, this);
			tabCounts.TabIndex = 0;

			// Later assignments in this method replace whatever text this call set on the same
			// controls.
			UserInterfaceHelper.TranslateForm(this);

			UserInterfaceHelper.CenterWindow(this);

            SkinHelper.ApplySkinToForm(this);

			lblPrompt.Text = param.Caption;
			nextAutomaticCardNumber = param.NextAutomaticCardNumber;
			alphaKeypadCallback = param.AlphaKeypadCallback;

			// An existing customer's card number cannot be changed by typing, keypad or the Auto
			// button.
			if (param.CustomerId != 0)
			{
				tbCardNumber.Enabled = false;
				btnEnterCardNumber.Enabled = false;
				btnAutoCardNumber.Enabled = false;
			}

			// An "AUTO-" number is locked against typing, then btnEnterCardNumber is enabled again
			// after the text is set, so tbCardNumber_TextChanged does not clear it (it only clears
			// while that button is enabled); the later enable only makes the keypad click show its
			// warning.
			if (param.CardNumber.StartsWith("AUTO-"))
			{
				btnEnterCardNumber.Enabled = false;
				tbCardNumber.Enabled = false;
			}

			// This must come after the Enabled changes above: TextChanged checks
			// btnEnterCardNumber.Enabled at assignment time.
			tbCardNumber.Text = param.CardNumber;
			if (param.CardNumber.StartsWith("AUTO-"))
			{
				btnEnterCardNumber.Enabled = true;
			}

			// Only the name is set here. The card type and lists follow.
			tbName.Text = param.Description;

			// Must run before the card-type switch so the postcollected button's visibility and
			// the group width are set before a button is pushed.
			ShowPrepaymentTypes(BL.PPM.UsePrepayCountrySpecialRules);

			if (param.CustomerId == 0)
			{
				lblCardTypeDescription.Visible = false;
				btnTypeCredit.Visible = true;
				btnTypePrepayment.Visible = true;
				btnTypeIdentification.Visible = true;
				// Any other card type value leaves no button pushed. Accepting that form yields
				// TypeIdentificator.
				switch (param.CardType)
				{
					case CustomerInputResult.CardTypes.TypeCredit:
						btnTypeCredit.DrawPushed = true;
						break;
					case CustomerInputResult.CardTypes.TypePrepayment:
						if (param.PrepayMode == PrepayMode.Postcollected)
						{
							btnTypePrepaymentPostcollected.DrawPushed = true;
						}
						else
						{
							btnTypePrepayment.DrawPushed = true;
						}
						break;
					case CustomerInputResult.CardTypes.TypeIdentificator:
						btnTypeIdentification.DrawPushed = true;
						break;
				}
			}
			else
			{
				lblCardTypeDescription.Visible = true;
				btnTypeCredit.Visible = false;
				btnTypePrepayment.Visible = false;
				btnTypeIdentification.Visible = false;
				btnTypePrepaymentPostcollected.Visible = false;
				// Existing customers see the translated enum name instead of the buttons.
				lblCardTypeDescription.Text = Trl.T(param.CardType.ToString());
			}

			// An empty payment list aborts the dialog here; every later payments[] access relies
			// on this.
			numPayments = param.PaymentLines.Count;
			if (numPayments == 0)
			{
				BL.MsgError(Trl.T("No customer payment defined in the system. Operation aborted"));
				return false;
			}

			payments = new ListElement[numPayments];
			for (int i = 0; i < param.PaymentLines.Count; i++)
			{
				// PaymentIDs and PricelevelIDs must have at least as many entries as their Lines
				// lists, and each must convert to int, or setup throws.
				payments[i].ID = Convert.ToInt32(param.PaymentIDs[i]);
				payments[i].Message = param.PaymentLines[i];
			}
			// An ID not in the list falls back to the first entry.
			SetCurrentPaymentByID(param.PaymentID);

			numPricelevels = param.PricelevelLines.Count;
			if (numPricelevels == 0)
			{
				BL.MsgError(Trl.T("No customer price level defined in the system. Operation aborted"));
				return false;
			}
			pricelevels = new ListElement[numPricelevels];
			for (int i = 0; i < param.PricelevelLines.Count; i++)
			{
				pricelevels[i].ID = Convert.ToInt32(param.PricelevelIDs[i]);
				pricelevels[i].Message = param.PricelevelLines[i];
			}
			SetCurrentPricelevelByID(param.PricelevelID);

			// Follows the current operator's preference for the side of the scroll buttons.
			lbAdditionalCardNum.ButtonsOnLeft = BL.CurrentOperator.ListOnLeft;
			// A null list is skipped. The guide line is not added here; CustomerInputForm_Load
			// appends it when the dialog first shows, after this rebuild.
			if (param.AdditionalCards != null)
			{
				foreach (string card in param.AdditionalCards)
				{
					additionalCardsNumbers.Add(card);
				}
				redrawAdditionalCardNumListbox();
			}

			// Address and fiscal fields are copied as given. The TextBox MaxLength limits only
			// typing, not these assignments.
			tbStreet.Text = param.Street;
			tbCity.Text = param.City;
			tbZIP.Text = param.ZIP;
			tbState.Text = param.State;
			tbCountry.Text = param.Country;
			tbFiscalCode.Text = param.FiscalCode;
			tbVatNumber.Text = param.VatNumber;

			MandatoryFiscalData = param.MandatoryFiscalData;
			// Runs after the card type buttons are pushed, so an Identification card starts with
			// payment disabled.
			CheckPaymentActive();

			// Existing customers keep payment and price level read-only; the Identification type
			// hides payment entirely.
			if (param.CustomerId != 0)
			{
				tbPayment.Enabled = false;
				btnPaymentUp.Visible = false;
				btnPaymentDown.Visible = false;
				tbPricelevel.Enabled = false;
				btnPricelevelUp.Visible = false;
				btnPricelevelDown.Visible = false;
				if (param.CardType == CustomerInputResult.CardTypes.TypeIdentificator)
				{
					tbPayment.Visible = false;
				}
			}

			// The print button's state comes from the coordinator event result, converted to bool.
			btnPrintData.Enabled = Convert.ToBoolean(BL.CoordinEvent(BLogic.BLogicEvents.CanCustomerSavePrintData));

			return true;
		}

		/// <summary>
		/// Amount holds the card number, so lbAdditionalCardNum_ListClick can remove the entry by
		/// value.
		/// </summary>
		private PosListBoxItem CreatePosListBoxItem(string cardNum)
		{
			PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
			item.Font = new Font(fontName, fontSize, FontStyle.Regular);
			item.ForeColor = Color.DarkBlue;
			item.DrawTopLine = true;
			item.Amount = cardNum;
			item.AddItemCell(new PosListBoxItemCell(cardNum, ContentAlignment.MiddleLeft, 68));

			return item;
		}

		/// <summary>
		/// Visibility reads BL.PPM directly rather than the argument. Positions keep the group
		/// tight: without special rules, Identification moves to 343, the hidden button's slot, and
		/// 343 + 160 + 12 gives width 515. With special rules, 509 + 160 + 11 gives 680.
		/// </summary>
		private void ShowPrepaymentTypes(bool useSpecialCountryRules)
		{
			btnTypePrepaymentPostcollected.Visible = BL.PPM.UsePrepayCountrySpecialRules;

			if (!useSpecialCountryRules)
			{
				btnTypePrepayment.Text = Trl.T("Prepayment");
				btnTypeIdentification.Left = 343;
				gbCardType.Width = 515;
			}
			else
			{
				btnTypePrepayment.Text = Trl.T("Prepayment Precollected");
				btnTypeIdentification.Left = 509;
				gbCardType.Width = 680;
			}
		}

		/// <summary>
		/// Wraps around: -1 goes to the last entry and numPayments goes to 0, so the up/down
		/// buttons cycle. With 3 payments, index 2 + 1 gives 0.
		/// </summary>
		private void SetCurrentPayment(int index)
		{
			if (index < 0)
				index = numPayments - 1;
			else if (index >= numPayments)
				index = 0;

			tbPayment.Text = payments[index].Message;
			paymentIndex = index;
		}

		/// <summary>
		/// Picks the first entry whose ID matches, else entry 0.
		/// </summary>
		private void SetCurrentPaymentByID(int ID)
		{
			// Linear scan. Duplicate IDs resolve to the earliest entry.
			for (int i = 0; i < payments.Length; i++)
			{
				if (payments[i].ID == ID)
				{
					SetCurrentPayment(i);
					return;
				}
			}
			SetCurrentPayment(0);
		}

		/// <summary>
		/// Same wrap-around as SetCurrentPayment; with zero price levels, index 0 is out of range
		/// and throws.
		/// </summary>
		private void SetCurrentPricelevel(int index)
		{
			if (index < 0)
				index = numPricelevels - 1;
			else if (index >= numPricelevels)
				index = 0;

			tbPricelevel.Text = pricelevels[index].Message;
			pricelevelIndex = index;
		}

		private void SetCurrentPricelevelByID(int ID)
		{
			for (int i = 0; i < pricelevels.Length; i++)
			{
				if (pricelevels[i].ID == ID)
				{
					SetCurrentPricelevel(i);
					return;
				}
			}
			SetCurrentPricelevel(0);
		}

		private void btnPaymentUp_Click(object sender, EventArgs e)
		{
			// "Up" moves to the previous entry. From index 0 it wraps to the last one.
			SetCurrentPayment(paymentIndex - 1);
		}

		private void btnPaymentDown_Click(object sender, EventArgs e)
		{
			SetCurrentPayment(paymentIndex + 1);
		}

		private void btnPricelevelUp_Click(object sender, EventArgs e)
		{
			SetCurrentPricelevel(pricelevelIndex - 1);
		}

		private void btnPricelevelDown_Click(object sender, EventArgs e)
		{
			SetCurrentPricelevel(pricelevelIndex + 1);
		}

		/// <summary>
		/// Toggles between a generated number (locked) and manual entry (cleared). The generated
		/// number is fetched once and reused on later toggles.
		/// </summary>
		private void btnAutoCardNumber_Click(object sender, EventArgs e)
		{
			// Disabling btnEnterCardNumber before the text is set keeps tbCardNumber_TextChanged
			// from clearing a generated "AUTO-" number. Switching back clears the field but keeps
			// nextAutomaticCardNumber. A new customer opened with an "AUTO-" number starts in the
			// disabled state, so the first click re-enables and empties the field.
			if (tbCardNumber.Enabled)
			{
				tbCardNumber.Enabled = false;
				btnEnterCardNumber.Enabled = false;

				if (nextAutomaticCardNumber == null)
					nextAutomaticCardNumber = BL.DB.GetAutomaticCardNumber();

				tbCardNumber.Text = nextAutomaticCardNumber;
			}
			else
			{
				tbCardNumber.Enabled = true;
				btnEnterCardNumber.Enabled = true;
				tbCardNumber.Text = "";
			}
		}

		/// <summary>
		/// Makes the card-type buttons act as a radio group over every PosButton2 in gbCardType,
		/// then re-applies the payment enablement.
		/// </summary>
		private void paymentTypeClick(object sender, EventArgs e)
		{
			// Non-button children of the group, such as lblCardTypeDescription, are skipped by the
			// null test.
			PosButton2 btn = sender as PosButton2;
			foreach (Control c in gbCardType.Controls)
			{
				PosButton2 cpb = c as PosButton2;
				if (cpb != null)
				{
					if (cpb == btn)
					{
						cpb.DrawPushed = true;
					}
					else
					{
						cpb.DrawPushed = false;
					}
				}
			}

			CheckPaymentActive();
		}

		private void CheckPaymentActive()
		{
			// Pushing Identification disables payment selection. Any other type, or no pushed
			// button, enables it.
			bool state = !btnTypeIdentification.DrawPushed; //tbPayment is a advanced debit payment
			tbPayment.Enabled = state;
			btnPaymentUp.Enabled = state;
			btnPaymentDown.Enabled = state;
		}

		private bool InputText(KeypadParameters param, out KeypadResult res)
		{
			// Assumes SetupForm has stored the callback. The keypad result is used only when this
			// returns true.
			return alphaKeypadCallback(param, out res);
		}

		private void btnEnterCardNumber_Click(object sender, EventArgs e)
		{
			if (tbCardNumber.Enabled)
			{
				// An "AUTO-" value is dropped before editing so it is never offered as a keypad
				// default.
				if (tbCardNumber.Text.ToUpper().StartsWith("AUTO-"))
					tbCardNumber.Text = "";

				// The keypad limit of 30 matches tbCardNumber.MaxLength. Each keypad below also
				// uses its TextBox's MaxLength.
				KeypadParameters param = new KeypadParameters(Trl.T("Card number"), 30);
				param.DefaultValue = tbCardNumber.Text;
				KeypadResult res;
				if (InputText(param, out res))
				{
					// Assigning the text fires tbCardNumber_TextChanged. A keypad value starting
					// with "AUTO-" is warned about and cleared, because btnEnterCardNumber is
					// enabled here.
					tbCardNumber.Text = res.StringValue;
				}
			}
			else
			{
				BL.MsgWarning(Trl.T("To prevent a functionality problem,\nthe change of an auto generated card number is inhibited."), false);
				return;
			}
		}

		private void btnEnterName_Click(object sender, EventArgs e)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("Customer name"), 40);
			param.DefaultValue = tbName.Text;
			KeypadResult res;
			if (InputText(param, out res))
			{
				tbName.Text = res.StringValue;
			}
		}

		private void btnEnterStreet_Click(object sender, EventArgs e)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("Street"), 40);

			param.DefaultValue = tbStreet.Text;
			KeypadResult res;
			if (InputText(param, out res))
			{
				tbStreet.Text = res.StringValue;
			}
		}

		private void btnEnterCity_Click(object sender, EventArgs e)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("City"), 40);

			param.DefaultValue = tbCity.Text;
			KeypadResult res;
			if (InputText(param, out res))
			{
				tbCity.Text = res.StringValue;
			}
		}

		private void btnEnterZIP_Click(object sender, EventArgs e)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("ZIP"), 10);

			param.DefaultValue = tbZIP.Text;
			KeypadResult res;
			if (InputText(param, out res))
			{
				tbZIP.Text = res.StringValue;
			}
		}

		private void btnEnterProvince_Click(object sender, EventArgs e)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("State/Province"), 3);

			param.DefaultValue = tbState.Text;
			KeypadResult res;
			if (InputText(param, out res))
			{
				tbState.Text = res.StringValue;
			}
		}

		private void btnEnterCountry_Click(object sender, EventArgs e)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("Country"), 20);

			param.DefaultValue = tbCountry.Text;
			KeypadResult res;
			if (InputText(param, out res))
			{
				tbCountry.Text = res.StringValue;
			}
		}

		private void btnEnterFiscalCode_Click(object sender, EventArgs e)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("Fiscal code"), 20);

			param.DefaultValue = tbFiscalCode.Text;
			KeypadResult res;
			if (InputText(param, out res))
			{
				tbFiscalCode.Text = res.StringValue;
			}
		}

		private void btnPrintData_Click(object sender, EventArgs e)
		{
			StringBuilder sb = new StringBuilder();

			// Builds markup text from the current control contents, whether or not the dialog is
			// accepted. Fiscal code and VAT number lines appear only when filled.
			sb.Append(Trl.TS("<HIGH>{0}</HIGH><BR>", tbName.Text));
			sb.Append(Trl.TS("Card: {0}<BR><BR>", tbCardNumber.Text));
			sb.Append(Trl.TS("Address: {0}<BR>", tbStreet.Text));
			sb.Append(Trl.TS("ZIP: {0}<BR>", tbZIP.Text));
			sb.Append(Trl.TS("City: {0}<BR>", tbCity.Text));
			sb.Append(Trl.TS("Province: {0}<BR>", tbState.Text));
			sb.Append(Trl.TS("Country: {0}<BR>", tbCountry.Text));
			if (!string.IsNullOrEmpty(tbFiscalCode.Text))
				sb.Append(Trl.TS("Fiscal code: {0}<BR>", tbFiscalCode.Text));

			if (!string.IsNullOrEmpty(tbVatNumber.Text))
				sb.Append(Trl.TS("Vat number: {0}<BR>", tbVatNumber.Text));

			sb.AppendFormat("<BR><BR><BR>");
			BL.PrintBill(sb.ToString());

		}

		private void CustomerInputForm_VisibleChanged(object sender, EventArgs e)
		{
			// Runs on both showing and hiding, so the form stack is updated in each direction.
			UserInterfaceHelper.UpdateFormsStack(this);
		}

		private void btnEnterVatNumber_Click(object sender, EventArgs e)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("Vat number"), 20);

			param.DefaultValue = tbVatNumber.Text;
			KeypadResult res;
			if (InputText(param, out res))
			{
				tbVatNumber.Text = res.StringValue;
			}
		}

		/// <summary>
		/// Every row except the last (the guide line) offers deletion. skipRequest is set so the
		/// MouseClick that follows this click does not also open the insert keypad.
		/// </summary>
		private void lbAdditionalCardNum_ListClick(PosListBoxItem item)
		{
			// The last row is the guide line appended by InsertGuideLine after every rebuild. A
			// click on it falls through to the MouseClick handler, which opens the insert keypad.
			if (item != lbAdditionalCardNum[lbAdditionalCardNum.Count - 1])
			{
				MessageBoxParameters param = new MessageBoxParameters(Trl.T("Would you like delete the additional card num\n{0} ?", item.Amount), MessageBoxParameters.Icons.Question);
				param.ButtonsText.Clear();
				param.ButtonsText.Add(Trl.T("Yes"));
				param.ButtonsText.Add(Trl.T("No"));
				skipRequest = true;
				string answer = BL.MessageBox(param).ToString();
				// Answer "0" is the first button, "Yes".
				if (answer == "0")
				{
					// Removes the first matching value. The row disappears only when the following
					// MouseClick rebuilds the list box.
					additionalCardsNumbers.Remove(item.Amount);
				}
				else
				{
					return;
				}
			}
		}

		/// <summary>
		/// Rebuilds the list after any click and re-adds the guide line, since
		/// redrawAdditionalCardNumListbox clears it.
		/// </summary>
		private void lbAdditionalCardNum_MouseClick(object sender, MouseEventArgs e)
		{
			// Starts empty, so the first keypad opens without a default.
			string currentCardNum = "";
			if (!skipRequest)
			{
				// Repeats the keypad while the value is rejected, showing the rejected value as
				// the default; cancelling or entering empty text ends the loop.
				while (!InsertModifyAdditionalCardNum(ref currentCardNum)) { }
			}
			// Runs after insert, delete or a declined delete alike, so the list box always mirrors
			// additionalCardsNumbers.
			redrawAdditionalCardNumListbox();
			skipRequest = false;
			InsertGuideLine();
		}

		/// <summary>
		/// Returns false only when a value is rejected, so the caller asks again. Adding a value,
		/// entering empty text or cancelling the keypad returns true.
		/// </summary>
		private bool InsertModifyAdditionalCardNum(ref string currentCardNum)
		{
			KeypadParameters param = new KeypadParameters(Trl.T("Insert the additional card number"));
			param.MaxLength = 30;
			param.ShowAmounts = false;

			if (currentCardNum != "")
			{
				param.DefaultValue = currentCardNum;
			}

			KeypadResult res;
			if (BL.AlphaKeypad(param, out res))
			{
				if (res.StringValue != "")
				{
					// Stored upper-case. Example: "ab12" is saved as "AB12", and typing "Ab12"
					// later is rejected as a duplicate.
					string newValue = res.StringValue.ToUpper();
					// Values are stored upper-case and must differ from the list, from the main
					// card number, and be free in the database. A free number is not "already
					// existing" for every rejection here, but all share the one message.
					if (!additionalCardsNumbers.Contains(newValue) && tbCardNumber.Text.ToUpper() != newValue && BL.DB.CardNumberAvailable(newValue))
					{
						additionalCardsNumbers.Add(newValue);
						return true;
					}
					else
					{
						currentCardNum = newValue;
						BL.MsgInfo(Trl.T ("This additional card number already exist."), int.MaxValue);
						return false;
					}
				}
			}
			return true;
		}

		private void redrawAdditionalCardNumListbox()
		{
			// Clearing also drops the guide line, so every caller must call InsertGuideLine
			// afterwards.
			lbAdditionalCardNum.Clear();
			foreach (string num in additionalCardsNumbers)
			{
				PosListBoxItem item = CreatePosListBoxItem(num);
				lbAdditionalCardNum.AddItem(item);
			}
			lbAdditionalCardNum.TopIndex = 0;
		}

		/// <summary>
		/// The header row is set once. The guide line is appended here after SetupForm has already
		/// filled the list.
		/// </summary>
		private void CustomerInputForm_Load(object sender, EventArgs e)
		{
			PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
			item.Font = new Font(fontName, fontSize, FontStyle.Bold);
			item.BackColor = System.Drawing.Color.Khaki;
			item.AddItemCell(new PosListBoxItemCell(Trl.T("Touch the card number line to delete it."), ContentAlignment.TopCenter, 100));
			lbAdditionalCardNum.Header = item;


			InsertGuideLine();

			if (!DesignMode)
			{
				// The additional-cards tab is only kept when the database is online and not in
				// OnlineSend mode.
				if (!BL.DBM.Online || BL.DBM.OnlineSend)
				{
					// With the tab removed, SelectedTab can never be tabAdditionalCardNum, so
					// AcceptObject's extra-card branch cannot run.
					tabCounts.TabPages.Remove(tabAdditionalCardNum);
				}
			}
		}

		private void InsertGuideLine()
		{
			// Always appended last. lbAdditionalCardNum_ListClick identifies it only by that
			// position.
			PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
			item.Font = new Font(fontName, fontSize, FontStyle.Regular);
			item.ForeColor = Color.Green;
			item.DrawTopLine = true;
			item.AddItemCell(new PosListBoxItemCell(Trl.T("Touch here to add a new card number"), ContentAlignment.MiddleLeft, 100));
			lbAdditionalCardNum.AddItem(item);
			lbAdditionalCardNum.TopIndex = 0;
		}

		/// <summary>
		/// Rejects a hand-typed "AUTO-" prefix in any letter case; the Enabled test lets generated
		/// numbers through because generation disables the button first.
		/// </summary>
		private void tbCardNumber_TextChanged(object sender, EventArgs e)
		{
			if (tbCardNumber.Text.ToUpper().StartsWith("AUTO-") && btnEnterCardNumber.Enabled)
			{
				BL.MsgWarning(Trl.T("Don't create manually a card number that starts with the chars 'AUTO-'.\nThis can cause problems in the functionality 'Autogenerate code'."), false);
				// Clearing fires TextChanged again, but an empty string does not start with
				// "AUTO-", so it does not repeat.
				tbCardNumber.Text = "";
			}
		}

		#region IObjectResult Members

		/// <summary>
		/// Handles a scanned badge: on the main tab it becomes the card number while that field is editable, on the additional
		/// tab it is appended if not already listed (case-sensitive, unlike keypad entry). An
		/// existing customer only gives a warning; the number is kept. Always returns true.
		/// </summary>
		public bool AcceptObject(object o)
		{
			// Stored before the type check, so ObjectResult also holds objects that are not
			// CardInfo.
			objectResult = o;
			CardInfo info = null;
			if (o is CardInfo)
			{
				info = (CardInfo)o;
				// Only a badge that BL.DecodeBadge accepts is used. Otherwise the object is
				// ignored, apart from being stored.
				if (BL.DecodeBadge(info))
				{
					if (tabCounts.SelectedTab == tabMainInfo && tbCardNumber.Enabled)
					{
						tbCardNumber.Text = info.CardNum;
						// The scanned number stays in the field even if a customer already uses
						// it. The warning only informs.
						if (BL.DB.GetCustomerByCardNum(info.CardNum, false) != null)
						{
							BL.MsgWarning(Trl.T("Barcode {0} already present", info.CardNum), int.MaxValue);
						}
					}
					// The value is not upper-cased, compared with the main card number, or checked
					// with CardNumberAvailable, as keypad entry does.
					if (tabCounts.SelectedTab == tabAdditionalCardNum && !additionalCardsNumbers.Contains(info.CardNum))
					{
						additionalCardsNumbers.Add(info.CardNum);
						redrawAdditionalCardNumListbox();
						InsertGuideLine();
						if (BL.DB.GetCustomerByCardNum(info.CardNum, false) != null)
						{
							BL.MsgWarning(Trl.T("Barcode {0} already present", info.CardNum), int.MaxValue);
						}
					}
				}
			}
			return true;
		}

		private object objectResult = null;
		/// <summary>
		/// Returns the last object passed to AcceptObject, or whatever the setter assigned.
		/// </summary>
		public object ObjectResult
		{
			get
			{
				return objectResult;
			}
			set
			{
				objectResult = value;
			}
		}
		#endregion

	}
}
