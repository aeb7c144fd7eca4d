/*
 * Template sections: two headers, a body, two footers, and All last.
 */
namespace QUAVORIX.FrontEnd.Templates;

public enum Sections
{
	Header1,
	Header2,
	Body,
	Footer1,
	Footer2,
	All
}
