// Written from its callers: packs a folder into a .7z archive through the 7-Zip command line program
// (010 ModelEngineZipExtensions, 066 ScenarioEngineZipExtensions) and unpacks one with SharpCompress
// (ZipfileHelper.ExportCsv).
using System;
using System.Diagnostics;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;

namespace Alrizo.Utility
{
    public static class SevenZipHelper
    {
        /// <summary>
        /// Archives the folder's content into the 7z file; returns the program's error output,
        /// empty when it succeeded.
        /// </summary>
        public static string ZipFor7z(string directory, string archiveFile)
        {
            var start = new ProcessStartInfo("7z", "a -t7z \"" + archiveFile + "\" \"" + Path.Combine(directory, "*") + "\" -r")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            using (var process = Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode == 0 ? string.Empty : error;
            }
        }

        /// <summary>
        /// Extracts every file of the archive into <paramref name="directory"/>, keeping its folders
        /// and overwriting files already there. Returns the error text, empty when it succeeded.
        /// </summary>
        public static string UnZipFor7z(string archiveFile, string directory)
        {
            try
            {
                Directory.CreateDirectory(directory);
                using (var archive = SevenZipArchive.Open(archiveFile, null))
                {
                    archive.WriteToDirectory(directory, new ExtractionOptions { ExtractFullPath = true, Overwrite = true }, null);
                }
                return string.Empty;
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidFormatException || ex is ArchiveException || ex is UnauthorizedAccessException)
            {
                return ex.Message;
            }
        }
    }
}
