/*
 * Lets the user pick which columns of a table to export, and in what order, then writes them as
 * HTML, as Excel plus CSV, as text or as XML, or shows them in a preview. Column names move
 * between the availableColumns and selectedColumns lists. The preview and XML modes start with
 * "Cislo" selected, keep it there and need at least two columns. On confirm, BuildExportTable or
 * RebuildExportTable copies the source table, reorders and trims it to the selected columns, and
 * leaves the result in exportTable for the export branches. The owning MainWindow supplies the
 * folder, the file-name parts, the header lines and the writers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Spire.DataExport.Common;
using XLS = Spire.DataExport.XLS;
using TXT = Spire.DataExport.TXT;
using static App.ParamEditor.AppConstants;

namespace App.ParamEditor
{
	/// <summary>
	/// Interakční logika pro ExportWindow.xaml
	/// </summary>
	public sealed partial class ExportWindow : Window
	{
		/// <summary>
		/// Scratch copy of the source table. The build methods replace it with a fresh copy before
		/// reordering and trimming its columns, so the source is not edited through it.
		/// </summary>
		internal DataTable workTable;

		/// <summary>
		/// Table handed in by the owner. It is read for its column list and copied, never edited
		/// here.
		/// </summary>
		internal DataTable sourceTable;

		/// <summary>
		/// Same reference as sourceTable after construction. LoadDataColumns takes its column names
		/// from here.
		/// </summary>
		internal DataTable allColumnsTable;

		/// <summary>
		/// Result of the last build: only the selected columns, in list order, with every row
		/// imported.
		/// </summary>
		internal DataTable exportTable;

		private MainWindow editor;

		/// <summary>
		/// Radio that raised the previous FormatRadio_Checked call, compared on the next call.
		/// </summary>
		private RadioButton lastCheckedRadio;

		/// <summary>
		/// Name part placed between the export name and the timestamp in every output file name.
		/// </summary>
		internal string outputFileName;

		internal string statusText;

		internal Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure archive;

		// The archive window hands over the shown table, the name its files take and the archive
		// (the calculator's ExportWindow constructor, which ArchiveWindow3 calls the same way).
		public ExportWindow(MainWindow owner, DataTable table, string name, Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure archive)
		{
			InitializeComponent();
			editor = owner;
			sourceTable = table;
			// Starts as a copy, so the Clear in the build methods never touches the caller's rows.
			workTable = table.Copy();
			allColumnsTable = table;
			outputFileName = name;
			statusText = name;
			this.archive = archive;
			editor.ConfigureWindowLayout(this);
			FillAvailableColumns(sourceTable);
		}

		public void HandleCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Appends every column name and selects the first. It does not clear the list first, so
		/// callers clear it when rebuilding. A null table leaves the list unchanged.
		/// </summary>
		private void FillAvailableColumns(DataTable table)
		{
			if (table != null)
			{
				foreach (DataColumn column in table.Columns)
				{
					availableColumns.Items.Add(column.ColumnName);
				}
				availableColumns.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Moves the highlighted available column to the end of the selected list. In XML mode
		/// adding stops at two columns, and in preview or XML mode confirm stays off below two.
		/// With nothing highlighted, the resulting exception is shown as a message.
		/// </summary>
		private void AddButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				confirmButton.IsEnabled = true;
				if (availableColumns.Items.Count > 0)
				{
					selectedColumns.Items.Add(availableColumns.SelectedItem.ToString());
					availableColumns.Items.Remove(availableColumns.SelectedItem);
					if (dataRadio.IsChecked == true && selectedColumns.Items.Count == 2)
					{
						addButton.IsEnabled = false;
					}
					if ((bool)previewRadio.IsChecked || (bool)dataRadio.IsChecked)
					{
						if (selectedColumns.Items.Count < 2)
						{
							confirmButton.IsEnabled = false;
						}
					}
				}
			}
			catch (Exception obj)
			{
				editor.ShowMessage(obj.Message);
			}
			// Highlights the first remaining available column and the column just added, ready for
			// the next click.
			if (availableColumns.Items.Count > 0)
			{
				availableColumns.SelectedIndex = 0;
			}
			selectedColumns.SelectedIndex = selectedColumns.Items.Count - 1;
		}

		private void AddAllButton_Click(object sender, RoutedEventArgs e)
		{
			// ListBox.SelectAll throws in Single mode, so the mode is switched to Multiple for the
			// copy and set back afterwards.
			availableColumns.SelectionMode = SelectionMode.Multiple;
			availableColumns.SelectAll();
			foreach (object selectedItem in availableColumns.SelectedItems)
			{
				selectedColumns.Items.Add(selectedItem);
			}
			// Clearing only after the loop keeps the enumeration of SelectedItems valid.
			availableColumns.Items.Clear();
			selectedColumns.SelectedIndex = 0;
			availableColumns.SelectionMode = SelectionMode.Single;
		}

		/// <summary>
		/// Starts the choice over: preview and XML modes return to only "Cislo" selected, and other
		/// modes to every column available.
		/// </summary>
		private void ResetColumns_Click(object sender, RoutedEventArgs e)
		{
			if (addAllButton != null)
			{
				addButton.IsEnabled = true;
			}
			availableColumns.Items.Clear();
			selectedColumns.Items.Clear();
			if ((bool)previewRadio.IsChecked || (bool)dataRadio.IsChecked)
			{
				LoadDataColumns();
			}
			else
			{
				FillAvailableColumns(sourceTable);
			}
		}

		/// <summary>
		/// Example: source columns A, B, C, D with C then A selected. SetOrdinal gives C, A, B, D,
		/// num becomes 2, and the trimming drops D and B, leaving C, A. With nothing selected num
		/// stays 0 and every column is removed.
		/// </summary>
		private void BuildExportTable()
		{
			workTable.Clear();
			workTable = sourceTable.Copy();
			int num = 0;
			for (int i = 0; i < selectedColumns.Items.Count; i++)
			{
				workTable.Columns[selectedColumns.Items[i].ToString()].SetOrdinal(i);
				num = i + 1;
			}
			int num2 = 0;
			// The inner loop trims to num columns on the first pass, so later passes remove
			// nothing.
			while (num2 < workTable.Columns.Count)
			{
				while (workTable.Columns.Count != num)
				{
					workTable.Columns.RemoveAt(workTable.Columns.Count - 1);
				}
				num2++;
			}
			// Clone copies only the schema; the rows arrive through ImportRow.
			exportTable = workTable.Clone();
			// With false, this call and the one below leave the table unchanged.
			ConvertDateColumns(false);
			foreach (DataRow row in workTable.Rows)
			{
				exportTable.ImportRow(row);
			}
			FormatDateValues(false);
		}

		/// <summary>
		/// When convert is true, turns each DateTime column into a string column. ADO.NET allows a
		/// DataType change only while a column holds no data, so this must run on the empty clone.
		/// </summary>
		internal void ConvertDateColumns(bool convert)
		{
			for (int i = 0; i < exportTable.Columns.Count; i++)
			{
				if (convert && exportTable.Columns[i].DataType == typeof(DateTime))
				{
					exportTable.Columns[i].DataType = typeof(string);
				}
			}
		}

		/// <summary>
		/// When format is true, rewrites column index 1 of each row through editor.FormatShortDate
		/// if it holds a string that DateTime.TryParse accepts. Other values are left as they are.
		/// </summary>
		internal void FormatDateValues(bool format)
		{
			if (format)
			{
				for (int i = 0; i < exportTable.Rows.Count; i++)
				{
					if (exportTable.Rows[i].ItemArray[1] is string)
					{
						string target = (string)exportTable.Rows[i].ItemArray[1];
						DateTime value2;
						if (DateTime.TryParse(target, out value2))
						{
							exportTable.Rows[i].SetField<string>(1, editor.FormatShortDate(value2));
						}
					}
				}
			}
		}

		/// <summary>
		/// On each mode change, resets both lists to all columns available and re-enables adding.
		/// Preview and XML then switch to the layout with "Cislo" preselected, and XML also
		/// disables Add all so its two-column limit cannot be bypassed.
		/// </summary>
		private void FormatRadio_Checked(object sender, RoutedEventArgs e)
		{
			availableColumns.Items.Clear();
			selectedColumns.Items.Clear();
			FillAvailableColumns(sourceTable);
			if (lastCheckedRadio == previewRadio || lastCheckedRadio == dataRadio)
			{
				selectedColumns.Items.Clear();
			}
			if (addAllButton != null)
			{
				addButton.IsEnabled = true;
			}
			if (addAllButton != null)
			{
				addAllButton.IsEnabled = true;
			}
			if (sender == previewRadio || sender == dataRadio)
			{
				availableColumns.Items.Clear();
				selectedColumns.Items.Clear();
				if (sender == dataRadio)
				{
					addAllButton.IsEnabled = false;
				}
				LoadDataColumns();
			}
			lastCheckedRadio = (RadioButton)sender;
		}

		/// <summary>
		/// Selects "Cislo" if the table has it, lists every column as available, then removes
		/// "Cislo" from that list. Without such a column, the selected list stays empty and the
		/// Remove does nothing.
		/// </summary>
		private void LoadDataColumns()
		{
			int num = 0;
			while (num < allColumnsTable.Columns.Count)
			{
				if (allColumnsTable.Columns[num].ColumnName == "Cislo")
				{
					selectedColumns.Items.Add(allColumnsTable.Columns[num].ColumnName);
				}
				num++;
			}
			FillAvailableColumns(allColumnsTable);
			availableColumns.Items.Remove("Cislo");
			availableColumns.SelectedIndex = 0;
		}

		private void ConfirmButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Base name is the folder, the export name, outputFileName and the local time as
				// yyyy_MM_dd_HH_mm_ss, joined by underscores. Each branch adds its own extension.
				string fileName = editor.ExportFolder + editor.BuildExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.VypisDT, editor.TreeSnapshot) + "_" + outputFileName + "_" + $"{DateTime.Now:yyyy_MM_dd_HH_mm_ss}";
				// Each checked mode radio runs its branch. Any exception stops the export and is
				// shown with an error prefix.
				if (structuredFileRadio.IsChecked == true)
				{
					BuildExportTable();
					editor.ExportReportToPdf(exportTable, new ExportSettings
					{
						Kind = ExportKind.HTML
					}, fileName + ".html", editor.TreeSnapshot);
				}
				if (excelRadio.IsChecked == true)
				{
					BuildExportTable();
					XLS.WorkSheet workSheet = new XLS.WorkSheet();
					XLS.CellExport cellExport = new XLS.CellExport();
					cellExport.AutoFitColWidth = true;
					((FormatTextExport)cellExport).DataFormats.CultureName = MainApplication.GetUiCulture().Name;
					cellExport.SheetOptions.AggregateFormat.Font.Name = "Calibri";
					cellExport.SheetOptions.CustomDataFormat.Font.Name = "Calibri";
					cellExport.SheetOptions.DefaultFont.Name = "Calibri";
					cellExport.SheetOptions.FooterFormat.Font.Name = "Calibri";
					cellExport.SheetOptions.HeaderFormat.Font.Name = "Calibri";
					cellExport.SheetOptions.HyperlinkFormat.Font.Color = XLS.CellColor.Blue;
					cellExport.SheetOptions.HyperlinkFormat.Font.Name = "Calibri";
					cellExport.SheetOptions.HyperlinkFormat.Font.Underline = XLS.XlsFontUnderline.Single;
					((TextExport)cellExport).ActionAfterExport = ActionType.None;
					((System.Collections.CollectionBase)cellExport.Cells).Clear();
					// Column 1 takes its display format from MainApplication.GetConfigValueA.
					cellExport.GetDataParams += delegate(object source, Spire.DataExport.EventArgs.DataParamsEventArgs args)
					{
						if (args.Col == 1)
						{
							args.FormatText = MainApplication.GetConfigValueA();
						}
					};
					// Writes each header line in bold into column 1, one row each, starting at row
					// 1. With n lines from BuildExportHeaderLines, the six customer and device
					// lines plus the blank line fill rows 1 to n+7. HeaderRows takes that count,
					// so the data start below it.
					ushort num = 1;
					List<string> list = editor.BuildExportHeaderLines(editor.TreeSnapshot);
					list.Add(CommonCore.Properties.Resources.sNazevZakaznika + editor.PageLayout.CustomerName);
					list.Add(CommonCore.Properties.Resources.sCisloZakaznika + editor.PageLayout.CustomerNumber);
					list.Add(CommonCore.Properties.Resources.sTypPlynomeru + editor.PageLayout.MeterType);
					list.Add(CommonCore.Properties.Resources.sPlynomerCislo + editor.PageLayout.MeterNumber);
					list.Add(CommonCore.Properties.Resources.sTypPristroje + editor.PageLayout.DeviceType);
					list.Add(CommonCore.Properties.Resources.sVyrobniCisloPristroje + editor.PageLayout.DeviceSerialNumber);
					list.Add(string.Empty);
					for (int i = 0; i < list.Count; i++)
					{
						XLS.Cell cell = cellExport.AddString((ushort)1, num++, list[i]);
						cell.Format.Font.Bold = true;
						workSheet.Cells.Add(cell);
					}
					workSheet.HeaderRows = list.Count;
					// Column names get their units and the table gets the UI culture before it is
					// set on the sheet.
					DataTable dataTable = editor.RenameColumnsWithUnits(exportTable, editor.TreeSnapshot);
					dataTable.Locale = MainApplication.GetUiCulture();
					workSheet.DataTable = dataTable;
					workSheet.DataSource = ExportSource.DataTable;
					workSheet.StartDataCol = 0;
					for (int i = 0; i < workSheet.DataTable.Columns.Count; i++)
					{
						workSheet.SetColumnWidth(Convert.ToUInt16(i), 25);
					}
					cellExport.Sheets.Add(workSheet);
					cellExport.SaveToFile(fileName + ".xls");
					// The same header lines and table are also written as a CSV beside the .xls.
					editor.WriteTableToFile(list, workSheet.DataTable, fileName + ".csv");
					editor.ShowExportedMessage(fileName + ".xls", CommonCore.Properties.Resources.sPrikazProveden);
				}
				if (textRadio.IsChecked == true)
				{
					BuildExportTable();
					TXT.TXTExport tXTExport = new TXT.TXTExport();
					((FormatTextExport)tXTExport).DataFormats.CultureName = MainApplication.GetUiCulture().Name;
					((ExportBase)tXTExport).DataSource = ExportSource.DataTable;
					((ExportBase)tXTExport).DataTable = editor.TrimColumnNames(exportTable);
					((TextExport)tXTExport).ActionAfterExport = ActionType.None;
					// fileName itself gains the extension, so the message shows the full name.
					fileName += ".txt";
					tXTExport.SaveToFile(fileName);
					editor.ShowExportedMessage(fileName, CommonCore.Properties.Resources.sPrikazProveden);
				}
				if (previewRadio.IsChecked == true)
				{
					// The preview rebuilds without the date calls and receives this window.
					RebuildExportTable();
					new PreviewWindow(editor, this).Show();
				}
				if (dataRadio.IsChecked == true)
				{
					BuildExportTable();
					// The XML export is passed an empty file name.
					editor.ExportReportToPdf(exportTable, new ExportSettings
					{
						Kind = ExportKind.XML
					}, string.Empty, editor.TreeSnapshot);
				}
			}
			catch (Exception ex)
			{
				editor.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
			}
		}

		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
		}

		/// <summary>
		/// Same reordering and trimming as BuildExportTable, so column types stay as in the source.
		/// </summary>
		public void RebuildExportTable()
		{
			workTable.Clear();
			workTable = sourceTable.Copy();
			int keptColumns = 0;
			for (int i = 0; i < selectedColumns.Items.Count; i++)
			{
				workTable.Columns[selectedColumns.Items[i].ToString()].SetOrdinal(i);
				keptColumns = i + 1;
			}
			int pass = 0;
			while (pass < workTable.Columns.Count)
			{
				while (workTable.Columns.Count != keptColumns)
				{
					workTable.Columns.RemoveAt(workTable.Columns.Count - 1);
				}
				pass++;
			}
			exportTable = workTable.Clone();
			foreach (DataRow row in workTable.Rows)
			{
				exportTable.ImportRow(row);
			}
		}

		private void SelectedColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Preview and XML keep the two-column minimum of AddButton_Click.
			if (selectedColumns.Items.Count > 0 && !(((bool)previewRadio.IsChecked || (bool)dataRadio.IsChecked) && selectedColumns.Items.Count < 2))
			{
				confirmButton.IsEnabled = true;
			}
			else
			{
				confirmButton.IsEnabled = false;
			}
		}

		/// <summary>
		/// In preview and XML modes "Cislo" must stay selected, so LoadDataColumns rebuilds both
		/// lists instead of moving every column back.
		/// </summary>
		private void RemoveAllButton_Click(object sender, RoutedEventArgs e)
		{
			if (addAllButton != null)
			{
				addButton.IsEnabled = true;
			}
			if ((bool)previewRadio.IsChecked || (bool)dataRadio.IsChecked)
			{
				availableColumns.Items.Clear();
				selectedColumns.Items.Clear();
				LoadDataColumns();
			}
			else
			{
				// Same Multiple-mode switch as in AddAllButton_Click, because SelectAll needs it.
				selectedColumns.SelectionMode = SelectionMode.Multiple;
				selectedColumns.SelectAll();
				foreach (object selectedItem in selectedColumns.SelectedItems)
				{
					availableColumns.Items.Add(selectedItem);
				}
				selectedColumns.Items.Clear();
				availableColumns.SelectedIndex = 0;
				selectedColumns.SelectionMode = SelectionMode.Single;
			}
		}

		/// <summary>
		/// Moves the highlighted selected column to the end of the available list, except "Cislo"
		/// in preview or XML mode, which is kept. Afterwards the first selected column and the
		/// returned column are highlighted.
		/// </summary>
		private void RemoveButton_Click(object sender, RoutedEventArgs e)
		{
			if (selectedColumns.SelectedItem != null)
			{
				if (addAllButton != null)
				{
					addButton.IsEnabled = true;
				}
				if (((bool)previewRadio.IsChecked || (bool)dataRadio.IsChecked) && (string)selectedColumns.SelectedItem == "Cislo")
				{
					return;
				}
				try
				{
					if (selectedColumns.Items.Count > 0)
					{
						availableColumns.Items.Add(selectedColumns.SelectedItem.ToString());
						selectedColumns.Items.Remove(selectedColumns.SelectedItem);
					}
				}
				catch (Exception ex)
				{
					editor.ShowMessage(ex.Message);
				}
				if (selectedColumns.Items.Count > 0)
				{
					selectedColumns.SelectedIndex = 0;
				}
				availableColumns.SelectedIndex = availableColumns.Items.Count - 1;
			}
		}
	}
}
