using static AHoHASP.HASP;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Resources
{
	public sealed partial class MainWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				ActiveWindow = (MainWindow)target;
				ActiveWindow.SizeChanged += delegate(object sender, SizeChangedEventArgs e)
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
						ddb.Visibility = Visibility.Visible;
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
								ddb.Visibility = Visibility.Collapsed;
								pinImage.Visibility = Visibility.Collapsed;
								sectionFiveImage.Visibility = Visibility.Collapsed;
								sectionNineImage.Visibility = Visibility.Collapsed;
								leftPanel.HorizontalAlignment = HorizontalAlignment.Left;
							}
						}
					}
					newSize = e.NewSize;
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
								leftPanel.HorizontalAlignment = HorizontalAlignment.Left;
							}
						}
					}
				};
				ActiveWindow.KeyDown += OnShortcutKeyDown;
				ActiveWindow.KeyUp += OnF2KeyUp;
				ActiveWindow.MouseDown += OnXButtonMouseDown;
				ActiveWindow.Closed += delegate(object sender, EventArgs e)
				{
					ExitApplication();
				};
				ActiveWindow.MouseWheel += OnMouseWheel;
				ActiveWindow.Closing += OnClosingAsync;
				ActiveWindow.Loaded += OnPlaceholderClick;
				return;
			case 2:
				((CommandBinding)target).Executed += delegate(object sender, ExecutedRoutedEventArgs e)
				{
					if (HaspInfo.jeJochecKlic && LastSender != null)
					{
						OnTriggerClick(LastSender, null);
					}
				};
				return;
			case 3:
				((CommandBinding)target).Executed += OnExitExecuted;
				return;
			case 4:
				mainGrid = (Grid)target;
				return;
			case 5:
				ZoomLens = (Xceed.Wpf.Toolkit.Magnifier)target;
				return;
			case 6:
				toolbarPanel = (StackPanel)target;
				return;
			case 7:
				InfoIcon = (Image)target;
				InfoIcon.MouseDown += OnMouseButtonAsync;
				return;
			case 8:
				LogoImage = (Image)target;
				return;
			case 9:
				ConnectionIcon = (Image)target;
				return;
			case 10:
				StatusButton = (Button)target;
				StatusButton.Click += OnActionClick;
				return;
			case 11:
				StatusText = (TextBlock)target;
				return;
			case 12:
				contentBorder = (Border)target;
				return;
			case 13:
				StatusLabel = (Label)target;
				return;
			case 14:
				LoadProgress = (ProgressBar)target;
				return;
			case 15:
				cancelButton = (Button)target;
				cancelButton.Click += OnBreakClick;
				return;
			case 16:
				StatusImageOne = (Image)target;
				return;
			case 17:
				StatusImageTwo = (Image)target;
				return;
			case 18:
				StatusImageThree = (Image)target;
				return;
			case 19:
				warningIcon = (Image)target;
				return;
			case 20:
				ContentPanel = (StackPanel)target;
				return;
			case 21:
				mainRibbon = (System.Windows.Controls.Ribbon.Ribbon)target;
				return;
			case 22:
				fileGroup = (System.Windows.Controls.Ribbon.RibbonGroup)target;
				return;
			case 23:
				ConnectButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				ConnectButton.Click += OnTriggerClick;
				return;
			case 24:
				openFileButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				openFileButton.Click += OnTriggerClick;
				return;
			case 25:
				LabelButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				LabelButton.Click += OnTriggerClick;
				return;
			case 26:
				ExportButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				ExportButton.Click += djs;
				return;
			case 27:
				undoButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				undoButton.Click += OnTriggerClick;
				return;
			case 28:
				StatusButton2 = (System.Windows.Controls.Ribbon.RibbonButton)target;
				StatusButton2.Click += OnTriggerClick;
				return;
			case 29:
				ResetButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				ResetButton.Click += OnTriggerClick;
				return;
			case 30:
				pasteButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				pasteButton.Click += OnTriggerClick;
				return;
			case 31:
				cutButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				cutButton.Click += OnTriggerClick;
				return;
			case 32:
				ViewButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				ViewButton.Click += OnTriggerClick;
				return;
			case 33:
				PrintButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				PrintButton.Click += OnToolClick;
				return;
			case 34:
				aboutButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				aboutButton.Click += OnTriggerClick;
				return;
			case 35:
				settingsButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				settingsButton.Click += OpenLatestLog;
				return;
			case 36:
				HelpButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				HelpButton.Click += OnTriggerClick;
				return;
			case 37:
				InfoButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				InfoButton.Click += OnTriggerClick;
				return;
			case 38:
				RefreshButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				RefreshButton.Click += OnTriggerClick;
				return;
			case 39:
				SyncButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				SyncButton.Click += OnTriggerClick;
				return;
			case 40:
				syncButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				syncButton.Click += OnTriggerClick;
				return;
			case 41:
				stopButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				stopButton.Click += OnTriggerClick;
				return;
			case 42:
				connectionGroup = (System.Windows.Controls.Ribbon.RibbonGroup)target;
				return;
			case 43:
				startButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				startButton.Click += delegate(object sender, RoutedEventArgs e)
				{
					new DeviceListWindow(this).ShowDialog();
				};
				return;
			case 44:
				pauseButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				pauseButton.Click += OnTriggerClick;
				return;
			case 45:
				FilterButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				FilterButton.Click += OnTriggerClick;
				return;
			case 46:
				resetButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				resetButton.Click += OnTriggerClick;
				return;
			case 47:
				refreshRibbonButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				refreshRibbonButton.Click += delegate(object sender, RoutedEventArgs e)
				{
					if (ScanAssemblyMembers())
					{
						ShowStatusMessage(ResourceLookup.jl(1752807712));
					}
					else
					{
						ShowStatusMessage(ResourceLookup.jl(1752807821));
					}
				};
				return;
			case 48:
				clearButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				clearButton.Click += BrowseArchiveFile;
				return;
			case 49:
				viewGroup = (System.Windows.Controls.Ribbon.RibbonGroup)target;
				return;
			case 50:
				CommandSelector = (ComboBox)target;
				return;
			case 51:
				zoomButton = (System.Windows.Controls.Ribbon.RibbonButton)target;
				zoomButton.Click += OnTriggerClick;
				return;
			case 52:
				LicensedTab = (System.Windows.Controls.Ribbon.RibbonTab)target;
				return;
			case 53:
				optionsGroup = (System.Windows.Controls.Ribbon.RibbonGroup)target;
				return;
			case 54:
				ExtendedCheckBox = (System.Windows.Controls.Ribbon.RibbonCheckBox)target;
				ExtendedCheckBox.Checked += OnExtendedToggled;
				ExtendedCheckBox.Unchecked += OnExtendedToggled;
				return;
			case 55:
				TimerCheckBox = (System.Windows.Controls.Ribbon.RibbonCheckBox)target;
				TimerCheckBox.Checked += OnTimerToggled;
				TimerCheckBox.Unchecked += OnTimerToggled;
				return;
			case 56:
				CollapseButton = (Button)target;
				CollapseButton.Click += OnToggleClick;
				return;
			case 57:
				day = (Button)target;
				day.Click += OnToggleClick;
				return;
			case 58:
				leftPanel = (StackPanel)target;
				return;
			case 59:
				rightPanel = (StackPanel)target;
				rightPanel.MouseLeftButtonDown += OnPreviewMouseDown;
				return;
			case 60:
				LeftImage = (Image)target;
				return;
			case 61:
				topPanel = (StackPanel)target;
				topPanel.MouseLeave += delegate(object sender, MouseEventArgs e)
				{
					EnableInteraction();
				};
				topPanel.MouseEnter += delegate(object sender, MouseEventArgs e)
				{
					DisableInteraction();
				};
				return;
			case 62:
				bottomPanel = (StackPanel)target;
				bottomPanel.MouseLeave += OnMenuMouseLeave;
				return;
			case 63:
				FirstMenuToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
				FirstMenuToggle.MouseEnter += OnMenuMouseEnter;
				return;
			case 64:
				pinImage = (Image)target;
				return;
			case 65:
				pinText = (TextBlock)target;
				return;
			case 66:
				FirstMenuPanel = (StackPanel)target;
				return;
			case 67:
				closePinButton = (Button)target;
				closePinButton.Click += OnRefreshClick;
				return;
			case 68:
				filterPanel = (StackPanel)target;
				filterPanel.MouseLeave += OnMenuMouseLeave;
				return;
			case 69:
				SecondMenuToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
				SecondMenuToggle.MouseEnter += OnMenuMouseEnter;
				return;
			case 70:
				filterImage = (Image)target;
				return;
			case 71:
				SecondMenuPanel = (StackPanel)target;
				return;
			case 72:
				ShortcutButton1 = (Button)target;
				ShortcutButton1.Click += OnTriggerClick;
				return;
			case 73:
				clearFilterButton = (Button)target;
				clearFilterButton.Click += OnRefreshClick;
				return;
			case 74:
				resetFilterButton = (Button)target;
				resetFilterButton.Click += OnRefreshClick;
				return;
			case 75:
				LogoImage2 = (Image)target;
				return;
			case 76:
				LogoViewbox = (Viewbox)target;
				return;
			case 77:
				LogoText = (TextBlock)target;
				return;
			case 78:
				zoomInButton = (Button)target;
				zoomInButton.Click += OnTriggerClick;
				return;
			case 79:
				zoomOutButton = (Button)target;
				zoomOutButton.Click += OnTriggerClick;
				return;
			case 80:
				fitButton = (Button)target;
				fitButton.Click += OnTriggerClick;
				return;
			case 81:
				ExtraButton = (Button)target;
				ExtraButton.Click += OnTriggerClick;
				return;
			case 82:
				rotateLeftButton = (Button)target;
				rotateLeftButton.Click += OnTriggerClick;
				return;
			case 83:
				rotateRightButton = (Button)target;
				rotateRightButton.Click += OnTriggerClick;
				return;
			case 84:
				flipHorizontalButton = (Button)target;
				flipHorizontalButton.Click += OnTriggerClick;
				return;
			case 85:
				ServiceButton = (Button)target;
				ServiceButton.Click += OnTriggerClick;
				return;
			case 86:
				cropButton = (Button)target;
				cropButton.Click += OnTriggerClick;
				return;
			case 87:
				sectionOnePanel = (StackPanel)target;
				sectionOnePanel.MouseLeave += OnMenuMouseLeave;
				return;
			case 88:
				ThirdMenuToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
				ThirdMenuToggle.MouseEnter += OnMenuMouseEnter;
				return;
			case 89:
				sectionOneImage = (Image)target;
				return;
			case 90:
				ThirdMenuPanel = (StackPanel)target;
				return;
			case 91:
				ShortcutButton2 = (Button)target;
				ShortcutButton2.Click += OnTriggerClick;
				return;
			case 92:
				ShortcutButton3 = (Button)target;
				ShortcutButton3.Click += OnRefreshClick;
				return;
			case 93:
				ShortcutButton4 = (Button)target;
				ShortcutButton4.Click += OnTriggerClick;
				return;
			case 94:
				sectionThreePanel = (StackPanel)target;
				sectionThreePanel.MouseLeave += OnMenuMouseLeave;
				return;
			case 95:
				FourthMenuToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
				FourthMenuToggle.MouseEnter += OnMenuMouseEnter;
				return;
			case 96:
				sectionThreeImage = (Image)target;
				return;
			case 97:
				FourthMenuPanel = (StackPanel)target;
				return;
			case 98:
				sectionFourButtonA = (Button)target;
				sectionFourButtonA.Click += OnRefreshClick;
				return;
			case 99:
				sectionFourButtonB = (Button)target;
				sectionFourButtonB.Click += OnRefreshClick;
				return;
			case 100:
				sectionFourButtonC = (Button)target;
				sectionFourButtonC.Click += OnRefreshClick;
				return;
			case 101:
				sectionFourButtonD = (Button)target;
				sectionFourButtonD.Click += OnRefreshClick;
				return;
			case 102:
				sectionFivePanel = (StackPanel)target;
				sectionFivePanel.MouseLeave += OnMenuMouseLeave;
				return;
			case 103:
				FifthMenuToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
				FifthMenuToggle.MouseEnter += OnMenuMouseEnter;
				return;
			case 104:
				sectionFiveImage = (Image)target;
				return;
			case 105:
				FifthMenuPanel = (StackPanel)target;
				return;
			case 106:
				LicenseButton = (Button)target;
				LicenseButton.Click += OnTriggerClick;
				return;
			case 107:
				sectionSixButtonB = (Button)target;
				sectionSixButtonB.Click += OnTriggerClick;
				return;
			case 108:
				sectionSixButtonC = (Button)target;
				sectionSixButtonC.Click += OnTriggerClick;
				return;
			case 109:
				sectionSixButtonD = (Button)target;
				sectionSixButtonD.Click += OnRefreshClick;
				return;
			case 110:
				sectionSevenPanel = (StackPanel)target;
				sectionSevenPanel.MouseLeave += OnMenuMouseLeave;
				return;
			case 111:
				SixthMenuToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
				SixthMenuToggle.MouseEnter += OnMenuMouseEnter;
				return;
			case 112:
				ddb = (Image)target;
				return;
			case 113:
				SixthMenuPanel = (StackPanel)target;
				return;
			case 114:
				licenseButton = (Button)target;
				licenseButton.Click += OnTriggerClick;
				return;
			case 115:
				hardwareButton = (Button)target;
				hardwareButton.Click += OnTriggerClick;
				return;
			case 116:
				SecondaryButton = (Button)target;
				SecondaryButton.Click += OnRefreshClick;
				return;
			case 117:
				sectionEightButtonD = (Button)target;
				sectionEightButtonD.Click += OnRefreshClick;
				return;
			case 118:
				sectionEightButtonE = (Button)target;
				sectionEightButtonE.Click += OnRefreshClick;
				return;
			case 119:
				sectionNinePanel = (StackPanel)target;
				sectionNinePanel.MouseLeave += OnMenuMouseLeave;
				return;
			case 120:
				SeventhMenuToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
				SeventhMenuToggle.MouseEnter += OnMenuMouseEnter;
				return;
			case 121:
				sectionNineImage = (Image)target;
				return;
			case 122:
				SeventhMenuPanel = (StackPanel)target;
				return;
			case 123:
				sectionTenButton = (Button)target;
				sectionTenButton.Click += OnRefreshClick;
				return;
			case 124:
				MainGrid = (Grid)target;
				return;
			case 125:
				MainTabs = (TabControl)target;
				MainTabs.SelectionChanged += OnTabSelectionChanged;
				return;
			case 128:
				EmptyTabHint = (Image)target;
				return;
			case 129:
				footerContent = (ContentControl)target;
				return;
			}
			componentLoaded = true;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 126:
				((Button)target).Click += OnCloseTabClick;
				break;
			case 127:
				((Button)target).Click += OnCloseTabClick;
				break;
			}
		}

		private void EnableSectionsAfterLoad()
		{
			ConnectionWindowInstance.dwv.IsEnabled = true;
			ConnectionWindowInstance.dxg.IsEnabled = true;
			ConnectionWindowInstance.dxl.IsEnabled = true;
			ConnectionWindowInstance.dxy.IsEnabled = true;
			((TimerControl)ConnectionWindowInstance.dxk.Content).Reset(false);
		}

		private void ShowBusyState()
		{
			leftPanel.IsEnabled = false;
			MainGrid.IsEnabled = false;
			UpdateStatusVisibility(CurrentView, false);
			toolbarPanel.Visibility = Visibility.Hidden;
			contentBorder.Visibility = Visibility.Visible;
		}

		private void ShowReadyState()
		{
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
			writer.buffer.AppendLine(label.PadRight(writer.startIndex) + ResourceLookup.jl(1752817651) + value.PadRight(writer.length));
		}
	}
}
