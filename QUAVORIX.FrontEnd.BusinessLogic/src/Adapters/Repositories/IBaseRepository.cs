using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    /// <summary>
    /// Exposes the data object directly, for migration only.
    /// </summary>
    public interface IBaseRepository<T>
    {
        /// <summary>
        /// Used to access the POCO. Provided for migration purposes.
        /// In new code we should provide an abstraction independent from the implementation.
        /// </summary>
        T Data { get; set; }
    }
}
