using System;
using System.Data;
using System.Linq;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// The visibility macros of a criterion: what a region's operator sees, and nothing filtered for
    /// the criterion without restrictions.
    /// </summary>
    public class VisibilityAnalyserTests
    {
        [Fact]
        public void VisibilityMacroIsExpanded()
        {
            using (var db = new AdminDatabase("visibility_criteria", "region_criteria", "location_criteria", "shop_type_criteria", "shop_owner_criteria",
                "regions", "locations", "shops", "shops_shop_types", "shops_shop_owners", "pricelevels"))
            {
                db.Execute(
                    "INSERT INTO regions (id, code, description, owner_region_id) VALUES (1, 'EU', 'Europe', NULL), (2, 'IT', 'Italy', 1), (3, 'DE', 'Germany', 1)",
                    "INSERT INTO locations (id, code, description, region_id) VALUES (10, 1, 'Milan', 2), (11, 2, 'Berlin', 3)",
                    "INSERT INTO shops (id, code, description, location_id) VALUES (100, 'MI', 'Milan', 10), (101, 'BE', 'Berlin', 11)",
                    "INSERT INTO visibility_criteria (id, code, description) VALUES (1, 1, 'All'), (2, 2, 'Europe'), (3, 3, 'Italy'), (4, 4, 'Germany')",
                    "INSERT INTO region_criteria (region_id, visibility_criteria_id) VALUES (1, 2), (2, 3), (3, 4)");

                VisibilityAnalyser.RefreshVisibilityMacros("3", null);
                string sql = new SqlParser("SELECT id FROM articles a WHERE 1=1 !!VisibilityChildFilter(a.)").ToString();
                Assert.Contains("a.visibility_criteria_id IN (1,2,3)", sql.Replace(" ", "").Replace("a.visibility_criteria_idIN", "a.visibility_criteria_id IN "));
                Assert.DoesNotContain("4", sql.Substring(sql.IndexOf("IN", System.StringComparison.Ordinal)));
                Assert.Contains("SHOPS.ID IN (100)", new SqlParser("SELECT id FROM shops WHERE 1=1 !!ShopsFilter").ToString().Replace("( ", "(").Replace("  ", " "));
                Assert.False(VisibilityAnalyser.IsFullVisibility("3"));
                Assert.True(VisibilityAnalyser.VisibilityCompatibilityCheck(2, 3));
                Assert.False(VisibilityAnalyser.VisibilityCompatibilityCheck(4, 3));

                // The regions form's search: Italy and, read-only, Europe above it; Italy's location.
                DataTable regionRows = Globals.SelectDataTable(new SqlParser("SELECT id,code,description, !!ReadOnlyRegions FROM regions !!RegionsFilter ORDER BY id").ToString());
                Assert.Equal(new[] { "1:1", "2:0" }, regionRows.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"]) + ":" + r["READONLY"]));
                DataTable locationRows = Globals.SelectDataTable(new SqlParser("SELECT id,code,description, !!ReadOnlyLocations FROM locations !!LocationsFilter").ToString());
                Assert.Equal(new[] { "10:0" }, locationRows.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"]) + ":" + r["READONLY"]));

                VisibilityAnalyser.RefreshVisibilityMacros("1", null);
                Assert.True(VisibilityAnalyser.IsFullVisibility("1"));
                Assert.DoesNotContain("visibility_criteria_id", new SqlParser("SELECT id FROM articles a WHERE 1=1 !!VisibilityChildFilter(a.)").ToString());
                Assert.Equal(3, Globals.SelectDataTable(new SqlParser("SELECT id,code,description, !!ReadOnlyRegions FROM regions !!RegionsFilter").ToString()).Rows.Count);
            }
        }
    }
}
