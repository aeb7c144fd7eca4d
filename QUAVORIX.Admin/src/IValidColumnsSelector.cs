/*
 * Returns the valid column names for a numeric action type.
 */
using System.Collections.Specialized;

namespace QUAVORIX.Admin;

public interface IValidColumnsSelector
{
	StringCollection GetValidColumns(int actionType);
}
