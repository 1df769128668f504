/*
 * Dialog that shows a text report the owning MainWindow builds from a REGISTRACEGPRSDATA record.
 * The constructor loads the markup, lets the owner configure the window, records its Kind, and
 * then fills DetailsBox.
 */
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
	public sealed partial class RegistrationDialog : Window
	{
		public RegistrationDialog(MainWindow owner, REGISTRACEGPRSDATA data)
		{
			// This must run first, because DetailsBox exists only after the markup is loaded.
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



		public ConfigTables.ButtonId Kind;

		private MainWindow mainWindow;

	}
}
