/*
 * Declares the prepayment contract: result codes for adding a prepayment, the IPrepaymentManager
 * interface covering prepaid customer cards, balance resets and transfers and VAT pre- and
 * post-collected amounts, and the kinds of VAT exemption. A prepayment is added through one of the
 * AddPrepayment overloads. Of these, only AddPrepaymentWithResult reports an outcome, as an
 * AddPrepaymentResult code plus a message in errMsg. Most calculation methods take the Transaction
 * and return a decimal, so they can be called in any order against the same transaction.
 */
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using static QUAVORIX.Core.DataClasses.KeyData;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager
{
    /// <summary>
    /// Each member carries its display text in a Trl_T attribute; Added is the only member that
    /// reports success.
    /// </summary>
    public enum AddPrepaymentResult
    {
        [Trl_T("Prepayment successfully added")]
        Added,
        [Trl_T("Prepayment not added")]
        NotAdded,
        /// <summary>
        /// This message and the one on ErrorPrepaymentAlreadyInTransaction break lines with \n,
        /// while ErrorMissingPrecollectArticle uses \r\n.
        /// </summary>
        [Trl_T("Prepayment is not possible\nbecause there is no customer defined!")]
        ErrorNoCustomer,
        [Trl_T("Invalid currency")]
        ErrorInvalidCurrency,
        [Trl_T("Payment not allowed to recharge customer card")]
        ErrorPaymentNotAllowed,
        [Trl_T("The current card is not Prepaid!")]
        ErrorNotAPrepayedCard,
        [Trl_T("Could not perform precollected prepay operation;\r\nPlease make sure that 'Prepay VAT precollection article' is properly configured for current shop")]
        ErrorMissingPrecollectArticle,
        [Trl_T("Prepayment is not possible\nbecause another one has been already accepted in current transaction!")]
        ErrorPrepaymentAlreadyInTransaction,
        [Trl_T("Invalid digital payment")]
        ErrorInvalidDigital
    }

    public interface IPrepaymentManager
    {
        /// <summary>
        /// C'è un'istanza di BLogic esterna.
        /// </summary>
        void SetBusinessLogic(BLogic bl);

        bool UsePrepayCountrySpecialRules { get; }


        decimal VatPercentPrepayment { get; }

        void ClearInnerCaches();

        /// <summary>
        /// transaction is passed by ref, so the implementation may replace the caller's Transaction
        /// reference; searchByCustomerDescription defaults to false.
        /// </summary>
        void ResetPrepaymentCardBalance(QUAVORIX.Core.DataClasses.KeyData.ResetPrepaymentMode resetMode, bool showAlphanumericKeypad, ref Transaction transaction, bool searchByCustomerDescription = false);

        /// <summary>
        /// This overload takes only the mode; the next one also takes the origin and destination
        /// card info and customers explicitly.
        /// </summary>
        void ProcessTransferBalance(QUAVORIX.Core.DataClasses.KeyData.TransferBalanceMode transferMode, ref Transaction transaction);

        void ProcessTransferBalance(TransferBalanceMode transferMode, CardInfo originInfo, DbCustomer originCustomer, CardInfo destinationInfo, DbCustomer destinationCustomer, ref Transaction transaction);

        bool IsTransferBalanceInProcess { get; }

        void CheckCustomerVatPrepayValue(TransCustomer customer);


        /// <summary>
        /// Neither void overload reports an outcome to the caller; AddPrepaymentWithResult returns
        /// one as an AddPrepaymentResult.
        /// </summary>
        void AddPrepayment(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, decimal? requestedForcedAmount = null);

        void AddPrepayment(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, decimal? requestedForcedAmount, CreditCardAuthorization creditCardAuthorization);

        /// <summary>
        /// Registers a prepayment on the specified transaction.
        /// </summary>
        AddPrepaymentResult AddPrepaymentWithResult(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, out string errMsg, DbPayment.PaymentType paymentType, decimal? requestedForcedAmount = null, QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization creditCardAuthorization = null);

        bool RemoveFakePrepaymentArticleAddedByPrintTemplate(XmlNode nodeFiscalBill);

        bool IsVatExemptedTransaction(Transaction transaction);

        Transaction ResetResumedPrepayForcedVat(Transaction transaction);

        decimal CalculatePreCollectedVatPaymentAmount(Transaction transaction);

        decimal CalculatePostCollectedVatPaymentAmount(Transaction transaction);

        decimal CalculatePostCollectedVatItemsAmount(Transaction transaction);


        /// <summary>
        /// Unlike the other Calculate methods, this one delivers its amount through an out
        /// parameter instead of a return value.
        /// </summary>
        void CalculatePrepaidVoucherPayableAmount(Transaction transaction, out decimal prepaidVoucherPayableAmount);

        decimal CalculatePreCollectedVatItemsAmount(Transaction transaction);

        decimal CalculateNonVoucherFoodAmount(Transaction transaction);

        bool IsPaymentCardNotToBeAdded(decimal amountToPay, TransCustomer customer);

        /// <summary>
        /// Returns the verdict as a bool and any explanation through errorMessage.
        /// </summary>
        bool IsPaymentAllowedToChargeCard(TransCustomer customer, PrepayMode prepayMode, DbPayment payment, out string errorMessage);

        bool IsGoingToUseCustomerPrepaidCard(Transaction transaction);

        bool IsItemDiscountable(TransArticle article, TransCustomer customer, bool isBonusDiscount);

        decimal ProposeCardLoadAmount(TransPrepayment transPrepayment);

        bool IsVatCollectionArticle(TransArticle article);

        /// <returns>True if there's a vat exemption, false otherwise; Also if the Premium Customer
        /// has disabled prepayment we can still use his card to  discount on articles, but a vat exemption will not be applied.</returns>
        bool IsVatExemption(TransArticle article, TransCustomer customer);

        /// <summary>
        /// Returns IResult&lt;decimal&gt;, so the amount comes wrapped with result status rather
        /// than as a bare decimal.
        /// </summary>
        IResult<decimal> CalculatePrepayPayableAmount(Transaction transaction, TransCustomer tc, TransPayment transPayment, decimal notPaid);

        bool IsPayableWithVoucherBalance(Transaction transaction, TransArticle article);

        /// <summary>
        /// Besides the bool result, reports through isVatExempted whether a VAT exemption applies.
        /// </summary>
        bool IsPrepaidAllowed(TransArticle article, TransCustomer customer, out bool isVatExempted);

        bool ForceVoucherBonusAmount(TransPrepayment prepayment, decimal amount);

        bool EqualizePrepayment(TransCustomer customer);
    }

    /// <summary>
    /// The values 0, 1, 2 and 4 are distinct bits, so a bitwise OR of two kinds, such as PrepayCard
    /// | Voucher = 3, matches no single member.
    /// </summary>
    public enum VatExemptionType
    {
        NoExemption = 0,
        PrepayCard = 1,
        Voucher = 2,
        Subsidy = 4
    }
}
