using System;
using System.Windows.Forms;

namespace Generator
{
    internal static class Program
    {
        /// <summary>The class generator's window: extra fields of a class and the library generated from them.</summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new Forms.NowePola());
        }
    }
}
