/*
 * Plugin settings: a WebSocket Url, optional delivery and service article ids that are null when
 * unset, a security protocol choice, and the provider list, which starts empty rather than null.
 */
using Plugin.Renranix.SharedClasses.Enums;
using System.Collections.Generic;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STParameters
    {
        public string WebSocketUrl { get; set; }

        public int? DeliveryArticleId { get; set; }

        public int? ServiceArticleId { get; set; }
        public ZSecurityProcotolType SecurityProtocol { get; set; }
        
        public List<RenranixSetupProvider> Providers { get; set; } = new List<RenranixSetupProvider>();
    }
}
