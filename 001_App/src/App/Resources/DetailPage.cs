using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    /// <summary>
    /// The device's parameter page. Its view (DetailPage.xaml) holds the controls that the Connect
    /// of its hidden-name pieces (DetailPage.Connect.cs) names; this piece holds what its callers here build it
    /// from and read back.
    /// </summary>
    public sealed partial class DetailPage : Window
    {
        internal MainWindow hcb;

        internal ContentDT content;

        // The parameter tree the page shows, as callers written against another build of the page name it.
        internal TreeStructure has
        {
            get { return hcc; }
        }

        internal bool hbo;

        internal bool hbh;

        internal bool IsModified;

        internal ConfigTables.SaveState saveState;

        public DetailPage()
        {
            InitializeComponent();
        }

        public DetailPage(MainWindow window, ContentDT data)
            : this()
        {
            hcb = window;
            LoadContent(data);
            ilo();
        }

        // A parameter file chosen by the user (what the page's save writes through FilePar), read
        // as the calculator's ParameterEditorWindow reads a path (LoadTree).
        public DetailPage(MainWindow window, string file)
            : this()
        {
            hcb = window;
            hcc = PARAMS_Create_ParamTree(file);
            ilo();
        }

        // A tree stored as its constants and parameter arrays.
        public DetailPage(MainWindow window, byte[] constants, byte[] parameters)
            : this()
        {
            hcb = window;
            hcc = CreateTreeStructureFromArray(constants, parameters, false);
            ilo();
        }

        internal void LoadContent(ContentDT data)
        {
            content = data;
            hcc = data.treeStructure;
        }

        // A parameter tree read from a file (as the GridApplication's ParameterWindow
        // CreateStructure, which its CompareWindow calls at the same place).
        internal TreeStructure PARAMS_Create_ParamTree(string source)
        {
            return new TreeStructure(source);
        }

        // Expands the item, and with recursive every item below it, and selects it (as the
        // GridApplication's ParameterWindow ExpandRecursively).
        internal void PARAMS_AnalyseMetadata(TreeViewItem item, bool recursive)
        {
            if (recursive)
            {
                foreach (TreeViewItem child in item.Items)
                {
                    if (child == null)
                        continue;
                    PARAMS_AnalyseMetadata(child, recursive);
                    child.IsExpanded = true;
                }
            }
            item.IsExpanded = true;
            item.IsSelected = true;
        }

        // Collapses the items below the item (as the GridApplication's ParameterWindow
        // CollapseRecursively); the item itself stays expanded and selected.
        internal void PARAMS_AnalyseBackroundMetadata(TreeViewItem item, bool recursive)
        {
            if (recursive)
            {
                foreach (TreeViewItem child in item.Items)
                {
                    if (child == null)
                        continue;
                    PARAMS_AnalyseBackroundMetadata(child, recursive);
                    child.IsExpanded = false;
                }
            }
            item.IsExpanded = true;
            item.IsSelected = true;
        }
    }
}
