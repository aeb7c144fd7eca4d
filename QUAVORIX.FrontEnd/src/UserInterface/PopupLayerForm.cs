/*
 * Hosts one button grid per configured popup layer in a single window and shows one layer at a
 * time. SetupLayer builds a grid and appends it, its layer record and an optional result handler
 * to three lists that share one index. ShowLayer finds a layer by ID, sizes and places the window,
 * pushes the request onto a stack of open layers and shows the window either modally or
 * modelessly. Key clicks from the grids reach PanelsKeyClick, which pops the stack, reshows the
 * layer beneath and forwards keys through Event. ClearAllLayers waits until no layer is open
 * before it disposes the grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using System.Diagnostics;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.SharedClasses;
using System.Drawing;
using MouseButtons = System.Windows.Forms.MouseButtons;
using System.Collections.Concurrent;
using System.ComponentModel;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface
{
  public class PopupLayerForm : Form, IPopupLayerForm, IPosButtonGrid2Container, IInformationReceiver, IObjectResult
  {
		#region IObjectResult Members
		/// <summary>
		/// Passes the object to the result handler of the layer ShowLayer last selected. It returns
		/// false when that index is past the list or the handler is null. The list object is also
		/// the lock for all three parallel lists.
		/// </summary>
		bool IObjectResult.AcceptObject(object o)
		{
			lock (this.objResultImplementations)
			{
				return (this.currentLayerIndex < this.objResultImplementations.Count) && (this.objResultImplementations[this.currentLayerIndex] != null) ?
					this.objResultImplementations[this.currentLayerIndex].AcceptObject(o) :
					false;
			}
		}

		/// <summary>
		/// Reads the current layer's handler result, or null when the index is past the list or no
		/// handler was given for that layer.
		/// </summary>
		object IObjectResult.ObjectResult
		{
			get
			{

				lock (this.objResultImplementations)
				{
					return (this.currentLayerIndex < this.objResultImplementations.Count) && (this.objResultImplementations[this.currentLayerIndex] != null) ?
						this.objResultImplementations[this.currentLayerIndex].ObjectResult :
						null;
				}
			}
			// A value is stored only when the current layer has a handler. When the form is not
			// modal, the handler's result is read back as KeyData. A non-zero function code is
			// then treated like a key click on the grid.
			set
			{
				lock (this.objResultImplementations)
				{
					if ((this.currentLayerIndex < this.objResultImplementations.Count) && (this.objResultImplementations[this.currentLayerIndex] != null))
					{
						this.objResultImplementations[this.currentLayerIndex].ObjectResult = value;
						//a modal layer is closed after assigning an object
						if (Modal)
							this.CloseCurrentLayer();
						else
						{
							KeyData kRes = (KeyData)((IObjectResult)this).ObjectResult;
							if (kRes.FunctionCode != 0)
								this.PanelsKeyClick(kRes);
						}
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Outlet for user actions and lifecycle notices: key presses, list and info-panel clicks,
		/// control registration and the show-finished signal.
		/// </summary>
		public event PopupUserEvent Event;
		public event PaintEventHandler AfterKeyPaint;
		public event Action<int?, int?, object> AfterControlCreated;
		/// <summary>
		/// Public delegate field rather than an event; each grid's request is forwarded to it by
		/// panel_OnDistributionSetNeeded.
		/// </summary>
		public PosButtonGrid2.DistributionSetNeededEvent OnDistributionSetNeeded;
		public event EventHandler InfoPanelInitialized;
		/// <summary>
		/// Constructor
		/// </summary>
		public PopupLayerForm()
		{
      InitializeComponent();

			// Information updates pass through this container, whose events fan out to every grid.
			this.infoContainer = new InformationContainer();
			this.infoContainer.InformationUpdated += new InformationContainer.InformationUpdatedEvent(infoContainer_InformationUpdated);
			this.infoContainer.InformationRefreshAllInfoPanels += new InformationContainer.InformationRefreshAllInfoPanelsEvent(infoContainer_InformationRefreshAllInfoPanels);
			// The result list must exist first because it is the lock object that guards all three
			// parallel lists.
			this.objResultImplementations = new List<IObjectResult>();
			lock (objResultImplementations)
			{
				this.panels = new List<IPosButtonGrid>();
				this.popupLayers = new List<DbPopupLayer>();
			}
			this.openLayers = new Stack<PopupLayerParameters>();
    }
		#region Initialisierung
		private void InitializeComponent()
		{
			this.lblPopupName = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblPopupName
			// 
			this.lblPopupName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPopupName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblPopupName.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPopupName.Location = new System.Drawing.Point(2, 2);
			this.lblPopupName.Name = "lblPopupName";
			this.lblPopupName.Size = new System.Drawing.Size(627, 35);
			this.lblPopupName.TabIndex = 0;
			this.lblPopupName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PopupLayerForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 472);
			this.ControlBox = false;
			this.Controls.Add(this.lblPopupName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PopupLayerForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopupLayerForm_Closing);
			this.VisibleChanged += new System.EventHandler(this.PopupLayerForm_VisibleChanged);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Clears all resources used by this object
		/// </summary>
		public void ClearAllLayers()
		{
			// Disposing grids while a layer is open would pull the visible grid away. The clear is
			// instead flagged and retried by CloseCurrentLayer or PanelsKeyClick once the stack
			// empties.
			if (this.openLayers.Count == 0)
			{
				for (int i = 0; i < this.panels.Count; i++)
				{
					Control pnl = (Control)this.panels[i];
					if (pnl is PosButtonGrid2)
					{
						// These controls were registered through Event in SetupLayer, so they are
						// unregistered before the grid is disposed.
						if (((PosButtonGrid2)pnl).GridListBox != null)
							this.Event(PopupUserEvents.UnregisterExtraControl, ((PosButtonGrid2)pnl).GridListBox);
						if (((PosButtonGrid2)pnl).GridOperatorDisplay != null)
							this.Event(PopupUserEvents.UnregisterOperatorDisplay, ((PosButtonGrid2)pnl).GridOperatorDisplay);
					}
					this.Controls.Remove(pnl);
					pnl.Dispose();
				}
				this.panels.Clear();
				this.popupLayers.Clear();
				// All three lists are cleared together so that their indices stay aligned.
				this.objResultImplementations.Clear();
				this.clearLayersPending = false;
			}
			else
				this.clearLayersPending = true;
		}

		/// <summary>
		/// The setter discards the value.
		/// </summary>
		public bool Training
		{
			set
			{}
		}

		/// <summary>
		/// Linear search by ID; with duplicate IDs the first layer wins, and null means no such
		/// layer.
		/// </summary>
		private DbPopupLayer GetLayer(int layerID)
		{
			for (int i = 0; i < this.popupLayers.Count; i++)
			{
				if (this.popupLayers[i].ID == layerID)
					return this.popupLayers[i];
			}
			return null;
		}
		public bool IsLayerDefined(int layerID)
		{
			return this.GetLayer(layerID) != null;
		}
		/// <summary>
		/// Copies only the description, and only to the first layer with a matching ID; an unknown
		/// ID changes nothing.
		/// </summary>
		public void SetLayerData(DbPopupLayer layer)
		{
			foreach (DbPopupLayer l in this.popupLayers)
			{
				if (l.ID == layer.ID)
				{
					l.Description = layer.Description;
					break;
				}
			}
		}

		/// <summary>
		/// The call is skipped when the language matches the last one applied, unless forced.
		/// previousLanguageID starts at 0, so an unforced first call with ID 0 does nothing.
		/// </summary>
		public void TranslateKeys(int languageID, bool force)
		{
			if (!force && (languageID == this.previousLanguageID)) return;
			for (int i = 0; i < this.panels.Count; i++)
			{
				this.panels[i].TranslateKeys(languageID);
			}
			this.previousLanguageID = languageID;
		}

		/// <summary>
		/// Hides the window and drops the whole stack; nothing is raised when no layer was open.
		/// </summary>
		public void CloseAllPopups()
		{
			if (this.openLayers.Count > 0)
			{
				this.Visible = false;
				this.openLayers.Clear();
				this.Event(PopupUserEvents.PopupForm_ShowFinished, false);
			}
		}

		/// <summary>
		/// Pops the top layer and then pops the one beneath before reshowing it, because ShowLayer
		/// pushes it again. In a modal window the reshow is left to ShowLayer after ShowDialog
		/// returns.
		/// </summary>
		public void CloseCurrentLayer()
		{
			this.Visible = false;
			if (this.openLayers.Count > 0)
				this.openLayers.Pop();
			if (this.openLayers.Count > 0)
			{
				if (!this.Modal)
					ShowLayer(this.openLayers.Pop());
			}
			else
				this.Event(PopupUserEvents.PopupForm_ShowFinished, false);
			// ClearAllLayers checks the stack again itself, so the flag stays set while any layer
			// remains open.
			if (this.clearLayersPending)
				this.ClearAllLayers();
		}

    public void SetupLayer(DbPopupLayer layer, DbPopupLayerParameter popupParams,
      DbEnhancedKey[] keys, DbTillInfoText[] popupInfoPanels, DbInfoTextDetail[] infoTextDetails, DbTillGraphicControl[] popupGraphicControls, int languageID, DbTillAbcArea[] popupAbcAreas = null, IObjectResult myObjectResultImplementation = null)
    {
			PosButtonGrid2 panel = new PosButtonGrid2(this, null, layer.ID);
      panel.Tag = layer;
      panel.Location = new System.Drawing.Point(0, 0);
      panel.Size = new Size(UserInterfaceHelper.ApplicationArea.Width, UserInterfaceHelper.ApplicationArea.Height);
      if (!layer.FullScreen)
      {
        // Half the gap between outer and client width is taken as one border's thickness. For
        // example, a width of 640 with a client width of 632 takes 4 px off both the grid's width
        // and its height.
        int maxFrameBorderWidth = (this.Width - this.ClientSize.Width) / 2; //Form-Border usually is a 3D-Border
        panel.Size = new Size(panel.Width - maxFrameBorderWidth, panel.Height - maxFrameBorderWidth);
      }
      if (layer.ShowTitle)
      {
        // The label ends at 37 (top 2 plus height 35), so the grid starts at 39 and loses 39 px of
        // height.
        panel.Top = this.lblPopupName.Bottom + 2;
        panel.Height -= this.lblPopupName.Bottom + 2;
      }
			panel.OnDistributionSetNeeded += this.panel_OnDistributionSetNeeded;
			panel.InfoPanelInitialized += new EventHandler(this.InfoPanel_Initialized);
      // Any aspect ratio other than 16:9 is mapped to 4:3.
      panel.SetupLayer(
        layer.AspectRatio == AspectRatios.Ratio16to9 ? UserInterfaceHelper.ScreenAspectRatios.Ratio16to9 : UserInterfaceHelper.ScreenAspectRatios.Ratio4to3, panel.Size, popupParams, keys, popupInfoPanels, infoTextDetails, popupGraphicControls, popupAbcAreas
        );
			if (panel.GridListBox != null)
				this.Event(PopupUserEvents.RegisterExtraControl, panel.GridListBox);
			if (panel.GridOperatorDisplay != null)
				this.Event(PopupUserEvents.RegisterOperatorDisplay, panel.GridOperatorDisplay);
			panel.KeyClick += new QUAVORIX.FrontEnd.SharedClasses.PosButtonGrid2.ClickEvent(this.PanelsKeyClick);
			panel.AfterKeyPaint += this.PanelsKeyPaint;
			panel.AfterControlCreated += new Action<int?, int?, object>(this.PanelsControlCreated);
			panel.PanelClick += new PosButtonGrid2.PanelClickEvent(this.InfoPanelClick);
      if (!layer.FullScreen)
        panel.ResizePanel();
			// Appended under the lock at the same index. A null handler is allowed; the
			// IObjectResult members then return false or null for this layer.
			lock (this.objResultImplementations)
			{
				this.panels.Add(panel);
				this.popupLayers.Add(layer);
				this.objResultImplementations.Add(myObjectResultImplementation);
			}
			panel.TranslateKeys(languageID);
			this.Controls.Add(panel);
    }
		/// <summary>
		/// Re-lays every PosButtonGrid2 for a new area. Grids whose Tag is not a DbPopupLayer get a
		/// null aspect ratio.
		/// </summary>
		internal void ChangeAbcArea(DbAbc abc, int abcAreaID)
		{
			//make sure nothing changes in the meantime, i.e.adding/removing controls!
			this.SuspendLayout();
			try
			{
				//change craeteded grids
				foreach (IPosButtonGrid pnl in this.panels)
				{
					PosButtonGrid2 p = pnl as PosButtonGrid2;
					if (p != null)
					{
						DbPopupLayer lyr = p.Tag as DbPopupLayer;
						p.ChangeAbcArea(lyr == null ? null : (lyr.AspectRatio == AspectRatios.Ratio16to9 ? UserInterfaceHelper.ScreenAspectRatios.Ratio16to9 : UserInterfaceHelper.ScreenAspectRatios.Ratio4to3), 
							p.Size, abc, abcAreaID);
					}
				}
			}
			finally
			{ this.ResumeLayout(); }

		}

		void panel_OnDistributionSetNeeded(PosInfoPanel panel, int distributionSetID)
		{
			if (this.OnDistributionSetNeeded != null)
				this.OnDistributionSetNeeded(panel, distributionSetID);
		}
    #endregion

    #region runtime
    /// <summary>
    /// Returns the key that ended a modal layer, and null for modeless showing, unknown IDs or
    /// layers without visible buttons.
    /// </summary>
    public KeyData ShowLayer(PopupLayerParameters param)
    {
      KeyData retVal = null;
      // Every grid is hidden first so that only the matched one ends up visible.
      this.Hide();
      for (int i = 0; i < this.panels.Count; i++)
        this.panels[i].SetVisible(false);
      for (int z = 0; z < this.popupLayers.Count; z++)
      {
        DbPopupLayer layer = this.popupLayers[z];
        if (layer.ID == param.LayerID)
        {
          IPosButtonGrid panel = this.panels[z];
          panel.SetVisible(true);
					// This index selects which result handler the IObjectResult members use.
					this.currentLayerIndex = z;
          if (panel is PosButtonGrid2)
          {
            this.lblPopupName.Visible = layer.ShowTitle;
          }
          else
            this.lblPopupName.Visible = true;
          string sLayerName = layer.Description;
          // For example, "Table 5" with a layer named "Drinks" gives the title "Table 5 - Drinks".
          if (!string.IsNullOrEmpty(param.AdditionaloptionalDescription))
            sLayerName = param.AdditionaloptionalDescription + " - " + sLayerName;
          this.lblPopupName.Text = sLayerName;
          Rectangle r = ((Control)panel).Bounds;
          PosButtonGrid2 pl = panel as PosButtonGrid2;
          if ((pl != null) && (pl.Tag != null) && (pl.Tag is DbPopupLayer) && (((DbPopupLayer)pl.Tag).FullScreen))
            this.FormBorderStyle = FormBorderStyle.None;
          else
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
          // With a title shown, the client height is the grid height plus 39.
          this.ClientSize = new Size(r.Width, r.Height + (layer.ShowTitle ? this.lblPopupName.Bottom + 2 : 0));
          // PosX and PosY are percentages of the application area, and half the window size is
          // added. For example, PosX 10 on a 1000 px area with a 400 px window gives X = 100 + 200
          // = 300. A negative coordinate leaves the mouse position unchanged and passes true to
          // CenterWindowByMouse.
          if ((layer.PosX >= 0) && (layer.PosY >= 0))
          {
            UserInterfaceHelper.MousePosition.X = (layer.PosX * UserInterfaceHelper.ApplicationArea.Width) / 100 + this.Width / 2;
            UserInterfaceHelper.MousePosition.Y = (layer.PosY * UserInterfaceHelper.ApplicationArea.Height) / 100 + this.Height / 2;
          }
          UserInterfaceHelper.CenterWindowByMouse(this, (layer.PosX < 0) || (layer.PosY < 0));
          // ShownKeys takes precedence over HiddenKeys; with neither set, an empty filter is
          // passed to hide nothing.
          if (param.ShownKeys != null)
            panel.ShowButtonsWithFunction(param.ShownKeys);
          else if (param.HiddenKeys != null)
            panel.HideButtonsWithFunction(param.HiddenKeys);
          else
            panel.HideButtonsWithFunction(new PopupLayerKeyFilter[0]);
          // True is passed when either the layer or the request is modal.
          this.Event(PopupUserEvents.PopupForm_ShowFinished, layer.ModalWindow || param.Modal);
          // The request is pushed before the empty check so that CloseCurrentLayer pops this very
          // entry.
          this.openLayers.Push(param);
          // A layer with no visible buttons is never shown, so it is closed again at once.
          if (panel.VisibleButtonsCount() == 0)
          {
            this.CloseCurrentLayer();
            return null;
          }
          if (param.Modal)
          {
            // macroLevel counts the modal dialogs that are open during a macro; PanelsKeyClick
            // uses it to decide which keys close or get forwarded.
            if (param.MacroRunning)
              this.macroLevel++;
            try
            {
              this.ShowDialog();
              // A key stored by PanelsKeyClick wins; otherwise the current handler's result is
              // used if it is a KeyData. The stored key is then reset for the next dialog.
              retVal = this.modalKey == null ? ((IObjectResult)this).ObjectResult as KeyData : this.modalKey;
              this.modalKey = null;
              // After the dialog ends, the layer beneath is popped and reshown, and ShowLayer
              // pushes it again.
              if (this.openLayers.Count > 0)
                ShowLayer(this.openLayers.Pop());
            }
            catch (InvalidOperationException ex)
            {
              // ShowDialog raises this, for example, when the form is already visible; retVal then
              // stays null.
              QUAVORIX.Debug.Trace.LogException(ex, false);
            }
            if (param.MacroRunning)
              this.macroLevel--;
          }
          else
            this.Show();
          // Only the first layer with a matching ID is shown.
          break;
        }
      }
      return retVal;
    }
		public bool IsLayerOpen(int popupLayerID)
		{
			try
			{
				// Scans an array copy of the stack; any exception is logged and the result is
				// false.
				foreach (PopupLayerParameters p in this.openLayers.ToArray())
				{
					if (p.LayerID == popupLayerID)
						return true;
				}
			}
			catch (Exception ex)
			{
				QUAVORIX.Debug.Trace.LogException(ex);
			}
			return false;
		}

		private void PanelsKeyPaint(object sender, PaintEventArgs e)
    {
      if (this.AfterKeyPaint != null)
        this.AfterKeyPaint(sender, e);
    }

    private void PanelsControlCreated(int? keyboardLayer, int? popupLayerID, object control)
    {
      if (this.AfterControlCreated != null)
        this.AfterControlCreated(keyboardLayer, popupLayerID, control);
    }

		void InfoPanel_Initialized(object sender, EventArgs e)
		{
			if (this.InfoPanelInitialized != null)
				this.InfoPanelInitialized(sender, e);
		}

    /// <summary>
    /// Ignored when no layer is open; otherwise it acts on the top request of the stack.
    /// </summary>
    private void PanelsKeyClick(KeyData key)
    {
      bool bClosePopup = false;
      if ((this.openLayers == null) || (this.openLayers.Count == 0))
        return;
      PopupLayerParameters param = this.openLayers.Peek();
      DbPopupLayer layer = this.GetLayer(param.LayerID);
			// Stamps the key with the item ID of the request that opened this layer.
			key.KeyItemID = param.KeyItemID;
      // The select-item key ends the whole stack. It is stored so that a modal ShowLayer returns
      // it.
      if (key.FunctionCode == QUAVORIX.Utilities.Constants.FKeySelectItem)
			{
				this.modalKey = key;
        this.CloseAllPopups();
				return;
			}
      // The current layer closes on any of these: an auto-close layer, an explicit close key, any
      // key in a modal window outside a macro, or a stop-macro key during a macro.
      if (layer.AutoClose ||
        (key.FunctionCode == KeyData.KeyCloseLayer) ||
        (this.Modal && (this.macroLevel == 0)) ||
        ((this.macroLevel > 0) && (key.FunctionCode == KeyData.KeyStopMacro)))
      {
				if (this.Modal)
				{
					this.modalKey = key;
					// Setting DialogResult ends ShowDialog, and control resumes in ShowLayer with
					// modalKey set.
					this.DialogResult = DialogResult.OK;
				}
				else
					this.Visible = false;
        if (openLayers.Count > 0)
					this.openLayers.Pop();
				bClosePopup = true;
      }
      // The close key itself is never forwarded. Keys in a modal window outside a macro are not
      // forwarded either; the caller receives them from ShowLayer instead.
      if (key.FunctionCode != KeyData.KeyCloseLayer)
      {
        if (!this.Modal || (this.macroLevel > 0))
				  this.Event(PopupUserEvents.KeyPressed, key);
      }
      if (bClosePopup)
      {
        if (this.openLayers.Count > 0)
        {
          // For a modal window, ShowLayer reshows the next layer after ShowDialog returns.
          if (!this.Modal)
            ShowLayer(this.openLayers.Pop());
        }
        else
          this.Event(PopupUserEvents.PopupForm_ShowFinished, false);
				if (this.clearLayersPending)
					this.ClearAllLayers();
      }
    }

    private void InfoPanelClick(PanelData panel)
    {
      this.Event(PopupUserEvents.InfoPanelClick, panel);
    }

    private void PopupLayerForm_Closing(object sender, CancelEventArgs e)
    {
      //avoid, that the popup layer can be closed by button or code
      if (!this.Modal && (this.openLayers.Count > 0))
      {
        KeyData key = new KeyData(KeyData.KeyCloseLayer);
        PanelsKeyClick(key);
        e.Cancel = true;
      }
    }

    private void PopupLayerForm_VisibleChanged(object sender, EventArgs e)
    {
      // Briefly making the owner topmost and activating it brings it to the front once this popup
      // hides.
      if (!this.Visible && (this.Owner != null))
      {
        this.Owner.TopMost = true;
        this.Owner.Activate();
        this.Owner.TopMost = false;
      }
      UserInterfaceHelper.UpdateFormsStack(this);
    }
	  #endregion

    /// <summary>
    /// A null keyType repaints the whole form. Otherwise only buttons that sit directly in visible
    /// grids and match the function code are repainted. A null keyParameter matches any parameter.
    /// </summary>
    public void InvalidateKeys(object keyType, object keyParameter)
    {
      if (keyType == null)
      {
        this.Invalidate(true);
        return;
      }
      int iKeyType = Convert.ToInt32(keyType);
      foreach (QUAVORIX.FrontEnd.UserInterface.IPosButtonGrid panel in this.panels)
      {
        Control ctrlPanel = (Control)panel;
        if (ctrlPanel.Visible)
        {
					foreach (Control b  in ctrlPanel.Controls)
					{
            PosButtonBase bk = b as PosButtonBase;
						if (bk != null)
						{
							if (bk.FunctionCode == iKeyType)
							{
								if ((keyParameter == null) || (bk.FunctionParameter == Convert.ToInt32(keyParameter)))
									bk.Invalidate();
							}
						}
					}
        }
      }
    }

		/// <summary>
		/// The list notifications are forwarded to Event without checking which grid raised them.
		/// </summary>
		public void ListClick(IPosButtonGrid raisingGrid, PosListBoxItem item)
		{
			this.Event(PopupUserEvents.ListClick, item);
		}

		public void ListScroll(ListBoxScrollDirection direction)
		{
			this.Event(PopupUserEvents.ListScroll, direction);
		}

		public void ListSwipe(IPosButtonGrid sender, PosListBoxItem item, SwipeDirection direction)
		{
			this.Event(PopupUserEvents.ListSwipe, item, direction);
		}

		public void Clean()
		{
			foreach (IPosButtonGrid board in panels)
				board.Clean();
		}

		/// <summary>
		/// Fans an update out to every PosButtonGrid2; other grid types are skipped.
		/// </summary>
		private void infoContainer_InformationUpdated(InterfaceInformation updatedInfo)
		{
			for (int z = 0; z < this.panels.Count; z++)
			{
				if (this.panels[z] is PosButtonGrid2)
					((PosButtonGrid2)this.panels[z]).UpdateInformation(updatedInfo);
			}
		}

		private void infoContainer_InformationRefreshAllInfoPanels(List<InterfaceInformation> listUpdatedInfo)
		{
			for (int z = 0; z < this.panels.Count; z++)
			{
				if (this.panels[z] is PosButtonGrid2)
					((PosButtonGrid2)this.panels[z]).RefreshAllInfoPanels(listUpdatedInfo);
			}
		}

		/// <summary>
		/// Goes through the container, whose event reaches the grids via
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

		public void UpdateInformation(InterfaceInformation info)
		{
			this.infoContainer.UpdateInformation(info);
		}


		/// <summary>
		/// Broadcast straight to each PosButtonGrid2 rather than through the container.
		/// </summary>
		public void InformationEvent(InformationEvents eventIdentifier, object param, byte[] imageOverride)
		{
			for(int z = 0; z < this.panels.Count; z++)
			{
				if (this.panels[z] is PosButtonGrid2)
					((PosButtonGrid2)this.panels[z]).InformationEvent(eventIdentifier, param, imageOverride );
			}
		}


		private System.Windows.Forms.Label lblPopupName;
		private List<IPosButtonGrid> panels;
		private List<DbPopupLayer> popupLayers;
		/// <summary>
		/// Holds one optional handler per layer at the same index as panels and popupLayers; it is
		/// also their shared lock.
		/// </summary>
		private List<IObjectResult> objResultImplementations = null;
		/// <summary>
		/// Requests for layers that are open, with the shown layer on top.
		/// </summary>
		private Stack<PopupLayerParameters> openLayers;
		/// <summary>
		/// Key that ended a modal dialog, read and reset by ShowLayer.
		/// </summary>
		private KeyData modalKey = null;
		private int macroLevel = 0;
    /// <summary>
    /// Set when a clear is requested while a layer is open, and cleared once ClearAllLayers runs
    /// with an empty stack.
    /// </summary>
    private bool clearLayersPending;
    private int previousLanguageID;
		private InformationContainer infoContainer;
		/// <summary>
		/// Set by ShowLayer and left unchanged when layers close.
		/// </summary>
		private int currentLayerIndex = 0;
  }
}
