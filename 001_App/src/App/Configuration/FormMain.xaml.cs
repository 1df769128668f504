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
		/// At this width or more the help panel replaces the logo. Above it the menu layout keeps
		/// whatever size was last applied.
		/// </summary>
		private const int WideLayoutWidth = 1620;

		/// <summary>
		/// Below this width the menu toggles shrink to 140 and lose their images. From here up to
		/// the wide width they are 200 with images.
		/// </summary>
		private const int NarrowLayoutWidth = 1100;

		private void AttachEventHandlers()
		{
			FocusTarget.SizeChanged += OnWindowSizeChanged;
			FocusTarget.KeyDown += OnKeyDown;
			FocusTarget.KeyUp += OnWindowKeyUp;
			FocusTarget.MouseDown += HandleMouseNavigation;
			FocusTarget.Closed += OnWindowClosed;
			FocusTarget.Closing += OnWindowClosing;

			HomeIcon.MouseDown += OnMouseButtonAsync;
			UpdateButton.Click += OnUpdateButtonClick;
			CancelButton.Click += OnBreakClick;

			foreach (ButtonBase button in new ButtonBase[]
			{
				RibbonButton01, RibbonButton15, RibbonButton02, RibbonButton16, RibbonButton04,
				RibbonButton05, RibbonButton06, RibbonButton17, RibbonButton07, RibbonButton18,
				RibbonButton09, RibbonButton10, RibbonButton11, RibbonButton12, RibbonButton19,
				RibbonButton20, RibbonButton21, RibbonButton13, RibbonButton22, RibbonButton23,
				RibbonButton14, F5Button, ToolButton1, ToolButton2, ToolButton3, ExtraButton,
				ToolButton4, ToolButton5, ToolButton6, ToolsButton, ToolButton7, ToolButton8,
				F6Button, F8Button, FactoryButton, TimeoutButton1, TimeoutButton2, ExportButton,
				AdminButton
			})
			{
				// One handler serves all these buttons, so it must tell them apart by sender.
				button.Click += OnConnectClick;
			}

			foreach (ButtonBase button in new ButtonBase[]
			{
				ChannelButton, ModuleButton1, ModuleButton2, F7Button, BaudButton1, BaudButton2,
				BaudButton3, BaudButton4, TimeoutButton3, SecondaryButton, RetryButton1,
				RetryButton2, LimitButton
			})
			{
				button.Click += OnReconnectClick;
			}

			RibbonButton03.Click += OnRibbonButton03Click;
			RibbonButton08.Click += OnServiceButtonClick;
			LatestReportButton.Click += OpenLatestReport;
			AboutButton.Click += OnAboutClick;
			TrackedMembersButton.Click += OnTrackedMembersClick;
			BrowseArchiveButton.Click += OnBrowseArchiveClick;

			// Both transitions go to one handler, so it must read the current check state itself.
			AutoRepeatCheckBox.Checked += OnAutoRepeatToggled;
			AutoRepeatCheckBox.Unchecked += OnAutoRepeatToggled;
			TimerCheckBox.Checked += OnRepeatToggled;
			TimerCheckBox.Unchecked += OnRepeatToggled;

			ExpandButton.Click += ToggleSidePanel;
			CollapseButton.Click += ToggleSidePanel;

			HelpPanel.MouseLeftButtonDown += OnHelpPanelMouseDown;
			HoverPanel.MouseLeave += OnHoverPanelLeave;
			// Hit testing is off while the pointer is over this panel and back on when it leaves.
			HoverPanel.MouseEnter += OnHoverPanelEnter;

			foreach (StackPanel panel in new[] { DeviceHeaderPanel, ModuleHeaderPanel, AddressHeaderPanel, DropPanel, TimeoutHeaderPanel, RetryHeaderPanel, LimitHeaderPanel })
			{
				panel.MouseLeave += OnPanelLeave;
			}

			foreach (ToggleButton toggle in new[] { DeviceToggle, ModuleToggle, AddressToggle, DropToggle, TimeoutToggle, RetryToggle, LimitToggle })
			{
				toggle.MouseEnter += OnPanelHover;
			}

			DropPanel.Drop += OnDropPanelDrop;
			MainTabs.SelectionChanged += OnTabSelectionChanged;
		}

		/// <summary>
		/// Examples: 1000 gives 140-wide toggles with images hidden, 1300 gives 200 with images
		/// shown, and 1700 leaves the toggles alone but shows help and hides the logo.
		/// </summary>
		private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
		{
			double width = e.NewSize.Width;
			// Exactly 1620 gets both the 200-wide menu and the help panel.
			if (width <= WideLayoutWidth)
			{
				bool narrow = width < NarrowLayoutWidth;
				ApplyMenuLayout(narrow ? 140d : 200d, narrow ? Visibility.Collapsed : Visibility.Visible);
			}

			bool showHelp = width >= WideLayoutWidth;
			HelpPanel.Visibility = showHelp ? Visibility.Visible : Visibility.Collapsed;
			Logo.Visibility = showHelp ? Visibility.Collapsed : Visibility.Visible;
			NavigationPanel.HorizontalAlignment = HorizontalAlignment.Left;
		}

		private void ApplyMenuLayout(double toggleWidth, Visibility imageVisibility)
		{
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
			// Replays the last clicked button with null event args, so the handler must not read
			// them.
			if (HaspInfo.jeJochecKlic && ClickedSender != null)
			{
				OnConnectClick(ClickedSender, null);
			}
		}

		private void OnUpdateButtonClick(object sender, RoutedEventArgs e)
		{
			// While busy, this button restarts the application instead of starting the configured
			// target.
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
			EnableHitTest();
		}

		private void OnHoverPanelEnter(object sender, MouseEventArgs e)
		{
			DisableHitTest();
		}

		private void OnDropPanelDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}

			hasStoredPassword = true;
			// Only the first dropped path is used.
			HelpText = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
			// These checks are independent, so a path matching several names runs several
			// reconnects in turn.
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
			HideStatusIcons();
			NavigationPanel.IsEnabled = true;
			mainGrid.IsEnabled = true;
			// Clears the progress and status left by the busy phase so the next operation starts
			// from zero.
			LoadProgress.Value = 0d;
			StatusLabel.Content = string.Empty;
			IdlePanel.Visibility = Visibility.Visible;
			BusyBorder.Visibility = Visibility.Hidden;
			UpdateProVersionBanner(CurrentAccess, true);
		}

		private static void AppendPaddedLine(string name, string value, ref ReportLayout layout)
		{
			// PadRight never truncates. A name longer than layout.Start pushes the separator and
			// value right, e.g. Start 10 pads "Baud" with six spaces.
			layout.Buffer.AppendLine(name.PadRight(layout.Start) + ResourceStrings.Get(-103268089) + value.PadRight(layout.Length));
		}
	}
}
