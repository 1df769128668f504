/*
 * Builds a window of buttons for the parameter-set entries and links each entry to one of the
 * window's predefined images, chosen by its Number, Channel, Port and the tree's type checks. The
 * constructor clears every entry's Flags, scans the entries once to set the extended, B and Z
 * system flags, sets which header and view boxes show, and only then calls BuildModuleButtons,
 * which reads those flags. AttachImage marks an entry with Flags = 1, stores the image as its Icon
 * with the entry's array index in the image's Tag, and makes the shared DetailPanel that image's
 * tooltip. Entering a button hides every other icon and fades in its own; leaving restores every
 * flagged icon. OnImageMouseEnter fills the DetailPanel text rows from the entry whose index the
 * hovered image carries.
 */
namespace App.Configuration {

    public sealed partial class ModuleInfoWindow : System.Windows.Window {

        /// <summary>
        /// Tree passed to the MainWindow type checks and the address-conflict message; its
        /// SystemData is also read for the tooltip on entries numbered 65280.
        /// </summary>
        private Telves.Comms.Core.DataFabric.PARAM.TreeStructure treeStructure;
        private MainWindow mainWindow;
        /// <summary>
        /// Entries from the main window's parameter set. Image Tags hold indices into this array,
        /// so OnImageMouseEnter depends on this same array and its order.
        /// </summary>
        private DeviceInfo2[] devices;
        /// <summary>
        /// Named XAML image given to entries numbered 61444 and 61446.
        /// </summary>
        private System.Windows.Controls.Image defaultImage;
        /// <summary>
        /// Set in the constructor when any entry has Number 33792, 33794 or 33795. It switches the
        /// images for 36864 to 36867 and the label for address 170 in GetPositionText.
        /// </summary>
        private bool hasExtendedModules;
        private bool isSystemB;
        /// <summary>
        /// When true, BuildModuleButtons adds no buttons at all and skips several image
        /// assignments, and the header shows the locked status image.
        /// </summary>
        private bool isSystemZ;
        /// <summary>
        /// Counts entries numbered 61440 or 61441 in array order, so only the first two of them get
        /// an image. It is never reset, so the count relies on BuildModuleButtons running once per
        /// window.
        /// </summary>
        private int pairedModuleCount;
        /// <summary>
        /// The four type results are computed once in the constructor. If more than one is true,
        /// each matching AttachImage call runs in source order and the last one decides the entry's
        /// Icon.
        /// </summary>
        private bool isTypeA;
        private bool isTypeB;
        private bool isTypeC;
        private bool isTypeD;

        /// <summary>
        /// InitializeComponent must run first, because the named XAML elements used below are null
        /// until it has loaded the markup.
        /// </summary>
        public ModuleInfoWindow(MainWindow owner, Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree) {
            this.InitializeComponent();
            mainWindow = owner;
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            defaultImage = DefaultImageSlot;
            treeStructure = tree;
            devices = mainWindow.ParameterSet.Entries;
            isTypeA = mainWindow.IsTypeA(treeStructure);
            isTypeB = mainWindow.IsTypeB(treeStructure);
            isTypeC = mainWindow.IsTypeC(treeStructure);
            isTypeD = mainWindow.IsTypeD(treeStructure);
            {
                string missingMessage;
                {
                    // Clearing Flags means only this window's AttachImage calls and explicit Flags
                    // = 1 lines mark entries. OnButtonMouseLeave uses that mark to decide which
                    // icons to show again.
                    int index = 0;
                    while ((index < devices.Length)) {
                        devices[index].Flags = 0;
                        index += 1;
                    }
                    // DetailPanel becomes the tooltip of every attached image. A WPF element that
                    // still has a logical parent cannot be used as tooltip content (it raises
                    // InvalidOperationException), so it is detached from the grid first.
                    this.RootGrid.Children.Remove(this.DetailPanel);
                    // Every view box starts collapsed, and the checks below make visible only the
                    // ones that match the tree's type and system flags.
                    this.ServiceViewbox.Visibility = System.Windows.Visibility.Collapsed;
                    this.HeaderViewbox.Visibility = System.Windows.Visibility.Collapsed;
                    this.DiagnosticViewbox.Visibility = System.Windows.Visibility.Collapsed;
                    this.DetailViewbox.Visibility = System.Windows.Visibility.Collapsed;
                    {
                        // This scan must finish before the header logic and BuildModuleButtons
                        // read the flags. For example, a 36864 entry that comes before a 33792
                        // entry still gets the extended image.
                        int i = 0;
                        while ((i < devices.Length)) {
                            if (((((devices[i].Number == 33792) 
                                        || (devices[i].Number == 33794)) 
                                        || (devices[i].Number == 33795)) 
                                        == true)) {
                                this.hasExtendedModules = true;
                            }
                            if ((devices[i].Number == 65283) == true) {
                                this.isSystemB = true;
                            }
                            if ((devices[i].Number == 65285) == true) {
                                isSystemZ = true;
                            }
                            i += 1;
                        }
                        // Picks the header status image. The N image is used only for type A with
                        // neither a B nor a Z entry. If both B and Z entries exist, the Z block
                        // runs last, so StatusImage ends as PARAM_System_Z and the locked image
                        // shows.
                        if (((isTypeA 
                                    && (!isSystemB 
                                    && (!isSystemZ))) 
                                    == true)) {
                            this.HeaderViewbox.Visibility = System.Windows.Visibility.Visible;
                            this.StatusImage.Visibility = System.Windows.Visibility.Visible;
                            this.StatusImage.Source = mainWindow.LoadBitmap("PARAM_System_N");
                            // The badge is set only in the N case and only for one OEM value from
                            // the tree's constant parameters.
                            if ((tree.ConstParam.oem == Telves.Comms.Core.Enums.OEM_Version.BRARANEX_MOTORS)) {
                                this.OemBadgeImage.Source = mainWindow.LoadBitmap("PARAM_System_I");
                            }
                        }
                        if ((isSystemB == true)) {
                            this.HeaderViewbox.Visibility = System.Windows.Visibility.Visible;
                            this.StatusImage.Visibility = System.Windows.Visibility.Visible;
                            this.StatusImage.Source = mainWindow.LoadBitmap("PARAM_System_B");
                        }
                        if ((isSystemZ == true)) {
                            this.LockedStatusImage.Visibility = System.Windows.Visibility.Visible;
                            this.HeaderViewbox.Visibility = System.Windows.Visibility.Visible;
                            this.StatusImage.Visibility = System.Windows.Visibility.Visible;
                            this.StatusImage.Source = mainWindow.LoadBitmap("PARAM_System_Z");
                        }
                        // Each type flag independently reveals its own view box, so several can
                        // show together.
                        if ((isTypeB == true)) {
                            this.ServiceViewbox.Visibility = System.Windows.Visibility.Visible;
                        }
                        if ((isTypeC == true)) {
                            this.DiagnosticViewbox.Visibility = System.Windows.Visibility.Visible;
                        }
                        if ((isTypeD == true)) {
                            this.ExtraViewbox.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    // Called after the system flags are known, since the image choice and the
                    // button filter depend on them.
                    this.BuildModuleButtons();
                    // An empty string means there is nothing to report. Any other text is sent to
                    // the main window's log.
                    missingMessage = mainWindow.BuildAddressConflictMessage(treeStructure, mainWindow.ParameterSet.Entries);
                    if ((missingMessage != string.Empty)) {
                        mainWindow.ShowLogMessage(missingMessage);
                    }
                }
            }
        }

        public void OnCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }

        private void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Walks the entries in order. For each named entry it creates a styled button, wires the
        /// hover handlers, attaches an image through a chain of independent Number checks, and adds
        /// the button to ItemPanel unless it is filtered out. The checks are separate ifs, not
        /// else-ifs, so one entry can match several blocks. Each later AttachImage call replaces
        /// Icon and Icon.Tag but leaves the earlier image visible. For example, 32780 matches the
        /// ModuleSlot65 block and then the ModuleSlot64 block, so its Icon ends as ModuleSlot64.
        /// </summary>
        private void BuildModuleButtons() {
            {
                int index = 0;
                while ((index < devices.Length)) {
                    // A null Name ends the whole loop through the else break. Entries after the
                    // first unnamed one get no button and no image, and they keep Flags = 0.
                    if ((devices[index].Name != null)) {
                        System.Windows.Controls.Button button = new System.Windows.Controls.Button();
                        button.Content = devices[index].Name;
                        button.Width = 150;
                        button.Height = 40;
                        button.Name = "BUTTON_Ord";
                        button.Margin = new System.Windows.Thickness(2, 2, 2, 2);
                        // FindResource throws if the key is missing. The as cast leaves Style null
                        // if the resource is not a Style.
                        button.Style = (this.FindResource(@"FancyButton") as System.Windows.Style);
                        // Hides every entry's icon, then shows and fades in only the hovered
                        // button's icon. The cast of Tag relies on Tag being set before the button
                        // is added to the panel.
                        button.MouseEnter += new System.Windows.Input.MouseEventHandler((object sender, System.Windows.Input.MouseEventArgs e) => {
                            {
                                int j = 0;
                                while ((j < devices.Length)) {
                                    if ((devices[j].Icon != null)) {
                                        devices[j].Icon.Visibility = System.Windows.Visibility.Hidden;
                                    }
                                    j += 1;
                                }
                                if (((((DeviceInfo2)(((System.Windows.Controls.Button)(sender)).Tag)).Icon != null) 
                                            == true)) {
                                    ((DeviceInfo2)(((System.Windows.Controls.Button)(sender)).Tag)).Icon.Visibility = System.Windows.Visibility.Visible;
                                    mainWindow.AnimateFade(((DeviceInfo2)(((System.Windows.Controls.Button)(sender)).Tag)).Icon, true, true, 0);
                                }
                            }
                        });
                        button.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnButtonMouseLeave);
                        if ((devices[index].Number == 8192)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage33);
                            }
                            // Flags = 1 is set here even when no image is attached. Such entries
                            // keep a null Icon, and the mouse-leave loop skips them.
                            devices[index].Flags = 1;
                        }
                        if ((devices[index].Number == 8193)) {
                            devices[index].Flags = 1;
                        }
                        // Type A and type B can both match. The type B call runs second, so its
                        // image becomes the Icon.
                        if ((devices[index].Number == 0)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage23);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage47);
                            }
                        }
                        if ((devices[index].Number == 3)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage24);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage48);
                            }
                        }
                        if ((devices[index].Number == 1)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage26);
                            }
                        }
                        if ((devices[index].Number == 32768)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage25);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage49);
                            }
                        }
                        if ((devices[index].Number == 32769)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage26);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage50);
                            }
                        }
                        if ((devices[index].Number == 32770)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage28);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage52);
                            }
                        }
                        if (((((devices[index].Number == 32781) 
                                        || (devices[index].Number == 32782)) 
                                        || (devices[index].Number == 32783)) 
                                        == true)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage27);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage51);
                            }
                        }
                        if ((devices[index].Number == 32784)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage29);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage53);
                            }
                        }
                        if ((((devices[index].Number == 2) 
                                    || (devices[index].Number == 32772)) 
                                    == true)) {
                            devices[index].Flags = 1;
                        }
                        // These numbers get ModuleSlot65 whatever the tree type is.
                        if ((((((((((devices[index].Number == 32773) 
                                        || (devices[index].Number == 32774)) 
                                        || (devices[index].Number == 32775)) 
                                        || (devices[index].Number == 32776)) 
                                        || (devices[index].Number == 32777)) 
                                        || (devices[index].Number == 32778)) 
                                        || (devices[index].Number == 32779)) 
                                        || (devices[index].Number == 32780)) 
                                        == true)) {
                            this.AttachImage(devices, index, ModuleSlot65);
                        }
                        // Skipped in a Z system. The same holds for the Channel-based images and
                        // the In checks further down.
                        if ((isSystemZ != true)) {
                            if ((((devices[index].Number == 35840) 
                                        || (devices[index].Number == 61443)) 
                                        == true)) {
                                this.AttachImage(devices, index, ModuleImage13);
                            }
                        }
                        if ((devices[index].Number == 33793)) {
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage46);
                            }
                        }
                        if ((devices[index].Number == 35846)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage16);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage43);
                            }
                        }
                        if ((devices[index].Number == 35841)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage15);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage42);
                            }
                        }
                        if ((devices[index].Number == 35842)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage14);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage41);
                            }
                        }
                        if ((devices[index].Number == 35844)) {
                            this.AttachImage(devices, index, ModuleImage12);
                        }
                        if ((devices[index].Number == 35845)) {
                            devices[index].Flags = 1;
                        }
                        // The same Number gets a different image depending on Channel: 164 or 166.
                        // Any other channel gets no image from these checks.
                        if (((devices[index].Number == 34816) 
                                    && (devices[index].Channel == 164))) {
                            this.AttachImage(devices, index, ModuleImage06);
                        }
                        if (((devices[index].Number == 34816) 
                                    && (devices[index].Channel == 166))) {
                            this.AttachImage(devices, index, ModuleImage07);
                        }
                        if ((isSystemZ != true)) {
                            if (((((devices[index].Number == 34818) 
                                            && (devices[index].Channel == 164)) 
                                            || ((devices[index].Number == 34821) 
                                            && (devices[index].Channel == 164))) 
                                            == true)) {
                                this.AttachImage(devices, index, ModuleImage08);
                            }
                            if (((((devices[index].Number == 34818) 
                                            && (devices[index].Channel == 166)) 
                                            || ((devices[index].Number == 34821) 
                                            && (devices[index].Channel == 166))) 
                                            == true)) {
                                this.AttachImage(devices, index, ModuleImage09);
                            }
                            if ((((devices[index].Number == 34819) 
                                        && (devices[index].Channel == 164)) 
                                        == true)) {
                                this.AttachImage(devices, index, ModuleImage10);
                            }
                            if ((((devices[index].Number == 34819) 
                                        && (devices[index].Channel == 166)) 
                                        == true)) {
                                this.AttachImage(devices, index, ModuleImage11);
                            }
                        }
                        if ((devices[index].Number == 34817)) {
                            devices[index].Flags = 1;
                        }
                        if ((isSystemZ != true)) {
                            if ((Telves.Comms.Core.Enums.In<ushort>(devices[index].Number, 38912) == true)) {
                                this.AttachImage(devices, index, ModuleImage17);
                            }
                            // These are the same three numbers that set hasExtendedModules in the
                            // constructor.
                            if ((Telves.Comms.Core.Enums.In<ushort>(devices[index].Number, 33792, 33794, 33795) == true)) {
                                this.AttachImage(devices, index, ModuleImage18);
                            }
                        }
                        // With extended modules present, 36864 always gets ModuleImage21.
                        // Otherwise the type picks the image, for example type B gives
                        // ModuleImage44.
                        if ((devices[index].Number == 36864)) {
                            if ((hasExtendedModules == true)) {
                                this.AttachImage(devices, index, ModuleImage21);
                            } else {
                                if ((isTypeA == true)) {
                                    this.AttachImage(devices, index, ModuleImage19);
                                }
                                if ((isTypeB == true)) {
                                    this.AttachImage(devices, index, ModuleImage44);
                                }
                            }
                        }
                        if ((devices[index].Number == 36865)) {
                            if ((hasExtendedModules == true)) {
                                this.AttachImage(devices, index, ModuleImage22);
                            } else {
                                if ((isTypeA == true)) {
                                    this.AttachImage(devices, index, ModuleImage20);
                                }
                                if ((isTypeB == true)) {
                                    this.AttachImage(devices, index, ModuleImage45);
                                }
                            }
                        }
                        if ((devices[index].Number == 36866)) {
                            if ((hasExtendedModules == true)) {
                                this.AttachImage(devices, index, ModuleImage22);
                            } else {
                                if ((isTypeA == true)) {
                                    this.AttachImage(devices, index, ModuleImage20);
                                }
                                if ((isTypeB == true)) {
                                    this.AttachImage(devices, index, ModuleImage44);
                                }
                            }
                        }
                        if ((devices[index].Number == 36867)) {
                            if ((hasExtendedModules == true)) {
                                this.AttachImage(devices, index, ModuleImage22);
                            } else {
                                if ((isTypeA == true)) {
                                    this.AttachImage(devices, index, ModuleImage20);
                                }
                                if ((isTypeB == true)) {
                                    this.AttachImage(devices, index, ModuleImage44);
                                }
                            }
                        }
                        if ((devices[index].Number == 33793)) {
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage46);
                            }
                        }
                        if ((devices[index].Number == 37888)) {
                            devices[index].Flags = 1;
                        }
                        // With entries 61441, 61440 and 61440 in that order, the first gets
                        // ModuleImage30 or 54, the second ModuleImage31 or 55, and the third gets
                        // nothing here.
                        if ((((devices[index].Number == 61440) 
                                    || (devices[index].Number == 61441)) 
                                    == true)) {
                            pairedModuleCount += 1;
                            if ((pairedModuleCount == 1)) {
                                // Only the first slot also requires the system not to be Z for
                                // type A.
                                if (((isTypeA && !isSystemZ) 
                                            == true)) {
                                    this.AttachImage(devices, index, ModuleImage30);
                                }
                                if ((isTypeB == true)) {
                                    this.AttachImage(devices, index, ModuleImage54);
                                }
                            }
                            if ((pairedModuleCount == 2)) {
                                if ((isTypeA == true)) {
                                    this.AttachImage(devices, index, ModuleImage31);
                                }
                                if ((isTypeB == true)) {
                                    this.AttachImage(devices, index, ModuleImage55);
                                }
                            }
                        }
                        // 61442 and 61445 are split by port. SERIAL_PORT1 and SERIAL_PORT2 get
                        // different images, and other ports get none.
                        if (((((devices[index].Number == 61442) 
                                        || (devices[index].Number == 61445)) 
                                        && (devices[index].Port == Telves.Comms.Core.Enums.ZARIZENIPORT.SERIAL_PORT1)) 
                                        == true)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage38);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage59);
                            }
                        }
                        if (((((devices[index].Number == 61442) 
                                        || (devices[index].Number == 61445)) 
                                        && (devices[index].Port == (Telves.Comms.Core.Enums.ZARIZENIPORT.SERIAL_PORT2))) 
                                        == true)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage39);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage60);
                            }
                        }
                        if ((devices[index].Number == 61444)) {
                            this.AttachImage(devices, index, defaultImage);
                        }
                        if ((devices[index].Number == 61446)) {
                            this.AttachImage(devices, index, defaultImage);
                        }
                        if ((((devices[index].Number == 61447) 
                                    || (devices[index].Number == 61448)) 
                                    == true)) {
                            this.AttachImage(devices, index, ModuleSlot66);
                        }
                        if ((devices[index].Number == 16384)) {
                            this.AttachImage(devices, index, ModuleSlot67);
                        }
                        // The checks run as type A, C, B, so the last matching type decides the
                        // Icon.
                        if ((devices[index].Number == 65280)) {
                            if ((isTypeA == true)) {
                                this.AttachImage(devices, index, ModuleImage34);
                            }
                            if ((isTypeC == true)) {
                                this.AttachImage(devices, index, ModuleSlot68);
                            }
                            if ((isTypeB == true)) {
                                this.AttachImage(devices, index, ModuleImage56);
                            }
                            // The cast requires treeStructure.SystemData to be an OBJEKTDATA,
                            // otherwise it throws InvalidCastException.
                            if ((AHoHASP.HASP.HaspInfo.jeTovarniKlic == true)) {
                                string typeText = mainWindow.ParameterSet.TypeLabels.ToString(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)treeStructure.SystemData).Typ);
                                button.ToolTip = mainWindow.CreateStyledTextBox(typeText);
                            }
                        }
                        // StatusImage is the header image, shared here by every entry with one of
                        // these numbers. Its Tag keeps the index of the last one attached.
                        if (((((devices[index].Number == 65282) 
                                        || (devices[index].Number == 65283)) 
                                        || (devices[index].Number == 65285)) 
                                        == true)) {
                            this.AttachImage(devices, index, StatusImage);
                            if ((devices[index].Number == 65285)) {
                                button.ToolTip = mainWindow.CreateErrorBanner("PARAM_System_TOOLTIP_PODCELNIK");
                            }
                        }
                        if ((devices[index].Number == 65284)) {
                            this.AttachImage(devices, index, ModuleSlot64);
                        }
                        if ((devices[index].Number == 32780)) {
                            this.AttachImage(devices, index, ModuleSlot64);
                        }
                        if (((((((devices[index].Number == 36869) 
                                        || (devices[index].Number == 36870)) 
                                        || (devices[index].Number == 36871)) 
                                        || (devices[index].Number == 36872)) 
                                        || (devices[index].Number == 36868)) 
                                        == true)) {
                            this.AttachImage(devices, index, ModuleSlot69);
                        }
                        // The only place a button gets its Tag and reaches the panel, so in a Z
                        // system no buttons appear. Entries 61450 and 33795 get no button, though
                        // an image may already have been attached to them above.
                        if (((isSystemZ != true) 
                                    && ((devices[index].Number != 61450) 
                                    && (devices[index].Number != 33795)))) {
                            // Tag is set after all AttachImage calls for this entry, so the hover
                            // handlers read back its final Icon.
                            button.Tag = devices[index];
                            this.ItemPanel.Children.Add(button);
                        }
                    } else {
                        break;
                    }
                    index += 1;
                }
            }
        }

        /// <summary>
        /// A null image leaves the entry untouched. Otherwise the entry is marked, the image is
        /// shown, and its Tag stores the index that OnImageMouseEnter uses. If one image is
        /// attached to several entries, its Tag ends as the last index, and the details shown
        /// belong to that entry.
        /// </summary>
        private void AttachImage(DeviceInfo2[] items, int index, System.Windows.Controls.Image image) {
            if ((image != null)) {
                try {
                    items[index].Flags = 1;
                    items[index].Icon = image;
                    items[index].Icon.Tag = index;
                    image.Visibility = System.Windows.Visibility.Visible;
                    items[index].Icon.ToolTip = this.DetailPanel;
                } catch {
                }
            }
        }

        /// <summary>
        /// A null Tag means no entry was attached to this image. DetailPanel children 1 to 5 must
        /// be TextBlocks, or the casts throw. The Tag is unboxed as an int, matching what
        /// AttachImage stores.
        /// </summary>
        private void OnImageMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            if ((((System.Windows.Controls.Image)(sender)).Tag != null)) {
                ((System.Windows.Controls.TextBlock)(this.DetailPanel.Children[1])).Text = global::CommonCore.Properties.Resources.sModulInfo;
                ((System.Windows.Controls.TextBlock)(this.DetailPanel.Children[2])).Text = (global::CommonCore.Properties.Resources.sNazev + (" : " + devices[((int)(((System.Windows.Controls.Image)(sender)).Tag))].Name));
                ((System.Windows.Controls.TextBlock)(this.DetailPanel.Children[3])).Text = (global::CommonCore.Properties.Resources.sPozice + (" : " + this.GetPositionText(devices[((int)(((System.Windows.Controls.Image)(sender)).Tag))].Channel, devices[((int)(((System.Windows.Controls.Image)(sender)).Tag))].Port)));
                ((System.Windows.Controls.TextBlock)(this.DetailPanel.Children[4])).Text = (global::CommonCore.Properties.Resources.sVyrobniC + (" : " + devices[((int)(((System.Windows.Controls.Image)(sender)).Tag))].Serial.ToString()));
                ((System.Windows.Controls.TextBlock)(this.DetailPanel.Children[5])).Text = (global::CommonCore.Properties.Resources.sStav + (" : " + devices[((int)(((System.Windows.Controls.Image)(sender)).Tag))].Description));
            }
        }

        /// <summary>
        /// Returns the text appended after the position label and sets whether row 3 shows. The row
        /// is made visible first and collapsed again for ports with no position, so a previous
        /// hover's state does not stay. For example, SERIAL_PORT2 with address 12 gives " (",
        /// sAdresa, " : 12)".
        /// </summary>
        private string GetPositionText(byte address, Telves.Comms.Core.Enums.ZARIZENIPORT port) {
            this.DetailPanel.Children[3].Visibility = System.Windows.Visibility.Visible;
            switch (port) {
                case Telves.Comms.Core.Enums.ZARIZENIPORT.SERIAL_PORT1:
                    return ((" (" + global::CommonCore.Properties.Resources.sAdresa) 
                                + (" : " + address + ")"));
                case Telves.Comms.Core.Enums.ZARIZENIPORT.SERIAL_PORT2:
                    return ((" (" + global::CommonCore.Properties.Resources.sAdresa) 
                                + (" : " + address + ")"));
                case Telves.Comms.Core.Enums.ZARIZENIPORT.USB_PORT:
                    this.DetailPanel.Children[3].Visibility = System.Windows.Visibility.Collapsed;
                    return string.Empty;
                case Telves.Comms.Core.Enums.ZARIZENIPORT.ELSTAT_PORT:
                    // Known addresses map to fixed labels, and any other address collapses the
                    // row. Address 170 gives its own label only with extended modules; otherwise
                    // it gets the same label as 162.
                    switch (address) {
                        case 168:
                            return " (Chlazení)";
                        case 164:
                            return " (Výr. číslo)";
                        case 166:
                            return " (Výstupy)";
                        case 174:
                            return " (Datum zapnutí)";
                        case 162:
                            return " (Výkon)";
                        case 170:
                            if ((hasExtendedModules == true)) {
                                return " (Odhad život)";
                            } else {
                                return " (Výkon)";
                            }
                        default:
                            this.DetailPanel.Children[3].Visibility = System.Windows.Visibility.Collapsed;
                            return string.Empty;
                    }
                case Telves.Comms.Core.Enums.ZARIZENIPORT.SOCKET_PORT:
                    this.DetailPanel.Children[3].Visibility = System.Windows.Visibility.Collapsed;
                    return string.Empty;
                default:
                    this.DetailPanel.Children[3].Visibility = System.Windows.Visibility.Collapsed;
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fades out the hovered button's icon, then makes visible again every entry with Flags = 1
        /// and a non-null Icon, undoing the hide done on mouse enter. The hovered entry's own icon
        /// is included when it is flagged.
        /// </summary>
        private void OnButtonMouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            if ((((DeviceInfo2)(((System.Windows.Controls.Button)(sender)).Tag)).Icon != null)) {
                mainWindow.AnimateFade(((DeviceInfo2)(((System.Windows.Controls.Button)(sender)).Tag)).Icon, false, false, 0);
            }
            {
                int index = 0;
                while ((index < devices.Length)) {
                    if (((devices[index].Flags == 1) 
                                && (devices[index].Icon != null))) {
                        devices[index].Icon.Visibility = System.Windows.Visibility.Visible;
                    }
                    index += 1;
                }
            }
        }
    }
}
