using System;
using Alrizo.Task.Analyzer;

namespace Alrizo.Studio.AnalysisView
{
	/// <summary>
	/// Encapsulates the information regarding a custom user run result.
	/// </summary>
	[Serializable]
	public class ScenarioCustomRunOutputTable : ScenarioRunTable
	{
		#region ScenarioRunTable

		/// <summary>
		/// Gets the data type referenced by this table.
		/// </summary>
		public override DataStorageType DataType {
			// Selects custom run storage when the base class asks the run for its accessor.
			get { return DataStorageType.CustomRunOutput; }
		}

		#endregion

		#region Constructor

		public ScenarioCustomRunOutputTable()
		{

		}

		public ScenarioCustomRunOutputTable(string tableName) : this()
		{
			this.TableName = tableName;
		}

		#endregion
	}
}
