/*
 * Edits a device's value map and query map as two WPF data grids and writes the result back to the
 * same device object and to its tree nodes. The constructor reads the device into one combined
 * table (FillSourceTable) and then splits its rows by the group column into tables[0] for map
 * elements and tables[1] for queries (DistributeRows). Each table is shown in the grid with the
 * same index, and the selected tab index picks which table the add and remove buttons act on.
 * SaveButton_Click reads both grids back. It turns the 1-based display addresses, with their 10000
 * blocks, into 0-based stored addresses and function codes, rebuilds MapaHodnot and MapaDotazu,
 * and recreates the child tree nodes. Database ids from the old nodes are carried onto the new
 * ones. The Modbus/DLMS combo handler is attached only after start-up and is detached around every
 * programmatic change, so that only a user change asks whether to clear the grids.
 */
using CommonCore;
using Compass._Mapy;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.Constants;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;


namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ModbusMappingEditor.xaml
    /// </summary>
    public sealed partial class ModbusMappingEditor : Window
    {
        // Nazvy sloupcu tabulky
        private static readonly string ColGroup = TextLookup.jj(-103275940);
        /// <summary>
        /// Each column name is resolved once when the type is initialised. The same names are used
        /// in CreateSourceTable, in InitializeColumnsAndCombos and to index rows in
        /// SaveButton_Click, so a new column has to be added in both schema builders.
        /// </summary>
        private static readonly string ColName = TextLookup.jj(-103267344);
        private static readonly string ColType = TextLookup.jj(-103271173);
        private static readonly string ColInput = TextLookup.jj(-103268938);
        private static readonly string ColMark = TextLookup.jj(-103267787);
        private static readonly string ColDigitMeasurand = TextLookup.jj(-103268963);
        private static readonly string ColOffsetMeasurand = TextLookup.jj(-103268896);
        private static readonly string ColUnit = TextLookup.jj(-103268874);
        private static readonly string ColDecimals = TextLookup.jj(-103268902);
        private static readonly string ColFunctionCode = TextLookup.jj(-103269082);
        private static readonly string ColAddress = TextLookup.jj(-103276702);
        private static readonly string ColBitNumber = TextLookup.jj(-103269581);
        private static readonly string ColModbusType = TextLookup.jj(-103269629);
        private static readonly string ColDigit = TextLookup.jj(-103269604);
        private static readonly string ColOffset = TextLookup.jj(-103269508);
        private static readonly string ColQuery = TextLookup.jj(-103269109);
        private static readonly string ColAddressQuery = TextLookup.jj(-103269113);
        private static readonly string ColCount = TextLookup.jj(-103269016);
        private static readonly string ColMode = TextLookup.jj(-103270236);

        // Datove typy sloupcu
        private static readonly string TypeInt = TextLookup.jj(-103275606);
        /// <summary>
        /// These are the type arguments passed to mainWindow.AddTypedColumn. What they map to is
        /// decided by that method.
        /// </summary>
        private static readonly string TypeText = TextLookup.jj(-103275585);
        private static readonly string TypeFloat = TextLookup.jj(-103269528);

        /// <summary>
        /// This is the owner window. It sets up the dialog, creates the typed columns, updates the
        /// button states, and runs import, export and the confirm dialogs.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// This holds the object passed in by the caller. It is a reference type (it is cast with
        /// 'as' further down), so Save changes the caller's device directly. Cancel leaves it
        /// untouched.
        /// </summary>
        private PRISTROJMODBUSDATA deviceData;
        /// <summary>
        /// This is the combined table holding both groups. CreateSourceTable adds columns to this
        /// same instance and returns it, and it is only used to feed DistributeRows.
        /// </summary>
        private DataTable sourceTable = new DataTable();
        /// <summary>
        /// Index 0 holds group 0, the map elements, and index 1 holds group 1, the queries. The
        /// index matches the ColGroup value and the tab index returned by GetSelectedTableIndex.
        /// </summary>
        private DataGrid[] grids = new DataGrid[2];
        private DataTable[] tables = new DataTable[2];
        private Button[] addButtons = new Button[2];
        private Button[] removeButtons = new Button[2];
        /// <summary>
        /// This is only used when the user declines the clear dialog, to put the combo back to the
        /// mode of the existing rows.
        /// </summary>
        private int selectedMode;
        /// <summary>
        /// This holds the last row built by CreateNewRow. The row is also returned and added by the
        /// caller.
        /// </summary>
        private DataRow newRow;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="data"></param>
        public ModbusMappingEditor(MainWindow owner, ref PRISTROJMODBUSDATA data)
        {
            // This must run first because the named grids, buttons and columns are null until
            // then.
            InitializeComponent();

            mainWindow = owner;

            // This hands the window to the owner for its dialog setup before any grid work starts.
            mainWindow.ConfigureDialogWindow(this);

            // The grid order must match the group ids 0 and 1 and the tab order, because all three
            // are used as the same index.
            grids[0] = this.Group0Grid;
            grids[1] = this.Group1Grid;
            tables[0] = new DataTable();
            tables[1] = new DataTable();

            addButtons[0] = this.AddButtonGroup0;
            addButtons[1] = this.AddButtonGroup1;
            removeButtons[0] = this.RemoveButtonGroup0;
            removeButtons[1] = this.RemoveButtonGroup1;

            // Only the reference is stored here. Nothing in deviceData changes until
            // SaveButton_Click runs.
            deviceData = data;

            /* Naplnit dttble prvky prevzane ze vstupni struktury */
            
            FillSourceTable(deviceData);

            /* Nastavit v danych datagridech vsechny prvky podle toho do kteryho gridu prvek patri */
            
            DistributeRows();
            
            /* Dotahnout itemsource do prislusneho datagridu */
            
            DeviceTypeCombo.SelectedIndex = 0;

            // The combo items are added inside DistributeRows, so this index is valid. The mode is
            // then taken from the rows of grid 0.
            UpdateDefinitionCombo();

            // The handler is attached only after the initial SelectedIndex changes, so start-up
            // never shows the clear-grid confirmation.
            DeviceTypeCombo.SelectionChanged += new SelectionChangedEventHandler(DefinitionCombo_SelectionChanged);

            // This sets the initial enabled state of the add and remove buttons for the current
            // tab.
            mainWindow.UpdateGridButtons(grids, GetSelectedTableIndex(), addButtons, removeButtons);
        }

        /// <summary>
        /// Click na button ulozit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            /* V nove strukture dat MapaHodnot definovat vsechny polozky nove tak, aby reflektovaly aktualni nastaveni */
            
            this.deviceData.MapaHodnot = new List<PRVEKMAPY>();
            // The query count is rebuilt from scratch. This first pass counts group-1 rows whose
            // AddressQuery is above 0. The second pass writes MapaDotazu under the same condition,
            // so the count equals the number of slots written, taken in grid row order.
            this.deviceData.PocetDotazu = 0;

            // Pro jednotlive grdidy 
            for (int i = 0; i < grids.Length; i++)
            {
                // Pro vsechny radky v gridu
                foreach (DataRow radek in ((DataView)grids[i].ItemsSource).Table.Rows)
                {
                    // Vzit radek
                    TemplateModbusPristroj xRad = new TemplateModbusPristroj(radek);

                    // Pokud je to dotaz
                    if (xRad.IdGroup == 1)
                    {
                        // Pokud ma radek dotaz, navysit pocet dotazu
                        if (xRad.AddressQuery > 0)
                            this.deviceData.PocetDotazu += 1;
                    }// Konec podminky: Pokud je to dotaz
                }// Konec for each: Pro vsechny radky v gridu
            }// Konec for: Pro jednotlive grdidy

            // Poradi dotazu v mape dotazu
            int xIndexDotazu = 0;

            // Pro jednotlive grdidy 
            for (int i = 0; i < grids.Length; i++)
            {
                // Pro vsechny radky v gridu
                foreach (DataRow radek in ((DataView)grids[i].ItemsSource).Table.Rows)
                {
                    // Vzit radek
                    TemplateModbusPristroj xRad = new TemplateModbusPristroj(radek);

                    // Pokud je to dotaz
                    if (xRad.IdGroup == 1)
                    {
                        // Pokud je to dotaz
                        if (xRad.AddressQuery > 0)
                        {
                            // Pokud je to MODBUS
                            if (xRad.DeviceType == 0)
                            {
                                // For Modbus, the ten-thousands digit of the display address picks
                                // the function code. For example, 5 gives 0 and code 1, 10001
                                // gives 1 and code 2, 30005 gives 3 and code 4, and 40010 gives 4,
                                // which falls to the default code 3.
                                int xPar = xRad.AddressQuery / 10000;

                                // This is the reverse of the switch in FillSourceTable, which adds
                                // 1, 10001, 30001 or 40001 by code, so a stored query survives a
                                // load and save unchanged.
                                switch (xPar)
                                {
                                    case 0:
                                        this.deviceData.MapaDotazu[xIndexDotazu].KodFunkce = 1;
                                        break;
                                    case 1:
                                        this.deviceData.MapaDotazu[xIndexDotazu].KodFunkce = 2;
                                        break;
                                    case 3:
                                        this.deviceData.MapaDotazu[xIndexDotazu].KodFunkce = 4;
                                        break;
                                    default:
                                        // Every block other than 0, 1 and 3 is treated as the
                                        // holding-register range.
                                        this.deviceData.MapaDotazu[xIndexDotazu].KodFunkce = 3; // Default na parametr
                                        break;
                                }// Konec switch: Podle poradi

                                // Pokud je to kod funkce 3
                                if (deviceData.MapaDotazu[xIndexDotazu].KodFunkce == 3)
                                {
                                    // Odebrat 40001
                                    this.deviceData.MapaDotazu[xIndexDotazu].Adresa = (ushort)(xRad.AddressQuery - 40001);
                                }

                                else
                                {
                                    // Codes 1, 2 and 4 keep only the offset within the block,
                                    // converted to 0-based. For example, 30005 % 10000 - 1 = 4 and
                                    // 10001 % 10000 - 1 = 0. For code 3, 40010 - 40001 = 9 above.
                                    this.deviceData.MapaDotazu[xIndexDotazu].Adresa = (ushort)((xRad.AddressQuery % 10000) - 1);
                                }

                            }// Konec podminky: Pokud je to MODBUS

                            else// Pokud to neni MODBUS jde o DLMS
                            {
                                // DLMS queries take the function code typed into the grid as it
                                // is. Only the address is shifted from 1-based to 0-based.
                                this.deviceData.MapaDotazu[xIndexDotazu].KodFunkce = (byte)xRad.FunctionCode;
                                this.deviceData.MapaDotazu[xIndexDotazu].Adresa = (ushort)(xRad.AddressQuery - 1);

                            }// Konec else: Pokud to neni MODBUS jde o DLMS

                            // An empty Count cell leaves the previous Pocet value in that
                            // MapaDotazu slot.
                            if (radek[ColCount] != DBNull.Value)
                                this.deviceData.MapaDotazu[xIndexDotazu].Pocet = (ushort)Convert.ToInt32(radek[ColCount]);

                            // The index advances only for rows written, so query n in the grid
                            // becomes slot n-1. Element rows refer to that slot through Query - 1.
                            xIndexDotazu++;
                        }// Konec podminky: Pokud je to dotaz

                    }// Konec podminky: Pokud je to dotaz

                }// Konec for each: Pro vsechny radky v gridu
            }// Konec for: Pro jednotlive grdidy

            /* Odebrat moznosti v treeview */
            
            List<TreeNodeStructure> xUlozTreeNodes = new List<TreeNodeStructure>();

            // The current child nodes are copied before they are removed. The block at 620 needs
            // their IDVDatabazi, Cislo and BitControl to restore them onto the recreated nodes.
            foreach (TreeNodeStructure xNode in deviceData.OwnerTreeNodeStructure.Nodes)
            {
                xUlozTreeNodes.Add(xNode);
            }

            // Nodes are removed from the last one back to the first, through the tree with each
            // node's Tag. The loop ends only when Remove has taken every child out of Nodes.
            while(deviceData.OwnerTreeNodeStructure.Nodes.Count > 0)
                deviceData.OwnerTreeStructure.Remove(deviceData.OwnerTreeNodeStructure.Nodes[deviceData.OwnerTreeNodeStructure.Nodes.Count - 1].Tag);
            
            // The device node is remembered because each Add below moves the selection. It is
            // restored before every Add and used at the end for RefreshForObject.
            TreeNodeStructure xNodeSel = deviceData.OwnerTreeStructure.SelectedNode;

            // Pro jednotlive grdidy 
            for (int i = 0; i < grids.Length; i++)
            {
                // Pro vsechny radky v gridu
                foreach (DataRow radek in ((DataView)grids[i].ItemsSource).Table.Rows)
                {
                    // Vzit radek
                    TemplateModbusPristroj xRad = new TemplateModbusPristroj(radek);

                    // Pokud je to nastaveni
                    if (xRad.IdGroup == 0)
                    {
                        // Inicializace prvku mapy
                        PRVEKMAPY xNovyPrvek = new PRVEKMAPY(deviceData);
                        
                        // DLMS rows start as element type 1 with mode 0. The steps below can still
                        // raise the type, and mode is set to 1 at 466.
                        if (xRad.DeviceType != 0)
                        {
                            xNovyPrvek.Bit_TypPrvku = 1;
                            xNovyPrvek.Bit_Mod = 0;
                        }
                        
                        // Pokud nema digit a offset
                        if (xRad.DigitOffsetIsNull == true)
                        {
                            // A row without digit and offset gets element type 1, which writes no
                            // Digit, Ofset or bit number at 434-447. Rows with them go through the
                            // switch below.
                            xNovyPrvek.Bit_TypPrvku = 1;
                            xNovyPrvek.Bit_Mod = 0;
                        }

                        // inak
                        else
                        {
                            // Podle typu veliciny
                            switch (xRad.TypeMeasurand)
                            {
                                case TYP.STAV_CTEC_VSTUPTEPLOTA1_UINT32:
                                case TYP.STAV_MTA_VSTUPTEPLOTA1_UINT32:
                                case TYP.STAV_CTEC_VSTUPTEPLOTA2_UINT32:
                                case TYP.ELEREGULSRV_PROUD_1:
                                case TYP.ELEREGULSRV_OBECNA_TEPLOTA_3:
                                case TYP.TLAK:
                                case TYP.ELEREGULSRV_PROUD_ZTRATA:
                                case TYP.ELEREGULSRV_ZEMNI_TEPLOTA:
                                case TYP.ELEREGULSRV_VYSTUP:
                                case TYP.ENERGIE:
                                case TYP.TELESO:
                                case TYP.MTAANALOGY_TLAK_1:
                                case TYP.MTAANALOGY_TLAK_2:

                                    if (xRad.DigitOffsetIsNull == true)
                                    {
                                        xNovyPrvek.Bit_TypPrvku = 3;
                                        xNovyPrvek.Bit_Mod = 0;
                                    }
                                    else
                                    {
                                        xNovyPrvek.Bit_TypPrvku = 2;
                                        xNovyPrvek.Bit_Mod = 0;                                         
                                    }

                                    break;
                                default:
                                    // Any quantity type not listed above, when it has digit and
                                    // offset, gets element type 2, so Digit and Ofset are stored.
                                    xNovyPrvek.Bit_TypPrvku = 2;
                                    xNovyPrvek.Bit_Mod = 0;
                                    break;
                            }// Konec switch: Podle typu veliciny
                        }

                        // Podle typu veliciny
                        switch (xRad.TypeMeasurand)
                        {
                            case TYP.FORMA_PAR_FORM_PAR_BEZ:
                            case TYP.DIGITAL_VELICINA:
                            case TYP.DIGITAL_OVLADACI_PRVEK:
                            case TYP.ELEREGULSRV_VLASTNI_CAS__DO_DATUM_HODINY:
                            case TYP.DIGITAL_KONFIG:
                            case TYP.MTAANALOGY_KONFIG:
                            case TYP.STAV_MTA_VSTUPTLAK1_NASOBEK_UINT16:

                                // For these bit-carrying quantities a bit number from 1 to 15
                                // makes the element type 4, stored in PoradiBitu at 447. Bit 0 or
                                // an empty bit leaves the type chosen above.
                                if (xRad.BitNumber > 0 && xRad.BitNumber <= 15)
                                {
                                    xNovyPrvek.Bit_TypPrvku = 4;
                                    xNovyPrvek.Bit_Mod = 0;
                                }

                                break;                                
                        }
                        
                        // Podle typu veliciny
                        switch (xRad.TypeMeasurand)
                        {
                            case TYP.ANALOG_VSTUP_4_20_mA:
                            case TYP.STAV_MTA_MERENI_STAV:
                            case TYP.STAV_CTEC_MERENI_STAV:
                            case TYP.ELEREGULSRV_STAV:
                            case TYP.MTAANALOGY_VSTUP_M_BUS:
                            case TYP.MTAANALOGY_VSTUP_M_BUS_2:
                                // These switches pick the source value width by quantity type.
                                // Types not listed keep whatever Bit_TypZdroje the PRVEKMAPY
                                // constructor set.
                                xNovyPrvek.Bit_TypZdroje = TYPVAL.INT16;
                                break;
                            case TYP.TLAK:
                            case TYP.ELEREGULSRV_VYSTUP:
                            case TYP.DIGITAL_KONFIG_1:
                            case TYP.ELEREGULSRV_VLASTNI_CAS_TOPENI:
                                xNovyPrvek.Bit_TypZdroje = TYPVAL.INT32;
                                break;
                            case TYP.STAV_CTEC_VSTUPTEPLOTA1_UINT32:
                            case TYP.STAV_CTEC_VSTUPTEPLOTA2_UINT32:
                            case TYP.TELESO_STAV:
                            case TYP.MTAANALOGY_TLAK_1:
                                // For these counter types the width depends on whether the
                                // device's constant parameters allow double counters. In that case
                                // they become DOUBLE, otherwise INT32.
                                if (deviceData.OwnerTreeStructure.ConstParam.UmiCitaceDouble)
                                    xNovyPrvek.Bit_TypZdroje = TYPVAL.DOUBLE;
                                else
                                    xNovyPrvek.Bit_TypZdroje = TYPVAL.INT32;
                                break;
                            case TYP.STAV_MTA_VSTUPTEPLOTA1_UINT32:
                            case TYP.ELEREGULSRV_PROUD_1:
                            case TYP.ELEREGULSRV_OBECNA_TEPLOTA_3:
                            case TYP.ELEREGULSRV_PROUD_ZTRATA:
                            case TYP.ELEREGULSRV_ZEMNI_TEPLOTA:
                            case TYP.ELEREGULSRV_PROUD_2:
                            case TYP.ELEREGULSRV_REGULOVANA_TEPLOTA:
                            case TYP.ELEREGULSRV_TLAK_ZTRATA:
                            case TYP.ENERGIE:
                            case TYP.TELESO:
                            case TYP.ELEREGULSRV_OBECNA_TEPLOTA_1:
                            case TYP.MTAANALOGY_TLAK_2:
                            case TYP.ELEREGULSRV_CHLADICKAPALINY:
                                xNovyPrvek.Bit_TypZdroje = TYPVAL.DOUBLE;
                                break;
                            case TYP.DIGITAL_S0_VSTUP_1_TEPLOTA_A_PRUTOK:
                            case TYP.TEPLOTA_S0_VSTUP_2:
                            case TYP.FORMA_PAR_NASTAVENI_PERIOD:
                            case TYP.DIGITAL_S0_VSTUP_1:
                            case TYP.TEPLOTA_S0_VSTUP_1:
                            case TYP.ELEREGULSRV_OBECNA_TEPLOTA_2:
                            case TYP.ANALOG_VYSTUP_4_20_mA:
                            case TYP.DIGITAL_TEPLOTA_ZTRATA:
                            case TYP.MTAANALOGY_OBECNA_TEPLOTA:
                            case TYP.TEPLOTA_ZOBAZ:
                                xNovyPrvek.Bit_TypZdroje = TYPVAL.INT16;
                                break;
                            case TYP.FORMA_PAR_FORM_PAR_BEZ:
                            case TYP.DIGITAL_S0_VSTUP_2:
                            case TYP.DIGITAL_VELICINA:
                            case TYP.DIGITAL_OVLADACI_PRVEK:
                            case TYP.ELEREGULSRV_VLASTNI_CAS__DO_DATUM_HODINY:
                            case TYP.DIGITAL_KONFIG:
                            case TYP.DIGITAL_S0_STAV_VSTUP_1:
                            case TYP.MTAANALOGY_KONFIG:
                            case TYP.STAV_MTA_VSTUPTLAK1_NASOBEK_UINT16:
                                xNovyPrvek.Bit_TypZdroje = TYPVAL.UINT16;
                                break;
                        }

                        // AdresaDat gets a fresh OBJEKTCISLODATA before its TypCisloObjekt type
                        // and number are filled in below.
                        xNovyPrvek.AdresaDat.Update(new OBJEKTCISLODATA());

                        // vstupni data
                        if (deviceData.OwnerTreeStructure.ConstParam.UmiCitaceDouble)
                        {
                            // When double counters are supported, the quantity type is converted
                            // by PrevedTypNaDouble. In both branches the 1-based grid input
                            // becomes the 0-based object number, so input 1 is stored as 0.
                            xNovyPrvek.AdresaDat.TypCisloObjekt.Typ = PrevedTypNaDouble(xRad.TypeMeasurand);
                            xNovyPrvek.AdresaDat.TypCisloObjekt.Cislo = (byte)(xRad.InputMeasurand - 1);
                        }
                        else
                        {
                            xNovyPrvek.AdresaDat.TypCisloObjekt.Typ = xRad.TypeMeasurand;
                            xNovyPrvek.AdresaDat.TypCisloObjekt.Cislo = (byte)(xRad.InputMeasurand - 1);
                        }

                        // A zero type always stores object number 0, whatever the input column
                        // held.
                        if(xNovyPrvek.AdresaDat.TypCisloObjekt.Typ == 0)
                        {
                            xNovyPrvek.AdresaDat.TypCisloObjekt.Cislo = 0;
                        }

                        /* ADRESA PRVKU V PAMETI A DATOVY TYP */

                        // Pokud je to MODBUS
                        
                        if (xRad.DeviceType == 0)
                        {
                            /* ADRESA DO PAMETI HODNOT = xCislo itemu z gridumodbus - 40001 */

                            if ((xRad.Address  > 0 && xRad.Address < 10000) || (xRad.Address  > 10000 && xRad.Address < 20000)
                                 || (xRad.Address > 30000 && xRad.Address  < 40000))
                            {
                                // Coil, discrete-input and input-register addresses keep their
                                // offset within the block, made 0-based. For example, 5 gives 4,
                                // 10001 gives 0 and 30005 gives 4. Exact block edges such as
                                // 10000, 30000 and the 20000 range are not in these ranges.
                                xNovyPrvek.ModbusAdresa = (ushort)((xRad.Address  % 10000) - 1);
                            }
                            else
                            {
                                // Holding addresses are shifted by 40001, so 40001 gives 0 and
                                // 40010 gives 9, up to 40001 + 65535. Anything else, including 0
                                // and the block edges, stores ushort.MaxValue, which
                                // FillSourceTable shows as an empty address cell.
                                if (xRad.Address > 40000 && xRad.Address - 40001 <= ushort.MaxValue)
                                {
                                    xNovyPrvek.ModbusAdresa = (ushort)(xRad.Address - 40001);
                                }
                                else
                                {
                                    xNovyPrvek.ModbusAdresa = ushort.MaxValue;
                                }
                            }

                            
                        } //Konec podminky MODBUS

                        else //Pokud to neni MODBUS jde o DLMS
                        {
                            // DLMS element addresses are only shifted from 1-based to 0-based.
                            xNovyPrvek.ModbusAdresa = (ushort)(xRad.Address - 1);
                        }

                        // Je-li definovane cteni, poslat id dotazu
                        if (xNovyPrvek.Bit_TypPrvku >= 1)
                        {
                            // Every branch above leaves the element type at 1 or higher, so the
                            // query id is set here. Query n in the grid is stored as slot n-1, and
                            // 0 or an empty query stores 255, which FillSourceTable reads as
                            // having no query.
                            if (xRad.Query > 0)
                                xNovyPrvek.IdParametruVeliciny = (byte)(xRad.Query - 1);
                            else
                                xNovyPrvek.IdParametruVeliciny = 255;
                        }

                        // Type 2 stores both scale and offset. Type 3 stores only the scale, and
                        // type 4 stores only the bit position. Type 1 stores none of them.
                        if (xNovyPrvek.Bit_TypPrvku == 2)
                        {
                            xNovyPrvek.Digit = (float)xRad.Digit;
                            xNovyPrvek.Ofset = (float)xRad.Offset;
                        }

                        if (xNovyPrvek.Bit_TypPrvku == 3)
                        {
                            xNovyPrvek.Digit = (float)xRad.Digit;
                        }

                        if (xNovyPrvek.Bit_TypPrvku == 4)
                        {
                            xNovyPrvek.PoradiBitu = (byte)xRad.BitNumber;
                        }

                        // The data type is reset first, so any cell outside the combo's range ends
                        // up UNKNOWN.
                        xNovyPrvek.ModbusDatovyTyp = TYPMODBUS.UNKNOWN;

                        // ColModbusType becomes the Modbus data type only while it indexes into
                        // TxtPoleModbusTyp, the array that also fills the type combo. Other values
                        // leave UNKNOWN, which FillSourceTable at 1182 shows as an empty cell.
                        if (!(radek[ColModbusType] is DBNull) && Convert.ToInt32(radek[ColModbusType]) < TxtPoleModbusTyp.Length)
                        {
                            xNovyPrvek.ModbusDatovyTyp = (TYPMODBUS)Convert.ToInt32(radek[ColModbusType]);
                        }

                        // The BITS_1_OF_10 data type forces element type 4 for bits 0 to 15.
                        // Unlike the rule at 298, this includes bit 0.
                        if (xNovyPrvek.ModbusDatovyTyp == TYPMODBUS.BITS_1_OF_10 && xRad.BitNumber >= 0 && xRad.BitNumber <= 15)
                        {
                            xNovyPrvek.Bit_TypPrvku = 4;
                            xNovyPrvek.PoradiBitu = (byte)xRad.BitNumber;
                        }

                        // Mode 1 marks a DLMS element. FillSourceTable decides Modbus or DLMS for
                        // the whole device from the mode of the first element only.
                        if (xRad.DeviceType != 0)
                            xNovyPrvek.Bit_Mod = 1;

                        // Pridat novy prvek mapy
                        deviceData.MapaHodnot.Add(xNovyPrvek);

                        // The device node is selected again before each Add, because Add and the
                        // lookup at 479 work from the current selection.
                        deviceData.OwnerTreeStructure.SelectedNode = xNodeSel;
                        // The new child node is created from the element's type and the 0-based
                        // input number.
                        deviceData.OwnerTreeNodeStructure.Add(xNovyPrvek.AdresaDat.Typ, (byte)(xRad.InputMeasurand - 1));

                        // The detail view is refreshed before the object lookup that follows.
                        mainWindow.MainDetail.RefreshView();

                        // The placeholder address object is replaced with the quantity object that
                        // the tree holds for this type and number. This links the map element to
                        // the node just created.
                        xNovyPrvek.AdresaDat.Replace(xNovyPrvek.AdresaDat.TypCisloObjekt, deviceData.OwnerTreeStructure.FindObjectTypCislo(xNovyPrvek.AdresaDat.TypCisloObjekt.Typ, xNovyPrvek.AdresaDat.TypCisloObjekt.Cislo));
                        
                        // The code takes the selected node here to be the node that Add just
                        // created, and fills its Tag from the row.
                        var xTreeVstup = deviceData.OwnerTreeStructure.SelectedNode;

                        // An empty mark keeps the default label of the new node.
                        if (xRad.Mark != string.Empty)
                            (xTreeVstup.Tag as VELICINADATA).Oznaceni = xRad.Mark;

                        // This stays true only for the quantity types handled in the switch. Only
                        // those take over the database id of an old node at 620.
                        bool xPridelit = true;

                        switch (xTreeVstup.Tag.Typ)
                        {
                            // For analog inputs the measuring range follows from scale and offset:
                            // min = Offset and max = 65535 * Digit + Offset. For example, Digit
                            // 0.01 and Offset -20 give min -20 and max 635.35.
                            case TYP.ANALOG_VSTUP_4_20_mA:
                                (xTreeVstup.Tag as ANALOGDATA).Digit = (float)xRad.DigitMeasurand;
                                (xTreeVstup.Tag as ANALOGDATA).Offset = (float)xRad.OffsetMeasurand;

                                (xTreeVstup.Tag as ANALOGDATA).MinMericiRozsah = (xTreeVstup.Tag as ANALOGDATA).Offset;
                                (xTreeVstup.Tag as ANALOGDATA).MaxMericiRozsah = Convert.ToSingle(ushort.MaxValue * (double)(xTreeVstup.Tag as ANALOGDATA).Digit + (xTreeVstup.Tag as ANALOGDATA).Offset);

                                (xTreeVstup.Tag as ANALOGDATA).TypJednotky = UNIT.CELSIUS;

                                (xTreeVstup.Tag as ANALOGDATA).Jednotky = xRad.UnitMeasurand;
                                (xTreeVstup.Tag as ANALOGDATA).TypJednotky = ResourceString.GetIdJednotky(xRad.UnitMeasurand);

                                (xTreeVstup.Tag as ANALOGDATA).Desetiny = xRad.DecimalPlaceMeasurand;

                                (xTreeVstup.Tag as ANALOGDATA).PeriodaMereniSekund = (xNodeSel.Tag as PRISTROJMODBUSDATA).NejmensiPeriodaSekund;

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                // The measuring period is copied from the device's smallest
                                // period.
                                break;
                            case TYP.FORMA_PAR_FORM_PAR_BEZ:
                            case TYP.STAV_MTA_VSTUPTLAK1_NASOBEK_UINT16:
                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;
                                break;
                            // For these counters the base digit comes from the measurand digit and
                            // the display digit is set to 1. VypoctiCitacDigit then runs on the
                            // tag before units, decimals and period are set.
                            case TYP.STAV_CTEC_VSTUPTEPLOTA1_UINT32: 
                            case TYP.ELEREGULSRV_PROUD_ZTRATA:

                                (xTreeVstup.Tag as CITACDIGITYDATA).DigitZakladni = xRad.DigitMeasurand; 
                                (xTreeVstup.Tag as CITACDIGITYDATA).DigitZobrazeni = 1d;

                                VypoctiCitacDigit(xTreeVstup.Tag);
                                
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Jednotky = xRad.UnitMeasurand;
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Desetiny = xRad.DecimalPlaceMeasurand;
                                (xTreeVstup.Tag as CITACPERIODAMERENIDATA).PeriodaMereniSekund = (xNodeSel.Tag as PRISTROJMODBUSDATA).NejmensiPeriodaSekund;

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                break;

                            // This is the same as the case above, except that no measuring period
                            // is copied.
                            case TYP.STAV_MTA_VSTUPTEPLOTA1_UINT32:
                            case TYP.STAV_CTEC_VSTUPTEPLOTA2_UINT32:
                            case TYP.ELEREGULSRV_PROUD_1:
                            case TYP.ELEREGULSRV_OBECNA_TEPLOTA_3:
                            case TYP.ELEREGULSRV_ZEMNI_TEPLOTA:

                                (xTreeVstup.Tag as CITACDIGITYDATA).DigitZakladni = xRad.DigitMeasurand;
                                (xTreeVstup.Tag as CITACDIGITYDATA).DigitZobrazeni = 1d;

                                VypoctiCitacDigit(xTreeVstup.Tag);

                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Jednotky = xRad.UnitMeasurand;
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Desetiny = xRad.DecimalPlaceMeasurand;

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                break;

                            // Energy and heating-body quantities take the measurand digit directly
                            // as a double, with no VypoctiCitacDigit step.
                            case TYP.ENERGIE:
                            case TYP.TELESO:

                                (xTreeVstup.Tag as VELICINADIGITDOUBLEDATA).Digit = xRad.DigitMeasurand; 
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Jednotky = xRad.UnitMeasurand;
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Desetiny = xRad.DecimalPlaceMeasurand;

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                break;
                            // These quantities always get digit 1. Any measurand digit in the row
                            // is not used.
                            case TYP.TELESO_STAV:
                            case TYP.ELEREGULSRV_PROUD_2:
                            case TYP.ELEREGULSRV_REGULOVANA_TEPLOTA:
                            case TYP.ELEREGULSRV_TLAK_ZTRATA:
                            case TYP.ELEREGULSRV_OBECNA_TEPLOTA_1:

                                (xTreeVstup.Tag as VELICINADIGITDOUBLEDATA).Digit = 1d;
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Jednotky = xRad.UnitMeasurand;
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Desetiny = xRad.DecimalPlaceMeasurand;

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                break;

                            // The float digit pair is filled like the counter case at 511, and the
                            // measuring period is copied as a flow period.
                            case TYP.DIGITAL_S0_VSTUP_1_TEPLOTA_A_PRUTOK:

                                (xTreeVstup.Tag as VELICINADIGITYFLOATDATA).DigitZakladni = (float)xRad.DigitMeasurand;
                                (xTreeVstup.Tag as VELICINADIGITYFLOATDATA).DigitZobrazeni = 1f;

                                VypoctiCitacDigit(xTreeVstup.Tag);

                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Jednotky = xRad.UnitMeasurand;
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Desetiny = xRad.DecimalPlaceMeasurand;
                                (xTreeVstup.Tag as PRUTOKDATA).PeriodaMereniSekund = (xNodeSel.Tag as PRISTROJMODBUSDATA).NejmensiPeriodaSekund;

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                break;

                            // This is the same as 569 but without a period.
                            case TYP.TEPLOTA_S0_VSTUP_2:
                            case TYP.TEPLOTA_ZOBAZ:

                                (xTreeVstup.Tag as VELICINADIGITYFLOATDATA).DigitZakladni = (float)xRad.DigitMeasurand;
                                (xTreeVstup.Tag as VELICINADIGITYFLOATDATA).DigitZobrazeni = 1f;

                                VypoctiCitacDigit(xTreeVstup.Tag);

                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Jednotky = xRad.UnitMeasurand;
                                (xTreeVstup.Tag as VELICINAJEDNDESETINYDATA).Desetiny = xRad.DecimalPlaceMeasurand;

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                break;

                            // Only decimals and visibility are set, because these quantity data
                            // classes carry no units or digit here.
                            case TYP.FORMA_PAR_NASTAVENI_PERIOD:
                            case TYP.DIGITAL_S0_VSTUP_1:
                            case TYP.TEPLOTA_S0_VSTUP_1:
                            case TYP.ELEREGULSRV_OBECNA_TEPLOTA_2:    
                            case TYP.ANALOG_VYSTUP_4_20_mA:

                                (xTreeVstup.Tag as VELICINADESETINYDATA).Desetiny = xRad.DecimalPlaceMeasurand;

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                break;
                            // These are only made visible. Their other settings keep the values
                            // from node creation.
                            case TYP.DIGITAL_KONFIG_1:
                            case TYP.ELEREGULSRV_VLASTNI_CAS_TOPENI:

                                (xTreeVstup.Tag as VELICINADATA).Bit_Zobrazovat = true;

                                break;
                            // Types not listed are added to the tree but get no id carry-over.
                            default: xPridelit = false;
                                break;
                        }                        

                        // The new node is matched to the first old node with the same base
                        // quantity type and the same Vstup. IDVDatabazi, Cislo and BitControl are
                        // copied from it, so it keeps its database record. With no match the new
                        // node keeps the values it was created with.
                        if (xPridelit == true)
                        {                            
                            foreach (TreeNodeStructure xItem in xUlozTreeNodes)
                            {
                                if (PrevedNaZakladniTypZnacky(xItem.Tag.Typ, true, true) == PrevedNaZakladniTypZnacky(xTreeVstup.Tag.Typ, true, true)
                                    && (xItem.Tag as VELICINADATA).Vstup == (xTreeVstup.Tag as VELICINADATA).Vstup)
                                {
                                    (xTreeVstup.Tag as VELICINADATA).IDVDatabazi = (xItem.Tag as VELICINADATA).IDVDatabazi;
                                    (xTreeVstup.Tag as OBJEKTCISLODATA).Cislo = (xItem.Tag as OBJEKTCISLODATA).Cislo;
                                    (xTreeVstup.Tag as VELICINADATA).BitControl = (xItem.Tag as VELICINADATA).BitControl;                             
                                    break;
                                }
                            }
                        }
                    } // Konec podminky : Pokud je to nastaveni
                }// Konec for each: Pro vsechny radky v gridu
            }// Konec for: Pro jednotlive grdidy

            // The detail view is refreshed for the device node remembered at 218. DialogResult
            // then reports success to the ShowDialog caller.
            mainWindow.MainDetail.RefreshForObject(xNodeSel.Tag);

            DialogResult = true;
            Close();
        }
        
        /// <summary>
        /// Prikaz o potvrzeni
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ExecuteAcceptCommand(object sender, ExecutedRoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Prikaz o cancelu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ExecuteCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Cancel closes without writing, so deviceData keeps the state it had when the dialog
            // opened.
            Close();
        }

        /// <summary>
        /// Naplnit sloupce tabulek a comba 
        /// </summary>
        private void InitializeColumnsAndCombos()
        {            
            // Pro vsechny gridy
            for (int i = 0; i < tables.Length; i++)
            {
                // pridat skupinu
                mainWindow.AddTypedColumn(tables[i], ColGroup, TypeInt);

                // pridat nazev
                mainWindow.AddTypedColumn(tables[i], ColName, TypeText);

                // pridat typ
                mainWindow.AddTypedColumn(tables[i], ColType, TypeInt);

                // pridat vstup
                mainWindow.AddTypedColumn(tables[i], ColInput, TypeInt);

                // pridat oznaceni
                mainWindow.AddTypedColumn(tables[i], ColMark, TypeText);

                // pridat digit veliciny
                mainWindow.AddTypedColumn(tables[i], ColDigitMeasurand, TypeFloat);

                // pridat offset veliciny
                mainWindow.AddTypedColumn(tables[i], ColOffsetMeasurand, TypeFloat);

                // pridat jednotky
                mainWindow.AddTypedColumn(tables[i], ColUnit, TypeText);                

                // pridat desetiny
                mainWindow.AddTypedColumn(tables[i], ColDecimals, TypeInt);

                // pridat kod funkce
                mainWindow.AddTypedColumn(tables[i], ColFunctionCode, TypeInt);

                // pridat adresu
                mainWindow.AddTypedColumn(tables[i], ColAddress, TypeInt);

                // pridat cislo bitu
                mainWindow.AddTypedColumn(tables[i], ColBitNumber, TypeInt);

                // pridat datovy typ
                mainWindow.AddTypedColumn(tables[i], ColModbusType, TypeInt);

                // pridat digit
                mainWindow.AddTypedColumn(tables[i], ColDigit, TypeFloat);

                // pridat offset
                mainWindow.AddTypedColumn(tables[i], ColOffset, TypeFloat);

                // pridat dotaz
                mainWindow.AddTypedColumn(tables[i], ColQuery, TypeInt);

                // pridat adresu dotazu
                mainWindow.AddTypedColumn(tables[i], ColAddressQuery, TypeInt);

                // pridat pocet
                mainWindow.AddTypedColumn(tables[i], ColCount, TypeInt);

                // pridat mod
                mainWindow.AddTypedColumn(tables[i], ColMode, TypeInt);
            }
            

            // Vytvorit list velicin
            List<MyClassComboItem> WrstvyElementu = new List<MyClassComboItem>();
            
            // Pro vsechny moznosti
            for (int i = 0; i < TxtPoleModbusVeliciny.Length; i++)
            {
                // Each quantity item shows its text from TxtPoleModbusVeliciny and uses the id at
                // the same index in IdPoleModbusVeliciny as its value. The two arrays are read
                // together by position.
                WrstvyElementu.Add(new MyClassComboItem(TxtPoleModbusVeliciny[i], null, (int)IdPoleModbusVeliciny[i]));
            }

            // Dat popisek z enumu
            Group0QuantityComboColumn.SelectedValueBinding = Group0QuantityColumn.Binding;
            // The combo column uses the same binding as the plain quantity column, so both edit
            // the same cell. Popisek is shown and Prvek is the value stored.
            Group0QuantityComboColumn.DisplayMemberPath = "Popisek";
            Group0QuantityComboColumn.SelectedValuePath = "Prvek";
            Group0QuantityComboColumn.ItemsSource = WrstvyElementu;


            // Vytvorit list datovych typu
            List<MyClassComboItem> WrstvyElementu1 = new List<MyClassComboItem>();

            // Pro vsechny moznosti
            for (int i = 0; i < TxtPoleModbusTyp.Length; i++)
            {
                // The data-type values are the array positions 0 to Length-1. This is why Save
                // accepts a ColModbusType value only below TxtPoleModbusTyp.Length.
                WrstvyElementu1.Add(new MyClassComboItem(null, TxtPoleModbusTyp[i], i));
            }

            // Dat popisek z enumu
            Group0TypeComboColumn.SelectedValueBinding = Group0TypeColumn.Binding;
            Group0TypeComboColumn.DisplayMemberPath = "Popisek";
            Group0TypeComboColumn.SelectedValuePath = "Prvek";
            Group0TypeComboColumn.ItemsSource = WrstvyElementu1;
            
            // The item order gives combo index 0 for Modbus and 1 for DLMS, the same values used
            // for DeviceType and ColMode. These items are added only here, so the method runs
            // once; a second call would also try to add column names already in the tables, which
            // DataTable rejects.
            DeviceTypeCombo.Items.Add("Modbus");
            DeviceTypeCombo.Items.Add(ResourceString.GetString("DLMSProtokol"));
        }

        /// <summary>
        /// Vzit zakladni dtable pro zobrazeni v grdu
        /// </summary>
        /// <returns></returns>
        private DataTable CreateSourceTable()
        {
            #region Inicializace tabulky

            // pridat skupinu
            mainWindow.AddTypedColumn(sourceTable, ColGroup, TypeInt);

            // pridat nazev
            mainWindow.AddTypedColumn(sourceTable, ColName, TypeText);

            // pridat typ
            mainWindow.AddTypedColumn(sourceTable, ColType, TypeInt);

            // pridat vstup
            mainWindow.AddTypedColumn(sourceTable, ColInput, TypeInt);

            // pridat oznaceni
            mainWindow.AddTypedColumn(sourceTable, ColMark, TypeText);

            // pridat digit veliciny
            mainWindow.AddTypedColumn(sourceTable, ColDigitMeasurand, TypeFloat);

            // pridat offset veliciny
            mainWindow.AddTypedColumn(sourceTable, ColOffsetMeasurand, TypeFloat);

            // pridat jednotky
            mainWindow.AddTypedColumn(sourceTable, ColUnit, TypeText);

            // Desetiny
            mainWindow.AddTypedColumn(sourceTable, ColDecimals, TypeInt);

            // kod funkce
            mainWindow.AddTypedColumn(sourceTable, ColFunctionCode, TypeInt);

            // adresa
            mainWindow.AddTypedColumn(sourceTable, ColAddress, TypeInt);

            // cislo bitu
            mainWindow.AddTypedColumn(sourceTable, ColBitNumber, TypeInt);

            // datovy typ
            mainWindow.AddTypedColumn(sourceTable, ColModbusType, TypeInt);

            // digit
            mainWindow.AddTypedColumn(sourceTable, ColDigit, TypeFloat);

            // offset
            mainWindow.AddTypedColumn(sourceTable, ColOffset, TypeFloat);

            // dotaz
            mainWindow.AddTypedColumn(sourceTable, ColQuery, TypeInt);

            // adresa dotazu
            mainWindow.AddTypedColumn(sourceTable, ColAddressQuery, TypeInt);

            // pocet
            mainWindow.AddTypedColumn(sourceTable, ColCount, TypeInt);

            // mod
            mainWindow.AddTypedColumn(sourceTable, ColMode, TypeInt); 

            #endregion

            // The same sourceTable instance is returned. Calling this twice would add duplicate
            // column names.
            return sourceTable;
        }

        /// <summary>
        /// Naplnit dtable pro modbus z pristroje
        /// </summary>
        /// <param name="q"></param>
        private void FillSourceTable(PRISTROJMODBUSDATA q)
        {
            // Vytvorit objekt tabulky
            sourceTable = CreateSourceTable();

            // Kontrola MODBUS podle prvniho prvku
            bool xModbus = false;

            // With no map elements xModbus stays false, and every element row uses the DLMS
            // address rule below.
            if (q.PocetPrvkuMapy > 0)
            {
                xModbus = q.MapaHodnot[0].Bit_Mod == 0;
            }
            
            // Naplnit dotazy
            for (int i = 0; i < q.PocetDotazu; i++)
            {
                // Inicializace noveho radku
                DataRow xRow = sourceTable.NewRow();

                // ID 1 urceje dotaz
                xRow[ColGroup] = 1;

                // Kod funkce
                xRow[ColFunctionCode] = q.MapaDotazu[i].KodFunkce;

                // Cislo dotazu
                xRow[ColQuery] = i+1 ;

                // Mod
                xRow[ColMode] = q.PocetPrvkuMapy > 0 ? q.MapaHodnot[0].Bit_Mod : 0;

                // A stored query address is shown as its display address by function code. For
                // example, code 4 with Adresa 4 shows 30005 and code 3 with Adresa 9 shows 40010,
                // which Save turns back into the same code and address.
                switch (q.MapaDotazu[i].KodFunkce)
                {
                    case 1:
                        // Adresa
                        xRow[ColAddressQuery] = q.MapaDotazu[i].Adresa+1;
                        break;
                    case 2:
                        // Adresa
                        xRow[ColAddressQuery] = q.MapaDotazu[i].Adresa + 10001;
                        break;
                    case 4:
                        // Adresa
                        xRow[ColAddressQuery] = q.MapaDotazu[i].Adresa + 30001;
                        break;
                    default:
                        // Adresa
                        xRow[ColAddressQuery] = q.MapaDotazu[i].Adresa + 40001;
                        break;
                }
                                
                // Pocet
                xRow[ColCount] = q.MapaDotazu[i].Pocet;

                // Pridat novy radek
                sourceTable.Rows.Add(xRow);
            }

            // Naplnit prvky
            for (int i = 0; i < q.PocetPrvkuMapy; i++)
            {
                // Inicializace noveho radku
                DataRow xRow = sourceTable.NewRow();

                // ID 0 urceje nastaveni
                xRow[ColGroup] = 0;

                // Typ a cislo vstupu
                xRow[ColType] = PrevedNaZakladniTypZnacky(q.MapaHodnot[i].AdresaDat.Typ, true, true);
                // The input is shown 1-based. The following block, which runs only when the
                // element has a query (IdParametruVeliciny not 255), uses the id as a 0-based
                // index into MapaDotazu. It shows the query number as id + 1 and the query address
                // with 40001 added for Modbus or 1 added for DLMS. Addresses equal to
                // ushort.MaxValue are left empty.
                xRow[ColInput] = q.MapaHodnot[i].AdresaDat.Cislo + 1;

                // Pouze pokud ma prvek dotaz
                if(q.MapaHodnot[i].IdParametruVeliciny != 255)
                {
                    // Kontrola MODBUS
                    if (xModbus)
                    {
                        // Pokud je to platna adresa
                        if (q.MapaDotazu[q.MapaHodnot[i].IdParametruVeliciny].Adresa != ushort.MaxValue)
                            xRow[ColAddressQuery] = q.MapaDotazu[q.MapaHodnot[i].IdParametruVeliciny].Adresa + 40001;
                    }
                    else
                    {
                        // Pokud je to platna adresa
                        if (q.MapaDotazu[q.MapaHodnot[i].IdParametruVeliciny].Adresa != ushort.MaxValue)
                            xRow[ColAddressQuery] = q.MapaDotazu[q.MapaHodnot[i].IdParametruVeliciny].Adresa + 1;
                    }


                    // Kod funkce
                    xRow[ColFunctionCode] = q.MapaDotazu[q.MapaHodnot[i].IdParametruVeliciny].KodFunkce;

                    // Pocet
                    xRow[ColCount] = q.MapaDotazu[q.MapaHodnot[i].IdParametruVeliciny].Pocet;

                    // Cislo vstupu pro dotaz
                    xRow[ColQuery] = q.MapaHodnot[i].IdParametruVeliciny + 1;
                }
                
                // Kontrola velicina vs objekt
                if (q.MapaHodnot[i].Bit_Velicina == TypDat.CISLO)
                {
                    // Name and scaling come from the level-2 child node whose Tag equals the
                    // element's address object. Elements whose Bit_Velicina is not CISLO get the
                    // digital-inputs label instead.
                    foreach (TreeNodeStructure xItem in q.OwnerTreeNodeStructure.Nodes)
                    {
                        // Pokud je to velicina, a ma stejny objekt
                        if (xItem.Level == 2 && q.MapaHodnot[i].AdresaDat.TypCisloObjekt == xItem.Tag)
                        {
                            xRow[ColName] = (xItem.Tag as VELICINADATA).Nazev;

                            // The type cell was filled from the base type a few lines up, so this
                            // switch works on base types only.
                            TYP xTyp = (TYP)xRow[ColType];

                            // These types have no digit, unit or decimals columns in the grid, so
                            // only their name is shown.
                            switch (xTyp)
                            {
                                case TYP.FORMA_PAR_FORM_PAR_BEZ:
                                case TYP.DIGITAL_S0_VSTUP_2:
                                case TYP.STAV_MTA_MERENI_STAV:
                                case TYP.DIGITAL_VELICINA:
                                case TYP.TLAK:
                                case TYP.STAV_MTA_VSTUPTLAK1_NASOBEK_UINT16:
                                case TYP.MTAANALOGY_STATUS:
                                case TYP.MTAANALOGY_VSTUP_M_BUS:
                                case TYP.MTAANALOGY_TLAK_1:
                                case TYP.MTAANALOGY_TLAK_2:
                                case TYP.DIGITAL_TEPLOTA_ZTRATA:
                                case TYP.MTAANALOGY_VSTUP_M_BUS_2:
                                case TYP.MTAANALOGY_OBECNA_TEPLOTA:
                                case TYP.ELEREGULSRV_CHLADICKAPALINY:
                                    break;
                                case TYP.ANALOG_VSTUP_4_20_mA:
                                
                                    // A digit of 1 and an offset of 0 are left as empty cells, so
                                    // only non-default scaling appears in the grid.
                                    if ((xItem.Tag as ANALOGDATA).Digit != 1)
                                        xRow[ColDigitMeasurand] = (xItem.Tag as ANALOGDATA).Digit;
                                    if ((xItem.Tag as ANALOGDATA).Offset != 0)
                                        xRow[ColOffsetMeasurand] = (xItem.Tag as ANALOGDATA).Offset;
                                    xRow[ColUnit] = (xItem.Tag as ANALOGDATA).Jednotky;
                                    xRow[ColDecimals] = (xItem.Tag as ANALOGDATA).Desetiny;

                                    break;

                                case TYP.STAV_CTEC_VSTUPTEPLOTA1_UINT32:
                                case TYP.STAV_MTA_VSTUPTEPLOTA1_UINT32:
                                case TYP.STAV_CTEC_VSTUPTEPLOTA2_UINT32:
                                case TYP.ELEREGULSRV_PROUD_1:
                                case TYP.ELEREGULSRV_OBECNA_TEPLOTA_3:
                                case TYP.ELEREGULSRV_PROUD_ZTRATA:
                                case TYP.ELEREGULSRV_ZEMNI_TEPLOTA:

                                    // A counter shows its base digit only when it differs from 1,
                                    // together with its units and decimals.
                                    if ((xItem.Tag as CITACDIGITYDATA).DigitZakladni != 1)
                                        xRow[ColDigitMeasurand] = (xItem.Tag as CITACDIGITYDATA).DigitZakladni;
                                    xRow[ColUnit] = (xItem.Tag as VELICINAJEDNDESETINYDATA).Jednotky;
                                    xRow[ColDecimals] = (xItem.Tag as VELICINAJEDNDESETINYDATA).Desetiny;

                                    break;

                                case TYP.DIGITAL_S0_VSTUP_1_TEPLOTA_A_PRUTOK:
                                case TYP.TEPLOTA_S0_VSTUP_2:
                                case TYP.TEPLOTA_ZOBAZ:

                                    if ((xItem.Tag as VELICINADIGITYFLOATDATA).Digit != 1)
                                        xRow[ColDigitMeasurand] = (xItem.Tag as VELICINADIGITYFLOATDATA).DigitZakladni;
                                    xRow[ColUnit] = (xItem.Tag as VELICINAJEDNDESETINYDATA).Jednotky;
                                    xRow[ColDecimals] = (xItem.Tag as VELICINAJEDNDESETINYDATA).Desetiny;

                                    break;

                                case TYP.TELESO_STAV:
                                case TYP.ELEREGULSRV_PROUD_2:
                                case TYP.ELEREGULSRV_REGULOVANA_TEPLOTA:
                                case TYP.ELEREGULSRV_TLAK_ZTRATA:
                                case TYP.ELEREGULSRV_OBECNA_TEPLOTA_1:

                                    if ((xItem.Tag as VELICINADIGITDOUBLEDATA).Digit != 1)
                                        xRow[ColDigitMeasurand] = (xItem.Tag as VELICINADIGITDOUBLEDATA).Digit;
                                    xRow[ColUnit] = (xItem.Tag as VELICINAJEDNDESETINYDATA).Jednotky;
                                    xRow[ColDecimals] = (xItem.Tag as VELICINAJEDNDESETINYDATA).Desetiny;

                                    break;

                                case TYP.ENERGIE:
                                case TYP.TELESO:

                                    // Energy and heating-body quantities show units and decimals
                                    // but no digit.
                                    xRow[ColUnit] = (xItem.Tag as ENERGIEDATA).Jednotky;
                                    xRow[ColDecimals] = (xItem.Tag as ENERGIEDATA).Desetiny; 
                                
                                    break;

                                case TYP.FORMA_PAR_NASTAVENI_PERIOD:
                                case TYP.DIGITAL_S0_VSTUP_1:
                                case TYP.TEPLOTA_S0_VSTUP_1:
                                case TYP.ELEREGULSRV_OBECNA_TEPLOTA_2:

                                    // These quantity types carry decimals only.
                                    xRow[ColDecimals] = (xItem.Tag as VELICINADESETINYDATA).Desetiny;

                                    break;

                                case TYP.ANALOG_VYSTUP_4_20_mA:

                                    xRow[ColDecimals] = (xItem.Tag as VELICINAJEDNDESETINYDATA).Desetiny;

                                    break;
                            }
                        }// Konec podminky: Pokud je to velicina, a ma stejny objekt
                    }// Konec foreach: Pro vsechny prvky v parent objektu
                }// Konec podminky: Pokud je to vstup

                else
                {
                    // This label is used for elements that do not address a numbered quantity
                    // object.
                    xRow[ColName] = ResourceString.GetString("DigitalniVstupy");
                }

                // Bit mod
                xRow[ColMode] = q.MapaHodnot[i].Bit_Mod;

                // Kontrola MODBUS
                if (xModbus)
                {
                    // Kontrola diferencovane adresy
                    if (q.MapaHodnot[i].ModbusAdresa != ushort.MaxValue)
                    {
                        // An element address is shown in the block of its query's function code.
                        // An element without a query (255) uses 0 and falls to the +40001 default.
                        // For example, ModbusAdresa 9 under a code-2 query shows 10010, and Save
                        // turns 10010 back into 9. ushort.MaxValue leaves the cell empty.
                        switch (q.MapaHodnot[i].IdParametruVeliciny == 255 ? 0 : q.MapaDotazu[q.MapaHodnot[i].IdParametruVeliciny].KodFunkce)
                        {
                            case 1:
                                xRow[ColAddress] = q.MapaHodnot[i].ModbusAdresa + 1;
                                break;
                            case 2:
                                xRow[ColAddress] = q.MapaHodnot[i].ModbusAdresa + 10001;
                                break;
                            case 4:
                                xRow[ColAddress] = q.MapaHodnot[i].ModbusAdresa + 30001;
                                break;
                            default:
                                xRow[ColAddress] = q.MapaHodnot[i].ModbusAdresa + 40001;
                                break;
                        }
                    }
                                       
                }
                else
                {
                    // Adresa
                    xRow[ColAddress] = q.MapaHodnot[i].ModbusAdresa + 1;
                }

                // Modbus datovy typ
                if (q.MapaHodnot[i].ModbusDatovyTyp != TYPMODBUS.UNKNOWN)
                {
                    // An UNKNOWN data type leaves the cell empty. Save writes UNKNOWN back unless
                    // a type is chosen in this cell.
                    xRow[ColModbusType] = q.MapaHodnot[i].ModbusDatovyTyp;
                }
                
                // Digit a offset
                if (q.MapaHodnot[i].Bit_TypPrvku == 2)
                {                   
                    // Element type 2 shows its scale and offset, type 3 shows DigitDouble in the
                    // digit column, and type 4 shows its bit position.
                    xRow[ColDigit] = q.MapaHodnot[i].Digit;
                    xRow[ColOffset] = q.MapaHodnot[i].Ofset;
                }

                if (q.MapaHodnot[i].Bit_TypPrvku == 3)
                {
                    xRow[ColDigit] = q.MapaHodnot[i].DigitDouble;
                }

                if (q.MapaHodnot[i].Bit_TypPrvku == 4)
                {
                    xRow[ColBitNumber] = q.MapaHodnot[i].PoradiBitu;
                }

                // Nazvy
                foreach (TreeNodeStructure xItem in q.OwnerTreeNodeStructure.Nodes)
                {
                    // Pokud je to velicina, a ma stejny objekt
                    if (xItem.Level == 2 && xItem.Tag is VELICINADATA && q.MapaHodnot[i].AdresaDat.TypCisloObjekt == xItem.Tag)
                    {
                        // Only a mark changed from the default is shown, so default labels stay
                        // empty in the grid.
                        if((xItem.Tag as VELICINADATA).OznaceniJeDefault == false)
                        {
                            xRow[ColMark] = (xItem.Tag as VELICINADATA).Oznaceni;
                        }

                        // The search stops at the first matching node.
                        break;
                    }

                    // Pokud je to posledni
                    if(i == q.PocetPrvkuMapy - 1 && xItem == q.OwnerTreeNodeStructure.Nodes[q.OwnerTreeNodeStructure.Nodes.Count - 1])
                    {
                        // This is reached only for the last map element when the search reaches
                        // the last node without a match, because a match breaks out first. That
                        // element is then named with the digital-inputs label.
                        xRow[ColName] = ResourceString.GetString("DigitalniVstupy");
                    }

                }// Konec foreach: Pro vsechny prvky v parent objektu

                // Pridat radek
                sourceTable.Rows.Add(xRow);
            }
        }

        /// <summary>
        /// Rozdeleni radku do zvolenych gridu
        /// </summary>
        private void DistributeRows()
        {
            // The columns and combos must exist before ImportRow copies rows into tables[0] and
            // tables[1].
            InitializeColumnsAndCombos();

            // Vytvorit pomocny datagrid
            DataGrid xDG = new DataGrid();

            // The temporary DataGrid only wraps the source table in a DataView. Rows are read from
            // the underlying Table.
            xDG.ItemsSource = new DataView(sourceTable);
            // Pro kazdy radek tabulky
            foreach (DataRow xItem in ((DataView)xDG.ItemsSource).Table.Rows)
            {
                // Create objekt radku
                TemplateModbusPristroj xRad = new TemplateModbusPristroj(xItem);
                // Vzit id
                uint xId = xRad.IdGroup;
                // Rows whose group is neither 0 nor 1 are dropped and do not appear in either
                // grid.
                switch (xId)
                {
                    case 0:
                        tables[0].ImportRow(xItem);
                        break;
                    case 1:
                        tables[1].ImportRow(xItem);
                        break;
                    default:
                        break;
                }
            }

            // Navratit datovy zdroj
            for (int i = 0; i < grids.Length; i++)
            {
                // ItemsSource must stay a DataView, because Save, UpdateDefinitionCombo, the combo
                // handler and the add and remove handlers all cast it back to DataView to reach
                // the table.
                grids[i].ItemsSource = new DataView(tables[i]);
            }
        }

        /// <summary>
        /// Inicializace radku
        /// </summary>
        /// <returns></returns>
        private DataRow CreateNewRow()
        {
            // The row is built for the table of the selected tab, and its group column is set to
            // that same index. A row added on the query tab therefore becomes a query row.
            newRow = tables[GetSelectedTableIndex()].NewRow();

            // Typ
            newRow[ColGroup] = GetSelectedTableIndex();
            // These defaults give a holding address 40001, which Save stores as address 0, and
            // query 0, which Save stores as 255 for no query. On the query tab, AddressQuery 1
            // becomes function code 1 at address 0.
            newRow[ColName] = CommonCore.Properties.Resources.sNazev;
            newRow[ColType] = 32;
            newRow[ColInput] = 1;
            newRow[ColMark] = System.DBNull.Value;
            newRow[ColDigitMeasurand] = System.DBNull.Value;
            newRow[ColOffsetMeasurand] = System.DBNull.Value;
            newRow[ColUnit] = System.DBNull.Value;
            newRow[ColDecimals] = 2;
            newRow[ColFunctionCode] = 0;
            newRow[ColAddress] = 40001;
            newRow[ColBitNumber] = System.DBNull.Value;
            newRow[ColModbusType] = 1;            
            newRow[ColDigit] = System.DBNull.Value;
            newRow[ColOffset] = System.DBNull.Value;
            newRow[ColQuery] = 0;
            newRow[ColAddressQuery] = 1;
            newRow[ColCount] = System.DBNull.Value;

            // Combo
            if (DeviceTypeCombo.SelectedIndex == 0)
            {
                // The mode follows the combo: 0 for Modbus and 1 for DLMS. With no selection the
                // mode cell is left unset.
                newRow[ColMode] = 0;
            }

            if (DeviceTypeCombo.SelectedIndex == 1)
            {
                newRow[ColMode] = 1;
            }	
            
            return newRow;
        }

        /// <summary>
        /// Vrati cislo tabulky podle zvolene zalozky
        /// </summary>
        /// <returns></returns>
        private int GetSelectedTableIndex()
        {
            // The owner maps the tab control to an index, which the rest of the dialog uses
            // directly as the grid and table index.
            int xVolba = mainWindow.GetSelectedTabIndex(DeviceTabs);

            return xVolba;
        }

        /// <summary>
        /// Nastavit combo podle radku gridu
        /// </summary>
        private void UpdateDefinitionCombo()
        {
            // Combo
            if (DeviceTypeCombo != null)
            {
                // Each row of grid 0 sets the combo and the read-only state in turn, so the last
                // row decides. An empty grid leaves both unchanged. Setting the index it already
                // has raises no SelectionChanged.
                foreach (DataRow xIt in ((DataView)grids[0].ItemsSource).Table.Rows)
                {
                    // Create objekt radku
                    TemplateModbusPristroj xRad = new TemplateModbusPristroj(xIt);
                    if (xRad.DeviceType == 0)
                    {
                        DeviceTypeCombo.SelectedIndex = 0;
                        SetReadOnlyMode(false);
                    }

                    else
                    {
                        DeviceTypeCombo.SelectedIndex = 1;
                        SetReadOnlyMode(true);
                    }
                }
            }
        }

        /// <summary>
        /// Vlastnosti tabulky v závislosti na zvolené definici
        /// </summary>
        /// <param name="readOnly"></param>
        internal void SetReadOnlyMode(bool readOnly)
        {
            // In DLMS mode the name columns of both grids become read-only. In Modbus mode they
            // are editable again.
            bool xMod = readOnly;

            if (xMod == true)
            {
                this.Group0NameColumn.IsReadOnly = true;
                this.Group1NameColumn.IsReadOnly = true;
            }
            else
            {
                this.Group0NameColumn.IsReadOnly = false;
                this.Group1NameColumn.IsReadOnly = false;
            }
        }

        /// <summary>
        /// Zvolen druh definice combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DefinitionCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int xc;

            // Any user change of the device type asks before clearing. YES empties both tables,
            // and NO puts the combo back to the mode of the existing rows.
            if (mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sSmazat + " grid?") == EventReturn.YES)
            {
                // Smazani datagridu
                for (int i = 0; i < tables.Length; i++)
                {
                    tables[i].Clear();
                }

                // Doplneni vybraneho typu
                for (int i = 0; i < tables.Length; i++)
                {
                    if (sender == DeviceTypeCombo)
                    {
                        foreach (DataRow xItem in tables[i].Rows)
                        {
                            TemplateModbusPristroj xRad = new TemplateModbusPristroj(xItem);
                            xRad.DeviceType = (sender as ComboBox).SelectedIndex;
                        }
                    }
                }

                // Grids left empty are allowed to add rows directly in the grid again.
                for (xc = 0; xc < grids.Length; xc++)
                {
                    // Datagrid umoznujici pridat radky po navraceni datoveho zdroje
                    if (((DataView)grids[xc].ItemsSource).Table.Rows.Count == 0)
                    {
                        // Pridani radku
                        grids[xc].CanUserAddRows = true;
                    }
                }

                // Combo
                if ((sender as ComboBox).SelectedIndex == 0)
                {
                    SetReadOnlyMode(false);
                }
                else
                {
                    SetReadOnlyMode(true);
                }

                // The add handler is called with null event arguments, so one fresh row is added
                // to the selected tab's table with the mode of the newly selected type.
                AddRemoveButton_Click(AddButtonGroup0, null);
            }
            else
            {
                foreach (DataRow xItem in ((DataView)grids[0].ItemsSource).Table.Rows)
                {
                    // Create objekt radku
                    TemplateModbusPristroj xRad = new TemplateModbusPristroj(xItem);
                    if (xRad.DeviceType == 0)
                    {
                        // Each row overwrites selectedMode, so the last row of grid 0 decides.
                        // With no rows the previous value is kept.
                        selectedMode = 0;
                    }

                    else
                    {
                        selectedMode = 1;
                    }
                }

                // The handler is detached while the index is restored, so that putting back the
                // old mode does not ask about clearing again.
                DeviceTypeCombo.SelectionChanged -= new SelectionChangedEventHandler(DefinitionCombo_SelectionChanged);

                DeviceTypeCombo.SelectedIndex = selectedMode;

                DeviceTypeCombo.SelectionChanged += new SelectionChangedEventHandler(DefinitionCombo_SelectionChanged);
            }

            // This runs after both branches so the read-only state matches the rows that now
            // exist.
            UpdateDefinitionCombo();
        }

        /// <summary>
        /// Blokovani zavirani comba 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceTypeCombo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape keeps the drop-down open. Keyboard changes therefore stay
            // inside the open list until Escape.
            if (e.Key != Key.Escape)
            {
                (sender as ComboBox).IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Pridani nebo odebrani radku
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // Both add buttons and both remove buttons act on the table of the selected tab, not
            // on a fixed group.
            int xIndex = GetSelectedTableIndex();

            if (sender == AddButtonGroup0 || sender == AddButtonGroup1)
            {
                // CreateNewRow also stores the row in the newRow field. It is added through the
                // DataView's underlying table, so it appears in the grid.
                DataRow xRad = CreateNewRow();
                ((DataView)grids[xIndex].ItemsSource).Table.Rows.Add(xRad);

                // The grid is scrolled so the added row at the end is visible.
                mainWindow.ScrollGridToEnd(grids[xIndex], 1);
            }

            if (sender == RemoveButtonGroup0 || sender == RemoveButtonGroup1)
            {
                // The selected grid item's row is removed. After that, the last remaining item is
                // selected.
                if (((DataView)grids[xIndex].ItemsSource).Table.Rows.Count > 0)
                {
                    ((DataView)grids[xIndex].ItemsSource).Table.Rows.Remove(((DataRowView)grids[xIndex].SelectedItem).Row);

                    // Nastavit vybrany radek na posledni
                    grids[xIndex].SelectedIndex = grids[xIndex].Items.Count - 1;
                }
            }

            // The button states are refreshed after every add or remove for the current tab.
            mainWindow.UpdateGridButtons(grids, xIndex, addButtons, removeButtons);
        }

        /// <summary>
        /// Intercept zmeny vyberu v gridu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the selected row can change whether removing is possible, so the button
            // states are refreshed.
            mainWindow.UpdateGridButtons(grids, GetSelectedTableIndex(), addButtons, removeButtons);
        }

        /// <summary>
        /// Intercept tab changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Switching tabs changes which table the buttons act on, so their states are refreshed
            // for the new tab.
            mainWindow.UpdateGridButtons(grids, GetSelectedTableIndex(), addButtons, removeButtons);
        }

        /// <summary>
        /// Nacteni definice ze souboru
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReloadButton_Click(object sender, RoutedEventArgs e)
        {
            // The owner imports a table from a file. Only a successful result replaces the grid
            // contents.
            ViewModes.LookupResult xV = mainWindow.ImportDataFile(TextLookup.jj(-103269309));

            if (xV.Success == true)
            {
                // Pro vsechny DataTable
                for (int xc = 0; xc < tables.Length; xc++)
                {
                    // Only the rows are cleared, so the existing columns take the imported rows
                    // through ImportRow.
                    tables[xc].Rows.Clear();
                }

                // The imported rows are split by group exactly as in DistributeRows. Rows with
                // other groups are dropped.
                DataGrid xDG = new DataGrid();

                xDG.ItemsSource = new DataView(xV.Table);

                // Pro kazdy radek tabulky
                foreach (DataRow xItem in ((DataView)xDG.ItemsSource).Table.Rows)
                {
                    // Create objekt radku
                    TemplateModbusPristroj xRad = new TemplateModbusPristroj(xItem);

                    uint xId = xRad.IdGroup;
                    switch (xId)
                    {
                        case 0:
                            tables[0].ImportRow(xItem);
                            break;
                        case 1:
                            tables[1].ImportRow(xItem);
                            break;
                        default:
                            break;
                    }
                }

                // New DataViews are bound and adding rows in the grid is switched off.
                for (int xc = 0; xc < grids.Length; xc++)
                {
                    grids[xc].ItemsSource = new DataView(tables[xc]);

                    // Datagrid bez pridavani radku po navraceni datoveho zdroje
                    grids[xc].CanUserAddRows = false;
                }

                // The combo is updated from the imported rows with the handler detached, so
                // loading a file never asks about clearing.
                DeviceTypeCombo.SelectionChanged -= new SelectionChangedEventHandler(DefinitionCombo_SelectionChanged);

                UpdateDefinitionCombo();

                DeviceTypeCombo.SelectionChanged += new SelectionChangedEventHandler(DefinitionCombo_SelectionChanged);

                // The owner shows the message returned by the import.
                mainWindow.ShowLogMessage(xV.Message);
            }
        }

        /// <summary>
        /// Export definice
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Both tables are merged into one new table. The group column keeps element rows and
            // query rows apart, which is how Reload splits them again.
            DataTable xDT = new DataTable();

            for (int i = 0; i < tables.Length; i++)
            {
                xDT.Merge(tables[i]);
            }

            // The export uses the same lookup key as the import and a file name made of a fixed
            // prefix and the current time formatted by the owner.
            mainWindow.ExportTable(TextLookup.jj(-103269309), xDT, "ModbusMonitoring" + " " + mainWindow.FormatDateLong(DateTime.Now));
        }
    }
}
