// Written from its callers (the provider extensions and SqlCmdExec): a uniquely named file in the
// temporary folder for script, control and data files handed to database command-line tools.
using System;
using System.IO;

namespace Alrizo.Common
{
    public sealed class TempFile
    {
        private TempFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        /// <summary>
        /// A new random name "[prefix]xxxxxxxx[extension]" in <paramref name="folder"/>, or in the
        /// temporary folder when none is given. The file itself is not created.
        /// </summary>
        public static TempFile GetRandom(string prefix, string extension, string folder = null)
        {
            folder = string.IsNullOrEmpty(folder) ? Path.GetTempPath() : folder;
            Directory.CreateDirectory(folder);
            string path;
            do
            {
                path = Path.Combine(folder, (prefix ?? "") + Guid.NewGuid().ToString("N").Substring(0, 8) + (extension ?? ".tmp"));
            }
            while (File.Exists(path));
            return new TempFile(path);
        }

        public override string ToString() => FullPath;
    }
}
