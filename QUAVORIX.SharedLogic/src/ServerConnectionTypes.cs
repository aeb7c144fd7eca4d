/*
 * Connection kinds; WinTcp is an alias with RemotingConnection's value.
 */
namespace QUAVORIX.SharedLogic {
    public enum ServerConnectionTypes {
        Undefined,
        JSonConnection,
        RemotingConnection,
        WCFConnection,
        Auto,
        WinTcp = RemotingConnection
    }
}
