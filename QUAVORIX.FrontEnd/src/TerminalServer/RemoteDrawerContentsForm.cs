/*
 * Shows a cashier's drawer count on a remote terminal, with one tabbed page per kind of drawer
 * content (notes and coins, foreign currencies, vouchers, cards, cheques, extra items) and running
 * page and grand totals. The constructor only builds and lays out the controls. SetupForm must be
 * called next: it hands the list boxes and total labels to a DrawerContentsLogic instance, fills
 * the lists, hides tabs that don't apply and picks the notes/coins input mode. After that, every
 * click handler forwards to that logic object and then redraws or recomputes. The dialog result is
 * set to OK after a successful save, or to Cancel when the count is closed without saving.
 */
using System;
using System.Windows.Controls;
using System.Drawing;
using System.ComponentModel;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using System.Windows;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using WPF = System.Windows.Controls;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.TerminalServer
{
	class RemoteDrawerContentsForm : RemoteForm
	{
		#region user interface
		private readonly RemoteLabel lblMessage;
		/// <summary>
		/// Panel for entering one cash total instead of counting each note and coin. It has the
		/// same bounds as lbNotesCoins, so the two replace each other on the Notes page.
		/// </summary>
		private readonly RemotePanel pnlAddedCashAmount;
		private readonly RemoteLabel lblAddedCashAmountLabel;
		private readonly RemoteLabel lblAddedCashAmount;
		private readonly RemoteButton btnAddedCashAmount;
		private readonly RemoteListBox lbNotesCoins;
		private readonly RemoteListBox lbCurrencies;
		private readonly RemoteListBox lbVouchers;
		private readonly RemoteListBox lbCreditCards;
		private readonly RemoteListBox lbCheques;
		private readonly RemoteListBox lbCustomItems;
		private readonly RemoteLabel tabNotesCoins;
		private readonly RemoteLabel tabCurrencies;
		private readonly RemoteLabel tabVouchers;
		private readonly RemoteLabel tabCreditCards;
		private readonly RemoteLabel tabCheques;
		private readonly RemoteLabel tabCustomItems;
		private readonly RemoteLabel lblTabTotal;
		private readonly RemoteLabel lblTotal;
		/// <summary>
		/// Page list boxes, in the same order as the tabs array. tab_Click matches a tab to its
		/// list by index, so both arrays must keep the same order.
		/// </summary>
		private readonly RemoteListBox[] listBoxes;
		/// <summary>
		/// Tab labels, in the same order as listBoxes. RemoveTabPage also uses this order to repack
		/// the visible tabs from left to right.
		/// </summary>
		private readonly RemoteLabel[] tabs;
		private readonly RemoteButton btnClose;
		private readonly RemoteButton btnCashTotalAmount;
		#endregion

		/// <summary>
		/// Created in SetupForm and used by every handler, so no handler can run before SetupForm.
		/// </summary>
		private DrawerContentsLogic DCL;

		/// <summary>
		/// The parameters passed to SetupForm, stored at its end. tab_Click and btnClose_Click read
		/// NoteInputMode, the mandatory flags and DrawerCount from here.
		/// </summary>
		private DrawerContentsParameters p;
		private BLogic BL;

		public RemoteDrawerContentsForm()
		{
			// The form fills the whole terminal screen. Child controls are placed with
			// ScaledRectangle from a fixed base layout.
			this.Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);

			this.BackColor = Color.LightYellow;
			this.Name = "DrawerContentsForm";

			lblMessage = new RemoteLabel();
			lblMessage.BackColor = this.BackColor;
			lblMessage.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThick;
			lblMessage.Font = new Font("Tahoma", 10 * this.FontFactor, System.Drawing.FontStyle.Bold);
			lblMessage.Format.LineAlignment = StringAlignment.Center;
			lblMessage.Format.Alignment = StringAlignment.Center;
			lblMessage.Bounds = ScaledRectangle(2, 2, 236, 32);
			this.AddControl(lblMessage);

			lbNotesCoins = new RemoteListBox();

			lbNotesCoins.Font = new Font("Tahoma", 9 * this.FontFactor);
			// Every other page list box copies these bounds, so all six lists sit on top of each
			// other and visibility decides which one shows.
			lbNotesCoins.Bounds = ScaledRectangle(2, 36, 236, 194);
			lbNotesCoins.ScrollButtonsPercentWidth = 8;
			lbNotesCoins.ListClick += new ClickEvent(lbNotesCoins_ListClick);
			lbNotesCoins.Visible = true;
			this.AddControl(lbNotesCoins);

			pnlAddedCashAmount = new RemotePanel();
			pnlAddedCashAmount.Bounds = ScaledRectangle(2, 36, 236, 194);
			// Hidden at first. SetupForm and btnCashTotalAmount_Click decide whether this panel or
			// lbNotesCoins is shown.
			pnlAddedCashAmount.Visible = false;
			this.AddControl(pnlAddedCashAmount);

			lblAddedCashAmountLabel = new RemoteLabel();
			lblAddedCashAmountLabel.Font = new Font("Tahoma", 11 * this.FontFactor);
			lblAddedCashAmountLabel.Text = "Total cash amount";
			lblAddedCashAmountLabel.Bounds = ScaledRectangle(3, 6, 110, 35);
			pnlAddedCashAmount.AddControl(lblAddedCashAmountLabel);

			lblAddedCashAmount = new RemoteLabel();
			lblAddedCashAmount.Font = new Font("Tahoma", 11 * this.FontFactor);
			lblAddedCashAmount.Bounds = ScaledRectangle(132, 6, 91, 24);
			lblAddedCashAmount.BackColor = Color.White;
			lblAddedCashAmount.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
			pnlAddedCashAmount.AddControl(lblAddedCashAmount);

			btnAddedCashAmount = new RemoteButton();
			btnAddedCashAmount.BackColor = Color.LightGray;
			btnAddedCashAmount.Font = new Font("Tahoma", 12 * this.FontFactor);
			btnAddedCashAmount.Bounds = ScaledRectangle(174, 36, 49, 28);
			btnAddedCashAmount.Text = "...";
			btnAddedCashAmount.Click += this.btnAddedCashAmount_Click;
			pnlAddedCashAmount.AddControl(btnAddedCashAmount);

			lbCurrencies = new RemoteListBox();
			lbCurrencies.Font = new Font("Tahoma", 9 * this.FontFactor);
			lbCurrencies.Bounds = lbNotesCoins.Bounds;
			lbCurrencies.ScrollButtonsPercentWidth = 8;
			lbCurrencies.ListClick += new ClickEvent(lbCurrencies_ListClick);
			// Only the notes/coins list starts visible. GetActiveList reads the page from
			// visibility, so at most one page control should be visible at a time.
			lbCurrencies.Visible = false;
			this.AddControl(lbCurrencies);

			lbVouchers = new RemoteListBox();
			lbVouchers.Font = new Font("Tahoma", 9 * this.FontFactor);
			lbVouchers.Bounds = lbNotesCoins.Bounds;
			lbVouchers.ScrollButtonsPercentWidth = 8;
			lbVouchers.ListClick += new ClickEvent(lbVouchers_ListClick);
			lbVouchers.Visible = false;
			this.AddControl(lbVouchers);

			lbCreditCards = new RemoteListBox();
			lbCreditCards.Font = new Font("Tahoma", 9 * this.FontFactor);
			lbCreditCards.Bounds = lbNotesCoins.Bounds;
			lbCreditCards.ScrollButtonsPercentWidth = 8;
			lbCreditCards.ListClick += new ClickEvent(lbCreditCards_ListClick);
			lbCreditCards.Visible = false;
			this.AddControl(lbCreditCards);

			lbCheques = new RemoteListBox();
			lbCheques.Font = new Font("Tahoma", 9 * this.FontFactor);
			lbCheques.Bounds = lbNotesCoins.Bounds;
			lbCheques.ScrollButtonsPercentWidth = 8;
			lbCheques.ListClick += new ClickEvent(lbCheques_ListClick);
			lbCheques.Visible = false;
			this.AddControl(lbCheques);

			lbCustomItems = new RemoteListBox();
			lbCustomItems.Font = new Font("Tahoma", 9 * this.FontFactor);
			lbCustomItems.Bounds = lbNotesCoins.Bounds;
			lbCustomItems.ScrollButtonsPercentWidth = 8;
			lbCustomItems.ListClick += new ClickEvent(lbCustomItems_ListClick);
			lbCustomItems.Visible = false;
			this.AddControl(lbCustomItems);

			listBoxes = new RemoteListBox[] 
				{ 
				    lbNotesCoins,
					lbCurrencies, 
					lbVouchers, 
					lbCreditCards, 
					lbCheques,
					lbCustomItems 
				};


			// A white tab marks the selected page and light gray marks the others. Notes starts
			// selected, matching the one list that starts visible.
			tabNotesCoins = new RemoteLabel();
			tabNotesCoins.Bounds = ScaledRectangle(2, 229, 50, 22);
			tabNotesCoins.BackColor = Color.White;
			tabNotesCoins.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
			tabNotesCoins.Font = new Font("Tahoma", 7.5f * this.FontFactor);
			tabNotesCoins.Format.Alignment = StringAlignment.Center;
			tabNotesCoins.Format.LineAlignment = StringAlignment.Center;
			tabNotesCoins.Text = "Notes";
			tabNotesCoins.Name = "tabNotesCoins";
			tabNotesCoins.Click += new EventHandler(tab_Click);
			this.AddControl(tabNotesCoins);

			tabCurrencies = new RemoteLabel();
			// The first tab positions overlap one another. RemoveTabPage repacks them whenever a
			// tab is hidden.
			tabCurrencies.Bounds = ScaledRectangle(40, 229, 50, 22);
			tabCurrencies.BackColor = Color.LightGray;
			tabCurrencies.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
			tabCurrencies.Font = tabNotesCoins.Font;
			tabCurrencies.Format.Alignment = StringAlignment.Center;
			tabCurrencies.Format.LineAlignment = StringAlignment.Center;
			tabCurrencies.Text = "Currencies";
			tabCurrencies.Click += new EventHandler(tab_Click);
			this.AddControl(tabCurrencies);

			tabVouchers = new RemoteLabel();
			tabVouchers.Bounds = ScaledRectangle(80, 229, 50, 22);
			tabVouchers.BackColor = Color.LightGray;
			tabVouchers.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
			tabVouchers.Font = tabNotesCoins.Font;
			tabVouchers.Format.Alignment = StringAlignment.Center;
			tabVouchers.Format.LineAlignment = StringAlignment.Center;
			tabVouchers.Text = "Vouchers";
			tabVouchers.Name = "tabVouchers";
			tabVouchers.Click += new EventHandler(tab_Click);
			this.AddControl(tabVouchers);

			tabCreditCards = new RemoteLabel();
			tabCreditCards.Bounds = ScaledRectangle(120, 229, 50, 22);
			tabCreditCards.BackColor = Color.LightGray;
			tabCreditCards.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
			tabCreditCards.Font = tabNotesCoins.Font;
			tabCreditCards.Format.Alignment = StringAlignment.Center;
			tabCreditCards.Format.LineAlignment = StringAlignment.Center;
			tabCreditCards.Text = "Cards";
			tabCreditCards.Name = "tabCreditCards";
			tabCreditCards.Click += new EventHandler(tab_Click);
			this.AddControl(tabCreditCards);

			tabCheques = new RemoteLabel();
			tabCheques.Bounds = ScaledRectangle(160, 229, 50, 22);
			tabCheques.BackColor = Color.LightGray;
			tabCheques.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
			tabCheques.Font = tabNotesCoins.Font;
			tabCheques.Format.Alignment = StringAlignment.Center;
			tabCheques.Format.LineAlignment = StringAlignment.Center;
			tabCheques.Text = "Cheques";
			tabCheques.Name = "tabCheques";
			tabCheques.Click += new EventHandler(tab_Click);
			this.AddControl(tabCheques);

			tabCustomItems = new RemoteLabel();
			tabCustomItems.Bounds = ScaledRectangle(200, 229, 50, 22);
			tabCustomItems.BackColor = Color.LightGray;
			tabCustomItems.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
			tabCustomItems.Font = tabNotesCoins.Font;
			tabCustomItems.Format.Alignment = StringAlignment.Center;
			tabCustomItems.Format.LineAlignment = StringAlignment.Center;
			tabCustomItems.Text = "Extra Items";
			tabCustomItems.Name = "tabCustomItems";
			tabCustomItems.Click += new EventHandler(tab_Click);
			this.AddControl(tabCustomItems);

			tabs = new RemoteLabel[] 
				{ 
					tabNotesCoins, 
					tabCurrencies, 
					tabVouchers, 
					tabCreditCards, 
					tabCheques, 
					tabCustomItems 
				};


			lblTabTotal = new RemoteLabel();
			lblTabTotal.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThick;
			lblTabTotal.Font = new Font("Tahoma", 11 * this.FontFactor, System.Drawing.FontStyle.Bold);
			lblTabTotal.Format.LineAlignment = StringAlignment.Far;
			lblTabTotal.Format.Alignment = StringAlignment.Center;
			lblTabTotal.BackColor = Color.White;
			lblTabTotal.Bounds = ScaledRectangle(3, 256, 117, 24);
			this.AddControl(lblTabTotal);

			lblTotal = new RemoteLabel();
			lblTotal.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThick;
			lblTotal.Font = new Font("Tahoma", 11 * this.FontFactor, System.Drawing.FontStyle.Bold);
			lblTotal.Format.LineAlignment = StringAlignment.Far;
			lblTotal.Format.Alignment = StringAlignment.Center;
			lblTotal.BackColor = Color.White;
			lblTotal.Bounds = ScaledRectangle(122, 256, 115, 24);
			this.AddControl(lblTotal);

			RemoteButton btnSavePrint = new RemoteButton();
			btnSavePrint.Font = new Font("Tahoma", 9 * this.FontFactor);
			btnSavePrint.BackColor = Color.Lime;
			btnSavePrint.Bounds = ScaledRectangle(1, 284, 59, 35);
			btnSavePrint.Text = "Save/print";
			btnSavePrint.Click += new EventHandler(btnSavePrint_Click);
			this.AddControl(btnSavePrint);

			btnClose = new RemoteButton();
			btnClose.Font = btnSavePrint.Font;
			btnClose.BackColor = Color.Yellow;
			btnClose.Bounds = ScaledRectangle(61, 284, 59, 35);
			btnClose.Text = "Close";
			btnClose.Click += new EventHandler(btnClose_Click);
			this.AddControl(btnClose);

			RemoteButton btnResetPage = new RemoteButton();
			btnResetPage.Font = btnSavePrint.Font;
			btnResetPage.BackColor = Color.Red;
			btnResetPage.Bounds = ScaledRectangle(121, 284, 59, 35);
			btnResetPage.Text = "Reset page";
			btnResetPage.Click += new EventHandler(btnResetPage_Click);
			this.AddControl(btnResetPage);

			RemoteButton btnResetAll = new RemoteButton();
			btnResetAll.Font = btnSavePrint.Font;
			btnResetAll.BackColor = Color.LightGray;
			btnResetAll.Bounds = ScaledRectangle(181, 284, 59, 35);
			btnResetAll.Text = "Reset all";
			btnResetAll.Click += new EventHandler(btnResetAll_Click);
			this.AddControl(btnResetAll);

			btnCashTotalAmount = new RemoteButton();
			btnCashTotalAmount.Font = new Font("Tahoma", 8 * this.FontFactor);
			btnCashTotalAmount.BackColor = Color.FromArgb(192, 255, 255);
			// Toggles between detailed notes/coins entry and a single cash total. It sits in the
			// tab row, and SetupForm and tab_Click show it only on the Notes page in the
			// DetailedOrFixedAmount mode.
			btnCashTotalAmount.Bounds = ScaledRectangle(180, 229, 59, 25);
			btnCashTotalAmount.Click += btnCashTotalAmount_Click;
			this.AddControl(btnCashTotalAmount);
		}

		/// <summary>
		/// Prepares the form for one drawer count. It builds the logic object, fills every list,
		/// removes tabs with nothing to count, writes the heading, sets the first page total, locks
		/// Close when required and chooses how notes and coins are entered.
		/// </summary>
		public void SetupForm(BLogic BL, DrawerContentsParameters param)
		{
			// Translation runs first, so the texts set below (the heading and toggle button)
			// overwrite any translated design-time text.
			TerminalManager.TranslateForm(this);

			this.BL = BL;

			// These header settings are assigned before the DrawerContentsLogic is built and
			// before its list headers and lists are created.
			DrawerContentsLogic.DrawerCountItemHeader.ChequeHasDetails = param.DrawerChequesDetails;
			DrawerContentsLogic.DrawerCountItemHeader.SystemParameters = BL.DB.SystemParameters;

			pnlAddedCashAmount.Visible = false;

            // The logic object gets the list boxes in its own order (cheques before cards and
            // vouchers), which differs from the tab order. The cash total label and both total
            // labels go with them, so it can update them directly.
            DCL = new DrawerContentsLogic(BL, param,
                lbNotesCoins, lbCurrencies, lbCheques, lbCreditCards, lbVouchers, lbCustomItems,
				lblAddedCashAmount, lblTabTotal, lblTotal, true);

			// Headers are created first, then one list for each kind of content.
			DCL.CreateListHeaders();
			DCL.CreateNotesCoinsList();
			DCL.CreateChequeList();
			DCL.CreateCreditCardsList();
			DCL.CreateCurrenciesList();
			DCL.CreateVouchersList();
			DCL.CreateCustomItemsList();

			bool hasCash = false;
			bool hasCheque = false;
			// The loop variable p is a local DbPayment, not the stored parameters field. The flags
			// record whether any cash or cheque payment type is present, and these decide whether
			// the Notes and Cheques tabs stay.
			foreach (DbPayment p in param.PaymentsDC)
			{
				if (p.Type == DbPayment.PaymentType.Cash) hasCash = true;
				if (p.Type == DbPayment.PaymentType.Cheque) hasCheque = true;
			}

			// Training counts get a different list background so they can be told apart from real
			// counts.
			if (param.Training)
			{
				lbNotesCoins.BackColor = Color.LemonChiffon;
				lbCheques.BackColor = Color.LemonChiffon;
				lbCreditCards.BackColor = Color.LemonChiffon;
				lbVouchers.BackColor = Color.LemonChiffon;
				lbCurrencies.BackColor = Color.LemonChiffon;
				lbCustomItems.BackColor = Color.LemonChiffon;
			}

			lbNotesCoins.ButtonsOnLeft = param.ListOnLeft;
			lbCheques.ButtonsOnLeft = param.ListOnLeft;
			lbCreditCards.ButtonsOnLeft = param.ListOnLeft;
			lbVouchers.ButtonsOnLeft = param.ListOnLeft;
			lbCurrencies.ButtonsOnLeft = param.ListOnLeft;
			lbCustomItems.ButtonsOnLeft = param.ListOnLeft;

			lblMessage.Text = "";
			// The heading is built as an optional translated "Training " prefix followed by
			// "Initial drawer count" or "Final drawer count".
			if (param.Training)
			{
				lblMessage.Text += Translation.Trl.T("Training ");
			}

			// An initial count always drops the Cards, Vouchers and Cheques tabs. It keeps Notes
			// only when a cash payment exists, and Currencies only when any currency is defined.
			if (param.DrawerCount.IsInitDrawerCount)
			{
				if (!hasCash)
				{
					RemoveTabPage(tabNotesCoins);
				}

				if (param.CurrenciesDC.Length == 0)
				{
					RemoveTabPage(tabCurrencies);
				}

				RemoveTabPage(tabCreditCards);
				RemoveTabPage(tabVouchers);
				RemoveTabPage(tabCheques);
				lblMessage.Text += Translation.Trl.T("Initial drawer count");
			}
			else
			{
				if (!hasCash)
				{
					RemoveTabPage(tabNotesCoins);
				}

				if (param.CurrenciesDC.Length == 0)
				{
					RemoveTabPage(tabCurrencies);
				}

				// In a final count the Cards tab needs at least one card and
				// DrawerCreditCardsDetails set. For example, three cards with details off still
				// remove the tab.
				if (param.CreditCardsDC.Length == 0 || !param.DrawerCreditCardsDetails)
				{
					RemoveTabPage(tabCreditCards);
				}

				if (param.VouchersDC.Length == 0)
				{
					RemoveTabPage(tabVouchers);
				}

				if (!hasCheque)
				{
					RemoveTabPage(tabCheques);
				}
				lblMessage.Text += Translation.Trl.T("Final drawer count");
			}

			// The Extra Items tab depends only on there being custom values, whichever kind of
			// count this is.
			if (param.CustomValues.Length == 0)
			{
				RemoveTabPage(tabCustomItems);
			}

			// A non-empty description replaces the whole heading, including the training prefix.
			if (!string.IsNullOrEmpty(param.Description))
			{
				lblMessage.Text = param.Description;
			}

			// On a freshly built form lbNotesCoins is still visible and the panel was just hidden,
			// so GetActiveList returns NotesCoins here. RemoveTabPage hides only tab labels, never
			// lists.
			DCL.CalculateTabTotal(GetActiveList());

			// A mandatory initial count cannot be closed without saving, because Close is disabled
			// and only Save/print can end the dialog.
			if (param.InitialDrawerCountMandatory && param.DrawerCount.IsInitDrawerCount)
			{
				btnClose.Enabled = false;
			}

			DCL.IsWithdrawal = param.IsWithdrawal;

			// OnlyDetailed and OnlyFixedAmount force the input mode and hide the toggle.
			// DetailedOrFixedAmount keeps the logic object's current setting and labels the toggle
			// with the other mode. Any other value leaves the flag and the button unchanged.
			switch (param.NoteInputMode)
			{
				case DbShop.DrawerCashCountModes.OnlyDetailed:
					DCL.AddedCashAmountUsed = false;
					btnCashTotalAmount.Visible = false;
					break;
				case DbShop.DrawerCashCountModes.OnlyFixedAmount:
					DCL.AddedCashAmountUsed = true;
					btnCashTotalAmount.Visible = false;
					break;
				case DbShop.DrawerCashCountModes.DetailedOrFixedAmount:
					if (DCL.AddedCashAmountUsed)
					{
						btnCashTotalAmount.Text = QUAVORIX.Translation.Trl.T("Specify detailed notes/coins");
					}
					else
					{
						btnCashTotalAmount.Text = QUAVORIX.Translation.Trl.T("Specify cash total amount");
					}
					break;
			}
			// Shows either the notes/coins list or the cash total panel, following the flag chosen
			// above.
			lbNotesCoins.Visible = !DCL.AddedCashAmountUsed;
			pnlAddedCashAmount.Visible = DCL.AddedCashAmountUsed;

			// Stored last, so handlers that read p see the parameters of this setup.
			this.p = param;
		}

		/// <summary>
		/// Hides one tab label and packs every still-visible tab from left position 2. Each tab
		/// overlaps its left neighbour by one pixel to share a border. For example, with three
		/// visible tabs 50 wide the lefts become 2, 51 and 100. The page's list box is not touched.
		/// </summary>
		private void RemoveTabPage(RemoteLabel page)
		{
			page.Visible = false;

			Int32 left = 2;
			for (Int32 p = 0; p < this.tabs.Length; p++)
			{
				if (tabs[p].Visible)
				{
					tabs[p].Left = left;
					left += tabs[p].Width - 1;
				}
			}
		}

		/// <summary>
		/// Selects the page of the clicked tab. Its list (or the cash panel, for Notes in
		/// total-amount mode) is shown and its tab turns white. Every other list is hidden and its
		/// tab turned gray.
		/// </summary>
		private void tab_Click(object sender, EventArgs e)
		{
			RemoteLabel tab = (RemoteLabel)sender;

			for (Int32 i = 0; i < this.tabs.Length; i++)
			{
				if (this.tabs[i] == tab)
				{
					if (tab == tabNotesCoins && this.DCL.AddedCashAmountUsed)
					{
						this.pnlAddedCashAmount.Visible = true;
					}
					else
					{
						this.listBoxes[i].Visible = true;
					}
					this.tabs[i].BackColor = Color.White;
				}
				else
				{
					// The cash panel belongs to the Notes page, so it is hidden whenever a
					// different tab is clicked. When Notes itself is clicked, the first branch
					// decides.
					if (tab != tabNotesCoins)
					{
						this.pnlAddedCashAmount.Visible = false;
					}
					this.listBoxes[i].Visible = false;
					this.tabs[i].BackColor = Color.LightGray;
				}
			}

			
			// The active page is read back from visibility after the switch. The toggle button
			// appears only on the Notes page in DetailedOrFixedAmount mode, and that page's total
			// is recomputed.
			DrawerContentsLogic.ActiveList actList = this.GetActiveList();
			if ( actList== DrawerContentsLogic.ActiveList.NotesCoins)
			{
				if (this.p.NoteInputMode == DbShop.DrawerCashCountModes.DetailedOrFixedAmount)
				{
					btnCashTotalAmount.Visible = true;
				}

			}
			else
			{
				btnCashTotalAmount.Visible = false;
			}
			DCL.CalculateTabTotal(actList);
			this.Refresh();

			
		}

		private void btnSavePrint_Click(object sender, EventArgs e)
		{
			this.SavePrint(true);
		}

		/// <summary>
		/// Saves and prints through the logic object. doDrawerCheck is false only on the Close path
		/// that saves without stopping. If the save fails, the form stays open.
		/// </summary>
		private void SavePrint(Boolean doDrawerCheck)
		{
			DrawerCountTolerance[] tolerances;
			if (DCL.SaveAndPrint(doDrawerCheck, out tolerances))
			{
				// Any tolerance breaches are shown in a dialog. An OK result from it rolls the
				// save back with AbortSave and keeps this form open. Any other result lets the
				// form close with OK.
				if (tolerances.Length > 0)
				{
					using (RemoteDrawerToleranceCheckForm rTcF = new RemoteDrawerToleranceCheckForm(tolerances, DCL.IsModifiable))
					{
						if (rTcF.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							this.DCL.AbortSave();
							return;
						}
					}
				}

				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		/// <summary>
		/// A mandatory final count cannot simply be cancelled. The user picks one of three answers,
		/// and the returned result's string form is compared with "0", "1" and "2", the indexes of
		/// the button texts added in order.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			if (p.FinalDrawerCountMandatory && !p.DrawerCount.IsInitDrawerCount)
			{

				MessageBoxParameters mboxparam = new MessageBoxParameters(QUAVORIX.Translation.Trl.T("Do you want to stop closing?"));
				mboxparam.ButtonsText.Clear();
				mboxparam.ButtonsText.Add(QUAVORIX.Translation.Trl.T("Yes, saving drawer count"));
				mboxparam.ButtonsText.Add(QUAVORIX.Translation.Trl.T("Yes, discarding drawer count"));
				mboxparam.ButtonsText.Add(QUAVORIX.Translation.Trl.T("No, continue closing"));

				string choice = this.BL.MessageBox(mboxparam).ToString();

				// "0" keeps the count and stops closing. It saves without the drawer check, so the
				// form closes only if that save succeeds.
				if (choice == "0")
				{
					this.p.AbortClosing = true;
					this.SavePrint(false);
				}
				else if (choice == "1")
				{
					this.p.AbortClosing = true;
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				}
				else if (choice == "2")
				{
					this.p.AbortClosing = false;
					return;
				}

			}
			else
			{
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}
		/// <summary>
		/// Finds the current page from visibility in a fixed order: Notes (list or cash panel)
		/// first, then Currencies, Cards, Cheques and Extra Items. If none of them is visible, it
		/// returns Vouchers.
		/// </summary>
		private DrawerContentsLogic.ActiveList GetActiveList()
		{
			if (lbNotesCoins.Visible || pnlAddedCashAmount.Visible)
				return DrawerContentsLogic.ActiveList.NotesCoins;
			else if (lbCurrencies.Visible)
				return DrawerContentsLogic.ActiveList.Currencies;
			else if (lbCreditCards.Visible)
				return DrawerContentsLogic.ActiveList.CreditCards;
			else if (lbCheques.Visible)
				return DrawerContentsLogic.ActiveList.Cheques;
			else if (lbCustomItems.Visible)
				return DrawerContentsLogic.ActiveList.CustomItems;
			else
				return DrawerContentsLogic.ActiveList.Vouchers;
		}

		/// <summary>
		/// Both reset buttons pass the active page. What each reset clears is decided inside the
		/// logic object.
		/// </summary>
		private void btnResetPage_Click(object sender, EventArgs e)
		{
			DCL.ResetPage(this.GetActiveList());
		}

		private void btnResetAll_Click(object sender, EventArgs e)
		{
			DCL.ResetAll(this.GetActiveList());
		}
		/// <summary>
		/// Each list click updates the clicked item through the logic object and then redraws that
		/// same list with false. Cards and cheques share UpdateMasterDetail with false, while
		/// vouchers pass true.
		/// </summary>
		private void lbNotesCoins_ListClick(PosListBoxItem item)
		{
            DCL.UpdateNotesCoins(item);
            DCL.RedrawNotesCoinsListbox(false);
		}

		private void lbCurrencies_ListClick(PosListBoxItem item)
		{
            DCL.UpdateCurrencies(item, true);
            DCL.RedrawCurrenciesListbox(false);
		}

		private void lbCreditCards_ListClick(PosListBoxItem item)
		{
            DCL.UpdateMasterDetail(item, false);
            DCL.RedrawCreditCardsListbox(false);
		}

		private void lbVouchers_ListClick(PosListBoxItem item)
		{
            DCL.UpdateMasterDetail(item, true);
            DCL.RedrawVouchersListbox(false);
		}

		private void lbCheques_ListClick(PosListBoxItem item)
		{
            DCL.UpdateMasterDetail(item, false);
            DCL.RedrawChequesListbox(false);
		}

        private void lbCustomItems_ListClick(PosListBoxItem item)
		{
            DCL.UpdateCustomItems(item);
            DCL.RedrawCustomItemsListbox(false);
		}

		/// <summary>
		/// Opens entry of the single cash total handled by the logic object, which owns
		/// lblAddedCashAmount.
		/// </summary>
		private void btnAddedCashAmount_Click(object sender, EventArgs e)
		{
			this.DCL.UpdateTotalCashAmount();
		}

		/// <summary>
		/// Swaps between the detailed notes/coins list and the cash total panel. The button text
		/// then names the mode a further click would switch to, as SetupForm does for
		/// DetailedOrFixedAmount.
		/// </summary>
		private void btnCashTotalAmount_Click(object sender, EventArgs e)
		{
			DCL.AddedCashAmountUsed = !DCL.AddedCashAmountUsed;
			lbNotesCoins.Visible = !DCL.AddedCashAmountUsed;
			pnlAddedCashAmount.Visible = DCL.AddedCashAmountUsed;
			if (DCL.AddedCashAmountUsed)
			{
				btnCashTotalAmount.Text = QUAVORIX.Translation.Trl.T("Specify detailed notes/coins");
			}
			else
			{
				btnCashTotalAmount.Text = QUAVORIX.Translation.Trl.T("Specify cash total amount");
			}

		}

	}
}
