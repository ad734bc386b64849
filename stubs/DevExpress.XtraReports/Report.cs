// Stand-in for DevExpress.XtraReports.UI bands and XtraReport: CreateDocument walks the data source row by row,
// fills each band's controls from their bindings and places their texts on plain pages (XtraPrinting stand-in),
// which are previewed, printed or exported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Builds a report by handing it to ReportLayout, which lays out pages in this order: the
    /// report header, the data body, then the report footer. In the body, each row prints the
    /// detail band and then recurses into detail report bands, with a stack of member/row pairs
    /// deciding which row a binding reads. Page header bands are placed on each new page and page
    /// footer bands when a page is finished. Page-number markers are swapped for real numbers once
    /// all pages exist. Preview, print and export calls build the document first only when no pages
    /// exist yet.
    /// </summary>
    public enum BandKind { None, TopMargin, ReportHeader, PageHeader, GroupHeader, Detail, DetailReport, GroupFooter, ReportFooter, PageFooter, BottomMargin, SubBand }

    public class ReportPrintOptions
    {
        public bool PrintOnEmptyDataSource { get; set; } = true;
        public int DetailCountOnEmptyDataSource { get; set; } = 1;
        public int DetailCount { get; set; }
    }
    public class HierarchyPrintOptions { public float Indent { get; set; } }

    public class GroupField
    {
        public GroupField() { }
        public GroupField(string fieldName) { FieldName = fieldName; }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }
    public class GroupFieldCollection : List<GroupField> { public void AddRange(GroupField[] fields) { base.AddRange(fields); } }

    public abstract class Band : XRControl
    {
        public abstract BandKind BandKind { get; }
        public PageBreak PageBreak { get; set; }
        public int Level { get; set; }
        public bool KeepTogetherWithDetailReports { get; set; }
        /// <summary>
        /// Layout never reads RepeatEveryPage or PrintAtBottom in this stub, so only page header
        /// bands repeat on every page, whereas DevExpress repeats any band with RepeatEveryPage set
        /// and moves PrintAtBottom bands to the page bottom.
        /// </summary>
        public bool RepeatEveryPage { get; set; }
        public bool PrintAtBottom { get; set; }
        public override float HeightF { get => base.HeightF; set => base.HeightF = value; }
    }
    public class DetailBand : Band { public override BandKind BandKind => BandKind.Detail; public GroupFieldCollection SortFields { get; } = new GroupFieldCollection(); public HierarchyPrintOptions HierarchyPrintOptions { get; } = new HierarchyPrintOptions(); }
    public class PageHeaderBand : Band { public override BandKind BandKind => BandKind.PageHeader; }
    public class PageFooterBand : Band { public override BandKind BandKind => BandKind.PageFooter; }
    public class ReportHeaderBand : Band { public override BandKind BandKind => BandKind.ReportHeader; }
    public class ReportFooterBand : Band { public override BandKind BandKind => BandKind.ReportFooter; }
    public class TopMarginBand : Band { public override BandKind BandKind => BandKind.TopMargin; }
    public class BottomMarginBand : Band { public override BandKind BandKind => BandKind.BottomMargin; }
    public class GroupHeaderBand : Band { public override BandKind BandKind => BandKind.GroupHeader; public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection(); public GroupUnion GroupUnion { get; set; } }
    public class GroupFooterBand : Band { public override BandKind BandKind => BandKind.GroupFooter; public GroupFooterUnion GroupUnion { get; set; } }
    public enum GroupUnion { None, WholePage, WithFirstDetail }
    public enum GroupFooterUnion { None, WithLastDetail }

    public class BandCollection : List<Band>
    {
        readonly XtraReportBase owner;
        public BandCollection(XtraReportBase owner) { this.owner = owner; }
        public new void Add(Band b) { b.Parent = owner; base.Add(b); }
        public void AddRange(Band[] bands) { foreach (var b in bands) Add(b); }
        public Band this[BandKind kind] => this.FirstOrDefault(b => b.BandKind == kind);
        public Band GetBandByType(Type type) => this.FirstOrDefault(b => type.IsInstanceOfType(b));
    }

    public abstract class XtraReportBase : Band
    {
        protected XtraReportBase() { Bands = new BandCollection(this); }
        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; } = "";
        public string FilterString { get; set; }
        public ReportPrintOptions ReportPrintOptions { get; } = new ReportPrintOptions();
        public event DataSourceRowEventHandler DataSourceRowChanged;
        internal void RaiseRowChanged(int row, int count) => DataSourceRowChanged?.Invoke(this, new DataSourceRowEventArgs(row, count));
        internal object CurrentRow { get; set; }
        internal int CurrentRowIndex { get; set; } = -1;
        public int RowCount { get; internal set; }
        public int CurrentRowIndexPublic => CurrentRowIndex;

        public object GetCurrentRow() => CurrentRow;
        public object GetCurrentColumnValue(string columnName) => ReportLayout.ValueOf(CurrentRow, columnName);
        public T GetCurrentColumnValue<T>(string columnName) { var v = GetCurrentColumnValue(columnName); return v == null || v is DBNull ? default(T) : (T)v; }
    }

    public class DetailReportBand : XtraReportBase { public override BandKind BandKind => BandKind.DetailReport; }

    public class XtraReport : XtraReportBase
    {
        PrintingSystemBase printingSystem;
        public override BandKind BandKind => BandKind.None;
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        /// <summary>
        /// Nothing in this stub prompts for parameter values, unlike DevExpress, which asks for
        /// visible parameters before showing a preview when this is true.
        /// </summary>
        public bool RequestParameters { get; set; } = true;
        public bool Landscape { get; set; }
        public float SnapGridSize { get; set; }
        public DXPaperKind PaperKind { get; set; } = DXPaperKind.A4;
        public DXMargins Margins { get; set; } = new DXMargins(100, 100, 100, 100);
        public int PageWidth { get; set; } = 827;
        public int PageHeight { get; set; } = 1169;
        public ReportUnit ReportUnit { get; set; }
        public string DisplayName { get; set; }
        public string Version { get; set; }
        public string PrinterName { get; set; }
        public bool ShowPrintMarginsWarning { get; set; }
        public bool ShowPrintStatusDialog { get; set; }
        public PrintingSystemBase PrintingSystem => printingSystem ?? (printingSystem = new DevExpress.XtraPrinting.PrintingSystem());
        public PageList Pages => PrintingSystem.Pages;

        public void CreateDocument() => CreateDocument(false);
        /// <summary>
        /// The buildPagesInBackground argument is ignored, so pages are always built before the
        /// call returns, whereas DevExpress builds them in the background when it is true.
        /// </summary>
        public void CreateDocument(bool buildPagesInBackground)
        {
            PrintingSystem.Landscape = Landscape;
            PrintingSystem.DocumentName = DisplayName ?? Name;
            PrintingSystem.Pages.Clear();
            PrintingSystem.Pages.AddRange(new ReportLayout(this).Build());
        }
        void EnsureDocument() { if (Pages.Count == 0) CreateDocument(); }

        public void ShowPreview() { EnsureDocument(); DocumentRenderer.ShowPreview(Pages, Landscape, DisplayName ?? Name, null, false); }
        public void ShowPreview(IWin32Window owner) { EnsureDocument(); DocumentRenderer.ShowPreview(Pages, Landscape, DisplayName ?? Name, owner, false); }
        public DialogResult ShowPreviewDialog() { EnsureDocument(); return DocumentRenderer.ShowPreview(Pages, Landscape, DisplayName ?? Name, null, true); }
        public DialogResult ShowPreviewDialog(IWin32Window owner) { EnsureDocument(); return DocumentRenderer.ShowPreview(Pages, Landscape, DisplayName ?? Name, owner, true); }
        /// <summary>
        /// Both ribbon methods open the same preview as ShowPreview here, while DevExpress shows a
        /// ribbon-style preview window.
        /// </summary>
        public void ShowRibbonPreview() => ShowPreview();
        public void ShowRibbonPreviewDialog() => ShowPreviewDialog();
        public void Print() { EnsureDocument(); PrintingSystem.Print(PrinterName); }
        public void Print(string printerName) { EnsureDocument(); PrintingSystem.Print(string.IsNullOrEmpty(printerName) ? PrinterName : printerName); }
        public DialogResult PrintDialog() { EnsureDocument(); return DocumentRenderer.PrintDialog(Pages, Landscape, DisplayName ?? Name, (s, e) => PrintingSystem.OnStartPrint(s, e), this); }
        public void ExportToPdf(string path) { EnsureDocument(); PrintingSystem.ExportToPdf(path); }
        public void ExportToPdf(System.IO.Stream stream) { EnsureDocument(); DocumentRenderer.ExportToPdf(Pages, stream); }
        public void ExportToXlsx(string path) { EnsureDocument(); PrintingSystem.ExportToXlsx(path); }
        /// <summary>
        /// The options are ignored in this stub, while DevExpress applies them to the XLSX output.
        /// </summary>
        public void ExportToXlsx(string path, XlsxExportOptions options) => ExportToXlsx(path);
        public void ExportToXls(string path) { EnsureDocument(); PrintingSystem.ExportToXls(path); }
        public void ExportToText(string path) { EnsureDocument(); PrintingSystem.ExportToText(path); }
    }

    public static class XtraReportPreviewExtensions
    {
        public static void ShowPreview(this XtraReport report) => report.ShowPreview();
        public static DialogResult ShowPreviewDialog(this XtraReport report) => report.ShowPreviewDialog();
    }

    public class ReportPrintTool : IDisposable
    {
        public ReportPrintTool(XtraReport report) { Report = report; }
        /// <summary>
        /// The createDocument flag is dropped here; the document is still built lazily by the first
        /// preview, print or export call.
        /// </summary>
        public ReportPrintTool(XtraReport report, bool createDocument) : this(report) { }
        public XtraReport Report { get; }
        public PrintingSystemBase PrintingSystem => Report.PrintingSystem;
        public void ShowPreview() => Report.ShowPreview();
        public DialogResult ShowPreviewDialog() => Report.ShowPreviewDialog();
        public void ShowRibbonPreview() => Report.ShowPreview();
        public DialogResult ShowRibbonPreviewDialog() => Report.ShowPreviewDialog();
        public void Print() => Report.Print();
        public void Print(string printerName) => Report.Print(printerName);
        public DialogResult PrintDialog() => Report.PrintDialog();
        public void Dispose() { }
    }

    /// <summary>Lays a report's bands out on pages, one band instance per data row, in hundredths of an inch.</summary>
    internal class ReportLayout
    {
        readonly XtraReport report;
        readonly List<Page> pages = new List<Page>();
        readonly SizeF pageSize;
        readonly float bodyHeight;
        Page page;
        float y;

        public ReportLayout(XtraReport report)
        {
            this.report = report;
            // Page and margins in hundredths of an inch (a report in tenths of a millimetre is converted).
            float unit = report.ReportUnit == ReportUnit.TenthsOfAMillimeter ? 100f / 254f : 1f;
            float w = report.PageWidth * unit, h = report.PageHeight * unit;
            if (report.Landscape && w < h) { var t = w; w = h; h = t; }
            pageSize = new SizeF(w, h);
            float margins = report.Margins == null ? 200 : (report.Margins.Top + report.Margins.Bottom) * unit;
            float footer = report.Bands.OfType<PageFooterBand>().Sum(b => Scale(b, b.HeightF));
            bodyHeight = Math.Max(100, pageSize.Height - margins - footer);
        }

        static float Scale(XRControl c, float v) => c.Dpi > 0 ? v * 100f / c.Dpi : v;

        public List<Page> Build()
        {
            NewPage();
            var ctx = new List<(string member, object row)>();
            PrintBands(report, report.Bands.OfType<ReportHeaderBand>(), ctx);
            PrintReportBody(report, report.DataSource, report.DataMember ?? "", ctx);
            PrintBands(report, report.Bands.OfType<ReportFooterBand>(), ctx);
            FinishPage();
            for (int i = 0; i < pages.Count; i++)
                foreach (var item in pages[i].Items.Where(it => it.Text.Contains("\u0001")).ToList())
                {
                    pages[i].Items.Remove(item);
                    pages[i].Items.Add(new PageItem(item.Text.Replace("\u0001", (i + 1).ToString()).Replace("\u0002", pages.Count.ToString()), item.Bounds, item.Font));
                }
            return pages;
        }

        void PrintReportBody(XtraReportBase rep, object dataSource, string dataMember, List<(string member, object row)> ctx)
        {
            // FilterString is never applied, so every row of the list is printed, whereas
            // DevExpress prints only the rows that match it.
            IList rows = Rows(dataSource, dataMember, ctx);
            rep.RowCount = rows?.Count ?? 0;
            var groupHeaders = rep.Bands.OfType<GroupHeaderBand>().OrderBy(b => b.Level).ToList();
            var groupFooters = rep.Bands.OfType<GroupFooterBand>().OrderBy(b => b.Level).ToList();
            var detail = rep.Bands.OfType<DetailBand>().FirstOrDefault();
            var subReports = rep.Bands.OfType<DetailReportBand>().OrderBy(b => b.Level).ToList();
            if (rows == null || rows.Count == 0)
            {
                if (rows != null && rows.Count == 0 && !rep.ReportPrintOptions.PrintOnEmptyDataSource) return;
                rep.CurrentRow = null; rep.CurrentRowIndex = -1;
                PrintBands(rep, groupHeaders, ctx);
                if (detail != null && (rows == null)) PrintBand(rep, detail, ctx);
                foreach (var sub in subReports) PrintReportBody(sub, sub.DataSource ?? dataSource, Combine(dataMember, sub.DataMember, sub.DataSource != null), ctx);
                PrintBands(rep, groupFooters, ctx);
                return;
            }
            // Group headers and footers print once around all rows, and GroupFields and SortFields
            // are ignored. DevExpress sorts the rows instead and repeats the group bands for each
            // distinct group value.
            PrintBands(rep, groupHeaders, ctx);
            for (int i = 0; i < rows.Count; i++)
            {
                rep.CurrentRow = rows[i]; rep.CurrentRowIndex = i;
                rep.RaiseRowChanged(i, rows.Count);
                var inner = new List<(string member, object row)>(ctx) { (dataMember, rows[i]) };
                if (detail != null) PrintBand(rep, detail, inner);
                foreach (var sub in subReports)
                    PrintReportBody(sub, sub.DataSource ?? dataSource, Combine(dataMember, sub.DataMember, sub.DataSource != null), inner);
            }
            PrintBands(rep, groupFooters, ctx);
        }

        static string Combine(string parent, string child, bool ownSource) => ownSource || string.IsNullOrEmpty(parent) ? child ?? "" : (string.IsNullOrEmpty(child) ? parent : (child.StartsWith(parent + ".") ? child : parent + "." + child));

        static IList Rows(object dataSource, string dataMember, List<(string member, object row)> ctx)
        {
            if (dataSource == null) return null;
            // A member under a row already being printed is read from that row (e.g. a relation of a DataRowView, or a
            // list property of the report's current object), not from the data source's first row.
            for (int i = ctx.Count - 1; i >= 0; i--)
            {
                var (member, row) = ctx[i];
                if (row != null && !string.IsNullOrEmpty(dataMember) && (member.Length == 0 ? Has(row, dataMember) : dataMember.StartsWith(member + ".")))
                {
                    var v = ValueOf(row, member.Length == 0 ? dataMember : dataMember.Substring(member.Length + 1));
                    return v as IList ?? (v as IListSource)?.GetList() ?? (v is IEnumerable e && !(v is string) ? e.Cast<object>().ToList() : null);
                }
            }
            try
            {
                var list = ListBindingHelper.GetList(dataSource, string.IsNullOrEmpty(dataMember) ? null : dataMember);
                if (list is IList l) return l;
                if (list is IEnumerable en && !(list is string)) return en.Cast<object>().ToList();
                return list == null ? null : new List<object> { list };
            }
            catch (ArgumentException) { return null; }
        }

        internal static object ValueOf(object row, string path)
        {
            if (row == null || string.IsNullOrEmpty(path)) return row;
            object current = row;
            foreach (var part in path.Split('.'))
            {
                if (current == null || current is DBNull) return null;
                if (current is DataRow dr) current = dr.Table.Columns.Contains(part) ? dr[part] : null;
                else
                {
                    var prop = TypeDescriptor.GetProperties(current).Find(part, true);
                    if (prop == null) return null;
                    current = prop.GetValue(current);
                }
            }
            return current;
        }

        string Evaluate(XRControl control, List<(string member, object row)> ctx)
        {
            var binding = control.DataBindings["Text"];
            if (binding == null) return control.Text;
            object value = null;
            var path = binding.DataMember ?? "";
            if (binding.DataSource != null)
            {
                var rows = Rows(binding.DataSource, Parent(path), ctx);
                value = rows != null && rows.Count > 0 ? ValueOf(rows[0], Last(path)) : null;
            }
            else
            {
                bool found = false;
                for (int i = ctx.Count - 1; i >= 0 && !found; i--)
                {
                    var (member, row) = ctx[i];
                    if (member.Length > 0 && path.StartsWith(member + ".")) { value = ValueOf(row, path.Substring(member.Length + 1)); found = true; }
                    // a band under a detail report band reads a field of its own data member's row first
                    else if (member.Length > 0 && Has(row, path)) { value = ValueOf(row, path); found = true; }
                    else if (member.Length == 0 && row != null) { value = ValueOf(row, path); found = value != null; }
                }
                if (!found && report.DataSource != null)
                {
                    var rows = Rows(report.DataSource, Parent(path), new List<(string, object)>());
                    value = rows != null && rows.Count > 0 ? ValueOf(rows[0], Last(path)) : null;
                }
            }
            if (value == null || value is DBNull) return (control as XRLabel)?.NullValueText ?? "";
            var text = string.IsNullOrEmpty(binding.FormatString) ? Convert.ToString(value, CultureInfo.CurrentCulture) : string.Format(CultureInfo.CurrentCulture, binding.FormatString, value);
            control.Text = text;
            return text;
        }

        static bool Has(object row, string path)
        {
            string first = path.Split('.')[0];
            return row is DataRow dr ? dr.Table.Columns.Contains(first) : row != null && TypeDescriptor.GetProperties(row).Find(first, true) != null;
        }

        static string Parent(string path) { int i = path.LastIndexOf('.'); return i < 0 ? "" : path.Substring(0, i); }
        static string Last(string path) { int i = path.LastIndexOf('.'); return i < 0 ? path : path.Substring(i + 1); }

        void PrintBands(XtraReportBase rep, IEnumerable<Band> bands, List<(string member, object row)> ctx)
        {
            foreach (var b in bands) PrintBand(rep, b, ctx);
        }

        void PrintBand(XtraReportBase rep, Band band, List<(string member, object row)> ctx)
        {
            if (!band.Visible || !band.RaiseBeforePrint()) return;
            float h = Scale(band, band.HeightF);
            if (band.PageBreak == PageBreak.BeforeBand && page.Items.Count > 0) { FinishPage(); NewPage(); }
            if (y + h > bodyHeight && page.Items.Count > 0) { FinishPage(); NewPage(); }
            PlaceControls(band, band.Controls, 0, y, ctx);
            y += h;
            if (band.PageBreak == PageBreak.AfterBand) { FinishPage(); NewPage(); }
        }

        void PlaceControls(Band band, IEnumerable<XRControl> controls, float x0, float y0, List<(string member, object row)> ctx)
        {
            foreach (var c in controls)
            {
                if (!c.Visible || !c.RaiseBeforePrint()) continue;
                float x = x0 + Scale(band, c.LocationFloat.X), cy = y0 + Scale(band, c.LocationFloat.Y);
                float w = Scale(band, c.SizeF.Width), h = Scale(band, c.SizeF.Height);
                switch (c)
                {
                    case XRTable table:
                        float ry = cy;
                        foreach (var row in table.Rows)
                        {
                            float rh = Scale(band, row.HeightF > 0 ? row.HeightF : table.SizeF.Height / Math.Max(1, table.Rows.Count));
                            double total = row.Cells.Sum(cell => cell.Weight);
                            float cx = x;
                            foreach (var cell in row.Cells)
                            {
                                float cw = total > 0 ? (float)(w * cell.Weight / total) : w / Math.Max(1, row.Cells.Count);
                                if (cell.Visible && cell.RaiseBeforePrint())
                                    page.Items.Add(new PageItem(Evaluate(cell, ctx), new RectangleF(cx, ry, cw, rh), cell.Font ?? row.Font ?? table.Font ?? band.Font));
                                cx += cw;
                            }
                            ry += rh;
                        }
                        break;
                    case XRLine _:
                        page.Items.Add(new PageItem("", new RectangleF(x, cy, w, h)) { IsLine = true });
                        break;
                    case XRPageInfo info:
                        string t = info.PageInfo == PageInfo.DateTime ? DateTime.Now.ToString(string.IsNullOrEmpty(info.Format) ? "g" : info.Format.Replace("{0:", "").Replace("}", ""))
                                 : info.PageInfo == PageInfo.Number ? "\u0001" : info.PageInfo == PageInfo.UserName ? Environment.UserName : "\u0001 / \u0002";
                        page.Items.Add(new PageItem(t, new RectangleF(x, cy, w, h), info.Font ?? band.Font));
                        break;
                    // Pictures and shapes put nothing on the page in this stub, while DevExpress
                    // renders them.
                    case XRPictureBox _:
                    case XRShape _:
                        break;
                    default:
                        page.Items.Add(new PageItem(Evaluate(c, ctx), new RectangleF(x, cy, w, h), c.Font ?? band.Font));
                        break;
                }
                if (!(c is XRTable) && c.Controls.Count > 0) PlaceControls(band, c.Controls, x, cy, ctx);
            }
        }

        void NewPage()
        {
            page = new Page(pageSize); pages.Add(page); y = 0;
            var ctx = new List<(string member, object row)>();
            foreach (var b in report.Bands.OfType<PageHeaderBand>())
                if (b.Visible && b.RaiseBeforePrint()) { PlaceControls(b, b.Controls, 0, y, ctx); y += Scale(b, b.HeightF); }
        }

        void FinishPage()
        {
            float fy = bodyHeight;
            var ctx = new List<(string member, object row)>();
            foreach (var b in report.Bands.OfType<PageFooterBand>())
                if (b.Visible && b.RaiseBeforePrint()) { PlaceControls(b, b.Controls, 0, fy, ctx); fy += Scale(b, b.HeightF); }
        }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public Parameter() { }
        public string Name { get; set; }
        public string Description { get; set; }
        public object Value { get; set; }
        public Type Type { get; set; } = typeof(string);
        public bool Visible { get; set; } = true;
        public bool MultiValue { get; set; }
        public bool AllowNull { get; set; }
    }

    public class ParameterCollection : List<Parameter>
    {
        public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);
        public void AddRange(Parameter[] parameters) { base.AddRange(parameters); }
    }
}
