// Written from its caller (LINQPadScriptSource.GetData): runs a LINQPad script through the LINQPad
// command-line runner and reads the table the script dumps (written by the runner as CSV).
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using Alrizo.Data.DataStreams.Csv;

namespace Alrizo.Studio.AnalysisView
{
	internal static class ScriptRunner
	{
		/// <summary>
		/// Where the runner is looked for, next to this program: lprun7.exe (LINQPad 7) first, then
		/// lprun.exe (LINQPad 5), each also in its LINQPad folder.
		/// </summary>
		private static readonly string[] Runners =
		{
			"lprun7.exe", Path.Combine("LINQPad7", "lprun7.exe"), "lprun.exe", Path.Combine("LINQPad", "lprun.exe")
		};

		/// <summary>
		/// Runs the script and returns its result table. A missing runner, a failed run or an
		/// unreadable result throws when <paramref name="throwOnError"/> is set, else gives null.
		/// </summary>
		public static DataTable RunScript(string scriptPath, bool throwOnError)
		{
			try
			{
				var start = new ProcessStartInfo(GetRunner(), "-format=csv \"" + Path.GetFullPath(scriptPath) + "\"")
				{
					UseShellExecute = false,
					CreateNoWindow = true,
					RedirectStandardOutput = true,
					RedirectStandardError = true,
				};
				using (var process = Process.Start(start))
				{
					var error = process.StandardError.ReadToEndAsync();
					var output = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					if (process.ExitCode != 0)
						throw new InvalidOperationException("The script '" + scriptPath + "' failed: " + error.Result);

					var table = new DataTable();
					using (var reader = new CsvDataReader(new StringReader(output)))
						table.Load(reader);
					return table;
				}
			}
			catch (Exception ex) when (!throwOnError && (ex is IOException || ex is InvalidOperationException || ex is Win32Exception || ex is FormatException))
			{
				return null;
			}
		}

		private static string GetRunner()
		{
			var folder = AppDomain.CurrentDomain.BaseDirectory;
			foreach (var runner in Runners)
			{
				var path = Path.Combine(folder, runner);
				if (File.Exists(path))
					return path;
			}
			throw new FileNotFoundException("LINQPad runner (lprun7.exe or lprun.exe) not found in '" + folder + "'.");
		}
	}
}
