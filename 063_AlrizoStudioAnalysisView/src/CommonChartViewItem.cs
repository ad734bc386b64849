using Alrizo.Serialization.Compact;
using System;
using System.Collections.Generic;

namespace Alrizo.Studio.AnalysisView
{
    // Written from its caller (Controls/AnalysisCommonChartHtmlControl), in the style of PieChartViewItem
    // and PivotViewItem.

    /// <summary>
    /// Chart of several series over one argument column; each series is drawn as a line, bars or points.
    /// </summary>
    [Serializable]
    public class CommonChartViewItem : AnalysisViewItemBase
    {
        public override ViewItemType Type { get { return ViewItemType.CommonChart; } }

        public CommonChartArgument Argument { get { return this.GetProperty<CommonChartArgument>(0); } set { this.SetProperty<CommonChartArgument>(0, value); } }

        public List<CommonChartSeries> Series { get { return GetListProperty<CommonChartSeries>(1); } }

        public bool IgnoreFilter { get { return this.GetProperty<bool>(2); } set { this.SetProperty<bool>(2, value); } }

        public CommonChartViewItem() : base(3) { }

        public CommonChartViewItem(string name) : base(name, 3) { }
    }

	/// <summary>
	/// The column of the x axis.
	/// </summary>
	[Serializable]
	public class CommonChartArgument : ICompactSerialization
	{
		public string Name { get; set; }

		public CommonChartArgument()
		{
		}

		public CommonChartArgument(string name)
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
	/// One series: its legend Name, how it is drawn, and the column of its values.
	/// </summary>
	[Serializable]
	public class CommonChartSeries : ICompactSerialization
	{
		public string Name { get; set; }
		public CommonSeriesType Type { get; set; }
		public string Value { get; set; }

		public void Deserialize(DeserializationArchive archive)
		{
			var version = archive.ReadVersion();
			this.Name = archive.ReadString();
			this.Type = (CommonSeriesType)archive.ReadInt32();
			this.Value = archive.ReadString();
		}

		public void Serialize(SerializationArchive archive)
		{
			archive.WriteVersion((byte)1, 0, 0, 0);
			archive.Write(this.Name ?? string.Empty);
			archive.Write((int)this.Type);
			archive.Write(this.Value ?? string.Empty);
		}
	}
}
