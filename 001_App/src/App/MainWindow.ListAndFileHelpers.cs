/*
 * Holds the main window's helper routines for turning device data and licence state into what the
 * user sees and saves. Selection-list helpers fill lists with numbered items and pick the item
 * that matches a column value from a given table row. Device helpers find the device object behind
 * a communication event sender, build the fixed archive list, and format the field-network items
 * into one message. File helpers move the device data file to a timestamped name in the archive
 * folder, and zip a folder tree into a backup file. CheckLicenseFeature reads the hardware key
 * flags to decide whether a function is open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CommonCore.Properties;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Security;

namespace App
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Builds the nine archive descriptors in a fixed order, each pairing one sub-command with
        /// one archive type; the list is not sorted by either number.
        /// </summary>
        internal List<DisplayMode.ArchiveDescriptor> BuildArchiveEntries()
        {
            List<DisplayMode.ArchiveDescriptor> e = new List<DisplayMode.ArchiveDescriptor>();
            DisplayMode.ArchiveDescriptor f = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)8,
                ArchiveType = (ARCHIVETYPE)1
            };
            // Every descriptor gets an empty default time range, so no period is preset for any
            // archive.
            f.Period = default(TimeRange);
            e.Add(f);
            DisplayMode.ArchiveDescriptor g = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)16,
                ArchiveType = (ARCHIVETYPE)3
            };
            g.Period = default(TimeRange);
            e.Add(g);
            DisplayMode.ArchiveDescriptor h = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)32,
                ArchiveType = (ARCHIVETYPE)4
            };
            h.Period = default(TimeRange);
            e.Add(h);
            DisplayMode.ArchiveDescriptor i = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)4096,
                ArchiveType = (ARCHIVETYPE)9
            };
            i.Period = default(TimeRange);
            e.Add(i);
            DisplayMode.ArchiveDescriptor j = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)128,
                ArchiveType = (ARCHIVETYPE)0
            };
            j.Period = default(TimeRange);
            e.Add(j);
            DisplayMode.ArchiveDescriptor k = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)64,
                ArchiveType = (ARCHIVETYPE)2
            };
            k.Period = default(TimeRange);
            e.Add(k);
            DisplayMode.ArchiveDescriptor l = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)2048,
                ArchiveType = (ARCHIVETYPE)8
            };
            l.Period = default(TimeRange);
            e.Add(l);
            DisplayMode.ArchiveDescriptor m = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)8192,
                ArchiveType = (ARCHIVETYPE)10
            };
            m.Period = default(TimeRange);
            e.Add(m);
            DisplayMode.ArchiveDescriptor n = new DisplayMode.ArchiveDescriptor
            {
                SubCommand = (SUB_COMMAND)1024,
                ArchiveType = (ARCHIVETYPE)5
            };
            n.Period = default(TimeRange);
            e.Add(n);
            return e;
        }

        /// <summary>
        /// Trims surrounding whitespace from every column name in place and returns the same table,
        /// not a copy. Two names that become equal after trimming make the DataTable throw a
        /// duplicate-name exception partway through the loop.
        /// </summary>
        internal DataTable TrimColumnNames(DataTable table)
        {
            foreach (DataColumn item in table.Columns)
            {

                item.ColumnName = item.ColumnName.Trim();
            }

            return table;
        }

        /// <summary>
        /// Enables the add and delete buttons of grid index: add always, delete only when the
        /// grid's DataView has rows and one is selected. Rows are never added inline.
        /// </summary>
        internal void UpdateGridButtons(DataGrid[] grids, int index, Button[] addButtons, Button[] deleteButtons)
        {
            grids[index].CanUserAddRows = false;
            addButtons[index].IsEnabled = true;
            deleteButtons[index].IsEnabled = ((DataView)grids[index].ItemsSource).Table.Rows.Count > 0 && grids[index].SelectedIndex != -1;
        }

        /// <summary>
        /// Selects the first item whose text equals the row's value in the sMistnostColumn column.
        /// The comparison is exact and case-sensitive. If nothing matches, the current selection is
        /// left as it was. rowIndex must be a valid row of the table.
        /// </summary>
        internal void SelectComboItemByKey(ComboBox comboBox, DataTable table, int rowIndex)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (comboBox.Items[i].ToString() == table.Rows[rowIndex].Field<string>(CommonCore.Properties.Resources.sMistnostColumn))
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Works like SelectComboItemByKey, but matches against the sVerzeRefMereniFrfColumn
        /// column.
        /// </summary>
        internal void SelectComboItemByAltKey(ComboBox comboBox, DataTable table, int rowIndex)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (comboBox.Items[i].ToString() == table.Rows[rowIndex].Field<string>(CommonCore.Properties.Resources.sVerzeRefMereniFrfColumn))
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Works like SelectComboItemByKey, but matches against the sVerzeRefVypocetPlynuColumn
        /// column.
        /// </summary>
        internal void SelectComboItemByCode(ComboBox comboBox, DataTable table, int rowIndex)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (comboBox.Items[i].ToString() == table.Rows[rowIndex].Field<string>(CommonCore.Properties.Resources.sVerzeRefVypocetPlynuColumn))
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Upper-cases both sides before comparing, so an item "ab" matches a cell "AB". Because
        /// ToUpper is called on the sSWKod field, that cell must not be null.
        /// </summary>
        internal void SelectComboItemIgnoreCase(ComboBox comboBox, DataTable table, int rowIndex)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (comboBox.Items[i].ToString().ToUpper() == table.Rows[rowIndex].Field<string>(CommonCore.Properties.Resources.sSWKod).ToUpper())
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the device held by whichever of the four known sender types the sender is, and
        /// null for any other sender. The checks run in sequence with no early return, so if a
        /// sender matched more than one type, the last matching check would decide the result.
        /// </summary>
        internal ElgasIIDevice ResolveElgasDevice(object sender)
        {
            bool flag = sender is DeviceCommandExecutor;
            ElgasIIDevice result = null;
            if (flag)
            {
                result = ((DeviceCommandExecutor)sender).elgasIIDevice;
            }
            flag = (sender is ElgasIIDriver);

            if (flag)
            {
                result = ((ElgasIIDriver)sender).requestFactory.elgasIIDevice;
            }
            flag = (sender is ElgasSecurity);

            if (flag)
            {
                result = ((ElgasSecurity)sender).elgasIIDevice;
            }

            flag = (sender is ElgasIIRequestFactory);

            if (flag)
            {
                result = ((ElgasIIRequestFactory)sender).elgasIIDevice;
            }
            return result;
        }

        /// <summary>
        /// Renames the device's downloaded data file by moving it into the archive folder with a
        /// timestamp inserted before the extension. Example: with "meas.dt" and toProtocolFolder
        /// false, the new path is ArchiveFolder + "meas" + sDatumCas + timestamp + ".dt".
        /// </summary>
        internal void ArchiveSourceFile(bool toProtocolFolder, bool showResult)
        {

            string text;

            // DeviceDriver must be a ElgasIIDriver, or this cast throws. The move is attempted
            // only when the device reports a non-empty data file name.
            bool flag = ((ElgasIIDriver)(object)this.DeviceDriver).requestFactory.elgasIIDevice.souborDT.nameDT != string.Empty;

            if (flag)
            {
                string fullNameDT = ((ElgasIIDriver)(object)this.DeviceDriver).requestFactory.elgasIIDevice.souborDT.fullNameDT;
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fullNameDT);
                string extension = Path.GetExtension(fullNameDT);
                text = string.Empty;

                bool flag2 = toProtocolFolder;

                if (flag2)
                {
                    // Creating the protocol subfolder first lets File.Move succeed on the first
                    // run; CreateDirectory does nothing if the folder already exists.
                    Directory.CreateDirectory(this.ArchiveFolder + CommonCore.Properties.Resources.sProtokolSouborDT);
                    // Paths are built by plain concatenation, so ArchiveFolder and
                    // sProtokolSouborDT must already carry their trailing separators.
                    text = this.ArchiveFolder + CommonCore.Properties.Resources.sProtokolSouborDT + fileNameWithoutExtension + CommonCore.Properties.Resources.sDatumCas + this.FormatFileTime(DateTime.Now) + extension;
                }

                else

                {
                    text = this.ArchiveFolder + fileNameWithoutExtension + CommonCore.Properties.Resources.sDatumCas + this.FormatFileTime(DateTime.Now) + extension;
                }

                // File.Move throws if the source is gone or the target name already exists. No
                // catch is present here, so the exception reaches the caller.
                File.Move(fullNameDT, text);

                bool flag3 = showResult;

                if (flag3)
                {
                    this.ShowFileMessage(text, CommonCore.Properties.Resources.sPrikazProveden);
                }
            }

            else

            {
                // Runs when the device has no data file name; it shows a not-found message instead
                // of touching any file.
                this.ShowMessage(CommonCore.Properties.Resources.sNenalezeno + CommonCore.Properties.Resources.sDve + CommonCore.Properties.Resources.sVyrobniC);
            }
        }
        internal BitmapImage LoadIconImage(string iconName)
        {
            // Builds the image from the pack URI prefix in resources followed by the icon name. An
            // icon missing from the application resources makes loading fail.
            return new BitmapImage(new Uri(CommonCore.Properties.Resources.sPackUri + iconName));
        }


        /// <summary>
        /// Writes the whole folder tree into a new zip file. File.Create overwrites any existing
        /// file at zipPath.
        /// </summary>
        private void ZipDirectoryToFile(string sourceDirectory, string zipPath)
        {
            try
            {
                // The wait cursor is cleared on both the success path and the error path, so it is
                // never left stuck after a failure.
                Mouse.OverrideCursor = Cursors.Wait;

                using (FileStream fileStream = File.Create(zipPath))

                {

                    // Disposing the archive before its stream writes the zip's central directory;
                    // the nested using blocks keep that order.
                    using (ZipArchive zipArchive = new ZipArchive(fileStream, ZipArchiveMode.Create))

                    {

                        this.AddDirectoryToZip(sourceDirectory, zipArchive, sourceDirectory);
                    }
                }

                Mouse.OverrideCursor = null;
                this.ShowMessage(CommonCore.Properties.Resources.sBackupUspesny);
            }

            catch (Exception ex)

            {
                Mouse.OverrideCursor = null;
                // Any failure, such as an unreadable file or a missing folder, ends the backup
                // with an error message instead of an exception. A partly written zip may remain
                // at zipPath.
                this.ShowError(CommonCore.Properties.Resources.sChybaZalohovani + ex.Message);
            }
        }

        /// <summary>
        /// Adds the files of one folder to the zip, then recurses into each subfolder, always
        /// passing the same root so entry paths stay relative to it.
        /// </summary>
        private void AddDirectoryToZip(string directory, ZipArchive archive, string rootDirectory)
        {
            foreach (string text in Directory.GetFiles(directory))

            {

                // Cuts off the root and one separator. Example: root "C:\D" and file
                // "C:\D\a\b.txt" give "a\b.txt". The root must therefore be passed without a
                // trailing separator.
                string text2 = text.Substring(rootDirectory.Length + 1);
                // Every entry is placed under the sBackup folder inside the zip, so extracting
                // recreates the tree beneath that one folder.
                ZipArchiveEntry zipArchiveEntry = archive.CreateEntry(Path.Combine(CommonCore.Properties.Resources.sBackup, text2));

                using (Stream stream = zipArchiveEntry.Open())
                {
                    using (FileStream fileStream = File.OpenRead(text))
                    {
                        fileStream.CopyTo(stream);
                    }
                }
            }

            foreach (string text3 in Directory.GetDirectories(directory))

            {
                this.AddDirectoryToZip(text3, archive, rootDirectory);
            }
        }


        /// <summary>
        /// Sets the two labels for the modes 0 to 6. Modes 1, 4 and 5 share one pair, 3 and 6
        /// another, and 0 and 2 a third. Any other mode leaves both texts unchanged.
        /// </summary>
        internal void SetTextBoxesForMode(int mode, TextBox firstTextBox, TextBox secondTextBox)
        {

            if (mode == 1 || mode == 4 || mode == 5)
            {
                firstTextBox.Text = CommonCore.Properties.Resources.sEeprom;
                secondTextBox.Text = CommonCore.Properties.Resources.sArchiv;
            }

            if (mode == 3 || mode == 6)
            {
                firstTextBox.Text = CommonCore.Properties.Resources.sRAMPredArchiv;
                secondTextBox.Text = CommonCore.Properties.Resources.sArchiv;
            }

            if (mode == 0 || mode == 2)
            {
                firstTextBox.Text = CommonCore.Properties.Resources.sArchiv;
                secondTextBox.Text = CommonCore.Properties.Resources.sArchiv;
            }
        }

        /// <summary>
        /// Builds one text listing every field-network item, numbered from 1, and shows it in a
        /// single message. With no items, an empty message is shown.
        /// </summary>
        internal void BuildScadaReport(SCADA scada)
        {
            SCADA_item sCADA_item = default(SCADA_item);

            bool flag = false;

            string text = string.Empty;

            int num = 0;

            foreach (SCADA_item item in scada.Items)
            {
                sCADA_item = item;
                num++;

                // A blank line goes before every item except the first, which keeps items apart
                // without a leading empty line.
                flag = (num > 1);

                if (flag)
                {
                    text += Environment.NewLine;
                }
                text = text + CommonCore.Properties.Resources.sItem + num.ToString() + Environment.NewLine;

                // Only string values and lists are printed; values of any other type are left out
                // of the text.
                foreach (KeyValuePair<string, object> item2 in (Dictionary<string, object>)((EntityFabric)sCADA_item).ToDictionary())
                {
                    bool flag2 = item2.Value is string;

                    if (flag2)
                    {
                        text = text + item2.Key + CommonCore.Properties.Resources.sDve + item2.Value + Environment.NewLine;
                    }

                    bool flag3 = item2.Value is List<object>;

                    if (flag3)
                    {
                        text = text + item2.Key + CommonCore.Properties.Resources.sZuzitkovano;

                        // Only dictionary elements of a list are printed, one sProp line per key.
                        // Other list elements are skipped, and a blank line closes the list.
                        foreach (object item3 in (List<object>)item2.Value)
                        {
                            bool flag4 = item3 is Dictionary<string, object>;

                            if (flag4)
                            {
                                foreach (KeyValuePair<string, object> item4 in (Dictionary<string, object>)item3)

                                {
                                    text = text + CommonCore.Properties.Resources.sProp + item4.Key + CommonCore.Properties.Resources.sDve + item4.Value.ToString() + Environment.NewLine;
                                }
                            }
                        }

                        text += Environment.NewLine;
                    }
                }
            }

            this.ShowMessage(text);
        }

        /// <summary>
        /// Appends ten items numbered from firstNumber without clearing existing ones. The sum is
        /// computed before the suffix is joined, so firstNumber 5 with suffix " s" gives the texts
        /// "5 s" to "14 s", with the plain ints 5 to 14 stored as tags.
        /// </summary>
        internal void FillComboBoxItems(ComboBox comboBox, int firstNumber, string suffix)
        {
            for (int i = 0; i < 10; i++)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = firstNumber + i + suffix;
                comboBoxItem.Tag = firstNumber + i;
                comboBox.Items.Add(comboBoxItem);
            }
        }

        /// <summary>
        /// Basic and Standard are always open. Every other flag needs the key properties checked
        /// below, and any flag not listed returns false.
        /// </summary>
        internal bool CheckLicenseFeature(DisplayMode.FeatureFlag feature)
        {
            switch (feature)
            {
                case DisplayMode.FeatureFlag.Basic:
                case DisplayMode.FeatureFlag.Standard:
                    return true;

                case DisplayMode.FeatureFlag.FactorySettings:
                case DisplayMode.FeatureFlag.FactoryCalibration:
                case DisplayMode.FeatureFlag.FactoryFirmware:
                case DisplayMode.FeatureFlag.FactoryService:
                    // All four factory functions open only with a factory key.
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        return true;
                    }
                    break;

                case DisplayMode.FeatureFlag.Development:
                    if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_TESTOVACI)
                    {
                        return true;
                    }
                    break;

                case DisplayMode.FeatureFlag.DevelopmentRole:

                    // Opens on the same development or test flags as Development, or for one
                    // specific key role code.
                    if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_TESTOVACI || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1312)

                    {
                        return true;
                    }
                    break;

                case DisplayMode.FeatureFlag.Partner:

                    if (AHoHASP.HASP.HaspInfo.Je_USA_spoluprace || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1557 || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1558)
                    {
                        return true;
                    }
                    break;

                case DisplayMode.FeatureFlag.FactoryHasp:

                    // The settings table is read only when a factory key is present, thanks to
                    // short-circuit evaluation, through GetIntField, which reads 0 for a missing
                    // sHasp column.
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && this.GetIntField(CommonCore.Properties.Resources.sHasp) == 2)
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }
    }
}
