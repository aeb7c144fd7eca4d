/*
 * Wires the front end's business layer into an Autofac container. One singleton BLogic serves the
 * article, barcode, transaction and version interfaces, and its DB object is exposed under every
 * repository interface listed, so those repositories all share one object. Further repositories,
 * some services and some managers are singletons; the remaining services and managers get a new
 * instance each time they are resolved. IBLogicServices is registered as an aggregate service,
 * which gives a generated implementation that resolves each of its members from this container.
 * PersistenceModule is registered last and adds its own registrations to the same builder.
 */
using Autofac;
using Autofac.Extras.AggregateService;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services;
using QUAVORIX.FrontEnd.BusinessLogic.Articles;
using QUAVORIX.FrontEnd.BusinessLogic.Barcodes;
using QUAVORIX.FrontEnd.BusinessLogic.Customers;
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
using QUAVORIX.FrontEnd.BusinessLogic.Operators;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Services;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Persist.Base.IoC;

namespace QUAVORIX.FrontEnd.BusinessLogic.IoC
{
    /// <summary>
    /// Registers the business logic, repositories, services and managers with Autofac.
    /// </summary>
    public class BusinessLogicModule : Module
    {
        /// <summary>
        /// Autofac calls Load when this module is registered into a ContainerBuilder. Where two
        /// registrations expose the same service, Autofac by default resolves the later one, so a
        /// PersistenceModule registration for one of these services would take precedence.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Register businesslogic instance to implement adapter interfaces
            builder.RegisterType<BLogic>()
                .FindConstructorsWith(new ProtectedInternalCtorFinder())
                .As<IArticleLogic>()
                .As<IBarcodeLogic>()
                .As<ITransactionLogic>()
                .As<IVersionRepository>()
                .AsSelf()
                .SingleInstance();

            // Every repository interface below resolves to the same DB object owned by the
            // singleton BLogic, so they all share one instance.
            builder.Register(c =>
            {
                // BLogic is a singleton, so this is the same object that serves IArticleLogic and
                // the other logic interfaces, and DB comes from that object.
                var logic = c.Resolve<BLogic>();
                // This delegate is also SingleInstance, so DB is read only once, on the first
                // resolution. If BLogic later replaced its DB, the repository interfaces would
                // keep returning the first object.
                return logic.DB;
            })
            .AsSelf()
            .As<IArticleRepository>()
            .As<IDiscountRepository>()
            .As<IPaymentRepository>()
            .As<IPricelevelRepository>()
            .As<IPriceRepository>()
            .As<IShopRepository>()
            .As<IVisibilityRepository>()
            .As<ICustomerRepository>()
            .As<IDigitalPaymentRepository>()
            .As<ICurrencyRepository>()
            .As<IVoucherRepository>()
            .As<ICreditCardRepository>()
            .As<IOperatorsRepository>()
            .As<ICausalRepository>()
            .SingleInstance();

            // Singletons here share state for the life of the container.
            builder.RegisterType<InMemoryTransactions>().As<ITransactionsRepository>().SingleInstance();
            // Each of these three repositories is built once and handed to every consumer, so any
            // state it keeps is visible to all of them.
            builder.RegisterType<ConfigurationRepository>().As<IConfigurationRepository>().SingleInstance();
            builder.RegisterType<PluginSetRepository>().As<IPluginSetRepository>().SingleInstance();
            builder.RegisterType<AbcRepository>().As<IAbcRepository>().SingleInstance();

            /* Adapters end */

            // We're going to use the aggregate service to perform service resolution
            builder.RegisterAggregateService<IBLogicServices>();

            //Aggregated Services
            builder.RegisterType<ArticlesService>().As<IArticleService>();
            // With no lifetime given, these services are created anew on each resolution.
            builder.RegisterType<TransactionsService>().As<ITransactionService>();
            builder.RegisterType<CustomersService>().As<ICustomerService>();
            builder.RegisterType<BarcodesService>().As<IBarcodeService>();
            builder.RegisterType<AbcService>().As<IAbcService>();
            // Unlike the services above it, this one is a singleton, so every consumer in every
            // lifetime scope gets the same instance.
            builder.RegisterType<CurrentOperatorService>().As<ICurrentOperatorService>().SingleInstance();

            //Managers
            builder.RegisterType<ChangeQuantityManager>().As<IChangeQuantityManager>();
            // If a singleton, such as one of the managers below, depends on one of these
            // per-resolution managers, it keeps the instance it received when it was built for the
            // container's whole life.
            builder.RegisterType<CustomerAgeManager>().As<ICustomerAgeManager>();
            builder.RegisterType<WeightManager>().As<IWeightManager>();
            builder.RegisterType<InputManager>().As<IInputManager>();
            builder.RegisterType<AmountManager>().As<IAmountManager>();
            builder.RegisterType<DisabledPluginManager>().As<IDisabledPluginManager>();
            builder.RegisterType<PricelevelManager>().As<IPricelevelManager>();
            builder.RegisterType<PriceManager>().As<IPriceManager>();
            builder.RegisterType<ResultManager>().As<IResultManager>();
            builder.RegisterType<BarcodeManager>().As<IBarcodeManager>();
            builder.RegisterType<SystemTimeManager>().As<ISystemTimeManager>();
            builder.RegisterType<CausalManager>().As<ICausalManager>();
            builder.RegisterType<TransactionCommentManager>().As<ITransactionCommentManager>();

            // These managers are shared singletons, unlike the per-resolution managers above.
            builder.RegisterType<KeypadManager>().As<IKeypadManager>().SingleInstance();
            builder.RegisterType<MacroManager>().As<IMacroManager>().SingleInstance();
            builder.RegisterType<MsgBoxManager>().As<IMsgBoxManager>().SingleInstance();
            builder.RegisterType<PluginEventManager>().As<IPluginEventManager>().SingleInstance();
            builder.RegisterType<DatabaseManager>().As<IDatabaseManager>().SingleInstance();
            builder.RegisterType<JournalManager>().As<IJournalManager>().SingleInstance();
            builder.RegisterType<P2PManager>().As<IP2PManager>().SingleInstance();
            builder.RegisterType<DisableElementsManager>().As<IDisableElementsManager>().SingleInstance();

            // CoordinatorInterop is shared by every consumer for the container's lifetime.
            builder.RegisterType<CoordinatorInterop>().As<ICoordinatorInterop>().SingleInstance();
            // This configuration has no lifetime given, so each resolution creates a new one.
            // DisableElementsManager is a singleton, so if it takes this configuration as a
            // dependency, it keeps the one instance created alongside it.
            builder.RegisterType<DisableElementsManagerConfiguration>().As<IDisableElementsManagerConfiguration>();

            // One TransactionInputContext per lifetime scope, so components within a scope see the
            // same input.
            builder.RegisterType<TransactionInputContext>().InstancePerLifetimeScope();

            // PersistenceModule's own Load runs against this same builder, so its registrations
            // become part of the container built here.
            builder.RegisterModule<PersistenceModule>();
        }
    }
}
