using System;
using System.Data;
using System.IO;
using Alrizo.Data.Serialization;
using Xunit;

namespace Alrizo.Tests.Data
{
	public class DataTableFileTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "AlrizoDataTests_" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		private static DataTable Sample()
		{
			var table = new DataTable("Items");
			table.Columns.Add("Id", typeof(int));
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Price", typeof(double));
			table.Columns.Add("Due", typeof(DateTime));
			table.Rows.Add(1, "bolt", 0.25, new DateTime(2024, 1, 2));
			table.Rows.Add(2, null, 12.5, new DateTime(2024, 3, 4, 5, 6, 7));
			table.Rows.Add(3, "nut", 0.1, new DateTime(2025, 12, 31));
			return table;
		}

		[Fact]
		public void DataTableFileRoundTripsSchemaAndRows()
		{
			var file = new DataTableFile(dir, "items.vdat");
			var original = Sample();
			file.Save(original);

			var loaded = file.Load();

			Assert.Equal(original.Columns.Count, loaded.Columns.Count);
			for (int c = 0; c < original.Columns.Count; c++)
			{
				Assert.Equal(original.Columns[c].ColumnName, loaded.Columns[c].ColumnName);
				Assert.Equal(original.Columns[c].DataType, loaded.Columns[c].DataType);
			}
			Assert.Equal(original.Rows.Count, loaded.Rows.Count);
			for (int r = 0; r < original.Rows.Count; r++)
				Assert.Equal(original.Rows[r].ItemArray, loaded.Rows[r].ItemArray);
		}

		[Fact]
		public void LoadWithFilterKeepsOnlyMatchingRows()
		{
			var file = new DataTableFile(dir, "items.vdat");
			file.Save(Sample());

			var loaded = file.Load("Price > 0.2");

			Assert.Equal(new[] { 1, 2 }, new[] { (int)loaded.Rows[0]["Id"], (int)loaded.Rows[1]["Id"] });
			Assert.Equal(2, loaded.Rows.Count);
		}

		[Fact]
		public void FlushBeforeTheFirstRowKeepsTheRows()
		{
			var file = new DataTableFile(dir, "items.vdat");
			var original = Sample();
			using (var writer = file.OpenWrite(original))
			{
				writer.Flush();
				writer.Write(original);
			}

			var loaded = file.Load();

			Assert.Equal(original.Rows.Count, loaded.Rows.Count);
			for (int r = 0; r < original.Rows.Count; r++)
				Assert.Equal(original.Rows[r].ItemArray, loaded.Rows[r].ItemArray);
		}

		[Fact]
		public void PagingViewOpenedPastTheFirstPageGivesThatRow()
		{
			var file = new DataTableFile(dir, "many.vdat");
			var table = new DataTable("Many");
			table.Columns.Add("Id", typeof(int));
			for (int i = 0; i < 250; i++)
				table.Rows.Add(i);
			file.Save(table);

			using (var reader = file.OpenRead())
			{
				var view = reader.CreatePagingView(100);

				Assert.Equal(150, ((DataRow)view[150])["Id"]);
				Assert.Equal(5, ((DataRow)view[5])["Id"]);
			}
		}

		[Fact]
		public void ModifiedRowsLoadIntoReadOnlyColumns()
		{
			var file = new DataTableFile(dir, "items.vdat");
			var original = Sample();
			original.Columns["Id"].ReadOnly = true;
			original.AcceptChanges();
			original.Rows[0]["Name"] = "screw";
			file.Save(original);

			var loaded = file.Load();

			Assert.Equal(DataRowState.Modified, loaded.Rows[0].RowState);
			Assert.Equal("bolt", loaded.Rows[0]["Name", DataRowVersion.Original]);
			Assert.Equal("screw", loaded.Rows[0]["Name"]);
			Assert.True(loaded.Columns["Id"].ReadOnly);
		}

		[Fact]
		public void RowsWithErrorsDoNotShiftTheRowsAfterThem()
		{
			var file = new DataTableFile(dir, "items.vdat");
			var original = Sample();
			original.AcceptChanges();
			original.Rows[0].Delete();
			original.Rows[0].RowError = "not deleted on the server";
			original.Rows[1].RowError = "check the row";
			original.Rows[1].SetColumnError("Name", "no name");
			file.Save(original);

			var loaded = file.Load();
			var read = new System.Collections.Generic.List<object>();
			using (var reader = file.OpenRead())
				while (reader.Read())
					read.Add(reader["Id"]);

			Assert.Equal(new object[] { 2, 3 }, new[] { loaded.Rows[0]["Id"], loaded.Rows[1]["Id"] });
			Assert.Equal("no name", loaded.Rows[0].GetColumnError("Name"));
			Assert.Equal(new object[] { 3 }, read);
		}

		[Fact]
		public void StreamWithoutSignatureIsNotOpened()
		{
			using var stream = new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });

			Assert.Null(DataTableFile.OpenRead(stream, null));
		}
	}
}
