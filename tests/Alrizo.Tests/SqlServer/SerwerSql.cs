using System;
using System.Data.SqlClient;

namespace Alrizo.Tests.SqlServer
{
    /// <summary>
    /// Connections of the tests to the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1, port 1433
    /// or ALRIZO_SQL_PORT. .ci/run starts the stand-in before the tests.
    /// </summary>
    public static class SerwerSql
    {
        public static string Serwer
        {
            get { return "127.0.0.1," + (Environment.GetEnvironmentVariable("ALRIZO_SQL_PORT") ?? "1433"); }
        }

        /// <summary>
        /// Enlist=false: the connections take no part in an ambient System.Transactions scope, which
        /// under Mono a test elsewhere on the same pool thread may leave behind completed (opening an
        /// enlisting connection then throws "The current TransactionScope is already complete").
        /// </summary>
        public static string Polaczenie(string baza)
        {
            return new SqlConnectionStringBuilder
            {
                DataSource = Serwer, InitialCatalog = baza, UserID = "alrizo", Password = "alrizo", Enlist = false
            }.ConnectionString;
        }

        /// <summary>A database name no other test uses.</summary>
        public static string NowaBaza(string przedrostek)
        {
            return przedrostek + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>Drops the database if it exists, for code that names its database itself.</summary>
        public static void Wyczysc(string baza)
        {
            Wykonaj("master", "IF EXISTS (SELECT * FROM sys.databases WHERE name = @baza) EXEC('DROP DATABASE [' + @baza + ']')", baza);
        }

        public static object Wykonaj(string baza, string sql, string parametr = null)
        {
            using (var polaczenie = new SqlConnection(Polaczenie(baza)))
            using (var polecenie = new SqlCommand(sql, polaczenie))
            {
                if (parametr != null)
                    polecenie.Parameters.AddWithValue("@baza", parametr);
                polaczenie.Open();
                return polecenie.ExecuteScalar();
            }
        }
    }
}
