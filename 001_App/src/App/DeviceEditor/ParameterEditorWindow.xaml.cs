/*
 * Declares a WPF window class that holds references to the named controls of a large XAML layout
 * and a small set of editor state. The layout includes toggles, lists, combo boxes, text boxes, a
 * data grid, a tree view and a context menu. The class implements IComponentConnector and
 * IStyleConnector, the two interfaces through which WPF's XAML loader hands named elements, and
 * event hooks declared inside styles or templates, to the code-behind. Alongside the control
 * fields it keeps a MainWindow reference, a device tree, an array of tree nodes, several byte
 * flags, two lists, a column-width array shared by every instance, and a reference to a second
 * window of the same type. The control fields are only usable once the XAML has been connected, so
 * code that runs earlier must not rely on them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.DeviceEditor
{
	public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
	{
		/// <summary>
		/// Private reference to a MainWindow, so only this class's own code can reach it. As a
		/// reference-type field with no initializer it stays null until something assigns it, and
		/// any member that dereferences it needs that assignment to have happened first.
		/// </summary>
		private MainWindow presenter;

		/// <summary>
		/// Public field rather than a property, so any caller can replace the tree at any moment
		/// without this window being notified. It is null until assigned.
		/// </summary>
		public TreeStructure DeviceTree;

		/// <summary>
		/// Uses the type nested inside MainWindow, so a value chosen there can be stored here and
		/// compared directly with no conversion step.
		/// </summary>
		public MainWindow.RequestKind SelectedFilter;

		/// <summary>
		/// Array of tree nodes with no initializer here, so it is null until assigned. Code that
		/// loops over it must handle both the null case and an empty array.
		/// </summary>
		public TreeNodeStructure[] CounterNodes;

		/// <summary>
		/// Each flag below is a byte, not a bool, and starts at 0. If any value other than 0 or 1
		/// is ever stored, a test written as == 1 and one written as != 0 stop meaning the same
		/// thing, so keep the style of comparison consistent when changing code that reads these
		/// fields.
		/// </summary>
		private byte sortAscending;

		private byte showHidden;

		private byte allowEdit;

		private byte isDirty;

		/// <summary>
		/// Same byte-flag rule as the fields above: the default is 0 until some code writes it.
		/// </summary>
		private byte stateFlag;

		/// <summary>
		/// This byte field is a separate field from the bool isBusyFlag729 declared at the end of
		/// the class. Setting one does not change the other.
		/// </summary>
		private byte isBusy;

		/// <summary>
		/// List of combo boxes, null until a list object is assigned. Entries point at live
		/// controls, so holding them keeps those controls reachable for as long as the list is.
		/// </summary>
		internal List<ComboBox> ArchiveCombos;

		/// <summary>
		/// List of ints, null until created. Nothing in this declaration ties its entries to
		/// positions in ArchiveCombos or any other list, so do not assume the two have matching
		/// indexes.
		/// </summary>
		internal List<int> IndexList;

		/// <summary>
		/// Typed as object, so reading it back needs a cast or a type test, and null is a possible
		/// value.
		/// </summary>
		internal object SelectedTag;

		/// <summary>
		/// Static, so one array is shared by every ParameterEditorWindow, including any
		/// ChildWindow. A width written by one window is seen by all the others, and the array is
		/// null until some code assigns it.
		/// </summary>
		public static int[] ColumnWidths;

		/// <summary>
		/// Holds a second window of this same type, so windows can form a chain. Once a WPF Window
		/// has been closed it cannot be shown again (Show then throws InvalidOperationException),
		/// so a reference kept here after closing is only good for reading state or for clearing.
		/// </summary>
		internal ParameterEditorWindow ChildWindow;

		#pragma warning disable 649

		/// <summary>
		/// Warning CS0649 (a field that is never assigned) is turned off from here to the restore
		/// directive because no C# assignment to these fields appears in this declaration. In WPF,
		/// fields for named XAML elements are normally set through IComponentConnector.Connect
		/// while the markup loads, so each one is null before that point.
		/// </summary>
		internal StackPanel StackPanel001;

		/// <summary>
		/// ToggleButton.IsChecked is a nullable bool, so code reading these toggles should compare
		/// it with true rather than cast it. A cast throws when the value is null.
		/// </summary>
		internal ToggleButton BasicModeToggle;

		internal ToggleButton DefaultModeToggle;

		internal ToggleButton AdvancedModeToggle;

		internal ToggleButton ExpertModeToggle;

		internal ToggleButton ReadOnlyToggle;

		internal ToggleButton ToggleButton007;

		internal ToggleButton ScheduleToggle;

		internal ToggleButton AlarmToggle;

		internal ToggleButton LogToggle;

		internal ToggleButton ExportToggle;

		/// <summary>
		/// Grid fields such as this one hold layout containers. Changing their Visibility affects
		/// every child they contain at once.
		/// </summary>
		internal Grid Grid012;

		internal Grid Grid013;

		internal ScrollViewer ScrollViewer014;

		internal Grid Grid015;

		/// <summary>
		/// Expander exposes IsExpanded. Collapsing one hides its content without removing it, so
		/// controls inside keep their values.
		/// </summary>
		internal Expander Expander016;

		internal Button Button017;

		internal Button Button018;

		internal Button Button019;

		internal Expander Expander020;

		internal Button Button021;

		internal Button Button022;

		internal TextBlock TextBlock023;

		internal Button Button024;

		internal Expander Expander025;

		internal Button Button026;

		internal Button Button027;

		internal Expander Expander028;

		internal Button Button029;

		internal Expander Expander030;

		internal Button Button031;

		/// <summary>
		/// Panel field for a Grid. It sits in a run of control fields whose declaration order is
		/// not required to match their nesting in the layout.
		/// </summary>
		internal Grid DevicePanel;

		internal ToggleButton ToggleButton033;

		internal StackPanel StackPanel034;

		/// <summary>
		/// ListView.SelectedItem is null whenever nothing is selected, so handlers must check for
		/// that before casting or using the item.
		/// </summary>
		internal ListView DeviceList;

		/// <summary>
		/// TextBlock field declared next to DeviceList. Nothing in this declaration links the two,
		/// so any show-or-hide logic between them lives in code that sets their properties.
		/// </summary>
		internal TextBlock DeviceEmptyText;

		internal StackPanel StackPanel037;

		internal Button Button038;

		internal Button Button039;

		internal Button Button040;

		internal Button Button041;

		internal Button Button042;

		internal Button Button043;

		/// <summary>
		/// Grid field declared ahead of a run of six toggle buttons. The nesting of these elements
		/// comes from the XAML, not from this field order.
		/// </summary>
		internal Grid ChannelPanel;

		/// <summary>
		/// As with the other ToggleButton fields, read IsChecked as a nullable bool. In WPF the
		/// toggles do not uncheck each other automatically, so code that wants only one of them
		/// checked has to clear the rest itself.
		/// </summary>
		internal ToggleButton ChannelTabA;

		internal ToggleButton ChannelTabB;

		internal ToggleButton ChannelTabC;

		internal ToggleButton ChannelTabD;

		internal ToggleButton ChannelTabE;

		internal ToggleButton ChannelTabF;

		internal ScrollViewer ScrollViewer051;

		internal ListView ChannelList;

		internal TextBlock TextBlock053;

		internal StackPanel StackPanel054;

		internal Button Button055;

		internal Button Button056;

		internal Button Button057;

		internal Button Button058;

		internal Button Button059;

		internal Button Button060;

		internal Label Label061;

		internal ListView ListView062;

		/// <summary>
		/// GridViewColumn is not a FrameworkElement. Its Width is double.NaN when the column sizes
		/// itself automatically, so arithmetic on that width has to test for NaN first.
		/// </summary>
		internal GridViewColumn GridViewColumn063;

		internal Label Label064;

		internal Grid AlarmPanel;

		internal ToggleButton ToggleButton066;

		internal ToggleButton ToggleButton067;

		internal ToggleButton ToggleButton068;

		internal ToggleButton ToggleButton069;

		internal Button Button070;

		internal TextBlock HeaderText;

		internal Grid Grid072;

		internal Grid Grid073;

		internal ScrollViewer ScrollViewer074;

		internal ToggleButton DataArchiveToggle;

		internal ToggleButton DailyArchiveToggle;

		internal ToggleButton MonthlyArchiveToggle;

		internal ToggleButton BillingArchiveToggle;

		internal ToggleButton InstantBinaryToggle;

		internal ToggleButton ExtremeArchiveToggle;

		internal ToggleButton InstantValueToggle;

		internal ToggleButton CommunicatingDevicesToggle;

		internal ToggleButton SecondaryDevicesToggle;

		internal ToggleButton AnalogInputsToggle;

		internal ToggleButton GenericEntriesToggle;

		/// <summary>
		/// Another ListView, with SelectedItem null when there is no selection. SelectedIndex is -1
		/// in that same case.
		/// </summary>
		internal ListView ItemList;

		internal GroupBox GroupBox087;

		internal StackPanel StackPanel088;

		internal Label Label089;

		internal StackPanel StackPanel090;

		internal Label Label091;

		internal CheckBox CheckBox092;

		internal StackPanel StackPanel093;

		/// <summary>
		/// DataGrid edits stay pending on the row until they are committed, so the bound item may
		/// not show a user's change until CommitEdit runs or focus leaves the row.
		/// </summary>
		internal DataGrid DataGrid094;

		internal Button Button095;

		internal Button Button096;

		internal TextBlock TextBlock097;

		internal Grid Grid098;

		internal ToggleButton TimerToggle;

		internal ToggleButton ToggleButton100;

		internal ListView ListView101;

		internal TextBlock TextBlock102;

		internal Grid DetailsPanel;

		internal ToggleButton ToggleButton104;

		internal Grid Grid105;

		internal ToggleButton ToggleButton106;

		/// <summary>
		/// List of groups with the same rule as the other ListViews: SelectedItem is null with no
		/// selection.
		/// </summary>
		internal ListView GroupList;

		internal TextBlock GroupEmptyText;

		internal StackPanel GroupInfoPanel;

		internal Button Button110;

		internal Button Button111;

		internal Button Button112;

		internal Button Button113;

		internal Button Button114;

		internal Button Button115;

		internal Grid ExtraPanel;

		internal ToggleButton ExtraToggleA;

		internal ToggleButton ExtraToggleB;

		internal ToggleButton ExtraToggleC;

		internal TextBlock StatusText;

		internal ToggleButton ExtraToggleD;

		internal TextBlock TextBlock122;

		internal ToggleButton ExtraToggleE;

		internal ToggleButton HideToggle;

		internal ListView ListView125;

		internal Grid BottomPanel;

		/// <summary>
		/// A WPF TreeView's SelectedItem property is read-only. Selection is changed by setting
		/// IsSelected on a TreeViewItem, and SelectedItem returns the data item rather than the
		/// container when the tree is data-bound.
		/// </summary>
		internal TreeView TreeView127;

		/// <summary>
		/// A ContextMenu opens in its own popup outside the visual tree of the element that owns
		/// it. Bindings inside it that use ElementName or an ancestor search can fail to resolve
		/// for that reason.
		/// </summary>
		internal ContextMenu ContextMenu128;

		internal MenuItem MenuItem129;

		internal MenuItem MenuItem130;

		internal MenuItem MenuItem131;

		internal MenuItem MenuItem132;

		internal MenuItem MenuItem133;

		internal MenuItem MenuItem134;

		internal MenuItem MenuItem135;

		internal MenuItem MenuItem136;

		internal MenuItem MenuItem137;

		internal MenuItem MenuItem138;

		internal MenuItem MenuItem139;

		internal MenuItem MenuItem140;

		internal MenuItem MenuItem141;

		internal MenuItem MenuItem142;

		internal MenuItem MenuItem143;

		internal MenuItem MenuItem144;

		internal MenuItem MenuItem145;

		internal MenuItem MenuItem146;

		internal MenuItem MenuItem147;

		internal MenuItem MenuItem148;

		internal MenuItem MenuItem149;

		internal MenuItem MenuItem150;

		internal MenuItem MenuItem151;

		internal MenuItem MenuItem152;

		internal MenuItem MenuItem153;

		internal MenuItem MenuItem154;

		internal MenuItem MenuItem155;

		internal MenuItem MenuItem156;

		internal MenuItem MenuItem157;

		internal MenuItem MenuItem158;

		internal MenuItem MenuItem159;

		internal MenuItem MenuItem160;

		internal MenuItem MenuItem161;

		internal MenuItem MenuItem162;

		internal MenuItem MenuItem163;

		internal MenuItem MenuItem164;

		internal MenuItem MenuItem165;

		internal MenuItem MenuItem166;

		internal MenuItem MenuItem167;

		internal MenuItem MenuItem168;

		internal MenuItem MenuItem169;

		internal MenuItem MenuItem170;

		internal MenuItem MenuItem171;

		internal MenuItem MenuItem172;

		internal MenuItem MenuItem173;

		internal MenuItem MenuItem174;

		internal MenuItem MenuItem175;

		internal MenuItem MenuItem176;

		internal MenuItem MenuItem177;

		internal MenuItem MenuItem178;

		internal MenuItem MenuItem179;

		internal MenuItem MenuItem180;

		internal MenuItem MenuItem181;

		internal MenuItem MenuItem182;

		internal MenuItem MenuItem183;

		internal MenuItem MenuItem184;

		internal MenuItem MenuItem185;

		internal MenuItem MenuItem186;

		internal MenuItem MenuItem187;

		internal MenuItem MenuItem188;

		internal MenuItem MenuItem189;

		internal MenuItem MenuItem190;

		internal MenuItem MenuItem191;

		internal MenuItem MenuItem192;

		internal MenuItem MenuItem193;

		internal MenuItem MenuItem194;

		internal MenuItem MenuItem195;

		internal MenuItem MenuItem196;

		internal MenuItem MenuItem197;

		/// <summary>
		/// Menu item field in the context-menu run. MenuItem.IsChecked is a plain bool and only
		/// toggles on click when IsCheckable is true.
		/// </summary>
		internal MenuItem HideMenuItem;

		internal MenuItem ExportMenuItem;

		internal MenuItem MenuItem200;

		internal MenuItem MenuItem201;

		internal MenuItem MenuItem202;

		internal MenuItem MenuItem203;

		internal ListView ListView204;

		internal GridViewColumn GridViewColumn205;

		internal StackPanel StackPanel206;

		/// <summary>
		/// RadioButton.IsChecked is a nullable bool. In WPF, radio buttons with no GroupName that
		/// share a parent panel act as one group, and checking one unchecks the others.
		/// </summary>
		internal RadioButton RadioButton207;

		internal RadioButton RadioButton208;

		internal RadioButton FullAccessRadio;

		internal StackPanel RootPanel;

		internal Image Image211;

		internal TextBox TextBox212;

		internal ScrollViewer ContentScroller;

		internal StackPanel StackPanel214;

		internal RadioButton RadioButton215;

		internal RadioButton RadioButton216;

		internal Label Label217;

		internal GroupBox DetailsGroup;

		internal StackPanel StackPanel219;

		internal StackPanel DetailPanel;

		internal ToggleButton DetailToggle;

		internal ToggleButton ToggleButton222;

		internal ToggleButton ToggleButton223;

		internal ToggleButton ToggleButton224;

		internal ToggleButton ToggleButton225;

		internal StackPanel StackPanel226;

		internal Label Label227;

		/// <summary>
		/// ComboBox.SelectedIndex is -1 and SelectedItem is null when nothing is chosen. Code that
		/// indexes a list with SelectedIndex must reject -1 first.
		/// </summary>
		internal ComboBox AddressCombo;

		internal StackPanel StackPanel229;

		internal Label Label230;

		internal TextBox TextBox231;

		internal StackPanel StackPanel232;

		/// <summary>
		/// TextBox.Text is a string typed freely by the user, so any numeric parse of this or the
		/// neighbouring boxes needs to handle input that does not convert.
		/// </summary>
		internal TextBox NameBox;

		internal StackPanel StackPanel234;

		internal TextBox AddressBox;

		internal StackPanel StackPanel236;

		internal Label Label237;

		internal ComboBox AddressSelector;

		internal StackPanel StackPanel239;

		internal Label Label240;

		internal ComboBox ComboBox241;

		internal StackPanel ImpulsePanel;

		internal Label infoLabel;

		internal ComboBox ComboBox244;

		internal StackPanel StackPanel245;

		internal TextBox TextBox246;

		internal StackPanel StackPanel247;

		internal TextBox BaseDigitBox;

		internal ComboBox ComboBox249;

		internal Label Label250;

		internal TextBox DigitValueBox;

		internal ComboBox ComboBox252;

		internal Label FlowLabel;

		internal StackPanel StackPanel254;

		internal TextBox BaseValueBox;

		internal StackPanel StackPanel256;

		internal ComboBox ComboBox257;

		internal StackPanel PulsePanel;

		internal TextBox SerialNumberBox;

		internal StackPanel MaxFlowPanel;

		internal ComboBox ComboBox261;

		internal StackPanel StackPanel262;

		internal ComboBox ChannelCombo;

		internal StackPanel DecimalPanel;

		internal TextBox MaxFlowBox;

		internal Label Label266;

		internal StackPanel MinFlowPanel;

		internal TextBox MinFlowBox;

		internal Label Label269;

		internal StackPanel StackPanel270;

		internal CheckBox CheckBox271;

		internal StackPanel StackPanel272;

		internal TextBox TextBox273;

		internal StackPanel StackPanel274;

		internal ComboBox CalculationNormCombo;

		internal StackPanel StackPanel276;

		internal Label Label277;

		internal TextBox TextBox278;

		internal Label Label279;

		internal StackPanel StackPanel280;

		internal Label Label281;

		internal TextBox TextBox282;

		internal Label Label283;

		internal StackPanel StackPanel284;

		internal Label Label285;

		internal TextBox TextBox286;

		internal StackPanel ExtraPanel2;

		internal Button Button288;

		internal Button Button289;

		internal TextBlock TextBlock290;

		internal StackPanel StackPanel291;

		internal Label Label292;

		internal TextBox TextBox293;

		internal StackPanel StackPanel294;

		internal Label Label295;

		internal TextBox TextBox296;

		internal StackPanel StackPanel297;

		internal Label Label298;

		internal TextBox TextBox299;

		internal StackPanel StackPanel300;

		internal Label Label301;

		internal TextBox TextBox302;

		internal StackPanel StackPanel303;

		internal Label Label304;

		internal TextBox TextBox305;

		internal StackPanel StackPanel306;

		internal Label Label307;

		internal TextBox TextBox308;

		internal StackPanel StackPanel309;

		internal Label Label310;

		internal TextBox TextBox311;

		internal StackPanel StackPanel312;

		internal Label Label313;

		internal TextBox TextBox314;

		internal StackPanel StackPanel315;

		internal Label Label316;

		internal TextBox TextBox317;

		internal StackPanel StackPanel318;

		internal Label Label319;

		internal TextBox TextBox320;

		internal StackPanel StackPanel321;

		internal Label Label322;

		internal TextBox TextBox323;

		internal StackPanel StackPanel324;

		internal Label Label325;

		internal TextBox TextBox326;

		internal StackPanel StackPanel327;

		internal Label Label328;

		internal TextBox TextBox329;

		internal StackPanel StackPanel330;

		internal Label Label331;

		internal TextBox TextBox332;

		internal StackPanel StackPanel333;

		internal Label Label334;

		internal TextBox TextBox335;

		internal StackPanel StackPanel336;

		internal Label Label337;

		internal TextBox TextBox338;

		internal StackPanel StackPanel339;

		internal Label Label340;

		internal TextBox TextBox341;

		internal StackPanel StackPanel342;

		internal Label Label343;

		internal TextBox TextBox344;

		internal StackPanel StackPanel345;

		internal Label Label346;

		internal TextBox TextBox347;

		internal StackPanel StackPanel348;

		internal Label Label349;

		internal TextBox TextBox350;

		internal StackPanel StackPanel351;

		internal Label Label352;

		internal TextBox TextBox353;

		internal StackPanel StackPanel354;

		internal ComboBox ComboBox355;

		internal StackPanel StackPanel356;

		internal TextBox TextBox357;

		internal TextBox TextBox358;

		internal StackPanel StackPanel359;

		internal TextBox TextBox360;

		internal TextBox TextBox361;

		internal StackPanel StackPanel362;

		internal ComboBox ComboBox363;

		internal StackPanel StackPanel364;

		internal TextBox TextBox365;

		internal StackPanel StackPanel366;

		internal ComboBox ComboBox367;

		internal StackPanel StackPanel368;

		internal CheckBox CheckBox369;

		internal StackPanel StackPanel370;

		internal CheckBox CheckBox371;

		internal StackPanel StackPanel372;

		internal TextBlock TextBlock373;

		internal TextBlock TextBlock374;

		internal StackPanel StackPanel375;

		internal TextBox TextBox376;

		internal Label Label377;

		internal StackPanel StackPanel378;

		internal TextBox TextBox379;

		internal Label Label380;

		internal StackPanel StackPanel381;

		internal StackPanel StackPanel382;

		internal Label Label383;

		internal TextBox TextBox384;

		internal Button Button385;

		internal StackPanel StackPanel386;

		internal Label Label387;

		internal ComboBox ComboBox388;

		internal StackPanel StackPanel389;

		internal StackPanel StackPanel390;

		internal Label Label391;

		internal TextBox TextBox392;

		internal Label Label393;

		internal Button Button394;

		internal StackPanel StackPanel395;

		internal Label Label396;

		internal ComboBox ComboBox397;

		internal StackPanel StackPanel398;

		internal CheckBox CheckBox399;

		internal StackPanel StackPanel400;

		internal ComboBox ComboBox401;

		internal TextBox TextBox402;

		internal Label Label403;

		internal ComboBox ComboBox404;

		internal TextBox TextBox405;

		internal Label Label406;

		internal ComboBox ComboBox407;

		internal TextBox TextBox408;

		internal StackPanel StackPanel409;

		internal ComboBox ComboBox410;

		internal StackPanel BaseDigitPanel;

		internal Label Label412;

		internal StackPanel StackPanel413;

		internal Label Label414;

		internal TextBox TextBox415;

		internal Label Label416;

		internal TextBox TextBox417;

		internal Label Label418;

		internal TextBox TextBox419;

		internal StackPanel StackPanel420;

		/// <summary>
		/// Combo box field. It follows the same empty-selection rule as the other ComboBoxes:
		/// SelectedIndex is -1 until an item is chosen.
		/// </summary>
		internal ComboBox BooleanCombo;

		internal StackPanel StackPanel422;

		internal TextBox TextBox423;

		internal StackPanel StackPanel424;

		internal TextBox TextBox425;

		internal StackPanel StackPanel426;

		internal TextBox TextBox427;

		internal StackPanel StackPanel428;

		internal CheckBox CheckBox429;

		internal StackPanel StackPanel430;

		internal Label Label431;

		internal TextBox TextBox432;

		internal StackPanel StackPanel433;

		internal CheckBox CheckBox434;

		internal StackPanel StackPanel435;

		internal TextBox TextBox436;

		internal StackPanel StackPanel437;

		internal ComboBox ComboBox438;

		internal StackPanel StackPanel439;

		internal Button Button440;

		internal TextBox TextBox441;

		internal TextBox TextBox442;

		internal Label InfoLabel;

		internal TextBox DescriptionBox;

		internal Label Label445;

		internal TextBox TextBox446;

		internal TextBox TextBox447;

		internal Label Label448;

		internal TextBox TextBox449;

		internal TextBox TextBox450;

		internal Label Label451;

		internal TextBox TextBox452;

		internal TextBox TextBox453;

		internal StackPanel StackPanel454;

		internal ComboBox ComboBox455;

		internal ComboBox ComboBox456;

		internal CheckBox CheckBox457;

		internal ComboBox LanguageCombo;

		internal StackPanel StackPanel459;

		internal TextBox Address1Box;

		internal StackPanel StackPanel461;

		internal TextBox TextBox462;

		internal TextBlock AccessNotesBlock;

		internal TextBlock PermissionBlock;

		internal StackPanel StackPanel465;

		internal StackPanel StackPanel466;

		internal ComboBox ComboBox467;

		internal StackPanel StackPanel468;

		internal ComboBox ComboBox469;

		internal StackPanel StackPanel470;

		internal ComboBox ComboBox471;

		internal StackPanel StackPanel472;

		internal ComboBox ComboBox473;

		internal StackPanel StackPanel474;

		internal ComboBox ComboBox475;

		internal ComboBox ComboBox476;

		internal ComboBox ComboBox477;

		internal ComboBox ArchivePeriodCombo;

		internal ComboBox ComboBox479;

		internal TextBox TextBox480;

		internal StackPanel StackPanel481;

		internal ComboBox ComboBox482;

		internal StackPanel StackPanel483;

		internal ComboBox ComboBox484;

		internal StackPanel StackPanel485;

		internal ComboBox ComboBox486;

		internal StackPanel StackPanel487;

		internal ComboBox ComboBox488;

		internal StackPanel StackPanel489;

		internal CheckBox CheckBox490;

		internal StackPanel StackPanel491;

		internal CheckBox CheckBox492;

		internal StackPanel StackPanel493;

		internal CheckBox CheckBox494;

		internal TextBlock TextBlock495;

		internal TextBlock TextBlock496;

		internal StackPanel StackPanel497;

		internal TextBlock TextBlock498;

		internal TextBlock TextBlock499;

		internal TextBlock TextBlock500;

		internal TextBlock TextBlock501;

		internal TextBlock TextBlock502;

		internal TextBlock TextBlock503;

		internal TextBlock TextBlock504;

		internal TextBlock TextBlock505;

		internal TextBlock TextBlock506;

		internal TextBlock TextBlock507;

		internal StackPanel StackPanel508;

		internal CheckBox CheckBox509;

		internal StackPanel StackPanel510;

		internal ComboBox ComboBox511;

		internal StackPanel StackPanel512;

		internal ComboBox ComboBox513;

		internal StackPanel StackPanel514;

		internal ComboBox ComboBox515;

		internal StackPanel StackPanel516;

		internal TextBox TextBox517;

		internal StackPanel StackPanel518;

		internal TextBox TextBox519;

		internal StackPanel StackPanel520;

		internal Label Label521;

		internal ComboBox ComboBox522;

		internal StackPanel StackPanel523;

		internal TextBox TextBox524;

		internal StackPanel StackPanel525;

		internal TextBox TextBox526;

		internal StackPanel StackPanel527;

		internal Label Label528;

		internal StackPanel StackPanel529;

		internal StackPanel StackPanel530;

		internal ComboBox ComboBox531;

		internal StackPanel StackPanel532;

		internal ComboBox ComboBox533;

		internal StackPanel StackPanel534;

		internal CheckBox CheckBox535;

		internal StackPanel StackPanel536;

		internal ComboBox ComboBox537;

		internal StackPanel StackPanel538;

		internal CheckBox CheckBox539;

		internal WrapPanel WrapPanel540;

		internal Label Label541;

		internal Button AddButton;

		internal StackPanel StackPanel543;

		internal StackPanel StackPanel544;

		internal ComboBox ComboBox545;

		internal StackPanel StackPanel546;

		internal CheckBox CheckBox547;

		internal StackPanel StackPanel548;

		internal TextBox TextBox549;

		internal StackPanel StackPanel550;

		internal CheckBox CheckBox551;

		internal StackPanel StackPanel552;

		internal TextBox TextBox553;

		internal StackPanel StackPanel554;

		internal TextBox TextBox555;

		internal StackPanel StackPanel556;

		internal CheckBox CheckBox557;

		internal StackPanel StackPanel558;

		internal TextBox TextBox559;

		internal StackPanel StackPanel560;

		internal TextBox TextBox561;

		internal StackPanel StackPanel562;

		internal TextBox TextBox563;

		internal StackPanel StackPanel564;

		internal TextBox TextBox565;

		internal WrapPanel WrapPanel566;

		internal StackPanel StackPanel567;

		internal Button Button568;

		internal StackPanel StackPanel569;

		internal Button Button570;

		internal StackPanel StackPanel571;

		internal StackPanel StackPanel572;

		internal StackPanel StackPanel573;

		internal TextBox TextBox574;

		internal StackPanel StackPanel575;

		internal TextBox TextBox576;

		internal StackPanel StackPanel577;

		internal TextBox TextBox578;

		internal StackPanel StackPanel579;

		internal ComboBox ComboBox580;

		internal Label Label581;

		internal TextBox TextBox582;

		internal StackPanel StackPanel583;

		internal CheckBox CheckBox584;

		internal TextBox TextBox585;

		internal Label Label586;

		internal TextBox TextBox587;

		internal StackPanel StackPanel588;

		internal TextBox TextBox589;

		internal TextBox TextBox590;

		internal StackPanel StackPanel591;

		internal StackPanel StackPanel592;

		internal ComboBox ComboBox593;

		internal StackPanel StackPanel594;

		internal ComboBox ComboBox595;

		internal StackPanel StackPanel596;

		/// <summary>
		/// Reading SelectedItem from this combo box gives the item object itself, which may be a
		/// ComboBoxItem wrapper rather than a raw value when the items are declared in markup.
		/// </summary>
		internal ComboBox AuthModeCombo;

		internal StackPanel StackPanel598;

		internal TextBox TextBox599;

		internal StackPanel StackPanel600;

		internal CheckBox CheckBox601;

		internal StackPanel StackPanel602;

		internal TextBox TextBox603;

		internal WrapPanel WrapPanel604;

		internal TextBlock TextBlock605;

		internal StackPanel StackPanel606;

		internal ComboBox ComboBox607;

		internal StackPanel StackPanel608;

		internal ComboBox ComboBox609;

		internal StackPanel StackPanel610;

		internal ComboBox ComboBox611;

		internal StackPanel ControlPanel;

		/// <summary>
		/// These three radio buttons form one exclusive group only if they share a parent and have
		/// no differing GroupName. That grouping comes from the layout, not from this code.
		/// </summary>
		internal RadioButton Bit0Radio;

		internal RadioButton Bit64Radio;

		internal RadioButton Bit32Radio;

		internal StackPanel StackPanel616;

		internal ComboBox ComboBox617;

		internal StackPanel StackPanel618;

		internal ComboBox ComboBox619;

		internal ComboBox ComboBox620;

		internal TextBlock TextBlock621;

		internal StackPanel StackPanel622;

		internal TextBlock TextBlock623;

		internal StackPanel StackPanel624;

		internal ComboBox ComboBox625;

		internal StackPanel StackPanel626;

		internal ComboBox ComboBox627;

		internal StackPanel StackPanel628;

		/// <summary>
		/// CheckBox.IsChecked is a nullable bool, like the ToggleButton fields. It can only be null
		/// when IsThreeState is enabled, but compare with true to stay correct either way.
		/// </summary>
		internal CheckBox ActionOnChangeCheck;

		internal StackPanel StackPanel630;

		internal RadioButton RadioButton631;

		internal RadioButton AlarmRadio;

		internal RadioButton RadioButton633;

		/// <summary>
		/// ListView field. When SelectionMode allows more than one item, read SelectedItems,
		/// because SelectedItem only returns the first selected entry.
		/// </summary>
		internal ListView FaultBitsList;

		internal ListView ListView635;

		internal StackPanel StackPanel636;

		internal Label Label637;

		internal TextBox TextBox638;

		internal Label Label639;

		internal TextBox TextBox640;

		internal Label Label641;

		internal TextBox TextBox642;

		internal Label Label643;

		internal TextBox TextBox644;

		internal Label Label645;

		internal TextBox TextBox646;

		internal StackPanel StackPanel647;

		internal ComboBox ComboBox648;

		internal StackPanel StackPanel649;

		internal CheckBox CheckBox650;

		internal Label Label651;

		internal StackPanel StackPanel652;

		internal CheckBox CheckBox653;

		internal CheckBox CheckBox654;

		internal CheckBox CheckBox655;

		internal CheckBox CheckBox656;

		internal CheckBox CheckBox657;

		internal CheckBox CheckBox658;

		internal Button Button659;

		internal StackPanel StackPanel660;

		internal ComboBox ComboBox661;

		internal StackPanel StackPanel662;

		internal TextBox Ip1Box;

		internal StackPanel StackPanel664;

		internal TextBox Ip2Box;

		internal StackPanel StackPanel666;

		internal TextBox PhoneBox;

		internal StackPanel StackPanel668;

		internal StackPanel AnalogStatPanel;

		internal TextBlock StatTypeLabel;

		internal RadioButton RadioButton671;

		internal RadioButton RadioButton672;

		internal StackPanel CounterStatPanel;

		/// <summary>
		/// Radio button trio declared after CounterStatPanel. As with the other radio groups,
		/// exclusive checking depends on a shared parent or a shared GroupName.
		/// </summary>
		internal RadioButton EdgeRisingRadio;

		internal RadioButton EdgeFallingRadio;

		internal RadioButton EdgeNoneRadio;

		internal StackPanel StackPanel677;

		internal ComboBox ComboBox678;

		/// <summary>
		/// Combo box field. Its selected item is an object that must be cast or converted before it
		/// can be used as a number.
		/// </summary>
		internal ComboBox BaudRateCombo;

		internal ComboBox ChannelCountCombo;

		internal ComboBox ComboBox681;

		internal Label Label682;

		internal TextBox TextBox683;

		internal WrapPanel ValueWrapPanel;

		internal StackPanel StackPanel685;

		internal Button Button686;

		internal StackPanel StackPanel687;

		internal Button Button688;

		internal StackPanel ExtraPanel3;

		internal Button Button690;

		internal StackPanel StackPanel691;

		internal Button Button692;

		internal StackPanel StackPanel693;

		internal Button Button694;

		internal StackPanel StackPanel695;

		internal Button Button696;

		internal StackPanel StackPanel697;

		internal Button Button698;

		internal StackPanel StackPanel699;

		internal Button Button700;

		internal StackPanel StackPanel701;

		internal Button Button702;

		internal StackPanel StackPanel703;

		internal Button Button704;

		internal StackPanel StackPanel705;

		internal Button Button706;

		internal Button Button707;

		internal StackPanel StackPanel708;

		internal Button Button709;

		internal StackPanel StackPanel710;

		internal Button Button711;

		internal Button Button712;

		internal StackPanel StackPanel713;

		internal Button Button714;

		internal Button Button715;

		internal StackPanel StackPanel716;

		internal Button Button717;

		internal StackPanel StackPanel718;

		internal Button Button719;

		/// <summary>
		/// ContentControl shows whatever object is assigned to Content. A non-visual object is
		/// rendered through a matching DataTemplate or, failing that, its ToString text.
		/// </summary>
		internal ContentControl ContentControl720;

		internal ScrollViewer ScrollViewer721;

		internal Button Button722;

		internal Button Button723;

		internal Button Button724;

		internal Button Button725;

		internal Button Button726;

		internal Button Button727;

		/// <summary>
		/// Last element field inside the block where the CS0649 warning is suppressed. Like the
		/// others, it is null until the XAML connection step has run.
		/// </summary>
		internal ListView ListView728;

		#pragma warning restore 649

		/// <summary>
		/// Private bool outside the suppressed-warning block. It defaults to false and is a
		/// separate field from the byte isBusy declared near the top, so code must not treat
		/// writing one as setting the other.
		/// </summary>
		private bool isBusyFlag729;
	}
}
