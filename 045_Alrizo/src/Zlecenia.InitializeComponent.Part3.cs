/*
 * Sets up the Wydzial13–42 grid columns: each is bound by FieldName, read-only, sortable, not
 * groupable, movable or resizable, and 50 wide. Columns 14–20 also use Courier New; column 41
 * disallows filtering.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Alrizo.Types;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using DevExpress.Xpo;

namespace Alrizo
{
    public partial class Zlecenia : DevExpress.XtraEditors.XtraForm
    {
        private void InitializeComponentPart3()
        {
            // 
            // colWydzial13
            // 
            this.colWydzial13.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial13.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial13.Caption = "Wydzial13";
            this.colWydzial13.FieldName = "Wydzial13";
            this.colWydzial13.MinWidth = 10;
            this.colWydzial13.Name = "colWydzial13";
            this.colWydzial13.OptionsColumn.AllowEdit = false;
            this.colWydzial13.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial13.OptionsColumn.AllowMove = false;
            this.colWydzial13.OptionsColumn.AllowSize = false;
            this.colWydzial13.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial13.OptionsColumn.FixedWidth = true;
            this.colWydzial13.OptionsColumn.ReadOnly = true;
            this.colWydzial13.Visible = true;
            this.colWydzial13.Width = 50;
            // 
            // colWydzial14
            // 
            this.colWydzial14.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial14.AppearanceCell.ForeColor = System.Drawing.SystemColors.MenuText;
            this.colWydzial14.AppearanceCell.Options.UseFont = true;
            this.colWydzial14.AppearanceCell.Options.UseForeColor = true;
            this.colWydzial14.AppearanceCell.Options.UseTextOptions = true;
            this.colWydzial14.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colWydzial14.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial14.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial14.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colWydzial14.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial14.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colWydzial14.AppearanceHeader.Options.UseBackColor = true;
            this.colWydzial14.AppearanceHeader.Options.UseFont = true;
            this.colWydzial14.AppearanceHeader.Options.UseForeColor = true;
            this.colWydzial14.AppearanceHeader.Options.UseTextOptions = true;
            this.colWydzial14.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWydzial14.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial14.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial14.Caption = "Wydzial14";
            this.colWydzial14.FieldName = "Wydzial14";
            this.colWydzial14.MinWidth = 10;
            this.colWydzial14.Name = "colWydzial14";
            this.colWydzial14.OptionsColumn.AllowEdit = false;
            this.colWydzial14.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial14.OptionsColumn.AllowMove = false;
            this.colWydzial14.OptionsColumn.AllowSize = false;
            this.colWydzial14.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial14.OptionsColumn.FixedWidth = true;
            this.colWydzial14.OptionsColumn.ReadOnly = true;
            this.colWydzial14.Visible = true;
            this.colWydzial14.Width = 50;
            // 
            // colWydzial15
            // 
            this.colWydzial15.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial15.AppearanceCell.ForeColor = System.Drawing.SystemColors.MenuText;
            this.colWydzial15.AppearanceCell.Options.UseFont = true;
            this.colWydzial15.AppearanceCell.Options.UseForeColor = true;
            this.colWydzial15.AppearanceCell.Options.UseTextOptions = true;
            this.colWydzial15.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colWydzial15.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial15.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial15.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colWydzial15.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial15.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colWydzial15.AppearanceHeader.Options.UseBackColor = true;
            this.colWydzial15.AppearanceHeader.Options.UseFont = true;
            this.colWydzial15.AppearanceHeader.Options.UseForeColor = true;
            this.colWydzial15.AppearanceHeader.Options.UseTextOptions = true;
            this.colWydzial15.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWydzial15.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial15.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial15.Caption = "Wydzial15";
            this.colWydzial15.FieldName = "Wydzial15";
            this.colWydzial15.MinWidth = 10;
            this.colWydzial15.Name = "colWydzial15";
            this.colWydzial15.OptionsColumn.AllowEdit = false;
            this.colWydzial15.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial15.OptionsColumn.AllowMove = false;
            this.colWydzial15.OptionsColumn.AllowSize = false;
            this.colWydzial15.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial15.OptionsColumn.FixedWidth = true;
            this.colWydzial15.OptionsColumn.ReadOnly = true;
            this.colWydzial15.Visible = true;
            this.colWydzial15.Width = 50;
            // 
            // colWydzial16
            // 
            this.colWydzial16.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial16.AppearanceCell.ForeColor = System.Drawing.SystemColors.MenuText;
            this.colWydzial16.AppearanceCell.Options.UseFont = true;
            this.colWydzial16.AppearanceCell.Options.UseForeColor = true;
            this.colWydzial16.AppearanceCell.Options.UseTextOptions = true;
            this.colWydzial16.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colWydzial16.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial16.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial16.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colWydzial16.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial16.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colWydzial16.AppearanceHeader.Options.UseBackColor = true;
            this.colWydzial16.AppearanceHeader.Options.UseFont = true;
            this.colWydzial16.AppearanceHeader.Options.UseForeColor = true;
            this.colWydzial16.AppearanceHeader.Options.UseTextOptions = true;
            this.colWydzial16.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWydzial16.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial16.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial16.Caption = "Wydzial16";
            this.colWydzial16.FieldName = "Wydzial16";
            this.colWydzial16.MinWidth = 10;
            this.colWydzial16.Name = "colWydzial16";
            this.colWydzial16.OptionsColumn.AllowEdit = false;
            this.colWydzial16.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial16.OptionsColumn.AllowMove = false;
            this.colWydzial16.OptionsColumn.AllowSize = false;
            this.colWydzial16.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial16.OptionsColumn.FixedWidth = true;
            this.colWydzial16.OptionsColumn.ReadOnly = true;
            this.colWydzial16.Visible = true;
            this.colWydzial16.Width = 50;
            // 
            // colWydzial17
            // 
            this.colWydzial17.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial17.AppearanceCell.ForeColor = System.Drawing.SystemColors.MenuText;
            this.colWydzial17.AppearanceCell.Options.UseFont = true;
            this.colWydzial17.AppearanceCell.Options.UseForeColor = true;
            this.colWydzial17.AppearanceCell.Options.UseTextOptions = true;
            this.colWydzial17.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colWydzial17.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial17.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial17.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colWydzial17.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial17.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colWydzial17.AppearanceHeader.Options.UseBackColor = true;
            this.colWydzial17.AppearanceHeader.Options.UseFont = true;
            this.colWydzial17.AppearanceHeader.Options.UseForeColor = true;
            this.colWydzial17.AppearanceHeader.Options.UseTextOptions = true;
            this.colWydzial17.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWydzial17.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial17.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial17.Caption = "Wydzial17";
            this.colWydzial17.FieldName = "Wydzial17";
            this.colWydzial17.MinWidth = 10;
            this.colWydzial17.Name = "colWydzial17";
            this.colWydzial17.OptionsColumn.AllowEdit = false;
            this.colWydzial17.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial17.OptionsColumn.AllowMove = false;
            this.colWydzial17.OptionsColumn.AllowSize = false;
            this.colWydzial17.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial17.OptionsColumn.FixedWidth = true;
            this.colWydzial17.OptionsColumn.ReadOnly = true;
            this.colWydzial17.Visible = true;
            this.colWydzial17.Width = 50;
            // 
            // colWydzial18
            // 
            this.colWydzial18.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial18.AppearanceCell.ForeColor = System.Drawing.SystemColors.MenuText;
            this.colWydzial18.AppearanceCell.Options.UseFont = true;
            this.colWydzial18.AppearanceCell.Options.UseForeColor = true;
            this.colWydzial18.AppearanceCell.Options.UseTextOptions = true;
            this.colWydzial18.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colWydzial18.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial18.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial18.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colWydzial18.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial18.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colWydzial18.AppearanceHeader.Options.UseBackColor = true;
            this.colWydzial18.AppearanceHeader.Options.UseFont = true;
            this.colWydzial18.AppearanceHeader.Options.UseForeColor = true;
            this.colWydzial18.AppearanceHeader.Options.UseTextOptions = true;
            this.colWydzial18.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWydzial18.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial18.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial18.Caption = "Wydzial18";
            this.colWydzial18.FieldName = "Wydzial18";
            this.colWydzial18.MinWidth = 10;
            this.colWydzial18.Name = "colWydzial18";
            this.colWydzial18.OptionsColumn.AllowEdit = false;
            this.colWydzial18.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial18.OptionsColumn.AllowMove = false;
            this.colWydzial18.OptionsColumn.AllowSize = false;
            this.colWydzial18.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial18.OptionsColumn.FixedWidth = true;
            this.colWydzial18.OptionsColumn.ReadOnly = true;
            this.colWydzial18.Visible = true;
            this.colWydzial18.Width = 50;
            // 
            // colWydzial19
            // 
            this.colWydzial19.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial19.AppearanceCell.ForeColor = System.Drawing.SystemColors.MenuText;
            this.colWydzial19.AppearanceCell.Options.UseFont = true;
            this.colWydzial19.AppearanceCell.Options.UseForeColor = true;
            this.colWydzial19.AppearanceCell.Options.UseTextOptions = true;
            this.colWydzial19.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colWydzial19.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial19.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial19.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colWydzial19.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial19.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colWydzial19.AppearanceHeader.Options.UseBackColor = true;
            this.colWydzial19.AppearanceHeader.Options.UseFont = true;
            this.colWydzial19.AppearanceHeader.Options.UseForeColor = true;
            this.colWydzial19.AppearanceHeader.Options.UseTextOptions = true;
            this.colWydzial19.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWydzial19.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial19.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial19.Caption = "Wydzial19";
            this.colWydzial19.FieldName = "Wydzial19";
            this.colWydzial19.MinWidth = 10;
            this.colWydzial19.Name = "colWydzial19";
            this.colWydzial19.OptionsColumn.AllowEdit = false;
            this.colWydzial19.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial19.OptionsColumn.AllowMove = false;
            this.colWydzial19.OptionsColumn.AllowSize = false;
            this.colWydzial19.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial19.OptionsColumn.FixedWidth = true;
            this.colWydzial19.OptionsColumn.ReadOnly = true;
            this.colWydzial19.Visible = true;
            this.colWydzial19.Width = 50;
            // 
            // colWydzial20
            // 
            this.colWydzial20.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial20.AppearanceCell.ForeColor = System.Drawing.SystemColors.MenuText;
            this.colWydzial20.AppearanceCell.Options.UseFont = true;
            this.colWydzial20.AppearanceCell.Options.UseForeColor = true;
            this.colWydzial20.AppearanceCell.Options.UseTextOptions = true;
            this.colWydzial20.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colWydzial20.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial20.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial20.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colWydzial20.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colWydzial20.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colWydzial20.AppearanceHeader.Options.UseBackColor = true;
            this.colWydzial20.AppearanceHeader.Options.UseFont = true;
            this.colWydzial20.AppearanceHeader.Options.UseForeColor = true;
            this.colWydzial20.AppearanceHeader.Options.UseTextOptions = true;
            this.colWydzial20.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWydzial20.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colWydzial20.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colWydzial20.Caption = "Wydzial20";
            this.colWydzial20.FieldName = "Wydzial20";
            this.colWydzial20.MinWidth = 10;
            this.colWydzial20.Name = "colWydzial20";
            this.colWydzial20.OptionsColumn.AllowEdit = false;
            this.colWydzial20.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial20.OptionsColumn.AllowMove = false;
            this.colWydzial20.OptionsColumn.AllowSize = false;
            this.colWydzial20.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial20.OptionsColumn.FixedWidth = true;
            this.colWydzial20.OptionsColumn.ReadOnly = true;
            this.colWydzial20.Visible = true;
            this.colWydzial20.Width = 50;
            // 
            // colWydzial21
            // 
            this.colWydzial21.Caption = "Wydzial21";
            this.colWydzial21.FieldName = "Wydzial21";
            this.colWydzial21.Name = "colWydzial21";
            this.colWydzial21.OptionsColumn.AllowEdit = false;
            this.colWydzial21.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial21.OptionsColumn.AllowMove = false;
            this.colWydzial21.OptionsColumn.AllowSize = false;
            this.colWydzial21.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial21.OptionsColumn.FixedWidth = true;
            this.colWydzial21.OptionsColumn.ReadOnly = true;
            this.colWydzial21.Visible = true;
            this.colWydzial21.Width = 50;
            // 
            // colWydzial22
            // 
            this.colWydzial22.Caption = "Wydzial22";
            this.colWydzial22.FieldName = "Wydzial22";
            this.colWydzial22.Name = "colWydzial22";
            this.colWydzial22.OptionsColumn.AllowEdit = false;
            this.colWydzial22.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial22.OptionsColumn.AllowMove = false;
            this.colWydzial22.OptionsColumn.AllowSize = false;
            this.colWydzial22.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial22.OptionsColumn.FixedWidth = true;
            this.colWydzial22.OptionsColumn.ReadOnly = true;
            this.colWydzial22.Visible = true;
            this.colWydzial22.Width = 50;
            // 
            // colWydzial23
            // 
            this.colWydzial23.Caption = "Wydzial23";
            this.colWydzial23.FieldName = "Wydzial23";
            this.colWydzial23.Name = "colWydzial23";
            this.colWydzial23.OptionsColumn.AllowEdit = false;
            this.colWydzial23.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial23.OptionsColumn.AllowMove = false;
            this.colWydzial23.OptionsColumn.AllowSize = false;
            this.colWydzial23.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial23.OptionsColumn.FixedWidth = true;
            this.colWydzial23.OptionsColumn.ReadOnly = true;
            this.colWydzial23.Visible = true;
            this.colWydzial23.Width = 50;
            // 
            // colWydzial24
            // 
            this.colWydzial24.Caption = "Wydzial24";
            this.colWydzial24.FieldName = "Wydzial24";
            this.colWydzial24.Name = "colWydzial24";
            this.colWydzial24.OptionsColumn.AllowEdit = false;
            this.colWydzial24.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial24.OptionsColumn.AllowMove = false;
            this.colWydzial24.OptionsColumn.AllowSize = false;
            this.colWydzial24.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial24.OptionsColumn.FixedWidth = true;
            this.colWydzial24.OptionsColumn.ReadOnly = true;
            this.colWydzial24.Visible = true;
            this.colWydzial24.Width = 50;
            // 
            // colWydzial25
            // 
            this.colWydzial25.Caption = "Wydzial25";
            this.colWydzial25.FieldName = "Wydzial25";
            this.colWydzial25.Name = "colWydzial25";
            this.colWydzial25.OptionsColumn.AllowEdit = false;
            this.colWydzial25.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial25.OptionsColumn.AllowMove = false;
            this.colWydzial25.OptionsColumn.AllowSize = false;
            this.colWydzial25.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial25.OptionsColumn.FixedWidth = true;
            this.colWydzial25.OptionsColumn.ReadOnly = true;
            this.colWydzial25.Visible = true;
            this.colWydzial25.Width = 50;
            // 
            // colWydzial26
            // 
            this.colWydzial26.Caption = "Wydzial26";
            this.colWydzial26.FieldName = "Wydzial26";
            this.colWydzial26.Name = "colWydzial26";
            this.colWydzial26.OptionsColumn.AllowEdit = false;
            this.colWydzial26.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial26.OptionsColumn.AllowMove = false;
            this.colWydzial26.OptionsColumn.AllowSize = false;
            this.colWydzial26.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial26.OptionsColumn.FixedWidth = true;
            this.colWydzial26.OptionsColumn.ReadOnly = true;
            this.colWydzial26.Visible = true;
            this.colWydzial26.Width = 50;
            // 
            // colWydzial27
            // 
            this.colWydzial27.Caption = "Wydzial27";
            this.colWydzial27.FieldName = "Wydzial27";
            this.colWydzial27.Name = "colWydzial27";
            this.colWydzial27.OptionsColumn.AllowEdit = false;
            this.colWydzial27.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial27.OptionsColumn.AllowMove = false;
            this.colWydzial27.OptionsColumn.AllowSize = false;
            this.colWydzial27.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial27.OptionsColumn.FixedWidth = true;
            this.colWydzial27.OptionsColumn.ReadOnly = true;
            this.colWydzial27.Visible = true;
            this.colWydzial27.Width = 50;
            // 
            // colWydzial28
            // 
            this.colWydzial28.Caption = "Wydzial28";
            this.colWydzial28.FieldName = "Wydzial28";
            this.colWydzial28.Name = "colWydzial28";
            this.colWydzial28.OptionsColumn.AllowEdit = false;
            this.colWydzial28.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial28.OptionsColumn.AllowMove = false;
            this.colWydzial28.OptionsColumn.AllowSize = false;
            this.colWydzial28.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial28.OptionsColumn.FixedWidth = true;
            this.colWydzial28.OptionsColumn.ReadOnly = true;
            this.colWydzial28.Visible = true;
            this.colWydzial28.Width = 50;
            // 
            // colWydzial29
            // 
            this.colWydzial29.Caption = "Wydzial29";
            this.colWydzial29.FieldName = "Wydzial29";
            this.colWydzial29.Name = "colWydzial29";
            this.colWydzial29.OptionsColumn.AllowEdit = false;
            this.colWydzial29.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial29.OptionsColumn.AllowMove = false;
            this.colWydzial29.OptionsColumn.AllowSize = false;
            this.colWydzial29.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial29.OptionsColumn.FixedWidth = true;
            this.colWydzial29.OptionsColumn.ReadOnly = true;
            this.colWydzial29.Visible = true;
            this.colWydzial29.Width = 50;
            // 
            // colWydzial30
            // 
            this.colWydzial30.Caption = "Wydzial30";
            this.colWydzial30.FieldName = "Wydzial30";
            this.colWydzial30.Name = "colWydzial30";
            this.colWydzial30.OptionsColumn.AllowEdit = false;
            this.colWydzial30.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial30.OptionsColumn.AllowMove = false;
            this.colWydzial30.OptionsColumn.AllowSize = false;
            this.colWydzial30.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial30.OptionsColumn.FixedWidth = true;
            this.colWydzial30.OptionsColumn.ReadOnly = true;
            this.colWydzial30.Visible = true;
            this.colWydzial30.Width = 50;
            // 
            // colWydzial31
            // 
            this.colWydzial31.Caption = "Wydzial31";
            this.colWydzial31.FieldName = "Wydzial31";
            this.colWydzial31.Name = "colWydzial31";
            this.colWydzial31.OptionsColumn.AllowEdit = false;
            this.colWydzial31.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial31.OptionsColumn.AllowMove = false;
            this.colWydzial31.OptionsColumn.AllowSize = false;
            this.colWydzial31.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial31.OptionsColumn.FixedWidth = true;
            this.colWydzial31.OptionsColumn.ReadOnly = true;
            this.colWydzial31.Visible = true;
            this.colWydzial31.Width = 50;
            // 
            // colWydzial32
            // 
            this.colWydzial32.Caption = "Wydzial32";
            this.colWydzial32.FieldName = "Wydzial32";
            this.colWydzial32.Name = "colWydzial32";
            this.colWydzial32.OptionsColumn.AllowEdit = false;
            this.colWydzial32.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial32.OptionsColumn.AllowMove = false;
            this.colWydzial32.OptionsColumn.AllowSize = false;
            this.colWydzial32.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial32.OptionsColumn.FixedWidth = true;
            this.colWydzial32.OptionsColumn.ReadOnly = true;
            this.colWydzial32.Visible = true;
            this.colWydzial32.Width = 50;
            // 
            // colWydzial33
            // 
            this.colWydzial33.Caption = "Wydzial33";
            this.colWydzial33.FieldName = "Wydzial33";
            this.colWydzial33.Name = "colWydzial33";
            this.colWydzial33.OptionsColumn.AllowEdit = false;
            this.colWydzial33.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial33.OptionsColumn.AllowMove = false;
            this.colWydzial33.OptionsColumn.AllowSize = false;
            this.colWydzial33.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial33.OptionsColumn.FixedWidth = true;
            this.colWydzial33.OptionsColumn.ReadOnly = true;
            this.colWydzial33.Visible = true;
            this.colWydzial33.Width = 50;
            // 
            // colWydzial34
            // 
            this.colWydzial34.Caption = "Wydzial34";
            this.colWydzial34.FieldName = "Wydzial34";
            this.colWydzial34.Name = "colWydzial34";
            this.colWydzial34.OptionsColumn.AllowEdit = false;
            this.colWydzial34.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial34.OptionsColumn.AllowMove = false;
            this.colWydzial34.OptionsColumn.AllowSize = false;
            this.colWydzial34.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial34.OptionsColumn.FixedWidth = true;
            this.colWydzial34.OptionsColumn.ReadOnly = true;
            this.colWydzial34.Visible = true;
            this.colWydzial34.Width = 50;
            // 
            // colWydzial41
            // 
            this.colWydzial41.Caption = "Wydzial41";
            this.colWydzial41.FieldName = "Wydzial41";
            this.colWydzial41.Name = "colWydzial41";
            this.colWydzial41.OptionsColumn.AllowEdit = false;
            this.colWydzial41.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial41.OptionsColumn.AllowMove = false;
            this.colWydzial41.OptionsColumn.AllowSize = false;
            this.colWydzial41.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial41.OptionsColumn.FixedWidth = true;
            this.colWydzial41.OptionsColumn.ReadOnly = true;
            this.colWydzial41.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial41.OptionsFilter.AllowFilter = false;
            this.colWydzial41.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial41.Visible = true;
            this.colWydzial41.Width = 50;
            // 
            // colWydzial35
            // 
            this.colWydzial35.Caption = "Wydzial35";
            this.colWydzial35.FieldName = "Wydzial35";
            this.colWydzial35.Name = "colWydzial35";
            this.colWydzial35.OptionsColumn.AllowEdit = false;
            this.colWydzial35.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial35.OptionsColumn.AllowMove = false;
            this.colWydzial35.OptionsColumn.AllowSize = false;
            this.colWydzial35.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial35.OptionsColumn.FixedWidth = true;
            this.colWydzial35.OptionsColumn.ReadOnly = true;
            this.colWydzial35.Visible = true;
            this.colWydzial35.Width = 50;
            // 
            // colWydzial36
            // 
            this.colWydzial36.Caption = "Wydzial36";
            this.colWydzial36.FieldName = "Wydzial36";
            this.colWydzial36.Name = "colWydzial36";
            this.colWydzial36.OptionsColumn.AllowEdit = false;
            this.colWydzial36.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial36.OptionsColumn.AllowMove = false;
            this.colWydzial36.OptionsColumn.AllowSize = false;
            this.colWydzial36.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial36.OptionsColumn.FixedWidth = true;
            this.colWydzial36.OptionsColumn.ReadOnly = true;
            this.colWydzial36.Visible = true;
            this.colWydzial36.Width = 50;
            // 
            // colWydzial37
            // 
            this.colWydzial37.Caption = "Wydzial37";
            this.colWydzial37.FieldName = "Wydzial37";
            this.colWydzial37.Name = "colWydzial37";
            this.colWydzial37.OptionsColumn.AllowEdit = false;
            this.colWydzial37.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial37.OptionsColumn.AllowMove = false;
            this.colWydzial37.OptionsColumn.AllowSize = false;
            this.colWydzial37.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial37.OptionsColumn.FixedWidth = true;
            this.colWydzial37.OptionsColumn.ReadOnly = true;
            this.colWydzial37.Visible = true;
            this.colWydzial37.Width = 50;
            // 
            // colWydzial38
            // 
            this.colWydzial38.Caption = "Wydzial38";
            this.colWydzial38.FieldName = "Wydzial38";
            this.colWydzial38.Name = "colWydzial38";
            this.colWydzial38.OptionsColumn.AllowEdit = false;
            this.colWydzial38.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial38.OptionsColumn.AllowMove = false;
            this.colWydzial38.OptionsColumn.AllowSize = false;
            this.colWydzial38.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial38.OptionsColumn.FixedWidth = true;
            this.colWydzial38.OptionsColumn.ReadOnly = true;
            this.colWydzial38.Visible = true;
            this.colWydzial38.Width = 50;
            // 
            // colWydzial39
            // 
            this.colWydzial39.Caption = "Wydzial39";
            this.colWydzial39.FieldName = "Wydzial39";
            this.colWydzial39.Name = "colWydzial39";
            this.colWydzial39.OptionsColumn.AllowEdit = false;
            this.colWydzial39.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial39.OptionsColumn.AllowMove = false;
            this.colWydzial39.OptionsColumn.AllowSize = false;
            this.colWydzial39.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial39.OptionsColumn.FixedWidth = true;
            this.colWydzial39.OptionsColumn.ReadOnly = true;
            this.colWydzial39.Visible = true;
            this.colWydzial39.Width = 50;
            // 
            // colWydzial40
            // 
            this.colWydzial40.Caption = "Wydzial40";
            this.colWydzial40.FieldName = "Wydzial40";
            this.colWydzial40.Name = "colWydzial40";
            this.colWydzial40.OptionsColumn.AllowEdit = false;
            this.colWydzial40.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial40.OptionsColumn.AllowMove = false;
            this.colWydzial40.OptionsColumn.AllowSize = false;
            this.colWydzial40.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial40.OptionsColumn.FixedWidth = true;
            this.colWydzial40.OptionsColumn.ReadOnly = true;
            this.colWydzial40.Visible = true;
            this.colWydzial40.Width = 50;
            // 
            // colWydzial42
            // 
            this.colWydzial42.Caption = "Wydzial42";
            this.colWydzial42.FieldName = "Wydzial42";
        }
    }
}
