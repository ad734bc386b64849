using System.Linq;
using Alrizo.Data.Entity;
using Xunit;

namespace Alrizo.Tests.Data
{
	public class EntityTableTests
	{
		public class Part
		{
			public int Id { get; set; }
			public string Code { get; set; }
			public int Rank { get; set; }
		}

		private static EntityTable<Part> Sample()
		{
			var table = new EntityTable<Part>("Parts");
			table.Rows.Add(new Part { Id = 1, Code = "c", Rank = 3 });
			table.Rows.Add(new Part { Id = 2, Code = "a", Rank = 1 });
			table.Rows.Add(new Part { Id = 3, Code = "b", Rank = 2 });
			return table;
		}

		[Fact]
		public void SortedViewKeepsIndexOrderWhenRowsAreAdded()
		{
			var table = Sample();
			var view = table.DefaultView;
			view.Sort = "Code";

			table.Rows.Add(new Part { Id = 4, Code = "ab", Rank = 4 });

			Assert.Equal(new[] { "a", "ab", "b", "c" }, Enumerable.Range(0, view.Count).Select(i => view[i].Code).ToArray());
			Assert.Equal(new[] { 1, 2, 3, 4 }, table.Rows.Select(p => p.Id).ToArray());
		}

		[Fact]
		public void DescendingSortAndFindUseTheIndex()
		{
			var table = Sample();
			var view = table.DefaultView;
			view.Sort = "Rank DESC";

			Assert.Equal(new[] { 3, 2, 1 }, Enumerable.Range(0, view.Count).Select(i => view[i].Rank).ToArray());
			Assert.Equal(1, view.Find(2));
			Assert.Equal(-1, view.Find(9));
		}

		[Fact]
		public void RemovedRowLeavesTheView()
		{
			var table = Sample();
			var view = table.DefaultView;
			view.Sort = "Code";

			table.Rows.Remove(table.Rows.First(p => p.Code == "a"));

			Assert.Equal(new[] { "b", "c" }, Enumerable.Range(0, view.Count).Select(i => view[i].Code).ToArray());
		}

		[Fact]
		public void TrieViewListsEveryRowWithItsDuplicates()
		{
			var table = Sample();
			for (int id = 4; id <= 6; id++)
				table.Rows.Add(new Part { Id = id, Code = "ab", Rank = id });

			var view = new EntityView<Part>(table, "", "Code", IndexType.Trie);

			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, view.Cast<Part>().Select(p => p.Id).OrderBy(id => id).ToArray());
		}

		public class Stock
		{
			public int Id { get; set; }
			public int? Quantity { get; set; }
		}

		[Fact]
		public void ViewSortsOnANullableColumn()
		{
			var table = new EntityTable<Stock>("Stock");
			table.Rows.Add(new Stock { Id = 1, Quantity = 5 });
			table.Rows.Add(new Stock { Id = 2, Quantity = null });
			table.Rows.Add(new Stock { Id = 3, Quantity = 2 });
			var view = table.DefaultView;
			view.Sort = "Quantity";

			Assert.Equal(new[] { 2, 3, 1 }, Enumerable.Range(0, view.Count).Select(i => view[i].Id).ToArray());
		}

		public class Note : EntityObject
		{
			private string text;
			public int Id { get; set; }
			public string Text
			{
				get => text;
				set { OnPropertyChanging(nameof(Text)); text = value; OnPropertyChanged(nameof(Text)); }
			}
		}

		[Fact]
		public void RejectChangesRestoresANullOriginal()
		{
			var table = new EntityTable<Note>("Notes", true);
			var note = new Note { Id = 1 };
			table.Rows.Add(note);
			table.AcceptChanges();

			note.Text = "draft";
			table.RejectChanges();

			Assert.Null(note.Text);
		}

		[Fact]
		public void QueryBecomesAFilteredSortedView()
		{
			var table = Sample();

			var view = table.Where(p => p.Rank > 1).OrderByDescending(p => p.Code).AsEntityView();

			Assert.Equal(new[] { "c", "b" }, Enumerable.Range(0, view.Count).Select(i => view[i].Code).ToArray());
		}
	}
}
