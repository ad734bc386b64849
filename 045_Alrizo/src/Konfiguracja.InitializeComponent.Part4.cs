namespace Alrizo
{
    public partial class Konfiguracja : DevExpress.XtraBars.Ribbon.RibbonForm
    {

        #region Vars













        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart4()
        {
            this.checkBoxZamowieniaUwzgledniajStan.Name = "checkBoxZamowieniaUwzgledniajStan";
            this.checkBoxZamowieniaUwzgledniajStan.Size = new System.Drawing.Size(526, 20);
            this.checkBoxZamowieniaUwzgledniajStan.TabIndex = 9;
            this.checkBoxZamowieniaUwzgledniajStan.Text = "Uwzględniaj stan";
            // 
            // checkBoxOznaczajZamowieniaJakoRealizowane
            // 
            this.checkBoxOznaczajZamowieniaJakoRealizowane.Location = new System.Drawing.Point(36, 152);
            this.checkBoxOznaczajZamowieniaJakoRealizowane.Name = "checkBoxOznaczajZamowieniaJakoRealizowane";
            this.checkBoxOznaczajZamowieniaJakoRealizowane.Size = new System.Drawing.Size(550, 20);
            this.checkBoxOznaczajZamowieniaJakoRealizowane.TabIndex = 10;
            this.checkBoxOznaczajZamowieniaJakoRealizowane.Text = "Oznaczaj zamówienia jako realizowane w Mozarcie";
            // 
            // comboBoxDomyslnyTypZleceniaDlaZamowien
            // 
            this.comboBoxDomyslnyTypZleceniaDlaZamowien.Location = new System.Drawing.Point(36, 216);
            this.comboBoxDomyslnyTypZleceniaDlaZamowien.Name = "comboBoxDomyslnyTypZleceniaDlaZamowien";
            this.comboBoxDomyslnyTypZleceniaDlaZamowien.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxDomyslnyTypZleceniaDlaZamowien.Properties.Items.AddRange(new object[] {
						"P",
						"M"});
            this.comboBoxDomyslnyTypZleceniaDlaZamowien.Size = new System.Drawing.Size(550, 20);
            this.comboBoxDomyslnyTypZleceniaDlaZamowien.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.comboBoxDomyslnyTypZleceniaDlaZamowien.TabIndex = 23;
            // 
            // spinEditDomyslnaIloscLadowanychDniDlaZamowien
            // 
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.EditValue = new decimal(new int[] {
						21,
						0,
						0,
						0});
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.Location = new System.Drawing.Point(36, 256);
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.Name = "spinEditDomyslnaIloscLadowanychDniDlaZamowien";
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.Properties.Mask.EditMask = "n0";
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.Properties.SpinStyle = DevExpress.XtraEditors.Controls.SpinStyles.Vertical;
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.Size = new System.Drawing.Size(550, 20);
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.TabIndex = 44;
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowien.EditValueChanged += new System.EventHandler(this.spinEdit1_EditValueChanged);
            // 
            // checkBoxPrognozaGenerujDlaWybranych
            // 
            this.checkBoxPrognozaGenerujDlaWybranych.Location = new System.Drawing.Point(36, 280);
            this.checkBoxPrognozaGenerujDlaWybranych.Name = "checkBoxPrognozaGenerujDlaWybranych";
            this.checkBoxPrognozaGenerujDlaWybranych.Size = new System.Drawing.Size(550, 20);
            this.checkBoxPrognozaGenerujDlaWybranych.TabIndex = 47;
            this.checkBoxPrognozaGenerujDlaWybranych.Text = "Progonoza - generuj dla wybranych";
            // 
            // checkBoxWczytujZD
            // 
            this.checkBoxWczytujZD.Location = new System.Drawing.Point(36, 304);
            this.checkBoxWczytujZD.Name = "checkBoxWczytujZD";
            this.checkBoxWczytujZD.Size = new System.Drawing.Size(550, 20);
            this.checkBoxWczytujZD.TabIndex = 48;
            this.checkBoxWczytujZD.Text = "Wczytuj zamówienia do dostawców";
            // 
            // cmbTypZlecenia
            // 
            this.cmbTypZlecenia.Location = new System.Drawing.Point(24, 305);
            this.cmbTypZlecenia.Name = "cmbTypZlecenia";
            this.cmbTypZlecenia.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTypZlecenia.Properties.Items.AddRange(new object[] {
						"P",
						"M"});
            this.cmbTypZlecenia.Size = new System.Drawing.Size(554, 20);
            this.cmbTypZlecenia.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.cmbTypZlecenia.TabIndex = 13;
            // 
            // cWybranyRekordTlo
            // 
            this.cWybranyRekordTlo.EditValue = System.Drawing.Color.Empty;
            this.cWybranyRekordTlo.Location = new System.Drawing.Point(24, 345);
            this.cWybranyRekordTlo.Name = "cWybranyRekordTlo";
            this.cWybranyRekordTlo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cWybranyRekordTlo.Size = new System.Drawing.Size(554, 20);
            this.cWybranyRekordTlo.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.cWybranyRekordTlo.TabIndex = 5;
            // 
            // spinEditSzerokoscWydzialy
            // 
            this.spinEditSzerokoscWydzialy.EditValue = new decimal(new int[] {
						0,
						0,
						0,
						0});
            this.spinEditSzerokoscWydzialy.Location = new System.Drawing.Point(24, 385);
            this.spinEditSzerokoscWydzialy.Name = "spinEditSzerokoscWydzialy";
            this.spinEditSzerokoscWydzialy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditSzerokoscWydzialy.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSzerokoscWydzialy.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSzerokoscWydzialy.Properties.SpinStyle = DevExpress.XtraEditors.Controls.SpinStyles.Vertical;
            this.spinEditSzerokoscWydzialy.Size = new System.Drawing.Size(554, 20);
            this.spinEditSzerokoscWydzialy.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditSzerokoscWydzialy.TabIndex = 2;
            // 
            // radioGroupTypKalendarzaTygodniowego
            // 
            this.radioGroupTypKalendarzaTygodniowego.Location = new System.Drawing.Point(24, 449);
            this.radioGroupTypKalendarzaTygodniowego.MenuManager = this.ribbonControl1;
            this.radioGroupTypKalendarzaTygodniowego.Name = "radioGroupTypKalendarzaTygodniowego";
            this.radioGroupTypKalendarzaTygodniowego.Properties.AllowAsyncSelection = false;
            this.radioGroupTypKalendarzaTygodniowego.Properties.Columns = 1;
            this.radioGroupTypKalendarzaTygodniowego.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
						new DevExpress.XtraEditors.Controls.RadioGroupItem((short)(0), "Pierwszy pełny tydzień roku (ISO)"),
						new DevExpress.XtraEditors.Controls.RadioGroupItem((short)1, "Pierwszy niepełny tydzień roku (rozpoczyna się 1.01)")});
            this.radioGroupTypKalendarzaTygodniowego.Size = new System.Drawing.Size(554, 146);
            this.radioGroupTypKalendarzaTygodniowego.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.radioGroupTypKalendarzaTygodniowego.TabIndex = 74;
            this.radioGroupTypKalendarzaTygodniowego.SelectedIndexChanged += new System.EventHandler(this.radioGroupTypKalendarzaTygodniowego_SelectedIndexChanged);
            // 
            // radioGroupRodzajHarmonogramowania
            // 
            this.radioGroupRodzajHarmonogramowania.EditValue = 0;
            this.radioGroupRodzajHarmonogramowania.Location = new System.Drawing.Point(594, 106);
            this.radioGroupRodzajHarmonogramowania.Name = "radioGroupRodzajHarmonogramowania";
            this.radioGroupRodzajHarmonogramowania.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
						new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Na zleceniach"),
						new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Na operacjach")});
            this.radioGroupRodzajHarmonogramowania.Size = new System.Drawing.Size(594, 34);
            this.radioGroupRodzajHarmonogramowania.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.radioGroupRodzajHarmonogramowania.TabIndex = 14;
            this.radioGroupRodzajHarmonogramowania.Visible = false;

            //checkEditCzyUdostepniacEksportDoBazy
            this.checkEditCzyUdostepniacEksportDoBazy.Location = new System.Drawing.Point(594, 82);
            this.checkEditCzyUdostepniacEksportDoBazy.MenuManager = this.ribbonControl1;
            this.checkEditCzyUdostepniacEksportDoBazy.Name = "checkEditCzyUdostepniacEksportDoBazy";
            this.checkEditCzyUdostepniacEksportDoBazy.Properties.Caption = "Czy udostępniać eksport prognozy do bazy";
            this.checkEditCzyUdostepniacEksportDoBazy.Size = new System.Drawing.Size(594, 20);
            this.checkEditCzyUdostepniacEksportDoBazy.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyUdostepniacEksportDoBazy.TabIndex = 0;
            this.checkEditCzyUdostepniacEksportDoBazy.CheckedChanged += new System.EventHandler(checkEditCzyUdostepniacEksportDoBazy_CheckedChanged);

            this.checkEditAktualizacjaStruktury.Location = new System.Drawing.Point(594, 82);
            this.checkEditAktualizacjaStruktury.MenuManager = this.ribbonControl1;
            this.checkEditAktualizacjaStruktury.Name = "checkEditAktualizacjaStruktury";
            this.checkEditAktualizacjaStruktury.Properties.Caption = "Wyświetl w menu kontekstowym PPM";
            this.checkEditAktualizacjaStruktury.Size = new System.Drawing.Size(594, 20);
            this.checkEditAktualizacjaStruktury.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditAktualizacjaStruktury.TabIndex = 0;




            // 
            // checkBoxFiltrWysylki
            // 
            this.checkBoxFiltrWysylki.Location = new System.Drawing.Point(24, 73);
            this.checkBoxFiltrWysylki.Name = "checkBoxFiltrWysylki";
            this.checkBoxFiltrWysylki.Size = new System.Drawing.Size(554, 20);
            this.checkBoxFiltrWysylki.TabIndex = 8;
            this.checkBoxFiltrWysylki.Text = "Wysyłka konieczna do zamknięcia zlecenia";
            // 
            // checkBoxGrupowanie
            // 
            this.checkBoxGrupowanie.Location = new System.Drawing.Point(24, 97);
            this.checkBoxGrupowanie.Name = "checkBoxGrupowanie";
            this.checkBoxGrupowanie.Size = new System.Drawing.Size(554, 20);
            this.checkBoxGrupowanie.TabIndex = 0;
            this.checkBoxGrupowanie.Text = "Grupowanie";
            // 
            // checkBoxFiltrowanie
            // 
            this.checkBoxFiltrowanie.Location = new System.Drawing.Point(24, 121);
            this.checkBoxFiltrowanie.Name = "checkBoxFiltrowanie";
            this.checkBoxFiltrowanie.Size = new System.Drawing.Size(554, 20);
            this.checkBoxFiltrowanie.TabIndex = 1;
            this.checkBoxFiltrowanie.Text = "Filtrowanie";
            // 
            // checkBoxZawansowaneFiltrowanie
            // 
            this.checkBoxZawansowaneFiltrowanie.Location = new System.Drawing.Point(24, 145);
            this.checkBoxZawansowaneFiltrowanie.Name = "checkBoxZawansowaneFiltrowanie";
            this.checkBoxZawansowaneFiltrowanie.Size = new System.Drawing.Size(554, 20);
            this.checkBoxZawansowaneFiltrowanie.TabIndex = 4;
            this.checkBoxZawansowaneFiltrowanie.Text = "Zaawansowane Filtrowanie";
            // 
            // checkBoxPokazujPodpowiedzi
            // 
            this.checkBoxPokazujPodpowiedzi.Location = new System.Drawing.Point(24, 169);
            this.checkBoxPokazujPodpowiedzi.Name = "checkBoxPokazujPodpowiedzi";
            this.checkBoxPokazujPodpowiedzi.Size = new System.Drawing.Size(554, 20);
            this.checkBoxPokazujPodpowiedzi.TabIndex = 9;
            this.checkBoxPokazujPodpowiedzi.Text = "Pokazuj podpowiedzi";
            // 
            // checkBoxZezwalajNaZleceniaBezOperacji
            // 
            this.checkBoxZezwalajNaZleceniaBezOperacji.Location = new System.Drawing.Point(24, 193);
            this.checkBoxZezwalajNaZleceniaBezOperacji.Name = "checkBoxZezwalajNaZleceniaBezOperacji";
            this.checkBoxZezwalajNaZleceniaBezOperacji.Size = new System.Drawing.Size(554, 20);
            this.checkBoxZezwalajNaZleceniaBezOperacji.TabIndex = 19;
            this.checkBoxZezwalajNaZleceniaBezOperacji.Text = "Pozwalaj na zlecenia bez operacji";
            // 
            // checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia
            // 
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia.Location = new System.Drawing.Point(24, 241);
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia.Name = "checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia";
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia.Size = new System.Drawing.Size(554, 20);
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia.TabIndex = 20;
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia.Text = "Pokazuj okno edycji przed wydrukiem karty zlecenia";
            // 
            // cmdClearZlec
            // 
            this.cmdClearZlec.Location = new System.Drawing.Point(24, 47);
            this.cmdClearZlec.Name = "cmdClearZlec";
            this.cmdClearZlec.Size = new System.Drawing.Size(554, 22);
            this.cmdClearZlec.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.cmdClearZlec.TabIndex = 10;
            this.cmdClearZlec.Text = "&Usuń ustawienia ekranu";
            this.cmdClearZlec.Click += new System.EventHandler(this.cmdClearZlec_Click);
            // 
            // lookUpEditMagazynSurowcow
            // 
            this.lookUpEditMagazynSurowcow.Location = new System.Drawing.Point(24, 63);
            this.lookUpEditMagazynSurowcow.Name = "lookUpEditMagazynSurowcow";
            this.lookUpEditMagazynSurowcow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynSurowcow.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynSurowcow.Properties.DataSource = this.dataView1;
            this.lookUpEditMagazynSurowcow.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynSurowcow.Properties.NullText = "";
            this.lookUpEditMagazynSurowcow.Properties.ValueMember = "ID";
            this.lookUpEditMagazynSurowcow.Size = new System.Drawing.Size(1176, 20);
            this.lookUpEditMagazynSurowcow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynSurowcow.TabIndex = 30;
            // 
            // lookUpEditMagazynPolproduktow
            // 
            this.lookUpEditMagazynPolproduktow.Location = new System.Drawing.Point(24, 103);
            this.lookUpEditMagazynPolproduktow.Name = "lookUpEditMagazynPolproduktow";
            this.lookUpEditMagazynPolproduktow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynPolproduktow.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynPolproduktow.Properties.DataSource = this.dataView1;
            this.lookUpEditMagazynPolproduktow.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynPolproduktow.Properties.NullText = "";
            this.lookUpEditMagazynPolproduktow.Properties.ValueMember = "ID";
            this.lookUpEditMagazynPolproduktow.Size = new System.Drawing.Size(1176, 20);
            this.lookUpEditMagazynPolproduktow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynPolproduktow.TabIndex = 32;
            // 
            // lookUpEditMagazynProduktow
            // 
            this.lookUpEditMagazynProduktow.Location = new System.Drawing.Point(24, 143);
            this.lookUpEditMagazynProduktow.Name = "lookUpEditMagazynProduktow";
            this.lookUpEditMagazynProduktow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynProduktow.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynProduktow.Properties.DataSource = this.dataView1;
            this.lookUpEditMagazynProduktow.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynProduktow.Properties.NullText = "";
            this.lookUpEditMagazynProduktow.Properties.ValueMember = "ID";
            this.lookUpEditMagazynProduktow.Size = new System.Drawing.Size(1176, 20);
            this.lookUpEditMagazynProduktow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynProduktow.TabIndex = 34;
            // 
            // lookUpEditMagazynBrakow
            // 
            this.lookUpEditMagazynBrakow.Location = new System.Drawing.Point(24, 183);
            this.lookUpEditMagazynBrakow.Name = "lookUpEditMagazynBrakow";
            this.lookUpEditMagazynBrakow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynBrakow.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynBrakow.Properties.DataSource = this.dataView1;
            this.lookUpEditMagazynBrakow.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynBrakow.Properties.NullText = "";
            this.lookUpEditMagazynBrakow.Properties.ValueMember = "ID";
            this.lookUpEditMagazynBrakow.Size = new System.Drawing.Size(1176, 20);
            this.lookUpEditMagazynBrakow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynBrakow.TabIndex = 36;
            // 
            // lookUpEditMagazynOdpadow
            // 
            this.lookUpEditMagazynOdpadow.Location = new System.Drawing.Point(24, 223);
            this.lookUpEditMagazynOdpadow.Name = "lookUpEditMagazynOdpadow";
            this.lookUpEditMagazynOdpadow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynOdpadow.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynOdpadow.Properties.DataSource = this.dataView1;
            this.lookUpEditMagazynOdpadow.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynOdpadow.Properties.NullText = "";
            this.lookUpEditMagazynOdpadow.Properties.ValueMember = "ID";
            this.lookUpEditMagazynOdpadow.Size = new System.Drawing.Size(1176, 20);
            this.lookUpEditMagazynOdpadow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynOdpadow.TabIndex = 38;
            // 
            // lookUpEditMagazynWejsciowyKL
            // 
            this.lookUpEditMagazynWejsciowyKL.Location = new System.Drawing.Point(24, 263);
            this.lookUpEditMagazynWejsciowyKL.Name = "lookUpEditMagazynWejsciowyKL";
            this.lookUpEditMagazynWejsciowyKL.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynWejsciowyKL.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynWejsciowyKL.Properties.DataSource = this.dataView1;
            this.lookUpEditMagazynWejsciowyKL.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynWejsciowyKL.Properties.NullText = "";
            this.lookUpEditMagazynWejsciowyKL.Properties.ValueMember = "ID";
            this.lookUpEditMagazynWejsciowyKL.Size = new System.Drawing.Size(1176, 20);
            this.lookUpEditMagazynWejsciowyKL.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynWejsciowyKL.TabIndex = 40;
            // 
            // spinEditDomyslnaPrecyzja
            // 
            this.spinEditDomyslnaPrecyzja.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEditDomyslnaPrecyzja.Location = new System.Drawing.Point(24, 327);
            this.spinEditDomyslnaPrecyzja.Name = "spinEditDomyslnaPrecyzja";
            this.spinEditDomyslnaPrecyzja.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditDomyslnaPrecyzja.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditDomyslnaPrecyzja.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditDomyslnaPrecyzja.Properties.Mask.EditMask = "n0";
            this.spinEditDomyslnaPrecyzja.Properties.SpinStyle = DevExpress.XtraEditors.Controls.SpinStyles.Vertical;
            this.spinEditDomyslnaPrecyzja.Size = new System.Drawing.Size(1176, 20);
            this.spinEditDomyslnaPrecyzja.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditDomyslnaPrecyzja.TabIndex = 42;
            // 
            // spinEditDomyslnaPrecyzjaCen
            // 
            this.spinEditDomyslnaPrecyzjaCen.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEditDomyslnaPrecyzjaCen.Location = new System.Drawing.Point(24, 367);
            this.spinEditDomyslnaPrecyzjaCen.Name = "spinEditDomyslnaPrecyzjaCen";
            this.spinEditDomyslnaPrecyzjaCen.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditDomyslnaPrecyzjaCen.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditDomyslnaPrecyzjaCen.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditDomyslnaPrecyzjaCen.Properties.Mask.EditMask = "n0";
            this.spinEditDomyslnaPrecyzjaCen.Properties.SpinStyle = DevExpress.XtraEditors.Controls.SpinStyles.Vertical;
            this.spinEditDomyslnaPrecyzjaCen.Size = new System.Drawing.Size(1176, 20);
            this.spinEditDomyslnaPrecyzjaCen.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditDomyslnaPrecyzjaCen.TabIndex = 44;
            // 
            // checkBoxKontrolaPrecyzji
            // 
            this.checkBoxKontrolaPrecyzji.Location = new System.Drawing.Point(24, 287);
            this.checkBoxKontrolaPrecyzji.Name = "checkBoxKontrolaPrecyzji";
            this.checkBoxKontrolaPrecyzji.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxKontrolaPrecyzji.Size = new System.Drawing.Size(1176, 20);
            this.checkBoxKontrolaPrecyzji.TabIndex = 41;
            this.checkBoxKontrolaPrecyzji.Text = " Czy kontrolować precyzję";
            // 
            // simpleButtonPrzywrocUstawieniaMagazynow
            // 
            this.simpleButtonPrzywrocUstawieniaMagazynow.Location = new System.Drawing.Point(24, 391);
            this.simpleButtonPrzywrocUstawieniaMagazynow.Name = "simpleButtonPrzywrocUstawieniaMagazynow";
            this.simpleButtonPrzywrocUstawieniaMagazynow.Size = new System.Drawing.Size(1176, 22);
            this.simpleButtonPrzywrocUstawieniaMagazynow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.simpleButtonPrzywrocUstawieniaMagazynow.TabIndex = 46;
            this.simpleButtonPrzywrocUstawieniaMagazynow.Text = "Przywróć domyślne ustawienia magazynów";
            this.simpleButtonPrzywrocUstawieniaMagazynow.Click += new System.EventHandler(this.simpleButtonPrzywrocUstawieniaMagazynow_Click);
            // 
            // wybCenyProduktu
            // 
            this.wybCenyProduktu.EditValue = "plus koszt pracy";
            this.wybCenyProduktu.Location = new System.Drawing.Point(24, 63);
            this.wybCenyProduktu.Name = "wybCenyProduktu";
            this.wybCenyProduktu.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.wybCenyProduktu.Properties.Items.AddRange(new object[] {
						"plus koszt pracy",
						"plus operacje",
						"ewidencyjna",
						"tylko materiały"});
            this.wybCenyProduktu.Size = new System.Drawing.Size(1176, 20);
            this.wybCenyProduktu.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.wybCenyProduktu.TabIndex = 49;
            // 
            // radioJednostkaCzasuStruktury
            // 
            this.radioJednostkaCzasuStruktury.EditValue = 0;
            this.radioJednostkaCzasuStruktury.Location = new System.Drawing.Point(24, 103);
            this.radioJednostkaCzasuStruktury.Name = "radioJednostkaCzasuStruktury";
            this.radioJednostkaCzasuStruktury.Properties.Columns = 1;
            this.radioJednostkaCzasuStruktury.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
						new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "minuty"),
						new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "sekundy"),
						new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "godziny")});
            this.radioJednostkaCzasuStruktury.Size = new System.Drawing.Size(1176, 109);
            this.radioJednostkaCzasuStruktury.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.radioJednostkaCzasuStruktury.TabIndex = 55;
            this.radioJednostkaCzasuStruktury.ToolTip = "Zerowa stawka w produkcie";
            // 
            // checkKosztyMaszyn
            // 
            this.checkKosztyMaszyn.EditValue = true;
            this.checkKosztyMaszyn.Location = new System.Drawing.Point(24, 216);
            this.checkKosztyMaszyn.Name = "checkKosztyMaszyn";
            this.checkKosztyMaszyn.Properties.Caption = "Uwzględniać koszty maszyn";
            this.checkKosztyMaszyn.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkKosztyMaszyn.Size = new System.Drawing.Size(1176, 22);
            this.checkKosztyMaszyn.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkKosztyMaszyn.TabIndex = 51;
            // 
            // checkEditBrakiKooperBezPracy
            // 
            this.checkEditBrakiKooperBezPracy.Location = new System.Drawing.Point(24, 242);
            this.checkEditBrakiKooperBezPracy.Name = "checkEditBrakiKooperBezPracy";
            this.checkEditBrakiKooperBezPracy.Properties.Caption = "Braki kooperacji bez kosztów pracy";
            this.checkEditBrakiKooperBezPracy.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditBrakiKooperBezPracy.Size = new System.Drawing.Size(1176, 22);
            this.checkEditBrakiKooperBezPracy.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditBrakiKooperBezPracy.TabIndex = 52;
            // 
            // checkPrzenosKosztyBrakowNaPW
            // 
            this.checkPrzenosKosztyBrakowNaPW.Location = new System.Drawing.Point(24, 268);
            this.checkPrzenosKosztyBrakowNaPW.Name = "checkPrzenosKosztyBrakowNaPW";
            this.checkPrzenosKosztyBrakowNaPW.Properties.Caption = "Przenoś koszty braków na PW";
            this.checkPrzenosKosztyBrakowNaPW.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkPrzenosKosztyBrakowNaPW.Size = new System.Drawing.Size(1176, 22);
            this.checkPrzenosKosztyBrakowNaPW.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkPrzenosKosztyBrakowNaPW.TabIndex = 56;
            // 
            // radioZerowaStawka
            // 
            this.radioZerowaStawka.EditValue = 0;
            this.radioZerowaStawka.Location = new System.Drawing.Point(36, 369);
            this.radioZerowaStawka.Name = "radioZerowaStawka";
            this.radioZerowaStawka.Properties.Columns = 1;
            this.radioZerowaStawka.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
						new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "sygnalizuj"),
						new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "zezwalaj"),
						new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "zabraniaj")});
            this.radioZerowaStawka.Size = new System.Drawing.Size(1152, 119);
            this.radioZerowaStawka.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.radioZerowaStawka.TabIndex = 3;
            this.radioZerowaStawka.ToolTip = "Zerowa stawka w produkcie";
            // 
            // textStawkaZaGodzine
            // 
            this.textStawkaZaGodzine.EditValue = new decimal(new int[] {
						0,
						0,
						0,
						0});
            this.textStawkaZaGodzine.Location = new System.Drawing.Point(36, 646);
            this.textStawkaZaGodzine.Name = "textStawkaZaGodzine";
            this.textStawkaZaGodzine.Properties.DisplayFormat.FormatString = "c2";
            this.textStawkaZaGodzine.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaZaGodzine.Properties.EditFormat.FormatString = "c2";
            this.textStawkaZaGodzine.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaZaGodzine.Properties.Mask.EditMask = "c2";
            this.textStawkaZaGodzine.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textStawkaZaGodzine.Size = new System.Drawing.Size(1152, 20);
            this.textStawkaZaGodzine.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.textStawkaZaGodzine.TabIndex = 5;
            // 
            // radioTypStawki
            // 
            this.radioTypStawki.EditValue = 0;
            this.radioTypStawki.Location = new System.Drawing.Point(36, 508);
            this.radioTypStawki.Name = "radioTypStawki";
            this.radioTypStawki.Properties.Columns = 1;
            this.radioTypStawki.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
						new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "brak"),
						new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "akordowa"),
						new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "godzinowa")});
            this.radioTypStawki.Size = new System.Drawing.Size(1152, 118);
            this.radioTypStawki.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.radioTypStawki.TabIndex = 0;
            this.radioTypStawki.ToolTip = "Domyślny typ stawki";
            this.radioTypStawki.SelectedIndexChanged += new System.EventHandler(this.radioTypStawki_SelectedIndexChanged);
            // 
            // spinEditMaksIlZlecEksp
            // 
            this.spinEditMaksIlZlecEksp.EditValue = new decimal(new int[] {
						1,
						0,
						0,
						0});
            this.spinEditMaksIlZlecEksp.Location = new System.Drawing.Point(36, 304);
            this.spinEditMaksIlZlecEksp.Name = "spinEditMaksIlZlecEksp";
            this.spinEditMaksIlZlecEksp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditMaksIlZlecEksp.Properties.Mask.EditMask = "d";
            this.spinEditMaksIlZlecEksp.Properties.MaxValue = new decimal(new int[] {
						1000,
						0,
						0,
						0});
            this.spinEditMaksIlZlecEksp.Properties.MinValue = new decimal(new int[] {
						1,
						0,
						0,
						0});
            this.spinEditMaksIlZlecEksp.Size = new System.Drawing.Size(1152, 20);
            this.spinEditMaksIlZlecEksp.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditMaksIlZlecEksp.TabIndex = 66;
            this.spinEditMaksIlZlecEksp.ToolTip = "Maksymalna ilość zleceń typu Ekspres, które można bilansować jednocześnie";
            // 
            // checkEditCzyBilansEuwp
            // 
            this.checkEditCzyBilansEuwp.Location = new System.Drawing.Point(36, 80);
            this.checkEditCzyBilansEuwp.Name = "checkEditCzyBilansEuwp";
            this.checkEditCzyBilansEuwp.Properties.Caption = "Kontrola EUWP podczas bilansowania zlecenia";
            this.checkEditCzyBilansEuwp.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyBilansEuwp.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyBilansEuwp.Size = new System.Drawing.Size(1152, 22);
            this.checkEditCzyBilansEuwp.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyBilansEuwp.TabIndex = 62;
            this.checkEditCzyBilansEuwp.ToolTip = "Czy w trakcie bilansowania produktu brać pod uwagę EUWP (ekonomicznie uzasadniona " +
    "wielkość produkcji)";
            // 
            // checkEditCzyBilansStMin
            // 
            this.checkEditCzyBilansStMin.Location = new System.Drawing.Point(36, 106);
            this.checkEditCzyBilansStMin.Name = "checkEditCzyBilansStMin";
            this.checkEditCzyBilansStMin.Properties.Caption = "Kontrola stanu minimalnego  podczas bilansowania";
            this.checkEditCzyBilansStMin.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyBilansStMin.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyBilansStMin.Size = new System.Drawing.Size(1152, 22);
            this.checkEditCzyBilansStMin.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyBilansStMin.TabIndex = 63;
            this.checkEditCzyBilansStMin.ToolTip = "Czy w trakcie bilansowania produktu brać pod uwagę stan minimalny";
            // 
            // checkEditCzyBilansZlecMag
            // 
            this.checkEditCzyBilansZlecMag.Location = new System.Drawing.Point(36, 132);
            this.checkEditCzyBilansZlecMag.Name = "checkEditCzyBilansZlecMag";
            this.checkEditCzyBilansZlecMag.Properties.Caption = "Kontrola zleceń magazynowych podczas bilansowania";
            this.checkEditCzyBilansZlecMag.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyBilansZlecMag.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyBilansZlecMag.Size = new System.Drawing.Size(1152, 22);
            this.checkEditCzyBilansZlecMag.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyBilansZlecMag.TabIndex = 64;
            this.checkEditCzyBilansZlecMag.ToolTip = "Czy w trakcie bilansowania brać pod uwagę zlecenia magazynowe";
            // 
            // checkEditCzyBilansStan
            // 
            this.checkEditCzyBilansStan.Location = new System.Drawing.Point(36, 158);
            this.checkEditCzyBilansStan.Name = "checkEditCzyBilansStan";
            this.checkEditCzyBilansStan.Properties.Caption = "Kontrola stanu podczas bilansowania";
            this.checkEditCzyBilansStan.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyBilansStan.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyBilansStan.Size = new System.Drawing.Size(1152, 22);
            this.checkEditCzyBilansStan.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyBilansStan.TabIndex = 65;
            this.checkEditCzyBilansStan.ToolTip = "Czy w trakcie bilansowania brać pod uwagę stany magazynowe";
            // 
            // checkEditCzyParametryBilansu
            // 
            this.checkEditCzyParametryBilansu.Location = new System.Drawing.Point(36, 184);
            this.checkEditCzyParametryBilansu.Name = "checkEditCzyParametryBilansu";
            this.checkEditCzyParametryBilansu.Properties.Caption = "Czy pokazywać parametry bilansu";
            this.checkEditCzyParametryBilansu.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyParametryBilansu.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyParametryBilansu.Size = new System.Drawing.Size(1152, 22);
            this.checkEditCzyParametryBilansu.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyParametryBilansu.TabIndex = 68;
            this.checkEditCzyParametryBilansu.ToolTip = "Czy przed bilansowaniem pokazywać parametry bilansu";
            // 
            // checkEditCzyGenerowacPodzleceniaNaPolprodukty
            // 
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.Location = new System.Drawing.Point(36, 210);
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.Name = "checkEditCzyGenerowacPodzleceniaNaPolprodukty";
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.Properties.Caption = "Czy generować podzlecenia na półprodukty?";
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.Size = new System.Drawing.Size(1152, 22);
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.TabIndex = 69;
            this.checkEditCzyGenerowacPodzleceniaNaPolprodukty.ToolTip = "Czy przed bilansowaniem pokazywać parametry bilansu";
            // 
            // checkEditCzyWybieracDostawyPodczasBilansowania
            // 
            this.checkEditCzyWybieracDostawyPodczasBilansowania.Location = new System.Drawing.Point(36, 236);
            this.checkEditCzyWybieracDostawyPodczasBilansowania.Name = "checkEditCzyWybieracDostawyPodczasBilansowania";
            this.checkEditCzyWybieracDostawyPodczasBilansowania.Properties.Caption = "Czy wybierać dostawy podczas bilansowania?";
            this.checkEditCzyWybieracDostawyPodczasBilansowania.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyWybieracDostawyPodczasBilansowania.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyWybieracDostawyPodczasBilansowania.Size = new System.Drawing.Size(1152, 22);
            this.checkEditCzyWybieracDostawyPodczasBilansowania.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyWybieracDostawyPodczasBilansowania.TabIndex = 70;
            this.checkEditCzyWybieracDostawyPodczasBilansowania.ToolTip = "Czy przed bilansowaniem pokazywać parametry bilansu";
            // 
            // checkedListBilansMag
            // 
            this.checkedListBilansMag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBilansMag.Location = new System.Drawing.Point(48, 361);
            this.checkedListBilansMag.Name = "checkedListBilansMag";
            this.checkedListBilansMag.Size = new System.Drawing.Size(1128, 88);
            this.checkedListBilansMag.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkedListBilansMag.TabIndex = 0;
            // 
			// checkEditRozneDatyOperacji
			// 
			this.checkEditRozneDatyOperacji.Location = new System.Drawing.Point(24, 47);
			this.checkEditRozneDatyOperacji.Name = "checkEditRozneDatyOperacji";
			this.checkEditRozneDatyOperacji.Properties.Caption = "Daty na operacjach różne od daty dokumentów";
			this.checkEditRozneDatyOperacji.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this.checkEditRozneDatyOperacji.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.checkEditRozneDatyOperacji.Size = new System.Drawing.Size(554, 22);
			this.checkEditRozneDatyOperacji.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
			this.checkEditRozneDatyOperacji.TabIndex = 62;
			this.checkEditRozneDatyOperacji.ToolTip = "CZy wyświetlać na liście składników usługi";
			// 
			// checkOper
			// 
			this.checkOper.Location = new System.Drawing.Point(24, 73);
			this.checkOper.Name = "checkOper";
			this.checkOper.Properties.Caption = "Sprawdzaj kompletność operacji";
			this.checkOper.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this.checkOper.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.checkOper.Size = new System.Drawing.Size(554, 22);
			this.checkOper.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
			this.checkOper.TabIndex = 64;
			this.checkOper.ToolTip = "Czy w trakcie raportowania na ekranie zleceń zamykać ekran raportu";
			// 
			// checkEditRapZlecKoniec
			// 
			this.checkEditRapZlecKoniec.Location = new System.Drawing.Point(24, 99);
			this.checkEditRapZlecKoniec.Name = "checkEditRapZlecKoniec";
			this.checkEditRapZlecKoniec.Properties.Caption = "Zamykanie ekranu raportu, na ekranie zleceń";
			this.checkEditRapZlecKoniec.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this.checkEditRapZlecKoniec.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.checkEditRapZlecKoniec.Size = new System.Drawing.Size(554, 22);
			this.checkEditRapZlecKoniec.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
			this.checkEditRapZlecKoniec.TabIndex = 63;
			this.checkEditRapZlecKoniec.ToolTip = "Czy w trakcie raportowania na ekranie zleceń zamykać ekran raportu";
			// 
			// checkEditCzyPrzydzielacKodemPaskowym
			// 
			this.checkEditCzyPrzydzielacKodemPaskowym.Enabled = false;
			this.checkEditCzyPrzydzielacKodemPaskowym.Location = new System.Drawing.Point(24, 125);
			this.checkEditCzyPrzydzielacKodemPaskowym.Name = "checkEditCzyPrzydzielacKodemPaskowym";
			this.checkEditCzyPrzydzielacKodemPaskowym.Properties.Caption = "Przydzielanie pracownika czytnikiem kodów kreskowych";
        }
        #endregion
    }
}
