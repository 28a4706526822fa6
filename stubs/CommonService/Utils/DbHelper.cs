// Stand-in for the host middleware's CommonService.Utils.Db: runs the given SQL unchanged on SQLite
// (Mono.Data.Sqlite), binding each property of the param object that the SQL names as :NAME.
// The connection string is the running program's connectionStrings entry named POSDB.
using System;
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace CommonService.Utils.Db
{
    public static class DbHelper
    {
        static SqliteConnection Open()
        {
            var conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["POSDB"].ConnectionString);
            conn.Open();
            return conn;
        }

        static SqliteCommand Command(SqliteConnection conn, string sql, object param)
        {
            var cmd = new SqliteCommand(sql, conn);
            if (param != null)
            {
                foreach (var p in param.GetType().GetProperties())
                {
                    if (Regex.IsMatch(sql, ":" + p.Name + @"\b"))
                    {
                        cmd.Parameters.Add(new SqliteParameter(":" + p.Name, p.GetValue(param) ?? DBNull.Value));
                    }
                }
            }
            return cmd;
        }

        public static DataTable SelectAll(string sql, object param)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, param))
            using (var adapter = new SqliteDataAdapter(cmd))
            {
                var dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
        }

        public static int InsertOrUpdateSqlWithTran(string sql, object param)
        {
            using (var conn = Open())
            using (var tran = conn.BeginTransaction())
            using (var cmd = Command(conn, sql, param))
            {
                cmd.Transaction = tran;
                int rows = cmd.ExecuteNonQuery();
                tran.Commit();
                return rows;
            }
        }
    }

    public static class DbUtils
    {
        public static string GetString(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }
    }
}
