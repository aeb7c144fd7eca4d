using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;

namespace QUAVORIX.FrontEnd.TerminalServer
{
	/// <summary>
	/// Popup Layer
	/// </summary>
	class RemotePopupLayerForm : RemoteForm, IPopupLayerForm, IPosButtonGrid2Container, IInformationReceiver
	{
		private readonly RemoteLabel lblPopupName;
		/// <summary>
		/// Each entry here lines up by index with popupLayers; SetupLayer adds to both and
		/// ClearAllLayers clears both, so ShowLayer can take panels[i] for popupLayers[i].
		/// </summary>
		private readonly List<RemotePosButtonGrid2> panels;
		private readonly List<DbPopupLayer> popupLayers;
		/// <summary>
		/// Stack of shown layers; the top is the one whose keys are live, and closing pops it so
		/// the layer beneath can be shown again.
		/// </summary>
		private readonly Stack<PopupLayerParameters> openedLayers;
		/// <summary>
		/// Key clicked in a modal layer, kept until ShowDialog returns so ShowLayer can hand it
		/// back, then reset to null.
		/// </summary>
		private KeyData modalKey;
		/// <summary>
		/// Counts nested modal layers opened while a macro runs; above zero, modal layers stay open
		/// after ordinary key clicks and the click is still forwarded.
		/// </summary>
		private int macroLevel;
		private bool clearLayersPending;
		private int previousLanguageID;

		private readonly InformationContainer infoContainer;

		public bool Training
		{
			set { }
		}

		public event PopupUserEvent Event;
		public event PaintEventHandler AfterKeyPaint;
		public event EventHandler InfoPanelInitialized;

		
		/// <summary>
		/// Constructor
		/// </summary>
		public RemotePopupLayerForm()
		{
			infoContainer = new InformationContainer();
			infoContainer.InformationUpdated += infoContainer_InformationUpdated;
			infoContainer.InformationRefreshAllInfoPanels += infoContainer_InformationRefreshAllInfoPanels;

			Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
			this.BorderStyle = BorderStyles.BorderThin;
			this.BackColor = Color.LightYellow;
			Name = "PopupLayerForm";
			
			// show popup name
			this.lblPopupName = new RemoteLabel();
			lblPopupName.BackColor = this.BackColor;
			lblPopupName.BorderStyle = BorderStyles.BorderThin;
			lblPopupName.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Bold);
			lblPopupName.Bounds = this.ScaledRectangle(2, 2, 236, 18);
			lblPopupName.Format.Alignment = StringAlignment.Center;
			lblPopupName.Format.LineAlignment = StringAlignment.Center;
			this.AddControl(lblPopupName);

			this.panels = new List<RemotePosButtonGrid2>();
			this.popupLayers = new List<DbPopupLayer>();
			this.openedLayers = new Stack<PopupLayerParameters>();
		}

		/// <summary>
		/// reset all popup layers (delete them)
		/// </summary>
		public void ClearAllLayers()
		{
			// Panels are only removed once no layer is open; otherwise the request is deferred and
			// carried out by the close path that empties the stack.
			if (openedLayers.Count == 0)
			{
				foreach (RemotePosButtonGrid2 panel in panels)
				{
					if (panel.GridListBox != null) 
						Event(PopupUserEvents.UnregisterExtraControl, panel.GridListBox);
					if (panel.GridOperatorDisplay != null)
						Event(PopupUserEvents.UnregisterOperatorDisplay, panel.GridOperatorDisplay);
					RemoteControls.Remove(panel);
				}

				panels.Clear();
				popupLayers.Clear();
				clearLayersPending = false;
			}
			else
				clearLayersPending = true;
		}

		private DbPopupLayer GetLayer(int layerID)
		{
			foreach (DbPopupLayer dbLayer in this.popupLayers)
			{
				if (dbLayer.ID == layerID)
				{
					return dbLayer;
				}
			}
			return null;
		}

		public bool IsLayerDefined(int layerID)
		{
			return GetLayer(layerID) != null;
		}

		public void SetLayerData(DbPopupLayer layer)
		{
			foreach (DbPopupLayer dbLayer in this.popupLayers)
			{
				if (dbLayer.ID == layer.ID)
				{
					dbLayer.Description = layer.Description;
					break;
				}
			}
		}

		/// <summary>
		/// Translates the labels
		/// </summary>
		/// <param name="languageID"></param>
		public void TranslateKeys(int languageID, bool force)
		{
			if (!force && languageID == previousLanguageID)
			{
				return;
			}

			foreach (RemotePosButtonGrid2 panel in panels)
			{
				panel.TranslateKeys(languageID);
			}

			previousLanguageID = languageID;
		}

		/// <summary>
		/// CloseAllPopups
		/// </summary>
		public void CloseAllPopups()
		{
			if (openedLayers.Count > 0)
			{
				Hide();
				TerminalManager.Refresh();
				openedLayers.Clear();
				Event(PopupUserEvents.SetModal, false);
			}
		}

		/// <summary>
		/// close the current layer
		/// </summary>
		public void CloseCurrentLayer()
		{
			Hide();

			// first discard current layer ...
			if (openedLayers.Count > 0)
			{
				openedLayers.Pop();
			}

			// ... then show the last one if there is any
			if (openedLayers.Count > 0)
			{
				// A modal layer below is not reshown here; the ShowDialog loop in ShowLayer pops
				// and shows it after the dialog returns.
				if (!IsModal)
				{
					// Popped before ShowLayer because ShowLayer pushes the parameters again, which
					// would otherwise leave a duplicate entry.
					PopupLayerParameters param = openedLayers.Pop();
					ShowLayer(param , true);
				}
			}
			else
			{
				Event(PopupUserEvents.SetModal, false);
			}

			if (clearLayersPending)
			{
				ClearAllLayers();
			}
		}

		/// <summary>
		/// displays a popup designated by its id
		/// </summary>
		/// <param name="param">the parameters of the popup layer to show</param>
		public KeyData ShowLayer(PopupLayerParameters param , bool dontChangePosition = false)
		{
			// hide all currently open popups
			KeyData ret = null;
			Hide();
			foreach (RemotePosButtonGrid2 panel in panels)
			{
				panel.SetVisible(false);
			}

			// find the corresponding panel and display it ...
			for (int i = 0; i < popupLayers.Count; i++)
			{
				DbPopupLayer layer = popupLayers[i];
				if (layer.ID == param.LayerID)
				{
					IPosButtonGrid panel = panels[i];
					panel.SetVisible(true);
					lblPopupName.Text = layer.Description;
					lblPopupName.Visible = false;
					// set the mouse to the centre of the display area for enabling it to adjust the position correctly
					if ((layer.PosX >= 0) && (layer.PosY >= 0))
					{
						// Places the mouse at the layer's percentage position plus half the form
						// size; e.g. PosX 50 on an 800 wide terminal with a 200 wide form gives
						// 400 + 100 = 500.
						TerminalManager.MousePosition.X = layer.PosX * TerminalManager.Width / 100 + this.Width / 2; 
						TerminalManager.MousePosition.Y = layer.PosY * TerminalManager.Height / 100 + this.Height / 2; 
					}
					// position and size the form to fit the panel's properties
					if (!dontChangePosition)
					{
						// Form width is the panel width plus an equal margin on each side, and the
						// height is the panel bottom plus one more margin.
						TerminalManager.CenterWindowByMouse(this, ((RemoteControl)panel).Width + ((RemoteControl)panel).Left * 2, ((RemoteControl)panel).Bottom + ((RemoteControl)panel).Left, layer.PosY < 0);
					}
					lblPopupName.Width = this.Width - lblPopupName.Left * 2;
					
					// hide or show buttons
					if (param.ShownKeys != null)
					{
						panel.ShowButtonsWithFunction(param.ShownKeys);
					}
					else if (param.HiddenKeys != null)
					{
						panel.HideButtonsWithFunction(param.HiddenKeys);
					}
					// server events retain any open modal window related events as they are only handled by the client
					Event(PopupUserEvents.SetModal, layer.ModalWindow || param.Modal);
					
					// adding layer to stack
					openedLayers.Push(param);
					// A layer with no visible buttons is never shown, so it is closed again at once.
					if (panel.VisibleButtonsCount() == 0)
					{
						// no visible buttons => do not show modal layers
						CloseCurrentLayer();
						return null;
					}
					
					if (param.Modal)
					{
						// I#33381
						if (param.MacroRunning)
							macroLevel++;
						
						try
						{
							// Blocks until a key click sets DialogResult; a layer still left on
							// the stack afterwards is shown again non-modally.
							ShowDialog();
							if (openedLayers.Count > 0)
								ShowLayer(openedLayers.Pop(), false);
							TerminalManager.Refresh();
						}
						catch (InvalidOperationException x)
						{
							Debug.Trace.LogException(x, false);
						}

						// I#33381
						if (param.MacroRunning)
							macroLevel--;

						ret = modalKey;
						this.modalKey = null;
					}
					else
					{
						Show();
					}
					break;
				}
			}
			return ret;
		}
		public bool IsLayerOpen(int popupLayerID)
		{
			try
			{
				foreach (PopupLayerParameters layer in openedLayers.ToArray())
				{
					if (layer.LayerID == popupLayerID)
						return true;
				}
			}
			catch (Exception ex)
			{
				Debug.Trace.LogException(ex);
			}
			return false;
		}

		private void PanelsKeyPaint(object sender, PaintEventArgs e)
		{
			if (this.AfterKeyPaint != null)
			{
				this.AfterKeyPaint(sender, e);
			}
		}

		private void InfoPanel_Initialized(object sender, EventArgs e)
		{
			if (this.InfoPanelInitialized != null)
			{
				this.InfoPanelInitialized(sender, e); ;
			}
		}

		private void PanelsKeyClick(KeyData key)
		{
			bool doClose = false;
			// Peek throws when no layer is open, so clicks are only expected while some layer is
			// on the stack.
			PopupLayerParameters param = openedLayers.Peek();
			DbPopupLayer layer = GetLayer(param.LayerID);

			key.KeyItemID = param.KeyItemID;
			
			// Function 32 closes every open layer and is never forwarded as a click.
			if (key.FunctionCode == 32)
			{
				CloseAllPopups();
				return;
			}

			// 9599
			// the layer should be automatically closed if the AutoClose parameter
			// is set in the DB or the function close key has been pressed or
			// if this is a modal layer (except for macro operations, where we
			// need the layer to fill the variables)
			if (layer.AutoClose
				|| key.FunctionCode == 31
				|| (IsModal && macroLevel == 0)
				|| (macroLevel > 0 && key.FunctionCode == 54))
			{
				if (IsModal)
				{
					// cache modal layer result
					modalKey = key;
					DialogResult = DialogResult.OK;
				}
				else
				{
					Hide();
					TerminalManager.Refresh();
				}
				if (openedLayers.Count > 0)
				{
					openedLayers.Pop();
				}
				doClose = true;
			} 
				
			// 9921: retain modal windows open when being selected by a macro
			if (key.FunctionCode != 31)
			{
				if (!IsModal || macroLevel > 0)
				{
					Event(PopupUserEvents.KeyPressed, key);
				}
			}
			
			// reset key states, 9599
			if (doClose)
			{
				if (openedLayers.Count > 0)
				{
					if (!IsModal)
						ShowLayer(openedLayers.Pop(), true);
				}
				else
				{
					Event(PopupUserEvents.SetModal, false);
				}

				if (clearLayersPending)
				{
					ClearAllLayers();
				}
			}
		}

		private void InfoPanelClick(PanelData panel)
		{
			Event(PopupUserEvents.InfoPanelClick, panel);
		}

		public void SetupLayer(DbPopupLayer layer, DbPopupLayerParameter popupParams, DbEnhancedKey[] keys, DbTillInfoText[] popupInfoPanels, DbInfoTextDetail[] infoTextDetails, int languageID)
		{
			// Panel fills the whole terminal until ResizePanel shrinks it for layers that are not
			// full screen.
			RemotePosButtonGrid2 panel = new RemotePosButtonGrid2(this);
			panel.Bounds = new Rectangle(0,0,TerminalManager.Width, TerminalManager.Height);

			panel.SetupLayer(popupParams, keys, popupInfoPanels, infoTextDetails);
			
			if (panel.GridListBox != null) 
				Event(PopupUserEvents.RegisterExtraControl, panel.GridListBox);
			if (panel.GridOperatorDisplay != null) 
				Event(PopupUserEvents.RegisterOperatorDisplay, panel.GridOperatorDisplay);

			panel.KeyClick += PanelsKeyClick;
			panel.AfterKeyPaint += PanelsKeyPaint;
			panel.PanelClick += InfoPanelClick;
			panel.InfoPanelInitialized += InfoPanel_Initialized;
			
			// if autosizing is off (probably to create space for other buttons), then resize the buttons!
			if (!layer.FullScreen)
			{
				panel.ResizePanel();
			}
			// Both lists must grow together so that their indexes keep matching.
			panels.Add(panel);
			popupLayers.Add(layer);
			panel.TranslateKeys(languageID);
			this.AddControl(panel);
		}

		public void ListClick(IPosButtonGrid raisingGrid, PosListBoxItem item)
		{
			Event(PopupUserEvents.ListClick, item);
		}
			
		public void ListScroll(ListBoxScrollDirection direction)
		{
			Event(PopupUserEvents.ListScroll, direction);
		}

		public void ListSwipe(IPosButtonGrid sender, PosListBoxItem item, SwipeDirection direction)
		{
			Event(PopupUserEvents.ListSwipe, item, direction);
		}

		public void Clean()
		{
			foreach (RemotePosButtonGrid2 panel in panels)
			{
				panel.Clean();
			}
		}

		void infoContainer_InformationUpdated(UserInterface.InterfaceInformation updatedInfo)
		{
			foreach (RemotePosButtonGrid2 p in panels)
				p.UpdateInformation(updatedInfo);
		}

		private void infoContainer_InformationRefreshAllInfoPanels(List<InterfaceInformation> listUpdatedInfo)
		{
			foreach (InterfaceInformation info in listUpdatedInfo)
				infoContainer_InformationUpdated(info);
		}

		public void RefreshAllInfoPanels()
		{
			infoContainer.RefreshAllInfoPanels();
		}

		public void ResetInformationCache()
		{
			infoContainer.Reset();
		}

		public void UpdateInformation(InterfaceInformation info)
		{
			infoContainer.UpdateInformation(info);
		}


		public void InformationEvent(InformationEvents eventIdentifier, object param, byte[] imageOverride)
		{
			foreach(RemotePosButtonGrid2 p in panels)
				p.InformationEvent(eventIdentifier, param, imageOverride);
		}
	}
}
