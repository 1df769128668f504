using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
namespace App.Configuration
{
	public sealed partial class DateRangeDialog : Window
	{
		private MainWindow mainWindow;

		public DateRangeDialog.DateRangeResult Result = new DateRangeDialog.DateRangeResult();
		public DateRangeDialog(MainWindow owner)
		{
			this.InitializeComponent();
			this.mainWindow = owner;
			this.mainWindow.ConfigureDialogWindow(this);
		}
		public void OnConfirmCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.Confirm();
		}
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			bool isEnterDown = Keyboard.IsKeyDown(Key.Return);
			if ( isEnterDown )
			{
				this.Confirm();
			}
		}
		internal void Confirm()
		{
			this.Result.StartDate = this.startPicker.ParseDateFromText();
			this.Result.EndDate = this.endPicker.ParseDateFromText();
			// A box that ParseDateFromText painted red holds no date of the format, so the dialog
			// stays open until it is corrected.
			if (this.startPicker.DateTextBox.Background == System.Windows.Media.Brushes.IndianRed || this.endPicker.DateTextBox.Background == System.Windows.Media.Brushes.IndianRed)
			{
				return;
			}
			this.DialogResult = new bool?(true);
			this.Close();
		}
		private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.Close();
		}
		private void OnConfirmClick(object sender, RoutedEventArgs e)
		{
			this.Confirm();
		}
		public sealed class DateRangeResult
		{
			public DateTime StartDate;
			public DateTime EndDate;
		}
	}
}
