/*
 * Sets up a window for editing one Modbus register map passed in by the main window. The map is
 * shown across seven tabs, and each tab repeats the same layout: an address box, a pair of radio
 * buttons, a fourteen-column grid and four row buttons. The constructor runs its steps in a fixed
 * order. It builds the visual tree, fills the seven-slot control arrays, loads rows and sets the
 * title. It then shows or hides two buttons based on a license feature, runs the distribution and
 * refresh steps, and lets the main window set the grid button states. The main window is kept as
 * Controller and is consulted for the license check, the parameter tree and button updates.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using CommonCore;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using Microsoft.Win32;

namespace App
{
    public sealed partial class ModbusMapWindow : Window
    {


        /// <summary>
        /// Public, so code holding the window can read the map it was opened with; the constructor
        /// sets it once, and its ID feeds the title.
        /// </summary>
        public MODBUSMAPADATA MapData;

        /// <summary>
        /// The owning main window; every outside decision in the constructor goes through it: the
        /// license check, the parameter tree lookup and the grid button update.
        /// </summary>
        MainWindow Controller;

        public bool AutoSaveEnabled;

        ushort currentTab;

        /// <summary>
        /// These named controls are null until InitializeComponent connects them to the window's
        /// layout, so nothing may touch them before that call.
        /// </summary>
        internal StackPanel HeaderPanel;
        internal Label HeaderLabel;
        internal ComboBox DeviceTypeBox;
        internal TabControl MainTabControl;

        /// <summary>
        /// Each tab has fourteen grid columns; columns nine and twelve are combo-box columns, and
        /// the rest are text columns.
        /// </summary>
        internal TabItem TabPage1;
        internal StackPanel Mod0Panel;
        internal Label Tab1NameLabel;
        internal TextBox Mod0Input;
        internal Label Tab1ValueLabel;
        internal RadioButton Mod0FirstRadio;
        internal RadioButton Mod0SecondRadio;
        internal DataGrid Mod0Grid;
        internal DataGridTextColumn Tab1Column1;
        internal DataGridTextColumn Tab1Column2;
        internal DataGridTextColumn Tab1Column3;
        internal DataGridTextColumn RwValueColumn1;
        internal DataGridTextColumn Tab1Column5;
        internal DataGridTextColumn Tab1Column6;
        internal DataGridTextColumn Tab1Column7;
        internal DataGridTextColumn Tab1Column8;
        internal DataGridComboBoxColumn RwComboColumn1;
        internal DataGridTextColumn Tab1Column10;
        internal DataGridTextColumn Tab1Column11;
        internal DataGridComboBoxColumn Tab1ChoiceColumn12;
        internal DataGridTextColumn Tab1Column13;
        internal DataGridTextColumn Tab1Column14;
        internal StackPanel Tab1ButtonPanel;
        /// <summary>
        /// The four row buttons per tab follow the same order on every tab: enable flag, disable
        /// flag, delete row, insert row; the letters A to G match tabs one to seven.
        /// </summary>
        internal Button EnableFlagButtonA;
        internal Button DisableFlagButtonA;
        internal Button DeleteRowButtonA;
        internal Button InsertRowButtonA;

        internal TabItem TabPage2;
        internal StackPanel Mod1Panel;
        internal Label Tab2NameLabel;
        internal TextBox Mod1Input;
        internal Label Tab2ValueLabel;
        internal RadioButton Mod1FirstRadio;
        internal RadioButton Mod1SecondRadio;
        internal DataGrid Mod1Grid;
        internal DataGridTextColumn Tab2Column1;
        internal DataGridTextColumn Tab2Column2;
        internal DataGridTextColumn Tab2Column3;
        internal DataGridTextColumn RwValueColumn2;
        internal DataGridTextColumn Tab2Column5;
        internal DataGridTextColumn Tab2Column6;
        internal DataGridTextColumn Tab2Column7;
        internal DataGridTextColumn Tab2Column8;
        internal DataGridComboBoxColumn RwComboColumn2;
        internal DataGridTextColumn Tab2Column10;
        internal DataGridTextColumn Tab2Column11;
        internal DataGridComboBoxColumn Tab2ChoiceColumn12;
        internal DataGridTextColumn Tab2Column13;
        internal DataGridTextColumn Tab2Column14;
        internal StackPanel Tab2ButtonPanel;
        internal Button EnableFlagButtonB;
        internal Button DisableFlagButtonB;
        internal Button DeleteRowButtonB;
        internal Button InsertRowButtonB;

        internal TabItem TabPage3;
        internal StackPanel Mod2Panel;
        internal Label Tab3NameLabel;
        internal TextBox Mod2Input;
        internal Label Tab3ValueLabel;
        internal RadioButton Mod2FirstRadio;
        internal RadioButton Mod2SecondRadio;
        internal DataGrid Mod2Grid;
        internal DataGridTextColumn Tab3Column1;
        internal DataGridTextColumn Tab3Column2;
        internal DataGridTextColumn Tab3Column3;
        internal DataGridTextColumn RwValueColumn3;
        internal DataGridTextColumn Tab3Column5;
        internal DataGridTextColumn Tab3Column6;
        internal DataGridTextColumn Tab3Column7;
        internal DataGridTextColumn Tab3Column8;
        internal DataGridComboBoxColumn RwComboColumn3;
        internal DataGridTextColumn Tab3Column10;
        internal DataGridTextColumn Tab3Column11;
        internal DataGridComboBoxColumn Tab3ChoiceColumn12;
        internal DataGridTextColumn Tab3Column13;
        internal DataGridTextColumn Tab3Column14;
        internal StackPanel Tab3ButtonPanel;
        internal Button EnableFlagButtonC;
        internal Button DisableFlagButtonC;
        internal Button DeleteRowButtonC;
        internal Button InsertRowButtonC;

        internal TabItem TabPage4;
        internal StackPanel Mod3Panel;
        internal Label Tab4NameLabel;
        internal TextBox Mod3Input;
        internal Label Tab4ValueLabel;
        internal RadioButton Mod3FirstRadio;
        internal RadioButton Mod3SecondRadio;
        internal DataGrid Mod3Grid;
        internal DataGridTextColumn Tab4Column1;
        internal DataGridTextColumn Tab4Column2;
        internal DataGridTextColumn Tab4Column3;
        internal DataGridTextColumn RwValueColumn4;
        internal DataGridTextColumn Tab4Column5;
        internal DataGridTextColumn Tab4Column6;
        internal DataGridTextColumn Tab4Column7;
        internal DataGridTextColumn Tab4Column8;
        internal DataGridComboBoxColumn RwComboColumn4;
        internal DataGridTextColumn Tab4Column10;
        internal DataGridTextColumn Tab4Column11;
        internal DataGridComboBoxColumn Tab4ChoiceColumn12;
        internal DataGridTextColumn Tab4Column13;
        internal DataGridTextColumn Tab4Column14;
        internal StackPanel Tab4ButtonPanel;
        internal Button EnableFlagButtonD;
        internal Button DisableFlagButtonD;
        internal Button DeleteRowButtonD;
        internal Button InsertRowButtonD;

        internal TabItem TabPage5;
        internal StackPanel Mod4Panel;
        internal Label Tab5NameLabel;
        internal TextBox Mod4Input;
        internal Label Tab5ValueLabel;
        internal RadioButton Mod4FirstRadio;
        internal RadioButton Mod4SecondRadio;
        internal DataGrid Mod4Grid;
        internal DataGridTextColumn Tab5Column1;
        internal DataGridTextColumn Tab5Column2;
        internal DataGridTextColumn Tab5Column3;
        internal DataGridTextColumn RwValueColumn5;
        internal DataGridTextColumn Tab5Column5;
        internal DataGridTextColumn Tab5Column6;
        internal DataGridTextColumn Tab5Column7;
        internal DataGridTextColumn Tab5Column8;
        internal DataGridComboBoxColumn RwComboColumn5;
        internal DataGridTextColumn Tab5Column10;
        internal DataGridTextColumn Tab5Column11;
        internal DataGridComboBoxColumn Tab5ChoiceColumn12;
        internal DataGridTextColumn Tab5Column13;
        internal DataGridTextColumn Tab5Column14;
        internal StackPanel Tab5ButtonPanel;
        internal Button EnableFlagButtonE;
        internal Button DisableFlagButtonE;
        internal Button DeleteRowButtonE;
        internal Button InsertRowButtonE;

        internal TabItem TabPage6;
        internal StackPanel Mod5Panel;
        internal Label Tab6NameLabel;
        internal TextBox Mod5Input;
        internal Label Tab6ValueLabel;
        internal RadioButton Mod5FirstRadio;
        internal RadioButton Mod5SecondRadio;
        internal DataGrid Mod5Grid;
        internal DataGridTextColumn Tab6Column1;
        internal DataGridTextColumn Tab6Column2;
        internal DataGridTextColumn Tab6Column3;
        internal DataGridTextColumn RwValueColumn6;
        internal DataGridTextColumn Tab6Column5;
        internal DataGridTextColumn Tab6Column6;
        internal DataGridTextColumn Tab6Column7;
        internal DataGridTextColumn Tab6Column8;
        internal DataGridComboBoxColumn RwComboColumn6;
        internal DataGridTextColumn Tab6Column10;
        internal DataGridTextColumn Tab6Column11;
        internal DataGridComboBoxColumn Tab6ChoiceColumn12;
        internal DataGridTextColumn Tab6Column13;
        internal DataGridTextColumn Tab6Column14;
        internal StackPanel Tab6ButtonPanel;
        internal Button EnableFlagButtonF;
        internal Button DisableFlagButtonF;
        internal Button DeleteRowButtonF;
        internal Button InsertRowButtonF;

        internal TabItem TabPage7;
        internal StackPanel Mod6Panel;
        internal Label Tab7NameLabel;
        internal TextBox Mod6Input;
        internal Label Tab7ValueLabel;
        internal RadioButton Mod6FirstRadio;
        internal RadioButton Mod6SecondRadio;
        internal DataGrid Mod6Grid;
        internal DataGridTextColumn Tab7Column1;
        internal DataGridTextColumn Tab7Column2;
        internal DataGridTextColumn Tab7Column3;
        internal DataGridTextColumn RwValueColumn7;
        internal DataGridTextColumn Tab7Column5;
        internal DataGridTextColumn Tab7Column6;
        internal DataGridTextColumn Tab7Column7;
        internal DataGridTextColumn Tab7Column8;
        internal DataGridComboBoxColumn RwComboColumn7;
        internal DataGridTextColumn Tab7Column10;
        internal DataGridTextColumn Tab7Column11;
        internal DataGridComboBoxColumn Tab7ChoiceColumn12;
        internal DataGridTextColumn Tab7Column13;
        internal DataGridTextColumn Tab7Column14;
        internal StackPanel Tab7ButtonPanel;
        internal Button EnableFlagButtonG;
        internal Button DisableFlagButtonG;
        internal Button DeleteRowButtonG;
        internal Button InsertRowButtonG;

        internal StackPanel FooterPanel;
        internal Button FooterButton1;
        internal Button FooterButton2;
        internal Button FooterButton3;
        internal Button FooterButton4;
        internal Button ExportButton;
        /// <summary>
        /// These two buttons start hidden in the constructor and become visible only when the
        /// configuration license feature is present.
        /// </summary>
        internal Button OptionalButtonA;
        internal Button OptionalButtonB;

        bool hasPendingChanges;

        DataTable dataTable = new DataTable();

        /// <summary>
        /// The per-tab arrays below each hold seven entries, one per tab, and start with every slot
        /// null, so any code that indexes them, such as the UpdateGridButtons call in the
        /// constructor, depends on them being filled first.
        /// </summary>
        public DataGrid[] Grids = new DataGrid[7];

        public DataTable[] DataTables = new DataTable[7];

        /// <summary>
        /// Together with ProfileOnButtons, this holds the two radio buttons of each tab, one array
        /// per button of the pair.
        /// </summary>
        RadioButton[] AccessRadioButtons = new RadioButton[7];

        RadioButton[] ProfileOnButtons = new RadioButton[7];

        TextBox[] AddressTextBoxes = new TextBox[7];

        Button[] PrimaryButtons = new Button[7];

        Button[] SecondaryButtons = new Button[7];

        StackPanel[] GridPanels = new StackPanel[7];

        /// <summary>
        /// Starts empty, so code that reads it can tell that no file name has been set yet.
        /// </summary>
        string currentFileName = string.Empty;



        /// <summary>
        /// The constructor only reads mapData and never assigns it, so the ref modifier sends
        /// nothing back to the caller from here.
        /// </summary>
        public ModbusMapWindow(MainWindow mainWindow,
            ref MODBUSMAPADATA mapData)
        {
            // Must run first: every line below uses named controls, and without this call they
            // would still be null and throw NullReferenceException.
            InitializeComponent();

            Controller = mainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            MapData = mapData;
            // Runs before any step that uses the Grids, PrimaryButtons or SecondaryButtons arrays.
            InitializeControlArrays();
            LoadMapRows();
            // The title is built from the map's ID as a string; for example, an ID of 3 is
            // inserted as "3" between the number label and the closing text.
            UpdateWindowTitle(MapData.ID.ToString());

            // Visibility.Hidden keeps the button's layout space, so the footer does not shift when
            // the buttons are shown.
            OptionalButtonA.Visibility = Visibility.Hidden;
            OptionalButtonB.Visibility = Visibility.Hidden;
            // Both buttons follow one license check, so they are always visible together or hidden
            // together.
            if (Controller.CheckLicenseFeature(DisplayMode.FeatureFlag.Configuration))
            {
                OptionalButtonA.Visibility = Visibility.Visible;
                OptionalButtonB.Visibility = Visibility.Visible;
            }
            // The export caption joins a localized resource string with a string table entry, so
            // both sources must exist for the label to read correctly.
            ExportButton.Content = CommonCore.Properties.Resources.sExport + StringTable.GetString(-434638227);
            // These three calls run after the rows are loaded, and the button update comes last,
            // so the buttons reflect the final state of the grids.
            DistributeRowsByMode();
            UpdateTabEnabledState();
            RefreshModeControls();
            // Passes the tab selected when the window opens, so the first button states match that
            // tab and not necessarily the first tab.
            Controller.
                UpdateGridButtons(Grids
            , GetSelectedTabIndex()
            , PrimaryButtons
            , SecondaryButtons);



            // The seventh tab is visible by default. It is hidden only when a parameter tree
            // exists and its Umi_ELCOR3 flag is false. With no parameter tree the tab stays
            // visible, and when the flag is true it also stays visible.
            TabPage7.Visibility = Visibility.Visible;
            if (Controller.ParamTree != null &&
                !Controller.ParamTree.SystemData.Umi_ELCOR3)
            {
                // Hidden, unlike Collapsed, still reserves the tab header's place in the layout.
                TabPage7.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Internal, so other code in this assembly can call it again to rebuild the title from a
        /// new ID.
        /// </summary>
        internal void UpdateWindowTitle(string mapId)
        {
            // The title joins six parts: the localized map title, a string table separator, the
            // localized number label, another separator, the ID, and a closing string table entry.
            Title = CommonCore.Properties.Resources.sModbusMapa + StringTable.GetString(-434671589) +
                  CommonCore.Properties.Resources.sCislo + StringTable.GetString(-434671496) +
                  mapId + StringTable.GetString(-434671600);
        }
    }
}
