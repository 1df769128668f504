using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Win;

namespace App.Resources
{
	public sealed class RegistrationDialog : Window, IComponentConnector
	{
		public RegistrationDialog(MainWindow owner, REGISTRACEGPRSDATA data)
		{
			InitializeComponent();
			mainWindow = owner;
			mainWindow.ConfigureWindow(this);
			Kind = ConfigTables.ButtonId.Registration;
			DetailsBox.Text = mainWindow.BuildGprsReport(data);
		}

		public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			bool flag = contentLoaded;
			if (!flag)
			{
				contentLoaded = true;
				Application.LoadComponent(this, new Uri(StringTable.jl(1752805236), UriKind.Relative));
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			int num = connectionId;
			int num2 = num;
			switch (num2)
			{
			case 1:
				((RegistrationDialog)target).KeyDown += OnKeyDown;
				break;
			case 2:
				((CommandBinding)target).Executed += OnCommandExecuted;
				break;
			case 3:
				((CommandBinding)target).Executed += OnCloseExecuted;
				break;
			case 4:
				DetailsBox = (TextBox)target;
				break;
			default:
				contentLoaded = true;
				break;
			}
		}

		public ConfigTables.ButtonId Kind;

		private MainWindow mainWindow;

		internal TextBox DetailsBox;

		private bool contentLoaded;
	}
}
