using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using Res = CommonCore.Properties.Resources;

namespace App
{
    // The passwords view, in its plainest form, read off its caller (the passwords button opens it with the passwords read by
    // command 42 and the device constants) and its twin at the same place, the calculator's PasswordSettingsWindow (PasswordSettingsWindow.xaml.cs):
    // who is logged in, the passwords of the five access groups (admin 801-810, service 811-820, users 1 to 3 821-850) in one grid each,
    // edited there and written all at once by Save; Set and Clear write one level's password, the levels offered being those the
    // login may change. Each write is command 14; the metrological-key check of the twin follows it. The twin's factory-key parts
    // (clear all, reset, number, the local copy in the key store) are left out, so the constants go unused.
    public sealed class FirmwareView : Window
    {
        private MainWindow mainWindow;

        private DataTable[] groups = new DataTable[5];

        private ComboBox levelCombo = new ComboBox();

        private TextBox passwordBox = new TextBox { MinWidth = 150 };

        private Button setButton = new Button { Content = "Set" };

        private Button clearButton = new Button { Content = "Clear" };

        private Button saveButton = new Button { Content = "Save" };

        public FirmwareView(MainWindow owner, PasswordsFabric passwords, SYSTEMDATAKONST constParam)
        {
            mainWindow = owner;
            string[] names = { Res.sHeslaAdmin, Res.sHeslaServis, Res.sHeslaUziv1, Res.sHeslaUziv2, Res.sHeslaUziv3 };
            int session = mainWindow.Config.Id;
            TabControl tabs = new TabControl();
            for (int g = 0; g < groups.Length; g++)
            {
                groups[g] = new DataTable();
                mainWindow.AddColumn(groups[g], Res.sID, "System.Int32");
                mainWindow.AddColumn(groups[g], Res.sHeslo, "System.String");
                groups[g].Columns[0].ReadOnly = true;
                tabs.Items.Add(new TabItem { Header = names[g], Content = new DataGrid { ItemsSource = new DataView(groups[g]), CanUserAddRows = false, CanUserDeleteRows = false } });
                mainWindow.FillComboBoxItems(levelCombo, 801 + 10 * g, names[g]);
            }
            foreach (Password_ID password in passwords.Password)
                if (password.ID > 800 && password.ID < 851)
                    groups[(password.ID - 801) / 10].Rows.Add((int)password.ID, password.Password);
            // A login changes its own level; a group's first level (801, 811, ...) its whole group; an admin login also the other groups' first levels.
            levelCombo.SelectedIndex = 0;
            foreach (ComboBoxItem item in levelCombo.Items)
            {
                int id = (int)item.Tag;
                bool head = session > 800 && session < 851 && (session - 801) % 10 == 0 && (session - 801) / 10 == (id - 801) / 10;
                bool admin = session > 800 && session < 811 && id > 810 && (id - 801) % 10 == 0;
                item.Visibility = id == session || head || admin ? Visibility.Visible : Visibility.Collapsed;
                if (id == session)
                    levelCombo.SelectedItem = item;
            }
            string login = Res.sLoggedAs + " " + (session == 999 ? Res.sNikdo : session.ToString());
            setButton.Click += OnButtonClick;
            clearButton.Click += OnButtonClick;
            saveButton.Click += OnButtonClick;
            StackPanel level = new StackPanel { Orientation = Orientation.Horizontal };
            level.Children.Add(levelCombo);
            level.Children.Add(passwordBox);
            level.Children.Add(setButton);
            level.Children.Add(clearButton);
            StackPanel panel = new StackPanel();
            panel.Children.Add(new Label { Content = session > 800 && session < 851 ? login + names[(session - 801) / 10] : login });
            panel.Children.Add(level);
            panel.Children.Add(tabs);
            panel.Children.Add(saveButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
        }

        /// <summary>
        /// Async void from a click, so every command failure ends in the catch.
        /// </summary>
        private async void OnButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                PasswordsFabric written = new PasswordsFabric { Password = new List<Password_ID>() };
                ushort id = 0;
                if (sender == saveButton)
                {
                    foreach (DataTable group in groups)
                        foreach (DataRow row in group.Rows)
                            written.Password.Add(new Password_ID(row.Field<string>(1), row.Field<int>(0)));
                }
                else
                {
                    id = Convert.ToUInt16(((ComboBoxItem)levelCombo.SelectedItem).Tag);
                    if (sender == clearButton)
                        passwordBox.Text = string.Empty;
                    else if (passwordBox.Text == string.Empty)
                    {
                        mainWindow.ShowMessage(Res.sNelzePrazdneHes);
                        return;
                    }
                    written.Password.Add(new Password_ID(passwordBox.Text, id));
                }
                await mainWindow.ExecuteCommandAsync((COMMAND)14, default(SUB_COMMAND), new object[] { written });
                passwordBox.Text = string.Empty;
                // A new or cleared 801 password closes this view's tab; the login's own password changed, or 801 cleared, ends the login.
                if (id == 801)
                {
                    mainWindow.ShowMessage(Res.sHesla + (sender == setButton ? Res.sAktivovana : Res.sDeaktivovana));
                    mainWindow.CloseTab(mainWindow.GetTabTitle((DisplayMode.ConfigMode)6));
                }
                else
                    mainWindow.ShowMessage(Res.sPrikazProveden);
                if (sender == setButton && id == mainWindow.Config.Id && written.Password[0].Password != mainWindow.Config.Password || sender == clearButton && id == 801)
                    mainWindow.ResetSettings();
                if (!PARAM.Je_OEM_Pakistan(mainWindow.OemVersion) && AHoHASP.HASP.HaspInfo.jeMetrologickyKlic && !AHoHASP.HASP.HaspInfo.jeTovarniKlic
                    && mainWindow.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434686019)) == 1)
                {
                    mainWindow.ShowMessage(Res.sHlaskaMetrologHesla);
                    mainWindow.CheckHardwareChange(true);
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
        }
    }
}
