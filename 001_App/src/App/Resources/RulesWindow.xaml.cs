/*
 * Shows an OKNODATA's RADKYOKEN rules as rows of a WPF DataGrid and writes the edited rows back
 * when the user confirms. The constructor calls LoadRows, which calls BuildRulesTable to define
 * the table columns, bind the grid and fill the three combo columns, and then turns each stored
 * rule into a row. While the user edits, selection, combo and add/delete events call
 * UpdateColumnStates, which empties cells that no longer apply and sets which grid columns are
 * editable for the row's period and action. On confirm, TryBuildRules turns every row back into a
 * RADKYOKEN on windowData. The grid's DataView is the working copy; GetRulesTable reads it, and
 * OnLoadClick replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Data;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core;
using Compass._Mapy;
namespace App.Resources
{
    /// <summary>
    /// Interaction logic for RulesWindow.xaml
    /// </summary>
    public sealed partial class RulesWindow : Window
    {
        /// <summary>
        /// Copied from windowData.TypOkna; the constructor uses it to choose the default action and
        /// the title, and to decide whether the action column is hidden.
        /// </summary>
        private TYPOKNA windowType;
        private MainWindow mainWindow;
        private OKNODATA windowData;
        /// <summary>
        /// Set once by the constructor's switch; CreateDefaultRow gives it to new rows and
        /// UpdateButtonLabels tests it.
        /// </summary>
        private OKNO_AKCE defaultAction;
        /// <summary>
        /// Built by BuildRulesTable and replaced by OnLoadClick; most methods reach the table
        /// through GetRulesTable, which reads the grid's DataView, rather than through this field.
        /// </summary>
        private DataTable rulesTable = new DataTable();
        /// <summary>
        /// One-element arrays, because mainWindow.UpdateGridButtons takes arrays of grids and
        /// buttons plus an index; this window always passes index 0.
        /// </summary>
        private DataGrid[] grids = new DataGrid[1];
        private DataTable[] tables = new DataTable[1];
        private Button[] addButtons = new Button[1];
        private Button[] deleteButtons = new Button[1];
        /// <summary>
        /// When true, OnConfirmClick still builds the rules but leaves the window open, and
        /// ApplyViewOnlyMode hides the confirm button.
        /// </summary>
        internal bool IsViewOnly = false;
        /// <summary>
        /// Six labels. Entry i is offered with value i in the combo that edits the period cell, so
        /// an entry's position is the OKNO_PERIOD value it selects. OnComboSelectionChanged
        /// recognises that combo by its count of 6.
        /// </summary>
        public string[] ReportNames = new string[] { Strings.LocalizedText93(), Strings.Message098(), global::App.Resources.Resources.GetLocalizedText086(), Strings.FetchLabel012(), global::App.Resources.Resources.GetLocalizedText116(), global::App.Resources.Resources.GetLocalizedText117() };
        /// <summary>
        /// The order of steps matters. LoadRows runs BuildRulesTable, which binds grid columns at
        /// index i + 3 while the three text columns still lead the grid. Only afterwards are those
        /// columns removed, which leaves grid column n matching table column n.
        /// </summary>
        public RulesWindow(MainWindow owner, ref OKNODATA q)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            windowData = q;
            windowType = windowData.TypOkna;
            LoadRows();
            grids[0] = RulesGrid; tables[0] = rulesTable;
            addButtons[0] = AddButton; deleteButtons[0] = DeleteButton;
            Title = Strings.FetchLabel125();
            // When the mode selector has a current item, its content replaces the default title.
            // The switch below replaces the title again for two window types, and the object's
            // Nazev and Oznaceni are appended last.
            if (mainWindow.DetailView.ModeSelector.SelectedItem != null) Title = ((ComboBoxItem)mainWindow.DetailView.ModeSelector.SelectedItem).Content.ToString();
            // ZAPNI is the default action for ODPOJENI_THREE_PHASE_GRIDU, PULSNISPINAC and
            // TERMOSTAT. Every other type, including any type not listed, gets DATUM_CAS. The two
            // types that hide the action column keep their default action on every new row.
            switch (windowType)
            {
                case TYPOKNA.SPINAC: defaultAction = OKNO_AKCE.DATUM_CAS; break;
                case TYPOKNA.SIRENA: defaultAction = OKNO_AKCE.DATUM_CAS; break;
                case TYPOKNA.ODPOJENI_THREE_PHASE_GRIDU: defaultAction = OKNO_AKCE.ZAPNI; Title = Strings.AlternateTitle; HideActionColumn(); break;
                case TYPOKNA.MAGNETIC_RELAY: defaultAction = OKNO_AKCE.DATUM_CAS; Title = global::App.Resources.Resources.LocalizedText1472; HideActionColumn(); break;
                case TYPOKNA.STANDARD_RELAY: defaultAction = OKNO_AKCE.DATUM_CAS; break;
                case TYPOKNA.HOUROFDAY: defaultAction = OKNO_AKCE.DATUM_CAS; break;
                case TYPOKNA.PULSNISPINAC: defaultAction = OKNO_AKCE.ZAPNI; break;
                case TYPOKNA.UNIMET1_WITH3PQ: defaultAction = OKNO_AKCE.DATUM_CAS; break;
                case TYPOKNA.TERMOSTAT: defaultAction = OKNO_AKCE.ZAPNI; break;
                default: defaultAction = OKNO_AKCE.DATUM_CAS; break;
            }
            Title += ResourceLookup.jl(1752816773) + ((OBJEKTCISLODATA)windowData).Nazev + ResourceLookup.jl(1752817651) + ((OBJEKTCISLODATA)windowData).Oznaceni + ResourceLookup.jl(1752816798);
            // Removes the three leading text columns. BuildRulesTable has already given their
            // bindings to the combo columns.
            for (int i = 0; i < 3; i++)
                RulesGrid.Columns.RemoveAt(0);
            // Enables or disables the add and delete buttons for the number of rows just loaded.
            mainWindow.UpdateGridButtons(grids, 0, addButtons, deleteButtons);
            this.Focus();
        }
        /// <summary>
        /// Converts every grid row, through TemplateSpinaci, into a new RADKYOKEN list on
        /// windowData. Returns false, after showing a status message, at the first ZDOY row whose
        /// start day is above 30. RadkyOken is replaced at the start, so after a false return it
        /// holds only the rows converted before that one.
        /// </summary>
        internal bool TryBuildRules() {
            windowData.RadkyOken = new List<RADKYOKEN>();
            foreach (DataRow row in GetRulesTable().Rows)
            {
                TemplateSpinaci template = new TemplateSpinaci(row);
                RADKYOKEN rule = new RADKYOKEN((OBJEKTDATA)windowData);

                rule.Enable = template.Enable;
                rule.DST = template.DST;
                rule.Akce = template.TypeRow;
                rule.Period = template.Period;
                // Each period fills only the fields it uses. A period outside the listed cases
                // keeps only Enable, DST, Akce and Period.
                switch (rule.Period)
                {
                    case OKNO_PERIOD.MESIC:
                    case OKNO_PERIOD.ZDOY:
                        // Only ZDOY is range-checked: a Start_Day of 0 to 30 passes, and anything
                        // above 30 stops the whole build. Start_Day becomes Monthly_Day, which
                        // LoadRows shows in the day column, whose combo offers values 0 to 33.
                        if (rule.Period == OKNO_PERIOD.ZDOY && (template.Start_Day > 30)) {
                            mainWindow.ShowStatusMessage(ResourceString.GetString(ResourceLookup.jl(1752755276)) + ResourceLookup.jl(1752816851) + ResourceString.GetString(ResourceLookup.jl(1752755295)) + ResourceLookup.jl(1752816773) + Strings.MaxStartDayText + ResourceLookup.jl(1752816798));
                            return false;
                        }
                        // Start and duration parts are narrowed to Byte. MESIC and ZDOY both keep
                        // all four duration parts, Duration_Day included.
                        rule.Monthly_Day = (Byte)template.Start_Day;
                        rule.Hour = (Byte)template.Start_Hour;
                        rule.Minute = (Byte)template.Start_Minute;
                        rule.Second = (Byte)template.Start_Second;
                        rule.Duration_Day = (Byte)template.Duration_Day;
                        rule.Duration_Hour = (Byte)template.Duration_Hour;
                        rule.Duration_Minute = (Byte)template.Duration_Minute;
                        rule.Duration_Second = (Byte)template.Duration_second;
                        break;
                    case OKNO_PERIOD.TYDEN:
                        rule.Hour = (Byte)template.Start_Hour;
                        rule.Minute = (Byte)template.Start_Minute;
                        rule.Second = (Byte)template.Start_Second;
                        // AddSeconds(0) is called after Hour, Minute and Second are set, and its
                        // result rotates the day bits. LoadRows undoes the same rotation using the
                        // stored rule. For example, if it returned 3, Monday sets bit 3, Thursday
                        // sets bit (3+3)%7 = 6, Friday sets bit (4+3)%7 = 0 and Sunday sets bit 2.
                        // The bits are OR-ed onto whatever field already holds.
                        UInt32 dayOffset = rule.AddSeconds(0);
                        if (template.Monday) rule.field |= (Byte)(1 << (Int32)(dayOffset % 7));
                        if (template.Tuesday) rule.field |= (Byte)(1 << (Int32)((1 + dayOffset) % 7));
                        if (template.Wednesday) rule.field |= (Byte)(1 << (Int32)((2 + dayOffset) % 7));
                        if (template.Thursday) rule.field |= (Byte)(1 << (Int32)((3 + dayOffset) % 7));
                        if (template.Friday) rule.field |= (Byte)(1 << (Int32)((4 + dayOffset) % 7));
                        if (template.Saturday) rule.field |= (Byte)(1 << (Int32)((5 + dayOffset) % 7));
                        if (template.Sunday) rule.field |= (Byte)(1 << (Int32)((6 + dayOffset) % 7));
                        rule.Duration_Day = (Byte)template.Duration_Day;
                        rule.Duration_Hour = (Byte)template.Duration_Hour;
                        rule.Duration_Minute = (Byte)template.Duration_Minute;
                        rule.Duration_Second = (Byte)template.Duration_second;
                        break;
                    case OKNO_PERIOD.DEN:
                    case OKNO_PERIOD.DENZ_WATER_CORE:
                        // DEN and DENZ_WATER_CORE keep a start time and a duration in hours,
                        // minutes and seconds; Duration_Day is always written as 0.
                        rule.Hour = (Byte)template.Start_Hour;
                        rule.Minute = (Byte)template.Start_Minute;
                        rule.Second = (Byte)template.Start_Second;
                        dayOffset = rule.AddSeconds(0);
                        rule.Duration_Day = (Byte)0;
                        rule.Duration_Hour = (Byte)template.Duration_Hour;
                        rule.Duration_Minute = (Byte)template.Duration_Minute;
                        rule.Duration_Second = (Byte)template.Duration_second;
                        break;
                    case OKNO_PERIOD.HODINA:
                        // HODINA keeps only minute and second, for both the start and the
                        // duration. Hour, Duration_Day and Duration_Hour are written as 0.
                        rule.Minute = (Byte)template.Start_Minute;
                        rule.Second = (Byte)template.Start_Second;
                        dayOffset = rule.AddSeconds(0);
                        rule.Hour = (Byte)0;
                        rule.Duration_Day = (Byte)0;
                        rule.Duration_Hour = (Byte)0;
                        rule.Duration_Minute = (Byte)template.Duration_Minute;
                        rule.Duration_Second = (Byte)template.Duration_second;
                        break;
                    default:
                        break;
                }
                windowData.RadkyOken.Add(rule);
            }
            return true;
        }

        /// <summary>
        /// Rebuilds windowData.RadkyOken even in view-only mode. The window closes with
        /// DialogResult true only when the build succeeds and the window is not view-only. A failed
        /// build leaves the window open, showing the message from TryBuildRules.
        /// </summary>
        internal void OnConfirmClick(object sender, RoutedEventArgs e)
        {
            bool isValid = TryBuildRules();
            if (isValid)
                if(!IsViewOnly){
                    DialogResult = true;
                    Close();
                }
            
        }

        /// <summary>
        /// On success, swaps in the loaded table and gives the grid a new DataView over it, so
        /// GetRulesTable and later saves use the new table. The grid columns bind by column name,
        /// so a loaded table fills them only if it has the same column names. On failure nothing
        /// changes and this method shows no message.
        /// </summary>
        private void OnLoadClick(object sender, RoutedEventArgs e)
        {
            ConfigTables.TableResult result = mainWindow.LoadTableFromFile(ResourceLookup.jl(1752755302));
            if (result.Success)
            {
                rulesTable = result.Table;
                RulesGrid.ItemsSource = new DataView(rulesTable);
                mainWindow.ShowStatusMessage(result.Message);
            }
        }

        /// <summary>
        /// Saves the rulesTable field, which after OnLoadClick is the same table the grid shows.
        /// The last argument joins a fixed text with the current time as formatted by mainWindow.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            mainWindow.SaveTableToFile(ResourceLookup.jl(1752755302), rulesTable, ResourceLookup.jl(1752755214) + mainWindow.FormatTimestamp(DateTime.Now));
        }


        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closes without setting DialogResult and without calling TryBuildRules, so
        /// windowData.RadkyOken keeps the rules it had before.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Adds 19 columns to rulesTable, binds the grid to them, fills the three combo columns and
        /// sets the grid's ItemsSource. The seven columns starting with the fifth one added must
        /// stay next to each other and in this order, because LoadRows and UpdateColumnStates reach
        /// them as that column's Ordinal plus 0 to 6. Called only from LoadRows, before the
        /// constructor removes the text columns.
        /// </summary>
        private DataTable BuildRulesTable()
        {
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755223), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752805614), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755236), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755257), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755251), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755392), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755414), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755430), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755445), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755338), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755353), ResourceLookup.jl(1752795743));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755374), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755390), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755535), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755546), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755557), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755568), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755484), ResourceLookup.jl(1752795552));
            mainWindow.AddColumn(rulesTable, ResourceLookup.jl(1752755680), ResourceLookup.jl(1752795552));
            // Grid column 3 + n shows table column n (column n once the constructor removes the three
            // text columns). The combo columns take the text columns' bindings below.
            for (int i = 0; i < rulesTable.Columns.Count; i++)
                if (RulesGrid.Columns[i + 3] is DataGridBoundColumn column) column.Binding = new Binding(rulesTable.Columns[i].ColumnName);
            ActionTextColumn.Binding = new Binding(ResourceLookup.jl(1752805614));
            NameTextColumn.Binding = new Binding(ResourceLookup.jl(1752755236));
            PeriodTextColumn.Binding = new Binding(ResourceLookup.jl(1752755374));
            // Two action entries, with values 0 and 1. The chosen value goes into the action cell
            // through ActionTextColumn's binding and is later cast to OKNO_AKCE.
            List<MyClassComboItem> actionItems = new List<MyClassComboItem>();
            actionItems.Add(new MyClassComboItem(ResourceLookup.jl(1752755504), null, 0));
            actionItems.Add(new MyClassComboItem(ResourceLookup.jl(1752755652), null, 1));
            ActionComboColumn.SelectedValueBinding = ActionTextColumn.Binding;
            ActionComboColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            ActionComboColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            ActionComboColumn.ItemsSource = actionItems;
            // This list feeds NameComboColumn, which edits the period cell through
            // NameTextColumn's binding. ReportNames entry i stores i, which is read back as
            // OKNO_PERIOD.
            List<MyClassComboItem> periodItems = new List<MyClassComboItem>();
            string[] Items = ReportNames;
            for (int i = 0; i < Items.Length; i++)
            {
                periodItems.Add(new MyClassComboItem(null, Items[i], i));
            }
            NameComboColumn.SelectedValueBinding = NameTextColumn.Binding;
            NameComboColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            NameComboColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            NameComboColumn.ItemsSource = periodItems;
            // Values are zero-based: the entry shown as "1" stores 0 and "31" stores 30, and three
            // more entries store 31, 32 and 33. These 34 entries feed PeriodComboColumn, which
            // edits the day cell through PeriodTextColumn's binding.
            List<MyClassComboItem> dayItems = new List<MyClassComboItem>();
            for (int i = 0; i < 31; i++)
                dayItems.Add(new MyClassComboItem(null, (i + 1).ToString(), i));
            dayItems.Add(new MyClassComboItem(null, AppResources.LocalizedString1752772549(), 31));
            dayItems.Add(new MyClassComboItem(null, AppResources.LocalizedString1752772549() + ResourceLookup.jl(1752755674), 32));
            dayItems.Add(new MyClassComboItem(null, AppResources.LocalizedString1752772549() + ResourceLookup.jl(1752755693), 33));
            PeriodComboColumn.SelectedValueBinding = PeriodTextColumn.Binding;
            PeriodComboColumn.DisplayMemberPath = ResourceLookup.jl(1752806948);
            PeriodComboColumn.SelectedValuePath = ResourceLookup.jl(1752806960);
            PeriodComboColumn.ItemsSource = dayItems;
            // LoadRows adds its rows after this point; they reach the grid through this DataView.
            RulesGrid.ItemsSource = new DataView(rulesTable);
            return rulesTable;
        }

        /// <summary>
        /// Makes a row without adding it; OnAddDeleteClick adds it. Enable, DST and the seven day
        /// flags start false, the action cell holds defaultAction as an int, the period cell holds
        /// 0 (the first ReportNames entry), and every day, time and duration cell is DBNull.
        /// </summary>
        private DataRow CreateDefaultRow()
        {
            DataRow newRow = rulesTable.NewRow();
            newRow[ResourceLookup.jl(1752755223)] = false;
            newRow[ResourceLookup.jl(1752805614)] = Convert.ToInt32(defaultAction);
            newRow[ResourceLookup.jl(1752755257)] = false;
            newRow[ResourceLookup.jl(1752755236)] = 0;
            newRow[ResourceLookup.jl(1752755251)] = false;
            newRow[ResourceLookup.jl(1752755392)] = false;
            newRow[ResourceLookup.jl(1752755414)] = false;
            newRow[ResourceLookup.jl(1752755430)] = false;
            newRow[ResourceLookup.jl(1752755445)] = false;
            newRow[ResourceLookup.jl(1752755338)] = false;
            newRow[ResourceLookup.jl(1752755353)] = false;
            newRow[ResourceLookup.jl(1752755374)] = DBNull.Value;
            newRow[ResourceLookup.jl(1752755390)] = DBNull.Value;
            newRow[ResourceLookup.jl(1752755535)] = DBNull.Value;
            newRow[ResourceLookup.jl(1752755546)] = DBNull.Value;
            newRow[ResourceLookup.jl(1752755557)] = DBNull.Value;
            newRow[ResourceLookup.jl(1752755568)] = DBNull.Value;
            newRow[ResourceLookup.jl(1752755484)] = DBNull.Value;
            newRow[ResourceLookup.jl(1752755680)] = DBNull.Value;
            return newRow;
        }

        /// <summary>
        /// Builds the table, then adds one row for each of the first PocetRadkuOken entries of
        /// RadkyOken, reversing TryBuildRules. TYDEN rows take their seven day flags from field. In
        /// every row, only the cells that the period and action use are filled, and the rest stay
        /// DBNull.
        /// </summary>
        private void LoadRows()
        {
            rulesTable = BuildRulesTable();
            for (int r = 0; r < windowData.PocetRadkuOken; r++)
            {
                DataRow dr = rulesTable.NewRow();
                dr[ResourceLookup.jl(1752755223)] = windowData.RadkyOken[r].Enable;
                dr[ResourceLookup.jl(1752755257)] = windowData.RadkyOken[r].DST;
                // Numbers, as CreateDefaultRow writes them: an enum in these cells is saved by
                // OnSaveClick with no type that OnLoadClick can read back.
                dr[ResourceLookup.jl(1752805614)] = (int)windowData.RadkyOken[r].Akce;
                dr[ResourceLookup.jl(1752755236)] = (int)windowData.RadkyOken[r].Period;
                // For TERMOSTAT this changes only the stored rule's Period. The row's period cell
                // was written just before, so the row and the switch below keep the earlier
                // period.
                if (windowData.TypOkna == TYPOKNA.TERMOSTAT)
                    windowData.RadkyOken[r].Period = OKNO_PERIOD.TYDEN;
                // Sets every day flag cell to false first, so each row holds a bool there and not
                // DBNull; only the TYDEN case then reads the flags from the rule.
                for (int i = 0; i < 7; i++)//reset flags
                    dr[dr.Table.Columns[ResourceLookup.jl(1752755251)].Ordinal + i] = false;

                // Uses the same rule as UpdateColumnStates: a duration applies when the action is
                // not DATUM_CAS, or when the period is DENZ_WATER_CORE or ZDOY. For example, a
                // DATUM_CAS rule with period DEN shows no duration.
                bool hasDuration = ((OKNO_AKCE)dr[ResourceLookup.jl(1752805614)] != OKNO_AKCE.DATUM_CAS
                    || (OKNO_PERIOD)dr[ResourceLookup.jl(1752755236)] == OKNO_PERIOD.DENZ_WATER_CORE
                    || (OKNO_PERIOD)dr[ResourceLookup.jl(1752755236)] == OKNO_PERIOD.ZDOY);
                if (!hasDuration)
                {
                    dr[ResourceLookup.jl(1752755557)] = DBNull.Value;
                    dr[ResourceLookup.jl(1752755568)] = DBNull.Value;
                    dr[ResourceLookup.jl(1752755484)] = DBNull.Value;
                    dr[ResourceLookup.jl(1752755680)] = DBNull.Value;
                }
                // Each case reverses the matching case in TryBuildRules.
                switch ((OKNO_PERIOD)dr[ResourceLookup.jl(1752755236)])
                {
                    case OKNO_PERIOD.MESIC:
                    case OKNO_PERIOD.ZDOY:
                        dr[ResourceLookup.jl(1752755374)] = windowData.RadkyOken[r].Monthly_Day;
                        dr[ResourceLookup.jl(1752755390)] = windowData.RadkyOken[r].Hour;
                        dr[ResourceLookup.jl(1752755535)] = windowData.RadkyOken[r].Minute;
                        dr[ResourceLookup.jl(1752755546)] = windowData.RadkyOken[r].Second;
                        if ((OKNO_AKCE)dr[ResourceLookup.jl(1752805614)] != OKNO_AKCE.DATUM_CAS
                            || (OKNO_PERIOD)dr[ResourceLookup.jl(1752755236)] == OKNO_PERIOD.ZDOY)
                        {
                            dr[ResourceLookup.jl(1752755557)] = windowData.RadkyOken[r].Duration_Day;
                            dr[ResourceLookup.jl(1752755568)] = windowData.RadkyOken[r].Duration_Hour;
                            dr[ResourceLookup.jl(1752755484)] = windowData.RadkyOken[r].Duration_Minute;
                            dr[ResourceLookup.jl(1752755680)] = windowData.RadkyOken[r].Duration_Second;
                        }
                        break;
                    case OKNO_PERIOD.TYDEN:
                        // Reverses the bit packing in TryBuildRules: flag column i, counting from
                        // 0, reads bit (i + AddSeconds(0)) % 7 of field.
                        for (int i = 0; i < 7; i++)
                            dr[dr.Table.Columns[ResourceLookup.jl(1752755251)].Ordinal + i] = (windowData.RadkyOken[r].field & (1 << (Int32)((i + windowData.RadkyOken[r].AddSeconds(0)) % 7))) != 0;
                        dr[ResourceLookup.jl(1752755374)] = DBNull.Value;
                        dr[ResourceLookup.jl(1752755390)] = windowData.RadkyOken[r].Hour;
                        dr[ResourceLookup.jl(1752755535)] = windowData.RadkyOken[r].Minute;
                        dr[ResourceLookup.jl(1752755546)] = windowData.RadkyOken[r].Second;
                        if ((OKNO_AKCE)dr[ResourceLookup.jl(1752805614)] != OKNO_AKCE.DATUM_CAS)
                        {
                            dr[ResourceLookup.jl(1752755557)] = windowData.RadkyOken[r].Duration_Day;
                            dr[ResourceLookup.jl(1752755568)] = windowData.RadkyOken[r].Duration_Hour;
                            dr[ResourceLookup.jl(1752755484)] = windowData.RadkyOken[r].Duration_Minute;
                            dr[ResourceLookup.jl(1752755680)] = windowData.RadkyOken[r].Duration_Second;
                        }
                        break;
                    case OKNO_PERIOD.DEN:
                    case OKNO_PERIOD.DENZ_WATER_CORE:
                        dr[ResourceLookup.jl(1752755374)] = DBNull.Value;
                        dr[ResourceLookup.jl(1752755390)] = windowData.RadkyOken[r].Hour;
                        dr[ResourceLookup.jl(1752755535)] = windowData.RadkyOken[r].Minute;
                        dr[ResourceLookup.jl(1752755546)] = windowData.RadkyOken[r].Second;
                        // DENZ_WATER_CORE shows its duration even with DATUM_CAS, while DEN shows
                        // it only for other actions. For both, the duration day cell stays empty.
                        if ((OKNO_AKCE)dr[ResourceLookup.jl(1752805614)] != OKNO_AKCE.DATUM_CAS || (OKNO_PERIOD)dr[ResourceLookup.jl(1752755236)] == OKNO_PERIOD.DENZ_WATER_CORE)
                        {
                            dr[ResourceLookup.jl(1752755557)] = DBNull.Value;
                            dr[ResourceLookup.jl(1752755568)] = windowData.RadkyOken[r].Duration_Hour;
                            dr[ResourceLookup.jl(1752755484)] = windowData.RadkyOken[r].Duration_Minute;
                            dr[ResourceLookup.jl(1752755680)] = windowData.RadkyOken[r].Duration_Second;
                        }
                        break;
                    case OKNO_PERIOD.HODINA:
                        dr[ResourceLookup.jl(1752755374)] = DBNull.Value;
                        dr[ResourceLookup.jl(1752755390)] = DBNull.Value;
                        dr[ResourceLookup.jl(1752755535)] = windowData.RadkyOken[r].Minute;
                        dr[ResourceLookup.jl(1752755546)] = windowData.RadkyOken[r].Second;
                        if ((OKNO_AKCE)dr[ResourceLookup.jl(1752805614)] != OKNO_AKCE.DATUM_CAS)
                        {
                            dr[ResourceLookup.jl(1752755557)] = DBNull.Value;
                            dr[ResourceLookup.jl(1752755568)] = DBNull.Value;
                            dr[ResourceLookup.jl(1752755484)] = windowData.RadkyOken[r].Duration_Minute;
                            dr[ResourceLookup.jl(1752755680)] = windowData.RadkyOken[r].Duration_Second;
                        }
                        break;
                    default:
                        break;
                }
                rulesTable.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Passes the current cell's DisplayIndex as a table column index. This works while the
        /// grid columns keep the table's order.
        /// </summary>
        private void RefreshCurrentCell()
        {
            if (RulesGrid.SelectedIndex != -1)
            {
                if (RulesGrid.CurrentCell.Column != null)
                {
                    DataGridCellInfo currentCell = RulesGrid.CurrentCell;
                    UpdateColumnStates(currentCell.Column.DisplayIndex, RulesGrid.SelectedIndex);
                }
            }

        }

        /// <summary>
        /// Called after cell changes, combo closes, adds and deletes. When column is the period or
        /// action column, it first empties cells that no longer apply. Then, for any column, it
        /// sets which grid columns are editable for the row's period and action, finding each grid
        /// column by the matching table column's Ordinal.
        /// </summary>
        private void UpdateColumnStates(int column, int row)
        {
            DataTable dt = GetRulesTable();
            DataRow dr = dt.Rows[row];
            TemplateSpinaci template = new TemplateSpinaci(dr);
            if (!(dt.Rows.Count == 0 || row < 0 || dt.Columns[ResourceLookup.jl(1752755236)] == null || dt.Columns[ResourceLookup.jl(1752755374)] == null))
            {
                bool hasDuration = ((template.TypeRow != OKNO_AKCE.DATUM_CAS)
                    || (template.Period == OKNO_PERIOD.DENZ_WATER_CORE)
                    || (template.Period == OKNO_PERIOD.ZDOY));

                // A change of period or action to a combination without a duration empties all
                // four duration cells.
                if (dt.Columns[ResourceLookup.jl(1752755236)] == dt.Columns[column] || dt.Columns[ResourceLookup.jl(1752805614)] == dt.Columns[column])
                {
                    if (!hasDuration)
                    {
                        dr[ResourceLookup.jl(1752755557)] = DBNull.Value;
                        dr[ResourceLookup.jl(1752755568)] = DBNull.Value;
                        dr[ResourceLookup.jl(1752755484)] = DBNull.Value;
                        dr[ResourceLookup.jl(1752755680)] = DBNull.Value;
                    }
                }
                if (dt.Columns[ResourceLookup.jl(1752755236)] == dt.Columns[column])
                {
                    // When the period is not TYDEN, the row's TemplateSpinaci has its seven day
                    // flags set to false.
                    if (template.Period != OKNO_PERIOD.TYDEN)
                    {
                        template.Monday = false;
                        template.Tuesday = false;
                        template.Wednesday = false;
                        template.Thursday = false;
                        template.Friday = false;
                        template.Saturday = false;
                        template.Sunday = false;
                    }
                    if ((template.Period != OKNO_PERIOD.MESIC) && (template.Period != OKNO_PERIOD.ZDOY))
                        dr[ResourceLookup.jl(1752755374)] = DBNull.Value;
                    // Depends on the order of OKNO_PERIOD: any period whose value is not above
                    // DEN's, and also DENZ_WATER_CORE, has no duration day.
                    if ((int)template.Period <= (int)OKNO_PERIOD.DEN || template.Period == OKNO_PERIOD.DENZ_WATER_CORE)
                        dr[ResourceLookup.jl(1752755557)] = DBNull.Value;
                    if (template.Period == OKNO_PERIOD.HODINA)
                    {
                        dr[ResourceLookup.jl(1752755390)] = DBNull.Value;
                        dr[ResourceLookup.jl(1752755568)] = DBNull.Value;
                    }
                    // A period change can switch the row into or out of ZDOY or DENZ_WATER_CORE,
                    // which changes the labels UpdateRowView shows.
                    UpdateRowView(row);
                }
                // Example: action ZAPNI with period DEN gives hasDuration true. The day flags and
                // the day cell are read-only, the hour stays editable, the duration day is
                // read-only because DEN is not above DEN, and the duration hour, minute and second
                // stay editable. For the last two columns the test is the same as !hasDuration,
                // since having no duration already implies DATUM_CAS.
                for (int i = 0; i < 7; i++)
                    RulesGrid.Columns[dt.Columns[ResourceLookup.jl(1752755251)].Ordinal + i].IsReadOnly = template.Period != OKNO_PERIOD.TYDEN;
                RulesGrid.Columns[dt.Columns[ResourceLookup.jl(1752755374)].Ordinal].IsReadOnly = !(template.Period == OKNO_PERIOD.MESIC || template.Period == OKNO_PERIOD.ZDOY);
                RulesGrid.Columns[dt.Columns[ResourceLookup.jl(1752755390)].Ordinal].IsReadOnly = template.Period == OKNO_PERIOD.HODINA;
                RulesGrid.Columns[dt.Columns[ResourceLookup.jl(1752755557)].Ordinal].IsReadOnly = ((int)template.Period <= (int)OKNO_PERIOD.DEN || template.Period == OKNO_PERIOD.DENZ_WATER_CORE || !hasDuration);
                RulesGrid.Columns[dt.Columns[ResourceLookup.jl(1752755568)].Ordinal].IsReadOnly = template.Period == OKNO_PERIOD.HODINA || !hasDuration;
                RulesGrid.Columns[dt.Columns[ResourceLookup.jl(1752755484)].Ordinal].IsReadOnly = template.TypeRow == OKNO_AKCE.DATUM_CAS && !hasDuration;
                RulesGrid.Columns[dt.Columns[ResourceLookup.jl(1752755680)].Ordinal].IsReadOnly = template.TypeRow == OKNO_AKCE.DATUM_CAS && !hasDuration;
            }
        }

        /// <summary>
        /// Each move of the current cell refreshes which columns are editable for the selected row.
        /// </summary>
        private void OnRulesGridSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            RefreshCurrentCell();
        }

        /// <summary>
        /// Refreshes the add and delete buttons and, when a row is selected, the labels that
        /// UpdateRowView sets for it.
        /// </summary>
        private void OnRulesGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(grids, 0, addButtons, deleteButtons);
            if (RulesGrid.SelectedIndex != -1)
                UpdateRowView(RulesGrid.SelectedIndex);
        }

        /// <summary>
        /// Handles both buttons and tells them apart by sender. Delete removes the selected row's
        /// DataRow and then selects the last row. Add appends a default row while fewer than 8 rows
        /// exist, and otherwise shows a status message. Both then call UpdateColumnStates with
        /// column 0, the first table column, which is neither the period nor the action column, so
        /// only editability is refreshed and no cells are emptied.
        /// </summary>
        private void OnAddDeleteClick(object sender, RoutedEventArgs e)
        {
            DataTable dt = GetRulesTable();
            if (sender == DeleteButton)
            {
                if (dt.Rows.Count > 0)//delete
                {
                    dt.Rows.Remove(((DataRowView)RulesGrid.SelectedItem).Row);
                    RulesGrid.SelectedIndex = RulesGrid.Items.Count - 1;
                    if (RulesGrid.SelectedIndex != -1) UpdateColumnStates(0, RulesGrid.SelectedIndex);
                }
            }
            if (sender == AddButton)
            {
                if (dt.Rows.Count < 8)//add
                {
                    DataRow dr = CreateDefaultRow();
                    dt.Rows.Add(dr);
                    mainWindow.ScrollGridToEdge(RulesGrid, 1);
                    // Uses the current selection, which need not be the row just added.
                    if (RulesGrid.SelectedIndex != -1) UpdateColumnStates(0, RulesGrid.SelectedIndex);
                }
                else mainWindow.ShowStatusMessage(Strings.LocalizedText209());
            }
            mainWindow.UpdateGridButtons(grids, 0, addButtons, deleteButtons);

        }

        /// <summary>
        /// Removing the handler before adding it keeps exactly one DropDownClosed handler on each
        /// combo, however often its selection changes. The combo is identified by its item count: 2
        /// is the action combo and 6 is the period combo built from ReportNames, while the 34-entry
        /// day combo matches neither. Resizing either list means updating these counts.
        /// </summary>
        private void OnComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ComboBox)sender).DropDownClosed -= OnComboDropDownClosed;
            ((ComboBox)sender).DropDownClosed += OnComboDropDownClosed;
            DataRow dr = GetRulesTable().Rows[RulesGrid.SelectedIndex];
            TemplateSpinaci template = new TemplateSpinaci(dr);
            if (((ComboBox)sender).Items.Count == 2 && e.AddedItems != null && e.AddedItems.Count > 0)
                if(RulesGrid.SelectedIndex != -1 && e.AddedItems[0] is MyClassComboItem) 
                    template.TypeRow = (OKNO_AKCE)((MyClassComboItem)e.AddedItems[0]).ValueMember;

            if (((ComboBox)sender).Items.Count == 6 && e.AddedItems != null &&  e.AddedItems.Count > 0)
                if (RulesGrid.SelectedIndex != -1 && e.AddedItems[0] is MyClassComboItem)
                    template.Period = (OKNO_PERIOD)((MyClassComboItem)e.AddedItems[0]).ValueMember;
        }

        /// <summary>
        /// Runs UpdateColumnStates once the choice is final, for the current cell's column and the
        /// selected row.
        /// </summary>
        private void OnComboDropDownClosed(object sender, EventArgs b)
        {
            DataGridCellInfo currentCell = RulesGrid.CurrentCell;
            int column = currentCell.Column.DisplayIndex;
            int row = RulesGrid.SelectedIndex;
            UpdateColumnStates(column, row);

        }

        /// <summary>
        /// Net effect of add true: StatusLabel shows LocalizedText085 when defaultAction is
        /// DATUM_CAS and Label156 otherwise, and HintLabel shows GetLocalizedText119. With add
        /// false, StatusLabel shows LocalizedText085 and HintLabel shows LocalizedText028. Each
        /// tooltip is a message panel holding the same text.
        /// </summary>
        internal void UpdateButtonLabels(bool add)
        {
            if (defaultAction == OKNO_AKCE.ZAPNI)
            {
                StatusLabel.Content = global::App.Resources.Resources.LocalizedText085;
                StatusLabel.ToolTip = mainWindow.CreateMessagePanel(global::App.Resources.Resources.LocalizedText085);
            }
            else
            {
                StatusLabel.Content = Strings.Label156;
                StatusLabel.ToolTip = mainWindow.CreateMessagePanel(Strings.Label156);
            }
            if (add) {
                if (defaultAction == OKNO_AKCE.DATUM_CAS) {
                    StatusLabel.Content = global::App.Resources.Resources.LocalizedText085;
                    StatusLabel.ToolTip = mainWindow.CreateMessagePanel(global::App.Resources.Resources.LocalizedText085);
                }
                else {
                    StatusLabel.Content = Strings.Label156;
                    StatusLabel.ToolTip = mainWindow.CreateMessagePanel(Strings.Label156);
                }
                HintLabel.Content = global::App.Resources.Resources.GetLocalizedText119();
                HintLabel.ToolTip = mainWindow.CreateMessagePanel(global::App.Resources.Resources.GetLocalizedText119());
            }
            else {
                StatusLabel.Content = global::App.Resources.Resources.LocalizedText085;
                StatusLabel.ToolTip = mainWindow.CreateMessagePanel(global::App.Resources.Resources.LocalizedText085);
                HintLabel.Content = global::App.Resources.Resources.LocalizedText028;
                HintLabel.ToolTip = mainWindow.CreateMessagePanel(global::App.Resources.Resources.LocalizedText028);
            }
        }

        /// <summary>
        /// The constructor calls this for two window types. Besides collapsing the action combo
        /// column, it sets DetailColumn's width to zero pixels.
        /// </summary>
        internal void HideActionColumn()
        {
            ActionComboColumn.Visibility = Visibility.Collapsed;
            DetailColumn.Width = new GridLength(0, GridUnitType.Pixel);
        }

        /// <summary>
        /// ZDOY and DENZ_WATER_CORE rows get the labels for add true; all other rows get the labels
        /// for add false.
        /// </summary>
        internal void UpdateRowView(int row)
        {
            DataTable dt = GetRulesTable();
            TemplateSpinaci template = new TemplateSpinaci(dt.Rows[row]);
            if (template.Period == OKNO_PERIOD.ZDOY || template.Period == OKNO_PERIOD.DENZ_WATER_CORE) UpdateButtonLabels(true); else UpdateButtonLabels(false);
        }

        /// <summary>
        /// Reads the table through the grid's DataView, so it picks up a table swapped in by
        /// OnLoadClick. It only works once BuildRulesTable has set ItemsSource.
        /// </summary>
        internal DataTable GetRulesTable()
        {
            DataView dv = (DataView)RulesGrid.ItemsSource;
            DataTable dt = dv.Table; 
            return dt;
        }

        /// <summary>
        /// Does nothing unless IsViewOnly was set before the call.
        /// </summary>
        internal void ApplyViewOnlyMode()
        {
            if(IsViewOnly)
                ConfirmButton.Visibility = Visibility.Collapsed;
        }
    }
}
