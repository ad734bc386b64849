/*
 * Draws a scrollable chart with one horizontal bar per entry of preview.machineLookUp, sized from
 * the two values preview.S.RetrieveMachineStats returns, with a percent ruler above it and text
 * labels to its left. The constructor takes the appearance object and the Preview whose data are
 * drawn, and Load calls RebuildLayout to size the header and chart boxes. The chart and ruler
 * paint handlers reset the scroll bar ranges on each paint and draw from the current scroll
 * positions. Scroll and filter events only trigger repaints, so all drawing state lives in the
 * fields and the scroll bar values. PreviewOptions saves and restores the layout fields as one
 * '$'-separated string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using System.Drawing.Drawing2D;
using Harmonogramowanie.Appearance;

namespace Harmonogramowanie
{
    public class Zajetosc : System.Windows.Forms.Form
    {     
        /// <summary>
        /// scale is only stored here and passed through PreviewOptions.
        /// </summary>
        private IAppearance.Scale scale = IAppearance.Scale.Day;
        private int xstep = 72;
        /// <summary>
        /// Ticks in one day divided by 72, so with the default xstep of 72 pixels one step spans a
        /// day. tppweek and tppmonth do the same for a week and for a twelfth of 365 days.
        /// </summary>
        private static long tppday = new TimeSpan(1, 0, 0, 0, 0).Ticks / 72;
        private static long tppweek = new TimeSpan(7, 0, 0, 0, 0).Ticks / 72;
        private static long tppmonth = new TimeSpan(365, 0, 0, 0, 0).Ticks / 12 / 72;
        /// <summary>
        /// Time per pixel. It divides the span xs − xstart to size the horizontal scroll range, and
        /// is recomputed from horiz when isFixed is false.
        /// </summary>
        private long ticksperpixel = Zajetosc.tppday;
        /// <summary>
        /// ycell is the height of one bar row in pixels and ygap the space between rows, so row n
        /// starts n·(ycell+ygap) down.
        /// </summary>
        private float ycell = 30;
        private int ygap = 20;
        private bool xdraw = true;
        private bool ydraw = false;
        private bool drawdeadline = false;
        private int xstart = 0;
        private string title = null;
        /// <summary>
        /// iter and update are only kept and serialized by PreviewOptions here.
        /// </summary>
        private int iter = -1;
        private int update = 1;
        /// <summary>
        /// When false, the chart width always represents horiz days; see RebuildLayout.
        /// </summary>
        private bool isFixed = true;
        private int horiz = 0;

        private IAppearance app;
        private StringFormat SFCenter;
        private Preview preview;


        /// <summary>
        /// xs is the end of the horizontal span in ticks, measured from xstart. ys is the row count
        /// used for the vertical scroll range.
        /// </summary>
        private long xs;
        private int ys;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.PictureBox pctSchedule;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.PictureBox pctMachines;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Button btnAnuluj;
		private System.Windows.Forms.PictureBox pctDaty;
		private System.Windows.Forms.PictureBox pctInfo;
		/// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The getter joins thirteen fields with '$' in a fixed order, and the setter reads them
        /// back by position, so both sides must keep the same order.
        /// </summary>
        public string PreviewOptions
        {
            get
            {
                string A = "";
                A += ticksperpixel + "$";
                A += xstep + "$";
                // ycell is written as an integer, so a fractional row height does not survive a
                // round trip.
                A += (int)ycell + "$";
                A += ygap + "$";
                A += xdraw + "$";
                A += ydraw + "$";
                A += drawdeadline + "$";
                A += iter + "$";
                A += update + "$";
                A += isFixed + "$";
                A += horiz + "$";
                A += (int)scale + "$";
                // A null title is written as nothing, so the string ends with an empty last field.
                A += title;

                return A;
            }
            set
            {
                // Any parse error is swallowed. Fields assigned before the failing one keep their
                // new values and the rest keep their old ones.
                try
                {
                    string A = value;
                    string[] B = A.Split('$');
                    // Strings with fewer than nine fields are ignored entirely. Longer ones are
                    // read in tiers of 9, 11, 12 and 13 fields, so a shorter string still restores
                    // its leading values.
                    if (B.Length < 9) return;

                    ticksperpixel = long.Parse(B[0]);
                    xstep = int.Parse(B[1]);
                    ycell = int.Parse(B[2]);
                    ygap = int.Parse(B[3]);
                    xdraw = bool.Parse(B[4]);
                    ydraw = bool.Parse(B[5]);
                    // Field 6 is not read; drawdeadline is set to false on every restore that gets
                    // this far.
                    drawdeadline = false;
                    iter = int.Parse(B[7]);
                    update = int.Parse(B[8]);

                    if (B.Length < 11) return;

                    isFixed = bool.Parse(B[9]);
                    horiz = int.Parse(B[10]);

                    if (B.Length < 12) return;

                    scale = (IAppearance.Scale)int.Parse(B[11]);

                    if (B.Length < 13) return;

                    // If the title itself contains '$', only the part before the first '$' is
                    // restored.
                    title = B[12];
                }
                catch (Exception)
                {
                }
            }
        }
		private enum DragSide { Left, Right, None }

        public Zajetosc( IAppearance iapp, Preview s )
        {
            //
            // Wymagane dla obsługi programu Windows Form Designer
            //

            InitializeComponent();

            app = iapp;

            // Turns on double-buffered user painting for the form.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            preview = s;

            SFCenter = new StringFormat();
            SFCenter.Alignment = StringAlignment.Center;
            SFCenter.LineAlignment = StringAlignment.Center;

            // The row count for the vertical scroll range comes from preview.machinesInfo. xs is a
            // fixed 1000-tick span.
            ys = preview.machinesInfo.Count;
            xs = 1000;

            pctSchedule.Invalidate();
			pctDaty.Invalidate();
			pctMachines.Invalidate();
        }

        /// <summary>
        /// Wyczyszczenie wszelkich używanych zasobów.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Metoda wymagana do obsługi projektanta - nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.pctSchedule = new System.Windows.Forms.PictureBox();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.pctMachines = new System.Windows.Forms.PictureBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnFilter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.pctInfo = new System.Windows.Forms.PictureBox();
            this.pctDaty = new System.Windows.Forms.PictureBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.pctSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctMachines)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.pnlPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDaty)).BeginInit();
            this.SuspendLayout();
            // 
            // pctSchedule
            // 
            this.pctSchedule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pctSchedule.BackColor = System.Drawing.SystemColors.Window;
            this.pctSchedule.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctSchedule.Location = new System.Drawing.Point(160, 56);
            this.pctSchedule.Name = "pctSchedule";
            this.pctSchedule.Size = new System.Drawing.Size(718, 368);
            this.pctSchedule.TabIndex = 1;
            this.pctSchedule.TabStop = false;
            this.pctSchedule.Paint += new System.Windows.Forms.PaintEventHandler(this.pctSchedule_Paint);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.LargeChange = 1;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 424);
            this.hScrollBar1.Maximum = 0;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(896, 16);
            this.hScrollBar1.TabIndex = 4;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(880, 0);
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(16, 424);
            this.vScrollBar1.TabIndex = 5;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // pctMachines
            // 
            this.pctMachines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pctMachines.BackColor = System.Drawing.SystemColors.Window;
            this.pctMachines.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctMachines.Location = new System.Drawing.Point(0, 56);
            this.pctMachines.Name = "pctMachines";
            this.pctMachines.Size = new System.Drawing.Size(152, 368);
            this.pctMachines.TabIndex = 3;
            this.pctMachines.TabStop = false;
            this.pctMachines.Paint += new System.Windows.Forms.PaintEventHandler(this.pctMachines_Paint);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnAnuluj);
            this.pnlButtons.Controls.Add(this.btnFilter);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 443);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(896, 45);
            this.pnlButtons.TabIndex = 8;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnAnuluj.Location = new System.Drawing.Point(800, 8);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(88, 32);
            this.btnAnuluj.TabIndex = 9;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFilter.Location = new System.Drawing.Point(696, 8);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(96, 32);
            this.btnFilter.TabIndex = 7;
            this.btnFilter.Text = "Filtr";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(216, 392);
            this.panel1.TabIndex = 0;
            // 
            // pnlPreview
            // 
            this.pnlPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPreview.Controls.Add(this.pctInfo);
            this.pnlPreview.Controls.Add(this.pctDaty);
            this.pnlPreview.Controls.Add(this.splitter1);
            this.pnlPreview.Controls.Add(this.vScrollBar1);
            this.pnlPreview.Controls.Add(this.hScrollBar1);
            this.pnlPreview.Controls.Add(this.pctMachines);
            this.pnlPreview.Controls.Add(this.pctSchedule);
            this.pnlPreview.Location = new System.Drawing.Point(0, 0);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(896, 440);
            this.pnlPreview.TabIndex = 7;
            // 
            // pctInfo
            // 
            this.pctInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pctInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctInfo.Location = new System.Drawing.Point(0, 0);
            this.pctInfo.Name = "pctInfo";
            this.pctInfo.Size = new System.Drawing.Size(152, 56);
            this.pctInfo.TabIndex = 13;
            this.pctInfo.TabStop = false;
            this.pctInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.pctInfo_Paint);
            // 
            // pctDaty
            // 
            this.pctDaty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pctDaty.BackColor = System.Drawing.SystemColors.Window;
            this.pctDaty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctDaty.Location = new System.Drawing.Point(160, 0);
            this.pctDaty.Name = "pctDaty";
            this.pctDaty.Size = new System.Drawing.Size(718, 56);
            this.pctDaty.TabIndex = 12;
            this.pctDaty.TabStop = false;
            this.pctDaty.Paint += new System.Windows.Forms.PaintEventHandler(this.pctDaty_Paint);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 424);
            this.splitter1.TabIndex = 11;
            this.splitter1.TabStop = false;
            // 
            // Zajetosc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(896, 488);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlPreview);
            this.Name = "Zajetosc";
            this.Text = "Podgląd harmonogramu";
            this.SizeChanged += new System.EventHandler(this.Preview_SizeChanged);
            this.Load += new System.EventHandler(this.Preview_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pctSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctMachines)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDaty)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion



        private void pctSchedule_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (preview != null)
            {
                // With the default tppday and xs − xstart = 1000 ticks, this quotient is 0, so the
                // first branch applies and the scroll range is one chart width.
                if ((xs - xstart) / ticksperpixel <= pctSchedule.Width)
                {
                    hScrollBar1.Enabled = true;
                    hScrollBar1.Minimum = 0;
                    hScrollBar1.Maximum = pctSchedule.Width;
                    hScrollBar1.LargeChange = pctSchedule.Width;
                    hScrollBar1.SmallChange = xstep;
                }
                else
                {
                    hScrollBar1.Enabled = true;
                    hScrollBar1.Minimum = 0;
                    // A longer span adds its pixel width to one chart width, so its end can be
                    // scrolled to the left edge.
                    hScrollBar1.Maximum = (int)((xs - xstart) / ticksperpixel) + pctSchedule.Width;
                    hScrollBar1.LargeChange = pctSchedule.Width;
                    hScrollBar1.SmallChange = xstep;
                }

                vScrollBar1.Minimum = 0;
                // Allows scrolling half a screen past the last row. For a height of 368 and ycell
                // 30, 368/30/2 ≈ 6.1, so Maximum = ys + 6 and LargeChange = 12.
                vScrollBar1.Maximum = ys + (int)(pctSchedule.Size.Height / ycell / 2.0f);
                vScrollBar1.LargeChange = (int)(pctSchedule.Size.Height / ycell);
                vScrollBar1.SmallChange = 1;

                // Shifts the picture by the horizontal scroll in pixels; the vertical scroll is
                // applied through the row index. The extra ycell leaves one cell of space
                // at the top. pctMachines_Paint relies on that same offset.
                e.Graphics.TranslateTransform(-hScrollBar1.Value, ycell);
            }

            for (int i = 0; i < preview.machineLookUp.Count; i++)
            {
                // Rows above the vertical scroll position are skipped, and the first visible entry
                // is drawn at row 0.
                int index = i - vScrollBar1.Value;
                if (index < 0) continue;

                long w;
                double percent;
                long wszystkie;
                preview.S.RetrieveMachineStats(preview.machineLookUp[i], out w, out wszystkie);
                // Keeps two decimals of the percentage before the integer division drops them. For
                // w = 45 and wszystkie − preview.xstart = 60, 45·10000/60 = 7500, which gives 75.00. A
                // machine with wszystkie == 0 is shown at exactly 100%.
                percent = wszystkie == 0 ? 100 : w * 10000 / (wszystkie - preview.xstart) / (double)100;
                // Bar width is scaled so that 100% ends at three quarters of the chart width.
                // Values over 100 run past that mark and are drawn red instead of blue.
                if (percent > 100)
                    e.Graphics.FillRectangle(Brushes.Red, 0, index * (ycell + ygap) + ycell * 0 / 2, (float)(pctSchedule.Width * 3 / 4 * percent / 100), ycell);
                else
                    e.Graphics.FillRectangle(Brushes.Blue, 0, index * (ycell + ygap) + ycell * 0 / 2, (float)(pctSchedule.Width * 3 / 4 * percent / 100), ycell);
            }

            Pen p = new Pen(Color.Black);
            p.DashStyle = DashStyle.Dot;
            // Ten dotted lines at 20% steps, at x = Width·i·3/4/5 in integer math; for Width 718
            // the first lands at 107. Line i = 5 falls on the 100% mark at 538 and is redrawn
            // solid below. Lines start at −ycell to cover the top margin added by the transform.
            const int numberofcolumns = 5;
            for (int i = 0; i < numberofcolumns * 2; i++)
            {
                e.Graphics.DrawLine(p, pctSchedule.Width * i * 3 / 4 / numberofcolumns, -ycell, pctSchedule.Width * i * 3 / 4 / numberofcolumns, pctSchedule.Height);
            }
            p.DashStyle = DashStyle.Solid;
            e.Graphics.DrawLine(p, pctSchedule.Width * 3 / 4, -ycell, pctSchedule.Width * 3 / 4, pctSchedule.Height);
        }

        /// <summary>
        /// Draws one label per visible row, skipping rows above the scroll position as
        /// pctSchedule_Paint does. No horizontal transform is applied, so labels stay put during
        /// horizontal scrolling.
        /// </summary>
        private void pctMachines_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
        {
            for( int i = 0; i < preview.machineLookUp.Count; i++ )
            {
                int index = i - vScrollBar1.Value;
                if( index < 0 ) continue;

                long p;
                long c;
                preview.S.RetrieveMachineStats( preview.machineLookUp[ i ], out p, out c );
                // Here the percentage is a whole number from integer division, unlike the
                // two-decimal value used for the bar. A zero total shows 100.
                string s = app.FormatMachineLabel( preview.machineLookUp[ i ], new TimeSpan( p ), c == 0 ? 100 : p * 100 / ( c - preview.xstart ) );

                // y = index·(ycell+ygap) + 1.5·ycell puts the text at the vertical middle of the
                // bar, which the chart's transform draws one ycell lower.
                e.Graphics.DrawString( s, app.GetMachineTextFont(), app.GetMachineTextColor(), pctMachines.Size.Width / 2, index * ( ycell + ygap ) + ycell * 3 / 2, SFCenter );
            }
        }

        private void pctInfo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (drawdeadline)
            {
                e.Graphics.DrawString("Terminy zadań", app.GetMachineTextFont(), app.GetMachineTextColor(), pctMachines.Size.Width / 2, 32, SFCenter);
                e.Graphics.DrawString("Początki zadań", app.GetMachineTextFont(), app.GetMachineTextColor(), pctMachines.Size.Width / 2, 96, SFCenter);
            }
            // Draws the title, or "Stanowiska" when none is set. Centering uses pctMachines'
            // width, which equals this box's width in the designer.
            e.Graphics.DrawString(title == null ? "Stanowiska" : title, app.GetMachineTextFont(), app.GetMachineTextColor(), pctMachines.Size.Width / 2, 32, SFCenter);
        }

        /// <summary>
        /// Repeats the chart's scroll setup, so the ruler is correct even if it paints first. It
        /// then draws labels from 20 % to 180 % at the same x positions as the chart's grid lines.
        /// </summary>
        private void pctDaty_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (preview != null)
            {
                if ((xs - xstart) / ticksperpixel <= pctSchedule.Width)
                {
                    hScrollBar1.Enabled = true;
                    hScrollBar1.Minimum = 0;
                    hScrollBar1.Maximum = pctSchedule.Width;
                    hScrollBar1.LargeChange = pctSchedule.Width;
                    hScrollBar1.SmallChange = xstep;
                }
                else
                {
                    hScrollBar1.Enabled = true;
                    hScrollBar1.Minimum = 0;
                    hScrollBar1.Maximum = (int)((xs - xstart) / ticksperpixel) + pctSchedule.Width;
                    hScrollBar1.LargeChange = pctSchedule.Width;
                    hScrollBar1.SmallChange = xstep;
                }

                vScrollBar1.Minimum = 0;
                vScrollBar1.Maximum = ys + (int)(pctSchedule.Size.Height / ycell / 2.0f);
                vScrollBar1.LargeChange = (int)(pctSchedule.Size.Height / ycell);
                vScrollBar1.SmallChange = 1;

                // Only the horizontal scroll offset is applied, so the ruler moves with the chart
                // columns.
                e.Graphics.TranslateTransform(-hScrollBar1.Value, 0);

                int numberofcolumns = 5;
                // Starting at 1 leaves the 0% line unlabelled.
                for (int i = 1; i < numberofcolumns * 2; i += 1)
                {
                    e.Graphics.DrawString(100 * i / numberofcolumns + " %", app.GetMachineTextFont(), app.GetOperationTextColor(), pctSchedule.Width * i * 3 / 4 / numberofcolumns, 24, SFCenter);
                }
            }
        }

        /// <summary>
        /// Refresh repaints at once, so all three boxes follow the thumb while it is dragged.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            pctSchedule.Refresh();
            pctMachines.Refresh();
            pctDaty.Refresh();
        }

        /// <summary>
        /// Invalidate only queues the repaint for the next paint cycle.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            pctSchedule.Invalidate();
            pctMachines.Invalidate();
			pctDaty.Invalidate();
        }

        /// <summary>
        /// Passes the click to the Preview's own filter handler, then repaints, since the rows and
        /// their statistics may have changed.
        /// </summary>
        private void btnFilter_Click(object sender, System.EventArgs e)
        {
            preview.btnFilter_Click(sender, e);
            pctSchedule.Invalidate();
            pctMachines.Invalidate();
			pctDaty.Invalidate();
		}


        /// <summary>
        /// The header is one row (ycell+ygap) high, or four rows with drawdeadline. With the
        /// defaults that is 30 + 20 = 50, and a 440-pixel pnlPreview minus a 16-pixel scroll bar
        /// leaves 374 for the chart. The label column gets the chart's height and top so its rows
        /// line up with the bars.
        /// </summary>
        private void RebuildLayout()
        {
            if (drawdeadline)
                pctDaty.Height = (int)(ycell + ygap) * 4;
            else
                pctDaty.Height = (int)(ycell + ygap);

            pctSchedule.Height = pnlPreview.Height - pctDaty.Height - hScrollBar1.Height;


            pctDaty.Location = new Point(pctDaty.Location.X, 0);
            pctMachines.Height = pctSchedule.Height;

            pctInfo.Location = new Point(pctInfo.Location.X, pctDaty.Location.Y);
            pctInfo.Height = pctDaty.Height;

            // Spreads horiz days across the chart width. horiz = 7 and width 718 give
            // 7·864,000,000,000 / 718 = 8,423,398,328 ticks per pixel.
            if (!isFixed)
                ticksperpixel = horiz * new TimeSpan(1, 0, 0, 0).Ticks / pctSchedule.Width;

            // This runs after the header height is final, so the chart starts just below the
            // header.
            pctSchedule.Location = new Point(pctSchedule.Location.X, pctDaty.Height);
            pctMachines.Location = new Point(pctMachines.Location.X, pctSchedule.Location.Y);
		}
        /// <summary>
        /// Runs once, after the controls exist. Later resizes rely on the anchors instead.
        /// </summary>
        private void Preview_Load(object sender, System.EventArgs e)
        {
            RebuildLayout();
        }
        /// <summary>
        /// Only the time scale is recomputed here; the heights set by RebuildLayout are left to the
        /// anchors.
        /// </summary>
        private void Preview_SizeChanged(object sender, System.EventArgs e)
        {
            if (!isFixed)
            {
                ticksperpixel = horiz * new TimeSpan(1, 0, 0, 0).Ticks / pctSchedule.Width;
            }

            pctSchedule.Invalidate();
			pctDaty.Invalidate();
			pctInfo.Invalidate();
		}

		private void btnZajetosc_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// The button also has DialogResult No; Close ends the form.
		/// </summary>
		private void btnAnuluj_Click(object sender, System.EventArgs e) {
			Close();
		}
	}
}
