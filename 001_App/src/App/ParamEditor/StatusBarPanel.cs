using System.Windows.Controls.Primitives;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: the status field of the station's channel panel
    // (ConnectionPanel.xaml names it as StatusPanel; no code fills it), in its plainest form, a
    // status bar item.
    public sealed class StatusBarPanel : StatusBarItem
    {
    }
}
