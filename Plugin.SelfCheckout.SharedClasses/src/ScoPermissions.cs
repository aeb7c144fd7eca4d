/*
 * Names the permission keys for switching an operator, switching back and switching from a remote
 * front end; each value is the same as its constant name.
 */
namespace Plugin.SelfCheckout.SharedClasses
{
    public static class ScoPermissions
    {
        public const string SwitchOperatorPermission = "SwitchOperatorPermission";
        public const string SwitchBackOperatorPermission = "SwitchBackOperatorPermission";
        public const string SwitchOperatorPermissionFromRemote = "SwitchOperatorPermissionFromRemote";
    }
}
