using System.Windows;

namespace App.Resources
{
    /// <summary>
    /// The page that the main window opens for ButtonId.Schedule, as a tab or on its own, also
    /// after the password read of a device without Umi_ELCOR3. The Configuration program opens
    /// its old-device password window (PasswordSettingsWindow2) at the same place; that window is
    /// built on its own main window, so this one is written from its callers, which hand it
    /// nothing but the owner.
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
