/*
 * Shows a modal login dialog and turns what the user does into a RequestLoginResult: a typed
 * operator code and password, a card number decoded from a badge swipe, or remote-support
 * credentials from the user authentication group. RequestLogin builds the form, adjusts its layout
 * to the parameters, shows it with ShowDialog, and reads the edit controls before disposing the
 * form; every obsolete overload funnels into it. Layout changes apply fixed pixel offsets to the
 * positions set in InitializeComponent, so RequestLogin, ShowAuthenticationPanel and
 * ShowOrHideChangePasswordControls grow and shrink the form height in matched steps. Badge
 * decoding loads every badge_decodes row and tries the rules against each track until one matches,
 * writing the assembled number into the CardInfo. The change-password flow validates input
 * locally, then hands the username and the old and new passwords to a caller-supplied delegate.
 */
using DevExpress.XtraEditors;
using QUAVORIX.Core.Debug;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using QUAVORIX.Admin.Server;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Modal login dialog. It returns an operator code and password, a card number decoded from a
    /// badge, or remote-support credentials when the authentication panel is used.
    /// </summary>
    public class LoginForm : DevExpress.XtraEditors.XtraForm
    {
        public DbTextEdit edPassword;
        protected QUAVORIXLabelControl lblPassword;
        protected DbTextEdit edCode;
        protected QUAVORIXLabelControl lblCode;
        protected SimpleButton btnOK;
        protected SimpleButton btnCancel;
        protected QUAVORIXLabelControl lblMessage;
        private Panel pnlMain;
        /// <summary>
        /// Set only by CardReadEvent after a successful decode, and copied into the result by
        /// RequestLogin, so it stays null for a typed login.
        /// </summary>
        public string CardNumber;
        private LinkLabel lnkRemoteSupport;
        private GroupControl grpUserAuthentication;
        private DbTextEdit edUserPassword;
        private QUAVORIXLabelControl lblUserPassword;
        private DbTextEdit edUsername;
        private QUAVORIXLabelControl lblUsername;
        /// <summary>
        /// Filled by btnOK_Click only when the authentication group is visible; otherwise it stays
        /// null and so does the result's AuthenticatedUser.
        /// </summary>
        private AuthenticationLoginData loginData;
        private LinkLabel lnkChangePassword;

        private QUAVORIXLabelControl lblChangePasswordStatus;
        private DbTextEdit edNewPassword;
        private QUAVORIXLabelControl lblNewPassword;
        protected SimpleButton btnChangePassword;
        /// <summary>
        /// Supplied through RequestLoginParameters. When it is null, LoginForm_Load leaves the
        /// change-password link hidden, so btnChangePassword_Click can never run.
        /// </summary>
        private ChangeRemoteSupportPasswordDelegate onChangeRemoteSupportPassword;
        private DbTextEdit edConfirmNewPassword;
        private QUAVORIXLabelControl lblConfirmNewPassword;
        private QUAVORIXLabelControl lblPasswordValid;
        private PictureBox pbInfoPassword;
        private readonly System.ComponentModel.Container components;

        /// <summary>
        /// Needed following Api for the RequestLogin method
        /// </summary>
        public class RequestLoginParameters
        {
            public string Title;
            public string Message;
            public string OperatorCode;
            /// <summary>
            /// When true, the code and password fields and the remote-support link are hidden, and
            /// only the authentication group is shown.
            /// </summary>
            public bool ShowAuthenticationPanelOnly;
            public Form Owner;
            public ChangeRemoteSupportPasswordDelegate OnChangeRemoteSupportPassword;
            public bool UsingAlphanumericOperatorCodes;
        }

        /// <summary>
        /// Used return value of the Api for the RequestLogin method
        /// </summary>
        public class RequestLoginResult
        {
            /// <summary>
            /// Taken from edCode.Text when the dialog closes with OK, as OperatorPassword is taken
            /// from edPassword.Text, even when those fields were hidden.
            /// </summary>
            public string OperatorCode;
            public string OperatorPassword;
            public string CardNumber;
            /// <summary>
            /// Null unless OK was pressed while the authentication group was visible.
            /// </summary>
            public AuthenticationLoginData AuthenticatedUser;
        }

        public LoginForm()
        {
            InitializeComponent();
            // InitializeComponent gives btnCancel DialogResult.Cancel, which would close the
            // dialog on any click. Resetting it to None leaves that decision to btnCancel_Click.
            // Because btnCancel is also the form's CancelButton, Escape goes through the same
            // handler.
            btnCancel.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Disposes the designer components container only on an explicit dispose, then lets
        /// XtraForm release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Each obsolete overload fills in defaults and forwards down the chain, ending in the
        /// overload that builds a RequestLoginParameters. The dummy out values are discarded.
        /// </summary>
        [Obsolete("Please use: static public RequestLoginResult RequestLogin(RequestLoginParameters myParams)")]
        public static DialogResult RequestLogin(ref string operatorCode, out string operatorPassword)
        {
            string dummy;
            return RequestLogin(null, null, ref operatorCode, out operatorPassword, out dummy, null);
        }

        [Obsolete("Please use: static public RequestLoginResult RequestLogin(RequestLoginParameters myParams)")]
        public static DialogResult RequestLogin(ref string operatorCode, out string operatorPassword, out string cardNumber, Form owner)
        {
            return RequestLogin(null, null, ref operatorCode, out operatorPassword, out cardNumber, owner);
        }

        [Obsolete("Please use: static public RequestLoginResult RequestLogin(RequestLoginParameters myParams)")]
        public static DialogResult RequestLogin(string title, string message, ref string operatorCode, out string operatorPassword)
        {
            string dummy;
            return RequestLogin(title, message, ref operatorCode, out operatorPassword, out dummy, null);
        }

        [Obsolete("Please use: static public RequestLoginResult RequestLogin(RequestLoginParameters myParams)")]
        public static DialogResult RequestLogin(string title, string message, ref string operatorCode, out string operatorPassword, out string cardNumber, Form owner)
        {
            AuthenticationLoginData dummy;
            return RequestLogin(title, message, ref operatorCode, out operatorPassword, out cardNumber, out dummy, false, owner);
        }

        [Obsolete("Please use: static public RequestLoginResult RequestLogin(RequestLoginParameters myParams)")]
        public static DialogResult RequestLogin(string title, string message, ref string operatorCode, out string operatorPassword, out string cardNumber, out AuthenticationLoginData loginData, bool showAuthenticationPanelOnly, Form owner)
        {
            return RequestLogin(title, message, ref operatorCode, out operatorPassword, out cardNumber, out loginData, showAuthenticationPanelOnly, owner, null);
        }

        [Obsolete("Please use: static public RequestLoginResult RequestLogin(RequestLoginParameters myParams)")]
        public static DialogResult RequestLogin(string title, string message, ref string operatorCode, out string operatorPassword, out string cardNumber, out AuthenticationLoginData loginData, bool showAuthenticationPanelOnly, Form owner, ChangeRemoteSupportPasswordDelegate onChangeRemoteSupportPassword)
        {
            // UsingAlphanumericOperatorCodes is not set here, so callers of these overloads always
            // get the integer code editor.
            RequestLoginResult result = RequestLogin(new RequestLoginParameters()
            {
                Title = title,
                Message = message,
                OperatorCode = operatorCode,
                ShowAuthenticationPanelOnly = showAuthenticationPanelOnly,
                Owner = owner,
                OnChangeRemoteSupportPassword = onChangeRemoteSupportPassword
            });
            // operatorCode is ref, so it keeps the caller's value on Cancel. The out parameters
            // must be assigned on both branches, as the language requires.
            if (result != null)
            {
                operatorCode = result.OperatorCode;
                operatorPassword = result.OperatorPassword;
                cardNumber = result.CardNumber;
                loginData = result.AuthenticatedUser;
                return DialogResult.OK;
            }
            else
            {
                operatorPassword = null;
                cardNumber = null;
                loginData = null;
                return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Returns null when myParams is null or the dialog is not closed with OK. Any non-null
        /// result means the user accepted.
        /// </summary>
        public static LoginForm.RequestLoginResult RequestLogin(RequestLoginParameters myParams)
        {
            LoginForm.RequestLoginResult result = null;
            if (myParams != null)
            {
                // The delegate is set in the initializer, before the form is shown, because
                // LoginForm_Load reads it to decide whether the change-password link appears.
                LoginForm frm = new LoginForm()
                {
                    onChangeRemoteSupportPassword = myParams.OnChangeRemoteSupportPassword
                };
                if (!string.IsNullOrEmpty(myParams.Title))
                {
                    frm.Text = myParams.Title;
                }
                if (!string.IsNullOrEmpty(myParams.Message))
                {
                    frm.lblMessage.Text = myParams.Message;
                }
                else
                {
                    frm.lblMessage.Visible = false;
                    // Without a message, the label's height is removed from the form and every
                    // control below it is moved up by the same amount. This keeps the layout free
                    // of a gap. Any new control placed under lblMessage must be shifted here too.
                    frm.Height -= frm.lblMessage.Height;
                    // With the designer height of 32 for lblMessage, lblCode moves from Y 41 to 9,
                    // edCode from 39 to 7, and grpUserAuthentication from 111 to 79.
                    frm.lblCode.Location = new Point(frm.lblCode.Location.X, frm.lblCode.Location.Y - frm.lblMessage.Height);
                    frm.edCode.Location = new Point(frm.edCode.Location.X, frm.edCode.Location.Y - frm.lblMessage.Height);
                    frm.lblPassword.Location = new Point(frm.lblPassword.Location.X, frm.lblPassword.Location.Y - frm.lblMessage.Height);
                    frm.edPassword.Location = new Point(frm.edPassword.Location.X, frm.edPassword.Location.Y - frm.lblMessage.Height);
                    frm.lnkRemoteSupport.Location = new Point(frm.lnkRemoteSupport.Location.X, frm.lnkRemoteSupport.Location.Y - frm.lblMessage.Height);
                    frm.grpUserAuthentication.Location = new Point(frm.grpUserAuthentication.Location.X, frm.grpUserAuthentication.Location.Y - frm.lblMessage.Height);
                }
                if (!String.IsNullOrWhiteSpace(myParams.OperatorCode))
                {
                    // A preset code is shown read-only and skipped by Tab, so only the password
                    // can be entered.
                    frm.edCode.DbValue = myParams.OperatorCode;
                    frm.edCode.ReadOnly = true;
                    frm.edCode.TabStop = false;
                }
                // The date that IsRemoteSupportEnabled returns through this out parameter is not
                // used.
                DateTime? dummy;
                // The remote support link appears only when the server is reachable and reports
                // remote support enabled for this database alias. It is never offered in
                // authentication-only mode.
                if (!myParams.ShowAuthenticationPanelOnly && !Globals.Offline && Globals.Server != null && Globals.Server.IsRemoteSupportEnabled(Globals.DbAlias, out dummy))
                {
                    //Show remote support link
                    frm.lnkRemoteSupport.Visible = true;
                    frm.lnkRemoteSupport.Text = Trl.T("[ Remote Support ]");
                    // The form grows by the link height plus a 10 pixel margin so the link is not
                    // clipped.
                    frm.Size = new Size(frm.Width, frm.Height + frm.lnkRemoteSupport.Height + 10);
                }
                // The order matters. ShowAuthenticationPanel grows the form by the group height
                // and hides the password pair. ShowAuthenticationPanelOnly then hides the code and
                // the link and moves the group up to lblCode, whose Y already includes any shift
                // made above for a missing message. The remote-support branch never runs in this
                // mode, so no link height was added.
                if (myParams.ShowAuthenticationPanelOnly)
                {
                    //Hide code,password and remote link, shows only authentication panel
                    frm.ShowAuthenticationPanel();
                    ShowAuthenticationPanelOnly(frm);
                }
                // Anything other than true, including false, gives a numeric-only code editor.
                frm.edCode.EditType = myParams.UsingAlphanumericOperatorCodes == true ? TextEditEditTypes.String : TextEditEditTypes.Integer;
                // ShowDialog blocks until a handler sets DialogResult. btnOK_Click and a
                // successful CardReadEvent give OK. btnCancel_Click, a failed CardReadEvent or
                // closing the window give another result, which leaves result null.
                if (frm.ShowDialog(myParams.Owner) == DialogResult.OK)
                {
                    if (frm.edCode.DbValue == DBNull.Value)
                    {
                        myParams.OperatorCode = string.Empty;
                    }
                    else
                    {
                        // This writes the code back into the caller's parameter object. The
                        // returned result takes its OperatorCode from edCode.Text instead, so the
                        // two can differ when the value is DBNull.
                        myParams.OperatorCode = Convert.ToString(frm.edCode.DbValue);
                    }
                    result = new LoginForm.RequestLoginResult()
                    {
                        OperatorCode = frm.edCode.Text,
                        OperatorPassword = frm.edPassword.Text,
                        CardNumber = frm.CardNumber,
                        AuthenticatedUser = frm.loginData
                    };
                }
                // Dispose runs on both outcomes, after result has already copied the text values
                // it needs from the controls.
                frm.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Static and given the form, so RequestLogin can call it before the dialog is shown and
        /// lnkChangePassword_LinkClicked can call it with this.
        /// </summary>
        private static void ShowAuthenticationPanelOnly(LoginForm form)
        {
            form.lblCode.Visible = false;
            form.edCode.Visible = false;
            form.lblPassword.Visible = false;
            form.edPassword.Visible = false;
            form.lnkRemoteSupport.Visible = false;
            // The group takes lblCode's Y position. lblCode keeps its Location while hidden, so
            // this stays valid after the lines above.
            form.grpUserAuthentication.Location = new Point(form.grpUserAuthentication.Location.X, form.lblCode.Location.Y);
        }

        /// <summary>
        /// Sets the base layout that the rest of the class shifts by fixed offsets. The
        /// authentication group starts hidden at 140 pixels high. The change-password controls sit
        /// between Y 139 and 303 inside it. lblPasswordValid and pbInfoPassword are not hidden, but
        /// at Y 230 they fall below the collapsed height and appear only once the group is resized
        /// to 310. btnOK and btnCancel are anchored to the bottom of pnlMain, which is anchored on
        /// all sides, so every height change moves them down or up.
        /// </summary>
        protected void InitializeComponent()
        {
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            pnlMain = new System.Windows.Forms.Panel();
            grpUserAuthentication = new DevExpress.XtraEditors.GroupControl();
            pbInfoPassword = new System.Windows.Forms.PictureBox();
            lblPasswordValid = new QUAVORIXLabelControl();
            edConfirmNewPassword = new DbTextEdit();
            lblPassword = new QUAVORIXLabelControl();
            lblConfirmNewPassword = new QUAVORIXLabelControl();
            btnChangePassword = new DevExpress.XtraEditors.SimpleButton();
            lblChangePasswordStatus = new QUAVORIXLabelControl();
            edNewPassword = new DbTextEdit();
            lblNewPassword = new QUAVORIXLabelControl();
            lnkChangePassword = new System.Windows.Forms.LinkLabel();
            edUserPassword = new DbTextEdit();
            lblUserPassword = new QUAVORIXLabelControl();
            edUsername = new DbTextEdit();
            lblCode = new QUAVORIXLabelControl();
            lblUsername = new QUAVORIXLabelControl();
            lnkRemoteSupport = new System.Windows.Forms.LinkLabel();
            lblMessage = new QUAVORIXLabelControl();
            edCode = new DbTextEdit();
            edPassword = new DbTextEdit();
            pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpUserAuthentication)).BeginInit();
            this.grpUserAuthentication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfoPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edConfirmNewPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUserPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(9, 91);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(134, 91);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOK);
            this.pnlMain.Controls.Add(this.grpUserAuthentication);
            this.pnlMain.Controls.Add(this.lnkRemoteSupport);
            this.pnlMain.Controls.Add(this.lblMessage);
            this.pnlMain.Controls.Add(this.lblCode);
            this.pnlMain.Controls.Add(this.edCode);
            this.pnlMain.Controls.Add(this.edPassword);
            this.pnlMain.Controls.Add(this.lblPassword);
            this.pnlMain.Location = new System.Drawing.Point(2, 2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(239, 133);
            this.pnlMain.TabIndex = 7;
            // 
            // grpUserAuthentication
            // 
            this.grpUserAuthentication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUserAuthentication.Controls.Add(this.pbInfoPassword);
            this.grpUserAuthentication.Controls.Add(this.lblPasswordValid);
            this.grpUserAuthentication.Controls.Add(this.edConfirmNewPassword);
            this.grpUserAuthentication.Controls.Add(this.lblConfirmNewPassword);
            this.grpUserAuthentication.Controls.Add(this.btnChangePassword);
            this.grpUserAuthentication.Controls.Add(this.lblChangePasswordStatus);
            this.grpUserAuthentication.Controls.Add(this.edNewPassword);
            this.grpUserAuthentication.Controls.Add(this.lblNewPassword);
            this.grpUserAuthentication.Controls.Add(this.lnkChangePassword);
            this.grpUserAuthentication.Controls.Add(this.edUserPassword);
            this.grpUserAuthentication.Controls.Add(this.lblUserPassword);
            this.grpUserAuthentication.Controls.Add(this.edUsername);
            this.grpUserAuthentication.Controls.Add(this.lblUsername);
            this.grpUserAuthentication.Location = new System.Drawing.Point(3, 111);
            this.grpUserAuthentication.Name = "grpUserAuthentication";
            this.grpUserAuthentication.Size = new System.Drawing.Size(233, 140);
            this.grpUserAuthentication.TabIndex = 8;
            this.grpUserAuthentication.Text = "User Authentication";
            this.grpUserAuthentication.Visible = false;
            // 
            // pbInfoPassword
            // 
            this.pbInfoPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbInfoPassword.Image = global::QUAVORIX.Admin.Components.Properties.Resources.Help;
            this.pbInfoPassword.Location = new System.Drawing.Point(206, 230);
            this.pbInfoPassword.Name = "pbInfoPassword";
            this.pbInfoPassword.Size = new System.Drawing.Size(18, 18);
            this.pbInfoPassword.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbInfoPassword.TabIndex = 57;
            this.pbInfoPassword.TabStop = false;
            this.pbInfoPassword.Click += new System.EventHandler(this.pbInfoPassword_Click);
            // 
            // lblPasswordValid
            // 
            this.lblPasswordValid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPasswordValid.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblPasswordValid.Appearance.Options.UseForeColor = true;
            this.lblPasswordValid.Appearance.Options.UseTextOptions = true;
            this.lblPasswordValid.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPasswordValid.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPasswordValid.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPasswordValid.Location = new System.Drawing.Point(9, 230);
            this.lblPasswordValid.Name = "lblPasswordValid";
            this.lblPasswordValid.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPasswordValid.Size = new System.Drawing.Size(191, 19);
            this.lblPasswordValid.TabIndex = 14;
            this.lblPasswordValid.Text = "Password is not valid";
            this.lblPasswordValid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edConfirmNewPassword
            // 
            this.edConfirmNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edConfirmNewPassword.DbController = null;
            this.edConfirmNewPassword.DbFieldName = "";
            this.edConfirmNewPassword.LabelControl = this.lblPassword;
            this.edConfirmNewPassword.Location = new System.Drawing.Point(9, 208);
            this.edConfirmNewPassword.Name = "edConfirmNewPassword";
            this.edConfirmNewPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edConfirmNewPassword.Properties.Appearance.Options.UseFont = true;
            this.edConfirmNewPassword.Properties.MaxLength = 100;
            this.edConfirmNewPassword.Properties.PasswordChar = '•';
            this.edConfirmNewPassword.Size = new System.Drawing.Size(215, 20);
            this.edConfirmNewPassword.TabIndex = 11;
            this.edConfirmNewPassword.Visible = false;
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPassword.Location = new System.Drawing.Point(9, 65);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPassword.Size = new System.Drawing.Size(98, 19);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblConfirmNewPassword
            // 
            this.lblConfirmNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConfirmNewPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblConfirmNewPassword.Location = new System.Drawing.Point(9, 187);
            this.lblConfirmNewPassword.Name = "lblConfirmNewPassword";
            this.lblConfirmNewPassword.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblConfirmNewPassword.Size = new System.Drawing.Size(215, 19);
            this.lblConfirmNewPassword.TabIndex = 13;
            this.lblConfirmNewPassword.Text = "Confirm New Password";
            this.lblConfirmNewPassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblConfirmNewPassword.Visible = false;
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Location = new System.Drawing.Point(10, 257);
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.Size = new System.Drawing.Size(105, 24);
            this.btnChangePassword.TabIndex = 12;
            this.btnChangePassword.Text = "Change Password";
            this.btnChangePassword.Visible = false;
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // lblChangePasswordStatus
            // 
            this.lblChangePasswordStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChangePasswordStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblChangePasswordStatus.Appearance.Options.UseFont = true;
            this.lblChangePasswordStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblChangePasswordStatus.Location = new System.Drawing.Point(10, 284);
            this.lblChangePasswordStatus.Name = "lblChangePasswordStatus";
            this.lblChangePasswordStatus.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblChangePasswordStatus.Size = new System.Drawing.Size(214, 19);
            this.lblChangePasswordStatus.TabIndex = 11;
            this.lblChangePasswordStatus.Text = "-";
            this.lblChangePasswordStatus.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblChangePasswordStatus.Visible = false;
            // 
            // edNewPassword
            // 
            this.edNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edNewPassword.DbController = null;
            this.edNewPassword.DbFieldName = "";
            this.edNewPassword.LabelControl = this.lblPassword;
            this.edNewPassword.Location = new System.Drawing.Point(9, 160);
            this.edNewPassword.Name = "edNewPassword";
            this.edNewPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edNewPassword.Properties.Appearance.Options.UseFont = true;
            this.edNewPassword.Properties.MaxLength = 100;
            this.edNewPassword.Properties.PasswordChar = '•';
            this.edNewPassword.Size = new System.Drawing.Size(215, 20);
            this.edNewPassword.TabIndex = 9;
            this.edNewPassword.Visible = false;
            this.edNewPassword.EditValueChanged += new System.EventHandler(this.edNewPassword_EditValueChanged);
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNewPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNewPassword.Location = new System.Drawing.Point(9, 139);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewPassword.Size = new System.Drawing.Size(215, 19);
            this.lblNewPassword.TabIndex = 9;
            this.lblNewPassword.Text = "New Password";
            this.lblNewPassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblNewPassword.Visible = false;
            // 
            // lnkChangePassword
            // 
            this.lnkChangePassword.AutoSize = true;
            this.lnkChangePassword.Location = new System.Drawing.Point(7, 123);
            this.lnkChangePassword.Name = "lnkChangePassword";
            this.lnkChangePassword.Size = new System.Drawing.Size(107, 13);
            this.lnkChangePassword.TabIndex = 8;
            this.lnkChangePassword.TabStop = true;
            this.lnkChangePassword.Text = "[ Change password ]";
            this.lnkChangePassword.Visible = false;
            this.lnkChangePassword.VisitedLinkColor = System.Drawing.Color.Blue;
            this.lnkChangePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkChangePassword_LinkClicked);
            // 
            // edUserPassword
            // 
            this.edUserPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edUserPassword.DbController = null;
            this.edUserPassword.DbFieldName = "";
            this.edUserPassword.LabelControl = this.lblPassword;
            this.edUserPassword.Location = new System.Drawing.Point(9, 100);
            this.edUserPassword.Name = "edUserPassword";
            this.edUserPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edUserPassword.Properties.Appearance.Options.UseFont = true;
            this.edUserPassword.Properties.MaxLength = 100;
            this.edUserPassword.Properties.PasswordChar = '•';
            this.edUserPassword.Size = new System.Drawing.Size(215, 20);
            this.edUserPassword.TabIndex = 5;
            // 
            // lblUserPassword
            // 
            this.lblUserPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUserPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUserPassword.Location = new System.Drawing.Point(9, 79);
            this.lblUserPassword.Name = "lblUserPassword";
            this.lblUserPassword.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblUserPassword.Size = new System.Drawing.Size(215, 19);
            this.lblUserPassword.TabIndex = 4;
            this.lblUserPassword.Text = "Password";
            this.lblUserPassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edUsername
            // 
            this.edUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edUsername.DbController = null;
            this.edUsername.DbFieldName = "";
            this.edUsername.LabelControl = this.lblCode;
            this.edUsername.Location = new System.Drawing.Point(9, 48);
            this.edUsername.Name = "edUsername";
            this.edUsername.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edUsername.Properties.Appearance.Options.UseFont = true;
            this.edUsername.Properties.MaxLength = 9;
            this.edUsername.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edUsername.Size = new System.Drawing.Size(215, 20);
            this.edUsername.TabIndex = 3;
            // 
            // lblCode
            // 
            this.lblCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(9, 41);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(98, 19);
            this.lblCode.TabIndex = 1;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblUsername
            // 
            this.lblUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUsername.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUsername.Location = new System.Drawing.Point(9, 27);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblUsername.Size = new System.Drawing.Size(215, 19);
            this.lblUsername.TabIndex = 2;
            this.lblUsername.Text = "Username";
            this.lblUsername.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lnkRemoteSupport
            // 
            this.lnkRemoteSupport.AutoSize = true;
            this.lnkRemoteSupport.Location = new System.Drawing.Point(9, 91);
            this.lnkRemoteSupport.Name = "lnkRemoteSupport";
            this.lnkRemoteSupport.Size = new System.Drawing.Size(99, 13);
            this.lnkRemoteSupport.TabIndex = 7;
            this.lnkRemoteSupport.TabStop = true;
            this.lnkRemoteSupport.Text = "[ Remote Support ]";
            this.lnkRemoteSupport.Visible = false;
            this.lnkRemoteSupport.VisitedLinkColor = System.Drawing.Color.Blue;
            this.lnkRemoteSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRemoteSupport_LinkClicked);
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMessage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblMessage.Location = new System.Drawing.Point(3, 3);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMessage.Size = new System.Drawing.Size(227, 32);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edCode
            // 
            this.edCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edCode.DbController = null;
            this.edCode.DbFieldName = "";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(131, 39);
            this.edCode.Name = "edCode";
            this.edCode.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edCode.Properties.Appearance.Options.UseFont = true;
            this.edCode.Properties.Appearance.Options.UseTextOptions = true;
            this.edCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edCode.Properties.MaxLength = 9;
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(96, 20);
            this.edCode.TabIndex = 2;
            // 
            // edPassword
            // 
            this.edPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edPassword.DbController = null;
            this.edPassword.DbFieldName = "";
            this.edPassword.LabelControl = this.lblPassword;
            this.edPassword.Location = new System.Drawing.Point(131, 63);
            this.edPassword.Name = "edPassword";
            this.edPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edPassword.Properties.Appearance.Options.UseFont = true;
            this.edPassword.Properties.Appearance.Options.UseTextOptions = true;
            this.edPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edPassword.Properties.MaxLength = 100;
            this.edPassword.Properties.PasswordChar = '•';
            this.edPassword.Size = new System.Drawing.Size(96, 20);
            this.edPassword.TabIndex = 4;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnOK;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(243, 138);
            this.Controls.Add(this.pnlMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpUserAuthentication)).EndInit();
            this.grpUserAuthentication.ResumeLayout(false);
            this.grpUserAuthentication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfoPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edConfirmNewPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUserPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPassword.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Runs when ShowDialog first shows the form, after RequestLogin has finished its layout
        /// changes. The form is translated first. The change-password link text is then set
        /// separately through Trl.T. The Far alignment that InitializeComponent gave edCode and
        /// edPassword is reset to Default.
        /// </summary>
        protected
        void LoginForm_Load(object sender, System.EventArgs e)
        {
            Globals.TranslateForm(this, false, null, null);
            this.edCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.edPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.edConfirmNewPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            lnkChangePassword.Text = Trl.T("[ Change password ]");
            // The link sits inside grpUserAuthentication, so even when it is made visible it can
            // be seen only once that group is shown.
            if (onChangeRemoteSupportPassword != null)
            {
                //Show change password link
                lnkChangePassword.Visible = true;
            }
        }

        protected
        void btnCancel_Click(object sender, System.EventArgs e)
        {
            // While the change-password controls are open, Cancel only collapses them. A second
            // Cancel closes the dialog.
            if (this.edNewPassword.Visible)
            {
                ShowOrHideChangePasswordControls(false);
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }

        }


        protected
        void btnOK_Click(object sender, System.EventArgs e)
        {
            // The remote-support credentials are captured only when the panel is visible.
            // Otherwise loginData stays null and the caller gets no authenticated user.
            if (grpUserAuthentication.Visible)
            {
                // Only the username text and the key that GetKeyFromPass derives from the typed
                // password are kept. The password text itself is not stored in loginData.
                loginData = new AuthenticationLoginData(edUsername.Text, AuthenticationLoginData.GetKeyFromPass(edUserPassword.Text));
            }
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// A badge swipe closes the dialog right away. If decoding succeeds, the result is OK with
        /// CardNumber set and the code and password cleared, so callers can tell a badge login from
        /// a typed one. If decoding fails, the result is Cancel.
        /// </summary>
        public void CardReadEvent(CardInfo info)
        {
            // DecodeBadge both tests the card and fills info.CardNum, so the number can be read
            // only after the call.
            if (DecodeBadge(info))
            {
                CardNumber = info.CardNum;
                // Clearing the code makes RequestLogin take its DBNull branch and write an empty
                // OperatorCode back into the caller's parameters.
                edCode.DbValue = DBNull.Value;
                edPassword.DbValue = DBNull.Value;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }


        // Decode a Badge read from a card
        public static bool DecodeBadge(CardInfo info)
        {
            bool result = false;
            Trace.Log("Decoding card:");
            for (int i = 0; i < info.Tracks.Length; i++)
            {
                if (info.Tracks[i] != null)
                {
                    Trace.Log("Track {0}, Len={1} '{2}'", i, info.Tracks[i].Length, info.Tracks[i]);
                }
            }

            // Balance fields are logged only for cards that carry a balance. MaxValue, MinValue
            // and zero are treated as unset and are not printed.
            if (info.BalanceOnCard)
            {
                Trace.Log("Card ID:          '{0}'", info.CardID);
                Trace.Log("Cash balance:     {0:N}", info.CashBalance);
                if (info.MaxCashBalance < Decimal.MaxValue)
                {
                    Trace.Log("Max cash balance: {0:N}", info.MaxCashBalance);
                }
                if (info.MinCashBalance > Decimal.MinValue)
                {
                    Trace.Log("Min cash balance: {0:N}", info.MinCashBalance);
                }
                if (info.VoucherBalance != Decimal.Zero)
                {
                    Trace.Log("Voucher balance:  {0:N}", info.VoucherBalance);
                }
                if (info.MaxVoucherBalance < Decimal.MaxValue)
                {
                    Trace.Log("Max voucher balance: {0:N}", info.MaxVoucherBalance);
                }
                if (info.BonusBalance != Decimal.Zero)
                {
                    Trace.Log("Bonus balance:    {0:N}", info.BonusBalance);
                }
                if (info.MaxBonusBalance < Decimal.MaxValue)
                {
                    Trace.Log("Max bonus balance:{0:N}", info.MaxBonusBalance);
                }
            }
            // int.MinValue marks a card without a price level, so the line is skipped for it.
            if (info.CardPricelevelCode != int.MinValue)
            {
                Trace.Log("Pricelevel code:  {0}", info.CardPricelevelCode);
            }

            // A delete operation number takes precedence in the log over the ordinary one, so at
            // most one of the two is printed.
            if (info.DeleteOperationNum > 0)
            {
                Trace.Log("Delete operation number: {0}", info.DeleteOperationNum);
            }
            else if (info.OperationNum > 0)
            {
                Trace.Log("Operation number: {0}", info.OperationNum);
            }

            if (info.ValidFrom > DateTime.MinValue)
            {
                Trace.Log("Valid from: {0}", info.ValidFrom);
            }

            if (info.Expiration < DateTime.MaxValue)
            {
                Trace.Log("Expiration: {0}", info.Expiration);
            }

            foreach (string s in info.CustomFieldNames)
            {
                Trace.Log("{0}: {1}", s, info[s]);
            }

            // All decode rules are loaded on every swipe, so edits to badge_decodes take effect
            // without a restart.
            DbDataTable badges = Globals.SelectTable("SELECT * FROM badge_decodes ORDER BY code");
            // The array keeps the query order, which is what lets the lowest code win when several
            // rules fit the same track.
            DbBadgeDecode[] decodes = new DbBadgeDecode[badges.RecordCount];

            for (int i = 0; i < badges.RecordCount; i++)
            {
                decodes[i] = GetDbBadgeDecode(badges.GetRecord(i));
            }

            // The !result condition stops the scan after the first track that decodes, so later
            // tracks are never tried.
            for (int i = 0; i < info.Tracks.Length && !result; i++)
            {
                string trk = info.Tracks[i];
                if (trk != null)
                {
                    for (int j = 0; j < decodes.Length; j++)
                    {
                        // decode!
                        try
                        {
                            string track = trk;
                            DbBadgeDecode badge = decodes[j];

                            // UseTrack 0 means any track. Any other value restricts the rule to
                            // that track index.
                            if (badge.UseTrack != 0 && badge.UseTrack != i)
                            {
                                continue;
                            }

                            // A rule applies either to barcode cards or to other cards, never to
                            // both.
                            if (badge.BarcodeCard != info.IsBarcode)
                            {
                                continue;
                            }

                            // The track length must match exactly, so a rule with TrackLength 0
                            // never matches a non-empty track.
                            if (badge.TrackLength != track.Length)
                            {
                                continue;
                            }

                            // Start positions are 1-based. For example, Id1Start 3 with Id1String
                            // "AB" compares characters 3 and 4 of the track. A start of 0 disables
                            // the check. A start past the end of the track throws and is caught
                            // below, which skips the rule.
                            if (badge.Id1Start > 0 && track.Substring(badge.Id1Start - 1, badge.Id1String.Length) != badge.Id1String)
                            {
                                continue; // not right badge
                            }

                            // An empty Id string compares an empty substring, so that check passes
                            // whenever its start is at most one past the end of the track.
                            if (badge.Id2Start > 0 && track.Substring(badge.Id2Start - 1, badge.Id2String.Length) != badge.Id2String)
                            {
                                continue; // not right badge
                            }

                            if (badge.Id3Start > 0 && track.Substring(badge.Id3Start - 1, badge.Id3String.Length) != badge.Id3String)
                            {
                                continue; // not right badge
                            }

                            // alright -> we're using this badge
                            info.CardNum = "";

                            // concatenate segments
                            if (badge.Segment1Start > 0 && badge.Segment1Length > 0)
                            {
                                // For example, Segment1Start 5 with Segment1Length 4, and
                                // Segment2Start 12 with Segment2Length 2, give characters 5 to 8
                                // followed by 12 and 13, a six-character number.
                                info.CardNum += track.Substring(badge.Segment1Start - 1, badge.Segment1Length);
                            }

                            if (badge.Segment2Start > 0 && badge.Segment2Length > 0)
                            {
                                info.CardNum += track.Substring(badge.Segment2Start - 1, badge.Segment2Length);
                            }

                            if (badge.Segment3Start > 0 && badge.Segment3Length > 0)
                            {
                                info.CardNum += track.Substring(badge.Segment3Start - 1, badge.Segment3Length);
                            }

                            Trace.Log("Card decoded using {0}-{1}", badge.Code, badge.Description);
                            Trace.Log("Card number: '{0}'", info.CardNum);
                            // A segment with a start or length of 0 adds nothing, so a rule whose
                            // three segments are all 0 still counts as decoded, with an empty
                            // CardNum.
                            result = true;
                        }
                        catch (Exception e)
                        {
                            // A rule whose positions run off the track is logged and skipped. Note
                            // that CardNum may already hold a partial value from that rule.
                            Trace.LogException(e);
                            continue;
                        }
                        // Reached only after a successful decode. It stops trying rules for this
                        // track, and result then ends the outer loop.
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps one badge_decodes row, by column name, onto a DbBadgeDecode. The column names used
        /// here must match the table.
        /// </summary>
        private static DbBadgeDecode GetDbBadgeDecode(DbDataRecord record)
        {
            DbBadgeDecode result = new DbBadgeDecode();
            // Each column is converted with SafeConvert, so empty columns become 0 or false. That
            // leaves the ID checks and segments disabled and UseTrack set to any track.
            result.ID = record.ID;
            result.Code = SafeConvert.ToInt32(record["code"]);
            result.Description = record["description"].ToString();
            result.TrackLength = SafeConvert.ToInt32(record["track_length"]);
            result.Segment1Start = SafeConvert.ToInt32(record["segment1_start"]);
            result.Segment1Length = SafeConvert.ToInt32(record["segment1_length"]);
            result.Segment2Start = SafeConvert.ToInt32(record["segment2_start"]);
            result.Segment2Length = SafeConvert.ToInt32(record["segment2_length"]);
            result.Segment3Start = SafeConvert.ToInt32(record["segment3_start"]);
            result.Segment3Length = SafeConvert.ToInt32(record["segment3_length"]);
            result.Id1Start = SafeConvert.ToInt32(record["id1_start"]);
            result.Id1String = record["id1_string"].ToString();
            result.Id2Start = SafeConvert.ToInt32(record["id2_start"]);
            result.Id2String = record["id2_string"].ToString();
            result.Id3Start = SafeConvert.ToInt32(record["id3_start"]);
            result.Id3String = record["id3_string"].ToString();
            result.TrackLength = SafeConvert.ToInt32(record["track_length"]);
            result.UseTrack = SafeConvert.ToInt32(record["use_track"]);
            result.BarcodeCard = SafeConvert.ToBoolean(record["barcode_card"]);
            return result;
        }

        /// <summary>
        /// Reachable only while the link is visible, which RequestLogin allows only outside
        /// authentication-only mode and when remote support is enabled.
        /// </summary>
        private void lnkRemoteSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowAuthenticationPanel();
        }

        /// <summary>
        /// Swaps the operator password pair for the authentication group and grows the form by the
        /// group's current height, 140 from InitializeComponent. The group keeps its Y, so on the
        /// remote-support path it opens below the code field.
        /// </summary>
        private void ShowAuthenticationPanel()
        {
            // The guard keeps the form from growing twice when both the link and
            // authentication-only mode call this method.
            if (!grpUserAuthentication.Visible)
            {
                grpUserAuthentication.Visible = true;
                lblPassword.Visible = false;
                edPassword.Visible = false;
                Height += grpUserAuthentication.Height;
            }
        }
        /// <summary>
        /// The link lives in the authentication group, so that group is already visible and
        /// ShowAuthenticationPanel has already grown the form when this runs.
        /// </summary>
        private void lnkChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowOrHideChangePasswordControls(true);
            // Opening change-password hides the code and password fields, and the link, for the
            // rest of the dialog. Cancel only collapses the change-password controls and does not
            // bring these back.
            ShowAuthenticationPanelOnly(this);
        }

        /// <summary>
        /// Calls must alternate between true and false, because each call shifts Height by a fixed
        /// 110. The link hides itself on show, and Cancel hides only while edNewPassword is
        /// visible, which keeps the calls paired.
        /// </summary>
        private void ShowOrHideChangePasswordControls(bool show)
        {
            lblNewPassword.Visible = show;
            edNewPassword.Visible = show;
            lblConfirmNewPassword.Visible = show;
            edConfirmNewPassword.Visible = show;
            lblChangePasswordStatus.Visible = show;
            // The group switches between 310 and 140 pixels. The form height changes by 110 so the
            // extra controls fit. These numbers must be kept in step with each other.
            grpUserAuthentication.Size = new Size(grpUserAuthentication.Width, show ? 310 : 140);
            // The status label is cleared in both directions, so a message from an earlier change
            // does not carry over.
            lblChangePasswordStatus.Text = "";
            // OK is disabled while changing the password, so the dialog cannot be accepted with
            // the old-password field relabelled.
            btnOK.Enabled = !show;
            btnChangePassword.Visible = show;
            // The existing password box is reused as the old-password field; only its label text
            // changes.
            lblUserPassword.Text = show ? Trl.T("Old password") : Trl.T("Password");
            //set main height when show/hide change password controls
            Height += show ? 110 : -110;
            //set visibility off change password link
            lnkChangePassword.Visible = !show;
        }

        /// <summary>
        /// The checks run in this order. The first failure shows an error and returns without
        /// changing any control, so the user can correct the input and click again.
        /// </summary>
        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(edUsername.Text))
            {
                QUAVORIXMessageBox.Show(Trl.T("Please insert username"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (string.IsNullOrWhiteSpace(edUserPassword.Text))
            {
                QUAVORIXMessageBox.Show(Trl.T("Please insert old password"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (string.IsNullOrWhiteSpace(edNewPassword.Text))
            {
                QUAVORIXMessageBox.Show(Trl.T("Please insert new password"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A result below 3 is rejected, which matches the info text requiring three of the
            // four character classes. The edit-time indicator uses the same threshold.
            if (edNewPassword.Text.CheckPasswordPolicy() < 3)
            {
                QUAVORIXMessageBox.Show(Trl.T("Inserted password does not meet passowrd complexity rules"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (edNewPassword.Text != edConfirmNewPassword.Text)
            {
                QUAVORIXMessageBox.Show(Trl.T("Confirmed password differs from new password"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Disabling the button keeps a second click from starting another change while
            // DoEvents lets input through.
            btnChangePassword.Enabled = false;
            lblChangePasswordStatus.Text = Trl.T("Changing password on Authentication Server ...");
            // The status text is pumped so it shows before the callback blocks the UI thread.
            // While DoEvents runs, other input, such as Cancel, can also be processed.
            Application.DoEvents();
            // The callback is called without a null check. This is reachable only when the
            // change-password link was shown, and the link appears only when a callback was
            // supplied.
            string outputMessage = onChangeRemoteSupportPassword(edUsername.Text, edUserPassword.Text, edNewPassword.Text);
            // The status text is cleared and the button re-enabled once the delegate returns, so
            // another attempt can follow.
            lblChangePasswordStatus.Text = "";
            btnChangePassword.Enabled = true;
            // The delegate's returned text is shown as it is, whether it reports success or
            // failure. The dialog stays open either way.
            QUAVORIXMessageBox.Show(outputMessage, Trl.T("Change password result"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// This gives live feedback only. btnChangePassword_Click repeats the policy check before
        /// submitting.
        /// </summary>
        private void edNewPassword_EditValueChanged(object sender, EventArgs e)
        {
            // Fires on every edit of edNewPassword. lblPasswordValid is visible only while the
            // group is expanded to 310, so the feedback is seen only in change-password mode.
            if (edNewPassword.Text.CheckPasswordPolicy() >= 3)
            {
                lblPasswordValid.Text = Trl.T("Password is valid");
                lblPasswordValid.ForeColor = Color.Green;
            }
            else
            {
                lblPasswordValid.Text = Trl.T("Password is not valid");
                lblPasswordValid.ForeColor = Color.Red;
            }
        }

        private void pbInfoPassword_Click(object sender, EventArgs e)
        {
            // The whole multi-line text is one Trl.T key, so a translation has to supply every
            // line at once.
            QUAVORIXMessageBox.Show(Trl.T("Password length must be at least 8 characters.\r\n\r\n" +
                "At least three of these four conditions must be met:\r\n" +
                "- contains at least one uppercase character [A-Z]\r\n" +
                "- contains at least one lowercase character [a-z]\r\n" +
                "- contains at least one digit [0-9]\r\n" +
                "- contains at least one non-alphanumeric character"),
                Trl.T("Password complexity rules"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
