/*
 * Turns the typed fiscal code, VAT number and customer name filters, or a decoded card badge, into
 * one customer loaded in full, and closes with OK once one is chosen. Setup must run before
 * ShowDialog, which throws otherwise. ShowDialog then clears the old selection and opens modally
 * over Coordinator.OwnerForm. btnOk_Click is the single search path: no hits shows a message, one
 * hit is reloaded by ID and checked for expiry, and several hits go through a choice grid built by
 * GridGenerator. The customer field is the shared selection state that every button, and the
 * ObjectResult setter, checks or fills.
 */
using System;
using QUAVORIX.Utilities;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd
{
	public partial class CustomerFiscalInfoSearchForm : Form, IObjectResult
	{
		/// <summary>
		/// Selection state: while non-null, CustomerSelected is true and btnOk_Click skips the
		/// search and closes with OK.
		/// </summary>
		DbCustomer customer = null;
		CardInfo cardInfo = null;
		StringMatchingMode stringSearchMode = StringMatchingMode.WholeWord;
		BLogic bl = null;

		public CustomerFiscalInfoSearchForm()
		{
			InitializeComponent();
		}

		public void Setup(BLogic BL)
		{
			bl = BL;

			UserInterfaceHelper.TranslateForm(this);
		}

		public new DialogResult ShowDialog()
		{
			// BL is only assigned by Setup, so this guards against showing an unconfigured form.
			if (BL == null) throw new ApplicationException("Please call Setup() before invoking other class' methods");

			// Without this, a customer left from an earlier use would make the first Ok close at
			// once without searching.
			ClearSelection();

			UserInterfaceHelper.CenterWindow(this);

			// For HR the VAT controls are hidden, but edVATNumberText is still passed to the
			// search; after ClearSelection it is empty unless set through the property.
			if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.HR)
			{
				btnVATNumber.Visible = false;
				lblVATNumber.Visible = false;
				edVATNumber.Visible = false;
			}

			return ShowDialog(Coordinator.OwnerForm);
		}


		bool CustomerSelected
		{
			get { return  (customer != null);	}
		}

		public DbCustomer Customer 
		{
			get { return customer; }
			set { customer = value; }
		}

		public CardInfo CardInfo
		{
			get { return cardInfo; }
			set { cardInfo = value; }
		}

		public StringMatchingMode StringSearchMode
		{
			get { return stringSearchMode; }
			set { stringSearchMode = value; }
		}

		/// <summary>
		/// The getter trims, so the search always receives trimmed text; the setter stores the
		/// value unchanged.
		/// </summary>
		public string edFiscalCodeText
		{
			get { return edFiscalCode.Text.Trim(); }
			set { edFiscalCode.Text = value; }
		}

		public string edVATNumberText
		{
			get { return edVATNumber.Text.Trim(); }
			set { edVATNumber.Text = value; }
		}

		public string edCustomerNameText
		{
			get { return edCustomerName.Text.Trim(); }
			set { edCustomerName.Text = value; }
		}

		public BLogic BL
		{
			get { return bl; }
		}

		public void FocusFiscalCode()
		{
			edFiscalCode.Focus();
		}

		public void FocusVatNumber()
		{
			edVATNumber.Focus();
		}
		
		public void FocusCustomerName()
		{
			edCustomerName.Focus();
		}

		public string Title
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}

		#region IObjectResult Members

		public bool AcceptObject(object o)
		{
			// Only CardInfo instances, including subclasses, are accepted; null is rejected.
			return (o != null  &&  typeof(CardInfo).IsAssignableFrom(o.GetType()));
		}

		public object ObjectResult
		{
			get { return customer; }

			set 
			{
				// The value is cast to CardInfo, and nothing is stored unless DecodeBadge
				// succeeds. If the card lookup returns a customer, btnOk_Click closes with OK. If
				// it returns null, btnOk_Click runs the text search with the current fields.
				if (BL.DecodeBadge((CardInfo)value))
				{
					cardInfo = (CardInfo)value;

					customer = BL.DB.GetCustomerByCardNum(cardInfo.CardNum, cardInfo.BalanceOnCard);

					// Avvio la ricerca sul primo cliente (ce n'è al massimo uno) e chiudo se trovata
					btnOk_Click(null, null);
				}
			}
		}

		#endregion

		private void CustomerExtendedSearchForm_VisibleChanged(object sender, EventArgs e)
		{
			// Runs on both show and hide, so the forms stack is updated each time visibility
			// changes.
			UserInterfaceHelper.UpdateFormsStack(this);
		}

		private void btnFiscalCode_Click(object sender, EventArgs e)
		{
			string fiscalCode;
			// If the keypad is cancelled, fiscalCode stays null and assigning it clears the box.
			// If a customer is already selected when the keypad returns, the dialog is confirmed
			// instead.
			InputCustomerSearchField(Trl.T("Fiscal code"), out fiscalCode);

			if (CustomerSelected)
			{
				btnOk_Click(null, null);
			}
			else
			{
				edFiscalCodeText = fiscalCode;
			}
		}

		private void btnVATNumber_Click(object sender, EventArgs e)
		{
			string vatNumber;
			InputCustomerSearchField(Trl.T("VAT number"), out vatNumber);

			if (CustomerSelected)
			{
				btnOk_Click(null, null);
			}
			else
			{
				edVATNumberText = vatNumber;
			}
		}

		void InputCustomerSearchField(string message, out string value)
		{
			value = null;

			KeypadParameters keypadArgs = new KeypadParameters(message, 40);
			KeypadResult keypadResult;

			if (BL.AlphaKeypad(keypadArgs, out keypadResult))
			{
				value = keypadResult.StringValue;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!CustomerSelected)
			{
				DbCustomer[] customersFound = BL.DB.GetCustomerDetailsByFiscalInfo(edFiscalCodeText, edVATNumberText, edCustomerNameText, false, StringSearchMode);

				switch (customersFound.Length)
				{
					case 0:
						BL.MessageBox(new MessageBoxParameters(Trl.T("No customer found"), MessageBoxParameters.Icons.information));
						break;

					case 1:
						// carico il cliente trovato per intero da DB
						customersFound[0] = BL.DB.GetCustomerByID(SafeConvert.ToInt32(customersFound[0].ID));

						// The comparison is strict, so a card whose ValidTo equals the bookkeeping
						// date is still accepted. An expired card leaves customer null, and the
						// dialog stays open.
						if (customersFound[0].ValidTo < BL.CurrentTransaction.BookkeepingDate)
						{
							// gestione cliente scaduto
							BL.MsgError(Trl.T("Card '{0}'\nis expired on {1}!", customersFound[0].CardNum, customersFound[0].ValidTo.ToString("d")));
						}
						else
						{
							Customer = customersFound[0];
						}
						break;
				
					default: // più clienti

						// preparo la griglia
						ChoiceListParameters glArguments = GridGenerator.PrepareGrid(BL, customersFound);

						DbCustomer customer;
						// The local customer shadows the field, so the selection is stored through
						// the Customer property. The list is shown again only while the reload
						// yields null, and it stops when the choice list returns null or a
						// non-DbCustomer.
						while (!CustomerSelected && (customer = BL.ChoiceList(glArguments) as DbCustomer) != null)
						{
							// carico il cliente trovato per intero da DB
							customer = BL.DB.GetCustomerByID(SafeConvert.ToInt32(customer.ID));
							Customer = customer;
						}
						break;
				}
			}

			if (CustomerSelected)
			{
				// With no selection the form stays open so the user can change the filters.
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Clearing first makes Customer and ObjectResult return null after a cancel.
			ClearSelection();
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		public void ClearSelection()
		{
			Customer = null;
			edFiscalCodeText = edVATNumberText = edCustomerNameText = "";
		}

		private void btnCustomerName_Click(object sender, EventArgs e)
		{
			string customerName;
			InputCustomerSearchField(Trl.T("Customer name"), out customerName);

			if (CustomerSelected)
			{
				btnOk_Click(null, null);
			}
			else
			{
				edCustomerNameText = customerName;
			}
		}
	}

	
	internal static class GridGenerator
	{
		public static ChoiceListParameters PrepareGrid(BLogic BL, DbCustomer[] customersFound)
		{
			ChoiceListParameters glArguments = new ChoiceListParameters(Trl.T("Choose customer"), true);
			glArguments.HeightPercent = 200;
			// The grid takes 95% of the application area, rounded to whole pixels; for example, a
			// width of 1024 gives 972.8, which rounds to 973.
			glArguments.Width = Convert.ToInt16(Math.Round(UserInterfaceHelper.ApplicationArea.Width * 0.95));
			glArguments.Height = Convert.ToInt16(Math.Round(UserInterfaceHelper.ApplicationArea.Height * 0.95));
			glArguments.CellLines = new List<ChoiceListLine>();

			// The header row carries no customer. Its cell widths, 20+30+10+20+20, match those of
			// the data rows below.
			ChoiceListLine glTestLine = new ChoiceListLine(null, false);			
			glTestLine.AddCell(20, Trl.T("Name"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Medium_W64);	
			glTestLine.AddCell(30, Trl.T("Street"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Medium_W64);
			glTestLine.AddCell(10, Trl.T("ZIP"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Small_W32);	
			glTestLine.AddCell(20, Trl.T("Fiscal code"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Small_W32);	
			glTestLine.AddCell(20, Trl.T("VAT number"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Small_W32);	
			glArguments.CellLines.Add(glTestLine);

			// Aggiungo le righe con i dettagli
			for (int i = 0; i < customersFound.Length; i++)
			{
				// Each data row carries its DbCustomer, which is the object ChoiceList hands back
				// to btnOk_Click.
				glTestLine = new ChoiceListLine(customersFound[i], true);			
				glTestLine.AddCell(20, customersFound[i].Description);	
				glTestLine.AddCell(30, customersFound[i].Street);
				glTestLine.AddCell(10, customersFound[i].ZipCode);	
				glTestLine.AddCell(20, customersFound[i].FiscalCode);	
				glTestLine.AddCell(20, customersFound[i].VatNumber);	
				
				glArguments.CellLines.Add(glTestLine);
			}

			return glArguments;
		}
	}
}
