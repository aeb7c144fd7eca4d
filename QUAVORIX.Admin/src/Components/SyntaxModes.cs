/*
 * Declares four syntax modes, with None first so that it is the default value 0.
 */
namespace QUAVORIX.Admin.Components;

public enum SyntaxModes
{
	None,
	Xslt,
	Xml,
	Html
}
