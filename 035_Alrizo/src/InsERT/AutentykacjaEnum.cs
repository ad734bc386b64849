using System.Runtime.InteropServices;

namespace InsERT
{
    public enum AutentykacjaEnum
    {
        /// <summary>
        /// Values are implicit, 0 and 1 in declaration order; reordering changes the numbers sent
        /// through COM.
        /// </summary>
        gtaAutentykacjaMieszana,
        gtaAutentykacjaWindows,
        // Navireo's names of the same two values
        autSQL = gtaAutentykacjaMieszana,
        autWindows = gtaAutentykacjaWindows
    }
}
