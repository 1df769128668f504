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
    public sealed class DeviceSearchWindow : Window, IComponentConnector, IStyleConnector {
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

        internal StackPanel modePanel;

        internal ToggleButton singleToggle;

        internal ToggleButton rangeToggle;

        internal ToggleButton importToggle;

        internal Border importPanel;

        internal TextBox codeTextBox;

        internal Button lookupButton;

        internal TextBlock lookupStatusLabel;

        internal TextBox lookupResultBox;

        internal Button importButton;

        internal TextBlock importStatusText;

        internal TextBlock countText;

        internal StackPanel singlePanel;

        internal TextBlock hintLabel;

        internal TextBlock startLabel;

        internal TextBox startSerialBox;

        internal TextBlock endLabel;

        internal TextBox endSerialBox;

        internal TextBlock unitLabel;

        internal ComboBox productCombo;

        internal System.Windows.Controls.Label productLabel;

        internal DateTimeInput expiryPicker;

        internal Grid rangePanel;

        internal StackPanel developerPanel;

        internal TextBox bulkCodeBox;

        internal System.Windows.Controls.ListView deviceList;

        internal Button selectAllButton;

        internal Button clearAllButton;

        internal TextBlock summaryText;

        internal Button okButton;

        /// Vysledek dialogu
        public ResultData result = new ResultData();

        /// _contentLoaded hlidac
        private bool contentLoaded;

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

            bool startValid = !this.mainWindow.ParseField(this.startSerialBox, ViewModes.FieldKind.Integer).HasError;
            if (startValid) {
                this.result.startSerial = ((uint)(this.mainWindow.ParseField(this.startSerialBox, ViewModes.FieldKind.Integer).Value));
                this.okButton.IsEnabled = true;
            }

            bool endValid = !this.mainWindow.ParseField(this.endSerialBox, ViewModes.FieldKind.Integer).HasError;
            if (endValid) {
                this.result.endSerial = ((uint)(this.mainWindow.ParseField(this.endSerialBox, ViewModes.FieldKind.Integer).Value));
                this.okButton.IsEnabled = true;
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

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this.contentLoaded) {
                return;
            }

            this.contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(ResourceStrings.jj(-103250342), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateEventDelegate(System.Type typ, string targetMethod) {
            System.Delegate result = System.Delegate.CreateDelegate(typ, this, targetMethod);
            return result;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            int id;
            int requestedId = connectionId;
            id = requestedId;
            switch (id) {
            case 1:
                ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OnCommandNoop);
                return;

            case 2:
                ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OnCloseExecuted);
                return;

            case 3:
                this.modePanel = ((StackPanel)(target));
                return;

            case 4:
                this.singleToggle = ((ToggleButton)(target));
                this.singleToggle.Click += new System.Windows.RoutedEventHandler(this.OnModeToggleClick);
                return;

            case 5:
                this.rangeToggle = ((ToggleButton)(target));
                this.rangeToggle.Click += new System.Windows.RoutedEventHandler(this.OnModeToggleClick);
                return;

            case 6:
                this.importToggle = ((ToggleButton)(target));
                this.importToggle.Click += new System.Windows.RoutedEventHandler(this.OnModeToggleClick);
                return;

            case 7:
                this.importPanel = ((Border)(target));
                return;

            case 8:
                this.codeTextBox = ((TextBox)(target));
                this.codeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(delegate (object sender, System.Windows.Controls.TextChangedEventArgs e) {
                    bool isValidCode = (!this.mainWindow.ParseField(this.codeTextBox, ViewModes.FieldKind.Integer).HasError 
                                && (this.codeTextBox.Text.Length == 10));
                    if (isValidCode) {
                        this.lookupButton.IsEnabled = true;
                    }

                    else {
                        this.lookupButton.IsEnabled = false;
                    }
                });
                return;

            case 9:
                this.lookupButton = ((Button)(target));
                this.lookupButton.Click += new System.Windows.RoutedEventHandler(this.OnLookupClick);
                return;

            case 10:
                this.lookupStatusLabel = ((TextBlock)(target));
                return;

            case 11:
                this.lookupResultBox = ((TextBox)(target));
                return;

            case 12:
                this.importButton = ((Button)(target));
                this.importButton.Click += new System.Windows.RoutedEventHandler(this.OnLookupClick);
                return;

            case 13:
                this.importStatusText = ((TextBlock)(target));
                return;

            case 14:
                this.countText = ((TextBlock)(target));
                return;

            case 15:
                this.singlePanel = ((StackPanel)(target));
                return;

            case 16:
                this.hintLabel = ((TextBlock)(target));
                return;

            case 17:
                this.startLabel = ((TextBlock)(target));
                return;

            case 18:
                this.startSerialBox = ((TextBox)(target));
                this.startSerialBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnSerialTextChanged);
                return;

            case 19:
                this.endLabel = ((TextBlock)(target));
                return;

            case 20:
                this.endSerialBox = ((TextBox)(target));
                this.endSerialBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnSerialTextChanged);
                return;

            case 21:
                this.unitLabel = ((TextBlock)(target));
                return;

            case 22:
                this.productCombo = ((ComboBox)(target));
                this.productCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(delegate (object sender, System.Windows.Input.KeyEventArgs e) {
                    bool openDropDown = (e.Key != System.Windows.Input.Key.Escape);
                    if (openDropDown) {
                        ((ComboBox)(sender)).IsDropDownOpen = true;
                    }
                });
                return;

            case 23:
                this.productLabel = ((System.Windows.Controls.Label)(target));
                return;

            case 24:
                this.expiryPicker = ((DateTimeInput)(target));
                return;

            case 25:
                this.rangePanel = ((Grid)(target));
                return;

            case 26:
                this.developerPanel = ((StackPanel)(target));
                return;

            case 27:
                this.bulkCodeBox = ((TextBox)(target));
                return;

            case 28:
                this.deviceList = ((System.Windows.Controls.ListView)(target));
                return;

            case 29:
                this.contentLoaded = true;
                return;

            case 30:
                this.selectAllButton = ((Button)(target));
                this.selectAllButton.Click += new System.Windows.RoutedEventHandler(this.OnSelectionButtonClick);
                return;

            case 31:
                this.clearAllButton = ((Button)(target));
                this.clearAllButton.Click += new System.Windows.RoutedEventHandler(this.OnSelectionButtonClick);
                return;

            case 32:
                this.summaryText = ((TextBlock)(target));
                return;

            case 33:
                this.okButton = ((Button)(target));
                this.okButton.Click += new System.Windows.RoutedEventHandler(this.OnOkClick);
                return;
            }

            this.contentLoaded = true;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            int id;
            int requestedId = connectionId;
            id = requestedId;
            if (id == 29) {
                ((CheckBox)(target)).Checked += new System.Windows.RoutedEventHandler(this.OnItemCheckChanged);
                ((CheckBox)(target)).Unchecked += new System.Windows.RoutedEventHandler(this.OnItemCheckChanged);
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
