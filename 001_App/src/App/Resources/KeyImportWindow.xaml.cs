/*
 * Manages where keys are stored and moves per-channel keys between encrypted files, the saved
 * configuration and a connected device. The two source combos and secret boxes mirror row 0 of
 * mainWindow.ConfigTable. HasVendorLicense decides whether the manufacturer pair or the user pair
 * is active. Edits go through StoreSourceSelection, which rewrites the XML file, and
 * ApplySelectedSource, which points ClassKeyManager at the chosen storage before RefreshControls
 * redraws the window. Channel keys live in mainWindow.ChannelTable: HandleFileAction fills it,
 * KeyGrid shows and edits it, and UploadKeys packs it for the device. Create, import and export
 * first pass CheckStorageHealth and then append a row to a CSV report.
 */
using AHoHASP;
using KeyManager;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;
namespace App.Resources
{
	public sealed partial class KeyImportWindow : Window
	{
		public int[] ItemIndexes;

		public string[] ItemNames;

		/// <summary>
		/// Holds the same DataTable reference as mainWindow.ConfigTable, so values written here are
		/// the ones StoreSourceSelection and ApplySelectedSource later read from ConfigTable.
		/// </summary>
		private DataTable keySettingsTable;

		private MainWindow mainWindow;

		public bool IsDirty;

		public ConfigTables.ButtonId StorageHandle;

		/// <summary>
		/// Filled by LoadAvailableDevices and handed to ExportDialog and DevicePasswordsWindow; it
		/// keeps the previous list until the next call.
		/// </summary>
		internal List<ulong> DeviceSerials;

		/// <summary>
		/// Full path of the last non-empty value passed to SetFieldValue. The import path refuses a
		/// chosen file whose full path equals this value.
		/// </summary>
		internal string SelectedKeyPath;

		/// <summary>
		/// Set at the start of KeyActionButton_Click, before CheckStorageHealth runs, because that
		/// check reads it to pick the unlock message in the NeedUtilization case.
		/// </summary>
		internal object LastClickedSender;

		/// <summary>
		/// True once StoreKeysInTable reports success. PopulateKeySources and HandleFileAction
		/// reset it, and UpdateStorageVisibility uses it to show the key grid and device buttons.
		/// </summary>
		internal bool HasKeys;

		/// <summary>
		/// Set only by ReloadButton_Click, and no method here clears it. It lets
		/// UpdateStorageVisibility show the grid even when no keys were loaded from a file.
		/// </summary>
		internal bool IsNewKeyCreated;

		/// <summary>
		/// Reads the stored source indices into the two combos, fills KeySourceBox and lays out the
		/// controls. Setting SelectedIndex here happens with the drop-downs closed, so
		/// ComboBox_SelectionChanged saves nothing during construction.
		/// </summary>
		public KeyImportWindow(MainWindow owner)
		{
			InitializeComponent();
			mainWindow = owner;
			mainWindow.ConfigureWindow(this);
			// The key settings are rows of the configuration table, which SaveKeySource writes back
			// to the configuration file.
			keySettingsTable = mainWindow.ConfigTable;
			// The two storage combos show the stored sources (their items follow
			// EnumSourcePasswordsKeys: none, file, string, encrypted string), and the key list and
			// the controls are set up as the Configuration program's KeyStorageWindow does.
			UserSourceBox.SelectedIndex = mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752819183));
			ManufacturerSourceBox.SelectedIndex = mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752813181));
			PopulateKeySources();
			// Runs last because the visibility rules read the SelectedIndex values assigned just
			// above.
			RefreshControls();
		}

		/// <summary>
		/// Binds the grid to a new table from BuildCounterTable without storing it in ChannelTable,
		/// so uploads and row edits still work on ChannelTable.
		/// </summary>
		internal void RefreshKeyGrid()
		{
			this.KeyGrid.ItemsSource = new DataView(this.mainWindow.BuildCounterTable());
		}

		/// <summary>
		/// Unlike RefreshKeyGrid, this also stores the built table as ChannelTable, so later
		/// uploads, exports and double-click edits work on the rows shown.
		/// </summary>
		internal void LoadKeyTable()
		{
			DataTable dataTable = this.mainWindow.BuildLabelTable();
			this.KeyGrid.ItemsSource = new DataView(dataTable);
			this.mainWindow.ChannelTable = dataTable;
		}

		/// <summary>
		/// Async void, so callers do not wait for it; every exception, including communication
		/// failures, is caught below and passed to HandleCommunicationError. Only the
		/// ReadDeviceButton sender does anything.
		/// </summary>
		private async void UploadKeys(object sender)
		{
			try
			{
				bool flag = sender == this.ReadDeviceButton;
				if (flag)
				{
					structReadData dataRead = await this.mainWindow.ExecuteOperationAsync(ElgasII.COMMAND.READ_CONST, default(ElgasII.SUB_COMMAND), null);
					// The device's OEM value from the constants read decides whether keys may be
					// written; otherwise only a status message is shown.
					bool flag2 = this.mainWindow.CanShowHardware(dataRead.constParam.oem);
					if (flag2)
					{
						int offset = 0;
						byte[] array = new byte[16];
						int count = 0;
						// The first pass counts rows that have a key so the buffer can be sized
						// exactly. The second pass uses the same null test, so it writes exactly
						// that many 17-byte records.
						foreach (object obj in this.mainWindow.ChannelTable.Rows)
						{
							DataRow dataRow = (DataRow)obj;
							string text = dataRow.Field<string>(ResourceLookup.GetString(1752818820));
							bool flag3 = text != null;
							if (flag3)
							{
								count++;
							}
						}
						// Each record is one index byte followed by 16 key bytes. For example, 3
						// rows of which 2 have keys give a 34-byte buffer, with the second record
						// starting at offset 17.
						byte[] array2 = new byte[17 * count];
						foreach (object obj2 in this.mainWindow.ChannelTable.Rows)
						{
							DataRow dataRow2 = (DataRow)obj2;
							byte b = (byte)dataRow2.Field<int>(ResourceLookup.GetString(1752815771));
							string text2 = dataRow2.Field<string>(ResourceLookup.GetString(1752818820));
							bool flag4 = text2 != null;
							if (flag4)
							{
								// GetBytes on a short returns two bytes; copying just the first
								// gives the low byte on little-endian machines, which is the
								// channel index itself.
								Buffer.BlockCopy(BitConverter.GetBytes((short)b), 0, array2, offset, 1);
								for (int i = 0; i < array.Length; i++)
								{
									// Each pair of hex characters becomes one byte, so the key
									// string needs at least 32 characters. For example, "0A1B…"
									// fills array[0] from '0','A' and array[1] from '1','B'.
									array[i] = ElgasConvert.HexToByte(text2[i * 2], text2[i * 2 + 1]);
								}
								Buffer.BlockCopy(array, 0, array2, offset + 1, array.Length);
								offset += 17;
							}
						}
						object[] parameters = new object[]
						{
							array2
						};
						// The packed buffer is the only parameter of the WRITE_KEYS command. The
						// success message is shown only after this await returns without throwing.
						await this.mainWindow.ExecuteOperationAsync(ElgasII.COMMAND.WRITE_KEYS, default(ElgasII.SUB_COMMAND), parameters);
						this.mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
					}
					else
					{
						this.mainWindow.ShowStatusMessage(Strings.FetchLabel120());
					}
				}
			}
			catch (Exception ex)
			{
				this.mainWindow.HandleCommunicationError(ex, true);
			}
		}

		/// <summary>
		/// The two tests are independent; each button exports the whole ChannelTable in its own
		/// format.
		/// </summary>
		private void ExportButton_Click(object sender, RoutedEventArgs e)
		{
			if (sender == this.SetPrimaryButton)
			{
				this.mainWindow.ExportTable(this.mainWindow.ChannelTable, ConfigTables.ExportFormat.Primary, true);
			}
			if (sender == this.SetSecondaryButton)
			{
				this.mainWindow.ExportTable(this.mainWindow.ChannelTable, ConfigTables.ExportFormat.Secondary, true);
			}
		}

		private void FileButton_Click(object sender, RoutedEventArgs e)
		{
			this.HandleFileAction(sender);
		}

		/// <summary>
		/// Rebuilds the key-type list and clears HasKeys. The KEY_MASTER item is added only when
		/// HASP.HaspInfo.jeTovarniKlic is set, so item positions shift by one between licences.
		/// SaveKeySource therefore stores the item's Tag, not its index.
		/// </summary>
		internal void PopulateKeySources()
		{
			this.HasKeys = false;
			this.KeySourceBox.Items.Clear();
			if (HASP.HaspInfo.jeTovarniKlic)
			{
				ComboBoxItem comboBoxItem = new ComboBoxItem();
				comboBoxItem.Content = ResourceLookup.GetString(1752822880);
				comboBoxItem.Tag = EnumKey.KEY_MASTER;
				this.KeySourceBox.Items.Add(comboBoxItem);
			}
			ComboBoxItem comboBoxItem2 = new ComboBoxItem();
			comboBoxItem2.Content = AppResources.LoadText04();
			comboBoxItem2.Tag = EnumKey.KEY_FORMA;
			this.KeySourceBox.Items.Add(comboBoxItem2);
			ComboBoxItem comboBoxItem3 = new ComboBoxItem();
			comboBoxItem3.Content = AppResources.LoadText02();
			comboBoxItem3.Tag = EnumKey.KEY_FORMA_5;
			this.KeySourceBox.Items.Add(comboBoxItem3);
			ComboBoxItem comboBoxItem4 = new ComboBoxItem();
			comboBoxItem4.Content = AppResources.LoadText01();
			comboBoxItem4.Tag = EnumKey.KEY_FORMA_7;
			this.KeySourceBox.Items.Add(comboBoxItem4);
			ComboBoxItem comboBoxItem5 = new ComboBoxItem();
			comboBoxItem5.Content = AppResources.LoadText03();
			comboBoxItem5.Tag = EnumKey.KEY_FORMA_FFT;
			this.KeySourceBox.Items.Add(comboBoxItem5);
			ComboBoxItem comboBoxItem6 = new ComboBoxItem();
			comboBoxItem6.Content = AppResources.LoadText05();
			comboBoxItem6.Tag = EnumKey.KEY_ELGAS;
			this.KeySourceBox.Items.Add(comboBoxItem6);
			ComboBoxItem comboBoxItem7 = new ComboBoxItem();
			comboBoxItem7.Content = AppResources.LoadText06();
			comboBoxItem7.Tag = EnumKey.KEY_PAKETY;
			this.KeySourceBox.Items.Add(comboBoxItem7);
			ComboBoxItem comboBoxItem8 = new ComboBoxItem();
			comboBoxItem8.Content = AppResources.LoadText07();
			comboBoxItem8.Tag = EnumKey.KEY_PAKETY_N;
			this.KeySourceBox.Items.Add(comboBoxItem8);
		}

		/// <summary>
		/// Handles two senders. LoadFileButton decrypts a chosen key file with a password typed by
		/// the user. RestoreButton reloads keys from the encrypted configuration. Both end with a
		/// single redraw that reflects HasKeys.
		/// </summary>
		internal void HandleFileAction(object Sender)
		{
			this.HasKeys = false;
			if (Sender == this.LoadFileButton)
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = ResourceLookup.GetString(1752819193);
				openFileDialog.InitialDirectory = this.mainWindow.ActiveVersion;
				bool? dialogResult = openFileDialog.ShowDialog();
				// True only when the dialog returned true; both a false result and a null result
				// count as cancelled.
				bool flag = dialogResult.GetValueOrDefault() && dialogResult != null;
				if (flag)
				{
					// One fixed file name is refused with an error instead of being decrypted.
					bool flag2 = Path.GetFileName(openFileDialog.FileName) != ResourceLookup.GetString(1752819130);
					if (flag2)
					{
						// The whole file is copied into memory and the file stream is closed
						// before the password dialog opens.
						FileStream fileStream = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read);
						MemoryStream memoryStream = new MemoryStream();
						byte[] buffer = new byte[fileStream.Length];
						fileStream.Read(buffer, 0, (int)fileStream.Length);
						memoryStream.Write(buffer, 0, (int)fileStream.Length);
						fileStream.Close();
						ManageLogin keyEntryWindow = new ManageLogin(this.mainWindow);
						dialogResult = keyEntryWindow.ShowDialog();
						bool flag3 = dialogResult.GetValueOrDefault() && dialogResult != null;
						if (flag3)
						{
							// The password typed in ManageLogin decrypts the key stream; a null
							// result means the keys could not be recovered, and the user sees a
							// status message.
							byte[][] keys = ClassKeyManager.CryptKeys.DekryptujStreamKlicu(memoryStream, keyEntryWindow.passwordBox.Password);
							bool flag4 = keys != null;
							if (flag4)
							{
								this.HasKeys = this.mainWindow.StoreKeysInTable(keys);
							}
							else
							{
								this.mainWindow.ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText017());
							}
						}
					}
					else
					{
						this.mainWindow.ShowError(Strings.FetchLabel124());
					}
				}
			}
			if (Sender == this.RestoreButton)
			{
				this.mainWindow.LoadEncryptedConfig();
				// An empty ConfigText means no password protects the stored keys, so they are
				// parsed at once; otherwise the typed password must equal ConfigText exactly.
				bool flag5 = this.mainWindow.ConfigText == string.Empty;
				if (flag5)
				{
					this.HasKeys = this.mainWindow.StoreKeysInTable(this.mainWindow.ParseKeyFile(this.mainWindow.ConfigStream));
				}
				else
				{
					ManageLogin keyEntryWindow2 = new ManageLogin(this.mainWindow);
					bool? dialogResult2 = keyEntryWindow2.ShowDialog();
					bool flag6 = dialogResult2.GetValueOrDefault() && dialogResult2 != null;
					if (flag6)
					{
						bool flag7 = this.mainWindow.ConfigText == keyEntryWindow2.passwordBox.Password;
						if (flag7)
						{
							this.HasKeys = this.mainWindow.StoreKeysInTable(this.mainWindow.ParseKeyFile(this.mainWindow.ConfigStream));
						}
						else
						{
							this.mainWindow.ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText017());
						}
					}
				}
			}
			bool hasKeys = this.HasKeys;
			if (hasKeys)
			{
				// The grid is rebound to ChannelTable, which StoreKeysInTable filled.
				// ReloadDataButton is shown only for the VersionDisplay device version.
				this.KeyGrid.ItemsSource = new DataView(this.mainWindow.ChannelTable);
				bool flag8 = this.mainWindow.DeviceVersion == OEM_Version.VersionDisplay;
				if (flag8)
				{
					this.ReloadDataButton.Visibility = Visibility.Visible;
				}
				else
				{
					this.ReloadDataButton.Visibility = Visibility.Collapsed;
				}
				this.mainWindow.ShowStatusMessage(Strings.FetchLabel046());
			}
			// Runs whether or not keys were loaded, so the grid and device buttons hide again
			// after a failed or cancelled load.
			this.RefreshControls();
		}

		/// <summary>
		/// The upload runs without being awaited, so this handler returns while the device exchange
		/// is still in progress.
		/// </summary>
		private void ReadDeviceButton_Click(object sender, RoutedEventArgs e)
		{
			this.UploadKeys(sender);
		}

		private void KeyGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			bool flag = this.KeyGrid.SelectedItem != null;
			if (flag)
			{
				// The selected row's position in its own table is used as the ChannelTable row
				// index, so a sorted view still picks the row that was clicked.
				int rowIndex = ((DataRowView)this.KeyGrid.SelectedItem).Row.Table.Rows.IndexOf(((DataRowView)this.KeyGrid.SelectedItem).Row);
				DataRow dataRow = this.mainWindow.ChannelTable.Rows[rowIndex];
				// The index column is stored as int and narrowed to ushort for PasswordDialog.
				ushort index = (ushort)dataRow.Field<int>(ResourceLookup.GetString(1752815771));
				bool flag2 = this.KeyGrid.SelectedItem != null;
				if (flag2)
				{
					PasswordDialog passwordDialog = new PasswordDialog(this.mainWindow, index);
					bool? dialogResult = passwordDialog.ShowDialog();
					bool flag3 = dialogResult.GetValueOrDefault() && dialogResult != null;
					if (flag3)
					{
						// The dialog's Password becomes the row's key text. Rebinding to
						// ChannelTable also replaces any table that RefreshKeyGrid had put in the
						// grid.
						this.mainWindow.ChannelTable.Rows[rowIndex].SetField<string>(ResourceLookup.GetString(1752818820), passwordDialog.Result.Password);
						this.KeyGrid.ItemsSource = new DataView(this.mainWindow.ChannelTable);
					}
				}
			}
		}

		/// <summary>
		/// Acts only while the checkbox has focus, so changes made in code are not saved. When a
		/// channel window exists, a checked box disables its connect button; an unchecked or
		/// indeterminate box enables it with a tooltip naming mainWindow.DefaultKey.
		/// </summary>
		private void DefaultKeyCheckBox_CheckedChanged(object sender, RoutedEventArgs e)
		{
			bool isChecked = true;
			bool isFocused = ((CheckBox)sender).IsFocused;
			if (isFocused)
			{
				bool flag = sender == this.DefaultKeyCheckBox;
				if (flag)
				{
					this.SaveKeySource();
					bool flag2 = this.mainWindow.ChannelWindowInstance != null;
					if (flag2)
					{
						bool? isChecked2 = this.DefaultKeyCheckBox.IsChecked;
						bool flag3 = isChecked2.GetValueOrDefault() == isChecked && isChecked2 != null;
						if (flag3)
						{
							this.mainWindow.ChannelWindowInstance.ConnectButton.IsEnabled = false;
							this.mainWindow.ChannelWindowInstance.ConnectButton.ToolTip = this.mainWindow.CreateMessagePanel(Strings.FetchLabel099());
						}
						else
						{
							this.mainWindow.ChannelWindowInstance.ConnectButton.IsEnabled = true;
							this.mainWindow.ChannelWindowInstance.ConnectButton.ToolTip = this.mainWindow.CreateMessagePanel(string.Format(Strings.LocalizedText13(), this.mainWindow.DefaultKey));
						}
					}
				}
				this.RefreshControls();
			}
		}

		/// <summary>
		/// Any key except Escape opens the drop-down. This matters because
		/// ComboBox_SelectionChanged ignores changes made while the list is closed, so keyboard
		/// choices are saved only through the open list.
		/// </summary>
		private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			bool flag = !(e.Key == Key.Escape);
			if (flag)
			{
				((ComboBox)sender).IsDropDownOpen = true;
			}
		}

		/// <summary>
		/// Writes the selected key type's Tag, when there is one, and the default-key checkbox
		/// state into every row. The checkbox value is a nullable bool. The whole table is then
		/// rewritten as XML with its schema.
		/// </summary>
		private void SaveKeySource()
		{
			DataRow dataRow = null;
			bool flag = this.KeySourceBox.SelectedItem != null && ((ComboBoxItem)this.KeySourceBox.SelectedItem).Tag != null;
			if (flag)
			{
				foreach (object obj in this.keySettingsTable.Rows)
				{
					DataRow dataRow2 = (DataRow)obj;
					dataRow = dataRow2;
					dataRow.SetField(ResourceLookup.GetString(1752818847), new int?((int)(EnumKey)((ComboBoxItem)this.KeySourceBox.SelectedItem).Tag));
				}
			}
			foreach (object obj2 in this.keySettingsTable.Rows)
			{
				DataRow dataRow3 = (DataRow)obj2;
				dataRow3.SetField(ResourceLookup.GetString(1752818981), this.DefaultKeyCheckBox.IsChecked);
			}
			// DataTable.WriteXml needs a table name. The name and file lookups are the same ones
			// StoreSourceSelection uses, so both methods rewrite the same file.
			this.keySettingsTable.TableName = ResourceLookup.GetString(1752821023);
			this.keySettingsTable.WriteXml(this.mainWindow.DataFolder2 + ResourceLookup.GetString(1752821028), XmlWriteMode.WriteSchema);
		}

		/// <summary>
		/// Reacts only while the drop-down is open, so SelectedIndex assignments made in code are
		/// not saved.
		/// </summary>
		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			bool isDropDownOpen = ((ComboBox)sender).IsDropDownOpen;
			if (isDropDownOpen)
			{
				bool flag = sender == this.KeySourceBox;
				if (flag)
				{
					this.SaveKeySource();
				}
				bool flag2 = sender == this.UserSourceBox || sender == this.ManufacturerSourceBox;
				if (flag2)
				{
					// Stores both source indices first, so the switches below read the new ones
					// back from row 0.
					this.StoreSourceSelection(sender);
					EnumSourcePasswordsKeys enumSourcePasswordsKeys = (EnumSourcePasswordsKeys)this.mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752819183));
					// Each secret box is reloaded from the column that belongs to its newly chosen
					// source: 0 clears it, and 1 to 3 read the file, string and encrypted-string
					// columns. Any other index leaves the box unchanged.
					switch (enumSourcePasswordsKeys)
					{
					case EnumSourcePasswordsKeys.noneValue:
						this.SetFieldValue(this.UserSecretBox, string.Empty);
						break;
					case EnumSourcePasswordsKeys.fileValue:
						this.SetFieldValue(this.UserSecretBox, this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819265)));
						break;
					case EnumSourcePasswordsKeys.stringValue:
						this.SetFieldValue(this.UserSecretBox, this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819282)));
						break;
					case EnumSourcePasswordsKeys.stringTrueCryptValue:
						this.SetFieldValue(this.UserSecretBox, this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819327)));
						break;
					}
					EnumSourcePasswordsKeys enumSourcePasswordsKeys2 = (EnumSourcePasswordsKeys)this.mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752813181));
					switch (enumSourcePasswordsKeys2)
					{
					case EnumSourcePasswordsKeys.noneValue:
						this.SetFieldValue(this.ManufacturerSecretBox, string.Empty);
						break;
					case EnumSourcePasswordsKeys.fileValue:
						this.SetFieldValue(this.ManufacturerSecretBox, this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819204)));
						break;
					case EnumSourcePasswordsKeys.stringValue:
						this.SetFieldValue(this.ManufacturerSecretBox, this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819221)));
						break;
					case EnumSourcePasswordsKeys.stringTrueCryptValue:
						this.SetFieldValue(this.ManufacturerSecretBox, this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819234)));
						break;
					}
					// Applying the source also clears the cached password and may replace an empty
					// or missing file path with a default one.
					this.ApplySelectedSource();
				}
			}
		}

		/// <summary>
		/// An empty value removes the tooltip and leaves SelectedKeyPath unchanged. A non-empty
		/// value is resolved against the current directory, so "keys\a.x" with current directory
		/// "C:\w" becomes "C:\w\keys\a.x".
		/// </summary>
		internal void SetFieldValue(TextBox box, string value)
		{
			box.Text = value;
			if (value == string.Empty)
			{
				box.ToolTip = null;
			}
			else
			{
				box.ToolTip = this.mainWindow.CreateMessagePanel(box.Text);
				this.SelectedKeyPath = Path.GetFullPath(value);
			}
		}

		private void BrowseButton_Click(object sender, RoutedEventArgs e)
		{
			bool accepted = true;
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = this.mainWindow.ActiveVersion;
			openFileDialog.Filter = ResourceLookup.GetString(1752819407);
			bool? flag = openFileDialog.ShowDialog();
			bool flag2 = flag.GetValueOrDefault() == accepted && flag != null;
			if (flag2)
			{
				string fullPath = Path.GetFullPath(openFileDialog.FileName);
				bool flag3 = sender == this.BrowseUserButton;
				if (flag3)
				{
					this.SetFieldValue(this.UserSecretBox, fullPath);
				}
				bool flag4 = sender == this.BrowseManufacturerButton;
				if (flag4)
				{
					this.SetFieldValue(this.ManufacturerSecretBox, fullPath);
				}
				// A null sender makes StoreSourceSelection save the secret texts rather than the
				// indices.
				this.StoreSourceSelection(null);
				this.ApplySelectedSource();
			}
		}

		/// <summary>
		/// Collapses and resets every control first, then lets the three helpers turn back on what
		/// applies to the active source pair. UpdateStorageVisibility runs last, so it can show
		/// ActionPanel and KeyGrid again after UpdateSourceVisibility hid them.
		/// </summary>
		private void RefreshControls()
		{
			this.StatusLabel.Visibility = Visibility.Collapsed;
			this.KeyFileLabel.Visibility = Visibility.Collapsed;
			this.UserSourceBox.Visibility = Visibility.Collapsed;
			this.UserSecretBox.Visibility = Visibility.Collapsed;
			this.BrowseUserButton.Visibility = Visibility.Collapsed;
			this.KeyTypeLabel.Visibility = Visibility.Collapsed;
			this.ManufacturerSourceBox.Visibility = Visibility.Collapsed;
			this.ManufacturerSecretBox.Visibility = Visibility.Collapsed;
			this.BrowseManufacturerButton.Visibility = Visibility.Collapsed;
			this.UserPanel.Visibility = Visibility.Collapsed;
			this.ActionPanel.Visibility = Visibility.Collapsed;
			this.ReloadButton.Visibility = Visibility.Collapsed;
			this.LoadFileButton.Visibility = Visibility.Collapsed;
			this.RestoreButton.Visibility = Visibility.Collapsed;
			this.ReadDeviceButton.Visibility = Visibility.Collapsed;
			this.SetSecondaryButton.Visibility = Visibility.Collapsed;
			this.SetPrimaryButton.Visibility = Visibility.Collapsed;
			this.KeyGrid.Visibility = Visibility.Collapsed;
			this.StorageInfoPanel.Visibility = Visibility.Collapsed;
			this.SectionHeader.Visibility = Visibility.Collapsed;
			this.UserSecretBox.IsEnabled = true;
			this.ManufacturerSecretBox.IsEnabled = true;
			this.BrowseUserButton.IsEnabled = false;
			this.BrowseManufacturerButton.IsEnabled = false;
			this.CreateKeyButton.IsEnabled = false;
			this.ImportKeyButton.IsEnabled = false;
			this.ExportPublicButton.IsEnabled = false;
			this.ImportKeyButton.Visibility = Visibility.Collapsed;
			this.ReuseFileCheckBox.Visibility = Visibility.Collapsed;
			this.ListDevicesButton.Visibility = Visibility.Collapsed;
			this.ListDevicesButton.IsEnabled = false;
			bool flag = this.HasVendorLicense();
			if (flag)
			{
				// HasVendorLicense is true in this branch and false in the other, so the label
				// shown is KeyTypeLabel for the manufacturer pair and KeyFileLabel for the user
				// pair.
				this.UpdateSourceVisibility(this.ManufacturerSourceBox, this.ManufacturerSecretBox, this.BrowseManufacturerButton, this.HasVendorLicense());
				this.UpdateSourceState(this.ManufacturerSourceBox, this.ManufacturerSecretBox, this.BrowseManufacturerButton);
				this.UpdateStorageVisibility(this.ManufacturerSourceBox);
			}
			else
			{
				this.UpdateSourceVisibility(this.UserSourceBox, this.UserSecretBox, this.BrowseUserButton, this.HasVendorLicense());
				this.UpdateSourceState(this.UserSourceBox, this.UserSecretBox, this.BrowseUserButton);
				this.UpdateStorageVisibility(this.UserSourceBox);
			}
		}

		/// <summary>
		/// Enables buttons and colours the status label by source kind. It starts red, with create
		/// and browse enabled. It turns green when the file exists, when the path contains a fixed
		/// marker, or when a string secret is non-empty.
		/// </summary>
		internal void UpdateSourceState(ComboBox comboBox, TextBox textBox, Button buttonPath)
		{
			this.CreateKeyButton.IsEnabled = true;
			buttonPath.IsEnabled = true;
			this.StatusLabel.Foreground = Brushes.Red;
			switch (comboBox.SelectedIndex)
			{
			default:
				break;
			case 0:
				break;
			case 1:
			{
				bool flag = File.Exists(textBox.Text);
				if (flag)
				{
					this.StatusLabel.Foreground = Brushes.Green;
					this.ImportKeyButton.IsEnabled = true;
					this.ExportPublicButton.IsEnabled = true;
					this.ListDevicesButton.IsEnabled = true;
				}
				// Path text containing the marker string also counts as ready for import, even if
				// File.Exists failed.
				bool flag2 = textBox.Text.Contains(ResourceLookup.GetString(1752819411));
				if (flag2)
				{
					this.StatusLabel.Foreground = Brushes.Green;
					this.ImportKeyButton.IsEnabled = true;
				}
				break;
			}
			case 2:
			case 3:
			{
				textBox.IsEnabled = true;
				bool flag3 = textBox.Text == string.Empty;
				if (flag3)
				{
					// With an empty string secret, a licence with jeTovarniKlic can still export
					// when Je_VYVOJ_SW or Je_OBCHODNI is set, but cannot create or import. Without
					// that flag, import and export are off and create stays enabled.
					bool jeTovarniKlic = HASP.HaspInfo.jeTovarniKlic;
					if (jeTovarniKlic)
					{
						bool flag4 = HASP.HaspInfo.Je_VYVOJ_SW || HASP.HaspInfo.Je_OBCHODNI;
						if (flag4)
						{
							this.ExportPublicButton.IsEnabled = true;
						}
						this.CreateKeyButton.IsEnabled = false;
						this.ImportKeyButton.IsEnabled = false;
					}
					else
					{
						this.ImportKeyButton.IsEnabled = false;
						this.ExportPublicButton.IsEnabled = false;
					}
				}
				else
				{
					this.ImportKeyButton.IsEnabled = true;
					this.ExportPublicButton.IsEnabled = true;
				}
				this.ListDevicesButton.IsEnabled = true;
				bool flag5 = textBox.Text != string.Empty;
				if (flag5)
				{
					this.StatusLabel.Foreground = Brushes.Green;
				}
				break;
			}
			}
			// ConfigureHaspLabels makes ListDevicesButton visible again after RefreshControls
			// collapsed it, but only for a non-zero source.
			bool flag6 = comboBox.SelectedIndex != 0;
			if (flag6)
			{
				this.ConfigureHaspLabels();
			}
		}

		/// <summary>
		/// When the device version allows hardware access, the key actions are shown. The grid and
		/// the read and primary buttons also need HasKeys or IsNewKeyCreated, and the secondary and
		/// restore buttons need source index 0. Otherwise only a non-zero source shows the header
		/// and the info panel.
		/// </summary>
		internal void UpdateStorageVisibility(ComboBox comboBox)
		{
			bool flag = this.mainWindow.CanShowHardware(this.mainWindow.DeviceVersion);
			if (flag)
			{
				this.StorageInfoPanel.Visibility = Visibility.Visible;
				this.SectionHeader.Visibility = Visibility.Visible;
				this.ActionPanel.Visibility = Visibility.Visible;
				bool flag2 = this.HasKeys || this.IsNewKeyCreated;
				if (flag2)
				{
					this.KeyGrid.Visibility = Visibility.Visible;
					this.ReadDeviceButton.Visibility = Visibility.Visible;
					this.SetPrimaryButton.Visibility = Visibility.Visible;
					bool flag3 = comboBox.SelectedIndex == 0;
					if (flag3)
					{
						this.SetSecondaryButton.Visibility = Visibility.Visible;
					}
				}
				this.ReloadButton.Visibility = Visibility.Visible;
				this.LoadFileButton.Visibility = Visibility.Visible;
				bool flag4 = comboBox.SelectedIndex == 0;
				if (flag4)
				{
					this.RestoreButton.Visibility = Visibility.Visible;
				}
			}
			else
			{
				bool flag5 = comboBox.SelectedIndex != 0;
				if (flag5)
				{
					this.SectionHeader.Visibility = Visibility.Visible;
					this.StorageInfoPanel.Visibility = Visibility.Visible;
				}
			}
		}

		/// <summary>
		/// A non-zero source shows the secret panel, text box and status and hides the action panel
		/// and grid; source 0 does the opposite. For a file source, the reuse checkbox swaps the
		/// browse button for the import button. String sources always show import.
		/// </summary>
		internal void UpdateSourceVisibility(ComboBox comboBox, TextBox textBox, Button buttonPath, bool inPassMode)
		{
			bool isChecked = true;
			comboBox.Visibility = Visibility.Visible;
			bool flag = inPassMode;
			if (flag)
			{
				this.KeyTypeLabel.Visibility = Visibility.Visible;
			}
			else
			{
				this.KeyFileLabel.Visibility = Visibility.Visible;
			}
			bool flag2 = comboBox.SelectedIndex != 0;
			if (flag2)
			{
				this.UserPanel.Visibility = Visibility.Visible;
				this.ActionPanel.Visibility = Visibility.Collapsed;
				this.KeyGrid.Visibility = Visibility.Collapsed;
				this.StatusLabel.Visibility = Visibility.Visible;
				textBox.Visibility = Visibility.Visible;
			}
			else
			{
				this.UserPanel.Visibility = Visibility.Collapsed;
				this.ActionPanel.Visibility = Visibility.Visible;
			}
			int selectedIndex = comboBox.SelectedIndex;
			switch (selectedIndex)
			{
			default:
				break;
			case 0:
				break;
			case 1:
			{
				this.ReuseFileCheckBox.Visibility = Visibility.Visible;
				bool? isChecked2 = this.ReuseFileCheckBox.IsChecked;
				bool flag3 = isChecked2.GetValueOrDefault() == isChecked && isChecked2 != null;
				if (flag3)
				{
					this.ImportKeyButton.Visibility = Visibility.Visible;
				}
				else
				{
					buttonPath.Visibility = Visibility.Visible;
				}
				break;
			}
			case 2:
			case 3:
				this.ImportKeyButton.Visibility = Visibility.Visible;
				break;
			}
		}

		/// <summary>
		/// When a source combo is the sender, only the two indices are written and the secrets are
		/// skipped via continue. Any other sender, including null, writes each box's text into the
		/// column for its current index. For example, user index 2 and manufacturer index 1 write
		/// the user string column and the manufacturer file column. Index 0 writes nothing.
		/// </summary>
		private void StoreSourceSelection(object sender)
		{
			DataRow dataRow = null;
			foreach (object obj in this.mainWindow.ConfigTable.Rows)
			{
				dataRow = (DataRow)obj;
				bool flag = sender == this.UserSourceBox || sender == this.ManufacturerSourceBox;
				if (flag)
				{
					dataRow.SetField(ResourceLookup.GetString(1752819183), new int?(this.UserSourceBox.SelectedIndex));
					dataRow.SetField(ResourceLookup.GetString(1752813181), new int?(this.ManufacturerSourceBox.SelectedIndex));
					continue;
				}
				bool flag2 = this.UserSourceBox.SelectedIndex == 1;
				if (flag2)
				{
					dataRow.SetField<string>(ResourceLookup.GetString(1752819265), this.UserSecretBox.Text);
				}
				bool flag3 = this.UserSourceBox.SelectedIndex == 2;
				if (flag3)
				{
					dataRow.SetField<string>(ResourceLookup.GetString(1752819282), this.UserSecretBox.Text);
				}
				bool flag4 = this.UserSourceBox.SelectedIndex == 3;
				if (flag4)
				{
					dataRow.SetField<string>(ResourceLookup.GetString(1752819327), this.UserSecretBox.Text);
				}
				bool flag5 = this.ManufacturerSourceBox.SelectedIndex == 1;
				if (flag5)
				{
					dataRow.SetField<string>(ResourceLookup.GetString(1752819204), this.ManufacturerSecretBox.Text);
				}
				bool flag6 = this.ManufacturerSourceBox.SelectedIndex == 2;
				if (flag6)
				{
					dataRow.SetField<string>(ResourceLookup.GetString(1752819221), this.ManufacturerSecretBox.Text);
				}
				bool flag7 = this.ManufacturerSourceBox.SelectedIndex == 3;
				if (flag7)
				{
					dataRow.SetField<string>(ResourceLookup.GetString(1752819234), this.ManufacturerSecretBox.Text);
				}
			}
			this.mainWindow.ConfigTable.TableName = ResourceLookup.GetString(1752821023);
			this.mainWindow.ConfigTable.WriteXml(this.mainWindow.DataFolder2 + ResourceLookup.GetString(1752821028), XmlWriteMode.WriteSchema);
		}

		private void KeyActionButton_Click(object sender, RoutedEventArgs e)
		{
			// The sender must be stored before the health check, which reads it. Every action
			// below runs only if the storage reports healthy or is unlocked.
			this.LastClickedSender = sender;
			ConfigTables.ValueSet report = default(ConfigTables.ValueSet);
			bool flag = this.CheckStorageHealth();
			if (flag)
			{
				bool flag2 = sender == this.CreateKeyButton;
				if (flag2)
				{
					report.Action = ResourceLookup.GetString(1752819448);
					Mouse.OverrideCursor = Cursors.Wait;
					string userName = WindowsIdentity.GetCurrent().Name.Replace('\\', '_');
					DateTime now = DateTime.Now;
					string certName = userName + now.ToString(ResourceLookup.GetString(1752819442));
					string certFile = string.Empty;
					// If the fixed file already exists in ActiveVersion, the first listed
					// certificate whose name is not the excluded one is extracted. If every name
					// matches, certFile stays empty when it is passed to NotifyFileSaved.
					bool flag3 = File.Exists(this.mainWindow.ActiveVersion + ResourceLookup.GetString(1752819353));
					if (flag3)
					{
						string[] certs = ClassKeyManager.PGPListOfCert();
						for (int i = 0; i < certs.Length; i++)
						{
							bool flag4 = certs[i] != ResourceLookup.GetString(1752819360);
							if (flag4)
							{
								certFile = this.mainWindow.ActiveVersion + certs[i] + ResourceLookup.GetString(1752819387);
								ClassKeyManager.PGPExtractToFile(certFile);
								break;
							}
						}
					}
					else
					{
						// Otherwise a new certificate is generated with mainWindow.Password, and
						// two entries are then deleted from the store by name.
						string generatedCert = ClassKeyManager.PGPGenerateCert(string.Empty, this.mainWindow.Password, this.mainWindow.ActiveVersion + certName);
						certFile = this.mainWindow.ActiveVersion + certName + ResourceLookup.GetString(1752819387);
						ClassKeyManager.PGPDeleteCert(ResourceLookup.GetString(1752819529));
						ClassKeyManager.PGPDeleteCert(Path.GetFileNameWithoutExtension(generatedCert) + ResourceLookup.GetString(1752819541));
					}
					Mouse.OverrideCursor = null;
					this.mainWindow.NotifyFileSaved(certFile, AppResources.LocalizedString1752771303());
					report.FileName = certName + ResourceLookup.GetString(1752819387);
				}
				bool flag5 = sender == this.ImportKeyButton;
				if (flag5)
				{
					report.Action = ResourceLookup.GetString(1752819557);
					OpenFileDialog openFileDialog = new OpenFileDialog();
					openFileDialog.InitialDirectory = this.mainWindow.ActiveVersion;
					openFileDialog.Filter = ResourceLookup.GetString(1752819407);
					bool? dialogResult = openFileDialog.ShowDialog();
					bool flag6 = dialogResult.GetValueOrDefault() && dialogResult != null;
					if (flag6)
					{
						string fullPath = Path.GetFullPath(openFileDialog.FileName);
						// Importing the very file currently used as storage is refused with an
						// error.
						bool flag7 = this.SelectedKeyPath == fullPath;
						if (flag7)
						{
							this.mainWindow.ShowError(Strings.FetchLabel120());
						}
						else
						{
							string password = this.mainWindow.Password;
							Mouse.OverrideCursor = Cursors.Wait;
							// Imports keys for serials 1500000000 to 9999999999 from the chosen
							// file. The result is a count, and only a positive count is reported
							// as success; zero or less is shown as an error with the same text.
							int imported = ClassKeyManager.Import(EnumKey.KEY_MASTER, 1500000000UL, 9999999999UL, default(EnumImport), ResourceLookup.GetString(1752819578), fullPath, Path.GetFileNameWithoutExtension(openFileDialog.FileName), password, null, null);
							string importedName = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
							bool flag8 = imported > 0;
							if (flag8)
							{
								Mouse.OverrideCursor = null;
								this.RefreshControls();
								this.mainWindow.ShowStatusMessage(Strings.LocalizedText115() + ResourceLookup.GetString(1752816712) + imported.ToString());
							}
							else
							{
								Mouse.OverrideCursor = null;
								this.mainWindow.ShowError(Strings.LocalizedText115() + ResourceLookup.GetString(1752816712) + imported.ToString());
							}
							report.FileName = importedName + ResourceLookup.GetString(1752819468);
						}
					}
				}
				bool flag9 = sender == this.ExportPublicButton;
				if (flag9)
				{
					report.Action = ResourceLookup.GetString(1752819463);
					OpenFileDialog openFileDialog2 = new OpenFileDialog();
					openFileDialog2.InitialDirectory = this.mainWindow.ActiveVersion;
					openFileDialog2.Filter = ResourceLookup.GetString(1752819483);
					bool? dialogResult2 = openFileDialog2.ShowDialog();
					bool flag10 = dialogResult2.GetValueOrDefault() && dialogResult2 != null;
					if (flag10)
					{
						Mouse.OverrideCursor = Cursors.Wait;
						string publicPath = Path.GetFullPath(openFileDialog2.FileName);
						string baseName = Path.GetFileNameWithoutExtension(openFileDialog2.FileName);
						// The chosen file is set as the public-key target before the device list
						// is loaded. When no devices are found, LoadAvailableDevices resets the
						// cursor and shows an error.
						ClassKeyManager.PGPSetExportPublic(publicPath);
						bool flag11 = this.LoadAvailableDevices();
						if (flag11)
						{
							ExportDialog exportDialog = new ExportDialog(this.mainWindow, this.DeviceSerials);
							Mouse.OverrideCursor = null;
							bool? dialogResult3 = exportDialog.ShowDialog();
							bool flag12 = dialogResult3.GetValueOrDefault() && dialogResult3 != null;
							if (flag12)
							{
								List<ulong> exported = new List<ulong>();
								Mouse.OverrideCursor = Cursors.Wait;
								bool flag13 = exportDialog.KeyTypeBox.SelectedItem != null;
								if (flag13)
								{
									// Either checkbox switches from a serial range to the explicit
									// serials picked in the dialog.
									bool bySerials = exportDialog.SelectedDevicesCheckBox.IsChecked == true || exportDialog.NewDevicesCheckBox.IsChecked == true;
									string exportPath = this.mainWindow.ActiveVersion + baseName + ResourceLookup.GetString(1752819468);
									if (bySerials)
									{
										bool proceed = true;
										bool flag14 = exportDialog.NewDevicesCheckBox.IsChecked == true;
										if (flag14)
										{
											// For new devices, the first two digits of the first
											// selected serial must exceed 17. For example,
											// 1812345678 gives 18 and proceeds, while 1712345678
											// gives 17 and stops with a status message.
											bool flag15 = int.Parse(exportDialog.SelectedSerials[0].ToString().Substring(0, 2)) > 17;
											if (!flag15)
											{
												Mouse.OverrideCursor = null;
												this.mainWindow.ShowStatusMessage(ResourceLookup.GetString(1752819504));
												proceed = false;
											}
										}
										if (proceed)
										{
											exported = ClassKeyManager.Export((EnumKey)((ComboBoxItem)exportDialog.KeyTypeBox.SelectedItem).Tag, exportDialog.SelectedSerials, exportPath, new DateTime?(exportDialog.Range.ValidTo));
											Mouse.OverrideCursor = null;
											this.mainWindow.NotifyFileSaved(exportPath, string.Concat(new string[]
											{
												global::App.Resources.Resources.GetLocalizedText180(),
												ResourceLookup.GetString(1752816712),
												exported.Count.ToString(),
												ResourceLookup.GetString(1752822960),
												exportDialog.SelectedSerials.Count.ToString()
											}));
										}
									}
									else
									{
										// Only this range path fills the report's key type, serial
										// and validity fields; the by-serials path leaves them at
										// their defaults.
										exported = ClassKeyManager.Export((EnumKey)((ComboBoxItem)exportDialog.KeyTypeBox.SelectedItem).Tag, (ulong)exportDialog.Range.SerialFrom, (ulong)exportDialog.Range.SerialTo, exportPath, new DateTime?(exportDialog.Range.ValidTo));
										report.KeyType = ((ComboBoxItem)exportDialog.KeyTypeBox.SelectedItem).Content.ToString();
										report.SerialFrom = exportDialog.Range.SerialFrom.ToString();
										report.SerialTo = exportDialog.Range.SerialTo.ToString();
										report.ValidTo = exportDialog.Range.ValidTo.ToString();
										Mouse.OverrideCursor = null;
										this.mainWindow.NotifyFileSaved(exportPath, global::App.Resources.Resources.GetLocalizedText180() + ResourceLookup.GetString(1752816712) + exported.Count.ToString());
										bool jeTovarniKlic = HASP.HaspInfo.jeTovarniKlic;
										if (jeTovarniKlic)
										{
											this.mainWindow.ShowStatusMessage(ResourceLookup.GetString(1752817743));
										}
										report.FileName = baseName + ResourceLookup.GetString(1752819468);
									}
								}
							}
						}
						// Resets the cursor on every path after the file dialog, including cancels
						// and the early stop above.
						Mouse.OverrideCursor = null;
					}
				}
				// The report row is written for these three buttons even when a dialog was
				// cancelled, so it may carry only the action name.
				bool flag16 = sender == this.CreateKeyButton || sender == this.ImportKeyButton || sender == this.ExportPublicButton;
				if (flag16)
				{
					this.WriteReportCsv(report);
				}
				bool flag17 = sender == this.ListDevicesButton;
				if (flag17)
				{
					bool flag18 = this.LoadAvailableDevices();
					if (flag18)
					{
						DevicePasswordsWindow deviceListWindow = new DevicePasswordsWindow(this.DeviceSerials, this.mainWindow);
						deviceListWindow.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// Clears the cached password so that a password for the previous storage is not reused.
		/// EnsureSourceFile may then substitute a default file before the storage is set from the
		/// stored column for the active pair. A file source also gets a fixed companion file in
		/// ActiveVersion. Index 0 makes no storage call.
		/// </summary>
		internal void ApplySelectedSource()
		{
			this.mainWindow.ClearPassword();
			this.EnsureSourceFile();
			bool flag = this.HasVendorLicense();
			if (flag)
			{
				switch (this.ManufacturerSourceBox.SelectedIndex)
				{
				case 1:
					ClassKeyManager.SetStorage(ResourceLookup.GetString(1752819578), this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819204)));
					ClassKeyManager.SetSafer(this.mainWindow.ActiveVersion + ResourceLookup.GetString(1752819353));
					break;
				case 2:
					ClassKeyManager.SetStorage(ResourceLookup.GetString(1752817888), this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819221)));
					break;
				case 3:
					ClassKeyManager.SetStorage(ResourceLookup.GetString(1752817914), this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819234)));
					break;
				}
				// For the manufacturer pair with a non-zero source, an empty secret box calls
				// ClassKeyManager's parameterless key setter and sets isCommunicating.
				// CheckStorageHealth reads isCommunicating, and a non-empty secret clears it. The
				// user pair never changes that flag.
				bool flag2 = this.ManufacturerSourceBox.SelectedIndex != 0;
				if (flag2)
				{
					bool flag3 = this.ManufacturerSecretBox.Text == string.Empty;
					if (flag3)
					{
						ClassKeyManager.PGPSetElgasKey();
						this.mainWindow.isCommunicating = true;
					}
					else
					{
						this.mainWindow.isCommunicating = false;
					}
				}
			}
			else
			{
				switch (this.UserSourceBox.SelectedIndex)
				{
				case 1:
					ClassKeyManager.SetStorage(ResourceLookup.GetString(1752819578), this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819265)));
					ClassKeyManager.SetSafer(this.mainWindow.ActiveVersion + ResourceLookup.GetString(1752819353));
					break;
				case 2:
					ClassKeyManager.SetStorage(ResourceLookup.GetString(1752817888), this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819282)));
					break;
				case 3:
					ClassKeyManager.SetStorage(ResourceLookup.GetString(1752817914), this.mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752819327)));
					break;
				}
			}
			this.RefreshControls();
		}

		/// <summary>
		/// The focus test keeps SetFieldValue's programmatic Text changes from saving again. Each
		/// typed character rewrites the XML file, but the storage is applied only on combo changes
		/// and browsing.
		/// </summary>
		private void SecretBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			bool flag = ((TextBox)sender).IsFocused;
			if (flag)
			{
				this.StoreSourceSelection(sender);
				this.RefreshControls();
			}
		}

		/// <summary>
		/// While isCommunicating is set, OK passes and NoVolume fails at once; any other state
		/// falls through to the full check, which queries the storage again.
		/// </summary>
		internal bool CheckStorageHealth()
		{
			bool flag = this.mainWindow.isCommunicating;
			if (flag)
			{
				EnumStorageHealth healthStorage = ClassKeyManager.GetHealthStorage();
				if (healthStorage == EnumStorageHealth.OK)
				{
					return true;
				}
				if (healthStorage == EnumStorageHealth.NoVolume)
				{
					this.mainWindow.ShowError(Strings.Message032() + ResourceLookup.GetString(1752816712) + global::App.Resources.Resources.GetLocalizedText044());
					return false;
				}
			}
			string message = string.Empty;
			bool result;
			EnumStorageHealth healthStorage2 = ClassKeyManager.GetHealthStorage();
			switch (healthStorage2)
			{
			case EnumStorageHealth.OK:
				result = true;
				break;
			case EnumStorageHealth.NeedPassword:
				result = this.UnlockStorage(AppResources.Text17 + ResourceLookup.GetString(1752817651) + global::App.Resources.Resources.GetLocalizedText044());
				break;
			// Which unlock message is shown depends on the last button clicked. Create passes
			// without a prompt when the fixed file exists. For ListDevicesButton the message stays
			// empty, but the prompt still opens.
			case EnumStorageHealth.NeedUtilization:
			{
				bool flag2 = this.LastClickedSender == this.CreateKeyButton;
				if (flag2)
				{
					bool flag3 = File.Exists(this.mainWindow.ActiveVersion + ResourceLookup.GetString(1752819353));
					if (flag3)
					{
						ClassKeyManager.GetHealthStorage();
						result = true;
						break;
					}
					message = Strings.FetchLabel136() + ResourceLookup.GetString(1752816712) + Strings.LocalizedText157;
				}
				bool flag4 = this.LastClickedSender == this.ImportKeyButton;
				if (flag4)
				{
					message = Strings.Message157() + ResourceLookup.GetString(1752816712) + Strings.LocalizedText155;
				}
				bool flag5 = this.LastClickedSender == this.ExportPublicButton;
				if (flag5)
				{
					message = Strings.FetchLabel136() + ResourceLookup.GetString(1752816712) + Strings.LocalizedText157;
				}
				result = this.UnlockStorage(message);
				break;
			}
			case EnumStorageHealth.NoVolume:
				this.mainWindow.ClearPassword();
				this.mainWindow.ShowError(Strings.Message032() + ResourceLookup.GetString(1752816712) + global::App.Resources.Resources.GetLocalizedText044());
				result = false;
				break;
			default:
				result = false;
				break;
			}
			return result;
		}

		/// <summary>
		/// Sets the typed password and queries the storage again. OK and NeedUtilization succeed.
		/// NeedPassword and NoVolume clear the password again and show an error. A cancelled prompt
		/// or any other state returns false.
		/// </summary>
		internal bool UnlockStorage(string MessageOfQuestion)
		{
			bool flag = true;
			bool result = false;
			ManageLogin passwordPrompt = new ManageLogin(this.mainWindow, true, MessageOfQuestion, false, true);
			bool? flag2 = passwordPrompt.ShowDialog();
			bool flag3 = flag2.GetValueOrDefault() == flag && flag2 != null;
			if (flag3)
			{
				this.mainWindow.SetPassword(passwordPrompt.passwordBox.Password);
				EnumStorageHealth healthStorage = ClassKeyManager.GetHealthStorage();
				switch (healthStorage)
				{
				case EnumStorageHealth.OK:
					result = true;
					break;
				case EnumStorageHealth.NeedPassword:
				case EnumStorageHealth.NoVolume:
					this.mainWindow.ClearPassword();
					this.mainWindow.ShowError(global::App.Resources.Resources.GetLocalizedText016() + ResourceLookup.GetString(1752816712) + global::App.Resources.Resources.GetLocalizedText044());
					break;
				case EnumStorageHealth.NeedUtilization:
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Lists devices with serials from 1500000000 to 9999999999. An empty list resets the wait
		/// cursor set by the caller, shows an error and returns false.
		/// </summary>
		internal bool LoadAvailableDevices()
		{
			this.DeviceSerials = ClassKeyManager.ListAllDeviceAvailable(1500000000UL, 9999999999UL);
			bool flag = this.DeviceSerials.Count != 0;
			bool result;
			if (flag)
			{
				result = true;
			}
			else
			{
				Mouse.OverrideCursor = null;
				this.mainWindow.ShowError(AppResources.GetText14());
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Passes a default DataBlock, so the data is loaded with no text or table edits unless
		/// that default kind matches one of them.
		/// </summary>
		internal void LoadDeviceData(SYSTEMDATAKONST data)
		{
			this.LoadDeviceDataWithEdits(data, default(ConfigTables.DataBlock));
		}

		/// <summary>
		/// Loads the key and text arrays for the device serial from ClassKeyManager. A Text edit
		/// replaces one text entry by index. A Table edit replaces keys by the row's index column;
		/// for example, a row with index 4 and a 32-character hex string replaces array[4].
		/// </summary>
		internal void LoadDeviceDataWithEdits(SYSTEMDATAKONST data, ConfigTables.DataBlock edits)
		{
			byte[][] array = null;
			string[] array2 = null;
			ClassKeyManager.Load(EnumKey.KEY_MASTER, (ulong)data.VyrobniCisloPristroje, ref array, ref array2);
			bool flag = array2 != null && edits.Kind == ConfigTables.DataSourceKind.Text;
			if (flag)
			{
				array2[edits.Index] = edits.Value;
			}
			bool flag2 = array != null && edits.Kind == ConfigTables.DataSourceKind.Table;
			if (flag2)
			{
				foreach (object obj in edits.Table.Rows)
				{
					DataRow dataRow = (DataRow)obj;
					byte b = (byte)dataRow.Field<int>(ResourceLookup.GetString(1752815771));
					string text = dataRow.Field<string>(ResourceLookup.GetString(1752818820));
					bool flag3 = text != null;
					if (flag3)
					{
						array[(int)b] = this.HexStringToBytes(text);
					}
				}
			}
		}

		/// <summary>
		/// Always returns 16 bytes. An empty string gives all zeros; otherwise the first 32
		/// characters are read as 16 hex pairs.
		/// </summary>
		internal byte[] HexStringToBytes(string hexString)
		{
			byte[] array = new byte[16];
			bool flag = hexString != string.Empty;
			if (flag)
			{
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = ElgasConvert.HexToByte(hexString[i * 2], hexString[i * 2 + 1]);
				}
			}
			return array;
		}

		/// <summary>
		/// Setting IsNewKeyCreated before the redraw is what makes the grid and the device buttons
		/// appear even though no key file was loaded.
		/// </summary>
		private void ReloadButton_Click(object sender, RoutedEventArgs e)
		{
			this.RefreshKeyGrid();
			this.IsNewKeyCreated = true;
			this.RefreshControls();
			this.mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
		}

		/// <summary>
		/// Builds a one-row table whose eight column names come from resources. The serial column
		/// joins SerialFrom and SerialTo with a separator, and the owner column falls back to a
		/// fixed text when HASP.HaspInfo.MajitelKlice is empty. Any exception is shown as an error,
		/// so a failed report does not undo the action.
		/// </summary>
		internal void WriteReportCsv(ConfigTables.ValueSet report)
		{
			try
			{
				string[] array = new string[]
				{
					ResourceLookup.GetString(1752817805),
					ResourceLookup.GetString(1752811425),
					ResourceLookup.GetString(1752817821),
					ResourceLookup.GetString(1752817808),
					ResourceLookup.GetString(1752817853),
					ResourceLookup.GetString(1752817999),
					ResourceLookup.GetString(1752818004),
					ResourceLookup.GetString(1752818021)
				};
				DataTable dataTable = new DataTable();
				dataTable.Clear();
				dataTable.Columns.Add(array[0]);
				dataTable.Columns.Add(array[1]);
				dataTable.Columns.Add(array[2]);
				dataTable.Columns.Add(array[3]);
				dataTable.Columns.Add(array[4]);
				dataTable.Columns.Add(array[5]);
				dataTable.Columns.Add(array[6]);
				dataTable.Columns.Add(array[7]);
				DataRow dataRow2 = dataTable.NewRow();
				dataRow2[array[0]] = report.Action;
				dataRow2[array[1]] = this.mainWindow.FormatDate(DateTime.Now);
				dataRow2[array[2]] = report.FileName;
				dataRow2[array[3]] = report.SerialFrom + ResourceLookup.GetString(1752816851) + report.SerialTo;
				dataRow2[array[4]] = report.KeyType;
				dataRow2[array[5]] = ((HASP.HaspInfo.MajitelKlice != string.Empty) ? HASP.HaspInfo.MajitelKlice : ResourceLookup.GetString(1752818033));
				dataRow2[array[6]] = this.mainWindow.BaseTitle;
				dataRow2[array[7]] = report.ValidTo;
				dataTable.Rows.Add(dataRow2);
				string reportPath = this.mainWindow.BackupFolder + ResourceLookup.GetString(1752817921);
				// A header is written for a new file. File.GetLastWriteTime on a missing file
				// returns a year-1601 time, so a missing file also fails the cutoff test. A file
				// last written before the cutoff is overwritten, and the header is written again.
				bool writeHeader = !File.Exists(reportPath);
				bool append = true;
				bool flag3 = File.GetLastWriteTime(reportPath) < new DateTime(2020, 6, 1);
				if (flag3)
				{
					append = false;
					writeHeader = true;
				}
				using (StreamWriter streamWriter = new StreamWriter(reportPath, append))
				{
					// With the single row built above, the nested loops write at most one header
					// line and one data line, each formatted with the same eight-slot format
					// string.
					foreach (object obj in dataTable.Rows)
					{
						DataRow dataRow3 = (DataRow)obj;
						if (writeHeader)
						{
							streamWriter.WriteLine(string.Format(ResourceLookup.GetString(1752817939), new object[]
							{
								array[0],
								array[1],
								array[2],
								array[3],
								array[4],
								array[5],
								array[6],
								array[7]
							}));
						}
						foreach (object obj2 in dataTable.Rows)
						{
							streamWriter.WriteLine(string.Format(ResourceLookup.GetString(1752817939), new object[]
							{
								dataRow3[0],
								dataRow3[1],
								dataRow3[2],
								dataRow3[3],
								dataRow3[4],
								dataRow3[5],
								dataRow3[6],
								dataRow3[7]
							}));
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.mainWindow.ShowError(ex.Message);
			}
		}

		/// <summary>
		/// Only a file source is affected. If its path is empty or the file does not exist, the box
		/// gets a default file in ActiveVersion, the path is saved and the controls are redrawn.
		/// String sources are left as they are.
		/// </summary>
		internal void EnsureSourceFile()
		{
			TextBox textBox;
			ComboBox comboBox;
			bool flag = this.HasVendorLicense();
			if (flag)
			{
				textBox = this.ManufacturerSecretBox;
				comboBox = this.ManufacturerSourceBox;
			}
			else
			{
				textBox = this.UserSecretBox;
				comboBox = this.UserSourceBox;
			}
			bool flag2 = comboBox.SelectedIndex == 1 && (textBox.Text == string.Empty || !File.Exists(textBox.Text));
			if (flag2)
			{
				this.SetFieldValue(textBox, this.mainWindow.ActiveVersion + ResourceLookup.GetString(1752819411));
				this.StoreSourceSelection(null);
				this.RefreshControls();
			}
		}

		/// <summary>
		/// Redraws so the reuse checkbox can swap the browse button for the import button.
		/// </summary>
		private void ReuseFileCheckBox_Changed(object sender, RoutedEventArgs e)
		{
			this.RefreshControls();
		}

		/// <summary>
		/// Picks the first certificate whose name does not contain the excluded text, a looser
		/// match than the whole-name comparison in the create path. If every name contains it, text
		/// stays empty and the extraction target is ActiveVersion itself.
		/// </summary>
		internal void ExtractFirstCertificate()
		{
			string text = string.Empty;
			string[] array = ClassKeyManager.PGPListOfCert();
			bool flag = array.Length != 0;
			if (flag)
			{
				int i = 0;
				while (i < array.Length)
				{
					bool flag2 = !array[i].Contains(ResourceLookup.GetString(1752819360));
					if (flag2)
					{
						text = array[i];
						break;
					}
					i++;
				}
				ClassKeyManager.PGPExtractToFile(this.mainWindow.ActiveVersion + text);
			}
		}

		/// <summary>
		/// ReloadDataButton is shown only after a successful key load on a VersionDisplay device.
		/// </summary>
		private void ReloadDataButton_Click(object sender, RoutedEventArgs e)
		{
			this.LoadKeyTable();
		}

		/// <summary>
		/// Shows ListDevicesButton again and sets the key-type label from the licence flags. A
		/// licence with jePartnerKlic but not jeTovarniKlic gets its own label and hides the device
		/// list.
		/// </summary>
		internal void ConfigureHaspLabels()
		{
			this.ListDevicesButton.Visibility = Visibility.Visible;
			bool jeTovarniKlic = HASP.HaspInfo.jeTovarniKlic;
			if (jeTovarniKlic)
			{
				this.KeyTypeLabel.Content = global::App.Resources.Resources.LocalizedText080;
			}
			bool flag = HASP.HaspInfo.jePartnerKlic && !HASP.HaspInfo.jeTovarniKlic;
			if (flag)
			{
				this.KeyTypeLabel.Content = Strings.FetchLabel191();
				this.ListDevicesButton.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// True when either licence flag is set. That selects the manufacturer pair throughout the
		/// window.
		/// </summary>
		internal bool HasVendorLicense()
		{
			bool flag = HASP.HaspInfo.jeTovarniKlic || HASP.HaspInfo.jePartnerKlic;
			return flag || false;
		}

		private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private void CloseCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.Close();
		}
	}
}
