/*
 * Shows a full-screen summary of drawer count tolerance results, with one status cell per count
 * type. The user can confirm, go back with Cancel, or open a per-currency detail dialog. The
 * constructor places every control at fixed scaled positions. It then walks the supplied checks
 * once and paints each matching status cell by its tolerance level. The checks array is kept in a
 * field so the details button can pass the same data to the nested currency form. The caller reads
 * the outcome from DialogResult: OK from Confirm, Cancel from Change values.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Terminal;

namespace QUAVORIX.FrontEnd.TerminalServer
{
  class RemoteDrawerToleranceCheckForm : RemoteForm
  {
    /// <summary>
    /// Status cells in the right-hand column at x = 121. Each starts with no text and gets its text
    /// and colour only from a matching entry in checks.
    /// </summary>
    private readonly RemoteLabel lblDrawerTotal;
    private readonly RemoteLabel lblNotes;
    private readonly RemoteLabel lblCurrencies;
    private readonly RemoteLabel lblCreditCards;
    private readonly RemoteLabel lblVouchers;
    private readonly RemoteLabel lblCheques;

    /// <summary>
    /// Kept for the currency details dialog. It may be null, in which case the status cells stay
    /// blank and the details button does nothing when pressed.
    /// </summary>
    private readonly UserInterface.Interfaces.DrawerCountTolerance[] checks;

    /// <summary>
    /// When canChangeValues is false, Change values is disabled and a red notice is shown. checks
    /// may be null or may contain count types that have no cell on this form.
    /// </summary>
    public RemoteDrawerToleranceCheckForm(UserInterface.Interfaces.DrawerCountTolerance[] checks, bool canChangeValues)
      : base()
    {
      // Covers the whole terminal screen. Child controls are placed with ScaledRectangle, so the
      // fixed coordinates below are layout units rather than raw pixels.
      Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
      this.BackColor = Color.LightYellow;
      Name = "DrawerToleranceCheckForm";
      this.checks = checks;

      lblDrawerTotal = new RemoteLabel();
      // Uses the form background so that a cell with no matching check, or one reported as
      // Disabled, blends into the form.
      lblDrawerTotal.BackColor = this.BackColor;
      lblDrawerTotal.BorderStyle = BorderStyles.BorderThin;
      lblDrawerTotal.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Bold);
      lblDrawerTotal.Format.LineAlignment = StringAlignment.Center;
      lblDrawerTotal.Format.Alignment = StringAlignment.Center;
      // Rows step down in the same y order as the captions at x = 2 (40, 78, 112, 146, 180, 214),
      // so each status cell lines up with its caption. When moving a row, change both y values
      // together.
      lblDrawerTotal.Bounds = ScaledRectangle(121, 40, 118, 32);
      AddControl(lblDrawerTotal);

      lblNotes = new RemoteLabel();
      lblNotes.BackColor = this.BackColor;
      lblNotes.BorderStyle = BorderStyles.BorderThin;
      lblNotes.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Bold);
      lblNotes.Format.LineAlignment = StringAlignment.Center;
      lblNotes.Format.Alignment = StringAlignment.Center;
      lblNotes.Bounds = ScaledRectangle(121, 78, 118, 32);
      AddControl(lblNotes);

      lblCurrencies = new RemoteLabel();
      lblCurrencies.BackColor = this.BackColor;
      lblCurrencies.BorderStyle = BorderStyles.BorderThin;
      lblCurrencies.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Bold);
      lblCurrencies.Format.LineAlignment = StringAlignment.Center;
      lblCurrencies.Format.Alignment = StringAlignment.Center;
      lblCurrencies.Bounds = ScaledRectangle(121, 112, 118, 32);
      AddControl(lblCurrencies);

      lblCreditCards = new RemoteLabel();
      lblCreditCards.BackColor = this.BackColor;
      lblCreditCards.BorderStyle = BorderStyles.BorderThin;
      lblCreditCards.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Bold);
      lblCreditCards.Format.LineAlignment = StringAlignment.Center;
      lblCreditCards.Format.Alignment = StringAlignment.Center;
      lblCreditCards.Bounds = ScaledRectangle(121, 146, 118, 32);
      AddControl(lblCreditCards);

      lblVouchers = new RemoteLabel();
      lblVouchers.BackColor = this.BackColor;
      lblVouchers.BorderStyle = BorderStyles.BorderThin;
      lblVouchers.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Bold);
      lblVouchers.Format.LineAlignment = StringAlignment.Center;
      lblVouchers.Format.Alignment = StringAlignment.Center;
      lblVouchers.Bounds = ScaledRectangle(121, 180, 118, 32);
      AddControl(lblVouchers);

      lblCheques = new RemoteLabel();
      lblCheques.BackColor = this.BackColor;
      lblCheques.BorderStyle = BorderStyles.BorderThin;
      lblCheques.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Bold);
      lblCheques.Format.LineAlignment = StringAlignment.Center;
      lblCheques.Format.Alignment = StringAlignment.Center;
      lblCheques.Bounds = ScaledRectangle(121, 214, 118, 32);
      AddControl(lblCheques);

      // Captions never change after construction, so one local is reused for each of them and no
      // field keeps them.
      RemoteLabel lblTitle;
      lblTitle = new RemoteLabel();
      lblTitle.BackColor = this.BackColor;
      lblTitle.BorderStyle = BorderStyles.BorderThin;
      lblTitle.Font = new Font("Tahoma", 10 * FontFactor, FontStyle.Bold);
      lblTitle.Format.LineAlignment = StringAlignment.Center;
      lblTitle.Format.Alignment = StringAlignment.Center;
      lblTitle.Text = Translation.Trl.T("Drawer count tolerance check");
      lblTitle.Bounds = ScaledRectangle(2, 2, 236, 32);
      AddControl(lblTitle);

      lblTitle = new RemoteLabel();
      lblTitle.BackColor = this.BackColor;
      lblTitle.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Regular);
      lblTitle.Format.LineAlignment = StringAlignment.Center;
      lblTitle.Format.Alignment = StringAlignment.Near;
      lblTitle.Text = Translation.Trl.T("Drawer Total");
      lblTitle.Bounds = ScaledRectangle(2, 40, 118, 32);
      AddControl(lblTitle);

      lblTitle = new RemoteLabel();
      lblTitle.BackColor = this.BackColor;
      lblTitle.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Regular);
      lblTitle.Format.LineAlignment = StringAlignment.Center;
      lblTitle.Format.Alignment = StringAlignment.Near;
      lblTitle.Text = Translation.Trl.T("Notes and coins");
      lblTitle.Bounds = ScaledRectangle(2, 78, 118, 32);
      AddControl(lblTitle);

      lblTitle = new RemoteLabel();
      lblTitle.BackColor = this.BackColor;
      lblTitle.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Regular);
      lblTitle.Format.LineAlignment = StringAlignment.Center;
      lblTitle.Format.Alignment = StringAlignment.Near;
      lblTitle.Text = Translation.Trl.T("Currencies");
      lblTitle.Bounds = ScaledRectangle(2, 112, 118, 32);
      AddControl(lblTitle);

      lblTitle = new RemoteLabel();
      lblTitle.BackColor = this.BackColor;
      lblTitle.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Regular);
      lblTitle.Format.LineAlignment = StringAlignment.Center;
      lblTitle.Format.Alignment = StringAlignment.Near;
      lblTitle.Text = Translation.Trl.T("Credit cards");
      lblTitle.Bounds = ScaledRectangle(2, 146, 118, 32);
      AddControl(lblTitle);

      lblTitle = new RemoteLabel();
      lblTitle.BackColor = this.BackColor;
      lblTitle.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Regular);
      lblTitle.Format.LineAlignment = StringAlignment.Center;
      lblTitle.Format.Alignment = StringAlignment.Near;
      lblTitle.Text = Translation.Trl.T("Vouchers");
      lblTitle.Bounds = ScaledRectangle(2, 180, 118, 32);
      AddControl(lblTitle);

      lblTitle = new RemoteLabel();
      lblTitle.BackColor = this.BackColor;
      lblTitle.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Regular);
      lblTitle.Format.LineAlignment = StringAlignment.Center;
      lblTitle.Format.Alignment = StringAlignment.Near;
      lblTitle.Text = Translation.Trl.T("Cheques");
      lblTitle.Bounds = ScaledRectangle(2, 214, 118, 32);
      AddControl(lblTitle);

      RemoteButton btn = new RemoteButton();
      btn.Font = new Font("Tahoma", 9 * FontFactor);
      btn.BackColor = Color.Lime;
      btn.Bounds = ScaledRectangle(28, 275, 59, 35);
      btn.Text = Translation.Trl.T("Confirm");
      // Confirm reports OK as the dialog result.
      btn.Click += new EventHandler(btnConfirm_Click);
      AddControl(btn);

      RemoteButton btnChange = new RemoteButton();
      btnChange.Font = new Font("Tahoma", 9 * FontFactor);
      btnChange.BackColor = Color.Red;
      btnChange.Bounds = ScaledRectangle(92, 275, 59, 35);
      btnChange.Text = Translation.Trl.T("Change values");
      // Change values is wired to btnCancel_Click, so pressing it reports Cancel. It has no
      // handler of its own.
      btnChange.Click += new EventHandler(btnCancel_Click);
      AddControl(btnChange);

      RemoteButton btnCurrDetails;

      btnCurrDetails = new RemoteButton();
      btnCurrDetails.Font = new Font("Tahoma", 9 * FontFactor);
      btnCurrDetails.BackColor = Color.Red;
      btnCurrDetails.Bounds = ScaledRectangle(156, 275, 59, 35);
      btnCurrDetails.Text = Translation.Trl.T("Currencies details");
      // Stays enabled unless the check at the end of the constructor turns it off.
      btnCurrDetails.Click += new EventHandler(btnCurrDetails_Click);
      AddControl(btnCurrDetails);

      // When values are locked, a red notice fills the row above the buttons and Change values is
      // disabled. Confirm is then the only button left that reports a result.
      if (!canChangeValues)
      {
        lblTitle = new RemoteLabel();
        lblTitle.BackColor = this.BackColor;
        lblTitle.Font = new Font("Tahoma", 9 * FontFactor, FontStyle.Regular);
        lblTitle.Format.LineAlignment = StringAlignment.Center;
        lblTitle.Format.Alignment = StringAlignment.Center;
        lblTitle.ForeColor = Color.Red;
        lblTitle.Text = Translation.Trl.T("Drawer count can't be modified anymore");
        lblTitle.Bounds = ScaledRectangle(2, 214, 118, 32);
        // The final bounds are full width and 16 high at y = 253. That places the notice between
        // the Cheques row, which ends at 214 + 32 = 246, and the buttons at y = 275.
        lblTitle.Bounds = ScaledRectangle(2, 253, 236, 16);
        AddControl(lblTitle);
        btnChange.Enabled = false;
      }

      // With no checks, every status cell stays blank and the details button stays enabled. Its
      // click handler tests for null before opening anything.
      if (checks == null)
        return;

      // Each check picks its cell by CountType. A later check for the same type overwrites an
      // earlier one, and a type with no cell here leaves lbl null so the check is skipped.
      foreach (UserInterface.Interfaces.DrawerCountTolerance tolerance in checks)
      {
        RemoteLabel lbl = null;
        switch (tolerance.CountType)
        {
          case DbDrawerCountItem.CountType.Total:
            lbl = lblDrawerTotal;
            break;
          case DbDrawerCountItem.CountType.Notes:
            lbl = lblNotes;
            break;
          case DbDrawerCountItem.CountType.Currencies:
            lbl = lblCurrencies;
            break;
          case DbDrawerCountItem.CountType.CreditCards:
            lbl = lblCreditCards;
            break;
          case DbDrawerCountItem.CountType.Vouchers:
            lbl = lblVouchers;
            break;
          case DbDrawerCountItem.CountType.Cheques:
            lbl = lblCheques;
            break;
        }
        if (lbl != null)
        {
          // Any level not listed below leaves the cell's text and colour as they were. Disabled
          // resets the cell to the form background rather than leaving it blank.
          switch (tolerance.ToleranceLevel)
          {
            case DbDrawerCountTolerance.ToleranceLevel.Disabled:
              lbl.BackColor = this.BackColor;
              lbl.Text = Translation.Trl.T("Disabled");
              break;
            case DbDrawerCountTolerance.ToleranceLevel.Ok:
              lbl.BackColor = Color.LightGreen;
              lbl.Text = Translation.Trl.T("Ok");
              break;
            case DbDrawerCountTolerance.ToleranceLevel.Warning:
              lbl.BackColor = Color.DarkOrange;
              lbl.Text = Translation.Trl.T("Warning");
              break;
            case DbDrawerCountTolerance.ToleranceLevel.Error:
              lbl.BackColor = Color.Red;
              lbl.Text = Translation.Trl.T("Error");
              break;
          }
        }
      }
      // This line is reached only with a non-null array. The details button is disabled when
      // RemoteDrawerCurrToleranceCheckForm.IsToleranceEnabled returns false for these checks.
      if (!RemoteDrawerCurrToleranceCheckForm.IsToleranceEnabled(checks)) btnCurrDetails.Enabled = false;
    }

    private void btnConfirm_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Opens the per-currency dialog modally on the same checks and disposes it afterwards. Its
    /// result is ignored and this form's DialogResult is untouched. Null or empty checks do
    /// nothing.
    /// </summary>
    private void btnCurrDetails_Click(object sender, EventArgs e)
    {
      if (checks != null && checks.Length > 0)
        using (RemoteDrawerCurrToleranceCheckForm frm = new RemoteDrawerCurrToleranceCheckForm(checks))
          frm.ShowDialog();
    }
  }
}
