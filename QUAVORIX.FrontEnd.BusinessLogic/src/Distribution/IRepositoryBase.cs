/*
 * Exposes two read-only connection flags that distribution repositories inherit.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
	public interface IRepositoryBase
	{
		bool Online { get; }
		bool ConnectSendActive { get; }
	}
}
