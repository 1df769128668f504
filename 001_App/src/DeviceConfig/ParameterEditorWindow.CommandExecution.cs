/*
 * Dispatches a UI command object to the matching device operation and returns a read-data result.
 * Each branch compares the command by reference against a button or the pending argument array.
 * Most branches then show a dialog, send a COMMAND through the owner's SendCommandAsync, and
 * report the outcome with owner.ShowInfo or ShowError. The shared DeviceTree carries state between
 * steps: its SelectedNode picks the target of the encoder writes, and FlashForWrite holds the
 * correction table bytes before the BIGINF send. Any exception that escapes the branches is turned
 * into the returned result by owner.HandleException.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using DataFabricPARAM = Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig
{
    /// <summary>
    /// Logika pro ParameterEditorWindow.xaml.
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// The result is changed only in the outer catch. A successful branch returns dataObject
        /// set to default(TYPEERRORCOMMUNICATION), and the values returned by the awaited sends are
        /// discarded.
        /// </summary>
        private async Task<structReadData> ExecuteCommandAsync(object command)
        {
            structReadData result = new structReadData { dataObject = default(TYPEERRORCOMMUNICATION) };

            try
            {
                if (command == this.SettingsButton10)
                {
                    // When the current data inherits from the class named by the localized string,
                    // the selection moves to the parent node's structure. The refresh and the data
                    // window then work on that parent rather than on the item itself.
                    if (DataFabricPARAM.JeTridaZdedena(this.CurrentData.GetType(), Localizer.Get(857962400)))
                    {
                        this.DeviceTree.SelectedNode = ((DataFabricPARAM.OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag.OwnerTreeNodeStructure;
                    }

                    // The refresh is awaited before the DeviceDataWindow opens, so the modal
                    // window is built from the tree after PARAMREFRESH has completed.
                    await this.owner.SendCommandAsync(COMMAND.PARAMREFRESH, SUB_COMMAND.NONE, new object[] { this.DeviceTree, false });

                    new DeviceDataWindow(this.DeviceTree, this.owner).ShowDialog();
                }

                if (command == this.HostButton2)
                {
                    if (this.DeviceTree != null)
                    {
                        // The build version is stored and both parameter fields are nulled before
                        // the whole tree is sent with PARAMWRITE.
                        this.StoreBuildVersion();
                        this.DeviceTree.StrktParametru = null;
                        this.DeviceTree.VlastnostiParametru = null;
                        await this.owner.SendCommandAsync(COMMAND.PARAMWRITE, SUB_COMMAND.NONE, new object[] { this.DeviceTree });
                        this.owner.ShowInfo(DeviceCommands.Done());
                        // IsDirty is cleared only after the write completes without throwing. If
                        // SendCommandAsync throws, control jumps to the outer catch and the flag
                        // keeps its value.
                        this.IsDirty = false;
                    }
                    else
                    {
                        this.owner.ShowInfo(DeviceCommands.NoData());
                    }
                }

                if (command == this.SettingsButton11)
                {
                    object data = null;

                    // The data checked depends on the view mode. Detail uses CurrentData, and Tree
                    // uses the tag of the first child of the selected node. Any other mode leaves
                    // data null.
                    if (this.owner.CurrentViewMode == Common.ViewMode.Detail)
                    {
                        data = this.CurrentData;
                    }

                    if (this.owner.CurrentViewMode == Common.ViewMode.Tree)
                    {
                        data = this.DeviceTree.SelectedNode.Nodes[0].Tag;
                    }

                    if (Common.IsChannelData(data))
                    {
                        ModeSelectDialog firstDialog = new ModeSelectDialog(this.owner, 0, null, 0);

                        if (firstDialog.ShowDialog() == true)
                        {
                            // For channel data the second argument comes from the parent node's
                            // type: SK gives 1 and any other type gives 2. Only one dialog is
                            // therefore needed.
                            if (((DataFabricPARAM.OBJEKTDATA)data).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.SK)
                            {
                                await this.ApplyModeAsync(firstDialog.Selection.Value, 1);
                            }
                            else
                            {
                                await this.ApplyModeAsync(firstDialog.Selection.Value, 2);
                            }

                            this.owner.ShowInfo(DeviceCommands.Done());
                        }
                    }
                    else
                    {
                        // For non-channel data two dialogs are shown, with modes 0 and 1. Their
                        // selections supply both arguments, and cancelling either one skips the
                        // write and the info message.
                        ModeSelectDialog firstDialog = new ModeSelectDialog(this.owner, 0, null, 0);

                        if (firstDialog.ShowDialog() == true)
                        {
                            ModeSelectDialog secondDialog = new ModeSelectDialog(this.owner, 1, null, 0);

                            if (secondDialog.ShowDialog() == true)
                            {
                                await this.ApplyModeAsync(firstDialog.Selection.Value, (byte)secondDialog.Selection.Value);

                                this.owner.ShowInfo(DeviceCommands.Done());
                            }
                        }
                    }
                }

                // In this branch the command itself is the argument array. Element 0 is unboxed as
                // a byte and element 1 as a uint, and they are passed to ApplyModeAsync in swapped
                // order. The unboxing casts need exactly those boxed types.
                if (command == this.pendingArgs)
                {
                    object[] params1 = (object[])command;
                    await this.ApplyModeAsync((uint)params1[1], (byte)params1[0]);
                }

                if (command == this.SettingsButton20 ||
                    command == this.SettingsButton21 ||
                    command == this.SettingsButton17 ||
                    command == this.SettingsButton18)
                {
                    // For buttons 20 and 21 the selection is cleared and then searched for.
                    // Buttons 17 and 18 skip the search and act on whatever node is already
                    // selected.
                    if (command == this.SettingsButton20 ||
                        command == this.SettingsButton21)
                    {
                        this.DeviceTree.SelectedNode = null;

                        // Only children of the root whose type is SENZOR, CELE or PRIDAVNA_DESKA
                        // are inspected. Within them, only ENCODER_POCITADLA children are checked.
                        for (int i = 0; i < this.DeviceTree.Nodes[0].Nodes.Count; i++)
                        {
                            if (this.DeviceTree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.SENZOR ||
                                this.DeviceTree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.CELE ||
                                this.DeviceTree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.PRIDAVNA_DESKA)
                            {
                                for (int j = 0; j < this.DeviceTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Nodes.Count; j++)
                                {
                                    if (this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag.Typ == Telves.Comms.Core.Enums.TYP.ENCODER_POCITADLA)
                                    {
                                        if (command == this.SettingsButton20)
                                        {
                                            // Button 20 matches an encoder counter with
                                            // TypEncoderu 1 on input 0, and button 21 one on input
                                            // 1. Neither loop breaks, so the last match wins. For
                                            // example, if boards 1 and 3 both match, the selection
                                            // ends on board 3.
                                            if (((DataFabricPARAM.CITACDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).TypEncoderu == 1 &&
                                                ((DataFabricPARAM.CITACDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == 0)
                                            {
                                                this.DeviceTree.SelectedNode = this.DeviceTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure;
                                            }
                                        }

                                        if (command == this.SettingsButton21)
                                        {
                                            if (((DataFabricPARAM.CITACDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).TypEncoderu == 1 &&
                                                ((DataFabricPARAM.CITACDATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == 1)
                                            {
                                                this.DeviceTree.SelectedNode = this.DeviceTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A null selection here means no matching encoder was found for 20 or 21, or
                    // nothing was selected for 17 or 18. In either case an error is shown and
                    // nothing is written.
                    if (this.DeviceTree.SelectedNode != null)
                    {
                        if (this.owner.AskQuestion(DeviceCommands.Warning() + Localizer.Get(857959509) + DeviceCommands.EncoderWriteQuestion()) == MessageBoxResult.Yes)
                        {
                            // Buttons 20 and 17 send PARAM2WRITE, and buttons 21 and 18 send
                            // PARAM3WRITE. In both cases the tree and the selected node are
                            // passed, and the write happens only after the user confirms.
                            if (command == this.SettingsButton20 || command == this.SettingsButton17)
                            {
                                var structAddInfo = await this.owner.SendCommandAsync(COMMAND.PARAM2WRITE, SUB_COMMAND.NONE, new object[] { this.DeviceTree, this.DeviceTree.SelectedNode });
                            }
                            if (command == this.SettingsButton21 || command == this.SettingsButton18)
                            {
                                var structAddInfo = await this.owner.SendCommandAsync(COMMAND.PARAM3WRITE, SUB_COMMAND.NONE, new object[] { this.DeviceTree, this.DeviceTree.SelectedNode });
                            }

                            this.owner.ShowInfo(DeviceCommands.Done());
                        }
                    }
                    else
                    {
                        this.owner.ShowError(DeviceCommands.Error() + Localizer.Get(857960165) + DeviceCommands.EncoderNotFound());
                    }
                }

                if (command == this.ListButton)
                {
                    // The disconnect is awaited before the view switch, so the owner is already
                    // disconnected when it changes to its active view.
                    await this.owner.DisconnectAsync(false);
                    this.owner.SwitchView(this, this.owner.ActiveView);
                }

                if (command == this.SettingsButton19)
                {
                    string filePath = string.Empty;

                    OpenFileDialog openFileDialog = new OpenFileDialog
                    {
                        Filter = Localizer.Get(857961787)
                    };

                    if (openFileDialog.ShowDialog() == true)
                    {
                        // The full path and the tree are sent with UPDATEFROMEXCEL. ImportDone is
                        // shown only if that send does not throw.
                        filePath = Path.GetFullPath(openFileDialog.FileName);
                        await this.owner.SendCommandAsync(COMMAND.UPDATEFROMEXCEL, SUB_COMMAND.NONE, new object[] { filePath, this.DeviceTree });
                        this.owner.ShowInfo(DeviceCommands.ImportDone());
                    }
                }

                if (command == this.SettingsButton15)
                {
                    // This branch only shows a message and sends nothing to the device.
                    this.owner.ShowInfo(DeviceCommands.NotSupported() + Localizer.Get(857959962));
                }

                if (command == this.FirstCorrectionButton ||
                    command == this.SecondCorrectionButton)
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog
                    {
                        Filter = Localizer.Get(857940677)
                    };


                    if (openFileDialog.ShowDialog() == true)
                    {
                        string strFullPath = Path.GetFullPath(openFileDialog.FileName);
                        bool ok = true;

                        try
                        {
                            object flash;

                            // The table layout depends on the device properties. The _2 layout is
                            // used when there are more than 23 property bits and bit 0x80 of byte
                            // 2 is set; otherwise _1 is used. For example, 24 bits with byte 2
                            // equal to 0x81 selects _2, while byte 2 equal to 0x01 selects _1. The
                            // last argument is 1 for the second correction button and 0 for the
                            // first.
                            if (this.DeviceTree.Nodes[0].Tag.OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23 &&
                                (this.DeviceTree.Nodes[0].Tag.OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0)
                            {
                                flash = new DataFabricPARAM.FLASHKOREKCEPLYNOMERU_2(strFullPath, this.DeviceTree, (command == this.SecondCorrectionButton ? 1 : 0));

                                // A loaded table counts as valid only when TabulkaPlatna equals
                                // 0xa5. Any other value leaves ok false, so InvalidTable is shown
                                // and nothing is sent.
                                if (((DataFabricPARAM.FLASHKOREKCEPLYNOMERU_2)flash).TabulkaPlatna != 0xa5)
                                {
                                    ok = false;
                                }
                            }
                            else
                            {
                                flash = new DataFabricPARAM.FLASHKOREKCEPLYNOMERU_1(strFullPath, this.DeviceTree, (command == this.SecondCorrectionButton ? 1 : 0));

                                if (((DataFabricPARAM.FLASHKOREKCEPLYNOMERU_1)flash).TabulkaPlatna != 0xa5)
                                {
                                    ok = false;
                                }
                            }

                            if (ok)
                            {

                                // The buffer is sized to the object's Delka. GetBytes fills it
                                // starting at offset 0, and the bytes are parked on FlashForWrite,
                                // where the BIGINF command reads them.
                                Byte[] blhPayload = new Byte[((DataFabricPARAM.OBJEKTDATA)flash).Delka];
                                int iOffset = 0;

                                ((DataFabricPARAM.OBJEKTDATA)flash).GetBytes(blhPayload, ref iOffset);
                                this.DeviceTree.FlashForWrite = blhPayload;

                                // The first correction button sends the table with
                                // SUB_COMMAND.KONST, and the second with KONST_1.
                                if (command == this.FirstCorrectionButton)
                                {
                                    var structBigFlash = await this.owner.SendCommandAsync(COMMAND.BIGINF, SUB_COMMAND.KONST, new object[] { this.DeviceTree });
                                    this.owner.ShowInfo(DeviceCommands.Done());
                                }
                                else
                                {
                                    var structBigFlash = await this.owner.SendCommandAsync(COMMAND.BIGINF, SUB_COMMAND.KONST_1, new object[] { this.DeviceTree });
                                    this.owner.ShowInfo(DeviceCommands.Done());
                                }
                            }
                            else
                            {
                                this.owner.ShowError(DeviceCommands.InvalidTable() + Localizer.Get(857959962));
                            }
                        }
                        catch (Exception ex)
                        {

                            // This inner catch covers both the file load and the send. The error
                            // text includes the exception message and does not reach the outer
                            // catch, so the returned result stays at its default.
                            this.owner.ShowError(DeviceCommands.LoadFailed() + Localizer.Get(857940754) + ex.Message);
                        }
                    }
                }

                if (command == this.SettingsButton9)
                {
                    // Passing false to ErrorPanel gives the dialog whose Model.Date is sent as the
                    // last cleaning date once the user confirms.
                    ErrorPanel dateDialog = new ErrorPanel(this.owner, false);

                    if (dateDialog.ShowDialog() == true)
                    {
                        var structLastDate = await this.owner.SendCommandAsync(COMMAND.LASTCLEANINGDATE, SUB_COMMAND.NONE, new object[] { dateDialog.Model.Date });
                        this.owner.ShowInfo(DeviceCommands.Done());
                    }
                }

                if (command == this.SettingsButton25 ||
                    command == this.SettingsButton26)
                {
                    // Button 25 sends byte 1 and button 26 sends byte 0 as the only argument.
                    // Unlike the other branches, no completion message is shown.
                    var structXBRTUDataUpload = await this.owner.SendCommandAsync(COMMAND.BRTUDATAUPLOAD, SUB_COMMAND.NONE, new object[] { (command == this.SettingsButton25 ? (byte)1 : (byte)0) });
                }
            }
            catch (Exception ex)
            {
                // Any exception from the branches, including those thrown by dialogs, casts or
                // sends outside the inner catch, replaces the default result with whatever
                // HandleException returns.
                result = this.owner.HandleException(ex);
            }

            return result;
        }
    }
}
