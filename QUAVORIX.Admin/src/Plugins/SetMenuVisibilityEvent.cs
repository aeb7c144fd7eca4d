/*
 * Hands the main form to handlers so they can set menu visibility.
 */
namespace QUAVORIX.Admin.Plugins;

public delegate void SetMenuVisibilityEvent(MainForm form);
