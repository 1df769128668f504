/*
 * Drives the parameter window's workflows: the save prompt on pending edits, reloading constant
 * parameters from the device, and adding a new device to the configuration tree. All three go
 * through the shared host, which sends commands, asks questions and holds the registered views.
 * Adding a device shows a settings dialog, inserts the node, and may then read the device over the
 * link. Every read goes through ReadDataAsync and is checked against
 * TYPEERRORCOMMUNICATION.NOERROR.
 */
using System.Threading.Tasks;
using System.Windows;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        #region METHODS
        /// <summary>
        /// Asks whether pending changes should be saved
        /// </summary>
        internal async Task<bool> ConfirmSaveAsync()
        {
            // The question is only asked when isDirty is set, so a clean window returns false
            // without prompting.
            if (this.isDirty && this.host.Confirm(string.Concat(this.Title, StringTable.Get(-434671496), CommonCore.Properties.Resources.sUlozit, StringTable.Get(-434681758))) == EventReturn.Yes)
            {
                await this.ReadDataAsync(this.WriteButton);
                this.host.DetailView.isDirty = false;
                return true;
            }
            // Both paths clear the flag on host.DetailView, so a declined prompt also discards
            // the pending state.
            this.host.DetailView.isDirty = false;
            return false;
        }

        /// <summary>
        /// Reloads the constant parameters and reopens the parameter window
        /// </summary>
        private async Task ReloadParametersAsync()
        {
            structReadData readResult = await this.host.SendCommandAsync(COMMAND.READ_CONST, SUB_COMMAND.NONE, null);
            this.ParamTree.ConstParam = readResult.constParam;
            // The old Parameters view is removed first, so only one view stays registered for that
            // mode.
            this.host.CloseTab(this.host.GetTabTitle(DisplayMode.ConfigMode.Parameters));
            // The new window is built from ParamTree, which already holds the freshly read
            // constant parameters.
            this.host.DetailView = new ParameterWindow(this.host, this.ParamTree);
            this.host.OpenTab(DisplayMode.ConfigMode.Parameters, this.host.DetailView);
        }

        /// <summary>
        /// Adds a new device to the tree
        /// </summary>
        private async Task<TLAKELGASDATA> SetupDefaultGas(TYP? deviceType)
        {
            SettingsWindow2 dialog = new SettingsWindow2(this.host, deviceType);
            bool needsRefresh = false;
            TLAKELGASDATA selectedData = null;
            var result = dialog.ShowDialog();
            bool dialogResult = result.GetValueOrDefault();
            if (dialogResult)
            {
                // The free address is chosen on the port picked in the dialog before the node
                // exists.
                byte address = this.FindFreeAddress(dialog.Result.Port);
                // Address 0 means every address on that port is taken; nothing is added.
                if (address == 0)
                {
                    this.host.ShowMessage(CommonCore.Properties.Resources.sNedostupne);
                    return null;
                }
                selectedData = (TLAKELGASDATA)((OBJEKTDATA)this.ParamTree.SystemData).OwnerTreeNodeStructure.Add(dialog.Result.DeviceType, (byte)0);
                ((ZARIZENIDATA)selectedData).Bit_PORT = dialog.Result.Port;
                ((DISPLAYDATA)selectedData).Adresa = address;
                // The first child is set only when it exists and is a VELICINADATA; otherwise the
                // cast would throw.
                if (((OBJEKTDATA)selectedData).OwnerTreeNodeStructure.Nodes.Count > 0 && ((OBJEKTDATA)selectedData).OwnerTreeNodeStructure.Nodes[0].Tag is VELICINADATA)
                {
                    ((VELICINADATA)((OBJEKTDATA)selectedData).OwnerTreeNodeStructure.Nodes[0].Tag).Bit_VelicinaMetrolog = dialog.Result.OptionEnabled;
                }
                // The refresh runs before any reading, so the new node shows even when reading is
                // skipped or fails.
                this.RefreshModel();
                if (!dialog.Result.InputEnabled)
                {
                    return selectedData;
                }

                // The first read with ReadArguments must succeed before the device-specific read
                // is attempted.
                var retConnect = await this.ReadDataAsync(this.WriteButton);
                if ((TYPEERRORCOMMUNICATION)retConnect.dataObject == TYPEERRORCOMMUNICATION.NOERROR)
                {
                    this.ParamTree.SelectedNode = ((OBJEKTDATA)selectedData).OwnerTreeNodeStructure;
                    this.Arguments[0] = ((DISPLAYDATA)selectedData).Adresa;
                    this.Arguments[1] = dialog.Result.Code;
                    var retRead = await this.ReadDataAsync(this.Arguments);
                    if ((TYPEERRORCOMMUNICATION)retRead.dataObject == TYPEERRORCOMMUNICATION.NOERROR)
                    {
                        if (this.host.Device == DisplayMode.Cancel.Service)
                        {
                            this.LoadDeviceQuantities();
                            this.GridLineList.SelectedIndex = this.GridLineList.Items.Count - 1;
                        }
                        return selectedData;
                    }
                }
                // Reached only when a read failed; the node stays in the tree and is validated,
                // and null is returned, as on a cancelled dialog.
                needsRefresh = true;
            }
            if (needsRefresh)
            {
                this.ValidateTreeNode(((OBJEKTDATA)selectedData).OwnerTreeNodeStructure);
            }
            return null;
        }
        #endregion
    }
}
