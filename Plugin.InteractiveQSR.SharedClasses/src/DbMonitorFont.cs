/*
 * Font setting row that extends DbItemFont with an item_code column naming the monitor element the
 * font applies to. A lazily built static default takes its font name and size from DbItemFont's
 * default.
 */
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class DbMonitorFont : DbItemFont
    {
        [DbFieldAttribute("item_code")]
        public Types ItemType;

        private static DbMonitorFont _defaultItemFont;
        /// <summary>
        /// Built on first read, without a lock, and the same instance is returned afterward.
        /// Changes a caller makes to it are therefore seen by every later reader.
        /// </summary>
        public static DbMonitorFont DefaultItemFont
        {
            get
            {
                if (_defaultItemFont == null)
                {
                    _defaultItemFont = new DbMonitorFont();
                    _defaultItemFont.FontName = DbItemFont.DefaultItemFont.FontName;
                    _defaultItemFont.FontSize = DbItemFont.DefaultItemFont.FontSize;
                }
                return _defaultItemFont;
            }
        }

        /// <summary>
        /// The numbers are explicit and not contiguous, and ItemType holds them. Keep the existing
        /// numbers when adding a member.
        /// </summary>
        public enum Types
        {
            [Trl_T("Articles")]
            Article = 1,
            [Trl_T("Article comments")]
            Comment = 6,
            [Trl_T("Addition articles")]
            AdditionArticle = 24,
            [Trl_T("Header")]
            Header= 50,
            [Trl_T("Order number")]
            OrderNumber = 51,
            [Trl_T("Order info")]
            OrderInfo = 52,
            [Trl_T("Footer")]
            Footer = 53,
            [Trl_T("Processing Order Caption")]
            ProcessingOrdersCaption = 60,
            [Trl_T("Processing Order number")]
            ProcessingOrdersNumber = 61,
            [Trl_T("Processing Order info")]
            ProcessingOrdersInfo = 62,
            [Trl_T("Serving order")]
            ServingOrder = 71,
            [Trl_T("Prepared orders")]
            PreparedOrder = 72,
        }
    }
}
