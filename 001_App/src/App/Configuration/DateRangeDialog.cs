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
	public sealed class DateRangeDialog : Window, System.Windows.Markup.IComponentConnector
	{
		private MainWindow mainWindow;

		public DateRangeDialog.DateRangeResult Result = new DateRangeDialog.DateRangeResult();
		internal StackPanel pickerPanel;
		internal DateTimeInput startPicker;
		internal Label captionLabel;
		internal DateTimeInput endPicker;
		internal Button confirmButton;
		private bool contentLoaded;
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
			this.DialogResult = new bool?(true);
			this.Close();
		}
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
		public void InitializeComponent()
		{
			Uri resourceLocator;
			if ( this.contentLoaded )
			{
				return;
			}
			this.contentLoaded = true;
			resourceLocator = new Uri(ResourceStrings.jj(-103264964), UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		internal Delegate CreateEventDelegate(Type delegateType, string handler)
		{
			Delegate result = Delegate.CreateDelegate(delegateType, this, handler);
			return result;
		}
		[DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch ( connectionId )
			{
			default:
				this.contentLoaded = true;
				break;
			case 1:
				((DateRangeDialog)target).KeyDown += new KeyEventHandler(this.OnKeyDown);
				break;
			case 2:
				((CommandBinding)target).Executed += new ExecutedRoutedEventHandler(this.OnConfirmCommandExecuted);
				break;
			case 3:
				((CommandBinding)target).Executed += new ExecutedRoutedEventHandler(delegate(object sender, ExecutedRoutedEventArgs e)
				{
					this.Close();
				});
				break;
			case 4:
				this.pickerPanel = (StackPanel)target;
				break;
			case 5:
				this.startPicker = (DateTimeInput)target;
				break;
			case 6:
				this.captionLabel = (Label)target;
				break;
			case 7:
				this.endPicker = (DateTimeInput)target;
				break;
			case 8:
				this.confirmButton = (Button)target;
				this.confirmButton.Click += new RoutedEventHandler(delegate(object sender, RoutedEventArgs e)
				{
					this.Confirm();
				});
				break;
			}
		}
		public sealed class DateRangeResult
		{
			public DateTime StartDate;
			public DateTime EndDate;
		}
	}
}
