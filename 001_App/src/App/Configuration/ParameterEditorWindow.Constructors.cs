/*
 * Constructs the parameter editor window and feeds it a parameter tree from one of four sources: a
 * content object, a file path, a pair of byte arrays, or a ready tree. Every overload chains to
 * the parameterless constructor first, then stores the owning MainWindow in hostWindow and runs
 * its own loading steps. The tree and device view are built by LoadContent, LoadTree, CreateTree
 * and LoadDeviceView, which live in other parts of this partial class. A static table maps each
 * menu enum value to a display label. LoadTree(string) loads only when the path is not empty.
 */
namespace App.Configuration
{
  public sealed partial class ParameterEditorWindow : System.Windows.Window
  {
    internal ParameterEditorWindow.InitStringParts InitParts = default;
    internal ParameterEditorWindow.ChannelBindings Filter = default;
    private ParameterEditorWindow.ViewState editState = default;
    /// <summary>
    /// Both this array and SavedItems get a new two-slot array per window, so windows never share
    /// them; the slots start null.
    /// </summary>
    internal System.Object[] Items = new System.Object[2];
    internal System.Object[] SavedItems = new System.Object[2];
    /// <summary>
    /// Only the file and binary constructors change this. The content and tree constructors keep
    /// the zero value set by the parameterless constructor.
    /// </summary>
    internal ViewModes.LoadMode Mode = default;
    /// <summary>
    /// Set only by the file-path constructor; other sources leave it empty.
    /// </summary>
    internal string SourcePath = string.Empty;
    private int authLevel = 0;
    /// <summary>
    /// Runs before every other overload's body because they all chain here with this(), so the XAML
    /// controls exist before any loading code runs.
    /// </summary>
    public ParameterEditorWindow()
    {
      this.InitializeComponent();
      // Every window starts sorted by parameter, whatever source it is later loaded from.
      this.CurrentSort = ViewModes.ButtonAction.Parameter;
      // Explicitly resets Mode to the enum's zero value, the same value the field initializer
      // already gave it.
      this.Mode = 0;
    }
    /// <summary>
    /// The content is handed to LoadContent and the device view is then rebuilt. Mode is not set
    /// here, so it stays at zero.
    /// </summary>
    public ParameterEditorWindow(MainWindow k, Telves.Comms.Core.DataFabric.ContentDT q) : this() {
      this.hostWindow = k;
      // LoadContent must come before LoadDeviceView so the view is built from the newly loaded
      // content.
      this.LoadContent(q);
      this.LoadDeviceView();
    }
    /// <summary>
    /// Opens the window from a path. SourcePath is kept for later use, and the path is passed to
    /// LoadTree.
    /// </summary>
    public ParameterEditorWindow(MainWindow k, System.String q) : this() {
      this.hostWindow = k;
      // Mode is set before loading, so code that runs inside LoadTree already sees File mode.
      this.Mode = ViewModes.LoadMode.File;
      this.SourcePath = q;
      // LoadDeviceView is not called directly here because LoadTree calls it itself, and only for
      // a non-empty path. With an empty path the window opens with no tree and no device view
      // built. hostWindow must already be assigned, since LoadTree calls
      // hostWindow.ClearStoredPassword.
      this.LoadTree(this.SourcePath);
    }
    /// <summary>
    /// Loads from two byte arrays, passed in order to the two-argument LoadTree overload, then
    /// rebuilds the device view.
    /// </summary>
    public ParameterEditorWindow(MainWindow k, System.Byte[] q, System.Byte[] @as) : this() {
      this.hostWindow = k;
      this.Mode = ViewModes.LoadMode.Binary;
      this.LoadTree(q, @as);
      this.LoadDeviceView();
    }
    /// <summary>
    /// Takes an already built tree, so no parsing happens. The tree is assigned directly and only
    /// the view is rebuilt.
    /// </summary>
    public ParameterEditorWindow(MainWindow k, Telves.Comms.Core.DataFabric.PARAM.TreeStructure q) : this() {
      this.hostWindow = k;
      // The caller's object is stored as is, so changes made through the editor reach the same
      // instance the caller holds.
      this.Tree = q;
      this.LoadDeviceView();
    }
    /// <summary>
    /// Built once per type and shared by all windows. Each label comes from ResourceStrings.jj with
    /// a numeric argument. Several menu entries pass the same argument. Because the collection
    /// initializer calls Add, a repeated enum key here would make type initialization throw.
    /// </summary>
    public static System.Collections.Generic.Dictionary<Telves.Comms.Core.Enums.MENU, System.String> MenuLabels = new System.Collections.Generic.Dictionary<Telves.Comms.Core.Enums.MENU, System.String>() {
      {Telves.Comms.Core.Enums.MENU.LOGO, ResourceStrings.jj(-103231632)}, {Telves.Comms.Core.Enums.MENU.MENU_IMAGE, ResourceStrings.jj(-103231632)}, {Telves.Comms.Core.Enums.MENU.HOME, ResourceStrings.jj(-103231673)}, {Telves.Comms.Core.Enums.MENU.QUESTION, ResourceStrings.jj(-103231659)},
      {Telves.Comms.Core.Enums.MENU.FAVORITES, ResourceStrings.jj(-103232326)}, {Telves.Comms.Core.Enums.MENU.FAVORITES_ADD, ResourceStrings.jj(-103232376)}, {Telves.Comms.Core.Enums.MENU.FAVORITES_REMOVE, ResourceStrings.jj(-103232365)},
      {Telves.Comms.Core.Enums.MENU.FILE, ResourceStrings.jj(-103232270)}, {Telves.Comms.Core.Enums.MENU.FILE_ADD, ResourceStrings.jj(-103232302)}, {Telves.Comms.Core.Enums.MENU.FILE_NEW, ResourceStrings.jj(-103232460)}, {Telves.Comms.Core.Enums.MENU.FILE_DELETE, ResourceStrings.jj(-103232405)},
      {Telves.Comms.Core.Enums.MENU.FILE_RENAME, ResourceStrings.jj(-103232433)}, {Telves.Comms.Core.Enums.MENU.FILE_SAVE, ResourceStrings.jj(-103232418)}, {Telves.Comms.Core.Enums.MENU.FILE_OPEN, ResourceStrings.jj(-103232096)}, {Telves.Comms.Core.Enums.MENU.FILE_TODISK, ResourceStrings.jj(-103232096)},
      {Telves.Comms.Core.Enums.MENU.PRINT, ResourceStrings.jj(-103232433)}, {Telves.Comms.Core.Enums.MENU.PRINT_PREVIEW, ResourceStrings.jj(-103232433)}, {Telves.Comms.Core.Enums.MENU.PRINT_A4, ResourceStrings.jj(-103232433)}, {Telves.Comms.Core.Enums.MENU.PRINT_A5, ResourceStrings.jj(-103232433)},
      {Telves.Comms.Core.Enums.MENU.PRINT_A6, ResourceStrings.jj(-103232080)}, {Telves.Comms.Core.Enums.MENU.PRINT_A7, ResourceStrings.jj(-103232104)}, {Telves.Comms.Core.Enums.MENU.UNDO, ResourceStrings.jj(-103232080)}, {Telves.Comms.Core.Enums.MENU.REDO, ResourceStrings.jj(-103232080)},
      {Telves.Comms.Core.Enums.MENU.SWAP, ResourceStrings.jj(-103232030)}, {Telves.Comms.Core.Enums.MENU.DEPLOYMENT, ResourceStrings.jj(-103232080)}, {Telves.Comms.Core.Enums.MENU.DEPLOYMENT_USER, ResourceStrings.jj(-103232104)}, {Telves.Comms.Core.Enums.MENU.DEPLOYMENT_USERLOGIN, ResourceStrings.jj(-103232080)},
      {Telves.Comms.Core.Enums.MENU.DEPLOYMENT_EDITOR, ResourceStrings.jj(-103232104)}, {Telves.Comms.Core.Enums.MENU.MODLE_CONTOROL, ResourceStrings.jj(-103232080)}, {Telves.Comms.Core.Enums.MENU.MODE_CONTROL_ADD, ResourceStrings.jj(-103232418)}, {Telves.Comms.Core.Enums.MENU.MODE_CONTROL_REMOVE, ResourceStrings.jj(-103232080)},
      {Telves.Comms.Core.Enums.MENU.MODE_CONTROL_ADD_ALL, ResourceStrings.jj(-103232080)}, {Telves.Comms.Core.Enums.MENU.MODE_CONTROL_UP, ResourceStrings.jj(-103232418)}, {Telves.Comms.Core.Enums.MENU.MODE_CONTROL_DOWN, ResourceStrings.jj(-103232418)},
      {Telves.Comms.Core.Enums.MENU.CONNECTION, ResourceStrings.jj(-103232418)}, {Telves.Comms.Core.Enums.MENU.CONNECTION_SETTING, ResourceStrings.jj(-103232418)}, {Telves.Comms.Core.Enums.MENU.CONNECTION_SETTING_ADD, ResourceStrings.jj(-103232418)}, {Telves.Comms.Core.Enums.MENU.CONNECTION_SETTING_REMOVE, ResourceStrings.jj(-103232418)},
      {Telves.Comms.Core.Enums.MENU.CONNECTION_CONNECT, ResourceStrings.jj(-103232010)}, {Telves.Comms.Core.Enums.MENU.CONNECTION_CONNECT_USB, ResourceStrings.jj(-103232010)}, {Telves.Comms.Core.Enums.MENU.CONNECTION_CONNECT_RS232, ResourceStrings.jj(-103232010)},
      {Telves.Comms.Core.Enums.MENU.CONNECTION_CONNECT_TCP, ResourceStrings.jj(-103232039)}, {Telves.Comms.Core.Enums.MENU.CONNECTION_CONNECT_UDP, ResourceStrings.jj(-103232039)}, {Telves.Comms.Core.Enums.MENU.CONNECTION_CONNECT_GPRS, ResourceStrings.jj(-103232433)}, {Telves.Comms.Core.Enums.MENU.CONNECTION_DISCONNECT, ResourceStrings.jj(-103232418)},
      {Telves.Comms.Core.Enums.MENU.PARAMETER, ResourceStrings.jj(-103232096)}, {Telves.Comms.Core.Enums.MENU.PARAMETER_ADD, ResourceStrings.jj(-103232418)}, {Telves.Comms.Core.Enums.MENU.PARAMETER_MATRIX, ResourceStrings.jj(-103232211)}, {Telves.Comms.Core.Enums.MENU.PARAMETER_REMOVE, ResourceStrings.jj(-103232433)},
      {Telves.Comms.Core.Enums.MENU.PARAMETER_UNLOCK, ResourceStrings.jj(-103232418)}, {Telves.Comms.Core.Enums.MENU.PARAMETER_SELECT_ALL, ResourceStrings.jj(-103232096)}, {Telves.Comms.Core.Enums.MENU.PARAMETER_INVERT_SELECTION, ResourceStrings.jj(-103232205)}, {Telves.Comms.Core.Enums.MENU.PARAMETER_BARCODE_LIST, ResourceStrings.jj(-103232253)},
      {Telves.Comms.Core.Enums.MENU.FILTER_SN_WEIGHT, ResourceStrings.jj(-103232235)}, {Telves.Comms.Core.Enums.MENU.CONDITION, ResourceStrings.jj(-103232153)}, {Telves.Comms.Core.Enums.MENU.CONDITION_ADD, ResourceStrings.jj(-103232096)}, {Telves.Comms.Core.Enums.MENU.CONDITION_REMOVE, ResourceStrings.jj(-103232253)},
      {Telves.Comms.Core.Enums.MENU.CONDITION_GO_FIRST, ResourceStrings.jj(-103232235)}, {Telves.Comms.Core.Enums.MENU.CONDITION_GO_BEFORE, ResourceStrings.jj(-103232096)}, {Telves.Comms.Core.Enums.MENU.CONDITION_GO_NEXT, ResourceStrings.jj(-103232253)}, {Telves.Comms.Core.Enums.MENU.CONDITION_GO_LAST, ResourceStrings.jj(-103232096)},
      {Telves.Comms.Core.Enums.MENU.EDIT, ResourceStrings.jj(-103232253)}, {Telves.Comms.Core.Enums.MENU.EDIT_ADD, ResourceStrings.jj(-103232137)}, {Telves.Comms.Core.Enums.MENU.EDIT_REMOVE, ResourceStrings.jj(-103232186)}, {Telves.Comms.Core.Enums.MENU.EDIT_TARGET, ResourceStrings.jj(-103232137)},
      {Telves.Comms.Core.Enums.MENU.EDIT_UPDATE, ResourceStrings.jj(-103230805)}, {Telves.Comms.Core.Enums.MENU.EDIT_VIEW_ALL, ResourceStrings.jj(-103230805)}, {Telves.Comms.Core.Enums.MENU.EDIT_VIEW_ONLY_SELECTED, ResourceStrings.jj(-103230805)},
      {Telves.Comms.Core.Enums.MENU.FILLING_EDIT, ResourceStrings.jj(-103230805)}, {Telves.Comms.Core.Enums.MENU.FILLING_EDIT_ADD, ResourceStrings.jj(-103230805)}, {Telves.Comms.Core.Enums.MENU.FILLING_EDIT_REMOVE, ResourceStrings.jj(-103230805)},
      {Telves.Comms.Core.Enums.MENU.FILLING_MEASURE, ResourceStrings.jj(-103230790)}, {Telves.Comms.Core.Enums.MENU.FILLING_SERIALNUMBER, ResourceStrings.jj(-103230838)}, {Telves.Comms.Core.Enums.MENU.TEST, ResourceStrings.jj(-103230822)}, {Telves.Comms.Core.Enums.MENU.TEST_ADD, ResourceStrings.jj(-103230739)},
      {Telves.Comms.Core.Enums.MENU.TEST_CLEAR, ResourceStrings.jj(-103230733)}, {Telves.Comms.Core.Enums.MENU.DESIGNE, ResourceStrings.jj(-103230780)}, {Telves.Comms.Core.Enums.MENU.DESIGNE_EDIT, ResourceStrings.jj(-103230929)}, {Telves.Comms.Core.Enums.MENU.DESIGNE_TO_SERIAL, ResourceStrings.jj(-103230927)},
      {Telves.Comms.Core.Enums.MENU.DESIGNE_BLOCKS, ResourceStrings.jj(-103230927)}, {Telves.Comms.Core.Enums.MENU.DESIGNE_ENUM, ResourceStrings.jj(-103230962)}, {Telves.Comms.Core.Enums.MENU.FILLING, ResourceStrings.jj(-103230871)}, {Telves.Comms.Core.Enums.MENU.FILLING_TOSCALE, ResourceStrings.jj(-103230871)},
      {Telves.Comms.Core.Enums.MENU.FILLING_TOMIDDLE, ResourceStrings.jj(-103230962)}, {Telves.Comms.Core.Enums.MENU.FILLING_TOSCALE_SELECTED, ResourceStrings.jj(-103230851)}, {Telves.Comms.Core.Enums.MENU.FILLING_TOSCALE_ALL, ResourceStrings.jj(-103230910)}, {Telves.Comms.Core.Enums.MENU.FILLING_TOMIDDLE_SELECTED, ResourceStrings.jj(-103230551)},
      {Telves.Comms.Core.Enums.MENU.FILLING_TOMIDDLE_ALL, ResourceStrings.jj(-103230822)}, {Telves.Comms.Core.Enums.MENU.FILLING_COPY_TO_OTHER, ResourceStrings.jj(-103230541)}, {Telves.Comms.Core.Enums.MENU.FILLING_REMOVE_FROM_OTHER, ResourceStrings.jj(-103230585)},
      {Telves.Comms.Core.Enums.MENU.UPDATE, ResourceStrings.jj(-103230486)}, {Telves.Comms.Core.Enums.MENU.UPDATE_ADD, ResourceStrings.jj(-103230822)}, {Telves.Comms.Core.Enums.MENU.UPDATE_ADD_ALL, ResourceStrings.jj(-103230822)}, {Telves.Comms.Core.Enums.MENU.UPDATE_ADD_CRYSTAL, ResourceStrings.jj(-103230468)},
      {Telves.Comms.Core.Enums.MENU.UPDATE_ERASE, ResourceStrings.jj(-103230468)}, {Telves.Comms.Core.Enums.MENU.ADVANCED_TOOLS, ResourceStrings.jj(-103230513)}, {Telves.Comms.Core.Enums.MENU.AUTO_CALIBRATE, ResourceStrings.jj(-103232030)} };
    /// <summary>
    /// Builds the tree from a path, refreshes the view, then tells the host to clear its stored
    /// password. Nothing is replaced when the path is empty.
    /// </summary>
    internal void LoadTree(System.String k) {
      // This compares only with the empty string. A null path is not equal to string.Empty, so
      // null goes on to CreateTree like any other value. A path of spaces also passes.
      var q = !(k == string.Empty);
      if (q) {
        // Tree is replaced before LoadDeviceView runs, so the view is built from the new tree and
        // not the previous one.
        Tree = CreateTree(k);
        LoadDeviceView();
        // Called only after a successful CreateTree and view load, and never for an empty path.
        // The order means an exception thrown by either call leaves the stored password in place.
        hostWindow.ClearStoredPassword();
      }
    }
  }
}
