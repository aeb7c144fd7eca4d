/*
 * Edits one scheduler action-set record at a time through the base form's dbController, which
 * calls four handlers here: AssignUnboundedControls to load, ClearExtraControls to reset,
 * CheckUserInput before saving and SaveExtraRecordData to write the printer column. The printer
 * combo is filled on Load from the installed printers, so stored printer names can only be matched
 * after Load has run. The print radio and the SMTP settings id decide which group of fields is
 * active, and SetActionPrint keeps the enabled state of both groups in step whenever the radio
 * changes or a record is loaded. The form's controls hold all shared state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Scheduler.Validators;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using DbController = QUAVORIX.Admin.Components.DbController;

namespace QUAVORIX.Admin.StandardForms.Scheduler;

/// <summary>
/// Admin form for scheduler action sets: each record either prints a report or mails it through
/// stored SMTP settings, never both.
/// </summary>
public class SchedulerActionSets : FormBase
{
    /// <summary>
    /// Translated caption of the index-0 printer entry; a stored printer name equal to this text
    /// would be matched to index 0 and so saved back as empty.
    /// </summary>
    private string _defaultPrinterMsg = Trl.T("Default printer");
    private IContainer components;
    protected QUAVORIXLabelControl lblDescription;
    protected QUAVORIXLabelControl lblCode;
    protected DbTextEdit edCode;
    protected DbTextEdit edDescription;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    protected DbCheckEdit ckOnWarning;
    protected DbCheckEdit ckOnError;
    private DevExpress.XtraEditors.GroupControl grpEmailParameters;
    protected QUAVORIXLabelControl label3;
    protected QUAVORIXLabelControl label2;
    protected QUAVORIXLabelControl label1;
    protected QUAVORIXLabelControl lblInfo1;

    protected DbTextEdit edAttachment;
    protected QUAVORIXLabelControl lblAttachment;
    protected DbTextEdit edSubject;
    protected QUAVORIXLabelControl lblSubject;
    protected DbSearchComboBox cbSmtpSettings;
    protected QUAVORIXLabelControl lblSmtpSettings;
    private DevExpress.XtraEditors.CheckEdit ceActionSend;
    private DevExpress.XtraEditors.CheckEdit ceActionPrint;
    private DbComboBox cbPrinters;
    private QUAVORIXLabelControl lblPrinter;
    /// <summary>
    /// Title of the message box that shows the first validation message.
    /// </summary>
    private string _warningHeader = Trl.T("Warning");

    public SchedulerActionSets()
    {
        InitializeComponent();
    }

    private void SchedulerActionDefinitions_Load(object sender, EventArgs e)
    {
        // Index 0 is the "Default printer" entry, so installed printers start at index 1; saving
        // relies on this offset.
        cbPrinters.Properties.Items.Add(new ImageComboBoxItem("" + _defaultPrinterMsg));
        try
        {
            // Each installed printer is added under its own name, which is the text SetPrinter
            // matches and SaveExtraRecordData stores.
            for (var i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
            {
                cbPrinters.Properties.Items.Add(new ImageComboBoxItem(PrinterSettings.InstalledPrinters[i]));
            }
        }
        catch (Win32Exception wex)
        {
            Trace.LogException(wex, false);
            QUAVORIXMessageBox.Show(Trl.T("No printers available - Please check if Print Spooler Service is running: " + wex.Message), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch (Exception ex)
        {
            Trace.LogException(ex, false);
            QUAVORIXMessageBox.Show(this, ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        // Syncs the print/mail field state once the list is filled; the spooler errors above leave
        // the form usable.
        SetActionPrint(cbPrinters.Enabled);
    }

    /// <summary>
    /// Set fields
    /// </summary>
    /// <param name="table"></param>
    private void DbController_AssignUnboundedControls(DbDataTable table)
    {
        // Only the first record of the table is read; the form shows one action set at a time.
        DbDataRecord record = table.GetRecord(0);
        LoadAction(record);
    }

    private void SetActionPrint(bool enabled)
    {
        // The printer combo has no DbController, so its enabled state is set here, and only while
        // the code field is editable.
        if (!edCode.ReadOnly)
        {
            cbPrinters.Enabled = enabled;
        }
        // Runs even when the code field is read-only, so the mail fields still follow the print
        // radio when the printer combo is left as it is.
        ToggleEnabledPrintMailOption(enabled);
    }

    /// <summary>
    /// The email group box itself is not disabled; its subject and attachment editors are switched
    /// one by one along with the SMTP combo and the two check boxes.
    /// </summary>
    private void ToggleEnabledPrintMailOption(bool enabled)
    {
        // The print and mail fields are exclusive: enabling one group disables the other.
        cbSmtpSettings.Enabled = !enabled;
        edSubject.Enabled = !enabled;
        edAttachment.Enabled = !enabled;
        ckOnWarning.Enabled = !enabled;
        ckOnError.Enabled = !enabled;
    }

    private void LoadAction(DbDataRecord record)
    {
        // The print/mail state is set first, then the printer is chosen from the stored "printer"
        // column.
        LoadReportAction(record);
        SetPrinter(record);
    }

    private void LoadReportAction(DbDataRecord record)
    {
        // A null SMTP settings id marks a print action; any id marks a mail action.
        if (record["smtp_settings_id"] is DBNull)
        {
            ceActionPrint.Checked = true;
            // Unchecks the mail radio and empties the SMTP combo, so a print record shows no mail
            // settings.
            ToggleCheckSendReport(false);
            ToggleCheckErrorWarning(false);
        }
        else
        {
            ceActionPrint.Checked = false;
            // Clears the printer so a mail action does not also carry a printer.
            cbPrinters.DbValue = DBNull.Value;
            ceActionSend.Checked = true;
        }
        // Setting ceActionPrint.Checked above may already have raised CheckedChanged; this call
        // applies the final state even when the value did not change.
        SetActionPrint(ceActionPrint.Checked);
    }

    private void SetPrinter(DbDataRecord record)
    {
        string printer = SafeConvert.ToString(record["printer"]);
        if (!string.IsNullOrEmpty(printer))
        {
            // Comparison is ordinal and case-sensitive: a stored "Office" does not match an entry
            // "office". If names repeat, the lowest index wins because the loop returns on the
            // first match.
            for (var i = 0; i < cbPrinters.Properties.Items.Count; i++)
            {
                // Matches the stored printer by its display name; if no entry matches, the current
                // selection is left as is.
                if (cbPrinters.Properties.Items[i].Description.Equals(printer))
                {
                    cbPrinters.SelectedIndex = i;
                    return;
                }
            }
        }
        else
        {
            // An empty stored printer leaves nothing selected, which saves as the default printer.
            cbPrinters.SelectedIndex = -1;
        }
    }

    /// <summary>
    /// The SMTP value is cleared whatever isChecked is.
    /// </summary>
    private void ToggleCheckSendReport(bool isChecked)
    {
        ceActionSend.Checked = isChecked;
        cbSmtpSettings.DbValue = DBNull.Value;
    }

    private void ToggleCheckErrorWarning(bool isChecked)
    {
        ckOnWarning.Checked = isChecked;
        ckOnError.Checked = isChecked;
    }

    /// <summary>
    /// For a print action the mail fields are cleared; otherwise the printer selection is cleared.
    /// </summary>
    private void ClearAction(bool printerSelected)
    {
        // printerSelected is the print radio's state, passed in by CheckUserInput.
        if (printerSelected)
        {
            cbSmtpSettings.DbValue = DBNull.Value;
            edSubject.DbValue = DBNull.Value;
            edAttachment.DbValue = DBNull.Value;
            ToggleCheckErrorWarning(false);
        }
        else
        {
            cbPrinters.SelectedIndex = -1;
        }
    }

    private void CeActionPrint_CheckedChanged(object sender, EventArgs e)
    {
        // Also fires when LoadReportAction or ClearExtraControls set Checked in code, so field
        // states update during loads as well as on clicks.
        SetActionPrint(ceActionPrint.Checked);
    }


    /// <summary>
    /// Clear fields
    /// </summary>
    private void DbController_ClearExtraControls()
    {
        // Resets the controls that the controller does not clear itself, before a new record is
        // entered.
        cbPrinters.SelectedIndex = -1;
        cbSmtpSettings.SelectedText = string.Empty;
        ckOnError.Checked = false;
        ckOnWarning.Checked = false;
        edAttachment.SelectedText = string.Empty;
        edSubject.SelectedText = string.Empty;
        // A cleared form starts as a print action.
        ceActionPrint.Checked = true;

        // Called directly because setting Checked to true raises CheckedChanged only if it was
        // false.
        SetActionPrint(ceActionPrint.Checked);
    }


    /// <summary>
    /// Check user input
    /// </summary>
    private bool DbController_CheckUserInput()
    {
        // The validator returns messages keyed by field; only the first non-empty one is shown,
        // and saving stops.
        var validationResults = new ActionSetValuesValidator(ceActionPrint.Checked, cbPrinters, cbSmtpSettings).HandleValidation(null);

        if (validationResults.Count > 0)
        {
            var message = validationResults.First(k => k.Value.Length > 0);
            string txt = message.Value;
            QUAVORIXMessageBox.Show(this, txt, _warningHeader, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        // Bracketed names are placeholders filled in per run; the same text is the default for
        // both subject and attachment name.
        var defaultSubject = $"Report [report_name] - Shop [shop_desc] - Parameters set [params_name]";
        // A blank or whitespace-only subject, such as "  ", is replaced by defaultSubject; any
        // other text is kept as typed. The attachment name gets the same treatment below.
        edSubject.EditValue = !string.IsNullOrWhiteSpace(edSubject.EditValue.ToString()) ? edSubject.EditValue : defaultSubject;
        edAttachment.EditValue =
            !string.IsNullOrWhiteSpace(edAttachment.EditValue.ToString()) ? edAttachment.EditValue : defaultSubject;

        // Runs after the defaults are filled, so for a print action the subject, attachment and
        // mail options are blanked again and only mail actions keep them.
        ClearAction(ceActionPrint.Checked);

        // Returning true lets the controller go on to save; false from the branch above stops the
        // save.
        return true;
    }

    /// <summary>
    /// Save record to database
    /// </summary>
    /// <param name="record"></param>
    private void DbController_SaveExtraRecordData(DbDataRecord record)
    {
        // An empty printer string stands for the default printer, so index 0 (the "Default
        // printer" entry) and no selection both save as empty.
        record["printer"] = (cbPrinters.Text != "" && cbPrinters.SelectedIndex > 0 ? cbPrinters.Text : string.Empty);
    }

    private void SchedulerActionSets_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
    {
        // Sorts codes alphanumerically in the search grid.
        ApplySpecialSortToSearchGrid("CODE", DbSortMode.Alphanumeric);
    }

    /// <summary>
    /// The designer container is disposed only on an explicit Dispose, not from the finalizer path.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Binds the editors to SCHEDULER_ACTIONSET columns through DbFieldName and wires the
    /// controller events. cbPrinters has no DbController, so the printer column is written only by
    /// SaveExtraRecordData. The two action check boxes are unbound radios sharing RadioGroupIndex
    /// 1, so checking one unchecks the other. ON_WARNING and ON_ERROR default to true.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulerActionSets));
        lblCode = new QUAVORIXLabelControl();
        edCode = new DbTextEdit();
        lblDescription = new QUAVORIXLabelControl();
        edDescription = new DbTextEdit();
        gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
        ckOnWarning = new DbCheckEdit();
        ckOnError = new DbCheckEdit();
        grpEmailParameters = new DevExpress.XtraEditors.GroupControl();
        label3 = new QUAVORIXLabelControl();
        label2 = new QUAVORIXLabelControl();
        label1 = new QUAVORIXLabelControl();
        lblInfo1 = new QUAVORIXLabelControl();
        edAttachment = new DbTextEdit();
        lblAttachment = new QUAVORIXLabelControl();
        edSubject = new DbTextEdit();
        lblSubject = new QUAVORIXLabelControl();
        cbSmtpSettings = new DbSearchComboBox();
        lblSmtpSettings = new QUAVORIXLabelControl();
        ceActionSend = new DevExpress.XtraEditors.CheckEdit();
        ceActionPrint = new DevExpress.XtraEditors.CheckEdit();
        cbPrinters = new DbComboBox();
        lblPrinter = new QUAVORIXLabelControl();
        ((System.ComponentModel.ISupportInitialize)(pnlControls)).BeginInit();
        pnlControls.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(edCode.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(edDescription.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(gridView1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(ckOnWarning.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(ckOnError.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(grpEmailParameters)).BeginInit();
        grpEmailParameters.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(edAttachment.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(edSubject.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(cbSmtpSettings.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(ceActionSend.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(ceActionPrint.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(cbPrinters.Properties)).BeginInit();
        SuspendLayout();
        // 
        // pnlControls
        // 
        pnlControls.Controls.Add(ckOnWarning);
        pnlControls.Controls.Add(ckOnError);
        pnlControls.Controls.Add(grpEmailParameters);
        pnlControls.Controls.Add(cbSmtpSettings);
        pnlControls.Controls.Add(lblSmtpSettings);
        pnlControls.Controls.Add(ceActionSend);
        pnlControls.Controls.Add(ceActionPrint);
        pnlControls.Controls.Add(cbPrinters);
        pnlControls.Controls.Add(lblPrinter);
        pnlControls.Controls.Add(edDescription);
        pnlControls.Controls.Add(lblDescription);
        pnlControls.Controls.Add(lblCode);
        pnlControls.Controls.Add(edCode);
        // 
        // dbController
        // 
        dbController.DbTableName = "SCHEDULER_ACTIONSET";
        dbController.SearchColumnNames = new string[] { "Code", "Description" };
        dbController.SearchStatement = new string[] { "SELECT id, code, description", "FROM scheduler_actionset", "ORDER BY id" };
        dbController.AssignUnboundedControls += DbController_AssignUnboundedControls;
        dbController.CheckUserInput += DbController_CheckUserInput;
        dbController.ClearExtraControls += DbController_ClearExtraControls;
        dbController.SaveExtraRecordData += DbController_SaveExtraRecordData;
        // 
        // lblCode
        // 
        lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
        lblCode.Appearance.Options.UseBackColor = true;
        lblCode.Appearance.Options.UseTextOptions = true;
        lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        lblCode.Location = new System.Drawing.Point(15, 20);
        lblCode.Name = "lblCode";
        lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        lblCode.Size = new System.Drawing.Size(102, 26);
        lblCode.TabIndex = 27;
        lblCode.Text = "Code";
        lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // edCode
        // 
        edCode.DbController = dbController;
        edCode.DbFieldName = "CODE";
        edCode.LabelControl = lblCode;
        edCode.Location = new System.Drawing.Point(137, 24);
        edCode.Name = "edCode";
        edCode.SearchMode = DbSearchMode.Like;
        edCode.Size = new System.Drawing.Size(219, 20);
        edCode.TabIndex = 1;
        // 
        // lblDescription
        // 
        lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
        lblDescription.Appearance.Options.UseBackColor = true;
        lblDescription.Appearance.Options.UseTextOptions = true;
        lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        lblDescription.Location = new System.Drawing.Point(15, 52);
        lblDescription.Name = "lblDescription";
        lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        lblDescription.Size = new System.Drawing.Size(102, 26);
        lblDescription.TabIndex = 29;
        lblDescription.Text = "Description";
        lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // edDescription
        // 
        edDescription.DbController = dbController;
        edDescription.DbFieldName = "DESCRIPTION";
        edDescription.LabelControl = lblDescription;
        edDescription.Location = new System.Drawing.Point(137, 56);
        edDescription.Name = "edDescription";
        edDescription.SearchMode = DbSearchMode.Like;
        edDescription.Size = new System.Drawing.Size(334, 20);
        edDescription.TabIndex = 3;
        // 
        // gridView1
        // 
        gridView1.Name = "gridView1";
        // 
        // ckOnWarning
        // 
        ckOnWarning.DbController = dbController;
        ckOnWarning.DbFieldName = "ON_WARNING";
        ckOnWarning.DefaultValue = true;
        ckOnWarning.Location = new System.Drawing.Point(561, 209);
        ckOnWarning.Name = "ckOnWarning";
        ckOnWarning.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        ckOnWarning.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        ckOnWarning.Properties.Appearance.Options.UseBackColor = true;
        ckOnWarning.Properties.Appearance.Options.UseFont = true;
        ckOnWarning.Properties.Caption = "Only on warning";
        ckOnWarning.Size = new System.Drawing.Size(180, 19);
        ckOnWarning.TabIndex = 75;
        // 
        // ckOnError
        // 
        ckOnError.DbController = dbController;
        ckOnError.DbFieldName = "ON_ERROR";
        ckOnError.DefaultValue = true;
        ckOnError.Location = new System.Drawing.Point(561, 185);
        ckOnError.Name = "ckOnError";
        ckOnError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        ckOnError.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        ckOnError.Properties.Appearance.Options.UseBackColor = true;
        ckOnError.Properties.Appearance.Options.UseFont = true;
        ckOnError.Properties.Caption = "Only on error";
        ckOnError.Size = new System.Drawing.Size(180, 19);
        ckOnError.TabIndex = 74;
        // 
        // grpEmailParameters
        // 
        grpEmailParameters.Controls.Add(label3);
        grpEmailParameters.Controls.Add(label2);
        grpEmailParameters.Controls.Add(label1);
        grpEmailParameters.Controls.Add(lblInfo1);
        grpEmailParameters.Controls.Add(edAttachment);
        grpEmailParameters.Controls.Add(lblAttachment);
        grpEmailParameters.Controls.Add(edSubject);
        grpEmailParameters.Controls.Add(lblSubject);
        grpEmailParameters.Location = new System.Drawing.Point(11, 301);
        grpEmailParameters.MinimumSize = new System.Drawing.Size(700, 186);
        grpEmailParameters.Name = "grpEmailParameters";
        grpEmailParameters.Size = new System.Drawing.Size(705, 186);
        grpEmailParameters.TabIndex = 72;
        grpEmailParameters.Text = "Email / Attachment parameters";
        // 
        // label3
        // 
        label3.Appearance.BackColor = System.Drawing.Color.Transparent;
        label3.Appearance.Options.UseBackColor = true;
        label3.Appearance.Options.UseTextOptions = true;
        label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        label3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        label3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        label3.Location = new System.Drawing.Point(199, 31);
        label3.Name = "label3";
        label3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        label3.Size = new System.Drawing.Size(497, 26);
        label3.TabIndex = 1;
        label3.Text = "scheduler_name, job_name";
        label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // label2
        // 
        label2.Appearance.BackColor = System.Drawing.Color.Transparent;
        label2.Appearance.Options.UseBackColor = true;
        label2.Appearance.Options.UseTextOptions = true;
        label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        label2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        label2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        label2.Location = new System.Drawing.Point(199, 58);
        label2.Name = "label2";
        label2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        label2.Size = new System.Drawing.Size(497, 26);
        label2.TabIndex = 3;
        label2.Text = "Scheduler [scheduler_name] - Job [job_name]";
        label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // label1
        // 
        label1.Appearance.BackColor = System.Drawing.Color.Transparent;
        label1.Appearance.Options.UseBackColor = true;
        label1.Appearance.Options.UseTextOptions = true;
        label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        label1.Location = new System.Drawing.Point(13, 58);
        label1.Name = "label1";
        label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        label1.Size = new System.Drawing.Size(180, 26);
        label1.TabIndex = 2;
        label1.Text = "Usage example:";
        label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lblInfo1
        // 
        lblInfo1.Appearance.BackColor = System.Drawing.Color.Transparent;
        lblInfo1.Appearance.Options.UseBackColor = true;
        lblInfo1.Appearance.Options.UseTextOptions = true;
        lblInfo1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        lblInfo1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        lblInfo1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        lblInfo1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        lblInfo1.Location = new System.Drawing.Point(13, 31);
        lblInfo1.Name = "lblInfo1";
        lblInfo1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        lblInfo1.Size = new System.Drawing.Size(180, 26);
        lblInfo1.TabIndex = 0;
        lblInfo1.Text = "Available parameters:";
        lblInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // edAttachment
        // 
        edAttachment.DbController = dbController;
        edAttachment.DbFieldName = "ATTACHMENT_NAME";
        edAttachment.LabelControl = lblAttachment;
        edAttachment.Location = new System.Drawing.Point(116, 125);
        edAttachment.Name = "edAttachment";
        edAttachment.Properties.MaxLength = 30;
        edAttachment.Size = new System.Drawing.Size(580, 20);
        edAttachment.TabIndex = 7;
        // 
        // lblAttachment
        // 
        lblAttachment.Appearance.BackColor = System.Drawing.Color.Transparent;
        lblAttachment.Appearance.Options.UseBackColor = true;
        lblAttachment.Appearance.Options.UseTextOptions = true;
        lblAttachment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        lblAttachment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        lblAttachment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        lblAttachment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        lblAttachment.Location = new System.Drawing.Point(13, 122);
        lblAttachment.Name = "lblAttachment";
        lblAttachment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        lblAttachment.Size = new System.Drawing.Size(100, 26);
        lblAttachment.TabIndex = 6;
        lblAttachment.Text = "Attachment name";
        lblAttachment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // edSubject
        // 
        edSubject.DbController = dbController;
        edSubject.DbFieldName = "EMAIL_SUBJECT";
        edSubject.LabelControl = lblSubject;
        edSubject.Location = new System.Drawing.Point(116, 95);
        edSubject.Name = "edSubject";
        edSubject.Properties.MaxLength = 30;
        edSubject.Size = new System.Drawing.Size(580, 20);
        edSubject.TabIndex = 5;
        // 
        // lblSubject
        // 
        lblSubject.Appearance.BackColor = System.Drawing.Color.Transparent;
        lblSubject.Appearance.Options.UseBackColor = true;
        lblSubject.Appearance.Options.UseTextOptions = true;
        lblSubject.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        lblSubject.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        lblSubject.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        lblSubject.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        lblSubject.Location = new System.Drawing.Point(13, 92);
        lblSubject.Name = "lblSubject";
        lblSubject.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        lblSubject.Size = new System.Drawing.Size(100, 26);
        lblSubject.TabIndex = 4;
        lblSubject.Text = "Subject text";
        lblSubject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // cbSmtpSettings
        // 
        cbSmtpSettings.AlphanumericSort = true;
        cbSmtpSettings.ComboFillSql = new string[] { "SELECT ", "s.id,", "s.code,", "s.description,", "FROM smtp_settings s " };
        cbSmtpSettings.DbController = dbController;
        cbSmtpSettings.DbFieldName = "SMTP_SETTINGS_ID";
        cbSmtpSettings.EditValue = "";
        cbSmtpSettings.EditWidth = 80;
        cbSmtpSettings.LabelControl = lblSmtpSettings;
        cbSmtpSettings.Location = new System.Drawing.Point(137, 202);
        cbSmtpSettings.Name = "cbSmtpSettings";
        cbSmtpSettings.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
        cbSmtpSettings.SearchColumnNames = new string[] { "Code", "Description" };
        cbSmtpSettings.Size = new System.Drawing.Size(334, 20);
        cbSmtpSettings.TabIndex = 71;
        cbSmtpSettings.ToOpenFormName = null;
        // 
        // lblSmtpSettings
        // 
        lblSmtpSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
        lblSmtpSettings.Appearance.Options.UseBackColor = true;
        lblSmtpSettings.Appearance.Options.UseTextOptions = true;
        lblSmtpSettings.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        lblSmtpSettings.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        lblSmtpSettings.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        lblSmtpSettings.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        lblSmtpSettings.Location = new System.Drawing.Point(35, 196);
        lblSmtpSettings.Name = "lblSmtpSettings";
        lblSmtpSettings.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        lblSmtpSettings.Size = new System.Drawing.Size(96, 29);
        lblSmtpSettings.TabIndex = 70;
        lblSmtpSettings.Text = "SMTP Settings";
        lblSmtpSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // ceActionSend
        // 
        ceActionSend.Location = new System.Drawing.Point(15, 174);
        ceActionSend.Name = "ceActionSend";
        ceActionSend.Properties.Caption = "Send by email";
        ceActionSend.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        ceActionSend.Properties.RadioGroupIndex = 1;
        ceActionSend.Size = new System.Drawing.Size(225, 19);
        ceActionSend.TabIndex = 68;
        ceActionSend.TabStop = false;
        // 
        // ceActionPrint
        // 
        ceActionPrint.EditValue = true;
        ceActionPrint.Location = new System.Drawing.Point(15, 106);
        ceActionPrint.Name = "ceActionPrint";
        ceActionPrint.Properties.Caption = "Print report";
        ceActionPrint.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        ceActionPrint.Properties.RadioGroupIndex = 1;
        ceActionPrint.Size = new System.Drawing.Size(225, 19);
        ceActionPrint.TabIndex = 65;
        ceActionPrint.CheckedChanged += CeActionPrint_CheckedChanged;
        // 
        // cbPrinters
        // 
        cbPrinters.ComboFillSql = null;
        cbPrinters.DbController = null;
        cbPrinters.DbFieldName = "";
        cbPrinters.LabelControl = lblPrinter;
        cbPrinters.Location = new System.Drawing.Point(137, 129);
        cbPrinters.Name = "cbPrinters";
        cbPrinters.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
        cbPrinters.Properties.PopupSizeable = true;
        cbPrinters.Size = new System.Drawing.Size(334, 20);
        cbPrinters.TabIndex = 67;
        // 
        // lblPrinter
        // 
        lblPrinter.Appearance.Options.UseTextOptions = true;
        lblPrinter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        lblPrinter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        lblPrinter.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        lblPrinter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        lblPrinter.Location = new System.Drawing.Point(35, 123);
        lblPrinter.Name = "lblPrinter";
        lblPrinter.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        lblPrinter.Size = new System.Drawing.Size(96, 26);
        lblPrinter.TabIndex = 66;
        lblPrinter.Text = "On printer";
        lblPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // SchedulerActionSets
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(974, 601);
        Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        MenuText = "Action Sets";
        Name = "SchedulerActionSets";
        RelativeRibbonPageGroupName = "Jobs";
        RibbonBigButton = true;
        RibbonPageGroupName = "Settings";
        RibbonPageName = "Scheduler";
        Text = "Action Sets";
        Load += SchedulerActionDefinitions_Load;
        FillingSearchGrid += SchedulerActionSets_FillingSearchGrid;
        ((System.ComponentModel.ISupportInitialize)(pnlControls)).EndInit();
        pnlControls.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(edCode.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(edDescription.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(gridView1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(ckOnWarning.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(ckOnError.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(grpEmailParameters)).EndInit();
        grpEmailParameters.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(edAttachment.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(edSubject.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(cbSmtpSettings.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(ceActionSend.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(ceActionPrint.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(cbPrinters.Properties)).EndInit();
        ResumeLayout(false);
    }
    #endregion
}
