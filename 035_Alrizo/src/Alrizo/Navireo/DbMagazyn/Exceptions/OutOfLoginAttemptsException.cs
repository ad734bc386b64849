using System;

namespace Alrizo.Navireo.DbMagazyn.Exceptions
{
    /// <summary>
    /// Wyczerpane próby logowania operatora do Navireo (logowanie interaktywne daje trzy).
    /// </summary>
    public class OutOfLoginAttemptsException : Exception
    {
        public OutOfLoginAttemptsException()
            : base("Wyczerpano liczbę prób logowania do Navireo")
        {
        }

        public OutOfLoginAttemptsException(string message) : base(message) { }

        public OutOfLoginAttemptsException(string message, Exception innerException) : base(message, innerException) { }
    }
}
