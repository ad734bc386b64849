/*
 * Builds the order-list form's controls: an XPO collection of XpoZlecenia, with loading switched
 * off, feeds a banded grid whose columns, default sort and event handlers are set here, beside
 * buttons, layout items and a timer. Setup then continues in InitializeComponentPart2 through
 * InitializeComponentPart7, called in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Alrizo.Baza.Tabele;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraReports.UI;
using Alrizo.UI;
using System.Drawing.Drawing2D;
using DevExpress.XtraPrinting;
using System.Xml.Serialization;
using MathNet.Numerics.LinearAlgebra.Solvers;
using DevExpress.XtraBars;

namespace Alrizo
{
    /// <summary>
    /// Okno odpowiadające za przeglądanie i edycję zleceń
    /// </summary>
    public partial class Zlecenia : XtraForm
    {
        /// <summary>
        /// Every control is created first, then put into BeginInit and SuspendLayout before any
        /// property is set, so that data binding, column lists and layout settings are applied
        /// together as one batch.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Zlecenia));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Alrizo.GUI.Forms.WaitForm1), true, true);
            this.xpCollectionZlecenia = new DevExpress.Xpo.XPCollection(this.components);
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.AdvBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colNumer = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colTypZlecenia = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKodMebla = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOpisProduktu = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKodOdbiorcy = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDataPrzyjecia = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDataWysylki = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIlosc = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Uwagi = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial6 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial7 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial8 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial9 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial10 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial11 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial12 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial13 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial14 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial15 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial16 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial17 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial18 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial19 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial20 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial21 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial22 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial23 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial24 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial25 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial26 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial27 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial28 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial29 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial30 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial31 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial32 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial33 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial34 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial41 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial35 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial36 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial37 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial38 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial39 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial40 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial42 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial43 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial44 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial45 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial46 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial47 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial48 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial49 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial50 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial51 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial52 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial53 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial54 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial55 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial56 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial57 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial58 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial59 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial60 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial61 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial62 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial63 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial64 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial65 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial66 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial67 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial68 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial69 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial70 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial71 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial72 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial73 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial74 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial75 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial76 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial77 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial78 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial79 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzial80 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colGrupaCenowaOpis = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProduktGlownyProduktNazwa = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProduktGlownyNazwaWariantu = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOid = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colNr = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colRok = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoziom = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKartaLimitowaData = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKartaLimitowaTyp = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKartaLimitowaMM = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStatus = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colJm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStatKl = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStatW = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStatZ = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProduktGlownyProduktKod = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIloscPlan = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSposobRealizacji = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKodProduktuNazwa = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKodProduktuSymbol = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWydzialZaopatrzenia = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKosztyNadzwyczajneRzeczywiste = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKosztyNadzwyczajnePlanowane = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colNumerZamowienia = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colRezerwDok = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colGrupaCenowaSymbol = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colZlecenieGlowneDataWyliczona = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colZlecenieGlowneIloscWykonana = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colZlecenieGlowneDataZakonczenia = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDoTerminu = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colNotatkaProduktu = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIloscDoZrobienia = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn6 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWielkoscPartii = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSymbolUDostawcyProduktuGlownego = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColGrupaTowarow = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColNazwaOdbiorcy = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.unboundColTydzienPlanowanegoRozpoczeciaZlecenia = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.unboundColTydzienPlanowanegoZakonczeniaZlecenia = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB6 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB7 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB8 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB9 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweB10 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweI1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweI2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweI3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweI4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPoleDodatkoweI5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFlaga1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFlaga2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFlaga3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFlaga4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFlaga5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colKomentarze = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.bandedGridColumnPracownikKod = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumnPracownik = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumnIloscWOdlozonychRaportach = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn7 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn8 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn9 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn10 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumnZlecenieGlowne_DataRozpoczeciaWyliczona = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumnZlecenieGlowne_DataZakonczeniaWyliczona = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDodatkowyOpis = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumnStatusRozchoduSkladnikow = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();

            this.toolTipControllerDlaGrida = new DevExpress.Utils.ToolTipController(this.components);

            this.checkEditZakonczone = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.cmdFind = new Alrizo.Baza.Controls.CtFind();
            this.cmdExit = new DevExpress.XtraEditors.SimpleButton();
            this.labelSortowanie = new DevExpress.XtraEditors.LabelControl();
            this.buttonabc = new System.Windows.Forms.Button();
            this.simpleButtonMaterialy = new DevExpress.XtraEditors.SimpleButton();
            this.buttonBlyskawica = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonPodglad = new DevExpress.XtraEditors.SimpleButton();
            this.cmdAdd = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonOdswiez = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEdit = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonKopiuj = new DevExpress.XtraEditors.SimpleButton();
            this.cmdDel = new DevExpress.XtraEditors.SimpleButton();
            this.rgWyborListy = new DevExpress.XtraEditors.RadioGroup();
            this.checkEditOdswiezajZlecenia = new DevExpress.XtraEditors.CheckEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.xpCollectionWydzialy = new DevExpress.Xpo.XPCollection(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionZlecenia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdvBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditZakonczone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgWyborListy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditOdswiezajZlecenia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionWydzialy)).BeginInit();
            this.SuspendLayout();
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // xpCollectionZlecenia
            // 
            this.xpCollectionZlecenia.DisplayableProperties = resources.GetString("xpCollectionZlecenia.DisplayableProperties");
            this.xpCollectionZlecenia.LoadingEnabled = false;
            this.xpCollectionZlecenia.ObjectType = typeof(Alrizo.Baza.Tabele.XpoZlecenia);
            this.xpCollectionZlecenia.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollection_ResolveSession);
            // 
            // gridControl1
            // 
            this.gridControl1.AccessibleDescription = "Tabela zleceń";
            this.gridControl1.AccessibleName = "Tabela zleceń";
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.DataSource = this.xpCollectionZlecenia;
            gridLevelNode1.RelationName = "KodProduktu";
            gridLevelNode2.RelationName = "GrupaCenowa";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2});
            this.gridControl1.Location = new System.Drawing.Point(12, 12);
            this.gridControl1.MainView = this.AdvBandedGridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
            this.gridControl1.Size = new System.Drawing.Size(946, 397);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ToolTipController = this.toolTipControllerDlaGrida;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.AdvBandedGridView1});
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            this.gridControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseDown);
            // 
            // AdvBandedGridView1
            // 
            this.AdvBandedGridView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.Goldenrod;
            this.AdvBandedGridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.AdvBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.AdvBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colOid,
            this.colNr,
            this.colRok,
            this.colNumer,
            this.colTypZlecenia,
            this.colKodMebla,
            this.colOpisProduktu,
            this.colPoziom,
            this.colKodOdbiorcy,
            this.colDataPrzyjecia,
            this.colDataWysylki,
            this.colIlosc,
            this.Uwagi,
            this.colWydzial1,
            this.colWydzial2,
            this.colWydzial3,
            this.colWydzial4,
            this.colWydzial5,
            this.colWydzial6,
            this.colWydzial7,
            this.colWydzial8,
            this.colWydzial9,
            this.colWydzial10,
            this.colWydzial11,
            this.colWydzial12,
            this.colWydzial13,
            this.colWydzial14,
            this.colWydzial15,
            this.colWydzial16,
            this.colWydzial17,
            this.colWydzial18,
            this.colWydzial19,
            this.colWydzial20,
            this.colWydzial21,
            this.colWydzial22,
            this.colWydzial23,
            this.colWydzial24,
            this.colWydzial25,
            this.colWydzial26,
            this.colWydzial27,
            this.colWydzial28,
            this.colWydzial29,
            this.colWydzial30,
            this.colWydzial31,
            this.colWydzial32,
            this.colWydzial33,
            this.colWydzial34,
            this.colWydzial35,
            this.colWydzial36,
            this.colWydzial37,
            this.colWydzial38,
            this.colWydzial39,
            this.colWydzial40,
            this.colKartaLimitowaData,
            this.colKartaLimitowaTyp,
            this.colKartaLimitowaMM,
            this.colStatus,
            this.colJm,
            this.colStatKl,
            this.colStatW,
            this.colStatZ,
            this.colProduktGlownyProduktNazwa,
            this.colProduktGlownyProduktKod,
            this.colProduktGlownyNazwaWariantu,
            this.colIloscPlan,
            this.colSposobRealizacji,
            this.colKodProduktuNazwa,
            this.colKodProduktuSymbol,
            this.colWydzialZaopatrzenia,
            this.colKosztyNadzwyczajneRzeczywiste,
            this.colKosztyNadzwyczajnePlanowane,
            this.colNumerZamowienia,
            this.colRezerwDok,
            this.colGrupaCenowaSymbol,
            this.colGrupaCenowaOpis,
            this.colZlecenieGlowneDataWyliczona,
            this.colZlecenieGlowneIloscWykonana,
            this.colWydzial41,
            this.colWydzial42,
            this.colWydzial43,
            this.colWydzial44,
            this.colWydzial45,
            this.colWydzial46,
            this.colWydzial47,
            this.colWydzial48,
            this.colWydzial49,
            this.colWydzial50,
            this.colWydzial51,
            this.colWydzial52,
            this.colWydzial53,
            this.colWydzial54,
            this.colWydzial55,
            this.colWydzial56,
            this.colWydzial57,
            this.colWydzial58,
            this.colWydzial59,
            this.colWydzial60,
            this.colWydzial61,
            this.colWydzial62,
            this.colWydzial63,
            this.colWydzial64,
            this.colWydzial65,
            this.colWydzial66,
            this.colWydzial67,
            this.colWydzial68,
            this.colWydzial69,
            this.colWydzial70,
            this.colWydzial71,
            this.colWydzial72,
            this.colZlecenieGlowneDataZakonczenia,
            this.colWydzial73,
            this.colWydzial74,
            this.colWydzial75,
            this.colWydzial76,
            this.colWydzial77,
            this.colWydzial78,
            this.colWydzial79,
            this.colWydzial80,
            this.colDoTerminu,
            this.bandedGridColumn1,
            this.bandedGridColumn2,
            this.bandedGridColumn3,
            this.colNotatkaProduktu,
            this.colIloscDoZrobienia,
            this.bandedGridColumn4,
            this.bandedGridColumn5,
            this.bandedGridColumn6,
            this.colWielkoscPartii,
            this.colSymbolUDostawcyProduktuGlownego,
            this.gridColGrupaTowarow,
            this.gridColNazwaOdbiorcy,
            this.unboundColTydzienPlanowanegoRozpoczeciaZlecenia,
            this.unboundColTydzienPlanowanegoZakonczeniaZlecenia,
            this.colPoleDodatkoweB1,
            this.colPoleDodatkoweB2,
            this.colPoleDodatkoweB3,
            this.colPoleDodatkoweB4,
            this.colPoleDodatkoweB5,
            this.colPoleDodatkoweB6,
            this.colPoleDodatkoweB7,
            this.colPoleDodatkoweB8,
            this.colPoleDodatkoweB9,
            this.colPoleDodatkoweB10,
            this.colPoleDodatkoweI1,
            this.colPoleDodatkoweI2,
            this.colPoleDodatkoweI3,
            this.colPoleDodatkoweI4,
            this.colPoleDodatkoweI5,
            this.colFlaga1,
            this.colFlaga2,
            this.colFlaga3,
            this.colFlaga4,
            this.colFlaga5,
            this.colKomentarze,
            this.bandedGridColumnPracownikKod,
            this.bandedGridColumnPracownik,
            this.bandedGridColumnIloscWOdlozonychRaportach,
            this.bandedGridColumn7,
            this.bandedGridColumn8,
            this.bandedGridColumn9,
            this.bandedGridColumn10,
            this.bandedGridColumnZlecenieGlowne_DataRozpoczeciaWyliczona,
            this.bandedGridColumnZlecenieGlowne_DataZakonczeniaWyliczona,
            this.colDodatkowyOpis,
            this.bandedGridColumnStatusRozchoduSkladnikow});
            this.AdvBandedGridView1.GridControl = this.gridControl1;
            this.AdvBandedGridView1.GroupPanelText = "Przeciągnij tu kolumny, po których chcesz grupować.";
            this.AdvBandedGridView1.Name = "AdvBandedGridView1";
            this.AdvBandedGridView1.OptionsBehavior.AllowIncrementalSearch = true;
            this.AdvBandedGridView1.OptionsBehavior.FocusLeaveOnTab = true;
            this.AdvBandedGridView1.OptionsDetail.AllowZoomDetail = false;
            this.AdvBandedGridView1.OptionsDetail.EnableMasterViewMode = false;
            this.AdvBandedGridView1.OptionsDetail.SmartDetailExpand = false;
            this.AdvBandedGridView1.OptionsLayout.Columns.RemoveOldColumns = false;
            this.AdvBandedGridView1.OptionsLayout.Columns.StoreAppearance = true;
            this.AdvBandedGridView1.OptionsLayout.StoreAppearance = true;
            this.AdvBandedGridView1.OptionsLayout.StoreFormatRules = true;
            this.AdvBandedGridView1.OptionsMenu.ShowConditionalFormattingItem = true;
            this.AdvBandedGridView1.OptionsMenu.ShowFooterItem = true;
            this.AdvBandedGridView1.OptionsMenu.ShowGroupSummaryEditorItem = true;
            this.AdvBandedGridView1.OptionsSelection.MultiSelect = true;
            this.AdvBandedGridView1.OptionsView.ShowAutoFilterRow = true;
            this.AdvBandedGridView1.OptionsView.ShowBands = false;
            this.AdvBandedGridView1.OptionsView.ShowIndicator = false;
            this.AdvBandedGridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTypZlecenia, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colOid, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.AdvBandedGridView1.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.AdvBandedGridView1_CustomDrawColumnHeader);
            this.AdvBandedGridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.AdvBandedGridView1_CustomDrawCell);
            this.AdvBandedGridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.AdvBandedGridView1_RowCellStyle);
            this.AdvBandedGridView1.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.AdvBandedGridView1_ShowGridMenu);
            this.AdvBandedGridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.AdvBandedGridView1_PopupMenuShowing);
            this.AdvBandedGridView1.ShowCustomizationForm += new System.EventHandler(this.AdvBandedGridView1_ShowCustomizationForm);
            this.AdvBandedGridView1.EndSorting += new System.EventHandler(this.AdvBandedGridView1_EndSorting);
            this.AdvBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.AdvBandedGridView1_FocusedRowChanged);
            this.AdvBandedGridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.AdvBandedGridView1_CustomUnboundColumnData);
            this.AdvBandedGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AdvBandedGridView1_KeyUp);
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "Zamowienia";
            this.gridBand1.Columns.Add(this.colNumer);
            this.gridBand1.Columns.Add(this.colTypZlecenia);
            this.gridBand1.Columns.Add(this.colKodMebla);
            this.gridBand1.Columns.Add(this.colOpisProduktu);
            this.gridBand1.Columns.Add(this.colKodOdbiorcy);
            this.gridBand1.Columns.Add(this.colDataPrzyjecia);
            this.gridBand1.Columns.Add(this.colDataWysylki);
            this.gridBand1.Columns.Add(this.colIlosc);
            this.gridBand1.Columns.Add(this.Uwagi);
            this.gridBand1.Columns.Add(this.colWydzial1);
            this.gridBand1.Columns.Add(this.colWydzial2);
            this.gridBand1.Columns.Add(this.colWydzial3);
            this.gridBand1.Columns.Add(this.colWydzial4);
            this.gridBand1.Columns.Add(this.colWydzial5);
            this.gridBand1.Columns.Add(this.colWydzial6);
            this.gridBand1.Columns.Add(this.colWydzial7);
            this.gridBand1.Columns.Add(this.colWydzial8);
            this.gridBand1.Columns.Add(this.colWydzial9);
            this.gridBand1.Columns.Add(this.colWydzial10);
            this.gridBand1.Columns.Add(this.colWydzial11);
            this.gridBand1.Columns.Add(this.colWydzial12);
            this.gridBand1.Columns.Add(this.colWydzial13);
            this.gridBand1.Columns.Add(this.colWydzial14);
            this.gridBand1.Columns.Add(this.colWydzial15);
            this.gridBand1.Columns.Add(this.colWydzial16);
            this.gridBand1.Columns.Add(this.colWydzial17);
            this.gridBand1.Columns.Add(this.colWydzial18);
            this.gridBand1.Columns.Add(this.colWydzial19);
            this.gridBand1.Columns.Add(this.colWydzial20);
            this.gridBand1.Columns.Add(this.colWydzial21);
            this.gridBand1.Columns.Add(this.colWydzial22);
            this.gridBand1.Columns.Add(this.colWydzial23);
            this.gridBand1.Columns.Add(this.colWydzial24);
            this.gridBand1.Columns.Add(this.colWydzial25);
            this.gridBand1.Columns.Add(this.colWydzial26);
            this.gridBand1.Columns.Add(this.colWydzial27);
            this.gridBand1.Columns.Add(this.colWydzial28);
            this.gridBand1.Columns.Add(this.colWydzial29);
            this.gridBand1.Columns.Add(this.colWydzial30);
            this.gridBand1.Columns.Add(this.colWydzial31);
            this.gridBand1.Columns.Add(this.colWydzial32);
            this.gridBand1.Columns.Add(this.colWydzial33);
            this.gridBand1.Columns.Add(this.colWydzial34);
            this.gridBand1.Columns.Add(this.colWydzial41);
            this.gridBand1.Columns.Add(this.colWydzial35);
            this.gridBand1.Columns.Add(this.colWydzial36);
            this.gridBand1.Columns.Add(this.colWydzial37);
            this.gridBand1.Columns.Add(this.colWydzial38);
            this.gridBand1.Columns.Add(this.colWydzial39);
            this.gridBand1.Columns.Add(this.colWydzial40);
            this.gridBand1.Columns.Add(this.colWydzial42);
            this.gridBand1.Columns.Add(this.colWydzial43);
            this.gridBand1.Columns.Add(this.colWydzial44);
            this.gridBand1.Columns.Add(this.colWydzial45);
            this.gridBand1.Columns.Add(this.colWydzial46);
            this.gridBand1.Columns.Add(this.colWydzial47);
            this.gridBand1.Columns.Add(this.colWydzial48);
            this.gridBand1.Columns.Add(this.colWydzial49);
            this.gridBand1.Columns.Add(this.colWydzial50);
            this.gridBand1.Columns.Add(this.colWydzial51);
            this.gridBand1.Columns.Add(this.colWydzial52);
            this.gridBand1.Columns.Add(this.colWydzial53);
            this.gridBand1.Columns.Add(this.colWydzial54);
            this.gridBand1.Columns.Add(this.colWydzial55);
            this.gridBand1.Columns.Add(this.colWydzial56);
            this.gridBand1.Columns.Add(this.colWydzial57);
            this.gridBand1.Columns.Add(this.colWydzial58);
            this.gridBand1.Columns.Add(this.colWydzial59);
            this.gridBand1.Columns.Add(this.colWydzial60);
            this.gridBand1.Columns.Add(this.colWydzial61);
            this.gridBand1.Columns.Add(this.colWydzial62);
            this.gridBand1.Columns.Add(this.colWydzial63);
            this.gridBand1.Columns.Add(this.colWydzial64);
            this.gridBand1.Columns.Add(this.colWydzial65);
            this.gridBand1.Columns.Add(this.colWydzial66);
            this.gridBand1.Columns.Add(this.colWydzial67);
            this.gridBand1.Columns.Add(this.colWydzial68);
            this.gridBand1.Columns.Add(this.colWydzial69);
            this.gridBand1.Columns.Add(this.colWydzial70);
            this.gridBand1.Columns.Add(this.colWydzial71);
            this.gridBand1.Columns.Add(this.colWydzial72);
            this.gridBand1.Columns.Add(this.colWydzial73);
            this.gridBand1.Columns.Add(this.colWydzial74);
            this.gridBand1.Columns.Add(this.colWydzial75);
            this.gridBand1.Columns.Add(this.colWydzial76);
            this.gridBand1.Columns.Add(this.colWydzial77);
            this.gridBand1.Columns.Add(this.colWydzial78);
            this.gridBand1.Columns.Add(this.colWydzial79);
            this.gridBand1.Columns.Add(this.colWydzial80);
            this.gridBand1.Columns.Add(this.colGrupaCenowaOpis);
            this.gridBand1.Columns.Add(this.colProduktGlownyProduktNazwa);
            this.gridBand1.Columns.Add(this.colProduktGlownyNazwaWariantu);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 4147;
            // 
            // colNumer
            // 
            this.colNumer.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colNumer.AppearanceCell.Options.UseFont = true;
            this.colNumer.AppearanceCell.Options.UseTextOptions = true;
            this.colNumer.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colNumer.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colNumer.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colNumer.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colNumer.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colNumer.AppearanceHeader.Options.UseBackColor = true;
            this.colNumer.AppearanceHeader.Options.UseFont = true;
            this.colNumer.AppearanceHeader.Options.UseForeColor = true;
            this.colNumer.AppearanceHeader.Options.UseTextOptions = true;
            this.colNumer.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colNumer.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colNumer.Caption = "Numer";
            this.colNumer.FieldName = "Numer";
            this.colNumer.Name = "colNumer";
            this.colNumer.OptionsColumn.AllowEdit = false;
            this.colNumer.OptionsColumn.ReadOnly = true;
            this.colNumer.Visible = true;
            this.colNumer.Width = 147;
            // 
            // colTypZlecenia
            // 
            this.colTypZlecenia.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colTypZlecenia.AppearanceCell.Options.UseFont = true;
            this.colTypZlecenia.AppearanceCell.Options.UseTextOptions = true;
            this.colTypZlecenia.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colTypZlecenia.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colTypZlecenia.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colTypZlecenia.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colTypZlecenia.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colTypZlecenia.AppearanceHeader.Options.UseBackColor = true;
            this.colTypZlecenia.AppearanceHeader.Options.UseFont = true;
            this.colTypZlecenia.AppearanceHeader.Options.UseForeColor = true;
            this.colTypZlecenia.AppearanceHeader.Options.UseTextOptions = true;
            this.colTypZlecenia.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colTypZlecenia.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colTypZlecenia.Caption = "Typ";
            this.colTypZlecenia.FieldName = "TypZlecenia";
            this.colTypZlecenia.Name = "colTypZlecenia";
            this.colTypZlecenia.OptionsColumn.AllowEdit = false;
            this.colTypZlecenia.OptionsColumn.ReadOnly = true;
            this.colTypZlecenia.Width = 54;
            // 
            // colKodMebla
            // 
            this.colKodMebla.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colKodMebla.AppearanceCell.Options.UseFont = true;
            this.colKodMebla.AppearanceCell.Options.UseTextOptions = true;
            this.colKodMebla.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colKodMebla.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colKodMebla.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colKodMebla.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colKodMebla.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colKodMebla.AppearanceHeader.Options.UseBackColor = true;
            this.colKodMebla.AppearanceHeader.Options.UseFont = true;
            this.colKodMebla.AppearanceHeader.Options.UseForeColor = true;
            this.colKodMebla.AppearanceHeader.Options.UseTextOptions = true;
            this.colKodMebla.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colKodMebla.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colKodMebla.Caption = "Grupa prod.";
            this.colKodMebla.FieldName = "KodProduktu_Symbol";
            this.colKodMebla.Name = "colKodMebla";
            this.colKodMebla.OptionsColumn.AllowEdit = false;
            this.colKodMebla.OptionsColumn.ReadOnly = true;
            this.colKodMebla.Width = 100;
            // 
            // colOpisProduktu
            // 
            this.colOpisProduktu.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colOpisProduktu.AppearanceCell.Options.UseFont = true;
            this.colOpisProduktu.AppearanceCell.Options.UseTextOptions = true;
            this.colOpisProduktu.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colOpisProduktu.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colOpisProduktu.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colOpisProduktu.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colOpisProduktu.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colOpisProduktu.AppearanceHeader.Options.UseBackColor = true;
            this.colOpisProduktu.AppearanceHeader.Options.UseFont = true;
            this.colOpisProduktu.AppearanceHeader.Options.UseForeColor = true;
            this.colOpisProduktu.AppearanceHeader.Options.UseTextOptions = true;
            this.colOpisProduktu.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOpisProduktu.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colOpisProduktu.Caption = "Opis";
            this.colOpisProduktu.FieldName = "Opis";
            this.colOpisProduktu.Name = "colOpisProduktu";
            this.colOpisProduktu.OptionsColumn.AllowEdit = false;
            this.colOpisProduktu.OptionsColumn.ReadOnly = true;
            this.colOpisProduktu.Width = 62;
            // 
            // colKodOdbiorcy
            // 
            this.colKodOdbiorcy.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colKodOdbiorcy.AppearanceCell.Options.UseFont = true;
            this.colKodOdbiorcy.AppearanceCell.Options.UseTextOptions = true;
            this.colKodOdbiorcy.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colKodOdbiorcy.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colKodOdbiorcy.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colKodOdbiorcy.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colKodOdbiorcy.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colKodOdbiorcy.AppearanceHeader.Options.UseBackColor = true;
            this.colKodOdbiorcy.AppearanceHeader.Options.UseFont = true;
            this.colKodOdbiorcy.AppearanceHeader.Options.UseForeColor = true;
            this.colKodOdbiorcy.AppearanceHeader.Options.UseTextOptions = true;
            this.colKodOdbiorcy.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colKodOdbiorcy.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colKodOdbiorcy.Caption = "Odbiorca";
            this.colKodOdbiorcy.FieldName = "KodOdbiorcy";
            this.colKodOdbiorcy.Name = "colKodOdbiorcy";
            this.colKodOdbiorcy.OptionsColumn.AllowEdit = false;
            this.colKodOdbiorcy.OptionsColumn.ReadOnly = true;
            // 
            // colDataPrzyjecia
            // 
            this.colDataPrzyjecia.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colDataPrzyjecia.AppearanceCell.Options.UseFont = true;
            this.colDataPrzyjecia.Caption = "DataPrzyjecia";
            this.colDataPrzyjecia.DisplayFormat.FormatString = "d";
            this.colDataPrzyjecia.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDataPrzyjecia.FieldName = "DataPrzyjecia";
            this.colDataPrzyjecia.Name = "colDataPrzyjecia";
            this.colDataPrzyjecia.OptionsColumn.AllowEdit = false;
            this.colDataPrzyjecia.OptionsColumn.ReadOnly = true;
            // 
            // colDataWysylki
            // 
            this.colDataWysylki.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colDataWysylki.AppearanceCell.Options.UseFont = true;
            this.colDataWysylki.AppearanceCell.Options.UseTextOptions = true;
            this.colDataWysylki.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colDataWysylki.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colDataWysylki.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colDataWysylki.AppearanceHeader.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colDataWysylki.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colDataWysylki.AppearanceHeader.Options.UseBackColor = true;
            this.colDataWysylki.AppearanceHeader.Options.UseFont = true;
            this.colDataWysylki.AppearanceHeader.Options.UseForeColor = true;
            this.colDataWysylki.AppearanceHeader.Options.UseTextOptions = true;
            this.colDataWysylki.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colDataWysylki.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colDataWysylki.Caption = "Data wysyłki";
            this.colDataWysylki.DisplayFormat.FormatString = "yyyy.MM.dd";
            this.colDataWysylki.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDataWysylki.FieldName = "DataWysylki";
            this.colDataWysylki.Name = "colDataWysylki";
            this.colDataWysylki.OptionsColumn.AllowEdit = false;
            this.colDataWysylki.OptionsColumn.ReadOnly = true;
            // 
            // colIlosc
            // 
            this.colIlosc.AppearanceCell.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
            InitializeComponentPart6();
            InitializeComponentPart7();
        }
    }
}
