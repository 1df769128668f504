/*
 * Starts the main window, creates named mutexes and stops if any already exists, then serves the
 * column headers of DataGrids bound to a DataView. A left click on the header's named label
 * toggles the sort, text in the header's filter box sets the view's RowFilter, and a right click
 * undoes both. The sort direction lives in each header's Tag and is mirrored into that label.
 * Sorting or filtering disables the grid's rows, and clearing the filter or the right-click reset
 * enables them again. Small visual-tree walkers find the grid, header and presenter. The
 * mainWindow field is set in OnStartup, so header handlers that build tooltips need startup to
 * have run.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using static AHoHASP.HASP;

namespace App.ParamEditor
{
	public sealed partial class MainApplication : Application
	{
		/// <summary>
		/// Set from e.Args before base.OnStartup runs, so code running later in startup can read
		/// the command line.
		/// </summary>
		public static string[] StartupArgs;

		/// <summary>
		/// The three config strings and the culture are process-wide statics, read and written only
		/// through the Get/Set pairs below. Nothing here gives them a value, so they are null until
		/// a setter runs.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static string configValueA;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static string configValueB;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static string configValueC;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static System.Globalization.CultureInfo uiCulture;

		/// <summary>
		/// Starts with seven empty slots. OnStartup replaces the array with one sized to
		/// AppConstants.MutexNames when it creates the mutexes. The field keeps the created mutexes
		/// referenced while the application runs.
		/// </summary>
		public System.Threading.Mutex[] InstanceMutexes = new System.Threading.Mutex[7];

		private MainWindow mainWindow = null;

		public MainApplication()
		{
		}

		public static string GetConfigValueA()
		{
			return configValueA;
		}

		public static void SetConfigValueA(string value)
		{
			configValueA = value;
		}

		public static string GetConfigValueB()
		{
			return configValueB;
		}

		public static void SetConfigValueB(string value)
		{
			configValueB = value;
		}

		public static string GetConfigValueC()
		{
			return configValueC;
		}

		public static void SetConfigValueC(string value)
		{
			configValueC = value;
		}

		public static System.Globalization.CultureInfo GetUiCulture()
		{
			return uiCulture;
		}

		public static void SetUiCulture(System.Globalization.CultureInfo value)
		{
			uiCulture = value;
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			StartupArgs = e.Args;
			base.OnStartup(e);
			// The ShowOnDisabled overrides let tooltips appear on disabled StackPanels, TextBoxes
			// and RadioButtons. The ShowDuration override keeps every tooltip up for 10000 ms.
			// OverrideMetadata throws if it is called twice for the same type, so this must run
			// only once per process.
			ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(StackPanel), new FrameworkPropertyMetadata(true));
			ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(TextBox), new FrameworkPropertyMetadata(true));
			ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(RadioButton), new FrameworkPropertyMetadata(true));
			ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(10000));
			// The main window is constructed before the mutex check, so its constructor also runs
			// in a process that then shuts down.
			mainWindow = new MainWindow(false);
			if (!HaspInfo.jeTovarniKlic)
			{
				InstanceMutexes = new System.Threading.Mutex[AppConstants.MutexNames.Length];
				for (int num = 0; num < AppConstants.MutexNames.Length; num++)
				{
					bool createdNew;
					// With initiallyOwned true, createdNew is false when a mutex of that name
					// already exists. The loop then stops at the first such name, and the mutexes
					// created for earlier names stay in the array.
					InstanceMutexes[num] = new System.Threading.Mutex(initiallyOwned: true, AppConstants.MutexNames[num], out createdNew);
					if (!createdNew)
					{
						MessageBox.Show(StringLookup.Get(-787202347), StringLookup.Get(-787202374));
						Current.Shutdown();
						return;
					}
				}
			}
			// Checked only after the mutex loop. When the constructor set StartupAborted, the
			// window is never shown.
			if (mainWindow.StartupAborted)
			{
				return;
			}
			mainWindow.Show();
			// Setting OverrideCursor to null removes any application-wide cursor, so each
			// element's own cursor applies again.
			Mouse.OverrideCursor = null;
			// The first start greets the user and opens the connection tab (ShowWelcome, which nothing
			// called), as GridApplication's start window calls its ShowWelcomeIfFirstRun.
			mainWindow.ShowWelcome();
			if (HaspInfo.Je_VYVOJ_CELY)
			{
				// Opens the development view by calling the menu handler directly, with null event
				// arguments.
				mainWindow.OnMenuItemClick(mainWindow.DevelopmentMenuItem, null);
			}
		}

		private void OnColumnHeaderPreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
		{
			DependencyObject dependencyObject = e.OriginalSource as DependencyObject;
			// Walks up from the clicked element. Only a click inside the header's named label
			// sorts, and the method returns at that label even when nothing was sorted.
			while (dependencyObject != null)
			{
				Label label = dependencyObject as Label;
				if (label != null && label.Name == StringLookup.Get(-787202392))
				{
					DataGridColumnHeader dataGridColumnHeader = sender as DataGridColumnHeader;
					if (dataGridColumnHeader != null)
					{
						DataGridColumn column = dataGridColumnHeader.Column;
						DataGrid dataGrid = this.FindAncestor<DataGrid>(dataGridColumnHeader);
						SetHeaderToolTips(dataGrid);
						SetRowsEnabled(dataGrid, enabled: false);
						// This cast throws unless ItemsSource is a DataView.
						DataTable table = ((DataView)dataGrid.ItemsSource).Table;
						string sortColumnName = StripDelimiters(column.SortMemberPath);
						if (table.Columns.Contains(sortColumnName) && dataGrid != null)
						{
							// A null Tag counts as the default string. The first click finds the
							// default and sorts Descending, then stores the other string. If the
							// two strings differ, the next click sorts Ascending and restores the
							// default, so the direction alternates.
							ListSortDirection listSortDirection = (((dataGridColumnHeader.Tag as string) ?? StringLookup.Get(-787202408)) != StringLookup.Get(-787202408)) ? ListSortDirection.Ascending : ListSortDirection.Descending;
							dataGridColumnHeader.Tag = ((listSortDirection == ListSortDirection.Ascending) ? StringLookup.Get(-787202408) : StringLookup.Get(-787202425));
							dataGrid.Items.SortDescriptions.Clear();
							dataGrid.Items.SortDescriptions.Add(new SortDescription(sortColumnName, listSortDirection));
							UpdateSortLabel(dataGridColumnHeader);
						}
					}
					return;
				}
				dependencyObject = System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject);
			}
		}

		private void UpdateSortLabel(DataGridColumnHeader header)
		{
			// Shows the header's Tag, or the default string when Tag is null, which is the same
			// text ResetColumnHeaders writes.
			Label label = header.Template.FindName(StringLookup.Get(-787202392), header) as Label;
			if (label != null)
			{
				string text = header.Tag as string;
				if (text == null)
				{
					text = StringLookup.Get(-787202408);
				}
				label.Content = text;
			}
		}

		private T FindAncestor<T>(DependencyObject element) where T : DependencyObject
		{
			// The element itself counts as a match. Returns null when the root is reached without
			// one.
			while (element != null)
			{
				T val = element as T;
				if (val != null)
				{
					return val;
				}
				element = System.Windows.Media.VisualTreeHelper.GetParent(element);
			}
			return null;
		}

		private string BuildRowFilter(DataTable table, string columnName, string filterText)
		{
			if (table.Columns[columnName] != null)
			{
				// Doubling single quotes keeps the filter text inside the quoted literal of the
				// RowFilter expression. When the column is missing, the empty string returned
				// clears the filter.
				return StringLookup.Get(-787202418) + columnName + StringLookup.Get(-787202690) + filterText.Replace("'", "''") + StringLookup.Get(-787202722);
			}
			return string.Empty;
		}

		private void OnLabelMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			Label label = sender as Label;
			if (label != null)
			{
				label.Foreground = Brushes.Lime;
			}
		}

		private void OnLabelMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			Label label = sender as Label;
			if (label != null)
			{
				label.Foreground = Brushes.White;
			}
		}

		private string StripDelimiters(string path)
		{
			if (path.StartsWith(StringLookup.Get(-787202747)) && path.EndsWith(StringLookup.Get(-787202739)))
			{
				// Drops one character from each end, so a five-character path leaves its middle
				// three.
				return path.Substring(1, path.Length - 2);
			}
			return path;
		}

		private void ResetColumnHeaders(DataGrid grid)
		{
			DataGridColumnHeadersPresenter dataGridColumnHeadersPresenter = this.FindDescendant<DataGridColumnHeadersPresenter>(grid);
			if (dataGridColumnHeadersPresenter != null)
			{
				for (int num = 0; num < grid.Columns.Count; num++)
				{
					// ContainerFromIndex gives null for headers that have not been generated, and
					// those are skipped.
					DataGridColumnHeader dataGridColumnHeader = dataGridColumnHeadersPresenter.ItemContainerGenerator.ContainerFromIndex(num) as DataGridColumnHeader;
					if (dataGridColumnHeader != null)
					{
						Label label = dataGridColumnHeader.Template.FindName(StringLookup.Get(-787202392), dataGridColumnHeader) as Label;
						if (label != null)
						{
							label.Content = StringLookup.Get(-787202408);
						}
						TextBox textBox = dataGridColumnHeader.Template.FindName(StringLookup.Get(-787202763), dataGridColumnHeader) as TextBox;
						if (textBox != null)
						{
							textBox.Text = string.Empty;
						}
					}
				}
			}
		}

		private T FindDescendant<T>(DependencyObject element) where T : DependencyObject
		{
			// Depth-first search that tests each child before descending into it, and returns the
			// first match in that order.
			int childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(element);
			for (int num = 0; num < childrenCount; num++)
			{
				DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(element, num);
				T val = child as T;
				if (val != null)
				{
					return val;
				}
				T val2 = FindDescendant<T>(child);
				if (val2 != null)
				{
					return val2;
				}
			}
			return null;
		}

		private void SetHeaderToolTips(DataGrid grid)
		{
			DataGridColumnHeadersPresenter dataGridColumnHeadersPresenter = this.FindDescendant<DataGridColumnHeadersPresenter>(grid);
			if (dataGridColumnHeadersPresenter != null)
			{
				for (int num = 0; num < grid.Columns.Count; num++)
				{
					DataGridColumnHeader dataGridColumnHeader = dataGridColumnHeadersPresenter.ItemContainerGenerator.ContainerFromIndex(num) as DataGridColumnHeader;
					if (dataGridColumnHeader != null)
					{
						ContentPresenter contentPresenter = dataGridColumnHeader.Template.FindName(StringLookup.Get(-787202775), dataGridColumnHeader) as ContentPresenter;
						if (contentPresenter != null)
						{
							// Uses mainWindow, so this works only after OnStartup has set it.
							contentPresenter.ToolTip = mainWindow.Localizer.Translate(CommonCore.Properties.Resources.sCasReset);
						}
					}
				}
			}
		}

		private void SetRowsEnabled(DataGrid grid, bool enabled)
		{
			// Queued at Background priority so that it runs after pending layout, when row
			// containers exist. Rows with no container are skipped, so virtualized rows are not
			// changed.
			grid.Dispatcher.BeginInvoke((Action)delegate
			{
				foreach (object item in grid.Items)
				{
					DataGridRow dataGridRow = null;
					dataGridRow = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(item);
					if (dataGridRow != null)
					{
						dataGridRow.IsEnabled = enabled;
					}
				}
			}, DispatcherPriority.Background, null);
		}

		// The filter box of the column-header template (MainApplication.xaml).
		private void OnFilterTextChanged(object sender, TextChangedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox != null)
			{
				// Lowercased before it is put into the filter expression.
				string text = textBox.Text.ToLower();
				DataGridColumnHeader dataGridColumnHeader = this.FindAncestor<DataGridColumnHeader>(textBox);
				if (dataGridColumnHeader != null)
				{
					DataGridColumn column = dataGridColumnHeader.Column;
					DataGrid dataGrid = this.FindAncestor<DataGrid>(dataGridColumnHeader);
					SetHeaderToolTips(dataGrid);
					DataView dataView;
					if (dataGrid != null && (dataView = (dataGrid.ItemsSource as DataView)) != null)
					{
						if (!string.IsNullOrEmpty(text))
						{
							dataView.RowFilter = BuildRowFilter(dataView.Table, StripDelimiters(column.SortMemberPath), text);
							// Any non-empty filter disables the rows, and an empty one enables
							// them again.
							SetRowsEnabled(dataGrid, enabled: false);
						}
						else
						{
							dataView.RowFilter = string.Empty;
							SetRowsEnabled(dataGrid, enabled: true);
						}
					}
				}
			}
		}

		// A right click on a column header resets its sort and filter.
		private void OnColumnHeaderPreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DataGrid dataGrid = this.FindAncestor<DataGrid>(sender as DataGridColumnHeader);
			DataView dataView2;
			if (dataGrid != null && (dataView2 = (dataGrid.ItemsSource as DataView)) != null)
			{
				dataGrid.Items.SortDescriptions.Clear();
				dataView2.RowFilter = string.Empty;
				// Besides clearing the sort and the filter, this selects the first row and blanks
				// every header label and filter box.
				dataGrid.SelectedIndex = 0;
				ResetColumnHeaders(dataGrid);
				SetRowsEnabled(dataGrid, enabled: true);
			}
		}
	}
}
