using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Alrizo.Templates;
using LinqToDB.Data;

namespace Alrizo.DataActions
{
    /// <summary>
    /// Runs the commands of a <see cref="DataAction"/> for one data item. Queries run the commands
    /// not bound to a table; a save runs every command, those bound to the table once per saved
    /// row with the row's values as parameters. A command's text is a template over the args, and
    /// its parameters take their values from the row (by source column or name) or the args.
    /// Commands of another data source run on a local connection of their own.
    /// </summary>
    public class DataAccessor : IDataAccessor, IInputDataAccessor, ICanRetry
    {
        private readonly DataItem item;
        private readonly DataAction action;
        private readonly IDataConnectionProvider provider;
        private DataConnection connection;
        private bool closeConnection;
        private Dictionary<string, DataConnection> locals;

        /// <summary>
        /// The accessor opens its connection from the provider when first needed, and closes it
        /// when disposed.
        /// </summary>
        public DataAccessor(DataItem item, DataAction action, IDataConnectionProvider provider)
        {
            this.item = item;
            this.action = action ?? throw new ArgumentNullException(nameof(action));
            this.provider = provider;
            closeConnection = true;
        }

        /// <summary>
        /// The accessor runs on the given connection, and closes it when disposed only if
        /// closeConnection is true.
        /// </summary>
        public DataAccessor(DataItem item, DataAction action, DataConnection connection, bool closeConnection)
        {
            this.item = item;
            this.action = action ?? throw new ArgumentNullException(nameof(action));
            this.connection = connection;
            this.closeConnection = closeConnection;
        }

        /// <summary>
        /// Creates connections for the data sources that the constructor's provider or
        /// connection does not cover.
        /// </summary>
        public IDataConnectionProvider MoreProvider { get; set; }

        /// <summary>
        /// The layer that owns the accessor; it gives the default item of each data source.
        /// </summary>
        public IDataAccessorOwner Owner { get; set; }

        public object Tag { get; set; }

        public string Name => item != null ? item.Name : action.Name;

        public DataItem DataItem => item;

        public DataAction DataAction => action;

        public DataConnection Connection => connection;

        public DataTable GetSchema() => item?.Schema;

        #region connections

        private DataConnection OpenConnection(string dataSource)
        {
            if (string.IsNullOrEmpty(dataSource))
                throw new InvalidOperationException($"Data action '{action.Name}' of '{Name}' has no data source.");

            var name = dataSource;
            var sub = Owner?.GetDataSourceDefault(dataSource);
            if (!string.IsNullOrEmpty(sub))
                name = dataSource + "." + sub;

            var p = provider ?? MoreProvider;
            if (p == null)
                throw new InvalidOperationException($"No connection provider for data source '{dataSource}'.");

            var conn = p.CreateDataConnection(name) ?? MoreProvider?.CreateDataConnection(name);
            if (conn == null)
                throw new ArgumentException($"Data source '{dataSource}' not found.", nameof(dataSource));
            return conn;
        }

        private DataConnection GetConnection()
        {
            if (connection == null)
            {
                connection = OpenConnection(action.DataSource);
                closeConnection = true;
            }
            return connection;
        }

        public DataConnection CheckLocalConnection(string dataSource)
        {
            if (string.IsNullOrEmpty(dataSource) || string.Equals(dataSource, action.DataSource))
                return GetConnection();

            locals ??= new Dictionary<string, DataConnection>();
            if (!locals.TryGetValue(dataSource, out var conn))
            {
                conn = OpenConnection(dataSource);
                locals.Add(dataSource, conn);
            }
            return conn;
        }

        public void CloseLocalConnection()
        {
            if (locals == null)
                return;
            foreach (var conn in locals.Values)
                conn.Dispose();
            locals = null;
        }

        public void Dispose()
        {
            CloseLocalConnection();
            if (closeConnection && connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }

        #endregion

        #region commands

        private IEnumerable<DataCommand> QueryCommands
            => action.Commands.Where(c => !c.Disabled && !c.IsBindTable);

        private IEnumerable<DataCommand> SaveCommands
            => action.Commands.Where(c => !c.Disabled);

        private static string ApplyTemplate(string text, IDictionary args)
        {
            text = (text ?? string.Empty).Trim();
            // A text that is no template, or fails to expand, runs as it is.
            if (text.IndexOf('$') < 0 && text.IndexOf('#') < 0)
                return text;
            if (!TemplateEngine.Evaluate(text, args, out var expanded))
                expanded = text;
            return expanded;
        }

        private static string ArgName(string parameterName) => parameterName.TrimStart('@', ':', '?', '$');

        private static object ArgValue(IDictionary args, string parameterName)
        {
            if (args == null)
                return null;
            if (args.Contains(parameterName))
                return args[parameterName];
            var name = ArgName(parameterName);
            return args.Contains(name) ? args[name] : null;
        }

        public CommandInfo SetCommand(DataConnection conn, DataCommand dataCmd, IDictionary args)
            => SetCommand(conn, dataCmd, args, null);

        private CommandInfo SetCommand(DataConnection conn, DataCommand dataCmd, IDictionary args, Func<string, (bool, object)> row)
        {
            var parameters = new List<LinqToDB.Data.DataParameter>(dataCmd.ParameterCount);
            foreach (var p in dataCmd.Parameters)
            {
                object value = null;
                bool found = false;
                if (row != null)
                    (found, value) = row(string.IsNullOrEmpty(p.SourceColumn) ? ArgName(p.Name) : p.SourceColumn);
                if (!found)
                    value = ArgValue(args, p.Name);

                parameters.Add(new LinqToDB.Data.DataParameter(p.Name, value ?? DBNull.Value)
                {
                    Direction = p.Direction,
                    Size = p.Size > 0 ? p.Size : null,
                });
            }

            int timeout = args != null ? args.GetValue(KnownKeys.CommandTimeout, 0) : 0;
            if (timeout > 0)
                conn.CommandTimeout = timeout;

            var info = new CommandInfo(conn, ApplyTemplate(dataCmd.CommandText, args), parameters.ToArray());
            info.CommandType = dataCmd.CommandType;
            return info;
        }

        /// <summary>
        /// The executor of a command type, from ExecRegistry (CSV, bulk copy, sqlcmd); a type without
        /// one is refused.
        /// </summary>
        private static ICommandExec GetExec(ExtendedType type)
        {
            return ExecRegistry.GetExec(type) ?? throw new NotSupportedException($"{type} commands have no executor.");
        }

        /// <summary>
        /// The connection a command runs on; a command with an executor and no data source (a
        /// CSV file, say) runs without one.
        /// </summary>
        private DataConnection ConnectionFor(DataCommand cmd)
        {
            if (cmd.ExtendedType != ExtendedType.None && string.IsNullOrEmpty(action.GetDataSource(cmd)))
                return null;
            return CheckLocalConnection(cmd.DataSource);
        }

        private ExecInfo CreateExecInfo(DataConnection conn, DataCommand cmd)
            => new ExecInfo { Handler = new ExecInterface(this, conn), Name = cmd.Name, Text = cmd.CommandText };

        public Exception HandleError(DataConnection dc, Exception ex)
        {
            if (ex is DataActionException)
                return ex;
            return new DataActionException($"Data action '{action.Name}' of '{Name}' failed: {ex.Message}", ex);
        }

        public bool CanRetry(Exception ex)
        {
            // A connection that is gone can be opened again; other failures repeat the same way.
            return connection != null && connection.Connection.State != ConnectionState.Open;
        }

        #endregion

        #region queries

        public IEnumerable<IDataReader> Query(IDictionary args)
        {
            var commands = QueryCommands.ToArray();
            if (commands.All(c => c.ExtendedType == ExtendedType.None))
                return new DataReaderQuery(this, commands, args);
            return QueryExtended(commands, args);
        }

        private IEnumerable<IDataReader> QueryExtended(DataCommand[] commands, IDictionary args)
        {
            foreach (var cmd in commands)
            {
                var conn = ConnectionFor(cmd);
                if (cmd.ExtendedType == ExtendedType.None)
                {
                    using (var reader = SetCommand(conn, cmd, args).ExecuteReader())
                        yield return reader.Reader;
                }
                else
                {
                    using (var reader = GetExec(cmd.ExtendedType).Query(CreateExecInfo(conn, cmd), args))
                        yield return reader;
                }
            }
        }

        public DataTable QueryTable(IDictionary args)
        {
            var schema = GetSchema();
            var table = schema != null ? schema.Clone() : new DataTable(Name);
            foreach (var reader in Query(args))
                table.Load(reader, LoadOption.OverwriteChanges);
            return table;
        }

        public IEnumerable<T> Query<T>(IDictionary args)
        {
            foreach (var cmd in QueryCommands)
            {
                var conn = ConnectionFor(cmd);
                IEnumerable<T> rows = cmd.ExtendedType == ExtendedType.None
                    ? SetCommand(conn, cmd, args).Query<T>()
                    : GetExec(cmd.ExtendedType).Query<T>(CreateExecInfo(conn, cmd), args);
                foreach (var row in rows)
                    yield return row;
            }
        }

        public T Scalar<T>(IDictionary args)
        {
            var cmd = QueryCommands.FirstOrDefault();
            if (cmd == null)
                return default;
            try
            {
                return SetCommand(CheckLocalConnection(cmd.DataSource), cmd, args).Execute<T>();
            }
            catch (Exception e)
            {
                throw HandleError(connection, e);
            }
        }

        #endregion

        #region saves

        public int Execute(IDictionary args)
        {
            int count = 0;
            try
            {
                foreach (var cmd in QueryCommands)
                {
                    var conn = ConnectionFor(cmd);
                    count += cmd.ExtendedType == ExtendedType.None
                        ? SetCommand(conn, cmd, args).Execute()
                        : GetExec(cmd.ExtendedType).NonQuery(CreateExecInfo(conn, cmd), null, args);
                }
            }
            catch (Exception e)
            {
                throw HandleError(connection, e);
            }
            return count;
        }

        public int Save(DataTable source, IDictionary args)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            using (var reader = source.CreateDataReader())
                return Save(reader, args);
        }

        /// <summary>
        /// Returns the number of rows saved by the bound commands.
        /// </summary>
        public int Save(IDataReader source, IDictionary args)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            var commands = SaveCommands.ToArray();
            var bound = commands.Where(c => c.IsBindTable && c.ExtendedType == ExtendedType.None).ToArray();
            int saved = 0;
            try
            {
                foreach (var cmd in commands)
                {
                    if (cmd.IsBindTable && cmd.ExtendedType == ExtendedType.None)
                        continue;
                    var conn = ConnectionFor(cmd);
                    if (cmd.ExtendedType != ExtendedType.None)
                        saved += GetExec(cmd.ExtendedType).NonQuery(CreateExecInfo(conn, cmd), cmd.IsBindTable ? source : null, args);
                    else
                        SetCommand(conn, cmd, args).Execute();
                }

                if (bound.Length > 0)
                {
                    Func<string, (bool, object)> row = name =>
                    {
                        for (int i = 0; i < source.FieldCount; i++)
                            if (string.Equals(source.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                                return (true, source.GetValue(i));
                        return (false, null);
                    };
                    while (source.Read())
                    {
                        foreach (var cmd in bound)
                            SetCommand(CheckLocalConnection(cmd.DataSource), cmd, args, row).Execute();
                        saved++;
                    }
                }
            }
            catch (Exception e)
            {
                throw HandleError(connection, e);
            }
            return saved;
        }

        public int Save<T>(IEnumerable<T> source, IDictionary args) where T : class
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // The rows become a table of the type's public readable properties.
            var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            var table = new DataTable(Name);
            foreach (var p in props)
                table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (var obj in source)
            {
                var dr = table.NewRow();
                foreach (var p in props)
                    dr[p.Name] = p.GetValue(obj) ?? DBNull.Value;
                table.Rows.Add(dr);
            }
            return Save(table, args);
        }

        #endregion

        #region transactions

        public bool IsTransaction() => connection?.Transaction != null;

        public void BeginTransaction() => GetConnection().BeginTransaction();

        public void BeginTransaction(IsolationLevel il) => GetConnection().BeginTransaction(il);

        public void CommitTransaction() => connection?.CommitTransaction();

        public void RollbackTransaction() => connection?.RollbackTransaction();

        #endregion
    }

    /// <summary>
    /// A failure of a data action's command, carrying the original exception.
    /// </summary>
    [Serializable]
    public class DataActionException : System.Data.DataException
    {
        public DataActionException(string message, Exception inner) : base(message, inner) { }

        protected DataActionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
