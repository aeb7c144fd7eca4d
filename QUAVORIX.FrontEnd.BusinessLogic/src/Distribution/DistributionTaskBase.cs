/*
 * Base for distribution tasks. It holds the shared repository and runs work through TryExecute,
 * which turns exceptions into a default result.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution {
    public class DistributionTaskBase : TaskRunner {
        protected IDistributionRepositoryBase DistributionRepositoryBase;
        #region Ctors
        public DistributionTaskBase(IDistributionRepositoryBase distributionRepositoryBase) {
            DistributionRepositoryBase = distributionRepositoryBase;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Only the exception message is traced. The result is default(Tout), which is false for
        /// bool, so callers cannot tell a thrown error from an ordinary false.
        /// </summary>
        protected Tout TryExecute<Tin, Tout>(Func<Tin, Tout> func, Tin arg) {
            try {
                return func(arg);
            } catch (Exception ex) {
                Trace.Trc(ex.Message);
                return default(Tout);
            }
        }
        #endregion

        #region Internal Class
        public enum TaskResult {
            Succeess,
            Fail,
            Cancel
        }
        #endregion
    }
}
