using System;
using System.Drawing;
using DevExpress.Utils;

namespace Alrizo
{	
	
	public partial class Zlecenia : DevExpress.XtraEditors.XtraForm
    { 
		
        /// <summary>Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody w edytorze kodu.</summary>
        private void InitializeComponentPart5() {
			//
			// colWydzial78
			//
			this.colWydzial78.OptionsColumn.ReadOnly = true;
			this.colWydzial78.OptionsFilter.AllowAutoFilter = false;
			this.colWydzial78.OptionsFilter.AllowFilter = false;
			this.colWydzial78.OptionsFilter.ImmediateUpdateAutoFilter = false;
			this.colWydzial78.Visible = true;
			this.colWydzial78.Width = 50;
			//
			// colWydzial79
			//
			this.colWydzial79.Caption = "Wydzial79";
			this.colWydzial79.FieldName = "Wydzial79";
			this.colWydzial79.Name = "colWydzial79";
			this.colWydzial79.OptionsColumn.AllowEdit = false;
			this.colWydzial79.OptionsColumn.AllowGroup = DefaultBoolean.False;
			this.colWydzial79.OptionsColumn.AllowMove = false;
			this.colWydzial79.OptionsColumn.AllowSize = false;
			this.colWydzial79.OptionsColumn.AllowSort = DefaultBoolean.True;
			this.colWydzial79.OptionsColumn.FixedWidth = true;
			this.colWydzial79.OptionsColumn.ReadOnly = true;
			this.colWydzial79.OptionsFilter.AllowAutoFilter = false;
			this.colWydzial79.OptionsFilter.AllowFilter = false;
			this.colWydzial79.OptionsFilter.ImmediateUpdateAutoFilter = false;
			this.colWydzial79.Visible = true;
			this.colWydzial79.Width = 50;
			//
			// colWydzial80
			//
			this.colWydzial80.Caption = "Wydzial80";
			this.colWydzial80.FieldName = "Wydzial80";
			this.colWydzial80.Name = "colWydzial80";
			this.colWydzial80.OptionsColumn.AllowEdit = false;
			this.colWydzial80.OptionsColumn.AllowGroup = DefaultBoolean.False;
			this.colWydzial80.OptionsColumn.AllowMove = false;
			this.colWydzial80.OptionsColumn.AllowSize = false;
			this.colWydzial80.OptionsColumn.AllowSort = DefaultBoolean.True;
			this.colWydzial80.OptionsColumn.FixedWidth = true;
			this.colWydzial80.OptionsColumn.ReadOnly = true;
			this.colWydzial80.OptionsFilter.AllowAutoFilter = false;
			this.colWydzial80.OptionsFilter.AllowFilter = false;
			this.colWydzial80.OptionsFilter.ImmediateUpdateAutoFilter = false;
			this.colWydzial80.Visible = true;
			this.colWydzial80.Width = 50;
			//
			// colGrupaCenowaOpis
			//
			this.colGrupaCenowaOpis.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colGrupaCenowaOpis.AppearanceCell.Options.UseFont = true;
			this.colGrupaCenowaOpis.AppearanceCell.Options.UseTextOptions = true;
			this.colGrupaCenowaOpis.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colGrupaCenowaOpis.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colGrupaCenowaOpis.AppearanceHeader.BackColor = SystemColors.Control;
			this.colGrupaCenowaOpis.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colGrupaCenowaOpis.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colGrupaCenowaOpis.AppearanceHeader.Options.UseBackColor = true;
			this.colGrupaCenowaOpis.AppearanceHeader.Options.UseFont = true;
			this.colGrupaCenowaOpis.AppearanceHeader.Options.UseForeColor = true;
			this.colGrupaCenowaOpis.AppearanceHeader.Options.UseTextOptions = true;
			this.colGrupaCenowaOpis.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colGrupaCenowaOpis.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colGrupaCenowaOpis.Caption = "GrupaCenowa.Opis";
			this.colGrupaCenowaOpis.FieldName = "GrupaCenowa_Opis";
			this.colGrupaCenowaOpis.Name = "colGrupaCenowaOpis";
			this.colGrupaCenowaOpis.OptionsColumn.AllowEdit = false;
			this.colGrupaCenowaOpis.OptionsColumn.ReadOnly = true;
			//
			// colProduktGlownyProduktNazwa
			//
			this.colProduktGlownyProduktNazwa.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colProduktGlownyProduktNazwa.AppearanceCell.Options.UseFont = true;
			this.colProduktGlownyProduktNazwa.AppearanceCell.Options.UseTextOptions = true;
			this.colProduktGlownyProduktNazwa.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colProduktGlownyProduktNazwa.AppearanceHeader.BackColor = SystemColors.Control;
			this.colProduktGlownyProduktNazwa.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colProduktGlownyProduktNazwa.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colProduktGlownyProduktNazwa.AppearanceHeader.Options.UseBackColor = true;
			this.colProduktGlownyProduktNazwa.AppearanceHeader.Options.UseFont = true;
			this.colProduktGlownyProduktNazwa.AppearanceHeader.Options.UseForeColor = true;
			this.colProduktGlownyProduktNazwa.AppearanceHeader.Options.UseTextOptions = true;
			this.colProduktGlownyProduktNazwa.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colProduktGlownyProduktNazwa.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colProduktGlownyProduktNazwa.Caption = "ProduktGlowny.Produkt.Nazwa";
			this.colProduktGlownyProduktNazwa.FieldName = "ProduktGlowny_Produkt_Nazwa";
			this.colProduktGlownyProduktNazwa.Name = "colProduktGlownyProduktNazwa";
			this.colProduktGlownyProduktNazwa.OptionsColumn.AllowEdit = false;
			this.colProduktGlownyProduktNazwa.OptionsColumn.ReadOnly = true;
			//
			// colProduktGlownyNazwaWariantu
			//
			this.colProduktGlownyNazwaWariantu.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colProduktGlownyNazwaWariantu.AppearanceCell.Options.UseFont = true;
			this.colProduktGlownyNazwaWariantu.AppearanceCell.Options.UseTextOptions = true;
			this.colProduktGlownyNazwaWariantu.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colProduktGlownyNazwaWariantu.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.BackColor = SystemColors.Control;
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.Options.UseBackColor = true;
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.Options.UseFont = true;
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.Options.UseForeColor = true;
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.Options.UseTextOptions = true;
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colProduktGlownyNazwaWariantu.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colProduktGlownyNazwaWariantu.Caption = "ProduktGlowny.NazwaWariantu";
			this.colProduktGlownyNazwaWariantu.FieldName = "ProduktGlowny_Nazwa";
			this.colProduktGlownyNazwaWariantu.Name = "colProduktGlownyNazwaWariantu";
			this.colProduktGlownyNazwaWariantu.OptionsColumn.AllowEdit = false;
			this.colProduktGlownyNazwaWariantu.OptionsColumn.ReadOnly = true;
			//
			// colOid
			//
			this.colOid.AppearanceCell.Options.UseTextOptions = true;
			this.colOid.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colOid.AppearanceHeader.BackColor = SystemColors.Control;
			this.colOid.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colOid.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colOid.AppearanceHeader.Options.UseBackColor = true;
			this.colOid.AppearanceHeader.Options.UseFont = true;
			this.colOid.AppearanceHeader.Options.UseForeColor = true;
			this.colOid.AppearanceHeader.Options.UseTextOptions = true;
			this.colOid.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
			this.colOid.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colOid.Caption = "OID";
			this.colOid.DisplayFormat.FormatType = FormatType.Numeric;
			this.colOid.FieldName = "OID";
			this.colOid.MinWidth = 10;
			this.colOid.Name = "colOid";
			this.colOid.OptionsColumn.AllowEdit = false;
			this.colOid.OptionsColumn.ReadOnly = true;
			this.colOid.OptionsColumn.ShowInCustomizationForm = false;
			this.colOid.Width = 40;
			//
			// colNr
			//
			this.colNr.AppearanceCell.Options.UseFont = true;
			this.colNr.AppearanceCell.Options.UseTextOptions = true;
			this.colNr.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
			this.colNr.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colNr.AppearanceHeader.BackColor = SystemColors.Control;
			this.colNr.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colNr.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colNr.AppearanceHeader.Options.UseBackColor = true;
			this.colNr.AppearanceHeader.Options.UseFont = true;
			this.colNr.AppearanceHeader.Options.UseForeColor = true;
			this.colNr.AppearanceHeader.Options.UseTextOptions = true;
			this.colNr.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
			this.colNr.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colNr.Caption = "Nr";
			this.colNr.DisplayFormat.FormatType = FormatType.Numeric;
			this.colNr.FieldName = "Nr";
			this.colNr.MinWidth = 10;
			this.colNr.Name = "colNr";
			this.colNr.OptionsColumn.AllowEdit = false;
			this.colNr.OptionsColumn.ReadOnly = true;
			this.colNr.Width = 10;
			//
			// colRok
			//
			this.colRok.AppearanceCell.Options.UseFont = true;
			this.colRok.AppearanceCell.Options.UseTextOptions = true;
			this.colRok.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colRok.AppearanceHeader.BackColor = SystemColors.Control;
			this.colRok.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colRok.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colRok.AppearanceHeader.Options.UseBackColor = true;
			this.colRok.AppearanceHeader.Options.UseFont = true;
			this.colRok.AppearanceHeader.Options.UseForeColor = true;
			this.colRok.AppearanceHeader.Options.UseTextOptions = true;
			this.colRok.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
			this.colRok.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colRok.Caption = "Rok";
			this.colRok.DisplayFormat.FormatType = FormatType.Numeric;
			this.colRok.FieldName = "Rok";
			this.colRok.MinWidth = 10;
			this.colRok.Name = "colRok";
			this.colRok.OptionsColumn.AllowEdit = false;
			this.colRok.OptionsColumn.ReadOnly = true;
			this.colRok.Width = 10;
			//
			// colPoziom
			//
			this.colPoziom.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colPoziom.AppearanceCell.Options.UseFont = true;
			this.colPoziom.AppearanceCell.Options.UseTextOptions = true;
			this.colPoziom.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colPoziom.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colPoziom.AppearanceHeader.BackColor = SystemColors.Control;
			this.colPoziom.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colPoziom.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colPoziom.AppearanceHeader.Options.UseBackColor = true;
			this.colPoziom.AppearanceHeader.Options.UseFont = true;
			this.colPoziom.AppearanceHeader.Options.UseForeColor = true;
			this.colPoziom.AppearanceHeader.Options.UseTextOptions = true;
			this.colPoziom.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
			this.colPoziom.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colPoziom.Caption = "Poziom";
			this.colPoziom.DisplayFormat.FormatType = FormatType.Numeric;
			this.colPoziom.FieldName = "Poziom";
			this.colPoziom.MinWidth = 10;
			this.colPoziom.Name = "colPoziom";
			this.colPoziom.OptionsColumn.AllowEdit = false;
			this.colPoziom.OptionsColumn.ReadOnly = true;
			this.colPoziom.OptionsColumn.ShowInCustomizationForm = false;
			this.colPoziom.Width = 10;
			//
			// colKartaLimitowaData
			//
			this.colKartaLimitowaData.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKartaLimitowaData.AppearanceCell.Options.UseFont = true;
			this.colKartaLimitowaData.AppearanceCell.Options.UseTextOptions = true;
			this.colKartaLimitowaData.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKartaLimitowaData.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colKartaLimitowaData.AppearanceHeader.BackColor = SystemColors.Control;
			this.colKartaLimitowaData.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKartaLimitowaData.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colKartaLimitowaData.AppearanceHeader.Options.UseBackColor = true;
			this.colKartaLimitowaData.AppearanceHeader.Options.UseFont = true;
			this.colKartaLimitowaData.AppearanceHeader.Options.UseForeColor = true;
			this.colKartaLimitowaData.AppearanceHeader.Options.UseTextOptions = true;
			this.colKartaLimitowaData.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKartaLimitowaData.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colKartaLimitowaData.Caption = "KartaLimitowa.Data";
			this.colKartaLimitowaData.DisplayFormat.FormatString = "d";
			this.colKartaLimitowaData.DisplayFormat.FormatType = FormatType.DateTime;
			this.colKartaLimitowaData.FieldName = "Kl.Data";
			this.colKartaLimitowaData.Name = "colKartaLimitowaData";
			this.colKartaLimitowaData.OptionsColumn.AllowEdit = false;
			this.colKartaLimitowaData.OptionsColumn.ReadOnly = true;
			//
			// colKartaLimitowaTyp
			//
			this.colKartaLimitowaTyp.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKartaLimitowaTyp.AppearanceCell.Options.UseFont = true;
			this.colKartaLimitowaTyp.AppearanceCell.Options.UseTextOptions = true;
			this.colKartaLimitowaTyp.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKartaLimitowaTyp.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colKartaLimitowaTyp.AppearanceHeader.BackColor = SystemColors.Control;
			this.colKartaLimitowaTyp.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKartaLimitowaTyp.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colKartaLimitowaTyp.AppearanceHeader.Options.UseBackColor = true;
			this.colKartaLimitowaTyp.AppearanceHeader.Options.UseFont = true;
			this.colKartaLimitowaTyp.AppearanceHeader.Options.UseForeColor = true;
			this.colKartaLimitowaTyp.AppearanceHeader.Options.UseTextOptions = true;
			this.colKartaLimitowaTyp.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKartaLimitowaTyp.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colKartaLimitowaTyp.Caption = "KartaLimitowa.Typ";
			this.colKartaLimitowaTyp.FieldName = "Kl.Typ";
			this.colKartaLimitowaTyp.Name = "colKartaLimitowaTyp";
			this.colKartaLimitowaTyp.OptionsColumn.AllowEdit = false;
			this.colKartaLimitowaTyp.OptionsColumn.ReadOnly = true;
			//
			// colKartaLimitowaMM
			//
			this.colKartaLimitowaMM.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKartaLimitowaMM.AppearanceCell.Options.UseFont = true;
			this.colKartaLimitowaMM.AppearanceCell.Options.UseTextOptions = true;
			this.colKartaLimitowaMM.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKartaLimitowaMM.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colKartaLimitowaMM.AppearanceHeader.BackColor = SystemColors.Control;
			this.colKartaLimitowaMM.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKartaLimitowaMM.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colKartaLimitowaMM.AppearanceHeader.Options.UseBackColor = true;
			this.colKartaLimitowaMM.AppearanceHeader.Options.UseFont = true;
			this.colKartaLimitowaMM.AppearanceHeader.Options.UseForeColor = true;
			this.colKartaLimitowaMM.AppearanceHeader.Options.UseTextOptions = true;
			this.colKartaLimitowaMM.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKartaLimitowaMM.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colKartaLimitowaMM.Caption = "KartaLimitowa.NumerMM";
			this.colKartaLimitowaMM.FieldName = "Kl.NumerMM";
			this.colKartaLimitowaMM.Name = "colKartaLimitowaMM";
			this.colKartaLimitowaMM.OptionsColumn.AllowEdit = false;
			this.colKartaLimitowaMM.OptionsColumn.ReadOnly = true;
			//
			// colStatus
			//
			this.colStatus.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colStatus.AppearanceCell.Options.UseFont = true;
			this.colStatus.AppearanceCell.Options.UseTextOptions = true;
			this.colStatus.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colStatus.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colStatus.AppearanceHeader.BackColor = SystemColors.Control;
			this.colStatus.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colStatus.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colStatus.AppearanceHeader.Options.UseBackColor = true;
			this.colStatus.AppearanceHeader.Options.UseFont = true;
			this.colStatus.AppearanceHeader.Options.UseForeColor = true;
			this.colStatus.AppearanceHeader.Options.UseTextOptions = true;
			this.colStatus.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colStatus.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colStatus.Caption = "Status";
			this.colStatus.FieldName = "Status";
			this.colStatus.Name = "colStatus";
			this.colStatus.OptionsColumn.AllowEdit = false;
			this.colStatus.OptionsColumn.ReadOnly = true;
			//
			// colJm
			//
			this.colJm.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colJm.AppearanceCell.Options.UseFont = true;
			this.colJm.AppearanceCell.Options.UseTextOptions = true;
			this.colJm.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colJm.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colJm.AppearanceHeader.BackColor = SystemColors.Control;
			this.colJm.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colJm.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colJm.AppearanceHeader.Options.UseBackColor = true;
			this.colJm.AppearanceHeader.Options.UseFont = true;
			this.colJm.AppearanceHeader.Options.UseForeColor = true;
			this.colJm.AppearanceHeader.Options.UseTextOptions = true;
			this.colJm.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colJm.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colJm.Caption = "Jm";
			this.colJm.FieldName = "Jm";
			this.colJm.Name = "colJm";
			this.colJm.OptionsColumn.AllowEdit = false;
			this.colJm.OptionsColumn.ReadOnly = true;
			//
			// colStatKl
			//
			this.colStatKl.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colStatKl.AppearanceCell.Options.UseFont = true;
			this.colStatKl.AppearanceCell.Options.UseTextOptions = true;
			this.colStatKl.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colStatKl.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colStatKl.AppearanceHeader.BackColor = SystemColors.Control;
			this.colStatKl.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colStatKl.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colStatKl.AppearanceHeader.Options.UseBackColor = true;
			this.colStatKl.AppearanceHeader.Options.UseFont = true;
			this.colStatKl.AppearanceHeader.Options.UseForeColor = true;
			this.colStatKl.AppearanceHeader.Options.UseTextOptions = true;
			this.colStatKl.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colStatKl.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colStatKl.Caption = "StatKl";
			this.colStatKl.FieldName = "StatKl";
			this.colStatKl.Name = "colStatKl";
			this.colStatKl.OptionsColumn.AllowEdit = false;
			this.colStatKl.OptionsColumn.ReadOnly = true;
			//
			// colStatW
			//
			this.colStatW.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colStatW.AppearanceCell.Options.UseFont = true;
			this.colStatW.AppearanceCell.Options.UseTextOptions = true;
			this.colStatW.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colStatW.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colStatW.AppearanceHeader.BackColor = SystemColors.Control;
			this.colStatW.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colStatW.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colStatW.AppearanceHeader.Options.UseBackColor = true;
			this.colStatW.AppearanceHeader.Options.UseFont = true;
			this.colStatW.AppearanceHeader.Options.UseForeColor = true;
			this.colStatW.AppearanceHeader.Options.UseTextOptions = true;
			this.colStatW.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colStatW.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colStatW.Caption = "StatW";
			this.colStatW.FieldName = "StatW";
			this.colStatW.Name = "colStatW";
			this.colStatW.OptionsColumn.AllowEdit = false;
			this.colStatW.OptionsColumn.ReadOnly = true;
			//
			// colStatZ
			//
			this.colStatZ.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colStatZ.AppearanceCell.Options.UseFont = true;
			this.colStatZ.AppearanceCell.Options.UseTextOptions = true;
			this.colStatZ.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colStatZ.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colStatZ.AppearanceHeader.BackColor = SystemColors.Control;
			this.colStatZ.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colStatZ.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colStatZ.AppearanceHeader.Options.UseBackColor = true;
			this.colStatZ.AppearanceHeader.Options.UseFont = true;
			this.colStatZ.AppearanceHeader.Options.UseForeColor = true;
			this.colStatZ.AppearanceHeader.Options.UseTextOptions = true;
			this.colStatZ.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colStatZ.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colStatZ.Caption = "StatZ";
			this.colStatZ.FieldName = "StatZ";
			this.colStatZ.Name = "colStatZ";
			this.colStatZ.OptionsColumn.AllowEdit = false;
			this.colStatZ.OptionsColumn.ReadOnly = true;
			//
			// colProduktGlownyProduktKod
			//
			this.colProduktGlownyProduktKod.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colProduktGlownyProduktKod.AppearanceCell.Options.UseFont = true;
			this.colProduktGlownyProduktKod.AppearanceCell.Options.UseTextOptions = true;
			this.colProduktGlownyProduktKod.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colProduktGlownyProduktKod.AppearanceHeader.BackColor = SystemColors.Control;
			this.colProduktGlownyProduktKod.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colProduktGlownyProduktKod.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colProduktGlownyProduktKod.AppearanceHeader.Options.UseBackColor = true;
			this.colProduktGlownyProduktKod.AppearanceHeader.Options.UseFont = true;
			this.colProduktGlownyProduktKod.AppearanceHeader.Options.UseForeColor = true;
			this.colProduktGlownyProduktKod.AppearanceHeader.Options.UseTextOptions = true;
			this.colProduktGlownyProduktKod.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colProduktGlownyProduktKod.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colProduktGlownyProduktKod.Caption = "ProduktGlowny.Produkt.Kod";
			this.colProduktGlownyProduktKod.FieldName = "ProduktGlowny_Produkt_Kod";
			this.colProduktGlownyProduktKod.Name = "colProduktGlownyProduktKod";
			this.colProduktGlownyProduktKod.OptionsColumn.AllowEdit = false;
			this.colProduktGlownyProduktKod.OptionsColumn.ReadOnly = true;
			//
			// colIloscPlan
			//
			this.colIloscPlan.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colIloscPlan.AppearanceCell.Options.UseFont = true;
			this.colIloscPlan.AppearanceCell.Options.UseTextOptions = true;
			this.colIloscPlan.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
			this.colIloscPlan.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colIloscPlan.AppearanceHeader.BackColor = SystemColors.Control;
			this.colIloscPlan.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colIloscPlan.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colIloscPlan.AppearanceHeader.Options.UseBackColor = true;
			this.colIloscPlan.AppearanceHeader.Options.UseFont = true;
			this.colIloscPlan.AppearanceHeader.Options.UseForeColor = true;
			this.colIloscPlan.AppearanceHeader.Options.UseTextOptions = true;
			this.colIloscPlan.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
			this.colIloscPlan.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colIloscPlan.Caption = "Ilość planowana";
			this.colIloscPlan.DisplayFormat.FormatType = FormatType.Numeric;
			this.colIloscPlan.FieldName = "IloscPlan";
			this.colIloscPlan.Name = "colIloscPlan";
			this.colIloscPlan.OptionsColumn.AllowEdit = false;
			this.colIloscPlan.OptionsColumn.ReadOnly = true;
			//
			// colSposobRealizacji
			//
			this.colSposobRealizacji.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colSposobRealizacji.AppearanceCell.Options.UseFont = true;
			this.colSposobRealizacji.AppearanceCell.Options.UseTextOptions = true;
			this.colSposobRealizacji.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colSposobRealizacji.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colSposobRealizacji.AppearanceHeader.BackColor = SystemColors.Control;
			this.colSposobRealizacji.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colSposobRealizacji.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colSposobRealizacji.AppearanceHeader.Options.UseBackColor = true;
			this.colSposobRealizacji.AppearanceHeader.Options.UseFont = true;
			this.colSposobRealizacji.AppearanceHeader.Options.UseForeColor = true;
			this.colSposobRealizacji.AppearanceHeader.Options.UseTextOptions = true;
			this.colSposobRealizacji.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colSposobRealizacji.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colSposobRealizacji.Caption = "SposobRealizacji";
			this.colSposobRealizacji.FieldName = "SposobRealizacji";
			this.colSposobRealizacji.Name = "colSposobRealizacji";
			this.colSposobRealizacji.OptionsColumn.AllowEdit = false;
			this.colSposobRealizacji.OptionsColumn.ReadOnly = true;
			//
			// colKodProduktuNazwa
			//
			this.colKodProduktuNazwa.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKodProduktuNazwa.AppearanceCell.Options.UseFont = true;
			this.colKodProduktuNazwa.AppearanceCell.Options.UseTextOptions = true;
			this.colKodProduktuNazwa.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKodProduktuNazwa.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colKodProduktuNazwa.AppearanceHeader.BackColor = SystemColors.Control;
			this.colKodProduktuNazwa.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKodProduktuNazwa.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colKodProduktuNazwa.AppearanceHeader.Options.UseBackColor = true;
			this.colKodProduktuNazwa.AppearanceHeader.Options.UseFont = true;
			this.colKodProduktuNazwa.AppearanceHeader.Options.UseForeColor = true;
			this.colKodProduktuNazwa.AppearanceHeader.Options.UseTextOptions = true;
			this.colKodProduktuNazwa.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKodProduktuNazwa.AppearanceHeader.TextOptions.Trimming = Trimming.Character;
			this.colKodProduktuNazwa.Caption = "Nazwa grupy produktów Alrizo";
			this.colKodProduktuNazwa.FieldName = "KodProduktu_Nazwa";
			this.colKodProduktuNazwa.Name = "colKodProduktuNazwa";
			this.colKodProduktuNazwa.OptionsColumn.AllowEdit = false;
			this.colKodProduktuNazwa.OptionsColumn.ReadOnly = true;
			//
			// colKodProduktuSymbol
			//
			this.colKodProduktuSymbol.AppearanceCell.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKodProduktuSymbol.AppearanceCell.Options.UseFont = true;
			this.colKodProduktuSymbol.AppearanceCell.Options.UseTextOptions = true;
			this.colKodProduktuSymbol.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			this.colKodProduktuSymbol.AppearanceCell.TextOptions.Trimming = Trimming.Character;
			this.colKodProduktuSymbol.AppearanceHeader.BackColor = SystemColors.Control;
			this.colKodProduktuSymbol.AppearanceHeader.Font = new Font("Courier New", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			this.colKodProduktuSymbol.AppearanceHeader.ForeColor = SystemColors.ControlText;
			this.colKodProduktuSymbol.AppearanceHeader.Options.UseBackColor = true;
		}	
	}
}
