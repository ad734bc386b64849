namespace Alrizo.Data.DataStreams;

using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

/// <summary>
/// Base for readers that pull records as raw strings from a BaseReader and convert them per column
/// on demand; columns are frozen into the record reader on the first Read, GetName or GetOrdinal
/// call.
/// </summary>
public abstract class TextDataReader : DataStream, IDataReader
{
	internal DataReaderColumnCollection columns;

	private string[] names = null;
	private string[] values = null;
	
	protected bool initialized = false;
	protected BaseReader reader;

	protected abstract bool IsDBNull(int index, string columnValue);

	/// <summary>
	///     Represents the method that will handle the <see cref="ReadRecord" /> event of a <see cref="TextDataReader" />
	///     object.
	/// </summary>
	public delegate void ReadRecordEventHandler(ReadRecordEventArgs e);

	/// <summary>
	///     Occurs after the TextDataReader has read a record from the input stream but prior to returning control to the
	///     parent application.
	/// </summary>
	/// <remarks>
	///     <para>
	///         This event is raised once for each record read from the input stream. It gives the client an opportunity to 
	///         examine and manipulate the data contained in the record. It also gives the ability to discard the current 
	///         record and attempt to read the next record straight away.
	///     </para>
	/// </remarks>
	public event ReadRecordEventHandler ReadRecord;
		
	/// <summary>
	/// Built once in CheckInit and shared with every ReadRecordEventArgs, so handlers see names as
	/// they were at initialization.
	/// </summary>
	private Dictionary<string, int> indexByName = [];

	public TextDataReader(BaseReader reader, DataReaderColumnCollection columns)
	{
		this.reader = reader;
		this.columns = columns;
	}

	/// <summary>
	///     Closes the stream and releases any resources (such as sockets and file handles) associated with the current
	///     instance.
	/// </summary>
	public void Close() => Dispose();

	protected override void Dispose(bool disposing)
	{
		if(!IsDisposed)
		{
			if(disposing)
			{
				// dispose managed resources
				columns = null;
				values = null;
				names = null;
				indexByName = null;

				// The record reader is disposed only when initialization ran; otherwise it is just
				// dropped.
				if(initialized)
				{
					// Dispose the reader
					reader.Dispose();
				}
			}
			reader = null;
		}
	}

	#region Implementation

	private void CheckColumnIndex(int index)
	{
		if(index < 0 || index >= columns.Count)
		{
			throw new IndexOutOfRangeException($"No column was found at index {index:###,##0} in column collection of length {columns.Count:###,##0}.");
		}
	}

	private void CheckInit()
	{
		if(!initialized)
		{
			// An empty column set is rejected because the value array and the record reader's
			// column list are sized from it.
			if(columns.Count == 0)
			{
				throw new InvalidOperationException("At least one column must exist in the column collection. Columns may be added to the collection using the Columns property and its Add method.");
			}

			values = new string[columns.Count];

			names = new string[columns.Count];
			// Unnamed columns leave a null entry in names, and GetName returns null for them.
			foreach(var name in columns.Names)
				names[columns.GetIndex(name)] = name;

			// Subclasses register their columns with the record reader here, before the name map
			// is built and before the first record is read.
			Initialize(names);

			for(var i = 0; i < names.Length; i++)
			{
				var name = names[i];
				if(!string.IsNullOrEmpty(name))
				{
					// Empty or null names are left out, so GetOrdinal returns -1 for them.
					indexByName[name] = i;
				}
			}

			// Columns added after this point are not passed to the record reader and do not grow
			// the value array.
			initialized = true;
		}
	}

	#endregion

	#region IDataReader Members

	int IDataReader.Depth => 0;

	bool IDataReader.IsClosed => IsDisposed;

	int IDataReader.RecordsAffected => -1;

	#endregion

	#region IDataRecord Members

	int IDataRecord.FieldCount
	{
		get
		{
			CheckDisposed();
			return columns.Count;
		}
	}

	object IDataRecord.this[string name]
	{
		get
		{
			CheckDisposed();
			// An unknown name yields -1, which makes GetValue throw IndexOutOfRangeException.
			var i = ((IDataRecord)this).GetOrdinal(name);
			return ((IDataRecord)this).GetValue(i);
		}
	}

	object IDataRecord.this[int i] => ((IDataRecord)this).GetValue(i);

	#endregion

	/// <summary>
	///     This method provides hook into the internals of the XmlDataReader. Developers may 
	///     override this method to provide custom logic to perform prior to the XmlDataReader beginning to parse the
	///     Xml document.
	/// </summary>
	protected virtual void Initialize(string[] names)
	{
		return;
	}

	private bool OnReadRecord()
	{
		var skip = false;

		if(ReadRecord != null)
		{
			// The handler gets the live value array, so edits made through Values are what
			// GetValue later converts.
			var e = new ReadRecordEventArgs(values, indexByName);

			ReadRecord(e);

			skip = e.SkipRecord;
		}

		return skip;
	}

	#region IDataReader interface implementation

	/// <summary>
	///     Returns a System.Data.DataTable that describes the column metadata of the
	///     IDataReader.
	/// </summary>
	DataTable IDataReader.GetSchemaTable() => null;

	/// <summary>
	///     Advances the data reader to the next result, when reading the results of batch
	///     SQL statements.
	/// </summary>
	bool IDataReader.NextResult() => false;

	/// <summary>
	///     Advances the IDataReader to the next record.
	/// </summary>
	/// <returns>True if there are more rows; otherwise false. </returns>
	bool IDataReader.Read()
	{
		CheckDisposed();
		CheckInit();

		var read = true;
		var skip = true;

		// Keeps reading until a record is not skipped or the input ends; skipping every remaining
		// record returns false.
		while(read && skip)
		{
			read = reader.ReadRecord();

			if(read)
			{
				// resize array and read lines
				for(var i = 0; i < values.Length; i++)
				{
					// The same array is reused for every record, so values from an earlier record
					// are overwritten rather than kept.
					values[i] = reader[i];
				}
				
				skip = OnReadRecord();
			}
		}

		return read;
	}

	#endregion

	#region IDataRecord interface implementation

	/// <summary>
	///     Gets the value of the specified column as a Boolean.
	/// </summary>
	bool IDataRecord.GetBoolean(int i) => (bool)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the 8-bit unsigned integer value of the specified column.
	/// </summary>
	byte IDataRecord.GetByte(int i) => (byte)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Reads a stream of bytes from the specified column offset into the buffer as an
	///     array, starting at the given buffer offset.
	/// </summary>
	long IDataRecord.GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
	{
		throw new NotSupportedException($"GetBytes is not currently supported by the IDataRecord implementation supplied by {GetType().FullName}.");
	}

	/// <summary>
	///     Gets the character value of the specified column.
	/// </summary>
	char IDataRecord.GetChar(int i) => (char)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Reads a stream of characters from the specified column offset into the buffer as
	///     an array, starting at the given buffer offset.
	/// </summary>
	/// <returns>The actual number of characters read.</returns>
	long IDataRecord.GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
	{
		throw new NotSupportedException($"GetChars is not currently supported by the IDataRecord implementation supplied by {GetType().FullName}.");
	}

	/// <summary>
	///     Returns an IDataReader for the column at the speficied index.
	/// </summary>
	IDataReader IDataRecord.GetData(int i) => i is not 0 ? null : this;

	/// <summary>
	///     Gets the column's data type information.
	/// </summary>
	string IDataRecord.GetDataTypeName(int i)
	{
		CheckDisposed();
		CheckColumnIndex(i);

		return columns[i].DataTypeName;
	}

	/// <summary>
	///     Gets the date and time data value of the specified field.
	/// </summary>
	DateTime IDataRecord.GetDateTime(int i) => (DateTime)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the fixed-position numeric value of the specified field.
	/// </summary>
	decimal IDataRecord.GetDecimal(int i) => (decimal)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the double-precision floating point number of the specified field.
	/// </summary>
	double IDataRecord.GetDouble(int i) => (double)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the System.Type information corresponding to the type of System.Object that
	///     would be returned from System.Data.IDataRecord.GetValue(System.Int32).
	/// </summary>
	Type IDataRecord.GetFieldType(int i)
	{
		CheckDisposed();
		CheckColumnIndex(i);

		return columns[i].FieldType;
	}

	/// <summary>
	///     Gets the single-precision floating point number of the specified field.
	/// </summary>
	float IDataRecord.GetFloat(int i) => (float)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the GUID value of the specified field.
	/// </summary>
	Guid IDataRecord.GetGuid(int i) => (Guid)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the 16-bit signed integer value of the specified field.
	/// </summary>
	short IDataRecord.GetInt16(int i) => (short)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the 32-bit signed integer value of the specified field.
	/// </summary>
	int IDataRecord.GetInt32(int i) => (int)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the 64-bit signed integer value of the specified field.
	/// </summary>
	long IDataRecord.GetInt64(int i) => (long)((IDataRecord)this).GetValue(i);

	/// <summary>
	///     Gets the name for the field to find.
	/// </summary>
	string IDataRecord.GetName(int i)
	{
		CheckDisposed();
		CheckInit();
		CheckColumnIndex(i);
		
		return names[i];
	}

	/// <summary>
	///     Return the index of the named field.
	/// </summary>
	/// <param name="name">The name of the field to find.</param>
	/// <returns>The index of the named field.</returns>
	int IDataRecord.GetOrdinal(string name)
	{
		CheckDisposed();
		CheckInit();

		if(!indexByName.TryGetValue(name, out var index))
			index = -1;
		return index;
	}

	/// <summary>
	///     Gets the string value of the specified field.
	/// </summary>
	string IDataRecord.GetString(int i) => ((IDataRecord)this).GetValue(i).ToString();

	/// <summary>
	///     Gets the value of the specified field.
	/// </summary>
	object IDataRecord.GetValue(int i)
	{
		CheckDisposed();
		CheckColumnIndex(i);

		// Values are stored raw and parsed on every call, so repeated access repeats the
		// conversion cost and errors.
		var value = values[i];
		var info = columns[i];
		var provider = info.formatProvider;
		var type = info.DbType;

		// Trim whitespace from all types but string!
		if(type != DbType.String)
		{
			// Strings keep their whitespace; every other type is trimmed so that padded numbers
			// and dates still parse and a blank value counts as null.
			value = value?.Trim();
		}

		// Check for empty string, which is considered null.
		if(IsDBNull(i, value))
		{
			// A null or empty field returns the column's DefaultValue, which is DBNull unless the
			// caller sets another.
			return info.defaultValue;
		}

		try
		{
			switch(type)
			{
				case DbType.Byte:
					return byte.Parse(value, NumberStyles.Any, provider);

				case DbType.Boolean:

					// Matching ignores case, so "Yes" or "t" are accepted; anything not listed
					// falls to bool.Parse, which throws FormatException.
					var b = value.ToUpper() switch
					{
						"TRUE" or "YES" or "-1" or "1" or "T" or "Y" => true,
						"NO" or "FALSE" or "0" or "F" or "N" => false,
						_ => bool.Parse(value),
					};

					return b;

				case DbType.Currency:
				case DbType.Date:
				case DbType.Object:
				case DbType.SByte:
					// These types are never produced by the mapping tables, and they read as null
					// rather than throwing.
					return null;

				case DbType.DateTime:

					// Without a Format the culture's free-form parsing is used; with one the text
					// must match it exactly, e.g. "dd/MM/yyyy" rejects "2/3/2024".
					if(info.format == null)
						return DateTime.Parse(value, provider);

					return DateTime.ParseExact(value, info.format, provider);

				case DbType.Decimal:
					return decimal.Parse(value, NumberStyles.Any, provider);

				case DbType.Double:
					return double.Parse(value, NumberStyles.Any, provider);

				case DbType.Guid:
					return new Guid(value);

				case DbType.Int16:
					return short.Parse(value, NumberStyles.Any, provider);

				case DbType.Int32:
					return int.Parse(value, NumberStyles.Any, provider);

				case DbType.Int64:
					return long.Parse(value, NumberStyles.Any, provider);

				case DbType.Single:
					return float.Parse(value, NumberStyles.Any, provider);

				case DbType.String:
					return value;
			}
		}
		catch(Exception e)
		{
			// Only format and overflow errors are rethrown with column and record details; any
			// other exception is swallowed and the method returns null.
			ThrowHelpfulException(i, e, info.FieldType);
		}

		return null;
	}

	/// <summary>
	///     Gets all the attribute columns in the current record.
	/// </summary>
	int IDataRecord.GetValues(object[] values)
	{
		// Copies as many values as both arrays can hold, e.g. 3 columns into a 5-slot array fills
		// 3 and returns 3.
		var min = Math.Min(this.values.Length, values.Length);

		for(var i = 0; i < min; i++)
		{
			values[i] = ((IDataRecord)this).GetValue(i);
		}

		return min;
	}

	/// <summary>
	///     Return whether the specified field is set to null.
	/// </summary>
	bool IDataRecord.IsDBNull(int i)
	{
		CheckDisposed();
		CheckColumnIndex(i);

		var value = values[i];

		// Applies the same trimming rule as GetValue so both agree on what counts as null.
		if(columns[i].DbType != DbType.String && value != null)
		{
			value = value.Trim();
		}

		return IsDBNull(i, value);
	}

	#endregion

	private void ThrowHelpfulException(int columnIndex, System.Exception e, System.Type type)
	{
		var index = columnIndex.ToString("###,##0");
		// GetName may run CheckInit, which is already done here because values exist.
		var name = ((IDataRecord)this).GetName(columnIndex);

		if(!string.IsNullOrEmpty(name))
		{
			index += $" ({name})";
		}

		if(e is FormatException)
		{
			// The message quotes the untrimmed raw value and the 1-based or reader-defined record
			// number from CurrentRecord.
			throw new FormatException(string.Format("Value \"{0}\" can not be converted to type {1}/{2} in column {3} in record {4}.", values[columnIndex], type.Name, columns[columnIndex].DataTypeName, index, reader.CurrentRecord.ToString("###,##0")));
		}
		if(e is OverflowException)
		{
			throw new OverflowException(string.Format("Overflow occurred while trying to convert value \"{0}\" to type {1}/{2}  in column {3}  in record {4}.", values[columnIndex], type.Name, columns[columnIndex].DataTypeName, index, reader.CurrentRecord.ToString("###,##0")));
		}
	}

	/// <summary>
	///     Represents a column in a DataReader.
	/// </summary>
	public abstract class DataReaderColumn
	{
		private static readonly Hashtable dbTypeMappings;
		private static readonly Hashtable nameMappings;
		private static readonly Hashtable typeMappings;

		internal string format;

		/// <summary>
		/// Type names resolve through three case-insensitive tables; a name missing from any of
		/// them is rejected by VerifyLookup.
		/// </summary>
		internal readonly string DataTypeName = "";
		internal readonly DbType DbType = DbType.String;
		internal readonly System.Type FieldType = typeof(string);

		internal object defaultValue = DBNull.Value;
		/// <summary>
		/// Parsing uses the culture current when the column is created, not when the value is read.
		/// </summary>
		internal IFormatProvider formatProvider = CultureInfo.CurrentCulture;

		internal DataReaderColumn(string dataType)
		{
			if(dataType == null)
			{
				throw new ArgumentNullException(nameof(dataType), "Data type can not be null.");
			}

			VerifyLookup(dataType);

			FieldType = LookupTypeMapping(dataType);
			DataTypeName = LookupNameMapping(dataType);
			DbType = LookupDbTypeMapping(dataType);
		}

		/// <summary>
		///     The default value to use for the column in a TextDataReader.
		/// </summary>
		public object DefaultValue
		{
			get => defaultValue;
			set => defaultValue = value;
		}

		/// <summary>
		///     Gets or sets an string that is used as a format string by a provider to control how values are parsed out
		///     of the record.
		/// </summary>
		public string Format
		{
			get => format;
			set
			{
				if(!string.IsNullOrEmpty(value))
				{
					// Only DateTime columns accept a format because only the DateTime branch of
					// GetValue reads it; an empty value clears it.
					if(DbType != DbType.DateTime)
					{
						throw new NotSupportedException("Format string is currently only supported for DateTime columns.");
					}

					format = value;
				}
				else
				{
					format = null;
				}
			}
		}

		/// <summary>
		///     Gets or sets an IFormatProvider that is used by a parser to control how values are parsed out of the record.
		/// </summary>
		public IFormatProvider FormatProvider
		{
			get => formatProvider;
			set => formatProvider = value;
		}

		#region Class-level functions

		static DataReaderColumn()
		{
			// Lookups ignore case independent of the current culture, so "int" and "INT" name the
			// same type.
			dbTypeMappings = new Hashtable(StringComparer.OrdinalIgnoreCase);
			nameMappings = new Hashtable(StringComparer.OrdinalIgnoreCase);
			typeMappings = new Hashtable(StringComparer.OrdinalIgnoreCase);

			LoadFieldTypeMappings();
			LoadNameMappings();
			LoadDbTypeMappings();
		}

		private static void LoadDbTypeMappings()
		{
			dbTypeMappings["STRING"] = DbType.String;
			dbTypeMappings["TEXT"] = DbType.String;
			dbTypeMappings["NTEXT"] = DbType.String;
			dbTypeMappings["CHAR"] = DbType.String;
			dbTypeMappings["NCHAR"] = DbType.String;
			dbTypeMappings["VARCHAR"] = DbType.String;
			dbTypeMappings["NVARCHAR"] = DbType.String;
			dbTypeMappings["XML"] = DbType.String;

			dbTypeMappings["DATETIME"] = DbType.DateTime;
			dbTypeMappings["SMALLDATETIME"] = DbType.DateTime;

			dbTypeMappings["GUID"] = DbType.Guid;
			dbTypeMappings["UNIQUE"] = DbType.Guid;
			dbTypeMappings["UNIQUEIDENTIFIER"] = DbType.Guid;
			dbTypeMappings["IDENTIFIER"] = DbType.Guid;

			dbTypeMappings["DOUBLE"] = DbType.Double;
			dbTypeMappings["FLOAT"] = DbType.Double;

			dbTypeMappings["NUMERIC"] = DbType.Decimal;
			dbTypeMappings["DECIMAL"] = DbType.Decimal;

			dbTypeMappings["MONEY"] = DbType.Decimal;
			dbTypeMappings["SMALLMONEY"] = DbType.Decimal;
			dbTypeMappings["CURRENCY"] = DbType.Decimal;

			dbTypeMappings["BOOLEAN"] = DbType.Boolean;
			dbTypeMappings["BOOL"] = DbType.Boolean;
			dbTypeMappings["BIT"] = DbType.Boolean;

			dbTypeMappings["INT"] = DbType.Int32;
			dbTypeMappings["INTEGER"] = DbType.Int32;
			dbTypeMappings["INT32"] = DbType.Int32;
			// SHORT maps to a 32-bit integer, unlike SMALLINT and INT16, which map to Int16.
			dbTypeMappings["SHORT"] = DbType.Int32;

			dbTypeMappings["LONG"] = DbType.Int64;
			dbTypeMappings["BIGINT"] = DbType.Int64;
			dbTypeMappings["INT64"] = DbType.Int64;

			dbTypeMappings["SINGLE"] = DbType.Single;
			dbTypeMappings["REAL"] = DbType.Single;

			dbTypeMappings["SMALLINT"] = DbType.Int16;
			dbTypeMappings["INT16"] = DbType.Int16;

			dbTypeMappings["TINYINT"] = DbType.Byte;
			dbTypeMappings["BYTE"] = DbType.Byte;
		}

		private static void LoadFieldTypeMappings()
		{
			typeMappings["STRING"] = typeof(string);
			typeMappings["TEXT"] = typeof(string);
			typeMappings["NTEXT"] = typeof(string);
			typeMappings["CHAR"] = typeof(string);
			typeMappings["NCHAR"] = typeof(string);
			typeMappings["VARCHAR"] = typeof(string);
			typeMappings["NVARCHAR"] = typeof(string);
			typeMappings["XML"] = typeof(string);

			typeMappings["DATETIME"] = typeof(DateTime);
			typeMappings["SMALLDATETIME"] = typeof(DateTime);

			typeMappings["GUID"] = typeof(Guid);
			typeMappings["UNIQUE"] = typeof(Guid);
			typeMappings["UNIQUEIDENTIFIER"] = typeof(Guid);
			typeMappings["IDENTIFIER"] = typeof(Guid);

			typeMappings["DOUBLE"] = typeof(double);
			typeMappings["FLOAT"] = typeof(double);

			typeMappings["NUMERIC"] = typeof(decimal);
			typeMappings["DECIMAL"] = typeof(decimal);
			typeMappings["MONEY"] = typeof(decimal);
			typeMappings["SMALLMONEY"] = typeof(decimal);
			typeMappings["CURRENCY"] = typeof(decimal);

			typeMappings["BOOLEAN"] = typeof(bool);
			typeMappings["BOOL"] = typeof(bool);
			typeMappings["BIT"] = typeof(bool);

			typeMappings["INT32"] = typeof(int);
			typeMappings["INT"] = typeof(int);
			typeMappings["INTEGER"] = typeof(int);
			typeMappings["SHORT"] = typeof(int);

			typeMappings["INT64"] = typeof(long);
			typeMappings["LONG"] = typeof(long);
			typeMappings["BIGINT"] = typeof(long);

			typeMappings["SINGLE"] = typeof(float);
			typeMappings["REAL"] = typeof(float);

			typeMappings["INT16"] = typeof(short);
			typeMappings["SMALLINT"] = typeof(short);

			typeMappings["TINYINT"] = typeof(byte);
			typeMappings["BYTE"] = typeof(byte);
		}

		private static void LoadNameMappings()
		{
			nameMappings["STRING"] = "string";
			nameMappings["TEXT"] = "text";
			nameMappings["NTEXT"] = "ntext";
			nameMappings["CHAR"] = "char";
			nameMappings["NCHAR"] = "nchar";
			nameMappings["VARCHAR"] = "varchar";
			nameMappings["NVARCHAR"] = "nvarchar";
			nameMappings["XML"] = "xml";

			nameMappings["DATETIME"] = "datetime";
			nameMappings["SMALLDATETIME"] = "smalldatetime";

			nameMappings["GUID"] = "uniqueidentifier";
			nameMappings["UNIQUE"] = "uniqueidentifier";
			nameMappings["UNIQUEIDENTIFIER"] = "uniqueidentifier";
			nameMappings["IDENTIFIER"] = "uniqueidentifier";

			nameMappings["DOUBLE"] = "double";
			nameMappings["FLOAT"] = "float";

			nameMappings["NUMERIC"] = "decimal";
			nameMappings["DECIMAL"] = "decimal";
			nameMappings["MONEY"] = "money";
			nameMappings["SMALLMONEY"] = "smallmoney";
			nameMappings["CURRENCY"] = "money";

			nameMappings["BOOLEAN"] = "bit";
			nameMappings["BOOL"] = "bit";
			nameMappings["BIT"] = "bit";

			nameMappings["INT"] = "int";
			nameMappings["INTEGER"] = "int";
			nameMappings["INT32"] = "int";
			nameMappings["SHORT"] = "short";

			nameMappings["LONG"] = "long";
			nameMappings["INT64"] = "long";
			nameMappings["BIGINT"] = "bigint";

			nameMappings["SINGLE"] = "single";
			nameMappings["REAL"] = "real";

			nameMappings["SMALLINT"] = "smallint";
			nameMappings["INT16"] = "smallint";

			nameMappings["TINYINT"] = "tinyint";
			nameMappings["BYTE"] = "byte";
		}

		private static DbType LookupDbTypeMapping(string dataType)
		{
			return (DbType)dbTypeMappings[dataType];
		}

		private static string LookupNameMapping(string dataType)
		{
			return nameMappings[dataType] as string;
		}

		private static System.Type LookupTypeMapping(string dataType)
		{
			return typeMappings[dataType] as System.Type;
		}

		private static void VerifyLookup(string dataType)
		{
			// All three tables must know the name; adding a type to only one of them makes every
			// column of that type fail here.
			if(!(dbTypeMappings.ContainsKey(dataType) && nameMappings.ContainsKey(dataType) && typeMappings.ContainsKey(dataType)))
				throw new ArgumentException(string.Format("Could not find matching data column type for passed in type \"{0}\".", dataType), nameof(dataType));
		}

		#endregion
	}

	/// <summary>
	///     Represents a collection of columns in a DataReader.
	/// </summary>
	public abstract class DataReaderColumnCollection : NamedColumnCollection<DataReaderColumn>
	{
		protected DataReaderColumnCollection() {}
	}

	/// <summary>
	///     Provides data for the <see cref="ReadRecord"/> event of a <see cref="TextDataReader"/> object.
	/// </summary>
	public sealed class ReadRecordEventArgs : EventArgs
	{
		internal ReadRecordEventArgs(string[] values, IDictionary<string, int> columnIndexByName)
		{
			Values = new RecordValuesCollection(values, columnIndexByName);
		}

		/// <summary>
		///     Whether to skip the following record and read the next one.
		/// </summary>
		public bool SkipRecord
		{
			get;
			set;
		}
			
		/// <summary>
		///     The values that have been read from the current record.
		/// </summary>
		public RecordValuesCollection Values
		{
			get;
			set;
		}
	}

	/// <summary>
	///     Represents a collection of record value attributes from an Xml record.
	/// </summary>
	public sealed class RecordValuesCollection : ICollection
	{
		/// <summary>
		/// Columns without a name are reachable here only by index.
		/// </summary>
		private readonly IDictionary<string, int> indexByName;
		private readonly string[] values;

		internal RecordValuesCollection(string[] values, IDictionary<string, int> indexByName)
		{
			this.indexByName = indexByName;
			this.values = values;
		}

		/// <summary>
		///     Gets the number of values in the record.
		/// </summary>
		public int Count => values.Length;

		/// <summary>
		///     Gets or sets the attribute value given the attribute's column index.
		/// </summary>
		public string this[int columnIndex]
		{
			get => values[columnIndex];
			set => values[columnIndex] = value;
		}

		/// <summary>
		///     Gets or sets the attribute value given the attribute's column name.
		/// </summary>
		/// <remarks>
		///     Used to access the value of an attribute.
		/// </remarks>
		public string this[string columnName]
		{
			get
			{
				if(indexByName.TryGetValue(columnName, out var index))
				{
					return this[index];
				}
				return null;
			}
			// Unlike the getter, setting an unknown name throws KeyNotFoundException.
			set => this[indexByName[columnName]] = value;
		}

		bool ICollection.IsSynchronized=> false;

		object ICollection.SyncRoot => values.SyncRoot;

		void ICollection.CopyTo(Array array, int index) => values.CopyTo(array, index);

		IEnumerator IEnumerable.GetEnumerator() => values.GetEnumerator();
	}
}
