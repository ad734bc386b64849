/*
 * A configuration form that moves settings between its editors and the program's stores. Three
 * fonts (application, structure and global) and their text colours live in form fields:
 * inicjalizujCzcionki copies those fields into the editors, and zapiszCzcionki rebuilds the fields
 * from the editors. Saving first runs zapiszCzcionki, then copies every editor into a
 * per-application config, a global config, Param, LocalParam and the command codes. It then closes
 * the form and persists both configs. When the form closes, Db.Global is reloaded, and the
 * zmianaDlugosciNumeru flag set during saving decides whether XpoZlecenia.SetDlugoscNumeru runs.
 */
namespace Alrizo
{
    using AppTools;
    using DevExpress.Data.Filtering;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraTreeList;
    using Alrizo.Baza;
    using Alrizo.Baza.Tabele;
    using Alrizo.Core;
    using Alrizo.Core.CustomFilterOperators;
    using Alrizo.Core.Enums;
    using static Alrizo.Core.Helpers.FormatowanieCzasu;
    using Alrizo.Types;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class Konfiguracja : RibbonForm
    {
        /// <summary>
        /// Pushes the three font fields and three colour fields into their editors, the reverse of
        /// zapiszCzcionki. The font dialog handlers call it to refresh the editors after a new font
        /// is chosen.
        /// </summary>
        private void inicjalizujCzcionki()
        {
            textBoxNazwaCzcionki1.Text = czcionkaAplikacji.FontFamily.Name;
            textBoxNazwaCzcionki2.Text = czcionkaStruktur.FontFamily.Name;
            textBoxNazwaCzcionkiGlobalna.Text = czcionkaGlobalna.FontFamily.Name;

            checkBoxBold1.Checked = czcionkaAplikacji.Bold;
            checkBoxItalic1.Checked = czcionkaAplikacji.Italic;
            checkBoxUnderline1.Checked = czcionkaAplikacji.Underline;
            checkBoxBold2.Checked = czcionkaStruktur.Bold;
            checkBoxItalic2.Checked = czcionkaStruktur.Italic;
            checkBoxUnderline2.Checked = czcionkaStruktur.Underline;
            checkBoxBoldGlobalna.Checked = czcionkaGlobalna.Bold;
            checkBoxItalicGlobalna.Checked = czcionkaGlobalna.Italic;
            checkBoxUnderlineGlobalna.Checked = czcionkaGlobalna.Underline;

            // Font.Size is a float and the spin editor takes a decimal, so each size is converted
            // here; zapiszCzcionki converts it back with a float cast.
            spinEditRozmiarAp.Value = (decimal)czcionkaAplikacji.Size;
            spinEditRozmiarSt.Value = (decimal)czcionkaStruktur.Size;
            spinEditRozmiarGlobalna.Value = (decimal)czcionkaGlobalna.Size;

            colorEditAp.Color = kolorTekstuAplikacji;
            colorEditStr.Color = kolorTekstuStruktur;
            colorEditGlobalna.Color = kolorTekstuGlobalny;
        }

        /// <summary>
        /// Rebuilds the three Font fields and three colour fields from the editors. Each font's
        /// style is built from its bold, italic and underline checkboxes, and its name and size
        /// come from the text box and spin editor.
        /// </summary>
        private void zapiszCzcionki()
        {
            // Every style starts as Regular, so a group with no boxes ticked produces a plain
            // font.
            FontStyle styl1 = FontStyle.Regular;
            FontStyle styl2 = FontStyle.Regular;
            FontStyle styl3 = FontStyle.Regular;

            // The nested branches give the same result as OR-ing the flag of each ticked box. For
            // example, bold unticked with italic and underline ticked takes the else branch, sets
            // Italic, then adds Underline, giving Italic | Underline.
            if (checkBoxBold1.Checked)
            {
                styl1 = FontStyle.Bold;
                if (checkBoxItalic1.Checked)
                {
                    styl1 |= FontStyle.Italic;
                    if (checkBoxUnderline1.Checked)
                    {
                        styl1 |= FontStyle.Underline;
                    }
                }
                else
                {
                    if (checkBoxUnderline1.Checked)
                    {
                        styl1 |= FontStyle.Underline;
                    }
                }
            }
            else
            {
                if (checkBoxItalic1.Checked)
                {
                    styl1 = FontStyle.Italic;
                    if (checkBoxUnderline1.Checked)
                    {
                        styl1 |= FontStyle.Underline;
                    }
                }
                else
                {
                    if (checkBoxUnderline1.Checked)
                    {
                        styl1 = FontStyle.Underline;
                    }
                }
            }
            // Same branching for the structure font, driven by the second checkbox set.
            if (checkBoxBold2.Checked)
            {
                styl2 = FontStyle.Bold;
                if (checkBoxItalic2.Checked)
                {
                    styl2 |= FontStyle.Italic;
                    if (checkBoxUnderline2.Checked)
                    {
                        styl2 |= FontStyle.Underline;
                    }
                }
                else
                {
                    if (checkBoxUnderline2.Checked)
                    {
                        styl2 |= FontStyle.Underline;
                    }
                }
            }
            else
            {
                if (checkBoxItalic2.Checked)
                {
                    styl2 = FontStyle.Italic;
                    if (checkBoxUnderline2.Checked)
                    {
                        styl2 |= FontStyle.Underline;
                    }
                }
                else
                {
                    if (checkBoxUnderline2.Checked)
                    {
                        styl2 = FontStyle.Underline;
                    }
                }
            }

            // Same branching for the global font, driven by the Globalna checkboxes.
            if (checkBoxBoldGlobalna.Checked)
            {
                styl3 = FontStyle.Bold;
                if (checkBoxItalicGlobalna.Checked)
                {
                    styl3 |= FontStyle.Italic;
                    if (checkBoxUnderlineGlobalna.Checked)
                    {
                        styl3 |= FontStyle.Underline;
                    }
                }
                else
                {
                    if (checkBoxUnderlineGlobalna.Checked)
                    {
                        styl3 |= FontStyle.Underline;
                    }
                }
            }
            else
            {
                if (checkBoxItalicGlobalna.Checked)
                {
                    styl3 = FontStyle.Italic;
                    if (checkBoxUnderlineGlobalna.Checked)
                    {
                        styl3 |= FontStyle.Underline;
                    }
                }
                else
                {
                    if (checkBoxUnderlineGlobalna.Checked)
                    {
                        styl3 = FontStyle.Underline;
                    }
                }
            }

            // A new Font object replaces each field on every call, so whatever font a field held
            // before is discarded even if no editor changed. The family name is taken from the
            // text box as typed.
            czcionkaAplikacji = new Font(textBoxNazwaCzcionki1.Text, (float)spinEditRozmiarAp.Value, styl1);
            czcionkaStruktur = new Font(textBoxNazwaCzcionki2.Text, (float)spinEditRozmiarSt.Value, styl2);
            czcionkaGlobalna = new Font(textBoxNazwaCzcionkiGlobalna.Text, (float)spinEditRozmiarGlobalna.Value, styl3);

            // Colours are copied after the fonts so that both kinds of field reflect the editors
            // when buttonZapis_Click reads them.
            kolorTekstuAplikacji = colorEditAp.Color;
            kolorTekstuStruktur = colorEditStr.Color;
            kolorTekstuGlobalny = colorEditGlobalna.Color;
        }

        /// <summary>
        /// Saves every setting on the form. It loads both config objects and calls zapiszCzcionki
        /// so the font fields match the editors. It then copies each editor into its target, stores
        /// the command codes, closes the form, and persists both config objects. Several casts
        /// below throw if an editor is empty or holds an unexpected type, and any throw stops the
        /// save partway through.
        /// </summary>
        private void buttonZapis_Click(object sender, ItemClickEventArgs e)
        {
            KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();
            KonfigAplikacjiGlobalny konfigGlobalny = KonfigAplikacjiGlobalny.PobierzKonfig();

            // This must run before the font and colour fields are copied into konfig further down.
            // Otherwise edits made directly in the font editors since the last dialog would be
            // missing from the save.
            zapiszCzcionki();

            konfig.wyswietlajKomPotwierdzeniaWykonaniaZlecenia = checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.Checked;
            konfig.wyswietlajKomRaportWysylkiZlecenPoZmianieNaWz = checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.Checked;
            konfig.wyswietlajKomUtworzeniaDokumentuWysylki = checkEditwyswietlajKomUtworzeniaDokumentuWysylki.Checked;
            // The radio group's EditValue must be a string holding an enum member name. A null or
            // non-string value, or a name that is not in the enum, makes this line throw.
            konfig.wyswietlajPytanieOWydrukZlecenia = (EnumPytanieOWydrukZleceniaPrzyBilansowaniu)Enum.Parse(typeof(EnumPytanieOWydrukZleceniaPrzyBilansowaniu), (string)radioGroupwyswietlajPytanieOWydrukZlecenia.EditValue);
            konfig.wyswietlajKomRaportWystawionoDokument = checkEditwyswietlajKomRaporrKomWystawionoDokument.Checked;
            konfig.wyswietlajKomCzyPrzydzielicPracownika = checkEditwyswietlajKomCzyPrzydzielicPracownika.Checked;
            konfig.wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt = checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt.Checked;
            // The plain int cast truncates the decimal spin value. Convert.ToInt32, used for the
            // precision settings below, rounds to the nearest even integer instead, so 2.5 becomes
            // 2 there.
            konfig.AktualnyRok = (int)spinEditRok.Value;

            konfigGlobalny.IloscDni = (int)spinEditDni.Value;
            konfigGlobalny.ZamowieniaKodGenerujZlecenia = richTBKodGenerowaniaZlecen.Text;
            konfigGlobalny.ZamowieniaKodWyboruPozycjiDoGeneracji = richTBZamowieniaKodWyboruPozycjiDoGeneracji.Text;
            konfigGlobalny.ZamowieniaFiltr = rtbZamowieniaFiltr.Text;
            konfigGlobalny.PozycjaZamowieniaFiltr = rtbPozycjeZamowieniaFiltr.Text;
            konfigGlobalny.DomyslnyTypZleceniaDlaZamowien = comboBoxDomyslnyTypZleceniaDlaZamowien.Text;
            konfigGlobalny.DomyslnaIloscDniLadowanychDlaZamowien = (int)spinEditDomyslnaIloscLadowanychDniDlaZamowien.Value;
            konfigGlobalny.CzyWyswietlacOpcjeAktualizacjiStruktury = checkEditAktualizacjaStruktury.Checked;
            konfigGlobalny.PrognozaGenerujDlaWybranych = checkBoxPrognozaGenerujDlaWybranych.Checked;
            konfigGlobalny.MaksymalnaPrecyzja = Convert.ToInt32(spinEditDomyslnaPrecyzja.Value);
            konfigGlobalny.MaksymalnaPrecyzjaCeny = Convert.ToInt32(spinEditDomyslnaPrecyzjaCen.Value);
            konfigGlobalny.CzyUwzgledniacStanPrzyTworzeniuZlecenZZamowien = checkBoxZamowieniaUwzgledniajStan.Checked;
            konfigGlobalny.CzyUwzgledniacStanMinimalnyPrzyTworzeniuZlecenZZamowien = checkBoxZamowieniaUwzgledniajStanMinimalny.Checked;
            konfigGlobalny.OznaczajZamowieniaRealizowaneWMozarcie = checkBoxOznaczajZamowieniaJakoRealizowane.Checked;
            konfigGlobalny.UmozliwiajCzesciowaRealizacjeZamowien = checkUmozliwiajCzesciowaRealizacjeZamowien.Checked;
            konfigGlobalny.CzyUdostepniacEksportDanychZapotrzebowaniaDoBazyDanych = checkEditCzyUdostepniacEksportDoBazy.Checked;

            // These colours come straight from their colour editors and do not go through
            // zapiszCzcionki.
            konfig.ZleceniaNiePrzydzieloneTekst = cNieprzydzieloneTekst.Color;
            konfig.ZleceniaNiePrzydzieloneTekstZaznaczony = cNieprzydzieloneTekstZaznaczony.Color;
            konfig.ZleceniaNiePrzydzieloneTlo = cNieprzydzieloneTlo.Color;
            konfig.ZleceniaNiePrzydzieloneTloZaznaczone = cNieprzydzieloneTloZaznaczone.Color;
            konfig.ZleceniaPrzydzieloneTekst = cPrzydzieloneTekst.Color;
            konfig.ZleceniaPrzydzieloneTekstZaznaczony = cPrzydzieloneTekstZaznaczony.Color;
            konfig.ZleceniaPrzydzieloneTlo = cPrzydzieloneTlo.Color;
            konfig.ZleceniaPrzydzieloneTloZaznaczone = cPrzydzieloneTloZaznaczone.Color;
            konfig.ZleceniaZrealizowaneTekst = cZrealizowaneTekst.Color;
            konfig.ZleceniaZrealizowaneTekstZaznaczony = cZrealizowaneTekstZaznaczony.Color;
            konfig.ZleceniaZrealizowaneTlo = cZrealizowaneTlo.Color;
            konfig.ZleceniaZrealizowaneTloZaznaczone = cZrealizowaneTloZaznaczone.Color;
            konfig.WybranyRekordTlo = cWybranyRekordTlo.Color;

            // These copy the fields that zapiszCzcionki or a font dialog has just set.
            konfig.CzcionkaAplikacji = czcionkaAplikacji;
            konfig.CzcionkaStruktur = czcionkaStruktur;
            konfig.CzcionkaGlobalna = czcionkaGlobalna;
            konfig.KolorTekstuAplikacji = kolorTekstuAplikacji;
            konfig.KolorTekstuStruktur = kolorTekstuStruktur;
            konfig.KolorTekstuGlobalny = kolorTekstuGlobalny;

            // A document code is stored for each of the eight document types. Only six of them
            // also get a SetCzyWystawiac flag, because ZD and ZK have no checkbox here.
            Param.SetMainTypDokumentu(TypDokumentu.PW, textBoxPwDokument.Text);
            Param.SetMainTypDokumentu(TypDokumentu.RW, textBoxRwDokument.Text);
            Param.SetMainTypDokumentu(TypDokumentu.RP, textBoxRpDokument.Text);
            Param.SetMainTypDokumentu(TypDokumentu.RPP, textBoxRppDokument.Text);
            Param.SetMainTypDokumentu(TypDokumentu.WZ, textBoxWZDokument.Text);
            Param.SetMainTypDokumentu(TypDokumentu.ZD, textBoxZdDokument.Text);
            Param.SetMainTypDokumentu(TypDokumentu.MM, textBoxMMDokument.Text);
            Param.SetMainTypDokumentu(TypDokumentu.ZK, textBoxZKDokument.Text);
            Param.SetCzyWystawiac(TypDokumentu.PW, checkPw.Checked);
            Param.SetCzyWystawiac(TypDokumentu.RW, checkRw.Checked);
            Param.SetCzyWystawiac(TypDokumentu.RP, checkRp.Checked);
            Param.SetCzyWystawiac(TypDokumentu.RPP, checkRpp.Checked);
            Param.SetCzyWystawiac(TypDokumentu.WZ, checkWZ.Checked);
            Param.SetCzyWystawiac(TypDokumentu.MM, checkMM.Checked);

            konfigGlobalny.UwzgledniajRezerwacjePonadStanPrzySprawdzaniuStanu = checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.Checked;
            konfigGlobalny.OddzielneDokumentyRwDlaMaterialowIPolproduktow = checkEditOddzielneDokumentyRwDlaMaterialowIPolproduktow.Checked;
            konfigGlobalny.CzyInicjalizowacCeneTowaruZaopatrzenia = checkEditInicjalizowacCeneTowaruZaopatrzenia.Checked;

            // The null-conditional operator means that a missing memo control stores null rather
            // than an empty list.
            konfigGlobalny.TypyDodatkowychDokumentowZK = memoDodatkoweZKDokumenty?.Lines.ToList();

            konfigGlobalny.CzyEdycjaRw = checkEdycjaRw.Checked;
            konfigGlobalny.CzyPodwojnyZapisRw = checkPodwojnyZapisRW.Checked;
            konfigGlobalny.CzySprawdzacStanyPrzyRw = checkEditCzySprawdzacStanyDlaRW.Checked;
            konfigGlobalny.CzyPrzyKasowaniuDokumentowUsuwacZMagazynu = checkCzyUsuwacDokumentyZMagazynu.Checked;
            konfigGlobalny.EpilogDokumentow = richTextBoxEpilogDokumentow.Text;
            konfigGlobalny.PrologPozycji = richTextBoxPrologPozycji.Text;
            konfigGlobalny.CzyPokazacKategorieWRaportowaniu = checkKategRaport.Checked;
            konfigGlobalny.KodPrzygotowaniaRaportu = richTextBoxKodPrzygotowaniaRaportu.Text;

            // These are assigned into kodyKomend and then written by its own Save call. That write
            // is separate from the two zapiszSie calls at the end of the method.
            kodyKomend.CmdKkRapStart = textCmdKkRapStart.Text;
            kodyKomend.CmdKkRapStop = textCmdKkRapStop.Text;
            kodyKomend.CmdKkOpStart = textCmdKkOperStart.Text;
            kodyKomend.CmdKkOpStop = textCmdKkOperStop.Text;

            kodyKomend.Save();

            // An empty lookup leaves the stored warehouse id unchanged. Otherwise the displayed
            // text is mapped back to its key and cast to int. This throws if the text matches no
            // item, because the returned key is then not a boxed int.
            if (lookUpEditMagazynSurowcow.Text != "")
            {
                Param.SetMagId(RodzajMagazynu.Surowce, (int)lookUpEditMagazynSurowcow.Properties.GetKeyValueByDisplayText(lookUpEditMagazynSurowcow.Text));
            }
            if (lookUpEditMagazynProduktow.Text != "")
            {
                Param.SetMagId(RodzajMagazynu.Produkty, (int)lookUpEditMagazynProduktow.Properties.GetKeyValueByDisplayText(lookUpEditMagazynProduktow.Text));
            }
            if (lookUpEditMagazynPolproduktow.Text != "")
            {
                Param.SetMagId(RodzajMagazynu.Polprodukty, (int)lookUpEditMagazynPolproduktow.Properties.GetKeyValueByDisplayText(lookUpEditMagazynPolproduktow.Text));
            }
            if (lookUpEditMagazynBrakow.Text != "")
            {
                Param.SetMagId(RodzajMagazynu.Brak, (int)lookUpEditMagazynBrakow.Properties.GetKeyValueByDisplayText(lookUpEditMagazynBrakow.Text));
            }
            if (lookUpEditMagazynOdpadow.Text != "")
            {
                Param.SetMagId(RodzajMagazynu.Odpady, (int)lookUpEditMagazynOdpadow.Properties.GetKeyValueByDisplayText(lookUpEditMagazynOdpadow.Text));
            }
            if (lookUpEditMagazynWejsciowyKL.Text != "")
            {
                Param.SetMagId(RodzajMagazynu.MagazynWejsciowyKl, (int)lookUpEditMagazynWejsciowyKL.Properties.GetKeyValueByDisplayText(lookUpEditMagazynWejsciowyKL.Text));
            }

            Param.CzyKontrolowacPrecyzje = checkBoxKontrolaPrecyzji.Checked;
            // LocalParam keeps these flags as the strings "true" and "false" rather than as bool
            // values.
            LocalParam.CzyZamykacListe = checkEditCloseLista.Checked ? "true" : "false";
            konfigGlobalny.CzyUjemneSkladniki = checkEditUjemneSkladniki.Checked;
            konfigGlobalny.CzyUslugi = checkEditCzyUslugi.Checked;
            konfigGlobalny.AutomatycznieUstawiajIloscOdpadu = checkAutomatyczneWyliczanieIloscOdpadu.Checked;
            konfigGlobalny.CzyAktualizowacTowaryPrzyUruchamianiuProgramu = checkEditAktualizowacTowaryPrzyUruchamianiu.Checked;
            konfigGlobalny.CzyUzywacNowegoEkranuStruktury = checkEditUzywacNowegoEkranuStruktury.Checked;
            // Casting Value to int requires that the combo's Value holds a boxed int.
            konfigGlobalny.WzorzecWydrukuKartyZlecenia = (int)comboBoxWzorWydruku.Value;
            konfigGlobalny.PokazujKosztyZarzadu = checkEditPokazywacKosztyZarzadu.Checked;
            konfigGlobalny.PokazujOperacjeWStrukturze = checkEditPokazujOperacje.Checked;
            konfigGlobalny.PokazujCenyWStrukturze = checkEditCenyWStrukturze.Checked;
            konfigGlobalny.PokazujPolaWlasneWStrukturze = checkEditPokazywacPolaWlasneWStrukturze.Checked;
            konfigGlobalny.PokazujNieaktywneWariantyWStrukturze = checkArchiwalneStruktury.Checked;
            // A null EditValue stores null, meaning no default warehouse for ZD documents. A boxed
            // int stores that id.
            konfigGlobalny.DomyslnyMagazynZD_Id = (int?)gridLookUpMagazynDlaZD.EditValue;
            konfigGlobalny.UzywajDomyslnegoMagazynuDlaZD = chkUzywajDomyslnegoMagazynuDlaZD.Checked;

            // The text of the spin editor is stored as it is shown, not as its numeric value.
            LocalParam.WdrIlMiejsc = spinEditWdrIlMiejsc.Text;
            LocalParam.WdrLogo = buttonEditWdrLogo.Text;

            // SelectedIndex is cast directly to the enum, so the order of the radio items must
            // match the enum's numeric values. With no item selected, the index is -1, which the
            // cast turns into an enum value that has no member.
            konfigGlobalny.RodzajZalacznika = (RodzajZalacznikow)radioGroupRodzajZalacznikow.SelectedIndex;
            konfigGlobalny.TypFormatCzasu = (FormatCzasu)radioGroupFormatCzasu.SelectedIndex;
            konfigGlobalny.WybierzDomyslnaKonfiguracjeDlaWydruku = checkWybierzDomyslnaKonfiguracjeDlaWydruku.Checked;
            KonfigAplikacjiGlobalny.PobierzKonfig().StrukturaProduktuIlosciWProcentach = checkStrukturaProduktuIlosciWProcentach.Checked;

            konfigGlobalny.CzyRozneDatyOperacji = checkEditRozneDatyOperacji.Checked;
            konfigGlobalny.CzyZezwalacNaRaportowaniePonadIloscPlanowana = checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.Checked;
            konfigGlobalny.CzyZezwalacNaSciaganieRerwacjiZInnychZlecen = checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.Checked;
            konfigGlobalny.CzyUmozliwiacPobieranieStanowZDodatkowychMagazynow = checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.Checked;
            konfigGlobalny.CzyKorzystacZNowegoSposobuRealizacjiZlecen = checkEditNowySposobRealizacjiZlecen.Checked;
            konfigGlobalny.CzyKorzystacZOdlozonychRaportowPrzyRaportowaniu = checkEditWymagajKontroliRaportow.Checked;
            konfigGlobalny.RaportowanieZezwalacNaEdycjeBrakow = checkEditRaportowanieZezwalacNaEdycjeBrakow.Checked;
            konfigGlobalny.RaportowanieZezwalacNaEdycjeOdpadow = checkEditRaportowanieZezwalacNaEdycjeOdpadow.Checked;

            konfigGlobalny.PrzeliczajCenyPWNowySposobem = checkEditCzyUzywacNowegoPrzeliczaniaPW.Checked;
            Param.CzyKontrolowacOperacje = checkOper.Checked;
            LocalParam.CzyZamykacRaport = checkEditRapZlecKoniec.Checked ? "true" : "false";
            konfigGlobalny.CzyPrzydzielacKodemPaskowym = checkEditCzyPrzydzielacKodemPaskowym.Checked;
            // ToString is called on EditValue with no null check, so each port combo must have a
            // value or the save throws here.
            LocalParam.EtPortName = comboBoxEtPortName.EditValue.ToString();
            LocalParam.EtPortSpeed = comboBoxEtPortSpeed.EditValue.ToString();
            konfigGlobalny.ZezwalajNaZleceniaNaMaterialy = checkBoxZezwalajNaZleceniaNaMaterialy.Checked;

            konfigGlobalny.AgregacjaCzyPrzenosicRaportyNaAgregowane = checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane.Checked;
            Param.CzyBilansEuwp = checkEditCzyBilansEuwp.Checked;
            Param.CzyBilansStMin = checkEditCzyBilansStMin.Checked;
            Param.CzyBilansZlecMag = checkEditCzyBilansZlecMag.Checked;
            konfigGlobalny.CzyBilansStan = checkEditCzyBilansStan.Checked;
            // The spin editor's text is parsed with int.Parse, so text that is not a plain integer
            // throws FormatException.
            konfigGlobalny.MaksymalnaIloscZlecenEkspresu = int.Parse(spinEditMaksIlZlecEksp.Text);
            konfigGlobalny.CzyParametryBilansu = checkEditCzyParametryBilansu.Checked;
            konfigGlobalny.CzyGenerowacPodzleceniaNaPolProdukty = checkEditCzyGenerowacPodzleceniaNaPolprodukty.Checked;

            // The warehouse list for the balance settings is built by getBilansListaMag.
            konfigGlobalny.ListaMagazynowBilansu = getBilansListaMag();
            konfigGlobalny.CzyWybieracDostawyPodczasBilansowania = checkEditCzyWybieracDostawyPodczasBilansowania.Checked;
            // Each EditValue is unboxed directly to its enum or to decimal. A null value, or a
            // value boxed as a different type (for example a double rate), throws
            // InvalidCastException.
            Param.TypStawki = (TypStawkiEnum)radioTypStawki.EditValue;
            Param.KontrolaZerowejStawki = (KontrolaZerowejStawkiEnum)radioZerowaStawka.EditValue;
            Param.StawkaZaGodzine = (decimal)textStawkaZaGodzine.EditValue;
            Param.KosztProduktu = (RodzajKosztuProduktu)wybCenyProduktu.SelectedIndex;
            Param.CzyKontrolowacKosztyMaszyn = checkKosztyMaszyn.Checked;
            konfigGlobalny.CzyBrakiKooperBezPracy = checkEditBrakiKooperBezPracy.Checked;
            konfigGlobalny.PrzenosKosztBrakowNaProdukty = checkPrzenosKosztyBrakowNaPW.Checked;
            konfigGlobalny.NaliczajKosztyWedlugPlanowanych = checkEditNaliczajKosztyWedlugPlanowanych.Checked;

            konfigGlobalny.JednostkaCzasuWStrukturach = (TypJednostkiCzasuWStrukturach)radioJednostkaCzasuStruktury.EditValue;

            konfigGlobalny.RaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych = checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.Checked;
            konfigGlobalny.RaportZleceniaPobierzDaneDodatkoweDlaZlecen = checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.Checked;
            konfigGlobalny.RaportZleceniaPobierzDaneDodatkoweDlaTowarow = checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.Checked;
            konfigGlobalny.RaportZleceniaPobierajStany = checkEditRaportZleceniaPobierajStany.Checked;
            konfigGlobalny.RaportZleceniaPobierajZalaczniki = checkEditRaportZleceniaPobierajZalaczniki.Checked;

            konfig.WysylkaDoZamkniecia = checkBoxFiltrWysylki.Checked;
            konfig.Filtrowanie = checkBoxFiltrowanie.Checked;
            konfig.PokazujPodpowiedzi = checkBoxPokazujPodpowiedzi.Checked;
            konfig.Grupowanie = checkBoxGrupowanie.Checked;
            konfig.ZawansowaneFiltrowanie = checkBoxZawansowaneFiltrowanie.Checked;
            konfig.SzerokoscKolumnWydzialy = Convert.ToInt32(spinEditSzerokoscWydzialy.Value);
            konfigGlobalny.WlaczMechanizmHarmonogramowania = checkBoxWlaczMechanizmHarmonogramowania.Checked;
            konfigGlobalny.RodzajHarmonogramowania = (RodzajHarmonogramowania)radioGroupRodzajHarmonogramowania.SelectedIndex;
            konfigGlobalny.ZleceniaKodGenerowaniaNowych = richTextBoxKodDlaNowychZlecen.Text;
            konfigGlobalny.ZleceniaKodPrologu = richTextBoxPrologZlecenia.Text;
            konfig.DomyslnyTypZlecenia = cmbTypZlecenia.Text;
            konfigGlobalny.CzyZezwalacNaTworzenieZlecenBezOperacji = checkBoxZezwalajNaZleceniaBezOperacji.Checked;
            konfigGlobalny.PomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlecenia = checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec.Checked;
            konfig.CzyWczytywacZamowieniaDoDostawcow = checkBoxWczytujZD.Checked;
            konfig.PokazujOknoEdycjiPrzedWydrukiemKartyZlecenia = checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia.Checked;
            konfigGlobalny.KalendarzeZleceniaCzyWalidowacDaty = checkEditKalendarzeZleceniaCzyWalidowacDaty.Checked;
            konfigGlobalny.PokazujZdarzenia = checkEditPokazujZdarzenia.Checked;

            // GetWeekNumberOperator takes the calendar type in its constructor. A change of type
            // therefore means unregistering the operator by NAME and registering a new instance so
            // that filter criteria use the new calendar. When the type is unchanged, the operator
            // that is already registered stays in place.
            if (konfigGlobalny.TypKalendarzaTygodniowego != (WeekCallendarType)radioGroupTypKalendarzaTygodniowego.SelectedIndex)
            {
                konfigGlobalny.TypKalendarzaTygodniowego = (WeekCallendarType)radioGroupTypKalendarzaTygodniowego.SelectedIndex;
                CriteriaOperator.UnregisterCustomFunction(GetWeekNumberOperator.NAME);
                CriteriaOperator.RegisterCustomFunction(new GetWeekNumberOperator((WeekCallendarType)radioGroupTypKalendarzaTygodniowego.SelectedIndex));
            }

            // The stored int is compared with the decimal spin value. If the value changes, for
            // example from 6 to 8, the flag is raised and Konfiguracja_Closed later calls
            // XpoZlecenia.SetDlugoscNumeru. An unchanged length skips that call.
            if (konfigGlobalny.DlugoscNumeruZlecenia != spinEditDlugoscNumeruZlecenia.Value)
            {
                konfigGlobalny.DlugoscNumeruZlecenia = (int)spinEditDlugoscNumeruZlecenia.Value;
                zmianaDlugosciNumeru = true;
            }

            konfigGlobalny.EpilogRaportu = richTextBoxEpilogRaportu.Text;
            konfigGlobalny.EpilogZleceniaProdukcyjnego = richTextBoxEpilogZleceniaProdukcyjnego.Text;

            // Only the first item of the checked list is read, so this setting depends on that
            // item staying at index 0.
            konfig.komunikatSaWszystkieSurowce = checkedListBoxControlKomunikaty.GetItemChecked(0);

            // The form is closed here, before either zapiszSie call below.
            Close();

            konfig.zapiszSie();
            konfigGlobalny.zapiszSie();
        }

        /// <summary>
        /// Leaves without copying any editor into the configs. Konfiguracja_Closed still reloads
        /// Db.Global.
        /// </summary>
        private void buttonWyjscie_Click(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// zapiszCzcionki runs first so the dialog opens on the font as currently edited, for
        /// example with bold just ticked. On OK, the chosen font replaces the field and
        /// inicjalizujCzcionki shows it in the editors. On cancel, the fields keep what
        /// zapiszCzcionki built from the editors.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            zapiszCzcionki();
            fontDialog1.Font = czcionkaAplikacji;
            if (fontDialog1.ShowDialog(this) == DialogResult.OK)
            {
                czcionkaAplikacji = fontDialog1.Font;
                inicjalizujCzcionki();
            }
        }

        /// <summary>
        /// Same flow as button3_Click, but it works on the structure font.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            zapiszCzcionki();
            fontDialog1.Font = czcionkaStruktur;
            if (fontDialog1.ShowDialog(this) == DialogResult.OK)
            {
                czcionkaStruktur = fontDialog1.Font;
                inicjalizujCzcionki();
            }
        }

        /// <summary>
        /// Same flow as button3_Click, but it works on the global font.
        /// </summary>
        private void buttonGlobalna_Click(object sender, EventArgs e)
        {
            zapiszCzcionki();
            fontDialog1.Font = czcionkaGlobalna;
            if (fontDialog1.ShowDialog(this) == DialogResult.OK)
            {
                czcionkaGlobalna = fontDialog1.Font;
                inicjalizujCzcionki();
            }
        }

        /// <summary>
        /// With ControlBox off, the title bar has no close button, so the user leaves through the
        /// ribbon's save or exit buttons. Both of those call Close.
        /// </summary>
        private void Konfiguracja_Load(object sender, EventArgs e)
        {
            ControlBox = false;
            WindowState = FormWindowState.Maximized;
            setStawkaEnabled();

            MyMsgBox.Wait();
        }

        /// <summary>
        /// This runs after a save and after an exit alike, so Db.Global is reloaded on either path.
        /// The order-number length is re-applied only when buttonZapis_Click raised
        /// zmianaDlugosciNumeru.
        /// </summary>
        private void Konfiguracja_Closed(object sender, EventArgs e)
        {
            Db.Global.Zaladuj();
            if (zmianaDlugosciNumeru)
            {
                XpoZlecenia.SetDlugoscNumeru();
            }
        }

        /// <summary>
        /// Limits the PW document code to three characters. For example, "PWX1" (four characters)
        /// sets the error, cancels validation so focus stays in the box, and disables saving. "PW"
        /// passes and leaves the error state untouched.
        /// </summary>
        private void textBoxPwDokument_Validating(object sender, CancelEventArgs e)
        {
            if (textBoxPwDokument.Text.Length > 3)
            {
                errorProvider1.SetError(textBoxPwDokument, "Co najwyżej 3 znaki!!!");
                e.Cancel = true;
                textBoxPwDokument.Select();
                barButtonItemZapisz.Enabled = false;
            }
        }

        /// <summary>
        /// Runs once the text passes validation. It clears the error mark and turns saving back on
        /// after the Validating handler disabled it.
        /// </summary>
        private void textBoxPwDokument_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(textBoxPwDokument, "");
            barButtonItemZapisz.Enabled = true;
        }

        /// <summary>
        /// Same three-character rule as for PW, applied to the RW document code.
        /// </summary>
        private void textBoxRwDokument_Validating(object sender, CancelEventArgs e)
        {
            if (textBoxRwDokument.Text.Length > 3)
            {
                errorProvider1.SetError(textBoxRwDokument, "Co najwyżej 3 znaki!!!");
                e.Cancel = true;
                textBoxRwDokument.Select();
                barButtonItemZapisz.Enabled = false;
            }
        }

        /// <summary>
        /// Clears the RW error and re-enables saving once the RW code is valid.
        /// </summary>
        private void textBoxRwDokument_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(textBoxRwDokument, "");
            barButtonItemZapisz.Enabled = true;
        }
        /// <summary>
        /// WinForms can raise FormClosing with Cancel already set, for example when the focused
        /// control fails validation. Clearing the flag lets the form close anyway, so a
        /// four-character code left in a box does not block exiting.
        /// </summary>
        private void Konfiguracja_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
        }
    }
}
