using DevExpress.XtraTab;
using System.Linq;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;

namespace Plugin.TALTATOR.Iconic.Admin
{
    /// <summary>
    /// Hooks into the admin tool's plugin manager and adds an Iconic tab to the shop settings form
    /// each time that form is initialized.
    /// </summary>
    class Plugin : IPlugin
    {
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            // The handler is attached once here and stays attached, so every ShopsForm instance
            // opened later gets its own new tab.
            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            return false;
        }

        // if registered for this event, the plugin will be notified, if a form is initialized.
        private void PM_OnFormBaseInitialized(FormBase form)
        {
            // for a specific form use the type, e.g. DataList
            if (form is ShopsForm)
            {
                // The "as" cast cannot yield null here, because the "is" check above has already
                // confirmed the type.
                CustomizeShopsForm(form as ShopsForm);
                return;
            }
        }

        /// <summary>
        /// Customize form campi di configuazione pagina Shops
        /// </summary>
        private void CustomizeShopsForm(ShopsForm shopsForm)
        {
            // con il nome tabControl prende il controllo delle tab in pagina Shops
            XtraTabControl tabControl = shopsForm.GetControlByName("tabControl") as XtraTabControl;
            // If the form has no control named "tabControl", nothing is added and the form opens
            // unchanged.
            if (tabControl != null)
            {
                // aggiungo una nuova tab per Iconic
                XtraTabPage tabPage = new XtraTabPage();
                tabPage.Text = $@"Gestione Iconic";
                tabControl.TabPages.Add(tabPage);

                // aggiungo una casella di spunta per la stampa del layout di stampa Iconic
                DbCheckEdit cbPrinterIconicOrder = new DbCheckEdit();
                cbPrinterIconicOrder.DbController = shopsForm.dbController;
                // The checkbox is bound to this shop field through the form's dbController, so it
                // loads and saves along with the rest of the shop record.
                cbPrinterIconicOrder.DbFieldName = "PRINT_ICONIC_ORDER";
                cbPrinterIconicOrder.Location = new System.Drawing.Point(15, 30);
                cbPrinterIconicOrder.Name = "cbPrinterIconicOrder";
                cbPrinterIconicOrder.Properties.Caption = "Stampa riepilogativa ordine Iconic";
                cbPrinterIconicOrder.Size = new System.Drawing.Size(250, 19);
                cbPrinterIconicOrder.TabIndex = 1;

                tabPage.Controls.Add(cbPrinterIconicOrder);

                // aggiungo una label che indica l'associazione della stampante al controllo
                System.Windows.Forms.Label labelPrinterIconicID = new System.Windows.Forms.Label
                {
                    BackColor = System.Drawing.Color.Transparent,
                    Location = new System.Drawing.Point(15, 70),
                    Name = "lPrinterIconicID",
                    Size = new System.Drawing.Size(200, 22),
                    Text = "Stampante per dettaglio ordine Iconic: ",
                };

                tabPage.Controls.Add(labelPrinterIconicID);

                // aggiungo un controllo di associazione della stampante per la stampa del dettaglio ordine Iconic
                DbSearchComboBox dbsrcPrinterIconicID = new DbSearchComboBox()
                {
                    ComboFillSql = new string[] { "select id, code, description from shared_printers" },
                    DbController = shopsForm.dbController,
                    DbFieldName = "PRINTER_ICONIC_ID",
                    EditWidth = 80,
                    Label = labelPrinterIconicID,
                    Location = new System.Drawing.Point(220, 70),
                    Name = "dbsrcPrinterIconicID",
                    Properties =
                    {
                        Buttons =
                        {
                            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
                        }
                    },
                    SearchColumnNames = new string[] { "Code", "Description" },
                    Size = new System.Drawing.Size(280, 20),
                    TabIndex = 2,
                    SearchMode = DbSearchMode.Like
                };

                tabPage.Controls.Add(dbsrcPrinterIconicID);
                // The combo sits at the same height as the label and overlaps its right end (label
                // 15..215, combo from 220 with width 280), so it is brought to the front to keep
                // it clickable.
                dbsrcPrinterIconicID.BringToFront();
            }
        }
    }
}
