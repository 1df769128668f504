/*
 * Lets the user set, remove or clear a device's write and read passwords through the owning main
 * window, which runs each device command and reports status or errors. Each password row has a
 * pair of masked PasswordBox fields and a pair of plain TextBox copies, and a check box swaps
 * which pair is shown. The Save buttons react to the fields' change handlers. Every button ends in
 * PasswordButton_Click, which reads the ID record, picks the commands to send, and in its finally
 * block empties all fields so both Save buttons turn off again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Resources
{
    /// <summary>
    /// The old-device password page that the main window opens for ButtonId.Schedule, as a tab or
    /// on its own, also after the password read of a device without Umi_ELCOR3: the Configuration
    /// program's PasswordSettingsWindow2, which it opens at the same place, on this program's main
    /// window (its command runner, status line and error display).
    /// </summary>
    public sealed partial class SchedulePanelView : Window
    {
        /// <summary>
        /// The owner is set in the constructor; every device command, status message and error
        /// display goes through it, so it must be set before any button is clicked.
        /// </summary>
        private MainWindow mainWindow;

        public SchedulePanelView(MainWindow owner)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Both Save buttons start disabled because every field starts empty.
            SaveWritePasswordButton.IsEnabled = false;
            SaveReadPasswordButton.IsEnabled = false;
            // The plain-text copies start hidden, so typing goes into the PasswordBox controls
            // until a Show check box swaps the pairs.
            WritePasswordText.Visibility = Visibility.Hidden;
            WritePasswordConfirmText.Visibility = Visibility.Hidden;
            ReadPasswordText.Visibility = Visibility.Hidden;
            ReadPasswordConfirmText.Visibility = Visibility.Hidden;
            mainWindow = owner;
            // The title joins two resource strings with a space, the second lower-cased under the
            // current culture's rules.
            Title = CommonCore.Properties.Resources.sDefaultOld + " " + CommonCore.Properties.Resources.sHesla.ToLower();
        }

        /// <summary>
        /// Handler for a command binding that deliberately does nothing when the command runs.
        /// </summary>
        public void OnCommandNoop(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Every button runs through here. The ID record is read first because its flags decide
        /// what some buttons send; a failed command jumps to the catch, which shows it.
        /// </summary>
        private async void PasswordButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If this read throws, no password command is sent; the catch reports the error
                // and finally still clears the fields.
                var o = await mainWindow.ExecuteOperationAsync(COMMAND.READ_ID_RECORD, SUB_COMMAND.ID_RECORD, null);
                // With HesloProZapis set, saving the read password sends HesloPotvrdZapis with the
                // typed read password; without it, the same button only shows a status message and
                // sends nothing.
                if (o.constParam.HesloProZapis)
                {
                    if (sender == SaveReadPasswordButton)
                    {
                        await mainWindow.ExecuteOperationAsync(COMMAND.HesloPotvrdZapis, SUB_COMMAND.HESLO, BuildPasswordParameters(ReadPasswordBox.Password));
                        mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sHesloNastaveno);
                    }
                }
                else
                {
                    if (sender == SaveReadPasswordButton) mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sZapnutiHeslaCteni);
                }

                // The write password goes out with HesloNastaveni whatever the ID record's flags
                // say.
                if (sender == SaveWritePasswordButton)
                {
                    await mainWindow.ExecuteOperationAsync(COMMAND.HesloNastaveni, SUB_COMMAND.HESLO, BuildPasswordParameters(WritePasswordBox.Password));
                    mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sHesloNastaveno);
                }

                // Removing the write password sends HesloPotvrdZapis with an empty password.
                if (sender == RemoveWritePasswordButton)
                {
                    await mainWindow.ExecuteOperationAsync(COMMAND.HesloPotvrdZapis, SUB_COMMAND.HESLO, BuildPasswordParameters(string.Empty));
                    mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }

                // When the ID record reports HesloProCteni, only a status message is shown;
                // otherwise HesloNastaveni is sent with an empty password.
                if (sender == DisableReadPasswordButton)
                {
                    if (o.constParam.HesloProCteni)
                        mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sVypnutiHeslaCteni);
                    else
                    {
                        await mainWindow.ExecuteOperationAsync(COMMAND.HesloNastaveni, SUB_COMMAND.HESLO, BuildPasswordParameters(string.Empty));
                        mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }

                // The two commands go out one after the other with empty passwords; if the first
                // throws, the second is never sent.
                if (sender == DeleteAllPasswordsButton)
                {
                    await mainWindow.ExecuteOperationAsync(COMMAND.HesloPotvrdZapis, SUB_COMMAND.HESLO, BuildPasswordParameters(string.Empty));
                    await mainWindow.ExecuteOperationAsync(COMMAND.HesloNastaveni, SUB_COMMAND.HESLO, BuildPasswordParameters(string.Empty));
                    mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sHeslaSmazana);
                }
            }
            catch (Exception u)
            {
                // Any exception from the ID read or a password command ends up here, including one
                // raised partway through the two-command delete.
                mainWindow.HandleCommunicationError(u, true);
            }
            finally
            {
                // Emptying the fields raises the change handlers, which disable both Save buttons again.
                Clear();
            }
        }

        /// <summary>
        /// Every password command here takes this form: a one-element array holding a Password_ID
        /// built from the text and 0.
        /// </summary>
        private object[] BuildPasswordParameters(string password)
        {
            return new object[] { new Password_ID(password, 0) };
        }

        /// <summary>
        /// Both the plain and the masked copy of each field are emptied, so whichever pair is on
        /// screen ends up empty.
        /// </summary>
        private void Clear()
        {
            WritePasswordText.Text = string.Empty;
            WritePasswordBox.Password = string.Empty;
            WritePasswordConfirmText.Text = string.Empty;
            WritePasswordConfirmBox.Password = string.Empty;
            ReadPasswordText.Text = string.Empty;
            ReadPasswordBox.Password = string.Empty;
            ReadPasswordConfirmText.Text = string.Empty;
            ReadPasswordConfirmBox.Password = string.Empty;
        }

        /// <summary>
        /// The four check box handlers differ only in the show flag and in which row's controls
        /// they pass to ShowPasswords.
        /// </summary>
        private void ckbxWritePassShow_Checked(object sender, RoutedEventArgs e)
        {
            ShowPasswords(true, ShowWritePasswordCheckBox, WritePasswordText, WritePasswordBox, WritePasswordConfirmText, WritePasswordConfirmBox);
        }

        private void ckbxWritePassShow_Unchecked(object sender, RoutedEventArgs e)
        {
            ShowPasswords(false, ShowWritePasswordCheckBox, WritePasswordText, WritePasswordBox, WritePasswordConfirmText, WritePasswordConfirmBox);
        }

        private void ckbxReadPassShow_Checked(object sender, RoutedEventArgs e)
        {
            ShowPasswords(true, ShowReadPasswordCheckBox, ReadPasswordText, ReadPasswordBox, ReadPasswordConfirmText, ReadPasswordConfirmBox);
        }

        private void ckbxReadPassShow_Unchecked(object sender, RoutedEventArgs e)
        {
            ShowPasswords(false, ShowReadPasswordCheckBox, ReadPasswordText, ReadPasswordBox, ReadPasswordConfirmText, ReadPasswordConfirmBox);
        }

        // A row's check box shows its two passwords as text or hides them again; the value is
        // copied across, so what was typed is kept (and its change handler checks Save again).
        private void ShowPasswords(bool show, CheckBox box, TextBox text, PasswordBox password, TextBox confirmText, PasswordBox confirmPassword)
        {
            // The check box label names the next action: the hide text while the passwords are
            // shown, the show text while they are hidden.
            box.Content = show ? CommonCore.Properties.Resources.sSkryt : CommonCore.Properties.Resources.sZobrazit;
            text.Visibility = confirmText.Visibility = show ? Visibility.Visible : Visibility.Hidden;
            password.Visibility = confirmPassword.Visibility = show ? Visibility.Hidden : Visibility.Visible;
            // Values are copied from the pair being hidden to the pair being shown, so the visible
            // pair always holds the latest typing.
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

        /// <summary>
        /// Forwards to the async handler without awaiting; that handler catches its own errors.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            PasswordButton_Click(sender, e);
        }

        // Save is enabled only when both fields of its row are non-empty and equal.
        private void pasTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Raised by the TextBox copies, so both rows are judged by their plain-text values
            // whichever field changed.
            SaveWritePasswordButton.IsEnabled = WritePasswordText.Text == WritePasswordConfirmText.Text && WritePasswordText.Text != string.Empty;
            SaveReadPasswordButton.IsEnabled = ReadPasswordText.Text == ReadPasswordConfirmText.Text && ReadPasswordText.Text != string.Empty;
        }

        private void pasTxt_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Same rule applied to the masked values, recomputed for both rows on any PasswordBox
            // change.
            SaveWritePasswordButton.IsEnabled = WritePasswordBox.Password == WritePasswordConfirmBox.Password && WritePasswordBox.Password != string.Empty;
            SaveReadPasswordButton.IsEnabled = ReadPasswordBox.Password == ReadPasswordConfirmBox.Password && ReadPasswordBox.Password != string.Empty;
        }
    }
}
