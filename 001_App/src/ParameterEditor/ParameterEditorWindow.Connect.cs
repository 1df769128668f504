/*
 * Binds the parameter editor window's named XAML elements to fields and handlers. It also
 * implements handlers that close the window, jump from the entry list to a sensor row, show limit
 * and channel details, filter and navigate the search list, edit system.Hutnota, reset a name, and
 * save, load or read parameters. Connect runs once per element while the markup loads, and no
 * handler it attaches can fire before its own case has run. The handlers share window state
 * through Tree, controller, CurrentObject and selectionState. Saving validates the tree and
 * prepares the constant block before any file dialog opens.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using Microsoft.Win32;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace ParameterEditor
{
	public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
	{
		/// <summary>
		/// Called by the XAML loader during InitializeComponent, once for each named element or
		/// event hook, with the id the markup gives it. Each case stores the element in its field
		/// and attaches its handlers. An id here must therefore match the element that has the same
		/// id in the markup. If one side is renumbered without the other, the cast receives the
		/// wrong element type and throws InvalidCastException.
		/// </summary>
		void IComponentConnector.Connect(int connectionId, object target)
		{
			// Each id maps to one element. Interactive elements also get the handler they share
			// with their group. When an element is added to or removed from the markup, its case
			// here must be added or removed with the same id, or every later cast can receive the
			// wrong type.
			switch (connectionId)
			{
				case 1:
					// Id 1 is the markup's root element, so Root receives the window object. The
					// cast requires that element to be a ParameterEditorWindow.
					Root = (ParameterEditorWindow)target;
					// KeyDown on the window bubbles up, so this handler receives only the keys
					// that no child control marked as handled.
					Root.KeyDown += OnWindowKeyDown;
					break;
				// The CommandBinding is not kept in a field; only its Executed handler is
				// attached. A binding that has an Executed handler but no CanExecute handler is
				// treated by WPF as always executable, so its command stays enabled.
				case 2:
					((CommandBinding)target).Executed += OnCommandBindingExecuted;
					break;
				// Same shape as the previous binding. Its Executed handler closes the window.
				// Which command, and so which key or gesture, triggers it is set by the binding in
				// the markup.
				case 3:
					((CommandBinding)target).Executed += OnCloseCommandExecuted;
					break;
				case 4:
					// Panels, grids, labels and scroll viewers like this one are only stored in
					// fields, with no event hooked. The handlers further down use such fields, for
					// example Panel06, Panel185, Label05 and DetailScroll, to show and hide parts
					// of the window.
					Panel01 = (StackPanel)target;
					break;
				case 5:
					// Ids 5 to 14 store GasToggle1 to GasToggle10. For a ToggleButton, Click is
					// raised after IsChecked has already flipped, so OnModeToggled sees the new
					// state when a user clicks. The direct call from OnEntryListSelectionChanged
					// does not flip GasToggle4 at all.
					GasToggle1 = (ToggleButton)target;
					// All ten GasToggle buttons share OnModeToggled, which has to tell them apart
					// by sender. OnEntryListSelectionChanged also calls it directly with
					// GasToggle4.
					GasToggle1.Click += OnModeToggled;
					break;
				case 6:
					GasToggle2 = (ToggleButton)target;
					GasToggle2.Click += OnModeToggled;
					break;
				case 7:
					GasToggle3 = (ToggleButton)target;
					GasToggle3.Click += OnModeToggled;
					break;
				case 8:
					GasToggle4 = (ToggleButton)target;
					GasToggle4.Click += OnModeToggled;
					break;
				case 9:
					GasToggle5 = (ToggleButton)target;
					GasToggle5.Click += OnModeToggled;
					break;
				case 10:
					GasToggle6 = (ToggleButton)target;
					GasToggle6.Click += OnModeToggled;
					break;
				case 11:
					GasToggle7 = (ToggleButton)target;
					GasToggle7.Click += OnModeToggled;
					break;
				case 12:
					GasToggle8 = (ToggleButton)target;
					GasToggle8.Click += OnModeToggled;
					break;
				case 13:
					GasToggle9 = (ToggleButton)target;
					GasToggle9.Click += OnModeToggled;
					break;
				case 14:
					GasToggle10 = (ToggleButton)target;
					GasToggle10.Click += OnModeToggled;
					break;
				case 15:
					// Grid01 and the following grids and scroll viewer are kept as references
					// only. Nothing in this method reacts to them.
					Grid01 = (Grid)target;
					break;
				case 16:
					Grid02 = (Grid)target;
					break;
				case 17:
					ScrollMain = (ScrollViewer)target;
					break;
				case 18:
					Grid03 = (Grid)target;
					break;
				case 19:
					// Expander01 to Expander05 each get the same pair of handlers, so both
					// handlers have to identify the expander by sender. Collapsing an expander
					// raises Collapsed, which is not hooked here, so closing a section runs only
					// the preview handler.
					Expander01 = (Expander)target;
					// PreviewMouseDown tunnels, so it runs before the expander reacts to the
					// click. Expanded fires only when the expander actually opens.
					Expander01.PreviewMouseDown += OnExpanderPreviewMouseDown;
					Expander01.Expanded += OnExpanderExpanded;
					break;
				case 20:
					// Button01 to Button10 all go to OnSectionButtonClick. A plain Button's Click
					// carries no state of its own, so the handler has to identify the section from
					// the sender.
					Button01 = (Button)target;
					// The section buttons of every expander share one click handler.
					Button01.Click += OnSectionButtonClick;
					break;
				case 21:
					Button02 = (Button)target;
					Button02.Click += OnSectionButtonClick;
					break;
				case 22:
					Button03 = (Button)target;
					Button03.Click += OnSectionButtonClick;
					break;
				case 23:
					Expander02 = (Expander)target;
					Expander02.PreviewMouseDown += OnExpanderPreviewMouseDown;
					Expander02.Expanded += OnExpanderExpanded;
					break;
				case 24:
					Button04 = (Button)target;
					Button04.Click += OnSectionButtonClick;
					break;
				case 25:
					Button05 = (Button)target;
					Button05.Click += OnSectionButtonClick;
					break;
				case 26:
					// TextLabel01 sits among the section buttons but receives no handler. It is
					// only reachable through its field.
					TextLabel01 = (TextBlock)target;
					break;
				case 27:
					Button06 = (Button)target;
					Button06.Click += OnSectionButtonClick;
					break;
				case 28:
					Expander03 = (Expander)target;
					Expander03.PreviewMouseDown += OnExpanderPreviewMouseDown;
					Expander03.Expanded += OnExpanderExpanded;
					break;
				case 29:
					Button07 = (Button)target;
					Button07.Click += OnSectionButtonClick;
					break;
				case 30:
					Button08 = (Button)target;
					Button08.Click += OnSectionButtonClick;
					break;
				case 31:
					Expander04 = (Expander)target;
					Expander04.PreviewMouseDown += OnExpanderPreviewMouseDown;
					Expander04.Expanded += OnExpanderExpanded;
					break;
				case 32:
					Button09 = (Button)target;
					Button09.Click += OnSectionButtonClick;
					break;
				case 33:
					Expander05 = (Expander)target;
					Expander05.PreviewMouseDown += OnExpanderPreviewMouseDown;
					Expander05.Expanded += OnExpanderExpanded;
					break;
				case 34:
					Button10 = (Button)target;
					Button10.Click += OnSectionButtonClick;
					break;
				case 35:
					Grid04 = (Grid)target;
					break;
				case 36:
					// Toggle11 is stored without a Click handler, unlike Toggle12 to Toggle17
					// further down. Nothing in this method reacts when a user clicks it.
					Toggle11 = (ToggleButton)target;
					break;
				case 37:
					Panel02 = (StackPanel)target;
					break;
				case 38:
					// SelectionChanged on a ListView fires for user clicks and also when code
					// changes SelectedIndex or the items. OnPeriodSelectionChanged therefore runs
					// for programmatic changes as well.
					ListPeriods = (ListView)target;
					ListPeriods.SelectionChanged += OnPeriodSelectionChanged;
					// A single handler on the list catches Click events that bubble up from any
					// button inside its rows. It is registered without handledEventsToo, so a
					// Click that was already marked handled inside a row does not reach it.
					ListPeriods.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 39:
					// TextEmpty is stored only. Its visibility and text are not set in this
					// method.
					TextEmpty = (TextBlock)target;
					break;
				case 40:
					Panel03 = (StackPanel)target;
					break;
				case 41:
					// Button11 to Button16, Button17 to Button22 and Button26 to Button31 form
					// three groups of six. All of them share OnRefreshClicked, which can tell them
					// apart only by sender.
					Button11 = (Button)target;
					// The refresh buttons of every list share OnRefreshClicked.
					Button11.Click += OnRefreshClicked;
					break;
				case 42:
					Button12 = (Button)target;
					Button12.Click += OnRefreshClicked;
					break;
				case 43:
					Button13 = (Button)target;
					Button13.Click += OnRefreshClicked;
					break;
				case 44:
					Button14 = (Button)target;
					Button14.Click += OnRefreshClicked;
					break;
				case 45:
					Button15 = (Button)target;
					Button15.Click += OnRefreshClicked;
					break;
				case 46:
					Button16 = (Button)target;
					Button16.Click += OnRefreshClicked;
					break;
				case 47:
					Grid05 = (Grid)target;
					break;
				case 48:
					Toggle12 = (ToggleButton)target;
					// Toggle12 to Toggle17 share OnSensorFilterToggled. As with the GasToggle
					// group, Click arrives after IsChecked has flipped, so the handler reads the
					// state the user just chose.
					Toggle12.Click += OnSensorFilterToggled;
					break;
				case 49:
					Toggle13 = (ToggleButton)target;
					Toggle13.Click += OnSensorFilterToggled;
					break;
				case 50:
					Toggle14 = (ToggleButton)target;
					Toggle14.Click += OnSensorFilterToggled;
					break;
				case 51:
					Toggle15 = (ToggleButton)target;
					Toggle15.Click += OnSensorFilterToggled;
					break;
				case 52:
					Toggle16 = (ToggleButton)target;
					Toggle16.Click += OnSensorFilterToggled;
					break;
				case 53:
					Toggle17 = (ToggleButton)target;
					Toggle17.Click += OnSensorFilterToggled;
					break;
				case 54:
					// Scroller02 is stored without handlers.
					Scroller02 = (ScrollViewer)target;
					break;
				case 55:
					ListSensors = (ListView)target;
					// ListSensors and ListOutputs share the same selection handler.
					ListSensors.SelectionChanged += OnItemSelectionChanged;
					// Row buttons in ListSensors bubble their Click to OnListButtonClick. The
					// handler receives the list as sender, and the clicked button is in
					// e.OriginalSource.
					ListSensors.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 56:
					TextLabel03 = (TextBlock)target;
					break;
				case 57:
					Panel04 = (StackPanel)target;
					break;
				case 58:
					Button17 = (Button)target;
					Button17.Click += OnRefreshClicked;
					break;
				case 59:
					Button18 = (Button)target;
					Button18.Click += OnRefreshClicked;
					break;
				case 60:
					Button19 = (Button)target;
					Button19.Click += OnRefreshClicked;
					break;
				case 61:
					Button20 = (Button)target;
					Button20.Click += OnRefreshClicked;
					break;
				case 62:
					Button21 = (Button)target;
					Button21.Click += OnRefreshClicked;
					break;
				case 63:
					Button22 = (Button)target;
					Button22.Click += OnRefreshClicked;
					break;
				case 64:
					Label02 = (Label)target;
					break;
				case 65:
					// OnEntryListSelectionChanged below hides this list and moves the selection
					// into ListSensors. A collapsed list keeps its selection, so choosing the same
					// row again later does not raise SelectionChanged.
					EntryListView = (ListView)target;
					EntryListView.SelectionChanged += OnEntryListSelectionChanged;
					EntryListView.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 66:
					// GridViewColumn01 is a column of a GridView. It is stored without any event
					// hook.
					GridViewColumn01 = (GridViewColumn)target;
					break;
				case 67:
					// EmptyListLabel is collapsed together with Label02 and EntryListView whenever
					// OnEntryListSelectionChanged handles a non-null selection.
					EmptyListLabel = (Label)target;
					break;
				case 68:
					Grid06 = (Grid)target;
					break;
				case 69:
					Toggle18 = (ToggleButton)target;
					// Toggle18 to Toggle21 share OnEntryFilterToggled, so that handler has to tell
					// them apart by sender.
					Toggle18.Click += OnEntryFilterToggled;
					break;
				case 70:
					Toggle19 = (ToggleButton)target;
					Toggle19.Click += OnEntryFilterToggled;
					break;
				case 71:
					Toggle20 = (ToggleButton)target;
					Toggle20.Click += OnEntryFilterToggled;
					break;
				case 72:
					Toggle21 = (ToggleButton)target;
					Toggle21.Click += OnEntryFilterToggled;
					break;
				case 73:
					Button23 = (Button)target;
					// Button23 is the first of many buttons that share OnActionButtonClick. The
					// handler receives only the sender and the event args, so each button must be
					// identifiable from the sender.
					Button23.Click += OnActionButtonClick;
					break;
				case 74:
					TextLabel04 = (TextBlock)target;
					break;
				case 75:
					Grid07 = (Grid)target;
					break;
				case 76:
					Grid08 = (Grid)target;
					break;
				case 77:
					Scroller03 = (ScrollViewer)target;
					break;
				case 78:
					// Eleven archive toggles, ids 78 to 88, all go to OnArchiveTypeToggled. Each
					// Click arrives after that toggle's IsChecked has flipped.
					DataArchiveButton = (ToggleButton)target;
					// All archive type toggles share OnArchiveTypeToggled, which tells them apart
					// by sender.
					DataArchiveButton.Click += OnArchiveTypeToggled;
					break;
				case 79:
					DailyArchiveButton = (ToggleButton)target;
					DailyArchiveButton.Click += OnArchiveTypeToggled;
					break;
				case 80:
					MonthlyArchiveButton = (ToggleButton)target;
					MonthlyArchiveButton.Click += OnArchiveTypeToggled;
					break;
				case 81:
					BillingArchiveButton = (ToggleButton)target;
					BillingArchiveButton.Click += OnArchiveTypeToggled;
					break;
				case 82:
					InstantBinaryButton = (ToggleButton)target;
					InstantBinaryButton.Click += OnArchiveTypeToggled;
					break;
				case 83:
					ExtremeArchiveButton = (ToggleButton)target;
					ExtremeArchiveButton.Click += OnArchiveTypeToggled;
					break;
				case 84:
					InstantValueButton = (ToggleButton)target;
					InstantValueButton.Click += OnArchiveTypeToggled;
					break;
				case 85:
					DeviceStateButton = (ToggleButton)target;
					DeviceStateButton.Click += OnArchiveTypeToggled;
					break;
				case 86:
					DeviceInputButton = (ToggleButton)target;
					DeviceInputButton.Click += OnArchiveTypeToggled;
					break;
				case 87:
					AnalogButton = (ToggleButton)target;
					AnalogButton.Click += OnArchiveTypeToggled;
					break;
				case 88:
					OtherValuesButton = (ToggleButton)target;
					OtherValuesButton.Click += OnArchiveTypeToggled;
					break;
				case 89:
					// ItemsListView handles only button clicks from its rows. Unlike most other
					// lists, no SelectionChanged handler is attached, so selecting a row runs
					// nothing from this method.
					ItemsListView = (ListView)target;
					ItemsListView.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 91:
					// GroupBox01 and the panels, labels and grid that follow are stored without
					// handlers.
					GroupBox01 = (GroupBox)target;
					break;
				case 92:
					Panel05 = (StackPanel)target;
					break;
				case 93:
					Label03 = (Label)target;
					break;
				case 94:
					Grid09 = (Grid)target;
					break;
				case 95:
					Label04 = (Label)target;
					break;
				case 96:
					// CheckBox01 is the first of many check boxes wired the same way. If a box
					// allows the indeterminate state, reaching it raises Indeterminate, which none
					// of these boxes hook.
					CheckBox01 = (CheckBox)target;
					// Checked and Unchecked go to the same handler, so it runs on every state
					// change and has to read IsChecked itself.
					CheckBox01.Checked += OnCheckBoxChanged;
					CheckBox01.Unchecked += OnCheckBoxChanged;
					break;
				case 97:
					Grid10 = (Grid)target;
					break;
				case 98:
					// DataGrid01 is stored without handlers. The two buttons after it, Button24
					// and Button25, share OnGridButtonClick.
					DataGrid01 = (DataGrid)target;
					break;
				case 99:
					Button24 = (Button)target;
					Button24.Click += OnGridButtonClick;
					break;
				case 100:
					Button25 = (Button)target;
					Button25.Click += OnGridButtonClick;
					break;
				case 101:
					TextLabel05 = (TextBlock)target;
					break;
				case 102:
					Grid11 = (Grid)target;
					break;
				case 103:
					Toggle33 = (ToggleButton)target;
					// Toggle33 and Toggle34 share OnOutputFilterToggled.
					Toggle33.Click += OnOutputFilterToggled;
					break;
				case 104:
					Toggle34 = (ToggleButton)target;
					Toggle34.Click += OnOutputFilterToggled;
					break;
				case 105:
					// ListOutputs shares OnItemSelectionChanged with ListSensors, so that handler
					// has to work out from sender which list changed.
					ListOutputs = (ListView)target;
					ListOutputs.SelectionChanged += OnItemSelectionChanged;
					ListOutputs.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 106:
					TextLabel06 = (TextBlock)target;
					break;
				case 107:
					Grid12 = (Grid)target;
					break;
				case 108:
					// Toggle35 and Toggle36 are stored without handlers.
					Toggle35 = (ToggleButton)target;
					break;
				case 109:
					Grid13 = (Grid)target;
					break;
				case 110:
					Toggle36 = (ToggleButton)target;
					break;
				case 111:
					ListLimits = (ListView)target;
					// OnLimitSelectionChanged below ends by calling RefreshListState on this same
					// list, including when the selection is cleared.
					ListLimits.SelectionChanged += OnLimitSelectionChanged;
					ListLimits.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 112:
					TextLabel07 = (TextBlock)target;
					break;
				case 113:
					Panel06 = (StackPanel)target;
					break;
				case 114:
					Button26 = (Button)target;
					Button26.Click += OnRefreshClicked;
					break;
				case 115:
					Button27 = (Button)target;
					Button27.Click += OnRefreshClicked;
					break;
				case 116:
					Button28 = (Button)target;
					Button28.Click += OnRefreshClicked;
					break;
				case 117:
					Button29 = (Button)target;
					Button29.Click += OnRefreshClicked;
					break;
				case 118:
					Button30 = (Button)target;
					Button30.Click += OnRefreshClicked;
					break;
				case 119:
					Button31 = (Button)target;
					Button31.Click += OnRefreshClicked;
					break;
				case 120:
					Grid14 = (Grid)target;
					break;
				case 121:
					Toggle37 = (ToggleButton)target;
					// Six channel filters share OnChannelFilterToggled: Toggle37, GasToggle11 and
					// Toggle39 to Toggle42. GasToggle11 belongs to this group despite its name,
					// and OnModeToggled never receives its clicks.
					Toggle37.Click += OnChannelFilterToggled;
					break;
				case 122:
					GasToggle11 = (ToggleButton)target;
					GasToggle11.Click += OnChannelFilterToggled;
					break;
				case 123:
					Toggle39 = (ToggleButton)target;
					Toggle39.Click += OnChannelFilterToggled;
					break;
				case 124:
					TextLabel08 = (TextBlock)target;
					break;
				case 125:
					Toggle40 = (ToggleButton)target;
					Toggle40.Click += OnChannelFilterToggled;
					break;
				case 126:
					TextLabel09 = (TextBlock)target;
					break;
				case 127:
					Toggle41 = (ToggleButton)target;
					Toggle41.Click += OnChannelFilterToggled;
					break;
				case 128:
					Toggle42 = (ToggleButton)target;
					Toggle42.Click += OnChannelFilterToggled;
					break;
				case 129:
					ListView07 = (ListView)target;
					// ListView07 runs OnChannelSelectionChanged below. That handler fills
					// DesignationTextBox and NameTextBox and decides whether Panel185 is shown.
					ListView07.SelectionChanged += OnChannelSelectionChanged;
					ListView07.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 130:
					Grid15 = (Grid)target;
					break;
				case 131:
					TreeView01 = (TreeView)target;
					// MouseRightButtonDown bubbles and does not arrive if an element below already
					// marked it handled. PreviewKeyDown tunnels and sees every key before the tree
					// handles it.
					TreeView01.SelectedItemChanged += OnTreeSelectedItemChanged;
					TreeView01.MouseRightButtonDown += OnTreeViewMouseDown;
					TreeView01.PreviewKeyDown += OnTreeViewPreviewKeyDown;
					break;
				case 132:
					// ContextMenu01 is stored only. Its 86 items follow as MenuItem01 to
					// MenuItem86, ids 133 to 218, and all of them use OnContextMenuItemClick.
					ContextMenu01 = (ContextMenu)target;
					break;
				case 133:
					// MenuItem Click is a bubbling routed event. If any of these items are nested
					// inside another, a click on the child also reaches the parent item and runs
					// OnContextMenuItemClick a second time unless e.Handled is set.
					MenuItem01 = (MenuItem)target;
					// All context menu items share OnContextMenuItemClick.
					MenuItem01.Click += OnContextMenuItemClick;
					break;
				case 134:
					MenuItem02 = (MenuItem)target;
					MenuItem02.Click += OnContextMenuItemClick;
					break;
				case 135:
					MenuItem03 = (MenuItem)target;
					MenuItem03.Click += OnContextMenuItemClick;
					break;
				case 136:
					MenuItem04 = (MenuItem)target;
					MenuItem04.Click += OnContextMenuItemClick;
					break;
				case 137:
					MenuItem05 = (MenuItem)target;
					MenuItem05.Click += OnContextMenuItemClick;
					break;
				case 138:
					MenuItem06 = (MenuItem)target;
					MenuItem06.Click += OnContextMenuItemClick;
					break;
				case 139:
					MenuItem07 = (MenuItem)target;
					MenuItem07.Click += OnContextMenuItemClick;
					break;
				case 140:
					MenuItem08 = (MenuItem)target;
					MenuItem08.Click += OnContextMenuItemClick;
					break;
				case 141:
					MenuItem09 = (MenuItem)target;
					MenuItem09.Click += OnContextMenuItemClick;
					break;
				case 142:
					MenuItem10 = (MenuItem)target;
					MenuItem10.Click += OnContextMenuItemClick;
					break;
				case 143:
					MenuItem11 = (MenuItem)target;
					MenuItem11.Click += OnContextMenuItemClick;
					break;
				case 144:
					MenuItem12 = (MenuItem)target;
					MenuItem12.Click += OnContextMenuItemClick;
					break;
				case 145:
					MenuItem13 = (MenuItem)target;
					MenuItem13.Click += OnContextMenuItemClick;
					break;
				case 146:
					MenuItem14 = (MenuItem)target;
					MenuItem14.Click += OnContextMenuItemClick;
					break;
				case 147:
					MenuItem15 = (MenuItem)target;
					MenuItem15.Click += OnContextMenuItemClick;
					break;
				case 148:
					MenuItem16 = (MenuItem)target;
					MenuItem16.Click += OnContextMenuItemClick;
					break;
				case 149:
					MenuItem17 = (MenuItem)target;
					MenuItem17.Click += OnContextMenuItemClick;
					break;
				case 150:
					MenuItem18 = (MenuItem)target;
					MenuItem18.Click += OnContextMenuItemClick;
					break;
				case 151:
					MenuItem19 = (MenuItem)target;
					MenuItem19.Click += OnContextMenuItemClick;
					break;
				case 152:
					MenuItem20 = (MenuItem)target;
					MenuItem20.Click += OnContextMenuItemClick;
					break;
				case 153:
					MenuItem21 = (MenuItem)target;
					MenuItem21.Click += OnContextMenuItemClick;
					break;
				case 154:
					MenuItem22 = (MenuItem)target;
					MenuItem22.Click += OnContextMenuItemClick;
					break;
				case 155:
					MenuItem23 = (MenuItem)target;
					MenuItem23.Click += OnContextMenuItemClick;
					break;
				case 156:
					MenuItem24 = (MenuItem)target;
					MenuItem24.Click += OnContextMenuItemClick;
					break;
				case 157:
					MenuItem25 = (MenuItem)target;
					MenuItem25.Click += OnContextMenuItemClick;
					break;
				case 158:
					MenuItem26 = (MenuItem)target;
					MenuItem26.Click += OnContextMenuItemClick;
					break;
				case 159:
					MenuItem27 = (MenuItem)target;
					MenuItem27.Click += OnContextMenuItemClick;
					break;
				case 160:
					MenuItem28 = (MenuItem)target;
					MenuItem28.Click += OnContextMenuItemClick;
					break;
				case 161:
					MenuItem29 = (MenuItem)target;
					MenuItem29.Click += OnContextMenuItemClick;
					break;
				case 162:
					MenuItem30 = (MenuItem)target;
					MenuItem30.Click += OnContextMenuItemClick;
					break;
				case 163:
					MenuItem31 = (MenuItem)target;
					MenuItem31.Click += OnContextMenuItemClick;
					break;
				case 164:
					MenuItem32 = (MenuItem)target;
					MenuItem32.Click += OnContextMenuItemClick;
					break;
				case 165:
					MenuItem33 = (MenuItem)target;
					MenuItem33.Click += OnContextMenuItemClick;
					break;
				case 166:
					MenuItem34 = (MenuItem)target;
					MenuItem34.Click += OnContextMenuItemClick;
					break;
				case 167:
					MenuItem35 = (MenuItem)target;
					MenuItem35.Click += OnContextMenuItemClick;
					break;
				case 168:
					MenuItem36 = (MenuItem)target;
					MenuItem36.Click += OnContextMenuItemClick;
					break;
				case 169:
					MenuItem37 = (MenuItem)target;
					MenuItem37.Click += OnContextMenuItemClick;
					break;
				case 170:
					MenuItem38 = (MenuItem)target;
					MenuItem38.Click += OnContextMenuItemClick;
					break;
				case 171:
					MenuItem39 = (MenuItem)target;
					MenuItem39.Click += OnContextMenuItemClick;
					break;
				case 172:
					MenuItem40 = (MenuItem)target;
					MenuItem40.Click += OnContextMenuItemClick;
					break;
				case 173:
					MenuItem41 = (MenuItem)target;
					MenuItem41.Click += OnContextMenuItemClick;
					break;
				case 174:
					MenuItem42 = (MenuItem)target;
					MenuItem42.Click += OnContextMenuItemClick;
					break;
				case 175:
					MenuItem43 = (MenuItem)target;
					MenuItem43.Click += OnContextMenuItemClick;
					break;
				case 176:
					MenuItem44 = (MenuItem)target;
					MenuItem44.Click += OnContextMenuItemClick;
					break;
				case 177:
					MenuItem45 = (MenuItem)target;
					MenuItem45.Click += OnContextMenuItemClick;
					break;
				case 178:
					MenuItem46 = (MenuItem)target;
					MenuItem46.Click += OnContextMenuItemClick;
					break;
				case 179:
					MenuItem47 = (MenuItem)target;
					MenuItem47.Click += OnContextMenuItemClick;
					break;
				case 180:
					MenuItem48 = (MenuItem)target;
					MenuItem48.Click += OnContextMenuItemClick;
					break;
				case 181:
					MenuItem49 = (MenuItem)target;
					MenuItem49.Click += OnContextMenuItemClick;
					break;
				case 182:
					MenuItem50 = (MenuItem)target;
					MenuItem50.Click += OnContextMenuItemClick;
					break;
				case 183:
					MenuItem51 = (MenuItem)target;
					MenuItem51.Click += OnContextMenuItemClick;
					break;
				case 184:
					MenuItem52 = (MenuItem)target;
					MenuItem52.Click += OnContextMenuItemClick;
					break;
				case 185:
					MenuItem53 = (MenuItem)target;
					MenuItem53.Click += OnContextMenuItemClick;
					break;
				case 186:
					MenuItem54 = (MenuItem)target;
					MenuItem54.Click += OnContextMenuItemClick;
					break;
				case 187:
					MenuItem55 = (MenuItem)target;
					MenuItem55.Click += OnContextMenuItemClick;
					break;
				case 188:
					MenuItem56 = (MenuItem)target;
					MenuItem56.Click += OnContextMenuItemClick;
					break;
				case 189:
					MenuItem57 = (MenuItem)target;
					MenuItem57.Click += OnContextMenuItemClick;
					break;
				case 190:
					MenuItem58 = (MenuItem)target;
					MenuItem58.Click += OnContextMenuItemClick;
					break;
				case 191:
					MenuItem59 = (MenuItem)target;
					MenuItem59.Click += OnContextMenuItemClick;
					break;
				case 192:
					MenuItem60 = (MenuItem)target;
					MenuItem60.Click += OnContextMenuItemClick;
					break;
				case 193:
					MenuItem61 = (MenuItem)target;
					MenuItem61.Click += OnContextMenuItemClick;
					break;
				case 194:
					MenuItem62 = (MenuItem)target;
					MenuItem62.Click += OnContextMenuItemClick;
					break;
				case 195:
					MenuItem63 = (MenuItem)target;
					MenuItem63.Click += OnContextMenuItemClick;
					break;
				case 196:
					MenuItem64 = (MenuItem)target;
					MenuItem64.Click += OnContextMenuItemClick;
					break;
				case 197:
					MenuItem65 = (MenuItem)target;
					MenuItem65.Click += OnContextMenuItemClick;
					break;
				case 198:
					MenuItem66 = (MenuItem)target;
					MenuItem66.Click += OnContextMenuItemClick;
					break;
				case 199:
					MenuItem67 = (MenuItem)target;
					MenuItem67.Click += OnContextMenuItemClick;
					break;
				case 200:
					MenuItem68 = (MenuItem)target;
					MenuItem68.Click += OnContextMenuItemClick;
					break;
				case 201:
					MenuItem69 = (MenuItem)target;
					MenuItem69.Click += OnContextMenuItemClick;
					break;
				case 202:
					MenuItem70 = (MenuItem)target;
					MenuItem70.Click += OnContextMenuItemClick;
					break;
				case 203:
					MenuItem71 = (MenuItem)target;
					MenuItem71.Click += OnContextMenuItemClick;
					break;
				case 204:
					MenuItem72 = (MenuItem)target;
					MenuItem72.Click += OnContextMenuItemClick;
					break;
				case 205:
					MenuItem73 = (MenuItem)target;
					MenuItem73.Click += OnContextMenuItemClick;
					break;
				case 206:
					MenuItem74 = (MenuItem)target;
					MenuItem74.Click += OnContextMenuItemClick;
					break;
				case 207:
					MenuItem75 = (MenuItem)target;
					MenuItem75.Click += OnContextMenuItemClick;
					break;
				case 208:
					MenuItem76 = (MenuItem)target;
					MenuItem76.Click += OnContextMenuItemClick;
					break;
				case 209:
					MenuItem77 = (MenuItem)target;
					MenuItem77.Click += OnContextMenuItemClick;
					break;
				case 210:
					MenuItem78 = (MenuItem)target;
					MenuItem78.Click += OnContextMenuItemClick;
					break;
				case 211:
					MenuItem79 = (MenuItem)target;
					MenuItem79.Click += OnContextMenuItemClick;
					break;
				case 212:
					MenuItem80 = (MenuItem)target;
					MenuItem80.Click += OnContextMenuItemClick;
					break;
				case 213:
					MenuItem81 = (MenuItem)target;
					MenuItem81.Click += OnContextMenuItemClick;
					break;
				case 214:
					MenuItem82 = (MenuItem)target;
					MenuItem82.Click += OnContextMenuItemClick;
					break;
				case 215:
					MenuItem83 = (MenuItem)target;
					MenuItem83.Click += OnContextMenuItemClick;
					break;
				case 216:
					MenuItem84 = (MenuItem)target;
					MenuItem84.Click += OnContextMenuItemClick;
					break;
				case 217:
					MenuItem85 = (MenuItem)target;
					MenuItem85.Click += OnContextMenuItemClick;
					break;
				case 218:
					MenuItem86 = (MenuItem)target;
					MenuItem86.Click += OnContextMenuItemClick;
					break;
				case 219:
					ListView08 = (ListView)target;
					// ListView08 is the search list. OnSearchTextChanged filters it, and
					// OnSearchPreviewKeyDown moves its selection. Every SelectedIndex change made
					// by those handlers also runs OnSearchSelectionChanged.
					ListView08.SelectionChanged += OnSearchSelectionChanged;
					ListView08.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 220:
					GridViewColumn02 = (GridViewColumn)target;
					break;
				case 221:
					Panel07 = (StackPanel)target;
					break;
				case 222:
					// Radio01 to Radio03 share OnSearchModeChecked. A Checked raised by setting
					// IsChecked in code runs it as well.
					Radio01 = (RadioButton)target;
					// Only Checked is hooked. Within a radio group the handler runs once, for the
					// newly checked button, and not for the one being cleared.
					Radio01.Checked += OnSearchModeChecked;
					break;
				case 223:
					Radio02 = (RadioButton)target;
					Radio02.Checked += OnSearchModeChecked;
					break;
				case 224:
					Radio03 = (RadioButton)target;
					Radio03.Checked += OnSearchModeChecked;
					break;
				case 225:
					Panel08 = (StackPanel)target;
					break;
				case 226:
					// Image01 is stored without handlers.
					Image01 = (Image)target;
					break;
				case 227:
					// TextBox01 is the search box. A key first reaches OnSearchPreviewKeyDown,
					// which moves the selection. Only a key that changes the text then leads to
					// OnSearchTextChanged, which filters the list.
					TextBox01 = (TextBox)target;
					TextBox01.TextChanged += OnSearchTextChanged;
					// PreviewKeyDown tunnels, so arrow keys reach OnSearchPreviewKeyDown before
					// the text box handles them.
					TextBox01.PreviewKeyDown += OnSearchPreviewKeyDown;
					break;
				case 228:
					DetailScroll = (ScrollViewer)target;
					break;
				case 229:
					ActionsPanel = (StackPanel)target;
					break;
				case 230:
					Radio04 = (RadioButton)target;
					// Radio04 and Radio05 share OnDetailModeChecked.
					Radio04.Checked += OnDetailModeChecked;
					break;
				case 231:
					Radio05 = (RadioButton)target;
					Radio05.Checked += OnDetailModeChecked;
					break;
				case 232:
					Label05 = (Label)target;
					break;
				case 233:
					DetailsGroup = (GroupBox)target;
					break;
				case 234:
					Panel10 = (StackPanel)target;
					break;
				case 235:
					Panel11 = (StackPanel)target;
					break;
				case 236:
					Toggle43 = (ToggleButton)target;
					// Toggle43 to Toggle47 share OnDetailToggleClick, which has to tell them apart
					// by sender.
					Toggle43.Click += OnDetailToggleClick;
					break;
				case 237:
					Toggle44 = (ToggleButton)target;
					Toggle44.Click += OnDetailToggleClick;
					break;
				case 238:
					Toggle45 = (ToggleButton)target;
					Toggle45.Click += OnDetailToggleClick;
					break;
				case 239:
					Toggle46 = (ToggleButton)target;
					Toggle46.Click += OnDetailToggleClick;
					break;
				case 240:
					Toggle47 = (ToggleButton)target;
					Toggle47.Click += OnDetailToggleClick;
					break;
				case 241:
					IndexPanel = (StackPanel)target;
					break;
				case 242:
					Label06 = (Label)target;
					break;
				case 243:
					ComboBox01 = (ComboBox)target;
					// Most combo boxes share OnRecordSelectionChanged and
					// OnComboBoxPreviewKeyDown.
					ComboBox01.SelectionChanged += OnRecordSelectionChanged;
					// PreviewKeyDown tunnels, so OnComboBoxPreviewKeyDown sees each key before the
					// combo box can use it to change its selection.
					ComboBox01.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 244:
					Panel13 = (StackPanel)target;
					break;
				case 245:
					Label07 = (Label)target;
					break;
				case 246:
					TextBox02 = (TextBox)target;
					// OnValueTextChanged also runs when code assigns Text, not only when the user
					// types.
					TextBox02.TextChanged += OnValueTextChanged;
					break;
				case 247:
					NamePanel = (StackPanel)target;
					break;
				case 248:
					// NameTextBox is also written by OnChannelSelectionChanged and
					// OnResetNameClick below. Each such write runs OnValueTextChanged with the new
					// text.
					NameTextBox = (TextBox)target;
					NameTextBox.TextChanged += OnValueTextChanged;
					break;
				case 249:
					LabelPanel = (StackPanel)target;
					break;
				case 250:
					// DesignationTextBox is written by the same two handlers as NameTextBox, in
					// each case just before it, so its OnValueTextChanged call comes first.
					DesignationTextBox = (TextBox)target;
					DesignationTextBox.TextChanged += OnValueTextChanged;
					break;
				case 251:
					Panel16 = (StackPanel)target;
					break;
				case 252:
					Label08 = (Label)target;
					break;
				case 253:
					// ChannelComboBox here and ChannelCombo at id 515 are two separate fields and
					// two separate controls.
					ChannelComboBox = (ComboBox)target;
					ChannelComboBox.SelectionChanged += OnRecordSelectionChanged;
					ChannelComboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 254:
					Panel17 = (StackPanel)target;
					break;
				case 255:
					Label09 = (Label)target;
					break;
				case 256:
					ComboBox03 = (ComboBox)target;
					ComboBox03.SelectionChanged += OnRecordSelectionChanged;
					ComboBox03.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 257:
					IntegerPanel = (StackPanel)target;
					break;
				case 258:
					InfoLabel = (Label)target;
					break;
				case 259:
					ComboBox04 = (ComboBox)target;
					ComboBox04.SelectionChanged += OnRecordSelectionChanged;
					// This is the only combo box that also handles PreviewMouseDown.
					ComboBox04.PreviewMouseDown += OnComboBoxPreviewMouseDown;
					ComboBox04.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 260:
					InfoPanel = (StackPanel)target;
					break;
				case 261:
					Label11 = (Label)target;
					break;
				case 262:
					TextBox05 = (TextBox)target;
					TextBox05.TextChanged += OnValueTextChanged;
					break;
				case 263:
					Image02 = (Image)target;
					break;
				case 264:
					Panel20 = (StackPanel)target;
					break;
				case 265:
					UnitsTextBox = (TextBox)target;
					UnitsTextBox.TextChanged += OnValueTextChanged;
					break;
				case 266:
					Panel21 = (StackPanel)target;
					break;
				case 267:
					DigitTextBox = (TextBox)target;
					DigitTextBox.TextChanged += OnValueTextChanged;
					break;
				case 268:
					ComboBox05 = (ComboBox)target;
					ComboBox05.SelectionChanged += OnRecordSelectionChanged;
					ComboBox05.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 269:
					Label12 = (Label)target;
					break;
				case 270:
					InverseDigitTextBox = (TextBox)target;
					InverseDigitTextBox.TextChanged += OnValueTextChanged;
					break;
				case 271:
					ComboBox06 = (ComboBox)target;
					ComboBox06.SelectionChanged += OnRecordSelectionChanged;
					ComboBox06.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 272:
					Label13 = (Label)target;
					break;
				case 273:
					Panel22 = (StackPanel)target;
					break;
				case 274:
					DigitValueTextBox = (TextBox)target;
					DigitValueTextBox.TextChanged += OnValueTextChanged;
					break;
				case 275:
					DigitPanel = (StackPanel)target;
					break;
				case 276:
					CategoryComboBox = (ComboBox)target;
					CategoryComboBox.SelectionChanged += OnRecordSelectionChanged;
					CategoryComboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 277:
					Panel24 = (StackPanel)target;
					break;
				case 278:
					SerialNumberTextBox = (TextBox)target;
					SerialNumberTextBox.TextChanged += OnValueTextChanged;
					break;
				case 279:
					Panel25 = (StackPanel)target;
					break;
				case 280:
					ComboBox08 = (ComboBox)target;
					ComboBox08.SelectionChanged += OnRecordSelectionChanged;
					ComboBox08.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 281:
					Panel26 = (StackPanel)target;
					break;
				case 282:
					DecimalsComboBox = (ComboBox)target;
					DecimalsComboBox.SelectionChanged += OnRecordSelectionChanged;
					DecimalsComboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 283:
					MaxFlowPanel = (StackPanel)target;
					break;
				case 284:
					MaxFlowTextBox = (TextBox)target;
					MaxFlowTextBox.TextChanged += OnValueTextChanged;
					break;
				case 285:
					Label14 = (Label)target;
					break;
				case 286:
					MinFlowPanel = (StackPanel)target;
					break;
				case 287:
					MinFlowTextBox = (TextBox)target;
					MinFlowTextBox.TextChanged += OnValueTextChanged;
					break;
				case 288:
					Label15 = (Label)target;
					break;
				case 289:
					Panel29 = (StackPanel)target;
					break;
				case 290:
					CheckBox02 = (CheckBox)target;
					CheckBox02.Checked += OnCheckBoxChanged;
					CheckBox02.Unchecked += OnCheckBoxChanged;
					break;
				case 291:
					AdminPanel = (StackPanel)target;
					break;
				case 292:
					ComboBox10 = (ComboBox)target;
					ComboBox10.SelectionChanged += OnRecordSelectionChanged;
					ComboBox10.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 293:
					Panel31 = (StackPanel)target;
					break;
				case 294:
					// TargetTextBox has no TextChanged hook, so edits to it never reach
					// OnValueTextChanged. The same holds for TextBox40 to TextBox43, NoteBox,
					// TextBox52 to TextBox54 and TextBox61 to TextBox68.
					TargetTextBox = (TextBox)target;
					break;
				case 295:
					Panel32 = (StackPanel)target;
					break;
				case 296:
					ComboBox11 = (ComboBox)target;
					ComboBox11.SelectionChanged += OnRecordSelectionChanged;
					ComboBox11.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 297:
					Panel33 = (StackPanel)target;
					break;
				case 298:
					ComboBox12 = (ComboBox)target;
					ComboBox12.SelectionChanged += OnRecordSelectionChanged;
					ComboBox12.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 299:
					Panel34 = (StackPanel)target;
					break;
				case 300:
					Label16 = (Label)target;
					break;
				case 301:
					TextBox14 = (TextBox)target;
					TextBox14.TextChanged += OnValueTextChanged;
					break;
				case 302:
					Label17 = (Label)target;
					break;
				case 303:
					Panel35 = (StackPanel)target;
					break;
				case 304:
					Label18 = (Label)target;
					break;
				case 305:
					TextBox15 = (TextBox)target;
					TextBox15.TextChanged += OnValueTextChanged;
					break;
				case 306:
					Label19 = (Label)target;
					break;
				case 307:
					Panel36 = (StackPanel)target;
					break;
				case 308:
					Label20 = (Label)target;
					break;
				case 309:
					TextBox16 = (TextBox)target;
					TextBox16.TextChanged += OnValueTextChanged;
					break;
				case 310:
					Panel37 = (StackPanel)target;
					break;
				case 311:
					Button32 = (Button)target;
					// Button32 and Button33 share OnStepButtonClick.
					Button32.Click += OnStepButtonClick;
					break;
				case 312:
					Button33 = (Button)target;
					Button33.Click += OnStepButtonClick;
					break;
				case 313:
					// SummaryText is stored without handlers.
					SummaryText = (TextBlock)target;
					break;
				case 314:
					Panel38 = (StackPanel)target;
					break;
				case 315:
					Label21 = (Label)target;
					break;
				case 316:
					TextBox17 = (TextBox)target;
					TextBox17.TextChanged += OnValueTextChanged;
					break;
				case 317:
					Panel39 = (StackPanel)target;
					break;
				case 318:
					Label22 = (Label)target;
					break;
				case 319:
					TextBox18 = (TextBox)target;
					TextBox18.TextChanged += OnValueTextChanged;
					break;
				case 320:
					Panel40 = (StackPanel)target;
					break;
				case 321:
					Label23 = (Label)target;
					break;
				case 322:
					TextBox19 = (TextBox)target;
					TextBox19.TextChanged += OnValueTextChanged;
					break;
				case 323:
					Panel41 = (StackPanel)target;
					break;
				case 324:
					Label24 = (Label)target;
					break;
				case 325:
					TextBox20 = (TextBox)target;
					TextBox20.TextChanged += OnValueTextChanged;
					break;
				case 326:
					Panel42 = (StackPanel)target;
					break;
				case 327:
					Label25 = (Label)target;
					break;
				case 328:
					TextBox21 = (TextBox)target;
					TextBox21.TextChanged += OnValueTextChanged;
					break;
				case 329:
					Panel43 = (StackPanel)target;
					break;
				case 330:
					Label26 = (Label)target;
					break;
				case 331:
					TextBox22 = (TextBox)target;
					TextBox22.TextChanged += OnValueTextChanged;
					break;
				case 332:
					Panel44 = (StackPanel)target;
					break;
				case 333:
					Label27 = (Label)target;
					break;
				case 334:
					TextBox23 = (TextBox)target;
					TextBox23.TextChanged += OnValueTextChanged;
					break;
				case 335:
					Panel45 = (StackPanel)target;
					break;
				case 336:
					Label28 = (Label)target;
					break;
				case 337:
					TextBox24 = (TextBox)target;
					TextBox24.TextChanged += OnValueTextChanged;
					break;
				case 338:
					Panel46 = (StackPanel)target;
					break;
				case 339:
					Label29 = (Label)target;
					break;
				case 340:
					TextBox25 = (TextBox)target;
					TextBox25.TextChanged += OnValueTextChanged;
					break;
				case 341:
					Panel47 = (StackPanel)target;
					break;
				case 342:
					Label30 = (Label)target;
					break;
				case 343:
					TextBox26 = (TextBox)target;
					TextBox26.TextChanged += OnValueTextChanged;
					break;
				case 344:
					Panel48 = (StackPanel)target;
					break;
				case 345:
					Label31 = (Label)target;
					break;
				case 346:
					TextBox27 = (TextBox)target;
					TextBox27.TextChanged += OnValueTextChanged;
					break;
				case 347:
					Panel49 = (StackPanel)target;
					break;
				case 348:
					Label32 = (Label)target;
					break;
				case 349:
					TextBox28 = (TextBox)target;
					TextBox28.TextChanged += OnValueTextChanged;
					break;
				case 350:
					Panel50 = (StackPanel)target;
					break;
				case 351:
					Label33 = (Label)target;
					break;
				case 352:
					TextBox29 = (TextBox)target;
					TextBox29.TextChanged += OnValueTextChanged;
					break;
				case 353:
					Panel51 = (StackPanel)target;
					break;
				case 354:
					Label34 = (Label)target;
					break;
				case 355:
					TextBox30 = (TextBox)target;
					TextBox30.TextChanged += OnValueTextChanged;
					break;
				case 356:
					Panel52 = (StackPanel)target;
					break;
				case 357:
					Label35 = (Label)target;
					break;
				case 358:
					TextBox31 = (TextBox)target;
					TextBox31.TextChanged += OnValueTextChanged;
					break;
				case 359:
					Panel53 = (StackPanel)target;
					break;
				case 360:
					Label36 = (Label)target;
					break;
				case 361:
					TextBox32 = (TextBox)target;
					TextBox32.TextChanged += OnValueTextChanged;
					break;
				case 362:
					Panel54 = (StackPanel)target;
					break;
				case 363:
					Label37 = (Label)target;
					break;
				case 364:
					TextBox33 = (TextBox)target;
					TextBox33.TextChanged += OnValueTextChanged;
					break;
				case 365:
					Panel55 = (StackPanel)target;
					break;
				case 366:
					Label38 = (Label)target;
					break;
				case 367:
					TextBox34 = (TextBox)target;
					TextBox34.TextChanged += OnValueTextChanged;
					break;
				case 368:
					Panel56 = (StackPanel)target;
					break;
				case 369:
					Label39 = (Label)target;
					break;
				case 370:
					TextBox35 = (TextBox)target;
					TextBox35.TextChanged += OnValueTextChanged;
					break;
				case 371:
					Panel57 = (StackPanel)target;
					break;
				case 372:
					Label40 = (Label)target;
					break;
				case 373:
					TextBox36 = (TextBox)target;
					TextBox36.TextChanged += OnValueTextChanged;
					break;
				case 374:
					Panel58 = (StackPanel)target;
					break;
				case 375:
					Label41 = (Label)target;
					break;
				case 376:
					TextBox37 = (TextBox)target;
					TextBox37.TextChanged += OnValueTextChanged;
					break;
				case 377:
					Panel59 = (StackPanel)target;
					break;
				case 378:
					ComboBox13 = (ComboBox)target;
					ComboBox13.SelectionChanged += OnRecordSelectionChanged;
					ComboBox13.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 379:
					Panel60 = (StackPanel)target;
					break;
				case 380:
					TextBox38 = (TextBox)target;
					TextBox38.TextChanged += OnValueTextChanged;
					break;
				case 381:
					TextBox39 = (TextBox)target;
					TextBox39.TextChanged += OnValueTextChanged;
					break;
				case 382:
					Panel61 = (StackPanel)target;
					break;
				case 383:
					// Like TargetTextBox, TextBox40 and TextBox41 are stored without any
					// TextChanged hook.
					TextBox40 = (TextBox)target;
					break;
				case 384:
					TextBox41 = (TextBox)target;
					break;
				case 385:
					Panel62 = (StackPanel)target;
					break;
				case 386:
					TextBox42 = (TextBox)target;
					break;
				case 387:
					Panel63 = (StackPanel)target;
					break;
				case 388:
					TextBox43 = (TextBox)target;
					break;
				case 389:
					Panel64 = (StackPanel)target;
					break;
				case 390:
					CheckBox03 = (CheckBox)target;
					CheckBox03.Checked += OnCheckBoxChanged;
					CheckBox03.Unchecked += OnCheckBoxChanged;
					break;
				case 391:
					DigitalPanel = (StackPanel)target;
					break;
				case 392:
					CheckBox04 = (CheckBox)target;
					CheckBox04.Checked += OnCheckBoxChanged;
					CheckBox04.Unchecked += OnCheckBoxChanged;
					break;
				case 393:
					Panel66 = (StackPanel)target;
					break;
				case 394:
					ComboBox14 = (ComboBox)target;
					ComboBox14.SelectionChanged += OnRecordSelectionChanged;
					ComboBox14.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 395:
					Panel67 = (StackPanel)target;
					break;
				case 396:
					// NoteBox is stored without a TextChanged hook.
					NoteBox = (TextBox)target;
					break;
				case 397:
					Panel68 = (StackPanel)target;
					break;
				case 398:
					ComboBox15 = (ComboBox)target;
					ComboBox15.SelectionChanged += OnRecordSelectionChanged;
					ComboBox15.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 399:
					ChangePanel = (StackPanel)target;
					break;
				case 400:
					CheckBox05 = (CheckBox)target;
					CheckBox05.Checked += OnCheckBoxChanged;
					CheckBox05.Unchecked += OnCheckBoxChanged;
					break;
				case 401:
					Panel70 = (StackPanel)target;
					break;
				case 402:
					TemperatureText1 = (TextBlock)target;
					break;
				case 403:
					TemperatureText2 = (TextBlock)target;
					break;
				case 404:
					Panel71 = (StackPanel)target;
					break;
				case 405:
					TextBox45 = (TextBox)target;
					TextBox45.TextChanged += OnValueTextChanged;
					break;
				case 406:
					Label42 = (Label)target;
					break;
				case 407:
					Panel72 = (StackPanel)target;
					break;
				case 408:
					TextBox46 = (TextBox)target;
					TextBox46.TextChanged += OnValueTextChanged;
					break;
				case 409:
					Label43 = (Label)target;
					break;
				case 410:
					Panel73 = (StackPanel)target;
					break;
				case 411:
					Panel74 = (StackPanel)target;
					break;
				case 412:
					Label44 = (Label)target;
					break;
				case 413:
					// Besides user typing, OnEditDensityClick writes the dialog result into
					// TextBox47. That write runs OnValueTextChanged before the new text is parsed
					// and stored in system.Hutnota.
					TextBox47 = (TextBox)target;
					TextBox47.TextChanged += OnValueTextChanged;
					break;
				case 414:
					// Button34 opens the edit dialog in OnEditDensityClick, which is shown below.
					Button34 = (Button)target;
					Button34.Click += OnEditDensityClick;
					break;
				case 415:
					Panel75 = (StackPanel)target;
					break;
				case 416:
					Label45 = (Label)target;
					break;
				case 417:
					ComboBox16 = (ComboBox)target;
					ComboBox16.SelectionChanged += OnRecordSelectionChanged;
					ComboBox16.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 418:
					Panel76 = (StackPanel)target;
					break;
				case 419:
					Panel77 = (StackPanel)target;
					break;
				case 420:
					Label46 = (Label)target;
					break;
				case 421:
					TextBox48 = (TextBox)target;
					TextBox48.TextChanged += OnValueTextChanged;
					break;
				case 422:
					Label47 = (Label)target;
					break;
				case 423:
					Button35 = (Button)target;
					// Button35 goes to OnBrowseButtonClick.
					Button35.Click += OnBrowseButtonClick;
					break;
				case 424:
					Panel78 = (StackPanel)target;
					break;
				case 425:
					Label48 = (Label)target;
					break;
				case 426:
					ComboBox17 = (ComboBox)target;
					ComboBox17.SelectionChanged += OnRecordSelectionChanged;
					ComboBox17.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 427:
					Panel79 = (StackPanel)target;
					break;
				case 428:
					CheckBox06 = (CheckBox)target;
					CheckBox06.Checked += OnCheckBoxChanged;
					CheckBox06.Unchecked += OnCheckBoxChanged;
					break;
				case 429:
					Panel80 = (StackPanel)target;
					break;
				case 430:
					ComboBox18 = (ComboBox)target;
					ComboBox18.SelectionChanged += OnRecordSelectionChanged;
					ComboBox18.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 431:
					TextBox49 = (TextBox)target;
					TextBox49.TextChanged += OnValueTextChanged;
					break;
				case 432:
					Label49 = (Label)target;
					break;
				case 433:
					ComboBox19 = (ComboBox)target;
					ComboBox19.SelectionChanged += OnRecordSelectionChanged;
					ComboBox19.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 434:
					TextBox50 = (TextBox)target;
					TextBox50.TextChanged += OnValueTextChanged;
					break;
				case 435:
					Label50 = (Label)target;
					break;
				case 436:
					ComboBox20 = (ComboBox)target;
					ComboBox20.SelectionChanged += OnRecordSelectionChanged;
					ComboBox20.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 437:
					TextBox51 = (TextBox)target;
					TextBox51.TextChanged += OnValueTextChanged;
					break;
				case 438:
					Panel81 = (StackPanel)target;
					break;
				case 439:
					ComboBox21 = (ComboBox)target;
					ComboBox21.SelectionChanged += OnRecordSelectionChanged;
					ComboBox21.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 440:
					ModePanel = (StackPanel)target;
					break;
				case 441:
					DetailLabel = (Label)target;
					break;
				case 442:
					Panel83 = (StackPanel)target;
					break;
				case 443:
					Label52 = (Label)target;
					break;
				case 444:
					TextBox52 = (TextBox)target;
					break;
				case 445:
					Label53 = (Label)target;
					break;
				case 446:
					TextBox53 = (TextBox)target;
					break;
				case 447:
					Label54 = (Label)target;
					break;
				case 448:
					TextBox54 = (TextBox)target;
					break;
				case 449:
					Panel84 = (StackPanel)target;
					break;
				case 450:
					BitControlComboBox = (ComboBox)target;
					BitControlComboBox.SelectionChanged += OnRecordSelectionChanged;
					BitControlComboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 451:
					Panel85 = (StackPanel)target;
					break;
				case 452:
					TextBox55 = (TextBox)target;
					TextBox55.TextChanged += OnValueTextChanged;
					break;
				case 453:
					Panel86 = (StackPanel)target;
					break;
				case 454:
					TextBox56 = (TextBox)target;
					TextBox56.TextChanged += OnValueTextChanged;
					break;
				case 455:
					DurationPanel = (StackPanel)target;
					break;
				case 456:
					DurationBox = (TextBox)target;
					DurationBox.TextChanged += OnValueTextChanged;
					break;
				case 457:
					Panel88 = (StackPanel)target;
					break;
				case 458:
					CheckBox07 = (CheckBox)target;
					CheckBox07.Checked += OnCheckBoxChanged;
					CheckBox07.Unchecked += OnCheckBoxChanged;
					break;
				case 459:
					Panel89 = (StackPanel)target;
					break;
				case 460:
					Label55 = (Label)target;
					break;
				case 461:
					TextBox58 = (TextBox)target;
					TextBox58.TextChanged += OnValueTextChanged;
					break;
				case 462:
					Panel90 = (StackPanel)target;
					break;
				case 463:
					CheckBox08 = (CheckBox)target;
					CheckBox08.Checked += OnCheckBoxChanged;
					CheckBox08.Unchecked += OnCheckBoxChanged;
					break;
				case 464:
					Panel91 = (StackPanel)target;
					break;
				case 465:
					TextBox59 = (TextBox)target;
					TextBox59.TextChanged += OnValueTextChanged;
					break;
				case 466:
					Panel92 = (StackPanel)target;
					break;
				case 467:
					ComboBox23 = (ComboBox)target;
					ComboBox23.SelectionChanged += OnRecordSelectionChanged;
					ComboBox23.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 468:
					Panel93 = (StackPanel)target;
					break;
				case 469:
					// Button36 is stored without a Click handler.
					Button36 = (Button)target;
					break;
				case 470:
					TextBox60 = (TextBox)target;
					TextBox60.TextChanged += OnValueTextChanged;
					break;
				case 471:
					TextBox61 = (TextBox)target;
					break;
				case 472:
					Label56 = (Label)target;
					break;
				case 473:
					TextBox62 = (TextBox)target;
					break;
				case 474:
					Label57 = (Label)target;
					break;
				case 475:
					TextBox63 = (TextBox)target;
					break;
				case 476:
					TextBox64 = (TextBox)target;
					break;
				case 477:
					Label58 = (Label)target;
					break;
				case 478:
					TextBox65 = (TextBox)target;
					break;
				case 479:
					TextBox66 = (TextBox)target;
					break;
				case 480:
					Label59 = (Label)target;
					break;
				case 481:
					TextBox67 = (TextBox)target;
					break;
				case 482:
					TextBox68 = (TextBox)target;
					break;
				case 483:
					Panel94 = (StackPanel)target;
					break;
				case 484:
					ComboBox24 = (ComboBox)target;
					ComboBox24.SelectionChanged += OnRecordSelectionChanged;
					ComboBox24.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 485:
					ComboBox25 = (ComboBox)target;
					ComboBox25.SelectionChanged += OnRecordSelectionChanged;
					ComboBox25.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 486:
					CheckBox09 = (CheckBox)target;
					CheckBox09.Checked += OnCheckBoxChanged;
					CheckBox09.Unchecked += OnCheckBoxChanged;
					break;
				case 487:
					ComboBox26 = (ComboBox)target;
					ComboBox26.SelectionChanged += OnRecordSelectionChanged;
					ComboBox26.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 488:
					Panel95 = (StackPanel)target;
					break;
				case 489:
					TextBox69 = (TextBox)target;
					TextBox69.TextChanged += OnValueTextChanged;
					break;
				case 490:
					Panel96 = (StackPanel)target;
					break;
				case 491:
					TextBox70 = (TextBox)target;
					TextBox70.TextChanged += OnValueTextChanged;
					break;
				case 492:
					TextLabel13 = (TextBlock)target;
					break;
				case 493:
					TextLabel14 = (TextBlock)target;
					break;
				case 494:
					Panel97 = (StackPanel)target;
					break;
				case 495:
					Panel98 = (StackPanel)target;
					break;
				case 496:
					ComboBox27 = (ComboBox)target;
					ComboBox27.SelectionChanged += OnRecordSelectionChanged;
					ComboBox27.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 497:
					Panel99 = (StackPanel)target;
					break;
				case 498:
					ComboBox28 = (ComboBox)target;
					ComboBox28.SelectionChanged += OnRecordSelectionChanged;
					ComboBox28.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 499:
					Panel100 = (StackPanel)target;
					break;
				case 500:
					ComboBox29 = (ComboBox)target;
					ComboBox29.SelectionChanged += OnRecordSelectionChanged;
					ComboBox29.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 501:
					Panel101 = (StackPanel)target;
					break;
				case 502:
					ComboBox30 = (ComboBox)target;
					ComboBox30.SelectionChanged += OnRecordSelectionChanged;
					ComboBox30.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 503:
					Panel102 = (StackPanel)target;
					break;
				case 504:
					ComboBox31 = (ComboBox)target;
					ComboBox31.SelectionChanged += OnRecordSelectionChanged;
					ComboBox31.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 505:
					ComboBox32 = (ComboBox)target;
					ComboBox32.SelectionChanged += OnRecordSelectionChanged;
					ComboBox32.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 506:
					ComboBox33 = (ComboBox)target;
					ComboBox33.SelectionChanged += OnRecordSelectionChanged;
					ComboBox33.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 507:
					// ArchivePeriodCombo uses the same shared pair of handlers as the other record
					// combo boxes.
					ArchivePeriodCombo = (ComboBox)target;
					ArchivePeriodCombo.SelectionChanged += OnRecordSelectionChanged;
					ArchivePeriodCombo.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 508:
					ComboBox35 = (ComboBox)target;
					ComboBox35.SelectionChanged += OnRecordSelectionChanged;
					ComboBox35.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 509:
					TextBox71 = (TextBox)target;
					TextBox71.TextChanged += OnValueTextChanged;
					break;
				case 510:
					Panel103 = (StackPanel)target;
					break;
				case 511:
					ComboBox36 = (ComboBox)target;
					ComboBox36.SelectionChanged += OnRecordSelectionChanged;
					ComboBox36.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 512:
					Panel104 = (StackPanel)target;
					break;
				case 513:
					ComboBox37 = (ComboBox)target;
					ComboBox37.SelectionChanged += OnRecordSelectionChanged;
					ComboBox37.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 514:
					Panel105 = (StackPanel)target;
					break;
				case 515:
					ChannelCombo = (ComboBox)target;
					ChannelCombo.SelectionChanged += OnRecordSelectionChanged;
					ChannelCombo.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 516:
					Panel106 = (StackPanel)target;
					break;
				case 517:
					ComboBox39 = (ComboBox)target;
					ComboBox39.SelectionChanged += OnRecordSelectionChanged;
					ComboBox39.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 518:
					Panel107 = (StackPanel)target;
					break;
				case 519:
					CheckBox10 = (CheckBox)target;
					CheckBox10.Checked += OnCheckBoxChanged;
					CheckBox10.Unchecked += OnCheckBoxChanged;
					break;
				case 520:
					FlagPanel = (StackPanel)target;
					break;
				case 521:
					CheckBox11 = (CheckBox)target;
					CheckBox11.Checked += OnCheckBoxChanged;
					CheckBox11.Unchecked += OnCheckBoxChanged;
					break;
				case 522:
					Panel109 = (StackPanel)target;
					break;
				case 523:
					CheckBox12 = (CheckBox)target;
					CheckBox12.Checked += OnCheckBoxChanged;
					CheckBox12.Unchecked += OnCheckBoxChanged;
					break;
				case 524:
					TextLabel15 = (TextBlock)target;
					break;
				case 525:
					TextLabel16 = (TextBlock)target;
					break;
				case 526:
					Panel110 = (StackPanel)target;
					break;
				case 527:
					TextLabel17 = (TextBlock)target;
					break;
				case 528:
					TextLabel18 = (TextBlock)target;
					break;
				case 529:
					TextLabel19 = (TextBlock)target;
					break;
				case 530:
					TextLabel20 = (TextBlock)target;
					break;
				case 531:
					TextLabel21 = (TextBlock)target;
					break;
				case 532:
					TextLabel22 = (TextBlock)target;
					break;
				case 533:
					TextLabel23 = (TextBlock)target;
					break;
				case 534:
					TextLabel24 = (TextBlock)target;
					break;
				case 535:
					TextLabel25 = (TextBlock)target;
					break;
				case 536:
					TextLabel26 = (TextBlock)target;
					break;
				case 537:
					Panel111 = (StackPanel)target;
					break;
				case 538:
					CheckBox13 = (CheckBox)target;
					CheckBox13.Checked += OnCheckBoxChanged;
					CheckBox13.Unchecked += OnCheckBoxChanged;
					break;
				case 539:
					Panel112 = (StackPanel)target;
					break;
				case 540:
					CheckBox14 = (CheckBox)target;
					CheckBox14.Checked += OnCheckBoxChanged;
					CheckBox14.Unchecked += OnCheckBoxChanged;
					break;
				case 541:
					Panel113 = (StackPanel)target;
					break;
				case 542:
					ComboBox40 = (ComboBox)target;
					ComboBox40.SelectionChanged += OnRecordSelectionChanged;
					ComboBox40.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 543:
					Panel114 = (StackPanel)target;
					break;
				case 544:
					ComboBox41 = (ComboBox)target;
					ComboBox41.SelectionChanged += OnRecordSelectionChanged;
					ComboBox41.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 545:
					Panel115 = (StackPanel)target;
					break;
				case 546:
					AddressCombo = (ComboBox)target;
					AddressCombo.SelectionChanged += OnRecordSelectionChanged;
					AddressCombo.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 547:
					Panel116 = (StackPanel)target;
					break;
				case 548:
					TextBox72 = (TextBox)target;
					TextBox72.TextChanged += OnValueTextChanged;
					break;
				case 549:
					Panel117 = (StackPanel)target;
					break;
				case 550:
					TextBox73 = (TextBox)target;
					TextBox73.TextChanged += OnValueTextChanged;
					break;
				case 551:
					Panel118 = (StackPanel)target;
					break;
				case 552:
					Label60 = (Label)target;
					break;
				case 553:
					ComboBox43 = (ComboBox)target;
					ComboBox43.SelectionChanged += OnRecordSelectionChanged;
					ComboBox43.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 554:
					Panel119 = (StackPanel)target;
					break;
				case 555:
					TextBox74 = (TextBox)target;
					TextBox74.TextChanged += OnValueTextChanged;
					break;
				case 556:
					Panel120 = (StackPanel)target;
					break;
				case 557:
					TextBox75 = (TextBox)target;
					TextBox75.TextChanged += OnValueTextChanged;
					break;
				case 558:
					Panel121 = (StackPanel)target;
					break;
				case 559:
					Label61 = (Label)target;
					break;
				case 560:
					Panel122 = (StackPanel)target;
					break;
				case 561:
					Panel123 = (StackPanel)target;
					break;
				case 562:
					ComboBox44 = (ComboBox)target;
					ComboBox44.SelectionChanged += OnRecordSelectionChanged;
					ComboBox44.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 563:
					Panel124 = (StackPanel)target;
					break;
				case 564:
					ComboBox45 = (ComboBox)target;
					ComboBox45.SelectionChanged += OnRecordSelectionChanged;
					ComboBox45.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 565:
					Panel125 = (StackPanel)target;
					break;
				case 566:
					CheckBox15 = (CheckBox)target;
					CheckBox15.Checked += OnCheckBoxChanged;
					CheckBox15.Unchecked += OnCheckBoxChanged;
					break;
				case 567:
					Panel126 = (StackPanel)target;
					break;
				case 568:
					ComboBox46 = (ComboBox)target;
					ComboBox46.SelectionChanged += OnRecordSelectionChanged;
					ComboBox46.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 569:
					Panel127 = (StackPanel)target;
					break;
				case 570:
					CheckBox16 = (CheckBox)target;
					CheckBox16.Checked += OnCheckBoxChanged;
					CheckBox16.Unchecked += OnCheckBoxChanged;
					break;
				case 571:
					WrapPanel01 = (WrapPanel)target;
					break;
				case 572:
					Label62 = (Label)target;
					break;
				case 573:
					Button37 = (Button)target;
					// Button37 goes to OnModemButtonClick.
					Button37.Click += OnModemButtonClick;
					break;
				case 574:
					ModemPanel = (StackPanel)target;
					break;
				case 575:
					Panel129 = (StackPanel)target;
					break;
				case 576:
					ComboBox47 = (ComboBox)target;
					ComboBox47.SelectionChanged += OnRecordSelectionChanged;
					ComboBox47.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 577:
					Panel130 = (StackPanel)target;
					break;
				case 578:
					CheckBox17 = (CheckBox)target;
					CheckBox17.Checked += OnCheckBoxChanged;
					CheckBox17.Unchecked += OnCheckBoxChanged;
					break;
				case 579:
					Panel131 = (StackPanel)target;
					break;
				case 580:
					TextBox76 = (TextBox)target;
					TextBox76.TextChanged += OnValueTextChanged;
					break;
				case 581:
					Panel132 = (StackPanel)target;
					break;
				case 582:
					CheckBox18 = (CheckBox)target;
					CheckBox18.Checked += OnCheckBoxChanged;
					CheckBox18.Unchecked += OnCheckBoxChanged;
					break;
				case 583:
					Panel133 = (StackPanel)target;
					break;
				case 584:
					TextBox77 = (TextBox)target;
					TextBox77.TextChanged += OnValueTextChanged;
					break;
				case 585:
					Panel134 = (StackPanel)target;
					break;
				case 586:
					TextBox78 = (TextBox)target;
					TextBox78.TextChanged += OnValueTextChanged;
					break;
				case 587:
					Panel135 = (StackPanel)target;
					break;
				case 588:
					TextBox79 = (TextBox)target;
					TextBox79.TextChanged += OnValueTextChanged;
					break;
				case 589:
					Panel136 = (StackPanel)target;
					break;
				case 590:
					CheckBox19 = (CheckBox)target;
					CheckBox19.Checked += OnCheckBoxChanged;
					CheckBox19.Unchecked += OnCheckBoxChanged;
					break;
				case 591:
					Panel137 = (StackPanel)target;
					break;
				case 592:
					TextBox80 = (TextBox)target;
					TextBox80.TextChanged += OnValueTextChanged;
					break;
				case 593:
					Panel138 = (StackPanel)target;
					break;
				case 594:
					TextBox81 = (TextBox)target;
					TextBox81.TextChanged += OnValueTextChanged;
					break;
				case 595:
					Panel139 = (StackPanel)target;
					break;
				case 596:
					TextBox82 = (TextBox)target;
					TextBox82.TextChanged += OnValueTextChanged;
					break;
				case 597:
					Panel140 = (StackPanel)target;
					break;
				case 598:
					TextBox83 = (TextBox)target;
					TextBox83.TextChanged += OnValueTextChanged;
					break;
				case 599:
					WrapPanel02 = (WrapPanel)target;
					break;
				case 600:
					Panel141 = (StackPanel)target;
					break;
				case 601:
					Button38 = (Button)target;
					// Button38 and Button39 share OnPanelButtonClick.
					Button38.Click += OnPanelButtonClick;
					break;
				case 602:
					Panel142 = (StackPanel)target;
					break;
				case 603:
					Button39 = (Button)target;
					Button39.Click += OnPanelButtonClick;
					break;
				case 604:
					Panel143 = (StackPanel)target;
					break;
				case 605:
					Panel144 = (StackPanel)target;
					break;
				case 606:
					Panel145 = (StackPanel)target;
					break;
				case 607:
					TextBox84 = (TextBox)target;
					TextBox84.TextChanged += OnValueTextChanged;
					break;
				case 608:
					Panel146 = (StackPanel)target;
					break;
				case 609:
					TextBox85 = (TextBox)target;
					TextBox85.TextChanged += OnValueTextChanged;
					break;
				case 610:
					Panel147 = (StackPanel)target;
					break;
				case 611:
					TextBox86 = (TextBox)target;
					TextBox86.TextChanged += OnValueTextChanged;
					break;
				case 612:
					Panel148 = (StackPanel)target;
					break;
				case 613:
					ComboBox48 = (ComboBox)target;
					ComboBox48.SelectionChanged += OnRecordSelectionChanged;
					ComboBox48.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 614:
					Label63 = (Label)target;
					break;
				case 615:
					TextBox87 = (TextBox)target;
					TextBox87.TextChanged += OnValueTextChanged;
					break;
				case 616:
					Panel149 = (StackPanel)target;
					break;
				case 617:
					CheckBox20 = (CheckBox)target;
					CheckBox20.Checked += OnCheckBoxChanged;
					CheckBox20.Unchecked += OnCheckBoxChanged;
					break;
				case 618:
					TextBox88 = (TextBox)target;
					TextBox88.TextChanged += OnValueTextChanged;
					break;
				case 619:
					Label64 = (Label)target;
					break;
				case 620:
					TextBox89 = (TextBox)target;
					TextBox89.TextChanged += OnValueTextChanged;
					break;
				case 621:
					Panel150 = (StackPanel)target;
					break;
				case 622:
					TextBox90 = (TextBox)target;
					TextBox90.TextChanged += OnValueTextChanged;
					break;
				case 623:
					TextBox91 = (TextBox)target;
					TextBox91.TextChanged += OnValueTextChanged;
					break;
				case 624:
					Panel151 = (StackPanel)target;
					break;
				case 625:
					Panel152 = (StackPanel)target;
					break;
				case 626:
					ComboBox49 = (ComboBox)target;
					ComboBox49.SelectionChanged += OnRecordSelectionChanged;
					ComboBox49.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 627:
					Panel153 = (StackPanel)target;
					break;
				case 628:
					ComboBox50 = (ComboBox)target;
					ComboBox50.SelectionChanged += OnRecordSelectionChanged;
					ComboBox50.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 629:
					Panel154 = (StackPanel)target;
					break;
				case 630:
					AuthModeCombo = (ComboBox)target;
					AuthModeCombo.SelectionChanged += OnRecordSelectionChanged;
					AuthModeCombo.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 631:
					Panel155 = (StackPanel)target;
					break;
				case 632:
					TextBox92 = (TextBox)target;
					TextBox92.TextChanged += OnValueTextChanged;
					break;
				case 633:
					Panel156 = (StackPanel)target;
					break;
				case 634:
					CheckBox21 = (CheckBox)target;
					CheckBox21.Checked += OnCheckBoxChanged;
					CheckBox21.Unchecked += OnCheckBoxChanged;
					break;
				case 635:
					Panel157 = (StackPanel)target;
					break;
				case 636:
					ExpressionTextBox = (TextBox)target;
					ExpressionTextBox.TextChanged += OnValueTextChanged;
					break;
				case 637:
					InfoPanel2 = (WrapPanel)target;
					break;
				case 638:
					InfoText = (TextBlock)target;
					break;
				case 639:
					Panel158 = (StackPanel)target;
					break;
				case 640:
					ActionComboBox = (ComboBox)target;
					ActionComboBox.SelectionChanged += OnRecordSelectionChanged;
					ActionComboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 641:
					Panel159 = (StackPanel)target;
					break;
				case 642:
					ChangeActionComboBox = (ComboBox)target;
					ChangeActionComboBox.SelectionChanged += OnRecordSelectionChanged;
					ChangeActionComboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 643:
					Panel160 = (StackPanel)target;
					break;
				case 644:
					ComboBox54 = (ComboBox)target;
					ComboBox54.SelectionChanged += OnRecordSelectionChanged;
					ComboBox54.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 645:
					Panel161 = (StackPanel)target;
					break;
				case 646:
					FirstRadio = (RadioButton)target;
					// FirstRadio, Radio07 and Radio08 share OnActionModeChecked.
					FirstRadio.Checked += OnActionModeChecked;
					break;
				case 647:
					Radio07 = (RadioButton)target;
					Radio07.Checked += OnActionModeChecked;
					break;
				case 648:
					Radio08 = (RadioButton)target;
					Radio08.Checked += OnActionModeChecked;
					break;
				case 649:
					Panel162 = (StackPanel)target;
					break;
				case 650:
					ComboBox55 = (ComboBox)target;
					ComboBox55.SelectionChanged += OnRecordSelectionChanged;
					ComboBox55.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 651:
					Panel163 = (StackPanel)target;
					break;
				case 652:
					// ComboBox56 to ComboBox59 sit at ids 652, 653, 658 and 660. They are the only
					// combo boxes whose DropDownOpened and DropDownClosed events are hooked.
					ComboBox56 = (ComboBox)target;
					// ComboBox56 to ComboBox59 form their own group, with a separate selection
					// handler and hooks for the drop-down opening and closing.
					ComboBox56.SelectionChanged += OnLinkedComboSelectionChanged;
					ComboBox56.DropDownClosed += OnLinkedComboDropDownClosed;
					ComboBox56.DropDownOpened += OnLinkedComboDropDownOpened;
					ComboBox56.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 653:
					ComboBox57 = (ComboBox)target;
					ComboBox57.SelectionChanged += OnLinkedComboSelectionChanged;
					ComboBox57.DropDownClosed += OnLinkedComboDropDownClosed;
					ComboBox57.DropDownOpened += OnLinkedComboDropDownOpened;
					ComboBox57.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 654:
					TextLabel29 = (TextBlock)target;
					break;
				case 655:
					Panel164 = (StackPanel)target;
					break;
				case 656:
					TextLabel30 = (TextBlock)target;
					break;
				case 657:
					Panel165 = (StackPanel)target;
					break;
				case 658:
					ComboBox58 = (ComboBox)target;
					ComboBox58.SelectionChanged += OnLinkedComboSelectionChanged;
					ComboBox58.DropDownClosed += OnLinkedComboDropDownClosed;
					ComboBox58.DropDownOpened += OnLinkedComboDropDownOpened;
					ComboBox58.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 659:
					Panel166 = (StackPanel)target;
					break;
				case 660:
					ComboBox59 = (ComboBox)target;
					ComboBox59.SelectionChanged += OnLinkedComboSelectionChanged;
					ComboBox59.DropDownClosed += OnLinkedComboDropDownClosed;
					ComboBox59.DropDownOpened += OnLinkedComboDropDownOpened;
					ComboBox59.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 661:
					Panel167 = (StackPanel)target;
					break;
				case 662:
					// ActionOnChangeCheck follows the same Checked and Unchecked pattern as the
					// numbered check boxes.
					ActionOnChangeCheck = (CheckBox)target;
					ActionOnChangeCheck.Checked += OnCheckBoxChanged;
					ActionOnChangeCheck.Unchecked += OnCheckBoxChanged;
					break;
				case 663:
					Panel168 = (StackPanel)target;
					break;
				case 664:
					Radio09 = (RadioButton)target;
					// Radio09, AlarmRadio and Radio11 share OnAlarmModeChecked.
					Radio09.Checked += OnAlarmModeChecked;
					break;
				case 665:
					AlarmRadio = (RadioButton)target;
					AlarmRadio.Checked += OnAlarmModeChecked;
					break;
				case 666:
					Radio11 = (RadioButton)target;
					Radio11.Checked += OnAlarmModeChecked;
					break;
				case 667:
					// ErrorList and ListView10 handle only clicks from buttons in their rows. They
					// have no selection handler.
					ErrorList = (ListView)target;
					ErrorList.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 668:
					ListView10 = (ListView)target;
					ListView10.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnListButtonClick));
					break;
				case 669:
					FtpPanel = (StackPanel)target;
					break;
				case 670:
					Label65 = (Label)target;
					break;
				case 671:
					AddressTextBox = (TextBox)target;
					AddressTextBox.TextChanged += OnValueTextChanged;
					break;
				case 672:
					Label66 = (Label)target;
					break;
				case 673:
					TextBox95 = (TextBox)target;
					TextBox95.TextChanged += OnValueTextChanged;
					break;
				case 674:
					Label67 = (Label)target;
					break;
				case 675:
					PasswordTextBox = (TextBox)target;
					PasswordTextBox.TextChanged += OnValueTextChanged;
					break;
				case 676:
					Label68 = (Label)target;
					break;
				case 677:
					PathTextBox = (TextBox)target;
					PathTextBox.TextChanged += OnValueTextChanged;
					break;
				case 678:
					Label69 = (Label)target;
					break;
				case 679:
					FileNameTextBox = (TextBox)target;
					FileNameTextBox.TextChanged += OnValueTextChanged;
					break;
				case 680:
					Panel170 = (StackPanel)target;
					break;
				case 681:
					ComboBox60 = (ComboBox)target;
					ComboBox60.SelectionChanged += OnRecordSelectionChanged;
					ComboBox60.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 682:
					Panel171 = (StackPanel)target;
					break;
				case 683:
					CheckBox23 = (CheckBox)target;
					CheckBox23.Checked += OnCheckBoxChanged;
					CheckBox23.Unchecked += OnCheckBoxChanged;
					break;
				case 684:
					Label70 = (Label)target;
					break;
				case 685:
					Panel172 = (StackPanel)target;
					break;
				case 686:
					CheckBox24 = (CheckBox)target;
					CheckBox24.Checked += OnCheckBoxChanged;
					CheckBox24.Unchecked += OnCheckBoxChanged;
					break;
				case 687:
					CheckBox25 = (CheckBox)target;
					CheckBox25.Checked += OnCheckBoxChanged;
					CheckBox25.Unchecked += OnCheckBoxChanged;
					break;
				case 688:
					CheckBox26 = (CheckBox)target;
					CheckBox26.Checked += OnCheckBoxChanged;
					CheckBox26.Unchecked += OnCheckBoxChanged;
					break;
				case 689:
					CheckBox27 = (CheckBox)target;
					CheckBox27.Checked += OnCheckBoxChanged;
					CheckBox27.Unchecked += OnCheckBoxChanged;
					break;
				case 690:
					CheckBox28 = (CheckBox)target;
					CheckBox28.Checked += OnCheckBoxChanged;
					CheckBox28.Unchecked += OnCheckBoxChanged;
					break;
				case 691:
					CheckBox29 = (CheckBox)target;
					CheckBox29.Checked += OnCheckBoxChanged;
					CheckBox29.Unchecked += OnCheckBoxChanged;
					break;
				case 692:
					Button40 = (Button)target;
					Button40.Click += OnActionButtonClick;
					break;
				case 693:
					Panel173 = (StackPanel)target;
					break;
				case 694:
					ComboBox61 = (ComboBox)target;
					ComboBox61.SelectionChanged += OnRecordSelectionChanged;
					ComboBox61.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 695:
					Panel174 = (StackPanel)target;
					break;
				case 696:
					Address1TextBox = (TextBox)target;
					Address1TextBox.TextChanged += OnValueTextChanged;
					break;
				case 697:
					Panel175 = (StackPanel)target;
					break;
				case 698:
					Address2TextBox = (TextBox)target;
					Address2TextBox.TextChanged += OnValueTextChanged;
					break;
				case 699:
					Panel176 = (StackPanel)target;
					break;
				case 700:
					PhoneTextBox = (TextBox)target;
					PhoneTextBox.TextChanged += OnValueTextChanged;
					break;
				case 701:
					Panel177 = (StackPanel)target;
					break;
				case 702:
					AnalogStatPanel = (StackPanel)target;
					break;
				case 703:
					StatTypeLabel = (TextBlock)target;
					break;
				case 704:
					FirstStatRadio = (RadioButton)target;
					// FirstStatRadio and Radio13 in AnalogStatPanel, and CountModeRadio1 to
					// CountModeRadio3 in CounterStatPanel, all share OnStatModeChecked, which has
					// to tell them apart by sender.
					FirstStatRadio.Checked += OnStatModeChecked;
					break;
				case 705:
					Radio13 = (RadioButton)target;
					Radio13.Checked += OnStatModeChecked;
					break;
				case 706:
					CounterStatPanel = (StackPanel)target;
					break;
				case 707:
					CountModeRadio1 = (RadioButton)target;
					CountModeRadio1.Checked += OnStatModeChecked;
					break;
				case 708:
					CountModeRadio2 = (RadioButton)target;
					CountModeRadio2.Checked += OnStatModeChecked;
					break;
				case 709:
					CountModeRadio3 = (RadioButton)target;
					CountModeRadio3.Checked += OnStatModeChecked;
					break;
				case 710:
					Panel180 = (StackPanel)target;
					break;
				case 711:
					ComboBox62 = (ComboBox)target;
					ComboBox62.SelectionChanged += OnRecordSelectionChanged;
					ComboBox62.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 712:
					ComboBox63 = (ComboBox)target;
					ComboBox63.SelectionChanged += OnRecordSelectionChanged;
					ComboBox63.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 713:
					ComboBox64 = (ComboBox)target;
					ComboBox64.SelectionChanged += OnRecordSelectionChanged;
					ComboBox64.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 714:
					ComboBox65 = (ComboBox)target;
					ComboBox65.SelectionChanged += OnRecordSelectionChanged;
					ComboBox65.PreviewKeyDown += OnComboBoxPreviewKeyDown;
					break;
				case 715:
					InfoLabel2 = (Label)target;
					break;
				case 716:
					TextBox102 = (TextBox)target;
					TextBox102.TextChanged += OnValueTextChanged;
					break;
				case 717:
					ChannelWrapPanel = (WrapPanel)target;
					break;
				case 718:
					Panel181 = (StackPanel)target;
					break;
				case 719:
					Button41 = (Button)target;
					Button41.Click += OnActionButtonClick;
					break;
				case 720:
					Panel182 = (StackPanel)target;
					break;
				case 721:
					Button42 = (Button)target;
					Button42.Click += OnActionButtonClick;
					break;
				case 722:
					Panel183 = (StackPanel)target;
					break;
				case 723:
					Button43 = (Button)target;
					// Button43 goes to OnApplyButtonClick.
					Button43.Click += OnApplyButtonClick;
					break;
				case 724:
					Panel184 = (StackPanel)target;
					break;
				case 725:
					// Button44 is stored without a Click handler.
					Button44 = (Button)target;
					break;
				case 726:
					Panel185 = (StackPanel)target;
					break;
				case 727:
					// OnResetNameClick, shown below, clears both the designation and the name of
					// CurrentObject.
					Button45 = (Button)target;
					// This button sits in Panel185, whose visibility OnChannelSelectionChanged
					// controls.
					Button45.Click += OnResetNameClick;
					break;
				case 728:
					Panel186 = (StackPanel)target;
					break;
				case 729:
					Button46 = (Button)target;
					Button46.Click += OnActionButtonClick;
					break;
				case 730:
					ExtraPanel = (StackPanel)target;
					break;
				case 731:
					Button47 = (Button)target;
					// Button47 goes to OnExtraButtonClick.
					Button47.Click += OnExtraButtonClick;
					break;
				case 732:
					Panel188 = (StackPanel)target;
					break;
				case 733:
					Button48 = (Button)target;
					Button48.Click += OnActionButtonClick;
					break;
				case 734:
					Panel189 = (StackPanel)target;
					break;
				case 735:
					Button49 = (Button)target;
					Button49.Click += OnActionButtonClick;
					break;
				case 736:
					Panel190 = (StackPanel)target;
					break;
				case 737:
					Button50 = (Button)target;
					Button50.Click += OnActionButtonClick;
					break;
				case 738:
					Panel191 = (StackPanel)target;
					break;
				case 739:
					Button51 = (Button)target;
					Button51.Click += OnActionButtonClick;
					break;
				case 740:
					Button52 = (Button)target;
					Button52.Click += OnActionButtonClick;
					break;
				case 741:
					FooterPanel = (StackPanel)target;
					break;
				case 742:
					Button53 = (Button)target;
					// Button53 goes to OnFooterButtonClick.
					Button53.Click += OnFooterButtonClick;
					break;
				case 743:
					Panel193 = (StackPanel)target;
					break;
				case 744:
					Button54 = (Button)target;
					Button54.Click += OnActionButtonClick;
					break;
				case 745:
					Button55 = (Button)target;
					Button55.Click += OnActionButtonClick;
					break;
				case 746:
					HiddenPanel = (StackPanel)target;
					break;
				case 747:
					Button56 = (Button)target;
					// Button56 goes to OnHiddenButtonClick.
					Button56.Click += OnHiddenButtonClick;
					break;
				case 748:
					Panel195 = (StackPanel)target;
					break;
				case 749:
					Button57 = (Button)target;
					Button57.Click += OnActionButtonClick;
					break;
				case 750:
					Panel196 = (StackPanel)target;
					break;
				case 751:
					Button58 = (Button)target;
					Button58.Click += OnActionButtonClick;
					break;
				case 752:
					Panel197 = (StackPanel)target;
					break;
				case 753:
					Panel198 = (StackPanel)target;
					break;
				case 754:
					CheckBox30 = (CheckBox)target;
					CheckBox30.Checked += OnCheckBoxChanged;
					CheckBox30.Unchecked += OnCheckBoxChanged;
					break;
				case 755:
					Label72 = (Label)target;
					break;
				case 756:
					Button59 = (Button)target;
					Button59.Click += OnActionButtonClick;
					break;
				case 757:
					Button60 = (Button)target;
					Button60.Click += OnActionButtonClick;
					break;
				case 758:
					// ContentControl01 is stored without handlers.
					ContentControl01 = (ContentControl)target;
					break;
				case 759:
					Scroller05 = (ScrollViewer)target;
					break;
				case 760:
					Button61 = (Button)target;
					// Button61 and Button63 share OnNavigateButtonClick, while Button62 between
					// them goes to OnActionButtonClick.
					Button61.Click += OnNavigateButtonClick;
					break;
				case 761:
					Button62 = (Button)target;
					Button62.Click += OnActionButtonClick;
					break;
				case 762:
					Button63 = (Button)target;
					Button63.Click += OnNavigateButtonClick;
					break;
				case 763:
					Button64 = (Button)target;
					// The save, load and read buttons each start one of the file or device
					// operations below.
					Button64.Click += OnSaveParametersClick;
					break;
				case 764:
					// Button65 only forwards to LoadParametersFromFile through
					// OnLoadParametersClick.
					Button65 = (Button)target;
					Button65.Click += OnLoadParametersClick;
					break;
				case 765:
					// Button66 starts a device read through OnReadParametersClick below.
					Button66 = (Button)target;
					Button66.Click += OnReadParametersClick;
					break;
				case 766:
					Button67 = (Button)target;
					// Button67 goes to OnEditButtonClick.
					Button67.Click += OnEditButtonClick;
					break;
				case 767:
					// ChannelList gets no handlers at all, neither for selection nor for row
					// button clicks.
					ChannelList = (ListView)target;
					break;
				default:
					// Any id without its own case lands here and sets isComponentLoaded.
					isComponentLoaded = true;
					break;
			}
		}

		private void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Close raises the window's Closing event first. A Closing handler that sets Cancel
			// keeps the window open.
			Close();
		}

		/// <summary>
		/// Jumps from a row in the entry list to the same object in the sensor list. It switches
		/// the mode, hides the entry list and its labels, and selects the matching sensor row.
		/// </summary>
		private void OnEntryListSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// A null SelectedItem, as after the selection is cleared, ends the handler without any
			// change.
			if (EntryListView.SelectedItem != null)
			{
				// The active view, narrowed to a byte, decides which tree root is searched on the
				// next lines.
				byte view = (byte)selectionState.ActiveView;
				// The tree selection follows the owner node stored on the object itself. It does
				// not depend on the node that FindTreeNode returns below.
				Tree.SelectedNode = ((OBJEKTDATA)((ListEntry)EntryListView.SelectedItem).Tag).OwnerTreeNodeStructure;
				// node must not be null whenever ListSensors has rows, because its Tag is cast
				// inside the loop. A null result with a non-empty list throws
				// NullReferenceException there.
				TreeNodeStructure node = FindTreeNode(GetTreeRoot(view), ((ListEntry)EntryListView.SelectedItem).Tag, ((ListEntry)EntryListView.SelectedItem).GetKey());
				// Runs the same handler as a click on GasToggle4, but with null event args, so
				// that handler must not read e. This call comes before ListSensors is read, so the
				// loop searches the list as it stands after the switch.
				OnModeToggled(GasToggle4, null);
				// Fallback selection: if no row matches, the last row stays selected. On an empty
				// list this value is -1, which means no selection.
				ListSensors.SelectedIndex = ListSensors.Items.Count - 1;
				// These three elements are collapsed only after OnModeToggled has run, so any
				// visibility that handler gives them is overridden here.
				Label02.Visibility = Visibility.Collapsed;
				// Collapsing the entry list does not clear its SelectedItem.
				EntryListView.Visibility = Visibility.Collapsed;
				EmptyListLabel.Visibility = Visibility.Collapsed;
				// The loop has no break, so when several rows match, the last match wins. Every
				// change of SelectedIndex raises ListSensors.SelectionChanged again, so both the
				// fallback and the match can run OnItemSelectionChanged.
				for (int i = 0; i < ListSensors.Items.Count; i++)
				{
					// Every row Tag in the sensor list must be OBJEKTCISLODATA, and so must the
					// Tag of the node that was found. Otherwise the cast throws.
					OBJEKTCISLODATA item = (OBJEKTCISLODATA)((ListEntry)ListSensors.Items[i]).Tag;
					// wanted is read again on every pass, although node does not change inside the
					// loop.
					OBJEKTCISLODATA wanted = (OBJEKTCISLODATA)node.Tag;
					// A row matches only when both Typ and Cislo equal those of the tree node.
					if (item.Typ == wanted.Typ && item.Cislo == wanted.Cislo)
					{
						// Example: rows with (Typ, Cislo) pairs (1,4), (2,7) and (2,7) and a node
						// with (2,7) set index 1 and then index 2, so the selection ends on index
						// 2.
						ListSensors.SelectedIndex = i;
					}
				}
			}
		}

		/// <summary>
		/// Shows the detail panels for the selected limit setpoint and loads its values into them.
		/// </summary>
		private void OnLimitSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// ListLimits is the only list wired to this handler, so sender is that list.
			ListView list = (ListView)sender;
			// A cleared selection leaves the detail panels as they were, and only the list state
			// is refreshed.
			if (list.SelectedItem != null)
			{
				// LimitIndex is written only for a non-null selection. After a deselection it
				// still holds the index of the last selected row.
				selectionState.LimitIndex = list.SelectedIndex;
				// All detail panels are hidden first and the limit panels are shown afterwards, so
				// panels from a previously shown object type do not stay visible.
				HideDetailPanels();
				// DetailScroll is made both visible and enabled, because HideDetailPanels may have
				// left it hidden or disabled.
				DetailScroll.Visibility = Visibility.Visible;
				DetailScroll.IsEnabled = true;
				// Label05 is collapsed and Panel06 shown before ShowLimitPanels runs.
				// ShowLimitPanels can therefore still change either of them.
				Label05.Visibility = Visibility.Collapsed;
				Panel06.Visibility = Visibility.Visible;
				ShowLimitPanels();
				// Values are loaded only after the panels are visible. The row Tag must be
				// SETPOINTDATA.
				LoadSetpoint((SETPOINTDATA)((ListEntry)list.SelectedItem).Tag);
			}
			// Runs on every selection change, including deselection.
			RefreshListState(ListLimits);
		}

		/// <summary>
		/// Shows designation and name of the selected channel and offers the reset button when
		/// either value is not the default.
		/// </summary>
		private void OnChannelSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// ListView07 is the only list wired to this handler, so sender is that list.
			ListView list = (ListView)sender;
			// Deselection changes nothing, so the panels keep showing the previous channel.
			if (list.SelectedItem != null)
			{
				// CurrentObject is set before the text boxes below are filled. It already refers
				// to the new channel when their TextChanged handlers run.
				CurrentObject = ((ListEntry)list.SelectedItem).Tag;
				// HideChannelPanels runs before the three panels are made visible. Those three
				// panels end up visible even if it hides them.
				HideChannelPanels();
				DetailScroll.Visibility = Visibility.Visible;
				DetailScroll.IsEnabled = true;
				LabelPanel.Visibility = Visibility.Visible;
				NamePanel.Visibility = Visibility.Visible;
				ChannelWrapPanel.Visibility = Visibility.Visible;
				// CurrentObject must be OBJEKTCISLODATA here, or the cast throws. OnResetNameClick
				// later casts the same object to VELICINADATA, so a channel that reaches the reset
				// button must pass both casts.
				OBJEKTCISLODATA current = (OBJEKTCISLODATA)CurrentObject;
				// Panel185 holds the button wired to OnResetNameClick. It is shown only when the
				// designation, the name, or both differ from their defaults.
				if (!current.OznaceniJeDefault || !current.NazevJeDefault)
				{
					// Example: OznaceniJeDefault true and NazevJeDefault false make the condition
					// true, so the reset panel is shown. Only when both are true is it collapsed.
					Panel185.Visibility = Visibility.Visible;
				}
				else
				{
					Panel185.Visibility = Visibility.Collapsed;
				}
				// ChannelIndex is written after the visibility changes and before the text boxes
				// are filled. A deselection leaves it on the last selected row.
				selectionState.ChannelIndex = list.SelectedIndex;
				// Assigning Text raises OnValueTextChanged in the same way as typing does.
				DesignationTextBox.Text = current.Oznaceni;
				// The name is written after the designation, so OnValueTextChanged runs first for
				// DesignationTextBox and then for NameTextBox.
				NameTextBox.Text = current.Nazev;
				// The group header is replaced on every non-null selection, whatever header an
				// earlier detail view had set.
				DetailsGroup.Header = MessageTexts.ChannelHeader;
			}
		}

		/// <summary>
		/// Filters the search list again on every text change.
		/// </summary>
		private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
		{
			// GetDefaultView returns the same view for the same source, so both calls in this
			// method reach one view. The cast throws if that view is not a CollectionView.
			CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(ListView08.Items);
			// Filter is assigned on every keystroke, and Refresh then checks every item again
			// against the current text.
			view.Filter = FilterSearchItem;
			// Refresh runs FilterSearchItem once for each item. Example: with 200 items in
			// ListView08, each keystroke makes 200 filter calls.
			CollectionViewSource.GetDefaultView(ListView08.Items).Refresh();
		}

		/// <summary>
		/// Moves the selection in the search list with the arrow keys while focus stays in the
		/// search box. e.Handled is never set, so the key also reaches the text box.
		/// </summary>
		private void OnSearchPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Any key first selects row 0 when nothing is selected. Example: with no selection, a
			// single Down press sets index 0 and stays there.
			int previousIndex = ListView08.SelectedIndex;
			// -1 is the Selector value for no selection.
			if (ListView08.SelectedIndex == -1)
			{
				// This assignment happens for any key, not only arrow keys. Typing a letter with
				// nothing selected also selects row 0.
				ListView08.SelectedIndex = 0;
			}
			// Keyboard.IsKeyDown reads the current key state, not e.Key. Up stops at row 0.
			if (Keyboard.IsKeyDown(Key.Up) && ListView08.SelectedIndex != 0)
			{
				// Example: at index 3, with Up held, the selection moves to 2. At index 0 it stays
				// at 0.
				ListView08.SelectedIndex = ListView08.SelectedIndex - 1;
			}
			// previousIndex holds the index from before the handler ran. A Down press while
			// nothing was selected therefore only reaches row 0 and does not move further.
			if (Keyboard.IsKeyDown(Key.Down) && previousIndex != -1)
			{
				// Example: with previousIndex 2 and Down held, the selection moves to 3. With both
				// Up and Down held at index 3, Up moves it to 2 and Down brings it back to 3.
				ListView08.SelectedIndex = ListView08.SelectedIndex + 1;
			}
		}

		/// <summary>
		/// Lets the user edit the density text in a separate dialog, then converts that text and
		/// stores it in the system data.
		/// </summary>
		private void OnEditDensityClick(object sender, RoutedEventArgs e)
		{
			// The dialog starts from the current text of TextBox47 and is given the window and the
			// controller.
			TextEditDialog dialog = new TextEditDialog(TextBox47.Text, this, controller);
			// Only a confirmed dialog changes anything. Cancel leaves both the text box and the
			// stored density as they were.
			if (dialog.ShowDialog() == true)
			{
				// The box must be updated first, because the conversion on the next line parses
				// TextBox47, not the dialog result.
				TextBox47.Text = dialog.Result.Text;
				// Tree.Nodes[0] must exist and carry SYSTEMDATA. Because the left operand is a
				// float, a zero factor in KONST.DigitJednotek gives infinity or NaN rather than an
				// exception.
				SYSTEMDATA system = (SYSTEMDATA)Tree.Nodes[0].Tag;
				// The parsed raw value is cast to float, divided by the digit factor of the
				// density's default unit, and then the unit offset is added. Example: raw 1205,
				// factor 1000 and offset 0 store 1.205. Tree.Nodes[0] must carry SYSTEMDATA, and
				// the unit type is used as an index into both KONST tables, so it must be within
				// their bounds.
				system.Hutnota = Convert.ToSingle((float)controller.ParseValue(TextBox47, ObjectTypeChecks.ValueKind.Decimal).RawValue / KONST.DigitJednotek[(int)system.TypHutnotaDefaultJednotka] + KONST.OffsetJednotek[(int)system.TypHutnotaDefaultJednotka]);
			}
		}

		/// <summary>
		/// Clears the user-given designation and name of the current object.
		/// </summary>
		private void OnResetNameClick(object sender, RoutedEventArgs e)
		{
			// CurrentObject must be VELICINADATA here; any other type makes the cast throw.
			VELICINADATA quantity = (VELICINADATA)CurrentObject;
			// Both fields are set to empty together. Writing the two text boxes afterwards raises
			// OnValueTextChanged once for each.
			quantity.Oznaceni = string.Empty;
			// Both fields are cleared on the object before either text box changes.
			// OnValueTextChanged therefore already sees empty values on the object when it runs.
			quantity.Nazev = string.Empty;
			// The designation box is written before the name box, the same order
			// OnChannelSelectionChanged uses.
			DesignationTextBox.Text = quantity.Oznaceni;
			NameTextBox.Text = quantity.Nazev;
		}

		/// <summary>
		/// Validates the parameter tree and writes it to a binary or XML file that the user picks.
		/// A missing tree, a validation error or missing data each ends the save before any file is
		/// touched.
		/// </summary>
		private void OnSaveParametersClick(object sender, RoutedEventArgs e)
		{
			// A null Tree skips everything below and ends in the error message of the else branch.
			if (Tree != null)
			{
				// Runs before CreateParametersProperty, so whatever it commits becomes part of the
				// data that is validated and saved.
				CommitPendingEdits();
				// Starts as null and is passed to CreateParametersProperty as null. It receives
				// the constant block only further down, after validation has passed.
				byte[] constants = null;
				// The property is built from the current tree, after CommitPendingEdits, and with
				// a null constant block.
				PARAMETERSPROPERTY property = Tree.CreateParametersProperty(constants);
				// A null property, or any collected error message, stops the save. The user gets a
				// warning, and no file dialog opens.
				if (property == null || property.ListStringChyb.Count > 0)
				{
					// Starts empty, so a null property produces a warning that holds only the
					// resource text.
					string errors = string.Empty;
					// The error list is read only when a property exists. A null property reaches
					// the warning with no error lines.
					if (property != null)
					{
						foreach (string error in property.ListStringChyb)
						{
							// Every error is followed by the same separator string. Consecutive
							// messages stay apart, and the last one is also kept apart from the
							// resource text appended below.
							errors = errors + error + Strings.Get(228645454);
						}
					}
					// The closing text comes from the resource manager of the parameter library,
					// not from Strings. When property is null, the warning holds only this text.
					controller.ShowWarning(errors + Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Strings.Get(228635083)));
				}
				else
				{
					// The parameter bytes are taken before the constant block is prepared, but
					// they are checked for null only after it.
					byte[] data = property.ParametersToSaveData;
					// The constant block has two sources. If the tree holds no cached byte array,
					// the block is serialized here. Otherwise the cached array is written as it
					// is. Either way it is built only after validation passed and before the file
					// dialog opens.
					if (Tree.KonstParametry.ArrayKonstParametry == null)
					{
						// Scratch buffer for the serialized block. Its 2048 bytes limit how much
						// can be copied: a length prefix above 2048 makes the BlockCopy below
						// throw ArgumentException. That happens outside the try further down, so
						// the save error message is not shown.
						byte[] buffer = new byte[2048];
						// GetBytes starts writing at offset 0 of the scratch buffer and advances
						// offset by itself.
						int offset = 0;
						((EntityFabric)Tree.KonstParametry).GetBytes(buffer, ref offset);
						// The first two bytes of the serialized block give the number of bytes to
						// copy, counted from offset 0, so the length field itself is included.
						// BitConverter reads it in machine byte order, which is little-endian on
						// the Windows platforms .NET Framework runs on. Example: buffer[0] = 0x2C
						// and buffer[1] = 0x01 give 0x012C = 300, so bytes 0 to 299 are copied.
						// The offset that GetBytes advances is not used for this; only the prefix
						// decides the length.
						constants = new byte[BitConverter.ToUInt16(buffer, 0)];
						// Example: a prefix of 0 gives an empty constants array, so the binary
						// file later holds only the parameter bytes.
						Buffer.BlockCopy(buffer, 0, constants, 0, constants.Length);
					}
					else
					{
						// The cached array is used as it is, and its own length decides how many
						// constant bytes are written.
						constants = Tree.KonstParametry.ArrayKonstParametry;
					}
					// Without parameter data there is nothing to save. The method returns without
					// a message and without opening the dialog.
					if (data == null)
					{
						// This return happens after the constant block has been prepared and
						// before any dialog, so the user sees no message and no file is written.
						return;
					}
					// The dialog object lives only for this call. Its start folder, file name,
					// extension and filter are set fresh on every save.
					SaveFileDialog dialog = new SaveFileDialog();
					dialog.InitialDirectory = controller.ParametersDirectory;
					// The start folder and the suggested file name both come from the controller.
					dialog.FileName = controller.DefaultFileName;
					// ValidateNames makes the dialog refuse names that are not valid file names.
					dialog.ValidateNames = true;
					// DefaultExt comes from Strings. Because AddExtension is on by default, it is
					// appended when the user types a name without an extension, and
					// OverwritePrompt, also on by default, asks before an existing file is
					// replaced.
					dialog.DefaultExt = Strings.Get(228635102);
					// The binary filter string from Strings is set first, and the next lines may
					// replace it.
					dialog.Filter = Strings.Get(228647405);
					// The XML filter string replaces the binary filter instead of being added to
					// it. The FilterIndex checks below therefore refer to whichever filter list
					// was set last.
					if (controller.XmlExportEnabled)
					{
						dialog.Filter = Strings.Get(228635044);
					}
					// ShowDialog returns a nullable bool. Cancel gives false, so nothing is
					// written and nothing is reported.
					if (dialog.ShowDialog() == true)
					{
						// From here on, any exception is turned into the save error message
						// instead of leaving the handler.
						try
						{
							// FilterIndex is 1-based: 1 writes the binary file and 2 writes the
							// XML file. Any other index writes nothing.
							if (dialog.FilterIndex == 1)
							{
								// The stream is declared outside the condition so that the using
								// block below can take ownership of it.
								Stream stream;
								// OpenFile creates the chosen file, or truncates it if it already
								// exists, and returns a writable stream.
								if ((stream = dialog.OpenFile()) != null)
								{
									using (stream)
									{
										// Binary layout: the parameter bytes come first and the
										// constant block follows directly, with no separator or
										// length between them. Example: 500 parameter bytes and a
										// 300-byte constant block give an 800-byte file, with the
										// constant block starting at offset 500. Swapping the two
										// writes changes the file layout.
										stream.Write(data, 0, data.Length);
										// constants is never null at this point, because both
										// branches above assign it.
										stream.Write(constants, 0, constants.Length);
										// Close here and the Dispose at the end of the using block
										// both release the stream, and the second release does
										// nothing.
										stream.Close();
										// The file is added to the recent list only after both
										// writes have returned. An exception from Write skips this
										// line and goes to the catch below.
										controller.AddRecentFile(dialog.FileName, string.Empty);
									}
								}
							}
							// This check is separate from the binary branch, but FilterIndex holds
							// one value, so at most one of the two branches writes.
							if (dialog.FilterIndex == 2)
							{
								// XML output is gated by the export switch a second time. With the
								// switch off, index 2 writes no file and reports nothing.
								if (controller.XmlExportEnabled)
								{
									// The XML is built from the whole tree, not from the validated
									// byte data. File.WriteAllText overwrites any existing file
									// and writes UTF-8.
									File.WriteAllText(dialog.FileName, new ParamXML().ParamAsXML(Tree));
									// As with the binary file, the recent list is updated only
									// after the write has returned without an exception.
									controller.AddRecentFile(dialog.FileName, string.Empty);
								}
							}
						}
						catch (Exception ex)
						{
							// This catch covers only opening and writing the file. Failures while
							// building the data or the constant block above happen outside the
							// try.
							controller.ShowError(MessageTexts.SaveFailed() + ex.Message);
						}
					}
				}
			}
			else
			{
				// Without a tree there is nothing to save, so only an error is shown.
				controller.ShowError(MessageTexts.NoDeviceLoaded());
			}
		}

		private void OnLoadParametersClick(object sender, RoutedEventArgs e)
		{
			// The load button does nothing but this call. Any dialogs or errors come from
			// LoadParametersFromFile.
			LoadParametersFromFile();
		}

		/// <summary>
		/// Starts a read from the device. The arguments are fixed values, and the controller
		/// decides what they mean.
		/// </summary>
		private void OnReadParametersClick(object sender, RoutedEventArgs e)
		{
			// The null, false, false, true and empty-string arguments are the same on every click,
			// so each click starts the same kind of read.
			controller.ReadParameters(null, false, false, true, string.Empty);
		}
	}
}
