/*
 * Defines the device kinds shown in a device area and their status values; Ready is an alias equal
 * to Ok.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public enum DeviceAreaItemStatus {
		Ok,
		Warning,
		Error,
		Disabled,
		Ready = Ok
	}
	public enum DeviceAreaItemTypes {
		Printer,
		FiscalPrinter,
		EFT,
		Drawer,
		DbConnection,
		Peer2Peer,
		Persistence
	}
}
