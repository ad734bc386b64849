using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;

namespace Alrizo.Data.Serialization
{
    /// <summary>
    /// Writes a DataTable in an optimized binary format to a file. Call Write to write
    /// rows to the stream.
    /// </summary>
    /// <remarks>
    /// The class should always be closed or disposed to flush the file buffers and write the
    /// row count into the file header! Alternatively flush can be called to force a
    /// synchronous flush.
    /// </remarks>
    public class DataTableFileWriter : Disposable
    {
        /// <summary>
        /// Either the writer passed in or a DataFileWriterInternal built over the stream; stays
        /// null when the stream is null, and is set back to null by Dispose so a second Dispose
        /// does nothing.
        /// </summary>
        private IDataFileWriterInternal writer;
        /// <summary>
        /// Stream position of the 4-byte row-count slot; -1 means no slot has been reserved yet.
        /// The first write of any kind reserves it.
        /// </summary>
        private long countMarker = -1;
        /// <summary>
        /// Rows written through any Write overload; this is the value written into the count slot
        /// on Flush and Dispose.
        /// </summary>
        private int rowCount = 0;
        /// <summary>
        /// Count last written into the slot. WriteRowCount skips counts below it, so the header
        /// never drops to a smaller value.
        /// </summary>
        private int writeCount = 0;
        /// <summary>
        /// Set by the resume constructors so that only the next written row carries RowResetMarker.
        /// </summary>
        private bool writerResetMarker = false;
        private readonly DataTable schema;

        /// <summary>
        /// Flag bits written before each row. They chain through CreateMask, so the order of these
        /// fields fixes each bit's value in the file format: 1, 2, 4, 8, 16.
        /// </summary>
        internal static readonly int RowHasOldData = BitVector32.CreateMask();
        internal static readonly int RowHasNewData = BitVector32.CreateMask(RowHasOldData);
        internal static readonly int RowHasRowError = BitVector32.CreateMask(RowHasNewData);
        internal static readonly int RowHasColumnErrors = BitVector32.CreateMask(RowHasRowError);
        internal static readonly int RowResetMarker = BitVector32.CreateMask(RowHasColumnErrors);

        public DataTableFileWriter(Stream stream)
        {
            Init(stream, false);
        }

        public DataTableFileWriter(Stream stream, DataTable schema, bool writeSchema)
        {
            this.schema = schema;
            Init(stream, writeSchema);
        }

        public DataTableFileWriter(IDataFileWriterInternal writer, DataTable schema, bool writeSchema)
        {
            this.schema = schema;
            Init(writer?.BaseStream, writeSchema, writer);
        }

        private void Init(Stream stream, bool writeSchema, IDataFileWriterInternal writerParam = null)
        {
            if (stream != null)
            {
                if (writerParam != null)
                {
                    writer = writerParam;
                }
                else
                {
                    // Each string is written by value instead of as a back-reference to an earlier
                    // object.
                    var serializerOptions = new Alrizo.Serialization.Binary.SerializerOptions
                    {
                        PreserveObjectReferences = false
                    };
                    writer = new DataFileWriterInternal(stream, serializerOptions);
                }

                if (schema != null && writeSchema)
                {
                    // Schema version 1 is written only when a custom writer is supplied; a
                    // stream-only writer always uses version 2.
                    var headerVersion = writerParam != null ? 1 : 2;
                    var dataSchema = SerHelper.SerializeDataTableSchema(schema, headerVersion);
                    // The schema is written as a 4-byte length followed by the schema bytes. It
                    // goes straight to the stream, before any row-count slot is reserved.
                    stream.Write(BitConverter.GetBytes(dataSchema.Length), 0, sizeof(int));
                    stream.Write(dataSchema, 0, dataSchema.Length);
                }
            }
        }

        /// <summary>
        /// Resumes an existing file. The count slot is already at marker and count rows are already
        /// present, so no new slot is reserved. The next row is tagged with RowResetMarker.
        /// </summary>
        internal DataTableFileWriter(Stream stream, DataTable schema, long marker, Int32 count)
            : this(stream, schema, false)
        {
            countMarker = marker;
            rowCount = writeCount = count;
            writerResetMarker = true;
        }

        internal DataTableFileWriter(IDataFileWriterInternal writer, DataTable schema, long marker, Int32 count)
            : this(writer, schema, false)
        {
            countMarker = marker;
            rowCount = writeCount = count;
            writerResetMarker = true;
        }

        #region Disposable Members

        /// <summary>
        /// Flush writes the final row count into the header before the writer is closed. Without a
        /// Dispose or Flush, the header keeps the placeholder count.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && writer != null)
            {
                Flush();
                writer.Close();
                writer = null;
            }
        }

        #endregion

        /// <summary>
        /// This method explicitly flushes the file. Normally the output file
        /// buffers are flushed only when the object is disposed.
        /// </summary>
        public void Flush()
        {
            // Seeks back to the count slot, so the base stream must be seekable. After writing the
            // count, the position is restored.
            WriteRowCount(rowCount);
            writer?.Flush();
        }



        /// <summary>
        /// This method writes an entire DataTable to stream. Values of calculated
        /// columns (those with an expression) are not written.
        /// </summary>
        /// <param name="dataTable">The datatable to serialize</param>
        public void Write(DataTable dataTable)
        {
            Write(dataTable, -1, -1);
        }

        /// <summary>
        /// This method writes a range of rows from DataTable to stream.
        /// Values of calculated columns (those with an expression) are not written.
        /// </summary>
        /// <param name="dataTable">The datatable to serialize</param>
        /// <param name="firstRecord">The first record in the range, (int)0 based</param>
        /// <param name="lastRecord">The end of the range, exclusive and (int)0 based</param>
        public void Write(DataTable dataTable, Int32 firstRecord, Int32 lastRecord)
        {
            // This local hides the rowCount field. The field still counts rows through
            // Write(DataRow).
            var rowCount = dataTable.Rows.Count;
            // A negative bound means the start or end of the table, and a lastRecord past the end
            // is clamped. For example, with 10 rows, (-1, 50) writes rows 0 to 9.
            if (firstRecord < 0)
            {
                firstRecord = 0;
            }
            if (lastRecord < 0 || lastRecord > rowCount)
            {
                lastRecord = rowCount;
            }

            // Reserve space for the row count
            // After write operation the stream position is restored
            if (countMarker < 0)
            {
                countMarker = writer.BaseStream.Position;
                // The initial count is the size of the range. For an empty range it is 0, or
                // negative when firstRecord > lastRecord.
                writeCount = lastRecord - firstRecord;
                writer.Write(writeCount);
            }

            // The count slot is reserved even for an empty range, so the file still has a valid
            // header.
            if ((lastRecord - firstRecord) <= 0)
            {
                return;
            }

            for (var record = firstRecord; record < lastRecord; record++)
            {
                Write(dataTable.Rows[record]);
            }
        }

        /// <summary>
        /// This method writes a DataRow to stream. Values of calculated
        /// columns (those with an expression) are not written.
        /// </summary>
        /// <param name="row">The DataRow instance to write</param>
        public void Write(DataRow row)
        {
            // Reserve space for the row count
            // After write operation the stream position is restored
            if (countMarker < 0)
            {
                countMarker = writer.BaseStream.Position;
                // The placeholder count is 0; Flush replaces it with the real count.
                writer.Write(0);
            }

            // The calculated ordinals are taken from the first row's table and cached. Later rows
            // are assumed to share that column layout.
            if (calculatedColumnOrdinals == null)
            {
                calculatedColumnOrdinals = GetCalculatedColumnOrdinals(row.Table);
            }

            var rowFlags = GetRowFlags(row);

            // Only the first row after resuming carries the reset marker; the flag is cleared
            // right after.
            if (writerResetMarker)
            {
                rowFlags[RowResetMarker] = true;
                writerResetMarker = false;
            }
            writer.Write(rowFlags.Data);

            // If this row does not have an "old" value, write out the current value only.
            if (!rowFlags[RowHasOldData])
            {
                writer.WriteObjectArrayNoRef(GetNonCalculatedValuesFromRowVersion(row, DataRowVersion.Current, calculatedColumnOrdinals, ref currentValues));
            }
            // If the row has no "new" value it is deleted, write out the "old" value only.
            else if (!rowFlags[RowHasNewData])
            {
                writer.WriteObjectArrayNoRef(GetNonCalculatedValuesFromRowVersion(row, DataRowVersion.Original, calculatedColumnOrdinals, ref originalValues));
            }
            // If the row has both a new and a old value, there is an edit pending.
            // Save both "old" and "new" values, then write out both "new" and "old" values.
            else
            {
                writer.WriteObjectArrayNoRef(GetNonCalculatedValuesFromRowVersion(row, DataRowVersion.Current, calculatedColumnOrdinals, ref currentValues));
                writer.WriteObjectArrayNoRef(GetNonCalculatedValuesFromRowVersion(row, DataRowVersion.Original, calculatedColumnOrdinals, ref originalValues));
            }

            if (rowFlags[RowHasRowError])
            {
                // The error text comes after the values, and column errors come after it. The
                // reader depends on this order.
                writer.WriteStringNullable(row.RowError);
            }

            if (rowFlags[RowHasColumnErrors])
            {
                // Column errors are written as a count, then one (ordinal, message) pair per
                // column.
                var col = row.GetColumnsInError();
                writer.Write(col.Length);
                for (var i = 0; i < col.Length; i++)
                {
                    writer.Write(col[i].Ordinal);
                    writer.WriteStringNullable(row.GetColumnError(col[i]));
                }
            }

            rowCount++;
        }

        /// <summary>
        /// This method writes an object array as a row to stream.
        /// </summary>
        /// <param name="values">The data values of the row</param>
        public void Write(object?[] values)
        {
            if (schema == null)
            {
                throw new InvalidOperationException("schema table not provided");
            }
            if (values == null || values.Length != schema.Columns.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(values), "mismatch values length with column count");
            }

            // Reserve space for the row count
            // After write operation the stream position is restored
            if (countMarker < 0)
            {
                countMarker = writer.BaseStream.Position;
                writer.Write(0);
            }

            if (calculatedColumnOrdinals == null)
            {
                calculatedColumnOrdinals = GetCalculatedColumnOrdinals(schema);
            }

            // Rows written from an object array never have old data or errors, so their flags are
            // either 0 or just the reset marker.
            if (writerResetMarker)
            {
                var rowFlags = default(BitVector32);
                rowFlags[RowResetMarker] = true;
                writerResetMarker = false;
                writer.Write(rowFlags.Data);
            }
            else
            {
                writer.Write(0);
            }

            // Unlike Write(DataRow), calculated columns are written here as given. The values
            // array must match the schema's column count.
            writer.WriteObjectArrayNoRef(values);

            rowCount++;
        }

        private void WriteRowCount(Int32 count)
        {
            // A count below the last one written is ignored. This keeps a resumed file from losing
            // the rows it already had.
            if (count < writeCount)
            {
                return;
            }

            // If nothing has been written yet, the slot is taken at the current position. The
            // slot is reserved there, so later data starts after it.
            if (countMarker < 0)
            {
                countMarker = writer.BaseStream.Position;
                writer.Write(0);
            }

            var position = writer.BaseStream.Position;
            writer.BaseStream.Position = countMarker;
            writer.Write(count);
            writer.BaseStream.Position = position;
            writeCount = count;
        }

        /// <summary>
        /// Returns an empty array rather than null, so the null check in Write only runs the scan
        /// once.
        /// </summary>
        private static int[] GetCalculatedColumnOrdinals(DataTable dt)
        {
            List<int> result = null;

            foreach (DataColumn col in dt.Columns)
            {
                if (col.Expression.Length > 0)
                {
                    if (result == null)
                    {
                        result = new List<int>();
                    }
                    result.Add(col.Ordinal);
                }
            }

            return result != null ? result.ToArray() : Array.Empty<int>();
        }

        /// <summary>
        /// Removes the values of calculated columns (those with an expression) in values array.
        /// </summary>
        private static object[] GetNonCalculatedValuesFromRowVersion(DataRow row, DataRowVersion version, int[] calculatedColumnOrdinals, ref object[] values)
        {
            // Returns the shared cached array. Blanking calculated columns changes that array, and
            // it is reused for the next row.
            var result = GetValuesFromRowVersion(row, version, ref values);

            if (calculatedColumnOrdinals.Length > 0)
            {
                foreach (var colOrdinal in calculatedColumnOrdinals)
                {
                    result[colOrdinal] = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the value of all columns from the row for the specified rows version.
        /// </summary>
        private static object[] GetValuesFromRowVersion(DataRow row, DataRowVersion version, ref object[] values)
        {
            var columnCount = row.Table.Columns.Count;

            // Lazy instantiated to reduce memory churn
            if (values == null || values.Length != columnCount)
            {
                values = new object[columnCount];
            }

            for (var i = 0; i < columnCount; i++)
            {
                values[i] = row[i, version];
            }

            return values;
        }

        /// <summary>
        /// Calculates the row bit flag values for the row.
        /// </summary>
        private static BitVector32 GetRowFlags(DataRow row)
        {
            var rowFlags = default(BitVector32);
            var rowState = row.RowState;
            // A Deleted row sets only old data, an Added row only new data, and a Modified row
            // both. Unchanged and Detached rows set neither.
            rowFlags[RowHasOldData] = rowState == DataRowState.Deleted || rowState == DataRowState.Modified;
            rowFlags[RowHasNewData] = rowState == DataRowState.Added || rowState == DataRowState.Modified;
            rowFlags[RowHasRowError] = row.RowError.Length > 0;
            rowFlags[RowHasColumnErrors] = row.GetColumnsInError().Length > 0;
            return rowFlags;
        }

        // Reduces memory churn by avoiding creating new arrays for each row
        private object[] originalValues;
        private object[] currentValues;
        private int[] calculatedColumnOrdinals;
    }
}
