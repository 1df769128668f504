/*
 * Manages the main window's tabs and the local XML settings tables it reads at start. OpenTab puts
 * a caller-built window into a new tab whose header and key come from the chosen mode.
 * InitializeData checks each table file under one shared path prefix and loads it when it exists
 * or calls its creator when it does not. It resets or upgrades SettingsTable when the stored
 * version is below a threshold. Any exception during start-up falls back to ResetAllTables, which
 * recreates every file and reloads every table.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Data;
using Telves.Comms.Core;
using CommonCore;
using KeyManager;
using LockManager;
using System.Configuration;
using Microsoft.Win32;
using System.IO.Compression;

namespace App
{
    public sealed partial class MainWindow : Window
    {
        internal void OpenTab(DisplayMode.ConfigMode mode, Window window)
        {
            // Each mode pairs a resource caption with a string-table text, and both go to AddTab
            // together with the window.
            switch (mode)
            {
                case DisplayMode.ConfigMode.Status:
                    AddTab(CommonCore.Properties.Resources.sOkamH, StringTable.dje_zR4969SHZ_ejd(-434694455), window);
                    break;
                case DisplayMode.ConfigMode.Archive:
                    AddTab(CommonCore.Properties.Resources.sArchivy, StringTable.dje_zR4969SHZ_ejd(-434694408), window);
                    break;
                case DisplayMode.ConfigMode.GPRS:
                    AddTab(CommonCore.Properties.Resources.sModem, StringTable.dje_zR4969SHZ_ejd(-434694423), window);
                    break;
                case DisplayMode.ConfigMode.Diagnostics:
                    AddTab(CommonCore.Properties.Resources.sTovarniDiagnostika, StringTable.dje_zR4969SHZ_ejd(-434694504), window);
                    break;
                case DisplayMode.ConfigMode.Info:
                    AddTab(CommonCore.Properties.Resources.sStatus, StringTable.dje_zR4969SHZ_ejd(-434694524), window);
                    break;
                case DisplayMode.ConfigMode.Connection:
                    AddTab(CommonCore.Properties.Resources.sPripojeni_k_Zarizeni, StringTable.dje_zR4969SHZ_ejd(-434694476), window);
                    break;
                case DisplayMode.ConfigMode.Password:
                    AddTab(CommonCore.Properties.Resources.sHesla, StringTable.dje_zR4969SHZ_ejd(-434694312), window);
                    break;
                case DisplayMode.ConfigMode.Parameters:
                    // The header for this mode is built from three pieces, and the last one is
                    // sHesla in lower case.
                    AddTab(CommonCore.Properties.Resources.sDefaultOld + StringTable.dje_zR4969SHZ_ejd(-434671531) + CommonCore.Properties.Resources.sHesla.ToLower(), StringTable.dje_zR4969SHZ_ejd(-434694335), window);
                    break;
                case DisplayMode.ConfigMode.Keys:
                    AddTab(CommonCore.Properties.Resources.sKryptovaciKlice, StringTable.dje_zR4969SHZ_ejd(-434694288), window);
                    break;
                case DisplayMode.ConfigMode.WizardButton:
                    AddTab(CommonCore.Properties.Resources.sTlacitkoWizard, StringTable.dje_zR4969SHZ_ejd(-434694370), window);
                    break;
                case DisplayMode.ConfigMode.E3Modules:
                    AddTab(CommonCore.Properties.Resources.sModulyE3, StringTable.dje_zR4969SHZ_ejd(-434694386), window);
                    break;
                case DisplayMode.ConfigMode.Stability:
                    AddTab(CommonCore.Properties.Resources.sParametry, StringTable.dje_zR4969SHZ_ejd(-434694338), window);
                    break;
                case DisplayMode.ConfigMode.Time:
                    AddTab(CommonCore.Properties.Resources.sCas, StringTable.dje_zR4969SHZ_ejd(-434694355), window);
                    break;
                case DisplayMode.ConfigMode.DBfile:
                    AddTab(CommonCore.Properties.Resources.sDBsoubor, StringTable.dje_zR4969SHZ_ejd(-434694198), window);
                    break;
                case DisplayMode.ConfigMode.DTfile:
                    AddTab(CommonCore.Properties.Resources.sDTsoubor, StringTable.dje_zR4969SHZ_ejd(-434694178), window);
                    break;
                case DisplayMode.ConfigMode.Setting:
                    AddTab(CommonCore.Properties.Resources.sNastaveni, StringTable.dje_zR4969SHZ_ejd(-434694202), window);
                    break;
                // No tab is added for this mode, but the steps after the switch still run for it.
                case DisplayMode.ConfigMode.SettingFactory:
                    break;
            }
            // These steps run for every mode. They hide the empty-state image, count the tab and
            // move the selection to the last item in the tab control.
            EmptyStateImage.Visibility = Visibility.Hidden;
            OpenedTabCount++;
            MainTabControl.SelectedIndex = MainTabControl.Items.Count - 1;
            MainTabControl.Focus();
        }

        internal void InitializeData()
        {
            try
            {
                // Every table file path is the same prefix followed by a name from the string
                // table.
                bool settingsFileExists = File.Exists(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434680955));

                if (settingsFileExists)
                {
                    LoadRecordTable();
                    // Rows[0] throws when the file holds no rows, and the catch below then resets
                    // all tables.
                    string storedVersion = SettingsTable.Rows[0].Field<String>(StringTable.dje_zR4969SHZ_ejd(-434694163));
                    GetAssemblyVersion();
                    String resetBelowVersion = StringTable.dje_zR4969SHZ_ejd(-434694241);
                    String upgradeBelowVersion = StringTable.dje_zR4969SHZ_ejd(-434694258);
                    // ArchiveFolder is changed only when the column exists and its value differs
                    // from string.Empty, so an older file without the column keeps the current
                    // folder.
                    if (SettingsTable.Columns.Contains(StringTable.dje_zR4969SHZ_ejd(-434694215)) && (SettingsTable.Rows[0].Field<string>(StringTable.dje_zR4969SHZ_ejd(-434694215)) != string.Empty))
                    {
                        ArchiveFolder = SettingsTable.Rows[0].Field<string>(StringTable.dje_zR4969SHZ_ejd(-434694215));
                    }
                    // Both versions are split on the same text and compared part by part as
                    // integers. For example, parts 1,2,10 are below 1,3,0, so the tables are
                    // reset. A value that does not parse throws and also ends in a reset.
                    bool needsReset = CompareVersionParts(storedVersion, resetBelowVersion, StringTable.dje_zR4969SHZ_ejd(-434669380)) < 0;
                    if (needsReset)
                    {
                        ResetAllTables();
                    }

                    // This check still uses the version read before any reset above.
                    bool needsUpgrade = CompareVersionParts(storedVersion, upgradeBelowVersion, StringTable.dje_zR4969SHZ_ejd(-434669380)) < 0;
                    if (needsUpgrade)
                    {
                        // Every row gets the value 1 in one column and the current assembly
                        // version, so the next start finds a stored version at or above the
                        // threshold.
                        foreach (DataRow row in SettingsTable.Rows)
                        {
                            row.SetField(StringTable.dje_zR4969SHZ_ejd(-434670062), 1);
                            row.SetField(StringTable.dje_zR4969SHZ_ejd(-434694163), GetAssemblyVersion());
                        }
                        // A DataTable must have a TableName before WriteXml can serialize it.
                        // WriteSchema stores the columns in the file so that ReadXml can rebuild
                        // them later.
                        SettingsTable.TableName = StringTable.dje_zR4969SHZ_ejd(-434680944);
                        SettingsTable.WriteXml(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434680955), XmlWriteMode.WriteSchema);
                        // Reloading makes the in-memory table match the file that was just
                        // written.
                        LoadRecordTable();
                    }
                }
                else
                {
                    CreateRecordTable();
                }

                // Each of these files is paired with its own creator, which runs only when that
                // file is missing. A failure in any step goes to the catch.
                if (File.Exists(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434687661)))
                {
                    LoadParamsTable();
                }
                else
                {
                    SavePortSettings();
                }
                if (File.Exists(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434690964)))
                {
                    LoadArchiveTable();
                }
                else
                {
                    SaveSecondaryPortSettings();
                }
                if (File.Exists(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434687716)))
                {
                    LoadDeviceTable();
                }
                else
                {
                    CreateSettingsTable();
                }
                if (File.Exists(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434680397)))
                {
                    LoadModuleTable();
                }
                else
                {
                    SaveChannelSettings();
                }
            }
            catch
            {
                ResetAllTables();
            }
        }
        /// <summary>
        /// Compares two versions part by part; missing parts count as zero
        /// </summary>
        private static int CompareVersionParts(string a, string b, string sep)
        {
            string[] pa = a.Split(new[] { sep }, System.StringSplitOptions.None);
            string[] pb = b.Split(new[] { sep }, System.StringSplitOptions.None);
            for (int i = 0; i < System.Math.Max(pa.Length, pb.Length); i++)
            {
                int x = i < pa.Length ? int.Parse(pa[i]) : 0;
                int y = i < pb.Length ? int.Parse(pb[i]) : 0;
                if (x != y)
                    return x < y ? -1 : 1;
            }
            return 0;
        }
        /// <summary>
        /// Calls the same five creators that InitializeData uses for missing files, in the same
        /// order, then reloads each table from the file its creator wrote.
        /// </summary>
        private void ResetAllTables()
        {
            CreateRecordTable();
            SavePortSettings();
            SaveSecondaryPortSettings();
            CreateSettingsTable();
            SaveChannelSettings();
            LoadRecordTable();
            LoadParamsTable();
            LoadArchiveTable();
            LoadDeviceTable();
            LoadModuleTable();
        }

        internal void LoadParamsTable()
        {
            // Clear comes before ReadXml so that calling this again replaces the rows instead of
            // adding duplicates. The same pattern is used in every loader below.
            ParameterTable.Clear();
            ParameterTable.ReadXml(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434687661));
        }

        internal void LoadArchiveTable()
        {
            ProtocolTable.Clear();
            ProtocolTable.ReadXml(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434690964));
        }

        internal void LoadDeviceTable()
        {
            DeviceTable.Clear();
            DeviceTable.ReadXml(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434687716));
        }

        /// <summary>
        /// Fills SettingsTable, which InitializeData reads the stored version and ArchiveFolder
        /// from.
        /// </summary>
        internal void LoadRecordTable()
        {
            SettingsTable.Clear();
            SettingsTable.ReadXml(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434680955));
        }

        internal void LoadCertificateTable()
        {
            CertificateTable.Clear();
            CertificateTable.ReadXml(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434694238));
        }

        /// <summary>
        /// Fills ArchiveTable from the file whose existence InitializeData checks last.
        /// </summary>
        internal void LoadModuleTable()
        {
            ArchiveTable.Clear();
            ArchiveTable.ReadXml(SettingsFolder + StringTable.dje_zR4969SHZ_ejd(-434680397));
        }
    }
}
