using System.Windows.Controls;
using System.Windows.Media;

namespace App.Resources
{
    public partial class MainWindow
    {
        /// <summary>
        /// Parameters of the channel that plays a saved communication file back (as the
        /// ParamEditor program's CreateFileParams).
        /// </summary>
        internal Telves.Comms.Win.Channels.CommunicationChannelParamsBase Set_File_Port(string path)
        {
            return new Telves.Comms.Win.Channels.FileChannelParams(path);
        }

        /// <summary>
        /// Marks the packet the file playback has reached in the packet log window (as the
        /// ParamEditor program's ListViewHighlighter does in its log view): every row black, the
        /// reached one green.
        /// </summary>
        internal void Highlight(int step)
        {
            for (int i = 0; i < securityTab.PacketList.Items.Count; i++)
            {
                ((ListViewItem)securityTab.PacketList.Items[i]).Foreground = new SolidColorBrush(Colors.Black);
            }
            securityTab.PacketList.SelectedIndex = step;
            securityTab.SelectedIndexLabel.Content = ResourceLookup.GetString(1752820187) + step.ToString();
            ListViewItem item = (ListViewItem)securityTab.PacketList.SelectedItem;
            item.Foreground = new SolidColorBrush(Colors.Green);
            item.BringIntoView();
        }

        /// <summary>
        /// Applies the branding of one program variant (as the GridApplication's
        /// ApplyDeviceTheme): the logo, side and empty-tab images, the styles, the title, the OEM
        /// version and device kind, and the device id, image, default key name and bitmap the
        /// other windows read.
        /// </summary>
        internal void ApplyDeviceView(string logoImage, string leftImage, string emptyTabImage, double emptyTabOpacity, string buttonStyle, string windowStyle, Telves.Comms.Core.Enums.OEM_Version oemVersion, ConfigTables.DeviceKind deviceKind, string deviceId, string deviceImage, string defaultKey, string deviceBitmap)
        {
            LogoImage.Source = LoadImage(logoImage);
            LeftImage.Source = LoadImage(leftImage);
            EmptyTabHint.Source = LoadImage(emptyTabImage);
            EmptyTabHint.Opacity = emptyTabOpacity;
            // The application-wide key is the name of the main style, the one the default branding
            // passes as the window style.
            System.Windows.Application.Current.Resources[StringTable.Get(1752801231)] = (System.Windows.Style)FindResource(buttonStyle);
            Style = (System.Windows.Style)FindResource(windowStyle);
            Title = DetectEnvironmentName();
            DeviceVersion = oemVersion;
            DeviceKindValue = deviceKind;
            DeviceId = deviceId;
            DeviceImage.Source = LoadImage(deviceImage);
            DefaultKey = defaultKey;
            DeviceBitmap = LoadImage(deviceBitmap);
        }
    }
}
