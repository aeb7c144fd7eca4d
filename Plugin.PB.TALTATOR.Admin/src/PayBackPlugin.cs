/*
 * Adds a read-only grid tab to every TransactionsForm the host creates. Register subscribes to the
 * plugin manager's form-initialized event, and the handler passes only TransactionsForm instances
 * on to CustomizeTransactionsForm. That method finds the form's tab control by name and appends a
 * new page. It then builds a GridView and a DbGrid by hand, styles the view and locks it against
 * editing, and declares three database columns. The grid is bound to the form's own dbController
 * and table TRANS_PAYBACK, and is placed on the page only once it is fully configured.
 */
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Plugin.PB.TALTATOR.Admin
{
	/// <summary>
	/// Holds no fields, so nothing is shared between forms: each call to CustomizeTransactionsForm
	/// creates a fresh view, grid and tab page for the form it receives.
	/// </summary>
	public class PayBackPlugin : IPlugin 
	{
		#region IPlugin Members
		/// <summary>
		/// The only work at registration time is the event subscription; the tab is built later,
		/// once per initialized form. The return value is always false.
		/// </summary>
		public bool Register(PluginManager PM, MainForm mainForm)
		{
			// Event subscriptions stack, so calling Register twice on the same manager would run
			// the handler twice per form and add two identical tabs.
			PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
			return false;
		}
		#endregion

		/// <summary>
		/// Runs for every FormBase the manager initializes, whatever its type; forms that are not
		/// TransactionsForm pass through untouched.
		/// </summary>
		private void PM_OnFormBaseInitialized(FormBase form)
		{
			// The is test is false for null, so a null form never reaches the cast or the
			// customization.
			if (form is TransactionsForm) CustomizeTransactionsForm((TransactionsForm)form);
		}

		/// <summary>
		/// Protected, so a subclass can call it directly. A null form returns silently, but a form
		/// without a suitable tab control throws ApplicationException, which propagates out of the
		/// event handler to whoever raised the event.
		/// </summary>
		protected void CustomizeTransactionsForm(TransactionsForm transForm)
		{
			// aggiungo il proprio controllo al tab del form Transazioni
			if (transForm == null) return;
			// The as cast yields null both when no control named "tabControl" exists and when it
			// exists but is not an XtraTabControl; the next line treats both cases the same way.
			XtraTabControl tabControl = transForm.GetControlByName("tabControl") as XtraTabControl;
			// The message says, in Italian, that the form cannot be added to the transactions
			// control.
			if (tabControl == null) throw new ApplicationException("PayBack plugin: non posso aggiungere il form al controllo transazioni");
			XtraTabPage tabPage = new XtraTabPage();
			// Add appends the page after any tabs the form already has, so the new tab always
			// appears last.
			tabControl.TabPages.Add(tabPage);
			tabPage.Name = "xrtpPayBack";
			tabPage.Text = "PayBack";
			// con dbGrid uso direttamente il generatore di gridview, per configurarlo devo crearmi tutto il necessario a monte
			GridView gvPayBack;
			// The grid is declared as DbGrid rather than a plain GridControl because its
			// DbColumns, DbController and key fields are what load the data shown in the view.
			DbGrid grdPayBack;
			gvPayBack = new DevExpress.XtraGrid.Views.Grid.GridView();
			grdPayBack = new QUAVORIX.Admin.Components.DbGrid();
			// attenzione, quando si crea un gridview non gli presenta le colonni automaticamente, come un dbgrid
			gvPayBack.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			gvPayBack.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
			gvPayBack.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			gvPayBack.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			gvPayBack.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			gvPayBack.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
			gvPayBack.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
			gvPayBack.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
			gvPayBack.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			gvPayBack.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			gvPayBack.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			gvPayBack.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.DetailTip.Options.UseBackColor = true;
			gvPayBack.Appearance.DetailTip.Options.UseForeColor = true;
			gvPayBack.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			gvPayBack.Appearance.Empty.ForeColor = System.Drawing.Color.White;
			gvPayBack.Appearance.Empty.Options.UseBackColor = true;
			gvPayBack.Appearance.Empty.Options.UseForeColor = true;
			// BackColor, BackColor2 and GradientMode together paint even rows with a diagonal
			// gradient; these settings show only because EnableAppearanceEvenRow is set to true
			// further down.
			gvPayBack.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			gvPayBack.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
			// Every appearance that sets a font gets its own new Tahoma 8pt Font instance rather
			// than sharing one object.
			gvPayBack.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
			gvPayBack.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			gvPayBack.Appearance.EvenRow.Options.UseBackColor = true;
			gvPayBack.Appearance.EvenRow.Options.UseFont = true;
			gvPayBack.Appearance.EvenRow.Options.UseForeColor = true;
			gvPayBack.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			gvPayBack.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
			gvPayBack.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			gvPayBack.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			gvPayBack.Appearance.FilterCloseButton.Options.UseBackColor = true;
			gvPayBack.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			gvPayBack.Appearance.FilterCloseButton.Options.UseForeColor = true;
			gvPayBack.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
			gvPayBack.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			gvPayBack.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
			gvPayBack.Appearance.FilterPanel.Options.UseBackColor = true;
			gvPayBack.Appearance.FilterPanel.Options.UseForeColor = true;
			gvPayBack.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			gvPayBack.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.FixedLine.Options.UseBackColor = true;
			gvPayBack.Appearance.FixedLine.Options.UseForeColor = true;
			gvPayBack.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			gvPayBack.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
			gvPayBack.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.FocusedCell.Options.UseBackColor = true;
			gvPayBack.Appearance.FocusedCell.Options.UseFont = true;
			gvPayBack.Appearance.FocusedCell.Options.UseForeColor = true;
			gvPayBack.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
			gvPayBack.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
			gvPayBack.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			gvPayBack.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			gvPayBack.Appearance.FocusedRow.Options.UseBackColor = true;
			gvPayBack.Appearance.FocusedRow.Options.UseFont = true;
			gvPayBack.Appearance.FocusedRow.Options.UseForeColor = true;
			gvPayBack.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.FooterPanel.Options.UseBackColor = true;
			gvPayBack.Appearance.FooterPanel.Options.UseBorderColor = true;
			gvPayBack.Appearance.FooterPanel.Options.UseForeColor = true;
			gvPayBack.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.GroupButton.Options.UseBackColor = true;
			gvPayBack.Appearance.GroupButton.Options.UseBorderColor = true;
			gvPayBack.Appearance.GroupButton.Options.UseForeColor = true;
			gvPayBack.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			gvPayBack.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			gvPayBack.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.GroupFooter.Options.UseBackColor = true;
			gvPayBack.Appearance.GroupFooter.Options.UseBorderColor = true;
			gvPayBack.Appearance.GroupFooter.Options.UseForeColor = true;
			gvPayBack.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
			gvPayBack.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			gvPayBack.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
			gvPayBack.Appearance.GroupPanel.Options.UseBackColor = true;
			gvPayBack.Appearance.GroupPanel.Options.UseForeColor = true;
			gvPayBack.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
			gvPayBack.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.GroupRow.Options.UseBackColor = true;
			gvPayBack.Appearance.GroupRow.Options.UseForeColor = true;
			gvPayBack.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.HeaderPanel.Options.UseBackColor = true;
			gvPayBack.Appearance.HeaderPanel.Options.UseBorderColor = true;
			gvPayBack.Appearance.HeaderPanel.Options.UseForeColor = true;
			gvPayBack.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
			gvPayBack.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
			gvPayBack.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			gvPayBack.Appearance.HideSelectionRow.Options.UseBackColor = true;
			gvPayBack.Appearance.HideSelectionRow.Options.UseFont = true;
			gvPayBack.Appearance.HideSelectionRow.Options.UseForeColor = true;
			gvPayBack.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
			gvPayBack.Appearance.HorzLine.Options.UseBackColor = true;
			gvPayBack.Appearance.HorzLine.Options.UseForeColor = true;
			// Odd rows use the opposite diagonal but with both colours white, so they look flat;
			// this, too, needs EnableAppearanceOddRow to be true.
			gvPayBack.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			gvPayBack.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
			gvPayBack.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
			gvPayBack.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			gvPayBack.Appearance.OddRow.Options.UseBackColor = true;
			gvPayBack.Appearance.OddRow.Options.UseFont = true;
			gvPayBack.Appearance.OddRow.Options.UseForeColor = true;
			gvPayBack.Appearance.Preview.BackColor = System.Drawing.Color.White;
			gvPayBack.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
			gvPayBack.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
			gvPayBack.Appearance.Preview.Options.UseBackColor = true;
			gvPayBack.Appearance.Preview.Options.UseForeColor = true;
			gvPayBack.Appearance.Row.BackColor = System.Drawing.Color.White;
			gvPayBack.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
			gvPayBack.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			gvPayBack.Appearance.Row.Options.UseBackColor = true;
			gvPayBack.Appearance.Row.Options.UseFont = true;
			gvPayBack.Appearance.Row.Options.UseForeColor = true;
			gvPayBack.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
			gvPayBack.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			gvPayBack.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
			gvPayBack.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
			gvPayBack.Appearance.RowSeparator.Options.UseBackColor = true;
			gvPayBack.Appearance.RowSeparator.Options.UseFont = true;
			gvPayBack.Appearance.RowSeparator.Options.UseForeColor = true;
			gvPayBack.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
			gvPayBack.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			gvPayBack.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			gvPayBack.Appearance.SelectedRow.Options.UseBackColor = true;
			gvPayBack.Appearance.SelectedRow.Options.UseFont = true;
			gvPayBack.Appearance.SelectedRow.Options.UseForeColor = true;
			gvPayBack.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
			gvPayBack.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
			gvPayBack.Appearance.VertLine.Options.UseBackColor = true;
			gvPayBack.Appearance.VertLine.Options.UseForeColor = true;
			// Linking the view to its grid control here is one half of the pairing; the grid's
			// MainView and ViewCollection are set to this view further down.
			gvPayBack.GridControl = grdPayBack;
			// Horizontal scrolling is forced on because ColumnAutoWidth is switched off below:
			// columns keep their own widths instead of being squeezed to fit the page.
			gvPayBack.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
			gvPayBack.Name = "gvPayBack";
			// The view is display-only: no editing, filtering, grouping, sorting or column, footer
			// and group-panel menus, and the group panel itself is hidden.
			gvPayBack.OptionsBehavior.Editable = false;
			gvPayBack.OptionsCustomization.AllowFilter = false;
			gvPayBack.OptionsCustomization.AllowGroup = false;
			gvPayBack.OptionsCustomization.AllowSort = false;
			gvPayBack.OptionsMenu.EnableColumnMenu = false;
			gvPayBack.OptionsMenu.EnableFooterMenu = false;
			gvPayBack.OptionsMenu.EnableGroupPanelMenu = false;
			gvPayBack.OptionsView.ColumnAutoWidth = false;
			gvPayBack.OptionsView.EnableAppearanceEvenRow = true;
			gvPayBack.OptionsView.EnableAppearanceOddRow = true;
			gvPayBack.OptionsView.ShowGroupPanel = false;
			grdPayBack.CanMerge = false;
			// Assigned as an empty array rather than left unset, so the grid has no child grids
			// attached.
			grdPayBack.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			// Each entry gives a database field, its column caption, a search mode and a field
			// type. The card number is a string searched by equality, and both dates use Like; the
			// remaining arguments are identical across all three columns.
			grdPayBack.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
				new GridColumnData("CARD_PAYBACK", "Card PayBack", null, DbSearchMode.Equal, null, "", null, false, 2147483647, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false),
				new GridColumnData("DATE_EXTRACT", "Data invio PayBack", null, DbSearchMode.Like, null, "", null, false, 2147483647, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Date, false),
				new GridColumnData("DATE_UNDO", "Data invio annullo", null, DbSearchMode.Like, null, "", null, false, 2147483647, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Date, false)
			});
			// The grid reuses the transaction form's own dbController object, so it works through
			// the same controller as the rest of that form.
			grdPayBack.DbController = transForm.dbController;
			// Rows come from TRANS_PAYBACK; ForeignKeyField and PrimaryKeyField below name that
			// table's TRANSACTION_ID and EXTRACT columns for the grid to use.
			grdPayBack.DbTableName = "TRANS_PAYBACK";
			grdPayBack.ForeignKeyField = "TRANSACTION_ID";
			// Position and size are fixed pixel values, and no Dock or Anchor is set here.
			grdPayBack.Location = new System.Drawing.Point(3, 3);
			// MainView must refer to the same view that was linked to this grid above and that is
			// added to ViewCollection below; a mismatch would leave the styled, locked view
			// unused.
			grdPayBack.MainView = gvPayBack;
			grdPayBack.Name = "grdPayBack";
			grdPayBack.PrimaryKeyField = "EXTRACT";
			grdPayBack.Size = new System.Drawing.Size(612, 425);
			grdPayBack.TabIndex = 24;
			grdPayBack.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				gvPayBack
			});
			// The grid is put on the page only after its columns, controller, table and views are
			// all set, so it joins the tab in its final configuration.
			tabPage.Controls.Add(grdPayBack);
		}
	}
}
