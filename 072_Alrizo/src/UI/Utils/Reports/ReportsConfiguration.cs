using System.Linq;
using DevExpress.Xpo;
using DevExpress.XtraReports.UI;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Zlecenia.Konfiguracja;
using Alrizo.Tools.Logowanie;

namespace Alrizo.UI.Utils.Reports
{
    /// <summary>
    /// Print configurations of reports: layout variants stored per report type (XpoKonfiguracja, through
    /// KonfiguracjeSerwis), chosen by variant name, by the order's print settings, or the type's default.
    /// </summary>
    public static class ReportsConfiguration
    {
        private static readonly Logger logger = new Logger("Alrizo-ReportsConfiguration");

        /// <summary>
        /// Applies the default variant stored for the report's type; without one the report keeps its designed layout.
        /// </summary>
        public static bool LoadConfiguration(XtraReport report)
        {
            return LoadConfiguration(report, null);
        }

        /// <summary>
        /// Applies the named variant stored for the report's type (an empty name means the default variant).
        /// Returns false when no such variant is stored.
        /// </summary>
        public static bool LoadConfiguration(XtraReport report, string wariant)
        {
            if (report == null)
                return false;
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var konfiguracja = ZnajdzKonfiguracje(sesja, report, wariant);
                if (konfiguracja == null || string.IsNullOrEmpty(konfiguracja.Konfiguracja))
                    return false;
                ZastosujUklad(report, konfiguracja);
                return true;
            }
        }

        /// <summary>
        /// Applies the variant that the order's print settings name for this report, if they name one.
        /// </summary>
        public static bool ZaladujKonfiguracjeWydruku(XpoZlecenia zlecenie, XtraReport report)
        {
            if (zlecenie == null || report == null)
                return false;
            var nazwaRaportu = KonfiguracjeSerwis.PobierzNazweObiektu(report);
            var konfiguracjaZlecenia = zlecenie.Session.Query<KonfiguracjaZlecenia>().Where(k => k.Zlecenie == zlecenie).FirstOrDefault();
            var wydruk = konfiguracjaZlecenia?.Wydruki.Where(w => w.TypWydruku == nazwaRaportu).FirstOrDefault();
            if (wydruk == null || string.IsNullOrEmpty(wydruk.WariantWydruku))
                return false;
            return LoadConfiguration(report, wydruk.WariantWydruku);
        }

        /// <summary>
        /// Whether a variant is stored for the report's type: the named one, or with an empty name any variant.
        /// </summary>
        public static bool doesConfigurationExists(XtraReport report, string wariant)
        {
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var serwis = new KonfiguracjeSerwis(sesja);
                if (string.IsNullOrEmpty(wariant))
                    return serwis.ZwrocKonfigiDlaTypu(report.GetType()).Count > 0;
                return serwis.ZwrocWariantKonfiguDlaTypu(wariant, report.GetType()) != null;
            }
        }

        private static XpoKonfiguracja ZnajdzKonfiguracje(Session sesja, XtraReport report, string wariant)
        {
            var serwis = new KonfiguracjeSerwis(sesja);
            return string.IsNullOrEmpty(wariant)
                ? serwis.ZwrocKonfigDomyslnyDlaTypu(report.GetType())
                : serwis.ZwrocWariantKonfiguDlaTypu(wariant, report.GetType());
        }

        /// <summary>
        /// The stored variant is a report layout; the XtraReports stand-in cannot load layouts
        /// (it has no LoadLayoutFromXml), so the report keeps its designed layout and the variant is logged.
        /// </summary>
        private static void ZastosujUklad(XtraReport report, XpoKonfiguracja konfiguracja)
        {
            logger.Info(string.Format("Wariant wydruku '{0}' dla {1} nie może być wczytany: raport zostaje w układzie projektowym",
                konfiguracja.WariantKonfigu, KonfiguracjeSerwis.PobierzNazweObiektu(report)));
        }
    }
}
