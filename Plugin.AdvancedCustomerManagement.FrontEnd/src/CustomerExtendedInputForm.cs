/*
 * Extends the customer input form with an additional-info tab (title, C/O, phone, fax, e-mail,
 * anniversary) and card-number handling controlled by two shop settings. The static InputCustomer
 * builds the form and runs SetupForm, which adds a runtime button, applies the shop flags, copies
 * extended parameters into the fields and then defers to the base setup. It then runs the base
 * dialog, reads the fields back into an extended result and disposes the form. Text fields are
 * filled through the stored alpha keypad callback. The three anniversary parts come from the
 * numeric keypad and are checked together by AnniversaryIsValid, both after each keypad entry and
 * on each Validating event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
    public partial class CustomerExtendedInputForm : CustomerInputForm
    {
        /// <summary>
        /// Assigned from param.AlphaKeypadCallback in SetupForm; every text-entry and card-number
        /// handler invokes it without a null check, so SetupForm must have run before any of those
        /// buttons is clicked.
        /// </summary>
        private KeypadCallback alphaKeypadCallback;

        /// <summary>
        /// Initializes a new instance of the customer input form
        /// </summary>
        public CustomerExtendedInputForm()
        {
            // Builds the additional-info tab, adds the overriding card-number button to the main
            // tab and disables and shrinks the base form's own card-number button.
            InitializeComponent();
        }

        /// <summary>
        /// Display the form to enter a new or find an existing customer.
        /// </summary>
        /// <param name="BL">Instance of the business logic object</param>
        /// <param name="param">Parameters for configuring additional behaviour</param>
        /// <param name="result">Result with the entered/found customer</param>
        /// <returns>True for success, false for cancel</returns>
        public static new bool InputCustomer(BLogic BL, CustomerInputParameters param, out CustomerInputResult result)
        {
            // The result is created as the extended type up front, so the cast after the base
            // dialog can fill in the extra fields.
            CustomerExtendedInputForm frm = new CustomerExtendedInputForm();
            result = new CustomerExtendedInputResults();
            // On setup failure the form is disposed and false returned, leaving result as an empty
            // extended instance.
            if (!frm.SetupForm(BL, param))
            {
                frm.Dispose();
                return false;
            }
            // Runs the base dialog with this already prepared form; the fields below are copied
            // whatever bResult is, so the result holds the entered text even when the operator
            // cancels.
            bool bResult = InputCustomer(BL, param, frm, ref result);

            CustomerExtendedInputResults extendedResult = result as CustomerExtendedInputResults;
            extendedResult.Email = frm.tbEmail.Text;

            extendedResult.Title = frm.tbTitle.Text;
            extendedResult.C_o = frm.tbC_O.Text;
            extendedResult.Phone = frm.tbPhone.Text;
            extendedResult.Fax = frm.tbFax.Text;

            // The date is built as day-month-year text and always read in that order, whatever
            // the current culture. If parsing fails, Anniversary keeps its default value and no
            // error is raised here.
            DateTime anniversary;
            if (CustomerModificationForm.TryParseAnniversary(String.Format("{0}-{1}-{2}",
                                    frm.txtAnniversaryDay.Text,
                                    frm.txtAnniversaryMonth.Text,
                                    frm.txtAnniversaryYear.Text),
                                out anniversary))
            {
                extendedResult.Anniversary = anniversary;
            }
            // Disposed only after every control's Text has been read, since the reads above need
            // the live controls.
            frm.Dispose();

            return bResult;
        }

        /// <summary>
        /// Setup this form's controls
        /// </summary>
        /// <param name="bl">Instance of the business logic class</param>
        /// <param name="param">Parameters for configuring additional behaviour</param>
        /// <returns>True for success, false for any error</returns>
        protected override bool SetupForm(BLogic bl, CustomerInputParameters param)
        {
            // create a new Button to handle advanced generation
            PosButton2 btnAdvancedCardNumber = new PosButton2()
            {
                Anchor = (((AnchorStyles.Top | AnchorStyles.Right)
                            | AnchorStyles.None)
                            | AnchorStyles.None),
                DialogResult = DialogResult.None,
                DisplaySkinCheckbox = false,
                DoubleClickToClick = true,
                DrawFocusRectangle = false,
                DrawInvalid = false,
                DrawPushed = false,
                DrawShadow = false,
                ForcedParent = null,
                Image = null,
                InvertedColors = false,
                Location = new Point(782 - 174, 8),
                MinimumSize = new Size(30, 20),
                Name = "btnAdvancedCardNumber",
                Size = new Size(144, 40),
                TabIndex = 3,
                TabStop = false,
                Text = "Advanced",
                Visible = false
            };
            // The button sits at x = 782 - 174 = 608, y = 8 and is 144 wide, so it covers 608..752
            // on the main tab; it starts hidden and the advanced flag below decides whether it
            // shows.
            btnAdvancedCardNumber.Click += 
                new EventHandler(btnAdvancedCardNumber_Click);
            this.tabMainInfo.Controls.Add(btnAdvancedCardNumber);

            // To implement the Acm plugin
            bool advanced = SafeConvert.ToBoolean(bl.DB.Shop["acm_card_advanced_generation"]);
            // With deny set, the customer-type buttons and the payment and price-level controls
            // are disabled, while the name box and its button stay editable in both modes.
            bool deny = SafeConvert.ToBoolean(bl.DB.Shop["acm_deny_modification"]);

            tbName.Enabled = true; 
            btnEnterName.Enabled = true;

            this.btnTypeCredit.Enabled = !deny;
            this.btnTypePrepayment.Enabled = !deny;
            this.btnTypePrepaymentPostcollected.Enabled = !deny;
            this.btnTypeIdentification.Enabled = !deny;

            tbPayment.Enabled = !deny; 
            btnPaymentUp.Enabled = !deny; 
            btnPaymentDown.Enabled = !deny;
            tbPricelevel.Enabled = !deny; 
            btnPricelevelUp.Enabled = !deny; 
            btnPricelevelDown.Enabled = !deny;

            if (deny)
            {
                // Only the identification type button is drawn pushed while all four type buttons
                // are disabled.
                this.btnTypeIdentification.DrawPushed = true;
            }
            

            // In advanced mode the manual and auto card-number buttons are hidden and the text box
            // is disabled; both card-number entry handlers test that disabled state to refuse
            // edits, so the number can then only come from the Advanced button.
            if (advanced)
            {
                this.btnEnterCardNumber.Visible = false;
                this.btnAutoCardNumber.Visible = false;
                btnAdvancedCardNumber.Visible = true;
                tbCardNumber.Enabled = false;
            }
            else
            {
                this.btnEnterCardNumber.Visible = true;
                this.btnAutoCardNumber.Visible = true;
                btnAdvancedCardNumber.Visible = false;
                tbCardNumber.Enabled = true;
            }

            this.tbAdditionalInfo.Text = QUAVORIX.Translation.Trl.T("Additional info");
            // Stored here because the entry handlers need it after setup returns.
            this.alphaKeypadCallback = param.AlphaKeypadCallback;

            // subclass parameters exclusive to this extension
            CustomerExtendedInputParameters exparam = param as CustomerExtendedInputParameters;
            // Only an extended parameter object carries these values; with a plain
            // CustomerInputParameters the fields keep their empty designer defaults.
            if (exparam != null)
            {
                this.tbEmail.Text = exparam.Email;
                this.tbTitle.Text = exparam.Title;
                this.tbC_O.Text = exparam.C_o;
                this.tbPhone.Text = exparam.Phone;
                this.tbFax.Text = exparam.Fax;

                // DateTime.MinValue means no anniversary; parts are written without leading zeros,
                // e.g. 5 March 2001 becomes "5", "3", "2001".
                if (exparam.Anniversary > DateTime.MinValue)
                {
                    this.txtAnniversaryDay.Text = exparam.Anniversary.Day.ToString();
                    this.txtAnniversaryMonth.Text = exparam.Anniversary.Month.ToString();
                    this.txtAnniversaryYear.Text = exparam.Anniversary.Year.ToString();
                }
            }

            // The base setup runs after this extension's settings, and its return value decides
            // whether the dialog is shown.
            return base.SetupForm(bl, param);
        }

        /// <summary>
        /// Refuses edits while the text box is disabled, which SetupForm does in advanced mode.
        /// </summary>
        private void btnEnterCardNumber_Click(object sender, EventArgs e)
        {
            // operator is not allowed to change card number if fidelity card program is advanced
            if (!tbCardNumber.Enabled)
            {
                BL.MsgWarning(QUAVORIX.Translation.Trl.T("To prevent a functionality problem,\nthe change of an auto generated card number is inhibited."), false);
                return;
            }

            // if already generated, an empty value has to be displayed in keypopup 
            // to make it easy again to generate a new auto number
            if (tbCardNumber.Text.ToUpper().StartsWith("AUTO-"))
            {
                // This clearing happens before the keypad opens, so cancelling the keypad leaves
                // the field empty instead of restoring the AUTO- value.
                tbCardNumber.Text = "";
            } 


            // Up to 30 characters; a barcode scan or card read also closes the keypad and arrives
            // as ObjectValue instead of typed text.
            KeypadParameters param = new KeypadParameters(QUAVORIX.Translation.Trl.T("Card number"), 30);
            param.DefaultValue = tbCardNumber.Text;
            param.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
            param.CloseEventObjectTypes.AddType(typeof(CardInfo));

            KeypadResult result;
            if (alphaKeypadCallback(param, out result))
            {
                // A null object means the operator typed the value, so the string result is used
                // as is.
                if (result.ObjectValue == null)
                {
                    tbCardNumber.Text = result.StringValue;
                    return;
                }
                // For a scanned barcode the barcode text becomes the card number; any object that
                // is neither type leaves the field as it was.
                if (result.ObjectValue is BarcodeInfo)
                {
                    BarcodeInfo info = result.ObjectValue as BarcodeInfo;
                    tbCardNumber.Text = info.Barcode;
                }
                if (result.ObjectValue is CardInfo)
                {
                    CardInfo info = result.ObjectValue as CardInfo;
                    tbCardNumber.Text = info.CardNum;
                }
                // else do nothing                
            }
            
        }

        /// <summary>
        /// Produces the till code followed by 14 digits in yyyyMMddHHmmss form; two clicks on the
        /// same till within the same second give the same number. Setting Text works even though
        /// advanced mode disables the box.
        /// </summary>
        private void btnAdvancedCardNumber_Click(object sender, EventArgs e)
        {
            // generate a card number with tillcode and timestamp (year, month, day, hours, minutes, seconds)
            // -> should be unique 
            tbCardNumber.Text = BL.DB.TillCode + DateTime.Now.ToString("yyyyMMddHHmmss"); 
        }

        /// <summary>
        /// Each entry handler's keypad length matches the text box MaxLength set in the designer
        /// (e-mail 40, title 10, C/O 40, phone 20, fax 20), and the field changes only when the
        /// keypad is confirmed.
        /// </summary>
        private void btnEnterEmail_Click(object sender, EventArgs e) 
        {
            KeypadParameters param = new KeypadParameters(QUAVORIX.Translation.Trl.T("E-mail"), 40);
            param.DefaultValue = tbEmail.Text;
            KeypadResult result;
            if (alphaKeypadCallback(param, out result))
            {
                tbEmail.Text = result.StringValue;
            }
        }

        /// <summary>
        /// Limited to 10 characters, the same as tbTitle.MaxLength.
        /// </summary>
        private void btnEnterTitle_Click(object sender, EventArgs e) 
        {
            KeypadParameters param = new KeypadParameters(QUAVORIX.Translation.Trl.T("Title"), 10);
            param.DefaultValue = tbTitle.Text;
            KeypadResult result;
            if (alphaKeypadCallback(param, out result))
            {
                tbTitle.Text = result.StringValue;
            }
        }

        /// <summary>
        /// Limited to 40 characters, the same as tbC_O.MaxLength.
        /// </summary>
        private void btnEnterC_O_Click(object sender, EventArgs e)
        {
            KeypadParameters param = new KeypadParameters(QUAVORIX.Translation.Trl.T("C/O"), 40);
            param.DefaultValue = tbC_O.Text;
            KeypadResult result;
            if (alphaKeypadCallback(param, out result))
            {
                tbC_O.Text = result.StringValue;
            }
        }

        /// <summary>
        /// Limited to 20 characters, the same as tbPhone.MaxLength.
        /// </summary>
        private void btnEnterPhone_Click(object sender, EventArgs e) 
        {
            KeypadParameters param = new KeypadParameters(QUAVORIX.Translation.Trl.T("Phone"), 20);
            param.DefaultValue = tbPhone.Text;
            KeypadResult result;
            if (alphaKeypadCallback(param, out result))
            {
                tbPhone.Text = result.StringValue;
            }
        }

        /// <summary>
        /// Limited to 20 characters, the same as tbFax.MaxLength.
        /// </summary>
        private void btnEnterFax_Click(object sender, EventArgs e)
        {
            KeypadParameters param = new KeypadParameters(QUAVORIX.Translation.Trl.T("Fax"), 20);
            param.DefaultValue = tbFax.Text;
            KeypadResult result;
            if (alphaKeypadCallback(param, out result))
            {
                tbFax.Text = result.StringValue;
            }
        }

        /// <summary>
        /// Inclusive range test, e.g. (12, 1, 12) is true and (13, 1, 12) is false.
        /// </summary>
        private bool CheckDateValue(int value, int minVal, int maxVal)
        {
            if (value >= minVal && value <= maxVal)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The year is checked together with the current day and month; on failure only the year
        /// just entered is cleared, so the other two parts keep their values.
        /// </summary>
        private void btnAnniversaryYear_Click(object sender, EventArgs e)
        {
            KeypadParameters keyParam = new KeypadParameters(QUAVORIX.Translation.Trl.T("Anniversary Year"), 4);
            KeypadResult keyResult;
            if (BL.NumericKeypad(keyParam, out keyResult))
            {
                txtAnniversaryYear.Text = keyResult.StringValue;
                if (!AnniversaryIsValid())
                {
                    txtAnniversaryYear.Text = "";
                    BL.MsgError(QUAVORIX.Translation.Trl.T("This date is not a valid one!"));
                }
            }        
        }

        /// <summary>
        /// Same flow as the year handler with a two-digit keypad; an invalid combination clears
        /// only the month.
        /// </summary>
        private void btnAnniversaryMonth_Click(object sender, EventArgs e)
        {
            KeypadParameters keyParam = new KeypadParameters(QUAVORIX.Translation.Trl.T("Anniversary Month"), 2);
            KeypadResult keyResult;
            if (BL.NumericKeypad(keyParam, out keyResult))
            {
                txtAnniversaryMonth.Text = keyResult.StringValue;
                if (!AnniversaryIsValid())
                {
                    txtAnniversaryMonth.Text = "";
                    BL.MsgError(QUAVORIX.Translation.Trl.T("This date is not a valid one!"));
                }
            }
        }

        /// <summary>
        /// Same flow as the year handler with a two-digit keypad; an invalid combination clears
        /// only the day.
        /// </summary>
        private void btnAnniversaryDay_Click(object sender, EventArgs e)
        {
            KeypadParameters keyParam = new KeypadParameters(QUAVORIX.Translation.Trl.T("Annniversary Day"), 2);
            KeypadResult keyResult;
            if (BL.NumericKeypad(keyParam, out keyResult))
            {
                txtAnniversaryDay.Text = keyResult.StringValue;
                if (!AnniversaryIsValid())
                {
                    txtAnniversaryDay.Text = "";
                    BL.MsgError(QUAVORIX.Translation.Trl.T("This date is not a valid one!"));
                }
            }
        }
        /// <summary>
        /// Checks the three boxes as one date, so a part can be rejected because of the others,
        /// e.g. day 31 with month 4.
        /// </summary>
        private bool AnniversaryIsValid()
        {
            int day = SafeConvert.ToInt32(txtAnniversaryDay.Text);
            int month = SafeConvert.ToInt32(txtAnniversaryMonth.Text);
            int year = SafeConvert.ToInt32(txtAnniversaryYear.Text);

            // Empty, non-numeric, zero or negative parts become 1 so that a blank box alone does
            // not fail; with only day "31" filled, the string passed on is "31-1-1".
            day = day > 0 ? day : 1; //prevent empty day = 0
            month = month > 0 ? month : 1; //prevent empty month = 0
            year = year > 0 ? year : 1; //prevent empty year = 0

            // A year of 1 (blank or non-positive input) is let through, while 2 to 1899 are
            // rejected, e.g. 1899 fails and 1900 goes on to the calendar check.
            if (year > 1 && year < 1900)
            {
                return false;
            }

            //last exam - the date
            DateTime anniversary;
            // This catches impossible calendar dates. For example, 31-2-2020 fails to parse and
            // 29-2-2020 passes. The check reads day, month, year whatever the current culture, the
            // same order InputCustomer uses.
            if (CustomerModificationForm.TryParseAnniversary(String.Format("{0}-{1}-{2}",
                                    day,
                                    month,
                                    year),
                                out anniversary))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Cancelling keeps focus in the box until the combined date is valid, e.g. with month 2
        /// and year 2021 already set, a day of 30 keeps focus here.
        /// </summary>
        private void txtAnniversaryYear_Validating(object sender, CancelEventArgs e)
        {
            if (!AnniversaryIsValid())
            {
                e.Cancel = true;
                BL.MsgError(QUAVORIX.Translation.Trl.T("This date is not a valid one!"));
            }
        }

        /// <summary>
        /// Same combined-date check as the year box, applied when the month box loses focus.
        /// </summary>
        private void txtAnniversaryMonth_Validating(object sender, CancelEventArgs e)
        {
            if (!AnniversaryIsValid())
            {
                e.Cancel = true;
                BL.MsgError(QUAVORIX.Translation.Trl.T("This date is not a valid one!"));
            }
        }

        /// <summary>
        /// Same combined-date check as the year box, applied when the day box loses focus.
        /// </summary>
        private void txtAnniversaryDay_Validating(object sender, CancelEventArgs e)
        {
            if (!AnniversaryIsValid())
            {
                e.Cancel = true;
                BL.MsgError(QUAVORIX.Translation.Trl.T("This date is not a valid one!"));
            }
        }

        /// <summary>
        /// Bound in the designer to the button that takes the place of the disabled base
        /// card-number button and mirrors btnEnterCardNumber_Click. SetupForm never hides this
        /// button, so in advanced mode it stays visible and only shows the warning because the text
        /// box is disabled.
        /// </summary>
        private void btnEnterCardNumberOverriden_Click(object sender, EventArgs e)
        {
            if (!tbCardNumber.Enabled)
            {
                BL.MsgWarning(QUAVORIX.Translation.Trl.T("To prevent a functionality problem,\nthe change of an auto generated card number is inhibited."), false);
                return;
            }

            if (tbCardNumber.Text.ToUpper().StartsWith("AUTO-"))
            {
                tbCardNumber.Text = "";
            }

            KeypadParameters param = new KeypadParameters(QUAVORIX.Translation.Trl.T("Card number"), 30);
            param.DefaultValue = tbCardNumber.Text;
            param.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
            param.CloseEventObjectTypes.AddType(typeof(CardInfo));

            KeypadResult result;
            if (alphaKeypadCallback(param, out result))
            {
                if (result.ObjectValue == null)
                {
                    tbCardNumber.Text = result.StringValue;
                    return;
                }
                if (result.ObjectValue is BarcodeInfo)
                {
                    BarcodeInfo info = result.ObjectValue as BarcodeInfo;
                    tbCardNumber.Text = info.Barcode;
                }
                if (result.ObjectValue is CardInfo)
                {
                    CardInfo info = result.ObjectValue as CardInfo;
                    tbCardNumber.Text = info.CardNum;
                }
                // else do nothing                
            }       
        }
    }
}
