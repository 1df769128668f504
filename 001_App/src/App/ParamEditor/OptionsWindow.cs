using System.Windows;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its caller
    // ShowOptionsDialog, which shows it only when it has options to offer (HasOptions).
    public sealed class OptionsWindow : Window
    {
        private MainWindow mainWindow;

        internal bool HasOptions;

        public OptionsWindow(MainWindow owner)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
