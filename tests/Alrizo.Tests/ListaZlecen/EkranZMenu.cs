using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.ListaZlecen
{
    /// <summary>A screen of the main menu that opens as a dialog (it closes by its button's DialogResult).</summary>
    public static class EkranZMenu
    {
        /// <summary>
        /// Clicks the main menu's item of the screen and runs akcja on the dialog while it is up (from a timer in its
        /// modal loop); a dialog still up after it is closed.
        /// </summary>
        public static void Otworz<T>(MainForm okno, string typ, Action<T> akcja) where T : Form
        {
            T dialog = null;
            Exception blad = null;
            var zegar = new Timer { Interval = 50 };
            zegar.Tick += (s, e) =>
            {
                dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog == null) return;
                zegar.Stop();
                try { akcja(dialog); }
                catch (Exception ex) { blad = ex; }
                if (!dialog.IsDisposed && dialog.Visible) dialog.Close();
            };
            zegar.Start();
            try { okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == typ).PerformClick(); }
            finally { zegar.Dispose(); }
            if (blad != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(blad).Throw();
            Assert.NotNull(dialog);
        }
    }
}
