using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Data;

namespace Alrizo.Task.Model
{
    using Alrizo.Data.Entity;
    using Alrizo.DataActions;
    using Alrizo.Serialization.Compact;
    using FileStorage = Alrizo.DataActions.LocalFileStorage;
    using DBStorage = Alrizo.DataActions.LocalDbStorage;

    /// <summary>
    /// Wraps a file or database backend chosen by LocalStorageType and passes all table work
    /// through to it.
    /// </summary>
    [Serializable]
    internal class LocalStorage : ICompactSerialization, ILocalStorage, IDisposable
    {
        #region Fields
        /// <summary>
        /// Every public member forwards to this backend; it is replaced when the type changes or on
        /// deserialization.
        /// </summary>
        private ILocalStorage storage;
        #endregion Fields
        #region Ctors and Dtors
        /// <summary>
        /// Ctor
        /// </summary>
        private LocalStorage() { }

        /// <summary>
        /// Ctor
        /// </summary>
        public LocalStorage(LocalStorageType storageType, string dataDirectory)
        {
            this.storage = CreateLocalStorage(storageType, dataDirectory);
        }
        /// <summary>
        /// Create LocalStorage
        /// </summary>
        private ILocalStorage CreateLocalStorage(LocalStorageType storageType, string dataDirectory)
        {
            dataDirectory = MakeDataDirectory(storageType, dataDirectory);
            switch (storageType)
            {
                // Any type other than SQLite or SqlServer, including values not defined in the
                // enum, falls back to plain file storage using the directory unchanged.
                default:
                    return new FileStorage(dataDirectory);
                case LocalStorageType.SQLite:
                case LocalStorageType.SqlServer:
                    return new DBStorage(dataDirectory, storageType);
            }
        }
        /// <summary>
        /// To make data directory path
        /// </summary>
        static string MakeDataDirectory(LocalStorageType storageType, string dataDirectory)
        {
            // A full path already ending in ".mdf" or ".db3" has that extension removed first, so it
            // is not given a second one; any other dot belongs to the name. For example
            // "data\\tasks.mdf" with SQLite becomes the full path ending "tasks.db3".
            dataDirectory = System.IO.Path.GetFullPath(dataDirectory);
            if (new[] { ".db3", ".mdf" }.Contains(System.IO.Path.GetExtension(dataDirectory), StringComparer.OrdinalIgnoreCase))
                dataDirectory = dataDirectory.RemoveExtension();
            switch (storageType)
            {
                case LocalStorageType.SQLite:
                    return dataDirectory + ".db3";
                case LocalStorageType.SqlServer:
                    return dataDirectory + ".mdf";
                default:
                    return dataDirectory;
            }
        }
        #endregion Ctors and Dtors
        /// <summary>
        /// Change Storage Type
        /// </summary>
        private void ChangeStorageType(LocalStorageType storageType)
        {
            // A new backend is built from the current directory, whose extension MakeDataDirectory
            // swaps for the one that fits the new type. The old backend is replaced without being
            // disposed here.
            storage = CreateLocalStorage(storageType, DataDirectory);
        }
        /// <summary>
        /// Change DataDirectory
        /// </summary>
        private void ChangeDataDirectory(string dataDirectory)
        {
            // Only the path on the current backend changes; the backend itself is kept, and the
            // extension follows the current storage type.
            this.storage.DataDirectory = MakeDataDirectory(this.StorageType, dataDirectory);
        }
        #region Methods
        /// <summary>
        /// Deserialize
        /// </summary>
        public void Deserialize(DeserializationArchive archive)
        {
            // The order of reads must match the order of writes in Serialize: version, type as an
            // integer, then directory.
            archive.ReadVersion();
            var storageType = (LocalStorageType)archive.ReadInt32();
            var dataDirectory = archive.ReadString(true);
            // The backend is rebuilt from the stored values, which runs the path through
            // MakeDataDirectory again.
            storage = CreateLocalStorage(storageType, dataDirectory);
        }
        /// <summary>
        /// Serialize
        /// </summary>
        public void Serialize(SerializationArchive archive)
        {
            // Bump this version if the field layout written below changes, since Deserialize reads
            // the fields in a fixed order.
            archive.WriteVersion((byte)1, (byte)0, (byte)0, (byte)0);
            archive.Write((int)storage.StorageType);
            // The stored directory already carries the backend extension; it is stripped and added
            // back when read.
            archive.Write(DataDirectory, true);
        }
        #endregion Methods
        /// <summary>
        /// Underlying Storage
        /// </summary>
        public ILocalStorage UnderlyingStorage => storage;

        #region Properties
        /// <summary>
        /// Header Version
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HeaderVersion { get => storage.HeaderVersion; set => storage.HeaderVersion = value; }
        /// <summary>
        /// Storage Type
        /// </summary>
        public LocalStorageType StorageType
        {
            get => storage.StorageType;
            set
            {
                // Setting the same type keeps the existing backend and its state.
                if (StorageType != value)
                {
                    ChangeStorageType(value);
                }
            }
        }
        /// <summary>
        /// DataDirectory
        /// </summary>
        public string DataDirectory
        {
            get
            {
                return storage.DataDirectory;
            }
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    // Normalised to a full path before comparing, so a relative path naming the
                    // current location causes no change.
                    value = System.IO.Path.GetFullPath(value);
                }
                // The comparison ignores case, so a value differing only in letter case is treated
                // as the same directory and leaves the backend untouched.
                if (!string.Equals(this.DataDirectory, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    ChangeDataDirectory(value);
                }
            }
        }
        /// <summary>
        /// Connection
        /// </summary>
        public object Connection => storage.Connection;
        #endregion Properties
        #region Methods
        public void DropStorage()
        {
            storage.DropStorage();
        }
        /// <summary>
        /// CreateTable
        /// </summary>
        public bool CreateTable(DataTable table)
        {
            return storage.CreateTable(table);
        }
        /// <summary>
        /// DropTable
        /// </summary>
        /// <param name="tableName">table name</param>
        public bool DropTable(string tableName)
        {
            return storage.DropTable(tableName);
        }
        /// <summary>
        /// DeleteTable
        /// </summary>
        /// <param name="tableName">table name</param>
        public bool DeleteTable(string tableName)
        {
            return storage.DeleteTable(tableName);
        }
        /// <summary>
        /// Exists the table
        /// </summary>
        public bool ExistsTable(string tableName)
        {
            return storage.ExistsTable(tableName);
        }
        /// <summary>
        /// Rename a specified table
        /// </summary>
        public bool RenameTable(string fromName, string toName)
        {
            return storage.RenameTable(fromName, toName);
        }
        /// <summary>
        /// Query the storage
        /// </summary>
        public DataTable QueryTable(DataTable table, string filter, int skip, int take)
        {
            var result = storage.QueryTable(table, filter, skip, take);
            // When the backend returns null, an empty copy of the given table's schema is returned
            // instead; null comes back only if both the result and the table are null.
            return result == null && table == null ? null : result ?? table.Clone();
        }
        /// <summary>
        /// Query the storage
        /// </summary>
        public IDataReader Query(DataTable table, string filter, int skip, int take)
        {
            return storage.Query(table, filter, skip, take);
        }
        /// <summary>
        /// Query the storage
        /// </summary>
        public IEnumerable<T> Query<T>(DataTable table, string filter, int skip, int take, IDictionary<string, string> map)
        {
            return storage.Query<T>(table, filter, skip, take, map);
        }
        /// <summary>
        /// Save an existing table to storage
        /// </summary>
        /// <returns>affect records</returns>
        public int Save(DataTable source)
        {
            return storage.Save(source);
        }
        /// <summary>
        /// Save a datareader to storage
        /// </summary>
        /// <returns>affect records</returns>
        public int Save(DataTable table, IDataReader source)
        {
            return storage.Save(table, source);
        }
        /// <summary>
        /// Save a list data to storage
        /// </summary>
        /// <returns>affect records</returns>
        public int Save<T>(DataTable table, IEnumerable<T> source) where T : class
        {
            return storage.Save(table, source);
        }
        /// <summary>
        /// Append a table to storage
        /// </summary>
        /// <returns>Affect records</returns>
        public int Append(DataTable source)
        {
            return storage.Append(source);
        }
        /// <summary>
        /// Append a list object to storage
        /// </summary>
        public int Append<T>(DataTable table, IEnumerable<T> source) where T : class
        {
            return storage.Append<T>(table, source);
        }
        #endregion Methods

        /// <summary>
        /// To Dispose
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)storage).Dispose();
        }
    }
}
