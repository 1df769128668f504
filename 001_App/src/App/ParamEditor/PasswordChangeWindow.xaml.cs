/*
 * Collects a new password in a dialog whose masked box can be swapped for a plain text box by a
 * check box, with each swap copying the text across. The OK button or the Return key stores the
 * visible control's text in result.Password and closes with DialogResult true. The cancel command
 * closes without setting it, so callers should read result only after a true dialog result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonCore;
namespace App.ParamEditor {
public sealed partial class PasswordChangeWindow : Window {
    public PasswordResult result = new PasswordResult();
    public sealed class PasswordResult
    {
        public string Password;
    }
    MainWindow utilities;
    /// <summary>
    /// Layout is applied through the owning MainWindow, and focus goes to the masked box so typing
    /// can start at once.
    /// </summary>
    public PasswordChangeWindow(MainWindow utilities)
    {
        InitializeComponent();
        this.utilities = utilities;
        this.utilities.ConfigureWindowLayout(this);
        okButton.IsEnabled = false;
        newPasswordTextBox.Visibility = Visibility.Hidden;
        okButton.IsEnabled = true;
        newPasswordBox.Focus(); 
    }
    public void HandleSaveCommand(object sender, ExecutedRoutedEventArgs e)
    {

    }
    public void HandleCancelCommand(object sender, ExecutedRoutedEventArgs e)
    {
        Close();
    }

    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
    }
    private void ShowPasswordCheckBox_Checked(object sender, RoutedEventArgs e)
    {
        newPasswordBox.Visibility = Visibility.Hidden;
        newPasswordTextBox.Visibility = Visibility.Visible;
        newPasswordTextBox.Text = newPasswordBox.Password;
    }
    /// <summary>
    /// Copying back here keeps edits made in the plain text box when the password is masked again.
    /// </summary>
    private void ShowPasswordCheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
        newPasswordBox.Visibility = Visibility.Visible;
        newPasswordTextBox.Visibility = Visibility.Hidden;
        newPasswordBox.Password = newPasswordTextBox.Text;
    }
    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        // This reads whichever password box is currently visible, so text typed while
        // revealed is used as well.
        result.Password = newPasswordTextBox.Visibility == Visibility.Visible ? newPasswordTextBox.Text : newPasswordBox.Password;
        DialogResult = true;
        Close();                    
    }

    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
        // Keyboard.IsKeyDown reads the live key state rather than e.Key, so this confirms whenever
        // Return is down, whichever key raised the event.
        if (Keyboard.IsKeyDown(Key.Return))
        {
            result.Password = newPasswordTextBox.Visibility == Visibility.Visible ? newPasswordTextBox.Text : newPasswordBox.Password;
            DialogResult = true;
            Close();                    
        }
    }
}
}
