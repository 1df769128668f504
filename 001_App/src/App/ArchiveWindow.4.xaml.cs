/*
 * Builds the window's whole visual tree in code. A root grid carries a magnifier and holds a
 * scroll viewer around one vertical stack. That stack contains the connection text boxes, a tab
 * control of archive grids, a row of buttons, status labels, a format selector and a search panel.
 * InitializeComponent wires every control event to the window's handlers and finally sets the root
 * grid as window content. Small factory helpers create the panels, buttons, grids and tabs, and
 * tabs appear in the order AddTab is called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Magnifier = Xceed.Wpf.Toolkit.Magnifier;
using MagnifierManager = Xceed.Wpf.Toolkit.MagnifierManager;

namespace App
{
    public sealed partial class ArchiveWindow : Window
    {
        /// <summary>
        /// Both commands are bound to handlers in InitializeComponent. Because they are static,
        /// every instance of this window shares the same command objects.
        /// </summary>
        internal static readonly RoutedCommand PlaceholderCommand = new RoutedCommand();
        internal static readonly RoutedCommand CloseCommand = new RoutedCommand();

        internal Button RefreshButton;
        internal Button ChartButton;

        /// <summary>
        /// Order matters here. ArchiveTabs must exist before the first AddTab call, since AddTab
        /// appends to it. The magnifier is attached to RootGrid before RootGrid becomes the window
        /// content.
        /// </summary>
        private void InitializeComponent()
        {
            KeyDown += OnMagnifierKeyDown;
            KeyUp += OnMagnifierKeyUp;
            CommandBindings.Add(new CommandBinding(PlaceholderCommand, OnPlaceholderExecuted));
            CommandBindings.Add(new CommandBinding(CloseCommand, OnCloseExecuted));

            RootGrid = new Grid();
            ZoomLens = new Magnifier();
            MagnifierManager.SetMagnifier(RootGrid, ZoomLens);

            AddressBox = new TextBox();
            AddressPanel = CreatePanel(AddressBox);
            PortBox = new TextBox();
            PortPanel = CreatePanel(PortBox);
            TimeoutBox = new TextBox();
            TimeoutPanel = CreatePanel(TimeoutBox);
            ScaleBox = new TextBox();
            ScalePanel = CreatePanel(ScaleBox);
            ChannelBox = new TextBox();
            ChannelPanel = CreatePanel(ChannelBox);
            OffsetBox = new TextBox();
            OffsetPanel = CreatePanel(OffsetBox);

            ExportButton = CreateButton(OnSaveClicked);

            ArchiveTabs = new TabControl();
            ArchiveTabs.SelectionChanged += OnTabSelectionChanged;

            ArchiveType1Grid = CreateArchiveGrid();
            ArchiveType1Tab = AddTab(ArchiveType1Grid);
            ArchiveType3Grid = CreateArchiveGrid();
            ArchiveType3Tab = AddTab(ArchiveType3Grid);
            AlarmsGrid = CreateArchiveGrid();
            AlarmsTab = AddTab(AlarmsGrid);
            ArchiveType9Grid = CreateArchiveGrid();
            ArchiveType9Tab = AddTab(ArchiveType9Grid);
            ArchiveType0Grid = CreateArchiveGrid();
            ArchiveType0Tab = AddTab(ArchiveType0Grid);
            ArchiveType6Grid = CreateArchiveGrid();
            ArchiveType6Tab = AddTab(ArchiveType6Grid);
            ArchiveType7Grid = CreateArchiveGrid();
            ArchiveType7Tab = AddTab(ArchiveType7Grid);

            SummaryRadio = new RadioButton();
            SummaryRadio.Checked += OnViewModeChanged;
            DetailRadio = new RadioButton();
            DetailRadio.Checked += OnViewModeChanged;
            ActionPanel = CreatePanel(SummaryRadio, DetailRadio);
            ArchiveType2Grid = CreateArchiveGrid();
            EventDetailGrid = CreateArchiveGrid();
            ArchiveType2Tab = AddTab(CreatePanel(ActionPanel, ArchiveType2Grid, EventDetailGrid));

            ArchiveType8Grid = CreateArchiveGrid();
            ArchiveType8Tab = AddTab(ArchiveType8Grid);
            ArchiveType10Grid = CreateArchiveGrid();
            ArchiveType10Tab = AddTab(ArchiveType10Grid);
            ArchiveGrid = CreateArchiveGrid();
            ArchiveTab = AddTab(ArchiveGrid);

            ConfigGrid = new DataGrid();
            ConfigGrid.SelectionChanged += OnSelectionFilterChanged;
            ConfigGrid.AutoGeneratingColumn += OnAutoGeneratingColumn;
            MeterGrid = new DataGrid();
            MeterGrid.AutoGeneratingColumn += OnAutoGeneratingColumn;
            ArchiveType5Tab = AddTab(CreatePanel(ConfigGrid, MeterGrid));

            ArchiveType13Grid = CreateArchiveGrid();
            ArchiveType13Tab = AddTab(ArchiveType13Grid);
            ExportTab = AddTab(null);
            ArchiveType14Grid = CreateArchiveGrid();
            ArchiveType14Tab = AddTab(ArchiveType14Grid);
            AboutGrid = CreateArchiveGrid();
            AboutTab = AddTab(AboutGrid);

            PrimaryButton = CreateButton(OnOpenClicked);
            PrintButton = CreateButton(OnCloseClicked);
            FilterButton = CreateButton(OnOpenClicked);
            ResetButton = CreateButton(OnCloseClicked);
            NextPageButton = CreateButton(OnCloseClicked);
            RefreshButton = CreateButton(OnRefreshClicked);
            ReadButton = CreateButton(OnCloseClicked);
            WriteButton = CreateButton(OnTogglePanelClicked);
            CloseButton = CreateButton(OnOpenSettingsClick);
            ChartButton = CreateButton(OnShowChartClick);

            PeriodLabel = new Label();
            StatusLabel = new Label();
            StatusPanel = CreatePanel(PeriodLabel, StatusLabel);

            FormatSelector = new ComboBox();
            FormatSelector.SelectionChanged += OnArchiveModeChanged;

            SearchBox = new TextBox();
            SearchBox.TextChanged += OnTextChanged;
            SearchButton = CreateButton(OnSearchClick);
            ClearSearchButton = CreateButton(OnExportClick);
            SearchPanel = CreatePanel(SearchBox, SearchButton, ClearSearchButton);

            var body = CreatePanel(
                AddressPanel, PortPanel, TimeoutPanel, ScalePanel, ChannelPanel, OffsetPanel,
                ExportButton, ArchiveTabs,
                PrimaryButton, PrintButton, FilterButton, ResetButton, NextPageButton,
                RefreshButton, ReadButton, WriteButton, CloseButton, ChartButton,
                StatusPanel, FormatSelector, SearchPanel);

            ContentScroller = new ScrollViewer { Content = body };
            RootGrid.Children.Add(ContentScroller);
            Content = RootGrid;
        }

        /// <summary>
        /// Children are added in argument order, so the first argument sits at the top of the
        /// vertical stack. An empty call gives an empty panel.
        /// </summary>
        private static StackPanel CreatePanel(params UIElement[] children)
        {
            var panel = new StackPanel();
            foreach (var child in children)
            {
                panel.Children.Add(child);
            }
            return panel;
        }

        /// <summary>
        /// Each button gets exactly one Click handler, chosen by the caller.
        /// </summary>
        private static Button CreateButton(RoutedEventHandler onClick)
        {
            var button = new Button();
            button.Click += onClick;
            return button;
        }

        /// <summary>
        /// All archive grids share the same column-generation and selection handlers. ConfigGrid
        /// and MeterGrid are built directly instead: ConfigGrid gets a different selection handler,
        /// and MeterGrid gets none.
        /// </summary>
        private DataGrid CreateArchiveGrid()
        {
            var grid = new DataGrid();
            grid.AutoGeneratingColumn += OnAutoGeneratingColumn;
            grid.SelectionChanged += UpdateGridSummary;
            return grid;
        }

        /// <summary>
        /// The header is an empty TextBlock carrying a MouseDown handler. Content may be null, as
        /// for ExportTab, which yields a tab with no body. Each call appends a tab, so call order
        /// sets tab order.
        /// </summary>
        private TabItem AddTab(object content)
        {
            var header = new TextBlock();
            header.MouseDown += OnItemDoubleClick;
            var tab = new TabItem { Header = header, Content = content };
            ArchiveTabs.Items.Add(tab);
            return tab;
        }
    }
}
