using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Modele.Towary;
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
    }
}
