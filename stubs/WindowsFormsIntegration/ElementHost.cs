// Stand-in for System.Windows.Forms.Integration.ElementHost (WindowsFormsIntegration), which Mono does not ship: a
// Windows Forms control that would host a WPF element; here it hosts none and draws nothing of its own.
namespace System.Windows.Forms.Integration
{
    public class ElementHost : Control
    {
        /// <summary>
        /// The hosted WPF element (always null here: there is no WPF).
        /// </summary>
        public object Child { get; set; }
    }
}
