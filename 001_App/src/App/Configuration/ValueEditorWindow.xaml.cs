/*
 * Lets the user pick one value and how it is addressed, then hands the choice to the map windows
 * through Helper. The constructor reads the object's type into the level flags, fills the tree
 * combo, checks a default scope radio, builds one kind radio per caption line and fills the lists.
 * The constructor, focused radio changes and primary combo changes all lead into RefreshLists.
 * RefreshLists recomputes the flags, rebuilds the primary list unless the primary combo raised the
 * call, lets UpdateVisibility show the fields for the checked radio's scope, then rebuilds the
 * secondary list. OnConfirmClick turns the scope, combos and text fields into Helper and closes
 * the dialog.
 */
namespace App.Configuration {
    
    
    public sealed partial class ValueEditorWindow : System.Windows.Window {
        
        /// <summary>
        /// One radio per caption line, created by BuildKindRadios. It stays null until then, and
        /// while it is null GetSelectedKindIndex returns 0 and GetSelectedScope returns None.
        /// </summary>
        private System.Windows.Controls.RadioButton[] kindRadios;

        private MainWindow mainWindow;

        /// <summary>
        /// Drives the captions, the scope table and both lists. It differs from initialKind only
        /// for TYP 95 objects, where the constructor forces it to Value.
        /// </summary>
        internal ValueEditorWindow.ValueKind selectedKind;

        /// <summary>
        /// The kind the window was opened for. It goes into Helper.Length, and UpdateVisibility
        /// uses it to decide whether VELICINA shows the type combo.
        /// </summary>
        internal ValueEditorWindow.ValueKind initialKind;

        /// <summary>
        /// Recomputed by every RefreshLists call. It is true when the checked radio maps to
        /// KONST_H, or, for archived objects, to ID_MENU or ObjectCounter.
        /// </summary>
        internal bool IsLimitedValue;

        /// <summary>
        /// Recomputed by every RefreshLists call. It is true for radio 4 of DataArchive and
        /// DailyArchive, which map to POSLEDNI_UDALOST.
        /// </summary>
        internal bool IsExtendedRange;

        /// <summary>
        /// Set for TYP 95 objects. It switches the dialog to the archived caption list and to the
        /// archived variants of the primary and secondary filters.
        /// </summary>
        internal bool IsArchived;

        internal bool IsSystemLevel;

        internal bool IsDeviceLevel;

        /// <summary>
        /// When this is null, tree mode is unavailable: LoadOwnerTree is skipped and
        /// ApplyScopeDefault disables the tree radio.
        /// </summary>
        internal Telves.Comms.Core.DataFabric.PARAM.TreeStructure OwnerTree;

        /// <summary>
        /// Holds the radios in the order tree, address, number; OnScopeRadioChecked walks this
        /// array.
        /// </summary>
        private System.Windows.Controls.RadioButton[] scopeRadios = new System.Windows.Controls.RadioButton[3];

        /// <summary>
        /// Filled by OnConfirmClick and read by the caller after the dialog returns true.
        /// </summary>
        public FormatHelper Helper = new FormatHelper();

        /// <summary>
        /// kind is cast without a range check. A value outside 0..6 gets the default caption list
        /// in BuildKindRadios, and GetScopeForIndex then returns None for every radio.
        /// </summary>
        public ValueEditorWindow(MainWindow owner, int kind, Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA objectData) {
            this.initialKind = ((ValueEditorWindow.ValueKind)(kind));
            this.selectedKind = ((ValueEditorWindow.ValueKind)(kind));
            // The named controls exist only after this call, so filling the scope array and every
            // later step must come after it.
            this.InitializeComponent();
            this.mainWindow = owner;
            this.mainWindow.ConfigureDialogWindow(this);
            this.scopeRadios[0] = this.TreeRadio;
            this.scopeRadios[1] = this.AddressRadio;
            this.scopeRadios[2] = this.NumberRadio;
            // Sets at most one of the three level flags; other types leave all three false. With
            // no flag, Value radios 2 to 4 get empty primary lists and radio 1 does too unless
            // archived.
            switch (objectData.Typ) {
                case (Telves.Comms.Core.Enums.TYP)0:
                case (Telves.Comms.Core.Enums.TYP)90:
                case (Telves.Comms.Core.Enums.TYP)151:
                    this.IsDeviceLevel = true;
                    break;
                case (Telves.Comms.Core.Enums.TYP)126:
                    this.IsSystemLevel = true;
                    break;
                case (Telves.Comms.Core.Enums.TYP)95:
                    this.IsArchived = true;
                    // Archived objects always use the Value scope table, while initialKind keeps
                    // the caller's kind for Length and UpdateVisibility.
                    this.selectedKind = ValueEditorWindow.ValueKind.Value;
                    break;
            }
            this.OwnerTree = objectData.OwnerTreeStructure;
            if ((this.OwnerTree != null)) {
                this.LoadOwnerTree();
            }
            // The order matters. The default scope radio must be checked before RefreshLists runs
            // UpdateVisibility, and kindRadios must exist before its first entry is passed below.
            this.ApplyScopeDefault();
            this.BuildKindRadios();
            // Passing a kind radio rather than PrimaryComboBox makes RefreshLists build the
            // primary list as well. The Checked event raised inside BuildKindRadios did nothing,
            // because that radio had no focus.
            this.RefreshLists(this.kindRadios[0]);
        }

        /// <summary>
        /// Checks tree mode when an owner tree exists, otherwise checks address mode. Called at
        /// construction and when a focused kind radio maps to VELICINA.
        /// </summary>
        internal void ApplyScopeDefault() {
            if ((this.OwnerTree != null)) {
                this.TreeRadio.IsChecked = new System.Nullable<bool>(true);
            }
            else {
                // Only IsEnabled changes here. ShowScopeRadios can still make the tree radio
                // visible, but the user cannot check it.
                this.TreeRadio.IsEnabled = false;
                this.AddressRadio.IsChecked = new System.Nullable<bool>(true);
            }
        }

        /// <summary>
        /// Reads the radio captions for selectedKind from a newline-separated resource string, and
        /// archived objects get their own list whatever the kind. Each line becomes one radio whose
        /// Tag is the scope GetScopeForIndex gives its position, so caption order must follow those
        /// index tables.
        /// </summary>
        private void BuildKindRadios() {
            string[] names = null;
            int i = 0;
            int index = 0;
            System.Windows.Controls.RadioButton radio = null;
            if ((this.IsArchived == false)) {
                switch (this.selectedKind) {
                    case ValueEditorWindow.ValueKind.Value:
                        if ((this.IsSystemLevel == false)) {
                            // System-level objects get a different caption list for the Value
                            // kind, while the scope table stays the same.
                            names = System.Convert.ToString(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.Get(-103233358))).Split('\n');
                        }
                        else {
                            names = System.Convert.ToString(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.Get(-103233381))).Split('\n');
                        }
                        break;
                    case ValueEditorWindow.ValueKind.BinaryValue:
                    case ValueEditorWindow.ValueKind.Parameter:
                        // BinaryValue and Parameter share captions; their scope tables are also
                        // equal, mapping 0, 1 and 2 to VELICINA, CAS_ZAZNAMU_ARCHIVU and KONST_H.
                        names = System.Convert.ToString(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.Get(-103233312)).ToString()).Split('\n');
                        break;
                    case ValueEditorWindow.ValueKind.BinaryTime:
                        names = System.Convert.ToString(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.Get(-103233335))).Split('\n');
                        break;
                    case ValueEditorWindow.ValueKind.DataArchive:
                    case ValueEditorWindow.ValueKind.DailyArchive:
                        // DataArchive and DailyArchive share captions, and their scope tables for
                        // indexes 0 to 4 are equal as well.
                        names = System.Convert.ToString(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.Get(-103233314))).Split('\n');
                        break;
                    case ValueEditorWindow.ValueKind.MonthlyArchive:
                    default:
                        // MonthlyArchive and any kind value outside the enum both use this list.
                        names = System.Convert.ToString(Telves.Comms.Core.ResourceString.GetString(ResourceStrings.Get(-103233497))).Split('\n');
                        break;
                }
            }
            else {
                // Here selectedKind is Value, so the Value scope table applies, where radio 5 maps
                // to ID_MENU for archived objects.
                names = Telves.Comms.Core.ResourceString.GetString(ResourceStrings.Get(-103233524)).Split('\n');
            }
            // Text with CRLF line ends leaves a trailing \r after splitting on \n. For example,
            // "A\r\nB" splits to "A\r" and "B", and the first becomes "A". The last character is
            // removed whenever the line contains \r anywhere.
            for (i = 0; (i < names.Length); i = (i + 1)) {
                if (System.Linq.Enumerable.Contains(names[i], '\r')) {
                    names[i] = names[i].Remove((names[i].Length - 1), 1);
                }
            }
            // Split returns at least one string, so kindRadios[0] exists below and in the
            // constructor.
            this.kindRadios = new System.Windows.Controls.RadioButton[names.Length];
            for (index = 0; (index < names.Length); index = (index + 1)) {
                radio = new System.Windows.Controls.RadioButton();
                // Name is a resource prefix followed by the 1-based position, so the first radio
                // ends in 1.
                radio.Name = (ResourceStrings.Get(-103233432) + (index + 1));
                // Acts only when the radio has focus, so checks made in code, like the one at the
                // end of this method, rebuild nothing.
                radio.Checked += new System.Windows.RoutedEventHandler(delegate (object sender, System.Windows.RoutedEventArgs e) {
                    bool isFocused = ((System.Windows.Controls.RadioButton)(sender)).IsFocused;
                    if (isFocused) {
                        // By the time Checked fires, the new radio is already checked, so
                        // GetSelectedScope reports its scope. VELICINA gets the default back (tree
                        // when an owner tree exists). Every other scope is moved to address mode,
                        // so a tree radio left checked cannot hide every field in scopes that hide
                        // it.
                        if ((this.GetSelectedScope() == ValueEditorWindow.ValueScope.VELICINA)) {
                            this.ApplyScopeDefault();
                        }
                        else {
                            this.AddressRadio.IsChecked = new System.Nullable<bool>(true);
                        }
                        // The sender is a kind radio, so the primary list is rebuilt and its
                        // selection returns to the first item.
                        this.RefreshLists(sender);
                    }
                    return;
                });
                radio.Content = names[index];
                radio.GroupName = ResourceStrings.Get(-103233437);
                // The scope is fixed here from selectedKind and the position; GetSelectedScope
                // reads it back from the Tag.
                radio.Tag = this.GetScopeForIndex(index);
                this.RadioPanel.Children.Add(radio);
                this.kindRadios[index] = radio;
            }
            // Checks the first radio; the handler above ignores this because the radio has no
            // focus.
            this.kindRadios[0].IsChecked = new System.Nullable<bool>(true);
        }

        public void OnCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }

        /// <summary>
        /// Closes without setting DialogResult, so a caller using ShowDialog gets false.
        /// </summary>
        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Rebuilds the primary list (unless the primary combo raised the call), then the field
        /// layout, then the secondary list for the checked kind radio. The primary selection is
        /// read again after any rebuild below, so UpdateVisibility and the secondary filter in this
        /// call see the value now shown in the combo. Convert.ToInt32 turns a null
        /// selection into 0.
        /// </summary>
        private void RefreshLists(object sender) {
            int i = 0;
            // This value is kept only when the primary combo raised the call, because its list is
            // not rebuilt then.
            int selectedPrimary = System.Convert.ToInt32(this.PrimaryComboBox.SelectedValue);
            // Both flags are reset on each call, so they reflect only the radio checked now.
            this.IsLimitedValue = false;
            this.IsExtendedRange = false;
            if ((this.IsArchived == false)) {
                // Matches the radio that GetScopeForIndex maps to KONST_H for each kind: 5 for
                // Value, 3 for the archive kinds, and 2 for the binary kinds and Parameter.
                this.IsLimitedValue = ((this.selectedKind == ValueEditorWindow.ValueKind.Value && this.GetSelectedKindIndex() == 5) 
                            || (this.selectedKind == ValueEditorWindow.ValueKind.DataArchive && this.GetSelectedKindIndex() == 3) 
                            || (this.selectedKind == ValueEditorWindow.ValueKind.BinaryValue && this.GetSelectedKindIndex() == 2) 
                            || (this.selectedKind == ValueEditorWindow.ValueKind.DailyArchive && this.GetSelectedKindIndex() == 3) 
                            || (this.selectedKind == ValueEditorWindow.ValueKind.MonthlyArchive && this.GetSelectedKindIndex() == 3) 
                            || (this.selectedKind == ValueEditorWindow.ValueKind.BinaryTime && this.GetSelectedKindIndex() == 2) 
                            || (this.selectedKind == ValueEditorWindow.ValueKind.Parameter && this.GetSelectedKindIndex() == 2));
                this.IsExtendedRange = ((this.selectedKind == ValueEditorWindow.ValueKind.DataArchive && this.GetSelectedKindIndex() == 4) 
                            || (this.selectedKind == ValueEditorWindow.ValueKind.DailyArchive && this.GetSelectedKindIndex() == 4));
            }
            else {
                // Archived objects use the Value table, where radios 5 and 6 map to ID_MENU and
                // ObjectCounter.
                this.IsLimitedValue = (this.GetSelectedKindIndex() == 5 || this.GetSelectedKindIndex() == 6);
            }

            // A change in the primary combo must not rebuild its own list, which would reset the
            // choice the user just made.
            if ((sender != this.PrimaryComboBox)) {
                System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem> primaryItems = new System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem>();
                // Each primary item carries its position in the source array, so selectedPrimary
                // is an array index, not a type code.
                switch (this.selectedKind) {
                    case ValueEditorWindow.ValueKind.Value:
                        // For the Value kind, the list depends on the radio and on the level flag
                        // the constructor set; radios 5 and 6 get no primary items.
                        switch (this.GetSelectedKindIndex()) {
                            case 0:
                                for (i = 0; (i < Telves.Comms.Core.Constants.TxtPoleModbusIdVeliciny.Length); i = (i + 1)) {
                                    // Archived objects see only entries 0 and 6, and entry 6 is
                                    // what the archived branch of the secondary filter for radio 0
                                    // tests.
                                    if (this.IsArchived) {
                                        if (((i == 0)
                                                    || (i == 6))) {
                                            primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdVeliciny[i], null, i));
                                        }
                                    }
                                    else {
                                        primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdVeliciny[i], null, i));
                                    }
                                }
                                break;
                            case 1:
                                // Only archived objects get this list. For others it stays empty,
                                // and selectedPrimary reads 0.
                                if (this.IsArchived) {
                                    for (i = 0; (i < Telves.Comms.Core.Constants.TxtPoleModbusCasVeliciny.Length); i = (i + 1)) {
                                        primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusCasVeliciny[i], null, i));
                                    }
                                }
                                break;
                            case 2:
                                // The three level checks are separate ifs. Because the constructor
                                // sets at most one flag, each entry is added once, and with no
                                // flag the list is empty.
                                for (i = 0; (i < Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny.Length); i = (i + 1)) {
                                    if (this.IsSystemLevel) {
                                        if ((i == 0)) {
                                            primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny[i], null, i));
                                        }
                                    }
                                    if (this.IsArchived) {
                                        if (((i == 0)
                                                    || (i == 21))) {
                                            primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny[i], null, i));
                                        }
                                    }
                                    if (this.IsDeviceLevel) {
                                        primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny[i], null, i));
                                    }
                                }
                                break;
                            case 3:
                                // System-level objects get entries 0, 6, 8 and 9, and archived
                                // objects get those plus 21 and 22. Device-level objects get every
                                // entry below 21.
                                for (i = 0; (i < Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny.Length); i = (i + 1)) {
                                    if (this.IsSystemLevel) {
                                        if (((i == 0)
                                                    || ((i == 6)
                                                    || ((i == 8)
                                                    || (i == 9))))) {
                                            primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], null, i));
                                        }
                                    }
                                    if (this.IsArchived) {
                                        if (((i == 0)
                                                    || ((i == 6)
                                                    || ((i == 8)
                                                    || ((i == 9)
                                                    || ((i == 21)
                                                    || (i == 22))))))) {
                                            primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], null, i));
                                        }
                                    }
                                    if (this.IsDeviceLevel) {
                                        if ((i < 21)) {
                                            primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], null, i));
                                        }
                                    }
                                }
                                break;
                            case 4:
                                // The allowed indexes are written out of order, but items are
                                // added as i rises, so entry 43 still follows 33 in the combo.
                                // Archived objects also get 3, 60, 61, 76 and 79, and device-level
                                // objects get the whole array.
                                for (i = 0; (i < Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem.Length); i = (i + 1)) {
                                    if (this.IsSystemLevel) {
                                        if (((i == 0)
                                                    || (i == 2)
                                                    || (i == 5)
                                                    || (i == 43)
                                                    || (i == 7)
                                                    || (i == 8)
                                                    || (i == 9)
                                                    || (i == 10)
                                                    || (i == 11)
                                                    || (i == 12)
                                                    || (i == 13)
                                                    || (i == 14)
                                                    || (i == 15)
                                                    || (i == 16)
                                                    || (i == 17)
                                                    || (i == 18)
                                                    || (i == 19)
                                                    || (i == 20)
                                                    || (i == 21)
                                                    || (i == 22)
                                                    || (i == 23)
                                                    || (i == 24)
                                                    || (i == 25)
                                                    || (i == 26)
                                                    || (i == 27)
                                                    || (i == 28)
                                                    || (i == 29)
                                                    || (i == 30)
                                                    || (i == 31)
                                                    || (i == 32)
                                                    || (i == 33))) {
                                            primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem[i], null, i));
                                        }
                                    }
                                    if (this.IsArchived) {
                                        if (((i == 0)
                                                    || (i == 2)
                                                    || (i == 5)
                                                    || (i == 43)
                                                    || (i == 7)
                                                    || (i == 8)
                                                    || (i == 9)
                                                    || (i == 10)
                                                    || (i == 11)
                                                    || (i == 12)
                                                    || (i == 13)
                                                    || (i == 14)
                                                    || (i == 15)
                                                    || (i == 16)
                                                    || (i == 17)
                                                    || (i == 18)
                                                    || (i == 19)
                                                    || (i == 20)
                                                    || (i == 21)
                                                    || (i == 22)
                                                    || (i == 23)
                                                    || (i == 24)
                                                    || (i == 25)
                                                    || (i == 26)
                                                    || (i == 27)
                                                    || (i == 28)
                                                    || (i == 29)
                                                    || (i == 30)
                                                    || (i == 31)
                                                    || (i == 32)
                                                    || (i == 33)
                                                    || (i == 3)
                                                    || (i == 60)
                                                    || (i == 61)
                                                    || (i == 76)
                                                    || (i == 79))) {
                                            primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem[i], null, i));
                                        }
                                    }
                                    if (this.IsDeviceLevel) {
                                        primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem[i], null, i));
                                    }
                                }
                                break;
                        }
                        break;
                    // These kinds have no primary list, and the empty combo makes selectedPrimary
                    // read 0.
                    case ValueEditorWindow.ValueKind.DataArchive:
                    case ValueEditorWindow.ValueKind.BinaryValue:
                    case ValueEditorWindow.ValueKind.DailyArchive:
                    case ValueEditorWindow.ValueKind.MonthlyArchive:
                    case ValueEditorWindow.ValueKind.Parameter:
                        break;
                    case ValueEditorWindow.ValueKind.BinaryTime:
                        // BinaryTime radio 1, which maps to SYSTEMOVE_VELICNY_2, offers system
                        // entries 1, 2, 4 and 5; its other radios get an empty list.
                        if ((this.GetSelectedKindIndex() == 1)) {
                            for (i = 0; (i < Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny.Length); i = (i + 1)) {
                                if (((i == 1)
                                            || ((i == 2)
                                            || ((i == 4)
                                            || (i == 5))))) {
                                    primaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], null, i));
                                }
                            }
                        }
                        break;
                }
                this.PrimaryComboBox.DisplayMemberPath = ResourceStrings.Get(-103270953);
                this.PrimaryComboBox.SelectedValuePath = ResourceStrings.Get(-103271109);
                // The handler is detached while the source and selection are replaced, so these
                // assignments do not call RefreshLists again from inside itself.
                this.PrimaryComboBox.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.OnPrimarySelectionChanged);
                this.PrimaryComboBox.ItemsSource = primaryItems;
                this.PrimaryComboBox.SelectedIndex = 0;
                // An empty list yields 0 here, which the filters below treat like a choice of item
                // 0.
                selectedPrimary = System.Convert.ToInt32(this.PrimaryComboBox.SelectedValue);
                this.PrimaryComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnPrimarySelectionChanged);
            }

            this.UpdateVisibility(selectedPrimary);
            System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem> secondaryItems = new System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem>();
            // TxtPoleModbusVeliciny and IdPoleModbusVeliciny are read with the same index, so
            // captions and type codes pair up entry by entry, kept in array order.
            for (i = 0; (i < Telves.Comms.Core.Constants.TxtPoleModbusVeliciny.Length); i = (i + 1)) {
                switch (this.selectedKind) {
                    case ValueEditorWindow.ValueKind.Value:
                        // For Value radio 2, the type needs an instant value or must be 141, and
                        // it must not be 59. Each primary index then admits a fixed set: 0–1 give
                        // 32, 53 and 34; 2 gives 32, 53 and 30; 3 gives only 70; 4–6 give 32 and
                        // 53; 7–9 give 36; 10–19 give 141; 20 gives 48; 21 gives 67; 22 and above
                        // give none.
                        if ((this.GetSelectedKindIndex() == 2)) {
                            if ((((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).MajiOkamzitouHodnotu == true)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)141))
                                        && (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] != (Telves.Comms.Core.Enums.TYP)59)
                                        && (((selectedPrimary == 3)
                                        && (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)70))
                                        || ((selectedPrimary <= 1)
                                        && ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)32)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)53)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)34)))
                                        || ((selectedPrimary >= 4)
                                        && (selectedPrimary <= 6)
                                        && ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)32)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)53)))
                                        || ((selectedPrimary == 2)
                                        && ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)32)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)53)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)30)))
                                        || ((selectedPrimary >= 7)
                                        && (selectedPrimary <= 9)
                                        && (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)36))
                                        || ((selectedPrimary >= 10)
                                        && (selectedPrimary <= 19)
                                        && (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)141))
                                        || ((selectedPrimary == 20)
                                        && (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)48))
                                        || ((selectedPrimary == 21)
                                        && (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)67))))) {
                                // Secondary items carry the type code rather than the array
                                // position, so SecondaryComboBox.SelectedValue is a TYP value cast
                                // to int.
                                secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                            }
                        }
                        else {
                            // For Value radio 0, type 59 is excluded, and the primary index picks
                            // the property that must be true: 0 instant value, 1 or 2 extreme
                            // archive, 3 data archive, 4 daily, 5 monthly. Index 6 admits a fixed
                            // list of codes, and only for archived objects.
                            if ((this.GetSelectedKindIndex() == 0)) {
                                if (((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] != (Telves.Comms.Core.Enums.TYP)59)
                                            && (((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).MajiOkamzitouHodnotu == true)
                                            && (selectedPrimary == 0))
                                            || ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).VelicinaProExtremniArchiv == true)
                                            && ((selectedPrimary == 1)
                                            || (selectedPrimary == 2)))
                                            || ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).VelicinaProDatovyArchiv == true)
                                            && (selectedPrimary == 3))
                                            || ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).VelicinaProDenniArchiv == true)
                                            && (selectedPrimary == 4))
                                            || ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).VelicinaProMesicniArchiv == true)
                                            && (selectedPrimary == 5))
                                            || ((selectedPrimary == 6)
                                            && (this.IsArchived
                                            && ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)32)
                                            || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)45)
                                            || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)33)
                                            || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)46)
                                            || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)69)
                                            || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)67)
                                            || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)83)
                                            || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)255))))))) {
                                    secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                                }
                            }
                            else {
                                // Value radio 1 offers codes 80, 83, 81 and 82 whatever the
                                // primary choice.
                                if ((this.GetSelectedKindIndex() == 1)) {
                                    if (((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)80)
                                                || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)83)
                                                || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)81)
                                                || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)82))))) {
                                        secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                                    }
                                }
                                else {
                                    // Value radios 3 and above list every type with an instant
                                    // value except 59, regardless of the primary choice.
                                    if ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).MajiOkamzitouHodnotu == true)
                                                && (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] != (Telves.Comms.Core.Enums.TYP)59)) {
                                        secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                                    }
                                }
                            }
                        }
                        break;
                    case ValueEditorWindow.ValueKind.DataArchive:
                        // Radio 0 lists the types flagged for the data archive, and every other
                        // radio offers only 80 and 83.
                        if ((this.GetSelectedKindIndex() == 0)) {
                            if ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).VelicinaProDatovyArchiv == true)) {
                                secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                            }
                        }
                        else {
                            if (((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)80)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)83))) {
                                secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                            }
                        }
                        break;
                    case ValueEditorWindow.ValueKind.BinaryValue:
                    case ValueEditorWindow.ValueKind.BinaryTime:
                        // Both binary kinds list the types with a binary instant value, whatever
                        // radio is checked.
                        if ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).MajiBinarniOkamzitouHodnotu == true)) {
                            secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                        }
                        break;
                    case ValueEditorWindow.ValueKind.DailyArchive:
                        // Radio 0 lists the types flagged for the daily archive, and the other
                        // radios offer 80, 83, 81, 86 and 82.
                        if ((this.GetSelectedKindIndex() == 0)) {
                            if ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).VelicinaProDenniArchiv == true)) {
                                secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                            }
                        }
                        else {
                            if (((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)80)
                                        || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)83)
                                        || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)81)
                                        || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)86)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)82)))))) {
                                secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                            }
                        }
                        break;
                    case ValueEditorWindow.ValueKind.MonthlyArchive:
                        // Radio 0 lists the types flagged for the monthly archive, and the other
                        // radios offer 81, 86 and 82.
                        if ((this.GetSelectedKindIndex() == 0)) {
                            if ((Telves.Comms.Core.Constants.DejVlastnostiTypu(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]).VelicinaProMesicniArchiv == true)) {
                                secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                            }
                        }
                        else {
                            if (((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)81)
                                        || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)86)
                                        || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)82)))) {
                                secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                            }
                        }
                        break;
                    case ValueEditorWindow.ValueKind.Parameter:
                        // Parameter offers the fixed codes 32, 33, 77 and 59 for every radio.
                        if ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)32)
                                    || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)32)
                                    || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)33)
                                    || ((Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)77)
                                    || (Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i] == (Telves.Comms.Core.Enums.TYP)59))))) {
                            secondaryItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[i], null, ((int)(Telves.Comms.Core.Constants.IdPoleModbusVeliciny[i]))));
                        }
                        break;
                }
            }

            this.SecondaryComboBox.DisplayMemberPath = ResourceStrings.Get(-103270953);
            this.SecondaryComboBox.SelectedValuePath = ResourceStrings.Get(-103271109);
            // The secondary list is rebuilt on every call, including primary combo changes, so its
            // selection returns to the first item each time.
            this.SecondaryComboBox.ItemsSource = secondaryItems;
            this.SecondaryComboBox.SelectedIndex = 0;
            // Only with a license key does the caption gain the number of listed types, placed
            // between two resource strings.
            if (this.mainWindow.HasLicenseKey()) {
                this.TypeLabel.Content = (CommonCore.Properties.Resources.sTyp + (ResourceStrings.Get(-103267996) 
                                + (this.SecondaryComboBox.Items.Count.ToString() + ResourceStrings.Get(-103266764))));
            }
        }

        /// <summary>
        /// Returns the position of the first checked kind radio. It returns 0 when none is checked
        /// or the radios are not built yet, so early callers see radio 0.
        /// </summary>
        private int GetSelectedKindIndex() {
            if ((this.kindRadios != null)) {
                for (int i = 0; (i < this.kindRadios.Length); i = (i + 1)) {
                    System.Nullable<bool> isChecked = this.kindRadios[i].IsChecked;
                    // IsChecked must be exactly true; a null (indeterminate) state counts as
                    // unchecked.
                    if ((isChecked.GetValueOrDefault() == true) & isChecked.HasValue) {
                        return i;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Reacts only to focused, user-made changes. The Checked handler is detached from all
        /// three scope radios while RefreshLists runs and attached again afterwards, so a Checked
        /// raised meanwhile cannot re-enter here. Since the sender is not the primary combo, the
        /// primary selection returns to the first item.
        /// </summary>
        private void OnScopeRadioChecked(object sender, System.Windows.RoutedEventArgs e) {
            if (((System.Windows.Controls.RadioButton)(sender)).IsFocused) {
                for (int i = 0; (i < this.scopeRadios.Length); i = (i + 1)) {
                    this.scopeRadios[i].Checked -= new System.Windows.RoutedEventHandler(this.OnScopeRadioChecked);
                }

                this.RefreshLists(sender);
                for (int i = 0; (i < this.scopeRadios.Length); i = (i + 1)) {
                    this.scopeRadios[i].Checked += new System.Windows.RoutedEventHandler(this.OnScopeRadioChecked);
                }
            }
        }

        private void OnPrimarySelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            // The sender is the primary combo, so only the layout and the secondary list are
            // rebuilt and the user's primary choice stays.
            this.RefreshLists(sender);
        }

        private void OnComboPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Any key except Escape opens the drop-down; the event is not marked handled, so the
            // combo still processes the key.
            if ((e.Key != System.Windows.Input.Key.Escape)) {
                ((System.Windows.Controls.ComboBox)(sender)).IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// UpdateVisibility starts every layout from this fully collapsed state, so a field shows
        /// only if the current scope turns it on again.
        /// </summary>
        internal void HideAllFields() {
            this.AddressLabel.Visibility = System.Windows.Visibility.Collapsed;
            this.AddressTextBox.Visibility = System.Windows.Visibility.Collapsed;
            this.TypeLabel.Visibility = System.Windows.Visibility.Collapsed;
            this.SecondaryComboBox.Visibility = System.Windows.Visibility.Collapsed;
            this.NumberComboBox.Visibility = System.Windows.Visibility.Collapsed;
            this.NumberLabel.Visibility = System.Windows.Visibility.Collapsed;
            this.ModeButtonPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.NameTextBox.Visibility = System.Windows.Visibility.Collapsed;
            this.NameLabel.Visibility = System.Windows.Visibility.Collapsed;
            this.ModeLabel.Visibility = System.Windows.Visibility.Collapsed;
            this.PrimaryComboBox.Visibility = System.Windows.Visibility.Collapsed;
            this.TreeRadio.Visibility = System.Windows.Visibility.Collapsed;
            this.AddressRadio.Visibility = System.Windows.Visibility.Collapsed;
            this.NumberRadio.Visibility = System.Windows.Visibility.Collapsed;
            // ValueGrid is collapsed as well, so scopes that show nothing leave the whole value
            // area hidden.
            this.ValueGrid.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// The address box serves as the address, number, constant or object field. The caption and
        /// text are replaced on each call, so every refresh resets the typed value to the given
        /// default.
        /// </summary>
        internal void ShowTextField(string caption, string text) {
            this.AddressLabel.Visibility = System.Windows.Visibility.Visible;
            this.AddressLabel.Content = caption;
            this.AddressTextBox.Visibility = System.Windows.Visibility.Visible;
            this.AddressTextBox.Text = text;
        }

        internal void ShowSecondaryCombo() {
            // TypeLabel is the caption that RefreshLists extends with the item count when a
            // license key is present.
            this.SecondaryComboBox.Visibility = System.Windows.Visibility.Visible;
            this.TypeLabel.Visibility = System.Windows.Visibility.Visible;
        }

        internal void ShowNumberCombo() {
            this.NumberLabel.Visibility = System.Windows.Visibility.Visible;
            this.NumberComboBox.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Clears the name each time it is shown; OnConfirmClick copies the box into both Name and
        /// Label.
        /// </summary>
        internal void ShowNameField() {
            this.NameLabel.Visibility = System.Windows.Visibility.Visible;
            this.NameLabel.Content = (CommonCore.Properties.Resources.sNazev + ResourceStrings.Get(-103233472));
            this.NameTextBox.Visibility = System.Windows.Visibility.Visible;
            this.NameTextBox.Text = string.Empty;
        }

        internal void ShowTypeCombo() {
            // OnConfirmClick reads the primary combo's value even when this pair stays hidden.
            this.ModeLabel.Visibility = System.Windows.Visibility.Visible;
            this.PrimaryComboBox.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Shows the fields for the scope of the checked kind radio; primaryIndex matters only for
        /// CAS_VELICINY on archived objects.
        /// </summary>
        internal void UpdateVisibility(int primaryIndex) {
            this.HideAllFields();
            ValueEditorWindow.ValueScope scope = this.GetSelectedScope();
            switch (scope) {
                case ValueEditorWindow.ValueScope.VELICINA:
                    // The type combo joins the scope radios only when the dialog was opened for
                    // Value on a device-level or archived object.
                    if (((this.initialKind == ValueEditorWindow.ValueKind.Value) 
                                && (this.IsDeviceLevel || this.IsArchived))) {
                        this.ShowScopeRadios(true, true);
                    }
                    else {
                        this.ShowScopeRadios(true, false);
                    }

                    break;
                case ValueEditorWindow.ValueScope.BINARNI_VELICINY:
                    this.ShowScopeRadios(true, false);
                    break;
                case ValueEditorWindow.ValueScope.CAS_VELICINY:
                    if ((this.IsArchived == true)) {
                        // For archived objects, primary entry 1 shows only the type combo and
                        // drops the scope radios and their fields.
                        if ((primaryIndex == 1)) {
                            this.HideAllFields();
                            this.ValueGrid.Visibility = System.Windows.Visibility.Visible;
                            this.ShowTypeCombo();
                        }
                        else {
                            this.ShowScopeRadios(true, true);
                        }
                    }
                    else {
                        // Non-archived objects get the address and number radios without the tree
                        // radio or the type combo.
                        this.ShowScopeRadios(false, false);
                    }

                    break;
                case ValueEditorWindow.ValueScope.PARAMETRY_VELICINY:
                    // Parameter quantities show the address and number radios with the type combo,
                    // but never the tree radio.
                    this.ShowScopeRadios(false, true);
                    break;
                case ValueEditorWindow.ValueScope.SYSTEMOVA_VELICINA:
                case ValueEditorWindow.ValueScope.SYSTEMOVY_PARAMETR:
                case ValueEditorWindow.ValueScope.SYSTEMOVE_VELICNY_2:
                    // The system scopes show only the type combo, holding the list RefreshLists
                    // built for the radio.
                    this.ValueGrid.Visibility = System.Windows.Visibility.Visible;
                    this.ShowTypeCombo();
                    break;
                case ValueEditorWindow.ValueScope.KONST_H:
                case ValueEditorWindow.ValueScope.ID_MENU:
                    this.ValueGrid.Visibility = System.Windows.Visibility.Visible;
                    // Constants and ID_MENU share one number field, prefilled from a resource
                    // default.
                    this.ShowTextField(CommonCore.Properties.Resources.sCislo, ResourceStrings.Get(-103270217));
                    break;
                case ValueEditorWindow.ValueScope.ObjectCounter:
                    this.ValueGrid.Visibility = System.Windows.Visibility.Visible;
                    // ObjectCounter shows an object-number field and an empty name field.
                    this.ShowTextField(CommonCore.Properties.Resources.sObjekt, ResourceStrings.Get(-103233444));
                    this.ShowNameField();
                    break;
                // These scopes leave ValueGrid collapsed, so nothing is shown; None has no case
                // and ends the same way.
                case ValueEditorWindow.ValueScope.CAS_ZAZNAMU_ARCHIVU:
                case ValueEditorWindow.ValueScope.POSLEDNI_UDALOST:
                    break;
            }
        }

        /// <summary>
        /// Reads the Tag of the first checked kind radio. It returns None before the radios exist
        /// or when none is checked.
        /// </summary>
        internal ValueEditorWindow.ValueScope GetSelectedScope() {
            if ((this.kindRadios != null)) {
                for (int i = 0; (i < this.kindRadios.Length); i = (i + 1)) {
                    System.Nullable<bool> isChecked = this.kindRadios[i].IsChecked;
                    if ((isChecked.GetValueOrDefault() == true) & isChecked.HasValue) {
                        // The Tag holds a boxed ValueScope set by BuildKindRadios, so this
                        // unboxing cast matches its type.
                        return ((ValueEditorWindow.ValueScope)(this.kindRadios[i].Tag));
                    }
                }
            }

            return ValueEditorWindow.ValueScope.None;
        }

        /// <summary>
        /// Maps a caption position to its scope for selectedKind. An index past the kind's table,
        /// or a kind outside the enum, gives None; for example, DataArchive index 2 gives
        /// CAS_ZAZNAMU_ARCHIVU, which ToDataType turns into ChanMod.
        /// </summary>
        internal ValueEditorWindow.ValueScope GetScopeForIndex(int index) {
            switch (this.selectedKind) {
                case ValueEditorWindow.ValueKind.Value:
                    switch (index) {
                        case 0:
                            return ValueEditorWindow.ValueScope.VELICINA;
                        case 1:
                            return ValueEditorWindow.ValueScope.CAS_VELICINY;
                        case 2:
                            return ValueEditorWindow.ValueScope.PARAMETRY_VELICINY;
                        case 3:
                            return ValueEditorWindow.ValueScope.SYSTEMOVA_VELICINA;
                        case 4:
                            return ValueEditorWindow.ValueScope.SYSTEMOVY_PARAMETR;
                        case 5:
                            // The constructor sets IsArchived before BuildKindRadios calls here,
                            // so the choice between ID_MENU and KONST_H is already settled.
                            if (this.IsArchived) {
                                return ValueEditorWindow.ValueScope.ID_MENU;
                            }

                            return ValueEditorWindow.ValueScope.KONST_H;
                        case 6:
                            // Index 6 exists only if the Value caption list has at least seven
                            // lines.
                            return ValueEditorWindow.ValueScope.ObjectCounter;
                    }
                    break;
                case ValueEditorWindow.ValueKind.DataArchive:
                    switch (index) {
                        case 0:
                            return ValueEditorWindow.ValueScope.VELICINA;
                        case 1:
                            return ValueEditorWindow.ValueScope.CAS_VELICINY;
                        case 2:
                            return ValueEditorWindow.ValueScope.CAS_ZAZNAMU_ARCHIVU;
                        case 3:
                            return ValueEditorWindow.ValueScope.KONST_H;
                        case 4:
                            return ValueEditorWindow.ValueScope.POSLEDNI_UDALOST;
                    }
                    break;
                case ValueEditorWindow.ValueKind.BinaryValue:
                    switch (index) {
                        case 0:
                            return ValueEditorWindow.ValueScope.VELICINA;
                        case 1:
                            return ValueEditorWindow.ValueScope.CAS_ZAZNAMU_ARCHIVU;
                        case 2:
                            return ValueEditorWindow.ValueScope.KONST_H;
                    }
                    break;
                case ValueEditorWindow.ValueKind.DailyArchive:
                    switch (index) {
                        case 0:
                            return ValueEditorWindow.ValueScope.VELICINA;
                        case 1:
                            return ValueEditorWindow.ValueScope.CAS_VELICINY;
                        case 2:
                            return ValueEditorWindow.ValueScope.CAS_ZAZNAMU_ARCHIVU;
                        case 3:
                            return ValueEditorWindow.ValueScope.KONST_H;
                        case 4:
                            return ValueEditorWindow.ValueScope.POSLEDNI_UDALOST;
                    }
                    break;
                case ValueEditorWindow.ValueKind.MonthlyArchive:
                    switch (index) {
                        case 0:
                            return ValueEditorWindow.ValueScope.VELICINA;
                        case 1:
                            return ValueEditorWindow.ValueScope.CAS_VELICINY;
                        case 2:
                            return ValueEditorWindow.ValueScope.CAS_ZAZNAMU_ARCHIVU;
                        case 3:
                            return ValueEditorWindow.ValueScope.KONST_H;
                    }
                    break;
                // BinaryTime is the one kind whose first radio is not VELICINA.
                case ValueEditorWindow.ValueKind.BinaryTime:
                    switch (index) {
                        case 0:
                            return ValueEditorWindow.ValueScope.BINARNI_VELICINY;
                        case 1:
                            return ValueEditorWindow.ValueScope.SYSTEMOVE_VELICNY_2;
                        case 2:
                            return ValueEditorWindow.ValueScope.KONST_H;
                    }
                    break;
                case ValueEditorWindow.ValueKind.Parameter:
                    switch (index) {
                        case 0:
                            return ValueEditorWindow.ValueScope.VELICINA;
                        case 1:
                            return ValueEditorWindow.ValueScope.CAS_ZAZNAMU_ARCHIVU;
                        case 2:
                            return ValueEditorWindow.ValueScope.KONST_H;
                    }
                    break;
            }

            return ValueEditorWindow.ValueScope.None;
        }

        /// <summary>
        /// The address and number radios always show, together with the grid. showTree adds the
        /// tree radio, and showType adds the type combo under address or number mode. The fields
        /// then follow whichever scope radio is checked.
        /// </summary>
        internal void ShowScopeRadios(bool showTree, bool showType) {
            this.ModeButtonPanel.Visibility = System.Windows.Visibility.Visible;
            this.AddressRadio.Visibility = System.Windows.Visibility.Visible;
            this.NumberRadio.Visibility = System.Windows.Visibility.Visible;
            this.ValueGrid.Visibility = System.Windows.Visibility.Visible;
            // When showTree is false, the tree radio stays hidden, and if it is still checked, no
            // field appears below the radios.
            if ((showTree == true)) {
                this.TreeRadio.Visibility = System.Windows.Visibility.Visible;
                System.Nullable<bool> treeChecked = this.TreeRadio.IsChecked;
                if (((treeChecked.GetValueOrDefault() == true) & treeChecked.HasValue)) {
                    // Tree mode shows only the object combo and never the type combo, even when
                    // showType is true.
                    this.ShowNumberCombo();
                }
            }

            System.Nullable<bool> addressChecked = this.AddressRadio.IsChecked;
            if (((addressChecked.GetValueOrDefault() == true) & addressChecked.HasValue)) {
                // Address mode shows a single text field captioned sAdresaViz and prefilled with
                // the default.
                this.ShowTextField(CommonCore.Properties.Resources.sAdresaViz, ResourceStrings.Get(-103270217));
                if ((showType == true)) {
                    this.ShowTypeCombo();
                }
            }

            System.Nullable<bool> numberChecked = this.NumberRadio.IsChecked;
            if (((numberChecked.GetValueOrDefault() == true) & numberChecked.HasValue)) {
                // Number mode shows the secondary type list together with a number field.
                this.ShowSecondaryCombo();
                this.ShowTextField(CommonCore.Properties.Resources.sCislo, ResourceStrings.Get(-103270217));
                if ((showType == true)) {
                    this.ShowTypeCombo();
                }
            }
        }

        private void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Reads the live keyboard state instead of e.Key, so any key pressed while Return is
            // held also confirms. The null event args do not matter, because OnConfirmClick reads
            // neither argument.
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return)) {
                this.OnConfirmClick(this.ConfirmButton, null);
            }
        }
        
        /// <summary>
        /// Tree mode picks an object of the owner tree by number: NumberComboBox lists its
        /// numbered objects, each with the object as Tag.
        /// </summary>
        private void LoadOwnerTree() {
            // Cleared first, so a repeated call cannot duplicate entries.
            this.NumberComboBox.Items.Clear();
            // Lists only OBJEKTCISLODATA entries, in the order ListOfVeliciny yields them, each
            // captioned by its Oznaceni.
            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item in this.OwnerTree.ListOfVeliciny(o => o is Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)) {
                System.Windows.Controls.ComboBoxItem entry = new System.Windows.Controls.ComboBoxItem();
                entry.Content = item.Oznaceni;
                entry.Tag = item;
                this.NumberComboBox.Items.Add(entry);
            }
            // Selects the first object, or nothing for an empty tree; with no selection,
            // OnConfirmClick skips the tree values.
            this.NumberComboBox.SelectedIndex = this.NumberComboBox.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Stores the choice in Helper for the map windows (ModbusRowMapper reads it): the group
        /// from the checked kind radio's scope, the mode from the kind the window was opened for,
        /// the primary value, the type and number from the tree object or the typed fields.
        /// A number field that does not parse leaves the dialog open.
        /// </summary>
        private void OnConfirmClick(object sender, System.Windows.RoutedEventArgs e) {
            // The group comes from the checked radio's scope, and the mode comes from initialKind,
            // not from selectedKind.
            ValueEditorWindow.ValueScope scope = this.GetSelectedScope();
            this.Helper.DataType = ValueEditorWindow.FormatHelper.ToDataType(scope);
            // The low five bits hold the data type and the bits from 5 up hold the kind. For
            // example, type value 6 with DailyArchive (3) gives 6 | 3 << 5 = 102, and a type value
            // above 31 loses its higher bits.
            this.Helper.Length = (int)this.Helper.DataType & 0x1F | (int)this.initialKind << 5;
            // Read even when the primary combo is hidden; an empty combo gives 0.
            this.Helper.ParamIndex = System.Convert.ToInt32(this.PrimaryComboBox.SelectedValue);
            // The secondary value is a type code; in tree mode the object's own type replaces it
            // below.
            this.Helper.SliderChanNum = System.Convert.ToInt32(this.SecondaryComboBox.SelectedValue);
            this.Helper.Name = this.NameTextBox.Text;
            this.Helper.Label = this.NameTextBox.Text;
            // Tree mode only: the tree combo is visible just when the tree radio is checked under
            // a scope that shows it.
            if (this.NumberComboBox.Visibility == System.Windows.Visibility.Visible && this.NumberComboBox.SelectedItem != null) {
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((System.Windows.Controls.ComboBoxItem)this.NumberComboBox.SelectedItem).Tag;
                this.Helper.SliderChanNum = (int)item.Typ;
                this.Helper.ObjectNumber = item.Cislo;
            }
            // Visible for the address, number, constant, ID_MENU and object scopes; its number
            // replaces any tree object number.
            if (this.AddressTextBox.Visibility == System.Windows.Visibility.Visible) {
                uint number;
                // Empty text, negative or fractional numbers and values above uint.MaxValue fail.
                // The box then turns red and the dialog stays open, with the Helper fields set
                // above already changed.
                if (!uint.TryParse(this.AddressTextBox.Text, out number)) {
                    this.AddressTextBox.Background = System.Windows.Media.Brushes.IndianRed;
                    return;
                }
                // In the default unchecked context, values above int.MaxValue wrap, so 3000000000
                // becomes -1294967296, while ConstValue keeps the boxed uint.
                this.Helper.ObjectNumber = (int)number;
                this.Helper.ConstValue = number;
            }
            // Setting DialogResult closes a window shown with ShowDialog, which then returns true
            // to the caller.
            this.DialogResult = true;
        }

        /// <summary>
        /// The value chosen in the editor, in the form ModbusRowMapper.BuildFromBf reads.
        /// </summary>
        public sealed class FormatHelper : IModbusData {

            /// <summary>
            /// Holds the data type in bits 0–4 and the ValueKind from bit 5 up, as packed by
            /// OnConfirmClick.
            /// </summary>
            public int Length { get; set; }

            /// <summary>
            /// The primary combo value, an index into the primary list's source array, or 0 when
            /// that list is empty.
            /// </summary>
            public int ParamIndex { get; set; }

            /// <summary>
            /// A type code: the secondary combo's value, or the tree object's Typ in tree mode.
            /// </summary>
            public int SliderChanNum { get; set; }

            /// <summary>
            /// The tree object's Cislo, or the parsed text field whenever that field is visible.
            /// </summary>
            public int ObjectNumber { get; set; }

            /// <summary>
            /// Copied from the name box even when the box is hidden.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Takes the same name box text as Name.
            /// </summary>
            public string Label { get; set; }

            /// <summary>
            /// The parsed text field as a boxed uint; it keeps its old value when the field is
            /// hidden.
            /// </summary>
            public object ConstValue { get; set; }

            /// <summary>
            /// Set from the checked radio's scope by ToDataType.
            /// </summary>
            public Telves.Comms.Core.Enums.TypDat DataType { get; set; }

            /// <summary>
            /// Returns the scope-derived kind that OnConfirmClick stored.
            /// </summary>
            public Telves.Comms.Core.Enums.TypDat GetModbusType() {
                return this.DataType;
            }

            /// <summary>
            /// The map data kind of a scope, as ModbusRowMapper.ResolveLabel names each kind's
            /// caption list (quantities, their times, parameters, system quantities and
            /// parameters, constants, item indexes).
            /// </summary>
            internal static Telves.Comms.Core.Enums.TypDat ToDataType(ValueEditorWindow.ValueScope scope) {
                // VELICINA, None and any other value fall to Konfigurovatelny.
                switch (scope) {
                    case ValueEditorWindow.ValueScope.CAS_VELICINY:
                    case ValueEditorWindow.ValueScope.CAS_ZAZNAMU_ARCHIVU:
                        return Telves.Comms.Core.Enums.TypDat.ChanMod;
                    case ValueEditorWindow.ValueScope.PARAMETRY_VELICINY:
                        return Telves.Comms.Core.Enums.TypDat.ParamVeliciny;
                    case ValueEditorWindow.ValueScope.SYSTEMOVA_VELICINA:
                    case ValueEditorWindow.ValueScope.SYSTEMOVE_VELICNY_2:
                        return Telves.Comms.Core.Enums.TypDat.SysVelicina;
                    case ValueEditorWindow.ValueScope.SYSTEMOVY_PARAMETR:
                        return Telves.Comms.Core.Enums.TypDat.SysParametr;
                    case ValueEditorWindow.ValueScope.KONST_H:
                        return Telves.Comms.Core.Enums.TypDat.Konstanta;
                    case ValueEditorWindow.ValueScope.ID_MENU:
                        return Telves.Comms.Core.Enums.TypDat.Tag;
                    case ValueEditorWindow.ValueScope.ObjectCounter:
                        return Telves.Comms.Core.Enums.TypDat.VelicinaZGroupNet;
                    case ValueEditorWindow.ValueScope.BINARNI_VELICINY:
                        return Telves.Comms.Core.Enums.TypDat.VelicinaKodu;
                    case ValueEditorWindow.ValueScope.POSLEDNI_UDALOST:
                        return Telves.Comms.Core.Enums.TypDat.Err;
                    default:
                        return Telves.Comms.Core.Enums.TypDat.Konfigurovatelny;
                }
            }
        }

        /// <summary>
        /// What a kind radio addresses: GetScopeForIndex assigns it, UpdateVisibility shows fields
        /// for it and ToDataType turns it into a data kind.
        /// </summary>
        public enum ValueScope {
            
            /// <summary>
            /// Returned when no kind radio is checked or a position has no scope; UpdateVisibility
            /// then shows nothing.
            /// </summary>
            None = -1,
            
            /// <summary>
            /// Position 0 of every kind but BinaryTime; a focused kind radio with this scope
            /// restores the tree-or-address default.
            /// </summary>
            VELICINA = 0,
            
            /// <summary>
            /// For non-archived objects this scope shows address and number only; for archived
            /// objects, primary entry 1 shows only the type combo.
            /// </summary>
            CAS_VELICINY = 1,
            
            PARAMETRY_VELICINY = 2,
            
            SYSTEMOVA_VELICINA = 3,
            
            SYSTEMOVY_PARAMETR = 4,
            
            /// <summary>
            /// Each kind's constant radio; RefreshLists sets IsLimitedValue exactly when this
            /// scope's radio is checked.
            /// </summary>
            KONST_H = 5,
            
            /// <summary>
            /// Takes the place of KONST_H at Value position 5 for archived objects.
            /// </summary>
            ID_MENU = 6,
            
            ObjectCounter = 7,
            
            /// <summary>
            /// Shows no field; ToDataType maps it to ChanMod like CAS_VELICINY.
            /// </summary>
            CAS_ZAZNAMU_ARCHIVU = 8,
            
            /// <summary>
            /// Position 4 of DataArchive and DailyArchive; it shows no field and sets
            /// IsExtendedRange.
            /// </summary>
            POSLEDNI_UDALOST = 9,
            
            BINARNI_VELICINY = 10,
            
            /// <summary>
            /// BinaryTime position 1, whose primary list holds four system entries.
            /// </summary>
            SYSTEMOVE_VELICNY_2 = 11,
        }
        
        /// <summary>
        /// The map section the editor was opened for (the caller's tab index); the members are in
        /// the order the switches over it list them.
        /// </summary>
        public enum ValueKind {
            
            /// <summary>
            /// Forced as selectedKind for TYP 95 objects, whatever kind the caller passed.
            /// </summary>
            Value = 0,
            
            DataArchive = 1,
            
            BinaryValue = 2,
            
            DailyArchive = 3,
            
            MonthlyArchive = 4,
            
            /// <summary>
            /// The only kind whose first radio maps to BINARNI_VELICINY instead of VELICINA.
            /// </summary>
            BinaryTime = 5,
            
            Parameter = 6,
        }
    }
}
