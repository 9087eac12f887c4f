using System.IO;
using System.Net;
using System.Net.Sockets;
using Mono.Data.Sqlite;
using SqlServerStandIn;
using Xunit;

namespace LorleVex.Tests
{
    [CollectionDefinition("LorleVex")]
    public class LorleVexCollection : ICollectionFixture<StandIn>
    {
    }

    /// <summary>
    /// Starts the SQL Server stand-in on a free loopback port with fresh databases made from the
    /// program's scripts and data.sql, and points the program's settings at it.
    /// </summary>
    public class StandIn
    {
        public static readonly UserObject Novak = new UserObject { Id = 1, UserName = "novak" };
        static string _dataDir;

        public StandIn()
        {
            string sql = Path.Combine(Path.GetDirectoryName(typeof(StandIn).Assembly.Location), "sql");
            _dataDir = Path.Combine(Path.GetTempPath(), "lorlevex-tests-" + System.Guid.NewGuid().ToString("N"));
            TdsServer server = new TdsServer(_dataDir);
            server.CreateDatabase("LorleVexConfig", new[] { Path.Combine(sql, "LorleVexConfig.sql"), Path.Combine(sql, "settings.sql") });
            server.CreateDatabase("LorleVex", new[] { Path.Combine(sql, "LorleVex.sql"), Path.Combine(sql, "data.sql") });
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.Start(port);

            ConfigInfo info = ConfigInfo.GetInstatnce();
            info.Server = "127.0.0.1," + port;
            info.Database = "LorleVexConfig";
            info.User = "test";
            info.Password = "test";
            // The program's first query, at sign-in, connects; the tests that start at the menu
            // come after it.
            SqlHelper.Connect();
        }

        /// <summary>
        /// Runs SQL straight on the working database's file, beside the program's connection, as
        /// another device or the database server itself would act.
        /// </summary>
        public static void Sqlite(string sql)
        {
            using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(_dataDir, "LorleVex.db")))
            {
                db.Open();
                new SqliteCommand(sql, db).ExecuteNonQuery();
            }
        }
    }
}
