/*
 * Function codes with explicit numbers running contiguously from 22001 to 22009. Trl_T gives each
 * a translatable label, and Category groups them under App Function, Customer Cards or Riders.
 * Each value is set by hand, so moving or inserting a member does not renumber the others.
 */
using QUAVORIX.Translation;
using System.ComponentModel;

namespace Plugin.CALRAFEN.App.SharedClasses.Enums
{
    public enum FunctionCodes
    {
        [Trl_T("Get Order by ID and verif.code"), Category("App Function")]
        GetOrderAndCheckCodeByID = 22001,

        [Trl_T("Show Orders"), Category("App Function")]
        ShowOrders = 22002,

        [Trl_T("Process Prize Reservation"), Category("App Function")]
        ProcessPrizeReservation = 22003,

        [Trl_T("Search suspended transaction by Order ID"), Category("App Function")]
        SearchSuspByOrderID = 22004,

        [Trl_T("Customer Card Shop Assignement"), Category("Customer Cards")]
        AssignShopCards = 22005,

        [Trl_T("Show Outstanding Orders"), Category("App Function")]
        ShowOutstandingOrders = 22006,

        [Trl_T("Start Phone Order Process"), Category("Riders")]
        StartPhoneOrderProcess = 22007,

        [Trl_T("Confirm Phone Order"), Category("Riders")]
        ConfirmPhoneOrder = 22008,

        [Trl_T("Cancel Phone Order"), Category("Riders")]
        CancelPhoneOrder = 22009
    }
}
