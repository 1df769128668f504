/*
 * Dispatches a clicked control to the device command it stands for. The control arrives as an
 * object and is matched by reference against the window's buttons and the Results/Arguments
 * objects. Each branch gathers what its command needs from the parameter tree's selected node or
 * from a file, date, password or module dialog. It then passes that to host.ExecuteCommandAsync
 * and usually confirms through host.ShowMessage. The branches are independent if statements rather
 * than an else chain, so every test runs, but one reference normally matches only one branch;
 * exceptions go to host.HandleCommError.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using CommonCore.Properties;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow
    {
        /// <summary>
        /// resultObject is compared with == on object operands, which is reference equality, so it
        /// must be the very instance held by the window. An equal-looking copy matches no branch
        /// and the method does nothing.
        /// </summary>
        internal async Task<structReadData> ReadDataAsync(object resultObject)
        {
            // This record is set to OK and never changed below, so the caller always gets OK. That
            // holds whether a command ran, a dialog was cancelled or an exception was handled in
            // the catch.
            structReadData firstRecord = default(structReadData);
            firstRecord.dataObject = TYPEERRORCOMMUNICATION.OK;
            try
            {
                if (resultObject == EditButton)
                {
                    // When a quantity is selected, selection moves to the tree node of its
                    // parent's tag, so the type check and commands below act on the owning object
                    // rather than the single value.
                    if (currentObject is VELICINADATA)
                    {
                        ParamTree.SelectedNode = currentObject.OwnerTreeNodeStructure.Parent.Tag.OwnerTreeNodeStructure;
                    }
                    if (State == DisplayMode.SourceKind.Content)
                    {
                        // In read mode a WNORMDataUC node is not read from the device; after the
                        // user confirms, it is detached and made the host's working subsystem
                        // instead.
                        if (ParamTree.SelectedNode.Tag.Typ == TYP.WNORMDataUC)
                        {
                            if (host.AskUser(CommonCore.Properties.Resources.sNovyParPodsystem + StringTable.Get(-434670637) + CommonCore.Properties.Resources.sPokracovat) == EventReturn.true_)
                            {
                                // Settings are reset before the node is taken over. The parent and
                                // owner links on both the node and its tag are then cleared, so
                                // the node no longer points back into the tree it was shown in.
                                host.ResetSettings();
                                host.selectedNode = ParamTree.SelectedNode;
                                host.selectedNode.Parent = null;
                                host.selectedNode.Tag.Parent = null;
                                host.selectedNode.Tag.OwnerTreeStructure = null;
                                host.selectedNode.Tag.OwnerTreeNodeStructure = null;
                                // The driver's device is cloned, then its souborDT is cloned
                                // separately and stored on the copy, so the host works on its own
                                // device and contents rather than the driver's. The cast throws
                                // InvalidCastException, caught below, if the driver is not a
                                // ElgasIIDriver.
                                host.device = ((ElgasIIDriver)host.DeviceDriver).deviceCommandExecutor.elgasIIDevice.Clone() as ElgasIIDevice;
                                host.device.souborDT = host.device.souborDT.Clone() as ContentDT;
                                // Tabs tied to the earlier connection are closed before the
                                // subsystem message is shown.
                                host.CloseTab(host.GetTabTitle(DisplayMode.ConfigMode.POPUP_PRIJEM_KANALU));
                                host.CloseTab(host.GetTabTitle(DisplayMode.ConfigMode.POPUP_INFO));
                                host.okIcon.Visibility = Visibility.Visible;
                                host.ShowMessage(CommonCore.Properties.Resources.sPodSystemON + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sPripojeni_k_Zarizeni);
                            }
                        }
                        else
                        {
                            // Other node types are read from the device first, with the false flag
                            // passed through unchanged. The dialog opens only after that read
                            // completes, so it shows current values.
                            await host.ExecuteCommandAsync(COMMAND.READ_OBJEKT, SUB_COMMAND.READ_DATA, new object[]
                            {
                                ParamTree.SelectedNode.Tag,
                                false
                            });
                            ModuleDumpDialog firstStore = new ModuleDumpDialog(ParamTree, host);
                            firstStore.ShowDialog();
                        }
                    }
                    // Write and embedded-test modes open the editor straight away on the values
                    // already held in the tree, with no device read.
                    if (State == DisplayMode.SourceKind.File || State == DisplayMode.SourceKind.Binary)
                    {
                        ModuleDumpDialog editDialog = new ModuleDumpDialog(ParamTree, host);
                        editDialog.ShowDialog();
                    }
                }
                if (resultObject == WriteButton)
                {
                    // CreateParamTrees runs on the tree before the write command, which receives the
                    // whole tree rather than the selected node. If the write throws, the catch
                    // skips ApplyParametersIfChecked and isDirty keeps its value.
                    CreateParamTrees(ParamTree);
                    object[] secondArgs = new object[]
                    {
                        ParamTree
                    };
                    await host.ExecuteCommandAsync(COMMAND.WRITE_OBJEKT, SUB_COMMAND.READ_DATA, secondArgs);
                    ApplyParametersIfChecked();
                    // showResultMessage lets a surrounding sequence, such as the Elcor3 firmware
                    // branch below, suppress this confirmation.
                    if (host.showResultMessage)
                    {
                        host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    isDirty = false;
                }
                if (resultObject == PasswordButton)
                {
                    // The object whose password changes depends on the device kind. For PED it is
                    // the selected object, and the tree selection moves to its parent's node; for
                    // MDL_ it is the tag of the selected node's first child.
                    object cachedValue = null;
                    if (host.Device == DisplayMode.Cancel.PED)
                    {
                        cachedValue = currentObject;
                        ParamTree.SelectedNode = ((OBJEKTDATA)cachedValue).Parent.OwnerTreeNodeStructure;
                    }
                    if (host.Device == DisplayMode.Cancel.MDL_)
                    {
                        cachedValue = ParamTree.SelectedNode.Nodes[0].Tag;
                    }
                    ValueEntryWindow firstCache = new ValueEntryWindow(host, DisplayMode.Create2.INFO_HESLO, null, 0);
                    // The first dialog is prefilled with the VyrobniCislo of the object's parent,
                    // cast to TLAKELGASDATA; a parent of any other type throws into the catch.
                    firstCache.valueTextBox.Text = ((TLAKELGASDATA)((OBJEKTDATA)cachedValue).Parent).VyrobniCislo.ToString();
                    // GetValueOrDefault turns a null ShowDialog result into false, so closing
                    // either dialog without confirming skips the password change.
                    if (firstCache.ShowDialog().GetValueOrDefault())
                    {
                        ValueEntryWindow secondCache = new ValueEntryWindow(host, DisplayMode.Create2.NOVE_HESLO, null, 0);
                        // The new-password dialog gets a different preset text depending on
                        // whether the owning node is a PED or an MDL configuration.
                        if (((OBJEKTDATA)cachedValue).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.PEDConfigDataUC)
                        {
                            secondCache.valueTextBox.Text = StringTable.Get(-434637950);
                        }
                        if (((OBJEKTDATA)cachedValue).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.MDLConfigDataUC)
                        {
                            secondCache.valueTextBox.Text = StringTable.Get(-434641496);
                        }
                        if (secondCache.ShowDialog().GetValueOrDefault())
                        {
                            // The first dialog's output and the second's output, cast to byte, are
                            // the two values passed to ChangePasswordAsync; the confirmation
                            // appears only after it completes.
                            await ChangePasswordAsync(firstCache.Output.SerialNumber, (byte)secondCache.Output.SerialNumber);
                            host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }
                    if (resultObject == Arguments)
                    {
                        await ChangePasswordAsync(Convert.ToUInt32(((object[])resultObject)[1]), (byte)((object[])resultObject)[0]);
                    }
                }
                // Results and Arguments must be object arrays with a boxed byte at index 0 and a
                // value convertible to uint at index 1. Unboxing a boxed int or other type
                // straight to byte throws InvalidCastException, which lands in the catch.
                if (resultObject == Results || resultObject == Arguments)
                {
                    await ChangePasswordAsync(Convert.ToUInt32(((object[])resultObject)[1]), (byte)((object[])resultObject)[0]);
                }
                if (resultObject == EncoderInput1Button || resultObject == EncoderInput2Button || resultObject == EncoderSettingsButton || resultObject == EncoderFlowButton)
                {
                    // For the two input buttons the selection is cleared and rebuilt by scanning
                    // the numeric quantities that pass the IsTypeIn53 filter. The loop has no
                    // break, so if several match the last one stays selected.
                    if (resultObject == EncoderInput1Button || resultObject == EncoderInput2Button)
                    {
                        ParamTree.SelectedNode = null;
                        // The ??= style assignment builds the filter delegate once and keeps it in
                        // PredicateCache.NumberFilter1, so later clicks reuse it.
                        foreach (OBJEKTCISLODATA item in ParamTree.ListOfVeliciny(PredicateCache.NumberFilter1 ?? (PredicateCache.NumberFilter1 = new Func<OBJEKTCISLODATA, bool>(PredicateCache.Shared.IsTypeIn53))))
                        {
                            // The direct cast expects every filtered item to be a CITACDATA; any
                            // other item throws and ends in the catch.
                            CITACDATA readerData = (CITACDATA)item;
                            if (Enums.In(((OBJEKTDATA)readerData).Parent.Typ, new[] { TYP.ENCODERData_4Water, TYP.ENCODERData_Pelmelio, TYP.ENCODERData_Dialog }))
                            {
                                if (resultObject == EncoderInput1Button)
                                {
                                    // Input button 1 picks an AR_TM_75 encoder counter on Vstup 0,
                                    // button 2 one on Vstup 1, and only when the counter's parent
                                    // has one of the three encoder types.
                                    if (readerData.TypEncoderu == TYPENKODERU.AR_TM_75 && ((VELICINADATA)readerData).Vstup == 0)
                                    {
                                        ParamTree.SelectedNode = ((OBJEKTDATA)readerData).OwnerTreeNodeStructure;
                                    }
                                }
                                if (resultObject == EncoderInput2Button)
                                {
                                    if (readerData.TypEncoderu == TYPENKODERU.AR_TM_75 && ((VELICINADATA)readerData).Vstup == 1)
                                    {
                                        ParamTree.SelectedNode = ((OBJEKTDATA)readerData).OwnerTreeNodeStructure;
                                    }
                                }
                            }
                        }
                    }
                    // The settings and flow buttons use the existing selection as it is. A null
                    // selection, including an input scan that found nothing, shows the not-found
                    // error instead of asking the user.
                    if (ParamTree.SelectedNode != null)
                    {
                        if (host.AskUser(CommonCore.Properties.Resources.sUpozorneniEnkoder + StringTable.Get(-434670637) + CommonCore.Properties.Resources.sPokracovat) == EventReturn.true_)
                        {
                            object[] encoderArgs = new object[1];
                            // MDL_ devices pass the selected node's tag. Others pass the first
                            // direct child of the tree's root with an encoder type, which leaves
                            // encoderArgs[0] null when there is none.
                            if (host.Device == DisplayMode.Cancel.MDL_)
                            {
                                encoderArgs[0] = ParamTree.SelectedNode.Tag;
                            }
                            else
                            {
                                for (int i = 0; i < ParamTree.Nodes[0].Nodes.Count; i++)
                                {
                                    if (Enums.In(ParamTree.Nodes[0].Nodes[i].Tag.Typ, new[] { TYP.ENCODERData_4Water, TYP.ENCODERData_Pelmelio, TYP.ENCODERData_Dialog }))
                                    {
                                        encoderArgs[0] = ParamTree.Nodes[0].Nodes[i].Tag;
                                        break;
                                    }
                                }
                            }
                            // Input 1 and settings share the calibration-settings command, while
                            // input 2 and flow share the flow calibration command; each click
                            // sends exactly one of them.
                            if (resultObject == EncoderInput1Button || resultObject == EncoderSettingsButton)
                            {
                                await host.ExecuteCommandAsync(COMMAND.KALIBRACE_NASTAVENI_ENKODERU, SUB_COMMAND.READ_DATA, encoderArgs);
                            }
                            if (resultObject == EncoderInput2Button || resultObject == EncoderFlowButton)
                            {
                                await host.ExecuteCommandAsync(COMMAND.ENKODER_CISLA_KAL_PRUTOKU, SUB_COMMAND.READ_DATA, encoderArgs);
                            }
                            host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }
                    else
                    {
                        host.ShowError(CommonCore.Properties.Resources.sNenalezeno + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sEnkoder);
                    }
                }
                if (resultObject == AddButton)
                {
                    // The device is read again with an empty record, and control visibility is
                    // then updated from the current test's items, which that read may have
                    // changed.
                    await host.ReadSystemDataAsync(new structReadData(), false);
                    host.UpdateVisibilityFromItems(this, host.CurrentTest.Entries);
                }
                if (resultObject == FirmwareButton)
                {
                    string firstPath = string.Empty;
                    OpenFileDialog firstDialog = new OpenFileDialog();
                    firstDialog.Filter = StringTable.Get(-434692412);
                    // The last used directory for this kind is restored. It is saved again before
                    // the upload starts, so it is remembered even when the upload throws.
                    DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.NAME, firstDialog, host.GetUnitLabel(DialogDirectoryCache.DialogKind.NAME));
                    if (firstDialog.ShowDialog().GetValueOrDefault())
                    {
                        DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.NAME, firstDialog);
                        firstPath = Path.GetFullPath(firstDialog.FileName);
                        // The file's full path comes first and the selected node's tag second in
                        // the argument array the firmware command receives.
                        object[] dialogArgs = new object[]
                        {
                            firstPath,
                            ParamTree.SelectedNode.Tag
                        };
                        await host.ExecuteCommandAsync(COMMAND.NAHRANI_FIRMWARE, SUB_COMMAND.NAHRANI_FW, dialogArgs);
                        host.ShowMessage(CommonCore.Properties.Resources.sFWNahran);
                    }
                }
                if (resultObject == FirmwareV62Button)
                {
                    string secondPath = string.Empty;
                    OpenFileDialog secondDialog = new OpenFileDialog();
                    secondDialog.Filter = StringTable.Get(-434641504);
                    DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.NAME, secondDialog, host.GetUnitLabel(DialogDirectoryCache.DialogKind.NAME));
                    if (secondDialog.ShowDialog().GetValueOrDefault())
                    {
                        DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.NAME, secondDialog);
                        secondPath = Path.GetFullPath(secondDialog.FileName);
                        // Unlike the plain firmware branch, the V62 protocol upload gets the whole
                        // tree instead of the selected node.
                        object[] secondDialogArgs = new object[]
                        {
                            secondPath,
                            ParamTree
                        };
                        await host.ExecuteCommandAsync(COMMAND.NAHRANI_FIRMWARE, SUB_COMMAND.NAHRANI_FW_V62_PROTOKOL, secondDialogArgs);
                        host.ShowMessage(CommonCore.Properties.Resources.sFWNahran);
                    }
                }
                if (resultObject == Elcor3FirmwareButton)
                {
                    // Confirmations are turned off while ReadDataAsync runs with WriteButton. The
                    // Elcor3 firmware command follows, then ReadDataAsync with OpenButton and a
                    // mode refresh, then the flag is restored. If any step throws, the restore
                    // line is skipped and showResultMessage stays false.
                    host.showResultMessage = false;
                    await ReadDataAsync(WriteButton);
                    await host.ExecuteCommandAsync(COMMAND.ELCOR3_NAHRANI_FW, SUB_COMMAND.READ_DATA, null);
                    await ReadDataAsync(OpenButton);
                    OnModeChanged(currentObject);
                    host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    host.showResultMessage = true;
                }
                if (resultObject == CorrectionTableButton || resultObject == CorrectionTable2Button)
                {
                    OpenFileDialog thirdDialog = new OpenFileDialog();
                    thirdDialog.Filter = StringTable.Get(-434641322);
                    DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.NAME, thirdDialog, host.GetUnitLabel(DialogDirectoryCache.DialogKind.NAME));
                    if (thirdDialog.ShowDialog().GetValueOrDefault())
                    {
                        DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.NAME, thirdDialog);
                        string thirdPath = Path.GetFullPath(thirdDialog.FileName);
                        // isLoaded starts true and is cleared only when the loaded table's
                        // TabulkaPlatna differs from 165; the Elcor3 path does no such check.
                        bool isLoaded = true;
                        try
                        {
                            if (ParamTree.SelectedNode.Tag.Typ == TYP.ConfigData_Elcor3)
                            {
                                // Table 2 maps to index 1 and table 1 to 0. The same byte goes
                                // into the PARAMTEPLOTA_4W built from the file with 4700 and into
                                // the command arguments with the node.
                                byte statusByte = resultObject == CorrectionTable2Button ? (byte)1 : (byte)0;
                                ParamTree.FlashForWrite = new PARAMTEPLOTA_4W(thirdPath, statusByte, 4700d);
                                await host.ExecuteCommandAsync(COMMAND.OSTATNI, SUB_COMMAND.NAHRANI_KORIGOVANE_TABULKY_PRUTOKU, new object[]
                                {
                                    ParamTree.SelectedNode.Tag,
                                    statusByte
                                });
                                host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                            }
                            else
                            {
                                // ConstParam.UmiBytPlynomer picks which table format parses the
                                // file. The selected tag is cast to ZARIZENIDATA, so other tag
                                // types throw into the inner catch.
                                if (ParamTree.ConstParam.UmiBytPlynomer)
                                {
                                    ParamTree.FlashForWrite = new FLASHKOREKCEPLYNOMERU_2(thirdPath, (ZARIZENIDATA)ParamTree.SelectedNode.Tag, resultObject == CorrectionTable2Button ? 1 : 0);
                                    if (((FLASHKOREKCEPLYNOMERU_2)ParamTree.FlashForWrite).TabulkaPlatna != 165)
                                    {
                                        isLoaded = false;
                                    }
                                }
                                else
                                {
                                    ParamTree.FlashForWrite = new FLASHKOREKCEPLYNOMERU_1(thirdPath, (ZARIZENIDATA)ParamTree.SelectedNode.Tag, resultObject == CorrectionTable2Button ? 1 : 0);
                                    if (((FLASHKOREKCEPLYNOMERU_1)ParamTree.FlashForWrite).TabulkaPlatna != 165)
                                    {
                                        isLoaded = false;
                                    }
                                }
                                if (isLoaded)
                                {
                                    // The two buttons use different flash sub-commands that
                                    // receive only the node, so the table reaches them through
                                    // ParamTree.FlashForWrite set just above.
                                    if (resultObject == CorrectionTableButton)
                                    {
                                        await host.ExecuteCommandAsync(COMMAND.OSTATNI, SUB_COMMAND.FLASH_PROVEDENI_TABULKY_PRUTOKU_CEEL, new object[]
                                        {
                                            ParamTree.SelectedNode.Tag
                                        });
                                        host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                                    }
                                    else
                                    {
                                        await host.ExecuteCommandAsync(COMMAND.OSTATNI, SUB_COMMAND.FLASH_PROVEDENI_TABULKY_PRUTOKU_CELE, new object[]
                                        {
                                            ParamTree.SelectedNode.Tag
                                        });
                                        host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                                    }
                                }
                                else
                                {
                                    host.ShowError(CommonCore.Properties.Resources.sSpatnaKorTab + StringTable.Get(-434669380));
                                }
                            }
                        }
                        catch (Exception failure)
                        {
                            // The inner catch turns file parsing and command failures for a table
                            // into a correction-table error with the exception message, so they
                            // never reach HandleCommError.
                            host.ShowError(CommonCore.Properties.Resources.sChybaKorTab + StringTable.Get(-434641307) + failure.Message);
                        }
                    }
                }
                if (resultObject == ValidityDateButton)
                {
                    DateTimeDialog tempStore = new DateTimeDialog(host, false, string.Empty);
                    if (tempStore.ShowDialog().GetValueOrDefault())
                    {
                        // The date chosen in the dialog, wrapped in DATETIMEFabric, is the
                        // command's only argument.
                        object[] tempArgs = new object[]
                        {
                            new DATETIMEFabric(tempStore.Output.SelectedDate)
                        };
                        await host.ExecuteCommandAsync(COMMAND.ELCOR3_KONVERTUJ_PLATNOST_NA_DATUM, SUB_COMMAND.READ_DATA, tempArgs);
                        host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                if (resultObject == ModuleParamsButton || resultObject == ModuleDateButton)
                {
                    ModuleSelectionDialog finalStore = new ModuleSelectionDialog(host);
                    // The factory panel is hidden unless the system supports Elcor3 and the
                    // AHoHASP key info reports jeTovarniKlic.
                    finalStore.factoryPanel.Visibility = Visibility.Collapsed;
                    if (ParamTree.SystemData.Umi_ELCOR3 && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        finalStore.factoryPanel.Visibility = Visibility.Visible;
                    }
                    if (finalStore.ShowDialog().GetValueOrDefault())
                    {
                        // Both module commands receive only the combo box's SelectedIndex, which
                        // is -1 when nothing is chosen and is passed on unchanged.
                        if (resultObject == ModuleParamsButton)
                        {
                            await host.ExecuteCommandAsync(COMMAND.ELCOR3_ZAPIS, SUB_COMMAND.READ_DATA, new object[]
                            {
                                finalStore.moduleComboBox.SelectedIndex
                            });
                        }
                        if (resultObject == ModuleDateButton)
                        {
                            await host.ExecuteCommandAsync(COMMAND.ELCOR3_ZAPIS_DATUM_A_CAS, SUB_COMMAND.READ_DATA, new object[]
                            {
                                finalStore.moduleComboBox.SelectedIndex
                            });
                        }
                        host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                if (resultObject == XmlWriteButton)
                {
                    // Only the selected node's tag is passed; the command is awaited before the
                    // confirmation is shown.
                    await host.ExecuteCommandAsync(COMMAND.OSTATNI, SUB_COMMAND.ELCOR3_ZAPIS_Z_XML, new object[]
                    {
                        ParamTree.SelectedNode.Tag
                    });
                    host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (resultObject == FlowBoostOnButton || resultObject == FlowBoostOffButton)
                {
                    // The mode travels as a single byte, 1 for on and 0 for off; this branch shows
                    // no confirmation.
                    object[] finalArgs = new object[]
                    {
                        (byte)(resultObject == FlowBoostOnButton ? 1 : 0)
                    };
                    await host.ExecuteCommandAsync(COMMAND.ZVYSENI_PRUTOKU_NASTAVENI_MOD, SUB_COMMAND.READ_DATA, finalArgs);
                }
                _ = IsBusy;
                if (resultObject == ClockButton)
                {
                    await SetClockAsync();
                }
            }
            catch (Exception ex)
            {
                // Every exception not caught inside a branch ends here. The true flag is passed to
                // HandleCommError, and the method then returns the OK record as usual.
                host.HandleCommError(ex, true);
            }
            return firstRecord;
        }
    }
}
