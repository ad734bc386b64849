using System;
using System.Collections.Generic;

namespace Alrizo.Studio.AnalysisView
{
	// Written from their callers (Controls/AnalysisFilterPanel, AnalysisRangeFilterControl), in the
	// style of the filter items of FilterViewItems.cs.

	/// <summary>
	/// The panel of filters: slot 0 holds Orientation, slot 1 ShowQueryButton and slot 2 the
	/// filters, in the order their terms are joined.
	/// </summary>
	[Serializable]
	public class FilterPanelViewItem : AnalysisViewItemBase
	{
		public override ViewItemType Type { get { return ViewItemType.FilterPanel; } }

		public OrientationType Orientation { get { return this.GetProperty<OrientationType>(0); } set { this.SetProperty<OrientationType>(0, value); } }

		public bool ShowQueryButton { get { return this.GetProperty<bool>(1); } set { this.SetProperty<bool>(1, value); } }

		public List<IAnalysisFilterViewItem> Filters { get { return GetListProperty<IAnalysisFilterViewItem>(2); } }

		public FilterPanelViewItem() : base(3) { }

		public FilterPanelViewItem(string name) : base(name, 3) { }
	}

	/// <summary>
	/// From and to boxes over the values of one column.
	/// </summary>
	[Serializable]
	public class RangeFilter : AnalysisFilterViewItemBase
	{
		public override ViewItemType Type { get { return ViewItemType.Range; } }

		public FilterValue Value { get { return this.GetProperty<FilterValue>(2); } set { this.SetProperty<FilterValue>(2, value); } }

		public RangeFilter() : base(3) { }

		public RangeFilter(string name) : base(name, 3) { }
	}
}
