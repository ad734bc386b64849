using System;
using Alrizo.Task.Analyzer;

namespace Alrizo.Studio.AnalysisView
{
	/// <summary>
	/// Encapsulates the information regarding a run output result.
	/// </summary>
	[Serializable]
	public class ScenarioRunOutputTable : ScenarioRunTable
	{
		#region ScenarioRunTable

		/// <summary>
		/// Gets the data type referenced by this table.
		/// </summary>
		public override DataStorageType DataType {
			// Selects regular run output storage when the base class asks the run for its
			// accessor.
			get { return DataStorageType.Output; }
		}

		#endregion

		#region Constructor

		public ScenarioRunOutputTable()
		{

		}

		public ScenarioRunOutputTable(string tableName) : this()
		{
			this.TableName = tableName;
		}

		#endregion
	}
}
