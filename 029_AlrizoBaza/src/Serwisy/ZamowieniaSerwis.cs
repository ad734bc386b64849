/*
 * Builds filtered lists of orders from the warehouse dataset and works out how far production
 * orders (XpoZlecenia) already cover their positions. PobierzZamowienia loads the orders and drops
 * positions that fail the configured filter. It then passes unfinished orders through
 * OdfiltrujRealizowaneZamowienia and removes orders left without positions.
 * OdfiltrujRealizowaneZamowienia writes the realized quantity and order numbers onto the dataset
 * position rows as it goes, so callers read those values from the rows it returns. The other
 * methods query the same XPO session or fresh sessions to answer narrower questions about
 * realization, approval and position mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Xpo;

using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.MagazynAlrizo;
using Alrizo.Types;
using Alrizo.Tools;
using Alrizo.Core.Helpers;
using static Alrizo.Types.DatasetMagazyn;

using DevExpress.Utils.Extensions;

namespace Alrizo.Baza.Serwisy
{
    public class ZamowieniaSerwis
    {
        /// <summary>
        /// One row per production order that points at an order position, with the quantity that
        /// production order was given.
        /// </summary>
        public class RealizacjaZamowieniaZleceniem
        {
            public int IdZamowienia { get; set; }
            public int IdPozycjiZamowienia { get; set; }
            public int IdZlecenia { get; set; }
            public decimal IloscZlecona { get; set; }
        }

        /// <summary>
        /// Returns the orders that still have unrealized quantity and sit in no plan, or every
        /// order except reservations when pokazujWszystkie is set. On the way it updates
        /// IloscZrealizowana and RealizowaneWZleceniach on each position row. Empty input returns
        /// an empty list without querying.
        /// </summary>
        public static List<ZamowieniaRow> OdfiltrujRealizowaneZamowienia(IEnumerable<ZamowieniaRow> zamowienia, Session sesja, bool pokazujWszystkie = false)
        {
            var filtrOut = new List<ZamowieniaRow>();
            var idZamowien = zamowienia.Cast<ZamowieniaRow>().Select(zam => zam.ID).ToList();

            if (idZamowien.Count > 0)
            {
                var rozmiarPartycji = 1000;
                var realizacjeZamowien = new List<RealizacjaZamowienia>();
                var pozycjeWPlanach = new List<PozycjaPlanuZamowienie>();

                // Ids are queried in chunks from Partition with size 1000, which bounds the
                // Contains list each database query gets; results from all chunks are gathered
                // before any order is examined.
                idZamowien.Partition(rozmiarPartycji).ToList().ForEach(zawezoneIdZamowien =>
                {
                    // The HasValue conditions let the later grouping read .Value on both keys
                    // without failing.
                    var realizacjeZamowieniaQuery = sesja.Query<XpoZlecenia>()
                                                            .Where(realizacjaZamowienia => realizacjaZamowienia.IdZamowienia.HasValue && realizacjaZamowienia.IdPozycjiZamowienia.HasValue && zawezoneIdZamowien.Contains(realizacjaZamowienia.IdZamowienia.Value))
                                                            .Select(realizacjaZamowienia => new
                                                            {
                                                                realizacjaZamowienia.IdZamowienia,
                                                                realizacjaZamowienia.IdPozycjiZamowienia,
                                                                NrZlecenia = realizacjaZamowienia.Numer,
                                                                realizacjaZamowienia.Ilosc
                                                            }
                                                            );

                    // Materialized first, so the grouping below runs in memory over these
                    // projected rows.
                    var realizacjeLista = realizacjeZamowieniaQuery.ToList();

                    // Sums the quantities per order position. For example, two production orders
                    // of 3 and 4 for one position give SumaIloscWZleceniach 7 and a list of both
                    // numbers.
                    realizacjeZamowien.AddRange(realizacjeLista
                                                        .GroupBy(r => new { r.IdZamowienia, r.IdPozycjiZamowienia })
                                                            .Select(grz => new RealizacjaZamowienia
                                                            {
                                                                Zamowienie =
                                                                new RealizacjaZamowieniaKlucz()
                                                                {
                                                                    IdZamowienia = grz.Key.IdZamowienia.Value,
                                                                    IdPozycjiZamowienia = grz.Key.IdPozycjiZamowienia.Value
                                                                },

                                                                SumaIloscWZleceniach = grz.Sum(r => r.Ilosc),
                                                                RealizowaneWZleceniach = grz.Select(r => r.NrZlecenia).ToList()
                                                            })
                                      );

                    // Loads plan entries for the same chunk; later, any entry for an order
                    // excludes it from the unrealized result.
                    var pozycjeWPlanachQuery = sesja.Query<PozycjaPlanuZamowienie>()
                                                            .Where(pozycjaWPlanie => zawezoneIdZamowien.Contains(pozycjaWPlanie.IdZamowienia));

                    pozycjeWPlanach.AddRange(pozycjeWPlanachQuery.ToList());
                });


                foreach (var zamowienie in zamowienia)
                {
                    // Orders whose Kontrahent is exactly "REZERWACJA" are left out even when
                    // pokazujWszystkie is set.
                    if (zamowienie.Kontrahent == "REZERWACJA")
                        continue;

                    var rzs = realizacjeZamowien.Where(rz => rz.Zamowienie.IdZamowienia == zamowienie.ID);
                    bool czyDodac = true;

                    czyDodac = false;

                    // The order stays a candidate if at least one position has more ordered than
                    // realized.
                    foreach (var zamowieniePozycja in zamowienie.GetZamowieniaPozycjeRows())
                    {
                        // Grouping by order and position leaves at most one match here.
                        var realizacja = rzs
                              .Where(rz => rz.Zamowienie.IdPozycjiZamowienia == zamowieniePozycja.ID)
                              .ToList().FirstOrDefault();

                        if (realizacja != null)
                        {
                            // Overwrites the realized quantity with the sum from production
                            // orders, while the order numbers below are appended to whatever text
                            // the row already holds.
                            zamowieniePozycja.IloscZrealizowana = realizacja.SumaIloscWZleceniach;
                            zamowieniePozycja.RealizowaneWZleceniach +=
                                               string.Join(";", realizacja.RealizowaneWZleceniach);
                        }

                        // For example, IloscTowaru 10 against IloscZrealizowana 6 keeps the order;
                        // 10 against 10 does not. A position with no production orders keeps the
                        // value it already had in the dataset.
                        if (zamowieniePozycja.IloscTowaru > zamowieniePozycja.IloscZrealizowana)
                        {
                            czyDodac = true;
                        }
                    }

                    // When the global setting does not allow partial realization, any realization
                    // on any position of the order excludes it, whatever quantities remain.
                    if (!KonfigAplikacjiGlobalny.PobierzKonfig().UmozliwiajCzesciowaRealizacjeZamowien
                        && rzs.Count() > 0)
                    {
                        czyDodac = false;
                    }

                    // Checked after the position rows are updated, so the returned orders still
                    // carry the realization data.
                    if (pokazujWszystkie)
                    {
                        filtrOut.Add(zamowienie);
                        continue;
                    }

                    if (czyDodac)
                    {
                        // An order that appears in any plan is dropped, even if it still has
                        // unrealized quantity.
                        var pozycjeZamowieniaWPlanach = pozycjeWPlanach.Where(poz => poz.IdZamowienia == zamowienie.ID);

                        if (pozycjeZamowieniaWPlanach.Count() > 0)
                        {
                            czyDodac = false;
                        }
                        if (czyDodac)
                        {
                            filtrOut.Add(zamowienie);
                        }
                    }
                }
            }

            return filtrOut;
        }


        /// <summary>
        /// Opens and disposes its own session, so the result is a detached list of plain objects.
        /// Only production orders whose main product's TowId is in the given list and that
        /// reference both an order and a position are returned.
        /// </summary>
        public static List<ZamowieniaSerwis.RealizacjaZamowieniaZleceniem> PobierzRealizacjeZamowienZleceniami(List<int> idMagazynoweTowarow)
        {
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var realizacjeZamowieniaQuery = sesja.Query<XpoZlecenia>()
                                                        .Where(z => idMagazynoweTowarow.Contains(z.ProduktGlowny.TowId)
                                                                                      && z.IdZamowienia.HasValue && z.IdPozycjiZamowienia.HasValue)
                                                        .Select(z => new RealizacjaZamowieniaZleceniem()
                                                        {
                                                            IdZamowienia = z.IdZamowienia.Value,
                                                            IdPozycjiZamowienia = z.IdPozycjiZamowienia.Value,
                                                            IdZlecenia = z.Oid,
                                                            IloscZlecona = z.Ilosc
                                                        }
                                                        );

                return realizacjeZamowieniaQuery.ToList();
            }
        }

        /// <summary>
        /// Takes the supplier-orders switch from KonfigAplikacji, while the overload it calls reads
        /// its other settings from KonfigAplikacjiGlobalny.
        /// </summary>
        public static List<ZamowieniaRow> PobierzZamowienia(DateTime dataOd, DateTime dataDo, Session sesja, bool pobierzZakonczone)
        {
            KonfigAplikacji konfiguracja = KonfigAplikacji.PobierzKonfig();
            return PobierzZamowienia(dataOd, dataDo, sesja, pobierzZakonczone, konfiguracja.CzyWczytywacZamowieniaDoDostawcow);
        }


        /// <summary>
        /// Copies the Zatwierdzona flag from stored MagazynZamowienie documents onto matching
        /// dataset position rows. Orders or positions with no stored counterpart keep their current
        /// flag.
        /// </summary>
        public static void UstawZatwierdzeniePozycjiZamowien(List<ZamowieniaRow> listaZamowien)
        {
            var rozmiarPartycji = 1000;
            using (var _session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var idZamowien = listaZamowien.Select(z => z.ID).Distinct().ToList();
                // Every chunk scans the whole order list, but only orders whose id is in that
                // chunk find a match in listaPozycji.
                idZamowien.Partition(rozmiarPartycji).ToList().ForEach(zawezoneIdZamowien =>
                {
                    var listaPozycji = _session.Query<MagazynZamowienie>()
                                        .Where(mz => zawezoneIdZamowien.Contains(mz.IdZamowienia)).ToList();
                    foreach (var zamowieniaRow in listaZamowien)
                    {
                        var zap = listaPozycji.FirstOrDefault(z => z.IdZamowienia == zamowieniaRow.ID);
                        if (zap != null)
                        {
                            var pozycje = zamowieniaRow.GetZamowieniaPozycjeRows();
                            foreach (var pozycja in pozycje)
                            {
                                // Positions are matched by IdPozycjiDokumentu against the dataset
                                // position ID.
                                var pozycjaPopr = zap.Zamowienie.PozycjeDokumentu.FirstOrDefault(pd =>
                                    pd.IdPozycjiDokumentu == pozycja.ID);
                                if (pozycjaPopr != null)
                                    pozycja.Zatwierdzona = pozycjaPopr.Zatwierdzona;
                            }
                        }
                    }

                });
            }
        }

        /// <summary>
        /// pobierzZakonczone switches the status passed to the dataset query from Nowe to
        /// Realizowane and, further down, skips the realization filter.
        /// pobierzZamowieniaOdDostawcow picks supplier orders instead of client orders.
        /// </summary>
        public static List<ZamowieniaRow> PobierzZamowienia(DateTime dataOd, DateTime dataDo, Session sesja, bool pobierzZakonczone, bool pobierzZamowieniaOdDostawcow)
        {
            var status = StatusZamowienia.Nowe;

            if (pobierzZakonczone)
            {
                status = StatusZamowienia.Realizowane;
            }

            DatasetMagazyn dsMagazyn = null;
            if (pobierzZamowieniaOdDostawcow)
            {
                dsMagazyn = Db.Mag.KonkretnyMagazyn.PobierzZamowienia(Param.GetMainTypDokumentu(TypDokumentu.PZ), Param.GetMainTypDokumentu(TypDokumentu.DOK),
                                                                  TypZamowienia.Dostawca, status, !KonfigAplikacjiGlobalny.PobierzKonfig().OznaczajZamowieniaRealizowaneWMozarcie, dataOd, dataDo, null, true);
            }
            else
            {
                dsMagazyn = Db.Mag.KonkretnyMagazyn.PobierzZamowienia(Param.GetMainTypDokumentu(TypDokumentu.PZ), Param.GetMainTypDokumentu(TypDokumentu.DOK),
                                                                  TypZamowienia.Klienta, status, !KonfigAplikacjiGlobalny.PobierzKonfig().OznaczajZamowieniaRealizowaneWMozarcie, dataOd, dataDo, null, true);
            }

            // Filtering deletes rows, so it works on a copy and leaves dsMagazyn as loaded.
            var dsCopyDoFiltrow = (DatasetMagazyn)dsMagazyn.Copy();

            // DataTable.Select evaluates the configured filter expression; the ids it keeps are
            // the positions that survive.
            var zapytanieFiltrujace = dsCopyDoFiltrow.ZamowieniaPozycje.Select(KonfigAplikacjiGlobalny.PobierzKonfig().PozycjaZamowieniaFiltr);

            var idPozycji = zapytanieFiltrujace.OfType<ZamowieniaPozycjeRow>().Select(x => x.ID).ToList();

            for (int i = 0; dsCopyDoFiltrow.ZamowieniaPozycje.Count > i; i++)
            {
                if (!idPozycji.Contains(dsCopyDoFiltrow.ZamowieniaPozycje[i].ID))
                {
                    // AcceptChanges removes the deleted row from the table at once, shifting later
                    // rows down by one, so i is stepped back to re-read the same index.
                    dsCopyDoFiltrow.ZamowieniaPozycje[i].Delete();
                    dsCopyDoFiltrow.AcceptChanges();
                    i--;
                }
            }

            // An empty filter setting means all order rows are taken.
            var zamowienia = string.IsNullOrEmpty(KonfigAplikacjiGlobalny.PobierzKonfig().ZamowieniaFiltr) ? dsCopyDoFiltrow.Zamowienia.Select() : dsCopyDoFiltrow.Zamowienia.Select(KonfigAplikacjiGlobalny.PobierzKonfig().ZamowieniaFiltr);

            List<ZamowieniaRow> listaZamowien = new List<ZamowieniaRow>();

            if (!pobierzZakonczone)
            {
                // Only unfinished orders are checked against production orders and plans.
                listaZamowien = OdfiltrujRealizowaneZamowienia(zamowienia.Cast<ZamowieniaRow>(), sesja);
            }
            else
            {
                listaZamowien = zamowienia.Cast<ZamowieniaRow>().ToList();
            }

            // Runs in both branches, so an order whose positions were all removed by the position
            // filter never reaches the caller.
            listaZamowien = OdfiltrujZamowieniaBezPozycji(listaZamowien, dsCopyDoFiltrow);

            return listaZamowien;
        }

        /// <summary>
        /// Turns each position of the given orders into a PozycjaWybranegoZamowienia. Positions
        /// whose product is not found, or has no Towar, are skipped. When argCzyTowary is false,
        /// only products with TypSkladnika "P" are kept.
        /// </summary>
        public static List<PozycjaWybranegoZamowienia> MapujZamowieniaNaPozycje(IEnumerable<Alrizo.Types.DatasetMagazyn.ZamowieniaRow> wybraneZamowienia, Session sesja, bool argCzyTowary)
        {
            List<PozycjaWybranegoZamowienia> listaPozycji = new List<PozycjaWybranegoZamowienia>();

            foreach (Alrizo.Types.DatasetMagazyn.ZamowieniaRow zamowienieRow in wybraneZamowienia)
            {
                foreach (ZamowieniaPozycjeRow pozycja in zamowienieRow.GetZamowieniaPozycjeRows())
                {
                    XpoTowView xpoTow = sesja.GetObjectByKey<XpoTowView>(pozycja.IdTowaru);
                    if (xpoTow != null && xpoTow.Towar != null)
                    {
                        if (argCzyTowary || xpoTow.Towar.TypSkladnika == "P")
                        {
                            PozycjaWybranegoZamowienia poz = new PozycjaWybranegoZamowienia();
                            poz.Ilosc = pozycja.IloscTowaru;
                            poz.Towar = xpoTow.Towar;
                            poz.IdZamowienia = zamowienieRow.ID;
                            poz.NumerZamowienia = zamowienieRow.Numer;
                            poz.IdPozycjiZamowienia = pozycja.ID;
                            poz.SymbolKlient = zamowienieRow.Kontrahent;
                            // Order and position descriptions are joined with no separator; a null
                            // one counts as empty.
                            poz.Opis = (zamowienieRow.Opis ?? string.Empty) + (pozycja.Opis ?? string.Empty);
                            poz.Jednostka = xpoTow.Towar.Jednostka;

                            listaPozycji.Add(poz);
                        }
                    }
                }
            }

            return listaPozycji;
        }

        /// <summary>
        /// True as soon as any production order refers to the order, regardless of position or
        /// quantity.
        /// </summary>
        public static bool CzyZamowienieJestRealizowane(Session sesja, int idZamowienia)
        {
            return sesja.Query<XpoZlecenia>().Any(x => x.IdZamowienia == idZamowienia);
        }

        /// <summary>
        /// Same check narrowed to one position of the order.
        /// </summary>
        public static bool CzyPozycjaZamowieniaJestRealizowana(Session sesja, int idZamowienia, int idPozycji)
        {
            return sesja.Query<XpoZlecenia>().Any(x => x.IdZamowienia == idZamowienia && x.IdPozycjiZamowienia == idPozycji);
        }

        private static List<ZamowieniaRow> OdfiltrujZamowieniaBezPozycji(List<Alrizo.Types.DatasetMagazyn.ZamowieniaRow> listaNowychZamowien, DatasetMagazyn dsMagazyn)
        {
            // Counts child rows through the "ZamowieniaPozycjeZamowien" relation of the filtered
            // copy, so positions deleted there do not count.
            var result = listaNowychZamowien.Where(x => x.GetChildRows(dsMagazyn.Relations["ZamowieniaPozycjeZamowien"]).Length > 0).ToList();

            return result;
        }
    }
}
