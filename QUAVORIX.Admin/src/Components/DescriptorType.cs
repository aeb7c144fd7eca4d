/*
 * Declares three descriptor kinds, Word, ToEOL and ToCloseToken, with Word as default.
 */
namespace QUAVORIX.Admin.Components;

public enum DescriptorType
{
	Word,
	ToEOL,
	ToCloseToken
}
