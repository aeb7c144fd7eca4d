/*
 * A modal dialog shows a grid of macro keys and lets the user save, cancel, print or get help.
 * SetupKeys must run before the form is used, because closing, saving and printing all call the
 * configurator it stores. Cancel only sets the dialog result, so the Closing handler decides
 * whether the form really closes.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin;

public class MacroKeyboardForm : XtraForm
{
	/// <summary>
	/// Set only by SetupKeys and used by every handler except help and load.
	/// </summary>
	private KeyboardConfig configurator;

	private IContainer components;

	private SimpleButton btnClose;

	private SimpleButton btnPrint;

	private SimpleButton btnHelp;

	private SimpleButton btnSaveClose;

	private ButtonGrid grdKeys;

	public MacroKeyboardForm()
	{
		InitializeComponent();
	}

	public void SetupKeys(KeyboardConfig configurator)
	{
		this.configurator = configurator;
		configurator.CreateKeys(grdKeys, 5, 10, 2, 0);
		configurator.ShowGraphics = false;
		configurator.AssignGridKeys(grdKeys);
	}

	private void MacroKeyboardForm_Closing(object sender, CancelEventArgs e)
	{
		if (base.DialogResult == DialogResult.Cancel)
		{
			// On Cancel, the form stays open whenever KeyboardModified returns true. OK results
			// from Save and close skip this check.
			e.Cancel = configurator.KeyboardModified();
		}
	}

	private void btnClose_Click(object sender, EventArgs e)
	{
		base.DialogResult = DialogResult.Cancel;
	}

	private void btnSaveClose_Click(object sender, EventArgs e)
	{
		// Saving runs before the OK result, so the form closes only after SaveKeyboard returns.
		configurator.SaveKeyboard();
		base.DialogResult = DialogResult.OK;
	}

	private void btnPrint_Click(object sender, EventArgs e)
	{
		// The buttons stay hidden while PrintKeyboard receives this form. The finally block shows
		// them again even if printing throws.
		try
		{
			btnClose.Visible = false;
			btnHelp.Visible = false;
			btnPrint.Visible = false;
			btnSaveClose.Visible = false;
			configurator.PrintKeyboard(this);
		}
		finally
		{
			btnClose.Visible = true;
			btnHelp.Visible = true;
			btnPrint.Visible = true;
			btnSaveClose.Visible = true;
		}
	}

	private void btnHelp_Click(object sender, EventArgs e)
	{
		Globals.ShowHelp(this, this);
	}

	public void SetReadOnly(bool readOnly)
	{
		// Read-only mode disables only saving; cancel, print and help stay usable.
		btnSaveClose.Enabled = !readOnly;
	}

	private void MacroKeyboardForm_Load(object sender, EventArgs e)
	{
		Globals.TranslateForm(this);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
			btnClose = new DevExpress.XtraEditors.SimpleButton();
			btnSaveClose = new DevExpress.XtraEditors.SimpleButton();
			btnPrint = new DevExpress.XtraEditors.SimpleButton();
			btnHelp = new DevExpress.XtraEditors.SimpleButton();
			grdKeys = new ButtonGrid();
			SuspendLayout();
			btnClose.AllowDrop = true;
			btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnClose.Location = new System.Drawing.Point(220, 301);
			btnClose.Name = "btnClose";
			btnClose.Size = new System.Drawing.Size(128, 35);
			btnClose.TabIndex = 1;
			btnClose.Text = "&Cancel";
			btnClose.Click += new System.EventHandler(btnClose_Click);
			btnSaveClose.AllowDrop = true;
			btnSaveClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnSaveClose.Location = new System.Drawing.Point(355, 301);
			btnSaveClose.Name = "btnSaveClose";
			btnSaveClose.Size = new System.Drawing.Size(128, 35);
			btnSaveClose.TabIndex = 2;
			btnSaveClose.Text = "&Save and close";
			btnSaveClose.Click += new System.EventHandler(btnSaveClose_Click);
			btnPrint.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnPrint.Location = new System.Drawing.Point(490, 301);
			btnPrint.Name = "btnPrint";
			btnPrint.Size = new System.Drawing.Size(128, 35);
			btnPrint.TabIndex = 3;
			btnPrint.Text = "&Print keyboard";
			btnPrint.Click += new System.EventHandler(btnPrint_Click);
			btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnHelp.Location = new System.Drawing.Point(658, 301);
			btnHelp.Name = "btnHelp";
			btnHelp.Size = new System.Drawing.Size(128, 35);
			btnHelp.TabIndex = 4;
			btnHelp.Text = "&Help";
			btnHelp.Click += new System.EventHandler(btnHelp_Click);
			grdKeys.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			grdKeys.BackColor = System.Drawing.Color.Transparent;
			grdKeys.Location = new System.Drawing.Point(6, 6);
			grdKeys.MoveResizeEnabled = true;
			grdKeys.Name = "grdKeys";
			grdKeys.Size = new System.Drawing.Size(780, 286);
			grdKeys.TabIndex = 0;
			AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			ClientSize = new System.Drawing.Size(792, 346);
			Controls.Add(grdKeys);
			Controls.Add(btnHelp);
			Controls.Add(btnPrint);
			Controls.Add(btnSaveClose);
			Controls.Add(btnClose);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(800, 300);
			Name = "MacroKeyboardForm";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Keyboard macro definition";
			Closing += new System.ComponentModel.CancelEventHandler(MacroKeyboardForm_Closing);
			Load += new System.EventHandler(MacroKeyboardForm_Load);
			ResumeLayout(false);
	}
}
