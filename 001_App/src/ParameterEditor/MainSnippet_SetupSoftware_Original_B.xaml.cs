/*
 * Holds the state of a WPF editor window: a link to a MainWindow, a parameter tree, an array of
 * tree nodes, a selection record, a sort direction, six byte flags, and one field per named
 * control. Because the class implements IComponentConnector and IStyleConnector, WPF fills the
 * control fields with the named elements when the markup loads, and those fields stay null until
 * then. Elements built from styles and templates are reached through the style connector and get
 * no fields of their own. ColumnWidths is static, so every instance of this window shares it. All
 * other fields belong to one window instance.
 */
namespace ParameterEditor
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// MainWindow reference kept private, so only this class can use it; its type also declares
        /// the nested NodeSelection type used by SelectedNode. Like every reference field here
        /// without an initializer, it is null until assigned.
        /// </summary>
        private MainWindow controller;
        /// <summary>
        /// Public, so any class holding this window can read or replace the tree. It has no
        /// initializer and starts as null.
        /// </summary>
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure Tree;
        /// <summary>
        /// ListSortDirection has two values, Ascending (0) and Descending (1). An enum field with
        /// no initializer starts at 0, so a new window begins with Ascending.
        /// </summary>
        private System.ComponentModel.ListSortDirection sortDirection;
        /// <summary>
        /// Typed with the nested NodeSelection of MainWindow. It is public and has no initializer,
        /// so its starting value depends on whether NodeSelection is a class (null) or a struct
        /// (all members at their defaults).
        /// </summary>
        public MainWindow.NodeSelection SelectedNode;
        /// <summary>
        /// Public array of tree nodes that starts as null. Code that reads it needs a null check or
        /// a prior assignment, and an index is valid only in the range 0 to Length minus 1.
        /// </summary>
        public Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure[] ChannelNodes;
        /// <summary>
        /// First of six private byte fields, flag1 to flag6. Each starts at 0 and holds only values
        /// from 0 to 255; in unchecked code, adding 1 to 255 wraps to 0.
        /// </summary>
        private byte flag1;
        private byte flag2;
        private byte flag3;
        private byte flag4;
        private byte flag5;
        private byte flag6;
        /// <summary>
        /// List of ComboBox controls with no initializer, so it stays null until a new list is
        /// created; calling Add before that throws NullReferenceException. A List allows
        /// duplicates, so the same ComboBox can be added twice.
        /// </summary>
        internal System.Collections.Generic.List<System.Windows.Controls.ComboBox> ComboBoxes;
        /// <summary>
        /// Integer list declared next to ComboBoxes and, like it, null until created. Nothing in
        /// the declarations keeps the two lists the same length or ties their positions together.
        /// </summary>
        internal System.Collections.Generic.List<int> SelectedIndexes;
        /// <summary>
        /// Typed as object, so it can hold any item, including a boxed value type. Readers must
        /// cast or test its type before use, and it starts as null.
        /// </summary>
        internal object SelectedItem;
        /// <summary>
        /// Static and public, so one array is shared by every ParameterEditorWindow and by any
        /// other class. Writing an element through one window changes what all windows read. It
        /// starts as null, and it is an int array, while GridViewColumn.Width is a double.
        /// </summary>
        public static int[] ColumnWidths;
        /// <summary>
        /// Field typed as this window class itself. Through it, code can reach the same internal
        /// control fields as through this.
        /// </summary>
        internal ParameterEditorWindow Root;
        internal System.Windows.Controls.StackPanel Panel01;
        /// <summary>
        /// First of ten toggle buttons, GasToggle1 to GasToggle10; an eleventh, GasToggle11, is
        /// declared among the Toggle3x fields further down. A ToggleButton does not uncheck its
        /// siblings, so several can be checked at once unless code resets IsChecked on the others.
        /// </summary>
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle1;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle2;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle3;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle4;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle5;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle6;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle7;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle8;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle9;
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle10;
        /// <summary>
        /// Grid fields let code reach a layout container directly, for example to change its
        /// Visibility. Collapsed takes the grid and all its children out of layout, while Hidden
        /// keeps their space.
        /// </summary>
        internal System.Windows.Controls.Grid Grid01;
        internal System.Windows.Controls.Grid Grid02;
        /// <summary>
        /// ScrollViewer reference through which code can read or set the scroll offset, for example
        /// with ScrollToTop or ScrollToVerticalOffset.
        /// </summary>
        internal System.Windows.Controls.ScrollViewer ScrollMain;
        internal System.Windows.Controls.Grid Grid03;
        /// <summary>
        /// Expander whose IsExpanded property shows or folds away its content. The buttons declared
        /// after it are separate fields, so they can be enabled or hidden one by one.
        /// </summary>
        internal System.Windows.Controls.Expander Expander01;
        internal System.Windows.Controls.Button Button01;
        internal System.Windows.Controls.Button Button02;
        internal System.Windows.Controls.Button Button03;
        internal System.Windows.Controls.Expander Expander02;
        internal System.Windows.Controls.Button Button04;
        internal System.Windows.Controls.Button Button05;
        internal System.Windows.Controls.TextBlock TextLabel01;
        internal System.Windows.Controls.Button Button06;
        internal System.Windows.Controls.Expander Expander03;
        internal System.Windows.Controls.Button Button07;
        internal System.Windows.Controls.Button Button08;
        internal System.Windows.Controls.Expander Expander04;
        internal System.Windows.Controls.Button Button09;
        internal System.Windows.Controls.Expander Expander05;
        internal System.Windows.Controls.Button Button10;
        internal System.Windows.Controls.Grid Grid04;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle11;
        internal System.Windows.Controls.StackPanel Panel02;
        /// <summary>
        /// A ListView is filled either through Items or through ItemsSource, not both. Changing
        /// Items while ItemsSource is set throws InvalidOperationException, so all code filling
        /// this list must use the same way.
        /// </summary>
        internal System.Windows.Controls.ListView ListPeriods;
        /// <summary>
        /// Separate TextBlock, not part of the list's items. Its visibility does not follow the
        /// list's item count by itself; code or bindings must switch it.
        /// </summary>
        internal System.Windows.Controls.TextBlock TextEmpty;
        internal System.Windows.Controls.StackPanel Panel03;
        internal System.Windows.Controls.Button Button11;
        internal System.Windows.Controls.Button Button12;
        internal System.Windows.Controls.Button Button13;
        internal System.Windows.Controls.Button Button14;
        internal System.Windows.Controls.Button Button15;
        internal System.Windows.Controls.Button Button16;
        internal System.Windows.Controls.Grid Grid05;
        /// <summary>
        /// Six toggle buttons, Toggle12 to Toggle17, declared together. As with the other
        /// ToggleButtons, each keeps its own IsChecked state.
        /// </summary>
        internal System.Windows.Controls.Primitives.ToggleButton Toggle12;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle13;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle14;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle15;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle16;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle17;
        internal System.Windows.Controls.ScrollViewer Scroller02;
        /// <summary>
        /// A list placed after the Scroller02 field. Whether scrolling comes from that viewer or
        /// from the ListView's own viewer depends on the layout, not on these fields.
        /// </summary>
        internal System.Windows.Controls.ListView ListSensors;
        internal System.Windows.Controls.TextBlock TextLabel03;
        internal System.Windows.Controls.StackPanel Panel04;
        internal System.Windows.Controls.Button Button17;
        internal System.Windows.Controls.Button Button18;
        internal System.Windows.Controls.Button Button19;
        internal System.Windows.Controls.Button Button20;
        internal System.Windows.Controls.Button Button21;
        internal System.Windows.Controls.Button Button22;
        internal System.Windows.Controls.Label Label02;
        /// <summary>
        /// ListView declared with a GridViewColumn field right after it, so code can reach that
        /// column object directly.
        /// </summary>
        internal System.Windows.Controls.ListView EntryListView;
        /// <summary>
        /// Keeping the column in a field lets code set its Width at run time. Width is a double in
        /// device-independent units, and double.NaN sizes the column to its content.
        /// </summary>
        internal System.Windows.Controls.GridViewColumn GridViewColumn01;
        /// <summary>
        /// Label separate from EntryListView's items; it shows or hides only when code or a binding
        /// changes its Visibility.
        /// </summary>
        internal System.Windows.Controls.Label EmptyListLabel;
        internal System.Windows.Controls.Grid Grid06;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle18;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle19;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle20;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle21;
        internal System.Windows.Controls.Button Button23;
        internal System.Windows.Controls.TextBlock TextLabel04;
        internal System.Windows.Controls.Grid Grid07;
        internal System.Windows.Controls.Grid Grid08;
        internal System.Windows.Controls.ScrollViewer Scroller03;
        /// <summary>
        /// First of eleven archive toggle buttons, from DataArchiveButton to OtherValuesButton.
        /// They are ToggleButtons, not RadioButtons, so checking one does not uncheck the rest; any
        /// one-at-a-time rule must come from code.
        /// </summary>
        internal System.Windows.Controls.Primitives.ToggleButton DataArchiveButton;
        internal System.Windows.Controls.Primitives.ToggleButton DailyArchiveButton;
        internal System.Windows.Controls.Primitives.ToggleButton MonthlyArchiveButton;
        internal System.Windows.Controls.Primitives.ToggleButton BillingArchiveButton;
        internal System.Windows.Controls.Primitives.ToggleButton InstantBinaryButton;
        internal System.Windows.Controls.Primitives.ToggleButton ExtremeArchiveButton;
        internal System.Windows.Controls.Primitives.ToggleButton InstantValueButton;
        internal System.Windows.Controls.Primitives.ToggleButton DeviceStateButton;
        internal System.Windows.Controls.Primitives.ToggleButton DeviceInputButton;
        internal System.Windows.Controls.Primitives.ToggleButton AnalogButton;
        internal System.Windows.Controls.Primitives.ToggleButton OtherValuesButton;
        /// <summary>
        /// ListView declared after the eleven archive toggle buttons. As with the other lists,
        /// Items and ItemsSource cannot both be used to fill it.
        /// </summary>
        internal System.Windows.Controls.ListView ItemsListView;
        internal System.Windows.Controls.GroupBox GroupBox01;
        internal System.Windows.Controls.StackPanel Panel05;
        internal System.Windows.Controls.Label Label03;
        internal System.Windows.Controls.Grid Grid09;
        internal System.Windows.Controls.Label Label04;
        /// <summary>
        /// CheckBox.IsChecked is a nullable bool. A test such as IsChecked == true treats the
        /// indeterminate state (null) as unchecked, and null occurs only when IsThreeState is on or
        /// code sets it.
        /// </summary>
        internal System.Windows.Controls.CheckBox CheckBox01;
        internal System.Windows.Controls.Grid Grid10;
        /// <summary>
        /// DataGrid reference. Edits in a DataGrid cell reach a bound item only when the edit is
        /// committed, for example when focus leaves the row or CommitEdit is called.
        /// </summary>
        internal System.Windows.Controls.DataGrid DataGrid01;
        internal System.Windows.Controls.Button Button24;
        internal System.Windows.Controls.Button Button25;
        internal System.Windows.Controls.TextBlock TextLabel05;
        internal System.Windows.Controls.Grid Grid11;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle33;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle34;
        /// <summary>
        /// Output list followed by a TextBlock field, TextLabel06. Like other ListViews here, it
        /// must be filled by one mechanism only.
        /// </summary>
        internal System.Windows.Controls.ListView ListOutputs;
        internal System.Windows.Controls.TextBlock TextLabel06;
        internal System.Windows.Controls.Grid Grid12;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle35;
        internal System.Windows.Controls.Grid Grid13;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle36;
        /// <summary>
        /// List declared after Toggle36 and followed by TextLabel07. Selection is read through
        /// SelectedItem or SelectedIndex, which is -1 when no row is selected.
        /// </summary>
        internal System.Windows.Controls.ListView ListLimits;
        internal System.Windows.Controls.TextBlock TextLabel07;
        internal System.Windows.Controls.StackPanel Panel06;
        internal System.Windows.Controls.Button Button26;
        internal System.Windows.Controls.Button Button27;
        internal System.Windows.Controls.Button Button28;
        internal System.Windows.Controls.Button Button29;
        internal System.Windows.Controls.Button Button30;
        internal System.Windows.Controls.Button Button31;
        internal System.Windows.Controls.Grid Grid14;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle37;
        /// <summary>
        /// Gas toggle declared among Toggle37 to Toggle42 rather than with GasToggle1 to
        /// GasToggle10. Code that loops over the gas toggles by name or number must include it
        /// separately.
        /// </summary>
        internal System.Windows.Controls.Primitives.ToggleButton GasToggle11;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle39;
        internal System.Windows.Controls.TextBlock TextLabel08;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle40;
        internal System.Windows.Controls.TextBlock TextLabel09;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle41;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle42;
        internal System.Windows.Controls.ListView ListView07;
        internal System.Windows.Controls.Grid Grid15;
        /// <summary>
        /// TreeView.SelectedItem is read-only. To select a node from code, the IsSelected property
        /// of its TreeViewItem is set instead, which requires that item's container to exist.
        /// </summary>
        internal System.Windows.Controls.TreeView TreeView01;
        /// <summary>
        /// ContextMenu kept in a field so code can reach it and its items directly. A context menu
        /// is not in the window's visual tree while closed, so it shows only when opened.
        /// </summary>
        internal System.Windows.Controls.ContextMenu ContextMenu01;
        /// <summary>
        /// First of 86 menu items, MenuItem01 to MenuItem86, each held in its own field. This lets
        /// code set Visibility, IsEnabled or IsChecked on any single item without searching the
        /// menu.
        /// </summary>
        internal System.Windows.Controls.MenuItem MenuItem01;
        internal System.Windows.Controls.MenuItem MenuItem02;
        internal System.Windows.Controls.MenuItem MenuItem03;
        internal System.Windows.Controls.MenuItem MenuItem04;
        internal System.Windows.Controls.MenuItem MenuItem05;
        internal System.Windows.Controls.MenuItem MenuItem06;
        internal System.Windows.Controls.MenuItem MenuItem07;
        internal System.Windows.Controls.MenuItem MenuItem08;
        internal System.Windows.Controls.MenuItem MenuItem09;
        internal System.Windows.Controls.MenuItem MenuItem10;
        internal System.Windows.Controls.MenuItem MenuItem11;
        internal System.Windows.Controls.MenuItem MenuItem12;
        internal System.Windows.Controls.MenuItem MenuItem13;
        internal System.Windows.Controls.MenuItem MenuItem14;
        internal System.Windows.Controls.MenuItem MenuItem15;
        internal System.Windows.Controls.MenuItem MenuItem16;
        internal System.Windows.Controls.MenuItem MenuItem17;
        internal System.Windows.Controls.MenuItem MenuItem18;
        internal System.Windows.Controls.MenuItem MenuItem19;
        internal System.Windows.Controls.MenuItem MenuItem20;
        internal System.Windows.Controls.MenuItem MenuItem21;
        internal System.Windows.Controls.MenuItem MenuItem22;
        internal System.Windows.Controls.MenuItem MenuItem23;
        internal System.Windows.Controls.MenuItem MenuItem24;
        internal System.Windows.Controls.MenuItem MenuItem25;
        internal System.Windows.Controls.MenuItem MenuItem26;
        internal System.Windows.Controls.MenuItem MenuItem27;
        internal System.Windows.Controls.MenuItem MenuItem28;
        internal System.Windows.Controls.MenuItem MenuItem29;
        internal System.Windows.Controls.MenuItem MenuItem30;
        internal System.Windows.Controls.MenuItem MenuItem31;
        internal System.Windows.Controls.MenuItem MenuItem32;
        internal System.Windows.Controls.MenuItem MenuItem33;
        internal System.Windows.Controls.MenuItem MenuItem34;
        internal System.Windows.Controls.MenuItem MenuItem35;
        internal System.Windows.Controls.MenuItem MenuItem36;
        internal System.Windows.Controls.MenuItem MenuItem37;
        internal System.Windows.Controls.MenuItem MenuItem38;
        internal System.Windows.Controls.MenuItem MenuItem39;
        internal System.Windows.Controls.MenuItem MenuItem40;
        internal System.Windows.Controls.MenuItem MenuItem41;
        internal System.Windows.Controls.MenuItem MenuItem42;
        internal System.Windows.Controls.MenuItem MenuItem43;
        internal System.Windows.Controls.MenuItem MenuItem44;
        internal System.Windows.Controls.MenuItem MenuItem45;
        internal System.Windows.Controls.MenuItem MenuItem46;
        internal System.Windows.Controls.MenuItem MenuItem47;
        internal System.Windows.Controls.MenuItem MenuItem48;
        internal System.Windows.Controls.MenuItem MenuItem49;
        internal System.Windows.Controls.MenuItem MenuItem50;
        internal System.Windows.Controls.MenuItem MenuItem51;
        internal System.Windows.Controls.MenuItem MenuItem52;
        internal System.Windows.Controls.MenuItem MenuItem53;
        internal System.Windows.Controls.MenuItem MenuItem54;
        internal System.Windows.Controls.MenuItem MenuItem55;
        internal System.Windows.Controls.MenuItem MenuItem56;
        internal System.Windows.Controls.MenuItem MenuItem57;
        internal System.Windows.Controls.MenuItem MenuItem58;
        internal System.Windows.Controls.MenuItem MenuItem59;
        internal System.Windows.Controls.MenuItem MenuItem60;
        internal System.Windows.Controls.MenuItem MenuItem61;
        internal System.Windows.Controls.MenuItem MenuItem62;
        internal System.Windows.Controls.MenuItem MenuItem63;
        internal System.Windows.Controls.MenuItem MenuItem64;
        internal System.Windows.Controls.MenuItem MenuItem65;
        internal System.Windows.Controls.MenuItem MenuItem66;
        internal System.Windows.Controls.MenuItem MenuItem67;
        internal System.Windows.Controls.MenuItem MenuItem68;
        internal System.Windows.Controls.MenuItem MenuItem69;
        internal System.Windows.Controls.MenuItem MenuItem70;
        internal System.Windows.Controls.MenuItem MenuItem71;
        internal System.Windows.Controls.MenuItem MenuItem72;
        internal System.Windows.Controls.MenuItem MenuItem73;
        internal System.Windows.Controls.MenuItem MenuItem74;
        internal System.Windows.Controls.MenuItem MenuItem75;
        internal System.Windows.Controls.MenuItem MenuItem76;
        internal System.Windows.Controls.MenuItem MenuItem77;
        internal System.Windows.Controls.MenuItem MenuItem78;
        internal System.Windows.Controls.MenuItem MenuItem79;
        internal System.Windows.Controls.MenuItem MenuItem80;
        internal System.Windows.Controls.MenuItem MenuItem81;
        internal System.Windows.Controls.MenuItem MenuItem82;
        internal System.Windows.Controls.MenuItem MenuItem83;
        internal System.Windows.Controls.MenuItem MenuItem84;
        internal System.Windows.Controls.MenuItem MenuItem85;
        internal System.Windows.Controls.MenuItem MenuItem86;
        /// <summary>
        /// ListView with its own column field, GridViewColumn02, declared right after it, like
        /// EntryListView and GridViewColumn01.
        /// </summary>
        internal System.Windows.Controls.ListView ListView08;
        internal System.Windows.Controls.GridViewColumn GridViewColumn02;
        internal System.Windows.Controls.StackPanel Panel07;
        /// <summary>
        /// In WPF, RadioButtons with the same GroupName, or with no GroupName and the same parent,
        /// uncheck each other. Which of Radio01 to Radio03 form a group therefore depends on the
        /// markup, not on these fields.
        /// </summary>
        internal System.Windows.Controls.RadioButton Radio01;
        internal System.Windows.Controls.RadioButton Radio02;
        internal System.Windows.Controls.RadioButton Radio03;
        internal System.Windows.Controls.StackPanel Panel08;
        /// <summary>
        /// Image reference; its Source property can be replaced at run time to change the picture
        /// shown.
        /// </summary>
        internal System.Windows.Controls.Image Image01;
        /// <summary>
        /// TextBox.Text is always a string. Numbers typed here must be parsed, and parsing can fail
        /// on empty or malformed input.
        /// </summary>
        internal System.Windows.Controls.TextBox TextBox01;
        /// <summary>
        /// ScrollViewer followed by ActionsPanel and several radio buttons. Holding it in a field
        /// lets code scroll it, for example back to the top.
        /// </summary>
        internal System.Windows.Controls.ScrollViewer DetailScroll;
        internal System.Windows.Controls.StackPanel ActionsPanel;
        internal System.Windows.Controls.RadioButton Radio04;
        internal System.Windows.Controls.RadioButton Radio05;
        internal System.Windows.Controls.Label Label05;
        /// <summary>
        /// GroupBox reference. Disabling it with IsEnabled false also disables every control inside
        /// it, because IsEnabled passes down to child elements.
        /// </summary>
        internal System.Windows.Controls.GroupBox DetailsGroup;
        internal System.Windows.Controls.StackPanel Panel10;
        internal System.Windows.Controls.StackPanel Panel11;
        /// <summary>
        /// Five toggle buttons, Toggle43 to Toggle47. As ToggleButtons, each keeps its own checked
        /// state.
        /// </summary>
        internal System.Windows.Controls.Primitives.ToggleButton Toggle43;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle44;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle45;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle46;
        internal System.Windows.Controls.Primitives.ToggleButton Toggle47;
        internal System.Windows.Controls.StackPanel IndexPanel;
        internal System.Windows.Controls.Label Label06;
        /// <summary>
        /// ComboBox.SelectedIndex is -1 when nothing is selected. Code that uses the index to look
        /// up a value in an array or list must handle -1.
        /// </summary>
        internal System.Windows.Controls.ComboBox ComboBox01;
        internal System.Windows.Controls.StackPanel Panel13;
        internal System.Windows.Controls.Label Label07;
        internal System.Windows.Controls.TextBox TextBox02;
        internal System.Windows.Controls.StackPanel NamePanel;
        /// <summary>
        /// Text from NameTextBox and DesignationTextBox arrives as plain strings. Any length limit
        /// or character rule would have to come from MaxLength or from code that reads them.
        /// </summary>
        internal System.Windows.Controls.TextBox NameTextBox;
        internal System.Windows.Controls.StackPanel LabelPanel;
        internal System.Windows.Controls.TextBox DesignationTextBox;
        internal System.Windows.Controls.StackPanel Panel16;
        internal System.Windows.Controls.Label Label08;
        /// <summary>
        /// One of two channel combo boxes; ChannelCombo, declared further down, is a different
        /// control. Setting one does not change the other.
        /// </summary>
        internal System.Windows.Controls.ComboBox ChannelComboBox;
        internal System.Windows.Controls.StackPanel Panel17;
        internal System.Windows.Controls.Label Label09;
        internal System.Windows.Controls.ComboBox ComboBox03;
        internal System.Windows.Controls.StackPanel IntegerPanel;
        internal System.Windows.Controls.Label InfoLabel;
        internal System.Windows.Controls.ComboBox ComboBox04;
        internal System.Windows.Controls.StackPanel InfoPanel;
        internal System.Windows.Controls.Label Label11;
        internal System.Windows.Controls.TextBox TextBox05;
        internal System.Windows.Controls.Image Image02;
        internal System.Windows.Controls.StackPanel Panel20;
        /// <summary>
        /// Units text box held in a field, so code can read or set its Text directly.
        /// </summary>
        internal System.Windows.Controls.TextBox UnitsTextBox;
        internal System.Windows.Controls.StackPanel Panel21;
        /// <summary>
        /// DigitTextBox and InverseDigitTextBox are separate TextBoxes, each followed by a combo
        /// box and a label. Nothing in these declarations keeps their values consistent with each
        /// other.
        /// </summary>
        internal System.Windows.Controls.TextBox DigitTextBox;
        internal System.Windows.Controls.ComboBox ComboBox05;
        internal System.Windows.Controls.Label Label12;
        internal System.Windows.Controls.TextBox InverseDigitTextBox;
        internal System.Windows.Controls.ComboBox ComboBox06;
        internal System.Windows.Controls.Label Label13;
        internal System.Windows.Controls.StackPanel Panel22;
        internal System.Windows.Controls.TextBox DigitValueTextBox;
        internal System.Windows.Controls.StackPanel DigitPanel;
        /// <summary>
        /// Category ComboBox. Reading SelectedItem gives an object that must be cast to the type of
        /// the items placed in the box.
        /// </summary>
        internal System.Windows.Controls.ComboBox CategoryComboBox;
        internal System.Windows.Controls.StackPanel Panel24;
        /// <summary>
        /// Serial number text box; its content is a string, so no digits are lost or changed until
        /// code parses it.
        /// </summary>
        internal System.Windows.Controls.TextBox SerialNumberTextBox;
        internal System.Windows.Controls.StackPanel Panel25;
        internal System.Windows.Controls.ComboBox ComboBox08;
        internal System.Windows.Controls.StackPanel Panel26;
        /// <summary>
        /// ComboBox for the decimals setting. As with all combo boxes here, SelectedIndex is -1
        /// when nothing is selected.
        /// </summary>
        internal System.Windows.Controls.ComboBox DecimalsComboBox;
        internal System.Windows.Controls.StackPanel MaxFlowPanel;
        /// <summary>
        /// double.Parse and double.TryParse use the current culture by default, so the same typed
        /// text, such as "1,5", can give different numbers on machines with different decimal
        /// separators. The same applies to MinFlowTextBox.
        /// </summary>
        internal System.Windows.Controls.TextBox MaxFlowTextBox;
        internal System.Windows.Controls.Label Label14;
        internal System.Windows.Controls.StackPanel MinFlowPanel;
        internal System.Windows.Controls.TextBox MinFlowTextBox;
        internal System.Windows.Controls.Label Label15;
        internal System.Windows.Controls.StackPanel Panel29;
        /// <summary>
        /// A CheckBox in its own panel; IsChecked is a nullable bool, as with the other check
        /// boxes.
        /// </summary>
        internal System.Windows.Controls.CheckBox CheckBox02;
        internal System.Windows.Controls.StackPanel AdminPanel;
        internal System.Windows.Controls.ComboBox ComboBox10;
        internal System.Windows.Controls.StackPanel Panel31;
        internal System.Windows.Controls.TextBox TargetTextBox;
        internal System.Windows.Controls.StackPanel Panel32;
        internal System.Windows.Controls.ComboBox ComboBox11;
        internal System.Windows.Controls.StackPanel Panel33;
        internal System.Windows.Controls.ComboBox ComboBox12;
        internal System.Windows.Controls.StackPanel Panel34;
        internal System.Windows.Controls.Label Label16;
        internal System.Windows.Controls.TextBox TextBox14;
        internal System.Windows.Controls.Label Label17;
        internal System.Windows.Controls.StackPanel Panel35;
        internal System.Windows.Controls.Label Label18;
        internal System.Windows.Controls.TextBox TextBox15;
        internal System.Windows.Controls.Label Label19;
        internal System.Windows.Controls.StackPanel Panel36;
        internal System.Windows.Controls.Label Label20;
        internal System.Windows.Controls.TextBox TextBox16;
        internal System.Windows.Controls.StackPanel Panel37;
        internal System.Windows.Controls.Button Button32;
        internal System.Windows.Controls.Button Button33;
        /// <summary>
        /// TextBlock for display only; the user cannot type into it, so its text changes only
        /// through code or a binding.
        /// </summary>
        internal System.Windows.Controls.TextBlock SummaryText;
        internal System.Windows.Controls.StackPanel Panel38;
        internal System.Windows.Controls.Label Label21;
        /// <summary>
        /// One of 21 Panel, Label and TextBox triples declared in a row, from Panel38 with Label21
        /// and TextBox17 through Panel58 with Label41 and TextBox37. Each label and text box has
        /// its own field, so code can hide a row through its panel or change a caption without
        /// touching the others.
        /// </summary>
        internal System.Windows.Controls.TextBox TextBox17;
        internal System.Windows.Controls.StackPanel Panel39;
        internal System.Windows.Controls.Label Label22;
        internal System.Windows.Controls.TextBox TextBox18;
        internal System.Windows.Controls.StackPanel Panel40;
        internal System.Windows.Controls.Label Label23;
        internal System.Windows.Controls.TextBox TextBox19;
        internal System.Windows.Controls.StackPanel Panel41;
        internal System.Windows.Controls.Label Label24;
        internal System.Windows.Controls.TextBox TextBox20;
        internal System.Windows.Controls.StackPanel Panel42;
        internal System.Windows.Controls.Label Label25;
        internal System.Windows.Controls.TextBox TextBox21;
        internal System.Windows.Controls.StackPanel Panel43;
        internal System.Windows.Controls.Label Label26;
        internal System.Windows.Controls.TextBox TextBox22;
        internal System.Windows.Controls.StackPanel Panel44;
        internal System.Windows.Controls.Label Label27;
        internal System.Windows.Controls.TextBox TextBox23;
        internal System.Windows.Controls.StackPanel Panel45;
        internal System.Windows.Controls.Label Label28;
        internal System.Windows.Controls.TextBox TextBox24;
        internal System.Windows.Controls.StackPanel Panel46;
        internal System.Windows.Controls.Label Label29;
        internal System.Windows.Controls.TextBox TextBox25;
        internal System.Windows.Controls.StackPanel Panel47;
        internal System.Windows.Controls.Label Label30;
        internal System.Windows.Controls.TextBox TextBox26;
        internal System.Windows.Controls.StackPanel Panel48;
        internal System.Windows.Controls.Label Label31;
        internal System.Windows.Controls.TextBox TextBox27;
        internal System.Windows.Controls.StackPanel Panel49;
        internal System.Windows.Controls.Label Label32;
        internal System.Windows.Controls.TextBox TextBox28;
        internal System.Windows.Controls.StackPanel Panel50;
        internal System.Windows.Controls.Label Label33;
        internal System.Windows.Controls.TextBox TextBox29;
        internal System.Windows.Controls.StackPanel Panel51;
        internal System.Windows.Controls.Label Label34;
        internal System.Windows.Controls.TextBox TextBox30;
        internal System.Windows.Controls.StackPanel Panel52;
        internal System.Windows.Controls.Label Label35;
        internal System.Windows.Controls.TextBox TextBox31;
        internal System.Windows.Controls.StackPanel Panel53;
        internal System.Windows.Controls.Label Label36;
        internal System.Windows.Controls.TextBox TextBox32;
        internal System.Windows.Controls.StackPanel Panel54;
        internal System.Windows.Controls.Label Label37;
        internal System.Windows.Controls.TextBox TextBox33;
        internal System.Windows.Controls.StackPanel Panel55;
        internal System.Windows.Controls.Label Label38;
        internal System.Windows.Controls.TextBox TextBox34;
        internal System.Windows.Controls.StackPanel Panel56;
        internal System.Windows.Controls.Label Label39;
        internal System.Windows.Controls.TextBox TextBox35;
        internal System.Windows.Controls.StackPanel Panel57;
        internal System.Windows.Controls.Label Label40;
        internal System.Windows.Controls.TextBox TextBox36;
        internal System.Windows.Controls.StackPanel Panel58;
        internal System.Windows.Controls.Label Label41;
        internal System.Windows.Controls.TextBox TextBox37;
        internal System.Windows.Controls.StackPanel Panel59;
        internal System.Windows.Controls.ComboBox ComboBox13;
        internal System.Windows.Controls.StackPanel Panel60;
        internal System.Windows.Controls.TextBox TextBox38;
        internal System.Windows.Controls.TextBox TextBox39;
        internal System.Windows.Controls.StackPanel Panel61;
        internal System.Windows.Controls.TextBox TextBox40;
        internal System.Windows.Controls.TextBox TextBox41;
        internal System.Windows.Controls.StackPanel Panel62;
        internal System.Windows.Controls.TextBox TextBox42;
        internal System.Windows.Controls.StackPanel Panel63;
        internal System.Windows.Controls.TextBox TextBox43;
        internal System.Windows.Controls.StackPanel Panel64;
        /// <summary>
        /// CheckBox03 and CheckBox04 each sit in their own panel field, so code can hide a check
        /// box by collapsing its panel.
        /// </summary>
        internal System.Windows.Controls.CheckBox CheckBox03;
        internal System.Windows.Controls.StackPanel DigitalPanel;
        internal System.Windows.Controls.CheckBox CheckBox04;
        internal System.Windows.Controls.StackPanel Panel66;
        internal System.Windows.Controls.ComboBox ComboBox14;
        internal System.Windows.Controls.StackPanel Panel67;
        /// <summary>
        /// NoteBox is a TextBox, so multi-line entry depends on its AcceptsReturn and TextWrapping
        /// settings.
        /// </summary>
        internal System.Windows.Controls.TextBox NoteBox;
        internal System.Windows.Controls.StackPanel Panel68;
        internal System.Windows.Controls.ComboBox ComboBox15;
        internal System.Windows.Controls.StackPanel ChangePanel;
        internal System.Windows.Controls.CheckBox CheckBox05;
        internal System.Windows.Controls.StackPanel Panel70;
        /// <summary>
        /// Two TextBlocks for display only, next to each other in Panel70. Their text changes only
        /// through code or a binding.
        /// </summary>
        internal System.Windows.Controls.TextBlock TemperatureText1;
        internal System.Windows.Controls.TextBlock TemperatureText2;
        internal System.Windows.Controls.StackPanel Panel71;
        internal System.Windows.Controls.TextBox TextBox45;
        internal System.Windows.Controls.Label Label42;
        internal System.Windows.Controls.StackPanel Panel72;
        internal System.Windows.Controls.TextBox TextBox46;
        internal System.Windows.Controls.Label Label43;
        internal System.Windows.Controls.StackPanel Panel73;
        internal System.Windows.Controls.StackPanel Panel74;
        internal System.Windows.Controls.Label Label44;
        internal System.Windows.Controls.TextBox TextBox47;
        internal System.Windows.Controls.Button Button34;
        internal System.Windows.Controls.StackPanel Panel75;
        internal System.Windows.Controls.Label Label45;
        internal System.Windows.Controls.ComboBox ComboBox16;
        internal System.Windows.Controls.StackPanel Panel76;
        internal System.Windows.Controls.StackPanel Panel77;
        internal System.Windows.Controls.Label Label46;
        internal System.Windows.Controls.TextBox TextBox48;
        internal System.Windows.Controls.Label Label47;
        internal System.Windows.Controls.Button Button35;
        internal System.Windows.Controls.StackPanel Panel78;
        internal System.Windows.Controls.Label Label48;
        internal System.Windows.Controls.ComboBox ComboBox17;
        internal System.Windows.Controls.StackPanel Panel79;
        internal System.Windows.Controls.CheckBox CheckBox06;
        internal System.Windows.Controls.StackPanel Panel80;
        internal System.Windows.Controls.ComboBox ComboBox18;
        internal System.Windows.Controls.TextBox TextBox49;
        internal System.Windows.Controls.Label Label49;
        internal System.Windows.Controls.ComboBox ComboBox19;
        internal System.Windows.Controls.TextBox TextBox50;
        internal System.Windows.Controls.Label Label50;
        internal System.Windows.Controls.ComboBox ComboBox20;
        internal System.Windows.Controls.TextBox TextBox51;
        internal System.Windows.Controls.StackPanel Panel81;
        internal System.Windows.Controls.ComboBox ComboBox21;
        internal System.Windows.Controls.StackPanel ModePanel;
        internal System.Windows.Controls.Label DetailLabel;
        internal System.Windows.Controls.StackPanel Panel83;
        internal System.Windows.Controls.Label Label52;
        internal System.Windows.Controls.TextBox TextBox52;
        internal System.Windows.Controls.Label Label53;
        internal System.Windows.Controls.TextBox TextBox53;
        internal System.Windows.Controls.Label Label54;
        internal System.Windows.Controls.TextBox TextBox54;
        internal System.Windows.Controls.StackPanel Panel84;
        internal System.Windows.Controls.ComboBox BitControlComboBox;
        internal System.Windows.Controls.StackPanel Panel85;
        internal System.Windows.Controls.TextBox TextBox55;
        internal System.Windows.Controls.StackPanel Panel86;
        internal System.Windows.Controls.TextBox TextBox56;
        internal System.Windows.Controls.StackPanel DurationPanel;
        /// <summary>
        /// Duration text box; its content is a string, and an empty entry gives an empty string,
        /// not zero.
        /// </summary>
        internal System.Windows.Controls.TextBox DurationBox;
        internal System.Windows.Controls.StackPanel Panel88;
        internal System.Windows.Controls.CheckBox CheckBox07;
        internal System.Windows.Controls.StackPanel Panel89;
        internal System.Windows.Controls.Label Label55;
        internal System.Windows.Controls.TextBox TextBox58;
        internal System.Windows.Controls.StackPanel Panel90;
        internal System.Windows.Controls.CheckBox CheckBox08;
        internal System.Windows.Controls.StackPanel Panel91;
        internal System.Windows.Controls.TextBox TextBox59;
        internal System.Windows.Controls.StackPanel Panel92;
        internal System.Windows.Controls.ComboBox ComboBox23;
        internal System.Windows.Controls.StackPanel Panel93;
        internal System.Windows.Controls.Button Button36;
        internal System.Windows.Controls.TextBox TextBox60;
        internal System.Windows.Controls.TextBox TextBox61;
        internal System.Windows.Controls.Label Label56;
        internal System.Windows.Controls.TextBox TextBox62;
        internal System.Windows.Controls.Label Label57;
        internal System.Windows.Controls.TextBox TextBox63;
        internal System.Windows.Controls.TextBox TextBox64;
        internal System.Windows.Controls.Label Label58;
        internal System.Windows.Controls.TextBox TextBox65;
        internal System.Windows.Controls.TextBox TextBox66;
        internal System.Windows.Controls.Label Label59;
        internal System.Windows.Controls.TextBox TextBox67;
        internal System.Windows.Controls.TextBox TextBox68;
        internal System.Windows.Controls.StackPanel Panel94;
        internal System.Windows.Controls.ComboBox ComboBox24;
        internal System.Windows.Controls.ComboBox ComboBox25;
        internal System.Windows.Controls.CheckBox CheckBox09;
        internal System.Windows.Controls.ComboBox ComboBox26;
        internal System.Windows.Controls.StackPanel Panel95;
        internal System.Windows.Controls.TextBox TextBox69;
        internal System.Windows.Controls.StackPanel Panel96;
        internal System.Windows.Controls.TextBox TextBox70;
        internal System.Windows.Controls.TextBlock TextLabel13;
        internal System.Windows.Controls.TextBlock TextLabel14;
        internal System.Windows.Controls.StackPanel Panel97;
        internal System.Windows.Controls.StackPanel Panel98;
        internal System.Windows.Controls.ComboBox ComboBox27;
        internal System.Windows.Controls.StackPanel Panel99;
        internal System.Windows.Controls.ComboBox ComboBox28;
        internal System.Windows.Controls.StackPanel Panel100;
        internal System.Windows.Controls.ComboBox ComboBox29;
        internal System.Windows.Controls.StackPanel Panel101;
        internal System.Windows.Controls.ComboBox ComboBox30;
        internal System.Windows.Controls.StackPanel Panel102;
        internal System.Windows.Controls.ComboBox ComboBox31;
        internal System.Windows.Controls.ComboBox ComboBox32;
        internal System.Windows.Controls.ComboBox ComboBox33;
        /// <summary>
        /// ComboBox for the archive period. The selected entry is read through SelectedItem or
        /// SelectedIndex, and SelectedIndex is -1 when empty.
        /// </summary>
        internal System.Windows.Controls.ComboBox ArchivePeriodCombo;
        internal System.Windows.Controls.ComboBox ComboBox35;
        internal System.Windows.Controls.TextBox TextBox71;
        internal System.Windows.Controls.StackPanel Panel103;
        internal System.Windows.Controls.ComboBox ComboBox36;
        internal System.Windows.Controls.StackPanel Panel104;
        internal System.Windows.Controls.ComboBox ComboBox37;
        internal System.Windows.Controls.StackPanel Panel105;
        /// <summary>
        /// Second channel combo box, separate from ChannelComboBox; each keeps its own selection
        /// and item list.
        /// </summary>
        internal System.Windows.Controls.ComboBox ChannelCombo;
        internal System.Windows.Controls.StackPanel Panel106;
        internal System.Windows.Controls.ComboBox ComboBox39;
        internal System.Windows.Controls.StackPanel Panel107;
        internal System.Windows.Controls.CheckBox CheckBox10;
        internal System.Windows.Controls.StackPanel FlagPanel;
        internal System.Windows.Controls.CheckBox CheckBox11;
        internal System.Windows.Controls.StackPanel Panel109;
        internal System.Windows.Controls.CheckBox CheckBox12;
        internal System.Windows.Controls.TextBlock TextLabel15;
        internal System.Windows.Controls.TextBlock TextLabel16;
        internal System.Windows.Controls.StackPanel Panel110;
        internal System.Windows.Controls.TextBlock TextLabel17;
        internal System.Windows.Controls.TextBlock TextLabel18;
        internal System.Windows.Controls.TextBlock TextLabel19;
        internal System.Windows.Controls.TextBlock TextLabel20;
        internal System.Windows.Controls.TextBlock TextLabel21;
        internal System.Windows.Controls.TextBlock TextLabel22;
        internal System.Windows.Controls.TextBlock TextLabel23;
        internal System.Windows.Controls.TextBlock TextLabel24;
        internal System.Windows.Controls.TextBlock TextLabel25;
        internal System.Windows.Controls.TextBlock TextLabel26;
        internal System.Windows.Controls.StackPanel Panel111;
        internal System.Windows.Controls.CheckBox CheckBox13;
        internal System.Windows.Controls.StackPanel Panel112;
        internal System.Windows.Controls.CheckBox CheckBox14;
        internal System.Windows.Controls.StackPanel Panel113;
        internal System.Windows.Controls.ComboBox ComboBox40;
        internal System.Windows.Controls.StackPanel Panel114;
        internal System.Windows.Controls.ComboBox ComboBox41;
        internal System.Windows.Controls.StackPanel Panel115;
        /// <summary>
        /// Address ComboBox. With IsEditable off, the user can only pick an existing item.
        /// </summary>
        internal System.Windows.Controls.ComboBox AddressCombo;
        internal System.Windows.Controls.StackPanel Panel116;
        internal System.Windows.Controls.TextBox TextBox72;
        internal System.Windows.Controls.StackPanel Panel117;
        internal System.Windows.Controls.TextBox TextBox73;
        internal System.Windows.Controls.StackPanel Panel118;
        internal System.Windows.Controls.Label Label60;
        internal System.Windows.Controls.ComboBox ComboBox43;
        internal System.Windows.Controls.StackPanel Panel119;
        internal System.Windows.Controls.TextBox TextBox74;
        internal System.Windows.Controls.StackPanel Panel120;
        internal System.Windows.Controls.TextBox TextBox75;
        internal System.Windows.Controls.StackPanel Panel121;
        internal System.Windows.Controls.Label Label61;
        internal System.Windows.Controls.StackPanel Panel122;
        internal System.Windows.Controls.StackPanel Panel123;
        internal System.Windows.Controls.ComboBox ComboBox44;
        internal System.Windows.Controls.StackPanel Panel124;
        internal System.Windows.Controls.ComboBox ComboBox45;
        internal System.Windows.Controls.StackPanel Panel125;
        internal System.Windows.Controls.CheckBox CheckBox15;
        internal System.Windows.Controls.StackPanel Panel126;
        internal System.Windows.Controls.ComboBox ComboBox46;
        internal System.Windows.Controls.StackPanel Panel127;
        internal System.Windows.Controls.CheckBox CheckBox16;
        /// <summary>
        /// WrapPanel followed by a Label and a Button. A WrapPanel moves children to a new line
        /// when the width runs out, so their positions change with the window size.
        /// </summary>
        internal System.Windows.Controls.WrapPanel WrapPanel01;
        internal System.Windows.Controls.Label Label62;
        internal System.Windows.Controls.Button Button37;
        /// <summary>
        /// Panel with many related fields declared after it. Setting Visibility on a panel affects
        /// all its children at once.
        /// </summary>
        internal System.Windows.Controls.StackPanel ModemPanel;
        internal System.Windows.Controls.StackPanel Panel129;
        internal System.Windows.Controls.ComboBox ComboBox47;
        internal System.Windows.Controls.StackPanel Panel130;
        internal System.Windows.Controls.CheckBox CheckBox17;
        internal System.Windows.Controls.StackPanel Panel131;
        internal System.Windows.Controls.TextBox TextBox76;
        internal System.Windows.Controls.StackPanel Panel132;
        internal System.Windows.Controls.CheckBox CheckBox18;
        internal System.Windows.Controls.StackPanel Panel133;
        internal System.Windows.Controls.TextBox TextBox77;
        internal System.Windows.Controls.StackPanel Panel134;
        internal System.Windows.Controls.TextBox TextBox78;
        internal System.Windows.Controls.StackPanel Panel135;
        internal System.Windows.Controls.TextBox TextBox79;
        internal System.Windows.Controls.StackPanel Panel136;
        internal System.Windows.Controls.CheckBox CheckBox19;
        internal System.Windows.Controls.StackPanel Panel137;
        internal System.Windows.Controls.TextBox TextBox80;
        internal System.Windows.Controls.StackPanel Panel138;
        internal System.Windows.Controls.TextBox TextBox81;
        internal System.Windows.Controls.StackPanel Panel139;
        internal System.Windows.Controls.TextBox TextBox82;
        internal System.Windows.Controls.StackPanel Panel140;
        internal System.Windows.Controls.TextBox TextBox83;
        internal System.Windows.Controls.WrapPanel WrapPanel02;
        internal System.Windows.Controls.StackPanel Panel141;
        internal System.Windows.Controls.Button Button38;
        internal System.Windows.Controls.StackPanel Panel142;
        internal System.Windows.Controls.Button Button39;
        internal System.Windows.Controls.StackPanel Panel143;
        internal System.Windows.Controls.StackPanel Panel144;
        internal System.Windows.Controls.StackPanel Panel145;
        internal System.Windows.Controls.TextBox TextBox84;
        internal System.Windows.Controls.StackPanel Panel146;
        internal System.Windows.Controls.TextBox TextBox85;
        internal System.Windows.Controls.StackPanel Panel147;
        internal System.Windows.Controls.TextBox TextBox86;
        internal System.Windows.Controls.StackPanel Panel148;
        internal System.Windows.Controls.ComboBox ComboBox48;
        internal System.Windows.Controls.Label Label63;
        internal System.Windows.Controls.TextBox TextBox87;
        internal System.Windows.Controls.StackPanel Panel149;
        internal System.Windows.Controls.CheckBox CheckBox20;
        internal System.Windows.Controls.TextBox TextBox88;
        internal System.Windows.Controls.Label Label64;
        internal System.Windows.Controls.TextBox TextBox89;
        internal System.Windows.Controls.StackPanel Panel150;
        internal System.Windows.Controls.TextBox TextBox90;
        internal System.Windows.Controls.TextBox TextBox91;
        internal System.Windows.Controls.StackPanel Panel151;
        internal System.Windows.Controls.StackPanel Panel152;
        internal System.Windows.Controls.ComboBox ComboBox49;
        internal System.Windows.Controls.StackPanel Panel153;
        internal System.Windows.Controls.ComboBox ComboBox50;
        internal System.Windows.Controls.StackPanel Panel154;
        /// <summary>
        /// Authentication mode ComboBox. SelectedIndex is -1 until something is picked or set from
        /// code.
        /// </summary>
        internal System.Windows.Controls.ComboBox AuthModeCombo;
        internal System.Windows.Controls.StackPanel Panel155;
        internal System.Windows.Controls.TextBox TextBox92;
        internal System.Windows.Controls.StackPanel Panel156;
        internal System.Windows.Controls.CheckBox CheckBox21;
        internal System.Windows.Controls.StackPanel Panel157;
        /// <summary>
        /// ExpressionTextBox holds raw text. Any parsing or checking of the expression happens only
        /// where the text is read.
        /// </summary>
        internal System.Windows.Controls.TextBox ExpressionTextBox;
        /// <summary>
        /// WrapPanel named InfoPanel2, a different control from the StackPanel InfoPanel declared
        /// earlier.
        /// </summary>
        internal System.Windows.Controls.WrapPanel InfoPanel2;
        internal System.Windows.Controls.TextBlock InfoText;
        internal System.Windows.Controls.StackPanel Panel158;
        /// <summary>
        /// ActionComboBox and ChangeActionComboBox are independent controls. Selecting in one does
        /// not change the other.
        /// </summary>
        internal System.Windows.Controls.ComboBox ActionComboBox;
        internal System.Windows.Controls.StackPanel Panel159;
        internal System.Windows.Controls.ComboBox ChangeActionComboBox;
        internal System.Windows.Controls.StackPanel Panel160;
        internal System.Windows.Controls.ComboBox ComboBox54;
        internal System.Windows.Controls.StackPanel Panel161;
        /// <summary>
        /// First of three radio buttons in Panel161. Whether they exclude each other depends on
        /// their GroupName or shared parent in the markup.
        /// </summary>
        internal System.Windows.Controls.RadioButton FirstRadio;
        internal System.Windows.Controls.RadioButton Radio07;
        internal System.Windows.Controls.RadioButton Radio08;
        internal System.Windows.Controls.StackPanel Panel162;
        internal System.Windows.Controls.ComboBox ComboBox55;
        internal System.Windows.Controls.StackPanel Panel163;
        internal System.Windows.Controls.ComboBox ComboBox56;
        internal System.Windows.Controls.ComboBox ComboBox57;
        internal System.Windows.Controls.TextBlock TextLabel29;
        internal System.Windows.Controls.StackPanel Panel164;
        internal System.Windows.Controls.TextBlock TextLabel30;
        internal System.Windows.Controls.StackPanel Panel165;
        internal System.Windows.Controls.ComboBox ComboBox58;
        internal System.Windows.Controls.StackPanel Panel166;
        internal System.Windows.Controls.ComboBox ComboBox59;
        internal System.Windows.Controls.StackPanel Panel167;
        /// <summary>
        /// Check box for taking action on change. Its IsChecked value is a nullable bool, and the
        /// indeterminate value is possible only when IsThreeState is on or code sets it.
        /// </summary>
        internal System.Windows.Controls.CheckBox ActionOnChangeCheck;
        internal System.Windows.Controls.StackPanel Panel168;
        internal System.Windows.Controls.RadioButton Radio09;
        /// <summary>
        /// Middle one of three radio buttons, Radio09, AlarmRadio and Radio11, declared together in
        /// Panel168.
        /// </summary>
        internal System.Windows.Controls.RadioButton AlarmRadio;
        internal System.Windows.Controls.RadioButton Radio11;
        /// <summary>
        /// Error list view; as with the other ListViews, either Items or ItemsSource fills it,
        /// never both.
        /// </summary>
        internal System.Windows.Controls.ListView ErrorList;
        internal System.Windows.Controls.ListView ListView10;
        /// <summary>
        /// Panel followed by five Label and TextBox pairs for address, a second field, password,
        /// path and file name. Collapsing the panel hides all of them at once.
        /// </summary>
        internal System.Windows.Controls.StackPanel FtpPanel;
        internal System.Windows.Controls.Label Label65;
        internal System.Windows.Controls.TextBox AddressTextBox;
        internal System.Windows.Controls.Label Label66;
        internal System.Windows.Controls.TextBox TextBox95;
        internal System.Windows.Controls.Label Label67;
        internal System.Windows.Controls.TextBox PasswordTextBox;
        internal System.Windows.Controls.Label Label68;
        internal System.Windows.Controls.TextBox PathTextBox;
        internal System.Windows.Controls.Label Label69;
        internal System.Windows.Controls.TextBox FileNameTextBox;
        internal System.Windows.Controls.StackPanel Panel170;
        internal System.Windows.Controls.ComboBox ComboBox60;
        internal System.Windows.Controls.StackPanel Panel171;
        internal System.Windows.Controls.CheckBox CheckBox23;
        internal System.Windows.Controls.Label Label70;
        internal System.Windows.Controls.StackPanel Panel172;
        /// <summary>
        /// Six check boxes, CheckBox24 to CheckBox29, declared in a row before Button40. Each keeps
        /// its own IsChecked value.
        /// </summary>
        internal System.Windows.Controls.CheckBox CheckBox24;
        internal System.Windows.Controls.CheckBox CheckBox25;
        internal System.Windows.Controls.CheckBox CheckBox26;
        internal System.Windows.Controls.CheckBox CheckBox27;
        internal System.Windows.Controls.CheckBox CheckBox28;
        internal System.Windows.Controls.CheckBox CheckBox29;
        internal System.Windows.Controls.Button Button40;
        internal System.Windows.Controls.StackPanel Panel173;
        internal System.Windows.Controls.ComboBox ComboBox61;
        internal System.Windows.Controls.StackPanel Panel174;
        /// <summary>
        /// Two separate address text boxes, both plain strings. Nothing in these declarations
        /// checks their format.
        /// </summary>
        internal System.Windows.Controls.TextBox Address1TextBox;
        internal System.Windows.Controls.StackPanel Panel175;
        internal System.Windows.Controls.TextBox Address2TextBox;
        internal System.Windows.Controls.StackPanel Panel176;
        /// <summary>
        /// Phone text box; its content stays a string, so characters such as + or spaces are kept
        /// as typed.
        /// </summary>
        internal System.Windows.Controls.TextBox PhoneTextBox;
        internal System.Windows.Controls.StackPanel Panel177;
        /// <summary>
        /// StackPanel with a TextBlock and two radio buttons. AnalogStatPanel and CounterStatPanel
        /// are separate panels, so code can show one and hide the other.
        /// </summary>
        internal System.Windows.Controls.StackPanel AnalogStatPanel;
        internal System.Windows.Controls.TextBlock StatTypeLabel;
        internal System.Windows.Controls.RadioButton FirstStatRadio;
        internal System.Windows.Controls.RadioButton Radio13;
        internal System.Windows.Controls.StackPanel CounterStatPanel;
        /// <summary>
        /// Three radio buttons, CountModeRadio1 to CountModeRadio3, declared in CounterStatPanel.
        /// Whether they exclude each other depends on their grouping in the markup.
        /// </summary>
        internal System.Windows.Controls.RadioButton CountModeRadio1;
        internal System.Windows.Controls.RadioButton CountModeRadio2;
        internal System.Windows.Controls.RadioButton CountModeRadio3;
        internal System.Windows.Controls.StackPanel Panel180;
        internal System.Windows.Controls.ComboBox ComboBox62;
        internal System.Windows.Controls.ComboBox ComboBox63;
        internal System.Windows.Controls.ComboBox ComboBox64;
        internal System.Windows.Controls.ComboBox ComboBox65;
        internal System.Windows.Controls.Label InfoLabel2;
        internal System.Windows.Controls.TextBox TextBox102;
        /// <summary>
        /// WrapPanel followed by buttons, each with its own StackPanel field. Items move to new
        /// lines as the width changes.
        /// </summary>
        internal System.Windows.Controls.WrapPanel ChannelWrapPanel;
        internal System.Windows.Controls.StackPanel Panel181;
        /// <summary>
        /// Buttons 41 to 52 are each declared after their own panel field, so code can hide one
        /// button through its panel without affecting the others.
        /// </summary>
        internal System.Windows.Controls.Button Button41;
        internal System.Windows.Controls.StackPanel Panel182;
        internal System.Windows.Controls.Button Button42;
        internal System.Windows.Controls.StackPanel Panel183;
        internal System.Windows.Controls.Button Button43;
        internal System.Windows.Controls.StackPanel Panel184;
        internal System.Windows.Controls.Button Button44;
        internal System.Windows.Controls.StackPanel Panel185;
        internal System.Windows.Controls.Button Button45;
        internal System.Windows.Controls.StackPanel Panel186;
        internal System.Windows.Controls.Button Button46;
        internal System.Windows.Controls.StackPanel ExtraPanel;
        internal System.Windows.Controls.Button Button47;
        internal System.Windows.Controls.StackPanel Panel188;
        internal System.Windows.Controls.Button Button48;
        internal System.Windows.Controls.StackPanel Panel189;
        internal System.Windows.Controls.Button Button49;
        internal System.Windows.Controls.StackPanel Panel190;
        internal System.Windows.Controls.Button Button50;
        internal System.Windows.Controls.StackPanel Panel191;
        internal System.Windows.Controls.Button Button51;
        internal System.Windows.Controls.Button Button52;
        /// <summary>
        /// Footer panel declared before Button53 and more panels with buttons; its Visibility
        /// applies to all its children.
        /// </summary>
        internal System.Windows.Controls.StackPanel FooterPanel;
        internal System.Windows.Controls.Button Button53;
        internal System.Windows.Controls.StackPanel Panel193;
        internal System.Windows.Controls.Button Button54;
        internal System.Windows.Controls.Button Button55;
        internal System.Windows.Controls.StackPanel HiddenPanel;
        internal System.Windows.Controls.Button Button56;
        internal System.Windows.Controls.StackPanel Panel195;
        internal System.Windows.Controls.Button Button57;
        internal System.Windows.Controls.StackPanel Panel196;
        internal System.Windows.Controls.Button Button58;
        internal System.Windows.Controls.StackPanel Panel197;
        internal System.Windows.Controls.StackPanel Panel198;
        internal System.Windows.Controls.CheckBox CheckBox30;
        internal System.Windows.Controls.Label Label72;
        internal System.Windows.Controls.Button Button59;
        internal System.Windows.Controls.Button Button60;
        /// <summary>
        /// ContentControl whose Content can be set to any object. A UIElement is shown directly,
        /// while other objects are shown through a template or their ToString text.
        /// </summary>
        internal System.Windows.Controls.ContentControl ContentControl01;
        /// <summary>
        /// ScrollViewer followed by seven buttons, Button61 to Button67, each in its own field.
        /// </summary>
        internal System.Windows.Controls.ScrollViewer Scroller05;
        internal System.Windows.Controls.Button Button61;
        internal System.Windows.Controls.Button Button62;
        internal System.Windows.Controls.Button Button63;
        internal System.Windows.Controls.Button Button64;
        internal System.Windows.Controls.Button Button65;
        internal System.Windows.Controls.Button Button66;
        internal System.Windows.Controls.Button Button67;
        /// <summary>
        /// ChannelList is a ListView, separate from ChannelComboBox and ChannelCombo.
        /// </summary>
        internal System.Windows.Controls.ListView ChannelList;
        /// <summary>
        /// Private bool with no initializer, so it is false when the window object is created.
        /// </summary>
        private bool isComponentLoaded;
    }
}
