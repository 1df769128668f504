/*
 * Reads stored archives from the device when a button is pressed: the primary button reads the one
 * archive built by BuildArchiveDescriptor, and the filter button reads every selected archive. An
 * awaited identification read comes first, and its result is reused by every archive read. The
 * mode sets the time span in the shared casData field, and that span is applied to each item. Each
 * archive is then read, saved and exported, and a message is shown. Any exception stops the run
 * and goes to archiveModel.HandleError.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ArchiveWindow : Window
    {
        /// <summary>
        /// Operations other than PrimaryButton and FilterButton do nothing, and because the method
        /// is async void, errors are caught here rather than by a caller.
        /// </summary>
        private async void ReadArchives(object operation, DisplayMode.ArchiveKind mode, TimeRange range)
        {
            try
            {
                if (operation == PrimaryButton || operation == FilterButton)
                {
                    // Cleared first so the check at the end shows only a path set during this run.
                    filePath = string.Empty;
                    DisplayMode.ArchiveDescriptor currentItem = new DisplayMode.ArchiveDescriptor();
                    List<DisplayMode.ArchiveDescriptor> items = (new List<DisplayMode.ArchiveDescriptor>());
                    if (operation == PrimaryButton)
                    {
                        currentItem = BuildArchiveDescriptor();
                    }
                    if (operation == FilterButton)
                    {
                        items = archiveModel.BuildArchiveEntries();
                    }
                    // Its serial number text and station path, joined with table strings, form
                    // headerText, which the Incremental spans use.
                    structReadData readData = await archiveModel.ExecuteCommandAsync(COMMAND.IDENTIFICATION, SUB_COMMAND.STANDARD, null);
                    string headerText = archiveModel.DataFolder + readData.constParam.VyrobniCisloPristrojeText + StringTable.Get(-434671296) + readData.souborDT.treeStructure.SystemData.NazevStaniceJakoCesta + StringTable.Get(-434670804);
                    DisplayMode.ArchiveKind selectedMode = mode;
                    switch(selectedMode) {
                        case DisplayMode.ArchiveKind.Full:
                            casData.casOd = new Telves.Comms.Core.DataFabric.DATETIMEFabric(Telves.Comms.Core.Constants.MIN_TIME_VALUE);
                            casData.casDo = new Telves.Comms.Core.DataFabric.DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
                            // For the ExtPower type a full read uses MIN_TIME_VALUE as both start
                            // and end instead of the widest span.
                            if (currentItem.ArchiveType == ARCHIVETYPE._201336_en_ExtPower && mode == DisplayMode.ArchiveKind.Full)
                            {
                                casData.casOd = new Telves.Comms.Core.DataFabric.DATETIMEFabric(Telves.Comms.Core.Constants.MIN_TIME_VALUE);
                                casData.casDo = new Telves.Comms.Core.DataFabric.DATETIMEFabric(Telves.Comms.Core.Constants.MIN_TIME_VALUE);
                            }
                            break;
                        case DisplayMode.ArchiveKind.Interval:
                            casData.casOd = range.casOd;
                            casData.casDo = range.casDo;
                            break;
                        case DisplayMode.ArchiveKind.Incremental:
                            // The span comes from the stored info of currentItem's archive,
                            // combined with headerText.
                            casData = archiveModel.GetReadingDates(archiveModel.GetSubCommandName(currentItem.SubCommand), headerText);
                            break;
                    }
                    if (operation == FilterButton)
                    {
                        for (int i = 0; i < items.Count; i++)
                        {
                            // With Full and Interval every item gets the same casData instance,
                            // while Incremental gives each item its own span from its own archive
                            // info.
                            DisplayMode.ArchiveKind itemMode = mode;
                            switch(itemMode) {
                                case DisplayMode.ArchiveKind.Full:
                                case DisplayMode.ArchiveKind.Interval:
                                    items[i].Period = casData;
                                    break;
                                case DisplayMode.ArchiveKind.Incremental:
                                    items[i].Period = archiveModel.GetReadingDates(archiveModel.GetSubCommandName(items[i].SubCommand), headerText);
                                    break;
                            }
                        }
                    }
                    if (operation == PrimaryButton)
                    {
                        // The read uses the identification data and the span in casData, and the
                        // result is saved before it is exported or written out.
                        structReadData archiveData = archiveModel.ReadDataOnUiThread(readData, COMMAND.EVENT_DATA, currentItem.SubCommand, casData);
                        archiveData.souborDT.Save();
                        if (currentItem.ArchiveType != ARCHIVETYPE._201336_en_ExtPower)
                        {
                            ExportArchive(archiveData.souborDT, currentItem.ArchiveType);
                        }
                        else
                        {
                            // ExtPower archives are written with SaveArchiveFile instead of being
                            // exported, and reassigning operation means it no longer matches
                            // either button.
                            operation = ExportTab;
                            SaveArchiveFile(archiveData.souborDT);
                        }
                        // After an alarm overview archive the first row of ConfigGrid is selected.
                        if (currentItem.ArchiveType == ARCHIVETYPE._2013312_en_Prehled_alarmy)
                            ConfigGrid.SelectedIndex = 0;
                    }
                    if (operation == FilterButton)
                    {
                        for (int i = 0; i < items.Count; i++)
                        {
                            // Each item is read with its own Range, saved and exported in list
                            // order, and an exception stops the remaining items.
                            structReadData itemData = archiveModel.ReadDataOnUiThread(readData, COMMAND.EVENT_DATA, items[i].SubCommand, items[i].Period);
                            itemData.souborDT.Save();
                            ExportArchive(itemData.souborDT, items[i].ArchiveType);
                            if (items[i].ArchiveType == ARCHIVETYPE._2013312_en_Prehled_alarmy)
                                ConfigGrid.SelectedIndex = 0;
                        }
                        // One completion message follows the loop, even when no archives were
                        // selected.
                        archiveModel.ShowMessage(CommonCore.Properties.Resources.sArchivyVycteny);
                    }
                    // The message appears only if a call during this run set filePath after it was
                    // cleared.
                    if (filePath != string.Empty)
                        archiveModel.ShowMessage(filePath);
                    currentItem = null;
                    items = null;
                    readData = default(structReadData);
                    headerText = null;
                }
            }
            catch (Exception err) { archiveModel.HandleCommError(err, true); }
        }
    }
}
