using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Prognoza
    /// </summary>
    public partial class Prognoza : DevExpress.XtraEditors.XtraForm
    {
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewStany = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.dvMagazyny = new System.Data.DataView();
            this.dsMagazyn = new Alrizo.Types.DatasetMagazyn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridProd = new DevExpress.XtraGrid.GridControl();
            this.dsProd = new Alrizo.Baza.Ds.DsSkladniki();
            this.gridViewProd = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOpis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJednostka = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOstatniaCenaZakupu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWielkoscPartii = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStanMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWartosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDataPozycjiPlanu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gridColumnIloscZrealizowana = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIloscNaZleceniach = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIloscSprzedana = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStanProduktu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTypKaroteki = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCzyPosiadaStrukture = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIloscNaWszystkichZleceniach = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKolumnaDodatkowa1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKolumnaDodatkowa2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKolumnaDodatkowa3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTerminRealizacjiPozycji = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIloscGrup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZamowienia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDataIZamowieniaOryginalne = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIloscNaZKSkladnik = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZuzycie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZuzycieProcent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZuzycieSrednie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZuzycieMediana = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDodatkowyOpis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmdExit = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.radioGroupZaopatrzenie = new DevExpress.XtraEditors.RadioGroup();
            this.cmdWyswietlSymulacje = new DevExpress.XtraEditors.SimpleButton();
            this.cmdDodajZZamowien = new DevExpress.XtraEditors.SimpleButton();
            this.cmdDel = new DevExpress.XtraEditors.SimpleButton();
            this.cmdZaopatrzenie = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEdit = new DevExpress.XtraEditors.SimpleButton();
            this.cmdZamowienia = new DevExpress.XtraEditors.SimpleButton();
            this.cmdPlanUsun = new DevExpress.XtraEditors.SimpleButton();
            this.cmdAdd = new DevExpress.XtraEditors.SimpleButton();
            this.lookUpPlan = new DevExpress.XtraEditors.LookUpEdit();
            this.collPlan = new DevExpress.Xpo.XPCollection(this.components);
            this.cmdPlanZapisz = new DevExpress.XtraEditors.SimpleButton();
            this.ctFindProd = new Alrizo.Baza.Controls.CtFind();
            this.checTylkoNZbStMin = new DevExpress.XtraEditors.CheckEdit();
            this.checTylkoNZb = new DevExpress.XtraEditors.CheckEdit();
            this.cmdEksportDoBazy = new DevExpress.XtraEditors.SimpleButton();
            this.checkTylkoBraki = new DevExpress.XtraEditors.CheckEdit();
            this.groupControlDodawaniaZeZlecen = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            this.dodajZeZlecenButton = new DevExpress.XtraEditors.SimpleButton();
            this.dateEditZLDo = new DevExpress.XtraEditors.DateEdit();
            this.dateEditZLOd = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ctFindWynik = new Alrizo.Baza.Controls.CtFind();
            this.gridViewWynik = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKod1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwa1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIlosc1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStan = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBraki = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIloscNetto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPotrzeby = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRezerw = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOpis1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUwagi = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStanMin1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTyp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWielkoscPartii1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStanCalkowity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRezZlec = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDataPozycjiWyniku = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colDataNajblizszejDostawy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIloscNaWszystkichZleceniach2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDataIZamowienia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDataIZamowieniaOryginalne1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZamowieniaOryginalne = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnWynikZuzycie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnWynikZuzycieProcent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnWynikZuzycieSrednie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnWynikZuzycieMediana = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDodatkowyOpis1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridWynik = new DevExpress.XtraGrid.GridControl();
            this.dvWynik = new System.Data.DataView();
            this.dsWynik = new Alrizo.Baza.Ds.DsSkladniki();
            this.groupControlIloscDlaZkJakoSkladnik = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.dateEditZKDo = new DevExpress.XtraEditors.DateEdit();
            this.dateEditZKOd = new DevExpress.XtraEditors.DateEdit();
            this.iloscDlaZKJakoSkladowaButton = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.formLayWynik = new Alrizo.Baza.Controls.FormLay();
            this.buttonPrzeanalizujZapotrzebowanie = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSprawdzStanyDlaPlanu = new DevExpress.XtraEditors.SimpleButton();
            this.formLayProd = new Alrizo.Baza.Controls.FormLay();
            this.buttonWyliczSprzedaz = new DevExpress.XtraEditors.SimpleButton();
            this.dateSprzedazyDo = new DevExpress.XtraEditors.DateEdit();
            this.dateSprzedazyOd = new DevExpress.XtraEditors.DateEdit();
            this.checkEditLiczycStanyNaDate = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButtonPelnaPrognoza = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditGenerujDlaWybranych = new DevExpress.XtraEditors.CheckEdit();
            this.cmdEksport = new DevExpress.XtraEditors.SimpleButton();
            this.cmdGeneruj = new DevExpress.XtraEditors.SimpleButton();
            this.cmdWydruk = new DevExpress.XtraEditors.SimpleButton();
            this.dateEditDataPlanu = new DevExpress.XtraEditors.DateEdit();
            this.cmdWylicz = new DevExpress.XtraEditors.SimpleButton();
            this.groupBilansMag = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl4 = new DevExpress.XtraLayout.LayoutControl();
            this.checkedListBilansMag = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem52 = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEditPrzeliczacZleceniaNiezbilansowan = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditCzyBilansEuwp = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditCzyBilansStMin = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditCzyBilansZlecMag = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditZamowienia = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditCzyBilansStan = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditCzyStanyWyrobow = new DevExpress.XtraEditors.CheckEdit();
            this.spinEditZuzycieIloscMiesiecy = new DevExpress.XtraEditors.SpinEdit();
            this.simpleButtonWyliczZuzycie = new DevExpress.XtraEditors.SimpleButton();
            this.spinEditZuzycieProcentZuzycia = new DevExpress.XtraEditors.SpinEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabbedControlGroupDodatkoweOpcje = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroupOpcjePodstawowe = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupOpcjeDodatkowe = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupAnalizy = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupAnalizaZuzycia = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemIloscMiesiecy = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem51 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemProcentZuzycia = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabbedControlGroupGridy = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem37 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem38 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem39 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem40 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem47 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem48 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem49 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem50 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem36 = new DevExpress.XtraLayout.LayoutControlItem();
            this.item0 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemPlany = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem41 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem42 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem43 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem44 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem45 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem46 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            this.saveFileExcel = new System.Windows.Forms.SaveFileDialog();
            this.printingSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            xpView1 = new DevExpress.Xpo.XPView(this.components);
            dsBraki = new Alrizo.Baza.Ds.DsSkladniki();
            DevExpress.XtraGrid.Columns.GridColumn gridColumnCzasPotrzebny = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupZaopatrzenie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpPlan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.collPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZbStMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoBraki.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlDodawaniaZeZlecen)).BeginInit();
            this.groupControlDodawaniaZeZlecen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).BeginInit();
            this.layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZLDo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZLDo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZLOd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZLOd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWynik)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridWynik)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvWynik)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWynik)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlIloscDlaZkJakoSkladnik)).BeginInit();
            this.groupControlIloscDlaZkJakoSkladnik.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZKDo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZKDo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZKOd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZKOd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateSprzedazyDo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateSprzedazyDo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateSprzedazyOd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateSprzedazyOd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLiczycStanyNaDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGenerujDlaWybranych.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDataPlanu.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDataPlanu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBilansMag)).BeginInit();
            this.groupBilansMag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).BeginInit();
            this.layoutControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBilansMag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzeliczacZleceniaNiezbilansowan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyBilansEuwp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyBilansStMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyBilansZlecMag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditZamowienia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyBilansStan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyStanyWyrobow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditZuzycieIloscMiesiecy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditZuzycieProcentZuzycia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroupDodatkoweOpcje)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOpcjePodstawowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOpcjeDodatkowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnalizy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnalizaZuzycia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIloscMiesiecy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemProcentZuzycia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroupGridy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPlany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xpView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dsBraki)).BeginInit();
            this.SuspendLayout();
            // 
            // gridViewStany
            // 
            this.gridViewStany.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3});
            this.gridViewStany.DetailHeight = 512;
            this.gridViewStany.FixedLineWidth = 3;
            this.gridViewStany.GridControl = this.gridProd;
            this.gridViewStany.Name = "gridViewStany";
            // 
            // gridColumn1
            // 
            this.gridColumn1.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.gridColumn1.FieldName = "IdMagazynu";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Caption = "Magazyn";
            this.gridColumn1.MinWidth = 30;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Width = 112;
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.DataSource = this.dvMagazyny;
            this.repositoryItemLookUpEdit1.DisplayMember = "Nazwa";
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.NullText = "--brak--";
            this.repositoryItemLookUpEdit1.ValueMember = "ID";
            // 
            // dvMagazyny
            // 
            this.dvMagazyny.Table = this.dsMagazyn.Kontrahenci;
            // 
            // dsMagazyn
            // 
            this.dsMagazyn.DataSetName = "DatasetMagazyn";
            this.dsMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridColumn2
            // 
            this.gridColumn2.FieldName = "Stan";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Caption = "Stan";
            this.gridColumn2.MinWidth = 30;
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.Width = 112;
            // 
            // gridColumn3
            // 
            this.gridColumn3.FieldName = "Rezerwacje";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 2;
            this.gridColumn3.Caption = "Rezerwacje";
            this.gridColumn3.MinWidth = 30;
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.Width = 112;
            // 
            // gridProd
            // 
            this.gridProd.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridProd.DataMember = "Skladniki";
            this.gridProd.DataSource = this.dsProd;
            this.gridProd.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            gridLevelNode1.LevelTemplate = this.gridViewStany;
            gridLevelNode1.RelationName = "Stany";
            this.gridProd.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridProd.Location = new System.Drawing.Point(24, 137);
            this.gridProd.MainView = this.gridViewProd;
            this.gridProd.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gridProd.Name = "gridProd";
            this.gridProd.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1,
            this.repositoryItemLookUpEdit1});
            this.gridProd.ShowOnlyPredefinedDetails = true;
            this.gridProd.Size = new System.Drawing.Size(1428, 924);
            this.gridProd.TabIndex = 0;
            this.gridProd.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewProd,
            this.gridViewStany});
            this.gridProd.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridProd_PreviewKeyDown);
            this.gridProd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridProd_MouseDown);
            // 
            // dsProd
            // 
            this.dsProd.DataSetName = "DsSkladniki";
            this.dsProd.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsProd.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridViewProd
            // 
            this.gridViewProd.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKod,
            this.colNazwa,
            this.colOpis,
            this.colJednostka,
            this.colIlosc,
            this.colOstatniaCenaZakupu,
            this.colWielkoscPartii,
            this.colStanMin,
            this.colWartosc,
            this.gridColumnDataPozycjiPlanu,
            this.gridColumnIloscZrealizowana,
            this.colIloscNaZleceniach,
            this.gridColumnIloscSprzedana,
            this.colStanProduktu,
            this.gridColumnTypKaroteki,
            this.gridColumnCzyPosiadaStrukture,
            this.gridColumnIloscNaWszystkichZleceniach,
            this.colKolumnaDodatkowa1,
            this.colKolumnaDodatkowa2,
            this.colKolumnaDodatkowa3,
            this.gridColumnTerminRealizacjiPozycji,
            gridColumnCzasPotrzebny,
            this.gridColumnIloscGrup,
            this.colZamowienia,
            this.colDataIZamowieniaOryginalne,
            this.gridColumnIloscNaZKSkladnik,
            this.gridColumnZuzycie,
            this.gridColumnZuzycieProcent,
            this.gridColumnZuzycieSrednie,
            this.gridColumnZuzycieMediana,
            this.colDodatkowyOpis});
            this.gridViewProd.DetailHeight = 512;
            this.gridViewProd.FixedLineWidth = 3;
            this.gridViewProd.GridControl = this.gridProd;
            this.gridViewProd.MasterRowEmpty += new DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler(this.gridViewProd_MasterRowEmpty);
            this.gridViewProd.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.gridViewProd_MasterRowGetChildList);
            this.gridViewProd.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.gridViewProd_MasterRowGetRelationName);
            this.gridViewProd.MasterRowGetRelationCount += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventHandler(this.gridViewProd_MasterRowGetRelationCount);
            this.gridViewProd.Name = "gridViewProd";
            this.gridViewProd.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridViewProd.OptionsSelection.MultiSelect = true;
            this.gridViewProd.OptionsView.ShowAutoFilterRow = true;
            this.gridViewProd.OptionsView.ShowFooter = true;
            this.gridViewProd.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewProd_CustomUnboundColumnData);
            // 
            // colKod
            // 
            this.colKod.FieldName = "Kod";
            this.colKod.Visible = true;
            this.colKod.VisibleIndex = 0;
            this.colKod.Caption = "Kod";
            this.colKod.MinWidth = 30;
            this.colKod.Name = "colKod";
            this.colKod.OptionsColumn.AllowEdit = false;
            this.colKod.OptionsColumn.ReadOnly = true;
            this.colKod.Width = 151;
            // 
            // colNazwa
            // 
            this.colNazwa.FieldName = "Nazwa";
            this.colNazwa.Visible = true;
            this.colNazwa.VisibleIndex = 1;
            this.colNazwa.Caption = "Nazwa";
            this.colNazwa.MinWidth = 30;
            this.colNazwa.Name = "colNazwa";
            this.colNazwa.OptionsColumn.AllowEdit = false;
            this.colNazwa.OptionsColumn.ReadOnly = true;
            this.colNazwa.Width = 264;
            // 
            // colOpis
            // 
            this.colOpis.FieldName = "Opis";
            this.colOpis.Visible = true;
            this.colOpis.VisibleIndex = 2;
            this.colOpis.Caption = "Opis";
            this.colOpis.MinWidth = 30;
            this.colOpis.Name = "colOpis";
            this.colOpis.OptionsColumn.AllowEdit = false;
            this.colOpis.OptionsColumn.ReadOnly = true;
            this.colOpis.Width = 223;
            // 
            // colJednostka
            // 
            this.colJednostka.FieldName = "Jm";
            this.colJednostka.Visible = true;
            this.colJednostka.VisibleIndex = 3;
            this.colJednostka.Caption = "Jm";
            this.colJednostka.MinWidth = 30;
            this.colJednostka.Name = "colJednostka";
            this.colJednostka.OptionsColumn.AllowEdit = false;
            this.colJednostka.OptionsColumn.ReadOnly = true;
            this.colJednostka.Width = 51;
            // 
            // colIlosc
            // 
            this.colIlosc.DisplayFormat.FormatString = "n6";
            this.colIlosc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIlosc.FieldName = "Ilosc";
            this.colIlosc.Visible = true;
            this.colIlosc.VisibleIndex = 4;
            this.colIlosc.Caption = "Ilość";
            this.colIlosc.MinWidth = 30;
            this.colIlosc.Name = "colIlosc";
            this.colIlosc.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Ilosc", "{0:n6}", new decimal(new int[] {
                        0,
                        0,
                        0,
                        0}))});
            this.colIlosc.Width = 112;
            // 
            // colOstatniaCenaZakupu
            // 
            this.colOstatniaCenaZakupu.DisplayFormat.FormatString = "n2";
            this.colOstatniaCenaZakupu.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOstatniaCenaZakupu.FieldName = "Cena";
            this.colOstatniaCenaZakupu.Visible = true;
            this.colOstatniaCenaZakupu.VisibleIndex = 5;
            this.colOstatniaCenaZakupu.Caption = "Ostatnia cena zakupu";
            this.colOstatniaCenaZakupu.MinWidth = 30;
            this.colOstatniaCenaZakupu.Name = "colOstatniaCenaZakupu";
            this.colOstatniaCenaZakupu.OptionsColumn.AllowEdit = false;
            this.colOstatniaCenaZakupu.OptionsColumn.ReadOnly = true;
            this.colOstatniaCenaZakupu.Width = 117;
            // 
            // colWielkoscPartii
            // 
            this.colWielkoscPartii.DisplayFormat.FormatString = "n6";
            this.colWielkoscPartii.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colWielkoscPartii.FieldName = "WielkoscPartii";
            this.colWielkoscPartii.Visible = true;
            this.colWielkoscPartii.VisibleIndex = 7;
            this.colWielkoscPartii.Caption = "Wielkosc partii";
            this.colWielkoscPartii.MinWidth = 30;
            this.colWielkoscPartii.Name = "colWielkoscPartii";
            this.colWielkoscPartii.OptionsColumn.AllowEdit = false;
            this.colWielkoscPartii.OptionsColumn.ReadOnly = true;
            this.colWielkoscPartii.Width = 144;
            // 
            // colStanMin
            // 
            this.colStanMin.DisplayFormat.FormatString = "n3";
            this.colStanMin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStanMin.FieldName = "StanMin";
            this.colStanMin.Visible = true;
            this.colStanMin.VisibleIndex = 6;
            this.colStanMin.Caption = "Stan min";
            this.colStanMin.MinWidth = 30;
            this.colStanMin.Name = "colStanMin";
            this.colStanMin.OptionsColumn.AllowEdit = false;
            this.colStanMin.OptionsColumn.ReadOnly = true;
            this.colStanMin.Width = 117;
            // 
            // colWartosc
            // 
            this.colWartosc.DisplayFormat.FormatString = "n2";
            this.colWartosc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colWartosc.FieldName = "Wartosc";
            this.colWartosc.Visible = true;
            this.colWartosc.VisibleIndex = 8;
            this.colWartosc.Caption = "Wartość";
            this.colWartosc.MinWidth = 30;
            this.colWartosc.Name = "colWartosc";
            this.colWartosc.OptionsColumn.AllowEdit = false;
            this.colWartosc.OptionsColumn.ReadOnly = true;
            this.colWartosc.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Wartosc", "{0:n2}", new decimal(new int[] {
                        0,
                        0,
                        0,
                        0}))});
            this.colWartosc.Width = 112;
            // 
            // gridColumnDataPozycjiPlanu
            // 
            this.gridColumnDataPozycjiPlanu.ColumnEdit = this.repositoryItemDateEdit1;
            this.gridColumnDataPozycjiPlanu.DisplayFormat.FormatString = "d";
            this.gridColumnDataPozycjiPlanu.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnDataPozycjiPlanu.FieldName = "DataPlanu";
            this.gridColumnDataPozycjiPlanu.GroupFormat.FormatString = "d";
            this.gridColumnDataPozycjiPlanu.GroupFormat.FormatType = DevExpress.Utils.FormatType.DateTime;

            this.gridColumnDataPozycjiPlanu.Caption = "Data pozycji";
            this.gridColumnDataPozycjiPlanu.MinWidth = 30;
            this.gridColumnDataPozycjiPlanu.Name = "gridColumnDataPozycjiPlanu";
            this.gridColumnDataPozycjiPlanu.Width = 112;
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // gridColumnIloscZrealizowana
            // 
            this.gridColumnIloscZrealizowana.FieldName = "IloscZrealizowana";

            this.gridColumnIloscZrealizowana.Caption = "Ilość zrealizowana";
            this.gridColumnIloscZrealizowana.MinWidth = 30;
            this.gridColumnIloscZrealizowana.Name = "gridColumnIloscZrealizowana";
            this.gridColumnIloscZrealizowana.OptionsColumn.AllowEdit = false;
            this.gridColumnIloscZrealizowana.OptionsColumn.ReadOnly = true;
            this.gridColumnIloscZrealizowana.Width = 112;
            // 
            // colIloscNaZleceniach
            // 
            this.colIloscNaZleceniach.FieldName = "IloscNaZleceniach";

            this.colIloscNaZleceniach.Caption = "Ilość na zleceniach";
            this.colIloscNaZleceniach.MinWidth = 30;
            this.colIloscNaZleceniach.Name = "colIloscNaZleceniach";
            this.colIloscNaZleceniach.OptionsColumn.AllowEdit = false;
            this.colIloscNaZleceniach.OptionsColumn.ReadOnly = true;
            this.colIloscNaZleceniach.Width = 112;
            // 
            // gridColumnIloscSprzedana
            // 
            this.gridColumnIloscSprzedana.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnIloscSprzedana.FieldName = "IloscSprzedana";
            this.gridColumnIloscSprzedana.Visible = true;
            this.gridColumnIloscSprzedana.VisibleIndex = 9;
            this.gridColumnIloscSprzedana.Caption = "Ilość sprzedana";
            this.gridColumnIloscSprzedana.MinWidth = 30;
            this.gridColumnIloscSprzedana.Name = "gridColumnIloscSprzedana";
            this.gridColumnIloscSprzedana.OptionsColumn.AllowEdit = false;
            this.gridColumnIloscSprzedana.OptionsColumn.ReadOnly = true;
            this.gridColumnIloscSprzedana.Width = 112;
            // 
            // colStanProduktu
            // 
            this.colStanProduktu.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.colStanProduktu.FieldName = "StanProduktu";
            this.colStanProduktu.MinWidth = 30;
            this.colStanProduktu.Name = "colStanProduktu";
            this.colStanProduktu.OptionsColumn.AllowEdit = false;
            this.colStanProduktu.OptionsColumn.ReadOnly = true;
            this.colStanProduktu.Width = 112;
            // 
            // gridColumnTypKaroteki
            // 
            this.gridColumnTypKaroteki.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumnTypKaroteki.FieldName = "gridColumnTypKaroteki";
            this.gridColumnTypKaroteki.Visible = true;
            this.gridColumnTypKaroteki.VisibleIndex = 10;
            this.gridColumnTypKaroteki.Caption = "Typ Kartoteki";
            this.gridColumnTypKaroteki.MinWidth = 30;
            this.gridColumnTypKaroteki.Name = "gridColumnTypKaroteki";
            this.gridColumnTypKaroteki.OptionsColumn.AllowEdit = false;
            this.gridColumnTypKaroteki.OptionsColumn.ReadOnly = true;
            this.gridColumnTypKaroteki.Width = 112;
            // 
            // gridColumnCzyPosiadaStrukture
            // 
            this.gridColumnCzyPosiadaStrukture.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.gridColumnCzyPosiadaStrukture.FieldName = "gridColumnCzyPosiadaStrukture";
            this.gridColumnCzyPosiadaStrukture.Visible = true;
            this.gridColumnCzyPosiadaStrukture.VisibleIndex = 11;
            this.gridColumnCzyPosiadaStrukture.Caption = "Czy Posiada Strukturę";
            this.gridColumnCzyPosiadaStrukture.MinWidth = 30;
            this.gridColumnCzyPosiadaStrukture.Name = "gridColumnCzyPosiadaStrukture";
            this.gridColumnCzyPosiadaStrukture.OptionsColumn.AllowEdit = false;
            this.gridColumnCzyPosiadaStrukture.OptionsColumn.ReadOnly = true;
            this.gridColumnCzyPosiadaStrukture.Width = 112;
            // 
            // gridColumnIloscNaWszystkichZleceniach
            // 
            this.gridColumnIloscNaWszystkichZleceniach.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnIloscNaWszystkichZleceniach.FieldName = "IloscNaWszystkichZleceniach";

            this.gridColumnIloscNaWszystkichZleceniach.Caption = "Ilość na wszystkich zleceniach";
            this.gridColumnIloscNaWszystkichZleceniach.MinWidth = 30;
            this.gridColumnIloscNaWszystkichZleceniach.Name = "gridColumnIloscNaWszystkichZleceniach";
            this.gridColumnIloscNaWszystkichZleceniach.OptionsColumn.AllowEdit = false;
            this.gridColumnIloscNaWszystkichZleceniach.OptionsColumn.ReadOnly = true;
            this.gridColumnIloscNaWszystkichZleceniach.Width = 112;
            // 
            // colKolumnaDodatkowa1
            // 
            this.colKolumnaDodatkowa1.Caption = "Kolumna dodatkowa 1";
            this.colKolumnaDodatkowa1.MinWidth = 30;
            this.colKolumnaDodatkowa1.Name = "colKolumnaDodatkowa1";
            this.colKolumnaDodatkowa1.OptionsColumn.AllowEdit = false;
            this.colKolumnaDodatkowa1.OptionsColumn.ReadOnly = true;
            this.colKolumnaDodatkowa1.Width = 112;
            // 
            // colKolumnaDodatkowa2
            // 
            this.colKolumnaDodatkowa2.Caption = "Kolumna dodatkowa 2";
            this.colKolumnaDodatkowa2.MinWidth = 30;
            this.colKolumnaDodatkowa2.Name = "colKolumnaDodatkowa2";
            this.colKolumnaDodatkowa2.OptionsColumn.AllowEdit = false;
            this.colKolumnaDodatkowa2.OptionsColumn.ReadOnly = true;
            this.colKolumnaDodatkowa2.Width = 112;
            // 
            // colKolumnaDodatkowa3
            // 
            this.colKolumnaDodatkowa3.Caption = "Kolumna dodatkowa 3";
            this.colKolumnaDodatkowa3.MinWidth = 30;
            this.colKolumnaDodatkowa3.Name = "colKolumnaDodatkowa3";
            this.colKolumnaDodatkowa3.OptionsColumn.AllowEdit = false;
            this.colKolumnaDodatkowa3.OptionsColumn.ReadOnly = true;
            this.colKolumnaDodatkowa3.Width = 112;
            // 
            // gridColumnTerminRealizacjiPozycji
            // 
            this.gridColumnTerminRealizacjiPozycji.DisplayFormat.FormatString = "d";
            this.gridColumnTerminRealizacjiPozycji.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnTerminRealizacjiPozycji.FieldName = "TerminRealizacjiPozycji";
            this.gridColumnTerminRealizacjiPozycji.GroupFormat.FormatString = "d";
            this.gridColumnTerminRealizacjiPozycji.GroupFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnTerminRealizacjiPozycji.MinWidth = 30;
            this.gridColumnTerminRealizacjiPozycji.Name = "gridColumnTerminRealizacjiPozycji";
            this.gridColumnTerminRealizacjiPozycji.OptionsColumn.AllowEdit = false;
            this.gridColumnTerminRealizacjiPozycji.OptionsColumn.ReadOnly = true;
            this.gridColumnTerminRealizacjiPozycji.Width = 112;
            // 
            // gridColumnCzasPotrzebny
            // 
            gridColumnCzasPotrzebny.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            gridColumnCzasPotrzebny.FieldName = "gridColumnCzasPotrzebny";
            gridColumnCzasPotrzebny.FieldNameSortGroup = "CzasPotrzebny";
            gridColumnCzasPotrzebny.Visible = true;
            gridColumnCzasPotrzebny.VisibleIndex = 12;
            gridColumnCzasPotrzebny.Caption = "Czas potrzebny (w min)";
            gridColumnCzasPotrzebny.MinWidth = 30;
            gridColumnCzasPotrzebny.Name = "gridColumnCzasPotrzebny";
            gridColumnCzasPotrzebny.OptionsColumn.AllowEdit = false;
            gridColumnCzasPotrzebny.OptionsColumn.ReadOnly = true;
            gridColumnCzasPotrzebny.Width = 112;
            // 
            // gridColumnIloscGrup
            // 
            this.gridColumnIloscGrup.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnIloscGrup.FieldName = "gridColumnIloscGrup";
            this.gridColumnIloscGrup.Caption = "Ilość grup";
            this.gridColumnIloscGrup.MinWidth = 30;
            this.gridColumnIloscGrup.Name = "gridColumnIloscGrup";
            this.gridColumnIloscGrup.Width = 112;
            // 
            // colZamowienia
            // 
            this.colZamowienia.Caption = "Zamówienia dla pozycji";
            this.colZamowienia.FieldName = "Zamowienia";
            this.colZamowienia.MinWidth = 30;
            this.colZamowienia.Name = "colZamowienia";
            this.colZamowienia.Width = 112;
            // 
            // colDataIZamowieniaOryginalne
            // 
            this.colDataIZamowieniaOryginalne.FieldName = "DataIZamowieniaOryginalne";
            this.colDataIZamowieniaOryginalne.MinWidth = 30;
            this.colDataIZamowieniaOryginalne.Name = "colDataIZamowieniaOryginalne";
            this.colDataIZamowieniaOryginalne.Width = 112;
            // 
            // gridColumnIloscNaZKSkladnik
            // 
            this.gridColumnIloscNaZKSkladnik.FieldName = "iloscNaZKSkladnikColumn";
            this.gridColumnIloscNaZKSkladnik.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnIloscNaZKSkladnik.Visible = true;
            this.gridColumnIloscNaZKSkladnik.VisibleIndex = 13;
            this.gridColumnIloscNaZKSkladnik.Caption = "Ilość na ZK składnik";
            this.gridColumnIloscNaZKSkladnik.MinWidth = 30;
            this.gridColumnIloscNaZKSkladnik.Name = "gridColumnIloscNaZKSkladnik";
            this.gridColumnIloscNaZKSkladnik.Width = 112;
            // 
            // gridColumnZuzycie
            // 
            this.gridColumnZuzycie.FieldName = "gridColumnZuzycie";
            this.gridColumnZuzycie.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnZuzycie.Caption = "Zużycie";
            this.gridColumnZuzycie.MinWidth = 30;
            this.gridColumnZuzycie.Name = "gridColumnZuzycie";
            this.gridColumnZuzycie.Width = 112;
            // 
            // gridColumnZuzycieProcent
            // 
            this.gridColumnZuzycieProcent.FieldName = "gridColumnZuzycieProcent";
            this.gridColumnZuzycieProcent.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnZuzycieProcent.Caption = "Zużycie procent";
            this.gridColumnZuzycieProcent.MinWidth = 30;
            this.gridColumnZuzycieProcent.Name = "gridColumnZuzycieProcent";
            this.gridColumnZuzycieProcent.Width = 112;
            // 
            // gridColumnZuzycieSrednie
            // 
            this.gridColumnZuzycieSrednie.FieldName = "gridColumnZuzycieSrednie";
            this.gridColumnZuzycieSrednie.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnZuzycieSrednie.Caption = "Zużycie średnie";
            this.gridColumnZuzycieSrednie.MinWidth = 30;
            this.gridColumnZuzycieSrednie.Name = "gridColumnZuzycieSrednie";
            this.gridColumnZuzycieSrednie.Width = 112;
            // 
            // gridColumnZuzycieMediana
            // 
            this.gridColumnZuzycieMediana.FieldName = "gridColumnZuzycieMediana";
            this.gridColumnZuzycieMediana.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnZuzycieMediana.Caption = "Zużycie mediana";
            this.gridColumnZuzycieMediana.MinWidth = 30;
            this.gridColumnZuzycieMediana.Name = "gridColumnZuzycieMediana";
            this.gridColumnZuzycieMediana.Width = 112;
            // 
            // colDodatkowyOpis
            // 
            this.colDodatkowyOpis.Caption = "DodatkowyOpis";
            this.colDodatkowyOpis.FieldName = "DodatkowyOpis";
            this.colDodatkowyOpis.MinWidth = 30;
            this.colDodatkowyOpis.Name = "colDodatkowyOpis";
            this.colDodatkowyOpis.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colDodatkowyOpis.Width = 112;
            // 
            // cmdExit
            // 
            this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExit.Location = new System.Drawing.Point(1676, 1077);
            this.cmdExit.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(224, 32);
            this.cmdExit.StyleController = this.layoutControl1;
            this.cmdExit.TabIndex = 9;
            this.cmdExit.Text = "&Wyjdź";
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.radioGroupZaopatrzenie);
            this.layoutControl1.Controls.Add(this.cmdWyswietlSymulacje);
            this.layoutControl1.Controls.Add(this.cmdDodajZZamowien);
            this.layoutControl1.Controls.Add(this.cmdDel);
            this.layoutControl1.Controls.Add(this.cmdZaopatrzenie);
            this.layoutControl1.Controls.Add(this.cmdEdit);
            this.layoutControl1.Controls.Add(this.cmdZamowienia);
            this.layoutControl1.Controls.Add(this.cmdPlanUsun);
            this.layoutControl1.Controls.Add(this.cmdAdd);
            this.layoutControl1.Controls.Add(this.lookUpPlan);
            this.layoutControl1.Controls.Add(this.cmdPlanZapisz);
            this.layoutControl1.Controls.Add(this.ctFindProd);
            this.layoutControl1.Controls.Add(this.checTylkoNZbStMin);
            this.layoutControl1.Controls.Add(this.checTylkoNZb);
            this.layoutControl1.Controls.Add(this.cmdEksportDoBazy);
            this.layoutControl1.Controls.Add(this.checkTylkoBraki);
            this.layoutControl1.Controls.Add(this.groupControlDodawaniaZeZlecen);
            this.layoutControl1.Controls.Add(this.ctFindWynik);
            this.layoutControl1.Controls.Add(this.groupControlIloscDlaZkJakoSkladnik);
            this.layoutControl1.Controls.Add(this.formLayWynik);
            this.layoutControl1.Controls.Add(this.buttonPrzeanalizujZapotrzebowanie);
            this.layoutControl1.Controls.Add(this.gridWynik);
            this.layoutControl1.Controls.Add(this.buttonSprawdzStanyDlaPlanu);
            this.layoutControl1.Controls.Add(this.formLayProd);
            this.layoutControl1.Controls.Add(this.buttonWyliczSprzedaz);
            this.layoutControl1.Controls.Add(this.gridProd);
            this.layoutControl1.Controls.Add(this.dateSprzedazyDo);
            this.layoutControl1.Controls.Add(this.dateSprzedazyOd);
            this.layoutControl1.Controls.Add(this.checkEditLiczycStanyNaDate);
            this.layoutControl1.Controls.Add(this.simpleButtonPelnaPrognoza);
            this.layoutControl1.Controls.Add(this.cmdExit);
            this.layoutControl1.Controls.Add(this.checkEditGenerujDlaWybranych);
            this.layoutControl1.Controls.Add(this.cmdEksport);
            this.layoutControl1.Controls.Add(this.cmdGeneruj);
            this.layoutControl1.Controls.Add(this.cmdWydruk);
            this.layoutControl1.Controls.Add(this.dateEditDataPlanu);
            this.layoutControl1.Controls.Add(this.cmdWylicz);
            this.layoutControl1.Controls.Add(this.groupBilansMag);
            this.layoutControl1.Controls.Add(this.checkEditPrzeliczacZleceniaNiezbilansowan);
            this.layoutControl1.Controls.Add(this.checkEditCzyBilansEuwp);
            this.layoutControl1.Controls.Add(this.checkEditCzyBilansStMin);
            this.layoutControl1.Controls.Add(this.checkEditCzyBilansZlecMag);
            this.layoutControl1.Controls.Add(this.checkEditZamowienia);
            this.layoutControl1.Controls.Add(this.checkEditCzyBilansStan);
            this.layoutControl1.Controls.Add(this.checkEditCzyStanyWyrobow);
            this.layoutControl1.Controls.Add(this.spinEditZuzycieIloscMiesiecy);
            this.layoutControl1.Controls.Add(this.simpleButtonWyliczZuzycie);
            this.layoutControl1.Controls.Add(this.spinEditZuzycieProcentZuzycia);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(887, 525, 1100, 624);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1912, 1121);
            this.layoutControl1.TabIndex = 19;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // radioGroupZaopatrzenie
            // 
            this.radioGroupZaopatrzenie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radioGroupZaopatrzenie.EditValue = 0;
            this.radioGroupZaopatrzenie.Location = new System.Drawing.Point(1106, 1048);
            this.radioGroupZaopatrzenie.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.radioGroupZaopatrzenie.Name = "radioGroupZaopatrzenie";
            this.radioGroupZaopatrzenie.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Pełne"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Tylko materiały")});
            this.radioGroupZaopatrzenie.Size = new System.Drawing.Size(346, 49);
            this.radioGroupZaopatrzenie.StyleController = this.layoutControl1;
            this.radioGroupZaopatrzenie.TabIndex = 22;
            // 
            // cmdWyswietlSymulacje
            // 
            this.cmdWyswietlSymulacje.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdWyswietlSymulacje.Location = new System.Drawing.Point(870, 1048);
            this.cmdWyswietlSymulacje.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdWyswietlSymulacje.Name = "cmdWyswietlSymulacje";
            this.cmdWyswietlSymulacje.Size = new System.Drawing.Size(232, 32);
            this.cmdWyswietlSymulacje.StyleController = this.layoutControl1;
            this.cmdWyswietlSymulacje.TabIndex = 23;
            this.cmdWyswietlSymulacje.ToolTip = "Lista zamówień składnika";
            this.cmdWyswietlSymulacje.Text = "Wyświetl jako drzewo";
            this.cmdWyswietlSymulacje.Click += new System.EventHandler(this.cmdWyswietlSymulacje_Click);
            // 
            // cmdDodajZZamowien
            // 
            this.cmdDodajZZamowien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDodajZZamowien.Location = new System.Drawing.Point(1079, 1065);
            this.cmdDodajZZamowien.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdDodajZZamowien.Name = "cmdDodajZZamowien";
            this.cmdDodajZZamowien.Size = new System.Drawing.Size(152, 32);
            this.cmdDodajZZamowien.StyleController = this.layoutControl1;
            this.cmdDodajZZamowien.TabIndex = 10;
            this.cmdDodajZZamowien.Text = "Dodaj z zamówień";
            this.cmdDodajZZamowien.Click += new System.EventHandler(this.cmdDodajZZamowien_Click);
            // 
            // cmdDel
            // 
            this.cmdDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDel.Location = new System.Drawing.Point(1312, 1065);
            this.cmdDel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdDel.Name = "cmdDel";
            this.cmdDel.Size = new System.Drawing.Size(140, 32);
            this.cmdDel.StyleController = this.layoutControl1;
            this.cmdDel.TabIndex = 7;
            this.cmdDel.Text = "&Usuń";
            this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
            // 
            // cmdZaopatrzenie
            // 
            this.cmdZaopatrzenie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZaopatrzenie.Location = new System.Drawing.Point(1269, 1012);
            this.cmdZaopatrzenie.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdZaopatrzenie.Name = "cmdZaopatrzenie";
            this.cmdZaopatrzenie.Size = new System.Drawing.Size(183, 32);
            this.cmdZaopatrzenie.StyleController = this.layoutControl1;
            this.cmdZaopatrzenie.TabIndex = 21;
            this.cmdZaopatrzenie.ToolTip = "Lista zamówień składnika";
            this.cmdZaopatrzenie.Text = "Zaopatrzenie";
            this.cmdZaopatrzenie.Click += new System.EventHandler(this.cmdZaopatrzenie_Click);
            // 
            // cmdEdit
            // 
            this.cmdEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEdit.Location = new System.Drawing.Point(1235, 1065);
            this.cmdEdit.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(73, 32);
            this.cmdEdit.StyleController = this.layoutControl1;
            this.cmdEdit.TabIndex = 6;
            this.cmdEdit.Text = "&Popraw";
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // cmdZamowienia
            // 
            this.cmdZamowienia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZamowienia.Location = new System.Drawing.Point(1106, 1012);
            this.cmdZamowienia.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdZamowienia.Name = "cmdZamowienia";
            this.cmdZamowienia.Size = new System.Drawing.Size(159, 32);
            this.cmdZamowienia.StyleController = this.layoutControl1;
            this.cmdZamowienia.TabIndex = 20;
            this.cmdZamowienia.ToolTip = "Lista zamówień składnika";
            this.cmdZamowienia.Text = "&Zamówienia";
            this.cmdZamowienia.Click += new System.EventHandler(this.cmdZamowienia_Click);
            // 
            // cmdPlanUsun
            // 
            this.cmdPlanUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdPlanUsun.Location = new System.Drawing.Point(688, 1065);
            this.cmdPlanUsun.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdPlanUsun.Name = "cmdPlanUsun";
            this.cmdPlanUsun.Size = new System.Drawing.Size(186, 32);
            this.cmdPlanUsun.StyleController = this.layoutControl1;
            this.cmdPlanUsun.TabIndex = 4;
            this.cmdPlanUsun.Text = "&Usuń plan";
            this.cmdPlanUsun.Click += new System.EventHandler(this.cmdPlanUsun_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAdd.Location = new System.Drawing.Point(944, 1065);
            this.cmdAdd.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(131, 32);
            this.cmdAdd.StyleController = this.layoutControl1;
            this.cmdAdd.TabIndex = 5;
            this.cmdAdd.Text = "&Dodaj";
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // lookUpPlan
            // 
            this.lookUpPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lookUpPlan.Location = new System.Drawing.Point(183, 1065);
            this.lookUpPlan.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lookUpPlan.Name = "lookUpPlan";
            this.lookUpPlan.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.lookUpPlan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpPlan.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 30, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Data", "Data", 30, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpPlan.Properties.DataSource = this.collPlan;
            this.lookUpPlan.Properties.DisplayMember = "Nazwa";
            this.lookUpPlan.Properties.NullText = "<wybierz plan>";
            this.lookUpPlan.Properties.ValueMember = "This";
            this.lookUpPlan.Size = new System.Drawing.Size(325, 26);
            this.lookUpPlan.StyleController = this.layoutControl1;
            this.lookUpPlan.TabIndex = 2;
            this.lookUpPlan.EditValueChanged += new System.EventHandler(this.lookUpPlan_EditValueChanged);
            // 
            // collPlan
            // 
            this.collPlan.ObjectType = typeof(Alrizo.Baza.Tabele.XpoPlanyNag);
            this.collPlan.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.collPlan_ResolveSession);
            // 
            // cmdPlanZapisz
            // 
            this.cmdPlanZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdPlanZapisz.Location = new System.Drawing.Point(512, 1065);
            this.cmdPlanZapisz.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdPlanZapisz.Name = "cmdPlanZapisz";
            this.cmdPlanZapisz.Size = new System.Drawing.Size(172, 32);
            this.cmdPlanZapisz.StyleController = this.layoutControl1;
            this.cmdPlanZapisz.TabIndex = 3;
            this.cmdPlanZapisz.Text = "&Zapisz plan";
            this.cmdPlanZapisz.Click += new System.EventHandler(this.cmdPlanZapisz_Click);
            // 
            // ctFindProd
            // 
            this.ctFindProd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctFindProd.Location = new System.Drawing.Point(576, 57);
            this.ctFindProd.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ctFindProd.Name = "ctFindProd";
            this.ctFindProd.Size = new System.Drawing.Size(76, 76);
            this.ctFindProd.TabIndex = 9;
            this.ctFindProd.View = this.gridViewProd;
            // 
            // checTylkoNZbStMin
            // 
            this.checTylkoNZbStMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checTylkoNZbStMin.Location = new System.Drawing.Point(527, 1012);
            this.checTylkoNZbStMin.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checTylkoNZbStMin.Name = "checTylkoNZbStMin";
            this.checTylkoNZbStMin.Properties.Caption = "&Tylko niezbilansowane (st.min)";
            this.checTylkoNZbStMin.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checTylkoNZbStMin.Size = new System.Drawing.Size(338, 23);
            this.checTylkoNZbStMin.StyleController = this.layoutControl1;
            this.checTylkoNZbStMin.TabIndex = 19;
            this.checTylkoNZbStMin.CheckedChanged += new System.EventHandler(this.checTylkoNZbStMin_CheckedChanged);
            // 
            // checTylkoNZb
            // 
            this.checTylkoNZb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checTylkoNZb.Location = new System.Drawing.Point(249, 1012);
            this.checTylkoNZb.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checTylkoNZb.Name = "checTylkoNZb";
            this.checTylkoNZb.Properties.Caption = "&Tylko niezbilansowane";
            this.checTylkoNZb.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checTylkoNZb.Size = new System.Drawing.Size(274, 23);
            this.checTylkoNZb.StyleController = this.layoutControl1;
            this.checTylkoNZb.TabIndex = 18;
            this.checTylkoNZb.CheckedChanged += new System.EventHandler(this.checTylkoNZb_CheckedChanged);
            // 
            // cmdEksportDoBazy
            // 
            this.cmdEksportDoBazy.Location = new System.Drawing.Point(1468, 1005);
            this.cmdEksportDoBazy.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmdEksportDoBazy.Name = "cmdEksportDoBazy";
            this.cmdEksportDoBazy.Size = new System.Drawing.Size(204, 32);
            this.cmdEksportDoBazy.StyleController = this.layoutControl1;
            this.cmdEksportDoBazy.TabIndex = 27;
            this.cmdEksportDoBazy.Text = "Eksport do bazy";
            this.cmdEksportDoBazy.Click += new System.EventHandler(this.cmdEksportDoBazy_Click);
            // 
            // checkTylkoBraki
            // 
            this.checkTylkoBraki.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkTylkoBraki.Location = new System.Drawing.Point(24, 1012);
            this.checkTylkoBraki.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkTylkoBraki.Name = "checkTylkoBraki";
            this.checkTylkoBraki.Properties.Caption = "&Tylko Braki";
            this.checkTylkoBraki.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkTylkoBraki.Size = new System.Drawing.Size(221, 23);
            this.checkTylkoBraki.StyleController = this.layoutControl1;
            this.checkTylkoBraki.TabIndex = 17;
            this.checkTylkoBraki.CheckedChanged += new System.EventHandler(this.checkTylkoBraki_CheckedChanged);
            // 
            // groupControlDodawaniaZeZlecen
            // 
            this.groupControlDodawaniaZeZlecen.Controls.Add(this.layoutControl3);
            this.groupControlDodawaniaZeZlecen.Location = new System.Drawing.Point(1480, 651);
            this.groupControlDodawaniaZeZlecen.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupControlDodawaniaZeZlecen.Name = "groupControlDodawaniaZeZlecen";
            this.groupControlDodawaniaZeZlecen.Size = new System.Drawing.Size(408, 302);
            this.groupControlDodawaniaZeZlecen.TabIndex = 26;
            this.groupControlDodawaniaZeZlecen.Text = "Dodaj produkty ze zleceń";
            // 
            // layoutControl3
            // 
            this.layoutControl3.Controls.Add(this.dodajZeZlecenButton);
            this.layoutControl3.Controls.Add(this.dateEditZLDo);
            this.layoutControl3.Controls.Add(this.dateEditZLOd);
            this.layoutControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl3.Location = new System.Drawing.Point(2, 34);
            this.layoutControl3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.layoutControl3.Name = "layoutControl3";
            this.layoutControl3.Root = this.layoutControlGroup4;
            this.layoutControl3.Size = new System.Drawing.Size(404, 266);
            this.layoutControl3.TabIndex = 0;
            this.layoutControl3.Text = "layoutControl3";
            // 
            // dodajZeZlecenButton
            // 
            this.dodajZeZlecenButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.dodajZeZlecenButton.Location = new System.Drawing.Point(12, 72);
            this.dodajZeZlecenButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dodajZeZlecenButton.Name = "dodajZeZlecenButton";
            this.dodajZeZlecenButton.Size = new System.Drawing.Size(380, 32);
            this.dodajZeZlecenButton.StyleController = this.layoutControl3;
            this.dodajZeZlecenButton.TabIndex = 11;
            this.dodajZeZlecenButton.Text = "Dodaj ze zleceń";
            this.dodajZeZlecenButton.Click += new System.EventHandler(this.dodajZeZlecenButton_Click);
            // 
            // dateEditZLDo
            // 
            this.dateEditZLDo.EditValue = null;
            this.dateEditZLDo.Location = new System.Drawing.Point(79, 42);
            this.dateEditZLDo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dateEditZLDo.Name = "dateEditZLDo";
            this.dateEditZLDo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditZLDo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditZLDo.Size = new System.Drawing.Size(313, 26);
            this.dateEditZLDo.StyleController = this.layoutControl3;
            this.dateEditZLDo.TabIndex = 27;
            // 
            // dateEditZLOd
            // 
            this.dateEditZLOd.EditValue = null;
            this.dateEditZLOd.Location = new System.Drawing.Point(79, 12);
            this.dateEditZLOd.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dateEditZLOd.Name = "dateEditZLOd";
            this.dateEditZLOd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditZLOd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditZLOd.Size = new System.Drawing.Size(313, 26);
            this.dateEditZLOd.StyleController = this.layoutControl3;
            this.dateEditZLOd.TabIndex = 26;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem28,
            this.layoutControlItem29,
            this.layoutControlItem30});
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(404, 266);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.dateEditZLOd;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Size = new System.Drawing.Size(384, 30);
            this.layoutControlItem28.Text = "Data od";
            this.layoutControlItem28.TextSize = new System.Drawing.Size(55, 19);
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.dateEditZLDo;
            this.layoutControlItem29.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Size = new System.Drawing.Size(384, 30);
            this.layoutControlItem29.Text = "Data do";
            this.layoutControlItem29.TextSize = new System.Drawing.Size(55, 19);
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.dodajZeZlecenButton;
            this.layoutControlItem30.Location = new System.Drawing.Point(0, 60);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Size = new System.Drawing.Size(384, 186);
            this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem30.TextVisible = false;
            // 
            // ctFindWynik
            // 
            this.ctFindWynik.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctFindWynik.Location = new System.Drawing.Point(579, 57);
            this.ctFindWynik.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ctFindWynik.Name = "ctFindWynik";
            this.ctFindWynik.Size = new System.Drawing.Size(76, 74);
            this.ctFindWynik.TabIndex = 3;
            this.ctFindWynik.View = this.gridViewWynik;
            // 
            // gridViewWynik
            // 
            this.gridViewWynik.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKod1,
            this.colNazwa1,
            this.colIlosc1,
            this.colStan,
            this.colBraki,
            this.colIloscNetto,
            this.colPotrzeby,
            this.colRezerw,
            this.colJm,
            this.colOpis1,
            this.colUwagi,
            this.colStanMin1,
            this.colTyp,
            this.colWielkoscPartii1,
            this.colStanCalkowity,
            this.colZo,
            this.colZd,
            this.colRezZlec,
            this.gridColumnDataPozycjiWyniku,
            this.colDataNajblizszejDostawy,
            this.gridColumnIloscNaWszystkichZleceniach2,
            this.colDataIZamowienia,
            this.colDataIZamowieniaOryginalne1,
            this.colZamowieniaOryginalne,
            this.gridColumnWynikZuzycie,
            this.gridColumnWynikZuzycieProcent,
            this.gridColumnWynikZuzycieSrednie,
            this.gridColumnWynikZuzycieMediana,
            this.colDodatkowyOpis1});
            this.gridViewWynik.DetailHeight = 512;
            this.gridViewWynik.FixedLineWidth = 3;
            this.gridViewWynik.GridControl = this.gridWynik;
            this.gridViewWynik.Name = "gridViewWynik";
            this.gridViewWynik.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridViewWynik.OptionsView.ShowAutoFilterRow = true;
            this.gridViewWynik.OptionsView.ShowFooter = true;
            this.gridViewWynik.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewWynik_CustomUnboundColumnData);
            // 
            // colKod1
            // 
            this.colKod1.FieldName = "Kod";
            this.colKod1.Visible = true;
            this.colKod1.VisibleIndex = 1;
            this.colKod1.Caption = "Kod";
            this.colKod1.MinWidth = 30;
            this.colKod1.Name = "colKod1";
            this.colKod1.OptionsColumn.AllowEdit = false;
            this.colKod1.OptionsColumn.ReadOnly = true;
            this.colKod1.Width = 103;
            // 
            // colNazwa1
            // 
            this.colNazwa1.FieldName = "Nazwa";
            this.colNazwa1.Visible = true;
            this.colNazwa1.VisibleIndex = 2;
            this.colNazwa1.Caption = "Nazwa";
            this.colNazwa1.MinWidth = 30;
            this.colNazwa1.Name = "colNazwa1";
            this.colNazwa1.OptionsColumn.AllowEdit = false;
            this.colNazwa1.OptionsColumn.ReadOnly = true;
            this.colNazwa1.Width = 169;
            // 
            // colIlosc1
            // 
            this.colIlosc1.DisplayFormat.FormatString = "n4";
            this.colIlosc1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIlosc1.FieldName = "Ilosc";
            this.colIlosc1.Visible = true;
            this.colIlosc1.VisibleIndex = 7;
            this.colIlosc1.Caption = "Ilość wymagana (P)";
            this.colIlosc1.ToolTip = "Ilość konieczna półproduktu dalszej produkcji - tyle bedzie rozchodowane";
            this.colIlosc1.MinWidth = 30;
            this.colIlosc1.Name = "colIlosc1";
            this.colIlosc1.OptionsColumn.AllowEdit = false;
            this.colIlosc1.OptionsColumn.ReadOnly = true;
            this.colIlosc1.Width = 61;
            // 
            // colStan
            // 
            this.colStan.DisplayFormat.FormatString = "n4";
            this.colStan.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStan.FieldName = "Stan";
            this.colStan.Visible = true;
            this.colStan.VisibleIndex = 5;
            this.colStan.Caption = "Stan";
            this.colStan.ToolTip = "Stan na wybranych magazynach";
            this.colStan.MinWidth = 30;
            this.colStan.Name = "colStan";
            this.colStan.OptionsColumn.AllowEdit = false;
            this.colStan.OptionsColumn.ReadOnly = true;
            this.colStan.Width = 61;
            // 
            // colBraki
            // 
            this.colBraki.DisplayFormat.FormatString = "n4";
            this.colBraki.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBraki.FieldName = "Braki";
            this.colBraki.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colBraki.Visible = true;
            this.colBraki.VisibleIndex = 6;
            this.colBraki.Caption = "Braki";
            this.colBraki.ToolTip = "Potrzeby - Stan ";
            this.colBraki.MinWidth = 30;
            this.colBraki.Name = "colBraki";
            this.colBraki.OptionsColumn.AllowEdit = false;
            this.colBraki.OptionsColumn.ReadOnly = true;
            this.colBraki.Width = 61;
            // 
            // colIloscNetto
            // 
            this.colIloscNetto.DisplayFormat.FormatString = "n4";
            this.colIloscNetto.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIloscNetto.FieldName = "IloscNetto";
            this.colIloscNetto.Visible = true;
            this.colIloscNetto.VisibleIndex = 8;
            this.colIloscNetto.Caption = "Ilość do produkcji";
            this.colIloscNetto.ToolTip = "Taka ilość trafi do produkcji - tylko dla produktów";
            this.colIloscNetto.MinWidth = 30;
            this.colIloscNetto.Name = "colIloscNetto";
            this.colIloscNetto.OptionsColumn.AllowEdit = false;
            this.colIloscNetto.OptionsColumn.ReadOnly = true;
            this.colIloscNetto.Width = 61;
            // 
            // colPotrzeby
            // 
            this.colPotrzeby.DisplayFormat.FormatString = "n4";
            this.colPotrzeby.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPotrzeby.FieldName = "Potrzeby";
            this.colPotrzeby.Visible = true;
            this.colPotrzeby.VisibleIndex = 4;
            this.colPotrzeby.Caption = "Potrzeby";
            this.colPotrzeby.ToolTip = "Ilość konieczna składnika - tyle trzeba będzie rozchodować";
            this.colPotrzeby.MinWidth = 30;
            this.colPotrzeby.Name = "colPotrzeby";
            this.colPotrzeby.OptionsColumn.AllowEdit = false;
            this.colPotrzeby.OptionsColumn.ReadOnly = true;
            this.colPotrzeby.Width = 61;
            // 
            // colRezerw
            // 
            this.colRezerw.DisplayFormat.FormatString = "n4";
            this.colRezerw.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRezerw.FieldName = "Rezerw";
            this.colRezerw.Visible = true;
            this.colRezerw.VisibleIndex = 9;
            this.colRezerw.Caption = "Do rezerwacji";
            this.colRezerw.ToolTip = "Taka ilość zostanie zarezerwowana";
            this.colRezerw.MinWidth = 30;
            this.colRezerw.Name = "colRezerw";
            this.colRezerw.OptionsColumn.AllowEdit = false;
            this.colRezerw.OptionsColumn.ReadOnly = true;
            this.colRezerw.Width = 61;
            // 
            // colJm
            // 
            this.colJm.FieldName = "Jm";
            this.colJm.Visible = true;
            this.colJm.VisibleIndex = 3;
            this.colJm.Caption = "Jm";
            this.colJm.MinWidth = 30;
            this.colJm.Name = "colJm";
            this.colJm.OptionsColumn.AllowEdit = false;
            this.colJm.OptionsColumn.ReadOnly = true;
            this.colJm.Width = 54;
            // 
            // colOpis1
            // 
            this.colOpis1.FieldName = "Opis";
            this.colOpis1.Visible = true;
            this.colOpis1.VisibleIndex = 10;
            this.colOpis1.Caption = "Opis";
            this.colOpis1.MinWidth = 30;
            this.colOpis1.Name = "colOpis1";
            this.colOpis1.OptionsColumn.AllowEdit = false;
            this.colOpis1.OptionsColumn.ReadOnly = true;
            this.colOpis1.Width = 94;
            // 
            // colUwagi
            // 
            this.colUwagi.FieldName = "Uwagi";
            this.colUwagi.Visible = true;
            this.colUwagi.VisibleIndex = 11;
            this.colUwagi.Caption = "Uwagi";
            this.colUwagi.MinWidth = 30;
            this.colUwagi.Name = "colUwagi";
            this.colUwagi.OptionsColumn.AllowEdit = false;
            this.colUwagi.OptionsColumn.ReadOnly = true;
            this.colUwagi.Width = 87;
            // 
            // colStanMin1
            // 
            this.colStanMin1.DisplayFormat.FormatString = "n4";
            this.colStanMin1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStanMin1.FieldName = "StanMin";
            this.colStanMin1.Visible = true;
            this.colStanMin1.VisibleIndex = 12;
            this.colStanMin1.Caption = "Stan min";
            this.colStanMin1.MinWidth = 30;
            this.colStanMin1.Name = "colStanMin1";
            this.colStanMin1.OptionsColumn.AllowEdit = false;
            this.colStanMin1.OptionsColumn.ReadOnly = true;
            this.colStanMin1.Width = 72;
            // 
            // colTyp
            // 
            this.colTyp.FieldName = "Typ";
            this.colTyp.Visible = true;
            this.colTyp.VisibleIndex = 0;
            this.colTyp.Caption = "T";
            this.colTyp.MinWidth = 30;
            this.colTyp.Name = "colTyp";
            this.colTyp.OptionsColumn.AllowEdit = false;
            this.colTyp.OptionsColumn.ReadOnly = true;
            this.colTyp.ToolTip = "Typ składnika";
            this.colTyp.Width = 39;
            // 
            // colWielkoscPartii1
            // 
            this.colWielkoscPartii1.DisplayFormat.FormatString = "n4";
            this.colWielkoscPartii1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colWielkoscPartii1.FieldName = "WielkoscPartii";
            this.colWielkoscPartii1.Visible = true;
            this.colWielkoscPartii1.VisibleIndex = 13;
            this.colWielkoscPartii1.Caption = "Wielkosc partii";
            this.colWielkoscPartii1.MinWidth = 30;
            this.colWielkoscPartii1.Name = "colWielkoscPartii1";
            this.colWielkoscPartii1.OptionsColumn.AllowEdit = false;
            this.colWielkoscPartii1.OptionsColumn.ReadOnly = true;
            this.colWielkoscPartii1.Width = 81;
            // 
            // colStanCalkowity
            // 
            this.colStanCalkowity.DisplayFormat.FormatString = "n4";
            this.colStanCalkowity.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStanCalkowity.FieldName = "StanCalkowity";
            this.colStanCalkowity.Visible = true;
            this.colStanCalkowity.VisibleIndex = 14;
            this.colStanCalkowity.Caption = "Stan calkowity";
            this.colStanCalkowity.ToolTip = "Stan całkowity (bez rezerwacji)";
            this.colStanCalkowity.MinWidth = 30;
            this.colStanCalkowity.Name = "colStanCalkowity";
            this.colStanCalkowity.OptionsColumn.AllowEdit = false;
            this.colStanCalkowity.OptionsColumn.ReadOnly = true;
            this.colStanCalkowity.Width = 112;
            // 
            // colZo
            // 
            this.colZo.DisplayFormat.FormatString = "n4";
            this.colZo.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colZo.FieldName = "Zo";
            this.colZo.Visible = true;
            this.colZo.VisibleIndex = 15;
            this.colZo.Caption = "Zamówienia";
            this.colZo.ToolTip = "Ilość na zamówieniach od odbiorców (bez rezerwacji Mozarta)";
            this.colZo.MinWidth = 30;
            this.colZo.Name = "colZo";
            this.colZo.OptionsColumn.AllowEdit = false;
            this.colZo.OptionsColumn.ReadOnly = true;
            this.colZo.Width = 112;
            // 
            // colZd
            // 
            this.colZd.DisplayFormat.FormatString = "n4";
            this.colZd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colZd.FieldName = "Zd";
            this.colZd.Visible = true;
            this.colZd.VisibleIndex = 16;
            this.colZd.Caption = "Dostawy";
            this.colZd.ToolTip = "Ilość na zamówieniach do dostawcy";
            this.colZd.MinWidth = 30;
            this.colZd.Name = "colZd";
            this.colZd.OptionsColumn.AllowEdit = false;
            this.colZd.OptionsColumn.ReadOnly = true;
            this.colZd.Width = 112;
            // 
            // colRezZlec
            // 
            this.colRezZlec.DisplayFormat.FormatString = "n4";
            this.colRezZlec.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRezZlec.FieldName = "RezZlec";
            this.colRezZlec.Visible = true;
            this.colRezZlec.VisibleIndex = 17;
            this.colRezZlec.Caption = "Na zlecenia";
            this.colRezZlec.ToolTip = "Rezerwacje na potrzeby zleceń";
            this.colRezZlec.MinWidth = 30;
            this.colRezZlec.Name = "colRezZlec";
            this.colRezZlec.OptionsColumn.AllowEdit = false;
            this.colRezZlec.OptionsColumn.ReadOnly = true;
            this.colRezZlec.Width = 112;
            // 
            // gridColumnDataPozycjiWyniku
            // 
            this.gridColumnDataPozycjiWyniku.ColumnEdit = this.repositoryItemDateEdit2;
            this.gridColumnDataPozycjiWyniku.DisplayFormat.FormatString = "d";
            this.gridColumnDataPozycjiWyniku.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnDataPozycjiWyniku.FieldName = "DataPlanu";
            this.gridColumnDataPozycjiWyniku.GroupFormat.FormatString = "d";
            this.gridColumnDataPozycjiWyniku.GroupFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnDataPozycjiWyniku.Caption = "Data pozycji";
            this.gridColumnDataPozycjiWyniku.MinWidth = 30;
            this.gridColumnDataPozycjiWyniku.Name = "gridColumnDataPozycjiWyniku";
            this.gridColumnDataPozycjiWyniku.Width = 112;
            // 
            // repositoryItemDateEdit2
            // 
            this.repositoryItemDateEdit2.AutoHeight = false;
            this.repositoryItemDateEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit2.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit2.Name = "repositoryItemDateEdit2";
            // 
            // colDataNajblizszejDostawy
            // 
            this.colDataNajblizszejDostawy.FieldName = "DataNajblizszejDostawy";
            this.colDataNajblizszejDostawy.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;

            this.colDataNajblizszejDostawy.Caption = "Data najbliższej dostawy";
            this.colDataNajblizszejDostawy.MinWidth = 30;
            this.colDataNajblizszejDostawy.Name = "colDataNajblizszejDostawy";
            this.colDataNajblizszejDostawy.OptionsColumn.AllowEdit = false;
            this.colDataNajblizszejDostawy.OptionsColumn.ReadOnly = true;
            this.colDataNajblizszejDostawy.Width = 112;
            // 
            // gridColumnIloscNaWszystkichZleceniach2
            // 
            this.gridColumnIloscNaWszystkichZleceniach2.FieldName = "IloscNaWszystkichZleceniach";
            this.gridColumnIloscNaWszystkichZleceniach2.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;

            this.gridColumnIloscNaWszystkichZleceniach2.Caption = "Ilość na wszystkich zleceniach";
            this.gridColumnIloscNaWszystkichZleceniach2.MinWidth = 30;
            this.gridColumnIloscNaWszystkichZleceniach2.Name = "gridColumnIloscNaWszystkichZleceniach2";
            this.gridColumnIloscNaWszystkichZleceniach2.OptionsColumn.AllowEdit = false;
            this.gridColumnIloscNaWszystkichZleceniach2.OptionsColumn.ReadOnly = true;
            this.gridColumnIloscNaWszystkichZleceniach2.Width = 112;
            // 
            // colDataIZamowienia
            // 
            this.colDataIZamowienia.Caption = "Data i zamówienia oryginalne";

            this.colDataIZamowienia.FieldName = "DataIZamowienia";
            this.colDataIZamowienia.MinWidth = 30;
            this.colDataIZamowienia.Name = "colDataIZamowienia";
            this.colDataIZamowienia.Width = 112;
            // 
            // colDataIZamowieniaOryginalne1
            // 
            this.colDataIZamowieniaOryginalne1.FieldName = "DataIZamowieniaOryginalne";
            this.colDataIZamowieniaOryginalne1.MinWidth = 30;
            this.colDataIZamowieniaOryginalne1.Name = "colDataIZamowieniaOryginalne1";
            this.colDataIZamowieniaOryginalne1.Width = 112;
            // 
            // colZamowieniaOryginalne
            // 
            this.colZamowieniaOryginalne.Caption = "Zamowienia oryginalne";
            this.colZamowieniaOryginalne.FieldName = "ZamowieniaOryginalne";
            this.colZamowieniaOryginalne.MinWidth = 30;
            this.colZamowieniaOryginalne.Name = "colZamowieniaOryginalne";
            this.colZamowieniaOryginalne.Width = 112;
            // 
            // gridColumnWynikZuzycie
            // 
            this.gridColumnWynikZuzycie.FieldName = "gridColumnWynikZuzycie";
            this.gridColumnWynikZuzycie.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnWynikZuzycie.Caption = "Zużycie";
            this.gridColumnWynikZuzycie.MinWidth = 30;
            this.gridColumnWynikZuzycie.Name = "gridColumnWynikZuzycie";
            this.gridColumnWynikZuzycie.Width = 112;
            // 
            // gridColumnWynikZuzycieProcent
            // 
            this.gridColumnWynikZuzycieProcent.FieldName = "gridColumnWynikZuzycieProcent";
            this.gridColumnWynikZuzycieProcent.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnWynikZuzycieProcent.Caption = "Zużycie procent";
            this.gridColumnWynikZuzycieProcent.MinWidth = 30;
            this.gridColumnWynikZuzycieProcent.Name = "gridColumnWynikZuzycieProcent";
            this.gridColumnWynikZuzycieProcent.Width = 112;
            // 
            // gridColumnWynikZuzycieSrednie
            // 
            this.gridColumnWynikZuzycieSrednie.FieldName = "gridColumnWynikZuzycieSrednie";
            this.gridColumnWynikZuzycieSrednie.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnWynikZuzycieSrednie.Caption = "Zużycie średnie";
            this.gridColumnWynikZuzycieSrednie.MinWidth = 30;
            this.gridColumnWynikZuzycieSrednie.Name = "gridColumnWynikZuzycieSrednie";
            this.gridColumnWynikZuzycieSrednie.Width = 112;
            // 
            // gridColumnWynikZuzycieMediana
            // 
            this.gridColumnWynikZuzycieMediana.FieldName = "gridColumnWynikZuzycieMediana";
            this.gridColumnWynikZuzycieMediana.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.gridColumnWynikZuzycieMediana.Caption = "Zużycie mediana";
            this.gridColumnWynikZuzycieMediana.MinWidth = 30;
            this.gridColumnWynikZuzycieMediana.Name = "gridColumnWynikZuzycieMediana";
            this.gridColumnWynikZuzycieMediana.Width = 112;
            // 
            // colDodatkowyOpis1
            // 
            this.colDodatkowyOpis1.Caption = "Dodatkowy Opis";
            this.colDodatkowyOpis1.FieldName = "DodatkowyOpis";
            this.colDodatkowyOpis1.MinWidth = 30;
            this.colDodatkowyOpis1.Name = "colDodatkowyOpis1";
            this.colDodatkowyOpis1.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colDodatkowyOpis1.Width = 112;
            // 
            // gridWynik
            // 
            this.gridWynik.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridWynik.DataSource = this.dvWynik;
            this.gridWynik.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.gridWynik.Location = new System.Drawing.Point(24, 135);
            this.gridWynik.MainView = this.gridViewWynik;
            this.gridWynik.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gridWynik.Name = "gridWynik";
            this.gridWynik.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit2});
            this.gridWynik.Size = new System.Drawing.Size(1428, 873);
            this.gridWynik.TabIndex = 1;
            this.gridWynik.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWynik});
            // 
            // dvWynik
            // 
            this.dvWynik.Table = this.dsWynik.Skladniki;
            // 
            // dsWynik
            // 
            this.dsWynik.DataSetName = "DsSkladniki";
            this.dsWynik.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsWynik.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // groupControlIloscDlaZkJakoSkladnik
            // 
            this.groupControlIloscDlaZkJakoSkladnik.Controls.Add(this.layoutControl2);
            this.groupControlIloscDlaZkJakoSkladnik.Location = new System.Drawing.Point(1480, 281);
            this.groupControlIloscDlaZkJakoSkladnik.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupControlIloscDlaZkJakoSkladnik.Name = "groupControlIloscDlaZkJakoSkladnik";
            this.groupControlIloscDlaZkJakoSkladnik.Size = new System.Drawing.Size(408, 366);
            this.groupControlIloscDlaZkJakoSkladnik.TabIndex = 25;
            this.groupControlIloscDlaZkJakoSkladnik.Text = "Ilość dla ZK jako składnik";
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.dateEditZKDo);
            this.layoutControl2.Controls.Add(this.dateEditZKOd);
            this.layoutControl2.Controls.Add(this.iloscDlaZKJakoSkladowaButton);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Location = new System.Drawing.Point(2, 34);
            this.layoutControl2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.Root;
            this.layoutControl2.Size = new System.Drawing.Size(404, 330);
            this.layoutControl2.TabIndex = 0;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // dateEditZKDo
            // 
            this.dateEditZKDo.EditValue = null;
            this.dateEditZKDo.Location = new System.Drawing.Point(79, 42);
            this.dateEditZKDo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dateEditZKDo.Name = "dateEditZKDo";
            this.dateEditZKDo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditZKDo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditZKDo.Size = new System.Drawing.Size(313, 26);
            this.dateEditZKDo.StyleController = this.layoutControl2;
            this.dateEditZKDo.TabIndex = 26;
            // 
            // dateEditZKOd
            // 
            this.dateEditZKOd.EditValue = null;
            this.dateEditZKOd.Location = new System.Drawing.Point(79, 12);
            this.dateEditZKOd.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dateEditZKOd.Name = "dateEditZKOd";
            this.dateEditZKOd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditZKOd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditZKOd.Size = new System.Drawing.Size(313, 26);
            this.dateEditZKOd.StyleController = this.layoutControl2;
            this.dateEditZKOd.TabIndex = 25;
            // 
            // iloscDlaZKJakoSkladowaButton
            // 
            this.iloscDlaZKJakoSkladowaButton.Location = new System.Drawing.Point(12, 72);
            this.iloscDlaZKJakoSkladowaButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.iloscDlaZKJakoSkladowaButton.Name = "iloscDlaZKJakoSkladowaButton";
            this.iloscDlaZKJakoSkladowaButton.Size = new System.Drawing.Size(380, 32);
            this.iloscDlaZKJakoSkladowaButton.StyleController = this.layoutControl2;
            this.iloscDlaZKJakoSkladowaButton.TabIndex = 24;
            this.iloscDlaZKJakoSkladowaButton.Text = "Ilość dla ZK jako składowa";
            this.iloscDlaZKJakoSkladowaButton.Click += new System.EventHandler(this.iloscDlaZKJakoSkladowaButton_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem23,
            this.layoutControlItem25,
            this.layoutControlItem26});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(404, 330);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.iloscDlaZKJakoSkladowaButton;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 60);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Size = new System.Drawing.Size(384, 250);
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.dateEditZKOd;
            this.layoutControlItem25.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Size = new System.Drawing.Size(384, 30);
            this.layoutControlItem25.Text = "Data od";
            this.layoutControlItem25.TextSize = new System.Drawing.Size(55, 19);
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.dateEditZKDo;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Size = new System.Drawing.Size(384, 30);
            this.layoutControlItem26.Text = "Data do";
            this.layoutControlItem26.TextSize = new System.Drawing.Size(55, 19);
            // 
            // formLayWynik
            // 
            this.formLayWynik.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLayWynik.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLayWynik.LayName = "PrognozaViewWynik";
            this.formLayWynik.Layout1 = null;
            this.formLayWynik.Location = new System.Drawing.Point(659, 57);
            this.formLayWynik.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.formLayWynik.MinimumSize = new System.Drawing.Size(390, 58);
            this.formLayWynik.Name = "formLayWynik";
            this.formLayWynik.SaveDetailViews = false;
            this.formLayWynik.Size = new System.Drawing.Size(793, 74);
            this.formLayWynik.TabIndex = 2;
            this.formLayWynik.Tree = null;
            this.formLayWynik.View = this.gridViewWynik;
            this.formLayWynik.wybranaKolumnaTree = null;
            // 
            // buttonPrzeanalizujZapotrzebowanie
            // 
            this.buttonPrzeanalizujZapotrzebowanie.Location = new System.Drawing.Point(1480, 245);
            this.buttonPrzeanalizujZapotrzebowanie.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonPrzeanalizujZapotrzebowanie.Name = "buttonPrzeanalizujZapotrzebowanie";
            this.buttonPrzeanalizujZapotrzebowanie.Size = new System.Drawing.Size(408, 32);
            this.buttonPrzeanalizujZapotrzebowanie.StyleController = this.layoutControl1;
            this.buttonPrzeanalizujZapotrzebowanie.TabIndex = 23;
            this.buttonPrzeanalizujZapotrzebowanie.Text = "Przeanalizuj zapotrzebowanie";
            this.buttonPrzeanalizujZapotrzebowanie.Click += new System.EventHandler(this.buttonPrzeanalizujZapotrzebowanie_Click);
            // 
            // buttonSprawdzStanyDlaPlanu
            // 
            this.buttonSprawdzStanyDlaPlanu.Location = new System.Drawing.Point(1480, 209);
            this.buttonSprawdzStanyDlaPlanu.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonSprawdzStanyDlaPlanu.Name = "buttonSprawdzStanyDlaPlanu";
            this.buttonSprawdzStanyDlaPlanu.Size = new System.Drawing.Size(408, 32);
            this.buttonSprawdzStanyDlaPlanu.StyleController = this.layoutControl1;
            this.buttonSprawdzStanyDlaPlanu.TabIndex = 22;
            this.buttonSprawdzStanyDlaPlanu.Text = "Sprawdź stany dla planu";
            this.buttonSprawdzStanyDlaPlanu.Click += new System.EventHandler(this.buttonSprawdzStanyDlaPlanu_Click);
            // 
            // formLayProd
            // 
            this.formLayProd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLayProd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLayProd.LayName = "PrognozaViewProd";
            this.formLayProd.Layout1 = null;
            this.formLayProd.Location = new System.Drawing.Point(656, 57);
            this.formLayProd.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.formLayProd.MinimumSize = new System.Drawing.Size(390, 58);
            this.formLayProd.Name = "formLayProd";
            this.formLayProd.SaveDetailViews = false;
            this.formLayProd.Size = new System.Drawing.Size(796, 76);
            this.formLayProd.TabIndex = 8;
            this.formLayProd.Tree = null;
            this.formLayProd.View = this.gridViewProd;
            this.formLayProd.wybranaKolumnaTree = null;
            // 
            // buttonWyliczSprzedaz
            // 
            this.buttonWyliczSprzedaz.Location = new System.Drawing.Point(1492, 161);
            this.buttonWyliczSprzedaz.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonWyliczSprzedaz.Name = "buttonWyliczSprzedaz";
            this.buttonWyliczSprzedaz.Size = new System.Drawing.Size(384, 32);
            this.buttonWyliczSprzedaz.StyleController = this.layoutControl1;
            this.buttonWyliczSprzedaz.TabIndex = 21;
            this.buttonWyliczSprzedaz.Text = "Wylicz";
            this.buttonWyliczSprzedaz.Click += new System.EventHandler(this.buttonWyliczSprzedaz_Click);
            // 
            // dateSprzedazyDo
            // 
            this.dateSprzedazyDo.EditValue = null;
            this.dateSprzedazyDo.Location = new System.Drawing.Point(1651, 131);
            this.dateSprzedazyDo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dateSprzedazyDo.Name = "dateSprzedazyDo";
            this.dateSprzedazyDo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateSprzedazyDo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateSprzedazyDo.Size = new System.Drawing.Size(225, 26);
            this.dateSprzedazyDo.StyleController = this.layoutControl1;
            this.dateSprzedazyDo.TabIndex = 20;
            // 
            // dateSprzedazyOd
            // 
            this.dateSprzedazyOd.EditValue = null;
            this.dateSprzedazyOd.Location = new System.Drawing.Point(1651, 101);
            this.dateSprzedazyOd.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dateSprzedazyOd.Name = "dateSprzedazyOd";
            this.dateSprzedazyOd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateSprzedazyOd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateSprzedazyOd.Size = new System.Drawing.Size(225, 26);
            this.dateSprzedazyOd.StyleController = this.layoutControl1;
            this.dateSprzedazyOd.TabIndex = 19;
            // 
            // checkEditLiczycStanyNaDate
            // 
            this.checkEditLiczycStanyNaDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditLiczycStanyNaDate.Location = new System.Drawing.Point(1480, 246);
            this.checkEditLiczycStanyNaDate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditLiczycStanyNaDate.Name = "checkEditLiczycStanyNaDate";
            this.checkEditLiczycStanyNaDate.Properties.Caption = "Liczyć stany na datę";
            this.checkEditLiczycStanyNaDate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditLiczycStanyNaDate.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditLiczycStanyNaDate.Size = new System.Drawing.Size(408, 23);
            this.checkEditLiczycStanyNaDate.StyleController = this.layoutControl1;
            this.checkEditLiczycStanyNaDate.TabIndex = 17;
            this.checkEditLiczycStanyNaDate.ToolTip = "Czy w trakcie bilansowania brać pod uwagę stany wyrobów gotowych";
            // 
            // simpleButtonPelnaPrognoza
            // 
            this.simpleButtonPelnaPrognoza.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonPelnaPrognoza.Location = new System.Drawing.Point(1468, 1077);
            this.simpleButtonPelnaPrognoza.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.simpleButtonPelnaPrognoza.Name = "simpleButtonPelnaPrognoza";
            this.simpleButtonPelnaPrognoza.Size = new System.Drawing.Size(204, 32);
            this.simpleButtonPelnaPrognoza.StyleController = this.layoutControl1;
            this.simpleButtonPelnaPrognoza.TabIndex = 16;
            this.simpleButtonPelnaPrognoza.Text = "Pełna &prognoza";
            this.simpleButtonPelnaPrognoza.Click += new System.EventHandler(this.simpleButtonPelnaPrognoza_Click);
            // 
            // checkEditGenerujDlaWybranych
            // 
            this.checkEditGenerujDlaWybranych.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditGenerujDlaWybranych.Location = new System.Drawing.Point(1480, 325);
            this.checkEditGenerujDlaWybranych.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditGenerujDlaWybranych.Name = "checkEditGenerujDlaWybranych";
            this.checkEditGenerujDlaWybranych.Properties.Caption = "Generuj dla wybranych";
            this.checkEditGenerujDlaWybranych.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditGenerujDlaWybranych.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditGenerujDlaWybranych.Size = new System.Drawing.Size(408, 23);
            this.checkEditGenerujDlaWybranych.StyleController = this.layoutControl1;
            this.checkEditGenerujDlaWybranych.TabIndex = 18;
            this.checkEditGenerujDlaWybranych.ToolTip = "Czy w trakcie bilansowania brać pod uwagę stany wyrobów gotowych";
            // 
            // cmdEksport
            // 
            this.cmdEksport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEksport.Location = new System.Drawing.Point(1676, 1041);
            this.cmdEksport.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdEksport.Name = "cmdEksport";
            this.cmdEksport.Size = new System.Drawing.Size(224, 32);
            this.cmdEksport.StyleController = this.layoutControl1;
            this.cmdEksport.TabIndex = 8;
            this.cmdEksport.Text = "&Eksport XLS";
            this.cmdEksport.Click += new System.EventHandler(this.cmdEksport_Click);
            // 
            // cmdGeneruj
            // 
            this.cmdGeneruj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdGeneruj.Location = new System.Drawing.Point(1468, 969);
            this.cmdGeneruj.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdGeneruj.Name = "cmdGeneruj";
            this.cmdGeneruj.Size = new System.Drawing.Size(204, 32);
            this.cmdGeneruj.StyleController = this.layoutControl1;
            this.cmdGeneruj.TabIndex = 10;
            this.cmdGeneruj.Text = "&Generuj zlecenia";
            this.cmdGeneruj.Click += new System.EventHandler(this.cmdGeneruj_Click);
            // 
            // cmdWydruk
            // 
            this.cmdWydruk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdWydruk.Location = new System.Drawing.Point(1676, 1005);
            this.cmdWydruk.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdWydruk.Name = "cmdWydruk";
            this.cmdWydruk.Size = new System.Drawing.Size(224, 32);
            this.cmdWydruk.StyleController = this.layoutControl1;
            this.cmdWydruk.TabIndex = 7;
            this.cmdWydruk.Text = "&Drukuj";
            this.cmdWydruk.Click += new System.EventHandler(this.cmdWydruk_Click);
            // 
            // dateEditDataPlanu
            // 
            this.dateEditDataPlanu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateEditDataPlanu.EditValue = null;
            this.dateEditDataPlanu.Location = new System.Drawing.Point(1480, 295);
            this.dateEditDataPlanu.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dateEditDataPlanu.Name = "dateEditDataPlanu";
            this.dateEditDataPlanu.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditDataPlanu.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditDataPlanu.Size = new System.Drawing.Size(408, 26);
            this.dateEditDataPlanu.StyleController = this.layoutControl1;
            this.dateEditDataPlanu.TabIndex = 13;
            // 
            // cmdWylicz
            // 
            this.cmdWylicz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdWylicz.Location = new System.Drawing.Point(1676, 969);
            this.cmdWylicz.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdWylicz.Name = "cmdWylicz";
            this.cmdWylicz.Size = new System.Drawing.Size(224, 32);
            this.cmdWylicz.StyleController = this.layoutControl1;
            this.cmdWylicz.TabIndex = 6;
            this.cmdWylicz.Text = "&Analizuj";
            this.cmdWylicz.Click += new System.EventHandler(this.cmdWylicz_Click);
            // 
            // groupBilansMag
            // 
            this.groupBilansMag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBilansMag.Controls.Add(this.layoutControl4);
            this.groupBilansMag.Location = new System.Drawing.Point(1480, 352);
            this.groupBilansMag.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBilansMag.Name = "groupBilansMag";
            this.groupBilansMag.Size = new System.Drawing.Size(408, 601);
            this.groupBilansMag.TabIndex = 5;
            this.groupBilansMag.Text = "Lista magazynów branych pod uwagę";
            // 
            // layoutControl4
            // 
            this.layoutControl4.Controls.Add(this.checkedListBilansMag);
            this.layoutControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl4.Location = new System.Drawing.Point(2, 34);
            this.layoutControl4.Name = "layoutControl4";
            this.layoutControl4.Root = this.layoutControlGroup5;
            this.layoutControl4.Size = new System.Drawing.Size(404, 565);
            this.layoutControl4.TabIndex = 1;
            this.layoutControl4.Text = "layoutControl4";
            // 
            // checkedListBilansMag
            // 
            this.checkedListBilansMag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBilansMag.Location = new System.Drawing.Point(12, 12);
            this.checkedListBilansMag.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkedListBilansMag.Name = "checkedListBilansMag";
            this.checkedListBilansMag.Size = new System.Drawing.Size(380, 541);
            this.checkedListBilansMag.StyleController = this.layoutControl4;
            this.checkedListBilansMag.TabIndex = 0;
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup5.GroupBordersVisible = false;
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem52});
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(404, 565);
            this.layoutControlGroup5.TextVisible = false;
            // 
            // layoutControlItem52
            // 
            this.layoutControlItem52.Control = this.checkedListBilansMag;
            this.layoutControlItem52.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem52.Name = "layoutControlItem52";
            this.layoutControlItem52.Size = new System.Drawing.Size(384, 545);
            this.layoutControlItem52.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem52.TextVisible = false;
            // 
            // checkEditPrzeliczacZleceniaNiezbilansowan
            // 
            this.checkEditPrzeliczacZleceniaNiezbilansowan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditPrzeliczacZleceniaNiezbilansowan.Location = new System.Drawing.Point(1480, 219);
            this.checkEditPrzeliczacZleceniaNiezbilansowan.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditPrzeliczacZleceniaNiezbilansowan.Name = "checkEditPrzeliczacZleceniaNiezbilansowan";
            this.checkEditPrzeliczacZleceniaNiezbilansowan.Properties.Caption = "Przeliczać niezbilansowane";
            this.checkEditPrzeliczacZleceniaNiezbilansowan.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditPrzeliczacZleceniaNiezbilansowan.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditPrzeliczacZleceniaNiezbilansowan.Size = new System.Drawing.Size(408, 23);
            this.checkEditPrzeliczacZleceniaNiezbilansowan.StyleController = this.layoutControl1;
            this.checkEditPrzeliczacZleceniaNiezbilansowan.TabIndex = 15;
            this.checkEditPrzeliczacZleceniaNiezbilansowan.ToolTip = "Czy w trakcie bilansowania brać pod uwagę stany wyrobów gotowych";
            // 
            // checkEditCzyBilansEuwp
            // 
            this.checkEditCzyBilansEuwp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditCzyBilansEuwp.Location = new System.Drawing.Point(1480, 57);
            this.checkEditCzyBilansEuwp.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditCzyBilansEuwp.Name = "checkEditCzyBilansEuwp";
            this.checkEditCzyBilansEuwp.Properties.Caption = "Kontrola EUWP";
            this.checkEditCzyBilansEuwp.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyBilansEuwp.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyBilansEuwp.Size = new System.Drawing.Size(408, 23);
            this.checkEditCzyBilansEuwp.StyleController = this.layoutControl1;
            this.checkEditCzyBilansEuwp.TabIndex = 1;
            this.checkEditCzyBilansEuwp.ToolTip = "Czy w trakcie bilansowania produktu brać pod uwagę EUWP (ekonomicznie uzasadniona" +
    " wielkość produkcji)";
            // 
            // checkEditCzyBilansStMin
            // 
            this.checkEditCzyBilansStMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditCzyBilansStMin.Location = new System.Drawing.Point(1480, 111);
            this.checkEditCzyBilansStMin.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditCzyBilansStMin.Name = "checkEditCzyBilansStMin";
            this.checkEditCzyBilansStMin.Properties.Caption = "Kontrola stanu minimalnego ";
            this.checkEditCzyBilansStMin.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyBilansStMin.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyBilansStMin.Size = new System.Drawing.Size(408, 23);
            this.checkEditCzyBilansStMin.StyleController = this.layoutControl1;
            this.checkEditCzyBilansStMin.TabIndex = 2;
            this.checkEditCzyBilansStMin.ToolTip = "Czy w trakcie bilansowania produktu brać pod uwagę stan minimalny";
            // 
            // checkEditCzyBilansZlecMag
            // 
            this.checkEditCzyBilansZlecMag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditCzyBilansZlecMag.Location = new System.Drawing.Point(1480, 84);
            this.checkEditCzyBilansZlecMag.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditCzyBilansZlecMag.Name = "checkEditCzyBilansZlecMag";
            this.checkEditCzyBilansZlecMag.Properties.Caption = "Kontrola zleceń magazynowych";
            this.checkEditCzyBilansZlecMag.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyBilansZlecMag.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyBilansZlecMag.Size = new System.Drawing.Size(408, 23);
            this.checkEditCzyBilansZlecMag.StyleController = this.layoutControl1;
            this.checkEditCzyBilansZlecMag.TabIndex = 3;
            this.checkEditCzyBilansZlecMag.ToolTip = "Czy w trakcie bilansowania brać pod uwagę zlecenia magazynowe";
            // 
            // checkEditZamowienia
            // 
            this.checkEditZamowienia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditZamowienia.Location = new System.Drawing.Point(1480, 192);
            this.checkEditZamowienia.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditZamowienia.Name = "checkEditZamowienia";
            this.checkEditZamowienia.Properties.Caption = "Zamówienia";
            this.checkEditZamowienia.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditZamowienia.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditZamowienia.Size = new System.Drawing.Size(408, 23);
            this.checkEditZamowienia.StyleController = this.layoutControl1;
            this.checkEditZamowienia.TabIndex = 12;
            this.checkEditZamowienia.ToolTip = "Czy w trakcie bilansowania brać pod uwagę stany wyrobów gotowych";
            // 
            // checkEditCzyBilansStan
            // 
            this.checkEditCzyBilansStan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditCzyBilansStan.Location = new System.Drawing.Point(1480, 138);
            this.checkEditCzyBilansStan.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditCzyBilansStan.Name = "checkEditCzyBilansStan";
            this.checkEditCzyBilansStan.Properties.Caption = "Kontrola stanu półproduktów";
            this.checkEditCzyBilansStan.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyBilansStan.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyBilansStan.Size = new System.Drawing.Size(408, 23);
            this.checkEditCzyBilansStan.StyleController = this.layoutControl1;
            this.checkEditCzyBilansStan.TabIndex = 4;
            this.checkEditCzyBilansStan.ToolTip = "Czy w trakcie bilansowania brać pod uwagę stany magazynowe";
            // 
            // checkEditCzyStanyWyrobow
            // 
            this.checkEditCzyStanyWyrobow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditCzyStanyWyrobow.Location = new System.Drawing.Point(1480, 165);
            this.checkEditCzyStanyWyrobow.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkEditCzyStanyWyrobow.Name = "checkEditCzyStanyWyrobow";
            this.checkEditCzyStanyWyrobow.Properties.Caption = "Stany Wyrobów Gotowych";
            this.checkEditCzyStanyWyrobow.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyStanyWyrobow.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyStanyWyrobow.Size = new System.Drawing.Size(408, 23);
            this.checkEditCzyStanyWyrobow.StyleController = this.layoutControl1;
            this.checkEditCzyStanyWyrobow.TabIndex = 11;
            this.checkEditCzyStanyWyrobow.ToolTip = "Czy w trakcie bilansowania brać pod uwagę stany wyrobów gotowych";
            // 
            // spinEditZuzycieIloscMiesiecy
            // 
            this.spinEditZuzycieIloscMiesiecy.EditValue = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.spinEditZuzycieIloscMiesiecy.Location = new System.Drawing.Point(1492, 123);
            this.spinEditZuzycieIloscMiesiecy.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.spinEditZuzycieIloscMiesiecy.Name = "spinEditZuzycieIloscMiesiecy";
            this.spinEditZuzycieIloscMiesiecy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEditZuzycieIloscMiesiecy.Size = new System.Drawing.Size(384, 28);
            this.spinEditZuzycieIloscMiesiecy.StyleController = this.layoutControl1;
            this.spinEditZuzycieIloscMiesiecy.TabIndex = 28;
            // 
            // simpleButtonWyliczZuzycie
            // 
            this.simpleButtonWyliczZuzycie.Location = new System.Drawing.Point(1492, 209);
            this.simpleButtonWyliczZuzycie.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.simpleButtonWyliczZuzycie.Name = "simpleButtonWyliczZuzycie";
            this.simpleButtonWyliczZuzycie.Size = new System.Drawing.Size(384, 32);
            this.simpleButtonWyliczZuzycie.StyleController = this.layoutControl1;
            this.simpleButtonWyliczZuzycie.TabIndex = 29;
            this.simpleButtonWyliczZuzycie.Text = "Zużycie";
            this.simpleButtonWyliczZuzycie.Click += new System.EventHandler(this.simpleButtonWyliczZuzycie_Click);
            // 
            // spinEditZuzycieProcentZuzycia
            // 
            this.spinEditZuzycieProcentZuzycia.EditValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spinEditZuzycieProcentZuzycia.Location = new System.Drawing.Point(1492, 177);
            this.spinEditZuzycieProcentZuzycia.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.spinEditZuzycieProcentZuzycia.Name = "spinEditZuzycieProcentZuzycia";
            this.spinEditZuzycieProcentZuzycia.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEditZuzycieProcentZuzycia.Size = new System.Drawing.Size(384, 28);
            this.spinEditZuzycieProcentZuzycia.StyleController = this.layoutControl1;
            this.spinEditZuzycieProcentZuzycia.TabIndex = 30;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.tabbedControlGroupDodatkoweOpcje,
            this.layoutControlItem31,
            this.tabbedControlGroupGridy});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1912, 1121);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(1456, 1029);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(208, 36);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.cmdGeneruj;
            this.layoutControlItem13.CustomizationFormText = "layoutControlItem13";
            this.layoutControlItem13.Location = new System.Drawing.Point(1456, 957);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(208, 36);
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.cmdWylicz;
            this.layoutControlItem14.CustomizationFormText = "layoutControlItem14";
            this.layoutControlItem14.Location = new System.Drawing.Point(1664, 957);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(228, 36);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.cmdWydruk;
            this.layoutControlItem15.CustomizationFormText = "layoutControlItem15";
            this.layoutControlItem15.Location = new System.Drawing.Point(1664, 993);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(228, 36);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.cmdEksport;
            this.layoutControlItem16.CustomizationFormText = "layoutControlItem16";
            this.layoutControlItem16.Location = new System.Drawing.Point(1664, 1029);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(228, 36);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.simpleButtonPelnaPrognoza;
            this.layoutControlItem17.CustomizationFormText = "layoutControlItem17";
            this.layoutControlItem17.Location = new System.Drawing.Point(1456, 1065);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(208, 36);
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.cmdExit;
            this.layoutControlItem18.CustomizationFormText = "layoutControlItem18";
            this.layoutControlItem18.Location = new System.Drawing.Point(1664, 1065);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(228, 36);
            this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem18.TextVisible = false;
            // 
            // tabbedControlGroupDodatkoweOpcje
            // 
            this.tabbedControlGroupDodatkoweOpcje.CustomizationFormText = "Dodatkowe opcje";
            this.tabbedControlGroupDodatkoweOpcje.Location = new System.Drawing.Point(1456, 0);
            this.tabbedControlGroupDodatkoweOpcje.Name = "tabbedControlGroupDodatkoweOpcje";
            this.tabbedControlGroupDodatkoweOpcje.SelectedTabPage = this.layoutControlGroupOpcjePodstawowe;
            this.tabbedControlGroupDodatkoweOpcje.Size = new System.Drawing.Size(436, 957);
            this.tabbedControlGroupDodatkoweOpcje.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupOpcjePodstawowe,
            this.layoutControlGroupOpcjeDodatkowe,
            this.layoutControlGroupAnalizy});
            this.tabbedControlGroupDodatkoweOpcje.Text = "Dodatkowe opcje";
            // 
            // layoutControlGroupOpcjePodstawowe
            // 
            this.layoutControlGroupOpcjePodstawowe.CustomizationFormText = "Podstawowe opcje";
            this.layoutControlGroupOpcjePodstawowe.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem2,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12});
            this.layoutControlGroupOpcjePodstawowe.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupOpcjePodstawowe.Name = "layoutControlGroupOpcje";
            this.layoutControlGroupOpcjePodstawowe.Size = new System.Drawing.Size(412, 900);
            this.layoutControlGroupOpcjePodstawowe.Text = "Podstawowe opcje";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.checkEditCzyBilansEuwp;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.checkEditCzyBilansZlecMag;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 27);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.checkEditCzyBilansStMin;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 54);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.checkEditCzyBilansStan;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 81);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkEditCzyStanyWyrobow;
            this.layoutControlItem5.CustomizationFormText = "layoutControlItem5";
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 108);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.checkEditZamowienia;
            this.layoutControlItem6.CustomizationFormText = "layoutControlItem6";
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 135);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.checkEditPrzeliczacZleceniaNiezbilansowan;
            this.layoutControlItem8.CustomizationFormText = "layoutControlItem8";
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 162);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkEditLiczycStanyNaDate;
            this.layoutControlItem9.CustomizationFormText = "layoutControlItem9";
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 189);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.dateEditDataPlanu;
            this.layoutControlItem10.CustomizationFormText = "Data planu";
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 216);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(412, 52);
            this.layoutControlItem10.Text = "Data planu";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(147, 19);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.checkEditGenerujDlaWybranych;
            this.layoutControlItem11.CustomizationFormText = "layoutControlItem11";
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 268);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(412, 27);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.groupBilansMag;
            this.layoutControlItem12.CustomizationFormText = "layoutControlItem12";
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 295);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(412, 605);
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlGroupOpcjeDodatkowe
            // 
            this.layoutControlGroupOpcjeDodatkowe.CustomizationFormText = "Dodatkowe opcje";
            this.layoutControlGroupOpcjeDodatkowe.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.layoutControlItem21,
            this.layoutControlItem22,
            this.layoutControlItem24,
            this.layoutControlItem27});
            this.layoutControlGroupOpcjeDodatkowe.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupOpcjeDodatkowe.Name = "layoutControlGroup2";
            this.layoutControlGroupOpcjeDodatkowe.Size = new System.Drawing.Size(412, 900);
            this.layoutControlGroupOpcjeDodatkowe.Text = "Dodatkowe opcje";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = "Sprzedaż";
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem20,
            this.layoutControlItem19,
            this.layoutControlItem7});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(412, 152);
            this.layoutControlGroup3.Text = "Sprzedaż";
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.buttonWyliczSprzedaz;
            this.layoutControlItem20.CustomizationFormText = "layoutControlItem20";
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 60);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(388, 36);
            this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.dateSprzedazyDo;
            this.layoutControlItem19.CustomizationFormText = "Data do";
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(388, 30);
            this.layoutControlItem19.Text = "Data do";
            this.layoutControlItem19.TextSize = new System.Drawing.Size(147, 19);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.dateSprzedazyOd;
            this.layoutControlItem7.CustomizationFormText = "Data od";
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(388, 30);
            this.layoutControlItem7.Text = "Data od";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(147, 19);
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.buttonSprawdzStanyDlaPlanu;
            this.layoutControlItem21.CustomizationFormText = "layoutControlItem21";
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 152);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(412, 36);
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.buttonPrzeanalizujZapotrzebowanie;
            this.layoutControlItem22.CustomizationFormText = "layoutControlItem22";
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 188);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Size = new System.Drawing.Size(412, 36);
            this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem22.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.groupControlIloscDlaZkJakoSkladnik;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 224);
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.Size = new System.Drawing.Size(412, 370);
            this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem24.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.groupControlDodawaniaZeZlecen;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 594);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(412, 306);
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlGroupAnalizy
            // 
            this.layoutControlGroupAnalizy.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem7,
            this.layoutControlGroupAnalizaZuzycia});
            this.layoutControlGroupAnalizy.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupAnalizy.Name = "layoutControlGroupAnalizy";
            this.layoutControlGroupAnalizy.Size = new System.Drawing.Size(412, 900);
            this.layoutControlGroupAnalizy.Text = "Analizy";
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 200);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(412, 700);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupAnalizaZuzycia
            // 
            this.layoutControlGroupAnalizaZuzycia.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemIloscMiesiecy,
            this.layoutControlItem51,
            this.layoutControlItemProcentZuzycia});
            this.layoutControlGroupAnalizaZuzycia.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupAnalizaZuzycia.Name = "layoutControlGroupAnalizaZuzycia";
            this.layoutControlGroupAnalizaZuzycia.Size = new System.Drawing.Size(412, 200);
            this.layoutControlGroupAnalizaZuzycia.Text = "Analiza zużycia";
            // 
            // layoutControlItemIloscMiesiecy
            // 
            this.layoutControlItemIloscMiesiecy.Control = this.spinEditZuzycieIloscMiesiecy;
            this.layoutControlItemIloscMiesiecy.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemIloscMiesiecy.Name = "layoutControlItemIloscMiesiecy";
            this.layoutControlItemIloscMiesiecy.Size = new System.Drawing.Size(388, 54);
            this.layoutControlItemIloscMiesiecy.Text = "Ilość miesięcy :";
            this.layoutControlItemIloscMiesiecy.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemIloscMiesiecy.TextSize = new System.Drawing.Size(147, 19);
            // 
            // layoutControlItem51
            // 
            this.layoutControlItem51.Control = this.simpleButtonWyliczZuzycie;
            this.layoutControlItem51.Location = new System.Drawing.Point(0, 108);
            this.layoutControlItem51.Name = "layoutControlItem51";
            this.layoutControlItem51.Size = new System.Drawing.Size(388, 36);
            this.layoutControlItem51.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem51.TextVisible = false;
            // 
            // layoutControlItemProcentZuzycia
            // 
            this.layoutControlItemProcentZuzycia.Control = this.spinEditZuzycieProcentZuzycia;
            this.layoutControlItemProcentZuzycia.Location = new System.Drawing.Point(0, 54);
            this.layoutControlItemProcentZuzycia.Name = "layoutControlItemProcentZuzycia";
            this.layoutControlItemProcentZuzycia.Size = new System.Drawing.Size(388, 54);
            this.layoutControlItemProcentZuzycia.Text = "Procent zużycia (%):";
            this.layoutControlItemProcentZuzycia.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemProcentZuzycia.TextSize = new System.Drawing.Size(147, 19);
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.cmdEksportDoBazy;
            this.layoutControlItem31.Location = new System.Drawing.Point(1456, 993);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Size = new System.Drawing.Size(208, 36);
            this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem31.TextVisible = false;
            // 
            // tabbedControlGroupGridy
            // 
            this.tabbedControlGroupGridy.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroupGridy.Name = "tabbedControlGroupGridy";
            this.tabbedControlGroupGridy.SelectedTabPage = this.item0;
            this.tabbedControlGroupGridy.Size = new System.Drawing.Size(1456, 1101);
            this.tabbedControlGroupGridy.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.item0,
            this.layoutControlGroup2});
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem35,
            this.emptySpaceItem5,
            this.emptySpaceItem4,
            this.layoutControlItem37,
            this.emptySpaceItem6,
            this.layoutControlItem38,
            this.layoutControlItem39,
            this.layoutControlItem40,
            this.layoutControlItem47,
            this.layoutControlItem48,
            this.layoutControlItem49,
            this.layoutControlItem50,
            this.layoutControlItem36});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "item1";
            this.layoutControlGroup2.Size = new System.Drawing.Size(1432, 1044);
            this.layoutControlGroup2.Text = "Zapotrzebowanie";
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.gridWynik;
            this.layoutControlItem35.Location = new System.Drawing.Point(0, 78);
            this.layoutControlItem35.Name = "layoutControlItem35";
            this.layoutControlItem35.Size = new System.Drawing.Size(1432, 877);
            this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem35.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 991);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(846, 53);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(0, 94);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(15, 64);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(555, 78);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem37
            // 
            this.layoutControlItem37.Control = this.ctFindWynik;
            this.layoutControlItem37.Location = new System.Drawing.Point(555, 0);
            this.layoutControlItem37.MaxSize = new System.Drawing.Size(80, 80);
            this.layoutControlItem37.MinSize = new System.Drawing.Size(60, 60);
            this.layoutControlItem37.Name = "layoutControlItem37";
            this.layoutControlItem37.Size = new System.Drawing.Size(80, 78);
            this.layoutControlItem37.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem37.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(845, 955);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(237, 36);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem38
            // 
            this.layoutControlItem38.Control = this.checkTylkoBraki;
            this.layoutControlItem38.Location = new System.Drawing.Point(0, 955);
            this.layoutControlItem38.Name = "layoutControlItem38";
            this.layoutControlItem38.Size = new System.Drawing.Size(225, 36);
            this.layoutControlItem38.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem38.TextVisible = false;
            // 
            // layoutControlItem39
            // 
            this.layoutControlItem39.Control = this.checTylkoNZb;
            this.layoutControlItem39.Location = new System.Drawing.Point(225, 955);
            this.layoutControlItem39.Name = "layoutControlItem39";
            this.layoutControlItem39.Size = new System.Drawing.Size(278, 36);
            this.layoutControlItem39.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem39.TextVisible = false;
            // 
            // layoutControlItem40
            // 
            this.layoutControlItem40.Control = this.checTylkoNZbStMin;
            this.layoutControlItem40.Location = new System.Drawing.Point(503, 955);
            this.layoutControlItem40.Name = "layoutControlItem40";
            this.layoutControlItem40.Size = new System.Drawing.Size(342, 36);
            this.layoutControlItem40.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem40.TextVisible = false;
            // 
            // layoutControlItem47
            // 
            this.layoutControlItem47.Control = this.cmdZamowienia;
            this.layoutControlItem47.Location = new System.Drawing.Point(1082, 955);
            this.layoutControlItem47.Name = "layoutControlItem47";
            this.layoutControlItem47.Size = new System.Drawing.Size(163, 36);
            this.layoutControlItem47.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem47.TextVisible = false;
            // 
            // layoutControlItem48
            // 
            this.layoutControlItem48.Control = this.cmdZaopatrzenie;
            this.layoutControlItem48.Location = new System.Drawing.Point(1245, 955);
            this.layoutControlItem48.Name = "layoutControlItem48";
            this.layoutControlItem48.Size = new System.Drawing.Size(187, 36);
            this.layoutControlItem48.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem48.TextVisible = false;
            // 
            // layoutControlItem49
            // 
            this.layoutControlItem49.Control = this.cmdWyswietlSymulacje;
            this.layoutControlItem49.Location = new System.Drawing.Point(846, 991);
            this.layoutControlItem49.Name = "layoutControlItem49";
            this.layoutControlItem49.Size = new System.Drawing.Size(236, 53);
            this.layoutControlItem49.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem49.TextVisible = false;
            // 
            // layoutControlItem50
            // 
            this.layoutControlItem50.Control = this.radioGroupZaopatrzenie;
            this.layoutControlItem50.Location = new System.Drawing.Point(1082, 991);
            this.layoutControlItem50.Name = "layoutControlItem50";
            this.layoutControlItem50.Size = new System.Drawing.Size(350, 53);
            this.layoutControlItem50.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem50.TextVisible = false;
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.formLayWynik;
            this.layoutControlItem36.Location = new System.Drawing.Point(635, 0);
            this.layoutControlItem36.MaxSize = new System.Drawing.Size(800, 80);
            this.layoutControlItem36.MinSize = new System.Drawing.Size(300, 60);
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.Size = new System.Drawing.Size(797, 78);
            this.layoutControlItem36.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem36.TextVisible = false;
            // 
            // item0
            // 
            this.item0.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem32,
            this.layoutControlItem34,
            this.emptySpaceItem3,
            this.layoutControlItemPlany,
            this.layoutControlItem41,
            this.layoutControlItem42,
            this.layoutControlItem43,
            this.layoutControlItem44,
            this.layoutControlItem45,
            this.layoutControlItem46,
            this.emptySpaceItem2,
            this.layoutControlItem33});
            this.item0.Location = new System.Drawing.Point(0, 0);
            this.item0.Name = "item0";
            this.item0.Size = new System.Drawing.Size(1432, 1044);
            this.item0.Text = "Lista produktów";
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.gridProd;
            this.layoutControlItem32.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Size = new System.Drawing.Size(1432, 928);
            this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem32.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.ctFindProd;
            this.layoutControlItem34.Location = new System.Drawing.Point(552, 0);
            this.layoutControlItem34.MaxSize = new System.Drawing.Size(80, 80);
            this.layoutControlItem34.MinSize = new System.Drawing.Size(60, 60);
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.Size = new System.Drawing.Size(80, 80);
            this.layoutControlItem34.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem34.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 86);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(104, 64);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(552, 80);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemPlany
            // 
            this.layoutControlItemPlany.Control = this.lookUpPlan;
            this.layoutControlItemPlany.Location = new System.Drawing.Point(0, 1008);
            this.layoutControlItemPlany.Name = "layoutControlItemPlany";
            this.layoutControlItemPlany.Size = new System.Drawing.Size(488, 36);
            this.layoutControlItemPlany.Text = "Plany :";
            this.layoutControlItemPlany.TextSize = new System.Drawing.Size(147, 19);
            // 
            // layoutControlItem41
            // 
            this.layoutControlItem41.Control = this.cmdPlanZapisz;
            this.layoutControlItem41.Location = new System.Drawing.Point(488, 1008);
            this.layoutControlItem41.Name = "layoutControlItem41";
            this.layoutControlItem41.Size = new System.Drawing.Size(176, 36);
            this.layoutControlItem41.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem41.TextVisible = false;
            // 
            // layoutControlItem42
            // 
            this.layoutControlItem42.Control = this.cmdPlanUsun;
            this.layoutControlItem42.Location = new System.Drawing.Point(664, 1008);
            this.layoutControlItem42.Name = "layoutControlItem42";
            this.layoutControlItem42.Size = new System.Drawing.Size(190, 36);
            this.layoutControlItem42.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem42.TextVisible = false;
            // 
            // layoutControlItem43
            // 
            this.layoutControlItem43.Control = this.cmdAdd;
            this.layoutControlItem43.Location = new System.Drawing.Point(920, 1008);
            this.layoutControlItem43.Name = "layoutControlItem43";
            this.layoutControlItem43.Size = new System.Drawing.Size(135, 36);
            this.layoutControlItem43.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem43.TextVisible = false;
            // 
            // layoutControlItem44
            // 
            this.layoutControlItem44.Control = this.cmdDodajZZamowien;
            this.layoutControlItem44.Location = new System.Drawing.Point(1055, 1008);
            this.layoutControlItem44.Name = "layoutControlItem44";
            this.layoutControlItem44.Size = new System.Drawing.Size(156, 36);
            this.layoutControlItem44.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem44.TextVisible = false;
            // 
            // layoutControlItem45
            // 
            this.layoutControlItem45.Control = this.cmdEdit;
            this.layoutControlItem45.Location = new System.Drawing.Point(1211, 1008);
            this.layoutControlItem45.Name = "layoutControlItem45";
            this.layoutControlItem45.Size = new System.Drawing.Size(77, 36);
            this.layoutControlItem45.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem45.TextVisible = false;
            // 
            // layoutControlItem46
            // 
            this.layoutControlItem46.Control = this.cmdDel;
            this.layoutControlItem46.Location = new System.Drawing.Point(1288, 1008);
            this.layoutControlItem46.Name = "layoutControlItem46";
            this.layoutControlItem46.Size = new System.Drawing.Size(144, 36);
            this.layoutControlItem46.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem46.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(854, 1008);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(66, 36);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem33
            // 
            this.layoutControlItem33.Control = this.formLayProd;
            this.layoutControlItem33.Location = new System.Drawing.Point(632, 0);
            this.layoutControlItem33.MaxSize = new System.Drawing.Size(800, 80);
            this.layoutControlItem33.MinSize = new System.Drawing.Size(300, 60);
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.Size = new System.Drawing.Size(800, 80);
            this.layoutControlItem33.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem33.TextVisible = false;
            // 
            // saveFileExcel
            // 
            this.saveFileExcel.DefaultExt = "XLSX";
            this.saveFileExcel.FileName = "Braki";
            this.saveFileExcel.Filter = "Excel (*.XLSX)|*.XLSX";
            this.saveFileExcel.Title = "Wskaż plik do eksportu";
            // 
            // xpView1
            // 
            this.xpView1.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpView1_ResolveSession);
            // 
            // dsBraki
            // 
            dsBraki.DataSetName = "DsSkladniki";
            dsBraki.Locale = new System.Globalization.CultureInfo("en-US");

            dsBraki.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // Prognoza
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1912, 1121);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MinimizeBox = false;
            this.Name = "Prognoza";
            this.Text = "Prognoza";
            this.Activated += new System.EventHandler(this.Prognoza_Activated);
            this.Load += new System.EventHandler(this.Prognoza_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Prognoza_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupZaopatrzenie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpPlan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.collPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZbStMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoBraki.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlDodawaniaZeZlecen)).EndInit();
            this.groupControlDodawaniaZeZlecen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
            this.layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZLDo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZLDo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZLOd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZLOd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWynik)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridWynik)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvWynik)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWynik)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlIloscDlaZkJakoSkladnik)).EndInit();
            this.groupControlIloscDlaZkJakoSkladnik.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZKDo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZKDo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZKOd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditZKOd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(this.dateSprzedazyDo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateSprzedazyDo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateSprzedazyOd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateSprzedazyOd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLiczycStanyNaDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGenerujDlaWybranych.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDataPlanu.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDataPlanu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBilansMag)).EndInit();
            this.groupBilansMag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).EndInit();
            this.layoutControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBilansMag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem52)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzeliczacZleceniaNiezbilansowan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyBilansEuwp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyBilansStMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyBilansZlecMag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditZamowienia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyBilansStan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyStanyWyrobow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditZuzycieIloscMiesiecy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditZuzycieProcentZuzycia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroupDodatkoweOpcje)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOpcjePodstawowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOpcjeDodatkowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnalizy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnalizaZuzycia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIloscMiesiecy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemProcentZuzycia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroupGridy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPlany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xpView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dsBraki)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
