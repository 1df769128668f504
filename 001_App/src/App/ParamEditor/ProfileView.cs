using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell and the file window open it with the device time and security information). It shows its data as read-only text.
    public sealed class ProfileView : Window
    {
        private MainWindow mainWindow;

        private DATETIMEFabric deviceTime;

        private INFORMACE_ZABEZPECENY_PRISTROJ securityInfo;

        public ProfileView(MainWindow owner, DATETIMEFabric time, INFORMACE_ZABEZPECENY_PRISTROJ security)
        {
            mainWindow = owner;
            deviceTime = time;
            securityInfo = security;
            FillContent();
            mainWindow.ConfigureWindowLayout(this);
        }

        /// <summary>
        /// Shows the time and security information as read-only text; the file window calls it
        /// again for the values it read from a file.
        /// </summary>
        internal void FillContent()
        {
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = deviceTime.GetDateTime().ToString() + "\n" + securityInfo.UrovenBezpecosti.ToString() };
        }
    }
}
