using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab from the wizard action and steps it with the arrow keys: Right runs the step that ends the current page, Left goes back).
    public sealed partial class DeviceWizard : Window
    {
        private MainWindow mainWindow;

        internal AppConstants.WIZZARD EnmProcess = AppConstants.WIZZARD.Pripojeni_k_zarizeni;

        public DeviceWizard(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            ShowStep();
            mainWindow.ConfigureWindowLayout(this);
        }

        private void ShowStep()
        {
            StepLabel.Content = EnmProcess.ToString();
            wizardPageConnectUnit.Visibility = EnmProcess == AppConstants.WIZZARD.Pripojeni_k_zarizeni ? Visibility.Visible : Visibility.Collapsed;
            wizardPageEndDiag.Visibility = EnmProcess == AppConstants.WIZZARD.Diagnostika ? Visibility.Visible : Visibility.Collapsed;
            wizardPageErrorReconfigDevice.Visibility = IsEndProgram() ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// True on the last step of the wizard.
        /// </summary>
        internal bool IsEndProgram()
        {
            return EnmProcess == AppConstants.WIZZARD.NulovaniArchivu;
        }

        internal void Next_Click(object sender = null, RoutedEventArgs e = null)
        {
            if (!IsEndProgram())
            {
                EnmProcess++;
            }
            ShowStep();
        }

        /// <summary>
        /// Goes straight to the given step, as the editor does after the meters were exchanged.
        /// </summary>
        internal void Navigate(AppConstants.WIZZARD step)
        {
            EnmProcess = step;
            ShowStep();
        }

        internal void EndDiag_Click(object sender, RoutedEventArgs e)
        {
            Next_Click(sender, e);
        }

        internal void Cancel_Click(object sender = null, RoutedEventArgs e = null)
        {
            if (EnmProcess != AppConstants.WIZZARD.Pripojeni_k_zarizeni)
            {
                EnmProcess--;
            }
            ShowStep();
        }

        /// <summary>
        /// The last page ends the wizard.
        /// </summary>
        internal void wb_konfiguraceUzivatelem3_LoadingCompleted(object sender, EventArgs e)
        {
            Close();
        }
    }
}
