using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;

namespace Alrizo
{
    public partial class Konfiguracja : DevExpress.XtraBars.Ribbon.RibbonForm
    {


        void InitializeComponentPart7()
        {
            this.layoutControlGroupAgregacja.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem15,
            this.layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane});
            this.layoutControlGroupAgregacja.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupAgregacja.Name = "layoutControlGroupAgregacja";
            this.layoutControlGroupAgregacja.Size = new System.Drawing.Size(574, 467);
            this.layoutControlGroupAgregacja.Text = "Agregacja";
            // 
            // emptySpaceItem15
            // 
            this.emptySpaceItem15.AllowHotTrack = false;
            this.emptySpaceItem15.Location = new System.Drawing.Point(0, 26);
            this.emptySpaceItem15.Name = "emptySpaceItem15";
            this.emptySpaceItem15.Size = new System.Drawing.Size(574, 441);
            this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane
            // 
            this.layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane.Control = this.checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane;
            this.layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane.Name = "layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane";
            this.layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane.Size = new System.Drawing.Size(574, 26);
            this.layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAgregacjaCzyPrzenosicRaportyNaAgregowane.TextVisible = false;
            // 
            // groupControl1item
            // 
            this.groupControl1item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl15item});
            this.groupControl1item.Location = new System.Drawing.Point(0, 0);
            this.groupControl1item.Name = "groupControl1item";
            this.groupControl1item.Size = new System.Drawing.Size(574, 467);
            this.groupControl1item.Text = "Etykiety";
            // 
            // groupControl15item
            // 
            this.groupControl15item.GroupBordersVisible = false;
            this.groupControl15item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.comboBoxEtPortNameitem,
            this.comboBoxEtPortSpeeditem});
            this.groupControl15item.Location = new System.Drawing.Point(0, 0);
            this.groupControl15item.Name = "groupControl15item";
            this.groupControl15item.Size = new System.Drawing.Size(574, 467);
            this.groupControl15item.Text = "layoutControlGroup12";
            // 
            // comboBoxEtPortNameitem
            // 
            this.comboBoxEtPortNameitem.Control = this.comboBoxEtPortName;
            this.comboBoxEtPortNameitem.Location = new System.Drawing.Point(0, 0);
            this.comboBoxEtPortNameitem.Name = "comboBoxEtPortNameitem";
            this.comboBoxEtPortNameitem.Size = new System.Drawing.Size(574, 40);
            this.comboBoxEtPortNameitem.Text = "Port wydruku etykiet";
            this.comboBoxEtPortNameitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.comboBoxEtPortNameitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // comboBoxEtPortSpeeditem
            // 
            this.comboBoxEtPortSpeeditem.Control = this.comboBoxEtPortSpeed;
            this.comboBoxEtPortSpeeditem.Location = new System.Drawing.Point(0, 40);
            this.comboBoxEtPortSpeeditem.Name = "comboBoxEtPortSpeeditem";
            this.comboBoxEtPortSpeeditem.Size = new System.Drawing.Size(574, 427);
            this.comboBoxEtPortSpeeditem.Text = "Szybkość wydruku etykiet";
            this.comboBoxEtPortSpeeditem.TextLocation = DevExpress.Utils.Locations.Top;
            this.comboBoxEtPortSpeeditem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 156);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Size = new System.Drawing.Size(558, 24);
            this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem22.TextVisible = false;
            // 
            // tabKoloryitem
            // 
            this.tabKoloryitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl4item});
            this.tabKoloryitem.Location = new System.Drawing.Point(0, 0);
            this.tabKoloryitem.Name = "tabKoloryitem";
            this.tabKoloryitem.Size = new System.Drawing.Size(1180, 663);
            this.tabKoloryitem.Text = "Kolory";
            // 
            // groupControl4item
            // 
            this.groupControl4item.GroupBordersVisible = false;
            this.groupControl4item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupBox2item,
            this.groupBox3item,
            this.groupBox1item,
            this.emptySpaceItem7});
            this.groupControl4item.Location = new System.Drawing.Point(0, 0);
            this.groupControl4item.Name = "groupControl4item";
            this.groupControl4item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl4item.Text = "Root";
            // 
            // groupBox2item
            // 
            this.groupBox2item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cPrzydzieloneTloZaznaczoneitem,
            this.cPrzydzieloneTloitem,
            this.cPrzydzieloneTekstZaznaczonyitem,
            this.cPrzydzieloneTekstitem});
            this.groupBox2item.Location = new System.Drawing.Point(0, 0);
            this.groupBox2item.Name = "groupBox2item";
            this.groupBox2item.Size = new System.Drawing.Size(1180, 125);
            this.groupBox2item.Text = "Zlecenia przydzielone";
            // 
            // cPrzydzieloneTloZaznaczoneitem
            // 
            this.cPrzydzieloneTloZaznaczoneitem.Control = this.cPrzydzieloneTloZaznaczone;
            this.cPrzydzieloneTloZaznaczoneitem.Location = new System.Drawing.Point(556, 40);
            this.cPrzydzieloneTloZaznaczoneitem.Name = "cPrzydzieloneTloZaznaczoneitem";
            this.cPrzydzieloneTloZaznaczoneitem.Size = new System.Drawing.Size(600, 40);
            this.cPrzydzieloneTloZaznaczoneitem.Text = "kolor tła zaznaczonego";
            this.cPrzydzieloneTloZaznaczoneitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cPrzydzieloneTloZaznaczoneitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cPrzydzieloneTloitem
            // 
            this.cPrzydzieloneTloitem.Control = this.cPrzydzieloneTlo;
            this.cPrzydzieloneTloitem.Location = new System.Drawing.Point(556, 0);
            this.cPrzydzieloneTloitem.Name = "cPrzydzieloneTloitem";
            this.cPrzydzieloneTloitem.Size = new System.Drawing.Size(600, 40);
            this.cPrzydzieloneTloitem.Text = "standardowy kolor tła";
            this.cPrzydzieloneTloitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cPrzydzieloneTloitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cPrzydzieloneTekstZaznaczonyitem
            // 
            this.cPrzydzieloneTekstZaznaczonyitem.Control = this.cPrzydzieloneTekstZaznaczony;
            this.cPrzydzieloneTekstZaznaczonyitem.Location = new System.Drawing.Point(0, 40);
            this.cPrzydzieloneTekstZaznaczonyitem.Name = "cPrzydzieloneTekstZaznaczonyitem";
            this.cPrzydzieloneTekstZaznaczonyitem.Size = new System.Drawing.Size(556, 40);
            this.cPrzydzieloneTekstZaznaczonyitem.Text = "kolor tekstu zaznaczonego";
            this.cPrzydzieloneTekstZaznaczonyitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cPrzydzieloneTekstZaznaczonyitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cPrzydzieloneTekstitem
            // 
            this.cPrzydzieloneTekstitem.Control = this.cPrzydzieloneTekst;
            this.cPrzydzieloneTekstitem.Location = new System.Drawing.Point(0, 0);
            this.cPrzydzieloneTekstitem.Name = "cPrzydzieloneTekstitem";
            this.cPrzydzieloneTekstitem.Size = new System.Drawing.Size(556, 40);
            this.cPrzydzieloneTekstitem.Text = "standardowy kolor tekstu";
            this.cPrzydzieloneTekstitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cPrzydzieloneTekstitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // groupBox3item
            // 
            this.groupBox3item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cZrealizowaneTloZaznaczoneitem,
            this.cZrealizowaneTloitem,
            this.cZrealizowaneTekstZaznaczonyitem,
            this.cZrealizowaneTekstitem});
            this.groupBox3item.Location = new System.Drawing.Point(0, 125);
            this.groupBox3item.Name = "groupBox3item";
            this.groupBox3item.Size = new System.Drawing.Size(1180, 125);
            this.groupBox3item.Text = "Zlecenia zrealizowane";
            // 
            // cZrealizowaneTloZaznaczoneitem
            // 
            this.cZrealizowaneTloZaznaczoneitem.Control = this.cZrealizowaneTloZaznaczone;
            this.cZrealizowaneTloZaznaczoneitem.Location = new System.Drawing.Point(556, 40);
            this.cZrealizowaneTloZaznaczoneitem.Name = "cZrealizowaneTloZaznaczoneitem";
            this.cZrealizowaneTloZaznaczoneitem.Size = new System.Drawing.Size(600, 40);
            this.cZrealizowaneTloZaznaczoneitem.Text = "kolor tła zaznaczonego";
            this.cZrealizowaneTloZaznaczoneitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cZrealizowaneTloZaznaczoneitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cZrealizowaneTloitem
            // 
            this.cZrealizowaneTloitem.Control = this.cZrealizowaneTlo;
            this.cZrealizowaneTloitem.Location = new System.Drawing.Point(556, 0);
            this.cZrealizowaneTloitem.Name = "cZrealizowaneTloitem";
            this.cZrealizowaneTloitem.Size = new System.Drawing.Size(600, 40);
            this.cZrealizowaneTloitem.Text = "standardowy kolor tła";
            this.cZrealizowaneTloitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cZrealizowaneTloitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cZrealizowaneTekstZaznaczonyitem
            // 
            this.cZrealizowaneTekstZaznaczonyitem.Control = this.cZrealizowaneTekstZaznaczony;
            this.cZrealizowaneTekstZaznaczonyitem.Location = new System.Drawing.Point(0, 40);
            this.cZrealizowaneTekstZaznaczonyitem.Name = "cZrealizowaneTekstZaznaczonyitem";
            this.cZrealizowaneTekstZaznaczonyitem.Size = new System.Drawing.Size(556, 40);
            this.cZrealizowaneTekstZaznaczonyitem.Text = "kolor tekstu zaznaczonego";
            this.cZrealizowaneTekstZaznaczonyitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cZrealizowaneTekstZaznaczonyitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cZrealizowaneTekstitem
            // 
            this.cZrealizowaneTekstitem.Control = this.cZrealizowaneTekst;
            this.cZrealizowaneTekstitem.Location = new System.Drawing.Point(0, 0);
            this.cZrealizowaneTekstitem.Name = "cZrealizowaneTekstitem";
            this.cZrealizowaneTekstitem.Size = new System.Drawing.Size(556, 40);
            this.cZrealizowaneTekstitem.Text = "standardowy kolor tekstu";
            this.cZrealizowaneTekstitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cZrealizowaneTekstitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // groupBox1item
            // 
            this.groupBox1item.CustomizationFormText = "Zlecenia nieprzydzielone";
            this.groupBox1item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cNieprzydzieloneTloZaznaczoneitem,
            this.cNieprzydzieloneTloitem,
            this.cNieprzydzieloneTekstZaznaczonyitem,
            this.cNieprzydzieloneTekstitem});
            this.groupBox1item.Location = new System.Drawing.Point(0, 250);
            this.groupBox1item.Name = "groupBox1item";
            this.groupBox1item.Size = new System.Drawing.Size(1180, 125);
            this.groupBox1item.Text = "Zlecenia nieprzydzielone";
            // 
            // cNieprzydzieloneTloZaznaczoneitem
            // 
            this.cNieprzydzieloneTloZaznaczoneitem.Control = this.cNieprzydzieloneTloZaznaczone;
            this.cNieprzydzieloneTloZaznaczoneitem.Location = new System.Drawing.Point(556, 40);
            this.cNieprzydzieloneTloZaznaczoneitem.Name = "cNieprzydzieloneTloZaznaczoneitem";
            this.cNieprzydzieloneTloZaznaczoneitem.Size = new System.Drawing.Size(600, 40);
            this.cNieprzydzieloneTloZaznaczoneitem.Text = "kolor tła zaznaczonego";
            this.cNieprzydzieloneTloZaznaczoneitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cNieprzydzieloneTloZaznaczoneitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cNieprzydzieloneTloitem
            // 
            this.cNieprzydzieloneTloitem.Control = this.cNieprzydzieloneTlo;
            this.cNieprzydzieloneTloitem.Location = new System.Drawing.Point(556, 0);
            this.cNieprzydzieloneTloitem.Name = "cNieprzydzieloneTloitem";
            this.cNieprzydzieloneTloitem.Size = new System.Drawing.Size(600, 40);
            this.cNieprzydzieloneTloitem.Text = "standardowy kolor tła";
            this.cNieprzydzieloneTloitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cNieprzydzieloneTloitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cNieprzydzieloneTekstZaznaczonyitem
            // 
            this.cNieprzydzieloneTekstZaznaczonyitem.Control = this.cNieprzydzieloneTekstZaznaczony;
            this.cNieprzydzieloneTekstZaznaczonyitem.Location = new System.Drawing.Point(0, 40);
            this.cNieprzydzieloneTekstZaznaczonyitem.Name = "cNieprzydzieloneTekstZaznaczonyitem";
            this.cNieprzydzieloneTekstZaznaczonyitem.Size = new System.Drawing.Size(556, 40);
            this.cNieprzydzieloneTekstZaznaczonyitem.Text = "kolor tekstu zaznaczonego";
            this.cNieprzydzieloneTekstZaznaczonyitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cNieprzydzieloneTekstZaznaczonyitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // cNieprzydzieloneTekstitem
            // 
            this.cNieprzydzieloneTekstitem.Control = this.cNieprzydzieloneTekst;
            this.cNieprzydzieloneTekstitem.Location = new System.Drawing.Point(0, 0);
            this.cNieprzydzieloneTekstitem.Name = "cNieprzydzieloneTekstitem";
            this.cNieprzydzieloneTekstitem.Size = new System.Drawing.Size(556, 40);
            this.cNieprzydzieloneTekstitem.Text = "standardowy kolor tekstu";
            this.cNieprzydzieloneTekstitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cNieprzydzieloneTekstitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 375);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(1180, 288);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // tabCzcionkiitem
            // 
            this.tabCzcionkiitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl5item});
            this.tabCzcionkiitem.Location = new System.Drawing.Point(0, 0);
            this.tabCzcionkiitem.Name = "tabCzcionkiitem";
            this.tabCzcionkiitem.Size = new System.Drawing.Size(1180, 663);
            this.tabCzcionkiitem.Text = "Czcionki";
            // 
            // groupControl5item
            // 
            this.groupControl5item.GroupBordersVisible = false;
            this.groupControl5item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupBox4item,
            this.groupBox5item,
            this.emptySpaceItem8,
            this.groupBox5item1});
            this.groupControl5item.Location = new System.Drawing.Point(0, 0);
            this.groupControl5item.Name = "groupControl5item";
            this.groupControl5item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl5item.Text = "layoutControlGroup2";
            // 
            // groupBox4item
            // 
            this.groupBox4item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.spinEditRozmiarApitem,
            this.textBoxNazwaCzcionki1item,
            this.colorEditApitem,
            this.button3item,
            this.checkBoxBold1item,
            this.checkBoxItalic1item,
            this.checkBoxUnderline1item});
            this.groupBox4item.Location = new System.Drawing.Point(0, 117);
            this.groupBox4item.Name = "groupBox4item";
            this.groupBox4item.Size = new System.Drawing.Size(1180, 117);
            this.groupBox4item.Text = "Czcionka stałej szerokości wykorzystywana w aplikacji";
            // 
            // spinEditRozmiarApitem
            // 
            this.spinEditRozmiarApitem.Control = this.spinEditRozmiarAp;
            this.spinEditRozmiarApitem.Location = new System.Drawing.Point(0, 24);
            this.spinEditRozmiarApitem.Name = "spinEditRozmiarApitem";
            this.spinEditRozmiarApitem.Size = new System.Drawing.Size(620, 24);
            this.spinEditRozmiarApitem.Text = "rozmiar:";
            this.spinEditRozmiarApitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.spinEditRozmiarApitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textBoxNazwaCzcionki1item
            // 
            this.textBoxNazwaCzcionki1item.Control = this.textBoxNazwaCzcionki1;
            this.textBoxNazwaCzcionki1item.Location = new System.Drawing.Point(0, 0);
            this.textBoxNazwaCzcionki1item.Name = "textBoxNazwaCzcionki1item";
            this.textBoxNazwaCzcionki1item.Size = new System.Drawing.Size(648, 24);
            this.textBoxNazwaCzcionki1item.Text = "nazwa:";
            this.textBoxNazwaCzcionki1item.TextLocation = DevExpress.Utils.Locations.Left;
            this.textBoxNazwaCzcionki1item.TextSize = new System.Drawing.Size(452, 13);
            // 
            // colorEditApitem
            // 
            this.colorEditApitem.Control = this.colorEditAp;
            this.colorEditApitem.Location = new System.Drawing.Point(0, 48);
            this.colorEditApitem.Name = "colorEditApitem";
            this.colorEditApitem.Size = new System.Drawing.Size(1156, 24);
            this.colorEditApitem.TextSize = new System.Drawing.Size(0, 0);
            this.colorEditApitem.TextVisible = false;
            // 
            // button3item
            // 
            this.button3item.Control = this.button3;
            this.button3item.Location = new System.Drawing.Point(648, 0);
            this.button3item.Name = "button3item";
            this.button3item.Size = new System.Drawing.Size(508, 24);
            this.button3item.TextSize = new System.Drawing.Size(0, 0);
            this.button3item.TextVisible = false;
            // 
            // checkBoxBold1item
            // 
            this.checkBoxBold1item.Control = this.checkBoxBold1;
            this.checkBoxBold1item.Location = new System.Drawing.Point(620, 24);
            this.checkBoxBold1item.Name = "checkBoxBold1item";
            this.checkBoxBold1item.Size = new System.Drawing.Size(28, 24);
            this.checkBoxBold1item.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxBold1item.TextVisible = false;
            // 
            // checkBoxItalic1item
            // 
            this.checkBoxItalic1item.Control = this.checkBoxItalic1;
            this.checkBoxItalic1item.Location = new System.Drawing.Point(648, 24);
            this.checkBoxItalic1item.Name = "checkBoxItalic1item";
            this.checkBoxItalic1item.Size = new System.Drawing.Size(28, 24);
            this.checkBoxItalic1item.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxItalic1item.TextVisible = false;
            // 
            // checkBoxUnderline1item
            // 
            this.checkBoxUnderline1item.Control = this.checkBoxUnderline1;
            this.checkBoxUnderline1item.Location = new System.Drawing.Point(676, 24);
            this.checkBoxUnderline1item.Name = "checkBoxUnderline1item";
            this.checkBoxUnderline1item.Size = new System.Drawing.Size(480, 24);
            this.checkBoxUnderline1item.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxUnderline1item.TextVisible = false;
            // 
            // groupBox5item
            // 
            this.groupBox5item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.spinEditRozmiarStitem,
            this.textBoxNazwaCzcionki2item,
            this.colorEditStritem,
            this.checkBoxBold2item,
            this.checkBoxItalic2item,
            this.checkBoxUnderline2item,
            this.button4item});
            this.groupBox5item.Location = new System.Drawing.Point(0, 234);
            this.groupBox5item.Name = "groupBox5item";
            this.groupBox5item.Size = new System.Drawing.Size(1180, 117);
            this.groupBox5item.Text = "Czcionka dla okna definiowania struktur";
            // 
            // spinEditRozmiarStitem
            // 
            this.spinEditRozmiarStitem.Control = this.spinEditRozmiarSt;
            this.spinEditRozmiarStitem.Location = new System.Drawing.Point(0, 24);
            this.spinEditRozmiarStitem.Name = "spinEditRozmiarStitem";
            this.spinEditRozmiarStitem.Size = new System.Drawing.Size(620, 24);
            this.spinEditRozmiarStitem.Text = "rozmiar:";
            this.spinEditRozmiarStitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.spinEditRozmiarStitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textBoxNazwaCzcionki2item
            // 
            this.textBoxNazwaCzcionki2item.Control = this.textBoxNazwaCzcionki2;
            this.textBoxNazwaCzcionki2item.Location = new System.Drawing.Point(0, 0);
            this.textBoxNazwaCzcionki2item.Name = "textBoxNazwaCzcionki2item";
            this.textBoxNazwaCzcionki2item.Size = new System.Drawing.Size(648, 24);
            this.textBoxNazwaCzcionki2item.Text = "nazwa:";
            this.textBoxNazwaCzcionki2item.TextLocation = DevExpress.Utils.Locations.Left;
            this.textBoxNazwaCzcionki2item.TextSize = new System.Drawing.Size(452, 13);
            // 
            // colorEditStritem
            // 
            this.colorEditStritem.Control = this.colorEditStr;
            this.colorEditStritem.Location = new System.Drawing.Point(0, 48);
            this.colorEditStritem.Name = "colorEditStritem";
            this.colorEditStritem.Size = new System.Drawing.Size(1156, 24);
            this.colorEditStritem.TextSize = new System.Drawing.Size(0, 0);
            this.colorEditStritem.TextVisible = false;
            // 
            // checkBoxBold2item
            // 
            this.checkBoxBold2item.Control = this.checkBoxBold2;
            this.checkBoxBold2item.Location = new System.Drawing.Point(620, 24);
            this.checkBoxBold2item.Name = "checkBoxBold2item";
            this.checkBoxBold2item.Size = new System.Drawing.Size(28, 24);
            this.checkBoxBold2item.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxBold2item.TextVisible = false;
            // 
            // checkBoxItalic2item
            // 
            this.checkBoxItalic2item.Control = this.checkBoxItalic2;
            this.checkBoxItalic2item.Location = new System.Drawing.Point(648, 24);
            this.checkBoxItalic2item.Name = "checkBoxItalic2item";
            this.checkBoxItalic2item.Size = new System.Drawing.Size(28, 24);
            this.checkBoxItalic2item.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxItalic2item.TextVisible = false;
            // 
            // checkBoxUnderline2item
            // 
            this.checkBoxUnderline2item.Control = this.checkBoxUnderline2;
            this.checkBoxUnderline2item.Location = new System.Drawing.Point(676, 24);
            this.checkBoxUnderline2item.Name = "checkBoxUnderline2item";
            this.checkBoxUnderline2item.Size = new System.Drawing.Size(480, 24);
            this.checkBoxUnderline2item.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxUnderline2item.TextVisible = false;
            // 
            // button4item
            // 
            this.button4item.Control = this.button4;
            this.button4item.Location = new System.Drawing.Point(648, 0);
            this.button4item.Name = "button4item";
            this.button4item.Size = new System.Drawing.Size(508, 24);
            this.button4item.TextSize = new System.Drawing.Size(0, 0);
            this.button4item.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(0, 351);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(1180, 312);
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // groupBox5item1
            // 
            this.groupBox5item1.CustomizationFormText = "Czcionka globlana";
            this.groupBox5item1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.spinEditRozmiarStitem1,
            this.textBoxNazwaCzcionkiGlobalnaItem,
            this.colorEditStritem1,
            this.checkBoxBold2item1,
            this.checkBoxItalic2item1,
            this.checkBoxUnderline2item1,
            this.button4item1});
            this.groupBox5item1.Location = new System.Drawing.Point(0, 0);
            this.groupBox5item1.Name = "groupBox5item1";
            this.groupBox5item1.Size = new System.Drawing.Size(1180, 117);
            this.groupBox5item1.Text = "Czcionka globlana";
            // 
            // spinEditRozmiarStitem1
            // 
            this.spinEditRozmiarStitem1.Control = this.spinEditRozmiarGlobalna;
            this.spinEditRozmiarStitem1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.spinEditRozmiarStitem1.CustomizationFormText = "rozmiar:";
            this.spinEditRozmiarStitem1.Location = new System.Drawing.Point(0, 24);
            this.spinEditRozmiarStitem1.Name = "spinEditRozmiarStitem1";
            this.spinEditRozmiarStitem1.Size = new System.Drawing.Size(620, 24);
            this.spinEditRozmiarStitem1.Text = "rozmiar:";
            this.spinEditRozmiarStitem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.spinEditRozmiarStitem1.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textBoxNazwaCzcionkiGlobalnaItem
            // 
            this.textBoxNazwaCzcionkiGlobalnaItem.Control = this.textBoxNazwaCzcionkiGlobalna;
            this.textBoxNazwaCzcionkiGlobalnaItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.textBoxNazwaCzcionkiGlobalnaItem.CustomizationFormText = "nazwa:";
            this.textBoxNazwaCzcionkiGlobalnaItem.Location = new System.Drawing.Point(0, 0);
            this.textBoxNazwaCzcionkiGlobalnaItem.Name = "textBoxNazwaCzcionkiGlobalnaItem";
            this.textBoxNazwaCzcionkiGlobalnaItem.Size = new System.Drawing.Size(648, 24);
            this.textBoxNazwaCzcionkiGlobalnaItem.Text = "nazwa:";
            this.textBoxNazwaCzcionkiGlobalnaItem.TextLocation = DevExpress.Utils.Locations.Left;
            this.textBoxNazwaCzcionkiGlobalnaItem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // colorEditStritem1
            // 
            this.colorEditStritem1.Control = this.colorEditGlobalna;
            this.colorEditStritem1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.colorEditStritem1.CustomizationFormText = "colorEditStritem";
            this.colorEditStritem1.Location = new System.Drawing.Point(0, 48);
            this.colorEditStritem1.Name = "colorEditStritem1";
            this.colorEditStritem1.Size = new System.Drawing.Size(1156, 24);
            this.colorEditStritem1.Text = "colorEditStritem";
            this.colorEditStritem1.TextSize = new System.Drawing.Size(0, 0);
            this.colorEditStritem1.TextVisible = false;
            // 
            // checkBoxBold2item1
            // 
            this.checkBoxBold2item1.Control = this.checkBoxBoldGlobalna;
            this.checkBoxBold2item1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxBold2item1.CustomizationFormText = "checkBoxBold2item";
            this.checkBoxBold2item1.Location = new System.Drawing.Point(620, 24);
            this.checkBoxBold2item1.Name = "checkBoxBold2item1";
            this.checkBoxBold2item1.Size = new System.Drawing.Size(28, 24);
            this.checkBoxBold2item1.Text = "checkBoxBold2item";
            this.checkBoxBold2item1.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxBold2item1.TextVisible = false;
            // 
            // checkBoxItalic2item1
            // 
            this.checkBoxItalic2item1.Control = this.checkBoxItalicGlobalna;
            this.checkBoxItalic2item1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxItalic2item1.CustomizationFormText = "checkBoxItalic2item";
            this.checkBoxItalic2item1.Location = new System.Drawing.Point(648, 24);
            this.checkBoxItalic2item1.Name = "checkBoxItalic2item1";
            this.checkBoxItalic2item1.Size = new System.Drawing.Size(28, 24);
            this.checkBoxItalic2item1.Text = "checkBoxItalic2item";
            this.checkBoxItalic2item1.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxItalic2item1.TextVisible = false;
            // 
            // checkBoxUnderline2item1
            // 
            this.checkBoxUnderline2item1.Control = this.checkBoxUnderlineGlobalna;
            this.checkBoxUnderline2item1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxUnderline2item1.CustomizationFormText = "checkBoxUnderline2item";
            this.checkBoxUnderline2item1.Location = new System.Drawing.Point(676, 24);
            this.checkBoxUnderline2item1.Name = "checkBoxUnderline2item1";
            this.checkBoxUnderline2item1.Size = new System.Drawing.Size(480, 24);
            this.checkBoxUnderline2item1.Text = "checkBoxUnderline2item";
            this.checkBoxUnderline2item1.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxUnderline2item1.TextVisible = false;
            // 
            // button4item1
            // 
            this.button4item1.Control = this.buttonGlobalna;
            this.button4item1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.button4item1.CustomizationFormText = "button4item";
            this.button4item1.Location = new System.Drawing.Point(648, 0);
            this.button4item1.Name = "button4item1";
            this.button4item1.Size = new System.Drawing.Size(508, 24);
            this.button4item1.Text = "button4item";
            this.button4item1.TextSize = new System.Drawing.Size(0, 0);
            this.button4item1.TextVisible = false;
            // 
            // tabPageZamowieniaKonfiguracjaitem
            // 
            this.tabPageZamowieniaKonfiguracjaitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl6item});
            this.tabPageZamowieniaKonfiguracjaitem.Location = new System.Drawing.Point(0, 0);
            this.tabPageZamowieniaKonfiguracjaitem.Name = "tabPageZamowieniaKonfiguracjaitem";
            this.tabPageZamowieniaKonfiguracjaitem.Size = new System.Drawing.Size(1180, 663);
            this.tabPageZamowieniaKonfiguracjaitem.Text = "Zamówienia konfiguracja";
            // 
            // groupControl6item
            // 
            this.groupControl6item.GroupBordersVisible = false;
            this.groupControl6item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem,
            this.emptySpaceItem4,
            this.richTBKodGenerowaniaZlecenitem,
            this.layoutControlGroup4,
            this.emptySpaceItem16,
            this.rtbZamowieniaFiltritem,
            this.rtbPozycjeZamowieniaFiltritem});
            this.groupControl6item.Location = new System.Drawing.Point(0, 0);
            this.groupControl6item.Name = "groupControl6item";
            this.groupControl6item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl6item.Text = "layoutControlGroup3";
            // 
            // richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem
            // 
            this.richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem.Control = this.richTBZamowieniaKodWyboruPozycjiDoGeneracji;
            this.richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem.Location = new System.Drawing.Point(578, 253);
            this.richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem.Name = "richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem";
            this.richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem.Size = new System.Drawing.Size(602, 149);
            this.richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem.Text = "Kod wyboru zamówienia pod generację";
            this.richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.richTBZamowieniaKodWyboruPozycjiDoGeneracjiitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 402);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(1180, 261);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // richTBKodGenerowaniaZlecenitem
            // 
            this.richTBKodGenerowaniaZlecenitem.Control = this.richTBKodGenerowaniaZlecen;
            this.richTBKodGenerowaniaZlecenitem.Location = new System.Drawing.Point(578, 113);
            this.richTBKodGenerowaniaZlecenitem.Name = "richTBKodGenerowaniaZlecenitem";
            this.richTBKodGenerowaniaZlecenitem.Size = new System.Drawing.Size(602, 140);
            this.richTBKodGenerowaniaZlecenitem.Text = "Kod generowania zleceń";
            this.richTBKodGenerowaniaZlecenitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.richTBKodGenerowaniaZlecenitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkBoxWczytujZDitem,
            this.checkBoxPrognozaGenerujDlaWybranychitem,
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowienitem,
            this.comboBoxDomyslnyTypZleceniaDlaZamowienitem,
            this.checkBoxOznaczajZamowieniaJakoRealizowaneitem,
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem,
            this.layoutControlItem11,
            this.layoutControlGroupGenerowanieZlecenZZamowien});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(578, 317);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // checkBoxWczytujZDitem
            // 
            this.checkBoxWczytujZDitem.Control = this.checkBoxWczytujZD;
            this.checkBoxWczytujZDitem.Location = new System.Drawing.Point(0, 245);
            this.checkBoxWczytujZDitem.Name = "checkBoxWczytujZDitem";
            this.checkBoxWczytujZDitem.Size = new System.Drawing.Size(554, 24);
            this.checkBoxWczytujZDitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxWczytujZDitem.TextVisible = false;
            // 
            // checkBoxPrognozaGenerujDlaWybranychitem
            // 
            this.checkBoxPrognozaGenerujDlaWybranychitem.Control = this.checkBoxPrognozaGenerujDlaWybranych;
            this.checkBoxPrognozaGenerujDlaWybranychitem.Location = new System.Drawing.Point(0, 221);
            this.checkBoxPrognozaGenerujDlaWybranychitem.Name = "checkBoxPrognozaGenerujDlaWybranychitem";
            this.checkBoxPrognozaGenerujDlaWybranychitem.Size = new System.Drawing.Size(554, 24);
            this.checkBoxPrognozaGenerujDlaWybranychitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxPrognozaGenerujDlaWybranychitem.TextVisible = false;
            // 
            // spinEditDomyslnaIloscLadowanychDniDlaZamowienitem
            // 
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowienitem.Control = this.spinEditDomyslnaIloscLadowanychDniDlaZamowien;
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowienitem.Location = new System.Drawing.Point(0, 181);
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowienitem.Name = "spinEditDomyslnaIloscLadowanychDniDlaZamowienitem";
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowienitem.Size = new System.Drawing.Size(554, 40);
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowienitem.Text = "Ilość ładowanych dni";
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowienitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.spinEditDomyslnaIloscLadowanychDniDlaZamowienitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // comboBoxDomyslnyTypZleceniaDlaZamowienitem
            // 
            this.comboBoxDomyslnyTypZleceniaDlaZamowienitem.Control = this.comboBoxDomyslnyTypZleceniaDlaZamowien;
            this.comboBoxDomyslnyTypZleceniaDlaZamowienitem.Location = new System.Drawing.Point(0, 141);
            this.comboBoxDomyslnyTypZleceniaDlaZamowienitem.Name = "comboBoxDomyslnyTypZleceniaDlaZamowienitem";
            this.comboBoxDomyslnyTypZleceniaDlaZamowienitem.Size = new System.Drawing.Size(554, 40);
            this.comboBoxDomyslnyTypZleceniaDlaZamowienitem.Text = "Domyślny typ zlecenia";
            this.comboBoxDomyslnyTypZleceniaDlaZamowienitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.comboBoxDomyslnyTypZleceniaDlaZamowienitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // checkBoxOznaczajZamowieniaJakoRealizowaneitem
            // 
            this.checkBoxOznaczajZamowieniaJakoRealizowaneitem.Control = this.checkBoxOznaczajZamowieniaJakoRealizowane;
            this.checkBoxOznaczajZamowieniaJakoRealizowaneitem.Location = new System.Drawing.Point(0, 93);
            this.checkBoxOznaczajZamowieniaJakoRealizowaneitem.Name = "checkBoxOznaczajZamowieniaJakoRealizowaneitem";
            this.checkBoxOznaczajZamowieniaJakoRealizowaneitem.Size = new System.Drawing.Size(554, 24);
            this.checkBoxOznaczajZamowieniaJakoRealizowaneitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxOznaczajZamowieniaJakoRealizowaneitem.TextVisible = false;
            // 
            // checkUmozliwiajCzesciowaRealizacjeZamowienitem
            // 
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem.Control = this.checkUmozliwiajCzesciowaRealizacjeZamowien;
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem.Location = new System.Drawing.Point(0, 117);
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem.Name = "checkUmozliwiajCzesciowaRealizacjeZamowienitem";
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem.Size = new System.Drawing.Size(554, 24);
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem.Text = "Domyślny typ zlecenia";
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem.TextLocation = DevExpress.Utils.Locations.Bottom;
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkUmozliwiajCzesciowaRealizacjeZamowienitem.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.checkBoxWyswietlKomunikatOZmianieNumeruZlecenia;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 269);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(554, 24);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlGroupGenerowanieZlecenZZamowien
            // 
            this.layoutControlGroupGenerowanieZlecenZZamowien.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkBoxZamowieniaUwzgledniajStanitem,
            this.layoutControlItem15});
            this.layoutControlGroupGenerowanieZlecenZZamowien.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupGenerowanieZlecenZZamowien.Name = "layoutControlGroupGenerowanieZlecenZZamowien";
            this.layoutControlGroupGenerowanieZlecenZZamowien.Size = new System.Drawing.Size(554, 93);
            this.layoutControlGroupGenerowanieZlecenZZamowien.Text = "Generowanie zleceń z zamówień";
            // 
            // checkBoxZamowieniaUwzgledniajStanitem
            // 
            this.checkBoxZamowieniaUwzgledniajStanitem.Control = this.checkBoxZamowieniaUwzgledniajStan;
            this.checkBoxZamowieniaUwzgledniajStanitem.Location = new System.Drawing.Point(0, 0);
            this.checkBoxZamowieniaUwzgledniajStanitem.Name = "checkBoxZamowieniaUwzgledniajStanitem";
            this.checkBoxZamowieniaUwzgledniajStanitem.Size = new System.Drawing.Size(530, 24);
            this.checkBoxZamowieniaUwzgledniajStanitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkBoxZamowieniaUwzgledniajStanitem.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.checkBoxZamowieniaUwzgledniajStanMinimalny;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(530, 24);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // emptySpaceItem16
            // 
            this.emptySpaceItem16.AllowHotTrack = false;
            this.emptySpaceItem16.Location = new System.Drawing.Point(0, 317);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(578, 85);
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // rtbZamowieniaFiltritem
            // 
            this.rtbZamowieniaFiltritem.Control = this.rtbZamowieniaFiltr;
            this.rtbZamowieniaFiltritem.Location = new System.Drawing.Point(578, 0);
            this.rtbZamowieniaFiltritem.MinSize = new System.Drawing.Size(456, 40);
            this.rtbZamowieniaFiltritem.Name = "rtbZamowieniaFiltritem";
            this.rtbZamowieniaFiltritem.Size = new System.Drawing.Size(602, 54);
            this.rtbZamowieniaFiltritem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.rtbZamowieniaFiltritem.Text = "Filtr na zamówieniach";
            this.rtbZamowieniaFiltritem.TextLocation = DevExpress.Utils.Locations.Top;
            this.rtbZamowieniaFiltritem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // rtbPozycjeZamowieniaFiltritem
            // 
            this.rtbPozycjeZamowieniaFiltritem.Control = this.rtbPozycjeZamowieniaFiltr;
            this.rtbPozycjeZamowieniaFiltritem.Location = new System.Drawing.Point(578, 54);
            this.rtbPozycjeZamowieniaFiltritem.MinSize = new System.Drawing.Size(456, 40);
            this.rtbPozycjeZamowieniaFiltritem.Name = "rtbPozycjeZamowieniaFiltritem";
            this.rtbPozycjeZamowieniaFiltritem.Size = new System.Drawing.Size(602, 59);
            this.rtbPozycjeZamowieniaFiltritem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.rtbPozycjeZamowieniaFiltritem.Text = "Filtr pozycji zamówienia";
            this.rtbPozycjeZamowieniaFiltritem.TextLocation = DevExpress.Utils.Locations.Top;
            this.rtbPozycjeZamowieniaFiltritem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // tabPageEkranZlecenitem
            // 
            this.tabPageEkranZlecenitem.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupControl7item});
            this.tabPageEkranZlecenitem.Location = new System.Drawing.Point(0, 0);
            this.tabPageEkranZlecenitem.Name = "tabPageEkranZlecenitem";
            this.tabPageEkranZlecenitem.Size = new System.Drawing.Size(1180, 663);
            this.tabPageEkranZlecenitem.Text = "Ekran zleceń konfiguracja";
            // 
            // groupControl7item
            // 
            this.groupControl7item.GroupBordersVisible = false;
        }

    }
}
