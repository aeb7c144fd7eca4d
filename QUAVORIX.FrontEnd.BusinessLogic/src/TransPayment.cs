/*
 * Defines transaction items and data holders for printed documents. ServiceDetail splits a
 * VAT-inclusive gross amount into VAT, service and pre-service parts, following the shop's service
 * type. ExpNoteData, PrePrintData and RePrintData carry a signature chain (signed string,
 * signature, previous signature) together with numbers, dates and till data. TransCourseCaller is
 * a course-call item that writes its matching articles into the production center XML.
 * TransPayment is a payment line whose Amount follows the owner transaction's amount still due
 * until a value is set; it writes cash, currency, voucher, card and digital details to both the
 * printer XML and the database XML.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Persist;
using QUAVORIX.Promotion;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using static QUAVORIX.FrontEnd.BusinessLogic.Transaction;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Splits GrossAmount, which includes VAT and service, into VAT, pre-tax and service parts.
    /// Every property reads BL.DB.Shop.ServiceType at each access and nothing is cached, so
    /// changing GrossAmount or the shop setting is reflected immediately.
    /// </summary>
    class ServiceDetail
    {
        public BLogic BL;
        
        public decimal ServicePercent;
        public decimal VatPercent;

        public decimal GrossAmount;
        
        private decimal VatAmount
        {
            get
            {
                // VAT is extracted from a VAT-inclusive gross and rounded with BL.CentFactor. For
                // example, GrossAmount 122 with VatPercent 22 gives 122*22/122 = 22.
                return Util.Round(GrossAmount * VatPercent / (100 + VatPercent), BL.CentFactor);
            }
        }

        private decimal HTSC
        {
            get
            {
                // The amount without VAT: in the 122/22 example this is 122 - 22 = 100.
                return GrossAmount - VatAmount;
            }
        }

        private decimal HTHS
        {
            get
            {
                decimal result = 0;
                // In embedded mode the service is subtracted out of HTSC. In ExtraHTSC mode it is
                // divided out as a percentage on top: HTSC 110 with ServicePercent 10 gives
                // 110/1.1 = 100. Any other service type yields 0.
                if (BL.DB.Shop.ServiceType == DbShop.ServiceTypes.EmbeddedServiceInHTSC)
                {
                    result = HTSC - ServiceAmount;
                }
                else if (BL.DB.Shop.ServiceType == DbShop.ServiceTypes.ExtraHTSC)
                {
                    result = HTSC / (1 + ServicePercent / 100);
                }
                return result;
            }
        }

        public decimal ServiceAmount
        {
            get
            {
                decimal serviceAmount = 0;
                if (BL.DB.Shop.ServiceType == DbShop.ServiceTypes.EmbeddedServiceInHTSC)
                {
                    // Embedded mode computes the service directly from the gross and does not
                    // round it, unlike VatAmount. For example, GrossAmount 110 with ServicePercent
                    // 10 gives 110*10/110 = 10. HTHS calls this property only in embedded mode,
                    // and this property calls HTHS only in ExtraHTSC mode, so the two never call
                    // each other in a loop.
                    serviceAmount = GrossAmount * ServicePercent / (100 + ServicePercent);
                }
                else if (BL.DB.Shop.ServiceType == DbShop.ServiceTypes.ExtraHTSC)
                {
                    // In ExtraHTSC mode the service is the difference between HTSC and its
                    // pre-service part; in the example above, 110 - 100 = 10.
                    serviceAmount = HTSC - HTHS;
                }
                return serviceAmount;
            }
        }

        public decimal AmountIncludingService
        {
            get
            {
                // In embedded mode the gross already contains the service. Every other service
                // type falls through to HTSC, which in ExtraHTSC mode includes the service added
                // on top of HTHS.
                if (BL.DB.Shop.ServiceType == DbShop.ServiceTypes.EmbeddedServiceInHTSC)
                {
                    return GrossAmount;
                }
                else
                {
                    return HTSC;
                }
            }

        }

        public ServiceDetail(
            BLogic BL,
            decimal servicePercent,
            decimal vatPercent
            )
        {
            this.BL = BL;
            ServicePercent = servicePercent;
            VatPercent = vatPercent;
        }
    }

    /// <summary>
    /// Holds an expense note's signature chain, its number, its transaction counter, its dates, its
    /// total and the till that issued it.
    /// </summary>
    public class ExpNoteData
    {
        public DateTime ExpNoteDate;
        public DateTime BookkeepingDate;
        internal string SignedString;
        internal string Signature;
        internal string PreviousSignature;
        public int ExpNoteNumber;        
        internal int ExpNoteTransactionCounter;
        public decimal TotalAmount;
        public int TillID;
        public string TillCode; 
        public string PrintImage;

        public ExpNoteData()
        {

        }

        /// <summary>
        /// printDate is stored as ExpNoteDate, while bookkeepingDate is kept separately. PrintImage
        /// is not set by this constructor.
        /// </summary>
        public ExpNoteData(
            string signedToken,
            string signature,
            string prevSignature,
            int number,
            int transactionCounter, 
            DateTime bookkeepingDate,
            DateTime printDate,            
            decimal totAmount,
            int tillId,
            string tillCode
            )
        {
            SignedString = signedToken;
            Signature = signature;
            PreviousSignature = prevSignature;
            ExpNoteNumber = number;
            ExpNoteTransactionCounter = transactionCounter;
            BookkeepingDate = bookkeepingDate;
            ExpNoteDate = printDate;            
            TotalAmount = totAmount;
            TillID = tillId;
            TillCode = tillCode; 
        }
    }

    /// <summary>
    /// Holds a pre-print's signature chain, number, dates, total and till, plus its print image and
    /// transaction XML.
    /// </summary>
    public class PrePrintData
    {
        public DateTime PrePrintDate;
        public DateTime BookkeepingDate; 
        internal string SignedString;
        public string Signature;
        internal string PreviousSignature;
        internal int PrePrintNumber;
        internal decimal TotalAmount;
        internal int TillID;
        internal string TillCode;
        public string PrintImage;
        public string XmlTransData;

        public PrePrintData()
        {

        }

        /// <summary>
        /// PrintImage and XmlTransData are not set by this constructor, so the caller assigns them
        /// afterwards.
        /// </summary>
        public PrePrintData(
            string signedToken,
            string signature,
            string prevSignature,
            int number,
            DateTime bookkeepingDate,
            DateTime printDate,
            decimal totAmount,
            int tillId,
            string tillCode
            )
        {
            SignedString = signedToken;
            Signature = signature;
            PreviousSignature = prevSignature;
            PrePrintNumber = number;
            BookkeepingDate = bookkeepingDate;
            PrePrintDate = printDate;
            TotalAmount = totAmount;
            TillID = tillId;
            TillCode = tillCode;
        }
    }

    /// <summary>
    /// Holds a reprint's signature chain, number, date, operator and operation type. The DocType
    /// string is kept only as a view over OperationType.
    /// </summary>
    public class RePrintData
    {
        public DateTime PrintDate;
        internal string SignedString;
        internal string Signature;
        internal string PreviousSignature;
        internal int RePrintNumber;

        public QUAVORIX.SharedData.SignatureOperationType OperationType;

        [Obsolete("Use OperationType")]
        public string DocType
        {
            get
            {
                return OperationType.ToCharString();
            }
            set
            {
                // Only the first character of the string is kept and is cast directly to the enum;
                // a null or empty value becomes 'T'. The getter converts back with ToCharString.
                OperationType = (QUAVORIX.SharedData.SignatureOperationType)(string.IsNullOrEmpty(value) ? 'T' : value[0]);
            }
        }

        public int OperatorID;
        public string PrintImage;
        public string FiscalInfoPacked;

        public RePrintData()
        {
        }

        [Obsolete("Use overloaded constructor")]
        public RePrintData(
            string signedToken,
            string signature,
            string prevSignature,
            int number,
            DateTime printDate,
            string docType,
            int opID
            )
        {
            SignedString = signedToken;
            Signature = signature;
            PreviousSignature = prevSignature;
            PrintDate = printDate;
            RePrintNumber = number;            
            // This goes through the DocType setter, so only the first character of docType is
            // stored in OperationType.
            DocType = docType;            
            OperatorID = opID;
        }

        public RePrintData(
            string signedToken,
            string signature,
            string prevSignature,
            int number,
            DateTime printDate,
            QUAVORIX.SharedData.SignatureOperationType operationType,
            int opID
            )
        {
            SignedString = signedToken;
            Signature = signature;
            PreviousSignature = prevSignature;
            PrintDate = printDate;
            RePrintNumber = number;
            OperationType = operationType;
            OperatorID = opID;
        }
    }    // END OF CLASS

    /// <summary>
    /// A transaction item that calls a course. It tracks whether production centers have already
    /// analyzed it and when that flag was first set.
    /// </summary>
    public class TransCourseCaller : TransItem, IMovable
    {
        public DbCourse Data;
        private Boolean productionCenterAnalized = false;

        private DateTime? prodCenterAnalyzedTimestamp = null;

        public Boolean ProductionCenterAnalized
        {
            get
            {
                // A suspended item always reads as analyzed, whatever value is stored in the flag.
                return Suspended || productionCenterAnalized;
            }
            set
            {
                productionCenterAnalized = value;
                // The timestamp is taken on the first assignment, whether true or false, and is
                // never updated after that. It therefore records when the flag was first set,
                // using the biased system time.
                if (prodCenterAnalyzedTimestamp == null)
                    prodCenterAnalyzedTimestamp = SystemTimeManager.BiasedDateTimeNow;
            }
        }

        public DateTime? ProdCenterAnalyzedTimestamp
        {
            get
            {
                return prodCenterAnalyzedTimestamp;
            }
        }
        public TransCourseCaller()
        {
            ItemType = ItemTypes.TransCourseCaller;
        }

        public TransCourseCaller(
            int itemID,
            int tillID,
            DbOperator dbOperator,
            int creationTillID,
            Transaction owner,
            DbCourse data
            )
            : this()
        {
            // Init runs after the parameterless constructor has already set ItemType.
            Init(itemID, tillID, dbOperator, creationTillID);
            Data = data;
            Owner = owner;
        }

        public override string GetDescription(BLogic bl)
        {
            return Data.CallerText;
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            // Owner is cast to Transaction without a check. The course block is written only when
            // that transaction has a ProductionCenter, but the base serialization always runs.
            var e = (Transaction)Owner;
            if (e.ProductionCenter != null)
            {
                writer.WriteStartElement("course");
                writer.WriteAttribute("type", "call");
                writer.WriteElement("course-order", Data.CourseOrder);
                writer.WriteElement("caller-text", Data.CallerText);
                writer.WriteElement("immediate-print", Data.ImmediatePrint);
                writer.WriteStartElement("articles");
                // Articles are matched to this course by ID. An article without a Course counts as
                // ID 0 in the comparison.
                foreach (TransArticle a in e.GetItems(ItemTypes.TransArticle, true, true))
                {
                    if ((a.Course?.ID ?? 0) == Data.ID)
                    {
                        a.SerializeToPrinter(bl, writer);
                    }
                }
                writer.WriteEndElement();
                // bl.PM adds its content inside the course element, before that element is closed.
                bl.PM.SerializeToPrinterTransItemInElement(writer, this);
                writer.WriteEndElement();
            }
            base.SerializeToPrinter(bl, writer);
        }

        public bool Move(
            BLogic bl,
            Transaction sourceTransaction,
            Transaction destinationTransaction,
            bool moveWholeItem = false
        )
        {
            // The move is refused when the destination already holds a caller with the same
            // CourseOrder, so the destination ends up with at most one caller per course order.
            // Unlike TransPayment.Move, this method does not delete the item from the source.
            if (destinationTransaction.GetTransactionItems<TransCourseCaller>(true).Any(x => x.Data.CourseOrder == Data.CourseOrder))
                return false;
            destinationTransaction.AddItem(bl, this);
            return true;
        }
    }    // END OF CLASS

    /// <summary>
    /// A payment line owned either by a Transaction or by a TransPrepayment. Its Amount is either
    /// stored or derived from the owner's amount due. The cash, foreign currency, voucher, card and
    /// digital variants are told apart by Data.Type and by which of the attached data objects are
    /// non-null.
    /// </summary>
    public class TransPayment : TransItem, IMovable
    {
        public DbPayment Data;
        public DbCurrency CurrencyData;
        public DbVoucher VoucherData;
        public int VoucherQuantity = 0;
        public DbDigitalPayment DigitalData;
        bool signatureChecked = false;
        /// <summary>
        /// decimal.MaxValue marks that no amount has been set (see IsAmountSpecified). While the
        /// amount is unset, Amount reports what the owner transaction still needs from this
        /// payment.
        /// </summary>
        private decimal amount = decimal.MaxValue;
        /// <summary>
        /// The cash actually tendered. A value of 0 means none was recorded, and CashAmount then
        /// falls back to Amount.
        /// </summary>
        private decimal cashAmount;
        private decimal currencyGiven;
        private decimal currencyChange;
        private bool changeAlredayGiven;
        public const int CashSubposition = 100;
        public const int CurrencySubposition = 200;
        public bool IsCashBack { get; set; }
        public CreditCardAuthorization CreditCardAuthorization;
        public string PayAtTableTerminalID;
        public decimal CashbackAmount = 0;
        public override string GetDescription(BLogic bl)
        {
            return Data.Description;
        }
        public bool SignatureChecked
        {
            get { return signatureChecked; }
            set { signatureChecked = value; }
        }
        public override string GetQuantityDescription(BLogic bl)
        {
            string quantityDescription = "";
            if (IsCurrency)
            {
                quantityDescription =
                    CurrencyGiven.ToString(CurrencyData.StringFormat) + " " + CurrencyData.Code;
                // Mostra Tasso di Cambio, Moltiplicatore o Divisore
                if (CurrencyData.LocalValue == 1)
                {
                    var divisor = (1 / CurrencyData.ChangeRatio).ToString("#######0.0000");
                    quantityDescription += " / " + divisor;
                }
                else
                {
                    var multiplier = (CurrencyData.ChangeRatio).ToString("#######0.0000");
                    quantityDescription += " X " + multiplier;
                }
            }
            else
                if (IsVoucher)
            {
                // A single voucher produces no quantity text. Any other count, including 0 or a
                // negative count after ChangeSign, produces for example "3 X" followed by the unit
                // value formatted with N, through the translated format.
                if (VoucherQuantity != 1)
                {
                    quantityDescription = Trl.TC("{0} X {1:N}", VoucherQuantity, VoucherData.Value);
                }
            }
            return quantityDescription;
        }
        public Transaction OwnerTransaction
        {
            get
            {
                // Replaces the base property with one that throws InvalidOperationException
                // instead of returning null, so every caller below can dereference the result
                // without checking it.
                if (base.OwnerTransaction == null)
                {
                    throw new InvalidOperationException("Prepayment owner transaction not found");
                }
                return base.OwnerTransaction;
            }
        }
        public TransPrepayment OwnerPrepayment
        {
            get
            {
                // Trace.Assert only reports the problem; an owner that is neither null nor a
                // TransPrepayment still fails at the cast with InvalidCastException.
                Trace.Assert(Owner is TransPrepayment, "This payment is owned by a prepayment");
                return (TransPrepayment)Owner;
            }
        }
        public bool IsPrepayment
        {
            get
            {
                return Owner is TransPrepayment;
            }
        }
        public bool IsAmountSpecified
        {
            get
            {
                return amount != decimal.MaxValue;
            }
        }
        public decimal Amount
        {
            get
            {
                if (!IsAmountSpecified)
                {
                    // With no amount set, the owner transaction is asked how much is due from this
                    // payment, so the value changes whenever the transaction changes.
                    return OwnerTransaction.AmountToPay(this);
                }
                else
                {
                    return amount;
                }
            }
            set
            {
                // Any change to the amount invalidates a signature check done earlier.
                if (amount != value)
                {
                    signatureChecked = false;
                }
                if (IsPrepayment)
                {
                    amount = value;
                }
                else
                {
                    if (this.Data.Type == DbPayment.PaymentType.Cash)
                    {
                        // Foreign currency, and cash in a storno that is not a partial storno, are
                        // stored as given. Any other cash is capped at the amount due: due 30 and
                        // typed 50 gives amount 30. For refunds Math.Max applies the same cap, so
                        // due -30 and typed -50 gives -30.
                        if (this.IsCurrency || (this.OwnerTransaction.StornoDetails != null && this.OwnerTransaction.DeleteType != TransactionResumeData.DeleteTypes.StornoPartialTransaction))
                        {
                            amount = value;
                        }
                        else
                        {
                            var amountToPay = this.OwnerTransaction.AmountToPay(this);
                            if (value < 0)
                            {
                                amount = Math.Max(value, amountToPay);
                            }
                            else
                            {
                                amount = Math.Min(value, amountToPay);
                            }
                        }
                        // The uncapped typed value is kept as the cash tendered, so CashChange can
                        // report the difference: in the example above, 50 - 30 = 20.
                        CashAmount = value;
                    }
                    else
                    {
                        amount = value;
                    }
                }
            }
        }
        public decimal CashAmount
        {
            get
            {
                Trace.Assert(IsCash, "Payment type is not CASH");
                // Zero means no tendered amount was recorded, so the getter returns Amount and
                // CashChange comes out as 0.
                if (cashAmount == 0)
                {
                    return Amount;
                }
                else
                {
                    return cashAmount;
                }
            }
            set
            {
                // The setter also accepts a prepayment recharged as digital cash, which the
                // getter's assertion does not cover.
                Trace.Assert(IsCash || IsPrepayment && IsDigitalCash, "Payment type is not CASH");
                cashAmount = value;
            }
        }
        private void CurrencyAssert()
        {
            Trace.Assert(IsCurrency, "Foreign currency is not specified");
        }
        public decimal CurrencyGiven
        {
            get
            {
                // The currency-given and currency-change fields are guarded by CurrencyAssert on
                // both read and write, so they are meant only for cash payments that have
                // CurrencyData.
                this.CurrencyAssert();
                return this.currencyGiven;
            }
            set
            {
                this.CurrencyAssert();
                this.currencyGiven = value;
            }
        }
        public decimal CurrencyChange
        {
            get
            {
                this.CurrencyAssert();
                return this.currencyChange;
            }
            set
            {
                this.CurrencyAssert();
                this.currencyChange = value;
            }
        }
        public decimal CurrencyAmount
        {
            get
            {
                // The net foreign currency kept: given 50 with change 5 gives 45.
                return this.CurrencyGiven - this.CurrencyChange;
            }
        }
        public decimal CashChange
        {
            get
            {
                // The local change to hand back: 50 tendered on an amount of 30 gives 20.
                return CashAmount - Amount;
            }
        }
        public bool ChangeAlredayGiven
        {
            get { return changeAlredayGiven; }
            set { changeAlredayGiven = value; }
        }
        public bool IsCash
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.Cash;                
            }
        }
        public bool IsDigitalCash
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.Digital && DigitalData != null &&
                    DigitalData.RechargeType == DbDigitalPayment.PrepayRechargeType.Cash;
            }
        }
        public bool IsDigitalVoucher
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.Digital && DigitalData != null &&
                    DigitalData.RechargeType == DbDigitalPayment.PrepayRechargeType.Voucher; ;
            }
        }
        public bool IsCurrency
        {
            get
            {
                // Foreign currency is a cash payment with CurrencyData attached, so IsCurrency
                // implies IsCash.
                return IsCash && CurrencyData != null;
            }
        }
        public bool IsVoucher
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.Voucher;
            }
        }
        public bool IsCheque
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.Cheque;
            }
        }
        public bool IsCreditCard
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.CreditCard;
            }
        }
        public bool IsCustomerCard
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.CustomerCard;
            }
        }
        public bool IsSubsidy
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.Subsidy;
            }
        }
        public bool IsDebtor
        {
            get
            {
                return Data.Type == DbPayment.PaymentType.Debitor;
            }
        }
        public bool IsCollected
        {
            get
            {
                // Because IsCurrency implies IsCash, this test comes down to cash, cheque or
                // credit card.
                if (this.IsCash || this.IsCheque || this.IsCreditCard || this.IsCurrency)
                {
                    return true;
                }
                return false;
            }
        }
        public bool IsVATExempted
        {
            get
            {
                return Data.IsVATExempted;
            }
        }
        public bool GetOvertenderingAllowed(BLogic bl)
        {
            // The payment's own flag must allow overtendering. For credit cards, overtendering is
            // also refused when bl reports EFT cashback support; a null bl skips that check and
            // allows it.
            if (!Data.OvertenderingAllowed)
            {
                return false;
            }
            else
            {
                if (IsCreditCard)
                {
                    if (bl != null && bl.IsEFTCashbackSupported())
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        protected override void InitMembersOf(BLogic bl, object destination, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
        {
            TransPayment destinationTransaction = destination as TransPayment;
            Trace.Assert(destinationTransaction != null, "Destination must be a valid TransPayment object");
            if (destinationTransaction != null)
            {
                // The destination receives the GetACopy results of Data and, when they are
                // non-null here, of CurrencyData, VoucherData and CreditCardAuthorization.
                // Amounts, flags, DigitalData and the voucher quantity are not handled in this
                // method.
                destinationTransaction.Data = (DbPayment)this.Data.GetACopy();

                if (this.CurrencyData != null)
                    destinationTransaction.CurrencyData = (DbCurrency)CurrencyData.GetACopy();

                if (this.VoucherData != null)
                    destinationTransaction.VoucherData = (DbVoucher)this.VoucherData.GetACopy();

                if (this.CreditCardAuthorization != null)
                    destinationTransaction.CreditCardAuthorization = this.CreditCardAuthorization.GetACopy();
            }
        }

        public TransPayment()
        {
            ItemType = ItemTypes.TransPayment;
        }
        
        public TransPayment(
            int itemID,
            int tillID,
            DbOperator dbOperator,
            int creationTillID,
            TransItem owner,
            DbPayment data
            )
            : this()
        {
            // Only a Transaction or a TransPrepayment may own a payment; IsPrepayment and
            // OwnerPrepayment rely on this.
            Trace.Assert(owner is Transaction || owner is TransPrepayment, "Owner is not a Transaction or a TransPrepayment");
            Init(itemID, tillID, dbOperator, creationTillID);
            Owner = owner;
            Data = data;
            Positioning = ItemPositioning.BottomBottom;
        }

        public override void ChangeSign(BLogic bl)
        {
            if (VoucherData != null)
            {
                VoucherQuantity = -VoucherQuantity;
            }
            // An unset amount keeps its marker value, so it goes on following the amount due with
            // the new sign of the transaction.
            if (IsAmountSpecified)
            {
                // This assignment runs through the Amount setter. That clears signatureChecked
                // and, for non-prepayment cash, caps the value and overwrites CashAmount with the
                // negated value.
                Amount = -Amount;
            }
            // Prepayment cash is negated separately because the Amount setter updates CashAmount
            // only for cash that is not a prepayment.
            if (this.IsPrepayment && this.IsCash)
            {
                CashAmount = -CashAmount;
            }
            if (IsCurrency)
            {
                CurrencyGiven = -CurrencyGiven;
                CurrencyChange = -CurrencyChange;
            }
            base.ChangeSign(bl);
        }
        protected override void OnDeleteItem(BLogic bl, bool insertInDeletedItems)
        {
            // When the owning prepayment reports no sub-items left, the prepayment itself is
            // deleted from its own owner, using the same insertInDeletedItems choice.
            if (IsPrepayment && Owner.SubItemsCount == 0)
            {
                Owner.Owner.DeleteItem(bl, Owner, insertInDeletedItems);
            }
            if (IsCustomerCard)
            {
                // Removing a customer-card payment resets the customer's balances.
                if (OwnerTransaction?.Customer != null)
                    OwnerTransaction.Customer.ResetBalances();
            }
            base.OnDeleteItem(bl, insertInDeletedItems);
        }

        protected override void AfterDeserialization(BLogic bl, TransItem owner, bool makeSuspendedCopy)
        {
            base.AfterDeserialization(bl, owner, makeSuspendedCopy);
            // Runs only after the base deserialization has restored the item.
            bl.DB.CheckItemMultiLanguage(this.Data);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("payment");

            // The type attribute is "currency" for foreign cash. It is "cash" for a non-prepayment
            // line that is the accumulated-mode prepay payment of a prepayment customer, when the
            // country-specific prepay rules are on. In every other case it is the payment type
            // name in lower case.
            if (IsCurrency)
            {
                writer.WriteAttribute("type", "currency");
            }
            else if ((OwnerTransaction != null) &&
                         (!IsPrepayment) &&
                         bl.PPM.UsePrepayCountrySpecialRules &&
                         ((OwnerTransaction.Customer != null) && (OwnerTransaction.Customer.CardType == DbCustomer.Types.Prepayment)) &&
                         (OwnerTransaction.Customer.PrepayMode == PrepayMode.Accumulated) &&
                         (Data.ID == OwnerTransaction.Customer.Data.PrepayPaymentID))
            {
                writer.WriteAttribute("type", "cash");
            }
            else
            {
                writer.WriteAttribute("type", Data.Type.ToString().ToLower());
            }
            writer.WriteElement("code", Data.Code);
            WriteFieldAndTranslations(writer, Data, Data.Description, "", "description", "description");

            // When GetHideAmountInPrint is true, every amount written in this element prints as
            // zero.
            writer.WriteElement("amount", GetHideAmountInPrint(bl) ? 0.0m : Amount);
            writer.WriteElement("prepayment", IsPrepayment);
            writer.WriteElement("signature-required", Data.AskSignature);
            writer.WriteElement("payment-timestamp", CreationTimestamp.ToString("G", Trl.LocalFormat));
            if (IsCash)
            {
                if (IsCurrency)
                {
                    writer.WriteElement("currency-code", CurrencyData.Code);
                    writer.WriteElement("currency-description", CurrencyData.Description);
                    writer.WriteElement("currency-amount", GetHideAmountInPrint(bl) ? 0.0m : CurrencyAmount);
                    writer.WriteElement("currency-rate", CurrencyData.ChangeRatio.ToString(Trl.LocalFormat));
                    // The currency's own format is applied with the invariant culture and commas
                    // are then removed, so no group separator is printed. For example, format N2
                    // turns 1234.5 into "1,234.50", which becomes "1234.50".
                    var helperString = CurrencyGiven.ToString(CurrencyData.StringFormat, NumberFormatInfo.InvariantInfo);
                    writer.WriteElement("currency-given", GetHideAmountInPrint(bl) ? 0.0m.ToString(CurrencyData.StringFormat, NumberFormatInfo.InvariantInfo) : helperString.Replace(",", ""));
                    helperString = CurrencyChange.ToString(CurrencyData.StringFormat, NumberFormatInfo.InvariantInfo);
                    writer.WriteElement("currency-change", GetHideAmountInPrint(bl) ? 0.0m.ToString(CurrencyData.StringFormat, NumberFormatInfo.InvariantInfo) : helperString.Replace(",", ""));
                    writer.WriteElement("currency-data-local-value", CurrencyData.LocalValue.ToString(Trl.LocalFormat));
                    writer.WriteElement("currency-data-local-change", CurrencyData.Change.ToString(Trl.LocalFormat));
                }
                else
                {
                    writer.WriteElement("cash-change", GetHideAmountInPrint(bl) ? 0.0m : CashChange);
                    writer.WriteElement("cash-given", GetHideAmountInPrint(bl) ? 0.0m : CashAmount);
                }
            }
            else if (IsVoucher)
            {
                writer.WriteElement("voucher-code", VoucherData.Code);
                writer.WriteElement("voucher-description", VoucherData.Description);
                writer.WriteElement("voucher-quantity", VoucherQuantity);
                if (VoucherData.Value != decimal.MinValue)
                {
                    writer.WriteElement("voucher-unit-value", GetHideAmountInPrint(bl) ? 0.0m : VoucherData.Value);
                }
            }
            else if (CreditCardAuthorization != null)
            {
                writer.WriteElement("credit-card-code", CreditCardAuthorization.CreditCardCode);
                writer.WriteElement("credit-card-description", CreditCardAuthorization.CreditCardDescription);
                writer.WriteElement("credit-card-number", CreditCardAuthorization.CardNumber);
                writer.WriteElement("credit-card-transaction-type", CreditCardAuthorization.Type);
                writer.WriteElement("credit-card-is-debit-card", CreditCardAuthorization.IsDebitCard);
                writer.WriteElement("pay-at-table-terminal-id", PayAtTableTerminalID);
                if (CreditCardAuthorization.ReceiptCopy.Count > 0)
                {
                    writer.WriteStartElement("credit-card-receipt-copy");
                    foreach (var item in CreditCardAuthorization.ReceiptCopy)
                    {
                        // An empty receipt line is written as a single space instead of an empty
                        // element.
                        if (item == "")
                            writer.WriteElement("line", " ");
                        else
                            writer.WriteElement("line", item);
                    }
                    writer.WriteEndElement();
                }
                if (CreditCardAuthorization.MerchantCopy.Count > 0)
                {
                    // The element name records whether the merchant copy has already been printed.
                    if (CreditCardAuthorization.IsMerchantCopyPrinted)
                    {
                        writer.WriteStartElement("credit-card-merchant-copy");
                    }
                    else
                    {
                        writer.WriteStartElement("credit-card-merchant-copy-not-printed");
                    }
                    foreach (var item in CreditCardAuthorization.MerchantCopy)
                    {
                        if (item == "")
                            writer.WriteElement("line", " ");
                        else
                            writer.WriteElement("line", item);
                    }
                    writer.WriteEndElement();
                }
            }
            if (DigitalData != null)
            {
                writer.WriteElement("digital-payment-code", DigitalData.Code);
                writer.WriteElement("digital-payment-description", DigitalData.Description);
                writer.WriteElement("digital-authorization-num", DigitalData.AuthorizationNumber);
            }
            // bl.PM adds its content inside the payment element before it is closed, and the base
            // output follows after it.
            bl.PM.SerializeToPrinterTransItemInElement(writer, this);
            writer.WriteEndElement();
            base.SerializeToPrinter(bl, writer);
        }

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {            
            writer.WriteStartElement("trans_payments");
            writer.WriteField("hash_code", GetHashCode());
            writer.WriteField("payment_id", Data.ID);
            writer.WriteInfo("code", Data.Code);
            writer.WriteInfo("description", Data.Description);
            // When no amount was set, this writes the computed amount due at the time of
            // serialization.
            writer.WriteField("amount", Amount);
            writer.WriteField("is_prepayment", IsPrepayment);
            if (OperatorID != 0)
            {
                writer.WriteField("operator_id", OperatorID);
            }
            writer.WriteField("payment_timestamp", CreationTimestamp);
            if (IsVoucher)
            {
                writer.WriteField("voucher_id", VoucherData.ID);
                writer.WriteField("voucher_quantity", VoucherQuantity);
                writer.WriteInfo("voucher_code", VoucherData.Code);
                writer.WriteInfo("voucher_description", VoucherData.Description);
            }
            if (IsCurrency)
            {
                writer.WriteField("currency_id", CurrencyData.ID);
                writer.WriteField("currency_amount", CurrencyAmount);
                writer.WriteInfo("currency_code", CurrencyData.Code);
                writer.WriteInfo("currency_given", CurrencyGiven);
                // The currency change is written only when it is non-zero.
                if (CurrencyChange != 0)
                {
                    writer.WriteInfo("currency_change", CurrencyChange);
                }
                writer.WriteField("currency_ratio", CurrencyData.ChangeRatio);
            }
            if (CreditCardAuthorization != null)
            {
                writer.WriteField("credit_card_id", CreditCardAuthorization.CreditCardID);
                writer.WriteInfo("credit_card_code", CreditCardAuthorization.CreditCardCode);
                writer.WriteInfo("credit_card_description", CreditCardAuthorization.CreditCardDescription);
                writer.WriteField("credit_card_num", CreditCardAuthorization.CardNumber);
                writer.WriteField("credit_card_authorization_num", CreditCardAuthorization.AuthorizationNumber);
                writer.WriteField("credit_card_authorization_date", CreditCardAuthorization.AuthorizationDateTime);
                writer.WriteField("credit_card_terminal_code", CreditCardAuthorization.TerminalCode);
                writer.WriteField("credit_card_manual_input", CreditCardAuthorization.ManualAuthorization);
                writer.WriteField("pay_at_table_terminal_id", PayAtTableTerminalID);
            }
            if ((this.Data.Type == DbPayment.PaymentType.CustomerCard) && (this.OwnerTransaction.Customer != null))
            {
                writer.WriteInfo("card_type", (int)this.OwnerTransaction.Customer.CardType);
            }
            // A bonus load is written only for prepayments whose bonus amount is non-zero;
            // GetBonusAmount is called once for the test and again for the value.
            if (IsPrepayment && OwnerPrepayment.GetBonusAmount(bl) != 0)
            {
                writer.WriteField("bonus_load", OwnerPrepayment.GetBonusAmount(bl));
            }
            if (DigitalData != null)
            {
                writer.WriteField("digital_payment_id", DigitalData.ID);
                writer.WriteField("digital_authorization_num", DigitalData.AuthorizationNumber);
            }

            bl.PM.SerializeToDbTransItemInElement(writer, this);
            writer.WriteEndElement();

            base.SerializeToDB(bl, writer);
        }
        public bool IsVouchersWithNoRefundCashExceedAmount(decimal amount)
        {
            // True for a voucher that gives no refund and whose unit value is larger than the
            // given amount; for example, a voucher worth 20 against 15 due.
            return IsVoucher && !VoucherData.RefundGiven && VoucherData.Value > amount;
        }
        public bool Move(
           BLogic bl,
           Transaction sourceTransaction,
           Transaction destinationTransaction,
           bool moveWholeItem = false
       )
        {
            // Payments entered automatically are never moved. Any other payment is deleted from
            // the source, with insertInDeletedItems set to true, and is then added to the
            // destination.
            if (Entered == EnterMode.Automatic)
                return false;
            sourceTransaction.DeleteItem(bl, this, true);
            destinationTransaction.AddItem(bl, this);
            return true;
        }
    }       // END OF CLASS
}
