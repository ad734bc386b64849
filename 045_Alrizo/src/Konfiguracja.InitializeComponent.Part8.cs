namespace Alrizo
{
    public partial class Konfiguracja : DevExpress.XtraBars.Ribbon.RibbonForm
    {

        private void InitializeComponentPart8()
        {
            this.groupControl7item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cmbTypZleceniaitem,
            this.cWybranyRekordTloitem,
            this.spinEditSzerokoscWydzialyitem,
            this.radioGroupTypKalendarzaTygodniowegoitem,
            this.xtraTabControl2item,
            this.checkBoxFiltrWysylkiitem,
            this.checkBoxGrupowanieitem,
            this.checkBoxFiltrowanieitem,
            this.checkBoxZawansowaneFiltrowanieitem,
            this.checkBoxPokazujPodpowiedziitem,
            this.checkBoxZezwalajNaZleceniaBezOperacjiitem,
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZleceniaitem,
            this.cmdClearZlecitem,
            this.emptySpaceItem3,
            this.tabbedControlGroup1,
            this.layoutControlItem5,
            this.layoutControlItem17,
            this.layoutControlItem19});
            this.groupControl7item.Location = new System.Drawing.Point(0, 0);
            this.groupControl7item.Name = "groupControl7item";
            this.groupControl7item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl7item.Text = "layoutControlGroup4";

            this.cmbTypZleceniaitem.Control = this.cmbTypZlecenia;
            this.cmbTypZleceniaitem.Location = new System.Drawing.Point(0, 242);
            this.cmbTypZleceniaitem.Name = "cmbTypZleceniaitem";
            this.cmbTypZleceniaitem.Size = new System.Drawing.Size(558, 40);
            this.cmbTypZleceniaitem.Text = "Domyślny typ zlecenia";
            this.cmbTypZleceniaitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.cmbTypZleceniaitem.TextSize = new System.Drawing.Size(452, 13);

            this.cWybranyRekordTloitem.Control = this.cWybranyRekordTlo;
            this.cWybranyRekordTloitem.Location = new System.Drawing.Point(0, 282);
            this.cWybranyRekordTloitem.Name = "cWybranyRekordTloitem";
            this.cWybranyRekordTloitem.Size = new System.Drawing.Size(558, 40);
            this.cWybranyRekordTloitem.Text = "Kolor tła wybranego rekordu";
            this.cWybranyRekordTloitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.cWybranyRekordTloitem.TextSize = new System.Drawing.Size(452, 13);

            this.spinEditSzerokoscWydzialyitem.Control = this.spinEditSzerokoscWydzialy;
            this.spinEditSzerokoscWydzialyitem.Location = new System.Drawing.Point(0, 322);
            this.spinEditSzerokoscWydzialyitem.Name = "spinEditSzerokoscWydzialyitem";
            this.spinEditSzerokoscWydzialyitem.Size = new System.Drawing.Size(558, 40);
            this.spinEditSzerokoscWydzialyitem.Text = "Szerokość kolumn";
            this.spinEditSzerokoscWydzialyitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.spinEditSzerokoscWydzialyitem.TextSize = new System.Drawing.Size(452, 13);

            this.radioGroupTypKalendarzaTygodniowegoitem.Control = this.radioGroupTypKalendarzaTygodniowego;
            this.radioGroupTypKalendarzaTygodniowegoitem.Location = new System.Drawing.Point(0, 386);
            this.radioGroupTypKalendarzaTygodniowegoitem.Name = "radioGroupTypKalendarzaTygodniowegoitem";
            this.radioGroupTypKalendarzaTygodniowegoitem.Size = new System.Drawing.Size(558, 166);
            this.radioGroupTypKalendarzaTygodniowegoitem.Text = "Jak liczyć numery tygodni:";
            this.radioGroupTypKalendarzaTygodniowegoitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.radioGroupTypKalendarzaTygodniowegoitem.TextSize = new System.Drawing.Size(452, 13);


            this.xtraTabControl2item.Location = new System.Drawing.Point(558, 122);
            this.xtraTabControl2item.Name = "xtraTabControl2item";
            this.xtraTabControl2item.SelectedTabPage = this.xtraTabPage3item;
            this.xtraTabControl2item.Size = new System.Drawing.Size(622, 541);
            this.xtraTabControl2item.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.xtraTabPage3item,
            this.xtraTabPage4item});
            this.xtraTabPage3item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.richTextBoxKodDlaNowychZlecenitem});
            this.xtraTabPage3item.Location = new System.Drawing.Point(0, 0);
            this.xtraTabPage3item.Name = "xtraTabPage3item";
            this.xtraTabPage3item.Size = new System.Drawing.Size(598, 494);
            this.xtraTabPage3item.Text = "Epilog zlecenia :";
            this.richTextBoxKodDlaNowychZlecenitem.Control = this.richTextBoxKodDlaNowychZlecen;
            this.richTextBoxKodDlaNowychZlecenitem.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxKodDlaNowychZlecenitem.Name = "richTextBoxKodDlaNowychZlecenitem";
            this.richTextBoxKodDlaNowychZlecenitem.Size = new System.Drawing.Size(598, 494);
            this.richTextBoxKodDlaNowychZlecenitem.TextSize = new System.Drawing.Size(0, 0);
            this.richTextBoxKodDlaNowychZlecenitem.TextVisible = false;
            this.xtraTabPage4item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.richTextBoxPrologZleceniaitem});
            this.xtraTabPage4item.Location = new System.Drawing.Point(0, 0);
            this.xtraTabPage4item.Name = "xtraTabPage4item";
            this.xtraTabPage4item.Size = new System.Drawing.Size(598, 494);
            this.xtraTabPage4item.Text = "Prolog zlecenia :";
            this.richTextBoxPrologZleceniaitem.Control = this.richTextBoxPrologZlecenia;
            this.richTextBoxPrologZleceniaitem.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxPrologZleceniaitem.Name = "richTextBoxPrologZleceniaitem";
            this.richTextBoxPrologZleceniaitem.Size = new System.Drawing.Size(598, 494);
            this.richTextBoxPrologZleceniaitem.TextSize = new System.Drawing.Size(0, 0);
            this.richTextBoxPrologZleceniaitem.TextVisible = false;

            this.checkBoxFiltrWysylkiitem.Control = this.checkBoxFiltrWysylki;
            this.checkBoxFiltrWysylkiitem.Location = new System.Drawing.Point(0, 26);
            this.checkBoxFiltrWysylkiitem.Name = "checkBoxFiltrWysylkiitem";
            this.checkBoxFiltrWysylkiitem.Size = new System.Drawing.Size(558, 24);
            this.checkBoxFiltrWysylkiitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxFiltrWysylkiitem.TextVisible = false;

            this.checkBoxGrupowanieitem.Control = this.checkBoxGrupowanie;
            this.checkBoxGrupowanieitem.Location = new System.Drawing.Point(0, 50);
            this.checkBoxGrupowanieitem.Name = "checkBoxGrupowanieitem";
            this.checkBoxGrupowanieitem.Size = new System.Drawing.Size(558, 24);
            this.checkBoxGrupowanieitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxGrupowanieitem.TextVisible = false;

            this.checkBoxFiltrowanieitem.Control = this.checkBoxFiltrowanie;
            this.checkBoxFiltrowanieitem.Location = new System.Drawing.Point(0, 74);
            this.checkBoxFiltrowanieitem.Name = "checkBoxFiltrowanieitem";
            this.checkBoxFiltrowanieitem.Size = new System.Drawing.Size(558, 24);
            this.checkBoxFiltrowanieitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxFiltrowanieitem.TextVisible = false;

            this.checkBoxZawansowaneFiltrowanieitem.Control = this.checkBoxZawansowaneFiltrowanie;
            this.checkBoxZawansowaneFiltrowanieitem.Location = new System.Drawing.Point(0, 98);
            this.checkBoxZawansowaneFiltrowanieitem.Name = "checkBoxZawansowaneFiltrowanieitem";
            this.checkBoxZawansowaneFiltrowanieitem.Size = new System.Drawing.Size(558, 24);
            this.checkBoxZawansowaneFiltrowanieitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxZawansowaneFiltrowanieitem.TextVisible = false;

            this.checkBoxPokazujPodpowiedziitem.Control = this.checkBoxPokazujPodpowiedzi;
            this.checkBoxPokazujPodpowiedziitem.Location = new System.Drawing.Point(0, 122);
            this.checkBoxPokazujPodpowiedziitem.Name = "checkBoxPokazujPodpowiedziitem";
            this.checkBoxPokazujPodpowiedziitem.Size = new System.Drawing.Size(558, 24);
            this.checkBoxPokazujPodpowiedziitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxPokazujPodpowiedziitem.TextVisible = false;

            this.checkBoxZezwalajNaZleceniaBezOperacjiitem.Control = this.checkBoxZezwalajNaZleceniaBezOperacji;
            this.checkBoxZezwalajNaZleceniaBezOperacjiitem.Location = new System.Drawing.Point(0, 146);
            this.checkBoxZezwalajNaZleceniaBezOperacjiitem.Name = "checkBoxZezwalajNaZleceniaBezOperacjiitem";
            this.checkBoxZezwalajNaZleceniaBezOperacjiitem.Size = new System.Drawing.Size(558, 24);
            this.checkBoxZezwalajNaZleceniaBezOperacjiitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxZezwalajNaZleceniaBezOperacjiitem.TextVisible = false;

            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZleceniaitem.Control = this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia;
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZleceniaitem.Location = new System.Drawing.Point(0, 194);
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZleceniaitem.Name = "checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZleceniaitem";
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZleceniaitem.Size = new System.Drawing.Size(558, 24);
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZleceniaitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZleceniaitem.TextVisible = false;

            this.cmdClearZlecitem.Control = this.cmdClearZlec;
            this.cmdClearZlecitem.Location = new System.Drawing.Point(0, 0);
            this.cmdClearZlecitem.Name = "cmdClearZlecitem";
            this.cmdClearZlecitem.Size = new System.Drawing.Size(558, 26);
            this.cmdClearZlecitem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdClearZlecitem.TextVisible = false;

            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 552);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(558, 111);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);

            this.tabbedControlGroup1.Location = new System.Drawing.Point(558, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.groupControlHarmonogramowanieitem;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(622, 122);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControlHarmonogramowanieitem,
            this.layoutControlGroup2,
            this.layoutControlGroup3});

            this.groupControlHarmonogramowanieitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.radioGroupRodzajHarmonogramowaniaitem,
            this.layoutControlItem2,
            this.emptySpaceItem10});
            this.groupControlHarmonogramowanieitem.Location = new System.Drawing.Point(0, 0);
            this.groupControlHarmonogramowanieitem.Name = "groupControlHarmonogramowanieitem";
            this.groupControlHarmonogramowanieitem.Size = new System.Drawing.Size(598, 75);
            this.groupControlHarmonogramowanieitem.Text = "Harmonogramowanie";

            this.radioGroupRodzajHarmonogramowaniaitem.Control = this.radioGroupRodzajHarmonogramowania;
            this.radioGroupRodzajHarmonogramowaniaitem.Location = new System.Drawing.Point(0, 24);
            this.radioGroupRodzajHarmonogramowaniaitem.Name = "radioGroupRodzajHarmonogramowaniaitem";
            this.radioGroupRodzajHarmonogramowaniaitem.Size = new System.Drawing.Size(598, 38);
            this.radioGroupRodzajHarmonogramowaniaitem.TextSize = new System.Drawing.Size(0, 0);
            this.radioGroupRodzajHarmonogramowaniaitem.TextVisible = false;

            this.layoutControlItem2.Control = this.checkBoxWlaczMechanizmHarmonogramowania;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(598, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;

            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(0, 62);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(598, 13);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkEditCzyUdostepniacEksportDoBazyitem,
            this.emptySpaceItem11});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(598, 75);
            this.layoutControlGroup2.Text = "Prognoza produkcji";

            this.checkEditCzyUdostepniacEksportDoBazyitem.Control = this.checkEditCzyUdostepniacEksportDoBazy;
            this.checkEditCzyUdostepniacEksportDoBazyitem.Location = new System.Drawing.Point(0, 0);
            this.checkEditCzyUdostepniacEksportDoBazyitem.Name = "checkEditCzyUdostepniacEksportDoBazyitem";
            this.checkEditCzyUdostepniacEksportDoBazyitem.Size = new System.Drawing.Size(598, 24);
            this.checkEditCzyUdostepniacEksportDoBazyitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyUdostepniacEksportDoBazyitem.TextVisible = false;

            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(598, 51);
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkEditAktualizacjaStrukturyitem,
            this.emptySpaceItem12});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(598, 75);
            this.layoutControlGroup3.Text = "Opcja aktualizacji struktury";

            this.checkEditAktualizacjaStrukturyitem.Control = this.checkEditAktualizacjaStruktury;
            this.checkEditAktualizacjaStrukturyitem.Location = new System.Drawing.Point(0, 0);
            this.checkEditAktualizacjaStrukturyitem.Name = "checkEditAktualizacjaStrukturyitem";
            this.checkEditAktualizacjaStrukturyitem.Size = new System.Drawing.Size(598, 24);
            this.checkEditAktualizacjaStrukturyitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditAktualizacjaStrukturyitem.TextVisible = false;

            this.emptySpaceItem12.AllowHotTrack = false;
            this.emptySpaceItem12.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem12.Name = "emptySpaceItem12";
            this.emptySpaceItem12.Size = new System.Drawing.Size(598, 51);
            this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);

            this.layoutControlItem5.Control = this.checkEditKalendarzeZleceniaCzyWalidowacDaty;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 362);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(558, 24);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;

            this.layoutControlItem17.Control = this.checkBoxZezwalajNaZleceniaNaMaterialy;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 170);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(558, 24);
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;

            this.layoutControlItem19.Control = this.checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 218);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(558, 24);
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;

            this.tabMagazynyitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl8item});
            this.tabMagazynyitem.Location = new System.Drawing.Point(0, 0);
            this.tabMagazynyitem.Name = "tabMagazynyitem";
            this.tabMagazynyitem.Size = new System.Drawing.Size(1180, 663);
            this.tabMagazynyitem.Text = "Magazyny";

            this.groupControl8item.GroupBordersVisible = false;
            this.groupControl8item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lookUpEditMagazynSurowcowitem,
            this.lookUpEditMagazynPolproduktowitem,
            this.lookUpEditMagazynProduktowitem,
            this.lookUpEditMagazynBrakowitem,
            this.lookUpEditMagazynOdpadowitem,
            this.lookUpEditMagazynWejsciowyKLitem,
            this.spinEditDomyslnaPrecyzjaitem,
            this.spinEditDomyslnaPrecyzjaCenitem,
            this.checkBoxKontrolaPrecyzjiitem,
            this.simpleButtonPrzywrocUstawieniaMagazynowitem,
            this.emptySpaceItem9,
            this.emptySpaceItem19,this.layoutControlItem20});
            this.groupControl8item.Location = new System.Drawing.Point(0, 0);
            this.groupControl8item.Name = "groupControl8item";
            this.groupControl8item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl8item.Text = "layoutControlGroup5";

            this.lookUpEditMagazynSurowcowitem.Control = this.lookUpEditMagazynSurowcow;
            this.lookUpEditMagazynSurowcowitem.Location = new System.Drawing.Point(0, 0);
            this.lookUpEditMagazynSurowcowitem.Name = "lookUpEditMagazynSurowcowitem";
            this.lookUpEditMagazynSurowcowitem.Size = new System.Drawing.Size(1180, 40);
            this.lookUpEditMagazynSurowcowitem.Text = "Magazyn surowców";
            this.lookUpEditMagazynSurowcowitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynSurowcowitem.TextSize = new System.Drawing.Size(452, 13);

            this.lookUpEditMagazynPolproduktowitem.Control = this.lookUpEditMagazynPolproduktow;
            this.lookUpEditMagazynPolproduktowitem.Location = new System.Drawing.Point(0, 40);
            this.lookUpEditMagazynPolproduktowitem.Name = "lookUpEditMagazynPolproduktowitem";
            this.lookUpEditMagazynPolproduktowitem.Size = new System.Drawing.Size(1180, 40);
            this.lookUpEditMagazynPolproduktowitem.Text = "Magazyn półproduktów";
            this.lookUpEditMagazynPolproduktowitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynPolproduktowitem.TextSize = new System.Drawing.Size(452, 13);

            this.lookUpEditMagazynProduktowitem.Control = this.lookUpEditMagazynProduktow;
            this.lookUpEditMagazynProduktowitem.Location = new System.Drawing.Point(0, 80);
            this.lookUpEditMagazynProduktowitem.Name = "lookUpEditMagazynProduktowitem";
            this.lookUpEditMagazynProduktowitem.Size = new System.Drawing.Size(1180, 40);
            this.lookUpEditMagazynProduktowitem.Text = "Magazyn produktów";
            this.lookUpEditMagazynProduktowitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynProduktowitem.TextSize = new System.Drawing.Size(452, 13);

            this.lookUpEditMagazynBrakowitem.Control = this.lookUpEditMagazynBrakow;
            this.lookUpEditMagazynBrakowitem.Location = new System.Drawing.Point(0, 120);
            this.lookUpEditMagazynBrakowitem.Name = "lookUpEditMagazynBrakowitem";
            this.lookUpEditMagazynBrakowitem.Size = new System.Drawing.Size(1180, 40);
            this.lookUpEditMagazynBrakowitem.Text = "Magazyn braków";
            this.lookUpEditMagazynBrakowitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynBrakowitem.TextSize = new System.Drawing.Size(452, 13);

            this.lookUpEditMagazynOdpadowitem.Control = this.lookUpEditMagazynOdpadow;
            this.lookUpEditMagazynOdpadowitem.Location = new System.Drawing.Point(0, 160);
            this.lookUpEditMagazynOdpadowitem.Name = "lookUpEditMagazynOdpadowitem";
            this.lookUpEditMagazynOdpadowitem.Size = new System.Drawing.Size(1180, 40);
            this.lookUpEditMagazynOdpadowitem.Text = "Magazyn odpadów";
            this.lookUpEditMagazynOdpadowitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynOdpadowitem.TextSize = new System.Drawing.Size(452, 13);

            this.lookUpEditMagazynWejsciowyKLitem.Control = this.lookUpEditMagazynWejsciowyKL;
            this.lookUpEditMagazynWejsciowyKLitem.Location = new System.Drawing.Point(0, 200);
            this.lookUpEditMagazynWejsciowyKLitem.Name = "lookUpEditMagazynWejsciowyKLitem";
            this.lookUpEditMagazynWejsciowyKLitem.Size = new System.Drawing.Size(1180, 40);
            this.lookUpEditMagazynWejsciowyKLitem.Text = "Magazyn wejściowy dla KL";
            this.lookUpEditMagazynWejsciowyKLitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynWejsciowyKLitem.TextSize = new System.Drawing.Size(452, 13);

            this.spinEditDomyslnaPrecyzjaitem.Control = this.spinEditDomyslnaPrecyzja;
            this.spinEditDomyslnaPrecyzjaitem.Location = new System.Drawing.Point(0, 264);
            this.spinEditDomyslnaPrecyzjaitem.Name = "spinEditDomyslnaPrecyzjaitem";
            this.spinEditDomyslnaPrecyzjaitem.Size = new System.Drawing.Size(1180, 40);
            this.spinEditDomyslnaPrecyzjaitem.Text = "Domyślna precyzja";
            this.spinEditDomyslnaPrecyzjaitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.spinEditDomyslnaPrecyzjaitem.TextSize = new System.Drawing.Size(452, 13);

            this.spinEditDomyslnaPrecyzjaCenitem.Control = this.spinEditDomyslnaPrecyzjaCen;
            this.spinEditDomyslnaPrecyzjaCenitem.Location = new System.Drawing.Point(0, 304);
            this.spinEditDomyslnaPrecyzjaCenitem.Name = "spinEditDomyslnaPrecyzjaCenitem";
            this.spinEditDomyslnaPrecyzjaCenitem.Size = new System.Drawing.Size(1180, 40);
            this.spinEditDomyslnaPrecyzjaCenitem.Text = "Domyślna precyzja cen";
            this.spinEditDomyslnaPrecyzjaCenitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.spinEditDomyslnaPrecyzjaCenitem.TextSize = new System.Drawing.Size(452, 13);

            this.checkBoxKontrolaPrecyzjiitem.Control = this.checkBoxKontrolaPrecyzji;
            this.checkBoxKontrolaPrecyzjiitem.Location = new System.Drawing.Point(0, 240);
            this.checkBoxKontrolaPrecyzjiitem.Name = "checkBoxKontrolaPrecyzjiitem";
            this.checkBoxKontrolaPrecyzjiitem.Size = new System.Drawing.Size(1180, 24);
            this.checkBoxKontrolaPrecyzjiitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxKontrolaPrecyzjiitem.TextVisible = false;

            this.simpleButtonPrzywrocUstawieniaMagazynowitem.Control = this.simpleButtonPrzywrocUstawieniaMagazynow;
            this.simpleButtonPrzywrocUstawieniaMagazynowitem.Location = new System.Drawing.Point(0, 344);
            this.simpleButtonPrzywrocUstawieniaMagazynowitem.Name = "simpleButtonPrzywrocUstawieniaMagazynowitem";
            this.simpleButtonPrzywrocUstawieniaMagazynowitem.Size = new System.Drawing.Size(1180, 26);
            this.simpleButtonPrzywrocUstawieniaMagazynowitem.TextSize = new System.Drawing.Size(0, 0);
            this.simpleButtonPrzywrocUstawieniaMagazynowitem.TextVisible = false;

            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(0, 470);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(1180, 193);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);

            this.emptySpaceItem19.AllowHotTrack = false;
            this.emptySpaceItem19.Location = new System.Drawing.Point(0, 396);
            this.emptySpaceItem19.Name = "emptySpaceItem19";
            this.emptySpaceItem19.Size = new System.Drawing.Size(1180, 74);
            this.emptySpaceItem19.TextSize = new System.Drawing.Size(0, 0);

            this.layoutControlItem20.Control = this.simpleButtonMagazynTechnicznaKonfiguracja;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 370);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(1180, 26);
            this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem20.TextVisible = false;

            this.tabKosztyPracyitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl9item});
            this.tabKosztyPracyitem.Location = new System.Drawing.Point(0, 0);
            this.tabKosztyPracyitem.Name = "tabKosztyPracyitem";
            this.tabKosztyPracyitem.Size = new System.Drawing.Size(1180, 663);
            this.tabKosztyPracyitem.Text = "Koszty wytworzenia";

            this.groupControl9item.GroupBordersVisible = false;
            this.groupControl9item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.wybCenyProduktuitem,
            this.radioJednostkaCzasuStrukturyitem,
            this.checkKosztyMaszynitem,
            this.checkEditBrakiKooperBezPracyitem,
            this.checkPrzenosKosztyBrakowNaPWitem,
            this.groupControlParametryitem,this.layoutControlItemNaliczajKosztyWedlugPlanowanych});
            this.groupControl9item.Location = new System.Drawing.Point(0, 0);
            this.groupControl9item.Name = "groupControl9item";
            this.groupControl9item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl9item.Text = "layoutControlGroup6";

            this.wybCenyProduktuitem.Control = this.wybCenyProduktu;
            this.wybCenyProduktuitem.Location = new System.Drawing.Point(0, 0);
            this.wybCenyProduktuitem.Name = "wybCenyProduktuitem";
            this.wybCenyProduktuitem.Size = new System.Drawing.Size(1180, 40);
            this.wybCenyProduktuitem.Text = "Koszt produktu";
            this.wybCenyProduktuitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.wybCenyProduktuitem.TextSize = new System.Drawing.Size(452, 13);

            this.radioJednostkaCzasuStrukturyitem.Control = this.radioJednostkaCzasuStruktury;
            this.radioJednostkaCzasuStrukturyitem.Location = new System.Drawing.Point(0, 40);
            this.radioJednostkaCzasuStrukturyitem.Name = "radioJednostkaCzasuStrukturyitem";
            this.radioJednostkaCzasuStrukturyitem.Size = new System.Drawing.Size(1180, 129);
            this.radioJednostkaCzasuStrukturyitem.Text = "Jednostka czasu";
            this.radioJednostkaCzasuStrukturyitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.radioJednostkaCzasuStrukturyitem.TextSize = new System.Drawing.Size(452, 13);

            this.checkKosztyMaszynitem.Control = this.checkKosztyMaszyn;
            this.checkKosztyMaszynitem.Location = new System.Drawing.Point(0, 169);
            this.checkKosztyMaszynitem.Name = "checkKosztyMaszynitem";
            this.checkKosztyMaszynitem.Size = new System.Drawing.Size(1180, 26);
            this.checkKosztyMaszynitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkKosztyMaszynitem.TextVisible = false;

            this.checkEditBrakiKooperBezPracyitem.Control = this.checkEditBrakiKooperBezPracy;
            this.checkEditBrakiKooperBezPracyitem.Location = new System.Drawing.Point(0, 195);
            this.checkEditBrakiKooperBezPracyitem.Name = "checkEditBrakiKooperBezPracyitem";
            this.checkEditBrakiKooperBezPracyitem.Size = new System.Drawing.Size(1180, 26);
            this.checkEditBrakiKooperBezPracyitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditBrakiKooperBezPracyitem.TextVisible = false;

            this.checkPrzenosKosztyBrakowNaPWitem.Control = this.checkPrzenosKosztyBrakowNaPW;
            this.checkPrzenosKosztyBrakowNaPWitem.Location = new System.Drawing.Point(0, 221);
            this.checkPrzenosKosztyBrakowNaPWitem.Name = "checkPrzenosKosztyBrakowNaPWitem";
            this.checkPrzenosKosztyBrakowNaPWitem.Size = new System.Drawing.Size(1180, 26);
            this.checkPrzenosKosztyBrakowNaPWitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkPrzenosKosztyBrakowNaPWitem.TextVisible = false;

            this.groupControlParametryitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl10item});
            this.groupControlParametryitem.Location = new System.Drawing.Point(0, 273);
            this.groupControlParametryitem.Name = "groupControlParametryitem";
            this.groupControlParametryitem.Size = new System.Drawing.Size(1180, 390);
            this.groupControlParametryitem.Text = " Domyślne parametry kosztów pracy";

            this.groupControl10item.GroupBordersVisible = false;
            this.groupControl10item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.radioZerowaStawkaitem,
            this.textStawkaZaGodzineitem,
            this.radioTypStawkiitem,
            this.emptySpaceItem2});
            this.groupControl10item.Location = new System.Drawing.Point(0, 0);
            this.groupControl10item.Name = "groupControl10item";
            this.groupControl10item.Size = new System.Drawing.Size(1156, 345);
            this.groupControl10item.Text = "layoutControlGroup7";

            this.radioZerowaStawkaitem.Control = this.radioZerowaStawka;
            this.radioZerowaStawkaitem.Location = new System.Drawing.Point(0, 0);
            this.radioZerowaStawkaitem.Name = "radioZerowaStawkaitem";
            this.radioZerowaStawkaitem.Size = new System.Drawing.Size(1156, 139);
            this.radioZerowaStawkaitem.Text = "Zerowa stawka w produkcie";
            this.radioZerowaStawkaitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.radioZerowaStawkaitem.TextSize = new System.Drawing.Size(452, 13);

            this.textStawkaZaGodzineitem.Control = this.textStawkaZaGodzine;
            this.textStawkaZaGodzineitem.Location = new System.Drawing.Point(0, 277);
            this.textStawkaZaGodzineitem.Name = "textStawkaZaGodzineitem";
            this.textStawkaZaGodzineitem.Size = new System.Drawing.Size(1156, 40);
            this.textStawkaZaGodzineitem.Text = "Domyślna stawka za godzinę:";
            this.textStawkaZaGodzineitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.textStawkaZaGodzineitem.TextSize = new System.Drawing.Size(452, 13);

            this.radioTypStawkiitem.Control = this.radioTypStawki;
            this.radioTypStawkiitem.Location = new System.Drawing.Point(0, 139);
            this.radioTypStawkiitem.Name = "radioTypStawkiitem";
            this.radioTypStawkiitem.Size = new System.Drawing.Size(1156, 138);
            this.radioTypStawkiitem.Text = "Domyślny typ stawki";
            this.radioTypStawkiitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.radioTypStawkiitem.TextSize = new System.Drawing.Size(452, 13);

            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 317);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(1156, 28);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);

            this.layoutControlItemNaliczajKosztyWedlugPlanowanych.Control = this.checkEditNaliczajKosztyWedlugPlanowanych;
            this.layoutControlItemNaliczajKosztyWedlugPlanowanych.Location = new System.Drawing.Point(0, 247);
            this.layoutControlItemNaliczajKosztyWedlugPlanowanych.Name = "layoutControlItemNaliczajKosztyWedlugPlanowanych";
            this.layoutControlItemNaliczajKosztyWedlugPlanowanych.Size = new System.Drawing.Size(1180, 26);
            this.layoutControlItemNaliczajKosztyWedlugPlanowanych.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemNaliczajKosztyWedlugPlanowanych.TextVisible = false;

            this.tabBilansitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl11item});
            this.tabBilansitem.Location = new System.Drawing.Point(0, 0);
            this.tabBilansitem.Name = "tabBilansitem";
            this.tabBilansitem.Size = new System.Drawing.Size(1180, 663);
            this.tabBilansitem.Text = "Bilansowanie";

            this.groupControl11item.GroupBordersVisible = false;
            this.groupControl11item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupBilansPPitem});
            this.groupControl11item.Location = new System.Drawing.Point(0, 0);
            this.groupControl11item.Name = "groupControl11item";
            this.groupControl11item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl11item.Text = "layoutControlGroup9";

            this.groupBilansPPitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl12item,
            this.emptySpaceItem13});
            this.groupBilansPPitem.Location = new System.Drawing.Point(0, 0);
            this.groupBilansPPitem.Name = "groupBilansPPitem";
            this.groupBilansPPitem.Size = new System.Drawing.Size(1180, 663);
            this.groupBilansPPitem.Text = "Parametry podstawowe";

            this.groupControl12item.GroupBordersVisible = false;
            this.groupControl12item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.spinEditMaksIlZlecEkspitem,
            this.checkEditCzyBilansEuwpitem,
            this.checkEditCzyBilansStMinitem,
            this.checkEditCzyBilansZlecMagitem,
            this.checkEditCzyBilansStanitem,
            this.checkEditCzyParametryBilansuitem,
            this.checkEditCzyGenerowacPodzleceniaNaPolproduktyitem,
            this.checkEditCzyWybieracDostawyPodczasBilansowaniaitem,
            this.groupBilansMagitem,this.layoutControlItem21});
            this.groupControl12item.Location = new System.Drawing.Point(0, 0);
            this.groupControl12item.Name = "groupControl12item";
            this.groupControl12item.Size = new System.Drawing.Size(1156, 385);
            this.groupControl12item.Text = "layoutControlGroup8";

            this.spinEditMaksIlZlecEkspitem.Control = this.spinEditMaksIlZlecEksp;
            this.spinEditMaksIlZlecEkspitem.Location = new System.Drawing.Point(0, 208);
            this.spinEditMaksIlZlecEkspitem.Name = "spinEditMaksIlZlecEkspitem";
            this.spinEditMaksIlZlecEkspitem.Size = new System.Drawing.Size(1156, 40);
            this.spinEditMaksIlZlecEkspitem.Text = "Maksymalna ilość zleceń dla ekspresu";
            this.spinEditMaksIlZlecEkspitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.spinEditMaksIlZlecEkspitem.TextSize = new System.Drawing.Size(452, 13);

            this.checkEditCzyBilansEuwpitem.Control = this.checkEditCzyBilansEuwp;
            this.checkEditCzyBilansEuwpitem.Location = new System.Drawing.Point(0, 0);
            this.checkEditCzyBilansEuwpitem.Name = "checkEditCzyBilansEuwpitem";
            this.checkEditCzyBilansEuwpitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEditCzyBilansEuwpitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyBilansEuwpitem.TextVisible = false;

            this.checkEditCzyBilansStMinitem.Control = this.checkEditCzyBilansStMin;
            this.checkEditCzyBilansStMinitem.Location = new System.Drawing.Point(0, 26);
            this.checkEditCzyBilansStMinitem.Name = "checkEditCzyBilansStMinitem";
            this.checkEditCzyBilansStMinitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEditCzyBilansStMinitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyBilansStMinitem.TextVisible = false;

            this.checkEditCzyBilansZlecMagitem.Control = this.checkEditCzyBilansZlecMag;
            this.checkEditCzyBilansZlecMagitem.Location = new System.Drawing.Point(0, 52);
            this.checkEditCzyBilansZlecMagitem.Name = "checkEditCzyBilansZlecMagitem";
            this.checkEditCzyBilansZlecMagitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEditCzyBilansZlecMagitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyBilansZlecMagitem.TextVisible = false;

            this.checkEditCzyBilansStanitem.Control = this.checkEditCzyBilansStan;
            this.checkEditCzyBilansStanitem.Location = new System.Drawing.Point(0, 78);
            this.checkEditCzyBilansStanitem.Name = "checkEditCzyBilansStanitem";
            this.checkEditCzyBilansStanitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEditCzyBilansStanitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyBilansStanitem.TextVisible = false;

            this.checkEditCzyParametryBilansuitem.Control = this.checkEditCzyParametryBilansu;
            this.checkEditCzyParametryBilansuitem.Location = new System.Drawing.Point(0, 104);
            this.checkEditCzyParametryBilansuitem.Name = "checkEditCzyParametryBilansuitem";
            this.checkEditCzyParametryBilansuitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEditCzyParametryBilansuitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyParametryBilansuitem.TextVisible = false;

            this.checkEditCzyGenerowacPodzleceniaNaPolproduktyitem.Control = this.checkEditCzyGenerowacPodzleceniaNaPolprodukty;
            this.checkEditCzyGenerowacPodzleceniaNaPolproduktyitem.Location = new System.Drawing.Point(0, 130);
            this.checkEditCzyGenerowacPodzleceniaNaPolproduktyitem.Name = "checkEditCzyGenerowacPodzleceniaNaPolproduktyitem";
            this.checkEditCzyGenerowacPodzleceniaNaPolproduktyitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEditCzyGenerowacPodzleceniaNaPolproduktyitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyGenerowacPodzleceniaNaPolproduktyitem.TextVisible = false;

            this.checkEditCzyWybieracDostawyPodczasBilansowaniaitem.Control = this.checkEditCzyWybieracDostawyPodczasBilansowania;
            this.checkEditCzyWybieracDostawyPodczasBilansowaniaitem.Location = new System.Drawing.Point(0, 156);
            this.checkEditCzyWybieracDostawyPodczasBilansowaniaitem.Name = "checkEditCzyWybieracDostawyPodczasBilansowaniaitem";
            this.checkEditCzyWybieracDostawyPodczasBilansowaniaitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEditCzyWybieracDostawyPodczasBilansowaniaitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzyWybieracDostawyPodczasBilansowaniaitem.TextVisible = false;

            this.groupBilansMagitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkedListBilansMagitem});
            this.groupBilansMagitem.Location = new System.Drawing.Point(0, 248);
            this.groupBilansMagitem.Name = "groupBilansMagitem";
            this.groupBilansMagitem.Size = new System.Drawing.Size(1156, 137);
            this.groupBilansMagitem.Text = "Lista magazynów branych pod uwagę w trakcie bilansowania";

            this.checkedListBilansMagitem.Control = this.checkedListBilansMag;
            this.checkedListBilansMagitem.Location = new System.Drawing.Point(0, 0);
            this.checkedListBilansMagitem.Name = "checkedListBilansMagitem";
            this.checkedListBilansMagitem.Size = new System.Drawing.Size(1132, 92);
            this.checkedListBilansMagitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkedListBilansMagitem.TextVisible = false;

            this.layoutControlItem21.Control = this.checkEditInicjalizowacCeneTowaruZaopatrzenia;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 182);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(1156, 26);
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;

            this.emptySpaceItem13.AllowHotTrack = false;
            this.emptySpaceItem13.Location = new System.Drawing.Point(0, 385);
            this.emptySpaceItem13.Name = "emptySpaceItem13";
            this.emptySpaceItem13.Size = new System.Drawing.Size(1156, 233);
            this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);


        }
    }
}
