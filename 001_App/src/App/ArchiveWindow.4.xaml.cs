/*
 * The window's two commands and the handlers its layout binds to them and to the tab control. The
 * layout itself, which this file built in code, is the window's view WindowEditArchive.xaml, with
 * the same controls and handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public sealed partial class ArchiveWindow : Window
    {
        /// <summary>
        /// Both commands are bound to handlers in the view. Because they are static, every
        /// instance of this window shares the same command objects.
        /// </summary>
        internal static readonly RoutedCommand PlaceholderCommand = new RoutedCommand();
        internal static readonly RoutedCommand CloseCommand = new RoutedCommand();

        /// <summary>
        /// Handles the placeholder command so that it counts as executed; it does nothing.
        /// </summary>
        private void OnPlaceholderExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The selected tab decides which archive buttons are on (ApplyLicenseState reads it), so
        /// they are set again on every tab change, as the Configuration version of this window does
        /// (UpdateButtonStates).
        /// </summary>
        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyLicenseState();
        }
    }
}
