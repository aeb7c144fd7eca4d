/*
 * Outcome codes, where Undefined is 0 and Exception is fixed at 99.
 */
using System;

namespace Plugin.PricelevelsDeployer.Admin
{
    internal enum PricelevelShopStatus
    {
        Undefined,
        Exported,
        NextPricelevelMissing,
        ArticlesMissing,
        Exception = 99
    }
}
