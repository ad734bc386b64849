using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Alrizo.Compression.Utilities;

namespace Alrizo.Compression.Zip
{
    /// <summary>
    /// This class exposes new extension methods on System.IO.Compression.ZipArchive.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static class ZipArchiveExtensions
    {
        /// <summary>
        /// Extracts all the files in the specified zip archive to a directory on the file system.
        /// </summary>
        /// <param name="source">The zip archive to extract files from.</param>
        /// <param name="destinationDirectoryName">The path to the directory to place the extracted files in. You can
        /// specify either a relative or an absolute path. A relative path is interpreted as relative
        /// to the current working directory.</param>
        public static void ExtractToDirectory(this ZipArchive source, string destinationDirectoryName) {
            // Overwrites existing files by default and passes no progress callback.
            ExtractToDirectory(source, destinationDirectoryName, true, null);
        }

        /// <summary>
        /// Extracts all the files in the specified zip archive to a directory on the file system.
        /// </summary>
        /// <param name="source">The zip archive to extract files from.</param>
        /// <param name="destinationDirectoryName">The path to the directory to place the extracted files in. You can
        /// specify either a relative or an absolute path. A relative path is interpreted as relative
        /// to the current working directory.</param>
        /// <param name="overwrite">true to indicate overwrite.</param>
        public static void ExtractToDirectory(this ZipArchive source, string destinationDirectoryName, bool overwrite) {
            // The null here fills the progress parameter, not a password.
            ExtractToDirectory(source, destinationDirectoryName, overwrite, null);
        }

        /// <summary>
        /// Extracts all of the files in the specified archive to a directory on the file system.
        /// </summary>
        /// <remarks>
        /// Using this method, the last modified time of the exracted file is set
        /// to whatever the last modified time of the entry is in the zip archive. The folder timestamp
        /// is left alone.
        /// </remarks>
        /// <param name="source">The zip archive to extract files from.</param>
        /// <param name="destinationDirectoryName">The path to the directory to place the extracted files in. You can
        /// specify either a relative or an absolute path. A relative path is interpreted as relative
        /// to the current working directory.</param>
        /// <param name="progress">A callback for progress reports, can be null.</param>
        public static void ExtractToDirectory(this ZipArchive source, string destinationDirectoryName, System.IProgress<ProgressInfo> progress) {
            // Overwrite defaults to true, and no decryption password is passed on this path.
            ExtractToDirectory(source, destinationDirectoryName, true, null, progress);
        }

        /// <summary>
        /// Extracts all of the files in the specified archive to a directory on the file system.
        /// </summary>
        /// <remarks>
        /// Using this method, the last modified time of the exracted file is set
        /// to whatever the last modified time of the entry is in the zip archive. The folder timestamp
        /// is left alone.
        /// </remarks>
        /// <param name="source">The zip archive to extract files from.</param>
        /// <param name="destinationDirectoryName">The path to the directory to place the extracted files in. You can
        /// specify either a relative or an absolute path. A relative path is interpreted as relative
        /// to the current working directory.</param>
        /// <param name="overwrite">true to indicate overwrite.</param>
        /// <param name="progress">A callback for progress reports, can be null.</param>
        public static void ExtractToDirectory(this ZipArchive source, string destinationDirectoryName, bool overwrite, System.IProgress<ProgressInfo> progress)
        {
            // No decryption password is passed on this path.
            ExtractToDirectory(source, destinationDirectoryName, overwrite, null, progress);
        }


        /// <summary>
        /// Extracts all of the files in the specified archive to a directory on the file system.
        /// </summary>
        /// <param name="source">The zip archive to extract files from.</param>
        /// <param name="destinationDirectoryName">The path to the directory to place the extracted files in. You can
        /// specify either a relative or an absolute path. A relative path is interpreted as relative
        /// to the current working directory.</param>
        /// <param name="overwrite">true to indicate overwrite.</param>
        /// <param name="decryptionPassword">the password to use when decrypting entries in the zipfile, if any.</param>
        /// <param name="progress">A callback for progress reports, can be null.</param>
        public static void ExtractToDirectory(this ZipArchive source, string destinationDirectoryName, bool overwrite, string decryptionPassword, System.IProgress<ProgressInfo> progress)
        {
            if (source == null) throw new ArgumentNullException("source");
            // An empty destination name is rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(destinationDirectoryName)) throw new ArgumentNullException("destinationDirectoryName");

            // always put a slash on the end of the root directory name.
            var rootDir = CreateDirectory(destinationDirectoryName).FullName;
            // Without the trailing separator, a root of C:\out would also prefix-match
            // C:\outside\a.txt and let that path pass the traversal check below.
            if (!rootDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                rootDir += Path.DirectorySeparatorChar;
            // The total is read once before the loop and counts folder entries as well as files.
            // Processed therefore reaches n only after the last entry of either kind.
            int n = source.Entries.Count;
            int iterations = 0;

            foreach (ZipArchiveEntry entry in source.Entries)
            {
                iterations++;
                // GetFullPath collapses .. segments, so an entry named ..\x.txt resolves outside
                // rootDir and fails the check below. An absolute entry name replaces rootDir
                // inside Combine, so it fails the check too.
                string actualFileName = Path.GetFullPath(Path.Combine(rootDir, entry.FullName));
                // check for path traversal
                if (!actualFileName.StartsWith(rootDir, StringComparison.OrdinalIgnoreCase))
                {
                    // Throwing stops the whole extraction. Entries already written stay on disk,
                    // and no progress is reported for the rejected entry.
                    throw new System.IO.IOException(Messages.IO_ExtractingResultsInOutside);
                }

                if (entry.IsFolder)
                {
                    if (entry.UncompressedSize != 0)
                    {
                        // folders cannot contain data
                        throw new System.IO.IOException(Messages.IO_DirectoryNameWithData);
                    }

                    // Creating a folder that already exists does nothing, so repeated folder
                    // entries are harmless.
                    CreateDirectory(actualFileName);
                }
                else
                {
                    // It is possible that the zipfile contains an entry that evaluates to a filesystem file, in
                    // a directory that does not exist in the zipfile.  In that case, we need to
                    // extract the file, and automatically create dirs as necessary.
                    // So, because the entry describes a file, but not a directory, we need to check
                    // the name of the file to see if it contains slashes. If it does, then it is a filesystem
                    // directory that we need to create before extraction. Remember that the name of the
                    // directory is not separately described in the entry - the only description we have of
                    // the directory in the zipfile is the path in the filename of the entry itself.
                    CreateDirectory(Path.GetDirectoryName(actualFileName));

                    if (entry.Encrypted)
                        entry.Password = decryptionPassword;
                    ZipArchiveEntryExtensions.ExtractToFile(entry, actualFileName, overwrite);
                }


                // One report is made per entry, after that entry is written. Text is the resolved
                // full path, not the entry name. For 3 entries the reports are 1/3, 2/3, 3/3.
                if (progress != null) {
                    var x = new ProgressInfo { Total = n, Processed = iterations, Text = actualFileName };

                    progress.Report(x);
                }
            }
        }


        /// <summary>
        /// creates the directory and any intervening directories, if the directory does not exist.
        /// Returns a DirectoryInfo for the new directory, if one was created, or for the existing directory, if one exists.
        /// </summary>
        internal static DirectoryInfo CreateDirectory(String directoryName) {
            DirectoryInfo r = new DirectoryInfo(directoryName);
            // Create also builds any missing parent directories, so one call covers a deep path.
            // An existing directory is returned as found.
            if (!r.Exists) r.Create();
            return r;
        }


        /// <summary>
        /// Adds a directory to a ZipFile, at the root directory of the archive.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        ///   This method adds a directory and its files to a zip archive.
        /// </para>
        /// </remarks>
        public static ZipArchiveEntry AddDirectory(this ZipArchive destination, string directoryName) {
            // This returns null, because at the archive root on the outermost level no folder
            // entry is created.
            return AddDirectory(destination, directoryName, null);
        }

        /// <summary>
        /// Adds a directory to a ZipFile, using the given directory path within the archive.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        ///   This method adds a directory and its files to a zip archive.
        /// </para>
        ///
        /// <para>
        ///   If the <paramref name="directoryPathInArchive"/> parameter is null or the empty sting, the
        ///   directory will be added at the root directory of the archive.
        /// </para>
        /// </remarks>
        public static ZipArchiveEntry AddDirectory(this ZipArchive destination, string directoryName, string directoryPathInArchive) {
            // With addOnly true, every file goes through AddFile, so an existing entry of the same
            // name is not removed first.
            return DoAddOrUpdateDirectory(destination, directoryName, directoryPathInArchive, true);
        }


        /// <summary>
        /// Adds a directory entry to a ZipFile, using the specified name in the archive.
        /// </summary>
        public static ZipArchiveEntry AddDirectoryEntity(this ZipArchive destination, string directoryNameInArchive) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (string.IsNullOrEmpty(directoryNameInArchive))
                throw new ArgumentNullException("directoryNameInArchive");

            var entry = destination.CreateEntry(directoryNameInArchive);
            entry.FolderPersistent = true;
            // The chained assignment reads DateTime.Now once, so all three timestamps get the
            // identical local time.
            entry.LastAccessDateTime = entry.LastModifiedDateTime = entry.CreationDateTime = DateTime.Now;
            return entry;
        }


        /// <summary>
        /// This is the entry point for both add and update. It checks the arguments, maps a null
        /// archive path to the empty string and starts the recursion at level 0.
        /// </summary>
        private static ZipArchiveEntry DoAddOrUpdateDirectory(ZipArchive destination, string directoryName, string rootDirectoryPathInArchive, bool addOnly) {
            if (destination == null) throw new
                ArgumentNullException("destination");
            if (string.IsNullOrEmpty(directoryName))
                throw new ArgumentNullException("directoryName");

            // The recursion compares the archive path against the empty string, so null has to
            // become empty here.
            if (rootDirectoryPathInArchive == null) rootDirectoryPathInArchive = "";
            return DoAddOrUpdateDirectory(destination, directoryName, rootDirectoryPathInArchive, addOnly, true, 0);
        }


        /// <summary>
        /// This is the recursive worker. level counts how deep directoryName sits below the
        /// directory the caller passed. The archive folder for a level is the archive root path
        /// plus the last level components of directoryName. It returns that level's folder entry,
        /// or null when cancelled or when at level 0 with an empty archive root path.
        /// </summary>
        private static ZipArchiveEntry DoAddOrUpdateDirectory(ZipArchive destination, string directoryName, string rootDirectoryPathInArchive,
            bool addOnly, bool recurse, int level) {
            // Only the outermost call clears the cancel flag, so a cancel raised during recursion
            // is seen by every deeper and later level.
            if (level == 0) destination.OperationCancelled = false;
            if (destination.OperationCancelled) return null;

            string dirForEntries = rootDirectoryPathInArchive;
            ZipArchiveEntry result = null;

            if (level > 0) {
                // This walks back over level separators from the end, treating both / and \ as
                // separators. For C:\data\a\b at level 2, f goes 11, 9, 7 and r becomes a\b.
                int f = directoryName.Length;
                for (int i = level; i > 0; i--)
                    f = directoryName.LastIndexOfAny("/\\".ToCharArray(), f-1, f-1);

                string r = directoryName.Substring(f+1);
                // Combining with an empty root path yields r alone.
                dirForEntries = System.IO.Path.Combine(rootDirectoryPathInArchive, r);
            }

            // At the archive root on level 0 no folder entry is made, and the files go directly
            // under the root.
            if (level > 0 || rootDirectoryPathInArchive != "") {
                // The name is normalised before the lookup, so the lookup and CreateEntry use the
                // same form of the name.
                dirForEntries = ZipHelper.NameInArchive(dirForEntries, null);
                // Looking the entry up first keeps update runs from creating a second folder entry
                // with the same name.
                result = destination.GetEntry(dirForEntries);
                if (result == null) {
                    result = destination.CreateEntry(dirForEntries);
                    result.FolderPersistent = true;
                }
            }

            if (!destination.OperationCancelled) {
                // Files in this directory are handled before any subdirectory, so a cancel raised
                // here stops the walk before it descends.
                String[] filenames = System.IO.Directory.GetFiles(directoryName);

                if (recurse) {
                    foreach (String filename in filenames) {
                        // This is checked between files, so a cancel takes effect before the next
                        // file is added.
                        if (destination.OperationCancelled) break;
                        if (addOnly)
                            AddFile(destination, filename, dirForEntries);
                        else
                            UpdateFile(destination, filename, dirForEntries);
                    }

                    if (!destination.OperationCancelled) {
                        foreach (String dir in System.IO.Directory.GetDirectories(directoryName)) {
                            FileAttributes attributes = File.GetAttributes(dir);
                            // Reparse points such as junctions are skipped unless the archive opts
                            // in. A link pointing back up the tree would otherwise recurse without
                            // end.
                            if (destination.AddDirectoryWillTraverseReparsePoints || ((attributes & FileAttributes.ReparsePoint) == 0)) {
                                // The original archive root is passed, not dirForEntries. The
                                // deeper level rebuilds its archive path from the tail of dir
                                // using level + 1.
                                DoAddOrUpdateDirectory(destination, dir, rootDirectoryPathInArchive, addOnly, recurse, level + 1);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Add an entry into the zip archive using the given filename and the supplied WriteDelegate.
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to use within the archive.</param>
        /// <param name="writer">The delegate which will write the content of the entry.</param>
        /// <returns></returns>
        public static ZipArchiveEntry AddEntry(this ZipArchive destination, string entryName, WriteDelegate writer) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (string.IsNullOrEmpty(entryName))
                throw new ArgumentNullException("entryName");

            var entry = destination.CreateEntry(entryName, writer);

            // Creation, modification and access times all get the same current local time.
            entry.LastAccessDateTime = entry.LastModifiedDateTime = entry.CreationDateTime = DateTime.Now;
            return entry;
        }

        /// <summary>
        /// Add an entry into the zip archive using the given filename and the supplied stream.
        /// </summary>
        /// <remarks>
        /// <para>
        /// In cases where a large number of streams will be added to a zip
        /// file, the caller may wish to avoid actually opening all streams that will be added to the zip file
        /// at the same time.
        /// </para>
        /// <para>
        /// In this case, the caller can add the stream to the zip archive
        /// by to calling <c>AddEntry(String,Stream)</c>, and then immediately close the stream.
        /// Later, the caller can open the stream once again, and then call <c>Save()</c> or one of
        /// the overloads of <c>Save()</c>.
        /// </para>
        /// <para>
        /// When using stream data is provided to <see cref="ZipArchiveExtensions.AddEntry(ZipArchive, string, Stream)"/>.
        /// the application and the zip library need to make sure the stream is available until the call to <c>ZipArchive.Save()</c>
        /// has completed. 
        /// The library will retain, in memory, information about each item added to the zip file, including the stream.
        /// This method is not recommended when calling this overload will result in large
        /// library memory necessary to save the zip archive in some situations.
        /// The model to avoid using these methods in your application is to: allocate a new zip archive,
        /// save it to disk, and then dispose of the ZipArchive. Repeat as needed.
        /// </para>
        /// </remarks>
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to use within the archive. </param>
        /// <param name="stream">The input stream from which to grab content for the file.</param>
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry AddEntry(this ZipArchive destination, string entryName, Stream stream) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (string.IsNullOrEmpty(entryName))
                throw new ArgumentNullException("entryName");

            var entry = destination.CreateEntry(entryName, stream);

            // The same timestamp rule applies here as in the delegate overload.
            entry.LastAccessDateTime = entry.LastModifiedDateTime = entry.CreationDateTime = DateTime.Now;
            return entry;
        }

        /// <summary>
        /// Add an entry to a ZipFile using a string as content for that entry.
        /// </summary>
        ///
        /// <remarks>
        /// This method is handy if you are simply compressing a string.  Calling 
        /// AddEntry(name, Encoding.Default.GetBytes(content)) would be similar (but not identical).
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to add.</param>
        /// <param name="content">The content for the entry.</param>
        ///
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry AddEntry(this ZipArchive destination, string entryName, string content)
        {
            // On .NET Framework, Encoding.Default is the system ANSI code page, so the stored
            // bytes depend on the machine's code page.
            return AddEntry(destination, entryName, content, Encoding.Default);
        }

        /// <summary>
        /// Add an entry to a ZipFile using a block of bytes as content for the entry.
        /// </summary>
        ///
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to add.</param>
        /// <param name="byteContent">The content for the entry.</param>
        ///
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry AddEntry(this ZipArchive destination, string entryName, byte[] byteContent)
        {
            if (destination==null) throw new ArgumentNullException("destination");
            // Null content is rejected here. A null or empty name is rejected later by the stream
            // overload.
            if (byteContent == null) throw new ArgumentException("bad argument", "byteContent");
            // MemoryStream wraps the caller's array without copying it. Changing the array before
            // the entry is read therefore changes the entry's content.
            var ms = new MemoryStream(byteContent);
            return AddEntry(destination, entryName, ms);
        }

        /// <summary>
        /// Add an entry to a ZipFile using a string as content for that entry, and
        /// wihtparticular text encoding to encode the string.
        /// </summary>
        ///
        /// <remarks>
        /// This method is handy if you are simply compressing a string.  Calling 
        /// AddEntry(name, content, encoding) is similar but not identical to calling
        /// AddEntry(name, encoding.GetBytes(content)) - The difference is that the
        /// <c>Encoding.GetBytes()</c> method does not emit the byte order mark.
        /// <see cref="ZipArchiveExtensions.AddEntry(ZipArchive, string, string, Encoding)" /> does emit the byte order mark.
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to add.</param>
        /// <param name="content">The content of the entry.</param>
        /// <param name="encoding">The text encoding to use when encoding the string. Be aware: This is
        /// distinct from the text encoding used when the ZIP spec encodes the file name. For that
        /// <see cref="ZipArchive.AlternateEncoding"/> and <see cref="ZipArchive.AlternateEncodingUsage"/>.
        /// </param>
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry AddEntry(this ZipArchive destination, string entryName, string content, Encoding encoding)
        {
            var ms = new MemoryStream();
            // The writer is flushed but never disposed, because disposing it would also close ms,
            // which the entry still holds.
            var sw = new StreamWriter(ms, encoding);
            // Null content writes nothing, which leaves an entry holding at most the encoding's
            // preamble.
            sw.Write(content);
            sw.Flush();
            // The stream is rewound so the entry reads from the first byte, including any byte
            // order mark. Otherwise reading would start after the written data.
            ms.Seek(0,SeekOrigin.Begin);
            return AddEntry(destination, entryName, ms);
        }

        /// <summary>
        /// Adds a named entry into the zip archive, taking content for the entry from the given stream, with the given time as the last modified time.
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to add.</param>
        /// <param name="lastWriteTime">The time to use when setting the LastModified time on the entry in the zip archive.</param>
        /// <returns>A stream to be used to write the given entry.</returns>
        public static Stream AddStream(this ZipArchive destination, string entryName, DateTime lastWriteTime)
        {
            // Use 16k buffer size, instead of the default 2k. Our use case for the buffer is
            // to copy an input stream into an entry stream - we're not using it for purely 
            // internal buffering, so there can be some benefit in this.
            var ms = new MemoryStream(1024 * 16);
            // The same MemoryStream is both the entry's content and the return value, so whatever
            // the caller writes into it becomes the entry's data.
            var entry = destination.AddEntry(entryName, ms);
            // Creation time keeps the current time set by AddEntry. Only access and modification
            // times take lastWriteTime.
            entry.LastAccessDateTime = entry.LastModifiedDateTime = lastWriteTime;

            return ms;
        }

        /// <summary>
        /// Adds a set of files to the ZipFile.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        ///   Any directory paths in the fileNames are ignored.  Use 
        /// <see cref="AddFileEntry(ZipArchive, string, string)" /> for that.
        /// </para>
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="fileNames">The collection of names of the files to add to the archive.</param>
        public static void AddFiles(this ZipArchive destination, System.Collections.Generic.IEnumerable<String> fileNames) {
            AddFiles(destination, fileNames, null);
        }


        /// <summary>
        /// Adds a set of files to the ZipFile, using the given directory
        /// path in the archive.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        ///   For example, if the file to be added is "c:\photos\personal\foo.jpg", the method
        ///   will produce a zip archive having a file path of "images\foo.jpg".
        /// </para>
        /// </remarks>
        /// 
        /// <param name="destination"></param>
        /// <param name="fileNames">
        /// The collection of names of the files to add to the archive.  Each path may be fully qualified
        /// or relative to the current working directory.</param>
        /// <param name="directoryPathInArchive">Specifies a directory path to use to override any path
        /// in the fileName.</param>
        public static void AddFiles(this ZipArchive destination, System.Collections.Generic.IEnumerable<String> fileNames, string directoryPathInArchive) {
            AddFiles(destination, fileNames, false, directoryPathInArchive);
        }


        /// <summary>
        /// Adds a set of files to the ZipFile, using the given directory path, optionally using
        /// directory names in the archive.
        /// </summary>
        ///
        /// <remarks>
        /// Any directory paths that are explicitly specified for the files in fileNames are ignored.
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="fileNames">The collection of names of the files to add to the archive.</param>
        /// <param name="preserveDirHierarchy">whether the entries in the zip archive will reflect
        /// the directory hierarchy that is present in the various filenames.
        /// For example, if <c>fileNames</c> includes two paths, "dir1\Description.txt" and
        /// "dir2\Description.txt", then Calling AddFiles() with
        /// <c>preserveDirHierarchy = false</c> will result in an
        /// error because of a duplcate entry name, while calling AddFiles() with
        /// <c>preserveDirHierarchy = true</c> will result in the full direcory paths being
        /// included in the entries added to the ZipArchive.
        /// </param>
        /// <param name="directoryPathInArchive">Specifies a directory path to use to override any path
        /// in the fileName, when adding a file to the archive.  A value of null (Nothing in VB)
        /// or the empty string ("") indicates the root directory path should be used.</param>
        public static void AddFiles(this ZipArchive destination, System.Collections.Generic.IEnumerable<String> fileNames,
            bool preserveDirHierarchy, string directoryPathInArchive)
        {
            if (destination == null) throw new ArgumentNullException("destination");
            if (fileNames == null)
                throw new ArgumentNullException("fileNames");

            // The flag is cleared once, up front. A cancel raised while adding stops the remaining
            // files but keeps those already added.
            destination.OperationCancelled = false;
            if (preserveDirHierarchy) {
                foreach(String filename in fileNames) {
                    if (destination.OperationCancelled) break;
                    if (directoryPathInArchive != null) {
                        var filedir = System.IO.Path.GetDirectoryName(filename);
                        string filedirpath = System.IO.Path.GetFullPath(System.IO.Path.Combine(directoryPathInArchive, filedir));
                        AddFile(destination, filename, filedirpath);
                    }
                    else {
                        AddFile(destination, filename, null);
                    }
                }
            }
            else {
                foreach(String filename in fileNames) {
                    if (destination.OperationCancelled) break;
                    AddFile(destination, filename, directoryPathInArchive);
                }
            }
        }


        /// <summary>
        /// Adds the item (file or directory) to the archive, at the root path, recursing as necessary.
        /// </summary>
        public static ZipArchiveEntry AddItem(this ZipArchive destination, string fileOrDirectoryName) {
            return AddItem(destination, fileOrDirectoryName, null);
        }


        /// <summary>
        /// Adds the item (file or directory) to the archive, using the given directory path within the archive, recursing as necessary, and using
        /// the last modified time of the file or directory.
        /// </summary>
        public static ZipArchiveEntry AddItem(this ZipArchive destination, string fileOrDirectoryName, string directoryPathInArchive) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (string.IsNullOrEmpty(fileOrDirectoryName)) throw new ArgumentNullException("fileOrDirectoryName");

            // A path naming an existing file takes the file branch. Only otherwise is it tried as
            // a directory.
            if (System.IO.File.Exists(fileOrDirectoryName))
                return AddFile(destination, fileOrDirectoryName, directoryPathInArchive);

            if (System.IO.Directory.Exists(fileOrDirectoryName))
                return AddDirectory(destination, fileOrDirectoryName, directoryPathInArchive);

            // The path is neither a file nor a directory, so nothing has been added to the
            // archive.
            throw new System.IO.FileNotFoundException(string.Format("That file or directory ({0}) does not exist!", fileOrDirectoryName));
        }


        /// <summary>
        /// Adds a File to a ZipFile using a generated file name.
        /// </summary>
        ///
        /// <example>
        /// This example shows how to create a zip file, and add a few files into it.
        /// <code>
        /// String dirToZip = "fodder/mp3s";
        /// var outputFileName = "Archive.zip";
        /// using (var output = File.Open(outputFileName, FileMode.Create, FileAccess.ReadWrite)) {
        ///   using (var zipArchive = new ZipArchive(output, ZipArchiveMode.Update, true)) {
        ///     foreach (string filename in System.IO.Directory.GetFiles(dirToZip)) {
        ///        zipArchive.AddFile(filename);
        ///     }
        ///   }
        /// }
        /// </code>
        /// <code lang="VB">
        /// Dim dirToZip As String = "fodder/mp3s"
        /// Dim outputFileName As String = "Archive.zip"
        /// Using output As FileStream = File.Open(outputFileName, FileMode.Create, FileAccess.ReadWrite)
        ///   Using zipArchive As ZipArchive = New ZipArchive(output, ZipArchiveMode.Update, True)
        ///     For Each filename As String in Directory.GetFiles(dirToZip)
        ///        zipArchive.AddFile(filename)
        ///     Next
        ///   End Using
        /// End Using
        /// </code>
        /// </example>
        /// 
        /// <param name="destination"></param>
        /// <param name="sourceFileName">
        /// The name of the file to add.  It may be a fully qualified path.
        /// </param>
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry AddFile(this ZipArchive destination, string sourceFileName) {
            // With no archive directory, the entry name is derived from sourceFileName alone.
            string archiveNameForEntry = ZipHelper.NameInArchive(sourceFileName, null);
            return DoCreateEntryFromFile(destination, sourceFileName, archiveNameForEntry, null);
        }


        ///  <summary>
        ///  Adds a file to a ZipFile, using the given directory path within the archive, and a 
        ///  specified filename for the file within the archive.
        ///  </summary>
        /// 
        /// <remarks>
        /// <para>
        ///    This method adds a file to a zip archive.
        /// </para>
        /// 
        /// <para>
        ///    For example, if the file to be added is
        ///    "c:\photos\personal\foo.jpg", the method will produce a zip archive having
        ///    a file path of "images\foo.jpg".
        /// </para>
        /// 
        /// <para>
        ///    If the <c>directoryPathInArchive</c> parameter is null or the empty sting,
        ///    the file will be added at the root directory of the archive.
        /// </para>
        /// 
        /// </remarks>
        /// 
        /// <param name="destination"></param>
        /// <param name="sourceFileName">
        /// The name of the file to add. It should refer to a file in the filesystem.
        /// The name of the file may be a relative path or a fully-qualified path.
        /// </param>
        /// <param name="directoryInArchive">
        /// specifies a directory path to use to override any path in the fileName,
        /// when writing  the file into the archive.
        /// </param>
        /// 
        /// <returns>The ZipEntry added.</returns>
        /// 
        public static ZipArchiveEntry AddFile(this ZipArchive destination, string sourceFileName, string directoryInArchive) {
            string archiveNameForEntry = ZipHelper.NameInArchive(sourceFileName, directoryInArchive);
            return DoCreateEntryFromFile(destination, sourceFileName, archiveNameForEntry, null);
        }



        /// <summary>
        /// Adds a file to a ZipFile, using the a file name for the entry specified in the <c>entryName</c> parameter.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        ///   This method seelcts the file specified in <c>fileName</c>, and 
        ///   adds it to the <see cref="ZipArchive"/> with the entry name <c>entryName</c>
        /// </para>
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="sourceFileName">The name of the file to add. It should refer to a file in the filesystem.  The name of
        /// the file may be a relative path or a fully-qualified path.</param>
        /// <param name="entryName">The name of the file, as it will be encoded into the zip archive.
        /// The name of the file may be a relative path or a fully-qualified path.</param>
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry AddFileEntry(this ZipArchive destination, string sourceFileName, string entryName) {
            // entryName is used exactly as given and does not pass through NameInArchive.
            return DoCreateEntryFromFile(destination, sourceFileName, entryName, null);
        }


        /// <summary>
        /// This is shared by the AddFile variants. A null compressionLevel leaves the entry's level
        /// as CreateEntry set it.
        /// </summary>
        internal static ZipArchiveEntry DoCreateEntryFromFile(ZipArchive destination, string sourceFileName,
            string entryName, Nullable<CompressionLevel> compressionLevel) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (sourceFileName == null) throw new ArgumentNullException("sourceFileName");
            if (entryName == null) throw new ArgumentNullException("entryName");

            var entry = destination.CreateEntry(entryName, sourceFileName);

            if (compressionLevel.HasValue) entry.CompressionLevel = compressionLevel.Value;
            // All three entry times come from the source file's last write time, which
            // GetLastWriteTime returns as local time.
            entry.LastAccessDateTime = entry.LastModifiedDateTime = entry.CreationDateTime = File.GetLastWriteTime(sourceFileName);

            return entry;
        }


        /// <summary>
        /// Add or update a directory in a zip archive.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the specified directory does not exist in the archive, then this 
        /// method is the same as <see cref="AddDirectory(ZipArchive, string)" /> . If the
        /// specified directory does exist, within the archive, then this method
        /// updates any files that already exist within the archive for the specified
        /// filesystem directory and adds any files in the filesystem directory that do not
        /// exists in the zip archive.  Any files that exist within the zip archive
        /// but do not exist in the specified on-disk filesystem directory are left
        /// unchanged in the zip archive. 
        /// </para>
        /// 
        /// <para>
        ///    This method will not remove entries from the zip archive, even if,
        ///    within the filesystem, a directory is emptied.
        /// </para>
        /// </remarks>
        /// 
        /// <param name="destination"></param>
        /// <param name="directoryName">
        /// The path to the directory to be added to the zip archive, or updated
        /// in the zip archive.
        /// </param>
        /// 
        /// <returns>The ZipEntry added.</returns>
        /// 
        public static ZipArchiveEntry UpdateDirectory(this ZipArchive destination, string directoryName) {
            // This returns null when the directory is placed at the archive root, since no folder
            // entry is created there.
            return UpdateDirectory(destination, directoryName, null);
        }


        /// <summary>
        /// Add or update a directory in the zip archive at the specified root
        /// directory path in the archive.
        /// </summary>
        ///
        /// <remarks>
        /// If the specified directory does not exist within the archive, then
        /// this method is the same as <see cref="AddDirectory(ZipArchive, string,string)"/>.
        /// If the specified directory does exist within the archive, then this method updates
        /// any files that already exist within the archive for the specified
        /// filesystem directory and adds any files in the filesystem directory that do not
        /// exists in the zip archive.  Any files that exist within the zip archive
        /// but do not exist in the specified on-disk filesystem directory are left
        /// unchanged in the zip archive. 
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="directoryName">The path to the directory to be added to the zip archive, or
        /// updated in the zip archive.</param>
        ///
        /// <param name="directoryPathInArchive">
        /// Specifies a directory path to use to override any path in the
        /// <c>DirectoryName</c>.  This path may, or may not, correspond to a real directory in the current
        /// filesystem.  If the files within the zip are later extracted, this is the path used for the extracted file.
        /// Passing null (Nothing in VB) or the empty string ("") will use the root path for the item.
        /// </param>
        ///
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry UpdateDirectory(this ZipArchive destination, string directoryName, string directoryPathInArchive) {
            // With addOnly false, each file on disk is removed by name and re-added through
            // UpdateFile. Entries with no matching file on disk are kept.
            return DoAddOrUpdateDirectory(destination, directoryName, directoryPathInArchive, false);
        }


        /// <summary>
        /// Updates the given entry in the ZipFile, using the given stream as content for
        /// the file contained in the archive.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Calling <c>UpdateEntry(name, stream)</c> is equivalent to calling RemoveEntry()
        /// and then calling AddEntry().
        /// </para>
        /// This method is useful if the stream contains text data.
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to update.</param>
        /// <param name="stream">The ZipEntrySource to use to get new content for the entry. If the source is a
        /// ZipEntrySourceStream, it must be open already. It will be read
        /// from during the call to <see cref="ZipArchive.Save()"/> or one of its overloads.</param>
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry UpdateEntry(this ZipArchive destination, string entryName, Stream stream) {
            if (destination == null) throw new ArgumentNullException("destination");
            // Removing first keeps the old entry from sitting beside the new one under the same
            // name.
            destination.RemoveEntryForUpdate(entryName);
            return AddEntry(destination, entryName, stream);
        }


        /// <summary>
        /// Updates the given entry in the ZipFile, using the given string as content for
        /// the file contained in the archive.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Calling <c>UpdateEntry(name, stream)</c> is equivalent to calling RemoveEntry() and then calling
        /// AddEntry().
        /// </para>
        /// This method is useful if the content for the updated entry is in a string.
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to update.</param>
        /// <param name="content">The content to be encoded into to the entry in the archive.</param>
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry UpdateEntry(this ZipArchive destination, string entryName, string content) {
            // Argument checks happen in the encoding overload. Encoding.Default is the system ANSI
            // code page.
            return UpdateEntry(destination, entryName, content, Encoding.Default);
        }


        /// <summary>
        /// Updates the given entry in the ZipFile, using the given byte data as content
        /// for the file contained in the archive.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Calling <c>UpdateEntry(name, stream)</c> is equivalent to calling RemoveEntry() and then calling
        /// AddEntry().
        /// </para>
        /// This method is useful if the updated content for the entry is already loaded into a byte array.
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to update.</param>
        /// <param name="byteContent">The content to encode into the entry in the archive.</param>
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry UpdateEntry(this ZipArchive destination, string entryName, byte[] byteContent) {
            if (destination == null) throw new ArgumentNullException("destination");
            // The old entry is removed before byteContent is checked, so a null byteContent throws
            // only after that removal.
            destination.RemoveEntryForUpdate(entryName);
            return AddEntry(destination, entryName, byteContent);
        }


        /// <summary>
        /// Updates the given ZipEntry in the ZipFile, using the given string as content
        /// for the file contained in the archive.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Calling <c>UpdateEntry(name, stream)</c> is equivalent to calling RemoveEntry() and then calling
        /// AddEntry().
        /// </para>
        /// This method is useful if the content for the updated entry is in a string.
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="entryName">The name of the entry to update.</param>
        /// <param name="content">The content to encode into the entry in the archive.</param>
        /// <param name="encoding">The text encoding to use when encoding the string.
        /// Be aware: This is distinct from the text encoding used when the ZIP
        /// spec encodes the file name. For that
        /// <see cref="ZipArchive.AlternateEncoding"/> and <see cref="ZipArchive.AlternateEncodingUsage"/>.
        /// </param>
        /// <returns>The ZipEntry added.</returns>
        public static ZipArchiveEntry UpdateEntry(this ZipArchive destination, string entryName, string content, Encoding encoding) {
            if (destination == null) throw new ArgumentNullException("destination");
            destination.RemoveEntryForUpdate(entryName);
            return AddEntry(destination, entryName, content, encoding);
        }


        /// <summary>
        /// Updates the given file in the zip archive, using the file system file to read file data and metadata. If a file with the same name does not yet exist
        /// in the archive, this method works the same as <see cref="AddFile(ZipArchive, string)"/> 
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="fileName">The name of the file to be added to the archive, or updated in the archive.  If the name is a relative file name, it will be
        /// interpreted relative to the current working directory. If the file exists, it will be read and added to the archive. The name of the entry added to the archive will be the
        /// <c>fileName</c> provided here. </param>
        /// <returns>The updated ZipEntry.</returns>
        public static ZipArchiveEntry UpdateFile(this ZipArchive destination, string fileName) {
            return UpdateFile(destination, fileName, null);
        }


        /// <summary>
        /// Updates the given file in the archive, using the given root directory path in the archive.  If a file with the same name does not exist
        /// in the archive, this method works the same as <see cref="AddFile(ZipArchive, string, string)"/>.
        /// </summary>
        ///
        /// <param name="destination"></param>
        /// <param name="sourceFileName">The name of the file to add or update in the archive.</param>
        /// <param name="directoryPathInArchive">Specifies a directory path to use to override any path in the fileName, when writing
        /// the file into the archive.</param>
        /// <returns>The updated ZipEntry.</returns>
        public static ZipArchiveEntry UpdateFile(this ZipArchive destination, string sourceFileName, string directoryPathInArchive) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (sourceFileName == null) throw new ArgumentNullException("sourceFileName");

            // The name is computed the same way AddFile computes it, so the removal targets
            // exactly the name AddFile then creates.
            string archiveNameForEntry = ZipHelper.NameInArchive(sourceFileName, directoryPathInArchive);

            // If no entry has that name, this call acts as a plain add.
            destination.RemoveEntryIfExist(archiveNameForEntry);
            return AddFile(destination, sourceFileName, directoryPathInArchive);
        }


        /// <summary>
        /// Prepare to update existing entries in an archive and add new entries, from a list of files.
        /// </summary>
        /// <seealso cref="Alrizo.Compression.Zip.ZipArchiveExtensions.UpdateFiles(ZipArchive, IEnumerable&lt;string&gt;, string)"/>
        public static void UpdateFiles(this ZipArchive destination, System.Collections.Generic.IEnumerable<String> fileNames) {
            UpdateFiles(destination, fileNames, null);
        }


        /// <summary>
        /// Prepare to update existing entries in an archive and add new entries, from a list of files.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This method is useful for transactional update of selected entries in a zip archive. 
        /// Suppose the zip archive file already exists, and you want to update just a few
        /// entries in that archive. The names of the entries to be updated are
        /// "Content\Readme.theme" and "Content\Image1.jpg".  This method removes those
        /// entries from the archive (if they exist) and then re-adds each entry,
        /// as necessary, by reading the entry content from the filesystem.
        /// </para>
        /// 
        /// <para>
        /// If an entry with a matching name is not found in the archive, then the file specified
        /// in the <c>fileNames</c> param would be added, as if <see cref="AddFiles(ZipArchive, IEnumerable&lt;string&gt;, string)"/> were invoked.
        /// </para>
        /// 
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="fileNames">The list containing the names of the files that should be added or updated in the ZipFile archive.</param>
        /// <param name="directoryPathInArchive">Optional root directory path in archive. Defaults to null or empty.</param>
        public static void UpdateFiles(this ZipArchive destination, System.Collections.Generic.IEnumerable<String> fileNames, string directoryPathInArchive) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (fileNames == null) throw new ArgumentNullException("fileNames");

            // Each file is updated in turn, and OperationCancelled is neither reset nor checked in
            // this loop.
            foreach (String filename in fileNames) {
                UpdateFile(destination, filename, directoryPathInArchive);
            }
        }


        /// <summary>
        /// Updates the named item at the archive root.
        /// </summary>
        public static void UpdateItem(this ZipArchive destination, string fileOrDirectoryName) {
            UpdateItem(destination, fileOrDirectoryName, null);
        }

        /// <summary>
        /// Updates the named item at the given archive path.
        /// </summary>
        public static void UpdateItem(this ZipArchive destination, string fileOrDirectoryName, string directoryPathInArchive) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (string.IsNullOrEmpty(fileOrDirectoryName)) throw new ArgumentNullException("fileOrDirectoryName");

            // The file test comes before the directory test. A missing path throws without
            // touching the archive.
            if (File.Exists(fileOrDirectoryName))
                UpdateFile(destination, fileOrDirectoryName, directoryPathInArchive);
            else if (Directory.Exists(fileOrDirectoryName))
                UpdateDirectory(destination, fileOrDirectoryName, directoryPathInArchive);
            else throw new FileNotFoundException(string.Format("That file or directory ({0}) does not exist!", fileOrDirectoryName));
        }


        /// <summary>
        /// Remove the specified entries from a ZipFile archive.
        /// </summary>
        ///
        /// <param name="destination"></param>
        /// <param name="entriesToRemove">The entries contained in this ICollection will be
        /// removed from the archive.</param>
        public static void RemoveEntries(this ZipArchive destination, ICollection<string> entriesToRemove) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (entriesToRemove == null) throw new ArgumentNullException("entriesToRemove");

            // Names are removed one at a time, so an exception part-way through leaves the earlier
            // removals in effect.
            foreach (string name in entriesToRemove) {
                destination.RemoveEntryIfExist(name);
            }
        }


        /// <summary>
        /// Remove the specified entries from a ZipFile archive.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This variation on <see cref="ZipArchiveExtensions.RemoveEntries(ZipArchive, ICollection&lt;string&gt;)" /> accepts
        /// a collection of <see cref="ZipArchiveEntry"/>.
        /// </para>
        /// </remarks>
        ///
        /// <param name="destination"></param>
        /// <param name="entriesToRemove">The entries contained in this ICollection will be
        /// removed from the archive.</param>
        public static void RemoveEntries(this ZipArchive destination, ICollection<ZipArchiveEntry> entriesToRemove) {
            if (destination == null) throw new ArgumentNullException("destination");
            if (entriesToRemove == null) throw new ArgumentNullException("entriesToRemove");

            foreach (ZipArchiveEntry entry in entriesToRemove) {
                // Removal goes straight through RemoveEntry, with no lookup by name.
                destination.RemoveEntry(entry);
            }
        }
    }
}
