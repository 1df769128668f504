using System.Windows;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the calibration view, opened without a device command).
    public sealed class CalibrationView : Window
    {
        private MainWindow mainWindow;

        public CalibrationView(MainWindow owner)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
        }
    }
}
