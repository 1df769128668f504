using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace App.Configuration
{
	public sealed partial class TimeSelectionWindow : Window
	{
		public TimeSelectionWindow(MainWindow mainWindow, bool showTime, string message)
		{
			this.InitializeComponent();
			this.mainWindow = mainWindow;
			this.mainWindow.ConfigureDialogWindow(this);
			bool flag = showTime;
			if (flag)
			{
				this.TimeLabel.Content = this.mainWindow.FormatDateShort(DateTime.Now);
				this.MessageLabel.Content = message;
			}
			else
			{
				base.Title = global::CommonCore.Properties.Resources.sIniFTP;
				this.timePanel.Visibility = Visibility.Collapsed;
				this.infoPanel.Visibility = Visibility.Collapsed;
			}
		}

		public void CloseWindow(object sender, ExecutedRoutedEventArgs e)
		{
			base.Close();
		}

		private void OkButton_Click(object sender, RoutedEventArgs e)
		{
			this.Confirm();
		}

		internal void Confirm()
		{
			this.Result.SelectedTime = this.TimePicker.ParseDateFromText();
			// A box that ParseDateFromText painted red holds no date of the format, so the dialog
			// stays open until it is corrected.
			if (this.TimePicker.DateTextBox.Background == System.Windows.Media.Brushes.IndianRed)
			{
				return;
			}
			this.DialogResult = new bool?(true);
			base.Close();
		}

		/// <summary>
		/// Enter in the window, or the window's first command, confirms the chosen time.
		/// </summary>
		private void OnWindowKeyDown(object sender, KeyEventArgs e)
		{
			bool flag = Keyboard.IsKeyDown(Key.Return);
			if (flag)
			{
				this.Confirm();
			}
		}

		private void OnConfirmExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.Confirm();
		}

		private MainWindow mainWindow;

		public TimeSelectionWindow.Selection Result = new TimeSelectionWindow.Selection();

		public sealed class Selection
		{
			public DateTime SelectedTime;

			public bool IsSelected;
		}
	}
}
