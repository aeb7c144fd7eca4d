/*
 * Data classes model JSON-RPC style responses carrying an id and a jsonrpc value. Each of the two
 * extension responses wraps a result object, and that result pairs a status with puck details. The
 * ToString overrides nest into one another to build bracketed text for tracing. PuckManager keeps
 * connection and feature settings, which Setup overwrites.
 */
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.InteractiveQSR.SharedClasses.Pyramid
{

    public class LocalizationExtensionResponse : PuckResponse
    {
        public LocalizationExtensionResponseResult result { get; set; }

        public override string ToString()
        {
            // base.ToString supplies the id part, so the output looks like "[[id: 1, jsonrpc:
            // 2.0], result: [status: ..., puck: [battery: ..., location: [...]]]]".
            return string.Format("[{0}, result: {1}]", base.ToString(), result);
        }
    }
    public class LocalizationExtensionResponseResult
    {
        public CashRegLocalizationExtensionStatus status { get; set; }
        public LocalizationPuckInfo puck { get; set; }
        public override string ToString()
        {
            return string.Format("[status: {0}, puck: {1}]", status, puck);
        }
    }
    public class LocalizationPuckInfo
    {
        public int battery { get; set; }
        /// <summary>
        /// colors is left out of ToString below, so traces show only battery and location.
        /// </summary>
        public string[] colors { get; set; }
        public PuckLocation location { get; set; }
        public override string ToString()
        {
            // location prints through PuckLocation.ToString, or as an empty slot when it is null,
            // because string.Format writes null arguments as empty text.
            return string.Format("[battery: {0}, location: {1}]", battery, location);
        }
    }
    public class PuckLocation
    {
        public decimal x { get; set; }
        public decimal y { get; set; }
        public decimal radius { get; set; }
        public string table { get; set; }
        public decimal distance { get; set; }
        public int updated { get; set; }

        public override string ToString()
        {
            return string.Format("[x: {0}, y: {1}, radius: {2}, table: {3}, distance: {4}, updated: {5}]", x, y, radius, table, distance, updated);
        }
    }
    public class ManagementExtensionResponse : PuckResponse
    {
        public ManagementExtensionResponseResult result { get; set; }

        public override string ToString()
        {
            return string.Format("[{0}, result: {1}]", base.ToString(), result);
        }
    }
    public class ManagementExtensionResponseResult
    {
        public CashRegManagementExtensionStatus status { get; set; }
        public ManagementPuckInfo puck { get; set; }
        public override string ToString()
        {
            return string.Format("[status: {0}, puck: {1}]", status, puck);
        }
    }
    /// <summary>
    /// Unlike LocalizationPuckInfo, this holds only the battery value, with no colors or location.
    /// </summary>
    public class ManagementPuckInfo
    {
        public int battery { get; set; }

        public override string ToString()
        {
            return string.Format("[battery: {0}]", battery);
        }
    }

    /// <summary>
    /// Holds the business-logic object and the puck settings; the fields start with defaults and
    /// keep them until Setup supplies usable values.
    /// </summary>
    public class PuckManager
    {
        protected BLogic BL;
        protected bool usePucks;
        public bool UsePucks => usePucks;
        protected bool tableLocalization;
        public bool TableLocalization => tableLocalization;
        protected bool enableBlinking;
        protected string webService = "http://192.168.5.254:8383";
        /// <summary>
        /// Kept at 60 unless Setup receives a positive value.
        /// </summary>
        protected int connectionTimeout = 60;
        protected string plsName = "QUAVORIX";

        #region main functions
        public PuckManager(BLogic BL)
        {
            this.BL = BL;
        }

        /// <summary>
        /// The three booleans are always overwritten. A blank webService or plsName, or a
        /// connectionTimeout of 0 or less, leaves the current value in place, so Setup(true, "", 0,
        /// false, false, null) keeps the earlier endpoint, a timeout of 60 and the earlier name.
        /// </summary>
        public void Setup(bool usePucks, string webService, int connectionTimeout, bool enableBlinking, bool tableLocalization, string plsName)
        {
            this.usePucks = usePucks;
            if (!string.IsNullOrWhiteSpace(webService))
                this.webService = webService;
            if (connectionTimeout > 0)
                this.connectionTimeout = connectionTimeout;
            this.enableBlinking = enableBlinking;
            this.tableLocalization = tableLocalization;
            if (!string.IsNullOrWhiteSpace(plsName))
                this.plsName = plsName;
        }
        #endregion
    }

    #region Puck classes
    /// <summary>
    /// Common base for every response type above; its ToString gives the "[id: ..., jsonrpc: ...]"
    /// prefix that derived ToString methods embed.
    /// </summary>
    public abstract class PuckResponse
    {
        public int id { get; set; }

        public string jsonrpc { get; set; }

        public override string ToString()
        {
            return string.Format("[id: {0}, jsonrpc: {1}]", id, jsonrpc);
        }
    }
    #endregion
}
