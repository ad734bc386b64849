using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.XpoSql
{
    [Collection("OknaProgramu")]
    public class SlownikOperacjiSortowanieTests
    {
        [Fact]
        public void DodanieOperacjiPokazujeTypyPosortowanePoNazwie()
        {
            MyMsgBox.CzyWyswietlac = false;
            var znacznik = Guid.NewGuid().ToString("N");
            var sesja = Session.DefaultSession;
            new XpoTypyOperacji(sesja) { Nazwa = "Spawanie " + znacznik }.Save();
            new XpoTypyOperacji(sesja) { Nazwa = "Cięcie " + znacznik }.Save();

            // "Dodaj" in the operations dictionary: the edit dialog on a new operation, its type list sorted by "[Nazwa]"
            using (var edycja = new EditOperacje(OperacjeSerwis.UtworzNowaOperacje(sesja)))
            {
                edycja.Show();
                var lista = (IList)((LookUpEdit)typeof(EditOperacje).GetField("lookUpEditTyp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(edycja)).Properties.DataSource;
                var nazwy = lista.Cast<XpoTypyOperacji>().Select(t => t.Nazwa).Where(n => n.EndsWith(znacznik)).ToList();
                Assert.Equal(new[] { "Cięcie " + znacznik, "Spawanie " + znacznik }, nazwy);
                edycja.Close();
            }
        }
    }
}
