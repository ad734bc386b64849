using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.KonwerterPlikowImportuJsonXlsx.Helpers;
using Alrizo.Dodatki.StrukturyImportEksportJson.Logika;
using Alrizo.Tests.Desktop;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    [Collection("Baza")]
    public class EksportTechnologiiTests
    {
        private static FolderBrowserDialog Wlasciciel(Form okno)
        {
            return okno.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(okno) as FolderBrowserDialog;
        }

        [Fact]
        public void EksportWybranejTechnologiiZapisujeArkuszNazwanyJakTowar()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            var katalog = Path.Combine(Path.GetTempPath(), "AddOns4Technologia" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(katalog);
            // the items' views read their stock fields from the warehouse system when they are saved and removed
            MagazynTestowy.ZMagazynem(() =>
            {
                var oidWariantu = StrukturaWariantuTests.ZapiszWariant(Guid.NewGuid().ToString("N").Substring(0, 6));
                try
                {
                    using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    {
                        var produkt = sesja.GetObjectByKey<XpoWarianty>(oidWariantu).Produkt;
                        // messages that forms of earlier tests left in this thread's queue would end the modal dialog at once
                        Application.DoEvents();
                        // the folder dialog is answered with the chosen folder and OK, as the user would
                        var timer = new Timer { Interval = 50 };
                        timer.Tick += (s, e) =>
                        {
                            // Mono's dialog form keeps the dialog that shows it in its field "owner"
                            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => Wlasciciel(f) != null);
                            if (dialog == null) return;
                            timer.Stop();
                            Wlasciciel(dialog).SelectedPath = katalog;
                            dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                        };
                        timer.Start();

                        EksporterWybrTech.Eksportuj(sesja, produkt);
                        timer.Dispose();

                        var plik = Path.Combine(katalog, produkt.Nazwa + ".xlsx");
                        var struktura = JsonManagementHelper.WyliczStrukture(XlsxManagementHelper.OdczytajDaneZPlikuXlsx(plik).GetSheet("struktura"));
                        Assert.Equal(new[] { 2m, 0.5m }, struktura.OrderByDescending(w => w.Ilosc).Select(w => w.Ilosc));
                        Assert.All(struktura, w => Assert.Equal(produkt.Kod, w.TowarKod));
                    }
                }
                finally
                {
                    StrukturaWariantuTests.UsunKartoteki(oidWariantu);
                    Directory.Delete(katalog, true);
                }
            });
        }
    }
}
