/*
 * Declares a pay-at-table device that raises Command events and can be started or closed.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
	public interface IPayAtTable
	{
		event PayAtTableEvent Command;
		
		void Start();
		
		void Close();
	}
}
