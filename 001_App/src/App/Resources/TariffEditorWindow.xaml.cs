/*
 * Edits two tariffs, each with two lists of switching-window rows, held in four DataGrid and
 * DataTable pairs: grids 0 and 1 belong to Tarif[0], grids 2 and 3 to Tarif[1]. The constructor
 * builds the tables through LoadTariffData, which splits the flat RadkyOkenTarif array by four
 * stored row counts and copies each tariff's header values into every row of that tariff. The
 * header controls (active check, year, ID, default, holiday, start day and month, activation
 * pickers) write into the rows of the matching tables, and UpdateHeaderFields reads them back from
 * each table's first row. OnApplyClick reverses the load: it writes counts, header values and
 * encoded window rows into the shared tariff data in grid order, then closes with a true
 * DialogResult. Export and reload pass all four tables through one merged table by way of
 * MainWindow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Compass._Mapy;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
    public sealed partial class TariffEditorWindow : Window
    {
        /// <summary>
        /// Owner window that supplies the shared helpers used throughout: column creation, date
        /// formatting, input validation, file load and save, status messages and add/delete button
        /// state. The constructor asserts it is not null, and the handlers call it without further
        /// checks.
        /// </summary>
        MainWindow mainWindow = null;

        /// <summary>
        ///     Data tabulek tarifu
        /// </summary>
        private OKNOTARIFNOVYDATA tariffData;

        /// <summary>
        ///     Datagridy tarifů
        /// </summary>
        private readonly DataGrid[] grids = new DataGrid[4];

        /// <summary>
        ///     Tabulky tarifů
        /// </summary>
        private readonly DataTable[] tables = new DataTable[4];

        /// <summary>
        /// Indexed like the grids, one start-day and one start-month combo per grid, because each
        /// grid of a tariff has its own switching date.
        /// </summary>
        private ComboBox[] startDayCombos = new ComboBox[4];
        private ComboBox[] startMonthCombos = new ComboBox[4];
        /// <summary>
        /// Indexed by tariff (0 or 1): these header controls are shared by both grids of a tariff,
        /// so grid g uses element g / 2.
        /// </summary>
        private CheckBox[] activeChecks = new CheckBox[2];
        private TextBox[] yearBoxes = new TextBox[2];
        private TextBox[] idBoxes = new TextBox[2];
        private TextBox[] defaultBoxes = new TextBox[2];
        private TextBox[] holidayBoxes = new TextBox[2];
        /// <summary>
        /// One activation date per tariff, seeded from the incoming data; ApplyActivationDates
        /// reads the date pickers, not this array, when it writes dates into the rows.
        /// </summary>
        private DateTime[] activationDates = new DateTime[2];
        /// <summary>
        /// Add and delete buttons indexed like the grids; MainWindow.UpdateGridButtons receives
        /// both arrays together with the selected grid index.
        /// </summary>
        private Button[] addButtons = new Button[4];
        private Button[] deleteButtons = new Button[4];
        /// <summary>
        /// Six period names; InitTable offers only the first four in the period columns, and each
        /// name's list position is the value stored as the row's period.
        /// </summary>
        public string[] PeriodNames =
        {
            Strings.LocalizedText93(),
            Strings.Message098(),
            global::App.Resources.Resources.GetLocalizedText086(),
            Strings.FetchLabel012(),
            global::App.Resources.Resources.GetLocalizedText116(),
            global::App.Resources.Resources.GetLocalizedText117()
        };
        /// <summary>
        /// Last computed grid index; GetSelectedGridIndex keeps it unchanged when no main tab is
        /// selected.
        /// </summary>
        private int selectedGrid;

        /// <summary>
        /// Controls are gathered into arrays before loading, because LoadTariffData,
        /// UpdateHeaderFields and the handlers address them by grid or tariff index. tariffData
        /// must be assigned before LoadTariffData runs, since that method reads Tarif and
        /// RadkyOkenTarif from the field rather than from its argument.
        /// </summary>
        public TariffEditorWindow(MainWindow mainWindow, ref OKNOTARIFNOVYDATA data)
        {
            Debug.Assert(mainWindow != null, "mainWindow != null");
            InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureWindow(this);
            this.grids[0] = TariffOneFirstGrid;
            this.grids[1] = TariffOneSecondGrid;
            this.grids[2] = TariffTwoFirstGrid;
            this.grids[3] = TariffTwoSecondGrid;
            this.tables[0] = new DataTable();
            this.tables[1] = new DataTable();
            this.tables[2] = new DataTable();
            this.tables[3] = new DataTable();
            this.startDayCombos[0] = TariffOneFirstDayCombo;
            this.startDayCombos[1] = TariffOneSecondDayCombo;
            this.startDayCombos[2] = TariffTwoFirstDayCombo;
            this.startDayCombos[3] = TariffTwoSecondDayCombo;
            this.startMonthCombos[0] = TariffOneFirstMonthCombo;
            this.startMonthCombos[1] = TariffOneSecondMonthCombo;
            this.startMonthCombos[2] = TariffTwoFirstMonthCombo;
            this.startMonthCombos[3] = TariffTwoSecondMonthCombo;
            this.activeChecks[0] = TariffOneActiveCheck;
            this.activeChecks[1] = TariffTwoActiveCheck;
            this.yearBoxes[0] = TariffOneYearBox;
            this.yearBoxes[1] = TariffTwoYearBox;
            this.idBoxes[0] = TariffOneIdBox;
            this.idBoxes[1] = TariffTwoIdBox;
            this.defaultBoxes[0] = TariffOneDefaultBox;
            this.defaultBoxes[1] = TariffTwoDefaultBox;
            this.holidayBoxes[0] = TariffOneHolidayBox;
            this.holidayBoxes[1] = TariffTwoHolidayBox;
            // The activation dates come from the incoming data and are shown in the pickers' text
            // boxes through MainWindow.FormatDate.
            this.activationDates[0] = data.Tarif[0].DatumAktivace;
            this.activationDates[1] = data.Tarif[1].DatumAktivace;
            this.TariffOneActivationPicker.dateTextBox.Text = this.mainWindow.FormatDate(this.activationDates[0]);
            this.TariffTwoActivationPicker.dateTextBox.Text = this.mainWindow.FormatDate(this.activationDates[1]);
            this.addButtons[0] = this.TariffOneFirstAddButton;
            this.addButtons[1] = this.TariffOneSecondAddButton;
            this.addButtons[2] = this.TariffTwoFirstAddButton;
            this.addButtons[3] = this.TariffTwoSecondAddButton;
            this.deleteButtons[0] = this.TariffOneFirstDeleteButton;
            this.deleteButtons[1] = this.TariffOneSecondDeleteButton;
            this.deleteButtons[2] = this.TariffTwoFirstDeleteButton;
            this.deleteButtons[3] = this.TariffTwoSecondDeleteButton;
            this.tariffData = data;
            // Creates the columns of all four tables, binds each grid to its table and fills the
            // rows from tariffData.
            this.LoadTariffData(this.tariffData);
            // The first three columns of every grid are removed after binding. UpdateRowState
            // addresses grid columns by DataTable column ordinal, so the grid column layout has to
            // stay in step with InitTable's column order.
            for (int k2 = 0; k2 < this.grids.Length; k2++)
            {
                for (int l = 0; l < 3; l++)
                {
                    this.grids[k2].Columns.RemoveAt(0);
                }
            }

            // Fills the header controls from the first row of each non-empty table, then sets the
            // add and delete buttons for the grid of the selected tabs.
            this.UpdateHeaderFields();
            this.mainWindow.UpdateGridButtons(this.grids, this.GetSelectedGridIndex(), this.addButtons, this.deleteButtons);
        }

        /// <summary>
        /// Rebuilds tariffData from the grids. Rows are appended in grid order 0, 1, 2, 3 and the
        /// four counts are stored alongside, which is the layout LoadTariffData splits again on the
        /// next load.
        /// </summary>
        private void OnApplyClick(object sender, RoutedEventArgs e)
        {
            // Runs first so every row carries the pickers' activation dates before the rows are
            // read back into the tariff headers.
            this.ApplyActivationDates();
            uint week = 0;
            var windowRows = new List<RADKYOKENTARIF>();
            // Row counts are cast to byte; OnRowButtonClick keeps each grid at 15 rows or fewer
            // when rows are added by hand.
            this.tariffData.Tarif[0].PocetRadkuOken = (byte)((DataView)this.grids[0].ItemsSource).Table.Rows.Count;
            this.tariffData.Tarif[0].PocetRadkuOken1 = (byte)((DataView)this.grids[1].ItemsSource).Table.Rows.Count;
            this.tariffData.Tarif[1].PocetRadkuOken = (byte)((DataView)this.grids[2].ItemsSource).Table.Rows.Count;
            this.tariffData.Tarif[1].PocetRadkuOken1 = (byte)((DataView)this.grids[3].ItemsSource).Table.Rows.Count;
            for (int k = 0; k < this.grids.Length; k++)
                foreach (DataRow dataRow in
                        ((DataView)this.grids[k].ItemsSource).Table.Rows)
                {
                    byte b;
                    DataRow dataRow2 = dataRow;
                    var tarif = new Compass._Mapy.TemplateTarifni(dataRow2);
                    var pt = new RADKYOKENTARIF();
                    b = 0;
                    // b is the tariff index: grids 0 and 1 give 0, grids 2 and 3 give 1, the same
                    // as k / 2.
                    if (k == 0)
                        b = 0;
                    else if (k == 1) b = 0;
                    if (k == 2)
                        b = 1;
                    else if (k == 3) b = 1;
                    // Header values are written once per row, so each row of a tariff overwrites
                    // the previous one and the last row of the tariff's second grid (or of its
                    // first grid, when the second is empty) decides what is stored.
                    this.tariffData.Tarif[b].Aktivni = Convert.ToByte(tarif.Active);

                    this.tariffData.Tarif[b].DatumAktivace = tarif.DateActivation;
                    // The year goes to the high byte and the ID to the low byte: ID 5 with year 20
                    // gives 5 + 20 * 256 = 5125, which LoadTariffData splits back into 5 with &
                    // 255 and 20 with >> 8.
                    this.tariffData.Tarif[b].ID = (ushort)(tarif.TariffID + tarif.TariffYear * 256);
                    // Rows hold the default tariff one higher than the stored value;
                    // LoadTariffData adds the one back.
                    this.tariffData.Tarif[b].DefaultTarif = (byte)(tarif.DefaultTarif - 1);
                    this.tariffData.Tarif[b].PublicHoliday = (ushort)tarif.PublicHoliday;

                    // Even grids set the first switching date, odd grids the second. Rows hold
                    // 0-based combo indexes and the stored day and month are 1-based, so index 0
                    // becomes day 1 and index 11 becomes month 12.
                    if ((k & 0x01) == 0)
                    {
                        this.tariffData.Tarif[b].DatumPrepnutiDen = (byte)(tarif.StartDay + 1);
                        this.tariffData.Tarif[b].DatumPrepnutiMesic = (byte)(tarif.StartMonth + 1);
                    }
                    else
                    {
                        this.tariffData.Tarif[b].DatumPrepnuti1Den = (byte)(tarif.StartDay + 1);
                        this.tariffData.Tarif[b].DatumPrepnuti1Mesic = (byte)(tarif.StartMonth + 1);
                    }

                    pt.Enable = tarif.Enable;
                    pt.Period = tarif.Period;
                    // Tariff numbers 1 to 4 are stored as 0 to 3; any value outside that range is
                    // stored as 0, the same as tariff 1.
                    pt.hodnota = tarif.Tariff <= 0 || tarif.Tariff > 4 ? (byte)0 : (byte)(tarif.Tariff - 1);
                    switch (pt.Period)
                    {
                        case OKNO_PERIOD.DATE:
                            pt.Hour = (byte)tarif.Hour;
                            pt.Minute = (byte)tarif.Minute;
                            pt.Second = (byte)tarif.Second;
                            // Days 0 to 30 are stored as they are. The three extra day choices 31,
                            // 32 and 33 from InitTable become 255, 254 and 253 through 286 - day,
                            // and LoadTariffData reverses this with the same subtraction.
                            if (tarif.Day < 31)
                                pt.field = (byte)(tarif.Day % 31);
                            else
                                pt.field = (byte)((286 - tarif.Day) % 256);
                            break;
                        case OKNO_PERIOD.DAY_WEEK:
                            pt.Hour = (byte)tarif.Hour;
                            pt.Minute = (byte)tarif.Minute;
                            pt.Second = (byte)tarif.Second;
                            // The weekday bits are rotated by Hour / 24. For an hour below 24 the
                            // shift is 0 and Monday to Sunday take bits 0 to 6; with Hour 24 the
                            // shift is 1, so Monday takes bit 1 and Sunday wraps round to bit 0.
                            // LoadTariffData applies the same shift when reading.
                            week = (uint)(tarif.Hour / 24);
                            if (tarif.Monday)
                                pt.field |= (byte)(1 << (byte)(week % 7));
                            if (tarif.Tuesday) pt.field |= (byte)(1 << (byte)((1 + week) % 7));
                            if (tarif.Wednesday) pt.field |= (byte)(1 << (byte)((2 + week) % 7));
                            if (tarif.Thursday) pt.field |= (byte)(1 << (byte)((3 + week) % 7));
                            if (tarif.Friday) pt.field |= (byte)(1 << (byte)((4 + week) % 7));
                            if (tarif.Saturday) pt.field |= (byte)(1 << (byte)((5 + week) % 7));
                            if (tarif.Sunday) pt.field |= (byte)(1 << (byte)((6 + week) % 7));
                            break;
                        case OKNO_PERIOD.TIME:
                        case OKNO_PERIOD.DAILY:
                            pt.Hour = (byte)tarif.Hour;
                            pt.Minute = (byte)tarif.Minute;
                            pt.Second = (byte)tarif.Second;
                            break;
                        // Hourly rows store no hour, matching the hour cell that LoadTariffData
                        // leaves null and UpdateRowState makes read-only.
                        case OKNO_PERIOD.HOURLY:
                            pt.Hour = 0;
                            pt.Minute = (byte)tarif.Minute;
                            pt.Second = (byte)tarif.Second;
                            break;
                    }


                    windowRows.Add(pt);
                }

            // Replaces the whole window-row array, so rows from all four grids are present here in
            // the same order as the counts set above.
            this.tariffData.RadkyOkenTarif = windowRows.ToArray();
            this.tariffData.Align();
            // A true DialogResult tells the caller that tariffData now holds the edited values.
            base.DialogResult = new bool?(true);
            base.Close();
        }

        /// <summary>
        /// Merges the four tables into one new DataTable that takes their shared schema; each row
        /// keeps its grid-index key, which lets OnReloadClick split the file back into four tables.
        /// </summary>
        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            var dataRow = new DataTable();
            for (int k2 = 0; k2 < this.tables.Length; k2++)
            {
                dataRow.Merge(this.tables[k2]);
            }

            // The second string is followed by the current time formatted through
            // MainWindow.FormatTimestamp.
            this.mainWindow.SaveTableToFile(ResourceLookup.jl(1752755879), dataRow,
                ResourceLookup.jl(1752756040) + this.mainWindow.FormatTimestamp(DateTime.Now));
        }

        /// <summary>
        /// Replaces the contents of all four tables with rows loaded through
        /// MainWindow.LoadTableFromFile; when the load does not succeed, the tables and grids stay
        /// as they were.
        /// </summary>
        private void OnReloadClick(object sender, RoutedEventArgs e)
        {
            var dataRow = this.mainWindow.LoadTableFromFile(ResourceLookup.jl(1752755879));
            if (dataRow.Success)
            {
                // Existing rows are cleared first so the import replaces rows rather than
                // appending to them.
                for (int k2 = 0; k2 < this.tables.Length; k2++)
                    this.tables[k2].Rows.Clear();
                // Four Select filter expressions pick each table's rows out of the loaded table;
                // ImportRow copies them into tables that already have InitTable's columns.
                DataRow[] tableDenni = dataRow.Table.Select(ResourceLookup.jl(1752806819));
                for (int l = 0; l < tableDenni.Length; l++) this.tables[0].ImportRow(tableDenni[l]);
                DataRow[] dataRows = dataRow.Table.Select(ResourceLookup.jl(1752756050));
                for (int i = 0; i < dataRows.Length; i++) this.tables[1].ImportRow(dataRows[i]);
                DataRow[] dataArray = dataRow.Table.Select(ResourceLookup.jl(1752756092));
                for (int i2 = 0; i2 < dataArray.Length; i2++) this.tables[2].ImportRow(dataArray[i2]);
                DataRow[] data = dataRow.Table.Select(ResourceLookup.jl(1752755982));
                for (int k2 = 0; k2 < data.Length; k2++) this.tables[3].ImportRow(data[k2]);
                // Fresh DataViews rebind the grids, and the header controls are refreshed from the
                // imported first rows before the load result is shown.
                for (int l = 0; l < this.grids.Length; l++)
                    this.grids[l].ItemsSource = new DataView(this.tables[l]);
                this.UpdateHeaderFields();
                this.mainWindow.ShowStatusMessage(dataRow.Message);
            }
        }

        /// <summary>
        /// Command handler that closes without setting DialogResult, so no grid edits reach
        /// tariffData.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Adds the fixed column set to table i and binds grid i to it. It also fills the item
        /// lists of the header combos and of every grid's combo columns, so that part is repeated
        /// with new lists on each of the four calls from LoadTariffData.
        /// </summary>
        private void InitTable(int i)
        {
            Debug.Assert(this.mainWindow != null, "mainWindow != null");
            // Key column holding the grid index of the row; CreateDefaultRow and LoadTariffData
            // fill it, and reload selects rows by it.
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752795538), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755223), ResourceLookup.jl(1752795743));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755236), ResourceLookup.jl(1752795552));
            // First of the seven weekday columns. LoadTariffData and UpdateRowState reach the
            // others by this column's ordinal plus 0 to 6, so these seven must stay consecutive
            // and in the bit order OnApplyClick uses.
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755251), ResourceLookup.jl(1752795743));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755392), ResourceLookup.jl(1752795743));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755414), ResourceLookup.jl(1752795743));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755430), ResourceLookup.jl(1752795743));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755445), ResourceLookup.jl(1752795743));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755338), ResourceLookup.jl(1752795743));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755353), ResourceLookup.jl(1752795743));
            // Day, hour, minute and second cells follow; LoadTariffData leaves day or hour null
            // for periods that do not use them.
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755992), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752755986), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756005), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756026), ResourceLookup.jl(1752795552));
            // Holds the stored tariff value plus one, so rows show tariff 1 to 4.
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756175), ResourceLookup.jl(1752795552));
            // The remaining columns repeat the tariff header in every row: Aktivni, the low and
            // high bytes of ID, DefaultTarif + 1, PublicHoliday, DatumAktivace, then the 0-based
            // start day and month.
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756188), ResourceLookup.jl(1752795743));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756177), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756192), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756209), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756124), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756136), ResourceLookup.jl(1752746953));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752756149), ResourceLookup.jl(1752795552));
            this.mainWindow.AddColumn(this.tables[i], ResourceLookup.jl(1752754244), ResourceLookup.jl(1752795552));
            var item0 = new List<MyClassComboItem>();
            var num = 0;
            // num++ inside the text argument runs before the value argument is read, so the items
            // run from text "1" with value 1 to text "31" with value 31. The header combos are
            // read and set by SelectedIndex, so index 0 stands for day 1.
            while (num < 31)
            {
                item0.Add(new MyClassComboItem((string)null, (num++ + 1).ToString(),
                    num));
            }

            this.TariffOneFirstDayCombo.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneFirstDayCombo.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneFirstDayCombo.ItemsSource = item0;
            this.TariffOneSecondDayCombo.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneSecondDayCombo.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneSecondDayCombo.ItemsSource = item0;
            this.TariffTwoFirstDayCombo.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoFirstDayCombo.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoFirstDayCombo.ItemsSource = item0;
            this.TariffTwoSecondDayCombo.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoSecondDayCombo.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoSecondDayCombo.ItemsSource = item0;
            var item1 = new List<MyClassComboItem>();
            var num2 = 0;
            // Same pattern for months: text and value 1 to 12, read back as indexes 0 to 11.
            while (num2 < 12)
            {
                item1.Add(new MyClassComboItem((string)null, (num2++ + 1).ToString(), num2));
            }

            this.TariffOneFirstMonthCombo.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneFirstMonthCombo.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneFirstMonthCombo.ItemsSource = item1;
            this.TariffOneSecondMonthCombo.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneSecondMonthCombo.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneSecondMonthCombo.ItemsSource = item1;
            this.TariffTwoFirstMonthCombo.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoFirstMonthCombo.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoFirstMonthCombo.ItemsSource = item1;
            this.TariffTwoSecondMonthCombo.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoSecondMonthCombo.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoSecondMonthCombo.ItemsSource = item1;
            var item2 = new List<MyClassComboItem>();
            // Tariff choices 1 to 4 with matching values, in line with rows that hold the stored
            // tariff value plus one.
            for (int l = 0; l < 4; l++) item2.Add(new MyClassComboItem((string)null, (l + 1).ToString(), l + 1));
            // Each combo column binds its selected value to the binding of its key column, so the
            // row stores the item value while the combo shows the item text.
            this.TariffOneTariffColumn.SelectedValueBinding = this.TariffOneTariffKeyColumn.Binding;
            this.TariffOneTariffColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneTariffColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneTariffColumn.ItemsSource = item2;
            this.TariffOneSecondTariffColumn.SelectedValueBinding = this.TariffOneSecondTariffKeyColumn.Binding;
            this.TariffOneSecondTariffColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneSecondTariffColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneSecondTariffColumn.ItemsSource = item2;
            this.TariffTwoTariffColumn.SelectedValueBinding = this.TariffTwoTariffKeyColumn.Binding;
            this.TariffTwoTariffColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoTariffColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoTariffColumn.ItemsSource = item2;
            this.TariffTwoSecondTariffColumn.SelectedValueBinding = this.TariffTwoSecondTariffKeyColumn.Binding;
            this.TariffTwoSecondTariffColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoSecondTariffColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoSecondTariffColumn.ItemsSource = item2;
            var binding = new List<MyClassComboItem>();
            // Only the first four period names are offered; the list position is the value, so the
            // row stores 0 to 3 as its period and OnPeriodSelectionChanged casts it to
            // OKNO_PERIOD.
            for (int j = 0; j < this.PeriodNames.Length - 2; j++)
            {
                binding.Add(new MyClassComboItem((string)null, this.PeriodNames[j],
                    j));
            }

            this.TariffOneKindColumn.SelectedValueBinding = this.TariffOneKeyColumn.Binding;
            this.TariffOneKindColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneKindColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneKindColumn.ItemsSource = binding;
            this.TariffOneSecondKindColumn.SelectedValueBinding = this.TariffOneSecondKeyColumn.Binding;
            this.TariffOneSecondKindColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneSecondKindColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneSecondKindColumn.ItemsSource = binding;
            this.TariffTwoKindColumn.SelectedValueBinding = this.TariffTwoKeyColumn.Binding;
            this.TariffTwoKindColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoKindColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoKindColumn.ItemsSource = binding;
            this.TariffTwoSecondKindColumn.SelectedValueBinding = this.TariffTwoSecondKeyColumn.Binding;
            this.TariffTwoSecondKindColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoSecondKindColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoSecondKindColumn.ItemsSource = binding;
            var item = new List<MyClassComboItem>();
            // Day values 0 to 30 show as 1 to 31; values 31, 32 and 33 are the extra choices that
            // OnApplyClick stores as 255, 254 and 253.
            for (int k2 = 0; k2 < 31; k2++) item.Add(new MyClassComboItem((string)null, (k2 + 1).ToString(), k2));
            item.Add(new MyClassComboItem((string)null, AppResources.LocalizedString1752772549(), 31));
            item.Add(new MyClassComboItem((string)null, AppResources.LocalizedString1752772549() + ResourceLookup.jl(1752755674), 32));
            item.Add(new MyClassComboItem((string)null, AppResources.LocalizedString1752772549() + ResourceLookup.jl(1752755693), 33));
            this.TariffOneDayColumn.SelectedValueBinding = this.TariffOneDayKeyColumn.Binding;
            this.TariffOneDayColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneDayColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneDayColumn.ItemsSource = item;
            this.TariffOneSecondDayColumn.SelectedValueBinding = this.TariffOneSecondDayKeyColumn.Binding;
            this.TariffOneSecondDayColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffOneSecondDayColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffOneSecondDayColumn.ItemsSource = item;
            this.TariffTwoDayColumn.SelectedValueBinding = this.TariffTwoDayKeyColumn.Binding;
            this.TariffTwoDayColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoDayColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoDayColumn.ItemsSource = item;
            this.TariffTwoSecondDayColumn.SelectedValueBinding = this.TariffTwoSecondDayKeyColumn.Binding;
            this.TariffTwoSecondDayColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            this.TariffTwoSecondDayColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            this.TariffTwoSecondDayColumn.ItemsSource = item;
            this.grids[i].ItemsSource = new DataView(this.tables[i]);
        }

        /// <summary>
        /// New rows start with period 3 and tariff 1. The header fields (active, year, ID, default,
        /// holiday, start day and month) are taken from an existing row of the tariff, or from the
        /// loaded tariff data when there is none. The key column takes the selected grid index,
        /// which equals index for the only caller.
        /// </summary>
        private DataRow CreateDefaultRow(int index)
        {
            DataRow dataRow = this.tables[index].NewRow();
            dataRow[ResourceLookup.jl(1752795538)] = this.GetSelectedGridIndex();
            dataRow[ResourceLookup.jl(1752755223)] = false;
            dataRow[ResourceLookup.jl(1752755236)] = 3;
            dataRow[ResourceLookup.jl(1752755251)] = false;
            dataRow[ResourceLookup.jl(1752755392)] = false;
            dataRow[ResourceLookup.jl(1752755414)] = false;
            dataRow[ResourceLookup.jl(1752755430)] = false;
            dataRow[ResourceLookup.jl(1752755445)] = false;
            dataRow[ResourceLookup.jl(1752755338)] = false;
            dataRow[ResourceLookup.jl(1752755353)] = false;
            dataRow[ResourceLookup.jl(1752755992)] = 0;
            dataRow[ResourceLookup.jl(1752755986)] = 0;
            dataRow[ResourceLookup.jl(1752756005)] = 0;
            dataRow[ResourceLookup.jl(1752756026)] = 0;
            dataRow[ResourceLookup.jl(1752756175)] = 1;
            dataRow[ResourceLookup.jl(1752756188)] = false;
            dataRow[ResourceLookup.jl(1752756177)] = 0;
            dataRow[ResourceLookup.jl(1752756192)] = 0;
            dataRow[ResourceLookup.jl(1752756209)] = 0;
            dataRow[ResourceLookup.jl(1752756124)] = 0;
            dataRow[ResourceLookup.jl(1752756136)] = new DateTime(2000, 1, 1);
            dataRow[ResourceLookup.jl(1752756149)] = 0;
            dataRow[ResourceLookup.jl(1752754244)] = 0;
            // index / 2 picks the tariff. For index 3 the header comes from Tarif[1] with its
            // second switching date, and index ^ 1 = 2 names the other grid of the same tariff.
            var header = this.tariffData.Tarif[index / 2];
            dataRow[ResourceLookup.jl(1752756188)] = header.Aktivni;
            dataRow[ResourceLookup.jl(1752756177)] = header.ID & 255;
            dataRow[ResourceLookup.jl(1752756192)] = header.ID >> 8;
            dataRow[ResourceLookup.jl(1752756209)] = header.DefaultTarif + 1;
            dataRow[ResourceLookup.jl(1752756124)] = header.PublicHoliday;
            dataRow[ResourceLookup.jl(1752756136)] = header.DatumAktivace;
            // The stored 1-based day and month become 0-based combo indexes, so day 1 gives 0.
            dataRow[ResourceLookup.jl(1752756149)] = ((index & 1) == 0 ? header.DatumPrepnutiDen : header.DatumPrepnuti1Den) - 1;
            dataRow[ResourceLookup.jl(1752754244)] = ((index & 1) == 0 ? header.DatumPrepnutiMesic : header.DatumPrepnuti1Mesic) - 1;
            // index ^ 1 flips the lowest bit to reach the sibling grid of the same tariff: 0 with
            // 1, and 2 with 3.
            DataRow source = this.tables[index].Rows.Count > 0 ? this.tables[index].Rows[0]
                : this.tables[index ^ 1].Rows.Count > 0 ? this.tables[index ^ 1].Rows[0] : null;
            if (source != null)
                foreach (int key in new[] { 1752756188, 1752756177, 1752756192, 1752756209, 1752756124, 1752756136 })
                    dataRow[ResourceLookup.jl(key)] = source[ResourceLookup.jl(key)];
            // Start day and month are copied only from the same grid, because the sibling grid has
            // its own switching date.
            if (this.tables[index].Rows.Count > 0)
                foreach (int key in new[] { 1752756149, 1752754244 })
                    dataRow[ResourceLookup.jl(key)] = this.tables[index].Rows[0][ResourceLookup.jl(key)];
            DataRow result =
                dataRow;
            return result;
        }

        /// <summary>
        /// Splits the flat window-row array into the four tables by the four stored counts, taken
        /// in grid order. The loop runs over the sum of the counts, so RadkyOkenTarif needs at
        /// least that many entries.
        /// </summary>
        private void LoadTariffData(object data)
        {
            Debug.Assert(this.mainWindow != null, "mainWindow != null");
            for (int k2 = 0; k2 < 4; k2++) this.InitTable(k2);
            for (int i = 0;
                i < this.tariffData.Tarif[0].PocetRadkuOken + this.tariffData.Tarif[0].PocetRadkuOken1 + this.tariffData.Tarif[1].PocetRadkuOken + this.tariffData.Tarif[1].PocetRadkuOken1;
                i++)
            {
                // The table index counts how many boundaries i has passed. With counts 2, 1, 0 and
                // 3, rows 0 and 1 go to grid 0, row 2 to grid 1, and rows 3 to 5 to grid 3, since
                // the empty third count puts the third boundary on the second.
                DataRow dataRow = this.tables[0 + ((i < this.tariffData.Tarif[0].PocetRadkuOken) ? 0 : 1) +
                        ((i < this.tariffData.Tarif[0].PocetRadkuOken + this.tariffData.Tarif[0].PocetRadkuOken1) ? 0 : 1) +
                        ((i < this.tariffData.Tarif[0].PocetRadkuOken + this.tariffData.Tarif[0].PocetRadkuOken1 + this.tariffData.Tarif[1].PocetRadkuOken)
                            ? 0
                            : 1)].NewRow();
                // The same index is stored in the key column; the steps below use it to pick the
                // header tariff, the switching date and the table the row is added to.
                dataRow[ResourceLookup.jl(1752795538)] = 0 + ((i < this.tariffData.Tarif[0].PocetRadkuOken) ? 0 : 1) +
                                                              ((i < this.tariffData.Tarif[0].PocetRadkuOken +
                                                                this.tariffData.Tarif[0].PocetRadkuOken1)
                                                                  ? 0
                                                                  : 1) +
                                                              ((i < this.tariffData.Tarif[0].PocetRadkuOken +
                                                                this.tariffData.Tarif[0].PocetRadkuOken1 +
                                                                this.tariffData.Tarif[1].PocetRadkuOken)
                                                                  ? 0
                                                                  : 1);
                dataRow[ResourceLookup.jl(1752755223)] = this.tariffData.RadkyOkenTarif[i].Enable;
                dataRow[ResourceLookup.jl(1752755236)] = this.tariffData.RadkyOkenTarif[i].Period;
                // Stored tariff 0 to 3 is shown as 1 to 4.
                dataRow[ResourceLookup.jl(1752756175)] = this.tariffData.RadkyOkenTarif[i].hodnota + 1;
                // All seven weekday flags start false; only DAY_WEEK rows set any of them.
                for (int l = 0; l < 7; l++)
                    dataRow[dataRow.Table.Columns[ResourceLookup.jl(1752755251)].Ordinal + l] =
                        false;
                switch ((OKNO_PERIOD)dataRow[ResourceLookup.jl(1752755236)])
                {
                    case OKNO_PERIOD.DATE:
                        // Fields below 31 are days as stored; 255, 254 and 253 map back to 31, 32
                        // and 33 through 286 - field.
                        if (this.tariffData.RadkyOkenTarif[i].field < 31)
                            dataRow[ResourceLookup.jl(1752755992)] = this.tariffData.RadkyOkenTarif[i].field;
                        else
                            dataRow[ResourceLookup.jl(1752755992)] = 286 - this.tariffData.RadkyOkenTarif[i].field;
                        dataRow[ResourceLookup.jl(1752755986)] = this.tariffData.RadkyOkenTarif[i].Hour;
                        dataRow[ResourceLookup.jl(1752756005)] = this.tariffData.RadkyOkenTarif[i].Minute;
                        dataRow[ResourceLookup.jl(1752756026)] = this.tariffData.RadkyOkenTarif[i].Second;
                        break;
                    case OKNO_PERIOD.DAY_WEEK:
                        // Each weekday column reads the bit OnApplyClick set for it, rotated by
                        // Hour / 24: Monday from bit 0 through Sunday from bit 6 when that is 0.
                        for (int l = 0; l < 7; l++)
                            dataRow[dataRow.Table.Columns[ResourceLookup.jl(1752755251)].Ordinal + l] =
                                this.tariffData.RadkyOkenTarif[i].field &
                                1 << (l + this.tariffData.RadkyOkenTarif[i].Hour / 24) % 7;
                        // Periods other than DATE leave the day cell null, as UpdateRowState does
                        // when the period is changed in the grid.
                        dataRow[ResourceLookup.jl(1752755992)] = DBNull.Value;
                        dataRow[ResourceLookup.jl(1752755986)] = this.tariffData.RadkyOkenTarif[i].Hour;
                        dataRow[ResourceLookup.jl(1752756005)] = this.tariffData.RadkyOkenTarif[i].Minute;
                        dataRow[ResourceLookup.jl(1752756026)] = this.tariffData.RadkyOkenTarif[i].Second;
                        break;
                    case OKNO_PERIOD.TIME:
                    case OKNO_PERIOD.DAILY:
                        dataRow[ResourceLookup.jl(1752755992)] = DBNull.Value;
                        dataRow[ResourceLookup.jl(1752755986)] = this.tariffData.RadkyOkenTarif[i].Hour;
                        dataRow[ResourceLookup.jl(1752756005)] = this.tariffData.RadkyOkenTarif[i].Minute;
                        dataRow[ResourceLookup.jl(1752756026)] = this.tariffData.RadkyOkenTarif[i].Second;
                        break;
                    case OKNO_PERIOD.HOURLY:
                        // Hourly rows have neither a day nor an hour.
                        dataRow[ResourceLookup.jl(1752755992)] = DBNull.Value;
                        dataRow[ResourceLookup.jl(1752755986)] = DBNull.Value;
                        dataRow[ResourceLookup.jl(1752756005)] = this.tariffData.RadkyOkenTarif[i].Minute;
                        dataRow[ResourceLookup.jl(1752756026)] = this.tariffData.RadkyOkenTarif[i].Second;
                        break;
                }

                // Every row repeats its tariff's header values from Tarif[key / 2]: the ID is
                // split into its low and high bytes, and DefaultTarif is shown one higher.
                dataRow[ResourceLookup.jl(1752756188)] = this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].Aktivni;
                dataRow[ResourceLookup.jl(1752756177)] = this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].ID &
                                                               255;
                dataRow[ResourceLookup.jl(1752756192)] = this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].ID >>
                                                               8;
                dataRow[ResourceLookup.jl(1752756209)] = this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].DefaultTarif +
                                                               1;
                dataRow[ResourceLookup.jl(1752756124)] = this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].PublicHoliday;
                dataRow[ResourceLookup.jl(1752756136)] = this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].DatumAktivace;


                // Even keys take the first switching date and odd keys the second, each turned
                // from 1-based into a 0-based combo index.
                if ((Convert.ToInt32(dataRow[ResourceLookup.jl(1752795538)]) & 1) == 0)
                {
                    dataRow[ResourceLookup.jl(1752756149)] =
                        this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].DatumPrepnutiDen - 1;
                    dataRow[ResourceLookup.jl(1752754244)] =
                        this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].DatumPrepnutiMesic - 1;
                }
                else
                {
                    dataRow[ResourceLookup.jl(1752756149)] = this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2]
                                                                   .DatumPrepnuti1Den - 1;
                    dataRow[ResourceLookup.jl(1752754244)] =
                        this.tariffData.Tarif[(int)dataRow[ResourceLookup.jl(1752795538)] / 2].DatumPrepnuti1Mesic - 1;
                }

                // The row is added to the table its key names, which is the same table NewRow was
                // called on.
                this.tables[(int)dataRow[ResourceLookup.jl(1752795538)]].Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// Applies UpdateRowState to the current cell of the selected grid. Any exception, for
        /// example with no current cell or no selected row, falls back to column 0 of row 0; if
        /// that throws as well, as with an empty table, the error is swallowed.
        /// </summary>
        private void RefreshCurrentRowState()
        {
            int gridIndex = this.GetSelectedGridIndex();
            try
            {
                DataGridCellInfo val = this.grids[gridIndex].CurrentCell;
                Debug.Assert(this.grids[gridIndex] != null, "grids[gridIndex] != null");

                // The current column's DisplayIndex is passed as the DataTable column index that
                // UpdateRowState compares with the period column.
                this.UpdateRowState(val.Column.DisplayIndex, this.grids[gridIndex].SelectedIndex, gridIndex);
            }
            catch
            {
                try
                {
                    this.UpdateRowState(0, 0, gridIndex);
                }
                catch
                {
                    if (((DataView)this.grids[gridIndex].ItemsSource).Table.Rows.Count == 0 || this.grids[gridIndex].SelectedItem == null)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a row's cells consistent with its period and sets which grid columns may be
        /// edited. Cells are cleared only when column is the period column; the read-only flags are
        /// set on every call, and since they apply to whole grid columns they follow the row last
        /// refreshed.
        /// </summary>
        private void UpdateRowState(int column, int row, int grid)
        {
            var rowData = ((DataView)this.grids[grid].ItemsSource).Table;
            // The row is fetched before the guard below, so an empty table or a row of -1 throws
            // here; RefreshCurrentRowState catches that.
            var view = rowData.Rows[row];
            var tarif = new TemplateTarifni(view);
            if (rowData.Rows.Count == 0 || row < 0 || rowData.Columns[ResourceLookup.jl(1752755236)] == null ||
                rowData.Columns[ResourceLookup.jl(1752755992)] == null)
            {
                return;
            }

            if (ReferenceEquals(rowData.Columns[ResourceLookup.jl(1752755236)],
                    rowData.Columns[column]))
            {
                // Weekday flags are cleared for every period except DAY_WEEK.
                if (tarif.Period != OKNO_PERIOD.DAY_WEEK)
                {
                    tarif.Monday = false;
                    tarif.Tuesday = false;
                    tarif.Wednesday = false;
                    tarif.Thursday = false;
                    tarif.Friday = false;
                    tarif.Saturday = false;
                    tarif.Sunday = false;
                }

                // The day cell is kept only for DATE and YEARLY, and HOURLY also loses its hour,
                // matching what OnApplyClick stores for each period.
                if (tarif.Period != OKNO_PERIOD.DATE && tarif.Period != OKNO_PERIOD.YEARLY) view[ResourceLookup.jl(1752755992)] = DBNull.Value;
                if (tarif.Period == OKNO_PERIOD.HOURLY) view[ResourceLookup.jl(1752755986)] = DBNull.Value;
            }

            // Grid columns are indexed by DataTable ordinals here. Weekday columns are editable
            // only for DAY_WEEK, the day column only for periods not below DATE, and the hour
            // column for every period except HOURLY.
            for (int i1 = 0; i1 < 7; ++i1)
                this.grids[grid].Columns[rowData.Columns[ResourceLookup.jl(1752755251)].Ordinal + i1].IsReadOnly =
                    tarif.Period != OKNO_PERIOD.DAY_WEEK;
            this.grids[grid].Columns[rowData.Columns[ResourceLookup.jl(1752755992)].Ordinal].IsReadOnly =
                tarif.Period < OKNO_PERIOD.DATE;
            this.grids[grid].Columns[rowData.Columns[ResourceLookup.jl(1752755986)].Ordinal].IsReadOnly =
                tarif.Period == OKNO_PERIOD.HOURLY;
        }

        /// <summary>
        /// Refreshes the row state whenever the selected cells change, so the read-only flags
        /// follow the row the user moves to.
        /// </summary>
        private void OnGridSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            this.RefreshCurrentRowState();
        }

        /// <summary>
        /// Maps the two levels of tabs to a grid index: the first main tab gives its inner tab
        /// index 0 or 1, the second gives 2 or 3. With no main tab selected the previous value is
        /// kept; an unselected inner tab gives -1, turned into 0, under the first main tab, but 1
        /// under the second.
        /// </summary>
        private int GetSelectedGridIndex()
        {
            if (this.MainTabs.SelectedIndex != -1)
                if (this.MainTabs.SelectedIndex == 0)
                    this.selectedGrid = this.TariffOneRuleTabs.SelectedIndex;
                else
                    this.selectedGrid = this.TariffTwoRuleTabs.SelectedIndex + 2;
            if (this.selectedGrid == -1)
                this.selectedGrid = 0;
            return this.selectedGrid;
        }


        /// <summary>
        /// For each non-empty table, the first row supplies the header controls of its tariff
        /// (index / 2) and the start day and month combos of its own grid. Tables 1 and 3 are read
        /// after tables 0 and 2, so their values win for the shared controls. The activation date
        /// goes into activationDates but the picker text is not changed.
        /// </summary>
        private void UpdateHeaderFields()
        {
            for (int i = 0; i < this.tables.Length; i++)
            {
                if (((DataView)this.grids[i].ItemsSource).Table.Rows.Count > 0)
                {
                    var tarif = new TemplateTarifni(((DataRowView)this.grids[i].Items[0]).Row);
                    int value;
                    var hasActiveCheck = this.activeChecks[i / 2] != null;
                    if (hasActiveCheck)
                    {
                        this.activeChecks[i / 2].IsChecked = tarif.Active;
                    }

                    bool hasYearBox = this.yearBoxes[i / 2] != null;

                    if (hasYearBox)
                    {
                        value = tarif.TariffYear;
                        this.yearBoxes[i / 2].Text = value.ToString();
                    }
                    else
                    {
                        this.yearBoxes[i / 2].Text = ResourceLookup.jl(1752805722);
                    }

                    var hasIdBox = this.idBoxes[i / 2] != null;

                    if (hasIdBox)
                    {
                        value = tarif.TariffID;
                        this.idBoxes[i / 2].Text = value.ToString();
                    }
                    else
                    {
                        this.idBoxes[i / 2].Text = ResourceLookup.jl(1752805722);
                    }

                    var hasDefaultBox = this.defaultBoxes[i / 2] != null;
                    if (hasDefaultBox)
                    {
                        value = tarif.DefaultTarif;
                        this.defaultBoxes[i / 2].Text = value.ToString();
                    }
                    else
                    {
                        this.defaultBoxes[i / 2].Text = ResourceLookup.jl(1752805722);
                    }

                    var hasHolidayBox = this.holidayBoxes[i / 2] != null;
                    if (hasHolidayBox)
                    {
                        value = tarif.PublicHoliday;
                        this.holidayBoxes[i / 2].Text = value.ToString();
                    }
                    else
                    {
                        this.holidayBoxes[i / 2].Text = ResourceLookup.jl(1752805722);
                    }

                    this.activationDates[i / 2] = tarif.DateActivation;
                    var hasDayCombo = this.startDayCombos[i] != null;
                    if (hasDayCombo)
                    {
                        // StartDay is 0-based and used directly as the combo index, like
                        // StartMonth below.
                        this.startDayCombos[i].SelectedIndex = tarif.StartDay;
                    }
                    else
                    {
                        this.startDayCombos[i].SelectedIndex = 0;
                    }

                    var hasMonthCombo = this.startMonthCombos[i] != null;
                    if (hasMonthCombo)
                    {
                        this.startMonthCombos[i].SelectedIndex = tarif.StartMonth;
                    }
                    else
                    {
                        this.startMonthCombos[i].SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        ///     Vybrání dne měsíce pro první a druhý tarif
        /// </summary>
        private void OnStartDayChanged(object sender, SelectionChangedEventArgs e)
        {
            // Finds the grid whose combo raised the event and sets StartDay to the combo's 0-based
            // SelectedIndex through a TemplateTarifni over each row of that grid's table;
            // OnApplyClick later stores it as index + 1.
            for (int i = 0; i < this.startDayCombos.Length; i++)
            {
                if (sender == this.startDayCombos[i])
                {
                    for (int j = 0; j < this.tables[i].Rows.Count; j++)
                    {
                        DataRow row = this.tables[i].Rows[j];
                        TemplateTarifni tarif = new TemplateTarifni(row);
                        tarif.StartDay = ((ComboBox)sender).SelectedIndex;
                    }
                }
            }
        }

        /// <summary>
        ///     Vybrání měsíce pro první a druhý tarif
        /// </summary>
        private void OnStartMonthChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same for months: the 0-based index is set as StartMonth through a TemplateTarifni
            // over each row of the matching grid's table.
            for (int i = 0; i < this.startMonthCombos.Length; i++)
            {
                if (sender == this.startMonthCombos[i])
                {
                    for (int j = 0; j < this.tables[i].Rows.Count; j++)
                    {
                        DataRow row = this.tables[i].Rows[j];
                        TemplateTarifni tarif = new TemplateTarifni(row);
                        tarif.StartMonth = ((ComboBox)sender).SelectedIndex;
                    }
                }
            }
        }

        /// <summary>
        ///     Aktivace tarifu
        /// </summary>
        private void OnActiveChanged(object sender, RoutedEventArgs e)
        {
            // j becomes the tariff whose check box raised the event; the new state is then set as
            // Active on every row of both of its grids, 2j and 2j + 1.
            int j = -1;

            for (int i = 0; i < this.activeChecks.Length; ++i)
            {
                if (sender == this.activeChecks[i])
                {
                    j = i;
                    break;
                }
            }

            if (j != -1)
            {
                // A null IsChecked, the indeterminate state, counts as inactive.
                bool state = this.activeChecks[j].IsChecked == true;
                for (var index = 0;
                     index < this.tables[j * 2].Rows.Count;
                     ++index)
                {
                    DataRow row = this.tables[j * 2].Rows[index];
                    var tarif = new TemplateTarifni(row)
                    {
                        Active = state
                    };
                }

                for (var index = 0;
                     index < this.tables[(j * 2) + 1].Rows.Count;
                     ++index)
                {
                    DataRow row = this.tables[j * 2 + 1].Rows[index];
                    var tarif = new TemplateTarifni(row)
                    {
                        Active = state
                    };
                }
            }
        }

        private void OnNumericPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern comes from resources and a new Regex is built on each keystroke. When
            // the pattern matches the typed text, the input is marked handled, so it does not
            // reach the box, and a status message is shown.
            var regex = new Regex(ResourceLookup.jl(1752754261));
            var flag = regex.IsMatch(e.Text);
            e.Handled = flag;
            if (!flag) return;
            this.mainWindow.ShowStatusMessage(AppResources.GetText10());
        }

        /// <summary>
        ///     Změna polí okén tarifu
        /// </summary>
        private void OnHeaderTextChanged(object sender, TextChangedEventArgs e)
        {
            // Chooses the box array that holds the sender, then finds its tariff index j; the
            // value is applied to both grids of that tariff, 2j and 2j + 1.
            TextBox[] hm = null;
            int j = -1;

            bool l;
            l = sender == this.TariffOneYearBox || sender == this.TariffTwoYearBox;
            if (l)
            {
                hm = this.yearBoxes;
            }

            l = sender == this.TariffOneIdBox || sender == this.TariffTwoIdBox;
            if (l)
            {
                hm = this.idBoxes;
            }

            l = sender == this.TariffOneDefaultBox || sender == this.TariffTwoDefaultBox;
            if (l)
            {
                hm = this.defaultBoxes;
            }

            l = sender == this.TariffOneHolidayBox || sender == this.TariffTwoHolidayBox;
            if (l)
            {
                hm = this.holidayBoxes;
            }


            for (int i = 0; i < hm.Length; i++)
            {
                if (sender == hm[i])
                {
                    j = i;
                }
            }

            if (j == -1)
            {
                return;
            }

            // Any exception while applying the value, such as a failed cast of the validation
            // payload, is reported as a status message instead of propagating out of the
            // text-changed event.
            try
            {
                this.ApplyTextValue(j * 2, sender);
                this.ApplyTextValue(j * 2 + 1, sender);
            }
            catch (Exception)
            {
                this.mainWindow.ShowStatusMessage(AppResources.GetText10());
            }
        }

        /// <summary>
        /// Applies the text of sender to one header field of every row of table index; the field is
        /// chosen by comparing sender with the year, ID, default and holiday boxes of both tariffs.
        /// </summary>
        internal void ApplyTextValue(int index, object sender)
        {
            foreach (DataRow row in this.tables[index].Rows)
            {
                TemplateTarifni tarif = new TemplateTarifni(row);
                bool condition = this.mainWindow.ValidateInput((TextBox)sender, default(ConfigTables.ColumnType)).isSuccess;
                if (condition)
                {
                    continue;
                }

                // The payload is unboxed as int, so anything but a boxed int throws here and ends
                // in OnHeaderTextChanged's catch.
                int num = (int)this.mainWindow.ValidateInput((TextBox)sender, default(ConfigTables.ColumnType)).payload;
                if (sender == this.TariffOneYearBox || sender == this.TariffTwoYearBox)
                {
                    tarif.TariffYear = num;
                }

                if (sender == this.TariffOneIdBox || sender == this.TariffTwoIdBox)
                {
                    tarif.TariffID = num;
                }

                if (sender == this.TariffOneDefaultBox || sender == this.TariffTwoDefaultBox)
                {
                    tarif.DefaultTarif = num;
                }

                if (sender == this.TariffOneHolidayBox || sender == this.TariffTwoHolidayBox)
                {
                    tarif.PublicHoliday = num;
                }
            }
        }

        /// <summary>
        /// Sets the first picker's date on every row of grids 0 and 1 and the second picker's on
        /// grids 2 and 3; the loop runs twice because activationDates has two entries, so each
        /// table is written once.
        /// </summary>
        private void ApplyActivationDates()
        {
            byte b = 0;
            while (b < this.activationDates.Length)
            {
                foreach (DataRow row in this.tables[b].Rows)
                {
                    TemplateTarifni tarif = new TemplateTarifni(row);
                    tarif.DateActivation = this.TariffOneActivationPicker.GetDateTime();
                }

                foreach (DataRow row2 in this.tables[b + 2].Rows)
                {
                    TemplateTarifni tarif2 = new TemplateTarifni(row2);
                    tarif2.DateActivation = this.TariffTwoActivationPicker.GetDateTime();
                }

                b += 1;
            }
        }

        /// <summary>
        ///     Rozbalení comboboxu
        /// </summary>
        private void OnComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the drop-down, so typing into a combo shows its list.
            bool flag = e.Key != Key.Escape;
            if (flag)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        /// <summary>
        ///     Commit changes
        /// </summary>
        private void OnPeriodSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ComboBox)sender).DropDownClosed -= this.OnPeriodDropDownClosed;
            ((ComboBox)sender).DropDownClosed += this.OnPeriodDropDownClosed;
            // The DropDownClosed handler was removed and added again just above, so each combo
            // keeps a single subscription however often its selection changes. The period is
            // written only for combos with four items, the size of the period list, and only when
            // the selected grid has a selected row.
            if (((ComboBox)sender).Items.Count == 4 && e.AddedItems != null && e.AddedItems.Count > 0)
            {
                int value1 = this.GetSelectedGridIndex();
                if (this.grids[value1].SelectedIndex != -1 &&
                    e.AddedItems[0] is MyClassComboItem myClassComboItem)
                {
                    var dataArray = ((DataRowView)this.grids[value1].SelectedItem).Row;
                    var tarif = new TemplateTarifni(dataArray);
                    // The item value is the list position given by InitTable, cast straight to
                    // OKNO_PERIOD and set on the selected row.
                    int numArray = myClassComboItem.ValueMember;
                    tarif.Period = (OKNO_PERIOD)numArray;
                }
            }
        }

        /// <summary>
        /// Refreshes the row state once the drop-down closes, after the new period has been set on
        /// the row.
        /// </summary>
        private void OnPeriodDropDownClosed(object sender, EventArgs e)
        {
            this.RefreshCurrentRowState();
        }

        /// <summary>
        /// Keeps the add and delete buttons in step with the grid that now has the selection.
        /// </summary>
        private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.mainWindow.UpdateGridButtons(this.grids, this.GetSelectedGridIndex(), this.addButtons, this.deleteButtons);
        }

        /// <summary>
        /// Handles every add and delete button for the grid of the selected tabs, not by the grid
        /// the button sits under, then refreshes the button state for that grid.
        /// </summary>
        private void OnRowButtonClick(object sender, RoutedEventArgs e)
        {
            int m = this.GetSelectedGridIndex();
            if (sender == this.TariffOneFirstAddButton || sender == this.TariffOneSecondAddButton || sender == this.TariffTwoFirstAddButton || sender == this.TariffTwoSecondAddButton)
            {
                // Each grid is capped at 15 rows; at the cap a status message is shown and no row
                // is added.
                if (((DataView)this.grids[m].ItemsSource).Table.Rows.Count < 15)
                {
                    DataRow view = this.CreateDefaultRow(m);
                    ((DataView)this.grids[m].ItemsSource).Table.Rows.Add(view);
                    this.mainWindow.ScrollGridToEdge(this.grids[m], 1);
                }
                else
                {
                    this.mainWindow.ShowStatusMessage(Strings.LocalizedText206());
                }
            }

            if (sender == this.TariffOneFirstDeleteButton || sender == this.TariffOneSecondDeleteButton || sender == this.TariffTwoFirstDeleteButton || sender == this.TariffTwoSecondDeleteButton)
            {
                if (((DataView)this.grids[m].ItemsSource).Table.Rows.Count > 0 && this.grids[m].SelectedIndex != -1)
                {
                    // Selection handlers are detached while the row is removed and another
                    // selected, so those changes do not run RefreshCurrentRowState or the button
                    // update partway through; UpdateRowState is called directly instead.
                    this.grids[m].SelectionChanged -=
                        new SelectionChangedEventHandler(this.OnGridSelectionChanged);
                    this.grids[m].SelectedCellsChanged -= new SelectedCellsChangedEventHandler(this.OnGridSelectedCellsChanged);
                    ((DataView)this.grids[m].ItemsSource).Table.Rows.Remove(((DataRowView)this.grids[m].SelectedItem).Row);
                    // After removal the last row is selected; with no rows left this is -1 and no
                    // row state is applied.
                    this.grids[m].SelectedIndex = this.grids[m].Items.Count - 1;
                    if (this.grids[m].SelectedIndex != -1)
                    {
                        this.UpdateRowState(0, this.grids[m].SelectedIndex, m);
                    }

                    this.grids[m].SelectionChanged +=
                        new SelectionChangedEventHandler(this.OnGridSelectionChanged);
                    this.grids[m].SelectedCellsChanged +=
                        new SelectedCellsChangedEventHandler(this.OnGridSelectedCellsChanged);
                }
            }

            // Runs after both adding and deleting, so the buttons reflect the new row count.
            this.mainWindow.UpdateGridButtons(this.grids, m, this.addButtons, this.deleteButtons);
        }

        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A tab change switches the selected grid, so the buttons are updated for that grid.
            this.mainWindow.UpdateGridButtons(this.grids, this.GetSelectedGridIndex(), this.addButtons, this.deleteButtons);
        }
    }
}
