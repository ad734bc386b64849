// Written from its callers (Schema/Extensions.cs): the typed DataSet that lists a model's data
// sources, data items, actions, commands, parameters and schema columns, one table each.
using System;
using System.Data;

namespace Alrizo.DataActions.Schema
{
    /// <summary>
    /// Typed DataSet of the data-action metadata. Each table has a typed row; reading a column that
    /// holds DBNull gives the type's default.
    /// </summary>
    public partial class MDataSet : DataSet
    {
        public MDataSet()
        {
            DataSetName = "MDataSet";
            Tables.Add(new DataSourceDataTable());
            Tables.Add(new DataSourceItemDataTable());
            Tables.Add(new DataItemDataTable());
            Tables.Add(new DataActionDataTable());
            Tables.Add(new DataSchemaDataTable());
            Tables.Add(new DataCommandDataTable());
            Tables.Add(new DataParameterDataTable());
        }

        public DataSourceDataTable DataSource => (DataSourceDataTable)Tables["DataSource"];
        public DataSourceItemDataTable DataSourceItem => (DataSourceItemDataTable)Tables["DataSourceItem"];
        public DataItemDataTable DataItem => (DataItemDataTable)Tables["DataItem"];
        public DataActionDataTable DataAction => (DataActionDataTable)Tables["DataAction"];
        public DataSchemaDataTable DataSchema => (DataSchemaDataTable)Tables["DataSchema"];
        public DataCommandDataTable DataCommand => (DataCommandDataTable)Tables["DataCommand"];
        public DataParameterDataTable DataParameter => (DataParameterDataTable)Tables["DataParameter"];

        /// <summary>Base of the typed tables: adds the named columns, typed.</summary>
        public abstract class MDataTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            protected MDataTable(string tableName, params (string Name, Type Type)[] columns)
            {
                TableName = tableName;
                foreach (var (name, type) in columns)
                    Columns.Add(name, type);
            }

            protected override Type GetRowType() => typeof(TRow);

            public TRow this[int index] => (TRow)Rows[index];
        }

        /// <summary>Base of the typed rows.</summary>
        public abstract class MDataRow : DataRow
        {
            protected MDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            protected T Get<T>(string column)
            {
                object value = this[column];
                return value == DBNull.Value ? default : (T)value;
            }

            protected void Set<T>(string column, T value)
            {
                this[column] = (object)value ?? DBNull.Value;
            }
        }

        public class DataSourceDataTable : MDataTable<DataSourceRow>
        {
            public DataSourceDataTable() : base("DataSource", ("Name", typeof(string)), ("Description", typeof(string)), ("Disabled", typeof(bool)), ("Hidden", typeof(bool)), ("LastUpdate", typeof(DateTime)), ("LastAccess", typeof(DateTime)), ("AccessCount", typeof(long)))
            {
            }

            public DataSourceRow NewDataSourceRow() => (DataSourceRow)NewRow();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataSourceRow(builder);
        }

        public class DataSourceRow : MDataRow
        {
            internal DataSourceRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => Get<string>("Name"); set => Set("Name", value); }

            public string Description { get => Get<string>("Description"); set => Set("Description", value); }

            public bool Disabled { get => Get<bool>("Disabled"); set => Set("Disabled", value); }

            public bool Hidden { get => Get<bool>("Hidden"); set => Set("Hidden", value); }

            public DateTime LastUpdate { get => Get<DateTime>("LastUpdate"); set => Set("LastUpdate", value); }

            public DateTime LastAccess { get => Get<DateTime>("LastAccess"); set => Set("LastAccess", value); }

            public long AccessCount { get => Get<long>("AccessCount"); set => Set("AccessCount", value); }
        }

        public class DataSourceItemDataTable : MDataTable<DataSourceItemRow>
        {
            public DataSourceItemDataTable() : base("DataSourceItem", ("Name", typeof(string)), ("Description", typeof(string)), ("ProviderName", typeof(string)), ("ConnectionString", typeof(string)), ("Index", typeof(int)), ("Path", typeof(string)))
            {
            }

            public DataSourceItemRow NewDataSourceItemRow() => (DataSourceItemRow)NewRow();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataSourceItemRow(builder);
        }

        public class DataSourceItemRow : MDataRow
        {
            internal DataSourceItemRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => Get<string>("Name"); set => Set("Name", value); }

            public string Description { get => Get<string>("Description"); set => Set("Description", value); }

            public string ProviderName { get => Get<string>("ProviderName"); set => Set("ProviderName", value); }

            public string ConnectionString { get => Get<string>("ConnectionString"); set => Set("ConnectionString", value); }

            public int Index { get => Get<int>("Index"); set => Set("Index", value); }

            public string Path { get => Get<string>("Path"); set => Set("Path", value); }
        }

        public class DataItemDataTable : MDataTable<DataItemRow>
        {
            public DataItemDataTable() : base("DataItem", ("Name", typeof(string)), ("Description", typeof(string)), ("Disabled", typeof(bool)), ("Hidden", typeof(bool)), ("LastUpdate", typeof(DateTime)), ("LastAccess", typeof(DateTime)), ("AccessCount", typeof(long)), ("Category", typeof(string)), ("Location", typeof(string)))
            {
            }

            public DataItemRow NewDataItemRow() => (DataItemRow)NewRow();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataItemRow(builder);
        }

        public class DataItemRow : MDataRow
        {
            internal DataItemRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => Get<string>("Name"); set => Set("Name", value); }

            public string Description { get => Get<string>("Description"); set => Set("Description", value); }

            public bool Disabled { get => Get<bool>("Disabled"); set => Set("Disabled", value); }

            public bool Hidden { get => Get<bool>("Hidden"); set => Set("Hidden", value); }

            public DateTime LastUpdate { get => Get<DateTime>("LastUpdate"); set => Set("LastUpdate", value); }

            public DateTime LastAccess { get => Get<DateTime>("LastAccess"); set => Set("LastAccess", value); }

            public long AccessCount { get => Get<long>("AccessCount"); set => Set("AccessCount", value); }

            public string Category { get => Get<string>("Category"); set => Set("Category", value); }

            public string Location { get => Get<string>("Location"); set => Set("Location", value); }
        }

        public class DataActionDataTable : MDataTable<DataActionRow>
        {
            public DataActionDataTable() : base("DataAction", ("Name", typeof(string)), ("Description", typeof(string)), ("Active", typeof(bool)), ("LastUpdate", typeof(DateTime)), ("LastAccess", typeof(DateTime)), ("AccessCount", typeof(long)), ("DataSource", typeof(string)), ("Index", typeof(int)), ("Path", typeof(string)), ("Location", typeof(string)))
            {
            }

            public DataActionRow NewDataActionRow() => (DataActionRow)NewRow();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataActionRow(builder);
        }

        public class DataActionRow : MDataRow
        {
            internal DataActionRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => Get<string>("Name"); set => Set("Name", value); }

            public string Description { get => Get<string>("Description"); set => Set("Description", value); }

            public bool Active { get => Get<bool>("Active"); set => Set("Active", value); }

            public DateTime LastUpdate { get => Get<DateTime>("LastUpdate"); set => Set("LastUpdate", value); }

            public DateTime LastAccess { get => Get<DateTime>("LastAccess"); set => Set("LastAccess", value); }

            public long AccessCount { get => Get<long>("AccessCount"); set => Set("AccessCount", value); }

            public string DataSource { get => Get<string>("DataSource"); set => Set("DataSource", value); }

            public int Index { get => Get<int>("Index"); set => Set("Index", value); }

            public string Path { get => Get<string>("Path"); set => Set("Path", value); }

            public string Location { get => Get<string>("Location"); set => Set("Location", value); }
        }

        public class DataSchemaDataTable : MDataTable<DataSchemaRow>
        {
            public DataSchemaDataTable() : base("DataSchema", ("Name", typeof(string)), ("Description", typeof(string)), ("DataType", typeof(string)), ("DefaultValue", typeof(string)), ("AllowNulls", typeof(bool)), ("Editor", typeof(string)), ("Caption", typeof(string)), ("IsPrimaryKey", typeof(bool)), ("Index", typeof(int)), ("Path", typeof(string)), ("Location", typeof(string)))
            {
            }

            public DataSchemaRow NewDataSchemaRow() => (DataSchemaRow)NewRow();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataSchemaRow(builder);
        }

        public class DataSchemaRow : MDataRow
        {
            internal DataSchemaRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => Get<string>("Name"); set => Set("Name", value); }

            public string Description { get => Get<string>("Description"); set => Set("Description", value); }

            public string DataType { get => Get<string>("DataType"); set => Set("DataType", value); }

            public string DefaultValue { get => Get<string>("DefaultValue"); set => Set("DefaultValue", value); }

            public bool AllowNulls { get => Get<bool>("AllowNulls"); set => Set("AllowNulls", value); }

            public string Editor { get => Get<string>("Editor"); set => Set("Editor", value); }

            public string Caption { get => Get<string>("Caption"); set => Set("Caption", value); }

            public bool IsPrimaryKey { get => Get<bool>("IsPrimaryKey"); set => Set("IsPrimaryKey", value); }

            public int Index { get => Get<int>("Index"); set => Set("Index", value); }

            public string Path { get => Get<string>("Path"); set => Set("Path", value); }

            public string Location { get => Get<string>("Location"); set => Set("Location", value); }
        }

        public class DataCommandDataTable : MDataTable<DataCommandRow>
        {
            public DataCommandDataTable() : base("DataCommand", ("Name", typeof(string)), ("Description", typeof(string)), ("Disabled", typeof(bool)), ("DataSource", typeof(string)), ("CommandText", typeof(string)), ("CommandType", typeof(string)), ("IsBindTable", typeof(bool)), ("TableAdapter", typeof(string)), ("Index", typeof(int)), ("Path", typeof(string)), ("Location", typeof(string)))
            {
            }

            public DataCommandRow NewDataCommandRow() => (DataCommandRow)NewRow();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataCommandRow(builder);
        }

        public class DataCommandRow : MDataRow
        {
            internal DataCommandRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => Get<string>("Name"); set => Set("Name", value); }

            public string Description { get => Get<string>("Description"); set => Set("Description", value); }

            public bool Disabled { get => Get<bool>("Disabled"); set => Set("Disabled", value); }

            public string DataSource { get => Get<string>("DataSource"); set => Set("DataSource", value); }

            public string CommandText { get => Get<string>("CommandText"); set => Set("CommandText", value); }

            public string CommandType { get => Get<string>("CommandType"); set => Set("CommandType", value); }

            public bool IsBindTable { get => Get<bool>("IsBindTable"); set => Set("IsBindTable", value); }

            public string TableAdapter { get => Get<string>("TableAdapter"); set => Set("TableAdapter", value); }

            public int Index { get => Get<int>("Index"); set => Set("Index", value); }

            public string Path { get => Get<string>("Path"); set => Set("Path", value); }

            public string Location { get => Get<string>("Location"); set => Set("Location", value); }
        }

        public class DataParameterDataTable : MDataTable<DataParameterRow>
        {
            public DataParameterDataTable() : base("DataParameter", ("Name", typeof(string)), ("Size", typeof(int)), ("DbType", typeof(string)), ("Direction", typeof(string)), ("Precision", typeof(byte)), ("Scale", typeof(byte)), ("SourceColumn", typeof(string)), ("SourceVersion", typeof(string)), ("Index", typeof(int)), ("Path", typeof(string)), ("Location", typeof(string)))
            {
            }

            public DataParameterRow NewDataParameterRow() => (DataParameterRow)NewRow();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataParameterRow(builder);
        }

        public class DataParameterRow : MDataRow
        {
            internal DataParameterRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => Get<string>("Name"); set => Set("Name", value); }

            public int Size { get => Get<int>("Size"); set => Set("Size", value); }

            public string DbType { get => Get<string>("DbType"); set => Set("DbType", value); }

            public string Direction { get => Get<string>("Direction"); set => Set("Direction", value); }

            public byte Precision { get => Get<byte>("Precision"); set => Set("Precision", value); }

            public byte Scale { get => Get<byte>("Scale"); set => Set("Scale", value); }

            public string SourceColumn { get => Get<string>("SourceColumn"); set => Set("SourceColumn", value); }

            public string SourceVersion { get => Get<string>("SourceVersion"); set => Set("SourceVersion", value); }

            public int Index { get => Get<int>("Index"); set => Set("Index", value); }

            public string Path { get => Get<string>("Path"); set => Set("Path", value); }

            public string Location { get => Get<string>("Location"); set => Set("Location", value); }
        }
    }
}
