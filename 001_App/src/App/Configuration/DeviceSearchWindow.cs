namespace App.Configuration {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// Vyber zarizeni
    public sealed partial class DeviceSearchWindow : Window {
        /// Odkaz na hlavni okno
        private MainWindow mainWindow;

        /// pocet zarizeni
        private int deviceCount;

        /// Vybrana zarizeni
        internal List<ulong> selectedIds;

        /// Prvni S/N
        internal ulong firstSerial;

        /// Posledni S/N
        internal ulong lastSerial;

        /// Vysledek dialogu
        public ResultData result = new ResultData();

        /// Konstruktor
        /// mainWindow: hlavni okno
        /// serials: seznam S/N
        public DeviceSearchWindow(MainWindow mainWindow, System.Collections.Generic.List<ulong> serials) {
            this.InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureDialogWindow(this);
            this.MinHeight = 800d;
            this.MinWidth = 800d;
            this.firstSerial = serials[0];
            this.lastSerial = serials[serials.Count - 1];
            this.startSerialBox.Text = this.firstSerial.ToString();
            this.endSerialBox.Text = this.lastSerial.ToString();
            this.deviceCount = serials.Count;
            this.mainWindow.FillEnumCombo(this.productCombo, serials);
            bool noSelection = this.productCombo.SelectedItem == null;
            if (noSelection) {
                this.okButton.IsEnabled = false;
            }
            this.expiryPicker.DateTextBox.Text = this.mainWindow.FormatDateShort(System.DateTime.MaxValue);
            this.startSerialBox.Focus();
            this.singleToggle.IsChecked = new System.Nullable<bool>(true);
            this.OnModeToggleClick(this.singleToggle, null);
            this.importToggle.Visibility = System.Windows.Visibility.Collapsed;
            bool canImport = AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_OBCHODNI || AHoHASP.HASP.HaspInfo.Je_TESTOVACI;
            if (canImport) {
                this.importToggle.Visibility = System.Windows.Visibility.Visible;
                this.lookupButton.IsEnabled = false;
            }
            this.developerPanel.Visibility = System.Windows.Visibility.Collapsed;
            bool isDeveloper = AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW;
            if (isDeveloper) {
                this.developerPanel.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// .
        /// sender: odesilatel
        /// e: argumenty prikazu
        public void OnCommandNoop(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }

        /// .
        /// sender: odesilatel
        /// e: argumenty prikazu
        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }

        /// .
        /// sender: odesilatel
        /// e: argumenty udalosti
        private void OnOkClick(object sender, System.Windows.RoutedEventArgs e) {
            this.ConfirmSelection();
        }

        /// .
        /// sender: odesilatel
        /// e: argumenty udalosti
        private void OnSerialTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            bool isEmpty = this.startSerialBox.Text.Length == 0;
            if (isEmpty) {
                this.okButton.IsEnabled = false;
            }

            bool startValid = !this.mainWindow.ParseField(this.startSerialBox, ViewModes.FieldKind.UInt32).HasError;
            if (startValid) {
                this.result.startSerial = ((uint)(this.mainWindow.ParseField(this.startSerialBox, ViewModes.FieldKind.UInt32).Value));
                this.okButton.IsEnabled = true;
            }

            bool endValid = !this.mainWindow.ParseField(this.endSerialBox, ViewModes.FieldKind.UInt32).HasError;
            if (endValid) {
                this.result.endSerial = ((uint)(this.mainWindow.ParseField(this.endSerialBox, ViewModes.FieldKind.UInt32).Value));
                this.okButton.IsEnabled = startValid;
            }
            else {
                this.okButton.IsEnabled = false;
            }
        }

        /// OK
        private void ConfirmSelection() {
            int index;
            bool expected;
            bool listMode;
            System.Nullable<bool> isChecked = this.rangeToggle.IsChecked;
            expected = true;
            bool checkedResult;
            if (!(isChecked.GetValueOrDefault() == expected 
                        && isChecked.HasValue)) {
                isChecked = this.importToggle.IsChecked;
                expected = true;
                checkedResult = (isChecked.GetValueOrDefault() == expected 
                            && isChecked.HasValue);
            }

            else {
                checkedResult = true;
            }

            listMode = checkedResult;
            if (listMode) {
                this.selectedIds = new List<ulong>();
                bool useBulkCodes = (AHoHASP.HASP.HaspInfo.jeQualariaKlic 
                            && (this.bulkCodeBox.Text != string.Empty));
                if (useBulkCodes) {
                    this.selectedIds = this.mainWindow.ParseIdList(this.bulkCodeBox.Text);
                }

                else {
                    for (index = 0; (index < this.deviceList.Items.Count); index = (index + 1)) {
                        bool isSelected = ((ListItemModel)(this.deviceList.Items[index])).BoolCheckBox;
                        if (isSelected) {
                            this.selectedIds.Add(System.Convert.ToUInt64(((ListItemModel)(this.deviceList.Items[index])).Name));
                        }
                    }
                }
            }

            this.result.expiry = this.expiryPicker.ParseDateFromText();
            this.DialogResult = new System.Nullable<bool>(true);
            this.Close();
        }

        /// Najiti dostupnych zarizeni
        /// sender: odesilatel
        /// e: argumenty udalosti
        private void OnLookupClick(object sender, System.Windows.RoutedEventArgs e) {
            bool isLookup = (sender == this.lookupButton);
            if (isLookup) {
                this.lookupResultBox.Text = this.mainWindow.LoadFirstValue(this.codeTextBox.Text);
            }

            bool isImport = (sender == this.importButton);
            if (isImport) {
                this.LoadDevices();
            }
        }

        /// Vybrani / zruseni vsech zarizeni
        /// sender: odesilatel
        /// e: argumenty udalosti
        private void OnSelectionButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            int selectIndex;
            int clearIndex;
            bool isSelectAll = (sender == this.selectAllButton);
            if (isSelectAll) {
                for (selectIndex = 0; (selectIndex < this.deviceList.Items.Count); selectIndex = (selectIndex + 1)) {
                    ((ListItemModel)(this.deviceList.Items[selectIndex])).BoolCheckBox = true;
                }

                this.deviceList.Items.Refresh();
            }

            bool isClearAll = (sender == this.clearAllButton);
            if (isClearAll) {
                for (clearIndex = 0; (clearIndex < this.deviceList.Items.Count); clearIndex = (clearIndex + 1)) {
                    ((ListItemModel)(this.deviceList.Items[clearIndex])).BoolCheckBox = false;
                }

                this.deviceList.Items.Refresh();
            }

            this.UpdateSummary();
        }

        /// najde dostupna zarizeni
        internal void LoadDevices() {
            this.selectedIds = new List<ulong>();
            int index;
            bool expected;
            ListItemModel item;
            bool rangeMode;
            System.Nullable<bool> isChecked = this.rangeToggle.IsChecked;
            expected = true;
            rangeMode = (isChecked.GetValueOrDefault() == expected 
                        && isChecked.HasValue);
            if (rangeMode) {
                this.selectedIds = KeyManager.ClassKeyManager.ListAllDeviceAvailable(this.firstSerial, this.lastSerial);
            }

            isChecked = this.importToggle.IsChecked;
            expected = true;
            bool importMode = ((isChecked.GetValueOrDefault() == expected 
                        && isChecked.HasValue) 
                        && (this.lookupResultBox.Text != string.Empty));
            bool found;
            if (importMode) {
                Mouse.OverrideCursor = Cursors.Wait;
                this.selectedIds = this.mainWindow.LoadIdList(this.lookupResultBox.Text);
                this.importStatusText.Inlines.Clear();
                found = (this.selectedIds.Count > 0);
                if (found) {
                    this.importStatusText.Inlines.Add(new Run(ResourceStrings.jj(-103250329)) {
                            Foreground = System.Windows.Media.Brushes.Green});
                }

                else {
                    this.importStatusText.Inlines.Add(new Run(ResourceStrings.jj(-103256328)) {
                            Foreground = System.Windows.Media.Brushes.Black});
                }

                Mouse.OverrideCursor = null;
            }

            this.deviceList.Items.Clear();
            bool hasDevices = ((this.selectedIds != null) 
                        && (this.selectedIds.Count > 0));
            if (hasDevices) {
                for (index = 0; (index < this.selectedIds.Count); index = (index + 1)) {
                    item = new ListItemModel();
                    item.BoolCheckBox = true;
                    item.Name = this.selectedIds[index].ToString();
                    this.deviceList.Items.Add(item);
                }
            }

            this.countText.Text = ((CommonCore.Properties.Resources.sPocetVC + ResourceStrings.jj(-103267667)) 
                        + this.deviceList.Items.Count.ToString());
            this.deviceList.Items.Refresh();
            this.UpdateSummary();
        }

        /// Prepnuti rezimu vyberu
        /// sender: odesilatel
        /// e: argumenty udalosti
        private void OnModeToggleClick(object sender, System.Windows.RoutedEventArgs e) {
            this.singleToggle.IsChecked = new System.Nullable<bool>(false);
            this.rangeToggle.IsChecked = new System.Nullable<bool>(false);
            this.importToggle.IsChecked = new System.Nullable<bool>(false);
            ((ToggleButton)(sender)).IsChecked = new System.Nullable<bool>(true);
            this.singlePanel.Visibility = System.Windows.Visibility.Collapsed;
            this.rangePanel.Visibility = System.Windows.Visibility.Collapsed;
            this.importPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.summaryText.Visibility = System.Windows.Visibility.Collapsed;
            this.productCombo.SelectedIndex = (this.productCombo.Items.Count - 1);
            bool singleMode;
            System.Nullable<bool> isChecked = this.singleToggle.IsChecked;
            bool expected = true;
            singleMode = (isChecked.GetValueOrDefault() == expected 
                        && isChecked.HasValue);
            if (singleMode) {
                this.singlePanel.Visibility = System.Windows.Visibility.Visible;
                this.countText.Text = ((CommonCore.Properties.Resources.sPocetVC + ResourceStrings.jj(-103267667)) 
                            + this.deviceCount.ToString());
            }

            isChecked = this.rangeToggle.IsChecked;
            expected = true;
            bool rangeMode = (isChecked.GetValueOrDefault() == expected 
                        && isChecked.HasValue);
            if (rangeMode) {
                this.LoadDevices();
                this.rangePanel.Visibility = System.Windows.Visibility.Visible;
                this.countText.Text = ((CommonCore.Properties.Resources.sPocetVC + ResourceStrings.jj(-103267667)) 
                            + this.deviceCount.ToString());
            }

            isChecked = this.importToggle.IsChecked;
            expected = true;
            bool importMode = (isChecked.GetValueOrDefault() == expected 
                        && isChecked.HasValue);
            if (importMode) {
                this.LoadDevices();
                this.rangePanel.Visibility = System.Windows.Visibility.Visible;
                this.importPanel.Visibility = System.Windows.Visibility.Visible;
                this.productCombo.SelectedIndex = 1;
            }
        }

        /// Sumarizace vybranych zarizeni
        /// sender: odesilatel
        /// e: argumenty udalosti
        private void OnItemCheckChanged(object sender, System.Windows.RoutedEventArgs e) {
            this.UpdateSummary();
        }

        /// Sumarizace vybranych zarizeni
        internal void UpdateSummary() {
            this.summaryText.Visibility = System.Windows.Visibility.Visible;
            int selected = 0;
            for (int index = 0; (index < this.deviceList.Items.Count); index = (index + 1)) {
                bool isSelected = ((ListItemModel)(this.deviceList.Items[index])).BoolCheckBox;
                if (isSelected) {
                    selected = (selected + 1);
                }
            }

            this.summaryText.Text = ((((CommonCore.Properties.Resources.sCelkemVC + ResourceStrings.jj(-103267667)) + selected.ToString()) 
                        + ResourceStrings.jj(-103270151))) 
                        + ((((CommonCore.Properties.Resources.sOdhadovanyCas + ResourceStrings.jj(-103250368)) 
                        + ((selected * 0.12) / 60).ToString()) 
                        + ResourceStrings.jj(-103268089)) 
                        + CommonCore.Properties.Resources.sMinuty.ToLower());
        }

        /// Kod lze vyhledat, je-li to cele cislo o 10 znacich
        private void OnCodeTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            bool isValidCode = (!this.mainWindow.ParseField(this.codeTextBox, ViewModes.FieldKind.Integer).HasError 
                        && (this.codeTextBox.Text.Length == 10));
            if (isValidCode) {
                this.lookupButton.IsEnabled = true;
            }

            else {
                this.lookupButton.IsEnabled = false;
            }
        }

        /// Rozbaleni seznamu klavesou (krome Escape)
        private void OnProductComboPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            bool openDropDown = (e.Key != System.Windows.Input.Key.Escape);
            if (openDropDown) {
                ((ComboBox)(sender)).IsDropDownOpen = true;
            }
        }

        /// Vysledek dialogu
        public sealed class ResultData {
            /// Od S/N
            public uint startSerial;

            /// Do S/N
            public uint endSerial;

            public string comment;

            /// Maximalni datum platnosti licencniho klice
            public System.DateTime expiry;
        }
    }
}
