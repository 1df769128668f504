/*
 * Drives the parameter editor window. OnModeToggled switches between the editor's screens: it
 * hides every panel, shows the one for the pressed top-level toggle, records the screen on
 * controller.CurrentScreen and replays the list and sub-toggle choices saved in selectionState.
 * SelectDefaultPeriods aligns the period combo boxes with values held in each combo's Tag object.
 * FindFreeSlot picks the lowest address from 1 to 10 not already used by a matching device node
 * under the tree's first root. Reading, writing, refreshing and tree-node loading each fill a
 * state-machine struct with the owner window, their arguments and a builder, then start it, while
 * controller, selectionState, activeList and Tree are shared across these paths.
 */
namespace ParameterEditor {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Telves.Comms.Core;
    using Telves.Comms.Core.DataFabric;
    using Telves.Comms.Core.Drivers;
    
    
    /// <summary>
    /// ParameterEditorWindow
    /// </summary>
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        /// <summary>
        /// Puts the command argument into the state machine's CurrentResult field with Owner set to
        /// this window, then starts it. The returned Task completes with the structReadData the
        /// machine sets on its builder, or faults if the machine records an exception.
        /// </summary>
        [System.Runtime.CompilerServices.AsyncStateMachineAttribute(typeof(ParameterEditorWindow.AsyncCommandStateMachine))]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        internal System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ReadDataAsync(object command) {
            ParameterEditorWindow.AsyncCommandStateMachine stateMachine = new ParameterEditorWindow.AsyncCommandStateMachine();
            stateMachine.Owner = this;
            stateMachine.CurrentResult = command;
            stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Telves.Comms.Core.Drivers.structReadData>.Create();
            // Every field, State included, must be set before Builder.Start, because Start runs
            // the machine's first step immediately on the calling thread and reads them.
            stateMachine.State = -1;
            stateMachine.Builder.Start(ref stateMachine);
            // The Task is read from the builder after Start, so a machine that finishes
            // synchronously hands back an already completed Task.
            return stateMachine.Builder.Task;
        }

        /// <summary>
        /// Uses the same start-up sequence as ReadDataAsync but carries a target address and a
        /// single byte value, and returns a plain Task, so awaiting callers learn only completion
        /// or failure.
        /// </summary>
        [System.Runtime.CompilerServices.AsyncStateMachineAttribute(typeof(ParameterEditorWindow.WriteDataStateMachine))]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        internal System.Threading.Tasks.Task WriteDataAsync(uint address, byte value) {
            ParameterEditorWindow.WriteDataStateMachine stateMachine = new ParameterEditorWindow.WriteDataStateMachine();
            stateMachine.Owner = this;
            stateMachine.Address = address;
            stateMachine.Value = value;
            stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
            stateMachine.State = -1;
            stateMachine.Builder.Start(ref stateMachine);
            return stateMachine.Builder.Task;
        }

        /// <summary>
        /// Handles every top-level screen toggle. The sender is forced to checked so that pressing
        /// the active toggle can't uncheck it. Every screen panel is then collapsed and Grid02
        /// shown, after which the branch matching the sender restores its own screen.
        /// </summary>
        private void OnModeToggled(object sender, System.Windows.RoutedEventArgs e) {
            ((System.Windows.Controls.Primitives.ToggleButton)(sender)).IsChecked = true;
            // Collapsing all panels and side elements first means each branch only has to make its
            // own parts visible; Grid02 stays the default unless a branch hides it.
            this.Grid03.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid04.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid05.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid06.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid07.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid08.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid11.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid13.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid14.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid12.Visibility = System.Windows.Visibility.Collapsed;
            this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
            this.Label05.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid02.Visibility = System.Windows.Visibility.Visible;
            this.Grid15.Visibility = System.Windows.Visibility.Collapsed;
            this.Panel11.Visibility = System.Windows.Visibility.Collapsed;
            this.Button67.Visibility = System.Windows.Visibility.Collapsed;
            // The sender was set to checked above, so each branch here is chosen by which toggle
            // raised the event. The Details screen is the only one that swaps Grid02 for Grid15
            // and shows Button67, and it sets DetailScroll flush to the top.
            if ((((sender == this.GasToggle1) 
                        && (this.GasToggle1.IsChecked == true)) 
                        && (sender == this.GasToggle1))) {
                this.Button67.Visibility = System.Windows.Visibility.Visible;
                this.DetailScroll.Margin = new System.Windows.Thickness(0, 0, 0, 0);
                this.controller.CurrentScreen = Devices.ScreenId.Details;
                // Re-checking the pressed toggle after ResetToggles keeps it checked, whatever
                // ResetToggles does to the other toggles.
                this.ResetToggles();
                this.GasToggle1.IsChecked = true;
                this.ApplyNodeDetails();
                this.Grid02.Visibility = System.Windows.Visibility.Collapsed;
                this.Grid15.Visibility = System.Windows.Visibility.Visible;
            }
            // General screen: after Grid03 and the main scroll area are shown, the last sub-toggle
            // the user chose is replayed through OnGeneralToggled with the original event args;
            // with none saved, Grid03 is left as it is.
            if ((((sender == this.GasToggle2) 
                        && (this.GasToggle2.IsChecked == true)) 
                        && (sender == this.GasToggle2))) {
                this.controller.CurrentScreen = Devices.ScreenId.General;
                this.ResetToggles();
                this.GasToggle2.IsChecked = true;
                this.Grid03.Visibility = System.Windows.Visibility.Visible;
                this.ScrollMain.Visibility = System.Windows.Visibility.Visible;
                if ((this.selectionState.LastGeneralSource != null)) {
                    this.OnGeneralToggled(this.selectionState.LastGeneralSource, e);
                }
            }
            // Periods screen: activeList points at ListPeriods so later list actions work on it.
            // The saved PeriodIndex decides both the selection and whether the detail area shows,
            // and -1 means nothing is selected, which hides it.
            if ((((sender == this.GasToggle3) 
                        && (this.GasToggle3.IsChecked == true)) 
                        && (sender == this.GasToggle3))) {
                this.controller.CurrentScreen = Devices.ScreenId.Periods;
                this.ResetToggles();
                this.GasToggle3.IsChecked = true;
                this.Grid04.Visibility = System.Windows.Visibility.Visible;
                this.LoadAnalogSignals();
                this.ScrollMain.Visibility = System.Windows.Visibility.Collapsed;
                this.activeList = this.ListPeriods;
                if ((this.selectionState.PeriodIndex == -1)) {
                    this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                }
                else {
                    this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                    this.DetailScroll.IsEnabled = true;
                }
                // SelectedItem is set from the index only when the index isn't -1, because
                // Items[-1] would throw ArgumentOutOfRangeException.
                this.ListPeriods.SelectedIndex = this.selectionState.PeriodIndex;
                if ((this.ListPeriods.SelectedIndex != -1)) {
                    this.ListPeriods.SelectedItem = this.ListPeriods.Items[this.ListPeriods.SelectedIndex];
                }
                // Channels and period buttons are refreshed after the selection is restored, so
                // they work from the restored index.
                this.RefreshChannels();
                this.RefreshPeriodButtons();
                // An empty list overrides the visibility chosen above: detail and list are hidden,
                // TextEmpty is shown and Button11 to Button15 are disabled. With items present
                // those buttons are enabled, while Button16 still depends on CanAddPeriod.
                if ((this.ListPeriods.Items.Count == 0)) {
                    this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    this.TextEmpty.Visibility = System.Windows.Visibility.Visible;
                    this.ListPeriods.Visibility = System.Windows.Visibility.Collapsed;
                    this.Button11.IsEnabled = false;
                    this.Button12.IsEnabled = false;
                    this.Button13.IsEnabled = false;
                    this.Button14.IsEnabled = false;
                    this.Button15.IsEnabled = false;
                }
                else {
                    this.ListPeriods.Visibility = System.Windows.Visibility.Visible;
                    this.Button11.IsEnabled = true;
                    this.Button12.IsEnabled = true;
                    this.Button13.IsEnabled = true;
                    this.Button14.IsEnabled = true;
                    this.Button15.IsEnabled = true;
                }
                this.Button16.IsEnabled = this.CanAddPeriod();
                // Called with null event args to sync the detail view with the restored selection,
                // so the handler must accept a null argument.
                this.OnPeriodSelectionChanged(this.ListPeriods, null);
            }
            // Sensors screen: SensorCategory 1 to 6 maps to Toggle12 to Toggle17 and to
            // SensorIndex1 to SensorIndex6, so each category keeps its own saved position. For
            // example, category 3 replays Toggle14 and selects SensorIndex3. Any other category
            // value leaves ListSensors untouched.
            if ((((sender == this.GasToggle4) 
                        && (this.GasToggle4.IsChecked == true)) 
                        && (sender == this.GasToggle4))) {
                this.controller.CurrentScreen = Devices.ScreenId.Sensors;
                this.ResetToggles();
                this.GasToggle4.IsChecked = true;
                this.Grid05.Visibility = System.Windows.Visibility.Visible;
                this.activeList = this.ListSensors;
                if ((this.selectionState.SensorCategory == 1)) {
                    // The category handler runs first, and the saved index is applied to
                    // ListSensors as it stands after that call; an index of -1 hides the detail
                    // area, and any other value shows and enables it.
                    this.OnSensorCategoryToggled(this.Toggle12, null);
                    this.ListSensors.SelectedIndex = this.selectionState.SensorIndex1;
                    if ((this.ListSensors.SelectedIndex != -1)) {
                        this.ListSensors.SelectedItem = this.ListSensors.Items[this.ListSensors.SelectedIndex];
                    }
                    if ((this.selectionState.SensorIndex1 == -1)) {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                        this.DetailScroll.IsEnabled = true;
                    }
                }
                if ((this.selectionState.SensorCategory == 2)) {
                    this.OnSensorCategoryToggled(this.Toggle13, null);
                    this.ListSensors.SelectedIndex = this.selectionState.SensorIndex2;
                    if ((this.ListSensors.SelectedIndex != -1)) {
                        this.ListSensors.SelectedItem = this.ListSensors.Items[this.ListSensors.SelectedIndex];
                    }
                    if ((this.selectionState.SensorIndex2 == -1)) {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                        this.DetailScroll.IsEnabled = true;
                    }
                }
                if ((this.selectionState.SensorCategory == 3)) {
                    this.OnSensorCategoryToggled(this.Toggle14, null);
                    this.ListSensors.SelectedIndex = this.selectionState.SensorIndex3;
                    if ((this.ListSensors.SelectedIndex != -1)) {
                        this.ListSensors.SelectedItem = this.ListSensors.Items[this.ListSensors.SelectedIndex];
                    }
                    if ((this.selectionState.SensorIndex3 == -1)) {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                        this.DetailScroll.IsEnabled = true;
                    }
                }
                if ((this.selectionState.SensorCategory == 4)) {
                    this.OnSensorCategoryToggled(this.Toggle15, null);
                    this.ListSensors.SelectedIndex = this.selectionState.SensorIndex4;
                    if ((this.ListSensors.SelectedIndex != -1)) {
                        this.ListSensors.SelectedItem = this.ListSensors.Items[this.ListSensors.SelectedIndex];
                    }
                    if ((this.selectionState.SensorIndex4 == -1)) {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                        this.DetailScroll.IsEnabled = true;
                    }
                }
                if ((this.selectionState.SensorCategory == 5)) {
                    this.OnSensorCategoryToggled(this.Toggle16, null);
                    this.ListSensors.SelectedIndex = this.selectionState.SensorIndex5;
                    if ((this.ListSensors.SelectedIndex != -1)) {
                        this.ListSensors.SelectedItem = this.ListSensors.Items[this.ListSensors.SelectedIndex];
                    }
                    if ((this.selectionState.SensorIndex5 == -1)) {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                        this.DetailScroll.IsEnabled = true;
                    }
                }
                if ((this.selectionState.SensorCategory == 6)) {
                    this.OnSensorCategoryToggled(this.Toggle17, null);
                    this.ListSensors.SelectedIndex = this.selectionState.SensorIndex6;
                    if ((this.ListSensors.SelectedIndex != -1)) {
                        this.ListSensors.SelectedItem = this.ListSensors.Items[this.ListSensors.SelectedIndex];
                    }
                    if ((this.selectionState.SensorIndex6 == -1)) {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                        this.DetailScroll.IsEnabled = true;
                    }
                }
                // Runs once after the category branches, even when none matched, so the detail
                // view follows whatever ListSensors now has selected.
                this.OnSensorSelectionChanged(this.ListSensors, null);
            }
            // Communication screen: unlike the other branches, this one replays the saved settings
            // sub-toggle before ResetToggles. It also gives DetailScroll a 10-unit top margin,
            // which stays until the Details branch sets it back to zero.
            if ((((sender == this.GasToggle5) 
                        && (this.GasToggle5.IsChecked == true)) 
                        && (sender == this.GasToggle5))) {
                this.DetailScroll.Margin = new System.Windows.Thickness(0, 10, 0, 0);
                this.controller.CurrentScreen = Devices.ScreenId.Communication;
                if ((this.selectionState.LastSettingsSource != null)) {
                    this.OnSettingsToggled(this.selectionState.LastSettingsSource, null);
                }
                // Toggle21 is collapsed when controller.IsTreeLocked reports the tree as locked.
                if (this.controller.IsTreeLocked(this.Tree)) {
                    this.Toggle21.Visibility = System.Windows.Visibility.Collapsed;
                }
                this.ResetToggles();
                this.GasToggle5.IsChecked = true;
                this.Grid06.Visibility = System.Windows.Visibility.Visible;
            }
            if ((((sender == this.GasToggle6) 
                        && (this.GasToggle6.IsChecked == true)) 
                        && (sender == this.GasToggle6))) {
                this.controller.CurrentScreen = Devices.ScreenId.Display;
                this.ResetToggles();
                this.GasToggle6.IsChecked = true;
                this.Grid07.Visibility = System.Windows.Visibility.Visible;
            }
            // Alarms screen: LoadAlarms runs before the saved alarm sub-toggle is replayed, so
            // that handler works with the freshly loaded alarms.
            if ((((sender == this.GasToggle7) 
                        && (this.GasToggle7.IsChecked == true)) 
                        && (sender == this.GasToggle7))) {
                this.controller.CurrentScreen = Devices.ScreenId.Alarms;
                this.ResetToggles();
                this.GasToggle7.IsChecked = true;
                this.Grid08.Visibility = System.Windows.Visibility.Visible;
                this.LoadAlarms();
                if ((this.selectionState.LastAlarmSource != null)) {
                    this.OnAlarmToggled(this.selectionState.LastAlarmSource, null);
                }
            }
            // Outputs screen: no saved category is restored. Each entry resets OutputCategory to 1
            // and checks Toggle33, so the test below always passes and OnOutputCategoryToggled
            // runs.
            if ((((sender == this.GasToggle8) 
                        && (this.GasToggle8.IsChecked == true)) 
                        && (sender == this.GasToggle8))) {
                this.controller.CurrentScreen = Devices.ScreenId.Outputs;
                this.ResetToggles();
                this.GasToggle8.IsChecked = true;
                this.Grid11.Visibility = System.Windows.Visibility.Visible;
                this.Toggle33.IsChecked = true;
                this.selectionState.OutputCategory = 1;
                this.activeList = this.ListOutputs;
                if ((this.selectionState.OutputCategory == 1)) {
                    this.OnOutputCategoryToggled(this.Toggle33, null);
                }
            }
            // Limits screen: PopulateTypedItems fills ListLimits before its item count decides the
            // layout. With zero items the list and detail area are hidden, TextLabel07 is shown
            // and Button26 to Button30 are disabled; otherwise the reverse.
            if ((((sender == this.GasToggle9) 
                        && (this.GasToggle9.IsChecked == true)) 
                        && (sender == this.GasToggle9))) {
                this.controller.CurrentScreen = Devices.ScreenId.Limits;
                this.ResetToggles();
                this.GasToggle9.IsChecked = true;
                this.Grid13.Visibility = System.Windows.Visibility.Visible;
                this.Panel06.Visibility = System.Windows.Visibility.Visible;
                this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                this.TextLabel07.Visibility = System.Windows.Visibility.Collapsed;
                this.ListLimits.Visibility = System.Windows.Visibility.Collapsed;
                this.activeList = this.ListLimits;
                this.PopulateTypedItems(this.ListLimits);
                this.ScrollMain.Visibility = System.Windows.Visibility.Collapsed;
                if ((this.ListLimits.Items.Count == 0)) {
                    this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    this.TextLabel07.Visibility = System.Windows.Visibility.Visible;
                    this.ListLimits.Visibility = System.Windows.Visibility.Collapsed;
                    this.Button26.IsEnabled = false;
                    this.Button27.IsEnabled = false;
                    this.Button28.IsEnabled = false;
                    this.Button29.IsEnabled = false;
                    this.Button30.IsEnabled = false;
                }
                else {
                    this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                    this.TextLabel07.Visibility = System.Windows.Visibility.Collapsed;
                    this.ListLimits.Visibility = System.Windows.Visibility.Visible;
                    this.Button26.IsEnabled = true;
                    this.Button27.IsEnabled = true;
                    this.Button28.IsEnabled = true;
                    this.Button29.IsEnabled = true;
                    this.Button30.IsEnabled = true;
                }
                // The saved LimitIndex is applied after the list is filled; unlike the periods
                // branch, SelectedItem isn't set separately here.
                this.ListLimits.SelectedIndex = this.selectionState.LimitIndex;
            }
            // Gases screen: RefreshChannels runs first, then the last gas sub-toggle among
            // Toggle37, GasToggle11, Toggle41, Toggle39 and Toggle40 is replayed, matched by
            // reference. Only the Toggle41 case also sets DetailScroll from GasIndex, with -1
            // hiding it.
            if ((((sender == this.GasToggle10) 
                        && (this.GasToggle10.IsChecked == true)) 
                        && (sender == this.GasToggle10))) {
                this.controller.CurrentScreen = Devices.ScreenId.Gases;
                this.ResetToggles();
                this.GasToggle10.IsChecked = true;
                this.Grid14.Visibility = System.Windows.Visibility.Visible;
                this.RefreshChannels();
                if ((this.selectionState.LastGasToggle == (object)this.Toggle37)) {
                    this.OnGasCategoryToggled(this.Toggle37, null);
                }
                if ((this.selectionState.LastGasToggle == (object)this.GasToggle11)) {
                    this.OnGasCategoryToggled(this.GasToggle11, null);
                }
                if ((this.selectionState.LastGasToggle == (object)this.Toggle41)) {
                    this.OnGasCategoryToggled(this.Toggle41, null);
                    if ((this.selectionState.GasIndex == -1)) {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else {
                        this.DetailScroll.Visibility = System.Windows.Visibility.Visible;
                        this.DetailScroll.IsEnabled = true;
                    }
                }
                if ((this.selectionState.LastGasToggle == (object)this.Toggle39)) {
                    this.OnGasCategoryToggled(this.Toggle39, null);
                }
                if ((this.selectionState.LastGasToggle == (object)this.Toggle40)) {
                    this.OnGasCategoryToggled(this.Toggle40, null);
                }
            }
            // Runs after every branch, whichever screen was chosen, and always against ListLimits
            // rather than activeList.
            this.UpdateListButtons(this.ListLimits);
        }
        
        /// <summary>
        /// Selects, in each period combo box, the item whose integer Tag equals the period value
        /// stored in that combo's own Tag object. ComboBoxes[0] and [1] are cast to SYSTEMDATA
        /// without checks, so a missing or other-typed Tag throws. Each search stops at the first
        /// match, and with no match the combo keeps its current SelectedIndex. For example, items
        /// tagged 1, 5 and 10 with NejmensiPerioda 5 select index 1.
        /// </summary>
        private void SelectDefaultPeriods() {
            for (int itemIndex = 0; (itemIndex < this.ComboBoxes[0].Items.Count); itemIndex = (itemIndex + 1)) {
                // Every item must be a ComboBoxItem whose Tag boxes an int; unboxing a null or
                // differently typed Tag throws.
                if ((((int)((System.Windows.Controls.ComboBoxItem)(this.ComboBoxes[0].Items[itemIndex])).Tag) == ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(this.ComboBoxes[0].Tag)).NejmensiPerioda)) {
                    this.ComboBoxes[0].SelectedIndex = itemIndex;
                    break;
                }
            }
            for (int itemIndex = 0; (itemIndex < this.ComboBoxes[1].Items.Count); itemIndex = (itemIndex + 1)) {
                if ((((int)((System.Windows.Controls.ComboBoxItem)(this.ComboBoxes[1].Items[itemIndex])).Tag) == ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(this.ComboBoxes[1].Tag)).PeriodaArchivu)) {
                    this.ComboBoxes[1].SelectedIndex = itemIndex;
                    break;
                }
            }
            // Scans every combo, 0 and 1 included, and acts on those whose Tag type passes the
            // JeTridaZdedena test against a name from StringTable. Null Tags are skipped before
            // GetType is called, and matching combos are read as ZARIZENIDATA and aligned to
            // NejmensiPerioda.
            for (int comboIndex = 0; (comboIndex < this.ComboBoxes.Count); comboIndex = (comboIndex + 1)) {
                if (((this.ComboBoxes[comboIndex].Tag != null) 
                            && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.ComboBoxes[comboIndex].Tag.GetType(), StringTable.Get(228630210)))) {
                    for (int itemIndex = 0; (itemIndex < this.ComboBoxes[comboIndex].Items.Count); itemIndex = (itemIndex + 1)) {
                        if ((((int)((System.Windows.Controls.ComboBoxItem)(this.ComboBoxes[comboIndex].Items[itemIndex])).Tag) == ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(this.ComboBoxes[comboIndex].Tag)).NejmensiPerioda)) {
                            this.ComboBoxes[comboIndex].SelectedIndex = itemIndex;
                            break;
                        }
                    }
                }
            }
            // A second pass with a different StringTable name treats matching Tags as
            // CITACPERIODAMERENIDATA and aligns them to PeriodaMereni; for a combo that passes
            // both tests, this pass sets the selection last.
            for (int comboIndex = 0; (comboIndex < this.ComboBoxes.Count); comboIndex = (comboIndex + 1)) {
                if (((this.ComboBoxes[comboIndex].Tag != null) 
                            && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.ComboBoxes[comboIndex].Tag.GetType(), StringTable.Get(228642280)))) {
                    for (int itemIndex = 0; (itemIndex < this.ComboBoxes[comboIndex].Items.Count); itemIndex = (itemIndex + 1)) {
                        if ((((int)((System.Windows.Controls.ComboBoxItem)(this.ComboBoxes[comboIndex].Items[itemIndex])).Tag) == ((Telves.Comms.Core.DataFabric.PARAM.CITACPERIODAMERENIDATA)(this.ComboBoxes[comboIndex].Tag)).PeriodaMereni)) {
                            this.ComboBoxes[comboIndex].SelectedIndex = itemIndex;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Refresh button handler started on an AsyncVoidMethodBuilder, so no Task goes back to WPF
        /// and the click returns once the first step suspends or finishes. An exception escaping
        /// the machine is raised on the captured synchronization context rather than returned to
        /// the caller. Sender and event args are stored in the machine for its use.
        /// </summary>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.CompilerServices.AsyncStateMachineAttribute(typeof(ParameterEditorWindow.RefreshStateMachine))]
        private void OnRefreshClicked(object sender, System.Windows.RoutedEventArgs e) {
            ParameterEditorWindow.RefreshStateMachine stateMachine = new ParameterEditorWindow.RefreshStateMachine();
            stateMachine.Owner = this;
            stateMachine.Sender = sender;
            stateMachine.EventArgs = e;
            stateMachine.Builder = System.Runtime.CompilerServices.AsyncVoidMethodBuilder.Create();
            stateMachine.State = -1;
            stateMachine.Builder.Start(ref stateMachine);
        }
        
        /// <summary>
        /// Starts a state machine that carries a nullable node type, and returns a Task that
        /// completes with the TreeNodeStructure the machine produces. A null nodeType is passed
        /// through as it is.
        /// </summary>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.CompilerServices.AsyncStateMachineAttribute(typeof(ParameterEditorWindow.TreeLoadStateMachine))]
        private System.Threading.Tasks.Task<Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure> LoadTreeNodeAsync(System.Nullable<Telves.Comms.Core.Enums.TYP> nodeType) {
            ParameterEditorWindow.TreeLoadStateMachine stateMachine = new ParameterEditorWindow.TreeLoadStateMachine();
            stateMachine.Owner = this;
            stateMachine.NodeType = nodeType;
            stateMachine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure>.Create();
            stateMachine.State = -1;
            stateMachine.Builder.Start(ref stateMachine);
            return stateMachine.Builder.Task;
        }

        /// <summary>
        /// Returns the lowest address from 1 to 10 not already held by a TYP_MAGNOX or
        /// TYP_MAGNOX_ENCO node directly under Tree.Nodes[0] in the same mode. Group 0 selects mode
        /// 0 and any other group selects mode 1. For example, if nodes in the chosen mode use
        /// addresses 1, 2 and 4, the free set is 3 and 5 to 10, and the result is 3.
        /// </summary>
        private byte FindFreeSlot(byte group) {
            byte mode = 0;
            if ((group == 0)) {
                mode = 0;
            }
            else {
                mode = 1;
            }
            // Duplicate addresses in this list do no harm, because Except yields each remaining
            // value only once.
            System.Collections.Generic.List<int> usedAddresses = new System.Collections.Generic.List<int>();
            usedAddresses.Clear();
            for (int nodeIndex = 0; (nodeIndex < this.Tree.Nodes[0].Nodes.Count); nodeIndex = (nodeIndex + 1)) {
                // Only the two Magnox node types count; other children of the first root never
                // block an address.
                if (((this.Tree.Nodes[0].Nodes[nodeIndex].Tag.Typ == Telves.Comms.Core.Enums.TYP.TYP_MAGNOX) 
                            || (this.Tree.Nodes[0].Nodes[nodeIndex].Tag.Typ == Telves.Comms.Core.Enums.TYP.TYP_MAGNOX_ENCO))) {
                    // Bits 3 and 4 of BitControl (mask 24) give the node's mode, from 0 to 3. For
                    // example, BitControl 10 gives 10 & 24 = 8, and 8 shifted right by 3 is 1.
                    // Nodes in mode 2 or 3 match neither group, so their addresses stay available.
                    if ((((((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)((object)this.Tree.Nodes[0].Nodes[nodeIndex].Tag)).BitControl & 24) >> 3) 
                                == mode)) {
                        // The same Tag is read again as TLAKELGASDATA to get Adresa, so these
                        // nodes' Tags must cast to both ZARIZENIDATA and TLAKELGASDATA.
                        usedAddresses.Add((int)((Telves.Comms.Core.DataFabric.PARAM.TLAKELGASDATA)((object)this.Tree.Nodes[0].Nodes[nodeIndex].Tag)).Adresa);
                    }
                }
            }
            // Except keeps the order of Range, so the first remaining value is the smallest free
            // address.
            System.Collections.Generic.IEnumerable<int> freeAddresses = System.Linq.Enumerable.Except(System.Linq.Enumerable.Range(1, 10), usedAddresses);
            // When all ten addresses are taken, First throws InvalidOperationException.
            // Convert.ToByte can't overflow here, since no value exceeds 10.
            byte result = System.Convert.ToByte(System.Linq.Enumerable.First(freeAddresses));
            return result;
        }
    }
}
