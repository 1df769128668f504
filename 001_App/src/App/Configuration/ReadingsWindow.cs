/*
 * Reads a device's current values, shows them in an editable grid, plots each node as a chart line
 * and keeps a history of reads for export. The live constructor sets up the grid, a snapshot of
 * the first readings, one chart series per node, the export columns and the interval control.
 * StartRead asks the main window for a new read. If the device serial, type or parameter CRC
 * changed, it replaces this panel. Otherwise it rebinds the grid, adds an export row and adds
 * chart points. A confirmed cell edit goes back through StartRead to write the value. Node index
 * i, series i and grid row i are treated as the same channel throughout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using Spire.DataExport.Common;
using Spire.DataExport.TXT;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static AHoHASP.HASP;
using DataRow = System.Data.DataRow;
using System.IO;
using CommonCore;
using Properties = CommonCore.Properties;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
  /// <summary>
  /// Interaction logic for ReadingsWindow.xaml
  /// </summary>
  public sealed partial class ReadingsWindow : Window
  {
    /// <summary>
    /// Table bound to the grid; ApplyStructure replaces it with a new table from TotDataTable on
    /// every call.
    /// </summary>
    public DataTable Readings;
    /// <summary>
    /// String table: a time column followed by one column per node Mark, with one row added per
    /// successful read.
    /// </summary>
    public DataTable ExportTable;
    private PARAM.ActualStructure actualStructure;
    /// <summary>
    /// Parameter CRC from construction or the last reload; a read reporting a different CRC
    /// triggers ReloadStructureAsync.
    /// </summary>
    private ushort parameterCrc;
    public ViewModes.ButtonAction ReadMode;
    private MainWindow mainWindow;
    public double EditedValue;
    public double OriginalValue;
    /// <summary>
    /// Set only when a TextBox editor finished a cell edit; OnRowEditEnding writes to the device
    /// only when this is true.
    /// </summary>
    private bool valueEdited;
    internal DateTime structureTime;
    internal DateTime lastReadTime;
    /// <summary>
    /// True while a user-started read is pending; it changes the second read argument in StartRead.
    /// </summary>
    public bool ReadRequested;
    /// <summary>
    /// Row-by-row snapshot of the first readings, used as the base of the difference export.
    /// </summary>
    public DataTable OriginalTable = new DataTable();
    internal ChartControl chart = new ChartControl();
    private XYDiagram2D diagram = new XYDiagram2D();
    private List<LineSeries2D> series = new List<LineSeries2D>();
    private DataTable exportData = new DataTable();
    /// <summary>
    /// Chart channel of interest; -1 means none chosen yet, which makes SelectDefaultChannel search
    /// for a default.
    /// </summary>
    internal int SelectedSeriesIndex = -1;

    /// <summary>
    /// Creates one line series per node and adds it to the diagram, so AddChartPoints can address
    /// series by node index.
    /// </summary>
    internal void CreateChartSeries(Telves.Comms.Core.DataFabric.PARAM.ActualStructure setup)
    {
      series = new List<LineSeries2D>();
      for (int i = 0; i < setup.Nodes.Count; i++)
      {
        LineSeries2D lineSeries2D = new LineSeries2D();
        // Qualitative scale places each time stamp as its own category instead of on a continuous
        // time axis.
        lineSeries2D.ArgumentScaleType = DevExpress.Xpf.Charts.ScaleType.Qualitative;
        lineSeries2D.CheckedInLegend = false;
        series.Add(lineSeries2D);
      }

      for (int i = 0; i < series.Count; i++) diagram.Series.Add(series[i]);
    }

    /// <summary>
    /// With no channel chosen, takes the first node of type VELICINA_REAL32 whose Jednotky contains
    /// "OC", "%RH", "kPa" or "cm"; for example, node 0 as a counter and node 1 as REAL32 in "kPa"
    /// gives 1. If no node matches, the index stays -1. Otherwise it adopts the grid's current
    /// selection.
    /// </summary>
    internal void SelectDefaultChannel()
    {
      if (SelectedSeriesIndex == -1)
      {
        for (int i = 0; i < actualStructure.Nodes.Count; i++)
          if (((OBJEKTDATA) actualStructure.Nodes[i].Velicina).Typ == TYP.VELICINA_REAL32 && (((VELICINAJEDNDESETINYDATA) ((ANALOGDATA) actualStructure.Nodes[i].Velicina)).Jednotky.Contains("OC") || ((VELICINAJEDNDESETINYDATA) ((ANALOGDATA) actualStructure.Nodes[i].Velicina)).Jednotky.Contains("%RH") || ((VELICINAJEDNDESETINYDATA) ((ANALOGDATA) actualStructure.Nodes[i].Velicina)).Jednotky.Contains("kPa") || ((VELICINAJEDNDESETINYDATA) ((ANALOGDATA) actualStructure.Nodes[i].Velicina)).Jednotky.Contains("cm")))
          {
            SelectedSeriesIndex = i;
            break;
          }
      }
      else if (ValuesGrid.SelectedIndex != -1)
        SelectedSeriesIndex = ValuesGrid.SelectedIndex;

      // The handler is detached so that setting the selection here does not clear the chart
      // through OnSelectionChanged.
      ValuesGrid.SelectionChanged -= OnSelectionChanged;
      ValuesGrid.SelectedIndex = SelectedSeriesIndex;
      ValuesGrid.SelectionChanged += OnSelectionChanged;
    }

    /// <summary>
    /// Adding two columns with the same Mark makes DataTable throw DuplicateNameException, so node
    /// Marks must be distinct.
    /// </summary>
    internal void BuildExportColumns()
    {
      ExportTable = new DataTable();
      ExportTable.Columns.Add(Properties.Resources.sCas, typeof(string));
      for (int i = 0; i < actualStructure.Nodes.Count; i++)
        ExportTable.Columns.Add(new DataColumn(actualStructure.Nodes[i].Mark, typeof(string)));
    }

    /// <summary>
    /// Handles two senders. ReadButton with Immediate or Scheduled checked performs a read.
    /// ReadAgainButton writes EditedValue to the selected node. Any other sender does nothing
    /// except run the finally block. Errors from the commands go to HandleNackError.
    /// </summary>
    internal async void StartRead(object osender, ViewModes.ButtonAction commandTM, bool add, bool forceRead)
    {
      try
      {
        if (osender == ReadButton && (((IntervalTimerControl) OptionsHost.Content).ImmediateRadio.IsChecked == true ||
                                      ((IntervalTimerControl) OptionsHost.Content).ScheduledRadio.IsChecked == true))
        {
          DateTime cas = DateTime.Now;
          ((IntervalTimerControl) OptionsHost.Content).IsTickEnabled = false;

          // The second argument is true except when Immediate is checked and no user request is
          // pending.
          object[] readArgs = new object[2];
          readArgs[0] = mainWindow.CurrentStructure;
          readArgs[1] = true;
          if (((IntervalTimerControl) OptionsHost.Content).ImmediateRadio.IsChecked == true && !ReadRequested)
            readArgs[1] = false;

          bool changed = false;
          structReadData req = await mainWindow.ExecuteCommandAsync(COMMAND.MT, SUB_COMMAND.READSTA, readArgs);

          try
          {
            // A different board serial or type means another device answered, so the whole panel
            // is rebuilt from a fresh INIT.
            if (req.device.InformaceZabezpeceniPristroj.VyrobniCisloDesky !=
                mainWindow.CurrentStructure.ConstParam.VyrobniCisloDesky || req.device.InformaceZabezpeceniPristroj.Typ != ((OBJEKTDATA) mainWindow.CurrentStructure.ConstParam).Typ)
            {
              changed = true;
              await ReloadStructureAsync();
            }

            // The tree structure must be attached before the content is turned into an actual
            // structure.
            req.souborDT.treeStructure = mainWindow.CurrentStructure;
            actualStructure = PARAM.CreateActualStructureFromContentDT(req.souborDT, false);
            if (parameterCrc != actualStructure.ActualInformation.CRCParametru)
            {
              changed = true;
              await ReloadStructureAsync();
            }
          }
          catch (Exception ee)
          {
            // Errors here are shown and the read continues, using whatever value changed already
            // holds.
            mainWindow.ShowErrorMessage(ee.Message);
          }

          // After a reload this instance is no longer the tab's panel, so nothing more is applied
          // to it.
          if (!changed)
          {
            // Passing false rebinds the grid without running the default-channel selection again.
            ApplyStructure(actualStructure, false);

            try
            {
              // The device's own time replaces the local time taken at the start of the read.
              cas = actualStructure.ActualInformation.Cas.GetDateTime();

              structureTime = cas;
              lastReadTime = DateTime.Now;
              if (((IntervalTimerControl) OptionsHost.Content).ImmediateRadio.IsChecked == true)
              {
                // Immediate mode stamps the export row with the device time string.
                TimeLabel.Content = mainWindow.FormatDateShort(cas);

                ExportTable.Rows.Add(ExportTable.NewRow());
                for (int i = 0; i < actualStructure.Nodes.Count; i++)
                {
                  // The time cell is rewritten on each pass of the loop with the same value.
                  ExportTable.Rows[ExportTable.Rows.Count - 1][0] = actualStructure.ActualInformation.Cas.ToString(string.Empty);
                  ExportTable.Rows[ExportTable.Rows.Count - 1][actualStructure.Nodes[i].Mark] = actualStructure.Nodes[i].Value.ToString();
                }
              }

              if (((IntervalTimerControl) OptionsHost.Content).ScheduledRadio.IsChecked == true)
              {
                // Scheduled mode stamps the export row with local time, although the chart still
                // uses the device time.
                TimeLabel.Content = mainWindow.FormatDateShort(cas);

                ExportTable.Rows.Add(ExportTable.NewRow());
                for (int i = 0; i < actualStructure.Nodes.Count; i++)
                {
                  ExportTable.Rows[ExportTable.Rows.Count - 1][0] = DateTime.Now.ToString();
                  ExportTable.Rows[ExportTable.Rows.Count - 1][actualStructure.Nodes[i].Mark] = actualStructure.Nodes[i].Value.ToString();
                }
              }

              AddChartPoints(actualStructure, cas);
            }
            catch (Exception ee)
            {
              mainWindow.ShowErrorMessage(ee.ToString());
            }
          }
        }

        // Write path: finds the node by the type and number held in column 7 of the selected row,
        // then sends EditedValue with a DPM command.
        if (osender == ReadAgainButton)
        {
          PARAM.ActualNodeStructure data =
            PARAM.GetActualNodeStructure((System.Collections.IList) actualStructure.Nodes, ((OBJEKTDATA) (OBJEKTCISLODATA) ((DataRowView) ValuesGrid.SelectedItem).Row.ItemArray[7]).Typ,
              ((OBJEKTCISLODATA) ((DataRowView) ValuesGrid.SelectedItem).Row.ItemArray[7]).Cislo);
          await mainWindow.ExecuteCommandAsync(COMMAND.DPM, SUB_COMMAND.NONE, new object[] { data, EditedValue, PARAM.ActualValueSetup.TYPEVALUE.BAIT_DPM_LOGICYESNO_PRIDEJHODN });
        }
      }
      catch (Exception ee)
      {
        mainWindow.HandleNackError(ee, true);
      }
      finally
      {
        // Runs on both paths and after failures, so the interval tick is enabled again even when
        // the write path never disabled it.
        ReadRequested = false;
        ((IntervalTimerControl)OptionsHost.Content).IsTickEnabled = true;
      }
    }

    internal void AddChartPoints(PARAM.ActualStructure setup, DateTime datumCas)
    {
      for (int i = 0; i < setup.Nodes.Count; i++)
      {
        series[i].Points.Add(new SeriesPoint(datumCas, Math.Round(Convert.ToDouble(setup.Nodes[i].Value), 3)));
        series[i].DisplayName = setup.Nodes[i].Name + "  " + setup.Nodes[i].Mark;
      }
    }

    /// <summary>
    /// Removes the current OSA tab, runs INIT, and builds a new ReadingsWindow from the new
    /// structure in its place. The CRC is also stored on this instance.
    /// </summary>
    internal async Task ReloadStructureAsync()
    {
      mainWindow.RestoreControls();
      mainWindow.RemoveTabByName(mainWindow.GetPageTitle(ViewModes.ButtonAction.OSA));
      var req = await mainWindow.ExecuteCommandAsync(COMMAND.INIT, SUB_COMMAND.NONE, null);
      mainWindow.SetTreeStructure(req.souborDT.treeStructure);
      PARAM.ActualStructure newStructure = PARAM.CreateActualStructureFromContentDT(req.souborDT, false);

      // Updating the CRC here stops StartRead's CRC check on this instance from seeing the same
      // mismatch again.
      parameterCrc = newStructure.ActualInformation.CRCParametru;

      mainWindow.DevicePanel = new ReadingsWindow(mainWindow, newStructure);
      mainWindow.AddPageTab(ViewModes.ButtonAction.OSA, mainWindow.DevicePanel);
      mainWindow.ShowLogMessage(Properties.Resources.sInicializace + " " + Properties.Resources.sOkamH);
    }

    /// <summary>
    /// After a committed TextBox edit, asks for confirmation. Yes sends the value through
    /// StartRead; no restores OriginalValue in column 2. StartRead is not awaited, so the column is
    /// locked again at once.
    /// </summary>
    private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      if (e.EditAction == DataGridEditAction.Commit && valueEdited)
      {
        if (mainWindow.ShowConfirmDialog(Properties.Resources.sZapis + " " + Properties.Resources.sPokracovat) ==
            Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes)
          StartRead(ReadAgainButton, ViewModes.ButtonAction.WRITEGRF, false, true);
        else
          ((DataRowView) ValuesGrid.SelectedItem).Row.SetField(2, OriginalValue);
        ValueColumn.IsReadOnly = true;
      }
    }

    /// <summary>
    /// Only TextBox editors count as a value edit. A commit of text that does not parse keeps the
    /// cell in editing, so the previous EditedValue is not written into the row.
    /// </summary>
    private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
      if (e.EditingElement is TextBox)
      {
        valueEdited = true;
        // The text is parsed twice, once to check it and once to read the value. A cancelled edit
        // with bad text still writes the previous EditedValue into the row.
        if (!mainWindow.ParseField((TextBox) e.EditingElement, ViewModes.FieldKind.DOUBLE).HasError)
          EditedValue = (double) mainWindow.ParseField((TextBox) e.EditingElement, ViewModes.FieldKind.DOUBLE).Value;
        else if (e.EditAction == DataGridEditAction.Commit)
        {
          e.Cancel = true;
          return;
        }
        ((DataRowView) ValuesGrid.SelectedItem).Row.SetField(2, EditedValue);
      }
      else
        valueEdited = false;
    }

    private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Only the series of the newly selected channel stays checked in the legend (the chosen one
      // when a refresh's rebind left no row selected).
      for (int i = 0; i < series.Count; i++)
        series[i].CheckedInLegend = i == (ValuesGrid.SelectedIndex != -1 ? ValuesGrid.SelectedIndex : SelectedSeriesIndex);

      // Clears every series, so the chart starts again from the next read. OriginalValue becomes 0
      // when column 2 does not parse.
      if (ValuesGrid.SelectedItem != null)
      {
        SelectedSeriesIndex = ValuesGrid.SelectedIndex;
        OnClearChartClick(ValuesGrid, null);
        double.TryParse(((DataRowView) ValuesGrid.SelectedItem).Row.ItemArray[2].ToString(), out OriginalValue);
      }
    }

    /// <summary>
    /// Does nothing without a selection. Otherwise it unlocks the value column and opens column 2
    /// of the selected row for editing; OnRowEditEnding locks it again.
    /// </summary>
    private void OnEditValueClick(object sender, RoutedEventArgs e)
    {
      if (ValuesGrid.SelectedIndex == -1)
        return;
      ValueColumn.IsReadOnly = false;
      ValuesGrid.CurrentCell = new DataGridCellInfo(ValuesGrid.Items[ValuesGrid.SelectedIndex], ValuesGrid.Columns[2]);
      ValuesGrid.BeginEdit();
    }

    /// <summary>
    /// The mode radios decide which table is built, and the sender decides the format. Default mode
    /// keeps only the first six columns of the current readings. Second mode copies the read
    /// history. Difference mode compares the first readings with the current ones.
    /// </summary>
    private void OnExportClick(object sender, RoutedEventArgs e)
    {
      try
      {
        exportData.Clear();
        if (DefaultModeRadio.IsChecked == true)
        {
          exportData = Readings.Copy();
          // The inner while removes the trailing columns in the first pass, so the outer loop adds
          // nothing more.
          for (int i = 0; i < exportData.Columns.Count; i++)
            while (exportData.Columns.Count != 6) exportData.Columns.RemoveAt(exportData.Columns.Count - 1);
        }

        if (SecondModeRadio.IsChecked == true) exportData = ExportTable.Copy();

        if (DifferenceModeRadio.IsChecked == true)
        {
          // Rows are matched to Readings by index, so both tables must list the nodes in the same
          // order.
          exportData = OriginalTable.Copy();
          DataColumn istate = Readings.Columns[Properties.Resources.sCurValue];
          exportData.Columns.Add(Properties.Resources.sLastValue, istate.DataType);
          for (int i = 0; i < exportData.Rows.Count; i++)
            exportData.Rows[i][Properties.Resources.sLastValue] = Readings.Rows[i][Properties.Resources.sCurValue];

          exportData.Columns.Add(Properties.Resources.sDif, istate.DataType);
          exportData.Columns.Add(Properties.Resources.sAvg, istate.DataType);

          for (int i = 0; i < exportData.Rows.Count; i++)
            try
            {
              // Difference is the last value minus the first value, rounded to four places; for
              // example, 10.5 then 10.75 gives 0.25. A row whose values do not convert keeps empty
              // difference and average cells.
              exportData.Rows[i][Properties.Resources.sDif] =
                Math.Round(Convert.ToDouble(exportData.Rows[i][Properties.Resources.sLastValue].ToString()) -
                Convert.ToDouble(exportData.Rows[i][Properties.Resources.sCurValue].ToString()), 4).ToString();
              // The average is taken over the read history column whose name equals this row's
              // Mark.
              exportData.Rows[i][Properties.Resources.sAvg] = ComputeAverage(exportData.Rows[i].Field<object>(Properties.Resources.sMark).ToString());
            }
            catch
            {
            }

          // ToList takes a snapshot so that columns can be removed while looping.
          foreach (DataColumn item in exportData.Columns.Cast<DataColumn>().ToList())
          {
            if (item.ColumnName == Properties.Resources.sOkamSTATE ||
                item.ColumnName == Properties.Resources.sZmeryeno ||
                item.ColumnName == Properties.Resources.sOkamMine ||
                item.ColumnName == Properties.Resources.sOkamIndikaceLinkKom ||
                item.ColumnName == Properties.Resources.sOwnMark ||
                item.ColumnName == Properties.Resources.sVelZmeryeno)
            {
              exportData.Columns.Remove(item.ColumnName);
            }
          }
        }

        // Only for the ELGAS OEM are column names replaced with display headers.
        if (mainWindow.OemVersion == OEM_Version.ELGAS)
        {
          for (int i = 0; i < exportData.Columns.Count; i++)
            exportData.Columns[i].ColumnName = GetColumnHeader(exportData.Columns[i].ColumnName);
        }

        if (sender == ExportDataButton)
        {
          string path;
          // Files go under DataFolder, in a subfolder named by BuildFileName for the current
          // structure.
          path = mainWindow.DataFolder + mainWindow.BuildFileName(TYPE_NAME_DT.SER_NUM, mainWindow.CurrentStructure) + "\\" + Properties.Resources.sOkamH + ".txt";
          mainWindow.ExportToExcel(exportData, path);
          mainWindow.NotifyExportResult(path, Properties.Resources.sPrikazProveden);
        }

        if (sender == ExportTextButton)
        {
          // Text export uses the UI culture, dates as "yyyy-MM-dd HH:mm:ss", floats with four
          // decimals, and does nothing after saving.
          TXTExport export = new TXTExport();
          export.DataFormats.CultureName = CalculatorApp.GetUiCulture().Name;
          export.DataSource = ExportSource.DataTable;
          export.DataTable = exportData;
          export.DataFormats.DateTime = "yyyy-MM-dd HH:mm:ss";
          export.DataFormats.Time = "HH:mm";
          export.DataFormats.Float = "0.0000";
          export.ActionAfterExport = ActionType.None;
          string path;
          path = mainWindow.DataFolder + mainWindow.BuildFileName(TYPE_NAME_DT.SER_NUM, mainWindow.CurrentStructure) + "\\" + Properties.Resources.sOkamH + "." + Properties.Resources.sTablePcgf;
          export.SaveToFile(path);
          mainWindow.NotifyExportResult(path, Properties.Resources.sPrikazProveden);
        }

        if (sender == ExportChartButton)
        {
          string path;
          path = mainWindow.DataFolder + mainWindow.BuildFileName(TYPE_NAME_DT.SER_NUM, mainWindow.CurrentStructure) + "\\" + Properties.Resources.sOkamH + "_" +
                 Properties.Resources.sGraf + ".pdf";
          // Chart mode exports the chart control itself to PDF, not a table.
          mainWindow.ExportChartToPdf(path, chart);
        }
      }
      catch (Exception ex)
      {
        // Any failure is only logged, with the sChyba prefix.
        mainWindow.ShowLogMessage(Properties.Resources.sChyba + " " + ex?.ToString());
      }
    }

    /// <summary>
    /// Averages the values in the given Mark column of the read history that parse as doubles in
    /// the current culture. For example, "1.5", "2.5" and "x" give 2. The result is null when no
    /// value parses.
    /// </summary>
    internal string ComputeAverage(string markaCol)
    {
      List<double> list = new List<double>();
      for (int i = 0; i < ExportTable.Rows.Count; i++)
      {
        double txt;
        if (double.TryParse(ExportTable.Rows[i].Field<object>(markaCol).ToString(), out txt))
          list.Add(txt);
      }

      return ((list.Count != 0) ? list.Average().ToString() : null);
    }

    private void OnClearChartClick(object sender, RoutedEventArgs e)
    {
      ClearChartSeries();
    }

    /// <summary>
    /// Keeps the series objects in the diagram and only empties their points and names, so node
    /// indexes stay valid.
    /// </summary>
    internal void ClearChartSeries()
    {
      for (int i = 0; i < series.Count; i++)
      {
        series[i].Points.Clear();
        series[i].DisplayName = string.Empty;
      }
    }

    /// <summary>
    /// Resetting the index to -1 with the handler detached makes SelectDefaultChannel pick the
    /// default channel again after the grid loads and scrolls.
    /// </summary>
    private void OnGridLoaded(object sender, RoutedEventArgs e)
    {
      ValuesGrid.SelectionChanged -= OnSelectionChanged;
      mainWindow.ScrollGridToEnd(ValuesGrid, 1);
      SelectedSeriesIndex = -1;
      ValuesGrid.SelectionChanged += OnSelectionChanged;
      SelectDefaultChannel();
    }

    private void OnLogClick(object sender, RoutedEventArgs e)
    {
      mainWindow.ShowLogMessage(mainWindow.BuildStatusText(actualStructure.ActualInformation));
    }

    /// <summary>
    /// Hides all export buttons, then shows Data and Text for the three table modes and only the
    /// chart button for chart mode.
    /// </summary>
    private void OnModeChecked(object sender, RoutedEventArgs e)
    {
      ExportDataButton.Visibility = Visibility.Collapsed;
      ExportTextButton.Visibility = Visibility.Collapsed;
      ExportChartButton.Visibility = Visibility.Collapsed;
      
      if (DefaultModeRadio.IsChecked == true)
      {
        ExportDataButton.Visibility = Visibility.Visible;
        ExportTextButton.Visibility = Visibility.Visible;
      }

      if (SecondModeRadio.IsChecked == true)
      {
        ExportDataButton.Visibility = Visibility.Visible;
        ExportTextButton.Visibility = Visibility.Visible;
      }

      if (DifferenceModeRadio.IsChecked == true)
      {
        ExportDataButton.Visibility = Visibility.Visible;
        ExportTextButton.Visibility = Visibility.Visible;
      }

      if (ChartModeRadio.IsChecked == true)
      {
        ExportChartButton.Visibility = Visibility.Visible;
      }
    }

    /// <summary>
    /// Maps internal column names to display headers; unknown names are returned unchanged.
    /// </summary>
    internal string GetColumnHeader(string value)
    {
      if (value == Properties.Resources.sCurValue) return Properties.Resources.sSloupecOkamValue;
      if (value == Properties.Resources.sLastValue) return Properties.Resources.sSloupecOkamLastVal;
      if (value == Properties.Resources.sDif) return Properties.Resources.sSloupecOkamDif;
      if (value == Properties.Resources.sAvg) return Properties.Resources.sSloupecOkamAverage;
      if (value == Properties.Resources.sMark) return Properties.Resources.sSloupecOkamMark;
      if (value == Properties.Resources.sOwnVelName) return Properties.Resources.sSloupecOkamName;
      if (value == Properties.Resources.sOkamSTATE) return Properties.Resources.sSloupecOkamState;
      if (value == Properties.Resources.sOkamMine) return Properties.Resources.sSloupecOkamAdd;
      if (value == Properties.Resources.sVelZmeryeno) return Properties.Resources.sSloupecOkamMyValue;
      if (value == Properties.Resources.sVelUnits) return Properties.Resources.sJednotka;
      return value;
    }

    private void OnShowLegendChanged(object sender, RoutedEventArgs e)
    {
      if (sender == ShowLegendCheckBox)
        ChartHelpers.SetLegendVisibility(chart, ShowLegendCheckBox);
    }

    /// <summary>
    /// Order matters here. ApplyStructure must fill Readings before the snapshot. The series must
    /// exist before any points are added. OptionsHost must hold an IntervalTimerControl before
    /// StartRead casts it.
    /// </summary>
    public ReadingsWindow(MainWindow nParent,PARAM.ActualStructure aktualniOkam)
    {
      InitializeComponent();
      mainWindow = nParent;

      ActionColumn.Visibility = Visibility.Visible;
      actualStructure = aktualniOkam;
      parameterCrc = actualStructure.ActualInformation.CRCParametru;

      lastReadTime = DateTime.Now;
      structureTime = actualStructure.ActualInformation.Cas.GetDateTime();

      ApplyStructure(actualStructure, true);

      OriginalTable = Readings.Clone();
      // Copying ItemArray row by row keeps the first values, because Clone copies only the schema.
      foreach (DataRow row in Readings.Rows)
      {
        DataRow nrow = OriginalTable.NewRow();
        nrow.ItemArray = row.ItemArray;
        OriginalTable.Rows.Add(nrow);
      }

      ReadMode = ViewModes.ButtonAction.OSA;

      // graf 
      chart.Diagram = diagram;
      CreateChartSeries(actualStructure);

      diagram.ActualAxisX.Title = new AxisTitle { Content = Properties.Resources.sCas, FontSize = 22 };
      diagram.ActualAxisY.Title = new AxisTitle { Content = Properties.Resources.sHodnoty, FontSize = 22 };

      ChartHelpers.EnableNavigation(chart, diagram);
      ChartHelpers.ConfigureLegend(chart);
      ChartHelpers.AddChartTitle(chart, Properties.Resources.sOkamH);
      ChartHelpers.ShowAxisZeroLevel(((XYDiagram2D)chart.Diagram).ActualAxisY);

      ThemeManager.SetThemeName(ChartHost, "Office2016White");
      ChartHost.Content = chart;
      // graf

      SelectDefaultChannel();
      BuildExportColumns();

      DefaultModeRadio.IsChecked = true;

      DateTime now = actualStructure.ActualInformation.Cas.GetDateTime();
      TimeLabel.Content = mainWindow.FormatDateShort(now);
      OptionsHost.Content = new IntervalTimerControl(mainWindow, ViewModes.ReadSource.PENCIL);

      ShowLegendCheckBox.IsChecked = true;

      HelpImage0.ToolTip = mainWindow.CreateErrorBanner(Properties.Resources.sHelpOkamH_0);
      HelpImage1.ToolTip = mainWindow.CreateErrorBanner(Properties.Resources.sHelpOkamH_1);
      HelpImage2.ToolTip = mainWindow.CreateErrorBanner(Properties.Resources.sHelpOkamH_2);
      HelpImage3.ToolTip = mainWindow.CreateErrorBanner(Properties.Resources.sHelpOkamH_3);
      HelpImage4.ToolTip = mainWindow.CreateErrorBanner(Properties.Resources.sHelpOkamH_4);
    }

    /// <summary>
    /// Builds only the grid and title from a saved stream. The chart series, export table and
    /// interval control are left unset, and the action column is hidden.
    /// </summary>
    public ReadingsWindow(MemoryStream ms, MainWindow nParent)
    {
      InitializeComponent();

      mainWindow = nParent;
      mainWindow.ConfigureDialogWindow(this);

      ActionColumn.Visibility = Visibility.Collapsed;
      ReadMode = ViewModes.ButtonAction.OSA;

      ContentDT souborDT = new ContentDT(ms, true);
      actualStructure = PARAM.CreateActualStructureFromContentDT(souborDT, false);
      // The file's tree becomes the main window's current structure, which ApplyStructure then
      // uses for the info label.
      mainWindow.CurrentStructure = souborDT.treeStructure;

      ApplyStructure(actualStructure, true);
      Title += " " + mainWindow.FormatDateShort(actualStructure.ActualInformation.Cas.GetDateTime());
    }

    /// <summary>
    /// Shows the system name and device serial in InfoLabel only when HaspInfo.jeTovarniKlic is
    /// set. It then binds a new readings table to the grid and, when asked, selects the default
    /// channel.
    /// </summary>
    public void ApplyStructure(PARAM.ActualStructure aktualniOkam, bool jeTabulka = true)
    {
      InfoLabel.Visibility = Visibility.Collapsed;
      if (HaspInfo.jeTovarniKlic)
      {
        InfoLabel.Visibility = Visibility.Visible;
        InfoLabel.Content = CommonParam.dejNazevSystemuBezAdresy(mainWindow.CurrentStructure) + " " + mainWindow.CurrentStructure.ConstParam.VyrobniCisloPristroje;
      }

      Readings = aktualniOkam.TotDataTable();
      ValuesGrid.ItemsSource = Readings.DefaultView;

      if (jeTabulka) SelectDefaultChannel();
    }

    public void HandleNoOpCommand(object sender, ExecutedRoutedEventArgs e)
    {
    }

    public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      Close();
    }

    private void HandleKeyDown(object sender, KeyEventArgs e)
    {
    }

    private void OnReadClick(object sender, RoutedEventArgs e)
    {
      // ReadRequested marks a user-started read and is reset when StartRead finishes.
      ReadRequested = true;
      // The original sender is passed on, so only ReadButton reaches StartRead's read path.
      StartRead(sender, ViewModes.ButtonAction.WRITEGRF, false, true);
    }
  }
}
