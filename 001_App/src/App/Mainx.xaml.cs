/*
 * Builds the main window's controls in code. BuildLayout creates every element held in the fields
 * below and attaches handlers defined in the rest of this partial class, which makes it the one
 * place that decides which handler each control reaches. Most buttons share OnStartClicked or
 * OnResetClicked. The side sections react to hover: entering a toggle and leaving a list panel
 * each call a handler. Every field stays null until BuildLayout has run, so it must run before any
 * other code reads them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace App
{
    public sealed partial class MainWindow : Window
    {
        internal RibbonButton deleteButton;
        internal RibbonButton testButton;
        internal RibbonCheckBox OptionCheckBox;
        internal StackPanel headerPanel;
        internal Button ButtonF1;
        internal Button ButtonF2;
        internal ToggleButton FourthToggle;
        internal StackPanel fifthListPanel;
        internal Button summaryHelpButton;
        internal ToggleButton SixthToggle;

        /// <summary>
        /// Creates every control and attaches every handler in one pass. Calling it twice would
        /// build fresh controls. It would also subscribe the window's own events again and add two
        /// more command bindings, so each window event would then run its handler twice.
        /// </summary>
        private void BuildLayout()
        {
            FocusTarget = this;
            // The window-level events are hooked here, before the window is shown. Loaded is
            // raised only once, so subscribing after it fires would mean OnWindowLoaded never
            // runs. Closing comes before the window closes and can still be cancelled through its
            // CancelEventArgs. Closed comes after, when cancelling is no longer possible.
            SizeChanged += OnWindowSizeChanged;
            KeyDown += HandleKeyDown;
            KeyUp += HandleKeyUp;
            MouseDown += HandleMouseDown;
            Closed += HandleClosed;
            MouseWheel += OnMouseWheel;
            Closing += OnWindowClosing;
            Loaded += OnWindowLoaded;

            // Each binding gets its own Executed handler, so OnCommandExecuted and OnExitExecuted
            // are reached through separate entries in the window's CommandBindings.
            CommandBinding commandBinding = new CommandBinding();
            commandBinding.Executed += OnCommandExecuted;
            CommandBindings.Add(commandBinding);
            CommandBinding exitBinding = new CommandBinding();
            exitBinding.Executed += OnExitExecuted;
            CommandBindings.Add(exitBinding);

            // Each control is created before its handler is attached. Attaching first would
            // dereference a null field and throw NullReferenceException.
            rootGrid = new Grid();
            Magnifier = new Magnifier();
            StartPanel = new StackPanel();
            logoImage = new Image();
            // Image has no Click event, so the logo's clicks come from MouseDown. That event fires
            // for any mouse button, not only the left one.
            logoImage.MouseDown += OnDeviceClick;
            IconImage = new Image();
            connectionImage = new Image();
            UpdateButton = new Button();
            UpdateButton.Click += OnUpdateClick;
            StatusText2 = new TextBlock();
            statusBorder = new Border();
            StatusLabel = new Label();
            Progress = new ProgressBar();
            cancelButton = new Button();
            // cancelButton goes to OnBreakClicked, a different handler from the one behind the
            // many other buttons.
            cancelButton.Click += OnBreakClicked;
            LeftImage = new Image();
            CenterImage = new Image();
            RightImage = new Image();
            okIcon = new Image();
            ContentPanel = new StackPanel();

            mainRibbon = new Ribbon();
            fileGroup = new RibbonGroup();
            newButton = new RibbonButton();
            // This button and most of the ribbon buttons below share OnStartClicked. Inside that
            // handler, only the sender argument can tell which button was pressed.
            newButton.Click += OnStartClicked;
            openButton = new RibbonButton();
            openButton.Click += OnStartClicked;
            saveButton = new RibbonButton();
            saveButton.Click += OnStartClicked;
            saveAsButton = new RibbonButton();
            saveAsButton.Click += OnStartClicked;
            printButton = new RibbonButton();
            // The ribbon buttons with their own handler are the exceptions. In each case the
            // handler decides the action, not the field name. For example, disconnectButton goes
            // to OpenLatestReport and refreshRibbonButton goes to OnFactoryKeyCheck.
            printButton.Click += OnPrintClick;
            exitButton = new RibbonButton();
            exitButton.Click += OnStartClicked;
            undoButton = new RibbonButton();
            undoButton.Click += OnStartClicked;
            redoButton = new RibbonButton();
            redoButton.Click += OnStartClicked;
            copyButton = new RibbonButton();
            copyButton.Click += OnStartClicked;
            pasteButton = new RibbonButton();
            pasteButton.Click += OnStartClicked;
            deleteButton = new RibbonButton();
            deleteButton.Click += OnStartClicked;
            refreshRibbonButton = new RibbonButton();
            refreshRibbonButton.Click += OnFactoryKeyCheck;
            connectButton = new RibbonButton();
            connectButton.Click += OnStartClicked;
            disconnectButton = new RibbonButton();
            // OpenLatestReport lacks the usual On prefix but is attached as a Click handler. It
            // must therefore take an object sender and RoutedEventArgs like the others.
            disconnectButton.Click += OpenLatestReport;

            viewGroup = new RibbonGroup();
            zoomInButton = new RibbonButton();
            zoomInButton.Click += OnStartClicked;
            zoomOutButton = new RibbonButton();
            zoomOutButton.Click += OnStartClicked;
            fitButton = new RibbonButton();
            fitButton.Click += OnStartClicked;
            gridButton = new RibbonButton();
            gridButton.Click += OnStartClicked;
            fullScreenButton = new RibbonButton();
            // fullScreenButton is attached to OnBrowseArchiveClick rather than to the shared start
            // handler.
            fullScreenButton.Click += OnBrowseArchiveClick;
            magnifyButton = new RibbonButton();
            magnifyButton.Click += OnStartClicked;
            panButton = new RibbonButton();
            // panButton goes to OnOpenSerialPickerClick, the only control in this method wired to
            // that handler.
            panButton.Click += OnOpenSerialPickerClick;

            toolsGroup = new RibbonGroup();
            scanButton = new RibbonButton();
            scanButton.Click += OnStartClicked;
            searchButton = new RibbonButton();
            searchButton.Click += OnStartClicked;
            filterButton = new RibbonButton();
            filterButton.Click += OnStartClicked;
            sortButton = new RibbonButton();
            sortButton.Click += OnStartClicked;
            exportButton = new RibbonButton();
            exportButton.Click += OnStartClicked;
            importButton = new RibbonButton();
            importButton.Click += OnStartClicked;

            deviceGroup = new RibbonGroup();
            calibrateButton = new RibbonButton();
            // calibrateButton is the only control routed to OnValidateClick. testButton, next to
            // it in the same group, shares OnStartClicked.
            calibrateButton.Click += OnValidateClick;
            testButton = new RibbonButton();
            testButton.Click += OnStartClicked;
            homeTab = new RibbonTab();
            optionsGroup = new RibbonGroup();
            DebugCheckBox = new RibbonCheckBox();
            // Checked and Unchecked both call OnDebugCheckChanged, so the handler runs on every
            // change in either direction. It must read IsChecked to learn the new state: true
            // after Checked, false after Unchecked.
            DebugCheckBox.Checked += OnDebugCheckChanged;
            DebugCheckBox.Unchecked += OnDebugCheckChanged;
            OptionCheckBox = new RibbonCheckBox();
            OptionCheckBox.Checked += OnOptionCheckChanged;
            OptionCheckBox.Unchecked += OnOptionCheckChanged;

            ExpandButton = new Button();
            // Both buttons call OnToggleLayoutClick, so that handler must use the sender to tell
            // expanding from collapsing.
            ExpandButton.Click += OnToggleLayoutClick;
            CollapseButton = new Button();
            CollapseButton.Click += OnToggleLayoutClick;
            headerPanel = new StackPanel();
            SidePanel = new StackPanel();
            // MouseLeftButtonDown fires only for the left button, unlike the window-level
            // MouseDown subscribed above, which fires for any button.
            SidePanel.MouseLeftButtonDown += OnMouseDown;
            SecondImage = new Image();
            navPanel = new StackPanel();
            // navPanel forms a hover pair: entering it calls OnExtraClick and leaving it calls
            // OnPreviewClick, even though neither involves a click.
            navPanel.MouseLeave += OnPreviewClick;
            navPanel.MouseEnter += OnExtraClick;

            navItemsPanel = new StackPanel();
            // Each side section follows the same pattern. Its toggle's MouseEnter calls
            // OnSectionToggled, and the enclosing list panel's MouseLeave calls OnCollapseClick.
            // Moving the pointer from a toggle to its section's buttons stays inside that panel,
            // so collapse is triggered only by leaving the panel as a whole.
            navItemsPanel.MouseLeave += OnCollapseClick;
            FirstToggle = new ToggleButton();
            FirstToggle.MouseEnter += OnSectionToggled;
            FirstIcon = new Image();
            navTitleText = new TextBlock();
            SectionPanel1 = new StackPanel();
            ButtonF1 = new Button();
            // ButtonF1 starts the OnResetClicked group. Buttons from several sections share this
            // handler, so the sender is again the only way to tell them apart.
            ButtonF1.Click += OnResetClicked;

            sideListPanel = new StackPanel();
            sideListPanel.MouseLeave += OnCollapseClick;
            SecondToggle = new ToggleButton();
            SecondToggle.MouseEnter += OnSectionToggled;
            SecondIcon = new Image();
            SectionPanel2 = new StackPanel();
            ButtonF2 = new Button();
            ButtonF2.Click += OnStartClicked;
            DataButton = new Button();
            // DataButton and footerHelpButton join the same reset handler as ButtonF1, even though
            // they sit in the second section next to ButtonF2, which goes to OnStartClicked.
            DataButton.Click += OnResetClicked;
            footerHelpButton = new Button();
            footerHelpButton.Click += OnResetClicked;
            footerIcon = new Image();

            previewViewbox = new Viewbox();
            previewText = new TextBlock();
            // Every preview and dialog button below goes to OnStartClicked, including the ones
            // whose names suggest closing, cancelling or resetting.
            previewZoomButton = new Button();
            previewZoomButton.Click += OnStartClicked;
            previewPrintButton = new Button();
            previewPrintButton.Click += OnStartClicked;
            previewSaveButton = new Button();
            previewSaveButton.Click += OnStartClicked;
            previewCloseButton = new Button();
            previewCloseButton.Click += OnStartClicked;
            dialogOkButton = new Button();
            dialogOkButton.Click += OnStartClicked;
            dialogCancelButton = new Button();
            dialogCancelButton.Click += OnStartClicked;
            dialogApplyButton = new Button();
            dialogApplyButton.Click += OnStartClicked;
            dialogHelpButton = new Button();
            dialogHelpButton.Click += OnStartClicked;
            dialogResetButton = new Button();
            dialogResetButton.Click += OnStartClicked;
            dialogCloseButton = new Button();
            dialogCloseButton.Click += OnStartClicked;

            listPanel = new StackPanel();
            listPanel.MouseLeave += OnCollapseClick;
            SectionToggle3 = new ToggleButton();
            SectionToggle3.MouseEnter += OnSectionToggled;
            ThirdIcon = new Image();
            SectionPanel3 = new StackPanel();
            ButtonF6 = new Button();
            ButtonF6.Click += OnStartClicked;
            ButtonF7 = new Button();
            // Within this section the handlers alternate. ButtonF6 and ButtonF8 start, while
            // ButtonF7 between them resets.
            ButtonF7.Click += OnResetClicked;
            ButtonF8 = new Button();
            ButtonF8.Click += OnStartClicked;

            toolPanel = new StackPanel();
            toolPanel.MouseLeave += OnCollapseClick;
            // WPF raises Drop only when the element's AllowDrop is true. OnFileDrop is therefore
            // reached only once toolPanel allows dropping, and only for drops that land within
            // toolPanel's bounds.
            toolPanel.Drop += OnFileDrop;
            FourthToggle = new ToggleButton();
            FourthToggle.MouseEnter += OnSectionToggled;
            FourthIcon = new Image();
            SectionPanel4 = new StackPanel();
            ArchiveButton = new Button();
            // All four buttons of this section, including ArchiveButton and ReportButton, go to
            // OnResetClicked. Archive browsing and report opening are reached from the ribbon
            // handlers above instead.
            ArchiveButton.Click += OnResetClicked;
            ReportButton = new Button();
            ReportButton.Click += OnResetClicked;
            detailCancelButton = new Button();
            detailCancelButton.Click += OnResetClicked;
            detailDeleteButton = new Button();
            detailDeleteButton.Click += OnResetClicked;

            fifthListPanel = new StackPanel();
            fifthListPanel.MouseLeave += OnCollapseClick;
            FifthToggle = new ToggleButton();
            FifthToggle.MouseEnter += OnSectionToggled;
            FifthIcon = new Image();
            SectionPanel5 = new StackPanel();
            FactoryKeyButton = new Button();
            // FactoryKeyButton goes to OnStartClicked. OnFactoryKeyCheck is reached only from
            // refreshRibbonButton.
            FactoryKeyButton.Click += OnStartClicked;
            summaryCancelButton = new Button();
            summaryCancelButton.Click += OnStartClicked;
            summaryApplyButton = new Button();
            summaryApplyButton.Click += OnStartClicked;
            summaryHelpButton = new Button();
            summaryHelpButton.Click += OnResetClicked;

            historyListPanel = new StackPanel();
            historyListPanel.MouseLeave += OnCollapseClick;
            SixthToggle = new ToggleButton();
            SixthToggle.MouseEnter += OnSectionToggled;
            SixthIcon = new Image();
            SectionPanel6 = new StackPanel();
            historyOpenButton = new Button();
            historyOpenButton.Click += OnStartClicked;
            historyExportButton = new Button();
            historyExportButton.Click += OnStartClicked;
            SecondaryButton = new Button();
            // Within the history section, open and export go to OnStartClicked, while
            // SecondaryButton, delete and refresh go to OnResetClicked.
            SecondaryButton.Click += OnResetClicked;
            historyDeleteButton = new Button();
            historyDeleteButton.Click += OnResetClicked;
            historyRefreshButton = new Button();
            historyRefreshButton.Click += OnResetClicked;

            InfoPanel = new StackPanel();
            InfoPanel.MouseLeave += OnCollapseClick;
            SectionToggle7 = new ToggleButton();
            SectionToggle7.MouseEnter += OnSectionToggled;
            SeventhIcon = new Image();
            SectionPanel7 = new StackPanel();
            HelpButton = new Button();
            // HelpButton, the only button in the last section, also shares OnResetClicked.
            HelpButton.Click += OnResetClicked;

            MainGrid = new Grid();
            MainTabControl = new TabControl();
            // SelectionChanged is a bubbling routed event. Any ListBox, ComboBox or other selector
            // placed inside the tab control's content would also reach OnMainTabSelectionChanged
            // unless it marks the event handled. The event's OriginalSource shows which control
            // raised it.
            MainTabControl.SelectionChanged += OnMainTabSelectionChanged;
            EmptyStateImage = new Image();
            tabContent = new ContentControl();
        }
    }
}
