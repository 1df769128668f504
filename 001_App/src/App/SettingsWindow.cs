using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    // The archive window's text window (ArchiveWindow's settings button opens it, UpdateGridStatus
    // writes its text): this program's form of the Configuration version's NotificationWindow,
    // which ArchiveWindow3 opens and fills at the same places. That version has no view in the
    // tree, so its one text box is built here.
    public sealed class SettingsWindow : Window
    {
        private MainWindow mainWindow;

        internal TextBox tbText = new TextBox { TextWrapping = TextWrapping.Wrap, IsReadOnly = true };

        public SettingsWindow(MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
            Left = 0d;
            Top = 200d;
            Content = tbText;
            Closed += OnWindowClosed;
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, OnCloseExecuted));
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            mainWindow.CommunicationWindow = null;
        }
    }
}
