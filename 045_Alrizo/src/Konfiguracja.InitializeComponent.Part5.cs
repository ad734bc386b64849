namespace Alrizo
{
    public partial class Konfiguracja
    {
        private void InitializeComponentPart5() {
            this.checkEditCzyPrzydzielacKodemPaskowym.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyPrzydzielacKodemPaskowym.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyPrzydzielacKodemPaskowym.Size = new System.Drawing.Size(554, 22);
            this.checkEditCzyPrzydzielacKodemPaskowym.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyPrzydzielacKodemPaskowym.TabIndex = 66;
            this.checkEditCzyPrzydzielacKodemPaskowym.ToolTip = "Czy można przydzielać (przy automatycznym raportowaniu) pracownika czytnikiem kodó" +
    "w paskowych";
            //CHECK CZY ZEZWALAC NA RAPORTOWANIE PONAD PLANOWANA ILOSC
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.Location = new System.Drawing.Point(24, 151);
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.Name = "checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc";
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.Properties.Caption = "Czy zezwalać na raportowanie ponad planowaną ilość";
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.Size = new System.Drawing.Size(554, 22);
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.TabIndex = 67;
            this.checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.ToolTip = "Czy można przydzielać (przy automatycznym raportowaniu) pracownika czytnikiem kodó" +
    "w paskowych";
            //CHECK CZY ZEZWALAC NA SCIAGANIE REZERWACJI Z INNYCH ZLECEN
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.Location = new System.Drawing.Point(24, 177);
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.Name = "checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen";
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.Properties.Caption = "Czy zezwalać na ściąganie rezerwacji z innych zleceń?";
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.Size = new System.Drawing.Size(554, 22);
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.TabIndex = 68;
            this.checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.ToolTip = "Czy można przydzielać (przy automatycznym raportowaniu) pracownika czytnikiem kodó" +
    "w paskowych";
            // 
            // checkEditCzyUzywacNowegoPrzeliczaniaPW
            // 
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.Location = new System.Drawing.Point(24, 227);
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.Name = "checkEditCzyUzywacNowegoPrzeliczaniaPW";
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.Properties.Caption = "Czy korzystać z nowego sposobu przeliczania cen PW?";
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.Size = new System.Drawing.Size(554, 22);
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.TabIndex = 70;
            this.checkEditCzyUzywacNowegoPrzeliczaniaPW.ToolTip = "Należy podać poprawne precyzje dla towarów";
            // 
            // checkEditNowySposobRealizacjiZlecen
            // 
            this.checkEditNowySposobRealizacjiZlecen.Location = new System.Drawing.Point(594, 80);
            this.checkEditNowySposobRealizacjiZlecen.Name = "checkEditNowySposobRealizacjiZlecen";
            this.checkEditNowySposobRealizacjiZlecen.Properties.Caption = "Czy korzystać z nowego sposobu realizacji zleceń?";
            this.checkEditNowySposobRealizacjiZlecen.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditNowySposobRealizacjiZlecen.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditNowySposobRealizacjiZlecen.Size = new System.Drawing.Size(594, 22);
            this.checkEditNowySposobRealizacjiZlecen.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditNowySposobRealizacjiZlecen.TabIndex = 69;
            this.checkEditNowySposobRealizacjiZlecen.ToolTip = "Nowe ekrany i proces";
            this.checkEditNowySposobRealizacjiZlecen.EditValueChanged += new System.EventHandler(this.checkEditNowySposobRealizacjiZlecen_EditValueChanged);
            // 
            // checkEditRaportowanieZezwalacNaEdycjeOdpadow
            // 
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.Location = new System.Drawing.Point(594, 132);
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.Name = "checkEditRaportowanieZezwalacNaEdycjeOdpadow";
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.Properties.Caption = "Czy zezwalać na edycje odpadów?";
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.Size = new System.Drawing.Size(594, 22);
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.TabIndex = 70;
            this.checkEditRaportowanieZezwalacNaEdycjeOdpadow.ToolTip = "Nowe ekrany i proces";
            // 
            // checkEditRaportowanieZezwalacNaEdycjeBrakow
            // 
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.Location = new System.Drawing.Point(594, 158);
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.Name = "checkEditRaportowanieZezwalacNaEdycjeBrakow";
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.Properties.Caption = "Czy zezwalać na edycje braków?";
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.Size = new System.Drawing.Size(594, 22);
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.TabIndex = 71;
            this.checkEditRaportowanieZezwalacNaEdycjeBrakow.ToolTip = "Nowe ekrany i proces";
            // 
            // simpleButtonWydrukKartKomend
            // 
            this.simpleButtonWydrukKartKomend.Location = new System.Drawing.Point(582, 47);
            this.simpleButtonWydrukKartKomend.Name = "simpleButtonWydrukKartKomend";
            this.simpleButtonWydrukKartKomend.Size = new System.Drawing.Size(618, 22);
            this.simpleButtonWydrukKartKomend.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.simpleButtonWydrukKartKomend.TabIndex = 75;
            this.simpleButtonWydrukKartKomend.Text = "Wydruk karty komend";
            this.simpleButtonWydrukKartKomend.Click += new System.EventHandler(this.cmdDrukKk_Click);
            // 
            // comboBoxEtPortName
            // 
            this.comboBoxEtPortName.EditValue = "Lpt1:";
            this.comboBoxEtPortName.Location = new System.Drawing.Point(606, 235);
            this.comboBoxEtPortName.Name = "comboBoxEtPortName";
            this.comboBoxEtPortName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEtPortName.Properties.Items.AddRange(new object[] {
            "Lpt1:",
            "Lpt2:"});
            this.comboBoxEtPortName.Size = new System.Drawing.Size(570, 20);
            this.comboBoxEtPortName.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.comboBoxEtPortName.TabIndex = 50;
            // 
            // comboBoxEtPortSpeed
            // 
            this.comboBoxEtPortSpeed.EditValue = "9600";
            this.comboBoxEtPortSpeed.Location = new System.Drawing.Point(606, 275);
            this.comboBoxEtPortSpeed.Name = "comboBoxEtPortSpeed";
            this.comboBoxEtPortSpeed.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEtPortSpeed.Properties.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "",
            ""});
            this.comboBoxEtPortSpeed.Size = new System.Drawing.Size(570, 20);
            this.comboBoxEtPortSpeed.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.comboBoxEtPortSpeed.TabIndex = 52;
            // 
            // radioGroupwyswietlajPytanieOWydrukZlecenia
            // 
            this.radioGroupwyswietlajPytanieOWydrukZlecenia.EditValue = "Pytac";
            this.radioGroupwyswietlajPytanieOWydrukZlecenia.Location = new System.Drawing.Point(24, 63);
            this.radioGroupwyswietlajPytanieOWydrukZlecenia.Name = "radioGroupwyswietlajPytanieOWydrukZlecenia";
            this.radioGroupwyswietlajPytanieOWydrukZlecenia.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Pytac", "Pytać"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("NiePytacNieDrukowac", "Nie pytać i nie drukować"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("NiePytacDrukowac", "Nie pytać i drukować")});
            this.radioGroupwyswietlajPytanieOWydrukZlecenia.Size = new System.Drawing.Size(1176, 50);
            this.radioGroupwyswietlajPytanieOWydrukZlecenia.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.radioGroupwyswietlajPytanieOWydrukZlecenia.TabIndex = 0;
            // 
            // checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia
            // 
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.EditValue = true;
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.Location = new System.Drawing.Point(24, 117);
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.Name = "checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia";
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.Properties.Caption = "Wyświetlać komunikat \"Czy potwierdzasz wykonanie zlecenia\".";
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.Size = new System.Drawing.Size(1176, 20);
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.TabIndex = 2;
            // 
            // checkEditwyswietlajKomUtworzeniaDokumentuWysylki
            // 
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylki.EditValue = true;
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylki.Location = new System.Drawing.Point(24, 141);
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylki.Name = "checkEditwyswietlajKomUtworzeniaDokumentuWysylki";
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylki.Properties.Caption = "Wyświetlać komunikat \"Utworzono dokument wysyłki\"";
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylki.Size = new System.Drawing.Size(1176, 20);
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylki.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditwyswietlajKomUtworzeniaDokumentuWysylki.TabIndex = 3;
            // 
            // checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz
            // 
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.EditValue = true;
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.Location = new System.Drawing.Point(24, 165);
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.Name = "checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz";
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.Properties.Caption = "Wyświetlać \"Raport wysyłki zleceń\" po jego zminanie na WZ.";
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.Size = new System.Drawing.Size(1176, 20);
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.TabIndex = 4;
            // 
            // checkEditwyswietlajKomRaporrKomWystawionoDokument
            // 
            this.checkEditwyswietlajKomRaporrKomWystawionoDokument.Location = new System.Drawing.Point(24, 189);
            this.checkEditwyswietlajKomRaporrKomWystawionoDokument.Name = "checkEditwyswietlajKomRaporrKomWystawionoDokument";
            this.checkEditwyswietlajKomRaporrKomWystawionoDokument.Properties.Caption = "Wyświetlać \"Wystawiono dokument\" przy raportowaniu i wydawaniu.";
            this.checkEditwyswietlajKomRaporrKomWystawionoDokument.Size = new System.Drawing.Size(1176, 20);
            this.checkEditwyswietlajKomRaporrKomWystawionoDokument.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditwyswietlajKomRaporrKomWystawionoDokument.TabIndex = 5;
            // 
            // checkEditwyswietlajKomCzyPrzydzielicPracownika
            // 
            this.checkEditwyswietlajKomCzyPrzydzielicPracownika.EditValue = true;
            this.checkEditwyswietlajKomCzyPrzydzielicPracownika.Location = new System.Drawing.Point(24, 213);
            this.checkEditwyswietlajKomCzyPrzydzielicPracownika.Name = "checkEditwyswietlajKomCzyPrzydzielicPracownika";
            this.checkEditwyswietlajKomCzyPrzydzielicPracownika.Properties.Caption = "Wyświetlać \"Czy przydzielić pracownika\" - przy automatycznym raportowaniu";
            this.checkEditwyswietlajKomCzyPrzydzielicPracownika.Size = new System.Drawing.Size(1176, 20);
            this.checkEditwyswietlajKomCzyPrzydzielicPracownika.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditwyswietlajKomCzyPrzydzielicPracownika.TabIndex = 6;
            // 
            // checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt
            // 
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt.Location = new System.Drawing.Point(24, 237);
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt.Name = "checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt";
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt.Properties.Caption = "Czy wyświetlać pytanie o kopiowanie struktury przy zmianie towaru na produkt?";
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt.Size = new System.Drawing.Size(1176, 20);
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt.TabIndex = 7;
            // 
            // textCmdKkRapStart
            // 
            this.textCmdKkRapStart.EditValue = "001";
            this.textCmdKkRapStart.Location = new System.Drawing.Point(491, 106);
            this.textCmdKkRapStart.Name = "textCmdKkRapStart";
            this.textCmdKkRapStart.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textCmdKkRapStart.Properties.Appearance.Options.UseFont = true;
            this.textCmdKkRapStart.Size = new System.Drawing.Size(697, 24);
            this.textCmdKkRapStart.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.textCmdKkRapStart.TabIndex = 34;
            // 
            // textCmdKkRapStop
            // 
            this.textCmdKkRapStop.EditValue = "002";
            this.textCmdKkRapStop.Location = new System.Drawing.Point(491, 134);
            this.textCmdKkRapStop.Name = "textCmdKkRapStop";
            this.textCmdKkRapStop.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textCmdKkRapStop.Properties.Appearance.Options.UseFont = true;
            this.textCmdKkRapStop.Size = new System.Drawing.Size(697, 24);
            this.textCmdKkRapStop.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.textCmdKkRapStop.TabIndex = 40;
            // 
            // textCmdKkOperStart
            // 
            this.textCmdKkOperStart.EditValue = "011";
            this.textCmdKkOperStart.Location = new System.Drawing.Point(491, 162);
            this.textCmdKkOperStart.Name = "textCmdKkOperStart";
            this.textCmdKkOperStart.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textCmdKkOperStart.Properties.Appearance.Options.UseFont = true;
            this.textCmdKkOperStart.Size = new System.Drawing.Size(697, 24);
            this.textCmdKkOperStart.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.textCmdKkOperStart.TabIndex = 41;
            // 
            // textCmdKkOperStop
            // 
            this.textCmdKkOperStop.EditValue = "012";
            this.textCmdKkOperStop.Location = new System.Drawing.Point(491, 190);
            this.textCmdKkOperStop.Name = "textCmdKkOperStop";
            this.textCmdKkOperStop.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textCmdKkOperStop.Properties.Appearance.Options.UseFont = true;
            this.textCmdKkOperStop.Size = new System.Drawing.Size(697, 24);
            this.textCmdKkOperStop.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.textCmdKkOperStop.TabIndex = 42;
            // 
            // spinEditRok
            // 
            this.spinEditRok.EditValue = new decimal(new int[] {
            2006,
            0,
            0,
            0});
            this.spinEditRok.Location = new System.Drawing.Point(479, 47);
            this.spinEditRok.Name = "spinEditRok";
            this.spinEditRok.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditRok.Size = new System.Drawing.Size(163, 20);
            this.spinEditRok.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditRok.TabIndex = 0;
            // 
            // spinEditDni
            // 
            this.spinEditDni.EditValue = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.spinEditDni.Location = new System.Drawing.Point(479, 71);
            this.spinEditDni.Name = "spinEditDni";
            this.spinEditDni.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditDni.Size = new System.Drawing.Size(163, 20);
            this.spinEditDni.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditDni.TabIndex = 1;
            //
            // spinEditDlugoscNumeruZlecenia
            // 
            this.spinEditDlugoscNumeruZlecenia.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spinEditDlugoscNumeruZlecenia.Location = new System.Drawing.Point(479, 95);
            this.spinEditDlugoscNumeruZlecenia.Name = "spinEditDlugoscNumeruZlecenia";
            this.spinEditDlugoscNumeruZlecenia.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditDlugoscNumeruZlecenia.Properties.IsFloatValue = false;
            this.spinEditDlugoscNumeruZlecenia.Properties.Mask.EditMask = "N00";
            this.spinEditDlugoscNumeruZlecenia.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.spinEditDlugoscNumeruZlecenia.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spinEditDlugoscNumeruZlecenia.Size = new System.Drawing.Size(163, 20);
            this.spinEditDlugoscNumeruZlecenia.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditDlugoscNumeruZlecenia.TabIndex = 60;
            this.spinEditDlugoscNumeruZlecenia.ToolTip = "Ilość znaków numeru zlecenia";
            this.spinEditDlugoscNumeruZlecenia.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEditDlugoscNumeruZlecenia_EditValueChanging);
            // 
            // radioGroupFormatCzasu
            // 
            this.radioGroupFormatCzasu.EditValue = 0;
            this.radioGroupFormatCzasu.Location = new System.Drawing.Point(646, 63);
            this.radioGroupFormatCzasu.Name = "radioGroupFormatCzasu";
            this.radioGroupFormatCzasu.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Pełny"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "HH:mm:ss")});
            this.radioGroupFormatCzasu.Size = new System.Drawing.Size(554, 66);
            this.radioGroupFormatCzasu.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.radioGroupFormatCzasu.TabIndex = 71;
            // 
            // radioGroupRodzajZalacznikow
            // 
            this.radioGroupRodzajZalacznikow.EditValue = 0;
            this.radioGroupRodzajZalacznikow.Location = new System.Drawing.Point(646, 149);
            this.radioGroupRodzajZalacznikow.Name = "radioGroupRodzajZalacznikow";
            this.radioGroupRodzajZalacznikow.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Plikowe"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Bazodanowe")});
            this.radioGroupRodzajZalacznikow.Size = new System.Drawing.Size(554, 42);
            this.radioGroupRodzajZalacznikow.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.radioGroupRodzajZalacznikow.TabIndex = 67;
            //
            // checkEditCloseLista
            // 
            this.checkEditCloseLista.Location = new System.Drawing.Point(24, 143);
            this.checkEditCloseLista.Name = "checkEditCloseLista";
            this.checkEditCloseLista.Properties.Caption = "Zamykanie listy składników podczas dodawania";
            this.checkEditCloseLista.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCloseLista.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCloseLista.Size = new System.Drawing.Size(618, 22);
            this.checkEditCloseLista.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCloseLista.TabIndex = 44;
            this.checkEditCloseLista.ToolTip = "Czy w trakcie dodawania składników zamykać listę";
            
            //
            // spinEditWdrIlMiejsc
            //
            this.spinEditWdrIlMiejsc.EditValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.spinEditWdrIlMiejsc.Location = new System.Drawing.Point(491, 512);
            this.spinEditWdrIlMiejsc.Name = "spinEditWdrIlMiejsc";
            this.spinEditWdrIlMiejsc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditWdrIlMiejsc.Properties.IsFloatValue = false;
            this.spinEditWdrIlMiejsc.Properties.Mask.EditMask = "N00";
            this.spinEditWdrIlMiejsc.Size = new System.Drawing.Size(697, 20);
            this.spinEditWdrIlMiejsc.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.spinEditWdrIlMiejsc.TabIndex = 55;
            // 
            // buttonEditWdrLogo
            // 
            this.buttonEditWdrLogo.Location = new System.Drawing.Point(491, 488);
            this.buttonEditWdrLogo.Name = "buttonEditWdrLogo";
            this.buttonEditWdrLogo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditWdrLogo.Properties.ReadOnly = true;
            this.buttonEditWdrLogo.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditWdrLogo_Properties_ButtonClick);
            this.buttonEditWdrLogo.Size = new System.Drawing.Size(697, 20);
            this.buttonEditWdrLogo.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.buttonEditWdrLogo.TabIndex = 53;
            //
            // comboBoxWzorWydruku
            //
            this.comboBoxWzorWydruku.EditValue = "";
            this.comboBoxWzorWydruku.Location = new System.Drawing.Point(479, 119);
            this.comboBoxWzorWydruku.Name = "comboBoxWzorWydruku";
            this.comboBoxWzorWydruku.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxWzorWydruku.Size = new System.Drawing.Size(163, 20);
            this.comboBoxWzorWydruku.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.comboBoxWzorWydruku.TabIndex = 62;
            //
            //checkWybierzDomyslnaKonfiguracjeDlaWydruku
            //
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.Location = new System.Drawing.Point(646, 221);
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.Name = "checkWybierzDomyslnaKonfiguracjeDlaWydruku";
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.Properties.Caption = "Wybierz domyślną konfigurację wydruku?";
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.Size = new System.Drawing.Size(554, 22);
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.TabIndex = 74;
            this.checkWybierzDomyslnaKonfiguracjeDlaWydruku.ToolTip = "Czy w trakcie dodawania składników zamykać listę";
            //
            // checkEditUjemneSkladniki
            //
            this.checkEditUjemneSkladniki.Location = new System.Drawing.Point(24, 169);
            this.checkEditUjemneSkladniki.Name = "checkEditUjemneSkladniki";
            this.checkEditUjemneSkladniki.Properties.Caption = "Ujemne składniki produktów";
            this.checkEditUjemneSkladniki.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditUjemneSkladniki.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditUjemneSkladniki.Size = new System.Drawing.Size(618, 22);
            this.checkEditUjemneSkladniki.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditUjemneSkladniki.TabIndex = 57;
            this.checkEditUjemneSkladniki.ToolTip = "Czy zezwalać na ulemne składniki produktów (generujące PW na składniki w trakcie r" +
    "aportowania)";
            //
            // checkEditCzyUslugi
            // 
            this.checkEditCzyUslugi.Location = new System.Drawing.Point(24, 195);
            this.checkEditCzyUslugi.Name = "checkEditCzyUslugi";
            this.checkEditCzyUslugi.Properties.Caption = "Czy wyświetlać usługi";
            this.checkEditCzyUslugi.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCzyUslugi.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCzyUslugi.Size = new System.Drawing.Size(618, 22);
            this.checkEditCzyUslugi.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCzyUslugi.TabIndex = 58;
            this.checkEditCzyUslugi.ToolTip = "CZy wyświetlać na liście składników usługi";
            //
            //checkEditPokazywacKosztyZarzadu
            //
            this.checkEditPokazywacKosztyZarzadu.Location = new System.Drawing.Point(24, 221);
            this.checkEditPokazywacKosztyZarzadu.Name = "checkEditPokazywacKosztyZarzadu";
            this.checkEditPokazywacKosztyZarzadu.Properties.Caption = "Czy pokazywać koszty zarządu?";
            this.checkEditPokazywacKosztyZarzadu.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditPokazywacKosztyZarzadu.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditPokazywacKosztyZarzadu.Size = new System.Drawing.Size(618, 22);
            this.checkEditPokazywacKosztyZarzadu.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditPokazywacKosztyZarzadu.TabIndex = 63;
            this.checkEditPokazywacKosztyZarzadu.ToolTip = "CZy wyświetlać na liście składników usługi";
            //
            // checkEditPokazujOperacje
            // 
            this.checkEditPokazujOperacje.Location = new System.Drawing.Point(24, 247);
            this.checkEditPokazujOperacje.Name = "checkEditPokazujOperacje";
            this.checkEditPokazujOperacje.Properties.Caption = "Czy pokazywać operacje w strukturze?";
            this.checkEditPokazujOperacje.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditPokazujOperacje.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditPokazujOperacje.Size = new System.Drawing.Size(618, 22);
            this.checkEditPokazujOperacje.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditPokazujOperacje.TabIndex = 64;
            this.checkEditPokazujOperacje.ToolTip = "CZy wyświetlać na liście składników usługi";
            // 
            //checkEditCenyWStrukturze
            //
            this.checkEditCenyWStrukturze.Location = new System.Drawing.Point(24, 299);
            this.checkEditCenyWStrukturze.Name = "checkEditCenyWStrukturze";
            this.checkEditCenyWStrukturze.Properties.Caption = "Czy pokazywać ceny/koszty w strukturze?";
            this.checkEditCenyWStrukturze.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditCenyWStrukturze.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditCenyWStrukturze.Size = new System.Drawing.Size(618, 22);
            this.checkEditCenyWStrukturze.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditCenyWStrukturze.TabIndex = 65;
            this.checkEditCenyWStrukturze.ToolTip = "Czy wyświetlać kolumny cen/kosztów w strukturze?";
            // 
            //checkArchiwalneStruktury
            //
            this.checkArchiwalneStruktury.Location = new System.Drawing.Point(24, 325);
            this.checkArchiwalneStruktury.Name = "checkArchiwalneStruktury";
            this.checkArchiwalneStruktury.Properties.Caption = "Czy pokazywać archiwalne struktury?";
            this.checkArchiwalneStruktury.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkArchiwalneStruktury.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkArchiwalneStruktury.Size = new System.Drawing.Size(618, 22);
            this.checkArchiwalneStruktury.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkArchiwalneStruktury.TabIndex = 66;
            this.checkArchiwalneStruktury.ToolTip = "Czy pokazywać archiwalne struktury?";
            //
            // checkAutomatyczneWyliczanieIloscOdpadu
            //
            this.checkAutomatyczneWyliczanieIloscOdpadu.Location = new System.Drawing.Point(24, 377);
            this.checkAutomatyczneWyliczanieIloscOdpadu.Name = "checkAutomatyczneWyliczanieIloscOdpadu";
            this.checkAutomatyczneWyliczanieIloscOdpadu.Properties.Caption = "Czy automatycznie wyliczać ilość odpadu?";
            this.checkAutomatyczneWyliczanieIloscOdpadu.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkAutomatyczneWyliczanieIloscOdpadu.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkAutomatyczneWyliczanieIloscOdpadu.Size = new System.Drawing.Size(618, 22);
            this.checkAutomatyczneWyliczanieIloscOdpadu.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkAutomatyczneWyliczanieIloscOdpadu.TabIndex = 69;
            this.checkAutomatyczneWyliczanieIloscOdpadu.ToolTip = "Czy automatycznie wyliczac ilość odpadu?";
            //
            // checkEditAktualizowacTowaryPrzyUruchamianiu
            //
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.Location = new System.Drawing.Point(24, 403);
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.Name = "checkEditAktualizowacTowaryPrzyUruchamianiu";
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.Properties.Caption = "Czy aktualizować towary przy uruchamianiu?";
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.Size = new System.Drawing.Size(618, 22);
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.TabIndex = 70;
            this.checkEditAktualizowacTowaryPrzyUruchamianiu.ToolTip = "Czy uruchamiać proces aktualizacji kartoteki przy starcie programu?";
            //
            // checkEditUzywacNowegoEkranuStruktury
            //
            this.checkEditUzywacNowegoEkranuStruktury.Location = new System.Drawing.Point(24, 429);
            this.checkEditUzywacNowegoEkranuStruktury.Name = "checkEditUzywacNowegoEkranuStruktury";
            this.checkEditUzywacNowegoEkranuStruktury.Properties.Caption = "Używaj nowego ekranu edycji struktury?";
            this.checkEditUzywacNowegoEkranuStruktury.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditUzywacNowegoEkranuStruktury.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.checkEditUzywacNowegoEkranuStruktury.Size = new System.Drawing.Size(618, 22);
            this.checkEditUzywacNowegoEkranuStruktury.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkEditUzywacNowegoEkranuStruktury.TabIndex = 73;
            this.checkEditUzywacNowegoEkranuStruktury.ToolTip = "Czy uruchamiać proces aktualizacji kartoteki przy starcie programu?";
            // 
            // checkedListBoxControlKomunikaty
            // 
            this.checkedListBoxControlKomunikaty.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Są wszystkie surowce dla tych zleceń. Czy wyświetlić listę?", System.Windows.Forms.CheckState.Checked)});
            this.checkedListBoxControlKomunikaty.Location = new System.Drawing.Point(24, 47);
            this.checkedListBoxControlKomunikaty.Name = "checkedListBoxControlKomunikaty";
            this.checkedListBoxControlKomunikaty.Size = new System.Drawing.Size(1176, 532);
            this.checkedListBoxControlKomunikaty.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.checkedListBoxControlKomunikaty.TabIndex = 4;

            // lookUpEditProdukcjaRw
            this.lookUpEditProdukcjaRw.Location = new System.Drawing.Point(491, 82);
            this.lookUpEditProdukcjaRw.Name = "lookUpEditProdukcjaRw";
            this.lookUpEditProdukcjaRw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditProdukcjaRw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditProdukcjaRw.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditProdukcjaRw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditProdukcjaRw.Properties.NullText = "";
            this.lookUpEditProdukcjaRw.Properties.ValueMember = "ID";
            this.lookUpEditProdukcjaRw.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditProdukcjaRw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditProdukcjaRw.TabIndex = 70;
            // 
            // lookUpEditSurMatRW
            // 
            this.lookUpEditSurMatRW.Location = new System.Drawing.Point(491, 159);
            this.lookUpEditSurMatRW.Name = "lookUpEditSurMatRW";
            this.lookUpEditSurMatRW.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditSurMatRW.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditSurMatRW.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditSurMatRW.Properties.DisplayMember = "Nazwa";
            this.lookUpEditSurMatRW.Properties.NullText = "";
            this.lookUpEditSurMatRW.Properties.ValueMember = "ID";
            this.lookUpEditSurMatRW.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditSurMatRW.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditSurMatRW.TabIndex = 63;
            // 
            // lookUpEditSurPolRw
            // 
            this.lookUpEditSurPolRw.Location = new System.Drawing.Point(491, 111);
            this.lookUpEditSurPolRw.Name = "lookUpEditSurPolRw";
            this.lookUpEditSurPolRw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditSurPolRw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditSurPolRw.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditSurPolRw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditSurPolRw.Properties.NullText = "";
            this.lookUpEditSurPolRw.Properties.ValueMember = "ID";
            this.lookUpEditSurPolRw.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditSurPolRw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditSurPolRw.TabIndex = 65;
            // 
            // lookUpEditOdpadRw
            // 
            this.lookUpEditOdpadRw.Location = new System.Drawing.Point(491, 135);
            this.lookUpEditOdpadRw.Name = "lookUpEditOdpadRw";
            this.lookUpEditOdpadRw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditOdpadRw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditOdpadRw.Properties.DataSource = this.dataViewKategorie;
            this.lookUpEditOdpadRw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditOdpadRw.Properties.NullText = "";
            this.lookUpEditOdpadRw.Properties.ValueMember = "ID";
            this.lookUpEditOdpadRw.Size = new System.Drawing.Size(697, 20);
            this.lookUpEditOdpadRw.StyleController = this.KonfiguracjalayoutControl1ConvertedLayout;
            this.lookUpEditOdpadRw.TabIndex = 66;
            //
            // lookUpEditBrakiRw
            // 
            this.lookUpEditBrakiRw.Location = new System.Drawing.Point(491, 183);
            this.lookUpEditBrakiRw.Name = "lookUpEditBrakiRw";
            this.lookUpEditBrakiRw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditBrakiRw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 30, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 38, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Podtytul", "Podtytul", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditBrakiRw.Properties.DataSource = this.dataViewKategorie;
        }
    }
}
