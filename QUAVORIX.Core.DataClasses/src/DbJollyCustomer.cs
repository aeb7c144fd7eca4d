/*
 * Reuses every DbCustomer field for the jolly_customers table, adding none.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("jolly_customers")]
    public class DbJollyCustomer : DbCustomer
    {
    }
}
