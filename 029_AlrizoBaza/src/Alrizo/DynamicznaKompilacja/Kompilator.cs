/*
 * Compiles a caller-supplied C# class body at runtime and returns an instance of the resulting
 * type. generujKod puts the using directives first, then wraps the body in a public class with a
 * GUID-based name. It builds the reference list from the given libraries, swapping in an Interop
 * assembly according to Db.Mag.MagSysName. The compiler looks for references in the executing
 * assembly's directory and its optional libs and magazynBiblioteki subfolders. All compiler errors
 * are joined into a single BladKompilacji.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.IO;
using Alrizo.Tools.Logowanie;
using Alrizo.Baza;
using Alrizo.Types;
using DevExpress.Utils.Extensions;

namespace Alrizo.DynamicznaKompilacja
{
    public class BladKompilacji: Exception
    {
        public BladKompilacji(string message)
            : base(message)
        {
        }
        public BladKompilacji(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public BladKompilacji()
        {
        }
        /// <summary>
        /// Serialization constructor, used when the exception is deserialized.
        /// </summary>
        public BladKompilacji(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
    }

    public class Kompilator
    {
        private static Logger logger = new Logger("Kompilator");

        /// <summary>
        /// kodFunkcji must hold only class members, since it is pasted between the class braces.
        /// przestrzenieNazw may be null, but biblioteki may not, because ToList is called on it.
        /// </summary>
        public static object generujKod(string kodFunkcji, string[] przestrzenieNazw, string[] biblioteki)
        {

            StringBuilder sb = new StringBuilder();

            Guid obiektGuid = Guid.NewGuid();


            if (przestrzenieNazw != null)
            {
                foreach (var nazwa in przestrzenieNazw)
                {
                    sb.Append("using " + nazwa + ";\n");

                }
            }

            // Removing the dashes keeps the name a valid identifier, and the fresh GUID gives each
            // call its own type. For example, a GUID of 1a2b-3c4d gives ObiektDynamiczny1a2b3c4d.
            string nazwaKlasy = string.Format("ObiektDynamiczny{0}", obiektGuid.ToString().Replace("-", ""));

            sb.Append(string.Format(" public class {0} ", nazwaKlasy) + "\n");
            sb.Append(" { \n");
            sb.Append(kodFunkcji);
            sb.Append(" } \n");

            List<string> libs = biblioteki.ToList();


            if (Db.Mag.MagSysName== SystemMagazynowy.SzybkiMagazyn || Db.Mag.MagSysName == SystemMagazynowy.PrawdziwyMagazyn)
            {
                string insertStr = "Interop.InsERT";
                string insertStr4 = "Interop.InsERT4";

                // Drops every caller reference whose path contains either name, so only the
                // assembly resolved below is referenced.
                libs.RemoveAll(lib => lib.Contains(insertStr4) || lib.Contains(insertStr));
                var insertLoaded = false;
                // The plain InsERT name is tried first, and its failure is only logged so that the
                // InsERT4 fallback can still run.
                try
                {
                    var insert = Assembly.Load(insertStr);
                    libs.Add(insert.Location);
                    insertLoaded = true;
                }
                catch (Exception ex)
                {
                    logger.Error(ex.ToString());
                      
                }
                if (!insertLoaded)
                {
                    try
                    {
                        var insert4 = Assembly.Load(insertStr4);
                        libs.Add(insert4.Location);
                        insertLoaded = true;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.ToString());
                        // If neither Interop assembly loads, the exception propagates and nothing
                        // is compiled.
                        throw;

                    }

                }
            }


            var compilerInfo = new CSharpCodeProvider(new Dictionary<string, string> { { "CompilerVersion", "v4.0" } });
            var compiler = compilerInfo.CreateCompiler();
            var compilerOptions = new CompilerParameters(libs.ToArray());
            // CodeBase is a file URI: its local path gives the directory for /lib.
            var resourcePath = new System.Uri(Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath));
         
            if (Db.Mag.MagSysName==SystemMagazynowy.WbudowanyMagazyn)
            {
            // For WbudowanyMagazyn the netstandard 2.0 facade is referenced, so that libraries
            // built against .NET Standard resolve.
            var netstandard = Assembly.Load("netstandard, Version=2.0.0.0, Culture=neutral, PublicKeyToken=cc7b13ffcd2ddd51");
                compilerOptions.ReferencedAssemblies.Add(netstandard.Location);
            }

            compilerOptions.GenerateExecutable = false;
            // The assembly is produced in memory and read back through CompiledAssembly.
            compilerOptions.GenerateInMemory = true;
            compilerOptions.IncludeDebugInformation = false;
            // /lib takes a comma-separated list of directories, so the optional folders below are
            // appended with commas. Each one is quoted so that paths with spaces survive.
            compilerOptions.CompilerOptions = string.Format("/lib:\"{0}\"", resourcePath.LocalPath);
            var libPath = Path.Combine(resourcePath.LocalPath, "libs");
            if (Directory.Exists(libPath))
            {
                compilerOptions.CompilerOptions += string.Format(",\"{0}\"", libPath);
            }
            var magazynBibliotekiPath = Path.Combine(resourcePath.LocalPath, "magazynBiblioteki");
            if (Directory.Exists(magazynBibliotekiPath))
            {
                compilerOptions.CompilerOptions += string.Format(",\"{0}\"", magazynBibliotekiPath);
            }

            var results = compiler.CompileAssemblyFromSource(compilerOptions, sb.ToString());
            var komunikatyb = new StringBuilder();

            if (results.Errors.HasErrors)
            {
                foreach (CompilerError error in results.Errors)
                    komunikatyb.Append(error.ErrorText + "\n");

                throw new BladKompilacji(komunikatyb.ToString());

            }

            Assembly assembly = results.CompiledAssembly;
            // The class has no namespace, so its simple name is its full type name. CreateInstance
            // needs a public parameterless constructor on the generated class.
            object obiekt = assembly.CreateInstance(string.Format("{0}", nazwaKlasy));



            return obiekt;
        }


    }
}
