/*
 * Lets the user view and edit the value map of a Modbus device in two grids, one per tab, and
 * writes the result back to the device and its tree nodes. The constructor flattens the device's
 * query map and value map into MapaModbu, then ObnovDataDleBloku moves each row into
 * TableAddress[0] or TableAddress[1] by its IdGroup and binds those tables to the two grids.
 * DataGrids, TableAddress, AddButtons and RemoveButtons are all indexed by the selected tab index
 * from ZjistiAktualniBlok, and every column is addressed by an index into TxtTableModbusAddress.
 * The device type combo box decides whether addresses use the 1/10001/30001/40001 reference
 * offsets and whether the address columns can be edited. Edits live only in the DataTables until
 * SaveButton_Click rebuilds MapaDotazu and MapaHodnot and recreates the device's child nodes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Compass._Mapy;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

#pragma warning disable
namespace App.Resources
{
    /// <summary>
    /// Interaction logic for ModbusDeviceEditor.xaml
    /// </summary>
    public sealed partial class ModbusDeviceEditor : Window
    {
        /// <summary>
        /// Owner window that supplies the shared helpers used throughout: column creation, tab
        /// index lookup, grid button state, prompts, file load and save, and the detail view.
        /// </summary>
        private MainWindow ParentWindow;
        /// <summary>
        /// Device whose maps are read in the constructor and overwritten only by SaveButton_Click;
        /// closing the window any other way leaves its maps as they were.
        /// </summary>
        private PRISTROJMODBUSDATA Pristroj;
        /// <summary>
        /// Device type index that is restored in the combo box when the user rejects a type change;
        /// 0 until the first rejection computes it from the rows.
        /// </summary>
        private int VybranyTyp;
        /// <summary>
        /// Holds the row most recently built by VytvorNovyPrvek; the row belongs to TableAddress of
        /// the block that was current when it was created.
        /// </summary>
        private DataRow RadekNovy;
        /// <summary>
        /// Flat table that holds both query rows and value rows while the device is loaded, before
        /// ObnovDataDleBloku splits them into the block tables.
        /// </summary>
        private DataTable MapaModbu = new DataTable();
        /// <summary>
        /// These four arrays are parallel and indexed by tab: index 0 is the input grid, its table
        /// and its buttons, and index 1 is the output grid, its table and its buttons.
        /// </summary>
        private DataGrid[] DataGrids = new DataGrid[2];
        /// <summary>
        /// Per-block tables bound to the grids through DataViews; adding, removing, clearing and
        /// saving all work on these tables through the grids' ItemsSource.
        /// </summary>
        private DataTable[] TableAddress = new DataTable[2];
        private Button[] AddButtons = new Button[2];
        private Button[] RemoveButtons = new Button[2];

        /// <summary>
        /// Column names for every map table, 19 in all; code everywhere reads and writes cells by
        /// these indices, so reordering the array changes which value each cell holds.
        /// </summary>
        private readonly string[] TxtTableModbusAddress =
        {
            ResourceLookup.GetString(1752795538), // 0
            ResourceLookup.GetString(1752816724), // 1
            ResourceLookup.GetString(1752806768), // 2
            ResourceLookup.GetString(1752804928), // 3
            ResourceLookup.GetString(1752816705), // 4
            ResourceLookup.GetString(1752804973), // 5
            ResourceLookup.GetString(1752804986), // 6
            ResourceLookup.GetString(1752804864), // 7
            ResourceLookup.GetString(1752804908), // 8
            ResourceLookup.GetString(1752804912), // 9
            ResourceLookup.GetString(1752805576), // 10
            ResourceLookup.GetString(1752805598), // 11
            ResourceLookup.GetString(1752805614), // 12
            ResourceLookup.GetString(1752805601), // 13
            ResourceLookup.GetString(1752805505), // 14
            ResourceLookup.GetString(1752805059), // 15
            ResourceLookup.GetString(1752805079), // 16
            ResourceLookup.GetString(1752805090), // 17
            ResourceLookup.GetString(1752805705)  // 18
        };

        /// <summary>
        /// Column type keys passed to AddColumn together with a name from TxtTableModbusAddress to
        /// choose the data type of each new column.
        /// </summary>
        private readonly string TypCislo = ResourceLookup.GetString(1752795552);
        private readonly string TypText = ResourceLookup.GetString(1752795571);
        private readonly string TypDesetinny = ResourceLookup.GetString(1752805621);

        /// <summary>
        /// Okno pro zobrazení a editaci mapy hodnot Modbus přístroje
        /// </summary>
        /// <param name="parent">Okno, ze kterého se volá</param>
        /// <param name="pristroj">Editovaný přístroj</param>
        public ModbusDeviceEditor(MainWindow parent, ref PRISTROJMODBUSDATA pristroj)
        {
            InitializeComponent();
            ParentWindow = parent;
            ParentWindow.ConfigureWindow(this);

            // Wires the named XAML controls into the tab-indexed arrays before any method reads
            // them; index 0 must stay the input controls and index 1 the output controls.
            DataGrids[0] = inputGrid;
            DataGrids[1] = outputGrid;
            TableAddress[0] = new DataTable();
            TableAddress[1] = new DataTable();
            AddButtons[0] = addInputButton;
            AddButtons[1] = addOutputButton;
            RemoveButtons[0] = removeInputButton;
            RemoveButtons[1] = removeOutputButton;

            // NactiMapu must run before ObnovDataDleBloku, because the split reads the rows that
            // NactiMapu puts into MapaModbu; ObnovDataDleBloku also fills the device type combo
            // box items.
            Pristroj = pristroj;
            NactiMapu(Pristroj);
            ObnovDataDleBloku();

            // The selection is set and corrected by ZjistiDeviceType before the SelectionChanged
            // handler is attached, so startup does not open the confirmation prompt or clear the
            // tables.
            deviceTypeComboBox.SelectedIndex = 0;
            ZjistiDeviceType();
            deviceTypeComboBox.SelectionChanged += ComboBoxDeviceTypeChanged;
            // Sets the initial enabled state of the add and remove buttons for the tab that is
            // open at startup.
            ParentWindow.UpdateGridButtons(DataGrids, ZjistiAktualniBlok(), AddButtons, RemoveButtons);

        }

        public void OnExecutedNoOp(object sender, ExecutedRoutedEventArgs e)
        {
            
        }

        private void CommandBinding_Close(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void ComboBoxDeviceType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Escape opens the drop-down, so the user picks the type from the
            // list instead of stepping through items with the keyboard.
            if (e.Key != Key.Escape) ((ComboBox)sender).IsDropDownOpen = true;
        }

        /// <summary>
        /// Vytvoří záhlaví tabulek, které bude obsahovat data
        /// </summary>
        private void VytvorZakladTabulky()
        {
            // Both block tables get the same 19 names and types in the same order as
            // VytvorTabulkuMapy, so a row imported from MapaModbu or from a loaded file fits
            // either block table.
            for (int i = 0; i < TableAddress.Length; i++)
            {
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[0], TypCislo); // 0
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[1], TypText); // 1
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[2], TypCislo); // 2
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[3], TypCislo); // 3
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[4], TypText); // 4
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[5], TypDesetinny); // 5
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[6], TypDesetinny); // 6
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[7], TypText); // 7
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[8], TypCislo); // 8
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[9], TypCislo); // 9
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[10], TypCislo); // 10
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[11], TypCislo); // 11
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[12], TypCislo); // 12
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[13], TypDesetinny); // 13
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[14], TypDesetinny); // 14
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[15], TypCislo); // 15
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[16], TypCislo); // 16
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[17], TypCislo); // 17
                ParentWindow.AddColumn(TableAddress[i], TxtTableModbusAddress[18], TypCislo); // 18
            }
          

            // vytvori listbox blok
            List<MyClassComboItem> combo = new List<MyClassComboItem>();

            // Fills the quantity combo column with one item for each entry of
            // TxtPoleModbusVeliciny, taking the stored value from the entry at the same index in
            // IdPoleModbusVeliciny; the two arrays must therefore be at least the same length.
            for (int i = 0; i < Constants.TxtPoleModbusVeliciny.Length; i++)
            {
                combo.Add(new MyClassComboItem(Constants.TxtPoleModbusVeliciny[i], null, (int)Constants.IdPoleModbusVeliciny[i]));
            }

            // The combo column writes its selected Hodnota through the hidden id column's binding,
            // so the row holds the numeric id while the cell shows the Text.
            quantityColumn.SelectedValueBinding = quantityIdColumn.Binding;
            quantityColumn.DisplayMemberPath = "Text";
            quantityColumn.SelectedValuePath = "Hodnota";
            quantityColumn.ItemsSource = combo;


            // vytvori listbox blok
            List<MyClassComboItem> combo2 = new List<MyClassComboItem>();

            // Modbus data type items use their array index as value, which is why SaveButton_Click
            // accepts a stored data type only when it is below TxtPoleModbusTyp.Length.
            for (int i = 0; i < Constants.TxtPoleModbusTyp.Length; i++)
            {
                combo2.Add(new MyClassComboItem(null, Constants.TxtPoleModbusTyp[i], i));
            }

            // Same arrangement as the quantity column: the id column binding holds the index and
            // the combo shows the matching text.
            modbusTypeColumn.SelectedValueBinding = modbusTypeIdColumn.Binding;
            modbusTypeColumn.DisplayMemberPath = "Text";
            modbusTypeColumn.SelectedValuePath = "Hodnota";
            modbusTypeColumn.ItemsSource = combo2;

            // List device type

            deviceTypeComboBox.Items.Add("Master");
            // Item order matters: index 0 is the master entry and index 1 the other mode, and
            // VytvorNovyPrvek, ZjistiDeviceType and SetAddressColumnsReadOnly all work with these
            // indices.
            deviceTypeComboBox.Items.Add(ResourceString.GetString("3334"));
        }

        /// <summary>
        /// Vytvoří sloupce tabulky mapy přístroje
        /// </summary>
        /// <returns>Tabulka mapy</returns>
        private DataTable VytvorTabulkuMapy()
        {
            // Adds the 19 columns to the MapaModbu field itself and returns it, so the assignment
            // in NactiMapu keeps the same table object.
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[0], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[1], TypText);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[2], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[3], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[4], TypText);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[5], TypDesetinny);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[6], TypDesetinny);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[7], TypText);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[8], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[9], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[10], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[11], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[12], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[13], TypDesetinny);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[14], TypDesetinny);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[15], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[16], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[17], TypCislo);
            ParentWindow.AddColumn(MapaModbu, TxtTableModbusAddress[18], TypCislo);
            DataTable tabulka = MapaModbu;
            return tabulka;
        }

        /// <summary>
        /// Naplní tabulku mapy dotazy a hodnotami přístroje
        /// </summary>
        /// <param name="pristroj">Přístroj, jehož mapa se načítá</param>
        private void NactiMapu(PRISTROJMODBUSDATA pristroj)
        {
            // The mode comes from the first value element only: Bit_Mod 0 means master, and a
            // device with no value elements is loaded as non-master.
            MapaModbu = VytvorTabulkuMapy();
            bool modMaster = false;
            if (pristroj.PocetPrvkuMapy > 0)
            {
                modMaster = pristroj.MapaHodnot[0].Bit_Mod == 0;
            }

            // Each query becomes one row with column 0 set to 1, column 9 holding the function
            // code, column 15 the 1-based query number and column 17 the register count.
            for (int i = 0; i < pristroj.PocetDotazu; i++)
            {
                DataRow dotaz = MapaModbu.NewRow();
                dotaz[TxtTableModbusAddress[0]] = 1;
                dotaz[TxtTableModbusAddress[9]] = pristroj.MapaDotazu[i].KodFunkce;
                dotaz[TxtTableModbusAddress[15]] = i + 1;
                // Column 18 carries the mode of the first value element into every query row; 0 is
                // written when there are no value elements.
                dotaz[TxtTableModbusAddress[18]] = pristroj.PocetPrvkuMapy > 0 ? pristroj.MapaHodnot[0].Bit_Mod : 0;
                // Turns the zero-based query address into the classic Modbus reference number by
                // function code, for example address 0 with function 4 shows as 30001 and address
                // 99 with function 3 shows as 40100; any code other than 1, 2 or 4 uses the 40001
                // base.
                switch (pristroj.MapaDotazu[i].KodFunkce)
                {
                    case 1:
                        dotaz[TxtTableModbusAddress[16]] = pristroj.MapaDotazu[i].Adresa + 1;
                        break;
                    case 2:
                        dotaz[TxtTableModbusAddress[16]] = pristroj.MapaDotazu[i].Adresa + 10001;
                        break;
                    case 4:
                        dotaz[TxtTableModbusAddress[16]] = pristroj.MapaDotazu[i].Adresa + 30001;
                        break;
                    default:
                        dotaz[TxtTableModbusAddress[16]] = pristroj.MapaDotazu[i].Adresa + 40001;
                        break;
                }
                dotaz[TxtTableModbusAddress[17]] = pristroj.MapaDotazu[i].Pocet;
                MapaModbu.Rows.Add(dotaz);
            }

            // Each value element becomes a row with column 0 set to 0; column 2 holds its base
            // type and column 3 its input number shifted from 0-based to 1-based, for example
            // Cislo 0 shows as 1.
            for (int i = 0; i < pristroj.PocetPrvkuMapy; i++)
            {
                PRVEKMAPY prvek = pristroj.MapaHodnot[i];
                DataRow radek = MapaModbu.NewRow();
                radek[TxtTableModbusAddress[0]] = 0;
                radek[TxtTableModbusAddress[2]] = PrevedNaZakladniTypZnacky(prvek.AdresaDat.Typ, true, true);
                radek[TxtTableModbusAddress[3]] = prvek.AdresaDat.Cislo + 1;

                // IdParametruVeliciny 255 marks an element with no query, so every column copied
                // from MapaDotazu is left empty; any other value is used as a direct index into
                // MapaDotazu.
                if (prvek.IdParametruVeliciny != 255)
                {
                    // For the element's query, column 16 shows the query address with the 40001
                    // base in master mode and the +1 base otherwise; an address of 65535 is
                    // treated as unset and leaves the cell empty.
                    if (modMaster)
                    {
                        if (pristroj.MapaDotazu[prvek.IdParametruVeliciny].Adresa != 65535)
                        {
                            radek[TxtTableModbusAddress[16]] = pristroj.MapaDotazu[prvek.IdParametruVeliciny].Adresa + 40001;
                        }
                    }
                    else
                    {
                        if (pristroj.MapaDotazu[prvek.IdParametruVeliciny].Adresa != 65535)
                        {
                            radek[TxtTableModbusAddress[16]] = pristroj.MapaDotazu[prvek.IdParametruVeliciny].Adresa + 1;
                        }
                    }
                    radek[TxtTableModbusAddress[9]] = pristroj.MapaDotazu[prvek.IdParametruVeliciny].KodFunkce;
                    radek[TxtTableModbusAddress[17]] = pristroj.MapaDotazu[prvek.IdParametruVeliciny].Pocet;
                    // The stored query index is 0-based, and the grid shows it 1-based so it
                    // matches column 15 of the query rows.
                    radek[TxtTableModbusAddress[15]] = prvek.IdParametruVeliciny + 1;
                }

                // For elements with Bit_Velicina 0 the name and scaling come from the level-2 node
                // whose Tag equals the element's object.
                if (prvek.Bit_Velicina == 0)
                {
                    foreach (TreeNodeStructure uzel in ((OBJEKTDATA)pristroj).OwnerTreeNodeStructure.Nodes)
                    {
                        if (uzel.Level == 2 && (EntityFabric)prvek.AdresaDat.TypCisloObjekt == (EntityFabric)uzel.Tag)
                        {
                            radek[TxtTableModbusAddress[1]] = ((OBJEKTCISLODATA)uzel.Tag).Nazev;
                            // Scaling cells are filled by base type, and values equal to their
                            // neutral defaults (digit 1, offset 0) are left empty, so the grid
                            // shows only non-default scaling; units go to column 7 and decimals to
                            // column 8.
                            switch ((TYP)radek[TxtTableModbusAddress[2]])
                            {
                                case (TYP)30:
                                    if (((VELICINADIGITFLOATDATA)uzel.Tag).Digit != 1f)
                                    {
                                        radek[TxtTableModbusAddress[5]] = ((VELICINADIGITFLOATDATA)uzel.Tag).Digit;
                                    }
                                    if (((ANALOGDATA)uzel.Tag).Offset != 0f)
                                    {
                                        radek[TxtTableModbusAddress[6]] = ((ANALOGDATA)uzel.Tag).Offset;
                                    }
                                    radek[TxtTableModbusAddress[7]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Jednotky;
                                    radek[TxtTableModbusAddress[8]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Desetiny;
                                    break;
                                case (TYP)32:
                                case (TYP)33:
                                case (TYP)45:
                                case (TYP)46:
                                case (TYP)49:
                                case (TYP)53:
                                case (TYP)54:
                                    if (((CITACDIGITYDATA)uzel.Tag).DigitZakladni != 1d)
                                    {
                                        radek[TxtTableModbusAddress[5]] = ((CITACDIGITYDATA)uzel.Tag).DigitZakladni;
                                    }
                                    radek[TxtTableModbusAddress[7]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Jednotky;
                                    radek[TxtTableModbusAddress[8]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Desetiny;
                                    break;
                                case (TYP)34:
                                case (TYP)35:
                                case (TYP)87:
                                    if (((VELICINADIGITYFLOATDATA)uzel.Tag).DigitZakladni != 1f)
                                    {
                                        radek[TxtTableModbusAddress[5]] = ((VELICINADIGITYFLOATDATA)uzel.Tag).DigitZakladni;
                                    }
                                    radek[TxtTableModbusAddress[7]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Jednotky;
                                    radek[TxtTableModbusAddress[8]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Desetiny;
                                    break;
                                case (TYP)68:
                                case (TYP)69:
                                case (TYP)72:
                                case (TYP)73:
                                case (TYP)79:
                                    if (((VELICINADIGITDOUBLEDATA)uzel.Tag).Digit != 1d)
                                    {
                                        radek[TxtTableModbusAddress[5]] = ((VELICINADIGITDOUBLEDATA)uzel.Tag).Digit;
                                    }
                                    radek[TxtTableModbusAddress[7]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Jednotky;
                                    radek[TxtTableModbusAddress[8]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Desetiny;
                                    break;
                                case (TYP)77:
                                case (TYP)78:
                                    radek[TxtTableModbusAddress[7]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Jednotky;
                                    radek[TxtTableModbusAddress[8]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Desetiny;
                                    break;
                                case (TYP)36:
                                case (TYP)47:
                                case (TYP)74:
                                case (TYP)75:
                                    radek[TxtTableModbusAddress[8]] = ((VELICINADESETINYDATA)uzel.Tag).Desetiny;
                                    break;
                                case (TYP)76:
                                    radek[TxtTableModbusAddress[8]] = ((VELICINAJEDNDESETINYDATA)uzel.Tag).Desetiny;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // Elements with Bit_Velicina other than 0 get a fixed localized name instead
                    // of a node name.
                    radek[TxtTableModbusAddress[1]] = ResourceString.GetString(ResourceLookup.GetString(1752805033));
                }

                // Column 18 keeps the element's own Bit_Mod, which SaveButton_Click reads back as
                // the device type.
                radek[TxtTableModbusAddress[18]] = prvek.Bit_Mod;
                // In master mode the value address gets the reference base of the function code of
                // the element's query; an element without a query (255) falls to the 40001 base,
                // and an address of 65535 is left empty.
                if (modMaster)
                {
                    if (prvek.ModbusAdresa != 65535)
                    {
                        // Example: ModbusAdresa 4 under a query with function 2 shows as 10005,
                        // and under a query with function 3 it shows as 40005.
                        switch (prvek.IdParametruVeliciny == 255 ? 0 : pristroj.MapaDotazu[prvek.IdParametruVeliciny].KodFunkce)
                        {
                            case 1:
                                radek[TxtTableModbusAddress[10]] = prvek.ModbusAdresa + 1;
                                break;
                            case 2:
                                radek[TxtTableModbusAddress[10]] = prvek.ModbusAdresa + 10001;
                                break;
                            case 4:
                                radek[TxtTableModbusAddress[10]] = prvek.ModbusAdresa + 30001;
                                break;
                            default:
                                radek[TxtTableModbusAddress[10]] = prvek.ModbusAdresa + 40001;
                                break;
                        }
                    }
                }
                else
                {
                    // In non-master mode addresses are only shifted to 1-based, so 65535 shows as
                    // 65536 instead of being left empty.
                    radek[TxtTableModbusAddress[10]] = prvek.ModbusAdresa + 1;
                }

                // Data type 255 means none and leaves column 12 empty; otherwise the numeric type
                // is shown through the data type combo column.
                if ((int)prvek.ModbusDatovyTyp != 255)
                {
                    radek[TxtTableModbusAddress[12]] = prvek.ModbusDatovyTyp;
                }
                // Bit_TypPrvku decides which of the element's extra fields exist: 2 fills digit
                // and offset, 3 fills the double digit, and 4 fills the bit number in column 11.
                if (prvek.Bit_TypPrvku == 2)
                {
                    radek[TxtTableModbusAddress[13]] = prvek.Digit;
                    radek[TxtTableModbusAddress[14]] = prvek.Ofset;
                }
                if (prvek.Bit_TypPrvku == 3)
                {
                    radek[TxtTableModbusAddress[13]] = prvek.DigitDouble;
                }
                if (prvek.Bit_TypPrvku == 4)
                {
                    radek[TxtTableModbusAddress[11]] = prvek.PoradiBitu;
                }

                // A second pass over the nodes copies a user-set Oznaceni into column 4 from the
                // first matching VELICINADATA node; default marks are skipped so the cell stays
                // empty.
                foreach (TreeNodeStructure uzel in ((OBJEKTDATA)pristroj).OwnerTreeNodeStructure.Nodes)
                {
                    if (uzel.Level == 2 && uzel.Tag is VELICINADATA && (EntityFabric)prvek.AdresaDat.TypCisloObjekt == (EntityFabric)uzel.Tag)
                    {
                        if (!((OBJEKTCISLODATA)uzel.Tag).OznaceniJeDefault)
                        {
                            radek[TxtTableModbusAddress[4]] = ((OBJEKTCISLODATA)uzel.Tag).Oznaceni;
                        }
                        break;
                    }
                    // While the last element is processed, reaching the final node without a match
                    // replaces column 1 with the fixed localized name.
                    if (i == pristroj.PocetPrvkuMapy - 1 && uzel == ((OBJEKTDATA)pristroj).OwnerTreeNodeStructure.Nodes[((OBJEKTDATA)pristroj).OwnerTreeNodeStructure.Nodes.Count - 1])
                    {
                        radek[TxtTableModbusAddress[1]] = ResourceString.GetString(ResourceLookup.GetString(1752805033));
                    }
                }
                MapaModbu.Rows.Add(radek);
            }
        }

        /// <summary>
        /// Rozdělí data mapy do tabulek jednotlivých bloků
        /// </summary>
        private void ObnovDataDleBloku()
        {
            // Builds the block table columns and the combo box items first, because ImportRow
            // needs the target columns to already exist.
            VytvorZakladTabulky();

            DataView view = new DataView(MapaModbu);
            foreach (DataRow item in view.Table.Rows)
            {
                TemplateModbusPristroj tmp = new TemplateModbusPristroj(item);
                // Rows are routed by IdGroup: group 0 goes to the input table and group 1 to the
                // output table, and rows with any other group are left out of both grids.
                switch (tmp.IdGroup)
                {
                    case 0:
                        {
                            TableAddress[0].ImportRow(item);
                            break;
                        }
                    case 1:
                        {
                            TableAddress[1].ImportRow(item);
                            break;
                        }
                }
            }


            for (int i = 0; i < DataGrids.Length; i++)
            {
                // Each grid is bound to a new DataView over its block table, so grid edits change
                // TableAddress directly and later code can reach the table through ItemsSource.
                DataGrids[i].ItemsSource = new DataView(TableAddress[i]);
            }
        }

        /// <summary>
        /// Vytvoří nový řádek pro aktuálně vybraný blok
        /// </summary>
        /// <returns>Nový řádek</returns>
        private DataRow VytvorNovyPrvek()
        {
            // The row is created by the current block's table and must be added to that same
            // table, because DataRowCollection.Add rejects a row that belongs to another table.
            RadekNovy = TableAddress[ZjistiAktualniBlok()].NewRow();
            // Column 0 takes the tab index, so a row added on tab 0 is routed to group 0 and one
            // added on tab 1 to group 1.
            RadekNovy[TxtTableModbusAddress[0]] = ZjistiAktualniBlok();
            RadekNovy[TxtTableModbusAddress[1]] = Strings.Label078;
            // Defaults for a new row: type 32, input 1, two decimals, function code 0, address
            // 40001, data type 1, query 0 (none) and query address 1; the other columns start as
            // DBNull.
            RadekNovy[TxtTableModbusAddress[2]] = 32;
            RadekNovy[TxtTableModbusAddress[3]] = 1;
            RadekNovy[TxtTableModbusAddress[4]] = DBNull.Value;
            RadekNovy[TxtTableModbusAddress[5]] = DBNull.Value;
            RadekNovy[TxtTableModbusAddress[6]] = DBNull.Value;
            RadekNovy[TxtTableModbusAddress[7]] = DBNull.Value;
            RadekNovy[TxtTableModbusAddress[8]] = 2;
            RadekNovy[TxtTableModbusAddress[9]] = 0;
            RadekNovy[TxtTableModbusAddress[10]] = 40001;
            RadekNovy[TxtTableModbusAddress[11]] = DBNull.Value;
            RadekNovy[TxtTableModbusAddress[12]] = 1;
            RadekNovy[TxtTableModbusAddress[13]] = DBNull.Value;
            RadekNovy[TxtTableModbusAddress[14]] = DBNull.Value;
            RadekNovy[TxtTableModbusAddress[15]] = 0;
            RadekNovy[TxtTableModbusAddress[16]] = 1;
            RadekNovy[TxtTableModbusAddress[17]] = DBNull.Value;
            
            // Column 18 follows the combo box index, 0 for master and 1 for the other entry, and
            // stays DBNull if nothing is selected.
            if (deviceTypeComboBox.SelectedIndex == 0)
            {
                RadekNovy[TxtTableModbusAddress[18]] = 0; // Master
            }
            if (deviceTypeComboBox.SelectedIndex == 1)
            {
                RadekNovy[TxtTableModbusAddress[18]] = 1;
            }

            
            DataRow novyRadek = RadekNovy;
            return novyRadek;
        }

        /// <summary>
        /// Zjistí index aktuálně vybraného bloku
        /// </summary>
        /// <returns>Index vybrané záložky</returns>
        private int ZjistiAktualniBlok()
        {
            // The selected tab index is used directly as the index into the four tab arrays, so
            // the tab order must match the arrays.
            int blok = ParentWindow.GetSelectedTabIndex(tabControl);
            return blok;
        }
        
        /// <summary>
        /// Nastaví typ zařízení podle uložených řádků
        /// </summary>
        private void ZjistiDeviceType()
        {
            // The device type is read from the input grid rows; the last row decides, and with no
            // rows the current selection and column state stay as they are.
            if (deviceTypeComboBox != null)
            {
                foreach (DataRow item in ((DataView)DataGrids[0].ItemsSource).Table.Rows)
                {
                    TemplateModbusPristroj Modbus = new TemplateModbusPristroj(item);

                    if (Modbus.DeviceType == 0)
                    {
                        deviceTypeComboBox.SelectedIndex = 0;
                        // Master rows keep the address columns editable; any non-zero DeviceType
                        // locks them.
                        SetAddressColumnsReadOnly(false);
                    }
                    else
                    {
                        deviceTypeComboBox.SelectedIndex = 1;
                        SetAddressColumnsReadOnly(true);
                    }
                }
            }
        }

        private void DataGridMapModbus_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both grids share this refresh, which recomputes the add and remove button state for
            // the current tab after a selection change.
            ParentWindow.UpdateGridButtons(DataGrids, ZjistiAktualniBlok(), AddButtons, RemoveButtons);
        }

        /// <summary>
        /// Přidá nový řádek nebo odebere vybraný dle stisknutého tlačítka
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AktualizaceModbusData(object sender, RoutedEventArgs e)
        {
            // Dle tlačítka, které bylo stisknuto bude v metodě aplinkováno zda se přidá nový řádek nebo odebere vybraný
            int tmp = ZjistiAktualniBlok();
            // The same handler serves all four buttons; the sender decides the action and the
            // current tab decides which grid and table are changed.
            if (sender == addInputButton || sender == addOutputButton)
            {
                DataRow tmp1 = VytvorNovyPrvek();
                ((DataView)DataGrids[tmp].ItemsSource).Table.Rows.Add(tmp1);
                // After an add, the grid is scrolled so the appended row comes into view.
                ParentWindow.ScrollGridToEdge(DataGrids[tmp], 1);
            }
            if (sender == removeInputButton || sender == removeOutputButton)
            {
                // The removal runs only when the table has rows and deletes the row behind the
                // grid's current selection.
                if (((DataView)DataGrids[tmp].ItemsSource).Table.Rows.Count > 0)
                {
                    ((DataView)DataGrids[tmp].ItemsSource).Table.Rows.Remove(((DataRowView)DataGrids[tmp].SelectedItem).Row);
                    // Moves the selection to the last item so the remove button keeps a target.
                    DataGrids[tmp].SelectedIndex = DataGrids[tmp].Items.Count - 1;
                }
            }

            // Runs after either action so the buttons reflect the new row count and selection.
            ParentWindow.UpdateGridButtons(DataGrids, tmp, AddButtons, RemoveButtons);

        }

        /// <summary>
        /// Metoda pro povolení/zakázání sloupečků z důvodu správného zadání u datatype
        /// </summary>
        /// <param name="power">True - needitovat sloupečky v gridu, False - editovat sloupečky v gridu</param>
        internal void SetAddressColumnsReadOnly(bool power)
        {
            // true locks the address and output name columns (used for the non-master type); false
            // unlocks them (used for master).
            if (power == true)
            {
                addressEditColumn.IsReadOnly = true;
                outputNameColumn.IsReadOnly = true;
            }
            else
            {
                addressEditColumn.IsReadOnly = false;
                outputNameColumn.IsReadOnly = false;
            }
        }

        /// <summary>
        /// Po potvrzení uživatelem vymaže tabulky a přepne typ zařízení, jinak vrátí původní výběr
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxDeviceTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            // A type change is applied only if the user confirms, because it discards the rows of
            // both blocks.
            if (ParentWindow.PromptUser(AppResources.LocalizedString1752769069 + ResourceLookup.GetString(1752822322)) == EventReturn.Success)
            {
                // Clears the rows of both block tables; the grids stay bound to the same tables
                // and show them empty.
                for (int i = 0; i < TableAddress.Length; i++)
                {
                    TableAddress[i].Clear();
                }
                for (int i = 0; i < TableAddress.Length; i++)
                {
                    if (sender == deviceTypeComboBox)
                    {
                        foreach (DataRow item in TableAddress[i].Rows)
                        {
                            TemplateModbusPristroj tmp11 = new TemplateModbusPristroj(item);
                            tmp11.DeviceType = ((ComboBox)sender).SelectedIndex;
                        }
                    }
                }

                // A grid whose table is now empty is allowed to take new rows directly from the
                // user.
                for (int i = 0; i < DataGrids.Length; i++)
                {
                    if (((DataView)DataGrids[i].ItemsSource).Table.Rows.Count == 0)
                    {
                        DataGrids[i].CanUserAddRows = true;
                    }
                }
                // Locks or unlocks the address columns to match the newly chosen type before a
                // first row is added.
                if (((ComboBox)sender).SelectedIndex == 0)
                {
                    SetAddressColumnsReadOnly(false);
                }
                else
                {
                    SetAddressColumnsReadOnly(true);
                }

                // Passing addInputButton as sender reuses the add path, which creates a row with
                // the new type in column 18 in the grid of the current tab.
                AktualizaceModbusData(addInputButton, null);
            }
            else
            {
                // On rejection the previous type is recomputed from the input rows; the last row
                // decides, and with no rows VybranyTyp keeps its earlier value.
                foreach (DataRow item in ((DataView)DataGrids[0].ItemsSource).Table.Rows)
                {
                    TemplateModbusPristroj tmp11 = new TemplateModbusPristroj(item);

                    if (tmp11.DeviceType == 0)
                    {
                        VybranyTyp = 0;
                    }
                    else
                    {
                        VybranyTyp = 1;
                    }
                }

                // The handler is detached while the old index is restored so the restore does not
                // trigger another prompt.
                deviceTypeComboBox.SelectionChanged -= ComboBoxDeviceTypeChanged;
                deviceTypeComboBox.SelectedIndex = VybranyTyp;
                deviceTypeComboBox.SelectionChanged += ComboBoxDeviceTypeChanged;
            }

            // Brings the combo box and column locks in line with the rows that now exist.
            ZjistiDeviceType();
        }

        private void GridContacts_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same button refresh as the other grid selection handler.
            ParentWindow.UpdateGridButtons(DataGrids, ZjistiAktualniBlok(), AddButtons, RemoveButtons);
        }

        /// <summary>
        /// Uloží dotazy a hodnoty z tabulek zpět do přístroje a zavře okno
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // objekt is the device viewed as OBJEKTDATA, giving access to its tree; the value map
            // list is replaced and the query count restarts from zero.
            OBJEKTDATA objekt = Pristroj;
            Pristroj.MapaHodnot = new List<PRVEKMAPY>();
            Pristroj.PocetDotazu = 0;

            // First pass counts the output rows (group 1) that have a query address above 0; only
            // those rows become queries.
            for (int i = 0; i < DataGrids.Length; i++)
            {
                foreach (DataRow item in ((DataView)DataGrids[i].ItemsSource).Table.Rows)
                {
                    TemplateModbusPristroj tmp = new TemplateModbusPristroj(item);
                    if (tmp.IdGroup == 1 && tmp.AddressQuery > 0)
                    {
                        Pristroj.PocetDotazu++;
                    }
                }
            }

            // Second pass writes the same rows into MapaDotazu in order; MapaDotazu is written by
            // index and not resized here, so it must already hold at least PocetDotazu entries.
            int indexDotazu = 0;
            for (int i = 0; i < DataGrids.Length; i++)
            {
                foreach (DataRow item in ((DataView)DataGrids[i].ItemsSource).Table.Rows)
                {
                    TemplateModbusPristroj tmp = new TemplateModbusPristroj(item);
                    if (tmp.IdGroup == 1 && tmp.AddressQuery > 0)
                    {
                        if (tmp.DeviceType == 0)
                        {
                            // In master mode the ten-thousands digit of the reference gives the
                            // function code: 0 gives 1, 1 gives 2, 3 gives 4, and anything else
                            // gives 3; for example 30005 gives function 4.
                            switch (tmp.AddressQuery / 10000)
                            {
                                case 0:
                                    Pristroj.MapaDotazu[indexDotazu].KodFunkce = 1;
                                    break;
                                case 1:
                                    Pristroj.MapaDotazu[indexDotazu].KodFunkce = 2;
                                    break;
                                case 3:
                                    Pristroj.MapaDotazu[indexDotazu].KodFunkce = 4;
                                    break;
                                default:
                                    Pristroj.MapaDotazu[indexDotazu].KodFunkce = 3;
                                    break;
                            }
                            // Function 3 removes the 40001 base (40100 becomes 99) so references
                            // above 49999 keep their full offset; the other codes take the
                            // remainder below 10000 minus one, so 30005 becomes 4.
                            if (Pristroj.MapaDotazu[indexDotazu].KodFunkce == 3)
                            {
                                Pristroj.MapaDotazu[indexDotazu].Adresa = (ushort)(tmp.AddressQuery - 40001);
                            }
                            else
                            {
                                Pristroj.MapaDotazu[indexDotazu].Adresa = (ushort)(tmp.AddressQuery % 10000 - 1);
                            }
                        }
                        else
                        {
                            // In non-master mode the function code is taken from column 9 and the
                            // address is only shifted back to 0-based.
                            Pristroj.MapaDotazu[indexDotazu].KodFunkce = (byte)tmp.FunctionCode;
                            Pristroj.MapaDotazu[indexDotazu].Adresa = (ushort)(tmp.AddressQuery - 1);
                        }
                        // An empty count cell leaves the Pocet that this MapaDotazu slot already
                        // held.
                        if (item[TxtTableModbusAddress[17]] != DBNull.Value)
                            Pristroj.MapaDotazu[indexDotazu].Pocet = (ushort)Convert.ToInt32(item[TxtTableModbusAddress[17]]);
                        indexDotazu++;
                    }
                }
            }

            // The old child nodes are copied before removal so their database ids and numbers can
            // be carried over to the recreated nodes further down.
            List<TreeNodeStructure> puvodniUzly = new List<TreeNodeStructure>();
            foreach (TreeNodeStructure uzel in objekt.OwnerTreeNodeStructure.Nodes)
            {
                puvodniUzly.Add(uzel);
            }
            // Child nodes are removed from the last one backwards until none remain; the selection
            // left afterwards is kept as the node that each new child is added from.
            while (objekt.OwnerTreeNodeStructure.Nodes.Count > 0)
            {
                objekt.OwnerTreeStructure.Remove(objekt.OwnerTreeNodeStructure.Nodes[objekt.OwnerTreeNodeStructure.Nodes.Count - 1].Tag);
            }
            TreeNodeStructure vybranyUzel = objekt.OwnerTreeStructure.SelectedNode;

            // Only input rows (group 0) become value elements; output rows were used as queries
            // above.
            for (int i = 0; i < DataGrids.Length; i++)
            {
                foreach (DataRow item in ((DataView)DataGrids[i].ItemsSource).Table.Rows)
                {
                    TemplateModbusPristroj radek = new TemplateModbusPristroj(item);
                    if (radek.IdGroup != 0)
                    {
                        continue;
                    }

                    PRVEKMAPY prvek = new PRVEKMAPY(objekt);
                    if (radek.DeviceType != 0)
                    {
                        prvek.Bit_TypPrvku = 1;
                        prvek.Bit_Mod = 0;
                    }
                    // Bit_TypPrvku ends as 1 when the digit and offset cells are empty and as 2
                    // otherwise; the type switch in the else branch gives 2 for every type.
                    if (radek.DigitOffsetIsNull)
                    {
                        prvek.Bit_TypPrvku = 1;
                        prvek.Bit_Mod = 0;
                    }
                    else
                    {
                        switch (radek.TypeMeasurand)
                        {
                            case (TYP)32:
                            case (TYP)33:
                            case (TYP)45:
                            case (TYP)46:
                            case (TYP)49:
                            case (TYP)52:
                            case (TYP)53:
                            case (TYP)54:
                            case (TYP)57:
                            case (TYP)77:
                            case (TYP)78:
                            case (TYP)81:
                            case (TYP)82:
                                if (radek.DigitOffsetIsNull)
                                {
                                    prvek.Bit_TypPrvku = 3;
                                    prvek.Bit_Mod = 0;
                                }
                                else
                                {
                                    prvek.Bit_TypPrvku = 2;
                                    prvek.Bit_Mod = 0;
                                }
                                break;
                            default:
                                prvek.Bit_TypPrvku = 2;
                                prvek.Bit_Mod = 0;
                                break;
                        }
                    }

                    // For these bit-type quantities a bit number from 1 to 15 makes the element
                    // type 4; bit 0 is left to the data type rule further down.
                    switch (radek.TypeMeasurand)
                    {
                        case (TYP)31:
                        case (TYP)51:
                        case (TYP)55:
                        case (TYP)61:
                        case (TYP)62:
                        case (TYP)66:
                        case (TYP)70:
                            if (radek.BitNumber > 0 && radek.BitNumber <= 15)
                            {
                                prvek.Bit_TypPrvku = 4;
                                prvek.Bit_Mod = 0;
                            }
                            break;
                    }

                    // Bit_TypZdroje is chosen from the quantity type; types not listed keep the
                    // value the new PRVEKMAPY already had.
                    switch (radek.TypeMeasurand)
                    {
                        case (TYP)30:
                        case (TYP)50:
                        case (TYP)56:
                        case (TYP)58:
                        case (TYP)80:
                        case (TYP)84:
                            prvek.Bit_TypZdroje = (TYPVAL)1;
                            break;
                        case (TYP)52:
                        case (TYP)57:
                        case (TYP)59:
                        case (TYP)65:
                            prvek.Bit_TypZdroje = (TYPVAL)2;
                            break;
                        case (TYP)32:
                        case (TYP)45:
                        case (TYP)68:
                        case (TYP)81:
                            // When the device supports double counters these types use source 3,
                            // otherwise source 2.
                            if (objekt.OwnerTreeStructure.ConstParam.UmiCitaceDouble)
                            {
                                prvek.Bit_TypZdroje = (TYPVAL)3;
                            }
                            else
                            {
                                prvek.Bit_TypZdroje = (TYPVAL)2;
                            }
                            break;
                        case (TYP)33:
                        case (TYP)46:
                        case (TYP)49:
                        case (TYP)53:
                        case (TYP)54:
                        case (TYP)69:
                        case (TYP)72:
                        case (TYP)73:
                        case (TYP)77:
                        case (TYP)78:
                        case (TYP)79:
                        case (TYP)82:
                        case (TYP)86:
                            prvek.Bit_TypZdroje = (TYPVAL)3;
                            break;
                        case (TYP)34:
                        case (TYP)35:
                        case (TYP)36:
                        case (TYP)47:
                        case (TYP)74:
                        case (TYP)75:
                        case (TYP)76:
                        case (TYP)83:
                        case (TYP)85:
                        case (TYP)87:
                            prvek.Bit_TypZdroje = (TYPVAL)1;
                            break;
                        case (TYP)31:
                        case (TYP)48:
                        case (TYP)51:
                        case (TYP)55:
                        case (TYP)61:
                        case (TYP)62:
                        case (TYP)64:
                        case (TYP)66:
                        case (TYP)70:
                            prvek.Bit_TypZdroje = 0;
                            break;
                    }

                    // The element gets a new object whose type and 0-based number come from the
                    // row; a device that supports double counters stores the type as converted by
                    // PrevedTypNaDouble.
                    prvek.AdresaDat.Update(new OBJEKTCISLODATA());
                    if (objekt.OwnerTreeStructure.ConstParam.UmiCitaceDouble)
                    {
                        ((OBJEKTDATA)prvek.AdresaDat.TypCisloObjekt).Typ = PrevedTypNaDouble(radek.TypeMeasurand);
                        prvek.AdresaDat.TypCisloObjekt.Cislo = (byte)(radek.InputMeasurand - 1);
                    }
                    else
                    {
                        ((OBJEKTDATA)prvek.AdresaDat.TypCisloObjekt).Typ = radek.TypeMeasurand;
                        prvek.AdresaDat.TypCisloObjekt.Cislo = (byte)(radek.InputMeasurand - 1);
                    }
                    // An object of type 0 always gets number 0, whatever input the row holds.
                    if (((OBJEKTDATA)prvek.AdresaDat.TypCisloObjekt).Typ == 0)
                    {
                        prvek.AdresaDat.TypCisloObjekt.Cislo = 0;
                    }

                    // Master value addresses go back to 0-based by range: 1–9999, 10001–19999 and
                    // 30001–39999 keep the remainder below 10000 minus one (10005 becomes 4),
                    // 40001–105536 subtract 40001 (40100 becomes 99), and everything else,
                    // including 20000–30000, becomes 65535.
                    if (radek.DeviceType == 0)
                    {
                        if ((radek.Address > 0 && radek.Address < 10000)
                            || (radek.Address > 10000 && radek.Address < 20000)
                            || (radek.Address > 30000 && radek.Address < 40000))
                        {
                            prvek.ModbusAdresa = (ushort)(radek.Address % 10000 - 1);
                        }
                        else if (radek.Address > 40000 && radek.Address < 105537)
                        {
                            prvek.ModbusAdresa = (ushort)(radek.Address - 40001);
                        }
                        else
                        {
                            prvek.ModbusAdresa = 65535;
                        }
                    }
                    else
                    {
                        // Non-master addresses are only shifted to 0-based.
                        prvek.ModbusAdresa = (ushort)(radek.Address - 1);
                    }

                    // Every element has Bit_TypPrvku at least 1 here, so the 1-based query number
                    // is always converted: query 3 becomes index 2 and query 0 becomes 255, the
                    // no-query value that NactiMapu checks for.
                    if (prvek.Bit_TypPrvku >= 1)
                    {
                        if (radek.Query > 0)
                        {
                            prvek.IdParametruVeliciny = (byte)(radek.Query - 1);
                        }
                        else
                        {
                            prvek.IdParametruVeliciny = 255;
                        }
                    }
                    // Scaling is copied by element type: type 2 keeps digit and offset, type 3
                    // only the digit, and type 4 the bit number as a byte.
                    if (prvek.Bit_TypPrvku == 2)
                    {
                        prvek.Digit = (float)radek.Digit;
                        prvek.Ofset = (float)radek.Offset;
                    }
                    if (prvek.Bit_TypPrvku == 3)
                    {
                        prvek.Digit = (float)radek.Digit;
                    }
                    if (prvek.Bit_TypPrvku == 4)
                    {
                        prvek.PoradiBitu = (byte)radek.BitNumber;
                    }

                    // The data type defaults to 255 (none) and takes column 12 only when it is set
                    // and below the number of data type names.
                    prvek.ModbusDatovyTyp = (TYPMODBUS)255;
                    if (!(item[TxtTableModbusAddress[12]] is DBNull) && Convert.ToInt32(item[TxtTableModbusAddress[12]]) < Constants.TxtPoleModbusTyp.Length)
                    {
                        prvek.ModbusDatovyTyp = (TYPMODBUS)Convert.ToInt32(item[TxtTableModbusAddress[12]]);
                    }
                    // Data type 5 with a bit number from 0 to 15 forces a bit element, which is
                    // how bit 0 becomes a bit element.
                    if (prvek.ModbusDatovyTyp == (TYPMODBUS)5 && radek.BitNumber >= 0 && radek.BitNumber <= 15)
                    {
                        prvek.Bit_TypPrvku = 4;
                        prvek.PoradiBitu = (byte)radek.BitNumber;
                    }
                    // The mode bit is set last, so a non-master row always ends with Bit_Mod 1
                    // whatever the branches above set.
                    if (radek.DeviceType != 0)
                    {
                        prvek.Bit_Mod = 1;
                    }
                    Pristroj.MapaHodnot.Add(prvek);

                    // The selection is reset to the saved node before each Add, so every element
                    // is added with the same selection as its starting point.
                    objekt.OwnerTreeStructure.SelectedNode = vybranyUzel;
                    // The tree node is created from the element's type and 0-based input, and
                    // after the detail view refresh the element's address is pointed at the object
                    // that FindObjectTypCislo returns for that type and number.
                    objekt.OwnerTreeNodeStructure.Add(prvek.AdresaDat.Typ, (byte)(radek.InputMeasurand - 1));
                    ParentWindow.DetailView.RefreshView();
                    prvek.AdresaDat.Replace(prvek.AdresaDat.TypCisloObjekt, objekt.OwnerTreeStructure.FindObjectTypCislo(((OBJEKTDATA)prvek.AdresaDat.TypCisloObjekt).Typ, prvek.AdresaDat.TypCisloObjekt.Cislo));
                    // novyUzel is read from the selection after Add, and the fields below are
                    // written onto its Tag.
                    TreeNodeStructure novyUzel = objekt.OwnerTreeStructure.SelectedNode;
                    // An empty mark keeps the new node's own Oznaceni.
                    if (radek.Mark != string.Empty)
                    {
                        ((OBJEKTCISLODATA)novyUzel.Tag).Oznaceni = radek.Mark;
                    }

                    // nastaveno records whether the node's type was handled below; only handled
                    // types take over identity data from the old nodes.
                    bool nastaveno = true;
                    switch (novyUzel.Tag.Typ)
                    {
                        // Analog measurand: the measuring range runs from the offset to 65535 ×
                        // digit + offset, so digit 0.1 and offset −10 give a range of −10 to
                        // 6543.5; the unit id is looked up from the unit text, and the period
                        // comes from the saved node's ZARIZENIDATA.
                        case (TYP)30:
                            ((VELICINADIGITFLOATDATA)novyUzel.Tag).Digit = (float)radek.DigitMeasurand;
                            ((ANALOGDATA)novyUzel.Tag).Offset = (float)radek.OffsetMeasurand;
                            ((ANALOGDATA)novyUzel.Tag).MinMericiRozsah = ((ANALOGDATA)novyUzel.Tag).Offset;
                            ((ANALOGDATA)novyUzel.Tag).MaxMericiRozsah = (float)(65535d * ((VELICINADIGITFLOATDATA)novyUzel.Tag).Digit + ((ANALOGDATA)novyUzel.Tag).Offset);
                            ((ANALOGDATA)novyUzel.Tag).TypJednotky = 0;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Jednotky = radek.UnitMeasurand;
                            ((ANALOGDATA)novyUzel.Tag).TypJednotky = ResourceString.GetIdJednotky(radek.UnitMeasurand);
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Desetiny = radek.DecimalPlaceMeasurand;
                            ((ANALOGDATA)novyUzel.Tag).PeriodaMereniSekund = ((ZARIZENIDATA)vybranyUzel.Tag).NejmensiPeriodaSekund;
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        // These types take only the display flag.
                        case (TYP)31:
                        case (TYP)70:
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        // VypoctiCitacDigit is called after both DigitZakladni and DigitZobrazeni
                        // are set, so it sees the row's digit together with a display digit of 1.
                        case (TYP)32:
                        case (TYP)53:
                            ((CITACDIGITYDATA)novyUzel.Tag).DigitZakladni = radek.DigitMeasurand;
                            ((CITACDIGITYDATA)novyUzel.Tag).DigitZobrazeni = 1d;
                            VypoctiCitacDigit(novyUzel.Tag);
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Jednotky = radek.UnitMeasurand;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Desetiny = radek.DecimalPlaceMeasurand;
                            ((CITACPERIODAMERENIDATA)novyUzel.Tag).PeriodaMereniSekund = ((ZARIZENIDATA)vybranyUzel.Tag).NejmensiPeriodaSekund;
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        case (TYP)33:
                        case (TYP)45:
                        case (TYP)46:
                        case (TYP)49:
                        case (TYP)54:
                            ((CITACDIGITYDATA)novyUzel.Tag).DigitZakladni = radek.DigitMeasurand;
                            ((CITACDIGITYDATA)novyUzel.Tag).DigitZobrazeni = 1d;
                            VypoctiCitacDigit(novyUzel.Tag);
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Jednotky = radek.UnitMeasurand;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Desetiny = radek.DecimalPlaceMeasurand;
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        // These types store the row's digit directly as a double.
                        case (TYP)77:
                        case (TYP)78:
                            ((VELICINADIGITDOUBLEDATA)novyUzel.Tag).Digit = radek.DigitMeasurand;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Jednotky = radek.UnitMeasurand;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Desetiny = radek.DecimalPlaceMeasurand;
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        // These types always store a digit of 1 and ignore the row's digit.
                        case (TYP)68:
                        case (TYP)69:
                        case (TYP)72:
                        case (TYP)73:
                        case (TYP)79:
                            ((VELICINADIGITDOUBLEDATA)novyUzel.Tag).Digit = 1d;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Jednotky = radek.UnitMeasurand;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Desetiny = radek.DecimalPlaceMeasurand;
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        // The flow type also copies the device's smallest period into
                        // PeriodaMereniSekund; type 35 and 87 below do the same digit steps
                        // without the period.
                        case (TYP)34:
                            ((VELICINADIGITYFLOATDATA)novyUzel.Tag).DigitZakladni = (float)radek.DigitMeasurand;
                            ((VELICINADIGITYFLOATDATA)novyUzel.Tag).DigitZobrazeni = 1f;
                            VypoctiCitacDigit(novyUzel.Tag);
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Jednotky = radek.UnitMeasurand;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Desetiny = radek.DecimalPlaceMeasurand;
                            ((PRUTOKDATA)novyUzel.Tag).PeriodaMereniSekund = ((ZARIZENIDATA)vybranyUzel.Tag).NejmensiPeriodaSekund;
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        case (TYP)35:
                        case (TYP)87:
                            ((VELICINADIGITYFLOATDATA)novyUzel.Tag).DigitZakladni = (float)radek.DigitMeasurand;
                            ((VELICINADIGITYFLOATDATA)novyUzel.Tag).DigitZobrazeni = 1f;
                            VypoctiCitacDigit(novyUzel.Tag);
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Jednotky = radek.UnitMeasurand;
                            ((VELICINAJEDNDESETINYDATA)novyUzel.Tag).Desetiny = radek.DecimalPlaceMeasurand;
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        // Decimal-only types take the decimals and the display flag.
                        case (TYP)36:
                        case (TYP)47:
                        case (TYP)74:
                        case (TYP)75:
                        case (TYP)76:
                            ((VELICINADESETINYDATA)novyUzel.Tag).Desetiny = radek.DecimalPlaceMeasurand;
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        // These types take only the display flag.
                        case (TYP)59:
                        case (TYP)65:
                            ((VELICINADATA)novyUzel.Tag).Bit_Zobrazovat = true;
                            break;
                        // Any other type keeps the defaults from Add and takes nothing over from
                        // the old nodes.
                        default:
                            nastaveno = false;
                            break;
                    }

                    if (nastaveno)
                    {
                        foreach (TreeNodeStructure puvodni in puvodniUzly)
                        {
                            // The first old node with the same base type and the same Vstup passes
                            // its database id, number and BitControl to the new node, so a saved
                            // quantity keeps its identity across the rebuild.
                            if (PrevedNaZakladniTypZnacky(puvodni.Tag.Typ, true, true) == PrevedNaZakladniTypZnacky(novyUzel.Tag.Typ, true, true)
                                && ((VELICINADATA)puvodni.Tag).Vstup == ((VELICINADATA)novyUzel.Tag).Vstup)
                            {
                                ((VELICINADATA)novyUzel.Tag).IDVDatabazi = ((VELICINADATA)puvodni.Tag).IDVDatabazi;
                                ((OBJEKTCISLODATA)novyUzel.Tag).Cislo = ((OBJEKTCISLODATA)puvodni.Tag).Cislo;
                                ((VELICINADATA)novyUzel.Tag).BitControl = ((VELICINADATA)puvodni.Tag).BitControl;
                                break;
                            }
                        }
                    }
                }
            }

            // Hands the saved node's Tag to the detail view after all nodes have been rebuilt.
            ParentWindow.DetailView.iwl(vybranyUzel.Tag);
            // Setting DialogResult to true tells a ShowDialog caller that the device was saved.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Načte tabulky ze souboru a rozdělí je do bloků
        /// </summary>
        private void ReloadButton_Click(object sender, RoutedEventArgs e)
        {
            // Loads a table through the parent's file helper; on failure the grids and tables stay
            // unchanged.
            ConfigTables.TableResult vysledek = ParentWindow.LoadTableFromFile(ResourceLookup.GetString(1752804763));
            if (vysledek.Success)
            {
                // Existing rows are dropped before import, so a load replaces both blocks instead
                // of adding to them.
                for (int i = 0; i < TableAddress.Length; i++)
                {
                    TableAddress[i].Rows.Clear();
                }

                DataView view = new DataView(vysledek.Table);
                foreach (DataRow item in view.Table.Rows)
                {
                    TemplateModbusPristroj tmp = new TemplateModbusPristroj(item);
                    // Loaded rows are routed by IdGroup as in ObnovDataDleBloku; rows with any
                    // other group are dropped.
                    switch (tmp.IdGroup)
                    {
                        case 0:
                            TableAddress[0].ImportRow(item);
                            break;
                        case 1:
                            TableAddress[1].ImportRow(item);
                            break;
                    }
                }

                // Rebinding gives each grid a fresh view over its reloaded table, and direct row
                // entry by the user is switched off.
                for (int i = 0; i < DataGrids.Length; i++)
                {
                    DataGrids[i].ItemsSource = new DataView(TableAddress[i]);
                    DataGrids[i].CanUserAddRows = false;
                }

                // The handler is detached so setting the type from the loaded rows does not prompt
                // and clear the tables just loaded.
                deviceTypeComboBox.SelectionChanged -= ComboBoxDeviceTypeChanged;
                ZjistiDeviceType();
                deviceTypeComboBox.SelectionChanged += ComboBoxDeviceTypeChanged;
                // Shows the message that the load result carries.
                ParentWindow.ShowStatusMessage(vysledek.Message);
            }
        }

        /// <summary>
        /// Spojí tabulky všech bloků a uloží je do souboru
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Merging into an empty DataTable adds the block tables' columns to it, so the
            // exported table holds both blocks' rows in one schema, input rows first.
            DataTable tabulka = new DataTable();
            for (int i = 0; i < TableAddress.Length; i++)
            {
                tabulka.Merge(TableAddress[i]);
            }
            // Saves through the parent's file helper with the same resource key as the reload, and
            // a default name that ends with the current timestamp.
            ParentWindow.SaveTableToFile(ResourceLookup.GetString(1752804763), tabulka, ResourceLookup.GetString(1752804797) + ParentWindow.FormatTimestamp(DateTime.Now));
        }
    }
}
