/*
 * Fills a menu's custom attributes through a cache keyed by menu ID and held on the local
 * database. On a miss it loads the attributes with the given command and stores the list; on a hit
 * it assigns the cached list to the menu. Any exception is logged and swallowed, so a load failure
 * does not reach the caller.
 */
using System;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using System.Data.SqlClient;
using System.Collections.Generic;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.CommonLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
	public static class DbMenuExtension
	{
		public static void LoadAdditionalDataExtended(this DbMenu dbMenu, GenericDbCommand cmd, LocalDB db)
		{
			try
			{
				System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();

				if (!db.DbCache.CacheMenusCustomAttributes.ContainsKey(dbMenu.ID))
				{

					db.DbCache.CacheMenusCustomAttributes.TryAdd(dbMenu.ID, dbMenu.LoadCustomAttributes(cmd));
				}
				else {
					List<DbCustomAttribute> menuCustomAttributes;
					db.DbCache.CacheMenusCustomAttributes.TryGetValue(dbMenu.ID,out menuCustomAttributes);
					dbMenu.CustomAttributes = menuCustomAttributes;
				}

				Trace.TrcFull("Load Additional Data in {0} ms", watch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				Trace.LogException(ex);
			}
		}
	}
}
