using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace Alrizo.Tests.SqlServer
{
    public class SqlServerTests
    {
        [Fact]
        public void ZapytanieZParametramiZwracaZapisanyWiersz()
        {
            using (var polaczenie = new SqlConnection(SerwerSql.Polaczenie(SerwerSql.NowaBaza("Param"))))
            {
                polaczenie.Open();
                new SqlCommand("CREATE TABLE Towary (Id int IDENTITY(1,1) NOT NULL PRIMARY KEY, Kod nvarchar(20) NOT NULL, Cena decimal(18,2), Dodany datetime)", polaczenie).ExecuteNonQuery();
                var wstaw = new SqlCommand("INSERT INTO Towary (Kod, Cena, Dodany) VALUES (@kod, @cena, @dodany); SELECT CAST(SCOPE_IDENTITY() AS int)", polaczenie);
                wstaw.Parameters.AddWithValue("@kod", "ŚRUBA-8");
                wstaw.Parameters.AddWithValue("@cena", 12.5m);
                wstaw.Parameters.AddWithValue("@dodany", new DateTime(2024, 5, 6, 7, 8, 9));
                Assert.Equal(1, (int)wstaw.ExecuteScalar());

                var czytaj = new SqlCommand("SELECT Id, Cena, Dodany FROM Towary WHERE Kod = @kod", polaczenie);
                czytaj.Parameters.AddWithValue("@kod", "śruba-8");
                using (var czytnik = czytaj.ExecuteReader())
                {
                    Assert.True(czytnik.Read());
                    Assert.Equal(1, czytnik.GetInt32(0));
                    Assert.Equal(12.5m, czytnik.GetDecimal(1));
                    Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), czytnik.GetDateTime(2));
                    Assert.False(czytnik.Read());
                }
            }
        }

        [Fact]
        public void ProceduraSkladowanaOddajeWynikParametrWyjsciowyIStatus()
        {
            using (var polaczenie = new SqlConnection(SerwerSql.Polaczenie(SerwerSql.NowaBaza("Proc"))))
            {
                polaczenie.Open();
                new SqlCommand(@"CREATE PROCEDURE dbo.Podwoj @x int, @wynik int OUTPUT AS
                    SET @wynik = @x * 2
                    IF @x > 10 SELECT 'duzo' AS Opis ELSE SELECT 'malo' AS Opis
                    RETURN @x + 1", polaczenie).ExecuteNonQuery();
                var wywolaj = new SqlCommand("Podwoj", polaczenie) { CommandType = CommandType.StoredProcedure };
                wywolaj.Parameters.AddWithValue("@x", 21);
                wywolaj.Parameters.Add("@wynik", SqlDbType.Int).Direction = ParameterDirection.Output;
                wywolaj.Parameters.Add("@status", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                Assert.Equal("duzo", wywolaj.ExecuteScalar());
                Assert.Equal(42, wywolaj.Parameters["@wynik"].Value);
                Assert.Equal(22, wywolaj.Parameters["@status"].Value);
            }
        }

        [Fact]
        public void BladSilnikaPrzychodziJakoSqlException()
        {
            using (var polaczenie = new SqlConnection(SerwerSql.Polaczenie(SerwerSql.NowaBaza("Blad"))))
            {
                polaczenie.Open();
                var blad = Assert.Throws<SqlException>(() => new SqlCommand("SELECT * FROM Brak", polaczenie).ExecuteScalar());
                Assert.Equal(208, blad.Number);
                Assert.Contains("Brak", blad.Message);
                // the connection stays usable after the error
                Assert.Equal(1, new SqlCommand("SELECT 1", polaczenie).ExecuteScalar());
            }
        }
    }
}
