/*
 * Loads device passwords with IDs 801 to 850 and lets the logged-in session edit them and send
 * them back to the device. The constructor copies a PasswordsFabric into the flat PasswordsList,
 * splits its rows by ID range into five DataTables shown in five grids, and limits the level combo
 * to what the session's PasswordId may see. Saving goes through SavePasswords. RefreshButton
 * merges all five tables back into a full PasswordsFabric, while SaveButton and ActivateButton
 * send a single Password_ID. Each path sends command 14 through WMain.ExecuteCommandAsync and then
 * mirrors the result with SaveLocalPasswords. Columns must be added before rows are imported,
 * which the constructor's call order ensures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static AHoHASP.HASP;
using KeyManager;
using CommonCore;

namespace App.Configuration
{
    public sealed partial class PasswordSettingsWindow : Window
    {
        /// <summary>
        /// Host window that supplies the session, the shared table and combo helpers, command
        /// execution and log messages; every operation here goes through it.
        /// </summary>
        private MainWindow WMain;
        public ViewModes.ButtonAction CurrentScreen;
        /// <summary>
        /// Device constants; SaveLocalPasswords reads VyrobniCisloPristroje and VyrobniCisloDesky
        /// from it.
        /// </summary>
        private Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST Nac;
        /// <summary>
        /// DataGrids[i] always shows DataTables[i], and group i holds IDs 801+10i to 810+10i, so
        /// index 3 holds IDs 831 to 840.
        /// </summary>
        private DataGrid[] DataGrids = new DataGrid[5];
        private DataTable[] DataTables = new DataTable[5];
        /// <summary>
        /// Flat table of every password row. It is filled once by BuildPasswordTable and rebuilt
        /// from the five group tables on a refresh save.
        /// </summary>
        private DataTable PasswordsList = new DataTable();

        public PasswordSettingsWindow(MainWindow W, PasswordsFabric PF, Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST PKNC)
        {
            InitializeComponent();
            WMain = W;
            WMain.ConfigureDialogWindow(this);
            Nac = PKNC;
            DataGrids[0] = FirstGrid;
            DataGrids[1] = SecondGrid;
            DataGrids[2] = ThirdGrid;
            DataGrids[3] = FourthGrid;
            DataGrids[4] = FifthGrid;
            DataTables[0] = new DataTable();
            DataTables[1] = new DataTable();
            DataTables[2] = new DataTable();
            DataTables[3] = new DataTable();
            DataTables[4] = new DataTable();
            // Columns go on the group tables first, so that the ImportRow calls in BindData find
            // matching ID and password columns.
            InitializeGridTables();
            BuildPasswordTable(PF);
            BindData();
            CurrentScreen = ViewModes.ButtonAction.Passwords;
            // The text box and ActivateButton stay hidden until the show checkbox or the disable
            // radio button makes them visible.
            PasswordTextBox.Visibility = Visibility.Hidden;
            ActivateButton.Visibility = Visibility.Hidden;
            // PasswordId 999 is treated as no login and gets the sNikdo text instead of a number.
            if (WMain.Session.PasswordId == 999)
            {
                LoggedAsLabel.Content = CommonCore.Properties.Resources.sLoggedAs + " " + CommonCore.Properties.Resources.sNikdo;
            }
            else
            {
                LoggedAsLabel.Content = CommonCore.Properties.Resources.sLoggedAs + " " + WMain.Session.PasswordId.ToString();
            }
            int j;
            // Every combo item is added and then collapsed. The range blocks below reveal only the
            // items the session may set.
            FillPasswordLevels();

            for (j = 0; j < PasswordLevelCombo.Items.Count; j++)
            {
                ((ComboBoxItem)PasswordLevelCombo.Items[j]).Visibility = Visibility.Collapsed;
            }

            // The five range blocks cover 801 to 850 without overlap, so at most one runs and the
            // label gets one suffix. An ID outside them, such as 999, leaves every item collapsed
            // with SelectedIndex still 0.
            if (WMain.Session.PasswordId > 800 && WMain.Session.PasswordId < 811)
            {
                LoggedAsLabel.Content += CommonCore.Properties.Resources.sHeslaAdmin;
                // ID 801 sees items 0 to 9 and the items at indexes 10, 20, 30 and 40.
                if (WMain.Session.PasswordId == 801)
                {
                    for (int i = 0; i < 10; i++)
                        ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)PasswordLevelCombo.Items[10]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)PasswordLevelCombo.Items[20]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)PasswordLevelCombo.Items[30]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)PasswordLevelCombo.Items[40]).Visibility = Visibility.Visible;
                    PasswordLevelCombo.SelectedIndex = 0;
                }
                else
                {
                    // Items are matched by Tag, which holds the level ID. For ID 805, only the
                    // item tagged 805 becomes visible and selected, plus indexes 10, 20, 30 and
                    // 40.
                    for (int i = 0; i < PasswordLevelCombo.Items.Count; i++)
                        if (Convert.ToUInt16(((ComboBoxItem)PasswordLevelCombo.Items[i]).Tag) == WMain.Session.PasswordId)
                        {
                            ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                            PasswordLevelCombo.SelectedIndex = i;
                        }
                    ((ComboBoxItem)PasswordLevelCombo.Items[10]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)PasswordLevelCombo.Items[20]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)PasswordLevelCombo.Items[30]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)PasswordLevelCombo.Items[40]).Visibility = Visibility.Visible;

                }
            }
            // The first ID of the range (811) sees the whole group at indexes 10 to 19. Any other
            // ID in 812 to 820 sees only its own item.
            if (WMain.Session.PasswordId > 810 && WMain.Session.PasswordId < 821)
            {
                LoggedAsLabel.Content += CommonCore.Properties.Resources.sHeslaServis;
                if (WMain.Session.PasswordId == 811)
                {
                    for (int i = 10; i < 20; i++)
                        ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                    PasswordLevelCombo.SelectedIndex = 10;
                }
                else
                {
                    for (int i = 0; i < PasswordLevelCombo.Items.Count; i++)
                        if (Convert.ToUInt16(((ComboBoxItem)PasswordLevelCombo.Items[i]).Tag) == WMain.Session.PasswordId)
                        {
                            ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                            PasswordLevelCombo.SelectedIndex = i;
                        }
                }
            }
            // ID 821 sees indexes 20 to 29. For ID 823, only the item tagged 823 is shown and
            // selected.
            if (WMain.Session.PasswordId > 820 && WMain.Session.PasswordId < 831)
            {
                LoggedAsLabel.Content += CommonCore.Properties.Resources.sHeslaUziv1;
                if (WMain.Session.PasswordId == 821)
                {
                    for (int i = 20; i < 30; i++)
                        ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                    PasswordLevelCombo.SelectedIndex = 20;
                }
                else
                {
                    for (int i = 0; i < PasswordLevelCombo.Items.Count; i++)
                        if (Convert.ToUInt16(((ComboBoxItem)PasswordLevelCombo.Items[i]).Tag) == WMain.Session.PasswordId)
                        {
                            ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                            PasswordLevelCombo.SelectedIndex = i;
                        }
                }
            }
            // ID 831 sees indexes 30 to 39; other IDs in the range see only their own item.
            if (WMain.Session.PasswordId > 830 && WMain.Session.PasswordId < 841)
            {
                LoggedAsLabel.Content += CommonCore.Properties.Resources.sHeslaUziv2;
                if (WMain.Session.PasswordId == 831)
                {
                    for (int i = 30; i < 40; i++)
                        ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                    PasswordLevelCombo.SelectedIndex = 30;
                }
                else
                {
                    for (int i = 0; i < PasswordLevelCombo.Items.Count; i++)
                        if (Convert.ToUInt16(((ComboBoxItem)PasswordLevelCombo.Items[i]).Tag) == WMain.Session.PasswordId)
                        {
                            ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                            PasswordLevelCombo.SelectedIndex = i;
                        }
                }
            }
            // ID 841 sees indexes 40 to 49; other IDs in the range see only their own item.
            if (WMain.Session.PasswordId > 840 && WMain.Session.PasswordId < 851)
            {
                LoggedAsLabel.Content += CommonCore.Properties.Resources.sHeslaUziv3;
                if (WMain.Session.PasswordId == 841)
                {
                    for (int i = 40; i < 50; i++)
                        ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                    PasswordLevelCombo.SelectedIndex = 40;
                }
                else
                {
                    for (int i = 0; i < PasswordLevelCombo.Items.Count; i++)
                        if (Convert.ToUInt16(((ComboBoxItem)PasswordLevelCombo.Items[i]).Tag) == WMain.Session.PasswordId)
                        {
                            ((ComboBoxItem)PasswordLevelCombo.Items[i]).Visibility = Visibility.Visible;
                            PasswordLevelCombo.SelectedIndex = i;
                        }
                }
            }
            AdminPanel.Visibility = System.Windows.Visibility.Collapsed;
            // AdminPanel, which holds the bulk buttons handled in PasswordButtons_Click, appears
            // only when HaspInfo.jeTovarniKlic is set.
            if (HaspInfo.jeTovarniKlic) 
                AdminPanel.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Naplnění výběru úrovní hesel
        /// </summary>
        private void FillPasswordLevels()
        {
            // Each call is given the first ID of a group and the resource text used for that
            // group's label suffix.
            WMain.FillComboItems(PasswordLevelCombo, 801, CommonCore.Properties.Resources.sHeslaAdmin);
            WMain.FillComboItems(PasswordLevelCombo, 811, CommonCore.Properties.Resources.sHeslaServis);
            WMain.FillComboItems(PasswordLevelCombo, 821, CommonCore.Properties.Resources.sHeslaUziv1);
            WMain.FillComboItems(PasswordLevelCombo, 831, CommonCore.Properties.Resources.sHeslaUziv2);
            WMain.FillComboItems(PasswordLevelCombo, 841, CommonCore.Properties.Resources.sHeslaUziv3);
            PasswordLevelCombo.SelectedIndex = 0;
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The ID is stored as int so that later Field&lt;int&gt; reads match. The password text
        /// comes from the indexer PF[i], not from PF.Password[i].
        /// </summary>
        public DataTable BuildPasswordTable(PasswordsFabric PF)
        {
            WMain.AddTypedColumn(PasswordsList, CommonCore.Properties.Resources.sID, CommonCore.Properties.Resources.sID);
            WMain.AddTypedColumn(PasswordsList, CommonCore.Properties.Resources.sHeslo, CommonCore.Properties.Resources.sHeslo);
            for (int i = 0; i < PF.Length; i++)
            {
                PasswordsList.Rows.Add(PasswordsList.NewRow());
                PasswordsList.Rows[PasswordsList.Rows.Count - 1][CommonCore.Properties.Resources.sID] = (int)PF.Password[i].ID;
                PasswordsList.Rows[PasswordsList.Rows.Count - 1][CommonCore.Properties.Resources.sHeslo] = PF[i];
            }
            return PasswordsList;
        }

        /// <summary>
        /// All five tables get the same column names as PasswordsList, so that Merge and ImportRow
        /// line up by column.
        /// </summary>
        public void InitializeGridTables()
        {
            for (int y = 0; y < DataTables.Length; y++)
            {
                WMain.AddTypedColumn(DataTables[y], CommonCore.Properties.Resources.sID, CommonCore.Properties.Resources.sID);
                WMain.AddTypedColumn(DataTables[y], CommonCore.Properties.Resources.sHeslo, CommonCore.Properties.Resources.sHeslo);
            }
        }

        /// <summary>
        /// Routes each row by its ID, so ID 835 lands in DataTables[3]. Rows outside 801 to 850
        /// appear in no grid.
        /// </summary>
        private void BindData()
        {
            int j = 0;
            foreach (var item in PasswordsList.Rows)
            {
                j = DataRowExtensions.Field<int>((DataRow)item, CommonCore.Properties.Resources.sID);
                if (j > 800 && j < 811)
                    DataTables[0].ImportRow((DataRow)item);
                if (j > 810 && j < 821)
                    DataTables[1].ImportRow((DataRow)item);
                if (j > 820 && j < 831)
                    DataTables[2].ImportRow((DataRow)item);
                if (j > 830 && j < 841)
                    DataTables[3].ImportRow((DataRow)item);
                if (j > 840 && j < 851)
                    DataTables[4].ImportRow((DataRow)item);
            }
            // The grids bind to DataViews over the tables, so edits in a grid and the bulk setters
            // write into DataTables directly.
            for (int y = 0; y < DataGrids.Length; y++)
                DataGrids[y].ItemsSource = new DataView(DataTables[y]);
        }

        /// <summary>
        /// The tab index is used as the index into DataGrids and DataTables, so tab order must
        /// match group order.
        /// </summary>
        private int SeletedTab()
        {
            return WMain.GetSelectedTabIndex(MainTabs);
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            SavePasswords(sender);
        }

        /// <summary>
        /// The method is async void, so every failure has to be caught here; the catch passes it to
        /// WMain.HandleNackError.
        /// </summary>
        private async void SavePasswords(object sender)
        {
            PasswordsFabric PF;
            ushort id;
            string heslo;
            try
            {
                //Uložení změn u existujících hesel
                if (sender == RefreshButton)
                {
                    // Clear drops the rows but keeps the columns. Merging all five group tables
                    // then collects any edits made in the grids.
                    PasswordsList.Clear();
                    for (int i = 0; i < DataTables.Length; i++)
                        PasswordsList.Merge(DataTables[i]);
                    PF = new PasswordsFabric();
                    foreach (var item in PasswordsList.Rows)
                    {
                        // Each row's slot in PF.Password is its ID minus 801, so ID 823 goes to
                        // index 22.
                        int index = DataRowExtensions.Field<int>((DataRow)item, CommonCore.Properties.Resources.sID) - 801;
                        PF.Password[index].ID = (UInt16)DataRowExtensions.Field<int>((DataRow)item, CommonCore.Properties.Resources.sID);
                        PF.Password[index].Password = DataRowExtensions.Field<string>((DataRow)item, CommonCore.Properties.Resources.sHeslo);
                    }
                    await WMain.ExecuteCommandAsync((COMMAND)14, default(SUB_COMMAND), new object[] { PF });
                    // The local store is updated only after the device command returns. If the
                    // command throws, the catch skips the local save.
                    SaveLocalPasswords(Nac, PF);
                    WMain.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                //Povolení hesla
                if (sender == SaveButton)
                {
                    // While the show checkbox is ticked the user types into the text box, so its
                    // text is copied into the PasswordBox before checking.
                    if (PasswordShow.IsChecked == true)
                        NewPasswordBox.Password = PasswordTextBox.Text;
                    // An empty password is rejected with a message and nothing is sent; emptying a
                    // password goes through ActivateButton instead.
                    if (NewPasswordBox.Password == string.Empty)
                    {
                        WMain.ShowLogMessage(CommonCore.Properties.Resources.sNelzePrazdneHes);
                    }
                    else
                    {
                        id = Convert.ToUInt16(((ComboBoxItem)PasswordLevelCombo.SelectedItem).Tag);
                        heslo = NewPasswordBox.Password;
                        PF = new PasswordsFabric();
                        // A one-entry list replaces the default list, so SaveLocalPasswords takes
                        // its single-entry branch.
                        PF.Password = new List<Telves.Comms.Core.DataFabric.Password_ID>();
                        PF.Password.Add(new Password_ID(heslo, id));
                        await WMain.ExecuteCommandAsync((COMMAND)14, default(SUB_COMMAND), new object[] { PF });
                        SaveLocalPasswords(Nac, PF);
                        NewPasswordBox.Password = string.Empty;
                        PasswordTextBox.Text = string.Empty;
                        PasswordShow.IsChecked = false;
                        // Setting ID 801 also removes the Passwords tab from the main window.
                        if (id == 801)
                        {
                            WMain.ShowLogMessage(CommonCore.Properties.Resources.sHesla + CommonCore.Properties.Resources.sAktivovana);
                            WMain.RemoveTabByName(WMain.GetPageTitle(ViewModes.ButtonAction.Passwords));
                        }
                        else
                        {
                            WMain.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                        // Resets the settings when the session's own ID receives a password
                        // different from WMain.Session.Password.
                        if ((heslo != WMain.Session.Password) && (id == WMain.Session.PasswordId))
                            WMain.ResetSettingsDefaults();
                    }
                }
                //Vypnutí hesla
                if (sender == ActivateButton)
                {
                    // This path always sends an empty password for the selected ID, which is what
                    // the disable radio button selects.
                    NewPasswordBox.Password = string.Empty;
                    id = Convert.ToUInt16(((ComboBoxItem)PasswordLevelCombo.SelectedItem).Tag);
                    heslo = NewPasswordBox.Password;
                    PF = new PasswordsFabric();
                    PF.Password = new List<Telves.Comms.Core.DataFabric.Password_ID>();
                    PF.Password.Add(new Password_ID(heslo, id));
                    await WMain.ExecuteCommandAsync((COMMAND)14, default(SUB_COMMAND), new object[] { PF });
                    SaveLocalPasswords(Nac, PF);
                    NewPasswordBox.Password = string.Empty;
                    PasswordTextBox.Text = string.Empty;
                    PasswordShow.IsChecked = false;
                    // Clearing ID 801 also removes the Passwords tab and resets the settings to
                    // defaults.
                    if (id == 801)
                    {
                        WMain.ShowLogMessage(CommonCore.Properties.Resources.sHesla + CommonCore.Properties.Resources.sDeaktivovana);
                        WMain.RemoveTabByName(WMain.GetPageTitle(ViewModes.ButtonAction.Passwords));
                        WMain.ResetSettingsDefaults();
                    }
                    else
                    {
                        WMain.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }

                // Runs after whichever branch matched. It shows sHlaskaMetrologHesla and calls
                // ApplyKeyChange(true) when Je_OEM_Pakistan is false, jeMetrologickyKlic is set,
                // jeTovarniKlic is not, and the looked-up field in the first ArchiveTable2 row is
                // 1.
                if (!Telves.Comms.Core.DataFabric.PARAM.Je_OEM_Pakistan(WMain.OemVersion))
                    if (HaspInfo.jeMetrologickyKlic && !HaspInfo.jeTovarniKlic)
                        if (DataRowExtensions.Field<int>(WMain.ArchiveTable2.Rows[0], TextLookup.jj(-103284147)) == 1)
                        {
                            WMain.ShowLogMessage(CommonCore.Properties.Resources.sHlaskaMetrologHesla);
                            WMain.ApplyKeyChange(true);
                        }
            }
            catch (Exception ex)
            {
                WMain.HandleNackError(ex, true);
            }
        }

        /// <summary>
        /// Uložení hesel do lokálního úložiště klíčů
        /// </summary>
        internal void SaveLocalPasswords(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST konst, PasswordsFabric PF)
        {
            // Nothing is stored unless the PasswordStorage feature is enabled.
            if (WMain.IsFeatureEnabled(ViewModes.FeatureKind.PasswordStorage))
            {
                byte[][] keys = null;
                string[] passwords = null;
                // Load fills keys and passwords through ref, looked up by VyrobniCisloPristroje.
                // If passwords stays null, nothing is saved.
                ClassKeyManager.Load(default(EnumKey), (ulong)konst.VyrobniCisloPristroje, ref keys, ref passwords);
                WMain.ValidatePayload(keys, passwords, konst.VyrobniCisloDesky);
                if (passwords != null)
                {
                    // Slot 0 of the stored array is carried into PasswordMain; IDs 801 and up use
                    // slots 1 and higher.
                    PF.PasswordMain = passwords[0];
                    if (PF.Password.Count == 1)
                    {
                        // A single entry overwrites only its own slot at ID minus 800, so ID 823
                        // writes passwords[23] and leaves the other slots as loaded.
                        passwords[PF.Password[0].ID - 800] = PF.Password[0].Password;
                    }
                    else
                    {
                        // A full set replaces the whole array with PF.SerializeArray().
                        passwords = PF.SerializeArray();
                    }
                    ClassKeyManager.Save(default(EnumKey), konst.VyrobniCisloDesky, konst.VyrobniCisloPristroje, ref keys, ref passwords, null);
                }
            }
        }

        /// <summary>
        /// These buttons change only the grid tables. Nothing reaches the device until the refresh
        /// save collects the tables.
        /// </summary>
        private void PasswordButtons_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ClearAllButton)
            {
                SetAllPasswords(string.Empty);
            }

            if (sender == ResetPasswordsButton)
            {
                // Every row gets the value returned by TextLookup.jj for that constant.
                SetAllPasswords(TextLookup.jj(-103246241));
            }

            if (sender == NumberPasswordsButton)
            {
                SetNumberedPasswords();
            }
        }

        private void DataGridRow_MouseEvent(object sender, MouseButtonEventArgs e)
        {
            // The selected item's position in the grid is used as the row index into the matching
            // table, so grid order must match table row order.
            if (DataGrids[SeletedTab()].SelectedItem != null)
            {
                DataRow OutOfRow = DataTables[SeletedTab()].Rows[DataGrids[SeletedTab()].Items.IndexOf(DataGrids[SeletedTab()].SelectedItem)];
                ushort id = System.Convert.ToUInt16(DataRowExtensions.Field<int>((DataRow)OutOfRow, CommonCore.Properties.Resources.sID));
                PasswordWindow cMHeslo = new PasswordWindow(WMain, id);
                // The row is updated only when PasswordWindow closes with a true result; the new
                // value comes from Result.Password.
                if (cMHeslo.ShowDialog() == true)
                {
                    DataRowExtensions.SetField<string>(DataTables[SeletedTab()].Rows[DataGrids[SeletedTab()].Items.IndexOf(DataGrids[SeletedTab()].SelectedItem)], CommonCore.Properties.Resources.sHeslo, cMHeslo.Result.Password);
                }
            }
        }

        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void newPasswordRadioButtonMeaning_Checked(object sender, RoutedEventArgs e)
        {
            // The null check covers Checked firing during InitializeComponent, before the later
            // controls exist.
            if (NewPasswordBox != null && PasswordTextBox != null && PasswordShow != null)
            {
                // Reset all controls
                NewPasswordBox.Password = string.Empty;
                PasswordTextBox.Text = string.Empty;
                // Set controls for "set" variable
                if (EnablePasswordRadio.IsChecked == true)
                {
                    NewPasswordBox.Visibility = Visibility.Visible;
                    PasswordTextBox.Visibility = Visibility.Hidden;
                    PasswordShow.Visibility = Visibility.Visible;
                    ActivateButton.Visibility = Visibility.Collapsed;
                    SaveButton.Visibility = Visibility.Visible;
                }
                // Set controls for "delete" variable
                if (DisablePasswordRadio.IsChecked == true)
                {
                    NewPasswordBox.Visibility = Visibility.Collapsed;
                    PasswordTextBox.Visibility = Visibility.Collapsed;
                    PasswordShow.Visibility = Visibility.Collapsed;
                    ActivateButton.Visibility = Visibility.Visible;
                    SaveButton.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Nastavení všech hesel na zadanou hodnotu
        /// </summary>
        internal void SetAllPasswords(string value)
        {
            // Writes the value into every row of all five tables, and the bound grids show it at
            // once.
            for (int g = 0; g < DataTables.Length; g++)
            {
                for (int h = 0; h < DataTables[g].Rows.Count; h++)
                {
                    DataRowExtensions.SetField<string>(DataTables[g].Rows[h], CommonCore.Properties.Resources.sHeslo, value);
                }
            }
        }

        /// <summary>
        /// Očíslování všech hesel
        /// </summary>
        internal void SetNumberedPasswords()
        {
            // The counter counts rows, not IDs, and continues across the five tables in order. The
            // first row gets "801801", the next "802802". It matches each row's ID only when the
            // groups are complete and in ID order.
            int every = 800;
            for (int g = 0; g < DataTables.Length; g++)
            {
                for (int h = 0; h < DataTables[g].Rows.Count; h++)
                {
                    every++;
                    DataRowExtensions.SetField<string>(DataTables[g].Rows[h], CommonCore.Properties.Resources.sHeslo, every.ToString() + every.ToString());
                }
            }
        }

        private void CBNewID_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Escape opens the combo's dropdown.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }
 
        /// <summary>
        /// Zobrazit heslo jako text
        /// </summary>
        private void PasswordShowTextCheckBox_Show(object sender, RoutedEventArgs e)
        {
            NewPasswordBox.Visibility = Visibility.Hidden;
            PasswordTextBox.Visibility = Visibility.Visible;
            // The current PasswordBox value is copied into the text box so the visible text
            // matches what was typed.
            PasswordTextBox.Text = NewPasswordBox.Password;
        }

        /// <summary>
        /// Nezobrazovat heslo jako text
        /// </summary>
        private void PasswordShowTextCheckBox_Hidde(object sender, RoutedEventArgs e)
        {
            NewPasswordBox.Visibility = Visibility.Visible;
            PasswordTextBox.Visibility = Visibility.Hidden;
            // The typed text is copied back into the PasswordBox, which the SaveButton path reads
            // when the checkbox is not ticked.
            NewPasswordBox.Password = PasswordTextBox.Text;
        }
    }
}
