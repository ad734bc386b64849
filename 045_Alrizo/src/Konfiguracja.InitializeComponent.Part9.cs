/*
 * Arranges the DevExpress layout items of the configuration form's settings tabs, binding each
 * editor to its item and fixing positions, sizes, captions and nesting.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraPrinting.Drawing;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows.Forms;
using Core;
using Locations = DevExpress.Utils.Locations;

namespace Alrizo {
    partial class Konfiguracja {
        #region InitializeComponent

        /// <summary>
        /// Only sets properties, so every layout item and editor referenced here must already be
        /// constructed before this runs.
        /// </summary>
        private void InitializeComponentPart9() {
            // 
            // tabPageDokumentyitem
            // 
            this.tabPageDokumentyitem.Items.AddRange(new BaseLayoutItem[] {
            this.groupControl16item});
            this.tabPageDokumentyitem.Location = new System.Drawing.Point(0, 0);
            this.tabPageDokumentyitem.Name = "tabPageDokumentyitem";
            this.tabPageDokumentyitem.Size = new System.Drawing.Size(1180, 663);
            this.tabPageDokumentyitem.Text = "Dokumenty";
            // 
            // groupControl16item
            // 
            this.groupControl16item.GroupBordersVisible = false;
            this.groupControl16item.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlGroup5});
            this.groupControl16item.Location = new System.Drawing.Point(0, 0);
            this.groupControl16item.Name = "groupControl16item";
            this.groupControl16item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl16item.Text = "layoutControlGroup14";
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.GroupBordersVisible = false;
            this.layoutControlGroup5.Items.AddRange(new BaseLayoutItem[] {
            this.tabbedControlGroup2});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(1180, 663);
            this.layoutControlGroup5.TextVisible = false;
            // 
            // tabbedControlGroup2
            // 
            this.tabbedControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup2.Name = "tabbedControlGroup2";
            this.tabbedControlGroup2.SelectedTabPage = this.layoutControlGroup7;
            this.tabbedControlGroup2.Size = new System.Drawing.Size(1180, 663);
            this.tabbedControlGroup2.TabPages.AddRange(new BaseLayoutItem[] {
            this.groupControl17item,
            this.layoutControlGroup7,
            this.groupControlRWitem,
            this.groupControlPWitem});
            // 
            // groupControl17item
            // 
            this.groupControl17item.GroupBordersVisible = false;
            this.groupControl17item.Items.AddRange(new BaseLayoutItem[] {
            this.checkRwitem,
            this.checkRpitem,
            this.checkWZitem,
            this.checkMMitem,
            this.textBoxZdDokumentitem,
            this.textBoxRwDokumentitem,
            this.textBoxRpDokumentitem,
            this.textBoxMMDokumentitem,
            this.textBoxWZDokumentitem,
            this.checkRppitem,
            this.textBoxRppDokumentitem,
            this.checkPwitem,
            this.textBoxPwDokumentitem,
            this.emptySpaceItem5,
            this.layoutControlItem13,
            this.simpleSeparator1,
            this.simpleSeparator2,
            this.simpleSeparator3,
            this.layoutControlItem14,
            this.layoutControlItem16,
            this.textBoxZKDokumentitem,
            this.layoutControlItem18});
            this.groupControl17item.Location = new System.Drawing.Point(0, 0);
            this.groupControl17item.Name = "groupControl17item";
            this.groupControl17item.Size = new System.Drawing.Size(1156, 616);
            this.groupControl17item.Text = "Podstawowe";
            // 
            // checkRwitem
            // 
            this.checkRwitem.Control = this.checkRw;
            this.checkRwitem.Location = new System.Drawing.Point(0, 62);
            this.checkRwitem.Name = "checkRwitem";
            this.checkRwitem.Size = new System.Drawing.Size(1156, 26);
            this.checkRwitem.Text = "Dokument RW";
            this.checkRwitem.TextLocation = Locations.Left;
            this.checkRwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // checkRpitem
            // 
            this.checkRpitem.Control = this.checkRp;
            this.checkRpitem.Location = new System.Drawing.Point(0, 112);
            this.checkRpitem.Name = "checkRpitem";
            this.checkRpitem.Size = new System.Drawing.Size(1156, 26);
            this.checkRpitem.Text = "Dokument rezerwacji";
            this.checkRpitem.TextLocation = Locations.Left;
            this.checkRpitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // checkWZitem
            // 
            this.checkWZitem.Control = this.checkWZ;
            this.checkWZitem.Location = new System.Drawing.Point(0, 212);
            this.checkWZitem.Name = "checkWZitem";
            this.checkWZitem.Size = new System.Drawing.Size(1156, 26);
            this.checkWZitem.Text = "Dokument wysyłki";
            this.checkWZitem.TextLocation = Locations.Left;
            this.checkWZitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // checkMMitem
            // 
            this.checkMMitem.Control = this.checkMM;
            this.checkMMitem.Location = new System.Drawing.Point(0, 262);
            this.checkMMitem.Name = "checkMMitem";
            this.checkMMitem.Size = new System.Drawing.Size(1156, 26);
            this.checkMMitem.Text = "Dokument MM";
            this.checkMMitem.TextLocation = Locations.Left;
            this.checkMMitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textBoxZdDokumentitem
            // 
            this.textBoxZdDokumentitem.Control = this.textBoxZdDokument;
            this.textBoxZdDokumentitem.Location = new System.Drawing.Point(0, 313);
            this.textBoxZdDokumentitem.Name = "textBoxZdDokumentitem";
            this.textBoxZdDokumentitem.Size = new System.Drawing.Size(1156, 24);
            this.textBoxZdDokumentitem.Text = "Dokument zamówień do dostawców";
            this.textBoxZdDokumentitem.TextLocation = Locations.Left;
            this.textBoxZdDokumentitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textBoxRwDokumentitem
            // 
            this.textBoxRwDokumentitem.Control = this.textBoxRwDokument;
            this.textBoxRwDokumentitem.Location = new System.Drawing.Point(0, 88);
            this.textBoxRwDokumentitem.Name = "textBoxRwDokumentitem";
            this.textBoxRwDokumentitem.Size = new System.Drawing.Size(1156, 24);
            this.textBoxRwDokumentitem.TextSize = new System.Drawing.Size(0, 0);
            this.textBoxRwDokumentitem.TextVisible = false;
            // 
            // textBoxRpDokumentitem
            // 
            this.textBoxRpDokumentitem.Control = this.textBoxRpDokument;
            this.textBoxRpDokumentitem.Location = new System.Drawing.Point(0, 138);
            this.textBoxRpDokumentitem.Name = "textBoxRpDokumentitem";
            this.textBoxRpDokumentitem.Size = new System.Drawing.Size(1156, 24);
            this.textBoxRpDokumentitem.TextSize = new System.Drawing.Size(0, 0);
            this.textBoxRpDokumentitem.TextVisible = false;
            // 
            // textBoxMMDokumentitem
            // 
            this.textBoxMMDokumentitem.Control = this.textBoxMMDokument;
            this.textBoxMMDokumentitem.Location = new System.Drawing.Point(0, 288);
            this.textBoxMMDokumentitem.Name = "textBoxMMDokumentitem";
            this.textBoxMMDokumentitem.Size = new System.Drawing.Size(1156, 24);
            this.textBoxMMDokumentitem.TextSize = new System.Drawing.Size(0, 0);
            this.textBoxMMDokumentitem.TextVisible = false;
            // 
            // textBoxWZDokumentitem
            // 
            this.textBoxWZDokumentitem.Control = this.textBoxWZDokument;
            this.textBoxWZDokumentitem.Location = new System.Drawing.Point(0, 238);
            this.textBoxWZDokumentitem.Name = "textBoxWZDokumentitem";
            this.textBoxWZDokumentitem.Size = new System.Drawing.Size(1156, 24);
            this.textBoxWZDokumentitem.TextSize = new System.Drawing.Size(0, 0);
            this.textBoxWZDokumentitem.TextVisible = false;
            // 
            // checkRppitem
            // 
            this.checkRppitem.Control = this.checkRpp;
            this.checkRppitem.Location = new System.Drawing.Point(0, 162);
            this.checkRppitem.Name = "checkRppitem";
            this.checkRppitem.Size = new System.Drawing.Size(1156, 26);
            this.checkRppitem.Text = "Dokument rezerwacji ponad stan";
            this.checkRppitem.TextLocation = Locations.Left;
            this.checkRppitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textBoxRppDokumentitem
            // 
            this.textBoxRppDokumentitem.Control = this.textBoxRppDokument;
            this.textBoxRppDokumentitem.Location = new System.Drawing.Point(0, 188);
            this.textBoxRppDokumentitem.Name = "textBoxRppDokumentitem";
            this.textBoxRppDokumentitem.Size = new System.Drawing.Size(642, 24);
            this.textBoxRppDokumentitem.TextSize = new System.Drawing.Size(0, 0);
            this.textBoxRppDokumentitem.TextVisible = false;
            // 
            // checkPwitem
            // 
            this.checkPwitem.Control = this.checkPw;
            this.checkPwitem.Location = new System.Drawing.Point(0, 0);
            this.checkPwitem.MaxSize = new System.Drawing.Size(0, 26);
            this.checkPwitem.MinSize = new System.Drawing.Size(1, 26);
            this.checkPwitem.Name = "checkPwitem";
            this.checkPwitem.Size = new System.Drawing.Size(1156, 26);
            this.checkPwitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.checkPwitem.Text = "Dokument PW";
            this.checkPwitem.TextLocation = Locations.Left;
            this.checkPwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textBoxPwDokumentitem
            // 
            this.textBoxPwDokumentitem.Control = this.textBoxPwDokument;
            this.textBoxPwDokumentitem.Location = new System.Drawing.Point(0, 26);
            this.textBoxPwDokumentitem.MinSize = new System.Drawing.Size(29, 29);
            this.textBoxPwDokumentitem.Name = "textBoxPwDokumentitem";
            this.textBoxPwDokumentitem.Size = new System.Drawing.Size(1156, 36);
            this.textBoxPwDokumentitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.textBoxPwDokumentitem.TextSize = new System.Drawing.Size(0, 0);
            this.textBoxPwDokumentitem.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 498);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(1156, 118);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.gridLookUpMagazynDlaZD;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 337);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(1156, 24);
            this.layoutControlItem13.Text = "Domyślny magazyn dla 'Zamówień do dostawców'";
            this.layoutControlItem13.TextSize = new System.Drawing.Size(452, 13);
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 385);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(1156, 1);
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 312);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(1156, 1);
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            this.simpleSeparator3.Location = new System.Drawing.Point(0, 497);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new System.Drawing.Size(1156, 1);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.chkUzywajDomyslnegoMagazynuDlaZD;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 361);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(1156, 24);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.checkEditRezerwacjePonadStanUwzgledniajPrzyStanie;
            this.layoutControlItem16.Location = new System.Drawing.Point(642, 188);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(514, 24);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // textBoxZKDokumentitem
            // 
            this.textBoxZKDokumentitem.Control = this.textBoxZKDokument;
            this.textBoxZKDokumentitem.Location = new System.Drawing.Point(0, 386);
            this.textBoxZKDokumentitem.MaxSize = new System.Drawing.Size(0, 38);
            this.textBoxZKDokumentitem.MinSize = new System.Drawing.Size(570, 38);
            this.textBoxZKDokumentitem.Name = "textBoxZKDokumentitem";
            this.textBoxZKDokumentitem.Size = new System.Drawing.Size(1156, 38);
            this.textBoxZKDokumentitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.textBoxZKDokumentitem.Text = "Dokument zamówień do odbiorcy";
            this.textBoxZKDokumentitem.TextLocation = Locations.Top;
            this.textBoxZKDokumentitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.memoDodatkoweZKDokumenty;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 424);
            this.layoutControlItem18.MaxSize = new System.Drawing.Size(0, 73);
            this.layoutControlItem18.MinSize = new System.Drawing.Size(456, 73);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(1156, 73);
            this.layoutControlItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem18.Text = "Dodatkowe dokumenty zamówień odbiorców";
            this.layoutControlItem18.TextLocation = Locations.Top;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(452, 13);
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.Items.AddRange(new BaseLayoutItem[] {
            this.checkPodwojnyZapisRWitem,
            this.checkEdycjaRwitem,
            this.checkEditCzySprawdzacStanyDlaRWitem,
            this.checkKategRaportitem,
            this.xtraTabControl1item,
            this.checkCzyUsuwacDokumentyZMagazynuitem,
            this.emptySpaceItem22,
            this.layoutControlItem23});
            this.layoutControlGroup7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Size = new System.Drawing.Size(1156, 616);
            this.layoutControlGroup7.Text = "Dodatkowe";
            // 
            // checkPodwojnyZapisRWitem
            // 
            this.checkPodwojnyZapisRWitem.Control = this.checkPodwojnyZapisRW;
            this.checkPodwojnyZapisRWitem.Location = new System.Drawing.Point(0, 52);
            this.checkPodwojnyZapisRWitem.Name = "checkPodwojnyZapisRWitem";
            this.checkPodwojnyZapisRWitem.Size = new System.Drawing.Size(1156, 26);
            this.checkPodwojnyZapisRWitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkPodwojnyZapisRWitem.TextVisible = false;
            // 
            // checkEdycjaRwitem
            // 
            this.checkEdycjaRwitem.Control = this.checkEdycjaRw;
            this.checkEdycjaRwitem.Location = new System.Drawing.Point(0, 0);
            this.checkEdycjaRwitem.Name = "checkEdycjaRwitem";
            this.checkEdycjaRwitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEdycjaRwitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEdycjaRwitem.TextVisible = false;
            // 
            // checkEditCzySprawdzacStanyDlaRWitem
            // 
            this.checkEditCzySprawdzacStanyDlaRWitem.Control = this.checkEditCzySprawdzacStanyDlaRW;
            this.checkEditCzySprawdzacStanyDlaRWitem.Location = new System.Drawing.Point(0, 26);
            this.checkEditCzySprawdzacStanyDlaRWitem.Name = "checkEditCzySprawdzacStanyDlaRWitem";
            this.checkEditCzySprawdzacStanyDlaRWitem.Size = new System.Drawing.Size(1156, 26);
            this.checkEditCzySprawdzacStanyDlaRWitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditCzySprawdzacStanyDlaRWitem.TextVisible = false;
            // 
            // checkKategRaportitem
            // 
            this.checkKategRaportitem.Control = this.checkKategRaport;
            this.checkKategRaportitem.Location = new System.Drawing.Point(0, 78);
            this.checkKategRaportitem.Name = "checkKategRaportitem";
            this.checkKategRaportitem.Size = new System.Drawing.Size(1156, 26);
            this.checkKategRaportitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkKategRaportitem.TextVisible = false;
            // 
            // xtraTabControl1item
            // 
            this.xtraTabControl1item.Location = new System.Drawing.Point(0, 166);
            this.xtraTabControl1item.Name = "xtraTabControl1item";
            this.xtraTabControl1item.SelectedTabPage = this.xtraTabPage1item;
            this.xtraTabControl1item.Size = new System.Drawing.Size(1156, 450);
            this.xtraTabControl1item.TabPages.AddRange(new BaseLayoutItem[] {
            this.xtraTabPage1item,
            this.xtraTabPage2item});
            // 
            // xtraTabPage1item
            // 
            this.xtraTabPage1item.Items.AddRange(new BaseLayoutItem[] {
            this.richTextBoxPrologPozycjiitem});
            this.xtraTabPage1item.Location = new System.Drawing.Point(0, 0);
            this.xtraTabPage1item.Name = "xtraTabPage1item";
            this.xtraTabPage1item.Size = new System.Drawing.Size(1132, 403);
            this.xtraTabPage1item.Text = "Prolog pozycji :";
            // 
            // richTextBoxPrologPozycjiitem
            // 
            this.richTextBoxPrologPozycjiitem.Control = this.richTextBoxPrologPozycji;
            this.richTextBoxPrologPozycjiitem.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxPrologPozycjiitem.Name = "richTextBoxPrologPozycjiitem";
            this.richTextBoxPrologPozycjiitem.Size = new System.Drawing.Size(1132, 403);
            this.richTextBoxPrologPozycjiitem.TextSize = new System.Drawing.Size(0, 0);
            this.richTextBoxPrologPozycjiitem.TextVisible = false;
            // 
            // xtraTabPage2item
            // 
            this.xtraTabPage2item.Items.AddRange(new BaseLayoutItem[] {
            this.richTextBoxEpilogDokumentowitem});
            this.xtraTabPage2item.Location = new System.Drawing.Point(0, 0);
            this.xtraTabPage2item.Name = "xtraTabPage2item";
            this.xtraTabPage2item.Size = new System.Drawing.Size(1132, 403);
            this.xtraTabPage2item.Text = "Epilog dokumentów :";
            // 
            // richTextBoxEpilogDokumentowitem
            // 
            this.richTextBoxEpilogDokumentowitem.Control = this.richTextBoxEpilogDokumentow;
            this.richTextBoxEpilogDokumentowitem.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxEpilogDokumentowitem.Name = "richTextBoxEpilogDokumentowitem";
            this.richTextBoxEpilogDokumentowitem.Size = new System.Drawing.Size(1132, 403);
            this.richTextBoxEpilogDokumentowitem.TextSize = new System.Drawing.Size(0, 0);
            this.richTextBoxEpilogDokumentowitem.TextVisible = false;
            // 
            // checkCzyUsuwacDokumentyZMagazynuitem
            // 
            this.checkCzyUsuwacDokumentyZMagazynuitem.Control = this.checkCzyUsuwacDokumentyZMagazynu;
            this.checkCzyUsuwacDokumentyZMagazynuitem.Location = new System.Drawing.Point(0, 104);
            this.checkCzyUsuwacDokumentyZMagazynuitem.Name = "checkCzyUsuwacDokumentyZMagazynuitem";
            this.checkCzyUsuwacDokumentyZMagazynuitem.Size = new System.Drawing.Size(1156, 26);
            this.checkCzyUsuwacDokumentyZMagazynuitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkCzyUsuwacDokumentyZMagazynuitem.TextVisible = false;
            // 
            // groupControlRWitem
            // 
            this.groupControlRWitem.Items.AddRange(new BaseLayoutItem[] {
            this.lookUpEditSurMatRWitem,
            this.lookUpEditSurPolRwitem,
            this.lookUpEditOdpadRwitem,
            this.lookUpEditBrakiRwitem,
            this.lookUpEditProdukcjaRwitem,
            this.emptySpaceItem6});
            this.groupControlRWitem.Location = new System.Drawing.Point(0, 0);
            this.groupControlRWitem.Name = "groupControlRWitem";
            this.groupControlRWitem.Size = new System.Drawing.Size(1156, 616);
            this.groupControlRWitem.Text = "Kategorie-RW";
            // 
            // lookUpEditSurMatRWitem
            // 
            this.lookUpEditSurMatRWitem.Control = this.lookUpEditSurMatRW;
            this.lookUpEditSurMatRWitem.Location = new System.Drawing.Point(0, 77);
            this.lookUpEditSurMatRWitem.Name = "lookUpEditSurMatRWitem";
            this.lookUpEditSurMatRWitem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lookUpEditSurMatRWitem.Size = new System.Drawing.Size(1156, 24);
            this.lookUpEditSurMatRWitem.Text = "Surowce - materiały";
            this.lookUpEditSurMatRWitem.TextLocation = Locations.Left;
            this.lookUpEditSurMatRWitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // lookUpEditSurPolRwitem
            // 
            this.lookUpEditSurPolRwitem.Control = this.lookUpEditSurPolRw;
            this.lookUpEditSurPolRwitem.Location = new System.Drawing.Point(0, 29);
            this.lookUpEditSurPolRwitem.Name = "lookUpEditSurPolRwitem";
            this.lookUpEditSurPolRwitem.OptionsTableLayoutItem.RowIndex = 1;
            this.lookUpEditSurPolRwitem.Size = new System.Drawing.Size(1156, 24);
            this.lookUpEditSurPolRwitem.Text = "Surowce - półprodukty";
            this.lookUpEditSurPolRwitem.TextLocation = Locations.Left;
            this.lookUpEditSurPolRwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // lookUpEditOdpadRwitem
            // 
            this.lookUpEditOdpadRwitem.Control = this.lookUpEditOdpadRw;
            this.lookUpEditOdpadRwitem.Location = new System.Drawing.Point(0, 53);
            this.lookUpEditOdpadRwitem.Name = "lookUpEditOdpadRwitem";
            this.lookUpEditOdpadRwitem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lookUpEditOdpadRwitem.OptionsTableLayoutItem.RowIndex = 1;
            this.lookUpEditOdpadRwitem.Size = new System.Drawing.Size(1156, 24);
            this.lookUpEditOdpadRwitem.Text = "Odpad";
            this.lookUpEditOdpadRwitem.TextLocation = Locations.Left;
            this.lookUpEditOdpadRwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // lookUpEditBrakiRwitem
            // 
            this.lookUpEditBrakiRwitem.Control = this.lookUpEditBrakiRw;
            this.lookUpEditBrakiRwitem.Location = new System.Drawing.Point(0, 101);
            this.lookUpEditBrakiRwitem.Name = "lookUpEditBrakiRwitem";
            this.lookUpEditBrakiRwitem.OptionsTableLayoutItem.RowIndex = 2;
            this.lookUpEditBrakiRwitem.Size = new System.Drawing.Size(1156, 24);
            this.lookUpEditBrakiRwitem.Text = "Braki";
            this.lookUpEditBrakiRwitem.TextLocation = Locations.Left;
            this.lookUpEditBrakiRwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // lookUpEditProdukcjaRwitem
            // 
            this.lookUpEditProdukcjaRwitem.Control = this.lookUpEditProdukcjaRw;
            this.lookUpEditProdukcjaRwitem.Location = new System.Drawing.Point(0, 0);
            this.lookUpEditProdukcjaRwitem.MinSize = new System.Drawing.Size(509, 24);
            this.lookUpEditProdukcjaRwitem.Name = "lookUpEditProdukcjaRwitem";
            this.lookUpEditProdukcjaRwitem.Size = new System.Drawing.Size(1156, 29);
            this.lookUpEditProdukcjaRwitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lookUpEditProdukcjaRwitem.Text = "Produkcja";
            this.lookUpEditProdukcjaRwitem.TextLocation = Locations.Left;
            this.lookUpEditProdukcjaRwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 125);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(1156, 491);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // groupControlPWitem
            // 
            this.groupControlPWitem.Items.AddRange(new BaseLayoutItem[] {
            this.groupControl18item});
            this.groupControlPWitem.Location = new System.Drawing.Point(0, 0);
            this.groupControlPWitem.Name = "groupControlPWitem";
            this.groupControlPWitem.Size = new System.Drawing.Size(1156, 616);
            this.groupControlPWitem.Text = "Kategorie-PW";
            // 
            // groupControl18item
            // 
            this.groupControl18item.GroupBordersVisible = false;
            this.groupControl18item.Items.AddRange(new BaseLayoutItem[] {
            this.lookUpEditProdukcjaPwitem,
            this.lookUpEditSurMatPWitem,
            this.lookUpEditSurPolPwitem,
            this.lookUpEditOdpadPwitem,
            this.lookUpEditBrakiPwitem});
            this.groupControl18item.Location = new System.Drawing.Point(0, 0);
            this.groupControl18item.Name = "groupControl18item";
            this.groupControl18item.Size = new System.Drawing.Size(1156, 616);
            this.groupControl18item.Text = "layoutControlGroup16";
            // 
            // lookUpEditProdukcjaPwitem
            // 
            this.lookUpEditProdukcjaPwitem.Control = this.lookUpEditProdukcjaPw;
            this.lookUpEditProdukcjaPwitem.Location = new System.Drawing.Point(0, 0);
            this.lookUpEditProdukcjaPwitem.Name = "lookUpEditProdukcjaPwitem";
            this.lookUpEditProdukcjaPwitem.Size = new System.Drawing.Size(1156, 24);
            this.lookUpEditProdukcjaPwitem.Text = "Produkcja";
            this.lookUpEditProdukcjaPwitem.TextLocation = Locations.Left;
            this.lookUpEditProdukcjaPwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // lookUpEditSurMatPWitem
            // 
            this.lookUpEditSurMatPWitem.Control = this.lookUpEditSurMatPW;
            this.lookUpEditSurMatPWitem.Location = new System.Drawing.Point(0, 24);
            this.lookUpEditSurMatPWitem.Name = "lookUpEditSurMatPWitem";
            this.lookUpEditSurMatPWitem.Size = new System.Drawing.Size(1156, 24);
            this.lookUpEditSurMatPWitem.Text = "Surowce - materiały";
            this.lookUpEditSurMatPWitem.TextLocation = Locations.Left;
            this.lookUpEditSurMatPWitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // lookUpEditSurPolPwitem
            // 
            this.lookUpEditSurPolPwitem.Control = this.lookUpEditSurPolPw;
            this.lookUpEditSurPolPwitem.Location = new System.Drawing.Point(0, 48);
            this.lookUpEditSurPolPwitem.Name = "lookUpEditSurPolPwitem";
            this.lookUpEditSurPolPwitem.Size = new System.Drawing.Size(1156, 24);
            this.lookUpEditSurPolPwitem.Text = "Surowce - półprodukty";
            this.lookUpEditSurPolPwitem.TextLocation = Locations.Left;
            this.lookUpEditSurPolPwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // lookUpEditOdpadPwitem
            // 
            this.lookUpEditOdpadPwitem.Control = this.lookUpEditOdpadPw;
            this.lookUpEditOdpadPwitem.Location = new System.Drawing.Point(0, 72);
            this.lookUpEditOdpadPwitem.Name = "lookUpEditOdpadPwitem";
            this.lookUpEditOdpadPwitem.Size = new System.Drawing.Size(1156, 24);
            this.lookUpEditOdpadPwitem.Text = "Odpad";
            this.lookUpEditOdpadPwitem.TextLocation = Locations.Left;
            this.lookUpEditOdpadPwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // lookUpEditBrakiPwitem
            // 
            this.lookUpEditBrakiPwitem.Control = this.lookUpEditBrakiPw;
            this.lookUpEditBrakiPwitem.Location = new System.Drawing.Point(0, 96);
            this.lookUpEditBrakiPwitem.Name = "lookUpEditBrakiPwitem";
            this.lookUpEditBrakiPwitem.Size = new System.Drawing.Size(1156, 520);
            this.lookUpEditBrakiPwitem.Text = "Braki";
            this.lookUpEditBrakiPwitem.TextLocation = Locations.Left;
            this.lookUpEditBrakiPwitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // tabPagePotwierdzeniaitem
            // 
            this.tabPagePotwierdzeniaitem.Items.AddRange(new BaseLayoutItem[] {
            this.groupControl20item});
            this.tabPagePotwierdzeniaitem.Location = new System.Drawing.Point(0, 0);
            this.tabPagePotwierdzeniaitem.Name = "tabPagePotwierdzeniaitem";
            this.tabPagePotwierdzeniaitem.Size = new System.Drawing.Size(1180, 663);
            this.tabPagePotwierdzeniaitem.Text = "Potwierdzenia";
            // 
            // groupControl20item
            // 
            this.groupControl20item.GroupBordersVisible = false;
            this.groupControl20item.Items.AddRange(new BaseLayoutItem[] {
            this.radioGroupwyswietlajPytanieOWydrukZleceniaitem,
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem,
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem,
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem,
            this.checkEditwyswietlajKomRaporrKomWystawionoDokumentitem,
            this.checkEditwyswietlajKomCzyPrzydzielicPracownikaitem,
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem,
            this.emptySpaceItem1});
            this.groupControl20item.Location = new System.Drawing.Point(0, 0);
            this.groupControl20item.Name = "groupControl20item";
            this.groupControl20item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl20item.Text = "layoutControlGroup13";
            // 
            // radioGroupwyswietlajPytanieOWydrukZleceniaitem
            // 
            this.radioGroupwyswietlajPytanieOWydrukZleceniaitem.Control = this.radioGroupwyswietlajPytanieOWydrukZlecenia;
            this.radioGroupwyswietlajPytanieOWydrukZleceniaitem.Location = new System.Drawing.Point(0, 0);
            this.radioGroupwyswietlajPytanieOWydrukZleceniaitem.Name = "radioGroupwyswietlajPytanieOWydrukZleceniaitem";
            this.radioGroupwyswietlajPytanieOWydrukZleceniaitem.Size = new System.Drawing.Size(1180, 70);
            this.radioGroupwyswietlajPytanieOWydrukZleceniaitem.Text = "Wydruk zlecenia:";
            this.radioGroupwyswietlajPytanieOWydrukZleceniaitem.TextLocation = Locations.Top;
            this.radioGroupwyswietlajPytanieOWydrukZleceniaitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem
            // 
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem.Control = this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia;
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem.Location = new System.Drawing.Point(0, 70);
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem.Name = "checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem";
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem.Size = new System.Drawing.Size(1180, 24);
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZleceniaitem.TextVisible = false;
            // 
            // checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem
            // 
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem.Control = this.checkEditwyswietlajKomUtworzeniaDokumentuWysylki;
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem.Location = new System.Drawing.Point(0, 94);
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem.Name = "checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem";
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem.Size = new System.Drawing.Size(1180, 24);
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylkiitem.TextVisible = false;
            // 
            // checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem
            // 
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem.Control = this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz;
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem.Location = new System.Drawing.Point(0, 118);
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem.Name = "checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem";
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem.Size = new System.Drawing.Size(1180, 24);
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWzitem.TextVisible = false;
            // 
            // checkEditwyswietlajKomRaporrKomWystawionoDokumentitem
            // 
            this.checkEditwyswietlajKomRaporrKomWystawionoDokumentitem.Control = this.checkEditwyswietlajKomRaporrKomWystawionoDokument;
            this.checkEditwyswietlajKomRaporrKomWystawionoDokumentitem.Location = new System.Drawing.Point(0, 142);
            this.checkEditwyswietlajKomRaporrKomWystawionoDokumentitem.Name = "checkEditwyswietlajKomRaporrKomWystawionoDokumentitem";
            this.checkEditwyswietlajKomRaporrKomWystawionoDokumentitem.Size = new System.Drawing.Size(1180, 24);
            this.checkEditwyswietlajKomRaporrKomWystawionoDokumentitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditwyswietlajKomRaporrKomWystawionoDokumentitem.TextVisible = false;
            // 
            // checkEditwyswietlajKomCzyPrzydzielicPracownikaitem
            // 
            this.checkEditwyswietlajKomCzyPrzydzielicPracownikaitem.Control = this.checkEditwyswietlajKomCzyPrzydzielicPracownika;
            this.checkEditwyswietlajKomCzyPrzydzielicPracownikaitem.Location = new System.Drawing.Point(0, 166);
            this.checkEditwyswietlajKomCzyPrzydzielicPracownikaitem.Name = "checkEditwyswietlajKomCzyPrzydzielicPracownikaitem";
            this.checkEditwyswietlajKomCzyPrzydzielicPracownikaitem.Size = new System.Drawing.Size(1180, 24);
            this.checkEditwyswietlajKomCzyPrzydzielicPracownikaitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditwyswietlajKomCzyPrzydzielicPracownikaitem.TextVisible = false;
            // 
            // checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem
            // 
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem.Control = this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt;
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem.Location = new System.Drawing.Point(0, 190);
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem.Name = "checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem";
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem.Size = new System.Drawing.Size(1180, 24);
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProduktitem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 214);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(1180, 449);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // tabKodyitem
            // 
            this.tabKodyitem.Items.AddRange(new BaseLayoutItem[] {
            this.groupControl21item});
            this.tabKodyitem.Location = new System.Drawing.Point(0, 0);
            this.tabKodyitem.Name = "tabKodyitem";
            this.tabKodyitem.Size = new System.Drawing.Size(1180, 663);
            this.tabKodyitem.Text = "Kody kreskowe";
            // 
            // groupControl21item
            // 
            this.groupControl21item.GroupBordersVisible = false;
            this.groupControl21item.Items.AddRange(new BaseLayoutItem[] {
            this.groupKodyitem,
            this.simpleLabelItem1,
            this.layoutControlItem1});
            this.groupControl21item.Location = new System.Drawing.Point(0, 0);
            this.groupControl21item.Name = "groupControl21item";
            this.groupControl21item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl21item.Text = "layoutControlGroup18";
            // 
            // groupKodyitem
            // 
            this.groupKodyitem.Items.AddRange(new BaseLayoutItem[] {
            this.groupControl22item});
            this.groupKodyitem.Location = new System.Drawing.Point(0, 26);
            this.groupKodyitem.Name = "groupKodyitem";
            this.groupKodyitem.Size = new System.Drawing.Size(1180, 637);
            this.groupKodyitem.Text = " Kody : ";
            // 
            // groupControl22item
            // 
            this.groupControl22item.GroupBordersVisible = false;
            this.groupControl22item.Items.AddRange(new BaseLayoutItem[] {
            this.textCmdKkRapStartitem,
            this.textCmdKkRapStopitem,
            this.textCmdKkOperStartitem,
            this.textCmdKkOperStopitem,
            this.emptySpaceItem21});
            this.groupControl22item.Location = new System.Drawing.Point(0, 0);
            this.groupControl22item.Name = "groupControl22item";
            this.groupControl22item.Size = new System.Drawing.Size(1156, 592);
            this.groupControl22item.Text = "layoutControlGroup19";
            // 
            // textCmdKkRapStartitem
            // 
            this.textCmdKkRapStartitem.Control = this.textCmdKkRapStart;
            this.textCmdKkRapStartitem.Location = new System.Drawing.Point(0, 0);
            this.textCmdKkRapStartitem.Name = "textCmdKkRapStartitem";
            this.textCmdKkRapStartitem.Size = new System.Drawing.Size(1156, 28);
            this.textCmdKkRapStartitem.Text = "Start raportowania";
            this.textCmdKkRapStartitem.TextLocation = Locations.Left;
            this.textCmdKkRapStartitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textCmdKkRapStopitem
            // 
            this.textCmdKkRapStopitem.Control = this.textCmdKkRapStop;
            this.textCmdKkRapStopitem.Location = new System.Drawing.Point(0, 28);
            this.textCmdKkRapStopitem.Name = "textCmdKkRapStopitem";
            this.textCmdKkRapStopitem.Size = new System.Drawing.Size(1156, 28);
            this.textCmdKkRapStopitem.Text = "Koniec raportowania";
            this.textCmdKkRapStopitem.TextLocation = Locations.Left;
            this.textCmdKkRapStopitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textCmdKkOperStartitem
            // 
            this.textCmdKkOperStartitem.Control = this.textCmdKkOperStart;
            this.textCmdKkOperStartitem.Location = new System.Drawing.Point(0, 56);
            this.textCmdKkOperStartitem.Name = "textCmdKkOperStartitem";
            this.textCmdKkOperStartitem.Size = new System.Drawing.Size(1156, 28);
            this.textCmdKkOperStartitem.Text = "Start operacji";
            this.textCmdKkOperStartitem.TextLocation = Locations.Left;
            this.textCmdKkOperStartitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // textCmdKkOperStopitem
            // 
            this.textCmdKkOperStopitem.Control = this.textCmdKkOperStop;
            this.textCmdKkOperStopitem.Location = new System.Drawing.Point(0, 84);
            this.textCmdKkOperStopitem.Name = "textCmdKkOperStopitem";
            this.textCmdKkOperStopitem.Size = new System.Drawing.Size(1156, 28);
            this.textCmdKkOperStopitem.Text = "Koniec operacji";
            this.textCmdKkOperStopitem.TextLocation = Locations.Left;
            this.textCmdKkOperStopitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // emptySpaceItem21
            // 
            this.emptySpaceItem21.AllowHotTrack = false;
            this.emptySpaceItem21.Location = new System.Drawing.Point(0, 112);
            this.emptySpaceItem21.Name = "emptySpaceItem21";
            this.emptySpaceItem21.Size = new System.Drawing.Size(1156, 480);
            this.emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Size = new System.Drawing.Size(558, 26);
            this.simpleLabelItem1.Text = "Każdy kod komendy ma prefiks #cmd#. Komendy uzywają standardu kodów kreskowych C128" +
                "";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(452, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.simpleButtonWydrukKartKomend;
            this.layoutControlItem1.Location = new System.Drawing.Point(558, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(622, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // tabInneitem
            // 
            this.tabInneitem.Items.AddRange(new BaseLayoutItem[] {
            this.groupControl23item});
            this.tabInneitem.Location = new System.Drawing.Point(0, 0);
            this.tabInneitem.Name = "tabInneitem";
            this.tabInneitem.Size = new System.Drawing.Size(1180, 663);
            this.tabInneitem.Text = "Inne";
            // 
            // groupControl23item
            // 
            this.groupControl23item.GroupBordersVisible = false;
            this.groupControl23item.Items.AddRange(new BaseLayoutItem[] {
            this.spinEditRokitem,
            this.spinEditDniitem,
            this.spinEditDlugoscNumeruZleceniaitem,
            this.radioGroupFormatCzasuitem,
            this.radioGroupRodzajZalacznikowitem,
            this.checkEditCloseListaitem,
            this.groupControl2item,
            this.comboBoxWzorWydrukuitem,
            this.checkWybierzDomyslnaKonfiguracjeDlaWydrukuitem,
            this.checkEditUjemneSkladnikiitem,
            this.checkEditCzyUslugiitem,
            this.checkEditPokazywacKosztyZarzaduitem,
            this.checkEditPokazujOperacjeitem,
            this.checkEditCenyWStrukturzeitem,
            this.checkArchiwalneStrukturyitem,
            this.checkAutomatyczneWyliczanieIloscOdpaduitem,
            this.checkEditAktualizowacTowaryPrzyUruchamianiuitem,
            this.checkEditUzywacNowegoEkranuStrukturyitem,
            this.layoutControlItem3,
            this.checkStrukturaProduktuIlosciWProcentachItem,
            this.emptySpaceItem17,
            this.layoutControlItemZalacznikiZasobySieciowe,
            this.emptySpaceItem20});
            this.groupControl23item.Location = new System.Drawing.Point(0, 0);
            this.groupControl23item.Name = "groupControl23item";
            this.groupControl23item.Size = new System.Drawing.Size(1180, 663);
            this.groupControl23item.Text = "layoutControlGroup20";
            // 
            // spinEditRokitem
            // 
            this.spinEditRokitem.Control = this.spinEditRok;
            this.spinEditRokitem.Location = new System.Drawing.Point(0, 0);
            this.spinEditRokitem.Name = "spinEditRokitem";
            this.spinEditRokitem.Size = new System.Drawing.Size(622, 24);
            this.spinEditRokitem.Text = "Aktualny rok";
            this.spinEditRokitem.TextLocation = Locations.Left;
            this.spinEditRokitem.TextSize = new System.Drawing.Size(452, 13);
            // 
            // spinEditDniitem
            // 
            this.spinEditDniitem.Control = this.spinEditDni;
            this.spinEditDniitem.Location = new System.Drawing.Point(0, 24);
        }

        #endregion
    }
}
