using System.Windows;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it from the F1 key).
    public sealed class HelpWindow : Window
    {
        private MainWindow mainWindow;

        public HelpWindow(MainWindow owner)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
        }
    }
}
