/*
 * Declares the fields of the parameter window: its host window, the parameter tree, object and
 * equation data, column sort state, filter mode, edit and change flags, and lists of unit combo
 * boxes and selections.
 */
namespace App
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Telves.Comms.Core.DataFabric;

    public sealed partial class ParameterWindow : System.Windows.Window
    {
        private MainWindow host;
        public PARAM.TreeStructure ParamTree;
        /// <summary>
        /// Together with lastSortDirection, this records the last sorted column header; a new
        /// window starts with null and ListSortDirection.Ascending, the enum's default value.
        /// </summary>
        private GridViewColumnHeader lastSortedHeader;
        private ListSortDirection lastSortDirection;
        public DisplayMode.ConfigMode Filter;
        private byte stateByte;
        public bool optionFlag;
        public PARAM.OBJEKTDATA currentObject;
        private PARAM.ROVNICEDATA equationData;
        private PARAM.VELICINABINDATA QuantityBinData;
        private ListView deviceList;
        private PARAM.ROVNICEDATA secondEquationData;
        internal bool AllowEdit;
        internal bool pendingUpdate;
        /// <summary>
        /// This list and the lists below have no initializer, so they stay null until assigned.
        /// </summary>
        internal List<System.Windows.Controls.ComboBox> unitComboBoxes;
        internal List<int> savedSelectedIndices;
        internal object selectedItem;
        internal bool isDirty;
        internal bool changed;
        private int index;
        private int count;
        internal List<string> selectedNames;
        private string lastFilePath;
        internal ParameterWindow parentWindow;

        /// <summary>
        /// The cursors of the next-error and next-warning buttons (ParameterWindow.ToolbarBorders.cs), each
        /// stepping round its own list; reset to 0 when the lists are rebuilt.
        /// </summary>
        int errorIndex;
        int warningIndex;
    }
}
