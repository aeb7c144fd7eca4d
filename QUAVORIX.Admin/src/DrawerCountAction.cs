/*
 * Four drawer count actions, passed by ref to CheckDrawerCountEvent handlers.
 */
namespace QUAVORIX.Admin;

public enum DrawerCountAction
{
	AbortRequest,
	ValidateOnly,
	Save,
	ForceSave
}
