namespace Alrizo
{
    public partial class Konfiguracja
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart6()
        {
            this.lookUpEditBrakiRw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditBrakiRw.Properties.NullText = "";
            this.lookUpEditBrakiRw.Properties.ValueMember = "ID";
            this.lookUpEditBrakiRw.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditBrakiRw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditBrakiRw.TabIndex = 67;
            // 
            // lookUpEditProdukcjaPw
            // 
            this.lookUpEditProdukcjaPw.Location = new System.Drawing.Point(491, 82);
            this.lookUpEditProdukcjaPw.Name = "lookUpEditProdukcjaPw";
            this.lookUpEditProdukcjaPw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditProdukcjaPw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Center),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.lookUpEditProdukcjaPw.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditProdukcjaPw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditProdukcjaPw.Properties.NullText = "";
            this.lookUpEditProdukcjaPw.Properties.ValueMember = "ID";
            this.lookUpEditProdukcjaPw.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditProdukcjaPw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditProdukcjaPw.TabIndex = 68;
            // 
            // lookUpEditSurMatPW
            // 
            this.lookUpEditSurMatPW.Location = new System.Drawing.Point(491, 106);
            this.lookUpEditSurMatPW.Name = "lookUpEditSurMatPW";
            this.lookUpEditSurMatPW.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditSurMatPW.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Center),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.lookUpEditSurMatPW.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditSurMatPW.Properties.DisplayMember = "Nazwa";
            this.lookUpEditSurMatPW.Properties.NullText = "";
            this.lookUpEditSurMatPW.Properties.ValueMember = "ID";
            this.lookUpEditSurMatPW.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditSurMatPW.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditSurMatPW.TabIndex = 54;
            // 
            // lookUpEditSurPolPw
            // 
            this.lookUpEditSurPolPw.Location = new System.Drawing.Point(491, 130);
            this.lookUpEditSurPolPw.Name = "lookUpEditSurPolPw";
            this.lookUpEditSurPolPw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditSurPolPw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Center),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.lookUpEditSurPolPw.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditSurPolPw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditSurPolPw.Properties.NullText = "";
            this.lookUpEditSurPolPw.Properties.ValueMember = "ID";
            this.lookUpEditSurPolPw.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditSurPolPw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditSurPolPw.TabIndex = 60;
            // 
            // lookUpEditOdpadPw
            // 
            this.lookUpEditOdpadPw.Location = new System.Drawing.Point(491, 154);
            this.lookUpEditOdpadPw.Name = "lookUpEditOdpadPw";
            this.lookUpEditOdpadPw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditOdpadPw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Center),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.lookUpEditOdpadPw.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditOdpadPw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditOdpadPw.Properties.NullText = "";
            this.lookUpEditOdpadPw.Properties.ValueMember = "ID";
            this.lookUpEditOdpadPw.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditOdpadPw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditOdpadPw.TabIndex = 61;
            // 
            // lookUpEditBrakiPw
            // 
            this.lookUpEditBrakiPw.Location = new System.Drawing.Point(491, 178);
            this.lookUpEditBrakiPw.Name = "lookUpEditBrakiPw";
            this.lookUpEditBrakiPw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditBrakiPw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Center),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.lookUpEditBrakiPw.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditBrakiPw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditBrakiPw.Properties.NullText = "";
            this.lookUpEditBrakiPw.Properties.ValueMember = "ID";
            this.lookUpEditBrakiPw.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditBrakiPw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditBrakiPw.TabIndex = 62;
            // 
            // checkPodwojnyZapisRW
            // 
            this.checkPodwojnyZapisRW.Location = new System.Drawing.Point(36, 134);
            this.checkPodwojnyZapisRW.Name = "checkPodwojnyZapisRW";
            this.checkPodwojnyZapisRW.Properties.Caption = "Podwójny zapis dokumentu RW";
            this.checkPodwojnyZapisRW.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkPodwojnyZapisRW.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkPodwojnyZapisRW.Size = new System.Drawing.Size(1152, 22);
            this.checkPodwojnyZapisRW.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkPodwojnyZapisRW.TabIndex = 71;
            this.checkPodwojnyZapisRW.ToolTip = "Jeżeli ten czek jest ustawiony to po zapisie dokumentu RW następuje przepisanie ce" +
    "ny magazynowej do cen netto i ponowny zapis";
            // 
            // checkEdycjaRw
            // 
            this.checkEdycjaRw.Location = new System.Drawing.Point(36, 82);
            this.checkEdycjaRw.Name = "checkEdycjaRw";
            this.checkEdycjaRw.Properties.Caption = "Edycja dokumentow RW przed zapisem";
            this.checkEdycjaRw.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEdycjaRw.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkEdycjaRw.Size = new System.Drawing.Size(1152, 22);
            this.checkEdycjaRw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEdycjaRw.TabIndex = 72;
            this.checkEdycjaRw.ToolTip = "Jeżeli ten czek jest ustawiony to po zapisie dokumentu RW następuje przepisanie ce" +
    "ny magazynowej do cen netto i ponowny zapis";
            // 
            // checkEditCzySprawdzacStanyDlaRW
            // 
            this.checkEditCzySprawdzacStanyDlaRW.Location = new System.Drawing.Point(36, 108);
            this.checkEditCzySprawdzacStanyDlaRW.Name = "checkEditCzySprawdzacStanyDlaRW";
            this.checkEditCzySprawdzacStanyDlaRW.Properties.Caption = "Czy sprawdzać stany dla RW?";
            this.checkEditCzySprawdzacStanyDlaRW.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzySprawdzacStanyDlaRW.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkEditCzySprawdzacStanyDlaRW.Size = new System.Drawing.Size(1152, 22);
            this.checkEditCzySprawdzacStanyDlaRW.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzySprawdzacStanyDlaRW.TabIndex = 74;
            this.checkEditCzySprawdzacStanyDlaRW.ToolTip = "Jeżeli ten czek jest ustawiony to w trakcie raportowania widoczan jest tabelka kat" +
    "egorii";
            // 
            // checkKategRaport
            // 
            this.checkKategRaport.Location = new System.Drawing.Point(36, 160);
            this.checkKategRaport.Name = "checkKategRaport";
            this.checkKategRaport.Properties.Caption = "Modyfikacja kategorii podczas raportowania";
            this.checkKategRaport.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkKategRaport.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkKategRaport.Size = new System.Drawing.Size(1152, 22);
            this.checkKategRaport.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkKategRaport.TabIndex = 19;
            this.checkKategRaport.ToolTip = "Jeżeli ten czek jest ustawiony to w trakcie raportowania widoczan jest tabelka kat" +
    "egorii";
            // 
            // checkCzyUsuwacDokumentyZMagazynu
            // 
            this.checkCzyUsuwacDokumentyZMagazynu.Location = new System.Drawing.Point(36, 186);
            this.checkCzyUsuwacDokumentyZMagazynu.Name = "checkCzyUsuwacDokumentyZMagazynu";
            this.checkCzyUsuwacDokumentyZMagazynu.Properties.Caption = "Czy podczas kasowania dokumentu usuwać też z magazynu";
            this.checkCzyUsuwacDokumentyZMagazynu.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkCzyUsuwacDokumentyZMagazynu.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkCzyUsuwacDokumentyZMagazynu.Size = new System.Drawing.Size(1152, 22);
            this.checkCzyUsuwacDokumentyZMagazynu.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkCzyUsuwacDokumentyZMagazynu.TabIndex = 73;
            this.checkCzyUsuwacDokumentyZMagazynu.ToolTip = "Jeżeli ten czek jest ustawiony to w trakcie raportowania widoczan jest tabelka kat" +
    "egorii";
            // 
            // checkPw
            // 
            this.checkPw.Location = new System.Drawing.Point(491, 82);
            this.checkPw.Name = "checkPw";
            this.checkPw.Properties.Caption = "";
            this.checkPw.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkPw.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkPw.Size = new System.Drawing.Size(697, 22);
            this.checkPw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkPw.TabIndex = 31;
            this.checkPw.ToolTip = "Czy wystawiać dokument PW";
            // 
            // checkRw
            // 
            this.checkRw.Location = new System.Drawing.Point(491, 144);
            this.checkRw.Name = "checkRw";
            this.checkRw.Properties.Caption = "";
            this.checkRw.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkRw.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkRw.Size = new System.Drawing.Size(697, 22);
            this.checkRw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkRw.TabIndex = 32;
            this.checkRw.ToolTip = "Czy wystawiać dokument RW";
            // 
            // checkRp
            // 
            this.checkRp.Location = new System.Drawing.Point(491, 194);
            this.checkRp.Name = "checkRp";
            this.checkRp.Properties.Caption = "";
            this.checkRp.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkRp.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkRp.Size = new System.Drawing.Size(697, 22);
            this.checkRp.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkRp.TabIndex = 33;
            this.checkRp.ToolTip = "Czy wystawiać dokument RP";
            // 
            // checkRpp
            // 
            this.checkRpp.Location = new System.Drawing.Point(491, 244);
            this.checkRpp.Name = "checkRpp";
            this.checkRpp.Properties.Caption = "";
            this.checkRpp.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkRpp.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkRpp.Size = new System.Drawing.Size(697, 22);
            this.checkRpp.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkRpp.TabIndex = 45;
            this.checkRpp.ToolTip = "Czy wystawiać dokument RPP";
            // 
            // checkWZ
            // 
            this.checkWZ.Location = new System.Drawing.Point(491, 294);
            this.checkWZ.Name = "checkWZ";
            this.checkWZ.Properties.Caption = "";
            this.checkWZ.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkWZ.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkWZ.Size = new System.Drawing.Size(697, 22);
            this.checkWZ.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkWZ.TabIndex = 36;
            this.checkWZ.ToolTip = "Czy wystawiać dokument WZ";
            // 
            // checkMM
            // 
            this.checkMM.Location = new System.Drawing.Point(491, 344);
            this.checkMM.Name = "checkMM";
            this.checkMM.Properties.Caption = "";
            this.checkMM.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkMM.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkMM.Size = new System.Drawing.Size(697, 22);
            this.checkMM.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkMM.TabIndex = 42;
            this.checkMM.ToolTip = "Czy wystawiać dokument WZ";
            // 
            // checkBoxWlaczMechanizmHarmonogramowania
            // 
            this.checkBoxWlaczMechanizmHarmonogramowania.Location = new System.Drawing.Point(594, 82);
            this.checkBoxWlaczMechanizmHarmonogramowania.MenuManager = this.ribbonControl1;
            this.checkBoxWlaczMechanizmHarmonogramowania.Name = "checkBoxWlaczMechanizmHarmonogramowania";
            this.checkBoxWlaczMechanizmHarmonogramowania.Properties.Caption = "Włącz mechanizm harmonogramowania";
            this.checkBoxWlaczMechanizmHarmonogramowania.Size = new System.Drawing.Size(594, 20);
            this.checkBoxWlaczMechanizmHarmonogramowania.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkBoxWlaczMechanizmHarmonogramowania.TabIndex = 76;
            // 
            // checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen
            // 
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.Location = new System.Drawing.Point(36, 104);
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.MenuManager = this.ribbonControl1;
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.Name = "checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen";
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.Properties.Caption = "Raport zlecenia -  pobierz dane dodatkowe dla zleceń";
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.Size = new System.Drawing.Size(1152, 20);
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.TabIndex = 83;
            // 
            // checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow
            // 
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.Location = new System.Drawing.Point(36, 128);
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.MenuManager = this.ribbonControl1;
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.Name = "checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow";
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.Properties.Caption = "Raport zlecenia -  pobierz dane dodatkowe dla towarów";
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.Size = new System.Drawing.Size(1152, 20);
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.TabIndex = 84;
            // 
            // checkEditRaportZleceniaPobierajStany
            // 
            this.checkEditRaportZleceniaPobierajStany.Location = new System.Drawing.Point(36, 152);
            this.checkEditRaportZleceniaPobierajStany.MenuManager = this.ribbonControl1;
            this.checkEditRaportZleceniaPobierajStany.Name = "checkEditRaportZleceniaPobierajStany";
            this.checkEditRaportZleceniaPobierajStany.Properties.Caption = "Raport zlecenia -  pobierz stany";
            this.checkEditRaportZleceniaPobierajStany.Size = new System.Drawing.Size(1152, 20);
            this.checkEditRaportZleceniaPobierajStany.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditRaportZleceniaPobierajStany.TabIndex = 85;
            // 
            // checkEditRaportZleceniaPobierajZalaczniki
            // 
            this.checkEditRaportZleceniaPobierajZalaczniki.Location = new System.Drawing.Point(36, 176);
            this.checkEditRaportZleceniaPobierajZalaczniki.MenuManager = this.ribbonControl1;
            this.checkEditRaportZleceniaPobierajZalaczniki.Name = "checkEditRaportZleceniaPobierajZalaczniki";
            this.checkEditRaportZleceniaPobierajZalaczniki.Properties.Caption = "Raport zlecenia -  pobierz załączniki";
            this.checkEditRaportZleceniaPobierajZalaczniki.Size = new System.Drawing.Size(1152, 20);
            this.checkEditRaportZleceniaPobierajZalaczniki.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditRaportZleceniaPobierajZalaczniki.TabIndex = 86;
            // 
            // checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych
            // 
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.Location = new System.Drawing.Point(36, 80);
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.MenuManager = this.ribbonControl1;
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.Name = "checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych";
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.Properties.Caption = "Raport zlecenia -  pobierz dane dodatkowe dla zleceń produkcyjnych";
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.Size = new System.Drawing.Size(1152, 20);
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.TabIndex = 87;
            // 
            // checkEditKalendarzeZleceniaCzyWalidowacDaty
            // 
            this.checkEditKalendarzeZleceniaCzyWalidowacDaty.Location = new System.Drawing.Point(24, 409);
            this.checkEditKalendarzeZleceniaCzyWalidowacDaty.MenuManager = this.ribbonControl1;
            this.checkEditKalendarzeZleceniaCzyWalidowacDaty.Name = "checkEditKalendarzeZleceniaCzyWalidowacDaty";
            this.checkEditKalendarzeZleceniaCzyWalidowacDaty.Properties.Caption = "Kalendarz - zlecenia czy walidować daty";
            this.checkEditKalendarzeZleceniaCzyWalidowacDaty.Size = new System.Drawing.Size(554, 20);
            this.checkEditKalendarzeZleceniaCzyWalidowacDaty.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditKalendarzeZleceniaCzyWalidowacDaty.TabIndex = 89;
            // 
            // simpleButtonZalacznikiZasobySieciowe
            // 
            this.simpleButtonZalacznikiZasobySieciowe.Location = new System.Drawing.Point(646, 195);
            this.simpleButtonZalacznikiZasobySieciowe.Name = "simpleButtonZalacznikiZasobySieciowe";
            this.simpleButtonZalacznikiZasobySieciowe.Size = new System.Drawing.Size(554, 22);
            this.simpleButtonZalacznikiZasobySieciowe.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.simpleButtonZalacznikiZasobySieciowe.TabIndex = 93;
            this.simpleButtonZalacznikiZasobySieciowe.Text = "Definicje zasobów sieciowych";
            this.simpleButtonZalacznikiZasobySieciowe.Click += new System.EventHandler(this.simpleButtonZalacznikiZasobySieciowe_Click);
            // 
            // checkEditPokazujZdarzenia
            // 
            this.checkEditPokazujZdarzenia.Location = new System.Drawing.Point(24, 47);
            this.checkEditPokazujZdarzenia.MenuManager = this.ribbonControl1;
            this.checkEditPokazujZdarzenia.Name = "checkEditPokazujZdarzenia";
            this.checkEditPokazujZdarzenia.Properties.Caption = "Pokazuj zdarzenia";
            this.checkEditPokazujZdarzenia.Size = new System.Drawing.Size(1176, 20);
            this.checkEditPokazujZdarzenia.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditPokazujZdarzenia.TabIndex = 94;
            // 
            // checkEditRezerwacjePonadStanUwzgledniajPrzyStanie
            // 
            this.checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.Location = new System.Drawing.Point(678, 270);
            this.checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.MenuManager = this.ribbonControl1;
            this.checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.Name = "checkEditRezerwacjePonadStanUwzgledniajPrzyStanie";
            this.checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.Properties.Caption = "Uwzględniaj przy sprawdzaniu stanu";
            this.checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.Size = new System.Drawing.Size(510, 20);
            this.checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.TabIndex = 99;
            // 
            // memoDodatkoweZKDokumenty
            // 
            this.memoDodatkoweZKDokumenty.Location = new System.Drawing.Point(36, 522);
            this.memoDodatkoweZKDokumenty.MenuManager = this.ribbonControl1;
            this.memoDodatkoweZKDokumenty.Name = "memoDodatkoweZKDokumenty";
            this.memoDodatkoweZKDokumenty.Size = new System.Drawing.Size(1152, 53);
            this.memoDodatkoweZKDokumenty.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.memoDodatkoweZKDokumenty.TabIndex = 102;
            // 
            // simpleButtonMagazynTechnicznaKonfiguracja
            // 
            this.simpleButtonMagazynTechnicznaKonfiguracja.Location = new System.Drawing.Point(24, 417);
            this.simpleButtonMagazynTechnicznaKonfiguracja.Name = "simpleButtonMagazynTechnicznaKonfiguracja";
            this.simpleButtonMagazynTechnicznaKonfiguracja.Size = new System.Drawing.Size(1176, 22);
            this.simpleButtonMagazynTechnicznaKonfiguracja.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.simpleButtonMagazynTechnicznaKonfiguracja.TabIndex = 104;
            this.simpleButtonMagazynTechnicznaKonfiguracja.Text = "Konfiguracja techniczna magazynu";
            this.simpleButtonMagazynTechnicznaKonfiguracja.Click += new System.EventHandler(this.simpleButtonMagazynTechnicznaKonfiguracja_Click);
            // 
            // spinEditRozmiarGlobalna
            // 
            this.spinEditRozmiarGlobalna.EditValue = new decimal(new int[] {
            975,
            0,
            0,
            131072});
            this.spinEditRozmiarGlobalna.Location = new System.Drawing.Point(491, 104);
            this.spinEditRozmiarGlobalna.Name = "spinEditRozmiarGlobalna";
            this.spinEditRozmiarGlobalna.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditRozmiarGlobalna.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.spinEditRozmiarGlobalna.Size = new System.Drawing.Size(161, 20);
            this.spinEditRozmiarGlobalna.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditRozmiarGlobalna.TabIndex = 17;
            // 
            // textBoxNazwaCzcionkiGlobalna
            // 
            this.textBoxNazwaCzcionkiGlobalna.Location = new System.Drawing.Point(491, 80);
            this.textBoxNazwaCzcionkiGlobalna.Name = "textBoxNazwaCzcionkiGlobalna";
            this.textBoxNazwaCzcionkiGlobalna.ReadOnly = true;
            this.textBoxNazwaCzcionkiGlobalna.Size = new System.Drawing.Size(189, 20);
            this.textBoxNazwaCzcionkiGlobalna.TabIndex = 15;
            // 
            // colorEditGlobalna
            // 
            this.colorEditGlobalna.EditValue = System.Drawing.Color.Transparent;
            this.colorEditGlobalna.Location = new System.Drawing.Point(36, 128);
            this.colorEditGlobalna.Name = "colorEditGlobalna";
            this.colorEditGlobalna.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colorEditGlobalna.Size = new System.Drawing.Size(1152, 20);
            this.colorEditGlobalna.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.colorEditGlobalna.TabIndex = 18;
            // 
            // checkBoxBoldGlobalna
            // 
            this.checkBoxBoldGlobalna.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxBoldGlobalna.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxBoldGlobalna.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkBoxBoldGlobalna.Location = new System.Drawing.Point(656, 104);
            this.checkBoxBoldGlobalna.Name = "checkBoxBoldGlobalna";
            this.checkBoxBoldGlobalna.Size = new System.Drawing.Size(24, 20);
            this.checkBoxBoldGlobalna.TabIndex = 19;
            this.checkBoxBoldGlobalna.Text = "B";
            this.checkBoxBoldGlobalna.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxItalicGlobalna
            // 
            this.checkBoxItalicGlobalna.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxItalicGlobalna.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxItalicGlobalna.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkBoxItalicGlobalna.Location = new System.Drawing.Point(684, 104);
            this.checkBoxItalicGlobalna.Name = "checkBoxItalicGlobalna";
            this.checkBoxItalicGlobalna.Size = new System.Drawing.Size(24, 20);
            this.checkBoxItalicGlobalna.TabIndex = 20;
            this.checkBoxItalicGlobalna.Text = "I";
            this.checkBoxItalicGlobalna.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxUnderlineGlobalna
            // 
            this.checkBoxUnderlineGlobalna.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxUnderlineGlobalna.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxUnderlineGlobalna.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkBoxUnderlineGlobalna.Location = new System.Drawing.Point(712, 104);
            this.checkBoxUnderlineGlobalna.Name = "checkBoxUnderlineGlobalna";
            this.checkBoxUnderlineGlobalna.Size = new System.Drawing.Size(476, 20);
            this.checkBoxUnderlineGlobalna.TabIndex = 21;
            this.checkBoxUnderlineGlobalna.Text = "U";
            this.checkBoxUnderlineGlobalna.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonGlobalna
            // 
            this.buttonGlobalna.Location = new System.Drawing.Point(684, 80);
            this.buttonGlobalna.Name = "buttonGlobalna";
            this.buttonGlobalna.Size = new System.Drawing.Size(504, 20);
            this.buttonGlobalna.TabIndex = 22;
            this.buttonGlobalna.Text = "?";
            this.buttonGlobalna.Click += new System.EventHandler(this.buttonGlobalna_Click);
            // 
            // checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow
            // 
            this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.Location = new System.Drawing.Point(24, 203);
            this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.Name = "checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow";
            this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.Properties.Caption = "Czy zewalać na rozchód z dodatkowych magazynów?";
            this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.Size = new System.Drawing.Size(554, 20);
            this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.TabIndex = 106;
            this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.ToolTip = "Czy zewalać na rozchód z dodatkowych magazynów?";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabControlitem});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1224, 730);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tabControlitem
            // 
            this.tabControlitem.Location = new System.Drawing.Point(0, 0);
            this.tabControlitem.Name = "tabControlitem";
            this.tabControlitem.SelectedTabPage = this.tabKoloryitem;
            this.tabControlitem.Size = new System.Drawing.Size(1204, 710);
            this.tabControlitem.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabKoloryitem,
            this.tabCzcionkiitem,
            this.tabPageZamowieniaKonfiguracjaitem,
            this.tabPageEkranZlecenitem,
            this.tabMagazynyitem,
            this.tabKosztyPracyitem,
            this.tabBilansitem,
            this.tabRaportowanieitem,
            this.tabPageDokumentyitem,
            this.tabPagePotwierdzeniaitem,
            this.tabKodyitem,
            this.tabInneitem,
            this.layoutControlGroupWydruki,
            this.layoutControlGroupDodatkoweEpilogi,
            this.xtraTabPageKomunikatyitem,
            this.layoutControlGroupZdarzenia});
            // 
            // tabRaportowanieitem
            // 
            this.tabRaportowanieitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl13item});
            this.tabRaportowanieitem.Location = new System.Drawing.Point(0, 0);
            this.tabRaportowanieitem.Name = "tabRaportowanieitem";
            this.tabRaportowanieitem.Size = new System.Drawing.Size(1180, 663);
            this.tabRaportowanieitem.Text = "Raportowanie";
            // 
            // groupControl13item
            // 
            this.groupControl13item.GroupBordersVisible = false;
            this.groupControl13item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.richTextBoxKodPrzygotowaniaRaportuitem,
            this.checkEditRozneDatyOperacjiitem,
            this.checkOperitem,
            this.checkEditRapZlecKoniecitem,
            this.checkEditCzyPrzydzielacKodemPaskowymitem,
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem,
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem,
            this.checkEditCzyUzywacNowegoPrzeliczaniaPWitem,
            this.groupControl3item,
            this.layoutControlItem22});
            this.groupControl13item.Location = new System.Drawing.Point(0, 0);
            this.groupControl13item.Name = "groupControl13item";
            this.groupControl13item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl13item.Text = "layoutControlGroup10";
            // 
            // richTextBoxKodPrzygotowaniaRaportuitem
            // 
            this.richTextBoxKodPrzygotowaniaRaportuitem.Control = this.richTextBoxKodPrzygotowaniaRaportu;
            this.richTextBoxKodPrzygotowaniaRaportuitem.Location = new System.Drawing.Point(0, 206);
            this.richTextBoxKodPrzygotowaniaRaportuitem.Name = "richTextBoxKodPrzygotowaniaRaportuitem";
            this.richTextBoxKodPrzygotowaniaRaportuitem.Size = new System.Drawing.Size(558, 457);
            this.richTextBoxKodPrzygotowaniaRaportuitem.Text = "Kod przygotowania raportu";
            this.richTextBoxKodPrzygotowaniaRaportuitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.richTextBoxKodPrzygotowaniaRaportuitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // checkEditRozneDatyOperacjiitem
            // 
            this.checkEditRozneDatyOperacjiitem.Control = this.checkEditRozneDatyOperacji;
            this.checkEditRozneDatyOperacjiitem.Location = new System.Drawing.Point(0, 0);
            this.checkEditRozneDatyOperacjiitem.Name = "checkEditRozneDatyOperacjiitem";
            this.checkEditRozneDatyOperacjiitem.Size = new System.Drawing.Size(558, 26);
            this.checkEditRozneDatyOperacjiitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditRozneDatyOperacjiitem.TextVisible = false;
            // 
            // checkOperitem
            // 
            this.checkOperitem.Control = this.checkOper;
            this.checkOperitem.Location = new System.Drawing.Point(0, 26);
            this.checkOperitem.Name = "checkOperitem";
            this.checkOperitem.Size = new System.Drawing.Size(558, 26);
            this.checkOperitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkOperitem.TextVisible = false;
            // 
            // checkEditRapZlecKoniecitem
            // 
            this.checkEditRapZlecKoniecitem.Control = this.checkEditRapZlecKoniec;
            this.checkEditRapZlecKoniecitem.Location = new System.Drawing.Point(0, 52);
            this.checkEditRapZlecKoniecitem.Name = "checkEditRapZlecKoniecitem";
            this.checkEditRapZlecKoniecitem.Size = new System.Drawing.Size(558, 26);
            this.checkEditRapZlecKoniecitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditRapZlecKoniecitem.TextVisible = false;
            // 
            // checkEditCzyPrzydzielacKodemPaskowymitem
            // 
            this.checkEditCzyPrzydzielacKodemPaskowymitem.Control = this.checkEditCzyPrzydzielacKodemPaskowym;
            this.checkEditCzyPrzydzielacKodemPaskowymitem.Location = new System.Drawing.Point(0, 78);
            this.checkEditCzyPrzydzielacKodemPaskowymitem.Name = "checkEditCzyPrzydzielacKodemPaskowymitem";
            this.checkEditCzyPrzydzielacKodemPaskowymitem.Size = new System.Drawing.Size(558, 26);
            this.checkEditCzyPrzydzielacKodemPaskowymitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyPrzydzielacKodemPaskowymitem.TextVisible = false;
            // 
            // checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem
            // 
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem.Control = this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc;
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem.Location = new System.Drawing.Point(0, 104);
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem.Name = "checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem";
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem.Size = new System.Drawing.Size(558, 26);
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIloscitem.TextVisible = false;
            // 
            // checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem
            // 
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem.Control = this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen;
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem.Location = new System.Drawing.Point(0, 130);
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem.Name = "checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem";
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem.Size = new System.Drawing.Size(558, 26);
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecenitem.TextVisible = false;
            // 
            // checkEditCzyUzywacNowegoPrzeliczaniaPWitem
            // 
            this.checkEditCzyUzywacNowegoPrzeliczaniaPWitem.Control = this.checkEditCzyUzywacNowegoPrzeliczaniaPW;
            this.checkEditCzyUzywacNowegoPrzeliczaniaPWitem.Location = new System.Drawing.Point(0, 180);
            this.checkEditCzyUzywacNowegoPrzeliczaniaPWitem.Name = "checkEditCzyUzywacNowegoPrzeliczaniaPWitem";
            this.checkEditCzyUzywacNowegoPrzeliczaniaPWitem.Size = new System.Drawing.Size(558, 26);
            this.checkEditCzyUzywacNowegoPrzeliczaniaPWitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyUzywacNowegoPrzeliczaniaPWitem.TextVisible = false;
            // 
            // groupControl3item
            // 
            this.groupControl3item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl14item,
            this.tabbedControlGroup4});
            this.groupControl3item.Location = new System.Drawing.Point(558, 0);
            this.groupControl3item.Name = "groupControl3item";
            this.groupControl3item.Size = new System.Drawing.Size(622, 663);
            this.groupControl3item.Text = "Raportowanie";
            // 
            // groupControl14item
            // 
            this.groupControl14item.GroupBordersVisible = false;
            this.groupControl14item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkEditNowySposobRealizacjiZlecenitem,
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadowitem,
            this.checkEditRaportowanieZezwalacNaEdycjeBrakowitem,
            this.layoutControlItem4});
            this.groupControl14item.Location = new System.Drawing.Point(0, 0);
            this.groupControl14item.Name = "groupControl14item";
            this.groupControl14item.Size = new System.Drawing.Size(598, 104);
            this.groupControl14item.Text = "layoutControlGroup11";
            // 
            // checkEditNowySposobRealizacjiZlecenitem
            // 
            this.checkEditNowySposobRealizacjiZlecenitem.Control = this.checkEditNowySposobRealizacjiZlecen;
            this.checkEditNowySposobRealizacjiZlecenitem.Location = new System.Drawing.Point(0, 0);
            this.checkEditNowySposobRealizacjiZlecenitem.Name = "checkEditNowySposobRealizacjiZlecenitem";
            this.checkEditNowySposobRealizacjiZlecenitem.Size = new System.Drawing.Size(598, 26);
            this.checkEditNowySposobRealizacjiZlecenitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditNowySposobRealizacjiZlecenitem.TextVisible = false;
            // 
            // checkEditRaportowanieZezwalacNaEdycjeOdpadowitem
            // 
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadowitem.Control = this.checkEditRaportowanieZezwalacNaEdycjeOdpadow;
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadowitem.Location = new System.Drawing.Point(0, 52);
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadowitem.Name = "checkEditRaportowanieZezwalacNaEdycjeOdpadowitem";
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadowitem.Size = new System.Drawing.Size(598, 26);
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadowitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadowitem.TextVisible = false;
            // 
            // checkEditRaportowanieZezwalacNaEdycjeBrakowitem
            // 
            this.checkEditRaportowanieZezwalacNaEdycjeBrakowitem.Control = this.checkEditRaportowanieZezwalacNaEdycjeBrakow;
            this.checkEditRaportowanieZezwalacNaEdycjeBrakowitem.Location = new System.Drawing.Point(0, 78);
            this.checkEditRaportowanieZezwalacNaEdycjeBrakowitem.Name = "checkEditRaportowanieZezwalacNaEdycjeBrakowitem";
            this.checkEditRaportowanieZezwalacNaEdycjeBrakowitem.Size = new System.Drawing.Size(598, 26);
            this.checkEditRaportowanieZezwalacNaEdycjeBrakowitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditRaportowanieZezwalacNaEdycjeBrakowitem.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.checkEditWymagajKontroliRaportow;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(598, 26);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // tabbedControlGroup4
            // 
            this.tabbedControlGroup4.Location = new System.Drawing.Point(0, 104);
            this.tabbedControlGroup4.Name = "tabbedControlGroup4";
            this.tabbedControlGroup4.SelectedTabPage = this.layoutControlGroupAgregacja;
            this.tabbedControlGroup4.Size = new System.Drawing.Size(598, 514);
            this.tabbedControlGroup4.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupAgregacja,
            this.groupControl1item});
        }
    }
}
