/*
 * Declares the fields of a WPF window class: a host window reference, a tree, list-sort state, a
 * byte filter mode, a selected object, and flags and lists for choice boxes, editing and check
 * results.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
  public sealed partial class ParameterEditorWindow : Window
  {
    private MainWindow hostWindow;
    public TreeStructure Tree;
    /// <summary>
    /// Together with sortDirection, this header records which list column is sorted and in which
    /// direction.
    /// </summary>
    private GridViewColumnHeader sortedColumnHeader;
    private ListSortDirection sortDirection;
    public ViewModes.ButtonAction CurrentSort;
    private byte filterMode;
    public bool IsCompact;
    public OBJEKTDATA SelectedObject;
    private ROVNICEDATA equationData;
    private VELICINABINDATA binValue;
    private ListView activeList;
    internal bool IsReadOnly;
    internal bool IsFiltering;
    internal List<ComboBox> ChoiceBoxes;
    internal List<int> SavedSelections;
    internal object ActiveToggle;
    internal bool IsEditing;
    internal bool IsDirty;
    private int columnCount;
    private int sortColumnIndex;
    internal List<string> CheckResults;


    private bool isBusy;
  }
}
