using System.Windows;

namespace App.Configuration
{
    /// <summary>
    /// The events page MainWindow opens (ButtonAction.Events). Its class exists nowhere in the tree,
    /// so this is its plainest form: an empty window set up as the other pages are.
    /// </summary>
    public sealed class EventWindow : Window
    {
        public EventWindow(MainWindow mainWindow)
        {
            mainWindow.ConfigureDialogWindow(this);
        }
    }
}
