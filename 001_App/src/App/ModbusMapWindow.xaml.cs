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
