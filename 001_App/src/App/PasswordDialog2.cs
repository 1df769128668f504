using System.Windows;
using System.Windows.Controls;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the point mapping buttons show it as a dialog; the file window hides its period and button panels and fills its text box).
    public sealed class PasswordDialog2 : Window
    {
        private MainWindow mainWindow;

        internal StackPanel PeriodPanel = new StackPanel();

        internal StackPanel ButtonsPanel = new StackPanel();

        internal TextBox ContentTextBox = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

        public PasswordDialog2(MainWindow owner, bool editing)
        {
            mainWindow = owner;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(PeriodPanel, Dock.Top);
            DockPanel.SetDock(ButtonsPanel, Dock.Bottom);
            panel.Children.Add(PeriodPanel);
            panel.Children.Add(ButtonsPanel);
            panel.Children.Add(ContentTextBox);
            Content = panel;
            mainWindow.ConfigureWindow(this);
        }
    }
}
