using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Alrizo.Tests.SqlServer;
using InsERT;

namespace Alrizo.Tests.Companies
{
    /// <summary>
    /// A company database of the InsERT stand-in on the SQL Server stand-in, made as the README says: the structure
    /// script (stubs/InsERT/firma-gt.sql) and, if asked, the example company's data (firma-gt-dane.sql), run batch by
    /// batch through SqlConnection in a fresh database.
    /// </summary>
    public static class FirmaSql
    {
        public static string Skrypt(string nazwa)
        {
            var katalog = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (katalog != null && !File.Exists(Path.Combine(katalog.FullName, "stubs", "InsERT", nazwa)))
                katalog = katalog.Parent;
            if (katalog == null)
                throw new FileNotFoundException(nazwa);
            return Path.Combine(katalog.FullName, "stubs", "InsERT", nazwa);
        }

        /// <summary>A new company database; its name.</summary>
        public static string Utworz(string przedrostek, bool zDanymi)
        {
            string baza = SerwerSql.NowaBaza(przedrostek);
            Wykonaj(baza, "firma-gt.sql");
            if (zDanymi)
                Wykonaj(baza, "firma-gt-dane.sql");
            return baza;
        }

        public static void Wykonaj(string baza, string skrypt)
        {
            using (var polaczenie = new SqlConnection(SerwerSql.Polaczenie(baza)))
            {
                polaczenie.Open();
                foreach (string partia in Regex.Split(File.ReadAllText(Skrypt(skrypt)), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (partia.Trim().Length == 0)
                        continue;
                    using (var polecenie = new SqlCommand(partia, polaczenie))
                        polecenie.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A new program database with the tables that XPO gives the program's classes (among them its goods view,
        /// which the connectors fill); its name.
        /// </summary>
        public static string BazaProgramu(string przedrostek)
        {
            string baza = SerwerSql.NowaBaza(przedrostek);
            var warstwa = DevExpress.Xpo.XpoDefault.GetDataLayer(DevExpress.Xpo.DB.MSSqlConnectionProvider.GetConnectionString(SerwerSql.Serwer, "alrizo", "alrizo", baza)
                + ";Enlist=false", DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
            using (var sesja = new DevExpress.Xpo.Session(warstwa))
                sesja.Query<Alrizo.Baza.Tabele.XpoTowView>().ToList();
            return baza;
        }

        /// <summary>The company database as the automation objects open it (the tests' SQL login).</summary>
        public static BazaGT Dane(string baza)
        {
            return DaneGT.Baza(SerwerSql.Serwer, baza, "alrizo", "alrizo", false);
        }
    }
}
