/*
 * Asks for a password and an access level in a dialog whose OK state gates how it can be
 * confirmed. The short constructor shows every control. The edit-mode constructor hides controls
 * it was not asked to show, limits the password to 12 characters, and makes OK depend on the
 * password being non-empty. A masked box and a plain text box are kept in sync in both directions
 * while the check box reveals the password. The save command and Return go through TryConfirm,
 * which closes with DialogResult true only while OK is enabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonCore;
namespace App.ParamEditor {
public sealed partial class PasswordEntryWindow : Window {
    MainWindow utilities;
    internal bool isEditMode;
    public PasswordEntryWindow(MainWindow utilities)
    {
        InitializeComponent();
        this.utilities = utilities;
        SetUpControls();
    }
    /// <summary>
    /// SetUpControls runs before the edit-mode block, so the settings below override its defaults,
    /// including its enabling of OK.
    /// </summary>
    public PasswordEntryWindow(MainWindow utilities, bool editMode, string promptText, bool showAccessLevel, bool showPassword)
    {
        InitializeComponent();
        this.utilities = utilities;
        isEditMode = editMode;
        SetUpControls();
        if (isEditMode)
        {
            // The initial OK state follows the owner's exportReady flag. Once the password
            // changes, PasswordBox_PasswordChanged takes over and sets OK from the password
            // length.
            if (this.utilities.exportReady)
            {
                okButton.IsEnabled = true;
            }
            else
            {
                okButton.IsEnabled = false;
            }
            promptLabel.Content = promptText;
            passwordBox.MaxLength = 12;
            comboLabel.Visibility = Visibility.Collapsed;
            accessLevelBox.Visibility = Visibility.Collapsed;
            // The prompt text is set even though its label starts collapsed. It appears only when
            // showPassword is true, together with the password box and the reveal check box.
            promptLabel.Visibility = Visibility.Collapsed;
            passwordBox.Visibility = Visibility.Collapsed;
            showPasswordCheckBox.Visibility = Visibility.Collapsed;
            if (showAccessLevel)
            {
                comboLabel.Visibility = Visibility.Visible;
                accessLevelBox.Visibility = Visibility.Visible;
            }
            if (showPassword)
            {
                promptLabel.Visibility = Visibility.Visible;
                passwordBox.Visibility = Visibility.Visible;
                showPasswordCheckBox.Visibility = Visibility.Visible;
            }
        } 
    }

    /// <summary>
    /// This is shared by both constructors. Outside edit mode, nothing later disables OK, so the
    /// dialog can always be confirmed.
    /// </summary>
    internal void SetUpControls()
    {
        utilities.ConfigureWindowLayout(this);
        passwordTextBox.Visibility = Visibility.Hidden;
        passwordTextBox.TextChanged += PasswordTextBox_TextChanged;
        FillAccessLevels();
        okButton.IsEnabled = true;
        passwordBox.Focus();
    }
    public void HandleSaveCommand(object sender, ExecutedRoutedEventArgs e)
    {
        TryConfirm();
    }
    public void HandleCancelCommand(object sender, ExecutedRoutedEventArgs e)
    {
        Close();
    }
    private void ShowPasswordCheckBox_Checked(object sender, RoutedEventArgs e)
    {
        passwordBox.Visibility = Visibility.Hidden;
        passwordTextBox.Visibility = Visibility.Visible;
        passwordTextBox.Text = passwordBox.Password;
    }

    private void PasswordTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Edits made while the password is shown reach passwordBox as they are typed.
        if (showPasswordCheckBox.IsChecked == true)
        {
            passwordBox.Password = passwordTextBox.Text;
        }
    }

    private void ShowPasswordCheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
        passwordBox.Visibility = Visibility.Visible;
        passwordTextBox.Visibility = Visibility.Hidden;
        passwordBox.Password = passwordTextBox.Text;
    }

    /// <summary>
    /// Any key other than Escape opens the drop-down, so the access level list shows as soon as the
    /// user types in the combo box.
    /// </summary>
    private void AccessLevelBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Escape)
        {
            ((ComboBox)sender).IsDropDownOpen = true;
        }
    }

    /// <summary>
    /// WPF raises Click only on an enabled button, so this path needs no IsEnabled check.
    /// </summary>
    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }
    private void FillAccessLevels()
    {
        // Entries added by the owner's helper come first. The two hand-built items, tagged 999 and
        // 1000, follow them, so their positions depend on what the helper adds.
        utilities.FillHourComboBox(accessLevelBox, (801), CommonCore.Properties.Resources.sHeslaAdmin);
        utilities.FillHourComboBox(accessLevelBox, (811), CommonCore.Properties.Resources.sHeslaServis);         
        utilities.FillHourComboBox(accessLevelBox, (821), CommonCore.Properties.Resources.sHeslaUziv1);
        utilities.FillHourComboBox(accessLevelBox, (831), CommonCore.Properties.Resources.sHeslaUziv2);
        utilities.FillHourComboBox(accessLevelBox, (841), CommonCore.Properties.Resources.sHeslaUziv3);
        ComboBoxItem readOnlyItem = new ComboBoxItem();
        readOnlyItem.Content = "1 " + CommonCore.Properties.Resources.sHesloProCteni;
        readOnlyItem.Tag = 999;
        accessLevelBox.Items.Add(readOnlyItem);
        ComboBoxItem fullAccessItem = new ComboBoxItem();
        fullAccessItem.Content = "2 " + CommonCore.Properties.Resources.sHesloUplnyPristup;
        fullAccessItem.Tag = 1000;
        accessLevelBox.Items.Add(fullAccessItem);
        accessLevelBox.SelectedIndex = 0;
        if (CultureHelper.JeDanstina)
        {
            // When CultureHelper.JeDanstina is true, the list starts at index 10 instead of the
            // first entry.
            accessLevelBox.SelectedIndex = 10;
        }
    }
    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
        if (Keyboard.IsKeyDown(Key.Return))
        {
            TryConfirm();
        }  
    }
    /// <summary>
    /// Keyboard and command confirmations are checked against okButton.IsEnabled, so in edit mode
    /// they cannot close the dialog while the button is disabled.
    /// </summary>
    internal void TryConfirm()
    {
        if (okButton.IsEnabled)
        {
            DialogResult = true;
            Close();                    
        }
    }

    /// <summary>
    /// Only edit mode reacts here. For example, clearing the last character leaves Length 0, which
    /// disables OK, and typing one character enables it again.
    /// </summary>
    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        if (isEditMode)
        {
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
}
}
