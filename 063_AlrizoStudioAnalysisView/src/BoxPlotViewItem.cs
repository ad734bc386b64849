using Alrizo.Serialization.Compact;
using System;

namespace Alrizo.Studio.AnalysisView
{
    // Written from its caller (Controls/AnalysisBoxPlotHtmlControl), in the style of PieChartViewItem.

    /// <summary>
    /// Box plot: one box per value of the argument column, drawn from the values of the series column.
    /// </summary>
    [Serializable]
    public class BoxPlotViewItem : AnalysisViewItemBase
    {
        public override ViewItemType Type { get { return ViewItemType.BoxPlot; } }

        public BoxPlotArgument Argument { get { return this.GetProperty<BoxPlotArgument>(0); } set { this.SetProperty<BoxPlotArgument>(0, value); } }

        public BoxPlotSeries Series { get { return this.GetProperty<BoxPlotSeries>(1); } set { this.SetProperty<BoxPlotSeries>(1, value); } }

        public bool IgnoreFilter { get { return this.GetProperty<bool>(2); } set { this.SetProperty<bool>(2, value); } }

        public BoxPlotViewItem() : base(3) { }

        public BoxPlotViewItem(string name) : base(name, 3) { }
    }

	/// <summary>
	/// The column whose values group the rows into boxes.
	/// </summary>
	[Serializable]
	public class BoxPlotArgument : ICompactSerialization
	{
		public string Name { get; set; }

		public BoxPlotArgument()
		{
		}

		public BoxPlotArgument(string name)
		{
			this.Name = name;
		}

		public void Deserialize(DeserializationArchive archive)
		{
			var version = archive.ReadVersion();
			this.Name = archive.ReadString();
		}

		public void Serialize(SerializationArchive archive)
		{
			archive.WriteVersion((byte)1, 0, 0, 0);
			archive.Write(this.Name ?? string.Empty);
		}
	}

	/// <summary>
	/// The series of the boxes: its Name is the legend, Value the column whose spread each box shows.
	/// </summary>
	[Serializable]
	public class BoxPlotSeries : ICompactSerialization
	{
		public string Name { get; set; }
		public string Value { get; set; }

		public void Deserialize(DeserializationArchive archive)
		{
			var version = archive.ReadVersion();
			this.Name = archive.ReadString();
			this.Value = archive.ReadString();
		}

		public void Serialize(SerializationArchive archive)
		{
			archive.WriteVersion((byte)1, 0, 0, 0);
			archive.Write(this.Name ?? string.Empty);
			archive.Write(this.Value ?? string.Empty);
		}
	}
}
