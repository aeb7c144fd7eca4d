using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedLogic
{
  public static class DbCustomerExtension
  {
    /// <summary>
    /// Get the persistable subsidy repository, or create one if it doesn't yet exist. This method will never
    /// return null. However, trying to access the repository without specifying a database may result in an
    /// exception being thrown.
    /// </summary>
    /// <returns>The persistable subsidy repository for the customer</returns>
    public static IPersistableSubsidiesRepository GetOrInitPersistableSubsidyRepository(this DbCustomer myCustomer, IDataAccess myDataBase = null)
    {
      // Reference comparison. A repository newly built by Get is stored on the customer, so later
      // calls return that same instance.
      var repository = CustomerSubsidiesRepository.Get(myCustomer, myDataBase);

      if (repository != myCustomer.Subsidies)
      {
        Trace.Log("Subsidies of customer " + myCustomer.Code + " " + myCustomer.Description + " were not correctly initialized - initializing now from " + (myDataBase != null ? myDataBase.GetType().Name : "null"));
        myCustomer.Subsidies = repository;
      }

      return repository;
    }
  }
}
