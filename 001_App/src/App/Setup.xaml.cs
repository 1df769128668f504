/*
 * Builds the window's control tree in code. A header holds a device-type combo box, seven
 * identical tabs each stack an address row with two profile radios, a fourteen-column grid and
 * four action buttons, and a footer holds seven buttons. The factory helpers attach one shared
 * handler per control kind, so anything tab-specific must come from the sender.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public sealed partial class ModbusMapWindow : Window
    {
        /// <summary>
        /// Header and footer join the DockPanel before the tab control because a DockPanel's last
        /// child fills the remaining space by default.
        /// </summary>
        private void InitializeComponent()
        {
            CommandBindings.Add(new CommandBinding(ApplicationCommands.NotACommand, OnNoOpExecuted));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, OnCloseExecuted));

            // Header: device type selection
            HeaderLabel = new Label();
            DeviceTypeBox = new ComboBox();
            DeviceTypeBox.SelectionChanged += OnDeviceTypeChanged;
            DeviceTypeBox.PreviewKeyDown += OnDropDownKeyDown;
            HeaderPanel = CreatePanel(HeaderLabel, DeviceTypeBox);

            MainTabControl = new TabControl();
            MainTabControl.SelectionChanged += OnGridSelectionChanged;

            // Tab 1
            Tab1NameLabel = new Label();
            Mod0Input = CreateInput();
            Tab1ValueLabel = new Label();
            Mod0FirstRadio = CreateProfileRadio();
            Mod0SecondRadio = CreateProfileRadio();
            Mod0Panel = CreatePanel(Tab1NameLabel, Mod0Input, Tab1ValueLabel, Mod0FirstRadio, Mod0SecondRadio);
            Tab1Column1 = new DataGridTextColumn();
            Tab1Column2 = new DataGridTextColumn();
            Tab1Column3 = new DataGridTextColumn();
            RwValueColumn1 = new DataGridTextColumn();
            Tab1Column5 = new DataGridTextColumn();
            Tab1Column6 = new DataGridTextColumn();
            Tab1Column7 = new DataGridTextColumn();
            Tab1Column8 = new DataGridTextColumn();
            RwComboColumn1 = new DataGridComboBoxColumn();
            Tab1Column10 = new DataGridTextColumn();
            Tab1Column11 = new DataGridTextColumn();
            Tab1ChoiceColumn12 = new DataGridComboBoxColumn();
            Tab1Column13 = new DataGridTextColumn();
            Tab1Column14 = new DataGridTextColumn();
            Mod0Grid = CreateGrid(Tab1Column1, Tab1Column2, Tab1Column3, RwValueColumn1, Tab1Column5, Tab1Column6, Tab1Column7,
                Tab1Column8, RwComboColumn1, Tab1Column10, Tab1Column11, Tab1ChoiceColumn12, Tab1Column13, Tab1Column14);
            EnableFlagButtonA = CreateActionButton();
            DisableFlagButtonA = CreateActionButton();
            DeleteRowButtonA = CreateActionButton();
            InsertRowButtonA = CreateActionButton();
            Tab1ButtonPanel = CreatePanel(EnableFlagButtonA, DisableFlagButtonA, DeleteRowButtonA, InsertRowButtonA);
            TabPage1 = CreateTab(Mod0Panel, Mod0Grid, Tab1ButtonPanel);
            MainTabControl.Items.Add(TabPage1);

            // Tab 2
            Tab2NameLabel = new Label();
            Mod1Input = CreateInput();
            Tab2ValueLabel = new Label();
            Mod1FirstRadio = CreateProfileRadio();
            Mod1SecondRadio = CreateProfileRadio();
            Mod1Panel = CreatePanel(Tab2NameLabel, Mod1Input, Tab2ValueLabel, Mod1FirstRadio, Mod1SecondRadio);
            Tab2Column1 = new DataGridTextColumn();
            Tab2Column2 = new DataGridTextColumn();
            Tab2Column3 = new DataGridTextColumn();
            RwValueColumn2 = new DataGridTextColumn();
            Tab2Column5 = new DataGridTextColumn();
            Tab2Column6 = new DataGridTextColumn();
            Tab2Column7 = new DataGridTextColumn();
            Tab2Column8 = new DataGridTextColumn();
            RwComboColumn2 = new DataGridComboBoxColumn();
            Tab2Column10 = new DataGridTextColumn();
            Tab2Column11 = new DataGridTextColumn();
            Tab2ChoiceColumn12 = new DataGridComboBoxColumn();
            Tab2Column13 = new DataGridTextColumn();
            Tab2Column14 = new DataGridTextColumn();
            Mod1Grid = CreateGrid(Tab2Column1, Tab2Column2, Tab2Column3, RwValueColumn2, Tab2Column5, Tab2Column6, Tab2Column7,
                Tab2Column8, RwComboColumn2, Tab2Column10, Tab2Column11, Tab2ChoiceColumn12, Tab2Column13, Tab2Column14);
            EnableFlagButtonB = CreateActionButton();
            DisableFlagButtonB = CreateActionButton();
            DeleteRowButtonB = CreateActionButton();
            InsertRowButtonB = CreateActionButton();
            Tab2ButtonPanel = CreatePanel(EnableFlagButtonB, DisableFlagButtonB, DeleteRowButtonB, InsertRowButtonB);
            TabPage2 = CreateTab(Mod1Panel, Mod1Grid, Tab2ButtonPanel);
            MainTabControl.Items.Add(TabPage2);

            // Tab 3
            Tab3NameLabel = new Label();
            Mod2Input = CreateInput();
            Tab3ValueLabel = new Label();
            Mod2FirstRadio = CreateProfileRadio();
            Mod2SecondRadio = CreateProfileRadio();
            Mod2Panel = CreatePanel(Tab3NameLabel, Mod2Input, Tab3ValueLabel, Mod2FirstRadio, Mod2SecondRadio);
            Tab3Column1 = new DataGridTextColumn();
            Tab3Column2 = new DataGridTextColumn();
            Tab3Column3 = new DataGridTextColumn();
            RwValueColumn3 = new DataGridTextColumn();
            Tab3Column5 = new DataGridTextColumn();
            Tab3Column6 = new DataGridTextColumn();
            Tab3Column7 = new DataGridTextColumn();
            Tab3Column8 = new DataGridTextColumn();
            RwComboColumn3 = new DataGridComboBoxColumn();
            Tab3Column10 = new DataGridTextColumn();
            Tab3Column11 = new DataGridTextColumn();
            Tab3ChoiceColumn12 = new DataGridComboBoxColumn();
            Tab3Column13 = new DataGridTextColumn();
            Tab3Column14 = new DataGridTextColumn();
            Mod2Grid = CreateGrid(Tab3Column1, Tab3Column2, Tab3Column3, RwValueColumn3, Tab3Column5, Tab3Column6, Tab3Column7,
                Tab3Column8, RwComboColumn3, Tab3Column10, Tab3Column11, Tab3ChoiceColumn12, Tab3Column13, Tab3Column14);
            EnableFlagButtonC = CreateActionButton();
            DisableFlagButtonC = CreateActionButton();
            DeleteRowButtonC = CreateActionButton();
            InsertRowButtonC = CreateActionButton();
            Tab3ButtonPanel = CreatePanel(EnableFlagButtonC, DisableFlagButtonC, DeleteRowButtonC, InsertRowButtonC);
            TabPage3 = CreateTab(Mod2Panel, Mod2Grid, Tab3ButtonPanel);
            MainTabControl.Items.Add(TabPage3);

            // Tab 4
            Tab4NameLabel = new Label();
            Mod3Input = CreateInput();
            Tab4ValueLabel = new Label();
            Mod3FirstRadio = CreateProfileRadio();
            Mod3SecondRadio = CreateProfileRadio();
            Mod3Panel = CreatePanel(Tab4NameLabel, Mod3Input, Tab4ValueLabel, Mod3FirstRadio, Mod3SecondRadio);
            Tab4Column1 = new DataGridTextColumn();
            Tab4Column2 = new DataGridTextColumn();
            Tab4Column3 = new DataGridTextColumn();
            RwValueColumn4 = new DataGridTextColumn();
            Tab4Column5 = new DataGridTextColumn();
            Tab4Column6 = new DataGridTextColumn();
            Tab4Column7 = new DataGridTextColumn();
            Tab4Column8 = new DataGridTextColumn();
            RwComboColumn4 = new DataGridComboBoxColumn();
            Tab4Column10 = new DataGridTextColumn();
            Tab4Column11 = new DataGridTextColumn();
            Tab4ChoiceColumn12 = new DataGridComboBoxColumn();
            Tab4Column13 = new DataGridTextColumn();
            Tab4Column14 = new DataGridTextColumn();
            Mod3Grid = CreateGrid(Tab4Column1, Tab4Column2, Tab4Column3, RwValueColumn4, Tab4Column5, Tab4Column6, Tab4Column7,
                Tab4Column8, RwComboColumn4, Tab4Column10, Tab4Column11, Tab4ChoiceColumn12, Tab4Column13, Tab4Column14);
            EnableFlagButtonD = CreateActionButton();
            DisableFlagButtonD = CreateActionButton();
            DeleteRowButtonD = CreateActionButton();
            InsertRowButtonD = CreateActionButton();
            Tab4ButtonPanel = CreatePanel(EnableFlagButtonD, DisableFlagButtonD, DeleteRowButtonD, InsertRowButtonD);
            TabPage4 = CreateTab(Mod3Panel, Mod3Grid, Tab4ButtonPanel);
            MainTabControl.Items.Add(TabPage4);

            // Tab 5
            Tab5NameLabel = new Label();
            Mod4Input = CreateInput();
            Tab5ValueLabel = new Label();
            Mod4FirstRadio = CreateProfileRadio();
            Mod4SecondRadio = CreateProfileRadio();
            Mod4Panel = CreatePanel(Tab5NameLabel, Mod4Input, Tab5ValueLabel, Mod4FirstRadio, Mod4SecondRadio);
            Tab5Column1 = new DataGridTextColumn();
            Tab5Column2 = new DataGridTextColumn();
            Tab5Column3 = new DataGridTextColumn();
            RwValueColumn5 = new DataGridTextColumn();
            Tab5Column5 = new DataGridTextColumn();
            Tab5Column6 = new DataGridTextColumn();
            Tab5Column7 = new DataGridTextColumn();
            Tab5Column8 = new DataGridTextColumn();
            RwComboColumn5 = new DataGridComboBoxColumn();
            Tab5Column10 = new DataGridTextColumn();
            Tab5Column11 = new DataGridTextColumn();
            Tab5ChoiceColumn12 = new DataGridComboBoxColumn();
            Tab5Column13 = new DataGridTextColumn();
            Tab5Column14 = new DataGridTextColumn();
            Mod4Grid = CreateGrid(Tab5Column1, Tab5Column2, Tab5Column3, RwValueColumn5, Tab5Column5, Tab5Column6, Tab5Column7,
                Tab5Column8, RwComboColumn5, Tab5Column10, Tab5Column11, Tab5ChoiceColumn12, Tab5Column13, Tab5Column14);
            EnableFlagButtonE = CreateActionButton();
            DisableFlagButtonE = CreateActionButton();
            DeleteRowButtonE = CreateActionButton();
            InsertRowButtonE = CreateActionButton();
            Tab5ButtonPanel = CreatePanel(EnableFlagButtonE, DisableFlagButtonE, DeleteRowButtonE, InsertRowButtonE);
            TabPage5 = CreateTab(Mod4Panel, Mod4Grid, Tab5ButtonPanel);
            MainTabControl.Items.Add(TabPage5);

            // Tab 6
            Tab6NameLabel = new Label();
            Mod5Input = CreateInput();
            Tab6ValueLabel = new Label();
            Mod5FirstRadio = CreateProfileRadio();
            Mod5SecondRadio = CreateProfileRadio();
            Mod5Panel = CreatePanel(Tab6NameLabel, Mod5Input, Tab6ValueLabel, Mod5FirstRadio, Mod5SecondRadio);
            Tab6Column1 = new DataGridTextColumn();
            Tab6Column2 = new DataGridTextColumn();
            Tab6Column3 = new DataGridTextColumn();
            RwValueColumn6 = new DataGridTextColumn();
            Tab6Column5 = new DataGridTextColumn();
            Tab6Column6 = new DataGridTextColumn();
            Tab6Column7 = new DataGridTextColumn();
            Tab6Column8 = new DataGridTextColumn();
            RwComboColumn6 = new DataGridComboBoxColumn();
            Tab6Column10 = new DataGridTextColumn();
            Tab6Column11 = new DataGridTextColumn();
            Tab6ChoiceColumn12 = new DataGridComboBoxColumn();
            Tab6Column13 = new DataGridTextColumn();
            Tab6Column14 = new DataGridTextColumn();
            Mod5Grid = CreateGrid(Tab6Column1, Tab6Column2, Tab6Column3, RwValueColumn6, Tab6Column5, Tab6Column6, Tab6Column7,
                Tab6Column8, RwComboColumn6, Tab6Column10, Tab6Column11, Tab6ChoiceColumn12, Tab6Column13, Tab6Column14);
            EnableFlagButtonF = CreateActionButton();
            DisableFlagButtonF = CreateActionButton();
            DeleteRowButtonF = CreateActionButton();
            InsertRowButtonF = CreateActionButton();
            Tab6ButtonPanel = CreatePanel(EnableFlagButtonF, DisableFlagButtonF, DeleteRowButtonF, InsertRowButtonF);
            TabPage6 = CreateTab(Mod5Panel, Mod5Grid, Tab6ButtonPanel);
            MainTabControl.Items.Add(TabPage6);

            // Tab 7
            Tab7NameLabel = new Label();
            Mod6Input = CreateInput();
            Tab7ValueLabel = new Label();
            Mod6FirstRadio = CreateProfileRadio();
            Mod6SecondRadio = CreateProfileRadio();
            Mod6Panel = CreatePanel(Tab7NameLabel, Mod6Input, Tab7ValueLabel, Mod6FirstRadio, Mod6SecondRadio);
            Tab7Column1 = new DataGridTextColumn();
            Tab7Column2 = new DataGridTextColumn();
            Tab7Column3 = new DataGridTextColumn();
            RwValueColumn7 = new DataGridTextColumn();
            Tab7Column5 = new DataGridTextColumn();
            Tab7Column6 = new DataGridTextColumn();
            Tab7Column7 = new DataGridTextColumn();
            Tab7Column8 = new DataGridTextColumn();
            RwComboColumn7 = new DataGridComboBoxColumn();
            Tab7Column10 = new DataGridTextColumn();
            Tab7Column11 = new DataGridTextColumn();
            Tab7ChoiceColumn12 = new DataGridComboBoxColumn();
            Tab7Column13 = new DataGridTextColumn();
            Tab7Column14 = new DataGridTextColumn();
            Mod6Grid = CreateGrid(Tab7Column1, Tab7Column2, Tab7Column3, RwValueColumn7, Tab7Column5, Tab7Column6, Tab7Column7,
                Tab7Column8, RwComboColumn7, Tab7Column10, Tab7Column11, Tab7ChoiceColumn12, Tab7Column13, Tab7Column14);
            EnableFlagButtonG = CreateActionButton();
            DisableFlagButtonG = CreateActionButton();
            DeleteRowButtonG = CreateActionButton();
            InsertRowButtonG = CreateActionButton();
            Tab7ButtonPanel = CreatePanel(EnableFlagButtonG, DisableFlagButtonG, DeleteRowButtonG, InsertRowButtonG);
            TabPage7 = CreateTab(Mod6Panel, Mod6Grid, Tab7ButtonPanel);
            MainTabControl.Items.Add(TabPage7);

            // Footer
            FooterButton1 = new Button();
            FooterButton1.Click += OnOkClick;
            FooterButton2 = new Button();
            FooterButton2.Click += OnLoadClick;
            FooterButton3 = new Button();
            FooterButton3.Click += OnSaveClick;
            FooterButton4 = new Button();
            FooterButton4.Click += OnSaveClick2;
            FooterButton5 = new Button();
            FooterButton5.Click += OnExportClick;
            OptionalButtonA = new Button();
            OptionalButtonA.Click += ImportXmlFiles;
            OptionalButtonB = new Button();
            OptionalButtonB.Click += OnResetClicked;
            FooterPanel = CreatePanel(FooterButton1, FooterButton2, FooterButton3, FooterButton4, FooterButton5,
                OptionalButtonA, OptionalButtonB);

            DockPanel root = new DockPanel();
            DockPanel.SetDock(HeaderPanel, Dock.Top);
            DockPanel.SetDock(FooterPanel, Dock.Bottom);
            root.Children.Add(HeaderPanel);
            root.Children.Add(FooterPanel);
            root.Children.Add(MainTabControl);
            Content = root;
        }

        private TextBox CreateInput()
        {
            TextBox input = new TextBox();
            input.PreviewTextInput += OnInputPreviewTextInput;
            input.TextChanged += OnAddressTextChanged;
            return input;
        }

        private RadioButton CreateProfileRadio()
        {
            RadioButton radio = new RadioButton();
            radio.Checked += OnProfileChecked;
            return radio;
        }

        /// <summary>
        /// Columns are added in argument order, which fixes their on-screen order.
        /// </summary>
        private DataGrid CreateGrid(params DataGridColumn[] columns)
        {
            DataGrid grid = new DataGrid();
            grid.SelectionChanged += OnGridRowSelected;
            grid.CellEditEnding += OnCellEditEnding;
            grid.Loaded += OnGridLoaded;
            grid.PreviewKeyDown += OnGridKeyDown;
            foreach (DataGridColumn column in columns)
            {
                grid.Columns.Add(column);
            }
            return grid;
        }

        private Button CreateActionButton()
        {
            Button button = new Button();
            button.Click += OnActionButtonClick;
            return button;
        }

        private static StackPanel CreatePanel(params UIElement[] children)
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (UIElement child in children)
            {
                panel.Children.Add(child);
            }
            return panel;
        }

        private static TabItem CreateTab(StackPanel modulePanel, DataGrid grid, StackPanel buttonPanel)
        {
            DockPanel content = new DockPanel();
            DockPanel.SetDock(modulePanel, Dock.Top);
            DockPanel.SetDock(buttonPanel, Dock.Bottom);
            content.Children.Add(modulePanel);
            content.Children.Add(buttonPanel);
            content.Children.Add(grid);
            return new TabItem { Content = content };
        }
    }
}
