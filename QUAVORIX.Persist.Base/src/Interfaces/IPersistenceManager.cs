/*
 * Entry point that sets up persistence, either from local parameters with optional remote
 * configurations or offline from an application files path. It then exposes the operations object,
 * the active configuration and the load state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface IPersistenceManager
    {
        IPersistenceOperations Persist { get; }

        Dictionary<string, string> PersistenceConfiguration { get; }
        bool IsOwner { get; }

        /// <summary>
        /// Asynchronous; the bool result reports whether initialization succeeded. Remotes are left
        /// out by default.
        /// </summary>
        Task<bool> InitPersistence(Dictionary<string, string> localPersistenceParams, List<Dictionary<string, string>> remotePersistences = null, bool initRemotes = false, bool runsLocally = false, string applicationFilesPath = "");

  
        void InitOffline(string applicationFilesPath);

        bool IsLoaded();

        T DocumentInstance<T>() where T : ITransactionDocument;

        void DisablePersistence();
    }
}
