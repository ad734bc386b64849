using System;
using Alrizo.Task.Analyzer;

namespace Alrizo.Studio.AnalysisView
{
	/// <summary>
	/// Encapsulates the information regarding a run input result.
	/// </summary>
	[Serializable]
	public class ScenarioRunInputTable : ScenarioRunTable
	{
		#region ScenarioRunTable

		/// <summary>
		/// Gets the data type referenced by this table.
		/// </summary>
		public override DataStorageType DataType {
			// Selects run input storage when the base class asks the run for its accessor.
			get { return DataStorageType.Input; }
		}

		#endregion

		#region Constructor

		public ScenarioRunInputTable()
		{

		}

		public ScenarioRunInputTable(string tableName) : this()
		{
			this.TableName = tableName;
		}

		#endregion
	}
}
