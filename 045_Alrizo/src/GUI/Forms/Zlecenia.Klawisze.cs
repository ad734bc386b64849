using System.Windows.Forms;

namespace Alrizo
{
    public partial class Zlecenia
    {
        // Ctrl pressed on the grid is remembered until AdvBandedGridView1_KeyUp clears it (multi-row selection).
        private void gridControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
                this.IsCtrlPressed = true;
        }
    }
}
