// Stand-in for XPO's SQL Server provider (DevExpress.Xpo.DB.MSSqlConnectionProvider). The objects are kept in the
// SQL Server database that the connection string names, reached with System.Data.SqlClient, in the tables and columns
// that XPO gives them: a table per persistent class (its name or [Persistent]/[MapTo]; a class mapped to its parent's
// table adds its members there, any other subclass has a table of its own joined on the key), a column per persistent
// member (its name or [Persistent]), references stored as the referenced object's key, the key column (OID for
// XPObject) and the service columns OptimisticLockField, GCRecord (deferred deletion) and ObjectType (XPObjectType).
// Missing databases, tables and columns are made as the AutoCreateOption allows. Each read goes to the database
// (criteria and sorting are then evaluated by the session over the loaded objects); each write and delete is sent at
// once. The SQL is plain: bracketed names, @p0 parameters.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo.DB
{
    public class MSSqlConnectionProvider : InMemoryDataStore
    {
        public new const string XpoProviderTypeString = "MSSqlServer";

        readonly string sqlConnectionString;
        readonly Dictionary<string, HashSet<string>> columnsOf = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<XPClassInfo> ready = new HashSet<XPClassInfo>();
        readonly Dictionary<string, int> objectTypes = new Dictionary<string, int>();
        readonly Dictionary<int, string> typeNames = new Dictionary<int, string>();
        bool databaseChecked;

        public MSSqlConnectionProvider(string connectionString, AutoCreateOption autoCreateOption) : base(autoCreateOption)
        {
            ConnectionString = connectionString;
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            builder.Remove("XpoProvider");
            sqlConnectionString = builder.ConnectionString;
        }

        public static string GetConnectionString(string server, string userId, string password, string database)
        {
            return "XpoProvider=" + XpoProviderTypeString + ";data source=" + server + ";user id=" + userId + ";password=" + password + ";initial catalog=" + database + ";Persist Security Info=true";
        }

        public static string GetConnectionString(string server, string database)
        {
            return "XpoProvider=" + XpoProviderTypeString + ";data source=" + server + ";integrated security=SSPI;initial catalog=" + database;
        }

        // ----- connection -----

        /// <summary>An open connection; with DatabaseAndSchema a database that cannot be opened is created first, and a new or
        /// empty one gets the tables of all persistent classes.</summary>
        SqlConnection Open()
        {
            var connection = new SqlConnection(sqlConnectionString);
            try { connection.Open(); }
            catch (SqlException) when (!databaseChecked && AutoCreateOption == AutoCreateOption.DatabaseAndSchema)
            {
                connection.Dispose();
                var builder = new SqlConnectionStringBuilder(sqlConnectionString);
                var database = builder.InitialCatalog;
                builder.InitialCatalog = "master";
                using (var master = new SqlConnection(builder.ConnectionString))
                {
                    master.Open();
                    Execute(master, "CREATE DATABASE [" + database + "]");
                }
                connection = new SqlConnection(sqlConnectionString);
                connection.Open();
            }
            if (!databaseChecked && AutoCreateOption == AutoCreateOption.DatabaseAndSchema)
            {
                databaseChecked = true;
                // a database that XPO has not set up yet (no XPObjectType table) is taken as empty
                if (new SqlCommand("SELECT OBJECT_ID('XPObjectType')", connection).ExecuteScalar() is DBNull) CreateAllTables();
            }
            databaseChecked = true;
            return connection;
        }

        /// <summary>A new (or empty) database gets the tables of every persistent class of the loaded assemblies and
        /// the assemblies they reference, as XPO's schema update over all classes makes them.</summary>
        void CreateAllTables()
        {
            var xpo = typeof(PersistentBase).Assembly.GetName().Name;
            var seen = new HashSet<string>();
            var pending = new Queue<System.Reflection.Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            var dictionary = new ReflectionDictionary();
            while (pending.Count > 0)
            {
                var assembly = pending.Dequeue();
                if (assembly.IsDynamic || !seen.Add(assembly.FullName)) continue;
                var references = assembly.GetReferencedAssemblies();
                if (!references.Any(r => r.Name == xpo)) continue;
                foreach (var r in references.Where(r => !seen.Contains(r.FullName)))
                    try { pending.Enqueue(System.Reflection.Assembly.Load(r)); }
                    catch (System.IO.FileNotFoundException) { }
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(PersistentBase).IsAssignableFrom(t)))
                {
                    var ci = dictionary.GetClassInfo(type);
                    if (ci.IsPersistent && ci.TableName != null) EnsureSchema(ci);
                }
            }
        }

        static SqlCommand Command(SqlConnection connection, string sql, string[] names, object[] values)
        {
            var command = new SqlCommand(sql, connection);
            for (int i = 0; values != null && i < values.Length; i++)
                command.Parameters.AddWithValue("@" + (names != null && i < names.Length ? names[i].TrimStart('@') : "p" + i), ToDb(values[i]));
            return command;
        }

        static int Execute(SqlConnection connection, string sql, params object[] values)
        {
            using (var command = Command(connection, sql, null, values))
                try { return command.ExecuteNonQuery(); }
                catch (SqlException e) { throw new SqlExecutionErrorException(sql, string.Join(", ", values ?? new object[0]), e); }
        }

        int Execute(string sql, params object[] values)
        {
            lock (SyncRoot)
                using (var connection = Open()) return Execute(connection, sql, values);
        }

        /// <summary>The rows of a query, each as column name to value (DBNull as null).</summary>
        List<Dictionary<string, object>> Read(string sql, params object[] values)
        {
            var rows = new List<Dictionary<string, object>>();
            lock (SyncRoot)
                using (var connection = Open())
                using (var command = Command(connection, sql, null, values))
                using (var reader = Reader(command))
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
            return rows;
        }

        static SqlDataReader Reader(SqlCommand command)
        {
            try { return command.ExecuteReader(); }
            catch (SqlException e) { throw new SqlExecutionErrorException(command.CommandText, string.Join(", ", command.Parameters.Cast<SqlParameter>().Select(p => p.Value)), e); }
        }

        static object ToDb(object value)
        {
            // an unset date (DateTime.MinValue, before what SQL Server's datetime holds) is stored as null, as XPO does
            if (value == null || value is DateTime d && d == DateTime.MinValue) return DBNull.Value;
            if (value is Enum) return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            if (value is TimeSpan t) return t.TotalSeconds;
            if (value is char c) return c.ToString();
            return value;
        }

        static object FromDb(object value, Type type)
        {
            if (value == null || type == null) return value;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsInstanceOfType(value)) return value;
            if (type == typeof(Guid)) return value is byte[] b ? new Guid(b) : new Guid(value.ToString());
            if (type == typeof(TimeSpan)) return TimeSpan.FromSeconds(Convert.ToDouble(value));
            if (type == typeof(char)) return value.ToString().FirstOrDefault();
            if (type.IsEnum) return Enum.ToObject(type, value is string s ? Enum.Parse(type, s) : Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            return value;
        }

        // ----- mapping -----

        /// <summary>The tables an object of the class is kept in, root's first, each with the members it holds.</summary>
        static List<KeyValuePair<string, List<XPMemberInfo>>> Layout(XPClassInfo ci)
        {
            var chain = new List<XPClassInfo>();
            for (var c = ci; c != null && c.IsPersistent; c = c.BaseClass) chain.Insert(0, c);
            var layout = new List<KeyValuePair<string, List<XPMemberInfo>>>();
            XPClassInfo parent = null;
            foreach (var c in chain)
            {
                var inherited = parent == null ? new HashSet<string>() : new HashSet<string>(parent.PersistentProperties.Select(m => m.Name));
                var own = c.PersistentProperties.Where(m => !inherited.Contains(m.Name)).ToList();
                if (layout.Count > 0 && string.Equals(layout[layout.Count - 1].Key, c.TableName, StringComparison.OrdinalIgnoreCase))
                    layout[layout.Count - 1].Value.AddRange(own);
                else
                {
                    if (layout.Count > 0) own.Insert(0, c.KeyProperty);
                    layout.Add(new KeyValuePair<string, List<XPMemberInfo>>(c.TableName, own));
                }
                parent = c;
            }
            return layout;
        }

        static bool Inherits(XPClassInfo ci, Type type) { return ci.ClassType != null && type.IsAssignableFrom(ci.ClassType); }

        static bool HasLockField(XPClassInfo root) { return Inherits(root, typeof(XPCustomObject)) && root.OptimisticLocking; }

        static bool IsDeferredDeletion(XPClassInfo root)
        {
            if (!Inherits(root, typeof(XPCustomObject))) return false;
            var a = root.ClassType.GetCustomAttributes(typeof(DeferredDeletionAttribute), true).Cast<DeferredDeletionAttribute>().FirstOrDefault();
            return a?.Enabled ?? true;
        }

        static bool HasObjectType(XPClassInfo root) { return Inherits(root, typeof(XPObject)); }

        static string ColumnType(XPMemberInfo m)
        {
            if (m.FindAttributeInfo(typeof(DbTypeAttribute)) is DbTypeAttribute dbType) return dbType.DbColumnTypeName;
            if (m.ReferenceType != null) return ColumnType(m.ReferenceType.KeyProperty);
            return ColumnType(m.Converter?.StorageType ?? m.MemberType, m.MappingFieldSize);
        }

        static string ColumnType(Type type, int size)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) type = Enum.GetUnderlyingType(type);
            if (type == typeof(string)) return size <= 0 || size > 4000 ? "nvarchar(max)" : "nvarchar(" + size + ")";
            if (type == typeof(int) || type == typeof(uint)) return "int";
            if (type == typeof(long) || type == typeof(ulong)) return "bigint";
            if (type == typeof(short) || type == typeof(ushort)) return "smallint";
            if (type == typeof(byte) || type == typeof(sbyte)) return "tinyint";
            if (type == typeof(bool)) return "bit";
            if (type == typeof(decimal)) return "money";
            if (type == typeof(double) || type == typeof(TimeSpan)) return "float";
            if (type == typeof(float)) return "real";
            if (type == typeof(DateTime)) return "datetime";
            if (type == typeof(Guid)) return "uniqueidentifier";
            if (type == typeof(char)) return "nchar(1)";
            return "varbinary(max)";
        }

        /// <summary>The fields of a struct member (not a reference, no converter or column type of its own), which XPO keeps
        /// in columns of the owning table named after the member and the field; null for any other member.</summary>
        static List<System.Reflection.PropertyInfo> StructFields(XPMemberInfo m)
        {
            var type = m.MemberType;
            if (!type.IsValueType || type.IsPrimitive || type.IsEnum || Nullable.GetUnderlyingType(type) != null || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(TimeSpan) || type == typeof(DateTimeOffset)
                || m.Converter != null || m.FindAttributeInfo(typeof(DbTypeAttribute)) != null) return null;
            return type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(NonPersistentAttribute), true)).ToList();
        }

        static string FieldColumn(XPMemberInfo m, System.Reflection.PropertyInfo field)
        {
            return m.MappingField + ((field.GetCustomAttributes(typeof(PersistentAttribute), true).FirstOrDefault() as PersistentAttribute)?.MapTo ?? field.Name);
        }

        /// <summary>The columns (name, type) that a member is kept in.</summary>
        static IEnumerable<KeyValuePair<string, string>> ColumnsOf(XPMemberInfo m)
        {
            var fields = StructFields(m);
            if (fields == null) return new[] { new KeyValuePair<string, string>(m.MappingField, ColumnType(m)) };
            return fields.Select(f => new KeyValuePair<string, string>(FieldColumn(m, f),
                ColumnType(f.PropertyType, (f.GetCustomAttributes(typeof(SizeAttribute), true).FirstOrDefault() as SizeAttribute)?.Size ?? SizeAttribute.DefaultStringMappingFieldSize)));
        }

        // ----- schema -----

        /// <summary>The columns of a table or view, or null when there is none (as XPO, it looks in the database's catalog
        /// first and queries no table that is not there).</summary>
        HashSet<string> Columns(string table)
        {
            if (columnsOf.TryGetValue(table, out var known)) return known;
            try
            {
                lock (SyncRoot)
                    using (var connection = Open())
                    using (var exists = Command(connection, "SELECT OBJECT_ID(@p0)", null, new object[] { table }))
                    using (var command = Command(connection, "SELECT * FROM [" + table + "] WHERE 1 = 0", null, null))
                    {
                        if (exists.ExecuteScalar() is DBNull) return null;
                        using (var reader = command.ExecuteReader())
                        {
                            known = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                            for (int i = 0; i < reader.FieldCount; i++) known.Add(reader.GetName(i));
                        }
                    }
            }
            catch (SqlException) { return null; }
            return columnsOf[table] = known;
        }

        /// <summary>Makes the table with the columns given (name, type), or adds the columns that it lacks; the names of the
        /// columns made.</summary>
        List<string> EnsureTable(string table, string key, List<KeyValuePair<string, string>> columns)
        {
            if (AutoCreateOption != AutoCreateOption.DatabaseAndSchema && AutoCreateOption != AutoCreateOption.SchemaOnly) return new List<string>();
            var existing = Columns(table);
            if (existing == null)
            {
                var defs = columns.Select(c => "[" + c.Key + "] " + c.Value + (c.Key == key ? " NOT NULL PRIMARY KEY" : " NULL"));
                Execute("CREATE TABLE [" + table + "] (" + string.Join(", ", defs) + ")");
                columnsOf[table] = new HashSet<string>(columns.Select(c => c.Key), StringComparer.OrdinalIgnoreCase);
                return columns.Select(c => c.Key).ToList();
            }
            var made = new List<string>();
            foreach (var c in columns.Where(c => !existing.Contains(c.Key)))
            {
                Execute("ALTER TABLE [" + table + "] ADD [" + c.Key + "] " + c.Value + " NULL");
                existing.Add(c.Key);
                made.Add(c.Key);
            }
            return made;
        }

        /// <summary>As XPO does, a foreign key for each reference column made (none for [NoForeignKey]).</summary>
        void EnsureForeignKeys(string table, IEnumerable<XPMemberInfo> members, List<string> made)
        {
            foreach (var m in members.Where(m => m.ReferenceType != null && made.Contains(m.MappingField) && !m.HasAttribute(typeof(NoForeignKeyAttribute))))
            {
                var referenced = Layout(m.ReferenceType).LastOrDefault().Key;
                if (referenced == null || m.ReferenceType.KeyProperty == null) continue;
                Execute("ALTER TABLE [" + table + "] ADD CONSTRAINT [FK_" + table + "_" + m.MappingField + "] FOREIGN KEY ([" + m.MappingField
                    + "]) REFERENCES [" + referenced + "] ([" + m.ReferenceType.KeyProperty.MappingField + "])");
            }
        }

        void EnsureSchema(XPClassInfo ci)
        {
            lock (SyncRoot)
            {
                if (ready.Contains(ci)) return;
                var root = ci.RootClass;
                var key = root.KeyProperty;
                if (HasObjectType(root)) EnsureObjectTypeTable();
                bool first = true;
                foreach (var group in Layout(ci))
                {
                    var columns = group.Value.SelectMany(ColumnsOf).ToList();
                    if (first)
                    {
                        if (HasLockField(root)) columns.Add(new KeyValuePair<string, string>("OptimisticLockField", "int"));
                        if (IsDeferredDeletion(root)) columns.Add(new KeyValuePair<string, string>("GCRecord", "int"));
                        if (HasObjectType(root)) columns.Add(new KeyValuePair<string, string>("ObjectType", "int"));
                    }
                    EnsureForeignKeys(group.Key, group.Value, EnsureTable(group.Key, key?.MappingField, columns));
                    first = false;
                }
                ready.Add(ci);
            }
        }

        void EnsureObjectTypeTable()
        {
            EnsureTable("XPObjectType", "OID", new List<KeyValuePair<string, string>>
            {
                // as XPO makes it: an identity key, so the code's own INSERT of a type (name and assembly) gets one
                new KeyValuePair<string, string>("OID", "int IDENTITY(1,1)"),
                new KeyValuePair<string, string>("TypeName", "nvarchar(254)"),
                new KeyValuePair<string, string>("AssemblyName", "nvarchar(254)")
            });
        }

        /// <summary>The XPObjectType key of a class, registered when it is not there yet.</summary>
        int ObjectTypeOf(XPClassInfo ci)
        {
            lock (SyncRoot)
            {
                if (objectTypes.TryGetValue(ci.FullName, out var id)) return id;
                var found = Read("SELECT [OID] FROM [XPObjectType] WHERE [TypeName] = @p0", ci.FullName).FirstOrDefault();
                if (found != null) id = Convert.ToInt32(found["OID"]);
                else
                {
                    id = Convert.ToInt32(Read("SELECT MAX([OID]) AS [OID] FROM [XPObjectType]").Single()["OID"] ?? 0) + 1;
                    Execute("INSERT INTO [XPObjectType] ([OID], [TypeName], [AssemblyName]) VALUES (@p0, @p1, @p2)", id, ci.FullName, ci.AssemblyName);
                }
                return objectTypes[ci.FullName] = id;
            }
        }

        /// <summary>The class that an XPObjectType key names (by its type name among the loaded assemblies).</summary>
        XPClassInfo ClassOf(XPClassInfo root, object objectType)
        {
            if (objectType == null) return root;
            int id = Convert.ToInt32(objectType);
            if (!typeNames.TryGetValue(id, out var name))
                typeNames[id] = name = Read("SELECT [TypeName] FROM [XPObjectType] WHERE [OID] = @p0", id).FirstOrDefault()?["TypeName"] as string;
            if (name == null) return root;
            var ci = root.Dictionary.Classes.Cast<XPClassInfo>().FirstOrDefault(c => c.FullName == name);
            if (ci != null) return ci;
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            return type == null ? root : root.Dictionary.GetClassInfo(type);
        }

        // ----- rows -----

        List<KeyValuePair<object, Row>> Load(XPClassInfo root, object key)
        {
            EnsureSchema(root);
            var rootTable = Layout(root)[0].Key;
            var columns = Columns(rootTable);
            if (columns == null) return new List<KeyValuePair<object, Row>>();
            var keyColumn = root.KeyProperty.MappingField;
            var where = new List<string>();
            if (key != null) where.Add("[" + keyColumn + "] = @p0");
            if (IsDeferredDeletion(root) && columns.Contains("GCRecord")) where.Add("[GCRecord] IS NULL");
            var records = Read("SELECT * FROM [" + rootTable + "]" + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : ""), key == null ? new object[0] : new[] { key });
            var subtables = new Dictionary<string, Dictionary<object, Dictionary<string, object>>>(StringComparer.OrdinalIgnoreCase);
            var result = new List<KeyValuePair<object, Row>>();
            foreach (var record in records)
            {
                var id = FromDb(record[keyColumn], root.KeyProperty.MemberType);
                var ci = columns.Contains("ObjectType") ? ClassOf(root, record["ObjectType"]) : root;
                if (ci != root) EnsureSchema(ci);
                var values = new Dictionary<string, object>();
                bool first = true;
                foreach (var group in Layout(ci))
                {
                    var source = record;
                    if (!first)
                    {
                        if (!subtables.TryGetValue(group.Key, out var byKey))
                            subtables[group.Key] = byKey = Read("SELECT * FROM [" + group.Key + "]" + (key != null ? " WHERE [" + keyColumn + "] = @p0" : ""), key == null ? new object[0] : new[] { key })
                                .ToDictionary(r => FromDb(r[keyColumn], root.KeyProperty.MemberType));
                        byKey.TryGetValue(id, out source);
                    }
                    first = false;
                    if (source == null) continue;
                    foreach (var m in group.Value)
                        if (StructFields(m) is List<System.Reflection.PropertyInfo> fields)
                        {
                            var value = Activator.CreateInstance(m.MemberType);
                            foreach (var f in fields)
                                if (source.TryGetValue(FieldColumn(m, f), out var fv)) f.SetValue(value, MemberValue.Coerce(FromDb(fv, f.PropertyType), f.PropertyType));
                            values[m.Name] = value;
                        }
                        else if (source.TryGetValue(m.MappingField, out var v))
                            values[m.Name] = FromDb(v, m.ReferenceType != null ? m.ReferenceType.KeyProperty.MemberType : m.Converter?.StorageType ?? m.MemberType);
                }
                long version = columns.Contains("OptimisticLockField") && record["OptimisticLockField"] != null ? Convert.ToInt64(record["OptimisticLockField"]) : 0;
                result.Add(new KeyValuePair<object, Row>(id, new Row { ClassName = ci.FullName, ClassType = ci.ClassType, Values = values, Version = version }));
            }
            return result;
        }

        internal override List<KeyValuePair<object, Row>> AllRows(XPClassInfo root) { return Load(root, null); }

        internal override Row FindRow(XPClassInfo root, object key) { return key == null ? null : Load(root, key).FirstOrDefault().Value; }

        internal override void PutRow(XPClassInfo ci, object key, Row row, bool isNew)
        {
            lock (SyncRoot)
            {
                EnsureSchema(ci);
                var root = ci.RootClass;
                var keyColumn = root.KeyProperty.MappingField;
                if (!HasLockField(root)) row.Version = 0;
                bool first = true;
                foreach (var group in Layout(ci))
                {
                    var columns = new List<string>();
                    var values = new List<object>();
                    foreach (var m in group.Value.Where(m => m != root.KeyProperty))
                    {
                        row.Values.TryGetValue(m.Name, out var v);
                        if (StructFields(m) is List<System.Reflection.PropertyInfo> fields)
                            foreach (var f in fields)
                            {
                                columns.Add(FieldColumn(m, f));
                                values.Add(v == null ? null : f.GetValue(v));
                            }
                        else
                        {
                            columns.Add(m.MappingField);
                            values.Add(v);
                        }
                    }
                    if (first)
                    {
                        if (HasLockField(root)) { columns.Add("OptimisticLockField"); values.Add((int)row.Version); }
                        if (HasObjectType(root)) { columns.Add("ObjectType"); values.Add(ObjectTypeOf(ci)); }
                    }
                    first = false;
                    if (isNew)
                    {
                        columns.Insert(0, keyColumn);
                        values.Insert(0, key);
                        Execute("INSERT INTO [" + group.Key + "] (" + string.Join(", ", columns.Select(c => "[" + c + "]")) + ") VALUES ("
                                + string.Join(", ", values.Select((v, i) => "@p" + i)) + ")", values.ToArray());
                    }
                    else if (columns.Count > 0)
                    {
                        values.Add(key);
                        Execute("UPDATE [" + group.Key + "] SET " + string.Join(", ", columns.Select((c, i) => "[" + c + "] = @p" + i))
                                + " WHERE [" + keyColumn + "] = @p" + columns.Count, values.ToArray());
                    }
                }
            }
        }

        internal override void RemoveRow(XPClassInfo ci, object key)
        {
            lock (SyncRoot)
            {
                var root = ci.RootClass;
                var keyColumn = root.KeyProperty.MappingField;
                var layout = Layout(ci);
                if (IsDeferredDeletion(root))
                {
                    Execute("UPDATE [" + layout[0].Key + "] SET [GCRecord] = @p0 WHERE [" + keyColumn + "] = @p1", new Random().Next(1, int.MaxValue), key);
                    return;
                }
                foreach (var group in Enumerable.Reverse(layout))
                    Execute("DELETE FROM [" + group.Key + "] WHERE [" + keyColumn + "] = @p0", key);
            }
        }

        internal override object NextKey(XPClassInfo root, Type keyType)
        {
            if (keyType == typeof(Guid)) return Guid.NewGuid();
            lock (SyncRoot)
            {
                EnsureSchema(root);
                var max = Read("SELECT MAX([" + root.KeyProperty.MappingField + "]) AS [M] FROM [" + Layout(root)[0].Key + "]").Single()["M"];
                NoteKey(root, max == null ? 0L : Convert.ToInt64(max));
                return base.NextKey(root, keyType);
            }
        }

        // ----- raw SQL -----

        internal override SelectedData ExecuteQuery(string sql, string[] names, object[] values)
        {
            var rows = new List<SelectStatementResultRow>();
            lock (SyncRoot)
                using (var connection = Open())
                using (var command = Command(connection, sql, names, values))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(new SelectStatementResultRow(row.Select(v => v is DBNull ? null : v).ToArray()));
                    }
            return new SelectedData(new SelectStatementResult(rows.ToArray()));
        }

        internal override int ExecuteNonQuery(string sql, string[] names, object[] values)
        {
            lock (SyncRoot)
                using (var connection = Open())
                using (var command = Command(connection, sql, names, values))
                    return command.ExecuteNonQuery();
        }
    }
}
