/*
 * A loading window that opens topmost and centred on the screen, with its busy indicator themed
 * from StringLookup.ws. Closing it sets IsSimulated to true on the main window passed to its
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Xpf.Core;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for LoadingWindow.xaml
    /// </summary>
    public sealed partial class LoadingWindow : Window
    {
        private MainWindow context;

        public LoadingWindow(MainWindow owner)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
            context = owner;
            ThemeManager.SetThemeName(BusyIndicator, StringLookup.ws(-787202178));
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // Sets the flag on the stored owner, not on this window, so the owner passed to the
            // constructor must be non-null by this point.
            context.IsSimulated = true;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
