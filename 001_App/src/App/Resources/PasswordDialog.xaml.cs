/*
 * A dialog for entering a password. Each change is checked against a pattern from the string
 * table: valid text enables OK only at exactly 32 characters, and invalid text is cut back to the
 * characters that fit, with an error shown. A check box swaps the masked box for a plain text box,
 * and the text is upper-cased on each swap. OK or Enter copies any plain text back, stores the
 * password in Result and closes with DialogResult true.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace App.Resources
{
	public sealed partial class PasswordDialog : Window
	{
		public PasswordDialog(MainWindow owner, ushort length)
		{
			InitializeComponent();
			mainWindow = owner;
			mainWindow.ConfigureWindow(this);
			OkButton.IsEnabled = false;
			PlainTextBox.Visibility = Visibility.Hidden;
			PromptLabel.Content = Strings.LocalizedText1082 + StringTable.jl(1752816712) + length.ToString() + StringTable.jl(1752783567) + AppResources.GetText32() + StringTable.jl(1752816798);
			PasswordInput.Focus();
		}

		public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		public bool IsValidPassword(string text)
		{
			// Tests both the whole password and, from OnPasswordChanged, each growing prefix, so
			// how partial text is judged decides which characters survive.
			bool result = Regex.IsMatch(text, StringTable.jl(1752754168));
			return result;
		}

		private void OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			bool flag = IsValidPassword(PasswordInput.Password);
			if (flag)
			{
				// A valid password of 31 characters leaves OK disabled.
				bool flag2 = PasswordInput.Password.Length == 32;
				if (flag2)
				{
					OkButton.IsEnabled = true;
				}
				else
				{
					OkButton.IsEnabled = false;
				}
			}
			else
			{
				// Empty text that fails the pattern is left as it is, with no error.
				bool flag3 = PasswordInput.Password != string.Empty;
				if (flag3)
				{
					// The characters that do not fit are dropped in one step.
					string kept = string.Empty;
					foreach (char c in PasswordInput.Password)
					{
						// If the third character makes the prefix fail, it is skipped, and later
						// characters are tested against the first two.
						if (IsValidPassword(kept + c))
						{
							kept += c;
						}
					}
					// Setting Password raises this handler again; kept passed as its own last
					// prefix, so unless it is empty the nested call takes the first branch.
					PasswordInput.Password = kept;
					SetSelection(PasswordInput, PasswordInput.Password.Length, 0);
					PasswordInput.Focus();
					mainWindow.ShowError(Strings.LocalizedText141());
				}
			}
		}

		private void SetSelection(PasswordBox box, int start, int length)
		{
			// Throws if the named nonpublic method is not found, because GetMethod then returns
			// null.
			box.GetType().GetMethod(StringTable.jl(1752754051), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[]
			{
				start,
				length
			});
		}

		private void OnShowPasswordChecked(object sender, RoutedEventArgs e)
		{
			PasswordInput.Visibility = Visibility.Collapsed;
			PlainTextBox.Visibility = Visibility.Visible;
			PlainTextBox.Text = PasswordInput.Password.ToUpper();
		}

		private void OnShowPasswordUnchecked(object sender, RoutedEventArgs e)
		{
			PasswordInput.Visibility = Visibility.Visible;
			PlainTextBox.Visibility = Visibility.Collapsed;
			PasswordInput.Password = PlainTextBox.Text.ToUpper();
		}

		private void SyncFromPlainText()
		{
			if (PlainTextBox.Visibility == Visibility.Visible)
			{
				PasswordInput.Password = PlainTextBox.Text.ToUpper();
			}
		}

		private void OnOkClick(object sender, RoutedEventArgs e)
		{
			// Assigning Password re-runs OnPasswordChanged, so OkButton.IsEnabled reflects
			// plain-text edits before it is checked.
			SyncFromPlainText();
			if (!OkButton.IsEnabled)
			{
				return;
			}
			Result.Password = PasswordInput.Password;
			DialogResult = new bool?(true);
			Close();
		}

		private void OnWindowKeyDown(object sender, KeyEventArgs e)
		{
			// Reads the live key state, not e.Key, so any key event while Enter is held counts.
			bool enterDown = Keyboard.IsKeyDown(Key.Return);
			if (enterDown)
			{
				SyncFromPlainText();
			}
			bool flag = enterDown && OkButton.IsEnabled;
			if (flag)
			{
				Result.Password = PasswordInput.Password;
				DialogResult = new bool?(true);
				Close();
			}
		}



		private MainWindow mainWindow;

		/// <summary>
		/// Password stays null unless the dialog closes through OK or Enter.
		/// </summary>
		public PasswordDialog.PasswordResult Result = new PasswordDialog.PasswordResult();

		public sealed class PasswordResult
		{
			public string Password;
		}

		// The first command of the view does nothing (its Connect bound it to an empty handler).
		private void OnNoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}
	}
}
