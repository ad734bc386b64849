using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Alrizo.DataActions;
using Alrizo.Task.Model;
using LinqToDB.Data;

namespace Alrizo.Task.Analyzer.Service
{
    /// <summary>
    /// The analyzer service's database: Analyzer.vmodel, the model whose data actions ServiceUtils calls (Insert, Update,
    /// Select, SelectAll, Remove, RemoveAll of each table), on the SQLite database Analyzer.db beside it. Both are written
    /// when the model file is missing.
    /// </summary>
    internal static class AnalyzerDatabase
    {
        /// <summary>
        /// One table: its rows' type, the columns that find one row (Update), the filters of Select, SelectAll, Remove
        /// and RemoveAll, and the columns Update leaves as they are.
        /// </summary>
        private sealed class TableSpec
        {
            public string Name;
            public Type RowType;
            public string[] Key = new string[0];
            public string[] Select;
            public string[] SelectAll = { "GUID" };
            public string[] Remove;
            public string[] Keep = new string[0];
        }

        private static readonly string[] GuidTriggerTime = { "GUID", "TRIGGER_NAME", "SCHEDULED_TIME" };
        private static readonly string[] GuidTime = { "GUID", "SCHEDULED_TIME" };

        private static readonly TableSpec[] Tables =
        {
            new TableSpec { Name = "SCENARIO", RowType = typeof(ScenarioInfo), Key = new[] { "GUID" }, Select = new[] { "GUID" }, SelectAll = new string[0], Remove = new[] { "GUID" } },
            new TableSpec { Name = "SCENARIO_SCHEDULE", RowType = typeof(ScenarioScheduleInfo), Select = new[] { "GUID", "EXECUTION_NAME" }, Remove = new[] { "GUID", "EXECUTION_NAME", "SCHEDULED_TIME" } },
            new TableSpec { Name = "SCENARIO_UPDATE_HISTORY", RowType = typeof(ScenarioUpdateInfo), Select = new[] { "GUID" }, Remove = new[] { "GUID" } },
            new TableSpec { Name = "SCENARIO_EXECUTION_HISTORY", RowType = typeof(ScenarioExecutionHistory), Key = GuidTriggerTime, Select = GuidTriggerTime, Remove = GuidTriggerTime, Keep = new[] { "START_TIME" } },
            new TableSpec { Name = "SCENARIO_EXECUTION_OPTION", RowType = typeof(ScenarioExecutionOption), Select = GuidTime, Remove = GuidTriggerTime },
            new TableSpec { Name = "SCENARIO_EXECUTION_RUN_HISTORY", RowType = typeof(ScenarioExecutionRunHistory), Select = GuidTime, Remove = GuidTriggerTime },
            new TableSpec { Name = "SCENARIO_EXECUTION_REPORT_FACTOR", RowType = typeof(ScenarioExecutionReportFactor), Select = GuidTime, Remove = GuidTriggerTime },
            new TableSpec { Name = "SCENARIO_EXECUTION_REPORT_KPI", RowType = typeof(ScenarioExecutionReportKPI), Select = GuidTime, Remove = GuidTriggerTime },
            new TableSpec { Name = "SCENARIO_EXECUTION_REPORT_ETC_VALUE", RowType = typeof(ScenarioExecutionReportEtcValue), Select = GuidTime, Remove = GuidTriggerTime },
        };

        /// <summary>
        /// Writes Analyzer.vmodel and Analyzer.db into the folder unless the model is there.
        /// </summary>
        public static void EnsureModel(string directory)
        {
            var modelPath = Path.Combine(directory, "Analyzer.vmodel");
            if (File.Exists(modelPath))
                return;
            var connectionString = "Data Source=" + Path.Combine(directory, "Analyzer.db");
            var model = new ModelEngine("Analyzer", null);
            model.DataSources.AddDataSource(new DataSource("Analyzer", "Microsoft.Data.Sqlite", connectionString));
            using (var db = new DataConnection("SQLite.MS", connectionString))
            {
                foreach (var table in Tables)
                {
                    var columns = Columns(table.RowType);
                    db.Execute("CREATE TABLE IF NOT EXISTS " + table.Name + " (" + string.Join(", ", columns.Select(c => c.Item1)) + ")");
                    model.Inputs.AddItem(CreateItem(table, columns));
                }
            }
            ModelEngine.Save(modelPath, model);
        }

        /// <summary>The mapped columns of a row type: (column name, property name).</summary>
        private static Tuple<string, string>[] Columns(Type rowType)
        {
            return rowType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => Tuple.Create(p.GetCustomAttribute<LinqToDB.Mapping.ColumnAttribute>()?.Name, p.Name))
                .Where(c => c.Item1 != null).ToArray();
        }

        private static DataItem CreateItem(TableSpec table, Tuple<string, string>[] columns)
        {
            var item = new DataItem(table.Name) { Options = new InputItemOptions() };
            var insert = new DataCommand("insert", CommandType.Text,
                "INSERT INTO " + table.Name + " (" + string.Join(", ", columns.Select(c => c.Item1)) + ") VALUES (" + string.Join(", ", columns.Select(c => "@" + c.Item1)) + ")", null) { IsBindTable = true };
            foreach (var column in columns)
                insert.Parameters.Add("@" + column.Item1).SourceColumn = column.Item2;
            item.AddAction(Action("Insert", insert));

            if (table.Key.Length > 0)
            {
                var set = columns.Where(c => !table.Key.Contains(c.Item1) && !table.Keep.Contains(c.Item1)).ToArray();
                var update = new DataCommand("update", CommandType.Text,
                    "UPDATE " + table.Name + " SET " + string.Join(", ", set.Select(c => c.Item1 + " = @" + c.Item1)) + Where(table.Key), null) { IsBindTable = true };
                foreach (var column in set.Concat(columns.Where(c => table.Key.Contains(c.Item1))))
                    update.Parameters.Add("@" + column.Item1).SourceColumn = column.Item2;
                item.AddAction(Action("Update", update));
            }

            item.AddAction(Action("Select", Filtered("select", "SELECT * FROM " + table.Name, table.Select)));
            item.AddAction(Action("SelectAll", Filtered("select", "SELECT * FROM " + table.Name, table.SelectAll)));
            item.AddAction(Action("Remove", Filtered("delete", "DELETE FROM " + table.Name, table.Remove)));
            item.AddAction(Action("RemoveAll", Filtered("delete", "DELETE FROM " + table.Name, new[] { "GUID" })));
            item.SetActiveAction();
            return item;
        }

        private static string Where(string[] filter)
        {
            return filter.Length == 0 ? string.Empty : " WHERE " + string.Join(" AND ", filter.Select(c => c + " = @" + c));
        }

        /// <summary>A command whose parameters take the call's arguments of the same names.</summary>
        private static DataCommand Filtered(string name, string text, string[] filter)
        {
            var command = new DataCommand(name, CommandType.Text, text + Where(filter), null);
            foreach (var column in filter)
                command.Parameters.Add("@" + column);
            return command;
        }

        private static DataAction Action(string name, DataCommand command)
        {
            var action = new DataAction(name, "Analyzer");
            action.Commands.Add(command);
            return action;
        }
    }
}
