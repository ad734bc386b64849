// Written from its caller (034 DataTransInfo: connection.Get().IsConnectionBroken(ex)): the
// provider extension of a connection, as DataProviderEx.Get gives it.
using LinqToDB.Data;

namespace Alrizo.Data;

public static class DataProviderExExtensions
{
	public static IDataProviderEx Get(this DataConnection dataConnection)
	{
		return DataProviderEx.Get(dataConnection);
	}
}
