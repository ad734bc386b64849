using System.Windows.Forms;
using Alrizo.Task.Execution.Design.Projects;

namespace Alrizo.Task.Execution.Design.UIComponents
{
    /// <summary>
    /// An editor pane that hosts a view's main part in its own (WPF) editor and opens items there.
    /// </summary>
    public interface IWpfCodeEditorSupport
    {
        bool IsEnabled { get; }

        void Initialize(Control host);

        void SetMainView(string name, Control view);

        void OpenEditor(FExtProjectItem item);
    }
}
