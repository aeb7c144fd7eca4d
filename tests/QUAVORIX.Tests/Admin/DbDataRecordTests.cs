using QUAVORIX.SharedData.DbData;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// A record's child tables as an Admin form loads them (LoadExtraRecordData) and as its Undo
    /// shows them again.
    /// </summary>
    public class DbDataRecordTests
    {
        private static DbDataTable Child(string name, string form)
        {
            var row = new DbDataRecord(name);
            row["id"] = 1;
            row["form"] = form;
            var table = new DbDataTable(name);
            table.AddRecord(row);
            return table;
        }

        [Fact]
        public void UndoShowsEachChildTableAsItWasLoaded()
        {
            // A profile whose permissions are loaded again (AddOrReplaceTable) and then edited.
            var profile = new DbDataRecord("permission_profiles");
            profile.AddTable(Child("admin_permissions", "first load"));
            DbDataTable reloaded = Child("admin_permissions", "second load");
            profile.AddOrReplaceTable(reloaded);
            reloaded.GetRecord(0)["form"] = "edited";
            profile.Undo();
            Assert.Equal("second load", profile.GetTable("admin_permissions").GetRecord(0)["form"]);

            // A child table taken out before the undo leaves the others with their own snapshots.
            var record = new DbDataRecord("distribution_sets");
            DbDataTable removed = Child("distribution_items", "items");
            record.AddTable(removed);
            record.AddTable(Child("distribution_tills", "tills"));
            record.RemoveTable(removed);
            record.Undo();
            Assert.Equal("distribution_tills", record.GetTable(0).DbTableName, ignoreCase: true);
            Assert.Equal("tills", record.GetTable(0).GetRecord(0)["form"]);
        }
    }
}
