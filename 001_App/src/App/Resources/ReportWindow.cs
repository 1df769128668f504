using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// The progress window shown while the connection window tries the serial ports one by one;
    /// written from its callers (MainWindow.ShowReportWindow and CloseReportWindow).
    /// </summary>
    public sealed class ReportWindow : Window
    {
        private MainWindow mainWindow;

        public ReportWindow(MainWindow owner)
        {
            mainWindow = owner;
            Owner = owner;
            Title = owner.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Content = new ProgressBar { IsIndeterminate = true, Width = 300, Height = 20, Margin = new Thickness(10) };
        }
    }
}
