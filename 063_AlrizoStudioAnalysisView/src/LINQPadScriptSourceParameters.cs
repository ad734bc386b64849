namespace Alrizo.Studio.AnalysisView
{
	/// <summary>
	/// LINQPad script query parameters (written from LINQPadScriptSource, its caller); a value
	/// overrides the saved settings only when its key is present, even when it is null.
	/// </summary>
	public class LINQPadScriptSourceParameters : AnalysisSourceParameters
	{
		private const string FilePathKey = "@ScriptFilePath";
		private const string DataKey = "@ConnectionData";

		/// <summary>
		/// The script file path.
		/// </summary>
		public string FilePath {
			get { return this.Get<string>(FilePathKey, null); }
			set { Add(FilePathKey, value); }
		}

		/// <summary>
		/// The connection data written into the script's connection before it runs.
		/// </summary>
		public ILINQPadConnectionData[] Data {
			get { return this.Get<ILINQPadConnectionData[]>(DataKey, null); }
			set { Add(DataKey, value); }
		}

		public bool ContainsFilePathParameter {
			get { return ContainsKey(FilePathKey); }
		}

		public bool ContainsDataParameter {
			get { return ContainsKey(DataKey); }
		}
	}
}
