using System;

namespace Alrizo.Baza.Wyjatki
{
    /// <summary>
    /// System magazynowy odmówił logowania, bo wszystkie stanowiska jego licencji są zajęte;
    /// komunikat i błąd źródłowy pochodzą z systemu magazynowego.
    /// </summary>
    public class PrzekroczonyLimitLinencjiDlaMagazynuException : Exception
    {
        public PrzekroczonyLimitLinencjiDlaMagazynuException(string message, Exception innerException) : base(message, innerException) { }
    }
}
