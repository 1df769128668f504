using System.Windows;
using System.Windows.Controls;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it from the F1 key). It shows the general help text, the topic its twins
    // (the other programs' HelpWindow) open on when no other topic belongs to the current view.
    public sealed class HelpWindow : Window
    {
        private MainWindow mainWindow;

        public HelpWindow(MainWindow owner)
        {
            mainWindow = owner;
            Content = new ScrollViewer { Content = new TextBlock { TextWrapping = TextWrapping.Wrap, Text = CommonCore.Properties.Resources.sHELP_2 } };
            mainWindow.ConfigureWindow(this);
        }
    }
}
