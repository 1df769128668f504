/*
 * A modal WPF window that asks for a key and lets the user confirm it only once the input passes a
 * pattern check and is exactly 32 characters long. Input lives in a PasswordBox, with an optional
 * plain TextBox shown by a check box. The two are copied into each other, upper-cased, on each
 * toggle and before confirming. OnPasswordChanged decides whether OK is enabled and strips
 * characters that break the pattern. OK or Enter copy the password into Result and close with
 * DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ParamEditor {
    
    
    public sealed partial class PasswordDialog : System.Windows.Window {
        
        /// <summary>
        /// Callers read Result.Password after the dialog returns; the field stays null unless the
        /// user confirms.
        /// </summary>
        public PasswordDialog.PasswordResult Result = new PasswordDialog.PasswordResult();
        
        private MainWindow controller;
        
        public PasswordDialog(MainWindow controller, ushort keyId) {
            this.InitializeComponent();
            this.controller = controller;
            this.controller.ConfigureWindowLayout(this);
            // OK stays disabled until OnPasswordChanged sees valid, complete input.
            this.OkButton.IsEnabled = false;
            this.PlainTextInput.Visibility = System.Windows.Visibility.Hidden;
            // The label joins two resource texts, the keyId and lookup strings.
            this.KeyLabel.Content = CommonCore.Properties.Resources.sID_Klic + StringLookup.Get(-787202185) + keyId.ToString() + StringLookup.Get(-787171816) + CommonCore.Properties.Resources.sZnaky + StringLookup.Get(-787203483);
            this.PasswordInput.Focus();
        }
        
        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }
        
        public bool IsValidKey(string text) {
            // The pattern text comes from StringLookup. OnPasswordChanged also calls this on
            // growing prefixes, so the pattern decides which partial inputs count as valid.
            bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(text, StringLookup.Get(-787157649));
            return isMatch;
        }
        
        private void SetSelection(System.Windows.Controls.PasswordBox box, int start, int length) {
            // Calls a non-public instance method of the PasswordBox, found by name through
            // reflection, passing start and length. OnPasswordChanged uses it with length 0 to put
            // the caret at the end of the text.
            System.Reflection.MethodInfo method = box.GetType().GetMethod(StringLookup.Get(-787157692), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            method.Invoke(box, new object[] {
                        start,
                        length});
        }
        
        private void OnShowPasswordChecked(object sender, System.Windows.RoutedEventArgs e) {
            this.PasswordInput.Visibility = System.Windows.Visibility.Collapsed;
            this.PlainTextInput.Visibility = System.Windows.Visibility.Visible;
            // Copying into the text box upper-cases the key, while the PasswordBox keeps its
            // casing until it is shown again.
            this.PlainTextInput.Text = this.PasswordInput.Password.ToUpper();
        }
        
        private void OnShowPasswordUnchecked(object sender, System.Windows.RoutedEventArgs e) {
            this.PasswordInput.Visibility = System.Windows.Visibility.Visible;
            this.PlainTextInput.Visibility = System.Windows.Visibility.Collapsed;
            // This assignment raises PasswordChanged, so the upper-cased text is validated and OK
            // is enabled or disabled again.
            this.PasswordInput.Password = this.PlainTextInput.Text.ToUpper();
        }
        
        private void SyncFromPlainText() {
            if (this.PlainTextInput.Visibility == System.Windows.Visibility.Visible) {
                // Typing in the text box does not touch the PasswordBox. This copy is what runs
                // the validation in OnPasswordChanged and refreshes OkButton.IsEnabled before the
                // caller checks it.
                this.PasswordInput.Password = this.PlainTextInput.Text.ToUpper();
            }
        }
        
        private void OnOkClick(object sender, System.Windows.RoutedEventArgs e) {
            this.SyncFromPlainText();
            if (!this.OkButton.IsEnabled) {
                return;
            }
            this.Result.Password = this.PasswordInput.Password;
            this.DialogResult = true;
            this.Close();
        }
        
        private void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // The keyboard state decides here, not e.Key, so any key event raised while Return is
            // held counts as Enter.
            bool enterDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return);
            if (enterDown) {
                this.SyncFromPlainText();
            }
            bool confirm = enterDown && this.OkButton.IsEnabled;
            if (confirm) {
                this.Result.Password = this.PasswordInput.Password;
                this.DialogResult = true;
                this.Close();
            }
        }
        
        private void OnHelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }
        
        private void OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e) {
            bool isValid = this.IsValidKey(this.PasswordInput.Password);
            if (isValid) {
                // Only exactly 32 characters enable OK. For example, 31 valid characters keep it
                // disabled.
                bool isComplete = this.PasswordInput.Password.Length == 32;
                if (isComplete) {
                    this.OkButton.IsEnabled = true;
                }
                else {
                    this.OkButton.IsEnabled = false;
                }
            }
            else {
                // On invalid input the characters that do not fit are dropped in one step.
                // Assigning Password raises PasswordChanged again, so this handler runs again
                // on the shorter text.
                bool isNotEmpty = this.PasswordInput.Password != string.Empty;
                if (isNotEmpty) {
                    string kept = string.Empty;
                    foreach (char c in this.PasswordInput.Password) {
                        // A character is kept only if the text kept so far plus that character
                        // still matches. For example, if the pattern accepted 'AB' but not 'A!',
                        // input 'A!B' would keep 'AB'.
                        if (this.IsValidKey(kept + c)) {
                            kept += c;
                        }
                    }
                    this.PasswordInput.Password = kept;
                    this.SetSelection(this.PasswordInput, this.PasswordInput.Password.Length, 0);
                    this.PasswordInput.Focus();
                    // The error is shown once per non-empty invalid input, after the text has been
                    // trimmed.
                    this.controller.ShowError(CommonCore.Properties.Resources.sJenHex);
                }
            }
        }
        
        /// <summary>
        /// Carries the confirmed password back to the caller in a single public field.
        /// </summary>
        public sealed class PasswordResult {
            
            public string Password;
        }
    }
}
