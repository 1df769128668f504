/*
 * Shows a modal dialog that collects a mode choice and, optionally, a password, and reports
 * confirmation through DialogResult. Both constructors call SetUp, which wires up the reveal box
 * and fills the modes. The longer constructor then shows or hides groups of controls and decides
 * whether OK starts enabled. The Enter key and the confirm command go through TryConfirm, so they
 * obey OK's enabled state just as the button does.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Resources
{
    public sealed partial class ManageLogin : Window
    {
        /// <summary>
        /// The owning main window; it must be assigned before SetUp runs, because SetUp and
        /// FillModes call into it.
        /// </summary>
        private MainWindow host;
        /// <summary>
        /// When true, OK follows the password box: an empty password disables it and any text
        /// enables it.
        /// </summary>
        internal bool requirePassword;

        public ManageLogin(MainWindow mainWindow)
        {
            InitializeComponent();
            host = mainWindow;
            SetUp();
        }

        public ManageLogin(MainWindow mainWindow, bool passwordRequired, string message, bool showMode, bool showPassword)
        {
            InitializeComponent();
            host = mainWindow;
            requirePassword = passwordRequired;
            SetUp();
            // SetUp has just enabled OK; in password mode this overrides that, so OK starts
            // enabled only if the host already has a password set.
            if (requirePassword)
            {
                if (host.IsPasswordSet)
                {
                    okButton.IsEnabled = true;
                }
                else
                {
                    okButton.IsEnabled = false;
                }

                messageLabel.Content = message;
                passwordBox.MaxLength = 12;
                // All five optional controls are collapsed first; the mode group and the password
                // group are then shown independently, so with both flags false all of them stay
                // collapsed.
                userLabel.Visibility = Visibility.Collapsed;
                modeComboBox.Visibility = Visibility.Collapsed;
                messageLabel.Visibility = Visibility.Collapsed;
                passwordBox.Visibility = Visibility.Collapsed;
                revealCheckBox.Visibility = Visibility.Collapsed;

                if (showMode)
                {
                    userLabel.Visibility = Visibility.Visible;
                    modeComboBox.Visibility = Visibility.Visible;
                }

                if (showPassword)
                {
                    messageLabel.Visibility = Visibility.Visible;
                    passwordBox.Visibility = Visibility.Visible;
                    revealCheckBox.Visibility = Visibility.Visible;
                }
            }
        }

        internal void SetUp()
        {
            host.ConfigureWindow(this);
            passwordText.Visibility = Visibility.Hidden;
            // SetUp runs once per instance, so this handler is attached once; it only copies text
            // while reveal is ticked.
            passwordText.TextChanged += OnPasswordTextChanged;
            FillModes();
            okButton.IsEnabled = true; ;
            passwordBox.Focus();
        }

        public void OnConfirmCommand(object sender, ExecutedRoutedEventArgs e)
        {
            TryConfirm();
        }

        private void ShowPasswordText(object sender, RoutedEventArgs e)
        {
            passwordBox.Visibility = Visibility.Hidden;
            passwordText.Visibility = Visibility.Visible;
            // The plain box gets a copy when the check box is ticked; edits made there reach
            // passwordBox as they are typed.
            passwordText.Text = passwordBox.Password;
        }

        private void OnPasswordTextChanged(object sender, TextChangedEventArgs e)
        {
            if (revealCheckBox.IsChecked == true)
                passwordBox.Password = passwordText.Text;
        }

        private void HidePasswordText(object sender, RoutedEventArgs e)
        {
            passwordBox.Visibility = Visibility.Visible;
            passwordText.Visibility = Visibility.Hidden;
            passwordBox.Password = passwordText.Text;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void FillModes()
        {
            // The host adds these five entries, and the two items built below are appended after
            // them, so their positions depend on what FillComboBox adds.
            host.FillComboBox(modeComboBox, 801, Strings.LocalizedText69());
            host.FillComboBox(modeComboBox, 811, Strings.LocalizedText72());
            host.FillComboBox(modeComboBox, 821, Strings.LocalizedText74());
            host.FillComboBox(modeComboBox, 831, Strings.LocalizedText75());
            host.FillComboBox(modeComboBox, 841, Strings.LocalizedText76());
            ComboBoxItem firstItem = new ComboBoxItem();
            firstItem.Content = StringTable.jl(1752801746) + Strings.LocalizedText80;
            firstItem.Tag = 999;
            modeComboBox.Items.Add(firstItem);
            ComboBoxItem secondItem = new ComboBoxItem();
            secondItem.Content = StringTable.jl(1752801767) + Strings.LocalizedText81;
            secondItem.Tag = 1000;
            modeComboBox.Items.Add(secondItem);
            modeComboBox.SelectedIndex = 0;
            if (host.Culture.Name == StringTable.jl(1752801117))
            {
                modeComboBox.SelectedIndex = 10;
            }
        }

        internal void TryConfirm()
        {
            // The Enter key and the confirm command arrive here, so they do nothing while OK is
            // disabled.
            if (okButton.IsEnabled)
            {
                DialogResult = true;
                Close();
            }
        }

        private void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // This reads the live keyboard state rather than e.Key, so any key-down event raised
            // while Return is held also confirms.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                TryConfirm();
            }
        }

        private void OnModeComboBoxPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key other than Escape opens the drop-down, so typing or arrowing shows the list;
            // Escape is left to the combo box's own handling.
            if (e.Key != System.Windows.Input.Key.Escape)
            {
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen
                    =
                    true;

            }

        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (requirePassword)
            {
                // The sender is cast to PasswordBox, so this handler must only be attached to a
                // password box.
                if (((System.Windows.Controls.PasswordBox)sender).Password.Length > 0)
                {
                    okButton.IsEnabled = true;
                }
                else
                {
                    okButton.IsEnabled = false;
                }
            }
        }

        private void OnCloseCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            Close();
        }
    }
}
