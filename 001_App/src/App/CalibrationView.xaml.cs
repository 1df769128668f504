using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    /// <summary>
    /// The old-device password window that the main window opens for its calibration button, as a
    /// tab or on its own, also after the password read of a device without Umi_ELCOR3: the
    /// Configuration program's PasswordSettingsWindow2, which it opens at the same place, on this
    /// program's main window (its command runner, message display and command-error handler).
    /// </summary>
    public sealed partial class CalibrationView : Window
    {
        private MainWindow mainWindow;

        public CalibrationView(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            Title = CommonCore.Properties.Resources.sDefaultOld + " " + CommonCore.Properties.Resources.sHesla.ToLower();
        }

        public void OnCommandNoop(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Every button runs through here. The ID record is read first because its flags decide
        /// what some buttons send; a refused command jumps to the catch, which shows it.
        /// </summary>
        private async void PasswordButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var o = await mainWindow.ExecuteCommandAsync(COMMAND.READ_ID_RECORD, SUB_COMMAND.ID_RECORD, null);
                if (sender == SaveReadPasswordButton && !o.constParam.HesloProZapis)
                    mainWindow.ShowMessage(CommonCore.Properties.Resources.sZapnutiHeslaCteni);
                else if (sender == SaveReadPasswordButton)
                    await Send(COMMAND.HesloPotvrdZapis, ReadPasswordBox.Password, CommonCore.Properties.Resources.sHesloNastaveno);
                if (sender == SaveWritePasswordButton)
                    await Send(COMMAND.HesloNastaveni, WritePasswordBox.Password, CommonCore.Properties.Resources.sHesloNastaveno);
                if (sender == RemoveWritePasswordButton)
                    await Send(COMMAND.HesloPotvrdZapis, string.Empty, CommonCore.Properties.Resources.sPrikazProveden);
                if (sender == DisableReadPasswordButton && o.constParam.HesloProCteni)
                    mainWindow.ShowMessage(CommonCore.Properties.Resources.sVypnutiHeslaCteni);
                else if (sender == DisableReadPasswordButton)
                    await Send(COMMAND.HesloNastaveni, string.Empty, CommonCore.Properties.Resources.sPrikazProveden);
                if (sender == DeleteAllPasswordsButton)
                {
                    // HesloPotvrdZapis goes first: if it fails, HesloNastaveni is never sent.
                    await mainWindow.ExecuteCommandAsync(COMMAND.HesloPotvrdZapis, SUB_COMMAND.HESLO, new object[] { new Password_ID(string.Empty, 0) });
                    await Send(COMMAND.HesloNastaveni, string.Empty, CommonCore.Properties.Resources.sHeslaSmazana);
                }
            }
            catch (Exception u)
            {
                mainWindow.HandleCommError(u, true);
            }
            finally
            {
                // Emptying the fields raises the change handlers, which disable both Save buttons again.
                Clear();
            }
        }

        // Sends one password command with its Password_ID and shows its message once it is done.
        private async System.Threading.Tasks.Task Send(COMMAND command, string password, string message)
        {
            await mainWindow.ExecuteCommandAsync(command, SUB_COMMAND.HESLO, new object[] { new Password_ID(password, 0) });
            mainWindow.ShowMessage(message);
        }

        private void Clear()
        {
            WritePasswordText.Text = WritePasswordConfirmText.Text = ReadPasswordText.Text = ReadPasswordConfirmText.Text = string.Empty;
            WritePasswordBox.Password = WritePasswordConfirmBox.Password = ReadPasswordBox.Password = ReadPasswordConfirmBox.Password = string.Empty;
        }

        // A row's check box shows its two passwords as text or hides them again; the value is
        // copied across, so what was typed is kept (and its change handler checks Save again).
        private void OnShowPasswordsChanged(object sender, RoutedEventArgs e)
        {
            bool write = sender == ShowWritePasswordCheckBox, show = ((CheckBox)sender).IsChecked == true;
            TextBox text = write ? WritePasswordText : ReadPasswordText, confirmText = write ? WritePasswordConfirmText : ReadPasswordConfirmText;
            PasswordBox password = write ? WritePasswordBox : ReadPasswordBox, confirmPassword = write ? WritePasswordConfirmBox : ReadPasswordConfirmBox;
            ((CheckBox)sender).Content = show ? CommonCore.Properties.Resources.sSkryt : CommonCore.Properties.Resources.sZobrazit;
            text.Visibility = confirmText.Visibility = show ? Visibility.Visible : Visibility.Hidden;
            password.Visibility = confirmPassword.Visibility = show ? Visibility.Hidden : Visibility.Visible;
            if (show)
            {
                text.Text = password.Password;
                confirmText.Text = confirmPassword.Password;
            }
            else
            {
                password.Password = text.Text;
                confirmPassword.Password = confirmText.Text;
            }
        }

        private void pasTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableSave(WritePasswordText.Text, WritePasswordConfirmText.Text, ReadPasswordText.Text, ReadPasswordConfirmText.Text);
        }

        private void pasTxt_PasswordChanged(object sender, RoutedEventArgs e)
        {
            EnableSave(WritePasswordBox.Password, WritePasswordConfirmBox.Password, ReadPasswordBox.Password, ReadPasswordConfirmBox.Password);
        }

        // Save is enabled only when both fields of its row are non-empty and equal.
        private void EnableSave(string write, string writeConfirm, string read, string readConfirm)
        {
            SaveWritePasswordButton.IsEnabled = write == writeConfirm && write != string.Empty;
            SaveReadPasswordButton.IsEnabled = read == readConfirm && read != string.Empty;
        }
    }
}
