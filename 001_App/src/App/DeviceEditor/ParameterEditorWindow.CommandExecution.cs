/*
 * Runs the action behind whichever button or request object raised a command in the parameter
 * editor. ExecuteCommandAsync compares the sender by reference against each button field and
 * against writeRequest, then runs every branch that matches. A branch usually collects input
 * through dialogs, sends a COMMAND with an argument array through the presenter, and reports the
 * outcome with ShowInfo or ShowError. The branches share DeviceTree, EditedObject, windowMode and
 * the presenter's status, and some of them change the tree's selected node before sending.
 * Exceptions from any branch are turned into the returned result by presenter.HandleException.
 */
using System;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using System.Windows;
using System.Threading.Tasks;
namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow
    {
        /// <summary>
        /// Returns a structReadData whose dataObject stays at its default value unless an exception
        /// escapes a branch, in which case HandleException supplies the result.
        /// </summary>
        private async Task<structReadData> ExecuteCommandAsync(object sender)
        {
            structReadData result = new structReadData();
            result.dataObject = default(TYPEERRORCOMMUNICATION);
            try
            {
                // The branches are separate if blocks rather than else-if, so the order matters
                // only when one sender matches several of them.
                if (this.Button686 == sender)
                {
                    // When the edited object's type passes the JeTridaZdedena check, the selection
                    // moves up to the parent node, so the configuration command and dialog below
                    // work on the parent.
                    if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.EditedObject.GetType(), Localizer.Lookup(-1721608420)))
                    {
                        this.DeviceTree.SelectedNode = ((OBJEKTDATA)this.EditedObject).OwnerTreeNodeStructure.Parent.Tag.OwnerTreeNodeStructure;
                    }
                    object[] configArgs = new object[] { this.DeviceTree, false };
                    // Full mode sends the configuration command and then opens the parameter
                    // dialog. Limited mode only shows a notice, and any other mode does nothing.
                    if (this.windowMode == NodeSelection.WindowMode.Full)
                    {
                        await this.presenter.SendCommandAsync(COMMAND.konfigurace, SUB_COMMAND.nula, configArgs);
                        DeviceParameterWindow parameterWindow = new DeviceParameterWindow(this.DeviceTree, this.presenter);
                        parameterWindow.ShowDialog();
                    }
                    if (this.windowMode == NodeSelection.WindowMode.Limited)
                    {
                        this.presenter.ShowInfo(ItemStyles.GetModeNotice() + Localizer.Lookup(-1721610839));
                    }
                }
                if (this.Button723 == sender)
                {
                    if (null != this.DeviceTree)
                    {
                        // The editors and the tree's parameter structures are cleared before
                        // saving, so the saved tree no longer carries the editing state. isDirty2
                        // is reset only after the send has completed.
                        this.ClearEditors();
                        this.DeviceTree.StrktParametru = null;
                        this.DeviceTree.VlastnostiParametru = null;
                        await this.presenter.SendCommandAsync(COMMAND.ulozit_nastaveni, SUB_COMMAND.nula, new object[] { this.DeviceTree });
                        this.presenter.ShowInfo(ItemStyles.GetWarningPrefix());
                        this.isDirty2 = false;
                    }
                    else
                    {
                        this.presenter.ShowInfo(ItemStyles.GetNoDataMessage());
                    }
                }
                if (this.Button688 == sender)
                {
                    object target = null;
                    // The target depends on the presenter's status. Direct uses the edited object,
                    // Nested uses the first child of the selected node, and any other status
                    // leaves target null for the IsSingleObject check.
                    if (this.presenter.Status == NodeSelection.ServiceStatus.Direct)
                    {
                        target = this.EditedObject;
                    }
                    if (this.presenter.Status == NodeSelection.ServiceStatus.Nested)
                    {
                        target = this.DeviceTree.SelectedNode.Nodes[0].Tag;
                    }
                    // A single object needs only a value. Otherwise a second dialog also asks for
                    // an index, which is passed to WriteDataAsync as a byte.
                    if (NodeSelection.IsSingleObject(target))
                    {
                        ParameterDialog valueDialog = new ParameterDialog(this.presenter, NodeSelection.InputKind.Value, null, 0);
                        bool? valueConfirmed = valueDialog.ShowDialog();
                        if (valueConfirmed == true)
                        {
                            // The second WriteDataAsync argument is 1 when the target's parent
                            // node is of type SKUPINA and 2 otherwise.
                            if (((OBJEKTDATA)target).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.SKUPINA)
                            {
                                await this.WriteDataAsync(valueDialog.Result.Value, 1);
                            }
                            else
                            {
                                await this.WriteDataAsync(valueDialog.Result.Value, 2);
                            }
                            // Only the single-object path refreshes the view after writing.
                            this.RefreshView();
                            this.presenter.ShowInfo(ItemStyles.GetWarningPrefix());
                        }
                    }
                    else
                    {
                        ParameterDialog valueDialog = new ParameterDialog(this.presenter, NodeSelection.InputKind.Value, null, 0);
                        bool? valueConfirmed = valueDialog.ShowDialog();
                        if (valueConfirmed == true)
                        {
                            ParameterDialog indexDialog = new ParameterDialog(this.presenter, NodeSelection.InputKind.Index, null, 0);
                            bool? indexConfirmed = indexDialog.ShowDialog();
                            if (indexConfirmed == true)
                            {
                                await this.WriteDataAsync(valueDialog.Result.Value, (byte)indexDialog.Result.Value);
                                this.presenter.ShowInfo(ItemStyles.GetWarningPrefix());
                            }
                        }
                    }
                }
                // Because the match is by reference, only the exact array held in writeRequest
                // triggers this write. Element 0 supplies the byte argument and element 1 supplies
                // the uint value.
                if (this.writeRequest == sender)
                {
                    await this.WriteDataAsync((uint)((object[])sender)[1], (byte)((object[])sender)[0]);
                }
                if (this.Button706 == sender || this.Button707 == sender || this.Button700 == sender || this.Button702 == sender)
                {
                    // Button706 and Button707 discard the current selection and search for a
                    // channel. Button700 and Button702 skip the search and act on whatever node is
                    // already selected.
                    if (this.Button706 == sender || this.Button707 == sender)
                    {
                        this.DeviceTree.SelectedNode = null;
                        // The loop walks the channel-type children of the first root node. It does
                        // not stop at a match, so when several channels qualify, the last one
                        // found stays selected.
                        for (int channelIndex = 0; channelIndex < this.DeviceTree.Nodes[0].Nodes.Count; channelIndex++)
                        {
                            if (TYP.KANAL == this.DeviceTree.Nodes[0].Nodes[channelIndex].Tag.Typ || TYP.KANAL_PRUTOKU == this.DeviceTree.Nodes[0].Nodes[channelIndex].Tag.Typ || TYP.KANAL_EXTERNI == this.DeviceTree.Nodes[0].Nodes[channelIndex].Tag.Typ)
                            {
                                for (int counterIndex = 0; counterIndex < this.DeviceTree.Nodes[0].Nodes[channelIndex].Tag.OwnerTreeNodeStructure.Nodes.Count; counterIndex++)
                                {
                                    if (TYP.CITAC == this.DeviceTree.Nodes[0].Nodes[channelIndex].Nodes[counterIndex].Tag.Typ)
                                    {
                                        if (this.Button706 == sender)
                                        {
                                            // Button706 looks for a counter with TypEncoderu 1 and
                                            // Vstup 0. Button707 applies the same test with Vstup
                                            // 1.
                                            if (1 == (int)((CITACDATA)this.DeviceTree.Nodes[0].Nodes[channelIndex].Nodes[counterIndex].Tag).TypEncoderu && 0 == ((VELICINADATA)(CITACDATA)this.DeviceTree.Nodes[0].Nodes[channelIndex].Nodes[counterIndex].Tag).Vstup)
                                            {
                                                this.DeviceTree.SelectedNode = this.DeviceTree.Nodes[0].Nodes[channelIndex].Tag.OwnerTreeNodeStructure;
                                            }
                                        }
                                        if (this.Button707 == sender)
                                        {
                                            if (1 == (int)((CITACDATA)this.DeviceTree.Nodes[0].Nodes[channelIndex].Nodes[counterIndex].Tag).TypEncoderu && 1 == ((VELICINADATA)(CITACDATA)this.DeviceTree.Nodes[0].Nodes[channelIndex].Nodes[counterIndex].Tag).Vstup)
                                            {
                                                this.DeviceTree.SelectedNode = this.DeviceTree.Nodes[0].Nodes[channelIndex].Tag.OwnerTreeNodeStructure;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A null selection, whether no channel matched or nothing was selected for
                    // Button700 or Button702, ends this branch with an error and sends nothing.
                    if (null != this.DeviceTree.SelectedNode)
                    {
                        if (this.presenter.AskQuestion(ItemStyles.GetStartQuestion() + "\r\n" + ItemStyles.GetYesNoSuffix()) == MessageBoxResult.Yes)
                        {
                            object[] startArgs = new object[] { this.DeviceTree, this.DeviceTree.SelectedNode };
                            // Button706 and Button700 send start_impulsu_prutoku, while Button707
                            // and Button702 send nastav_plus. Both commands receive the tree and
                            // the selected node.
                            if (this.Button706 == sender || this.Button700 == sender)
                            {
                                await this.presenter.SendCommandAsync(COMMAND.start_impulsu_prutoku, SUB_COMMAND.nula, startArgs);
                            }
                            if (this.Button707 == sender || this.Button702 == sender)
                            {
                                await this.presenter.SendCommandAsync(COMMAND.nastav_plus, SUB_COMMAND.nula, startArgs);
                            }
                            this.presenter.ShowInfo(ItemStyles.GetWarningPrefix());
                        }
                    }
                    else
                    {
                        this.presenter.ShowError(ItemStyles.GetNoInputMessage() + "\r\n" + ItemStyles.GetCheckSettingsMessage());
                    }
                }
                if (this.Button070 == sender)
                {
                    // The presenter reloads before the current view is reopened with this window
                    // as the owner.
                    await this.presenter.ReloadAsync(false);
                    this.presenter.OpenView(this, this.presenter.CurrentView);
                }

                if (this.Button704 == sender)
                {
                    // The file name stays empty and nothing is sent unless the user confirms the
                    // open dialog.
                    string fileName = string.Empty;
                    Microsoft.Win32.OpenFileDialog openDialog = new Microsoft.Win32.OpenFileDialog();
                    openDialog.Filter = "SP~BIN files (*.bin)|*.bin|All Files (*.*)|*.*";
                    if (openDialog.ShowDialog() == true)
                    {
                        fileName = System.IO.Path.GetFullPath(openDialog.FileName);
                        // The file is passed as a full path together with the tree, and the
                        // presenter loads it.
                        object[] loadArgs = new object[] { fileName, this.DeviceTree };
                        await this.presenter.SendCommandAsync(COMMAND.nacti_sp_ciselnik, SUB_COMMAND.nula, loadArgs);
                        this.presenter.ShowInfo(ItemStyles.GetDoneMessage());
                    }
                }
                if (this.Button696 == sender)
                {
                    this.presenter.ShowInfo(ItemStyles.GetNotSupportedMessage() + Localizer.Lookup(-1721610839));
                }
                if (this.Button711 == sender || this.Button712 == sender)
                {
                    Microsoft.Win32.OpenFileDialog tableDialog = new Microsoft.Win32.OpenFileDialog();
                    tableDialog.Filter = "IC~IC3 files (*.ic3)|*.ic3|All Files (*.*)|*.*";
                    if (tableDialog.ShowDialog() == true)
                    {
                        string tablePath = System.IO.Path.GetFullPath(tableDialog.FileName);
                        bool tableValid = true;
                        // This inner try catches table load and parse failures so they show as an
                        // error message. They do not reach the outer catch, so the returned result
                        // stays at its default.
                        try
                        {
                            EntityFabric flashTable;
                            // The second table format is used only when the device reports more
                            // than 23 property bits and bit 128 of VlastnostiPristroje[2] is set.
                            // For example, a value of 0x81 there gives 0x81 & 128 = 128, which
                            // selects FLASHKOREKCEPLYNOMERU_2.
                            if (23 < ((SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje && 0 < (((SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 128))
                            {
                                // The third constructor argument is 1 for Button712 and 0 for
                                // Button711.
                                flashTable = new FLASHKOREKCEPLYNOMERU_2(tablePath, this.DeviceTree, (this.Button712 == sender) ? 1 : 0);
                                // The table counts as valid only when TabulkaPlatna equals 165.
                                // Any other value skips the write and shows the invalid-table
                                // error.
                                if (165 != ((FLASHKOREKCEPLYNOMERU_2)flashTable).TabulkaPlatna)
                                {
                                    tableValid = false;
                                }
                            }
                            else
                            {
                                flashTable = new FLASHKOREKCEPLYNOMERU_1(tablePath, this.DeviceTree, (this.Button712 == sender) ? 1 : 0);
                                if (165 != ((FLASHKOREKCEPLYNOMERU_1)flashTable).TabulkaPlatna)
                                {
                                    tableValid = false;
                                }
                            }
                            if (tableValid)
                            {
                                // The buffer is sized from Delka and filled by GetBytes starting
                                // at offset 0, which advances offset as it writes.
                                byte[] flashData = new byte[(int)flashTable.Delka];
                                int offset = 0;
                                flashTable.GetBytes(flashData, ref offset);
                                // The serialized table is stored on the tree before sending,
                                // because the command receives only the tree in its argument
                                // array.
                                this.DeviceTree.FlashForWrite = flashData;
                                object[] writeArgs = new object[] { this.DeviceTree };
                                // Both buttons send zapis_ciselnik. Button711 uses the
                                // flashkoreku0CetlyR sub-command and Button712 uses
                                // flashkoreku2CetlyX.
                                if (this.Button711 == sender)
                                {
                                    await this.presenter.SendCommandAsync(COMMAND.zapis_ciselnik, SUB_COMMAND.flashkoreku0CetlyR, writeArgs);
                                    this.presenter.ShowInfo(ItemStyles.GetWarningPrefix());
                                }
                                else
                                {
                                    await this.presenter.SendCommandAsync(COMMAND.zapis_ciselnik, SUB_COMMAND.flashkoreku2CetlyX, writeArgs);
                                    this.presenter.ShowInfo(ItemStyles.GetWarningPrefix());
                                }
                            }
                            else
                            {
                                this.presenter.ShowError(ItemStyles.GetInvalidTableMessage() + Localizer.Lookup(-1721610839));
                            }
                        }
                        catch (System.Exception tableError)
                        {
                            this.presenter.ShowError(ItemStyles.GetErrorMessage() + "\r\n" + tableError.Message);
                        }
                    }
                }
                if (this.Button659 == sender)
                {
                    DateTimeDialog dateDialog = new DateTimeDialog(this.presenter, false);
                    bool? dateConfirmed = dateDialog.ShowDialog();
                    if (dateConfirmed == true)
                    {
                        // The chosen date and time is wrapped in a DATETIMEFabric and sent as the
                        // only argument of the bulk date-and-time command.
                        object[] dateArgs = new object[] { new DATETIMEFabric(dateDialog.Settings.SelectedDateTime) };
                        await this.presenter.SendCommandAsync(COMMAND.hromadny_nastav_datum_a_cas, SUB_COMMAND.nula, dateArgs);
                        this.presenter.ShowInfo(ItemStyles.GetWarningPrefix());
                    }
                }
                if (this.Button714 == sender || this.Button715 == sender)
                {
                    // The single byte argument is 0x01 for Button714 and 0x00 for Button715. No
                    // message is shown afterwards.
                    object[] energyArgs = new object[] { (byte)(this.Button714 == sender ? 0x01 : 0x00) };
                    await this.presenter.SendCommandAsync(COMMAND.nastav_kurz_spotrebovane_energie, SUB_COMMAND.nula, energyArgs);
                }
                if (this.Button719 == sender)
                {
                    // This command is sent with a null argument array.
                    await this.presenter.SendCommandAsync(COMMAND.start_impulsu_tlaku, SUB_COMMAND.nula, null);
                    this.presenter.ShowInfo(ItemStyles.GetWarningPrefix());
                }
            }
            catch (System.Exception commandError)
            {
                // Any exception not handled inside a branch stops the remaining branches and
                // becomes the returned result.
                result = this.presenter.HandleException(commandError);
            }
            return result;
        }
    }
}
