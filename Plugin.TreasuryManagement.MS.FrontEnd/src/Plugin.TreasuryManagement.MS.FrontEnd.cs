/*
 * Defines numeric codes for fund, causal, safe-count, special-action and bank-deposit kinds; each
 * starts at one, leaving zero unnamed.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
 
namespace Plugin.TreasuryManagement.MS.FrontEnd {
    public enum FundType {SafeFund = 1, CashFund};
    public enum CausalType {WithdrawalType = 1, DepositType};
    /// <summary>
    /// CashFund is 1 here but 2 in FundType, so convert between them by name, not value.
    /// </summary>
    public enum SafeCountDetailType {CashFund = 1, SafeFund};
    public enum SafeSpecialAction {DailySafeCount = 1, Inventory, BankDeposit, DrawerCount, DrawerBalance};

    public enum BankDepositType {DailyShopCount = 1, PeriodDrawerCount};
}
