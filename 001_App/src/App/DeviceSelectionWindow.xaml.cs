/*
 * Lets the user choose units in one of three modes and hands the choice back through Result,
 * selectedIds and DialogResult. The constructor seeds the range from the first and last entries of
 * the given id list, then applies range mode through OnModeToggleClick. The three toggles act as
 * one exclusive group. List and search modes fill deviceListView through LoadDevices with DisplayItem
 * rows that all start checked, and UpdateTotals recounts the checks after every change. Range
 * edits go straight into Result, while Confirm collects checked rows or manually typed ids, stores
 * the expiry and closes with a true DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static AHoHASP.HASP;
using static App.DisplayMode;

namespace App
{
	public sealed partial class DeviceSelectionWindow : Window
	{
		private MainWindow mainWindow;

		/// <summary>
		/// Number of ids passed to the constructor; range and list modes show it in countText.
		/// </summary>
		private int initialCount;

		internal List<ulong> selectedIds;

		/// <summary>
		/// First and last entries of the constructor's id list; LoadDevices uses these fixed values
		/// as the list-mode bounds, not the edited range boxes.
		/// </summary>
		internal ulong rangeStart;

		internal ulong rangeEnd;

		public DeviceSelectionWindow.SelectionResult Result = new DeviceSelectionWindow.SelectionResult();

		/// <summary>
		/// deviceIds must hold at least one entry, because indexing [0] and [Count - 1] throws on
		/// an empty list. For ids 100, 105 and 230 the range becomes 100 to 230 and initialCount
		/// becomes 3.
		/// </summary>
		public DeviceSelectionWindow(MainWindow owner, List<ulong> deviceIds)
		{
			this.InitializeComponent();
			// mainWindow is assigned before the range boxes get text because setting Text fires
			// OnRangeTextChanged, which calls mainWindow.
			this.mainWindow = owner;
			this.mainWindow.ConfigureWindow(this);
			this.MinHeight = 800.0;
			this.MinWidth = 800.0;
			this.rangeStart = deviceIds[0];
			this.rangeEnd = deviceIds[deviceIds.Count - 1];
			this.rangeStartBox.Text = this.rangeStart.ToString();
			this.rangeEndBox.Text = this.rangeEnd.ToString();
			this.initialCount = deviceIds.Count;
			this.mainWindow.FillTargetList(this.targetComboBox, deviceIds);
			// Without a selected target, OK starts disabled even though the range handler has just
			// enabled it.
			bool flag = this.targetComboBox.SelectedItem == null;
			if (flag)
			{
				this.okButton.IsEnabled = false;
			}
			// The expiry defaults to DateTime.MaxValue, formatted by the main window.
			this.expiryPicker.DateBox.Text = this.mainWindow.FormatTime(DateTime.MaxValue);
			this.rangeStartBox.Focus();
			this.rangeModeToggle.IsChecked = new bool?(true);
			this.OnModeToggleClick(this.rangeModeToggle, null);
			this.searchModeToggle.Visibility = Visibility.Hidden;
			// The search toggle is shown only when one of these HaspInfo flags is set, and
			// developerPanel only for Je_VYVOJ_SW.
			bool flag2 = HaspInfo.Je_VYVOJ_SW || HaspInfo.Je_OBCHODNI || HaspInfo.Je_TESTOVACI;
			if (flag2)
			{
				this.searchModeToggle.Visibility = Visibility.Visible;
				this.convertButton.IsEnabled = false;
			}
			this.developerPanel.Visibility = Visibility.Hidden;
			bool flag3 = HaspInfo.Je_VYVOJ_SW;
			if (flag3)
			{
				this.developerPanel.Visibility = Visibility.Visible;
			}
		}

		public void OnNoOpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public void OnCancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.Close();
		}

		private void OnOkClick(object sender, RoutedEventArgs e)
		{
			this.Confirm();
		}

		/// <summary>
		/// Each box is validated on its own, and a value that parses is cast to uint and written
		/// into Result. An empty box holds no value, and OK is enabled only while both boxes do.
		/// </summary>
		private void OnRangeTextChanged(object sender, TextChangedEventArgs e)
		{
			bool flag = this.rangeStartBox.Text.Length == 0;
			if (flag)
			{
				this.okButton.IsEnabled = false;
			}
			bool flag2 = !this.mainWindow.ValidateTextBox(this.rangeStartBox, FieldIndex.UnsignedNumber).HasError && this.rangeStartBox.Text.Length != 0;
			if (flag2)
			{
				this.Result.RangeStart = (uint)this.mainWindow.ValidateTextBox(this.rangeStartBox, FieldIndex.UnsignedNumber).Value;
				this.okButton.IsEnabled = true;
			}
			bool flag3 = !this.mainWindow.ValidateTextBox(this.rangeEndBox, FieldIndex.UnsignedNumber).HasError && this.rangeEndBox.Text.Length != 0;
			if (flag3)
			{
				this.Result.RangeEnd = (uint)this.mainWindow.ValidateTextBox(this.rangeEndBox, FieldIndex.UnsignedNumber).Value;
				this.okButton.IsEnabled = flag2;
			}
			else
			{
				this.okButton.IsEnabled = false;
			}
		}

		private void Confirm()
		{
			// In range mode selectedIds is not rebuilt here, and the caller relies on
			// Result.RangeStart and RangeEnd instead.
			bool flag = this.listModeToggle.IsChecked.GetValueOrDefault() || this.searchModeToggle.IsChecked.GetValueOrDefault();
			if (flag)
			{
				this.selectedIds = new List<ulong>();
				// With HaspInfo.jeJochecKlic set, a non-empty manual id box replaces the checked
				// rows completely.
				bool flag2 = HaspInfo.jeJochecKlic && this.manualIdsBox.Text != string.Empty;
				if (flag2)
				{
					this.selectedIds = this.mainWindow.ParseIdList(this.manualIdsBox.Text);
				}
				else
				{
					for (int i = 0; i < this.deviceListView.Items.Count; i++)
					{
						bool boolCheckBox = ((DisplayItem)this.deviceListView.Items[i]).BoolCheckBox;
						if (boolCheckBox)
						{
							// Name was produced from a ulong by LoadDevices, so it converts back
							// to the same id.
							this.selectedIds.Add(Convert.ToUInt64(((DisplayItem)this.deviceListView.Items[i]).Name));
						}
					}
				}
			}
			this.Result.Expiry = this.expiryPicker.ReadDate();
			this.DialogResult = new bool?(true);
			this.Close();
		}

		private void OnTargetComboPreviewKeyDown(object sender, KeyEventArgs e)
		{
			bool flag = e.Key == Key.Escape;
			// Any key other than Escape opens the drop-down.
			if (!flag)
			{
				((ComboBox)sender).IsDropDownOpen = true;
			}
		}

		private void OnSearchButtonClick(object sender, RoutedEventArgs e)
		{
			bool flag = sender == this.convertButton;
			if (flag)
			{
				this.searchBox.Text = this.mainWindow.GetFirstValue(this.keyInputBox.Text);
			}
			bool flag2 = sender == this.searchButton;
			if (flag2)
			{
				this.LoadDevices();
			}
		}

		private void OnSelectionButtonClick(object sender, RoutedEventArgs e)
		{
			bool flag = sender == this.selectAllButton;
			if (flag)
			{
				for (int i = 0; i < this.deviceListView.Items.Count; i++)
				{
					((DisplayItem)this.deviceListView.Items[i]).BoolCheckBox = true;
				}
				// Items.Refresh rebuilds the displayed rows so the check boxes show the changed
				// BoolCheckBox values.
				this.deviceListView.Items.Refresh();
			}
			bool flag2 = sender == this.deselectAllButton;
			if (flag2)
			{
				for (int i = 0; i < this.deviceListView.Items.Count; i++)
				{
					((DisplayItem)this.deviceListView.Items[i]).BoolCheckBox = false;
				}
				this.deviceListView.Items.Refresh();
			}
			this.UpdateTotals();
		}

		internal void LoadDevices()
		{
			// selectedIds ends up as an empty list in range mode, or in search mode with an empty
			// search box, so the list view is cleared.
			this.selectedIds = new List<ulong>();
			bool flag = this.listModeToggle.IsChecked.GetValueOrDefault();
			if (flag)
			{
				this.selectedIds = KeyManager.ClassKeyManager.ListAllDeviceAvailable(this.rangeStart, this.rangeEnd);
			}
			bool flag2 = this.searchModeToggle.IsChecked.GetValueOrDefault() && this.searchBox.Text != string.Empty;
			if (flag2)
			{
				// The wait cursor covers the lookup and is reset to the default once the result
				// message is written.
				Mouse.OverrideCursor = Cursors.Wait;
				this.selectedIds = this.mainWindow.LoadIdentifiers(this.searchBox.Text);
				this.searchResultText.Inlines.Clear();
				bool flag3 = this.selectedIds.Count > 0;
				if (flag3)
				{
					this.searchResultText.Inlines.Add(new Run(StringTable.GetString(-434658240))
					{
						Foreground = Brushes.Green
					});
				}
				else
				{
					this.searchResultText.Inlines.Add(new Run(StringTable.GetString(-434683452))
					{
						Foreground = Brushes.Black
					});
				}
				Mouse.OverrideCursor = null;
			}
			this.deviceListView.Items.Clear();
			// The null check covers a lookup that returns null instead of a list.
			bool flag4 = this.selectedIds != null && this.selectedIds.Count > 0;
			if (flag4)
			{
				for (int i = 0; i < this.selectedIds.Count; i++)
				{
					DisplayItem item = new DisplayItem
					{
						BoolCheckBox = true,
						Name = this.selectedIds[i].ToString()
					};
					this.deviceListView.Items.Add(item);
				}
			}
			this.countText.Text = CommonCore.Properties.Resources.sPocetVC + StringTable.GetString(-434671496) + this.deviceListView.Items.Count.ToString();
			this.deviceListView.Items.Refresh();
			this.UpdateTotals();
		}

		/// <summary>
		/// Every toggle is cleared and only the sender is rechecked, so exactly one mode stays
		/// active. All mode panels and totalText are hidden first, then only the active mode's
		/// panels are shown.
		/// </summary>
		private void OnModeToggleClick(object sender, RoutedEventArgs e)
		{
			this.rangeModeToggle.IsChecked = new bool?(false);
			this.listModeToggle.IsChecked = new bool?(false);
			this.searchModeToggle.IsChecked = new bool?(false);
			((ToggleButton)sender).IsChecked = new bool?(true);
			this.rangePanel.Visibility = Visibility.Hidden;
			this.resultsGrid.Visibility = Visibility.Hidden;
			this.searchBorder.Visibility = Visibility.Hidden;
			this.totalText.Visibility = Visibility.Hidden;
			// Each mode switch resets the target to the last entry, and search mode then picks
			// index 1.
			this.targetComboBox.SelectedIndex = this.targetComboBox.Items.Count - 1;
			bool flag = this.rangeModeToggle.IsChecked.GetValueOrDefault();
			if (flag)
			{
				this.rangePanel.Visibility = Visibility.Visible;
				this.countText.Text = CommonCore.Properties.Resources.sPocetVC + StringTable.GetString(-434671496) + this.initialCount.ToString();
			}
			else
			{
				bool flag2 = this.listModeToggle.IsChecked.GetValueOrDefault();
				if (flag2)
				{
					this.LoadDevices();
					this.resultsGrid.Visibility = Visibility.Visible;
					// This overwrites the list count that LoadDevices just wrote with the
					// constructor's id count.
					this.countText.Text = CommonCore.Properties.Resources.sPocetVC + StringTable.GetString(-434671496) + this.initialCount.ToString();
				}
				else
				{
					bool flag3 = this.searchModeToggle.IsChecked.GetValueOrDefault();
					if (flag3)
					{
						this.LoadDevices();
						this.resultsGrid.Visibility = Visibility.Visible;
						this.searchBorder.Visibility = Visibility.Visible;
						this.targetComboBox.SelectedIndex = 1;
					}
				}
			}
		}

		private void OnItemCheckChanged(object sender, RoutedEventArgs e)
		{
			this.UpdateTotals();
		}

		/// <summary>
		/// Counts the checked rows and shows that count together with an estimate of count × 0.12 /
		/// 60 followed by the minutes label. For example, 500 checked rows give 500 × 0.12 / 60 =
		/// 1.
		/// </summary>
		internal void UpdateTotals()
		{
			this.totalText.Visibility = Visibility.Visible;
			int num = 0;
			for (int i = 0; i < this.deviceListView.Items.Count; i++)
			{
				bool boolCheckBox = ((DisplayItem)this.deviceListView.Items[i]).BoolCheckBox;
				if (boolCheckBox)
				{
					num++;
				}
			}
			this.totalText.Text = CommonCore.Properties.Resources.sCelkemVC + StringTable.GetString(-434671496) + num.ToString() + StringTable.GetString(-434637744) + CommonCore.Properties.Resources.sOdhadovanyCas + StringTable.GetString(-434658193) + (num * 0.12 / 60.0).ToString() + StringTable.GetString(-434671531) + CommonCore.Properties.Resources.sMinuty.ToLower();
		}

		private void OnKeyInputTextChanged(object sender, TextChangedEventArgs e)
		{
			// Convert is enabled only for a valid unsigned number of exactly 10 characters, so
			// "0123456789" enables it and a 9-digit entry disables it.
			bool flag = !this.mainWindow.ValidateTextBox(this.keyInputBox, FieldIndex.UnsignedNumber).HasError && this.keyInputBox.Text.Length == 10;
			if (flag)
			{
				this.convertButton.IsEnabled = true;
			}
			else
			{
				this.convertButton.IsEnabled = false;
			}
		}

		/// <summary>
		/// RangeStart and RangeEnd are written as the range boxes change, and Expiry is written by
		/// Confirm.
		/// </summary>
		public sealed class SelectionResult
		{
			public uint RangeStart;
			public uint RangeEnd;
			public string Description;
			public DateTime Expiry;
		}
	}
}
