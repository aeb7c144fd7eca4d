using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
  /// <summary>
  /// A repository of the subsidies bound to a customer, which can be enumerated and cloned so that
  /// it can be edited apart from the customer it is applied to.
  /// </summary>
  public interface ICustomerSubsidiesRepository : IEnumerable<DbSubsidy>, ICloneable
  {

    /// <summary>
    /// Position 0 is the default insert index, and the bool result reports whether the subsidy was
    /// added.
    /// </summary>
    bool Insert(int subsidyId, int position = 0);

    /// <summary>
    /// The bool result reports whether the subsidy was found and removed.
    /// </summary>
    bool Remove(int subsidyId);
    
    void Clear();

    /// <param name="targetCustomer"></param>
    void ApplyTo(DbCustomer targetCustomer);

    /// <summary>
    /// Get enumerator
    /// </summary>
    /// <returns></returns>
    new IEnumerator<DbSubsidy> GetEnumerator();
  }

  /// <summary>
  /// Actions offered when a transaction is split into several parts, and ChooseAction leaves the
  /// choice to the user.
  /// </summary>
  [SerializationMap("MultiSplitParameters-e1dad6af-5d1c-4581-b12a-16932f09c5a0")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.MultiSplitParameters")]
  public enum MultiSplitParameters
  {
    [Trl_T("Suspend")]
    Suspend,
    [Trl_T("Suspend and preprint")]
    SuspendAndPreprint,
    [Trl_T("Process closing")]
    ProcessClosing,
    [Trl_T("Choose action")]
    ChooseAction,
  }

  /// <summary>
  /// Has no explicit values, so the stored numbers follow the declaration order and new members
  /// have to be added at the end.
  /// </summary>
  public enum VatSuspensionPriority
  {
    /// <summary>
    /// Higher VAT suspension group
    /// </summary>
    [Trl_T("Higher")]
    Higher,
    /// <summary>
    /// Lower VAT suspension group
    /// </summary>
    [Trl_T("Lower")]
    Lower,
    /// <summary>
    /// Proportional VAT suspension group
    /// </summary>
    [Trl_T("Proportional")]
    Proportional,
    BothPrepaymentAndVATRulesEnabled,
    PrepaymentVatRulesOnly,
    VatPrepaymentRulesOnly,
    PaymentDefinedVAT,
    HighestAmount = Higher,
    LeastAmount = Lower,
  }

  /// <summary>
  /// Each value is one combination of the two restrictions, and 3 forbids both discounts and
  /// supplements.
  /// </summary>
  [SerializationMap("DiscountsSupplementsBehaviour-3a39f7b9-6eb3-47a6-b0f9-645a7391886f")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DiscountsSupplementsBehaviour")]
  public enum DiscountsSupplementsBehaviour
  {
    /// <summary>
    /// Allow discount and supplement
    /// </summary>
    Allowed = 0,
    /// <summary>
    /// Allow supplement, but not discount
    /// </summary>
    NoDiscounts = 1,
    /// <summary>
    /// Allow discount, but not supplement
    /// </summary>
    NoSupplements = 2,
    /// <summary>
    /// Allow neither discount nor supplement
    /// </summary>
    NoDiscountsNoSupplements = 3,
    No = NoDiscountsNoSupplements,
    NotApply = NoDiscountsNoSupplements
  }

  /// <summary>
  /// Power of voucher difference recharge
  /// </summary>
  public enum VoucherDifferenceRecharge
  {
    /// <summary>
    /// The numbering starts at 1, so 0 has no named member and a default field of this type holds
    /// an undefined value.
    /// </summary>
    [Trl_T("As Bonus")]
    AsBonus = 1,
    [Trl_T("As Voucher Balance")]
    AsVoucherBalance = 2,
    [Trl_T("Ask For Behaviour")]
    Ask = 3,
    AsRecharge = 4,
    AsVatException = 5,
    AlwaysFromCard = 6,
    AlwaysFromUser = 7,
    AsVoucher = AsVoucherBalance,
    FromCardOrUser = Ask,
  }

  /// <summary>
  /// The position of the currency symbol, with 0 meaning it is not set.
  /// </summary>
  [SerializationMap("DisplayCurrencyMode-9788b2ef-2d52-44c4-b553-be557e0a7444")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DisplayCurrencyMode")]
  public enum DisplayCurrencyMode
  {
    NotDefined = 0,
    Leading = 1,
    Trailing = 2,
    Undefined = NotDefined,
    AFTER = Trailing,
  }

  /// <summary>
  /// Position, size and colors of the operator display, with each color given as an int.
  /// </summary>
  public interface IDbLayerParameterOperatorDisplay
  {
    int GetOperatorDisplayX();

    int GetOperatorDisplayY();

    int GetOperatorDisplayWidth();

    int GetOperatorDisplayHeight();

    int GetOperatorDisplayForeColor();
    int GetOperatorDisplayBackColor();
  }

  /// <summary>
  /// Position, size and colors of the print button area, with each color given as an int.
  /// </summary>
  public interface IDbLayerParameterPrintButtons
  {
    int GetPrintButtonsX();
    int GetPrintButtonsY();
    int GetPrintButtonsWidth();
    int GetPrintButtonsHeight();
    int GetPrintButtonsBackColor();
    int GetPrintButtonsForeColor();
  }

  /// <summary>
  /// Aspect ratios available
  /// </summary>
  [SerializationMap("AspectRatios-0529f14a-d601-4cf9-bc6f-9fcfcbf4a7e5")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.AspectRatios")]
  public enum AspectRatios
  {
    /// <summary>
    /// The numbering starts at 1, so the default 0 matches no ratio.
    /// </summary>
    Ratio4to3 = 1,
    Ratio16to9 = 2,
    Ratio3to2 = 3,
    /// <summary>
    /// A handheld (pocket) till template laid out sideways.
    /// </summary>
    Landscape = 4
  }

  /// <summary>
  /// Available day choices
  /// </summary>
  [SerializationMap("Days-bc9922c3-4bae-4a32-83de-65d185551c91")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.Days")]
  public enum Days
  {
    /// <summary>
    /// Monday
    /// </summary>
    [Trl_T("Monday")]
    Monday = 1,

    /// <summary>
    /// Tuesday
    /// </summary>
    [Trl_T("Tuesday")]
    Tuesday = 2,

    /// <summary>
    /// Wednesday
    /// </summary>
    [Trl_T("Wednesday")]
    Wednesday = 3,

    /// <summary>
    /// Thursday
    /// </summary>
    [Trl_T("Thursday")]
    Thursday = 4,

    /// <summary>
    /// Friday
    /// </summary>
    [Trl_T("Friday")]
    Friday = 5,

    /// <summary>
    /// Saturday
    /// </summary>
    [Trl_T("Saturday")]
    Saturday = 6,

    /// <summary>
    /// Sunday
    /// </summary>
    [Trl_T("Sunday")]
    Sunday = 7,

    /// <summary>
    /// From Monday to Friday
    /// </summary>
    [Trl_T("From Monday to Friday")]
    MondayToFriday = 8,

    /// <summary>
    /// Weekend
    /// </summary>
    [Trl_T("Saturday and Sunday")]
    Weekend = 9,

    /// <summary>
    /// Everyday of the week
    /// </summary>
    [Trl_T("From Monday to Sunday")]
    Everyday = 10,
    FromFridayToSunday = 11,
    INVALID = 12,
    FIRST_THURSDAY = 13,
    SECOND_THURSDAY = 14,
    ECM = 15,
    CWTD = 16,
    SAT = Saturday,
    SUN = Sunday,
    EveryDay = Everyday,
    ED = Everyday,
    FromMondayToFriday = MondayToFriday,
  }

  /// <summary>
  /// Uses the same numbers as GroupFamily for 0 to 4 and adds Subsidized as 5, which lets a
  /// GroupFamily value cast to this type directly.
  /// </summary>
  public enum GroupFamilyWithSubsidy
  {
    [Trl_T("Not specified")]
    NotSpecified = 0,
    [Trl_T("A")]
    A = 1,
    [Trl_T("B")]
    B = 2,
    [Trl_T("C")]
    C = 3,
    [Trl_T("D")]
    D = 4,
    [Trl_T("Subsidized")]
    Subsidized = 5,
  }
  
  /// <summary>
  /// Simple enumeration of the Group family attribute.
  /// </summary>
  [SerializationMap("GroupFamily-65c5746f-dd44-4b49-9f4b-62ba3bf87732")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.GroupFamily")]
  public enum GroupFamily
  {
    /// <summary>
    /// 0 is the default, so a group that has no family set reads as NotSpecified.
    /// </summary>
    [Trl_T("Not specified")]
    NotSpecified = 0,
    /// <summary>
    /// Group family A
    /// </summary>
    A = 1,

    /// <summary>
    /// Group family B
    /// </summary>
    B = 2,

    /// <summary>
    /// Group family C
    /// </summary>
    C = 3,

    /// <summary>
    /// Group family D
    /// </summary>
    D = 4,
    None = NotSpecified
  }

  /// <summary>
  /// Matching order of the group families. Gathers the groups and the subsidy
  /// into the same scheme.
  /// </summary>
  public enum GroupFamilyMatchingOrder
  {
    /// <summary>
    /// From group D to group A
    /// </summary>
    [Trl_T("Group D, Group C, Group B, Group A")]
    DCBA = 0,

    /// <summary>
    /// From group A to group D
    /// </summary>
    [Trl_T("Group A, Group B, Group C, Group D")]
    ABCD = 1,

    /// <summary>
    /// With the subsidized group first
    /// </summary>
    [Trl_T("Subsidized group, Group D, Group C, Group B, Group A")]
    SDCBA = 2,

    /// <summary>
    /// With the subsidized group last
    /// </summary>
    [Trl_T("Group A, Group B, Group C, Group D, Subsidized group")]
    ABCDS = 3
  }

  /// <summary>
  /// Card with an expiration date.
  /// </summary>
  public interface IExpirableCard
  {

    /// <summary>
    /// The card number identifying the card whose expiry is tracked.
    /// </summary>
    string CardNum { get; }

    /// <summary>
    /// Null means no expiry date is set.
    /// </summary>
    DateTime? ValidTo { get; set; }

  }

  /// <summary>
  /// Values 1 to 3 choose where the ticket is cut, and 4 prints only the course caller text.
  /// </summary>
  [SerializationMap("ProductionCenterPrintout-1e791d16-0026-43fb-a0cf-f08ab31dea95")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.ProductionCenterPrintout")]
  public enum ProductionCenterPrintout
  {
    /// <summary>
    /// Don't print anything
    /// </summary>
    [Trl_T("Do not print")]
    DoNotPrint = 0,

    /// <summary>
    /// Print all articles on 1 ticket at end of receipt
    /// </summary>
    [Trl_T("Print all articles to one ticket")]
    CutAtEnd = 1,

    /// <summary>
    /// Print all articles on 1 ticket after each course
    /// </summary>
    [Trl_T("Print all course articles to one ticket")]
    CutAtCourse = 2,

    /// <summary>
    /// Print all articles ticket, but have a cut after each article
    /// </summary>
    [Trl_T("Print all articles (one ticket each)")]
    CutAtArticle = 3,

    /// <summary>
    /// Print the caller text where the article is
    /// </summary>
    [Trl_T("Print only the course callers.")]
    PrintOnlyCaller = 4,
    Direct = 5,
    Printjob = 6,
    NoPrintout = DoNotPrint,
    CallerGroup = PrintOnlyCaller,
    Normal = CutAtEnd
  }

  /// <summary>
  /// 0 (All) stands for every source.
  /// </summary>
  [SerializationMap("LogActivityType-0ea808fa-082c-4065-b8b2-c90d76b64339")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.LogActivityType")]
  public enum LogActivityType
  {
    All = 0,
    Admin = 1,
    FrontEnd = 2,
    Service = 3
  }

  [SerializationMap("LogActivity-85d66a57-32c2-4aa8-8d39-e88dab4d001a")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.LogActivity")]
  public enum LogActivity
  {

    // Fixed values to fit with client offline service.
    All = 0,

    /// <summary>
    /// Logging of log activity
    /// </summary>
    [Obsolete("Use LogAccess2021")]
    LogAccess = 10,

    /// <summary>
    /// Numbered in steps of 10, with in-between codes such as 123 and 155 used for related events,
    /// so a new code needs a value not already taken.
    /// </summary>
    PeriodFiscalStorage = 20,

    YearlyFiscalStorage = 30,

    TerminalShutDown = 40,

    PeriodClosing = 50,

    YearlyClosing = 60,

    Offline = 70,

    /// <summary>
    /// Till starts
    /// </summary>
    TerminalInit = 80,

    /// <summary>
    /// Shares the value 100 with BeginSpecialFunction, so both names map to the same stored code
    /// and parsing 100 gives back one name only.
    /// </summary>
    [Obsolete("Underlying value renamed on specific request; use BeginSpecialFunction/EndSpecialFunction")]
    SpecialFunction = 100,

    BeginSpecialFunction = 100,

    EndSpecialFunction = 105,

    DataExport = 110,

    /// <summary>
    /// Gather online requested by till
    /// </summary>
    Online = 120,

    /// <summary>
    /// The Trl_T text is the label shown for the activity, and members without it have no
    /// translated label.
    /// </summary>
    [Trl_T("Admin asked the till for Transactions or Journals")]
    ForcedDataSending = 123,

    /// <summary>
    /// Admin added new shop or till
    /// </summary>
    [Trl_T("New shop or till has been defined")]
    NewShopOrTill = 126,

    /// <summary>
    /// Admin disabled till or shop
    /// </summary>
    [Trl_T("Shop or Till has been disabled")]
    DisabledShopOrTill = 127,

    UserEnabling = 130,

    DataImport = 140,

    PrinterUnavailable = 150,

    [Trl_T("Print duplicate")]
    PrintDuplicate = 155,

    Accounting = 160,

    DrawerCountOperation = 170,

    DeleteTransation = 190,

    Cleanup = 200,

    [Trl_T("Purge of audit log data")]
    CleanAuditLog = 205,

    OtherSoftwareData = 210,

    Reset = 220,

    Maintenance = 240,

    /// <summary>
    /// Software version has changed
    /// </summary>
    [Obsolete("Underlying value renamed on specific request; use SoftwareMinorVersionChange, SoftwareMajorVersionChange")]
    SoftwareVersioning = 250,

    /// <summary>
    /// Shares the value 250 with the obsolete SoftwareVersioning, so old records with that code
    /// read back as a major version change.
    /// </summary>
    SoftwareMajorVersionChange = 250,
    SoftwareMinorVersionChange = 255,

    DataInitializationOrUpdate = 260,

    ConformityNF525 = 270,

    /// <summary>
    /// A few items have been voided in an ongoing transaction.
    /// </summary>
    VoidAllTransactionItems = 320,

    /// <summary>
    /// An article has been voided while not printed yet.
    /// </summary>
    [Trl_T("Voided article never printed yet")]
    VoidNeverPrintedArticle = 323,

    /// <summary>
    /// An article has ever been printed in the ongoing transaction and it has been voided.
    /// </summary>
    [Trl_T("Preprinted transaction voided")]
    VoidPreprintedTransaction = 324,

    /// <summary>
    /// An article has been printed in the ongoing transaction and it has been voided.
    /// </summary>
    [Trl_T("Voided article already printed")]
    VoidPrintedArticle = 325,

    /// <summary>
    /// An article has been Refunded.
    /// </summary>
    [Trl_T("Refunded article")]
    RefundedArticle = 326,

    [Trl_T("Offered transaction")]
    OfferedTransaction = 327,

    [Trl_T("Offered article")]
    OfferedArticle = 328,

    [Trl_T("No ticket/invoice emitted on paper for the sale")]
    SaleDocumentNotPrinted = 329,

    CashflowChanged = 400,

    /// <summary>
    /// Whenever Admin changes Shop's fiscal data (address, siret, name) before having sent the informations in FEC
    /// </summary>
    [Trl_T("Shop's fiscal data has been modified")]
    FiscalShopInformationUpdated = 410,

    [Trl_T("Removing payment already printed in transaction")]
    RemovePrintedPayment = 420,

    /// <summary>
    /// Logged by the restaurant plug-in (037); no number is recorded for them, so they take free
    /// codes beside UserEnabling (130).
    /// </summary>
    [Trl_T("Changing operator")]
    ChangeOperator = 131,

    [Trl_T("Changing operator or merging table permissions")]
    ChangeOperatorOrMergeTable = 132,

    [Trl_T("Changing table already printed in transaction")]
    TableChangedAfterPreprint = 430,

    /// <summary>
    /// Replaces the obsolete LogAccess (10) and is stored as a different code.
    /// </summary>
    [Trl_T("Querying Audit log data")]
    LogAccess2021 = 910,

    /// <summary>
    /// Uses the highest code, 999.
    /// </summary>
    EditorFunction = 999
  }

  /// <summary>
  /// Enhanced key behaviour types 
  /// </summary>
  #region " SizeMode "
  [SerializationMap("DbEnhancedKey+SizeMode-44615278-531d-4575-882d-315db9b63e38")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbEnhancedKey+SizeMode")]
  public enum SizeMode
  {
    /// <summary>
    /// 0 is the default and means no size mode has been chosen.
    /// </summary>
    Undefined = 0,
    Fit = 1,
    Stretch = 2,
    Crop = 3,
    Automatic = 4
  }
  #endregion

  /// <summary>
  /// Has no explicit values, so the stored numbers follow the declaration order and the members
  /// must not be reordered.
  /// </summary>
  [SerializationMap("PasswordCheckType-88e6e522-3f25-4214-8b16-ce30de2288ce")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.PasswordCheckType")]
  public enum PasswordCheckType
  {

    /// <summary>
    /// Check password length
    /// </summary>
    PasswordLengthCheck,

    /// <summary>
    /// Alpha numeric check
    /// </summary>
    AlphanumericCheck,

    /// <summary>
    /// numeric check
    /// </summary>
    NumericCheck,

    /// <summary>
    /// Upper case check
    /// </summary>
    UpperCaseCheck,

    /// <summary>
    /// Special character check
    /// </summary>
    SpecialCharacterCheck,

  }

  /// <summary>
  /// Pre pay checking mode
  /// </summary>
  [SerializationMap("PrepayMode-dadb0f92-e97d-49c8-b7d2-e02a5242b3db")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.PrepayMode")]
  [Flags]
  public enum PrepayMode
  {
    /// <summary>
    /// Pre-payment not available
    /// </summary>
    [Trl_T("Prepayment not available")]
    NotAvailable = 0,

    /// <summary>
    /// Allow pre payment for pre collected VAT
    /// </summary>
    [Trl_T("Pre collected VAT")]
    PreCollectedVAT = 1,  // mask with 0x1

    /// <summary>
    /// Allow pre payment for post collected VAT
    /// </summary>
    [Trl_T("Post collected VAT")]
    PostCollectedVAT = 2, // mask with 0x2

    /// <summary>
    /// Allways allow pre payment
    /// </summary>
    [Trl_T("Pre And Post collected VAT")]
    PreAndPostCollectedVAT = 3, // mask with 0x3
    CASH = 0x4,
    VOUCHER = 0x8,
    SVT = 0x10,
    EnterListOnly = 0x20,
    AlsoEnterNumber = 0x40,
    IncludeVat = 0x80,
    RechargeToPurchases = 0x100,
    OnlyCash = 0x200,
    Accumulated = 0x400,
    Undefined = 0x800,
    Unknown = 0x1000,
    Recharge = 0x2000,
    None = NotAvailable,
    NoPrepayment = NotAvailable,
    NotPrepay = NotAvailable,
    Precollected = PreCollectedVAT,
    Postcollected = PostCollectedVAT,
  }

  /// <summary>
  /// This enumeration designs on which article print jobs to join.
  /// </summary>
  [SerializationMap("ProductionCenterPrintJoinTypes-1ecd23e9-3939-4565-b8d5-60c6f91c4c2c")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.ProductionCenterPrintJoinTypes")]
  public enum ProductionCenterPrintJoinTypes
  {
    /// <summary>
    /// No joinin - each client gets's is own print job
    /// </summary>
    NoJoin = 0,

    /// <summary>
    /// Join print jobs, but maintain print job menues - most common value
    /// </summary>
    JoinMaintainMenus = 1,

    /// <summary>
    /// Join print jobs and throw away all menues - unusual case
    /// </summary>
    JoinRemoveMenus = 2,

    /// <summary>
    /// Join print job and notify whole menu, no just the label content article (now makes sense, if article is not menu) - VERY UNUSAL CASE
    /// </summary>
    NotifyWholeMenu = 3,
    AllPrintjobs = 4,
    SelectedItem = 5,
    Off = NoJoin
  }

  /// <summary>
  /// Defines which screens to clear when logging out
  /// </summary>
  [SerializationMap("DisableSalesBehaviour-2dc57fff-17e3-46ed-bdc8-b82fd4a5c60f")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DisableSalesBehaviour")]
  [Flags]
  public enum DisableSalesBehaviour
  {
    /// <summary>
    /// Flags enum where All is LogoForm | SaleForms (1 | 2 = 3), so checks should mask single bits
    /// rather than compare for equality.
    /// </summary>
    LogoForm = 1, // 0x00000001
    SaleForms = 2, // 0x00000002
    All = 3,
  }

  /// <summary>
  /// A type that holds a list of child records which can be both read and replaced.
  /// </summary>
  public interface IChildBearer
  {
    List<LocalDBClassBase> Children { set; get; }
  }

  [SerializationMap("ImageType-7bcd0310-b276-4e8f-b9b9-59c8e3c75083")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.ImageType")]
  public enum ImageType
  {
    /// <summary>
    /// The numeric values are 1, 10 and 20 rather than a sequence, and the Description text is the
    /// lowercase key tied to each size.
    /// </summary>
    [Description("big")]
    Big = 0x01,
    [Description("medium")]
    Medium = 0x0A,
    [Description("small")]
    Small = 0x14,
    MenuCard = 21,
    WebShopIcon = 22,
    WebSplashscreen = 23,
    PreparationTimeImage = 24,
    ICON = Small,
    POSImage = Medium,
    Image = Big,
    Icon = Small,
    Picture = Big
  }

  /// <summary>
  /// Yes/no flag stored as character code
  /// </summary>
  [SerializationMap("OuiNon-3c2429e7-1254-4e22-b368-b2dc20b4614d")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.OuiNon")]
  public enum OuiNon
  {
    /// <summary>
    /// The values are the character codes of the letters 'O' (79) and 'N' (78), so casting the
    /// stored character to the enum gives the flag directly.
    /// </summary>
    Oui = 79,
    Non = 78,
    OUI = Oui,
    NON = Non
  }

  /// <summary>
  /// Starts at 1, so StaticIPV4 is 2 and StaticIPV6 is 3, while 0 has no named member.
  /// </summary>
  [SerializationMap("P2PProtocolType-70337886-5874-4dbd-8c7d-b3d90ac25b35")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.P2PProtocolType")]
  public enum P2PProtocolType
  {
    /// <summary>
    /// Dynamic IPV4 (DHCP)
    /// </summary>
    DynamicIPV4 = 1,

    /// <summary>
    /// Static IPV4
    /// </summary>
    StaticIPV4,

    /// <summary>
    /// Static IPV6
    /// </summary>
    StaticIPV6,
    ClassicTCP = 4,
    Automatic = DynamicIPV4,
    Static = StaticIPV4,
  }
}
