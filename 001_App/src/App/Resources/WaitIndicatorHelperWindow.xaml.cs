/*
 * Shows a centred, topmost window holding a DevExpress wait indicator styled with the DeepBlue
 * theme. When the indicator reports that it has closed, the handler sets isDebugMode on the main
 * window to true; the main window passed to the constructor is used only there.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for WaitIndicatorHelperWindow.xaml
    /// </summary>
    public sealed partial class WaitIndicatorHelperWindow : Window
    {
        MainWindow core;

        public WaitIndicatorHelperWindow(MainWindow c)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true; // make sure we are always above parent
            core = c;
            ThemeManager.SetThemeName(this.waitIndicator, "DeepBlue");
        }

        void OnWaitIndicatorClosed(object sender, EventArgs e)
        {
            core.isDebugMode = true;
        }

        void OnWaitIndicatorButtonTerminateClick(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
