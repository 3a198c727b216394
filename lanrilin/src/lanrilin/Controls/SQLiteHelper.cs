/*
 * Keeps a single static SQLite connection that OpenDatabase replaces; every other method runs its
 * SQL on whichever connection was opened last, so OpenDatabase must come first, and query results
 * come back as a JSON array of row objects.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;

namespace lanrilin.Controls
{
    public static class SQLiteHelper
    {
        // One connection for the whole program: pragmas such as synchronous hold per connection.
        static SQLiteConnection connection;

        public static void OpenDatabase(string dbName, string password, int dbVersion)
        {
            if (connection != null)
            {
                connection.Close();
            }
            SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder { DataSource = dbName, Version = dbVersion };
            // A null or empty password opens the file unencrypted; with one, the same password is
            // needed to read the file later.
            if (!string.IsNullOrEmpty(password))
            {
                builder.Password = password;
            }
            connection = new SQLiteConnection(builder.ToString());
            connection.Open();
        }

        public static string ExecuteReader(string sql)
        {
            DataTable table = new DataTable();
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, connection))
            {
                // Fill names columns from the result set, so serialising gives e.g.
                // [{"name":"tea","price":3.5}], and no rows gives [].
                adapter.Fill(table);
            }
            return JsonConvert.SerializeObject(table);
        }

        public static int ExecuteNonQuery(string sql)
        {
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                // Returns the rows affected, e.g. 1 for a single-row insert.
                return command.ExecuteNonQuery();
            }
        }

        //all in one transaction: a failing statement rolls the batch back and is thrown on
        public static void ExecuteNonQueryBatch(List<string> sqlList)
        {
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            {
                foreach (string sql in sqlList)
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection, transaction))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }
    }
}
