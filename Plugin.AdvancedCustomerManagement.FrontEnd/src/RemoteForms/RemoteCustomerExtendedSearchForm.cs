/*
 * Builds a full-screen remote search form with one row per distinct search field read from the
 * database; each row holds a label, a text box and a "..." button. Setup must be called first: it
 * creates the CustomerExtendedSearchLogic, builds the rows and wires OK, Cancel and each row's
 * search button to that logic. ShowDialog clears the logic's selection and centres the form before
 * showing it. The interface members forward the selected customer, card info and object result to
 * the logic object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.DataClasses;

using  Plugin.AdvancedCustomerManagement.FrontEnd;
using QUAVORIX.Translation;

namespace Plugin.AdvancedCustomerManagement.Frontend.RemoteForms
{
    internal class RemoteCustomerExtendedSearchForm : RemoteForm, ICustomerExtendedSearchForm
    {
        private RemoteLabel lblTitle;
        private RemoteButton btnCancel;
        private RemoteButton btnOk;
        /// <summary>
        /// Assigned only in Setup. Until then, every member that reads it throws a
        /// NullReferenceException, including CustExtSearchFieldList, CardInfo, ObjectResult and
        /// ShowDialog.
        /// </summary>
        public CustomerExtendedSearchLogic formLogic;

        private StringMatchingMode stringSearchMode;
        private bool artReservationSearchMode;

        /// <summary>
        /// The list is owned by formLogic, and SetupFormSearchFields appends new rows to it.
        /// </summary>
        public List<CustExtSearchField> CustExtSearchFieldList { get { return formLogic.CustExtSearchFieldList; } }

        public RemoteCustomerExtendedSearchForm()
        {
            // The bounds cover the whole terminal. ShowDialog also centres the window.
            Bounds = new Rectangle( 0, 0, TerminalManager.Width, TerminalManager.Height );
            BackColor = SystemColors.Control;
            Name = "CustomerExtendedSearchForm";

            // font for title
            Font font16Bold = new Font( "Tahoma", 12 * FontFactor, FontStyle.Bold );
            // font for other components
            Font font10Reg = new Font( "Tahoma", 10 * FontFactor );

            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Near;

            lblTitle = new RemoteLabel();
            lblTitle.Font = font16Bold;
            lblTitle.Format.Alignment = StringAlignment.Center;
            lblTitle.Format.LineAlignment = StringAlignment.Center;
            lblTitle.Bounds = ScaledRectangle( 5, 5, 230, 45 );
            lblTitle.BorderStyle = BorderStyles.Border3D;
            this.AddControl( lblTitle );

            btnCancel = new RemoteButton();
            btnCancel.BackColor = SystemColors.Control;
            btnCancel.Font = font10Reg;
            // Cancel spans x 120 to 175 and Ok spans x 180 to 235, both at y 280.
            btnCancel.Bounds = ScaledRectangle( 120, 280, 55, 30 );            
            btnCancel.Text = Trl.T( "Cancel" );
            this.AddControl( btnCancel );

            btnOk = new RemoteButton();
            btnOk.BackColor = SystemColors.Control;
            btnOk.Font = font10Reg;
            btnOk.Bounds = ScaledRectangle( 180, 280, 55, 30 );
            btnOk.Text = Trl.T( "Ok" );
            this.AddControl( btnOk );           
        }

        /// <summary>
        /// Merges the database fields by SearchFieldNameID. The first field with a given ID creates
        /// a row, and later fields with the same ID are passed to AddField on the existing entry.
        /// Rows stack 40 units apart from y 75, so the third distinct ID lands at y 155.
        /// </summary>
        private void SetupFormSearchFields()
        {
            List<RemoteLabel> lblCustomerNameFields = new List<RemoteLabel>();
            List<RemoteTextEdit> edCustomerNameFields = new List<RemoteTextEdit>();
            List<RemoteButton> btnCustomerNameSearchs = new List<RemoteButton>();

            // Setting up the fields resets the matching mode to Full.
            this.StringSearchMode = StringMatchingMode.Full;

            // This single StringFormat instance is shared by every row label and text box.
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Near;

            int initial_Y_coord = 75;

            var newCustExtSearchFields = formLogic.GetSearchFieldsFromDB();

            foreach(var newCustExtSearchField in newCustExtSearchFields)
            {
                bool found = false;
                // The scan includes rows added earlier in this same loop, so repeated IDs in the
                // database result merge into one row. The loop does not break, so every entry with
                // a matching ID receives the field.
                foreach( var currentCustExtSearchField in this.CustExtSearchFieldList )
                {
                    if( currentCustExtSearchField.SearchFieldNameID == newCustExtSearchField.SearchFieldNameID )
                    {
                        currentCustExtSearchField.AddField( newCustExtSearchField );
                        found = true;
                    }
                }
                if( !found )
                {
                    CustExtSearchField customerNameSearch = null;
                    RemoteLabel lblCustomerName = new RemoteLabel();
                    // Unlike the title and the OK/Cancel buttons, the row fonts are fixed point
                    // sizes and are not multiplied by FontFactor.
                    lblCustomerName.Font = new Font( "Arial", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
                    lblCustomerName.Format = stringFormat;
                    lblCustomerName.Bounds = ScaledRectangle( 5, initial_Y_coord, 80, 40 );
                    // Control names are built from the field's display name, not from its ID.
                    lblCustomerName.Name = "lblFieldName_" + newCustExtSearchField.SearchFieldName.ToString();
                    lblCustomerName.Text = newCustExtSearchField.SearchFieldName;

                    RemoteTextEdit edCustomerName = new RemoteTextEdit();
                    edCustomerName.Font = new Font( "Arial", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
                    edCustomerName.Format = stringFormat;
                    edCustomerName.Bounds = ScaledRectangle( 87,initial_Y_coord, 113, 29 );
                    edCustomerName.Name = "edCustomerName_" + newCustExtSearchField.SearchFieldName.ToString();
                    edCustomerName.Text= string.Empty;
                    edCustomerName.MaxLength = 40;

                    RemoteButton btnCustomerNameSearch = new RemoteButton();
                    btnCustomerNameSearch.BackColor = SystemColors.Control;
                    btnCustomerNameSearch.Font = new Font( "Arial", 21.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
                    btnCustomerNameSearch.Bounds = ScaledRectangle( 202, initial_Y_coord, 30, 30 );
                    btnCustomerNameSearch.Name = "btnCustomerName_" + newCustExtSearchField.SearchFieldName.ToString();
                    btnCustomerNameSearch.Text = "...";
                    // The logic's handler receives this button as sender.
                    btnCustomerNameSearch.Click += new EventHandler( formLogic.btnSearch_Click );

                    this.AddControl( lblCustomerName );
                    this.AddControl( edCustomerName );
                    this.AddControl( btnCustomerNameSearch );

                    // This pairs the database field with its three controls so the logic can reach
                    // them through the list.
                    customerNameSearch = new CustExtSearchField( newCustExtSearchField, edCustomerName, lblCustomerName, btnCustomerNameSearch );
                    CustExtSearchFieldList.Add( customerNameSearch );
                    // The next row moves down 40 units, which matches the label height; the text
                    // box is 29 units high.
                    initial_Y_coord += 40;
                }
            }
        }

        public void Setup( BLogic BL )
        {
            // The logic must exist before SetupFormSearchFields runs, because that method reads
            // formLogic. Calling Setup again creates a new logic object and attaches the OK and
            // Cancel handlers a second time.
            formLogic = new CustomerExtendedSearchLogic(this, BL);
            SetupFormSearchFields();
            btnOk.Click += new EventHandler( formLogic.btnOk_Click );
            btnCancel.Click += new EventHandler( formLogic.btnCancel_Click );
        }

        /// <summary>
        /// The method is hidden with new, not overridden, so a call made through a RemoteForm
        /// reference skips clearing the selection and centring the window.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            formLogic.ClearSelection();
            TerminalManager.CenterWindow(this);
            return base.ShowDialog();
        }

        #region ICustomerExtendedSearchForm Members

        bool ICustomerExtendedSearchForm.CustomerSelected
        {
            // Returns true only when the logic holds a non-null customer.
            get { return formLogic.SelectedCustomer != null; }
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

        public CardInfo CardInfo
        {
            get { return formLogic.SelectedInfo; }
            set { formLogic.SelectedInfo = value; }
        }

        public StringMatchingMode StringSearchMode
        {
            get { return stringSearchMode; }
            set { stringSearchMode = value; }
        }    
    
        /// <summary>
        /// Passing false to Obsolete makes any use of this property a compiler warning rather than
        /// an error. Nothing in this class reads the stored flag.
        /// </summary>
        [Obsolete("Remove this reference on artresanddel",false)]
        public bool ArtReservationSearchMode
        {
            get { return artReservationSearchMode; }
            set { artReservationSearchMode = value; }
        }

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public bool AcceptObject( object o )
        {
            // Accepts CardInfo or any subclass of it, and rejects null.
            return ( o != null && typeof( CardInfo ).IsAssignableFrom( o.GetType() ) );
        }

        /// <summary>
        /// The getter returns the selected DbCustomer, but the setter expects a CardInfo. Any other
        /// non-null type throws InvalidCastException at the cast, so AcceptObject is the matching
        /// check.
        /// </summary>
        public object ObjectResult
        {
            get { return formLogic.SelectedCustomer; }
            set { formLogic.SetFormObjectResult( (CardInfo)value ); }
        }

        /// <summary>
        /// This explicit interface implementation passes DialogResult straight through to the base
        /// form's property.
        /// </summary>
        DialogResult ICustomerExtendedSearchForm.DialogResult
        {
            get { return base.DialogResult; }
            set { base.DialogResult = value; }
        }
        #endregion
    }
}
