/*
 * Declares subsidy lookups; each method takes an object source first.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
	public interface ISubsidy
	{
		int GetSubsidyId(object source);
		bool SetMenuSubsidizedFlagAndValue(object source, IMenu menu);
	}
}
