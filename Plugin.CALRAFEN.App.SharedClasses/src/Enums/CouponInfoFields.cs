/*
 * Gives the zero-based position of each piece of coupon information, from Status at 0 to
 * SellChannels at 23, one index per field with no gaps. The redeem details take positions 10 to
 * 18, plus Redeem_IsOnline at 22. Being internal, the indexes can only be used inside this
 * assembly.
 */
namespace Plugin.CALRAFEN.App.SharedClasses.Enums
{
    /// <summary>
    /// Indici dei campi delle informazioni del coupon.
    /// </summary>
    internal class CouponInfoFields
    {
        /// <summary>
        /// Zero-based, so a record needs at least 24 entries before SellChannels at index 23 can be
        /// read.
        /// </summary>
        internal static int Status = 0;
        internal static int Id = 1;
        internal static int Code = 2;
        internal static int EMail = 3;
        internal static int Campaign = 4;
        internal static int Payload = 5;
        internal static int DateStart = 6;
        internal static int DateEnd = 7;
        internal static int FullName = 8;
        internal static int Text = 9;
        internal static int Redeem_Date = 10;
        internal static int Redeem_DateTransaction = 11;
        internal static int Redeem_IP = 12;
        internal static int Redeem_IdShop = 13;
        internal static int Redeem_IdTerminal = 14;
        internal static int Redeem_IdTransaction = 15;
        internal static int Redeem_CardId = 16;
        internal static int Redeem_CardNum = 17;
        internal static int Redeem_IdLL = 18;
        internal static int Conditions = 19;
        internal static int CellPackage = 20;
        internal static int Brand = 21;
        internal static int Redeem_IsOnline = 22;
        internal static int SellChannels = 23;
    }
}
