using Alrizo.Serialization.Compact;
using System;

namespace Alrizo.Studio.AnalysisView
{
    // Written from its caller (Controls/AnalysisHistogramHtmlControl), in the style of PieChartViewItem.

    /// <summary>
    /// Histogram of one numeric column: the values are counted in Thresholds buckets of equal width.
    /// </summary>
    [Serializable]
    public class HistogramViewItem : AnalysisViewItemBase
    {
        public override ViewItemType Type { get { return ViewItemType.Histogram; } }

        public HistogramArgument Argument { get { return this.GetProperty<HistogramArgument>(0); } set { this.SetProperty<HistogramArgument>(0, value); } }

        public bool IgnoreFilter { get { return this.GetProperty<bool>(1); } set { this.SetProperty<bool>(1, value); } }

        public HistogramViewItem() : base(2) { }

        public HistogramViewItem(string name) : base(name, 2) { }
    }

	/// <summary>
	/// The column counted and the number of buckets; a Thresholds of zero or less lets the page choose
	/// the count from the number of values.
	/// </summary>
	[Serializable]
	public class HistogramArgument : ICompactSerialization
	{
		public string Name { get; set; }
		public int Thresholds { get; set; }

		public HistogramArgument()
		{
		}

		public HistogramArgument(string name)
		{
			this.Name = name;
		}

		public void Deserialize(DeserializationArchive archive)
		{
			var version = archive.ReadVersion();
			this.Name = archive.ReadString();
			this.Thresholds = archive.ReadInt32();
		}

		public void Serialize(SerializationArchive archive)
		{
			archive.WriteVersion((byte)1, 0, 0, 0);
			archive.Write(this.Name ?? string.Empty);
			archive.Write(this.Thresholds);
		}
	}
}
