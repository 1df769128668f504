/*
 * Builds the window's controls in code, colours changed rows in the progress grid, writes the
 * status line and decides which pages may open. InitializeComponent creates every control and
 * wires its handlers once. MarkChangedRows fills changedRows, which ColorizeRow reads as each grid
 * row loads, and BuildStatusReport gives the progress window its title. IsPageAvailable weighs the
 * L_*.CSV files against the user's use limit. IncrementCallers and DecrementCallers share one lock
 * for the caller count and its label, and OnWindowClosing keeps the window open while listening or
 * periodic reading is running.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Driver.Communication;

namespace App.Configuration;

public sealed partial class CommunicationWindow : Window
{
	internal int GetFileLineCount()
	{
		if (File.Exists(dataFilePath))
		{
			try
			{
				// ReadAllLines does not count a trailing newline as an extra line, so a file
				// holding "a\nb\n" gives 2.
				string[] array = File.ReadAllLines(dataFilePath);
				return array.Length;
			}
			catch (Exception ex)
			{
				Console.WriteLine("LastMeasurementFileBuilder: Soubor nelze načíst. " + ex.Message);
			}
		}
		else
		{
			Console.WriteLine("LastMeasurementFileBuilder: Soubor neexistuje.");
		}
		// Zero covers a missing file, an unreadable file and an empty file alike.
		return 0;
	}

	/// <summary>
	/// ColorizeRow reads changedRows, so this has to run before the grid reloads its rows. The list
	/// is cleared first so marks from an earlier comparison don't carry over.
	/// </summary>
	private void MarkChangedRows(DataTable oldTable, DataTable newTable)
	{
		changedRows.Clear();
		// Rows are matched by position, so an inserted row marks every row after it as changed,
		// and rows that exist only in the old table are never marked.
		for (int i = 0; i < newTable.Rows.Count; i++)
		{
			if (i >= oldTable.Rows.Count || !RowsEqual(oldTable.Rows[i], newTable.Rows[i]))
			{
				changedRows.Add(i);
			}
		}
	}

	/// <summary>
	/// Both rows need every column name of the first row's table; if the second table lacks one,
	/// the DataRow indexer throws instead of returning false.
	/// </summary>
	private bool RowsEqual(DataRow first, DataRow second)
	{
		foreach (DataColumn item in first.Table.Columns)
		{
			// Columns are looked up by name from the first row's table, and object.Equals compares
			// boxed values by value, so two DBNull cells count as equal.
			if (!object.Equals(first[item.ColumnName], second[item.ColumnName]))
			{
				return false;
			}
		}
		return true;
	}

	private void ColorizeRow(object sender, DataGridRowEventArgs e)
	{
		// Row containers can be reused when the grid scrolls, so the background is always set,
		// including back to white.
		if (changedRows.Contains(e.Row.GetIndex()))
		{
			e.Row.Background = new SolidColorBrush(Colors.LightGreen);
		}
		else
		{
			e.Row.Background = new SolidColorBrush(Colors.White);
		}
	}

	/// <summary>
	/// The result always ends with a space. A date and one error device give "date dev: &lt;error
	/// text&gt; ".
	/// </summary>
	internal string BuildStatusReport(ACTUAL_INFORMATION information)
	{
		string text = string.Empty;
		string value = " ";
		// Each part ends with a space: date, non-communicating devices, error devices, then
		// warning and error names.
		text = text + AppState.FormatDateShort(information.Cas.GetDateTime()) + value;
		foreach (string nocommunicateDevice in information.nocommunicateDevices)
		{
			text = text + nocommunicateDevice + ": " + CommonCore.Properties.Resources.sChybaKomunikace + value;
		}
		foreach (string errorDevice in information.errorDevices)
		{
			text = text + errorDevice + ": " + CommonCore.Properties.Resources.sChyba + value;
		}
		foreach (INFORMACEBITUSTATUSU warning in information.OkamzityStatus.warnings)
		{
			text = text + warning.NazevLng + value;
		}
		foreach (INFORMACEBITUSTATUSU error in information.OkamzityStatus.errors)
		{
			text = text + error.NazevLng + value;
		}
		return text;
	}

	internal bool IsPageAvailable(string page)
	{
		NameMatcher matcher = new NameMatcher();
		matcher.nameFragment = page;
		string directoryPath = Client.DirectoryPath;
		if (Directory.Exists(directoryPath))
		{
			// GetFiles returns full paths, so the fragment can also match text in the directory
			// part of a path, not only the file name.
			string[] files = Directory.GetFiles(directoryPath, "L_*.CSV");
			if (Enumerable.Any(files, matcher.ContainsName))
			{
				return true;
			}
			// False only when no file matches and the count has reached the limit; for a limit of
			// 3 with three non-matching files, the page is refused and logged.
			if (files.Length >= AppState.CurrentUserIp.NumberOfUse)
			{
				AppendLog(BasePath, matcher.nameFragment);
				return false;
			}
		}
		// A missing directory allows every page.
		return true;
	}

	/// <summary>
	/// The SM AMR window MainWindow.ShowLicenseWindow opens; its controls are built in code by
	/// InitializeComponent.
	/// </summary>
	public CommunicationWindow(MainWindow appState)
	{
		AppState = appState;
		InitializeComponent();
	}

	/// <summary>
	/// The isInitialized guard makes repeated calls do nothing, so no handler is subscribed twice.
	/// FirstModeGrid, SecondModeGrid and ThirdModeGrid share column 1, row 2, and OnModeChanged
	/// collapses all but the active mode's.
	/// </summary>
	public void InitializeComponent()
	{
		if (isInitialized)
		{
			return;
		}
		isInitialized = true;

		Closed += OnDialogClosed;
		Closing += OnWindowClosing;
		CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, OnExecutedClose));

		ContentGrid = new Grid();
		ContentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
		ContentGrid.ColumnDefinitions.Add(new ColumnDefinition());
		ContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		ContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		ContentGrid.RowDefinitions.Add(new RowDefinition());
		Content = ContentGrid;

		sidePanel = new StackPanel();
		Grid.SetRowSpan(sidePanel, 3);
		ContentGrid.Children.Add(sidePanel);

		StatusText = new TextBlock();
		FirstModeToggle = new ToggleButton { Content = StatusText };
		FirstModeToggle.Click += OnModeChanged;
		sidePanel.Children.Add(FirstModeToggle);

		SecondModeToggle = new ToggleButton();
		SecondModeToggle.Click += OnModeChanged;
		sidePanel.Children.Add(SecondModeToggle);

		ArchiveToggle = new ToggleButton();
		ArchiveToggle.Click += OnModeChanged;
		sidePanel.Children.Add(ArchiveToggle);

		filterPanel = new StackPanel { Orientation = Orientation.Horizontal };
		Grid.SetColumn(filterPanel, 1);
		ContentGrid.Children.Add(filterPanel);

		SecondModePanel = new StackPanel { Orientation = Orientation.Horizontal };
		filterPanel.Children.Add(SecondModePanel);

		ConfirmCheckBox = new CheckBox();
		SecondModePanel.Children.Add(ConfirmCheckBox);

		CommandCombo = new ComboBox();
		CommandCombo.PreviewKeyDown += OnComboKeyDown;
		CommandCombo.SelectionChanged += OnCommandSelectionChanged;
		SecondModePanel.Children.Add(CommandCombo);

		ArgumentCombo = new ComboBox();
		ArgumentCombo.PreviewKeyDown += OnComboKeyDown;
		ArgumentCombo.SelectionChanged += OnCommandSelectionChanged;
		SecondModePanel.Children.Add(ArgumentCombo);

		ThirdModeCheckBox = new CheckBox();
		SecondModePanel.Children.Add(ThirdModeCheckBox);

		ArchiveCheck = new CheckBox();
		ArchiveCheck.Checked += OnArchiveChanged;
		ArchiveCheck.Unchecked += OnArchiveChanged;
		SecondModePanel.Children.Add(ArchiveCheck);

		SecondModeSubPanel = new StackPanel { Orientation = Orientation.Horizontal };
		filterPanel.Children.Add(SecondModeSubPanel);

		alarmPanel = new StackPanel { Orientation = Orientation.Horizontal };
		filterPanel.Children.Add(alarmPanel);

		deviceLabel = new Label();
		alarmPanel.Children.Add(deviceLabel);

		pageCombo = new ComboBox();
		pageCombo.SelectionChanged += OnPageComboSelectionChanged;
		pageCombo.PreviewKeyDown += OnComboKeyDown;
		alarmPanel.Children.Add(pageCombo);

		pageOptionsPanel = new StackPanel { Orientation = Orientation.Horizontal };
		filterPanel.Children.Add(pageOptionsPanel);

		startAddressBox = new TextBox { MinWidth = 60 };
		pageOptionsPanel.Children.Add(startAddressBox);
		endAddressBox = new TextBox { MinWidth = 60 };
		pageOptionsPanel.Children.Add(endAddressBox);
		valueBox = new TextBox { MinWidth = 60 };
		pageOptionsPanel.Children.Add(valueBox);
		commentBox = new TextBox { MinWidth = 120 };
		pageOptionsPanel.Children.Add(commentBox);

		WaitLabel = new Label();
		filterPanel.Children.Add(WaitLabel);

		ListenCheckBox = new CheckBox { VerticalAlignment = VerticalAlignment.Center };
		ListenCheckBox.Checked += OnListenToggle;
		ListenCheckBox.Unchecked += OnListenToggle;
		filterPanel.Children.Add(ListenCheckBox);

		callersLabel = new Label();
		filterPanel.Children.Add(callersLabel);

		reloadButton = new Button { Content = "Reload" };
		reloadButton.Click += OnRefreshClick;
		filterPanel.Children.Add(reloadButton);

		contentBorder = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
		Grid.SetColumn(contentBorder, 1);
		Grid.SetRow(contentBorder, 1);
		ContentGrid.Children.Add(contentBorder);

		StackPanel contentPanel = new StackPanel();
		contentBorder.Child = contentPanel;

		timeLabel = new Label();
		contentPanel.Children.Add(timeLabel);

		confirmCheck = new CheckBox();
		confirmCheck.Checked += OnListenToggle;
		confirmCheck.Unchecked += OnListenToggle;
		contentPanel.Children.Add(confirmCheck);

		DateRangePanel = new StackPanel { Orientation = Orientation.Horizontal };
		contentPanel.Children.Add(DateRangePanel);

		notesBox = new TextBox { MinWidth = 200 };
		DateRangePanel.Children.Add(notesBox);

		dispatchButton = new Button { Content = "OK" };
		dispatchButton.Click += OnDispatchClick;
		DateRangePanel.Children.Add(dispatchButton);

		FilePanel = new StackPanel { Orientation = Orientation.Horizontal };
		contentPanel.Children.Add(FilePanel);

		stopButton = new Button { Content = "..." };
		stopButton.Click += OnBrowseFile;
		FilePanel.Children.Add(stopButton);

		FilePathLabel = new Label();
		FilePanel.Children.Add(FilePathLabel);

		ArchiveContent = new ContentControl();
		contentPanel.Children.Add(ArchiveContent);

		ThirdModePanel = new StackPanel();
		contentPanel.Children.Add(ThirdModePanel);

		PageGrid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false };
		PageGrid.KeyDown += OnKeyPreview;
		PageGrid.MouseDoubleClick += OnGridMouseDown;
		ThirdModePanel.Children.Add(PageGrid);

		enabledColumn = new DataGridCheckBoxColumn { Binding = new Binding("Enabled") };
		PageGrid.Columns.Add(enabledColumn);
		idColumn = new DataGridTextColumn { Header = "Id", Binding = new Binding("Id") };
		PageGrid.Columns.Add(idColumn);
		nameColumn = new DataGridTextColumn { Header = "Name", Binding = new Binding("Name") };
		PageGrid.Columns.Add(nameColumn);
		addressColumn = new DataGridTextColumn { Header = "Address", Binding = new Binding("Address") };
		PageGrid.Columns.Add(addressColumn);
		typeColumn = new DataGridTextColumn { Header = "Type", Binding = new Binding("Type") };
		PageGrid.Columns.Add(typeColumn);
		valueColumn = new DataGridTextColumn { Header = "Value", Binding = new Binding("Value") };
		PageGrid.Columns.Add(valueColumn);
		unitColumn = new DataGridTextColumn { Header = "Unit", Binding = new Binding("Unit") };
		PageGrid.Columns.Add(unitColumn);
		statusColumn = new DataGridTextColumn { Header = "Status", Binding = new Binding("Status") };
		PageGrid.Columns.Add(statusColumn);
		timeColumn = new DataGridTextColumn { Header = "Time", Binding = new Binding("Time") };
		PageGrid.Columns.Add(timeColumn);
		countColumn = new DataGridTextColumn { Header = "Count", Binding = new Binding("Count") };
		PageGrid.Columns.Add(countColumn);
		errorColumn = new DataGridTextColumn { Header = "Error", Binding = new Binding("Error") };
		PageGrid.Columns.Add(errorColumn);
		noteColumn = new DataGridTextColumn { Header = "Note", Binding = new Binding("Note") };
		PageGrid.Columns.Add(noteColumn);

		footerPanel = new StackPanel { Orientation = Orientation.Horizontal };
		ThirdModePanel.Children.Add(footerPanel);

		FirstButton = new Button { Content = "|<" };
		FirstButton.Click += OnPageNavigate;
		footerPanel.Children.Add(FirstButton);
		PrevButton = new Button { Content = "<" };
		PrevButton.Click += OnPageNavigate;
		footerPanel.Children.Add(PrevButton);
		NextButton = new Button { Content = ">" };
		NextButton.Click += OnPageNavigate;
		footerPanel.Children.Add(NextButton);
		LastButton = new Button { Content = ">|" };
		LastButton.Click += OnPageNavigate;
		footerPanel.Children.Add(LastButton);
		DeleteButton = new Button { Content = "-" };
		DeleteButton.Click += OnPageNavigate;
		footerPanel.Children.Add(DeleteButton);
		AddButton = new Button { Content = "+" };
		AddButton.Click += OnPageNavigate;
		footerPanel.Children.Add(AddButton);

		addButton = new Button { Content = "Add" };
		addButton.Click += ReadButton_Click;
		footerPanel.Children.Add(addButton);
		removeButton = new Button { Content = "Remove" };
		removeButton.Click += ReadButton_Click;
		footerPanel.Children.Add(removeButton);
		upButton = new Button { Content = "Up" };
		upButton.Click += ReadButton_Click;
		footerPanel.Children.Add(upButton);

		runAllButton = new Button { Content = "Stop" };
		runAllButton.Click += OnStopAllClick;
		footerPanel.Children.Add(runAllButton);

		exportButton = new Button { Content = "Load" };
		exportButton.Click += OnLoadClick;
		footerPanel.Children.Add(exportButton);

		saveButton = new Button { Content = "Export" };
		saveButton.Click += OnExportClick;
		footerPanel.Children.Add(saveButton);

		browseButton = new Button { Content = "Browse" };
		browseButton.Click += OnBrowseClick;
		footerPanel.Children.Add(browseButton);

		FirstModeGrid = new Grid();
		Grid.SetColumn(FirstModeGrid, 1);
		Grid.SetRow(FirstModeGrid, 2);
		ContentGrid.Children.Add(FirstModeGrid);

		DownloadList = new ListView();
		FirstModeGrid.Children.Add(DownloadList);

		SecondModeGrid = new Grid();
		Grid.SetColumn(SecondModeGrid, 1);
		Grid.SetRow(SecondModeGrid, 2);
		ContentGrid.Children.Add(SecondModeGrid);

		PathTextBox = new TextBox();
		SecondModeGrid.Children.Add(PathTextBox);

		ThirdModeGrid = new Grid();
		Grid.SetColumn(ThirdModeGrid, 1);
		Grid.SetRow(ThirdModeGrid, 2);
		ContentGrid.Children.Add(ThirdModeGrid);

		callersPanel = new StackPanel();
		ThirdModeGrid.Children.Add(callersPanel);
	}

	private void OnWindowClosing(object sender, CancelEventArgs e)
	{
		if (IsDeviceReady())
		{
			AppState.ShowLogMessage(CommonCore.Properties.Resources.sServerBezi);
			e.Cancel = true;
		}
		// Both checks run, and either one keeps the window open.
		if (ArchiveContent.Content != null && ((IntervalTimerControl)ArchiveContent.Content).IsRunning)
		{
			AppState.ShowLogMessage(CommonCore.Properties.Resources.sPeriodickeCteniBezi);
			e.Cancel = true;
		}
	}

	/// <summary>
	/// SetStatusTexts switches the start and end address boxes by the selected protocol index.
	/// </summary>
	private void OnPageComboSelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		if (sender == pageCombo && pageCombo != null)
		{
			AppState.SetStatusTexts(pageCombo.SelectedIndex, startAddressBox, endAddressBox);
		}
	}

	/// <summary>
	/// Called from a click on the UI thread, Invoke runs StopAndClose synchronously before the
	/// handler returns.
	/// </summary>
	private void OnDispatchClick(object sender, RoutedEventArgs e)
	{
		Application.Current.Dispatcher.Invoke(new Action(StopAndClose));
	}

	private void OnStopAllClick(object sender, RoutedEventArgs e)
	{
		// Only stations that have a driver are told to break; entries with a null driver are
		// skipped.
		for (int i = 0; i < stations.Count; i++)
		{
			if (stations[i].Driver != null)
			{
				stations[i].Driver.Break_Operation_Immediately(null);
			}
		}
	}

	/// <summary>
	/// The blank control takes the first list slot. Each file index then gets its own pool task, so
	/// the reads run concurrently and finish in no fixed order.
	/// </summary>
	private void OnBrowseClick(object sender, RoutedEventArgs e)
	{
		string text = CommonCore.CommonParam.dejCestaPlocha("ELRB");
		if (Directory.Exists(text))
		{
			DownloadList.Items.Add(new BlankControl());
			string[] files = Directory.GetFiles(text, "LM_*.txt");
			for (int num = 0; num <= files.Length; num++)
			{
				ItemNameSetter setter = new ItemNameSetter();
				setter.owner = this;
				setter.index = num;
				Task.Run(new Action(setter.SendItemName));
			}
		}
	}

	private void ShowStartCaption()
	{
		WaitLabel.Content = CommonCore.Properties.Resources.sStart.ToUpper();
	}

	private void IncrementCallers()
	{
		object obj = syncRoot;
		bool lockTaken = false;
		try
		{
			// Enter with lockTaken, paired with the finally block, is the expanded form of a lock
			// statement: Exit runs only when the lock was actually taken, so the count and its
			// label change as one step.
			Monitor.Enter(obj, ref lockTaken);
			activeCallers++;
			callersLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + activeCallers.ToString();
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(obj);
			}
		}
	}

	private void DecrementCallers()
	{
		object obj = syncRoot;
		bool lockTaken = false;
		try
		{
			Monitor.Enter(obj, ref lockTaken);
			// The count never drops below zero, even on an unmatched decrement.
			if (activeCallers != 0)
			{
				activeCallers--;
			}
			callersLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + activeCallers.ToString();
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(obj);
			}
		}
	}

	private void ResetCallers()
	{
		activeCallers = 0;
		callersLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + activeCallers.ToString();
		// Clearing callersPanel also drops every StationPanel that RecordContext.FindStation
		// searches, so later lookups return null until new panels are added.
		callersPanel.Children.Clear();
	}

	private void StopAndClose()
	{
		keepPolling = true;
		progressWindow.Close();
	}

	private async void ProcessIncomingSocket(TcpSocket socket)
	{
		// The connection is built before the command and sub-command are read, so both reads below
		// use the combo selections current at that moment.
		DeviceConnection connection = CreateConnection(socket);
		COMMAND command = GetCommand();
		SUB_COMMAND subCommand = GetSubCommand();
		// When checked, the read is started without waiting for it, so this method returns at
		// once.
		if (IsListenChecked(ThirdModeCheckBox))
		{
			ReadDataAsync(command, subCommand, null, connection);
			return;
		}
		await ReadDataAsync(command, subCommand, null, connection);
	}
}
