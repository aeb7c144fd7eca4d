/*
 * Builds a full-screen touch keyboard from a fixed stack of button grids, one per configured layer
 * plus one extra. At most one grid is visible at a time: the one selected through Layer. Key, info
 * panel, list and print button actions from any grid are reported through the single Event as
 * KeyboardUserEvents. Connection state, print button state, information updates, translations and
 * operator display text are pushed to every grid, while key invalidation goes only to the visible
 * one. Print toggles are kept in form-level flags that EnablePrintButtons and SetPrintButtons
 * prepare, and information updates pass through an InformationContainer that calls back into each
 * layer.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.Terminal;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.TerminalServer
{
	/// <summary>
	/// Container for RemotePosButtonGrid2 (one per layer)
	/// </summary>
	class RemoteTouchKeyboardForm : RemoteForm, ISaleForm, IInformationReceiver, IPosButtonGrid2Container, Devices.SharedInterfaces.IDisplay
	{
		/// <summary>
		/// Indexed by layer number and sized once to NumLayers, so the indexes given to SetupLayer
		/// and Layer must lie in 0..NumLayers-1.
		/// </summary>
		readonly RemotePosButtonGrid2[] layers;

		/// <summary>
		/// Number of layers for keyboard. Considers additional layer for information panel that spans the full keyboard form.
		/// </summary>
		public int NumLayers { get { return UserInterfaceHelper.TouchKeyboardLayers + 1; } }
		
		/// <summary>
		/// Each grid covers the whole form, starts hidden and has its events wired to this form
		/// before it is added. Nothing shows until Layer is first set, because currentLayer starts
		/// at -1.
		/// </summary>
		public RemoteTouchKeyboardForm()
		{
			Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
			BackColor = Color.LightYellow;
			Name = "TouchKeyboardForm";
			
			infoContainer = new InformationContainer();
			infoContainer.InformationUpdated += infoContainer_InformationUpdated;
			infoContainer.InformationRefreshAllInfoPanels += infoContainer_InformationRefreshAllInfoPanels;

			layers = new RemotePosButtonGrid2[NumLayers];

			for(int i = 0; i < NumLayers; i++)
			{
				layers[i] = new RemotePosButtonGrid2(this);
				
				layers[i].Bounds = Bounds;
				layers[i].Visible = false;

				layers[i].KeyClick += PanelsKeyClick;
				layers[i].AfterKeyPaint += PanelsKeyPaint;
				layers[i].PrintButtonPress += PrintButtonPress;
				layers[i].PanelClick += InfoPanelClick;
				layers[i].InfoPanelInitialized += InfoPanel_Initialized;
				
				AddControl(layers[i]);
			}
		}

		/// <summary>
		/// When true, PanelsKeyClick drops every key except payment and cancel.
		/// </summary>
		private bool fakeModal = false;
		public bool FakeModal { get { return fakeModal; } set { fakeModal = value; } }

		private void PanelsKeyClick(KeyData key)
		{
			// While FakeModal is set, only payment and cancel keys are forwarded; all other key
			// presses are dropped.
			if (!fakeModal || key.FunctionCode == KeyData.KeyPayment || key.FunctionCode == KeyData.KeyCancel)
				Event(KeyboardUserEvents.KeyPressed, key);
		}

		private void PanelsKeyPaint(object sender, PaintEventArgs e)
		{
			if (AfterKeyPaint != null)
				AfterKeyPaint(sender, e);
		}

		public event PaintEventHandler AfterKeyPaint;


		private void InfoPanel_Initialized(object sender, EventArgs e)
		{
			if (InfoPanelInitialized != null)
				InfoPanelInitialized(sender, e);
		}

		/// <summary>
		/// Availability and mustPrint come from EnablePrintButtons. The active flags are toggled by
		/// presses and overwritten by SetPrintButtons.
		/// </summary>
		bool mustPrint;
		bool billPresent;
		bool receiptPresent;
		bool invoicePresent;

		bool billActive;
		bool receiptActive;
		bool invoiceActive;

		/// <summary>
		/// Each press toggles the flag for its own button and reports that printout type if the
		/// button is now active or printing is mandatory, otherwise None. Example: with mustPrint
		/// true, a second bill press sets billActive to false but still sends Bill. Only the
		/// pressed type is reported, whatever the other flags hold.
		/// </summary>
		private void PrintButtonPress(object sender, EventArgs e, RemotePrintButtonsContainer.ButtonPressTypes pressedType)
		{
			if(pressedType == RemotePrintButtonsContainer.ButtonPressTypes.BillButton)
			{
				billActive =! billActive;

				DbPayment.PrintoutType printoutType =  billActive || mustPrint ? DbPayment.PrintoutType.Bill : DbPayment.PrintoutType.None;
				Event(KeyboardUserEvents.PrinterButtonClick, printoutType);
			}
			else if (pressedType == RemotePrintButtonsContainer.ButtonPressTypes.ReceiptButton)
			{
				receiptActive = !receiptActive;

				DbPayment.PrintoutType printoutType = receiptActive || mustPrint ? DbPayment.PrintoutType.Receipt : DbPayment.PrintoutType.None;
				Event(KeyboardUserEvents.PrinterButtonClick, printoutType);
			}
			else if (pressedType == RemotePrintButtonsContainer.ButtonPressTypes.InvoiceButton)
			{
				invoiceActive = !invoiceActive;

				DbPayment.PrintoutType printoutType = invoiceActive || mustPrint ? DbPayment.PrintoutType.Invoice : DbPayment.PrintoutType.None;
				Event(KeyboardUserEvents.PrinterButtonClick, printoutType);
			}
		}

		private void InfoPanelClick(PanelData panel)
		{
			Event(KeyboardUserEvents.InfoPanelClick, panel);
		}

		#region ISaleForm Members

		/// <summary>
		/// Remembers the last RefreshingLocalDB value, so setting the same value again leaves the
		/// grids untouched.
		/// </summary>
		bool progressBarActive = false;

		/// <summary>
		/// Every grid receives Online, and grids that have a list box also show the offline icon as
		/// its inverse.
		/// </summary>
		public bool Online
		{
			set
			{
				for(int i = 0; i < NumLayers; i++)
				{
					layers[i].Online = value;

					if (layers[i].GridListBox != null)
						layers[i].GridListBox.ShowOfflineIcon = !value;
				}
			}
		}

		public bool P2POnline
		{
			set
			{
				for (int i = 0; i < NumLayers; i++)
				{
					// The layer Online property follows the main connection state only (Online);
					// the peer-to-peer state is shown through its own list-box icon.
					if (layers[i].GridListBox != null)
						layers[i].GridListBox.ShowP2POfflineIcon = !value;
				}
			}
		}

		public bool Training { set { } }

		public bool RefreshingLocalDB
		{
			set
			{
				if (progressBarActive == value)
					return;

				progressBarActive = value;
				
				for (int i = 0; i < NumLayers; i++)
				{
					if (layers[i].GridListBox != null)
						layers[i].GridListBox.ShowLoadingIcon = value;
				}
			}
		}

		/// <summary>
		/// Records printer availability for the checks in SetPrintButtons, and mustPrint for later
		/// presses. The active flags are not changed here.
		/// </summary>
		public void EnablePrintButtons(bool bill, bool receipt, bool invoice, bool _mustPrint)
		{
			billPresent = bill;
			receiptPresent = receipt;
			invoicePresent = invoice;
			mustPrint = _mustPrint;

			for (int i = 0; i < NumLayers; i++)
				layers[i].EnablePrintButtons(bill, receipt, invoice);
		}

		/// <summary>
		/// Each requested button must be available as of the last EnablePrintButtons call. A
		/// violation throws before any grid is updated, but flags assigned earlier in the method
		/// stay changed. Example: bill and receipt requested with no receipt printer leaves
		/// billActive true, then throws.
		/// </summary>
		public void SetPrintButtons(bool billButton, bool receiptButton, bool invoiceButton)
		{
			#region Check input
			if (billButton)
			{
				if (!billPresent)
					throw new InvalidOperationException("Bill printer is not available, cannot enable button");
				billActive = true;
			}
			else
				billActive = false;

			if (receiptButton)
			{
				if (!receiptPresent)
					throw new InvalidOperationException("Receipt printer is not available, cannot enable button");
				receiptActive = true;
			}
			else
				receiptActive = false;

			if (invoiceButton)
			{
				if (!invoicePresent)
					throw new InvalidOperationException("Invoice printer is not available, cannot enable button");
				invoiceActive = true;
			}
			else
				invoiceActive = false;
			#endregion
			
			for (int i = 0; i < NumLayers; i++)
				layers[i].SetPrintButtons(billActive, receiptActive, invoiceActive);
		}

		/// <summary>
		/// Ignored while no layer is selected. Only the visible layer is invalidated.
		/// </summary>
		public void InvalidateKeys(object buttonType, object buttonParameter)
		{
			if (currentLayer < 0)
				return;

			layers[currentLayer].InvalidateKeys(buttonType, buttonParameter);
		}

		public bool TopMost { get { return false; } set { } }

		/// <summary>
		/// Grids without a list box are skipped, so the list can be shorter than NumLayers.
		/// </summary>
		public List<IPosListBox> GetListBoxes()
		{
			List<IPosListBox> listBoxes = new List<IPosListBox>();

			foreach(RemotePosButtonGrid2 grid in layers)
			{
				if(grid.GridListBox != null)
					listBoxes.Add(grid.GridListBox);
			}

			return listBoxes;
		}

		public IPosListBox GetCurrentLayerListBox()
		{
			if (currentLayer >= 0)
				return layers[currentLayer].GridListBox; // may be null

			return null;
		}

		int currentLayer = -1;
		/// <summary>
		/// Switching hides the previous grid, then shows and refreshes the new one. Setting the
		/// current value does nothing, including no refresh.
		/// </summary>
		public int Layer
		{
			get { return currentLayer; }
			set
			{
				if (value == currentLayer)
					return;

				if (currentLayer >= 0)
					layers[currentLayer].Visible = false;

				currentLayer = value;

				layers[currentLayer].Visible = true;
				layers[currentLayer].Refresh();
			}
		}

		/// <summary>
		/// Returns an area compatible with control positioning.
		/// </summary>
		public Rectangle GetSellingListArea()
		{
			// Returns an empty rectangle when no layer is selected or the visible layer has no
			// list box.
			if (currentLayer < 0 || layers[currentLayer].GridListBox == null)
				return new Rectangle(0, 0, 0, 0);

			return layers[currentLayer].GridListBox.Bounds;
		}
		#endregion

		readonly InformationContainer infoContainer;

		/// <summary>
		/// Called by the container; each update is applied to every layer, visible or not.
		/// </summary>
		private void infoContainer_InformationUpdated(InterfaceInformation updatedInfo)
		{
			for (int i = 0; i < NumLayers; i++)
				layers[i].UpdateInformation(updatedInfo);
		}

		/// <summary>
		/// Applies each entry to all layers in list order.
		/// </summary>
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
			for (int i = 0; i < NumLayers; i++)
				layers[i].InformationEvent(eventIdentifier, param, imageOverride);			
		}

		public event KeyboardUserEvent Event;

		public event EventHandler InfoPanelInitialized;

		internal void SetupLayer(int layerNum, 
			DbTillLayerParameter layerParams, DbEnhancedKey[] keys, DbTillInfoText[] infoPanels,
			DbInfoTextDetail[] infoTextDetails)
		{
			layers[layerNum].SetupLayer(layerParams, keys, infoPanels, infoTextDetails);
			// Resetting the remembered language makes the next TranslateKeys call with a nonzero
			// language ID translate again, which covers the keys just loaded into this layer.
			previousLanguageID = 0;
		}

		int previousLanguageID = 0;

		/// <summary>
		/// Skips the work when the language is unchanged, unless force is set. The print button
		/// captions are set only after every layer has been translated.
		/// </summary>
		public void TranslateKeys(int languageID, bool force)
		{
			if (!force && languageID == previousLanguageID)
				return;

			for (int i = 0; i < NumLayers; i++)
				layers[i].TranslateKeys(languageID);

			previousLanguageID = languageID;

			for (int i = 0; i < NumLayers; i++)
			{
				if (layers[i].GridPrintButtons != null)
					layers[i].GridPrintButtons.SetButtonsText(Translation.Trl.T("Bill"), Translation.Trl.T("Receipt"), Translation.Trl.T("Invoice"));
			}
		}

		public void ListClick(IPosButtonGrid raisingGrid, PosListBoxItem item)
		{
			Event(KeyboardUserEvents.ListClick, item);
		}

		public void ListScroll(ListBoxScrollDirection direction)
		{
			Event(KeyboardUserEvents.ListScroll, direction);
		}

		public void ListSwipe(IPosButtonGrid sender, PosListBoxItem item, SwipeDirection direction)
		{
			Event(KeyboardUserEvents.ListSwipe, item, direction);
		}

		public void Clean()
		{
			foreach (RemotePosButtonGrid2 grid in layers)
				grid.Clean();
		}

		/// <summary>
		/// Every layer that has an operator display gets the same two lines, including hidden
		/// layers.
		/// </summary>
		void Devices.SharedInterfaces.IDisplay.Display(string line1, string line2)
		{
			for (int i = 0; i < NumLayers; i++)
			{
				if (layers[i].GridOperatorDisplay != null)
					layers[i].GridOperatorDisplay.Display(line1, line2);
			}
		}

		void Devices.SharedInterfaces.IDisplay.Close()
		{}
	}
}
