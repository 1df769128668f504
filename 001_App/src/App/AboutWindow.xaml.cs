/*
 * Fills an about dialog from a version file. The constructor loads a VersionInfo record from
 * InformaceGit.txt and copies its title, version, date and change notes into the labels and text
 * box. If the title or revision is missing, it clears isDataLoaded and leaves the controls empty.
 * Command bindings close the dialog, and the hyperlink opens its address with the default program.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using CommonCore.Properties;
using System.Xml.Serialization;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using System.Windows.Threading;
using CommonCore;
using System.Diagnostics.Tracing;
using System.Net.NetworkInformation;

namespace App
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public sealed partial class AboutWindow : Window
    {
        private MainWindow mainWindow;
        /// <summary>
        /// Starts true; only the constructor sets it to false, when the loaded record lacks Title
        /// or Revision.
        /// </summary>
        internal Boolean isDataLoaded = true;

        public AboutWindow(MainWindow owner)
        {
            InitializeComponent();

            mainWindow = owner;
            var d = new VersionInfoLoader.VersionInfo();
            // The record is passed by ref, so Load writes into this local d rather than returning
            // a new one.
            new VersionInfoLoader("InformaceGit.txt").Load(ref d);


            // Only Title and Revision are required; Version, Date and Changes are shown as they
            // are. Centring on screen also happens only on this path.
            if (d.Title != null && d.Revision != null)
            {
                titleLabel.Content = d.Title;
                versionLabel.Content = d.Version;
                dateLabel.Content = d.Date;
                // A resource heading, a CRLF line break, then the change notes.
                detailsTextBox.Text = CommonCore.Properties.Resources.sZmeny + "\r\n" + d.Changes;
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
                isDataLoaded = false;
        }

        public void OnEmptyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnHyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var hyperlink = (Hyperlink)sender;
            string uri = hyperlink.NavigateUri.ToString();
            // Process.Start hands the URI to the shell, which opens it in the default program;
            // setting Handled stops WPF from also navigating.
            Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
