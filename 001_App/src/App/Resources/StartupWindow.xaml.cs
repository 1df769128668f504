/*
 * Builds the main window, then either opens a file given on the command line or lets the user pick
 * a layout mode. With a file argument on a first start, it chooses Factory or Standard view from
 * the key info and dispatches on the file's extension to one of three refresh buttons. If no
 * extension matches, it shuts the application down. Otherwise it may show a splash image chosen by
 * the application domain name, loads device records and sets the mode selector from the first
 * config row. Picking a mode border shows the main window and closes this one; changing the
 * selector saves the mode and reopens this window.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using static AHoHASP.HASP;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
	public sealed partial class StartupWindow : Window
	{
		public StartupWindow(bool restarted)
		{
			// The main window is created first because every later step reads or sets its state.
			Context = new MainWindow(restarted);
			// A file argument is used only on a first start; a restart passes true, so reopening
			// after a mode change never reopens the file.
			bool flag = MainApplication.StartupArgs.Length != 0 && !restarted;
			if (flag)
			{
				OpenedFromFile = true;
				Context.IsErrorSet = true;
				Context.ErrorMessage = MainApplication.StartupArgs[0];
				bool jeTovarniKlic = HaspInfo.jeTovarniKlic;
				if (jeTovarniKlic)
				{
					Context.CurrentView = ConfigTables.LayoutMode.Factory;
				}
				else
				{
					Context.CurrentView = ConfigTables.LayoutMode.Standard;
				}
				Context.UpdateStatusVisibility(Context.CurrentView, true);
				string extension = Path.GetExtension(MainApplication.StartupArgs[0]);
				bool flag2 = false;
				// Two extensions lead to the same refresh button, and all extension comparisons
				// ignore case.
				bool flag3 = string.Equals(extension, StringTable.jl(1752791192), StringComparison.OrdinalIgnoreCase) || string.Equals(extension, StringTable.jl(1752791186), StringComparison.OrdinalIgnoreCase);
				if (flag3)
				{
					Context.OnRefreshClick(Context.sectionFourButtonA, null);
					Context.Show();
					flag2 = true;
				}
				bool flag4 = string.Equals(extension, StringTable.jl(1752800283), StringComparison.OrdinalIgnoreCase);
				if (flag4)
				{
					Context.OnRefreshClick(Context.sectionFourButtonB, null);
					Context.Show();
					flag2 = true;
				}
				bool flag5 = string.Equals(extension, StringTable.jl(1752791200), StringComparison.OrdinalIgnoreCase);
				if (flag5)
				{
					Context.OnRefreshClick(Context.clearFilterButton, null);
					Context.Show();
					flag2 = true;
				}
				// flag2 records whether any of the extension checks matched; with none, an error
				// is shown and shutdown is requested.
				bool flag6 = !flag2;
				if (flag6)
				{
					Context.ShowError(Strings.FetchLabel121());
					Application.Current.Shutdown();
				}
			}
			else
			{
				OpenedFromFile = false;
				Context.IsErrorSet = false;
			}
			Context.AppDomainName = AppDomain.CurrentDomain.FriendlyName;
			// The splash is created on every path, but each image is set only when the domain name
			// matches one of the listed labels.
			UKAZOBJEKTY_3DATA splash = new UKAZOBJEKTY_3DATA();
			bool flag7 = Context.AppDomainName == ConfigTables.PrimaryLabels[1];
			if (flag7)
			{
				splash.PreviewImage.Source = Context.LoadImage(StringTable.jl(1752791227));
			}
			bool flag8 = Context.AppDomainName == ConfigTables.PrimaryLabels[2];
			if (flag8)
			{
				splash.PreviewImage.Source = Context.LoadImage(StringTable.jl(1752799295));
			}
			bool flag9 = Context.AppDomainName == ConfigTables.PrimaryLabels[6];
			if (flag9)
			{
				splash.PreviewImage.Source = Context.LoadImage(StringTable.jl(1752799564));
			}
			// The splash is shown only on a first start without a file argument.
			bool flag10 = !OpenedFromFile;
			if (flag10)
			{
				bool flag11 = !restarted;
				if (flag11)
				{
					splash.Show();
					// Blocks the UI thread for 1.8 seconds while the splash is on screen.
					Thread.Sleep(1800);
				}
			}
			InitializeComponent();
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			TitleLabel.Content = Context.BaseTitle;
			Title = Context.BaseTitle;
			Icon = Context.DeviceImage.Source;
			Context.LoadDeviceRecords();
			// The handler is detached while SelectedIndex is loaded from the first config row, so
			// restoring the saved mode does not raise the confirmation prompt.
			ModeSelector.SelectionChanged -= OnModeSelectionChanged;
			ModeSelector.SelectedIndex = Context.ConfigTable.Rows[0].Field<int>(StringTable.jl(1752800881));
			ModeSelector.SelectionChanged += OnModeSelectionChanged;
			// The splash closes only after the device records have loaded; when it was never
			// shown, Close still runs on the unshown window.
			splash.Close();
			bool flag12 = Context.DeviceVersion == (OEM_Version)16;
			if (flag12)
			{
				OemOption.Visibility = Visibility.Collapsed;
			}
			bool flag13 = Context.AppDomainName == ConfigTables.PrimaryLabels[2];
			if (flag13)
			{
				Logo.Source = Context.LoadImage(StringTable.jl(1752791390));
			}
		}

		public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		internal void OnModeBorderMouseDown(object sender, MouseButtonEventArgs e)
		{
			// The wizard border also builds a DeviceWizardWindow and moves its content into the
			// main window's footer, while the other two borders initialise the driver.
			bool flag = sender == ModeBorderA;
			if (flag)
			{
				Context.CurrentView = ConfigTables.LayoutMode.Wizard;
				Context.EmptyTabHint.Visibility = Visibility.Collapsed;
				Context.ActiveView = new DeviceWizardWindow(Context);
				Context.footerContent.Content = Context.ActiveView.Content;
			}
			bool flag2 = sender == ModeBorderB;
			if (flag2)
			{
				Context.CurrentView = ConfigTables.LayoutMode.Standard;
				Context.InitializeDriverIfReady();
			}
			bool flag3 = sender == ModeBorderC;
			if (flag3)
			{
				Context.CurrentView = ConfigTables.LayoutMode.Factory;
				Context.InitializeDriverIfReady();
			}
			Context.UpdateStatusVisibility(Context.CurrentView, true);
			Context.Show();
			// ActivationPending is set just before Close, which raises OnWindowClosed and its
			// ExitApplication call.
			Context.ActivationPending = true;
			Close();
		}

		private void OnModeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only a prompt result of 1 counts as consent. The new index is then written to every
			// config row, the table is saved with its schema under the data folder, and a
			// restarted StartupWindow replaces this one.
			bool flag = Context.PromptUser(AppResources.LocalizedString1752770123()) == (PARAM.EventReturn)1;
			if (flag)
			{
				Context.ActivationPending = true;
				foreach (DataRow dataRow in Context.ConfigTable.Rows)
				{
					dataRow.SetField(StringTable.jl(1752800881), new int?(ModeSelector.SelectedIndex));
				}
				Context.ConfigTable.TableName = StringTable.jl(1752821023);
				Context.ConfigTable.WriteXml(Context.DataFolder2 + StringTable.jl(1752821028), XmlWriteMode.WriteSchema);
				new StartupWindow(true).Show();
				Close();
			}
			else
			{
				// On refusal, the selector is put back to the stored mode with the handler
				// detached, so the reset does not prompt again.
				ModeSelector.SelectionChanged -= OnModeSelectionChanged;
				ModeSelector.SelectedIndex = Context.ConfigTable.Rows[0].Field<int>(StringTable.jl(1752800881));
				ModeSelector.SelectionChanged += OnModeSelectionChanged;
			}
		}

		private void OnWindowClosed(object sender, EventArgs e)
		{
			Context.ExitApplication();
		}

		private void OnModeSelectorPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Any key except Escape opens the drop-down, so the keyboard always works through the
			// list.
			bool flag = e.Key != Key.Escape;
			if (flag)
			{
				((ComboBox)sender).IsDropDownOpen = true;
			}
		}

		/// <summary>
		/// The shared main window; the constructor creates it and every handler acts through it.
		/// </summary>
		internal MainWindow Context;

		/// <summary>
		/// True only when a first-start file argument was given; it keeps the splash from being
		/// shown.
		/// </summary>
		internal bool OpenedFromFile;

		// The close command of the view (its Connect closed the window inline).
		private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}
	}
}
