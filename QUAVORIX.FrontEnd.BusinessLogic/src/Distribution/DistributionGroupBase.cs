/*
 * Base for group-level distribution tasks. Repository recasts the shared repository to
 * IDistributionGroupRepository, or null if it is not one, and subclasses test for null before use.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution {
    public class DistributionGroupBase : DistributionTaskBase {
        #region CTors
        public DistributionGroupBase(IDistributionGroupRepository repository) : base(repository) { }
        #endregion

        #region IDistributionDownload
        protected IDistributionGroupRepository Repository { get { return DistributionRepositoryBase as IDistributionGroupRepository; } }

        #endregion
    }
}
