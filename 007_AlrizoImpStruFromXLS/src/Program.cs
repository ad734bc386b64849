using System;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

namespace Alrizo.ImpStruFromXLS;

internal static class Program
{
    /// <summary>
    /// COM Interop with Excel and the Windows Forms dialogs need a single-threaded apartment.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        // The import works through Db.Mag and XPO's default session: open them as the desktop program does
        // (the warehouse module comes from the plug-in configuration; a failure ends with its message), then refresh the
        // program's goods view from the warehouse system, where the import looks its codes up.
        try
        {
            Db.Init(0, false, true);
            new Alrizo.PluginManagement.Services.IocSystemConfigurationService().ConfigureObjectFactory("Alrizo");
            if (!Db.Login(false, System.Configuration.ConfigurationManager.AppSettings["operatorNazwa"], System.Configuration.ConfigurationManager.AppSettings["operatorHaslo"])) return;
            Db.CheckTow();
        }
        catch (Exception ex)
        {
            XtraMessageBox.Show(ex.Message);
            return;
        }
        Application.Run(new MainForm());
    }
}
