using System;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class PaymentsForm : FormBase
    {
        /// <summary>
        /// Customer card, debtor and subsidy payments are stored without overtendering (see
        /// dbController_BeforeUpdate), and an amount calculated automatically is never more than
        /// due: the flag can be changed only in the other cases.
        /// </summary>
        void CheckOvertenderingEnabled()
        {
            DbPayment.PaymentType[] noOvertenderingPaymentType =
            {
                DbPayment.PaymentType.CustomerCard, DbPayment.PaymentType.Debitor, DbPayment.PaymentType.Subsidy
            };
            bool typeAllows = cbPaymentType.DbValue == DBNull.Value || !noOvertenderingPaymentType.Contains((DbPayment.PaymentType)SafeConvert.ToInt32(cbPaymentType.DbValue));
            chkOvertenderingAllowed.Enabled = typeAllows && SafeConvert.ToInt32(cbAmountInput.DbValue) != 1;
        }

        /// <summary>
        /// Voucher and subsidy payments take the amount calculated automatically, so they have no
        /// minimum amount to enter. When the type is empty, the editor keeps its state.
        /// </summary>
        void SetMinValueEnableStatus()
        {
            if (cbPaymentType.DbValue == DBNull.Value)
                return;

            DbPayment.PaymentType paymentType = (DbPayment.PaymentType)SafeConvert.ToInt32(cbPaymentType.DbValue);
            bool enabled = paymentType != DbPayment.PaymentType.Voucher && paymentType != DbPayment.PaymentType.Subsidy;
            lblMinAmount.Enabled = enabled;
            edMinAmount.Enabled = enabled;
        }

        /// <summary>
        /// Only vouchers are pre-collected payments, so only they can be VAT exempted. When the
        /// type is empty, the checkbox keeps its previous enabled state.
        /// </summary>
        void CheckIsVATExemptedEnabled()
        {
            if (cbPaymentType.DbValue == DBNull.Value)
                return;

            DbPayment.PaymentType paymentType = (DbPayment.PaymentType)SafeConvert.ToInt32(cbPaymentType.DbValue);
            cbIsVATExempted.Enabled = paymentType == DbPayment.PaymentType.Voucher;
        }

        /// <summary>
        /// The checks of a save that also apply to a new payment: the overtendering flag forced
        /// off, the type/use combination, then the amount bounds.
        /// </summary>
        private bool dbController_BeforeInsert()
        {
            foreach (DbDataRecord record in dbController.SelectedRecords)
            {
                int paymentType = SafeConvert.ToInt32(record["payment_type"]);
                if (paymentType == (int)DbPayment.PaymentType.CustomerCard || paymentType == (int)DbPayment.PaymentType.Debitor || paymentType == (int)DbPayment.PaymentType.Subsidy)
                    record["overtendering_allowed"] = 0;
            }

            if (!CheckCombinationPaymentTypeAndPaymentUse())
            {
                QUAVORIXMessageBox.Show(this,
                                     Trl.T("The customer card accepts one payment at a time"),
                                     Trl.T("Warning"),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Hand);
                return false;
            }
            return CheckValidPaymentBounds();
        }
    }
}
