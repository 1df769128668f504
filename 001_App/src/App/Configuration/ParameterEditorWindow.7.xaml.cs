using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.ParentWindow = (ParameterEditorWindow)target;
                    this.ParentWindow.KeyDown += this.OnPreviewKeyDownIgnored;
                    this.ParentWindow.Activated += this.OnParentWindowActivated;
                    break;
                case 2: ((CommandBinding)target).Executed += this.HandleNoOpCommand; break;
                case 3: ((CommandBinding)target).Executed += this.CloseCommandExecuted; break;
                case 4: this.ToolbarPanel = (StackPanel)target; break;
                case 5: this.ComponentToggleOne = this.WireToggle(target, this.OnTabChecked); break;
                case 6: this.ComponentToggleTwo = this.WireToggle(target, this.OnTabChecked); break;
                case 7: this.ComponentToggleThree = this.WireToggle(target, this.OnTabChecked); break;
                case 8: this.ChannelTab = this.WireToggle(target, this.OnTabChecked); break;
                case 9: this.ArchiveTab = this.WireToggle(target, this.OnTabChecked); break;
                case 10: this.AlarmTab = this.WireToggle(target, this.OnTabChecked); break;
                case 11: this.ComponentToggleSeven = this.WireToggle(target, this.OnTabChecked); break;
                case 12: this.ComponentToggleEight = this.WireToggle(target, this.OnTabChecked); break;
                case 13: this.ComponentToggleNine = this.WireToggle(target, this.OnTabChecked); break;
                case 14: this.ComponentToggleTen = this.WireToggle(target, this.OnTabChecked); break;
                case 15: this.Panel34 = (StackPanel)target; break;
                case 16: this.LayoutGrid35 = (Grid)target; break;
                case 17: this.LayoutBorder36 = this.WireBorder(target); break;
                case 18: this.LayoutGrid37 = (Grid)target; break;
                case 19: this.FixBorder = this.WireBorder(target); break;
                case 20: this.LayoutGrid39 = (Grid)target; break;
                case 21: this.LayoutBorder40 = this.WireBorder(target); break;
                case 22: this.ErrorGrid = (Grid)target; break;
                case 23: this.LayoutBorder42 = this.WireBorder(target); break;
                case 24: this.LayoutGrid43 = (Grid)target; break;
                case 25: this.LayoutBorder44 = this.WireBorder(target); break;
                case 26: this.ActionGrid = (Grid)target; break;
                case 27: this.LayoutBorder46 = this.WireBorder(target); break;
                case 28: this.HelpGrid = (Grid)target; break;
                case 29: this.HelpBorder = this.WireBorder(target); break;
                case 30: this.LayoutGrid49 = (Grid)target; break;
                case 31: this.MainGrid50 = (Grid)target; break;
                case 32: this.ContentScroller51 = (ScrollViewer)target; break;
                case 33: this.LayoutGrid52 = (Grid)target; break;
                case 34: this.SectionExpander53 = this.WireExpander(target); break;
                case 35: this.ActionButton54 = this.WireButton(target, this.OnSetupItemClick); break;
                case 36: this.ActionButton55 = this.WireButton(target, this.OnSetupItemClick); break;
                case 37: this.ActionButton56 = this.WireButton(target, this.OnSetupItemClick); break;
                case 38: this.SectionExpander57 = this.WireExpander(target); break;
                case 39: this.ActionButton58 = this.WireButton(target, this.OnSetupItemClick); break;
                case 40: this.ActionButton = this.WireButton(target, this.OnSetupItemClick); break;
                case 41: this.InfoText60 = (TextBlock)target; break;
                case 42: this.ActionButton61 = this.WireButton(target, this.OnSetupItemClick); break;
                case 43: this.AdvancedExpander = this.WireExpander(target); break;
                case 44: this.ActionButton63 = this.WireButton(target, this.OnSetupItemClick); break;
                case 45: this.ActionButton64 = this.WireButton(target, this.OnSetupItemClick); break;
                case 46: this.SectionExpander65 = this.WireExpander(target); break;
                case 47: this.ActionButton66 = this.WireButton(target, this.OnSetupItemClick); break;
                case 48: this.DevicePanel = (Grid)target; break;
                case 49: this.FilterToggle68 = (ToggleButton)target; break;
                case 50: this.Panel69 = (StackPanel)target; break;
                case 51: this.DeviceList = this.WireList(target, this.OnAnalogListSelectionChanged); break;
                case 52: this.DeviceEmptyText = (TextBlock)target; break;
                case 53: this.Panel72 = (StackPanel)target; break;
                case 54: this.ActionButton73 = this.WireButton(target, this.ListButton_Click); break;
                case 55: this.ActionButton74 = this.WireButton(target, this.ListButton_Click); break;
                case 56: this.ActionButton75 = this.WireButton(target, this.ListButton_Click); break;
                case 57: this.ActionButton76 = this.WireButton(target, this.ListButton_Click); break;
                case 58: this.ActionButton77 = this.WireButton(target, this.ListButton_Click); break;
                case 59: this.ActionButton78 = this.WireButton(target, this.ListButton_Click); break;
                case 60: this.ChannelPanel = (Grid)target; break;
                case 61: this.Panel80 = (StackPanel)target; break;
                case 62: this.ChannelTabOne = this.WireToggle(target, this.OnSubMenuClick); break;
                case 63: this.ChannelTabTwo = this.WireToggle(target, this.OnSubMenuClick); break;
                case 64: this.ChannelTabThree = this.WireToggle(target, this.OnSubMenuClick); break;
                case 65: this.ChannelTabFour = this.WireToggle(target, this.OnSubMenuClick); break;
                case 66: this.ChannelTabFive = this.WireToggle(target, this.OnSubMenuClick); break;
                case 67: this.ChannelTabSix = this.WireToggle(target, this.OnSubMenuClick); break;
                case 68: this.ContentScroller87 = (ScrollViewer)target; break;
                case 69: this.ChannelList = this.WireList(target, this.OnObjectListSelectionChanged); break;
                case 70: this.InfoText89 = (TextBlock)target; break;
                case 71: this.Panel90 = (StackPanel)target; break;
                case 72: this.ActionButton91 = this.WireButton(target, this.ListButton_Click); break;
                case 73: this.ActionButton92 = this.WireButton(target, this.ListButton_Click); break;
                case 74: this.ActionButton93 = this.WireButton(target, this.ListButton_Click); break;
                case 75: this.ActionButton94 = this.WireButton(target, this.ListButton_Click); break;
                case 76: this.ActionButton95 = this.WireButton(target, this.ListButton_Click); break;
                case 77: this.ActionButton96 = this.WireButton(target, this.ListButton_Click); break;
                case 78: this.FieldLabel97 = (Label)target; break;
                case 79: this.ItemList98 = this.WireList(target, this.OnAvailableItemSelected); break;
                case 80: this.ListColumn99 = (GridViewColumn)target; break;
                case 81: this.EmptyLabel = (Label)target; break;
                case 82: this.ArchivePanel = (Grid)target; break;
                case 83: this.FilterToggle102 = this.WireToggle(target, this.OnCommPortClick); break;
                case 84: this.FilterToggle103 = this.WireToggle(target, this.OnCommPortClick); break;
                case 85: this.FilterToggle104 = this.WireToggle(target, this.OnCommPortClick); break;
                case 86: this.FilterToggle105 = this.WireToggle(target, this.OnCommPortClick); break;
                case 87: this.ActionButton106 = this.WireButton(target, this.OnLoadClick); break;
                case 88: this.InfoText107 = (TextBlock)target; break;
                case 89: this.AlarmPanel = (Grid)target; break;
                case 90: this.LayoutGrid109 = (Grid)target; break;
                case 91: this.ContentScroller110 = (ScrollViewer)target; break;
                case 92: this.FilterToggle111 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 93: this.InfoText112 = (TextBlock)target; break;
                case 94: this.FilterToggle113 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 95: this.FilterToggle114 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 96: this.FilterToggle115 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 97: this.FilterToggle116 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 98: this.FilterToggle117 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 99: this.FilterToggle118 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 100: this.FilterToggle119 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 101: this.FilterToggle120 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 102: this.FilterToggle121 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 103: this.FilterToggle122 = this.WireToggle(target, this.OnDataSourceSelected); break;
                case 104: this.ItemList123 = this.WireList(target, null); break;
                case 106: this.SectionGroup124 = (GroupBox)target; break;
                case 107: this.Panel125 = (StackPanel)target; break;
                case 108: this.FieldLabel126 = (Label)target; break;
                case 109: this.Panel127 = (StackPanel)target; break;
                case 110: this.OptionCheck128 = this.WireCheckBox(target); break;
                case 111: this.LayoutGrid129 = (Grid)target; break;
                case 112: this.FieldLabel130 = (Label)target; break;
                case 113: this.OptionCheck131 = this.WireCheckBox(target); break;
                case 114: this.LayoutGrid132 = (Grid)target; break;
                case 115: this.DisplayOrderGrid = (DataGrid)target; break;
                case 116: this.ActionButton134 = this.WireButton(target, this.OnShowHideClick); break;
                case 117: this.ActionButton135 = this.WireButton(target, this.OnShowHideClick); break;
                case 118: this.LayoutGrid136 = (Grid)target; break;
                case 119: this.FilterToggle137 = this.WireToggle(target, this.OnAltSourceChecked); break;
                case 120: this.FilterToggle138 = this.WireToggle(target, this.OnAltSourceChecked); break;
                case 121: this.ItemList139 = this.WireList(target, this.OnObjectListSelectionChanged); break;
                case 122: this.InfoText140 = (TextBlock)target; break;
                case 123: this.LayoutGrid141 = (Grid)target; break;
                case 124: this.FilterToggle142 = (ToggleButton)target; break;
                case 125: this.ItemsPanel = (Grid)target; break;
                case 126: this.FilterToggle144 = (ToggleButton)target; break;
                case 127: this.ItemList = this.WireList(target, this.OnSetpointListSelectionChanged); break;
                case 128: this.InfoText146 = (TextBlock)target; break;
                case 129: this.ItemToolbar = (StackPanel)target; break;
                case 130: this.ActionButton148 = this.WireButton(target, this.ListButton_Click); break;
                case 131: this.ActionButton149 = this.WireButton(target, this.ListButton_Click); break;
                case 132: this.ActionButton150 = this.WireButton(target, this.ListButton_Click); break;
                case 133: this.ActionButton151 = this.WireButton(target, this.ListButton_Click); break;
                case 134: this.ActionButton152 = this.WireButton(target, this.ListButton_Click); break;
                case 135: this.ActionButton153 = this.WireButton(target, this.ListButton_Click); break;
                case 136: this.FilterPanel = (Grid)target; break;
                case 137: this.FilterOptionOne = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 138: this.ComponentToggleEleven = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 139: this.FilterOptionThree = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 140: this.InfoText158 = (TextBlock)target; break;
                case 141: this.FilterOptionFour = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 142: this.InfoText160 = (TextBlock)target; break;
                case 143: this.FilterOptionFive = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 144: this.InfoText162 = (TextBlock)target; break;
                case 145: this.FilterOptionSix = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 146: this.InfoText164 = (TextBlock)target; break;
                case 147: this.FilterOptionSeven = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 148: this.InfoText166 = (TextBlock)target; break;
                case 149: this.FilterOptionEight = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 150: this.FilterHintBadge = this.WireToggle(target, this.OnObjectTypeChecked); break;
                case 151: this.ItemList169 = this.WireList(target, this.OnQuantityItemSelected); break;
                case 152: this.ConfigPanel = (Grid)target; break;
                case 153:
                    this.ObjectTree = (TreeView)target;
                    this.ObjectTree.SelectedItemChanged += this.OnTreeSelectionChanged;
                    this.ObjectTree.MouseRightButtonDown += this.OnObjectTreeRightButtonDown;
                    this.ObjectTree.MouseDown += this.OnTreeMouseButton;
                    this.ObjectTree.PreviewKeyDown += this.OnTreeKeyDown;
                    break;
                case 154:
                    this.DetailList = this.WireList(target, this.OnListSelectionChanged);
                    this.DetailList.PreviewKeyDown += this.OnTreeKeyDown;
                    break;
                case 155: this.ListColumn173 = (GridViewColumn)target; break;
                case 156: this.Panel174 = (StackPanel)target; break;
                case 157: this.ModeRadio175 = this.WireRadio(target, this.OnDisplayModeChanged); break;
                case 158: this.ModeRadio176 = this.WireRadio(target, this.OnDisplayModeChanged); break;
                case 159: this.ModeRadio177 = this.WireRadio(target, this.OnDisplayModeChanged); break;
                case 160: this.BottomPanel = (StackPanel)target; break;
                case 161: this.StatusIcon179 = (Image)target; break;
                case 162:
                    this.ValueBox180 = (TextBox)target;
                    this.ValueBox180.TextChanged += this.OnFilterTextChanged;
                    this.ValueBox180.PreviewKeyDown += this.OnChannelListKeyDown;
                    break;
                case 163: this.ScrollArea = (ScrollViewer)target; break;
                case 164: this.Panel182 = (StackPanel)target; break;
                case 165: this.ModeRadio183 = this.WireRadio(target, this.OnRefreshClick); break;
                case 166: this.ModeRadio184 = this.WireRadio(target, this.OnRefreshClick); break;
                case 167: this.FieldLabel185 = (Label)target; break;
                case 168: this.DetailGroup = (GroupBox)target; break;
                case 169: this.Panel187 = (StackPanel)target; break;
                case 170: this.Panel188 = (StackPanel)target; break;
                case 171: this.ExpandAllToggle = this.WireToggle(target, this.OnModeChecked); break;
                case 172: this.FilterToggle190 = this.WireToggle(target, this.OnModeChecked); break;
                case 173: this.ExpandToggle = this.WireToggle(target, this.OnModeChecked); break;
                case 174: this.FilterToggle192 = this.WireToggle(target, this.OnModeChecked); break;
                case 175: this.FilterToggle193 = this.WireToggle(target, this.OnModeChecked); break;
                case 176: this.Panel194 = (StackPanel)target; break;
                case 177: this.FieldLabel195 = (Label)target; break;
                case 178: this.ChannelCombo = this.WireCombo(target, true); break;
                case 179: this.Panel197 = (StackPanel)target; break;
                case 180: this.FieldLabel198 = (Label)target; break;
                case 181: this.CodeBox = this.WireTextBox(target); break;
                case 182: this.Panel200 = (StackPanel)target; break;
                case 183: this.FirstValueBox = this.WireTextBox(target); break;
                case 184: this.ActionButton202 = this.WireButton(target, this.OnClearButtonClick); break;
                case 185: this.Panel203 = (StackPanel)target; break;
                case 186: this.DesignationBox = this.WireTextBox(target); break;
                case 187: this.ActionButton205 = this.WireButton(target, this.OnClearButtonClick); break;
                case 188: this.Panel206 = (StackPanel)target; break;
                case 189: this.FieldLabel207 = (Label)target; break;
                case 190: this.ChoiceBox208 = this.WireCombo(target); break;
                case 191: this.Panel209 = (StackPanel)target; break;
                case 192: this.FieldLabel210 = (Label)target; break;
                case 193: this.ChoiceBox211 = this.WireCombo(target); break;
                case 194: this.Panel212 = (StackPanel)target; break;
                case 195: this.FieldLabel213 = (Label)target; break;
                case 196: this.InputCombo = this.WireCombo(target, true); break;
                case 197: this.InfoImage = (Image)target; break;
                case 198: this.Panel216 = (StackPanel)target; break;
                case 199: this.FieldLabel217 = (Label)target; break;
                case 200: this.StateText = this.WireTextBox(target); break;
                case 201: this.EditHintImage = (Image)target; break;
                case 202: this.Panel220 = (StackPanel)target; break;
                case 203: this.UnitsBox = this.WireTextBox(target); break;
                case 204: this.InfoText222 = (TextBlock)target; break;
                case 205: this.Panel223 = (StackPanel)target; break;
                case 206: this.ChoiceBox224 = this.WireCombo(target); break;
                case 207: this.ImpulsePanel = (StackPanel)target; break;
                case 208: this.BaseDigitBox = this.WireTextBox(target); break;
                case 209: this.BaseDigitCombo = this.WireCombo(target); break;
                case 210: this.BaseDigitLabel = (Label)target; break;
                case 211: this.InverseDigitBox = this.WireTextBox(target); break;
                case 212: this.ChoiceBox230 = this.WireCombo(target); break;
                case 213: this.FieldLabel231 = (Label)target; break;
                case 214: this.Panel232 = (StackPanel)target; break;
                case 215: this.UnitInput = this.WireTextBox(target); break;
                case 216: this.DigitsPanel = (StackPanel)target; break;
                case 217: this.ChoiceBox235 = this.WireCombo(target); break;
                case 218: this.FilterPanel2 = (StackPanel)target; break;
                case 219: this.ChoiceBox237 = this.WireCombo(target); break;
                case 220: this.IntegerPanel = (StackPanel)target; break;
                case 221: this.MeterSerialBox = this.WireTextBox(target); break;
                case 222: this.Panel240 = (StackPanel)target; break;
                case 223: this.ChoiceBox241 = this.WireCombo(target); break;
                case 224: this.Panel242 = (StackPanel)target; break;
                case 225: this.ChoiceBox243 = this.WireCombo(target); break;
                case 226: this.Panel244 = (StackPanel)target; break;
                case 227: this.MaxFlowTextBox = this.WireTextBox(target); break;
                case 228: this.FieldLabel246 = (Label)target; break;
                case 229: this.MinFlowPanel = (StackPanel)target; break;
                case 230: this.MinFlowTextBox = this.WireTextBox(target); break;
                case 231: this.FieldLabel249 = (Label)target; break;
                case 232: this.Panel250 = (StackPanel)target; break;
                case 233: this.CodeBox5B = this.WireTextBox(target); break;
                case 234: this.FieldLabel252 = (Label)target; break;
                case 235: this.HelpImage = (Image)target; break;
                case 236: this.ConstantPanel = (StackPanel)target; break;
                case 237: this.EnableCheckBox = this.WireCheckBox(target); break;
                case 238: this.FieldLabel256 = (Label)target; break;
                case 239: this.DirectionPanel = (StackPanel)target; break;
                case 240: this.EncoderCheckBox = this.WireCheckBox(target); break;
                case 241: this.FieldLabel259 = (Label)target; break;
                case 242: this.Panel260 = (StackPanel)target; break;
                case 243: this.OptionCheck261 = this.WireCheckBox(target); break;
                case 244: this.DensityPanel = (StackPanel)target; break;
                case 245: this.DensityLabel = (Label)target; break;
                case 246: this.AbsoluteDensityCheck = this.WireCheckBox(target); break;
                case 247: this.ModePanel = (StackPanel)target; break;
                case 248: this.ChoiceBox266 = this.WireCombo(target); break;
                case 249: this.Panel267 = (StackPanel)target; break;
                case 250: this.ValueBox268 = (TextBox)target; break;
                case 251: this.Panel269 = (StackPanel)target; break;
                case 252: this.ChoiceBox270 = this.WireCombo(target); break;
                case 253: this.Panel271 = (StackPanel)target; break;
                case 254: this.ChoiceBox272 = this.WireCombo(target); break;
                case 255: this.Panel273 = (StackPanel)target; break;
                case 256: this.FieldLabel274 = (Label)target; break;
                case 257: this.ReferencePressureBox = this.WireTextBox(target); break;
                case 258: this.FieldLabel276 = (Label)target; break;
                case 259: this.Panel277 = (StackPanel)target; break;
                case 260: this.FieldLabel278 = (Label)target; break;
                case 261: this.ReferenceTempBox = this.WireTextBox(target); break;
                case 262: this.FieldLabel280 = (Label)target; break;
                case 263: this.Panel281 = (StackPanel)target; break;
                case 264: this.FieldLabel282 = (Label)target; break;
                case 265: this.MinTempBox = this.WireTextBox(target); break;
                case 266: this.CompositionPanel = (StackPanel)target; break;
                case 267: this.ActionButton285 = this.WireButton(target, this.OnApplyGasPreset); break;
                case 268: this.ActionButton286 = this.WireButton(target, this.OnApplyGasPreset); break;
                case 269: this.CompositionText = (TextBlock)target; break;
                case 270: this.HeatPanel = (StackPanel)target; break;
                case 271: this.FieldLabel289 = (Label)target; break;
                case 272: this.MethaneBox = this.WireTextBox(target); break;
                case 273: this.CalorificPanel = (StackPanel)target; break;
                case 274: this.FieldLabel292 = (Label)target; break;
                case 275: this.NitrogenBox = this.WireTextBox(target); break;
                case 276: this.ConditionPanel = (StackPanel)target; break;
                case 277: this.FieldLabel295 = (Label)target; break;
                case 278: this.CarbonDioxideBox = this.WireTextBox(target); break;
                case 279: this.HumidityPanel = (StackPanel)target; break;
                case 280: this.FieldLabel298 = (Label)target; break;
                case 281: this.EthaneBox = this.WireTextBox(target); break;
                case 282: this.MoisturePanel = (StackPanel)target; break;
                case 283: this.FieldLabel301 = (Label)target; break;
                case 284: this.PropaneBox = this.WireTextBox(target); break;
                case 285: this.AshPanel = (StackPanel)target; break;
                case 286: this.FieldLabel304 = (Label)target; break;
                case 287: this.ValueBox15L = this.WireTextBox(target); break;
                case 288: this.Panel306 = (StackPanel)target; break;
                case 289: this.FieldLabel307 = (Label)target; break;
                case 290: this.HydrogenSulfideBox = this.WireTextBox(target); break;
                case 291: this.CarbonPanel = (StackPanel)target; break;
                case 292: this.FieldLabel310 = (Label)target; break;
                case 293: this.HydrogenBox = this.WireTextBox(target); break;
                case 294: this.HydrogenPanel = (StackPanel)target; break;
                case 295: this.FieldLabel313 = (Label)target; break;
                case 296: this.CarbonMonoxideBox = this.WireTextBox(target); break;
                case 297: this.OxygenPanel = (StackPanel)target; break;
                case 298: this.FieldLabel316 = (Label)target; break;
                case 299: this.OxygenBox = this.WireTextBox(target); break;
                case 300: this.NitrogenPanel = (StackPanel)target; break;
                case 301: this.FieldLabel319 = (Label)target; break;
                case 302: this.IsobutaneBox = this.WireTextBox(target); break;
                case 303: this.ChlorinePanel = (StackPanel)target; break;
                case 304: this.FieldLabel322 = (Label)target; break;
                case 305: this.ButaneBox = this.WireTextBox(target); break;
                case 306: this.FluorinePanel = (StackPanel)target; break;
                case 307: this.FieldLabel325 = (Label)target; break;
                case 308: this.IsopentaneBox = this.WireTextBox(target); break;
                case 309: this.DensityPanel2 = (StackPanel)target; break;
                case 310: this.FieldLabel328 = (Label)target; break;
                case 311: this.PentaneBox = this.WireTextBox(target); break;
                case 312: this.Panel330 = (StackPanel)target; break;
                case 313: this.FieldLabel331 = (Label)target; break;
                case 314: this.HexaneBox = this.WireTextBox(target); break;
                case 315: this.Panel333 = (StackPanel)target; break;
                case 316: this.FieldLabel334 = (Label)target; break;
                case 317: this.HeptaneBox = this.WireTextBox(target); break;
                case 318: this.Panel336 = (StackPanel)target; break;
                case 319: this.FieldLabel337 = (Label)target; break;
                case 320: this.OctaneBox = this.WireTextBox(target); break;
                case 321: this.FlowPanel = (StackPanel)target; break;
                case 322: this.FieldLabel340 = (Label)target; break;
                case 323: this.NonaneBox = this.WireTextBox(target); break;
                case 324: this.LevelPanel = (StackPanel)target; break;
                case 325: this.FieldLabel343 = (Label)target; break;
                case 326: this.DecaneBox = this.WireTextBox(target); break;
                case 327: this.Panel345 = (StackPanel)target; break;
                case 328: this.FieldLabel346 = (Label)target; break;
                case 329: this.HeliumBox = this.WireTextBox(target); break;
                case 330: this.FactorPanel = (StackPanel)target; break;
                case 331: this.FieldLabel349 = (Label)target; break;
                case 332: this.ArgonBox = this.WireTextBox(target); break;
                case 333: this.LicensedPanel = (StackPanel)target; break;
                case 334: this.ActionButton352 = this.WireButton(target, this.OnLabDataButtonClick); break;
                case 335: this.ActionButton353 = this.WireButton(target, this.OnLabDataButtonClick); break;
                case 336: this.AddressPanel = (StackPanel)target; break;
                case 337: this.ChoiceBox355 = this.WireCombo(target); break;
                case 338: this.Panel356 = (StackPanel)target; break;
                case 339: this.MinRangeBox = this.WireTextBox(target); break;
                case 340: this.MaxRangeBox = this.WireTextBox(target); break;
                case 341: this.Panel359 = (StackPanel)target; break;
                case 342: this.DigitBox = (TextBox)target; break;
                case 343: this.OffsetBox = (TextBox)target; break;
                case 344: this.Panel362 = (StackPanel)target; break;
                case 345: this.FieldLabel363 = (Label)target; break;
                case 346: this.OptionCheck364 = this.WireCheckBox(target); break;
                case 347: this.AnalogPanel = (StackPanel)target; break;
                case 348: this.AnalogStatusTextBox = (TextBox)target; break;
                case 349: this.Panel367 = (StackPanel)target; break;
                case 350: this.AbsRelBox = (TextBox)target; break;
                case 351: this.AveragePanel = (StackPanel)target; break;
                case 352: this.AverageCheck = this.WireCheckBox(target); break;
                case 353: this.ChannelPanel2 = (StackPanel)target; break;
                case 354: this.NotCalibratedCheck = this.WireCheckBox(target); break;
                case 355: this.Panel373 = (StackPanel)target; break;
                case 356: this.ChoiceBox374 = this.WireCombo(target); break;
                case 357: this.Panel375 = (StackPanel)target; break;
                case 358: this.SerialBox = (TextBox)target; break;
                case 359: this.Panel377 = (StackPanel)target; break;
                case 360: this.ChoiceBox378 = this.WireCombo(target); break;
                case 361: this.Panel379 = (StackPanel)target; break;
                case 362: this.OptionCheck380 = this.WireCheckBox(target); break;
                case 363: this.Panel381 = (StackPanel)target; break;
                case 364: this.OptionCheck382 = this.WireCheckBox(target); break;
                case 365: this.Panel383 = (StackPanel)target; break;
                case 366: this.OptionCheck384 = this.WireCheckBox(target); break;
                case 367: this.Panel385 = (StackPanel)target; break;
                case 368: this.InfoText386 = (TextBlock)target; break;
                case 369: this.InfoText387 = (TextBlock)target; break;
                case 370: this.Panel388 = (StackPanel)target; break;
                case 371: this.ValueBox15AD = this.WireTextBox(target); break;
                case 372: this.FieldLabel390 = (Label)target; break;
                case 373: this.Panel391 = (StackPanel)target; break;
                case 374: this.ValueBox15AE = this.WireTextBox(target); break;
                case 375: this.FieldLabel393 = (Label)target; break;
                case 376: this.ExtraPanel = (StackPanel)target; break;
                case 377: this.Panel395 = (StackPanel)target; break;
                case 378: this.FieldLabel396 = (Label)target; break;
                case 379: this.CalorificValueBox = this.WireTextBox(target); break;
                case 380: this.ActionButton398 = this.WireButton(target, this.EditSecondaryValue); break;
                case 381: this.Panel399 = (StackPanel)target; break;
                case 382: this.FieldLabel400 = (Label)target; break;
                case 383: this.CalorificConditionCombo = this.WireCombo(target); break;
                case 384: this.NotePanel = (StackPanel)target; break;
                case 385: this.Panel403 = (StackPanel)target; break;
                case 386: this.FieldLabel404 = (Label)target; break;
                case 387: this.CalorificHeatBox = this.WireTextBox(target); break;
                case 388: this.CalorificUnitLabel = (Label)target; break;
                case 389: this.ActionButton407 = this.WireButton(target, this.EditFlueTemperature); break;
                case 390: this.DetailPanel = (StackPanel)target; break;
                case 391: this.FieldLabel409 = (Label)target; break;
                case 392:
                    this.CalorificConversionCombo = this.WireCombo(target);
                    this.CalorificConversionCombo.DropDownOpened += this.FilterTempUnits;
                    break;
                case 393: this.Panel411 = (StackPanel)target; break;
                case 394: this.InfoText412 = (TextBlock)target; break;
                case 395: this.FieldLabel413 = (Label)target; break;
                case 396: this.ValueBox15AH = this.WireTextBox(target); break;
                case 397: this.FieldLabel415 = (Label)target; break;
                case 398: this.ValueBox15AI = this.WireTextBox(target); break;
                case 399: this.BarometricPanel = (StackPanel)target; break;
                case 400: this.BarometricRefCheck = this.WireCheckBox(target); break;
                case 401: this.Panel419 = (StackPanel)target; break;
                case 402: this.ChoiceBox420 = this.WireCombo(target); break;
                case 403: this.PressureReplacementBox = this.WireTextBox(target); break;
                case 404: this.FieldLabel422 = (Label)target; break;
                case 405: this.InfoImage2 = (Image)target; break;
                case 406: this.ChoiceBox424 = this.WireCombo(target); break;
                case 407: this.TempReplacementBox = this.WireTextBox(target); break;
                case 408: this.FieldLabel426 = (Label)target; break;
                case 409: this.ChoiceBox427 = this.WireCombo(target); break;
                case 410: this.CompressReplacementBox = this.WireTextBox(target); break;
                case 411: this.Panel429 = (StackPanel)target; break;
                case 412: this.BytePolynomialCombo = this.WireCombo(target); break;
                case 413: this.MeterDigitsTextBox = (TextBox)target; break;
                case 414: this.ConvertPanel = (StackPanel)target; break;
                case 415: this.ComputedLabel = (Label)target; break;
                case 416: this.Panel434 = (StackPanel)target; break;
                case 417: this.FieldLabel435 = (Label)target; break;
                case 418: this.ValueBox436 = (TextBox)target; break;
                case 419: this.FieldLabel437 = (Label)target; break;
                case 420: this.ValueBox438 = (TextBox)target; break;
                case 421: this.FieldLabel439 = (Label)target; break;
                case 422: this.ValueBox440 = (TextBox)target; break;
                case 423: this.Panel441 = (StackPanel)target; break;
                case 424: this.ActiveStateCombo = this.WireCombo(target); break;
                case 425: this.Panel443 = (StackPanel)target; break;
                case 426: this.Log0TextBox = this.WireTextBox(target); break;
                case 427: this.ActionButton445 = this.WireButton(target, this.OnClearButtonClick); break;
                case 428: this.Panel446 = (StackPanel)target; break;
                case 429: this.FourthValueBox = this.WireTextBox(target); break;
                case 430: this.ActionButton448 = this.WireButton(target, this.OnClearButtonClick); break;
                case 431: this.Panel449 = (StackPanel)target; break;
                case 432: this.CodeBox3A = this.WireTextBox(target); break;
                case 433: this.FieldLabel451 = (Label)target; break;
                case 434: this.Panel452 = (StackPanel)target; break;
                case 435: this.OptionCheck453 = this.WireCheckBox(target); break;
                case 436: this.Panel454 = (StackPanel)target; break;
                case 437: this.ActiveTimeLabel = (Label)target; break;
                case 438: this.ActiveTimeBox = this.WireTextBox(target); break;
                case 439: this.Panel457 = (StackPanel)target; break;
                case 440: this.NoReleaseTimeCheck = this.WireCheckBox(target); break;
                case 441: this.Panel459 = (StackPanel)target; break;
                case 442: this.CodeBox3C = this.WireTextBox(target); break;
                case 443: this.Panel461 = (StackPanel)target; break;
                case 444: this.ChoiceBox462 = this.WireCombo(target); break;
                case 445: this.Panel463 = (StackPanel)target; break;
                case 446: this.Panel464 = (StackPanel)target; break;
                case 447: this.ActionButton465 = (Button)target; break;
                case 448: this.InfoText466 = (TextBlock)target; break;
                case 449: this.StationNameBox = this.WireTextBox(target); break;
                case 450: this.DeskSerialText = (TextBox)target; break;
                case 451: this.DeskSerialImage = this.WireCopyImage(target); break;
                case 452: this.DeskSerialCheckImage = (Image)target; break;
                case 453: this.Panel471 = (StackPanel)target; break;
                case 454: this.FieldLabel472 = (Label)target; break;
                case 455: this.SystemNameBox = (TextBox)target; break;
                case 456: this.FieldLabel474 = (Label)target; break;
                case 457: this.FirmwareAKeyBox = (TextBox)target; break;
                case 458: this.FirmwareACrcBox = (TextBox)target; break;
                case 459: this.FieldLabel477 = (Label)target; break;
                case 460: this.FirmwareLKeyBox = (TextBox)target; break;
                case 461: this.FirmwareLCrcBox = (TextBox)target; break;
                case 462: this.Panel480 = (StackPanel)target; break;
                case 463: this.FieldLabel481 = (Label)target; break;
                case 464: this.FirmwareMKeyBox = (TextBox)target; break;
                case 465: this.FirmwareMCrcBox = (TextBox)target; break;
                case 466: this.Panel484 = (StackPanel)target; break;
                case 467: this.ChoiceBox485 = this.WireCombo(target); break;
                case 468: this.Panel486 = (StackPanel)target; break;
                case 469: this.ChoiceBox487 = this.WireCombo(target); break;
                case 470: this.Panel488 = (StackPanel)target; break;
                case 471: this.Address1Box = this.WireTextBox(target); break;
                case 472: this.Panel490 = (StackPanel)target; break;
                case 473: this.Address2Box = this.WireTextBox(target); break;
                case 474: this.InfoText492 = (TextBlock)target; break;
                case 475: this.Panel493 = (StackPanel)target; break;
                case 476: this.InfoText494 = (TextBlock)target; break;
                case 477: this.Panel495 = (StackPanel)target; break;
                case 478: this.Panel496 = (StackPanel)target; break;
                case 479: this.ChoiceBox497 = this.WireCombo(target); break;
                case 480: this.Panel498 = (StackPanel)target; break;
                case 481: this.ChoiceBox499 = this.WireCombo(target); break;
                case 482: this.Panel500 = (StackPanel)target; break;
                case 483: this.CalorificUnitCombo = this.WireCombo(target); break;
                case 484: this.Panel502 = (StackPanel)target; break;
                case 485: this.DensityUnitCombo = this.WireCombo(target); break;
                case 486: this.Panel504 = (StackPanel)target; break;
                case 487: this.ChoiceBox505 = this.WireCombo(target); break;
                case 488: this.Panel506 = (StackPanel)target; break;
                case 489: this.InfoText507 = (TextBlock)target; break;
                case 490: this.ChoiceBox508 = this.WireCombo(target); break;
                case 491: this.CodeBox4 = this.WireTextBox(target); break;
                case 492: this.Panel510 = (StackPanel)target; break;
                case 493: this.ChoiceBox511 = this.WireCombo(target); break;
                case 494: this.ChoiceBox512 = this.WireCombo(target); break;
                case 495: this.StatusIcon513 = (Image)target; break;
                case 496: this.FieldLabel514 = (Label)target; break;
                case 497: this.OptionCheck515 = this.WireCheckBox(target); break;
                case 498: this.Panel516 = (StackPanel)target; break;
                case 499: this.Panel517 = (StackPanel)target; break;
                case 500:
                    this.AdvancedCheck = (CheckBox)target;
                    this.AdvancedCheck.Checked += this.OnAdvancedCheckChanged;
                    this.AdvancedCheck.Unchecked += this.OnAdvancedCheckChanged;
                    break;
                case 501: this.AdvancedPanel = (StackPanel)target; break;
                case 502: this.ChoiceBox520 = this.WireCombo(target); break;
                case 503: this.ChoiceBox521 = this.WireCombo(target); break;
                case 504: this.BillingPeriodCombo = this.WireCombo(target); break;
                case 505: this.ChoiceBox523 = this.WireCombo(target); break;
                case 506: this.ChoiceBox524 = this.WireCombo(target); break;
                case 507: this.ChoiceBox525 = this.WireCombo(target); break;
                case 508: this.ChoiceBox526 = this.WireCombo(target); break;
                case 509: this.ChoiceBox527 = this.WireCombo(target); break;
                case 510: this.ChoiceBox528 = this.WireCombo(target); break;
                case 511: this.OptionCheck529 = this.WireCheckBox(target); break;
                case 512: this.OptionCheck530 = this.WireCheckBox(target); break;
                case 513: this.Panel531 = (StackPanel)target; break;
                case 514: this.ChoiceBox532 = this.WireCombo(target); break;
                case 515: this.Panel533 = (StackPanel)target; break;
                case 516: this.ChoiceBox534 = this.WireCombo(target); break;
                case 517: this.Panel535 = (StackPanel)target; break;
                case 518: this.ChoiceBox536 = this.WireCombo(target); break;
                case 519: this.Panel537 = (StackPanel)target; break;
                case 520: this.ChoiceBox538 = this.WireCombo(target); break;
                case 521: this.Panel539 = (StackPanel)target; break;
                case 522: this.OptionCheck540 = this.WireCheckBox(target); break;
                case 523: this.StatusIcon541 = (Image)target; break;
                case 524: this.Panel542 = (StackPanel)target; break;
                case 525: this.NewSchemaCheck = this.WireCheckBox(target); break;
                case 526: this.SchemaHelpImage = (Image)target; break;
                case 527: this.Panel545 = (StackPanel)target; break;
                case 528: this.OptionCheck546 = this.WireCheckBox(target); break;
                case 529: this.StatusIcon547 = (Image)target; break;
                case 530: this.Panel548 = (StackPanel)target; break;
                case 531: this.OptionCheck549 = this.WireCheckBox(target); break;
                case 532: this.InfoText550 = (TextBlock)target; break;
                case 533: this.InfoText551 = (TextBlock)target; break;
                case 534: this.Panel552 = (StackPanel)target; break;
                case 535: this.InfoText553 = (TextBlock)target; break;
                case 536: this.InfoText554 = (TextBlock)target; break;
                case 537: this.InfoText555 = (TextBlock)target; break;
                case 538: this.DeskCodeImage = this.WireCopyImage(target); break;
                case 539: this.DeskCodeCheckImage = (Image)target; break;
                case 540: this.InfoText558 = (TextBlock)target; break;
                case 541: this.InfoText559 = (TextBlock)target; break;
                case 542: this.InfoText560 = (TextBlock)target; break;
                case 543: this.InfoText561 = (TextBlock)target; break;
                case 544: this.InfoText562 = (TextBlock)target; break;
                case 545: this.InfoText563 = (TextBlock)target; break;
                case 546: this.InfoText564 = (TextBlock)target; break;
                case 547: this.InfoText565 = (TextBlock)target; break;
                case 548: this.InfoText566 = (TextBlock)target; break;
                case 549: this.InfoText567 = (TextBlock)target; break;
                case 550: this.Panel568 = (StackPanel)target; break;
                case 551: this.OptionCheck569 = this.WireCheckBox(target); break;
                case 552: this.Panel570 = (StackPanel)target; break;
                case 553: this.OptionCheck571 = this.WireCheckBox(target); break;
                case 554: this.Panel572 = (StackPanel)target; break;
                case 555: this.ChoiceBox573 = this.WireCombo(target); break;
                case 556: this.MixtureDetailPanel = (StackPanel)target; break;
                case 557: this.ChoiceBox575 = this.WireCombo(target); break;
                case 558: this.Panel576 = (StackPanel)target; break;
                case 559: this.ActiveLevelCombo = this.WireCombo(target); break;
                case 560: this.Panel578 = (StackPanel)target; break;
                case 561: this.ValueBox15AK = this.WireTextBox(target); break;
                case 562: this.Panel580 = (StackPanel)target; break;
                case 563: this.ValueBox15AL = this.WireTextBox(target); break;
                case 564: this.EquationPanel = (StackPanel)target; break;
                case 565: this.FieldLabel583 = (Label)target; break;
                case 566: this.OutputCombo = this.WireCombo(target); break;
                case 567: this.CoefficientPanel = (StackPanel)target; break;
                case 568: this.CoefficientABox = this.WireTextBox(target); break;
                case 569: this.CoefficientsPanel = (StackPanel)target; break;
                case 570: this.CoefficientBBox = this.WireTextBox(target); break;
                case 571: this.Panel589 = (StackPanel)target; break;
                case 572: this.FieldLabel590 = (Label)target; break;
                case 573: this.Panel591 = (StackPanel)target; break;
                case 574: this.Panel592 = (StackPanel)target; break;
                case 575: this.ChoiceBox593 = this.WireCombo(target); break;
                case 576: this.Panel594 = (StackPanel)target; break;
                case 577: this.ChoiceBox595 = this.WireCombo(target); break;
                case 578: this.Panel596 = (StackPanel)target; break;
                case 579: this.OptionCheck597 = this.WireCheckBox(target); break;
                case 580: this.Panel598 = (StackPanel)target; break;
                case 581: this.ChoiceBox599 = this.WireCombo(target, true); break;
                case 582: this.Panel600 = (StackPanel)target; break;
                case 583: this.OptionCheck601 = this.WireCheckBox(target); break;
                case 584: this.Panel602 = (StackPanel)target; break;
                case 585: this.OptionCheck603 = this.WireCheckBox(target); break;
                case 586: this.WrapPanel604 = (WrapPanel)target; break;
                case 587: this.FieldLabel605 = (Label)target; break;
                case 588: this.ActionButton606 = this.WireButton(target, this.SelectMatchingComboItem); break;
                case 589: this.Panel607 = (StackPanel)target; break;
                case 590: this.Panel608 = (StackPanel)target; break;
                case 591: this.ChoiceBox609 = this.WireCombo(target); break;
                case 592: this.StatusIcon610 = (Image)target; break;
                case 593: this.Panel611 = (StackPanel)target; break;
                case 594: this.RawInitCheckBox = this.WireCheckBox(target); break;
                case 595: this.StatusIcon613 = (Image)target; break;
                case 596: this.Panel614 = (StackPanel)target; break;
                case 597: this.InitTextBox = this.WireTextBox(target); break;
                case 598: this.StatusIcon616 = (Image)target; break;
                case 599: this.ActionButton617 = this.WireButton(target, this.ResetInitText); break;
                case 600: this.Panel618 = (StackPanel)target; break;
                case 601: this.OptionCheck619 = this.WireCheckBox(target); break;
                case 602: this.Panel620 = (StackPanel)target; break;
                case 603: this.OptionCheck621 = this.WireCheckBox(target); break;
                case 604: this.Panel622 = (StackPanel)target; break;
                case 605: this.Field21ABox = this.WireTextBox(target); break;
                case 606: this.Panel624 = (StackPanel)target; break;
                case 607: this.ValueBox625 = this.WireTextBox(target); break;
                case 608: this.Panel626 = (StackPanel)target; break;
                case 609: this.FieldLabel627 = (Label)target; break;
                case 610: this.OptionCheck628 = this.WireCheckBox(target); break;
                case 611: this.Panel629 = (StackPanel)target; break;
                case 612: this.FieldLabel630 = (Label)target; break;
                case 613: this.SmsNumbersBox = this.WireTextBox(target); break;
                case 614: this.Panel632 = (StackPanel)target; break;
                case 615:
                    this.PinPasswordBox = (System.Windows.Controls.PasswordBox)target;
                    this.PinPasswordBox.PasswordChanged += this.OnPasswordChanged;
                    break;
                case 616: this.PinBox = this.WireTextBox(target); break;
                case 617: this.Panel635 = (StackPanel)target; break;
                case 618: this.LabelTextBox = this.WireTextBox(target); break;
                case 619: this.Panel637 = (StackPanel)target; break;
                case 620:
                    this.ModemPasswordBox = (System.Windows.Controls.PasswordBox)target;
                    this.ModemPasswordBox.PasswordChanged += this.OnPasswordChanged;
                    break;
                case 621: this.CodeTextBox = this.WireTextBox(target); break;
                case 622: this.WrapPanel640 = (WrapPanel)target; break;
                case 623: this.Panel641 = (StackPanel)target; break;
                case 624: this.ActionButton642 = this.WireButton(target, this.OnModeClick); break;
                case 625: this.Panel643 = (StackPanel)target; break;
                case 626: this.ActionButton644 = this.WireButton(target, this.OnModeClick); break;
                case 627: this.Panel645 = (StackPanel)target; break;
                case 628: this.Panel646 = (StackPanel)target; break;
                case 629: this.Panel647 = (StackPanel)target; break;
                case 630: this.ModemInitBox = this.WireTextBox(target); break;
                case 631: this.Panel649 = (StackPanel)target; break;
                case 632: this.ModemHangupBox = this.WireTextBox(target); break;
                case 633: this.Panel651 = (StackPanel)target; break;
                case 634: this.ModemCommandBox = this.WireTextBox(target); break;
                case 635: this.Panel653 = (StackPanel)target; break;
                case 636: this.ModemDialBox = this.WireTextBox(target); break;
                case 637: this.Panel655 = (StackPanel)target; break;
                case 638: this.ChoiceBox656 = this.WireCombo(target); break;
                case 639: this.FieldLabel657 = (Label)target; break;
                case 640: this.ValueBox658 = this.WireTextBox(target); break;
                case 641: this.Panel659 = (StackPanel)target; break;
                case 642: this.OptionCheck660 = this.WireCheckBox(target); break;
                case 643: this.CodeBox5D = this.WireTextBox(target); break;
                case 644: this.FieldLabel662 = (Label)target; break;
                case 645: this.CodeBox3E = this.WireTextBox(target); break;
                case 646: this.Panel664 = (StackPanel)target; break;
                case 647: this.CodeBox5E = this.WireTextBox(target); break;
                case 648: this.Field21BBox = this.WireTextBox(target); break;
                case 649: this.Panel667 = (StackPanel)target; break;
                case 650: this.Panel668 = (StackPanel)target; break;
                case 651: this.ChoiceBox669 = this.WireCombo(target); break;
                case 652: this.Panel670 = (StackPanel)target; break;
                case 653: this.ChoiceBox671 = this.WireCombo(target); break;
                case 654: this.Panel672 = (StackPanel)target; break;
                case 655: this.AuthModeCombo = this.WireCombo(target); break;
                case 656: this.Panel674 = (StackPanel)target; break;
                case 657: this.SimNumberBox = this.WireTextBox(target); break;
                case 658: this.Panel676 = (StackPanel)target; break;
                case 659: this.OptionCheck677 = this.WireCheckBox(target); break;
                case 660: this.Panel678 = (StackPanel)target; break;
                case 661: this.CodeBox10A = this.WireTextBox(target); break;
                case 662: this.Panel680 = (StackPanel)target; break;
                case 663: this.CodeBox5F = this.WireTextBox(target); break;
                case 664: this.Panel682 = (StackPanel)target; break;
                case 665: this.CodeBox3F = this.WireTextBox(target); break;
                case 666: this.Panel684 = (StackPanel)target; break;
                case 667: this.OptionCheck685 = this.WireCheckBox(target); break;
                case 668: this.Panel686 = (StackPanel)target; break;
                case 669: this.ValueBox687 = this.WireTextBox(target); break;
                case 670: this.StatusIcon688 = (Image)target; break;
                case 671: this.WrapPanel689 = (WrapPanel)target; break;
                case 672: this.InfoText690 = (TextBlock)target; break;
                case 673: this.Panel691 = (StackPanel)target; break;
                case 674: this.ChoiceBox692 = this.WireCombo(target); break;
                case 675: this.Panel693 = (StackPanel)target; break;
                case 676: this.ChoiceBox694 = this.WireCombo(target); break;
                case 677: this.Panel695 = (StackPanel)target; break;
                case 678: this.FieldLabel696 = (Label)target; break;
                case 679: this.Panel697 = (StackPanel)target; break;
                case 680: this.ChoiceBox698 = this.WireCombo(target); break;
                case 681: this.DifferencePanel = (StackPanel)target; break;
                case 682: this.DiffNoneRadio = this.WireRadio(target, this.OnRozdilChecked); break;
                case 683: this.DiffForwardRadio = this.WireRadio(target, this.OnRozdilChecked); break;
                case 684: this.DiffAbsoluteRadio = this.WireRadio(target, this.OnRozdilChecked); break;
                case 685: this.Panel703 = (StackPanel)target; break;
                case 686: this.TariffCombo = this.WireCombo(target); break;
                case 687: this.Panel705 = (StackPanel)target; break;
                case 688: this.ChoiceBox706 = this.WirePeriodCombo(target); break;
                case 689: this.ArchivePeriodCombo = this.WirePeriodCombo(target); break;
                case 690: this.InfoText708 = (TextBlock)target; break;
                case 691: this.Panel709 = (StackPanel)target; break;
                case 692: this.InfoText710 = (TextBlock)target; break;
                case 693: this.Panel711 = (StackPanel)target; break;
                case 694: this.FieldLabel712 = (Label)target; break;
                case 695: this.ChoiceBox713 = this.WirePeriodCombo(target); break;
                case 696: this.Panel714 = (StackPanel)target; break;
                case 697: this.FieldLabel715 = (Label)target; break;
                case 698: this.ChoiceBox716 = this.WirePeriodCombo(target); break;
                case 699: this.Panel717 = (StackPanel)target; break;
                case 700: this.OptionCheck718 = this.WireCheckBox(target); break;
                case 701: this.Panel719 = (StackPanel)target; break;
                case 702: this.ModeRadio720 = this.WireRadio(target, this.OnRadioFocused); break;
                case 703: this.ModeRadio721 = this.WireRadio(target, this.OnRadioFocused); break;
                case 704: this.ModeRadio722 = this.WireRadio(target, this.OnRadioFocused); break;
                case 705: this.ItemList723 = this.WireList(target, null); break;
                case 706: this.ItemList724 = this.WireList(target, null); break;
                case 707: this.Panel725 = (StackPanel)target; break;
                case 708: this.FieldLabel726 = (Label)target; break;
                case 709: this.Field21CBox = this.WireTextBox(target); break;
                case 710: this.Panel728 = (StackPanel)target; break;
                case 711: this.FtpUserBox = this.WireTextBox(target); break;
                case 712: this.LimitPanel = (StackPanel)target; break;
                case 713: this.FtpPasswordBox = this.WireTextBox(target); break;
                case 714: this.AlarmPanel2 = (StackPanel)target; break;
                case 715: this.FtpPathBox = this.WireTextBox(target); break;
                case 716: this.Panel734 = (StackPanel)target; break;
                case 717: this.FtpFileBox = this.WireTextBox(target); break;
                case 718: this.OffsetPanel = (StackPanel)target; break;
                case 719: this.ChoiceBox737 = this.WireCombo(target); break;
                case 720: this.FilterPanel3 = (StackPanel)target; break;
                case 721: this.OptionCheck739 = this.WireCheckBox(target); break;
                case 722: this.HysteresisPanel = (StackPanel)target; break;
                case 723: this.FieldLabel741 = (Label)target; break;
                case 724: this.Panel742 = (StackPanel)target; break;
                case 725: this.FieldLabel743 = (Label)target; break;
                case 726: this.Field21DBox = this.WireTextBox(target); break;
                case 727: this.FieldLabel745 = (Label)target; break;
                case 728: this.Field21EBox = this.WireTextBox(target); break;
                case 729: this.FieldLabel747 = (Label)target; break;
                case 730: this.Field21FBox = this.WireTextBox(target); break;
                case 731: this.LguSerialBox = this.WireTextBox(target); break;
                case 732: this.OptionCheck750 = this.WireCheckBox(target); break;
                case 733: this.ExtraPanel2 = (StackPanel)target; break;
                case 734: this.ChoiceBox752 = this.WireCombo(target); break;
                case 735: this.ChoiceBox753 = this.WireCombo(target); break;
                case 736: this.ChoiceBox754 = this.WireCombo(target); break;
                case 737: this.Panel755 = (StackPanel)target; break;
                case 738: this.Panel756 = (StackPanel)target; break;
                case 739: this.OptionCheck757 = this.WireCheckBox(target); break;
                case 740: this.Panel758 = (StackPanel)target; break;
                case 741: this.OptionCheck759 = this.WireCheckBox(target); break;
                case 742: this.Panel760 = (StackPanel)target; break;
                case 743: this.OptionCheck761 = this.WireCheckBox(target); break;
                case 744: this.CalibPanel = (StackPanel)target; break;
                case 745: this.OptionCheck763 = this.WireCheckBox(target); break;
                case 746: this.Panel764 = (StackPanel)target; break;
                case 747: this.OptionCheck765 = this.WireCheckBox(target); break;
                case 748: this.LogPanel = (StackPanel)target; break;
                case 749: this.OptionCheck767 = this.WireCheckBox(target); break;
                case 750: this.ModePanel2 = (StackPanel)target; break;
                case 751: this.OptionCheck769 = this.WireCheckBox(target); break;
                case 752: this.GroupPanel = (StackPanel)target; break;
                case 753: this.OptionCheck771 = this.WireCheckBox(target); break;
                case 754: this.AddressPanel2 = (StackPanel)target; break;
                case 755: this.OptionCheck773 = this.WireCheckBox(target); break;
                case 756: this.ActionButton774 = this.WireButton(target, this.OnLoadClick); break;
                case 757: this.Panel775 = (StackPanel)target; break;
                case 758: this.ChoiceBox776 = this.WireCombo(target); break;
                case 759: this.Panel777 = (StackPanel)target; break;
                case 760: this.Field21GBox = this.WireTextBox(target); break;
                case 761: this.Panel779 = (StackPanel)target; break;
                case 762: this.Field21HBox = this.WireTextBox(target); break;
                case 763: this.Panel781 = (StackPanel)target; break;
                case 764: this.PhoneNumberBox = this.WireTextBox(target); break;
                case 765: this.Panel783 = (StackPanel)target; break;
                case 766: this.Panel784 = (StackPanel)target; break;
                case 767: this.Panel785 = (StackPanel)target; break;
                case 768: this.FlagBox1 = this.WireTextBox(target); break;
                case 769: this.CentralIdBox = this.WireTextBox(target); break;
                case 770: this.Panel788 = (StackPanel)target; break;
                case 771: this.FlagBox2 = this.WireTextBox(target); break;
                case 772: this.CentralId2Box = this.WireTextBox(target); break;
                case 773: this.Panel791 = (StackPanel)target; break;
                case 774: this.FlagBox3 = this.WireTextBox(target); break;
                case 775: this.CentralId3Box = this.WireTextBox(target); break;
                case 776: this.Panel794 = (StackPanel)target; break;
                case 777: this.FlagBox4 = this.WireTextBox(target); break;
                case 778: this.CentralId4Box = this.WireTextBox(target); break;
                case 779: this.Panel797 = (StackPanel)target; break;
                case 780: this.Codeword1Box = this.WireTextBox(target); break;
                case 781: this.Panel799 = (StackPanel)target; break;
                case 782: this.Codeword2Box = this.WireTextBox(target); break;
                case 783: this.Panel801 = (StackPanel)target; break;
                case 784: this.BusIdBox = this.WireTextBox(target); break;
                case 785: this.Panel803 = (StackPanel)target; break;
                case 786: this.ArchGroupNameBox = this.WireTextBox(target); break;
                case 787: this.Panel805 = (StackPanel)target; break;
                case 788: this.ArchGroupName2Box = this.WireTextBox(target); break;
                case 789: this.Panel807 = (StackPanel)target; break;
                case 790: this.ChoiceBox808 = this.WireCombo(target); break;
                case 791: this.Panel809 = (StackPanel)target; break;
                case 792: this.ChoiceBox810 = this.WireCombo(target); break;
                case 793: this.ActionButton811 = this.WireButton(target, this.OnDeviceCommandClick); break;
                case 794: this.Panel812 = (StackPanel)target; break;
                case 795: this.Code4Box1 = this.WireTextBox(target); break;
                case 796: this.StatusIcon814 = (Image)target; break;
                case 797: this.Panel815 = (StackPanel)target; break;
                case 798: this.Code4Box2 = this.WireTextBox(target); break;
                case 799: this.StatusIcon817 = (Image)target; break;
                case 800: this.Panel818 = (StackPanel)target; break;
                case 801: this.Panel819 = (StackPanel)target; break;
                case 802: this.Auth0Radio = this.WireRadio(target, this.OnAuthLevelChanged); break;
                case 803: this.Auth1Radio = this.WireRadio(target, this.OnAuthLevelChanged); break;
                case 804: this.Auth2Radio = this.WireRadio(target, this.OnAuthLevelChanged); break;
                case 805: this.Auth3Radio = this.WireRadio(target, this.OnAuthLevelChanged); break;
                case 806: this.ChoiceBox824 = this.WireCombo(target); break;
                case 807: this.StatusIcon825 = (Image)target; break;
                case 808: this.Field21IBox = this.WireTextBox(target); break;
                case 809: this.StatusIcon827 = (Image)target; break;
                case 810: this.CodeBox5G = this.WireTextBox(target); break;
                case 811: this.CodeBox5H = this.WireTextBox(target); break;
                case 812: this.CodeBox3G = this.WireTextBox(target); break;
                case 813: this.FieldLabel831 = (Label)target; break;
                case 814: this.OptionCheck832 = this.WireCheckBox(target); break;
                case 815: this.FieldLabel833 = (Label)target; break;
                case 816: this.OptionCheck834 = this.WireCheckBox(target); break;
                case 817: this.FieldLabel835 = (Label)target; break;
                case 818: this.OptionCheck836 = this.WireCheckBox(target); break;
                case 819: this.FieldLabel837 = (Label)target; break;
                case 820: this.OptionCheck838 = this.WireCheckBox(target); break;
                case 821: this.FieldLabel839 = (Label)target; break;
                case 822: this.OptionCheck840 = this.WireCheckBox(target); break;
                case 823: this.Panel841 = (StackPanel)target; break;
                case 824: this.FieldLabel842 = (Label)target; break;
                case 825: this.OptionCheck843 = this.WireCheckBox(target); break;
                case 826: this.Code2Box = this.WireTextBox(target); break;
                case 827: this.StatusIcon845 = (Image)target; break;
                case 828: this.OptionCheck846 = this.WireCheckBox(target); break;
                case 829: this.Panel847 = (StackPanel)target; break;
                case 830: this.DateTimeBox = (DateTimeInput)target; break;
                case 831: this.CodeBox10B = this.WireTextBox(target); break;
                case 832: this.CodeBox5I = this.WireTextBox(target); break;
                case 833: this.CodeBox10C = this.WireTextBox(target); break;
                case 834: this.CodeBox3H = this.WireTextBox(target); break;
                case 835: this.OptionCheck853 = this.WireCheckBox(target); break;
                case 836: this.StatusIcon854 = (Image)target; break;
                case 837: this.Panel855 = (StackPanel)target; break;
                case 838: this.ChoiceBox856 = this.WireCombo(target); break;
                case 839: this.ChoiceBox857 = this.WireCombo(target); break;
                case 840: this.ChoiceBox858 = this.WireCombo(target); break;
                case 841: this.ChoiceBox859 = this.WireCombo(target); break;
                case 842: this.ValueBox860 = this.WireTextBox(target); break;
                case 843: this.ChoiceBox861 = this.WireCombo(target); break;
                case 844: this.ChoiceBox862 = this.WireCombo(target); break;
                case 845: this.ChoiceBox863 = this.WireCombo(target); break;
                case 846: this.ChoiceBox864 = this.WireCombo(target); break;
                case 847: this.Panel865 = (StackPanel)target; break;
                case 848: this.Panel866 = (StackPanel)target; break;
                case 849: this.InfoText867 = (TextBlock)target; break;
                case 850: this.FirstModeRadio = this.WireRadio(target, this.OnModeRadioChecked); break;
                case 851: this.ModeRadio869 = this.WireRadio(target, this.OnModeRadioChecked); break;
                case 852: this.Panel870 = (StackPanel)target; break;
                case 853: this.ModeRadio871 = this.WireRadio(target, this.OnModeRadioChecked); break;
                case 854: this.FourthModeRadio = this.WireRadio(target, this.OnModeRadioChecked); break;
                case 855: this.FifthModeRadio = this.WireRadio(target, this.OnModeRadioChecked); break;
                case 856: this.Panel874 = (StackPanel)target; break;
                case 857: this.ChoiceBox875 = this.WireCombo(target); break;
                case 858: this.BaudRateCombo = this.WireCombo(target); break;
                case 859: this.ChoiceBox877 = this.WireCombo(target); break;
                case 860: this.ChoiceBox878 = this.WireCombo(target); break;
                case 861: this.FieldLabel879 = (Label)target; break;
                case 862: this.CodeBox3I = this.WireTextBox(target); break;
                case 863: this.ChoiceBox881 = this.WireCombo(target); break;
                case 864: this.Panel882 = (StackPanel)target; break;
                case 865: this.CodeBox5J = this.WireTextBox(target); break;
                case 866: this.CodeBox3J = this.WireTextBox(target); break;
                case 867: this.ChoiceBox885 = this.WireCombo(target, true); break;
                case 868: this.ChoiceBox886 = this.WireCombo(target); break;
                case 869: this.ChoiceBox887 = this.WireCombo(target, true); break;
                case 870: this.PasswordBox = this.WireTextBox(target); break;
                case 871: this.ButtonWrap = (WrapPanel)target; break;
                case 872: this.Panel890 = (StackPanel)target; break;
                case 873: this.ActionButton891 = this.WireButton(target, this.OnLoadClick); break;
                case 874: this.Panel892 = (StackPanel)target; break;
                case 875: this.ActionButton893 = this.WireButton(target, this.OnLoadClick); break;
                case 876: this.FooterPanel = (StackPanel)target; break;
                case 877: this.ActionButton895 = this.WireButton(target, this.OnEditClick); break;
                case 878: this.Panel896 = (StackPanel)target; break;
                case 879: this.ActionButton897 = (Button)target; break;
                case 880: this.DefaultWarningPanel = (StackPanel)target; break;
                case 881: this.ActionButton899 = this.WireButton(target, this.ClearLabelFields); break;
                case 882: this.Panel900 = (StackPanel)target; break;
                case 883: this.ActionButton901 = this.WireButton(target, this.OnLoadClick); break;
                case 884: this.Panel902 = (StackPanel)target; break;
                case 885: this.ActionButton903 = this.WireButton(target, this.OnConfirmClicked); break;
                case 886: this.Panel904 = (StackPanel)target; break;
                case 887: this.ActionButton905 = this.WireButton(target, this.OnLoadClick); break;
                case 888: this.Panel906 = (StackPanel)target; break;
                case 889: this.ActionButton907 = this.WireButton(target, this.OnLoadClick); break;
                case 890: this.Panel908 = (StackPanel)target; break;
                case 891: this.ActionButton909 = this.WireButton(target, this.OnLoadClick); break;
                case 892: this.Panel910 = (StackPanel)target; break;
                case 893: this.ActionButton911 = this.WireButton(target, this.OnLoadClick); break;
                case 894: this.Panel912 = (StackPanel)target; break;
                case 895: this.ActionButton913 = this.WireButton(target, this.OnLoadClick); break;
                case 896: this.ActionButton914 = this.WireButton(target, this.OnLoadClick); break;
                case 897: this.Panel915 = (StackPanel)target; break;
                case 898: this.ActionButton916 = this.WireButton(target, this.OnCounterExchangeClick); break;
                case 899: this.ModePanel3 = (StackPanel)target; break;
                case 900: this.ActionButton918 = this.WireButton(target, this.OnEditDataClick); break;
                case 901: this.Panel919 = (StackPanel)target; break;
                case 902: this.ActionButton920 = this.WireButton(target, this.OnLoadClick); break;
                case 903: this.Panel921 = (StackPanel)target; break;
                case 904: this.ActionButton922 = this.WireButton(target, this.OnLoadClick); break;
                case 905: this.Panel923 = (StackPanel)target; break;
                case 906: this.ActionButton924 = this.WireButton(target, this.OnLoadClick); break;
                case 907: this.Panel925 = (StackPanel)target; break;
                case 908: this.ActionButton926 = this.WireButton(target, this.OnLoadClick); break;
                case 909: this.ActionButton927 = this.WireButton(target, this.OnLoadClick); break;
                case 910: this.Panel928 = (StackPanel)target; break;
                case 911: this.ActionButton929 = this.WireButton(target, this.OnSetpointButtonClick); break;
                case 912: this.ActionButton930 = this.WireButton(target, this.OnSetpointButtonClick); break;
                case 913: this.Panel931 = (StackPanel)target; break;
                case 914: this.Panel932 = (StackPanel)target; break;
                case 915: this.NotCountedCheckBox = this.WireCheckBox(target); break;
                case 916: this.FieldLabel934 = (Label)target; break;
                case 917: this.Panel935 = (StackPanel)target; break;
                case 918: this.ActionButton936 = this.WireButton(target, this.OnLoadClick); break;
                case 919: this.ActionButton937 = this.WireButton(target, this.OnLoadClick); break;
                case 920: this.ExtraButtonsPanel = (StackPanel)target; break;
                case 921: this.ActionButton939 = this.WireButton(target, this.OnCounterUnitClick); break;
                case 922: this.Panel940 = (StackPanel)target; break;
                case 923: this.ActionButton941 = this.WireButton(target, this.OnEditFormulaClick); break;
                case 924: this.Panel942 = (StackPanel)target; break;
                case 925: this.Panel943 = (StackPanel)target; break;
                case 926: this.OptionCheck944 = this.WireCheckBox(target); break;
                case 927: this.Panel945 = (StackPanel)target; break;
                case 928: this.OptionCheck946 = this.WireCheckBox(target); break;
                case 929: this.Panel947 = (StackPanel)target; break;
                case 930: this.OptionCheck948 = this.WireCheckBox(target); break;
                case 931: this.Panel949 = (StackPanel)target; break;
                case 932: this.OptionCheck950 = this.WireCheckBox(target); break;
                case 933: this.Panel951 = (StackPanel)target; break;
                case 934: this.OptionCheck952 = this.WireCheckBox(target); break;
                case 935: this.Panel953 = (StackPanel)target; break;
                case 936: this.OptionCheck954 = this.WireCheckBox(target); break;
                case 937: this.Panel955 = (StackPanel)target; break;
                case 938: this.OptionCheck956 = this.WireCheckBox(target); break;
                case 939: this.Panel957 = (StackPanel)target; break;
                case 940: this.OptionCheck958 = this.WireCheckBox(target); break;
                case 941: this.Panel959 = (StackPanel)target; break;
                case 942: this.OptionCheck960 = this.WireCheckBox(target); break;
                case 943: this.Panel961 = (StackPanel)target; break;
                case 944: this.OptionCheck962 = this.WireCheckBox(target); break;
                case 945: this.Panel963 = (StackPanel)target; break;
                case 946: this.OptionCheck964 = this.WireCheckBox(target); break;
                case 947: this.HeaderPanel = (Grid)target; break;
                case 948: this.InfoText966 = (TextBlock)target; break;
                case 949: this.ContentScroller967 = (ScrollViewer)target; break;
                case 950: this.ActionButton968 = this.WireButton(target, this.OnReadWriteClick); break;
                case 951: this.ActionButton969 = this.WireButton(target, this.OnLoadClick); break;
                case 952: this.ActionButton970 = this.WireButton(target, this.OnReadWriteClick); break;
                case 953: this.ActionButton971 = this.WireButton(target, this.OnSaveParametersClick); break;
                case 954: this.ActionButton972 = this.WireButton(target, this.OnSaveAndCheckClick); break;
                case 955: this.ActionButton973 = this.WireButton(target, this.OnExportClick); break;
                case 956: this.ActionButton974 = this.WireButton(target, this.OnExportClick); break;
                case 957: this.ActionButton975 = this.WireButton(target, this.OnExportClick); break;
                case 958: this.ActionButton976 = this.WireButton(target, this.OnReportsClick); break;
                case 959: this.ActionButton977 = this.WireButton(target, this.OnLoadClick); break;
                case 105:
                default:
                    this.isBusy = true;
                    break;
            }
        }

        private ToggleButton WireToggle(object target, RoutedEventHandler click)
        {
            ToggleButton toggle = (ToggleButton)target;
            toggle.Click += click;
            return toggle;
        }

        private Button WireButton(object target, RoutedEventHandler click)
        {
            Button button = (Button)target;
            button.Click += click;
            return button;
        }

        private Border WireBorder(object target)
        {
            Border border = (Border)target;
            border.MouseEnter += this.OnBorderMouseEnter;
            border.MouseLeave += this.OnBorderMouseLeave;
            border.MouseLeftButtonDown += this.OnBorderClick;
            return border;
        }

        private Expander WireExpander(object target)
        {
            Expander expander = (Expander)target;
            expander.PreviewMouseDown += this.OnHideDetailPanel;
            expander.Expanded += this.OnExpanderExpanded;
            return expander;
        }

        private ListView WireList(object target, SelectionChangedEventHandler selectionChanged)
        {
            ListView list = (ListView)target;
            if (selectionChanged != null)
            {
                list.SelectionChanged += selectionChanged;
            }
            list.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.OnColumnHeaderClick));
            return list;
        }

        private ComboBox WireCombo(object target, bool handleMouseDown = false)
        {
            ComboBox combo = (ComboBox)target;
            combo.SelectionChanged += this.OnSelectionChanged;
            if (handleMouseDown)
            {
                combo.PreviewMouseDown += this.HandleMouseDown;
            }
            combo.PreviewKeyDown += this.OnComboPreviewKeyDown;
            return combo;
        }

        private ComboBox WirePeriodCombo(object target)
        {
            ComboBox combo = (ComboBox)target;
            combo.SelectionChanged += this.OnPeriodSelectionChanged;
            combo.DropDownClosed += this.HighlightChangedSelections;
            combo.DropDownOpened += this.SaveSelectionIndexes;
            combo.PreviewKeyDown += this.OnComboPreviewKeyDown;
            return combo;
        }

        private TextBox WireTextBox(object target)
        {
            TextBox box = (TextBox)target;
            box.TextChanged += this.OnFieldTextChanged;
            return box;
        }

        private CheckBox WireCheckBox(object target)
        {
            CheckBox check = (CheckBox)target;
            check.Checked += this.OnCheckBoxChecked;
            check.Unchecked += this.OnCheckBoxChecked;
            return check;
        }

        private RadioButton WireRadio(object target, RoutedEventHandler checkedHandler)
        {
            RadioButton radio = (RadioButton)target;
            radio.Checked += checkedHandler;
            return radio;
        }

        private Image WireCopyImage(object target)
        {
            Image image = (Image)target;
            image.MouseLeftButtonDown += this.OnCopyClick;
            return image;
        }

        private void OnParentWindowActivated(object sender, EventArgs e)
        {
            Window window = sender as Window;

            if (window != null && window.IsActive)
            {
                this.hostWindow.ActiveEditorWindow = (ParameterEditorWindow)window;
            }
        }

        private void OnAvailableItemSelected(object sender, SelectionChangedEventArgs e)
        {
            if (this.ItemList98.SelectedItem != null)
            {
                byte tabIndex = (byte)this.editState.SelectedTab;
                ListItemModel selected = (ListItemModel)this.ItemList98.SelectedItem;
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA added = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)selected.Tag).OwnerTreeNodeStructure.Add(this.GetTypeForTabIndex(tabIndex), Convert.ToByte(selected.GetRank()));
                this.OnTabChecked(this.ChannelTab, null);
                this.ChannelList.SelectedIndex = this.ChannelList.Items.Count - 1;
                this.FieldLabel97.Visibility = Visibility.Collapsed;
                this.ItemList98.Visibility = Visibility.Collapsed;
                this.EmptyLabel.Visibility = Visibility.Collapsed;
                for (int i = 0; i < this.ChannelList.Items.Count; i++)
                {
                    if ((Telves.Comms.Core.DataFabric.EntityFabric)(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ListItemModel)this.ChannelList.Items[i]).Tag == (Telves.Comms.Core.DataFabric.EntityFabric)added)
                    {
                        this.ChannelList.SelectedIndex = i;
                    }
                }
                this.RefreshAll();
            }
        }

        private void OnQuantityItemSelected(object sender, SelectionChangedEventArgs e)
        {
            ListView list = (ListView)sender;

            if (list.SelectedItem != null)
            {
                this.SelectedObject = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag;
                this.ResetDetailView();
                this.DesignationBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.SelectedObject).Oznaceni;
                this.FirstValueBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.SelectedObject).Nazev;
                this.DetailGroup.Header = CommonCore.Properties.Resources.sVelicina;
                this.ScrollArea.Visibility = Visibility.Visible;
                this.ScrollArea.IsEnabled = true;
                this.Panel203.Visibility = Visibility.Visible;
                this.Panel200.Visibility = Visibility.Visible;
                this.ButtonWrap.Visibility = Visibility.Visible;
                this.UpdateDefaultWarning();
                this.editState.SelectedListIndex = list.SelectedIndex;
                this.UpdateDefaultIndicators();
            }
        }

        private void OnObjectTreeRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is TextBlock)
            {
                ((TreeViewItem)((StackPanel)((TextBlock)e.OriginalSource).Parent).Parent).IsSelected = true;
            }
            if (e.OriginalSource is Image)
            {
                ((TreeViewItem)((StackPanel)((Image)e.OriginalSource).Parent).Parent).IsSelected = true;
            }
            this.OpenContextMenu();
        }

        private void OnDeviceCommandClick(object sender, RoutedEventArgs e)
        {
            DeviceCommandWindow window = new DeviceCommandWindow(this.hostWindow);
            window.ShowDialog();
        }

        private void OnCounterExchangeClick(object sender, RoutedEventArgs e)
        {
            int counterCount = 0;

            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item in this.Tree.ListOfAll(FilterCache.Default.IsTypeFiftyThreeExact))
            {
                bool counts = CommonCore.CommonParam.jeVelicinaMetrologicka(item)
                    && (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(item.Parent.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)140, (Telves.Comms.Core.Enums.TYP)99 })
                        || CommonCore.CommonParam.jeZarizeniTypHW_E3(item.Parent));
                if (counts)
                {
                    counterCount++;
                }
            }

            if (counterCount < 2)
            {
                this.hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPodminkyVymenaCitacu);
                return;
            }

            CounterExchangeDialog dialog = new CounterExchangeDialog(this.hostWindow);
            if (dialog.ShowDialog() == true)
            {
                if (this.hostWindow.CurrentAccess == ViewModes.AccessLevel.Wizard)
                {
                    this.LoadMeasurementBindings();
                    this.hostWindow.WizardNavigator.ShowPage(ViewModes.WIZZARD.ParametryPlynomeru);
                }
                if (this.hostWindow.CurrentAccess == ViewModes.AccessLevel.Expert && this.ComponentToggleTwo.IsChecked == true)
                {
                    this.LoadMeasurementBindings();
                    this.OnSetupItemClick(this.ActionButton54, null);
                }
                if ((object)this.Tree.SelectedNode != null)
                {
                    this.RefreshForObject(this.SelectedObject);
                }
            }
        }

        private void OnCounterUnitClick(object sender, RoutedEventArgs e)
        {
            CounterUnitDialog dialog = new CounterUnitDialog(this);
            if (dialog.ShowDialog() == true)
            {
                this.LoadMeter((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(object)this.SelectedObject);
            }
        }

        private void OnSaveParametersClick(object sender, RoutedEventArgs e)
        {
            if ((object)this.Tree == null)
            {
                this.hostWindow.ShowErrorMessage(CommonCore.Properties.Resources.sParametryPrazdne);
                return;
            }

            this.WriteVersionInfo(this.Tree);
            this.Tree.Zkontroluj((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST)null);
            if (this.Tree.ListChyb.Count > 0
                && this.hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sParChyby + ResourceStrings.Get(-103268089) + CommonCore.Properties.Resources.sPokracovat) != (Telves.Comms.Core.DataFabric.PARAM.EventReturn)1)
            {
                return;
            }

            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.InitialDirectory = this.hostWindow.ParameterDirectory;
            dialog.FileName = this.hostWindow.BuildFileName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, this.hostWindow.CurrentStructure);
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && this.hostWindow.LastParameterFile != string.Empty)
            {
                dialog.InitialDirectory = Path.GetDirectoryName(this.hostWindow.LastParameterFile);
                dialog.FileName = Path.GetFileName(this.hostWindow.LastParameterFile);
            }
            dialog.ValidateNames = true;
            dialog.DefaultExt = ResourceStrings.Get(-103227749);
            dialog.Filter = ResourceStrings.Get(-103283444);
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                dialog.Filter = ResourceStrings.Get(-103227755);
            }

            if (dialog.ShowDialog() == true)
            {
                try
                {
                    if (dialog.FilterIndex == 1)
                    {
                        Telves.Comms.Core.Logs.FilePar.WriteParamToFilePar(this.Tree, dialog.FileName);
                        this.hostWindow.ShowTitledMessage(CommonCore.Properties.Resources.sPrikazProveden, dialog.FileName);
                    }
                    if (dialog.FilterIndex == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        File.WriteAllText(dialog.FileName, new Telves.Comms.Core.DataFabric.PARAM.TreeStructureXML().ParamAsXML(this.Tree));
                        this.hostWindow.ShowTitledMessage(CommonCore.Properties.Resources.sPrikazProveden, dialog.FileName);
                    }
                    this.ApplySelection();
                }
                catch (Exception ex)
                {
                    this.hostWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                }
            }
        }

        private void OnSaveAndCheckClick(object sender, RoutedEventArgs e)
        {
            this.SaveAndNotify();
            this.WarnPaddedLabels();
        }

        private void OnReportsClick(object sender, RoutedEventArgs e)
        {
            this.BuildReport();
            this.BuildValueReport();
            this.ShowValueDetails();
            this.ShowObjectDetails();
        }
    }
}
