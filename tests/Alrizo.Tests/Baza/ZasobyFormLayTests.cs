using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Modele.Towary;
using DevExpress.LookAndFeel;
using Xunit;

namespace Alrizo.Tests.Baza
{
    [Collection("OknaProgramu")]
    public class ZasobyFormLayTests
    {
        [Fact]
        public void ListaBrakowOtwieraSieZIkonamiPrzyciskowFormLay()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;

            // the shortage list as WybSkladnik's stock button opens it, on states given as they are,
            // with a warehouse system of one warehouse behind Db.Mag
            Alrizo.Tests.AddOns.MagazynTestowy.ZMagazynem(() =>
            {
                // the window keeps its settings per operator
                Alrizo.Baza.Db.Mag.Operator = Alrizo.Tests.Baza.TestowyLoaderMagazynu.Operator;
                using (var okno = new ListaBrakowView(new List<StanSkladnikaRozszerzony>(), false, false))
                {
                    okno.Show();
                    var formLay = (FormLay)typeof(ListaBrakowView).GetField("formLay", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno);

                    // FormLay's buttons take their images from Alrizo.Baza.Properties.Resources
                    Assert.Equal(new Size(16, 16), formLay.BtnEdytujUstawienia.ImageOptions.Image.Size);
                    Assert.NotNull(formLay.BtnDrukuj.ImageOptions.Image);
                    okno.Close();
                }
            });
        }

        /// <summary>The style written by Wyglad to LAY\WYGLAD.XML is the one it reads back.</summary>
        [Fact]
        public void StylZapisanyPrzezWygladWracaPrzyOdczycie()
        {
            var wyglad = UserLookAndFeel.Default;
            var poprzedni = new { wyglad.Style, wyglad.SkinName, wyglad.UseDefaultLookAndFeel, wyglad.UseWindowsXPTheme };
            try
            {
                new Alrizo.Baza.Wyglad().Style = LookAndFeelStyle.Office2003;
                Assert.Equal(LookAndFeelStyle.Office2003, new Alrizo.Baza.Wyglad().Style);
            }
            finally
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"LAY\WYGLAD.XML");
                wyglad.SetStyle(poprzedni.Style, poprzedni.UseWindowsXPTheme, poprzedni.UseDefaultLookAndFeel);
                wyglad.SkinName = poprzedni.SkinName;
            }
        }
    }
}
