/*
 * Presents a text or password prompt with an on-screen keyboard as a WPF control inside a WinForms
 * host form, and exposes that host's position, visibility and dialog calls as its own. CreateForm
 * builds the control and hands it to a container form. SetupForm then sets the prompt, default
 * value, length limit, auto-close timer and skin before the dialog is shown. Enter from the touch
 * keyboard or the physical keyboard closes with OK, Escape or the timeout closes with Cancel, and
 * setting ObjectResult also closes with OK. The caller reads the typed text from StringResult
 * afterwards.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Shapes;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Debug;

namespace QUAVORIX.FrontEnd
{
    /// <summary>
    /// Interaction logic for AlphaKeypadWPFForm.xaml
    /// </summary>
    public partial class AlphaKeypadWPFForm : System.Windows.Controls.UserControl, IEncapsuledWPFForm, IObjectResult, IAlphaKeypadForm
    {
        /// <summary>
        /// Set by SetupForm from the keypad parameters; AcceptObject asks it whether an incoming
        /// object may close the dialog.
        /// </summary>
        protected InfoTypesHandler closeEventObjectTypes = null;
        /// <summary>
        /// Created in InitializeForm; it only runs when SetupForm is given a usable timeout, and
        /// its tick cancels the dialog.
        /// </summary>
        protected System.Windows.Forms.Timer timerClose;

        private Form ownerForm = null;
        private object objectResult = null;

        /// <summary>
        /// This member and the ones after it forward to ownerForm, the WinForms form that hosts
        /// this control, so they need that form to be present.
        /// </summary>
        public System.Drawing.Rectangle Bounds
        {
            get { return ownerForm.Bounds; }
            set { ownerForm.Bounds = value; }
        }

        public int Left
        {
            get { return ownerForm.Left; }
            set { ownerForm.Left = value; }
        }

        public int Top
        {
            get { return ownerForm.Top; }
            set { ownerForm.Top = value; }
        }

        public bool Visible
        {
            get { return ownerForm.Visible; }
            set { ownerForm.Visible = value; }
        }

        public void Hide() 
        {
            ownerForm.Hide();
        }

        public void Show()
        {
            ownerForm.Show();
        }

        public System.Windows.Forms.DialogResult ShowDialog(Form parentForm = null)
        {
            return ownerForm.ShowDialog(parentForm);
        }

        public System.Windows.Forms.DialogResult ShowDialog()
        {
            return ownerForm.ShowDialog();
        }

        public AlphaKeypadWPFForm()
        {
            InitializeForm(null);
        }

        public AlphaKeypadWPFForm(TouchkeyboardLayoutData layoutData)
        {
            InitializeForm(layoutData);
        }

        private void InitializeForm(TouchkeyboardLayoutData layoutData)
        {
            InitializeComponent();
            timerClose = new System.Windows.Forms.Timer();
            timerClose.Tick += new EventHandler(timerClose_Tick);
            // Without layout data the keyboard uses the built-in layout named us; otherwise the
            // layout is built from the supplied key and diacritic tables.
            if (layoutData == null)
            {
                pkKeyboard.Layout = "us";
            }
            else 
            {
                pkKeyboard.SetupLayoutFromTables(
                    layoutData.LayoutCode,
                    layoutData.Keys,
                    layoutData.Diacritics,
                    (char)0); 
            }
        }

        public static AlphaKeypadWPFForm CreateForm(TouchkeyboardLayoutData layoutData)
        {
            AlphaKeypadWPFForm wpfControl = new AlphaKeypadWPFForm(layoutData);
            // The container form wraps this WPF control so it can be shown as a WinForms dialog;
            // the control, not the container, is returned to the caller.
            WpfContainerForm ownerForm = new WpfContainerForm("AlphaKeypadForm");
            ownerForm.SetWpfContent(wpfControl);
            return wpfControl;
        }


        #region IAlphaKeypadForm Members

        public virtual void SetupForm(KeypadParameters p)
        {
            try
            {
                // Only one of the two input boxes is visible at a time; StringResult and the Enter
                // handlers later tell the modes apart by which box is visible.
                if (p.IsPassword)
                {
                    this.pwdString.Visibility = Visibility.Visible;
                    this.tbString.Visibility = Visibility.Hidden;
                    pwdString.Password = p.DefaultValue ?? "";
                    pwdString.Focus();
                }
                else
                {
                    this.pwdString.Visibility = Visibility.Hidden;
                    this.tbString.Visibility = Visibility.Visible;
                    tbString.Text = p.DefaultValue ?? "";
                    tbString.SelectAll();
                    tbString.Focus();
                }
                Bounds = UserInterfaceHelper.ApplicationAreaSmall(50);
                lblPrompt.Text = p.Message;
                // Both boxes get the same limit, since either one may be the visible box.
                this.tbString.MaxLength = p.MaxLength;
                this.pwdString.MaxLength = p.MaxLength;
                this.closeEventObjectTypes = p.CloseEventObjectTypes;

                UserInterfaceHelper.CenterWindow(ownerForm);
                // Zero and int.MaxValue both mean no auto-close; any other value is converted from
                // seconds by SecondsToTimerInterval before the timer starts.
                if (p.AutoCloseTimeout != 0 && p.AutoCloseTimeout < int.MaxValue)
                {
                    timerClose.Interval = UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout);
                    timerClose.Enabled = true;
                }
                else
                {
                    timerClose.Enabled = false;
                }

                // THIS IS MEGAHACK but it works:
                WpfContainerForm container = (WpfContainerForm)ownerForm;
                // The host's current bounds are captured before undocking and written back
                // afterwards, so the WPF host keeps its present size and position instead of
                // following the form's docking layout.
                System.Drawing.Rectangle bounds = container.WpfHost.Bounds;
                container.WpfHost.Dock = DockStyle.None;
                container.WpfHost.Bounds = bounds;

                SkinHelperWPF.ApplySkinToUserControl(this, false);
                SkinHelper.TransformDialogForm(ownerForm);

                Trace.Trc("Alpha keypad:" + p.Message);
            }
            finally
            { }
        }


        /// <summary>
        /// Returns the content of whichever box is visible, so the result follows the mode chosen
        /// in SetupForm.
        /// </summary>
        public string StringResult
        {
            get
            {
                if (tbString.Visibility == Visibility.Visible)
                {
                    return tbString.Text;
                }
                return pwdString.Password;
            }
        }

        public object ObjectResult
        {
            get
            {
                return objectResult;
            }
            // Setting a result also sets the host's DialogResult to OK, which closes the host when
            // it is shown as a modal dialog.
            set
            {
                objectResult = value;
                ownerForm.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Uses the handler types stored by SetupForm, so SetupForm must run before any objects are
        /// offered.
        /// </summary>
        public bool AcceptObject(object o)
        {
            return closeEventObjectTypes.HandlesObject(o);
        }

        #endregion

        /// <summary>
        /// Character 13 is carriage return (Enter) and 27 is Escape; both are handled here so the
        /// keyboard never processes them itself, and every other key passes through unchanged.
        /// </summary>
        private void pkKeyboard_BeforeKeyPress(char chr, ref bool skipProcessing)
        {
            if (chr == (char)13)
            {
                // Skip default processing of Enter event because otherwise For illegal strings / return values, the TouchKeyboard clears the text and it is always possible to leave the Form with Escape.
                skipProcessing = true;
                string consoleResult = this.tbString.Text;
                // In password mode the trace logs a mask instead of the typed value.
                if (this.pwdString.Visibility == Visibility.Visible)
                    consoleResult = "******";
                Trace.Trc("Alpha keypad: Exit with Enter, value='{0}'", consoleResult);
                ownerForm.DialogResult = DialogResult.OK;
            }
            else if (chr == (char)27)
            {
                // Skip default processing of Escape event.
                skipProcessing = true;
                Trace.Trc("Alpha keypad: Exit with Esc");
                ownerForm.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Same exit path as Enter in pkKeyboard_BeforeKeyPress; tbString_PreviewKeyDown also
        /// routes the physical Return key here.
        /// </summary>
        private void pkKeyboard_EnterPressed(object sender, EventArgs e)
        {
            string consoleResult = this.tbString.Text;
            if (this.pwdString.Visibility == Visibility.Visible)
                consoleResult = "******";
            Trace.Trc("Alpha keypad: Exit with Enter, value='{0}'", consoleResult);
            ownerForm.DialogResult = DialogResult.OK;
        }

        private void pkKeyboard_EscPressed(object sender, EventArgs e)
        {
            Trace.Trc("Alpha keypad: Exit with Esc");
            ownerForm.DialogResult = DialogResult.Cancel;
        }

        #region IDisposable Members
        public new void Dispose()
        {
            // Stopping the timer first keeps a pending tick from setting a dialog result on a form
            // that is being disposed.
            if (timerClose != null && timerClose.Enabled)
            {
                timerClose.Enabled = false;
                timerClose = null;
            }
            if (this.pkKeyboard != null)
            {
                this.pkKeyboard.Dispose();
                this.pkKeyboard = null;
            }
            ownerForm.Dispose();
        }
        #endregion

        /// <summary>
        /// Fires only when SetupForm has enabled the timer; a timeout is treated like Escape, so
        /// the caller sees Cancel.
        /// </summary>
        protected void timerClose_Tick(object sender, EventArgs e)
        {
            Trace.Trc("Alpha keypad: Exit with Timeout Esc");
            ownerForm.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Lets a physical keyboard in the text box end the dialog the same way as the on-screen
        /// Enter and Escape keys.
        /// </summary>
        private void tbString_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.pkKeyboard_EnterPressed(sender, e);
            }
            else if (e.Key == Key.Escape)
            {
                this.pkKeyboard_EscPressed(sender, e);
            }
        }

    }
}
