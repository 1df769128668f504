using CommonCore;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ChangesWindow.xaml
    /// </summary>
    public sealed partial class AboutWindow : Window
    {
        MainWindow _parent;


        /// <summary>
        /// Starts true. The constructor clears it when no update details load, so check it before
        /// showing.
        /// </summary>
        internal bool IsDataValid = true;

        public AboutWindow(MainWindow parent)
        {
            InitializeComponent();
            _parent = parent;
            PageScraper.ScrapeResult item = default(PageScraper.ScrapeResult);
            PageScraper scraper = new PageScraper("update");
            scraper.Load(ref item);
            // Only Title and Artist decide validity, and Artist is never shown. Otherwise the
            // labels stay empty and the caller can skip showing the window.
            if (item.Title != null && item.Artist != null)
            {
                TitleLabel.Content = item.Title;
                VersionLabel.Content = item.Year;
                CopyrightLabel.Content = item.Album;
                DetailsBox.Text = CommonCore.Properties.Resources.sZmeny + "\n" + item.Genre;
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
                IsDataValid = false;

        }

        private void IgnoreCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Open URL in browser
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Hyperlink sndr = (Hyperlink)sender;
            string urlLink = sndr.NavigateUri.ToString();
            // On .NET Framework this opens the link through the shell, so the default browser
            // handles it.
            System.Diagnostics.Process.Start(new ProcessStartInfo(urlLink));
            e.Handled = true;
        }
    }
}
