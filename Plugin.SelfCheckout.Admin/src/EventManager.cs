/*
 * Static extension points that let other plugins stop or extend the self-checkout configuration
 * import. The import form calls the internal methods, and each one raises its public event.
 * Handlers can veto the run, or add SQL to a statement list before the form joins and executes it.
 */
using System.Collections.Generic;

namespace Plugin.SelfCheckout.Admin
{
    public class EventManager
    {
        public delegate void CanImportPreviousConfigurationHandler(IEnumerable<int> shopIds, ref bool abort);

        public static event CanImportPreviousConfigurationHandler OnCanImportPreviousConfiguration;

        public delegate void ImportPreviousShopConfigurationHandler(IList<string> sqlStatements, int shopId);

        public static event ImportPreviousShopConfigurationHandler OnImportPreviousShopConfiguration;

        public delegate void ImportPreviousTillConfigurationHandler(IList<string> sqlStatements, int tillId);

        public static event ImportPreviousTillConfigurationHandler OnImportPreviousTillConfiguration;

        public delegate void ImageIdentifierInitializedHandler(IList<string> imageIdentifiers);

        public static event ImageIdentifierInitializedHandler OnImageIdentifierInitialized;


        internal static bool CanImportPrevConfiguration(IEnumerable<int> shopIds)
        {
            // The flag starts as false, so with no subscribers, or none that set it, the import
            // may go ahead. Every handler receives the same variable by reference, so the value
            // left by the last handler to run decides.
            bool abort = false;
            OnCanImportPreviousConfiguration?.Invoke(shopIds, ref abort);
            return !abort;
        }

        internal static void ImportPreviousShopConfiguration(IList<string> sqlStatements, int shopId)
        {
            OnImportPreviousShopConfiguration?.Invoke(sqlStatements, shopId);
        }

        internal static void ImportPreviousTillConfiguration(IList<string> sqlStatements, int tillId)
        {
            OnImportPreviousTillConfiguration?.Invoke(sqlStatements, tillId);
        }

        internal static void ImageIdentifierInitialized(IList<string> imageIdentifiers)
        {
            OnImageIdentifierInitialized?.Invoke(imageIdentifiers);
        }
    }
}
