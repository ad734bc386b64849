namespace Alrizo
{
    public partial class Konfiguracja : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager c = new System.ComponentModel.ComponentResourceManager(typeof(Konfiguracja));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions d = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject e = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject g = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject i = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject j = new DevExpress.Utils.SerializableAppearanceObject();
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(lookUpEditBrakiPw));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkPodwojnyZapisRW));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEdycjaRw));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditCzySprawdzacStanyDlaRW));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkKategRaport));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkCzyUsuwacDokumentyZMagazynu));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkPw));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkRw));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkRp));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkRpp));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkWZ));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkMM));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkBoxWlaczMechanizmHarmonogramowania));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditRaportZleceniaPobierajStany));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditRaportZleceniaPobierajZalaczniki));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditKalendarzeZleceniaCzyWalidowacDaty));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(simpleButtonZalacznikiZasobySieciowe));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditPokazujZdarzenia));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditRezerwacjePonadStanUwzgledniajPrzyStanie));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(memoDodatkoweZKDokumenty));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(simpleButtonMagazynTechnicznaKonfiguracja));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(spinEditRozmiarGlobalna));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(textBoxNazwaCzcionkiGlobalna));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(colorEditGlobalna));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkBoxBoldGlobalna));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkBoxItalicGlobalna));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkBoxUnderlineGlobalna));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(buttonGlobalna));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Controls.Add((System.Windows.Forms.Control)(checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow));
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Location = new System.Drawing.Point(0, 58);
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Name = "KonfiguracjalayoutControl1ConvertedLayout";
            KonfiguracjalayoutControl1ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(1864, 507, 1024, 543));
            KonfiguracjalayoutControl1ConvertedLayout.Root = (layoutControlGroup1);
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).Size = new System.Drawing.Size(1224, 730);
            ((System.Windows.Forms.Control)(KonfiguracjalayoutControl1ConvertedLayout)).TabIndex = 3;
            ((System.Windows.Forms.Control)(checkEditInicjalizowacCeneTowaruZaopatrzenia)).Location = new System.Drawing.Point(36, 262);
            ((System.Windows.Forms.Control)(checkEditInicjalizowacCeneTowaruZaopatrzenia)).Name = "checkEditInicjalizowacCeneTowaruZaopatrzenia";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditInicjalizowacCeneTowaruZaopatrzenia.Properties)).Caption = "Czy inicjalizować cenę towaru na ekranie zaopatrzenia?";
            (checkEditInicjalizowacCeneTowaruZaopatrzenia.Properties).CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditInicjalizowacCeneTowaruZaopatrzenia.Properties)).GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            ((System.Windows.Forms.Control)(checkEditInicjalizowacCeneTowaruZaopatrzenia)).Size = new System.Drawing.Size(1152, 22);
            ((DevExpress.XtraEditors.BaseControl)(checkEditInicjalizowacCeneTowaruZaopatrzenia)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(checkEditInicjalizowacCeneTowaruZaopatrzenia)).TabIndex = 105;
            ((DevExpress.XtraEditors.BaseControl)(checkEditInicjalizowacCeneTowaruZaopatrzenia)).ToolTip = "Czy uzupełniać cenę magazynową dla towarów inicjalizowanych na ekranie generowani" +
    "a zaopatrzenia?";
            checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec.Location = new System.Drawing.Point(24, 265);
            checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec.Name = "checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec";
            checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec.Size = new System.Drawing.Size(554, 20);
            checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec.TabIndex = 103;
            checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec.Text = "Pomijaj weekendy podczas wyliczania daty realizacji zlecenia";
            checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec.UseVisualStyleBackColor = true;
            richTextBoxEpilogRaportu.DetectUrls = false;
            richTextBoxEpilogRaportu.Location = new System.Drawing.Point(36, 98);
            richTextBoxEpilogRaportu.Name = "richTextBoxEpilogRaportu";
            richTextBoxEpilogRaportu.Size = new System.Drawing.Size(1152, 454);
            richTextBoxEpilogRaportu.TabIndex = 81;
            richTextBoxEpilogRaportu.Text = "";
            richTextBoxEpilogZleceniaProdukcyjnego.DetectUrls = false;
            richTextBoxEpilogZleceniaProdukcyjnego.Location = new System.Drawing.Point(36, 98);
            richTextBoxEpilogZleceniaProdukcyjnego.Name = "richTextBoxEpilogZleceniaProdukcyjnego";
            richTextBoxEpilogZleceniaProdukcyjnego.Size = new System.Drawing.Size(1152, 454);
            richTextBoxEpilogZleceniaProdukcyjnego.TabIndex = 80;
            richTextBoxEpilogZleceniaProdukcyjnego.Text = "";
            textBoxNazwaCzcionki1.Location = new System.Drawing.Point(491, 197);
            textBoxNazwaCzcionki1.Name = "textBoxNazwaCzcionki1";
            textBoxNazwaCzcionki1.ReadOnly = true;
            textBoxNazwaCzcionki1.Size = new System.Drawing.Size(189, 20);
            textBoxNazwaCzcionki1.TabIndex = 1;
            textBoxNazwaCzcionki2.Location = new System.Drawing.Point(491, 314);
            textBoxNazwaCzcionki2.Name = "textBoxNazwaCzcionki2";
            textBoxNazwaCzcionki2.ReadOnly = true;
            textBoxNazwaCzcionki2.Size = new System.Drawing.Size(189, 20);
            textBoxNazwaCzcionki2.TabIndex = 15;
            rtbZamowieniaFiltr.DetectUrls = false;
            rtbZamowieniaFiltr.Location = new System.Drawing.Point(602, 63);
            rtbZamowieniaFiltr.Name = "rtbZamowieniaFiltr";
            rtbZamowieniaFiltr.Size = new System.Drawing.Size(598, 34);
            rtbZamowieniaFiltr.TabIndex = 5;
            rtbZamowieniaFiltr.Text = "";
            rtbPozycjeZamowieniaFiltr.DetectUrls = false;
            rtbPozycjeZamowieniaFiltr.Location = new System.Drawing.Point(602, 117);
            rtbPozycjeZamowieniaFiltr.Name = "rtbPozycjeZamowieniaFiltr";
            rtbPozycjeZamowieniaFiltr.Size = new System.Drawing.Size(598, 39);
            rtbPozycjeZamowieniaFiltr.TabIndex = 50;
            rtbPozycjeZamowieniaFiltr.Text = "";
            richTBKodGenerowaniaZlecen.DetectUrls = false;
            richTBKodGenerowaniaZlecen.Location = new System.Drawing.Point(602, 176);
            richTBKodGenerowaniaZlecen.Name = "richTBKodGenerowaniaZlecen";
            richTBKodGenerowaniaZlecen.Size = new System.Drawing.Size(598, 120);
            richTBKodGenerowaniaZlecen.TabIndex = 0;
            richTBKodGenerowaniaZlecen.Text = "";
            richTBZamowieniaKodWyboruPozycjiDoGeneracji.DetectUrls = false;
            richTBZamowieniaKodWyboruPozycjiDoGeneracji.Location = new System.Drawing.Point(602, 316);
            richTBZamowieniaKodWyboruPozycjiDoGeneracji.Name = "richTBZamowieniaKodWyboruPozycjiDoGeneracji";
            richTBZamowieniaKodWyboruPozycjiDoGeneracji.Size = new System.Drawing.Size(598, 129);
            richTBZamowieniaKodWyboruPozycjiDoGeneracji.TabIndex = 2;
            richTBZamowieniaKodWyboruPozycjiDoGeneracji.Text = "";
            richTextBoxKodDlaNowychZlecen.DetectUrls = false;
            richTextBoxKodDlaNowychZlecen.Location = new System.Drawing.Point(594, 204);
            richTextBoxKodDlaNowychZlecen.Name = "richTextBoxKodDlaNowychZlecen";
            richTextBoxKodDlaNowychZlecen.Size = new System.Drawing.Size(594, 490);
            richTextBoxKodDlaNowychZlecen.TabIndex = 17;
            richTextBoxKodDlaNowychZlecen.Text = "";
            richTextBoxPrologZlecenia.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            richTextBoxPrologZlecenia.DetectUrls = false;
            richTextBoxPrologZlecenia.Location = new System.Drawing.Point(594, 204);
            richTextBoxPrologZlecenia.Name = "richTextBoxPrologZlecenia";
            richTextBoxPrologZlecenia.Size = new System.Drawing.Size(594, 490);
            richTextBoxPrologZlecenia.TabIndex = 2;
            richTextBoxPrologZlecenia.Text = "";
            richTextBoxKodPrzygotowaniaRaportu.DetectUrls = false;
            richTextBoxKodPrzygotowaniaRaportu.Location = new System.Drawing.Point(24, 269);
            richTextBoxKodPrzygotowaniaRaportu.Name = "richTextBoxKodPrzygotowaniaRaportu";
            richTextBoxKodPrzygotowaniaRaportu.Size = new System.Drawing.Size(554, 437);
            richTextBoxKodPrzygotowaniaRaportu.TabIndex = 71;
            richTextBoxKodPrzygotowaniaRaportu.Text = "";
            richTextBoxPrologPozycji.DetectUrls = false;
            richTextBoxPrologPozycji.Location = new System.Drawing.Point(48, 283);
            richTextBoxPrologPozycji.Name = "richTextBoxPrologPozycji";
            richTextBoxPrologPozycji.Size = new System.Drawing.Size(1128, 399);
            richTextBoxPrologPozycji.TabIndex = 29;
            richTextBoxPrologPozycji.Text = "";
            richTextBoxEpilogDokumentow.DetectUrls = false;
            richTextBoxEpilogDokumentow.Location = new System.Drawing.Point(48, 283);
            richTextBoxEpilogDokumentow.Name = "richTextBoxEpilogDokumentow";
            richTextBoxEpilogDokumentow.Size = new System.Drawing.Size(1128, 399);
            richTextBoxEpilogDokumentow.TabIndex = 2;
            richTextBoxEpilogDokumentow.Text = "";
            checkBoxZezwalajNaZleceniaNaMaterialy.Location = new System.Drawing.Point(24, 217);
            checkBoxZezwalajNaZleceniaNaMaterialy.Name = "checkBoxZezwalajNaZleceniaNaMaterialy";
            checkBoxZezwalajNaZleceniaNaMaterialy.Size = new System.Drawing.Size(554, 20);
            checkBoxZezwalajNaZleceniaNaMaterialy.TabIndex = 100;
            checkBoxZezwalajNaZleceniaNaMaterialy.Text = "Pozwalaj na zlecenia na materiały";
            ((System.Windows.Forms.Control)(checkEditNaliczajKosztyWedlugPlanowanych)).Location = new System.Drawing.Point(24, 294);
            ((System.Windows.Forms.Control)(checkEditNaliczajKosztyWedlugPlanowanych)).Name = "checkEditNaliczajKosztyWedlugPlanowanych";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditNaliczajKosztyWedlugPlanowanych.Properties)).Caption = "Naliczaj koszty pracy według planowanych";
            (checkEditNaliczajKosztyWedlugPlanowanych.Properties).CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            ((System.Windows.Forms.Control)(checkEditNaliczajKosztyWedlugPlanowanych)).Size = new System.Drawing.Size(1176, 22);
            ((DevExpress.XtraEditors.BaseControl)(checkEditNaliczajKosztyWedlugPlanowanych)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(checkEditNaliczajKosztyWedlugPlanowanych)).TabIndex = 98;
            checkBoxZamowieniaUwzgledniajStanMinimalny.Location = new System.Drawing.Point(48, 116);
            checkBoxZamowieniaUwzgledniajStanMinimalny.Name = "checkBoxZamowieniaUwzgledniajStanMinimalny";
            checkBoxZamowieniaUwzgledniajStanMinimalny.Size = new System.Drawing.Size(526, 20);
            checkBoxZamowieniaUwzgledniajStanMinimalny.TabIndex = 97;
            checkBoxZamowieniaUwzgledniajStanMinimalny.Text = "Uwzględniaj stany minimalne";
            ((System.Windows.Forms.Control)(chkUzywajDomyslnegoMagazynuDlaZD)).Location = new System.Drawing.Point(36, 443);
            ((DevExpress.XtraEditors.BaseEdit)(chkUzywajDomyslnegoMagazynuDlaZD)).MenuManager = ribbonControl1;
            ((System.Windows.Forms.Control)(chkUzywajDomyslnegoMagazynuDlaZD)).Name = "chkUzywajDomyslnegoMagazynuDlaZD";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(chkUzywajDomyslnegoMagazynuDlaZD.Properties)).Caption = "Używaj domyślnego magazynu dla \'Zamówień do dostawców\'";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(chkUzywajDomyslnegoMagazynuDlaZD.Properties)).GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            ((System.Windows.Forms.Control)(chkUzywajDomyslnegoMagazynuDlaZD)).Size = new System.Drawing.Size(1152, 20);
            ((DevExpress.XtraEditors.BaseControl)(chkUzywajDomyslnegoMagazynuDlaZD)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(chkUzywajDomyslnegoMagazynuDlaZD)).TabIndex = 96;
            ((DevExpress.XtraBars.BarItem)(ribbonControl1.ExpandCollapseItem)).Id = 0;
            ((DevExpress.XtraBars.BarItems)(ribbonControl1.Items)).AddRange(new DevExpress.XtraBars.BarItem[] {
            ribbonControl1.ExpandCollapseItem,
            ribbonControl1.SearchEditItem,
            skinDropDownButtonItem1,
            skinPaletteDropDownButtonItem1,
            wyborSkorekBarItem,
            wyborPaletyKolorowBarItem,
            barButtonItemDodatkowePola,
            barButtonItemAnuluj,
            barButtonItemZapisz,
            barButtonItemDodatkowePolaStandardowe,
            barSubItemPolaDodatkoweMenu});
            ((System.Windows.Forms.Control)(ribbonControl1)).Location = new System.Drawing.Point(0, 0);
            ribbonControl1.MaxItemId = 12;
            ((System.Windows.Forms.Control)(ribbonControl1)).Name = "ribbonControl1";
            ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl1.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl1.ShowQatLocationSelector = false;
            ribbonControl1.ShowToolbarCustomizeItem = false;
            ((System.Windows.Forms.Control)(ribbonControl1)).Size = new System.Drawing.Size(1224, 58);
            ribbonControl1.StatusBar = ribbonStatusBar1;
            ribbonControl1.Toolbar.ShowCustomizeItem = false;
            ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            ((DevExpress.XtraBars.BarItem)(skinDropDownButtonItem1)).Id = 1;
            ((DevExpress.XtraBars.BarItem)(skinDropDownButtonItem1)).Name = "skinDropDownButtonItem1";
            ((DevExpress.XtraBars.BarItem)(skinPaletteDropDownButtonItem1)).Id = 2;
            ((DevExpress.XtraBars.BarItem)(skinPaletteDropDownButtonItem1)).Name = "skinPaletteDropDownButtonItem1";
            ((DevExpress.XtraBars.BarItem)(wyborSkorekBarItem)).Caption = "Wybór skórek";
            ((DevExpress.XtraBars.BarItem)(wyborSkorekBarItem)).Id = 3;
            ((DevExpress.XtraBars.BarItem)(wyborSkorekBarItem)).Name = "wyborSkorekBarItem";
            ((DevExpress.XtraBars.BarItem)(wyborPaletyKolorowBarItem)).Caption = "Wybór palety kolorów";
            ((DevExpress.XtraBars.BarItem)(wyborPaletyKolorowBarItem)).Id = 4;
            ((DevExpress.XtraBars.BarItem)(wyborPaletyKolorowBarItem)).Name = "wyborPaletyKolorowBarItem";
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePola)).Caption = "Rozszerzone";
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePola)).Id = 5;
            ((DevExpress.Utils.ImageOptions)(((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePola)).ImageOptions)).Image = ((System.Drawing.Image)(c.GetObject("barButtonItemDodatkowePola.ImageOptions.Image")));
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePola)).ImageOptions.LargeImage = ((System.Drawing.Image)(c.GetObject("barButtonItemDodatkowePola.ImageOptions.LargeImage")));
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePola)).Name = "barButtonItemDodatkowePola";
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePola)).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemDodatkowePola_ItemClick);
            ((DevExpress.XtraBars.BarItem)(barButtonItemAnuluj)).Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            ((DevExpress.XtraBars.BarItem)(barButtonItemAnuluj)).Caption = "Anuluj";
            ((DevExpress.XtraBars.BarItem)(barButtonItemAnuluj)).Id = 6;
            ((DevExpress.Utils.ImageOptions)(((DevExpress.XtraBars.BarItem)(barButtonItemAnuluj)).ImageOptions)).Image = ((System.Drawing.Image)(c.GetObject("barButtonItemAnuluj.ImageOptions.Image")));
            ((DevExpress.XtraBars.BarItem)(barButtonItemAnuluj)).ImageOptions.LargeImage = ((System.Drawing.Image)(c.GetObject("barButtonItemAnuluj.ImageOptions.LargeImage")));
            ((DevExpress.XtraBars.BarItem)(barButtonItemAnuluj)).Name = "barButtonItemAnuluj";
            ((DevExpress.XtraBars.BarItem)(barButtonItemAnuluj)).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(buttonWyjscie_Click);
            ((DevExpress.XtraBars.BarItem)(barButtonItemZapisz)).Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            ((DevExpress.XtraBars.BarItem)(barButtonItemZapisz)).Caption = "Zapisz";
            ((DevExpress.XtraBars.BarItem)(barButtonItemZapisz)).Id = 7;
            ((DevExpress.Utils.ImageOptions)(((DevExpress.XtraBars.BarItem)(barButtonItemZapisz)).ImageOptions)).Image = ((System.Drawing.Image)(c.GetObject("barButtonItemZapisz.ImageOptions.Image")));
            ((DevExpress.XtraBars.BarItem)(barButtonItemZapisz)).ImageOptions.LargeImage = ((System.Drawing.Image)(c.GetObject("barButtonItemZapisz.ImageOptions.LargeImage")));
            ((DevExpress.XtraBars.BarItem)(barButtonItemZapisz)).Name = "barButtonItemZapisz";
            ((DevExpress.XtraBars.BarItem)(barButtonItemZapisz)).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(buttonZapis_Click);
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePolaStandardowe)).Caption = "Standardowe";
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePolaStandardowe)).Id = 8;
            ((DevExpress.Utils.ImageOptions)(((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePolaStandardowe)).ImageOptions)).Image = ((System.Drawing.Image)(c.GetObject("barButtonItemDodatkowePolaStandardowe.ImageOptions.Image")));
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePolaStandardowe)).ImageOptions.LargeImage = ((System.Drawing.Image)(c.GetObject("barButtonItemDodatkowePolaStandardowe.ImageOptions.LargeImage")));
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePolaStandardowe)).Name = "barButtonItemDodatkowePolaStandardowe";
            ((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePolaStandardowe)).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemDodatkowePolaStandardowe_ItemClick);
            ((DevExpress.XtraBars.BarItem)(barSubItemPolaDodatkoweMenu)).Caption = "Pola dodatkowe";
            ((DevExpress.XtraBars.BarItem)(barSubItemPolaDodatkoweMenu)).Id = 10;
            ((DevExpress.Utils.ImageOptions)(((DevExpress.XtraBars.BarItem)(barSubItemPolaDodatkoweMenu)).ImageOptions)).Image = ((System.Drawing.Image)(c.GetObject("barSubItemPolaDodatkoweMenu.ImageOptions.Image")));
            ((DevExpress.XtraBars.BarItem)(barSubItemPolaDodatkoweMenu)).ImageOptions.LargeImage = ((System.Drawing.Image)(c.GetObject("barSubItemPolaDodatkoweMenu.ImageOptions.LargeImage")));
            ((DevExpress.XtraBars.BarLinkContainerItem)(barSubItemPolaDodatkoweMenu)).LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePolaStandardowe)),
            new DevExpress.XtraBars.LinkPersistInfo((DevExpress.XtraBars.BarItem)(barButtonItemDodatkowePola))});
            ((DevExpress.XtraBars.BarItem)(barSubItemPolaDodatkoweMenu)).Name = "barSubItemPolaDodatkoweMenu";
            ribbonStatusBar1.ItemLinks.Add((DevExpress.XtraBars.BarItem)(wyborSkorekBarItem));
            ribbonStatusBar1.ItemLinks.Add((DevExpress.XtraBars.BarItem)(wyborPaletyKolorowBarItem));
            ribbonStatusBar1.ItemLinks.Add((DevExpress.XtraBars.BarItem)(barButtonItemZapisz));
            ribbonStatusBar1.ItemLinks.Add((DevExpress.XtraBars.BarItem)(barButtonItemAnuluj));
            ribbonStatusBar1.ItemLinks.Add((DevExpress.XtraBars.BarItem)(barSubItemPolaDodatkoweMenu));
            ((System.Windows.Forms.Control)(ribbonStatusBar1)).Location = new System.Drawing.Point(0, 788);
            ((System.Windows.Forms.Control)(ribbonStatusBar1)).Name = "ribbonStatusBar1";
            ribbonStatusBar1.Ribbon = ribbonControl1;
            ((System.Windows.Forms.Control)(ribbonStatusBar1)).Size = new System.Drawing.Size(1224, 24);
            ((System.Windows.Forms.Control)(gridLookUpMagazynDlaZD)).Location = new System.Drawing.Point(491, 419);
            ((DevExpress.XtraEditors.BaseEdit)(gridLookUpMagazynDlaZD)).MenuManager = ribbonControl1;
            ((System.Windows.Forms.Control)(gridLookUpMagazynDlaZD)).Name = "gridLookUpMagazynDlaZD";
            ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(gridLookUpMagazynDlaZD.Properties)).AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(gridLookUpMagazynDlaZD.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)),
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Plus), "Wyczyść magazyn", -1, true, true, false, d, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), e, g, i, j, "", "ClearMagazyn", null, DevExpress.Utils.ToolTipAnchor.Default)});
            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)(gridLookUpMagazynDlaZD.Properties)).DataSource = dvMagazyny;
            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)(gridLookUpMagazynDlaZD.Properties)).DisplayMember = "Nazwa";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(gridLookUpMagazynDlaZD.Properties)).NullText = "-Brak-";
            ((DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEditBase)(gridLookUpMagazynDlaZD.Properties)).PopupView = (gridLookUpEdit1View);
            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)(gridLookUpMagazynDlaZD.Properties)).ValueMember = "ID";
            ((System.Windows.Forms.Control)(gridLookUpMagazynDlaZD)).Size = new System.Drawing.Size(697, 20);
            ((DevExpress.XtraEditors.BaseControl)(gridLookUpMagazynDlaZD)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(gridLookUpMagazynDlaZD)).TabIndex = 95;
            ((DevExpress.XtraEditors.ButtonEdit)(gridLookUpMagazynDlaZD)).ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(gridLookUpMagazynDlaZD_ButtonClick);
            gridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            ((DevExpress.XtraGrid.Views.Base.BaseView)(gridLookUpEdit1View)).Name = "gridLookUpEdit1View";
            gridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            textBoxZdDokument.Location = new System.Drawing.Point(491, 395);
            textBoxZdDokument.Name = "textBoxZdDokument";
            textBoxZdDokument.Size = new System.Drawing.Size(697, 20);
            textBoxZdDokument.TabIndex = 38;
            textBoxZdDokument.Text = "ZD";
            textBoxZKDokument.Location = new System.Drawing.Point(36, 484);
            textBoxZKDokument.Name = "textBoxZKDokument";
            textBoxZKDokument.Size = new System.Drawing.Size(1152, 18);
            textBoxZKDokument.TabIndex = 47;
            textBoxZKDokument.Text = "ZK";
            textBoxPwDokument.Location = new System.Drawing.Point(36, 108);
            textBoxPwDokument.Name = "textBoxPwDokument";
            textBoxPwDokument.Size = new System.Drawing.Size(1152, 32);
            textBoxPwDokument.TabIndex = 27;
            textBoxPwDokument.Text = "PW";
            textBoxRwDokument.Location = new System.Drawing.Point(36, 170);
            textBoxRwDokument.Name = "textBoxRwDokument";
            textBoxRwDokument.Size = new System.Drawing.Size(1152, 20);
            textBoxRwDokument.TabIndex = 28;
            textBoxRwDokument.Text = "RW";
            textBoxRpDokument.Location = new System.Drawing.Point(36, 220);
            textBoxRpDokument.Name = "textBoxRpDokument";
            textBoxRpDokument.Size = new System.Drawing.Size(1152, 20);
            textBoxRpDokument.TabIndex = 30;
            textBoxRpDokument.Text = "ZK";
            textBoxRppDokument.Location = new System.Drawing.Point(36, 270);
            textBoxRppDokument.Name = "textBoxRppDokument";
            textBoxRppDokument.Size = new System.Drawing.Size(638, 20);
            textBoxRppDokument.TabIndex = 44;
            textBoxRppDokument.Text = "ZK";
            textBoxWZDokument.Location = new System.Drawing.Point(36, 320);
            textBoxWZDokument.Name = "textBoxWZDokument";
            textBoxWZDokument.Size = new System.Drawing.Size(1152, 20);
            textBoxWZDokument.TabIndex = 35;
            textBoxWZDokument.Text = "WZ";
            textBoxMMDokument.Location = new System.Drawing.Point(36, 370);
            textBoxMMDokument.Name = "textBoxMMDokument";
            textBoxMMDokument.Size = new System.Drawing.Size(1152, 20);
            textBoxMMDokument.TabIndex = 41;
            textBoxMMDokument.Text = "MM";
            checkBoxWyswietlKomunikatOZmianieNumeruZlecenia.Location = new System.Drawing.Point(36, 328);
            checkBoxWyswietlKomunikatOZmianieNumeruZlecenia.Name = "checkBoxWyswietlKomunikatOZmianieNumeruZlecenia";
            checkBoxWyswietlKomunikatOZmianieNumeruZlecenia.Size = new System.Drawing.Size(550, 20);
            checkBoxWyswietlKomunikatOZmianieNumeruZlecenia.TabIndex = 92;
            checkBoxWyswietlKomunikatOZmianieNumeruZlecenia.Text = "Wyświetlaj komunikat o zmianie numeru zlecenia";
            checkBoxWyswietlKomunikatOZmianieNumeruZlecenia.UseVisualStyleBackColor = true;
            ((System.Windows.Forms.Control)(checkStrukturaProduktuIlosciWProcentach)).Location = new System.Drawing.Point(24, 351);
            ((System.Windows.Forms.Control)(checkStrukturaProduktuIlosciWProcentach)).Name = "checkStrukturaProduktuIlosciWProcentach";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkStrukturaProduktuIlosciWProcentach.Properties)).Caption = "Struktura produktu - czy używać ilości procentowej?";
            (checkStrukturaProduktuIlosciWProcentach.Properties).CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkStrukturaProduktuIlosciWProcentach.Properties)).GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            ((System.Windows.Forms.Control)(checkStrukturaProduktuIlosciWProcentach)).Size = new System.Drawing.Size(618, 22);
            ((DevExpress.XtraEditors.BaseControl)(checkStrukturaProduktuIlosciWProcentach)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(checkStrukturaProduktuIlosciWProcentach)).TabIndex = 90;
            ((DevExpress.XtraEditors.BaseControl)(checkStrukturaProduktuIlosciWProcentach)).ToolTip = "Struktura produktu - czy używać ilości procentowej?";
            ((System.Windows.Forms.Control)(checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane)).Location = new System.Drawing.Point(606, 219);
            ((System.Windows.Forms.Control)(checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane)).Name = "checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane.Properties)).Caption = "Czy przenosić raporty na agregowane zlecenia?";
            (checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane.Properties).CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane.Properties)).GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            ((System.Windows.Forms.Control)(checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane)).Size = new System.Drawing.Size(570, 22);
            ((DevExpress.XtraEditors.BaseControl)(checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane)).TabIndex = 88;
            ((DevExpress.XtraEditors.BaseControl)(checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane)).ToolTip = "Nowe ekrany i proces";
            ((System.Windows.Forms.Control)(checkEditPokazywacPolaWlasneWStrukturze)).Location = new System.Drawing.Point(24, 273);
            ((System.Windows.Forms.Control)(checkEditPokazywacPolaWlasneWStrukturze)).Name = "checkEditPokazywacPolaWlasneWStrukturze";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditPokazywacPolaWlasneWStrukturze.Properties)).Caption = "Czy pokazywać pola własne w strukturze?";
            (checkEditPokazywacPolaWlasneWStrukturze.Properties).CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditPokazywacPolaWlasneWStrukturze.Properties)).GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            ((System.Windows.Forms.Control)(checkEditPokazywacPolaWlasneWStrukturze)).Size = new System.Drawing.Size(618, 22);
            ((DevExpress.XtraEditors.BaseControl)(checkEditPokazywacPolaWlasneWStrukturze)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(checkEditPokazywacPolaWlasneWStrukturze)).TabIndex = 79;
            ((DevExpress.XtraEditors.BaseControl)(checkEditPokazywacPolaWlasneWStrukturze)).ToolTip = "Czy wyświetlać kolumny cen/kosztów w strukturze?";
            ((System.Windows.Forms.Control)(checkEditWymagajKontroliRaportow)).Location = new System.Drawing.Point(594, 106);
            ((System.Windows.Forms.Control)(checkEditWymagajKontroliRaportow)).Name = "checkEditWymagajKontroliRaportow";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditWymagajKontroliRaportow.Properties)).Caption = "Czy wymagać potwierdzenia raportów ilościowych?";
            (checkEditWymagajKontroliRaportow.Properties).CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)(checkEditWymagajKontroliRaportow.Properties)).GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            ((System.Windows.Forms.Control)(checkEditWymagajKontroliRaportow)).Size = new System.Drawing.Size(594, 22);
            ((DevExpress.XtraEditors.BaseControl)(checkEditWymagajKontroliRaportow)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(checkEditWymagajKontroliRaportow)).TabIndex = 78;
            ((DevExpress.XtraEditors.BaseControl)(checkEditWymagajKontroliRaportow)).ToolTip = "Nowe ekrany i proces";
            ((DevExpress.XtraEditors.BaseEdit)(cPrzydzieloneTlo)).EditValue = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(cPrzydzieloneTlo)).Location = new System.Drawing.Point(592, 96);
            ((System.Windows.Forms.Control)(cPrzydzieloneTlo)).Name = "cPrzydzieloneTlo";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cPrzydzieloneTlo.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cPrzydzieloneTlo)).Size = new System.Drawing.Size(596, 20);
            ((DevExpress.XtraEditors.BaseControl)(cPrzydzieloneTlo)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cPrzydzieloneTlo)).TabIndex = 14;
            ((DevExpress.XtraEditors.BaseEdit)(cPrzydzieloneTekstZaznaczony)).EditValue = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(cPrzydzieloneTekstZaznaczony)).Location = new System.Drawing.Point(36, 136);
            ((System.Windows.Forms.Control)(cPrzydzieloneTekstZaznaczony)).Name = "cPrzydzieloneTekstZaznaczony";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cPrzydzieloneTekstZaznaczony.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cPrzydzieloneTekstZaznaczony)).Size = new System.Drawing.Size(552, 20);
            ((DevExpress.XtraEditors.BaseControl)(cPrzydzieloneTekstZaznaczony)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cPrzydzieloneTekstZaznaczony)).TabIndex = 13;
            ((DevExpress.XtraEditors.BaseEdit)(cPrzydzieloneTekst)).EditValue = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(cPrzydzieloneTekst)).Location = new System.Drawing.Point(36, 96);
            ((System.Windows.Forms.Control)(cPrzydzieloneTekst)).Name = "cPrzydzieloneTekst";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cPrzydzieloneTekst.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cPrzydzieloneTekst)).Size = new System.Drawing.Size(552, 20);
            ((DevExpress.XtraEditors.BaseControl)(cPrzydzieloneTekst)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cPrzydzieloneTekst)).TabIndex = 12;
            ((DevExpress.XtraEditors.BaseControl)(cPrzydzieloneTekst)).ToolTip = "Standardowy kolor tekstu";
            ((DevExpress.XtraEditors.BaseEdit)(cZrealizowaneTloZaznaczone)).EditValue = System.Drawing.Color.White;
            ((System.Windows.Forms.Control)(cZrealizowaneTloZaznaczone)).Location = new System.Drawing.Point(592, 261);
            ((System.Windows.Forms.Control)(cZrealizowaneTloZaznaczone)).Name = "cZrealizowaneTloZaznaczone";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cZrealizowaneTloZaznaczone.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cZrealizowaneTloZaznaczone)).Size = new System.Drawing.Size(596, 20);
            ((DevExpress.XtraEditors.BaseControl)(cZrealizowaneTloZaznaczone)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cZrealizowaneTloZaznaczone)).TabIndex = 15;
            ((DevExpress.XtraEditors.BaseEdit)(cZrealizowaneTlo)).EditValue = System.Drawing.Color.White;
            ((System.Windows.Forms.Control)(cZrealizowaneTlo)).Location = new System.Drawing.Point(592, 221);
            ((System.Windows.Forms.Control)(cZrealizowaneTlo)).Name = "cZrealizowaneTlo";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cZrealizowaneTlo.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cZrealizowaneTlo)).Size = new System.Drawing.Size(596, 20);
            ((DevExpress.XtraEditors.BaseControl)(cZrealizowaneTlo)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cZrealizowaneTlo)).TabIndex = 14;
            ((DevExpress.XtraEditors.BaseEdit)(cZrealizowaneTekstZaznaczony)).EditValue = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(cZrealizowaneTekstZaznaczony)).Location = new System.Drawing.Point(36, 261);
            ((System.Windows.Forms.Control)(cZrealizowaneTekstZaznaczony)).Name = "cZrealizowaneTekstZaznaczony";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cZrealizowaneTekstZaznaczony.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cZrealizowaneTekstZaznaczony)).Size = new System.Drawing.Size(552, 20);
            ((DevExpress.XtraEditors.BaseControl)(cZrealizowaneTekstZaznaczony)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cZrealizowaneTekstZaznaczony)).TabIndex = 13;
            ((DevExpress.XtraEditors.BaseEdit)(cZrealizowaneTekst)).EditValue = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(cZrealizowaneTekst)).Location = new System.Drawing.Point(36, 221);
            ((System.Windows.Forms.Control)(cZrealizowaneTekst)).Name = "cZrealizowaneTekst";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cZrealizowaneTekst.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cZrealizowaneTekst)).Size = new System.Drawing.Size(552, 20);
            ((DevExpress.XtraEditors.BaseControl)(cZrealizowaneTekst)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cZrealizowaneTekst)).TabIndex = 12;
            ((DevExpress.XtraEditors.BaseEdit)(cNieprzydzieloneTloZaznaczone)).EditValue = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(cNieprzydzieloneTloZaznaczone)).Location = new System.Drawing.Point(592, 386);
            ((System.Windows.Forms.Control)(cNieprzydzieloneTloZaznaczone)).Name = "cNieprzydzieloneTloZaznaczone";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cNieprzydzieloneTloZaznaczone.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cNieprzydzieloneTloZaznaczone)).Size = new System.Drawing.Size(596, 20);
            ((DevExpress.XtraEditors.BaseControl)(cNieprzydzieloneTloZaznaczone)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cNieprzydzieloneTloZaznaczone)).TabIndex = 7;
            ((DevExpress.XtraEditors.BaseEdit)(cNieprzydzieloneTlo)).EditValue = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(cNieprzydzieloneTlo)).Location = new System.Drawing.Point(592, 346);
            ((System.Windows.Forms.Control)(cNieprzydzieloneTlo)).Name = "cNieprzydzieloneTlo";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cNieprzydzieloneTlo.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cNieprzydzieloneTlo)).Size = new System.Drawing.Size(596, 20);
            ((DevExpress.XtraEditors.BaseControl)(cNieprzydzieloneTlo)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cNieprzydzieloneTlo)).TabIndex = 6;
            ((DevExpress.XtraEditors.BaseEdit)(cNieprzydzieloneTekstZaznaczony)).EditValue = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(cNieprzydzieloneTekstZaznaczony)).Location = new System.Drawing.Point(36, 386);
            ((System.Windows.Forms.Control)(cNieprzydzieloneTekstZaznaczony)).Name = "cNieprzydzieloneTekstZaznaczony";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cNieprzydzieloneTekstZaznaczony.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cNieprzydzieloneTekstZaznaczony)).Size = new System.Drawing.Size(552, 20);
            ((DevExpress.XtraEditors.BaseControl)(cNieprzydzieloneTekstZaznaczony)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cNieprzydzieloneTekstZaznaczony)).TabIndex = 5;
            ((DevExpress.XtraEditors.BaseEdit)(cNieprzydzieloneTekst)).EditValue = System.Drawing.Color.White;
            ((System.Windows.Forms.Control)(cNieprzydzieloneTekst)).Location = new System.Drawing.Point(36, 346);
            ((System.Windows.Forms.Control)(cNieprzydzieloneTekst)).Name = "cNieprzydzieloneTekst";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(cNieprzydzieloneTekst.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(cNieprzydzieloneTekst)).Size = new System.Drawing.Size(552, 20);
            ((DevExpress.XtraEditors.BaseControl)(cNieprzydzieloneTekst)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(cNieprzydzieloneTekst)).TabIndex = 4;
            ((DevExpress.XtraEditors.BaseEdit)(spinEditRozmiarAp)).EditValue = new decimal(new int[] {
            975,
            0,
            0,
            131072});
            ((System.Windows.Forms.Control)(spinEditRozmiarAp)).Location = new System.Drawing.Point(491, 221);
            ((System.Windows.Forms.Control)(spinEditRozmiarAp)).Name = "spinEditRozmiarAp";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(spinEditRozmiarAp.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            spinEditRozmiarAp.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            ((System.Windows.Forms.Control)(spinEditRozmiarAp)).Size = new System.Drawing.Size(161, 20);
            ((DevExpress.XtraEditors.BaseControl)(spinEditRozmiarAp)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(spinEditRozmiarAp)).TabIndex = 3;
            button3.Location = new System.Drawing.Point(684, 197);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(504, 20);
            button3.TabIndex = 13;
            button3.Text = "?";
            button3.Click += new System.EventHandler(button3_Click);
            checkBoxUnderline1.Appearance = System.Windows.Forms.Appearance.Button;
            checkBoxUnderline1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            checkBoxUnderline1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            checkBoxUnderline1.Location = new System.Drawing.Point(712, 221);
            checkBoxUnderline1.Name = "checkBoxUnderline1";
            checkBoxUnderline1.Size = new System.Drawing.Size(476, 20);
            checkBoxUnderline1.TabIndex = 12;
            checkBoxUnderline1.Text = "U";
            checkBoxUnderline1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            checkBoxItalic1.Appearance = System.Windows.Forms.Appearance.Button;
            checkBoxItalic1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            checkBoxItalic1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            checkBoxItalic1.Location = new System.Drawing.Point(684, 221);
            checkBoxItalic1.Name = "checkBoxItalic1";
            checkBoxItalic1.Size = new System.Drawing.Size(24, 20);
            checkBoxItalic1.TabIndex = 11;
            checkBoxItalic1.Text = "I";
            checkBoxItalic1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            checkBoxBold1.Appearance = System.Windows.Forms.Appearance.Button;
            checkBoxBold1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            checkBoxBold1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            checkBoxBold1.Location = new System.Drawing.Point(656, 221);
            checkBoxBold1.Name = "checkBoxBold1";
            checkBoxBold1.Size = new System.Drawing.Size(24, 20);
            checkBoxBold1.TabIndex = 10;
            checkBoxBold1.Text = "B";
            checkBoxBold1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            ((DevExpress.XtraEditors.BaseEdit)(colorEditAp)).EditValue = System.Drawing.Color.White;
            ((System.Windows.Forms.Control)(colorEditAp)).Location = new System.Drawing.Point(36, 245);
            ((System.Windows.Forms.Control)(colorEditAp)).Name = "colorEditAp";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(colorEditAp.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(colorEditAp)).Size = new System.Drawing.Size(1152, 20);
            ((DevExpress.XtraEditors.BaseControl)(colorEditAp)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(colorEditAp)).TabIndex = 4;
            ((DevExpress.XtraEditors.BaseEdit)(spinEditRozmiarSt)).EditValue = new decimal(new int[] {
            975,
            0,
            0,
            131072});
            ((System.Windows.Forms.Control)(spinEditRozmiarSt)).Location = new System.Drawing.Point(491, 338);
            ((System.Windows.Forms.Control)(spinEditRozmiarSt)).Name = "spinEditRozmiarSt";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(spinEditRozmiarSt.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            spinEditRozmiarSt.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            ((System.Windows.Forms.Control)(spinEditRozmiarSt)).Size = new System.Drawing.Size(161, 20);
            ((DevExpress.XtraEditors.BaseControl)(spinEditRozmiarSt)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(spinEditRozmiarSt)).TabIndex = 17;
            button4.Location = new System.Drawing.Point(684, 314);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(504, 20);
            button4.TabIndex = 22;
            button4.Text = "?";
            button4.Click += new System.EventHandler(button4_Click);
            checkBoxUnderline2.Appearance = System.Windows.Forms.Appearance.Button;
            checkBoxUnderline2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            checkBoxUnderline2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            checkBoxUnderline2.Location = new System.Drawing.Point(712, 338);
            checkBoxUnderline2.Name = "checkBoxUnderline2";
            checkBoxUnderline2.Size = new System.Drawing.Size(476, 20);
            checkBoxUnderline2.TabIndex = 21;
            checkBoxUnderline2.Text = "U";
            checkBoxUnderline2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            checkBoxItalic2.Appearance = System.Windows.Forms.Appearance.Button;
            checkBoxItalic2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            checkBoxItalic2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            checkBoxItalic2.Location = new System.Drawing.Point(684, 338);
            checkBoxItalic2.Name = "checkBoxItalic2";
            checkBoxItalic2.Size = new System.Drawing.Size(24, 20);
            checkBoxItalic2.TabIndex = 20;
            checkBoxItalic2.Text = "I";
            checkBoxItalic2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            checkBoxBold2.Appearance = System.Windows.Forms.Appearance.Button;
            checkBoxBold2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            checkBoxBold2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            checkBoxBold2.Location = new System.Drawing.Point(656, 338);
            checkBoxBold2.Name = "checkBoxBold2";
            checkBoxBold2.Size = new System.Drawing.Size(24, 20);
            checkBoxBold2.TabIndex = 19;
            checkBoxBold2.Text = "B";
            checkBoxBold2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            ((DevExpress.XtraEditors.BaseEdit)(colorEditStr)).EditValue = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)(colorEditStr)).Location = new System.Drawing.Point(36, 362);
            ((System.Windows.Forms.Control)(colorEditStr)).Name = "colorEditStr";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(colorEditStr.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines.Combo))});
            ((System.Windows.Forms.Control)(colorEditStr)).Size = new System.Drawing.Size(1152, 20);
            ((DevExpress.XtraEditors.BaseControl)(colorEditStr)).StyleController = (KonfiguracjalayoutControl1ConvertedLayout);
            ((System.Windows.Forms.Control)(colorEditStr)).TabIndex = 18;
            checkUmozliwiajCzesciowaRealizacjeZamowien.Location = new System.Drawing.Point(36, 176);
            checkUmozliwiajCzesciowaRealizacjeZamowien.Name = "checkUmozliwiajCzesciowaRealizacjeZamowien";
            checkUmozliwiajCzesciowaRealizacjeZamowien.Size = new System.Drawing.Size(550, 20);
            checkUmozliwiajCzesciowaRealizacjeZamowien.TabIndex = 11;
            checkUmozliwiajCzesciowaRealizacjeZamowien.Text = "Umożliwiaj częściową realizację zamówień";
            checkBoxZamowieniaUwzgledniajStan.Location = new System.Drawing.Point(48, 92);
        }
    }
}
