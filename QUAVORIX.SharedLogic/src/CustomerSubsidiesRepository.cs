using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedLogic
{
  /// <summary>
  /// An ordered subsidy list for one customer. Changes stay in memory until SaveToDb or SaveTo.
  /// _dataMgr is not serialized.
  /// </summary>
  [Serializable]
  public class CustomerSubsidiesRepository : IPersistableSubsidiesRepository
  {
    [NonSerialized]
    protected DataMgr _dataMgr;
    protected string _customerCardNumber;
    protected int? _valueOfCustomerId;
    protected List<DbSubsidy> _subsidies;

    /// <summary>
    /// Returns an existing IPersistableSubsidiesRepository if there is one, or creates a new one and
    /// returns that. This can return null if no existing IPersistableSubsidiesRepository was found
    /// and the new one couldn't be created, for instance because the dbAccess is null.
    /// </summary>
    public static IPersistableSubsidiesRepository Get(DbCustomer targetCustomer, IDataAccess targetDb)
    {
      IPersistableSubsidiesRepository repo = targetCustomer.Subsidies as IPersistableSubsidiesRepository;
      // A new repository is built only when a database is given. Otherwise the existing one is
      // returned, even if it is empty.
      if (repo.IsEmptyRepository() && targetDb != null)
      {
        repo = new CustomerSubsidiesRepository(targetDb, targetCustomer.CardNum);
      }
      return repo;
    }

    public void ApplyTo(DbCustomer targetCustomer)
    {
      // Replaces the target's list in this order. Each subsidy is reloaded by ID, and IDs the
      // target database can't resolve are dropped.
      var repo = targetCustomer.GetOrInitPersistableSubsidyRepository(_dataMgr.DataAccess);
      repo.Clear();
      foreach (var subsidy in _subsidies)
      {
        repo.Insert(subsidy.ID);
      }
    }

    /// <summary>
    /// Adds a subsidy if it didn't already exist in this repository.
    /// Note that this doesn't yet save it to the database.
    /// </summary>
    /// <param name="subsidyId">the subsidy to be added</param>
    /// <param name="position">the (inclusive) start position in the order list to beging placing the subsidy
    /// in ascending order. The subsidy will be inserted in its own, unoccupied slot at most from the
    /// specified position.</param>
    /// <returns>true if the subsidy was inserted or false if there was a problem during insertion</returns>
    public bool Insert(int subsidyId, int position = 0)
    {
      DbSubsidy subsidyRecord = this._dataMgr.SelectRecord<DbSubsidy>(subsidyId);
      bool retVal = false;
      // Unknown or duplicate IDs return false. A position past the end appends: with 2 items,
      // position 5 inserts at index 2. A negative position makes List.Insert throw.
      if (subsidyRecord != null && !_subsidies.Any((subsidy) => subsidy.ID == subsidyId))
      {
        _subsidies.Insert(Math.Min(_subsidies.Count, position), subsidyRecord);
        retVal = true;
      }
      return retVal;
    }

    /// <summary>
    /// Removes a subsidy if it exists in this repository.
    /// Note that this doesn't yet save it to the database.
    /// </summary>
    /// <param name="subsidyId">the subsidy to be removed</param>
    /// <returns>true if the subsidy was found and removed or false if the subsidy was not found</returns>
    public bool Remove(int subsidyId)
    {
      bool ret = false;
      var m = _subsidies.FirstOrDefault((subsidy) => subsidy.ID == subsidyId);
      if (m != null)
      {
        ret = _subsidies.Remove(m);
      }
      return ret;
    }

    /// <summary>
    /// Clears out the repository 
    /// Note that this doesn't yet save it to the database.
    /// </summary>
    public void Clear()
    {
      _subsidies.Clear();
    }

    /// <summary>
    /// Saves the repository to the database
    /// </summary>
    /// <returns>true if the save was successful, or false otherwise.</returns>
    public bool SaveToDb()
    {
      // _customerId may query the customers table by card number.
      return SaveTo(this._dataMgr.DataAccess, this._subsidies, this._customerId);
    }

    public bool SaveTo(IDataAccess dbAccess, int customerId)
    {
      return SaveTo(dbAccess, this._subsidies, customerId);
    }

    /// <summary>
    /// Saves a list of subsidies for a specified customer to the customer_subsidies table in the
    /// database
    /// </summary>
    /// <returns>true if the save was successful, or false otherwise.</returns>
    internal static bool SaveTo(IDataAccess dbAccess, List<DbSubsidy> subsidies, int customerId)
    {
      var associations = DataMgr.SelectRecords<DbCustomerSubsidy>(
        dbAccess, $"WHERE customer_id = {customerId} ORDER BY priority").ToList();

      // A deferred query: Count(), ToStringCollection and Contains each evaluate it again against
      // associations.
      var subsidiesToRemove = associations
        .Where((association) => !subsidies.Any((subsidy) => subsidy.ID == association.SubsidyId))
        .Select((association) => association.Id);
      if (subsidiesToRemove.Count() > 0)
      {
        dbAccess.ExecuteSql("DELETE FROM customer_subsidies WHERE " + SqlHelper.GetFilterList(subsidiesToRemove.ToStringCollection(), "id", false, false));

        // Get rid of them in the locally loaded list too.
        associations.RemoveAll((association) => subsidiesToRemove.Contains(association.Id));
      }

      List<DbCustomerSubsidy> insertableSubsidies = new List<DbCustomerSubsidy>();
      foreach (var subsidy in subsidies)
      {
        var subsidyAssociation = associations.FirstOrDefault((existingAssociation) => existingAssociation.SubsidyId == subsidy.ID);
        if (subsidyAssociation == null)
        {
          subsidyAssociation = new DbCustomerSubsidy
          {
            CustomerId = customerId,
            SubsidyId = subsidy.ID
          };
        }
        insertableSubsidies.Add(subsidyAssociation);
      }

      // Starting at -1 turns a negative first priority into 0. Example: priorities 2, 2, 1 in list
      // order become 2, 3, 4.
      int previousPriority = -1;
      foreach (var subsidyAssociation in insertableSubsidies)
      {
        // The DB sorts by priority then subsidy id - let's ensure that priority is unique within this customer's subsidies
        if (subsidyAssociation.Priority <= previousPriority)
        {
          subsidyAssociation.Priority = previousPriority + 1;
        }
        previousPriority = subsidyAssociation.Priority;
      }

      foreach (var subsidyAssociation in insertableSubsidies)
      {
        // An update that reports no row falls back to an insert.
        if (!DataMgr.UpdateRecord(dbAccess, subsidyAssociation, false))
        {
          DataMgr.InsertRecord(dbAccess, subsidyAssociation, false);
        }
      }

      return true;
    }

    public IEnumerator<DbSubsidy> GetEnumerator()
    {
      return _subsidies.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _subsidies.GetEnumerator();
    }

    public object Clone()
    {
      // Only the list and its subsidies are deep-copied. _dataMgr and the other fields are shared
      // with the original.
      var clonedRepo = (CustomerSubsidiesRepository)MemberwiseClone();
      clonedRepo._subsidies = new List<DbSubsidy>();
      foreach(var customerSubsidy in _subsidies)
      {
        clonedRepo._subsidies.Add((DbSubsidy)customerSubsidy.Clone());
      }
      return clonedRepo;
    }

    /// <summary>
    /// Method to create a customer subsidies repository. This will take the list of this customer's subsidies
    /// from the database.
    /// </summary>
    /// <param name="dbAccess">A database to read the list of subsidies from</param>
    /// <param name="customer">Customer for whom the subsidies should be retrieved</param>
    protected CustomerSubsidiesRepository(IDataAccess dbAccess, DbCustomer customer)
    {
      Trace.Assert(dbAccess != null && customer != null, "Mandatory parameters");
      this.Init(dbAccess, customer?.CardNum, customer?.ID);
    }

    /// <summary>
    /// Method to create a customer subsidies repository. This will take the list of this customer's subsidies
    /// from the database.
    /// </summary>
    /// <param name="dbAccess">A database to read the list of subsidies from</param>
    /// <param name="customerCardNumber">Card number of the customer for whom the subsidies should be retrieved</param>
    protected CustomerSubsidiesRepository(IDataAccess dbAccess, string customerCardNumber)
    {
      Trace.Assert(dbAccess != null, "Mandatory parameters");
      this.Init(dbAccess, customerCardNumber);
    }

    /// <summary>
    /// Inits a Customer subsidies repository, based on the actual configuration of the repository.
    /// </summary>
    /// <param name="dbAccess">A database to read the list of subsidies from</param>
    /// <param name="customerCardNumber">Card number of the customer for whom the subsidies should be retrieved</param>
    /// <param name="customerId">Id of the customer for whom the subsidies should be retrieved. If null, the
    /// id will be retrieved from the database if a card number was provided.</param>
    private void Init(IDataAccess dbAccess, string customerCardNumber, int? customerId = null)
    {
      this._customerCardNumber = customerCardNumber;
      this._valueOfCustomerId = customerId;
      _dataMgr = new DataMgr(dbAccess);
      // Only subsidies with is_valid = 1 are loaded, in priority order. Without an id, _customerId
      // looks it up by card number.
      _subsidies = this._dataMgr.SelectRecordsFullSQL<DbSubsidy>(
        String.Format(
          @"SELECT s.* 
FROM 
  customer_subsidies cs
  INNER JOIN subsidies s ON s.id = cs.subsidy_id
WHERE 
  cs.customer_id = {0} AND is_valid = 1
ORDER BY
  cs.priority", customerId ?? this._customerId)
      ).ToList();
      // The connection is closed only for a data access whose type name is exactly
      // LocalDbDataAccess.
      if (dbAccess.GetType().Name.Equals("LocalDbDataAccess"))
      {
        dbAccess.CloseConnection();
      }
    }

    /// <summary>
    /// error: true makes any call in code a compile error, while a serializer can still use it
    /// through reflection.
    /// </summary>
    [Obsolete("This is needed for serialization only", true)]
    public CustomerSubsidiesRepository()
    {
    }

    /// <summary>
    /// Looked up once by card number and then cached. _customerCardNumber is set only in Init, so
    /// the cached value never needs refreshing.
    /// </summary>
    protected virtual int _customerId
    {
      get
      {
        if(!_valueOfCustomerId.HasValue)
        {
          _valueOfCustomerId =
            SafeConvert.ToInt32(this._dataMgr.ExecuteScalar(
              "SELECT id FROM customers WHERE card_num = " + SqlHelper.Quote(_customerCardNumber)));
        }
        return _valueOfCustomerId.Value;
      }
    }
  }
}
