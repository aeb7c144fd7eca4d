/*
 * Internal states of a selection: unavailable, waiting, confirmed or rejected.
 */
namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
	enum SelectionStatus
	{
		NotAvailable	=	0,
		Waiting 		=	1,
		Confirmed 		=	2,
		Rejected		=	3
	}
}
