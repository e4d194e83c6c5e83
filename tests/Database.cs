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
        static readonly string Sample = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KsztaltowanieCeny.json"));
        readonly string _path = Path.GetTempFileName();

        protected Database()
        {
            File.WriteAllText(_path, Sample);
            Environment.SetEnvironmentVariable(StandInDatabase.PathVariable, _path);
            Mappings.Configure();
        }

        /// <summary>
        /// The variable keeps pointing at the copy, so an error logged late never reaches the
        /// sample beside the tests.
        /// </summary>
        public void Dispose()
        {
            File.Delete(_path);
        }
    }
}
