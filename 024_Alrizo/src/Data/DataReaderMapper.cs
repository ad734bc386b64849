/*
 * Turns rows of an IDataReader into objects of T, or into object[] rows for a DataTable, by
 * building a LINQ expression tree once per reader and compiling it to a delegate. For T, a scalar
 * type is read from column 0; other types are built through a constructor or member initializer
 * matched against the reader's column names. The private ReaderContext is a minimal IDataContext
 * that supplies the mapping schema and per-column read expressions to
 * ConvertFromDataReaderExpression; most of its other members throw NotSupportedException. Each
 * compiled delegate fixes the reader's concrete type and column ordinals, so it only fits readers
 * of that same shape.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Internal.Common;
using LinqToDB.Expressions;

using System.Data.Common;
using LinqToDB.Interceptors;
using LinqToDB.Mapping;
using LinqToDB.Internal.SqlProvider;
using LinqToDB.Async;
using LinqToDB.Data;
using LinqToDB.Internal.Linq;
using LinqToDB.Linq;
using LinqToDB.Tools;
using LinqToDB.Extensions;

namespace Alrizo.Data
{
    using LinqToDB.DataProvider;
    using Alrizo.Mapping;
    using System.Threading.Tasks;


    public static class DataReaderMapper
    {

        /// <summary>
        /// Lazy: the reader is not touched until enumeration starts, and it is disposed when
        /// enumeration ends or is abandoned.
        /// </summary>
        public static IEnumerable<T> Map<T>(this IDataReader reader, MappingSchema mappingSchema = null)
        {
            return ReaderContext.Map<T>(mappingSchema, reader);
        }

        /// <summary>
        /// The delegate is compiled against this reader's current columns; the caller drives Read()
        /// and invokes it once per row.
        /// </summary>
        public static Func<IDataReader, T> GetMap<T>(this IDataReader reader, MappingSchema mappingSchema = null)
        {
            return ReaderContext.GetMap<T>(mappingSchema, reader);
        }

        /// <summary>
        /// The delegate fills an object[] laid out by the table's column ordinals; mappings rename
        /// reader column names to table column names.
        /// </summary>
        public static Action<IDataReader, object[]> GetMap(this IDataReader reader, DataTable table, IDictionary<string, string> mappings = null, MappingSchema mappingSchema = null)
        {
            return CreateObjectReader(new ReaderContext(mappingSchema), reader, table, mappings);
        }

        public static DataTable ToDataTable(this IDataReader reader)
        {
            var table = new DataTable();
            // DataTable.Load consumes the remaining rows of the reader.
            table.Load(reader);
            return table;
        }

        public static Action<IDataReader, object[]> GetMap(this MappingSchema mappingSchema, IDataReader reader, DataTable table, IDictionary<string, string> mappings = null)
        {
            return CreateObjectReader(new ReaderContext(mappingSchema), reader, table, mappings);
        }

        internal static Func<IDataReader, T> CreateObjectReader<T>(
            IDataContext dataContext, IDataReader dataReader)
        {
           // The default read step reduces ConvertFromDataReaderExpression for the column; a value
           // converter is applied only when a column descriptor is passed, which happens only on
           // the member-initializer path.
           return CreateObjectReader<T>(dataContext, dataReader,
               (type, idx, dataReaderExpr, cd) =>
                    new ConvertFromDataReaderExpression(type, idx, cd?.ValueConverter, dataReaderExpr, dataContext).Reduce());
        }

        /// <summary>
        /// getMemberExpression receives the target type, the column ordinal, the typed reader
        /// expression and an optional column descriptor, and returns the expression that reads that
        /// column.
        /// </summary>
        internal static Func<IDataReader, T> CreateObjectReader<T>(
            IDataContext dataContext, IDataReader dataReader, Func<Type, int, Expression, ColumnDescriptor, Expression> getMemberExpression)
        {
            var readerParam = Expression.Parameter(typeof(IDataReader));
            // The parameter is typed IDataReader but the body casts it to the concrete reader
            // class, so a reader of another class passed to the compiled delegate fails that cast.
            var dataReaderExpr = Expression.Convert(
                readerParam,
                dataReader.GetType());

            var mappingSchema = dataContext.MappingSchema;
            Expression newTypeExpr;

            if (mappingSchema.IsScalarType(typeof(T)))
            {
                // Scalar targets read only column 0; any further columns are ignored.
                newTypeExpr = getMemberExpression(typeof(T), 0, dataReaderExpr, null);
            }
            else
            {
                var td = mappingSchema.GetEntityDescriptor(typeof(T));
                // Column names are captured once here, so their order and ordinals are baked into
                // the compiled delegate.
                var names = new List<string>(dataReader.FieldCount);

                for (var i = 0; i < dataReader.FieldCount; i++)
                    names.Add(dataReader.GetName(i));

                newTypeExpr = null;

                // GetConstructors() with no flags returns public instance constructors only.
                var cleanCtors = typeof(T).GetConstructors()
                    .Select(c => new { c, ps = c.GetParameters() })
                    .ToList();

                if (cleanCtors.Count > 0)
                {
                    // The constructor path is taken only when every public constructor needs
                    // arguments; a public parameterless constructor, or no public constructor at
                    // all, leads to the member-initializer path below.
                    if (cleanCtors.All(c => c.ps.Length > 0))
                    {
                        // Constructors are ranked by how many parameter names appear exactly
                        // (ordinal, case-sensitive) among the column names; e.g. with columns
                        // id,name,age, ctor(id,name) scores 2 and beats ctor(id) at 1;
                        // OrderByDescending is stable, so ties keep GetConstructors order.
                        var ctorWithMaxTargetColumns = cleanCtors
                            .Select(a => new { a, count = a.ps.Count(p => names.Contains(p.Name)) })
                            .OrderByDescending(a => a.count)
                            .Select(a => a.a);

                        var ctor = ctorWithMaxTargetColumns.FirstOrDefault();

                        if (ctor != null)
                        {
                            // A parameter with a matching column reads that column's first
                            // occurrence (IndexOf); any other parameter gets the mapping schema's
                            // default value for its type as a constant.
                            newTypeExpr = Expression.New(ctor.c,
                                ctor.ps
                                    // Find the source data, could be a constructor arg or an object initializer
                                    // We'll default the constructor parameter if we don't find it in the data
                                    .Select(p => !names.Contains(p.Name) ? Expression.Constant(mappingSchema.GetDefaultValue(p.ParameterType), p.ParameterType) : getMemberExpression(p.ParameterType, names.IndexOf(p.Name), dataReaderExpr, null)));
                        }
                    }
                }
                // Each reader column is bound to the first entity column whose ColumnName the
                // schema's ColumnNameComparer treats as equal; unmatched reader columns are
                // skipped, and unmatched members keep what the parameterless constructor set.
                if (newTypeExpr == null)
                {
                    // Get target columns that match the names in the data reader
                    var mi = names
                        .Select((name, idx) => new { name, idx })
                        .Select(n => new { n, member = td.Columns.FirstOrDefault(m => mappingSchema.ColumnNameComparer.Compare(m.ColumnName, n.name) == 0) })
                        .Where(a => a.member != null)
                        .Select(m => new { member = m.member, Expr = getMemberExpression(m.member.MemberType, m.n.idx, dataReaderExpr, m.member) })
                        .ToList();

                    // Create new instance of the target type and apply property initializers to set the properties
                    newTypeExpr = Expression.MemberInit(
                         Expression.New(typeof(T)),
                         mi.Select(m => Expression.Bind(m.member.MemberInfo, m.Expr)));
                }
            }

            // If the cast reader expression occurs more than once (counted by reference), it is
            // stored once in a local "dr" and every occurrence is replaced, so the cast runs once
            // per row instead of once per column.
            if (newTypeExpr.GetCount(dataReaderExpr, (dre, e) => e == dre) > 1)
            {
                var dataReaderVar = Expression.Variable(dataReaderExpr.Type, "dr");
                var assign = Expression.Assign(dataReaderVar, dataReaderExpr);

                newTypeExpr = newTypeExpr.Transform(e =>
                    e == dataReaderExpr ? dataReaderVar : e);

                newTypeExpr = Expression.Block(new[] { dataReaderVar }, assign, newTypeExpr);
            }
            var l = Expression.Lambda<Func<IDataReader, T>>(newTypeExpr, new[] { readerParam });
            // Compilation happens on every call, so callers that map many readers of one shape
            // should keep the returned delegate.
            return l.Compile();
        }

        internal static Action<IDataReader, object[]> CreateObjectReader(
            IDataContext dataContext, IDataReader dataReader, DataTable td, IDictionary<string, string> mappings = null)
        {
            // No value converter is used here, and every column is read as object.
            return CreateObjectReader(
                dataContext, dataReader, td, mappings,
                (type, idx, dataReaderExpr) =>
                    new ConvertFromDataReaderExpression(type, idx, null, dataReaderExpr, dataContext).Reduce());
        }

        internal static Action<IDataReader, object[]> CreateObjectReader(
            IDataContext dataContext, IDataReader dataReader, DataTable td, IDictionary<string, string> mappings, Func<Type, int, Expression, Expression> getMemberExpression)
        {
            var p = Expression.Parameter(typeof(IDataReader));
            var dataReaderExpr = Expression.Convert(p, dataReader.GetType());
            var mappingSchema = dataContext.MappingSchema;
            var names = new List<string>(dataReader.FieldCount);
            for (var i = 0; i < dataReader.FieldCount; i++)
            {
                var name = dataReader.GetName(i);
                string mapped;
                // Reader names missing from mappings, or all of them when mappings is null, pass
                // through unchanged; e.g. {"cust_id":"CustomerId"} sends reader column cust_id to
                // table column CustomerId.
                if (mappings == null || !mappings.TryGetValue(name, out mapped))
                    mapped = name;
                names.Add(mapped);
            }

            // The DataColumnCollection string indexer returns null for an unknown name, so reader
            // columns with no table column are dropped; table slots with no reader column are
            // never written.
            var mi = names
                .Select((name, idx) => new { name, idx })
                .Select(n => new { n, member = td.Columns[n.name] })
                .Where(a => a.member != null)
                .Select(a => new { member = a.member, Expr = getMemberExpression(typeof(object), a.n.idx, dataReaderExpr) })
                .ToList();

            var valuesParam = Expression.Parameter(typeof(object[]), "values");
            var list = new List<Expression>(mi.Count);
            for (var i = 0; i < mi.Count; i++)
            {
                var m = mi[i];
                // Each matched reader column is written to the slot at its table column's ordinal.
                list.Add(Expression.Assign(Expression.ArrayAccess(valuesParam, Expression.Constant(m.member.Ordinal)), m.Expr));
            }

            Expression newTypeExpr = Expression.Block(list);

            if (newTypeExpr.GetCount(dataReaderExpr, (dre, e) => e == dre) > 1)
            {
                var dataReaderVar = Expression.Variable(dataReaderExpr.Type, "dr");
                var assign = Expression.Assign(dataReaderVar, dataReaderExpr);

                newTypeExpr = newTypeExpr.Transform(e =>
                    e == dataReaderExpr ? dataReaderVar : e);

                newTypeExpr = Expression.Block(new[] { dataReaderVar }, assign, newTypeExpr);
            }

            var l = Expression.Lambda<Action<IDataReader, object[]>>(newTypeExpr, new[] { p, valuesParam });
            return l.Compile();
        }
        /// <summary>
        /// Minimal IDataContext that only serves expression building: it supplies MappingSchema,
        /// GetReaderExpression and IsDBNullAllowed, and routes Close, CloseAsync and DisposeAsync
        /// to Dispose.
        /// </summary>
        private class ReaderContext : IDataContext, IConfigurationID, IDisposable, IAsyncDisposable
        {

            #region Reader Expressions

            /// <summary>
            /// Static cache shared by all instances and threads, keyed by target type; each value
            /// is the lambda (reader, ordinal) =&gt; typed getter call, stored as is.
            /// </summary>
            internal static readonly ConcurrentDictionary<Type, Expression> ReaderExpressions = new ConcurrentDictionary<Type, Expression>();

            /// <summary>
            /// Registering the same T again overwrites the earlier entry.
            /// </summary>
            static void SetField<TP, T>(Expression<Func<TP, int, T>> expr)
            {
                ReaderExpressions[typeof(T)] = expr;
            }

            /// <summary>
            /// MethodInfo for IDataRecord.GetValue(int), taken from a sample lambda and used as the
            /// untyped fallback read.
            /// </summary>
            private static readonly MethodInfo _getValueMethodInfo;

            static ReaderContext()
            {
                var p1 = Expression.Parameter(typeof(IDataReader), "r");
                _getValueMethodInfo = MemberHelper.MethodOf<IDataReader>(Expression.Lambda<Func<IDataReader, object>>(
                    Expression.Call(p1, typeof(IDataRecord).GetMethod("GetValue", new[] { typeof(int) }), new Expression[]
                    {
                        Expression.Constant(0, typeof (int)),
                    }), p1));

                SetField((IDataReader r, int i) => r.GetBoolean(i));
                SetField((IDataReader r, int i) => r.GetByte(i));
                SetField((IDataReader r, int i) => r.GetChar(i));
                SetField((IDataReader r, int i) => r.GetInt16(i));
                SetField((IDataReader r, int i) => r.GetInt32(i));
                SetField((IDataReader r, int i) => r.GetInt64(i));
                SetField((IDataReader r, int i) => r.GetFloat(i));
                SetField((IDataReader r, int i) => r.GetDouble(i));
                SetField((IDataReader r, int i) => r.GetString(i));
                SetField((IDataReader r, int i) => r.GetDecimal(i));
                SetField((IDataReader r, int i) => r.GetDateTime(i));
                SetField((IDataReader r, int i) => r.GetGuid(i));
                // byte[] has no typed getter on IDataReader, so it is read through GetValue and
                // cast.
                SetField((IDataReader r, int i) => (byte[])r.GetValue(i));
            }

            #endregion

            #region Init

            internal ReaderContext(MappingSchema mappingSchema)
            {
                // A null schema falls back to MappingSchema.Default.
                this.mappingSchema = mappingSchema ?? MappingSchema.Default;
            }

            internal ReaderContext() : this(LinqToDB.Mapping.MappingSchema.Default)
            {
            }

            /// <summary>
            /// Releases all resources used by this object.
            /// </summary>
            void IDisposable.Dispose()
            {
                // Dispose only drops the schema reference, after which MappingSchema yields null;
                // the reader is not owned here and is left open.
                mappingSchema = null;
            }

            #endregion

            #region IDataContext Members

            MappingSchema IDataContext.MappingSchema => mappingSchema;


            Expression IDataContext.GetReaderExpression(System.Data.Common.DbDataReader reader, int idx, Expression readerExpression, Type toType)
            {

                // A target type with a registered typed getter returns that stored lambda
                // regardless of the column.
                if (ReaderExpressions.TryGetValue(toType, out var ex))
                {
                    return ex;
                }

                var fieldType = reader.GetFieldType(idx);

                // Otherwise GetValue(idx) is converted to the type the reader reports for that
                // column, not to toType; e.g. a target of long? has no entry, so an Int64 column
                // produces GetValue(idx) cast to Int64.
                return Expression.Convert(Expression.Call(readerExpression, _getValueMethodInfo, Expression.Constant(idx)), fieldType);
            }

            bool? IDataContext.IsDBNullAllowed(DbDataReader reader, int idx)
            {
                // Without a schema table the column is treated as nullable; otherwise the
                // AllowDBNull flag of schema row idx is used, which relies on schema rows being in
                // column order.
                var schema = reader.GetSchemaTable();

                return schema == null || (bool)schema.Rows[idx]["AllowDBNull"];
            }

            void IDataContext.AddInterceptor(IInterceptor interceptor) => throw new NotSupportedException();
            Func<ISqlBuilder> IDataContext.CreateSqlBuilder => throw new NotSupportedException();

            SqlProviderFlags IDataContext.SqlProviderFlags => throw new NotSupportedException();

            TableOptions IDataContext.SupportedTableOptions => throw new NotSupportedException();

            Type IDataContext.DataReaderType => throw new NotSupportedException();

            bool IDataContext.InlineParameters { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            List<string> IDataContext.QueryHints => throw new NotSupportedException();

            List<string> IDataContext.NextQueryHints => throw new NotSupportedException();

            bool IDataContext.CloseAfterUse { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            string IDataContext.ContextName => throw new NotSupportedException();

            /// <summary>
            /// These public members throw as well, so code reading options or configuration from
            /// this context fails.
            /// </summary>
            public Func<DataOptions, ISqlOptimizer> GetSqlOptimizer => throw new NotSupportedException();

            public DataOptions Options => throw new NotSupportedException();

            public string ConfigurationString => throw new NotSupportedException();

            public int ConfigurationID => throw new NotSupportedException();


            MappingSchema mappingSchema;

            #endregion

            #region IDataContext Members

            IDisposable IDataContext.UseOptions(Func<DataOptions, DataOptions> optionsSetter) => throw new NotSupportedException();
            IDisposable IDataContext.UseMappingSchema(MappingSchema mappingSchema) => throw new NotSupportedException();
            void IDataContext.AddMappingSchema(MappingSchema mappingSchema) => throw new NotSupportedException();
            void IDataContext.SetMappingSchema(MappingSchema mappingSchema) => throw new NotSupportedException();

            IQueryRunner IDataContext.GetQueryRunner(Query query, IDataContext parametersContext, int queryNumber, IQueryExpressions expressions, object[] parameters, object[] preambles) => throw new NotSupportedException();
            /// <summary>
            /// Close and CloseAsync both end in Dispose, which only clears the schema reference.
            /// </summary>
            void IDataContext.Close() => ((IDisposable)this).Dispose();

            Task IDataContext.CloseAsync()
            {
                ((IDataContext)this).Close();
                return Task.CompletedTask;
            }

            ValueTask IAsyncDisposable.DisposeAsync()
            {
                ((IDisposable)this).Dispose();
                return new ValueTask();
            }

            #endregion


            internal static Func<IDataReader, T> GetMap<T>(MappingSchema mappingSchema, System.Data.IDataReader reader)
            {

                // A fresh context is created per call, so no state is shared between returned
                // delegates.
                return CreateObjectReader<T>(new ReaderContext(mappingSchema), reader);
            }

            internal static IEnumerable<T> Map<T>(MappingSchema mappingSchema, System.Data.IDataReader reader)
            {
                using (reader)
                {
                    // An empty reader yields nothing and never compiles a delegate; the first
                    // successful Read() comes before building so the delegate is made while the
                    // reader sits on a row.
                    if (reader.Read())
                    {

                        using (var ctx = new ReaderContext(mappingSchema))
                        {

                            var objectReader = CreateObjectReader<T>(ctx, reader);

                            // The same compiled delegate is reused for every row.
                            do
                                yield return objectReader(reader);

                            while (reader.Read());
                        }
                    }
                }

                yield break;
            }

            internal static int Map(MappingSchema mappingSchema, System.Data.IDataReader reader, DataTable table)
            {
                // Returns the number of rows appended to the table.
                return Map(new ReaderContext(mappingSchema), reader, table);
            }

            internal static int Map(IDataContext dataContext, System.Data.IDataReader reader, DataTable table)
            {
                var count = 0;
                using (reader)
                {
                    if (reader.Read())
                    {
                        // One values array is reused for all rows; slots no reader column maps to
                        // stay null.
                        var values = new object[table.Columns.Count];
                        var objectReader = CreateObjectReader(dataContext, reader, table);

                        // BeginLoadData suspends notifications, index maintenance and constraint
                        // checks during the bulk add; EndLoadData sits in finally so they are
                        // restored even when a row fails, and it can raise a constraint error
                        // itself.
                        table.BeginLoadData();

                        try
                        {
                            do
                            {
                                objectReader(reader, values);

                                var item = table.NewRow();
                                // Setting ItemArray copies the values into the row, so overwriting
                                // the shared array on the next row does not change rows already
                                // added.
                                item.ItemArray = values;
                                table.Rows.Add(item);
                                count++;
                            }
                            while (reader.Read());
                        }
                        finally
                        {
                            table.EndLoadData();
                        }
                    }
                    // 0 when the reader had no rows.
                    return count;
                }
            }

            /// <summary>
            /// Interceptors are not supported on this context, so removal throws like
            /// AddInterceptor.
            /// </summary>
            public void RemoveInterceptor(IInterceptor interceptor) => throw new NotSupportedException();
        }
    }
}
