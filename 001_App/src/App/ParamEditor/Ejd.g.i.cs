#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ParamEditor {
    
    
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int k, object q) {
            switch (k) {
            case 1:
            this.editorWindow = ((ParameterWindow)(q));
            this.editorWindow.KeyDown += new System.Windows.Input.KeyEventHandler(this.OnPreviewKeyDown);
            this.editorWindow.Activated += new System.EventHandler(this.OnWindowActivated);
            return;
            case 2:
            ((System.Windows.Input.CommandBinding)(q)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OnCommandIgnored);
            return;
            case 3:
            ((System.Windows.Input.CommandBinding)(q)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OnCloseExecuted);
            return;
            case 4:
            this.tabPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 5:
            this.GasToggle1 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle1.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 6:
            this.GasToggle2 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle2.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 7:
            this.GasToggle3 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle3.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 8:
            this.GasToggle4 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle4.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 9:
            this.GasToggle5 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle5.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 10:
            this.GasToggle6 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle6.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 11:
            this.GasToggle7 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle7.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 12:
            this.GasToggle8 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle8.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 13:
            this.ExpandToggle = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.ExpandToggle.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 14:
            this.GasToggle10 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.GasToggle10.Click += new System.Windows.RoutedEventHandler(this.OnTabChecked);
            return;
            case 15:
            this.SidePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 16:
            this.statusGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 17:
            this.refreshBorder = ((System.Windows.Controls.Border)(q));
            this.refreshBorder.MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightErrorBorder);
            this.refreshBorder.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ClearBorderHighlight);
            this.refreshBorder.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.HandleBorderClick);
            return;
            case 18:
            this.okPanel = ((System.Windows.Controls.Grid)(q));
            return;
            case 19:
            this.okBorder = ((System.Windows.Controls.Border)(q));
            this.okBorder.MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightErrorBorder);
            this.okBorder.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ClearBorderHighlight);
            this.okBorder.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.HandleBorderClick);
            return;
            case 20:
            this.errorPanel = ((System.Windows.Controls.Grid)(q));
            return;
            case 21:
            this.errorBorder = ((System.Windows.Controls.Border)(q));
            this.errorBorder.MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightErrorBorder);
            this.errorBorder.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ClearBorderHighlight);
            this.errorBorder.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.HandleBorderClick);
            return;
            case 22:
            this.warningPanel = ((System.Windows.Controls.Grid)(q));
            return;
            case 23:
            this.warningBorder = ((System.Windows.Controls.Border)(q));
            this.warningBorder.MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightErrorBorder);
            this.warningBorder.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ClearBorderHighlight);
            this.warningBorder.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.HandleBorderClick);
            return;
            case 24:
            this.problemPanel = ((System.Windows.Controls.Grid)(q));
            return;
            case 25:
            this.summaryBorder = ((System.Windows.Controls.Border)(q));
            this.summaryBorder.MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightErrorBorder);
            this.summaryBorder.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ClearBorderHighlight);
            this.summaryBorder.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.HandleBorderClick);
            return;
            case 26:
            this.hintPanel = ((System.Windows.Controls.Grid)(q));
            return;
            case 27:
            this.helpBorder = ((System.Windows.Controls.Border)(q));
            this.helpBorder.MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightErrorBorder);
            this.helpBorder.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ClearBorderHighlight);
            this.helpBorder.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.HandleBorderClick);
            return;
            case 28:
            this.statusDetailGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 29:
            this.OverviewGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 30:
            this.ChannelScroller = ((System.Windows.Controls.ScrollViewer)(q));
            return;
            case 31:
            this.ChannelGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 32:
            this.gasExpander = ((System.Windows.Controls.Expander)(q));
            this.gasExpander.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPanelMouseDown);
            this.gasExpander.Expanded += new System.Windows.RoutedEventHandler(this.OnExpanderExpanded);
            return;
            case 33:
            this.GasViewButton1 = ((System.Windows.Controls.Button)(q));
            this.GasViewButton1.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 34:
            this.GasViewButton2 = ((System.Windows.Controls.Button)(q));
            this.GasViewButton2.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 35:
            this.GasViewButton3 = ((System.Windows.Controls.Button)(q));
            this.GasViewButton3.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 36:
            this.deviceExpander = ((System.Windows.Controls.Expander)(q));
            this.deviceExpander.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPanelMouseDown);
            this.deviceExpander.Expanded += new System.Windows.RoutedEventHandler(this.OnExpanderExpanded);
            return;
            case 37:
            this.DeviceViewButton1 = ((System.Windows.Controls.Button)(q));
            this.DeviceViewButton1.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 38:
            this.ApplyButton = ((System.Windows.Controls.Button)(q));
            this.ApplyButton.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 39:
            this.applyButtonText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 40:
            this.DeviceViewButton3 = ((System.Windows.Controls.Button)(q));
            this.DeviceViewButton3.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 41:
            this.detailsExpander = ((System.Windows.Controls.Expander)(q));
            this.detailsExpander.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPanelMouseDown);
            this.detailsExpander.Expanded += new System.Windows.RoutedEventHandler(this.OnExpanderExpanded);
            return;
            case 42:
            this.DetailsViewButton1 = ((System.Windows.Controls.Button)(q));
            this.DetailsViewButton1.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 43:
            this.DetailsViewButton2 = ((System.Windows.Controls.Button)(q));
            this.DetailsViewButton2.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 44:
            this.toolsExpander = ((System.Windows.Controls.Expander)(q));
            this.toolsExpander.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPanelMouseDown);
            this.toolsExpander.Expanded += new System.Windows.RoutedEventHandler(this.OnExpanderExpanded);
            return;
            case 45:
            this.ToolsViewButton = ((System.Windows.Controls.Button)(q));
            this.ToolsViewButton.Click += new System.Windows.RoutedEventHandler(this.LoadSelectedView);
            return;
            case 46:
            this.SensorGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 47:
            this.SensorHeaderToggle = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            return;
            case 48:
            this.sensorListPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 49:
            this.SensorList = ((System.Windows.Controls.ListView)(q));
            this.SensorList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnItemListSelectionChanged);
            this.SensorList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 50:
            this.SensorEmptyText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 51:
            this.sensorButtonsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 52:
            this.SensorNewButton = ((System.Windows.Controls.Button)(q));
            this.SensorNewButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 53:
            this.SensorEditButton = ((System.Windows.Controls.Button)(q));
            this.SensorEditButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 54:
            this.SensorCopyButton = ((System.Windows.Controls.Button)(q));
            this.SensorCopyButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 55:
            this.SensorRemoveButton = ((System.Windows.Controls.Button)(q));
            this.SensorRemoveButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 56:
            this.SensorExportButton = ((System.Windows.Controls.Button)(q));
            this.SensorExportButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 57:
            this.SensorImportButton = ((System.Windows.Controls.Button)(q));
            this.SensorImportButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 58:
            this.MeterGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 59:
            this.meterTypePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 60:
            this.MeterTypeOne = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.MeterTypeOne.Click += new System.Windows.RoutedEventHandler(this.OnModeSelected);
            return;
            case 61:
            this.MeterTypeTwo = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.MeterTypeTwo.Click += new System.Windows.RoutedEventHandler(this.OnModeSelected);
            return;
            case 62:
            this.MeterTypeThree = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.MeterTypeThree.Click += new System.Windows.RoutedEventHandler(this.OnModeSelected);
            return;
            case 63:
            this.MeterTypeFour = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.MeterTypeFour.Click += new System.Windows.RoutedEventHandler(this.OnModeSelected);
            return;
            case 64:
            this.MeterTypeFive = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.MeterTypeFive.Click += new System.Windows.RoutedEventHandler(this.OnModeSelected);
            return;
            case 65:
            this.MeterTypeSix = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.MeterTypeSix.Click += new System.Windows.RoutedEventHandler(this.OnModeSelected);
            return;
            case 66:
            this.meterScroller = ((System.Windows.Controls.ScrollViewer)(q));
            return;
            case 67:
            this.MeterList = ((System.Windows.Controls.ListView)(q));
            this.MeterList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnTreeSelectionChanged);
            this.MeterList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 68:
            this.MeterEmptyText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 69:
            this.meterButtonsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 70:
            this.MeterNewButton = ((System.Windows.Controls.Button)(q));
            this.MeterNewButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 71:
            this.MeterEditButton = ((System.Windows.Controls.Button)(q));
            this.MeterEditButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 72:
            this.MeterCopyButton = ((System.Windows.Controls.Button)(q));
            this.MeterCopyButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 73:
            this.MeterRemoveButton = ((System.Windows.Controls.Button)(q));
            this.MeterRemoveButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 74:
            this.MeterExportButton = ((System.Windows.Controls.Button)(q));
            this.MeterExportButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 75:
            this.MeterImportButton = ((System.Windows.Controls.Button)(q));
            this.MeterImportButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 76:
            this.ItemsHeaderLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 77:
            this.ItemsList = ((System.Windows.Controls.ListView)(q));
            this.ItemsList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnItemsListSelectionChanged);
            this.ItemsList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 78:
            this.itemsNameColumn = ((System.Windows.Controls.GridViewColumn)(q));
            return;
            case 79:
            this.EmptyMessageLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 80:
            this.AlarmGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 81:
            this.CommToggle1 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.CommToggle1.Click += new System.Windows.RoutedEventHandler(this.LoadCommunicationSettings);
            return;
            case 82:
            this.CommToggle2 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.CommToggle2.Click += new System.Windows.RoutedEventHandler(this.LoadCommunicationSettings);
            return;
            case 83:
            this.CommToggle3 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.CommToggle3.Click += new System.Windows.RoutedEventHandler(this.LoadCommunicationSettings);
            return;
            case 84:
            this.CommToggle4 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.CommToggle4.Click += new System.Windows.RoutedEventHandler(this.LoadCommunicationSettings);
            return;
            case 85:
            this.AddButton = ((System.Windows.Controls.Button)(q));
            this.AddButton.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 86:
            this.AddButtonLabel = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 87:
            this.LogGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 88:
            this.ExportGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 89:
            this.dataSourceScroller = ((System.Windows.Controls.ScrollViewer)(q));
            return;
            case 90:
            this.DataSourceToggle1 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle1.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 91:
            this.DataSourceToggle2 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle2.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 92:
            this.DataSourceToggle3 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle3.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 93:
            this.DataSourceToggle4 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle4.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 94:
            this.DataSourceToggle5 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle5.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 95:
            this.DataSourceToggle6 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle6.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 96:
            this.DataSourceToggle7 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle7.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 97:
            this.DataSourceToggle8 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle8.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 98:
            this.DataSourceToggle9 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle9.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 99:
            this.DataSourceToggle10 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle10.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 100:
            this.DataSourceToggle11 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.DataSourceToggle11.Click += new System.Windows.RoutedEventHandler(this.OnDataSourceSelected);
            return;
            case 101:
            this.DataSourceList = ((System.Windows.Controls.ListView)(q));
            this.DataSourceList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 103:
            this.optionsGroup = ((System.Windows.Controls.GroupBox)(q));
            return;
            case 104:
            this.optionsStack = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 105:
            this.StatusLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 106:
            this.optionRowPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 107:
            this.OptionCheck1 = ((System.Windows.Controls.CheckBox)(q));
            this.OptionCheck1.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.OptionCheck1.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 108:
            this.optionGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 109:
            this.optionLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 110:
            this.OptionCheck2 = ((System.Windows.Controls.CheckBox)(q));
            this.OptionCheck2.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.OptionCheck2.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 111:
            this.displayOrderContainer = ((System.Windows.Controls.Grid)(q));
            return;
            case 112:
            this.DisplayOrderGrid = ((System.Windows.Controls.DataGrid)(q));
            return;
            case 113:
            this.MoveUpButton = ((System.Windows.Controls.Button)(q));
            this.MoveUpButton.Click += new System.Windows.RoutedEventHandler(this.OnMoveButtonClick);
            return;
            case 114:
            this.MoveDownButton = ((System.Windows.Controls.Button)(q));
            this.MoveDownButton.Click += new System.Windows.RoutedEventHandler(this.OnMoveButtonClick);
            return;
            case 115:
            this.ScheduleGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 116:
            this.ScheduleToggle = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.ScheduleToggle.Click += new System.Windows.RoutedEventHandler(this.OnGroupSelected);
            return;
            case 117:
            this.ScheduleToggle2 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.ScheduleToggle2.Click += new System.Windows.RoutedEventHandler(this.OnGroupSelected);
            return;
            case 118:
            this.ScheduleList = ((System.Windows.Controls.ListView)(q));
            this.ScheduleList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnTreeSelectionChanged);
            this.ScheduleList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 119:
            this.ScheduleEmptyText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 120:
            this.SummaryGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 121:
            this.SummaryToggle = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            return;
            case 122:
            this.CalibrationGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 123:
            this.CalibrationToggle = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            return;
            case 124:
            this.CalibrationList = ((System.Windows.Controls.ListView)(q));
            this.CalibrationList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnCalibrationListSelectionChanged);
            this.CalibrationList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 125:
            this.CalibrationEmptyText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 126:
            this.CalibrationPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 127:
            this.CalibrationAddButton = ((System.Windows.Controls.Button)(q));
            this.CalibrationAddButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 128:
            this.CalibrationEditButton = ((System.Windows.Controls.Button)(q));
            this.CalibrationEditButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 129:
            this.CalibrationCopyButton = ((System.Windows.Controls.Button)(q));
            this.CalibrationCopyButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 130:
            this.CalibrationRemoveButton = ((System.Windows.Controls.Button)(q));
            this.CalibrationRemoveButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 131:
            this.CalibrationRefreshButton = ((System.Windows.Controls.Button)(q));
            this.CalibrationRefreshButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 132:
            this.CalibrationImportButton = ((System.Windows.Controls.Button)(q));
            this.CalibrationImportButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
            return;
            case 133:
            this.AddressGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 134:
            this.AddressSlot1 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressSlot1.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 135:
            this.AddressSlot2 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressSlot2.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 136:
            this.AddressSlot3 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressSlot3.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 137:
            this.addressText4 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 138:
            this.AddressSlot4 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressSlot4.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 139:
            this.addressText5 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 140:
            this.AddressSlot5 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressSlot5.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 141:
            this.addressText6 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 142:
            this.AddressSlot6 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressSlot6.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 143:
            this.addressText7 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 144:
            this.AddressSlot7 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressSlot7.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 145:
            this.addressText8 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 146:
            this.AddressSlot8 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressSlot8.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 147:
            this.AddressExtraToggle = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.AddressExtraToggle.Click += new System.Windows.RoutedEventHandler(this.OnTargetSelected);
            return;
            case 148:
            this.QuantityList = ((System.Windows.Controls.ListView)(q));
            this.QuantityList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnQuantityListSelectionChanged);
            this.QuantityList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 149:
            this.EditorGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 150:
            this.ErrorTree = ((System.Windows.Controls.TreeView)(q));
            this.ErrorTree.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.OnTreeSelectionChanged);
            this.ErrorTree.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnErrorTreeRightButtonDown);
            this.ErrorTree.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnTreeMouseButton);
            this.ErrorTree.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnObjectTreeKeyDown);
            return;
            case 151:
            this.ObjectList = ((System.Windows.Controls.ListView)(q));
            this.ObjectList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnListSelectionChanged);
            this.ObjectList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            this.ObjectList.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnObjectTreeKeyDown);
            return;
            case 152:
            this.NameColumn = ((System.Windows.Controls.GridViewColumn)(q));
            return;
            case 153:
            this.viewModePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 154:
            this.ViewModeRadio1 = ((System.Windows.Controls.RadioButton)(q));
            this.ViewModeRadio1.Checked += new System.Windows.RoutedEventHandler(this.ApplyViewLayout);
            return;
            case 155:
            this.ViewModeRadio2 = ((System.Windows.Controls.RadioButton)(q));
            this.ViewModeRadio2.Checked += new System.Windows.RoutedEventHandler(this.ApplyViewLayout);
            return;
            case 156:
            this.ViewModeRadio3 = ((System.Windows.Controls.RadioButton)(q));
            this.ViewModeRadio3.Checked += new System.Windows.RoutedEventHandler(this.ApplyViewLayout);
            return;
            case 157:
            this.searchPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 158:
            this.searchImage = ((System.Windows.Controls.Image)(q));
            return;
            case 159:
            this.SearchTextBox = ((System.Windows.Controls.TextBox)(q));
            this.SearchTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnSearchTextChanged);
            this.SearchTextBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnObjectListKeyDown);
            return;
            case 160:
            this.ContentScroller = ((System.Windows.Controls.ScrollViewer)(q));
            return;
            case 161:
            this.StatusPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 162:
            this.DisableRadio = ((System.Windows.Controls.RadioButton)(q));
            this.DisableRadio.Checked += new System.Windows.RoutedEventHandler(this.OnCategoryChosen);
            return;
            case 163:
            this.EnableRadio = ((System.Windows.Controls.RadioButton)(q));
            this.EnableRadio.Checked += new System.Windows.RoutedEventHandler(this.OnCategoryChosen);
            return;
            case 164:
            this.NoSelectionLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 165:
            this.OutputGroup = ((System.Windows.Controls.GroupBox)(q));
            return;
            case 166:
            this.outputStack = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 167:
            this.DetailPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 168:
            this.ExpandToggle2 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.ExpandToggle2.Click += new System.Windows.RoutedEventHandler(this.OnModeRadioChecked);
            return;
            case 169:
            this.ModeToggle2 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.ModeToggle2.Click += new System.Windows.RoutedEventHandler(this.OnModeRadioChecked);
            return;
            case 170:
            this.ResultToggle = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.ResultToggle.Click += new System.Windows.RoutedEventHandler(this.OnModeRadioChecked);
            return;
            case 171:
            this.ModeToggle4 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.ModeToggle4.Click += new System.Windows.RoutedEventHandler(this.OnModeRadioChecked);
            return;
            case 172:
            this.ModeToggle5 = ((System.Windows.Controls.Primitives.ToggleButton)(q));
            this.ModeToggle5.Click += new System.Windows.RoutedEventHandler(this.OnModeRadioChecked);
            return;
            case 173:
            this.addressPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 174:
            this.addressLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 175:
            this.AddressCombo = ((System.Windows.Controls.ComboBox)(q));
            this.AddressCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.AddressCombo.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnNormModeClick);
            this.AddressCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 176:
            this.idPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 177:
            this.idLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 178:
            this.IdentifierTextBox = ((System.Windows.Controls.TextBox)(q));
            this.IdentifierTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 179:
            this.FirstPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 180:
            this.NameTextBox = ((System.Windows.Controls.TextBox)(q));
            this.NameTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 181:
            this.NameDefaultButton = ((System.Windows.Controls.Button)(q));
            this.NameDefaultButton.Click += new System.Windows.RoutedEventHandler(this.ClearFieldClick);
            return;
            case 182:
            this.SecondPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 183:
            this.DesignationTextBox = ((System.Windows.Controls.TextBox)(q));
            this.DesignationTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 184:
            this.DesignationDefaultButton = ((System.Windows.Controls.Button)(q));
            this.DesignationDefaultButton.Click += new System.Windows.RoutedEventHandler(this.ClearFieldClick);
            return;
            case 185:
            this.ThirdPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 186:
            this.sourceLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 187:
            this.SourceCombo = ((System.Windows.Controls.ComboBox)(q));
            this.SourceCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.SourceCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 188:
            this.ConversionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 189:
            this.conversionLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 190:
            this.ConversionCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ConversionCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConversionCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 191:
            this.OptionsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 192:
            this.TitleLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 193:
            this.InputCombo = ((System.Windows.Controls.ComboBox)(q));
            this.InputCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.InputCombo.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnNormModeClick);
            this.InputCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 194:
            this.InfoImage = ((System.Windows.Controls.Image)(q));
            return;
            case 195:
            this.valueConstantPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 196:
            this.valueConstantLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 197:
            this.ValueConstantTextBox = ((System.Windows.Controls.TextBox)(q));
            this.ValueConstantTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 198:
            this.valueConstantImage = ((System.Windows.Controls.Image)(q));
            return;
            case 199:
            this.ValuePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 200:
            this.UnitsTextBox = ((System.Windows.Controls.TextBox)(q));
            this.UnitsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 201:
            this.unitsText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 202:
            this.impulseTypePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 203:
            this.ImpulseTypeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ImpulseTypeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ImpulseTypeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 204:
            this.ImpulsePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 205:
            this.PrimaryTextBox = ((System.Windows.Controls.TextBox)(q));
            this.PrimaryTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 206:
            this.FirstValueCombo = ((System.Windows.Controls.ComboBox)(q));
            this.FirstValueCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.FirstValueCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 207:
            this.PrimaryLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 208:
            this.SecondaryTextBox = ((System.Windows.Controls.TextBox)(q));
            this.SecondaryTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 209:
            this.SecondValueCombo = ((System.Windows.Controls.ComboBox)(q));
            this.SecondValueCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.SecondValueCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 210:
            this.SecondaryLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 211:
            this.digitsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 212:
            this.DigitsTextBox = ((System.Windows.Controls.TextBox)(q));
            this.DigitsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 213:
            this.modePanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 214:
            this.ModeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ModeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ModeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 215:
            this.FilterPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 216:
            this.AuthModeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.AuthModeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.AuthModeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 217:
            this.DirectionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 218:
            this.DirectionTextBox = ((System.Windows.Controls.TextBox)(q));
            this.DirectionTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 219:
            this.ScalePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 220:
            this.ModeCombo2 = ((System.Windows.Controls.ComboBox)(q));
            this.ModeCombo2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ModeCombo2.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 221:
            this.DecimalsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 222:
            this.DecimalsCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DecimalsCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DecimalsCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 223:
            this.limitPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 224:
            this.LimitTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.LimitTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 225:
            this.limitLabel1 = ((System.Windows.Controls.Label)(q));
            return;
            case 226:
            this.limitPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 227:
            this.LimitTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.LimitTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 228:
            this.limitLabel2 = ((System.Windows.Controls.Label)(q));
            return;
            case 229:
            this.ExtraPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 230:
            this.ExtraTextBox = ((System.Windows.Controls.TextBox)(q));
            this.ExtraTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 231:
            this.extraLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 232:
            this.extraImage = ((System.Windows.Controls.Image)(q));
            return;
            case 233:
            this.DetailPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 234:
            this.EnableCheck = ((System.Windows.Controls.CheckBox)(q));
            this.EnableCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.EnableCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 235:
            this.StatusLabel2 = ((System.Windows.Controls.Label)(q));
            return;
            case 236:
            this.EncoderPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 237:
            this.EncoderCheckBox = ((System.Windows.Controls.CheckBox)(q));
            this.EncoderCheckBox.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.EncoderCheckBox.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 238:
            this.encoderLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 239:
            this.SingleButtonPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 240:
            this.SingleButtonCheck = ((System.Windows.Controls.CheckBox)(q));
            this.SingleButtonCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.SingleButtonCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 241:
            this.polynomialPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 242:
            this.PolynomialCombo = ((System.Windows.Controls.ComboBox)(q));
            this.PolynomialCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.PolynomialCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 243:
            this.agreementPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 244:
            this.AgreementText = ((System.Windows.Controls.TextBox)(q));
            return;
            case 245:
            this.ModePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 246:
            this.ModeCombo3 = ((System.Windows.Controls.ComboBox)(q));
            this.ModeCombo3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ModeCombo3.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 247:
            this.compositionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 248:
            this.CompositionCombo = ((System.Windows.Controls.ComboBox)(q));
            this.CompositionCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.CompositionCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 249:
            this.referencePanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 250:
            this.referenceLabel1 = ((System.Windows.Controls.Label)(q));
            return;
            case 251:
            this.ReferenceTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.ReferenceTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 252:
            this.referenceUnitLabel1 = ((System.Windows.Controls.Label)(q));
            return;
            case 253:
            this.combustionTemperaturePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 254:
            this.combustionTemperatureLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 255:
            this.CombustionTemperatureTextBox = ((System.Windows.Controls.TextBox)(q));
            this.CombustionTemperatureTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 256:
            this.combustionTemperatureUnitLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 257:
            this.referencePanel3 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 258:
            this.referenceLabel3 = ((System.Windows.Controls.Label)(q));
            return;
            case 259:
            this.ReferenceTextBox3 = ((System.Windows.Controls.TextBox)(q));
            this.ReferenceTextBox3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 260:
            this.PercentGroup = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 261:
            this.CalculateButton = ((System.Windows.Controls.Button)(q));
            this.CalculateButton.Click += new System.Windows.RoutedEventHandler(this.OnCalculateClick);
            return;
            case 262:
            this.CalculateButton2 = ((System.Windows.Controls.Button)(q));
            this.CalculateButton2.Click += new System.Windows.RoutedEventHandler(this.OnCalculateClick);
            return;
            case 263:
            this.CompositionSummary = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 264:
            this.HeaderRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 265:
            this.headerRowLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 266:
            this.HeaderRowTextBox = ((System.Windows.Controls.TextBox)(q));
            this.HeaderRowTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 267:
            this.MoistureRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 268:
            this.moistureLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 269:
            this.MoistureTextBox = ((System.Windows.Controls.TextBox)(q));
            this.MoistureTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 270:
            this.AshRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 271:
            this.ashLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 272:
            this.AshTextBox = ((System.Windows.Controls.TextBox)(q));
            this.AshTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 273:
            this.VolatileRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 274:
            this.volatileLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 275:
            this.VolatileTextBox = ((System.Windows.Controls.TextBox)(q));
            this.VolatileTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 276:
            this.CarbonRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 277:
            this.carbonLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 278:
            this.CarbonTextBox = ((System.Windows.Controls.TextBox)(q));
            this.CarbonTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 279:
            this.HydrogenRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 280:
            this.hydrogenLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 281:
            this.HydrogenTextBox = ((System.Windows.Controls.TextBox)(q));
            this.HydrogenTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 282:
            this.NitrogenRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 283:
            this.nitrogenLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 284:
            this.NitrogenTextBox = ((System.Windows.Controls.TextBox)(q));
            this.NitrogenTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 285:
            this.SulphurRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 286:
            this.sulphurLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 287:
            this.SulphurTextBox = ((System.Windows.Controls.TextBox)(q));
            this.SulphurTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 288:
            this.OxygenRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 289:
            this.oxygenLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 290:
            this.OxygenTextBox = ((System.Windows.Controls.TextBox)(q));
            this.OxygenTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 291:
            this.ChlorineRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 292:
            this.chlorineLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 293:
            this.ChlorineTextBox = ((System.Windows.Controls.TextBox)(q));
            this.ChlorineTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 294:
            this.WaterRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 295:
            this.waterLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 296:
            this.WaterTextBox = ((System.Windows.Controls.TextBox)(q));
            this.WaterTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 297:
            this.ValueRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 298:
            this.valueRowLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 299:
            this.ValueRowTextBox = ((System.Windows.Controls.TextBox)(q));
            this.ValueRowTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 300:
            this.FactorRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 301:
            this.factorLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 302:
            this.FactorTextBox = ((System.Windows.Controls.TextBox)(q));
            this.FactorTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 303:
            this.CorrectionRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 304:
            this.correctionRowLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 305:
            this.CorrectionRowTextBox = ((System.Windows.Controls.TextBox)(q));
            this.CorrectionRowTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 306:
            this.LimitRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 307:
            this.limitRowLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 308:
            this.LimitRowTextBox = ((System.Windows.Controls.TextBox)(q));
            this.LimitRowTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 309:
            this.TemperatureRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 310:
            this.temperatureLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 311:
            this.TemperatureTextBox = ((System.Windows.Controls.TextBox)(q));
            this.TemperatureTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 312:
            this.PressureRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 313:
            this.pressureLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 314:
            this.PressureTextBox = ((System.Windows.Controls.TextBox)(q));
            this.PressureTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 315:
            this.DensityRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 316:
            this.densityRowLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 317:
            this.DensityTextBox = ((System.Windows.Controls.TextBox)(q));
            this.DensityTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 318:
            this.RatioRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 319:
            this.ratioLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 320:
            this.RatioTextBox = ((System.Windows.Controls.TextBox)(q));
            this.RatioTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 321:
            this.OffsetRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 322:
            this.offsetRowLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 323:
            this.OffsetRowTextBox = ((System.Windows.Controls.TextBox)(q));
            this.OffsetRowTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 324:
            this.ScaleRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 325:
            this.scaleRowLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 326:
            this.ScaleRowTextBox = ((System.Windows.Controls.TextBox)(q));
            this.ScaleRowTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 327:
            this.HumidityRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 328:
            this.ReadButton = ((System.Windows.Controls.Button)(q));
            this.ReadButton.Click += new System.Windows.RoutedEventHandler(this.OnActionClick);
            return;
            case 329:
            this.ExportButton = ((System.Windows.Controls.Button)(q));
            this.ExportButton.Click += new System.Windows.RoutedEventHandler(this.OnActionClick);
            return;
            case 330:
            this.unitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 331:
            this.unitCombo = ((System.Windows.Controls.ComboBox)(q));
            this.unitCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.unitCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 332:
            this.rangePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 333:
            this.minRangeTextBox = ((System.Windows.Controls.TextBox)(q));
            this.minRangeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 334:
            this.maxRangeTextBox = ((System.Windows.Controls.TextBox)(q));
            this.maxRangeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 335:
            this.digitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 336:
            this.digitTextBox = ((System.Windows.Controls.TextBox)(q));
            return;
            case 337:
            this.offsetTextBox = ((System.Windows.Controls.TextBox)(q));
            return;
            case 338:
            this.absPressurePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 339:
            this.absPressureLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 340:
            this.absPressureCheck = ((System.Windows.Controls.CheckBox)(q));
            this.absPressureCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.absPressureCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 341:
            this.AnswerPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 342:
            this.AnswerTextBox = ((System.Windows.Controls.TextBox)(q));
            return;
            case 343:
            this.absRelPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 344:
            this.absRelTextBox = ((System.Windows.Controls.TextBox)(q));
            return;
            case 345:
            this.averageNoZeroPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 346:
            this.averageNoZeroCheck = ((System.Windows.Controls.CheckBox)(q));
            this.averageNoZeroCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.averageNoZeroCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 347:
            this.averageExtraPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 348:
            this.averageExtraCheck = ((System.Windows.Controls.CheckBox)(q));
            this.averageExtraCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.averageExtraCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 349:
            this.thresholdPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 350:
            this.ThresholdCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ThresholdCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ThresholdCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 351:
            this.serialNumberPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 352:
            this.serialNumberTextBox = ((System.Windows.Controls.TextBox)(q));
            return;
            case 353:
            this.SourceTypePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 354:
            this.SourceTypeComboBox = ((System.Windows.Controls.ComboBox)(q));
            this.SourceTypeComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.SourceTypeComboBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 355:
            this.optionPanelA = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 356:
            this.OptionCheckA = ((System.Windows.Controls.CheckBox)(q));
            this.OptionCheckA.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.OptionCheckA.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 357:
            this.optionPanelB = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 358:
            this.OptionCheckB = ((System.Windows.Controls.CheckBox)(q));
            this.OptionCheckB.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.OptionCheckB.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 359:
            this.optionPanelC = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 360:
            this.OptionCheckC = ((System.Windows.Controls.CheckBox)(q));
            this.OptionCheckC.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.OptionCheckC.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 361:
            this.infoPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 362:
            this.infoText1 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 363:
            this.infoText2 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 364:
            this.valuePanelA = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 365:
            this.ValueTextBoxA = ((System.Windows.Controls.TextBox)(q));
            this.ValueTextBoxA.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 366:
            this.valueUnitLabelA = ((System.Windows.Controls.Label)(q));
            return;
            case 367:
            this.valuePanelB = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 368:
            this.ValueTextBoxB = ((System.Windows.Controls.TextBox)(q));
            this.ValueTextBoxB.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 369:
            this.valueUnitLabelB = ((System.Windows.Controls.Label)(q));
            return;
            case 370:
            this.ResidueRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 371:
            this.LowerRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 372:
            this.hutnotaLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 373:
            this.HutnotaTextBox = ((System.Windows.Controls.TextBox)(q));
            this.HutnotaTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 374:
            this.DensityConversionButton = ((System.Windows.Controls.Button)(q));
            this.DensityConversionButton.Click += new System.Windows.RoutedEventHandler(this.OnDensityConversionClick);
            return;
            case 375:
            this.UpperRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 376:
            this.densityLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 377:
            this.DensityCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DensityCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DensityCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 378:
            this.MidRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 379:
            this.TailRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 380:
            this.calorificLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 381:
            this.CalorificTextBox = ((System.Windows.Controls.TextBox)(q));
            this.CalorificTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 382:
            this.calorificUnitLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 383:
            this.FlueTemperatureButton = ((System.Windows.Controls.Button)(q));
            this.FlueTemperatureButton.Click += new System.Windows.RoutedEventHandler(this.OnEditFlueTemperatureClicked);
            return;
            case 384:
            this.BaseRow = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 385:
            this.calorificConditionLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 386:
            this.CalorificConditionBox = ((System.Windows.Controls.ComboBox)(q));
            this.CalorificConditionBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.CalorificConditionBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            this.CalorificConditionBox.DropDownOpened += new System.EventHandler(this.OnCalorificConditionDropDownOpened);
            return;
            case 387:
            this.correctionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 388:
            this.correctionText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 389:
            this.correctionLabel1 = ((System.Windows.Controls.Label)(q));
            return;
            case 390:
            this.CorrectionTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.CorrectionTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 391:
            this.correctionLabel2 = ((System.Windows.Controls.Label)(q));
            return;
            case 392:
            this.CorrectionTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.CorrectionTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 393:
            this.barometricPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 394:
            this.barometricRefCheck = ((System.Windows.Controls.CheckBox)(q));
            this.barometricRefCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.barometricRefCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 395:
            this.constantPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 396:
            this.pressureSourceCombo = ((System.Windows.Controls.ComboBox)(q));
            this.pressureSourceCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.pressureSourceCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 397:
            this.replacementPressureTextBox = ((System.Windows.Controls.TextBox)(q));
            this.replacementPressureTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 398:
            this.replacementPressureLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 399:
            this.infoImage = ((System.Windows.Controls.Image)(q));
            return;
            case 400:
            this.temperatureSourceCombo = ((System.Windows.Controls.ComboBox)(q));
            this.temperatureSourceCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.temperatureSourceCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 401:
            this.replacementTemperatureTextBox = ((System.Windows.Controls.TextBox)(q));
            this.replacementTemperatureTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 402:
            this.replacementTemperatureLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 403:
            this.ChannelCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ChannelCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ChannelCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 404:
            this.replacementCompressibilityTextBox = ((System.Windows.Controls.TextBox)(q));
            this.replacementCompressibilityTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 405:
            this.calcPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 406:
            this.PeriodCombo = ((System.Windows.Controls.ComboBox)(q));
            this.PeriodCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.PeriodCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 407:
            this.polynomialCountTextBox = ((System.Windows.Controls.TextBox)(q));
            return;
            case 408:
            this.resultPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 409:
            this.ResultLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 410:
            this.coefficientPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 411:
            this.coefficientLabelA = ((System.Windows.Controls.Label)(q));
            return;
            case 412:
            this.CoefficientTextBoxA = ((System.Windows.Controls.TextBox)(q));
            return;
            case 413:
            this.coefficientLabelB = ((System.Windows.Controls.Label)(q));
            return;
            case 414:
            this.CoefficientTextBoxB = ((System.Windows.Controls.TextBox)(q));
            return;
            case 415:
            this.coefficientLabelC = ((System.Windows.Controls.Label)(q));
            return;
            case 416:
            this.CoefficientTextBoxC = ((System.Windows.Controls.TextBox)(q));
            return;
            case 417:
            this.activePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 418:
            this.ActiveCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ActiveCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ActiveCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 419:
            this.ValuePanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 420:
            this.TextProLog0TextBox = ((System.Windows.Controls.TextBox)(q));
            this.TextProLog0TextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 421:
            this.TextProLog0DefaultButton = ((System.Windows.Controls.Button)(q));
            this.TextProLog0DefaultButton.Click += new System.Windows.RoutedEventHandler(this.ClearFieldClick);
            return;
            case 422:
            this.TimePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 423:
            this.TextProLog1TextBox = ((System.Windows.Controls.TextBox)(q));
            this.TextProLog1TextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 424:
            this.TextProLog1DefaultButton = ((System.Windows.Controls.Button)(q));
            this.TextProLog1DefaultButton.Click += new System.Windows.RoutedEventHandler(this.ClearFieldClick);
            return;
            case 425:
            this.durationPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 426:
            this.DurationText = ((System.Windows.Controls.TextBox)(q));
            this.DurationText.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 427:
            this.durationUnitLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 428:
            this.shortPulsePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 429:
            this.shortPulseCheck = ((System.Windows.Controls.CheckBox)(q));
            this.shortPulseCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.shortPulseCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 430:
            this.activeTimePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 431:
            this.activeTimeLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 432:
            this.activeTimeTextBox = ((System.Windows.Controls.TextBox)(q));
            this.activeTimeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 433:
            this.noReleaseTimePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 434:
            this.noReleaseTimeCheck = ((System.Windows.Controls.CheckBox)(q));
            this.noReleaseTimeCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.noReleaseTimeCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 435:
            this.releaseTimePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 436:
            this.releaseTimeTextBox = ((System.Windows.Controls.TextBox)(q));
            this.releaseTimeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 437:
            this.periodBackupPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 438:
            this.PeriodBackupCombo = ((System.Windows.Controls.ComboBox)(q));
            this.PeriodBackupCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.PeriodBackupCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 439:
            this.keyPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 440:
            this.keyRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 441:
            this.KeyButton = ((System.Windows.Controls.Button)(q));
            return;
            case 442:
            this.keyText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 443:
            this.KeyTextBox = ((System.Windows.Controls.TextBox)(q));
            this.KeyTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 444:
            this.KeyValueTextBox = ((System.Windows.Controls.TextBox)(q));
            return;
            case 445:
            this.copyKeyImage = ((System.Windows.Controls.Image)(q));
            this.copyKeyImage.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.CopyOnClick);
            return;
            case 446:
            this.keyStateImage = ((System.Windows.Controls.Image)(q));
            return;
            case 447:
            this.SystemNamePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 448:
            this.systemNameLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 449:
            this.SystemNameBox = ((System.Windows.Controls.TextBox)(q));
            return;
            case 450:
            this.TitleA = ((System.Windows.Controls.Label)(q));
            return;
            case 451:
            this.FirmwareA = ((System.Windows.Controls.TextBox)(q));
            return;
            case 452:
            this.CrcA = ((System.Windows.Controls.TextBox)(q));
            return;
            case 453:
            this.TitleL = ((System.Windows.Controls.Label)(q));
            return;
            case 454:
            this.FirmwareL = ((System.Windows.Controls.TextBox)(q));
            return;
            case 455:
            this.CrcL = ((System.Windows.Controls.TextBox)(q));
            return;
            case 456:
            this.firmwareMPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 457:
            this.TitleM = ((System.Windows.Controls.Label)(q));
            return;
            case 458:
            this.FirmwareM = ((System.Windows.Controls.TextBox)(q));
            return;
            case 459:
            this.CrcM = ((System.Windows.Controls.TextBox)(q));
            return;
            case 460:
            this.regionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 461:
            this.RegionCombo = ((System.Windows.Controls.ComboBox)(q));
            this.RegionCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.RegionCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 462:
            this.languagePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 463:
            this.LanguageCombo = ((System.Windows.Controls.ComboBox)(q));
            this.LanguageCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.LanguageCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 464:
            this.inputTypePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 465:
            this.InputTypeTextBox = ((System.Windows.Controls.TextBox)(q));
            this.InputTypeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 466:
            this.flowTypePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 467:
            this.FlowTypeTextBox = ((System.Windows.Controls.TextBox)(q));
            this.FlowTypeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 468:
            this.flowTypeText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 469:
            this.noteRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 470:
            this.noteText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 471:
            this.unitsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 472:
            this.pressureUnitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 473:
            this.PressureUnitComboBox = ((System.Windows.Controls.ComboBox)(q));
            this.PressureUnitComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.PressureUnitComboBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 474:
            this.temperatureUnitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 475:
            this.TemperatureUnitComboBox = ((System.Windows.Controls.ComboBox)(q));
            this.TemperatureUnitComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.TemperatureUnitComboBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 476:
            this.combustionHeatUnitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 477:
            this.CombustionHeatUnitComboBox = ((System.Windows.Controls.ComboBox)(q));
            this.CombustionHeatUnitComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.CombustionHeatUnitComboBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 478:
            this.boilerWaterUnitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 479:
            this.BoilerWaterUnitComboBox = ((System.Windows.Controls.ComboBox)(q));
            this.BoilerWaterUnitComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.BoilerWaterUnitComboBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 480:
            this.energyUnitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 481:
            this.EnergyUnitComboBox = ((System.Windows.Controls.ComboBox)(q));
            this.EnergyUnitComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.EnergyUnitComboBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 482:
            this.dstPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 483:
            this.dstText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 484:
            this.DstCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DstCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DstCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 485:
            this.TimeZoneTextBox = ((System.Windows.Controls.TextBox)(q));
            this.TimeZoneTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 486:
            this.dateFormatPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 487:
            this.DateFormatCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DateFormatCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DateFormatCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 488:
            this.HourCombo = ((System.Windows.Controls.ComboBox)(q));
            this.HourCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.HourCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 489:
            this.hourInfoImage = ((System.Windows.Controls.Image)(q));
            return;
            case 490:
            this.syncLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 491:
            this.SyncCheck = ((System.Windows.Controls.CheckBox)(q));
            this.SyncCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.SyncCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 492:
            this.syncPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 493:
            this.detailsCheckPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 494:
            this.DetailsCheck = ((System.Windows.Controls.CheckBox)(q));
            this.DetailsCheck.Checked += new System.Windows.RoutedEventHandler(this.OnDetailsChecked);
            this.DetailsCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnDetailsChecked);
            return;
            case 495:
            this.DetailsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 496:
            this.ConstantACombo = ((System.Windows.Controls.ComboBox)(q));
            this.ConstantACombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConstantACombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 497:
            this.ConstantBCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ConstantBCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConstantBCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 498:
            this.BillingPeriodCombo = ((System.Windows.Controls.ComboBox)(q));
            this.BillingPeriodCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.BillingPeriodCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 499:
            this.MinuteCombo = ((System.Windows.Controls.ComboBox)(q));
            this.MinuteCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.MinuteCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 500:
            this.DayCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DayCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DayCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 501:
            this.ConstantCCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ConstantCCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConstantCCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 502:
            this.ConstantDCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ConstantDCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConstantDCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 503:
            this.YearCombo = ((System.Windows.Controls.ComboBox)(q));
            this.YearCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.YearCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 504:
            this.DateTimeTypeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DateTimeTypeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DateTimeTypeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 505:
            this.DateOptionCheck1 = ((System.Windows.Controls.CheckBox)(q));
            this.DateOptionCheck1.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.DateOptionCheck1.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 506:
            this.DateOptionCheck2 = ((System.Windows.Controls.CheckBox)(q));
            this.DateOptionCheck2.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.DateOptionCheck2.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 507:
            this.counterTypePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 508:
            this.CounterTypeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.CounterTypeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.CounterTypeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 509:
            this.encoderPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 510:
            this.SecondsCombo = ((System.Windows.Controls.ComboBox)(q));
            this.SecondsCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.SecondsCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 511:
            this.wiegandPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 512:
            this.NeverPeriodCombo = ((System.Windows.Controls.ComboBox)(q));
            this.NeverPeriodCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.NeverPeriodCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 513:
            this.namurPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 514:
            this.SwitchMeaningCombo = ((System.Windows.Controls.ComboBox)(q));
            this.SwitchMeaningCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.SwitchMeaningCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 515:
            this.inputOptionPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 516:
            this.InputOptionCheck1 = ((System.Windows.Controls.CheckBox)(q));
            this.InputOptionCheck1.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.InputOptionCheck1.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 517:
            this.inputOptionImage1 = ((System.Windows.Controls.Image)(q));
            return;
            case 518:
            this.inputOptionPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 519:
            this.InputOptionCheck2 = ((System.Windows.Controls.CheckBox)(q));
            this.InputOptionCheck2.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.InputOptionCheck2.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 520:
            this.inputOptionImage2 = ((System.Windows.Controls.Image)(q));
            return;
            case 521:
            this.inputOptionPanel3 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 522:
            this.InputOptionCheck3 = ((System.Windows.Controls.CheckBox)(q));
            this.InputOptionCheck3.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.InputOptionCheck3.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 523:
            this.inputOptionImage3 = ((System.Windows.Controls.Image)(q));
            return;
            case 524:
            this.inputOptionPanel4 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 525:
            this.InputOptionCheck4 = ((System.Windows.Controls.CheckBox)(q));
            this.InputOptionCheck4.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.InputOptionCheck4.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 526:
            this.infoTextA = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 527:
            this.infoTextB = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 528:
            this.infoPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 529:
            this.infoTextC = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 530:
            this.infoTextD = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 531:
            this.infoTextE = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 532:
            this.copyInfoImage = ((System.Windows.Controls.Image)(q));
            this.copyInfoImage.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.CopyOnClick);
            return;
            case 533:
            this.infoImage2 = ((System.Windows.Controls.Image)(q));
            return;
            case 534:
            this.detailText1 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 535:
            this.detailText2 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 536:
            this.detailText3 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 537:
            this.detailText4 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 538:
            this.detailText5 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 539:
            this.detailText6 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 540:
            this.detailText7 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 541:
            this.detailText8 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 542:
            this.detailText9 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 543:
            this.detailText10 = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 544:
            this.invertedPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 545:
            this.InvertedCheck = ((System.Windows.Controls.CheckBox)(q));
            this.InvertedCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.InvertedCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 546:
            this.OutputPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 547:
            this.ArchiveCheck = ((System.Windows.Controls.CheckBox)(q));
            this.ArchiveCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.ArchiveCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 548:
            this.primaryPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 549:
            this.PrimaryCombo = ((System.Windows.Controls.ComboBox)(q));
            this.PrimaryCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.PrimaryCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 550:
            this.ModePanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 551:
            this.ModeCombo4 = ((System.Windows.Controls.ComboBox)(q));
            this.ModeCombo4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ModeCombo4.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 552:
            this.SecondaryPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 553:
            this.ModemTypeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ModemTypeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ModemTypeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 554:
            this.valueTextPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 555:
            this.ValueText = ((System.Windows.Controls.TextBox)(q));
            this.ValueText.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 556:
            this.timeTextPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 557:
            this.TimeText = ((System.Windows.Controls.TextBox)(q));
            this.TimeText.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 558:
            this.outputPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 559:
            this.OutputLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 560:
            this.NameCombo = ((System.Windows.Controls.ComboBox)(q));
            this.NameCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.NameCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 561:
            this.firstValuePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 562:
            this.firstValueTextBox = ((System.Windows.Controls.TextBox)(q));
            this.firstValueTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 563:
            this.secondValuePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 564:
            this.secondValueTextBox = ((System.Windows.Controls.TextBox)(q));
            this.secondValueTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 565:
            this.DescriptionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 566:
            this.DescriptionLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 567:
            this.protocolSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 568:
            this.protocolModePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 569:
            this.ProtocolModeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ProtocolModeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ProtocolModeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 570:
            this.protocolPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 571:
            this.ProtocolCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ProtocolCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ProtocolCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 572:
            this.protocolOptionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 573:
            this.ProtocolOptionCheck = ((System.Windows.Controls.CheckBox)(q));
            this.ProtocolOptionCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.ProtocolOptionCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 574:
            this.modemBitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 575:
            this.ModemBitComboBox = ((System.Windows.Controls.ComboBox)(q));
            this.ModemBitComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ModemBitComboBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            this.ModemBitComboBox.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnNormModeClick);
            return;
            case 576:
            this.modemOptionPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 577:
            this.ModemOptionCheck1 = ((System.Windows.Controls.CheckBox)(q));
            this.ModemOptionCheck1.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.ModemOptionCheck1.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 578:
            this.modemOptionPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 579:
            this.ModemOptionCheck2 = ((System.Windows.Controls.CheckBox)(q));
            this.ModemOptionCheck2.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.ModemOptionCheck2.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 580:
            this.restrictionPanel = ((System.Windows.Controls.WrapPanel)(q));
            return;
            case 581:
            this.restrictionLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 582:
            this.ReadButton2 = ((System.Windows.Controls.Button)(q));
            this.ReadButton2.Click += new System.Windows.RoutedEventHandler(this.OnApplyMatchingItemClicked);
            return;
            case 583:
            this.meterSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 584:
            this.meterTypePanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 585:
            this.MeterTypeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.MeterTypeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.MeterTypeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 586:
            this.meterTypeImage = ((System.Windows.Controls.Image)(q));
            return;
            case 587:
            this.specialInitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 588:
            this.SpecialInitCheck = ((System.Windows.Controls.CheckBox)(q));
            this.SpecialInitCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.SpecialInitCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 589:
            this.specialInitImage = ((System.Windows.Controls.Image)(q));
            return;
            case 590:
            this.meterNamePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 591:
            this.NameTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.NameTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 592:
            this.meterNameImage = ((System.Windows.Controls.Image)(q));
            return;
            case 593:
            this.SpecialInitButton = ((System.Windows.Controls.Button)(q));
            this.SpecialInitButton.Click += new System.Windows.RoutedEventHandler(this.OnSpecialInitChanged);
            return;
            case 594:
            this.meterOptionPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 595:
            this.MeterOptionCheck1 = ((System.Windows.Controls.CheckBox)(q));
            this.MeterOptionCheck1.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MeterOptionCheck1.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 596:
            this.meterOptionPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 597:
            this.MeterOptionCheck2 = ((System.Windows.Controls.CheckBox)(q));
            this.MeterOptionCheck2.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MeterOptionCheck2.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 598:
            this.addressRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 599:
            this.AddressTextBox = ((System.Windows.Controls.TextBox)(q));
            this.AddressTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 600:
            this.portRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 601:
            this.PortTextBox = ((System.Windows.Controls.TextBox)(q));
            this.PortTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 602:
            this.secureRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 603:
            this.secureLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 604:
            this.SecureCheck = ((System.Windows.Controls.CheckBox)(q));
            this.SecureCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.SecureCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 605:
            this.userRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 606:
            this.userLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 607:
            this.UserTextBox = ((System.Windows.Controls.TextBox)(q));
            this.UserTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 608:
            this.pinRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 609:
            this.PinBox = ((System.Windows.Controls.PasswordBox)(q));
            this.PinBox.PasswordChanged += new System.Windows.RoutedEventHandler(this.OnPasswordChanged);
            return;
            case 610:
            this.PinTextBox = ((System.Windows.Controls.TextBox)(q));
            this.PinTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 611:
            this.descriptionRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 612:
            this.DescriptionTextBox = ((System.Windows.Controls.TextBox)(q));
            this.DescriptionTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 613:
            this.passwordRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 614:
            this.PasswordBox = ((System.Windows.Controls.PasswordBox)(q));
            this.PasswordBox.PasswordChanged += new System.Windows.RoutedEventHandler(this.OnPasswordChanged);
            return;
            case 615:
            this.IdTextBox = ((System.Windows.Controls.TextBox)(q));
            this.IdTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 616:
            this.itemButtonsWrap = ((System.Windows.Controls.WrapPanel)(q));
            return;
            case 617:
            this.addItemPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 618:
            this.AddItemButton = ((System.Windows.Controls.Button)(q));
            this.AddItemButton.Click += new System.Windows.RoutedEventHandler(this.OnAddDeleteClick);
            return;
            case 619:
            this.deleteItemPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 620:
            this.DeleteItemButton = ((System.Windows.Controls.Button)(q));
            this.DeleteItemButton.Click += new System.Windows.RoutedEventHandler(this.OnAddDeleteClick);
            return;
            case 621:
            this.networkSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 622:
            this.networkPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 623:
            this.networkRowPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 624:
            this.NetworkTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.NetworkTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 625:
            this.networkRowPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 626:
            this.NetworkTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.NetworkTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 627:
            this.networkRowPanel3 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 628:
            this.NetworkTextBox3 = ((System.Windows.Controls.TextBox)(q));
            this.NetworkTextBox3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 629:
            this.networkRowPanel4 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 630:
            this.NetworkTextBox4 = ((System.Windows.Controls.TextBox)(q));
            this.NetworkTextBox4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 631:
            this.logPeriodPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 632:
            this.LogPeriodCombo = ((System.Windows.Controls.ComboBox)(q));
            this.LogPeriodCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.LogPeriodCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 633:
            this.logPeriodLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 634:
            this.LogPeriodTextBox = ((System.Windows.Controls.TextBox)(q));
            this.LogPeriodTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 635:
            this.logOptionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 636:
            this.LogOptionCheck = ((System.Windows.Controls.CheckBox)(q));
            this.LogOptionCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.LogOptionCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 637:
            this.LogOptionTextBox = ((System.Windows.Controls.TextBox)(q));
            this.LogOptionTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 638:
            this.logOptionLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 639:
            this.LogOptionTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.LogOptionTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 640:
            this.logLimitPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 641:
            this.LogLimitTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.LogLimitTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 642:
            this.LogLimitTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.LogLimitTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 643:
            this.connectionSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 644:
            this.connectionPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 645:
            this.ConnectionCombo1 = ((System.Windows.Controls.ComboBox)(q));
            this.ConnectionCombo1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConnectionCombo1.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 646:
            this.connectionPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 647:
            this.ConnectionCombo2 = ((System.Windows.Controls.ComboBox)(q));
            this.ConnectionCombo2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConnectionCombo2.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 648:
            this.authenticationPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 649:
            this.AuthenticationCombo = ((System.Windows.Controls.ComboBox)(q));
            this.AuthenticationCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.AuthenticationCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 650:
            this.connectionTextPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 651:
            this.ConnectionTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.ConnectionTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 652:
            this.connectionCheckPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 653:
            this.ConnectionCheck = ((System.Windows.Controls.CheckBox)(q));
            this.ConnectionCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.ConnectionCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 654:
            this.connectionTextPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 655:
            this.ConnectionTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.ConnectionTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 656:
            this.connectionTextPanel3 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 657:
            this.ConnectionTextBox3 = ((System.Windows.Controls.TextBox)(q));
            this.ConnectionTextBox3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 658:
            this.connectionTextPanel4 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 659:
            this.ConnectionTextBox4 = ((System.Windows.Controls.TextBox)(q));
            this.ConnectionTextBox4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 660:
            this.calculatedPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 661:
            this.CalculatedCheck = ((System.Windows.Controls.CheckBox)(q));
            this.CalculatedCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.CalculatedCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 662:
            this.expressionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 663:
            this.ExpressionText = ((System.Windows.Controls.TextBox)(q));
            this.ExpressionText.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 664:
            this.ExpressionImage = ((System.Windows.Controls.Image)(q));
            return;
            case 665:
            this.expressionWrap = ((System.Windows.Controls.WrapPanel)(q));
            return;
            case 666:
            this.expressionHint = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 667:
            this.windowTypePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 668:
            this.WindowTypeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.WindowTypeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.WindowTypeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 669:
            this.callMapPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 670:
            this.CallMapCombo = ((System.Windows.Controls.ComboBox)(q));
            this.CallMapCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.CallMapCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 671:
            this.unitComboPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 672:
            this.UnitCombo = ((System.Windows.Controls.ComboBox)(q));
            this.UnitCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.UnitCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 673:
            this.sectionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 674:
            this.SectionZeroRadioButton = ((System.Windows.Controls.RadioButton)(q));
            this.SectionZeroRadioButton.Checked += new System.Windows.RoutedEventHandler(this.OnSectionRadioChanged);
            return;
            case 675:
            this.SectionTwoRadioButton = ((System.Windows.Controls.RadioButton)(q));
            this.SectionTwoRadioButton.Checked += new System.Windows.RoutedEventHandler(this.OnSectionRadioChanged);
            return;
            case 676:
            this.SectionOneRadioButton = ((System.Windows.Controls.RadioButton)(q));
            this.SectionOneRadioButton.Checked += new System.Windows.RoutedEventHandler(this.OnSectionRadioChanged);
            return;
            case 677:
            this.phasePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 678:
            this.PhaseCombo = ((System.Windows.Controls.ComboBox)(q));
            this.PhaseCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.PhaseCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 679:
            this.portPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 680:
            this.PortComboA = ((System.Windows.Controls.ComboBox)(q));
            this.PortComboA.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnPeriodSelectionChanged);
            this.PortComboA.DropDownClosed += new System.EventHandler(this.HighlightChangedPorts);
            this.PortComboA.DropDownOpened += new System.EventHandler(this.SavePortSelections);
            this.PortComboA.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 681:
            this.PortComboB = ((System.Windows.Controls.ComboBox)(q));
            this.PortComboB.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnPeriodSelectionChanged);
            this.PortComboB.DropDownClosed += new System.EventHandler(this.HighlightChangedPorts);
            this.PortComboB.DropDownOpened += new System.EventHandler(this.SavePortSelections);
            this.PortComboB.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 682:
            this.portTextA = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 683:
            this.portPanelB = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 684:
            this.portTextB = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 685:
            this.portPanelC = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 686:
            this.portLabelC = ((System.Windows.Controls.Label)(q));
            return;
            case 687:
            this.PortComboC = ((System.Windows.Controls.ComboBox)(q));
            this.PortComboC.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnPeriodSelectionChanged);
            this.PortComboC.DropDownClosed += new System.EventHandler(this.HighlightChangedPorts);
            this.PortComboC.DropDownOpened += new System.EventHandler(this.SavePortSelections);
            this.PortComboC.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 688:
            this.portPanelD = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 689:
            this.portLabelD = ((System.Windows.Controls.Label)(q));
            return;
            case 690:
            this.PortComboD = ((System.Windows.Controls.ComboBox)(q));
            this.PortComboD.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnPeriodSelectionChanged);
            this.PortComboD.DropDownClosed += new System.EventHandler(this.HighlightChangedPorts);
            this.PortComboD.DropDownOpened += new System.EventHandler(this.SavePortSelections);
            this.PortComboD.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 691:
            this.portOptionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 692:
            this.PortOptionCheck = ((System.Windows.Controls.CheckBox)(q));
            this.PortOptionCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.PortOptionCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 693:
            this.statusRadioPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 694:
            this.statusOkRadio = ((System.Windows.Controls.RadioButton)(q));
            this.statusOkRadio.Checked += new System.Windows.RoutedEventHandler(this.OnRadioFocused);
            return;
            case 695:
            this.statusWarningRadio = ((System.Windows.Controls.RadioButton)(q));
            this.statusWarningRadio.Checked += new System.Windows.RoutedEventHandler(this.OnRadioFocused);
            return;
            case 696:
            this.statusErrorRadio = ((System.Windows.Controls.RadioButton)(q));
            this.statusErrorRadio.Checked += new System.Windows.RoutedEventHandler(this.OnRadioFocused);
            return;
            case 697:
            this.errorList = ((System.Windows.Controls.ListView)(q));
            this.errorList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 698:
            this.warningList = ((System.Windows.Controls.ListView)(q));
            this.warningList.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.OnColumnHeaderClick));
            return;
            case 699:
            this.nameSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 700:
            this.nameSectionLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 701:
            this.NameSectionTextBox = ((System.Windows.Controls.TextBox)(q));
            this.NameSectionTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 702:
            this.namePanelA = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 703:
            this.NameTextBoxA = ((System.Windows.Controls.TextBox)(q));
            this.NameTextBoxA.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 704:
            this.namePanelB = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 705:
            this.NameTextBoxB = ((System.Windows.Controls.TextBox)(q));
            this.NameTextBoxB.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 706:
            this.namePanelC = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 707:
            this.NameTextBox3 = ((System.Windows.Controls.TextBox)(q));
            this.NameTextBox3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 708:
            this.namePanelD = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 709:
            this.NameTextBoxD = ((System.Windows.Controls.TextBox)(q));
            this.NameTextBoxD.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 710:
            this.modelPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 711:
            this.ModelCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ModelCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ModelCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 712:
            this.modelOptionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 713:
            this.ModelOptionCheck = ((System.Windows.Controls.CheckBox)(q));
            this.ModelOptionCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.ModelOptionCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 714:
            this.modelInfoPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 715:
            this.modelInfoLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 716:
            this.rangeSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 717:
            this.rangeLabelA = ((System.Windows.Controls.Label)(q));
            return;
            case 718:
            this.RangeTextBoxA = ((System.Windows.Controls.TextBox)(q));
            this.RangeTextBoxA.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 719:
            this.rangeLabelB = ((System.Windows.Controls.Label)(q));
            return;
            case 720:
            this.RangeTextBoxB = ((System.Windows.Controls.TextBox)(q));
            this.RangeTextBoxB.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 721:
            this.rangeLabelC = ((System.Windows.Controls.Label)(q));
            return;
            case 722:
            this.RangeTextBoxC = ((System.Windows.Controls.TextBox)(q));
            this.RangeTextBoxC.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 723:
            this.RangeTextBoxD = ((System.Windows.Controls.TextBox)(q));
            this.RangeTextBoxD.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 724:
            this.RangeCheck = ((System.Windows.Controls.CheckBox)(q));
            this.RangeCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.RangeCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 725:
            this.constantsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 726:
            this.ConstantECombo = ((System.Windows.Controls.ComboBox)(q));
            this.ConstantECombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConstantECombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 727:
            this.ConstantFCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ConstantFCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConstantFCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 728:
            this.ConstantGCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ConstantGCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ConstantGCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 729:
            this.flagsSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 730:
            this.flagPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 731:
            this.FlagCheck1 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck1.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck1.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 732:
            this.flagPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 733:
            this.FlagCheck2 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck2.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck2.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 734:
            this.flagPanel3 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 735:
            this.FlagCheck3 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck3.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck3.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 736:
            this.flagPanel4 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 737:
            this.FlagCheck4 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck4.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck4.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 738:
            this.flagPanel5 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 739:
            this.FlagCheck5 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck5.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck5.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 740:
            this.flagPanel6 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 741:
            this.FlagCheck6 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck6.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck6.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 742:
            this.flagPanel7 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 743:
            this.FlagCheck7 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck7.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck7.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 744:
            this.flagPanel8 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 745:
            this.FlagCheck8 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck8.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck8.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 746:
            this.flagPanel9 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 747:
            this.FlagCheck9 = ((System.Windows.Controls.CheckBox)(q));
            this.FlagCheck9.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.FlagCheck9.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 748:
            this.FlagsReadButton = ((System.Windows.Controls.Button)(q));
            this.FlagsReadButton.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 749:
            this.regionCodePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 750:
            this.RegionCodeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.RegionCodeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.RegionCodeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 751:
            this.regionTextPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 752:
            this.RegionTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.RegionTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 753:
            this.regionTextPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 754:
            this.RegionTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.RegionTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 755:
            this.regionTextPanel3 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 756:
            this.RegionTextBox3 = ((System.Windows.Controls.TextBox)(q));
            this.RegionTextBox3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 757:
            this.dsfgSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 758:
            this.dsfgPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 759:
            this.dsfgRowPanel1 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 760:
            this.DsfgTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 761:
            this.DsfgTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 762:
            this.dsfgRowPanel2 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 763:
            this.DsfgTextBox3 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 764:
            this.DsfgTextBox4 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 765:
            this.dsfgRowPanel3 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 766:
            this.DsfgTextBox5 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox5.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 767:
            this.DsfgTextBox6 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox6.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 768:
            this.dsfgRowPanel4 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 769:
            this.DsfgTextBox7 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox7.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 770:
            this.DsfgTextBox8 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox8.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 771:
            this.dsfgRowPanel5 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 772:
            this.DsfgTextBox9 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox9.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 773:
            this.dsfgRowPanel6 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 774:
            this.DsfgTextBox10 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox10.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 775:
            this.dsfgRowPanel7 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 776:
            this.DsfgTextBox11 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox11.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 777:
            this.dsfgRowPanel8 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 778:
            this.DsfgTextBox12 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox12.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 779:
            this.dsfgRowPanel9 = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 780:
            this.DsfgTextBox13 = ((System.Windows.Controls.TextBox)(q));
            this.DsfgTextBox13.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 781:
            this.dsfgModePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 782:
            this.DsfgModeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DsfgModeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DsfgModeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 783:
            this.dsfgSignaturePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 784:
            this.DsfgSignatureCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DsfgSignatureCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DsfgSignatureCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 785:
            this.DsfgDialogButton = ((System.Windows.Controls.Button)(q));
            this.DsfgDialogButton.Click += new System.Windows.RoutedEventHandler(this.OnOpenDialogClick);
            return;
            case 786:
            this.dsfgKeyPanelA = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 787:
            this.DsfgKeyTextBoxA = ((System.Windows.Controls.TextBox)(q));
            this.DsfgKeyTextBoxA.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 788:
            this.dsfgKeyPanelB = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 789:
            this.DsfgKeyTextBoxB = ((System.Windows.Controls.TextBox)(q));
            this.DsfgKeyTextBoxB.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 790:
            this.channelSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 791:
            this.channelRadioPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 792:
            this.channel0Radio = ((System.Windows.Controls.RadioButton)(q));
            this.channel0Radio.Checked += new System.Windows.RoutedEventHandler(this.OnReadChannelChanged);
            return;
            case 793:
            this.channel1Radio = ((System.Windows.Controls.RadioButton)(q));
            this.channel1Radio.Checked += new System.Windows.RoutedEventHandler(this.OnReadChannelChanged);
            return;
            case 794:
            this.channel2Radio = ((System.Windows.Controls.RadioButton)(q));
            this.channel2Radio.Checked += new System.Windows.RoutedEventHandler(this.OnReadChannelChanged);
            return;
            case 795:
            this.channel3Radio = ((System.Windows.Controls.RadioButton)(q));
            this.channel3Radio.Checked += new System.Windows.RoutedEventHandler(this.OnReadChannelChanged);
            return;
            case 796:
            this.MappingCombo = ((System.Windows.Controls.ComboBox)(q));
            this.MappingCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.MappingCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 797:
            this.mappingImage = ((System.Windows.Controls.Image)(q));
            return;
            case 798:
            this.MappingTextBox = ((System.Windows.Controls.TextBox)(q));
            this.MappingTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 799:
            this.mappingImage2 = ((System.Windows.Controls.Image)(q));
            return;
            case 800:
            this.MappingTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.MappingTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 801:
            this.MappingTextBox3 = ((System.Windows.Controls.TextBox)(q));
            this.MappingTextBox3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 802:
            this.MappingTextBox4 = ((System.Windows.Controls.TextBox)(q));
            this.MappingTextBox4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 803:
            this.mappingOptionLabel1 = ((System.Windows.Controls.Label)(q));
            return;
            case 804:
            this.MappingOptionCheck1 = ((System.Windows.Controls.CheckBox)(q));
            this.MappingOptionCheck1.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MappingOptionCheck1.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 805:
            this.mappingOptionLabel2 = ((System.Windows.Controls.Label)(q));
            return;
            case 806:
            this.MappingOptionCheck2 = ((System.Windows.Controls.CheckBox)(q));
            this.MappingOptionCheck2.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MappingOptionCheck2.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 807:
            this.mappingOptionLabel3 = ((System.Windows.Controls.Label)(q));
            return;
            case 808:
            this.MappingOptionCheck3 = ((System.Windows.Controls.CheckBox)(q));
            this.MappingOptionCheck3.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MappingOptionCheck3.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 809:
            this.mappingOptionLabel4 = ((System.Windows.Controls.Label)(q));
            return;
            case 810:
            this.MappingOptionCheck4 = ((System.Windows.Controls.CheckBox)(q));
            this.MappingOptionCheck4.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MappingOptionCheck4.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 811:
            this.mappingOptionLabel5 = ((System.Windows.Controls.Label)(q));
            return;
            case 812:
            this.MappingOptionCheck5 = ((System.Windows.Controls.CheckBox)(q));
            this.MappingOptionCheck5.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MappingOptionCheck5.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 813:
            this.mappingExtraPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 814:
            this.mappingExtraLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 815:
            this.MappingExtraCheck = ((System.Windows.Controls.CheckBox)(q));
            this.MappingExtraCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MappingExtraCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 816:
            this.MappingExtraCheck2 = ((System.Windows.Controls.CheckBox)(q));
            this.MappingExtraCheck2.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MappingExtraCheck2.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 817:
            this.MappingExtraTextBox = ((System.Windows.Controls.TextBox)(q));
            this.MappingExtraTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 818:
            this.MappingExtraCheck3 = ((System.Windows.Controls.CheckBox)(q));
            this.MappingExtraCheck3.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.MappingExtraCheck3.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 819:
            this.dateTimePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 820:
            this.dateTimeEditor = ((DateTimeInput)(q));
            return;
            case 821:
            this.DateTimeTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.DateTimeTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 822:
            this.DateTimeTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.DateTimeTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 823:
            this.DateTimeTextBox3 = ((System.Windows.Controls.TextBox)(q));
            this.DateTimeTextBox3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 824:
            this.DateTimeTextBox4 = ((System.Windows.Controls.TextBox)(q));
            this.DateTimeTextBox4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 825:
            this.channelComboPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 826:
            this.ChannelOneCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ChannelOneCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ChannelOneCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 827:
            this.ChannelTwoCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ChannelTwoCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ChannelTwoCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 828:
            this.ChannelThreeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ChannelThreeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ChannelThreeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 829:
            this.ChannelExtraCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ChannelExtraCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ChannelExtraCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 830:
            this.ChannelTextBox = ((System.Windows.Controls.TextBox)(q));
            this.ChannelTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 831:
            this.ChannelFourCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ChannelFourCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ChannelFourCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 832:
            this.ChannelFiveCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ChannelFiveCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ChannelFiveCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 833:
            this.ChannelSixCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ChannelSixCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ChannelSixCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 834:
            this.MapLabelCombo = ((System.Windows.Controls.ComboBox)(q));
            this.MapLabelCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.MapLabelCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 835:
            this.FifthPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 836:
            this.SixthPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 837:
            this.tariffText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 838:
            this.PeakRadio = ((System.Windows.Controls.RadioButton)(q));
            this.PeakRadio.Checked += new System.Windows.RoutedEventHandler(this.OnRadioChecked);
            return;
            case 839:
            this.OffPeakRadio = ((System.Windows.Controls.RadioButton)(q));
            this.OffPeakRadio.Checked += new System.Windows.RoutedEventHandler(this.OnRadioChecked);
            return;
            case 840:
            this.consumptionPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 841:
            this.ConsumptionHighRadio = ((System.Windows.Controls.RadioButton)(q));
            this.ConsumptionHighRadio.Checked += new System.Windows.RoutedEventHandler(this.OnRadioChecked);
            return;
            case 842:
            this.ConsumptionMidRadio = ((System.Windows.Controls.RadioButton)(q));
            this.ConsumptionMidRadio.Checked += new System.Windows.RoutedEventHandler(this.OnRadioChecked);
            return;
            case 843:
            this.ConsumptionLowRadio = ((System.Windows.Controls.RadioButton)(q));
            this.ConsumptionLowRadio.Checked += new System.Windows.RoutedEventHandler(this.OnRadioChecked);
            return;
            case 844:
            this.commSection = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 845:
            this.IndexCombo = ((System.Windows.Controls.ComboBox)(q));
            this.IndexCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.IndexCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 846:
            this.SpeedCombo = ((System.Windows.Controls.ComboBox)(q));
            this.SpeedCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.SpeedCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 847:
            this.FactorCombo = ((System.Windows.Controls.ComboBox)(q));
            this.FactorCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.FactorCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 848:
            this.StepCombo = ((System.Windows.Controls.ComboBox)(q));
            this.StepCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.StepCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 849:
            this.deviceLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 850:
            this.DeviceTextBox = ((System.Windows.Controls.TextBox)(q));
            this.DeviceTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 851:
            this.DeviceCombo = ((System.Windows.Controls.ComboBox)(q));
            this.DeviceCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.DeviceCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 852:
            this.backupPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 853:
            this.BackupTextBox1 = ((System.Windows.Controls.TextBox)(q));
            this.BackupTextBox1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 854:
            this.BackupTextBox2 = ((System.Windows.Controls.TextBox)(q));
            this.BackupTextBox2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 855:
            this.SpeedBackupCombo = ((System.Windows.Controls.ComboBox)(q));
            this.SpeedBackupCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.SpeedBackupCombo.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnNormModeClick);
            this.SpeedBackupCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 856:
            this.ProtocolTypeCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ProtocolTypeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ProtocolTypeCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 857:
            this.ModbusSlaveCombo = ((System.Windows.Controls.ComboBox)(q));
            this.ModbusSlaveCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.ModbusSlaveCombo.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnNormModeClick);
            this.ModbusSlaveCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
            return;
            case 858:
            this.ModbusTextBox = ((System.Windows.Controls.TextBox)(q));
            this.ModbusTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFieldTextChanged);
            return;
            case 859:
            this.optionsWrap = ((System.Windows.Controls.WrapPanel)(q));
            return;
            case 860:
            this.serialLabelPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 861:
            this.SerialLabelButton = ((System.Windows.Controls.Button)(q));
            this.SerialLabelButton.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 862:
            this.serialValuePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 863:
            this.SerialValueButton = ((System.Windows.Controls.Button)(q));
            this.SerialValueButton.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 864:
            this.inputRowPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 865:
            this.InputEditButton = ((System.Windows.Controls.Button)(q));
            this.InputEditButton.Click += new System.Windows.RoutedEventHandler(this.OnEditClick);
            return;
            case 866:
            this.emptyButtonPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 867:
            this.EmptyButton = ((System.Windows.Controls.Button)(q));
            return;
            case 868:
            this.clearNamesPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 869:
            this.ClearNamesButton = ((System.Windows.Controls.Button)(q));
            this.ClearNamesButton.Click += new System.Windows.RoutedEventHandler(this.OnClearNamesClick);
            return;
            case 870:
            this.readPanelA = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 871:
            this.ReadButtonA = ((System.Windows.Controls.Button)(q));
            this.ReadButtonA.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 872:
            this.itemEditorPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 873:
            this.ItemEditorButton = ((System.Windows.Controls.Button)(q));
            this.ItemEditorButton.Click += new System.Windows.RoutedEventHandler(this.OnItemEditorClick);
            return;
            case 874:
            this.readPanelB = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 875:
            this.ReadButtonB = ((System.Windows.Controls.Button)(q));
            this.ReadButtonB.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 876:
            this.readPanelC = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 877:
            this.ReadButtonC = ((System.Windows.Controls.Button)(q));
            this.ReadButtonC.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 878:
            this.readPanelD = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 879:
            this.ReadButtonD = ((System.Windows.Controls.Button)(q));
            this.ReadButtonD.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 880:
            this.readPanelE = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 881:
            this.ReadButtonE = ((System.Windows.Controls.Button)(q));
            this.ReadButtonE.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 882:
            this.readPanelF = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 883:
            this.ReadButtonF = ((System.Windows.Controls.Button)(q));
            this.ReadButtonF.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 884:
            this.ReadButtonG = ((System.Windows.Controls.Button)(q));
            this.ReadButtonG.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 885:
            this.meterExchangePanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 886:
            this.MeterExchangeButton = ((System.Windows.Controls.Button)(q));
            this.MeterExchangeButton.Click += new System.Windows.RoutedEventHandler(this.OnMeterExchangeClick);
            return;
            case 887:
            this.limitsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 888:
            this.LimitsEditButton = ((System.Windows.Controls.Button)(q));
            this.LimitsEditButton.Click += new System.Windows.RoutedEventHandler(this.OnEditClick2);
            return;
            case 889:
            this.readPanelH = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 890:
            this.ReadButtonH = ((System.Windows.Controls.Button)(q));
            this.ReadButtonH.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 891:
            this.readPanelI = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 892:
            this.ReadButtonI = ((System.Windows.Controls.Button)(q));
            this.ReadButtonI.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 893:
            this.readPanelJ = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 894:
            this.ReadButtonJ = ((System.Windows.Controls.Button)(q));
            this.ReadButtonJ.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 895:
            this.readPanelK = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 896:
            this.ReadButtonK = ((System.Windows.Controls.Button)(q));
            this.ReadButtonK.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 897:
            this.ReadButtonL = ((System.Windows.Controls.Button)(q));
            this.ReadButtonL.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 898:
            this.setPointPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 899:
            this.AddButton2 = ((System.Windows.Controls.Button)(q));
            this.AddButton2.Click += new System.Windows.RoutedEventHandler(this.OnSetpointAssignClick);
            return;
            case 900:
            this.EditButton = ((System.Windows.Controls.Button)(q));
            this.EditButton.Click += new System.Windows.RoutedEventHandler(this.OnSetpointAssignClick);
            return;
            case 901:
            this.counterOptionsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 902:
            this.counterSettingsPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 903:
            this.CountedCheck = ((System.Windows.Controls.CheckBox)(q));
            this.CountedCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            this.CountedCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
            return;
            case 904:
            this.notCountedLabel = ((System.Windows.Controls.Label)(q));
            return;
            case 905:
            this.counterReadPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 906:
            this.CounterReadButton1 = ((System.Windows.Controls.Button)(q));
            this.CounterReadButton1.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 907:
            this.CounterReadButton2 = ((System.Windows.Controls.Button)(q));
            this.CounterReadButton2.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 908:
            this.meterDataPanel = ((System.Windows.Controls.StackPanel)(q));
            return;
            case 909:
            this.MeterDataButton = ((System.Windows.Controls.Button)(q));
            this.MeterDataButton.Click += new System.Windows.RoutedEventHandler(this.OnMeterDataClick);
            return;
            case 910:
            this.HeaderGrid = ((System.Windows.Controls.Grid)(q));
            return;
            case 911:
            this.summaryText = ((System.Windows.Controls.TextBlock)(q));
            return;
            case 912:
            this.summaryScroller = ((System.Windows.Controls.ScrollViewer)(q));
            return;
            case 913:
            this.ImportButton = ((System.Windows.Controls.Button)(q));
            this.ImportButton.Click += new System.Windows.RoutedEventHandler(this.OnImportExportClick);
            return;
            case 914:
            this.ReadAllButton = ((System.Windows.Controls.Button)(q));
            this.ReadAllButton.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            case 915:
            this.ExportButton2 = ((System.Windows.Controls.Button)(q));
            this.ExportButton2.Click += new System.Windows.RoutedEventHandler(this.OnImportExportClick);
            return;
            case 916:
            this.ExportButton3 = ((System.Windows.Controls.Button)(q));
            this.ExportButton3.Click += new System.Windows.RoutedEventHandler(this.OnSaveParametersClick);
            return;
            case 917:
            this.ImportButton2 = ((System.Windows.Controls.Button)(q));
            this.ImportButton2.Click += new System.Windows.RoutedEventHandler(this.OnApplyAndReportClick);
            return;
            case 918:
            this.CopyButton = ((System.Windows.Controls.Button)(q));
            this.CopyButton.Click += new System.Windows.RoutedEventHandler(this.OnExportClick);
            return;
            case 919:
            this.ExportScadaButton = ((System.Windows.Controls.Button)(q));
            this.ExportScadaButton.Click += new System.Windows.RoutedEventHandler(this.OnExportClick);
            return;
            case 920:
            this.ExportOpcButton = ((System.Windows.Controls.Button)(q));
            this.ExportOpcButton.Click += new System.Windows.RoutedEventHandler(this.OnExportClick);
            return;
            case 921:
            this.DeleteButton = ((System.Windows.Controls.Button)(q));
            this.DeleteButton.Click += new System.Windows.RoutedEventHandler(this.OnShowSummaryClick);
            return;
            case 922:
            this.MoveButton = ((System.Windows.Controls.Button)(q));
            this.MoveButton.Click += new System.Windows.RoutedEventHandler(this.OnReadDataClick);
            return;
            }
            this.isInitialized = true;
        }

        private void OnItemsListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ItemsList.SelectedItem == null)
                return;

            byte headerIndex = (byte)this.State.IndexM;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA added = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)this.ItemsList.SelectedItem).Tag).OwnerTreeNodeStructure.Add(this.GetTypeForHeaderIndex(headerIndex), System.Convert.ToByte(((DisplayItem)this.ItemsList.SelectedItem).GetOrder()));
            this.OnTabChecked(this.GasToggle4, null);
            this.MeterList.SelectedIndex = this.MeterList.Items.Count - 1;
            this.ItemsHeaderLabel.Visibility = Visibility.Collapsed;
            this.ItemsList.Visibility = Visibility.Collapsed;
            this.EmptyMessageLabel.Visibility = Visibility.Collapsed;
            for (int i = 0; i < this.MeterList.Items.Count; i++)
            {
                if ((Telves.Comms.Core.DataFabric.EntityFabric)(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((DisplayItem)this.MeterList.Items[i]).Tag == (Telves.Comms.Core.DataFabric.EntityFabric)added)
                    this.MeterList.SelectedIndex = i;
            }
            this.RefreshValidation();
        }

        private void OnCalibrationListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView list = (ListView)sender;
            if (list.SelectedItem != null)
            {
                this.State.CategoryIndex = list.SelectedIndex;
                this.HideAllPanels();
                this.ContentScroller.Visibility = Visibility.Visible;
                this.ContentScroller.IsEnabled = true;
                this.NoSelectionLabel.Visibility = Visibility.Collapsed;
                this.CalibrationPanel.Visibility = Visibility.Visible;
                this.ShowBmjPanels();
                this.LoadSetpoint((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)((DisplayItem)list.SelectedItem).Tag);
                this.UpdateDefaultIndicators();
            }
            this.UpdateButtonStates(this.CalibrationList);
        }

        private void OnQuantityListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView list = (ListView)sender;
            if (list.SelectedItem == null)
                return;

            this.SelectedObject = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)list.SelectedItem).Tag;
            this.cka();
            this.DesignationTextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.SelectedObject).Oznaceni;
            this.NameTextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.SelectedObject).Nazev;
            this.OutputGroup.Header = CommonCore.Properties.Resources.sVelicina;
            this.ContentScroller.Visibility = Visibility.Visible;
            this.ContentScroller.IsEnabled = true;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.FirstPanel.Visibility = Visibility.Visible;
            this.optionsWrap.Visibility = Visibility.Visible;
            this.UpdateNameVisibility();
            this.State.IndexP = list.SelectedIndex;
            this.UpdateDefaultIndicators();
        }

        private void OnErrorTreeRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is TextBlock)
                ((TreeViewItem)((StackPanel)((TextBlock)e.OriginalSource).Parent).Parent).IsSelected = true;
            if (e.OriginalSource is Image)
                ((TreeViewItem)((StackPanel)((Image)e.OriginalSource).Parent).Parent).IsSelected = true;
            this.OpenContextMenu();
        }

        private void OnDensityConversionClick(object sender, RoutedEventArgs e)
        {
            DensityConversionWindow dialog = new DensityConversionWindow(this.HutnotaTextBox.Text, this, this.hostWindow);
            if (dialog.ShowDialog() == true)
            {
                this.HutnotaTextBox.Text = dialog.Result.eqc;
                this.ParamTree.SystemData.Hutnota = System.Convert.ToSingle((float)this.hostWindow.ValidateTextBox(this.HutnotaTextBox, AppConstants.FieldRole.Real).Value);
            }
        }

        private void OnCalorificConditionDropDownOpened(object sender, EventArgs e)
        {
            for (int i = 0; i < this.CalorificConditionBox.Items.Count; i++)
                ((ComboBoxItem)this.CalorificConditionBox.Items[i]).Visibility = Visibility.Visible;

            if (!this.hostWindow.iix(this.ParamTree))
                return;

            for (int i = 0; i < this.CalorificConditionBox.Items.Count; i++)
            {
                string temperatureText = this.CombustionTemperatureTextBox.Text;
                ComboBoxItem item = (ComboBoxItem)this.CalorificConditionBox.Items[i];
                if (!item.Content.ToString().Contains(StringLookup.ws(-787175343) + temperatureText + StringLookup.ws(-787202851)))
                    item.Visibility = Visibility.Collapsed;
            }

            bool allHidden = true;
            for (int i = 0; i < this.CalorificConditionBox.Items.Count; i++)
            {
                if (((ComboBoxItem)this.CalorificConditionBox.Items[i]).Visibility == Visibility.Visible)
                    allHidden = false;
            }
            if (allHidden)
                this.hostWindow.ShowMessage(CommonCore.Properties.Resources.sHlaskaVztaznaTeplotaMID);
        }

        private void OnClearNamesClick(object sender, RoutedEventArgs e)
        {
            Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(object)this.SelectedObject;
            ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Oznaceni = string.Empty;
            ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Nazev = string.Empty;
            this.DesignationTextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Oznaceni;
            this.NameTextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Nazev;
            this.RefreshSelectedItemDisplay();
            this.UpdateDefaultIndicators();
            this.UpdateNameVisibility();
        }

        private void OnItemEditorClick(object sender, RoutedEventArgs e)
        {
            this.OpenItemEditor(this.SelectedObject);
        }

        private void OnMeterExchangeClick(object sender, RoutedEventArgs e)
        {
            int metrologicalCount = 0;
            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item in this.ParamTree.ListOfAll(o => o.Typ == (Telves.Comms.Core.Enums.TYP)53))
            {
                bool counts = CommonCore.CommonParam.jeVelicinaMetrologicka(item)
                    && (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(item.Parent.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)140, (Telves.Comms.Core.Enums.TYP)99 })
                        || CommonCore.CommonParam.jeZarizeniTypHW_E3(item.Parent));
                if (counts)
                    metrologicalCount++;
            }

            if (metrologicalCount < 2)
            {
                this.hostWindow.ShowMessage(CommonCore.Properties.Resources.sPodminkyVymenaCitacu);
                return;
            }

            MeterExchangeWindow dialog = new MeterExchangeWindow(this.hostWindow);
            if (dialog.ShowDialog() != true)
                return;

            if (this.hostWindow.CurrentViewState == AppConstants.ViewMode.Wizard)
            {
                this.LoadCoefficientsAndSummary();
                this.hostWindow.ActiveDeviceWindow.Navigate(AppConstants.WIZZARD.ParametryPlynomeru);
            }
            if (this.hostWindow.CurrentViewState == AppConstants.ViewMode.Standard && this.GasToggle2.IsChecked == true)
            {
                this.LoadCoefficientsAndSummary();
                this.LoadSelectedView(this.GasViewButton1, null);
            }
            if ((object)this.ParamTree.SelectedNode != null)
                this.RefreshForObject(this.SelectedObject);
        }

        private void OnMeterDataClick(object sender, RoutedEventArgs e)
        {
            MeterDataDialog dialog = new MeterDataDialog(this);
            if (dialog.ShowDialog() == true)
                this.LoadMeterSettings((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(object)this.SelectedObject);
        }

        private void OnSaveParametersClick(object sender, RoutedEventArgs e)
        {
            if ((object)this.ParamTree == null)
            {
                this.hostWindow.ShowError(CommonCore.Properties.Resources.sParametryPrazdne);
                return;
            }

            this.StampFirmwareVersion(this.ParamTree);
            this.ParamTree.Zkontroluj((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST)null);
            if (this.ParamTree.ListChyb.Count > 0)
            {
                if (this.hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sParChyby + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sPokracovat) != (Telves.Comms.Core.DataFabric.PARAM.EventReturn)1)
                    return;
            }

            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.InitialDirectory = this.hostWindow.ExportFolder;
            dialog.FileName = this.hostWindow.BuildExportName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, this.hostWindow.CurrentNode);
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && this.hostWindow.LastExportPath != string.Empty)
            {
                dialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.hostWindow.LastExportPath);
                dialog.FileName = System.IO.Path.GetFileName(this.hostWindow.LastExportPath);
            }
            dialog.ValidateNames = true;
            dialog.DefaultExt = StringLookup.ws(-787172901);
            dialog.Filter = StringLookup.ws(-787217166);
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                dialog.Filter = StringLookup.ws(-787172927);

            if (dialog.ShowDialog() != true)
                return;

            try
            {
                if (dialog.FilterIndex == 1)
                {
                    Telves.Comms.Core.Logs.FilePar.WriteParamToFilePar(this.ParamTree, dialog.FileName);
                    this.hostWindow.ShowExportedMessage(dialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (dialog.FilterIndex == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                {
                    System.IO.File.WriteAllText(dialog.FileName, new Telves.Comms.Core.DataFabric.PARAM.TreeStructureXML().ParamAsXML(this.ParamTree));
                    this.hostWindow.ShowExportedMessage(dialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                }
                this.RefreshOverview();
            }
            catch (Exception ex)
            {
                this.hostWindow.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
            }
        }

        private void OnApplyAndReportClick(object sender, RoutedEventArgs e)
        {
            this.OnApplyClicked();
            this.ReportWhitespaceNames();
        }

        private void OnShowSummaryClick(object sender, RoutedEventArgs e)
        {
            this.ShowReport();
            this.ShowGroupedValues();
            this.ShowValuesSorted();
            this.ShowUnitInfo();
        }
    }
}

#pragma warning restore 1591
