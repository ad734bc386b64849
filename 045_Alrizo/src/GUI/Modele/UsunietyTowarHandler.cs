using AppTools;
using Alrizo.Baza.Serwisy.Tools.ExceptionHandlers.Abstractions;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Wyjatki;
using System.Linq;

namespace Alrizo.GUI.Modele
{
    /// <summary>
    /// Handles a deleted-product exception by logging it, telling the user and opening the
    /// structure form for that product.
    /// </summary>
    public class UsunietyTowarHandler : BaseExceptionHandler<UsunietyTowarException>
    {
        protected override void Handle(UsunietyTowarException exception)
        {
            this.Logger.Error(exception.GetLogMessage());
            MyMsgBox.Mess(exception.ToString());

            // FirstOrDefault can return null when no view row matches the id, so the form is
            // opened only when a row is found.
            XpoTowView xpoTow =  this.session.Query<XpoTowView>().FirstOrDefault(t => t.TowId == exception.Id);
            if (xpoTow == null)
            {
                return;
            }
            ProdSklad form = new ProdSklad(xpoTow.Towar);
            form.ShowDialog();
        }
    }
}
