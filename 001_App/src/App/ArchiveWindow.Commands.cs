/*
 * The window's two commands, which its view binds to OnPlaceholderExecuted and OnCloseExecuted
 * (ArchiveWindow.ArchiveBuilding.cs). The layout itself, which this file built in code, is the window's
 * view ArchiveWindow.xaml, with the same controls and handlers.
 */
using System.Windows;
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
    }
}
