using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.Resources
{
    /// <summary>
    /// The device clock and the secured device's information (serial number, variant, time
    /// stamp), as read with the timestamp command or from a copy file; written from its callers.
    /// </summary>
    public sealed class FirmwareView : Window
    {
        private MainWindow mainWindow;

        internal DATETIMEFabric DeviceTime;

        internal INFORMACE_ZABEZPECENY_PRISTROJ DeviceInfo;

        private readonly TextBlock timeText = new TextBlock();

        private readonly TextBlock infoText = new TextBlock();

        public FirmwareView(MainWindow owner, DATETIMEFabric time, INFORMACE_ZABEZPECENY_PRISTROJ info)
        {
            mainWindow = owner;
            DeviceTime = time;
            DeviceInfo = info;
            Title = owner.Title;
            StackPanel panel = new StackPanel();
            panel.Children.Add(timeText);
            panel.Children.Add(infoText);
            Content = panel;
            LoadData();
        }

        internal void LoadData()
        {
            timeText.Text = DeviceTime == null ? string.Empty : mainWindow.FormatTimestamp(DeviceTime.GetDateTime());
            infoText.Text = DeviceInfo == null ? string.Empty : DeviceInfo.VyrobniCisloPristroje.ToString();
        }
    }
}
