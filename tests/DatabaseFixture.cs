using System;
using System.IO;
using CYBEREX.DBUtility;
using SqlServer;
using Xunit;

namespace CYBEREX.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on the port of this assembly's ConnectionString setting. Under
    /// Mono the first use of HttpRuntime (DataCache) turns ConfigurationManager to web.config, so
    /// the port is taken from DbHelperSQL, which so reads its setting before any test of this collection runs.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        readonly TdsServer server;

        public DatabaseFixture()
        {
            server = TdsServer.Start(TdsServer.PortOf(DbHelperSQL.connectionString), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CYBEREX.sql"));
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
