using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AlrizoStudio
{
    /// <summary>
    /// The studio's start: opens the screen or file named on the command line.
    /// </summary>
    public static class Program
    {
        public const string Usage =
            "AlrizoStudio -license[:product]                      the licence wizard (product: studio)\n" +
            "AlrizoStudio model.vmodel [-linq:script.linq ...]    the model's project tree and the analysis of its results\n" +
            "AlrizoStudio scenario.vscenario                      the scenario's runs and tables\n" +
            "AlrizoStudio item.json [-model:model.vmodel]         an item of a project's map in its editor";

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // What an editor asks of the shell that it does not offer is reported, and the studio stays open.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, "AlrizoStudio");
            Form form;
            try
            {
                form = Start(args);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            if (form == null)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            Application.Run(form);
            return 0;
        }

        /// <summary>
        /// The window of the command line's screen or file; null when the command line names none.
        /// </summary>
        public static Form Start(string[] args)
        {
            var options = args.Where(a => a.StartsWith("-")).ToList();
            var file = args.FirstOrDefault(a => !a.StartsWith("-"));

            var license = options.FirstOrDefault(o => o == "-license" || o.StartsWith("-license:"));
            if (license != null)
                return new LicenseWizardForm(license.Length > "-license:".Length ? license.Substring("-license:".Length) : "studio");
            if (file == null)
                return null;
            if (!File.Exists(file))
                throw new FileNotFoundException("No such file: " + file, file);

            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".vmodel":
                    return new ModelForm(file, Values(options, "-linq:"));
                case ".vscenario":
                    return new ScenarioForm(file);
                case ".json":
                    return new EditorForm(file, Values(options, "-model:").FirstOrDefault());
                default:
                    return null;
            }
        }

        private static List<string> Values(IEnumerable<string> options, string prefix) =>
            options.Where(o => o.StartsWith(prefix) && o.Length > prefix.Length).Select(o => o.Substring(prefix.Length)).ToList();
    }
}
