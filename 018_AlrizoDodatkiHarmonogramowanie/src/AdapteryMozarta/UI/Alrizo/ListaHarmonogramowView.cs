using System;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu;

namespace Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.UI.Alrizo
{
    /// <summary>
    /// Lists the saved schedules of the session; "Wybierz" closes with the focused one as
    /// WybranyHarmonogram (the adapters create and save new schedules themselves).
    /// </summary>
    public class ListaHarmonogramowView : XtraForm
    {
        private readonly Session _session;
        private readonly XPCollection<SerializacjaHarmonogramu> harmonogramy;
        private readonly GridControl gridControlHarmonogramy = new GridControl();
        private readonly GridView gridViewHarmonogramy = new GridView();
        private readonly SimpleButton buttonWybierz = new SimpleButton();
        private readonly SimpleButton buttonAnuluj = new SimpleButton();

        public ListaHarmonogramowView(Session session)
        {
            _session = session;
            harmonogramy = new XPCollection<SerializacjaHarmonogramu>(_session);

            Text = "Zapisane harmonogramy";
            Width = 600;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            var panelPrzyciskow = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttonAnuluj.Text = "Anuluj";
            buttonAnuluj.DialogResult = DialogResult.Cancel;
            buttonWybierz.Text = "Wybierz";
            buttonWybierz.Click += (s, e) =>
            {
                WybranyHarmonogram = gridViewHarmonogramy.GetFocusedRow() as SerializacjaHarmonogramu;
                DialogResult = DialogResult.OK;
            };
            panelPrzyciskow.Controls.Add(buttonAnuluj);
            panelPrzyciskow.Controls.Add(buttonWybierz);

            gridControlHarmonogramy.Dock = DockStyle.Fill;
            gridControlHarmonogramy.MainView = gridViewHarmonogramy;
            gridViewHarmonogramy.Columns.AddVisible(nameof(SerializacjaHarmonogramu.Nazwa), "Nazwa");
            gridViewHarmonogramy.Columns.AddVisible(nameof(SerializacjaHarmonogramu.DataUtworzenia), "Utworzony");
            gridViewHarmonogramy.Columns.AddVisible(nameof(SerializacjaHarmonogramu.Start), "Od");
            gridViewHarmonogramy.Columns.AddVisible(nameof(SerializacjaHarmonogramu.Koniec), "Do");
            gridControlHarmonogramy.DataSource = harmonogramy;

            Controls.Add(gridControlHarmonogramy);
            Controls.Add(panelPrzyciskow);
            CancelButton = buttonAnuluj;
        }

        /// <summary>
        /// The schedule chosen with "Wybierz"; null when the dialog was cancelled or no row was focused.
        /// </summary>
        public SerializacjaHarmonogramu WybranyHarmonogram { get; private set; }
    }
}
