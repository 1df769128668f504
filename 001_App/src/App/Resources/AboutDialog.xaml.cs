using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Diagnostics;

using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using KeyManager;

namespace App.Resources
{
    /// <summary>
    /// Interaktionslogik für AboutDialog.xaml
    /// </summary>
    public sealed partial class AboutDialog : Window
    {
        MainWindow _ComPortCommand;

        /// <summary>
        /// Starts as true and is cleared only by the constructor, when the key data has no product
        /// name or no product version.
        /// </summary>
        internal bool IsDataLoaded = true;

        public AboutDialog(MainWindow ComPortCommand)
        {
            InitializeComponent();
            _ComPortCommand = ComPortCommand;

            KeyManager.MyKeyDataDT myKeyDataDT = new KeyManager.MyKeyDataDT();
            KeyManager.MyKeyManagerS myKeyManagerS = new KeyManager.MyKeyManagerS(dje_q3G66E73Z6V5T4LMBQX34J4QL8NEB6UNGGHUPEBR2DCA7ZDMFFMUQ_ejd.dje_qWQ97W0OBUGC0XWJFB4BBYFZ50K5COJVO72X719ZAA3A0Z22LEWA_ejd());
            // The key data is filled through the ref parameter before any of its fields are read.
            myKeyManagerS.ReadXmlWithoutSecurityCheck(ref myKeyDataDT);
            if (myKeyDataDT.keyProductName != null && myKeyDataDT.keyProductVersion != null)
            {
                TitleLabel.Content = myKeyDataDT.keyProductName;
                AuthorLabel.Content = myKeyDataDT.keyCopyRight;
                ContactLabel.Content = myKeyDataDT.keyCompanyName;
                // The licence text follows the localized text after one blank line.
                DetailsBox.Text = AppResources.GetText31() + "\r\n\r\n" + myKeyDataDT.keyLicence;
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                this.IsDataLoaded = false;
            }
        }


        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Hyperlink hyperLink = (Hyperlink)sender;
            string navigateUri = hyperLink.NavigateUri.ToString();
            // The URI is handed to a new process, and setting Handled stops the hyperlink's own
            // navigation from running as well.
            Process.Start(new ProcessStartInfo(navigateUri));
            e.Handled = true;
        }

        private void cli2_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
    }
}
