namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Key function numbers (function_num) of the popup keys, as the Admin's keyboard configurator
    /// offers them, and the parameters of the "Later item" key.
    /// </summary>
    public static class Constants
    {
        public const int FKeyArticle = 2;
        public const int FKeyArticleComment = 29;
        public const int FKeyPopup = 30;
        public const int FKeyCloseItem = 31;
        public const int FKeyCloseAll = 32;
        public const int FKeyBarcode = 36;
        public const int FKeySelectItem = 99;

        public const int FKeyLaterItemParameter = 1;
        public const int FKeyLaterPopupParameter = 2;
        public const int FKeyLaterAllParameter = 3;
    }
}
