/*
 * Names the shop images a self-checkout uses; each Description gives the key text that
 * Constants.StringValueOfEnum returns, and Constants.GetListSCOShopImages lists them all.
 */
using System.ComponentModel;

namespace Plugin.SelfCheckout.SharedClasses.Enums
{
    public enum ScoShopImages
    {
        [Description("logo")]
        Logo,
        [Description("logo_header")]
        LogoHeader,
        [Description("cards")]
        Cards,
        [Description("placeholder_article")]
        PlaceholderArticle,
        [Description("bgk_welcome")]
        BackgroundWelcome,
        [Description("bgk_page")]
        BackgroundPage,
        [Description("placeholder_group")]
        PlaceholderGroup
    }
}
