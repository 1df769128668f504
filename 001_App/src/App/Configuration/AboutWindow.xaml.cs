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
    /// Interaction logic for AboutWindow.xaml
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

    /// <summary>
    /// Reads the update notes the about window shows: a file of the program folder holding one
    /// ScrapeResult as XML. A missing or unreadable file leaves the record as it was passed.
    /// </summary>
    public sealed class PageScraper
    {
        private readonly string path;

        public PageScraper(string name)
        {
            path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, name);
        }

        internal void Load(ref ScrapeResult item)
        {
            if (!System.IO.File.Exists(path))
                return;
            try
            {
                using (System.IO.FileStream stream = System.IO.File.OpenRead(path))
                    item = (ScrapeResult)new System.Xml.Serialization.XmlSerializer(typeof(ScrapeResult)).Deserialize(stream);
            }
            catch (System.InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Title and version, the revision (Artist), the date (Album) and the change notes (Genre).
        /// </summary>
        public struct ScrapeResult
        {
            public string Title;
            public string Artist;
            public string Year;
            public string Album;
            public string Genre;
        }
    }
}
