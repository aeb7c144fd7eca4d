namespace QUAVORIX.Admin
{
    public partial class AbcForm
    {
        /// <summary>
        /// What an ABC item shows, numbered as the key functions of the tills (abc_items.function_num):
        /// 2 article, 89 menu, 29 article comment, 55 discount, 17 voucher, 26 customer.
        /// </summary>
        public enum Functions
        {
            Artikel = 2,
            Actions = 17,
            Customers = 26,
            Kommentare = 29,
            Aktionen = 55,
            Menus = 89
        }
    }
}
