/*
 * Two swap kinds, Article and Menu; Article is the default value 0.
 */
namespace QUAVORIX.Admin.StandardForms.SwapManager;

public enum SwapType
{
	Article,
	Menu
}
