namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB
    {
        /// <summary>True while the till reaches the central database.</summary>
        public bool Online => _dbm.Online;

        /// <summary>Code of the till's shop.</summary>
        public string ShopCode => Shop?.Code;
    }
}
