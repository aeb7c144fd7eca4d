namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Shop and till codes that do not name one real till. A snapshot asked for with one of them is
    /// built for a group of tills (every vending machine, every enabled till for the multi-till
    /// app) or for no till at all (the Admin), and is never encrypted.
    /// </summary>
    public static class DbAccessConstants
    {
        public const string AdminMagicNumber = "-1";
        public const string VendingMachineMagicNumber = "-2";
        public const string MultiTillAppMagicNumber = "-3";
    }
}
