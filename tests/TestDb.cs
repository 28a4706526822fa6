/*
 * Rebuilds the SQLite file named by the POSDB connection string, the same one DbHelper opens, from
 * the schema files and a seed, and runs single statements on it. Tests run one at a time because
 * they all share that file.
 */
using System.Configuration;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyriVio.Tests
{
    /// <summary>The till database of the tests: made anew from the schema files, then seeded.</summary>
    static class TestDb
    {
        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
                // Climbs from the test's base directory to the first folder holding
                // db/POS_INTERFACE.sql, so the schema files are found wherever the build output
                // sits.
                while (!File.Exists(Path.Combine(dir.FullName, "db", "POS_INTERFACE.sql")))
                {
                    dir = dir.Parent;
                }
                return dir.FullName;
            }
        }

        public static void Reset(string seedSql)
        {
            var cs = new SqliteConnectionStringBuilder(ConfigurationManager.ConnectionStrings["POSDB"].ConnectionString);
            // Deleting the file first makes each Reset start empty, and the schema files create
            // the tables before the seed needs them; Run skips an empty seed, so Reset("") leaves
            // the tables empty.
            File.Delete(cs.DataSource);
            Run(File.ReadAllText(Path.Combine(Root, "db", "POS_INTERFACE.sql")));
            Run(File.ReadAllText(Path.Combine(Root, "stubs", "CommonService", "o2o_payment.sql")));
            Run(seedSql);
        }

        public static object Scalar(string sql)
        {
            using (var conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["POSDB"].ConnectionString))
            {
                conn.Open();
                return new SqliteCommand(sql, conn).ExecuteScalar();
            }
        }

        static void Run(string sql)
        {
            if (sql != "")
            {
                Scalar(sql);
            }
        }
    }
}
