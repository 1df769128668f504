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
	public sealed class TimeSelectionWindow : Window, IComponentConnector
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
			this.DialogResult = new bool?(true);
			base.Close();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			bool flag = this.contentLoaded;
			if (!flag)
			{
				this.contentLoaded = true;
				Uri resourceLocator = new Uri("/SetupSoftware;component/extras/dje_q6nl2drf2g6kkdqvhlwbems8u4t9mau" + "ppk874ftcny6x2rnc8p48q_ejd.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				((TimeSelectionWindow)target).KeyDown += delegate(object sender, KeyEventArgs e)
				{
					bool flag = Keyboard.IsKeyDown(Key.Return);
					if (flag)
					{
						this.Confirm();
					}
				};
				break;
			case 2:
				((CommandBinding)target).Executed += delegate(object sender, ExecutedRoutedEventArgs e)
				{
					this.Confirm();
				};
				break;
			case 3:
				((CommandBinding)target).Executed += this.CloseWindow;
				break;
			case 4:
				this.infoPanel = (StackPanel)target;
				break;
			case 5:
				this.MessageLabel = (Label)target;
				break;
			case 6:
				this.timePanel = (StackPanel)target;
				break;
			case 7:
				this.TimeLabel = (Label)target;
				break;
			case 8:
				this.HintLabel = (Label)target;
				break;
			case 9:
				this.TimePicker = (DateTimeInput)target;
				break;
			case 10:
				this.OkButton = (Button)target;
				this.OkButton.Click += this.OkButton_Click;
				break;
			default:
				this.contentLoaded = true;
				break;
			}
		}

		private MainWindow mainWindow;

		public TimeSelectionWindow.Selection Result = new TimeSelectionWindow.Selection();

		internal StackPanel infoPanel;

		internal Label MessageLabel;

		internal StackPanel timePanel;

		internal Label TimeLabel;

		internal Label HintLabel;

		internal DateTimeInput TimePicker;

		internal Button OkButton;

		private bool contentLoaded;

		public sealed class Selection
		{
			public DateTime SelectedTime;

			public bool IsSelected;
		}
	}
}
