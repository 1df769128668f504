using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.DeviceEditor
{
	public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
	{
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.ChildWindow = (ParameterEditorWindow)target;
				this.ChildWindow.KeyDown += OnPanelKeyDown;
				break;
			case 2:
				((CommandBinding)target).Executed += delegate
				{
				};
				break;
			case 3:
				((CommandBinding)target).Executed += OnCommandExecuted;
				break;
			case 4:
				this.StackPanel001 = (StackPanel)target;
				break;
			case 5:
				this.BasicModeToggle = (ToggleButton)target;
				this.BasicModeToggle.Click += OnTabChecked;
				break;
			case 6:
				this.DefaultModeToggle = (ToggleButton)target;
				this.DefaultModeToggle.Click += OnTabChecked;
				break;
			case 7:
				this.AdvancedModeToggle = (ToggleButton)target;
				this.AdvancedModeToggle.Click += OnTabChecked;
				break;
			case 8:
				this.ExpertModeToggle = (ToggleButton)target;
				this.ExpertModeToggle.Click += OnTabChecked;
				break;
			case 9:
				this.ReadOnlyToggle = (ToggleButton)target;
				this.ReadOnlyToggle.Click += OnTabChecked;
				break;
			case 10:
				this.ToggleButton007 = (ToggleButton)target;
				this.ToggleButton007.Click += OnTabChecked;
				break;
			case 11:
				this.ScheduleToggle = (ToggleButton)target;
				this.ScheduleToggle.Click += OnTabChecked;
				break;
			case 12:
				this.AlarmToggle = (ToggleButton)target;
				this.AlarmToggle.Click += OnTabChecked;
				break;
			case 13:
				this.LogToggle = (ToggleButton)target;
				this.LogToggle.Click += OnTabChecked;
				break;
			case 14:
				this.ExportToggle = (ToggleButton)target;
				this.ExportToggle.Click += OnTabChecked;
				break;
			case 15:
				this.Grid012 = (Grid)target;
				break;
			case 16:
				this.Grid013 = (Grid)target;
				break;
			case 17:
				this.ScrollViewer014 = (ScrollViewer)target;
				break;
			case 18:
				this.Grid015 = (Grid)target;
				break;
			case 19:
				this.Expander016 = (Expander)target;
				this.Expander016.PreviewMouseDown += OnPanelMouseDown;
				this.Expander016.Expanded += OnExpanderExpanded;
				break;
			case 20:
				this.Button017 = (Button)target;
				this.Button017.Click += OnExpanderButtonClick;
				break;
			case 21:
				this.Button018 = (Button)target;
				this.Button018.Click += OnExpanderButtonClick;
				break;
			case 22:
				this.Button019 = (Button)target;
				this.Button019.Click += OnExpanderButtonClick;
				break;
			case 23:
				this.Expander020 = (Expander)target;
				this.Expander020.PreviewMouseDown += OnPanelMouseDown;
				this.Expander020.Expanded += OnExpanderExpanded;
				break;
			case 24:
				this.Button021 = (Button)target;
				this.Button021.Click += OnExpanderButtonClick;
				break;
			case 25:
				this.Button022 = (Button)target;
				this.Button022.Click += OnExpanderButtonClick;
				break;
			case 26:
				this.TextBlock023 = (TextBlock)target;
				break;
			case 27:
				this.Button024 = (Button)target;
				this.Button024.Click += OnExpanderButtonClick;
				break;
			case 28:
				this.Expander025 = (Expander)target;
				this.Expander025.PreviewMouseDown += OnPanelMouseDown;
				this.Expander025.Expanded += OnExpanderExpanded;
				break;
			case 29:
				this.Button026 = (Button)target;
				this.Button026.Click += OnExpanderButtonClick;
				break;
			case 30:
				this.Button027 = (Button)target;
				this.Button027.Click += OnExpanderButtonClick;
				break;
			case 31:
				this.Expander028 = (Expander)target;
				this.Expander028.PreviewMouseDown += OnPanelMouseDown;
				this.Expander028.Expanded += OnExpanderExpanded;
				break;
			case 32:
				this.Button029 = (Button)target;
				this.Button029.Click += OnExpanderButtonClick;
				break;
			case 33:
				this.Expander030 = (Expander)target;
				this.Expander030.PreviewMouseDown += OnPanelMouseDown;
				this.Expander030.Expanded += OnExpanderExpanded;
				break;
			case 34:
				this.Button031 = (Button)target;
				this.Button031.Click += OnExpanderButtonClick;
				break;
			case 35:
				this.DevicePanel = (Grid)target;
				break;
			case 36:
				this.ToggleButton033 = (ToggleButton)target;
				break;
			case 37:
				this.StackPanel034 = (StackPanel)target;
				break;
			case 38:
				this.DeviceList = (ListView)target;
				this.DeviceList.SelectionChanged += OnItemListSelectionChanged;
				this.DeviceList.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 39:
				this.DeviceEmptyText = (TextBlock)target;
				break;
			case 40:
				this.StackPanel037 = (StackPanel)target;
				break;
			case 41:
				this.Button038 = (Button)target;
				this.Button038.Click += OnSaveClicked;
				break;
			case 42:
				this.Button039 = (Button)target;
				this.Button039.Click += OnSaveClicked;
				break;
			case 43:
				this.Button040 = (Button)target;
				this.Button040.Click += OnSaveClicked;
				break;
			case 44:
				this.Button041 = (Button)target;
				this.Button041.Click += OnSaveClicked;
				break;
			case 45:
				this.Button042 = (Button)target;
				this.Button042.Click += OnSaveClicked;
				break;
			case 46:
				this.Button043 = (Button)target;
				this.Button043.Click += OnSaveClicked;
				break;
			case 47:
				this.ChannelPanel = (Grid)target;
				break;
			case 48:
				this.ChannelTabA = (ToggleButton)target;
				this.ChannelTabA.Click += OnChannelTabClick;
				break;
			case 49:
				this.ChannelTabB = (ToggleButton)target;
				this.ChannelTabB.Click += OnChannelTabClick;
				break;
			case 50:
				this.ChannelTabC = (ToggleButton)target;
				this.ChannelTabC.Click += OnChannelTabClick;
				break;
			case 51:
				this.ChannelTabD = (ToggleButton)target;
				this.ChannelTabD.Click += OnChannelTabClick;
				break;
			case 52:
				this.ChannelTabE = (ToggleButton)target;
				this.ChannelTabE.Click += OnChannelTabClick;
				break;
			case 53:
				this.ChannelTabF = (ToggleButton)target;
				this.ChannelTabF.Click += OnChannelTabClick;
				break;
			case 54:
				this.ScrollViewer051 = (ScrollViewer)target;
				break;
			case 55:
				this.ChannelList = (ListView)target;
				this.ChannelList.SelectionChanged += OnTreeSelectionChanged;
				this.ChannelList.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 56:
				this.TextBlock053 = (TextBlock)target;
				break;
			case 57:
				this.StackPanel054 = (StackPanel)target;
				break;
			case 58:
				this.Button055 = (Button)target;
				this.Button055.Click += OnSaveClicked;
				break;
			case 59:
				this.Button056 = (Button)target;
				this.Button056.Click += OnSaveClicked;
				break;
			case 60:
				this.Button057 = (Button)target;
				this.Button057.Click += OnSaveClicked;
				break;
			case 61:
				this.Button058 = (Button)target;
				this.Button058.Click += OnSaveClicked;
				break;
			case 62:
				this.Button059 = (Button)target;
				this.Button059.Click += OnSaveClicked;
				break;
			case 63:
				this.Button060 = (Button)target;
				this.Button060.Click += OnSaveClicked;
				break;
			case 64:
				this.Label061 = (Label)target;
				break;
			case 65:
				this.ListView062 = (ListView)target;
				this.ListView062.SelectionChanged += (sender, args) =>
				{
					if (this.ListView062.SelectedItem != null)
					{
						byte tabIndex = (byte)this.displayContext.cgf;
						this.DeviceTree.SelectedNode = ((PARAM.OBJEKTDATA)((ArchiveItem)this.ListView062.SelectedItem).Tag).OwnerTreeNodeStructure;
						PARAM.TreeNodeStructure node = CreateTreeNode(MapTabIndexToType(tabIndex), ((ArchiveItem)this.ListView062.SelectedItem).Tag, ((ArchiveItem)this.ListView062.SelectedItem).li());
						OnTabChecked(this.ExpertModeToggle, null);
						this.ChannelList.SelectedIndex = this.ChannelList.Items.Count - 1;
						this.Label061.Visibility = Visibility.Collapsed;
						this.ListView062.Visibility = Visibility.Collapsed;
						this.Label064.Visibility = Visibility.Collapsed;
						for (int i = 0; i < this.ChannelList.Items.Count; i++)
						{
							PARAM.OBJEKTCISLODATA item = (PARAM.OBJEKTCISLODATA)((ArchiveItem)this.ChannelList.Items[i]).Tag;
							PARAM.OBJEKTCISLODATA created = (PARAM.OBJEKTCISLODATA)node.Tag;
							if (item.Typ == created.Typ && item.Cislo == created.Cislo)
							{
								this.ChannelList.SelectedIndex = i;
							}
						}
					}
				};
				this.ListView062.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 66:
				this.GridViewColumn063 = (GridViewColumn)target;
				break;
			case 67:
				this.Label064 = (Label)target;
				break;
			case 68:
				this.AlarmPanel = (Grid)target;
				break;
			case 69:
				this.ToggleButton066 = (ToggleButton)target;
				this.ToggleButton066.Click += OnAlarmToggleClick;
				break;
			case 70:
				this.ToggleButton067 = (ToggleButton)target;
				this.ToggleButton067.Click += OnAlarmToggleClick;
				break;
			case 71:
				this.ToggleButton068 = (ToggleButton)target;
				this.ToggleButton068.Click += OnAlarmToggleClick;
				break;
			case 72:
				this.ToggleButton069 = (ToggleButton)target;
				this.ToggleButton069.Click += OnAlarmToggleClick;
				break;
			case 73:
				this.Button070 = (Button)target;
				this.Button070.Click += OnActionButtonClick;
				break;
			case 74:
				this.HeaderText = (TextBlock)target;
				break;
			case 75:
				this.Grid072 = (Grid)target;
				break;
			case 76:
				this.Grid073 = (Grid)target;
				break;
			case 77:
				this.ScrollViewer074 = (ScrollViewer)target;
				break;
			case 78:
				this.DataArchiveToggle = (ToggleButton)target;
				this.DataArchiveToggle.Click += OnArchiveToggleClick;
				break;
			case 79:
				this.DailyArchiveToggle = (ToggleButton)target;
				this.DailyArchiveToggle.Click += OnArchiveToggleClick;
				break;
			case 80:
				this.MonthlyArchiveToggle = (ToggleButton)target;
				this.MonthlyArchiveToggle.Click += OnArchiveToggleClick;
				break;
			case 81:
				this.BillingArchiveToggle = (ToggleButton)target;
				this.BillingArchiveToggle.Click += OnArchiveToggleClick;
				break;
			case 82:
				this.InstantBinaryToggle = (ToggleButton)target;
				this.InstantBinaryToggle.Click += OnArchiveToggleClick;
				break;
			case 83:
				this.ExtremeArchiveToggle = (ToggleButton)target;
				this.ExtremeArchiveToggle.Click += OnArchiveToggleClick;
				break;
			case 84:
				this.InstantValueToggle = (ToggleButton)target;
				this.InstantValueToggle.Click += OnArchiveToggleClick;
				break;
			case 85:
				this.CommunicatingDevicesToggle = (ToggleButton)target;
				this.CommunicatingDevicesToggle.Click += OnArchiveToggleClick;
				break;
			case 86:
				this.SecondaryDevicesToggle = (ToggleButton)target;
				this.SecondaryDevicesToggle.Click += OnArchiveToggleClick;
				break;
			case 87:
				this.AnalogInputsToggle = (ToggleButton)target;
				this.AnalogInputsToggle.Click += OnArchiveToggleClick;
				break;
			case 88:
				this.GenericEntriesToggle = (ToggleButton)target;
				this.GenericEntriesToggle.Click += OnArchiveToggleClick;
				break;
			case 89:
				this.ItemList = (ListView)target;
				this.ItemList.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 91:
				this.GroupBox087 = (GroupBox)target;
				break;
			case 92:
				this.StackPanel088 = (StackPanel)target;
				break;
			case 93:
				this.Label089 = (Label)target;
				break;
			case 94:
				this.StackPanel090 = (StackPanel)target;
				break;
			case 95:
				this.Label091 = (Label)target;
				break;
			case 96:
				this.CheckBox092 = (CheckBox)target;
				this.CheckBox092.Checked += OnOptionChecked;
				this.CheckBox092.Unchecked += OnOptionChecked;
				break;
			case 97:
				this.StackPanel093 = (StackPanel)target;
				break;
			case 98:
				this.DataGrid094 = (DataGrid)target;
				break;
			case 99:
				this.Button095 = (Button)target;
				this.Button095.Click += MoveSelectedRow;
				break;
			case 100:
				this.Button096 = (Button)target;
				this.Button096.Click += MoveSelectedRow;
				break;
			case 101:
				this.TextBlock097 = (TextBlock)target;
				break;
			case 102:
				this.Grid098 = (Grid)target;
				break;
			case 103:
				this.TimerToggle = (ToggleButton)target;
				this.TimerToggle.Click += OnTimerToggleClick;
				break;
			case 104:
				this.ToggleButton100 = (ToggleButton)target;
				this.ToggleButton100.Click += OnTimerToggleClick;
				break;
			case 105:
				this.ListView101 = (ListView)target;
				this.ListView101.SelectionChanged += OnTreeSelectionChanged;
				this.ListView101.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 106:
				this.TextBlock102 = (TextBlock)target;
				break;
			case 107:
				this.DetailsPanel = (Grid)target;
				break;
			case 108:
				this.ToggleButton104 = (ToggleButton)target;
				break;
			case 109:
				this.Grid105 = (Grid)target;
				break;
			case 110:
				this.ToggleButton106 = (ToggleButton)target;
				break;
			case 111:
				this.GroupList = (ListView)target;
				this.GroupList.SelectionChanged += (sender, args) =>
				{
					ListView list = (ListView)sender;
					if (list.SelectedItem != null)
					{
						this.displayContext.cgh = list.SelectedIndex;
						UpdateDetailsView();
						this.ContentScroller.Visibility = Visibility.Visible;
						this.ContentScroller.IsEnabled = true;
						this.Label217.Visibility = Visibility.Collapsed;
						this.GroupInfoPanel.Visibility = Visibility.Visible;
						UpdateGroupInfo();
						ShowSetpoint((PARAM.SETPOINTDATA)((ArchiveItem)list.SelectedItem).Tag);
					}
					UpdateListState(this.GroupList);
				};
				this.GroupList.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 112:
				this.GroupEmptyText = (TextBlock)target;
				break;
			case 113:
				this.GroupInfoPanel = (StackPanel)target;
				break;
			case 114:
				this.Button110 = (Button)target;
				this.Button110.Click += OnSaveClicked;
				break;
			case 115:
				this.Button111 = (Button)target;
				this.Button111.Click += OnSaveClicked;
				break;
			case 116:
				this.Button112 = (Button)target;
				this.Button112.Click += OnSaveClicked;
				break;
			case 117:
				this.Button113 = (Button)target;
				this.Button113.Click += OnSaveClicked;
				break;
			case 118:
				this.Button114 = (Button)target;
				this.Button114.Click += OnSaveClicked;
				break;
			case 119:
				this.Button115 = (Button)target;
				this.Button115.Click += OnSaveClicked;
				break;
			case 120:
				this.ExtraPanel = (Grid)target;
				break;
			case 121:
				this.ExtraToggleA = (ToggleButton)target;
				this.ExtraToggleA.Click += OnExtraToggleClick;
				break;
			case 122:
				this.ExtraToggleB = (ToggleButton)target;
				this.ExtraToggleB.Click += OnExtraToggleClick;
				break;
			case 123:
				this.ExtraToggleC = (ToggleButton)target;
				this.ExtraToggleC.Click += OnExtraToggleClick;
				break;
			case 124:
				this.StatusText = (TextBlock)target;
				break;
			case 125:
				this.ExtraToggleD = (ToggleButton)target;
				this.ExtraToggleD.Click += OnExtraToggleClick;
				break;
			case 126:
				this.TextBlock122 = (TextBlock)target;
				break;
			case 127:
				this.ExtraToggleE = (ToggleButton)target;
				this.ExtraToggleE.Click += OnExtraToggleClick;
				break;
			case 128:
				this.HideToggle = (ToggleButton)target;
				this.HideToggle.Click += OnExtraToggleClick;
				break;
			case 129:
				this.ListView125 = (ListView)target;
				this.ListView125.SelectionChanged += OnObjectListSelectionChanged;
				this.ListView125.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 130:
				this.BottomPanel = (Grid)target;
				break;
			case 131:
				this.TreeView127 = (TreeView)target;
				this.TreeView127.SelectedItemChanged += OnTreeSelectedItemChanged;
				this.TreeView127.MouseRightButtonDown += OnTreeMouseRightButtonUp;
				this.TreeView127.PreviewKeyDown += (sender, args) =>
				{
					if (this.DeviceTree.SelectedNode != null)
					{
						if (Keyboard.IsKeyDown(Key.Delete))
						{
							OnTreeMenuItemClick(this.MenuItem144, null);
						}
					}
				};
				break;
			case 132:
				this.ContextMenu128 = (ContextMenu)target;
				break;
			case 133:
				this.MenuItem129 = (MenuItem)target;
				this.MenuItem129.Click += OnTreeMenuItemClick;
				break;
			case 134:
				this.MenuItem130 = (MenuItem)target;
				this.MenuItem130.Click += OnTreeMenuItemClick;
				break;
			case 135:
				this.MenuItem131 = (MenuItem)target;
				this.MenuItem131.Click += OnTreeMenuItemClick;
				break;
			case 136:
				this.MenuItem132 = (MenuItem)target;
				this.MenuItem132.Click += OnTreeMenuItemClick;
				break;
			case 137:
				this.MenuItem133 = (MenuItem)target;
				this.MenuItem133.Click += OnTreeMenuItemClick;
				break;
			case 138:
				this.MenuItem134 = (MenuItem)target;
				this.MenuItem134.Click += OnTreeMenuItemClick;
				break;
			case 139:
				this.MenuItem135 = (MenuItem)target;
				this.MenuItem135.Click += OnTreeMenuItemClick;
				break;
			case 140:
				this.MenuItem136 = (MenuItem)target;
				this.MenuItem136.Click += OnTreeMenuItemClick;
				break;
			case 141:
				this.MenuItem137 = (MenuItem)target;
				this.MenuItem137.Click += OnTreeMenuItemClick;
				break;
			case 142:
				this.MenuItem138 = (MenuItem)target;
				this.MenuItem138.Click += OnTreeMenuItemClick;
				break;
			case 143:
				this.MenuItem139 = (MenuItem)target;
				this.MenuItem139.Click += OnTreeMenuItemClick;
				break;
			case 144:
				this.MenuItem140 = (MenuItem)target;
				this.MenuItem140.Click += OnTreeMenuItemClick;
				break;
			case 145:
				this.MenuItem141 = (MenuItem)target;
				this.MenuItem141.Click += OnTreeMenuItemClick;
				break;
			case 146:
				this.MenuItem142 = (MenuItem)target;
				this.MenuItem142.Click += OnTreeMenuItemClick;
				break;
			case 147:
				this.MenuItem143 = (MenuItem)target;
				this.MenuItem143.Click += OnTreeMenuItemClick;
				break;
			case 148:
				this.MenuItem144 = (MenuItem)target;
				this.MenuItem144.Click += OnTreeMenuItemClick;
				break;
			case 149:
				this.MenuItem145 = (MenuItem)target;
				this.MenuItem145.Click += OnTreeMenuItemClick;
				break;
			case 150:
				this.MenuItem146 = (MenuItem)target;
				this.MenuItem146.Click += OnTreeMenuItemClick;
				break;
			case 151:
				this.MenuItem147 = (MenuItem)target;
				this.MenuItem147.Click += OnTreeMenuItemClick;
				break;
			case 152:
				this.MenuItem148 = (MenuItem)target;
				this.MenuItem148.Click += OnTreeMenuItemClick;
				break;
			case 153:
				this.MenuItem149 = (MenuItem)target;
				this.MenuItem149.Click += OnTreeMenuItemClick;
				break;
			case 154:
				this.MenuItem150 = (MenuItem)target;
				this.MenuItem150.Click += OnTreeMenuItemClick;
				break;
			case 155:
				this.MenuItem151 = (MenuItem)target;
				this.MenuItem151.Click += OnTreeMenuItemClick;
				break;
			case 156:
				this.MenuItem152 = (MenuItem)target;
				this.MenuItem152.Click += OnTreeMenuItemClick;
				break;
			case 157:
				this.MenuItem153 = (MenuItem)target;
				this.MenuItem153.Click += OnTreeMenuItemClick;
				break;
			case 158:
				this.MenuItem154 = (MenuItem)target;
				this.MenuItem154.Click += OnTreeMenuItemClick;
				break;
			case 159:
				this.MenuItem155 = (MenuItem)target;
				this.MenuItem155.Click += OnTreeMenuItemClick;
				break;
			case 160:
				this.MenuItem156 = (MenuItem)target;
				this.MenuItem156.Click += OnTreeMenuItemClick;
				break;
			case 161:
				this.MenuItem157 = (MenuItem)target;
				this.MenuItem157.Click += OnTreeMenuItemClick;
				break;
			case 162:
				this.MenuItem158 = (MenuItem)target;
				this.MenuItem158.Click += OnTreeMenuItemClick;
				break;
			case 163:
				this.MenuItem159 = (MenuItem)target;
				this.MenuItem159.Click += OnTreeMenuItemClick;
				break;
			case 164:
				this.MenuItem160 = (MenuItem)target;
				this.MenuItem160.Click += OnTreeMenuItemClick;
				break;
			case 165:
				this.MenuItem161 = (MenuItem)target;
				this.MenuItem161.Click += OnTreeMenuItemClick;
				break;
			case 166:
				this.MenuItem162 = (MenuItem)target;
				this.MenuItem162.Click += OnTreeMenuItemClick;
				break;
			case 167:
				this.MenuItem163 = (MenuItem)target;
				this.MenuItem163.Click += OnTreeMenuItemClick;
				break;
			case 168:
				this.MenuItem164 = (MenuItem)target;
				this.MenuItem164.Click += OnTreeMenuItemClick;
				break;
			case 169:
				this.MenuItem165 = (MenuItem)target;
				this.MenuItem165.Click += OnTreeMenuItemClick;
				break;
			case 170:
				this.MenuItem166 = (MenuItem)target;
				this.MenuItem166.Click += OnTreeMenuItemClick;
				break;
			case 171:
				this.MenuItem167 = (MenuItem)target;
				this.MenuItem167.Click += OnTreeMenuItemClick;
				break;
			case 172:
				this.MenuItem168 = (MenuItem)target;
				this.MenuItem168.Click += OnTreeMenuItemClick;
				break;
			case 173:
				this.MenuItem169 = (MenuItem)target;
				this.MenuItem169.Click += OnTreeMenuItemClick;
				break;
			case 174:
				this.MenuItem170 = (MenuItem)target;
				this.MenuItem170.Click += OnTreeMenuItemClick;
				break;
			case 175:
				this.MenuItem171 = (MenuItem)target;
				this.MenuItem171.Click += OnTreeMenuItemClick;
				break;
			case 176:
				this.MenuItem172 = (MenuItem)target;
				this.MenuItem172.Click += OnTreeMenuItemClick;
				break;
			case 177:
				this.MenuItem173 = (MenuItem)target;
				this.MenuItem173.Click += OnTreeMenuItemClick;
				break;
			case 178:
				this.MenuItem174 = (MenuItem)target;
				this.MenuItem174.Click += OnTreeMenuItemClick;
				break;
			case 179:
				this.MenuItem175 = (MenuItem)target;
				this.MenuItem175.Click += OnTreeMenuItemClick;
				break;
			case 180:
				this.MenuItem176 = (MenuItem)target;
				this.MenuItem176.Click += OnTreeMenuItemClick;
				break;
			case 181:
				this.MenuItem177 = (MenuItem)target;
				this.MenuItem177.Click += OnTreeMenuItemClick;
				break;
			case 182:
				this.MenuItem178 = (MenuItem)target;
				this.MenuItem178.Click += OnTreeMenuItemClick;
				break;
			case 183:
				this.MenuItem179 = (MenuItem)target;
				this.MenuItem179.Click += OnTreeMenuItemClick;
				break;
			case 184:
				this.MenuItem180 = (MenuItem)target;
				this.MenuItem180.Click += OnTreeMenuItemClick;
				break;
			case 185:
				this.MenuItem181 = (MenuItem)target;
				this.MenuItem181.Click += OnTreeMenuItemClick;
				break;
			case 186:
				this.MenuItem182 = (MenuItem)target;
				this.MenuItem182.Click += OnTreeMenuItemClick;
				break;
			case 187:
				this.MenuItem183 = (MenuItem)target;
				this.MenuItem183.Click += OnTreeMenuItemClick;
				break;
			case 188:
				this.MenuItem184 = (MenuItem)target;
				this.MenuItem184.Click += OnTreeMenuItemClick;
				break;
			case 189:
				this.MenuItem185 = (MenuItem)target;
				this.MenuItem185.Click += OnTreeMenuItemClick;
				break;
			case 190:
				this.MenuItem186 = (MenuItem)target;
				this.MenuItem186.Click += OnTreeMenuItemClick;
				break;
			case 191:
				this.MenuItem187 = (MenuItem)target;
				this.MenuItem187.Click += OnTreeMenuItemClick;
				break;
			case 192:
				this.MenuItem188 = (MenuItem)target;
				this.MenuItem188.Click += OnTreeMenuItemClick;
				break;
			case 193:
				this.MenuItem189 = (MenuItem)target;
				this.MenuItem189.Click += OnTreeMenuItemClick;
				break;
			case 194:
				this.MenuItem190 = (MenuItem)target;
				this.MenuItem190.Click += OnTreeMenuItemClick;
				break;
			case 195:
				this.MenuItem191 = (MenuItem)target;
				this.MenuItem191.Click += OnTreeMenuItemClick;
				break;
			case 196:
				this.MenuItem192 = (MenuItem)target;
				this.MenuItem192.Click += OnTreeMenuItemClick;
				break;
			case 197:
				this.MenuItem193 = (MenuItem)target;
				this.MenuItem193.Click += OnTreeMenuItemClick;
				break;
			case 198:
				this.MenuItem194 = (MenuItem)target;
				this.MenuItem194.Click += OnTreeMenuItemClick;
				break;
			case 199:
				this.MenuItem195 = (MenuItem)target;
				this.MenuItem195.Click += OnTreeMenuItemClick;
				break;
			case 200:
				this.MenuItem196 = (MenuItem)target;
				this.MenuItem196.Click += OnTreeMenuItemClick;
				break;
			case 201:
				this.MenuItem197 = (MenuItem)target;
				this.MenuItem197.Click += OnTreeMenuItemClick;
				break;
			case 202:
				this.HideMenuItem = (MenuItem)target;
				this.HideMenuItem.Click += OnTreeMenuItemClick;
				break;
			case 203:
				this.ExportMenuItem = (MenuItem)target;
				this.ExportMenuItem.Click += OnTreeMenuItemClick;
				break;
			case 204:
				this.MenuItem200 = (MenuItem)target;
				this.MenuItem200.Click += OnTreeMenuItemClick;
				break;
			case 205:
				this.MenuItem201 = (MenuItem)target;
				this.MenuItem201.Click += OnTreeMenuItemClick;
				break;
			case 206:
				this.MenuItem202 = (MenuItem)target;
				this.MenuItem202.Click += OnTreeMenuItemClick;
				break;
			case 207:
				this.MenuItem203 = (MenuItem)target;
				this.MenuItem203.Click += OnTreeMenuItemClick;
				break;
			case 208:
				this.ListView204 = (ListView)target;
				this.ListView204.SelectionChanged += OnListSelectionChanged;
				this.ListView204.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 209:
				this.GridViewColumn205 = (GridViewColumn)target;
				break;
			case 210:
				this.StackPanel206 = (StackPanel)target;
				break;
			case 211:
				this.RadioButton207 = (RadioButton)target;
				this.RadioButton207.Checked += OnAccessRadioChecked;
				break;
			case 212:
				this.RadioButton208 = (RadioButton)target;
				this.RadioButton208.Checked += OnAccessRadioChecked;
				break;
			case 213:
				this.FullAccessRadio = (RadioButton)target;
				this.FullAccessRadio.Checked += OnAccessRadioChecked;
				break;
			case 214:
				this.RootPanel = (StackPanel)target;
				break;
			case 215:
				this.Image211 = (Image)target;
				break;
			case 216:
				this.TextBox212 = (TextBox)target;
				this.TextBox212.TextChanged += OnSearchTextChanged;
				this.TextBox212.PreviewKeyDown += OnSearchPreviewKeyDown;
				break;
			case 217:
				this.ContentScroller = (ScrollViewer)target;
				break;
			case 218:
				this.StackPanel214 = (StackPanel)target;
				break;
			case 219:
				this.RadioButton215 = (RadioButton)target;
				this.RadioButton215.Checked += OnChannelButtonClick;
				break;
			case 220:
				this.RadioButton216 = (RadioButton)target;
				this.RadioButton216.Checked += OnChannelButtonClick;
				break;
			case 221:
				this.Label217 = (Label)target;
				break;
			case 222:
				this.DetailsGroup = (GroupBox)target;
				break;
			case 223:
				this.StackPanel219 = (StackPanel)target;
				break;
			case 224:
				this.DetailPanel = (StackPanel)target;
				break;
			case 225:
				this.DetailToggle = (ToggleButton)target;
				this.DetailToggle.Click += OnDetailToggleClick;
				break;
			case 226:
				this.ToggleButton222 = (ToggleButton)target;
				this.ToggleButton222.Click += OnDetailToggleClick;
				break;
			case 227:
				this.ToggleButton223 = (ToggleButton)target;
				this.ToggleButton223.Click += OnDetailToggleClick;
				break;
			case 228:
				this.ToggleButton224 = (ToggleButton)target;
				this.ToggleButton224.Click += OnDetailToggleClick;
				break;
			case 229:
				this.ToggleButton225 = (ToggleButton)target;
				this.ToggleButton225.Click += OnDetailToggleClick;
				break;
			case 230:
				this.StackPanel226 = (StackPanel)target;
				break;
			case 231:
				this.Label227 = (Label)target;
				break;
			case 232:
				this.AddressCombo = (ComboBox)target;
				this.AddressCombo.SelectionChanged += OnSelectionChanged;
				this.AddressCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 233:
				this.StackPanel229 = (StackPanel)target;
				break;
			case 234:
				this.Label230 = (Label)target;
				break;
			case 235:
				this.TextBox231 = (TextBox)target;
				this.TextBox231.TextChanged += OnInputTextChanged;
				break;
			case 236:
				this.StackPanel232 = (StackPanel)target;
				break;
			case 237:
				this.NameBox = (TextBox)target;
				this.NameBox.TextChanged += OnInputTextChanged;
				break;
			case 238:
				this.StackPanel234 = (StackPanel)target;
				break;
			case 239:
				this.AddressBox = (TextBox)target;
				this.AddressBox.TextChanged += OnInputTextChanged;
				break;
			case 240:
				this.StackPanel236 = (StackPanel)target;
				break;
			case 241:
				this.Label237 = (Label)target;
				break;
			case 242:
				this.AddressSelector = (ComboBox)target;
				this.AddressSelector.SelectionChanged += OnSelectionChanged;
				this.AddressSelector.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 243:
				this.StackPanel239 = (StackPanel)target;
				break;
			case 244:
				this.Label240 = (Label)target;
				break;
			case 245:
				this.ComboBox241 = (ComboBox)target;
				this.ComboBox241.SelectionChanged += OnSelectionChanged;
				this.ComboBox241.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 246:
				this.ImpulsePanel = (StackPanel)target;
				break;
			case 247:
				this.infoLabel = (Label)target;
				break;
			case 248:
				this.ComboBox244 = (ComboBox)target;
				this.ComboBox244.SelectionChanged += OnSelectionChanged;
				this.ComboBox244.PreviewMouseDown += (sender, args) => PrepareImpulseCombo();
				this.ComboBox244.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 249:
				this.StackPanel245 = (StackPanel)target;
				break;
			case 250:
				this.TextBox246 = (TextBox)target;
				this.TextBox246.TextChanged += OnInputTextChanged;
				break;
			case 251:
				this.StackPanel247 = (StackPanel)target;
				break;
			case 252:
				this.BaseDigitBox = (TextBox)target;
				this.BaseDigitBox.TextChanged += OnInputTextChanged;
				break;
			case 253:
				this.ComboBox249 = (ComboBox)target;
				this.ComboBox249.SelectionChanged += OnSelectionChanged;
				this.ComboBox249.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 254:
				this.Label250 = (Label)target;
				break;
			case 255:
				this.DigitValueBox = (TextBox)target;
				this.DigitValueBox.TextChanged += OnInputTextChanged;
				break;
			case 256:
				this.ComboBox252 = (ComboBox)target;
				this.ComboBox252.SelectionChanged += OnSelectionChanged;
				this.ComboBox252.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 257:
				this.FlowLabel = (Label)target;
				break;
			case 258:
				this.StackPanel254 = (StackPanel)target;
				break;
			case 259:
				this.BaseValueBox = (TextBox)target;
				this.BaseValueBox.TextChanged += OnInputTextChanged;
				break;
			case 260:
				this.StackPanel256 = (StackPanel)target;
				break;
			case 261:
				this.ComboBox257 = (ComboBox)target;
				this.ComboBox257.SelectionChanged += OnSelectionChanged;
				this.ComboBox257.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 262:
				this.PulsePanel = (StackPanel)target;
				break;
			case 263:
				this.SerialNumberBox = (TextBox)target;
				this.SerialNumberBox.TextChanged += OnInputTextChanged;
				break;
			case 264:
				this.MaxFlowPanel = (StackPanel)target;
				break;
			case 265:
				this.ComboBox261 = (ComboBox)target;
				this.ComboBox261.SelectionChanged += OnSelectionChanged;
				this.ComboBox261.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 266:
				this.StackPanel262 = (StackPanel)target;
				break;
			case 267:
				this.ChannelCombo = (ComboBox)target;
				this.ChannelCombo.SelectionChanged += OnSelectionChanged;
				this.ChannelCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 268:
				this.DecimalPanel = (StackPanel)target;
				break;
			case 269:
				this.MaxFlowBox = (TextBox)target;
				this.MaxFlowBox.TextChanged += OnInputTextChanged;
				break;
			case 270:
				this.Label266 = (Label)target;
				break;
			case 271:
				this.MinFlowPanel = (StackPanel)target;
				break;
			case 272:
				this.MinFlowBox = (TextBox)target;
				this.MinFlowBox.TextChanged += OnInputTextChanged;
				break;
			case 273:
				this.Label269 = (Label)target;
				break;
			case 274:
				this.StackPanel270 = (StackPanel)target;
				break;
			case 275:
				this.CheckBox271 = (CheckBox)target;
				this.CheckBox271.Checked += OnOptionChecked;
				this.CheckBox271.Unchecked += OnOptionChecked;
				break;
			case 276:
				this.StackPanel272 = (StackPanel)target;
				break;
			case 277:
				this.TextBox273 = (TextBox)target;
				break;
			case 278:
				this.StackPanel274 = (StackPanel)target;
				break;
			case 279:
				this.CalculationNormCombo = (ComboBox)target;
				this.CalculationNormCombo.SelectionChanged += OnSelectionChanged;
				this.CalculationNormCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 280:
				this.StackPanel276 = (StackPanel)target;
				break;
			case 281:
				this.Label277 = (Label)target;
				break;
			case 282:
				this.TextBox278 = (TextBox)target;
				this.TextBox278.TextChanged += OnInputTextChanged;
				break;
			case 283:
				this.Label279 = (Label)target;
				break;
			case 284:
				this.StackPanel280 = (StackPanel)target;
				break;
			case 285:
				this.Label281 = (Label)target;
				break;
			case 286:
				this.TextBox282 = (TextBox)target;
				this.TextBox282.TextChanged += OnInputTextChanged;
				break;
			case 287:
				this.Label283 = (Label)target;
				break;
			case 288:
				this.StackPanel284 = (StackPanel)target;
				break;
			case 289:
				this.Label285 = (Label)target;
				break;
			case 290:
				this.TextBox286 = (TextBox)target;
				this.TextBox286.TextChanged += OnInputTextChanged;
				break;
			case 291:
				this.ExtraPanel2 = (StackPanel)target;
				break;
			case 292:
				this.Button288 = (Button)target;
				this.Button288.Click += OnExtraPanelButtonClick;
				break;
			case 293:
				this.Button289 = (Button)target;
				this.Button289.Click += OnExtraPanelButtonClick;
				break;
			case 294:
				this.TextBlock290 = (TextBlock)target;
				break;
			case 295:
				this.StackPanel291 = (StackPanel)target;
				break;
			case 296:
				this.Label292 = (Label)target;
				break;
			case 297:
				this.TextBox293 = (TextBox)target;
				this.TextBox293.TextChanged += OnInputTextChanged;
				break;
			case 298:
				this.StackPanel294 = (StackPanel)target;
				break;
			case 299:
				this.Label295 = (Label)target;
				break;
			case 300:
				this.TextBox296 = (TextBox)target;
				this.TextBox296.TextChanged += OnInputTextChanged;
				break;
			case 301:
				this.StackPanel297 = (StackPanel)target;
				break;
			case 302:
				this.Label298 = (Label)target;
				break;
			case 303:
				this.TextBox299 = (TextBox)target;
				this.TextBox299.TextChanged += OnInputTextChanged;
				break;
			case 304:
				this.StackPanel300 = (StackPanel)target;
				break;
			case 305:
				this.Label301 = (Label)target;
				break;
			case 306:
				this.TextBox302 = (TextBox)target;
				this.TextBox302.TextChanged += OnInputTextChanged;
				break;
			case 307:
				this.StackPanel303 = (StackPanel)target;
				break;
			case 308:
				this.Label304 = (Label)target;
				break;
			case 309:
				this.TextBox305 = (TextBox)target;
				this.TextBox305.TextChanged += OnInputTextChanged;
				break;
			case 310:
				this.StackPanel306 = (StackPanel)target;
				break;
			case 311:
				this.Label307 = (Label)target;
				break;
			case 312:
				this.TextBox308 = (TextBox)target;
				this.TextBox308.TextChanged += OnInputTextChanged;
				break;
			case 313:
				this.StackPanel309 = (StackPanel)target;
				break;
			case 314:
				this.Label310 = (Label)target;
				break;
			case 315:
				this.TextBox311 = (TextBox)target;
				this.TextBox311.TextChanged += OnInputTextChanged;
				break;
			case 316:
				this.StackPanel312 = (StackPanel)target;
				break;
			case 317:
				this.Label313 = (Label)target;
				break;
			case 318:
				this.TextBox314 = (TextBox)target;
				this.TextBox314.TextChanged += OnInputTextChanged;
				break;
			case 319:
				this.StackPanel315 = (StackPanel)target;
				break;
			case 320:
				this.Label316 = (Label)target;
				break;
			case 321:
				this.TextBox317 = (TextBox)target;
				this.TextBox317.TextChanged += OnInputTextChanged;
				break;
			case 322:
				this.StackPanel318 = (StackPanel)target;
				break;
			case 323:
				this.Label319 = (Label)target;
				break;
			case 324:
				this.TextBox320 = (TextBox)target;
				this.TextBox320.TextChanged += OnInputTextChanged;
				break;
			case 325:
				this.StackPanel321 = (StackPanel)target;
				break;
			case 326:
				this.Label322 = (Label)target;
				break;
			case 327:
				this.TextBox323 = (TextBox)target;
				this.TextBox323.TextChanged += OnInputTextChanged;
				break;
			case 328:
				this.StackPanel324 = (StackPanel)target;
				break;
			case 329:
				this.Label325 = (Label)target;
				break;
			case 330:
				this.TextBox326 = (TextBox)target;
				this.TextBox326.TextChanged += OnInputTextChanged;
				break;
			case 331:
				this.StackPanel327 = (StackPanel)target;
				break;
			case 332:
				this.Label328 = (Label)target;
				break;
			case 333:
				this.TextBox329 = (TextBox)target;
				this.TextBox329.TextChanged += OnInputTextChanged;
				break;
			case 334:
				this.StackPanel330 = (StackPanel)target;
				break;
			case 335:
				this.Label331 = (Label)target;
				break;
			case 336:
				this.TextBox332 = (TextBox)target;
				this.TextBox332.TextChanged += OnInputTextChanged;
				break;
			case 337:
				this.StackPanel333 = (StackPanel)target;
				break;
			case 338:
				this.Label334 = (Label)target;
				break;
			case 339:
				this.TextBox335 = (TextBox)target;
				this.TextBox335.TextChanged += OnInputTextChanged;
				break;
			case 340:
				this.StackPanel336 = (StackPanel)target;
				break;
			case 341:
				this.Label337 = (Label)target;
				break;
			case 342:
				this.TextBox338 = (TextBox)target;
				this.TextBox338.TextChanged += OnInputTextChanged;
				break;
			case 343:
				this.StackPanel339 = (StackPanel)target;
				break;
			case 344:
				this.Label340 = (Label)target;
				break;
			case 345:
				this.TextBox341 = (TextBox)target;
				this.TextBox341.TextChanged += OnInputTextChanged;
				break;
			case 346:
				this.StackPanel342 = (StackPanel)target;
				break;
			case 347:
				this.Label343 = (Label)target;
				break;
			case 348:
				this.TextBox344 = (TextBox)target;
				this.TextBox344.TextChanged += OnInputTextChanged;
				break;
			case 349:
				this.StackPanel345 = (StackPanel)target;
				break;
			case 350:
				this.Label346 = (Label)target;
				break;
			case 351:
				this.TextBox347 = (TextBox)target;
				this.TextBox347.TextChanged += OnInputTextChanged;
				break;
			case 352:
				this.StackPanel348 = (StackPanel)target;
				break;
			case 353:
				this.Label349 = (Label)target;
				break;
			case 354:
				this.TextBox350 = (TextBox)target;
				this.TextBox350.TextChanged += OnInputTextChanged;
				break;
			case 355:
				this.StackPanel351 = (StackPanel)target;
				break;
			case 356:
				this.Label352 = (Label)target;
				break;
			case 357:
				this.TextBox353 = (TextBox)target;
				this.TextBox353.TextChanged += OnInputTextChanged;
				break;
			case 358:
				this.StackPanel354 = (StackPanel)target;
				break;
			case 359:
				this.ComboBox355 = (ComboBox)target;
				this.ComboBox355.SelectionChanged += OnSelectionChanged;
				this.ComboBox355.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 360:
				this.StackPanel356 = (StackPanel)target;
				break;
			case 361:
				this.TextBox357 = (TextBox)target;
				this.TextBox357.TextChanged += OnInputTextChanged;
				break;
			case 362:
				this.TextBox358 = (TextBox)target;
				this.TextBox358.TextChanged += OnInputTextChanged;
				break;
			case 363:
				this.StackPanel359 = (StackPanel)target;
				break;
			case 364:
				this.TextBox360 = (TextBox)target;
				break;
			case 365:
				this.TextBox361 = (TextBox)target;
				break;
			case 366:
				this.StackPanel362 = (StackPanel)target;
				break;
			case 367:
				this.ComboBox363 = (ComboBox)target;
				this.ComboBox363.SelectionChanged += OnSelectionChanged;
				this.ComboBox363.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 368:
				this.StackPanel364 = (StackPanel)target;
				break;
			case 369:
				this.TextBox365 = (TextBox)target;
				break;
			case 370:
				this.StackPanel366 = (StackPanel)target;
				break;
			case 371:
				this.ComboBox367 = (ComboBox)target;
				this.ComboBox367.SelectionChanged += OnSelectionChanged;
				this.ComboBox367.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 372:
				this.StackPanel368 = (StackPanel)target;
				break;
			case 373:
				this.CheckBox369 = (CheckBox)target;
				this.CheckBox369.Checked += OnOptionChecked;
				this.CheckBox369.Unchecked += OnOptionChecked;
				break;
			case 374:
				this.StackPanel370 = (StackPanel)target;
				break;
			case 375:
				this.CheckBox371 = (CheckBox)target;
				this.CheckBox371.Checked += OnOptionChecked;
				this.CheckBox371.Unchecked += OnOptionChecked;
				break;
			case 376:
				this.StackPanel372 = (StackPanel)target;
				break;
			case 377:
				this.TextBlock373 = (TextBlock)target;
				break;
			case 378:
				this.TextBlock374 = (TextBlock)target;
				break;
			case 379:
				this.StackPanel375 = (StackPanel)target;
				break;
			case 380:
				this.TextBox376 = (TextBox)target;
				this.TextBox376.TextChanged += OnInputTextChanged;
				break;
			case 381:
				this.Label377 = (Label)target;
				break;
			case 382:
				this.StackPanel378 = (StackPanel)target;
				break;
			case 383:
				this.TextBox379 = (TextBox)target;
				this.TextBox379.TextChanged += OnInputTextChanged;
				break;
			case 384:
				this.Label380 = (Label)target;
				break;
			case 385:
				this.StackPanel381 = (StackPanel)target;
				break;
			case 386:
				this.StackPanel382 = (StackPanel)target;
				break;
			case 387:
				this.Label383 = (Label)target;
				break;
			case 388:
				this.TextBox384 = (TextBox)target;
				this.TextBox384.TextChanged += OnInputTextChanged;
				break;
			case 389:
				this.Button385 = (Button)target;
				this.Button385.Click += OnEditTextButtonClick;
				break;
			case 390:
				this.StackPanel386 = (StackPanel)target;
				break;
			case 391:
				this.Label387 = (Label)target;
				break;
			case 392:
				this.ComboBox388 = (ComboBox)target;
				this.ComboBox388.SelectionChanged += OnSelectionChanged;
				this.ComboBox388.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 393:
				this.StackPanel389 = (StackPanel)target;
				break;
			case 394:
				this.StackPanel390 = (StackPanel)target;
				break;
			case 395:
				this.Label391 = (Label)target;
				break;
			case 396:
				this.TextBox392 = (TextBox)target;
				this.TextBox392.TextChanged += OnInputTextChanged;
				break;
			case 397:
				this.Label393 = (Label)target;
				break;
			case 398:
				this.Button394 = (Button)target;
				this.Button394.Click += (sender, args) =>
				{
					TextInputDialog dialog = new TextInputDialog(this.TextBox392.Text, this, this.presenter);
					if (dialog.ShowDialog() == true)
					{
						this.TextBox392.Text = dialog.ezg.fad;
					}
				};
				break;
			case 399:
				this.StackPanel395 = (StackPanel)target;
				break;
			case 400:
				this.Label396 = (Label)target;
				break;
			case 401:
				this.ComboBox397 = (ComboBox)target;
				this.ComboBox397.SelectionChanged += OnSelectionChanged;
				this.ComboBox397.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 402:
				this.StackPanel398 = (StackPanel)target;
				break;
			case 403:
				this.CheckBox399 = (CheckBox)target;
				this.CheckBox399.Checked += OnOptionChecked;
				this.CheckBox399.Unchecked += OnOptionChecked;
				break;
			case 404:
				this.StackPanel400 = (StackPanel)target;
				break;
			case 405:
				this.ComboBox401 = (ComboBox)target;
				this.ComboBox401.SelectionChanged += OnSelectionChanged;
				this.ComboBox401.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 406:
				this.TextBox402 = (TextBox)target;
				this.TextBox402.TextChanged += OnInputTextChanged;
				break;
			case 407:
				this.Label403 = (Label)target;
				break;
			case 408:
				this.ComboBox404 = (ComboBox)target;
				this.ComboBox404.SelectionChanged += OnSelectionChanged;
				this.ComboBox404.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 409:
				this.TextBox405 = (TextBox)target;
				this.TextBox405.TextChanged += OnInputTextChanged;
				break;
			case 410:
				this.Label406 = (Label)target;
				break;
			case 411:
				this.ComboBox407 = (ComboBox)target;
				this.ComboBox407.SelectionChanged += OnSelectionChanged;
				this.ComboBox407.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 412:
				this.TextBox408 = (TextBox)target;
				this.TextBox408.TextChanged += OnInputTextChanged;
				break;
			case 413:
				this.StackPanel409 = (StackPanel)target;
				break;
			case 414:
				this.ComboBox410 = (ComboBox)target;
				this.ComboBox410.SelectionChanged += OnSelectionChanged;
				this.ComboBox410.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 415:
				this.BaseDigitPanel = (StackPanel)target;
				break;
			case 416:
				this.Label412 = (Label)target;
				break;
			case 417:
				this.StackPanel413 = (StackPanel)target;
				break;
			case 418:
				this.Label414 = (Label)target;
				break;
			case 419:
				this.TextBox415 = (TextBox)target;
				break;
			case 420:
				this.Label416 = (Label)target;
				break;
			case 421:
				this.TextBox417 = (TextBox)target;
				break;
			case 422:
				this.Label418 = (Label)target;
				break;
			case 423:
				this.TextBox419 = (TextBox)target;
				break;
			case 424:
				this.StackPanel420 = (StackPanel)target;
				break;
			case 425:
				this.BooleanCombo = (ComboBox)target;
				this.BooleanCombo.SelectionChanged += OnSelectionChanged;
				this.BooleanCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 426:
				this.StackPanel422 = (StackPanel)target;
				break;
			case 427:
				this.TextBox423 = (TextBox)target;
				this.TextBox423.TextChanged += OnInputTextChanged;
				break;
			case 428:
				this.StackPanel424 = (StackPanel)target;
				break;
			case 429:
				this.TextBox425 = (TextBox)target;
				this.TextBox425.TextChanged += OnInputTextChanged;
				break;
			case 430:
				this.StackPanel426 = (StackPanel)target;
				break;
			case 431:
				this.TextBox427 = (TextBox)target;
				this.TextBox427.TextChanged += OnInputTextChanged;
				break;
			case 432:
				this.StackPanel428 = (StackPanel)target;
				break;
			case 433:
				this.CheckBox429 = (CheckBox)target;
				this.CheckBox429.Checked += OnOptionChecked;
				this.CheckBox429.Unchecked += OnOptionChecked;
				break;
			case 434:
				this.StackPanel430 = (StackPanel)target;
				break;
			case 435:
				this.Label431 = (Label)target;
				break;
			case 436:
				this.TextBox432 = (TextBox)target;
				this.TextBox432.TextChanged += OnInputTextChanged;
				break;
			case 437:
				this.StackPanel433 = (StackPanel)target;
				break;
			case 438:
				this.CheckBox434 = (CheckBox)target;
				this.CheckBox434.Checked += OnOptionChecked;
				this.CheckBox434.Unchecked += OnOptionChecked;
				break;
			case 439:
				this.StackPanel435 = (StackPanel)target;
				break;
			case 440:
				this.TextBox436 = (TextBox)target;
				this.TextBox436.TextChanged += OnInputTextChanged;
				break;
			case 441:
				this.StackPanel437 = (StackPanel)target;
				break;
			case 442:
				this.ComboBox438 = (ComboBox)target;
				this.ComboBox438.SelectionChanged += OnSelectionChanged;
				this.ComboBox438.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 443:
				this.StackPanel439 = (StackPanel)target;
				break;
			case 444:
				this.Button440 = (Button)target;
				break;
			case 445:
				this.TextBox441 = (TextBox)target;
				this.TextBox441.TextChanged += OnInputTextChanged;
				break;
			case 446:
				this.TextBox442 = (TextBox)target;
				break;
			case 447:
				this.InfoLabel = (Label)target;
				break;
			case 448:
				this.DescriptionBox = (TextBox)target;
				break;
			case 449:
				this.Label445 = (Label)target;
				break;
			case 450:
				this.TextBox446 = (TextBox)target;
				break;
			case 451:
				this.TextBox447 = (TextBox)target;
				break;
			case 452:
				this.Label448 = (Label)target;
				break;
			case 453:
				this.TextBox449 = (TextBox)target;
				break;
			case 454:
				this.TextBox450 = (TextBox)target;
				break;
			case 455:
				this.Label451 = (Label)target;
				break;
			case 456:
				this.TextBox452 = (TextBox)target;
				break;
			case 457:
				this.TextBox453 = (TextBox)target;
				break;
			case 458:
				this.StackPanel454 = (StackPanel)target;
				break;
			case 459:
				this.ComboBox455 = (ComboBox)target;
				this.ComboBox455.SelectionChanged += OnSelectionChanged;
				this.ComboBox455.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 460:
				this.ComboBox456 = (ComboBox)target;
				this.ComboBox456.SelectionChanged += OnSelectionChanged;
				this.ComboBox456.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 461:
				this.CheckBox457 = (CheckBox)target;
				this.CheckBox457.Checked += OnOptionChecked;
				this.CheckBox457.Unchecked += OnOptionChecked;
				break;
			case 462:
				this.LanguageCombo = (ComboBox)target;
				this.LanguageCombo.SelectionChanged += OnSelectionChanged;
				this.LanguageCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 463:
				this.StackPanel459 = (StackPanel)target;
				break;
			case 464:
				this.Address1Box = (TextBox)target;
				this.Address1Box.TextChanged += OnInputTextChanged;
				break;
			case 465:
				this.StackPanel461 = (StackPanel)target;
				break;
			case 466:
				this.TextBox462 = (TextBox)target;
				this.TextBox462.TextChanged += OnInputTextChanged;
				break;
			case 467:
				this.AccessNotesBlock = (TextBlock)target;
				break;
			case 468:
				this.PermissionBlock = (TextBlock)target;
				break;
			case 469:
				this.StackPanel465 = (StackPanel)target;
				break;
			case 470:
				this.StackPanel466 = (StackPanel)target;
				break;
			case 471:
				this.ComboBox467 = (ComboBox)target;
				this.ComboBox467.SelectionChanged += OnSelectionChanged;
				this.ComboBox467.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 472:
				this.StackPanel468 = (StackPanel)target;
				break;
			case 473:
				this.ComboBox469 = (ComboBox)target;
				this.ComboBox469.SelectionChanged += OnSelectionChanged;
				this.ComboBox469.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 474:
				this.StackPanel470 = (StackPanel)target;
				break;
			case 475:
				this.ComboBox471 = (ComboBox)target;
				this.ComboBox471.SelectionChanged += OnSelectionChanged;
				this.ComboBox471.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 476:
				this.StackPanel472 = (StackPanel)target;
				break;
			case 477:
				this.ComboBox473 = (ComboBox)target;
				this.ComboBox473.SelectionChanged += OnSelectionChanged;
				this.ComboBox473.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 478:
				this.StackPanel474 = (StackPanel)target;
				break;
			case 479:
				this.ComboBox475 = (ComboBox)target;
				this.ComboBox475.SelectionChanged += OnSelectionChanged;
				this.ComboBox475.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 480:
				this.ComboBox476 = (ComboBox)target;
				this.ComboBox476.SelectionChanged += OnSelectionChanged;
				this.ComboBox476.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 481:
				this.ComboBox477 = (ComboBox)target;
				this.ComboBox477.SelectionChanged += OnSelectionChanged;
				this.ComboBox477.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 482:
				this.ArchivePeriodCombo = (ComboBox)target;
				this.ArchivePeriodCombo.SelectionChanged += OnSelectionChanged;
				this.ArchivePeriodCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 483:
				this.ComboBox479 = (ComboBox)target;
				this.ComboBox479.SelectionChanged += OnSelectionChanged;
				this.ComboBox479.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 484:
				this.TextBox480 = (TextBox)target;
				this.TextBox480.TextChanged += OnInputTextChanged;
				break;
			case 485:
				this.StackPanel481 = (StackPanel)target;
				break;
			case 486:
				this.ComboBox482 = (ComboBox)target;
				this.ComboBox482.SelectionChanged += OnSelectionChanged;
				this.ComboBox482.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 487:
				this.StackPanel483 = (StackPanel)target;
				break;
			case 488:
				this.ComboBox484 = (ComboBox)target;
				this.ComboBox484.SelectionChanged += OnSelectionChanged;
				this.ComboBox484.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 489:
				this.StackPanel485 = (StackPanel)target;
				break;
			case 490:
				this.ComboBox486 = (ComboBox)target;
				this.ComboBox486.SelectionChanged += OnSelectionChanged;
				this.ComboBox486.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 491:
				this.StackPanel487 = (StackPanel)target;
				break;
			case 492:
				this.ComboBox488 = (ComboBox)target;
				this.ComboBox488.SelectionChanged += OnSelectionChanged;
				this.ComboBox488.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 493:
				this.StackPanel489 = (StackPanel)target;
				break;
			case 494:
				this.CheckBox490 = (CheckBox)target;
				this.CheckBox490.Checked += OnOptionChecked;
				this.CheckBox490.Unchecked += OnOptionChecked;
				break;
			case 495:
				this.StackPanel491 = (StackPanel)target;
				break;
			case 496:
				this.CheckBox492 = (CheckBox)target;
				this.CheckBox492.Checked += OnOptionChecked;
				this.CheckBox492.Unchecked += OnOptionChecked;
				break;
			case 497:
				this.StackPanel493 = (StackPanel)target;
				break;
			case 498:
				this.CheckBox494 = (CheckBox)target;
				this.CheckBox494.Checked += OnOptionChecked;
				this.CheckBox494.Unchecked += OnOptionChecked;
				break;
			case 499:
				this.TextBlock495 = (TextBlock)target;
				break;
			case 500:
				this.TextBlock496 = (TextBlock)target;
				break;
			case 501:
				this.StackPanel497 = (StackPanel)target;
				break;
			case 502:
				this.TextBlock498 = (TextBlock)target;
				break;
			case 503:
				this.TextBlock499 = (TextBlock)target;
				break;
			case 504:
				this.TextBlock500 = (TextBlock)target;
				break;
			case 505:
				this.TextBlock501 = (TextBlock)target;
				break;
			case 506:
				this.TextBlock502 = (TextBlock)target;
				break;
			case 507:
				this.TextBlock503 = (TextBlock)target;
				break;
			case 508:
				this.TextBlock504 = (TextBlock)target;
				break;
			case 509:
				this.TextBlock505 = (TextBlock)target;
				break;
			case 510:
				this.TextBlock506 = (TextBlock)target;
				break;
			case 511:
				this.TextBlock507 = (TextBlock)target;
				break;
			case 512:
				this.StackPanel508 = (StackPanel)target;
				break;
			case 513:
				this.CheckBox509 = (CheckBox)target;
				this.CheckBox509.Checked += OnOptionChecked;
				this.CheckBox509.Unchecked += OnOptionChecked;
				break;
			case 514:
				this.StackPanel510 = (StackPanel)target;
				break;
			case 515:
				this.ComboBox511 = (ComboBox)target;
				this.ComboBox511.SelectionChanged += OnSelectionChanged;
				this.ComboBox511.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 516:
				this.StackPanel512 = (StackPanel)target;
				break;
			case 517:
				this.ComboBox513 = (ComboBox)target;
				this.ComboBox513.SelectionChanged += OnSelectionChanged;
				this.ComboBox513.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 518:
				this.StackPanel514 = (StackPanel)target;
				break;
			case 519:
				this.ComboBox515 = (ComboBox)target;
				this.ComboBox515.SelectionChanged += OnSelectionChanged;
				this.ComboBox515.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 520:
				this.StackPanel516 = (StackPanel)target;
				break;
			case 521:
				this.TextBox517 = (TextBox)target;
				this.TextBox517.TextChanged += OnInputTextChanged;
				break;
			case 522:
				this.StackPanel518 = (StackPanel)target;
				break;
			case 523:
				this.TextBox519 = (TextBox)target;
				this.TextBox519.TextChanged += OnInputTextChanged;
				break;
			case 524:
				this.StackPanel520 = (StackPanel)target;
				break;
			case 525:
				this.Label521 = (Label)target;
				break;
			case 526:
				this.ComboBox522 = (ComboBox)target;
				this.ComboBox522.SelectionChanged += OnSelectionChanged;
				this.ComboBox522.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 527:
				this.StackPanel523 = (StackPanel)target;
				break;
			case 528:
				this.TextBox524 = (TextBox)target;
				this.TextBox524.TextChanged += OnInputTextChanged;
				break;
			case 529:
				this.StackPanel525 = (StackPanel)target;
				break;
			case 530:
				this.TextBox526 = (TextBox)target;
				this.TextBox526.TextChanged += OnInputTextChanged;
				break;
			case 531:
				this.StackPanel527 = (StackPanel)target;
				break;
			case 532:
				this.Label528 = (Label)target;
				break;
			case 533:
				this.StackPanel529 = (StackPanel)target;
				break;
			case 534:
				this.StackPanel530 = (StackPanel)target;
				break;
			case 535:
				this.ComboBox531 = (ComboBox)target;
				this.ComboBox531.SelectionChanged += OnSelectionChanged;
				this.ComboBox531.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 536:
				this.StackPanel532 = (StackPanel)target;
				break;
			case 537:
				this.ComboBox533 = (ComboBox)target;
				this.ComboBox533.SelectionChanged += OnSelectionChanged;
				this.ComboBox533.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 538:
				this.StackPanel534 = (StackPanel)target;
				break;
			case 539:
				this.CheckBox535 = (CheckBox)target;
				this.CheckBox535.Checked += OnOptionChecked;
				this.CheckBox535.Unchecked += OnOptionChecked;
				break;
			case 540:
				this.StackPanel536 = (StackPanel)target;
				break;
			case 541:
				this.ComboBox537 = (ComboBox)target;
				this.ComboBox537.SelectionChanged += OnSelectionChanged;
				this.ComboBox537.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 542:
				this.StackPanel538 = (StackPanel)target;
				break;
			case 543:
				this.CheckBox539 = (CheckBox)target;
				this.CheckBox539.Checked += OnOptionChecked;
				this.CheckBox539.Unchecked += OnOptionChecked;
				break;
			case 544:
				this.WrapPanel540 = (WrapPanel)target;
				break;
			case 545:
				this.Label541 = (Label)target;
				break;
			case 546:
				this.AddButton = (Button)target;
				this.AddButton.Click += (sender, args) =>
				{
					SelectDeviceNodes();
					PARAM.TreeNodeStructure addedNode = AddTreeNode(this.DeviceTree, (TYP)141, 0);
					if (this.displayContext.cfw == this.ToggleButton067)
					{
						FillSelectionList(true, 0);
					}
					else
					{
						FillSelectionList(true, 1);
					}
					for (int i = 0; i < this.ComboBox537.Items.Count; i++)
					{
						ArchiveItem entry = (ArchiveItem)((ComboBoxItem)this.ComboBox537.Items[i]).Tag;
						if (entry.Tag != null && entry.Tag == (object)addedNode.Tag)
						{
							this.ComboBox537.SelectedIndex = i;
						}
					}
					ApplyControlMode();
					this.presenter.ebq(ItemStyles.GetWarningPrefix());
				};
				break;
			case 547:
				this.StackPanel543 = (StackPanel)target;
				break;
			case 548:
				this.StackPanel544 = (StackPanel)target;
				break;
			case 549:
				this.ComboBox545 = (ComboBox)target;
				this.ComboBox545.SelectionChanged += OnSelectionChanged;
				this.ComboBox545.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 550:
				this.StackPanel546 = (StackPanel)target;
				break;
			case 551:
				this.CheckBox547 = (CheckBox)target;
				this.CheckBox547.Checked += OnOptionChecked;
				this.CheckBox547.Unchecked += OnOptionChecked;
				break;
			case 552:
				this.StackPanel548 = (StackPanel)target;
				break;
			case 553:
				this.TextBox549 = (TextBox)target;
				this.TextBox549.TextChanged += OnInputTextChanged;
				break;
			case 554:
				this.StackPanel550 = (StackPanel)target;
				break;
			case 555:
				this.CheckBox551 = (CheckBox)target;
				this.CheckBox551.Checked += OnOptionChecked;
				this.CheckBox551.Unchecked += OnOptionChecked;
				break;
			case 556:
				this.StackPanel552 = (StackPanel)target;
				break;
			case 557:
				this.TextBox553 = (TextBox)target;
				this.TextBox553.TextChanged += OnInputTextChanged;
				break;
			case 558:
				this.StackPanel554 = (StackPanel)target;
				break;
			case 559:
				this.TextBox555 = (TextBox)target;
				this.TextBox555.TextChanged += OnInputTextChanged;
				break;
			case 560:
				this.StackPanel556 = (StackPanel)target;
				break;
			case 561:
				this.CheckBox557 = (CheckBox)target;
				this.CheckBox557.Checked += OnOptionChecked;
				this.CheckBox557.Unchecked += OnOptionChecked;
				break;
			case 562:
				this.StackPanel558 = (StackPanel)target;
				break;
			case 563:
				this.TextBox559 = (TextBox)target;
				this.TextBox559.TextChanged += OnInputTextChanged;
				break;
			case 564:
				this.StackPanel560 = (StackPanel)target;
				break;
			case 565:
				this.TextBox561 = (TextBox)target;
				this.TextBox561.TextChanged += OnInputTextChanged;
				break;
			case 566:
				this.StackPanel562 = (StackPanel)target;
				break;
			case 567:
				this.TextBox563 = (TextBox)target;
				this.TextBox563.TextChanged += OnInputTextChanged;
				break;
			case 568:
				this.StackPanel564 = (StackPanel)target;
				break;
			case 569:
				this.TextBox565 = (TextBox)target;
				this.TextBox565.TextChanged += OnInputTextChanged;
				break;
			case 570:
				this.WrapPanel566 = (WrapPanel)target;
				break;
			case 571:
				this.StackPanel567 = (StackPanel)target;
				break;
			case 572:
				this.Button568 = (Button)target;
				this.Button568.Click += OnAddItemButtonClick;
				break;
			case 573:
				this.StackPanel569 = (StackPanel)target;
				break;
			case 574:
				this.Button570 = (Button)target;
				this.Button570.Click += OnAddItemButtonClick;
				break;
			case 575:
				this.StackPanel571 = (StackPanel)target;
				break;
			case 576:
				this.StackPanel572 = (StackPanel)target;
				break;
			case 577:
				this.StackPanel573 = (StackPanel)target;
				break;
			case 578:
				this.TextBox574 = (TextBox)target;
				this.TextBox574.TextChanged += OnInputTextChanged;
				break;
			case 579:
				this.StackPanel575 = (StackPanel)target;
				break;
			case 580:
				this.TextBox576 = (TextBox)target;
				this.TextBox576.TextChanged += OnInputTextChanged;
				break;
			case 581:
				this.StackPanel577 = (StackPanel)target;
				break;
			case 582:
				this.TextBox578 = (TextBox)target;
				this.TextBox578.TextChanged += OnInputTextChanged;
				break;
			case 583:
				this.StackPanel579 = (StackPanel)target;
				break;
			case 584:
				this.ComboBox580 = (ComboBox)target;
				this.ComboBox580.SelectionChanged += OnSelectionChanged;
				this.ComboBox580.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 585:
				this.Label581 = (Label)target;
				break;
			case 586:
				this.TextBox582 = (TextBox)target;
				this.TextBox582.TextChanged += OnInputTextChanged;
				break;
			case 587:
				this.StackPanel583 = (StackPanel)target;
				break;
			case 588:
				this.CheckBox584 = (CheckBox)target;
				this.CheckBox584.Checked += OnOptionChecked;
				this.CheckBox584.Unchecked += OnOptionChecked;
				break;
			case 589:
				this.TextBox585 = (TextBox)target;
				this.TextBox585.TextChanged += OnInputTextChanged;
				break;
			case 590:
				this.Label586 = (Label)target;
				break;
			case 591:
				this.TextBox587 = (TextBox)target;
				this.TextBox587.TextChanged += OnInputTextChanged;
				break;
			case 592:
				this.StackPanel588 = (StackPanel)target;
				break;
			case 593:
				this.TextBox589 = (TextBox)target;
				this.TextBox589.TextChanged += OnInputTextChanged;
				break;
			case 594:
				this.TextBox590 = (TextBox)target;
				this.TextBox590.TextChanged += OnInputTextChanged;
				break;
			case 595:
				this.StackPanel591 = (StackPanel)target;
				break;
			case 596:
				this.StackPanel592 = (StackPanel)target;
				break;
			case 597:
				this.ComboBox593 = (ComboBox)target;
				this.ComboBox593.SelectionChanged += OnSelectionChanged;
				this.ComboBox593.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 598:
				this.StackPanel594 = (StackPanel)target;
				break;
			case 599:
				this.ComboBox595 = (ComboBox)target;
				this.ComboBox595.SelectionChanged += OnSelectionChanged;
				this.ComboBox595.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 600:
				this.StackPanel596 = (StackPanel)target;
				break;
			case 601:
				this.AuthModeCombo = (ComboBox)target;
				this.AuthModeCombo.SelectionChanged += OnSelectionChanged;
				this.AuthModeCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 602:
				this.StackPanel598 = (StackPanel)target;
				break;
			case 603:
				this.TextBox599 = (TextBox)target;
				this.TextBox599.TextChanged += OnInputTextChanged;
				break;
			case 604:
				this.StackPanel600 = (StackPanel)target;
				break;
			case 605:
				this.CheckBox601 = (CheckBox)target;
				this.CheckBox601.Checked += OnOptionChecked;
				this.CheckBox601.Unchecked += OnOptionChecked;
				break;
			case 606:
				this.StackPanel602 = (StackPanel)target;
				break;
			case 607:
				this.TextBox603 = (TextBox)target;
				this.TextBox603.TextChanged += OnInputTextChanged;
				break;
			case 608:
				this.WrapPanel604 = (WrapPanel)target;
				break;
			case 609:
				this.TextBlock605 = (TextBlock)target;
				break;
			case 610:
				this.StackPanel606 = (StackPanel)target;
				break;
			case 611:
				this.ComboBox607 = (ComboBox)target;
				this.ComboBox607.SelectionChanged += OnSelectionChanged;
				this.ComboBox607.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 612:
				this.StackPanel608 = (StackPanel)target;
				break;
			case 613:
				this.ComboBox609 = (ComboBox)target;
				this.ComboBox609.SelectionChanged += OnSelectionChanged;
				this.ComboBox609.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 614:
				this.StackPanel610 = (StackPanel)target;
				break;
			case 615:
				this.ComboBox611 = (ComboBox)target;
				this.ComboBox611.SelectionChanged += OnSelectionChanged;
				this.ComboBox611.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 616:
				this.ControlPanel = (StackPanel)target;
				break;
			case 617:
				this.Bit0Radio = (RadioButton)target;
				this.Bit0Radio.Checked += OnRadioChecked;
				break;
			case 618:
				this.Bit64Radio = (RadioButton)target;
				this.Bit64Radio.Checked += OnRadioChecked;
				break;
			case 619:
				this.Bit32Radio = (RadioButton)target;
				this.Bit32Radio.Checked += OnRadioChecked;
				break;
			case 620:
				this.StackPanel616 = (StackPanel)target;
				break;
			case 621:
				this.ComboBox617 = (ComboBox)target;
				this.ComboBox617.SelectionChanged += OnSelectionChanged;
				this.ComboBox617.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 622:
				this.StackPanel618 = (StackPanel)target;
				break;
			case 623:
				this.ComboBox619 = (ComboBox)target;
				this.ComboBox619.SelectionChanged += OnValueComboSelectionChanged;
				this.ComboBox619.DropDownClosed += OnValueComboDropDownClosed;
				this.ComboBox619.DropDownOpened += OnValueComboDropDownOpened;
				this.ComboBox619.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 624:
				this.ComboBox620 = (ComboBox)target;
				this.ComboBox620.SelectionChanged += OnValueComboSelectionChanged;
				this.ComboBox620.DropDownClosed += OnValueComboDropDownClosed;
				this.ComboBox620.DropDownOpened += OnValueComboDropDownOpened;
				this.ComboBox620.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 625:
				this.TextBlock621 = (TextBlock)target;
				break;
			case 626:
				this.StackPanel622 = (StackPanel)target;
				break;
			case 627:
				this.TextBlock623 = (TextBlock)target;
				break;
			case 628:
				this.StackPanel624 = (StackPanel)target;
				break;
			case 629:
				this.ComboBox625 = (ComboBox)target;
				this.ComboBox625.SelectionChanged += OnValueComboSelectionChanged;
				this.ComboBox625.DropDownClosed += OnValueComboDropDownClosed;
				this.ComboBox625.DropDownOpened += OnValueComboDropDownOpened;
				this.ComboBox625.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 630:
				this.StackPanel626 = (StackPanel)target;
				break;
			case 631:
				this.ComboBox627 = (ComboBox)target;
				this.ComboBox627.SelectionChanged += OnValueComboSelectionChanged;
				this.ComboBox627.DropDownClosed += OnValueComboDropDownClosed;
				this.ComboBox627.DropDownOpened += OnValueComboDropDownOpened;
				this.ComboBox627.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 632:
				this.StackPanel628 = (StackPanel)target;
				break;
			case 633:
				this.ActionOnChangeCheck = (CheckBox)target;
				this.ActionOnChangeCheck.Checked += OnOptionChecked;
				this.ActionOnChangeCheck.Unchecked += OnOptionChecked;
				break;
			case 634:
				this.StackPanel630 = (StackPanel)target;
				break;
			case 635:
				this.RadioButton631 = (RadioButton)target;
				this.RadioButton631.Checked += OnAlarmModeChecked;
				break;
			case 636:
				this.AlarmRadio = (RadioButton)target;
				this.AlarmRadio.Checked += OnAlarmModeChecked;
				break;
			case 637:
				this.RadioButton633 = (RadioButton)target;
				this.RadioButton633.Checked += OnAlarmModeChecked;
				break;
			case 638:
				this.FaultBitsList = (ListView)target;
				this.FaultBitsList.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 639:
				this.ListView635 = (ListView)target;
				this.ListView635.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
				break;
			case 640:
				this.StackPanel636 = (StackPanel)target;
				break;
			case 641:
				this.Label637 = (Label)target;
				break;
			case 642:
				this.TextBox638 = (TextBox)target;
				this.TextBox638.TextChanged += OnInputTextChanged;
				break;
			case 643:
				this.Label639 = (Label)target;
				break;
			case 644:
				this.TextBox640 = (TextBox)target;
				this.TextBox640.TextChanged += OnInputTextChanged;
				break;
			case 645:
				this.Label641 = (Label)target;
				break;
			case 646:
				this.TextBox642 = (TextBox)target;
				this.TextBox642.TextChanged += OnInputTextChanged;
				break;
			case 647:
				this.Label643 = (Label)target;
				break;
			case 648:
				this.TextBox644 = (TextBox)target;
				this.TextBox644.TextChanged += OnInputTextChanged;
				break;
			case 649:
				this.Label645 = (Label)target;
				break;
			case 650:
				this.TextBox646 = (TextBox)target;
				this.TextBox646.TextChanged += OnInputTextChanged;
				break;
			case 651:
				this.StackPanel647 = (StackPanel)target;
				break;
			case 652:
				this.ComboBox648 = (ComboBox)target;
				this.ComboBox648.SelectionChanged += OnSelectionChanged;
				this.ComboBox648.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 653:
				this.StackPanel649 = (StackPanel)target;
				break;
			case 654:
				this.CheckBox650 = (CheckBox)target;
				this.CheckBox650.Checked += OnOptionChecked;
				this.CheckBox650.Unchecked += OnOptionChecked;
				break;
			case 655:
				this.Label651 = (Label)target;
				break;
			case 656:
				this.StackPanel652 = (StackPanel)target;
				break;
			case 657:
				this.CheckBox653 = (CheckBox)target;
				this.CheckBox653.Checked += OnOptionChecked;
				this.CheckBox653.Unchecked += OnOptionChecked;
				break;
			case 658:
				this.CheckBox654 = (CheckBox)target;
				this.CheckBox654.Checked += OnOptionChecked;
				this.CheckBox654.Unchecked += OnOptionChecked;
				break;
			case 659:
				this.CheckBox655 = (CheckBox)target;
				this.CheckBox655.Checked += OnOptionChecked;
				this.CheckBox655.Unchecked += OnOptionChecked;
				break;
			case 660:
				this.CheckBox656 = (CheckBox)target;
				this.CheckBox656.Checked += OnOptionChecked;
				this.CheckBox656.Unchecked += OnOptionChecked;
				break;
			case 661:
				this.CheckBox657 = (CheckBox)target;
				this.CheckBox657.Checked += OnOptionChecked;
				this.CheckBox657.Unchecked += OnOptionChecked;
				break;
			case 662:
				this.CheckBox658 = (CheckBox)target;
				this.CheckBox658.Checked += OnOptionChecked;
				this.CheckBox658.Unchecked += OnOptionChecked;
				break;
			case 663:
				this.Button659 = (Button)target;
				this.Button659.Click += OnActionButtonClick;
				break;
			case 664:
				this.StackPanel660 = (StackPanel)target;
				break;
			case 665:
				this.ComboBox661 = (ComboBox)target;
				this.ComboBox661.SelectionChanged += OnSelectionChanged;
				this.ComboBox661.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 666:
				this.StackPanel662 = (StackPanel)target;
				break;
			case 667:
				this.Ip1Box = (TextBox)target;
				this.Ip1Box.TextChanged += OnInputTextChanged;
				break;
			case 668:
				this.StackPanel664 = (StackPanel)target;
				break;
			case 669:
				this.Ip2Box = (TextBox)target;
				this.Ip2Box.TextChanged += OnInputTextChanged;
				break;
			case 670:
				this.StackPanel666 = (StackPanel)target;
				break;
			case 671:
				this.PhoneBox = (TextBox)target;
				this.PhoneBox.TextChanged += OnInputTextChanged;
				break;
			case 672:
				this.StackPanel668 = (StackPanel)target;
				break;
			case 673:
				this.AnalogStatPanel = (StackPanel)target;
				break;
			case 674:
				this.StatTypeLabel = (TextBlock)target;
				break;
			case 675:
				this.RadioButton671 = (RadioButton)target;
				this.RadioButton671.Checked += OnStatisticsModeChecked;
				break;
			case 676:
				this.RadioButton672 = (RadioButton)target;
				this.RadioButton672.Checked += OnStatisticsModeChecked;
				break;
			case 677:
				this.CounterStatPanel = (StackPanel)target;
				break;
			case 678:
				this.EdgeRisingRadio = (RadioButton)target;
				this.EdgeRisingRadio.Checked += OnStatisticsModeChecked;
				break;
			case 679:
				this.EdgeFallingRadio = (RadioButton)target;
				this.EdgeFallingRadio.Checked += OnStatisticsModeChecked;
				break;
			case 680:
				this.EdgeNoneRadio = (RadioButton)target;
				this.EdgeNoneRadio.Checked += OnStatisticsModeChecked;
				break;
			case 681:
				this.StackPanel677 = (StackPanel)target;
				break;
			case 682:
				this.ComboBox678 = (ComboBox)target;
				this.ComboBox678.SelectionChanged += OnSelectionChanged;
				this.ComboBox678.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 683:
				this.BaudRateCombo = (ComboBox)target;
				this.BaudRateCombo.SelectionChanged += OnSelectionChanged;
				this.BaudRateCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 684:
				this.ChannelCountCombo = (ComboBox)target;
				this.ChannelCountCombo.SelectionChanged += OnSelectionChanged;
				this.ChannelCountCombo.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 685:
				this.ComboBox681 = (ComboBox)target;
				this.ComboBox681.SelectionChanged += OnSelectionChanged;
				this.ComboBox681.PreviewKeyDown += OnComboPreviewKeyDown;
				break;
			case 686:
				this.Label682 = (Label)target;
				break;
			case 687:
				this.TextBox683 = (TextBox)target;
				this.TextBox683.TextChanged += OnInputTextChanged;
				break;
			case 688:
				this.ValueWrapPanel = (WrapPanel)target;
				break;
			case 689:
				this.StackPanel685 = (StackPanel)target;
				break;
			case 690:
				this.Button686 = (Button)target;
				this.Button686.Click += OnActionButtonClick;
				break;
			case 691:
				this.StackPanel687 = (StackPanel)target;
				break;
			case 692:
				this.Button688 = (Button)target;
				this.Button688.Click += OnActionButtonClick;
				break;
			case 693:
				this.ExtraPanel3 = (StackPanel)target;
				break;
			case 694:
				this.Button690 = (Button)target;
				this.Button690.Click += OnExtraButtonClick;
				break;
			case 695:
				this.StackPanel691 = (StackPanel)target;
				break;
			case 696:
				this.Button692 = (Button)target;
				break;
			case 697:
				this.StackPanel693 = (StackPanel)target;
				break;
			case 698:
				this.Button694 = (Button)target;
				this.Button694.Click += OnSecondaryButtonClick;
				break;
			case 699:
				this.StackPanel695 = (StackPanel)target;
				break;
			case 700:
				this.Button696 = (Button)target;
				this.Button696.Click += OnActionButtonClick;
				break;
			case 701:
				this.StackPanel697 = (StackPanel)target;
				break;
			case 702:
				this.Button698 = (Button)target;
				this.Button698.Click += OnDefaultButtonClick;
				break;
			case 703:
				this.StackPanel699 = (StackPanel)target;
				break;
			case 704:
				this.Button700 = (Button)target;
				this.Button700.Click += OnActionButtonClick;
				break;
			case 705:
				this.StackPanel701 = (StackPanel)target;
				break;
			case 706:
				this.Button702 = (Button)target;
				this.Button702.Click += OnActionButtonClick;
				break;
			case 707:
				this.StackPanel703 = (StackPanel)target;
				break;
			case 708:
				this.Button704 = (Button)target;
				this.Button704.Click += OnActionButtonClick;
				break;
			case 709:
				this.StackPanel705 = (StackPanel)target;
				break;
			case 710:
				this.Button706 = (Button)target;
				this.Button706.Click += OnActionButtonClick;
				break;
			case 711:
				this.Button707 = (Button)target;
				this.Button707.Click += OnActionButtonClick;
				break;
			case 712:
				this.StackPanel708 = (StackPanel)target;
				break;
			case 713:
				this.Button709 = (Button)target;
				this.Button709.Click += (sender, args) =>
				{
					int matchCount = 0;
					for (int i = 0; i < this.DeviceTree.GetNodeCount(true); i++)
					{
						PARAM.OBJEKTDATA tag = this.DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
						bool matches = tag != null
							&& tag.Typ == (TYP)53
							&& NodeSelection.gi(tag)
							&& (tag.OwnerTreeNodeStructure.Parent.Tag.Typ == (TYP)140
								|| tag.OwnerTreeNodeStructure.Parent.Tag.Typ == (TYP)99
								|| this.presenter.eeh((PARAM.ZARIZENIDATA)tag.Parent));
						if (matches)
						{
							matchCount++;
						}
					}
					if (matchCount < 2)
					{
						this.presenter.ebq(ItemStyles.gzj());
					}
					else
					{
						ConfirmDialog dialog = new ConfirmDialog(this.presenter);
						if (dialog.ShowDialog() == true)
						{
							CommitTreeChanges();
							ShowNodeData(this.DeviceTree.SelectedNode.Tag);
						}
					}
				};
				break;
			case 714:
				this.StackPanel710 = (StackPanel)target;
				break;
			case 715:
				this.Button711 = (Button)target;
				this.Button711.Click += OnActionButtonClick;
				break;
			case 716:
				this.Button712 = (Button)target;
				this.Button712.Click += OnActionButtonClick;
				break;
			case 717:
				this.StackPanel713 = (StackPanel)target;
				break;
			case 718:
				this.Button714 = (Button)target;
				this.Button714.Click += OnActionButtonClick;
				break;
			case 719:
				this.Button715 = (Button)target;
				this.Button715.Click += OnActionButtonClick;
				break;
			case 720:
				this.StackPanel716 = (StackPanel)target;
				break;
			case 721:
				this.Button717 = (Button)target;
				this.Button717.Click += (sender, args) =>
				{
					AnalogValueDialog dialog = new AnalogValueDialog(this.presenter, (PARAM.ANALOGDATA)this.EditedObject);
					if (dialog.ShowDialog() == true)
					{
						PARAM.ANALOGDATA analog = (PARAM.ANALOGDATA)this.EditedObject;
						PARAM.PrepisDoOdvozeneVeliciny(this.DeviceTree, analog.OwnerTreeNodeStructure, false);
						if (analog.Typ == (TYP)30 || analog.Typ == (TYP)56)
						{
							RefreshAnalogInputs();
						}
						else
						{
							RefreshDerivedValues();
						}
						ShowAnalogData((PARAM.ANALOGDATA)this.EditedObject);
					}
				};
				break;
			case 722:
				this.StackPanel718 = (StackPanel)target;
				break;
			case 723:
				this.Button719 = (Button)target;
				this.Button719.Click += OnActionButtonClick;
				break;
			case 724:
				this.ContentControl720 = (ContentControl)target;
				break;
			case 725:
				this.ScrollViewer721 = (ScrollViewer)target;
				break;
			case 726:
				this.Button722 = (Button)target;
				this.Button722.Click += OnDialogButtonClick;
				break;
			case 727:
				this.Button723 = (Button)target;
				this.Button723.Click += OnActionButtonClick;
				break;
			case 728:
				this.Button724 = (Button)target;
				this.Button724.Click += OnDialogButtonClick;
				break;
			case 729:
				this.Button725 = (Button)target;
				this.Button725.Click += OnAuxButtonClick;
				break;
			case 730:
				this.Button726 = (Button)target;
				this.Button726.Click += (sender, args) => RunAuxAction();
				break;
			case 731:
				this.Button727 = (Button)target;
				this.Button727.Click += OnFooterButtonClick;
				break;
			case 732:
				this.ListView728 = (ListView)target;
				break;
			case 90:
			default:
				this.isBusyFlag729 = true;
				break;
			}
		}
	}
}
