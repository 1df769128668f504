/*
 * Lets the user move column names between an available list and an ordered selected list, then
 * builds ExportTable from SourceTable with exactly those columns in that order and hands it to the
 * export chosen by the radio buttons. For XLS, Sheet and Text the lists are filled from
 * SourceTable. For Preview and Data they are filled from SchemaTable, and the column named by
 * StringTable.Get(-434668525) is preselected and pinned. The item order of SelectedColumns is the
 * only record of the user's choice, and every export branch rebuilds ExportTable from it before
 * reading it.
 */
namespace App;

using static AHoHASP.HASP;
using CommonCore;
using CommonCore.Properties;
using Spire.DataExport.Common;
using Spire.DataExport.EventArgs;
using Spire.DataExport.TXT;
using Spire.DataExport.XLS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.DataFabric.PARAM;


/// <summary>
/// Interakční logika pro ExportWindow2.xaml
/// </summary>

public sealed partial class ExportWindow2 : System.Windows.Window
	{
		/// <summary>
		/// Scratch copy of SourceTable that each build reorders and trims; it is replaced by a
		/// fresh copy on every build, so it must be non-null before the first one.
		/// </summary>
		internal DataTable WorkingTable;

		/// <summary>
		/// Full archive data; every build copies it, so every name in SelectedColumns must be one
		/// of its columns.
		/// </summary>
		internal DataTable SourceTable;

		/// <summary>
		/// Supplies the column names offered in Preview and Data modes.
		/// </summary>
		internal DataTable SchemaTable;

		/// <summary>
		/// Result of the last build, holding only the selected columns with their rows; the export
		/// calls read it.
		/// </summary>
		internal DataTable ExportTable;

		private MainWindow mainWindow;

		/// <summary>
		/// Option that was checked before the current one, set at the end of Option_Checked.
		/// </summary>
		private RadioButton lastOption;

		internal string FilePrefix;

		internal string SavedFileName;

		internal ArchiveStructure Archive;

		/// <summary>
		/// Opens on one archive table: its columns are offered for export, name prefixes the file
		/// name. The same steps as the Configuration version of this window (ExportWindow); the
		/// editable flag is not kept there either.
		/// </summary>
		public ExportWindow2(MainWindow mainWindow, DataTable table, string name, bool editable, ArchiveStructure archive)
	{
			InitializeComponent();
			this.mainWindow = mainWindow;
			SourceTable = table;
			WorkingTable = table.Copy();
			SchemaTable = table;
			FilePrefix = name;
			Archive = archive;
			mainWindow.ConfigureWindow(this);
			FillAvailableColumns(SourceTable);
		}

		public void OnEmptyCommand(object sender, ExecutedRoutedEventArgs e)
	{
		}

		public void OnCloseCommand(object sender, ExecutedRoutedEventArgs e)
	{
			this.Close();
		}

		/// <summary>
		/// Appends each column name as a plain string, so later Remove calls can match items by
		/// value; it does nothing for a null table.
		/// </summary>
		private void FillAvailableColumns(DataTable table)
	{
			if (table != null)
			{
				foreach (DataColumn dataColumn in table.Columns)
				{
					AvailableColumns.Items.Add(dataColumn.ColumnName);
				}
				AvailableColumns.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Moves the highlighted available name to the end of the selected list. A null
		/// SelectedItem throws inside the try and is reported through ShowMessage rather than
		/// escaping.
		/// </summary>
		private void AddButton_Click(object sender, RoutedEventArgs e)
	{
			try
			{
				ExportButton.IsEnabled = true;
				if (AvailableColumns.Items.Count > 0)
				{
					SelectedColumns.Items.Add(AvailableColumns.SelectedItem.ToString());
					AvailableColumns.Items.Remove(AvailableColumns.SelectedItem);
					// In Data mode, adding stops once two columns are selected, the pinned one
					// plus one more.
					if (DataOption.IsChecked == true && SelectedColumns.Items.Count == 2)
					{
						if (DataOption.IsChecked == true)
						{
							AddButton.IsEnabled = false;
						}
					}
					if ((PreviewOption.IsChecked == true || DataOption.IsChecked == true) && SelectedColumns.Items.Count < 2)
					{
						ExportButton.IsEnabled = false;
					}
				}
			}
			catch (Exception ex)
			{
				mainWindow.ShowMessage(ex.Message);
			}
			if (AvailableColumns.Items.Count > 0)
			{
				AvailableColumns.SelectedIndex = 0;
			}
			// Selecting the new last item raises SelectedColumns_SelectionChanged, which sets
			// ExportButton from the item count.
			SelectedColumns.SelectedIndex = SelectedColumns.Items.Count - 1;
		}

		private void AddAllButton_Click(object sender, RoutedEventArgs e)
	{
			// ListBox.SelectAll throws in Single mode, so the mode is switched to Multiple for the
			// copy and back to Single afterwards.
			AvailableColumns.SelectionMode = SelectionMode.Multiple;
			AvailableColumns.SelectAll();
			foreach (object item in AvailableColumns.SelectedItems)
			{
				SelectedColumns.Items.Add(item);
			}
			AvailableColumns.Items.Clear();
			SelectedColumns.SelectedIndex = 0;
			AvailableColumns.SelectionMode = SelectionMode.Single;
		}

		private void RemoveAllButton_Click(object sender, RoutedEventArgs e)
	{
			if (AddAllButton != null)
			{
				AddButton.IsEnabled = true;
			}
			// In Preview and Data the lists are rebuilt from the schema, so the pinned column
			// returns to the selected list instead of being moved back.
			if (PreviewOption.IsChecked == true || DataOption.IsChecked == true)
			{
				AvailableColumns.Items.Clear();
				SelectedColumns.Items.Clear();
				FillSchemaColumns();
			}
			else
			{
				SelectedColumns.SelectionMode = SelectionMode.Multiple;
				SelectedColumns.SelectAll();
				foreach (object item in SelectedColumns.SelectedItems)
				{
					AvailableColumns.Items.Add(item);
				}
				SelectedColumns.Items.Clear();
				AvailableColumns.SelectedIndex = 0;
				SelectedColumns.SelectionMode = SelectionMode.Single;
			}
		}

		private void RemoveButton_Click(object sender, RoutedEventArgs e)
	{
			if (SelectedColumns.SelectedItem != null)
			{
				if (AddAllButton != null)
				{
					AddButton.IsEnabled = true;
				}
				// The pinned column cannot be removed in Preview or Data mode; the handler returns
				// without changing either list.
				if ((PreviewOption.IsChecked == true || DataOption.IsChecked == true) && (string)SelectedColumns.SelectedItem == StringTable.Get(-434668525))
				{
					return;
				}
				try
				{
					if (SelectedColumns.Items.Count > 0)
					{
						// The removed name goes to the end of the available list, and the last
						// line selects it there.
						AvailableColumns.Items.Add(SelectedColumns.SelectedItem.ToString());
						SelectedColumns.Items.Remove(SelectedColumns.SelectedItem);
					}
				}
				catch (Exception ex)
				{
					mainWindow.ShowMessage(ex.Message);
				}
				if (SelectedColumns.Items.Count > 0)
				{
					SelectedColumns.SelectedIndex = 0;
				}
				AvailableColumns.SelectedIndex = AvailableColumns.Items.Count - 1;
			}
		}

		/// <summary>
		/// Discards the user's choices and refills both lists from the table that the current mode
		/// uses.
		/// </summary>
		private void ResetButton_Click(object sender, RoutedEventArgs e)
	{
			if (AddAllButton != null)
			{
				AddButton.IsEnabled = true;
			}
			AvailableColumns.Items.Clear();
			SelectedColumns.Items.Clear();
			if (PreviewOption.IsChecked == true || DataOption.IsChecked == true)
			{
				FillSchemaColumns();
			}
			else
			{
				FillAvailableColumns(SourceTable);
			}
		}

		private void BuildExportTable()
	{
			// Empties the rows of the previous working table before the field is pointed at a
			// fresh copy.
			WorkingTable.Clear();
			WorkingTable = SourceTable.Copy();
			// Moves each selected column to its list position. For example, source columns A,B,C,D
			// with selection [C,A] become C,A,B,D.
			for (int i = 0; i < SelectedColumns.Items.Count; i++)
			{
				WorkingTable.Columns[SelectedColumns.Items[i].ToString()].SetOrdinal(i);
			}
			int num = SelectedColumns.Items.Count - 1;
			for (int j = 0; j < WorkingTable.Columns.Count; j++)
			{
				// Drops trailing columns until only the selected count remains, so C,A,B,D becomes
				// C,A. With nothing selected the target is zero columns.
				while (WorkingTable.Columns.Count != num + 1)
				{
					WorkingTable.Columns.RemoveAt(WorkingTable.Columns.Count - 1);
				}
			}
			// Clone copies only the schema; the rows are imported one by one below.
			ExportTable = WorkingTable.Clone();
			ConvertDateColumns(convert: false);
			foreach (DataRow dataRow in WorkingTable.Rows)
			{
				ExportTable.ImportRow(dataRow);
			}
			FormatDateValues(convert: false);
		}

		/// <summary>
		/// Changes DateTime columns of ExportTable to string only when convert is true.
		/// </summary>
		internal void ConvertDateColumns(bool convert)
	{
			for (int i = 0; i < ExportTable.Columns.Count; i++)
			{
				if (convert && ExportTable.Columns[i].DataType == typeof(DateTime))
				{
					ExportTable.Columns[i].DataType = typeof(string);
				}
			}
		}

		/// <summary>
		/// When convert is true, a string in column index 1 that DateTime.TryParse accepts under
		/// the current culture is rewritten through mainWindow.FormatTime; other values stay as
		/// they are.
		/// </summary>
		internal void FormatDateValues(bool convert)
	{
			if (convert)
			{
				for (int i = 0; i < ExportTable.Rows.Count; i++)
				{
					if (ExportTable.Rows[i].ItemArray[1] is string)
					{
						string text = (string)ExportTable.Rows[i].ItemArray[1];
						if (DateTime.TryParse(text, out var parsed))
						{
							ExportTable.Rows[i].SetField(1, mainWindow.FormatTime(parsed));
						}
					}
				}
			}
		}

		/// <summary>
		/// Enables Export whenever at least one column is selected, or at least two in Preview and
		/// Data modes, and disables it otherwise.
		/// </summary>
		private void SelectedColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
			if (SelectedColumns.Items.Count > 0 && !((PreviewOption.IsChecked == true || DataOption.IsChecked == true) && SelectedColumns.Items.Count < 2))
			{
				ExportButton.IsEnabled = true;
			}
			else
			{
				ExportButton.IsEnabled = false;
			}
		}

		/// <summary>
		/// Any option change refills both lists from SourceTable and then applies the mode-specific
		/// limits.
		/// </summary>
		private void Option_Checked(object sender, RoutedEventArgs e)
	{
			AvailableColumns.Items.Clear();
			SelectedColumns.Items.Clear();
			FillAvailableColumns(SourceTable);
			if (lastOption == PreviewOption || lastOption == DataOption)
			{
				SelectedColumns.Items.Clear();
			}
			if (AddAllButton != null)
			{
				AddButton.IsEnabled = true;
			}
			if (AddAllButton != null)
			{
				AddAllButton.IsEnabled = true;
			}
			// Preview and Data replace that fill with the schema columns. Data also disables Add
			// All, so together with the two-column limit in AddButton_Click it exports at most two
			// columns.
			if (sender == PreviewOption || sender == DataOption)
			{
				AvailableColumns.Items.Clear();
				SelectedColumns.Items.Clear();
				if (sender == DataOption)
				{
					AddAllButton.IsEnabled = false;
				}
				FillSchemaColumns();
			}
			lastOption = (RadioButton)sender;
		}

		/// <summary>
		/// Puts the pinned column into the selected list first, then offers every other schema
		/// column as available.
		/// </summary>
		private void FillSchemaColumns()
	{
			for (int i = 0; i < SchemaTable.Columns.Count; i++)
			{
				if (SchemaTable.Columns[i].ColumnName == StringTable.Get(-434668525))
				{
					SelectedColumns.Items.Add(SchemaTable.Columns[i].ColumnName);
				}
			}
			FillAvailableColumns(SchemaTable);
			AvailableColumns.Items.Remove(StringTable.Get(-434668525));
			AvailableColumns.SelectedIndex = 0;
		}

		private void ExportButton_Click(object sender, RoutedEventArgs e)
	{
			try
			{
				string numberDecimalSeparator = CommonCore.CultureHelper.zvolenyCulture.NumberFormat.NumberDecimalSeparator;
				// The base path is the archive folder, export name, a separator, FilePrefix and a
				// timestamp formatted from DateTime.Now; each branch appends its own extension.
				string text = mainWindow.ArchiveFolder + mainWindow.GetExportName((TYPE_NAME_DT)3, mainWindow.selectedTree) + StringTable.Get(-434671296) + FilePrefix + string.Format(StringTable.Get(-434678419), DateTime.Now);
				if (XlsOption.IsChecked == true)
				{
					BuildExportTable();
					AccessKind.ReportRequest xlsSettings = default(AccessKind.ReportRequest);
					xlsSettings.Mode = AccessKind.ReportMode.Excel;
					mainWindow.ExportReport(ExportTable, xlsSettings, text + StringTable.Get(-434671320), mainWindow.selectedTree);
				}
				if (SheetOption.IsChecked == true)
				{
					BuildExportTable();
					// The cell export runs under the invariant culture, and the chosen culture is
					// restored by the nastavCulture(null) call after SaveToFile, or in the catch
					// below when the export throws.
					CommonCore.CultureHelper.nastavCulture(CultureInfo.InvariantCulture);
					WorkSheet workSheet = new WorkSheet();

					CellExport cellExport = new CellExport();
					cellExport.AutoFitColWidth = true;

					mainWindow.ConfigureExport(cellExport);
					cellExport.SheetOptions.AggregateFormat.Font.Name = StringTable.Get(-434678516);
					cellExport.SheetOptions.CustomDataFormat.Font.Name = StringTable.Get(-434678516);
					cellExport.SheetOptions.DefaultFont.Name = StringTable.Get(-434678516);
					cellExport.SheetOptions.FooterFormat.Font.Name = StringTable.Get(-434678516);
					cellExport.SheetOptions.HeaderFormat.Font.Name = StringTable.Get(-434678516);
					cellExport.SheetOptions.HyperlinkFormat.Font.Color = CellColor.Blue;
					cellExport.SheetOptions.HyperlinkFormat.Font.Name = StringTable.Get(-434678516);
					cellExport.SheetOptions.HyperlinkFormat.Font.Underline = XlsFontUnderline.Single;
					cellExport.ActionAfterExport = ActionType.None;
					((System.Collections.CollectionBase)cellExport.Cells).Clear();
					cellExport.GetDataParams += OnGetDataParams;
					ushort num = 1;
					List<string> list = mainWindow.BuildReportHeader(mainWindow.selectedTree);
					list.Add(CommonCore.Properties.Resources.sNazevZakaznika + mainWindow.Access.CustomerName);
					list.Add(CommonCore.Properties.Resources.sCisloZakaznika + mainWindow.Access.CustomerNumber);
					list.Add(CommonCore.Properties.Resources.sTypPlynomeru + mainWindow.Access.MeterType);
					list.Add(CommonCore.Properties.Resources.sPlynomerCislo + mainWindow.Access.MeterNumber);
					list.Add(CommonCore.Properties.Resources.sTypPristroje + mainWindow.Access.DeviceType);
					list.Add(CommonCore.Properties.Resources.sVyrobniCisloPristroje + mainWindow.Access.DeviceSerialNumber);
					list.Add(string.Empty);
					// Each header line goes bold into column 1 on consecutive rows, because num is
					// incremented after each use.
					for (int i = 0; i < list.Count; i++)
					{
						Cell cell = cellExport.AddString(1, num++, list[i]);
						cell.Format.Font.Bold = true;
						workSheet.Cells.Add(cell);
					}
					// Tells the sheet how many rows the header fills, so the data table is written
					// below it.
					workSheet.HeaderRows = list.Count;
					DataTable dataTable = mainWindow.AddUnitsToColumns(ExportTable, mainWindow.selectedTree);
					dataTable.Locale = CommonCore.CultureHelper.zvolenyCulture;
					workSheet.DataTable = dataTable;
					workSheet.DataSource = ExportSource.DataTable;
					workSheet.StartDataCol = 0;
					for (int j = 0; j < workSheet.DataTable.Columns.Count; j++)
					{
						workSheet.SetColumnWidth(Convert.ToUInt16(j), 25);
					}
					cellExport.Sheets.Add(workSheet);
					cellExport.SaveToFile(text + StringTable.Get(-434671240));
					CommonCore.CultureHelper.nastavCulture(null);
					// Writes the same header and data table to a second file with a different
					// extension.
					mainWindow.WriteTableToFile(list, workSheet.DataTable, text + StringTable.Get(-434667992));
					mainWindow.ShowFileMessage(text + StringTable.Get(-434671240), CommonCore.Properties.Resources.sPrikazProveden);
					// This message appears only when HaspInfo.jeTovarniKlic is true and the sheet
					// has more than 65000 data rows.
					if (HaspInfo.jeTovarniKlic && workSheet.DataTable.Rows.Count > 65000)
					{
						mainWindow.ShowMessage(StringTable.Get(-434678472));
					}
				}
				if (TextOption.IsChecked == true)
				{
					BuildExportTable();

					// The text export uses the chosen culture's name for its data formats and
					// column names trimmed by TrimColumnNames.
					TXTExport tXTExport = new TXTExport();
					((FormatTextExport)tXTExport).DataFormats.CultureName = CultureHelper.zvolenyCulture.Name;
					((ExportBase)tXTExport).DataSource = ExportSource.DataTable;
					((ExportBase)tXTExport).DataTable = mainWindow.TrimColumnNames(ExportTable);
					((TextExport)tXTExport).ActionAfterExport = ActionType.None;
					text += StringTable.Get(-434678173);
					tXTExport.SaveToFile(text);
					mainWindow.ShowFileMessage(text, CommonCore.Properties.Resources.sPrikazProveden);
				}
				if (PreviewOption.IsChecked == true)
				{
					// Preview builds the table without the date-handling calls and passes this
					// window to ChartWindow2 together with mainWindow.
					BuildPreviewTable();
					ChartWindow2 chartWindow = new ChartWindow2(mainWindow, this);
					chartWindow.Show();
				}
				if (DataOption.IsChecked == true)
				{
					BuildExportTable();
					AccessKind.ReportRequest settings = default(AccessKind.ReportRequest);
					settings.Mode = AccessKind.ReportMode.Report;
					// The report is given an empty file name.
					mainWindow.ExportReport(ExportTable, settings, string.Empty, mainWindow.selectedTree);
				}
			}
			catch (Exception ex)
			{
				CommonCore.CultureHelper.nastavCulture(null);
				mainWindow.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
			}
		}

		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
	{
		}

		/// <summary>
		/// Builds ExportTable like BuildExportTable, with the same reorder and trim steps, but
		/// leaves out the ConvertDateColumns and FormatDateValues calls.
		/// </summary>
		public void BuildPreviewTable()
	{
			WorkingTable.Clear();
			WorkingTable = SourceTable.Copy();
			for (int i = 0; i < SelectedColumns.Items.Count; i++)
			{
				WorkingTable.Columns[SelectedColumns.Items[i].ToString()].SetOrdinal(i);
			}
			int num = SelectedColumns.Items.Count - 1;
			for (int j = 0; j < WorkingTable.Columns.Count; j++)
			{
				while (WorkingTable.Columns.Count != num + 1)
				{
					WorkingTable.Columns.RemoveAt(WorkingTable.Columns.Count - 1);
				}
			}
			ExportTable = WorkingTable.Clone();
			foreach (DataRow dataRow in WorkingTable.Rows)
			{
				ExportTable.ImportRow(dataRow);
			}
		}

		/// <summary>
		/// Gives every cell in column 1 the CultureHelper.FormatCasu format string while the sheet
		/// is exported.
		/// </summary>
		private void OnGetDataParams(object sender, DataParamsEventArgs e)
	{
			if (e.Col == 1)
			{
				e.FormatText = CultureHelper.FormatCasu;
			}
		}
	}
