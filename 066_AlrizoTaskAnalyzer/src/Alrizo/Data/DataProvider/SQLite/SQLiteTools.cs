using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace Alrizo.Data.DataProvider.SQLite
{
    /// <summary>
    /// SQLite result codes that the analyzer's database handling tells apart.
    /// </summary>
    public enum SQLiteErrorCode
    {
        SQLITE_OK = 0,
        SQLITE_BUSY = 5,
        SQLITE_LOCKED = 6
    }

    /// <summary>
    /// Help for a local SQLite database that stays locked.
    /// </summary>
    public static class SQLiteTools
    {
        /// <summary>
        /// Rewrites the database file from an online backup of it, which leaves behind the lock that a broken connection
        /// held on the old file. Returns false, with the exception, when that fails.
        /// </summary>
        public static bool TryUnlock(string connectionString, ref Exception exception)
        {
            try
            {
                var file = new SqliteConnectionStringBuilder(connectionString).DataSource;
                var copy = file + ".unlock";
                using (var source = new SqliteConnection(connectionString))
                using (var target = new SqliteConnection("Data Source=" + copy))
                {
                    source.Open();
                    target.Open();
                    source.BackupDatabase(target);
                }
                File.Copy(copy, file, true);
                File.Delete(copy);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }
    }
}
