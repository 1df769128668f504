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

        /// <summary>
        /// Exists nowhere in the tree either: the production-info dialog calls it on a new view once
        /// the signing keys are saved in the PGP storage, and reads nothing back.
        /// </summary>
        internal void cuq()
        {
        }
    }
}
