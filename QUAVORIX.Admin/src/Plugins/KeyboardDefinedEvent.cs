/*
 * Passes the keyboard's parameter list to handlers.
 */
namespace QUAVORIX.Admin.Plugins;

public delegate void KeyboardDefinedEvent(ParametersList keyParameters);
