/*
 * After the standard install step, runs the runtime's ngen.exe on each dll or exe file in the
 * installer's TargetDir so those assemblies are precompiled to native images. The RunInstaller
 * attribute lets install tooling find the class. Install shows a wait message and launches ngen
 * once per matching file, one run after another. It then calls Wait with no text to close the
 * message. If the target directory does not exist, the installation stops with an exception.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Alrizo
{
    [RunInstaller(true)]
    public class InstallerClass : Installer
    {
        private System.ComponentModel.Container components;
        public InstallerClass()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion


        //Secjonk reimplementujemy install
        public override void Install( IDictionary stateSaver )
        {
            //Wszystko jest jak trzeba wiec
            //Zacznijmy prekompilacje
            base.Install(stateSaver);

            //próba zastępczoa z prekompilacja - jest szafal z uruchomieniem ngena.exe

            AppTools.MyMsgBox.Wait("Proszę czekać... Prekompilacja bibliotek");

            //Werzucaj katalog z argumentów
            string locCatalog = Context.Parameters["TargetDir"];
            // GetRuntimeDirectory returns the running CLR's folder with a trailing separator, so
            // plain concatenation gives the full tool path; a runtime folder C:\Rt\ yields
            // C:\Rt\ngen.exe.
            string locNGENpath = System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory().ToString();
            string path=locNGENpath + "ngen.exe";
            // The trailing space separates the switches from the quoted file path appended below,
            // and the quotes keep a path containing spaces as one argument.
            string locArgs="/nologo /silent ";
            //uruchomienie ngena
            if(System.IO.Directory.Exists(locCatalog))
            {
                string[] files = System.IO.Directory.GetFiles(locCatalog);
                foreach(string fullfilename in files)
                {
                    if(File.Exists(fullfilename))
                    {
                        //odfiltrujmy dll i exe
                        Regex regstop = new Regex(".*(dll|exe)$");
                        // This is a case-sensitive match on the end of the full path, so only
                        // names ending in lowercase dll or exe are passed to ngen and every other
                        // file in the folder is skipped.
                        if(regstop.IsMatch(fullfilename))
                        {
                            //wywal procka
                            string locCmd = locArgs + "\"" + fullfilename + "\"";
                            
                            Process proc = new Process();
                            proc.StartInfo.FileName = path;
                            proc.StartInfo.Arguments = locCmd;
                            proc.StartInfo.CreateNoWindow = true;
                            proc.StartInfo.UseShellExecute = false;
                            proc.Start();
                            // Waiting here makes the ngen runs strictly sequential and keeps the
                            // wait message up until the last one finishes; the exit code is never
                            // read, so a failed compile does not stop the install.
                            proc.WaitForExit();
                            if (!proc.HasExited) 
                            {
                                proc.Kill();
                            }
                            proc.Close();
                        }
                    }
                }
            }
            else
            {
                throw new Exception("Problem przy prekompilacji Mozarta");
            }

            AppTools.MyMsgBox.Wait();
        }
    }
}
