/*
 * Builds DevExpress work-card reports for production orders. Every entry point puts its order or
 * orders into an XPEmptyCollection and passes that collection to a PrzygotujKarta_Pracy overload.
 * The Karta_Pracy methods show a modal preview and then dispose the report. The Przygotuj methods
 * render the report with CreateDocument and return it, so the caller owns it and must dispose it.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using Alrizo.Tools.Logowanie;

namespace Alrizo
{
	public partial class RapDruk //NieZmieniajTejLinii
	{
		Tools.Logowanie.Logger logger = new Logger("Alrizo-RapDruk");

		#region RapDruk - niepotrzebne odwołania do obiektow
		/// <summary>        
		/// Generowanie Raportu KartaPracy
		/// </summary>
		public void Karta_Pracy(int nr_ra, string data, string kod_kr, string na_dz, string nr_zl, string nz_me, string op_me, string il_szt,
			string data_w, string nz_el, string il, string pr_wy, Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne argZlec)
		{
			// A single order goes through the overload below, which also loads the print
			// configuration for that order.
			var report = PrzygotujKarta_Pracy(nr_ra, data, kod_kr, na_dz, nr_zl, nz_me, op_me, il_szt,
			data_w, nz_el, il, pr_wy, argZlec);
			AppTools.MyMsgBox.Wait();
			if (report != null)
			{
				// ShowPreviewDialog blocks until the preview closes, so Dispose on the next line
				// runs only after the user is done.
				report.ShowPreviewDialog();
				report.Dispose();
			}
		}
		public void Karta_Pracy_Zbiorcza(int nr_ra, string data, string kod_kr, string na_dz, string nr_zl, string nz_me, string op_me, string il_szt,
			string data_w, string pr_wy, Baza.XPEmptyCollection collZlec)
		{
			var report = Przygotuj_Karte_Pracy_Zbiorcza(nr_ra, data, kod_kr, na_dz, nr_zl, nz_me, op_me, il_szt,
			data_w, pr_wy, collZlec);
			if (report != null)
			{
				report.ShowPreviewDialog();
				report.Dispose();
			}
		}

		public XtraReport Przygotuj_Karte_Pracy_Zbiorcza(int nr_ra, string data, string kod_kr, string na_dz, string nr_zl, string nz_me, string op_me, string il_szt,
			string data_w, string pr_wy, Baza.XPEmptyCollection collZlec)
		{
			// The aggregate card passes empty strings for nz_el and il because those values
			// describe one order.
			XtraReport report = PrzygotujKarta_Pracy(nr_ra, data, kod_kr, na_dz, nr_zl, nz_me, op_me, il_szt,
			data_w, "", "", pr_wy, collZlec);
			if (report != null)
			{
				report.CreateDocument();
			}
			return report;
		}
		public XtraReport Przygotuj_Karte_Pracy_Zbiorcza(int nr_ra, string data, string kod_kr, string na_dz, string nr_zl, string nz_me, string op_me, string il_szt,
			string data_w, string pr_wy, List<Baza.Tabele.XpoZleceniaProdukcyjne> zlecList, string wariantKonfigu = null)
		{
			// The collection takes the first order's Session, so every order in the list must
			// belong to that session. First() throws on an empty list.
			var collZlec = new Baza.XPEmptyCollection(zlecList.First().Session, typeof(Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne));
			foreach (var zlec in zlecList)
			{
				collZlec.Add(zlec);
			}
			XtraReport report = PrzygotujKarta_Pracy(nr_ra, data, kod_kr, na_dz, nr_zl, nz_me, op_me, il_szt,
			data_w, "", "", pr_wy, collZlec, wariantKonfigu);
			if (report != null)
			{
				report.CreateDocument();
			}
			return report;
		}
		#endregion

		#region PrzygotujKarta_Pracy
		public XtraReport PrzygotujKarta_Pracy(int nr_ra, string data, string kod_kr, string na_dz, string nr_zl, string nz_me, string op_me, string il_szt,
			string data_w, string nz_el, string il, string pr_wy, Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne argZlec, string wariantKonfigu = null)
		{
			var collZlec = new Baza.XPEmptyCollection(argZlec.Session, typeof(Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne));
			collZlec.Add(argZlec);

			var report = PrzygotujKarta_Pracy(nr_ra, data, kod_kr, na_dz, nr_zl, nz_me, op_me, il_szt,
			data_w, nz_el, il, pr_wy, collZlec, wariantKonfigu);

			// Print configuration is applied after the report is built and is keyed by
			// argZlec.Zlecenie. The aggregate overloads above do not apply it.
			UI.Utils.Reports.ReportsConfiguration.ZaladujKonfiguracjeWydruku(argZlec.Zlecenie, report);
			return report;
		}
		#endregion
	}
}
