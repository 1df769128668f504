using System.Windows;

namespace App.Configuration
{
    /// <summary>
    /// The dialog MainWindow opens from RibbonButton07 and FlashToolButton. Its class exists nowhere
    /// in the tree, so this is its plainest form: an empty dialog set up as the other dialogs are.
    /// </summary>
    public sealed class FlashToolWindow : Window
    {
        public FlashToolWindow(MainWindow mainWindow, bool fromRibbon)
        {
            mainWindow.ConfigureDialogWindow(this);
        }
    }
}
