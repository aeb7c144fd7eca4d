/*
 * Holds per-instance caches of database lookups for the plugin: halls with a delivery flag,
 * customer types and the app_parameters row. It exposes parameter values that default to zero or
 * empty when no parameters row is loaded. SetBusinessLogic must be called before any querying
 * member, because every lookup goes through the stored BLogic's DB. Caches fill lazily on first
 * read and refill only when empty or when forceLoad is passed. It also scans the loaded assemblies
 * once for the Monitor plugin and, when its shared-classes assembly is present, calls that
 * plugin's order helper by reflection.
 */
using QUAVORIX.FrontEnd.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using Plugin.CALRAFEN.App.SharedClasses.Extensions;
using System.Reflection;
using Valnotia.Diagnostic;
using Plugin.CALRAFEN.App.SharedClasses.DbObjects;

namespace Plugin.CALRAFEN.App.SharedClasses
{
    public class Library
    {
        /// <summary>
        /// Cache for GetCustomerTypes; an empty list counts as not loaded, so an empty
        /// customer_types table is queried again on every call.
        /// </summary>
        private List<DbCustomerType> _customerTypes;
        /// <summary>
        /// Null until IsMonitorLoaded first runs; after that the answer is fixed for the life of
        /// this instance.
        /// </summary>
        private bool? _isMonitorLoaded = null;
        /// <summary>
        /// Set only when the shared-classes Monitor assembly is found during that scan; stays null
        /// when only the front-end Monitor assembly is loaded.
        /// </summary>
        private Assembly _monitorValnotiaSharedClassesAssembly;
        /// <summary>
        /// Assigned only through SetBusinessLogic; every database access in this class dereferences
        /// it.
        /// </summary>
        public BLogic _bLogic { get; private set; }
        private List<DbHall> _halls;
        public List<DbHall> Halls { get { return this._getHalls(); } }

        /// <summary>
        /// Rebuilds the hall list whenever the cache is null or empty, so a shop with no halls
        /// queries the database on every read.
        /// </summary>
        private List<DbHall> _getHalls()
        {
            if (_halls == null || _halls.Count == 0)
            {
                _halls = new List<DbHall>();
                DbHall[] hallsFromDataBase = this._bLogic.DB.GetHalls();
                // Every row of restaurant_halls_dl is read; a hall is flagged for delivery when
                // any row has its ID as HallId. Example: halls 1, 2 and 3 with one delivery row of
                // HallId 2 flag only hall 2.
                DbHallsDelivery[] deliveryHalls = this._bLogic.DB.SelectObjectArray<DbHallsDelivery>("SELECT * FROM restaurant_halls_dl");
                foreach (DbHall hall in hallsFromDataBase)
                {
                    var dbHallToDelivery = deliveryHalls.FirstOrDefault(x => x.HallId == hall.ID);
                    hall.IsForDelivery(dbHallToDelivery != null);
                }
                // The cached list itself is returned, not a copy, so changes made by callers stay
                // in the cache.
                _halls.AddRange(hallsFromDataBase);
            }
            return _halls;
        }

        /// <summary>
        /// Each read copies the cached list into a new array, or yields null when no customer types
        /// exist.
        /// </summary>
        public DbCustomerType[] CustomerTypes { get { return this.GetCustomerTypes(); } }
        public AppParameters ApplicationParameters { get { return this.GetAppParameters(); } }
        /// <summary>
        /// Reads the cached parameters, so a changed table value shows only after
        /// GetAppParameters(true); 0 when no parameters row was found.
        /// </summary>
        public int OrderDiscountPromoID
        {
            get
            {
                var orderDiscountPromoID = 0;
                if (this.ApplicationParameters != null)
                    orderDiscountPromoID = this.ApplicationParameters.OrderDiscountPromoID;
                return orderDiscountPromoID;
            }
        }
        /// <summary>
        /// Set only by SetPromotionIdToApply and independent of OrderDiscountPromoID.
        /// </summary>
        public int PromotionIdApplied { get; private set; }
        public void SetPromotionIdToApply(int discountPromoId)
        {
            PromotionIdApplied = discountPromoId;
        }
        public int ArticleCommentID
        {
            get
            {
                var articleCommentID = 0;
                if (this.ApplicationParameters != null)
                    articleCommentID = this.ApplicationParameters.ArticleCommentID;
                return articleCommentID;
            }
        }
        /// <summary>
        /// Queries the database on every read; null when ArticleCommentID is 0.
        /// </summary>
        public DbArticleComment ArticleComment
        {
            get
            {
                DbArticleComment articleComment = null;
                if (this.ArticleCommentID != 0)
                    articleComment = this._bLogic.DB.GetArticleCommentByID(this.ArticleCommentID);
                return articleComment;
            }
        }

        public int ClosePaymentID
        {
            get
            {
                var closePaymentID = 0;
                if (this.ApplicationParameters != null)
                    closePaymentID = this.ApplicationParameters.ClosePaymentID;
                return closePaymentID;
            }
        }

        public int CloseCreditCardID
        {
            get
            {
                var closeCreditCardID = 0;
                if (this.ApplicationParameters != null)
                    closeCreditCardID = this.ApplicationParameters.CloseCreditCardID;
                return closeCreditCardID;
            }
        }

        public int AutoOperatorID
        {
            get
            {
                var autoOperatorID = 0;
                if (this.ApplicationParameters != null)
                    autoOperatorID = this.ApplicationParameters.AutoOperatorID;
                return autoOperatorID;
            }
        }

        /// <summary>
        /// Ensures exactly one trailing slash is present, so "portal" becomes "portal/" while
        /// "portal/" stays as is; empty when no parameters row exists.
        /// </summary>
        public string OWWPortalPath
        {
            get
            {
                var owwPortalPath = string.Empty;
                if (this.ApplicationParameters != null)
                {
                    owwPortalPath = this.ApplicationParameters.OWWPortalPath;
                    if (!owwPortalPath.EndsWith("/"))
                        owwPortalPath += "/";
                }
                return owwPortalPath;
            }
        }
        /// <summary>
        /// Removes only one trailing slash, so "orders/" becomes "orders" but "orders//" becomes
        /// "orders/".
        /// </summary>
        public string AppOrderEndPoint
        {
            get
            {
                var owwAppOrders = string.Empty;
                if (this.ApplicationParameters != null)
                    owwAppOrders = this.ApplicationParameters.AppOrderEndpoint;

                if (owwAppOrders.EndsWith("/"))
                    owwAppOrders = owwAppOrders.Substring(0, owwAppOrders.Length - 1);
                return owwAppOrders;
            }
        }
        public void SetBusinessLogic(BLogic bl)
        {
            this._bLogic = bl;
        }

        /// <summary>
        /// forceLoad discards and reloads the cache; a null query result leaves it empty, and the
        /// method then returns null rather than an empty array.
        /// </summary>
        public DbCustomerType[] GetCustomerTypes(bool forceLoad = false)
        {
            DbCustomerType[] customerTypes = null;
            if (forceLoad || this._customerTypes == null || this._customerTypes.Count == 0)
            {
                _customerTypes = new List<DbCustomerType>();
                var dbCustomers = this._bLogic.DB.SelectObjectArray<DbCustomerType>("SELECT * FROM customer_types");
                if (dbCustomers != null)
                {
                    this._customerTypes.AddRange(dbCustomers);
                }
            }

            if (this._customerTypes != null && this._customerTypes.Count > 0)
                customerTypes = this._customerTypes.ToArray();
            return customerTypes;
        }

        /// <summary>
        /// Only the row with id 0 is read; a null result is cached as null, so the next call
        /// queries again.
        /// </summary>
        public AppParameters GetAppParameters(bool forceLoad = false)
        {
            if (forceLoad || this._appParameters == null)
            {
                this._appParameters = this._bLogic.DB.SelectObject<AppParameters>("SELECT * FROM app_parameters WHERE id = 0");
            }
            return this._appParameters;
        }

        private AppParameters _appParameters;
        /// <summary>
        /// Gets whether the Monitor plugin assembly is loaded
        /// </summary>
        public bool IsMonitorLoaded
        {
            get
            {
                if (this._isMonitorLoaded == null)
                {
                    this._isMonitorLoaded = false;
                    var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                    // Any of the two Monitor assemblies marks Monitor as loaded, but the loop
                    // stops only at the shared-classes one; if only the front-end one is found,
                    // the assembly field stays null.
                    foreach (var plugin in assemblies)
                    {
                        // Either monitor assembly counts; only the shared-classes assembly is
                        // later searched for the helper type.
                        if (plugin.ManifestModule.Name == "Plugin.Monitor.Valnotia.SharedClasses.dll" || plugin.ManifestModule.Name == "Plugin.Monitor.Valnotia.Till.FrontEnd.dll")
                        {
                            this._isMonitorLoaded = true;
                            if (plugin.ManifestModule.Name == "Plugin.Monitor.Valnotia.SharedClasses.dll")
                            {
                                _monitorValnotiaSharedClassesAssembly = plugin;
                                break;
                            }
                        }
                    }

                }
                return (bool)this._isMonitorLoaded;

            }
        }
        /// <summary>
        /// Forwards the order number and delivery time to the Monitor helper by reflection. Each
        /// missing piece is traced and the method returns quietly, and exceptions from the helper
        /// are traced, not rethrown.
        /// </summary>
        public void SetOrderNumberAndDeliveryTime(Transaction transaction, int orderNo, DateTime deliveryDateTime)
        {
            var methodName = "SetOrderNumberAndDeliveryTime";
            if (!this.IsMonitorLoaded)
            {
                Trace.Trc(methodName, "Monitor is not loaded");
                return;
            }
            if (this._monitorValnotiaSharedClassesAssembly == null)
            {
                Trace.Trc(methodName, "Monitor SharedClasses assembly is not present");
                return;
            }
            var className = this._monitorValnotiaSharedClassesAssembly.GetType("Plugin.Monitor.Valnotia.SharedClasses.Helpers.TransactionWebOrderHelper");
            if (className == null)
            {
                Trace.Trc(methodName, "Plugin.Monitor.Valnotia.SharedClasses.Helper.TransactionWebOrderHelper not found in the assembly");
                return;
            }

            // Matches only a public method whose parameters are exactly Transaction, int and
            // DateTime.
            var methodInfo = className.GetMethod("SetOrderNumberAndDeliveryTime", new Type[] { typeof(Transaction), typeof(int), typeof(DateTime) });
            if (methodInfo == null)
            {
                Trace.Trc(methodName, "method SetOrderNumberAndDeliveryTime not found in Plugin.Monitor.Valnotia.SharedClasses.Helper.TransactionWebOrderHelper");
                return;
            }

            // A new helper instance is created on every call; Activator needs a public
            // parameterless constructor.
            var instantiatedClass = Activator.CreateInstance(className);
            if (instantiatedClass == null)
            {
                Trace.Trc(methodName, "Unable to instance the Plugin.Monitor.Valnotia.SharedClasses.Helper.TransactionWebOrderHelper.SetOrderNumberAndDeliveryTime method");
                return;
            }

            try
            {
                // Exceptions thrown inside the helper arrive wrapped in TargetInvocationException
                // and are only traced.
                var result = methodInfo.Invoke(instantiatedClass, new object[] { transaction, orderNo, deliveryDateTime });
                
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }

        }

        /// <summary>
        /// Reads the hall ID from the shop settings on every access; zero or a negative ID yields
        /// null.
        /// </summary>
        public DbHall VoiceOrderRiderHall
        {
            get
            {
                var hallID = this._bLogic.DB.Shop.VoiceOrderRiderHall();
                DbHall voiceOrderHall = null;
                if (hallID > 0)
                    voiceOrderHall = this._bLogic.DB.GetHallByID(hallID);
                return voiceOrderHall;
            }
        }
        /// <summary>
        /// Same lookup as VoiceOrderRiderHall, using the self-service hall setting.
        /// </summary>
        public DbHall VoiceOrderSelfHall
        {
            get
            {
                var hallID = this._bLogic.DB.Shop.VoiceOrderSelfHall();
                DbHall voiceOrderHall = null;
                if (hallID > 0)
                    voiceOrderHall = this._bLogic.DB.GetHallByID(hallID);
                return voiceOrderHall;
            }
        }
    }
}
