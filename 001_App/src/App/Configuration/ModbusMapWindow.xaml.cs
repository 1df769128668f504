/*
 * Edits a Modbus map (PARAM.MODBUSMAPADATA) in a window of seven section tabs, each a DataGrid
 * over its own DataTable, and writes the rows back into the map. The constructor turns each of the
 * first PocetPrvkuMapy map items into a row of one shared 18-column schema (CreateRow). It routes
 * each row into a section by its Mod value, binds the grids, then sets each section's record count
 * box, profile radios and the device type combo from that section's first row. Parallel arrays
 * indexed 0 to 6 tie each section's grid, table, radios, count box, buttons and panel together,
 * and most handlers act on the currently selected tab. OK, Apply and the archive writer turn rows
 * back into map items, archive record counts, control bits and the map type; rows can also come
 * from an imported data file or per-section XML files and go out to export tables. After a
 * successful import, IsImported makes count, profile and device type edits write straight into
 * MapData and stops rows from being matched to map objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using PARAM = Telves.Comms.Core.DataFabric.PARAM;
using TemplateModbusMapa = Compass._Mapy.TemplateModbusMapa;

namespace App.Configuration
{
    public sealed partial class ModbusMapWindow : Window
    {
        /// <summary>
        /// The map being edited; OK writes the grid rows back into this object through
        /// WriteMapData, while Apply builds its check dialog from a clone of it.
        /// </summary>
        public PARAM.MODBUSMAPADATA MapData;
        /// <summary>
        /// Owner window that supplies the dialogs, field parsing, file import, export, grid button
        /// and scrolling helpers this class calls throughout.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Set by LoadFromFile once a data file has loaded; from then on FindObjectByRow returns
        /// null, Apply builds reduced items, and count, profile and device type changes are written
        /// into MapData at once.
        /// </summary>
        public bool IsImported;
        /// <summary>
        /// Number taken from the imported file's name by ParseMapNumber, 0 when none parses or it
        /// falls outside 0 to 65535.
        /// </summary>
        private ushort importedMapNumber;
        /// <summary>
        /// Holds every map item as a row before DistributeRows copies them into the section tables;
        /// CreateRow takes its schema from here through NewRow.
        /// </summary>
        private DataTable mapTable = new DataTable();
        /// <summary>
        /// Grids, SectionTables and the control arrays below are parallel: index 0 to 6 is one
        /// section tab, and each grid is bound to a DataView over the table at the same index.
        /// </summary>
        public DataGrid[] Grids = new DataGrid[7];
        public DataTable[] SectionTables = new DataTable[7];
        /// <summary>
        /// One off and one on radio per section; the pair mirrors the ProfileOfRecords value shared
        /// by that section's rows.
        /// </summary>
        private RadioButton[] profileOffRadios = new RadioButton[7];
        private RadioButton[] profileOnRadios = new RadioButton[7];
        /// <summary>
        /// Record count per section, shown from the section's first row and pushed into every row
        /// of the selected section when typed.
        /// </summary>
        private TextBox[] recordCountBoxes = new TextBox[7];
        private Button[] addButtons = new Button[7];
        private Button[] removeButtons = new Button[7];
        /// <summary>
        /// Panels holding each section's count box and radios, enabled by UpdateSectionStates only
        /// while the section has rows.
        /// </summary>
        private StackPanel[] sectionPanels = new StackPanel[7];
        /// <summary>
        /// Name of the last file picked by LoadFromFile, reused as the export name by
        /// ExportDataButton_Click; while empty a name is built from the map ID and the date.
        /// </summary>
        private string importedFileName = string.Empty;

        /// <summary>
        /// Builds rows from the map, spreads them over the sections and syncs the controls; the
        /// order of the calls below matters, as noted at each step.
        /// </summary>
        public ModbusMapWindow(MainWindow owner, ref PARAM.MODBUSMAPADATA mapData)
        {
            InitializeComponent();
            mainWindow = owner;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            MapData = mapData;
            // The control arrays must be filled first, since every later step indexes them by
            // section.
            InitializeControlArrays();
            // FillMapTable builds the full row set that DistributeRows later splits over the
            // sections.
            FillMapTable();
            SetTitle(MapData.ID.ToString());
            OpenFilesButton.Visibility = Visibility.Hidden;
            ResetButton.Visibility = Visibility.Hidden;
            // The open-files and reset buttons are shown only when the owner reports
            // FeatureKind.TEST enabled.
            if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.TEST))
            {
                OpenFilesButton.Visibility = Visibility.Visible;
                ResetButton.Visibility = Visibility.Visible;
            }
            ExportButton.Content = CommonCore.Properties.Resources.sExport + ResourceStrings.jj(-103269676);
            // DistributeRows sets every grid's ItemsSource; the two updates after it cast that
            // source to DataView, so they must follow it.
            DistributeRows();
            UpdateSectionStates();
            UpdateSectionControls();
            mainWindow.UpdateGridButtons(Grids, GetSelectedSection(), addButtons, removeButtons);
            // The seventh tab stays visible when there is no current structure, and is hidden when
            // the structure's system data has Umi_ELCOR3 false.
            Section7Tab.Visibility = Visibility.Visible;
            if (mainWindow.CurrentStructure != null && !((PARAM.OBJEKTDATA)mainWindow.CurrentStructure.SystemData).Umi_ELCOR3)
            {
                Section7Tab.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Builds the window title from fixed resource texts around the given number;
        /// ParseMapNumber calls it again with the number taken from an imported file name.
        /// </summary>
        internal void SetTitle(string number)
        {
            Title = CommonCore.Properties.Resources.sModbusMapa + ResourceStrings.jj(-103267996) + CommonCore.Properties.Resources.sCislo + ResourceStrings.jj(-103267667) + number + ResourceStrings.jj(-103266764);
        }

        /// <summary>
        /// Copies the section controls declared in XAML into the parallel arrays and gives each
        /// section a new DataTable, which has no columns until InitializeColumns adds them.
        /// </summary>
        internal void InitializeControlArrays()
        {
            Grids[0] = Section1Grid;
            Grids[1] = Section2Grid;
            Grids[2] = Section3Grid;
            Grids[3] = Section4Grid;
            Grids[4] = Section5Grid;
            Grids[5] = Section6Grid;
            Grids[6] = Section7Grid;
            for (int section = 0; section < SectionTables.Length; section++)
            {
                SectionTables[section] = new DataTable();
            }
            profileOffRadios[0] = Section1ProfileOffRadio;
            profileOffRadios[1] = Section2ProfileOffRadio;
            profileOffRadios[2] = Section3ProfileOffRadio;
            profileOffRadios[3] = Section4ProfileOffRadio;
            profileOffRadios[4] = Section5ProfileOffRadio;
            profileOffRadios[5] = Section6ProfileOffRadio;
            profileOffRadios[6] = Section7ProfileOffRadio;
            profileOnRadios[0] = Section1ProfileOnRadio;
            profileOnRadios[1] = Section2ProfileOnRadio;
            profileOnRadios[2] = Section3ProfileOnRadio;
            profileOnRadios[3] = Section4ProfileOnRadio;
            profileOnRadios[4] = Section5ProfileOnRadio;
            profileOnRadios[5] = Section6ProfileOnRadio;
            profileOnRadios[6] = Section7ProfileOnRadio;
            recordCountBoxes[0] = Section1RecordCountBox;
            recordCountBoxes[1] = Section2RecordCountBox;
            recordCountBoxes[2] = Section3RecordCountBox;
            recordCountBoxes[3] = Section4RecordCountBox;
            recordCountBoxes[4] = Section5RecordCountBox;
            recordCountBoxes[5] = Section6RecordCountBox;
            recordCountBoxes[6] = Section7RecordCountBox;
            addButtons[0] = Section1AddButton;
            addButtons[1] = Section2AddButton;
            addButtons[2] = Section3AddButton;
            addButtons[3] = Section4AddButton;
            addButtons[4] = Section5AddButton;
            addButtons[5] = Section6AddButton;
            addButtons[6] = Section7AddButton;
            removeButtons[0] = Section1RemoveButton;
            removeButtons[1] = Section2RemoveButton;
            removeButtons[2] = Section3RemoveButton;
            removeButtons[3] = Section4RemoveButton;
            removeButtons[4] = Section5RemoveButton;
            removeButtons[5] = Section6RemoveButton;
            removeButtons[6] = Section7RemoveButton;
            sectionPanels[0] = Section1Panel;
            sectionPanels[1] = Section2Panel;
            sectionPanels[2] = Section3Panel;
            sectionPanels[3] = Section4Panel;
            sectionPanels[4] = Section5Panel;
            sectionPanels[5] = Section6Panel;
            sectionPanels[6] = Section7Panel;
        }

        /// <summary>
        /// While any row fails ValidateRows nothing is written and the window stays open; otherwise
        /// the rows overwrite MapData's items before the dialog result is set.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (ValidateRows())
            {
                WriteMapData(MapData);
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Returns the upper-cased section title followed by the non-empty parts joined with one
        /// separator; null or empty parts are skipped, and with none left only the title and its
        /// separator remain.
        /// </summary>
        internal string FormatPointName(int section, object[] parts)
        {
            string title = GetSectionTitle(section).ToUpper();
            string text = string.Empty;
            foreach (object part in parts)
            {
                if (part != null && !string.IsNullOrEmpty(part.ToString()))
                {
                    if (text != string.Empty)
                    {
                        text += ResourceStrings.jj(-103254402);
                    }
                    text += part.ToString();
                }
            }
            return title + ResourceStrings.jj(-103269855) + text;
        }

        /// <summary>
        /// Every line, the last included, gets a trailing newline, so the list a, b yields a,
        /// newline, b, newline; an empty list yields an empty string.
        /// </summary>
        internal string JoinLines(List<string> lines)
        {
            string text = string.Empty;
            foreach (string line in lines)
            {
                text = text + line + Environment.NewLine;
            }
            return text;
        }

        /// <summary>
        /// Reads the device type combo's index as a MapType and stores the matching map type; an
        /// index that matches no case, such as -1 with nothing selected, leaves Bit_TypMapa
        /// unchanged.
        /// </summary>
        internal void ApplyMapType(PARAM.MODBUSMAPADATA data)
        {
            switch ((ViewModes.MapType)DeviceTypeComboBox.SelectedIndex)
            {
                case ViewModes.MapType.ZADNE:
                    data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.ZADNA;
                    break;
                case ViewModes.MapType.SPANELSKO_GASNATURAL:
                    data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.SPANELSKO_GASNATURAL;
                    break;
                case ViewModes.MapType.ENRON:
                    data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.ENRON;
                    break;
                case ViewModes.MapType.NATURGAS:
                    data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.NATURGAS;
                    break;
                case ViewModes.MapType.ITCFRANCE:
                    data.Bit_TypMapa = Telves.Comms.Core.Enums.TypMapa.ITCFRANCE;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the map's items from the grid rows, section by section, as CreateRow and the
        /// value editor's row (ModbusRowMapper) filled them: group and mode, parameter id, the
        /// addressed object found by type and number in the map's tree, constant, digit and
        /// offset, register (the inverse of CreateRow's 40001/1 offset), data type, bit order and
        /// read/write bits; then the archive records and the map type. Returns the map it wrote.
        /// </summary>
        internal PARAM.MODBUSMAPADATA WriteMapData(PARAM.MODBUSMAPADATA data)
        {
            // The item list is replaced, not merged, so rows removed in the grids drop out of the
            // map; items follow section order 0 to 6 and then the table's row order.
            data.MapaHodnot = new List<PARAM.PRVEKMAPY>();
            for (int section = 0; section < Grids.Length; section++)
            {
                // Rows come from the table behind each grid's view, which is the section table at
                // the same index as bound by DistributeRows, LoadFromFile, ClearSection or
                // RemoveItem.
                foreach (DataRow row in ((DataView)Grids[section].ItemsSource).Table.Rows)
                {
                    data.MapaHodnot.Add(ModbusRowMapper.ToMapItem(row, data));
                }
            }
            // Archive records and the map type are set after the items; both read the grids and
            // the device type combo, not the new items.
            SaveArchiveRecords(data);
            ApplyMapType(data);
            return data;
        }

        /// <summary>
        /// InformaceArchivPoradi maps each section to an archive slot, -1 for none; a slot at or
        /// past the end of InformaceArchiv is skipped as well.
        /// </summary>
        internal void SaveArchiveRecords(PARAM.MODBUSMAPADATA data)
        {
            for (int section = 0; section < Grids.Length; section++)
            {
                int archive = data.InformaceArchivPoradi[section];
                if (archive != -1 && archive < data.InformaceArchiv.Length)
                {
                    // The slot's count and control bit are reset first, so an empty section ends
                    // with count 0 and its bit clear.
                    data.InformaceArchiv[archive].PocetZaznamu = 0;
                    // The mask clears only this slot's bit: for slot 3 it is 255 - 8 = 247.
                    data.BitControlModbus &= (byte)(255 - (1 << archive));
                    // Only the first row is read, as the loop breaks after it; the count box and
                    // profile radios are applied to every row of a section, so the first row
                    // stands for all of them.
                    foreach (DataRow row in ((DataView)Grids[section].ItemsSource).Table.Rows)
                    {
                        TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                        data.InformaceArchiv[archive].PocetZaznamu = (ushort)mapa.NumberRecords;
                        if (mapa.ProfileOfRecords)
                        {
                            // A profile row sets the slot's bit; slot 2 ORs in 4.
                            data.BitControlModbus |= (byte)(1 << archive);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// After validation the seven section tables are merged, in section order, into one table
        /// that the owner's ExportTable writes.
        /// </summary>
        private void ExportDataButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateRows())
            {
                return;
            }
            DataTable merged = new DataTable();
            for (int section = 0; section < SectionTables.Length; section++)
            {
                merged.Merge(SectionTables[section]);
            }
            string fileName;
            // Without an imported file the name is the map ID, a separator and the current date as
            // formatted by FormatDateLong; after an import the imported file's name is reused.
            if (importedFileName == string.Empty)
            {
                fileName = MapData.ID.ToString() + ResourceStrings.jj(-103269430) + mainWindow.FormatDateLong(DateTime.Now);
            }
            else
            {
                fileName = importedFileName;
            }
            mainWindow.ExportTable(ResourceStrings.jj(-103269422), merged, fileName);
        }

        /// <summary>
        /// Loads rows from a data file chosen through the owner and replaces every section's rows
        /// with them. The file name is stored even when the import fails; on failure nothing else
        /// changes and false is returned.
        /// </summary>
        internal bool LoadFromFile(bool showMessage)
        {
            ViewModes.LookupResult result = mainWindow.ImportDataFile(ResourceStrings.jj(-103269422));
            importedFileName = Path.GetFileName(result.kcf);
            if (!result.Success)
            {
                return false;
            }
            // All sections are emptied before any row is routed, so a section the file has no rows
            // for ends up empty.
            for (int section = 0; section < SectionTables.Length; section++)
            {
                SectionTables[section].Rows.Clear();
            }
            // Each row goes to the section given by its Mod; AddToSection drops rows whose Mod is
            // 7 or more.
            foreach (DataRow row in new DataView(result.Table).Table.Rows)
            {
                AddToSection(row);
            }
            // Labels in columns 1 and 3 are converted to the current UI culture before the grids
            // are bound, so they show converted texts.
            LocalizeRows();
            // New views are bound so the grids show the refilled tables.
            for (int section = 0; section < Grids.Length; section++)
            {
                Grids[section].ItemsSource = new DataView(SectionTables[section]);
            }
            UpdateSectionControls();
            UpdateSectionStates();
            // Parsing the file name also retitles the window, through ParseMapNumber's call to
            // SetTitle.
            importedMapNumber = ParseMapNumber(Path.GetFileName(result.kcf));
            // IsImported is set only after a successful load, and nothing in this class clears it
            // again.
            IsImported = true;
            if (showMessage)
            {
                mainWindow.ShowLogMessage(result.Message);
            }
            mainWindow.ShowOnDispatcher(this);
            return true;
        }

        /// <summary>
        /// Removes the count and profile handlers from all seven sections, so code can set box
        /// texts and radio states without those changes being written into rows. Each detach must
        /// be followed by one AttachHandlers; attaching twice in a row would make each handler run
        /// twice per event.
        /// </summary>
        internal void DetachHandlers()
        {
            for (int section = 0; section < recordCountBoxes.Length; section++)
            {
                recordCountBoxes[section].TextChanged -= RecordCount_TextChanged;
                profileOffRadios[section].Checked -= ProfileRadio_Checked;
                profileOnRadios[section].Checked -= ProfileRadio_Checked;
            }
        }

        /// <summary>
        /// Restores the handlers removed by DetachHandlers, one subscription per control and event.
        /// </summary>
        internal void AttachHandlers()
        {
            for (int section = 0; section < recordCountBoxes.Length; section++)
            {
                recordCountBoxes[section].TextChanged += RecordCount_TextChanged;
                profileOffRadios[section].Checked += ProfileRadio_Checked;
                profileOnRadios[section].Checked += ProfileRadio_Checked;
            }
        }

        /// <summary>
        /// Closes without validating or writing, so MapData keeps only what an import or an earlier
        /// count, profile or device type change already wrote into it.
        /// </summary>
        public void OnCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Defines the shared 18-column row schema through the owner's AddTypedColumn, each column
        /// by a name key and a type key. Code elsewhere reads cells by position, so the order
        /// matters: 0 id (section times 32), 1 and 3 label texts, 7 variable number, 9 read/write
        /// code, 10 register address, 11 bit order, 12 data type, 13 digit, 14 offset, 15 record
        /// count, 16 profile, 17 device type.
        /// </summary>
        private void AddMapColumns(DataTable table)
        {
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103275940), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103271269), ResourceStrings.jj(-103275585));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103267787), ResourceStrings.jj(-103275585));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103267344), ResourceStrings.jj(-103275585));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103271211), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103271173), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103271217), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103271273), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103267594), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103269576), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103276702), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103269581), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103269629), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103269604), ResourceStrings.jj(-103269528));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103269508), ResourceStrings.jj(-103269528));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103269557), ResourceStrings.jj(-103275606));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103269537), ResourceStrings.jj(-103275645));
            mainWindow.AddTypedColumn(table, ResourceStrings.jj(-103270236), ResourceStrings.jj(-103275606));
        }

        /// <summary>
        /// Binds the grid columns, gives every section table the shared schema, and fills the combo
        /// columns and the device type combo; it must run once, before any row is imported into a
        /// section table.
        /// </summary>
        private void InitializeColumns()
        {
            DataGridComboBoxColumn[] typeCombos = { Section1ComboColumn12, Section2ComboColumn12, Section3ComboColumn12, Section4ComboColumn12, Section5ComboColumn12, Section6ComboColumn12, Section7ComboColumn12 };
            DataGridTextColumn[] typeColumns = { Section1Column3, Section2Column3, Section3Column3, Section4Column3, Section5Column3, Section6Column3, Section7Column3 };
            DataGridComboBoxColumn[] rwCombos = { Section1ComboColumn9, Section2ComboColumn9, Section3ComboColumn9, Section4ComboColumn9, Section5ComboColumn9, Section6ComboColumn9, Section7ComboColumn9 };
            DataGridTextColumn[] rwColumns = { Section1Column4, Section2Column4, Section3Column4, Section4Column4, Section5Column4, Section6Column4, Section7Column4 };

            // Each grid column shows the table column named by the key of its place: the table's
            // order, with the data type and access text columns third and fourth, whose bindings the
            // combo columns below take (record count, profile and device type are shown above).
            int[] shownColumns = { -103275940, -103271269, -103269629, -103269576, -103267787, -103267344, -103271273, -103267594, -103269576, -103276702, -103269581, -103269629, -103269604, -103269508 };
            // Only the first 14 columns of each grid are rebound, and only those that are bound
            // columns; other columns keep their XAML setup.
            for (int section = 0; section < Grids.Length; section++)
                for (int c = 0; c < shownColumns.Length; c++)
                    if (Grids[section].Columns[c] is DataGridBoundColumn column) column.Binding = new System.Windows.Data.Binding(ResourceStrings.jj(shownColumns[c]));

            for (int section = 0; section < SectionTables.Length; section++)
            {
                // The section table gets its columns here, before DistributeRows imports rows into
                // it.
                AddMapColumns(SectionTables[section]);

                // Each type item pairs the text at TxtPoleModbusTyp[i] with the value i, which is
                // what the data type cell stores, so a cell holding 2 shows the third text.
                List<PARAM.MyClassComboItem> typeItems = new List<PARAM.MyClassComboItem>();
                for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusTyp.Length; i++)
                {
                    typeItems.Add(new PARAM.MyClassComboItem((string)null, Telves.Comms.Core.Constants.TxtPoleModbusTyp[i], i));
                }
                // The combo setup sits inside the per-section loop, so the lists are rebuilt and
                // assigned on each of the seven passes; each combo takes its selected value
                // through the binding of the matching text column.
                for (int c = 0; c < typeCombos.Length; c++)
                {
                    typeCombos[c].SelectedValueBinding = typeColumns[c].Binding;
                    typeCombos[c].DisplayMemberPath = ResourceStrings.jj(-103270953);
                    typeCombos[c].SelectedValuePath = ResourceStrings.jj(-103271109);
                    typeCombos[c].ItemsSource = typeItems;
                }

                // Read/write items use the index as value, so the cell's code, built in CreateRow
                // as 2 for write plus 1 for read, selects the TxtPoleModbusRW text at that index.
                List<PARAM.MyClassComboItem> rwItems = new List<PARAM.MyClassComboItem>();
                for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusRW.Length; i++)
                {
                    rwItems.Add(new PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusRW[i], (string)null, i));
                }
                for (int c = 0; c < rwCombos.Length; c++)
                {
                    rwCombos[c].SelectedValueBinding = rwColumns[c].Binding;
                    rwCombos[c].DisplayMemberPath = ResourceStrings.jj(-103270953);
                    rwCombos[c].SelectedValuePath = ResourceStrings.jj(-103271109);
                    rwCombos[c].ItemsSource = rwItems;
                }
            }

            // The combo lists the TxtPoleModbusVarianta texts in order, so its SelectedIndex is
            // the device type value stored in rows and read by ApplyMapType.
            for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusVarianta.Length; i++)
            {
                DeviceTypeComboBox.Items.Add(Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusVarianta[i]));
            }
        }

        /// <summary>
        /// Returns an empty table with the shared schema; ImportXmlSection uses one only for its
        /// column names and types.
        /// </summary>
        private DataTable CreateMapTable()
        {
            DataTable table = new DataTable();
            AddMapColumns(table);
            return table;
        }

        /// <summary>
        /// Rebuilds mapTable from the first PocetPrvkuMapy items of MapaHodnot, so that count must
        /// not exceed the list's length.
        /// </summary>
        private void FillMapTable()
        {
            mapTable = CreateMapTable();
            for (int i = 0; i < MapData.PocetPrvkuMapy; i++)
            {
                mapTable.Rows.Add(CreateRow(MapData.MapaHodnot[i]));
            }
        }

        /// <summary>
        /// Builds, but does not add, a row in mapTable's schema for one map item: ModbusRowMapper
        /// fills the cells it covers, then this method sets device type, address, digit, offset,
        /// bit order, archive fields, data type and read/write code.
        /// </summary>
        internal DataRow CreateRow(PARAM.PRVEKMAPY item)
        {
            DataRow row = mapTable.NewRow();
            new ModbusRowMapper(item, MapData.OwnerTreeNodeStructure, row);
            // Any map type not listed falls to ZADNE.
            switch (MapData.Bit_TypMapa)
            {
                case Telves.Comms.Core.Enums.TypMapa.ENRON:
                    row[ResourceStrings.jj(-103270236)] = (int)ViewModes.MapType.ENRON;
                    break;
                case Telves.Comms.Core.Enums.TypMapa.NATURGAS:
                    row[ResourceStrings.jj(-103270236)] = (int)ViewModes.MapType.NATURGAS;
                    break;
                case Telves.Comms.Core.Enums.TypMapa.ITCFRANCE:
                    row[ResourceStrings.jj(-103270236)] = (int)ViewModes.MapType.ITCFRANCE;
                    break;
                case Telves.Comms.Core.Enums.TypMapa.SPANELSKO_GASNATURAL:
                    row[ResourceStrings.jj(-103270236)] = (int)ViewModes.MapType.SPANELSKO_GASNATURAL;
                    break;
                default:
                    row[ResourceStrings.jj(-103270236)] = (int)ViewModes.MapType.ZADNE;
                    break;
            }
            // An address of 65535 leaves the address cell as the mapper set it. Otherwise the
            // register is shown with an offset: 99 becomes 40100, or 100 when Bit_Mod is 5.
            if (item.ModbusAdresa != 65535)
            {
                if (item.Bit_Mod != 5)
                {
                    row[ResourceStrings.jj(-103276702)] = item.ModbusAdresa + 40001;
                }
                else
                {
                    row[ResourceStrings.jj(-103276702)] = item.ModbusAdresa + 1;
                }
            }
            // Bit_TypPrvku picks the extra fields: 2 shows digit and offset, 3 puts the double
            // digit into the same digit column, 4 shows the bit order.
            if (item.Bit_TypPrvku == 2)
            {
                row[ResourceStrings.jj(-103269604)] = item.Digit;
                row[ResourceStrings.jj(-103269508)] = item.Ofset;
            }
            if (item.Bit_TypPrvku == 3)
            {
                row[ResourceStrings.jj(-103269604)] = item.DigitDouble;
            }
            if (item.Bit_TypPrvku == 4)
            {
                row[ResourceStrings.jj(-103269581)] = item.PoradiBitu;
            }
            // The id cell holds the section times 32 (see GetSectionId), so id >> 5 is the
            // section. Sections 1 to 4 use archive slot section - 1 and section 6 slot 4: id 96
            // gives section 3 and slot 2, id 200 gives section 6 and slot 4.
            int id = Convert.ToInt32(row[ResourceStrings.jj(-103275940)]);
            int archive = id >> 5 > 5 ? (id >> 5) - 2 : (id >> 5) - 1;
            // The section test runs before the array is indexed, so sections 0 and 5, whose
            // computed slots are -1 and 4, never reach InformaceArchiv; count and profile are
            // filled only when the slot has records.
            if ((id >> 5 >= 1 && id >> 5 <= 4 || id >> 5 == 6) && MapData.InformaceArchiv[archive].PocetZaznamu > 0)
            {
                row[ResourceStrings.jj(-103269557)] = MapData.InformaceArchiv[archive].PocetZaznamu;
                // Shift binds tighter than &, so the profile cell gets the masked bit itself: slot
                // 2 with its bit set stores 4, and 0 when the bit is clear.
                row[ResourceStrings.jj(-103269537)] = MapData.BitControlModbus & 1 << archive;
            }
            row[ResourceStrings.jj(-103269629)] = (int)item.ModbusDatovyTyp;
            // Read/write code: 1 read only, 2 write only, 3 both, 0 neither.
            row[ResourceStrings.jj(-103269576)] = (item.Bit_Zapis ? 2 : 0) + (item.Bit_Cteni ? 1 : 0);
            return row;
        }

        /// <summary>
        /// Routes a row to the section table named by the row's Mod value; ImportRow copies it, and
        /// a row with Mod 7 or more goes into no section.
        /// </summary>
        private void AddToSection(DataRow row)
        {
            byte mod = new TemplateModbusMapa(row).Mod;
            if (mod < SectionTables.Length)
            {
                SectionTables[mod].ImportRow(row);
            }
        }

        /// <summary>
        /// InitializeColumns must run first: ImportRow keeps only values whose columns exist in the
        /// target, and the section tables have none until then.
        /// </summary>
        private void DistributeRows()
        {
            InitializeColumns();
            foreach (DataRow row in mapTable.Rows)
            {
                AddToSection(row);
            }
            // Each grid gets a view over its section table; later code reaches the table through
            // this view.
            for (int section = 0; section < Grids.Length; section++)
            {
                Grids[section].ItemsSource = new DataView(SectionTables[section]);
            }
        }

        /// <summary>
        /// Index of the selected section tab as the owner reports it; used to index the parallel
        /// arrays.
        /// </summary>
        private int GetSelectedSection()
        {
            return mainWindow.GetSelectedTabIndex(SectionTabs);
        }

        /// <summary>
        /// Id stored in new rows: tab 3 gives 96; -1 when no tab 0 to 6 is selected.
        /// </summary>
        private int GetSectionId()
        {
            int section = GetSelectedSection();
            if (section >= 0 && section <= 6)
            {
                return section * 32;
            }
            return -1;
        }

        /// <summary>
        /// Refreshes every section's count box and profile radios from its first row with handlers
        /// detached, so these writes do not flow back into the rows.
        /// </summary>
        private void UpdateSectionControls()
        {
            DetachHandlers();
            for (int section = 0; section < Grids.Length; section++)
            {
                DataTable table = ((DataView)Grids[section].ItemsSource).Table;
                if (recordCountBoxes[section] != null)
                {
                    // The first row in the grid's item order stands for the section; an empty
                    // section gets a fixed default text.
                    if (table.Rows.Count > 0)
                    {
                        TemplateModbusMapa first = new TemplateModbusMapa(((DataRowView)Grids[section].Items[0]).Row);
                        recordCountBoxes[section].Text = first.NumberRecords.ToString();
                    }
                    else
                    {
                        recordCountBoxes[section].Text = ResourceStrings.jj(-103270217);
                    }
                }
                // Both radios are set explicitly from the first row's profile; an empty section
                // checks only the off radio.
                if (table.Rows.Count > 0)
                {
                    TemplateModbusMapa first = new TemplateModbusMapa(((DataRowView)Grids[section].Items[0]).Row);
                    profileOffRadios[section].IsChecked = !first.ProfileOfRecords;
                    profileOnRadios[section].IsChecked = first.ProfileOfRecords;
                }
                else
                {
                    profileOffRadios[section].IsChecked = true;
                }
                // Fallback when neither radio ends up checked; SetRowsProfile then clears the
                // profile on the rows of the selected tab, not necessarily of this section.
                if (profileOffRadios[section].IsChecked == false && profileOnRadios[section].IsChecked == false)
                {
                    profileOffRadios[section].IsChecked = true;
                    SetRowsProfile(false);
                }
            }
            // SyncDeviceType sets the combo while its drop-down is closed, so
            // DeviceTypeComboBox_SelectionChanged asks no confirmation.
            if (DeviceTypeComboBox != null)
            {
                SyncDeviceType();
            }
            AttachHandlers();
        }

        /// <summary>
        /// Inserts an empty row just below the section grid's selection, or at the end with nothing
        /// selected, and selects it. Record count and profile come from that section's controls and
        /// the device type from the combo; every other cell except the id is DBNull.
        /// </summary>
        private DataRow InsertNewRow(int section)
        {
            DataRow row = SectionTables[section].NewRow();
            int selected = Grids[section].SelectedIndex;
            if (selected != -1)
            {
                SectionTables[section].Rows.InsertAt(row, selected + 1);
                Grids[section].SelectedIndex = selected + 1;
            }
            else
            {
                SectionTables[section].Rows.InsertAt(row, SectionTables[section].Rows.Count);
                Grids[section].SelectedIndex = SectionTables[section].Rows.Count - 1;
            }
            // GetSectionId reads the selected tab, not the section argument; ImportXmlSection
            // later overwrites the id from the file.
            row[ResourceStrings.jj(-103275940)] = GetSectionId();
            row[ResourceStrings.jj(-103271269)] = DBNull.Value;
            row[ResourceStrings.jj(-103267787)] = DBNull.Value;
            row[ResourceStrings.jj(-103267344)] = DBNull.Value;
            row[ResourceStrings.jj(-103271211)] = DBNull.Value;
            row[ResourceStrings.jj(-103271173)] = DBNull.Value;
            row[ResourceStrings.jj(-103271217)] = DBNull.Value;
            row[ResourceStrings.jj(-103271273)] = DBNull.Value;
            row[ResourceStrings.jj(-103267594)] = DBNull.Value;
            row[ResourceStrings.jj(-103269576)] = DBNull.Value;
            row[ResourceStrings.jj(-103276702)] = DBNull.Value;
            row[ResourceStrings.jj(-103269581)] = DBNull.Value;
            row[ResourceStrings.jj(-103269629)] = DBNull.Value;
            row[ResourceStrings.jj(-103269604)] = DBNull.Value;
            row[ResourceStrings.jj(-103269508)] = DBNull.Value;
            // When ParseField's Value is null, as for an empty or unparsable box, the count cell
            // gets DBNull.
            row[ResourceStrings.jj(-103269557)] = mainWindow.ParseField(recordCountBoxes[section], ViewModes.FieldKind.CELE).Value ?? DBNull.Value;
            row[ResourceStrings.jj(-103269537)] = profileOnRadios[section].IsChecked.Value;
            row[ResourceStrings.jj(-103270236)] = DeviceTypeComboBox.SelectedIndex;
            // The radios are set back from the stored profile so they agree with the new row.
            profileOffRadios[section].IsChecked = !(bool)row[ResourceStrings.jj(-103269537)];
            profileOnRadios[section].IsChecked = (bool)row[ResourceStrings.jj(-103269537)];
            return row;
        }

        /// <summary>
        /// 1 when the radio is checked, 0 when unchecked or undetermined.
        /// </summary>
        private int RadioToInt(RadioButton radio)
        {
            return radio.IsChecked == true ? 1 : 0;
        }

        /// <summary>
        /// Each typed fragment must match the pattern held in the resource; non-matching input is
        /// swallowed by setting Handled and an error message is shown.
        /// </summary>
        private void RecordCount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox box = (TextBox)sender;
            // The handler is detached while the typed text is checked, so that no count is pushed
            // into the rows.
            box.TextChanged -= RecordCount_TextChanged;
            Regex pattern = new Regex(ResourceStrings.jj(-103270257));
            if (!pattern.IsMatch(e.Text))
            {
                e.Handled = true;
                mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sZadejteCislo);
            }
            box.TextChanged += RecordCount_TextChanged;
        }

        /// <summary>
        /// Applies the box's count to all rows of the selected tab; for an imported map the archive
        /// slots in MapData are also rewritten at once.
        /// </summary>
        private void RecordCount_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateRecordCounts();
            if (IsImported)
            {
                SaveArchiveRecords(MapData);
            }
        }

        /// <summary>
        /// Uses the selected tab's box for every row of that tab, parsing it per row; when the box
        /// does not parse, rows keep their counts, and with no tab selected nothing happens.
        /// </summary>
        internal void UpdateRecordCounts()
        {
            if (SectionTabs.SelectedIndex == -1)
            {
                return;
            }
            foreach (DataRow row in SectionTables[SectionTabs.SelectedIndex].Rows)
            {
                TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                if (!mainWindow.ParseField(recordCountBoxes[SectionTabs.SelectedIndex], ViewModes.FieldKind.CELE).HasError)
                {
                    mapa.NumberRecords = (int)mainWindow.ParseField(recordCountBoxes[SectionTabs.SelectedIndex], ViewModes.FieldKind.CELE).Value;
                }
            }
        }

        /// <summary>
        /// Stamps the combo's index on every row of all seven sections; SyncDeviceType later reads
        /// it back from the first non-empty section's first row.
        /// </summary>
        internal void UpdateDeviceTypes()
        {
            for (int section = 0; section < SectionTables.Length; section++)
            {
                foreach (DataRow row in SectionTables[section].Rows)
                {
                    TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                    mapa.DeviceType = DeviceTypeComboBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Works out whether the sender is an off or an on radio of any section and applies false
        /// or true to the rows of the selected tab. Only Checked is handled, so the partner radio
        /// unchecking adds no second write.
        /// </summary>
        private void ProfileRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (SectionTabs.SelectedIndex == -1)
            {
                return;
            }
            for (int section = 0; section < profileOffRadios.Length; section++)
            {
                if (sender == profileOffRadios[section])
                {
                    SetRowsProfile(false);
                }
            }
            for (int section = 0; section < profileOnRadios.Length; section++)
            {
                if (sender == profileOnRadios[section])
                {
                    SetRowsProfile(true);
                }
            }
            if (IsImported)
            {
                SaveArchiveRecords(MapData);
            }
        }

        /// <summary>
        /// Sets ProfileOfRecords on every row of the selected tab; nothing happens with no tab
        /// selected.
        /// </summary>
        internal void SetRowsProfile(bool byQuantity)
        {
            if (SectionTabs.SelectedIndex == -1)
            {
                return;
            }
            foreach (DataRow row in SectionTables[SectionTabs.SelectedIndex].Rows)
            {
                TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                mapa.ProfileOfRecords = byQuantity;
            }
        }

        /// <summary>
        /// Takes the map number from a file name. IndexOf returns -1 when a marker is absent. start
        /// moves two characters past a marker found after position 0; otherwise parsing starts at
        /// 0. With no end marker the name's length is the end, and when start is not before end,
        /// the number stays 0.
        /// </summary>
        private ushort ParseMapNumber(string fileName)
        {
            // Held as a double so the parsed value can be range-checked before the ushort cast.
            double number = 0d;
            // Up to four start markers are tried in order; the first one found is used.
            int start = fileName.IndexOf(ResourceStrings.jj(-103266588));
            if (start == -1)
            {
                start = fileName.IndexOf(ResourceStrings.jj(-103270244));
            }
            if (start == -1)
            {
                start = fileName.IndexOf(ResourceStrings.jj(-103270249));
            }
            if (start == -1)
            {
                start = fileName.IndexOf(ResourceStrings.jj(-103270162));
            }
            // A marker at index 4 makes parsing start at 6; a marker at index 0 is treated like no
            // marker, and parsing starts at 0.
            if (start > 0)
            {
                start += 2;
            }
            else
            {
                start = 0;
            }
            int end = fileName.IndexOf(ResourceStrings.jj(-103267745));
            if (end == -1)
            {
                end = fileName.IndexOf(ResourceStrings.jj(-103266843));
            }
            if (end == -1)
            {
                end = fileName.Length;
            }
            // With start 6 and end 9 the three characters at 6 to 8 are parsed; text that
            // int.Parse rejects leaves the number at 0.
            if (end > 0 && start < end)
            {
                try
                {
                    number = int.Parse(fileName.Substring(start, end - start));
                }
                catch
                {
                }
            }
            // Negative values and values above 65535 both become 0, so the ushort cast below
            // cannot wrap.
            if (number > 65535d || number < 0d)
            {
                number = 0d;
            }
            SetTitle(number.ToString());
            return (ushort)number;
        }

        /// <summary>
        /// Any key except Escape opens the drop-down, so keyboard changes reach SelectionChanged
        /// with IsDropDownOpen true and go through the confirmation.
        /// </summary>
        private void DeviceType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Changes made with the drop-down open count as user changes: a confirmation result of 1
        /// stamps the new type on every row, any other result restores the index from the rows
        /// through SyncDeviceType. Changes made while it is closed skip the question.
        /// </summary>
        private void DeviceTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ComboBox)sender).IsDropDownOpen)
            {
                if (mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sPozorVariantaModbus + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sPokracovat) == (PARAM.EventReturn)1)
                {
                    UpdateDeviceTypes();
                }
                else
                {
                    SyncDeviceType();
                }
            }
            // For an imported map the combo's current index is stored into MapData on every
            // change, confirmed or not.
            if (IsImported)
            {
                ApplyMapType(MapData);
            }
        }

        /// <summary>
        /// A tab switch refreshes panel states, the tab's controls and the add/remove buttons,
        /// since these all depend on the selected section.
        /// </summary>
        private void SectionTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateSectionStates();
            UpdateSectionControls();
            mainWindow.UpdateGridButtons(Grids, GetSelectedSection(), addButtons, removeButtons);
        }

        /// <summary>
        /// Updates the grid buttons, then, only when jeTovarniKlic is set and a row was newly
        /// selected, shows a detail line for the map object behind that row.
        /// </summary>
        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(Grids, GetSelectedSection(), addButtons, removeButtons);
            DataGrid grid = (DataGrid)sender;
            if (!(AHoHASP.HASP.HaspInfo.jeTovarniKlic && grid.SelectedItem != null && e.AddedItems.Count > 0 && e.AddedItems[0] is DataRowView))
            {
                return;
            }
            // FindObjectByRow matches by address and returns null for every imported map, which
            // then gets the fixed text below.
            PARAM.OBJEKTCISLODATA number = FindObjectByRow(((DataRowView)grid.SelectedItem).Row);
            if (number != null)
            {
                string info = CommonCore.Properties.Resources.sNazev + ResourceStrings.jj(-103267667) + number.Nazev + ResourceStrings.jj(-103268015);
                info = info + CommonCore.Properties.Resources.sOznaceni + ResourceStrings.jj(-103267667) + number.Oznaceni + ResourceStrings.jj(-103268015);
                object numberObject = number;
                // Only a VELICINADATA adds its IDVDatabazi line.
                if (numberObject is PARAM.VELICINADATA)
                {
                    info = info + CommonCore.Properties.Resources.sAdresaViz + ResourceStrings.jj(-103267667) + ((PARAM.VELICINADATA)numberObject).IDVDatabazi.ToString() + ResourceStrings.jj(-103268015);
                }
                // The type line casts the found object to OBJEKTDATA and takes its Parent's
                // structure name.
                info = info + CommonCore.Properties.Resources.sTyp + ResourceStrings.jj(-103267667) + ((PARAM.OBJEKTDATA)number).Parent.OwnerTreeNodeStructure.Name + ResourceStrings.jj(-103268015);
                mainWindow.AddRowDetailsTemplate(grid, CommonCore.Properties.Resources.sInfo + ResourceStrings.jj(-103274811) + info);
            }
            else
            {
                mainWindow.AddRowDetailsTemplate(grid, ResourceStrings.jj(-103270151));
            }
        }

        /// <summary>
        /// Replaces one section's rows with rows read from an XML file through a DataSet. The file
        /// must yield exactly six tables, of which the sixth is used, and that table must have the
        /// id column; otherwise an error naming the file is shown and the section is left as it
        /// was.
        /// </summary>
        internal void ImportXmlSection(string fileName, int section)
        {
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while it loads.
            document.XmlResolver = null;
            document.Load(fileName);
            System.Xml.XmlNodeReader reader = new System.Xml.XmlNodeReader(document);
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(reader);
            if (dataSet.Tables.Count != 6)
            {
                mainWindow.ShowErrorMessage(ResourceStrings.jj(-103268570) + fileName);
                return;
            }
            DataTable source = dataSet.Tables[5];
            bool hasIdColumn = false;
            foreach (DataColumn column in source.Columns)
            {
                if (column.ColumnName == ResourceStrings.jj(-103275940))
                {
                    hasIdColumn = true;
                }
            }
            if (!hasIdColumn)
            {
                mainWindow.ShowErrorMessage(ResourceStrings.jj(-103268437) + fileName);
                return;
            }
            ((DataView)Grids[section].ItemsSource).Table.Clear();
            // The section was cleared only after both checks passed. The template supplies the
            // schema: only source columns whose names match a template column are copied,
            // converted by that template column's type name.
            DataTable template = CreateMapTable();
            string rwColumn = ResourceStrings.jj(-103269576);
            string typeColumn = ResourceStrings.jj(-103269629);
            foreach (DataRow sourceRow in source.Rows)
            {
                // Each source row gets a new row from InsertNewRow, placed below the grid's
                // current selection.
                DataRow row = InsertNewRow(section);
                for (int index = 0; index < template.Columns.Count; index++)
                {
                    foreach (DataColumn column in source.Columns)
                    {
                        if (template.Columns[index].ColumnName != column.ColumnName)
                        {
                            continue;
                        }
                        string typeName = template.Columns[index].DataType.Name;
                        string value = sourceRow[column.ColumnName].ToString();
                        // First type name: the text is copied as is, empty text included.
                        if (typeName == ResourceStrings.jj(-103268792))
                        {
                            row[column.ColumnName] = value;
                        }
                        else if (typeName == ResourceStrings.jj(-103268793))
                        {
                            // Second type name: empty text leaves the cell as InsertNewRow set it.
                            if (value == string.Empty)
                            {
                                continue;
                            }
                            // Read/write and data type columns arrive as text and are turned back
                            // into the indexes the combos use.
                            if (column.ColumnName == rwColumn || column.ColumnName == typeColumn)
                            {
                                // Four read/write texts map to 0 to 3, the text equal to the
                                // column's own name giving 3; any other text leaves the cell
                                // unchanged.
                                if (column.ColumnName == rwColumn)
                                {
                                    if (value == ResourceStrings.jj(-103261775))
                                    {
                                        row[column.ColumnName] = 0;
                                    }
                                    if (value == ResourceStrings.jj(-103267604))
                                    {
                                        row[column.ColumnName] = 1;
                                    }
                                    if (value == ResourceStrings.jj(-103268781))
                                    {
                                        row[column.ColumnName] = 2;
                                    }
                                    if (value == ResourceStrings.jj(-103269576))
                                    {
                                        row[column.ColumnName] = 3;
                                    }
                                }
                                if (column.ColumnName == typeColumn)
                                {
                                    // Data type text becomes its index in TxtPoleModbusTyp; text
                                    // not in the list leaves the cell unchanged.
                                    for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusTyp.Length; i++)
                                    {
                                        if (Telves.Comms.Core.Constants.TxtPoleModbusTyp[i] == value)
                                        {
                                            row[column.ColumnName] = i;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Other columns of this type go through Convert.ToInt32, which
                                // throws on non-numeric text; OpenFilesButton_Click catches and
                                // reports that.
                                row[column.ColumnName] = Convert.ToInt32(sourceRow[column.ColumnName]);
                            }
                        }
                        else if (typeName == ResourceStrings.jj(-103265417))
                        {
                            // Third type name: non-empty text is converted to double; empty text
                            // leaves the cell.
                            if (value != string.Empty)
                            {
                                row[column.ColumnName] = Convert.ToDouble(sourceRow[column.ColumnName]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties a section's table and binds a new view; a section whose grid shows no items is
        /// left as it is.
        /// </summary>
        internal void ClearSection(int section)
        {
            if (Grids[section].Items.Count != 0)
            {
                SectionTables[section].Rows.Clear();
                Grids[section].ItemsSource = new DataView(SectionTables[section]);
            }
        }

        /// <summary>
        /// Decides from an object's base type (PrevedNaZakladniTypZnacky) and, where the type
        /// passes, from the object's own flag whether it may go into the given section. Sections 0
        /// and 5 always allow, section 6 allows type 59 outright, and an unknown section or a type
        /// that fails its section's test gives false.
        /// </summary>
        internal bool IsArchiveAllowed(int section, PARAM.OBJEKTDATA item)
        {
            Telves.Comms.Core.Enums.TYP type = PARAM.PrevedNaZakladniTypZnacky(item.Typ, true, true);
            object itemObject = item;
            PARAM.VELICINADATA quantity = itemObject as PARAM.VELICINADATA;
            object quantityObject = quantity;
            switch (section)
            {
                case 0:
                case 5:
                    return true;
                case 1:
                    // Section 1: types whose properties have VelicinaProDatovyArchiv; types 72 and
                    // 73 also need Rozdil at its default value. The answer is then the object's
                    // Bit_ArchivDatovy.
                    if (Telves.Comms.Core.Constants.DejVlastnostiTypu(type).VelicinaProDatovyArchiv
                        && (type != (Telves.Comms.Core.Enums.TYP)72 || ((PARAM.CITACROZDILDATA)quantityObject).Rozdil == default(Telves.Comms.Core.Enums.Rozdil))
                        && (type != (Telves.Comms.Core.Enums.TYP)73 || ((PARAM.CITACROZDILDATA)quantityObject).Rozdil == default(Telves.Comms.Core.Enums.Rozdil)))
                    {
                        return quantity.Bit_ArchivDatovy;
                    }
                    break;
                case 2:
                    // Section 2: types with MajiBinarniOkamzitouHodnotu, or type 64; the answer is
                    // Bit_ArchivBinarni.
                    if (Telves.Comms.Core.Constants.DejVlastnostiTypu(type).MajiBinarniOkamzitouHodnotu || type == (Telves.Comms.Core.Enums.TYP)64)
                    {
                        return quantity.Bit_ArchivBinarni;
                    }
                    break;
                case 3:
                    // Section 3: types with VelicinaProDenniArchiv; 72 and 73 need Rozdil 2, and
                    // 81, 82 and 86 need HodDenSpotreba other than 4. The answer is
                    // Bit_ArchivDenni.
                    if (Telves.Comms.Core.Constants.DejVlastnostiTypu(type).VelicinaProDenniArchiv
                        && (type != (Telves.Comms.Core.Enums.TYP)72 || ((PARAM.CITACROZDILDATA)quantityObject).Rozdil == (Telves.Comms.Core.Enums.Rozdil)2)
                        && (type != (Telves.Comms.Core.Enums.TYP)73 || ((PARAM.CITACROZDILDATA)quantityObject).Rozdil == (Telves.Comms.Core.Enums.Rozdil)2)
                        && (type != (Telves.Comms.Core.Enums.TYP)81 && type != (Telves.Comms.Core.Enums.TYP)86 && type != (Telves.Comms.Core.Enums.TYP)82
                            || ((PARAM.CITACSTATDATA)quantityObject).HodDenSpotreba != (Telves.Comms.Core.Enums.HodDenSpotreba)4))
                    {
                        return quantity.Bit_ArchivDenni;
                    }
                    break;
                case 4:
                    // Section 4: types with VelicinaProMesicniArchiv; 72 and 73 need Rozdil 1. The
                    // answer is Bit_ArchivMesicni.
                    if (Telves.Comms.Core.Constants.DejVlastnostiTypu(type).VelicinaProMesicniArchiv
                        && (type != (Telves.Comms.Core.Enums.TYP)72 || ((PARAM.CITACROZDILDATA)quantityObject).Rozdil == (Telves.Comms.Core.Enums.Rozdil)1)
                        && (type != (Telves.Comms.Core.Enums.TYP)73 || ((PARAM.CITACROZDILDATA)quantityObject).Rozdil == (Telves.Comms.Core.Enums.Rozdil)1))
                    {
                        return quantity.Bit_ArchivMesicni;
                    }
                    break;
                case 6:
                    if (type == (Telves.Comms.Core.Enums.TYP)59)
                    {
                        return true;
                    }
                    // Types 32, 33, 53 and 77 answer with Bit_VelicinaMetrolog; other types fall
                    // through to false.
                    if (type == (Telves.Comms.Core.Enums.TYP)32 || type == (Telves.Comms.Core.Enums.TYP)53
                        || type == (Telves.Comms.Core.Enums.TYP)33 || type == (Telves.Comms.Core.Enums.TYP)77)
                    {
                        return quantity.Bit_VelicinaMetrolog;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Sets the device type combo from the first row of the first non-empty section; with every
        /// section empty it selects 0 and calls UpdateDeviceTypes.
        /// </summary>
        internal void SyncDeviceType()
        {
            bool found = false;
            for (int section = 0; section < Grids.Length; section++)
            {
                if (((DataView)Grids[section].ItemsSource).Table.Rows.Count > 0)
                {
                    TemplateModbusMapa first = new TemplateModbusMapa(((DataRowView)Grids[section].Items[0]).Row);
                    DeviceTypeComboBox.SelectedIndex = first.DeviceType;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                DeviceTypeComboBox.SelectedIndex = 0;
                UpdateDeviceTypes();
            }
        }

        /// <summary>
        /// Imported maps never match. Otherwise the first element wins whose register plus 40001,
        /// or plus 1 when Bit_Mod is 5, equals the address at position 10 and which has an object.
        /// </summary>
        internal PARAM.OBJEKTCISLODATA FindObjectByRow(DataRow row)
        {
            if (IsImported)
            {
                return null;
            }
            foreach (PARAM.PRVEKMAPY item in MapData.MapaHodnot)
            {
                // Position 10 is the address cell: register 10 with Bit_Mod 0 matches a cell of
                // 40011, with Bit_Mod 5 a cell of 11; an empty cell matches nothing.
                bool matches = row.ItemArray[10] != DBNull.Value
                    && Convert.ToUInt64(row.ItemArray[10]) == Convert.ToUInt64(item.ModbusAdresa + (item.Bit_Mod != 5 ? 40001 : 1));
                // An address match whose TypCisloObjekt is null keeps the search going.
                if (matches && item.AdresaDat.TypCisloObjekt != null)
                {
                    return item.AdresaDat.TypCisloObjekt;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the check window for the given map modally, with this window passed as its second
        /// argument.
        /// </summary>
        internal void ShowDetailDialog(PARAM.MODBUSMAPADATA data)
        {
            ModbusMapCheckWindow dialog = new ModbusMapCheckWindow(data, this);
            dialog.ShowDialog();
        }

        /// <summary>
        /// A section's count and profile panel is enabled only while its grid shows rows, so an
        /// empty section's controls cannot be edited.
        /// </summary>
        internal void UpdateSectionStates()
        {
            for (int section = 0; section < Grids.Length; section++)
            {
                sectionPanels[section].IsEnabled = Grids[section].Items.Count > 0;
            }
        }

        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
        }

        /// <summary>
        /// Asks the owner to scroll each grid as it loads, passing 1.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            mainWindow.ScrollGridToEnd((DataGrid)sender, 1);
        }

        /// <summary>
        /// Returns every label a row may show in columns 1 and 3, resolved for one culture: the
        /// group texts, the three id and quantity text arrays, then three single texts. The order
        /// is fixed, so the lists for two cultures line up index by index.
        /// </summary>
        internal List<string> GetLocalizedLabels(string cultureName)
        {
            CultureInfo culture = new CultureInfo(cultureName);
            List<string> labels = new List<string>();
            for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusGroup.Length; i++)
            {
                labels.Add(Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusGroup[i], culture));
            }
            for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny.Length; i++)
            {
                labels.Add(Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny[i], culture));
            }
            for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny.Length; i++)
            {
                labels.Add(Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], culture));
            }
            for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem.Length; i++)
            {
                labels.Add(Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem[i], culture));
            }
            labels.Add(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.jj(-103269184), culture));
            labels.Add(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.jj(-103269167), culture));
            labels.Add(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.jj(-103269342), culture));
            return labels;
        }

        /// <summary>
        /// Runs only with jeTovarniKlic set. Labels in columns 1 and 3 found in one culture's list
        /// are replaced by the entry at the same index in the other list, according to the current
        /// UI culture.
        /// </summary>
        internal void LocalizeRows()
        {
            if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                return;
            }
            List<string> czech = GetLocalizedLabels(ResourceStrings.jj(-103269324));
            List<string> english = GetLocalizedLabels(ResourceStrings.jj(-103269376));
            for (int section = 0; section < SectionTables.Length; section++)
            {
                DataTable table = SectionTables[section];
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    for (int i = 0; i < czech.Count; i++)
                    {
                        // When JeENG_GB holds, a text equal to czech[i] becomes english[i]; the
                        // next loop does the reverse when JeCestina holds.
                        if (table.Rows[r].ItemArray[1].ToString() == czech[i] && CommonCore.CultureHelper.JeENG_GB)
                        {
                            table.Rows[r][1] = english[i];
                        }
                        if (table.Rows[r].ItemArray[3].ToString() == czech[i] && CommonCore.CultureHelper.JeENG_GB)
                        {
                            table.Rows[r][3] = english[i];
                        }
                    }
                    for (int i = 0; i < english.Count; i++)
                    {
                        if (table.Rows[r].ItemArray[1].ToString() == english[i] && CommonCore.CultureHelper.JeCestina)
                        {
                            table.Rows[r][1] = czech[i];
                        }
                        if (table.Rows[r].ItemArray[3].ToString() == english[i] && CommonCore.CultureHelper.JeCestina)
                        {
                            table.Rows[r][3] = czech[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared click handler for the add, remove, up and down buttons of all seven sections.
        /// </summary>
        private void SectionButton_Click(object sender, RoutedEventArgs e)
        {
            HandleButtonClick(sender);
        }

        /// <summary>
        /// Insert adds and Delete removes a row in the selected tab, only when jeTovarniKlic is
        /// set.
        /// </summary>
        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                if (e.Key == Key.Insert)
                {
                    AddItem();
                }
                if (e.Key == Key.Delete)
                {
                    RemoveItem();
                }
            }
        }

        /// <summary>
        /// The sender is compared with the seven buttons of each kind, so any section's button acts
        /// on the selected tab.
        /// </summary>
        internal void HandleButtonClick(object sender)
        {
            if (IsAddButton(sender))
            {
                AddItem();
            }
            if (IsRemoveButton(sender))
            {
                RemoveItem();
            }
            if (IsMoveUpButton(sender))
            {
                mainWindow.MoveSelectedRow(Grids[GetSelectedSection()], true);
            }
            if (IsMoveDownButton(sender))
            {
                mainWindow.MoveSelectedRow(Grids[GetSelectedSection()], false);
            }
        }

        /// <summary>
        /// Opens the value editor for the selected tab; on OK inserts a row below the selection and
        /// fills it from editor.Helper through ModbusRowMapper.
        /// </summary>
        internal void AddItem()
        {
            int section = GetSelectedSection();
            ValueEditorWindow editor = new ValueEditorWindow(mainWindow, section, MapData);
            editor.IsDeviceLevel = true;
            if (editor.ShowDialog() == true)
            {
                DataRow row = InsertNewRow(section);
                new ModbusRowMapper(editor.Helper, MapData.OwnerTreeNodeStructure, row);
                // Archive sections take the count from the box, when it parses, and the profile
                // from the radios; sections 0 and 5 take neither. Here section is already nonzero,
                // so the profile is true exactly when the off radio is unchecked.
                if (section != 0 && section != 5)
                {
                    if (!mainWindow.ParseField(recordCountBoxes[section], ViewModes.FieldKind.CELE).HasError)
                    {
                        row[ResourceStrings.jj(-103269557)] = section > 0 ? (int)mainWindow.ParseField(recordCountBoxes[section], ViewModes.FieldKind.CELE).Value : 0;
                    }
                    row[ResourceStrings.jj(-103269537)] = section > 0 && !Convert.ToBoolean(RadioToInt(profileOffRadios[section]));
                }
                // The new row takes the combo's device type, like every other row after
                // UpdateDeviceTypes.
                row[ResourceStrings.jj(-103270236)] = DeviceTypeComboBox.SelectedIndex;
                mainWindow.ScrollToSelected(Grids[section]);
            }
            // Buttons are refreshed whether or not the editor was confirmed.
            mainWindow.UpdateGridButtons(Grids, section, addButtons, removeButtons);
        }

        /// <summary>
        /// Removes the selected row of the selected tab and rebinds; the selection moves to the row
        /// above, so removing index 3 selects 2, while removing index 0 selects the row that moved
        /// up into index 0.
        /// </summary>
        internal void RemoveItem()
        {
            int section = GetSelectedSection();
            if (Grids[section].Items.Count != 0 && Grids[section].SelectedItem != null && Grids[section].Items.Count > 0)
            {
                int index = Grids[section].SelectedIndex;
                SectionTables[section].Rows.Remove(((DataRowView)Grids[section].SelectedItem).Row);
                Grids[section].ItemsSource = new DataView(SectionTables[section]);
                if (index == 0)
                {
                    Grids[section].SelectedIndex = index;
                }
                else
                {
                    Grids[section].SelectedIndex = index - 1;
                }
            }
            mainWindow.UpdateGridButtons(Grids, section, addButtons, removeButtons);
            // Focus returns to the grid so Insert and Delete keep working from the keyboard.
            Grids[section].Focus();
        }

        /// <summary>
        /// True when the sender is one of the seven add buttons.
        /// </summary>
        internal bool IsAddButton(object sender)
        {
            return sender == Section1AddButton || sender == Section2AddButton || sender == Section3AddButton || sender == Section4AddButton
                || sender == Section5AddButton || sender == Section6AddButton || sender == Section7AddButton;
        }

        /// <summary>
        /// True when the sender is one of the seven remove buttons.
        /// </summary>
        internal bool IsRemoveButton(object sender)
        {
            return sender == Section1RemoveButton || sender == Section2RemoveButton || sender == Section3RemoveButton || sender == Section4RemoveButton
                || sender == Section5RemoveButton || sender == Section6RemoveButton || sender == Section7RemoveButton;
        }

        /// <summary>
        /// True when the sender is one of the seven move-up buttons.
        /// </summary>
        internal bool IsMoveUpButton(object sender)
        {
            return sender == Section1UpButton || sender == Section2UpButton || sender == Section3UpButton || sender == Section4UpButton
                || sender == Section5UpButton || sender == Section6UpButton || sender == Section7UpButton;
        }

        /// <summary>
        /// True when the sender is one of the seven move-down buttons.
        /// </summary>
        internal bool IsMoveDownButton(object sender)
        {
            return sender == Section1DownButton || sender == Section2DownButton || sender == Section3DownButton || sender == Section4DownButton
                || sender == Section5DownButton || sender == Section6DownButton || sender == Section7DownButton;
        }

        /// <summary>
        /// Checks every row of all sections and shows one message listing each failing row's group,
        /// mark and name with what is missing: read/write at its default value, address 0, or data
        /// type 255. Returns false on any failure, which stops OK, Apply and
        /// ExportDataButton_Click.
        /// </summary>
        internal bool ValidateRows()
        {
            string errors = string.Empty;
            for (int section = 0; section < Grids.Length; section++)
            {
                foreach (DataRow row in ((DataView)Grids[section].ItemsSource).Table.Rows)
                {
                    TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                    string message = string.Empty;
                    if (mapa.RW == default(Telves.Comms.Core.Enums.MODBUS_RW))
                    {
                        message = message + mapa.Group + ResourceStrings.jj(-103268089) + mapa.Mark + ResourceStrings.jj(-103268089) + mapa.Name + ResourceStrings.jj(-103267702) + CommonCore.Properties.Resources.sRW + ResourceStrings.jj(-103270151) + CommonCore.Properties.Resources.sNeniVyplnene + ResourceStrings.jj(-103268015);
                    }
                    if (mapa.Address == 0)
                    {
                        message = message + mapa.Group + ResourceStrings.jj(-103268089) + mapa.Mark + ResourceStrings.jj(-103268089) + mapa.Name + ResourceStrings.jj(-103267702) + CommonCore.Properties.Resources.sAdresa + ResourceStrings.jj(-103270151) + CommonCore.Properties.Resources.sNeniVyplnene + ResourceStrings.jj(-103268015);
                    }
                    if ((int)mapa.Type == 255)
                    {
                        message = message + mapa.Group + ResourceStrings.jj(-103268089) + mapa.Mark + ResourceStrings.jj(-103268089) + mapa.Name + ResourceStrings.jj(-103267702) + CommonCore.Properties.Resources.sModbusType + ResourceStrings.jj(-103270151) + CommonCore.Properties.Resources.sNeniVyplnene + ResourceStrings.jj(-103268015);
                    }
                    // A failing row's text gets one more separator after its last entry, before
                    // the next row's text.
                    if (message != string.Empty)
                    {
                        message += ResourceStrings.jj(-103268015);
                    }
                    errors += message;
                }
            }
            if (errors != string.Empty)
            {
                mainWindow.ShowErrorMessage(errors);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Title per section index, in the same order as ExportButton_Click's id &gt;&gt; 5 switch;
        /// anything outside 0 to 6 gets the not-found text.
        /// </summary>
        internal string GetSectionTitle(int section)
        {
            switch (section)
            {
                case 0:
                    return CommonCore.Properties.Resources.sOkamHParametry;
                case 1:
                    return CommonCore.Properties.Resources.sA_Datovy;
                case 2:
                    return CommonCore.Properties.Resources.sA_Binarni;
                case 3:
                    return CommonCore.Properties.Resources.sA_Denni;
                case 4:
                    return CommonCore.Properties.Resources.sA_Mesicni;
                case 5:
                    return CommonCore.Properties.Resources.sBinarniOkamH;
                case 6:
                    return CommonCore.Properties.Resources.sA_Statusovy;
                default:
                    return CommonCore.Properties.Resources.sNenalezeno;
            }
        }

        /// <summary>
        /// Loads a data file and shows the import's log message.
        /// </summary>
        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            LoadFromFile(true);
        }

        /// <summary>
        /// Shows the check dialog for the map as the grids would write it, built on a clone of
        /// MapData.
        /// </summary>
        private void ApplyButton_Click(object sender, RoutedEventArgs e)
        {
            // The clone is taken before validation; when validation fails it is discarded.
            object copy = ((PARAM.OBJEKTCISLODATA)MapData).Clone();
            PARAM.MODBUSMAPADATA clone = (PARAM.MODBUSMAPADATA)copy;
            if (!ValidateRows())
            {
                return;
            }
            // For an imported map each item gets only mode, address, data type and bit order from
            // its row.
            if (IsImported)
            {
                clone.MapaHodnot = new List<PARAM.PRVEKMAPY>();
                for (int section = 0; section < Grids.Length; section++)
                {
                    foreach (DataRow row in ((DataView)Grids[section].ItemsSource).Table.Rows)
                    {
                        TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                        PARAM.PRVEKMAPY item = new PARAM.PRVEKMAPY(clone);
                        item.Bit_Mod = mapa.Mod;
                        // Inverse of CreateRow's display offset: 40100 in mode 0 becomes 99, and
                        // 100 in mode 5 becomes 99.
                        item.ModbusAdresa = (ushort)(mapa.Address - (mapa.Mod != 5 ? 40001 : 1));
                        item.ModbusDatovyTyp = mapa.Type;
                        item.PoradiBitu = (byte)mapa.BitNumber;
                        clone.MapaHodnot.Add(item);
                    }
                }
                SaveArchiveRecords(clone);
                ApplyMapType(clone);
                ShowDetailDialog(clone);
            }
            else
            {
                // Otherwise the clone goes through WriteMapData, the same path as OK.
                ShowDetailDialog(WriteMapData(clone));
            }
        }

        /// <summary>
        /// Exports all sections as one all-text table: codes become display texts, ids become
        /// section titles, names get a variable or object name appended, and four columns are
        /// dropped before the owner writes the file. Any exception is reported with its full text
        /// instead of being thrown.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataTable merged = new DataTable();
                DataTable[] copies = new DataTable[7];
                for (int section = 0; section < SectionTables.Length; section++)
                {
                    copies[section] = SectionTables[section].Copy();
                }
                // One empty row is added to each section copy, so in the merged table each section
                // is followed by a blank row.
                for (int section = 0; section < copies.Length; section++)
                {
                    copies[section].Rows.Add(copies[section].NewRow());
                }
                for (int section = 0; section < copies.Length; section++)
                {
                    merged.Merge(copies[section]);
                }
                // Clone copies only the schema; with no rows yet each column can be switched to
                // string, and ImportRow then stores every value as text.
                DataTable exportTable = merged.Clone();
                for (int c = 0; c < exportTable.Columns.Count; c++)
                {
                    if (exportTable.Columns[c].DataType != typeof(string))
                    {
                        exportTable.Columns[c].DataType = typeof(string);
                    }
                }
                foreach (DataRow row in merged.Rows)
                {
                    exportTable.ImportRow(row);
                }
                // Rows whose data type cell at position 12 equals separatorValue get empty
                // read/write, data type and device type cells.
                string separatorValue = ResourceStrings.jj(-103269143);
                foreach (DataRow row in exportTable.Rows)
                {
                    // Position 9 holds the read/write code, turned into its TxtPoleModbusRW text;
                    // the blank separator rows have DBNull there and get an empty cell.
                    if (row.ItemArray[9] != DBNull.Value && row.ItemArray[12].ToString() != separatorValue)
                    {
                        row.SetField<string>(ResourceStrings.jj(-103269576), Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusRW[int.Parse(row.ItemArray[9].ToString())]));
                    }
                    else
                    {
                        row.SetField<string>(ResourceStrings.jj(-103269576), string.Empty);
                    }
                    if (row.ItemArray[12] != DBNull.Value && row.ItemArray[12].ToString() != separatorValue)
                    {
                        // Position 12 holds the data type index, replaced by its TxtPoleModbusTyp
                        // text.
                        row.SetField<string>(ResourceStrings.jj(-103269629), Telves.Comms.Core.Constants.TxtPoleModbusTyp[int.Parse(row.ItemArray[12].ToString())]);
                    }
                    else
                    {
                        row.SetField<string>(ResourceStrings.jj(-103269629), string.Empty);
                    }
                    if (row.ItemArray[17] != DBNull.Value && row.ItemArray[12].ToString() != separatorValue)
                    {
                        // Position 17 holds the device type index, replaced by its
                        // TxtPoleModbusVarianta text.
                        row.SetField<string>(ResourceStrings.jj(-103270236), Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusVarianta[int.Parse(row.ItemArray[17].ToString())]));
                    }
                    else
                    {
                        row.SetField<string>(ResourceStrings.jj(-103270236), string.Empty);
                    }
                    // The id is parsed before column 0 is overwritten: id >> 5 picks the section
                    // title, and sections 0 and 5 also get empty record count and profile cells.
                    if (row.ItemArray[0] != DBNull.Value)
                    {
                        int mode = int.Parse(row.ItemArray[0].ToString()) >> 5;
                        switch (mode)
                        {
                            case 0:
                                row.SetField<string>(ResourceStrings.jj(-103275940), CommonCore.Properties.Resources.sOkamHParametry);
                                row.SetField<string>(ResourceStrings.jj(-103269557), string.Empty);
                                row.SetField<string>(ResourceStrings.jj(-103269537), string.Empty);
                                break;
                            case 1:
                                row.SetField<string>(ResourceStrings.jj(-103275940), CommonCore.Properties.Resources.sA_Datovy);
                                break;
                            case 2:
                                row.SetField<string>(ResourceStrings.jj(-103275940), CommonCore.Properties.Resources.sA_Binarni);
                                break;
                            case 3:
                                row.SetField<string>(ResourceStrings.jj(-103275940), CommonCore.Properties.Resources.sA_Denni);
                                break;
                            case 4:
                                row.SetField<string>(ResourceStrings.jj(-103275940), CommonCore.Properties.Resources.sA_Mesicni);
                                break;
                            case 5:
                                row.SetField<string>(ResourceStrings.jj(-103275940), CommonCore.Properties.Resources.sBinarniOkamH);
                                row.SetField<string>(ResourceStrings.jj(-103269557), string.Empty);
                                row.SetField<string>(ResourceStrings.jj(-103269537), string.Empty);
                                break;
                            case 6:
                                row.SetField<string>(ResourceStrings.jj(-103275940), CommonCore.Properties.Resources.sA_Statusovy);
                                break;
                        }
                        // Position 16, the profile, becomes one of two texts by its truth value;
                        // cells already emptied for sections 0 and 5 stay empty.
                        if (row.ItemArray[16] != DBNull.Value && row.ItemArray[16].ToString() != string.Empty)
                        {
                            row.SetField<string>(ResourceStrings.jj(-103269537), Convert.ToBoolean(row.ItemArray[16]) ? CommonCore.Properties.Resources.sPoVelicine : CommonCore.Properties.Resources.sPoStrukure);
                        }
                        else
                        {
                            row.SetField<string>(ResourceStrings.jj(-103269537), string.Empty);
                        }
                    }
                    // Names are extended only for a map that was not imported: with a variable
                    // number at position 7 the owner's FindVariableName supplies the appended
                    // name, otherwise the object found by address does.
                    if (!IsImported)
                    {
                        string name = row.ItemArray[3].ToString();
                        if (row.ItemArray[7] != DBNull.Value)
                        {
                            row.SetField<string>(ResourceStrings.jj(-103267344), name + ResourceStrings.jj(-103267996) + mainWindow.FindVariableName(MapData.OwnerTreeStructure, ushort.Parse(row.ItemArray[7].ToString())) + ResourceStrings.jj(-103266764));
                        }
                        else
                        {
                            // FindObjectByRow reads position 10, which now holds the address as
                            // text, converted again by Convert.ToUInt64.
                            PARAM.OBJEKTCISLODATA number = FindObjectByRow(row);
                            if (number != null)
                            {
                                row.SetField<string>(ResourceStrings.jj(-103267344), name + ResourceStrings.jj(-103267996) + number.Nazev + ResourceStrings.jj(-103266764));
                            }
                        }
                    }
                }
                // The columns at positions 4, 5, 6 and 17 are removed from the export only after
                // their values have been used.
                exportTable.Columns.Remove(ResourceStrings.jj(-103271211));
                exportTable.Columns.Remove(ResourceStrings.jj(-103271173));
                exportTable.Columns.Remove(ResourceStrings.jj(-103271217));
                exportTable.Columns.Remove(ResourceStrings.jj(-103270236));
                string fileName = CommonCore.Properties.Resources.sExport;
                // Without a current structure the file is named after the export text.
                if (mainWindow.CurrentStructure != null)
                {
                    fileName = mainWindow.BuildFileName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, mainWindow.CurrentStructure);
                }
                // The path joins the owner's DataFolder, the file name and a fixed extension from
                // the resources.
                string path = mainWindow.DataFolder + fileName + ResourceStrings.jj(-103269149);
                mainWindow.ExportToExcel(exportTable, path);
                mainWindow.NotifyExportResult(path, CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch (Exception ex)
            {
                mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sModbusMapa + ResourceStrings.jj(-103267667) + CommonCore.Properties.Resources.sChyba + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sExport + ResourceStrings.jj(-103269131) + ex.ToString());
            }
        }

        /// <summary>
        /// Clears every section, then lets the user pick several XML files and imports each into
        /// the section whose key its path contains. The clearing happens before the dialog, so
        /// cancelling leaves all sections empty.
        /// </summary>
        private void OpenFilesButton_Click(object sender, RoutedEventArgs e)
        {
            for (int section = 0; section < SectionTables.Length; section++)
            {
                ClearSection(section);
            }
            mainWindow.ShowLogMessage(ResourceStrings.jj(-103270155));
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = ResourceStrings.jj(-103274593);
            dialog.InitialDirectory = mainWindow.DataFolder;
            dialog.Multiselect = true;
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            try
            {
                int[] sectionKeys = { -103270042, -103270029, -103270067, -103270073, -103270063, -103268693, -103268697 };
                string[] fileNames = dialog.FileNames;
                string[] sectionFiles = new string[7];
                // A path containing several keys goes to each of those sections, and when two
                // files carry the same key the later one in FileNames is used.
                foreach (string fileName in fileNames)
                {
                    for (int section = 0; section < sectionKeys.Length; section++)
                    {
                        if (fileName.Contains(ResourceStrings.jj(sectionKeys[section])))
                        {
                            sectionFiles[section] = fileName;
                        }
                    }
                }
                if (sectionFiles.Length != 0)
                {
                    for (int section = 0; section < sectionFiles.Length; section++)
                    {
                        // Sections without a file stay empty; each matched file replaces its
                        // section's rows through ImportXmlSection.
                        if (sectionFiles[section] != null)
                        {
                            ImportXmlSection(sectionFiles[section], section);
                        }
                    }
                    mainWindow.ShowLogMessage(ResourceStrings.jj(-103268688));
                }
            }
            catch (Exception ex)
            {
                // An exception, such as from loading the XML or converting a value, stops the
                // remaining sections and is reported with its full text.
                mainWindow.ShowErrorMessage(ResourceStrings.jj(-103268853) + ex.ToString());
            }
        }

        /// <summary>
        /// Empties only the selected tab's section; the button is shown only when the TEST feature
        /// is enabled.
        /// </summary>
        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            ClearSection(GetSelectedSection());
        }
    }
}
