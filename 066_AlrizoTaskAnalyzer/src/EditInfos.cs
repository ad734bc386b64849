using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using Alrizo.Serialization.Compact;

namespace Alrizo.Task.Analyzer
{
    #region ArgumentEditInfo

    /// <summary>
    /// Holds one argument override: the name of the argument it targets and its value kept as text,
    /// evaluated on demand.
    /// </summary>
    [Serializable]
    public class ArgumentEditInfo : ICompactSerialization, ICloneable, IExpression
    {
        public string TargetName { get; private set; }

        public string Value { get; set; } //실제 값을 String으로 표시

        public ArgumentEditInfo() { }

        public ArgumentEditInfo(string argumentName)
            : this()
        {
            TargetName = argumentName;
        }

        /// <summary>
        /// Converts the stored text with Convert.ChangeType, so a null Value or text that does not
        /// parse as valueType throws.
        /// </summary>
        public object GetValue(Type valueType)
        {
            return Convert.ChangeType(Value, valueType);
        }

        #region IExpression

        /// <summary>
        /// Builds a fresh Expression from the stored text on every call, so changing Value takes
        /// effect on the next evaluation.
        /// </summary>
        public object Evaluate(IAnalysisContext context)
        {
            return new Expression(TargetName) { Text = Value }.Eval(context);
        }

        public object Evaluate(Dictionary<string, object> ctxDic)
        {
            return new Expression(TargetName) { Text = Value }.Eval(ctxDic);
        }

        #endregion IExpression

        #region ICompactSerializable

        /// <summary>
        /// Field order must match Serialize: version, TargetName, then Value.
        /// </summary>
        public void Deserialize(DeserializationArchive archive)
        {
            var version = archive.ReadVersion();

            TargetName = archive.ReadString();
            Value = archive.ReadString();
        }

        public void Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);

            archive.Write(TargetName);
            archive.Write(Value);
        }

        #endregion ICompactSerializable

        #region ICloneable

        public object Clone()
        {
            return new ArgumentEditInfo(TargetName) { Value = Value };
        }

        #endregion ICloneable

        #region explicit

        string IExpression.TargetName { get { return TargetName; } }

        /// <summary>
        /// Only the public Evaluate overloads are supported; reaching this object through
        /// IExpression.Text or Eval throws NotSupportedException.
        /// </summary>
        string IExpression.Text { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        Expressions.ExpressionResult IExpression.Eval(IAnalysisContext context)
        {
            throw new NotSupportedException();
        }

        Expressions.ExpressionResult IExpression.Eval(Dictionary<string, object> ctxDic)
        {
            throw new NotSupportedException();
        }

        #endregion explicit
    }

    #endregion ArgumentEditInfo

    #region ProgramExpressions

    /// <summary>
    /// Expression whose result is produced by code rather than text; Text always reads
    /// "(Programmed)" and ignores assignment.
    /// </summary>
    [Serializable]
    public class ProgramExpression : IExpression, ICompactSerialization, ICloneable
    {
        public string TargetName
        {
            get;
            private set;
        }

        public string Text
        {
            get
            {
                return "(Programmed)";
            }
            set
            { }
        }

        public ProgramExpression()
        {
        }

        public ProgramExpression(string targetName)
        {
            TargetName = targetName;
        }

        /// <summary>
        /// Emits one row per factor and one per KPI for every run, all in the same four-column
        /// layout: run index, kind, key, value.
        /// </summary>
        public virtual Expressions.ExpressionResult Eval(IAnalysisContext context)
        {
            var execution = context.Execution;
            var table = CustomAnalysisOutput.CreateDefaultReportSchema("Report");
            foreach (var run in execution.Runs)
            {
                foreach (var factor in run.Factors)
                {
                    var newRow = table.NewRow();
                    newRow[0] = run.Index;
                    newRow[1] = "FACTOR";
                    newRow[2] = factor.Key;
                    newRow[3] = factor.Value;
                    table.Rows.Add(newRow);
                }

                foreach (var kpi in run.KPIs)
                {
                    var newRow = table.NewRow();
                    newRow[0] = run.Index;
                    newRow[1] = "KPI";
                    newRow[2] = kpi.Key;
                    newRow[3] = kpi.Value;
                    table.Rows.Add(newRow);
                }
            }

            return new Expressions.ExpressionResult(table);
        }

        #region explicit

        /// <summary>
        /// Needs the execution from an analysis context, so the dictionary overload is not
        /// supported.
        /// </summary>
        Expressions.ExpressionResult IExpression.Eval(Dictionary<string, object> ctxDic)
        {
            throw new NotSupportedException();
        }

        #endregion explicit

        #region ICompactSerialization

        public void Deserialize(DeserializationArchive archive)
        {
            var version = archive.ReadVersion();

            TargetName = archive.ReadString();
        }

        public void Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);

            archive.Write(TargetName);
        }

        #endregion ICompactSerialization

        #region ICloneable

        public object Clone()
        {
            return new ProgramExpression(TargetName);
        }

        #endregion ICloneable
    }

    #endregion ProgramExpressions

    /// <summary>
    /// One recorded row edit: its action plus every column value of the row, keyed by column
    /// caption.
    /// </summary>
    [Serializable]
    public class RowEditInfo : ICompactSerialization, ICloneable
    {
        private Dictionary<string, object> data;

        public RowEditAction Action { get; private set; }

        public Dictionary<string, object> Data { get { return data; } }

        public RowEditInfo()
        {
            data = new Dictionary<string, object>();
        }

        public RowEditInfo(DataRow row)
            : this()
        {
            // The source row must have an "@Action" column holding a RowEditAction, or the cast
            // throws.
            Action = (RowEditAction)row["@Action"];

            var table = row.Table;
            var primaryKeyColumns = table.PrimaryKey;
            foreach (DataColumn column in table.Columns)
            {
                data[column.Caption] = row[column];
            }
        }

        /// <summary>
        /// Returns values in the same order as keys, as DataRowCollection.Find expects; a missing
        /// column throws KeyNotFoundException.
        /// </summary>
        public object[] GetKeyValues(string[] keys)
        {
            var keyValues = new object[keys.Length];
            for (var index = 0; index < keys.Length; index++)
            {
                keyValues[index] = GetValue(keys[index]);
            }
            return keyValues;
        }

        public object GetValue(string columnName)
        {
            return data[columnName];
        }

        public DataRow CopyTo(DataRow row, bool withKey, bool withAction)
        {
            var primaryKeyColumns = withKey ? new string[] { } : row.Table.PrimaryKey.Select(x => x.Caption).ToArray();
            foreach (var item in data)
            {
                if (!primaryKeyColumns.Contains(item.Key) && (withAction || item.Key != "@Action"))
                    row[item.Key] = item.Value;
            }
            return row;
        }

        #region ICompactSerializable

        public void Deserialize(DeserializationArchive archive)
        {
            var version = archive.ReadVersion();

            // Action is stored as an int, so reordering RowEditAction members changes the meaning
            // of saved data.
            Action = (RowEditAction)archive.ReadInt32();
            var dictionary = archive.ReadDictionary<object>();
            if (dictionary != null)
            {
                foreach (var item in dictionary)
                {
                    data.Add(item.Key, item.Value);
                }
            }
        }

        public void Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);

            archive.Write((int)Action);
            archive.WriteDictionary(data);
        }

        #endregion ICompactSerializable

        #region ICloneable

        public object Clone()
        {
            var ret = new RowEditInfo();
            ret.Action = this.Action;
            foreach (var item in this.Data)
            {
                ret.data.Add(item.Key, item.Value);
            }
            return ret;
        }

        #endregion ICloneable
    }

    /// <summary>
    /// Records the row edits made to one named table and replays them onto a copy of that table.
    /// </summary>
    [Serializable]
    [ServiceKnownType(typeof(RowEditAction))]
    public class TableEditInfo : ICompactSerialization, ICloneable, IExpression
    {
        private List<RowEditInfo> infos;

        public string TargetName
        {
            get;
            private set;
        }

        public List<RowEditInfo> RowInfos { get { return infos; } }

        public TableEditInfo()
        {
            infos = new List<RowEditInfo>();
        }

        public TableEditInfo(string tableName)
            : this()
        {
            TargetName = tableName;
        }

        public void AddEditRow(DataRow row, RowEditAction action)
        {
            row["@Action"] = action;
            var newRowInfo = new RowEditInfo(row);
            infos.Add(newRowInfo);
        }

        internal void AddRowInfo(RowEditInfo info)
        {
            infos.Add(info);
        }

        /// <summary>
        /// Works on a copy, so the passed table is not changed. Table names are compared ignoring
        /// case and must match TargetName.
        /// </summary>
        public DataTable Apply(DataTable table, bool addActionColumn)
        {
            if (!this.TargetName.Equals(table.TableName, StringComparison.InvariantCultureIgnoreCase))
                throw new InvalidOperationException("table name is different");

            var clone = CloneTable(table);
            if (addActionColumn)
                clone.Columns.Add("@Action", typeof(RowEditAction));

            // Edit and Remove entries locate their row by primary key, so the clone needs a
            // primary key for Find to work.
            var primaryKeyColumns = clone.PrimaryKey.Select(x => x.Caption).ToArray();
            for (var index = 0; index < infos.Count; index++)
            {
                var rowInfo = infos[index];

                DataRow cloneRow = null;

                if (rowInfo.Action == RowEditAction.Add)
                {
                    cloneRow = clone.NewRow();
                    rowInfo.CopyTo(cloneRow, true, addActionColumn);
                    clone.Rows.Add(cloneRow);
                }
                else
                {
                    // With addActionColumn set, a Remove entry only marks the row through
                    // "@Action" and leaves it in place.
                    var keyValues = rowInfo.GetKeyValues(primaryKeyColumns);
                    cloneRow = clone.Rows.Find(keyValues);

                    if (cloneRow != null)
                    {
                        if (rowInfo.Action == RowEditAction.Edit)
                            rowInfo.CopyTo(cloneRow, false, addActionColumn);
                        else if (!addActionColumn && rowInfo.Action == RowEditAction.Remove)
                            clone.Rows.Remove(cloneRow);
                    }

                    if (cloneRow != null && rowInfo.Action == RowEditAction.Edit)
                        rowInfo.CopyTo(cloneRow, false, addActionColumn);
                }

                // An entry whose row cannot be found is dropped from infos for good, and index
                // steps back so the next entry is not skipped.
                if (cloneRow == null)
                {
                    infos.Remove(rowInfo);
                    index--;
                }
                else if (addActionColumn)
                    cloneRow["@Action"] = rowInfo.Action;
            }

            return clone;
        }

        public DataTable Extract(DataTable table)
        {
            TargetName = table.TableName;
            this.infos.Clear();

            var clone = CloneTable(table);
            foreach (var row in clone.AsEnumerable().Where(x => IsEditedRow(x)))
            {
                var rowInfo = new RowEditInfo(row);
                this.infos.Add(rowInfo);
            }

            clone.Columns.Remove("@Action");
            return clone;
        }

        private DataTable CloneTable(DataTable source)
        {
            var clone = source.Clone();
            foreach (DataRow row in source.Rows)
            {
                clone.ImportRow(row);
            }

            return clone;
        }

        /// <summary>
        /// A null or DBNull action counts as unedited.
        /// </summary>
        private bool IsEditedRow(DataRow row)
        {
            var action = row["@Action"];
            if (action == null || action == DBNull.Value)
                return false;

            return (RowEditAction)action != RowEditAction.None;
        }

        #region ICompactSerializable

        public void Deserialize(DeserializationArchive archive)
        {
            var version = archive.ReadVersion();

            TargetName = archive.ReadString();
            var infos = archive.ReadCompacts<RowEditInfo>();
            if (infos != null)
                infos.ForEach(x => this.infos.Add(x));
        }

        public void Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);

            archive.Write(TargetName);
            archive.WriteCompacts(infos);
        }

        #endregion ICompactSerializable

        #region ICloneable

        public object Clone()
        {
            // Each row info is cloned, so edits to the copy do not reach this instance.
            var ret = new TableEditInfo(this.TargetName);
            for (int i = 0; i < infos.Count; i++)
            {
                var sourceRowInfo = infos[i];
                var cloneRowInfo = (RowEditInfo)sourceRowInfo.Clone();
                ret.AddRowInfo(cloneRowInfo);
            }
            return ret;
        }

        #endregion ICloneable

        #region explicit

        string IExpression.TargetName { get { return TargetName; } }

        string IExpression.Text { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        Expressions.ExpressionResult IExpression.Eval(IAnalysisContext context)
        {
            throw new NotSupportedException();
        }

        Expressions.ExpressionResult IExpression.Eval(Dictionary<string, object> ctxDic)
        {
            throw new NotSupportedException();
        }

        #endregion explicit
    }
}
