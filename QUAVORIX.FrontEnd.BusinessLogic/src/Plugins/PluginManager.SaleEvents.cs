using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public partial class PluginManager
    {
        public event AfterAddArticleEvent OnAfterAddArticle;

        public bool AfterAddArticle(TransArticle transArt, BarcodeInfo info = null)
        {
            bool result = false;
            if (OnAfterAddArticle != null)
            {
                object[] args = { transArt, info, result };
                InvokeDelegate("AfterAddArticle", OnAfterAddArticle, args);
                result = SafeConvert.ToBoolean(args[2]);
            }
            return !result;
        }

        public event AfterAddMenuEvent OnAfterAddMenu;

        public bool AfterAddMenu(TransMenu transMenu)
        {
            bool result = false;
            if (OnAfterAddMenu != null)
            {
                object[] args = { transMenu, result };
                InvokeDelegate("AfterAddMenu", OnAfterAddMenu, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return !result;
        }

        public event AfterAutoGenerateMenuEvent OnAfterAutoGenerateMenu;

        public bool AfterAutoGenerateMenu(TransMenu transMenu)
        {
            bool result = false;
            if (OnAfterAutoGenerateMenu != null)
            {
                object[] args = { transMenu, result };
                InvokeDelegate("AfterAutoGenerateMenu", OnAfterAutoGenerateMenu, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return !result;
        }

        public event AfterCancelTransactionEvent OnAfterCancelTransaction;

        public void AfterCancelTransaction()
        {
            InvokeDelegate("AfterCancelTransaction", OnAfterCancelTransaction);
        }

        public event NotificationEvent OnAfterLogin;

        public void AfterLogin()
        {
            InvokeDelegate("AfterLogin", OnAfterLogin);
        }

        public event NotificationEvent OnAfterLogout;

        public void AfterLogout()
        {
            InvokeDelegate("AfterLogout", OnAfterLogout);
        }

        public event AfterShiftEvent OnAfterShiftOpening;

        public void AfterShiftOpening(DbShift shift, bool externalRequest)
        {
            InvokeDelegate("AfterShiftOpening", OnAfterShiftOpening, shift, externalRequest);
        }

        public event AfterShiftEvent OnAfterShiftClosing;

        public void AfterShiftClosing(DbShift shift, bool skipMessages)
        {
            InvokeDelegate("AfterShiftClosing", OnAfterShiftClosing, shift, skipMessages);
        }

        public event AfterWithdrawalTransactionEvent OnAfterWithdrawalTransaction;

        public void AfterWithdrawalTransaction(DbWithdrawalTransaction trans)
        {
            InvokeDelegate("AfterWithdrawalTransaction", OnAfterWithdrawalTransaction, trans);
        }

        public event BeforeAddMenuEvent OnBeforeAddMenu;

        public bool BeforeAddMenu(DbMenu menu, BarcodeInfo info, ref bool skipValidityCheck, ref bool skipValidFromToCheck, Transaction currentTransaction)
        {
            bool result = false;
            if (OnBeforeAddMenu != null)
            {
                object[] args = { menu, info, skipValidityCheck, skipValidFromToCheck, result, currentTransaction };
                InvokeDelegate("BeforeAddMenu", OnBeforeAddMenu, args);
                result = SafeConvert.ToBoolean(args[4]);
                skipValidityCheck = (bool)args[2];
                skipValidFromToCheck = (bool)args[3];
            }
            return !result;
        }

        public event BeforeAddPaymentEvent OnBeforeAddPayment;

        public bool BeforeAddPayment(DbPayment payment)
        {
            bool result = false;
            if (OnBeforeAddPayment != null)
            {
                object[] args = { payment, result };
                InvokeDelegate("BeforeAddPayment", OnBeforeAddPayment, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return !result;
        }

        public event BeforeAddDeleteSupplementEvent OnBeforeAddSupplement;

        public bool BeforeAddSupplement(TransArticle parent, TransArticle child)
        {
            bool result = false;
            if (OnBeforeAddSupplement != null)
            {
                object[] args = { parent, child, result };
                InvokeDelegate("BeforeAddSupplement", OnBeforeAddSupplement, args);
                result = SafeConvert.ToBoolean(args[2]);
            }
            return !result;
        }

        public event BeforeAddVoucherEvent OnBeforeAddVoucher;

        public bool BeforeAddVoucher(DbVoucher voucher)
        {
            bool result = false;
            if (OnBeforeAddVoucher != null)
            {
                object[] args = { voucher, result };
                InvokeDelegate("BeforeAddVoucher", OnBeforeAddVoucher, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return !result;
        }

        public event BeforeAutoGenerateMenuEvent OnBeforeAutoGenerateMenu;

        public bool BeforeAutoGenerateMenu(DbMenu menu, Transaction currentTransaction)
        {
            bool result = false;
            if (OnBeforeAutoGenerateMenu != null)
            {
                object[] args = { menu, result, currentTransaction };
                InvokeDelegate("BeforeAutoGenerateMenu", OnBeforeAutoGenerateMenu, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return !result;
        }

        public event BeforeCalculateTransTotalEvent OnBeforeCalculateTransTotal;

        public bool BeforeCalculateTransTotal(Transaction transaction, ref decimal subtotal)
        {
            bool result = false;
            if (OnBeforeCalculateTransTotal != null)
            {
                object[] args = { transaction, subtotal, result };
                InvokeDelegate("BeforeCalculateTransTotal", OnBeforeCalculateTransTotal, args);
                result = SafeConvert.ToBoolean(args[2]);
                subtotal = (decimal)args[1];
            }
            return result;
        }

        public event BeforeCalculateTransTotalOnItemEvent OnBeforeCalculateTransTotalOnItem;

        public bool BeforeCalculateTransTotalOnItem(TransItem item, ref decimal subTotal, ref decimal notPrintedTotal, ref decimal nonFoodAmount)
        {
            bool result = false;
            if (OnBeforeCalculateTransTotalOnItem != null)
            {
                object[] args = { item, subTotal, notPrintedTotal, nonFoodAmount, result };
                InvokeDelegate("BeforeCalculateTransTotalOnItem", OnBeforeCalculateTransTotalOnItem, args);
                result = SafeConvert.ToBoolean(args[4]);
                subTotal = (decimal)args[1];
                notPrintedTotal = (decimal)args[2];
                nonFoodAmount = (decimal)args[3];
            }
            return result;
        }

        public event BeforeCancelTransactionEvent OnBeforeCancelTransaction;

        public bool BeforeCancelTransaction()
        {
            bool result = false;
            if (OnBeforeCancelTransaction != null)
            {
                object[] args = { result };
                InvokeDelegate("BeforeCancelTransaction", OnBeforeCancelTransaction, args);
                result = SafeConvert.ToBoolean(args[0]);
            }
            return !result;
        }

        public event QUAVORIX.FrontEnd.BusinessLogic.Plugins.BeforeCheckVoucherDifference OnBeforeCheckVoucherDifference;

        public bool BeforeCheckVoucherDifference(Transaction transaction, ref bool askDifference)
        {
            bool result = false;
            if (OnBeforeCheckVoucherDifference != null)
            {
                object[] args = { transaction, askDifference, result };
                InvokeDelegate("BeforeCheckVoucherDifference", OnBeforeCheckVoucherDifference, args);
                result = SafeConvert.ToBoolean(args[2]);
                askDifference = (bool)args[1];
            }
            return result;
        }

        public event BeforeCustomerEvent OnBeforeCustomerAdded;

        public bool BeforeCustomerAdded(DbCustomer customer, CardInfo info, ref bool mergeSuspended)
        {
            bool result = false;
            if (OnBeforeCustomerAdded != null)
            {
                object[] args = { customer, info, result, mergeSuspended };
                InvokeDelegate("BeforeCustomerAdded", OnBeforeCustomerAdded, args);
                result = SafeConvert.ToBoolean(args[2]);
                mergeSuspended = (bool)args[3];
            }
            return result;
        }

        public event ConfirmationEvent OnBeforeLogout;

        public bool BeforeLogout()
        {
            bool result = true;
            if (OnBeforeLogout != null)
            {
                object[] args = { result };
                InvokeDelegate("BeforeLogout", OnBeforeLogout, args);
                result = SafeConvert.ToBoolean(args[0]);
            }
            return result;
        }

        public bool BeforePriceLevelConversion(DbPricelevelConversion conversion)
        {
            bool result = false;
            if (OnBeforePriceLevelConversion != null)
            {
                object[] args = { conversion, result };
                InvokeDelegate("BeforePriceLevelConversion", OnBeforePriceLevelConversion, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return result;
        }

        public event BeforeShiftEvent OnBeforeShiftClose;

        public bool BeforeShiftClose(DbShift shift, bool isForced, bool skipMessages)
        {
            bool result = false;
            if (OnBeforeShiftClose != null)
            {
                object[] args = { shift, isForced, skipMessages, result };
                InvokeDelegate("BeforeShiftClose", OnBeforeShiftClose, args);
                result = SafeConvert.ToBoolean(args[3]);
            }
            return result;
        }

        public event BeforeSuggestSaleEvent OnBeforeSuggestedSale;

        public bool BeforeSuggestedSale(Core.DataClasses.SuggestedSale.SuggestedSaleInfo saleInfo)
        {
            bool result = false;
            if (OnBeforeSuggestedSale != null)
            {
                object[] args = { saleInfo, result };
                InvokeDelegate("BeforeSuggestedSale", OnBeforeSuggestedSale, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return result;
        }

        public event QUAVORIX.FrontEnd.BusinessLogic.Plugins.BeforeWithdrawalDepositEvent OnBeforeWithdrawalDepositEvent;

        public bool BeforeWithdrawalDepositEvent(DbWithdrawal withdrawal)
        {
            bool result = false;
            if (OnBeforeWithdrawalDepositEvent != null)
            {
                object[] args = { withdrawal, result };
                InvokeDelegate("BeforeWithdrawalDepositEvent", OnBeforeWithdrawalDepositEvent, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return !result;
        }

        public event BeforeWithdrawalTransactionEvent OnBeforeWithdrawalTransaction;

        public bool BeforeWithdrawalTransaction(DbWithdrawalTransaction trans)
        {
            bool result = false;
            if (OnBeforeWithdrawalTransaction != null)
            {
                object[] args = { trans, result };
                InvokeDelegate("BeforeWithdrawalTransaction", OnBeforeWithdrawalTransaction, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return !result;
        }

        public event BeforeWriteCardEvent OnBeforeWriteCard;

        public bool BeforeWriteCard(TransCustomer customer)
        {
            bool result = true;
            if (OnBeforeWriteCard != null)
            {
                object[] args = { customer, result };
                InvokeDelegate("BeforeWriteCard", OnBeforeWriteCard, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return result;
        }

        public event NotificationEvent OnCardRemoved;

        public void CardRemoved()
        {
            InvokeDelegate("CardRemoved", OnCardRemoved);
        }

        public event NotificationEvent OnDataAvailable;

        public void DataAvailable()
        {
            InvokeDelegate("DataAvailable", OnDataAvailable);
        }

        public event NotificationEvent OnOnlineOffline;

        public void OnlineOffline()
        {
            InvokeDelegate("OnlineOffline", OnOnlineOffline);
        }

        public event NotificationEvent OnSwitchContext;

        public void SwitchContext()
        {
            InvokeDelegate("SwitchContext", OnSwitchContext);
        }

        public event NoteReadEvent OnNoteRead;

        public void NoteRead(NoteInfo info)
        {
            InvokeDelegate("NoteRead", OnNoteRead, info);
        }

        public event OverrideVatValuesEvent OnOverrideVatValues;

        public void OverrideVatValues(TransArticle article)
        {
            InvokeDelegate("OverrideVatValues", OnOverrideVatValues, article);
        }

        public event EventHandler OnAfterKeyPaint;

        public void AfterKeyPaint(object sender, EventArgs e)
        {
            InvokeDelegate("AfterKeyPaint", OnAfterKeyPaint, sender, e);
        }

        public event ExtendedNotificationEvent OnPluginInfoPanelRefresh;

        public void PluginInfoPanelRefresh(object fieldList)
        {
            InvokeDelegate("PluginInfoPanelRefresh", OnPluginInfoPanelRefresh, fieldList);
        }

        public event BeforeCreditCardOperationEvent OnBeforeCreditCardOperation;

        public void BeforeCreditCardOperation(CreditCardAuthorization authorizationData, bool isVoid)
        {
            InvokeDelegate("BeforeCreditCardOperation", OnBeforeCreditCardOperation, authorizationData, isVoid);
        }

        public event HasSaleItemsDefinedEvent OnHasSaleItemsDefined;

        public bool HasSaleItemsDefined()
        {
            bool result = false;
            if (OnHasSaleItemsDefined != null)
            {
                object[] args = { result };
                InvokeDelegate("HasSaleItemsDefined", OnHasSaleItemsDefined, args);
                result = SafeConvert.ToBoolean(args[0]);
            }
            return result;
        }

        public event ValidateAfterAddPrepaymentEvent OnValidateAfterAddPrepayment;

        public bool ValidateAfterAddPrepayment(TransPrepayment prepayment)
        {
            bool result = false;
            if (OnValidateAfterAddPrepayment != null)
            {
                object[] args = { prepayment, result };
                InvokeDelegate("ValidateAfterAddPrepayment", OnValidateAfterAddPrepayment, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return !result;
        }

        public event ValidateVoucherValueEvent OnValidateVoucherValue;

        public bool ValidateVoucherValue(DbVoucher voucher, TransPayment payment)
        {
            bool result = true;
            if (OnValidateVoucherValue != null)
            {
                object[] args = { voucher, payment, result };
                InvokeDelegate("ValidateVoucherValue", OnValidateVoucherValue, args);
                result = SafeConvert.ToBoolean(args[2]);
            }
            return result;
        }

        public event IniParameterEvent OnBeforeProcessIniParameter;

        public bool BeforeProcessIniParameter(IniValue param)
        {
            bool result = false;
            if (OnBeforeProcessIniParameter != null)
            {
                object[] args = { param, result };
                InvokeDelegate("BeforeProcessIniParameter", OnBeforeProcessIniParameter, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return result;
        }

        public event IniParameterEvent OnProcessUnknownIniParameter;

        public bool ProcessUnknownIniParameter(IniValue param)
        {
            bool result = false;
            if (OnProcessUnknownIniParameter != null)
            {
                object[] args = { param, result };
                InvokeDelegate("ProcessUnknownIniParameter", OnProcessUnknownIniParameter, args);
                result = SafeConvert.ToBoolean(args[1]);
            }
            return result;
        }

        public event AfterCalculateTransTotalEvent OnAfterCalculateTransTotal;

        public void AfterCalculateTransTotal(Transaction transaction, ref decimal subtotal)
        {
            if (OnAfterCalculateTransTotal != null)
            {
                object[] args = { transaction, subtotal };
                InvokeDelegate("AfterCalculateTransTotal", OnAfterCalculateTransTotal, args);
                subtotal = (decimal)args[1];
            }
        }

        public event BeforeAddArticleEvent OnBeforeAddArticle;

        public BeforeAddArticleArgs BeforeAddArticle(DbArticle article, TransItem.EnterMode enterMode, BarcodeInfo info, Transaction transaction, TransItem owner)
        {
            var result = new BeforeAddArticleArgs { Article = article, EnterMode = enterMode, BarcodeInfo = info, Transaction = transaction };
            if (OnBeforeAddArticle != null)
            {
                object[] args = { article, enterMode, info, false };
                InvokeDelegate("BeforeAddArticle", OnBeforeAddArticle, args);
                result.DiscardArticle = SafeConvert.ToBoolean(args[3]);
            }
            return result;
        }

        public event EventHandler<BeforeAddDigitalPaymentArgs> OnBeforeAddDigitalPayment;

        public BeforeAddDigitalPaymentArgs BeforeAddDigitalPayment(Transaction transaction, DbDigitalPayment digital)
        {
            var args = new BeforeAddDigitalPaymentArgs { Transaction = transaction, Digital = digital };
            if (OnBeforeAddDigitalPayment != null)
            {
                InvokeDelegate("BeforeAddDigitalPayment", OnBeforeAddDigitalPayment, this, args);
            }
            return args;
        }

        public event BeforeCreateNewCustomerEvent OnBeforeCreateNewCustomer;

        public void BeforeCreateNewCustomer(DbCustomer customer, DbCustomer templateCustomer, CustomerInputResult result, ref bool abortCreation)
        {
            if (OnBeforeCreateNewCustomer != null)
            {
                object[] args = { customer, templateCustomer, result, abortCreation };
                InvokeDelegate("BeforeCreateNewCustomer", OnBeforeCreateNewCustomer, args);
                abortCreation = SafeConvert.ToBoolean(args[3]);
            }
        }

        public event BeforeUpdateCustomerEvent OnBeforeUpdateCustomer;

        public void BeforeUpdateCustomer(DbCustomer customer, CustomerInputResult result, ref bool cancel)
        {
            if (OnBeforeUpdateCustomer != null)
            {
                object[] args = { customer, result, cancel };
                InvokeDelegate("BeforeUpdateCustomer", OnBeforeUpdateCustomer, args);
                cancel = SafeConvert.ToBoolean(args[2]);
            }
        }

        public event BeforeInsertActivityLogEvent OnBeforeInsertActivityLog;

        public void BeforeInsertActivityLog(DbActivityLog activity, out List<LocalDBClassBase> extraRecords)
        {
            // Handlers add the records to be written together with the activity to this list.
            extraRecords = new List<LocalDBClassBase>();
            InvokeDelegate("BeforeInsertActivityLog", OnBeforeInsertActivityLog, activity, extraRecords);
        }

        public event BeforeTaxesApplicationEvent OnBeforeTaxesApplication;

        public void BeforeTaxesApplication(Transaction transaction, ref List<TaxDetail> taxesList, ref decimal taxIndividuallyRoundedAmount, ref decimal taxIndividuallyRoundedAmountSubsidies, ref decimal taxAmount, ref decimal taxAmountSubsidies)
        {
            if (OnBeforeTaxesApplication != null)
            {
                object[] args = { transaction, taxesList, taxIndividuallyRoundedAmount, taxIndividuallyRoundedAmountSubsidies, taxAmount, taxAmountSubsidies };
                InvokeDelegate("BeforeTaxesApplication", OnBeforeTaxesApplication, args);
                taxesList = (List<TaxDetail>)args[1];
                taxIndividuallyRoundedAmount = (decimal)args[2];
                taxIndividuallyRoundedAmountSubsidies = (decimal)args[3];
                taxAmount = (decimal)args[4];
                taxAmountSubsidies = (decimal)args[5];
            }
        }

        public event CustomerNotFoundEvent OnCustomerNotFound;

        /// <returns><see langword="true"/> when a handler processed the card without supplying a customer.</returns>
        public bool CustomerNotFound(string cardNumber, CardInfo info, out DbCustomer customer)
        {
            customer = null;
            bool processed = false;
            if (OnCustomerNotFound != null)
            {
                object[] args = { cardNumber, info, null, false };
                InvokeDelegate("CustomerNotFound", OnCustomerNotFound, args);
                processed = SafeConvert.ToBoolean(args[3]);
                if (processed)
                {
                    customer = args[2] as DbCustomer;
                }
            }
            return processed && customer == null;
        }

        public event OperatorLoginEvent OnOperatorLogin;

        /// <returns><see langword="true"/> when a handler processed the card login.</returns>
        public bool OperatorLogin(CardInfo info, out bool loginCustomer)
        {
            bool processed = false;
            loginCustomer = false;
            if (OnOperatorLogin != null)
            {
                object[] args = { info, false, false };
                InvokeDelegate("OperatorLogin", OnOperatorLogin, args);
                loginCustomer = SafeConvert.ToBoolean(args[1]);
                processed = SafeConvert.ToBoolean(args[2]);
            }
            return processed;
        }

        public event OverwriteTransactionFilePatternEvent OnOverwriteTransactionFilePattern;

        public void OverwriteTransactionFilePattern(ref string filePattern)
        {
            if (OnOverwriteTransactionFilePattern != null)
            {
                object[] args = { filePattern };
                InvokeDelegate("OverwriteTransactionFilePattern", OnOverwriteTransactionFilePattern, args);
                filePattern = SafeConvert.ToString(args[0]);
            }
        }

        public event ValidateArticleEvent OnValidateArticle;

        public ValidateArticleArgs ValidateArticle(Transaction transaction, DbArticle article, DbPrice[] prices)
        {
            var result = new ValidateArticleArgs { Article = article, Prices = prices };
            if (OnValidateArticle != null)
            {
                object[] args = { article, prices, false };
                InvokeDelegate("ValidateArticle", OnValidateArticle, args);
                result.Prices = (DbPrice[])args[1];
                result.DiscardArticle = SafeConvert.ToBoolean(args[2]);
            }
            return result;
        }

        public PluginEventArgs DisabledKeysChange()
        {
            return _pluginEventManager.DisabledKeysChange();
        }
    }
}
