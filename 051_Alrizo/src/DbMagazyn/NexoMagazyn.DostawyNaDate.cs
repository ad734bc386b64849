/*
 * Lists the stock batches still on hand for the given products, drawn from two receipt document
 * sets that are merged into one query. The query narrows by warehouse and product, then expands
 * each matching line into its batches and computes what remains of each. It keeps batches with
 * stock left, optionally filtered by batch number and entry date. Nothing is read until the loop
 * copies each row into a Dostawa.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Types;
using Alrizo.Types.Modele.Stany;
using InsERT.Moria.Sfera;
using InsERT.Moria.ModelDanych;

namespace Alrizo.DbMagazyn {
	public partial class NexoMagazyn : IMagazyn, IDisposable {

		public List<Dostawa> PobierzDostawyDlaTowarow(int[] idTowarow, string kodDostawy, List<int> magazyny, DateTime? data) {
			var przyjeciaZewnetrzneQuery = ((InsERT.Mox.ObiektyBiznesowe.IDane<DokumentPZ>)Sfera.PodajObiektTypu<InsERT.Moria.Dokumenty.Logistyka.IPrzyjeciaZewnetrzne>().Dane).Wszystkie()
				.Select(d => d as Dokument);

			var przychodyWewnetrzneQuery = ((InsERT.Mox.ObiektyBiznesowe.IDane<DokumentPW>)Sfera.PodajObiektTypu<InsERT.Moria.Dokumenty.Logistyka.IPrzychodyWewnetrzne>().Dane).Wszystkie()
				.Select(d => d as Dokument);

			// Union combines both document types into one sequence of the shared Dokument base
			// type.
			var dokQuery = przyjeciaZewnetrzneQuery.Union(przychodyWewnetrzneQuery);

			// A null or empty warehouse list applies no warehouse filter, so documents from every
			// warehouse are kept.
			if(magazyny != null && magazyny.Count > 0) {
				// Once a filter is given, documents with no warehouse set are excluded.
				dokQuery = dokQuery.Where(d => d.MagazynId.HasValue && magazyny.Contains(d.MagazynId.Value));
			}

			var pozycjeQuery = dokQuery.SelectMany(dok => dok.Pozycje).Where(d => idTowarow.Contains(d.AsortymentAktualny.Id));

			// Remaining quantity is the batch's receipts into the document's own warehouse minus
			// its issues from that same warehouse. The Count() == 0 guards yield 0 instead of a
			// null Sum when a batch has no movements. Example: receipts 10 and 5, issues 12, gives
			// 3.
			var joinQuery = pozycjeQuery.SelectMany(poz => poz.Przyjecie.Partie, (p, partia) => new {
				Partia = partia,
				Id = partia.Id,
				Ilosc = partia.Ilosc,
				Kod = partia.Numer,
				Komentarz = partia.Komentarz,
				DataDostawy = p.Dokument.DataWprowadzenia,
				Dokument = p.Dokument.NumerWewnetrzny.PelnaSygnatura,
				IdTowaru = p.AsortymentAktualnyId,
				MagazynId = p.Dokument.MagazynId,
				Symbol = p.AsortymentAktualny.Symbol,
				Nazwa = p.AsortymentAktualny.Nazwa,
				IloscPozostala =
				(partia.Przychody.Count(mv => mv.Magazyn.Id == p.Dokument.MagazynId.Value) == 0 ? 0 :
					partia.Przychody.Where(mv => mv.Magazyn.Id == p.Dokument.MagazynId.Value).Sum(r => (decimal)r.Ilosc)) -
						(partia.Rozchody.Count(mv => mv.Magazyn.Id == p.Dokument.MagazynId.Value) == 0 ? 0 :
							partia.Rozchody.Where(mv => mv.Magazyn.Id == p.Dokument.MagazynId.Value).Sum(r => (decimal)r.Ilosc))
			});

			// Drops batches whose remaining quantity is zero or below, such as fully issued ones.
			var partieQuery = joinQuery.Where(p => p.IloscPozostala > 0);

			// A null or empty delivery code skips this filter.
			if(!string.IsNullOrEmpty(kodDostawy)) {
				partieQuery = partieQuery.Where(p => p.Kod == kodDostawy);
			}
			if (data.HasValue) {
				// The cutoff is inclusive, so a delivery entered exactly at data is kept.
				partieQuery = partieQuery.Where(p => p.DataDostawy <= data.Value);
			}
			var lista = new List<Dostawa>();
			// The composed query runs here, on first enumeration.
			foreach(var p in partieQuery) {
				Dostawa d = new Dostawa();
				d.IdDostawy = p.Id;
				d.NrDokumentu = p.Dokument;
				d.IdMagazynoweTowaru = p.IdTowaru.Value;
				d.IdMagazynu = p.MagazynId.Value;
				d.KodDostawy = p.Kod;
				d.Ilosc = p.Ilosc;
				d.IloscPozostala = p.IloscPozostala;
				d.DataDostawy = p.DataDostawy;
				lista.Add(d);
			}
			return lista;
		}

	}
}
