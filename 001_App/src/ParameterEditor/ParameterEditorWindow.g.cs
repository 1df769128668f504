#pragma warning disable 1591

namespace ParameterEditor {
    
    
    /// <summary>
    /// ParameterEditorWindow
    /// </summary>
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        
        private async System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ExecuteCommandAsync(object CurrentResult) {
            Telves.Comms.Core.Drivers.structReadData readResult;
            readResult = default(Telves.Comms.Core.Drivers.structReadData);
            readResult.dataObject = Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.OK;
            try {
                if ((CurrentResult == this.Button41)) {
                    if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.CurrentObject.GetType(), StringTable.Get(228642280))) {
                        this.Tree.SelectedNode = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.CurrentObject)).OwnerTreeNodeStructure.Parent.Tag.OwnerTreeNodeStructure;
                    }
                    object[] values = new object[] {
                            this.Tree,
                            false};
                    if ((this.accessState == Devices.AccessState.Closed)) {
                        Telves.Comms.Core.Drivers.structReadData firstRead = await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.SETUPACCESSREQUEST, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, values);
                        ModuleDumpDialog channel = new ModuleDumpDialog(this.Tree, this.controller);
                        if ((channel.ShowDialog() == true)) {
                            Telves.Comms.Core.Drivers.structReadData secondRead = await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.SETUPACCESSREQUEST, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, values);
                            ModuleDumpDialog pendingChannel = new ModuleDumpDialog(this.Tree, this.controller);
                            pendingChannel.ShowDialog();
                        }
                    }
                    if ((this.accessState == Devices.AccessState.Open)) {
                        this.controller.ShowInfo(string.Concat(MessageTexts.SetupAccessActive(), StringTable.Get(228643394)));
                    }
                }
                if ((CurrentResult == this.Button62)) {
                    if ((this.Tree != null)) {
                        this.ApplyChanges();
                        object[] pendingValues = new object[] {
                                this.Tree};
                        await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.PARAMETERWRITE, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, pendingValues);
                        this.controller.ShowInfo(MessageTexts.OperationCompleted());
                        this.hasChanges = false;
                    }
                    else {
                        this.controller.ShowInfo(MessageTexts.NoParameters());
                    }
                }
                if ((CurrentResult == this.Button42)) {
                    object pendingResult = null;
                    if ((this.controller.ConnectionMode == Devices.ConnectionMode.S)) {
                        pendingResult = this.CurrentObject;
                        this.Tree.SelectedNode = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(pendingResult)).Parent.OwnerTreeNodeStructure;
                    }
                    if ((this.controller.ConnectionMode == Devices.ConnectionMode.ELGAS_II)) {
                        pendingResult = this.Tree.SelectedNode.Nodes[0].Tag;
                    }
                    ValueInputDialog project = new ValueInputDialog(this.controller, Devices.DialogMode.Address, null, 0);
                    project.SerialNumberBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.TLAKELGASDATA)(object)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(pendingResult)).Parent.OwnerTreeNodeStructure.Tag)).VyrobniCislo.ToString();
                    if ((project.ShowDialog() == true)) {
                        ValueInputDialog otherProject = new ValueInputDialog(this.controller, Devices.DialogMode.Value, null, 0);
                        if ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(pendingResult)).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.PLPRUTOKOMER)) {
                            otherProject.SerialNumberBox.Text = StringTable.Get(228623278);
                        }
                        if ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(pendingResult)).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.PLPRUTOKOMERVELKE)) {
                            otherProject.SerialNumberBox.Text = StringTable.Get(228626315);
                        }
                        if ((otherProject.ShowDialog() == true)) {
                            await this.WriteDataAsync(project.Selection.Value, ((byte)(otherProject.Selection.Value)));
                            this.controller.ShowInfo(MessageTexts.OperationCompleted());
                        }
                    }
                    if ((CurrentResult == this.pendingWrite)) {
                        await this.WriteDataAsync(((uint)(((object[])(CurrentResult))[1])), ((byte)(((object[])(CurrentResult))[0])));
                    }
                }
                if (((CurrentResult == this.retryWrite) 
                            || (CurrentResult == this.pendingWrite))) {
                    await this.WriteDataAsync(((uint)(((object[])(CurrentResult))[1])), ((byte)(((object[])(CurrentResult))[0])));
                }
                if ((((CurrentResult == this.Button51) 
                            || (CurrentResult == this.Button52)) 
                            || ((CurrentResult == this.Button48) 
                            || (CurrentResult == this.Button49)))) {
                    if (((CurrentResult == this.Button51) 
                                || (CurrentResult == this.Button52))) {
                        this.Tree.SelectedNode = null;
                        for (int pageIndex = 0; (pageIndex < this.Tree.Nodes[0].Nodes.Count); pageIndex = (pageIndex + 1)) {
                            if ((((this.Tree.Nodes[0].Nodes[pageIndex].Tag.Typ == Telves.Comms.Core.Enums.TYP.PLPRUTOKOMERMECHANIKCA) 
                                        || (this.Tree.Nodes[0].Nodes[pageIndex].Tag.Typ == Telves.Comms.Core.Enums.TYP.PLPRUTOKOMERMECHANIKCB)) 
                                        || (this.Tree.Nodes[0].Nodes[pageIndex].Tag.Typ == Telves.Comms.Core.Enums.TYP.PLPRUTOKOMERMICRO2))) {
                                for (int pageCount = 0; (pageCount < this.Tree.Nodes[0].Nodes[pageIndex].Tag.OwnerTreeNodeStructure.Nodes.Count); pageCount = (pageCount + 1)) {
                                    if ((this.Tree.Nodes[0].Nodes[pageIndex].Nodes[pageCount].Tag.Typ == Telves.Comms.Core.Enums.TYP.CITAC)) {
                                        if ((CurrentResult == this.Button51)) {
                                            if (((((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(object)(this.Tree.Nodes[0].Nodes[pageIndex].Nodes[pageCount].Tag)).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.INCREMENT) 
                                                        && (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(object)(this.Tree.Nodes[0].Nodes[pageIndex].Nodes[pageCount].Tag))).Vstup == 0))) {
                                                this.Tree.SelectedNode = this.Tree.Nodes[0].Nodes[pageIndex].Tag.OwnerTreeNodeStructure;
                                            }
                                        }
                                        if ((CurrentResult == this.Button52)) {
                                            if (((((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(object)(this.Tree.Nodes[0].Nodes[pageIndex].Nodes[pageCount].Tag)).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.INCREMENT) 
                                                        && (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(object)(this.Tree.Nodes[0].Nodes[pageIndex].Nodes[pageCount].Tag))).Vstup == 1))) {
                                                this.Tree.SelectedNode = this.Tree.Nodes[0].Nodes[pageIndex].Tag.OwnerTreeNodeStructure;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if ((this.Tree.SelectedNode != null)) {
                        if ((this.controller.ShowQuestion(string.Concat(MessageTexts.ResetCounterQuestion(), StringTable.Get(228642830), MessageTexts.ContinueQuestion())) == System.Windows.MessageBoxResult.Yes)) {
                            object[] pageValues = new object[] {
                                    this.Tree,
                                    this.Tree.SelectedNode};
                            if (((CurrentResult == this.Button51) 
                                        || (CurrentResult == this.Button48))) {
                                Telves.Comms.Core.Drivers.structReadData pageRead = await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.RZLOGINREQUEST, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, pageValues);
                            }
                            if (((CurrentResult == this.Button52) 
                                        || (CurrentResult == this.Button49))) {
                                Telves.Comms.Core.Drivers.structReadData lastRead = await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELGAS_SYS_6_INFO_MESSAGE_FOR_READ, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, pageValues);
                            }
                            this.controller.ShowInfo(MessageTexts.OperationCompleted());
                        }
                    }
                    else {
                        this.controller.ShowError(string.Concat(MessageTexts.DeviceNotFound(), StringTable.Get(228643517), MessageTexts.CheckConfiguration()));
                    }
                }
                if ((CurrentResult == this.Button23)) {
                    await this.controller.ReadConfigurationAsync(false, null);
                    this.controller.ApplyConfiguration(this, this.controller.Configuration);
                }
                if ((CurrentResult == this.Button50)) {
                    string filePath = string.Empty;
                    Microsoft.Win32.OpenFileDialog openDialog = new Microsoft.Win32.OpenFileDialog();
                    openDialog.Filter = StringTable.Get(228651896);
                    if ((openDialog.ShowDialog() == true)) {
                        filePath = System.IO.Path.GetFullPath(openDialog.FileName);
                        object[] dialogValues = new object[] {
                                filePath,
                                this.Tree};
                        await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.LOAD_PARAMETER_FROM_BINARY_FILE, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, dialogValues);
                        this.controller.ShowInfo(MessageTexts.FileLoaded());
                    }
                }
                if ((CurrentResult == this.Button46)) {
                    this.controller.ShowInfo(string.Concat(MessageTexts.NotSupported(), StringTable.Get(228643394)));
                }
                if (((CurrentResult == this.Button54) 
                            || (CurrentResult == this.Button55))) {
                    Microsoft.Win32.OpenFileDialog retryDialog = new Microsoft.Win32.OpenFileDialog();
                    retryDialog.Filter = StringTable.Get(228626323);
                    if ((retryDialog.ShowDialog() == true)) {
                        string fileName = System.IO.Path.GetFullPath(retryDialog.FileName);
                        bool isConfirmed = true;
                        try {
                            Telves.Comms.Core.DataFabric.EntityFabric dataObject;
                            if (((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(this.Tree.Nodes[0].Tag)).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23) 
                                        && ((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(this.Tree.Nodes[0].Tag)).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 128) > 0))) {
                                dataObject = new Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU_2(fileName, this.Tree, ((CurrentResult == this.Button55) 
                                                ? 1 : 0));
                                if ((((Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU_2)(dataObject)).TabulkaPlatna != 165)) {
                                    isConfirmed = false;
                                }
                            }
                            else {
                                dataObject = new Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU_1(fileName, this.Tree, ((CurrentResult == this.Button55) 
                                                ? 1 : 0));
                                if ((((Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU_1)(dataObject)).TabulkaPlatna != 165)) {
                                    isConfirmed = false;
                                }
                            }
                            if (isConfirmed) {
                                byte[] fileBytes = new byte[((int)(dataObject.Delka))];
                                int byteOffset = 0;
                                ((Telves.Comms.Core.DataFabric.EntityFabric)(dataObject)).GetBytes(fileBytes, ref byteOffset);
                                this.Tree.FlashForWrite = fileBytes;
                                object[] rowValues = new object[] {
                                        this.Tree};
                                if ((CurrentResult == this.Button54)) {
                                    Telves.Comms.Core.Drivers.structReadData rowRead = await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.FLASH_CODE_READ, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.POLYNOMIAL_CORRECTION_1, rowValues);
                                    this.controller.ShowInfo(MessageTexts.OperationCompleted());
                                }
                                else {
                                    Telves.Comms.Core.Drivers.structReadData trailerRead = await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.FLASH_CODE_READ, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.POLYNOMIAL_CORRECTION_2, rowValues);
                                    this.controller.ShowInfo(MessageTexts.OperationCompleted());
                                }
                            }
                            else {
                                this.controller.ShowError(string.Concat(MessageTexts.InvalidTable(), StringTable.Get(228643394)));
                            }
                        }
                        catch (System.Exception caughtError) {
                            this.controller.ShowError(string.Concat(MessageTexts.LoadError(), StringTable.Get(228625472), caughtError.Message));
                        }
                    }
                }
                if ((CurrentResult == this.Button40)) {
                    DateTimeDialog exporter = new DateTimeDialog(this.controller, false);
                    if ((exporter.ShowDialog() == true)) {
                        object[] exportValues = new object[] {
                                new Telves.Comms.Core.DataFabric.DATETIMEFabric(exporter.Selection.Value)};
                        Telves.Comms.Core.Drivers.structReadData exportRead = await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.MANUALSETDATETIME, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, exportValues);
                        this.controller.ShowInfo(MessageTexts.OperationCompleted());
                    }
                }
                if (((CurrentResult == this.Button59) 
                            || (CurrentResult == this.Button60))) {
                    object[] errorValues = new object[] {
                            (CurrentResult == this.Button59 ? ((byte)(1)) : ((byte)(0)))};
                    Telves.Comms.Core.Drivers.structReadData retryRead = await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.MEASUREMENTVALUELOGGER, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, errorValues);
                }
                if ((CurrentResult == this.Button57)) {
                    await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CHANNEL4RECORDSDATA, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, null);
                    this.controller.ShowInfo(MessageTexts.OperationCompleted());
                }
                if ((CurrentResult == this.Button58)) {
                    await this.controller.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.SUPLEMENTARYDATA, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NULL, null);
                    this.controller.ShowInfo(MessageTexts.OperationCompleted());
                }
            }
            catch (System.Exception fallbackError) {
                readResult = this.controller.HandleException(fallbackError);
            }
            return readResult;
        }
    }
}

#pragma warning restore 1591
