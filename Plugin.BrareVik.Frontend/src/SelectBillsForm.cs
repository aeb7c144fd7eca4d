/*
 * Shows a modal picker listing the given bills for transfer, under a line naming the source
 * operator. The constructor builds a header and one row per TableBillSelection, and each row keeps
 * its bill object. Select All and Unselect All change only the rows. Confirm writes every row's
 * state back onto the caller's objects and closes with OK only when at least one bill is checked.
 * Cancel closes without touching the objects, so the caller reads the choice from its own list
 * after the dialog returns.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Translation;
using System.Collections.Generic;
using System.Drawing;

namespace Plugin.BrareVik.Frontend
{
  internal class SelectBillsForm : System.Windows.Forms.Form
  {
    public PosListBox lbBills;
    private PosButton2 btAccept;
    private PosButton2 btCancel;
    private Panel panel1;
    private Label lbTitle;
    private PosButton2 btnSelectAll;
    private PosButton2 btnUnselectAll;
    private Label lblSourcerOperator;
    /// <summary>
    /// Used only to show the warning when Confirm is pressed with no bill checked.
    /// </summary>
    private BLogic BL;

    private void InitializeComponent()
    {
      this.lbBills = new PosListBox();
      this.btAccept = new PosButton2();
      this.btCancel = new PosButton2();
      this.panel1 = new Panel();
      this.lbTitle = new Label();
      this.btnSelectAll = new PosButton2();
      this.btnUnselectAll = new PosButton2();
      this.lblSourcerOperator = new Label();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lbBills
      // 
      this.lbBills.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      this.lbBills.AutomaticScrollHandling = true;
      this.lbBills.BackColor = SystemColors.Window;
      this.lbBills.ButtonsColor = SystemColors.Control;
      this.lbBills.ButtonsOnLeft = false;
      this.lbBills.DefaultListAlternateBackColor = Color.Transparent;
      this.lbBills.DefaultListBackColor = Color.White;
      this.lbBills.DisableAlternateColors = false;
      this.lbBills.DisplaySkinCheckbox = false;
      this.lbBills.DrawInvalid = false;
      this.lbBills.Header = null;
      this.lbBills.ItemHeightPercent = 130F;
      this.lbBills.Location = new Point(12, 111);
      this.lbBills.MinimumSize = new Size(55, 45);
      this.lbBills.MultiSelect = false;
      this.lbBills.Name = "lbBills";
      this.lbBills.ScrollButtonsPercentWidth = 13;
      this.lbBills.ShowCloseButton = false;
      this.lbBills.ShowLoadingIcon = false;
      this.lbBills.ShowOfflineIcon = false;
      this.lbBills.ShowP2POfflineIcon = null;
      this.lbBills.ShowPrintButton = false;
      this.lbBills.ShowSelectAllButton = false;
      this.lbBills.ShowStatusPanel = false;
      this.lbBills.ShowTrainingBackground = false;
      this.lbBills.Size = new Size(747, 412);
      this.lbBills.SkipItemColumns = true;
      this.lbBills.TabIndex = 12;
      // 
      // btAccept
      // 
      this.btAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btAccept.BackColor = Color.Lime;
      this.btAccept.DialogResult = DialogResult.None;
      this.btAccept.DisplaySkinCheckbox = false;
      this.btAccept.DoubleClickToClick = true;
      this.btAccept.DrawFocusRectangle = false;
      this.btAccept.DrawInvalid = false;
      this.btAccept.DrawPushed = false;
      this.btAccept.DrawShadow = false;
      this.btAccept.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
      this.btAccept.ForcedParent = null;
      this.btAccept.Image = null;
      this.btAccept.ImagePosition = default(ImgPosition);
      this.btAccept.InvertedColors = false;
      this.btAccept.Location = new Point(589, 529);
      this.btAccept.MinimumSize = new Size(30, 20);
      this.btAccept.Name = "btAccept";
      this.btAccept.Size = new Size(170, 48);
      this.btAccept.TabIndex = 11;
      this.btAccept.TabStop = false;
      this.btAccept.Text = "Confirm";
      this.btAccept.UseVisualStyleBackColor = false;
      this.btAccept.Click += new EventHandler(this.btAccept_Click);
      // 
      // btCancel
      // 
      this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btCancel.BackColor = Color.Red;
      this.btCancel.DialogResult = DialogResult.None;
      this.btCancel.DisplaySkinCheckbox = false;
      this.btCancel.DoubleClickToClick = true;
      this.btCancel.DrawFocusRectangle = false;
      this.btCancel.DrawInvalid = false;
      this.btCancel.DrawPushed = false;
      this.btCancel.DrawShadow = false;
      this.btCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
      this.btCancel.ForcedParent = null;
      this.btCancel.Image = null;
      this.btCancel.ImagePosition = default(ImgPosition);
      this.btCancel.InvertedColors = false;
      this.btCancel.Location = new Point(12, 529);
      this.btCancel.MinimumSize = new Size(30, 20);
      this.btCancel.Name = "btCancel";
      this.btCancel.Size = new Size(170, 48);
      this.btCancel.TabIndex = 11;
      this.btCancel.TabStop = false;
      this.btCancel.Text = "Cancel";
      this.btCancel.UseVisualStyleBackColor = false;
      this.btCancel.Click += new EventHandler(this.btCancel_Click);
      // 
      // panel1
      // 
      this.panel1.BackColor = SystemColors.ActiveCaption;
      this.panel1.BorderStyle = BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.lbTitle);
      this.panel1.Location = new Point(12, 14);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(747, 59);
      this.panel1.TabIndex = 14;
      // 
      // lbTitle
      // 
      this.lbTitle.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
      this.lbTitle.Location = new Point(19, 6);
      this.lbTitle.Name = "lbTitle";
      this.lbTitle.Size = new Size(704, 45);
      this.lbTitle.TabIndex = 15;
      this.lbTitle.Text = "Select Bills to transfer";
      this.lbTitle.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // btnSelectAll
      // 
      this.btnSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnSelectAll.DialogResult = DialogResult.None;
      this.btnSelectAll.DisplaySkinCheckbox = false;
      this.btnSelectAll.DoubleClickToClick = true;
      this.btnSelectAll.DrawFocusRectangle = false;
      this.btnSelectAll.DrawInvalid = false;
      this.btnSelectAll.DrawPushed = false;
      this.btnSelectAll.DrawShadow = false;
      this.btnSelectAll.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
      this.btnSelectAll.ForcedParent = null;
      this.btnSelectAll.Image = null;
      this.btnSelectAll.ImagePosition = default(ImgPosition);
      this.btnSelectAll.InvertedColors = false;
      this.btnSelectAll.Location = new Point(202, 529);
      this.btnSelectAll.MinimumSize = new Size(30, 20);
      this.btnSelectAll.Name = "btnSelectAll";
      this.btnSelectAll.Size = new Size(170, 48);
      this.btnSelectAll.TabIndex = 15;
      this.btnSelectAll.TabStop = false;
      this.btnSelectAll.Text = "Select All";
      this.btnSelectAll.UseVisualStyleBackColor = true;
      this.btnSelectAll.Click += new EventHandler(this.btnSelectAll_Click);
      // 
      // btnUnselectAll
      // 
      this.btnUnselectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnUnselectAll.DialogResult = DialogResult.None;
      this.btnUnselectAll.DisplaySkinCheckbox = false;
      this.btnUnselectAll.DoubleClickToClick = true;
      this.btnUnselectAll.DrawFocusRectangle = false;
      this.btnUnselectAll.DrawInvalid = false;
      this.btnUnselectAll.DrawPushed = false;
      this.btnUnselectAll.DrawShadow = false;
      this.btnUnselectAll.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
      this.btnUnselectAll.ForcedParent = null;
      this.btnUnselectAll.Image = null;
      this.btnUnselectAll.ImagePosition = default(ImgPosition);
      this.btnUnselectAll.InvertedColors = false;
      this.btnUnselectAll.Location = new Point(399, 529);
      this.btnUnselectAll.MinimumSize = new Size(30, 20);
      this.btnUnselectAll.Name = "btnUnselectAll";
      this.btnUnselectAll.Size = new Size(170, 48);
      this.btnUnselectAll.TabIndex = 16;
      this.btnUnselectAll.TabStop = false;
      this.btnUnselectAll.Text = "Unselect All";
      this.btnUnselectAll.UseVisualStyleBackColor = true;
      this.btnUnselectAll.Click += new EventHandler(this.btnUnselectAll_Click);
      // 
      // lblSourcerOperator
      // 
      this.lblSourcerOperator.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
      this.lblSourcerOperator.Location = new Point(12, 76);
      this.lblSourcerOperator.Name = "lblSourcerOperator";
      this.lblSourcerOperator.Size = new Size(747, 32);
      this.lblSourcerOperator.TabIndex = 17;
      this.lblSourcerOperator.Text = "Source Operator";
      this.lblSourcerOperator.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // SelectBillsForm
      // 
      this.ClientSize = new Size(771, 589);
      this.ControlBox = false;
      this.Controls.Add(this.lblSourcerOperator);
      this.Controls.Add(this.btnUnselectAll);
      this.Controls.Add(this.btnSelectAll);
      this.Controls.Add(this.btAccept);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.lbBills);
      this.Controls.Add(this.btCancel);
      this.MaximizeBox = false;
      this.MinimumSize = new Size(787, 605);
      this.Name = "SelectBillsForm";
      this.ShowInTaskbar = false;
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    public SelectBillsForm(BLogic BL, List<TableBillSelection> bills, DbOperator sourceOperator)
    {
      this.BL = BL;
      InitializeComponent();
      SkinHelper.ApplySkinToForm(this);
      UserInterfaceHelper.TranslateForm(this);
      UserInterfaceHelper.CenterWindow(this);
      
      // sourceOperator must not be null, because Code and Description are read from it with no
      // check.
      lblSourcerOperator.Text = Trl.T("Source Operator: {0} {1}", sourceOperator.Code, sourceOperator.Description);

      // display all bills
      lbBills.MultiSelect = true;

      // Header widths 35, 35 and 30 match the row cells below so the columns line up. The header
      // row cannot be selected.
      PosListBoxItem header = new PosListBoxItem(0, 0, 0, false) { Font = new Font("Arial", 15, FontStyle.Bold), BackColor = Color.Khaki, DrawTopLine = true, ItemID = 0 };
      header.AddItemCell(new PosListBoxItemCell(Trl.T("Hall"), ContentAlignment.MiddleCenter, 35));
      header.AddItemCell(new PosListBoxItemCell(Trl.T("Table"), ContentAlignment.MiddleCenter, 35));
      header.AddItemCell(new PosListBoxItemCell(Trl.T("Bill"), ContentAlignment.MiddleCenter, 30));
      header.Selectable = false;
      lbBills.Header = header;

      // Rows are numbered from 1, in the order of the given list.
      int line = 1;
      Font rowFont = new Font("Arial", 13, FontStyle.Bold);
      foreach (var bill in bills)
      {
        PosListBoxItem item = new PosListBoxItem(1, line++, 0, true) { Font = rowFont };
        // A bill without a hall shows an empty cell.
        item.AddItemCell(new PosListBoxItemCell(bill.Hall == null ? string.Empty : bill.Hall.Code.ToString(), ContentAlignment.MiddleCenter, 35));
        // Unlike Hall, Table is read with no null check, so every bill needs a table.
        item.AddItemCell(new PosListBoxItemCell(bill.Table.Code, ContentAlignment.MiddleCenter, 35));
        item.AddItemCell(new PosListBoxItemCell(bill.BillNum.ToString(), ContentAlignment.MiddleCenter, 30));
        item.Selectable = true;
        item.Selected = false;
        // This holds the caller's own object, not a copy. btAccept_Click reads it back, so the
        // flags it writes land in the caller's list.
        item.ItemObject = bill;
        foreach (var cell in item.ItemCells) { cell.DrawGrid.DrawRight = true; cell.DrawGrid.DrawBottom = true;}

        lbBills.AddItem(item);
      }

      lbBills.ShowLastItem();
      lbBills.Invalidate();
      UserInterfaceHelper.TranslateForm(this);
    }

    private void btnSelectAll_Click(object sender, EventArgs e)
    {
      // This marks rows only. The Selected flags on the bill objects stay unchanged until Confirm.
      for (int i = 0; i < lbBills.Count; i++)
      {
        lbBills[i].Selected = true;
      }
      lbBills.ShowLastItem();
      lbBills.Invalidate();
    }

    private void btnUnselectAll_Click(object sender, EventArgs e)
    {
      // Like Select All, this clears only the rows. The objects' flags are untouched until
      // Confirm.
      for (int i = 0; i < lbBills.Count; i++)
      {
        lbBills[i].Selected = false;
      }
      lbBills.ShowLastItem();
      lbBills.Invalidate();
    }

    private void btCancel_Click(object sender, EventArgs e)
    {
      // Because only Confirm writes flags, cancelling leaves each bill's Selected value as it was
      // before the dialog opened.
      this.DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Copies each row's check state onto the TableBillSelection objects passed to the constructor,
    /// so the caller reads the choice from its own list.
    /// </summary>
    private void btAccept_Click(object sender, EventArgs e)
    {
      int selectedBills = 0;
      for (int i = 0; i < lbBills.Count; i++)
      {
        // The as-cast with the null check skips any row whose ItemObject is not a
        // TableBillSelection. Such a row is neither written nor counted.
        TableBillSelection item = lbBills[i].ItemObject as TableBillSelection;
        if (item != null)
        {
          // Unchecked rows are written as false too, clearing any earlier flag.
          item.Selected = lbBills[i].Selected;
          if (item.Selected)
            selectedBills++;
        }
      }
      // With nothing selected the dialog stays open, and every flag has already been written back
      // as false.
      if (selectedBills == 0)
      {
        this.BL.MsgWarning(Trl.T("No bill has been selected, cannot proceed."), int.MaxValue);
        return;
      }

      // Setting DialogResult closes the modal dialog. OK is reached only with at least one bill
      // selected.
      this.DialogResult = DialogResult.OK;
    }
  }
}
