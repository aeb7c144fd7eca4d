/*
 * Shows a customer's loyalty barcodes in a modal list and returns the chosen one through
 * selectedBarcode when the dialog closes with OK. The constructor stores the customer and the list
 * before InitializeComponent and fills the rows right after it, so the list control exists when
 * rows are added. The caller runs SetupForm before showing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace Plugin.PritaVan.FrontEnd {
    public partial class BarcodeSelectionForm : Form {

        /// <summary>
        /// Stays null until OK finds a selected row. The caller reads it after ShowDialog returns
        /// OK.
        /// </summary>
        public LoyaltyBarcode selectedBarcode;
        private TransCustomer customer;
        private List<LoyaltyBarcode> barcodeList;

        public BarcodeSelectionForm(TransCustomer customer, List<LoyaltyBarcode> barcodeList) {
            this.customer = customer;
            this.barcodeList = barcodeList;
            InitializeComponent();

            initializeFields();
        }

        private void initializeFields() {
            lblCustomerName.Text = customer.Data.Description;

            foreach(LoyaltyBarcode lbc in barcodeList) {
                // Each row shows the description and the barcode in a 65/35 width split. The row
                // also carries the LoyaltyBarcode itself in ItemObject, so OK can read it back
                // without a lookup.
                PosListBoxItem item = new PosListBoxItem(0, lbc.Id, 0, false);
                item.AddItemCell(new PosListBoxItemCell(lbc.Description, ContentAlignment.MiddleLeft, 65));
                item.AddItemCell(new PosListBoxItemCell(lbc.Barcode, ContentAlignment.MiddleLeft, 35));
                item.Selectable = true;
                item.Selected = false;
                item.ItemObject = lbc;

                pblBarcodeList.AddItem(item);
                pblBarcodeList.ShowLastItem();
                pblBarcodeList.Invalidate();
            }
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // Scans every row, and if several are selected the last one wins. With no row
            // selected, DialogResult is left unchanged and the dialog stays open.
            for (int i = 0; i < pblBarcodeList.Count; i++) {
                if (pblBarcodeList[i].Selected == true) {
                    selectedBarcode = pblBarcodeList[i].ItemObject as LoyaltyBarcode;
                }
            }

            if (selectedBarcode != null)
                DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }


        public void SetupForm() {
            UserInterfaceHelper.CenterWindow(this);
            UserInterfaceHelper.TranslateForm(this);
            UserInterfaceHelper.VisibleForms.Add(this);
        }
    }
}
