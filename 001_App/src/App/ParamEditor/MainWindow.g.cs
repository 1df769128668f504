namespace App.ParamEditor {
    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.ParentWindow = ((MainWindow)(target));
                this.ParentWindow.SizeChanged += new System.Windows.SizeChangedEventHandler(this.OnWindowSizeChanged);
                this.ParentWindow.KeyDown += new System.Windows.Input.KeyEventHandler(this.OnMainKeyDown);
                this.ParentWindow.KeyUp += new System.Windows.Input.KeyEventHandler(this.OnKeyUpHideMagnifier);
                this.ParentWindow.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnMouseXButtonPressed);
                this.ParentWindow.Closed += new System.EventHandler(this.OnShutdownRequested);
                this.ParentWindow.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.OnSectionMouseWheel);
                this.ParentWindow.Closing += new System.ComponentModel.CancelEventHandler(async(object sender, System.ComponentModel.CancelEventArgs e) => {
                    e.Cancel = true;
                    bool mustStop = (this.ActiveReportWindow != null && this.ActiveReportWindow.IsRunning && !AHoHASP.HASP.HaspInfo.jeTovarniKlic);
                    if (mustStop) {
                        await this.ActiveReportWindow.StopAsync();
                    }
                    e.Cancel = false;
                });
                this.ParentWindow.Loaded += new System.Windows.RoutedEventHandler(this.OnLoaded);
                break;
            case 2:
                ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler((object sender, System.Windows.Input.ExecutedRoutedEventArgs e) => {
                    bool canRepeat = (AHoHASP.HASP.HaspInfo.jeJochecKlic && this.lastSender != null);
                    if (canRepeat) {
                        this.OnRunClicked(this.lastSender, null);
                    }
                });
                break;
            case 3:
                ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OnExitCommandExecuted);
                break;
            case 4:
                this.RootGrid = ((System.Windows.Controls.Grid)(target));
                break;
            case 5:
                this.Magnifier = ((Xceed.Wpf.Toolkit.Magnifier)(target));
                break;
            case 6:
                this.ToolPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 7:
                this.HomeImage = ((System.Windows.Controls.Image)(target));
                this.HomeImage.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnSectionClickAsync);
                break;
            case 8:
                this.LargeLogo = ((System.Windows.Controls.Image)(target));
                break;
            case 9:
                this.AlertImage = ((System.Windows.Controls.Image)(target));
                break;
            case 10:
                this.HelpButton = ((System.Windows.Controls.Button)(target));
                this.HelpButton.Click += new System.Windows.RoutedEventHandler(this.OnActionClicked);
                break;
            case 11:
                this.TitleText = ((System.Windows.Controls.TextBlock)(target));
                break;
            case 12:
                this.FrameBorder = ((System.Windows.Controls.Border)(target));
                break;
            case 13:
                this.InfoLabel = ((System.Windows.Controls.Label)(target));
                break;
            case 14:
                this.LoadProgress = ((System.Windows.Controls.ProgressBar)(target));
                break;
            case 15:
                this.CancelButton = ((System.Windows.Controls.Button)(target));
                this.CancelButton.Click += new System.Windows.RoutedEventHandler(this.OnBreakClicked);
                break;
            case 16:
                this.HomeIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 17:
                this.NoDeviceImage = ((System.Windows.Controls.Image)(target));
                break;
            case 18:
                this.HelpIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 19:
                this.ExitIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 20:
                this.ContentPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 21:
                this.MainRibbon = ((System.Windows.Controls.Ribbon.Ribbon)(target));
                break;
            case 22:
                this.FileGroup = ((System.Windows.Controls.Ribbon.RibbonGroup)(target));
                break;
            case 23:
                this.ButtonSettings = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonSettings.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 24:
                this.OpenButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.OpenButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 25:
                this.ButtonSmAmr = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonSmAmr.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 26:
                this.ButtonImport = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonImport.Click += new System.Windows.RoutedEventHandler(this.OnImportClicked);
                break;
            case 27:
                this.CloseButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.CloseButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 28:
                this.ButtonExport = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonExport.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 29:
                this.ButtonPrint = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonPrint.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 30:
                this.ButtonArchive = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonArchive.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 31:
                this.WriteButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.WriteButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 32:
                this.ButtonRefresh = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonRefresh.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 33:
                this.ButtonConnect = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonConnect.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs e) => {
                    bool allowed = (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY || AHoHASP.HASP.HaspInfo.Je_OBCHODNI);
                    if (allowed) {
                        this.ShowReportWindow();
                    }
                    else {
                        this.ShowMessage(StringLookup.GetString(-787192812));
                    }
                });
                break;
            case 34:
                this.ResetButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ResetButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 35:
                this.ZoomInButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ZoomInButton.Click += new System.Windows.RoutedEventHandler(this.OpenLatestReport);
                break;
            case 36:
                this.ButtonDataFolder = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonDataFolder.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 37:
                this.ButtonFind = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonFind.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 38:
                this.ButtonBackup = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonBackup.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 39:
                this.ButtonRestore = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonRestore.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 40:
                this.UndoButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.UndoButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 41:
                this.RedoButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.RedoButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 42:
                this.ViewGroup = ((System.Windows.Controls.Ribbon.RibbonGroup)(target));
                break;
            case 43:
                this.PanButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.PanButton.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs e) => {
                    DeviceScanWindow scanWindow = new DeviceScanWindow(this);
                    scanWindow.ShowDialog();
                });
                break;
            case 44:
                this.SelectButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.SelectButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 45:
                this.ButtonCalibrate = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ButtonCalibrate.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 46:
                this.ExportButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ExportButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 47:
                this.ImportButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ImportButton.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs e) => {
                    bool found = this.ScanObfuscatedMembers();
                    if (found) {
                        this.ShowMessage(StringLookup.GetString(-787194463));
                    }
                    else {
                        this.ShowMessage(StringLookup.GetString(-787194796));
                    }
                });
                break;
            case 48:
                this.ScanButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.ScanButton.Click += new System.Windows.RoutedEventHandler(this.BrowseArchive);
                break;
            case 49:
                this.ToolsGroup = ((System.Windows.Controls.Ribbon.RibbonGroup)(target));
                break;
            case 50:
                this.SettingsButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.SettingsButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 51:
                this.HelpGroup = ((System.Windows.Controls.Ribbon.RibbonGroup)(target));
                break;
            case 52:
                this.AboutButton = ((System.Windows.Controls.Ribbon.RibbonButton)(target));
                this.AboutButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 53:
                this.MainTab = ((System.Windows.Controls.Ribbon.RibbonTab)(target));
                break;
            case 54:
                this.OptionsGroup = ((System.Windows.Controls.Ribbon.RibbonGroup)(target));
                break;
            case 55:
                this.ShowGridCheck = ((System.Windows.Controls.Ribbon.RibbonCheckBox)(target));
                this.ShowGridCheck.Checked += new System.Windows.RoutedEventHandler(this.OnContinuousToggled);
                this.ShowGridCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnContinuousToggled);
                break;
            case 56:
                this.ShowLabelsCheck = ((System.Windows.Controls.Ribbon.RibbonCheckBox)(target));
                this.ShowLabelsCheck.Checked += new System.Windows.RoutedEventHandler(this.OnTimerToggled);
                this.ShowLabelsCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnTimerToggled);
                break;
            case 57:
                this.ButtonHome = ((System.Windows.Controls.Button)(target));
                this.ButtonHome.Click += new System.Windows.RoutedEventHandler(this.ToggleHeaderPanel);
                break;
            case 58:
                this.ApplyButton = ((System.Windows.Controls.Button)(target));
                this.ApplyButton.Click += new System.Windows.RoutedEventHandler(this.ToggleHeaderPanel);
                break;
            case 59:
                this.ButtonPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 60:
                this.RightPanel = ((System.Windows.Controls.StackPanel)(target));
                this.RightPanel.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler((object sender, System.Windows.Input.MouseButtonEventArgs e) => {
                    this.OpenDataFolder();
                });
                break;
            case 61:
                this.PreviewImage = ((System.Windows.Controls.Image)(target));
                break;
            case 62:
                this.ChartPanel = ((System.Windows.Controls.StackPanel)(target));
                this.ChartPanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnSectionOneHover);
                this.ChartPanel.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnSectionTwoHover);
                break;
            case 63:
                this.FilterPanel = ((System.Windows.Controls.StackPanel)(target));
                this.FilterPanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseLeave);
                break;
            case 64:
                this.ConnectToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                this.ConnectToggle.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseEnter);
                break;
            case 65:
                this.ConnectIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 66:
                this.PlayLabel = ((System.Windows.Controls.TextBlock)(target));
                break;
            case 67:
                this.MenuPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 68:
                this.MenuButton = ((System.Windows.Controls.Button)(target));
                this.MenuButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 69:
                this.SidePanel = ((System.Windows.Controls.StackPanel)(target));
                this.SidePanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseLeave);
                break;
            case 70:
                this.PauseToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                this.PauseToggle.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseEnter);
                break;
            case 71:
                this.PauseIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 72:
                this.ListPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 73:
                this.AddButton = ((System.Windows.Controls.Button)(target));
                this.AddButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 74:
                this.EditButton = ((System.Windows.Controls.Button)(target));
                this.EditButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 75:
                this.DeleteButton = ((System.Windows.Controls.Button)(target));
                this.DeleteButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 76:
                this.BadgeImage = ((System.Windows.Controls.Image)(target));
                break;
            case 77:
                this.LogoViewbox = ((System.Windows.Controls.Viewbox)(target));
                break;
            case 78:
                this.CaptionText = ((System.Windows.Controls.TextBlock)(target));
                break;
            case 79:
                this.FirstButton = ((System.Windows.Controls.Button)(target));
                this.FirstButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 80:
                this.PrevButton = ((System.Windows.Controls.Button)(target));
                this.PrevButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 81:
                this.NextButton = ((System.Windows.Controls.Button)(target));
                this.NextButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 82:
                this.ButtonLicense = ((System.Windows.Controls.Button)(target));
                this.ButtonLicense.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 83:
                this.ZoomButton = ((System.Windows.Controls.Button)(target));
                this.ZoomButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 84:
                this.ClearButton = ((System.Windows.Controls.Button)(target));
                this.ClearButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 85:
                this.CopyButton = ((System.Windows.Controls.Button)(target));
                this.CopyButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 86:
                this.ButtonAdvanced = ((System.Windows.Controls.Button)(target));
                this.ButtonAdvanced.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 87:
                this.CutButton = ((System.Windows.Controls.Button)(target));
                this.CutButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 88:
                this.GaugePanel = ((System.Windows.Controls.StackPanel)(target));
                this.GaugePanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseLeave);
                break;
            case 89:
                this.GaugeToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                this.GaugeToggle.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseEnter);
                break;
            case 90:
                this.GaugeIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 91:
                this.SectionPanel3 = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 92:
                this.TrendAddButton = ((System.Windows.Controls.Button)(target));
                this.TrendAddButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 93:
                this.TrendEditButton = ((System.Windows.Controls.Button)(target));
                this.TrendEditButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 94:
                this.ResetButton2 = ((System.Windows.Controls.Button)(target));
                this.ResetButton2.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 95:
                this.AlarmPanel = ((System.Windows.Controls.StackPanel)(target));
                this.AlarmPanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseLeave);
                break;
            case 96:
                this.AlarmToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                this.AlarmToggle.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseEnter);
                break;
            case 97:
                this.AlarmIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 98:
                this.EventPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 99:
                this.EventAddButton = ((System.Windows.Controls.Button)(target));
                this.EventAddButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 100:
                this.EventEditButton = ((System.Windows.Controls.Button)(target));
                this.EventEditButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 101:
                this.EventDeleteButton = ((System.Windows.Controls.Button)(target));
                this.EventDeleteButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 102:
                this.EventClearButton = ((System.Windows.Controls.Button)(target));
                this.EventClearButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 103:
                this.LogPanel = ((System.Windows.Controls.StackPanel)(target));
                this.LogPanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseLeave);
                break;
            case 104:
                this.LogToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                this.LogToggle.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseEnter);
                break;
            case 105:
                this.LogIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 106:
                this.ReportPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 107:
                this.ReportPrintButton = ((System.Windows.Controls.Button)(target));
                this.ReportPrintButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 108:
                this.ReportSaveButton = ((System.Windows.Controls.Button)(target));
                this.ReportSaveButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 109:
                this.ReportSendButton = ((System.Windows.Controls.Button)(target));
                this.ReportSendButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 110:
                this.ReportCloseButton = ((System.Windows.Controls.Button)(target));
                this.ReportCloseButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 111:
                this.ConfigPanel = ((System.Windows.Controls.StackPanel)(target));
                this.ConfigPanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseLeave);
                break;
            case 112:
                this.ConfigToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                this.ConfigToggle.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseEnter);
                break;
            case 113:
                this.ConfigIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 114:
                this.SectionPanel6 = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 115:
                this.ReportButton = ((System.Windows.Controls.Button)(target));
                this.ReportButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 116:
                this.ServiceButton = ((System.Windows.Controls.Button)(target));
                this.ServiceButton.Click += new System.Windows.RoutedEventHandler(this.OnRunClicked);
                break;
            case 117:
                this.UserDeleteButton = ((System.Windows.Controls.Button)(target));
                this.UserDeleteButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 118:
                this.UserResetButton = ((System.Windows.Controls.Button)(target));
                this.UserResetButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 119:
                this.UserLockButton = ((System.Windows.Controls.Button)(target));
                this.UserLockButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 120:
                this.DevicePanel = ((System.Windows.Controls.StackPanel)(target));
                this.DevicePanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseLeave);
                break;
            case 121:
                this.DeviceToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                this.DeviceToggle.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnSectionMouseEnter);
                break;
            case 122:
                this.DeviceIcon = ((System.Windows.Controls.Image)(target));
                break;
            case 123:
                this.NetworkPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 124:
                this.NetworkScanButton = ((System.Windows.Controls.Button)(target));
                this.NetworkScanButton.Click += new System.Windows.RoutedEventHandler(this.OnStopClicked);
                break;
            case 125:
                this.MainGrid = ((System.Windows.Controls.Grid)(target));
                break;
            case 126:
                this.MainTabs = ((System.Windows.Controls.TabControl)(target));
                this.MainTabs.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnTabSelectionChanged);
                break;
            case 129:
                this.EmptyStateImage = ((System.Windows.Controls.Image)(target));
                break;
            case 130:
                this.ContentHost = ((System.Windows.Controls.ContentControl)(target));
                break;
            case 127:
            case 128:
            default:
                this.isClosing = true;
                break;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 127:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnCloseTabClicked);
                break;
            case 128:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnCloseTabClicked);
                break;
            }
        }
    }
}
