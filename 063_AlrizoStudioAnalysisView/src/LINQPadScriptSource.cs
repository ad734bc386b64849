using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Alrizo.Expressions;
using Alrizo.DataActions.Schema;
using Alrizo.Serialization.Compact;
using System.Data;
using Alrizo.DataActions;

namespace Alrizo.Studio.AnalysisView
{
	/// <summary>
	/// Analysis source that runs a LINQPad script, optionally rewriting its connection settings
	/// first, and shapes the resulting table to a caller's schema.
	/// </summary>
	[Serializable]
	public class LINQPadScriptSource : IAnalysisSource
	{
		#region AnalysisSource

		#region Properties

		/// <summary>
		/// Gets the type of data source for extracting data.
		/// </summary>
		public SourceType Type {
			get { return SourceType.LINQPAD_SCRIPT; }
		}

		/// <summary>
		/// The input detailed file path.
		/// </summary>
		public string FilePath { get; set; }

		/// <summary>
		/// The connection data in case of database outputs.
		/// </summary>
		public ILINQPadConnectionData[] Data { get; set; }

		/// <summary>
		/// Gets if the instance has a valid file path.
		/// </summary>
		public bool IsEmpty {
			get { return string.IsNullOrEmpty(FilePath); }
		}

		#endregion

		/// <summary>
		/// Gets the data associated to the underlying source.
		/// </summary>
		/// <param name="parameters">The quering paramaters.</param>
		/// <returns>The data table on success.</returns>
		public DataTable GetData(AnalysisSourceParameters parameters = null)
		{
			// If no schema provided, just return what is on file
			return GetData(null, parameters);
		}

		/// <summary>
		/// Gets the data associated to the underlying source conforming it with the target schema.
		/// </summary>
		/// <param name="schema">The target table schema.</param>
		/// <param name="parameters">The quering paramaters.</param>
		/// <returns>The data table on success, an empty version of <paramref name="schema"/> otherwise.</returns>
		public DataTable GetData(DataTable schema, AnalysisSourceParameters parameters)
		{
			// First get local copy of FilePath and Data
			// This is because we may override them with given parameters
			LINQPadScriptSourceParameters scriptParameters = parameters as LINQPadScriptSourceParameters;
			// Parameters win only when they declare the key, so an explicitly supplied null path
			// still overrides the stored one.
			String filePath = scriptParameters != null && scriptParameters.ContainsFilePathParameter ? scriptParameters.FilePath : FilePath;
			ILINQPadConnectionData[] data = scriptParameters != null && scriptParameters.ContainsDataParameter ? scriptParameters.Data : Data;

			// If filePath is not null, and it is not Absolute, concatenate its path with given BaseDirectory
			if (!String.IsNullOrEmpty(filePath) && !Path.IsPathRooted(filePath) && scriptParameters != null)
			{
				string baseDirectory = scriptParameters.BaseDirectory;
				if (!String.IsNullOrEmpty(baseDirectory))
				{
					filePath = Path.Combine(baseDirectory, filePath);
				}
			}

			// Validate data source
			if (string.IsNullOrEmpty(filePath))
			{
				// Return a dummy table...
				return schema == null ? null : schema.Clone();
			}

			// Execute script and get result table
			DataTable result = null;
			// The script text is rebuilt on every call, so connection edits never touch the
			// original file.
			string script = this.GetScript(filePath, data);
		
			//USE TEMP FILE
			string tempPath = Path.GetTempFileName();
			// The runner takes a file path, so the rewritten script is written to a fresh temp
			// file before running.
			try
			{
				File.WriteAllText(tempPath, script);

				result = ScriptRunner.RunScript(tempPath, false);
			}
			finally
			{
				File.Delete(tempPath);
			}
			if (result == null)
			{
				// Return a dummy table...
				return schema == null ? null : schema.Clone();
			}

			// When no schema provided, return value as it is
			DataTable partial;
			// With a schema, a first pass keeps every result column but retypes the ones the
			// schema also names.
			if (schema != null)
			{
				// Perform only implicit conversion between table schemas
				partial = new DataTable();

				// Create result schema from given schema (columns that exist in schema and result)
				foreach (DataColumn column in result.Columns)
				{
					if (schema.Columns.Contains(column.ColumnName))
					{
						// Columns not in the schema stay as string columns so their values can
						// still feed expressions later.
						partial.Columns.Add(column.ColumnName, schema.Columns[column.ColumnName].DataType);
					}
					else
					{
						partial.Columns.Add(column.ColumnName);
					}
				}

				// Perform an implicit conversion of result table values
				foreach (DataRow dataRow in result.Rows)
				{
					DataRow partialRow = partial.NewRow();
					for (int i = 0; i < partial.Columns.Count; ++i)
					{
						Type targetType = partial.Columns[i].DataType;
						// String targets keep the raw value, so numbers are not formatted here.
						if (targetType != typeof(string))
						{
							// Values are matched by position, which holds because partial was
							// built from result's columns in the same order.
							partialRow[i] = dataRow[i] == DBNull.Value ? DBNull.Value : Convert.ChangeType(dataRow[i], targetType);
						}
						else
						{
							// Some issue when using numeric types ToString()
							// like the decimal part appears to be always 0
							// also, I think the .ToString() functions does not output
							// using system decimal separator / empty separator
							partialRow[i] = dataRow[i];
						}
					}
					partial.Rows.Add(partialRow);
				}
			}
			else
			{
				// No issues, just return queried table
				partial = result;
			}

			// Check for schema overrides (must be the same type + valid expression)
			if (schema == null)
			{
				return partial;
			}

			// Apply column expression transformations
			DataTable final = schema == null ? null : schema.Clone();
			// Keys are column indexes in partial, pointing either to an existing column or to one
			// appended for a computed value.
			Dictionary<int, ExpressionNode> overrides = new Dictionary<int, ExpressionNode>();
			foreach (DataColumn column in final.Columns)
			{
				// Get expression value and try parse it
				string expression = column.Expression();
				if (!string.IsNullOrEmpty(expression))
				{
					// If column is part of the original result, create overriden column
					// If column does not exist, it will be only used by scenario but not written
					if (partial.Columns.Contains(column.ColumnName))
					{
						int index = partial.Columns.IndexOf(column.ColumnName);
						overrides.Add(index, ExpressionHelper.Parse(expression));
					}
					else
					{
						// Otherwise append the column so we store the computed values
						partial.Columns.Add(column.ColumnName, column.DataType);
						// An appended column takes the last index, e.g. with 5 existing columns it
						// gets index 5.
						overrides.Add(partial.Columns.Count - 1, ExpressionHelper.Parse(expression));
					}
				}
			}
			if (overrides.Count > 0)
			{
				// Apply transformations
				foreach (DataRow row in partial.Rows)
				{
					foreach (var pair in overrides)
					{
						int column = pair.Key;
						ExpressionNode expression = pair.Value;
						object value = ExpressionHelper.Evaluate(row, expression);
						// Each computed value is converted to the column type before storing, so
						// an expression result of another type is coerced.
						row[column] = Convert.ChangeType(value, partial.Columns[column].DataType);
					}
				}
			}

			// Proceed to create the projected user table
			// Also create a mapping function to know what column maps with the original
			// loaded table
			Dictionary<int, int> mapping = new Dictionary<int, int>();
			// Maps partial column index to final column index by exact, case-sensitive name;
			// partial columns not in the schema are dropped.
			for (int i = 0; i < partial.Columns.Count; ++i)
			{
				DataColumn partialColumn = partial.Columns[i];
				for (int j = 0; j < final.Columns.Count; ++j)
				{
					DataColumn finalColumn = final.Columns[j];
					if (partialColumn.ColumnName == finalColumn.ColumnName)
					{
						mapping[i] = j;
						break;
					}
				}
			}

			// Now project the table
			foreach (DataRow row in partial.Rows)
			{
				// Perform mapping!
				DataRow newRow = final.NewRow();
				foreach (var pair in mapping)
				{
					int oldColumn = pair.Key;
					int newColumn = pair.Value;
					object value = row[oldColumn];
					// DBNull is copied unconverted because Convert.ChangeType cannot turn it into
					// a value type.
					if (value != DBNull.Value)
					{
						// Convert type
						Type type = final.Columns[newColumn].DataType;
						// Strings are stored without conversion, unlike ModelSource, which
						// converts every type.
						if (type != typeof(string))
						{
							value = Convert.ChangeType(value, type);
						}
					}
					newRow[newColumn] = value;
				}
				final.Rows.Add(newRow);
			}

			return final;
		}

		#region Helpers

		/// <summary>
		/// Creates a clone of the LINQPad script, updating its connection values.
		/// </summary>
		/// <param name="filePath">Script file path.</param>
		/// <param name="data">The set of connection data values.</param>
		/// <returns>The updated script.</returns>
		private string GetScript(string filePath, ILINQPadConnectionData[] data)
		{
			// Load file, separating configuration from extra code (from the host program)
			XElement configuration = null;
			string extraCode = string.Empty;
			FileInfo info = new FileInfo(filePath);
			string allCode = File.ReadAllText(filePath);
			// With no connection data the file is returned unchanged and never parsed as XML.
			if (data == null || data.Length == 0)
			{
				// Just return normal file if no update required
				return allCode;
			}

			using (FileStream stream = info.OpenRead())
			{
				StringBuilder xmlCode = new StringBuilder();
				XmlParserContext context = new XmlParserContext(null, null, null, XmlSpace.None, Encoding.Default);
				// Reading as an element fragment lets the file hold several top-level nodes
				// followed by code text.
				XmlTextReader xmlReader = new XmlTextReader(stream, XmlNodeType.Element, context);
				while (true)
				{
					XmlNodeType type = xmlReader.MoveToContent();
					if (type == XmlNodeType.None)
					{
						break;
					}
					// The first text or CDATA node marks where the query code starts; everything
					// from that offset on is kept verbatim.
					if (type == XmlNodeType.Text || type == XmlNodeType.CDATA)
					{
						// Found cdata value... store extra code, break...
						int cdataOffset = allCode.IndexOf(xmlReader.Value);
						extraCode = allCode.Substring(cdataOffset);
						break;
					}
					if (type == XmlNodeType.EndElement)
					{
						xmlReader.ReadEndElement();
					}
					else if (type == XmlNodeType.Element)
					{
						// This method automatically moves to the next node
						// no need to call Read() (would skip nodes)
						string xml = xmlReader.ReadOuterXml();
						xmlCode.AppendLine(xml);
					}
					else
					{
						// Maybe text / cdata? just ignore that...
						xmlReader.ReadInnerXml();
					}
				}
				// Only the collected elements are parsed; the first one becomes the configuration
				// root.
				configuration = XDocument.Parse(xmlCode.ToString()).Root;
			}

			// Get main connection node (possibler errors on wrong file)
			XElement mainConnectionNode = this.GetXElement(configuration, "Connection", false);
			if (mainConnectionNode == null)
			{
				// In this case, the script file is not valid... just return it "as is"
				return allCode;
			}

			// Syncronize connection configuration
			XElement mainIDNode = this.GetXElement(mainConnectionNode, "ID");
			// A new connection ID is written on every run so each rewritten script has its own
			// connection identity.
			mainIDNode.SetValue(Guid.NewGuid().ToString());
			XElement mainDriverDataNode = this.GetXElement(mainConnectionNode, "DriverData");

			//
			// SCENARIO CONNECTIONS
			XElement[] scenarioNodes = mainDriverDataNode.Elements("scenario").ToArray();
			// Connection data is matched to XML nodes by position within each kind; surplus nodes
			// or data entries are left alone.
			var scenarioData = data.OfType<ScenarioLINQPadConnectionData>().ToArray();
			for (int i = 0; i < scenarioNodes.Length; ++i)
			{
				if (i >= scenarioData.Length)
				{
					break;
				}

				// Get connection regarding the given data
				XElement node = scenarioNodes[i];
				ScenarioLINQPadConnectionData connection = scenarioData[i];

				// Update filepath whenever possible...
				XElement filePathNode = this.GetXElement(node, "filePath", false);
				if (filePathNode == null)
				{
					node.Add(filePathNode = new XElement("filePath"));
				}
				// Missing child nodes are always created, but a value is written only when the
				// data supplies one, so empty data keeps the script's value.
				if (!string.IsNullOrEmpty(connection.Path))
				{
					filePathNode.SetValue(connection.Path);
				}

				// Update execution name
				XElement executionNameNode = this.GetXElement(node, "executionName", false);
				if (executionNameNode == null)
				{
					node.Add(executionNameNode = new XElement("executionName"));
				}
				if (!string.IsNullOrEmpty(connection.ExecutionName))
				{
					executionNameNode.SetValue(connection.ExecutionName);
				}
				
				// Update run indices
				XElement runIndexNode;
				
				runIndexNode = this.GetXElement(node, "currentRunIndex", false);
				if (runIndexNode == null)
				{
					node.Add(runIndexNode = new XElement("currentRunIndex"));
				}
				// A negative run index leaves the stored one, while the previous run index is
				// always reset to -1.
				if (connection.RunIndex >= 0)
				{
					runIndexNode.SetValue(connection.RunIndex);
				}

				XElement prevRunIndexNode;

				prevRunIndexNode = this.GetXElement(node, "prevRunIndex", false);
				if (prevRunIndexNode == null)
				{
					node.Add(prevRunIndexNode = new XElement("prevRunIndex"));
				}
				prevRunIndexNode.SetValue(-1);
			}

			//
			// Static models connections
			XElement[] vmodelNodes = mainDriverDataNode.Elements("vmodel").ToArray();
			var modelData = data.OfType<ModelLINQPadConnectionData>().ToArray();
			for (int i = 0; i < vmodelNodes.Length; ++i)
			{
				if (i >= modelData.Length)
				{
					break;
				}

				// Get connection regarding the given data
				XElement node = vmodelNodes[i];
				ModelLINQPadConnectionData connection = modelData[i];

				// Update filepath whenever possible...
				XElement filePathNode = this.GetXElement(node, "filePath", false);
				if (filePathNode == null)
				{
					node.Add(filePathNode = new XElement("filePath"));
				}
				if (!string.IsNullOrEmpty(connection.Path))
				{
					filePathNode.SetValue(connection.Path);
				}
			}

			//
			// Database connections
			XElement[] dbNodes = mainDriverDataNode.Elements("db").ToArray();
			var dbData = data.OfType<DBLINQPadConnectionData>().ToArray();
			for (int i = 0; i < dbNodes.Length; ++i)
			{
				if (i >= dbData.Length)
				{
					break;
				}

				// Get connection regarding the given data
				XElement node = dbNodes[i];
				DBLINQPadConnectionData connection = dbData[i];

				// Update provider name
				XElement providerNode = this.GetXElement(node, "providerName", false);
				if (providerNode == null)
				{
					node.Add(providerNode = new XElement("providerName"));
				}
				if (!string.IsNullOrEmpty(connection.ProviderName))
				{
					providerNode.SetValue(connection.ProviderName);
				}

				// Update connection string
				XElement connectionStringNode = this.GetXElement(node, "connectionString", false);
				if (connectionStringNode == null)
				{
					node.Add(connectionStringNode = new XElement("connectionString"));
				}
				if (!string.IsNullOrEmpty(connection.ConnectionString))
				{
					// The emptiness check is on ConnectionString but the encrypted form is what
					// gets written.
					connectionStringNode.SetValue(connection.EncryptedConnectionString);
				}

				// Update command timeout
				XElement commandTimeoutNode = this.GetXElement(node, "commandTimeout", false);
				if (commandTimeoutNode == null)
				{
					node.Add(commandTimeoutNode = new XElement("commandTimeout"));
				}
				if (connection.CommandTimeout >= 0)
				{
					commandTimeoutNode.SetValue(connection.CommandTimeout);
				}

				// Update connection description
				XElement descriptionNode = this.GetXElement(node, "description", false);
				if (descriptionNode == null)
				{
					node.Add(descriptionNode = new XElement("description"));
				}
				if (!string.IsNullOrEmpty(connection.Description))
				{
					descriptionNode.SetValue(connection.Description);
				}

				// Update assembly  locations node            
				XElement assemblyLocationsNode = this.GetXElement(node, "assemblyLocations", false);
				if (assemblyLocationsNode == null)
				{
					node.Add(assemblyLocationsNode = new XElement("assemblyLocations"));
				}
				if (!string.IsNullOrEmpty(connection.AssemblyLocations))
				{
					assemblyLocationsNode.SetValue(connection.AssemblyLocations);
				}

				// Update provider version node
				XElement providerVersionNode = this.GetXElement(node, "providerVersion", false);
				if (providerVersionNode == null)
				{
					node.Add(providerVersionNode = new XElement("providerVersion"));
				}
				if (!string.IsNullOrEmpty(connection.ProviderVersion))
				{
					providerVersionNode.SetValue(connection.ProviderVersion);
				}
			}

			// Override configuration node in allCode
			StringBuilder builder = new StringBuilder();

			// Create an empty namespace standard XML header so the final document just works
			XmlWriterSettings settings = new XmlWriterSettings();
			// No XML declaration is written because the output goes back into a script file whose
			// XML header comes first.
			settings.OmitXmlDeclaration = true;
			using (XmlWriter reset = XmlWriter.Create(builder, settings))
			{
				configuration.Save(reset);
			}

			// Restore extra code CDATA
			builder.AppendLine();
			// The code text is appended after the rewritten header so the script keeps its query.
			builder.AppendLine(extraCode);

			return builder.ToString();
		}

		/// <summary>
		/// Scans the given <paramref name="element"/> for the <paramref name="name"/> tag.
		/// </summary>
		/// <param name="element">Element to scan.</param>
		/// <param name="name">Inner element name to look for.</param>
		/// <param name="throwException">Determines if the method must raise an exception if no element is found.</param>
		/// <returns>The coincidence along its parent node or null otherwise.</returns>
		private XElement GetXElement(XElement element, string name, bool throwException = true)
		{
			XElement result = element.Element(name);
			if (result == null && throwException)
			{
				throw new FormatException(string.Format("The '{0}' tag was not found", name));
			}
			return result;
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			LINQPadScriptSource clone = (LINQPadScriptSource)this.MemberwiseClone();
			if (this.Data != null)
			{
				// Connection data entries are cloned one by one, so the clone can be edited
				// without changing this instance.
				clone.Data = this.Data.Select(x => (ILINQPadConnectionData)((ICloneable)x).Clone()).ToArray();
			}
			return clone;
		}

		#endregion

		#region ICompactSerialization

		public void Deserialize(Alrizo.Serialization.Compact.DeserializationArchive archive)
		{
			// Read order must match Serialize: version, file path, then connection data.
			archive.ReadVersion();
			this.FilePath = archive.ReadString();
			List<ILINQPadConnectionData> data = archive.ReadObjects<ILINQPadConnectionData>();
			if (data != null)
			{
				// When no objects are read, Data keeps its current value instead of being cleared.
				this.Data = data.ToArray();
			}
		}

		public void Serialize(Alrizo.Serialization.Compact.SerializationArchive archive)
		{
			archive.WriteVersion(1, 0, 0, 0);
			archive.Write(this.FilePath ?? string.Empty);
			archive.WriteObjects(this.Data);
		}

		#endregion

		#endregion
	}
}
