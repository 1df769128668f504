using System.Windows;

namespace App.Resources
{
    /// <summary>
    /// The schedule page that the main window opens for ButtonId.Schedule, as a tab or on its
    /// own; written from its callers, which only open it.
    /// </summary>
    public sealed class SchedulePanelView : Window
    {
        private MainWindow mainWindow;

        public SchedulePanelView(MainWindow owner)
        {
            mainWindow = owner;
            Title = owner.Title;
        }
    }
}
