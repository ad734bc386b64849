/*
 * Exports the production structure of one product to an xlsx workbook in a folder the user picks.
 * Eksportuj computes the structure for one piece through the API facade and splits its elements
 * into items and operations. It then loads the matching XPO records from the given session, turns
 * them into ZserializowaneDane lists with Eksporter, and writes those lists through EksporterXlsx.
 * Opening the workbook, writing each list and saving must run in that order, because every writer
 * gets the same arkusz object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Baza.NewApi.Struktura;
using Alrizo.Dodatki.StrukturyImportEksportJson.Modele;
using Alrizo.API.Struktura.Modele;
using Alrizo.Dodatki.KonwerterPlikowImportuJsonXlsx.Helpers;
using Alrizo.Dodatki.KonwerterPlikowImportuJsonXlsx.Logika;

namespace Alrizo.Dodatki.StrukturyImportEksportJson.Logika
{
    public static class EksporterWybrTech
    {
        public static void Eksportuj(Session session, XpoTowary towar)
        {
            int ileSztuk = 1;
            var api = Baza.NewApi.FabrykaApi.ZwrocFasadeApi();
            var folderBrowser = new XtraFolderBrowserDialog();
            // Cancelling the dialog returns before any structure is computed or any file is
            // touched.
            if (folderBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            var eksporterKlasa = new Eksporter();
            // Result blocks the calling thread until the calculation finishes, and a failed task
            // surfaces here as an exception.
            var struktura = api.WyliczanieStrukturyFasada.WyliczStrukture(towar.Oid, ileSztuk, null, null).Result;
            // Every element that is not an operation counts as an item, including the root product
            // itself, so the root appears in Kartoteka.
            var elementyTowary = struktura.WszystkieElementy.Where(s => s.Typ != TypElementu.Operacja).ToList();
            var towaryId = elementyTowary.Select(t => t.IdTowaruMagazyn).ToArray();
            var elementyOperacje = struktura.WszystkieElementy.Where(s => s.Typ == TypElementu.Operacja).ToList();
            var operacjeId = elementyOperacje.Select(o => o.IdOperacjiAlrizo).ToArray();
            // Only Towar elements with a parent are components, so the root product gives no
            // Struktura row. The Cast throws if any such element is not a
            // TowarElementStrukturySkladnik.
            var elementySkladniki = struktura.WszystkieElementy
                .Where(s => s.Typ == TypElementu.Towar && s.Rodzic != null).ToList()
                .Cast<TowarElementStrukturySkladnik>().ToList();
            var skladniki = new List<XpoSkladniki>();
            elementySkladniki.ForEach(skl =>
            {
                session.GetObjectByKey<XpoSkladniki>(skl.Skladnik.IdSkladnikaAlrizo.Value);
                // Value throws when a component has no IdSkladnikaAlrizo.
                skladniki.Add(session.GetObjectByKey<XpoSkladniki>(skl.Skladnik.IdSkladnikaAlrizo.Value));
            });
            var elementyOperacjaW = elementyOperacje.Cast<TowarElementStrukturyOperacja>().ToList();
            var operacjeWariantu = new List<OperacjaWariantu>();
            elementyOperacjaW.ForEach(op =>
            {
                // Operations are loaded by their variant id, while the query below uses
                // IdOperacjiAlrizo for the operation dictionary.
                operacjeWariantu.Add(session.GetObjectByKey<OperacjaWariantu>(op.Operacja.IdOperacjiWariantuAlrizo));
            });
            var operacje = session.Query<XpoOperacje>().Where(o => operacjeId.Contains(o.Oid)).ToList();
            var towary = session.Query<XpoTowView>().Where(t => towaryId.Contains(t.TowId)).ToList();
            // The file takes the product name, so a product named "Stol" gives "Stol.xlsx" in the
            // chosen folder. An existing file with that name is deleted first and replaced by this
            // export.
            var fileName = Path.Combine(folderBrowser.SelectedPath, $"{towar.Nazwa}.xlsx");
            if (File.Exists(fileName))
                File.Delete(fileName);

            // Only five lists are filled here. The other lists passed below, such as Pracownicy
            // and SlownikMaszyn, keep whatever value ZserializowaneDane gives them on
            // construction.
            var eksport = new ZserializowaneDane();
            eksport.Wydzialy = eksporterKlasa.EksportujWydzialy();
            eksport.SlownikOperacji = eksporterKlasa.EksportujSlownikOperacji(operacje);
            eksport.Kartoteka = eksporterKlasa.EksportujKartoteke(towary);
            eksport.Struktura = eksporterKlasa.EksportujStrukture(skladniki);
            eksport.Operacje = eksporterKlasa.EksportujOperacje(operacjeWariantu);

            // written as the converter (042) writes ZserializowaneDane: one workbook, a sheet for each list, saved once
            var arkusz = XlsxManagementHelper.OtworzPlikArkusza(fileName);
            var eksporterXlsx = new EksporterXlsx();
            eksporterXlsx.EksportujPracownikow(eksport.Pracownicy, fileName, arkusz);
            eksporterXlsx.EksportujSlownikOperacji(eksport.SlownikOperacji, fileName, arkusz);
            eksporterXlsx.EksportujSlownikMaszyn(eksport.SlownikMaszyn, fileName, arkusz);
            eksporterXlsx.EksportujWydzialy(eksport.Wydzialy, fileName, arkusz);
            eksporterXlsx.EksportujKartoteke(eksport.Kartoteka, fileName, arkusz);
            eksporterXlsx.EksportujStrukture(eksport.Struktura, fileName, arkusz);
            eksporterXlsx.EksportujOperacje(eksport.Operacje, fileName, arkusz);
            eksporterXlsx.EksportujSkladnikiOperacji(eksport.SkladnikiOperacji, fileName, arkusz);
            eksporterXlsx.EksportujMaszynyOperacji(eksport.MaszynyOperacji, fileName, arkusz);
            eksporterXlsx.EksportujMaszynyTowarow(eksport.MaszynyTowarow, fileName, arkusz);
            XlsxManagementHelper.ZapiszArkusz(fileName, arkusz);
        }
    }
}
