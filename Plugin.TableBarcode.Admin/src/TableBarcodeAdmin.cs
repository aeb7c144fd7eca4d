/*
 * Adds a "Table Barcode" tab to the admin system parameters form, containing a labelled edit box
 * bound to the TB_BARCODE_PREFIX field. Registration only subscribes a handler to the plugin
 * manager's form-initialized event. The handler ignores every form except SystemParametersForm and
 * then builds the tab. If the form's tab control cannot be found, an error box is shown and
 * nothing is added.
 */
using System.Drawing;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.Components;
using DevExpress.XtraGrid.Columns;
using System.Windows.Forms;
using DevExpress.XtraTab;
using QUAVORIX.Translation;

namespace Plugin.TableBarcode.Admin
{
    public class TableBarcodeAdmin : IPlugin
    {
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            // The tab is built later, each time a form finishes base initialization, not during
            // registration.
            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            return true;
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {
            // The handler fires for every initialized form, so this type check keeps all other
            // forms unchanged.
            if (form is SystemParametersForm)
            {
                SetupSystemParameters((SystemParametersForm)form);
            }
        }

        private void SetupSystemParameters(SystemParametersForm systemParametersForm)
        {
            // The lookup relies on a control named "tabControl" of type XtraTabControl; a
            // different name or type yields null through the as cast.
            XtraTabControl tabControl = systemParametersForm.GetControlByName("tabControl") as XtraTabControl;
            if (tabControl == null)
            {
                QUAVORIXMessageBox.Show(Trl.T("Table Barcode Plugin: Could not customize SystemParametersForm!"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            XtraTabPage tabSuspendPrefix = new XtraTabPage();
            tabSuspendPrefix.Name = "tpTableBarcode";
            tabSuspendPrefix.Text = Trl.T("Table Barcode");

            var lblTableBarcodePrefix = new System.Windows.Forms.Label();
            lblTableBarcodePrefix.Location = new System.Drawing.Point(3, 16);
            lblTableBarcodePrefix.Name = "lblTableBarcodePrefix";
            lblTableBarcodePrefix.Size = new System.Drawing.Size(139, 26);
            lblTableBarcodePrefix.TabIndex = 0;
            lblTableBarcodePrefix.Text = Trl.T("Table Barcode prefix");
            lblTableBarcodePrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            var edTableBarcodePrefix = new DbTextEdit();
            // Using the form's own dbController ties this edit box to the same data source as the
            // form's other fields.
            edTableBarcodePrefix.DbController = systemParametersForm.dbController;
            edTableBarcodePrefix.DbFieldName = "TB_BARCODE_PREFIX";
            edTableBarcodePrefix.Label = lblTableBarcodePrefix;
            edTableBarcodePrefix.Location = new System.Drawing.Point(155, 20);
            edTableBarcodePrefix.Name = "edSuspendBarcodePrefix";
            edTableBarcodePrefix.Size = new System.Drawing.Size(58, 20);
            edTableBarcodePrefix.TabIndex = 1;

            tabSuspendPrefix.Controls.Add(edTableBarcodePrefix);
            tabSuspendPrefix.Controls.Add(lblTableBarcodePrefix);

            // The page is appended after the existing tabs, and a new page is built for each
            // SystemParametersForm instance that initializes.
            tabControl.TabPages.Add(tabSuspendPrefix);
        }
    }
}
