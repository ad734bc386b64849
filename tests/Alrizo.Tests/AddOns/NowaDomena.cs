using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Microsoft.CSharp;

namespace Alrizo.Tests.AddOns
{
    /// <summary>
    /// Runs a short program, compiled against the desktop program's build, in an application domain based in that
    /// build's folder, as a process of the program would run: the plug-in configuration is read by scanning every
    /// assembly of the domain, and the test process (this test library too) holds assemblies that Mono cannot load
    /// whole, such as the nexo connector with its WPF window. The program leaves its answer in the domain's data
    /// "wynik".
    /// </summary>
    internal static class NowaDomena
    {
        static readonly string[] Biblioteki =
        {
            "Alrizo.exe", "Alrizo.Baza.dll", "Alrizo.Types.dll", "Alrizo.PluginManagement.dll", "DevExpress.Xpo.dll", "DevExpress.Data.dll", "DevExpress.XtraEditors.dll"
        };

        /// <param name="biblioteki">further libraries of the build that the program names</param>
        public static string Uruchom(string zrodlo, params string[] biblioteki)
        {
            return UruchomW(KatalogProgramu(), zrodlo, biblioteki);
        }

        /// <summary>As <see cref="Uruchom"/>, in another build folder that holds the program (an add-on's).</summary>
        public static string UruchomW(string katalog, string zrodlo, params string[] biblioteki)
        {
            var program = Path.Combine(Path.GetTempPath(), "AddOns4_" + Guid.NewGuid().ToString("N") + ".exe");
            var ustawienia = new CompilerParameters(Biblioteki.Concat(biblioteki).Select(b => Path.Combine(katalog, b))
                .Concat(new[] { "System.dll", "System.Core.dll", "System.Windows.Forms.dll", "System.Data.dll", "System.Xml.dll", "Microsoft.CSharp.dll" }).ToArray(), program)
            { GenerateExecutable = true };
            var wynik = new CSharpCodeProvider().CompileAssemblyFromSource(ustawienia, zrodlo);
            if (wynik.Errors.HasErrors)
                throw new InvalidOperationException(string.Join("\n", wynik.Errors.Cast<CompilerError>().Select(e => e.ToString())));

            var domena = AppDomain.CreateDomain("AddOns4", null,
                new AppDomainSetup { ApplicationBase = katalog, ConfigurationFile = Path.Combine(katalog, "Alrizo.exe.config") });
            try
            {
                domena.ExecuteAssembly(program);
                return (string)domena.GetData("wynik");
            }
            finally
            {
                AppDomain.Unload(domena);
                File.Delete(program);
            }
        }

        /// <summary>The folder of the desktop program's build (045), of the configuration these tests were built in.</summary>
        public static string KatalogProgramu()
        {
            // the runner loads a shadow copy of this library: the folder it was built in is that of its code base
            var testy = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(NowaDomena).Assembly.CodeBase).LocalPath));
            var korzen = testy.Parent.Parent.Parent.Parent.Parent.FullName;
            return Path.Combine(korzen, "045_Alrizo", "bin", testy.Parent.Name, testy.Name);
        }
    }
}
