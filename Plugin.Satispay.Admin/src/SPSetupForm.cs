/*
 * Edits the SP_SETUP settings of the Satispay plugin: the designer binds each control to a column
 * through dbController, and this part adds the behaviour that needs code. Picking a meal-voucher
 * payment narrows the voucher list to that payment's vouchers, and dbController_BeforeUpdate
 * checks the meal-voucher fields before saving.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

namespace Plugin.Satispay.Admin
{
    public partial class SPSetupForm : FormBase
    {
        public SPSetupForm()
        {
            InitializeComponent();
        }

        private void cbMealVoucherPayment_EditValueChanged(object sender, EventArgs e)
        {
            // A null or DBNull value leaves paymentId at 0, so clearing the payment keeps the
            // current voucher list unchanged.
            int paymentId = 0;

            if (cbMealVoucherPayment.DbValue != null && cbMealVoucherPayment.DbValue != DBNull.Value)
            {
                paymentId = Convert.ToInt32(cbMealVoucherPayment.DbValue);
            }
            if (paymentId > 0)
            {
                // The selection is saved before FillComboBox rebuilds the items and restored after
                // it; if the old voucher is not among the filtered ones, DbValue ends as DBNull
                // and a message is shown.
                var item = cbMealVoucher.SelectedItem;
                cbMealVoucher.ComboFillSql = new string[] { @"SELECT id, cast(code as varchar(8))||' - '||description
from vouchers ",
                                                            String.Format("where payment_id = {0}", paymentId),
                                                            "order by code" };
                cbMealVoucher.FillComboBox();
                cbMealVoucher.Refresh();
                cbMealVoucher.SelectedItem = item;

                if (cbMealVoucher.DbValue == DBNull.Value)
                {
                    MessageBox.Show("Non è stato trovato il voucher corrispondente.");
                }
            }
        }

        /// <summary>
        /// Wired to dbController.BeforeUpdate in the designer. With meal vouchers enabled it
        /// returns false when the payment or the voucher is empty, and checks the payment first so
        /// only one message appears.
        /// </summary>
        private bool dbController_BeforeUpdate()
        {
            if (chkMealVoucherEnabled.Checked && cbMealVoucherPayment.DbValue == DBNull.Value)
            {
                MessageBox.Show("Il pagamento è obbligatorio, se i buoni pasto sono abilitati.");
                return false;
            }
            else if (chkMealVoucherEnabled.Checked && cbMealVoucher.DbValue == DBNull.Value)
            {
                MessageBox.Show("Il voucher è obbligatorio, se i buoni pasto sono abilitati.");
                return false;
            }
            return true;
        }
    }
    
}
