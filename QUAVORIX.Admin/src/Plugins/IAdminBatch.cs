/*
 * A named batch job that takes string parameters one at a time and runs on ExecuteBatch.
 */
namespace QUAVORIX.Admin.Plugins;

public interface IAdminBatch
{
	string BatchName { get; }

	bool ProcessParameters(string name, string param);

	void ExecuteBatch();
}
