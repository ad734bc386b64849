// Stand-in for the DevExpress XtraPrinting document model: a printed document is a list of pages,
// each a list of text items placed in hundredths of an inch. Printing, preview and export work on it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public class PageItem
    {
        public PageItem(string text, RectangleF bounds, Font font = null) { Text = text ?? ""; Bounds = bounds; Font = font; }
        public string Text { get; }
        public RectangleF Bounds { get; }
        public Font Font { get; }
        public bool IsLine { get; set; }
    }

    public class Page
    {
        public Page() { }
        public Page(SizeF size) { PageSize = size; }
        public SizeF PageSize { get; set; } = new SizeF(827, 1169);
        public List<PageItem> Items { get; } = new List<PageItem>();
        public int Index { get; internal set; }

        /// <summary>Items grouped into text rows (same top), left to right.</summary>
        public IEnumerable<string[]> Rows() =>
            Items.Where(i => !i.IsLine).GroupBy(i => (int)Math.Round(i.Bounds.Top)).OrderBy(g => g.Key)
                 .Select(g => g.OrderBy(i => i.Bounds.Left).Select(i => i.Text).ToArray());
    }

    public class PageList : List<Page>
    {
        public new void AddRange(IEnumerable<Page> pages) { base.AddRange(pages.ToList()); }
    }

    public class PrintDocumentEventArgs : EventArgs
    {
        public PrintDocumentEventArgs(PrintDocument document) { PrintDocument = document; }
        public PrintDocument PrintDocument { get; }
    }
    public delegate void PrintDocumentEventHandler(object sender, PrintDocumentEventArgs e);

    /// <summary>Prints, previews and exports a list of pages (plain text layout).</summary>
    public static class DocumentRenderer
    {
        static readonly Font DefaultFont = new Font("Arial", 9f);

        public static PrintDocument CreatePrintDocument(IList<Page> pages, bool landscape, string name)
        {
            var doc = new PrintDocument { DocumentName = name ?? "" };
            doc.DefaultPageSettings.Landscape = landscape;
            int index = 0;
            doc.BeginPrint += (s, e) => index = 0;
            doc.PrintPage += (s, e) =>
            {
                if (pages.Count == 0) { e.HasMorePages = false; return; }
                DrawPage(e.Graphics, pages[index], e.MarginBounds.Location);
                index++;
                e.HasMorePages = index < pages.Count;
            };
            return doc;
        }

        /// <summary>Draws a page's items at the given origin (hundredths of an inch, as the printer's graphics count them).</summary>
        public static void DrawPage(Graphics g, Page page, PointF origin)
        {
            foreach (var item in page.Items)
            {
                var r = new RectangleF(origin.X + item.Bounds.X, origin.Y + item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
                if (item.IsLine) g.DrawLine(Pens.Black, r.Left, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2);
                else g.DrawString(item.Text, item.Font ?? DefaultFont, Brushes.Black, r);
            }
        }

        /// <summary>The preview window (no printer needed: the pages are drawn on the screen); printing from it asks for a printer.</summary>
        public static DialogResult ShowPreview(IList<Page> pages, bool landscape, string name, IWin32Window owner, bool modal)
        {
            var dlg = new DevExpress.XtraPrinting.Preview.PrintPreviewFormEx(pages, landscape, name);
            if (modal) return owner != null ? dlg.ShowDialog(owner) : dlg.ShowDialog();
            dlg.Show();
            return DialogResult.None;
        }

        /// <summary>A machine with no printer installed (the device is missing): the document is shown in the preview instead.</summary>
        internal static bool NoPrinter => PrinterSettings.InstalledPrinters.Count == 0;

        public static void Print(IList<Page> pages, bool landscape, string name, string printerName, PrintDocumentEventHandler startPrint, object sender)
        {
            if (NoPrinter) { ShowPreview(pages, landscape, name, null, true); return; }
            var doc = CreatePrintDocument(pages, landscape, name);
            if (!string.IsNullOrEmpty(printerName)) doc.PrinterSettings.PrinterName = printerName;
            startPrint?.Invoke(sender, new PrintDocumentEventArgs(doc));
            doc.Print();
        }

        public static DialogResult PrintDialog(IList<Page> pages, bool landscape, string name, PrintDocumentEventHandler startPrint, object sender)
        {
            if (NoPrinter) return ShowPreview(pages, landscape, name, null, true);
            var doc = CreatePrintDocument(pages, landscape, name);
            using (var dlg = new System.Windows.Forms.PrintDialog { Document = doc, UseEXDialog = true })
            {
                var result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    startPrint?.Invoke(sender, new PrintDocumentEventArgs(doc));
                    doc.Print();
                }
                return result;
            }
        }

        public static void ExportToXlsx(IList<Page> pages, Stream stream) => ExportToWorkbook(new NPOI.XSSF.UserModel.XSSFWorkbook(), pages, stream);
        public static void ExportToXls(IList<Page> pages, Stream stream) => ExportToWorkbook(new NPOI.HSSF.UserModel.HSSFWorkbook(), pages, stream);

        static void ExportToWorkbook(NPOI.SS.UserModel.IWorkbook wb, IList<Page> pages, Stream stream)
        {
            var sheet = wb.CreateSheet("Sheet1");
            int r = 0;
            foreach (var page in pages)
                foreach (var row in page.Rows())
                {
                    var xr = sheet.CreateRow(r++);
                    for (int c = 0; c < row.Length; c++) xr.CreateCell(c).SetCellValue(row[c]);
                }
            wb.Write(stream, true);
        }

        public static void ExportToText(IList<Page> pages, Stream stream, string separator)
        {
            var w = new StreamWriter(stream, Encoding.UTF8);
            foreach (var page in pages)
                foreach (var row in page.Rows()) w.WriteLine(string.Join(separator, row));
            w.Flush();
        }

        /// <summary>Writes a minimal PDF 1.4 file with the text items of every page (Helvetica, WinAnsi).</summary>
        public static void ExportToPdf(IList<Page> pages, Stream stream)
        {
            var enc = Encoding.GetEncoding(1252);
            var offsets = new List<long>();
            var body = new MemoryStream();
            void Write(string s) { var b = enc.GetBytes(s); body.Write(b, 0, b.Length); }
            void Obj(int n, string content) { while (offsets.Count < n) offsets.Add(0); offsets[n - 1] = body.Position; Write(n + " 0 obj\n" + content + "\nendobj\n"); }
            Write("%PDF-1.4\n");
            var list = pages.Count == 0 ? new List<Page> { new Page() } : pages.ToList();
            int first = 4;
            Obj(1, "<< /Type /Catalog /Pages 2 0 R >>");
            Obj(3, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            var kids = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                var p = list[i];
                float w = p.PageSize.Width * 0.72f, h = p.PageSize.Height * 0.72f;
                var sb = new StringBuilder();
                foreach (var item in p.Items.Where(x => !x.IsLine))
                {
                    float size = item.Font?.SizeInPoints ?? 9f;
                    float x = 36 + item.Bounds.X * 0.72f, y = h - 36 - item.Bounds.Y * 0.72f - size;
                    var text = item.Text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", "").Replace("\n", " ");
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "BT /F1 {0:0.##} Tf {1:0.##} {2:0.##} Td ({3}) Tj ET\n", size, x, y, text);
                }
                var content = sb.ToString();
                int pageObj = first + i * 2, contObj = pageObj + 1;
                Obj(contObj, "<< /Length " + enc.GetByteCount(content) + " >>\nstream\n" + content + "endstream");
                Obj(pageObj, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>", w, h, contObj));
                kids.Append(pageObj).Append(" 0 R ");
            }
            Obj(2, "<< /Type /Pages /Kids [" + kids + "] /Count " + list.Count + " >>");
            long xref = body.Position;
            Write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets) Write(o.ToString("D10") + " 00000 n \n");
            Write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            body.Position = 0;
            body.CopyTo(stream);
        }

        public static void ToFile(string path, Action<Stream> write)
        {
            using (var fs = File.Create(path)) write(fs);
        }

        /// <summary>Lays out rows of cells as a table across as many pages as needed.</summary>
        public static List<Page> Table(IList<string> header, IEnumerable<string[]> rows, bool landscape, IEnumerable<string> headerLines = null, IEnumerable<string> footerLines = null)
        {
            var size = landscape ? new SizeF(1169, 827) : new SizeF(827, 1169);
            float width = size.Width - 100, height = size.Height - 100, lineH = 18;
            int cols = Math.Max(1, header?.Count ?? rows.FirstOrDefault()?.Length ?? 1);
            float colW = width / cols;
            var pages = new List<Page>();
            Page page = null; float y = 0;
            void NewPage()
            {
                page = new Page(size) { Index = pages.Count }; pages.Add(page); y = 0;
                if (headerLines != null) foreach (var l in headerLines) { page.Items.Add(new PageItem(l, new RectangleF(0, y, width, lineH))); y += lineH; }
                if (header != null)
                {
                    for (int c = 0; c < header.Count; c++) page.Items.Add(new PageItem(header[c], new RectangleF(c * colW, y, colW, lineH), new Font("Arial", 9f, FontStyle.Bold)));
                    y += lineH;
                }
            }
            NewPage();
            foreach (var row in rows)
            {
                if (y + lineH > height) NewPage();
                for (int c = 0; c < row.Length; c++) page.Items.Add(new PageItem(row[c], new RectangleF(c * colW, y, colW, lineH)));
                y += lineH;
            }
            if (footerLines != null) foreach (var l in footerLines) { if (y + lineH > height) NewPage(); page.Items.Add(new PageItem(l, new RectangleF(0, y, width, lineH))); y += lineH; }
            return pages;
        }
    }
}

namespace DevExpress.XtraPrinting.Preview
{
    /// <summary>
    /// The preview window: each page drawn on a white sheet (one hundredth of an inch to a pixel, margins of half an
    /// inch) under a bar with printing and closing.
    /// </summary>
    public class PrintPreviewFormEx : Form
    {
        public PrintPreviewFormEx(IList<Page> pages, bool landscape, string name)
        {
            Pages = pages;
            Text = string.IsNullOrEmpty(name) ? "Podgląd wydruku" : name;
            Width = 900;
            Height = 700;
            var strony = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
            foreach (var page in pages)
            {
                var arkusz = new Panel { BackColor = Color.White, Size = new Size((int)page.PageSize.Width, (int)page.PageSize.Height), Margin = new Padding(10) };
                arkusz.Paint += (s, e) => DocumentRenderer.DrawPage(e.Graphics, page, new PointF(50, 50));
                strony.Controls.Add(arkusz);
            }
            var pasek = new ToolStrip { Dock = DockStyle.Top };
            pasek.Items.Add(new ToolStripButton("Drukuj", null, (s, e) => DocumentRenderer.PrintDialog(Pages, landscape, Text, null, this)) { Enabled = !DocumentRenderer.NoPrinter });
            pasek.Items.Add(new ToolStripButton("Zamknij", null, (s, e) => Close()));
            pasek.Items.Add(new ToolStripLabel("Stron: " + pages.Count));
            Controls.Add(strony);
            Controls.Add(pasek);
        }

        /// <summary>The pages shown.</summary>
        public IList<Page> Pages { get; }
    }
}
