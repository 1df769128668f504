/*
 * Lets the user set, remove or disable the device's write and read passwords by sending password
 * commands through the owning MainWindow. Each entry field and its confirmation exist twice, as
 * masked PasswordBoxes and plain TextBoxes. The show check boxes swap which copy is visible and
 * carry the typed value across. The change handlers enable a save button only while its field and
 * confirmation match and are non-empty. On any action button, the click handler first reads the ID
 * record to learn which password flags are on, then sends zero, one or two commands depending on
 * the button and flags, logs the outcome through the parent and clears every field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for PasswordSettingsWindow2.xaml
    /// </summary>
    public sealed partial class PasswordSettingsWindow2 : Window
    {
        /// <summary>
        /// Owning window; every device command, log message and error report goes through it, so a
        /// click needs it set.
        /// </summary>
        MainWindow Parent;
        /// <summary>
        /// Set to OLD in the constructor.
        /// </summary>
        public ViewModes.ButtonAction Phase;
        /// <summary>
        /// Save buttons start disabled because both entry pairs are empty, and only the masked
        /// boxes start visible, which is the same state the Unchecked handlers restore.
        /// </summary>
        public PasswordSettingsWindow2(MainWindow parent)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SaveWritePasswordButton.IsEnabled = false;
            SaveReadPasswordButton.IsEnabled = false;
            WritePasswordText.Visibility = Visibility.Hidden;
            WritePasswordConfirmText.Visibility = Visibility.Hidden;
            ReadPasswordText.Visibility = Visibility.Hidden;
            ReadPasswordConfirmText.Visibility = Visibility.Hidden;
            Parent = parent;
            Phase = ViewModes.ButtonAction.OLD;
            this.Title = CommonCore.Properties.Resources.sDefaultOld + " " + CommonCore.Properties.Resources.sHesla.ToLower();
        }

        /// <summary>
        /// Handles the command by doing nothing.
        /// </summary>
        public void OnCommandNoop(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Shared handler for all action buttons, told apart by comparing sender with each button;
        /// each comparison below is independent, so exactly one branch set matches a given button.
        /// </summary>
        private async void PasswordButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //musím načíst v jaké verzi je daný projekt.
                var o = await Parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.READ_ID_RECORD, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ID_RECORD, null);

                // The ID record's flags choose the path. With HesloProZapis set, the read-password
                // save sends HesloPotvrdZapis with the read value. Without it, the read save only
                // logs sZapnutiHeslaCteni and sends nothing.
                if (o.constParam.HesloProZapis)
                {
                    if (sender == SaveReadPasswordButton)
                    {
                        await Parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.HesloPotvrdZapis, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.HESLO, BuildPasswordParameters("pwOldW", ReadPasswordText.Visibility == Visibility.Visible ? ReadPasswordText.Text : ReadPasswordBox.Password));
                        Parent.ShowLogMessage(CommonCore.Properties.Resources.sHesloNastaveno);
                    }
                }
                else
                {
                    if (sender == SaveReadPasswordButton) Parent.ShowLogMessage(CommonCore.Properties.Resources.sZapnutiHeslaCteni);
                }

                // The write password is sent whatever the flags say. It is read from whichever
                // field is showing, the TextBox or the PasswordBox.
                if (sender == SaveWritePasswordButton)
                {
                    await Parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.HesloNastaveni, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.HESLO, BuildPasswordParameters("pwNewW", WritePasswordText.Visibility == Visibility.Visible ? WritePasswordText.Text : WritePasswordBox.Password));
                    Parent.ShowLogMessage(CommonCore.Properties.Resources.sHesloNastaveno);
                }

                // Sends an empty value with HesloPotvrdZapis. The log on the next line runs only
                // if this await returns without throwing, since an exception jumps to the catch.
                if (sender == RemoveWritePasswordButton) await Parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.HesloPotvrdZapis, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.HESLO, BuildPasswordParameters("pwOldW", string.Empty));
                if (sender == RemoveWritePasswordButton) Parent.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);

                if (sender == DisableReadPasswordButton)
                {
                    // With HesloProCteni set, only a message is logged and nothing is sent;
                    // otherwise an empty value goes out with HesloNastaveni.
                    if (o.constParam.HesloProCteni)
                        Parent.ShowLogMessage(CommonCore.Properties.Resources.sVypnutiHeslaCteni);
                    else
                    {
                        await Parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.HesloNastaveni, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.HESLO, BuildPasswordParameters("pwNewW", string.Empty));
                        Parent.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }

                if (sender == DeleteAllPasswordsButton)
                {
                    // Sends the empty HesloPotvrdZapis first, then the empty HesloNastaveni. If
                    // the first throws, the second is not sent and no success message is logged.
                    await Parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.HesloPotvrdZapis, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.HESLO, BuildPasswordParameters("pwOldW", string.Empty));
                    await Parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.HesloNastaveni, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.HESLO, BuildPasswordParameters("pwNewW", string.Empty));
                    Parent.ShowLogMessage(CommonCore.Properties.Resources.sHeslaSmazana);
                }
            }
            catch (Exception u)
            {
                // Any failure, including the initial ID read, is handed to the parent with true,
                // and the remaining steps are skipped.
                Parent.HandleNackError(u, true);
            }
            finally
            {
                // Runs after success and failure alike, so typed passwords do not stay in the
                // fields after an attempt.
                Clear();
            }
        }
        /// <summary>
        /// Only v2 reaches the array, wrapped as a Password_ID with 0 as its second argument.
        /// Callers pass string.Empty for the remove, disable and delete actions.
        /// </summary>
        internal object[] BuildPasswordParameters(string v1, string v2)
        {
            return new object[] { new Telves.Comms.Core.DataFabric.Password_ID(v2, 0) };
        }
        /// <summary>
        /// Empties both the masked and the plain copy of all four fields, because either copy may
        /// hold the value depending on the show state.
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
        /// Copies the masked values into the now visible TextBoxes so toggling keeps what was
        /// typed. Both the field and its confirmation switch together.
        /// </summary>
        private void ckbxWritePassShow_Checked(object sender, RoutedEventArgs e)
        {
            ShowWritePasswordCheckBox.Content = CommonCore.Properties.Resources.sSkryt;
            WritePasswordText.Visibility = Visibility.Visible;
            WritePasswordBox.Visibility = Visibility.Hidden;
            WritePasswordText.Text = WritePasswordBox.Password;
            WritePasswordConfirmText.Visibility = Visibility.Visible;
            WritePasswordConfirmBox.Visibility = Visibility.Hidden;
            WritePasswordConfirmText.Text = WritePasswordConfirmBox.Password;
        }

        /// <summary>
        /// Reverse of the Checked handler: copies the plain text back into the PasswordBoxes before
        /// they are the ones read on save.
        /// </summary>
        private void ckbxWritePassShow_Unchecked(object sender, RoutedEventArgs e)
        {
            ShowWritePasswordCheckBox.Content = CommonCore.Properties.Resources.sZobrazit;
            WritePasswordText.Visibility = Visibility.Hidden;
            WritePasswordBox.Visibility = Visibility.Visible;
            WritePasswordBox.Password = WritePasswordText.Text;
            WritePasswordConfirmText.Visibility = Visibility.Hidden;
            WritePasswordConfirmBox.Visibility = Visibility.Visible;
            WritePasswordConfirmBox.Password = WritePasswordConfirmText.Text;
        }

        /// <summary>
        /// Same swap as for the write pair, applied to the read field and its confirmation.
        /// </summary>
        private void ckbxReadPassShow_Checked(object sender, RoutedEventArgs e)
        {
            ShowReadPasswordCheckBox.Content = CommonCore.Properties.Resources.sSkryt;
            ReadPasswordText.Visibility = Visibility.Visible;
            ReadPasswordBox.Visibility = Visibility.Hidden;
            ReadPasswordText.Text = ReadPasswordBox.Password;
            ReadPasswordConfirmText.Visibility = Visibility.Visible;
            ReadPasswordConfirmBox.Visibility = Visibility.Hidden;
            ReadPasswordConfirmText.Text = ReadPasswordConfirmBox.Password;
        }

        /// <summary>
        /// Restores the masked read boxes with the current plain text.
        /// </summary>
        private void ckbxReadPassShow_Unchecked(object sender, RoutedEventArgs e)
        {
            ShowReadPasswordCheckBox.Content = CommonCore.Properties.Resources.sZobrazit;
            ReadPasswordText.Visibility = Visibility.Hidden;
            ReadPasswordBox.Visibility = Visibility.Visible;
            ReadPasswordBox.Password = ReadPasswordText.Text;
            ReadPasswordConfirmText.Visibility = Visibility.Hidden;
            ReadPasswordConfirmBox.Visibility = Visibility.Visible;
            ReadPasswordConfirmBox.Password = ReadPasswordConfirmText.Text;
        }

        /// <summary>
        /// Forwards without awaiting. The async void handler runs up to its first await and
        /// finishes later on the UI thread. Its exceptions are caught inside it.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            PasswordButton_Click(sender, e);
        }

        /// <summary>
        /// Recomputes both save buttons from the TextBox pairs. Example: "ab" and "ab" enables.
        /// "ab" and "ac", or two empty fields, disable.
        /// </summary>
        private void pasTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool write = WritePasswordText.Text == WritePasswordConfirmText.Text && WritePasswordText.Text != string.Empty && WritePasswordConfirmText.Text != string.Empty ? true : false;
            if (write) SaveWritePasswordButton.IsEnabled = true; else SaveWritePasswordButton.IsEnabled = false;

            bool read = ReadPasswordText.Text == ReadPasswordConfirmText.Text && ReadPasswordText.Text != string.Empty && ReadPasswordConfirmText.Text != string.Empty ? true : false;
            if (read) SaveReadPasswordButton.IsEnabled = true; else SaveReadPasswordButton.IsEnabled = false;
        }
        /// <summary>
        /// Same rule for the PasswordBox pairs. Each handler sets both buttons from its own kind of
        /// control, so the enabled state follows whichever pair raised the last change.
        /// </summary>
        private void pasTxt_PasswordChanged(object sender, RoutedEventArgs e)
        {
            bool write = WritePasswordBox.Password == WritePasswordConfirmBox.Password && WritePasswordBox.Password != string.Empty && WritePasswordConfirmBox.Password != string.Empty ? true : false;
            if (write) SaveWritePasswordButton.IsEnabled = true; else SaveWritePasswordButton.IsEnabled = false;

            bool read = ReadPasswordBox.Password == ReadPasswordConfirmBox.Password && ReadPasswordBox.Password != string.Empty && ReadPasswordConfirmBox.Password != string.Empty ? true : false;
            if (read) SaveReadPasswordButton.IsEnabled = true; else SaveReadPasswordButton.IsEnabled = false;
        }
    }
}
