/*
 * Validates the parameter editor and drives which of its panels are visible.
 * BuildValidationMessage commits pending edits and walks the TreeNodes slots, adding signal errors
 * or per-slot coefficient errors. It then adds the errors from ValidateParameters and, for devices
 * that are not simple, the owner's device errors, and reports the result through the owner. The
 * other methods store the running assembly's file version in the tree's system data, open the
 * expression and name dialogs, refill and select source items, and show or hide panel groups for
 * the chosen mode and the current checkbox states.
 */
using System.Windows;
using System.Windows.Controls;

namespace DeviceConfig
{
	public sealed partial class ParameterEditorWindow : Window
	{
		/// <summary>
		/// Builds one string in a fixed order: slot checks, then the ValidateParameters errors,
		/// then the owner's device errors. An empty result is reported as a status line and
		/// anything else as errors. The detail view may be refreshed afterwards.
		/// </summary>
		internal void BuildValidationMessage()
		{
			string message = string.Empty;
			// This runs before any slot is read, so the checks below see whatever
			// CommitPendingEdits has written back.
			CommitPendingEdits();
			// Each index from 0 to 9 selects its own check in the switch below. Slots past 9 reach
			// default and add nothing unless they hold a signal node.
			for (int index = 0; index < TreeNodes.Length; index++)
			{
				Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure node = TreeNodes[index];
				// A null slot is never a signal, so the index-based cases below run for null slots
				// as well as for non-null slots whose Tag type JeTridaZdedena rejects.
				bool isSignal = node != null
					&& Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(node.Tag.GetType(), Localizer.GetString(857962400));
				if (isSignal)
				{
					// A signal is reported only when its tag is not excluded and the owner
					// requires a signal check for this tree. DejNazev supplies its name, and
					// DejCelouZnackuPromennych with mode 2 and the tag's OwnerTreeNodeStructure
					// supplies its full label.
					if (!Common.IsExcluded(node.Tag) && owner.RequiresSignalCheck(DeviceTree))
					{
						message = message + UiLabels.SignalErrorPrefix
							+ Localizer.GetString(857960165)
							+ Telves.Comms.Core.DataFabric.PARAM.DejNazev(node.Tag)
							+ Localizer.GetString(857959509)
							+ Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(
								node.Tag,
								(Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH)2,
								((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)node.Tag).OwnerTreeNodeStructure,
								false)
							+ Localizer.GetString(857959509)
							+ UiLabels.SignalErrorMiddle
							+ Localizer.GetString(857960165)
							+ UiLabels.SignalErrorSuffix
							+ Localizer.GetString(857957951);
					}
				}
				else
				{
					switch (index)
					{
						// Slot 0 always adds the first-coefficient value line, whether or not the
						// slot holds a node.
						case 0:
							message = message + UiLabels.FirstCoefficientLabel
								+ Localizer.GetString(857960474)
								+ UiLabels.NodeErrorText()
								+ Localizer.GetString(857960165)
								+ UiLabels.ValueLabel
								+ Localizer.GetString(857957951);
							break;
						case 1:
							// Slot 1 does not use its own entry. It looks up the node of TYP 36
							// with byte argument 1 in DeviceTree.Nodes and reports it under the
							// same exclusion and owner checks as the signal branch above.
							Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure signalNode = Telves.Comms.Core.DataFabric.PARAM.GetNodeStructure(
								(System.Collections.IList)DeviceTree.Nodes,
								(Telves.Comms.Core.Enums.TYP)36, (byte)1);
							if (signalNode != null && !Common.IsExcluded(signalNode.Tag))
							{
								if (owner.RequiresSignalCheck(DeviceTree))
								{
									message = message + UiLabels.SignalErrorPrefix
										+ Localizer.GetString(857960165)
										+ Telves.Comms.Core.DataFabric.PARAM.DejNazev(signalNode.Tag)
										+ Localizer.GetString(857959509)
										+ Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(
											signalNode.Tag,
											(Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH)2,
											((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)signalNode.Tag).OwnerTreeNodeStructure,
											false)
										+ Localizer.GetString(857959509)
										+ UiLabels.SignalErrorMiddle
										+ Localizer.GetString(857960165)
										+ UiLabels.SignalErrorSuffix
										+ Localizer.GetString(857957951);
								}
							}
							break;
						// Cases 2 to 9 come in pairs. Even cases test TreeNodes[0] and add a
						// first-coefficient line, and odd cases test TreeNodes[1] and add a
						// second-coefficient line, each only when that coefficient slot is
						// non-null.
						case 2:
							if (TreeNodes[0] != null)
							{
								message = message + UiLabels.FirstCoefficientLabel
									+ Localizer.GetString(857960474)
									+ UiLabels.NodeErrorText()
									+ Localizer.GetString(857960165)
									+ UiLabels.NotDefinedText
									+ Localizer.GetString(857957951);
							}
							break;
						case 3:
							if (TreeNodes[1] != null)
							{
								message = message + UiLabels.SecondCoefficientLabel
									+ Localizer.GetString(857960474)
									+ UiLabels.NodeErrorText()
									+ Localizer.GetString(857960165)
									+ UiLabels.NotDefinedText
									+ Localizer.GetString(857957951);
							}
							break;
						// Cases 4 and 5 cast the coefficient tag to KOEFPREPDATA and test the bit
						// of value 4 in ZpusobVypoctu. Cases 6 and 7 test the bit of value 8. For
						// example, ZpusobVypoctu 12 (8 + 4) makes both the zero-value case and the
						// input case add a line.
						case 4:
							if (TreeNodes[0] != null
								&& (((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)TreeNodes[0].Tag).ZpusobVypoctu & 4) != 0)
							{
								message = message + UiLabels.FirstCoefficientLabel
									+ Localizer.GetString(857960474)
									+ UiLabels.NodeErrorText()
									+ Localizer.GetString(857960165)
									+ UiLabels.ZeroValueErrorText
									+ Localizer.GetString(857957951);
							}
							break;
						case 5:
							if (TreeNodes[1] != null
								&& (((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)TreeNodes[1].Tag).ZpusobVypoctu & 4) != 0)
							{
								message = message + UiLabels.SecondCoefficientLabel
									+ Localizer.GetString(857960474)
									+ UiLabels.NodeErrorText()
									+ Localizer.GetString(857960165)
									+ UiLabels.ZeroValueErrorText
									+ Localizer.GetString(857957951);
							}
							break;
						case 6:
							// Unlike case 7, this case adds no error when the owner reports a
							// simple device and ContainsInputSeven returns true.
							if (TreeNodes[0] != null
								&& (((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)TreeNodes[0].Tag).ZpusobVypoctu & 8) != 0
								&& !(owner.IsSimpleDevice(DeviceTree) && ContainsInputSeven()))
							{
								message = message + UiLabels.FirstCoefficientLabel
									+ Localizer.GetString(857960474)
									+ UiLabels.NodeErrorText()
									+ Localizer.GetString(857960165)
									+ UiLabels.InputErrorText
									+ Localizer.GetString(857957951);
							}
							break;
						case 7:
							if (TreeNodes[1] != null
								&& (((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)TreeNodes[1].Tag).ZpusobVypoctu & 8) != 0)
							{
								message = message + UiLabels.SecondCoefficientLabel
									+ Localizer.GetString(857960474)
									+ UiLabels.NodeErrorText()
									+ Localizer.GetString(857960165)
									+ UiLabels.InputErrorText
									+ Localizer.GetString(857957951);
							}
							break;
						case 8:
							if (TreeNodes[0] != null)
							{
								message = message + UiLabels.FirstCoefficientLabel
									+ Localizer.GetString(857960474)
									+ UiLabels.NodeErrorText()
									+ Localizer.GetString(857960165)
									+ UiLabels.RangeErrorText
									+ Localizer.GetString(857957951);
							}
							break;
						case 9:
							if (TreeNodes[1] != null)
							{
								message = message + UiLabels.SecondCoefficientLabel
									+ Localizer.GetString(857960474)
									+ UiLabels.NodeErrorText()
									+ Localizer.GetString(857960165)
									+ UiLabels.RangeErrorText
									+ Localizer.GetString(857957951);
							}
							break;
						default:
							break;
					}
				}
			}
			// The terminator string that ends each entry is added once more after the slot block,
			// and only if that block produced text.
			if (message != string.Empty)
			{
				message += Localizer.GetString(857957951);
			}
			// These errors are read from ListStringChyb only after ValidateParameters has run, and
			// each is followed by the same terminator.
			ValidateParameters(DeviceTree);
			foreach (string error in DeviceTree.VlastnostiParametru.ListStringChyb)
			{
				message = message + error + Localizer.GetString(857957951);
			}
			if (!owner.IsSimpleDevice(DeviceTree))
			{
				// GetDeviceErrors is called twice, once to test and once to append. A separator
				// goes in front only when earlier text exists.
				if (owner.GetDeviceErrors(DeviceTree, owner.CurrentDevice) != string.Empty)
				{
					if (message != string.Empty)
					{
						message += Localizer.GetString(857957951);
					}
					message += owner.GetDeviceErrors(DeviceTree, owner.CurrentDevice);
				}
			}
			if (message == string.Empty)
			{
				owner.ShowStatus(UiLabels.ValidationOkText + Localizer.GetString(857959962));
			}
			else
			{
				owner.ShowErrors(message);
			}
			// The detail view is rebuilt only when a node is selected, OverviewTab is checked and
			// the view mode is Expert. ClearDetailView runs before ShowNodeDetail receives the
			// selected Tag.
			bool showDetail = DeviceTree.SelectedNode != null
				&& OverviewTab.IsChecked == true
				&& owner.CurrentViewMode == Common.ViewMode.Expert;
			if (showDetail)
			{
				ClearDetailView();
				ShowNodeDetail(DeviceTree.SelectedNode.Tag);
			}
		}

		/// <summary>
		/// Packs the executing assembly's file version parts in the order major, minor, build,
		/// private, each cast to a byte, into a 4-byte array. The cast assumes that the first root
		/// node's Tag is SYSTEMDATA.
		/// </summary>
		private void StoreBuildVersion()
		{
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
			byte[] version = new byte[4];
			version[0] = (byte)versionInfo.FileMajorPart;
			version[1] = (byte)versionInfo.FileMinorPart;
			version[2] = (byte)versionInfo.FileBuildPart;
			version[3] = (byte)versionInfo.FilePrivatePart;
			((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).VerzeTelvesu = version;
		}

		/// <summary>
		/// Opens the dialog seeded with the current expression. The text box is replaced only when
		/// ShowDialog returns true, so cancelling or closing keeps the old text.
		/// </summary>
		private void EditExpression(object sender, RoutedEventArgs e)
		{
			ExpressionEditorDialog dialog = new ExpressionEditorDialog(
				ExpressionTextBox.Text, this, owner);
			if (dialog.ShowDialog() == true)
			{
				ExpressionTextBox.Text = dialog.Result.Expression;
			}
		}

		/// <summary>
		/// Works like EditExpression: the name text changes only when the dialog returns true.
		/// </summary>
		private void EditName(object sender, RoutedEventArgs e)
		{
			NameEditorDialog dialog = new NameEditorDialog(
				NameTextBox.Text, this, owner);
			if (dialog.ShowDialog() == true)
			{
				NameTextBox.Text = dialog.Result.Name;
			}
		}

		/// <summary>
		/// Selects the first typed node, finds the TYP 141 node, then rebuilds the node menu. The
		/// second argument is 0 when ActiveToggle is the AltViewToggle instance (a reference
		/// comparison) and 1 otherwise.
		/// </summary>
		private void PopulateSourceItems(object sender, RoutedEventArgs e)
		{
			SelectFirstTypedNode();
			Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure sourceNode = FindNode(
				DeviceTree, (Telves.Comms.Core.Enums.TYP)141, 0);
			if (displayState.ActiveToggle == (object)AltViewToggle)
			{
				RebuildNodeMenu(true, 0);
			}
			else
			{
				RebuildNodeMenu(true, 1);
			}
			// Matches combo entries by reference to the found node's Tag. The loop does not stop
			// at a match, so if several entries match, the last one stays selected.
			for (int i = 0; i < ParentNodeCombo.Items.Count; i++)
			{
				NodeTag entry = (NodeTag)((ComboBoxItem)ParentNodeCombo.Items[i]).Tag;
				if (entry.Tag != null && entry.Tag == (object)sourceNode.Tag)
				{
					ParentNodeCombo.SelectedIndex = i;
				}
			}
			// UpdateSourceCombos runs only after the parent selection is set, then the status line
			// confirms the update.
			UpdateSourceCombos();
			owner.ShowStatus(UiLabels.SourcesUpdatedText());
		}

		/// <summary>
		/// Always collapses every panel first, then shows a group for the selected index. 0 shows
		/// only GeneralPanel, 1 leaves all hidden, and 2 to 5 map to ShowPanels flags (limits,
		/// secondary): 2 is both, 3 is neither, 4 is secondary only and 5 is limits only. An index
		/// of -1 or any other value leaves all hidden.
		/// </summary>
		private void ModeChanged()
		{
			HideAllPanels();
			switch (ModeComboBox2.SelectedIndex)
			{
				case 0:
					GeneralPanel.Visibility = Visibility.Visible;
					break;
				case 1:
					break;
				case 2:
					ShowPanels(true, true);
					break;
				case 3:
					ShowPanels(false, false);
					break;
				case 4:
					ShowPanels(false, true);
					break;
				case 5:
					ShowPanels(true, false);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Resets every panel that ShowPanels can make visible, so each mode change starts from the
		/// same all-collapsed state.
		/// </summary>
		private void HideAllPanels()
		{
			GeneralPanel.Visibility = Visibility.Collapsed;
			ModePanel.Visibility = Visibility.Collapsed;
			DetailPanel.Visibility = Visibility.Collapsed;
			ResultPanel.Visibility = Visibility.Collapsed;
			ResultAltPanel.Visibility = Visibility.Collapsed;
			LimitsPanel.Visibility = Visibility.Collapsed;
			EnableDetailPanel.Visibility = Visibility.Collapsed;
			SecondaryPanel2.Visibility = Visibility.Collapsed;
			SecondaryDetailPanel.Visibility = Visibility.Collapsed;
			ValuePanel.Visibility = Visibility.Collapsed;
			RangeDetailPanel.Visibility = Visibility.Collapsed;
			SettingsPanel119.Visibility = Visibility.Collapsed;
			SettingsWrapPanel2.Visibility = Visibility.Collapsed;
			SettingsPanel123.Visibility = Visibility.Collapsed;
			MinPanel.Visibility = Visibility.Collapsed;
			SettingsLabel57.Visibility = Visibility.Collapsed;
			SettingsText80.Visibility = Visibility.Collapsed;
			ErrorPanel.Visibility = Visibility.Collapsed;
			ErrorTextBox.Visibility = Visibility.Collapsed;
			ErrorLabel.Visibility = Visibility.Collapsed;
			ErrorMessageTextBox.Visibility = Visibility.Collapsed;
			MaxPanel.Visibility = Visibility.Collapsed;
			OutputPanel.Visibility = Visibility.Collapsed;
			BoundsPanel.Visibility = Visibility.Collapsed;
			NotePanel.Visibility = Visibility.Collapsed;
			ModeDetailPanel.Visibility = Visibility.Collapsed;
			SettingsPanel114.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// A base set of panels is always shown. The limits flag adds the range group, where
		/// EnableDetailPanel also needs EnableCheckBox checked and SettingsLabel57/SettingsText80
		/// need DiagnosticPeriodCombo to have a selection other than index 0.
		/// </summary>
		private void ShowPanels(bool showLimits, bool showSecondary)
		{
			GeneralPanel.Visibility = Visibility.Visible;
			ResultPanel.Visibility = Visibility.Visible;
			ValuePanel.Visibility = Visibility.Visible;
			ModePanel.Visibility = Visibility.Visible;
			DetailPanel.Visibility = Visibility.Visible;
			SettingsPanel123.Visibility = Visibility.Visible;
			SettingsWrapPanel2.Visibility = Visibility.Visible;
			OutputPanel.Visibility = Visibility.Visible;
			NotePanel.Visibility = Visibility.Visible;
			SettingsPanel114.Visibility = Visibility.Visible;
			if (showLimits)
			{
				MinPanel.Visibility = Visibility.Visible;
				MaxPanel.Visibility = Visibility.Visible;
				RangeDetailPanel.Visibility = Visibility.Visible;
				SettingsPanel119.Visibility = Visibility.Visible;
				BoundsPanel.Visibility = Visibility.Visible;
				LimitsPanel.Visibility = Visibility.Visible;
				if (EnableCheckBox.IsChecked == true)
				{
					EnableDetailPanel.Visibility = Visibility.Visible;
				}
				if (DiagnosticPeriodCombo.SelectedIndex != -1
					&& DiagnosticPeriodCombo.SelectedIndex != 0)
				{
					SettingsLabel57.Visibility = Visibility.Visible;
					SettingsText80.Visibility = Visibility.Visible;
				}
			}
			// The secondary group shows only when showSecondary is true and EnableCheckBox is
			// checked. SecondaryDetailPanel additionally needs SecondaryCheckBox checked.
			bool secondaryVisible;
			if (showSecondary)
			{
				secondaryVisible = EnableCheckBox.IsChecked == true;
			}
			else
			{
				secondaryVisible = false;
			}
			if (secondaryVisible)
			{
				SecondaryPanel2.Visibility = Visibility.Visible;
				if (SecondaryCheckBox.IsChecked == true)
				{
					SecondaryDetailPanel.Visibility = Visibility.Visible;
				}
			}
			// The error group depends only on the checkboxes, not on either flag, so it appears in
			// all four ShowPanels modes.
			if (EnableCheckBox.IsChecked == true)
			{
				ErrorPanel.Visibility = Visibility.Visible;
				if (ErrorCheckBox.IsChecked == true)
				{
					ErrorTextBox.Visibility = Visibility.Visible;
					ErrorLabel.Visibility = Visibility.Visible;
					ErrorMessageTextBox.Visibility = Visibility.Visible;
				}
			}
			// ResultAltPanel appears only when ExcludeCheckBox is unchecked or indeterminate
			// (IsChecked false or null).
			if (ExcludeCheckBox.IsChecked == true)
			{
				ResultPanel.Visibility = Visibility.Visible;
			}
			else
			{
				ResultPanel.Visibility = Visibility.Visible;
				ResultAltPanel.Visibility = Visibility.Visible;
			}
			// Outside Expert mode, ModePanel and ModeDetailPanel are collapsed again despite the
			// base set above. SettingsPanel114 is enabled only in Expert mode and otherwise keeps
			// its current IsEnabled value.
			if (owner.CurrentViewMode == Common.ViewMode.Expert)
			{
				SettingsPanel114.IsEnabled = true;
				ModePanel.Visibility = Visibility.Visible;
				ModeDetailPanel.Visibility = Visibility.Visible;
			}
			else
			{
				ModePanel.Visibility = Visibility.Collapsed;
				ModeDetailPanel.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// For each item, finds the absolute tree index of the node whose Tag is the same reference
		/// as the item's Tag. If none matches, nodeIndex stays -1 when passed on.
		/// </summary>
		private void UpdateSourceEnabledState(ComboBox combo)
		{
			for (int itemIndex = 0; itemIndex < combo.Items.Count; itemIndex++)
			{
				ComboBoxItem item = (ComboBoxItem)combo.Items[itemIndex];
				int sourceType = 0;
				string sourceName = string.Empty;
				int nodeIndex = -1;
				for (int i = 0; i < DeviceTree.GetNodeCount(true); i++)
				{
					if ((object)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag == item.Tag)
					{
						nodeIndex = i;
						break;
					}
				}
				if (item.Tag != null)
				{
					// An item is enabled only when DejZdrojHodnoty returns 0. The sourceType and
					// sourceName filled by ref are not read here, and items with a null Tag keep
					// their current state.
					if (Telves.Comms.Core.DataFabric.PARAM.DejZdrojHodnoty(
						DeviceTree, nodeIndex, ref sourceType, ref sourceName) == 0)
					{
						item.IsEnabled = true;
					}
					else
					{
						item.IsEnabled = false;
					}
					// The labels depend on the combo's TYP tag, not on the item, so they are set
					// again for each tagged item with the same result. Types not listed leave both
					// labels unchanged, and types 60, 74 and 34 change only SettingsLabel3.
					if (combo.Tag != null)
					{
						if ((Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)60)
						{
							SettingsLabel3.Content = UiLabels.ThresholdLabel;
						}
						if ((Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)33
							|| (Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)54
							|| (Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)46
							|| (Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)77
							|| (Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)78)
						{
							SettingsLabel3.Content = UiLabels.MinimumLabel();
							SettingsLabel4.Content = UiLabels.ValueLabel;
						}
						if ((Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)74)
						{
							SettingsLabel3.Content = UiLabels.ValueLabel;
						}
						if ((Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)35)
						{
							SettingsLabel3.Content = UiLabels.InputLabel();
							SettingsLabel4.Content = UiLabels.ValueLabel;
						}
						if ((Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)59)
						{
							SettingsLabel3.Content = UiLabels.LowerLabel();
							SettingsLabel4.Content = UiLabels.UpperLabel();
						}
						if ((Telves.Comms.Core.Enums.TYP)combo.Tag
							== (Telves.Comms.Core.Enums.TYP)34)
						{
							SettingsLabel3.Content = UiLabels.InputLabel();
						}
					}
				}
			}
		}
	}
}
