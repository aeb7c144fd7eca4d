/*
 * Builds a modal customer search dialog with one row per distinct search field name read through
 * CustomerExtendedSearchLogic. Each row is a label, a text box and a "..." button, stacked 50
 * pixels apart. The form's height is then fitted to the rows. Ok, Cancel and every row button send
 * their clicks to that logic object, which also holds the selected customer and card info that the
 * properties below read. Setup must run before ShowDialog or any property that touches formLogic.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using Plugin.AdvancedCustomerManagement.FrontEnd;
using System.Windows.Forms;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
#endregion

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
    public partial class CustomerExtendedSearchForm : Form, IObjectResult, ICustomerExtendedSearchForm
    {
        /// <summary>
        /// Stays null until Setup runs, so reading CustExtSearchFieldList, CardInfo, ObjectResult
        /// or the customer properties earlier throws NullReferenceException.
        /// </summary>
        public CustomerExtendedSearchLogic formLogic;
        private bool artReservationSearchMode;
        private StringMatchingMode stringSearchMode;

        /// <summary>
        /// Returns the logic object's own list, and SetupFormSearchFields adds its row groups
        /// straight into it.
        /// </summary>
        public List<CustExtSearchField> CustExtSearchFieldList
        {
            get
            {
                return formLogic.CustExtSearchFieldList;
            }
        }

        // Constructor
        public CustomerExtendedSearchForm()
        {
            InitializeComponent();
            UserInterfaceHelper.TranslateForm(this);
            // Center form
            UserInterfaceHelper.CenterWindow(this);
        }

        /// <summary>
        /// The logic must exist before SetupFormSearchFields, which reads fields from it and wires
        /// each row button to it. Each call creates a new logic object, adds rows again and
        /// attaches another Click handler to Ok and Cancel.
        /// </summary>
        public void Setup(BLogic BL)
        {
            formLogic = new CustomerExtendedSearchLogic(this, BL);
            SetupFormSearchFields();
            btnOk.Click += new EventHandler(formLogic.btnOk_Click);
            btnCancel.Click += new EventHandler(formLogic.btnCancel_Click);
        }

        private void SetupFormSearchFields()
        {
            // The default matching mode is set here, so it applies on every Setup whatever the
            // caller assigned earlier.
            StringSearchMode = StringMatchingMode.IgnoreSpecialCharacters;

            // Worked layout: the first row uses currentY 75, putting the label top at 67 and the
            // text box and button top at 72. The next rows use 125, 175 and so on.
            var yDistaceToMove = 50;
            var currentY = yDistaceToMove + 25; //  25 means buttns height/2

            var searchFields = formLogic.GetSearchFieldsFromDB();
            foreach (var searchField in searchFields)
            {
                var groupExists = false;
                // A field whose SearchFieldNameID matches an existing group joins that group and
                // creates no new row. The loop has no break, so every matching group receives it.
                foreach (var searchFieldGroup in CustExtSearchFieldList)
                {
                    if (searchFieldGroup.SearchFieldNameID == searchField.SearchFieldNameID)
                    {
                        searchFieldGroup.AddField(searchField);
                        groupExists = true;
                    }
                }
                if (!groupExists)
                {
                    CustExtSearchField searchFieldGroup = null;
                    var lblSearchFieldName = new Label();
                    lblSearchFieldName.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    lblSearchFieldName.TextAlign = ContentAlignment.MiddleLeft;
                    lblSearchFieldName.Location = new Point(12, currentY - 8);
                    lblSearchFieldName.Name = "lblFieldName_" + searchField.SearchFieldName.ToString();
                    lblSearchFieldName.Size = new Size(190, 44);
                    lblSearchFieldName.TabIndex = 1;
                    lblSearchFieldName.Text = searchField.SearchFieldName;

                    var edSearchField = new TextBox();
                    edSearchField.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    edSearchField.Location = new Point(205, currentY - 3);
                    edSearchField.Name = "edCustomerName_" + searchField.SearchFieldName.ToString();
                    edSearchField.Size = new Size(560, 29);
                    edSearchField.TabIndex = 2;

                    var btnSearch = new PosButton2();
                    btnSearch.DialogResult = DialogResult.None;
                    btnSearch.DisplaySkinCheckbox = false;
                    btnSearch.DoubleClickToClick = true;
                    btnSearch.DrawFocusRectangle = false;
                    btnSearch.DrawInvalid = false;
                    btnSearch.DrawPushed = false;
                    btnSearch.DrawShadow = false;
                    btnSearch.Font = new Font("Arial", 21.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
                    btnSearch.ForcedParent = null;
                    btnSearch.Image = null;
                    btnSearch.InvertedColors = false;
                    btnSearch.Location = new Point(780, currentY - 3);
                    btnSearch.MinimumSize = new Size(30, 20);
                    btnSearch.Name = "btnCustomerName_" + searchField.SearchFieldName.ToString();
                    btnSearch.Size = new Size(45, 30);
                    btnSearch.TabIndex = 3;
                    btnSearch.TabStop = false;
                    btnSearch.Text = "...";
                    btnSearch.UseVisualStyleBackColor = true;
                    // Every row's button is wired to the same formLogic handler.
                    btnSearch.Click += new EventHandler(formLogic.btnSearch_Click);

                    Controls.Add(lblSearchFieldName);
                    Controls.Add(edSearchField);
                    Controls.Add(btnSearch);

                    // Links the database field to the three controls of its row so the logic can
                    // read the entered text later.
                    searchFieldGroup = new CustExtSearchField(searchField, edSearchField, lblSearchFieldName, btnSearch);
                    CustExtSearchFieldList.Add(searchFieldGroup);

                    currentY += yDistaceToMove;
                }
            }
            // The extra 80 pixels leave room for Ok and Cancel, which are anchored to the bottom
            // and move down with the new height. Example: with three rows currentY ends at 225,
            // giving a Height of 305.
            Height = currentY + 80;
        }

        /// <summary>
        /// Returns Dialog Result of the form
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // Clear old selection if present
            formLogic.ClearSelection();
            // Center the form on the screen..
            UserInterfaceHelper.CenterWindow(this);

            // Because this method hides Form.ShowDialog with new, calling ShowDialog through a
            // Form reference skips ClearSelection and the re-centering.
            return base.ShowDialog();
        }

        #region Public properties

        bool ICustomerExtendedSearchForm.CustomerSelected
        {
            get
            {
                // True only while the logic holds a customer, so after ShowDialog clears the
                // selection this stays false until one is picked.
                return (formLogic.SelectedCustomer != null);
            }
        }

        DbCustomer ICustomerExtendedSearchForm.Customer
        {
            get
            {
                return formLogic.SelectedCustomer;
            }
            set
            {
                formLogic.SelectedCustomer = value;
            }
        }

        /// <summary>
        /// Check if in art reservation mode
        /// </summary>
        [Obsolete("Remove this reference on artresanddel")]
        public bool ArtReservationSearchMode
        {
            get
            {
                return artReservationSearchMode;
            }
            set
            {
                artReservationSearchMode = value;
            }
        }

        public CardInfo CardInfo
        {
            // Card info comes from the logic's SelectedInfo, which is separate from the selected
            // customer.
            get { return formLogic.SelectedInfo; }
        }

        /// <summary>
        /// What search mode to use
        /// </summary>
        public StringMatchingMode StringSearchMode
        {
            get
            {
                return stringSearchMode;
            }
            set
            {
                stringSearchMode = value;
            }
        }

        /// <summary>
        /// Custom title for this form
        /// </summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }


        #endregion

        public bool AcceptObject(object o)
        {
            // Accepts only a non-null CardInfo or a subclass of it, which is the type the
            // ObjectResult setter casts to.
            return o != null && typeof(CardInfo).IsAssignableFrom(o.GetType());
        }

        /// <summary>
        /// Return posible result object (selected customer);
        /// </summary>
        public object ObjectResult
        {
            // Reads and writes differ in type: the getter returns the selected DbCustomer, while
            // the setter expects a CardInfo.
            get
            {
                return formLogic.SelectedCustomer;
            }
            set
            {
                // A value that is not a CardInfo makes this cast throw InvalidCastException, so
                // callers should check AcceptObject first.
                CardInfo param = (CardInfo)value;
                formLogic.SetFormObjectResult(param);
            }
        }

        #region Event Handlers

        private void CustomerExtendedSearchForm_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on both showing and hiding, so the shared forms stack is updated in both
            // directions.
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        #endregion

        private void Show()
        {
            // Inside this class a call to Show() reaches this method and throws, which sends
            // callers to the modal ShowDialog path.
            throw new ApplicationException("Please call ShowDialog() method");
        }

        void ICustomerExtendedSearchForm.Close()
        {
            Close();
        }

        DialogResult ICustomerExtendedSearchForm.DialogResult
        {
            get { return DialogResult; }
            // In WinForms, setting DialogResult while the form is shown modally closes it with
            // that result.
            set { DialogResult = value; }
        }
    }
}
