/*
 * State passed between PriceManager.CanSetManualPrice and SetManualPrice, which write
 * PriceIsMissing, ManualPrice, Interactive and Message back into it; the internal setters keep
 * these writes inside this assembly.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.PriceManager
{
    public class ManualPriceContext
    {
        public BLogic BLogic { get; internal set; }

        public decimal ManualPrice { get; internal set; }

        public bool CanSetMissingPrices { get; internal set; }

        public bool Interactive { get; internal set; }

        public string Message { get; internal set;  }

        public TransArticle TransArticle { get; internal set; }

        public bool PriceIsMissing { get; internal set; }
    }
}
