namespace Alrizo
{
    /// <summary>
    /// Wzorce wydruku karty zlecenia do wyboru w konfiguracji (KonfigAplikacjiGlobalny.WzorzecWydrukuKartyZlecenia);
    /// wartości to numery wzorców, które rozróżnia RapDruk.Karta_Zlecenia (072), nazwy - raporty tych wzorców.
    /// </summary>
    public enum WzorceWydrukuKartyZlecenia
    {
        XtraRe15 = 15,
        XtraRe18 = 18,
        XtraRe22 = 22,
        XtraRe23 = 23,
        Raport24 = 24,
        ModelMaking = 26,
        RaportDlaZlecen = 28
    }
}
