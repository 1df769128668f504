using System.Windows;
using System.Windows.Controls;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the file window hides its top and bottom panels and shows the passwords or keys report in its text box;
    // the shell's write and refresh buttons show it as a dialog), laid out as GridApplication's twin at the
    // same places (PasswordDialog2).
    public sealed class TextReportWindow : Window
    {
        private MainWindow mainWindow;

        internal StackPanel TopPanel = new StackPanel();

        internal StackPanel BottomPanel = new StackPanel();

        internal TextBox ContentText = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

        public TextReportWindow(MainWindow owner, bool editing)
        {
            mainWindow = owner;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(TopPanel, Dock.Top);
            DockPanel.SetDock(BottomPanel, Dock.Bottom);
            panel.Children.Add(TopPanel);
            panel.Children.Add(BottomPanel);
            panel.Children.Add(ContentText);
            Content = panel;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
