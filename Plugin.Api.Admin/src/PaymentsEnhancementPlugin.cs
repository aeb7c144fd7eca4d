/*
 * Plugin that, when one of eight admin forms is initialized, replaces the SQL behind that form's
 * payment pickers so they list only payments with is_valid = 1. Register only subscribes to the
 * plugin manager's form-initialized event; the handler picks an overload by the form's concrete
 * type, and each overload finds its combo boxes and grid columns by name and assigns new
 * ComboFillSql or LookupSql arrays. Each query returns the payment id plus a display text of the
 * code followed by the best available description, and most also restrict payment_type to one
 * value or a set of values.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;

namespace Plugin.Api.Admin
{
    /// <summary>
    /// Holds no fields, so one instance serves every form initialization.
    /// </summary>
    public class PaymentsEnhancementPlugin : IPlugin
    {
        public PaymentsEnhancementPlugin()
        {
        }

        /// <summary>
        /// No form is touched here; all work waits until the plugin manager raises
        /// OnFormBaseInitialized, and true is returned unconditionally.
        /// </summary>
        public bool Register(PluginManager pm, MainForm mainForm)
        {
            pm.OnFormBaseInitialized += OnFormBaseInitialized;
            return true;
        }

        /// <summary>
        /// The first matching type test wins and selects the overload; a form of any other type is
        /// left unchanged. Each overload uses GetControl, so a missing control throws
        /// ArgumentException out of this handler, while any assignment made before that point stays
        /// in effect.
        /// </summary>
        private void OnFormBaseInitialized(FormBase form)
        {
            if (form is CurrenciesForm currenciesForm)
            {
                AddSupportForPaymentInvalidation(currenciesForm);
            }
            else if (form is CustomersForm customersForm)
            {
                AddSupportForPaymentInvalidation(customersForm);
            }
            else if (form is RegionsForm regionsForm)
            {
                AddSupportForPaymentInvalidation(regionsForm);
            }
            else if (form is SubsidiesForm subsidiesForm)
            {
                AddSupportForPaymentInvalidation(subsidiesForm);
            }
            else if (form is SystemParametersForm systemParametersForm)
            {
                AddSupportForPaymentInvalidation(systemParametersForm);
            }
            else if (form is TillsForm tillsForm)
            {
                AddSupportForPaymentInvalidation(tillsForm);
            }
            else if (form is VouchersForm vouchersForm)
            {
                AddSupportForPaymentInvalidation(vouchersForm);
            }
            else if (form is WithdrawalsForm withdrawalsForm)
            {
                AddSupportForPaymentInvalidation(withdrawalsForm);
            }
        }

        /// <summary>
        /// The cbPayment combo on the currencies form lists valid payments of payment_type 1.
        /// </summary>
        private void AddSupportForPaymentInvalidation(CurrenciesForm form)
        {
            var cbPayment = form.GetControl<DbComboBox>("cbPayment");
            // Column one is the id and column two the display text. The two LEFT JOINs fetch
            // lan_payments DESCRIPTION rows for the !!CurrentLanguageID and !!MainLanguageID
            // placeholders without dropping payments that lack them, and COALESCE takes the first
            // non-null one: a payment with code 12, no current-language row and a main-language
            // row "Cash" shows as "12 Cash". The code is cast to VARCHAR(30) so it can be joined
            // to the text with ||.
            cbPayment.ComboFillSql = new[] {
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type=1 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };
        }

        /// <summary>
        /// Both cbPrepayPayment and cbCreditPayment get the same query restricted to payment_type
        /// 2; if cbPrepayPayment is missing, GetControl throws before cbCreditPayment is reached.
        /// </summary>
        private void AddSupportForPaymentInvalidation(CustomersForm form)
        {
            var prepayPayment = form.GetControl<DbComboBox>("cbPrepayPayment");
            prepayPayment.ComboFillSql = new[]{
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type = 2 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };

            var creditPayment = form.GetControl<DbComboBox>("cbCreditPayment");
            // Each combo gets its own array instance, so editing the elements of one leaves the
            // other intact.
            creditPayment.ComboFillSql = new[]{
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type = 2 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };
        }

        /// <summary>
        /// Regions need one combo and two grid columns. The combo is looked up under the exact
        /// string cbCashbackPament, which GetControl compares to each control's Name character for
        /// character.
        /// </summary>
        private void AddSupportForPaymentInvalidation(RegionsForm form)
        {
            var cbCashbackPayment = form.GetControl<DbComboBox>("cbCashbackPament");
            cbCashbackPayment.ComboFillSql = new[]{
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type = 1 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };

            // The grid is found by name, then its PAYMENT_ID column through DbColumns; a null
            // column gets an explicit exception instead of a NullReferenceException on the
            // assignment below.
            var grid = form.GetControl<DbGrid>("grdRegionPaymentsOverride");
            var overridePaymentCol = grid.DbColumns["PAYMENT_ID"];
            if (overridePaymentCol == null)
                throw new Exception("No grid column found on grdRegionPaymentsOverride for column PAYMENT_ID");

            // Unlike the combo, the grid lookups filter only on is_valid, so valid payments of
            // every payment_type remain selectable.
            overridePaymentCol.LookupSql = new[] {
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.is_valid = 1 ",
                "ORDER BY pay.code"
            };

            // grdApplyForPayments is handled the same way and receives an identical lookup query.
            var gridAttachments = form.GetControl<DbGrid>("grdApplyForPayments");
            var attachmentsPaymentCol = gridAttachments.DbColumns["PAYMENT_ID"];
            if (attachmentsPaymentCol == null)
                throw new Exception("No grid column found on grid grdApplyForPayments for column PAYMENT_ID");

            attachmentsPaymentCol.LookupSql = new[] {
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.is_valid = 1 ",
                "ORDER BY pay.code"
            };
        }

        /// <summary>
        /// The cbPayment combo on the subsidies form lists valid payments of payment_type 7.
        /// </summary>
        private void AddSupportForPaymentInvalidation(SubsidiesForm form)
        {
            var cbPayment = form.GetControl<DbComboBox>("cbPayment");
            cbPayment.ComboFillSql = new[]{
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type = 7 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };
        }

        /// <summary>
        /// Same pattern as the regions form without the override grid: the combo here is named
        /// cbCashbackPayment and keeps the payment_type 1 filter, and grdApplyForPayments gets the
        /// lookup that filters only on is_valid.
        /// </summary>
        private void AddSupportForPaymentInvalidation(SystemParametersForm form)
        {
            var cbCashbackPayment = form.GetControl<DbComboBox>("cbCashbackPayment");
            cbCashbackPayment.ComboFillSql = new[]{
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type = 1 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };

            var gridAttachments = form.GetControl<DbGrid>("grdApplyForPayments");
            var attachmentsPaymentCol = gridAttachments.DbColumns["PAYMENT_ID"];
            if (attachmentsPaymentCol == null)
                throw new Exception("No grid column found on grid grdApplyForPayments for column PAYMENT_ID");

            attachmentsPaymentCol.LookupSql = new[] {
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.is_valid = 1 ",
                "ORDER BY pay.code"
            };
        }

        /// <summary>
        /// The printer-override grid column gets a lookup that filters only on is_valid, while the
        /// two pay-at-table combos below are restricted to payment_type 3 and payment_type 1.
        /// </summary>
        private void AddSupportForPaymentInvalidation(TillsForm form)
        {
            var grdPrinterOverrides = form.GetControl<DbGrid>("grdPrinterOverrides");
            var payCol = grdPrinterOverrides.DbColumns["PAYMENT_ID"];
            if (payCol == null)
                throw new Exception("No grid column found on grid grdApplyForPayments for column PAYMENT_ID");

            // This query uses the table name payments without an alias but returns the same two
            // columns with the same description fallback as the aliased queries.
            payCol.LookupSql = new[] {
                "SELECT ",
                "payments.id,",
                "CAST(payments.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, payments.description)",
                "FROM ",
                "payments ",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = payments.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = payments.id)",
                "WHERE payments.is_valid = 1",
                "ORDER BY payments.code"
            };

            // If grdPrinterOverrides or its PAYMENT_ID column is missing, the throw above means
            // neither pay-at-table combo is updated.
            var cbPayAtTableCreditPayment = form.GetControl<DbComboBox>("cbPayAtTableCreditPayment");
            cbPayAtTableCreditPayment.ComboFillSql = new[] {
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description) ",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type=3 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };

            var cbPayAtTableCashPayment = form.GetControl<DbComboBox>("cbPayAtTableCashPayment");
            cbPayAtTableCashPayment.ComboFillSql = new[] {
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description) ",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type=1 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };
        }

        /// <summary>
        /// The cbPayment combo on the vouchers form lists valid payments of payment_type 4.
        /// </summary>
        private void AddSupportForPaymentInvalidation(VouchersForm form)
        {
            var cbPayment = form.GetControl<DbComboBox>("cbPayment");
            cbPayment.ComboFillSql = new[] {
                "SELECT ",
                "pay.id,",
                "CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
                "FROM payments pay",
                "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                "WHERE pay.payment_type=4 AND pay.is_valid = 1",
                "ORDER BY pay.code"
            };
        }

        /// <summary>
        /// The PAYMENT_ID column of grdWithdrawalItems accepts valid payments whose payment_type is
        /// any of 1, 3, 4, 5 or 6.
        /// </summary>
        private void AddSupportForPaymentInvalidation(WithdrawalsForm form)
        {
            var gridAttachments = form.GetControl<DbGrid>("grdWithdrawalItems");
            var attachmentsPaymentCol = gridAttachments.DbColumns["PAYMENT_ID"];
            if (attachmentsPaymentCol == null)
                throw new Exception("No grid column found on grid grdApplyForPayments for column PAYMENT_ID");

            // The lolp and lslp aliases play the same current-language and main-language roles as
            // lol and lsl elsewhere; a valid payment of type 2 or 7, for example, is left out of
            // this list.
            attachmentsPaymentCol.LookupSql = new[] {
                "SELECT ",
                "payments.id,",
                "CAST(payments.code AS VARCHAR(30))||' '||COALESCE(lolp.description, lslp.description, payments.description)",
                "FROM payments",
                "LEFT JOIN lan_payments lolp ON (lolp.field_name = 'DESCRIPTION' AND lolp.language_id = !!CurrentLanguageID AND lolp.parent_id = payments.id)",
                "LEFT JOIN lan_payments lslp ON (lslp.field_name = 'DESCRIPTION' AND lslp.language_id = !!MainLanguageID AND lslp.parent_id = payments.id)",
                "WHERE payments.payment_type IN (1,3,4,5,6) AND payments.is_valid = 1",
                "ORDER BY payments.code"
            };
        }
    }
}
