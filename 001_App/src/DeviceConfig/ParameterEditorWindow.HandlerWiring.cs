/*
 * Connects the parameter editor window's tabs, expanders, lists, tree, menus, combos, text boxes
 * and checkboxes to their handlers, and holds a few small handlers of its own. Controls are
 * subscribed in groups, and many share one handler, such as OnRefreshClick, OnLoadClick,
 * OnComboSelectionChanged or HandleFieldTextChanged, so those handlers must tell controls apart by
 * sender. Each ListView gets one routed handler that catches clicks on its column headers.
 * AttachEventHandlers must run once, after the named controls exist; a second call would subscribe
 * every handler again, so each event would run it twice.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Subscribes every handler in one pass. A null control in any array throws
        /// NullReferenceException and stops the remaining subscriptions.
        /// </summary>
        private void AttachEventHandlers()
        {
            // This is the bubbling KeyDown event, so a key that a focused child has already marked
            // handled does not reach OnPreviewKeyDown.
            KeyDown += OnPreviewKeyDown;
            // Binding is by index, not by command. The first CommandBinding goes to the general
            // handler and the second closes the window, so reordering the bindings swaps these
            // behaviours, and having fewer than two throws ArgumentOutOfRangeException.
            CommandBindings[0].Executed += OnCommandExecuted;
            CommandBindings[1].Executed += OnCloseCommandExecuted;

            // Click fires on every user click, including one that unchecks a tab, but not when
            // IsChecked is set in code. OnColumnListSelectionChanged also calls OnTabChecked
            // directly with null event args.
            foreach (ToggleButton tab in new ToggleButton[] { OverviewTab, ReadingsTab, TreeTab, PeriodsTab, AddressTab, ChannelTab, ExportTab, ArchiveTab, ArchiveListTab, TypeTab })
                tab.Click += OnTabChecked;

            // PreviewMouseDown tunnels, so HidePanelOnMouseDown runs before the expander's own
            // header handles the press.
            foreach (Expander expander in new Expander[] { GeneralExpander, AdvancedExpander, ExtraExpander, ThirdExpander, FourthExpander })
            {
                expander.PreviewMouseDown += HidePanelOnMouseDown;
                expander.Expanded += OnExpanderExpanded;
            }

            // All ten buttons share OnExpanderButtonClick, which has to work out the action from
            // the sender.
            foreach (Button button in new Button[] { GeneralAddButton, GeneralRemoveButton, GeneralResetButton, AdvancedAddButton, AdvancedRemoveButton, ActionButton, ExtraAddButton, ExtraRemoveButton, ThirdAddButton, FourthAddButton })
                button.Click += OnExpanderButtonClick;

            ChildList.SelectionChanged += OnAnalogSelectionChanged;
            AttachColumnHeaderClick(ChildList);

            // The same OnRefreshClick is attached to this group and to the two button groups
            // below, so the three groups share one refresh path.
            foreach (Button button in new Button[] { SecondaryButton1, SecondaryButton2, SecondaryButton3, SecondaryButton4, SecondaryButton5, SecondaryButton6 })
                button.Click += OnRefreshClick;

            foreach (ToggleButton toggle in new ToggleButton[] { PeriodToggle1, PeriodToggle2, PeriodToggle3, PeriodToggle4, PeriodToggle5, PeriodToggle6 })
                toggle.Click += OnPeriodToggleClick;

            // PeriodList and ArchiveSourceList both use OnItemSelectionChanged.
            PeriodList.SelectionChanged += OnItemSelectionChanged;
            AttachColumnHeaderClick(PeriodList);

            foreach (Button button in new Button[] { TertiaryButton1, TertiaryButton2, TertiaryButton3, TertiaryButton4, TertiaryButton5, TertiaryButton6 })
                button.Click += OnRefreshClick;

            ColumnList.SelectionChanged += OnColumnListSelectionChanged;
            AttachColumnHeaderClick(ColumnList);

            foreach (ToggleButton toggle in new ToggleButton[] { ListToggle1, AltViewToggle, ListToggle3, ListToggle4 })
                toggle.Click += OnListToggleClick;

            // ListButton shares OnLoadClick with the settings and host buttons wired further down.
            ListButton.Click += OnLoadClick;

            foreach (ToggleButton toggle in new ToggleButton[] { DataArchiveToggle, DailyArchiveToggle, DetailToggle3, BillingArchiveToggle, BinaryInstantToggle, DetailToggle6, DetailToggle7, ActionFlagToggle, ControlDeviceToggle, AnalogValueToggle, DetailToggle11 })
                toggle.Click += OnDetailToggleClick;

            AttachColumnHeaderClick(DetailList);

            // Two separate toggles lead to the same archive handler.
            ArchiveToggle.Click += OnArchiveToggleClick;
            DetailFooterToggle2.Click += OnArchiveToggleClick;

            ArchiveSourceList.SelectionChanged += OnItemSelectionChanged;
            AttachColumnHeaderClick(ArchiveSourceList);

            ArchiveList.SelectionChanged += OnSetpointSelectionChanged;
            AttachColumnHeaderClick(ArchiveList);

            foreach (Button button in new Button[] { ArchiveAddButton, ArchiveEditButton, ArchiveRemoveButton, ArchiveMoveUpButton, ArchiveMoveDownButton, DetailButton6 })
                button.Click += OnRefreshClick;

            foreach (ToggleButton toggle in new ToggleButton[] { OptionsToggle1, EnableToggle, OptionsToggle3, OptionsToggle4, OptionsToggle5, OptionsToggle6 })
                toggle.Click += OnOptionsToggleClick;

            OptionsList.SelectionChanged += OnPointSelectionChanged;
            AttachColumnHeaderClick(OptionsList);

            NodeTree.SelectedItemChanged += OnTreeSelectedItemChanged;
            NodeTree.MouseRightButtonDown += OnTreeRightClick;
            NodeTree.PreviewKeyDown += OnTreePreviewKeyDown;

            // All 72 context-menu items share one click handler, which must identify the item from
            // the sender.
            foreach (MenuItem item in new MenuItem[]
            {
                NodeMenuItem01, NodeMenuItem02, NodeMenuItem03, NodeMenuItem04, NodeMenuItem05, NodeMenuItem06, NodeMenuItem07, NodeMenuItem08,
                NodeMenuItem09, NodeMenuItem10, NodeMenuItem11, NodeMenuItem12, NodeMenuItem13, NodeMenuItem14, NodeMenuItem15, NodeMenuItem16,
                NodeMenuItem17, NodeMenuItem18, NodeMenuItem19, NodeMenuItem20, NodeMenuItem21, NodeMenuItem22, NodeMenuItem23, NodeMenuItem24,
                NodeMenuItem25, NodeMenuItem26, NodeMenuItem27, NodeMenuItem28, NodeMenuItem29, NodeMenuItem30, NodeMenuItem31, NodeMenuItem32,
                NodeMenuItem33, NodeMenuItem34, NodeMenuItem35, NodeMenuItem36, NodeMenuItem37, NodeMenuItem38, NodeMenuItem39, NodeMenuItem40,
                NodeMenuItem41, NodeMenuItem42, NodeMenuItem43, NodeMenuItem44, NodeMenuItem45, NodeMenuItem46, NodeMenuItem47, NodeMenuItem48,
                NodeMenuItem49, NodeMenuItem50, NodeMenuItem51, NodeMenuItem52, NodeMenuItem53, NodeMenuItem54, NodeMenuItem55, NodeMenuItem56,
                NodeMenuItem57, NodeMenuItem58, NodeMenuItem59, NodeMenuItem60, NodeMenuItem61, NodeMenuItem62, NodeMenuItem63, NodeMenuItem64,
                NodeMenuItem65, NodeMenuItem66, NodeMenuItem67, NodeMenuItem68, NodeMenuItem69, NodeMenuItem70, NodeMenuItem71, NodeMenuItem72
            })
                item.Click += OnNodeMenuItemClick;

            HistoryList.SelectionChanged += OnHistorySelectionChanged;
            AttachColumnHeaderClick(HistoryList);

            // Only Checked is handled, so the handler runs for the option that becomes selected
            // and never for the one that loses its check.
            foreach (RadioButton radio in new RadioButton[] { HistoryRadio1, HistoryRadio2, HistoryRadio3 })
                radio.Checked += OnHistoryRadioChecked;

            PreviewText.TextChanged += OnPreviewTextChanged;
            PreviewText.PreviewKeyDown += OnPreviewTextKeyDown;

            // These radio buttons are wired through Checked even though the handler is named for a
            // click, so it runs only when a radio becomes checked.
            FormatRadio1.Checked += OnModeButtonClick;
            FormatRadio2.Checked += OnModeButtonClick;

            foreach (ToggleButton toggle in new ToggleButton[] { FormatToggle1, FormatToggle2, FormatToggle3, FormatToggle4, FormatToggle5 })
                toggle.Click += OnFormatToggleClick;

            // Every combo in this list gets the shared selection handler and the shared
            // PreviewKeyDown handler. The period combos below get their own selection handler but
            // the same key handler.
            foreach (ComboBox combo in new ComboBox[]
            {
                ChannelNumberBox, ObjectTypeCombo, SecondaryAddressCombo, FlowInputCombo, DigitCombo, InverseDigitCombo, ModeComboBox,
                DeviceTypeCombo, DecimalCombo, SecondarySelectorCombo, RegionComboBox, ScaleSelector, AddressSelector, SettingsCombo14,
                DensityConversionCombo, CombustionHeatCombo, ChannelSelector, SettingsCombo18, ModeSelector, BaudRateCombo, ActiveLevelCombo,
                BaudRateMirrorCombo, ProtocolCombo, ProtocolOptionCombo, LanguageCombo, SettingsCombo26, SettingsCombo27, SettingsCombo28,
                SettingsCombo29, SettingsCombo30, DayCombo, MonthCombo, ArchivePeriodCombo, DstCombo, AuxiliaryCombo, DisplayCombo,
                SettingsCombo37, SettingsCombo38, FirstCriterionSelector, SecondCriterionSelector, SettingsCombo41, SettingsCombo42,
                SettingsCombo43, ModemProtocolCombo, ParentNodeCombo, ModeComboBox2, DiagnosticPeriodCombo, SettingsCombo48,
                SettingsCombo49, AuthenticationCombo, ActionCombo, ActionOnChangeCombo, ActionExtraCombo, FormatCombo, ExtraOptionCombo
            })
            {
                combo.SelectionChanged += OnComboSelectionChanged;
                combo.PreviewKeyDown += OnComboPreviewKeyDown;
            }

            // FlowInputCombo also gets a tunnelling mouse-down handler, which runs before the
            // combo opens its drop-down.
            FlowInputCombo.PreviewMouseDown += OnComboPreviewMouseDown;

            // These four combos also react to the drop-down opening and closing, in addition to
            // selection changes.
            foreach (ComboBox combo in new ComboBox[] { FirstPeriodCombo, SecondPeriodCombo, FirstEncoderCombo, SecondEncoderCombo })
            {
                combo.SelectionChanged += OnPeriodComboSelectionChanged;
                combo.DropDownClosed += OnPeriodComboDropDownClosed;
                combo.DropDownOpened += OnPeriodComboDropDownOpened;
                combo.PreviewKeyDown += OnComboPreviewKeyDown;
            }

            // TextChanged fires for user edits and also for Text assignments made in code, so
            // loading values into these boxes also runs HandleFieldTextChanged.
            foreach (TextBox box in new TextBox[]
            {
                SettingsText1, NameBox, AliasText, UnitsBox, DigitBox, InverseDigitBox, DigitText, SerialBox, MaxFlowBox, MinFlowBox,
                SettingsText12, SettingsText13, SettingsText14, SettingsText15, SettingsText16, SettingsText17, SettingsText18,
                SettingsText19, SettingsText20, SettingsText21, SettingsText22, SettingsText23, SettingsText24, SettingsText25,
                SettingsText26, SettingsText27, SettingsText28, SettingsText29, SettingsText30, SettingsText31, SettingsText32,
                SettingsText33, SettingsText34, SettingsText35, MinRangeBox, MaxRangeBox, SettingsText39, SettingsText40, NameTextBox,
                ExpressionTextBox, ChannelValueBox, SettingsText44, ModeValueBox, LogOffText, LogOnText, DurationText, CutOutTimeBox,
                ReleaseTimeBox, SettingsText54, SettingsText63, SettingsText64, SettingsText65, SettingsText66, DurationBox,
                SettingsText68, SettingsText69, SettingsText70, SettingsText71, SettingsText72, SettingsText73, SettingsText74,
                RangeText, SettingsText76, SettingsText77, SettingsText78, SettingsText79, SettingsText80, ErrorTextBox,
                ErrorMessageTextBox, SettingsText83, SettingsText84, SettingsText85, MathExpressionText, AddressText, SettingsText88,
                PasswordText, PathText, FileNameText, Address1Box, Address2Box, PhoneBox
            })
                box.TextChanged += HandleFieldTextChanged;

            // Checked and Unchecked both go to the same handler, so it has to read IsChecked to
            // learn the new state.
            foreach (CheckBox check in new CheckBox[]
            {
                SettingsCheck1, SettingsCheck2, SettingsCheck3, SettingsCheck4, CutOutEnabledCheck, NoReleaseCheck, SettingsCheck7,
                SettingsCheck8, SettingsCheck9, SettingsCheck10, CriterionCheck, SettingsCheck12, SettingsCheck13, ExcludeCheckBox,
                EnableCheckBox, SecondaryCheckBox, ErrorCheckBox, EnabledCheckBox, ChangeFlagCheck, FlagCheckBox, Choice1CheckBox,
                Choice2CheckBox, Choice4CheckBox, Choice8CheckBox, Choice16CheckBox, Choice32CheckBox
            })
            {
                check.Checked += OnCheckBoxChanged;
                check.Unchecked += OnCheckBoxChanged;
            }

            // Two buttons share OnSettingsButtonClick, while the next three each have their own
            // action.
            SettingsButton1.Click += OnSettingsButtonClick;
            SettingsButton2.Click += OnSettingsButtonClick;
            SettingsButton3.Click += EditName;
            SettingsButton4.Click += EditExpression;
            AddNodeButton.Click += PopulateSourceItems;
            FlagEightButton.Click += OnFlagButtonClick;
            FlagSixteenButton.Click += OnFlagButtonClick;

            foreach (RadioButton radio in new RadioButton[] { SettingsRadio4, SettingsRadio5, SettingsRadio6 })
                radio.Checked += OnSettingsRadioChecked;

            AttachColumnHeaderClick(SettingsList1);
            AttachColumnHeaderClick(SettingsList2);

            foreach (RadioButton radio in new RadioButton[] { FirstModeRadio, SecondModeRadio, CounterOptionOne, CounterOptionTwo, CounterOptionThree })
                radio.Checked += OnStatisticsRadioChecked;

            // These fourteen buttons join ListButton on the shared OnLoadClick handler.
            foreach (Button button in new Button[]
            {
                SettingsButton9, SettingsButton10, SettingsButton11, SettingsButton15, SettingsButton17, SettingsButton18, SettingsButton19,
                SettingsButton20, SettingsButton21, FirstCorrectionButton, SecondCorrectionButton, SettingsButton25, SettingsButton26, HostButton2
            })
                button.Click += OnLoadClick;

            SettingsButton12.Click += OnObjectEditClick;
            SettingsButton14.Click += OnExtraActionClick;
            SettingsButton16.Click += OnObjectDataClick;
            SettingsButton22.Click += OnHelpClick;
            SettingsButton27.Click += OnAnalogDataClick;

            // FirstActionButton and HostButton3 share the move handler. The remaining host buttons
            // save, validate and refresh.
            FirstActionButton.Click += OnMoveButtonClick;
            HostButton3.Click += OnMoveButtonClick;
            HostButton4.Click += OnSaveClick;
            HostButton5.Click += OnValidateClick;
            HostButton6.Click += OnRefreshClick2;
        }

        /// <summary>
        /// Header clicks bubble up from the column headers as ButtonBase.ClickEvent, so one handler
        /// on the list catches them all. It also receives clicks from any other ButtonBase inside
        /// the list, and it skips clicks already marked handled.
        /// </summary>
        private void AttachColumnHeaderClick(ListView list)
        {
            list.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
        }

        private void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Turns a picked column entry into a new child node, then shows it on the Periods tab. A
        /// cleared selection returns early, before any cast of a null item.
        /// </summary>
        private void OnColumnListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ColumnList.SelectedItem == null)
                return;

            byte kind = (byte)displayState.NodeKind;
            // Selects the owner tree node of the picked entry's OBJEKTDATA before AddChildNode is
            // called. A Tag that is not an OBJEKTDATA throws InvalidCastException here.
            DeviceTree.SelectedNode = ((OBJEKTDATA)((ListEntry)ColumnList.SelectedItem).Tag).OwnerTreeNodeStructure;
            ListEntry selected = (ListEntry)ColumnList.SelectedItem;
            TreeNodeStructure node = AddChildNode(GetNodeType(kind), selected.Tag, selected.GetPosition());
            // Switches to the Periods tab by calling the tab handler directly, with null args.
            OnTabChecked(PeriodsTab, null);
            // Selects the last period as a fallback. An empty list gives -1, which clears the
            // selection.
            PeriodList.SelectedIndex = PeriodList.Items.Count - 1;
            LoadingLabel.Visibility = Visibility.Collapsed;
            ColumnList.Visibility = Visibility.Collapsed;
            ColumnLabel.Visibility = Visibility.Collapsed;

            // Finds the entry matching the new node by Typ and Cislo and selects it. Because the
            // loop does not break, the last match wins, and with no match the fallback selection
            // stays. Every entry's Tag must be an OBJEKTCISLODATA, or the cast throws.
            for (int i = 0; i < PeriodList.Items.Count; i++)
            {
                OBJEKTCISLODATA item = (OBJEKTCISLODATA)((ListEntry)PeriodList.Items[i]).Tag;
                OBJEKTCISLODATA added = (OBJEKTCISLODATA)node.Tag;
                if (item.Typ == added.Typ && item.Cislo == added.Cislo)
                    PeriodList.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Steps through the history list from the preview box. Example: with index 2, Up gives 1,
        /// and at 0 Up leaves it at 0. Down adds one with no upper check. It reads the live key
        /// state instead of e.Key and never sets e.Handled, so the key still reaches the text box.
        /// </summary>
        private void OnPreviewTextKeyDown(object sender, KeyEventArgs e)
        {
            // With nothing selected, the first key press only selects the first history entry.
            if (HistoryList.SelectedIndex == -1)
            {
                HistoryList.SelectedIndex = 0;
                return;
            }

            if (Keyboard.IsKeyDown(Key.Up) && HistoryList.SelectedIndex != 0)
                HistoryList.SelectedIndex = HistoryList.SelectedIndex - 1;

            if (Keyboard.IsKeyDown(Key.Down))
                HistoryList.SelectedIndex = HistoryList.SelectedIndex + 1;
        }

        /// <summary>
        /// The dialog is built from the owner, the tree and the current data, and is shown modally
        /// only if it reports IsReady; otherwise it is dropped without any message.
        /// </summary>
        private void OnObjectEditClick(object sender, RoutedEventArgs e)
        {
            ObjectEditDialog dialog = new ObjectEditDialog(owner, DeviceTree, CurrentData);
            if (dialog.IsReady)
                dialog.ShowDialog();
        }

        private void OnObjectDataClick(object sender, RoutedEventArgs e)
        {
            // The direct cast requires CurrentData to be an OBJEKTDATA, or InvalidCastException is
            // thrown.
            OpenObjectData((OBJEKTDATA)CurrentData);
        }

        private void OnAnalogDataClick(object sender, RoutedEventArgs e)
        {
            // CurrentData must be an ANALOGDATA for this cast to succeed; the dialog is then shown
            // modally.
            AnalogDataDialog dialog = new AnalogDataDialog((ANALOGDATA)CurrentData);
            dialog.ShowDialog();
        }

        private void OnValidateClick(object sender, RoutedEventArgs e)
        {
            // Validation is handled entirely by BuildValidationMessage; this handler only forwards
            // the click.
            BuildValidationMessage();
        }
    }
}
