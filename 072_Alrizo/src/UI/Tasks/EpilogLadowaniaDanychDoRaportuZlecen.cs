/*
 * Runs a snippet of code taken from the global application configuration against the loaded report
 * rows and production orders, so the report data can be adjusted without changing the program;
 * when no snippet is configured, nothing happens.
 */
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.DynamicznaKompilacja;
using Alrizo.UI.Modele.RaportyZlecen;
using System;
using System.Collections.Generic;

namespace Alrizo.UI.Tasks
{
    /// <summary>
    /// klasa opisuje modyfikację danych załadowanych do raportu dla tabeli ZleceniaProdukcyjne
    /// </summary>
    public class EpilogLadowaniaDanychDoRaportuZlecen
    {
        /// <summary>
        /// Virtual, so a subclass can replace or extend this step.
        /// </summary>
        public virtual void Wykonaj(List<ZlecenieRaport> daneRaportu, List<XpoZleceniaProdukcyjne> listaZlecenProdukcyjnych)
        {
            Boolean czyKodModyfikacjiIstnieje = (    !string.IsNullOrEmpty(KonfigAplikacjiGlobalny.PobierzKonfig().KodPrzygotowaniaRaportu)    );
            // A null or empty snippet means the report is left as loaded.
            if (! czyKodModyfikacjiIstnieje) { return; }

            DynamicznaFunkcjaOpis funkcjaDlaWykonaniaPrzygotowania = new DynamicznaFunkcjaOpis();
            DynamicznaFunkcjaOpis.UstawStandardowePrzestrzenieNazwIBiblioteki(funkcjaDlaWykonaniaPrzygotowania);

            funkcjaDlaWykonaniaPrzygotowania.OpisyParametrowFunkcji = new ParametrFunkcjiOpis[]
                {new ParametrFunkcjiOpis(typeof(List<ZlecenieRaport>), "daneRaportu"),
                    new ParametrFunkcjiOpis(typeof(List<XpoZleceniaProdukcyjne>), "listaZlecenProdukcyjnych")};
            funkcjaDlaWykonaniaPrzygotowania.KodCialaFunkcji = KonfigAplikacjiGlobalny.PobierzKonfig().KodPrzygotowaniaRaportu;

            funkcjaDlaWykonaniaPrzygotowania.WartosciParametrow = new object[] { daneRaportu, listaZlecenProdukcyjnych };

            // Any change the snippet makes to the passed lists is seen by the caller.
            funkcjaDlaWykonaniaPrzygotowania.wykonajFunkcje();
        }
    }
}
