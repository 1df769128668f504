using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// The host area at the foot of SerialSettingsPanel (SerialSettingsPanel.xaml names it and nothing else
    /// does): a plain content host.
    /// </summary>
    public sealed class PanelHost : ContentControl
    {
    }
}
