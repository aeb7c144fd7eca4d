/*
 * Handlers may change the operator ID, which is passed by ref, before login.
 */
namespace QUAVORIX.Admin.Plugins;

public delegate void BeforeLoginEvent(bool relogin, ref int operatorID);
