using System.Windows.Forms;

namespace Alrizo.Studio.UIComponents
{
    /// <summary>
    /// The shell's dialogs and message boxes, owned by the shell's main window.
    /// </summary>
    public interface IVsUIService
    {
        DialogResult ShowMessage(string text, string caption, MessageBoxIcon icon, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton);

        DialogResult ShowDialog(Form dialog);

        void ReportError(string text, string caption);

        void ShowMessage(string text);
    }

    /// <summary>
    /// IVsUIService over plain Windows Forms message boxes, owned by a given window.
    /// </summary>
    public class VsUIService : IVsUIService
    {
        private readonly IWin32Window _owner;

        public VsUIService(IWin32Window owner)
        {
            _owner = owner;
        }

        public DialogResult ShowMessage(string text, string caption, MessageBoxIcon icon, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(_owner, text, caption, buttons, icon, defaultButton);
        }

        public DialogResult ShowDialog(Form dialog)
        {
            return dialog.ShowDialog(_owner);
        }

        public void ReportError(string text, string caption)
        {
            MessageBox.Show(_owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowMessage(string text)
        {
            MessageBox.Show(_owner, text);
        }
    }
}
