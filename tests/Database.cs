using KsztaltowanieCeny.Logic;
using SelroTro.MotoDB;
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KsztaltowanieCeny.Tests
{
    /// <summary>
    /// Gives each test its own copy of the sample stand-in database.
    /// </summary>
    public abstract class Database : IDisposable
    {
        readonly string _path = Path.GetTempFileName();

        protected Database()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KsztaltowanieCeny.json"), _path, true);
            Environment.SetEnvironmentVariable(StandInDatabase.PathVariable, _path);
            Mappings.Configure();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(StandInDatabase.PathVariable, null);
            File.Delete(_path);
        }
    }
}
