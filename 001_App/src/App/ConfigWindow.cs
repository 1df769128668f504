using System.Windows;
using System.Windows.Controls;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the connection view: the shell checks one of its three option buttons from the settings table, the port window enables its connect button).
    public sealed class ConfigWindow : Window
    {
        private MainWindow mainWindow;

        internal RadioButton dje_zFEEY9JDTDVCTUJA_ejd = new RadioButton();

        internal RadioButton radioOption1 = new RadioButton();

        internal RadioButton radioOption2 = new RadioButton();

        internal Button ConnectButton = new Button();

        public ConfigWindow(MainWindow owner)
        {
            mainWindow = owner;
            StackPanel panel = new StackPanel();
            panel.Children.Add(dje_zFEEY9JDTDVCTUJA_ejd);
            panel.Children.Add(radioOption1);
            panel.Children.Add(radioOption2);
            panel.Children.Add(ConnectButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
        }
    }
}
