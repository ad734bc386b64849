using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraLayout;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using System.Collections.Generic;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    public partial class Zlecenia : XtraForm
    {
        private void InitializeComponentPart7()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Zlecenia));
            this.formLay.Size = new System.Drawing.Size(163, 41);
            this.formLay.TabIndex = 16;
            this.formLay.Tree = null;
            this.formLay.View = this.AdvBandedGridView1;
            this.formLay.wybranaKolumnaTree = null;
            // 
            // cmdFind
            // 
            this.cmdFind.AccessibleDescription = "Wyszukaj";
            this.cmdFind.AccessibleName = "Wyszukaj";
            this.cmdFind.Location = new System.Drawing.Point(418, 451);
            this.cmdFind.Name = "cmdFind";
            this.cmdFind.Size = new System.Drawing.Size(22, 37);
            this.cmdFind.TabIndex = 15;
            this.cmdFind.View = null;
            this.cmdFind.Load += new EventHandler(this.cmdFind_Load);
            // 
            // cmdExit
            // 
            this.cmdExit.AccessibleDescription = "Zamknij ekran";
            this.cmdExit.AccessibleName = "Zamknij ekran";
            this.cmdExit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdExit.Location = new System.Drawing.Point(852, 451);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(106, 37);
            this.cmdExit.StyleController = this.layoutControl1;
            this.cmdExit.TabIndex = 13;
            this.cmdExit.Text = "&Wyjdź";
            this.cmdExit.Click += new EventHandler(this.cmdExit_Click);
            // 
            // labelSortowanie
            // 
            this.labelSortowanie.Location = new System.Drawing.Point(12, 434);
            this.labelSortowanie.Name = "labelSortowanie";
            this.labelSortowanie.Size = new System.Drawing.Size(53, 13);
            this.labelSortowanie.StyleController = this.layoutControl1;
            this.labelSortowanie.TabIndex = 4;
            this.labelSortowanie.Text = "sortowanie";
            // 
            // buttonabc
            // 
            this.buttonabc.AccessibleDescription = "Sortuj zlecenia";
            this.buttonabc.AccessibleName = "Sortuj zlecenia";
            this.buttonabc.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonabc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonabc.Location = new System.Drawing.Point(791, 413);
            this.buttonabc.Name = "buttonabc";
            this.buttonabc.Size = new System.Drawing.Size(51, 34);
            this.buttonabc.TabIndex = 2;
            this.buttonabc.Text = "abc...";
            this.buttonabc.Click += new System.EventHandler(this.buttonabc_Click);
            // 
            // simpleButtonMaterialy
            // 
            this.simpleButtonMaterialy.AccessibleDescription = "Materiały zlecenia";
            this.simpleButtonMaterialy.AccessibleName = "Materiały zlecenia";
            this.simpleButtonMaterialy.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.simpleButtonMaterialy.Location = new System.Drawing.Point(444, 451);
            this.simpleButtonMaterialy.Name = "simpleButtonMaterialy";
            this.simpleButtonMaterialy.Size = new System.Drawing.Size(77, 37);
            this.simpleButtonMaterialy.StyleController = this.layoutControl1;
            this.simpleButtonMaterialy.TabIndex = 9;
            this.simpleButtonMaterialy.Text = "Materiały";
            this.simpleButtonMaterialy.Click += new System.EventHandler(this.simpleButtonMaterialy_Click);
            // 
            // buttonBlyskawica
            // 
            this.buttonBlyskawica.AccessibleDescription = "Wyszukaj zlecenie magazynowe";
            this.buttonBlyskawica.AccessibleName = "Wyszukaj zlecenie magazynowe";
            this.buttonBlyskawica.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonBlyskawica.ImageIndex = 2;
            this.buttonBlyskawica.ImageList = this.imageList1;
            this.buttonBlyskawica.Location = new System.Drawing.Point(846, 413);
            this.buttonBlyskawica.Name = "buttonBlyskawica";
            this.buttonBlyskawica.Size = new System.Drawing.Size(34, 34);
            this.buttonBlyskawica.TabIndex = 3;
            this.buttonBlyskawica.Click += new System.EventHandler(this.buttonBlyskawica_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "PREVIEW.BMP");
            this.imageList1.Images.SetKeyName(1, "refresh.bmp");
            this.imageList1.Images.SetKeyName(2, "event.bmp");
            // 
            // buttonPodglad
            // 
            this.buttonPodglad.AccessibleDescription = "Podgląd zlecenia";
            this.buttonPodglad.AccessibleName = "Podgląd zlecenia";
            this.buttonPodglad.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.buttonPodglad.ImageOptions.ImageIndex = 0;
            this.buttonPodglad.ImageOptions.ImageList = this.imageList1;
            this.buttonPodglad.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.buttonPodglad.Location = new System.Drawing.Point(392, 451);
            this.buttonPodglad.Name = "buttonPodglad";
            this.buttonPodglad.Size = new System.Drawing.Size(22, 37);
            this.buttonPodglad.StyleController = this.layoutControl1;
            this.buttonPodglad.TabIndex = 8;
            this.toolTip1.SetToolTip(this.buttonPodglad, "Podgląd zlecenia");
            this.buttonPodglad.Click += new System.EventHandler(this.buttonPodglad_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.AccessibleDescription = "Dodaj zlecenie";
            this.cmdAdd.AccessibleName = "Dodaj zlecenie";
            this.cmdAdd.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.cmdAdd.Location = new System.Drawing.Point(177, 451);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(42, 37);
            this.cmdAdd.StyleController = this.layoutControl1;
            this.cmdAdd.TabIndex = 3;
            this.cmdAdd.Text = "&Dodaj";
            this.toolTip1.SetToolTip(this.cmdAdd, "Dodawanie zlecenia");
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // simpleButtonOdswiez
            // 
            this.simpleButtonOdswiez.AccessibleDescription = "Odśwież zlecenia";
            this.simpleButtonOdswiez.AccessibleName = "Odśwież zlecenia";
            this.simpleButtonOdswiez.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.simpleButtonOdswiez.ImageOptions.ImageIndex = 1;
            this.simpleButtonOdswiez.ImageOptions.ImageList = this.imageList1;
            this.simpleButtonOdswiez.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.simpleButtonOdswiez.Location = new System.Drawing.Point(366, 451);
            this.simpleButtonOdswiez.Name = "simpleButtonOdswiez";
            this.simpleButtonOdswiez.Size = new System.Drawing.Size(22, 37);
            this.simpleButtonOdswiez.StyleController = this.layoutControl1;
            this.simpleButtonOdswiez.TabIndex = 7;
            this.toolTip1.SetToolTip(this.simpleButtonOdswiez, "Odśwież ekran");
            this.simpleButtonOdswiez.Click += new System.EventHandler(this.simpleButtonOdswiez_Click);
            // 
            // cmdEdit
            // 
            this.cmdEdit.AccessibleDescription = "Popraw zlecenie";
            this.cmdEdit.AccessibleName = "Popraw zlecenie";
            this.cmdEdit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.cmdEdit.Location = new System.Drawing.Point(223, 451);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(50, 37);
            this.cmdEdit.StyleController = this.layoutControl1;
            this.cmdEdit.TabIndex = 4;
            this.cmdEdit.Text = "&Popraw";
            this.toolTip1.SetToolTip(this.cmdEdit, "Poprawianie zlecenia");
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // simpleButtonKopiuj
            // 
            this.simpleButtonKopiuj.AccessibleDescription = "Kopiuj zlecenie";
            this.simpleButtonKopiuj.AccessibleName = "Kopiuj zlecenie";
            this.simpleButtonKopiuj.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.simpleButtonKopiuj.Location = new System.Drawing.Point(319, 451);
            this.simpleButtonKopiuj.Name = "simpleButtonKopiuj";
            this.simpleButtonKopiuj.Size = new System.Drawing.Size(43, 37);
            this.simpleButtonKopiuj.StyleController = this.layoutControl1;
            this.simpleButtonKopiuj.TabIndex = 6;
            this.simpleButtonKopiuj.Text = "&Kopiuj";
            this.toolTip1.SetToolTip(this.simpleButtonKopiuj, "Kopiowanie zlecenia");
            this.simpleButtonKopiuj.Click += new System.EventHandler(this.simpleButtonKopiuj_Click);
            // 
            // cmdDel
            // 
            this.cmdDel.AccessibleDescription = "Usuń zlecenie";
            this.cmdDel.AccessibleName = "Usuń zlecenie";
            this.cmdDel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.cmdDel.Location = new System.Drawing.Point(277, 451);
            this.cmdDel.Name = "cmdDel";
            this.cmdDel.Size = new System.Drawing.Size(38, 37);
            this.cmdDel.StyleController = this.layoutControl1;
            this.cmdDel.TabIndex = 5;
            this.cmdDel.Text = "&Usuń";
            this.toolTip1.SetToolTip(this.cmdDel, "Usuwanie zlecenia");
            this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
            // 
            // rgWyborListy
            // 
            this.rgWyborListy.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.rgWyborListy.Location = new System.Drawing.Point(12, 451);
            this.rgWyborListy.Name = "rgWyborListy";
            this.rgWyborListy.Properties.AccessibleDescription = "Filtr zleceń";
            this.rgWyborListy.Properties.AccessibleName = "Filtr zleceń";
            this.rgWyborListy.Properties.Columns = 2;
            this.rgWyborListy.Properties.Items.AddRange(new RadioGroupItem[] {
            new RadioGroupItem(null, "Główne"),
            new RadioGroupItem(null, "Wszystkie")});
            this.rgWyborListy.Size = new System.Drawing.Size(161, 37);
            this.rgWyborListy.StyleController = this.layoutControl1;
            this.rgWyborListy.TabIndex = 2;
            this.rgWyborListy.SelectedIndexChanged += new System.EventHandler(this.rgWyborListy_SelectedIndexChanged);
            // 
            // checkEditOdswiezajZlecenia
            // 
            this.checkEditOdswiezajZlecenia.Location = new System.Drawing.Point(884, 420);
            this.checkEditOdswiezajZlecenia.Name = "checkEditOdswiezajZlecenia";
            this.checkEditOdswiezajZlecenia.Properties.Caption = "Odświeżaj";
            this.checkEditOdswiezajZlecenia.Size = new System.Drawing.Size(74, 20);
            this.checkEditOdswiezajZlecenia.StyleController = this.layoutControl1;
            this.checkEditOdswiezajZlecenia.TabIndex = 17;
            this.checkEditOdswiezajZlecenia.CheckedChanged += new System.EventHandler(this.checkEditOdswiezajZlecenia_CheckedChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem16,
            this.layoutControlGroup1,
            this.emptySpaceItem3});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(970, 515);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.gridControl1;
            this.layoutControlItem16.CustomizationFormText = "layoutControlItemGrid";
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem16.MinSize = new System.Drawing.Size(104, 24);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(950, 401);
            this.layoutControlItem16.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem15,
            this.emptySpaceItem1,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem9,
            this.emptySpaceItem2,
            this.layoutControlItem14,
            this.layoutControlItem8,
            this.layoutControlItem10,
            this.layoutControlItem17});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 401);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(950, 79);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.layoutControlItem15.Control = this.labelSortowanie;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem15.MaxSize = new System.Drawing.Size(280, 38);
            this.layoutControlItem15.MinSize = new System.Drawing.Size(57, 24);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(165, 38);
            this.layoutControlItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(165, 0);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 38);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(489, 38);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem11.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem11.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem11.Control = this.checkEditZakonczone;
            this.layoutControlItem11.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem11.Location = new System.Drawing.Point(654, 0);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(250, 38);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(125, 24);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(125, 38);
            this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.Text = "Zlecenia zakończone";
            this.layoutControlItem11.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextToControlDistance = 0;
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.buttonabc;
            this.layoutControlItem12.Location = new System.Drawing.Point(779, 0);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(95, 38);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(55, 24);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(55, 38);
            this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.buttonBlyskawica;
            this.layoutControlItem13.Location = new System.Drawing.Point(834, 0);
            this.layoutControlItem13.MaxSize = new System.Drawing.Size(78, 38);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(38, 24);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(38, 38);
            this.layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.rgWyborListy;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 38);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(280, 50);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(165, 38);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(165, 41);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cmdAdd;
            this.layoutControlItem2.Location = new System.Drawing.Point(165, 38);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(46, 38);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(46, 41);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.cmdEdit;
            this.layoutControlItem3.Location = new System.Drawing.Point(211, 38);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(54, 38);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(54, 41);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cmdDel;
            this.layoutControlItem4.Location = new System.Drawing.Point(265, 38);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(42, 38);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(42, 41);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.simpleButtonKopiuj;
            this.layoutControlItem5.Location = new System.Drawing.Point(307, 38);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(47, 38);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(47, 41);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.simpleButtonOdswiez;
            this.layoutControlItem6.Location = new System.Drawing.Point(354, 38);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(26, 38);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(26, 41);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.buttonPodglad;
            this.layoutControlItem7.Location = new System.Drawing.Point(380, 38);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(26, 38);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(26, 41);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.simpleButtonMaterialy;
            this.layoutControlItem9.Location = new System.Drawing.Point(432, 38);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(56, 38);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(81, 41);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(676, 38);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 50);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 38);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(164, 41);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.cmdExit;
            this.layoutControlItem14.Location = new System.Drawing.Point(840, 38);
            this.layoutControlItem14.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem14.MinSize = new System.Drawing.Size(48, 38);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(110, 41);
            this.layoutControlItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.cmdFind;
            this.layoutControlItem8.Location = new System.Drawing.Point(406, 38);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(26, 38);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(26, 41);
            this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.formLay;
            this.layoutControlItem10.Location = new System.Drawing.Point(513, 38);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem10.Size = new System.Drawing.Size(163, 41);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem17.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem17.Control = this.checkEditOdswiezajZlecenia;
            this.layoutControlItem17.Location = new System.Drawing.Point(872, 0);
            this.layoutControlItem17.MinSize = new System.Drawing.Size(78, 24);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(78, 38);
            this.layoutControlItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 480);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 15);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(104, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(950, 15);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // xpCollectionWydzialy
            // 
            this.xpCollectionWydzialy.ObjectType = typeof(XpoWydzialy);
            this.xpCollectionWydzialy.Sorting.AddRange(new DevExpress.Xpo.SortProperty[] {
            new DevExpress.Xpo.SortProperty("[Kolejnosc]", DevExpress.Xpo.DB.SortingDirection.Ascending)});
            this.xpCollectionWydzialy.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollection_ResolveSession);
            // 
            // timer
            // 
            this.timer.Interval = 300000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // Zlecenia
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.AutoScroll = true;
            this.CancelButton = this.cmdExit;
            this.ClientSize = new System.Drawing.Size(970, 515);
            this.Controls.Add(this.layoutControl1);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(800, 474);
            this.Name = "Zlecenia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zlecenia";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Zlecenia_Closing);
            this.Closed += new System.EventHandler(this.Zlecenia_Closed);
            this.Deactivate += new System.EventHandler(this.Zlecenia_Deactivate);
            this.Load += new System.EventHandler(this.Zlecenia_Load);
            this.Enter += new System.EventHandler(this.Zlecenia_Enter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Zlecenia_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionZlecenia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdvBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditZakonczone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgWyborListy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditOdswiezajZlecenia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionWydzialy)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
