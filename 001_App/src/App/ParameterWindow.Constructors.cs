/*
 * Window for opening and editing a parameter tree from one of four sources, chosen by the
 * constructor: received content, a file path, two byte arrays or an existing tree. Every public
 * constructor chains to the parameterless one, stores the owning main window, records the source
 * kind in State, then loads the data and builds the setup view. On the file path route, LoadTree
 * builds the setup view. A static table maps menu values to caption strings, each fetched once
 * when the type is initialized. Several menu values share one caption, and value 50 has no entry,
 * so reading it through the indexer throws KeyNotFoundException.
 */
namespace App {
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Data;
    using System.Windows.Threading;

    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using static Telves.Comms.Core.Enums;
    using System.Linq;

    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : System.Windows.Window,
        System.Windows.Markup.IComponentConnector,
        System.Windows.Markup.IStyleConnector
    {
        internal InitParts ParsedInit;
        internal CompositionModel Model;
        private SelectionState selection;
        /// <summary>
        /// Both arrays are allocated with two slots when the window is created, and every slot
        /// starts out null.
        /// </summary>
        internal object[] Arguments = new object[2];
        internal object[] Results = new object[2];
        /// <summary>
        /// Starts at the zero value of SourceKind, then the parameterless constructor sets it to
        /// Content. The file and binary constructors overwrite it afterwards, so only their routes
        /// report another kind.
        /// </summary>
        internal DisplayMode.SourceKind State = 0;

        /// <summary>
        /// Starts at index zero, the first position, before anything is selected.
        /// </summary>
        private int selectedIndex = 0;

        // -------------------------------------------------------------------
        // Constructors
        // -------------------------------------------------------------------
        public ParameterWindow()
        {
            // Every other constructor reaches this body through this(), so the XAML element tree
            // is built before any loading step runs in the derived constructor body.
            this.InitializeComponent();

            // The window always opens in parameter-editor mode (the tab it is opened in), whichever
            // constructor is used; no shown constructor changes Filter afterwards.
            Filter = DisplayMode
.ConfigMode.ParameterEditor;
            State = DisplayMode.SourceKind.Content;
        }

        /// <summary>
        /// Constructor that takes the main window and received content.
        /// </summary>
        public ParameterWindow(
            MainWindow owner,
            ContentDT content
        ) : this()
        {
            // The owner is stored before loading. State keeps the Content value from the
            // parameterless constructor, so this route needs no assignment of its own.
            host = owner;
            // The content is loaded first so that InitializeSetupView, called next, builds the
            // view from what was just loaded.
            LoadContent(content);

            InitializeSetupView();
        }

        /// <summary>
        /// Constructor that takes a file path and loads the tree from it.
        /// </summary>
        public ParameterWindow(
            MainWindow owner,
            string filePath
        ) : this()
        {
            // host must be assigned before LoadTree runs, because LoadTree calls
            // host.ClearExportPassword after a successful load and would otherwise dereference a
            // null owner.
            host = owner;

            // Set before LoadTree so that State already reports File while the tree is created and
            // the view is built.
            State = DisplayMode.SourceKind.File;

            // InitializeSetupView is not called here, because LoadTree calls it itself. If
            // filePath is empty, LoadTree returns without doing anything, so no view is built and
            // State still reads File.
            LoadTree(filePath);
        }

        /// <summary>
        /// Constructor that takes raw data and builds the tree from it.
        /// </summary>
        public ParameterWindow(
            MainWindow owner,
            byte[] firstData,
            byte[] secondData
        ) : this()
        {
            host = owner;

            // Marking the source as Binary before LoadBinary means the kind is already recorded
            // when the two arrays are parsed.
            State = DisplayMode.SourceKind.Binary;

            // Both arrays are passed together, in the order received. The setup view is built only
            // after LoadTreeFromArrays returns.
            LoadTreeFromArrays(firstData, secondData);
            InitializeSetupView();
        }

        /// <summary>
        /// Constructor that takes an existing tree.
        /// </summary>
        public ParameterWindow(
            MainWindow owner,
            TreeStructure treeStructure
        ) : this()
        {
            host = owner;
            // The given tree is used as it is, with no loading step. State is not reassigned, so
            // it keeps the Content value from the parameterless constructor.
            ParamTree = treeStructure;
            InitializeSetupView();
        }

        // -------------------------------------------------------------------
        // Menu captions
        // -------------------------------------------------------------------
        public static Dictionary<MENU, string> MenuTexts = new Dictionary<MENU, string>
        {
            { (MENU)1,  StringTable.GetString(-434641204) },
            { (MENU)2,  StringTable.GetString(-434641204) },
            { (MENU)3,  StringTable.GetString(-434641167) },
            { (MENU)4,  StringTable.GetString(-434641181) },
            { (MENU)5,  StringTable.GetString(-434641270) },
            { (MENU)6,  StringTable.GetString(-434641276) },
            { (MENU)7,  StringTable.GetString(-434641235) },
            { (MENU)8,  StringTable.GetString(-434641086) },
            { (MENU)9,  StringTable.GetString(-434641054) },
            { (MENU)10, StringTable.GetString(-434641152) },
            { (MENU)11, StringTable.GetString(-434641115) },
            { (MENU)12, StringTable.GetString(-434640903) },
            { (MENU)13, StringTable.GetString(-434640914) },
            { (MENU)14, StringTable.GetString(-434640996) },
            { (MENU)15, StringTable.GetString(-434640996) },
            { (MENU)16, StringTable.GetString(-434640903) },
            { (MENU)17, StringTable.GetString(-434640903) },
            { (MENU)18, StringTable.GetString(-434640903) },
            { (MENU)19, StringTable.GetString(-434640903) },
            { (MENU)20, StringTable.GetString(-434641012) },
            { (MENU)21, StringTable.GetString(-434640972) },
            { (MENU)22, StringTable.GetString(-434641012) },
            { (MENU)23, StringTable.GetString(-434641012) },
            { (MENU)24, StringTable.GetString(-434640814) },
            { (MENU)25, StringTable.GetString(-434641012) },
            { (MENU)26, StringTable.GetString(-434640972) },
            { (MENU)27, StringTable.GetString(-434641012) },
            { (MENU)28, StringTable.GetString(-434640972) },
            { (MENU)29, StringTable.GetString(-434641012) },
            { (MENU)30, StringTable.GetString(-434640914) },
            { (MENU)31, StringTable.GetString(-434641012) },
            { (MENU)32, StringTable.GetString(-434641012) },
            { (MENU)33, StringTable.GetString(-434640914) },
            { (MENU)34, StringTable.GetString(-434640914) },
            { (MENU)35, StringTable.GetString(-434640914) },
            { (MENU)36, StringTable.GetString(-434640914) },
            { (MENU)37, StringTable.GetString(-434640914) },
            { (MENU)38, StringTable.GetString(-434640914) },
            { (MENU)39, StringTable.GetString(-434640826) },
            { (MENU)40, StringTable.GetString(-434640826) },
            { (MENU)41, StringTable.GetString(-434640826) },
            { (MENU)42, StringTable.GetString(-434640777) },
            { (MENU)43, StringTable.GetString(-434640777) },
            { (MENU)44, StringTable.GetString(-434640903) },
            { (MENU)45, StringTable.GetString(-434640914) },
            { (MENU)46, StringTable.GetString(-434640996) },
            { (MENU)47, StringTable.GetString(-434640914) },
            { (MENU)48, StringTable.GetString(-434640869) },
            { (MENU)49, StringTable.GetString(-434640903) },
            { (MENU)51, StringTable.GetString(-434640914) },
            { (MENU)52, StringTable.GetString(-434640996) },
            { (MENU)53, StringTable.GetString(-434640883) },
            { (MENU)54, StringTable.GetString(-434640835) },
            { (MENU)55, StringTable.GetString(-434640861) },
            { (MENU)56, StringTable.GetString(-434640687) },
            { (MENU)57, StringTable.GetString(-434640996) },
            { (MENU)58, StringTable.GetString(-434640835) },
            { (MENU)59, StringTable.GetString(-434640861) },
            { (MENU)60, StringTable.GetString(-434640996) },
            { (MENU)61, StringTable.GetString(-434640835) },
            { (MENU)62, StringTable.GetString(-434640996) },
            { (MENU)63, StringTable.GetString(-434640835) },
            { (MENU)64, StringTable.GetString(-434640703) },
            { (MENU)65, StringTable.GetString(-434640650) },
            { (MENU)66, StringTable.GetString(-434640703) },
            { (MENU)67, StringTable.GetString(-434640667) },
            { (MENU)68, StringTable.GetString(-434640667) },
            { (MENU)69, StringTable.GetString(-434640667) },
            { (MENU)70, StringTable.GetString(-434640667) },
            { (MENU)71, StringTable.GetString(-434640667) },
            { (MENU)72, StringTable.GetString(-434640667) },
            { (MENU)73, StringTable.GetString(-434640758) },
            { (MENU)74, StringTable.GetString(-434640710) },
            { (MENU)75, StringTable.GetString(-434640726) },
            { (MENU)76, StringTable.GetString(-434640549) },
            { (MENU)77, StringTable.GetString(-434640563) },
            { (MENU)78, StringTable.GetString(-434640528) },
            { (MENU)79, StringTable.GetString(-434640615) },
            { (MENU)80, StringTable.GetString(-434640625) },
            { (MENU)81, StringTable.GetString(-434640625) },
            { (MENU)82, StringTable.GetString(-434640578) },
            { (MENU)83, StringTable.GetString(-434640601) },
            { (MENU)84, StringTable.GetString(-434640601) },
            { (MENU)85, StringTable.GetString(-434640578) },
            { (MENU)86, StringTable.GetString(-434640437) },
            { (MENU)87, StringTable.GetString(-434640398) },
            { (MENU)88, StringTable.GetString(-434640409) },
            { (MENU)89, StringTable.GetString(-434640726) },
            { (MENU)90, StringTable.GetString(-434640499) },
            { (MENU)91, StringTable.GetString(-434640463) },
            { (MENU)92, StringTable.GetString(-434640294) },
            { (MENU)93, StringTable.GetString(-434640726) },
            { (MENU)94, StringTable.GetString(-434640726) },
            { (MENU)95, StringTable.GetString(-434640312) },
            { (MENU)96, StringTable.GetString(-434640312) },
            { (MENU)97, StringTable.GetString(-434640263) },
            { (MENU)98, StringTable.GetString(-434640814) }
        };

        // -------------------------------------------------------------------
        // Loads the parameter tree from a file
        // -------------------------------------------------------------------
        internal void LoadTree(string filePath)
        {
            // Only the empty string is rejected. For an empty path, nothing is stored or loaded,
            // the current tree and view stay as they are, and the owner's export password is left
            // untouched.
            bool e = filePath != string.Empty;
            if (e)
            {
                // The path is recorded before the tree is created, so lastFilePath names the file
                // being opened even while CreateStructure is still working on it.
                lastFilePath = filePath;
                // The new tree replaces ParamTree outright. The setup view on the next line is
                // then built from this replaced tree, not from the previous one.
                this.ParamTree = CreateStructure(filePath);
                InitializeSetupView();
                // The owner's export password is cleared only after a new tree has been loaded and
                // its view built, so a skipped load keeps the password already held by the main
                // window.
                this.host.ClearExportPassword();
            }
        }
    }
}
