using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ParamEditor
{
    // Members that MainApplication and the shell's view (MainWindow.xaml) call and that no
    // piece of the window declares.
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Set by the constructor when it has requested shutdown (a key without the right to run
        /// this edition); the application then does not show the window.
        /// </summary>
        internal bool StartupAborted;

        /// <summary>
        /// The button that a full development key opens at start: ApplyButton, which the
        /// constructor shows only for factory keys with development or sales rights.
        /// </summary>
        internal Button DevelopmentMenuItem
        {
            get { return ApplyButton; }
        }

        /// <summary>
        /// The texts handed in come from the resource accessors, already in the current culture.
        /// </summary>
        internal MainWindow Localizer
        {
            get { return this; }
        }

        internal string Translate(string text)
        {
            return text;
        }

        internal void OnMenuItemClick(object sender, RoutedEventArgs e)
        {
            ToggleHeaderPanel(sender, e);
        }

        /// <summary>
        /// The ribbon's import button runs like the other buttons of its group (OnRunClicked).
        /// </summary>
        private void OnImportClicked(object sender, RoutedEventArgs e)
        {
            OnRunClicked(sender, e);
        }

        /// <summary>
        /// The home image closes the open section panels.
        /// </summary>
        private void OnSectionClickAsync(object sender, MouseButtonEventArgs e)
        {
            HideAllSections();
        }

        /// <summary>
        /// Extension of the communication archives that BrowseArchive offers and the GPRS norm
        /// check reads (the ipi files the Resources program checks the same way).
        /// </summary>
        private const string ArchiveKomunikaceExtension = ".IPI";

        /// <summary>
        /// Parameters of the channel that plays a saved communication file back.
        /// </summary>
        private Telves.Comms.Win.Channels.CommunicationChannelParamsBase CreateFileParams(string path)
        {
            return new Telves.Comms.Win.Channels.FileChannelParams(path);
        }
    }
}
