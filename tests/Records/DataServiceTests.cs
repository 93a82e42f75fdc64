/*
 * Tests DataService against SQLite. Each test gets its own copy of the shipped empty FillBlank.db,
 * and DatabaseFact skips the tests on any process that is not x86-64. One test takes a record
 * through create, list, update and delete. The other checks that a record without D1 is refused
 * and that nothing is stored.
 */
using System;
using System.Data.Entity.Validation;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using FillBlank.Model;
using Xunit;

namespace FillBlank.Tests
{
    /// <summary>
    /// The database tests need the linux-x64 SQLite.Interop.dll; no Arm build of it is served.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public DatabaseFactAttribute()
        {
            // A non-null Skip makes xUnit report the test as skipped instead of running it.
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "no Arm build of SQLite.Interop.dll is served; it runs on x86-64 only";
        }
    }

    public class DataServiceTests
    {
        public DataServiceTests()
        {
            // Each test works on its own copy of the shipped, empty database.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FillBlank.db"), Path.Combine(dir, "FillBlank.db"));
            // Points the |DataDirectory| token of a connection string at this folder, so the test
            // uses the copy.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
        }

        [DatabaseFact]
        public void RecordIsCreatedListedUpdatedAndDeleted()
        {
            var service = new DataService();
            int id = service.CreateDiplom(new Diplom { D0 = new DateTime(2026, 3, 5), D1 = "Иванов Иван", D2 = new DateTime(2026, 4, 1), D3 = "first" });
            Assert.NotEqual(0, id);

            Diplom listed = service.GetDiploms().Single();
            Assert.Equal(new object[] { id, new DateTime(2026, 3, 5), "Иванов Иван", "first" }, new object[] { listed.Id, listed.D0, listed.D1, listed.D3 });
            listed.D3 = "edited";
            service.UpdateDiplom(listed);
            // A fresh DataService reads the record back, so the check does not rest on the first
            // instance's state.
            Assert.Equal("edited", new DataService().GetDiploms().Single().D3);

            service.DeleteDiplom(listed);
            Assert.Empty(new DataService().GetDiploms());
        }

        [DatabaseFact]
        public void RecordWithoutNameIsRefused()
        {
            // D1 is left unset, and the test expects Entity Framework validation to reject the
            // save.
            Assert.Throws<DbEntityValidationException>(() => new DataService().CreateDiplom(new Diplom { D0 = DateTime.Now }));
            Assert.Empty(new DataService().GetDiploms());
        }
    }
}
