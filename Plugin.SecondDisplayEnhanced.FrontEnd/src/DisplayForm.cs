/*
 * Runs a borderless second-display window whose content is a PosButtonGrid2 layer, which it can
 * cover with full-size logout or idle info panels showing distribution sets. SetupForm runs on the
 * UI thread and rebuilds the grid. It registers the grid's list controls and the form itself with
 * BL through CoordinEvent, then creates, refreshes or removes the two overlay panels according to
 * the display record. Information pushed in through IInformationReceiver goes through an
 * InformationContainer, whose events forward it to the current grid. SwitchLogoutPanelExt and
 * SwitchIdlePanel change visibility only on state transitions, tracked in nullable previous-status
 * fields. They change nothing on screen until SetupForm has created the matching overlay panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.DataClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Drawing.Imaging;

namespace Plugin.SecondDisplayEnhanced.FrontEnd
{
    public partial class DisplayForm : Form, IPosButtonGrid2Container, IInformationReceiver
    {
        /// <summary>
        /// Set by SetupForm and used for every CoordinEvent call; it stays null until then, which
        /// is why FormClosing checks it.
        /// </summary>
        private BLogic BL;
        private PosButtonGrid2 panel;
        /// <summary>
        /// Lets REGISTERINFORECEIVER be sent only once, although SetupForm may run many times.
        /// </summary>
        private bool registerdInfoReceiver;
        private PosInfoPanel logoutPanel;
        private PosInfoPanel idlePanel;
        /// <summary>
        /// Copied from the display record on each SetupForm; nothing in this class reads it.
        /// </summary>
        public int IdleTimeout;
        /// <summary>
        /// Created once in the constructor. It is reset on every rebuild and whenever the grid asks
        /// through ResetInformationCache.
        /// </summary>
        private InformationContainer infoContainer;
        /// <summary>
        /// Last logged-in state that SwitchLogoutPanelExt applied. Null means none yet, so the next
        /// call applies whatever it receives; SetupForm sets it back to null when it configures a
        /// logout panel.
        /// </summary>
        private bool? previousLoggedStatus = null;
        /// <summary>
        /// True when the last applied logged-in state came from a call marshalled onto the UI
        /// thread (isInvoked); the drop rule in SwitchLogoutPanelExt reads it.
        /// </summary>
        private bool previousLoggedStatusInvoked;
        /// <summary>
        /// Last idle state applied; null forces the next SwitchIdlePanel to act. A logout switch
        /// sets it to false so that a later idle=true counts as a change again.
        /// </summary>
        private bool? previousIdleStatus = null;

        private delegate void SetupFormDelegate(BLogic BL, DbSecondDisplay secondDisplayData, DbSecondDisplayParameter displayParams, DbEnhancedKey[] keys, DbTillInfoText[] displayInfoPanels, DbInfoTextDetail[] infoTextDetails, DbTillGraphicControl[] graphicControls);
        /// <summary>
        /// Passed to SetupLayer, so it must be set before SetupForm for the layout to use it.
        /// </summary>
        public UserInterfaceHelper.ScreenAspectRatios AspectRatio = UserInterfaceHelper.ScreenAspectRatios.Ratio4to3;

        /// <summary>
        /// The container's handlers are attached only here; SetupForm just resets the container, so
        /// they stay attached across grid rebuilds.
        /// </summary>
        public DisplayForm()
        {
            InitializeComponent();
            infoContainer = new InformationContainer();
            infoContainer.InformationUpdated += new InformationContainer.InformationUpdatedEvent(infoContainer_InformationUpdated);
            infoContainer.InformationRefreshAllInfoPanels += new InformationContainer.InformationRefreshAllInfoPanelsEvent(infoContainer_InformationRefreshAllInfoPanels);
        }

        public void SetupForm(BLogic BL, DbSecondDisplay secondDisplayData, DbSecondDisplayParameter displayParams, DbEnhancedKey[] keys, DbTillInfoText[] displayInfoPanels, DbInfoTextDetail[] infoTextDetails, DbTillGraphicControl[] graphicControls)
        {
            // Stored before the thread check, so the marshalled re-entry stores the same value
            // again.
            this.BL = BL;

            if (InvokeRequired)
            {
                Invoke(new SetupFormDelegate(SetupForm), new object[] { BL, secondDisplayData, displayParams, keys, displayInfoPanels, infoTextDetails, graphicControls });
                return;
            }

            // The old grid's list box and operator display are unregistered with
            // DESTROYOPERATORDISPLAY before disposal, so BL stops using controls that are about to
            // be freed. This mirrors the CREATEOPERATORDISPLAY calls below.
            if (panel != null)
            {
                if (panel.GridListBox != null)
                {
                    BL.CoordinEvent(BLogic.BLogicEvents.DESTROYOPERATORDISPLAY, panel.GridListBox);
                }
                if (panel.GridOperatorDisplay != null)
                {
                    BL.CoordinEvent(BLogic.BLogicEvents.DESTROYOPERATORDISPLAY, panel.GridOperatorDisplay);
                }
                Controls.Remove(panel);
                panel.Dispose();
                panel = null;
            }
            panel = new PosButtonGrid2(this);
            // Cleared together with the grid replacement, so the new grid starts from an empty
            // information cache.
            infoContainer.Reset();

            panel.Location = new Point(0, 0);
            panel.Size = new Size(Width, Height);
            // Distribution-set requests from the grid's own info panels go through the same
            // INFOPANELREFRESH path as the overlay panels.
            panel.OnDistributionSetNeeded += new PosButtonGrid2.DistributionSetNeededEvent(panel_OnDistributionSetNeeded);
            panel.InfoPanelInitialized += new EventHandler(panel_InfoPanelInitialized);


            panel.SetupLayer(AspectRatio, panel.Size, true, displayParams, keys, displayInfoPanels, infoTextDetails, graphicControls, null);

            // Registration happens only after SetupLayer has built the layer, with the same null
            // checks as the teardown above.
            if (panel.GridListBox != null)
            {
                BL.CoordinEvent(BLogic.BLogicEvents.CREATEOPERATORDISPLAY, panel.GridListBox);
            }
            if (panel.GridOperatorDisplay != null)
            {
                BL.CoordinEvent(BLogic.BLogicEvents.CREATEOPERATORDISPLAY, panel.GridOperatorDisplay);
            }
            Controls.Add(panel);

            if (!registerdInfoReceiver)
            {
                BL.CoordinEvent(BLogic.BLogicEvents.REGISTERINFORECEIVER, this);
                registerdInfoReceiver = true;
            }

            // Without a logout or idle set the background is not redrawn; for example, with both
            // ids 0 the previous BackgroundImage stays.
            if (secondDisplayData.LogoutDistributionSetID != 0 || secondDisplayData.IdleDistributionSetID != 0)
            {
                SetupBackground(displayParams);
            }
            // The panel is created once and reused; each call only updates its distribution set,
            // hides it and asks BL to refresh its content. SwitchLogoutPanelExt later makes it
            // visible.
            if (secondDisplayData.LogoutDistributionSetID != 0)
            {
                previousLoggedStatus = null;
                if (logoutPanel == null)
                {
                    logoutPanel = new PosInfoPanel();
                    logoutPanel.BackColor = Color.Transparent;
                    logoutPanel.Parent = this;
                    logoutPanel.Location = new Point(0, 0);
                    logoutPanel.Size = new Size(Width, Height);
                    logoutPanel.FunctionCode = (int)InfoPanelFunctions.DistributionFiles;
                    Controls.Add(logoutPanel);
                }
                logoutPanel.FunctionParameter = secondDisplayData.LogoutDistributionSetID;
                logoutPanel.Visible = false;
                BL.CoordinEvent(BLogic.BLogicEvents.INFOPANELREFRESH, logoutPanel, secondDisplayData.LogoutDistributionSetID);
            }
            else
            {
                // Without a logout set the panel is disposed; SwitchLogoutPanelExt then records
                // the state but returns before touching visibility.
                if (logoutPanel != null)
                {
                    Controls.Remove(logoutPanel);
                    logoutPanel.Dispose();
                }
                logoutPanel = null;
            }
            IdleTimeout = secondDisplayData.IdleTimeout;
            // Both conditions are needed; for example, set id 5 with timeout 0 removes any
            // existing idle panel.
            if (secondDisplayData.IdleDistributionSetID != 0 && secondDisplayData.IdleTimeout > 0)
            {
                previousIdleStatus = null;
                if (idlePanel == null)
                {
                    idlePanel = new PosInfoPanel();
                    idlePanel.BackColor = Color.Transparent;
                    idlePanel.Parent = this;
                    idlePanel.Location = new Point(0, 0);
                    idlePanel.Size = new Size(Width, Height);
                    idlePanel.FunctionCode = (int)InfoPanelFunctions.DistributionFiles;
                    Controls.Add(idlePanel);
                }
                idlePanel.FunctionParameter = secondDisplayData.IdleDistributionSetID;
                idlePanel.Visible = false;
                BL.CoordinEvent(BLogic.BLogicEvents.INFOPANELREFRESH, idlePanel, secondDisplayData.IdleDistributionSetID);
            }
            else
            {
                if (idlePanel != null)
                {
                    Controls.Remove(idlePanel);
                    idlePanel.Dispose();
                }
                idlePanel = null;
            }
        }

        /// <summary>
        /// Draws a form-sized bitmap with a background colour, gradient or the system control
        /// colour, then draws the optional image over it. It installs the bitmap as BackgroundImage
        /// and disposes the previous one.
        /// </summary>
        private void SetupBackground(DbGenericLayerParameter layerParams)
        {
            Bitmap b = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(b);
            // -1 stands for "no colour", and that is also the value used when there are no
            // parameters.
            int color1 = layerParams == null ? -1 : layerParams.BackgroundColor1;
            if (QUAVORIX.FrontEnd.UserInterface.SkinHelper.BackgroundColor1 != null)
            {
                // A skin colour replaces the layer colour only for till or popup layer parameters
                // that have ApplySkin set.
                if ((layerParams is DbTillLayerParameter && ((DbTillLayerParameter)layerParams).ApplySkin) ||
                    (layerParams is DbPopupLayerParameter && ((DbPopupLayerParameter)layerParams).ApplySkin))
                {
                    color1 = QUAVORIX.FrontEnd.UserInterface.SkinHelper.BackgroundColor1.Value;
                }
            }
            int color2 = layerParams == null ? -1 : layerParams.BackgroundColor2;
            if (QUAVORIX.FrontEnd.UserInterface.SkinHelper.BackgroundColor2 != null)
            {
                if ((layerParams is DbTillLayerParameter && ((DbTillLayerParameter)layerParams).ApplySkin) ||
                    (layerParams is DbPopupLayerParameter && ((DbPopupLayerParameter)layerParams).ApplySkin))
                {
                    color2 = QUAVORIX.FrontEnd.UserInterface.SkinHelper.BackgroundColor2.Value;
                }
            }
            // With no image and no first colour the system colour is used; a second colour alone
            // is then ignored.
            if (layerParams == null || (layerParams.BitmapFile == null  && color1 == -1))
            {
                g.Clear(SystemColors.Control);
            }
            else
            {
                Bitmap bmpImg = null;

                if (layerParams.BitmapFile != null)
                {
                    bmpImg = ControlHelper.ByteArrayToBitmap(layerParams.BitmapFile, layerParams.IconTransparent);
                }                                                               

                if(color1 == -1)
                {
                    g.Clear(SystemColors.Control);
                }
                else
                {
                    // With no second colour the fill is solid; otherwise a gradient runs from the
                    // top-left corner to the bottom-right corner.
                    if (color2 == -1)
                    {
                        g.Clear(AttributeHelper.GetColor(color1));
                    }
                    else
                    {
                        Color color1Color = AttributeHelper.GetColor(color1);
                        Color color2Color = AttributeHelper.GetColor(color2);                                
                        using (System.Drawing.Drawing2D.LinearGradientBrush bgBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(b.Width, b.Height), color1Color, color2Color ))   
                        {
                            g.FillRectangle(bgBrush, 0, 0, b.Width, b.Height); 
                        } 
                    }                 
                }

                if (bmpImg != null)
                {
                    Size displaySize;
                    if (layerParams.BitmapPosition == DbGenericLayerParameter.BitmapPositions.FitToWindow)
                    {
                        displaySize = b.Size;
                    }
                    else
                    {
                        displaySize = bmpImg.Size;
                    }

                    // The image is shrunk keeping its aspect ratio, using integer division.
                    // Example: a 1000x500 image on an 800x600 form becomes 800 wide and
                    // 500*800/1000 = 400 high, which already fits the height.
                    if (displaySize.Width > b.Width)
                    {
                        displaySize.Height = displaySize.Height * b.Width / displaySize.Width;
                        displaySize.Width = b.Width;
                    }
                    if (displaySize.Height > b.Height)
                    {
                        displaySize.Width = displaySize.Width * b.Height / displaySize.Height;
                        displaySize.Height = b.Height;
                    }

                    Point position;
                    // FitToWindow and Tile fall through to (0,0): FitToWindow already spans the
                    // bitmap, and Tile uses its own drawing path below.
                    switch (layerParams.BitmapPosition)
                    {
                        case DbGenericLayerParameter.BitmapPositions.TopLeft:
                            position = new Point(0, 0);
                            break;
                        case DbGenericLayerParameter.BitmapPositions.TopRight:
                            position = new Point(b.Width - displaySize.Width, 0);
                            break;
                        case DbGenericLayerParameter.BitmapPositions.BottomRight:
                            position = new Point(b.Width - displaySize.Width,
                                b.Height - displaySize.Height);
                            break;
                        case DbGenericLayerParameter.BitmapPositions.BottomLeft:
                            position = new Point(0, b.Height - displaySize.Height);
                            break;
                        case DbGenericLayerParameter.BitmapPositions.Center:
                            position = new Point((b.Width - displaySize.Width) / 2,
                                (b.Height - displaySize.Height) / 2);
                            break;
                        default:
                            position = new Point(0, 0);
                            break;
                    }

                    // A source rectangle the size of the form, drawn with the Tile wrap mode,
                    // makes GDI+ repeat the image over every pixel beyond its own size.
                    if (layerParams.BitmapPosition == DbGenericLayerParameter.BitmapPositions.Tile)
                    {
                        ImageAttributes imgattr = new ImageAttributes();
                        imgattr.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);

                        g.DrawImage(bmpImg, new Rectangle(0, 0, b.Width, b.Height),
                            0, 0, b.Width, b.Height, GraphicsUnit.Pixel, imgattr);
                        imgattr.Dispose();
                    }
                    else
                    {
                        g.DrawImage(bmpImg, new Rectangle(position, displaySize),
                            new Rectangle(0, 0, bmpImg.Width, bmpImg.Height), GraphicsUnit.Pixel);
                    }
                    bmpImg.Dispose();
                }
            }
            g.Dispose();
            // The new image is assigned before the old one is disposed, so the form never holds a
            // disposed background.
            Image oldBackground = BackgroundImage;
            BackgroundImage = b; 
            if (oldBackground != null)
            {
                oldBackground.Dispose();
            }
        }
        
        private void panel_OnDistributionSetNeeded(PosInfoPanel panel, int distributionSetID)
        {
            BL.CoordinEvent(BLogic.BLogicEvents.INFOPANELREFRESH, panel, distributionSetID);
        }

        private void panel_InfoPanelInitialized(object sender, EventArgs e)
        {
            BL.PM.InfoPanelInitialized(sender, e);
        }

        #region IInformationReceiver Members

        public void Clean()
        {            
        }

        /// <summary>
        /// Returns null when no grid exists yet or the grid has no list box.
        /// </summary>
        public PosListBox ListBox
        {
            get { if (panel != null && panel.GridListBox != null) {                
                    return panel.GridListBox;
                }
                return null;
            }
        }

        public void ListClick(IPosButtonGrid raisingGrid, PosListBoxItem item)
        {
        }

        public void ListScroll(ListBoxScrollDirection direction)
        {
        }

        public void ListSwipe(IPosButtonGrid sender, PosListBoxItem item, SwipeDirection direction)
        {
        }

        /// <summary>
        /// Raised by infoContainer; it does nothing when there is no grid to forward to.
        /// </summary>
        void infoContainer_InformationUpdated(InterfaceInformation updatedInfo)
        {
            if (panel != null)
            {
                panel.UpdateInformation(updatedInfo);
            }
        }

        void infoContainer_InformationRefreshAllInfoPanels(List<InterfaceInformation> listUpdatedInfo)
        {
            if (panel != null)
            {
                panel.RefreshAllInfoPanels(listUpdatedInfo);
            }
        }

        public void RefreshAllInfoPanels()
        {
            infoContainer.RefreshAllInfoPanels();
        }

        /// <summary>
        /// The container raises InformationUpdated, which reaches the grid through the handler
        /// above.
        /// </summary>
        public void UpdateInformation(InterfaceInformation info)
        {
            infoContainer.UpdateInformation(info);
        }

        /// <summary>
        /// Unlike updates, events go straight to the grid without passing through the container.
        /// </summary>
        public void InformationEvent(InformationEvents eventIdentifier, object param, byte[] imageOverride)
        {
            if (panel != null)
            {
                panel.InformationEvent(eventIdentifier, param, imageOverride);
            }
        }
        #endregion

        /// <summary>
        /// Balances the one-time registration in SetupForm; BL is null only if SetupForm never ran.
        /// </summary>
        private void DisplayForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (BL != null)
            {
                BL.CoordinEvent(BLogic.BLogicEvents.UNREGISTERINFORECEIVER, this);
            }
        }

        #region IPosButtonGrid2Container Members

        public void ResetInformationCache()
        {
            infoContainer.Reset();
        }

        #endregion

        private delegate void SwitchPanelDelegate(bool loggedin);
        private delegate void SwitchPanelDelegateExt(bool loggedin, bool isInvoked);

        /// <summary>
        /// A direct call counts as not marshalled; on the UI thread it is treated as the logout
        /// event that the rule below protects.
        /// </summary>
        public void SwitchLogoutPanel(bool loggedin)
        {
            SwitchLogoutPanelExt(loggedin, false);
        }

        /// <summary>
        /// isInvoked is true only when this call was marshalled from another thread. A marshalled
        /// logged-in call is dropped when the last state applied was a logged-out call that was not
        /// marshalled (a logout event), as the check below shows.
        /// </summary>
        public void SwitchLogoutPanelExt(bool loggedin, bool isInvoked)
        {            
            // The check sits before the thread test, so it judges only the re-entered call on the
            // UI thread. Example: a UI-thread call with false records false and not invoked. A
            // later background call with true re-enters with isInvoked true and returns here, so
            // the logout panel stays. If the false had also come marshalled, the true would be
            // applied.
            if (!InvokeRequired && isInvoked && previousLoggedStatus != null && previousLoggedStatus.Value == false && !previousLoggedStatusInvoked && loggedin == true)
            {
                //sometimes the periodic check lags behind the logout event, we store the last state in previousLoggedStatus and
                //ignore its later login after a logout event (the login ending a pause it applied still goes through)
                return;
            }                

            if (InvokeRequired)
            {
                Invoke(new SwitchPanelDelegateExt(SwitchLogoutPanelExt), new object[] { loggedin, true });
                return;
            }

            // Repeated calls with the same state do nothing, so visibility is only changed on
            // transitions; a logout event repeating the state marks it as set by the event.
            if (previousLoggedStatus != null && previousLoggedStatus.Value == loggedin)
            {
                // The &= keeps the flag true only while every repeat was marshalled; one
                // unmarshalled repeat clears it.
                previousLoggedStatusInvoked &= isInvoked;
                return;
            }
            else
            {
                previousLoggedStatus = loggedin;
                previousLoggedStatusInvoked = isInvoked;
            }

            // The state above is recorded even without a logout panel.
            if (logoutPanel == null)
            {
                return;
            }

            previousIdleStatus = false; //we want to show idle in x secs again for the next screensaver scenario

            if (idlePanel != null)
            {
                idlePanel.Visible = false; //fallback if IdleTimeout configured incorrectly
            }

            // When logged in the grid shows; when logged out the logout panel covers the form and
            // the grid is hidden.
            if (loggedin == true)
            {
                logoutPanel.Visible = false;
                panel.Visible = true;
            }
            else
            {
                logoutPanel.Visible = true;
                panel.Visible = false;
            }
        }

        /// <summary>
        /// Marshals to the UI thread and acts only on transitions, like the logout switch, but with
        /// no rule about marshalled calls.
        /// </summary>
        public void SwitchIdlePanel(bool idle)
        {
            if (InvokeRequired)
            {
                Invoke(new SwitchPanelDelegate(SwitchIdlePanel), new object[] { idle });
                return;
            }
            if (previousIdleStatus != null && previousIdleStatus.Value == idle)
            {
                return;
            }
            else
            {
                previousIdleStatus = idle;
            }
            // There is no idle panel when no idle set exists or IdleTimeout is 0 or below; the
            // state is still recorded.
            if (idlePanel == null)
            {
                return;
            }
            // Only the idle panel and the grid are toggled here; the logout panel is left as it
            // is.
            if (idle == true)
            {
                idlePanel.Visible = true;
                panel.Visible = false;
            }
            else
            {
                idlePanel.Visible = false;
                panel.Visible = true;
            }
        }
    }
}
