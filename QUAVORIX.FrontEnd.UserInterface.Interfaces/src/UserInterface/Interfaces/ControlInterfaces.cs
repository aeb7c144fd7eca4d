using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    /// <summary>
    /// Encapsulates the fiscal information about a customer.
    /// </summary>
    /// <remarks>
    /// This object is used to communicate with the fiscal machine.
    /// </remarks>
    public class CustomerFiscalInfoParameters
    {
        /// <summary>
        /// Gender of the individual if required by Spain regulations.
        /// </summary>
        public enum CustomerGender
        {
            /// <summary>
            /// Male.
            /// </summary>
            Male,
            /// <summary>
            /// Female.
            /// </summary>
            Female
        }

        //DbCustomer fields
        /// <summary>
        /// Fiscal Code: required under Italian regulations for physical and legal persons.
        /// </summary>
        public string FiscalCode;
        /// <summary>
        /// VAT number: required under Italian regulations for legal persons.
        /// </summary>
        public string FiscalVatNumber;

        //Physical Person Information.
        /// <summary>
        /// Customer name.
        /// </summary>
        public string Name;
        /// <summary>
        /// Customer surname.
        /// </summary>
        public string Surname;
        /// <summary>
        /// Date of birth of the customer, required under Italian regulations.
        /// </summary>
        public DateTime BirthDate;
        /// <summary>
        /// Gender of the customer, required under Spanish regulations.
        /// </summary>
        public CustomerGender Gender;
        /// <summary>
        /// ZIP Code of the place of birth.
        /// </summary>
        public string BirthZIP;
        /// <summary>
        /// Place of birth (City).
        /// </summary>
        public string BirthCity;
        /// <summary>
        /// Place of birth (District).
        /// </summary>
        public string BirthDistrict;
        /// <summary>
        /// Place of birth (Country).
        /// </summary>
        public string BirthCountry;
        /// <summary>
        /// Place of residence (ZIP Code).
        /// </summary>
        public string ResidenceZIP;
        /// <summary>
        /// Place of residence (City).
        /// </summary>
        public string ResidenceCity;
        /// <summary>
        /// Place of residence (Street).
        /// </summary>
        public string ResidenceStreet;
        /// <summary>
        /// Place of residence (District).
        /// </summary>
        public string ResidenceDistrict;
        /// <summary>
        /// Place of residence (Country).
        /// </summary>
        public string ResidenceCountry;
        /// <summary>
        /// Fiscal residence (ZIP Code).
        /// </summary>
        public string TaxResidenceZIP;
        /// <summary>
        /// Fiscal residence (City).
        /// </summary>
        public string TaxResidenceCity;
        /// <summary>
        /// Fiscal residence (Street).
        /// </summary>
        public string TaxResidenceStreet;
        /// <summary>
        /// Fiscal residence (District).
        /// </summary>
        public string TaxResidenceDistrict;
        /// <summary>
        /// Fiscal residence (Country).
        /// </summary>
        public string TaxResidenceCountry;
        /// <summary>
        /// Asset.
        /// </summary>
        public string Asset;

        //Legal Person Information
        /// <summary>
        /// Company.
        /// </summary>
        public string Company;
        /// <summary>
        /// Legal denomination.
        /// </summary>
        public string LegalDenomination;
        /// <summary>
        /// Legal name.
        /// </summary>
        public string LegalName;
        /// <summary>
        /// ZIP Code of the registered office.
        /// </summary>
        public string RegisteredOfficeZIP;
        /// <summary>
        /// City of the registered office.
        /// </summary>
        public string RegisteredOfficeCity;
        /// <summary>
        /// Street of the registered office.
        /// </summary>
        public string RegisteredOfficeStreet;
        /// <summary>
        /// District of the registered office.
        /// </summary>
        public string RegisteredOfficeDistrict;
        /// <summary>
        /// Country of the registered office.
        /// </summary>
        public string RegisteredOfficeCountry;

        /// <summary>
        /// Opaque data for the fiscal layer of a specific country; this class only stores it.
        /// </summary>
        public object CountrySpecificData;

        public bool OnlyInvoiceInformations;

        public int CustomerID;

        /// <summary>
        /// Same as the three-argument constructor with no country-specific data.
        /// </summary>
        public CustomerFiscalInfoParameters(DbCustomer dbCst, DbCompany dbCmp)
            : this(dbCst, dbCmp, null) { }

        public CustomerFiscalInfoParameters(DbCustomer dbCst, DbCompany dbCmp, object countrySpecificData)
        {
            Init(dbCst, dbCmp, countrySpecificData);
        }

        /// <summary>
        /// Resets every text field to empty rather than null, the birth date to DateTime.MinValue
        /// and the gender to Male; CustomerID and CountrySpecificData are left unchanged.
        /// </summary>
        public void Clear()
        {
            BirthDate = DateTime.MinValue;
            Gender = CustomerGender.Male;
            FiscalCode = FiscalVatNumber = Name = Surname = BirthZIP = BirthCity = BirthDistrict = BirthCountry =
                ResidenceZIP = ResidenceCity = ResidenceStreet = ResidenceDistrict = ResidenceCountry =
                TaxResidenceZIP = TaxResidenceCity = TaxResidenceStreet = TaxResidenceDistrict = TaxResidenceCountry =
                Asset = Company = LegalDenomination = LegalName = RegisteredOfficeZIP = RegisteredOfficeCity =
                RegisteredOfficeStreet = RegisteredOfficeDistrict = RegisteredOfficeCountry =
                string.Empty;
            OnlyInvoiceInformations = false;
        }

        public void Init(DbCustomer dbCst, DbCompany dbCmp, object countrySpecificData)
        {
            // With a null customer only CountrySpecificData is set; every other field keeps its
            // current value, which is null or default on a new instance because Clear is not
            // called.
            if (dbCst != null)
            {
                FiscalCode = dbCst.FiscalCode;
                FiscalVatNumber = dbCst.VatNumber;
                // The billing description takes precedence over the plain description, and a
                // translated placeholder is used when both are blank, so the split below never
                // sees null.
                string nameSurname = dbCst.BillingDescription;
                if (string.IsNullOrWhiteSpace(nameSurname))
                {
                    nameSurname = dbCst.Description;
                    if (string.IsNullOrWhiteSpace(nameSurname))
                    {
                        nameSurname = Trl.T("NoDescription");
                    }
                }

                // The text is trimmed first, and the split uses its last space. Example: "Anna
                // Maria Rossi" gives Name "Anna Maria" and Surname "Rossi".
                nameSurname = nameSurname.Trim();
                int i = nameSurname.LastIndexOf(' ');
                // i is 0 or -1 when there is no inner space; then the whole trimmed text becomes
                // the surname and the name is left empty.
                if (i > 0)
                {
                    Name = nameSurname.Substring(0, i);
                    Surname = nameSurname.Substring(i + 1);
                }
                else
                {
                    Name = string.Empty;
                    Surname = nameSurname.Trim();
                }
                BirthDate = dbCst.Anniversary;

                // The customer record has only one address, so the same value is copied into
                // birth, residence, tax residence and registered office fields.
                BirthCity = ResidenceCity = TaxResidenceCity = RegisteredOfficeCity = dbCst.City;
                BirthZIP = ResidenceZIP = TaxResidenceZIP = RegisteredOfficeZIP = dbCst.ZipCode;
                ResidenceStreet = TaxResidenceStreet = RegisteredOfficeStreet = dbCst.Street;
                BirthDistrict = ResidenceDistrict = TaxResidenceDistrict = RegisteredOfficeDistrict = dbCst.State;
                BirthCountry = ResidenceCountry = TaxResidenceCountry = RegisteredOfficeCountry = dbCst.Country;

                // Company is only set when a company record is passed; otherwise it keeps its
                // previous value.
                if (dbCmp != null)
                {
                    Company = dbCmp.Description;
                }

                CustomerID = dbCst.ID;
            }

            CountrySpecificData = countrySpecificData;
        }
    }

    /// <summary>
    /// Encapsulates input parameters for user input data related with an off line customer.
    /// </summary>
    public class CustomerInputParameters
    {
        /// <summary>
        /// Message to the end user about the reason to input an off line customer.
        /// </summary>
        public string Caption;
        /// <summary>
        /// Card number related with the off line customer.
        /// </summary>
        public string CardNumber = string.Empty;
        /// <summary>
        /// Description for the customer
        /// </summary>
        public string Description = string.Empty;
        /// <summary>
        /// Type of the card related with this off line customer.
        /// </summary>
        public CustomerInputResult.CardTypes CardType;
        /// <summary>
        /// Top-up mode related with the card.
        /// </summary>
        public PrepayMode PrepayMode = PrepayMode.NotAvailable;

        /// <summary>
        /// The next automatic card number for the type of card selected.
        /// </summary>
        public string NextAutomaticCardNumber;
        /// <summary>
        /// Payment id.
        /// </summary>
        public int PaymentID;
        /// <summary>
        /// Pricelevel id.
        /// </summary>
        public int PricelevelID;
        /// <summary>
        /// Payments that the end user must select one.
        /// </summary>
        public StringCollection PaymentLines;
        /// <summary>
        /// ID's of payments avaliable for the end user to select one.
        /// </summary>
        public ArrayList PaymentIDs;
        /// <summary>
        /// Pricelevels that the end user must select from.
        /// </summary>
        public StringCollection PricelevelLines;
        /// <summary>
        /// ID's of pricelevels available for the end user to select one.
        /// </summary>
        public ArrayList PricelevelIDs;
        /// <summary>
        /// Delegate to execute when the end user desires to input alpha-characters through the numeric keypad.
        /// </summary>
        public KeypadCallback AlphaKeypadCallback;

        /// <summary>
        /// Id of the customer
        /// </summary>
        public int CustomerId;
        /// <summary>
        /// Indicates that the additional fiscal data are mandatory.
        /// </summary>
        public bool MandatoryFiscalData = false;

        /// <summary>
        /// Special anniversary
        /// </summary>
        public DateTime Anniversary;

        /// <summary>
        /// Customer data.
        /// </summary>
        public DbCustomer Data;

        /// <summary>
        /// Street
        /// </summary>
        public string Street = string.Empty;
        /// <summary>
        /// City
        /// </summary>
        public string City = string.Empty;
        /// <summary>
        /// Zip
        /// </summary>
        public string ZIP = string.Empty;
        /// <summary>
        /// State
        /// </summary>
        public string State = string.Empty;
        /// <summary>
        /// Country
        /// </summary>
        public string Country = string.Empty;

        /// <summary>
        /// FiscalCode
        /// </summary>
        public string FiscalCode = string.Empty;

        /// <summary>
        /// VatNumber
        /// </summary>
        public string VatNumber = string.Empty;

        /// <summary>
        /// One store backs both the obsolete and the new card property, so only one of them may be
        /// used per instance.
        /// </summary>
        private ObsoleteAndNewCardList _cardListImplementation = new ObsoleteAndNewCardList();

        /// <summary>
        /// List of additional cards, obsolete
        /// </summary>
        [Obsolete("Please use CustomerAdditionalCards")]
        public List<string> AdditionalCards { get { return _cardListImplementation.ObsoleteCardNumbers; } set { _cardListImplementation.ObsoleteCardNumbers = value; } }

        /// <summary>
        /// List of additional cards including expire date
        /// </summary>
        public List<IExpirableCard> CustomerAdditionalCards { get { return _cardListImplementation.NewCards; } set { _cardListImplementation.NewCards = value; } }

        /// <summary>
        /// The customer e-mail
        /// </summary>
        public string Email = string.Empty;

        /// <summary>
        /// The customer title
        /// </summary>
        public string Title = string.Empty;

        /// <summary>
        /// the customer c_o
        /// </summary>
        public string C_o = string.Empty;

        /// <summary>
        /// the customer phone
        /// </summary>
        public string Phone = string.Empty;

        /// <summary>
        /// the customer fax
        /// </summary>
        public string Fax = string.Empty;

        /// <summary>
        /// Creates a new instance of a Customer Parameter
        /// </summary>
        /// <param name="caption">Message</param>
        /// <param name="nextAutoCardNum">Card number</param>
        /// <param name="alphaKeyCallback">
        /// Delegate to call when the end user must input alphanumeric chars.
        /// </param>
        public CustomerInputParameters(string caption, string nextAutoCardNum, KeypadCallback alphaKeyCallback)
        {
            Caption = caption;
            // The choice lists start empty and are filled with AddPaymentItem and
            // AddPricelevelItem.
            PaymentLines = new StringCollection();
            PaymentIDs = new ArrayList();
            PricelevelLines = new StringCollection();
            PricelevelIDs = new ArrayList();
            NextAutomaticCardNumber = nextAutoCardNum;
            AlphaKeypadCallback = alphaKeyCallback;
        }

        /// <summary>
        /// Creates a new instance of a Customer Parameter
        /// </summary>
        /// <param name="caption">Message</param>
        /// <param name="customer">The DbCustomer</param>
        /// <param name="alphaKeyCallback">
        /// Delegate to call when the end user must input alphanumeric chars.
        /// </param>
        public CustomerInputParameters(string caption, DbCustomer customer, KeypadCallback alphaKeyCallback)
        {
            Caption = caption;
            CustomerId = customer.ID;
            CardNumber = customer.CardNum;
            Description = customer.Description;
            // The card type is mapped by enum member name, not by numeric value, so a customer
            // type whose name has no matching CardTypes member makes Enum.Parse throw.
            CardType = (CustomerInputResult.CardTypes)Enum.Parse(typeof(CustomerInputResult.CardTypes),customer.Type.ToString());
            // Only the id pair that belongs to the card type is copied; for Identification cards
            // PaymentID stays 0, and types with no case leave both ids at 0.
            switch (CardType)
            {
                case CustomerInputResult.CardTypes.Credit:
                case CustomerInputResult.CardTypes.CreditAndPrepayment:
                    PaymentID = customer.CreditPaymentID;
                    PricelevelID = customer.CreditPricelevelID;
                    break;
                case CustomerInputResult.CardTypes.Prepayment:
                case CustomerInputResult.CardTypes.PrepaymentAndCredit:
                    PaymentID = customer.PrepayPaymentID;
                    PricelevelID = customer.PrepayPricelevelID;
                    break;
                case CustomerInputResult.CardTypes.Identification:
                    PricelevelID = customer.IdentificationPricelevelID;
                    break;
            }
            PrepayMode = customer.CurrentPrepayMode;

            Street = customer.Street;
            City = customer.City;
            ZIP = customer.ZipCode;
            State = customer.State;
            Country = customer.Country;

            FiscalCode = customer.FiscalCode;
            VatNumber = customer.VatNumber;

            Title = customer.Title;
            C_o = customer.C_o;
            Phone = customer.Phone;
            Fax = customer.Fax;
            Email = customer.Email;
            Anniversary = customer.Anniversary;
            PaymentLines = new StringCollection();
            PaymentIDs = new ArrayList();
            PricelevelLines = new StringCollection();
            PricelevelIDs = new ArrayList();

            // This reads CustomerAdditionalCards, which creates the new-style list, so the
            // obsolete AdditionalCards property asserts on this instance from here on.
            CustomerAdditionalCards.AddRange(customer.AdditionalCardsNumbers);

            AlphaKeypadCallback = alphaKeyCallback;
        }

        /// <summary>
        /// Adds a new payment to the collection avaliable for the end user.
        /// </summary>
        /// <param name="paymentDescription">Payment description.</param>
        /// <param name="paymentID">Payment id.</param>
        public void AddPaymentItem(string paymentDescription, object paymentID)
        {
            // Description and id lists stay index-aligned only when filled through this method.
            PaymentLines.Add(paymentDescription);
            PaymentIDs.Add(paymentID);
        }

        /// <summary>
        /// Adds a new pricelevel to the collection available for the end user.
        /// </summary>
        /// <param name="pricelevelDescription">Pricelevel description.</param>
        /// <param name="pricelevelID">Pricelevel id.</param>
        public void AddPricelevelItem(string pricelevelDescription, object pricelevelID)
        {
            // Same index pairing as for payments: line n belongs to id n.
            PricelevelLines.Add(pricelevelDescription);
            PricelevelIDs.Add(pricelevelID);
        }
    }

    /// <summary>
    /// Encapsulates input parameters for a grid showing messages and their related IDs to the end user.
    /// </summary>
    public class ChoiceGridParameters
    {
        /// <summary>
        /// Messages to show to the end user in the choice list.
        /// </summary>
        public StringCollection Lines;
        /// <summary>
        /// ID's related to the messages.
        /// </summary>
        public ArrayList IDs;
        /// <summary>
        /// Explanation of the scope for the choice list to the end user.
        /// </summary>
        public string Message;
        /// <summary>
        /// Whether to show or not a close button to exit the choice list.
        /// </summary>
        public bool ShowCloseButton;
        /// <summary>
        /// Whether to show or not a X button to exit the choice list.
        /// </summary>
        public bool ShowInterruptMacroButton;
        /// <summary>
        /// FontSize
        /// </summary>
        public int FontSize = -1;
        /// <summary>
        /// The FormSize is increased or decreased based on this factor
        /// </summary>
        public decimal FormSizeFactor = Decimal.One;
        /// <summary>
        /// A collection of types for which one this popup should be closed automatically.
        /// </summary>
        public InfoTypesHandler CloseEventObjectTypes;

        /// <summary>
        /// Creates a new instance of an ChoiceGrid's parameters.
        /// </summary>
        /// <param name="message">Explanation of the scope for the choice list to the end user.</param>
        /// <param name="showCloseButton">Whether to show or not a close button to exit the choice list.</param>
        /// <param name="showInterruptMacroButton">Whether to show or not a X button to exit the choice list and interrupt all running macros.</param>
        public ChoiceGridParameters(string message, bool showCloseButton, bool showInterruptMacroButton)
        {
            Lines = new StringCollection();
            IDs = new ArrayList();
            Message = message;
            ShowCloseButton = showCloseButton;
            ShowInterruptMacroButton = showInterruptMacroButton;
            // The handler starts empty, so the grid closes on no event type until types are added.
            CloseEventObjectTypes = new InfoTypesHandler();
        }

        /// <summary>
        /// Adds a new line to the Choice list.
        /// </summary>
        /// <param name="message"> Message to the end user.</param>
        /// <param name="id">Related ID.</param>
        public void AddItem(string message, object id)
        {
            // Lines and IDs are kept index-aligned; fill them only through AddItem so line n
            // matches id n.
            Lines.Add(message);
            IDs.Add(id);
        }
    }

    /// <summary>
    /// Encapsulates the related parameters for opening a popup layer.
    /// </summary>
    public class PopupLayerParameters
    {
        /// <summary>
        /// Layer ID.
        /// </summary>
        public int LayerID;

        /// <summary>
        /// Shows the layer modal (no input from other layers possible).
        /// </summary>
        public bool Modal;

        /// <summary>
        /// Indicates whether this table is related with a position item.
        /// </summary>
        public long KeyItemID;

        /// <summary>
        /// indicates that a macro is running this popup layer
        /// </summary>
        public bool MacroRunning;

        /// <summary>
        /// If this filter list is defined, it replaces DbSetupArea.ActiveKeys.
        /// </summary>
        public PopupLayerKeyFilter[] ShownKeys;

        /// <summary>
        /// This filter list is appended to the filter result of DbSetupArea.ActiveKeys or ShownKeys.
        /// </summary>
        public PopupLayerKeyFilter[] HiddenKeys;

        /// <summary>
        /// The description to show in the title bar of this layer, instead of the table description.
        /// </summary>
        public string AdditionaloptionalDescription;

        /// <summary>
        /// The variable showed will be changed with this objectResult.
        /// </summary>
        public IObjectResult ObjectResultImplementation;
        /// <summary>
        /// Creates a new instance of the popup layer's parameter object.
        /// </summary>
        /// <param name="layerID">The ID Of the layer.</param>
        public PopupLayerParameters(int layerID)
        {
            LayerID = layerID;
            // A null description makes the layer title fall back to the table description.
            AdditionaloptionalDescription = null;
        }
    }

    /// <summary>
    /// Encapsulates the parameters passed to the keypad.
    /// </summary>
    public class KeypadParameters
    {
        ///<summary>
        /// Whether the value inserted via the keypad must be handled as a password.
        /// </summary>
        public bool IsPassword;

        ///<summary>
        /// Max amount of seconds to leave the keypad open without user interaction. int.MaxValue to leave open forever.
        /// </summary>
        public int AutoCloseTimeout;

        ///<summary>
        /// Whether to show the amount buttons (10, 20, 50, 100).
        /// </summary>
        public bool ShowAmounts;
        ///<summary>
        /// The amounts to display.
        /// </summary>
        public decimal[] Amounts;

        private bool valueOfAllowNegativeAmounts;
        /// <summary>
        /// Whether to include a minus button to enable the user to enter negative amounts.
        /// </summary>
        public bool AllowNegativeAmounts
        {
            set
            {
                // The three keypad modes exclude each other: this asserts when a double zero
                // string or fraction entry is already set, even when the value assigned is false.
                Trace.Assert(String.IsNullOrEmpty(DoubleZeroString) && !AskFraction, "Cannot allow negative amounts, ask fractions or set double zero string at the same time");
                valueOfAllowNegativeAmounts = value;
            }
            get { return valueOfAllowNegativeAmounts; }
        }

        ///<summary>
        /// Message to be shown to the end user to help them understand the scope of the keypad.
        /// </summary>
        public string Message;

        ///<summary>
        /// The default value for the value to input.
        /// </summary>
        public String DefaultValue;

        /// <summary>
        /// Whether to allow the user to log out using the Logout button.
        /// </summary>
        public bool CanLogout;

        /// <summary>
        /// A collection of types for which one this popup should be closed automatically.
        /// </summary>
        public InfoTypesHandler CloseEventObjectTypes;

        ///<summary>
        /// Max length of the input value.
        /// </summary>
        public int MaxLength;

        /// <summary>
        /// Digits that can be inserted after the comma.
        /// </summary>
        public int Decimals;

        private bool valueOfAskFraction;

        ///<summary>
        /// Whether to let the user defining a fraction value instead of a number.
        /// </summary>
        public bool AskFraction {
            get { return valueOfAskFraction;}
            set {
                // Same mutual exclusion as AllowNegativeAmounts: the assert checks the other two
                // settings before storing this one.
                Trace.Assert(String.IsNullOrEmpty(DoubleZeroString) && !AllowNegativeAmounts, "Cannot allow negative amounts, ask fractions or set double zero string at the same time");
                valueOfAskFraction = value;
            }
        }

        private string valueOfDoubleZero;
        /// <summary>
        /// If not empty, reuses the 10 button for this String.
        /// </summary>
        public string DoubleZeroString {
            get { return valueOfDoubleZero;}
            set {
                // Asserts when fractions or negative amounts are already enabled, even when
                // clearing the string; set this before the other two, not after.
                Trace.Assert(!AskFraction && !AllowNegativeAmounts, "Cannot allow negative amounts, ask fractions or set double zero string at the same time");
                valueOfDoubleZero = value;
            }
        }

		/// <summary>
		/// If not (-1, -1, -1, -1), this is the screen area to show the window in
		/// </summary>
		public Rectangle AlternateCustomWindow
		{
			// The default (-1, -1, -1, -1) means no custom area is requested.
			get;
			set;
		} = new Rectangle(-1, -1, -1, -1);

        /// <summary>
        /// Whether the double zero button closes the keypad automatically.
        /// </summary>
        public bool DoubleZeroAutomaticClose;

        /// <summary>
        /// optional minimum value for the numpad
        /// </summary>
        public decimal? MinValue;

        /// <summary>
        /// optional maximum value for the numpad
        /// </summary>
        public decimal? MaxValue;

        /// <summary>
        /// Creates a new instance of the keypad prarment's class.
        /// </summary>
        /// <param name="message">A message to help the end user understand the scope of the keypad.</param>
        /// <param name="maxLen">Max length of the input value.</param>
        public KeypadParameters(string message, int maxLen)
        {
            // Default quick amount buttons; AutoCloseTimeout of int.MaxValue keeps the keypad open
            // without a time limit.
            Amounts = new decimal[] { 10, 20, 50, 100 };
            CanLogout = true;
            MaxLength = maxLen;
            DefaultValue = string.Empty;
            Message = message;
            AutoCloseTimeout = int.MaxValue;
            CloseEventObjectTypes = new InfoTypesHandler();
            // Decimal places default to the currency format of the current translation locale.
            Decimals = Trl.LocalFormat.NumberFormat.CurrencyDecimalDigits;
        }

        /// <summary>
        /// Creates a new instance of the keypad prarment's class.
        /// </summary>
        /// <param name="message">A message to help the end user understand the scope of the keypad.</param>
        public KeypadParameters(string message)
            : this(message, 8) { }
    }

    ///<summary>
    /// Encapsulates the parameters related to a MessageBox to be shown to the end user.
    ///</summary>
    public class MessageBoxParameters
    {
        /// <summary>
        /// Answers that are no button: the box closed without one pressed.
        /// </summary>
        public enum DialogResults
        {
            CloseWithoutAction = -1
        }

        /// <summary>
        /// Icon to show.
        /// </summary>
        public enum Icons
        {
            /// <summary>
            /// Warning icon.
            /// </summary>
            Warning,
            /// <summary>
            /// Information icon.
            /// </summary>
            Information,
			/// <summary>
			/// Error icon.
			/// </summary>
			Error,
			/// <summary>
			/// Question icon (shows Yes/No buttons)
			/// </summary>
			Question,
			ERROR = Error,
			INFORMATION = Information,
			Info = Information,
			information = Information,
			QUESTION = Question,
			WARNING = Warning,
			Exclamation = Warning
        }

        /// <summary>
        /// Max amount of seconds to leave the MessageBox open without user interaction. INT_MAX to leave open forever.
        /// </summary>
        public static int MaximumOpenTime = int.MaxValue;

        /// <summary>
        /// The ID of the Dialog box; Required in case of an Error or Warning dialog.
        /// </summary>
        public string Identifier;

        /// <summary>
        /// The error code of the notification; Optional parameter.
        /// </summary>
        public string ErrorCode;

        /// <summary>
        /// Buttons texts. These can be in a "%TRNxxxx%" form to be translated.
        /// </summary>
        public StringCollection ButtonsText;

        /// <summary>
        /// String values belonging respectively to the ButtonsText
        /// </summary>
        public StringCollection ButtonsValue;

        /// <summary>
        /// The message to show.
        /// </summary>
        public string Message;

        /// <summary>
        /// Whether to allow the user to log out using the cancel button.
        /// </summary>
        public bool CanLogout;

        /// <summary>
        /// Force the dialog to be shown even if an other popup is already shown (currently only work for error or Warning notifications)
        /// </summary>
        public bool ForceShow { get; set; }

        /// <summary>
        /// A collection of types for which one this popup should be closed automatically.
        /// </summary>
        public InfoTypesHandler CloseEventObjectTypes;

        /// <summary>
        /// The type of icon to show.
        /// </summary>
        public Icons Icon;

        /// <summary>
        /// Defines the button that will be triggered if the autoclose function is enabled.
        /// </summary>
        public int AutoCloseButton;

        /// <summary>
        /// Max amount of seconds to leave the MessageBox open without user interaction. INT_MAX to leave open forever.
        /// </summary>
        public int AutoCloseTimeout = int.MaxValue;

        /// <summary>
        /// Max width of the buttons in the messagebox.
        /// </summary>
        public int ButtonsWidth = 130;

        /// <summary>
        /// Max height of the buttons in the messagebox.
        /// </summary>
        public int ButtonsHeight = 65;

        /// <summary>
        /// Create a message box
        /// </summary>
        public MessageBoxParameters() : this("", Icons.Information) { }

        /// <summary>
        /// Create a message box
        /// </summary>
        /// <param name="message">show this message</param>
        public MessageBoxParameters(string message) : this(message, Icons.Information) { }

        /// <summary>
        /// Creates a new instance of the Mdessage parameter's class.
        /// </summary>
        /// <param name="message">The message to show.</param>
        /// <param name="iconType">The type of icon to show.</param>
        public MessageBoxParameters(string message, Icons iconType) : this(string.Empty, message ,iconType)
        {
             
        }

        /// <summary>
        /// Create a message 
        /// </summary>
        /// <param name="errorCode"> Error code of the notification</param>
        /// <param name="message">The message to show.</param>
        /// <param name="iconType">The type of icon to show.</param>
        public MessageBoxParameters(string errorCode, string message, Icons iconType)
        {
            CloseEventObjectTypes = new InfoTypesHandler();
            ButtonsText = new StringCollection();
            // Question boxes get translated Yes and No buttons in that order; every other icon
            // gets a single OK button. ButtonsValue is not filled here.
            if (iconType == Icons.Question)
            {
                ButtonsText.Add(Trl.T(true, "Yes"));
                ButtonsText.Add(Trl.T(true, "No"));
            }
            else
            {
                ButtonsText.Add(Trl.T(true, "OK"));
            }
            ErrorCode = errorCode;
            Message = message;
            Icon = iconType;
        }
    }

    ///<summary>
    /// Encapsulates the parameters for asking the user to insert a date value.
    ///</summary>
    public class PromptDateParameters
    {
        /// <summary>
        /// Gets or sets the value of date parameter.
        /// </summary>
        public DateTime DateValue
        {
            get { return dateValue; }
            set { dateValue = value; }
        }
        
        /// <summary>
        /// The title of the dialog.
        /// </summary>
        public string Title;

        private DateTime dateValue; 

        /// <summary>
        /// Whether to ask also for the time to set.
        /// </summary>
        public bool AskTime;
    }

    /// <summary>
    /// Encapsulates the parameters needed to view a closure report.
    /// </summary>
    public class ReportInputParameters
    {
        /// <summary>
        /// Defines the purpose of this report. Used in /TRC output and somewhat in Plugins (the data shown in the report is unaffected by this value)
        /// </summary>
        public enum ReportPurpose
        {
            /// <summary>
            /// Report without special purpose
            /// </summary>
            General = 0,
            /// <summary>
            /// Report used for shift closing
            /// </summary>
            ClosingShift = 1,
            /// <summary>
            /// "Report" (ie calculation) of remaining cashdesk balance
            /// </summary>
            InitDrawerContents = 2,
            DrawerCount = 3,
            Generic = General,
            DrawerContent = InitDrawerContents,
        }

        /// <summary>
        /// Message to show to the end user.
        /// </summary>
        public string Message;
        /// <summary>
        /// Start dates for the closing columns.
        /// </summary>
        public DateTime[] StartDates;
        /// <summary>
        /// Start date of the report.
        /// </summary>
        public DateTime StartDate;
        /// <summary>
        /// End date of the report.
        /// </summary>
        public DateTime EndDate;
        /// <summary>
        /// use bookkeeping date
        /// </summary>
        public bool UseBookkeepingDate;
        /// <summary>
        /// Whether the user must be able to edit the start or end date to compile the report.
        /// </summary>
        public bool CanEditDate;
        /// <summary>
        /// ID of the operator to print the report for.
        /// </summary>
        public int OperatorID;
        /// <summary>
        /// Id of the languages for the operator the report should be printed with. This value is set to -1 when no operator has been passed.
        /// </summary>
        public int OperatorLanguageID;
        /// <summary>
        /// ID of the till to print the report for.
        /// </summary>
        public int TillID;
        /// <summary>
        /// ID of the shop to print the report for.
        /// </summary>
        public int ShopID;
        /// <summary>
        /// Whether to fetch the data from the localDB.
        /// </summary>
        public bool UseLocalDB;

        /// <summary>
        /// Weekday for open softday, Monday = 0, Tuesday = 1, etc.
        /// </summary>
        public int ReportTemplateWeek;

		/// <summary>
		/// Purpose of this report
		/// </summary>
		public ReportPurpose Purpose;

        /// <summary>
        /// Whether to show possible messages to the user or not.
        /// </summary>
        public bool ShowMessages = true;

        public ReportInputParameters()
        {
            // All three closing columns and the start date default to 1 January 1900; EndDate
            // keeps DateTime.MinValue.
            StartDates = new DateTime[3];
            for (int i = 0; i < 3; i++)
            {
                StartDates[i] = new DateTime(1900,1,1);
            }
            StartDate = new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// Constructor to create an input parameters object based on a specified range
        /// </summary>
        /// <param name="dateTimeFrom">The start time that includes the day data of the selected dates</param>
        /// <param name="dateTimeTo">The end time that includes the day data of the selected dates</param>
        /// <param name="tillId">The ID of the till for which to create the report for. If you pass an invalid Till ID we may assume you want the front end session Till</param>
        /// <param name="shopId">The ID of the shop for which to create the report for. If you pass an invalid Shop ID we may assume you want the front end session shop</param>
        /// <param name="operatorId">The ID of the operator for which to create the report for. If you pass an invalid Operator ID we may assume you want the currently logged in operator</param>
        /// <param name="operatorLanguageId">The ID of the operator language for which to create the report for. If you pass an invalid operator language ID we may assume you want the currently logged in operator language</param>
        /// <param name="useLocalDb">Whether to use the local SQL Lite database or the Remote DB</param>
        public ReportInputParameters(DateTime dateTimeFrom, DateTime dateTimeTo, int tillId, int shopId, int operatorId, int operatorLanguageId, bool useLocalDb)
        {
            // Unlike the parameterless constructor, this one leaves StartDates null.
            StartDate = dateTimeFrom;
            EndDate = dateTimeTo;
            TillID = tillId;
            ShopID = shopId;
            OperatorID = operatorId;
            OperatorLanguageID = operatorLanguageId;
            UseLocalDB = useLocalDb;
        }

        /// <summary>
        /// The plugin-skip flag maps to InitDrawerContents and anything else to General;
        /// ClosingShift is never returned here.
        /// </summary>
        public static ReportPurpose GetPurpose(bool skipPluginData)
        {
            return skipPluginData ? ReportPurpose.InitDrawerContents : ReportPurpose.General;
        }

        /// <summary>
        /// Used by XControlApplication and TillReport to map Shift Closing or Init Drawer Contents as plugin to be skipped, 
        /// so legacy Plugins don't break. If you wrote a new Plugin, just check its data from the Purpose parameter instead.
        /// </summary>
        /// <param name="purpose"></param>
        /// <returns></returns>
        public static bool GetSkipPluginData(ReportPurpose purpose)
        {
           // Only InitDrawerContents counts as skipping plugin data; ClosingShift and General do
           // not.
           return purpose == GetPurpose(true);
        }
    }

	/// <summary>
	/// Encapsulates the Print Preview Parameters
	/// </summary>
	public class PrinterPreviewParameters
	{
		/// <summary>
		/// Indicates whether the dialog should stay open and allow the user to print.
		/// </summary>
		public bool ShowPrinter;
		/// <summary>
		/// A string containing the complete print job.
		/// </summary>
		public string PrintJob;

        /// <summary>
        /// Max amount of seconds to leave the Printer Preview open without user interaction. INT_MAX to leave open forever.
        /// </summary>
        public int AutoCloseTimeout = int.MaxValue;

		/// <summary>
		/// Create a Print Preview Window
		/// </summary>
		/// <param name="printJob">The PrintJob that is to be displayed as a preview.</param>
		/// <param name="showPrinter">If false, this function will close after the user presses the "X" button <b>without</b> printing, <br/>
		/// otherwise the dialog will stay open and the user can print to paper via the previewed PrintJob.</param>
		public PrinterPreviewParameters(string printJob, bool showPrinter)
		{
			ShowPrinter = showPrinter;
			PrintJob = printJob;
		}
	}

    /// <summary>
    /// Encapsulates the Reinsert waiter key parameters.
    /// </summary>
    public class ReinsertWaiterKeyParameters
    {
        /// <summary>
        /// The key that the user must reinsert.
        /// </summary>
        public string ExpectedKeyNum;

        /// <summary>
        /// The message to explain what to do to the end user.
        /// </summary>
        public string Message;

        /// <summary>
        /// Creates a new instance of the reinsert waiter key parameters.
        /// </summary>
        /// <param name="expectedKeyNum">The expected key number.</param>
        /// <param name="message">The message to help the user undestand what to do.</param>
        public ReinsertWaiterKeyParameters(string expectedKeyNum, string message)
        {
            ExpectedKeyNum = expectedKeyNum;
            Message = message;
        }
    }

    /// <summary>
    /// Encapsulates a list of type for which a popup panel will be closed automatically.
    /// </summary>
    public class InfoTypesHandler
    {
        /// <summary>
        /// Types are matched exactly, so a subclass of a registered type does not close the popup.
        /// </summary>
        readonly List<Type> types;

        public InfoTypesHandler()
        {
            types = new List<Type>();
        }

        public void AddType(Type type)
        {
            types.Add(type);
        }

        public bool HandlesObject(Object o)
        {
            // A null object makes GetType throw, so callers must pass an instance.
            return types.Contains(o.GetType());
        }
    }
}
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    /// <summary>
    /// Returns the dialog value of the customer input dialog.
    /// </summary>
    public class CustomerInputResult
    {
        /// <summary>
        /// Type of card assigned for the end user.
        /// </summary>
        public enum CardTypes
        {
            /// <summary>
            /// Credit card.
            /// </summary>
            Credit,
            /// <summary>
            /// Prepayment card.
            /// </summary>
            Prepayment,
            /// <summary>
            /// Identification card.
            /// </summary>
            Identification,
            /// <summary>
            /// Credit and Prepayment card.
            /// </summary>
            CreditAndPrepayment,
            /// <summary>
            /// Prepayment and Credit card.
            /// </summary>
            PrepaymentAndCredit,
            Fidelity,
            CreditCard,
            Prepay = Prepayment,
            PrepayCard = Prepayment,
            TypePrepayment = Prepayment,
            TypeCredit = Credit,
            TypeIdentificator = Identification,
            IdentificationCard = Identification
        }
        /// <summary>
        /// Card number assigned for the end user.
        /// </summary>
        public string CardNum;
        /// <summary>
        /// Description for the customer
        /// </summary>
        public string Description;
        /// <summary>
        /// Type of the card.
        /// </summary>
        public CardTypes CardType;
        /// <summary>
        /// Topup mode for the card's account in use.
        /// </summary>
        public QUAVORIX.Core.DataClasses.PrepayMode PrepayMode;
        /// <summary>
        /// Payment id to use.
        /// </summary>
        public int PaymentID;
        /// <summary>
        /// Pricelevel id to use.
        /// </summary>
        public int PricelevelID;
        /// <summary>
        /// Special anniversary
        /// </summary>
        public DateTime Anniversary;

        /// <summary>
        /// Value of additional street field.
        /// </summary>
        public string Street = string.Empty;
        /// <summary>
        /// Value of additional city field.
        /// </summary>
        public string City = string.Empty;
        /// <summary>
        /// Value of additional zip field.
        /// </summary>
        public string ZIP = string.Empty;
        /// <summary>
        /// Value of additional state field.
        /// </summary>
        public string State = string.Empty;
        /// <summary>
        /// Value of additional country field.
        /// </summary>
        public string Country = string.Empty;

        /// <summary>
        /// Value of additional fiscal code field.
        /// </summary>
        public string FiscalCode = string.Empty;

        /// <summary>
        /// Value of additional vat number field.
        /// </summary>
        public string VatNumber = string.Empty;

        /// <summary>
        /// Value of additional cards field, optional
        /// </summary>
        [Obsolete("Please use CustomerAdditionalCards")]
        public List<string> AdditionalCardsNumbers { get { return _cardListImplementation.ObsoleteCardNumbers; } set { _cardListImplementation.ObsoleteCardNumbers = value; } }

        /// <summary>
        /// List of additional cards including expire date
        /// </summary>
        public List<IExpirableCard> CustomerAdditionalCards { get { return _cardListImplementation.NewCards; } set { _cardListImplementation.NewCards = value; } }

        /// <summary>
        /// Value of additional email field.
        /// </summary>
        public string Email = string.Empty;

        /// <summary>
        /// Value of additional title field.
        /// </summary>
        public string Title = string.Empty;

        /// <summary>
        /// Value of additional c_o field.
        /// </summary>
        public string C_o = string.Empty;

        /// <summary>
        /// Value of additional phone field.
        /// </summary>
        public string Phone = string.Empty;

        /// <summary>
        /// Value of additional fax field.
        /// </summary>
        public string Fax = string.Empty;

        /// <summary>
        /// Same shared store as in CustomerInputParameters: use either AdditionalCardsNumbers or
        /// CustomerAdditionalCards, not both.
        /// </summary>
        private ObsoleteAndNewCardList _cardListImplementation = new ObsoleteAndNewCardList();
    }

    /// <summary>
    /// Backing store shared by the obsolete string list and the new expirable card list of the
    /// customer parameter and result classes; only one of the two may be used per instance.
    /// </summary>
    class ObsoleteAndNewCardList
    {
        private List<string> _obsoleteCardNumbers;
        public List<string> ObsoleteCardNumbers
        {
            // The obsolete getter asserts as soon as the new list exists, even an empty one
            // created by a read of NewCards, so mixing the two APIs on one object trips it in
            // either order.
            get { Trace.Assert(_newCards == null, ErrorMessageMixingObsoleteAndNew); if (_obsoleteCardNumbers == null) { _obsoleteCardNumbers = new List<string>(); } return _obsoleteCardNumbers; }
            set { Trace.Assert(_newCards == null, ErrorMessageMixingObsoleteAndNew); _obsoleteCardNumbers = value; }
        }

        private List<IExpirableCard> _newCards;

        private const string ErrorMessageMixingObsoleteAndNew = "Use either obsolete or new implementation";
        public List<IExpirableCard> NewCards 
        { 
            get 
            {
                // The two lists are never both filled: whichever API is used first owns the
                // storage, and this check only fires if both were set directly.
                Trace.Assert(_obsoleteCardNumbers == null || _newCards == null, ErrorMessageMixingObsoleteAndNew);
                if (_newCards == null)
                {
                    _newCards = new List<IExpirableCard>();
                }

                // If the old API add the value move them to the new API (this is to allow checking the API usage)
                if (_obsoleteCardNumbers != null)
                {
                    // Reading NewCards while old-style numbers are stored moves them into the new
                    // list as cards with id 0 and clears the old list, so afterwards the obsolete
                    // setter and getter no longer trip their assert. Example: two obsolete numbers
                    // become two DbCustomerAdditionalCards appended after any existing new cards.
                    _newCards.AddRange(_obsoleteCardNumbers.Select(cardNumber => new DbCustomerAdditionalCards(0, cardNumber)));
                    _obsoleteCardNumbers = null;
                }

                return _newCards;
            }
            // Assigning the new list is refused while old-style numbers are still pending, because
            // they would otherwise be lost without being migrated.
            set { Trace.Assert(_obsoleteCardNumbers == null, ErrorMessageMixingObsoleteAndNew); _newCards = value; }
        }
    }

    /// <summary>
    /// Encapsulates the parameter and dialog result from the Keypad.
    /// </summary>
    public class KeypadResult
    {
        /// <summary>
        /// The result provided as integer.
        /// </summary>
        public int IntValue;
        /// <summary>
        /// The result provided as decimal.
        /// </summary>
        public decimal DecimalValue;
        /// <summary>
        /// The result provided as string.
        /// </summary>
        public string StringValue;
        /// <summary>
        /// The result provided as an object.
        /// </summary>
        public object ObjectValue;
        /// <summary>
        /// The numerator of the fraction (if AskFraction activated).
        /// </summary>
        public int? Numerator;
        /// <summary>
        /// The denominator of the fraction (if AskFraction activated).
        /// </summary>
        public int? Denominator;

        /// <summary>
        /// The raw uninterpreted keypad input
        /// </summary>
        public string KeypadBuffer;
    }

    /// <summary>
    /// Represents the variables and objects related with an end user choice.
    /// </summary>
    public class ChoiceListResult
    {
        /// <summary>
        /// The object selected by the end user (if any).
        /// </summary>
        public object SelectedObject;
        /// <summary>
        /// If set it will be used as result.ObjectResult in popup
        /// </summary>
        public object ObjectValue;
    }

    /// <summary>
    /// Encapsulates the values related to a table join as IDs.
    /// </summary>
    public class TableJoin
    {
        /// <summary>
        /// ID of the master table.
        /// </summary>
        public readonly int MasterTableID;
        /// <summary>
        /// ID'es of the joining tables.
        /// </summary>
        public readonly int[] JoinedTableIDs;

        /// <summary>
        /// Creates a new instance of the TableJoin class.
        /// </summary>
        /// <param name="masterTableID">ID of the Master table.</param>
        /// <param name="joinedTableIDs">ID's of the joining tables.</param>
        public TableJoin(int masterTableID, int[] joinedTableIDs)
        {
            MasterTableID = masterTableID;
            JoinedTableIDs = joinedTableIDs;
        }
    }

    /// <summary>
    /// Encapsulates the result dialog values from the Table Selector SubPanel.
    /// </summary>
    public class SelectTableResult
    {
        /// <summary>
        /// Table code corresponding
        /// </summary>
        public int TableID;
        /// <summary>
        /// Bill number corresponding
        /// </summary>
        public int BillNumber;
    }
}

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    /// <summary>
    /// Represents a cell in a line (row) of a choice list.
    /// </summary>
    public class ChoiceListLineCell
    {
        /// <summary>
        /// Width in percent of the cell inside it's parent line (ChoiceListLine).
        /// </summary>
        public int WidthPercent;
        /// <summary>
        /// Text displayed in the cell.
        /// </summary>
        public string Text;
        /// <summary>
        /// Value linked to the given cell.
        /// </summary>
        public object Value;
        /// <summary>
        /// Text alignment in the cell.
        /// </summary>
        public ContentAlignment Alignment;
        /// <summary>
        /// Defines which borders will be drawn as a grid
        /// </summary>
        public ChoiceListLineCellGrid DrawGrid;
        /// <summary>
        /// Defines if the header is sortable or not
        /// </summary>
        public bool SortableHeader;
    }

    /// <summary>
    /// Represents a line (row) of a choice list.
    /// </summary>
    public class ChoiceListLine
    {
        /// <summary>
        /// An object that has meaning for the result.
        /// </summary>
        public object DataObject;
        /// <summary>
        /// Defines if this ChoiceListLine can be selected.
        /// </summary>
        public bool Selectable = true;
        /// <summary>
        /// Defines if this ChoiceListLine is selected.
        /// </summary>
        public bool Selected;
        /// <summary>
        /// Defines the background color of this ChoiceListLine instance.
        /// </summary>
        public Color BackgroundColor = Color.Transparent;
        /// <summary>
        /// Defines the foreground, or text, color of this ChoiceListLine instance.
        /// </summary>
        public Color ForegroundColor = Color.Black;
        /// <summary>
        /// The cells of this Line.
        /// </summary>
        public List<ChoiceListLineCell> Cells;

        /// <summary>
        /// Initializes a new instance of a Choice List line.
        /// </summary>
        /// <param name="data">Object having meaning for the result.</param>
        /// <param name="selectable">Determines if this choice list is 
        /// selectable when the choice list is operative.</param>
        public ChoiceListLine(object data, bool selectable = false)
        {
            DataObject = data;
            Selectable = selectable;
            Cells = new List<ChoiceListLineCell>();
        }

        /// <summary>
        /// Add a cell to the selection list
        /// </summary>
        /// <param name="widthPercent">Cell's width in percent of the cell inside it's parent line (ChoiceListLine).</param>
        /// <param name="text">The text to be displayed for this cell.</param>
        public ChoiceListLineCell AddCell(int widthPercent, string text)
        {
            // Overloads without an alignment use TopLeft, and those without a grid use
            // ChoiceListLineCellGrid.None.
            return AddCell(widthPercent, text, ContentAlignment.TopLeft);
        }

        /// <summary>
        /// Add a cell to the selection list
        /// </summary>
        /// <param name="widthPercent">Cell's width in percent of the cell inside it's parent line (ChoiceListLine).</param>
        /// <param name="text">The text to be displayed for this cell.</param>
        /// <param name="drawGrid">The grid lines to display for the cell.</param>
        public ChoiceListLineCell AddCell(int widthPercent, string text, ChoiceListLineCellGrid drawGrid)
        {
            return AddCell(widthPercent, text, ContentAlignment.TopLeft, drawGrid);
        }

        /// <summary>
        /// Add a cell to the selection list
        /// </summary>
        /// <param name="widthPercent">Cell's width in percent of the cell inside it's parent line (ChoiceListLine).</param>
        /// <param name="value">The value to be stored with this cell.</param>
        /// <param name="text">The text to be displayed for this cell.</param>
        /// <param name="drawGrid">The grid lines to display for the cell.</param>
        public ChoiceListLineCell AddCell(int widthPercent, object value, string text, ChoiceListLineCellGrid drawGrid)
        {
            return AddCell(widthPercent, value, text, ContentAlignment.TopLeft, drawGrid);
        }

        /// <summary>
        /// Add a cell to the selection list
        /// </summary>
        /// <param name="widthPercent">Cell's width in percent of the cell inside it's parent line (ChoiceListLine).</param>
        /// <param name="text">The text to be displayed for this cell.</param>
        /// <param name="align">Text alignment in the cell.</param>
        public ChoiceListLineCell AddCell(int widthPercent, string text, ContentAlignment align)
        {
            return AddCell(widthPercent, text, align, ChoiceListLineCellGrid.None);
        }

        /// <summary>
        /// Add a cell to the selection list
        /// </summary>
        /// <param name="widthPercent">Cell's width in percent of the cell inside it's parent line (ChoiceListLine).</param>
        /// <param name="text">The text to be displayed for this cell.</param>
        /// <param name="align">Text alignment in the cell.</param>
        /// <param name="drawGrid">The grid lines to display for the cell.</param>
        public ChoiceListLineCell AddCell(int widthPercent, string text, ContentAlignment align, ChoiceListLineCellGrid drawGrid)
        {
            ChoiceListLineCell c = new ChoiceListLineCell();
            c.WidthPercent = widthPercent;
            c.Text = text;
            c.Alignment = align;
            c.DrawGrid = drawGrid;
            Cells.Add(c);
            return c;
        }

        /// <summary>
        /// Add a cell to the selection list
        /// </summary>
        /// <param name="widthPercent">Cell's width in percent of the cell inside it's parent line (ChoiceListLine).</param>
        /// <param name="value">The value to be stored with this cell. This is used as Result.ObjectValue</param>
        /// <param name="text">The text to be displayed for this cell.</param>
        /// <param name="align">Text alignment in the cell.</param>
        /// <param name="drawGrid">The grid lines to display for the cell.</param>
        public ChoiceListLineCell AddCell(int widthPercent, object value, string text, ContentAlignment align, ChoiceListLineCellGrid drawGrid)
        {
            ChoiceListLineCell c = new ChoiceListLineCell();
            c.WidthPercent = widthPercent;
            c.Value = value;
            c.Text = text;
            c.Alignment = align;
            c.DrawGrid = drawGrid;
            Cells.Add(c);
            return c;
        }

        /// <summary>
        /// Add a cell to the selection list
        /// </summary>
        /// <param name="widthPercent">Cell's width in percent of the cell inside it's parent line (ChoiceListLine).</param>
        /// <param name="text">The text to be displayed for this cell.</param>
        /// <param name="align">Text alignment in the cell.</param>
        /// <param name="drawGrid">The grid lines to display for the cell.</param>
        /// <param name="bSortable">A value indicating whether the header is sortable or not.</param>
        public ChoiceListLineCell AddCell(int widthPercent, string text, ContentAlignment align, ChoiceListLineCellGrid drawGrid, bool bSortable)
        {
            // Builds the cell through the four-argument overload, so its Value stays null and
            // sorting on it falls back to the text.
            ChoiceListLineCell c = AddCell(widthPercent, text, align, drawGrid);
            c.SortableHeader = bSortable;
            return c;
        }

        /// <summary>
        /// Extension method for for applying sort indicator on each specific columns
        /// </summary>
        /// <param name="cellLines">Cell</param>
        /// <param name="sortableHeader">Boolean</param>
        /// <param name="iCell">The icell to show the sorting indicator</param>
        /// <param name="iRow"></param>
        public static void SetHeaderSortable(List<ChoiceListLine> cellLines, bool sortableHeader, int iCell = -1, int iRow = 0)
        {
            if (cellLines == null)
            {
                return;
            }
            // Nothing happens for a null list or a row index outside the list.
            if (iRow < 0 || cellLines.Count <= iRow)
            {
                return;
            }

            ChoiceListLine firstRow = cellLines[iRow];
            // A negative cell index sets the flag on every cell of the chosen row; an index past
            // the last cell is ignored.
            if (iCell < 0)
            {
                foreach (var cell in firstRow.Cells)
                {
                    cell.SortableHeader = sortableHeader;
                }

            }
            else if (iCell >= 0 && iCell < firstRow.Cells.Count)
            {
                firstRow.Cells[iCell].SortableHeader = sortableHeader;
            }
        }
    }

    public static class ChoiceListExtension
    {
        /// <summary>
        /// Sorts data in ChoiceList view by first Date column
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="direction"></param>
        public static List<ChoiceListLine> SortByFirstDateColumn(this List<ChoiceListLine> rows, SortDirection direction)
        {
            try
            {
                // Row 1 is read because row 0 is taken as the header; the first cell there whose
                // Value is a DateTime picks the column, and if none is found the rows stay as they
                // are.
                if (rows != null && rows.Count > 2)
                {
                    List<ChoiceListLineCell> cells = rows[1].Cells;
                    for (int i = 0; i < cells.Count; i++)
                    {
                        var valueCell = cells[i].Value;
                        if (valueCell != null && valueCell is DateTime)
                        {
                            return rows.SortByColumn(i,direction);                            
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.Trc("Exception : {0}", e.ToString());
            }
            return rows;
        }

        /// <summary>
        /// Sorts data in the choicelist by the column that is iColumn positions before the last one.
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="iColumn"></param>
        /// <param name="direction"></param>
        public static List<ChoiceListLine> SortByLastColumn(this List<ChoiceListLine> rows, int iColumn, SortDirection direction)
        {
            if (rows != null && rows.Count > 2 && rows[0].Cells != null && rows[0].Cells.Count > iColumn)
            {
                // iColumn counts back from the last header cell. Example: with 5 header cells and
                // iColumn 1, the sort uses index 3.
                int sortIndex = (rows[0].Cells.Count - 1 - iColumn);
                return rows.SortByColumn(sortIndex, direction);                
            }
            return rows;
        }

        /// <summary>
        /// Sorts the dynamic Grid choicelist view by column. Consider SortableHeader flag.
        /// </summary>
        /// <param name="rows">List of cells</param>
        /// <param name="iColumn"></param> 
        /// <param name="direction">Sort direction</param>
        /// <returns></returns>
        public static List<ChoiceListLine> SortByColumn(this List<ChoiceListLine> rows, int iColumn, SortDirection direction)
        {
            try
            {
                Trace.Trc("ChoiceList - SortByColumn called");

                List<ChoiceListLine> sortedsourcerows = new List<ChoiceListLine>(); // SortableHeader Enabled
                List<ChoiceListLine> unsortedrows = new List<ChoiceListLine>(); // Sortable Header Disabled
                List<ChoiceListLine> skippeddatarows = new List<ChoiceListLine>(); // Rows with a different cell count, e.g. calculated totals
                // Two rows or fewer means at most a header and one data row, so there is nothing
                // to reorder.
                if (rows.Count <= 2)
                {
                    return rows;
                }
                // The three checks below reject an iColumn past the last cell; negative values
                // pass them and rely on the later iColumn >= 0 test.
                if (rows[0].Cells.Count < iColumn - 1)
                {
                    return rows;
                }
                if (rows[0].Cells.Count <= 1) // We do not need to sort just text in one cell
                {
                    return rows;
                }
                if (iColumn >= rows[0].Cells.Count)
                {
                    return rows;
                }
                // The header row decides whether the column may be sorted at all; a header cell
                // without SortableHeader leaves the list unchanged.
                if (!rows[0].Cells[iColumn].SortableHeader)
                {
                    return rows;
                }
                // Rows whose cell count differs from the header (e.g. very wide first or last lines) are never sorted and stay at the end
                for (int i = 0; i < rows.Count; i++)
                {
                    ChoiceListLine row = rows[i];
                    // Only rows with the header's cell count take part; a shorter or longer row,
                    // such as a totals line, is appended at the end in its original order.
                    if(row.Cells.Count == rows[0].Cells.Count)
                    {
                        // Rows whose cell in this column is flagged sortable count as header rows
                        // and stay on top in their original order; all other rows of full width
                        // are sorted.
                        if (row.Cells[iColumn].SortableHeader)
                        {
                            // Header rows keep their position
                            sortedsourcerows.Add(row);
                        }
                        else
                        {
                            // Data rows are sorted by the selected column
                            unsortedrows.Add(row);
                        }
                    }
                    else
                    {
                        skippeddatarows.Add(row); // We do not sort summary data
                    }
                }
                // Sorting any Datatype
                if (iColumn >= 0)
                {
                    unsortedrows = unsortedrows.Sort(iColumn, direction);
                }
                List<ChoiceListLine> lrowstotal = new List<ChoiceListLine>();
                lrowstotal.AddRange(sortedsourcerows);
                lrowstotal.AddRange(unsortedrows);
                lrowstotal.AddRange(skippeddatarows); // Aggregated Data

                // The result is a new list; the caller's list object is not reordered, so callers
                // must use the return value.
                rows = lrowstotal;
            }
            catch (Exception e)
            {
                Trace.Trc("Exception ChoiceListLine SortByColumn : {0} ",e.ToString());
            }          
            return rows;
        }

        /// <summary>
        /// Appky Sorting on ChoiceListLine
        /// </summary>
        /// <param name="items"></param>
        /// <param name="iColumn"></param>
        /// <param name="direction"></param>
        private static List<ChoiceListLine> Sort(this List<ChoiceListLine> items, int iColumn, SortDirection direction)
        {
            Trace.Trc("ChoiceList - Sort called");
            if (items.Count < 2)
            {
                return items;
            }
            if (iColumn < 0)
            { 
                return items;
            }
            if (iColumn >= items[0].Cells.Count)
            {
                return items;
            }
            if (items[0].Cells.Count < iColumn - 1)
            {
                return items;
            }
            // List.Sort is not stable, so rows that compare equal may change their relative order.
            items.Sort((s1, s2) => { return Compare(s1, s2, iColumn ,direction); });                        
            return items;
        }

        /// <summary>
        /// Using the cell value or text content, compare 2 ChoiceListLines
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="iIndex"></param>
        /// <param name="direction"></param>
        private static int Compare(this ChoiceListLine s1, ChoiceListLine s2, int iIndex, SortDirection direction)
        {
            try
            {                
                // Whether values or texts are compared depends only on the first row's Value; if
                // it is set, the second row's Value is compared even when null, and if not, texts
                // are compared with an alphanumeric order.
                if (s1.Cells[iIndex].Value != null)
                {
                    object first = s1.Cells[iIndex].Value;
                    object second = s2.Cells[iIndex].Value;

                    // Descending order is produced by swapping the arguments rather than negating
                    // the result.
                    if (direction == SortDirection.Asc)
                    {
                        return Util.CompareObjectValues(first, second);                        
                    }
                    return Util.CompareObjectValues(second, first);                    
                }
                string first2 = s1.Cells[iIndex].Text;
                string second2 = s2.Cells[iIndex].Text;

                if (direction == SortDirection.Asc)
                {
                    return AlphanumComparer.Instance.Compare(first2, second2);
                }
                return AlphanumComparer.Instance.Compare(second2, first2);
            }
            catch (Exception e)
            {
                Trace.Trc("Exception ChoiceListLine Compare : {0} ", e.ToString());
            }
            // A failed comparison reports the rows as equal, so one bad cell does not abort the
            // sort.
            return 0;
        }
    }
    
}
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    /// <summary>
    /// Encapsulates the parameters used to restric a key's behaviour in a PopupLayer panel.
    /// </summary>
    public class PopupLayerKeyFilter : IComparable
    {
        /// <summary>
        /// Used during smarttouch setup to show keys in an organized way
        /// </summary>
        public enum KeyRelevance
        {
            /// <summary>
            /// Primary key.
            /// </summary>
            Primary = 1,
            /// <summary>
            /// Supporting key.
            /// </summary>
            Support = 2,
            /// <summary>
            /// Navigation key.
            /// </summary>
            Navigation = 3,
            IfAlsoDefinedPrecedentlyInRecursiveLayer = 4,
            IncludeNeutral = 5,
            OnlyInTransWithParameter = 6,
            OnlyInUse = 7,
            Required = Primary,
            Optional = Support,
            NotRelevant = Navigation
        }

        /// <summary>
        /// Encapsulates the parameters needed to restrict a key's behaviour in a layer.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="relevance">How relevant is this key to the common user interaction in OrderMain</param>
        public PopupLayerKeyFilter(int key, KeyRelevance relevance = KeyRelevance.Primary)
        {
            KeyFunction = key;
            Relevance = relevance;
        }

        /// <summary>
        /// Function to decide for a specific keyparameter whether to allow it or not.
        /// </summary>
        /// <param name="key">Item for which to decide if the value is to be ignored</param>
        /// <param name="relevance">How relevant is this key to the common user interaction in OrderMain</param>
        /// <param name="checkValue">Parameter holding any state object (for example if not null)</param>
        /// <param name="checkFunction">Function to use to decide whether to show this key</param>
        public PopupLayerKeyFilter(int key, object checkValue, CheckKeyHandler checkFunction, KeyRelevance relevance = KeyRelevance.Primary):
            this (key, relevance)
        {
            this.checkValue = checkValue;
            this.checkFunction = checkFunction;
        }

        /// <summary>
        /// The key to manage.
        /// </summary>
        public readonly int KeyFunction;
        /// <summary>
        /// A variable to simplify definition of conditional functions.
        /// </summary>
        public readonly object checkValue;
        /// <summary>
        /// The boolean function to decide whether the key is to be restricted or not.
        /// </summary>
        public readonly CheckKeyHandler checkFunction;
        /// <summary>
        /// Used to decide which buttons to draw into the config's OrderMain Smarttouch areas.
        /// </summary>
        public readonly KeyRelevance Relevance;

        /// <summary>
        /// A function to decide if a key is to be ignored within smarttouch or in the numpad.
        /// </summary>
        /// <param name="keyParameter">The key to check.</param>
        /// <param name="checkValue">Other info passed to help deciding if the key is to be ignored.</param>
        /// <returns>true if the key is in the list, false if not</returns>
        public delegate bool CheckKeyHandler(int keyParameter, object checkValue);

        /// <summary>
        /// Checks the key with the check function
        /// </summary>
        /// <param name="keyParameter">The key to check</param>
        /// <returns>true if checkFunction is null or returns true</returns>
        public bool CheckKey(int keyParameter)
        {
            // A filter without a check function always accepts the key.
            return checkFunction == null || checkFunction(keyParameter, checkValue);
        }

        /// <summary>
        /// Compare to other key filter. Used for efficiently registering this key within the caching key handler class from frontend.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Comparing with a plain int lets a key number be looked up directly among sorted
            // filters; any other object type fails at the cast.
            if (obj is int)
                return KeyFunction - (int)obj;

            // The difference of two key numbers gives the order; this works as long as the
            // subtraction does not overflow for extreme values.
            return KeyFunction - ((PopupLayerKeyFilter) obj).KeyFunction;
        }
    }
}
