/*
 * Lets the user edit the map elements and phone numbers of an SMS text map in two grids, then
 * rebuilds the map's lists from them. The constructor flattens smsMapData into workTable, with one
 * row per map element and then one per phone number. FillGrids then splits those rows, by the Mod
 * value TemplateHlavniMapy reads from each row, into dataTables[0] and dataTables[1]. Each table
 * is shown through a DataView in the grid of the matching tab. Add, Delete, Load and Export all
 * work on these two tables, and OK reads them back, turning Mod 0 rows into map elements and Mod 1
 * rows into phone number byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;
using Compass._Mapy;
using System.Windows.Input;

namespace App
{
    /// <summary> 
    /// Interaction logic for MapEditorWindow.xaml
    /// </summary>
    public sealed partial class MapEditorWindow : Window
    {
        /// <summary>
        /// Owner window that supplies the shared helpers for columns, export, import, messages and
        /// button state used throughout this dialog.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Map being edited; its MapaHodnot and TelefonniCislo lists are replaced only when OK is
        /// pressed.
        /// </summary>
        private SMSTXTMAPADATA smsMapData;

        /// <summary>
        /// Parallel arrays indexed by tab: index 0 is the Elements tab and index 1 the Phone
        /// numbers tab, matching the index GetSelectedTabIndex returns.
        /// </summary>
        private DataGrid[] dataGrids = new DataGrid[2];
        private DataTable[] dataTables = new DataTable[2];
        /// <summary>
        /// Holds every row of the map before FillGrids splits them into dataTables.
        /// </summary>
        private DataTable workTable = new DataTable();
        private Button[] addButtons = new Button[2];
        private Button[] deleteButtons = new Button[2];

        /// <summary>
        /// InitializeComponent must run first so the named grids and buttons exist before they are
        /// copied into the arrays.
        /// </summary>
        public MapEditorWindow(MainWindow owner, ref SMSTXTMAPADATA mapData) 
        {
            InitializeComponent();

            mainWindow = owner;
            mainWindow.ConfigureWindow(this);

            dataGrids[0] = FirstGrid;
            dataGrids[1] = SecondGrid;
            dataTables[0] = new DataTable();
            dataTables[1] = new DataTable();
            addButtons[0] = FirstAddButton;
            addButtons[1] = SecondAddButton;
            deleteButtons[0] = FirstRemoveButton;
            deleteButtons[1] = SecondRemoveButton;
             
            smsMapData = mapData;
            

            // FillWorkTable must run before FillGrids, because FillGrids splits the rows that
            // FillWorkTable puts into workTable.
            FillWorkTable();
            FillGrids();

            // Sets the initial Add and Delete button state once both grids have an ItemsSource.
            mainWindow.UpdateGridButtons(dataGrids, GetSelectedTabIndex(), addButtons, deleteButtons);

        }

        #region EventHandleryBtn
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            QUICKBUTTONPRVEKMAPY mapElement;
            TemplateHlavniMapy template;
            DataRow row;

            // Starting with new lists means confirming twice never piles the earlier contents onto
            // the new ones.
            smsMapData.MapaHodnot = new List<QUICKBUTTONPRVEKMAPY>(); // Před načtením hodnot z tabulek se musí 'Pole načtených hodnot z tabulek' vynulovat
            smsMapData.TelefonniCislo = new List<Byte[]>(); // Nuluju pole Telefonních čísel - na ně si budu ukládat data z obou tabulek a na konci pak jídou přenáším do datové struktury. Pomocí přiddělení čísla stránky mezi polem a lokálním polemm
            
            // Both grids are scanned and rows are filtered by Mod rather than by tab, so a Mod 0
            // row in either table becomes a map element.
            for (int gridIndex = 0; gridIndex < dataGrids.Length; gridIndex++)
            {
                foreach (DataRow gridRow in ((DataView)dataGrids[gridIndex].ItemsSource).Table.Rows)
                {
                    // Načtení dat
                    row = gridRow;
                    // TemplateHlavniMapy reads the row's column values into typed properties such
                    // as Mod, Velicina and TelephoneNumber.
                    template = new TemplateHlavniMapy(row);

                    if (template.Mod == 0) // Jen jestli jsou hodnoty z 1. záložky (tj. i IDcko=0)
                    {
                        mapElement = new QUICKBUTTONPRVEKMAPY(smsMapData);
                        // Velicina values not listed in this switch add nothing to MapaHodnot.
                        switch (template.Velicina)
                        {
                            case TypDat.TabulkaCidel:
                            case TypDat.TabulkaCideleStavu:
                            case TypDat.TabulkaParametruCidel:
                            case TypDat.TabulkaParametruCideleStavu:
                            case TypDat.ScadaEnetMereni:
                            case TypDat.ScadaModbusMereni:
                                // Measurement kinds are resolved by searching the owner tree two
                                // levels below its first root node for a node that has an archive
                                // or instant value.
                                foreach (TreeNodeStructure groupNode in smsMapData.OwnerTreeStructure.Nodes[0].Nodes)
                                {
                                    foreach (TreeNodeStructure node in groupNode.Nodes)
                                    {
                                        switch (template.Velicina) // Získám věci, které jsou ve stromu s nadefinovanými typy
                                        {
                                            // Matched when the node's basic tag type equals the
                                            // row's TypeMeasurand and the node's number equals
                                            // NumberMeasurand; the element's address is then
                                            // copied from the node.
                                            case TypDat.TabulkaCidel: // První věc do if, druhá je podtypem první nebo rovnou stejný typ, nebo jsou ty typy jako je první podtypem druhé
                                            case TypDat.ScadaEnetMereni:
                                                if (node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && PrevedNaZakladniTypZnacky(node.Tag.Typ, true, true) == PrevedNaZakladniTypZnacky(template.TypeMeasurand, true, true) && ((OBJEKTCISLODATA)node.Tag).Cislo == template.NumberMeasurand)
                                                {
                                                    mapElement.Bit_Velicina = template.Velicina;
                                                    mapElement.Bit_Stranka = template.Mod;
                                                    mapElement.AdresaDat.Update((OBJEKTCISLODATA)node.Tag);
                                                    mapElement.SetTypZdroje(node.Tag.Typ);
                                                    smsMapData.MapaHodnot.Add(mapElement);
                                                }
                                                break;
                                            // Matched when the node's database ID equals the row's
                                            // VisualAddress, cast to ushort; the address is taken
                                            // from VisualAddress and then converted by
                                            // IdVDatabaziDoOBJEKTDATA.
                                            case TypDat.TabulkaCideleStavu:
                                            case TypDat.ScadaModbusMereni:
                                                if (node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && ((VELICINADATA)node.Tag).IDVDatabazi == (ushort)template.VisualAddress)
                                                {
                                                    mapElement.Bit_Velicina = template.Velicina;
                                                    mapElement.Bit_Stranka = template.Mod;
                                                    mapElement.AdresaDat.Adresa = (uint)template.VisualAddress;
                                                    mapElement.AdresaDat.IdVDatabaziDoOBJEKTDATA();
                                                    mapElement.SetTypZdroje(node.Tag.Typ);
                                                    smsMapData.MapaHodnot.Add(mapElement);
                                                }
                                                break;
                                            // Same type and number match as the plain sensor
                                            // table, and the row's IdParameter is also stored as
                                            // the parameter ID.
                                            case TypDat.TabulkaParametruCidel:
                                                if (node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && PrevedNaZakladniTypZnacky(node.Tag.Typ, true, true) == PrevedNaZakladniTypZnacky(template.TypeMeasurand, true, true) && ((OBJEKTCISLODATA)node.Tag).Cislo == template.NumberMeasurand)
                                                {
                                                    mapElement.Bit_Velicina = template.Velicina;
                                                    mapElement.Bit_Stranka = template.Mod;
                                                    mapElement.AdresaDat.Update((OBJEKTCISLODATA)node.Tag);
                                                    // The byte cast keeps only the low eight bits, so an
                                                    // IdParameter of 300 would be stored as 44.
                                                    mapElement.IdParametruVeliciny = (byte)template.IdParameter;
                                                    mapElement.SetTypZdroje(node.Tag.Typ);
                                                    smsMapData.MapaHodnot.Add(mapElement);
                                                }
                                                break;
                                            // Same database ID match as the plain state sensor
                                            // table, and the parameter ID is also stored.
                                            case TypDat.TabulkaParametruCideleStavu:
                                                if (node.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && ((VELICINADATA)node.Tag).IDVDatabazi == (ushort)template.VisualAddress)
                                                {
                                                    mapElement.Bit_Velicina = template.Velicina;
                                                    mapElement.Bit_Stranka = template.Mod;
                                                    mapElement.AdresaDat.Adresa = (uint)template.VisualAddress;
                                                    mapElement.AdresaDat.IdVDatabaziDoOBJEKTDATA();
                                                    mapElement.IdParametruVeliciny = (byte)template.IdParameter;
                                                    mapElement.SetTypZdroje(node.Tag.Typ);
                                                    smsMapData.MapaHodnot.Add(mapElement);
                                                }
                                                break;
                                        }
                                    }
                                }
                                break;
                            // These kinds need no tree lookup; their address is taken straight
                            // from IdParameter.
                            case TypDat.InformaceUrizeni:
                            case TypDat.OvladaniZarizeni:
                            case TypDat.SpinaciZnacka:
                                mapElement.Bit_Velicina = template.Velicina;
                                mapElement.Bit_Stranka = template.Mod;
                                mapElement.AdresaDat.Adresa = (uint)template.IdParameter;
                                smsMapData.MapaHodnot.Add(mapElement);
                                break;
                            // For element type assignment, the address holds the row's Value
                            // instead of IdParameter.
                            case TypDat.PrideleniTypuPrvku:
                                mapElement.Bit_Velicina = template.Velicina;
                                mapElement.Bit_Stranka = template.Mod;
                                mapElement.AdresaDat.Adresa = template.Value;
                                smsMapData.MapaHodnot.Add(mapElement);
                                break;
                            // Dialing list entries also keep the element type and the row's name.
                            case TypDat.SeznamDialovani:
                                mapElement.Bit_Velicina = template.Velicina;
                                mapElement.Bit_Stranka = template.Mod;
                                mapElement.Bit_TypPrvku = (byte)template.TypeMeasurand;
                                mapElement.AdresaDat.Adresa = (uint)template.IdParameter;
                                mapElement.Nazev = template.Name;
                                smsMapData.MapaHodnot.Add(mapElement);
                                break;
                        }
                    }
                }
            }
            // Po skončení cyklu výše a vyfiltrování toho, co nemá být mezi čísly, přenesu tyhle data do pole na telefoní čísla
            for (int gridIndex = 0; gridIndex < dataGrids.Length; gridIndex++)
            {
                foreach (DataRow gridRow in ((DataView)dataGrids[gridIndex].ItemsSource).Table.Rows)
                {
                    // Načtení dat
                    row = gridRow;
                    template = new TemplateHlavniMapy(row);

                    if (template.Mod == 1)
                    {
                        if (template.TelephoneNumber.Length > 0)
                        {
                            // Each number is written into a fresh 17-byte buffer, the form in
                            // which TelefonniCislo holds numbers.
                            Byte[] numberBytes = new Byte[17];
                            EntityFabric.StringToArray(template.TelephoneNumber, numberBytes);
                            smsMapData.TelefonniCislo.Add(numberBytes);
                        }
                    }
                }
            }
            // Setting DialogResult to true is what makes the caller's ShowDialog return true;
            // closing by any other route leaves it unset.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Exports both tabs as one table, with element rows first and phone number rows after
        /// them.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            DataTable mergedTable = new DataTable();
            
            // Merging into an empty table adopts the first table's columns; both tables share the
            // same ten columns from DefineColumns.
            for (int i = 0; i < dataTables.Length; i++) // Do jedné tabulky dám všechny
            {
                mergedTable.Merge(dataTables[i]);
            }
            
            mainWindow.ExportTable(StringTable.Get(-434657726), mergedTable, StringTable.Get(-434657686) + mainWindow.FormatFileTime(DateTime.Now));
        }

        /// <summary>
        /// Replaces both tables with rows from a chosen file, but only when the import reports
        /// success; on failure the current rows stay as they are.
        /// </summary>
        private void ReloadButton_Click(object sender, RoutedEventArgs e)
        {
            DisplayMode.ImportResult importResult = mainWindow.OpenKeyFile(StringTable.Get(-434657726));
            if (importResult.Success)
            {
                for (int i = 0; i < dataTables.Length; i++)
                {
                    dataTables[i].Rows.Clear();
                }
                DataGrid helperGrid = new DataGrid();
                helperGrid.ItemsSource = new DataView(importResult.Table); 
                foreach (DataRow gridRow in ((DataView)helperGrid.ItemsSource).Table.Rows)
                {
                    TemplateHlavniMapy template = new TemplateHlavniMapy(gridRow);
                    // Rows are routed by Mod just as in FillGrids, and rows whose Mod is neither 0
                    // nor 1 are dropped.
                    switch (template.Mod)
                    {
                        case 0:
                            dataTables[0].ImportRow(gridRow);
                            break;
                        case 1:
                            dataTables[1].ImportRow(gridRow);
                            break;
                    }
                }
                
                // Grids are given new views over the refilled tables, so every grid shows the
                // loaded rows.
                for (int i = 0; i < dataGrids.Length; i++)
                {
                    dataGrids[i].ItemsSource = new DataView(dataTables[i]);
                }
                mainWindow.ShowMessage(importResult.Message);
            }
        }

        public void OnSave(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Leaves DialogResult unset, so the caller sees ShowDialog return false and smsMapData's
        /// lists are not rebuilt.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Gives both tables the same ten columns, with the same names, as GetDefinedDataTable
        /// gives workTable, so that rows imported from workTable or from a file keep their values
        /// in every column.
        /// </summary>
        private void DefineColumns()
        {
            for (int i = 0; i < dataTables.Length; i++)
            {
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434694066), StringTable.Get(-434694024));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434696266), StringTable.Get(-434694033));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434671539), StringTable.Get(-434694033));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434671522), StringTable.Get(-434694033));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434696286), StringTable.Get(-434694024));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434671404), StringTable.Get(-434694024));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434638762), StringTable.Get(-434694024));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434638726), StringTable.Get(-434694024));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434638740), StringTable.Get(-434694024));
                mainWindow.AddColumn(dataTables[i], StringTable.Get(-434657773), StringTable.Get(-434694033));
            }
        }

        /// <summary>
        /// Adds the columns to the workTable field itself and returns that same object, so each
        /// call adds another set of columns to it.
        /// </summary>
        private DataTable GetDefinedDataTable()
        {

            mainWindow.AddColumn(workTable, StringTable.Get(-434694066), StringTable.Get(-434694024));
            mainWindow.AddColumn(workTable, StringTable.Get(-434696266), StringTable.Get(-434694033));
            mainWindow.AddColumn(workTable, StringTable.Get(-434671539), StringTable.Get(-434694033));
            mainWindow.AddColumn(workTable, StringTable.Get(-434671522), StringTable.Get(-434694033));
            mainWindow.AddColumn(workTable, StringTable.Get(-434696286), StringTable.Get(-434694024));
            mainWindow.AddColumn(workTable, StringTable.Get(-434671404), StringTable.Get(-434694024));
            mainWindow.AddColumn(workTable, StringTable.Get(-434638762), StringTable.Get(-434694024));
            mainWindow.AddColumn(workTable, StringTable.Get(-434638726), StringTable.Get(-434694024));
            mainWindow.AddColumn(workTable, StringTable.Get(-434638740), StringTable.Get(-434694024));
            mainWindow.AddColumn(workTable, StringTable.Get(-434657773), StringTable.Get(-434694033));
            return workTable;
        }

        private void FillWorkTable()
        {

            workTable = GetDefinedDataTable();
            // Each map element is turned into a row by ModbusRowMapper, which fills newRow from the
            // element and the owner tree.
            for (int i = 0; i < smsMapData.PocetPrvkuMapy; i++)
            {
                DataRow newRow;
                QUICKBUTTONPRVEKMAPY mapElement = smsMapData.MapaHodnot[i];
                newRow = workTable.NewRow();
                new ModbusRowMapper(mapElement, smsMapData.OwnerTreeNodeStructure, newRow);
                workTable.Rows.Add(newRow);
            }
            // Phone number rows set only the first and last columns; the first gets 32, the same
            // value GetFirstOrderForTab gives for the second tab.
            for (int i = 0; i < smsMapData.PocetTlfCisel; i++)
            {
                DataRow numberRow;
                numberRow = workTable.NewRow();
                numberRow[StringTable.Get(-434694066)] = 32;
                // Bytes are decoded with the owner window's encoding, and OK writes them back
                // through EntityFabric.StringToArray.
                numberRow[StringTable.Get(-434657773)] = EntityFabric.GetString(smsMapData.TelefonniCislo[i],mainWindow.GetTextEncoding());
                workTable.Rows.Add(numberRow);
            }
        }

        /// <summary>
        /// Splits workTable into the two tab tables by each row's Mod: 0 goes to Elements, 1 to
        /// Phone numbers, and any other value is left out.
        /// </summary>
        private void FillGrids()
        {
            // Nadefinují se podmínky pro sloupce
            DefineColumns();
            DataGrid helperGrid = new DataGrid();
            helperGrid.ItemsSource = new DataView(workTable);
            foreach (DataRow gridRow in ((DataView)helperGrid.ItemsSource).Table.Rows)
            {
                TemplateHlavniMapy template = new TemplateHlavniMapy(gridRow);
                switch (template.Mod)
                {
                    case 0:
                        dataTables[0].ImportRow(gridRow);
                        break;
                    case 1:
                        dataTables[1].ImportRow(gridRow);
                        break;
                }
            }
            for (byte i = 0; i < dataGrids.Length; i++) // Vysypu data do prislušného datagridu
            {
                dataGrids[i].ItemsSource = new DataView(dataTables[i]);
            }
        }

        /// <summary>
        /// Creates a row in the selected tab's table, with the first column set for that tab and
        /// the last column given a default value.
        /// </summary>
        private DataRow GetNewRow()
        {
            DataRow newRow = dataTables[GetSelectedTabIndex()].NewRow();
            newRow[StringTable.Get(-434694066)] = GetFirstOrderForTab();
            newRow[StringTable.Get(-434657773)] = StringTable.Get(-434657787);
            return newRow;
        }

        private int GetSelectedTabIndex()
        {
            return mainWindow.GetSelectedTabIndex(MainTabs);
        }

        /// <summary>
        /// Maps the tab index to the first column's value: tab 0 gives 0 and tab 1 gives 32, while
        /// any other index is returned unchanged, so -1 stays -1.
        /// </summary>
        private int GetFirstOrderForTab()
        {
            int order = GetSelectedTabIndex();
            switch (order)
            {                      
                case 0:
                    order = 0;
                    break;
                case 1:
                    order = 32;
                    break;
            }
            return order;
        }

        /// <summary>
        /// On the Elements tab, a row is built from the editor's view model only when the editor
        /// dialog is confirmed; cancelling adds nothing.
        /// </summary>
        private void AddNewRow()
        {
            {
                DataRow newRow;

                ValueEditorWindow editor = new ValueEditorWindow(mainWindow, MainTabs.SelectedIndex, smsMapData);
                if (editor.ShowDialog() == true)
                {
                    newRow = GetNewRow();
                    ModbusRowMapper rowBuilder = new ModbusRowMapper(editor.ViewModel, smsMapData.OwnerTreeNodeStructure, newRow);
                    // The last column is overwritten here with the caption the mapper built,
                    // replacing the default set in GetNewRow.
                    newRow[StringTable.Get(-434657773)] = rowBuilder.PrimaryValues.DisplayText;
                    ((DataView)dataGrids[GetSelectedTabIndex()].ItemsSource).Table.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// One handler serves all four grid buttons and tells them apart by sender.
        /// </summary>
        private void GridButton_Click(object sender, RoutedEventArgs e)
        {
            Int32 tabIndex = GetSelectedTabIndex();

            if ((sender == FirstAddButton) || (sender == SecondAddButton))
            {
                // Element rows need the value editor, while phone number rows are added blank with
                // the default number for the user to edit in the grid.
                if (tabIndex == 0)
                {
                    AddNewRow();
                }
                else
                {
                    DataRow newRow = GetNewRow();
                    ((DataView)dataGrids[tabIndex].ItemsSource).Table.Rows.Add(newRow);
                }

                mainWindow.scrol_to(dataGrids[tabIndex], 1);
                
            }

            if ((sender == FirstRemoveButton) || (sender == SecondRemoveButton))
            {
                // Removes the table row behind the grid's selected item, then selects the last
                // remaining item.
                if (((DataView)dataGrids[tabIndex].ItemsSource).Table.Rows.Count > 0 && dataGrids[tabIndex].SelectedItem is DataRowView selectedRow)
                {
                    ((DataView)dataGrids[tabIndex].ItemsSource).Table.Rows.Remove(selectedRow.Row);
                    dataGrids[tabIndex].SelectedIndex = dataGrids[tabIndex].Items.Count - 1;
                }
            }

            // Runs after every add or delete so the Add and Delete buttons follow the new row
            // count and selection.
            mainWindow.UpdateGridButtons(dataGrids, tabIndex, addButtons, deleteButtons);
        }

        /// <summary>
        /// The buttons are refreshed for the newly selected tab, because each tab has its own grid
        /// and buttons.
        /// </summary>
        private void MainTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(dataGrids, GetSelectedTabIndex(), addButtons, deleteButtons);
        }

        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(dataGrids, GetSelectedTabIndex(), addButtons, deleteButtons);
        }
    }
}
