// Stand-in for XPO's data layers and providers (DevExpress.Xpo: IDataLayer, SimpleDataLayer, ThreadSafeDataLayer,
// XpoDefault; DevExpress.Xpo.DB: IDataStore, InMemoryDataStore, SelectedData, ...). An InMemoryDataStore keeps the
// objects in memory (stores opened with the same in-memory connection string share them for the life of the process;
// raw SQL given to a Session answers as an empty database). Any other connection string opens a SQL Server database
// (MSSqlConnectionProvider.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public interface IDataLayer : IDisposable
    {
        XPDictionary Dictionary { get; }
        IDataStore ConnectionProvider { get; }
        AutoCreateOption AutoCreateOption { get; }
    }

    public class SimpleDataLayer : IDataLayer
    {
        public SimpleDataLayer(IDataStore provider) : this(new ReflectionDictionary(), provider) { }

        public SimpleDataLayer(XPDictionary dictionary, IDataStore provider)
        {
            Dictionary = dictionary ?? new ReflectionDictionary();
            ConnectionProvider = provider ?? new InMemoryDataStore();
        }

        public XPDictionary Dictionary { get; }
        public IDataStore ConnectionProvider { get; }
        public AutoCreateOption AutoCreateOption => ConnectionProvider.AutoCreateOption;
        internal InMemoryDataStore Store => (InMemoryDataStore)ConnectionProvider;
        public virtual void Dispose() { }
    }

    public class ThreadSafeDataLayer : SimpleDataLayer
    {
        public ThreadSafeDataLayer(IDataStore provider) : base(provider) { }
        public ThreadSafeDataLayer(XPDictionary dictionary, IDataStore provider) : base(dictionary, provider) { }
    }

    public static class XpoDefault
    {
        static IDataLayer dataLayer;
        static Session session;

        /// <summary>The connection string the default data layer is made from when none was set.</summary>
        public static string ConnectionString { get; set; } = InMemoryDataStore.GetConnectionString("default");

        public static XPDictionary Dictionary { get; set; } = new ReflectionDictionary();

        public static bool TrackPropertiesModifications { get; set; }

        public static IDataLayer DataLayer
        {
            get
            {
                if (dataLayer == null) dataLayer = GetDataLayer(ConnectionString, Dictionary, AutoCreateOption.DatabaseAndSchema);
                return dataLayer;
            }
            set { dataLayer = value; }
        }

        public static Session Session
        {
            get { return session ?? (session = new Session()); }
            set { session = value; }
        }

        /// <summary>A disposed default session is not handed out again.</summary>
        internal static void Disposed(Session disposed) { if (session == disposed) session = null; }

        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption)
        {
            return InMemoryDataStore.ForConnectionString(connectionString, autoCreateOption);
        }

        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            return GetDataLayer(connectionString, new ReflectionDictionary(), autoCreateOption);
        }

        public static IDataLayer GetDataLayer(string connectionString, XPDictionary dictionary, AutoCreateOption autoCreateOption)
        {
            return new SimpleDataLayer(dictionary, GetConnectionProvider(connectionString, autoCreateOption));
        }

        public static IDataLayer GetDataLayer(IDataStore provider) { return new SimpleDataLayer(provider); }

        public static string GetConnectionPoolString(string connectionString) { return connectionString; }
    }
}

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { DatabaseAndSchema, SchemaOnly, None, SchemaAlreadyExists }

    public enum SortingDirection { Ascending, Descending }

    public interface IDataStore
    {
        AutoCreateOption AutoCreateOption { get; }
    }

    /// <summary>
    /// The objects of one database, kept in memory: per root persistent class, a table of rows by key.
    /// A row holds the member values as stored (references as the referenced key).
    /// </summary>
    public class InMemoryDataStore : IDataStore
    {
        static readonly Dictionary<string, InMemoryDataStore> byConnection = new Dictionary<string, InMemoryDataStore>(StringComparer.OrdinalIgnoreCase);

        internal readonly object SyncRoot = new object();
        readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();

        public InMemoryDataStore() : this(AutoCreateOption.DatabaseAndSchema) { }
        public InMemoryDataStore(AutoCreateOption autoCreateOption) { AutoCreateOption = autoCreateOption; }

        public AutoCreateOption AutoCreateOption { get; }
        public string ConnectionString { get; internal set; }

        public const string XpoProviderTypeString = "InMemoryDataStore";

        public static string GetConnectionString(string name) { return "XpoProvider=" + XpoProviderTypeString + ";Data Source=" + name; }

        /// <summary>One in-memory store per connection string (the same "database" for everyone who opens it); any other string opens SQL Server.</summary>
        internal static InMemoryDataStore ForConnectionString(string connectionString, AutoCreateOption option)
        {
            connectionString = connectionString ?? "";
            if (connectionString.IndexOf("XpoProvider=" + XpoProviderTypeString, StringComparison.OrdinalIgnoreCase) < 0)
                return new MSSqlConnectionProvider(connectionString, option);
            lock (byConnection)
            {
                if (!byConnection.TryGetValue(connectionString, out var store))
                {
                    store = new InMemoryDataStore(option);
                    store.ConnectionString = connectionString;
                    byConnection[connectionString] = store;
                }
                return store;
            }
        }

        internal sealed class Row
        {
            public string ClassName;
            public Type ClassType;
            public Dictionary<string, object> Values;
            public long Version;
        }

        internal sealed class Table
        {
            public readonly Dictionary<object, Row> Rows = new Dictionary<object, Row>();
            public long LastKey;
        }

        internal Table GetTable(XPClassInfo root)
        {
            lock (SyncRoot)
            {
                if (!tables.TryGetValue(root.FullName, out var t)) tables[root.FullName] = t = new Table();
                return t;
            }
        }

        // What a session reads and writes: the rows of a root class by key. A SQL Server store overrides these.

        internal virtual List<KeyValuePair<object, Row>> AllRows(XPClassInfo root)
        {
            lock (SyncRoot) return GetTable(root).Rows.ToList();
        }

        internal virtual Row FindRow(XPClassInfo root, object key)
        {
            lock (SyncRoot) return GetTable(root).Rows.TryGetValue(key, out var row) ? row : null;
        }

        /// <summary>Stores the row of an object of class ci (a new one when isNew).</summary>
        internal virtual void PutRow(XPClassInfo ci, object key, Row row, bool isNew)
        {
            lock (SyncRoot) GetTable(ci.RootClass).Rows[key] = row;
        }

        internal virtual void RemoveRow(XPClassInfo ci, object key)
        {
            lock (SyncRoot) GetTable(ci.RootClass).Rows.Remove(key);
        }

        /// <summary>The next generated key of a root class (integers count up from the highest key written).</summary>
        internal virtual object NextKey(XPClassInfo root, Type keyType)
        {
            if (keyType == typeof(Guid)) return Guid.NewGuid();
            var table = GetTable(root);
            lock (SyncRoot)
            {
                table.LastKey++;
                return keyType == typeof(long) ? (object)table.LastKey : Convert.ChangeType(table.LastKey, Nullable.GetUnderlyingType(keyType) ?? keyType);
            }
        }

        internal void NoteKey(XPClassInfo root, object key)
        {
            if (!(key is int || key is long)) return;
            var table = GetTable(root);
            lock (SyncRoot) table.LastKey = Math.Max(table.LastKey, Convert.ToInt64(key));
        }

        /// <summary>Raw SQL: the result sets of a query (none here: an empty database answers), or the rows a command affected.</summary>
        internal virtual SelectedData ExecuteQuery(string sql, string[] names, object[] values) { return new SelectedData(new SelectStatementResult()); }

        internal virtual int ExecuteNonQuery(string sql, string[] names, object[] values) { return 0; }
    }

    public class QueryParameterCollection : List<OperandValue>
    {
        public QueryParameterCollection() { }
        public QueryParameterCollection(params OperandValue[] parameters) : base(parameters) { }
    }

    public class SelectStatementResultRow
    {
        public SelectStatementResultRow(object[] values) { Values = values; }
        public object[] Values { get; }
    }

    public class SelectStatementResult
    {
        public SelectStatementResult() : this(new SelectStatementResultRow[0]) { }
        public SelectStatementResult(params SelectStatementResultRow[] rows) { Rows = rows; }
        public SelectStatementResultRow[] Rows { get; }
    }

    public class SelectedData
    {
        public SelectedData(params SelectStatementResult[] resultSet) { ResultSet = resultSet; }
        public SelectStatementResult[] ResultSet { get; }
    }

    public enum LockingOption { None, Optimistic }
}

namespace DevExpress.Xpo.DB.Exceptions
{
    /// <summary>Thrown when a saved object was changed in the store by another session since it was loaded.</summary>
    public class LockingException : Exception
    {
        public LockingException() : base("Cannot persist the object. It was modified or deleted (purged) by another application.") { }
    }

    public class SqlExecutionErrorException : Exception
    {
        public SqlExecutionErrorException(string sql, string parameters, Exception innerException) : base("Executing Sql '" + sql + "' with parameters '" + parameters + "' exception '" + innerException?.Message + "'", innerException) { }
    }

    public class UnableToOpenDatabaseException : Exception
    {
        public UnableToOpenDatabaseException(string connectionString, Exception innerException) : base("Unable to open database. Connection string: '" + connectionString + "'", innerException) { }
    }
}

namespace DevExpress.Xpo.Exceptions
{
    public class CannotLoadObjectsException : Exception
    {
        public CannotLoadObjectsException(string message) : base(message) { }
        public CannotLoadObjectsException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class PropertyMissingException : Exception
    {
        public PropertyMissingException(string objectType, string propertyName) : base("The '" + objectType + "' type does not contain the '" + propertyName + "' property.") { }
    }

    public class ObjectLayerSecurityException : Exception
    {
        public ObjectLayerSecurityException() : base("Access denied") { }
    }

    public class SessionMixingException : Exception
    {
        public SessionMixingException(Session session, object obj) : base("The object '" + obj + "' belongs to a different session.") { }
    }

    public class KeyPropertyAbsentException : Exception
    {
        public KeyPropertyAbsentException(string className) : base("The '" + className + "' class has no key property.") { }
    }
}
