using System;
using Alrizo.DataActions;
using Alrizo.Serialization.Compact;

namespace Alrizo.Studio.AnalysisView
{
	/// <summary>
	/// Encapsulates the information regarding a custom user execution result.
	/// </summary>
	[Serializable]
	public class ScenarioCustomExecutionOutputTable : TableInfo
	{
		#region Properties

		/// <summary>
		/// Gets or sets the execution where the custom table is stored.
		/// </summary>
		public string ExecutionName { get; set; }
		
		#endregion

		#region Constructor

		/// <summary>
		/// Table located in a custom execution of a scenario file rather than in a run.
		/// </summary>
		public ScenarioCustomExecutionOutputTable()
		{

		}

		public ScenarioCustomExecutionOutputTable(string tableName) : this()
		{
			this.TableName = tableName;
		}

		#endregion

		#region TableInfo

		/// <summary>
		/// Creates a ILocalAccessor instance where this table is linked.
		/// </summary>
		public override ILocalAccessor LocalAccessorFor(string filePath, AnalysisSourceParameters parameters)
		{
			// Check user parameters
			ScenarioSourceParameters sourceParameters = parameters as ScenarioSourceParameters;
			// Execution and table names from parameters override the saved ones only when their
			// keys are present.
			string executionName = sourceParameters != null && sourceParameters.ContainsExecutionNameParameter ? sourceParameters.ExecutionName : this.ExecutionName;
			string tableName = sourceParameters != null && sourceParameters.ContainsTableNameParameter ? sourceParameters.TableName : this.TableName;
			// Without both names there is nothing to locate, so null signals the table cannot be
			// found.
			if (string.IsNullOrEmpty(executionName) || string.IsNullOrEmpty(tableName)) {
				return null;
			}

			// Get score card (will throw a file read exception if not found)
			Alrizo.Task.Analyzer.IScenario scenario = Alrizo.Task.Analyzer.ScenarioEngine.Load(filePath);
			Alrizo.Task.Analyzer.IExecution execution = scenario.GetExecution(executionName);

			ILocalAccessor accessor = null;
			// An unknown execution yields null instead of throwing.
			if (execution != null) {
				accessor = execution.LocalAccessorFor(tableName, Alrizo.Task.Analyzer.DataStorageType.CustomExecutionOutput);
			}
			return accessor;
		}

		#region ICompactSerialization

		public override void Deserialize(Alrizo.Serialization.Compact.DeserializationArchive archive)
		{
			// Field order must match Serialize: version, execution name, then table name.
			archive.ReadVersion();
			this.ExecutionName= archive.ReadString();
			this.TableName = archive.ReadString();
		}

		public override void Serialize(Alrizo.Serialization.Compact.SerializationArchive archive)
		{
			archive.WriteVersion(1, 0, 0, 0);
			archive.Write(this.ExecutionName ?? string.Empty);
			archive.Write(this.TableName ?? string.Empty);
		}

		#endregion

		#endregion
	}
}
