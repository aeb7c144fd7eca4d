/*
 * Name search modes, Like or Begins, each optionally with mandatory zip.
 */
namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
	public enum SearchModes
	{
    NameLike      = 0,
    NameBegins    = 1,    
    MandatoryZipNameLike = 100,
    MandatoryZipNameBegins = 101,
	};

}
