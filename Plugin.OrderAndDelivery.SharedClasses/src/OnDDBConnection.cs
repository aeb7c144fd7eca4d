/*
 * A thin subclass of DBConnection whose two constructors pass their arguments straight to the base
 * constructors. The BLogic argument is optional and defaults to null.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Compression;
using QUAVORIX.Concentrator;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.SharedClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public class OnDDBConnection : DBConnection
    {
        public OnDDBConnection(string DBName, string url, BLogic bl = null) : base(DBName, url, bl)
        {
            
        }

        public OnDDBConnection(string DBName, string url, bool isDefaultConfiguration, BLogic bl = null)  : base(DBName, url, isDefaultConfiguration, bl)
        {

        }
    }
}
