using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Harmonogramowanie.Garnevan.Modele;

namespace Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.UI
{
    /// <summary>
    /// Before scheduling: the groups of operations with their priority, start, label and name to
    /// edit, and the schedule's resources, each of which can be excluded from scheduling.
    /// </summary>
    public class EdycjaParametrowOperacjiView : XtraForm
    {
        private readonly GridControl gridControlGrupy = new GridControl();
        private readonly GridView gridViewGrupy = new GridView();
        private readonly GridControl gridControlZasoby = new GridControl();
        private readonly GridView gridViewZasoby = new GridView();
        private readonly SimpleButton buttonOk = new SimpleButton();

        public EdycjaParametrowOperacjiView(List<EdycjaParametrowOperacji> grupy, Harmonogram harmonogram, List<IOperacja> operacje, Session sesja)
        {
            Text = "Parametry harmonogramowania (" + operacje.Count + " operacji)";
            Width = 800;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;

            var panelPrzyciskow = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            panelPrzyciskow.Controls.Add(buttonOk);

            gridControlGrupy.Dock = DockStyle.Fill;
            gridControlGrupy.MainView = gridViewGrupy;
            gridViewGrupy.Columns.AddVisible(nameof(EdycjaParametrowOperacji.NazwaOperacji), "Nazwa");
            gridViewGrupy.Columns.AddVisible(nameof(EdycjaParametrowOperacji.PriorytetOperacji), "Priorytet");
            gridViewGrupy.Columns.AddVisible(nameof(EdycjaParametrowOperacji.DataStartowaOperacji), "Start");
            gridViewGrupy.Columns.AddVisible(nameof(EdycjaParametrowOperacji.LabelId), "Etykieta");
            gridControlGrupy.DataSource = grupy;

            gridControlZasoby.Dock = DockStyle.Right;
            gridControlZasoby.Width = 300;
            gridControlZasoby.MainView = gridViewZasoby;
            gridViewZasoby.Columns.AddVisible(nameof(IZasob.Nazwa), "Zasób").OptionsColumn.AllowEdit = false;
            gridViewZasoby.Columns.AddVisible(nameof(IZasob.WylaczonyZHarmonogramu), "Wyłączony");
            gridControlZasoby.DataSource = harmonogram.Zasoby.ToList();

            Controls.Add(gridControlGrupy);
            Controls.Add(gridControlZasoby);
            Controls.Add(panelPrzyciskow);
            AcceptButton = buttonOk;
        }
    }
}
