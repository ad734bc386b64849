/*
 * Reads a table that was serialized as a binary stream: an optional length-prefixed schema block,
 * an Int32 record count, then one record per row, each led by an Int32 flag word that says which
 * value arrays and error strings follow. Through the DbDataReader interface, Read decodes records
 * one at a time through DoRead and returns only those that carry current values and no errors,
 * applying skip, take and an optional filter. ReadIntoDataTable instead loads the records straight
 * into a DataTable, keeping row states and errors. RowIndex, reads, the value buffers and the
 * stream position are shared by Read, Navigate, Reset and ReadDataRows, so mixing these calls
 * continues from wherever the last one stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Alrizo.Data.Serialization;
using System.Collections.Specialized;
using Alrizo.Collections;
using System.Linq.Expressions;
using System.ComponentModel;

/// <summary>
/// Records are consumed forward from the stream; only Reset and Navigate move back, and only when
/// the stream can seek. FieldCount, names and types come from Schema, which the header, a
/// constructor or Fix must supply.
/// </summary>
public class DataTableFileReader : DbDataReader
{
    /// <summary>
    /// Decodes flag words, value arrays and strings from the stream; null when the reader was built
    /// without a stream or after Close.
    /// </summary>
    private IDataFileReaderInternal reader;
    /// <summary>
    /// Set at the end of Init and cleared by Close; CheckOpen throws once it is false.
    /// </summary>
    private bool isOpen = false;
    /// <summary>
    /// Values of the most recent record that carried current data; stays null until such a record
    /// is read, which CheckOpen(true) relies on.
    /// </summary>
    private object[] currentValues;
    /// <summary>
    /// Original values of the most recent record that had old data; only decoded, never returned by
    /// the getters.
    /// </summary>
    private object[] originalValues;
    /// <summary>
    /// Flag word of the record being decoded, tested against the DataTableFileWriter marker
    /// constants.
    /// </summary>
    private BitVector32 flags;
    /// <summary>
    /// Stream position just after the row count, i.e. the first record; Reset and Navigate seek
    /// back to it. Stays 0 for a stream that cannot seek.
    /// </summary>
    private int startOffset = 0;
    /// <summary>
    /// Filter used only by Read; ReadIntoDataTable builds its own local filter instead.
    /// </summary>
    private IDataTableFileFilter ff;
    /// <summary>
    /// Number of visible rows Read drops before returning the first one; cleared after it is
    /// applied once.
    /// </summary>
    private int? skip = null;
    /// <summary>
    /// Upper bound on rows returned, compared against reads; null means no limit.
    /// </summary>
    private int? take = null;
    /// <summary>
    /// Rows counted toward take. Read adds to it only while a take is set, and Navigate and
    /// ReadDataRows add to it as well, so all three share one limit.
    /// </summary>
    private int reads = 0;

    /// <summary>
    /// Setting a null or empty string removes the filter; any other value builds a new
    /// DataTableFileFilter, which Read initializes lazily on its next call.
    /// </summary>
    public string Filter
    {
        get
        {
            if (ff == null)
                return string.Empty;

            return ff.Expression;
        }
        set
        {
            if (string.IsNullOrEmpty(value))
                ff = null;
            else
                ff = CreateFilter(value);
        }
    }

    /// <summary>
    /// When true, Read disposes the reader once it runs past the last record. Init sets it to true.
    /// </summary>
    public bool AutoClose { get; set; }

    public DataTable Schema { get; internal set; }

    /// <summary>
    /// Record count from the stream header. It counts every record, including those Read skips, so
    /// HasRows can be true while Read returns no row.
    /// </summary>
    public int RowCount { get; private set; }

    /// <summary>
    /// Number of records consumed since the first record, not the number of rows returned; hidden
    /// records and filtered rows advance it too.
    /// </summary>
    public int RowIndex { get; private set; }

    /// <summary>
    /// Current byte offset of the next record, or -1 when there is no reader or the stream cannot
    /// seek; suited to feeding the rowids cache used by Navigate.
    /// </summary>
    internal long RowPosition
    {
        get
        {
            if (reader == null || !reader.BaseStream.CanSeek)
                return -1L;

            return reader.BaseStream.Position;
        }
    }

    /// <summary>
    /// Moves to record index, using rowids as a cache of stream positions keyed by record index. On
    /// a cache hit it seeks directly; otherwise it reads forward from here, or from the first
    /// record when going backwards, and every time RowIndex reaches a multiple of rows it stores
    /// the position. Example: rows 100, RowIndex 0, index 250 with an empty cache: 250 records are
    /// read, and rowids[100] and rowids[200] receive the offsets of records 100 and 200.
    /// </summary>
    internal void Navigate(int index, IDictionary<int, long> rowids, int rows)
    {
        if (reader == null)
            return;

        Stream stream = reader.BaseStream;
        // Distance from the current record; it is also what gets added to reads at the end, so a
        // backward cache hit lowers reads.
        int count = index - this.RowIndex;

        if (rowids.TryGetValue(index, out var position))
        {
            stream.Position = position;
        }
        else
        {
            if (count < 0)
            {
                // Going backwards without a cached offset restarts from record 0, so the whole
                // distance is index.
                count = index;

                if (stream.CanSeek)
                    stream.Position = this.startOffset;

                this.RowIndex = 0;
                this.reads = 0;
            }

            int skips = count;

            // Post-increment compares the old RowIndex, so the loop stops after the last record;
            // skips falls only for records DoRead reports as visible.
            while (skips > 0 && this.RowIndex++ < this.RowCount)
            {
                if (DoRead())
                    skips--;

                // After the increment, RowIndex equals the number of records consumed, so the
                // stored position is the start of record RowIndex.
                if (this.RowIndex % rows == 0)
                {
                    if (stream.CanSeek)
                        rowids[this.RowIndex] = stream.Position;
                }
            }
        }

        // Forced to index whether or not the loop reached it, so a stream that ends early still
        // reports the requested index.
        this.RowIndex = index;
        this.reads += count;
    }

    /// <summary>
    /// Zero or negative skip means no skip; a negative take or int.MaxValue means no limit.
    /// Example: SetLimit(0, 10) leaves skip null and take 10.
    /// </summary>
    public void SetLimit(int skip, int take)
    {
        this.skip = skip <= 0 ? null : skip;
        this.take = take < 0 || take == int.MaxValue ? null : take;
    }

    #region SerializationReader
    /// <summary>
    /// Reads the schema block from the stream header; headerVersion is passed to the schema
    /// deserializer.
    /// </summary>
    public DataTableFileReader(Stream stream, int headerVersion = 0)
    {
        this.HeaderVersion = headerVersion;
        Init(stream, true);
    }

    /// <summary>
    /// Uses the given schema and expects the stream to start at the row count, since HeaderVersion
    /// stays 0 and no schema block is read.
    /// </summary>
    public DataTableFileReader(Stream stream, DataTable schema)
    {
        this.Schema = schema;
        Init(stream, false);
    }

    /// <summary>
    /// Wraps an existing internal reader. The schema block is read from its stream when no schema
    /// is given, or always when headerVersion is 1.
    /// </summary>
    public DataTableFileReader(IDataFileReaderInternal reader, int headerVersion, DataTable schema = null)
    {
        this.HeaderVersion = headerVersion;
        this.Schema = schema;
        Init(reader.BaseStream, schema == null, reader);
    }

    public int HeaderVersion { get; internal set; }

    /// <summary>
    /// Must run before any read: it builds or adopts the internal reader, consumes the header up to
    /// the first record and records that position. A null stream still yields an open reader with
    /// no rows.
    /// </summary>
    private void Init(Stream stream, bool readSchema, IDataFileReaderInternal readerParam = null)
    {
        AutoClose = true;

        if (stream == null)
        {
            this.reader = null;
            this.RowCount = 0;
        }
        else
        {
            if (readerParam != null)
                this.reader = readerParam;
            else
                this.reader = new DataFileReaderInternal(stream, new()
                {
                    PreserveObjectReferences = false
                });

            // A version 1 header always carries the schema block, so it is consumed even when a
            // schema was supplied; the supplied schema is replaced only if the block holds
            // columns.
            if (readSchema || this.HeaderVersion == 1)
            {
                // Reads directly from the stream, not through the internal reader: an Int32 byte
                // length followed by that many schema bytes.
                var reader = new BinaryReader(stream);
                var dt = SerHelper.DeserializeDataTableSchema(reader.ReadBytes(reader.ReadInt32()), this.HeaderVersion);

                if (dt.Columns.Count > 0)
                    this.Schema = dt;
            }

            // A stream that ends after the header, or that is too short to hold the count, leaves
            // RowCount at 0, so HasRows is false and Read returns false. A stream without a
            // position (a zip entry) is read for the count directly.
            try
            {
                if (!this.reader.BaseStream.CanSeek || this.reader.BaseStream.Position < this.reader.BaseStream.Length)
                    this.RowCount = this.reader.ReadInt32();
            }
            catch
            { }

            // Captured after the count, so startOffset points at the first record.
            if (stream.CanSeek)
                this.startOffset = (int)stream.Position;
        }

        this.RowIndex = 0;
        this.isOpen = true;
    }

    static Exception ArgumentOutOfRange(string paramName, object actualValue)
        => new ArgumentOutOfRangeException(paramName, actualValue, "The argument may not be less than zero.");

    /// <summary>
    /// Makes Schema agree with dt: adopts dt outright when there is no schema yet, otherwise copies
    /// its primary key and nullability. Returns this so calls can be chained.
    /// </summary>
    internal DataTableFileReader Fix(DataTable dt)
    {
        if (dt != null)
        {
            if (Schema == null)
                Schema = dt;
            else
            {
                FixPrimaryKey(dt);
                FixAllowDBNull(dt);
            }
        }
        return this;
    }

    /// <summary>
    /// Maps each column to the Schema column with the same name and stops at the first name Schema
    /// lacks, so a shorter list means the mapping failed.
    /// </summary>
    List<DataColumn> GetColumns(IEnumerable<DataColumn> src)
    {
        List<DataColumn> list = new List<DataColumn>();
        foreach (DataColumn column in src)
        {
            DataColumn dc = Schema.Columns[column.ColumnName];
            if (dc == null) break;
            list.Add(dc);
        }
        return list;
    }

    /// <summary>
    /// Brings Schema.PrimaryKey in line with dt. Example: dt key [Id] and Schema key [Id, Code]
    /// differ in length, so the key is rebuilt from Schema's Id column; if dt has no key, Schema's
    /// key is cleared.
    /// </summary>
    void FixPrimaryKey(DataTable dt)
    {
        bool needFix = false;
        if (dt.PrimaryKey.Length != Schema.PrimaryKey.Length)
        {
            if (dt.PrimaryKey.Length == 0)
                Schema.PrimaryKey = null;
            else
                needFix = true;
        }
        else
        {
            for (int i = 0; i < dt.PrimaryKey.Length; i++)
            {
                if (dt.PrimaryKey[i].ColumnName != Schema.PrimaryKey[i].ColumnName)
                {
                    needFix = true;
                    break;
                }
            }
        }

        if (needFix)
        {
            var list = GetColumns(dt.PrimaryKey);
            // Replaces the key only when every dt key column was found by name; otherwise Schema
            // keeps its current key.
            if (list.Count == dt.PrimaryKey.Length)
                Schema.PrimaryKey = list.ToArray();
        }
    }

    /// <summary>
    /// Copies AllowDBNull from same-named columns of dt; a column whose setting throws keeps its
    /// old value and the loop continues.
    /// </summary>
    void FixAllowDBNull(DataTable dt)
    {
        foreach (DataColumn column in Schema.Columns)
        {
            try
            {
                var dc = dt.Columns[column.ColumnName];
                if (dc != null)
                    column.AllowDBNull = dc.AllowDBNull;
            }
            catch
            { }
        }
    }

    /// <summary>
    /// With checkRead, also requires at least one record in the stream and a current row, so the
    /// value getters fail with DataException before Read has produced one.
    /// </summary>
    private void CheckOpen(bool checkRead = false)
    {
        if (!this.isOpen)
            throw new ObjectDisposedException(
                base.GetType().FullName,
                "This object has been previously disposed . Methods on this object can no longer be called.");

        if (checkRead)
        {
            if (this.RowCount == 0)
                throw new DataException("No data exists for the row/column.");
            else if (this.currentValues == null)
                throw new DataException("Call method 'Read' first.");
        }
    }

    /// <summary>
    /// Page sizes below 100 are raised to 100; for example, 10 becomes 100.
    /// </summary>
    public DataTableFilePagingView CreatePagingView(int rows)
    {
        if (rows < 100)
            rows = 100;

        return new DataTableFilePagingView(this, rows);
    }

    /// <summary>
    /// Seeks back to the first record when the stream allows and resets the internal reader. The
    /// skip that Read has already used is not applied again, and reads is kept, so a take limit
    /// still counts earlier rows.
    /// </summary>
    public void Reset()
    {
        if (this.reader == null)
            return;

        Stream stream = this.reader.BaseStream;

        if (stream.CanSeek)
            stream.Position = this.startOffset;

        this.RowIndex = 0;
        reader.Reset();
    }

    /// <summary>
    /// Releases the reader and filter and clears every piece of state Read depends on, so IsClosed
    /// becomes true and CheckOpen throws from then on.
    /// </summary>
    public override void Close()
    {
        if (this.reader != null)
            this.reader.Close();

        if (this.ff != null)
            this.ff.Dispose();

        this.reader = null;
        this.Schema = null;
        this.RowCount = 0;
        this.startOffset = 0;
        this.currentValues = null;
        this.originalValues = null;
        this.isOpen = false;
        this.ff = null;
    }

    public override int Depth
    {
        get
        {
            return 0;
        }
    }

    public override int FieldCount
    {
        get
        {
            CheckOpen();
            if (Schema != null)
                return Schema.Columns.Count;
            return 0;
        }
    }

    /// <summary>
    /// Each typed getter unboxes the stored object directly, so the stored type must match exactly:
    /// an Int32 read with GetInt64, or a DBNull, raises InvalidCastException. Ordinals outside the
    /// row surface as ArgumentOutOfRangeException.
    /// </summary>
    public override bool GetBoolean(int ordinal)
    {
        CheckOpen(true);
        try
        {
            return (bool)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }
    }

    public override byte GetByte(int ordinal)
    {
        CheckOpen(true);
        try
        {
            return (byte)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    /// <summary>
    /// With a null buffer, returns the field's total length. Otherwise copies up to length bytes
    /// starting at dataIndex. Example: a 10-byte value, dataIndex 4 and length 8 copy min(6, 8) = 6
    /// bytes; a dataIndex at or past the end copies nothing and returns 0.
    /// </summary>
    public override long GetBytes(int ordinal, long dataIndex, byte[] buffer, int bufferIndex, int length)
    {
        CheckOpen(true);

        byte[] bytes;

        try
        {
            bytes = (byte[])currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

        if (buffer == null)
            return bytes.Length;

        // Narrowed to int for the length arithmetic; the copy itself still uses the original long
        // index.
        int idx = (int)dataIndex;

        int l = Math.Min(bytes.Length - idx, length);
        if (idx < 0)
            throw ArgumentOutOfRange("dataIndex", dataIndex);
        if (bufferIndex < 0 || (bufferIndex > 0 && bufferIndex >= buffer.Length))
            throw ArgumentOutOfRange("dataIndex", dataIndex);

        if (0 < l)
            Array.Copy(bytes, dataIndex, buffer, (long)bufferIndex, l);
        else
            l = 0;

        return l;
    }

    public override char GetChar(int ordinal)
    {
        CheckOpen(true);
        try
        {
            return (char)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    /// <summary>
    /// Same contract as GetBytes, for a value stored as a char array; a string value fails the
    /// cast.
    /// </summary>
    public override long GetChars(int ordinal, long dataIndex, char[] buffer, int bufferIndex, int length)
    {
        CheckOpen(true);

        char[] chars;

        try
        {
            chars = (char[])currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

        if (buffer == null)
            return chars.Length;

        int idx = (int)dataIndex;
        Debug.Assert(idx == dataIndex);

        int len = Math.Min(chars.Length - idx, length);

        if (idx < 0)
            throw ArgumentOutOfRange("dataIndex", dataIndex);
        if (bufferIndex < 0 || (bufferIndex > 0 && bufferIndex >= buffer.Length))
            throw ArgumentOutOfRange("dataIndex", dataIndex);
        if (0 < len)
            Array.Copy(chars, dataIndex, buffer, (long)bufferIndex, len);
        else
            len = 0;

        return len;
    }

    /// <summary>
    /// Returns the CLR type's short name, such as Int32, not a database type name.
    /// </summary>
    public override string GetDataTypeName(int ordinal)
    {
        return GetFieldType(ordinal).Name;
    }

    public override DateTime GetDateTime(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return (DateTime)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }
    }

    public override decimal GetDecimal(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return (decimal)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    public override double GetDouble(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return (double)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    public override float GetFloat(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return (float)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    public override Guid GetGuid(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return (Guid)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    public override short GetInt16(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return (short)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    public override int GetInt32(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return (int)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    public override long GetInt64(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return (long)currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }

    }

    /// <summary>
    /// Values that are not strings are converted with Convert.ToString, which turns null and DBNull
    /// into an empty string instead of throwing.
    /// </summary>
    public override string GetString(int ordinal)
    {
        CheckOpen(true);

        try
        {
            object value = currentValues[ordinal];
            return (value is string) ? (string)value : Convert.ToString(value);
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }
    }

    public override object GetValue(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return currentValues[ordinal];
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }
    }

    /// <summary>
    /// Copies as many values as both arrays allow and returns that count, so a shorter array
    /// receives only the leading fields.
    /// </summary>
    public override int GetValues(object[] values)
    {
        CheckOpen(true);

        if (values == null || values.Length == 0)
            throw new ArgumentNullException("values");

        Array.Copy(currentValues, values, currentValues.Length > values.Length ? values.Length : currentValues.Length);

        if (currentValues.Length <= values.Length)
            return currentValues.Length;
        else
            return values.Length;
    }

    public override string GetName(int ordinal)
    {
        CheckOpen();

        if (Schema == null)
            return null;

        try
        {
            return Schema.Columns[ordinal].ColumnName;
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }
    }

    /// <summary>
    /// Lookup goes through DataColumnCollection by name. Without a schema it returns -1, which
    /// makes the name indexer fail with an out-of-range ordinal.
    /// </summary>
    public override int GetOrdinal(string name)
    {
        CheckOpen();

        if (Schema == null)
            return -1;

        DataColumn col = Schema.Columns[name];

        if (col == null)
            throw new ArgumentException("column [" + name + "] not in the table");

        return col.Ordinal;
    }

    /// <summary>
    /// Builds the schema table from Schema through a DataTableReader, so the columns and their
    /// metadata match what DataTableReader reports for Schema.
    /// </summary>
    public override DataTable GetSchemaTable()
    {
        CheckOpen();
        if (Schema == null)
            return null;

        using (DataTableReader reader = new DataTableReader(Schema))
            return reader.GetSchemaTable();
    }

    public override System.Collections.IEnumerator GetEnumerator()
    {
        CheckOpen();
        return new DbEnumerator(this);
    }

    public override Type GetFieldType(int ordinal)
    {
        CheckOpen();

        try
        {
            // This DataException propagates, because only index errors are translated.
            if (Schema == null)
                throw new DataException("No schema exists for DataTableFileReader.");

            return Schema.Columns[ordinal].DataType;
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }
    }

    public override bool HasRows
    {
        get
        {
            CheckOpen();
            // True when the header declares at least one record, even if every record is later
            // hidden or filtered out.
            return this.RowCount > 0;
        }
    }

    public override bool IsClosed
    {
        get
        {
            return !isOpen;
        }
    }

    public override bool IsDBNull(int ordinal)
    {
        CheckOpen(true);

        try
        {
            return currentValues[ordinal] == null || currentValues[ordinal] == DBNull.Value;
        }
        catch (IndexOutOfRangeException)
        {
            throw ArgumentOutOfRange("ordinal", ordinal);
        }
    }

    /// <summary>
    /// The stream holds a single table, so there is never another result set.
    /// </summary>
    public override bool NextResult()
    {
        return false;
    }

    /// <summary>
    /// Advances to the next record that has current values, no errors and matches the filter. After
    /// Close, RowCount is 0, so the first check already returns false.
    /// </summary>
    public override bool Read()
    {
        if (this.RowIndex >= this.RowCount)
            return false;

        if (this.take.HasValue && this.reads >= this.take.Value)
            return false;

        // The skip counts visible rows only, not filtered ones, because it calls DoRead without
        // consulting the filter.
        if (this.skip.HasValue)
        {
            int skips = this.skip.Value;

            while (skips > 0 && this.RowIndex++ < this.RowCount)
                if (this.DoRead()) skips--;

            this.skip = null;
        }

        // The filter is initialized against Schema and the record count just before first use, so
        // a filter set between reads still works.
        if (this.ff != null && !this.ff.Initialized)
            this.ff.Init(this.Schema, this.RowCount);

        // Records that are hidden or that fail the filter are read past without returning; only a
        // match breaks out of the loop.
        while (this.RowIndex++ < this.RowCount)
        {
            if (this.DoRead())
            {
                if (this.ff == null || this.ff.IsMatch(this.currentValues))
                {
                    if (this.take.HasValue)
                        this.reads++;

                    break;
                }
            }
        }

        // A match leaves RowIndex at or below RowCount. Running out leaves it at RowCount + 1
        // because of the final post-increment. Example: RowCount 3 and RowIndex 3 give 3 < 3
        // false, RowIndex becomes 4, and Read returns false.
        if (this.RowIndex <= this.RowCount)
            return true;

        // Dispose on a DbDataReader runs Close, which drops the schema and values.
        if (this.AutoClose)
            this.Dispose();

        return false;
    }

    /// <summary>
    /// Decodes one record and reports whether it is a visible row. Layout after the flag word: with
    /// no old data, one array into currentValues; with old data only, one array into
    /// originalValues; with both, current then original. Any error strings follow.
    /// </summary>
    private bool DoRead()
    {
        flags = new BitVector32(reader.ReadInt32());

        //don't need to do anything with adapter
        if (flags[DataTableFileWriter.RowResetMarker])
            this.reader.Reset();

        if (!flags[DataTableFileWriter.RowHasOldData])
        {
            //if have no new and old data, then use new data
            reader.ReadObjectArrayNoRef(ref currentValues);
        }
        else
        {
            //has old data , skip the next row
            if (!flags[DataTableFileWriter.RowHasNewData])
            {
                //load original value
                reader.ReadObjectArrayNoRef(ref originalValues);
            }
            else
            {
                reader.ReadObjectArrayNoRef(ref currentValues);
                reader.ReadObjectArrayNoRef(ref originalValues);
            }
        }

        // The row error string must be read past even though it is discarded here; a record
        // carrying errors, like an original-only record, is not exposed as a reader row.
        if (flags[DataTableFileWriter.RowHasRowError])
        {
            this.reader.ReadStringNullable();
        }

        if (flags[DataTableFileWriter.RowHasColumnErrors])
        {
            int length = reader.ReadInt32();
            for (int i = 0; i < length; i++)
            {
                this.reader.ReadInt32();
                this.reader.ReadStringNullable();
            }
        }

        // Visible means the record has current values and carries neither a row error nor column
        // errors.
        return (!flags[DataTableFileWriter.RowHasOldData] || flags[DataTableFileWriter.RowHasNewData])
            && !flags[DataTableFileWriter.RowHasRowError] && !flags[DataTableFileWriter.RowHasColumnErrors];
    }

    /// <summary>
    /// Nothing is modified by reading, so -1 is returned as for a SELECT.
    /// </summary>
    public override int RecordsAffected
    {
        get
        {
            return -1;
        }
    }

    public override object this[string name]
    {
        get { return GetValue(GetOrdinal(name)); }
    }

    public override object this[int ordinal]
    {
        get { return GetValue(ordinal); }
    }
    #endregion

    #region DataTable
    /// <summary>
    /// Shared by the Filter setter and ReadIntoDataTable; args is handed to the filter unchanged.
    /// </summary>
    static IDataTableFileFilter CreateFilter(string filter, IDictionary args = null)
    {
        return new DataTableFileFilter(filter, args);
    }

    /// <summary>
    /// Returns null when there is no schema; otherwise fills an empty clone of Schema, structure
    /// only, with schema suppression on.
    /// </summary>
    public DataTable ReadIntoDataTable(string filter = null, IDictionary args = null, int take = int.MaxValue)
    {
        if (this.Schema == null)
            return null;

        DataTable dt = this.Schema.Clone();

        ReadIntoDataTable(dt, true, filter, args, take);

        return dt;
    }

    /// <summary>
    /// Loads every remaining row into dt. Loading starts from the current stream position, so rows
    /// already consumed by Read are not included. suppressSchema makes read-only columns writable
    /// and relaxes foreign-key rules in the DataSet that point at dt, and both are restored in
    /// finally, even when reading throws.
    /// </summary>
    public void ReadIntoDataTable(DataTable dt, bool suppressSchema, string filter = null, IDictionary args = null, int take = int.MaxValue)
    {
        if (dt == null)
            throw new ArgumentNullException("dt", "The DataTable parameter cannot be null");

        List<int> list = null;
        List<int[]> rulesList = null;
        IDataTableFileFilter ff = null;

        try
        {
            dt.BeginLoadData();

            // Avoid enforcing constriants, when Fill schema and republishing
            // the events. This is last chance to suppress the event propogation
            // for the target (We are already readed, so some body may have 
            // made the toosy :) ) 
            if (suppressSchema)
            {
                list = SuppressReadOnly(dt);
                rulesList = SuppressConstraintRules(dt);
            }

            // A local filter, independent of the Filter property, and disposed in finally.
            if (!string.IsNullOrEmpty(filter))
                ff = CreateFilter(filter, args);

            ReadDataRows(dt, ff, take);
        }
        finally
        {
            if (ff != null)
                ff.Dispose();

            //resetting the suppressed behaviors
            if (suppressSchema)
            {
                ResetReadOnly(dt, list);
                ResetConstraintRules(dt, rulesList);
            }

            try
            {
                // If enforcing constraints fails, the primary key is dropped and loading ends
                // again, so the rows stay in dt without that key.
                dt.EndLoadData();
            }
            catch (ConstraintException)
            {
                dt.PrimaryKey = null;
                dt.EndLoadData();
            }

            // Marks tables read from a version 1 header in their extended properties.
            if (this.HeaderVersion == 1)
                ((Hashtable)dt.ExtendedProperties)["#header-version"] = 1;
        }
    }

    /// <summary>
    /// Loads records into dataTable from the current position until take rows are added or the
    /// records run out. Unlike Read, it creates rows for records that have errors and attaches
    /// those errors. Records with only original values are read past and not loaded.
    /// </summary>
    internal void ReadDataRows(DataTable dataTable, IDataTableFileFilter filter, int take)
    {
        if (filter != null)
            filter.Init(dataTable, this.RowCount);

        // A negative take means no limit.
        if (take < 0)
            take = int.MaxValue;

        int reads = 0;

        while (reads < take && this.RowIndex++ < this.RowCount)
        {
            this.flags = new BitVector32(this.reader.ReadInt32());

            //don't need to do anything with adapter
            if (this.flags[DataTableFileWriter.RowResetMarker])
                this.reader.Reset();

            DataRow row = null;

            if (!this.flags[DataTableFileWriter.RowHasOldData])
            {
                //if have no new and old data, then use new data
                this.reader.ReadObjectArrayNoRef(ref this.currentValues);

                if (filter == null || filter.IsMatch(this.currentValues))
                {
                    // Extra trailing values beyond the table's columns are dropped, so a table
                    // with fewer columns than the stream still loads.
                    if (this.currentValues.Length > dataTable.Columns.Count)
                        this.currentValues = this.currentValues.Take(dataTable.Columns.Count).ToArray();

                    // A record flagged as new data without old data is loaded with acceptChanges
                    // false, so it is marked Added; all others are loaded as unchanged.
                    row = dataTable.LoadDataRow(this.currentValues, !flags[DataTableFileWriter.RowHasNewData]);
                    reads++;
                }
            }
            else
            {
                //has old data , skip the next row
                if (!this.flags[DataTableFileWriter.RowHasNewData])
                {
                    //load original value; row stays null, so its errors are read past below
                    this.reader.ReadObjectArrayNoRef(ref this.originalValues);
                }
                else
                {
                    this.reader.ReadObjectArrayNoRef(ref this.currentValues);
                    this.reader.ReadObjectArrayNoRef(ref this.originalValues);

                    if (filter == null || filter.IsMatch(this.currentValues))
                    {
                        // Loads the original values as accepted, then overwrites them with the
                        // current values, so the row ends up Modified with both versions kept.
                        row = dataTable.LoadDataRow(this.originalValues, true);
                        row.ItemArray = this.currentValues;
                        reads++;
                    }
                }
            }

            // The error strings are always consumed so the stream stays aligned, but they are
            // applied only to a row that was loaded.
            if (flags[DataTableFileWriter.RowHasRowError])
            {
                var rowError = reader.ReadStringNullable();

                if (row != null)
                    row.RowError = rowError;
            }

            if (flags[DataTableFileWriter.RowHasColumnErrors])
            {
                int columnIndex;
                int length = this.reader.ReadInt32();

                for (int i = 0; i < length; i++)
                {
                    columnIndex = this.reader.ReadInt32();
                    var columnError = this.reader.ReadStringNullable();

                    if (row != null)
                        row.SetColumnError(columnIndex, columnError);
                }
            }
        }

        // Rows loaded here count toward the take limit that Read checks.
        this.reads += reads;
    }

    /// <summary>
    /// Records each unique constraint by name, column ordinals, primary-key flag and a copy of its
    /// extended properties, so ResetUniqueConstraints can rebuild it later.
    /// </summary>
    private static List<object[]> SuppressUniqueConstraints(DataTable dt)
    {
        List<object[]> list = new List<object[]>();
        for (int i = 0; i < dt.Constraints.Count; i++)
        {
            Constraint constraint = dt.Constraints[i];
            UniqueConstraint uc = constraint as UniqueConstraint;
            if (uc != null)
            {
                string name = constraint.ConstraintName;
                int[] cols = new int[uc.Columns.Length];
                for (int j = 0; j < cols.Length; j++)
                {
                    cols[j] = uc.Columns[j].Ordinal;
                }

                bool pk = uc.IsPrimaryKey;
                HybridDictionary extProperties = new HybridDictionary();
                if (uc.ExtendedProperties.Keys.Count > 0)
                {
                    foreach (object key in uc.ExtendedProperties.Keys)
                    {
                        extProperties.Add(key, uc.ExtendedProperties[key]);
                    }
                }
                list.Add(new object[] { name, cols, pk, extProperties });
            }
        }
        return list;
    }

    /// <summary>
    /// Rebuilds constraints from the snapshot by column ordinal and adds them as new constraints,
    /// so the table's columns must keep their order, and the original constraints must be gone, or
    /// the add clashes.
    /// </summary>
    private static void ResetUniqueConstraints(DataTable dt, List<object[]> constraintList)
    {
        foreach (object[] ary in constraintList)
        {
            string name = (string)ary[0];
            int[] cols = (int[])ary[1];
            bool pk = (bool)ary[2];
            HybridDictionary extProperties = (HybridDictionary)ary[3];

            DataColumn[] dc = new DataColumn[cols.Length];
            for (int j = 0; j < cols.Length; j++)
            {
                dc[j] = dt.Columns[cols[j]];
            }

            UniqueConstraint uc = new UniqueConstraint(name, dc, pk);
            if (extProperties.Keys.Count > 0)
            {
                foreach (object key in extProperties.Keys)
                {
                    uc.ExtendedProperties.Add(key, extProperties[key]);
                }
            }
            dt.Constraints.Add(uc);
        }
    }

    /// <summary>
    /// Clears ReadOnly on plain columns so loading can write to them; expression columns are left
    /// alone. Returns the indexes changed, so ResetReadOnly restores exactly those.
    /// </summary>
    private static List<int> SuppressReadOnly(DataTable dt)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < dt.Columns.Count; i++)
        {
            if (string.IsNullOrEmpty(dt.Columns[i].Expression) && dt.Columns[i].ReadOnly)
            {
                list.Add(i);
                dt.Columns[i].ReadOnly = false;
            }
        }
        return list;
    }

    /// <summary>
    /// For every foreign key in the DataSet whose parent table is dt, saves the table index, the
    /// constraint index and its three rules, then sets them to None so loading parent rows does not
    /// cascade to child tables. Returns an empty list when dt is not in a DataSet.
    /// </summary>
    private static List<int[]> SuppressConstraintRules(DataTable dt)
    {
        List<int[]> list = new List<int[]>();
        DataSet ds = dt.DataSet;
        if (ds != null)
        {
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                DataTable relatedTable = ds.Tables[i];
                for (int j = 0; j < relatedTable.Constraints.Count; j++)
                {
                    var fkc = relatedTable.Constraints[j] as ForeignKeyConstraint;
                    if (fkc != null && fkc.RelatedTable == dt)
                    {
                        list.Add(new int[]
                        {
                            i,
                            j,
                            (int)fkc.AcceptRejectRule,
                            (int)fkc.UpdateRule,
                            (int)fkc.DeleteRule
                        });
                        fkc.AcceptRejectRule = AcceptRejectRule.None;
                        fkc.UpdateRule = Rule.None;
                        fkc.DeleteRule = Rule.None;
                    }
                }
            }
        }
        return list;
    }

    private static void ResetReadOnly(DataTable dt, List<int> readOnlyList)
    {
        foreach (int idx in readOnlyList)
        {
            dt.Columns[idx].ReadOnly = true;
        }
    }

    /// <summary>
    /// Finds constraints again by table and constraint index, so tables and constraints must not be
    /// added or removed between suppression and reset.
    /// </summary>
    private static void ResetConstraintRules(DataTable dt, List<int[]> rulesList)
    {
        DataSet ds = dt.DataSet;
        foreach (int[] ary in rulesList)
        {
            int tableIdx = ary[0];
            int fkIdx = ary[1];
            ForeignKeyConstraint fkc = (ForeignKeyConstraint)ds.Tables[tableIdx].Constraints[fkIdx];
            fkc.AcceptRejectRule = (AcceptRejectRule)ary[2];
            fkc.UpdateRule = (Rule)ary[3];
            fkc.DeleteRule = (Rule)ary[4];
        }
    }
    #endregion
}
