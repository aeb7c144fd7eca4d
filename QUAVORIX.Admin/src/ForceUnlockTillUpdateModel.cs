/*
 * Reads shops with their tills from the database and writes a dated command row for each selected
 * till. LoadData runs one joined query and turns the ordered rows into FutShop items with FutTill
 * children. When a minimum version is given, it drops older or unversioned tills and then any
 * shops left empty. SaveData updates the date of each till's existing row for the command code, or
 * inserts a new row, and counts the successes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class ForceUnlockTillUpdateModel : IForceUnlockTillUpdateModel
    {
        /// <summary>
        /// Both the LEFT JOIN in LoadData and the rows written by SaveData use this function code,
        /// so CommandWritten reflects the rows this class writes.
        /// </summary>
        const int forceUnlockUpdate = 8;

        public List<FutDbItem> LoadData(QUAVORIXVersion minVersion = null)
        {
            List<FutDbItem> items = new List<FutDbItem>();
            try
            {
                // The execfunction join carries the code in its ON clause, so a till without that
                // row still appears, with a NULL functioncode, instead of being dropped. The query
                // text is passed through Globals.ModifyFillComboSQL before it runs.
                SqlParser series = new SqlParser(
 "SELECT shops.id shopid, shops.code shopcode, shops.description shopdescription " +
                @" ,  tills.id tillid, tills.code tillcode, tills.description tilldescription" +
                @",  ad_versions.version tillversion, ad_till_execfunction.function_code functioncode " +
                @" FROM shops JOIN tills on tills.shop_id = shops.id " +
                @" LEFT JOIN ad_versions on ad_versions.till_id = tills.id " +
                $@" LEFT JOIN ad_till_execfunction on ad_till_execfunction.till_id = tills.id AND ad_till_execfunction.function_code = {forceUnlockUpdate}" +
  @" !!ShopsFilter" +
                @" ORDER BY shops.code, tills.code");
                Globals.ModifyFillComboSQL(this, series);
                DataTable table = Globals.SelectDataTable(series.ToString());
                table = DataHelper.AlphanumSortDataTable(table, "shop");

                FutShop shop = null;
                foreach (DataRow row in table.Rows)
                {
                    int shopId = Convert.ToInt32(row["shopid"]);

                    // A new shop starts whenever shopid differs from the previous row's, so all
                    // rows of a shop must be adjacent. For rows with shopid 3, 3, 5 this gives
                    // shop 3 with two tills and shop 5 with one.
                    if (shop == null || shop.ID != shopId)
                    {
                        shop = new FutShop(row);
                        items.Add(shop);
                    }

                    shop.Childs.Add(new FutTill(row));
                    
                }
                
            }
            catch (Exception ex)
            {
                // Anything built before the failure is kept, then still filtered and returned. If
                // the query itself fails, the list is empty.
                Trace.LogException(ex);
            }

            if (minVersion != null)
            {
                foreach (FutShop item in items)
                {
                    // A till is removed when it has no parsed version or a version below
                    // minVersion. Afterwards, shops left with no tills are removed too.
                    item.Childs.RemoveAll(x => (x as FutTill)?.Version == null || minVersion > (x as FutTill)?.Version);
                }

                items.RemoveAll(x => x.Childs.Count == 0);
            }

            return items;
        }

        public int SaveData(List<FutDbItem> items)
        {

            int rv = 0;
            try
            {
                // Taken once so that every till in one save gets the same function_date.
                var now = DateTime.Now;
                foreach (var sObj in items)
                {
                    try
                    {
                        var rec = Globals.SelectRecord($@"SELECT * FROM ad_till_execfunction WHERE till_id = {sObj.ID} AND function_code = {forceUnlockUpdate}");
                        if (rec != null)
                        {
                            rec["function_date"] = now;
                            Globals.UpdateRecord(ref rec);
                        }
                        else
                        {
                            DbDataRecord newRec = new DbDataRecord("ad_till_execfunction");
                            newRec["ID"] = -1;
                            newRec["till_id"] = sObj.ID;
                            newRec["function_code"] = forceUnlockUpdate;
                            newRec["function_date"] = now;
                            Globals.InsertRecord(ref newRec, true);
                        }
                        // Counted only when the update or insert returned without throwing. A
                        // failing till is logged and the loop goes on with the next one.
                        rv++;

                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return rv;
        }
    }
}
