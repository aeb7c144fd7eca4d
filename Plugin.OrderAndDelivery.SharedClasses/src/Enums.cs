using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// On which OnD page keyboard is enabled
    /// </summary>
    public enum KeyCodes
    {
        /// <summary>
        /// Values 800 to 823 and 2331 to 2343 are stored key codes; renumbering breaks keys already
        /// configured, so add new codes without reusing old ones.
        /// </summary>
        CreateOrder = 800,//Create a new order
        SearchOrder = 801,//Search order
        SuspendOrder = 802,//Suspend an open order
        SearchCustomer = 803,//Search a customer
        BlockTimeSlot = 804,//Block existing slot
        CreateCustomerAddress = 805,//Create customer address
        ModifyCustomerAddress = 806,//Modify customer address
        ChangeDeliveryAddress = 807,//Change delivery address
        ReprintOrder = 809,//Reprint a selected order
        AssignDeliverToDriver = 810,//Assign delivery to a driver
        TimeSlotManager = 811,//Time slot manager
        ChangeType = 812,//Change type, this is used together with Search Order Mode
        ChangeStatus = 813,//Change status, this is used together with Search Order Mode
        DepositPayments = 814,//Shows deposit payments for customer
        /// <summary>
        /// Item locking relies on article status 150 existing, so it must be created and assigned
        /// before this key is used.
        /// </summary>
        LockItems = 815, //Item locking, article status is 150 and is created with CreateArticleStatus and AssignArticleStatus
                         //(which is called from Order and Delivery)
        AddComment = 816,// Add comment, this is used together with Search Order Mode
        CreateWithdrawalOnOrder = 817,  // Create Withdrawal on OnD order
        DeleteOrder = 818,                // Delete OnD order
        MultiShopLogin = 819,             // Multi Shop Login 
        ShowLast3Orders = 820, //Show last 3 orders for customer
        SearchOrderByType = 821, // Search order by type
        SetStatusClosedNotDelivered = 822, // change order status to closed - not delivered
        SearchOrderByCustomer = 823, // search order by customer, Social-Media plugin

        // -------- Tables Plugin
        ShowListOfOrders = 2331, // Show list of suspend orders
        ListCustomerOrders = 2332, // List customer orders
        OpenCustomerOrders = 2333, // Open order from LocaOrdering
        TableSuspendPrintQrCode = 2334, // Print QRCode for OnD Tables
        TableApprovedItemsByOperator = 2335, // Approval of items by operator
        TableSetItemPreparationStatus = 2336, // Item approved by operator should be considered as "To Prepare"
        /// <summary>
        /// The Trl_T text is the translatable label; change the text and the translation key
        /// changes with it.
        /// </summary>
        [Trl_T("Reprint Order Auto-printed")] ReprintOrderAutoPrinted = 2337, // Reprint order auto printed
        [Trl_T("Toggle closed tills by group")] WodToggleIsClosedTillbyGroup = 2338, // Web order and delivery: close/open the tills of a group

        [Trl_T("Manual App Card")] WondsCardManualAppCard = 2341, // Wonds Card - Manual APP Card
        CreatOrderAddress = 2342, // Customer Address - Creation
        ModifyOrderAddress = 2343, // Customer Address - Modification
    }

    /// <summary>
    /// Block/unblock a specific time slot
    /// </summary>
    public enum KeyParametersBlockTimeSlot
    {
        Percent = 1,        //Block time slot by percent
        Piece = 2,          //Block time slot by piece
        LockAll = 3,        //Lock all time slots in a day
        UnlockAll = 4,      //Unlock all time slots in a day
    }

    /// <summary>
    /// Values match OrderTypes, so None there lines up with All here.
    /// </summary>
    public enum KeyParametersSearchOrderByType
    {
        All = 0,            //Show all type of orders
        DineIn = 1,         //Show only Dine In orders
        TakeAway = 2,       //Show only TakeAway orders
        OrderAndDelivery = 3,//Show only OrderAndDelivery orders
    }
    
    /// <summary>
    /// Non-negative values match OrderStatuses; -2 and -1 are query filters only and have no status
    /// behind them.
    /// </summary>
    public enum KeyParametersSearchOrder
    {
        OnlyOpen = -2,       //Show only open orders
        All = -1,           //Show All Orders
        Draft = 0,          //Show only status=Draft orders
        Ordered = 1,        //Show only status=Ready orders
        ReadyToBePrepared = 2,      //Show only status=ReadyTo be prepared orders
        Prepared = 3,       //Show only status=Prepared orders
        ReadyToBeDelivered = 4,     //Show only status=ReadyTo be delivered orders
        InDelivery = 5,     //Show only status=InDelivery orders
        Delivered = 6,      //Show only status=Delivered orders
        Contested = 7,      //Show only status=Contested orders
        Closed = 8,         //Show only status=Closed orders
        PendingCreditNote = 9,//Show only status=CreditNote orders
        ClosedAndTransaction = 10,//Show only status=ClosedAndTransaction orders
        Deleted = 11, //Show only status = Deleted
        /// <summary>
        /// Statuses 12 and 13 have no search filter, so deleted-and-replaced and automatically
        /// deleted orders can only be reached through All.
        /// </summary>
        ClosedNotDelivered = 14,
        /// <summary>
        /// Matches OrderStatuses.New; kept far above the real statuses so it is never taken for a
        /// stored state.
        /// </summary>
        New = 99            //Query for new orders,for the first query
    }

    /// <summary>
    /// Downtime slot manager
    /// </summary>
    public enum KeyParametersTimeSlotManager
    {
        Today = 0,          //Retrieve downtimes for today
        AskForDate = 1      //Retrieve downtimes for a specific date that
    }

    public enum KeyParametersTableApprovedOperator
    {
        [Trl_T("Go to table layer")] GoToTableLayer = 0,
        [Trl_T("Stay in current layer")] StayCurrentLayer = 1
    }

    /// <summary>
    /// Order status
    /// </summary>

    public enum OrderStatuses
    {
        /// <summary>
        /// Numbers are persisted and compared with KeyParametersSearchOrder, so keep both enums in
        /// step when adding a status.
        /// </summary>
        [Trl_T("Draft")] Draft = 0,
        [Trl_T("Ordered")] Ordered = 1,
        [Trl_T("Ready To Be Prepared")] ReadyToBePrepared = 2,
        [Trl_T("Prepared")] Prepared = 3,
        [Trl_T("Ready To Be Delivered")] ReadyToBeDelivered = 4,
        [Trl_T("In Delivery")] InDelivery = 5,
        [Trl_T("Delivered")] Delivered = 6,
        [Trl_T("Contested")] Contested = 7,
        [Trl_T("Closed")] Closed = 8,
        [Trl_T("Credit note")] PendingCreditNote = 9,
        [Trl_T("Closed And Transaction")] ClosedAndTransaction = 10,
        [Trl_T("Deleted")] Deleted = 11,
        [Trl_T("Deleted And Replaced")] DeletedAndReplaced = 12,
        [Trl_T("Automatically Deleted")] AutomaticallyDeleted = 13,
        [Trl_T("Closed And Not Delivered")] ClosedNotDelivered = 14,
        [Trl_T("Ready")] Ready = 15,
        [Trl_T("Served To Customer")] ServedToCustomer = 16,
        [Trl_T("Canceling")] CancelingWaitingForAnswerAndExecuteChangeStatus = 17,
        [Trl_T("Cancel order")] ExecuteChangeStatusCommandCancelOrder = 18,
        [Trl_T("New")] New = 99
    }

    public enum KeyParametersClosedDeliveryStatus
    {
        ClosedNotDelivered = 0,
        ClosedDelivered = 1
    }


    public enum OrderKitchenPrintType
    {
        /// <summary>
        /// NotSet at -1 keeps 0 free for Calculated as a real choice.
        /// </summary>
        NotSet = -1,
        Calculated = 0,
        PrintImmediatly = 1,
        PrintAtBeginOfDay = 2,
        PrintAtFixedHour = 3
    }

    /// <summary>
    /// Values select the operation of a single order request; appending is safe, renumbering is
    /// not.
    /// </summary>
    public enum ManageOrderType
    {
        GetPrice = 0,
        CalculateOrder = 1,
        CreateOrder = 2,
        ModifyOrder = 3,
        RetrieveTable = 4,
        GetOrderDetails = 5,
        CreatePrepayment = 6,
        CreateDeposit = 7,
        VoidDeposit = 8,
        ResetPrepayBalance = 9
    }

    /// <summary>
    /// OK is 0 in every result enum here, so a zero result always means success.
    /// </summary>
    public enum UpdateOrderResults
    {
        OK = 0,
        TimeslotFull = 1,
        ArticlesLocked = 2,
        OrderNotFound = 3,
        CannotCreateCustomer = 4,
        CannotCreateCustomerAddress = 5,
        GenericError = 6,
        Holiday = 7
    }
    public enum RetrieveOrderStatusResults
    {
        OK = 0,
        OrderNotFound = 1,
        GenericError = 2,
        AlreadyClosed = 3
    }

    public enum RetrieveTablesStatusResults
    {
        OK = 0,
        TableNotFound = 1,
        GenericError = 2,
        TableLocked = 3,
        InvalidCustomer = 4,
        TableGuidNotFound = 5
    }

    public enum ResetPrepayBalanceResults
    {
        OK = 0,
        CustomerNotFound = 1,
        CustomerTypeInvalid = 2,
        CustomerHasBalanceOnCard = 3,
        ErrorCreatingTransaction = 4,
        GenericError = 5
    }

    /// <summary>
    /// Only the first member is numbered; the rest count up from 1, so
    /// WPushEventChangeTableNotification is 6. Inserting a member in the middle shifts every later
    /// value.
    /// </summary>
    public enum ZensaroPushEventType
    {
        [Trl_T("Customer balance warning")] WPushEventCustomerBalanceBelowWarning = 1,
        [Trl_T("Order status changed")] WPushEventOrderStatus,
        [Trl_T("Customer balance changed")] WPushEventChangeBalanceCard,
        [Trl_T("Articles status changed")] WPushEventArticleStatusChanged,
        [Trl_T("Deposit payment added")] WPushEventDepositPaymentAdded,
        [Trl_T("Table Changed Notification")] WPushEventChangeTableNotification
    }

    /// <summary>
    /// Sub-kind sent with WPushEventChangeTableNotification.
    /// </summary>
    public enum WPushTableChangedNotification
    {
        [Trl_T("Move All")] WPushTableMoveAll = 0,
        [Trl_T("Move Partial")] WPushTableMovePartial = 1,
        [Trl_T("Join Tables")] WPushTableJoin = 2,
    }
    public enum ZensaroPushSendReceivers
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a valid receiver choice.
        /// </summary>
        [Trl_T("Send only to order's owner")] WPushSendOnlyToOrderOwner = 1,
        [Trl_T("Send to order's owner and customers who own modified items.")] WPushSendToOrderOwnerAndCustomerOwners = 2,
        [Trl_T("Send only to customers who own modified items.")] WPushSendOnlyToCustomersOwner = 3,
        [Trl_T("Send to all customers within transaction.")] WPushSendToAll = 4
    }

    public enum OrderTypes
    {

        [Trl_T("None")]              None = 0,
        [Trl_T("Dine in")]           DineIn = 1,
        [Trl_T("Take away")]         TakeAway = 2,
        [Trl_T("Order and delivery")]OrderAndDelivery = 3

    }

    public enum WebOrderDeliveryTransItemTypes
    {
        /// <summary>
        /// Item type numbers used for web order lines; they sit in the 1020 range apart from
        /// ordinary items.
        /// </summary>
        DepositPendingArticle = 1020,
        DepositPaymentAlreadyPaid = 1021,
        TableItemsToBeApproved = 1022
    }


    /// <summary>
    /// Payment kind numbers for web orders; None is 0, so an unset value reads as no payment.
    /// </summary>
    public enum WebPaymentType
    {
        None = 0,
        Cash = 1,
        CustomerCard = 2,
        CreditCard = 3,
        Voucher = 4,
        Cheque = 5,
        Debitor = 6,
        Subsidy = 7
    }

    public enum WebTopupStatus
    {
        /// <summary>
        /// Pending at 0 means a top-up with no status set counts as waiting for authorization.
        /// </summary>
        AuthorizationPending = 0,
        AuthorizationDenied = 1,
        AuthorizationCancelled = 2,
        AuthorizationGranted = 3,
        ReadyToBeWritten = 4,
        OnHold = 5
    }

}
