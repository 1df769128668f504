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
    }
}
