/*
 * Declares three descriptor recognition modes: WholeWord, StartsWith and Contains, with WholeWord
 * as default.
 */
namespace QUAVORIX.Admin.Components;

public enum DescriptorRecognition
{
	WholeWord,
	StartsWith,
	Contains
}
