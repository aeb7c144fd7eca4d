/*
 * Contract for a fiscal plugin: the country it serves, which FiscalPluginValidator matches.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.SharedLogic
{
	public interface IFiscalPlugin
	{
		DbSystemParameters.CountryCodes Country { get; }
	}
}
