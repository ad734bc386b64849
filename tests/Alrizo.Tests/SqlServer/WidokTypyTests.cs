using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace Alrizo.Tests.SqlServer
{
    public class WidokTypyTests
    {
        [Fact]
        public void WidokBezWierszyPodajeTypyTekstoweKolumnWyliczanych()
        {
            using (var polaczenie = new SqlConnection(SerwerSql.Polaczenie(SerwerSql.NowaBaza("Typy"))))
            {
                polaczenie.Open();
                new SqlCommand("CREATE TABLE Zlec (Id int NOT NULL PRIMARY KEY, Typ nvarchar(5), Nr int)", polaczenie).ExecuteNonQuery();
                new SqlCommand(@"CREATE VIEW Widok AS SELECT Id, CAST(Nr AS nvarchar(30)) AS NrTekst, Typ + '/' + CAST(Nr AS varchar(10)) AS Numer,
                    CASE WHEN Nr > 0 THEN Typ ELSE 'brak' END AS Opis FROM Zlec", polaczenie).ExecuteNonQuery();
                var tabela = new DataTable();
                new SqlDataAdapter("SELECT TOP 1 * FROM Widok", polaczenie).FillSchema(tabela, SchemaType.Source);
                Assert.Equal(typeof(int), tabela.Columns["Id"].DataType);
                Assert.Equal(typeof(string), tabela.Columns["NrTekst"].DataType);
                Assert.Equal(typeof(string), tabela.Columns["Numer"].DataType);
                Assert.Equal(typeof(string), tabela.Columns["Opis"].DataType);
            }
        }
    }
}
