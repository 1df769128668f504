/*
 * Shows a password table split into five ranges of ten codes (801–850), one grid per range, and
 * lets the user edit, clear, reset or generate the passwords and write them back. The constructor
 * builds the range schemas, fills passwordTable from the PasswordsFabric and copies each row into
 * its range table by id. It then leaves visible only the codes in the combo that the current level
 * in ScanSettingsInstance.flags allows. Grid edits and the clear, reset and generate buttons
 * change only the range tables. WritePasswordsAsync either merges those tables back and sends them
 * all with WRITE_PASSWORDS, or sends one code's password taken from the combo and the password
 * box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static AHoHASP.HASP;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Resources {

    /// <summary>
    /// Passwords
    /// </summary>
    public sealed partial class Passwords : Window {

        /// <summary>
        /// Owner window that supplies the shared helpers (column setup, combo filling, status
        /// messages, device operations) and the scan settings that hold the current level.
        /// </summary>
        private MainWindow mainWindow;

        public ConfigTables.ButtonId viewState;

        /// <summary>
        /// Grid i shows codes 801 + 10i to 810 + 10i, and its tab index in rangeTabControl must be
        /// the same i, because GetSelectedRangeIndex indexes this array with it.
        /// </summary>
        private DataGrid[] rangeGrids = new DataGrid[5];

        /// <summary>
        /// Edited copies of passwordTable's rows, one table per range. Grid edits land here, and
        /// passwordTable only catches up when the reload button merges these tables back.
        /// </summary>
        private DataTable[] rangeTables = new DataTable[5];

        private DataTable passwordTable = new DataTable();

        /// <summary>
        /// Both column names come from this lookup so that passwordTable and every range table
        /// share one schema, which ImportRow and Merge need to copy values across.
        /// </summary>
        private static string IdColumn {
            get { return ResourceLookup.GetString(1752815771); }
        }

        private static string PasswordColumn {
            get { return ResourceLookup.GetString(1752757209); }
        }

        public Passwords(MainWindow owner, PasswordsFabric passwords) {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            // The array lets the range loops and GetSelectedRangeIndex reach the five XAML grids
            // by index.
            rangeGrids[0] = firstRangeGrid;
            rangeGrids[1] = secondRangeGrid;
            rangeGrids[2] = thirdRangeGrid;
            rangeGrids[3] = fourthRangeGrid;
            rangeGrids[4] = fifthRangeGrid;
            for (int i = 0; i < rangeTables.Length; i++) {
                rangeTables[i] = new DataTable();
            }
            // The range tables need their columns before DistributeRows, since ImportRow copies
            // values only for columns the target table already has. FillPasswordTable must also
            // run first so there are rows to distribute.
            InitializeRangeTables();
            FillPasswordTable(passwords);
            DistributeRows();
            viewState = ConfigTables.ButtonId.Passwords;
            passwordTextBox.Visibility = Visibility.Hidden;
            saveAndLockButton.Visibility = Visibility.Hidden;

            // flags is treated as the current access level and is compared with the code numbers
            // below. For example, level 823 falls in the 821 range.
            int level = mainWindow.ScanSettingsInstance.flags;
            // Level 999 puts FetchLabel128 in the title instead of the number. It lies outside
            // every range checked below, so all combo codes stay collapsed.
            if (level == 999) {
                titleLabel.Content = Strings.LocalizedText192 + ResourceLookup.GetString(1752817651) + Strings.FetchLabel128();
            } else {
                titleLabel.Content = Strings.LocalizedText192 + ResourceLookup.GetString(1752817651) + level.ToString();
            }

            FillPasswordCombo();
            // Every code is hidden first, and ApplyRange then reveals only those the level allows.
            for (int i = 0; i < codeComboBox.Items.Count; i++) {
                ((ComboBoxItem)codeComboBox.Items[i]).Visibility = Visibility.Collapsed;
            }

            ApplyRange(level, 801, Strings.LocalizedText69());
            ApplyRange(level, 811, Strings.LocalizedText72());
            ApplyRange(level, 821, Strings.LocalizedText74());
            ApplyRange(level, 831, Strings.LocalizedText75());
            ApplyRange(level, 841, Strings.LocalizedText76());

            licensePanel.Visibility = Visibility.Collapsed;
            if (HaspInfo.jeTovarniKlic) {
                licensePanel.Visibility = Visibility.Visible;
            }
        }

        private void ApplyRange(int level, int firstCode, string rangeName) {
            // Only the range that contains the level does anything. For firstCode 811 that range
            // is levels 811 to 820.
            if (level < firstCode || level > firstCode + 9) {
                return;
            }
            titleLabel.Content = titleLabel.Content?.ToString() + rangeName;
            // Combo item i is taken to hold code 801 + i, so items must be added in code order,
            // ten per range.
            int firstIndex = firstCode - 801;
            // A level equal to the range's first code reveals all ten codes of that range. Any
            // other level in the range reveals only the item whose Tag equals the level. For
            // example, level 823 shows just code 823 and selects it.
            if (level == firstCode) {
                for (int i = firstIndex; i < firstIndex + 10; i++) {
                    ShowCode(i);
                }
                codeComboBox.SelectedIndex = firstIndex;
            } else {
                for (int i = 0; i < codeComboBox.Items.Count; i++) {
                    if (Convert.ToUInt16(((ComboBoxItem)codeComboBox.Items[i]).Tag) == level) {
                        ShowCode(i);
                        codeComboBox.SelectedIndex = i;
                    }
                }
            }
            // Under the index rule, items 10, 20, 30 and 40 are the first codes of the other four
            // ranges (811, 821, 831, 841), so first-range levels can also see those.
            if (firstCode == 801) {
                ShowCode(10);
                ShowCode(20);
                ShowCode(30);
                ShowCode(40);
            }
        }

        private void ShowCode(int index) {
            ((ComboBoxItem)codeComboBox.Items[index]).Visibility = Visibility.Visible;
        }

        private void FillPasswordCombo() {
            mainWindow.FillComboBox(codeComboBox, 801, Strings.LocalizedText69());
            mainWindow.FillComboBox(codeComboBox, 811, Strings.LocalizedText72());
            mainWindow.FillComboBox(codeComboBox, 821, Strings.LocalizedText74());
            mainWindow.FillComboBox(codeComboBox, 831, Strings.LocalizedText75());
            mainWindow.FillComboBox(codeComboBox, 841, Strings.LocalizedText76());
            codeComboBox.SelectedIndex = 0;
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// Adds one row per entry of passwords.Password. ID is cast to int because DistributeRows
        /// reads the id column with Field&lt;int&gt;.
        /// </summary>
        public DataTable FillPasswordTable(PasswordsFabric passwords) {
            mainWindow.AddColumn(passwordTable, IdColumn, ResourceLookup.GetString(1752795552));
            mainWindow.AddColumn(passwordTable, PasswordColumn, ResourceLookup.GetString(1752795571));
            for (int i = 0; i < passwords.Password.Count; i++) {
                // Each value is written into the newest row, the one just added.
                passwordTable.Rows.Add(passwordTable.NewRow());
                passwordTable.Rows[passwordTable.Rows.Count - 1][IdColumn] = (int)passwords.Password[i].ID;
                passwordTable.Rows[passwordTable.Rows.Count - 1][PasswordColumn] = passwords.Password[i].Password;
            }
            return passwordTable;
        }

        public void InitializeRangeTables() {
            for (int i = 0; i < rangeTables.Length; i++) {
                mainWindow.AddColumn(rangeTables[i], IdColumn, ResourceLookup.GetString(1752795552));
                mainWindow.AddColumn(rangeTables[i], PasswordColumn, ResourceLookup.GetString(1752795571));
            }
        }

        private void DistributeRows() {
            foreach (DataRow row in passwordTable.Rows) {
                int id = row.Field<int>(IdColumn);
                // The bounds are exclusive, so these cover ids 801–810, 811–820 and so on up to
                // 850. A row outside 801–850 lands in no range table and is lost on the next
                // reload write.
                if (id > 800 && id < 811) {
                    rangeTables[0].ImportRow(row);
                }
                if (id > 810 && id < 821) {
                    rangeTables[1].ImportRow(row);
                }
                if (id > 820 && id < 831) {
                    rangeTables[2].ImportRow(row);
                }
                if (id > 830 && id < 841) {
                    rangeTables[3].ImportRow(row);
                }
                if (id > 840 && id < 851) {
                    rangeTables[4].ImportRow(row);
                }
            }
            for (int i = 0; i < rangeGrids.Length; i++) {
                // Each grid binds to a view over its own range table, so cell edits and
                // Grid_Double_Click change these tables directly.
                rangeGrids[i].ItemsSource = new DataView(rangeTables[i]);
            }
        }

        private int GetSelectedRangeIndex() {
            return mainWindow.GetSelectedTabIndex(rangeTabControl);
        }

        /// <summary>
        /// async void with a catch that takes every exception, so a failed write goes to
        /// HandleCommunicationError instead of escaping the click handler.
        /// </summary>
        private async void WritePasswordsAsync(object sender) {
            try {
                if (sender == reloadButton) {
                    // passwordTable is emptied and refilled from the range tables so that the
                    // write carries every grid edit.
                    passwordTable.Clear();
                    for (int i = 0; i < rangeTables.Length; i++) {
                        passwordTable.Merge(rangeTables[i]);
                    }
                    PasswordsFabric fabric = new PasswordsFabric();
                    foreach (DataRow row in passwordTable.Rows) {
                        // The id gives the slot directly. For example, id 815 goes to
                        // Password[14].
                        int index = (ushort)row.Field<int>(IdColumn) - 801;
                        fabric.Password[index].ID = (ushort)row.Field<int>(IdColumn);
                        fabric.Password[index].Password = row.Field<string>(PasswordColumn);
                    }
                    await mainWindow.ExecuteOperationAsync(COMMAND.WRITE_PASSWORDS, SUB_COMMAND.NONE, new object[] { fabric });
                    mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }

                if (sender == saveButton) {
                    // An empty password only shows a message and sends nothing.
                    if (passwordBox.Password == string.Empty) {
                        mainWindow.ShowStatusMessage(Strings.FetchLabel098());
                    } else {
                        // The code comes from the selected combo item's Tag, which holds the code
                        // number.
                        ushort code = Convert.ToUInt16(((ComboBoxItem)codeComboBox.SelectedItem).Tag);
                        string password = passwordBox.Password;
                        PasswordsFabric fabric = new PasswordsFabric();
                        fabric.Password = new List<Password_ID>();
                        fabric.Password.Add(new Password_ID(password, code));
                        await mainWindow.ExecuteOperationAsync(COMMAND.WRITE_PASSWORDS, SUB_COMMAND.NONE, new object[] { fabric });
                        passwordBox.Password = string.Empty;
                        passwordTextBox.Text = string.Empty;
                        showPasswordCheckBox.IsChecked = false;
                        // After writing code 801 the Passwords tab is removed from the main
                        // window.
                        if (code == 801) {
                            mainWindow.ShowStatusMessage(Strings.LocalizedText68 + AppResources.LoadText11());
                            mainWindow.RemoveTab(mainWindow.GetTabLabel(ConfigTables.ButtonId.Passwords));
                        } else {
                            mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
                        }
                        // If the password just written for the current level differs from the
                        // stored one, the scan settings are reset.
                        if (password != mainWindow.ScanSettingsInstance.code && code == mainWindow.ScanSettingsInstance.flags) {
                            mainWindow.ResetScanSettings();
                        }
                    }
                }

                if (sender == saveAndLockButton) {
                    // The box is cleared before building the entry, so this button always writes
                    // an empty password for the selected code.
                    passwordBox.Password = string.Empty;
                    ushort code = Convert.ToUInt16(((ComboBoxItem)codeComboBox.SelectedItem).Tag);
                    PasswordsFabric fabric = new PasswordsFabric();
                    fabric.Password = new List<Password_ID>();
                    fabric.Password.Add(new Password_ID(passwordBox.Password, code));
                    await mainWindow.ExecuteOperationAsync(COMMAND.WRITE_PASSWORDS, SUB_COMMAND.NONE, new object[] { fabric });
                    passwordBox.Password = string.Empty;
                    passwordTextBox.Text = string.Empty;
                    showPasswordCheckBox.IsChecked = false;
                    if (code == 801) {
                        mainWindow.ShowStatusMessage(Strings.LocalizedText68 + Strings.Message088());
                        mainWindow.RemoveTab(mainWindow.GetTabLabel(ConfigTables.ButtonId.Passwords));
                        mainWindow.ResetScanSettings();
                    } else {
                        mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
                    }
                }

                // This check runs after every sender, including a save that sent nothing because
                // the password was empty.
                if (!PARAM.Je_OEM_Pakistan(mainWindow.DeviceVersion)) {
                    if (HaspInfo.jeMetrologickyKlic && !HaspInfo.jeTovarniKlic
                        && mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752819183)) == 1) {
                        mainWindow.ShowStatusMessage(Strings.LocalizedText83());
                        mainWindow.CheckLicense(true);
                    }
                }
            } catch (Exception ex) {
                mainWindow.HandleCommunicationError(ex, true);
            }
        }

        private void Button_ClickAsync(object sender, RoutedEventArgs e) {
            // Not awaited, because WritePasswordsAsync handles its own errors.
            WritePasswordsAsync(sender);
        }

        private void Button_ClickInfo(object sender, RoutedEventArgs e) {
            if (sender == clearButton) {
                SetAllPasswords(string.Empty);
            }
            if (sender == resetButton) {
                // Reset writes the same looked-up string into every row. Like clear, it changes
                // only the range tables until the reload button writes them.
                SetAllPasswords(ResourceLookup.GetString(1752760078));
            }
            if (sender == generateButton) {
                GenerateSequentialPasswords();
            }
        }

        private void Grid_Double_Click(object sender, MouseButtonEventArgs e) {
            // The selected tab decides which range grid the double-clicked row is read from.
            int index = GetSelectedRangeIndex();
            DataRowView selected = rangeGrids[index].SelectedItem as DataRowView;
            if (selected == null) {
                return;
            }
            ushort id = (ushort)selected.Row.Field<int>(IdColumn);
            PasswordDialog dialog = new PasswordDialog(mainWindow, id);
            if (dialog.ShowDialog() == true) {
                // Only a confirmed dialog changes the row, and the change stays local until the
                // reload button writes it.
                selected.Row.SetField<string>(PasswordColumn, dialog.Result.Password);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e) {
        }

        /// <summary>
        /// The text is copied across on each toggle so the typed value survives switching between
        /// the masked and plain fields.
        /// </summary>
        private void chb_Checked(object sender, RoutedEventArgs e) {
            passwordBox.Visibility = Visibility.Hidden;
            passwordTextBox.Visibility = Visibility.Visible;
            passwordTextBox.Text = passwordBox.Password;
        }

        private void ShowPassword_Unchecked(object sender, RoutedEventArgs e) {
            passwordBox.Visibility = Visibility.Visible;
            passwordTextBox.Visibility = Visibility.Hidden;
            passwordBox.Password = passwordTextBox.Text;
        }

        private void Radio_Checked(object sender, RoutedEventArgs e) {
            // Checked can fire while the XAML is still loading, before these fields are set, so
            // nothing is touched until all three exist.
            if (passwordBox != null && passwordTextBox != null && showPasswordCheckBox != null) {
                // Switching modes always discards any typed password. The password mode offers
                // saveButton, and the no-password mode offers saveAndLockButton.
                passwordBox.Password = string.Empty;
                passwordTextBox.Text = string.Empty;
                if (usePasswordRadio.IsChecked == true) {
                    passwordBox.Visibility = Visibility.Visible;
                    passwordTextBox.Visibility = Visibility.Hidden;
                    showPasswordCheckBox.Visibility = Visibility.Visible;
                    saveAndLockButton.Visibility = Visibility.Collapsed;
                    saveButton.Visibility = Visibility.Visible;
                }
                if (noPasswordRadio.IsChecked == true) {
                    passwordBox.Visibility = Visibility.Collapsed;
                    passwordTextBox.Visibility = Visibility.Collapsed;
                    showPasswordCheckBox.Visibility = Visibility.Collapsed;
                    saveAndLockButton.Visibility = Visibility.Visible;
                    saveButton.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void Combo_KeyDown(object sender, KeyEventArgs e) {
            // Any key except Escape opens the drop-down, so typing goes straight to the list.
            if (e.Key != Key.Escape) {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        internal void SetAllPasswords(string password) {
            for (int i = 0; i < rangeTables.Length; i++) {
                for (int j = 0; j < rangeTables[i].Rows.Count; j++) {
                    // Only rows that are present are changed, and no rows are added.
                    rangeTables[i].Rows[j].SetField<string>(PasswordColumn, password);
                }
            }
        }

        internal void GenerateSequentialPasswords() {
            // The counter advances once per row across all five tables, not from the row's id. The
            // first row gets "801801", and a code matches its row's id only when every range holds
            // all ten ids in order.
            int code = 800;
            for (int i = 0; i < rangeTables.Length; i++) {
                for (int j = 0; j < rangeTables[i].Rows.Count; j++) {
                    code++;
                    rangeTables[i].Rows[j].SetField<string>(PasswordColumn, code.ToString() + code.ToString());
                }
            }
        }
    }
}
