/*
 * Edits a device's list of switching windows in a grid backed by an in-memory DataTable, and
 * writes them back into the OKNODATA object on OK. The constructor builds the table from olData's
 * windows and picks the default action from the window type. For HDO-type windows it also shows
 * the day-of-month checkboxes and the on/off time combos. While the user edits, selection and
 * combo events re-run actualizeCurrentRow, which clears the fields that the chosen period or
 * action does not use and locks the matching grid columns. CollectRows rebuilds olData.RadkyOken
 * from the table rows and packs the weekday flags into a bitfield; for HDO it also stores the
 * month days and on/off times, while import and save swap in or export the table.
 */
using static AHoHASP.HASP;
using CommonCore;
using Compass._Mapy;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    /// <summary>
    /// Interaction logic for ScheduleWindow.xaml
    /// </summary>
    public sealed partial class ScheduleWindow : Window
    {
        /// <summary>
        /// Copied from olData.TypOkna in the constructor, where it chooses the default action, the
        /// title and which extra controls are shown.
        /// </summary>
        private TYPOKNA typOkna;
        private MainWindow WinParam;
        /// <summary>
        /// The window data passed by the caller. The constructor reads the windows from it, and
        /// CollectRows, Do_cbVyberDneVMesici, HdoSet_OD_ON_OFF and TapSlider_ValueChanged write
        /// back into it.
        /// </summary>
        private OKNODATA olData;
        /// <summary>
        /// Default action for rows added with the + button. SetTimeLabels also reads it to choose
        /// between the offset and duration captions.
        /// </summary>
        private OKNO_AKCE okno_akce;
        /// <summary>
        /// The 31 day-of-month checkboxes, where index i stands for day i + 1. It is only assigned
        /// in the HDO branch, and the buttons and methods that use it sit in periodGroupBox, which
        /// is only made visible for HDO.
        /// </summary>
        private CheckBox[] checkBox_s;

        /// <summary>
        /// Holds the grid rows, but an import replaces this reference, so GetTable reads the table
        /// through the grid's ItemsSource instead.
        /// </summary>
        private DataTable DTInternal = new DataTable();
        /// <summary>
        /// One-element arrays, because WinParam.UpdateGridButtons takes arrays of grids and buttons
        /// plus an index; index 0 is this dialog's only grid.
        /// </summary>
        private DataGrid[] dataGrids = new DataGrid[1];
        private DataTable[] dataTables = new DataTable[1];
        private Button[] addButtons = new Button[1];
        private Button[] delButtons = new Button[1];
        /// <summary>
        /// Set from outside the class; when true, ApplyReadOnly hides OK and OnOkClick does not
        /// close the dialog.
        /// </summary>
        internal bool isReadOnly = false;
        /// <summary>
        /// The position of each caption becomes its ValueMember in the period combo, and
        /// cbAkce_SelectionChanged casts that value to OKNO_PERIOD, so this order must follow the
        /// enum's numbering. Its length of 6 is also how that handler recognises the period combo.
        /// </summary>
        public string[] Slovnik_Akci = { CommonCore.Properties.Resources.sHodinova, CommonCore.Properties.Resources.sDenni, CommonCore.Properties.Resources.sTydenni, CommonCore.Properties.Resources.sMesicne, CommonCore.Properties.Resources.sUzivDefDen, CommonCore.Properties.Resources.sUzivDefMesic };


        /// <summary>
        /// The order of steps matters: DataTableLoadToDataGrid runs before the three leading grid
        /// columns are removed, because FillDataTable_User copies those columns' bindings onto the
        /// combo columns.
        /// </summary>
        public ScheduleWindow(MainWindow comPar, ref OKNODATA olDataINTERNAL)
        {
            InitializeComponent();
            WinParam = comPar;
            WinParam.ConfigureWindow(this);
            olData = olDataINTERNAL;
            typOkna = olData.TypOkna;

            DataTableLoadToDataGrid();

            dataGrids[0] = recordsGrid;
            dataTables[0] = DTInternal;
            addButtons[0] = addButton;
            delButtons[0] = deleteButton;

            // Fallback title, replaced by the selected project list entry if there is one, then
            // possibly by a per-type title, and finally suffixed with the object's name and mark.
            Title = CommonCore.Properties.Resources.sNeznamy;

            if (WinParam.DetailView.cbProjektovyListy.SelectedItem != null)
            {
                Title = ((ComboBoxItem)WinParam.DetailView.cbProjektovyListy.SelectedItem).Content.ToString();
            }

            // The day-of-month and on/off section is hidden unless the HDO case below shows it
            // again.
            periodGroupBox.Visibility = Visibility.Collapsed;

            switch (typOkna)
            {
                case TYPOKNA.noSET:
                    okno_akce = OKNO_AKCE.Run_TaHO;
                    break;
                case TYPOKNA.TL:
                    okno_akce = OKNO_AKCE.Run_TaHO;
                    break;
                case TYPOKNA.RC:
                    okno_akce = OKNO_AKCE.Set_RC;
                    Title = CommonCore.Properties.Resources.sServisniOkno;
                    // For RC and FM the action column is hidden, subject to the check inside
                    // HideActionColumn.
                    HideActionColumn();
                    break;
                case TYPOKNA.ST:
                    okno_akce = OKNO_AKCE.Run_TaHO;
                    break;
                case TYPOKNA.FM:
                    okno_akce = OKNO_AKCE.Run_TaHO;
                    Title = CommonCore.Properties.Resources.sVolaciOkno;
                    HideActionColumn();
                    break;
                case TYPOKNA.IO:
                    okno_akce = OKNO_AKCE.Run_TaHO;
                    break;
                case TYPOKNA.PU:
                    okno_akce = OKNO_AKCE.Set_RC;
                    break;
                case TYPOKNA.HDO:
                    okno_akce = OKNO_AKCE.Set_RC;
                    periodGroupBox.Visibility = Visibility.Visible;
                    messageText.Text = ResourceString.GetString("sNastaveniStykuText");
                    onLabel.Content = (CommonCore.Properties.Resources.sCasoveSpinani + " " + CommonCore.Properties.Resources.sStart);
                    offLabel.Content = (CommonCore.Properties.Resources.sCasoveSpinani + " " + CommonCore.Properties.Resources.sVypinani);
                    // HdoSet_OD_ON_OFF treats SelectedIndex as the hour, minute or second itself,
                    // so these lists must start at 0 and go up in steps of one.
                    WinParam.FillComboBox(onHourComboBox, (Dictionary<object, string>)CommonParam.Dict_OD_DO(0, 24));
                    WinParam.FillComboBox(onMinuteComboBox, (Dictionary<object, string>)CommonParam.Dict_OD_DO(0, 60));
                    WinParam.FillComboBox(onSecondComboBox, (Dictionary<object, string>)CommonParam.Dict_OD_DO(0, 60));
                    WinParam.FillComboBox(offHourComboBox, (Dictionary<object, string>)CommonParam.Dict_OD_DO(0, 24));
                    WinParam.FillComboBox(offMinuteComboBox, (Dictionary<object, string>)CommonParam.Dict_OD_DO(0, 60));
                    WinParam.FillComboBox(offSecondComboBox, (Dictionary<object, string>)CommonParam.Dict_OD_DO(0, 60));


                    // The array order must match day numbers, because Do_cbVyberDneVMesici pairs
                    // checkbox i with olData.VyberDneVMesici[i].
                    checkBox_s = new CheckBox[]{day01CheckBox, day02CheckBox, day03CheckBox, day04CheckBox, day05CheckBox,
                        day06CheckBox,day07CheckBox,day08CheckBox,day09CheckBox,day10CheckBox,day11CheckBox,day12CheckBox,day13CheckBox,
                        day14CheckBox,day15CheckBox,day16CheckBox,day17CheckBox,day18CheckBox,day19CheckBox,day20CheckBox,day21CheckBox,
                        day22CheckBox,day23CheckBox,day24CheckBox,day25CheckBox,day26CheckBox,day27CheckBox,day28CheckBox,day29CheckBox,
                        day30CheckBox,day31CheckBox};

                    // Loads the saved month days and on/off times into the controls; CollectRows
                    // later calls the same methods with false to write them back.
                    Do_cbVyberDneVMesici(true);
                    HdoSet_OD_ON_OFF(true);

                    // Setting Text raises TextChanged, so TapSlider_ValueChanged runs once here as
                    // well.
                    modTextBox.Text = olData.mod.ToString();
                    break;
                case TYPOKNA.WIB:
                    okno_akce = OKNO_AKCE.Run_TaHO;
                    break;
                default:
                    okno_akce = OKNO_AKCE.Run_TaHO;
                    break;
            }
            // The cast to OBJEKTCISLODATA is needed to reach Oznaceni.
            Title += " (" + olData.Nazev + " " + ((OBJEKTCISLODATA)olData).Oznaceni + ")";

            // Removes typeColumn, dayColumn and lastDayColumn, whose bindings the combo columns
            // now use. After this, each grid column's index equals the ordinal of its DataTable
            // column (enable 0, action 1, period 2 … duration seconds 18), and actualizeCurrentRow
            // depends on that.
            for (int i = 0; i < 3; i++) { recordsGrid.Columns.RemoveAt(0); }
            WinParam.UpdateGridButtons(dataGrids, 0, addButtons, delButtons);

            // Selects the first row and makes the period combo (grid column 2) current, so the
            // column locks match that row from the start.
            if (recordsGrid.Items.Count > 0)
            {
                recordsGrid.SelectedIndex = 0;
                var col = recordsGrid.Columns[2];
                recordsGrid.CurrentColumn = col;
            }

            Focus();
        }

        /// <summary>
        /// Replaces olData.RadkyOken with one RADKYOKEN per table row, filling only the fields that
        /// the row's period uses. It returns false and stops at the first from-to monthly row whose
        /// day is above 30. In that case RadkyOken holds only the rows before it, and the HDO
        /// controls are not written back.
        /// </summary>
        internal bool CollectRows()
        {
            RADKYOKEN okno;
            TemplateSpinaci temp;
            //vynulovat, nahrat

            olData.RadkyOken = new List<RADKYOKEN>();

            foreach (DataRow row in GetTable().Rows)
            {
                // TemplateSpinaci wraps the DataRow and exposes its cells as typed properties,
                // which is how every value below is read.
                temp = new TemplateSpinaci(row);

                okno = new RADKYOKEN(olData);

                okno.Enable = temp.Enable;
                okno.DST = temp.DST;

                // The action comes from TypeRow, the wrapper's action property, and is separate
                // from the period.
                okno.Akce = temp.TypeRow;
                okno.Period = temp.Period;

                var okno_period = okno.Period;
                switch (okno_period)
                {
                    case OKNO_PERIOD.Tydenne:
                        okno.Hour = (Byte)temp.Start_Hour;
                        okno.Minute = (Byte)temp.Start_Minute;
                        okno.Second = (Byte)temp.Start_Second;

                        // The value returned by AddSeconds(0) offsets every weekday bit below, so
                        // the bit for a day depends on the start time as well as the weekday.
                        UInt32 start_field_day = okno.AddSeconds(0);                                                //uloz cas startu pomoci DOW days in Timespan

                        // Each day sets bit (day index + offset) mod 7. For example, with an
                        // offset of 2, Monday (0) sets bit 2 and Sunday (6) sets bit (6 + 2) % 7 =
                        // 1, so the seven days still fill seven distinct bits.
                        if (temp.Monday == true) { okno.field |= (Byte)(1 << (Byte)((0 + start_field_day) % 7)); }    //shift Byte přesun jedna na spravnou pozici
                        if (temp.Tuesday == true) { okno.field |= (Byte)(1 << (Byte)((1 + start_field_day) % 7)); }   //shift Byte přesun jedna na spravnou pozici
                        if (temp.Wednesday == true) { okno.field |= (Byte)(1 << (Byte)((2 + start_field_day) % 7)); } //shift Byte přesun jedna na spravnou pozici
                        if (temp.Thursday == true) { okno.field |= (Byte)(1 << (Byte)((3 + start_field_day) % 7)); }  //shift Byte přesun jedna na spravnou pozici
                        if (temp.Friday == true) { okno.field |= (Byte)(1 << (Byte)((4 + start_field_day) % 7)); }    //shift Byte přesun jedna na spravnou pozici
                        if (temp.Saturday == true) { okno.field |= (Byte)(1 << (Byte)((5 + start_field_day) % 7)); }  //shift Byte přesun jedna na spravnou pozici
                        if (temp.Sunday == true) { okno.field |= (Byte)(1 << (Byte)((6 + start_field_day) % 7)); }    //shift Byte přesun jedna na spravnou pozici

                        okno.Duration_Day = (Byte)temp.Duration_Day;
                        okno.Duration_Hour = (Byte)temp.Duration_Hour;
                        okno.Duration_Minute = (Byte)temp.Duration_Minute;
                        okno.Duration_Second = (Byte)temp.Duration_second;
                        break;
                    case OKNO_PERIOD.Mesicne:
                    case OKNO_PERIOD.Mesicne_OD_DO:
                        // Both monthly periods keep the day of the month, the start time and all
                        // four duration parts.
                        okno.Monthly_Day = (Byte)temp.Start_Day;
                        okno.Hour = (Byte)temp.Start_Hour;
                        okno.Minute = (Byte)temp.Start_Minute;
                        okno.Second = (Byte)temp.Start_Second;
                        // Only the from-to monthly period is limited to 30. In the day list built
                        // by FillDataTable_User, values 0 to 30 are days 1 to 31 and 31 to 33 are
                        // the last-day entries.
                        bool nse = okno.Period == OKNO_PERIOD.Mesicne_OD_DO && temp.Start_Day > 30;

                        //kontrola MonthDay
                        if (nse == true)
                        {
                            // The message is built from the not-selected text plus the Day
                            // caption, and the method exits before this row or any later row is
                            // added.
                            WinParam.ShowMessage(ResourceString.GetString("sDeselNaN") + " " + ResourceString.GetString("sDeselNaN_2") + " (" + CommonCore.Properties.Resources.sDen + ")");
                            return (false);
                        }

                        okno.Duration_Day = (Byte)temp.Duration_Day;
                        okno.Duration_Hour = (Byte)temp.Duration_Hour;
                        okno.Duration_Minute = (Byte)temp.Duration_Minute;
                        okno.Duration_Second = (Byte)temp.Duration_second;
                        break;
                    // Daily and from-to hourly windows never span days, so Duration_Day is forced
                    // to 0 whatever the row holds.
                    case OKNO_PERIOD.Denni:
                    case OKNO_PERIOD.Hodinove_OD_DO:
                        okno.Hour = (Byte)temp.Start_Hour;
                        okno.Minute = (Byte)temp.Start_Minute;
                        okno.Second = (Byte)temp.Start_Second;

                        start_field_day = okno.AddSeconds(0);

                        okno.Duration_Day = (Byte)0;
                        okno.Duration_Hour = (Byte)temp.Duration_Hour;
                        okno.Duration_Minute = (Byte)temp.Duration_Minute;
                        okno.Duration_Second = (Byte)temp.Duration_second;
                        break;
                    // Hourly windows keep only minutes and seconds of start and duration; the hour
                    // and the larger duration parts are written as 0.
                    case OKNO_PERIOD.Hodinove:
                        okno.Minute = (Byte)temp.Start_Minute;
                        okno.Second = (Byte)temp.Start_Second;

                        start_field_day = okno.AddSeconds(0);

                        okno.Hour = (Byte)0;
                        okno.Duration_Day = (Byte)0;
                        okno.Duration_Hour = (Byte)0;
                        okno.Duration_Minute = (Byte)temp.Duration_Minute;
                        okno.Duration_Second = (Byte)temp.Duration_second;
                        break;
                }

                olData.RadkyOken.Add(okno);
            }//each datatable line

            // HDO settings live outside the grid, so they are copied from the checkboxes and time
            // combos into olData here.
            if (olData.TypOkna == TYPOKNA.HDO)   
            {
                Do_cbVyberDneVMesici(false);
                HdoSet_OD_ON_OFF(false);
            }
            return true;
        }

        /// <summary>
        /// CollectRows writes into olData even in read-only mode; only the dialog result and the
        /// closing are skipped then.
        /// </summary>
        internal void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (CollectRows())
            {
                if (isReadOnly) { return; }

                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Exports whichever table DTInternal points to, which after an import is the imported one;
        /// the name is suffixed with the current date formatted by WinParam.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            WinParam.ExportTable("ScheduleTable", DTInternal, "Schedule_" + WinParam.FormatFileTime(DateTime.Now));
        }

        private void OnImportClick(object sender, RoutedEventArgs e)
        {
            // The "ScheduleTable" key matches the one used by OnSaveClick, so files saved here can
            // be imported again.
            DisplayMode.ImportResult result = WinParam.OpenKeyFile("ScheduleTable");

            if (result.Success)
            {
                // The grid gets a new DataView, so GetTable and every later edit work on the
                // imported table.
                DTInternal = result.Table;
                recordsGrid.ItemsSource = new DataView(DTInternal);
                WinParam.ShowMessage(result.Message);
            }
        }

        /// <summary>
        /// Bound to ApplicationCommands.Help in the XAML; it does nothing.
        /// </summary>
        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Column order defines the ordinals used elsewhere: the seven weekday columns must follow
        /// clm_DOW contiguously (ordinal + 0…6), and the grid columns are laid out in the same
        /// order. It returns the same DTInternal instance it filled.
        /// </summary>
        private DataTable FillDataTable_User()
        {
            WinParam.AddColumn(DTInternal, "clm_Enable", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_Akce", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_TypAkce", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_DST", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_DOW", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_DOW1", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_DOW2", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_DOW3", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_DOW4", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_DOW5", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_DOW6", "System.Boolean");
            WinParam.AddColumn(DTInternal, "clm_Mesic", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_Hodina", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_Minuta", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_Sekunda", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_Duration_Days", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_Duration_Hours", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_Duration_Minute", "System.Int32");
            WinParam.AddColumn(DTInternal, "clm_Duration_Sec", "System.Int32");

            // Values 0 and 1 are cast to OKNO_AKCE elsewhere; the first argument looks like a
            // resource key.
            var actionItems = new List<MyClassComboItem>();
            actionItems.Add(new MyClassComboItem("sRunTaHO", null, 0));
            actionItems.Add(new MyClassComboItem("sSetRC", null, 1));
            // The combo column takes over the text column's binding to clm_Akce, so picking an
            // item writes its ValueMember into the row.
            typeComboColumn.SelectedValueBinding = typeColumn.Binding;
            // These items carry only the key of their text, no DisplayMember: they show it as Text.
            typeComboColumn.DisplayMemberPath = "Text";
            typeComboColumn.SelectedValuePath = "ValueMember";
            typeComboColumn.ItemsSource = actionItems;

            var periodItems = new List<MyClassComboItem>();
            for (int i = 0; i < Slovnik_Akci.Length; i++)
            {
                periodItems.Add(new MyClassComboItem(null, Slovnik_Akci[i], i));
            }
            // The period combo binds to clm_TypAkce the same way, storing indices of Slovnik_Akci.
            dayComboColumn.SelectedValueBinding = dayColumn.Binding;
            dayComboColumn.DisplayMemberPath = "DisplayMember";
            dayComboColumn.SelectedValuePath = "ValueMember";
            dayComboColumn.ItemsSource = periodItems;

            // Day values 0 to 30 show as 1 to 31, followed by 31, 32 and 33 for the last day, last
            // - 1 and last - 2, all bound to clm_Mesic.
            var dayItems = new List<MyClassComboItem>();
            for (int i = 0; i < 31; i++)
            {
                dayItems.Add(new MyClassComboItem(null, (i + 1).ToString(), i));
            }
            dayItems.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni, 31));
            dayItems.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni + " - 1", 32));
            dayItems.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni + " - 2", 33));
            lastDayComboColumn.SelectedValueBinding = lastDayColumn.Binding;
            lastDayComboColumn.DisplayMemberPath = "DisplayMember";
            lastDayComboColumn.SelectedValuePath = "ValueMember";
            lastDayComboColumn.ItemsSource = dayItems;

            // The grid shows a DataView over the table, which is what GetTable unwraps.
            recordsGrid.ItemsSource = new DataView(DTInternal);
            return DTInternal;
        }

        /// <summary>
        /// Builds the row added by the + button: disabled, no days, and empty time and duration
        /// cells until the user fills them.
        /// </summary>
        private DataRow NewDataLine()
        {
            DataRow LineInDatataBase = DTInternal.NewRow();

            LineInDatataBase["clm_Enable"] = false;
            // The window-level default action, as set in the constructor.
            LineInDatataBase["clm_Akce"] = Convert.ToInt32(okno_akce);
            LineInDatataBase["clm_DST"] = false;
            // Period 0, the first entry of Slovnik_Akci.
            LineInDatataBase["clm_TypAkce"] = 0;
            LineInDatataBase["clm_DOW"] = false;
            LineInDatataBase["clm_DOW1"] = false;
            LineInDatataBase["clm_DOW2"] = false;
            LineInDatataBase["clm_DOW3"] = false;
            LineInDatataBase["clm_DOW4"] = false;
            LineInDatataBase["clm_DOW5"] = false;
            LineInDatataBase["clm_DOW6"] = false;
            LineInDatataBase["clm_Mesic"] = DBNull.Value;
            LineInDatataBase["clm_Hodina"] = DBNull.Value;
            LineInDatataBase["clm_Minuta"] = DBNull.Value;
            LineInDatataBase["clm_Sekunda"] = DBNull.Value;
            LineInDatataBase["clm_Duration_Days"] = DBNull.Value;
            LineInDatataBase["clm_Duration_Hours"] = DBNull.Value;
            LineInDatataBase["clm_Duration_Minute"] = DBNull.Value;
            LineInDatataBase["clm_Duration_Sec"] = DBNull.Value;

            return LineInDatataBase;
        }

        /// <summary>
        /// Rebuilds the table and adds one row per stored window, up to olData.PocetRadkuOken. Time
        /// and duration cells are filled only where the window's period and action use them, the
        /// same rules actualizeCurrentRow enforces while editing.
        /// </summary>
        internal void DataTableLoadToDataGrid()
        {
            DTInternal = FillDataTable_User();

            for (int index = 0; index < olData.PocetRadkuOken; index++)
            {
                DataRow LineInDatataBase = DTInternal.NewRow();

                LineInDatataBase["clm_Enable"] = olData.RadkyOken[index].Enable;
                LineInDatataBase["clm_DST"] = olData.RadkyOken[index].DST;
                LineInDatataBase["clm_Akce"] = olData.RadkyOken[index].Akce;
                LineInDatataBase["clm_TypAkce"] = olData.RadkyOken[index].Period;

                // For HDO the stored window's period is switched to weekly after its original
                // period has already been copied into the row, so the grid still shows the
                // original.
                if (olData.TypOkna == TYPOKNA.HDO) { olData.RadkyOken[index].Period = OKNO_PERIOD.Tydenne; }

                // Clears the seven weekday cells first; only the weekly case below sets them
                // again.
                for (int i = 0; i < 7; i++) { LineInDatataBase[LineInDatataBase.Table.Columns["clm_DOW"].Ordinal + i] = false; }

                // When the action is Run_TaHO and the period is not one of the from-to periods,
                // the row has no duration, so all four duration cells are emptied.
                if (!((OKNO_AKCE)LineInDatataBase["clm_Akce"] != OKNO_AKCE.Run_TaHO ||
                    (OKNO_PERIOD)LineInDatataBase["clm_TypAkce"] == OKNO_PERIOD.Hodinove_OD_DO ||
                    (OKNO_PERIOD)LineInDatataBase["clm_TypAkce"] == OKNO_PERIOD.Mesicne_OD_DO))
                {
                    LineInDatataBase["clm_Duration_Days"] = DBNull.Value;
                    LineInDatataBase["clm_Duration_Hours"] = DBNull.Value;
                    LineInDatataBase["clm_Duration_Minute"] = DBNull.Value;
                    LineInDatataBase["clm_Duration_Sec"] = DBNull.Value;
                }

                switch ((OKNO_PERIOD)LineInDatataBase["clm_TypAkce"])
                {
                    case OKNO_PERIOD.Mesicne:
                    case OKNO_PERIOD.Mesicne_OD_DO:
                        LineInDatataBase["clm_Mesic"] = olData.RadkyOken[index].Monthly_Day;
                        LineInDatataBase["clm_Hodina"] = olData.RadkyOken[index].Hour;
                        LineInDatataBase["clm_Minuta"] = olData.RadkyOken[index].Minute;
                        LineInDatataBase["clm_Sekunda"] = olData.RadkyOken[index].Second;

                        // Monthly rows show a duration only for a non-Run_TaHO action or the
                        // from-to monthly period, matching the akceODO rule in
                        // actualizeCurrentRow.
                        if ((OKNO_AKCE)LineInDatataBase["clm_Akce"] != OKNO_AKCE.Run_TaHO || (OKNO_PERIOD)LineInDatataBase["clm_TypAkce"] == OKNO_PERIOD.Mesicne_OD_DO)
                        {
                            LineInDatataBase["clm_Duration_Days"] = olData.RadkyOken[index].Duration_Day;
                            LineInDatataBase["clm_Duration_Hours"] = olData.RadkyOken[index].Duration_Hour;
                            LineInDatataBase["clm_Duration_Minute"] = olData.RadkyOken[index].Duration_Minute;
                            LineInDatataBase["clm_Duration_Sec"] = olData.RadkyOken[index].Duration_Second;
                        }
                        break;
                    case OKNO_PERIOD.Tydenne:
                        // Each weekday cell gets field masked with 1 << ((i + AddSeconds(0)) % 7), the bit
                        // the save set for that day. At offset 0, field 5 gives 1 for i = 0, 0 for i =
                        // 1 and 4 for i = 2.
                        for (int i = 0; i < 7; i++) { LineInDatataBase[LineInDatataBase.Table.Columns["clm_DOW"].Ordinal + i] = (olData.RadkyOken[index].field & (Byte)(1 << (Byte)((i + olData.RadkyOken[index].AddSeconds(0)) % 7))); }

                        LineInDatataBase["clm_Mesic"] = DBNull.Value;
                        LineInDatataBase["clm_Hodina"] = olData.RadkyOken[index].Hour;
                        LineInDatataBase["clm_Minuta"] = olData.RadkyOken[index].Minute;
                        LineInDatataBase["clm_Sekunda"] = olData.RadkyOken[index].Second;

                        // Weekly rows have no from-to variant, so only the action decides whether
                        // the duration is shown.
                        if ((OKNO_AKCE)LineInDatataBase["clm_Akce"] != OKNO_AKCE.Run_TaHO)
                        {
                            LineInDatataBase["clm_Duration_Days"] = olData.RadkyOken[index].Duration_Day;
                            LineInDatataBase["clm_Duration_Hours"] = olData.RadkyOken[index].Duration_Hour;
                            LineInDatataBase["clm_Duration_Minute"] = olData.RadkyOken[index].Duration_Minute;
                            LineInDatataBase["clm_Duration_Sec"] = olData.RadkyOken[index].Duration_Second;
                        }
                        break;
                    case OKNO_PERIOD.Denni:
                    case OKNO_PERIOD.Hodinove_OD_DO:
                        LineInDatataBase["clm_Mesic"] = DBNull.Value;
                        LineInDatataBase["clm_Hodina"] = olData.RadkyOken[index].Hour;
                        LineInDatataBase["clm_Minuta"] = olData.RadkyOken[index].Minute;
                        LineInDatataBase["clm_Sekunda"] = olData.RadkyOken[index].Second;

                        // Daily and from-to hourly rows never show a day count, so Duration_Days
                        // stays empty even when the other parts are filled.
                        if ((OKNO_AKCE)LineInDatataBase["clm_Akce"] != OKNO_AKCE.Run_TaHO || (OKNO_PERIOD)LineInDatataBase["clm_TypAkce"] == OKNO_PERIOD.Hodinove_OD_DO)
                        {
                            LineInDatataBase["clm_Duration_Days"] = DBNull.Value;
                            LineInDatataBase["clm_Duration_Hours"] = olData.RadkyOken[index].Duration_Hour;
                            LineInDatataBase["clm_Duration_Minute"] = olData.RadkyOken[index].Duration_Minute;
                            LineInDatataBase["clm_Duration_Sec"] = olData.RadkyOken[index].Duration_Second;
                        }
                        break;
                    case OKNO_PERIOD.Hodinove:
                        LineInDatataBase["clm_Mesic"] = DBNull.Value;
                        LineInDatataBase["clm_Hodina"] = DBNull.Value;
                        LineInDatataBase["clm_Minuta"] = olData.RadkyOken[index].Minute;
                        LineInDatataBase["clm_Sekunda"] = olData.RadkyOken[index].Second;

                        // Hourly rows show only minute and second durations, and only for a
                        // non-Run_TaHO action.
                        if ((OKNO_AKCE)LineInDatataBase["clm_Akce"] != OKNO_AKCE.Run_TaHO)
                        {
                            LineInDatataBase["clm_Duration_Days"] = DBNull.Value;
                            LineInDatataBase["clm_Duration_Hours"] = DBNull.Value;
                            LineInDatataBase["clm_Duration_Minute"] = olData.RadkyOken[index].Duration_Minute;
                            LineInDatataBase["clm_Duration_Sec"] = olData.RadkyOken[index].Duration_Second;
                        }
                        break;
                }

                DTInternal.Rows.Add(LineInDatataBase);
            }
        }

        /// <summary>
        /// Does nothing while no row is selected or no cell is current, which happens during grid
        /// rebuilds and deletes.
        /// </summary>
        private void actualizeCurrentRow()
        {
            if (recordsGrid.SelectedIndex != -1 && recordsGrid.CurrentCell.Column != null)
            {
                DataGridCellInfo cell = recordsGrid.CurrentCell;
                // DisplayIndex is passed as a table column ordinal; this holds because the
                // constructor's column removal lines up grid and table order, as long as the user
                // does not reorder the columns.
                actualizeCurrentRow(cell.Column.DisplayIndex, recordsGrid.SelectedIndex);
            }
        }

        /// <summary>
        /// Enforces the field rules for one row after a change in column col. Changing the action
        /// or period clears the duration cells the row no longer uses, and changing the period also
        /// clears the day, hour and month fields it does not use. It then sets the read-only state
        /// of the grid columns from this row.
        /// </summary>
        private void actualizeCurrentRow(int col, int row)
        {
            DataTable dTable = GetTable();

            DataRow ActualRow = dTable.Rows[row];
            TemplateSpinaci temporaryRowFill = new TemplateSpinaci(ActualRow);

            if (dTable.Rows.Count == 0 || row < 0 || dTable.Columns["clm_TypAkce"] == null || dTable.Columns["clm_Mesic"] == null) { return; }

            // True when the row has a duration: any action other than Run_TaHO, or one of the two
            // from-to periods.
            bool akceODO = temporaryRowFill.TypeRow != OKNO_AKCE.Run_TaHO ||
                temporaryRowFill.Period == OKNO_PERIOD.Hodinove_OD_DO ||
                temporaryRowFill.Period == OKNO_PERIOD.Mesicne_OD_DO;

            // Durations are only cleared when the action or period column was the one changed, so
            // editing a time cell never wipes them.
            bool dataRowPokrytAkceODO =
                dTable.Columns["clm_TypAkce"] == dTable.Columns[col] ||
                dTable.Columns["clm_Akce"] == dTable.Columns[col];

            if (dataRowPokrytAkceODO)
            {
                if (akceODO == false)
                {
                    ActualRow["clm_Duration_Days"] = DBNull.Value;
                    ActualRow["clm_Duration_Hours"] = DBNull.Value;
                    ActualRow["clm_Duration_Minute"] = DBNull.Value;
                    ActualRow["clm_Duration_Sec"] = DBNull.Value;
                }
            }

            // Period-specific clearing runs only when the period itself changed, and then the
            // captions are refreshed for the new period.
            if (dTable.Columns["clm_TypAkce"] == dTable.Columns[col])
            {
                if (temporaryRowFill.Period != OKNO_PERIOD.Tydenne)
                {
                    temporaryRowFill.Monday = false;
                    temporaryRowFill.Tuesday = false;
                    temporaryRowFill.Wednesday = false;
                    temporaryRowFill.Thursday = false;
                    temporaryRowFill.Friday = false;
                    temporaryRowFill.Saturday = false;
                    temporaryRowFill.Sunday = false;
                }

                // Only the two monthly periods keep a day of the month.
                if (temporaryRowFill.Period != OKNO_PERIOD.Mesicne && temporaryRowFill.Period != OKNO_PERIOD.Mesicne_OD_DO)
                {//pokud neni mesicni
                    ActualRow["clm_Mesic"] = DBNull.Value;
                }

                // Hourly, daily and from-to hourly windows cannot span days, matching the 0
                // written by CollectRows.
                if (temporaryRowFill.Period == OKNO_PERIOD.Hodinove || temporaryRowFill.Period == OKNO_PERIOD.Denni || temporaryRowFill.Period == OKNO_PERIOD.Hodinove_OD_DO)
                {
                    ActualRow["clm_Duration_Days"] = DBNull.Value;
                }

                // Hourly windows have neither a start hour nor an hour duration.
                if (temporaryRowFill.Period == OKNO_PERIOD.Hodinove)
                {
                    ActualRow["clm_Hodina"] = DBNull.Value;
                    ActualRow["clm_Duration_Hours"] = DBNull.Value;
                }

                actualizeTabloDataGridRadek(row);
            }

            // IsReadOnly is a property of the whole column, so these locks follow whichever row
            // was processed last, normally the selected one.
            for (int i = 0; i < 7; i++)
            {
                recordsGrid.Columns[dTable.Columns["clm_DOW"].Ordinal + i].IsReadOnly =
                    temporaryRowFill.Period != OKNO_PERIOD.Tydenne;
            }

            recordsGrid.Columns[dTable.Columns["clm_Mesic"].Ordinal].IsReadOnly
                = temporaryRowFill.Period != OKNO_PERIOD.Mesicne &&
                temporaryRowFill.Period != OKNO_PERIOD.Mesicne_OD_DO;

            recordsGrid.Columns[dTable.Columns["clm_Hodina"].Ordinal].IsReadOnly
                = temporaryRowFill.Period == OKNO_PERIOD.Hodinove;

            recordsGrid.Columns[dTable.Columns["clm_Duration_Days"].Ordinal].IsReadOnly
                = temporaryRowFill.Period == OKNO_PERIOD.Hodinove ||
                temporaryRowFill.Period == OKNO_PERIOD.Denni ||
                temporaryRowFill.Period == OKNO_PERIOD.Hodinove_OD_DO ||
                !akceODO;

            recordsGrid.Columns[dTable.Columns["clm_Duration_Hours"].Ordinal].IsReadOnly
                = temporaryRowFill.Period == OKNO_PERIOD.Hodinove || !akceODO;

            // Because !akceODO already implies a Run_TaHO action, this lock is the same as
            // !akceODO: minutes and seconds of duration can be edited whenever the row has a
            // duration.
            recordsGrid.Columns[dTable.Columns["clm_Duration_Minute"].Ordinal].IsReadOnly
                = temporaryRowFill.TypeRow == OKNO_AKCE.Run_TaHO && !akceODO;

            recordsGrid.Columns[dTable.Columns["clm_Duration_Sec"].Ordinal].IsReadOnly
                = temporaryRowFill.TypeRow == OKNO_AKCE.Run_TaHO && !akceODO;
        }

        /// <summary>
        /// Runs when the current cell moves, so the column locks always match the selected row.
        /// </summary>
        private void dataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            actualizeCurrentRow();
        }

        /// <summary>
        /// Refreshes the add/delete button state, the captions and the column locks whenever the
        /// selected row changes.
        /// </summary>
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            WinParam.UpdateGridButtons(dataGrids, 0, addButtons, delButtons);

            if (recordsGrid.SelectedIndex != -1)
            {
                actualizeTabloDataGridRadek(recordsGrid.SelectedIndex);
                actualizeCurrentRow();
            }
        }


        /// <summary>
        /// Shared handler for the + and − buttons; it tells them apart by sender and refreshes the
        /// button state afterwards.
        /// </summary>
        private void AlterButton(object sender, RoutedEventArgs e)
        {
            var olRadekDT = GetTable();

            if (sender == deleteButton)
            {
                if (olRadekDT.Rows.Count > 0)
                {
                    // Deletes the selected row, then selects the last remaining row and re-applies
                    // its rules if there is one.
                    olRadekDT.Rows.Remove(((DataRowView)recordsGrid.SelectedItem).Row);
                    recordsGrid.SelectedIndex = recordsGrid.Items.Count - 1;
                    if (recordsGrid.SelectedIndex != -1) { actualizeCurrentRow(0, recordsGrid.SelectedIndex); } //if exists new line => do this
                }
            }


            if (sender == addButton)
            {
                // The dialog holds at most eight windows.
                if (olRadekDT.Rows.Count < 8) //maximální počet 8 řádků (událostí v dialogu)
                {
                    var lin = NewDataLine();
                    olRadekDT.Rows.Add(lin);
                    // Lets WinParam adjust the grid after the new row.
                    WinParam.scrol_to(recordsGrid, 1);

                    if (recordsGrid.SelectedIndex != -1) { actualizeCurrentRow(0, recordsGrid.SelectedIndex); } //if exists new line => do this

                } else
                {
                    WinParam.ShowMessage(CommonCore.Properties.Resources.sMax8Zaznamu);
                }
            }
            WinParam.UpdateGridButtons(dataGrids, 0, addButtons, delButtons);
        }

        /// <summary>
        /// Shared by the action and period combo editors, which it tells apart by item count: 2
        /// items is the action list, 6 (Slovnik_Akci) is the period list.
        /// </summary>
        private void cbAkce_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ComboBox = (ComboBox)sender;
            // SelectionChanged can fire many times for one editor, so the handler is removed
            // before being added, leaving exactly one DropDownClosed subscription.
            ComboBox.DropDownClosed -= DropDownClosedBinding;
            ComboBox.DropDownClosed += DropDownClosedBinding;

            var ActualRow = GetTable().Rows[recordsGrid.SelectedIndex];
            var tmp = new TemplateSpinaci(ActualRow);

            // The new value is set on the row wrapper only; the column rules run later, when the
            // drop-down closes.
            if (ComboBox.Items.Count == 2 && e.AddedItems != null && e.AddedItems.Count > 0)
            {
                if (recordsGrid.SelectedIndex != -1 && e.AddedItems[0] is MyClassComboItem cbi)
                    tmp.TypeRow = (OKNO_AKCE)cbi.ValueMember;
            }

            if (ComboBox.Items.Count == 6 && e.AddedItems != null && e.AddedItems.Count > 0)
            {
                if (recordsGrid.SelectedIndex != -1 && e.AddedItems[0] is MyClassComboItem cbi)
                    tmp.Period = (OKNO_PERIOD)cbi.ValueMember;
            }
        }

        /// <summary>
        /// Re-runs the row rules once the user has closed the combo, using the current column to
        /// know whether the action or period was changed.
        /// </summary>
        private void DropDownClosedBinding(object sender, EventArgs e)
        {
            var col = recordsGrid.CurrentCell.Column.DisplayIndex;
            var row = recordsGrid.SelectedIndex;
            actualizeCurrentRow(col, row);
        }

        /// <summary>
        /// Sets the captions above the start and duration parts of the grid. True is passed for the
        /// from-to periods: the start caption then reads as a user-defined period, and the duration
        /// caption reads as an offset when the dialog's default action is Run_TaHO.
        /// </summary>
        internal void SetTimeLabels(bool userPeriod)
        {
            startLabel.Content = CommonCore.Properties.Resources.sStart;
            startLabel.ToolTip = WinParam.CreateWarningPanel(CommonCore.Properties.Resources.sStart);
            durationLabel.Content = CommonCore.Properties.Resources.sTrvani;
            durationLabel.ToolTip = WinParam.CreateWarningPanel(CommonCore.Properties.Resources.sTrvani);

            if (userPeriod)
            {
                startLabel.Content = CommonCore.Properties.Resources.sUzivPeriod;
                startLabel.ToolTip = WinParam.CreateWarningPanel(CommonCore.Properties.Resources.sUzivPeriod);

                if (okno_akce == OKNO_AKCE.Run_TaHO)
                {
                    durationLabel.Content = CommonCore.Properties.Resources.sOffset;
                    durationLabel.ToolTip = WinParam.CreateWarningPanel(CommonCore.Properties.Resources.sOffset);
                }
                else
                {
                    durationLabel.Content = CommonCore.Properties.Resources.sTrvani;
                    durationLabel.ToolTip = WinParam.CreateWarningPanel(CommonCore.Properties.Resources.sTrvani);
                }
            }
        }

        /// <summary>
        /// Hides the action combo column and collapses the grid column sized for it, unless
        /// HaspInfo.Je_VYVOJ_CELY is true.
        /// </summary>
        internal void HideActionColumn()
        {
            if (!HaspInfo.Je_VYVOJ_CELY)
            {
                typeComboColumn.Visibility = Visibility.Collapsed;
                col_dataGrid_Akce.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Picks the captions from the row's period: only the two from-to periods use the
        /// user-period captions.
        /// </summary>
        internal void actualizeTabloDataGridRadek(int row)
        {
            DataTable dTable = GetTable();
            TemplateSpinaci temporaryRowFill = new TemplateSpinaci(dTable.Rows[row]);

            if (temporaryRowFill.Period == OKNO_PERIOD.Hodinove_OD_DO || temporaryRowFill.Period == OKNO_PERIOD.Mesicne_OD_DO)
            {
                SetTimeLabels(true);
            }
            else
            {
                SetTimeLabels(false);
            }
        }

        /// <summary>
        /// Reads the table through the grid's DataView rather than DTInternal, so it always returns
        /// the table the grid shows.
        /// </summary>
        internal DataTable GetTable()
        {
            return ((DataView)recordsGrid.ItemsSource).Table;
        }

        /// <summary>
        /// Hides OK when isReadOnly is set; it must be called after isReadOnly is assigned, since
        /// the constructor does not call it.
        /// </summary>
        internal void ApplyReadOnly()
        {
            if (isReadOnly)
            {
                okButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The All and None buttons only exist in the HDO section, where checkBox_s is assigned.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender == checkAllButton) { SetAll_N_PlusMissing(true); }
            if (sender == uncheckAllButton) { SetAll_N_PlusMissing(false); }
        }

        private void SetAll_N_PlusMissing(bool v)
        {
            for (int i = 0; i < checkBox_s.Length; i++) { checkBox_s[i].IsChecked = v; }
        }

        /// <summary>
        /// True copies olData.VyberDneVMesici into the checkboxes (1 means checked). False writes
        /// them back as 1 or 0, treating an unchecked or undetermined box as 0.
        /// </summary>
        private void Do_cbVyberDneVMesici(bool toControlWin)
        {
            if (toControlWin)
            {
                for (int i = 0; i < checkBox_s.Length; i++) { checkBox_s[i].IsChecked = olData.VyberDneVMesici[i] == 1; }
            }
            else
            {
                for (int i = 0; i < checkBox_s.Length; i++)
                {
                    olData.VyberDneVMesici[i] = (byte)(checkBox_s[i].IsChecked == true ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// True loads olData.CasON and CasOFF into the six combos; false builds new TimeSpans from
        /// the combos' selected indices.
        /// </summary>
        private void HdoSet_OD_ON_OFF(bool ctrlWindowFill)
        {
            if (ctrlWindowFill)
            {
                // Uses the hour, minute and second components, so a TimeSpan of a day or more
                // shows only its part within the day.
                onHourComboBox.SelectedIndex = olData.CasON.Hours;
                onMinuteComboBox.SelectedIndex = olData.CasON.Minutes;
                onSecondComboBox.SelectedIndex = olData.CasON.Seconds;

                offHourComboBox.SelectedIndex = olData.CasOFF.Hours;
                offMinuteComboBox.SelectedIndex = olData.CasOFF.Minutes;
                offSecondComboBox.SelectedIndex = olData.CasOFF.Seconds;
            }
            else
            {
                olData.CasON = new TimeSpan(onHourComboBox.SelectedIndex, onMinuteComboBox.SelectedIndex, onSecondComboBox.SelectedIndex);
                olData.CasOFF = new TimeSpan(offHourComboBox.SelectedIndex, offMinuteComboBox.SelectedIndex, offSecondComboBox.SelectedIndex);
            }
        }


        /// <summary>
        /// Runs on every change of modTextBox, including the constructor's assignment. It parses
        /// the text with WinParam.ValidateTextBox and stores the value in olData.mod depending on the
        /// returned HasError flag.
        /// </summary>
        private void TapSlider_ValueChanged(object sender, TextChangedEventArgs e)
        {
            if (!WinParam.ValidateTextBox((TextBox)sender, DisplayMode.FieldIndex.zadanaZmena).HasError)
            {
                olData.mod = Convert.ToByte(WinParam.ValidateTextBox((TextBox)sender, DisplayMode.FieldIndex.zadanaZmena).Value);
            }
        }
    }
}
