/*
 * Fills the parameter editor window from the root node of DeviceTree, but only when that node's
 * type passes the PARAM.Umi_ELCOR3 check; otherwise it passes a message to the presenter and
 * clears presenter.dst. The root node's Tag supplies the addresses, default temperature unit,
 * calculation norm and language. DeviceTree.KonstParametry supplies the software type, which
 * decides which combo items are disabled, and the PristupNaData bits, which colour the access
 * notes. presenter.dts chooses between the TARIF layout and the normal one. ReadDataAsync and
 * WriteDataAsync hand their arguments to state machines and return the builder's task.
 */
#pragma warning disable 1591

namespace App.DeviceEditor {
    
    
    /// <summary>
    /// ParameterEditorWindow
    /// </summary>
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private void PopulateParameterView() {
			_ = presenter.dsf;

			// Every later read of DeviceTree.Nodes[0] in this branch assumes the tree already has
			// a root node whose Tag holds the device data. If it does not, indexing or casting
			// throws before any control is changed.
			if (Telves.Comms.Core.DataFabric.PARAM.Umi_ELCOR3(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ)) {
				// presenter.dst records whether the device was accepted. It is true here and set
				// to false in the rejecting else branch below.
				presenter.dst = true;
				bui();
				FillComboBoxes();
				cbn();

				// Only unit codes 32 to 35 add text to Label391. Each code adds its own leading
				// lookup string, then the resource name found at KONST.SJednotky[code], then a
				// shared trailing string. Any other code leaves the label unchanged. Content is
				// appended to rather than replaced, so the text accumulates if this runs again on
				// the same label.
				if ((int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka == 32) {
					Label391.Content += StringLookup.Lookup(-1721624551) + Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.SJednotky[(int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka]) + StringLookup.Lookup(-1721624529);
				}
				if ((int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka == 33) {
					Label391.Content += StringLookup.Lookup(-1721624544) + Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.SJednotky[(int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka]) + StringLookup.Lookup(-1721624529);
				}
				if ((int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka == 34) {
					Label391.Content += StringLookup.Lookup(-1721624521) + Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.SJednotky[(int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka]) + StringLookup.Lookup(-1721624529);
				}
				if ((int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka == 35) {
					Label391.Content += StringLookup.Lookup(-1721624482) + Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.SJednotky[(int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka]) + StringLookup.Lookup(-1721624529);
				}

				// Adresa1 and Adresa2 are shown as plain decimal text with no formatting.
				Address1Box.Text = ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).Adresa1.ToString();
				bit.Text = ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).Adresa2.ToString();

				// Selects the CalculationNormCombo item whose int Tag equals PrepocetPodleNormy.
				// Each item that does not match resets the selection to -1 until a match breaks
				// the loop. If nothing matches, the combo ends with no selection. Every item's Tag
				// must be a boxed int, or the cast throws.
				for (int i = 0; i < CalculationNormCombo.Items.Count; i++) {
					if ((int)((System.Windows.Controls.ComboBoxItem)CalculationNormCombo.Items[i]).Tag == (int)((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).PrepocetPodleNormy) {
						CalculationNormCombo.SelectedIndex = i;
						break;
					} else {
						CalculationNormCombo.SelectedIndex = -1;
					}
				}

				// RefreshFromSettings runs after the root values are loaded and before the
				// software-type rules below adjust the controls.
				RefreshFromSettings();

				// Only software types 19 and 21 set IsPlainText and StatusText. Any other type
				// leaves both as they were.
				if (Telves.Comms.Core.DataFabric.PARAM.DejTypSW(DeviceTree.KonstParametry) == 19) {
					IsPlainText = true;
					StatusText.Text = ResourceStrings.hhb();
				}
				if (Telves.Comms.Core.DataFabric.PARAM.DejTypSW(DeviceTree.KonstParametry) == 21) {
					IsPlainText = false;
					StatusText.Text = ResourceStrings.hcr();

					// For type 21, items tagged 11 or -11 are disabled in ComboBox261 and
					// ComboBox410. They stay visible.
					for (int i = 0; i < ComboBox261.Items.Count; i++) {
						if ((int)((System.Windows.Controls.ComboBoxItem)ComboBox261.Items[i]).Tag == 11 ||
							(int)((System.Windows.Controls.ComboBoxItem)ComboBox261.Items[i]).Tag == -11) {
							((System.Windows.Controls.ComboBoxItem)ComboBox261.Items[i]).IsEnabled = false;
						}
					}
					for (int i = 0; i < ComboBox410.Items.Count; i++) {
						if ((int)((System.Windows.Controls.ComboBoxItem)ComboBox410.Items[i]).Tag == 11 ||
							(int)((System.Windows.Controls.ComboBoxItem)ComboBox410.Items[i]).Tag == -11) {
							((System.Windows.Controls.ComboBoxItem)ComboBox410.Items[i]).IsEnabled = false;
						}
					}

					// ComboBox438 gets the same 11/-11 rule, but only while bypassFilter is set.
					if (bypassFilter) {
						for (int i = 0; i < ComboBox438.Items.Count; i++) {
							if ((int)((System.Windows.Controls.ComboBoxItem)ComboBox438.Items[i]).Tag == 11 ||
								(int)((System.Windows.Controls.ComboBoxItem)ComboBox438.Items[i]).Tag == -11) {
								((System.Windows.Controls.ComboBoxItem)ComboBox438.Items[i]).IsEnabled = false;
							}
						}
					}
				}

				DefaultModeToggle.IsChecked = true;
				// Clears displayContext before use: six references become null, fifteen counters
				// become 0, and cgr becomes -1.
				displayContext.cfu = null;
				displayContext.cfv = null;
				displayContext.cfw = null; 
				displayContext.cfx = null;
				displayContext.cfy = null;
				displayContext.cga = null;

				displayContext.cgb = 0;
				displayContext.cgc = 0;
				displayContext.cgd = 0;
				displayContext.cge = 0;
				displayContext.cgf = 0;
				displayContext.cgh = 0;
				displayContext.cgj = 0;
				displayContext.cgk = 0;
				displayContext.cgl = 0;
				displayContext.cgm = 0;
				displayContext.cgn = 0;
				displayContext.cgo = 0;
				displayContext.cgp = 0;
				displayContext.cgq = 0;
				displayContext.cgi = 0;
				displayContext.cgr = -1;

				// Bit value 4 of PristupNaData allows reading and bit value 8 allows writing. Both
				// flags are only ever set to true here, so a flag already true from earlier stays
				// true. Example: PristupNaData = 12 sets both flags; 4 sets only CanRead.
				if ((DeviceTree.KonstParametry.PristupNaData & 4) == 4) {
					CanRead = true;
				}
				if ((DeviceTree.KonstParametry.PristupNaData & 8) == 8) {
					CanWrite = true;
				}
				// Each of the four flag combinations rebuilds AccessNotesBlock from scratch as two
				// label and status pairs. The first pair reports reading and the second reports
				// writing. A status is the green lookup string when the flag is set and the
				// IndianRed one when it is not.
				if (CanRead == true && CanWrite == true) {
					AccessNotesBlock.Inlines.Clear();
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ham() + StringLookup.Lookup(-1721610922) + ResourceStrings.gtg() + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624468)) { Foreground = System.Windows.Media.Brushes.Green });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721610664) + ResourceStrings.hao() + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624468)) { Foreground = System.Windows.Media.Brushes.Green });
				}

				if (CanRead == true && CanWrite == false) {
					AccessNotesBlock.Inlines.Clear();
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ham() + StringLookup.Lookup(-1721610922) + ResourceStrings.gtg() + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624468)) { Foreground = System.Windows.Media.Brushes.Green });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721610664) + ResourceStrings.hao() + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624475)) { Foreground = System.Windows.Media.Brushes.IndianRed });
				}
				if (CanRead == false && CanWrite == true) {
					AccessNotesBlock.Inlines.Clear();
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ham() + StringLookup.Lookup(-1721610922) + ResourceStrings.gtg() + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624475)) { Foreground = System.Windows.Media.Brushes.IndianRed });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721610664) + ResourceStrings.hao() + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624468)) { Foreground = System.Windows.Media.Brushes.Green });
				}
				if (CanRead == false && CanWrite == false) {
					AccessNotesBlock.Inlines.Clear();
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ham() + StringLookup.Lookup(-1721610922) + ResourceStrings.gtg() + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624475)) { Foreground = System.Windows.Media.Brushes.IndianRed });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721610664) + ResourceStrings.hao() + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					AccessNotesBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624475)) { Foreground = System.Windows.Media.Brushes.IndianRed });
				}

				// PermissionBlock is green only when both bit values 1 and 2 are set. Example:
				// PristupNaData = 3 gives green, while 1 or 2 alone gives IndianRed.
				if ((DeviceTree.KonstParametry.PristupNaData & 1) == 1 &&
					(DeviceTree.KonstParametry.PristupNaData & 2) == 2) {
					PermissionBlock.Inlines.Clear();
					PermissionBlock.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.dje_qH92ZZS4X236RGQWDYSWEWVQXYZ_ejd + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					PermissionBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624468)) { Foreground = System.Windows.Media.Brushes.Green });
				} else {
					PermissionBlock.Inlines.Clear();
					PermissionBlock.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.dje_qH92ZZS4X236RGQWDYSWEWVQXYZ_ejd + StringLookup.Lookup(-1721610922)) { Foreground = System.Windows.Media.Brushes.Black });
					PermissionBlock.Inlines.Add(new System.Windows.Documents.Run(StringLookup.Lookup(-1721624475)) { Foreground = System.Windows.Media.Brushes.IndianRed });
				}

				// The TARIF access level shows only the Basic, ReadOnly and Schedule toggles,
				// selects the root node and opens the detail panel. Every other level hides
				// BottomPanel and BasicModeToggle instead.
				if (presenter.dts == AccessMode.AccessLevel.TARIF) {
					BasicModeToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Visible;
					DefaultModeToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
					AdvancedModeToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
					ExpertModeToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
					ReadOnlyToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Visible;
					arg.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
					ScheduleToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Visible;
					AlarmToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
					LogToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
					ExportToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;

					DeviceTree.SelectedNode = DeviceTree.Nodes[0];
					DetailPanel.Visibility = System.Windows.Visibility.Visible;
					DetailToggle.IsChecked = true;
					SelectedTag = DetailToggle;
					// OnTabChecked is called directly with null event arguments so the basic tab
					// is applied as if it had been checked. This happens after DetailToggle has
					// been made the SelectedTag.
					OnTabChecked(BasicModeToggle, null);
					
					ContentScroller.Margin = new System.Windows.Thickness(0, 0, 0, 0);

					// Reads the same int column from the first row of presenter.dqt, which must
					// have at least one row. The values 0, 1 and 2 check RadioButton207,
					// RadioButton208 and FullAccessRadio. Any other value checks none of them.
					if (System.Data.DataRowExtensions.Field<int>(presenter.dqt.Rows[0], StringLookup.Lookup(-1721600896)) == 0) {
						RadioButton207.IsChecked = true;
					}
					if (System.Data.DataRowExtensions.Field<int>(presenter.dqt.Rows[0], StringLookup.Lookup(-1721600896)) == 1) {
						RadioButton208.IsChecked = true;
					}
					if (System.Data.DataRowExtensions.Field<int>(presenter.dqt.Rows[0], StringLookup.Lookup(-1721600896)) == 2) {
						FullAccessRadio.IsChecked = true;
					}
					HideMenuItem.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
					ExportMenuItem.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
					MenuItem160.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
				} else {
					BottomPanel.Visibility = System.Windows.Visibility.Collapsed;
					BasicModeToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
				}

				Label089.Content = cbd();

				// ComboBox455 keeps only the items at indices 2, 4, 6 and 7 visible and enabled;
				// every other item is collapsed and disabled. Example: with 9 items, the items at
				// 0, 1, 3, 5 and 8 are hidden.
				for (int i = 0; i < ComboBox455.Items.Count; i++) {
					if (i == 2 || i == 4 || i == 6 || i == 7) {
						((System.Windows.Controls.ComboBoxItem)ComboBox455.Items[i]).Visibility = (System.Windows.Visibility)System.Windows.Visibility.Visible;
						((System.Windows.Controls.ComboBoxItem)ComboBox455.Items[i]).IsEnabled = true;
					} else {
						((System.Windows.Controls.ComboBoxItem)ComboBox455.Items[i]).Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
						((System.Windows.Controls.ComboBoxItem)ComboBox455.Items[i]).IsEnabled = false;
					}
				}

				HeaderText.Text = ResourceStrings.dje_qHHT4EAMNB7AFSECPBGG7A5DJTZ_ejd + StringLookup.Lookup(-1721610911) + ResourceStrings.hbu() + StringLookup.Lookup(-1721610886);
				InfoLabel.Content = ResourceStrings.dje_q2JGE8PGF3DERRMTURCK7E85Y82_ejd + StringLookup.Lookup(-1721610267) + ResourceStrings.dje_q7PDFYXPWC66D6J6R9W5ZF3RHTS_ejd + StringLookup.Lookup(-1721610922);
				DescriptionBox.Text = presenter.dyq();
				cbh();
				// ExtraPanel2 is only ever made visible here, when presenter.dtm is OEM_Version
				// value 4. It is never collapsed in this method.
				if (presenter.dtm == (Telves.Comms.Core.Enums.OEM_Version)4) {
					ExtraPanel2.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Visible;
				}
				// LanguageCombo has no reset branch. If no item's Tag equals JazykPristroje, the
				// previous selection remains.
				for (int i = 0; i < LanguageCombo.Items.Count; i++) {
					if ((int)((System.Windows.Controls.ComboBoxItem)LanguageCombo.Items[i]).Tag == ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).JazykPristroje) {
						LanguageCombo.SelectedIndex = i;
						break;
					}
				}
				// Both buttons get the same tooltip text, built through presenter.ecu.
				Button711.ToolTip = presenter.ecu(ResourceStrings.dje_qKL58GRQB38YNGC4LVZLNWM3K86FL3AU5ZNTXS6JUT3LL7LU28RBQ_ejd + StringLookup.Lookup(-1721610267) + ResourceStrings.gyx());
				Button712.ToolTip = presenter.ecu(ResourceStrings.dje_qKL58GRQB38YNGC4LVZLNWM3K86FL3AU5ZNTXS6JUT3LL7LU28RBQ_ejd + StringLookup.Lookup(-1721610267) + ResourceStrings.gyx());

				// HideToggle is collapsed when presenter.dyp accepts the tree. Otherwise its
				// visibility is left untouched.
				if (presenter.dyp(DeviceTree)) {
					HideToggle.Visibility = (System.Windows.Visibility)System.Windows.Visibility.Collapsed;
				}
				cco();
			} else {
				// For a rejected device type, no controls are filled; only presenter.ebs receives
				// the resource message and presenter.dst is cleared.
				presenter.ebs(ResourceStrings.gvt());
				presenter.dst = false;
			}

			// This block runs whether or not the device type was accepted. Whenever presenter.dql
			// is set, the TARIF view action is collapsed and dql is passed to presenter.eai.
			if (presenter.dql != null) {
				presenter.ecy(this, AccessMode.ViewAction.TARIF, System.Windows.Visibility.Collapsed);
				presenter.eai(presenter.dql);
				RootPanel.ToolTip = presenter.ecu(ResourceStrings.hkc());
			}
		}
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.CompilerServices.AsyncStateMachineAttribute(typeof(ParameterEditorWindow.CommandStateMachine))]
        internal System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ReadDataAsync(object parameter) {
            // The state machine receives the window, the caller's parameter and a new typed
            // builder before Start is called. Start runs it on the calling thread until its first
            // await that is not yet complete, so the returned Task may already be finished.
            ParameterEditorWindow.CommandStateMachine stateMachine = new ParameterEditorWindow.CommandStateMachine();
            stateMachine.cgv = this;
            stateMachine.cgu = parameter;
            stateMachine.cgt = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Telves.Comms.Core.Drivers.structReadData>.Create();
            // cgs is the state field, set to -1 before Start is called.
            stateMachine.cgs = -1;
            stateMachine.cgt.Start<ParameterEditorWindow.CommandStateMachine>(ref stateMachine);
            return stateMachine.cgt.Task;
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.CompilerServices.AsyncStateMachineAttribute(typeof(ParameterEditorWindow.WriteDataStateMachine))]
        internal System.Threading.Tasks.Task WriteDataAsync(uint address, byte value) {
            // Follows the same pattern as ReadDataAsync: the window, the address and the byte
            // value are stored on the state machine, its state is set to -1, and it is started
            // through a non-generic AsyncTaskMethodBuilder. The returned Task carries no result
            // and completes when the write's state machine finishes.
            ParameterEditorWindow.WriteDataStateMachine stateMachine = new ParameterEditorWindow.WriteDataStateMachine();
            stateMachine.cek = this;
            stateMachine.cei = address;
            stateMachine.cej = value;
            stateMachine.ceh = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
            stateMachine.ceg = -1;
            stateMachine.ceh.Start<ParameterEditorWindow.WriteDataStateMachine>(ref stateMachine);
            return stateMachine.ceh.Task;
        }
    }
}
