using System;
using System.IO;
using System.IO.Compression;

namespace Alrizo.Utility
{
    /// <summary> Adding files to a System.IO.Compression zip archive. </summary>
    public static class ZipArchiveFileExtensions
    {
        /// <summary>
        /// Adds the file under the folder given (the archive root when empty), replacing an entry
        /// of the same name.
        /// </summary>
        public static ZipArchiveEntry AddOrUpdateFile(this ZipArchive zip, string fileName, string directory)
        {
            var entryName = Path.GetFileName(fileName);
            if (!string.IsNullOrEmpty(directory))
                entryName = directory.TrimEnd('/', '\\').Replace('\\', '/') + "/" + entryName;
            if (zip.Mode == ZipArchiveMode.Update)
                zip.GetEntry(entryName)?.Delete();
            return zip.CreateEntryFromFile(fileName, entryName);
        }
    }
}
