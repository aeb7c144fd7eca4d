/*
 * Holds the numeric function-key codes the plugin uses for switching stations and for random
 * control.
 */
namespace Plugin.SelfCheckout.SharedClasses
{
    public static class ScoFunctionKeys
    {
        public const int SwitchBackToSco = 2301;
        public const int RandomControl = 21360;
        public const int SwitchToFrontEndRemote = 4;
    }
}
