/*
 * Collects a customer's name, tax identifiers and residence address in a modal dialog. InputData
 * merges the name into the surname, and DoInputData then calls SetupForm, which stores the logic
 * object and parameters, translates and centres the window, registers CardInfo as accepted input
 * and fills the boxes before the dialog opens. A badge read while the dialog is open can refill
 * the boxes from the customer database. Accept checks the form and closes it with OK. On every
 * close, FormClosed copies the box contents back into the stored parameters.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Debug;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd
{
	/// <summary>
	/// IObjectResult is how device input, such as a read badge, reaches the form through
	/// AcceptObject and ObjectResult.
	/// </summary>
	public class CustomerFiscalInfoFRForm : System.Windows.Forms.Form, IObjectResult
	{
		/// <summary>
		/// Set in SetupForm; ObjectResult uses it to decode badges and to look up customers and
		/// companies.
		/// </summary>
		protected BLogic BL;
		/// <summary>
		/// Holds the parameters that fill the boxes on open and receive them on close; its
		/// CustomerID decides whether a badge may overwrite the fields.
		/// </summary>
		protected CustomerFiscalInfoParameters parameters;
		/// <summary>
		/// Holds CountrySpecificData cast to Transaction, so a value of another type makes
		/// SetupForm throw.
		/// </summary>
		protected Transaction targetTransaction;

		/// <summary>
		/// Null until SetupForm creates it, which is why EditTextBox checks it.
		/// </summary>
		protected FormControlsHelper formControlsHelper;
		/// <summary>
		/// Lists the object types the form accepts from devices; SetupForm registers only CardInfo.
		/// </summary>
		InfoTypesHandler ith;
		private System.ComponentModel.IContainer components;
		#region Controls
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.TabControl tcFiscalData;
		private System.Windows.Forms.TabPage tpCustomer;
		private PosButton2 btnSurname;
		private System.Windows.Forms.Label lblSurname;
		private System.Windows.Forms.TextBox edSurname;
		private PosButton2 btnFiscalCode;
		private System.Windows.Forms.Label lblFiscalCode;
		private System.Windows.Forms.TextBox edFiscalCode;
		private System.Windows.Forms.TabPage tpResidency;
		private PosButton2 btnRCountry;
		private PosButton2 btnRStreet;
		private PosButton2 btnRZIP;
		private PosButton2 btnRCity;
		private System.Windows.Forms.Label lblRCountry;
		private System.Windows.Forms.Label lblRZIP;
		private System.Windows.Forms.Label lblRStreet;
		private System.Windows.Forms.Label lblRCity;
		private System.Windows.Forms.TextBox edRCountry;
		private System.Windows.Forms.TextBox edRZIP;
		private System.Windows.Forms.TextBox edRStreet;
		private System.Windows.Forms.TextBox edRCity;
		private PosButton2 btnAccept;
		private PosButton2 btnCancel;
		private PosButton2 btnFiscalVatNum;
		private System.Windows.Forms.TextBox edFiscalVatNum;
		private System.Windows.Forms.Label lblFiscalVatNum;

		#endregion
		/// <summary>
		/// Builds only the controls; no data is shown until SetupForm runs.
		/// </summary>
		public CustomerFiscalInfoFRForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Returns true only when the user accepts with OK; for example, Name "Jean" and Surname
		/// "Dupont" become Surname "Jean Dupont".
		/// </summary>
		public static bool InputData(BLogic BL, CustomerFiscalInfoParameters param)
		{
			// The using block disposes the form after the dialog returns, which is after
			// FormClosed has written the boxes back.
			using (CustomerFiscalInfoFRForm frm = new CustomerFiscalInfoFRForm())
			{
				// Name and Surname are merged into the single surname field because the form has
				// no separate name box; " Smith" with a null Name becomes "Smith" after Trim.
				param.Surname = string.Format("{0} {1}", param.Name, param.Surname).Trim();
				param.Name = null;
				return frm.DoInputData(BL, param);
			}
		}


		public bool DoInputData(BLogic BL, CustomerFiscalInfoParameters param)
		{
			// ShowDialog is reached only when SetupForm returns true, so the form is never shown
			// half configured.
			return SetupForm(BL, param) && (ShowDialog(Coordinator.OwnerForm) == DialogResult.OK);
		}
		/// <summary>
		/// Returns true only for types registered in ith; before SetupForm runs, ith is null, so a
		/// call throws.
		/// </summary>
		public bool AcceptObject(object o)
		{
			return ith.HandlesObject(o);
		}
		/// <summary>
		/// The getter always returns null, so this form never hands an object back to the device
		/// layer.
		/// </summary>
		public object ObjectResult
		{
			get
			{
				return null;
			}
			set
			{
				// A value that is not a CardInfo throws here; AcceptObject only admits CardInfo
				// through ith, which SetupForm registers.
				CardInfo ci = (CardInfo)value;
				// A badge that fails to decode is ignored.
				if (BL.DecodeBadge(ci))
				{
					// The customer is looked up by both the card number and the balance read from
					// the card.
					DbCustomer cust = BL.DB.GetCustomerByCardNum(ci.CardNum, ci.BalanceOnCard);
					if (cust != null)
					{
						CustomerFiscalInfoParameters param = new CustomerFiscalInfoParameters(cust, BL.DB.GetCompanyByID(cust.CompanyID));
						// A badge of a different customer does not overwrite the fields of a known customer.
						if (parameters.CustomerID != 0 && parameters.CustomerID != param.CustomerID)
							return;
						// A badge that decodes but matches no customer leaves the fields
						// unchanged. This refresh does not apply the read-only locks that
						// SetupForm sets for known customers.
						DoDataExchange(ref param, false);
					}

				}
			}
		}
		/// <summary>
		/// Perform the SetupForm
		/// </summary>
		/// <param name="BL"></param>
		/// <returns>true if everything has been already configured</returns>
		protected virtual bool SetupForm(BLogic BL, CustomerFiscalInfoParameters param)
		{
			// BL and parameters are stored first because ObjectResult reads both once ith admits
			// badges.
			this.BL = BL;
			parameters = param;
			targetTransaction = (Transaction)param.CountrySpecificData;
			formControlsHelper = new FormControlsHelper(BL, this) ;

			QUAVORIX.FrontEnd.UserInterface.UserInterfaceHelper.TranslateForm(this);
			QUAVORIX.FrontEnd.UserInterface.UserInterfaceHelper.CenterWindow(this);
			ith = new InfoTypesHandler();
			ith.AddType(typeof(CardInfo));
			// The boxes are filled before the locks below, so locked fields show the known
			// customer's data.
			DoDataExchange(ref param, false);
			// A non-zero CustomerID marks a known customer, so surname, both tax identifiers and
			// postcode are locked against editing; city, street and country stay editable.
			if (param.CustomerID != 0)
			{
				btnSurname.Enabled = false;
				edSurname.ReadOnly = true;
				btnFiscalVatNum.Enabled = false;
				edFiscalVatNum.ReadOnly = true;
				btnFiscalCode.Enabled = false;
				edFiscalCode.ReadOnly = true;
				btnRZIP.Enabled = false;
				edRZIP.ReadOnly = true;
			}
			return true;
		}
		
		/// <summary>
		/// With copyToParam true, the boxes are copied into param; with false, param fills the
		/// boxes.
		/// </summary>
		void DoDataExchange(ref CustomerFiscalInfoParameters param, bool copyToParam)
		{
			if (copyToParam)
			{
				// Name is blanked because its content now lives in Surname; TaxResidenceCountry
				// takes the same text as ResidenceCountry.
				param.Name = "";
				param.TaxResidenceCountry = edRCountry.Text;
				// TrimEnd with an empty array removes trailing white space, so "FR123  " is stored
				// as "FR123".
				param.FiscalCode = edFiscalCode.Text.TrimEnd(new char[] { });
				param.FiscalVatNumber = edFiscalVatNum.Text.TrimEnd(new char[] { });
				param.Surname = edSurname.Text;
				param.ResidenceCity = edRCity.Text;
				param.ResidenceStreet = edRStreet.Text;
				param.ResidenceCountry = edRCountry.Text;
				param.ResidenceZIP = edRZIP.Text;
			}
			else
			{
				// A null tax identifier leaves the box as it was instead of clearing it, whereas
				// the surname and address boxes are overwritten with whatever the parameters hold.
				if (param.FiscalCode != null)
					edFiscalCode.Text = param.FiscalCode.TrimEnd(new char[] { });
				if (param.FiscalVatNumber != null)
					edFiscalVatNum.Text = param.FiscalVatNumber.TrimEnd(new char[] { });

				edSurname.Text = param.Surname;
				edRZIP.Text = param.ResidenceZIP;
				edRCity.Text = param.ResidenceCity;
				edRStreet.Text = param.ResidenceStreet;
				edRCountry.Text = param.ResidenceCountry;
			}
		}

		private void CustomerFiscalInfoFRForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs on every close, Cancel included, so the edited fields are always written back
			// into the caller's parameters; the return value of InputData is the only signal of
			// whether they were accepted.
			DoDataExchange(ref parameters, true);
		}

		private void btnAccept_Click(object sender, EventArgs e)
		{
			// First set the focus on button Accept, in this way the control will lost the focus,
			// or in this way the action the user has just performed that is quite often entering an edit box
			// will be completed.
			ActiveControl = btnAccept;
			Application.DoEvents();

			string errMsg;
			// On failure the message is traced and the dialog stays open for correction.
			if (ValidateForm(out errMsg))
			{
				DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				Trace.Trc(errMsg);
			}
		}

		private bool ValidateForm(out string errMsg)
		{
			// Checks that the surname box has a value; the result and the message come from the
			// helper.
			bool ret = formControlsHelper.AskForValue(edSurname, lblSurname, true, out errMsg);
			if (ret)
			{
				// Either identifier is enough; a value of only spaces still counts as present
				// here.
				ret = !string.IsNullOrEmpty(edFiscalVatNum.Text) || !string.IsNullOrEmpty(edFiscalCode.Text);
				if (!ret)
				{
					errMsg = Trl.T("One of VAT Code or VAT Number is mandatory");
					formControlsHelper.NotifyErrorOnControl(errMsg, edFiscalCode);
				}
			}
			// The postcode is checked only after name and tax identifier pass, so only the first
			// failing rule is reported.
			if (ret)
			{
				// ret is true at this point, so the result equals the postcode check alone.
				ret &= formControlsHelper.AskForValue(edRZIP, lblRZIP, true, out errMsg);
			}
			return ret;
		}

		#region Standard Textbox dialog
		/// <summary>
		/// Shared handler for every "..." button; the sender is passed on so the helper can tell
		/// which button was pressed.
		/// </summary>
		void EditTextBox(object sender, EventArgs e)
		{
			// Buttons can raise this before SetupForm creates the helper; the null check makes
			// such a click do nothing.
			if (formControlsHelper != null)
				formControlsHelper.EditTextBox(sender, e);
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only disposing releases components; a call from a finalizer goes straight to the
			// base class.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Win Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblPrompt = new System.Windows.Forms.Label();
			this.tcFiscalData = new System.Windows.Forms.TabControl();
			this.tpCustomer = new System.Windows.Forms.TabPage();
			this.btnFiscalVatNum = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.edFiscalVatNum = new System.Windows.Forms.TextBox();
			this.lblFiscalVatNum = new System.Windows.Forms.Label();
			this.btnSurname = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.lblSurname = new System.Windows.Forms.Label();
			this.edSurname = new System.Windows.Forms.TextBox();
			this.btnFiscalCode = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.lblFiscalCode = new System.Windows.Forms.Label();
			this.edFiscalCode = new System.Windows.Forms.TextBox();
			this.tpResidency = new System.Windows.Forms.TabPage();
			this.btnRCountry = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnRStreet = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnRZIP = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnRCity = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.lblRCountry = new System.Windows.Forms.Label();
			this.lblRZIP = new System.Windows.Forms.Label();
			this.lblRStreet = new System.Windows.Forms.Label();
			this.lblRCity = new System.Windows.Forms.Label();
			this.edRCountry = new System.Windows.Forms.TextBox();
			this.edRZIP = new System.Windows.Forms.TextBox();
			this.edRStreet = new System.Windows.Forms.TextBox();
			this.edRCity = new System.Windows.Forms.TextBox();
			this.btnAccept = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.tcFiscalData.SuspendLayout();
			this.tpCustomer.SuspendLayout();
			this.tpResidency.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPrompt.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPrompt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblPrompt.Location = new System.Drawing.Point(0, -2);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(763, 70);
			this.lblPrompt.TabIndex = 2;
			this.lblPrompt.Text = "Customer identification";
			this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPrompt.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
			this.lblPrompt.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.lblPrompt.UseMnemonic = false;
			// 
			// tcFiscalData
			// 
			this.tcFiscalData.Controls.Add(this.tpCustomer);
			this.tcFiscalData.Controls.Add(this.tpResidency);
			this.tcFiscalData.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold);
			this.tcFiscalData.ItemSize = new System.Drawing.Size(146, 45);
			this.tcFiscalData.Location = new System.Drawing.Point(5, 54);
			this.tcFiscalData.Multiline = true;
			this.tcFiscalData.Name = "tcFiscalData";
			this.tcFiscalData.Padding = new System.Drawing.Point(12, 3);
			this.tcFiscalData.SelectedIndex = 0;
			this.tcFiscalData.Size = new System.Drawing.Size(751, 312);
			this.tcFiscalData.TabIndex = 3;
			// 
			// tpCustomer
			// 
			this.tpCustomer.Controls.Add(this.btnFiscalVatNum);
			this.tpCustomer.Controls.Add(this.edFiscalVatNum);
			this.tpCustomer.Controls.Add(this.lblFiscalVatNum);
			this.tpCustomer.Controls.Add(this.btnSurname);
			this.tpCustomer.Controls.Add(this.lblSurname);
			this.tpCustomer.Controls.Add(this.edSurname);
			this.tpCustomer.Controls.Add(this.btnFiscalCode);
			this.tpCustomer.Controls.Add(this.lblFiscalCode);
			this.tpCustomer.Controls.Add(this.edFiscalCode);
			this.tpCustomer.Location = new System.Drawing.Point(4, 49);
			this.tpCustomer.Name = "tpCustomer";
			this.tpCustomer.Padding = new System.Windows.Forms.Padding(3);
			this.tpCustomer.Size = new System.Drawing.Size(743, 259);
			this.tpCustomer.TabIndex = 1;
			this.tpCustomer.Text = "Customer";
			this.tpCustomer.UseVisualStyleBackColor = true;
			// 
			// btnFiscalVatNum
			// 
			this.btnFiscalVatNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFiscalVatNum.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnFiscalVatNum.DoubleClickToClick = true;
			this.btnFiscalVatNum.DrawInvalid = false;
			this.btnFiscalVatNum.DrawPushed = false;
			this.btnFiscalVatNum.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnFiscalVatNum.Location = new System.Drawing.Point(701, 55);
			this.btnFiscalVatNum.Name = "btnFiscalVatNum";
			this.btnFiscalVatNum.Size = new System.Drawing.Size(36, 40);
			this.btnFiscalVatNum.TabIndex = 11;
			this.btnFiscalVatNum.TabStop = false;
			this.btnFiscalVatNum.Text = "...";
			this.btnFiscalVatNum.UseVisualStyleBackColor = false;
			this.btnFiscalVatNum.Click += new System.EventHandler(this.EditTextBox);
			// 
			// edFiscalVatNum
			// 
			this.edFiscalVatNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.edFiscalVatNum.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.edFiscalVatNum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.edFiscalVatNum.Location = new System.Drawing.Point(175, 54);
			this.edFiscalVatNum.MaxLength = 20;
			this.edFiscalVatNum.Name = "edFiscalVatNum";
			this.edFiscalVatNum.Size = new System.Drawing.Size(520, 43);
			this.edFiscalVatNum.TabIndex = 10;
			// 
			// lblFiscalVatNum
			// 
			this.lblFiscalVatNum.Location = new System.Drawing.Point(6, 65);
			this.lblFiscalVatNum.Name = "lblFiscalVatNum";
			this.lblFiscalVatNum.Size = new System.Drawing.Size(163, 23);
			this.lblFiscalVatNum.TabIndex = 9;
			this.lblFiscalVatNum.Text = "Fiscal VAT num";
			// 
			// btnSurname
			// 
			this.btnSurname.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSurname.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSurname.DoubleClickToClick = true;
			this.btnSurname.DrawInvalid = false;
			this.btnSurname.DrawPushed = false;
			this.btnSurname.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnSurname.Location = new System.Drawing.Point(701, 11);
			this.btnSurname.Name = "btnSurname";
			this.btnSurname.Size = new System.Drawing.Size(36, 40);
			this.btnSurname.TabIndex = 5;
			this.btnSurname.TabStop = false;
			this.btnSurname.Text = "...";
			this.btnSurname.UseVisualStyleBackColor = false;
			this.btnSurname.Click += new System.EventHandler(this.EditTextBox);
			// 
			// lblSurname
			// 
			this.lblSurname.Location = new System.Drawing.Point(6, 20);
			this.lblSurname.Name = "lblSurname";
			this.lblSurname.Size = new System.Drawing.Size(163, 23);
			this.lblSurname.TabIndex = 3;
			this.lblSurname.Text = "*Name/Surname";
			// 
			// edSurname
			// 
			this.edSurname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.edSurname.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.edSurname.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.edSurname.Location = new System.Drawing.Point(175, 7);
			this.edSurname.MaxLength = 40;
			this.edSurname.Name = "edSurname";
			this.edSurname.Size = new System.Drawing.Size(520, 43);
			this.edSurname.TabIndex = 4;
			// 
			// btnFiscalCode
			// 
			this.btnFiscalCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFiscalCode.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnFiscalCode.DoubleClickToClick = true;
			this.btnFiscalCode.DrawInvalid = false;
			this.btnFiscalCode.DrawPushed = false;
			this.btnFiscalCode.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnFiscalCode.Location = new System.Drawing.Point(701, 103);
			this.btnFiscalCode.Name = "btnFiscalCode";
			this.btnFiscalCode.Size = new System.Drawing.Size(36, 40);
			this.btnFiscalCode.TabIndex = 8;
			this.btnFiscalCode.TabStop = false;
			this.btnFiscalCode.Text = "...";
			this.btnFiscalCode.UseVisualStyleBackColor = false;
			this.btnFiscalCode.Click += new System.EventHandler(this.EditTextBox);
			// 
			// lblFiscalCode
			// 
			this.lblFiscalCode.Location = new System.Drawing.Point(6, 112);
			this.lblFiscalCode.Name = "lblFiscalCode";
			this.lblFiscalCode.Size = new System.Drawing.Size(163, 23);
			this.lblFiscalCode.TabIndex = 6;
			this.lblFiscalCode.Text = "Fiscal code";
			// 
			// edFiscalCode
			// 
			this.edFiscalCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.edFiscalCode.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.edFiscalCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.edFiscalCode.Location = new System.Drawing.Point(175, 103);
			this.edFiscalCode.MaxLength = 20;
			this.edFiscalCode.Name = "edFiscalCode";
			this.edFiscalCode.Size = new System.Drawing.Size(520, 43);
			this.edFiscalCode.TabIndex = 7;
			// 
			// tpResidency
			// 
			this.tpResidency.Controls.Add(this.btnRCountry);
			this.tpResidency.Controls.Add(this.btnRStreet);
			this.tpResidency.Controls.Add(this.btnRZIP);
			this.tpResidency.Controls.Add(this.btnRCity);
			this.tpResidency.Controls.Add(this.lblRCountry);
			this.tpResidency.Controls.Add(this.lblRZIP);
			this.tpResidency.Controls.Add(this.lblRStreet);
			this.tpResidency.Controls.Add(this.lblRCity);
			this.tpResidency.Controls.Add(this.edRCountry);
			this.tpResidency.Controls.Add(this.edRZIP);
			this.tpResidency.Controls.Add(this.edRStreet);
			this.tpResidency.Controls.Add(this.edRCity);
			this.tpResidency.Location = new System.Drawing.Point(4, 49);
			this.tpResidency.Name = "tpResidency";
			this.tpResidency.Padding = new System.Windows.Forms.Padding(3);
			this.tpResidency.Size = new System.Drawing.Size(743, 259);
			this.tpResidency.TabIndex = 0;
			this.tpResidency.Text = "Residency";
			this.tpResidency.UseVisualStyleBackColor = true;
			// 
			// btnRCountry
			// 
			this.btnRCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRCountry.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnRCountry.DoubleClickToClick = true;
			this.btnRCountry.DrawInvalid = false;
			this.btnRCountry.DrawPushed = false;
			this.btnRCountry.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnRCountry.Location = new System.Drawing.Point(701, 153);
			this.btnRCountry.Name = "btnRCountry";
			this.btnRCountry.Size = new System.Drawing.Size(36, 40);
			this.btnRCountry.TabIndex = 14;
			this.btnRCountry.TabStop = false;
			this.btnRCountry.Text = "...";
			this.btnRCountry.UseVisualStyleBackColor = false;
			this.btnRCountry.Click += new System.EventHandler(this.EditTextBox);
			// 
			// btnRStreet
			// 
			this.btnRStreet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRStreet.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnRStreet.DoubleClickToClick = true;
			this.btnRStreet.DrawInvalid = false;
			this.btnRStreet.DrawPushed = false;
			this.btnRStreet.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnRStreet.Location = new System.Drawing.Point(701, 104);
			this.btnRStreet.Name = "btnRStreet";
			this.btnRStreet.Size = new System.Drawing.Size(36, 40);
			this.btnRStreet.TabIndex = 8;
			this.btnRStreet.TabStop = false;
			this.btnRStreet.Text = "...";
			this.btnRStreet.UseVisualStyleBackColor = false;
			this.btnRStreet.Click += new System.EventHandler(this.EditTextBox);
			// 
			// btnRZIP
			// 
			this.btnRZIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRZIP.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnRZIP.DoubleClickToClick = true;
			this.btnRZIP.DrawInvalid = false;
			this.btnRZIP.DrawPushed = false;
			this.btnRZIP.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnRZIP.Location = new System.Drawing.Point(701, 6);
			this.btnRZIP.Name = "btnRZIP";
			this.btnRZIP.Size = new System.Drawing.Size(36, 40);
			this.btnRZIP.TabIndex = 2;
			this.btnRZIP.TabStop = false;
			this.btnRZIP.Text = "...";
			this.btnRZIP.UseVisualStyleBackColor = false;
			this.btnRZIP.Click += new System.EventHandler(this.EditTextBox);
			// 
			// btnRCity
			// 
			this.btnRCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRCity.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnRCity.DoubleClickToClick = true;
			this.btnRCity.DrawInvalid = false;
			this.btnRCity.DrawPushed = false;
			this.btnRCity.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnRCity.Location = new System.Drawing.Point(701, 55);
			this.btnRCity.Name = "btnRCity";
			this.btnRCity.Size = new System.Drawing.Size(36, 40);
			this.btnRCity.TabIndex = 5;
			this.btnRCity.TabStop = false;
			this.btnRCity.Text = "...";
			this.btnRCity.UseVisualStyleBackColor = false;
			this.btnRCity.Click += new System.EventHandler(this.EditTextBox);
			// 
			// lblRCountry
			// 
			this.lblRCountry.Location = new System.Drawing.Point(5, 166);
			this.lblRCountry.Name = "lblRCountry";
			this.lblRCountry.Size = new System.Drawing.Size(153, 23);
			this.lblRCountry.TabIndex = 12;
			this.lblRCountry.Text = "Country";
			// 
			// lblRZIP
			// 
			this.lblRZIP.Location = new System.Drawing.Point(5, 19);
			this.lblRZIP.Name = "lblRZIP";
			this.lblRZIP.Size = new System.Drawing.Size(153, 23);
			this.lblRZIP.TabIndex = 0;
			this.lblRZIP.Text = "*ZIP";
			// 
			// lblRStreet
			// 
			this.lblRStreet.Location = new System.Drawing.Point(5, 117);
			this.lblRStreet.Name = "lblRStreet";
			this.lblRStreet.Size = new System.Drawing.Size(153, 23);
			this.lblRStreet.TabIndex = 6;
			this.lblRStreet.Text = "Address";
			// 
			// lblRCity
			// 
			this.lblRCity.Location = new System.Drawing.Point(5, 68);
			this.lblRCity.Name = "lblRCity";
			this.lblRCity.Size = new System.Drawing.Size(153, 23);
			this.lblRCity.TabIndex = 3;
			this.lblRCity.Text = "City";
			// 
			// edRCountry
			// 
			this.edRCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.edRCountry.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.edRCountry.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.edRCountry.Location = new System.Drawing.Point(164, 153);
			this.edRCountry.MaxLength = 128;
			this.edRCountry.Name = "edRCountry";
			this.edRCountry.Size = new System.Drawing.Size(531, 43);
			this.edRCountry.TabIndex = 13;
			// 
			// edRZIP
			// 
			this.edRZIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.edRZIP.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.edRZIP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.edRZIP.Location = new System.Drawing.Point(164, 6);
			this.edRZIP.MaxLength = 10;
			this.edRZIP.Name = "edRZIP";
			this.edRZIP.Size = new System.Drawing.Size(531, 43);
			this.edRZIP.TabIndex = 1;
			// 
			// edRStreet
			// 
			this.edRStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.edRStreet.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.edRStreet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.edRStreet.Location = new System.Drawing.Point(164, 104);
			this.edRStreet.MaxLength = 128;
			this.edRStreet.Name = "edRStreet";
			this.edRStreet.Size = new System.Drawing.Size(531, 43);
			this.edRStreet.TabIndex = 7;
			// 
			// edRCity
			// 
			this.edRCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.edRCity.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.edRCity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.edRCity.Location = new System.Drawing.Point(164, 55);
			this.edRCity.MaxLength = 128;
			this.edRCity.Name = "edRCity";
			this.edRCity.Size = new System.Drawing.Size(531, 43);
			this.edRCity.TabIndex = 4;
			// 
			// btnAccept
			// 
			this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnAccept.DoubleClickToClick = true;
			this.btnAccept.DrawInvalid = false;
			this.btnAccept.DrawPushed = false;
			this.btnAccept.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAccept.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnAccept.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnAccept.Location = new System.Drawing.Point(472, 368);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(137, 43);
			this.btnAccept.TabIndex = 6;
			this.btnAccept.TabStop = false;
			this.btnAccept.Text = "Accept";
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.DoubleClickToClick = true;
			this.btnCancel.DrawInvalid = false;
			this.btnCancel.DrawPushed = false;
			this.btnCancel.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.ImgCenter;
			this.btnCancel.Location = new System.Drawing.Point(615, 368);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(137, 43);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "Cancel";
			// 
			// CustomerFiscalInfoFRForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(761, 421);
			this.ControlBox = false;
			this.Controls.Add(this.btnAccept);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tcFiscalData);
			this.Controls.Add(this.lblPrompt);
			this.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.Name = "CustomerFiscalInfoFRForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CustomerFiscalInfoFRForm_FormClosed);
			this.tcFiscalData.ResumeLayout(false);
			this.tpCustomer.ResumeLayout(false);
			this.tpCustomer.PerformLayout();
			this.tpResidency.ResumeLayout(false);
			this.tpResidency.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


	}
}
