/*
 * Handles the main window's UI events: it fits the layout to the window width, maps keys and mouse
 * buttons to actions, closes tabs, and switches the window between a busy and a ready state. Most
 * handlers only forward to other methods of the window, such as ExitApplication, OnTriggerClick,
 * RemoveTab or OpenDashboard. ShowBusyState and ShowReadyState work as a pair: the first disables
 * the left panel and main grid and shows the content border, and the second undoes this. Mouse
 * enter and leave on the top panel switch hit testing of the main grid off and on.
 */
using static AHoHASP.HASP;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Resources
{
	public sealed partial class MainWindow : Window
	{
		/// <summary>
		/// Picks a layout from three breakpoints by running two blocks in turn, so the second can
		/// overwrite the first. Below 1100 the toggles are 140 wide and the section images are
		/// hidden. From 1100 up to just under 1620 the toggles are 200 wide and the images are
		/// shown. At 1620 or more the right panel appears and the logo hides. Example: at exactly
		/// 1620 the first block collapses the right panel, then the second block shows it again.
		/// </summary>
		private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
		{
			Size newSize;
			int wideWidth = 1620;
			int mediumWidth = 1500;
			int narrowWidth = 1100;
			newSize = e.NewSize;
			if (newSize.Width <= wideWidth)
			{
				rightPanel.Visibility = Visibility.Collapsed;
				LogoImage.Visibility = Visibility.Visible;
				FirstMenuToggle.Width = 200.0;
				SecondMenuToggle.Width = 200.0;
				ThirdMenuToggle.Width = 200.0;
				FourthMenuToggle.Width = 200.0;
				FifthMenuToggle.Width = 200.0;
				SixthMenuToggle.Width = 200.0;
				SeventhMenuToggle.Width = 200.0;
				filterImage.Visibility = Visibility.Visible;
				sectionThreeImage.Visibility = Visibility.Visible;
				sectionOneImage.Visibility = Visibility.Visible;
				sectionSevenImage.Visibility = Visibility.Visible;
				pinImage.Visibility = Visibility.Visible;
				sectionFiveImage.Visibility = Visibility.Visible;
				sectionNineImage.Visibility = Visibility.Visible;
				leftPanel.HorizontalAlignment = HorizontalAlignment.Left;
				newSize = e.NewSize;
				if (newSize.Width <= mediumWidth)
				{
					rightPanel.Visibility = Visibility.Collapsed;
					LogoImage.Visibility = Visibility.Visible;
					leftPanel.HorizontalAlignment = HorizontalAlignment.Left;
					newSize = e.NewSize;
					// The test is strict, so at exactly 1100 this branch is skipped and the
					// toggles keep the width of 200 set above.
					if (newSize.Width < narrowWidth)
					{
						rightPanel.Visibility = Visibility.Collapsed;
						LogoImage.Visibility = Visibility.Visible;
						FirstMenuToggle.Width = 140.0;
						SecondMenuToggle.Width = 140.0;
						ThirdMenuToggle.Width = 140.0;
						FourthMenuToggle.Width = 140.0;
						FifthMenuToggle.Width = 140.0;
						SixthMenuToggle.Width = 140.0;
						SeventhMenuToggle.Width = 140.0;
						filterImage.Visibility = Visibility.Collapsed;
						sectionThreeImage.Visibility = Visibility.Collapsed;
						sectionOneImage.Visibility = Visibility.Collapsed;
						sectionSevenImage.Visibility = Visibility.Collapsed;
						pinImage.Visibility = Visibility.Collapsed;
						sectionFiveImage.Visibility = Visibility.Collapsed;
						sectionNineImage.Visibility = Visibility.Collapsed;
						leftPanel.HorizontalAlignment = HorizontalAlignment.Left;
					}
				}
			}
			newSize = e.NewSize;
			// Runs whatever the first block did. Below 1620 it only repeats settings the first
			// block already made, so only its innermost branch changes the result.
			if (newSize.Width > narrowWidth)
			{
				rightPanel.Visibility = Visibility.Collapsed;
				LogoImage.Visibility = Visibility.Visible;
				leftPanel.HorizontalAlignment = HorizontalAlignment.Left;
				newSize = e.NewSize;
				if (newSize.Width >= mediumWidth)
				{
					rightPanel.Visibility = Visibility.Collapsed;
					LogoImage.Visibility = Visibility.Visible;
					newSize = e.NewSize;
					if (newSize.Width >= wideWidth)
					{
						rightPanel.Visibility = Visibility.Visible;
						LogoImage.Visibility = Visibility.Collapsed;
						FirstMenuToggle.Width = 200.0;
						SecondMenuToggle.Width = 200.0;
						ThirdMenuToggle.Width = 200.0;
						FourthMenuToggle.Width = 200.0;
						FifthMenuToggle.Width = 200.0;
						SixthMenuToggle.Width = 200.0;
						SeventhMenuToggle.Width = 200.0;
						filterImage.Visibility = Visibility.Visible;
						sectionThreeImage.Visibility = Visibility.Visible;
						sectionOneImage.Visibility = Visibility.Visible;
						sectionSevenImage.Visibility = Visibility.Visible;
						pinImage.Visibility = Visibility.Visible;
						sectionFiveImage.Visibility = Visibility.Visible;
						sectionNineImage.Visibility = Visibility.Visible;
						leftPanel.HorizontalAlignment = HorizontalAlignment.Left;
					}
				}
			}
		}

		private void OnWindowClosed(object sender, EventArgs e)
		{
			ExitApplication();
		}

		/// <summary>
		/// Replays the last trigger click with null event args. It needs both the key flag and a
		/// stored sender.
		/// </summary>
		private void OnRepeatExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (HaspInfo.jeJochecKlic && LastSender != null)
			{
				OnTriggerClick(LastSender, null);
			}
		}

		private void OnDeviceListClick(object sender, RoutedEventArgs e)
		{
			new DeviceListWindow(this).ShowDialog();
		}

		private void OnScanMembersClick(object sender, RoutedEventArgs e)
		{
			if (ScanAssemblyMembers())
			{
				ShowStatusMessage(ResourceLookup.jl(1752807712));
			}
			else
			{
				ShowStatusMessage(ResourceLookup.jl(1752807821));
			}
		}

		private void OnTopPanelMouseLeave(object sender, MouseEventArgs e)
		{
			EnableInteraction();
		}

		private void OnTopPanelMouseEnter(object sender, MouseEventArgs e)
		{
			DisableInteraction();
		}

		private void OnShortcutKeyDown(object sender, KeyEventArgs e)
		{
			// F1 opens the help window, as the other programs' main windows do on the same key.
			if (e.Key == Key.F1)
			{
				new HelpWindow(this).Show();
			}
			// Holding F2 shows the magnifier and releasing it hides it again (OnF2KeyUp).
			if (e.Key == Key.F2)
			{
				ZoomLens.Visibility = Visibility.Visible;
			}
		}

		private void OnF2KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.F2)
			{
				ZoomLens.Visibility = Visibility.Collapsed;
			}
		}

		private void OnXButtonMouseDown(object sender, MouseButtonEventArgs e)
		{
			// The mouse back button does what a click on the info icon does.
			if (e.ChangedButton == MouseButton.XButton1)
			{
				// OnMouseButtonAsync is async void, so this call returns at its first await and
				// does not wait for the dashboard to open.
				OnMouseButtonAsync(sender, e);
			}
		}

		private async void OnMouseButtonAsync(object sender, MouseButtonEventArgs e)
		{
			if (DetailView != null)
			{
				// The dashboard opens only after ius has completed.
				await DetailView.ConfirmAndReadAsync();
			}

			OpenDashboard();
		}

		private void djs(object sender, RoutedEventArgs e)
		{
			// Writes the counter table as the encrypted file that LoadEncryptedConfig reads.
			ExportTable(BuildCounterTable(), (ConfigTables.ExportFormat)1, true);
		}

		private void OnToggleClick(object sender, RoutedEventArgs e)
		{
			// Any state other than Visible, Hidden included, becomes Visible.
			ContentPanel.Visibility = ContentPanel.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
		}

		private void EnableInteraction()
		{
			MainGrid.IsHitTestVisible = true;
		}

		private void DisableInteraction()
		{
			// While the mouse is over the menu, the tabs below it take no clicks.
			MainGrid.IsHitTestVisible = false;
		}

		private void OnCloseTabClick(object sender, RoutedEventArgs e)
		{
			// ContainerFromElement walks up from the clicked element to the TabItem that holds it.
			// A sender outside any tab gives null, and then no tab is removed.
			TabItem tab = ItemsControl.ContainerFromElement(MainTabs, (DependencyObject)sender) as TabItem;
			if (tab != null)
			{
				RemoveTab(tab.Name);
			}
		}

		private void EnableSectionsAfterLoad()
		{
			ConnectionWindowInstance.ParameterGrid.IsEnabled = true;
			ConnectionWindowInstance.RightPanel.IsEnabled = true;
			ConnectionWindowInstance.OptionsBorder.IsEnabled = true;
			ConnectionWindowInstance.ActionGrid.IsEnabled = true;
			((TimerControl)ConnectionWindowInstance.OptionsHost.Content).Reset(false);
		}

		internal void ShowBusyState()
		{
			leftPanel.IsEnabled = false;
			MainGrid.IsEnabled = false;
			// Receives false here and true in ShowReadyState, so status visibility follows the
			// busy and ready states.
			UpdateStatusVisibility(CurrentView, false);
			toolbarPanel.Visibility = Visibility.Hidden;
			contentBorder.Visibility = Visibility.Visible;
		}

		internal void ShowReadyState()
		{
			// The progress bar returns to 0 and the status label is emptied, so the next run
			// starts from a clean display. Statuses are updated last, after the panels are enabled
			// again.
			HideStatusImages();
			leftPanel.IsEnabled = true;
			MainGrid.IsEnabled = true;
			LoadProgress.Value = 0.0;
			StatusLabel.Content = string.Empty;
			toolbarPanel.Visibility = Visibility.Visible;
			contentBorder.Visibility = Visibility.Hidden;
			UpdateStatusVisibility(CurrentView, true);
		}

		private static void AppendPaddedLine(string label, string value, ref ReportWriter writer)
		{
			// PadRight only adds spaces, so a label or value longer than its width is kept whole.
			// Example: the label "Port" with startIndex 10 becomes "Port" followed by six spaces,
			// then the separator and the padded value.
			writer.buffer.AppendLine(label.PadRight(writer.startIndex) + ResourceLookup.jl(1752817651) + value.PadRight(writer.length));
		}
	}
}
