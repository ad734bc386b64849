namespace Alrizo
{
    partial class Zlecenia
    {
        private void InitializeComponentPart4()
        {
            this.colWydzial42.Name = "colWydzial42";
            this.colWydzial42.OptionsColumn.AllowEdit = false;
            this.colWydzial42.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial42.OptionsColumn.AllowMove = false;
            this.colWydzial42.OptionsColumn.AllowSize = false;
            this.colWydzial42.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial42.OptionsColumn.FixedWidth = true;
            this.colWydzial42.OptionsColumn.ReadOnly = true;
            this.colWydzial42.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial42.OptionsFilter.AllowFilter = false;
            this.colWydzial42.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial42.Visible = true;
            this.colWydzial42.Width = 50;
            // 
            // colWydzial43
            // 
            this.colWydzial43.Caption = "Wydzial43";
            this.colWydzial43.FieldName = "Wydzial43";
            this.colWydzial43.Name = "colWydzial43";
            this.colWydzial43.OptionsColumn.AllowEdit = false;
            this.colWydzial43.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial43.OptionsColumn.AllowMove = false;
            this.colWydzial43.OptionsColumn.AllowSize = false;
            this.colWydzial43.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial43.OptionsColumn.FixedWidth = true;
            this.colWydzial43.OptionsColumn.ReadOnly = true;
            this.colWydzial43.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial43.OptionsFilter.AllowFilter = false;
            this.colWydzial43.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial43.Visible = true;
            this.colWydzial43.Width = 50;
            // 
            // colWydzial44
            // 
            this.colWydzial44.Caption = "Wydzial44";
            this.colWydzial44.FieldName = "Wydzial44";
            this.colWydzial44.Name = "colWydzial44";
            this.colWydzial44.OptionsColumn.AllowEdit = false;
            this.colWydzial44.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial44.OptionsColumn.AllowMove = false;
            this.colWydzial44.OptionsColumn.AllowSize = false;
            this.colWydzial44.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial44.OptionsColumn.FixedWidth = true;
            this.colWydzial44.OptionsColumn.ReadOnly = true;
            this.colWydzial44.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial44.OptionsFilter.AllowFilter = false;
            this.colWydzial44.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial44.Visible = true;
            this.colWydzial44.Width = 50;
            // 
            // colWydzial45
            // 
            this.colWydzial45.Caption = "Wydzial45";
            this.colWydzial45.FieldName = "Wydzial45";
            this.colWydzial45.Name = "colWydzial45";
            this.colWydzial45.OptionsColumn.AllowEdit = false;
            this.colWydzial45.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial45.OptionsColumn.AllowMove = false;
            this.colWydzial45.OptionsColumn.AllowSize = false;
            this.colWydzial45.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial45.OptionsColumn.FixedWidth = true;
            this.colWydzial45.OptionsColumn.ReadOnly = true;
            this.colWydzial45.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial45.OptionsFilter.AllowFilter = false;
            this.colWydzial45.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial45.Visible = true;
            this.colWydzial45.Width = 50;
            // 
            // colWydzial46
            // 
            this.colWydzial46.Caption = "Wydzial46";
            this.colWydzial46.FieldName = "Wydzial46";
            this.colWydzial46.Name = "colWydzial46";
            this.colWydzial46.OptionsColumn.AllowEdit = false;
            this.colWydzial46.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial46.OptionsColumn.AllowMove = false;
            this.colWydzial46.OptionsColumn.AllowSize = false;
            this.colWydzial46.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial46.OptionsColumn.FixedWidth = true;
            this.colWydzial46.OptionsColumn.ReadOnly = true;
            this.colWydzial46.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial46.OptionsFilter.AllowFilter = false;
            this.colWydzial46.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial46.Visible = true;
            this.colWydzial46.Width = 50;
            // 
            // colWydzial47
            // 
            this.colWydzial47.Caption = "Wydzial47";
            this.colWydzial47.FieldName = "Wydzial47";
            this.colWydzial47.Name = "colWydzial47";
            this.colWydzial47.OptionsColumn.AllowEdit = false;
            this.colWydzial47.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial47.OptionsColumn.AllowMove = false;
            this.colWydzial47.OptionsColumn.AllowSize = false;
            this.colWydzial47.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial47.OptionsColumn.FixedWidth = true;
            this.colWydzial47.OptionsColumn.ReadOnly = true;
            this.colWydzial47.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial47.OptionsFilter.AllowFilter = false;
            this.colWydzial47.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial47.Visible = true;
            this.colWydzial47.Width = 50;
            // 
            // colWydzial48
            // 
            this.colWydzial48.Caption = "Wydzial48";
            this.colWydzial48.FieldName = "Wydzial48";
            this.colWydzial48.Name = "colWydzial48";
            this.colWydzial48.OptionsColumn.AllowEdit = false;
            this.colWydzial48.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial48.OptionsColumn.AllowMove = false;
            this.colWydzial48.OptionsColumn.AllowSize = false;
            this.colWydzial48.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial48.OptionsColumn.FixedWidth = true;
            this.colWydzial48.OptionsColumn.ReadOnly = true;
            this.colWydzial48.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial48.OptionsFilter.AllowFilter = false;
            this.colWydzial48.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial48.Visible = true;
            this.colWydzial48.Width = 50;
            // 
            // colWydzial49
            // 
            this.colWydzial49.Caption = "Wydzial49";
            this.colWydzial49.FieldName = "Wydzial49";
            this.colWydzial49.Name = "colWydzial49";
            this.colWydzial49.OptionsColumn.AllowEdit = false;
            this.colWydzial49.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial49.OptionsColumn.AllowMove = false;
            this.colWydzial49.OptionsColumn.AllowSize = false;
            this.colWydzial49.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial49.OptionsColumn.FixedWidth = true;
            this.colWydzial49.OptionsColumn.ReadOnly = true;
            this.colWydzial49.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial49.OptionsFilter.AllowFilter = false;
            this.colWydzial49.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial49.Visible = true;
            this.colWydzial49.Width = 50;
            // 
            // colWydzial50
            // 
            this.colWydzial50.Caption = "Wydzial50";
            this.colWydzial50.FieldName = "Wydzial50";
            this.colWydzial50.Name = "colWydzial50";
            this.colWydzial50.OptionsColumn.AllowEdit = false;
            this.colWydzial50.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial50.OptionsColumn.AllowMove = false;
            this.colWydzial50.OptionsColumn.AllowSize = false;
            this.colWydzial50.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial50.OptionsColumn.FixedWidth = true;
            this.colWydzial50.OptionsColumn.ReadOnly = true;
            this.colWydzial50.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial50.OptionsFilter.AllowFilter = false;
            this.colWydzial50.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial50.Visible = true;
            this.colWydzial50.Width = 50;
            // 
            // colWydzial51
            // 
            this.colWydzial51.Caption = "Wydzial51";
            this.colWydzial51.FieldName = "Wydzial51";
            this.colWydzial51.Name = "colWydzial51";
            this.colWydzial51.OptionsColumn.AllowEdit = false;
            this.colWydzial51.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial51.OptionsColumn.AllowMove = false;
            this.colWydzial51.OptionsColumn.AllowSize = false;
            this.colWydzial51.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial51.OptionsColumn.FixedWidth = true;
            this.colWydzial51.OptionsColumn.ReadOnly = true;
            this.colWydzial51.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial51.OptionsFilter.AllowFilter = false;
            this.colWydzial51.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial51.Visible = true;
            this.colWydzial51.Width = 50;
            // 
            // colWydzial52
            // 
            this.colWydzial52.Caption = "Wydzial52";
            this.colWydzial52.FieldName = "Wydzial52";
            this.colWydzial52.Name = "colWydzial52";
            this.colWydzial52.OptionsColumn.AllowEdit = false;
            this.colWydzial52.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial52.OptionsColumn.AllowMove = false;
            this.colWydzial52.OptionsColumn.AllowSize = false;
            this.colWydzial52.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial52.OptionsColumn.FixedWidth = true;
            this.colWydzial52.OptionsColumn.ReadOnly = true;
            this.colWydzial52.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial52.OptionsFilter.AllowFilter = false;
            this.colWydzial52.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial52.Visible = true;
            this.colWydzial52.Width = 50;
            // 
            // colWydzial53
            // 
            this.colWydzial53.Caption = "Wydzial53";
            this.colWydzial53.FieldName = "Wydzial53";
            this.colWydzial53.Name = "colWydzial53";
            this.colWydzial53.OptionsColumn.AllowEdit = false;
            this.colWydzial53.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial53.OptionsColumn.AllowMove = false;
            this.colWydzial53.OptionsColumn.AllowSize = false;
            this.colWydzial53.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial53.OptionsColumn.FixedWidth = true;
            this.colWydzial53.OptionsColumn.ReadOnly = true;
            this.colWydzial53.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial53.OptionsFilter.AllowFilter = false;
            this.colWydzial53.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial53.Visible = true;
            this.colWydzial53.Width = 50;
            // 
            // colWydzial54
            // 
            this.colWydzial54.Caption = "Wydzial54";
            this.colWydzial54.FieldName = "Wydzial54";
            this.colWydzial54.Name = "colWydzial54";
            this.colWydzial54.OptionsColumn.AllowEdit = false;
            this.colWydzial54.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial54.OptionsColumn.AllowMove = false;
            this.colWydzial54.OptionsColumn.AllowSize = false;
            this.colWydzial54.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial54.OptionsColumn.FixedWidth = true;
            this.colWydzial54.OptionsColumn.ReadOnly = true;
            this.colWydzial54.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial54.OptionsFilter.AllowFilter = false;
            this.colWydzial54.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial54.Visible = true;
            this.colWydzial54.Width = 50;
            // 
            // colWydzial55
            // 
            this.colWydzial55.Caption = "Wydzial55";
            this.colWydzial55.FieldName = "Wydzial55";
            this.colWydzial55.Name = "colWydzial55";
            this.colWydzial55.OptionsColumn.AllowEdit = false;
            this.colWydzial55.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial55.OptionsColumn.AllowMove = false;
            this.colWydzial55.OptionsColumn.AllowSize = false;
            this.colWydzial55.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial55.OptionsColumn.FixedWidth = true;
            this.colWydzial55.OptionsColumn.ReadOnly = true;
            this.colWydzial55.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial55.OptionsFilter.AllowFilter = false;
            this.colWydzial55.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial55.Visible = true;
            this.colWydzial55.Width = 50;
            // 
            // colWydzial56
            // 
            this.colWydzial56.Caption = "Wydzial56";
            this.colWydzial56.FieldName = "Wydzial56";
            this.colWydzial56.Name = "colWydzial56";
            this.colWydzial56.OptionsColumn.AllowEdit = false;
            this.colWydzial56.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial56.OptionsColumn.AllowMove = false;
            this.colWydzial56.OptionsColumn.AllowSize = false;
            this.colWydzial56.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial56.OptionsColumn.FixedWidth = true;
            this.colWydzial56.OptionsColumn.ReadOnly = true;
            this.colWydzial56.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial56.OptionsFilter.AllowFilter = false;
            this.colWydzial56.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial56.Visible = true;
            this.colWydzial56.Width = 50;
            // 
            // colWydzial57
            // 
            this.colWydzial57.Caption = "Wydzial57";
            this.colWydzial57.FieldName = "Wydzial57";
            this.colWydzial57.Name = "colWydzial57";
            this.colWydzial57.OptionsColumn.AllowEdit = false;
            this.colWydzial57.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial57.OptionsColumn.AllowMove = false;
            this.colWydzial57.OptionsColumn.AllowSize = false;
            this.colWydzial57.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial57.OptionsColumn.FixedWidth = true;
            this.colWydzial57.OptionsColumn.ReadOnly = true;
            this.colWydzial57.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial57.OptionsFilter.AllowFilter = false;
            this.colWydzial57.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial57.Visible = true;
            this.colWydzial57.Width = 50;
            // 
            // colWydzial58
            // 
            this.colWydzial58.Caption = "Wydzial58";
            this.colWydzial58.FieldName = "Wydzial58";
            this.colWydzial58.Name = "colWydzial58";
            this.colWydzial58.OptionsColumn.AllowEdit = false;
            this.colWydzial58.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial58.OptionsColumn.AllowMove = false;
            this.colWydzial58.OptionsColumn.AllowSize = false;
            this.colWydzial58.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial58.OptionsColumn.FixedWidth = true;
            this.colWydzial58.OptionsColumn.ReadOnly = true;
            this.colWydzial58.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial58.OptionsFilter.AllowFilter = false;
            this.colWydzial58.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial58.Visible = true;
            this.colWydzial58.Width = 50;
            // 
            // colWydzial59
            // 
            this.colWydzial59.Caption = "Wydzial59";
            this.colWydzial59.FieldName = "Wydzial59";
            this.colWydzial59.Name = "colWydzial59";
            this.colWydzial59.OptionsColumn.AllowEdit = false;
            this.colWydzial59.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial59.OptionsColumn.AllowMove = false;
            this.colWydzial59.OptionsColumn.AllowSize = false;
            this.colWydzial59.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial59.OptionsColumn.FixedWidth = true;
            this.colWydzial59.OptionsColumn.ReadOnly = true;
            this.colWydzial59.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial59.OptionsFilter.AllowFilter = false;
            this.colWydzial59.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial59.Visible = true;
            this.colWydzial59.Width = 50;
            // 
            // colWydzial60
            // 
            this.colWydzial60.Caption = "Wydzial60";
            this.colWydzial60.FieldName = "Wydzial60";
            this.colWydzial60.Name = "colWydzial60";
            this.colWydzial60.OptionsColumn.AllowEdit = false;
            this.colWydzial60.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial60.OptionsColumn.AllowMove = false;
            this.colWydzial60.OptionsColumn.AllowSize = false;
            this.colWydzial60.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial60.OptionsColumn.FixedWidth = true;
            this.colWydzial60.OptionsColumn.ReadOnly = true;
            this.colWydzial60.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial60.OptionsFilter.AllowFilter = false;
            this.colWydzial60.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial60.Visible = true;
            this.colWydzial60.Width = 50;
            // 
            // colWydzial61
            // 
            this.colWydzial61.Caption = "Wydzial61";
            this.colWydzial61.FieldName = "Wydzial61";
            this.colWydzial61.Name = "colWydzial61";
            this.colWydzial61.OptionsColumn.AllowEdit = false;
            this.colWydzial61.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial61.OptionsColumn.AllowMove = false;
            this.colWydzial61.OptionsColumn.AllowSize = false;
            this.colWydzial61.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial61.OptionsColumn.FixedWidth = true;
            this.colWydzial61.OptionsColumn.ReadOnly = true;
            this.colWydzial61.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial61.OptionsFilter.AllowFilter = false;
            this.colWydzial61.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial61.Visible = true;
            this.colWydzial61.Width = 50;
            // 
            // colWydzial62
            // 
            this.colWydzial62.Caption = "Wydzial62";
            this.colWydzial62.FieldName = "Wydzial62";
            this.colWydzial62.Name = "colWydzial62";
            this.colWydzial62.OptionsColumn.AllowEdit = false;
            this.colWydzial62.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial62.OptionsColumn.AllowMove = false;
            this.colWydzial62.OptionsColumn.AllowSize = false;
            this.colWydzial62.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial62.OptionsColumn.FixedWidth = true;
            this.colWydzial62.OptionsColumn.ReadOnly = true;
            this.colWydzial62.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial62.OptionsFilter.AllowFilter = false;
            this.colWydzial62.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial62.Visible = true;
            this.colWydzial62.Width = 50;
            // 
            // colWydzial63
            // 
            this.colWydzial63.Caption = "Wydzial63";
            this.colWydzial63.FieldName = "Wydzial63";
            this.colWydzial63.Name = "colWydzial63";
            this.colWydzial63.OptionsColumn.AllowEdit = false;
            this.colWydzial63.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial63.OptionsColumn.AllowMove = false;
            this.colWydzial63.OptionsColumn.AllowSize = false;
            this.colWydzial63.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial63.OptionsColumn.FixedWidth = true;
            this.colWydzial63.OptionsColumn.ReadOnly = true;
            this.colWydzial63.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial63.OptionsFilter.AllowFilter = false;
            this.colWydzial63.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial63.Visible = true;
            this.colWydzial63.Width = 50;
            // 
            // colWydzial64
            // 
            this.colWydzial64.Caption = "Wydzial64";
            this.colWydzial64.FieldName = "Wydzial64";
            this.colWydzial64.Name = "colWydzial64";
            this.colWydzial64.OptionsColumn.AllowEdit = false;
            this.colWydzial64.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial64.OptionsColumn.AllowMove = false;
            this.colWydzial64.OptionsColumn.AllowSize = false;
            this.colWydzial64.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial64.OptionsColumn.FixedWidth = true;
            this.colWydzial64.OptionsColumn.ReadOnly = true;
            this.colWydzial64.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial64.OptionsFilter.AllowFilter = false;
            this.colWydzial64.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial64.Visible = true;
            this.colWydzial64.Width = 50;
            // 
            // colWydzial65
            // 
            this.colWydzial65.Caption = "Wydzial65";
            this.colWydzial65.FieldName = "Wydzial65";
            this.colWydzial65.Name = "colWydzial65";
            this.colWydzial65.OptionsColumn.AllowEdit = false;
            this.colWydzial65.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial65.OptionsColumn.AllowMove = false;
            this.colWydzial65.OptionsColumn.AllowSize = false;
            this.colWydzial65.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial65.OptionsColumn.FixedWidth = true;
            this.colWydzial65.OptionsColumn.ReadOnly = true;
            this.colWydzial65.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial65.OptionsFilter.AllowFilter = false;
            this.colWydzial65.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial65.Visible = true;
            this.colWydzial65.Width = 50;
            // 
            // colWydzial66
            // 
            this.colWydzial66.Caption = "Wydzial66";
            this.colWydzial66.FieldName = "Wydzial66";
            this.colWydzial66.Name = "colWydzial66";
            this.colWydzial66.OptionsColumn.AllowEdit = false;
            this.colWydzial66.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial66.OptionsColumn.AllowMove = false;
            this.colWydzial66.OptionsColumn.AllowSize = false;
            this.colWydzial66.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial66.OptionsColumn.FixedWidth = true;
            this.colWydzial66.OptionsColumn.ReadOnly = true;
            this.colWydzial66.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial66.OptionsFilter.AllowFilter = false;
            this.colWydzial66.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial66.Visible = true;
            this.colWydzial66.Width = 50;
            // 
            // colWydzial67
            // 
            this.colWydzial67.Caption = "Wydzial67";
            this.colWydzial67.FieldName = "Wydzial67";
            this.colWydzial67.Name = "colWydzial67";
            this.colWydzial67.OptionsColumn.AllowEdit = false;
            this.colWydzial67.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial67.OptionsColumn.AllowMove = false;
            this.colWydzial67.OptionsColumn.AllowSize = false;
            this.colWydzial67.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial67.OptionsColumn.FixedWidth = true;
            this.colWydzial67.OptionsColumn.ReadOnly = true;
            this.colWydzial67.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial67.OptionsFilter.AllowFilter = false;
            this.colWydzial67.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial67.Visible = true;
            this.colWydzial67.Width = 50;
            // 
            // colWydzial68
            // 
            this.colWydzial68.Caption = "Wydzial68";
            this.colWydzial68.FieldName = "Wydzial68";
            this.colWydzial68.Name = "colWydzial68";
            this.colWydzial68.OptionsColumn.AllowEdit = false;
            this.colWydzial68.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial68.OptionsColumn.AllowMove = false;
            this.colWydzial68.OptionsColumn.AllowSize = false;
            this.colWydzial68.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial68.OptionsColumn.FixedWidth = true;
            this.colWydzial68.OptionsColumn.ReadOnly = true;
            this.colWydzial68.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial68.OptionsFilter.AllowFilter = false;
            this.colWydzial68.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial68.Visible = true;
            this.colWydzial68.Width = 50;
            // 
            // colWydzial69
            // 
            this.colWydzial69.Caption = "Wydzial69";
            this.colWydzial69.FieldName = "Wydzial69";
            this.colWydzial69.Name = "colWydzial69";
            this.colWydzial69.OptionsColumn.AllowEdit = false;
            this.colWydzial69.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial69.OptionsColumn.AllowMove = false;
            this.colWydzial69.OptionsColumn.AllowSize = false;
            this.colWydzial69.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial69.OptionsColumn.FixedWidth = true;
            this.colWydzial69.OptionsColumn.ReadOnly = true;
            this.colWydzial69.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial69.OptionsFilter.AllowFilter = false;
            this.colWydzial69.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial69.Visible = true;
            this.colWydzial69.Width = 50;
            // 
            // colWydzial70
            // 
            this.colWydzial70.Caption = "Wydzial70";
            this.colWydzial70.FieldName = "Wydzial70";
            this.colWydzial70.Name = "colWydzial70";
            this.colWydzial70.OptionsColumn.AllowEdit = false;
            this.colWydzial70.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial70.OptionsColumn.AllowMove = false;
            this.colWydzial70.OptionsColumn.AllowSize = false;
            this.colWydzial70.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial70.OptionsColumn.FixedWidth = true;
            this.colWydzial70.OptionsColumn.ReadOnly = true;
            this.colWydzial70.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial70.OptionsFilter.AllowFilter = false;
            this.colWydzial70.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial70.Visible = true;
            this.colWydzial70.Width = 50;
            // 
            // colWydzial71
            // 
            this.colWydzial71.Caption = "Wydzial71";
            this.colWydzial71.FieldName = "Wydzial71";
            this.colWydzial71.Name = "colWydzial71";
            this.colWydzial71.OptionsColumn.AllowEdit = false;
            this.colWydzial71.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial71.OptionsColumn.AllowMove = false;
            this.colWydzial71.OptionsColumn.AllowSize = false;
            this.colWydzial71.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial71.OptionsColumn.FixedWidth = true;
            this.colWydzial71.OptionsColumn.ReadOnly = true;
            this.colWydzial71.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial71.OptionsFilter.AllowFilter = false;
            this.colWydzial71.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial71.Visible = true;
            this.colWydzial71.Width = 50;
            // 
            // colWydzial72
            // 
            this.colWydzial72.Caption = "Wydzial72";
            this.colWydzial72.FieldName = "Wydzial72";
            this.colWydzial72.Name = "colWydzial72";
            this.colWydzial72.OptionsColumn.AllowEdit = false;
            this.colWydzial72.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial72.OptionsColumn.AllowMove = false;
            this.colWydzial72.OptionsColumn.AllowSize = false;
            this.colWydzial72.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial72.OptionsColumn.FixedWidth = true;
            this.colWydzial72.OptionsColumn.ReadOnly = true;
            this.colWydzial72.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial72.OptionsFilter.AllowFilter = false;
            this.colWydzial72.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial72.Visible = true;
            this.colWydzial72.Width = 50;
            // 
            // colWydzial73
            // 
            this.colWydzial73.Caption = "Wydzial73";
            this.colWydzial73.FieldName = "Wydzial73";
            this.colWydzial73.Name = "colWydzial73";
            this.colWydzial73.OptionsColumn.AllowEdit = false;
            this.colWydzial73.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial73.OptionsColumn.AllowMove = false;
            this.colWydzial73.OptionsColumn.AllowSize = false;
            this.colWydzial73.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial73.OptionsColumn.FixedWidth = true;
            this.colWydzial73.OptionsColumn.ReadOnly = true;
            this.colWydzial73.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial73.OptionsFilter.AllowFilter = false;
            this.colWydzial73.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial73.Visible = true;
            this.colWydzial73.Width = 50;
            // 
            // colWydzial74
            // 
            this.colWydzial74.Caption = "Wydzial74";
            this.colWydzial74.FieldName = "Wydzial74";
            this.colWydzial74.Name = "colWydzial74";
            this.colWydzial74.OptionsColumn.AllowEdit = false;
            this.colWydzial74.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial74.OptionsColumn.AllowMove = false;
            this.colWydzial74.OptionsColumn.AllowSize = false;
            this.colWydzial74.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial74.OptionsColumn.FixedWidth = true;
            this.colWydzial74.OptionsColumn.ReadOnly = true;
            this.colWydzial74.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial74.OptionsFilter.AllowFilter = false;
            this.colWydzial74.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial74.Visible = true;
            this.colWydzial74.Width = 50;
            // 
            // colWydzial75
            // 
            this.colWydzial75.Caption = "Wydzial75";
            this.colWydzial75.FieldName = "Wydzial75";
            this.colWydzial75.Name = "colWydzial75";
            this.colWydzial75.OptionsColumn.AllowEdit = false;
            this.colWydzial75.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial75.OptionsColumn.AllowMove = false;
            this.colWydzial75.OptionsColumn.AllowSize = false;
            this.colWydzial75.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial75.OptionsColumn.FixedWidth = true;
            this.colWydzial75.OptionsColumn.ReadOnly = true;
            this.colWydzial75.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial75.OptionsFilter.AllowFilter = false;
            this.colWydzial75.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial75.Visible = true;
            this.colWydzial75.Width = 50;
            // 
            // colWydzial76
            // 
            this.colWydzial76.Caption = "Wydzial76";
            this.colWydzial76.FieldName = "Wydzial76";
            this.colWydzial76.Name = "colWydzial76";
            this.colWydzial76.OptionsColumn.AllowEdit = false;
            this.colWydzial76.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial76.OptionsColumn.AllowMove = false;
            this.colWydzial76.OptionsColumn.AllowSize = false;
            this.colWydzial76.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial76.OptionsColumn.FixedWidth = true;
            this.colWydzial76.OptionsColumn.ReadOnly = true;
            this.colWydzial76.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial76.OptionsFilter.AllowFilter = false;
            this.colWydzial76.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial76.Visible = true;
            this.colWydzial76.Width = 50;
            // 
            // colWydzial77
            // 
            this.colWydzial77.Caption = "Wydzial77";
            this.colWydzial77.FieldName = "Wydzial77";
            this.colWydzial77.Name = "colWydzial77";
            this.colWydzial77.OptionsColumn.AllowEdit = false;
            this.colWydzial77.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial77.OptionsColumn.AllowMove = false;
            this.colWydzial77.OptionsColumn.AllowSize = false;
            this.colWydzial77.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial77.OptionsColumn.FixedWidth = true;
            this.colWydzial77.OptionsColumn.ReadOnly = true;
            this.colWydzial77.OptionsFilter.AllowAutoFilter = false;
            this.colWydzial77.OptionsFilter.AllowFilter = false;
            this.colWydzial77.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colWydzial77.Visible = true;
            this.colWydzial77.Width = 50;
            // 
            // colWydzial78
            // 
            this.colWydzial78.Caption = "Wydzial78";
            this.colWydzial78.FieldName = "Wydzial78";
            this.colWydzial78.Name = "colWydzial78";
            this.colWydzial78.OptionsColumn.AllowEdit = false;
            this.colWydzial78.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colWydzial78.OptionsColumn.AllowMove = false;
            this.colWydzial78.OptionsColumn.AllowSize = false;
            this.colWydzial78.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWydzial78.OptionsColumn.FixedWidth = true;
        }
    }
}
