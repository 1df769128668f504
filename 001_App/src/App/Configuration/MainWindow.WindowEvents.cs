/*
 * Handles the main window's events. Resizing sets the menu toggle widths, the icon visibility and
 * whether the help panel or the logo is shown. Key, close, command, button, hover and drag-drop
 * events are passed on to other window methods. SetBusyState and ResetIdleState switch the window
 * between a disabled busy view and an enabled idle view. AppendPaddedLine writes one
 * column-aligned line into a report buffer.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using static AHoHASP.HASP;

namespace App.Configuration
{
	public sealed partial class MainWindow
	{
		/// <summary>
		/// At this width or more the help panel replaces the logo.
		/// </summary>
		private const int WideLayoutWidth = 1620;

		/// <summary>
		/// Below this width the menu toggles shrink to 140 and lose their images. From here up
		/// they are 200 with images.
		/// </summary>
		private const int NarrowLayoutWidth = 1100;

		/// <summary>
		/// Examples: 1000 gives 140-wide toggles with images hidden, 1300 gives 200 with images
		/// shown, and 1700 gives 200 with images and also shows help and hides the logo.
		/// </summary>
		private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
		{
			double width = e.NewSize.Width;
			bool narrow = width < NarrowLayoutWidth;
			ApplyMenuLayout(narrow ? 140d : 200d, narrow ? Visibility.Collapsed : Visibility.Visible);

			// The two width checks are independent, so a width of 1620 or more passes the narrow
			// check as wide and also shows help.
			bool showHelp = width >= WideLayoutWidth;
			HelpPanel.Visibility = showHelp ? Visibility.Visible : Visibility.Collapsed;
			Logo.Visibility = showHelp ? Visibility.Collapsed : Visibility.Visible;
			NavigationPanel.HorizontalAlignment = HorizontalAlignment.Left;
		}

		private void ApplyMenuLayout(double toggleWidth, Visibility imageVisibility)
		{
			// All seven toggles get the same width, and the seven icons below are changed as a
			// group.
			foreach (ToggleButton toggle in new[] { DeviceToggle, ModuleToggle, AddressToggle, DropToggle, TimeoutToggle, RetryToggle, LimitToggle })
			{
				toggle.Width = toggleWidth;
			}

			foreach (Image image in new[] { ModuleToggleIcon, DropToggleIcon, AddressToggleIcon, RetryToggleIcon, DeviceToggleIcon, TimeoutToggleIcon, LimitToggleIcon })
			{
				image.Visibility = imageVisibility;
			}
		}

		private void OnWindowKeyUp(object sender, KeyEventArgs e)
		{
			// Only F2, and only on key release, hides the magnifier; every other key is ignored.
			if (e.Key == Key.F2)
			{
				Magnifier.Visibility = Visibility.Collapsed;
			}
		}

		private void OnWindowClosed(object sender, System.EventArgs e)
		{
			ExitIfAllowed();
		}

		private void OnRepeatCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Repeats the last connect only when the flag is set and a sender has been stored,
			// replaying it with null event args.
			if (HaspInfo.jeJochecKlic && ClickedSender != null)
			{
				OnConnectClick(ClickedSender, null);
			}
		}

		private void OnUpdateButtonClick(object sender, RoutedEventArgs e)
		{
			// While busy, this button restarts the application instead of starting the process
			// named by the resource string.
			if (isBusy)
			{
				RestartApplication();
			}
			else
			{
				Process.Start(new ProcessStartInfo(ResourceStrings.Get(-103282434)));
			}
		}

		private void OnServiceButtonClick(object sender, RoutedEventArgs e)
		{
			// The service window opens if either HaspInfo flag is set; otherwise only a log
			// message is shown.
			if (HaspInfo.Je_VYVOJ_CELY || HaspInfo.Je_OBCHODNI)
			{
				ShowServiceWindow();
			}
			else
			{
				ShowLogMessage(ResourceStrings.Get(-103273785));
			}
		}

		private void OnTrackedMembersClick(object sender, RoutedEventArgs e)
		{
			if (ReportTrackedMembers())
			{
				ShowLogMessage(ResourceStrings.Get(-103273111));
			}
			else
			{
				ShowLogMessage(ResourceStrings.Get(-103271748));
			}
		}

		private void OnHelpPanelMouseDown(object sender, MouseButtonEventArgs e)
		{
			OpenHelp();
		}

		private void OnHoverPanelLeave(object sender, MouseEventArgs e)
		{
			// This pairs with OnHoverPanelEnter: entering the panel disables hit testing and
			// leaving it turns it back on.
			EnableHitTest();
		}

		private void OnHoverPanelEnter(object sender, MouseEventArgs e)
		{
			DisableHitTest();
		}

		private void OnDropPanelDrop(object sender, DragEventArgs e)
		{
			// A drop that is not a file list changes nothing.
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}

			hasStoredPassword = true;
			// Only the first dropped path is used.
			HelpText = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
			// These checks are separate ifs, so one path can trigger several reconnects in order.
			// The first also removes the imported-file tab before reconnecting.
			if (HelpText.Contains(ResourceStrings.Get(-103270837)))
			{
				RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.ImportedFile));
				OnReconnectClick(ModuleButton1, null);
			}
			if (HelpText.Contains(ResourceStrings.Get(-103270844)))
			{
				OnReconnectClick(BaudButton1, null);
			}
			if (HelpText.Contains(ResourceStrings.Get(-103282504)) || HelpText.Contains(ResourceStrings.Get(-103270818)))
			{
				OnReconnectClick(BaudButton2, null);
			}
		}

		private void SetBusyState()
		{
			NavigationPanel.IsEnabled = false;
			mainGrid.IsEnabled = false;
			UpdateProVersionBanner(CurrentAccess, false);
			IdlePanel.Visibility = Visibility.Hidden;
			BusyBorder.Visibility = Visibility.Visible;
		}

		private void ResetIdleState()
		{
			// Undoes SetBusyState and also clears the status icons, the progress value and the
			// status label.
			HideStatusIcons();
			NavigationPanel.IsEnabled = true;
			mainGrid.IsEnabled = true;
			LoadProgress.Value = 0d;
			StatusLabel.Content = string.Empty;
			IdlePanel.Visibility = Visibility.Visible;
			BusyBorder.Visibility = Visibility.Hidden;
			UpdateProVersionBanner(CurrentAccess, true);
		}

		private static void AppendPaddedLine(string name, string value, ref ReportLayout layout)
		{
			// Pads name to layout.Start and value to layout.Length. PadRight never truncates, so a
			// name of 4 characters with Start 10 gets 6 trailing spaces, but a longer name shifts
			// the columns.
			layout.Buffer.AppendLine(name.PadRight(layout.Start) + ResourceStrings.Get(-103268089) + value.PadRight(layout.Length));
		}
	}
}
