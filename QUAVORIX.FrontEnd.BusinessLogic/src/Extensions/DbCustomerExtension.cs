/*
 * Keeps an obsolete extension name working by passing the customer and the optional data access
 * straight to GetOrInitPersistableSubsidyRepository and returning its repository; callers are
 * pointed to that method instead.
 */
using Autofac;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
  public static class DbCustomerExtension
  {
    [System.Obsolete("Please use SharedLogic.DbCustomerExtension.GetOrInitPersistableSubsidyRepository(myCustomer, myDataBase)")]
    public static IPersistableSubsidiesRepository GetPersistableSubsidyRepository(this DbCustomer myCustomer, IDataAccess myDataBase = null)
    {
      return myCustomer.GetOrInitPersistableSubsidyRepository(myDataBase);
    }
  }
}
