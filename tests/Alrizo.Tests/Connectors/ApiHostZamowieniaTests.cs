using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using Alrizo.Tests.SqlServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Alrizo.Tests.Connectors
{
    /// <summary>
    /// The web API host (028's Alrizo.Api.Host.exe) started as the README starts it, with its appsettings.json pointing at
    /// a new database on the SQL Server stand-in and a free port: it makes its tables, and answers from the orders put there.
    /// </summary>
    public class ApiHostZamowieniaTests
    {
        private static string Host([CallerFilePath] string zrodlo = null)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(zrodlo), "..", "..", "..", "028_Alrizo", "ApiHost", "bin", "Debug", "net48", "Alrizo.Api.Host.exe"));
        }

        private static int WolnyPort()
        {
            var nasluch = new TcpListener(IPAddress.Loopback, 0);
            nasluch.Start();
            int port = ((IPEndPoint)nasluch.LocalEndpoint).Port;
            nasluch.Stop();
            return port;
        }

        /// <summary>The answer's status and text.</summary>
        private static Tuple<HttpStatusCode, string> Wywolaj(string adres, string metoda = "GET", string json = null)
        {
            var zadanie = (HttpWebRequest)WebRequest.Create(adres);
            zadanie.Method = metoda;
            if (json != null)
            {
                zadanie.ContentType = "application/json";
                var tresc = Encoding.UTF8.GetBytes(json);
                using (var strumien = zadanie.GetRequestStream())
                    strumien.Write(tresc, 0, tresc.Length);
            }
            HttpWebResponse odpowiedz;
            try
            {
                odpowiedz = (HttpWebResponse)zadanie.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                odpowiedz = (HttpWebResponse)ex.Response;
            }
            using (odpowiedz)
            using (var czytnik = new StreamReader(odpowiedz.GetResponseStream()))
                return Tuple.Create(odpowiedz.StatusCode, czytnik.ReadToEnd());
        }

        [Fact]
        public void HostRobiSwojeTabeleIOdpowiadaZamowieniamiZBazy()
        {
            string baza = SerwerSql.NowaBaza("AlrizoApi");
            int port = WolnyPort();
            string adres = "http://127.0.0.1:" + port + "/api/orders";
            var katalog = Path.Combine(Path.GetTempPath(), "Connectors2Api" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(katalog);
            File.WriteAllText(Path.Combine(katalog, "appsettings.json"), new JObject(
                new JProperty("urls", "http://127.0.0.1:" + port),
                new JProperty("ConnectionStrings", new JObject(new JProperty("Alrizo", SerwerSql.Polaczenie(baza)))),
                new JProperty("UISettings", new JObject(new JProperty("TestMode", false)))).ToString());
            var start = new ProcessStartInfo("mono", "\"" + Host() + "\"") { WorkingDirectory = katalog, UseShellExecute = false, RedirectStandardOutput = true };
            using (var host = Process.Start(start))
            {
                try
                {
                    host.OutputDataReceived += (s, e) => { };
                    host.BeginOutputReadLine();
                    var czas = Stopwatch.StartNew();
                    Tuple<HttpStatusCode, string> liczby = null;
                    while (liczby == null && czas.Elapsed.TotalSeconds < 90 && !host.HasExited)
                    {
                        try { liczby = Wywolaj(adres + "/counts"); }
                        catch (WebException) { System.Threading.Thread.Sleep(500); }
                    }
                    Assert.NotNull(liczby);
                    Assert.Equal(HttpStatusCode.OK, liczby.Item1);

                    // orders as the ordering system (or the README's INSERT) puts them in the host's database
                    SerwerSql.Wykonaj(baza, "INSERT INTO Orders (Id, Status, FulfillmentType, UpdatedAt) VALUES (N'Z-1', 1, 0, GETUTCDATE()), (N'Z-2', 4, 0, GETUTCDATE())");

                    var wszystkie = Wywolaj(adres);
                    Assert.Equal(HttpStatusCode.OK, wszystkie.Item1);
                    Assert.Equal(new[] { "Z-1", "Z-2" }, JObject.Parse(wszystkie.Item2)["orders"].Select(z => (string)z["id"]).OrderBy(i => i));
                    var jedno = Wywolaj(adres + "/Z-2");
                    Assert.Equal(HttpStatusCode.OK, jedno.Item1);
                    Assert.Equal(4, (int)JObject.Parse(jedno.Item2)["status"]);
                    Assert.Equal(HttpStatusCode.BadRequest, Wywolaj(adres + "/NIE-MA").Item1);
                    var policzone = JObject.Parse(Wywolaj(adres + "/counts").Item2);
                    Assert.Equal(1, (int)policzone["pending"]);
                    Assert.Equal(1, (int)policzone["inProgress"]);

                    var prosba = Wywolaj(adres + "/statusrequest/Z-1", "PUT", "{\"appKey\":\"pos\",\"appRef\":\"Z-1\",\"status\":2,\"message\":\"przyjęte\"}");
                    Assert.Equal(HttpStatusCode.NoContent, prosba.Item1);
                    var prosby = JObject.Parse(Wywolaj(adres).Item2)["statusChangeRequests"];
                    Assert.Equal("Z-1", (string)prosby.Single()["appRef"]);
                    Assert.Equal("przyjęte", (string)prosby.Single()["message"]);
                }
                finally
                {
                    if (!host.HasExited)
                        host.Kill();
                    Directory.Delete(katalog, true);
                }
            }
        }
    }
}
