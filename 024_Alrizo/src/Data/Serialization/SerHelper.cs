using System;
using System.IO;
using System.Data;
using System.IO.Compression;
using System.Diagnostics;
using Alrizo.Utility;

namespace Alrizo.Data.Serialization
{
    /// <summary>
    /// Helper methods for DataTable and DataSet.
    /// </summary>
    internal static class SerHelper
    {

        /// <summary>
        /// Gets the user data path.
        /// </summary>
        private static String UserDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Alrizo", "v2");

        /// <summary>
        /// Deserializes the schema of a DataTable from the given byte[].
        /// </summary>
        /// <param name="data">The serialized schema.</param>
        /// <param name="headerVersion">Serialization protocol version</param>
        /// <returns>The DataTable schema instance.</returns>
        public static DataTable DeserializeDataTableSchema(Byte[] data, Int32 headerVersion = 2)
        {

            DataTable dt = new DataTable();

            // Empty data, such as the result of a failed version 1 conversion, gives an empty
            // table instead of an error.
            if (data.Length == 0)
            {
                return dt;
            }

            // Version 1 data is written to a temporary .dts-v1 file and converted by bcutil. The
            // converter is expected to produce a .dts-v2 file next to it, which is read back and
            // deleted.
            if (headerVersion == 1)
            {
                var name = Path.Combine(UserDataFolder, $"{Path.GetRandomFileName()}.dts-v1");
                var folder = Path.GetDirectoryName(name);

                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                try
                {
                    File.WriteAllBytes(name, data);

                   ExecBcUtil(name, true);

                    name = Path.ChangeExtension(name, ".dts-v2");
                    // If no converted file appears, the original version 1 bytes are passed to
                    // ReadXmlSchema.
                    if (File.Exists(name))
                    {
                        data = File.ReadAllBytes(Path.ChangeExtension(name, ".dts-v2"));
                        File.Delete(name);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            using (var mstr = new MemoryStream(data))
            {
                dt.ReadXmlSchema(mstr);
                return dt;
            }
        }

        /// <summary>
        /// Deserializes the schema of a DataSet instance from
        /// the given byte[].
        /// </summary>
        /// <param name="data">The serialized schema.</param>
        /// <returns>The DataSet schema instance.</returns>
        public static DataSet DeserializeDataSetSchema(Byte[] data)
        {
            DataSet ds = new DataSet();
            using (MemoryStream mstr = new MemoryStream(data))
            {
                ds.ReadXmlSchema(mstr);
                return ds;
            }
        }

        /// <summary>
        /// Serializes the schema of a DataTable instance to
        /// a byte[].
        /// </summary>
        /// <param name="dataTable">The schema instance to serialize.</param>
        /// <returns>The serialized schema.</returns>
        public static Byte[] SerializeDataTableSchema(DataTable dataTable, Int32 headerVersion = 2)
        {
            using (MemoryStream mstr = new MemoryStream(4096))
            {

                // Version 1 output is written to a temporary .dts-v2 file and converted by bcutil
                // into .dts-v1. Any failure gives an empty array.
                if (headerVersion == 1)
                {
                    var name = Path.Combine(UserDataFolder, $"{Path.GetRandomFileName()}.dts-v2");

                    try
                    {
                        dataTable.WriteXmlSchema(name);
                        ExecBcUtil(name, true);

                        name = Path.ChangeExtension(name, ".dts-v1");
                        if (File.Exists(name))
                        {
                            var data = File.ReadAllBytes(Path.ChangeExtension(name, ".dts-v1"));
                            File.Delete(name);
                            return data;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    return Array.Empty<Byte>();
                }

                dataTable.WriteXmlSchema(mstr);
                return mstr.ToArray();
            }
        }

        /// <summary>
        /// Serializes the schema of a DataSet instance to
        /// a byte[].
        /// </summary>
        /// <param name="dataSet">The schema instance to serialize.</param>
        /// <returns>The serialized schema.</returns>
        public static Byte[] SerializeDataSetSchema(DataSet dataSet)
        {
            using (MemoryStream mstr = new MemoryStream(4096))
            {
                dataSet.WriteXmlSchema(mstr);
                return mstr.ToArray();
            }
        }

        /// <summary>
        /// Gets the path of the binary serialization file converter utility.
        /// The necessary binaries are unpacked from assembly resource
        /// if they are not installed yet
        /// </summary>
        private static string GetBinaryConverter()
        {
            // The converter is installed once per machine in the common application data folder,
            // and is unpacked only when the executable is missing.
            var utilFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alrizo", "v2", "bcutil");
            var ext = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows) ? ".exe" : "";
            var conv = Path.Combine(utilFolder, $"bcutil{ext}");

            if (!File.Exists(Path.Combine(utilFolder, conv)))
            {
                if (!Directory.Exists(utilFolder))
                {
                    Directory.CreateDirectory(utilFolder);
                }

                var assembly = typeof(SerHelper).Assembly;
                var tempFile = Path.GetTempFileName();

                try
                {
                    using (var stream = assembly.GetManifestResourceStream("Alrizo.Data.Access.Resources.bcutil.bin"))
                    using (var file = File.Create(tempFile))
                    {
                        stream.CopyTo(file);
                    }
                    // The resource is a zip archive, so it is copied to a temporary file and
                    // extracted. Existing files are overwritten.
                    using (var zip = ZipFile.OpenRead(tempFile)) foreach (var entry in zip.Entries) if (entry.Name.Length > 0) { Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(utilFolder, entry.FullName))); entry.ExtractToFile(Path.Combine(utilFolder, entry.FullName), true); }

                    // On platforms other than Windows the packaged file ends in .exe and is
                    // renamed to a plain name.
                    if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                    {
                        IOUtil.RenameFile(conv + ".exe", conv);
                    }
                }
                finally
                {
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                }
            }
            return conv;
        }

        /// <summary>
        /// Executes the bcutil and converts the serialized data file
        /// passed in filename argument.
        /// Returns false if the utility is not available.
        /// </summary>
        private static bool ExecBcUtil(string fileName, bool removeInputFile = false)
        {
            var utilExe = GetBinaryConverter();
            if (!File.Exists(utilExe))
            {
                return false;
            }

            var info = new ProcessStartInfo
            {
                FileName = utilExe,
                Arguments = "\"" + fileName + "\"",
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                RedirectStandardError = true
            };

            var process = Process.Start(info);
            try
            {
                // Output is read while the process runs. The input file is deleted before
                // any error is raised.
                var errorTask = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                var error = errorTask.Result;
                process.WaitForExit();

                try
                {
                    if (removeInputFile && File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                catch { }

                // Any text on stdout or stderr counts as failure; a successful run must print
                // nothing.
                if (!string.IsNullOrEmpty(error) || !string.IsNullOrEmpty(output))
                {
                    throw new ApplicationException("error occur: " + (string.IsNullOrEmpty(error) ? output : error));
                }

                return true;
            }
            finally
            {
                process.Dispose();
            }
        }
    }
}
