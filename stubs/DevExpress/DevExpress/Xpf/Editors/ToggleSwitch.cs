// Stand-in for the DevExpress editors library (DevExpress.Xpf.Editors.ToggleSwitch): a plain WPF toggle button.
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Editors
{
    public class ToggleSwitch : ToggleButton
    {
    }
}
