/*
 * Gathers in one contract the services the business logic reaches. These are the coordinator
 * interop and persistence manager, the customer-age manager, and the weight, quantity, input,
 * macro, message-box, keypad and amount managers. They also include the plugin event and
 * disabled-plugin managers; the pricelevel, result, price, barcode, database, journal, P2P,
 * disable-elements, system time, comment and causal managers; and the configuration, plugin-set
 * and Abc repositories with the current operator service. Each member is a get-only property, so
 * callers read the services through this interface but cannot replace them.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.CausalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.ChangeQuantityManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerAgeManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MacroManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.P2PManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.PriceManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.PricelevelManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.TransactionCommentManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.WeightManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Persist.Base.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters
{
    public interface IBLogicServices
    {
        #region Infrastructure

        /// <summary>
        /// Bridge that raises coordinator events with up to two parameters and tracks layer
        /// numbers, as ICoordinatorInterop declares.
        /// </summary>
        ICoordinatorInterop CoordinatorInterop { get; }

        IPersistenceManager PersistenceManager { get; }
        #endregion

        #region Arabesque COM

        /// <summary>
        /// Kept in its own region, apart from the other managers.
        /// </summary>
        ICustomerAgeManager CustomerAgeManager { get; }
        #endregion

        #region Managers

        IWeightManager WeightManager { get; }

        IChangeQuantityManager ChangeQuantityManager { get; }

        IInputManager InputManager { get; }

        IMacroManager MacroManager { get; }

        IMsgBoxManager MsgBoxManager { get; }

        IKeypadManager KeypadManager { get; }

        IAmountManager AmountManager { get; }
        #endregion

        #region Plugin management

        /// <summary>
        /// Plugin-system manager
        /// </summary>
        IPluginEventManager PluginEventManager { get; }

        IDisabledPluginManager DisabledPluginManager { get; }
        #endregion

        #region Managers

        IPricelevelManager PricelevelManager { get; }

        IResultManager ResultManager { get; }

        IPriceManager PriceManager { get; }

        IBarcodeManager BarcodeManager { get; }

        IDatabaseManager DatabaseManager { get; }

        IJournalManager JournalManager { get; }

        IP2PManager P2PManager { get; }

        IDisableElementsManager DisableElementsManager { get; }

        ISystemTimeManager SystemTimeManager { get; }

        ITransactionCommentManager TransactionCommentManager { get; }

        ICausalManager CausalManager { get; }
        #endregion

        #region Adapters

        /// <summary>
        /// Source of the shop, till and system parameters and of the prepay, amount, decimal and
        /// rounding settings.
        /// </summary>
        IConfigurationRepository ConfigurationRepository { get; }

        IPluginSetRepository PluginSetRepository { get; }

        /// <summary>
        /// Abc entries and their conversions, including the list of conversions already applied.
        /// </summary>
        IAbcRepository AbcRepository { get; }

        /// <summary>
        /// Holds the current operator ID; resolving the full operator record needs an operators
        /// repository, which this contract does not expose and the caller must supply.
        /// </summary>
        ICurrentOperatorService CurrentOperatorService { get; }
        #endregion
    }
}
