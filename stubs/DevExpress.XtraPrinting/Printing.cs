// Stand-in for DevExpress XtraPrinting: PrintingSystem, PrintableComponentLink, PageHeaderFooter, export
// options and the layout enums that report and grid code sets. Links print a control's rows as a plain table.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public enum TextAlignment { TopLeft = 1, TopCenter = 2, TopRight = 4, MiddleLeft = 16, MiddleCenter = 32, MiddleRight = 64, BottomLeft = 256, BottomCenter = 512, BottomRight = 1024, TopJustify = 2048, MiddleJustify = 4096, BottomJustify = 8192 }
    [Flags] public enum BorderSide { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15 }
    public enum BrickAlignment { None, Near, Center, Far }
    public enum ImageSizeMode { Normal, StretchImage, AutoSize, CenterImage, ZoomImage, Squeeze, Cover, Tile }
    public enum TextExportMode { Value, Text }
    public enum PrintingSystemCommand { None, Open, Save, Print, PrintDirect, ExportPdf, ExportXlsx, ExportXls, ExportCsv, ExportTxt }
    public enum CommandVisibility { None, Toolbar, Menu, All }

    /// <summary>What a link prints: a control that gives its visible columns and rows as text.</summary>
    public interface IPrintable
    {
        string[] GetPrintHeader();
        IEnumerable<string[]> GetPrintRows();
    }

    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom) : this(left, right, top, bottom, 100f) { }
        public PaddingInfo(int left, int right, int top, int bottom, float dpi) { Left = left; Right = right; Top = top; Bottom = bottom; Dpi = dpi; }
        public PaddingInfo(float left, float right, float top, float bottom, float dpi) : this((int)left, (int)right, (int)top, (int)bottom, dpi) { }
        public PaddingInfo(int all) : this(all, all, all, all) { }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
        public int All { get => Left; set { Left = Right = Top = Bottom = value; } }
    }

    public class PageArea
    {
        public List<string> Content { get; } = new List<string>();
        public Font Font { get; set; }
        public BrickAlignment LineAlignment { get; set; }
    }

    public class PageHeaderFooter
    {
        public PageHeaderFooter() { }
        public PageHeaderFooter(PageHeaderArea header, PageFooterArea footer) { if (header != null) Header = header; if (footer != null) Footer = footer; }
        public PageHeaderArea Header { get; } = new PageHeaderArea();
        public PageFooterArea Footer { get; } = new PageFooterArea();
        public bool IncreaseMarginsByContent { get; set; }
    }
    public class PageHeaderArea : PageArea { public PageHeaderArea() { } public PageHeaderArea(string[] content, Font font, BrickAlignment alignment) { Content.AddRange(content ?? new string[0]); Font = font; LineAlignment = alignment; } }
    public class PageFooterArea : PageArea { public PageFooterArea() { } public PageFooterArea(string[] content, Font font, BrickAlignment alignment) { Content.AddRange(content ?? new string[0]); Font = font; LineAlignment = alignment; } }

    public class TextExportOptions { public TextExportMode TextExportMode { get; set; } public string Separator { get; set; } = "\t"; }
    public class XlsExportOptions { public TextExportMode TextExportMode { get; set; } public string SheetName { get; set; } public bool ShowGridLines { get; set; } public XlsExportOptions() { } public XlsExportOptions(TextExportMode mode) { TextExportMode = mode; } }
    public class XlsxExportOptions : XlsExportOptions { public XlsxExportOptions() { } public XlsxExportOptions(TextExportMode mode) : base(mode) { } public DevExpress.XtraPrinting.XlsxExportMode ExportMode { get; set; } }
    public enum XlsxExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }
    public class XlsxExportOptionsEx : XlsxExportOptions { public bool RawDataMode { get; set; } public XlsxExportOptionsEx() { } public XlsxExportOptionsEx(TextExportMode mode) : base(mode) { } public DevExpress.Utils.DefaultBoolean AllowGrouping { get; set; } public DevExpress.Utils.DefaultBoolean AllowFixedColumns { get; set; } public DevExpress.Utils.DefaultBoolean ShowTotalSummaries { get; set; } public object ExportType { get; set; } public DevExpress.Utils.DefaultBoolean AllowSortingAndFiltering { get; set; } }
    public class PdfExportOptions { }
    public class ExportOptions
    {
        public TextExportOptions Text { get; } = new TextExportOptions();
        public XlsExportOptions Xls { get; } = new XlsExportOptions();
        public XlsxExportOptions Xlsx { get; } = new XlsxExportOptions();
        public PdfExportOptions Pdf { get; } = new PdfExportOptions();
    }

    public class PrintingSystemBase : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public PageList Pages { get; } = new PageList();
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public LinkCollection Links { get; }
        public event PrintDocumentEventHandler StartPrint;
        public bool Landscape { get; set; }
        public string DocumentName { get; set; }
        public PrintingSystemBase() { Links = new LinkCollection(this); }

        public void OnStartPrint(object sender, PrintDocumentEventArgs e) => StartPrint?.Invoke(sender, e);
        public void SetCommandVisibility(PrintingSystemCommand command, CommandVisibility visibility) { }
        public void SetCommandVisibility(PrintingSystemCommand[] commands, CommandVisibility visibility) { }

        public void ShowPreviewDialog() => DocumentRenderer.ShowPreview(Pages, Landscape, DocumentName, null, true);
        public void ShowPreviewDialog(IWin32Window owner) => DocumentRenderer.ShowPreview(Pages, Landscape, DocumentName, owner, true);
        public void ShowPreview() => DocumentRenderer.ShowPreview(Pages, Landscape, DocumentName, null, false);
        public void Print() => DocumentRenderer.Print(Pages, Landscape, DocumentName, null, StartPrint, this);
        public void Print(string printerName) => DocumentRenderer.Print(Pages, Landscape, DocumentName, printerName, StartPrint, this);
        public void PrintDlg() => DocumentRenderer.PrintDialog(Pages, Landscape, DocumentName, StartPrint, this);
        public void ExportToPdf(string path) => DocumentRenderer.ToFile(path, s => DocumentRenderer.ExportToPdf(Pages, s));
        public void ExportToXlsx(string path) => DocumentRenderer.ToFile(path, s => DocumentRenderer.ExportToXlsx(Pages, s));
        public void ExportToXls(string path) => DocumentRenderer.ToFile(path, s => DocumentRenderer.ExportToXls(Pages, s));
        public void ExportToText(string path) => DocumentRenderer.ToFile(path, s => DocumentRenderer.ExportToText(Pages, s, ExportOptions.Text.Separator));
        public void ClearContent() => Pages.Clear();
    }

    public class PrintingSystem : PrintingSystemBase
    {
        public PrintingSystem() { }
        public PrintingSystem(IContainer container) { container?.Add(this); }
    }

    public class LinkCollection : List<LinkBase>
    {
        readonly PrintingSystemBase owner;
        public LinkCollection(PrintingSystemBase owner) { this.owner = owner; }
        public new void Add(LinkBase link) { if (link != null) { link.PrintingSystemBase = owner; base.Add(link); } }
        public void AddRange(object[] links) { foreach (var l in links) Add(l as LinkBase); }
    }

    public abstract class LinkBase : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        PrintingSystemBase ps;
        protected LinkBase() { }
        protected LinkBase(PrintingSystemBase ps) { this.ps = ps; }
        public PrintingSystemBase PrintingSystemBase { get => ps ?? (ps = new PrintingSystem()); set => ps = value; }
        public PrintingSystemBase PrintingSystem { get => PrintingSystemBase; set => PrintingSystemBase = value; }
        public bool Landscape { get; set; }
        public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.A4;
        public System.Drawing.Printing.Margins Margins { get; set; } = new System.Drawing.Printing.Margins(50, 50, 50, 50);
        public object PageHeaderFooter { get; set; } = new PageHeaderFooter();
        public string ReportHeader { get; set; }

        protected abstract List<Page> BuildPages();

        public void CreateDocument()
        {
            var ps = PrintingSystemBase;
            ps.Landscape = Landscape;
            ps.Pages.Clear();
            ps.Pages.AddRange(BuildPages());
        }
        public void CreateDocument(PrintingSystemBase ps) { PrintingSystemBase = ps; CreateDocument(); }
        void EnsureDocument() { if (PrintingSystemBase.Pages.Count == 0) CreateDocument(); }
        public void ShowPreviewDialog() { EnsureDocument(); PrintingSystemBase.ShowPreviewDialog(); }
        public void ShowPreviewDialog(IWin32Window owner) { EnsureDocument(); PrintingSystemBase.ShowPreviewDialog(owner); }
        public void ShowPreview() { EnsureDocument(); PrintingSystemBase.ShowPreview(); }
        public void ShowPreview(IWin32Window owner) { EnsureDocument(); PrintingSystemBase.ShowPreviewDialog(owner); }
        public void Print() { EnsureDocument(); PrintingSystemBase.Print(); }
        public void Print(string printerName) { EnsureDocument(); PrintingSystemBase.Print(printerName); }
        public void PrintDlg() { EnsureDocument(); PrintingSystemBase.PrintDlg(); }
        public void ExportToXlsx(string path) { EnsureDocument(); PrintingSystemBase.ExportToXlsx(path); }
        public void ExportToXls(string path) { EnsureDocument(); PrintingSystemBase.ExportToXls(path); }
        public void ExportToPdf(string path) { EnsureDocument(); PrintingSystemBase.ExportToPdf(path); }

        protected IEnumerable<string> HeaderLines() => (PageHeaderFooter as PageHeaderFooter)?.Header.Content.Where(s => s != null) ?? (ReportHeader != null ? new[] { ReportHeader } : Enumerable.Empty<string>());
        protected IEnumerable<string> FooterLines() => (PageHeaderFooter as PageHeaderFooter)?.Footer.Content.Where(s => s != null) ?? Enumerable.Empty<string>();
    }

    public class Link : LinkBase
    {
        public Link() { }
        public Link(PrintingSystemBase ps) : base(ps) { }
        protected override List<Page> BuildPages() => DocumentRenderer.Table(null, Enumerable.Empty<string[]>(), Landscape, HeaderLines(), FooterLines());
    }

    public class PrintableComponentLinkBase : LinkBase
    {
        public PrintableComponentLinkBase() { }
        public PrintableComponentLinkBase(PrintingSystemBase ps) : base(ps) { }
        public IPrintable Component { get; set; }
        protected override List<Page> BuildPages()
        {
            var c = Component;
            return DocumentRenderer.Table(c?.GetPrintHeader(), c?.GetPrintRows() ?? Enumerable.Empty<string[]>(), Landscape, HeaderLines(), FooterLines());
        }
    }

    public class PrintableComponentLink : PrintableComponentLinkBase
    {
        public PrintableComponentLink() { }
        public PrintableComponentLink(PrintingSystemBase ps) : base(ps) { }
        public PrintableComponentLink(IContainer container) { container?.Add(this); }
    }
}

namespace DevExpress.XtraPrintingLinks
{
    using DevExpress.XtraPrinting;

    /// <summary>Prints several links one after another.</summary>
    public class CompositeLink : LinkBase
    {
        public CompositeLink() { }
        public CompositeLink(PrintingSystemBase ps) : base(ps) { }
        public CompositeLink(IContainer container) { container?.Add(this); }
        public List<LinkBase> Links { get; } = new List<LinkBase>();
        protected override List<Page> BuildPages()
        {
            var pages = new List<Page>();
            foreach (var l in Links) { l.CreateDocument(new PrintingSystem()); pages.AddRange(l.PrintingSystemBase.Pages); }
            return pages;
        }
    }
}

namespace DevExpress.XtraPrinting.BarCode
{
    public enum Code128Charset { CharsetA, CharsetB, CharsetC, CharsetAuto }
    public abstract class BarCodeGeneratorBase { public bool CalcCheckSum { get; set; } = true; }
    public class Code128Generator : BarCodeGeneratorBase
    {
        public Code128Charset CharacterSet { get; set; } = Code128Charset.CharsetAuto;
        public bool AddLeadingZero { get; set; }
    }
}

namespace DevExpress.XtraPrinting.Shape
{
    public abstract class ShapeBase { }
    public class ShapeRectangle : ShapeBase { public int Fillet { get; set; } }
    public class ShapeLine : ShapeBase { }
}

namespace DevExpress.XtraPrinting.Drawing
{
    public enum WatermarkImagePosition { InFront, Behind }
}
