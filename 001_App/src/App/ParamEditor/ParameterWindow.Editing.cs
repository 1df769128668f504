/*
 * Event handlers and helpers for the parameter editor window that move edits between its text
 * boxes, lists and the selected parameter object, and keep panels, sorting, button states and
 * validation in step. A selection in a list decides which panels are shown and which loader fills
 * them. Text edits are written into SelectedObject, and RefreshSelectedItemDisplay then copies the
 * stored values back into the boxes, group header and list rows. BuildFormulaExpression adds a
 * calculation to ParamTree.Vypocty and may keep it in currentEquation, which BuildRangeExpression
 * later overwrites. Node removal and expression building end in RefreshValidation, which reruns
 * the tree check and rebuilds the display order and report.
 */
#pragma warning disable 1591

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Writes the text of one of the four edit boxes into the matching property of
		/// SelectedObject, shows that field's default button when the placeholder was stored, and
		/// refreshes the display. allowEmpty decides whether an empty entry may stay empty.
		/// </summary>
		internal void ApplyTextBoxChange(object sender, bool allowEmpty)
		{
			// Only the four text boxes are handled here; any other sender skips straight to
			// ReloadChecks at the end.
			bool flag = sender == this.DesignationTextBox || sender == this.NameTextBox || sender == this.TextProLog0TextBox || sender == this.TextProLog1TextBox;
			if (flag)
			{
				// The TextChanged handlers stay detached for the whole update, so setting Text on
				// these boxes inside RefreshSelectedItemDisplay does not raise OnFieldTextChanged
				// again. They are reattached below.
				this.DesignationTextBox.TextChanged -= this.OnFieldTextChanged;
				this.NameTextBox.TextChanged -= this.OnFieldTextChanged;
				this.TextProLog0TextBox.TextChanged -= this.OnFieldTextChanged;
				this.TextProLog1TextBox.TextChanged -= this.OnFieldTextChanged;
				string text = ((System.Windows.Controls.TextBox)sender).Text;
				// The placeholder "Nezadáno" replaces an empty entry only for the ZenbenexPC OEM,
				// and only when the caller does not allow empty text. Other OEMs store the empty
				// string as typed.
				bool flag2 = this.hostWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.ZenbenexPC && text == "" && !allowEmpty;
				if (flag2)
				{
					text = "Nezadáno";
				}
				// The Name and Designation branches cast SelectedObject to OBJEKTCISLODATA without
				// checking its type. The two TextProLog branches first test for VELICINABINDATA
				// and do nothing for any other object.
				bool flag3 = sender == this.NameTextBox;
				if (flag3)
				{
					((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)this.SelectedObject).Nazev = text;
					bool flag4 = text == "Nezadáno";
					if (flag4)
					{
						this.NameDefaultButton.Visibility = System.Windows.Visibility.Visible;
					}
				}
				bool flag5 = sender == this.DesignationTextBox;
				if (flag5)
				{
					((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)this.SelectedObject).Oznaceni = text;
					bool flag6 = text == "Nezadáno";
					if (flag6)
					{
						this.DesignationDefaultButton.Visibility = System.Windows.Visibility.Visible;
					}
				}
				bool flag7 = sender == this.TextProLog0TextBox && this.SelectedObject is Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA;
				if (flag7)
				{
					((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)this.SelectedObject).TextProLog0 = text;
					bool flag8 = text == "Nezadáno";
					if (flag8)
					{
						this.TextProLog0DefaultButton.Visibility = System.Windows.Visibility.Visible;
					}
				}
				bool flag9 = sender == this.TextProLog1TextBox && this.SelectedObject is Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA;
				if (flag9)
				{
					((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)this.SelectedObject).TextProLog1 = text;
					bool flag10 = text == "Nezadáno";
					if (flag10)
					{
						this.TextProLog1DefaultButton.Visibility = System.Windows.Visibility.Visible;
					}
				}
				// This collapses the default buttons only for OEMs other than ZenbenexPC. On
				// ZenbenexPC, a button made visible above stays visible.
				this.HideValidationMarkers();
				// When the stored value is the placeholder, the boxes are not rewritten and the
				// indicators are not updated, so the box still shows the empty text that was typed
				// while the model holds the placeholder.
				bool flag11 = text != "Nezadáno";
				if (flag11)
				{
					this.RefreshSelectedItemDisplay();
					this.UpdateDefaultIndicators();
				}
				this.DesignationTextBox.TextChanged += this.OnFieldTextChanged;
				this.NameTextBox.TextChanged += this.OnFieldTextChanged;
				this.TextProLog0TextBox.TextChanged += this.OnFieldTextChanged;
				this.TextProLog1TextBox.TextChanged += this.OnFieldTextChanged;
			}
			// ReloadChecks runs for every sender, including one that matched none of the four
			// boxes.
			this.ReloadChecks();
		}

		
		internal void HideValidationMarkers()
		{
			bool flag = this.hostWindow.OemVersion != Telves.Comms.Core.Enums.OEM_Version.ZenbenexPC;
			if (flag)
			{
				// One chained assignment collapses all four default buttons at once.
				this.NameDefaultButton.Visibility = (this.DesignationDefaultButton.Visibility = (this.TextProLog0DefaultButton.Visibility = (this.TextProLog1DefaultButton.Visibility = System.Windows.Visibility.Collapsed)));
			}
		}

		
		/// <summary>
		/// Copies the selected object's name and designation back into the text boxes, the group
		/// header and the selected row of ActiveList. In the detailed view it also updates
		/// ObjectList and the ErrorTree entry. The two TextProLog boxes are refilled only for a
		/// VELICINABINDATA.
		/// </summary>
		private void RefreshSelectedItemDisplay()
		{
			bool flag = this.SelectedObject != null && this.SelectedObject is Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA;
			bool flag2 = flag;
			if (flag2)
			{
				string oznaceni = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)this.SelectedObject).Oznaceni;
				string nazev = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)this.SelectedObject).Nazev;
				this.NameTextBox.Text = nazev;
				this.DesignationTextBox.Text = oznaceni;
				// Example: Nazev "Pump" and Oznaceni "P1" give the header "Pump P1".
				this.OutputGroup.Header = nazev + " " + oznaceni;
				bool flag3 = this.ActiveList != null && this.ActiveList.SelectedItem != null;
				bool flag4 = flag3;
				if (flag4)
				{
					((DisplayItem)this.ActiveList.SelectedItem).Name = nazev;
					((DisplayItem)this.ActiveList.SelectedItem).Mark = oznaceni;
					// Refreshing the default view re-reads the rows and reapplies any sort set by
					// SortListView, so an edited name moves to its sorted place.
					System.ComponentModel.ICollectionView defaultView = System.Windows.Data.CollectionViewSource.GetDefaultView(this.ActiveList.Items);
					defaultView.Refresh();
				}
				// This requires the object to have an owner tree node with a parent. The device
				// description is appended only when that parent's tag is a device.
				bool flag5 = this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA;
				bool flag6 = flag5;
				if (flag6)
				{
					Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA zarizenidata = (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag;
					// For the two listed device types the header becomes, for example, "Pump P1
					// [<device description>]".
					bool flag7 = Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(zarizenidata.Typ, Telves.Comms.Core.Enums.TYP.ZARIZENI_ADAM500DO ,Telves.Comms.Core.Enums.TYP.ZARIZENI_ADAM500AO);
					bool flag8 = flag7;
					if (flag8)
					{
						this.OutputGroup.Header = string.Concat(new string[]
						{
							nazev,
							" ",
							oznaceni,
							" [",
							this.GetDeviceDescription(zarizenidata),
							"]"
						});
					}
				}
				bool flag9 = this.hostWindow.CurrentViewState == AppConstants.ViewMode.Detailed;
				bool flag10 = flag9;
				if (flag10)
				{
					// In the detailed view the mark shown in the lists is the suffix returned by
					// dejOznaceniKoncovka, not the raw designation.
					string text = CommonCore.CommonParam.dejOznaceniKoncovka((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)this.SelectedObject);
					// num stays null unless the object is a VELICINADATA, so VisAddr is set to
					// null for every other object.
					int? num = default;
					bool flag11 = this.SelectedObject is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
					bool flag12 = flag11;
					if (flag12)
					{
						num = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.SelectedObject).IDVDatabazi;
					}
					((System.Windows.Controls.TextBlock)((System.Windows.Controls.StackPanel)((System.Windows.Controls.TreeViewItem)this.ErrorTree.SelectedItem).Header).Children[1]).Text = text + " - " + nazev;
					bool flag13 = this.ObjectList != null && this.ObjectList.SelectedItem != null;
					bool flag14 = flag13;
					if (flag14)
					{
						((DisplayItem)this.ObjectList.SelectedItem).Name = nazev;
						((DisplayItem)this.ObjectList.SelectedItem).Mark = text;
						((DisplayItem)this.ObjectList.SelectedItem).VisAddr = num;
						System.ComponentModel.ICollectionView defaultView2 = System.Windows.Data.CollectionViewSource.GetDefaultView(this.ObjectList.Items);
						defaultView2.Refresh();
					}
				}
			}
			// This check is separate from the block above, so it runs even when that block was
			// skipped.
			bool flag15 = this.SelectedObject != null && this.SelectedObject is Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA;
			bool flag16 = flag15;
			if (flag16)
			{
				this.TextProLog0TextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)this.SelectedObject).TextProLog0;
				this.TextProLog1TextBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)this.SelectedObject).TextProLog1;
			}
		}

		
		/// <summary>
		/// When an item is selected, this handler stores its index in State.IndexJ, shows and
		/// enables the editor area, and loads the item's tag as analog data.
		/// </summary>
		private void OnItemListSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			bool flag = ((System.Windows.Controls.ListView)sender).SelectedItem != null;
			if (flag)
			{
				this.State.IndexJ = ((System.Windows.Controls.ListView)sender).SelectedIndex;
				this.ContentScroller.Visibility = System.Windows.Visibility.Visible;
				this.ContentScroller.IsEnabled = true;
				this.NoSelectionLabel.Visibility = System.Windows.Visibility.Collapsed;
				// The cast assumes every item in this list carries an ANALOGDATA tag.
				this.LoadAnalogDetails((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((DisplayItem)((System.Windows.Controls.ListView)sender).SelectedItem).Tag);
			}
			// SetStatus is called only for an item in metrology; otherwise this handler leaves the
			// status as it was.
			bool flag2 = ((System.Windows.Controls.ListView)sender).SelectedItem != null && ((DisplayItem)((System.Windows.Controls.ListView)sender).SelectedItem).IsInMetrology();
			bool flag3 = flag2;
			if (flag3)
			{
				this.SetStatus(false, System.Windows.Visibility.Visible, CommonCore.Properties.Resources.seditInMetrology);
			}
			bool flag4 = ((System.Windows.Controls.ListView)sender).SelectedItem != null;
			if (flag4)
			{
				// " [device description]" is added after the header set while loading the item.
				// The device is the tag of the parent of the item's owner node, and the ?. means a
				// null header yields just the bracketed part.
				this.OutputGroup.Header = this.OutputGroup.Header?.ToString() + " [" + this.GetDeviceDescription((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)((System.Windows.Controls.ListView)sender).SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag) + "]";
			}
			// Button states are recomputed for SensorList, whichever list raised the event.
			this.UpdateButtonStates(this.SensorList);
		}

		
		/// <summary>
		/// sender is a ListView. The handler resets all panels, then shows the panel set and loader
		/// that match the selected item's TYP. It also records the selected index per list and
		/// hides the editor or the list when there is no selection or the list is empty.
		/// </summary>
		private void OnTreeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			this.HideAllPanels();
			// Everything is collapsed first, so only the panels chosen below for the new type stay
			// visible.
			this.NoSelectionLabel.Visibility = (this.ItemsHeaderLabel.Visibility = (this.ItemsList.Visibility = (this.EmptyMessageLabel.Visibility = System.Windows.Visibility.Collapsed)));
			this.CollapseSecondaryPanels();
			bool flag = ((System.Windows.Controls.ListView)sender).SelectedItem != null;
			if (flag)
			{
				this.ContentScroller.Visibility = System.Windows.Visibility.Visible;
				this.ContentScroller.IsEnabled = true;
				DisplayItem selectedTag = (DisplayItem)((System.Windows.Controls.ListView)sender).SelectedItem;
				// VELICINAPREP and VELICINASLECH both load as CITACDATA. Both analog types use
				// LoadAnalogDetails, and both binary types use LoadBinaryData with different panel
				// sets. A type with no branch leaves every panel collapsed.
				Telves.Comms.Core.Enums.TYP typ = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)selectedTag.Tag).Typ;
				bool flag2 = typ == Telves.Comms.Core.Enums.TYP.VELICINAPREP || typ == Telves.Comms.Core.Enums.TYP.VELICINASLECH;
				bool flag3 = flag2;
				if (flag3)
				{
					this.ShowBaseAndAzcPanels();
					this.LoadMeterSettings((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)selectedTag.Tag);
				}
				bool flag4 = typ == Telves.Comms.Core.Enums.TYP.VELICINABIN;
				bool flag5 = flag4;
				if (flag5)
				{
					this.ShowHeaderPanels();
					this.LoadBinaryData((Telves.Comms.Core.DataFabric.PARAM.BINARDATA)selectedTag.Tag);
				}
				bool flag6 = typ == Telves.Comms.Core.Enums.TYP.VELICINAANAL;
				bool flag7 = flag6;
				if (flag7)
				{
					this.ShowDetailPanels();
					this.LoadAnalogDetails((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)selectedTag.Tag);
				}
				bool flag8 = typ == Telves.Comms.Core.Enums.TYP.VELICINABINVYSTUP;
				bool flag9 = flag8;
				if (flag9)
				{
					this.ShowSummaryPanels();
					this.LoadBinaryData((Telves.Comms.Core.DataFabric.PARAM.BINARDATA)selectedTag.Tag);
				}
				bool flag10 = typ == Telves.Comms.Core.Enums.TYP.VELICINAIMPVYSTUP;
				bool flag11 = flag10;
				if (flag11)
				{
					this.ShowGridPanels();
					this.LoadImpulseOutputData((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)selectedTag.Tag);
				}
				bool flag12 = typ == Telves.Comms.Core.Enums.TYP.VELICINAANALVYSTUP;
				bool flag13 = flag12;
				if (flag13)
				{
					this.ShowExtendedPanels();
					this.LoadAnalogDetails((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)selectedTag.Tag);
				}
				// The metrology status appears only for VELICINASLECH items in metrology, and only
				// when CurrentViewState is not 0.
				bool flag14 = ((System.Windows.Controls.ListView)sender).SelectedItem != null && selectedTag.IsInMetrology() && typ == Telves.Comms.Core.Enums.TYP.VELICINASLECH && this.hostWindow.CurrentViewState != 0;
				bool flag15 = flag14;
				if (flag15)
				{
					this.SetStatus(false, System.Windows.Visibility.Visible, CommonCore.Properties.Resources.seditInMetrology);
				}
			}
			// For MeterList, State.IndexM chooses which of IndexQ to IndexV receives the
			// selection; for example, IndexM 3 stores it in IndexS. An IndexM outside 1 to 6
			// stores nothing.
			bool flag16 = sender == this.MeterList && ((System.Windows.Controls.ListView)sender).SelectedIndex != -1;
			bool flag17 = flag16;
			if (flag17)
			{
				bool flag18 = this.State.IndexM == 1;
				if (flag18)
				{
					this.State.IndexQ = ((System.Windows.Controls.ListView)sender).SelectedIndex;
				}
				bool flag19 = this.State.IndexM == 2;
				if (flag19)
				{
					this.State.IndexR = ((System.Windows.Controls.ListView)sender).SelectedIndex;
				}
				bool flag20 = this.State.IndexM == 3;
				if (flag20)
				{
					this.State.IndexS = ((System.Windows.Controls.ListView)sender).SelectedIndex;
				}
				bool flag21 = this.State.IndexM == 4;
				if (flag21)
				{
					this.State.IndexT = ((System.Windows.Controls.ListView)sender).SelectedIndex;
				}
				bool flag22 = this.State.IndexM == 5;
				if (flag22)
				{
					this.State.IndexU = ((System.Windows.Controls.ListView)sender).SelectedIndex;
				}
				bool flag23 = this.State.IndexM == 6;
				if (flag23)
				{
					this.State.IndexV = ((System.Windows.Controls.ListView)sender).SelectedIndex;
				}
			}
			bool flag24 = sender == this.ScheduleList;
			if (flag24)
			{
				// IndexW is recorded only while IndexN is 1.
				bool flag25 = this.State.IndexN == 1 && ((System.Windows.Controls.ListView)sender).SelectedIndex != -1;
				if (flag25)
				{
					this.State.IndexW = ((System.Windows.Controls.ListView)sender).SelectedIndex;
				}
				// The schedule list is hidden, and its empty label shown, when it has no items.
				bool flag26 = ((System.Windows.Controls.ListView)sender).Items.Count == 0;
				if (flag26)
				{
					((System.Windows.Controls.ListView)sender).Visibility = System.Windows.Visibility.Collapsed;
					this.ScheduleEmptyLabel.Visibility = System.Windows.Visibility.Visible;
				}
				else
				{
					((System.Windows.Controls.ListView)sender).Visibility = System.Windows.Visibility.Visible;
					this.ScheduleEmptyLabel.Visibility = System.Windows.Visibility.Collapsed;
				}
			}
			// With no selection, the editor area is hidden and disabled.
			bool flag27 = ((System.Windows.Controls.ListView)sender).SelectedIndex == -1;
			if (flag27)
			{
				this.ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
				this.ContentScroller.IsEnabled = false;
			}
			// Any empty list that raised the event is collapsed; for ScheduleList this repeats the
			// check made above.
			bool flag28 = ((System.Windows.Controls.ListView)sender).Items.Count == 0;
			if (flag28)
			{
				((System.Windows.Controls.ListView)sender).Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				((System.Windows.Controls.ListView)sender).Visibility = System.Windows.Visibility.Visible;
			}
			// MeterList buttons are recomputed whichever list raised the event, and the default
			// indicators are refreshed afterwards.
			this.UpdateButtonStates(this.MeterList);
			this.UpdateDefaultIndicators();
		}

		
		/// <summary>
		/// Sorts a ListView with a GridView by the clicked column, toggling the direction on
		/// repeated clicks of the same header.
		/// </summary>
		private void OnColumnHeaderClick(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Windows.Controls.GridViewColumnHeader gridViewColumnHeader = e.OriginalSource as System.Windows.Controls.GridViewColumnHeader;
			bool flag = gridViewColumnHeader != null;
			if (flag)
			{
				// The padding header fills the space right of the last column and has no column to
				// sort by.
				bool flag3 = gridViewColumnHeader.Role != System.Windows.Controls.GridViewColumnHeaderRole.Padding;
				if (flag3)
				{
					// Example: the first click on a header sorts ascending, a second click on it
					// descending, and a third ascending again. Clicking a different header starts
					// over at ascending.
					bool flag5 = gridViewColumnHeader != this.lastSortedHeader;
					System.ComponentModel.ListSortDirection listSortDirection;
					if (flag5)
					{
						listSortDirection = System.ComponentModel.ListSortDirection.Ascending;
					}
					else
					{
						bool flag7 = this.sortDirection == System.ComponentModel.ListSortDirection.Ascending;
						if (flag7)
						{
							listSortDirection = System.ComponentModel.ListSortDirection.Descending;
						}
						else
						{
							listSortDirection = System.ComponentModel.ListSortDirection.Ascending;
						}
					}
					// The sort key is the path of the column's DisplayMemberBinding, so every
					// sortable column needs a Binding there.
					string path = ((System.Windows.Data.Binding)((System.Windows.Controls.GridViewColumnHeader)e.OriginalSource).Column.DisplayMemberBinding).Path.Path;
					this.SortListView(path, listSortDirection, sender);
					// The header and direction are stored after sorting, so the next click
					// compares against this one.
					this.lastSortedHeader = gridViewColumnHeader;
					this.sortDirection = listSortDirection;
				}
			}
		}

		
		/// <summary>
		/// Replaces any earlier sort on the list's default view with a single key. An empty
		/// property name leaves the view unchanged.
		/// </summary>
		private void SortListView(string propertyName, System.ComponentModel.ListSortDirection direction, object listView)
		{
			bool flag = propertyName != string.Empty;
			bool flag2 = flag;
			if (flag2)
			{
				System.ComponentModel.ICollectionView defaultView = System.Windows.Data.CollectionViewSource.GetDefaultView(((System.Windows.Controls.ListView)listView).Items);
				// Clearing first keeps a single sort key, so a new column is not sorted within the
				// previous one.
				defaultView.SortDescriptions.Clear();
				System.ComponentModel.SortDescription item = new System.ComponentModel.SortDescription(propertyName, direction);
				defaultView.SortDescriptions.Add(item);
				defaultView.Refresh();
			}
		}

		
		/// <summary>
		/// Sorts the children of each top-level item, and the children of each second-level item,
		/// by Name ascending. The top level itself and any deeper levels keep their order.
		/// </summary>
		private void SortTreeItems(System.Windows.Controls.TreeView treeView)
		{
			System.Collections.IEnumerator enumerator = ((System.Collections.IEnumerable)treeView.Items).GetEnumerator();
			{
				while (enumerator.MoveNext())
				{
					// The casts assume every item on these two levels is a TreeViewItem.
					System.Windows.Controls.TreeViewItem treeViewItem = (System.Windows.Controls.TreeViewItem)enumerator.Current;
					treeViewItem.Items.Refresh();
					treeViewItem.Items.SortDescriptions.Clear();
					treeViewItem.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
					System.Collections.IEnumerator enumerator2 = ((System.Collections.IEnumerable)treeViewItem.Items).GetEnumerator();
					{
						while (enumerator2.MoveNext())
						{
							System.Windows.Controls.TreeViewItem treeViewItem2 = (System.Windows.Controls.TreeViewItem)enumerator2.Current;
							treeViewItem2.Items.Refresh();
							treeViewItem2.Items.SortDescriptions.Clear();
							treeViewItem2.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Reopens the view recorded in State.IndexI by passing its button to LoadSelectedView,
		/// then resets and refreshes the host's navigation view.
		/// </summary>
		private void OnCategoryChosen(object sender, System.Windows.RoutedEventArgs e)
		{
			int num = this.State.IndexI;
			int num2 = num;
			switch (num2)
			{
				// Values 1 to 4 and 8 map to buttons. Any other value loads nothing, but the
				// navigation view is still reset when present.
				case 1:
					this.LoadSelectedView(this.GasViewButton1, null);
					break;
				case 2:
					this.LoadSelectedView(this.GasViewButton2, null);
					break;
				case 3:
					this.LoadSelectedView(this.DetailsViewButton1, null);
					break;
				case 4:
					this.LoadSelectedView(this.DetailsViewButton2, null);
					break;
				case 8:
					this.LoadSelectedView(this.ToolsViewButton, null);
					break;
			}
			bool flag = this.hostWindow != null && this.hostWindow.NavigationView != null;
			bool flag2 = flag;
			if (flag2)
			{
				this.hostWindow.NavigationView.ResetView();
				this.hostWindow.NavigationView.RefreshView();
			}
		}

		
		private void OnPanelMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// A mouse down on the panel hides the editor area without disabling it or clearing the
			// selection.
			this.ContentScroller.Visibility = System.Windows.Visibility.Collapsed;
		}

		
		private void OnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
		}

		
		/// <summary>
		/// Adds a VYRAZ calculation to ParamTree.Vypocty whose data address is quantity, and writes
		/// an opening expression into its MatVyraz. The operand label comes from the NameCombo
		/// selection, not from quantity.
		/// </summary>
		internal void BuildFormulaExpression(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity, AppConstants.ValueKind kind)
		{
			string text = string.Empty;
			Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA rovnicedata = (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)this.ParamTree.Vypocty.Add(Telves.Comms.Core.Enums.TYP.VYRAZ, 0);
			rovnicedata.AdresaDatVeliciny.Update(quantity);
			// NameCombo must have a selected ComboBoxItem whose Tag is a VELICINADATA.
			Telves.Comms.Core.DataFabric.PARAM.VELICINADATA velicinadata = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)((System.Windows.Controls.ComboBoxItem)this.NameCombo.SelectedItem).Tag;
			bool flag = kind == AppConstants.ValueKind.Plain;
			bool flag2 = flag;
			if (flag2)
			{
				// The Plain branch does not set currentEquation, and GetOperandLabel labels
				// SelectedObject for Plain.
				text = this.GetOperandLabel(AppConstants.ValueKind.Plain, velicinadata);
			}
			bool flag3 = kind == AppConstants.ValueKind.Linear;
			bool flag4 = flag3;
			if (flag4)
			{
				text = this.GetOperandLabel(AppConstants.ValueKind.Linear, velicinadata);
				// Linear and Grouped set currentEquation, which BuildRangeExpression writes to.
				// That method therefore needs one of these calls first.
				this.currentEquation = rovnicedata;
			}
			bool flag5 = kind == AppConstants.ValueKind.Grouped;
			bool flag6 = flag5;
			if (flag6)
			{
				// For VELICINAPREPNAHR the text subtracts the quantity from the counter it refers
				// to. For example, non-default labels C1 and Q1 give "( [C1] - [Q1]".
				bool flag7 = velicinadata.Typ == Telves.Comms.Core.Enums.TYP.VELICINAPREPNAHR;
				bool flag8 = flag7;
				if (flag8)
				{
					Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA citacprepdata = (Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA)((Telves.Comms.Core.DataFabric.PARAM.CITACPREPNAHRDATA)velicinadata).AdresaDatCitace.TypCisloObjekt;
					this.currentEquation = rovnicedata;
					text = "( ";
					text += this.GetOperandLabel(AppConstants.ValueKind.Grouped, citacprepdata);
					text += " - ";
					text += this.GetOperandLabel(AppConstants.ValueKind.Grouped, velicinadata);
				}
				else
				{
					text = "( ";
					text += this.GetOperandLabel(AppConstants.ValueKind.Grouped, velicinadata);
					this.currentEquation = rovnicedata;
				}
			}
			// If kind is none of the three values tested, MatVyraz is set to the empty string.
			rovnicedata.MatVyraz = text;
			// Reruns the tree check and the display-order and report rebuild, so the new
			// calculation is included.
			this.RefreshValidation();
		}

		
		/// <summary>
		/// Overwrites currentEquation.MatVyraz with a scaling term for the NameCombo quantity.
		/// currentEquation must already have been set by BuildFormulaExpression with Linear or
		/// Grouped.
		/// </summary>
		internal void BuildRangeExpression(double minimum, double maximum)
		{
			double num;
			Telves.Comms.Core.DataFabric.PARAM.VELICINADATA velicinadata = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)((System.Windows.Controls.ComboBoxItem)this.NameCombo.SelectedItem).Tag;
			string[] array = new string[6];
			array[0] = "( ";
			string[] array2 = array;
			int num2 = 1;
			AppConstants.ValueKind valueKind = AppConstants.ValueKind.Linear;
			array2[num2] = this.GetOperandLabel(valueKind, velicinadata);
			array[2] = " * ";
			string[] array3 = array;
			int num3 = 3;
			// Example: minimum 0 and maximum 100 give 400, written "+400.0000". Minimum 10 and
			// maximum 20 give 80 - 200 = -120, written "-120.0000".
			double num4 = maximum * 4.0 - minimum * 20.0;
			num = num4;
			array3[num3] = num.ToString("+0.0000;-0.0000");
			array[4] = " + (";
			string[] array4 = array;
			int num5 = 5;
			// The span uses the default ToString. For 0 and 100 the full text is "( [Q1] *
			// +400.0000 + (100", with the decimal separator taken from the current culture.
			double num6 = maximum - minimum;
			num = num6;
			array4[num5] = num.ToString();
			string text = string.Concat(array);
			this.currentEquation.MatVyraz = text;
		}

		
		/// <summary>
		/// Returns an object's very short designation, wrapped in brackets when it is not the
		/// default one. For example, "T1" becomes "[T1]" unless OznaceniJeDefault is true.
		/// </summary>
		internal string GetOperandLabel(AppConstants.ValueKind kind, Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity)
		{
			string text = string.Empty;
			bool flag = false;
			bool flag2 = kind == AppConstants.ValueKind.Plain;
			bool flag3 = flag2;
			if (flag3)
			{
				// For Plain the quantity argument is ignored, and SelectedObject, which must be a
				// VELICINADATA, is labelled instead.
				text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.SelectedObject)).DejOznaceni(Telves.Comms.Core.Enums.ZNACKY.VELMI_KRATKE, false);
				string text2 = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.SelectedObject)).Oznaceni;
				flag = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.SelectedObject)).OznaceniJeDefault;
			}
			bool flag4 = kind == AppConstants.ValueKind.Linear || kind == AppConstants.ValueKind.Grouped;
			bool flag5 = flag4;
			if (flag5)
			{
				text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).DejOznaceni(Telves.Comms.Core.Enums.ZNACKY.VELMI_KRATKE, false);
				_ = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).Oznaceni;
				flag = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)quantity).OznaceniJeDefault;
			}
			// For any other kind, text stays empty and flag stays false, so the result is "[]".
			bool flag6 = !flag;
			string result;
			if (flag6)
			{
				result = "[" + text + "]";
			}
			else
			{
				result = text;
			}
			return result;
		}

		
		internal Telves.Comms.Core.Enums.TYP GetTypeForHeaderIndex(byte index)
		{
			// The six types returned for indexes 1 to 6 are the six types that
			// OnTreeSelectionChanged dispatches on.
			byte b = index;
			byte b2 = b;
			Telves.Comms.Core.Enums.TYP result;
			// Besides returning the type, this sets itemsNameColumn's header: input for 1–3,
			// output for 4–6. Other values leave the header alone and return UNDEFINED.
			switch (b2)
			{
				case 1:
					this.itemsNameColumn.Header = CommonCore.Properties.Resources.sVstup;
					result = Telves.Comms.Core.Enums.TYP.VELICINASLECH;
					break;
				case 2:
					this.itemsNameColumn.Header = CommonCore.Properties.Resources.sVstup;
					result = Telves.Comms.Core.Enums.TYP.VELICINABIN;
					break;
				case 3:
					this.itemsNameColumn.Header = CommonCore.Properties.Resources.sVstup;
					result = Telves.Comms.Core.Enums.TYP.VELICINAANAL;
					break;
				case 4:
					this.itemsNameColumn.Header = CommonCore.Properties.Resources.sVystup;
					result = Telves.Comms.Core.Enums.TYP.VELICINAIMPVYSTUP;
					break;
				case 5:
					this.itemsNameColumn.Header = CommonCore.Properties.Resources.sVystup;
					result = Telves.Comms.Core.Enums.TYP.VELICINABINVYSTUP;
					break;
				case 6:
					this.itemsNameColumn.Header = CommonCore.Properties.Resources.sVystup;
					result = Telves.Comms.Core.Enums.TYP.VELICINAANALVYSTUP;
					break;
				default:
					result = Telves.Comms.Core.Enums.TYP.UNDEFINED;
					break;
			}
			return result;
		}

		
		/// <summary>
		/// Removes a parameter-tree node when DejZdaEnable allows it. Returns false only when
		/// removal is refused with a message, and true otherwise, even when removal threw and its
		/// message was shown.
		/// </summary>
		internal bool TryRemoveNode(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure node)
		{
			bool result;
			bool flag = !Telves.Comms.Core.DataFabric.PARAM.DejZdaEnable(node.Tag);
			bool flag2 = flag;
			if (flag2)
			{
				this.hostWindow.ShowMessage(Telves.Comms.Core.ResourceString.GetString("sINFORMACE") + " " + CommonCore.Properties.Resources.sMetrologicky + " " + CommonCore.Properties.Resources.sHwKlic + " " + CommonCore.Properties.Resources.sPrepinace + ".");
				result = false;
			}
			else
			{
				try
				{
					// Level 1 nodes are removed from ParamTree directly. Level 2 nodes go through
					// TryRemoveNode2 and then UpdateModemBitsForNode. Nodes on other levels are
					// not removed, but validation is still refreshed and true returned.
					bool flag3 = node.Level == 1;
					bool flag4 = flag3;
					if (flag4)
					{
						this.ParamTree.Remove(node.Tag);
					}
					bool flag5 = node.Level == 2;
					bool flag6 = flag5;
					if (flag6)
					{
						this.TryRemoveNode2(node);
						this.UpdateModemBitsForNode(node);
					}
				}
				catch (System.Exception ex)
				{
					this.hostWindow.ShowMessage(ex.Message);
				}
				this.RefreshValidation();
				result = true;
			}
			return result;
		}

		
		/// <summary>
		/// Enables or disables the button that belongs to the given list. A list other than these
		/// three changes nothing.
		/// </summary>
		internal void UpdateButtonStates(System.Windows.Controls.ListView listView)
		{
			bool flag = listView == this.CalibrationList;
			bool flag2 = flag;
			if (flag2)
			{
				bool flag3 = listView.SelectedIndex == -1;
				bool flag4 = flag3;
				if (flag4)
				{
					this.CalibrationRefreshButton.IsEnabled = false;
				}
				else
				{
					this.CalibrationRefreshButton.IsEnabled = true;
				}
			}
			bool flag5 = listView == this.SensorList;
			bool flag6 = flag5;
			if (flag6)
			{
				// Sensor export is off when nothing is selected or the item is in metrology.
				// Otherwise it is off whenever ZavislostiAdresaDat returns any entries for the
				// item.
				bool flag7 = listView.SelectedIndex == -1 || (listView.SelectedItem != null && ((DisplayItem)listView.SelectedItem).IsInMetrology());
				bool flag8 = flag7;
				if (flag8)
				{
					this.SensorExportButton.IsEnabled = false;
				}
				else
				{
					bool flag9 = listView.SelectedItem != null && this.ParamTree.ZavislostiAdresaDat((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)listView.SelectedItem).Tag).Count > 0;
					bool flag10 = flag9;
					if (flag10)
					{
						this.SensorExportButton.IsEnabled = false;
					}
					else
					{
						this.SensorExportButton.IsEnabled = true;
					}
					// This last check can turn export off again after it was enabled: while
					// IsRootNode is true, only items whose device type is ZARIZENI_ADAM500DO
					// remain exportable.
					bool flag11 = this.hostWindow.IsRootNode(this.ParamTree) && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)listView.SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag.Typ != Telves.Comms.Core.Enums.TYP.ZARIZENI_ADAM500DO;
					bool flag12 = flag11;
					if (flag12)
					{
						this.SensorExportButton.IsEnabled = false;
					}
				}
			}
			bool flag13 = listView == this.MeterList;
			bool flag14 = flag13;
			if (flag14)
			{
				bool flag15 = listView.SelectedIndex == -1;
				bool flag16 = flag15;
				if (flag16)
				{
					this.MeterExportButton.IsEnabled = false;
				}
				else
				{
					this.MeterExportButton.IsEnabled = true;
					// Meter export is turned on for any selection. Only for items in metrology or
					// of type VELICINASLECH is it turned off again when ZavislostiAdresaDat
					// returns any entries.
					bool flag17 = (listView.SelectedItem != null && ((DisplayItem)listView.SelectedItem).IsInMetrology()) || ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)listView.SelectedItem).Tag).Typ == Telves.Comms.Core.Enums.TYP.VELICINASLECH;
					bool flag18 = flag17;
					if (flag18)
					{
						bool flag19 = listView.SelectedItem != null && this.ParamTree.ZavislostiAdresaDat((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)listView.SelectedItem).Tag).Count > 0;
						bool flag20 = flag19;
						if (flag20)
						{
							this.MeterExportButton.IsEnabled = false;
						}
						else
						{
							this.MeterExportButton.IsEnabled = true;
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Reruns the check on ParamTree and rebuilds the data that depends on it. Does nothing
		/// when ParamTree is null.
		/// </summary>
		internal void RefreshValidation()
		{
			bool flag = this.ParamTree != null;
			bool flag2 = flag;
			if (flag2)
			{
				// The error and warning lists are emptied before Check runs.
				this.ParamTree.ListChyb.Clear();
				this.ParamTree.ListWarning.Clear();
				this.ParamTree.Check(null);
				this.ParamTree.RebuildZpetneOdkazy();
				this.ParamTree.RebuildPoradiZobrazeni();
				// The grid and report are filled after both rebuilds, so they read the new back
				// references and display order.
				this.FillDisplayOrderGrid();
				this.RefreshReport();
			}
		}
	}
}
