/*
 * Full-area sale keyboard form that stacks NumLayers button grids at the client origin and shows
 * one of them, the current layer, at a time. Key, print-button, info-panel and list actions from
 * any grid are passed to the single Event, each tagged with a KeyboardUserEvents code. Status
 * flags, print-button state, translations, information updates and operator-display text are sent
 * to every layer. Information updates go through an InformationContainer, whose events the form
 * relays to the layers. The current layer starts at -1, so Refresh, InvalidateKeys and the
 * list-box queries do nothing until Layer is set.
 */
namespace QUAVORIX.FrontEnd.UserInterface
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.SharedData;
    using QUAVORIX.FrontEnd.UserInterface.Controls;
    using QUAVORIX.FrontEnd.SharedClasses;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using System.Drawing;
    using QUAVORIX.GraphicsHelper;
    using QUAVORIX.Debug;
    using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
    using QUAVORIX.Compression;
    using QUAVORIX.Messaging;

    public class TouchKeyboardForm : Form, ISaleForm, IInformationReceiver, IPosButtonGrid2Container, IDisplay
    {
        /// <summary>
        /// One grid per layer, indexed by layer number. All grids are the size of the client area
        /// and placed at the same point, so only visibility decides which one is seen.
        /// </summary>
        private readonly PosButtonGrid2[] layers;

        /// <summary>
        /// The only outlet for user actions; several handlers invoke it without a null check.
        /// </summary>
        public event KeyboardUserEvent Event;
        public PosButtonGrid2.DistributionSetNeededEvent OnDistributionSetNeeded;
        public event PaintEventHandler AfterKeyPaint;
        /// <summary>
        /// When set, a print button that is toggled off still reports its printout type (see
        /// PrintButtonPress).
        /// </summary>
        private bool mustPrint;
        /// <summary>
        /// The three present flags record which printers EnablePrintButtons reported;
        /// SetPrintButtons refuses to activate a button whose printer is absent.
        /// </summary>
        private bool billPresent;
        private bool receiptPresent;
        private bool invoicePresent;
        /// <summary>
        /// The three active flags hold the on/off state of each print button and are flipped by
        /// PrintButtonPress.
        /// </summary>
        private bool billActive;
        private bool receiptActive;
        private bool invoiceActive;
        public bool ConnectAndSendMode;

        /// <summary>
        /// The grids are built from NumLayers once here, and CreateHandle gives the form a window
        /// handle before it is first shown.
        /// </summary>
        public TouchKeyboardForm()
        {
            InitializeComponent();
            Closing += new System.ComponentModel.CancelEventHandler(TouchKeyboardForm_Closing);

            this.infoContainer = new InformationContainer();
            this.infoContainer.InformationUpdated += new InformationContainer.InformationUpdatedEvent(infoContainer_InformationUpdated);
            this.infoContainer.InformationRefreshAllInfoPanels += new InformationContainer.InformationRefreshAllInfoPanelsEvent(infoContainer_InformationRefreshAllInfoPanels);

            this.Bounds = UserInterfaceHelper.ApplicationArea;
            if (UserInterfaceHelper.ShowFormBorders)
            {
                this.FormBorderStyle = FormBorderStyle.Fixed3D;
                // With borders shown, the client area is made 10 px wider than the application
                // area.
                this.ClientSize = new Size(UserInterfaceHelper.ApplicationArea.Width + 10, UserInterfaceHelper.ApplicationArea.Height);
            }

            if (UserInterfaceHelper.Minimized)
            {
                WindowState = FormWindowState.Minimized;
            }

            // NumLayers is one more than the configured TouchKeyboardLayers, so valid indices run
            // from 0 to TouchKeyboardLayers.
            this.layers = new PosButtonGrid2[this.NumLayers];
            for (int i = 0; i < this.NumLayers; i++)
            {
                this.layers[i] = new PosButtonGrid2(this, i, null);
                this.layers[i].Parent = this;
                this.layers[i].Size = this.ClientSize;
                this.layers[i].Location = new Point(0, 0);
                // Every grid starts hidden; only the Layer setter makes one visible.
                this.layers[i].Visible = false;
                this.layers[i].KeyClick += new PosButtonGrid2.ClickEvent(this.PanelsKeyClick);
                this.layers[i].AfterKeyPaint += this.PanelsKeyPaint;
                this.layers[i].AfterControlCreated += new Action<int?, int?, object>(this.PanelsControlCreated);
                this.layers[i].PrintButtonPress += new QUAVORIX.FrontEnd.UserInterface.Controls.PrintButtonsContainer.ButtonPressEvent(PrintButtonPress);
                this.layers[i].OnDistributionSetNeeded += new PosButtonGrid2.DistributionSetNeededEvent(this.PanelsDistributionSetNeeded);
                this.layers[i].PanelClick += new PosButtonGrid2.PanelClickEvent(this.InfoPanelClick);
                this.layers[i].InfoPanelInitialized += new EventHandler(InfoPanel_Initialized);
                this.Controls.Add(this.layers[i]);
            }
            this.CreateHandle();

        }

        /// <summary>
        /// ORs one extended-style bit into the base parameters each time the window is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var result = base.CreateParams;
                result.ExStyle |= 0x02000000;
                return result;
            }
        }

        #region ISaleForm Members
        /// <summary>
        /// The value is inverted, so the offline icon shows while not online. Layers without a list
        /// box are skipped here and in the setters below.
        /// </summary>
        bool ISaleForm.Online
        {
            set
            {
                for (int i = 0; i < this.NumLayers; i++)
                {
                    if (this.layers[i].GridListBox != null)
                    {
                        this.layers[i].GridListBox.ShowOfflineIcon = !value;
                    }
                }
            }
        }

        bool ISaleForm.P2POnline
        {
            set
            {
                for (int i = 0; i < this.NumLayers; i++)
                {
                    if (this.layers[i].GridListBox != null)
                    {
                        this.layers[i].GridListBox.ShowP2POfflineIcon = !value;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Online and P2POnline, this value is passed through as is.
        /// </summary>
        bool ISaleForm.Training
        {
            set
            {
                for (int i = 0; i < this.NumLayers; i++)
                {
                    if (this.layers[i].GridListBox != null)
                    {
                        this.layers[i].GridListBox.ShowTrainingBackground = value;
                    }
                }
            }
        }

        bool ISaleForm.RefreshingLocalDB
        {
            set
            {
                for (int i = 0; i < this.NumLayers; i++)
                {
                    if (this.layers[i].GridListBox != null)
                    {
                        this.layers[i].GridListBox.ShowLoadingIcon = value;
                    }
                }
            }
        }
        /// <summary>
        /// Must run before SetPrintButtons. The present flags default to false, so until then any
        /// request to activate a button throws.
        /// </summary>
        void ISaleForm.EnablePrintButtons(bool bill, bool receipt, bool invoice, bool mustPrint)
        {
            this.billPresent = bill;
            this.receiptPresent = receipt;
            this.invoicePresent = invoice;
            this.mustPrint = mustPrint;
            for (int i = 0; i < this.NumLayers; i++)
            {
                this.layers[i].EnablePrintButtons(bill, receipt, invoice);
            }
        }

        /// <summary>
        /// Each flag is checked and stored in turn. If the receipt check throws, billActive keeps
        /// its new value and no layer is updated.
        /// </summary>
        void ISaleForm.SetPrintButtons(bool billButton, bool receiptButton, bool invoiceButton)
        {
            if (billButton)
            {
                if (!this.billPresent)
                {
                    throw new InvalidOperationException("Bill printer is not available, cannot enable button");
                }
                this.billActive = true;
            }
            else
            {
                this.billActive = false;
            }
            if (receiptButton)
            {
                if (!this.receiptPresent)
                {
                    throw new InvalidOperationException("Receipt printer is not available, cannot enable button");
                }
                this.receiptActive = true;
            }
            else
            {
                this.receiptActive = false;
            }
            if (invoiceButton)
            {
                if (!this.invoicePresent)
                {
                    throw new InvalidOperationException("Invoice printer is not available, cannot enable button");
                }
                this.invoiceActive = true;
            }
            else
            {
                this.invoiceActive = false;
            }
            for (int i = 0; i < this.NumLayers; i++)
            {
                this.layers[i].SetPrintButtons(this.billActive, this.receiptActive, this.invoiceActive);
            }
        }

        /// <summary>
        /// Only the visible layer and its direct children are repainted.
        /// </summary>
        void ISaleForm.Refresh()
        {
            if (this.currentLayer < 0)
            {
                return;
            }
            this.layers[currentLayer].Refresh();
            foreach (Control child in this.layers[currentLayer].Controls)
            {
                child.Refresh();
            }
        }

        void ISaleForm.InvalidateKeys(object buttonType, object buttonParameter)
        {
            if (this.currentLayer < 0)
            {
                return;
            }
            this.layers[currentLayer].InvalidateKeys(buttonType, buttonParameter);
        }

        private int currentLayer = -1;

        /// <summary>
        /// A value equal to the current layer, or not below the array length, is ignored. Example:
        /// from -1, setting 2 shows layer 2 with nothing to hide, and then currentLayer is 2.
        /// </summary>
        int ISaleForm.Layer 
        {
            get
            {
                return this.currentLayer;
            }
            set
            {
                if (value != currentLayer && value < this.layers.Length)
                {
                    // The new layer is shown before the old one is hidden, so at no point between
                    // these steps is neither visible.
                    this.layers[value].Visible = true;
                    if (this.currentLayer >= 0)
                    {
                        this.layers[currentLayer].Visible = false;
                    }
                    this.currentLayer = value;
                }
            }
        }

        /// <summary>
        /// Returned in layer order, leaving out layers that have no list box.
        /// </summary>
        List<IPosListBox> ISaleForm.GetListBoxes()
        {
            var result = new List<IPosListBox>();
            for (int i = 0; i < this.NumLayers; i++)
            {
                if (this.layers[i].GridListBox != null)
                {
                    result.Add(this.layers[i].GridListBox);
                }
            }
            return result;
        }

        IPosListBox ISaleForm.GetCurrentLayerListBox()
        {
            if (this.currentLayer >= 0)
            {
                return this.layers[currentLayer].GridListBox;
            }
            return null;
        }

        /// <summary>
        /// Returns an empty rectangle when no layer is current or the layer has no list box.
        /// Otherwise the list box's bounds are relative to its grid, which sits at the client
        /// origin.
        /// </summary>
        public Rectangle GetSellingListArea()
        {
            if (this.currentLayer < 0 || this.layers[this.currentLayer].GridListBox == null)
            {
                return new Rectangle(0, 0, 0, 0);
            }
            return new Rectangle(this.layers[this.currentLayer].GridListBox.Location.X, this.layers[this.currentLayer].GridListBox.Location.Y, this.layers[this.currentLayer].GridListBox.Size.Width, this.layers[this.currentLayer].GridListBox.Size.Height);
        }
        #endregion
        
        /// <summary>
        /// Read from the helper on each call, while the array is sized only once. Every loop over
        /// NumLayers therefore relies on the setting staying unchanged after construction.
        /// </summary>
        public int NumLayers
        {
            get
            {
                return UserInterfaceHelper.TouchKeyboardLayers + 1;
            }
        }

        internal void SetupLayer(int layerNum, DbTillLayerParameter layerParams, DbEnhancedKey[] keys, DbTillInfoText[] infoPanels, DbInfoTextDetail[] infoTextDetails, DbTillGraphicControl[] graphicControls, DbTillAbcArea[] abcAreas)
        {
            this.SuspendLayout();
            try
            {
                this.layers[layerNum].SetupLayer(this.layers[layerNum].Size, layerParams, keys, infoPanels, infoTextDetails, graphicControls, abcAreas);
                // Resetting the remembered language makes the next TranslateKeys call translate
                // again, unless it passes language 0 without force.
                this.previousLanguageID = 0;
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        internal void ChangeAbcArea(int layerNum, DbAbc abc, int abcAreaID)
        {
            this.SuspendLayout();
            try
            {
                // Each grid gets its own size as the target area for the new ABC content.
                this.layers[layerNum].ChangeAbcArea(null, this.layers[layerNum].Size, abc, abcAreaID);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private bool fakeModal;

        /// <summary>
        /// Filters key presses in PanelsKeyClick; this form never sets it itself.
        /// </summary>
        public bool FakeModal
        {
            get { return fakeModal; }
            set { fakeModal = value; }
        }

        #region user interface event handling
        /// <summary>
        /// While FakeModal is set only article (addition) and payment keys reach the sale logic; all
        /// other presses are dropped. Event has no null check, so a handler must be attached.
        /// </summary>
        private void PanelsKeyClick(KeyData key)
        {
            if (!fakeModal || key.FunctionCode == KeyData.KeyArticle || key.FunctionCode == KeyData.KeyPayment)
            {
                this.Event(KeyboardUserEvents.KeyPressed, key);
            }
        }

        /// <summary>
        /// Relays each grid's key paint to subscribers, if any are attached.
        /// </summary>
        private void PanelsKeyPaint(object sender, PaintEventArgs e)
        {
            if (this.AfterKeyPaint != null)
            {
                this.AfterKeyPaint(sender, e);
            }
        }

        ///<summary>Event is raised every time when some popup-related control is created</summary>
        public event Action<int?, int?, object> AfterControlCreated;
        /// <summary>
        /// Relays creation notices from every layer, passing the layer and popup identifiers
        /// unchanged.
        /// </summary>
        private void PanelsControlCreated(int? keyboardLayer, int? popupLayerID, object control)
        {
            if (this.AfterControlCreated != null)
            {
                this.AfterControlCreated(keyboardLayer, popupLayerID, control);
            }
        }

        public event EventHandler InfoPanelInitialized;
        private void InfoPanel_Initialized(object sender, EventArgs e)
        {
            if (this.InfoPanelInitialized != null)
            {
                this.InfoPanelInitialized(sender, e);
            }
        }

        /// <summary>
        /// Requests from any layer go through one handler, which is skipped when none is attached.
        /// </summary>
        private void PanelsDistributionSetNeeded(PosInfoPanel panel, int distributionSetID)
        {
            if (this.OnDistributionSetNeeded != null)
            {
                this.OnDistributionSetNeeded(panel, distributionSetID);
            }
        }

        /// <summary>
        /// Each press flips the button's active flag, then reports its printout type, or none. With
        /// mustPrint set the type is always reported: an active bill button pressed again becomes
        /// inactive but still reports bill. The layers' button state is not updated here.
        /// </summary>
        private void PrintButtonPress(object sender, EventArgs e, PrintButtonsContainer.ButtonPressTypes pressedType)
        {
            if (pressedType == PrintButtonsContainer.ButtonPressTypes.BillButton)
            {
                this.billActive = !this.billActive;
                DbPayment.PrintoutType result = this.billActive || this.mustPrint ? DbPayment.PrintoutType.bill : DbPayment.PrintoutType.none;
                this.Event(KeyboardUserEvents.PrinterButtonClick, result);
            }
            else if (pressedType == PrintButtonsContainer.ButtonPressTypes.ReceiptButton)
            {
                this.receiptActive = !this.receiptActive;
                DbPayment.PrintoutType result = this.receiptActive || this.mustPrint ? DbPayment.PrintoutType.receipt : DbPayment.PrintoutType.none;
                this.Event(KeyboardUserEvents.PrinterButtonClick, result);
            }
            else if (pressedType == PrintButtonsContainer.ButtonPressTypes.InvoiceButton)
            {
                this.invoiceActive = !this.invoiceActive;
                DbPayment.PrintoutType result = this.invoiceActive || this.mustPrint ? DbPayment.PrintoutType.invoice : DbPayment.PrintoutType.none;
                this.Event(KeyboardUserEvents.PrinterButtonClick, result);
            }
        }

        /// <summary>
        /// Panel clicks from any layer are reported as InfoPanelClick with the panel data.
        /// </summary>
        private void InfoPanelClick(PanelData panel)
        {
            this.Event(KeyboardUserEvents.InfoPanelClick, panel);
        }

        /// <summary>
        /// 0 until a translation runs, so a first call with language 0 is skipped unless forced.
        /// </summary>
        private int previousLanguageID = 0;

        /// <summary>
        /// Skips the work when the language is unchanged and force is false. Otherwise it
        /// translates every layer's keys, remembers the ID, then sets the print-button captions on
        /// layers that have them.
        /// </summary>
        public void TranslateKeys(int languageID, bool force)
        {
            if (!force && languageID == this.previousLanguageID)
            {
                return;
            }
            for (int i = 0; i < this.NumLayers; i++)
            {
                this.layers[i].TranslateKeys(languageID);
            }
            this.previousLanguageID = languageID;
            for (int i = 0; i < this.NumLayers; i++)
            {
                if (this.layers[i].GridPrintButtons != null)
                {
                    this.layers[i].GridPrintButtons.SetButtonsText(QUAVORIX.Translation.Trl.T("Bill"), QUAVORIX.Translation.Trl.T("Receipt"), QUAVORIX.Translation.Trl.T("Invoice"));
                }
            }
        }

        /// <summary>
        /// Copies the form position into the shared application area before the forms stack is
        /// updated.
        /// </summary>
        private void TouchKeyboardForm_VisibleChanged(object sender, EventArgs e)
        {
            // Makes the form topmost when showed (e.g. after a popup closing) 
            // or not topmost if not visible or minimized
            UserInterfaceHelper.ApplicationArea.Location = this.Location;
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        /// <summary>
        /// Keeps the shared application area's position following the form.
        /// </summary>
        private void TouchKeyboardForm_Move(object sender, EventArgs e)
        {
            UserInterfaceHelper.ApplicationArea.Location = this.Location;
        }

        #endregion

        #region IPosButtonGridContainer Members

        /// <summary>
        /// The raising grid is not passed on, only the item.
        /// </summary>
        public void ListClick(IPosButtonGrid raisingGrid, PosListBoxItem item)
        {
            this.Event(KeyboardUserEvents.ListClick, item);
        }

        public void ListScroll(ListBoxScrollDirection direction)
        {
            this.Event(KeyboardUserEvents.ListScroll, direction);
        }

        public void ListSwipe(IPosButtonGrid sender, PosListBoxItem item, SwipeDirection direction)
        {
            // The item and the direction are both passed as event arguments.
            this.Event(KeyboardUserEvents.ListSwipe, item, direction);
        }

        #endregion

        /// <summary>
        /// Cleans every layer, whether visible or not.
        /// </summary>
        public void Clean()
        {
            foreach (var panel in this.layers)
            {
                panel.Clean();
            }
        }

        /// <summary>
        /// A close request becomes a function key. It is the primary closing key when the
        /// application area equals the screen bounds, and the secondary one otherwise. Because it
        /// goes through PanelsKeyClick, it is dropped while FakeModal is set, and the close itself
        /// is always cancelled.
        /// </summary>
        private void TouchKeyboardForm_Closing(object sender, CancelEventArgs e)
        {
            Trace.Trc("Event TouchKeyboardForm_Closing");
            KeyData key;
            if (UserInterfaceHelper.ApplicationArea == DPIManager.ScreenBounds)
            {
                key = new KeyData(KeyData.KeyFunction, KeyData.FuncPrimaryClosing);
            }
            else
            {
                key = new KeyData(KeyData.KeyFunction, KeyData.FuncSecondaryClosing);
            }
            this.PanelsKeyClick(key);
            e.Cancel = true;
        }

        public void ShowWaitWindow()
        {
            // Captures the form as it looks now; the captured image later becomes the wait form's
            // background.
            Image capturedImage = ScreenCapture.CaptureWindow(this.Handle);
            // In each output column the red, green and blue rows hold the same weights, so every
            // output channel gets .3R + .59G + .11B and the image turns gray.
            System.Drawing.Imaging.ColorMatrix myColorMatrix = new System.Drawing.Imaging.ColorMatrix(
                new float[][] { 
                    new float[] {.3f, .3f, .3f, 0, 0}, 
                    new float[] {.59f, .59f, .59f, 0, 0}, 
                    new float[] {.11f, .11f, .11f, 0, 0}, 
                    new float[] { 0, 0, 0, 1, 0, 0 },   
                    new float[] { 0, 0, 0, 0, 1, 0  }, 
                    new float[] { 0, 0, 0, 0, 0, 1  }    
                });

            System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
            imageAttributes.SetColorMatrix(myColorMatrix);

            Graphics gg = System.Drawing.Graphics.FromImage(capturedImage);

            // Any earlier wait form and its image are disposed before the new one is built.
            HideWaitWindow();
            this.waitForm = new Form();
            this.waitForm.FormBorderStyle = FormBorderStyle.None;
            this.waitForm.ShowInTaskbar = false;
            this.waitForm.StartPosition = FormStartPosition.Manual;
            this.waitForm.Location = this.Location;
            this.waitForm.Size = this.Size;
            this.waitForm.TopMost = true;

            // Redraws the capture onto itself through the gray matrix.
            gg.DrawImage(capturedImage, new Rectangle(0, 0, capturedImage.Width, capturedImage.Height),
                            0, 0, capturedImage.Width, capturedImage.Height,
                            GraphicsUnit.Pixel, imageAttributes);

            System.Drawing.Font baseFont = new Font("Arial", 30, FontStyle.Bold);
            System.Drawing.Font font = UserInterfaceHelper.ApplyAdditionalFontFactor(baseFont);
            System.Drawing.StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // The black text, drawn in a box shifted 5 px, gives a shadow behind the red text
            // drawn next.
            gg.DrawString(QUAVORIX.Translation.Trl.T("Please wait"), font, Brushes.Black, new Rectangle(5, 5, capturedImage.Width - 5, capturedImage.Height - 5), format);
            gg.DrawString(QUAVORIX.Translation.Trl.T("Please wait"), font, Brushes.Red, new Rectangle(0, 0, capturedImage.Width, capturedImage.Height), format);
            // The helper may return the same font object, so the base font is disposed separately
            // only when it differs, which avoids disposing one object twice.
            if (!ReferenceEquals(font, baseFont))
            {
                baseFont.Dispose();
            }
            font.Dispose();
            //Clean up
            gg.Flush();
            gg.Dispose();

            this.waitForm.BackgroundImage = capturedImage;
            this.waitForm.Show();
        }

        /// <summary>
        /// Does nothing when no wait form exists, so it can be called repeatedly.
        /// </summary>
        public void HideWaitWindow()
        {
            if (this.waitForm != null)
            {
                // The background is taken before the form is disposed, so the captured image can
                // be released after it.
                Image background = this.waitForm.BackgroundImage;
                this.waitForm.Close();
                this.waitForm.Dispose();
                if (background != null)
                {
                    background.Dispose();
                }
                this.waitForm = null;
            }
        }

        private Form waitForm;
        private InformationContainer infoContainer;

        #region IInformationReceiver Members

        /// <summary>
        /// The container's single-item update is passed to every layer.
        /// </summary>
        private void infoContainer_InformationUpdated(InterfaceInformation updatedInfo)
        {
            for (int i = 0; i < this.NumLayers; i++)
            {
                this.layers[i].UpdateInformation(updatedInfo);
            }
        }

        /// <summary>
        /// The container's full list is passed to every layer for a complete panel refresh.
        /// </summary>
        private void infoContainer_InformationRefreshAllInfoPanels(List<InterfaceInformation> listUpdatedInfo)
        {
            for (int i = 0; i < this.NumLayers; i++)
            {
                this.layers[i].RefreshAllInfoPanels(listUpdatedInfo);
            }
        }

        /// <summary>
        /// Triggers the container's refresh, which comes back through
        /// infoContainer_InformationRefreshAllInfoPanels.
        /// </summary>
        public void RefreshAllInfoPanels()
        {
            this.infoContainer.RefreshAllInfoPanels();
        }

        public void ResetInformationCache()
        {
            this.infoContainer.Reset();
        }

        /// <summary>
        /// Goes through the container, whose InformationUpdated event then reaches the layers.
        /// </summary>
        public void UpdateInformation(InterfaceInformation info)
        {
            this.infoContainer.UpdateInformation(info);
        }

        /// <summary>
        /// Sent straight to every layer, bypassing the container.
        /// </summary>
        public void InformationEvent(InformationEvents eventIdentifier, object param, byte[] imageOverride)
        {
            for (int i = 0; i < this.NumLayers; i++)
            {
                this.layers[i].InformationEvent(eventIdentifier, param, imageOverride);
            }
        }

        /// <summary>
        /// Writes both lines to the operator display of every layer that has one.
        /// </summary>
        void IDisplay.Display(string line1, string line2)
        {
            for (int i = 0; i < this.NumLayers; i++)
            {
                if (this.layers[i].GridOperatorDisplay != null)
                {
                    layers[i].GridOperatorDisplay.Display(line1, line2);
                }
            }
        }

        void IDisplay.Close()
        {

        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchKeyboardForm));
            this.SuspendLayout();
            // 
            // TouchKeyboardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(629, 470);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "TouchKeyboardForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "QUAVORIX FrontEnd";
            this.VisibleChanged += new System.EventHandler(this.TouchKeyboardForm_VisibleChanged);
            this.Move += new System.EventHandler(this.TouchKeyboardForm_Move);
            this.ResumeLayout(false);

        }

        void ISaleForm.Hide()
        {
            this.Hide();
        }

        void ISaleForm.Show()
        {
            base.Show();
        }
        #endregion
    }

}
