using System.Windows;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the log button shows it as a dialog).
    public sealed class LogWindow : Window
    {
        private MainWindow mainWindow;

        public LogWindow(MainWindow owner)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
        }
    }
}
