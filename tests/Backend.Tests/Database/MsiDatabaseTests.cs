/*
 * Checks two rules of the MSI database. Rows stay unique by their primary key. HasPendingChanges
 * reflects whether table content differs, not whether setters were called. The second test saves a
 * database and a transform to a temp folder, then reopens them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MasterPackager.Database;
using Xunit;

namespace Backend.Tests.Database
{
    public class MsiDatabaseTests
    {
        [Fact]
        public void RowsStayUniqueByTheirPrimaryKey()
        {
            // The database is never saved, so the file name does not matter.
            var table = MsiDatabase.Create("unused.msi").CreateTable("Property", new[] { "Property", "Value" }, "Property");
            table.AddRow("ProductVersion", "1.0.0");

            Assert.Throws<InvalidOperationException>(() => table.AddRow("ProductVersion", "2.0.0"));
            // Changing the key of an existing row is refused even though "Other" is not used by
            // any row.
            Assert.Throws<InvalidOperationException>(() => table.Rows[0].SetValue("Property", "Other"));
            // SetRow needs the primary key column to find or add its row.
            Assert.Throws<ArgumentException>(() => table.SetRow(new Dictionary<string, object> { { "Value", "2.0.0" } }));
            Assert.Single(table.Rows);
            Assert.Equal("1.0.0", table.Rows[0]["Value"].ValueAsString());
        }

        [Fact]
        public void PendingChangesFollowTheContentNotTheCalls()
        {
            var directory = Directory.CreateTempSubdirectory().FullName;
            var database = MsiDatabase.Create(Path.Combine(directory, "app.msi"));
            var property = database.CreateTable("Property", new[] { "Property", "Value" }, "Property");
            property.AddRow("ProductVersion", "1.0.0");
            database.Save();
            database.CreateNewTransform(Path.Combine(directory, "app.mst"));
            property.SetRow(new Dictionary<string, object> { { "Property", "ALLUSERS" }, { "Value", "1" } });
            database.Save();

            var reopened = MsiDatabase.Open(Path.Combine(directory, "app.msi"));
            reopened.ApplyTransform(Path.Combine(directory, "app.mst"));
            // Right after the transform is applied, the database reports no pending changes.
            Assert.False(reopened.HasPendingChanges);
            reopened.FindTable("Property").SetRow(new Dictionary<string, object> { { "Property", "ProductVersion" }, { "Value", "1.0.0" } });
            // Writing the value the row already holds does not count as a change.
            Assert.False(reopened.HasPendingChanges);
            reopened.FindTable("Property").SetRow(new Dictionary<string, object> { { "Property", "ProductVersion" }, { "Value", "2.0.0" } });
            Assert.True(reopened.HasPendingChanges);
        }
    }
}
