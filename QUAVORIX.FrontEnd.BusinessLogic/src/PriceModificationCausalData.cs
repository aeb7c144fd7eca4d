using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// The causal given for a manual change of an article's price; shown under the article in the
    /// sale list.
    /// </summary>
    [System.Serializable]
    public class PriceModificationCausalData
    {
        public DbArticleCausal Causal;
    }
}
