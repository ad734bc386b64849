// Bulk copy of DataTable rows, the part of DataTableQuery that 034's BulkCopyExec uses.
// DataTableQuery.cs stays out of the build (see the project file: it implements linq2db query
// internals that linq2db 6, the version served, keeps internal or sealed), so its BulkCopy stands
// here on its own, with the same behaviour.
using System.Data;
using LinqToDB.Data;
using Alrizo.Data.Internal;

namespace Alrizo.Data;

public sealed class DataTableBulkCopy : IDisposable
{
    private DataConnection? _dataConnection;

    public DataTableBulkCopy(DataConnection connection)
    {
        _dataConnection = connection;
    }

    public void Dispose()
    {
        _dataConnection = null;
    }

    public BulkCopyRowsCopied BulkCopy(DataTable table)
    {
        return BulkCopy(table, table.AsEnumerable());
    }

    /// <summary>
    /// Copies the rows through linq2db's BulkCopy, as objects of a class made for the table's
    /// columns (one per table name, see DataTableTypes).
    /// </summary>
    public BulkCopyRowsCopied BulkCopy(DataTable table, IEnumerable<DataRow> rows, BulkCopyOptions? options = null)
    {
        var type = DataTableTypes.GetType(table);
        var method = typeof(DataContextExtensions).GetMethods()
            .FirstOrDefault(x => x.Name == "BulkCopy" && x.GetParameters().Length == 3 &&
                                 x.GetParameters()[0].ParameterType == typeof(LinqToDB.IDataContext) &&
                                 x.GetParameters()[1].ParameterType == typeof(BulkCopyOptions));
        var value = method!.MakeGenericMethod(type)
            .Invoke(null, new object?[] { _dataConnection, options ?? new BulkCopyOptions(), DataTableTypes.CreateEnumerable(type, rows) });
        return (BulkCopyRowsCopied)value!;
    }
}
