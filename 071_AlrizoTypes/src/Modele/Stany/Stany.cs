using System;
using System.Collections.Generic;
using System.Data;

namespace Alrizo.Types.Modele.Stany
{
    /// <summary>
    /// A delivery (batch) of goods in a warehouse.
    /// </summary>
    public class Dostawa
    {
        public Dostawa()
        {
        }

        /// <summary>
        /// From a row of the warehouse system's delivery query (columns IdDostawy, IdTowaru,
        /// IdMagazynu, NrDokumentu, SymbolKontrahent, KodDostawy, DataDostawy, TerminPrzydatnosci,
        /// IloscNaMag, Pozostalo); a missing column or NULL leaves the default.
        /// </summary>
        public Dostawa(DataRow wiersz)
        {
            IdDostawy = WierszDanych.Int(wiersz, "IdDostawy");
            IdMagazynoweTowaru = WierszDanych.Int(wiersz, "IdTowaru");
            IdMagazynu = WierszDanych.Int(wiersz, "IdMagazynu");
            NrDokumentu = WierszDanych.Tekst(wiersz, "NrDokumentu");
            Kontrahent = WierszDanych.Tekst(wiersz, "SymbolKontrahent");
            KodDostawy = WierszDanych.Tekst(wiersz, "KodDostawy");
            DataDostawy = WierszDanych.Data(wiersz, "DataDostawy");
            TerminPrzydatnosci = WierszDanych.Data(wiersz, "TerminPrzydatnosci");
            Ilosc = WierszDanych.Liczba(wiersz, "IloscNaMag");
            IloscPozostala = WierszDanych.Liczba(wiersz, "Pozostalo");
        }

        public int IdDostawy { get; set; }
        public int IdMagazynoweTowaru { get; set; }
        public int IdMagazynu { get; set; }
        public string KodDostawy { get; set; }
        public string NrDokumentu { get; set; }
        /// <summary>
        /// Symbol of the contractor on the delivery's document.
        /// </summary>
        public string Kontrahent { get; set; }
        public DateTime? DataDostawy { get; set; }
        public DateTime? TerminPrzydatnosci { get; set; }
        public decimal Ilosc { get; set; }
        public decimal IloscPozostala { get; set; }
        /// <summary>
        /// The part of the delivery already given out by the program in the current calculation.
        /// </summary>
        public decimal IloscZadysponowana { get; set; }
    }

    /// <summary>
    /// Stock and reservations of one item in one warehouse.
    /// </summary>
    public class StanMagazynowyTowaru
    {
        public StanMagazynowyTowaru()
        {
        }

        public StanMagazynowyTowaru(StanMagazynowyTowaru stan)
        {
            IdTowaruWSystemiMagazynowym = stan.IdTowaruWSystemiMagazynowym;
            IdMagazynu = stan.IdMagazynu;
            Stan = stan.Stan;
            Rezerwacje = stan.Rezerwacje;
        }

        public int IdTowaruWSystemiMagazynowym { get; set; }
        public int IdMagazynu { get; set; }
        public decimal Stan { get; set; }
        public decimal? Rezerwacje { get; set; }
    }

    /// <summary>
    /// Quantities of one item on open orders: Zd to suppliers, Zo from customers, ZlecRez reserved for production orders.
    /// </summary>
    public class StanZamowien
    {
        public int IdTowaruWSystemiMagazynowym { get; set; }
        public decimal Zd { get; set; }
        public decimal Zo { get; set; }
        public decimal ZlecRez { get; set; }
        public List<RezerwacjaMagazynowaTowaru> RezerwacjePerMagazyn { get; set; } = new List<RezerwacjaMagazynowaTowaru>();
    }

    /// <summary>
    /// The reserved quantity of one item in one warehouse.
    /// </summary>
    public class RezerwacjaMagazynowaTowaru
    {
        public int IdTowaruWSystemiMagazynowym { get; set; }
        public int IdMagazynu { get; set; }
        public decimal Rezerwacja { get; set; }
    }

    /// <summary>
    /// One movement of goods in or out of a warehouse.
    /// </summary>
    public class RuchTowaru
    {
        public RuchTowaru()
        {
        }

        /// <summary>
        /// From a row of the warehouse system's movement query; CzyPrzychod is 1 for a receipt.
        /// </summary>
        public RuchTowaru(DataRow wiersz)
        {
            NrDokumentu = WierszDanych.Tekst(wiersz, "NrDokumentu");
            IdDokumentu = WierszDanych.Int(wiersz, "IdDokumentu");
            IdPozycji = WierszDanych.Int(wiersz, "IdPozycji");
            CzyPrzychod = WierszDanych.Int(wiersz, "CzyPrzychod") == 1;
            IdTowaru = WierszDanych.Int(wiersz, "IdTowaru");
            IdMagazynu = WierszDanych.Int(wiersz, "IdMagazynu");
            Data = WierszDanych.Data(wiersz, "Data");
            Ilosc = WierszDanych.Liczba(wiersz, "Ilosc");
        }

        public string NrDokumentu { get; set; }
        public int IdDokumentu { get; set; }
        public int IdPozycji { get; set; }
        public bool CzyPrzychod { get; set; }
        public int IdTowaru { get; set; }
        public int IdMagazynu { get; set; }
        public DateTime? Data { get; set; }
        public decimal Ilosc { get; set; }
    }

    /// <summary>
    /// Reads the columns of a query row; a column the query lacks, or a NULL, gives the default.
    /// </summary>
    internal static class WierszDanych
    {
        private static object Wartosc(DataRow wiersz, string kolumna)
        {
            if (!wiersz.Table.Columns.Contains(kolumna) || wiersz.IsNull(kolumna))
                return null;
            return wiersz[kolumna];
        }

        public static int Int(DataRow wiersz, string kolumna)
        {
            var wartosc = Wartosc(wiersz, kolumna);
            return wartosc == null ? 0 : Convert.ToInt32(wartosc);
        }

        public static decimal Liczba(DataRow wiersz, string kolumna)
        {
            var wartosc = Wartosc(wiersz, kolumna);
            return wartosc == null ? 0m : Convert.ToDecimal(wartosc);
        }

        public static string Tekst(DataRow wiersz, string kolumna)
        {
            var wartosc = Wartosc(wiersz, kolumna);
            return wartosc == null ? null : Convert.ToString(wartosc).Trim();
        }

        public static DateTime? Data(DataRow wiersz, string kolumna)
        {
            var wartosc = Wartosc(wiersz, kolumna);
            return wartosc == null ? (DateTime?)null : Convert.ToDateTime(wartosc);
        }
    }
}
