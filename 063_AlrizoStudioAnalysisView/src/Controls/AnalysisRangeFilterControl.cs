// Written from its caller (AnalysisFilterPanel.GetFilterControl), in the style of the other filter
// controls: a label and from/to boxes over one column, giving "Col>=from AND Col<=to".
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace Alrizo.Studio.AnalysisView.Controls
{
	public class AnalysisRangeFilterControl : FilterControl, IAnalysisViewControl
	{
		private Label label;
		private TextBox fromBox;
		private TextBox toBox;

		public IAnalysisViewItem ViewItem { get; private set; }

		public RangeFilter MyViewItem => ViewItem as RangeFilter;

		public DataTable SourceTable { get; set; }

		/// <summary>
		/// The lower bound text; empty means no lower bound.
		/// </summary>
		public string From { get => fromBox.Text; set => fromBox.Text = value; }

		/// <summary>
		/// The upper bound text; empty means no upper bound.
		/// </summary>
		public string To { get => toBox.Text; set => toBox.Text = value; }

		private AnalysisRangeFilterControl(IAnalysisViewItem item, DataTable dt)
		{
			ViewItem = item;
			this.InitializeComponent();
			this.Bind(dt);
		}

		public static AnalysisRangeFilterControl Create(IAnalysisViewItem item, DataTable dt)
		{
			return new AnalysisRangeFilterControl(item, dt);
		}

		private void InitializeComponent()
		{
			this.label = new Label { AutoSize = true, Dock = DockStyle.Left, Padding = new Padding(0, 4, 0, 0), Name = "label", Text = "RangeFilter" };
			this.fromBox = new TextBox { Dock = DockStyle.Left, Width = 80, Name = "fromBox" };
			this.toBox = new TextBox { Dock = DockStyle.Left, Width = 80, Name = "toBox" };
			this.fromBox.Leave += this.Box_Leave;
			this.toBox.Leave += this.Box_Leave;
			this.SuspendLayout();
			this.Controls.Add(this.toBox);
			this.Controls.Add(this.fromBox);
			this.Controls.Add(this.label);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Margin = new Padding(3, 3, 10, 3);
			this.Name = "AnalysisRangeFilterControl";
			this.Size = new System.Drawing.Size(260, 23);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void Bind(DataTable dt)
		{
			SourceTable = dt;
			label.Visible = MyViewItem.ShowLabel;
			label.Text = MyViewItem.LabelText;
		}

		/// <summary>
		/// One term per filled bound, joined with AND; no bound, or a column the table lacks, gives
		/// no condition. Strings are quoted (quotes doubled), dates are written as #...#.
		/// </summary>
		public override string GetFilterString()
		{
			var colName = MyViewItem.Value?.Name;
			if (string.IsNullOrEmpty(colName) || SourceTable == null || !SourceTable.Columns.Contains(colName))
				return string.Empty;

			var type = SourceTable.Columns[colName].DataType;
			var terms = new List<string>();
			if (!string.IsNullOrWhiteSpace(From))
				terms.Add(colName + ">=" + Literal(type, From.Trim()));
			if (!string.IsNullOrWhiteSpace(To))
				terms.Add(colName + "<=" + Literal(type, To.Trim()));
			return string.Join(" AND ", terms);
		}

		private static string Literal(Type type, string text)
		{
			if (type == typeof(string))
				return "'" + text.Replace("'", "''") + "'";
			if (type == typeof(DateTime))
				return "#" + Convert.ToDateTime(text).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
			// Numbers are checked, so that a typo does not reach the filter expression.
			return Convert.ToDecimal(text, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
		}

		private void Box_Leave(object sender, EventArgs e)
		{
			OnFilterChanged?.Invoke(sender, e);
		}

		void IAnalysisViewControl.SuspendLayout()
		{
			this.SuspendLayout();
		}

		void IAnalysisViewControl.ResumeLayout()
		{
			this.ResumeLayout();
		}
	}
}
